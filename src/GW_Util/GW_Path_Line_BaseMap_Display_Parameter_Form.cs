using System;

namespace GW_Util
{
    public class GW_Path_Line_BaseMap_Display_Parameter_Form : GW_ParameterForm
    {
    }
}
