/*
 * Holds a list of cross lines. addCrossLine skips items already present, and removeCrossLine
 * removes by equality. DataSource hands out the list itself, so a caller can replace or mutate it
 * without going through the duplicate check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Util;

namespace GW_Model
{
    public class GW_CrossLines : GW_Data
    {
        public List<gw_cross_line> DataSource
        {
            get
            {
                return m_lstSouceData;
            }
            set
            {
                m_lstSouceData = value;
            }
        }

        private List<gw_cross_line> m_lstSouceData = new List<gw_cross_line>();

        public GW_CrossLines()
        {
        }

        /// <summary>
        /// Contains scans the whole list, so every add costs time in proportion to the list's
        /// length.
        /// </summary>
        public void addCrossLine(gw_cross_line objLine)
        {
            if (!m_lstSouceData.Contains(objLine))
            {
                m_lstSouceData.Add(objLine);
            }
        }

        /// <summary>
        /// List.Remove drops only the first equal entry; later duplicates, possible only through
        /// DataSource, stay in the list.
        /// </summary>
        public void removeCrossLine(gw_cross_line objLine)
        {
            if (m_lstSouceData.Contains(objLine))
            {
                m_lstSouceData.Remove(objLine);
            }
        }
    }
}
