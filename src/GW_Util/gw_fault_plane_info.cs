/*
 * Fault plane metadata: identifier and name, display color and line weight, creation and update
 * times with user identifiers, triangulation and interpretation text fields, a segment
 * modification time, a group identifier and unit codes.
 */
using System;

namespace GW_Util
{
    public struct gw_fault_plane_info
    {
        public int m_nPlaneID;
        public string m_strName;
        public System.Drawing.Color m_objColor;
        public int m_nLineWeight;
        public DateTime m_objCreateDate;
        public int m_nCreateUserID;
        public DateTime m_objUpdateDate;
        public int m_nUpdateUserID;
        public string m_strEnableTriangulation;
        public int m_nZDomain;
        public string m_strInterStatus;
        public string m_strInterVersion;
        public DateTime m_objSegmentModifyDate;
        public int m_nGroupID;
        public int m_nZUnit;
        public int m_nXYUnit;
    }
}
