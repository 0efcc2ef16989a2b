/*
 * Holds an ordered list of fault polygons and exposes it directly through FaultData. Each polygon
 * reads its own fault data as it is added.
 */
using System;
using System.Collections.Generic;

namespace GW_Model
{
    public class GW_FaultPolygonGroup : GW_Data
    {
        public List<GW_FaultPolygon> FaultData { get { return m_lstFault; } }

        private List<GW_FaultPolygon> m_lstFault = new List<GW_FaultPolygon>();

        public GW_FaultPolygonGroup()
        {
        }

        public void addFault(GW_FaultPolygon refFault)
        {
            // The read happens before Add, so if it throws, the polygon never enters the list.
            refFault.readFaultData(); // 先读 再添加

            m_lstFault.Add(refFault);
        }

        public void removeFault(GW_FaultPolygon refFault)
        {
            m_lstFault.Remove(refFault);
        }

        public int count()
        {
            return m_lstFault.Count;
        }

        /// <summary>
        /// Negative or too-large indexes return null rather than throwing.
        /// </summary>
        public GW_FaultPolygon getFault(int nIdx)
        {
            if (nIdx >= 0 && nIdx < m_lstFault.Count)
            {
                return m_lstFault[nIdx];
            }

            return null;
        }

        public void clearFault()
        {
            m_lstFault.Clear();
        }
    }
}
