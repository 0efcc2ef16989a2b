using System;

namespace GW_Util
{
    public struct gw_pickset_group_info
    {
    }
}
