/*
 * Prestack seismic dataset metadata: amplitude range and invalid marker, identifier, name and
 * path, inline and crossline ranges with increments, Z start, step and end, unit codes, azimuth,
 * offset and angle limits, type, traces per frame and a status code.
 */
using System;

namespace GW_Util
{
    public struct gw_prestack_seismic_info
    {
        public float m_fMaxAmp;
        public float m_fMinAmp;
        public float m_fInvalidValue;
        public int m_nID;
        public string m_strName;
        public string m_strPath;
        public int m_nMinInLine;
        public int m_nMinXLine;
        public int m_nInLineInc;
        public int m_nXLineInc;
        public int m_nMaxInLine;
        public int m_nMaxXLine;
        public float m_fStartZ;
        public float m_fZInc;
        public float m_fEndZ;
        public int m_nZUnitCode;
        public int m_nAmpUnitCode;
        /// <summary>
        /// The azimuth, offset and angle limits are declared as int, so they keep only whole
        /// values.
        /// </summary>
        public int m_fMinAzimuth;
        public int m_fMaxAzimuth;
        public int m_fMinOffset;
        public int m_fMaxOffset;
        public int m_fMinAngle;
        public int m_fMaxAngle;
        public int m_nType;
        public int m_nAzimuthUnitCode;
        public int m_nOffsetUnitCode;
        public int m_nAngleUnitCode;
        public int m_nTraceNumPerFrame;
        public int m_nStatus;
    }
}
