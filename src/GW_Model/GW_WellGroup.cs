/*
 * Gathers GW_Well objects under one node by holding them in a list that callers add to, remove
 * from and read by index; WellData and count both work on that same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GW_Model
{
    /// <summary>
    /// 井分组类，用于井编辑器可以将一组井的放到一个节点下显示
    /// </summary>
    public class GW_WellGroup : GW_Data
    {
        #region 成员变量
        /// <summary>
        /// 该组下的井信息
        /// </summary>
        private List<GW_Well> m_lstWell = new List<GW_Well>();
        #endregion

        #region 属性
        /// <summary>
        /// 该组下的井信息
        /// </summary>
        public List<GW_Well> WellData
        {
            // This is the internal list, not a copy, so callers can change the group through it.
            get { return m_lstWell; }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_WellGroup()
        {
        }

        /// <summary>
        /// 增加一口井到分组
        /// </summary>
        /// <param name="refWell">井的指针</param>
        public void addWell(GW_Well refWell)
        {
            // There is no duplicate check, so the same well can be added twice.
            m_lstWell.Add(refWell);
        }

        /// <summary>
        /// 删除一口井
        /// </summary>
        /// <param name="refWell">井对象</param>
        public void removeWell(GW_Well refWell)
        {
            // List.Remove drops only the first occurrence of this reference and does nothing if it
            // is absent.
            m_lstWell.Remove(refWell);
        }

        /// <summary>
        /// 删除一口井
        /// </summary>
        /// <param name="nWellID">井ID</param>
        public void removeWell(int nWellID)
        {
            // Every well whose header DataID matches is removed, not just the first; walking
            // backward keeps RemoveAt from skipping entries.
            for (int i = m_lstWell.Count - 1; i >= 0; i--)
            {
                if (m_lstWell[i].m_refWellHeader.DataID == nWellID)
                {
                    m_lstWell.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// 获取井数量
        /// </summary>
        /// <returns>井数量</returns>
        public int count()
        {
            return m_lstWell.Count;
        }

        /// <summary>
        /// 获取井
        /// </summary>
        /// <param name="nIdx">井索引</param>
        /// <returns>井对象</returns>
        public GW_Well getWell(int nIdx)
        {
            if (nIdx >= 0 && nIdx < m_lstWell.Count)
            {
                return m_lstWell[nIdx];
            }
            // An out-of-range index returns null instead of throwing.
            return null;
        }

        /// <summary>
        /// 清除该组下的全部井
        /// </summary>
        public void clearWell()
        {
            m_lstWell.Clear();
        }
        #endregion
    }
}
