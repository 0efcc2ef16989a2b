/*
 * Color, dash style and width of a line, as read and written by the path line parameter form.
 */
using System;
using System.Drawing;

namespace GW_Util
{
    public struct LineStylePara_T
    {
        public Color m_refLineColor;
        public System.Drawing.Drawing2D.DashStyle m_refLineStyle;
        public int m_nLineWidth;
    }
}
