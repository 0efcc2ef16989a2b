/*
 * Reference-type record of two integers and two floats, with no logic.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class WellPathInfo
    {
        public int WellId { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public int No { get; set; }
    }
}
