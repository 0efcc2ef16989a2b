namespace GW_Model
{
    partial class GW_DBServiceConfigForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.m_refIpAddressInput = new DevComponents.Editors.IpAddressInput();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.m_refPortInput = new DevComponents.Editors.IntegerInput();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.m_refPasswordTextBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.m_refUserTextBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.m_refServiceNameComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.m_refTestButton = new DevComponents.DotNetBar.ButtonX();
            this.m_refConnectButton = new DevComponents.DotNetBar.ButtonX();
            this.m_refStartLocalDBServerButton = new DevComponents.DotNetBar.ButtonX();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_refIpAddressInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_refPortInput)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_refIpAddressInput
            // 
            this.m_refIpAddressInput.AutoOverwrite = true;
            this.m_refIpAddressInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.m_refIpAddressInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refIpAddressInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.m_refIpAddressInput.ButtonFreeText.Visible = true;
            this.m_refIpAddressInput.Location = new System.Drawing.Point(63, 33);
            this.m_refIpAddressInput.Name = "m_refIpAddressInput";
            this.m_refIpAddressInput.Size = new System.Drawing.Size(211, 21);
            this.m_refIpAddressInput.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refIpAddressInput.TabIndex = 1;
            // 
            // labelX1
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(3, 33);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(54, 23);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "地址：";
            // 
            // labelX2
            // 
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(3, 62);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(54, 23);
            this.labelX2.TabIndex = 2;
            this.labelX2.Text = "端口：";
            // 
            // m_refPortInput
            // 
            this.m_refPortInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.m_refPortInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refPortInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.m_refPortInput.Location = new System.Drawing.Point(63, 62);
            this.m_refPortInput.Name = "m_refPortInput";
            this.m_refPortInput.ShowUpDown = true;
            this.m_refPortInput.Size = new System.Drawing.Size(211, 21);
            this.m_refPortInput.TabIndex = 2;
            // 
            // labelX3
            // 
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Location = new System.Drawing.Point(3, 120);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(54, 23);
            this.labelX3.TabIndex = 4;
            this.labelX3.Text = "密码：";
            // 
            // m_refPasswordTextBox
            // 
            this.m_refPasswordTextBox.Border.Class = "TextBoxBorder";
            this.m_refPasswordTextBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refPasswordTextBox.Location = new System.Drawing.Point(63, 120);
            this.m_refPasswordTextBox.Name = "m_refPasswordTextBox";
            this.m_refPasswordTextBox.PasswordChar = '*';
            this.m_refPasswordTextBox.PreventEnterBeep = true;
            this.m_refPasswordTextBox.Size = new System.Drawing.Size(211, 21);
            this.m_refPasswordTextBox.TabIndex = 4;
            this.m_refPasswordTextBox.WordWrap = false;
            // 
            // labelX4
            // 
            this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX4.Location = new System.Drawing.Point(3, 91);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(54, 23);
            this.labelX4.TabIndex = 6;
            this.labelX4.Text = "用户：";
            // 
            // m_refUserTextBox
            // 
            this.m_refUserTextBox.Border.Class = "TextBoxBorder";
            this.m_refUserTextBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refUserTextBox.Location = new System.Drawing.Point(63, 91);
            this.m_refUserTextBox.Name = "m_refUserTextBox";
            this.m_refUserTextBox.PreventEnterBeep = true;
            this.m_refUserTextBox.Size = new System.Drawing.Size(211, 21);
            this.m_refUserTextBox.TabIndex = 3;
            this.m_refUserTextBox.WordWrap = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelX1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_refPasswordTextBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_refUserTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelX3, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_refIpAddressInput, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelX4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelX2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_refPortInput, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelX5, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_refServiceNameComboBox, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(277, 159);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // labelX5
            // 
            this.labelX5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX5.Location = new System.Drawing.Point(3, 3);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(54, 23);
            this.labelX5.TabIndex = 8;
            this.labelX5.Text = "名称：";
            // 
            // m_refServiceNameComboBox
            // 
            this.m_refServiceNameComboBox.DisplayMember = "Text";
            this.m_refServiceNameComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_refServiceNameComboBox.FormattingEnabled = true;
            this.m_refServiceNameComboBox.ItemHeight = 15;
            this.m_refServiceNameComboBox.Location = new System.Drawing.Point(63, 3);
            this.m_refServiceNameComboBox.Name = "m_refServiceNameComboBox";
            this.m_refServiceNameComboBox.Size = new System.Drawing.Size(211, 21);
            this.m_refServiceNameComboBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refServiceNameComboBox.TabIndex = 0;
            this.m_refServiceNameComboBox.SelectedIndexChanged += new System.EventHandler(this.m_refServiceNameComboBox_SelectedIndexChanged);
            // 
            // m_refTestButton
            // 
            this.m_refTestButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.m_refTestButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.m_refTestButton.Location = new System.Drawing.Point(3, 3);
            this.m_refTestButton.Name = "m_refTestButton";
            this.m_refTestButton.Size = new System.Drawing.Size(75, 23);
            this.m_refTestButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refTestButton.TabIndex = 5;
            this.m_refTestButton.Text = "测试连接";
            this.m_refTestButton.Click += new System.EventHandler(this.m_refTestButton_Click);
            // 
            // m_refConnectButton
            // 
            this.m_refConnectButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.m_refConnectButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.m_refConnectButton.Location = new System.Drawing.Point(84, 3);
            this.m_refConnectButton.Name = "m_refConnectButton";
            this.m_refConnectButton.Size = new System.Drawing.Size(75, 23);
            this.m_refConnectButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refConnectButton.TabIndex = 6;
            this.m_refConnectButton.Text = "连接数据库";
            this.m_refConnectButton.Click += new System.EventHandler(this.m_refConnectButton_Click);
            // 
            // m_refStartLocalDBServerButton
            // 
            this.m_refStartLocalDBServerButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.m_refStartLocalDBServerButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.m_refStartLocalDBServerButton.Location = new System.Drawing.Point(165, 3);
            this.m_refStartLocalDBServerButton.Name = "m_refStartLocalDBServerButton";
            this.m_refStartLocalDBServerButton.Size = new System.Drawing.Size(109, 23);
            this.m_refStartLocalDBServerButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refStartLocalDBServerButton.TabIndex = 7;
            this.m_refStartLocalDBServerButton.Text = "启动本地数据库";
            this.m_refStartLocalDBServerButton.Click += new System.EventHandler(this.m_refStartLocalDBServerButton_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.m_refTestButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_refStartLocalDBServerButton, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_refConnectButton, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(12, 194);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(277, 29);
            this.tableLayoutPanel2.TabIndex = 12;
            // 
            // GW_DBServiceConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 235);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Name = "GW_DBServiceConfigForm";
            this.Text = "服务器配置";
            ((System.ComponentModel.ISupportInitialize)(this.m_refIpAddressInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_refPortInput)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.Editors.IpAddressInput m_refIpAddressInput;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.Editors.IntegerInput m_refPortInput;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.TextBoxX m_refPasswordTextBox;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.Controls.TextBoxX m_refUserTextBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevComponents.DotNetBar.ButtonX m_refTestButton;
        private DevComponents.DotNetBar.ButtonX m_refConnectButton;
        private DevComponents.DotNetBar.ButtonX m_refStartLocalDBServerButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.Controls.ComboBoxEx m_refServiceNameComboBox;
    }
}
