/*
 * Integer codes for polygon fill style, where each of the three names equals 0.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 多边形填充方式（数据库中以整数保存）；三个名称都表示不填充
    /// </summary>
    public enum GW_POLYGON_FILL_MODE
    {
        EMPTY_NO_FILL = 0,
        GW_POLYGON_FILL_EMPTY = EMPTY_NO_FILL,
        GW_TRANSPARENT = EMPTY_NO_FILL
    }
}
