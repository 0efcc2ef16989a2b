using System;

namespace GW_Util
{
    public struct gw_seismic_project_info
    {
    }
}
