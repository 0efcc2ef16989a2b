/*
 * Holds only the nested MyDataRow, a DynamicObject whose values all live in one string-keyed
 * dictionary. Index access and member access through dynamic reach the same entries, so row["A"]
 * and row.A read and write one value.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace SEWPF.DataManager.Info
{
    /// <summary>
    /// SPS分页数据视图
    /// </summary>
    public class SPSPagedCollectionView
    {
        /// <summary>
        /// 一行数据：按列名存取（row["列名"] 或 row.列名）
        /// </summary>
        public class MyDataRow : DynamicObject
        {
            /// <summary>
            /// Keys use the default case-sensitive string comparer, so row.a and row.A are separate
            /// entries.
            /// </summary>
            private Dictionary<string, object> m_dicValue = new Dictionary<string, object>();

            public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
            {
                // Only the first index is used, through ToString, so row[5] and row["5"] share an
                // entry; a missing key returns false, which makes a dynamic read throw
                // RuntimeBinderException.
                return m_dicValue.TryGetValue(indexes[0].ToString(), out result);
            }

            public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value)
            {
                // Overwrites any existing value for the key and always succeeds.
                m_dicValue[indexes[0].ToString()] = value;
                return true;
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                return m_dicValue.TryGetValue(binder.Name, out result);
            }

            public override bool TrySetMember(SetMemberBinder binder, object value)
            {
                m_dicValue[binder.Name] = value;
                return true;
            }

            public override IEnumerable<string> GetDynamicMemberNames()
            {
                // Returns the live key collection, so names added later appear in it.
                return m_dicValue.Keys;
            }
        }
    }
}
