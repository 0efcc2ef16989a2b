/*
 * Pairs a polygon fill mode with a fill color for polygon display parameters.
 */
using System;
using System.Drawing;

namespace GW_Util
{
    public struct FillStylePara_T
    {
        public GW_POLYGON_FILL_MODE m_refPolygonFillStyle;
        public Color m_refPolygonFillColor;
    }
}
