/*
 * Holds the results of a rose statistics run. It stores a list of equal-part bins, each with a
 * length and a density, plus the azimuth span and the length and density ranges. The bin list must
 * be set before getEqualPartSize, getEqualPartAngle or the per-bin getters are used, because they
 * all read its Count.
 */
using System.Collections.Generic;
using GW_Util;

/*GW_RoseStatsData:
    *Rosse统计结果数据*/
namespace GW_Model
{
    public class GW_RoseStatsData : GW_Data
    {
        private List<gw_equal_part_data> m_lstEqData;
        private float m_fStartAzi;
        private float m_fStopAzi;
        private float m_fMinLen;
        private float m_fMaxLen;
        private float m_fMinDen;
        private float m_fMaxDen;

        public GW_RoseStatsData()
        {
        }

        public void setEqualPartDatas(List<gw_equal_part_data> data)
        {
            // The list is kept by reference, so later changes the caller makes to it show through
            // here.
            m_lstEqData = data;
        }

        public void setDensityRange(float min, float max)
        {
            m_fMinDen = min;
            m_fMaxDen = max;
        }

        public void setLengthRange(float min, float max)
        {
            m_fMinLen = min;
            m_fMaxLen = max;
        }

        public void setAzimuthRange(float start, float stop)
        {
            m_fStartAzi = start;
            m_fStopAzi = stop;
        }

        public void getAzimuthRange(out float start, out float stop)
        {
            start = m_fStartAzi;
            stop = m_fStopAzi;
        }

        public float getMinDensity()
        {
            return m_fMinDen;
        }

        public float getMaxDensity()
        {
            return m_fMaxDen;
        }

        public float getMinLength()
        {
            return m_fMinLen;
        }

        public float getMaxLength()
        {
            return m_fMaxLen;
        }

        /// <summary>
        /// The angle per bin is the azimuth span divided by the bin count, so 0 to 360 with 36 bins
        /// gives 10. With no bins, the whole span is returned instead of dividing by zero.
        /// </summary>
        public float getEqualPartAngle()
        {
            var num = getEqualPartSize();
            var len = m_fStopAzi - m_fStartAzi;
                    
            return num != 0 ? len / num : len;
        }

        public float getEqualPartLength(int idx)
        {
            // An out-of-range index gives 0 instead of throwing.
            if (idx < 0 || idx >= getEqualPartSize())
                return 0;

            return m_lstEqData[idx].m_fLen;
        }

        public float getEqualPartDensity(int idx)
        {
            if (idx < 0 || idx >= getEqualPartSize())
                return 0;

            return m_lstEqData[idx].m_fDen;
        }

        public int getEqualPartSize()
        {
            return m_lstEqData.Count;
        }
    }
}
