/*
 * Stores a well path as four parallel lists of X, Y, measured depth and true vertical depth, one
 * entry per point, and tracks the min and max depths as points are added. Positions at any
 * measured depth are found by linear interpolation between neighbouring points. The search resumes
 * from the last found index, so a list of ascending depths is walked in one pass. Depth
 * conversions between MD and TVD go through GW_Math.linearInterCompute. The forward-only search
 * expects points to be added in increasing MD order.
 */
using System.Collections.Generic;
using GW_Util;

//*GW_WellDeviation.cs:
//*井偏离对象

namespace GW_Model
{
    public class GW_WellDeviation : GW_Data
    {
        /// <summary>
        /// The lists are returned directly, so edits made through these properties bypass the count
        /// and depth ranges kept by addWellDeviation.
        /// </summary>
        public List<float> X { get { return m_lstX; } }
        public List<float> Y { get { return m_lstY; } }
        public List<float> TVD { get { return m_lstTVD; } }
        public List<float> MD { get { return m_lstMD; } }

        private List<float> m_lstX = new List<float>();
        private List<float> m_lstY = new List<float>();
        private List<float> m_lstMD = new List<float>(); //measured_depth
        private List<float> m_lstTVD = new List<float>(); //true_vertical_depth
        /// <summary>
        /// Counts the points added through addWellDeviation. It bounds getWellDeviation and tells
        /// the next added point whether to seed the ranges.
        /// </summary>
        private int m_nLength;
        private float m_fMinTVD;
        private float m_fMaxTVD;
        private float m_fMinMD;
        private float m_fMaxMD;
        private float m_fKB;

        public GW_WellDeviation()
        {
        }

        public float getMinTVD()
        {
            return m_fMinTVD;
        }

        public void setMinTVD(float fMin)
        {
            m_fMinTVD = fMin;
        }

        public float getMaxTVD()
        {
            return m_fMaxTVD;
        }

        public void setMaxTVD(float fMax)
        {
            m_fMaxTVD = fMax;
        }

        public float getMinMD()
        {
            return m_fMinMD;
        }

        public void setMinMD(float fMin)
        {
            m_fMinMD = fMin;
        }

        public float getMaxMD()
        {
            return m_fMaxMD;
        }

        public void setMaxMD(float fMax)
        {
            m_fMaxMD = fMax;
        }

        public void setKB(float fKB)
        {
            m_fKB = fKB;
        }

        public float getKB()
        {
            return m_fKB;
        }

        /// <summary>
        /// Empties all four lists and zeroes the count and ranges, so the next added point seeds
        /// the ranges again. The KB value is kept.
        /// </summary>
        public void clearWellDeviation()
        {
            m_lstX.Clear();
            m_lstY.Clear();
            m_lstMD.Clear();
            m_lstTVD.Clear();
            m_nLength = 0;
            m_fMinTVD = 0;
            m_fMaxTVD = 0;
            m_fMinMD = 0;
            m_fMaxMD = 0;
        }

        public void addWellDeviation(gw_well_deviation_data objData)
        {
            m_lstX.Add(objData.m_fX);
            m_lstY.Add(objData.m_fY);
            m_lstMD.Add(objData.m_fMD);
            m_lstTVD.Add(objData.m_fTVD);

            // The first point sets both min and max, so no sentinel value is needed. For example,
            // adding MD 100, 50 and 300 gives min 50 and max 300.
            if (m_nLength == 0)
            {
                m_fMinTVD = m_fMaxTVD = objData.m_fTVD;
                m_fMinMD = m_fMaxMD = objData.m_fMD;
            }
            else
            {
                if (objData.m_fTVD < m_fMinTVD)
                {
                    m_fMinTVD = objData.m_fTVD;
                }
                if (objData.m_fTVD > m_fMaxTVD)
                {
                    m_fMaxTVD = objData.m_fTVD;
                }

                if (objData.m_fMD < m_fMinMD)
                {
                    m_fMinMD = objData.m_fMD;
                }
                if (objData.m_fMD > m_fMaxMD)
                {
                    m_fMaxMD = objData.m_fMD;
                }
            }

            m_nLength++;
        }

        public int getWellDeviationCount()
        {
            return m_nLength;
        }

        /// <summary>
        /// Out of range, every field is zeroed and false is returned, because an out parameter must
        /// be assigned on every path.
        /// </summary>
        public bool getWellDeviation(int nIdx, out gw_well_deviation_data objData)
        {
            if (nIdx >= 0 && nIdx < m_nLength)
            {
                objData.m_fX = m_lstX[nIdx];
                objData.m_fY = m_lstY[nIdx];
                objData.m_fMD = m_lstMD[nIdx];
                objData.m_fTVD = m_lstTVD[nIdx];
                return true;
            }
            else
            {
                objData.m_fX = 0;
                objData.m_fY = 0;
                objData.m_fMD = 0;
                objData.m_fTVD = 0;
                return false;
            }
        }

