/*
 * Double-precision X/Y/Z point, stored for example in gw_fault_segment_info.m_lstXYZ.
 */
using System;

namespace GW_Util
{
    public struct gw_3d_point
    {
        public double m_fX;
        public double m_fY;
        public double m_fZ;
    }
}
