/*
 * Keeps an ordered, in-memory list of gw_cross_polygon objects for display and offers add, remove,
 * count, indexed lookup and clear on it. DataSource hands out that same list, so changes made
 * through it and through these methods show up in both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 显示的断层对象
    /// </summary>
    public class GW_CrossPolygons : GW_Data
    {
        #region 成员变量
        private List<gw_cross_polygon> m_lstCrossPolygon = new List<gw_cross_polygon>();
        /// <summary>
        /// Returns the live list, not a copy, so callers can enumerate or edit it directly.
        /// </summary>
        public List<gw_cross_polygon> DataSource
        {
            get
            {
                return m_lstCrossPolygon;
            }
        } 
        #endregion

        public GW_CrossPolygons()
            : base()
        { }

        #region 断层绘制

        /// <summary>
        /// 添加断层(增)
        /// </summary>
        /// <param name="refCrossPolygon"></param>
        public void addCrossPolygon(gw_cross_polygon refCrossPolygon)
        {
            m_lstCrossPolygon.Add(refCrossPolygon);
        }
        /// <summary>
        /// 删除一个断层(删)
        /// </summary>
        /// <param name="refCrossPolygon"></param>
        public void removeCrossPolygon(gw_cross_polygon refCrossPolygon)
        {
            // List.Remove drops only the first entry equal to the argument and does nothing if
            // none matches.
            m_lstCrossPolygon.Remove(refCrossPolygon);
        }
        /// <summary>
        /// 显示数据源中有多少条断层(查)
        /// </summary>
        /// <returns></returns>
        public int count()
        {
            return m_lstCrossPolygon.Count;
        }
        /// <summary>
        /// 显示数据源中的断层(查)
        /// </summary>
        /// <param name="nIdx"></param>
        /// <returns></returns>
        public gw_cross_polygon getCrossPolygon(int nIdx)
        {
            // An index that is negative or past the end yields null instead of throwing.
            if (nIdx >= 0 && nIdx < m_lstCrossPolygon.Count)
            {
                return m_lstCrossPolygon[nIdx];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 删除全部的断层(删)
        /// </summary>
        public void clearCrossPolygon()
        {
            m_lstCrossPolygon.Clear();
        }
        #endregion
    }
}
