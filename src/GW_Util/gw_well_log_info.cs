/*
 * Value-type record of seventeen public fields with no behaviour; no code here keeps
 * m_nTotalSamples, m_fDepthInc and the top and base values consistent with each other. Assigning
 * it copies all seventeen fields, so changes to a copy do not reach the original.
 */
using System;

namespace GW_Util
{
    public struct gw_well_log_info
    {
        public int m_nID;
        public int m_nWellID;
        public int m_nVID;
        public string m_strName;
        public float m_fTopDepth;
        public float m_fBaseDepth;
        public float m_fMinValue;
        public float m_fMaxValue;
        public float m_fInvalidValue;
        public int m_nDepthMode;
        public int m_nDepthUnit;
        public int m_nLogType;
        public int m_nTotalSamples;
        public float m_fDepthInc;
        public int m_nLogUnit;
        public DateTime m_refCreateTime;
        public string m_strNotes;
    }
}
