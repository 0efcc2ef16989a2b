/*
 * Reference-type record of an ID, a name and five doubles, with no logic; nothing checks StartDept
 * against StopDept.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class WellLoaderInfo
    {
        public int WellID { get; set; }
        public string WellName { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double BE { get; set; }
        public double StartDept { get; set; }
        public double StopDept { get; set; }
    }
}
