/*
 * Value-type record with no behaviour: IDs, two strings, a float, three DateTimes and drawing
 * settings. A default instance has m_bShow false, DashStyle.Solid, empty Colors and
 * DateTime.MinValue dates.
 */
using System;

namespace GW_Util
{
    public struct gw_well_top_data
    {
        public int m_nPickSurfID;
        public int m_nWellID;
        public string m_strTopName;
        public string m_str_Pick_Depth_Ouom;
        public float m_fDepth;
        public DateTime m_refPickDate;
        public DateTime m_refCreateDate;
        public DateTime m_refUpdateDate;
        public System.Drawing.Color m_refColor;
        public bool m_bShow;
        public System.Drawing.Color m_refNameColor;
        public int m_nFontSize;
        public System.Drawing.Drawing2D.DashStyle m_enumLineStyle;
        public float m_fLineWidth;
        public int m_nLineLength;
    }
}
