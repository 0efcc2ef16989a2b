using System;

namespace GW_Util
{
    public struct gw_cross_line
    {
    }
}
