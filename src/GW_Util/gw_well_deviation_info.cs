/*
 * Value-type record with no behaviour, holding three integers and three double-precision values.
 */
using System;

namespace GW_Util
{
    public struct gw_well_deviation_info
    {
        public int m_nWellID;
        public double m_fDepthFrom;
        public double m_fDepthTo;
        public int m_nPointNum;
        public double m_fInvalid;
        public int m_nUnit;
    }
}
