/*
 * Implements a color-bar editor dialog that edits the GW_ColorBar carried by a
 * GW_ColorBar_Parameter_EventArgs parameter. setParameterToUI loads the bar, the histogram, and
 * the original and current value ranges into the widgets. User edits then flow back into that bar
 * and its node data, and most of them end with applyParameter. Three side panels share one
 * value-to-pixel transform, and a separate transform maps values onto the integer range slider.
 * Many handlers detach an event before setting a paired control and reattach it afterwards, so
 * that one user change is applied once and does not bounce between controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// Derives from GW_ParameterForm and relies on its m_refParameter field, its applyParameter
    /// method and the getParameterFromUI/setParameterToUI overrides; every handler re-checks that
    /// m_refParameter is a GW_ColorBar_Parameter_EventArgs before touching it.
    /// </summary>
    public class GW_ColorBarEditForm : GW_ParameterForm
    {
        #region 退出时只是隐藏色表编辑窗口
        /// <summary>
        /// Because closing only hides the window, the same instance is shown again later and keeps
        /// its selected node, transforms and text box contents between showings.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // 将cancel属性设置为true，则Formt.Close方法无效
            e.Cancel = true;
            // 隐藏窗口
            this.Visible = false;
        }
        #endregion

        #region MyRegion
        /// <summary>
        /// Builds the widgets, then fills the preset combo box from the color bar manager and wires
        /// the panel events; the scale transform must be attached before any update call, because
        /// updateColorBarScaleTransform only changes that shared object's coordinates.
        /// </summary>
        public GW_ColorBarEditForm()
        {
            // 初始化组件
            InitializeComponent();

            // 初始化ComboBox
            // 1、初始化列表
            m_refDefaultColorBarListComboBox.Items.Clear();
            // A fresh image list is attached here; each item below instead carries its own icon
            // image drawn from its color bar.
            m_refDefaultColorBarListComboBox.Images = new ImageList();
            // Item order matches the manager's list order, which SelectedIndexChanged relies on
            // when it bounds-checks SelectedIndex against that list's Count.
            for (int i = 0; i < GW_ColorBarManager.instance().getColorBarList().Count; ++i)
            {
                // Each entry shows the bar's name and a small preview icon of m_nColorBarItemWidth
                // by m_nColorBarItemHeight pixels.
                DevComponents.Editors.ComboItem tItem = new DevComponents.Editors.ComboItem();
                tItem.Text = GW_ColorBarManager.instance().getColorBarList()[i].name();
                tItem.Image = GW_ColorBarManager.instance().getColorBarList()[i].drawIcon(
                    m_nColorBarItemWidth,
                    m_nColorBarItemHeight,
                    m_enumColorBarItemOri);
                m_refDefaultColorBarListComboBox.Items.Add(tItem);
            }

            // 初始化标尺指针
            m_refColorScalePanel.Transform = m_refLinearTransform;

            // 3、设置各面板的间隔及颜色节点尺寸
            m_refColorScalePanel.setSpaceSize(m_nColorNodeSize, m_nColorNodeSize);
            // All three side panels get the same node-size margin, so a value drawn on the scale
            // lines up with the same value on the bar and node panels.
            m_refColorBarPanel.setSpaceSize(m_nColorNodeSize, m_nColorNodeSize);
            m_refColorNodePanel.setSpaceSize(m_nColorNodeSize, m_nColorNodeSize);
            // The node panel is told where the top color picker sits and how tall it is, taken
            // from the designer layout.
            m_refColorNodePanel.setColorButtonY(m_refTopColorPickerButton.Location.Y);
            m_refColorNodePanel.setColorButtonHeight(m_refTopColorPickerButton.Height);
            m_refColorNodePanel.setColorNodeSize(m_nColorNodeSize);
            
            // 4、添加、删除、修改颜色节点时，相应的刷新颜色条
            m_refColorBarPanel.TransparentChanged += new EventHandler(this.m_refColorBarPanel_TransparentChanged);
            // Adding a node is handled inside the node panel itself; removing, dragging and
            // selecting a node call back into this form to repaint and apply.
            m_refColorNodePanel.ColorNodeAdded += new EventHandler(this.m_refColorNodePanel_ColorNodeAdded);
            m_refColorNodePanel.ColorNodeRemoved += new EventHandler(this.m_refColorNodePanel_ColorNodeRemoved);
            m_refColorNodePanel.ColorNodeChanging += new EventHandler(this.m_refColorNodePanel_ColorNodeChanging);
            m_refColorNodePanel.ColorNodeChanged += new EventHandler(this.m_refColorNodePanel_ColorNodeChanged);
            m_refColorNodePanel.ColorNodeSelected += new EventHandler(this.m_refColorNodePanel_ColorNodeSelected);

            //5、设置色表范围滑块参数
            this.m_refColorBarRangeSlider.Minimum = this.m_refRangeSliderMin;
            // The slider works in integer steps from -10000 to 10000; m_refRangeLinearTrans
            // converts between those steps and real values.
            this.m_refColorBarRangeSlider.Maximum = this.m_refRangeSliderMax;
            this.m_refColorBarRangeSlider.ShowRangeTooltip = false;
        }
        #endregion

        #region 窗体设计器生成的代码
        /// <summary>
        /// Standard component disposal; the components container only holds the tab item created
        /// with it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog: a tool strip, scale panel, color bar panel and node panel are
        /// docked left in that order, the parameter panel fills the rest, and the value-range group
        /// is docked at the bottom. The three transparency sliders and numeric boxes run from 0 to
        /// 255 and start at 255. The continuous radio option starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GW_ColorBarEditForm));
            this.m_refTabControl = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.m_refParameterPanel = new System.Windows.Forms.Panel();
            this.m_refInverseButtonX = new DevComponents.DotNetBar.ButtonX();
            this.m_refDefaultColorBarListComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.m_refColorBarTypeGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.m_refDiscreteCheckBoxX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.m_refContinuousCheckBoxX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.m_refBottomTransSlider = new DevComponents.DotNetBar.Controls.Slider();
            this.m_refTopTransSlider = new DevComponents.DotNetBar.Controls.Slider();
            this.m_refCurrColorNodeValueTextBoxX = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.m_refBottomTransNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_refTopTransNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.m_refDoubleColorCheckBoxX = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.m_refBottomColorPickerButton = new DevComponents.DotNetBar.ColorPickerButton();
            this.m_refValueRangeGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.m_refEndValueTextBoxX = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.m_refResetTransButton = new System.Windows.Forms.Button();
            this.m_refTransNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_refTransSlider = new DevComponents.DotNetBar.Controls.Slider();
            this.m_refStartValueTextBoxX = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.m_refTopColorPickerButton = new DevComponents.DotNetBar.ColorPickerButton();
            this.m_refColorNodePanel = new GW_ColorNode_Panel();
            this.m_refColorBarPanel = new GW_ColorBar_Panel();
            this.m_refColorScalePanel = new GW_Util.GW_Scale_Panel();
            this.m_refToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_refOpenToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_refSaveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_refDeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_refReverseToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_refColorBarRangeGroupBox = new System.Windows.Forms.GroupBox();
            this.m_refMinTextBox = new System.Windows.Forms.TextBox();
            this.m_refColorBarRangeSlider = new DevComponents.DotNetBar.Controls.RangeSlider();
            this.m_refMaxTextBox = new System.Windows.Forms.TextBox();
            this.m_refRecoverDefaultValueRangeButton = new System.Windows.Forms.Button();
            this.m_refColorBarEditTabItem = new DevComponents.DotNetBar.TabItem(this.components);
            this.m_refBasePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_refTabControl)).BeginInit();
            this.m_refTabControl.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.m_refParameterPanel.SuspendLayout();
            this.m_refColorBarTypeGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_refBottomTransNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_refTopTransNumericUpDown)).BeginInit();
            this.m_refValueRangeGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_refTransNumericUpDown)).BeginInit();
            this.m_refToolStrip.SuspendLayout();
            this.m_refColorBarRangeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_refBasePanel
            // 
            this.m_refBasePanel.Controls.Add(this.m_refTabControl);
            this.m_refBasePanel.Size = new System.Drawing.Size(624, 501);
            this.m_refBasePanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.m_refBasePanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.m_refBasePanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.m_refBasePanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.m_refBasePanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.m_refBasePanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.m_refBasePanel.Style.GradientAngle = 90;
            this.m_refBasePanel.Location = new System.Drawing.Point(0, 501);
            this.m_refBasePanel.Size = new System.Drawing.Size(624, 60);
            this.m_refBasePanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.m_refBasePanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.m_refBasePanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.m_refBasePanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.m_refBasePanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.m_refBasePanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.m_refBasePanel.Style.GradientAngle = 90;
            // 
            // m_refTabControl
            // 
            this.m_refTabControl.BackColor = System.Drawing.Color.Transparent;
            this.m_refTabControl.CanReorderTabs = true;
            this.m_refTabControl.Controls.Add(this.tabControlPanel1);
            this.m_refTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_refTabControl.Location = new System.Drawing.Point(0, 0);
            this.m_refTabControl.Name = "m_refTabControl";
            this.m_refTabControl.SelectedTabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.m_refTabControl.SelectedTabIndex = 0;
            this.m_refTabControl.Size = new System.Drawing.Size(624, 501);
            this.m_refTabControl.TabIndex = 0;
            this.m_refTabControl.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.m_refTabControl.Tabs.Add(this.m_refColorBarEditTabItem);
            this.m_refTabControl.Text = "tabControl1";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.m_refParameterPanel);
            this.tabControlPanel1.Controls.Add(this.m_refColorNodePanel);
            this.tabControlPanel1.Controls.Add(this.m_refColorBarPanel);
            this.tabControlPanel1.Controls.Add(this.m_refColorScalePanel);
            this.tabControlPanel1.Controls.Add(this.m_refToolStrip);
            this.tabControlPanel1.Controls.Add(this.m_refColorBarRangeGroupBox);
            this.tabControlPanel1.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(624, 475);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(179)))), ((int)(((byte)(231)))));
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.m_refColorBarEditTabItem;
            // 
            // m_refParameterPanel
            // 
            this.m_refParameterPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_refParameterPanel.Controls.Add(this.m_refInverseButtonX);
            this.m_refParameterPanel.Controls.Add(this.m_refDefaultColorBarListComboBox);
            this.m_refParameterPanel.Controls.Add(this.m_refColorBarTypeGroupPanel);
            this.m_refParameterPanel.Controls.Add(this.m_refBottomTransSlider);
            this.m_refParameterPanel.Controls.Add(this.m_refTopTransSlider);
            this.m_refParameterPanel.Controls.Add(this.m_refCurrColorNodeValueTextBoxX);
            this.m_refParameterPanel.Controls.Add(this.labelX5);
            this.m_refParameterPanel.Controls.Add(this.m_refBottomTransNumericUpDown);
            this.m_refParameterPanel.Controls.Add(this.m_refTopTransNumericUpDown);
            this.m_refParameterPanel.Controls.Add(this.labelX3);
            this.m_refParameterPanel.Controls.Add(this.m_refDoubleColorCheckBoxX);
            this.m_refParameterPanel.Controls.Add(this.m_refBottomColorPickerButton);
            this.m_refParameterPanel.Controls.Add(this.m_refValueRangeGroupPanel);
            this.m_refParameterPanel.Controls.Add(this.m_refTopColorPickerButton);
            this.m_refParameterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_refParameterPanel.Location = new System.Drawing.Point(292, 1);
            this.m_refParameterPanel.Name = "m_refParameterPanel";
            this.m_refParameterPanel.Size = new System.Drawing.Size(331, 418);
            this.m_refParameterPanel.TabIndex = 4;
            // 
            // m_refInverseButtonX
            // 
            this.m_refInverseButtonX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.m_refInverseButtonX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refInverseButtonX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.m_refInverseButtonX.Location = new System.Drawing.Point(272, 8);
            this.m_refInverseButtonX.Name = "m_refInverseButtonX";
            this.m_refInverseButtonX.Size = new System.Drawing.Size(48, 23);
            this.m_refInverseButtonX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refInverseButtonX.TabIndex = 18;
            this.m_refInverseButtonX.Text = "反转";
            this.m_refInverseButtonX.Click += new System.EventHandler(this.m_refInverseButtonX_Click);
            // 
            // m_refDefaultColorBarListComboBox
            // 
            this.m_refDefaultColorBarListComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refDefaultColorBarListComboBox.DisplayMember = "Text";
            this.m_refDefaultColorBarListComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_refDefaultColorBarListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_refDefaultColorBarListComboBox.FormattingEnabled = true;
            this.m_refDefaultColorBarListComboBox.ItemHeight = 15;
            this.m_refDefaultColorBarListComboBox.Location = new System.Drawing.Point(64, 8);
            this.m_refDefaultColorBarListComboBox.Name = "m_refDefaultColorBarListComboBox";
            this.m_refDefaultColorBarListComboBox.Size = new System.Drawing.Size(192, 21);
            this.m_refDefaultColorBarListComboBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refDefaultColorBarListComboBox.TabIndex = 16;
            this.m_refDefaultColorBarListComboBox.SelectedIndexChanged += new System.EventHandler(this.m_refDefaultColorBarListComboBox_SelectedIndexChanged);
            // 
            // m_refColorBarTypeGroupPanel
            // 
            this.m_refColorBarTypeGroupPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refColorBarTypeGroupPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.m_refColorBarTypeGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.m_refColorBarTypeGroupPanel.Controls.Add(this.m_refDiscreteCheckBoxX);
            this.m_refColorBarTypeGroupPanel.Controls.Add(this.m_refContinuousCheckBoxX);
            this.m_refColorBarTypeGroupPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.m_refColorBarTypeGroupPanel.Location = new System.Drawing.Point(8, 248);
            this.m_refColorBarTypeGroupPanel.Name = "m_refColorBarTypeGroupPanel";
            this.m_refColorBarTypeGroupPanel.Size = new System.Drawing.Size(311, 64);
            this.m_refColorBarTypeGroupPanel.Style.BackColor = System.Drawing.Color.Transparent;
            this.m_refColorBarTypeGroupPanel.Style.BackColor2 = System.Drawing.Color.Transparent;
            this.m_refColorBarTypeGroupPanel.Style.BackColorGradientAngle = 90;
            this.m_refColorBarTypeGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.m_refColorBarTypeGroupPanel.Style.BorderBottomWidth = 1;
            this.m_refColorBarTypeGroupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.m_refColorBarTypeGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.m_refColorBarTypeGroupPanel.Style.BorderLeftWidth = 1;
            this.m_refColorBarTypeGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.m_refColorBarTypeGroupPanel.Style.BorderRightWidth = 1;
            this.m_refColorBarTypeGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.m_refColorBarTypeGroupPanel.Style.BorderTopWidth = 1;
            this.m_refColorBarTypeGroupPanel.Style.CornerDiameter = 4;
            this.m_refColorBarTypeGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.m_refColorBarTypeGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.m_refColorBarTypeGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.m_refColorBarTypeGroupPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refColorBarTypeGroupPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refColorBarTypeGroupPanel.TabIndex = 15;
            this.m_refColorBarTypeGroupPanel.Text = "色表类型";
            // 
            // m_refDiscreteCheckBoxX
            // 
            this.m_refDiscreteCheckBoxX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refDiscreteCheckBoxX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refDiscreteCheckBoxX.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.m_refDiscreteCheckBoxX.Location = new System.Drawing.Point(136, 8);
            this.m_refDiscreteCheckBoxX.Name = "m_refDiscreteCheckBoxX";
            this.m_refDiscreteCheckBoxX.Size = new System.Drawing.Size(100, 23);
            this.m_refDiscreteCheckBoxX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refDiscreteCheckBoxX.TabIndex = 1;
            this.m_refDiscreteCheckBoxX.Text = "离散色表";
            this.m_refDiscreteCheckBoxX.CheckedChanged += new System.EventHandler(this.m_refDiscreteCheckBoxX_CheckedChanged);
            // 
            // m_refContinuousCheckBoxX
            // 
            this.m_refContinuousCheckBoxX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refContinuousCheckBoxX.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.m_refContinuousCheckBoxX.Checked = true;
            this.m_refContinuousCheckBoxX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_refContinuousCheckBoxX.CheckValue = "Y";
            this.m_refContinuousCheckBoxX.Location = new System.Drawing.Point(8, 8);
            this.m_refContinuousCheckBoxX.Name = "m_refContinuousCheckBoxX";
            this.m_refContinuousCheckBoxX.Size = new System.Drawing.Size(100, 23);
            this.m_refContinuousCheckBoxX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refContinuousCheckBoxX.TabIndex = 0;
            this.m_refContinuousCheckBoxX.Text = "连续色表";
            this.m_refContinuousCheckBoxX.CheckedChanged += new System.EventHandler(this.m_refContinuousCheckBoxX_CheckedChanged);
            // 
            // m_refBottomTransSlider
            // 
            this.m_refBottomTransSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refBottomTransSlider.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refBottomTransSlider.LabelWidth = 1;
            this.m_refBottomTransSlider.Location = new System.Drawing.Point(64, 104);
            this.m_refBottomTransSlider.Maximum = 255;
            this.m_refBottomTransSlider.MaximumSize = new System.Drawing.Size(192, 0);
            this.m_refBottomTransSlider.MinimumSize = new System.Drawing.Size(0, 23);
            this.m_refBottomTransSlider.Name = "m_refBottomTransSlider";
            this.m_refBottomTransSlider.Size = new System.Drawing.Size(192, 23);
            this.m_refBottomTransSlider.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refBottomTransSlider.TabIndex = 14;
            this.m_refBottomTransSlider.Value = 255;
            this.m_refBottomTransSlider.ValueChanged += new System.EventHandler(this.m_refBottomTransSlider_ValueChanged);
            // 
            // m_refTopTransSlider
            // 
            this.m_refTopTransSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refTopTransSlider.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refTopTransSlider.LabelWidth = 1;
            this.m_refTopTransSlider.Location = new System.Drawing.Point(64, 72);
            this.m_refTopTransSlider.Maximum = 255;
            this.m_refTopTransSlider.MaximumSize = new System.Drawing.Size(192, 23);
            this.m_refTopTransSlider.MinimumSize = new System.Drawing.Size(0, 23);
            this.m_refTopTransSlider.Name = "m_refTopTransSlider";
            this.m_refTopTransSlider.Size = new System.Drawing.Size(192, 23);
            this.m_refTopTransSlider.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refTopTransSlider.TabIndex = 13;
            this.m_refTopTransSlider.Value = 255;
            this.m_refTopTransSlider.ValueChanged += new System.EventHandler(this.m_refTopTransSlider_ValueChanged);
            // 
            // m_refCurrColorNodeValueTextBoxX
            // 
            this.m_refCurrColorNodeValueTextBoxX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refCurrColorNodeValueTextBoxX.Border.Class = "TextBoxBorder";
            this.m_refCurrColorNodeValueTextBoxX.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refCurrColorNodeValueTextBoxX.Location = new System.Drawing.Point(64, 40);
            this.m_refCurrColorNodeValueTextBoxX.MaximumSize = new System.Drawing.Size(192, 0);
            this.m_refCurrColorNodeValueTextBoxX.Name = "m_refCurrColorNodeValueTextBoxX";
            this.m_refCurrColorNodeValueTextBoxX.PreventEnterBeep = true;
            this.m_refCurrColorNodeValueTextBoxX.Size = new System.Drawing.Size(192, 21);
            this.m_refCurrColorNodeValueTextBoxX.TabIndex = 12;
            this.m_refCurrColorNodeValueTextBoxX.TextChanged += new System.EventHandler(this.m_refCurrColorNodeValueTextBoxX_TextChanged);
            this.m_refCurrColorNodeValueTextBoxX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_refCurrColorNodeValueTextBoxX_KeyDown);
            // 
            // labelX5
            // 
            this.labelX5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX5.Location = new System.Drawing.Point(8, 8);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(48, 23);
            this.labelX5.TabIndex = 11;
            this.labelX5.Text = "色表";
            // 
            // m_refBottomTransNumericUpDown
            // 
            this.m_refBottomTransNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refBottomTransNumericUpDown.Location = new System.Drawing.Point(272, 104);
            this.m_refBottomTransNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.m_refBottomTransNumericUpDown.Name = "m_refBottomTransNumericUpDown";
            this.m_refBottomTransNumericUpDown.Size = new System.Drawing.Size(50, 21);
            this.m_refBottomTransNumericUpDown.TabIndex = 10;
            this.m_refBottomTransNumericUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.m_refBottomTransNumericUpDown.ValueChanged += new System.EventHandler(this.m_refBottomTransNumericUpDown_ValueChanged);
            // 
            // m_refTopTransNumericUpDown
            // 
            this.m_refTopTransNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refTopTransNumericUpDown.Location = new System.Drawing.Point(272, 72);
            this.m_refTopTransNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.m_refTopTransNumericUpDown.Name = "m_refTopTransNumericUpDown";
            this.m_refTopTransNumericUpDown.Size = new System.Drawing.Size(50, 21);
            this.m_refTopTransNumericUpDown.TabIndex = 1;
            this.m_refTopTransNumericUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.m_refTopTransNumericUpDown.ValueChanged += new System.EventHandler(this.m_refTopTransNumericUpDown_ValueChanged);
            // 
            // labelX3
            // 
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Location = new System.Drawing.Point(8, 40);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(48, 23);
            this.labelX3.TabIndex = 9;
            this.labelX3.Text = "当前值";
            // 
            // m_refDoubleColorCheckBoxX
            // 
            this.m_refDoubleColorCheckBoxX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refDoubleColorCheckBoxX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refDoubleColorCheckBoxX.Location = new System.Drawing.Point(272, 40);
            this.m_refDoubleColorCheckBoxX.Name = "m_refDoubleColorCheckBoxX";
            this.m_refDoubleColorCheckBoxX.Size = new System.Drawing.Size(56, 23);
            this.m_refDoubleColorCheckBoxX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refDoubleColorCheckBoxX.TabIndex = 5;
            this.m_refDoubleColorCheckBoxX.Text = "双色";
            this.m_refDoubleColorCheckBoxX.CheckedChanged += new System.EventHandler(this.m_refDoubleColorCheckBoxX_CheckedChanged);
            // 
            // m_refBottomColorPickerButton
            // 
            this.m_refBottomColorPickerButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.m_refBottomColorPickerButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.m_refBottomColorPickerButton.Image = ((System.Drawing.Image)(resources.GetObject("m_refBottomColorPickerButton.Image")));
            this.m_refBottomColorPickerButton.Location = new System.Drawing.Point(8, 104);
            this.m_refBottomColorPickerButton.Name = "m_refBottomColorPickerButton";
            this.m_refBottomColorPickerButton.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            this.m_refBottomColorPickerButton.Size = new System.Drawing.Size(40, 23);
            this.m_refBottomColorPickerButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refBottomColorPickerButton.TabIndex = 4;
            this.m_refBottomColorPickerButton.SelectedColorChanged += new System.EventHandler(this.m_refBottomColorPickerButton_SelectedColorChanged);
            // 
            // m_refValueRangeGroupPanel
            // 
            this.m_refValueRangeGroupPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refValueRangeGroupPanel.CanvasColor = System.Drawing.Color.Transparent;
            this.m_refValueRangeGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.m_refValueRangeGroupPanel.Controls.Add(this.labelX2);
            this.m_refValueRangeGroupPanel.Controls.Add(this.m_refEndValueTextBoxX);
            this.m_refValueRangeGroupPanel.Controls.Add(this.m_refResetTransButton);
            this.m_refValueRangeGroupPanel.Controls.Add(this.m_refTransNumericUpDown);
            this.m_refValueRangeGroupPanel.Controls.Add(this.m_refTransSlider);
            this.m_refValueRangeGroupPanel.Controls.Add(this.m_refStartValueTextBoxX);
            this.m_refValueRangeGroupPanel.Controls.Add(this.labelX1);
            this.m_refValueRangeGroupPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.m_refValueRangeGroupPanel.Location = new System.Drawing.Point(8, 144);
            this.m_refValueRangeGroupPanel.Name = "m_refValueRangeGroupPanel";
            this.m_refValueRangeGroupPanel.Size = new System.Drawing.Size(314, 96);
            this.m_refValueRangeGroupPanel.Style.BackColor = System.Drawing.Color.Transparent;
            this.m_refValueRangeGroupPanel.Style.BackColor2 = System.Drawing.Color.Transparent;
            this.m_refValueRangeGroupPanel.Style.BackColorGradientAngle = 90;
            this.m_refValueRangeGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.m_refValueRangeGroupPanel.Style.BorderBottomWidth = 1;
            this.m_refValueRangeGroupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.m_refValueRangeGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.m_refValueRangeGroupPanel.Style.BorderLeftWidth = 1;
            this.m_refValueRangeGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.m_refValueRangeGroupPanel.Style.BorderRightWidth = 1;
            this.m_refValueRangeGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.m_refValueRangeGroupPanel.Style.BorderTopWidth = 1;
            this.m_refValueRangeGroupPanel.Style.CornerDiameter = 4;
            this.m_refValueRangeGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.m_refValueRangeGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.m_refValueRangeGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.m_refValueRangeGroupPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refValueRangeGroupPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refValueRangeGroupPanel.TabIndex = 3;
            this.m_refValueRangeGroupPanel.Text = "值域范围";
            // 
            // labelX2
            // 
            this.labelX2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(110, 8);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(40, 23);
            this.labelX2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.labelX2.TabIndex = 18;
            this.labelX2.Text = "终止";
            // 
            // m_refEndValueTextBoxX
            // 
            this.m_refEndValueTextBoxX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refEndValueTextBoxX.Border.Class = "TextBoxBorder";
            this.m_refEndValueTextBoxX.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refEndValueTextBoxX.Location = new System.Drawing.Point(150, 8);
            this.m_refEndValueTextBoxX.Name = "m_refEndValueTextBoxX";
            this.m_refEndValueTextBoxX.PreventEnterBeep = true;
            this.m_refEndValueTextBoxX.Size = new System.Drawing.Size(72, 21);
            this.m_refEndValueTextBoxX.TabIndex = 17;
            // 
            // m_refResetTransButton
            // 
            this.m_refResetTransButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refResetTransButton.Location = new System.Drawing.Point(248, 8);
            this.m_refResetTransButton.Name = "m_refResetTransButton";
            this.m_refResetTransButton.Size = new System.Drawing.Size(48, 23);
            this.m_refResetTransButton.TabIndex = 16;
            this.m_refResetTransButton.Text = "重置";
            this.m_refResetTransButton.UseVisualStyleBackColor = true;
            this.m_refResetTransButton.Click += new System.EventHandler(this.m_refResetTransButton_Click);
            // 
            // m_refTransNumericUpDown
            // 
            this.m_refTransNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refTransNumericUpDown.Location = new System.Drawing.Point(248, 40);
            this.m_refTransNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.m_refTransNumericUpDown.Name = "m_refTransNumericUpDown";
            this.m_refTransNumericUpDown.Size = new System.Drawing.Size(48, 21);
            this.m_refTransNumericUpDown.TabIndex = 15;
            this.m_refTransNumericUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.m_refTransNumericUpDown.ValueChanged += new System.EventHandler(this.m_refTransNumericUpDown_ValueChanged);
            // 
            // m_refTransSlider
            // 
            this.m_refTransSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refTransSlider.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refTransSlider.LabelWidth = 48;
            this.m_refTransSlider.Location = new System.Drawing.Point(8, 40);
            this.m_refTransSlider.Maximum = 255;
            this.m_refTransSlider.MaximumSize = new System.Drawing.Size(232, 0);
            this.m_refTransSlider.MinimumSize = new System.Drawing.Size(0, 23);
            this.m_refTransSlider.Name = "m_refTransSlider";
            this.m_refTransSlider.Size = new System.Drawing.Size(224, 23);
            this.m_refTransSlider.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refTransSlider.TabIndex = 14;
            this.m_refTransSlider.Text = "透明度";
            this.m_refTransSlider.Value = 255;
            this.m_refTransSlider.ValueChanged += new System.EventHandler(this.m_refTransSlider_ValueChanged);
            // 
            // m_refStartValueTextBoxX
            // 
            this.m_refStartValueTextBoxX.Border.Class = "TextBoxBorder";
            this.m_refStartValueTextBoxX.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refStartValueTextBoxX.Location = new System.Drawing.Point(48, 8);
            this.m_refStartValueTextBoxX.Name = "m_refStartValueTextBoxX";
            this.m_refStartValueTextBoxX.PreventEnterBeep = true;
            this.m_refStartValueTextBoxX.Size = new System.Drawing.Size(72, 21);
            this.m_refStartValueTextBoxX.TabIndex = 2;
            // 
            // labelX1
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(8, 8);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(40, 23);
            this.labelX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "起始";
            // 
            // m_refTopColorPickerButton
            // 
            this.m_refTopColorPickerButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.m_refTopColorPickerButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.m_refTopColorPickerButton.Image = ((System.Drawing.Image)(resources.GetObject("m_refTopColorPickerButton.Image")));
            this.m_refTopColorPickerButton.Location = new System.Drawing.Point(8, 72);
            this.m_refTopColorPickerButton.Name = "m_refTopColorPickerButton";
            this.m_refTopColorPickerButton.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 32, 24);
            this.m_refTopColorPickerButton.Size = new System.Drawing.Size(40, 23);
            this.m_refTopColorPickerButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refTopColorPickerButton.SymbolColor = System.Drawing.Color.White;
            this.m_refTopColorPickerButton.TabIndex = 2;
            this.m_refTopColorPickerButton.SelectedColorChanged += new System.EventHandler(this.m_refTopColorPickerButton_SelectedColorChanged);
            // 
            // m_refColorNodePanel
            // 
            this.m_refColorNodePanel.BackColor = System.Drawing.Color.Transparent;
            this.m_refColorNodePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_refColorNodePanel.Location = new System.Drawing.Point(196, 1);
            this.m_refColorNodePanel.Name = "m_refColorNodePanel";
            this.m_refColorNodePanel.Orientation = GW_Util.GW_Orientation.enumVertical;
            this.m_refColorNodePanel.Size = new System.Drawing.Size(96, 418);
            this.m_refColorNodePanel.TabIndex = 3;
            // 
            // m_refColorBarPanel
            // 
            this.m_refColorBarPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_refColorBarPanel.CanModifyTransperent = true;
            this.m_refColorBarPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_refColorBarPanel.Location = new System.Drawing.Point(148, 1);
            this.m_refColorBarPanel.Name = "m_refColorBarPanel";
            this.m_refColorBarPanel.Orientation = GW_Util.GW_Orientation.enumVertical;
            this.m_refColorBarPanel.Size = new System.Drawing.Size(48, 418);
            this.m_refColorBarPanel.TabIndex = 2;
            // 
            // m_refColorScalePanel
            // 
            this.m_refColorScalePanel.BackColor = System.Drawing.Color.Transparent;
            this.m_refColorScalePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_refColorScalePanel.Draw = true;
            this.m_refColorScalePanel.DrawBaseLine = false;
            this.m_refColorScalePanel.LabelOrientation = GW_Util.GW_Orientation.enumHorizontal;
            this.m_refColorScalePanel.Location = new System.Drawing.Point(28, 1);
            this.m_refColorScalePanel.Name = "m_refColorScalePanel";
            this.m_refColorScalePanel.Position = GW_Util.GW_POSITION.enumLeft;
            this.m_refColorScalePanel.Size = new System.Drawing.Size(120, 418);
            this.m_refColorScalePanel.TabIndex = 1;
            // 
            // m_refToolStrip
            // 
            this.m_refToolStrip.BackColor = System.Drawing.Color.Transparent;
            this.m_refToolStrip.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_refToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_refOpenToolStripButton,
            this.m_refSaveToolStripButton,
            this.m_refDeleteToolStripButton,
            this.toolStripSeparator1,
            this.m_refReverseToolStripButton});
            this.m_refToolStrip.Location = new System.Drawing.Point(1, 1);
            this.m_refToolStrip.Name = "m_refToolStrip";
            this.m_refToolStrip.Size = new System.Drawing.Size(27, 418);
            this.m_refToolStrip.TabIndex = 0;
            this.m_refToolStrip.Text = "toolStrip1";
            // 
            // m_refOpenToolStripButton
            // 
            this.m_refOpenToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_refOpenToolStripButton.Image = global::GW_Model.Properties.Resources.open;
            this.m_refOpenToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_refOpenToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_refOpenToolStripButton.Name = "m_refOpenToolStripButton";
            this.m_refOpenToolStripButton.Size = new System.Drawing.Size(24, 26);
            this.m_refOpenToolStripButton.Text = "打开色标";
            this.m_refOpenToolStripButton.Visible = false;
            // 
            // m_refSaveToolStripButton
            // 
            this.m_refSaveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_refSaveToolStripButton.Image = global::GW_Model.Properties.Resources.save;
            this.m_refSaveToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_refSaveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_refSaveToolStripButton.Name = "m_refSaveToolStripButton";
            this.m_refSaveToolStripButton.Size = new System.Drawing.Size(24, 26);
            this.m_refSaveToolStripButton.Text = "保存色标";
            this.m_refSaveToolStripButton.Click += new System.EventHandler(this.m_refSaveToolStripButton_Click);
            // 
            // m_refDeleteToolStripButton
            // 
            this.m_refDeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_refDeleteToolStripButton.Image = global::GW_Model.Properties.Resources.delete;
            this.m_refDeleteToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_refDeleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_refDeleteToolStripButton.Name = "m_refDeleteToolStripButton";
            this.m_refDeleteToolStripButton.Size = new System.Drawing.Size(24, 26);
            this.m_refDeleteToolStripButton.Text = "删除色标";
            this.m_refDeleteToolStripButton.Click += new System.EventHandler(this.m_refDeleteToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(24, 6);
            // 
            // m_refReverseToolStripButton
            // 
            this.m_refReverseToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_refReverseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_refReverseToolStripButton.Name = "m_refReverseToolStripButton";
            this.m_refReverseToolStripButton.Size = new System.Drawing.Size(24, 4);
            this.m_refReverseToolStripButton.Text = "Reverse";
            // 
            // m_refColorBarRangeGroupBox
            // 
            this.m_refColorBarRangeGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.m_refColorBarRangeGroupBox.Controls.Add(this.m_refMinTextBox);
            this.m_refColorBarRangeGroupBox.Controls.Add(this.m_refColorBarRangeSlider);
            this.m_refColorBarRangeGroupBox.Controls.Add(this.m_refMaxTextBox);
            this.m_refColorBarRangeGroupBox.Controls.Add(this.m_refRecoverDefaultValueRangeButton);
            this.m_refColorBarRangeGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_refColorBarRangeGroupBox.Location = new System.Drawing.Point(1, 419);
            this.m_refColorBarRangeGroupBox.Name = "m_refColorBarRangeGroupBox";
            this.m_refColorBarRangeGroupBox.Size = new System.Drawing.Size(622, 55);
            this.m_refColorBarRangeGroupBox.TabIndex = 5;
            this.m_refColorBarRangeGroupBox.TabStop = false;
            this.m_refColorBarRangeGroupBox.Text = "色表值域范围";
            // 
            // m_refMinTextBox
            // 
            this.m_refMinTextBox.Location = new System.Drawing.Point(8, 24);
            this.m_refMinTextBox.Name = "m_refMinTextBox";
            this.m_refMinTextBox.Size = new System.Drawing.Size(120, 21);
            this.m_refMinTextBox.TabIndex = 5;
            this.m_refMinTextBox.TextChanged += new System.EventHandler(this.m_refMinTextBox_TextChanged);
            this.m_refMinTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_refMinTextBox_KeyDown);
            // 
            // m_refColorBarRangeSlider
            // 
            this.m_refColorBarRangeSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refColorBarRangeSlider.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_refColorBarRangeSlider.FocusCuesEnabled = false;
            this.m_refColorBarRangeSlider.Location = new System.Drawing.Point(136, 24);
            this.m_refColorBarRangeSlider.Name = "m_refColorBarRangeSlider";
            this.m_refColorBarRangeSlider.RangeTooltipFormat = "Min: {0} - Max: {1}";
            this.m_refColorBarRangeSlider.ShowRangeTooltip = false;
            this.m_refColorBarRangeSlider.Size = new System.Drawing.Size(296, 24);
            this.m_refColorBarRangeSlider.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refColorBarRangeSlider.TabIndex = 7;
            this.m_refColorBarRangeSlider.TicksVisible = false;
            this.m_refColorBarRangeSlider.Value = new DevComponents.DotNetBar.RangeValue(0, 10);
            this.m_refColorBarRangeSlider.ValueChanged += new System.EventHandler(this.m_refColorBarRangeSlider_ValueChanged);
            // 
            // m_refMaxTextBox
            // 
            this.m_refMaxTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refMaxTextBox.Location = new System.Drawing.Point(440, 24);
            this.m_refMaxTextBox.Name = "m_refMaxTextBox";
            this.m_refMaxTextBox.Size = new System.Drawing.Size(120, 21);
            this.m_refMaxTextBox.TabIndex = 6;
            this.m_refMaxTextBox.TextChanged += new System.EventHandler(this.m_refMaxTextBox_TextChanged);
            this.m_refMaxTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_refMaxTextBox_KeyDown);
            // 
            // m_refRecoverDefaultValueRangeButton
            // 
            this.m_refRecoverDefaultValueRangeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refRecoverDefaultValueRangeButton.Location = new System.Drawing.Point(568, 24);
            this.m_refRecoverDefaultValueRangeButton.Name = "m_refRecoverDefaultValueRangeButton";
            this.m_refRecoverDefaultValueRangeButton.Size = new System.Drawing.Size(44, 23);
            this.m_refRecoverDefaultValueRangeButton.TabIndex = 4;
            this.m_refRecoverDefaultValueRangeButton.Text = "重置";
            this.m_refRecoverDefaultValueRangeButton.UseVisualStyleBackColor = true;
            this.m_refRecoverDefaultValueRangeButton.Click += new System.EventHandler(this.m_refRecoverDefaultValueRangeButton_Click);
            // 
            // m_refColorBarEditTabItem
            // 
            this.m_refColorBarEditTabItem.AttachedControl = this.tabControlPanel1;
            this.m_refColorBarEditTabItem.Name = "m_refColorBarEditTabItem";
            this.m_refColorBarEditTabItem.Text = "色表";
            // 
            // GW_ColorBarEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(624, 561);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(640, 600);
            this.MinimumSize = new System.Drawing.Size(640, 600);
            this.Name = "GW_ColorBarEditForm";
            this.SizeChanged += new System.EventHandler(this.GW_ColorBarEditForm_SizeChanged);
            this.Controls.SetChildIndex(this.m_refBasePanel, 0);
            this.Controls.SetChildIndex(this.m_refBasePanel, 0);
            this.m_refBasePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_refTabControl)).EndInit();
            this.m_refTabControl.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel1.PerformLayout();
            this.m_refParameterPanel.ResumeLayout(false);
            this.m_refColorBarTypeGroupPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_refBottomTransNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_refTopTransNumericUpDown)).EndInit();
            this.m_refValueRangeGroupPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_refTransNumericUpDown)).EndInit();
            this.m_refToolStrip.ResumeLayout(false);
            this.m_refToolStrip.PerformLayout();
            this.m_refColorBarRangeGroupBox.ResumeLayout(false);
            this.m_refColorBarRangeGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region 三个子面板关联的变换
        /// <summary>
        /// Shared with m_refColorScalePanel through its Transform property, so changing its
        /// coordinates changes how the scale is drawn.
        /// </summary>
        protected GW_LinearTransform m_refLinearTransform = new GW_LinearTransform();//显示色表栏
        /// <summary>
        /// Used only to convert between value-range numbers and the integer positions of
        /// m_refColorBarRangeSlider.
        /// </summary>
        protected GW_LinearTransform m_refRangeLinearTrans = new GW_LinearTransform();//值域范围滑块
        #endregion

        #region 从UI获得对话框参数，如果参数无效，返回false，否则返回true
        /// <summary>
        /// Reads the min/max text boxes and the type radio options back into the color bar and the
        /// parameter. It returns false on a missing parameter or bar, or on unparsable text. After
        /// a successful read it also moves the range slider and repaints, so the dialog agrees with
        /// what was accepted.
        /// </summary>
        protected override bool getParameterFromUI()
        {
            if (m_refParameter == null) return false;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return false;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;
            if (tParameter.m_refColorBar == null) return false;

            // 1、色表范围
            // 1.1、根据TextBox来获得色表范围值
            float minValue = 0, maxValue = 1;
            // minValue and maxValue are overwritten by TryParse, so their initializers never reach
            // the code below.
            bool bMinValueIsValid = float.TryParse(m_refMinTextBox.Text, out minValue);
            bool bMaxValueIsValid = float.TryParse(m_refMaxTextBox.Text, out maxValue);

            // On a parse failure, the text box is reset to the last accepted current value and
            // nothing is written to the bar.
            if (!(bMinValueIsValid))
            {
                System.Windows.Forms.MessageBox.Show("最小值无效！");
                m_refMinTextBox.Text = tParameter.m_fCurMinValue.ToString();
                return false;
            }
            if (!(bMaxValueIsValid))
            {
                System.Windows.Forms.MessageBox.Show("最大值无效！");
                m_refMaxTextBox.Text = tParameter.m_fCurMaxValue.ToString();
                return false;
            }

            // 1.2、检查最大最小值是否合法，并交互它们
            if (minValue == maxValue)
            {
                // An empty range would make every value transform divide by zero; for example, 3
                // and 3 become 3 and 4.
                maxValue = minValue + 1.0f;
            }
            // Reversed input is accepted and swapped, so min 5 and max 2 are stored as 2 and 5.
            if (minValue > maxValue)
            {
                float tValue = minValue;
                minValue = maxValue;
                maxValue = tValue;
            }

            // 1.4、设置色表范围参数
            tParameter.m_refColorBar.MinValue = minValue;
            tParameter.m_refColorBar.MaxValue = maxValue;
            tParameter.m_fCurMinValue = minValue;
            tParameter.m_fCurMaxValue = maxValue;

            // 1.5、重置滑块值
            // 先根据坐标关系计算滑块值
            float tRangeLeftVal = 0, tRangeRightVal = 0;
            // The slider ends are rounded outward with floor and ceiling, so the slider span
            // covers at least the typed range. For example, with original range 0..100 the slider
            // maps -50..150 onto -10000..10000, so 12.345 becomes -3765.5, which floors to -3766.
            m_refRangeLinearTrans.transSourceToDest(tParameter.m_fCurMinValue, ref tRangeLeftVal);
            m_refRangeLinearTrans.transSourceToDest(tParameter.m_fCurMaxValue, ref tRangeRightVal);
            DevComponents.DotNetBar.RangeValue tRangeVal =
                new DevComponents.DotNetBar.RangeValue(
                (int)(System.Math.Floor(tRangeLeftVal)),
                (int)(System.Math.Ceiling(tRangeRightVal)));

            // 设置滑块值
            m_refColorBarRangeSlider.ValueChanged -= new System.EventHandler(this.m_refColorBarRangeSlider_ValueChanged);
            // Set with the handler detached; otherwise m_refColorBarRangeSlider_ValueChanged would
            // overwrite the typed min and max with values converted back from the rounded integer
            // slider ends.
            m_refColorBarRangeSlider.Value = tRangeVal;
            m_refColorBarRangeSlider.ValueChanged += new System.EventHandler(this.m_refColorBarRangeSlider_ValueChanged);

            // 2、修改色表范围后(改变坐标变换参数)重置标尺和色表条
            updateColorBarScaleTransform();
            // The scale transform is updated before repainting so the scale, bar and nodes are
            // drawn against the new range.
            refreshColorForm();
            m_refColorBarRangeSlider.Refresh();

            // 3、色表种类参数
            if (m_refContinuousCheckBoxX.Checked)
            {
                // If neither radio option is checked, the type falls back to continuous, as in the
                // else branch below.
                tParameter.m_refColorBar.ColorBarType =
                GW_ColorBar.ColorBar_Type.enumColorBarContinuous;
            }
            else if (m_refDiscreteCheckBoxX.Checked)
            {
                tParameter.m_refColorBar.ColorBarType =
                    GW_ColorBar.ColorBar_Type.enumColorBarDiscrete;
            }
            else
            {
                tParameter.m_refColorBar.ColorBarType =
                    GW_ColorBar.ColorBar_Type.enumColorBarContinuous;
            }

            return true;
        }
        #endregion

        #region 设置对话框参数并更新UI
        /// <summary>
        /// The order of these steps matters. setCurrentColorBar runs initColorBar, which reads the
        /// min/max text boxes while they still hold earlier contents. setOriMinMaxValue then sets
        /// the slider transform and writes the original range. setCurMinMaxValue writes the current
        /// range and runs initColorBar again, so the bar and slider end up using the current range.
        /// </summary>
        protected override void setParameterToUI()
        {
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;

            // 获得颜色条类型
            if (tParameter == null) return;
            // Equal ends are widened by one here, the same rule getParameterFromUI applies, so the
            // transforms built from these ranges never have zero width.
            if (tParameter.m_fOriMinValue == tParameter.m_fOriMaxValue)
            {
                tParameter.m_fOriMaxValue = tParameter.m_fOriMinValue + 1.0f;
            }
            if (tParameter.m_fCurMinValue == tParameter.m_fCurMaxValue)
            {
                tParameter.m_fCurMaxValue = tParameter.m_fCurMinValue + 1.0f;
            }

            // 设置色表信息到界面 
            setCurrentColorBar(tParameter.m_refColorBar);

            // 设置色值映射的Histogram数据
            setHistogramData(ref tParameter.m_refHistogram);

            // 设置原始色表范围
            setOriMinMaxValue(tParameter.m_fOriMinValue, tParameter.m_fOriMaxValue);

            // 设置当前色表范围
            setCurMinMaxValue(tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue);
        }
        #endregion

        #region 设置各个子面板的数据
        /// <summary>
        /// Passes the histogram by reference straight through to the node panel.
        /// </summary>
        private void setHistogramData(ref GW_Histogram refHistogram)
        {
            m_refColorNodePanel.setHistogramData(ref refHistogram);
        }
        #endregion

        #region 设置最大最小色表
        /// <summary>
        /// The slider transform spans the original range plus half its width on each side, so the
        /// current range can be widened past the original. For example, original 0..100 gives
        /// source -50..150 mapped to -10000..10000, and 0 and 100 land at -5000 and 5000.
        /// </summary>
        private void setOriMinMaxValue(float fMin, float fMax)
        {
            // 此坐标关系只用于范围值拖拽条，不可用于色表或者色表标尺
            m_refRangeLinearTrans.setCoord(
                fMin - 0.5f * (fMax - fMin),
                fMax + 0.5f * (fMax - fMin),
                m_refRangeSliderMin,
                m_refRangeSliderMax);

            // Writes the original range into both the transparency start/end boxes and the min/max
            // boxes; setCurMinMaxValue normally overwrites the min/max boxes right after.
            setOriMinMaxValueToUI(fMin, fMax);
            setMinMaxValueToUI(fMin, fMax);
        }

        /// <summary>
        /// Only updates the min/max text boxes and reinitializes from them; m_fCurMinValue and
        /// m_fCurMaxValue are not written here.
        /// </summary>
        private void setCurMinMaxValue(float fMin, float fMax)
        {
            setMinMaxValueToUI(fMin, fMax);
            initColorBar();
        }

        /// <summary>
        /// Uses the E format when either end is above 1e6 in magnitude or below 0.01 in magnitude,
        /// zero included; otherwise F, e.g. 12.5 shows as 12.50 under the current culture.
        /// </summary>
        private void setOriMinMaxValueToUI(float fMin, float fMax)
        {
            // 检查数据大小，是否需要科学记数法
            if (System.Math.Abs(fMin) > m_fMaxScientific ||
                System.Math.Abs(fMin * m_fMinScientific) < 1.0f ||
                System.Math.Abs(fMax) > m_fMaxScientific ||
                System.Math.Abs(fMax * m_fMinScientific) < 1.0f)
            {
                m_strFormat = m_strScientific;
            }
            else
            {
                m_strFormat = m_strNormal;
            }

            // 设置UI
            m_refStartValueTextBoxX.Text = string.Format(m_strFormat, fMin);

            m_refEndValueTextBoxX.Text = string.Format(m_strFormat, fMax);
        }

        /// <summary>
        /// Same format rule as the original-range writer, but it fills the min/max boxes that
        /// initColorBar, getParameterFromUI and the Enter handlers read back.
        /// </summary>
        private void setMinMaxValueToUI(float fMin, float fMax)
        {
            // 检查数据大小，是否需要科学记数法
            if (System.Math.Abs(fMin) > m_fMaxScientific ||
                System.Math.Abs(fMin * m_fMinScientific) < 1.0f ||
                System.Math.Abs(fMax) > m_fMaxScientific ||
                System.Math.Abs(fMax * m_fMinScientific) < 1.0f)
            {
                m_strFormat = m_strScientific;
            }
            else
            {
                m_strFormat = m_strNormal;
            }

            // 设置UI
            m_refMinTextBox.Text = string.Format(m_strFormat, fMin);

            m_refMaxTextBox.Text = string.Format(m_strFormat, fMax);
        }

        /// <summary>
        /// m_strFormat is shared by all three format helpers, so each call decides the format again
        /// from its own values.
        /// </summary>
        private void setCurrentValueToUI(float fValue)
        {
            // 检查数据大小，是否需要科学记数法
            if (System.Math.Abs(fValue) > m_fMaxScientific ||
                System.Math.Abs(fValue * m_fMinScientific) < 1.0f)
            {
                m_strFormat = m_strScientific;
            }
            else
            {
                m_strFormat = m_strNormal;
            }

            // 设置UI
            this.m_refCurrColorNodeValueTextBoxX.Text = string.Format(m_strFormat, fValue);
        }
        #endregion

        /// <summary>
        /// Rejects only text that cannot become a number. Appending "0" lets partial input through,
        /// so "", "-" and "1e" parse as "0", "-0" and "1e0". The value itself is applied only on
        /// Enter, in the KeyDown handler.
        /// </summary>
        private void m_refCurrColorNodeValueTextBoxX_TextChanged(object sender, EventArgs e)
        {
            // 将用户设置的实际值转化为0-1的标化值
            // 1、如果输入字符非法，则改为当前值（空、单个负号、未写完的指数等正在输入的数字不算非法）
            float tInputValue = 0.0f;
            // Restoring the text via setCurrentValueToUI raises TextChanged again, but the
            // formatted text parses, so this does not loop.
            if (!float.TryParse(m_refCurrColorNodeValueTextBoxX.Text, out tInputValue) &&
                !float.TryParse(m_refCurrColorNodeValueTextBoxX.Text + "0", out tInputValue))
            {
                System.Windows.Forms.MessageBox.Show("输入数据非法！");
                // The node stores a 0..1 position; mapping current min..max onto 0..1 and going
                // dest-to-source turns it back into a real value, e.g. 0.25 over 0..200 gives 50.
                if (m_refCurrentColorBarData != null)
                {
                    if (m_refParameter == null) return;
                    if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
                    GW_ColorBar_Parameter_EventArgs tParameter =
                        m_refParameter as GW_ColorBar_Parameter_EventArgs;

                    GW_LinearTransform tLinearTransform = new GW_LinearTransform();
                    tLinearTransform.setCoord(
                        tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue,
                        0.0f, 1.0f);

                    float tValue = 0.0f;
                    tLinearTransform.transDestToSource(
                        m_refCurrentColorBarData.m_fValue, out tValue);

                    setCurrentValueToUI(tValue);
                }
            }
        }

        /// <summary>
        /// Applies the typed value to the selected node only on Enter. Unparsable text is ignored
        /// here, because TextChanged has already handled it.
        /// </summary>
        private void m_refCurrColorNodeValueTextBoxX_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // 将用户设置的实际值转化为0-1的标化值
                // 1、如果输入字符非法，则改为当前值
                float tInputValue = 0.0f;
                // The check below is strict: the value must lie strictly between the current min
                // and max, so typing an end value exactly is rejected like an out-of-range one.
                if (float.TryParse(m_refCurrColorNodeValueTextBoxX.Text, out tInputValue))
                {
                    if (m_refCurrentColorBarData != null)
                    {
                        // 判断当前值是否超出范围，如果没有超出则改为相应值；否则保持不变
                        if (m_refParameter == null) return;
                        if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
                        GW_ColorBar_Parameter_EventArgs tParameter =
                            m_refParameter as GW_ColorBar_Parameter_EventArgs;

                        // With a current range of 0..200, typing 50 stores 0.25 as the node's
                        // normalized value.
                        if (tInputValue > tParameter.m_fCurMinValue && tInputValue < tParameter.m_fCurMaxValue)
                        {
                            // 没有超出范围
                            GW_LinearTransform tLinearTransform = new GW_LinearTransform();
                            tLinearTransform.setCoord(
                                tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue,
                                0.0f, 1.0f);

                            float tValue = 0.0f;
                            tLinearTransform.transSourceToDest(
                                tInputValue, ref tValue);
                            // The clamp keeps the normalized value within 0..1 even if float
                            // rounding in the transform lands just outside.
                            if (tValue < 0.0f) tValue = 0.0f;
                            if (tValue > 1.0f) tValue = 1.0f;

                            // Writes into the node object shared with the panels, so the repaint
                            // calls below show the move without copying data back.
                            m_refCurrentColorBarData.m_fValue = tValue;

                            refreshColorBar();
                            refreshColorNode();
                            applyParameter();
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("超出色标最大最小值范围！");
                            GW_LinearTransform tLinearTransform = new GW_LinearTransform();
                            tLinearTransform.setCoord(
                                tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue,
                                0.0f, 1.0f);

                            float tValue = 0.0f;
                            tLinearTransform.transDestToSource(
                                m_refCurrentColorBarData.m_fValue, out tValue);

                            setCurrentValueToUI(tValue);
                        }
                    }
                }
            }
        }

        #region 颜色节点板的响应函数
        private void m_refColorNodePanel_ColorNodeAdded(object sender, EventArgs e)
        {
            // 不处理，因为在颜色节点板中已经添加了节点
        }

        /// <summary>
        /// The node panel has already changed its data, so this form only repaints the bar and
        /// applies.
        /// </summary>
        private void m_refColorNodePanel_ColorNodeRemoved(object sender, EventArgs e)
        {
            refreshColorBar();
            applyParameter();
        }

        /// <summary>
        /// Fired while a node is being dragged; the value box follows the node, and the explicit
        /// Refresh makes it repaint during the drag.
        /// </summary>
        private void m_refColorNodePanel_ColorNodeChanging(object sender, EventArgs e)
        {
            if (m_refCurrentColorBarData != null)
            {
                if (m_refParameter == null) return;
                if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
                GW_ColorBar_Parameter_EventArgs tParameter =
                    m_refParameter as GW_ColorBar_Parameter_EventArgs;

                GW_LinearTransform tLinearTransform = new GW_LinearTransform();
                tLinearTransform.setCoord(
                    tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue,
                    0.0f, 1.0f);

                float tValue = 0.0f;
                tLinearTransform.transDestToSource(
                    m_refCurrentColorBarData.m_fValue, out tValue);

                setCurrentValueToUI(tValue);
            }

            refreshColorBar();
            applyParameter();
            // Forces an immediate repaint of the value box rather than waiting for the message
            // loop.
            m_refCurrColorNodeValueTextBoxX.Refresh();
        }

        /// <summary>
        /// Same steps as the Changing handler, run once more when the node change completes.
        /// </summary>
        private void m_refColorNodePanel_ColorNodeChanged(object sender, EventArgs e)
        {
            if (m_refCurrentColorBarData != null)
            {
                if (m_refParameter == null) return;
                if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
                GW_ColorBar_Parameter_EventArgs tParameter =
                    m_refParameter as GW_ColorBar_Parameter_EventArgs;

                GW_LinearTransform tLinearTransform = new GW_LinearTransform();
                tLinearTransform.setCoord(
                    tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue,
                    0.0f, 1.0f);

                float tValue = 0.0f;
                tLinearTransform.transDestToSource(
                    m_refCurrentColorBarData.m_fValue, out tValue);

                setCurrentValueToUI(tValue);
            }

            refreshColorBar();
            applyParameter();
            m_refCurrColorNodeValueTextBoxX.Refresh();
        }

        /// <summary>
        /// Loads the selected node into the editing widgets. Node edits in the other handlers are
        /// skipped until this has run at least once.
        /// </summary>
        private void m_refColorNodePanel_ColorNodeSelected(object sender, EventArgs e)
        {
            if (e is GW_ColorNode_EventArgs)
            {
                GW_ColorNode_EventArgs tColorNodeEventArgs =
                    e as GW_ColorNode_EventArgs;

                // Stored even when null; a null selection leaves the widgets unchanged and makes
                // later node edits no-ops.
                m_refCurrentColorBarData =
                    tColorNodeEventArgs.m_refColorBarData;

                if (m_refCurrentColorBarData != null)
                {
                    // 更改颜色选择界面
                    if (m_refParameter == null) return;
                    if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
                    GW_ColorBar_Parameter_EventArgs tParameter =
                        m_refParameter as GW_ColorBar_Parameter_EventArgs;

                    // Built from RGB only, so the picker is opaque; alpha is shown separately on
                    // the transparency controls.
                    Color topColor = Color.FromArgb(
                        m_refCurrentColorBarData.m_nR,
                        m_refCurrentColorBarData.m_nG,
                        m_refCurrentColorBarData.m_nB);
                    // Detached so that showing the node's color does not write it back to the node
                    // and call applyParameter.
                    m_refTopColorPickerButton.SelectedColorChanged -=
                        new System.EventHandler(this.m_refTopColorPickerButton_SelectedColorChanged);
                    m_refTopColorPickerButton.SelectedColor = topColor;
                    m_refTopColorPickerButton.SelectedColorChanged +=
                        new System.EventHandler(this.m_refTopColorPickerButton_SelectedColorChanged);

                    Color bottomColor = Color.FromArgb(
                        m_refCurrentColorBarData.m_nRBottom,
                        m_refCurrentColorBarData.m_nGBottom,
                        m_refCurrentColorBarData.m_nBBottom);
                    m_refBottomColorPickerButton.SelectedColorChanged -=
                        new System.EventHandler(this.m_refBottomColorPickerButton_SelectedColorChanged);
                    m_refBottomColorPickerButton.SelectedColor = bottomColor;
                    m_refBottomColorPickerButton.SelectedColorChanged +=
                        new System.EventHandler(this.m_refBottomColorPickerButton_SelectedColorChanged);

                    // 判断是否双色
                    if (m_refCurrentColorBarData.m_nID == 0 ||//第一个和最后一个色值节点必须时单色
                        m_refCurrentColorBarData.m_nID == tParameter.m_refColorBar.getColorBarLength() - 1)
                    {
                        // The node with ID 0 and the one at the last index are forced to one color
                        // and cannot have their value typed. Setting Checked here runs the
                        // double-color handler, which writes false into the node's m_bDoubleColor.
                        m_refDoubleColorCheckBoxX.Checked = false;
                        m_refDoubleColorCheckBoxX.Enabled = false;

                        // 首尾节点不可设置色值对应的值
                        m_refCurrColorNodeValueTextBoxX.Enabled = false;
                    }
                    else
                    {
                        m_refDoubleColorCheckBoxX.Enabled = true;
                        m_refDoubleColorCheckBoxX.Checked = m_refCurrentColorBarData.m_bDoubleColor;

                        // 中间节点可以设置色值对应的值
                        m_refCurrColorNodeValueTextBoxX.Enabled = true;
                    }


                    // Bottom color and alpha controls are enabled only when the double-color box
                    // ends up checked.
                    m_refBottomColorPickerButton.Enabled = m_refDoubleColorCheckBoxX.Checked;
                    m_refBottomTransSlider.Enabled = m_refDoubleColorCheckBoxX.Checked;
                    m_refBottomTransNumericUpDown.Enabled = m_refDoubleColorCheckBoxX.Checked;

                    // 设置透明度滑条 
                    m_refTopTransSlider.ValueChanged -=
                        new System.EventHandler(this.m_refTopTransSlider_ValueChanged);
                    m_refTopTransSlider.Value = m_refCurrentColorBarData.m_nAlpha;
                    m_refTopTransSlider.ValueChanged +=
                        new System.EventHandler(this.m_refTopTransSlider_ValueChanged);
                    // Unlike the slider, the numeric box keeps its handler attached; when the
                    // value differs, its ValueChanged writes the same alpha back to the node and
                    // calls applyParameter.
                    m_refTopTransNumericUpDown.Value = m_refCurrentColorBarData.m_nAlpha;

                    // 设置透明度滑条 
                    m_refBottomTransSlider.ValueChanged -=
                        new System.EventHandler(this.m_refBottomTransSlider_ValueChanged);
                    m_refBottomTransSlider.Value = m_refCurrentColorBarData.m_nAlphaBottom;
                    m_refBottomTransSlider.ValueChanged +=
                        new System.EventHandler(this.m_refBottomTransSlider_ValueChanged);
                    // Same pattern for the bottom alpha: the slider is set silently, while the
                    // numeric box handler still runs if the value changes.
                    m_refBottomTransNumericUpDown.Value = m_refCurrentColorBarData.m_nAlphaBottom;

                    // 更新色值
                    GW_LinearTransform tLinearTransform = new GW_LinearTransform();
                    tLinearTransform.setCoord(
                        tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue,
                        0.0f, 1.0f);

                    float tValue = 0.0f;
                    tLinearTransform.transDestToSource(
                        m_refCurrentColorBarData.m_fValue, out tValue);

                    setCurrentValueToUI(tValue);
                }
            }
        }
        #endregion

        #region 颜色条透明度改变时应用参数
        /// <summary>
        /// The bar panel edits its own transparency data, so this form only applies it.
        /// </summary>
        private void m_refColorBarPanel_TransparentChanged(object sender, EventArgs e)
        {
            applyParameter();
        }
        #endregion

        #region 双色改变
        /// <summary>
        /// Runs both on user clicks and when node selection sets Checked; in both cases the node's
        /// flag is overwritten with the box state.
        /// </summary>
        private void m_refDoubleColorCheckBoxX_CheckedChanged(object sender, EventArgs e)
        {
            m_refBottomColorPickerButton.Enabled = m_refDoubleColorCheckBoxX.Checked;
            m_refBottomTransSlider.Enabled = m_refDoubleColorCheckBoxX.Checked;
            m_refBottomTransNumericUpDown.Enabled = m_refDoubleColorCheckBoxX.Checked;

            if (m_refCurrentColorBarData != null)
            {
                m_refCurrentColorBarData.m_bDoubleColor = m_refDoubleColorCheckBoxX.Checked;
                refreshColorBar();
                refreshColorNode();
                applyParameter();
            }
        }
        #endregion

        #region 颜色按钮颜色改变,改变颜色条为对应颜色
        /// <summary>
        /// Copies only R, G and B from the picker; the node's alpha stays controlled by the top
        /// transparency slider.
        /// </summary>
        private void m_refTopColorPickerButton_SelectedColorChanged(object sender, EventArgs e)
        {
            if (m_refCurrentColorBarData != null)
            {
                Color tColor = m_refTopColorPickerButton.SelectedColor;
                m_refCurrentColorBarData.m_nR = tColor.R;
                m_refCurrentColorBarData.m_nG = tColor.G;
                m_refCurrentColorBarData.m_nB = tColor.B;

                refreshColorBar();
                refreshColorNode();
                applyParameter();
            }
        }

        /// <summary>
        /// Writes the second color of a double-color node; the picker is only enabled while the
        /// double-color box is checked.
        /// </summary>
        private void m_refBottomColorPickerButton_SelectedColorChanged(object sender, EventArgs e)
        {
            if (m_refCurrentColorBarData != null)
            {
                Color tColor = m_refBottomColorPickerButton.SelectedColor;
                m_refCurrentColorBarData.m_nRBottom = tColor.R;
                m_refCurrentColorBarData.m_nGBottom = tColor.G;
                m_refCurrentColorBarData.m_nBBottom = tColor.B;

                refreshColorBar();
                refreshColorNode();
                applyParameter();
            }
        }
        #endregion

        #region 刷新色标条
        /// <summary>
        /// The scale panel draws through the shared m_refLinearTransform, so it must be refreshed
        /// after that transform changes.
        /// </summary>
        protected void refreshColorScale()
        {
            m_refColorScalePanel.Refresh();
        }

        /// <summary>
        /// Redraws the preview icon of the selected combo item from the edited bar, so the list
        /// shows unsaved edits. If there is no parameter or bar, it returns before the bar panel is
        /// refreshed.
        /// </summary>
        protected void refreshColorBar()
        {
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;
            if (tParameter.m_refColorBar == null) return;

            // 重绘来刷新ComboBox
            DevComponents.Editors.ComboItem tItem =
                (DevComponents.Editors.ComboItem)m_refDefaultColorBarListComboBox.SelectedItem;

            // SelectedItem is null when the combo box has no selection, e.g. after
            // setCurrentColorBar set a name that matches no item.
            if (tItem != null)
            {
                tItem.Image = tParameter.m_refColorBar.drawIcon(
                    m_nColorBarItemWidth,
                    m_nColorBarItemHeight,
                    m_enumColorBarItemOri);
                m_refDefaultColorBarListComboBox.Refresh();
            }

            // 刷新下界
            m_refColorBarPanel.Refresh();
        }

        protected void refreshColorNode()
        {
            m_refColorNodePanel.Refresh();
        }

        /// <summary>
        /// Repaints scale, bar and nodes in that order; callers update the scale transform first.
        /// </summary>
        protected void refreshColorForm()
        {
            refreshColorScale();
            refreshColorBar();
            refreshColorNode();
        }
        #endregion

        #region 色表相关操作
        // 设置当前颜色条   设置的时候，如果不同时设置sel中的当前控制点，
        // 如果sel是0--n，则可能出现越界错误。
        // 工程内部设置当前色表对象，不会刷新色表控件，因为色表控件还是原来的指针，导致内容不改变
        // 色表编辑界面界面设置当前色表对象，会导致参数对象改变，从而导致参数对象只有参数改变的时候才会调用函数
        // 将其保存在document中
        private void setCurrentColorBar(GW_ColorBar refColorBar)
        {
            // 更新当前的色表并刷新界面
            if (refColorBar == null) return;
            // A null bar returns before anything changes, leaving the previous bar in the
            // parameter and panels.
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;

            // From here on every handler edits this object through tParameter.m_refColorBar.
            tParameter.m_refColorBar = refColorBar;

            // 设置Combox的文本
            m_refDefaultColorBarListComboBox.SelectedIndexChanged -=
                new System.EventHandler(this.m_refDefaultColorBarListComboBox_SelectedIndexChanged);
            // Setting Text with the handler detached selects the matching name without rerunning
            // SelectedIndexChanged, which would copy the bar and call back into this method.
            m_refDefaultColorBarListComboBox.Text = refColorBar.name();
            m_refDefaultColorBarListComboBox.SelectedIndexChanged +=
                new System.EventHandler(this.m_refDefaultColorBarListComboBox_SelectedIndexChanged);

            // 调整界面上当前控件中可以调整的参数及刷新界面
            initColorBar();
            refreshColorForm();
        }

        // 初始化当前色表控件参数，并刷新控件和相关面板
        private void initColorBar()
        {
            // Pushes the current text-box range and the bar's type into the widgets, and hands the
            // bar to both panels. It is called from setCurrentColorBar and setCurMinMaxValue, so
            // it must tolerate text boxes that hold stale or empty text.
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;

            if (tParameter.m_refColorBar != null)
            {
                // 1、检查色表范围
                // 1.1、根据TextBox来获得色表范围值
                float minValue = 0, maxValue = 1;
                // Unlike getParameterFromUI, bad text falls back silently to 0 and 1, and equal
                // ends are not widened.
                bool bMinValueIsValid = float.TryParse(m_refMinTextBox.Text, out minValue);
                bool bMaxValueIsValid = float.TryParse(m_refMaxTextBox.Text, out maxValue);

                if (!(bMinValueIsValid))
                {
                    minValue = 0.0f;
                }
                if (!(bMaxValueIsValid))
                {
                    maxValue = 1.0f;
                }

                // 1.2、检查最大最小值是否合法，并交互它们
                if (minValue > maxValue)
                {
                    // Reversed ends are swapped before being stored on the bar.
                    float tValue = minValue;
                    minValue = maxValue;
                    maxValue = tValue;
                }

                // 1.5、设置色表范围参数
                tParameter.m_refColorBar.MinValue = minValue;
                // Only the bar's MinValue and MaxValue are set; m_fCurMinValue and m_fCurMaxValue
                // stay as they were, and the slider below uses those.
                tParameter.m_refColorBar.MaxValue = maxValue;

                // 2、重置色表类型
                if (tParameter.m_refColorBar.ColorBarType ==
                    GW_ColorBar.ColorBar_Type.enumColorBarContinuous)
                {
                    // Setting a radio option runs its CheckedChanged handler when the state
                    // changes, which sets the type again, repaints and calls applyParameter.
                    m_refContinuousCheckBoxX.Checked = true;
                }
                else if (tParameter.m_refColorBar.ColorBarType ==
                    GW_ColorBar.ColorBar_Type.enumColorBarDiscrete)
                {
                    m_refDiscreteCheckBoxX.Checked = true;
                }
                else
                {
                    m_refContinuousCheckBoxX.Checked = true;
                }

                // 3、重置标尺
                updateColorBarScaleTransform();

                // 4、设置两个面板的色表    因为色表的地址已经发生了改变，
                m_refColorBarPanel.setColorBar(ref tParameter.m_refColorBar);
                // Both panels receive the bar by reference, so they draw whichever bar object the
                // parameter now holds.
                m_refColorNodePanel.setColorBar(ref tParameter.m_refColorBar);

                // 5、重置滑块值
                // 先根据坐标关系计算滑块值
                float tRangeLeftVal = 0, tRangeRightVal = 0;
                m_refRangeLinearTrans.transSourceToDest(tParameter.m_fCurMinValue, ref tRangeLeftVal);
                m_refRangeLinearTrans.transSourceToDest(tParameter.m_fCurMaxValue, ref tRangeRightVal);
                // Here the ends are truncated toward zero by the int cast, e.g. -3765.5 becomes
                // -3765, while the other paths floor the left end and ceil the right end.
                DevComponents.DotNetBar.RangeValue tRangeVal =
                    new DevComponents.DotNetBar.RangeValue(
                    (int)tRangeLeftVal,
                    (int)tRangeRightVal);

                // 设置滑块值
                m_refColorBarRangeSlider.ValueChanged -= new System.EventHandler(this.m_refColorBarRangeSlider_ValueChanged);
                m_refColorBarRangeSlider.Value = tRangeVal;
                m_refColorBarRangeSlider.ValueChanged += new System.EventHandler(this.m_refColorBarRangeSlider_ValueChanged);
            }
        }
        #endregion

        #region 在色表列表头进行选择的时候，当前颜色条改变
        // 当前控制点不更改
        private void m_refDefaultColorBarListComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is checked against the manager's list, whose order matches the combo items
            // added in the constructor and the save handler.
            if (m_refDefaultColorBarListComboBox.SelectedIndex >= 0 &&
                m_refDefaultColorBarListComboBox.SelectedIndex < GW_ColorBarManager.instance().getColorBarList().Count)
            {
                // Looked up by the displayed name; if two bars shared a name, the one
                // getColorBarByName returns is used.
                GW_ColorBar tColorBar = GW_ColorBarManager.instance().getColorBarByName(m_refDefaultColorBarListComboBox.Text);
                if (tColorBar != null)
                {
                    // The editor works on the object returned by copy() instead of the manager's
                    // entry, and only the save button writes back to the manager.
                    tColorBar = tColorBar.copy();

                    // 1、重置色表类型
                    if (m_refContinuousCheckBoxX.Checked)
                    {
                        tColorBar.ColorBarType =
                        GW_ColorBar.ColorBar_Type.enumColorBarContinuous;
                    }
                    else if (m_refDiscreteCheckBoxX.Checked)
                    {
                        tColorBar.ColorBarType =
                            GW_ColorBar.ColorBar_Type.enumColorBarDiscrete;
                    }
                    else
                    {
                        tColorBar.ColorBarType =
                            GW_ColorBar.ColorBar_Type.enumColorBarContinuous;
                    }

                    // 设置当前色表信息到选择界面上
                    setCurrentColorBar(tColorBar);
                    // The type chosen on the radio options is kept across a preset switch, set on
                    // the new bar before it is loaded.
                    applyParameter();

                    // 刷新界面                  
                    refreshColorForm();
                }
            }
        }
        #endregion

        /// <summary>
        /// The scale's pixel mapping depends on panel height, so it is rebuilt on every resize.
        /// </summary>
        private void GW_ColorBarEditForm_SizeChanged(object sender, EventArgs e)
        {
            updateColorBarScaleTransform();
        }

        /// <summary>
        /// Maps current min to the bottom pixel row inset by the node size, and current max to the
        /// node size from the top. For example, a height of 418 puts min at row 407 and max at row
        /// 10, so larger values are drawn higher.
        /// </summary>
        private void updateColorBarScaleTransform()
        {
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;
            if (tParameter.m_refColorBar != null)
            {
                m_refLinearTransform.setCoord(
                    tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue,
                    m_refColorScalePanel.Height - 1 - m_nColorNodeSize, m_nColorNodeSize);
            }
        }

        /// <summary>
        /// Puts the original range back on the bar and in the min/max boxes, then reinitializes and
        /// repaints.
        /// </summary>
        private void m_refRecoverDefaultValueRangeButton_Click(object sender, EventArgs e)
        {
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;
            if (tParameter.m_refColorBar != null)
            {
                tParameter.m_refColorBar.MinValue = tParameter.m_fOriMinValue;
                tParameter.m_refColorBar.MaxValue = tParameter.m_fOriMaxValue;
                // initColorBar, called inside setCurMinMaxValue, reads the text boxes just written
                // here.
                setCurMinMaxValue(tParameter.m_fOriMinValue, tParameter.m_fOriMaxValue);

                updateColorBarScaleTransform();

                applyParameter();
                refreshColorForm();
            }
        }

        private void m_refMinTextBox_TextChanged(object sender, EventArgs e)
        {
        }

        private void m_refMaxTextBox_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Applies a typed minimum on Enter only. It must parse and be strictly below the current
        /// maximum; for example, with max 100, entering 120 is rejected.
        /// </summary>
        private void m_refMinTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (m_refParameter == null) return;
                if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
                GW_ColorBar_Parameter_EventArgs tParameter =
                    m_refParameter as GW_ColorBar_Parameter_EventArgs;
                float tValue = 0.0f;
                bool bTrans = float.TryParse(m_refMinTextBox.Text, out tValue);
                // 最小值须小于当前最大值，否则按非法输入处理
                if (bTrans && tValue < tParameter.m_fCurMaxValue)
                {
                    // If the bar is null, the valid input is accepted silently without any change.
                    if (tParameter.m_refColorBar != null)
                    {
                        tParameter.m_refColorBar.MinValue = tValue;
                        tParameter.m_fCurMinValue = tValue;

                        // 1、更改滑块
                        // 先根据坐标关系计算滑块值
                        float tRangeLeftVal = 0, tRangeRightVal = 0;
                        m_refRangeLinearTrans.transSourceToDest(tParameter.m_fCurMinValue, ref tRangeLeftVal);
                        m_refRangeLinearTrans.transSourceToDest(tParameter.m_fCurMaxValue, ref tRangeRightVal);

                        // Rounded outward so that the slider span covers the typed range.
                        DevComponents.DotNetBar.RangeValue tRangeVal =
                            new DevComponents.DotNetBar.RangeValue(
                                (int)(System.Math.Floor(tRangeLeftVal)),
                                (int)(System.Math.Ceiling(tRangeRightVal)));

                        // 设置滑块值
                        m_refColorBarRangeSlider.ValueChanged -= new System.EventHandler(this.m_refColorBarRangeSlider_ValueChanged);
                        m_refColorBarRangeSlider.Value = tRangeVal;
                        m_refColorBarRangeSlider.ValueChanged += new System.EventHandler(this.m_refColorBarRangeSlider_ValueChanged);

                        updateColorBarScaleTransform();

                        applyParameter();
                        refreshColorForm();

                        // 刷新界面
                        m_refColorBarRangeSlider.Refresh();


                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("输入数据非法！");

                    // Rejected input is replaced with the last accepted minimum in plain ToString
                    // form, not the F/E formatting used elsewhere.
                    m_refMinTextBox.Text = tParameter.m_fCurMinValue.ToString();
                }
            }
        }

        /// <summary>
        /// Mirror of the minimum handler: the value must be strictly above the current minimum, and
        /// only the maximum end changes.
        /// </summary>
        private void m_refMaxTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (m_refParameter == null) return;
                if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
                GW_ColorBar_Parameter_EventArgs tParameter =
                    m_refParameter as GW_ColorBar_Parameter_EventArgs;
                float tValue = 0.0f;
                bool bTrans = float.TryParse(m_refMaxTextBox.Text, out tValue);
                // 最大值须大于当前最小值，否则按非法输入处理
                if (bTrans && tValue > tParameter.m_fCurMinValue)
                {
                    if (tParameter.m_refColorBar != null)
                    {
                        // Both the bar and the parameter's current maximum are set, keeping them
                        // in step for the transforms built from m_fCurMaxValue.
                        tParameter.m_refColorBar.MaxValue = tValue;
                        tParameter.m_fCurMaxValue = tValue;

                        // 1、更改滑块
                        // 先根据坐标关系计算滑块值
                        float tRangeLeftVal = 0, tRangeRightVal = 0;
                        m_refRangeLinearTrans.transSourceToDest(tParameter.m_fCurMinValue, ref tRangeLeftVal);
                        m_refRangeLinearTrans.transSourceToDest(tParameter.m_fCurMaxValue, ref tRangeRightVal);

                        DevComponents.DotNetBar.RangeValue tRangeVal =
                            new DevComponents.DotNetBar.RangeValue(
                                (int)(System.Math.Floor(tRangeLeftVal)),
                                (int)(System.Math.Ceiling(tRangeRightVal)));

                        // 设置滑块值
                        m_refColorBarRangeSlider.ValueChanged -= new System.EventHandler(this.m_refColorBarRangeSlider_ValueChanged);
                        m_refColorBarRangeSlider.Value = tRangeVal;
                        m_refColorBarRangeSlider.ValueChanged += new System.EventHandler(this.m_refColorBarRangeSlider_ValueChanged);

                        updateColorBarScaleTransform();

                        applyParameter();
                        refreshColorForm();

                        // 刷新界面
                        m_refColorBarRangeSlider.Refresh();
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("输入数据非法！");

                    // Restores the last accepted maximum, unformatted.
                    m_refMaxTextBox.Text = tParameter.m_fCurMaxValue.ToString();
                }
            }
        }

        /// <summary>
        /// Converts the dragged integer ends back to real values. For example, with original 0..100
        /// (slider source -50..150), position -4000 gives 10 and 5000 gives 100.
        /// </summary>
        private void m_refColorBarRangeSlider_ValueChanged(object sender, EventArgs e)
        {
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;

            // 1、更新文本框
            // 根据坐标关系计算实际色表值
            DevComponents.DotNetBar.RangeValue tRangeVal =
                m_refColorBarRangeSlider.Value;
            float tRangeLeftVal = 0, tRangeRightVal = 0;
            // The converted ends keep any float remainder from the integer step; one step equals a
            // hundredth of the original span.
            m_refRangeLinearTrans.transDestToSource(tRangeVal.Min, out tRangeLeftVal);
            m_refRangeLinearTrans.transDestToSource(tRangeVal.Max, out tRangeRightVal);
            // Written to both the bar and the parameter so that the scale transform and later
            // slider placements agree.
            tParameter.m_refColorBar.MinValue = tRangeLeftVal;
            tParameter.m_refColorBar.MaxValue = tRangeRightVal;
            tParameter.m_fCurMinValue = tRangeLeftVal;
            tParameter.m_fCurMaxValue = tRangeRightVal;

            // Rewriting the text boxes does not raise slider events, because the min/max
            // TextChanged handlers do nothing.
            setMinMaxValueToUI(tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue);

            // 2、修改色表范围后(改变坐标变换参数)重置标尺和色表条
            updateColorBarScaleTransform();

            // 3、重绘
            applyParameter();
            refreshColorForm();

            // 4、刷新界面
            m_refMinTextBox.Refresh();
            m_refMaxTextBox.Refresh();
            m_refColorBarRangeSlider.Refresh();
        }

        #region 对当前节点透明显示
        /// <summary>
        /// Sets the selected node's top alpha, 0 to 255, and mirrors it into the numeric box with
        /// that box's handler detached, so the change is applied once.
        /// </summary>
        private void m_refTopTransSlider_ValueChanged(object sender, EventArgs e)
        {
            // 设置当前点的透明度
            if (m_refCurrentColorBarData != null)
            {
                m_refCurrentColorBarData.m_nAlpha = m_refTopTransSlider.Value;
                // Without detaching, the numeric box's ValueChanged would write the same alpha
                // again and call applyParameter a second time.
                m_refTopTransNumericUpDown.ValueChanged -=
                    new System.EventHandler(this.m_refTopTransNumericUpDown_ValueChanged);
                m_refTopTransNumericUpDown.Value = m_refTopTransSlider.Value;
                m_refTopTransNumericUpDown.ValueChanged +=
                    new System.EventHandler(this.m_refTopTransNumericUpDown_ValueChanged);

                refreshColorBar();
                applyParameter();
            }

            // 刷新界面
            m_refTopTransSlider.Refresh();
            m_refTopTransNumericUpDown.Refresh();
        }

        /// <summary>
        /// Counterpart of the slider handler: the numeric box drives the alpha and updates the
        /// slider silently.
        /// </summary>
        private void m_refTopTransNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // 设置当前点的透明度
            if (m_refCurrentColorBarData != null)
            {
                m_refCurrentColorBarData.m_nAlpha = (int)m_refTopTransNumericUpDown.Value;
                m_refTopTransSlider.ValueChanged -=
                    new System.EventHandler(this.m_refTopTransSlider_ValueChanged);
                m_refTopTransSlider.Value = (int)m_refTopTransNumericUpDown.Value;
                m_refTopTransSlider.ValueChanged +=
                    new System.EventHandler(this.m_refTopTransSlider_ValueChanged);

                refreshColorBar();
                applyParameter();
            }

            // 刷新界面
            m_refTopTransSlider.Refresh();
            m_refTopTransNumericUpDown.Refresh();
        }

        /// <summary>
        /// Bottom alpha only affects double-color nodes; the control is disabled otherwise, but the
        /// value is still stored if set.
        /// </summary>
        private void m_refBottomTransSlider_ValueChanged(object sender, EventArgs e)
        {
            // 设置当前点的透明度
            if (m_refCurrentColorBarData != null)
            {
                m_refCurrentColorBarData.m_nAlphaBottom = m_refBottomTransSlider.Value;
                m_refBottomTransNumericUpDown.ValueChanged -=
                    new System.EventHandler(this.m_refBottomTransNumericUpDown_ValueChanged);
                m_refBottomTransNumericUpDown.Value = m_refBottomTransSlider.Value;
                m_refBottomTransNumericUpDown.ValueChanged +=
                    new System.EventHandler(this.m_refBottomTransNumericUpDown_ValueChanged);

                refreshColorBar();
                applyParameter();
            }

            // 刷新界面
            m_refBottomTransSlider.Refresh();
            m_refBottomTransNumericUpDown.Refresh();
        }

        /// <summary>
        /// Keeps the bottom slider and numeric box in step, with the partner's handler detached.
        /// </summary>
        private void m_refBottomTransNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // 设置当前点的透明度
            if (m_refCurrentColorBarData != null)
            {
                m_refCurrentColorBarData.m_nAlphaBottom = (int)m_refBottomTransNumericUpDown.Value;
                m_refBottomTransSlider.ValueChanged -=
                    new System.EventHandler(this.m_refBottomTransSlider_ValueChanged);
                m_refBottomTransSlider.Value = (int)m_refBottomTransNumericUpDown.Value;
                m_refBottomTransSlider.ValueChanged +=
                    new System.EventHandler(this.m_refBottomTransSlider_ValueChanged);

                refreshColorBar();
                applyParameter();
            }

            // 刷新界面
            m_refBottomTransSlider.Refresh();
            m_refBottomTransNumericUpDown.Refresh();
        }
        #endregion

        #region 对特定范围透明度处理
        /// <summary>
        /// Applies one alpha to the value span typed in the start/end boxes through the bar panel.
        /// The numeric box is synced first, so it follows the slider even when those boxes do not
        /// parse.
        /// </summary>
        private void m_refTransSlider_ValueChanged(object sender, EventArgs e)
        {
            // 从控件获得透明度值及起始终止值
            m_refTransNumericUpDown.ValueChanged -=
                new System.EventHandler(this.m_refTransNumericUpDown_ValueChanged);
            m_refTransNumericUpDown.Value = m_refTransSlider.Value;
            m_refTransNumericUpDown.ValueChanged +=
                new System.EventHandler(this.m_refTransNumericUpDown_ValueChanged);

            float tStartValue = 0.0f;
            float tEndValue = 0.0f;
            // If either start or end text fails to parse, nothing is applied and only the paired
            // controls are synced.
            if (float.TryParse(m_refStartValueTextBoxX.Text, out tStartValue) &&
                float.TryParse(m_refEndValueTextBoxX.Text, out tEndValue))
            {
                int tTransValue = m_refTransSlider.Value;

                // 设置颜色条的透明度
                m_refColorBarPanel.setTransparentPara(
                    tStartValue, tEndValue, tTransValue);

                refreshColorBar();
                applyParameter();
            }

            // 刷新界面
            m_refTransSlider.Refresh();
            m_refTransNumericUpDown.Refresh();
        }

        /// <summary>
        /// Same as the slider handler, driven from the numeric box instead.
        /// </summary>
        private void m_refTransNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // 从控件获得透明度值及起始终止值
            m_refTransSlider.ValueChanged -=
                new System.EventHandler(this.m_refTransSlider_ValueChanged);
            m_refTransSlider.Value = (int)m_refTransNumericUpDown.Value;
            m_refTransSlider.ValueChanged +=
                new System.EventHandler(this.m_refTransSlider_ValueChanged);

            float tStartValue = 0.0f;
            float tEndValue = 0.0f;
            if (float.TryParse(m_refStartValueTextBoxX.Text, out tStartValue) &&
                float.TryParse(m_refEndValueTextBoxX.Text, out tEndValue))
            {
                int tTransValue = m_refTransSlider.Value;

                // 设置颜色条的透明度
                m_refColorBarPanel.setTransparentPara(
                    tStartValue, tEndValue, tTransValue);

                refreshColorBar();
                applyParameter();
            }

            // 刷新界面
            m_refTransSlider.Refresh();
            m_refTransNumericUpDown.Refresh();
        }
        #endregion

        #region 重置色表透明度
        /// <summary>
        /// Resets the transparency span to the full current range at alpha 255. Setting the slider
        /// Value runs its handler with the handler attached, so that span may already be applied
        /// once before the explicit call below.
        /// </summary>
        private void m_refResetTransButton_Click(object sender, EventArgs e)
        {
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;

            m_refStartValueTextBoxX.Text = tParameter.m_fCurMinValue.ToString();
            m_refEndValueTextBoxX.Text = tParameter.m_fCurMaxValue.ToString();
            // The numeric box is set after the slider; if the slider handler already moved it to
            // 255, this raises no further event.
            m_refTransSlider.Value = 255;
            m_refTransNumericUpDown.Value = 255;
            m_refColorBarPanel.setTransparentPara(
                    tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue, 255);

            // Clears the bar's flag after the panel call, so the flag reads false even though
            // setTransparentPara was just called.
            tParameter.m_refColorBar.TransparentSetted = false;

            refreshColorBar();
            applyParameter();
        }
        #endregion

        #region 连续色表和离散色表切换
        /// <summary>
        /// Both radio options raise CheckedChanged when the selection moves, so each handler acts
        /// only for the option becoming checked, and the type is set once.
        /// </summary>
        private void m_refContinuousCheckBoxX_CheckedChanged(object sender, EventArgs e)
        {
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;

            // Dereferences the bar without a null check, relying on a bar having been loaded
            // first.
            if (m_refContinuousCheckBoxX.Checked)
            {
                tParameter.m_refColorBar.ColorBarType =
                    GW_ColorBar.ColorBar_Type.enumColorBarContinuous;

                refreshColorBar();
                applyParameter();
            }
        }

        /// <summary>
        /// Counterpart for the discrete option; the unchecked event of the other option does
        /// nothing.
        /// </summary>
        private void m_refDiscreteCheckBoxX_CheckedChanged(object sender, EventArgs e)
        {
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;

            if (m_refDiscreteCheckBoxX.Checked)
            {
                tParameter.m_refColorBar.ColorBarType =
                    GW_ColorBar.ColorBar_Type.enumColorBarDiscrete;

                refreshColorBar();
                applyParameter();
            }
        }
        #endregion

        #region 反转色表
        /// <summary>
        /// Reverses the bar in place with inverse(), then refreshes the value box and repaints
        /// every panel before applying.
        /// </summary>
        private void m_refInverseButtonX_Click(object sender, EventArgs e)
        {
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;

            tParameter.m_refColorBar.inverse();

            // The selected node's normalized value is read again after inverse() and shown as a
            // real value over the current range.
            if (m_refCurrentColorBarData != null)
            {
                GW_LinearTransform tLinearTransform = new GW_LinearTransform();
                tLinearTransform.setCoord(
                    tParameter.m_fCurMinValue, tParameter.m_fCurMaxValue,
                    0.0f, 1.0f);

                float tValue = 0.0f;
                tLinearTransform.transDestToSource(
                    m_refCurrentColorBarData.m_fValue, out tValue);

                setCurrentValueToUI(tValue);
            }

            refreshColorForm();
            applyParameter();
        }
        #endregion

        #region 保存和删除色表，对数据色表无效
        /// <summary>
        /// Saves the edited bar through the manager. An unchanged name replaces the stored entry
        /// after confirmation; a new name adds a clone under a fresh ID, owned by the user.
        /// </summary>
        private void m_refSaveToolStripButton_Click(object sender, EventArgs e)
        {
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;
            if (tParameter.m_refColorBar != null)
            {
                GW_InputTextForm tInputTextForm = new GW_InputTextForm();
                tInputTextForm.setText(tParameter.m_refColorBar.name());
                if (tInputTextForm.ShowDialog() == DialogResult.OK)
                {
                    string tName = tInputTextForm.getText();
                    // Only a name equal to the current bar's own name counts as a duplicate; a
                    // name matching another saved bar takes the clone path below.
                    if (tName == tParameter.m_refColorBar.name())
                    {

                        if (System.Windows.Forms.MessageBox.Show(
                            "已经存在相同名称的色标，是否覆盖？",
                            "提示",
                            MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // 替换，不修改色表ID
                            GW_ColorBarManager.instance().replaceColorBarInDefaultFile(
                                tParameter.m_refColorBar);
                        }
                    }
                    else
                    {
                        // The clone gets a new ID from the manager and the typed name, so the
                        // edited bar keeps its own identity.
                        GW_ColorBar tNewColorBar = tParameter.m_refColorBar.clone(
                            GW_ColorBarManager.instance().newColorBarID(), tName);
                        tNewColorBar.ColorBarOwner =
                            GW_ColorBar.ColorBar_Owner.enumUser;
                        GW_ColorBarManager.instance().addColorBar(tNewColorBar);
                        GW_ColorBarManager.instance().addColorBarToDefaultFile(tNewColorBar);

                        DevComponents.Editors.ComboItem tItem = new DevComponents.Editors.ComboItem();
                        tItem.Text = tNewColorBar.name();
                        tItem.Image = tNewColorBar.drawIcon(
                            m_nColorBarItemWidth,
                            m_nColorBarItemHeight,
                            m_enumColorBarItemOri);
                        int nIndex = m_refDefaultColorBarListComboBox.Items.Add(tItem);

                        // Selecting the new item raises SelectedIndexChanged, which loads a copy
                        // of the new bar into the editor.
                        m_refDefaultColorBarListComboBox.SelectedIndex = nIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the current bar from the manager's list and the default file after confirmation.
        /// Bars owned by enumSys are refused before the prompt.
        /// </summary>
        private void m_refDeleteToolStripButton_Click(object sender, EventArgs e)
        {
            // 如果色表有效
            if (m_refParameter == null) return;
            if (!(m_refParameter is GW_ColorBar_Parameter_EventArgs)) return;
            GW_ColorBar_Parameter_EventArgs tParameter =
                m_refParameter as GW_ColorBar_Parameter_EventArgs;

            if (tParameter.m_refColorBar != null)
            {
                // 1、检查是否是系统色表 
                if (tParameter.m_refColorBar.ColorBarOwner == GW_ColorBar.ColorBar_Owner.enumSys)
                {
                    System.Windows.Forms.MessageBox.Show("不能删除系统色标！");
                    return;
                }

                // 2、删除色表
                if (System.Windows.Forms.MessageBox.Show(
                    "即将删除色标，是否继续？",
                    "警告",
                    System.Windows.Forms.MessageBoxButtons.OKCancel) ==
                    System.Windows.Forms.DialogResult.OK)
                {
                    // 现在色表列表中删除
                    GW_ColorBarManager.instance().removeColorBar(tParameter.m_refColorBar);

                    // 在所有色表默认对象中删除
                    GW_ColorBarManager.instance().removeColorBarFromDefaultFile(tParameter.m_refColorBar);

                    // 重置界面
                    m_refDefaultColorBarListComboBox.Items.RemoveAt(m_refDefaultColorBarListComboBox.SelectedIndex);
                    // Selecting index 0 raises SelectedIndexChanged and loads the first remaining
                    // preset; with an empty list, the editor keeps the deleted bar.
                    if (m_refDefaultColorBarListComboBox.Items.Count > 0)
                    {
                        m_refDefaultColorBarListComboBox.SelectedIndex = 0;
                    }
                }
            }
        }
        #endregion

        #region 面板可编辑
        /// <summary>
        /// Only the parameter panel is toggled; the tool strip, range group and node panel stay
        /// enabled.
        /// </summary>
        public void setColorBarEditable(bool bEditable)
        {
            m_refParameterPanel.Enabled = bEditable;
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// The ±10000 bounds give 20000 integer steps across twice the original span, so each step
        /// is span/10000, e.g. 0.01 for a span of 100.
        /// </summary>
        protected int m_refRangeSliderMin = -10000;
        protected int m_refRangeSliderMax = 10000;
        /// <summary>
        /// Used both as the node size and as the top and bottom pixel margin of the scale, bar and
        /// node panels.
        /// </summary>
        protected int m_nColorNodeSize = 10;
        /// <summary>
        /// Holds whichever format the last formatting helper chose.
        /// </summary>
        private string m_strFormat = "{0:F}";
        /// <summary>
        /// Values above 1e6 in magnitude, or below 1/m_fMinScientific = 0.01, are shown in E
        /// notation.
        /// </summary>
        private float m_fMaxScientific = 1000000.0f;
        private float m_fMinScientific = 100.0f;
        private string m_strScientific = "{0:E}";
        private string m_strNormal = "{0:F}";

        /// <summary>
        /// Pixel size of every preview icon drawn for the combo box, at construction, on save and
        /// on each bar refresh.
        /// </summary>
        private int m_nColorBarItemWidth = 32;
        private int m_nColorBarItemHeight = 14;

        /// <summary>
        /// The node chosen last on the node panel, shared by reference with that panel; it is set
        /// only in ColorNodeSelected and is null before the first selection.
        /// </summary>
        protected GW_Util.gw_colorbar_data m_refCurrentColorBarData;
        /// <summary>
        /// Passed as the orientation argument to every drawIcon call for the combo box previews.
        /// </summary>
        private GW_Util.GW_Orientation m_enumColorBarItemOri;

        private IContainer components;
        private DevComponents.DotNetBar.TabControl m_refTabControl;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem m_refColorBarEditTabItem;
        private System.Windows.Forms.ToolStrip m_refToolStrip;
        private System.Windows.Forms.ToolStripButton m_refOpenToolStripButton;
        private System.Windows.Forms.ToolStripButton m_refSaveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton m_refReverseToolStripButton;
        private GW_Util.GW_Scale_Panel m_refColorScalePanel;
        private GW_ColorBar_Panel m_refColorBarPanel;
        private GW_ColorNode_Panel m_refColorNodePanel;
        private System.Windows.Forms.Panel m_refParameterPanel;
        private System.Windows.Forms.Button m_refRecoverDefaultValueRangeButton;
        private DevComponents.DotNetBar.ColorPickerButton m_refTopColorPickerButton;
        private System.Windows.Forms.TextBox m_refMaxTextBox;
        private System.Windows.Forms.TextBox m_refMinTextBox;
        private System.Windows.Forms.GroupBox m_refColorBarRangeGroupBox;
        private DevComponents.DotNetBar.Controls.RangeSlider m_refColorBarRangeSlider;
        private DevComponents.DotNetBar.Controls.GroupPanel m_refValueRangeGroupPanel;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.TextBoxX m_refStartValueTextBoxX;
        private DevComponents.DotNetBar.ColorPickerButton m_refBottomColorPickerButton;
        private DevComponents.DotNetBar.Controls.CheckBoxX m_refDoubleColorCheckBoxX;
        private System.Windows.Forms.NumericUpDown m_refTopTransNumericUpDown;
        private DevComponents.DotNetBar.LabelX labelX3;
        private System.Windows.Forms.NumericUpDown m_refBottomTransNumericUpDown;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.Controls.Slider m_refTransSlider;
        private DevComponents.DotNetBar.Controls.TextBoxX m_refCurrColorNodeValueTextBoxX;
        private DevComponents.DotNetBar.Controls.Slider m_refTopTransSlider;
        private DevComponents.DotNetBar.Controls.Slider m_refBottomTransSlider;
        private System.Windows.Forms.NumericUpDown m_refTransNumericUpDown;
        private System.Windows.Forms.Button m_refResetTransButton;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.TextBoxX m_refEndValueTextBoxX;
        private DevComponents.DotNetBar.Controls.GroupPanel m_refColorBarTypeGroupPanel;
        private DevComponents.DotNetBar.Controls.CheckBoxX m_refContinuousCheckBoxX;
        private DevComponents.DotNetBar.Controls.CheckBoxX m_refDiscreteCheckBoxX;
        private DevComponents.DotNetBar.Controls.ComboBoxEx m_refDefaultColorBarListComboBox;
        private DevComponents.DotNetBar.ButtonX m_refInverseButtonX;
        private System.Windows.Forms.ToolStripButton m_refDeleteToolStripButton;

        #endregion
    }
}
