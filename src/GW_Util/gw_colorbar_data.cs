/*
 * One color bar entry: a value with RGB and alpha, a second bottom RGB and alpha set, an
 * identifier and the m_bDoubleColor flag.
 */
using System;

namespace GW_Util
{
    public class gw_colorbar_data
    {
        public float m_fValue;
        public int m_nR;
        public int m_nG;
        public int m_nB;
        public int m_nRBottom;
        public int m_nGBottom;
        public int m_nBBottom;
        public int m_nID;
        public bool m_bDoubleColor;
        public int m_nAlpha;
        public int m_nAlphaBottom;
    }
}
