/*
 * Time-depth table metadata for a well: identifiers, a check shot flag, depth datum and mode,
 * shift, source depth and offset, name, sample count and bytes used, time and depth unit codes,
 * and an invalid-value marker.
 */
using System;

namespace GW_Util
{
    public struct gw_time_depth_info
    {
        public int m_nID;
        public int m_nWellID;
        public int m_nCheckShotFlag;
        public double m_fDepthDatum;
        public string m_strDepthMode;
        public double m_fShiftValue;
        public double m_fSourceDepth;
        public double m_fSourceOffset;
        public string m_strName;
        public int m_nTotalSamples;
        public int m_nBytesUsed;
        public int m_nTimeUnit;
        public int m_nDepthUnit;
        public double m_fInvalid;
    }
}
