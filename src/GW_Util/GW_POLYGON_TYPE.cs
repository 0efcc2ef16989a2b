/*
 * Integer codes that classify polygons as unknown, empty, fault or culture, where the two fault
 * names share the value 2.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 多边形类型（数据库中以整数保存）；GW_POLYGON_TYPE_FAULT 与 FAULT_POLYGON_TYPE 为同一值
    /// </summary>
    public enum GW_POLYGON_TYPE
    {
        UNKNOWN_POLYGON = 0,
        EMPTY_POLYGON = 1,
        FAULT_POLYGON_TYPE = 2,
        CULTURE_POLYGON_TYPE = 3,
        GW_POLYGON_TYPE_FAULT = FAULT_POLYGON_TYPE
    }
}
