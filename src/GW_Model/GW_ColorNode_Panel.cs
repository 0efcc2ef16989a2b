/*
 * Draws the nodes of a colour bar over an optional histogram and lets the user edit them with the
 * mouse. A click selects a node, a drag moves an interior node between its neighbours, a right
 * click removes an interior node, and a double click on empty space adds one. Node values are
 * normalised to 0-1 and mapped to pixels by valueToPos and posToValue, with the minimum at the
 * bottom when vertical. Hit testing and drawing both build one render per node through
 * createRender, so they agree on where each node sits. The colour bar is shared with the caller
 * and edited in place, and the edits raise the panel's events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 颜色节点面板：在直方图上画出颜色条的各个节点。
    /// 单击节点选中，拖动中间节点改变其值，双击空白处增加节点，右键单击中间节点删除节点
    /// </summary>
    public class GW_ColorNode_Panel : Panel
    {
        private GW_ColorBar m_refColorBar = null;
        private GW_Histogram m_refHistogram = null;
        private int m_nSpace1 = 0;
        private int m_nSpace2 = 0;
        private int m_nColorButtonY = 0;
        private int m_nColorButtonHeight = 0;
        private int m_nColorNodeSize = 10;
        /// <summary>
        /// The selected node; it is cleared when the bar is replaced or the node is removed.
        /// </summary>
        private gw_colorbar_data m_refSelectedData = null;
        /// <summary>
        /// True only between a mouse-down on an interior node and the next mouse-up.
        /// </summary>
        private bool m_bDragging = false;

        public event EventHandler ColorNodeAdded;
        public event EventHandler ColorNodeRemoved;
        public event EventHandler ColorNodeChanging;
        public event EventHandler ColorNodeChanged;
        public event EventHandler ColorNodeSelected;

        public GW_Orientation Orientation { get; set; }

        public GW_ColorNode_Panel()
        {
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Margins at the two ends of the value axis; setting them does not repaint.
        /// </summary>
        public void setSpaceSize(int nSpace1, int nSpace2)
        {
            m_nSpace1 = nSpace1;
            m_nSpace2 = nSpace2;
        }

        public void setColorButtonY(int nY)
        {
            m_nColorButtonY = nY;
        }

        public void setColorButtonHeight(int nHeight)
        {
            m_nColorButtonHeight = nHeight;
        }

        public void setColorNodeSize(int nSize)
        {
            m_nColorNodeSize = nSize;
        }

        public void setHistogramData(ref GW_Histogram refHistogram)
        {
            m_refHistogram = refHistogram;
            this.Refresh();
        }

        public void setColorBar(ref GW_ColorBar refColorBar)
        {
            m_refColorBar = refColorBar;
            // The old selection belongs to the previous bar, so it is dropped.
            m_refSelectedData = null;
            this.Refresh();
        }

        private bool isVertical()
        {
            return Orientation == GW_Orientation.enumVertical;
        }

        //标化值(0-1)与面板位置的转换：垂直时最小值在下
        private int valueToPos(float fValue)
        {
            // nLength is the pixel span between the margins minus one, so 0 maps to the first
            // pixel and 1 to the last. A horizontal panel 211 wide with margins 5 and 5 gives
            // nLength 200, and 0.5 maps to x=105; vertically, 0.5 maps to y=105 and 0 to y=205.
            int nLength = (isVertical() ? this.Height : this.Width) - 1 - m_nSpace1 - m_nSpace2;
            return isVertical() ? this.Height - 1 - m_nSpace1 - (int)(fValue * nLength) : m_nSpace1 + (int)(fValue * nLength);
        }

        private float posToValue(Point objPt)
        {
            // Inverse of valueToPos. The span is at least 1 so a tiny panel does not divide by
            // zero, and the result is clamped, so points in the margins give 0 or 1.
            int nLength = Math.Max(1, (isVertical() ? this.Height : this.Width) - 1 - m_nSpace1 - m_nSpace2);
            float fValue = isVertical() ? (float)(this.Height - 1 - m_nSpace1 - objPt.Y) / nLength : (float)(objPt.X - m_nSpace1) / nLength;
            return Math.Max(0.0f, Math.Min(1.0f, fValue));
        }

        private GW_ColorNode_Render createRender(gw_colorbar_data objData)
        {
            GW_ColorNode_Render objRender = new GW_ColorNode_Render();
            objRender.Orientation = isVertical() ? GW_Orientation.Horizontal : GW_Orientation.enumVertical;
            objRender.ColorButtonY = m_nColorButtonY;
            objRender.ColorButtonHeight = m_nColorButtonHeight;
            objRender.PanelSize = this.Size;
            objRender.ColorbarData = objData;
            // Selection is decided by reference equality with the stored selected node.
            objRender.Selected = objData == m_refSelectedData;
            objRender.setNodeSize(m_nColorNodeSize);
            int nPos = valueToPos(objData.m_fValue);
            objRender.setPosition(isVertical() ? new Point(0, nPos) : new Point(nPos, 0));
            return objRender;
        }

        private gw_colorbar_data findNode(Point objPt)
        {
            // Nodes are tested in list order and the first render containing the point wins, so
            // where nodes overlap the earlier one is picked.
            if (m_refColorBar == null)
            {
                return null;
            }
            foreach (gw_colorbar_data objData in m_refColorBar.m_lstColorData)
            {
                if (createRender(objData).isPointIn(objPt))
                {
                    return objData;
                }
            }
            return null;
        }

        private bool isInteriorNode(gw_colorbar_data objData)
        {
            // m_nID is used as the node's index in the list. The first and last nodes are fixed
            // ends that cannot be dragged or removed.
            return objData.m_nID > 0 && objData.m_nID < m_refColorBar.getColorBarLength() - 1;
        }

        private void selectNode(gw_colorbar_data objData)
        {
            m_refSelectedData = objData;
            this.Refresh();
            if (ColorNodeSelected != null)
            {
                GW_ColorNode_EventArgs objArgs = new GW_ColorNode_EventArgs();
                objArgs.m_refColorBarData = objData;
                ColorNodeSelected(this, objArgs);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            gw_colorbar_data objData = findNode(e.Location);
            if (objData == null)
            {
                return;
            }
            // A right click only deletes interior nodes; on an end node it does nothing and leaves
            // the selection unchanged.
            if (e.Button == MouseButtons.Right)
            {
                if (isInteriorNode(objData))
                {
                    m_refColorBar.removeColorNode(objData);
                    if (m_refSelectedData == objData)
                    {
                        m_refSelectedData = null;
                    }
                    this.Refresh();
                    if (ColorNodeRemoved != null)
                    {
                        ColorNodeRemoved(this, EventArgs.Empty);
                    }
                }
                return;
            }
            selectNode(objData);
            // Any other button selects the node, but only an interior node starts a drag.
            m_bDragging = isInteriorNode(objData);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!m_bDragging || m_refSelectedData == null)
            {
                return;
            }
            //中间节点只能在相邻节点之间移动
            List<gw_colorbar_data> lstData = m_refColorBar.m_lstColorData;
            int nID = m_refSelectedData.m_nID;
            float fValue = posToValue(e.Location);
            // The value is clamped between the neighbouring nodes so the list stays ordered. With
            // neighbours at 0.2 and 0.6 and the pointer at 0.9, the node lands at 0.6.
            fValue = Math.Max(lstData[nID - 1].m_fValue, Math.Min(lstData[nID + 1].m_fValue, fValue));
            m_refSelectedData.m_fValue = fValue;
            this.Refresh();
            // ColorNodeChanging fires on every move during a drag; ColorNodeChanged fires once on
            // release.
            if (ColorNodeChanging != null)
            {
                ColorNodeChanging(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!m_bDragging)
            {
                return;
            }
            m_bDragging = false;
            if (ColorNodeChanged != null)
            {
                ColorNodeChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // A double click on an existing node does nothing, so nodes are only added on empty
            // space.
            if (m_refColorBar == null || findNode(e.Location) != null)
            {
                return;
            }
            float fValue = posToValue(e.Location);
            // The new node takes the colour the bar already has at that value, so the gradient
            // looks unchanged until the colour is edited.
            gw_colorbar_data objData = m_refColorBar.addColorNode(fValue, m_refColorBar.getColor(fValue));
            this.Refresh();
            if (ColorNodeAdded != null)
            {
                ColorNodeAdded(this, EventArgs.Empty);
            }
            // The new node is selected after ColorNodeAdded fires, which also raises
            // ColorNodeSelected.
            selectNode(objData);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_refColorBar == null)
            {
                return;
            }
            //直方图：按颜色条的数值范围画出各个值的样点数
            if (m_refHistogram != null && m_refHistogram.histogramLength() > 0 && m_refHistogram.MaxCount > 0 &&
                m_refColorBar.MaxValue != m_refColorBar.MinValue)
            {
                // When vertical, bars run along X from the left edge; when horizontal, they grow
                // upward from the bottom edge. Both are scaled to nWidth, the panel size across
                // the value axis.
                int nWidth = isVertical() ? this.Width : this.Height;
                for (int i = 0; i < m_refHistogram.histogramLength(); i++)
                {
                    // Each histogram value is normalised against the bar's range: min 0, max 100
                    // and value 25 give 0.25. Values outside 0-1 are skipped, and the guard above
                    // keeps the divisor nonzero.
                    float fNorm = (m_refHistogram.AttrData[i] - m_refColorBar.MinValue) / (m_refColorBar.MaxValue - m_refColorBar.MinValue);
                    if (fNorm < 0 || fNorm > 1)
                    {
                        continue;
                    }
                    int nPos = valueToPos(fNorm);
                    // Bar length is the sample count relative to MaxCount, times the panel's cross
                    // size.
                    int nLen = (int)(m_refHistogram.CountData[i] / m_refHistogram.MaxCount * nWidth);
                    if (isVertical())
                    {
                        e.Graphics.DrawLine(Pens.LightGray, 0, nPos, nLen, nPos);
                    }
                    else
                    {
                        e.Graphics.DrawLine(Pens.LightGray, nPos, this.Height - 1, nPos, this.Height - 1 - nLen);
                    }
                }
            }
            // Nodes are drawn after the histogram so they appear on top of it.
            foreach (gw_colorbar_data objData in m_refColorBar.m_lstColorData)
            {
                createRender(objData).draw(e.Graphics);
            }
        }
    }
}
