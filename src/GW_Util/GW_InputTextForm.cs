/*
 * Shows a fixed-size dialog with one text box and OK and Cancel buttons. Callers fill the text
 * with setText, show the form modally and read it back with getText. Because each button carries a
 * DialogResult, clicking it closes a modal dialog with that result, and Enter and Escape map to
 * the same two buttons through AcceptButton and CancelButton. Buttons sit right-aligned under the
 * text box in a client area of 300 by 70.
 */
using System;
using System.Windows.Forms;

namespace GW_Util
{
    /// <summary>
    /// 输入一行文本的对话框
    /// </summary>
    public class GW_InputTextForm : Form
    {
        private TextBox m_refTextBox;
        private Button m_refOKButton;
        private Button m_refCancelButton;

        public GW_InputTextForm()
        {
            this.Text = "输入";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(300, 70);
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            m_refTextBox = new TextBox();
            m_refTextBox.Name = "m_refTextBox";
            m_refTextBox.SetBounds(10, 10, 280, 22);

            m_refOKButton = new Button();
            m_refOKButton.Name = "m_refOKButton";
            m_refOKButton.Text = "确定";
            // Clicking this button in a modal dialog closes it and returns OK without any click
            // handler.
            m_refOKButton.DialogResult = DialogResult.OK;
            m_refOKButton.SetBounds(130, 40, 75, 23);

            m_refCancelButton = new Button();
            m_refCancelButton.Name = "m_refCancelButton";
            m_refCancelButton.Text = "取消";
            m_refCancelButton.DialogResult = DialogResult.Cancel;
            m_refCancelButton.SetBounds(215, 40, 75, 23);

            this.Controls.Add(m_refTextBox);
            this.Controls.Add(m_refOKButton);
            this.Controls.Add(m_refCancelButton);
            // Enter triggers OK and Escape triggers Cancel.
            this.AcceptButton = m_refOKButton;
            this.CancelButton = m_refCancelButton;
        }

        public void setText(string strText)
        {
            m_refTextBox.Text = strText;
        }

        public string getText()
        {
            // Returns the current text whichever way the dialog closed, so callers must check the
            // DialogResult themselves.
            return m_refTextBox.Text;
        }
    }
}
