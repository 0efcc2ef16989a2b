/*
 * Holds one well log as two parallel float lists, measured depth and log value, plus a count kept
 * in step with them. readData fills the lists from the database adapter, using the m_nVID of the
 * info object. Depths are derived from the info's top depth and depth step. Min, max and invalid
 * values live in the info object, so setWellLogInfo must come before readData or those accessors.
 * Index-based point methods ignore indices outside the current length.
 */
using System.Collections.Generic;
using GW_Util;
using System.Xml;


namespace GW_Model
{
    public class GW_WellLog : GW_Data
    {
        private gw_well_log_info m_refLogInfo;

        private List<float> m_lstMD = new List<float>();

        private List<float> m_lstLog = new List<float>();

        /// <summary>
        /// Equals the count of both lists; every method that adds or removes a point updates it
        /// along with them.
        /// </summary>
        private int m_nWellLogLength;

        private GW_Histogram m_refHistogramData = new GW_Histogram();


        public GW_WellLog()
        {
            m_lstMD.Clear();
            m_lstLog.Clear();
        }

        public void setWellLogInfo(gw_well_log_info objInfo)
        {
            m_refLogInfo = objInfo;
        }

        public gw_well_log_info getWellLogInfo()
        {
            return m_refLogInfo;
        }

        public GW_Histogram getHistogramData()
        {
            return m_refHistogramData;
        }

        public void readData()
        {
            // Reading replaces any points already held rather than appending to them.
            clearWellLogData();

            List<float> lstLog = new List<float>();
            GW_DatabaseAdapter.instance().getWellLogData(m_refLogInfo.m_nVID, ref lstLog);

            for (int i = 0; i < lstLog.Count; ++i)
            {
                // Depth is linear in the sample index, e.g. top 1000, step 0.5, index 3 gives
                // 1001.5.
                float fMD = m_refLogInfo.m_fTopDepth + i * m_refLogInfo.m_fDepthInc;
                float fLog = lstLog[i];
                gw_well_log_data data = new gw_well_log_data(fMD, fLog);
                addWellLogData(data);
            }
        }

        public override GW_Data clone()
        {
            GW_WellLog obj = new GW_WellLog();

            obj.setName(m_strDataName);
            obj.setWellLogInfo(getWellLogInfo());

            // The clone starts empty, then copies each point through getOnePointLogData before
            // taking the min and max values.
            obj.clearWellLogData();
            for (int i = 0; i < m_nWellLogLength; ++i)
            {
                obj.addWellLogData(getOnePointLogData(i));
            }

            obj.setMinLogValue(getMinLogValue());
            obj.setMaxLogValue(getMaxLogValue());

            return obj;
        }

        public void clearWellLogData()
        {
            m_lstMD.Clear();
            m_lstLog.Clear();
            m_nWellLogLength = 0;
        }

        public void addWellLogData(gw_well_log_data objData)
        {
            m_lstMD.Add(objData.m_fMD);
            m_lstLog.Add(objData.m_fLog);
            m_nWellLogLength++;
        }

        public List<float> getMD()
        {
            return m_lstMD;
        }

        public List<float> getWellLog()
        {
            return m_lstLog;
        }

        public int getWellLogLength()
        {
            return m_nWellLogLength;
        }

        public void setMinLogValue(float fMin)
        {
            m_refLogInfo.m_fMinValue = fMin;
        }

        public float getMinLogValue()
        {
            return m_refLogInfo.m_fMinValue;
        }

        public void setMaxLogValue(float fMax)
        {
            m_refLogInfo.m_fMaxValue = fMax;
        }

        public float getMaxLogValue()
        {
            return m_refLogInfo.m_fMaxValue;
        }

        public void setInvalidValue(float fValue)
        {
            m_refLogInfo.m_fInvalidValue = fValue;
        }

        public float getInvalidValue()
        {
            return m_refLogInfo.m_fInvalidValue;
        }

        public gw_well_log_data getOnePointLogData(int nIndex)
        {
            gw_well_log_data data = new gw_well_log_data(0, 0);
            // An out-of-range index returns a point with depth and value both 0, so callers cannot
            // tell it from a real zero sample by value alone.
            if (nIndex < 0 || nIndex >= m_nWellLogLength)
                return data;

            data.m_fMD = m_lstMD[nIndex];
            data.m_fLog = m_lstLog[nIndex];
            return data;
        }

        public void removeOnePointLogData(int nIndex)
        {
            if (nIndex >= 0 && nIndex < m_nWellLogLength)
            {
                m_lstMD.RemoveAt(nIndex);
                m_lstLog.RemoveAt(nIndex);
                m_nWellLogLength--;
            }
        }

        public void insertOnePointLogData(int nIndex, ref gw_well_log_data objData)
        {
            // Only indices below the current length are accepted, so an index equal to the length,
            // or any index on an empty log, is ignored; addWellLogData is the way to append.
            if (nIndex >= 0 && nIndex < m_nWellLogLength)
            {
                m_lstMD.Insert(nIndex, objData.m_fMD);
                m_lstLog.Insert(nIndex, objData.m_fLog);
                m_nWellLogLength++;
            }
        }


        public override void saveToXML(XmlDocument doc, XmlElement ele)
        {
            // Only the base class's XML is written; the depth and log lists are not saved here.
            base.saveToXML(doc, ele);
        }

    }
}
