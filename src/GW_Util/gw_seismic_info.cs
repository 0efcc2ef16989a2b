/*
 * Seismic dataset metadata: identifier, name, path and survey, value range and mute amplitude, a
 * data index, start time, trace length and sample rate as integers, and inline and crossline
 * ranges with increments.
 */
using System;

namespace GW_Util
{
    public struct gw_seismic_info
    {
        public int m_nID;
        public string m_strName;
        public float m_fMaxValue;
        public float m_fMinValue;
        public float m_fMuteAmp;
        public int m_nDataIdx;
        public string m_strPath;
        public int m_nSurveyID;
        public int m_nStartTime;
        public int m_nTraceLength;
        public int m_nSampleRate;
        public int m_nXLineInc;
        public int m_nInLineInc;
        public int m_nMinXLine;
        public int m_nMaxXLine;
        public int m_nMinInLine;
        public int m_nMaxInLine;
    }
}
