/*
 * Holds one horizon: a two-dimensional grid of values loaded from the database for a survey and
 * horizon ID, and a separate list of individual gw_horizon_data points. It also holds display
 * settings such as visibility, line width, font size and colour. readHorizonData fills the grid
 * and, on success, builds a histogram from it. getHorizonData(int, int) then maps inline/xline
 * numbers to grid offsets. Both the grid lookup and the point lookup treat m_fInvalidValue from
 * the shared info object as "no data".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Util;
using System.Drawing;
using System.Diagnostics;

namespace GW_Model
{
    public class GW_Horizon : GW_Data
    {
        #region private member
        /// <summary>
        /// The grid is indexed as [inline - m_nMinInLine, xline - m_nMinXLine]. It is null until a
        /// successful readHorizonData and is set back to null when a read fails or SurveyID is -1.
        /// </summary>
        public float[,] m_refHorizonData;
        public gw_horizon_info m_refHorizonInfo = new gw_horizon_info();
        private List<gw_horizon_data> m_lstHorizonData = new List<gw_horizon_data>();
        private bool m_bShow = true;
        private float m_fLineWidth = 2;
        private int m_nFontSize = 12;
        private GW_Histogram m_refHistogramData = new GW_Histogram();
        #endregion

        public GW_Horizon()
        {
            // The colour lives in the info object, not in its own field, so both this default red
            // and setHorizonColor write there.
            m_refHorizonInfo.m_refColor = Color.Red;
        }

        public float[,] HorizonData
        {
            get { return m_refHorizonData; }
        }
        public GW_Histogram getHistogramData()
        {
            return m_refHistogramData;
        }
        public void setShow(bool bShow)
        {
            m_bShow = bShow;
        }
        public bool getShow()
        {
            return m_bShow;
        }
        public void setHorizonLineWidth(float fWidth)
        {
            m_fLineWidth = fWidth;
        }
        public float getHorizonLineWidth()
        {
            return m_fLineWidth;
        }
        public void setHorizonNameFontSize(int nFontSize)
        {
            m_nFontSize = nFontSize;
        }
        public int getHorizonNameFontSize()
        {
            return m_nFontSize;
        }
        public void setHorizonColor(Color refColor)
        {
            m_refHorizonInfo.m_refColor = refColor;
        }
        public Color getHorizonColor()
        {
            return m_refHorizonInfo.m_refColor;
        }

        public void addHorizonData(gw_horizon_data refData)
        {
            m_lstHorizonData.Add(refData);
        }
        /// <summary>
        /// Returns true only for an in-range index whose m_fTime differs from the invalid marker.
        /// An in-range point with the invalid time is still handed back in refData but reported as
        /// false. An out-of-range index yields a fresh default gw_horizon_data.
        /// </summary>
        public bool getHorizonData(int nIdx, out gw_horizon_data refData)
        {
            if (nIdx >= 0 && nIdx < m_lstHorizonData.Count)
            {
                refData = m_lstHorizonData[nIdx];
                if (refData.m_fTime != m_refHorizonInfo.m_fInvalidValue)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                refData = new gw_horizon_data();
                return false;
            }
        }
        public int getHorizonDataCount()
        {
            return m_lstHorizonData.Count;
        }
        public bool removeHorizonData(int nIdx)
        {
            if (nIdx >= 0 && nIdx < m_lstHorizonData.Count)
            {
                m_lstHorizonData.RemoveAt(nIdx);
                return true;
            }
            else
            {
                return false;
            }
        }
        public void clearHorizonData()
        {
            m_lstHorizonData.Clear();
        }
        public void readHorizonData()
        {
            if (SurveyID != -1)
            {
                Stopwatch watch = new Stopwatch();
                watch.Start();
                bool bRet = GW_DatabaseAdapter.instance().getHorizonData(SurveyID, m_refHorizonInfo.m_nHrzID, ref m_refHorizonData);
                watch.Stop();
                // Load and histogram times are printed to the console on every call.
                Console.WriteLine("GW_DatabaseAdapter.instance().getHorizonData() time:{0}", watch.Elapsed.TotalMilliseconds);
                if (!bRet)
                {
                    m_refHorizonData = null;
                }
                else
                {
                    int nInlineNum = m_refHorizonInfo.m_nGridInLineNum;
                    int nXlineNum = m_refHorizonInfo.m_nGridXLineNum;
                    Stopwatch watchHistr = new Stopwatch();
                    watchHistr.Start();
                    // The histogram is computed only after a successful load, using the grid
                    // sizes, value range and invalid marker from the info object. After a failed
                    // load, m_refHistogramData keeps whatever it held before.
                    GW_ComputeHistogram.computeHistogram(m_refHorizonData, nInlineNum, nXlineNum, m_refHorizonInfo.m_fMinValue, m_refHorizonInfo.m_fMaxValue, m_refHorizonInfo.m_fInvalidValue, GW_ComputeHistogram.DefaultSegments, ref m_refHistogramData);
                    watchHistr.Stop();
                    Console.WriteLine("GW_ComputeHistogram.computeHistogram() time:{0}", watchHistr.Elapsed.TotalMilliseconds);
                }
            }
            else
            {
                m_refHorizonData = null;
            }
        }
        public float getHorizonData(int nInLine, int nXLine)
        {
            if (m_refHorizonData == null)
            {
                return m_refHorizonInfo.m_fInvalidValue;
            }
            // Both bounds are inclusive. For example, with m_nMinInLine 100 and m_nMinXLine 50,
            // inline 105 and xline 52 read m_refHorizonData[5, 2]. Outside the range, or when no
            // grid is loaded, the invalid marker is returned.
            if (nInLine >= m_refHorizonInfo.m_nMinInLine && nInLine <= m_refHorizonInfo.m_nMaxInLine && nXLine >= m_refHorizonInfo.m_nMinXLine && nXLine <= m_refHorizonInfo.m_nMaxXLine)
            {
                int nX = nInLine - m_refHorizonInfo.m_nMinInLine;
                int nY = nXLine - m_refHorizonInfo.m_nMinXLine;
                return m_refHorizonData[nX, nY];
            }
            return m_refHorizonInfo.m_fInvalidValue;
        }
    }
}
