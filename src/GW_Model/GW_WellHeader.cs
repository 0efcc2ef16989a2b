/*
 * Holds one well header record. setWellHeader stores it and copies its name and ID into the base
 * name and DataID, so those stay in step with the header only when it is set through this method.
 */
using GW_Util;

namespace GW_Model
{
    public class GW_WellHeader : GW_Data
    {
        private gw_well_header_info m_refHeader;
        public gw_well_header_info Header
        {
            get
            {
                return m_refHeader;
            }
        }

        public GW_WellHeader()
        {
        }

        public void setWellHeader(gw_well_header_info objHeader)
        {
            m_refHeader = objHeader;
            setName(m_refHeader.m_strName);
            DataID = objHeader.m_nID;
        }

        public gw_well_header_info getWellHeader()
        {
            return m_refHeader;
        }
    }
}
