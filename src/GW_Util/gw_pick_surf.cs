/*
 * Pick surface record holding an integer identifier and a name.
 */
using System;

namespace GW_Util
{
    public struct gw_pick_surf
    {
        public int m_nID;
        public string m_strName;
    }
}
