/*
 * Double-precision X/Y point, used for the test point and vertices of GW_Math.IsInPolygon.
 */
using System;

namespace GW_Util
{
    public struct gw_2d_point
    {
        public double m_fX;
        public double m_fY;
    }
}
