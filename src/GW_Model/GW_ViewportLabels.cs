/*
 * Holds a list of viewport text labels. addTextLabel appends to the current list, and the
 * TextLabel setter replaces the whole list, so later additions go into the new list.
 */
using System.Collections.Generic;
using GW_Util;
using System.Windows.Forms; 

namespace GW_Model
{
    public class GW_ViewportLabels:GW_Data
    {
        private List<gw_viewport_text_label> m_lstTextLabel = new List<gw_viewport_text_label>();

        public List<gw_viewport_text_label> TextLabel
        {
            set { m_lstTextLabel = value; }
            get { return m_lstTextLabel; }
        }

        public GW_ViewportLabels()
        {

        }

        public void addTextLabel(gw_viewport_text_label objPt)
        {
            m_lstTextLabel.Add(objPt);
        }
    }
}
