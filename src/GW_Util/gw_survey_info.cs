/*
 * Survey record: identifiers, name, path and year text, inline and crossline ranges with
 * increments and counts, m_nDemision, CDP and line spacing, inline and crossline azimuths, origin
 * X/Y, datum, replacement velocity, notes and an active flag.
 */
using System;

namespace GW_Util
{
    public struct gw_survey_info
    {
        public int m_nID;
        public int m_nProjectID;
        public string m_strName;
        public string m_strPath;
        public string m_strYear;
        public int m_nMinInLine;
        public int m_nMaxInLine;
        public int m_nInLineInc;
        public int m_nInLineNum;
        public int m_nMinXLine;
        public int m_nMaxXLine;
        public int m_nXLineInc;
        public int m_nXLineNum;
        public int m_nDemision;
        public double m_fCdpDistance;
        public double m_fLineDistance;
        public double m_fInLineAzi;
        public double m_fXLineAzi;
        public double m_fOriX;
        public double m_fOriY;
        public double m_fDatum;
        public double m_fReplacementVelocity;
        public string m_strNotes;
        public bool m_bActive;
    }
}
