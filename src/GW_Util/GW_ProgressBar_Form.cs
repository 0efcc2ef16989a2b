/*
 * Progress dialog that its owner drives through setRange, setValue and addMessage while polling
 * wasCanceled. Pressing Cancel only sets a flag and disables the button, so stopping the work is
 * up to whoever polls. Call setRange before setValue so that setValue clamps against the intended
 * bounds.
 */
using System;
using System.Windows.Forms;

namespace GW_Util
{
    /// <summary>
    /// 进度条对话框：后台任务报告进度，用户可取消
    /// </summary>
    public class GW_ProgressBar_Form : Form
    {
        private ProgressBar m_refProgressBar;
        private ListBox m_refMessageListBox;
        private Button m_refCancelButton;
        /// <summary>
        /// The flag is set once by the Cancel button and never cleared, so a reused form keeps
        /// reporting cancellation.
        /// </summary>
        private bool m_bCanceled = false;

        public GW_ProgressBar_Form()
        {
            this.Text = "进度";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new System.Drawing.Size(400, 160);
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            m_refProgressBar = new ProgressBar();
            m_refProgressBar.Name = "m_refProgressBar";
            m_refProgressBar.SetBounds(10, 10, 380, 20);

            m_refMessageListBox = new ListBox();
            m_refMessageListBox.Name = "m_refMessageListBox";
            m_refMessageListBox.SetBounds(10, 40, 380, 80);

            m_refCancelButton = new Button();
            m_refCancelButton.Name = "m_refCancelButton";
            m_refCancelButton.Text = "取消";
            m_refCancelButton.SetBounds(315, 128, 75, 23);
            m_refCancelButton.Click += new EventHandler(m_refCancelButton_Click);

            this.Controls.Add(m_refProgressBar);
            this.Controls.Add(m_refMessageListBox);
            this.Controls.Add(m_refCancelButton);
        }

        private void m_refCancelButton_Click(object sender, EventArgs e)
        {
            m_bCanceled = true;
            // Disabling the button blocks repeated clicks, and the form stays open.
            m_refCancelButton.Enabled = false;
        }

        public void setRange(int nMin, int nMax)
        {
            // Swapped bounds are accepted, so setRange(100, 0) gives Minimum 0 and Maximum 100.
            m_refProgressBar.Minimum = Math.Min(nMin, nMax);
            m_refProgressBar.Maximum = Math.Max(nMin, nMax);
            // The bar is reset to the start of the new range.
            m_refProgressBar.Value = m_refProgressBar.Minimum;
        }

        public void setValue(int nValue)
        {
            // The value is clamped because ProgressBar.Value throws outside Minimum to Maximum.
            // With a range of 0 to 100, 150 shows as 100 and -5 shows as 0.
            m_refProgressBar.Value = Math.Max(m_refProgressBar.Minimum, Math.Min(m_refProgressBar.Maximum, nValue));
        }

        public void addMessage(string strMsg)
        {
            m_refMessageListBox.Items.Add(strMsg);
            // Scrolls the list so the newest message stays visible.
            m_refMessageListBox.TopIndex = m_refMessageListBox.Items.Count - 1;
        }

        public bool wasCanceled()
        {
            return m_bCanceled;
        }
    }
}
