/*
 * Source of a depth constraint: none, a well, or a horizon.
 */
using System;

namespace GW_Util
{
    public enum GW_Constraint_Type
    {
        None,
        Well,
        Horizon
    }
}
