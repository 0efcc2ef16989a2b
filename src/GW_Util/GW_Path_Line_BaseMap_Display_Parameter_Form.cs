/*
 * Fixed-size dialog for a path line's color, dash style and width, built in code on the base panel
 * as label and control rows at fixed pixel positions. setParameterToUI copies the
 * m_objLineStylePara of a GW_Path_Line_BaseMap_Parameter_EventArgs into the controls. The Apply
 * button runs applyParameter, which writes the controls back into that same object and then raises
 * ApplyParameter. If the held parameter is of another type, nothing is shown and no event is
 * raised.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GW_Util
{
    /// <summary>
    /// 路径线显示参数窗口：线颜色、线型、线宽，“应用”按钮发出ApplyParameter事件
    /// </summary>
    public class GW_Path_Line_BaseMap_Display_Parameter_Form : GW_ParameterForm
    {
        private Button m_refLineColorButton;
        private ComboBox m_refLineStyleComboBox;
        private NumericUpDown m_refLineWidthInput;
        private Button m_refApplyButton;

        public GW_Path_Line_BaseMap_Display_Parameter_Form()
        {
            this.Text = "显示参数";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(240, 150);
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            // Rows sit 30 pixels apart at tops 10, 40 and 70. Labels take x 10 to 85 and controls
            // take x 90 to 230 of the 240-pixel client width.
            m_refLineColorButton = addColorButton("m_refLineColorButton", "线颜色", 10);

            m_refLineStyleComboBox = new ComboBox();
            m_refLineStyleComboBox.Name = "m_refLineStyleComboBox";
            m_refLineStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The items are DashStyle values themselves, so getLineStyleFromUI can cast
            // SelectedItem straight back to DashStyle.
            m_refLineStyleComboBox.Items.AddRange(new object[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot });
            m_refLineStyleComboBox.SetBounds(90, 40, 140, 22);
            addRow("线型", 40, m_refLineStyleComboBox);

            m_refLineWidthInput = new NumericUpDown();
            m_refLineWidthInput.Name = "m_refLineWidthInput";
            // Widths run from 1 to 20. setLineStyleToUI clamps stored widths into this range
            // because assigning a Value outside Minimum and Maximum throws.
            m_refLineWidthInput.Minimum = 1;
            m_refLineWidthInput.Maximum = 20;
            m_refLineWidthInput.SetBounds(90, 70, 140, 22);
            addRow("线宽", 70, m_refLineWidthInput);

            m_refApplyButton = new Button();
            m_refApplyButton.Name = "m_refApplyButton";
            m_refApplyButton.Text = "应用";
            // The button is anchored to the bottom-right corner, so it stays there if the panel is
            // resized.
            m_refApplyButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            m_refApplyButton.SetBounds(155, 117, 75, 23);
            // The lambda calls the base applyParameter, which runs getParameterFromUI before
            // raising the event.
            m_refApplyButton.Click += (sender, e) => applyParameter();
            m_refBasePanel.Controls.Add(m_refApplyButton);
        }

        /// <summary>
        /// 在第nTop行加一个颜色按钮：按钮底色即颜色，点击时选择颜色
        /// </summary>
        protected Button addColorButton(string strName, string strLabel, int nTop)
        {
            Button refButton = new Button();
            refButton.Name = strName;
            refButton.SetBounds(90, nTop, 140, 22);
            // The lambda captures refButton, so each color button edits only its own color. The
            // dialog opens on the current back color, and cancelling leaves that color unchanged.
            refButton.Click += (sender, e) =>
            {
                using (ColorDialog refDialog = new ColorDialog())
                {
                    refDialog.Color = refButton.BackColor;
                    if (refDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        refButton.BackColor = refDialog.Color;
                    }
                }
            };
            addRow(strLabel, nTop, refButton);
            return refButton;
        }

        /// <summary>
        /// The label is placed 3 pixels below nTop so its text lines up with the 22-pixel-high
        /// control. Callers must set the control's bounds before calling.
        /// </summary>
        private void addRow(string strLabel, int nTop, Control refControl)
        {
            Label refLabel = new Label();
            refLabel.Text = strLabel;
            refLabel.SetBounds(10, nTop + 3, 75, 18);
            m_refBasePanel.Controls.Add(refLabel);
            m_refBasePanel.Controls.Add(refControl);
        }

        protected void setLineStyleToUI(LineStylePara_T objLineStyle)
        {
            m_refLineColorButton.BackColor = objLineStyle.m_refLineColor;
            m_refLineStyleComboBox.SelectedItem = objLineStyle.m_refLineStyle;
            // Example: a stored width of 0 shows as 1 and a width of 35 shows as 20. The
            // comparison runs in decimal because Minimum and Maximum are decimal.
            m_refLineWidthInput.Value = Math.Max(m_refLineWidthInput.Minimum, Math.Min(m_refLineWidthInput.Maximum, objLineStyle.m_nLineWidth));
        }

        protected LineStylePara_T getLineStyleFromUI()
        {
            // All three fields are assigned before the struct local is returned, as C# requires.
            LineStylePara_T objLineStyle;
            objLineStyle.m_refLineColor = m_refLineColorButton.BackColor;
            // With no selection, the style falls back to Solid.
            objLineStyle.m_refLineStyle = m_refLineStyleComboBox.SelectedItem == null ? DashStyle.Solid : (DashStyle)m_refLineStyleComboBox.SelectedItem;
            objLineStyle.m_nLineWidth = (int)m_refLineWidthInput.Value;
            return objLineStyle;
        }

        protected override void setParameterToUI()
        {
            // The as cast yields null for any other parameter type, which leaves the controls at
            // their current values.
            GW_Path_Line_BaseMap_Parameter_EventArgs refPara = m_refParameter as GW_Path_Line_BaseMap_Parameter_EventArgs;
            if (refPara != null)
            {
                setLineStyleToUI(refPara.m_objLineStylePara);
            }
        }

        protected override bool getParameterFromUI()
        {
            GW_Path_Line_BaseMap_Parameter_EventArgs refPara = m_refParameter as GW_Path_Line_BaseMap_Parameter_EventArgs;
            if (refPara == null)
            {
                // Returning false makes applyParameter skip the event.
                return false;
            }
            // The struct copy replaces the whole line style in the shared parameter object, which
            // the event then passes on.
            refPara.m_objLineStylePara = getLineStyleFromUI();
            return true;
        }
    }
}
