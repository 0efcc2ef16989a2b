/*
 * Two-float value type; the constructor fills both fields, and a default instance holds 0 and 0.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 测井曲线的一个采样点：测深和曲线值
    /// </summary>
    public struct gw_well_log_data
    {
        public float m_fMD;
        public float m_fLog;

        public gw_well_log_data(float fMD, float fLog)
        {
            m_fMD = fMD;
            m_fLog = fLog;
        }
    }
}
