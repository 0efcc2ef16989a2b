/*
 * Reference-type record with no logic; its samples live in the ValueCurve_T held by ValueCurve,
 * which starts null, and nothing checks them against TopDepth, BottomDepth or SampleInter.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class LogCurveData
    {
        public int WellId { get; set; }
        public string LogName { get; set; }
        public double TopDepth { get; set; }
        public double BottomDepth { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public double InvalidValue { get; set; }
        public bool IsLinear { get; set; }
        public ValueCurve_T ValueCurve { get; set; }
        public double SampleInter { get; set; }
        public int Unit { get; set; }
    }
}
