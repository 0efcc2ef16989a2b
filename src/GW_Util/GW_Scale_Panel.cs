/*
 * Panel that paints a vertical value scale. It picks evenly spaced pixel rows between its two
 * margins, converts each row back to a value through the caller's Transform, and draws a tick and
 * label there. Transform must map values to pixel rows of this panel. With no Transform, or with
 * Draw off, only the background is painted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GW_Util
{
    /// <summary>
    /// 数值标尺面板：Transform把数值变换为面板上的像素位置（垂直方向），按刻度画出数值
    /// </summary>
    public class GW_Scale_Panel : Panel
    {
        /// <summary>
        /// m_nSpace1 pixels are kept free at the bottom and m_nSpace2 pixels at the top.
        /// </summary>
        private int m_nSpace1 = 0;
        private int m_nSpace2 = 0;

        public GW_LinearTransform Transform { get; set; }
        public bool Draw { get; set; }
        public bool DrawBaseLine { get; set; }
        public GW_Orientation LabelOrientation { get; set; }
        public GW_POSITION Position { get; set; }

        public GW_Scale_Panel()
        {
            Draw = true;
            DrawBaseLine = true;
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// 标尺两端留出的空白
        /// </summary>
        public void setSpaceSize(int nSpace1, int nSpace2)
        {
            m_nSpace1 = nSpace1;
            m_nSpace2 = nSpace2;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!Draw || Transform == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            int nTop = m_nSpace2;
            int nBottom = this.Height - 1 - m_nSpace1;
            // enumLeft puts the base line on the right edge with ticks and labels extending left.
            // Any other value puts it on the left edge with ticks and labels extending right.
            int nLineX = Position == GW_POSITION.enumLeft ? this.Width - 1 : 0;
            if (DrawBaseLine)
            {
                g.DrawLine(Pens.Black, nLineX, nTop, nLineX, nBottom);
            }
            // There is about one interval per 40 pixels, with at least one. A usable height of 200
            // gives 5 intervals and 6 ticks.
            int nTickNum = Math.Max(1, (nBottom - nTop) / 40);
            for (int i = 0; i <= nTickNum; i++)
            {
                // Tick 0 sits at the bottom and tick nTickNum at the top, and integer division
                // keeps each row a whole pixel.
                int nY = nBottom - (nBottom - nTop) * i / nTickNum;
                float fValue;
                // Only the reverse transform is used, so each label shows the value at that pixel
                // row.
                Transform.transDestToSource(nY, out fValue);
                int nTickEnd = Position == GW_POSITION.enumLeft ? nLineX - 4 : nLineX + 4;
                g.DrawLine(Pens.Black, nLineX, nY, nTickEnd, nY);
                string strLabel = fValue.ToString("G4");
                SizeF objSize = g.MeasureString(strLabel, this.Font);
                // Labels are centred vertically on their tick. On the left side they end at the
                // tick end, and on the right side they start at it.
                float fX = Position == GW_POSITION.enumLeft ? nTickEnd - objSize.Width : nTickEnd;
                g.DrawString(strLabel, this.Font, Brushes.Black, fX, nY - objSize.Height / 2);
            }
        }
    }
}
