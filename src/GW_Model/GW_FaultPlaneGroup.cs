/*
 * Holds an ordered list of fault planes that callers add to, remove from and read by index. The
 * list is also exposed directly through FaultPlaneData, so changes made there show up here.
 */
using System;
using System.Collections.Generic;

namespace GW_Model
{
    public class GW_FaultPlaneGroup : GW_Data
    {
        public List<GW_FaultPlane> FaultPlaneData { get { return m_lstFaultPlane; } }

        private List<GW_FaultPlane> m_lstFaultPlane = new List<GW_FaultPlane>();

        public GW_FaultPlaneGroup()
        {
        }

        public void addFaultPlane(GW_FaultPlane refFaultPlane)
        {
            m_lstFaultPlane.Add(refFaultPlane);
        }

        public void removeFaultPlane(GW_FaultPlane refFaultPlane)
        {
            // List.Remove drops only the first matching reference, and it does nothing if the
            // plane is absent.
            m_lstFaultPlane.Remove(refFaultPlane);
        }

        public int count()
        {
            return m_lstFaultPlane.Count;
        }

        /// <summary>
        /// Negative or too-large indexes return null rather than throwing.
        /// </summary>
        public GW_FaultPlane getFaultPlane(int nIdx)
        {
            if (nIdx >= 0 && nIdx < m_lstFaultPlane.Count)
            {
                return m_lstFaultPlane[nIdx];
            }

            return null;
        }

        public void clearFaultPlane()
        {
            m_lstFaultPlane.Clear();
        }
    }
}
