/*
 * Side on which GW_Scale_Panel draws its ticks and labels, with enumLeft as the only member.
 */
using System;

namespace GW_Util
{
    public enum GW_POSITION
    {
        enumLeft
    }
}
