/*
 * Reference-type record with no logic; LineName and PointNumber are strings, so no numeric parsing
 * happens here.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class SPSDataInfo
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double SurfaceEvation { get; set; }
        public string LineName { get; set; }
        public string PointNumber { get; set; }
    }
}
