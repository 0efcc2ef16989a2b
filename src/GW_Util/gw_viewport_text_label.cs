/*
 * Empty value type with no fields or members, so every instance is identical.
 */
using System;

namespace GW_Util
{
    public struct gw_viewport_text_label
    {
    }
}
