/*
 * Path line record holding display style, identifier, point count and name. Its three style fields
 * match those of LineStylePara_T.
 */
using System;

namespace GW_Util
{
    public struct gw_path_line_info
    {
        public System.Drawing.Color m_refLineColor;
        public System.Drawing.Drawing2D.DashStyle m_refLineStyle;
        public int m_nLineWidth;
        public int m_nPathID;
        public int m_nPointNum;
        public string m_strName;
    }
}
