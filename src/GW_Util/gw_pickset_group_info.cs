/*
 * Pick set group record holding an identifier, a name and a well data source string.
 */
using System;

namespace GW_Util
{
    public struct gw_pickset_group_info
    {
        public int m_nGroupID;
        public string m_strGroupName;
        public string m_strWellDataSource;
    }
}
