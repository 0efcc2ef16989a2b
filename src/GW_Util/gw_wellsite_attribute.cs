/*
 * Value-type record of three integer IDs, two strings and one float, with no logic.
 */
using System;

namespace GW_Util
{
    public struct gw_wellsite_attribute
    {
        public int m_nID;
        public int m_nWellID;
        public int m_nLogID;
        public string m_strName;
        public string m_strDesc;
        public float m_fValue;
    }
}
