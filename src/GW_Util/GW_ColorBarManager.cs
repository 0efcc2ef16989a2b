/*
 * Holds one shared list of color bars: four system bars built in the constructor, followed by user
 * bars loaded from the color bar file at first use. System bars are handed out only as copies. The
 * in-memory list and the file are changed by separate methods: addColorBar and removeColorBar
 * touch only memory, while the DefaultFile methods re-read the whole file, change the list and
 * rewrite it. Bars are matched by name for removal and replacement, and by the highest ID in
 * memory or on file for new IDs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GW_Util
{
    /// <summary>
    /// 颜色条管理：系统色表（默认、红、绿、蓝）和用户色表；用户色表保存在程序目录下的默认色表文件中。
    /// 文件每行一个色表：ID|名称|类型|节点;节点;...，节点为 值,R,G,B,下R,下G,下B,双色,透明度,下透明度
    /// </summary>
    public class GW_ColorBarManager
    {
        private static GW_ColorBarManager m_refInstance = null;
        private List<GW_ColorBar> m_lstColorBar = new List<GW_ColorBar>();
        private GW_ColorBar m_refDefaultColorBar;
        private GW_ColorBar m_refRedColorBar;
        private GW_ColorBar m_refGreenColorBar;
        private GW_ColorBar m_refBlueColorBar;

        /// <summary>
        /// Created lazily on the first call, which is also when the file is first read.
        /// </summary>
        public static GW_ColorBarManager instance()
        {
            if (m_refInstance == null)
            {
                m_refInstance = new GW_ColorBarManager();
            }
            return m_refInstance;
        }

        private GW_ColorBarManager()
        {
            // Default has nodes at 0, 0.5 and 1; the single-hue bars go from black at 0 to the hue
            // at 1.
            m_refDefaultColorBar = createSysColorBar(1, "Default", Color.Blue, Color.White, Color.Red);
            m_refRedColorBar = createSysColorBar(2, "Red", Color.Black, Color.Red);
            m_refGreenColorBar = createSysColorBar(3, "Green", Color.Black, Color.Lime);
            m_refBlueColorBar = createSysColorBar(4, "Blue", Color.Black, Color.Blue);
            m_lstColorBar.Add(m_refDefaultColorBar);
            m_lstColorBar.Add(m_refRedColorBar);
            m_lstColorBar.Add(m_refGreenColorBar);
            m_lstColorBar.Add(m_refBlueColorBar);
            // User bars follow the four system bars; a missing file adds none.
            m_lstColorBar.AddRange(readDefaultFile());
        }

        private static GW_ColorBar createSysColorBar(int nID, string strName, params Color[] arrColor)
        {
            GW_ColorBar objBar = new GW_ColorBar(nID, strName, GW_ColorBar.ColorBar_Owner.enumSys);
            for (int i = 0; i < arrColor.Length; i++)
            {
                // Node i sits at i/(n−1); every call here passes at least two colors.
                objBar.addColorNode((float)i / (arrColor.Length - 1), arrColor[i]);
            }
            return objBar;
        }

        /// <summary>
        /// 默认色表文件：程序目录下的ColorBar.dat
        /// </summary>
        internal static string defaultFilePath()
        {
            // Looks for the file next to the running executable.
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ColorBar.dat");
        }

        //系统色表给出拷贝：各显示参数改自己的色表，不改系统色表
        public GW_ColorBar getDefaultColorBar()
        {
            // Returns a copy so callers can edit their own bar without altering the shared system
            // bar.
            return m_refDefaultColorBar.copy();
        }

        public GW_ColorBar getRedColorBar()
        {
            return m_refRedColorBar.copy();
        }

        public GW_ColorBar getGreenColorBar()
        {
            return m_refGreenColorBar.copy();
        }

        public GW_ColorBar getBlueColorBar()
        {
            return m_refBlueColorBar.copy();
        }

        public List<GW_ColorBar> getColorBarList()
        {
            // Returns the live list, so callers' changes affect the manager directly.
            return m_lstColorBar;
        }

        public GW_ColorBar getColorBarByName(string strName)
        {
            // Returns the first bar with that name, or null if none matches.
            return m_lstColorBar.Find(x => x.name() == strName);
        }

        public int newColorBarID()
        {
            // Takes the maximum over both memory and file, so an ID used only on file is not
            // handed out again. For example, a maximum of 4 in memory and 7 on file gives 8.
            int nMaxID = 0;
            foreach (GW_ColorBar objBar in m_lstColorBar)
            {
                nMaxID = Math.Max(nMaxID, objBar.id());
            }
            foreach (GW_ColorBar objBar in readDefaultFile())
            {
                nMaxID = Math.Max(nMaxID, objBar.id());
            }
            return nMaxID + 1;
        }

        public void addColorBar(GW_ColorBar refColorBar)
        {
            m_lstColorBar.Add(refColorBar);
        }

        public void removeColorBar(GW_ColorBar refColorBar)
        {
            // Removes the given object and every bar sharing its name.
            m_lstColorBar.RemoveAll(x => x == refColorBar || x.name() == refColorBar.name());
        }

        public void addColorBarToDefaultFile(GW_ColorBar refColorBar)
        {
            List<GW_ColorBar> lstBar = readDefaultFile();
            // Appends without checking whether the name already exists in the file.
            lstBar.Add(refColorBar);
            writeDefaultFile(lstBar);
        }

        /// <summary>
        /// 替换文件中同名的色表，不修改色表ID
        /// </summary>
        public void replaceColorBarInDefaultFile(GW_ColorBar refColorBar)
        {
            List<GW_ColorBar> lstBar = readDefaultFile();
            int nIndex = lstBar.FindIndex(x => x.name() == refColorBar.name());
            if (nIndex < 0)
            {
                return;
            }
            // Replaces the entry with a clone that keeps the file entry's ID; if the name isn't on
            // file, nothing is written.
            lstBar[nIndex] = refColorBar.clone(lstBar[nIndex].id(), refColorBar.name());
            writeDefaultFile(lstBar);
        }

        public void removeColorBarFromDefaultFile(GW_ColorBar refColorBar)
        {
            List<GW_ColorBar> lstBar = readDefaultFile();
            // Drops every entry with that name, then rewrites the file even if nothing matched.
            lstBar.RemoveAll(x => x.name() == refColorBar.name());
            writeDefaultFile(lstBar);
        }

        private static List<GW_ColorBar> readDefaultFile()
        {
            List<GW_ColorBar> lstBar = new List<GW_ColorBar>();
            string strFile = defaultFilePath();
            if (!File.Exists(strFile))
            {
                return lstBar;
            }
            foreach (string strLine in File.ReadAllLines(strFile, Encoding.UTF8))
            {
                string[] arrPart = strLine.Split('|');
                // Lines with fewer than four '|' parts, such as blank lines, are skipped.
                if (arrPart.Length < 4)
                {
                    continue;
                }
                GW_ColorBar objBar = new GW_ColorBar(int.Parse(arrPart[0]), arrPart[1], GW_ColorBar.ColorBar_Owner.enumUser);
                // The type is stored as the enum's integer: 0 for continuous, 1 for discrete.
                objBar.ColorBarType = (GW_ColorBar.ColorBar_Type)int.Parse(arrPart[2]);
                foreach (string strNode in arrPart[3].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] arrValue = strNode.Split(',');
                    // The node is inserted at its sorted position with a placeholder color, then
                    // every color field is overwritten from the line.
                    gw_colorbar_data objData = objBar.addColorNode(float.Parse(arrValue[0], CultureInfo.InvariantCulture), Color.Black);
                    objData.m_nR = int.Parse(arrValue[1]);
                    objData.m_nG = int.Parse(arrValue[2]);
                    objData.m_nB = int.Parse(arrValue[3]);
                    objData.m_nRBottom = int.Parse(arrValue[4]);
                    objData.m_nGBottom = int.Parse(arrValue[5]);
                    objData.m_nBBottom = int.Parse(arrValue[6]);
                    // Only "1" means double-colored; any other text means single.
                    objData.m_bDoubleColor = arrValue[7] == "1";
                    objData.m_nAlpha = int.Parse(arrValue[8]);
                    // Range and transparency settings are not stored, so loaded bars keep the
                    // constructor defaults of 0 to 1 and no transparency.
                    objData.m_nAlphaBottom = int.Parse(arrValue[9]);
                }
                lstBar.Add(objBar);
            }
            return lstBar;
        }

        private static void writeDefaultFile(List<GW_ColorBar> lstBar)
        {
            StringBuilder objText = new StringBuilder();
            foreach (GW_ColorBar objBar in lstBar)
            {
                // Writes the same layout the reader expects, with the fields of each node ending
                // in ';'.
                objText.Append(objBar.id()).Append('|').Append(objBar.name()).Append('|').Append((int)objBar.ColorBarType).Append('|');
                foreach (gw_colorbar_data objData in objBar.m_lstColorData)
                {
                    // Invariant culture keeps '.' as the decimal point, matching the invariant
                    // parse in readDefaultFile.
                    objText.Append(objData.m_fValue.ToString(CultureInfo.InvariantCulture)).Append(',')
                        .Append(objData.m_nR).Append(',').Append(objData.m_nG).Append(',').Append(objData.m_nB).Append(',')
                        .Append(objData.m_nRBottom).Append(',').Append(objData.m_nGBottom).Append(',').Append(objData.m_nBBottom).Append(',')
                        .Append(objData.m_bDoubleColor ? "1" : "0").Append(',')
                        .Append(objData.m_nAlpha).Append(',').Append(objData.m_nAlphaBottom).Append(';');
                }
                objText.AppendLine();
            }
            // Rewrites the whole file from the list, so entries not passed in are dropped.
            File.WriteAllText(defaultFilePath(), objText.ToString(), Encoding.UTF8);
        }
    }
}
