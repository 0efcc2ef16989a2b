/*
 * Draws a six-point colour marker for one colour-bar node on a WinForms Graphics, and tests
 * whether a point lies inside it. When the node is selected, it also draws a connector line toward
 * a colour button. setPosition must run before draw paints anything; until then, draw returns at
 * once. The vertex array is shared by setPosition, isPointIn and draw. Orientation and node size
 * are read only inside setPosition, so a change to either takes effect at the next setPosition
 * call.
 */
using System.Linq;
using System.Drawing;
using GW_Util;
using System.Windows.Forms;

namespace GW_Model
{
    public class GW_ColorNode_Render
    {
        public int ColorButtonY
        {
            get;
            set;
        }
        public int ColorButtonHeight
        {
            get;
            set;
        }
        public Size PanelSize
        {
            get;
            set;
        }
        /// <summary>
        /// Outline of the marker: the tip at the reference point, four body corners, then the tip
        /// again so that vertex 5 repeats vertex 0.
        /// </summary>
        private Point[] m_arrayVertex = new Point[6];
        /// <summary>
        /// Length of the pointer part and of the body along the node's axis; the body's width
        /// across the axis is also this size, split in half with integer division on each side.
        /// </summary>
        private int m_nNodeSize = 10;

        public gw_colorbar_data ColorbarData
        {
            get;
            set;
        }
        public bool Selected
        {
            get;
            set;
        }
        public GW_Orientation Orientation
        {
            get;
            set;
        }

        public GW_ColorNode_Render()
        {
        }

        public void setNodeSize(int nNodeSize)
        {
            m_nNodeSize = nNodeSize;
        }

        private Point m_refPosition;
        private bool m_bSetPosition = false;
        /// <summary>
        /// Builds the outline from refPos. Horizontal example with size 10 at (100,50):
        /// (100,50),(110,45),(120,45),(120,55),(110,55),(100,50), so the body extends to the right.
        /// Vertical example at the same point: (100,50),(95,60),(95,70),(105,70),(105,60),(100,50),
        /// so the body extends downward. An odd size such as 11 gives a half-width of 5.
        /// </summary>
        public void setPosition(Point refPos)
        {
            m_refPosition = refPos;
            if (Orientation == GW_Orientation.Horizontal)
            {
                m_arrayVertex[0].X = m_refPosition.X;
                m_arrayVertex[0].Y = m_refPosition.Y;

                m_arrayVertex[1].X = m_refPosition.X + m_nNodeSize;
                m_arrayVertex[1].Y = m_refPosition.Y - m_nNodeSize / 2;

                m_arrayVertex[2].X = m_refPosition.X + m_nNodeSize + m_nNodeSize;
                m_arrayVertex[2].Y = m_refPosition.Y - m_nNodeSize / 2;

                m_arrayVertex[3].X = m_refPosition.X + m_nNodeSize + m_nNodeSize;
                m_arrayVertex[3].Y = m_refPosition.Y + m_nNodeSize / 2;

                m_arrayVertex[4].X = m_refPosition.X + m_nNodeSize;
                m_arrayVertex[4].Y = m_refPosition.Y + m_nNodeSize / 2;

                m_arrayVertex[5].X = m_refPosition.X;
                m_arrayVertex[5].Y = m_refPosition.Y;
            }
            else
            {
                m_arrayVertex[0].X = m_refPosition.X;
                m_arrayVertex[0].Y = m_refPosition.Y;

                m_arrayVertex[1].X = m_refPosition.X - m_nNodeSize / 2;
                m_arrayVertex[1].Y = m_refPosition.Y + m_nNodeSize;

                m_arrayVertex[2].X = m_refPosition.X - m_nNodeSize / 2;
                m_arrayVertex[2].Y = m_refPosition.Y + m_nNodeSize + m_nNodeSize;

                m_arrayVertex[3].X = m_refPosition.X + m_nNodeSize / 2;
                m_arrayVertex[3].Y = m_refPosition.Y + m_nNodeSize + m_nNodeSize;

                m_arrayVertex[4].X = m_refPosition.X + m_nNodeSize / 2;
                m_arrayVertex[4].Y = m_refPosition.Y + m_nNodeSize;

                m_arrayVertex[5].X = m_refPosition.X;
                m_arrayVertex[5].Y = m_refPosition.Y;
            }
            // draw checks this flag so that it never paints the all-zero initial vertices.
            m_bSetPosition = true;
        }

        /// <summary>
        /// Builds a fresh path and region from the vertices of the last setPosition call on every
        /// call, then asks the region whether it contains refPt.
        /// </summary>
        public bool isPointIn(Point refPt)
        {
            System.Drawing.Drawing2D.GraphicsPath refPolygon = new System.Drawing.Drawing2D.GraphicsPath();
            Region refRegion = new Region();
            refPolygon.Reset();
            refPolygon.AddPolygon(m_arrayVertex);
            refRegion.MakeEmpty();
            refRegion.Union(refPolygon);
            return refRegion.IsVisible(refPt);
        }

        public void draw(Graphics refGraphics)
        {
            if(!m_bSetPosition)
            {
                return;
            }

            // Color.FromArgb throws ArgumentException if any of the three components lies outside
            // 0–255.
            Color refColor = Color.FromArgb(ColorbarData.m_nR, ColorbarData.m_nG, ColorbarData.m_nB);
            refGraphics.FillPolygon(new SolidBrush(refColor), m_arrayVertex);
            refGraphics.DrawPolygon(new Pen(Color.DarkGray, 2), m_arrayVertex);

            // A connector is drawn only in horizontal orientation; a selected vertical node gets
            // the marker alone.
            if(Selected)
            {
                // The path runs from the node's right end across to the panel's middle x, down or
                // up to the colour button's vertical centre, then to the panel's right edge.
                // Points 1 and 2, and points 3 and 4, coincide, so there are three visible
                // segments. Example: node at (100,50) size 10, panel width 200, button y 30 and
                // height 20 gives (120,50)→(100,50)→(100,40)→(200,40).
                Point[] arrLineVertex = new Point[6];
                if (Orientation == GW_Orientation.Horizontal)
                {
                    arrLineVertex[0].X = m_refPosition.X + m_nNodeSize + m_nNodeSize;
                    arrLineVertex[0].Y = m_refPosition.Y;

                    arrLineVertex[1].X = PanelSize.Width / 2;
                    arrLineVertex[1].Y = m_refPosition.Y;

                    arrLineVertex[2].X = PanelSize.Width / 2;
                    arrLineVertex[2].Y = m_refPosition.Y;

                    arrLineVertex[3].X = PanelSize.Width / 2;
                    arrLineVertex[3].Y = ColorButtonY + ColorButtonHeight / 2;

                    arrLineVertex[4].X = PanelSize.Width / 2;
                    arrLineVertex[4].Y = ColorButtonY + ColorButtonHeight / 2;

                    arrLineVertex[5].X = PanelSize.Width;
                    arrLineVertex[5].Y = ColorButtonY + ColorButtonHeight / 2;

                    refGraphics.DrawLines(new Pen(refColor, 2), arrLineVertex);
                }
            }
        }
    }
}
