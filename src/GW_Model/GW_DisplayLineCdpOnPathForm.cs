/*
 * Shows, in a read-only grid, the sequence of inline/crossline bins that a path line passes
 * through. setPathLine stores the line and at once rebuilds the grid's data source by calling
 * interPathLine. interPathLine loads the survey geometry through the database adapter and converts
 * each pair of consecutive path vertices into inline/crossline space. It then steps between them
 * in steps no larger than one line spacing, maps each step to a line number with
 * GW_CoordBinMap.nearestLine, and drops consecutive repeats. The Close button only closes the
 * form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GW_Util;

namespace GW_Model
{
    public class GW_DisplayLineCdpOnPathForm : Office2007Form
    {
        /// <summary>
        /// 路径线
        /// </summary>
        protected GW_PathLine m_refPathLine;

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevComponents.DotNetBar.Controls.DataGridViewX m_refDataGridViewX;
        private DevComponents.DotNetBar.ButtonX m_refCloseButtonX;
        private System.Windows.Forms.DataGridViewTextBoxColumn inLineDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn xLineDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource gwcdppointBindingSource;

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_DisplayLineCdpOnPathForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置任意线
        /// </summary>
        /// <param name="refPathLine"></param>
        public void setPathLine(GW_PathLine refPathLine)
        {
            this.m_refPathLine = refPathLine;
            // The list is computed once per call, and setting DataSource replaces the
            // designer-assigned BindingSource, so the grid shows a snapshot that does not follow
            // later changes to the path line.
            this.m_refDataGridViewX.DataSource = new BindingList<gw_cdp_point>(interPathLine());
        }

        /// <summary>
        /// 计算路径线的内插点
        /// </summary>
        /// <returns></returns>
        private List<gw_cdp_point> interPathLine()
        {
            List<gw_cdp_point> lstCdpPoint = new List<gw_cdp_point>();
            //检查路径线是否存在
            if (this.m_refPathLine == null)
            {
                // With no path line set, an empty list is returned and the grid shows no rows.
                return lstCdpPoint;
            }
            //获取工区信息
            int nSurveyID = this.m_refPathLine.SurveyID;
            gw_survey_info objSurveyInfo = new gw_survey_info();
            bool bRet = GW_DatabaseAdapter.instance().getSurveyInfo(nSurveyID, ref objSurveyInfo);
            if (bRet == false)
            {
                // Without survey information no conversion between coordinates and line numbers is
                // possible, so the result stays empty.
                return lstCdpPoint;
            }
            //根据工区初始化坐标和ICXC的转换关系
            GW_CoordBinMap objCoordBinMap = new GW_CoordBinMap();
            objCoordBinMap.setSurveyInfo(objSurveyInfo);
            //ICXC的范围
            float fIC1 = 0;
            float fXC1 = 0;
            float fIC2 = 0;
            float fXC2 = 0;
            float fDetX=0;
            float fDetY = 0;
            float fOffsetX = 0;
            float fOffsetY = 0;
            float fCurX = 0;
            float fCurY = 0;
            int nCurIC = 0;
            int nCurXC = 0;
            // Each pass handles the segment from vertex i to vertex i+1, so a path with fewer than
            // two vertices yields no points.
            for (int i = 0; i < this.m_refPathLine.PathData.Count - 1; i++)
            {
                bool bRet1=objCoordBinMap.xy2ic((float)this.m_refPathLine.PathData[i].m_fX, (float)this.m_refPathLine.PathData[i].m_fY, ref fIC1, ref fXC1);
                bool bRet2 = objCoordBinMap.xy2ic((float)this.m_refPathLine.PathData[i + 1].m_fX, (float)this.m_refPathLine.PathData[i + 1].m_fY, ref fIC2, ref fXC2);
                // A segment is skipped when either end cannot be converted, so bins across that
                // stretch are left out without any error.
                if (bRet1 == false)
                {
                    continue;
                }
                if (bRet2 == false)
                {
                    continue;
                }
                // Segment length is measured in line steps; for example, IC 100 to 110 with an
                // inline increment of 2 gives 5, and XC 200 to 203 with an increment of 1 gives 3.
                fDetX = (fIC2 - fIC1) / objSurveyInfo.m_nInLineInc;
                fDetY = (fXC2 - fXC1) / objSurveyInfo.m_nXLineInc;
                // The larger step count, rounded up, becomes the number of subdivisions, so
                // neither direction moves more than one line spacing per step; with 5 and 3, fDet
                // is 5.
                float fDet = System.Math.Max(System.Math.Abs(fDetX), System.Math.Abs(fDetY));
                fDet = (float)(System.Math.Ceiling(fDet));
                // Both ends mapping to the same position give zero subdivisions, and skipping
                // avoids dividing by zero below.
                if (fDet == 0)
                {
                    continue;
                }
                // Per-step offsets in line-number units; with the example above, the IC offset is
                // 2*5/5 = 2 and the XC offset is 1*3/5 = 0.6.
                fOffsetX = objSurveyInfo.m_nInLineInc * fDetX / fDet;
                fOffsetY = objSurveyInfo.m_nXLineInc * fDetY / fDet;
                // j runs from 0 to fDet inclusive, so both segment ends are visited, and a vertex
                // shared by two segments is produced twice; the check below removes the second
                // copy.
                for (int j = 0; j <= fDet; j++)
                {
                    fCurX = fIC1 + j * fOffsetX;
                    fCurY = fXC1 + j * fOffsetY;
                    // Interpolated positions are fractional and are mapped to line numbers using
                    // the survey's minimum line and increment.
                    nCurIC = GW_CoordBinMap.nearestLine(fCurX, objSurveyInfo.m_nMinInLine, objSurveyInfo.m_nInLineInc);
                    nCurXC = GW_CoordBinMap.nearestLine(fCurY, objSurveyInfo.m_nMinXLine, objSurveyInfo.m_nXLineInc);
                    if (lstCdpPoint.Count == 0)
                    {
                        lstCdpPoint.Add(new gw_cdp_point(nCurIC, nCurXC));
                        continue;
                    }
                    // Only the last stored point is compared, so a bin is added again if the path
                    // leaves it and later returns.
                    if ((lstCdpPoint.Last().InLine != nCurIC) || (lstCdpPoint.Last().XLine != nCurXC))
                    {
                        lstCdpPoint.Add(new gw_cdp_point(nCurIC, nCurXC));
                    }
                }
            }
            return lstCdpPoint;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_refCloseButtonX_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_refDataGridViewX = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.m_refCloseButtonX = new DevComponents.DotNetBar.ButtonX();
            this.gwcdppointBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.inLineDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xLineDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelEx1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_refDataGridViewX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gwcdppointBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.tableLayoutPanel1);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(490, 520);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.00001F));
            this.tableLayoutPanel1.Controls.Add(this.m_refDataGridViewX, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_refCloseButtonX, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(490, 520);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_refDataGridViewX
            // 
            this.m_refDataGridViewX.AllowUserToAddRows = false;
            this.m_refDataGridViewX.AllowUserToDeleteRows = false;
            this.m_refDataGridViewX.AutoGenerateColumns = false;
            this.m_refDataGridViewX.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_refDataGridViewX.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.inLineDataGridViewTextBoxColumn,
            this.xLineDataGridViewTextBoxColumn});
            this.tableLayoutPanel1.SetColumnSpan(this.m_refDataGridViewX, 3);
            this.m_refDataGridViewX.DataSource = this.gwcdppointBindingSource;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_refDataGridViewX.DefaultCellStyle = dataGridViewCellStyle1;
            this.m_refDataGridViewX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_refDataGridViewX.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.m_refDataGridViewX.Location = new System.Drawing.Point(3, 3);
            this.m_refDataGridViewX.Name = "m_refDataGridViewX";
            this.m_refDataGridViewX.ReadOnly = true;
            this.m_refDataGridViewX.RowTemplate.Height = 23;
            this.m_refDataGridViewX.Size = new System.Drawing.Size(484, 485);
            this.m_refDataGridViewX.TabIndex = 0;
            // 
            // m_refCloseButtonX
            // 
            this.m_refCloseButtonX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.m_refCloseButtonX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.m_refCloseButtonX.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_refCloseButtonX.Location = new System.Drawing.Point(207, 494);
            this.m_refCloseButtonX.Name = "m_refCloseButtonX";
            this.m_refCloseButtonX.Size = new System.Drawing.Size(75, 23);
            this.m_refCloseButtonX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_refCloseButtonX.TabIndex = 1;
            this.m_refCloseButtonX.Text = "Close";
            this.m_refCloseButtonX.Click += new System.EventHandler(this.m_refCloseButtonX_Click);
            // 
            // gwcdppointBindingSource
            // 
            this.gwcdppointBindingSource.DataSource = typeof(GW_Util.gw_cdp_point);
            // 
            // inLineDataGridViewTextBoxColumn
            // 
            this.inLineDataGridViewTextBoxColumn.DataPropertyName = "InLine";
            this.inLineDataGridViewTextBoxColumn.HeaderText = "InLine";
            this.inLineDataGridViewTextBoxColumn.Name = "inLineDataGridViewTextBoxColumn";
            this.inLineDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // xLineDataGridViewTextBoxColumn
            // 
            this.xLineDataGridViewTextBoxColumn.DataPropertyName = "XLine";
            this.xLineDataGridViewTextBoxColumn.HeaderText = "XLine";
            this.xLineDataGridViewTextBoxColumn.Name = "xLineDataGridViewTextBoxColumn";
            this.xLineDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // GW_DisplayLineCdpOnPathForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 520);
            this.Controls.Add(this.panelEx1);
            this.DoubleBuffered = true;
            this.Name = "GW_DisplayLineCdpOnPathForm";
            this.Text = "任意线";
            this.panelEx1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_refDataGridViewX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gwcdppointBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
