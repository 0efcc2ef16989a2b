/*
 * Polygon display parameters: the line style plus the fill style.
 */
using System;

namespace GW_Util
{
    public class GW_Fault_Polygon_BaseMap_Display_EventArgs : GW_Paramter_EventArgs
    {
        public LineStylePara_T m_objLineStylePara;
        public FillStylePara_T m_objFillStylePara;
    }
}
