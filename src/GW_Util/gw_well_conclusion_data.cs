/*
 * Reference-type record of fifteen public fields with no logic: three strings, seven integers,
 * four float top and bottom values and a Color. Nothing here checks that a top value does not
 * exceed its bottom value.
 */
using System;

namespace GW_Util
{
    public class gw_well_conclusion_data
    {
        public int m_nConclusionCode;
        public string m_strName;
        public int m_nWellID;
        public float m_fTopMD;
        public float m_fBottomMD;
        public float m_fTopTVD;
        public float m_fBottomTVD;
        public System.Drawing.Color m_refColor;
        public int m_nSerial;
        public string m_strVersion;
        public string m_strDesc;
        public int m_nUnitCode;
        public int m_nResultType;
        public int m_nResultMapID;
        public int m_nID;
    }
}
