/*
 * Keeps the segment records of one fault plane in a list that FaultData exposes. readFaultData
 * refills the list from the database adapter using the inherited project and survey IDs and
 * m_refFaultPlaneInfo, while addFaultData appends one segment at a time.
 */
using System.Collections.Generic;
using GW_Util;

namespace GW_Model
{
    public class GW_FaultPlane : GW_Data
    {
        public gw_fault_plane_info m_refFaultPlaneInfo;
        List<gw_fault_segment_info> m_lstFaultData = new List<gw_fault_segment_info>();
        public List<gw_fault_segment_info> FaultData
        {
            get { return m_lstFaultData; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_FaultPlane()
        {
        }

        /// <summary>
        ///从指定数据库读出断层的属性信息
        /// </summary>
        public void readFaultData()
        {
            // An ID of -1 means the project or survey is unset, so the list is emptied rather than
            // queried.
            if( ProjectID == -1 || SurveyID == -1 )
            {
                m_lstFaultData.Clear();
                return;
            }

            bool isOK = GW_DatabaseAdapter.instance().getFaultSegmentInfo(ProjectID, SurveyID, m_refFaultPlaneInfo, ref m_lstFaultData);
            if (!isOK)
            {
                // When the read fails, the list is emptied so no partial result remains.
                m_lstFaultData.Clear();
                return;
            }
        }

        /// <summary>
        /// 增加一个断层段
        /// </summary>
        /// <param name="objData"></param>
        public void addFaultData( gw_fault_segment_info objData )
        {
            m_lstFaultData.Add(objData);
        }
    }
}
