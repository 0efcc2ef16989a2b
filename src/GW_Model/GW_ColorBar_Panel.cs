/*
 * Draws a colour bar as an image that fills the panel between two margins, and lets callers give a
 * value range its own opacity. setColorBar keeps the colour-bar object shared with the caller and
 * repaints. setTransparentPara writes the range and opacity into that same object, repaints and
 * raises TransparentChanged. OnPaint asks the object for a fresh image each time it draws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 颜色条面板：按颜色条画出色带（垂直时最小值在下），可设置某一数值范围的透明度
    /// </summary>
    public class GW_ColorBar_Panel : Panel
    {
        private GW_ColorBar m_refColorBar = null;
        /// <summary>
        /// m_nSpace1 is the margin at the bottom when vertical and at the left when horizontal;
        /// m_nSpace2 is the margin at the opposite end.
        /// </summary>
        private int m_nSpace1 = 0;
        private int m_nSpace2 = 0;

        public event EventHandler TransparentChanged;

        public bool CanModifyTransperent { get; set; }
        public GW_Orientation Orientation { get; set; }

        public GW_ColorBar_Panel()
        {
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Does not repaint; the new margins take effect on the next paint.
        /// </summary>
        public void setSpaceSize(int nSpace1, int nSpace2)
        {
            m_nSpace1 = nSpace1;
            m_nSpace2 = nSpace2;
        }

        public void setColorBar(ref GW_ColorBar refColorBar)
        {
            m_refColorBar = refColorBar;
            this.Refresh();
        }

        /// <summary>
        /// 数值在[fStartValue,fEndValue]内的颜色使用透明度nTransValue(0-255)
        /// </summary>
        public void setTransparentPara(float fStartValue, float fEndValue, int nTransValue)
        {
            if (m_refColorBar == null)
            {
                return;
            }
            m_refColorBar.m_fTransStart = fStartValue;
            m_refColorBar.m_fTransEnd = fEndValue;
            // Opacity is clamped, so 300 becomes 255 and -5 becomes 0.
            m_refColorBar.m_nTransValue = Math.Max(0, Math.Min(255, nTransValue));
            m_refColorBar.TransparentSetted = true;
            this.Refresh();
            if (TransparentChanged != null)
            {
                TransparentChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_refColorBar == null)
            {
                return;
            }
            bool bVertical = Orientation == GW_Orientation.enumVertical;
            int nLength = (bVertical ? this.Height : this.Width) - m_nSpace1 - m_nSpace2;
            if (nLength <= 0)
            {
                return;
            }
            // The bar spans nLength along its axis and the full panel size across it: a vertical
            // 30x220 panel with margins 10 and 10 gets a 30x200 image drawn at y=10.
            Image objImage = m_refColorBar.drawIcon(bVertical ? this.Width : nLength, bVertical ? nLength : this.Height,
                bVertical ? GW_Orientation.enumVertical : GW_Orientation.enumHorizontal);
            e.Graphics.DrawImage(objImage, bVertical ? 0 : m_nSpace1, bVertical ? m_nSpace2 : 0);
            // A new image is made on every paint, so it is disposed right after drawing.
            objImage.Dispose();
        }
    }
}
