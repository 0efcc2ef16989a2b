/*
 * Horizon sample that holds a single time value.
 */
using System;

namespace GW_Util
{
    public struct gw_horizon_data
    {
        public float m_fTime;
    }
}
