/*
 * Case-sensitivity option; it declares only the value GW_CaseSensitive.
 */
using System;

namespace GW_Util
{
    public enum GW_CaseSensitivity
    {
        GW_CaseSensitive
    }
}
