/*
 * Header of one trace: a validity flag, two line numbers and X/Y coordinates.
 */
using System;

namespace GW_Util
{
    public class GW_SEISMIC_TRACE_HEADER
    {
        public bool m_bValid;
        public int m_nInLine;
        public int m_nXLine;
        public float m_fX;
        public float m_fY;
    }
}