        /// <summary>
        /// Finds the first point, starting at nIndex, whose MD is not less than fInputMD. It then
        /// interpolates X, Y, MD and TVD between that point and the one before. nIndex is both the
        /// starting hint and the result, so repeated calls with rising depths carry on from where
        /// the last call stopped. It returns false only when there are no points.
        /// </summary>
        protected bool computePos(float fInputMD, ref float fX, ref float fY, ref float fMD, ref float fTVD, ref int nIndex)
        {
            if (m_lstMD == null)
            {
                return false;
            }

            if (m_lstMD.Count <= 0)
            {
                return false;
            }

            // Start hints outside the list are clamped into it.
            if (nIndex < 0)
            {
                nIndex = 0;
            }

            if (nIndex >= m_lstMD.Count)
            {
                nIndex = m_lstMD.Count - 1;
            }

            int i = nIndex;
            for (i = nIndex; i < m_lstMD.Count; i++)
            {
                if (fInputMD <= m_lstMD[i])
                {
                    break;
                }
            }
            // If no point reaches fInputMD, the scan runs off the end and is pulled back to the
            // last point. The code below then extrapolates along the final segment.
            nIndex = i;

            if (nIndex >= m_lstMD.Count)
            {
                nIndex = m_lstMD.Count - 1;
            }

            // An exact depth hit, or a well with a single point, returns that point unchanged.
            if (fInputMD == m_lstMD[nIndex] || m_lstMD.Count == 1)
            {
                fX = m_lstX[nIndex];
                fY = m_lstY[nIndex];
                fMD = m_lstMD[nIndex];
                fTVD = m_lstTVD[nIndex];
                return true;
            }

            // A depth above the first point stops at index 0, and moving to index 1 makes it
            // extrapolate backwards along the first segment. For example, with MD 0 and 100 at TVD
            // 0 and 90, a query at MD -10 gives t = -0.1 and TVD -9.
            if (nIndex == 0)
            {
                nIndex = 1;
            }

            // Two points with the same MD would make the divisor below zero, so the later point is
            // returned instead.
            if (m_lstMD[nIndex] == m_lstMD[nIndex - 1])
            {
                fX = m_lstX[nIndex];
                fY = m_lstY[nIndex];
                fMD = m_lstMD[nIndex];
                fTVD = m_lstTVD[nIndex];
                return true;
            }

            // For points at MD 100 and 200 with TVD 90 and 180, a query at MD 150 gives the
            // fraction 0.5 and TVD 135. fMD always comes back equal to the input.
            fX = (fInputMD - m_lstMD[nIndex - 1]) / (m_lstMD[nIndex] - m_lstMD[nIndex - 1]) * (m_lstX[nIndex] - m_lstX[nIndex - 1]) + m_lstX[nIndex - 1];
            fY = (fInputMD - m_lstMD[nIndex - 1]) / (m_lstMD[nIndex] - m_lstMD[nIndex - 1]) * (m_lstY[nIndex] - m_lstY[nIndex - 1]) + m_lstY[nIndex - 1];
            fMD = (fInputMD - m_lstMD[nIndex - 1]) / (m_lstMD[nIndex] - m_lstMD[nIndex - 1]) * (m_lstMD[nIndex] - m_lstMD[nIndex - 1]) + m_lstMD[nIndex - 1];
            fTVD = (fInputMD - m_lstMD[nIndex - 1]) / (m_lstMD[nIndex] - m_lstMD[nIndex - 1]) * (m_lstTVD[nIndex] - m_lstTVD[nIndex - 1]) + m_lstTVD[nIndex - 1];

            return true;
        }

        /// <summary>
        /// Fills X, Y and TVD for each requested MD. One search index is shared across the loop and
        /// only moves forward, so lstMD is expected in ascending order.
        /// </summary>
        public bool getPos(List<float> lstMD, ref List<float> lstX, ref List<float> lstY, ref List<float> lstTVD)
        {
            //*异常检查*
            if (lstMD == null || lstX == null || lstY == null || lstTVD == null)
            {
                return false;
            }

            if (lstMD.Count <= 0)
            {
                return false;
            }

            //*重置内存中内容*
            lstX.Clear();
            lstY.Clear();
            lstTVD.Clear();

            //*初始化*
            int nLength = lstMD.Count;
            bool bFind = false;
            int nIndex = 0;
            float fX = 0, fY = 0, fMD = 0, fTVD = 0;

            //*计算XYTVD*
            for (int i = 0; i < nLength; i++)
            {
                bFind = computePos(lstMD[i], ref fX, ref fY, ref fMD, ref fTVD, ref nIndex);
                if (!bFind)
                {
                    break;
                }

                lstX.Add(fX);
                lstY.Add(fY);
                lstTVD.Add(fTVD);
            }

            return bFind;
        }

        /// <summary>
        /// A negative MD is rejected. Otherwise a fresh search from index 0 is run, and the
        /// interpolated MD is discarded.
        /// </summary>
        public bool getOnePointPos(float fMD, ref float fX, ref float fY, ref float fTVD)
        {
            if (fMD < 0)
            {
                return false;
            }

            bool bFind = false;
            float fRealMD = 0.0f;
            int nIndex = 0;

            bFind = computePos(fMD, ref fX, ref fY, ref fRealMD, ref fTVD, ref nIndex);

            return bFind;
        }

