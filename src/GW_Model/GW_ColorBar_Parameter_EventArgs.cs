using System.Windows.Forms;
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 包含颜色条数据的显示参数类
    /// </summary>
    public class GW_ColorBar_Parameter_EventArgs:GW_Paramter_EventArgs
    {
        /// <summary>
        /// 直方图数据
        /// </summary>
        public GW_Histogram m_refHistogram = null;

        /// <summary>
        /// 颜色条数据
        /// </summary>
        public GW_ColorBar m_refColorBar = GW_ColorBarManager.instance().getDefaultColorBar();

        /// <summary>
        /// 显示的最小值
        /// </summary>
        public float m_fOriMinValue = -1.0f;

        /// <summary>
        /// 显示的最大值
        /// </summary>
        public float m_fOriMaxValue = 1.0f;

        /// <summary>
        /// 当前显示的最小值
        /// </summary>
        public float m_fCurMinValue = -1.0f;

        /// <summary>
        /// 当前显示的最大值
        /// </summary>
        public float m_fCurMaxValue = 1.0f;

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_ColorBar_Parameter_EventArgs()
        {

        }

        /// <summary>
        /// 是否已经包含颜色条
        /// </summary>
        /// <returns>true:包含颜色条;false:不包含颜色条</returns>
        public override bool hasColorBar()
        {
            // Always true because this argument type carries its own colour bar, so callers can
            // rely on getColorBar returning one.
            return true;
        }

        /// <summary>
        /// 获取颜色条
        /// </summary>
        /// <param name="fMin">最小值</param>
        /// <param name="fMax">最大值</param>
        /// <returns>颜色条</returns>
        public override GW_ColorBar getColorBar(out float fMin, out float fMax)
        {
            // Hands out the current display range, not the original m_fOri range, so the bar
            // follows the user's adjusted limits; both default to -1 to 1 until set.
            fMin = m_fCurMinValue;
            fMax = m_fCurMaxValue;

            return m_refColorBar;
        }
    }
}
