/*
 * Produces a permutation of row indices that orders two parallel float key lists. The first key
 * decides and the second breaks ties, each ascending or descending on its own. setKeyData keeps
 * the lists by reference, so later changes to them affect the next sort.
 */
using System;
using System.Collections.Generic;

namespace GW_Util
{
    /// <summary>
    /// 按两个关键字排序，得到排序后的下标
    /// </summary>
    public class GW_SortByTwoKey
    {
        private List<float> m_lstKey1 = new List<float>();
        private List<float> m_lstKey2 = new List<float>();

        public void setKeyData(List<float> lstKey1, List<float> lstKey2)
        {
            m_lstKey1 = lstKey1;
            m_lstKey2 = lstKey2;
        }

        public void sort(bool bAscending1, bool bAscending2, ref int[] arrSortIndex)
        {
            // Rows beyond the length of the shorter list are left out.
            int nCount = Math.Min(m_lstKey1.Count, m_lstKey2.Count);
            List<int> lstIndex = new List<int>();
            for (int i = 0; i < nCount; i++)
            {
                lstIndex.Add(i);
            }

            //稳定排序：先比较关键字1，相等时比较关键字2
            lstIndex.Sort((a, b) =>
            {
                int nRet = m_lstKey1[a].CompareTo(m_lstKey1[b]);
                if (!bAscending1)
                {
                    nRet = -nRet;
                }
                if (nRet == 0)
                {
                    nRet = m_lstKey2[a].CompareTo(m_lstKey2[b]);
                    if (!bAscending2)
                    {
                        nRet = -nRet;
                    }
                }
                // Falling back to the row index fixes the order of rows that are equal on both
                // keys, since List.Sort itself does not keep it.
                return nRet == 0 ? a.CompareTo(b) : nRet;
            });

            // The caller's array is reused when its length already matches, otherwise it is
            // replaced. Example: keys1 {2,1,2} and keys2 {5,9,3}, both ascending, give {1,2,0}.
            if (arrSortIndex == null || arrSortIndex.Length != nCount)
            {
                arrSortIndex = new int[nCount];
            }
            lstIndex.CopyTo(arrSortIndex);
        }
    }
}
