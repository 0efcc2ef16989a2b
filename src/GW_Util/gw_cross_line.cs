/*
 * Class with no members, so its instances carry no data.
 */
using System;

namespace GW_Util
{
    public class gw_cross_line
    {
    }
}
