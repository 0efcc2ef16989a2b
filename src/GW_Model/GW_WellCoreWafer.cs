/*
 * Holds the sidewall core data of one well, split into named groups, and keeps only the current
 * group's rows in memory. setWellID fetches the group names from GW_DatabaseAdapter and loads the
 * first group. setCurrentGroup and load then fetch the rows again for the chosen group, and the
 * index accessors read from that loaded list.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 岩石壁心类，表示一口井的岩石壁心数据
    /// </summary>
    public class GW_WellCoreWafer : GW_Data
    {
        /// <summary>
        /// 用户当前查看的分组
        /// </summary>
        private string m_strCurrGroup = null;

        /// <summary>
        /// 当前井号
        /// </summary>
        private int m_nWellID = -1;

        /// <summary>
        /// 该井包含的全部岩石壁心分组
        /// </summary>
        private List<string> m_lstGroup = new List<string>();

        /// <summary>
        /// 当前分组的岩石壁心数据
        /// </summary>
        private List<gw_well_core_wafer> m_lstDataInCurrGroup = new List<gw_well_core_wafer>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_WellCoreWafer()
        {
        }

        #region 设置读写对象


        /// <summary>
        /// 设置井的ID，并读取这口井的岩石壁心分组及第一组数据
        /// </summary>
        /// <param name="nWellID">井的ID</param>
        public void setWellID(int nWellID)
        {         
            m_nWellID = nWellID;
            // Both lists are emptied before the fetch, so a failed or empty result leaves no rows
            // from the previous well; m_strCurrGroup keeps its old value in that case.
            m_lstGroup.Clear();
            m_lstDataInCurrGroup.Clear();
            bool bRetVal = GW_DatabaseAdapter.instance().getWellCoreWaferGroupInfo(m_nWellID, ref m_lstGroup);
            if (bRetVal == true && m_lstGroup.Count > 0)
            {
                m_strCurrGroup = m_lstGroup[0];
                load();
            }
        }

        /// <summary>
        /// 设置当前查看的组
        /// </summary>
        /// <param name="strGroup">组名</param>
        public void setCurrentGroup(string strGroup)
        {
            // Names not among the fetched groups are ignored, so the current group and its rows
            // stay as they were.
            if (m_lstGroup.Contains(strGroup) == true)
            {
                m_strCurrGroup = strGroup;
                load();
            }
        }

        /// <summary>
        /// 读取当前组的岩石壁心数据
        /// </summary>
        /// <returns>读取成功返回true, 否则返回false</returns>
        public override bool load()
        {
            // Uses whatever m_strCurrGroup holds, which stays null until a group has been chosen.
            return GW_DatabaseAdapter.instance().getWellCoreWafer(m_nWellID, m_strCurrGroup, 
                ref m_lstDataInCurrGroup);
        }


        /// <summary>
        /// 获取所有分组
        /// </summary>
        /// <returns>分组变量列表</returns>
        public List<string> getGroupName()
        {
            // Returns the internal list itself, so changes the caller makes alter the group list
            // here.
            return m_lstGroup;
        }

        /// <summary>
        /// 获取当前组的某一个岩石壁心数据
        /// </summary>
        /// <param name="nIdx">数据索引</param>
        /// <param name="refData">数据所在的变量地址</param>
        /// <returns>获取成功返回true, 否则返回false</returns>
        public bool getCoreWaferInCurrGroup(int nIdx, out gw_well_core_wafer refData)
        {            
            if (nIdx >= 0 && nIdx < m_lstDataInCurrGroup.Count)
            {
                refData = m_lstDataInCurrGroup[nIdx];
                return true;
            }
            else
            {
                // Out of range gives a new default object and false; in range gives the stored
                // object itself rather than a copy.
                refData = new gw_well_core_wafer();
                return false;
            }
        }

        /// <summary>
        /// 获取当前分组里面的数据个数
        /// </summary>
        /// <returns>数据个数</returns>
        public int getCoreWaferCountInCurrGroup()
        {
            return m_lstDataInCurrGroup.Count;
        }
        #endregion

    }
}
