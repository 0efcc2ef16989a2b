/*
 * Keeps an ordered list of well top records. Access by index through get, set and remove returns
 * false on an out-of-range index instead of throwing, and getTopsByPickSurfID returns the first
 * record with a given pick surface ID. clone gives a new object with the same records in the same
 * order and the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 井分层对象，主要用于井分层管理站
    /// </summary>
    public class GW_WellTops : GW_Data
    {
        private List<gw_well_top_data> m_lstTops = new List<gw_well_top_data>();

        public GW_WellTops()
        {
        }

        public override GW_Data clone()
        {
            GW_WellTops objTops = new GW_WellTops();
            for (int i = 0; i < m_lstTops.Count; ++i)
            {
                objTops.addTops(m_lstTops[i]);
            }
            objTops.setName(name());

            return objTops;
        }

        //在末尾增加一条分层数据
        public void addTops(gw_well_top_data refData)
        {
            m_lstTops.Add(refData);
        }

        /// <summary>
        /// Returns the first match only. On a miss, refData is a default-constructed record and the
        /// result is false.
        /// </summary>
        public bool getTopsByPickSurfID(int nPickSurfID, out gw_well_top_data refData)
        {
            for(int i = 0; i < m_lstTops.Count; ++i)
            {
                if(m_lstTops[i].m_nPickSurfID == nPickSurfID)
                {
                    refData = m_lstTops[i];
                    return true;
                }
            }
            refData = new gw_well_top_data();
            return false;
        }

        //得到1条个分层深度，根据下标nIdx，如果nIdx超出范围，函数返回false，成功返回true
        public bool getTops(int nIdx, out gw_well_top_data refData)
        {
            if (nIdx >= 0 && nIdx < m_lstTops.Count)
            {
                refData = m_lstTops[nIdx];
                return true;
            }
            refData = new gw_well_top_data();
            return false;
        }

        //设置1条个分层深度，根据下标nIdx，如果nIdx超出范围，函数返回false，成功返回true
        public bool setTops(int nIdx, ref gw_well_top_data refData)
        {
            if (nIdx >= 0 && nIdx < m_lstTops.Count)
            {
                // Replaces the record at nIdx; refData itself isn't modified despite being passed
                // by ref.
                m_lstTops[nIdx] = refData;
                return true;
            }
            return false;
        }

        //得到分层数据个数
        public int getTopsCount()
        {
            return m_lstTops.Count;
        }

        //移除个分层深度
        public bool removeTops(int nIdx)
        {
            if (nIdx >= 0 && nIdx < m_lstTops.Count)
            {
                // Later records move down one place, so any index taken before the removal may now
                // point at a different record.
                m_lstTops.RemoveAt(nIdx);
                return true;
            }
            return false;
        }

        //清空所有分层深度
        public void clearTops()
        {
            m_lstTops.Clear();
        }

    }
}
