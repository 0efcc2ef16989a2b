/*
 * Reference-type record; Data holds raw bytes by reference, unchecked against DataNum.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class TDCurveInfo
    {
        public string DeptMode { get; set; }
        public int DataNum { get; set; }
        public byte[] Data { get; set; }
        public int No { get; set; }
        public int WellId { get; set; }
    }
}
