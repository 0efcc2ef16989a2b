/*
 * Horizon metadata: display color, invalid-value marker, identifier, grid line counts, value
 * range, inline and crossline extents, name and group identifier.
 */
using System;

namespace GW_Util
{
    public struct gw_horizon_info
    {
        public System.Drawing.Color m_refColor;
        public float m_fInvalidValue;
        public int m_nHrzID;
        public int m_nGridInLineNum;
        public int m_nGridXLineNum;
        public float m_fMinValue;
        public float m_fMaxValue;
        public int m_nMinInLine;
        public int m_nMaxInLine;
        public int m_nMinXLine;
        public int m_nMaxXLine;
        public string m_strName;
        public int m_nGroupID;
    }
}
