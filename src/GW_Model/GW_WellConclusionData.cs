/*
 * Keeps one named kind of conclusion for one well as a list of depth intervals, and tracks the
 * lowest and highest conclusion code in use. Each interval has top and bottom measured and
 * vertical depths, a conclusion code and a colour. The well ID and name() choose the rows:
 * readData fills the list from GW_DatabaseAdapter and save writes it back, so setWellID must come
 * before either. addStrata and setStrata put in one interval and cut, shorten or drop the
 * intervals it overlaps. Edits set m_bDataChanged, which a successful save clears; the Type string
 * goes only to XML.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 井的结论数据类，用于实现井的每一类的结论数据，比如层位结论数据、油气迹象结论数据等
    /// </summary>
    public class GW_WellConclusionData : GW_Data
    {
        /// <summary>
        /// 结论数据的最小数值
        /// </summary>
        protected int m_nMinNumber = 0;

        /// <summary>
        /// 结论数据的最大数值
        /// </summary>
        protected int m_nMaxNumber = 1;

        /// <summary>
        /// 结论数据类型
        /// </summary>
        protected string m_strType = "";

        /// <summary>
        /// 井ID
        /// </summary>
        protected int m_nWellID = -1;

        /// <summary>
        /// 结论数据列表
        /// </summary>
        protected List<gw_well_conclusion_data> m_lstStrataData = new List<gw_well_conclusion_data>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_WellConclusionData()
        {
        }

        /// <summary>
        /// 设置结论数据
        /// </summary>
        /// <param name="lstStrataData">结论数据</param>
        public void setStrataData(ref List<gw_well_conclusion_data> lstStrataData)
        {
            // The field now refers to the caller's list itself, not a copy, so later edits made
            // here change that list too.
            m_lstStrataData = lstStrataData;
            // With an empty list computeMinMaxNumber changes nothing, so the previous minimum and
            // maximum stay in place.
            computeMinMaxNumber();
        }

        /// <summary>
        /// 设置结论数据所属的井ID
        /// </summary>
        /// <param name="nWellID">井数据ID</param>
        public void setWellID(int nWellID)
        {
            m_nWellID = nWellID;
        }

        /// <summary>
        /// 设置结论数据的类型
        /// </summary>
        /// <param name="strType">结论数据类型字符串</param>
        public void setType(string strType)
        {
            m_strType = strType;
        }

        /// <summary>
        /// 获取结论数据的类型
        /// </summary>
        /// <returns>结论数据类型字符串</returns>
        public string type()
        {
            return m_strType;
        }

        /// <summary>
        /// 获取最小结论数据编码
        /// </summary>
        /// <returns>结论数据编码</returns>
        public int getMinNumber()
        {
            return m_nMinNumber;
        }

        /// <summary>
        /// 获取最大结论数据编码
        /// </summary>
        /// <returns>结论数据编码</returns>
        public int getMaxNumber()
        {
            return m_nMaxNumber;
        }

        /// <summary>
        /// 从数据库中读取结论数据
        /// </summary>
        public void readData()
        {
            // Clearing first means that without a well ID (-1) or a name the object ends up empty
            // rather than keeping the old rows.
            m_lstStrataData.Clear();
            if (m_nWellID == -1 || name() == null)
            {
                return;
            }
            // The adapter fills the list by reference, keyed on well ID and conclusion name; the
            // bounds are then rebuilt from what it returned.
            GW_DatabaseAdapter.instance().getConclusionData(m_nWellID, name(), ref m_lstStrataData);
            computeMinMaxNumber();
        }

        /// <summary>
        /// 计算最小和最大结论数据编码
        /// </summary>
        private void computeMinMaxNumber()
        {
            // The first element sets both bounds and later ones widen them; codes 3, 1, 5 give min
            // 1 and max 5.
            for (int i = 0; i < m_lstStrataData.Count; i++)
            {
                if (i == 0)
                {
                    m_nMinNumber = m_lstStrataData[i].m_nConclusionCode;
                    m_nMaxNumber = m_lstStrataData[i].m_nConclusionCode;
                }
                else
                {
                    if (m_lstStrataData[i].m_nConclusionCode < m_nMinNumber)
                    {
                        m_nMinNumber = m_lstStrataData[i].m_nConclusionCode;
                    }
                    if (m_lstStrataData[i].m_nConclusionCode > m_nMaxNumber)
                    {
                        m_nMaxNumber = m_lstStrataData[i].m_nConclusionCode;
                    }
                }
            }
        }

        /// <summary>
        /// 增加一条地层数据
        /// </summary>
        /// <param name="refData">新的数据</param>
        public void addStrata(gw_well_conclusion_data refData)
        {
            // The new interval gets this object's name and well ID, so it is saved under the same
            // key as the other rows.
            refData.m_strName = name();
            refData.m_nWellID = m_nWellID;

            // The first interval sets both bounds and later ones only widen them; bounds 2..4 and
            // a new code 6 give 2..6.
            if (getStrataCount() == 0)
            {
                m_nMinNumber = refData.m_nConclusionCode;
                m_nMaxNumber = refData.m_nConclusionCode;
            }
            else
            {
                if (refData.m_nConclusionCode < m_nMinNumber)
                {
                    m_nMinNumber = refData.m_nConclusionCode;
                }
                if (refData.m_nConclusionCode > m_nMaxNumber)
                {
                    m_nMaxNumber = refData.m_nConclusionCode;
                }
            }

            // First pass: an existing interval that strictly contains the new one is split in two.
            // For existing 100–200 and new 120–150, a 150–200 copy with the old code and colour is
            // appended, and the original is cut to 100–120. Walking backward keeps the appended
            // piece, which lands past i, from being checked again.
            for (int i = m_lstStrataData.Count - 1; i >= 0; i--)
            {
                if (refData.m_fTopMD > m_lstStrataData[i].m_fTopMD &&
                    refData.m_fTopMD < m_lstStrataData[i].m_fBottomMD &&
                    refData.m_fBottomMD > m_lstStrataData[i].m_fTopMD &&
                    refData.m_fBottomMD < m_lstStrataData[i].m_fBottomMD)
                {
                    gw_well_conclusion_data tempData = new gw_well_conclusion_data();
                    tempData.m_nWellID = m_nWellID;
                    tempData.m_strName = name();
                    tempData.m_fTopMD = refData.m_fBottomMD;
                    tempData.m_fTopTVD = refData.m_fBottomTVD;
                    tempData.m_fBottomMD = m_lstStrataData[i].m_fBottomMD;
                    tempData.m_fBottomTVD = m_lstStrataData[i].m_fBottomTVD;
                    tempData.m_nConclusionCode = m_lstStrataData[i].m_nConclusionCode;
                    tempData.m_refColor = m_lstStrataData[i].m_refColor;
                    m_lstStrataData.Add(tempData);

                    m_lstStrataData[i].m_fBottomMD = refData.m_fTopMD;
                    m_lstStrataData[i].m_fBottomTVD = refData.m_fTopTVD;
                }
            }

            // Second pass: intervals wholly inside the new range, ends included, are removed, and
            // partial overlaps are shortened to its edge. With new 120–150, an existing 80–130
            // becomes 80–120 and 140–180 becomes 150–180. The two split pieces already touch the
            // edges and are left alone. The backward order keeps RemoveAt from shifting indexes
            // not yet visited.
            for (int i = m_lstStrataData.Count - 1; i >= 0; i--)
            {
                if (m_lstStrataData[i].m_fTopMD >= refData.m_fTopMD &&
                    m_lstStrataData[i].m_fTopMD <= refData.m_fBottomMD &&
                    m_lstStrataData[i].m_fBottomMD >= refData.m_fTopMD &&
                    m_lstStrataData[i].m_fBottomMD <= refData.m_fBottomMD)
                {
                    m_lstStrataData.RemoveAt(i);
                }
                else
                {
                    if (m_lstStrataData[i].m_fTopMD >= refData.m_fTopMD && m_lstStrataData[i].m_fTopMD < refData.m_fBottomMD)
                    {
                        m_lstStrataData[i].m_fTopMD = refData.m_fBottomMD;
                        m_lstStrataData[i].m_fTopTVD = refData.m_fBottomTVD;
                    }
                    if (m_lstStrataData[i].m_fBottomMD > refData.m_fTopMD && m_lstStrataData[i].m_fBottomMD <= refData.m_fBottomMD)
                    {
                        m_lstStrataData[i].m_fBottomMD = refData.m_fTopMD;
                        m_lstStrataData[i].m_fBottomTVD = refData.m_fTopTVD;
                    }
                }
            }

            // The new interval goes at the end; the list is not re-sorted by depth.
            m_lstStrataData.Add(refData);
            m_bDataChanged = true;
        }

        /// <summary>
        /// 获取一条地层数据
        /// </summary>
        /// <param name="nIdx">数据索引</param>
        /// <param name="refData">数据对应的变量地址</param>
        /// <returns>读取成功返回true, 否则返回false</returns>
        public bool getStrata(int nIdx, out gw_well_conclusion_data refData)
        {
            if (nIdx >= 0 && nIdx < m_lstStrataData.Count)
            {
                // This is the stored object itself, so changing its fields changes the list
                // without setting m_bDataChanged.
                refData = m_lstStrataData[nIdx];
                return true;
            }
            else
            {
                // Out of range gives a fresh default object rather than null, and the false return
                // is the signal.
                refData = new gw_well_conclusion_data();
                return false;
            }
        }

        /// <summary>
        /// 获取一条地层数据
        /// </summary>
        /// <param name="nIdx">数据索引</param>
        /// <returns>获取到的数据指针</returns>
        public gw_well_conclusion_data getStrata(int nIdx)
        {
            if (nIdx >= 0 && nIdx < m_lstStrataData.Count)
            {
                return m_lstStrataData[nIdx];
            }
            else
            {
                // This overload signals an out-of-range index with null instead.
                return null;
            }
        }

        /// <summary>
        /// 获取一条数据，同时删除该行数据
        /// </summary>
        /// <param name="nIdx">数据索引</param>
        /// <returns>获取到的数据，失败返回null</returns>
        public gw_well_conclusion_data pickStrata(int nIdx)
        {
            gw_well_conclusion_data result = null;
            if (nIdx >= 0 && nIdx < m_lstStrataData.Count)
            {
                // The result is a new object holding copied fields, so later edits to the list do
                // not reach it.
                result = new gw_well_conclusion_data();
                result.m_strName = m_lstStrataData[nIdx].m_strName;
                result.m_nWellID = m_lstStrataData[nIdx].m_nWellID;
                result.m_fBottomMD = m_lstStrataData[nIdx].m_fBottomMD;
                result.m_fBottomTVD = m_lstStrataData[nIdx].m_fBottomTVD;
                result.m_fTopMD = m_lstStrataData[nIdx].m_fTopMD;
                result.m_fTopTVD = m_lstStrataData[nIdx].m_fTopTVD;
                result.m_nConclusionCode = m_lstStrataData[nIdx].m_nConclusionCode;
                result.m_refColor = m_lstStrataData[nIdx].m_refColor;
                m_lstStrataData.RemoveAt(nIdx);
                m_bDataChanged = true;
            }
            return result;
        }

        /// <summary>
        /// 删除一条地层数据
        /// </summary>
        /// <param name="nIdx">数据所引</param>
        /// <returns>删除成功返回true, 否则false</returns>
        public bool removeStrata(int nIdx)
        {
            if (nIdx >= 0 && nIdx < m_lstStrataData.Count)
            {
                // Removal leaves m_nMinNumber and m_nMaxNumber as they were; only setStrataData
                // and readData rebuild them from the list.
                m_lstStrataData.RemoveAt(nIdx);
                m_bDataChanged = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置一条地层数据
        /// </summary>
        /// <param name="nIdx">数据索引</param>
        /// <param name="refData">设置的数据</param>
        /// <returns>设置成功返回true,有异常返回false</returns>
        public bool setStrata(int nIdx, gw_well_conclusion_data refData)
        {
            if (nIdx >= 0 && nIdx < m_lstStrataData.Count)
            {
                // Bounds are only widened here, never narrowed, even though the entry at nIdx is
                // being replaced.
                if (refData.m_nConclusionCode < m_nMinNumber)
                {
                    m_nMinNumber = refData.m_nConclusionCode;
                }
                if (refData.m_nConclusionCode > m_nMaxNumber)
                {
                    m_nMaxNumber = refData.m_nConclusionCode;
                }

                // Works like the first pass in addStrata, but it skips the slot being replaced and
                // counts equal ends as inside. So an existing 100–200 with new 100–150 is cut to
                // 100–100, and a 150–200 copy is appended. The next pass then removes the
                // zero-length 100–100.
                for (int x = m_lstStrataData.Count - 1; x >= 0; x--)
                {
                    if (x != nIdx &&
                        refData.m_fTopMD >= m_lstStrataData[x].m_fTopMD &&
                        refData.m_fTopMD <= m_lstStrataData[x].m_fBottomMD &&
                        refData.m_fBottomMD >= m_lstStrataData[x].m_fTopMD &&
                        refData.m_fBottomMD <= m_lstStrataData[x].m_fBottomMD)
                    {
                        gw_well_conclusion_data tempData = new gw_well_conclusion_data();
                        tempData.m_nWellID = m_nWellID;
                        tempData.m_strName = name();
                        tempData.m_fTopMD = refData.m_fBottomMD;
                        tempData.m_fTopTVD = refData.m_fBottomTVD;
                        tempData.m_fBottomMD = m_lstStrataData[x].m_fBottomMD;
                        tempData.m_fBottomTVD = m_lstStrataData[x].m_fBottomTVD;
                        tempData.m_nConclusionCode = m_lstStrataData[x].m_nConclusionCode;
                        tempData.m_refColor = m_lstStrataData[x].m_refColor;
                        m_lstStrataData.Add(tempData);

                        m_lstStrataData[x].m_fBottomMD = refData.m_fTopMD;
                        m_lstStrataData[x].m_fBottomTVD = refData.m_fTopTVD;
                    }
                }

                // Entries wholly inside the new range are removed. Partial overlaps are trimmed,
                // but here only when an end lies strictly inside the range.
                for (int x = m_lstStrataData.Count - 1; x >= 0; x--)
                {
                    if (x != nIdx)
                    {
                        if (m_lstStrataData[x].m_fTopMD >= refData.m_fTopMD &&
                            m_lstStrataData[x].m_fTopMD <= refData.m_fBottomMD &&
                            m_lstStrataData[x].m_fBottomMD >= refData.m_fTopMD &&
                            m_lstStrataData[x].m_fBottomMD <= refData.m_fBottomMD)
                        {
                            m_lstStrataData.RemoveAt(x);
                            if (x < nIdx)
                            {
                                // A removal below nIdx shifts the target slot down by one, so nIdx
                                // is lowered to keep pointing at the entry being replaced.
                                nIdx--;
                            }
                        }
                        else
                        {
                            if (m_lstStrataData[x].m_fTopMD > refData.m_fTopMD && m_lstStrataData[x].m_fTopMD < refData.m_fBottomMD)
                            {
                                m_lstStrataData[x].m_fTopMD = refData.m_fBottomMD;
                                m_lstStrataData[x].m_fTopTVD = refData.m_fBottomTVD;
                            }
                            if (m_lstStrataData[x].m_fBottomMD > refData.m_fTopMD && m_lstStrataData[x].m_fBottomMD < refData.m_fBottomMD)
                            {
                                m_lstStrataData[x].m_fBottomMD = refData.m_fTopMD;
                                m_lstStrataData[x].m_fBottomTVD = refData.m_fTopTVD;
                            }
                        }
                    }
                }
                // The slot receives refData itself; unlike addStrata, its name and well ID are not
                // filled in here.
                m_lstStrataData[nIdx] = refData;
                m_bDataChanged = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取地层数据个数
        /// </summary>
        /// <returns>地层数据的个数</returns>
        public int getStrataCount()
        {
            return m_lstStrataData.Count;
        }

        /// <summary>
        /// 清除地层数据
        /// </summary>
        public void clearStrata()
        {
            m_lstStrataData.Clear();
            // Marking the data changed means a later save sends the empty list to the adapter.
            m_bDataChanged = true;
        }

        /// <summary>
        /// 保存数据信息到数据库
        /// </summary>
        /// <returns>成功返回true,否则返回false</returns>
        public override bool save()
        {
            // The dirty flag becomes the inverse of the adapter's result: it is cleared on success
            // and set on failure, even if nothing had changed.
            m_bDataChanged = !GW_DatabaseAdapter.instance().saveConclusionData(m_nWellID, name(), ref m_lstStrataData);
            return !m_bDataChanged;
        }

        /// <summary>
        /// 保存井信息到xml文件
        /// </summary>
        /// <param name="doc">xml文件索引</param>
        /// <param name="ele">xml节点</param>
        public override void saveToXML(XmlDocument doc, XmlElement ele)
        {
            // The base class writes its own attributes first; only Type is added here.
            base.saveToXML(doc, ele);
            ele.SetAttribute("Type", m_strType);
        }

    }
}
