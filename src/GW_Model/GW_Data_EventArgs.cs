/*
 * Event arguments that carry one GW_Data reference, which callers assign after construction.
 */
using System;
using System.Windows.Forms;


namespace GW_Model
{
    #region 项目管理中鼠标操作产生的事件
    public class GW_Data_EventArgs : EventArgs
    {
        public GW_Data m_refData;

        public GW_Data_EventArgs()
        {

        }
    }
    #endregion
}
