/*
 * Enum with no named members, so a variable of it holds only 0 unless cast from another integer.
 */
using System;

namespace GW_Util
{
    public enum gw_surface_datatype
    {
    }
}
