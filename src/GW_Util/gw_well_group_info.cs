/*
 * Reference-type record of an integer ID, a name and a DateTime, with no logic.
 */
using System;

namespace GW_Util
{
    public class gw_well_group_info
    {
        public int m_nID;
        public string m_strName;
        public DateTime m_refCreateDate;
    }
}
