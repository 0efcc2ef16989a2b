/*
 * Loads well log images for one well from the database adapter, grouped by name. Setting the well
 * ID fetches the group names, selects the first group and loads its images. setCurrentGroup
 * switches to another known group and reloads. Readers then index into the current group's images.
 */
using GW_Util;
using System;
using System.Collections.Generic;

namespace GW_Model
{
    public class GW_WellLogImage : GW_Data
    {
        public List<gw_well_log_image> m_lstDataInCurrGroup = new List<gw_well_log_image>();

        private string m_strCurrGroup;
        private int m_nWellID = -1;
        private List<string> m_lstGroup = new List<string>();

        public GW_WellLogImage()
        {
        }

        public void setWellID(int nWellID)
        {
            m_nWellID = nWellID;

            // Both lists are cleared first, so a well with no groups ends with no images while
            // m_strCurrGroup keeps its previous name.
            m_lstGroup.Clear();
            m_lstDataInCurrGroup.Clear();
            bool bFind = GW_DatabaseAdapter.instance().getWellLogImageGroupInfo(m_nWellID, ref m_lstGroup);
            if (bFind && m_lstGroup.Count > 0)
            {
                m_strCurrGroup = m_lstGroup[0];
                load();
            }
        }

        public void setCurrentGroup(string strGroup)
        {
            // A name missing from the fetched groups is ignored, and the current group and images
            // stay as they are.
            if (m_lstGroup.Contains(strGroup))
            {
                m_strCurrGroup = strGroup;
                load();
            }
        }

        public override bool load()
        {
            return GW_DatabaseAdapter.instance().getWellLogImage(m_nWellID, m_strCurrGroup, ref m_lstDataInCurrGroup);
        }

        public List<string> getGroupName()
        {
            return m_lstGroup;
        }

        public bool getWellLogImageInCurrGroup(int nIdx, out gw_well_log_image refData)
        {
            if (nIdx >= 0 && nIdx < m_lstDataInCurrGroup.Count)
            {
                refData = m_lstDataInCurrGroup[nIdx];
                return true;
            }

            refData = default(gw_well_log_image);
            return false;
        }

        public int getWellLogImageCountInCurrGroup()
        {
            return m_lstDataInCurrGroup.Count;
        }
    }
}
