/*
 * Reference-type triple of WellID, PickName and Dept, with no logic.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class PickLoaderInfo
    {
        public int WellID { get; set; }
        public string PickName { get; set; }
        public double Dept { get; set; }
    }
}
