/*
 * The outer class only scopes WellPathLoadInfoTwo, whose Data_Blob bytes are not checked against
 * Point_Num or the depth values.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class WellPathObjInfo
    {

        public class WellPathLoadInfoTwo
        {
            public int No { get; set; }
            public float Depth_From { get; set; }
            public float Depth_To { get; set; }
            public int Point_Num { get; set; }
            public byte[] Data_Blob { get; set; }
            public int WellId { get; set; }
        }
    }
}
