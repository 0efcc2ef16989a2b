/*
 * Maps a normalized value from 0 to 1 to a color using a list of nodes kept sorted by value. Each
 * node has a top color and, when double-colored, a separate bottom color. A segment between two
 * nodes runs from the lower node's top color to the upper node's bottom color. Continuous bars
 * interpolate across the segment, while discrete bars take the segment's start color. An optional
 * transparency range in real units converts the normalized value back through MinValue and
 * MaxValue. clone makes independent node copies, and drawIcon paints one getColor sample per pixel
 * row or column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace GW_Util
{
    /// <summary>
    /// 颜色条：一组按0-1标化值排列的颜色节点，MinValue/MaxValue为对应的实际值范围
    /// </summary>
    public class GW_ColorBar
    {
        /// <summary>
        /// The type only changes the interpolation factor in getColor: discrete forces it to 0.
        /// </summary>
        public enum ColorBar_Type
        {
            enumColorBarContinuous,
            enumColorBarDiscrete
        }

        /// <summary>
        /// enumSys marks bars built in code by the manager; enumUser marks bars read from the color
        /// bar file.
        /// </summary>
        public enum ColorBar_Owner
        {
            enumSys,
            enumUser
        }

        private int m_nID = 0;
        private string m_strName = "";
        /// <summary>
        /// Stays ascending by m_fValue with m_nID equal to the index after every add, remove or
        /// inverse; getColor's segment search relies on that order.
        /// </summary>
        internal List<gw_colorbar_data> m_lstColorData = new List<gw_colorbar_data>();

        //透明度设置：实际值在[m_fTransStart,m_fTransEnd]内的颜色使用m_nTransValue透明度
        internal float m_fTransStart = 0;
        internal float m_fTransEnd = 0;
        /// <summary>
        /// Multiplies a color's alpha by m_nTransValue/255 inside the range; 255 leaves alpha
        /// unchanged.
        /// </summary>
        internal int m_nTransValue = 255;

        public float MinValue { get; set; }
        public float MaxValue { get; set; }
        public ColorBar_Type ColorBarType { get; set; }
        public ColorBar_Owner ColorBarOwner { get; set; }
        /// <summary>
        /// Without this flag the transparency range fields are ignored by getColor.
        /// </summary>
        public bool TransparentSetted { get; set; }

        /// <summary>
        /// A new bar is continuous, spans 0 to 1 and has no nodes.
        /// </summary>
        internal GW_ColorBar(int nID, string strName, ColorBar_Owner enumOwner)
        {
            m_nID = nID;
            m_strName = strName;
            ColorBarOwner = enumOwner;
            ColorBarType = ColorBar_Type.enumColorBarContinuous;
            MinValue = 0;
            MaxValue = 1;
        }

        internal int id()
        {
            return m_nID;
        }

        public string name()
        {
            return m_strName;
        }

        public int getColorBarLength()
        {
            return m_lstColorData.Count;
        }

        /// <summary>
        /// 添加一个颜色节点（单色），节点按标化值排序
        /// </summary>
        internal gw_colorbar_data addColorNode(float fValue, Color objColor)
        {
            // Sets top and bottom to the same opaque color and leaves m_bDoubleColor at its
            // default. Because nodes are objects, the returned reference stays valid after sorting
            // and callers can edit it in place.
            gw_colorbar_data objData = new gw_colorbar_data();
            objData.m_fValue = fValue;
            objData.m_nR = objData.m_nRBottom = objColor.R;
            objData.m_nG = objData.m_nGBottom = objColor.G;
            objData.m_nB = objData.m_nBBottom = objColor.B;
            objData.m_nAlpha = objData.m_nAlphaBottom = 255;
            m_lstColorData.Add(objData);
            sortColorNode();
            return objData;
        }

        internal void removeColorNode(gw_colorbar_data objData)
        {
            // Removal is by reference; the remaining nodes are renumbered from 0.
            m_lstColorData.Remove(objData);
            sortColorNode();
        }

        /// <summary>
        /// 按标化值排序并重新编号
        /// </summary>
        internal void sortColorNode()
        {
            // OrderBy is stable, so nodes with equal values keep their insertion order.
            m_lstColorData = m_lstColorData.OrderBy(x => x.m_fValue).ToList();
            for (int i = 0; i < m_lstColorData.Count; i++)
            {
                m_lstColorData[i].m_nID = i;
            }
        }

        /// <summary>
        /// Same ID and name, but the nodes are separate objects, so editing the copy never changes
        /// this bar.
        /// </summary>
        public GW_ColorBar copy()
        {
            return clone(m_nID, m_strName);
        }

        public GW_ColorBar clone(int nNewID, string strNewName)
        {
            // Owner, range, type and transparency settings carry over; only the ID and name are
            // replaced.
            GW_ColorBar objBar = new GW_ColorBar(nNewID, strNewName, ColorBarOwner);
            objBar.MinValue = MinValue;
            objBar.MaxValue = MaxValue;
            objBar.ColorBarType = ColorBarType;
            objBar.TransparentSetted = TransparentSetted;
            objBar.m_fTransStart = m_fTransStart;
            objBar.m_fTransEnd = m_fTransEnd;
            objBar.m_nTransValue = m_nTransValue;
            for (int i = 0; i < m_lstColorData.Count; i++)
            {
                gw_colorbar_data objSrc = m_lstColorData[i];
                gw_colorbar_data objData = new gw_colorbar_data();
                objData.m_nID = objSrc.m_nID;
                objData.m_fValue = objSrc.m_fValue;
                objData.m_nR = objSrc.m_nR;
                objData.m_nG = objSrc.m_nG;
                objData.m_nB = objSrc.m_nB;
                objData.m_nRBottom = objSrc.m_nRBottom;
                objData.m_nGBottom = objSrc.m_nGBottom;
                objData.m_nBBottom = objSrc.m_nBBottom;
                objData.m_bDoubleColor = objSrc.m_bDoubleColor;
                objData.m_nAlpha = objSrc.m_nAlpha;
                objData.m_nAlphaBottom = objSrc.m_nAlphaBottom;
                objBar.m_lstColorData.Add(objData);
            }
            return objBar;
        }

        /// <summary>
        /// 颜色顺序反转：标化值v变为1-v，双色节点的上下颜色互换
        /// </summary>
        public void inverse()
        {
            // Reversing the list and mapping v to 1−v keeps the values ascending. For example,
            // nodes at 0, 0.3 and 1 become 0, 0.7 and 1.
            m_lstColorData.Reverse();
            for (int i = 0; i < m_lstColorData.Count; i++)
            {
                gw_colorbar_data objData = m_lstColorData[i];
                objData.m_fValue = 1.0f - objData.m_fValue;
                objData.m_nID = i;
                // Swapping top and bottom mirrors each gradient. The old segment from top(j) to
                // bottom(j+1) becomes a new segment from old bottom(j+1) to old top(j).
                int nR = objData.m_nR, nG = objData.m_nG, nB = objData.m_nB, nA = objData.m_nAlpha;
                objData.m_nR = objData.m_nRBottom;
                objData.m_nG = objData.m_nGBottom;
                objData.m_nB = objData.m_nBBottom;
                objData.m_nAlpha = objData.m_nAlphaBottom;
                objData.m_nRBottom = nR;
                objData.m_nGBottom = nG;
                objData.m_nBBottom = nB;
                objData.m_nAlphaBottom = nA;
            }
        }

        private static Color topColor(gw_colorbar_data objData)
        {
            return Color.FromArgb(objData.m_nAlpha, objData.m_nR, objData.m_nG, objData.m_nB);
        }

        private static Color bottomColor(gw_colorbar_data objData)
        {
            // Single-color nodes ignore their bottom fields entirely.
            if (!objData.m_bDoubleColor)
            {
                return topColor(objData);
            }
            return Color.FromArgb(objData.m_nAlphaBottom, objData.m_nRBottom, objData.m_nGBottom, objData.m_nBBottom);
        }

        /// <summary>
        /// 标化值(0-1)对应的颜色。节点i到节点i+1之间：连续色表由节点i的上方颜色渐变到节点i+1的下方颜色，离散色表取节点i的上方颜色
        /// </summary>
        internal Color getColor(float fNormValue)
        {
            if (m_lstColorData.Count == 0)
            {
                // A bar with no nodes yields fully transparent color for every value.
                return Color.Transparent;
            }
            Color objColor;
            // Values outside the node range clamp: below the first node they take its top color,
            // above the last they take its bottom color.
            if (fNormValue <= m_lstColorData[0].m_fValue)
            {
                objColor = topColor(m_lstColorData[0]);
            }
            else if (fNormValue >= m_lstColorData[m_lstColorData.Count - 1].m_fValue)
            {
                objColor = bottomColor(m_lstColorData[m_lstColorData.Count - 1]);
            }
            else
            {
                // Stops at the first segment whose upper node is at or above the value, and never
                // beyond Count−2, so i+1 stays valid. With nodes 0, 0.5 and 1 and a value of 0.7,
                // the loop ends at i = 1 and fT = 0.2/0.5 = 0.4.
                int i = 0;
                while (i < m_lstColorData.Count - 2 && fNormValue > m_lstColorData[i + 1].m_fValue)
                {
                    i++;
                }
                Color objStart = topColor(m_lstColorData[i]);
                Color objEnd = bottomColor(m_lstColorData[i + 1]);
                float fSpan = m_lstColorData[i + 1].m_fValue - m_lstColorData[i].m_fValue;
                // Two nodes with the same value give a zero span, so fT is 0 rather than a
                // division by zero.
                float fT = fSpan > 0 ? (fNormValue - m_lstColorData[i].m_fValue) / fSpan : 0;
                if (ColorBarType == ColorBar_Type.enumColorBarDiscrete)
                {
                    fT = 0;
                }
                // Each channel is interpolated linearly and truncated by the int cast.
                objColor = Color.FromArgb(
                    (int)(objStart.A + (objEnd.A - objStart.A) * fT),
                    (int)(objStart.R + (objEnd.R - objStart.R) * fT),
                    (int)(objStart.G + (objEnd.G - objStart.G) * fT),
                    (int)(objStart.B + (objEnd.B - objStart.B) * fT));
            }

            if (TransparentSetted)
            {
                // Converts back to real units. With MinValue 100, MaxValue 200 and a normalized
                // value of 0.25, this gives 125. The range ends may be stored in either order.
                float fValue = MinValue + fNormValue * (MaxValue - MinValue);
                if (fValue >= Math.Min(m_fTransStart, m_fTransEnd) && fValue <= Math.Max(m_fTransStart, m_fTransEnd))
                {
                    // Alpha is scaled rather than replaced: an opaque color with m_nTransValue 128
                    // ends up with alpha 128.
                    objColor = Color.FromArgb(m_nTransValue * objColor.A / 255, objColor);
                }
            }
            return objColor;
        }

        /// <summary>
        /// 画颜色条的图标：水平时最小值在左，垂直时最小值在下
        /// </summary>
        public Image drawIcon(int nWidth, int nHeight, GW_Orientation enumOri)
        {
            // Sizes below 1 are raised to 1 so Bitmap gets valid dimensions.
            Bitmap objBitmap = new Bitmap(Math.Max(1, nWidth), Math.Max(1, nHeight));
            using (Graphics g = Graphics.FromImage(objBitmap))
            {
                if (enumOri == GW_Orientation.enumHorizontal)
                {
                    for (int x = 0; x < objBitmap.Width; x++)
                    {
                        // The left column samples 0 and the right column samples 1; a
                        // one-pixel-wide icon samples only 0.
                        float fT = objBitmap.Width > 1 ? (float)x / (objBitmap.Width - 1) : 0;
                        using (Pen objPen = new Pen(getColor(fT)))
                        {
                            g.DrawLine(objPen, x, 0, x, objBitmap.Height - 1);
                        }
                    }
                }
                else
                {
                    for (int y = 0; y < objBitmap.Height; y++)
                    {
                        // Flipped so the bottom row samples 0 and the top row samples 1.
                        float fT = objBitmap.Height > 1 ? 1.0f - (float)y / (objBitmap.Height - 1) : 0;
                        using (Pen objPen = new Pen(getColor(fT)))
                        {
                            g.DrawLine(objPen, 0, y, objBitmap.Width - 1, y);
                        }
                    }
                }
            }
            return objBitmap;
        }
    }
}
