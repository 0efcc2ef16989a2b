/*
 * Holds the creation parameters for a three-interval RGB surface fusion item, with the fusion mode
 * preset to Surface_Basemap when the object is constructed.
 */
using System.Windows.Forms;


namespace GW_Model
{
    /// <summary>
    /// 保存三区间融合数据的类
    /// </summary>
    public class GW_SurfaceRgbFusion : GW_Data
    {
        /// <summary>
        /// 创建三区间融合的参数
        /// </summary>
        public GW_CreateRgbFusion_EventArgs m_refCreateArgs = new GW_CreateRgbFusion_EventArgs();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_SurfaceRgbFusion()
        {
            m_refCreateArgs.setRgbFusionMode(GW_CreateRgbFusion_EventArgs.GW_RgbFusion_Mode.Surface_Basemap);
        }
    }
}
