using System;

namespace GW_Util
{
    /// <summary>
    /// 方向；Horizontal 与 enumHorizontal 为同一值
    /// </summary>
    public enum GW_Orientation
    {
        enumHorizontal = 0,
        enumVertical = 1,
        Horizontal = enumHorizontal
    }
}
