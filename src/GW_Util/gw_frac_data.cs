/*
 * Record that holds an orientation value and a density value.
 */
using System;

namespace GW_Util
{
    public struct gw_frac_data
    {
        public float m_fOrient;
        public float m_fDensity;
    }
}