        /// <summary>
        /// Uses the same search, clamping and interpolation as computePos, but produces only X and
        /// Y.
        /// </summary>
        protected bool computeXYPos(float fInputMD, ref float fX, ref float fY, ref int nIndex)
        {
            if (m_lstMD == null)
            {
                return false;
            }

            if (m_lstMD.Count <= 0)
            {
                return false;
            }

            if (nIndex < 0)
            {
                nIndex = 0;
            }

            if (nIndex >= m_lstMD.Count)
            {
                nIndex = m_lstMD.Count - 1;
            }

            int i = nIndex;
            for (i = nIndex; i < m_lstMD.Count; i++)
            {
                if (fInputMD <= m_lstMD[i])
                {
                    break;
                }
            }
            nIndex = i;

            if (nIndex >= m_lstMD.Count)
            {
                nIndex = m_lstMD.Count - 1;
            }

            if (fInputMD == m_lstMD[nIndex] || m_lstMD.Count == 1)
            {
                fX = m_lstX[nIndex];
                fY = m_lstY[nIndex];
                return true;
            }

            if (nIndex == 0)
            {
                nIndex = 1;
            }

            if (m_lstMD[nIndex] == m_lstMD[nIndex - 1])
            {
                fX = m_lstX[nIndex];
                fY = m_lstY[nIndex];

                return true;
            }

            fX = (fInputMD - m_lstMD[nIndex - 1]) / (m_lstMD[nIndex] - m_lstMD[nIndex - 1]) * (m_lstX[nIndex] - m_lstX[nIndex - 1]) + m_lstX[nIndex - 1];
            fY = (fInputMD - m_lstMD[nIndex - 1]) / (m_lstMD[nIndex] - m_lstMD[nIndex - 1]) * (m_lstY[nIndex] - m_lstY[nIndex - 1]) + m_lstY[nIndex - 1];

            return true;
        }

        /// <summary>
        /// Works like getPos but keeps only X and Y. The MD and TVD that computePos produces are
        /// dropped.
        /// </summary>
        public bool getXYPos(List<float> lstMD, ref List<float> lstX, ref List<float> lstY)
        {
            //*异常检查*
            if (lstMD == null || lstX == null || lstY == null)
            {
                return false;
            }

            if (lstMD.Count <= 0)
            {
                return false;
            }

            //*重置内存中内容*
            lstX.Clear();
            lstY.Clear();

            //*初始化*
            int nLength = lstMD.Count;
            bool bFind = false;
            int nIndex = 0;
            float fX = 0, fY = 0, fMD = 0, fTVD = 0;

            //*计算XYTVD*
            for (int i = 0; i < nLength; i++)
            {
                bFind = computePos(lstMD[i], ref fX, ref fY, ref fMD, ref fTVD, ref nIndex);
                if (!bFind)
                {
                    break;
                }

                lstX.Add(fX);
                lstY.Add(fY);
            }

            return bFind;
        }

        /// <summary>
        /// Uses TVD as the lookup axis and MD as the result, the reverse of MDConvertToTVD.
        /// </summary>
        public float TVDConvertToMD(float fTVD)
        {
            return GW_Math.linearInterCompute(m_lstTVD, m_lstMD, fTVD);
        }

        /// <summary>
        /// Clears lstMD, then converts each TVD in turn, passing one shared index by ref to every
        /// GW_Math call. It returns false for null or empty input.
        /// </summary>
        public bool TVDConvertToMD(List<float> lstTVD, ref List<float> lstMD)
        {
            if (lstTVD == null || lstMD == null)
            {
                return false;
            }

            if (lstTVD.Count <= 0)
            {
                return false;
            }

            lstMD.Clear();

            float fMD = 0.0f;
            int nIndex = 0;
            for (int i = 0; i < lstTVD.Count; i++)
            {
                fMD = GW_Math.linearInterCompute(m_lstTVD, m_lstMD, lstTVD[i], ref nIndex);
                lstMD.Add(fMD);
            }

            return true;
        }

        public float MDConvertToTVD(float fMD)
        {
            return GW_Math.linearInterCompute(m_lstMD, m_lstTVD, fMD);
        }

        /// <summary>
        /// This is the mirror of the list form of TVDConvertToMD: MD is the lookup axis and TVD is
        /// the result, and null or empty input returns false.
        /// </summary>
        public bool MDConvertToTVD(List<float> lstMD, ref List<float> lstTVD)
        {
            if (lstMD == null || lstTVD == null)
            {
                return false;
            }

            if (lstMD.Count <= 0)
            {
                return false;
            }

            lstTVD.Clear();

            float fTVD = 0;
            int nIndex = 0;
            for (int i = 0; i < lstMD.Count; i++)
            {
                fTVD = GW_Math.linearInterCompute(m_lstMD, m_lstTVD, lstMD[i], ref nIndex);
                lstTVD.Add(fTVD);
            }

            return true;
        }
    }
}
