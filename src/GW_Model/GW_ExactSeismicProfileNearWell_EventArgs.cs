/*
 * Holds the settings for extracting a seismic profile near a well: survey and volume IDs, the
 * extraction direction, the fixed inline or crossline, and a radius.
 */
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 抽取地震剖面沿着井小道的参数
    /// </summary>
    public class GW_ExactSeismicProfileNearWell_EventArgs : GW_Paramter_EventArgs
    {
        public enum ExactOri
        {
            InLine,
            XLine,
            WellDev
        };

        public int m_nSurveyID;//工区ID
        public int m_nSeismicID;//地震体ID

        public ExactOri m_enumExactOri;//抽取方位
        public int m_nInLine;//Inline，当m_enumExactOri = InLine时
        public int m_nXLine;//XLine，当m_enumExactOri = XLine时
        public int m_nRadius;//半径

        /// <summary>
        /// -1 marks an ID or line as not yet chosen; the default direction is well deviation, with
        /// a radius of 25.
        /// </summary>
        public GW_ExactSeismicProfileNearWell_EventArgs()
        {
            m_nSurveyID = -1;
            m_nSeismicID = -1;
            m_enumExactOri = ExactOri.WellDev;
            m_nInLine = -1;
            m_nXLine = -1;
            m_nRadius = 25;
        }
    }
}
