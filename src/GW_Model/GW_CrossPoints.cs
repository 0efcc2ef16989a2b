/*
 * Holds gw_cross_point values in memory as a GW_Data; points are appended one at a time or all
 * cleared, and the whole list can be read or replaced through DataSource.
 */
using System.Collections.Generic;
using GW_Util;

namespace GW_Model
{
    public class GW_CrossPoints:GW_Data
    {
        private List<gw_cross_point> m_lstSouceData = new List<gw_cross_point>();
        public List<gw_cross_point> DataSource
        {
            get { return m_lstSouceData; }
            set { m_lstSouceData = value; }
        }

        public GW_CrossPoints() { }

        public void addCrossPoint(gw_cross_point objPt)
        {
            m_lstSouceData.Add(objPt);
        }

        public void clearCrossPoint()
        {
            m_lstSouceData.Clear();
        }
    }
}
