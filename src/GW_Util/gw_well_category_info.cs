/*
 * Value-type pair of an integer ID and a name, with no behaviour.
 */
using System;

namespace GW_Util
{
    public struct gw_well_category_info
    {
        public int m_nID;
        public string m_strName;
    }
}
