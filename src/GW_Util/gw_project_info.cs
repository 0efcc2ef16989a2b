/*
 * Project record holding an identifier, a name, a path, an area, a creation time and a note.
 */
using System;

namespace GW_Util
{
    public struct gw_project_info
    {
        public int m_nID;
        public string m_strName;
        public string m_strPath;
        public string m_strArea;
        public DateTime m_refCreateDate;
        public string m_strNote;
    }
}
