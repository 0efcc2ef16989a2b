/*
 * Value-type record with no behaviour: two strings, three integers and seven floats; no code here
 * ties m_nSampleNum to the start, stop and step values.
 */
using System;

namespace GW_Util
{
    public struct gw_wavelet_info
    {
        public int m_nSurveyID;
        public string m_strGroupName;
        public int m_nID;
        public string m_strName;
        public float m_fStartIdx;
        public float m_fStopIdx;
        public float m_fStep;
        public float m_fMinValue;
        public float m_fMaxValue;
        public float m_fSampleRate;
        public int m_nSampleNum;
        public float m_fMF;
    }
}
