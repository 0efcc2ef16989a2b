/*
 * Culture polygon metadata: survey and polygon identifiers, point count, creation and modification
 * times, line and fill style with a fill image name, names, and three unit codes.
 */
using System;

namespace GW_Util
{
    public struct gw_culture_polygon_info
    {
        public int m_nSurveyID;
        public int m_nID;
        public int m_nPointNum;
        public DateTime m_objCreateDate;
        public DateTime m_objModifyDate;
        public System.Drawing.Color m_refPolygonLineColor;
        public System.Drawing.Color m_refPolygonFillColor;
        public string m_strPolygonFillImage;
        public int m_nPolygonLineWidth;
        public System.Drawing.Drawing2D.DashStyle m_refPolygonLineStyle;
        /// <summary>
        /// The fill style uses GW_POLYGON_FILL_MODE, whose three names all equal 0.
        /// </summary>
        public GW_Util.GW_POLYGON_FILL_MODE m_refPolygonFillStyle;
        public string m_strName;
        public string m_strGroupName;
        public int m_nUnit;
        public int m_nXYUnit;
        public int m_nZUnit;
    }
}
