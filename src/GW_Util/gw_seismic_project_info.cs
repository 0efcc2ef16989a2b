/*
 * Links a seismic project identifier and name to a survey identifier.
 */
using System;

namespace GW_Util
{
    public struct gw_seismic_project_info
    {
        public int m_nSurveyID;
        public int m_nID;
        public string m_strName;
    }
}
