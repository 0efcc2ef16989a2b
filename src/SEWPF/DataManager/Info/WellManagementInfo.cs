/*
 * The outer class has no members of its own and only scopes WellManageInfo, a plain record of six
 * auto-properties with no logic.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class WellManagementInfo
    {

        public class WellManageInfo
        {
            public int PickSurfId { get; set; }
            public int PickObsNo { get; set; }
            public double PickDept { get; set; }
            public DateTime PickDate { get; set; }
            public string PickName { get; set; }
            public int No { get; set; }
        }
    }
}
