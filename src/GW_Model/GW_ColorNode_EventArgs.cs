/*
 * Event arguments that add a colour bar data reference to parameter event arguments.
 */
using GW_Util;

//*GW_ColorNode_EventArgs:
//*颜色节点事件
namespace GW_Model
{
    public class GW_ColorNode_EventArgs : GW_Paramter_EventArgs
    {
        public gw_colorbar_data m_refColorBarData;

        public GW_ColorNode_EventArgs()
        {
        }
    }
}
