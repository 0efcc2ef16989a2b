/*
 * Value-type record with no behaviour: four integers, three strings, four floats and a DateTime.
 * Nothing checks that each start value lies below its stop value.
 */
using System;

namespace GW_Util
{
    public struct gw_well_log_image
    {
        public int m_nID;
        public int m_nWellID;
        public string m_strGroupName;
        public string m_strName;
        public float m_fStartDepth;
        public float m_fStopDepth;
        public float m_fStartAngle;
        public float m_fStopAngle;
        public DateTime m_objCreateTime;
        public string m_strDataPath;
        public int m_nAngleUnit;
        public int m_nDepthUnit;
    }
}
