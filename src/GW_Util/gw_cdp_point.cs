/*
 * Line number pair whose two-argument constructor sets both values, while default(gw_cdp_point)
 * has both at 0.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 一个CDP点的线号和道号（按属性名绑定到表格）
    /// </summary>
    public struct gw_cdp_point
    {
        public gw_cdp_point(int nInLine, int nXLine)
        {
            InLine = nInLine;
            XLine = nXLine;
        }

        public int InLine { get; set; }
        public int XLine { get; set; }
    }
}
