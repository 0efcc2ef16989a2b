/*
 * Keeps the process-wide list of well conclusion class definitions, each keyed by an integer Code.
 * The list is loaded from the database adapter when the singleton is first created, and save
 * writes it back. Lookups by code scan the list and use the first match. addWellStrataDefine
 * refuses a code already present, and createNumber hands out the lowest free code from 0 up to
 * m_nMaxNumber, raising that limit when the whole range is taken. clone builds a separate,
 * non-singleton object through the private constructor; that constructor also reads the database,
 * and the clone's list is then replaced by setStrataClass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GW_Util;

namespace GW_Model
{
    public class GW_WellConclusionClass : GW_Data
    {
        /// <summary>
        /// 中心(单例)模式，得到GW_WellConclusionClass对象
        /// </summary>
        /// <returns></returns>
        public static GW_WellConclusionClass instance()
        {
            // The outer check avoids taking the lock once the instance exists; the inner check
            // stops two threads that both passed the outer check from each building an instance.
            // The first call performs the database load.
            if(m_refInstance == null)
            {
                lock(locker)
                {
                    if(m_refInstance == null)
                    {
                        m_refInstance = new GW_WellConclusionClass();
                    }
                }
            }

            return m_refInstance;
        }

        public override GW_Data clone()
        {
            // The private constructor loads the list from the database first; setStrataClass then
            // replaces it with copies of this object's entries.
            GW_WellConclusionClass objConclusion = new GW_WellConclusionClass();
            objConclusion.setStrataClass(m_lstWellConclusionClass);
            objConclusion.setMaxNumber(m_nMaxNumber);
            objConclusion.setName(name());
            return objConclusion;
        }

        /// <summary>
        /// The list is passed by ref, so the adapter's call can replace this object's list.
        /// </summary>
        public override bool save()
        {
            return GW_DatabaseAdapter.instance().saveConclusionClass(ref m_lstWellConclusionClass);
        }

        /// <summary>
        /// 设置地质分层定义数据
        /// </summary>
        /// <param name="lstStrataClass">列表</param>
        public void setStrataClass(List<gw_well_conclusion_class> lstStrataClass)
        {
            // Each entry is copied field by field into a new object, so later edits to the
            // caller's entries don't reach this list. Duplicate codes in the input are kept as
            // given.
            m_lstWellConclusionClass.Clear();
            for (int i = 0; i < lstStrataClass.Count; ++i)
            {
                gw_well_conclusion_class objStrataData = new gw_well_conclusion_class();
                objStrataData.ID = lstStrataClass[i].ID;
                objStrataData.Name = lstStrataClass[i].Name;
                objStrataData.Color = lstStrataClass[i].Color;
                objStrataData.Description = lstStrataClass[i].Description;
                objStrataData.Type = lstStrataClass[i].Type;
                objStrataData.Type_SubID = lstStrataClass[i].Type_SubID;
                objStrataData.FillStyle = lstStrataClass[i].FillStyle;
                objStrataData.Code = lstStrataClass[i].Code;
                objStrataData.GroupName = lstStrataClass[i].GroupName;
                objStrataData.Math = lstStrataClass[i].Math;

                m_lstWellConclusionClass.Add(objStrataData);
            }
        }        

        public void setMaxNumber(int nNumber)
        {
            m_nMaxNumber = nNumber;
        }

        public int getMaxNumber()
        {
            return m_nMaxNumber;
        }

        public List<gw_well_conclusion_class> Data
        {
            get
            {
                return m_lstWellConclusionClass;
            }
        }

        /// <summary>
        /// 增加井地质分层定义
        /// </summary>
        /// <param name="objData">井分层定义数据</param>
        /// <returns>true：增加成功，false：增加失败（已经存在相同的井分层定义值）</returns>
        public bool addWellStrataDefine(gw_well_conclusion_class objData)
        {
            // On success the given object itself is stored, not a copy, so later edits by the
            // caller show up in this list.
            if (findByNumber(objData.Code) == null)
            {
                m_lstWellConclusionClass.Add(objData);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 清除列表中的所有地质分层定义数据
        /// </summary>
        public void clear()
        {
            m_lstWellConclusionClass.Clear();
        }

        /// <summary>
        /// 删除指定number的地质分层定义
        /// </summary>
        /// <param name="nNumber">号码</param>
        public void removeByNumber(int nNumber)
        {
            // Walks backward so that RemoveAt doesn't shift an unchecked entry into the current
            // index; every entry with the code is removed.
            for (int i = m_lstWellConclusionClass.Count - 1; i >= 0; --i)
            {
                if (m_lstWellConclusionClass[i].Code == nNumber)
                {
                    m_lstWellConclusionClass.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 通过分层号来获取地质分层信息
        /// </summary>
        /// <param name="nNumber">号码</param>
        /// <returns>分层信息指针</returns>
        public gw_well_conclusion_class findByNumber(int nNumber)
        {
            // Returns the first entry with the code, or null when none matches.
            gw_well_conclusion_class objData = null;
            for (int i = 0; i < m_lstWellConclusionClass.Count; ++i)
            {
                if (m_lstWellConclusionClass[i].Code == nNumber)
                {
                    objData = m_lstWellConclusionClass[i];
                    break;
                }
            }
            return objData;
        }

        /// <summary>
        /// 通过分层号来得到颜色
        /// </summary>
        /// <param name="nNumber">号码</param>
        /// <param name="refColor">颜色</param>
        /// <returns>true成功，false失败（没有找到对应井地质分层定义）</returns>
        public bool getColorByNumber(int nNumber, ref Color refColor)
        {
            // refColor is left unchanged when no entry matches.
            for (int i = 0; i < m_lstWellConclusionClass.Count; ++i)
            {
                if (m_lstWellConclusionClass[i].Code == nNumber)
                {
                    refColor = m_lstWellConclusionClass[i].Color;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 通过分层号来得到名称
        /// </summary>
        /// <param name="nNumber">号码</param>
        /// <param name="refName">名称</param>
        /// <returns>true成功，false失败（没有找到对应井地质分层定义）</returns>
        public bool getNameByNumber(int nNumber, ref string refName)
        {
            // refName is left unchanged when no entry matches.
            for (int i = 0; i < m_lstWellConclusionClass.Count; ++i)
            {
                if (m_lstWellConclusionClass[i].Code == nNumber)
                {
                    refName = m_lstWellConclusionClass[i].Name;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: with codes 0, 1 and 3 in use it returns 2. If every code from 0 to m_nMaxNumber
        /// is taken, the limit rises by one and the new limit is returned, e.g. 10001. Nothing is
        /// added to the list, so two calls in a row give the same number.
        /// </summary>
        public int createNumber()
        {
            int nNumber = -1;
            for (int i = 0; i <= m_nMaxNumber; ++i)
            {
                if (findByNumber(i) == null)
                {
                    nNumber = i;
                    break;
                }
            }
            if (nNumber == -1)
            {
                ++m_nMaxNumber;
                nNumber = m_nMaxNumber;
            }
            return nNumber;
        }

        #region private

        /// <summary>
        /// Upper end of the range createNumber searches for a free code.
        /// </summary>
        private int m_nMaxNumber = 10000;
        List<gw_well_conclusion_class> m_lstWellConclusionClass = new List<gw_well_conclusion_class>();
        /// <summary>
        /// Private, so outside code gets the shared object through instance; only clone makes
        /// further objects.
        /// </summary>
        private GW_WellConclusionClass()
        {
            GW_DatabaseAdapter.instance().getConclusionClass(ref m_lstWellConclusionClass);
        }

        private static GW_WellConclusionClass m_refInstance = null;
        private static readonly object locker = new object();

        #endregion
    }
}
