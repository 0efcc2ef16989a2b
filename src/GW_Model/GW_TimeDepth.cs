/*
 * Holds a time-depth table, an ordered list of time and depth pairs, and converts between time and
 * depth by linear interpolation. Both columns must ascend: the min and max getters read the list's
 * ends, and the converters scan forward for the first entry at or past the query. The overloads
 * that take a ref index let a caller walking increasing values resume the scan at the last
 * bracket. saveToFile writes the table as tab-separated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GW_Util;
using System.IO;

namespace GW_Model
{
    public class GW_TimeDepth:GW_Data
    {
        #region Member Variables

        private gw_time_depth_info m_refTimeDepthInfo;
        private List<gw_time_depth_data> m_lstTimeDepth;

        #endregion

        #region Constructors

        public GW_TimeDepth()
        {
            m_lstTimeDepth = new List<gw_time_depth_data>();
        }

        #endregion

        #region Properties

        public List<gw_time_depth_data> Data
        {
            get
            {
                return m_lstTimeDepth;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The clone gets its own pair list, rebuilt entry by entry, so edits to its list leave
        /// this one untouched. The info and name are passed as they are.
        /// </summary>
        public override GW_Data clone()
        {
            GW_TimeDepth td = new GW_TimeDepth();
            td.setTimeDepthInfo(this.getTimeDepthInfo());
            td.setTimeDepth(m_lstTimeDepth);
            td.setName(this.name());
            return td;
        }

        public void setTimeDepthInfo(gw_time_depth_info objInfo)
        {
            this.m_refTimeDepthInfo = objInfo;
        }

        public gw_time_depth_info getTimeDepthInfo()
        {
            return this.m_refTimeDepthInfo;
        }

        /// <summary>
        /// An out-of-range index, including any index on an empty list, gives false and a zero
        /// pair.
        /// </summary>
        public bool getTimeDepth(int nIdx, out gw_time_depth_data objTimeDepthData)
        {
            if (nIdx >= 0 && nIdx < m_lstTimeDepth.Count)
            {
                objTimeDepthData = m_lstTimeDepth[nIdx];
                return true;
            }
            else
            {
                objTimeDepthData = new gw_time_depth_data(0, 0);
                return false;
            }
        }

        /// <summary>
        /// Only replaces an existing entry and never grows the list, so appending needs
        /// addTimeDepth.
        /// </summary>
        public bool setTimeDepth(int nIdx, gw_time_depth_data objTimeDepthData)
        {
            if (nIdx >= 0 && nIdx < m_lstTimeDepth.Count)
            {
                m_lstTimeDepth[nIdx] = objTimeDepthData;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The list is cleared before copying, so passing this object's own Data list leaves it
        /// empty.
        /// </summary>
        public void setTimeDepth(List<gw_time_depth_data> lstTimeDepth)
        {
            m_lstTimeDepth.Clear();
            for (int i = 0; i < lstTimeDepth.Count; i++)
            {
                m_lstTimeDepth.Add(new gw_time_depth_data(lstTimeDepth[i].Time,
                    lstTimeDepth[i].Depth));
            }
        }

        public void addTimeDepth(gw_time_depth_data objTimeDepth)
        {
            m_lstTimeDepth.Add(objTimeDepth);
        }

        /// <summary>
        /// nIdx may equal the count to append; other out-of-range values throw, as List.Insert
        /// does.
        /// </summary>
        public void insertTimeDepth(int nIdx, gw_time_depth_data objTimeDepth)
        {
            m_lstTimeDepth.Insert(nIdx, objTimeDepth);
        }

        public void removeTimeDepth(int nIdx)
        {
            m_lstTimeDepth.RemoveAt(nIdx);
        }

        public void clearTimeDepth()
        {
            m_lstTimeDepth.Clear();
        }

        /// <summary>
        /// Returns the first entry's depth, which is the minimum only when the list ascends; an
        /// empty list gives 0.
        /// </summary>
        public float getMinDepth()
        {
            if (this.getTimeDepthCount() > 0)
            {
                return m_lstTimeDepth[0].m_fDepth;
            }
            return 0;
        }

        /// <summary>
        /// Returns the last entry's depth, or 0 when the list is empty.
        /// </summary>
        public float getMaxDepth()
        {
            if (this.getTimeDepthCount() > 0)
            {
                return m_lstTimeDepth[getTimeDepthCount() - 1].m_fDepth;
            }
            return 0;
        }

        public float getMinTime()
        {
            if (this.getTimeDepthCount() > 0)
            {
                return m_lstTimeDepth[0].m_fTime;
            }
            return 0;
        }

        public float getMaxTime()
        {
            if (this.getTimeDepthCount() > 0)
            {
                return m_lstTimeDepth[getTimeDepthCount() - 1].m_fTime;
            }
            return 0;
        }

        public int getTimeDepthCount()
        {
            return this.m_lstTimeDepth.Count;
        }

        /// <summary>
        /// Interpolates depth between the two entries that bracket fTime. nIndex is where the
        /// forward scan starts, clamped into range. Times outside the table are extrapolated from
        /// the end pair. Example: with pairs (0,0), (1000,1200) and (2000,3000), time 1500 and
        /// nIndex 0 stop the scan at 2. The depth is (1500-1000)*(3000-1200)/(2000-1000)+1200 =
        /// 2100, and nIndex becomes 1.
        /// </summary>
        public bool transTimeToDepth(float fTime, out float fDepth, ref int nIndex)
        {
            if (m_lstTimeDepth.Count == 0)
            {
                fDepth = 0;
                return false;
            }
            if (nIndex < 0)
            {
                nIndex = 0;
            }
            if (nIndex >= m_lstTimeDepth.Count)
            {
                nIndex = m_lstTimeDepth.Count - 1;
            }
            int i = nIndex;
            // The scan never moves backward, so a start index past the query's bracket makes the
            // result come from the pair at that index instead.
            for (i = nIndex; i < m_lstTimeDepth.Count; i++)
            {
                if (fTime <= m_lstTimeDepth[i].m_fTime)
                {
                    break;
                }
            }

            nIndex = i;
            if (nIndex >= m_lstTimeDepth.Count)
            {
                nIndex = m_lstTimeDepth.Count - 1;
            }
            // An exact hit, or a table with one entry, returns that entry's depth without
            // interpolation.
            if (fTime == m_lstTimeDepth[nIndex].m_fTime || m_lstTimeDepth.Count == 1)
            {
                fDepth = m_lstTimeDepth[nIndex].m_fDepth;
                return true;
            }
            // A time at or before the first entry stops at index 0, and moving to 1 gives the pair
            // (0,1) for extrapolating.
            if (nIndex == 0)
            {
                nIndex = 1;
            }
            // Equal times would make the divisor zero, so the upper entry's depth is returned
            // instead.
            if (m_lstTimeDepth[nIndex].m_fTime == m_lstTimeDepth[nIndex - 1].m_fTime)
            {
                fDepth = m_lstTimeDepth[nIndex].m_fDepth;
                return true;
            }

            fDepth = (fTime - m_lstTimeDepth[nIndex - 1].m_fTime) * (m_lstTimeDepth[nIndex].m_fDepth - m_lstTimeDepth[nIndex - 1].m_fDepth) /
                (m_lstTimeDepth[nIndex].m_fTime - m_lstTimeDepth[nIndex - 1].m_fTime) + m_lstTimeDepth[nIndex - 1].m_fDepth;

            // nIndex is left on the lower entry so the next call with a larger time starts at this
            // bracket.
            nIndex = nIndex - 1;

            return true;
        }

        /// <summary>
        /// Mirror of the time-to-depth conversion: it scans depths, interpolates time and updates
        /// nIndex the same way. With the table above, depth 2100 gives time 1500 and nIndex 1.
        /// </summary>
        public bool transDepthToTime(float fDepth, out float fTime, ref int nIndex)
        {
            if (m_lstTimeDepth.Count == 0)
            {
                fTime = 0;
                return false;
            }
            if (nIndex < 0)
            {
                nIndex = 0;
            }
            if (nIndex >= m_lstTimeDepth.Count)
            {
                nIndex = m_lstTimeDepth.Count - 1;
            }
            int i = nIndex;
            for (i = nIndex; i < m_lstTimeDepth.Count; i++)
            {
                if (fDepth <= m_lstTimeDepth[i].m_fDepth)
                {
                    break;
                }
            }

            nIndex = i;
            if (nIndex >= m_lstTimeDepth.Count)
            {
                nIndex = m_lstTimeDepth.Count - 1;
            }
            if (fDepth == m_lstTimeDepth[nIndex].m_fDepth || m_lstTimeDepth.Count == 1)
            {
                fTime = m_lstTimeDepth[nIndex].m_fTime;
                return true;
            }
            if (nIndex == 0)
            {
                nIndex = 1;
            }
            // Equal depths would make the divisor zero, so the upper entry's time is returned.
            if (m_lstTimeDepth[nIndex].m_fDepth == m_lstTimeDepth[nIndex - 1].m_fDepth)
            {
                fTime = m_lstTimeDepth[nIndex].m_fTime;
                return true;
            }

            fTime = (fDepth - m_lstTimeDepth[nIndex - 1].m_fDepth) * (m_lstTimeDepth[nIndex].m_fTime - m_lstTimeDepth[nIndex - 1].m_fTime) /
                (m_lstTimeDepth[nIndex].m_fDepth - m_lstTimeDepth[nIndex - 1].m_fDepth) + m_lstTimeDepth[nIndex - 1].m_fTime;

            nIndex = nIndex - 1;

            return true;
        }

        /// <summary>
        /// The same conversion, always scanning from the first entry; its result matches the ref
        /// overload called with nIndex 0.
        /// </summary>
        public bool transTimeToDepth(float fTime, out float fDepth)
        {
            if (m_lstTimeDepth.Count == 0)
            {
                fDepth = 0;
                return false;
            }

            int nIndex = 0;
            if (nIndex < 0)
            {
                nIndex = 0;
            }
            if (nIndex >= m_lstTimeDepth.Count)
            {
                nIndex = m_lstTimeDepth.Count - 1;
            }
            int i = nIndex;
            for (i = nIndex; i < m_lstTimeDepth.Count; i++)
            {
                if (fTime <= m_lstTimeDepth[i].m_fTime)
                {
                    break;
                }
            }

            nIndex = i;
            if (nIndex >= m_lstTimeDepth.Count)
            {
                nIndex = m_lstTimeDepth.Count - 1;
            }
            if (fTime == m_lstTimeDepth[nIndex].m_fTime || m_lstTimeDepth.Count == 1)
            {
                fDepth = m_lstTimeDepth[nIndex].m_fDepth;
                return true;
            }
            if (nIndex == 0)
            {
                nIndex = 1;
            }
            if (m_lstTimeDepth[nIndex].m_fTime == m_lstTimeDepth[nIndex - 1].m_fTime)
            {
                fDepth = m_lstTimeDepth[nIndex].m_fDepth;
                return true;
            }

            fDepth = (fTime - m_lstTimeDepth[nIndex - 1].m_fTime) * (m_lstTimeDepth[nIndex].m_fDepth - m_lstTimeDepth[nIndex - 1].m_fDepth) /
                (m_lstTimeDepth[nIndex].m_fTime - m_lstTimeDepth[nIndex - 1].m_fTime) + m_lstTimeDepth[nIndex - 1].m_fDepth;

            nIndex = nIndex - 1;

            return true;
        }

        /// <summary>
        /// The same depth-to-time conversion, scanning from the first entry on every call.
        /// </summary>
        public bool transDepthToTime(float fDepth, out float fTime)
        {
            if (m_lstTimeDepth.Count == 0)
            {
                fTime = 0;
                return false;
            }
            int nIndex = 0;
            if (nIndex < 0)
            {
                nIndex = 0;
            }
            if (nIndex >= m_lstTimeDepth.Count)
            {
                nIndex = m_lstTimeDepth.Count - 1;
            }
            int i = nIndex;
            for (i = nIndex; i < m_lstTimeDepth.Count; i++)
            {
                if (fDepth <= m_lstTimeDepth[i].m_fDepth)
                {
                    break;
                }
            }

            nIndex = i;
            if (nIndex >= m_lstTimeDepth.Count)
            {
                nIndex = m_lstTimeDepth.Count - 1;
            }
            if (fDepth == m_lstTimeDepth[nIndex].m_fDepth || m_lstTimeDepth.Count == 1)
            {
                fTime = m_lstTimeDepth[nIndex].m_fTime;
                return true;
            }
            if (nIndex == 0)
            {
                nIndex = 1;
            }
            if (m_lstTimeDepth[nIndex].m_fDepth == m_lstTimeDepth[nIndex - 1].m_fDepth)
            {
                fTime = m_lstTimeDepth[nIndex].m_fTime;
                return true;
            }

            fTime = (fDepth - m_lstTimeDepth[nIndex - 1].m_fDepth) * (m_lstTimeDepth[nIndex].m_fTime - m_lstTimeDepth[nIndex - 1].m_fTime) /
                (m_lstTimeDepth[nIndex].m_fDepth - m_lstTimeDepth[nIndex - 1].m_fDepth) + m_lstTimeDepth[nIndex - 1].m_fTime;

            nIndex = nIndex - 1;

            return true;
        }

        /// <summary>
        /// Overwrites the file in GB2312 with a name line, a count line, a header line, then one
        /// line per pair with depth before time, all tab separated. Floats are concatenated with
        /// the current culture's formatting, so the decimal separator follows the machine's
        /// settings.
        /// </summary>
        public void saveToFile(string strFileName)
        {
            StreamWriter objWriter = new StreamWriter(strFileName, false, Encoding.GetEncoding("gb2312"));
            string strLine;
            strLine = "Name" + "\t\t" + this.name();
            objWriter.WriteLine(strLine);
            strLine = "Length" + "\t\t" + this.m_lstTimeDepth.Count.ToString();
            objWriter.WriteLine(strLine);
            strLine = "\t\tTVD(m)" + "\t\t" + "TWT(ms)";
            objWriter.WriteLine(strLine);
            for (int i = 0; i < this.m_lstTimeDepth.Count; i++)
            {
                strLine = "\t\t" + this.m_lstTimeDepth[i].Depth + "\t\t" + this.m_lstTimeDepth[i].Time;
                objWriter.WriteLine(strLine);
            }
            objWriter.Close();
        }

        #endregion
    }
}
