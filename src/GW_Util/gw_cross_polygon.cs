/*
 * Cross polygon record: its PointF vertices in a list that starts empty, an identifier, group and
 * polygon names, X/Y bounds, the log type names for both axes, and line and fill style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GW_Util
{
    public class gw_cross_polygon
    {
        public List<PointF> m_refPolygonData = new List<PointF>();
        public int m_nPolygonID;
        public string m_strGroupName;
        public string m_strPolygonName;
        public float m_fMinX;
        public float m_fMaxX;
        public float m_fMinY;
        public float m_fMaxY;
        public string m_strLogTypeX;
        public string m_strLogTypeY;
        public System.Drawing.Drawing2D.DashStyle m_enumLineStyle;
        public System.Drawing.Color m_objLineColor;
        /// <summary>
        /// Every named GW_POLYGON_FILL_MODE value is 0, meaning no fill.
        /// </summary>
        public GW_POLYGON_FILL_MODE m_enumFillStyle;
        public System.Drawing.Color m_objFillColor;
    }
}
