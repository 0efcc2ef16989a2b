/*
 * Reference-type record of fifteen auto-properties with no logic; DeptUnit is a string while
 * DeptMode and the other codes are integers. Nothing checks TopDepth against BaseDepth or MinValue
 * against MaxValue.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class LogCurveInfo
    {
        public int CurveID { get; set; }
        public int NameId { get; set; }
        public int CurveVID { get; set; }
        public string Name { get; set; }
        public double TopDepth { get; set; }
        public double BaseDepth { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public int DeptMode { get; set; }
        public string DeptUnit { get; set; }
        public int LogCurveType { get; set; }
        public int AccessMode { get; set; }
        public int DataNums { get; set; }
        public int StorageDirection { get; set; }
        public int No { get; set; }
    }
}
