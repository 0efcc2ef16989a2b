/*
 * Value-type record with no behaviour; a default instance has DateTime.MinValue in m_objCreateTime
 * and null strings.
 */
using System;

namespace GW_Util
{
    public struct gw_well_core_wafer
    {
        public int m_nID;
        public int m_nWellID;
        public string m_strGroupName;
        public string m_strName;
        public float m_fDepth;
        public DateTime m_objCreateTime;
        public string m_strDataPath;
        public int m_nDepthUnit;
    }
}
