/*
 * Conclusion type record holding an identifier, a name, a description and a code identifier.
 */
using System;

namespace GW_Util
{
    public struct gw_conclusion_type
    {
        public int m_nID;
        public string m_strName;
        public string m_strDesc;
        public int m_nCodeID;
    }
}
