/*
 * Declares a value type holding two floats, m_fLen and m_fDen.
 */
using System;

namespace GW_Util
{
    public struct gw_equal_part_data
    {
        public float m_fLen;
        public float m_fDen;
    }
}
