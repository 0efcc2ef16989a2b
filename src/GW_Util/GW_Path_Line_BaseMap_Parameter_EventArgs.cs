/*
 * Extends GW_Paramter_EventArgs so an event can also carry a LineStylePara_T.
 */
using System;

namespace GW_Util
{
    public class GW_Path_Line_BaseMap_Parameter_EventArgs : GW_Paramter_EventArgs
    {
        public LineStylePara_T m_objLineStylePara;
    }
}
