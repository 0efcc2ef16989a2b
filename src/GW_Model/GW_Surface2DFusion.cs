/*
 * Holds the creation parameters for a two-dimensional surface fusion item, with the fusion mode
 * preset to Surface_Basemap when the object is constructed.
 */
using System.Windows.Forms;


namespace GW_Model
{
    /// <summary>
    /// 保存二维面信息的类
    /// </summary>
    public class GW_Surface2DFusion : GW_Data
    {
        /// <summary>
        /// 创建二维面的参数
        /// </summary>
        public GW_Create2DFusion_EventArgs m_refCreateArgs = new GW_Create2DFusion_EventArgs();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_Surface2DFusion()
        {
            m_refCreateArgs.set2DFusionMode(GW_Create2DFusion_EventArgs.GW_2DFusion_Mode.Surface_Basemap);
        }
    }
}
