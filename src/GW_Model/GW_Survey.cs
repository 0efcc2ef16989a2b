/*
 * Holds one survey's info record, exposing the public field m_refSurveyInfo also through the
 * SurveyInfo property.
 */
using GW_Util;


namespace GW_Model
{
    public class GW_Survey : GW_Data
    {
        public gw_survey_info m_refSurveyInfo;

        public GW_Survey()
        {

        }

        public gw_survey_info SurveyInfo
        {
            get
            {
                return m_refSurveyInfo;
            }
            set
            {
                m_refSurveyInfo = value;
            }
        }

    }
}
