/*
 * Surface grid metadata: identifier, survey, name, inline and crossline ranges with increments,
 * value range and an invalid-value marker.
 */
using System;

namespace GW_Util
{
    public struct gw_surface_info
    {
        public int m_nID;
        public int m_nSurveyID;
        public string m_strName;
        public int m_nMaxInLine;
        public int m_nMinInLine;
        public int m_nInLineInc;
        public int m_nMaxXLine;
        public int m_nMinXLine;
        public int m_nXLineInc;
        public float m_fMinValue;
        public float m_fMaxValue;
        public float m_fInvalidValue;
    }
}
