/*
 * Subclasses add their controls to m_refBasePanel and override the two virtual hooks. setParameter
 * must run before applyParameter, because the base read hook fails while no parameter object is
 * held, and then no event is raised.
 */
using System;
using System.Windows.Forms;

namespace GW_Util
{
    /// <summary>
    /// 参数窗口基类：setParameter把参数显示到界面，applyParameter从界面取回参数并发出ApplyParameter事件
    /// </summary>
    public class GW_ParameterForm : Form
    {
        public event EventHandler ApplyParameter;

        protected DevComponents.DotNetBar.PanelEx m_refBasePanel;
        protected GW_Paramter_EventArgs m_refParameter;

        public GW_ParameterForm()
        {
            // The panel is docked to fill the client area, so subclass controls placed on it
            // follow the form size.
            m_refBasePanel = new DevComponents.DotNetBar.PanelEx();
            m_refBasePanel.Name = "m_refBasePanel";
            m_refBasePanel.Dock = DockStyle.Fill;
            this.Controls.Add(m_refBasePanel);
        }

        public void setParameter(GW_Paramter_EventArgs refPara)
        {
            m_refParameter = refPara;
            //界面按窗口大小布局后再显示参数（标尺等与面板高度有关）
            this.PerformLayout();
            setParameterToUI();
        }

        /// <summary>
        /// The base version only reports whether a parameter object is held. Overrides return false
        /// to stop applyParameter from raising the event.
        /// </summary>
        protected virtual bool getParameterFromUI()
        {
            return m_refParameter != null;
        }

        protected virtual void setParameterToUI()
        {
        }

        protected void applyParameter()
        {
            // The read hook writes the controls back into m_refParameter before listeners see it.
            if (!getParameterFromUI())
            {
                return;
            }
            if (ApplyParameter != null)
            {
                // Listeners receive the same object that setParameter stored, now updated in place
                // by the read hook.
                ApplyParameter(this, m_refParameter);
            }
        }
    }
}
