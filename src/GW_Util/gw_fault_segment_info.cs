/*
 * One fault segment with its identifiers, line type and number, point count and XYZ points.
 * m_lstXYZ starts empty, and m_nPointNum is a separate field that is not derived from it.
 */
using System;
using System.Collections.Generic;

namespace GW_Util
{
    public class gw_fault_segment_info
    {
        public int m_nSegmentID;
        public int m_nPlaneID;
        public string m_strLineType;
        public int m_nLineNum;
        public int m_nPointNum;
        public List<gw_3d_point> m_lstXYZ = new List<gw_3d_point>();
        public int m_nGroupID;
        public string m_strDataSource;
    }
}
