/*
 * Reference-type trio of integers; nothing checks MinValue against MaxValue.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class SPSShotInfo
    {
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public int FieldGroupIndex { get; set; }
    }
}
