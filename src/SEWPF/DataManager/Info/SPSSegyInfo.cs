/*
 * Reference-type record of six integer auto-properties with no logic or validation.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class SPSSegyInfo
    {
        public int ShotId { get; set; }
        public int TraceCount { get; set; }
        public int SegYTraceInFile { get; set; }
        public int TraceHasInfoCount { get; set; }
        public int SegYFileIdx { get; set; }
        public int SeismicId { get; set; }
    }
}
