using System;

namespace GW_Util
{
    public class GW_Fault_Polygon_BaseMap_Display_Parameter_Form : GW_ParameterForm
    {
    }
}
