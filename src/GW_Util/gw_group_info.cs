/*
 * Group record that pairs an integer identifier with a name.
 */
using System;

namespace GW_Util
{
    public struct gw_group_info
    {
        public int m_nGroupID;
        public string m_strGroupName;
    }
}
