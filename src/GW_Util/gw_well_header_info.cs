/*
 * Value-type record with no behaviour: a name, six float fields and three integer IDs, with no
 * checks linking them.
 */
using System;

namespace GW_Util
{
    public struct gw_well_header_info
    {
        public int m_nID;
        public string m_strName;
        public float m_fX;
        public float m_fY;
        public float m_fBottomX;
        public float m_fBottomY;
        public float m_fFinalTD;
        public float m_fDatum;
        public int m_nUnitID;
        public int m_nCategoryID;
    }
}
