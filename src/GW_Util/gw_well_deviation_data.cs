/*
 * Value-type point of four float fields with no behaviour.
 */
using System;

namespace GW_Util
{
    public struct gw_well_deviation_data
    {
        public float m_fX;
        public float m_fY;
        public float m_fTVD;
        public float m_fMD;
    }
}
