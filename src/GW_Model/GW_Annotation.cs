/*
 * Keeps a list of annotation records and stamps each added record with an ID from a counter shared
 * by all instances. Records are then removed by that ID.
 */
using System.Collections.Generic;
using GW_Util;

//*GW_Annotation.cs:
//*标注对象

namespace GW_Model
{
    public class GW_Annotation : GW_Data
    {
        public List<gw_annotation_data> DataSource { get { return m_lstAnnotationData; } }

        private List<gw_annotation_data> m_lstAnnotationData = new List<gw_annotation_data>();
        /// <summary>
        /// This is static, so numbering continues across instances, and the first record ever added
        /// gets ID 1.
        /// </summary>
        private static int m_nIDManager = 0;

        public GW_Annotation()
        {

        }

        public int getAnnotationDataCount()
        {
            return m_lstAnnotationData.Count;
        }

        public void addAnnotationData(gw_annotation_data objData)
        {
            m_nIDManager++;
            objData.m_nID = m_nIDManager;
            m_lstAnnotationData.Add(objData);
        }

        public void removeAnnotationData(int nID)
        {
            int nCount = m_lstAnnotationData.Count;

            for (int i = 0; i < nCount; i++)
            {
                if (m_lstAnnotationData[i].m_nID == nID)
                {
                    m_lstAnnotationData.RemoveAt(i);
                    // Only the first record with a matching ID is removed, and an unknown ID
                    // changes nothing.
                    break;
                }
            }
        }
    }
}
