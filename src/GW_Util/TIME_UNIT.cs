/*
 * Time unit codes, with ENUM_TIME_UNIT_S as the only member, valued 0.
 */
using System;

namespace GW_Util
{
    public enum TIME_UNIT
    {
        ENUM_TIME_UNIT_S
    }
}
