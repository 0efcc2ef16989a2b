/*
 * Mutable record of 26 auto-properties with no logic or validation. No code here checks that the
 * in-line and cross-line minimums stay below their maximums, that InlineNumber or CrosslineNumber
 * match those spans, or that the start times precede the end times.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class GSeisLoadParameter
    {
        public long intFileSize { get; set; }
        public int intReSampleInterval { get; set; }
        public int intReSampleNumber { get; set; }
        public int traceNumber { get; set; }
        public float startTime { get; set; }
        public float endTime { get; set; }
        public double azimathInline { get; set; }
        public double azimathCrossline { get; set; }
        public int demision { get; set; }
        public int dataType { get; set; }
        public double cdpdistance { get; set; }
        public double linedistance { get; set; }
        public int InlineNumber { get; set; }
        public int CrosslineNumber { get; set; }
        public double centerx { get; set; }
        public double centery { get; set; }
        public int inlineMin { get; set; }
        public int inlineMax { get; set; }
        public int crosslineMin { get; set; }
        public int crosslineMax { get; set; }
        /// <summary>
        /// Starts null; the setter keeps the caller's array by reference, so later changes to that
        /// array show through here.
        /// </summary>
        public byte[] boundarybox { get; set; }
        public float dbload_startTime { get; set; }
        public float dbload_endTime { get; set; }
        public int tracedata_in_db { get; set; }
        public double ori_x { get; set; }
        public double ori_y { get; set; }
    }
}
