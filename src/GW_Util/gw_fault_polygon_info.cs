/*
 * Fault polygon metadata: survey, fault and pick identifiers, fault and group names, point count,
 * polygon type, line and fill style, and creation and modification times.
 */
using System;

namespace GW_Util
{
    public struct gw_fault_polygon_info
    {
        public int m_nSurveyID;
        public int m_nFaultID;
        public string m_strFaultName;
        public int m_nPointNum;
        public int m_nPickID;
        public string m_strGroupName;
        /// <summary>
        /// Uses GW_POLYGON_TYPE, where both fault names map to 2.
        /// </summary>
        public GW_Util.GW_POLYGON_TYPE m_enumType;
        public System.Drawing.Drawing2D.DashStyle m_refPolygonLineStyle;
        public int m_nPolygonLineWidth;
        public System.Drawing.Color m_refPolygonLineColor;
        public GW_Util.GW_POLYGON_FILL_MODE m_refPolygonFillStyle;
        public System.Drawing.Color m_refPolygonFillColor;
        public DateTime m_objCreateDate;
        public DateTime m_objModifyDate;
    }
}
