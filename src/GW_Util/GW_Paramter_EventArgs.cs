/*
 * Base event argument that carries display parameters from a parameter form to its listeners, with
 * two virtual methods that subclasses override to expose a color bar.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 数据显示参数的基类，参数窗口应用参数时随事件传出
    /// </summary>
    public class GW_Paramter_EventArgs : EventArgs
    {
        /// <summary>
        /// 是否包含颜色条
        /// </summary>
        public virtual bool hasColorBar()
        {
            return false;
        }

        /// <summary>
        /// 获取颜色条及当前显示范围，基类没有颜色条
        /// </summary>
        public virtual GW_ColorBar getColorBar(out float fMin, out float fMax)
        {
            // Out parameters must be assigned, so without a color bar the range is 0 to 0.
            fMin = 0;
            fMax = 0;
            return null;
        }
    }
}
