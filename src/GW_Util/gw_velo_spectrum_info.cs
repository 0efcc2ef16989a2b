/*
 * Value-type record of eight public fields, two strings and six integers, with no behaviour;
 * assignment copies every field.
 */
using System;

namespace GW_Util
{
    public struct gw_velo_spectrum_info
    {
        public int m_nID;
        public string m_strName;
        public string m_strVeloType;
        public int m_nInLine;
        public int m_nXLine;
        public int m_nPointNum;
        public int m_nVelUnit;
        public int m_nTimeUnit;
    }
}
