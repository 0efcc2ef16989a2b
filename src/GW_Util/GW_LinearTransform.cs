/*
 * Maps a value linearly between a source range and a destination range in either direction.
 * setCoord stores both ranges for the two transform methods to read, and until it is called both
 * ranges are [0,1], so the map is the identity.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 线性变换：[fSrcMin,fSrcMax] -> [fDestMin,fDestMax]
    /// </summary>
    public class GW_LinearTransform
    {
        private float m_fSrcMin = 0;
        private float m_fSrcMax = 1;
        private float m_fDestMin = 0;
        private float m_fDestMax = 1;

        public void setCoord(float fSrcMin, float fSrcMax, float fDestMin, float fDestMax)
        {
            m_fSrcMin = fSrcMin;
            m_fSrcMax = fSrcMax;
            m_fDestMin = fDestMin;
            m_fDestMax = fDestMax;
        }

        public void transSourceToDest(float fSource, ref float fDest)
        {
            // A zero-width source range would divide by zero, so every input maps to fDestMin
            // instead.
            if (m_fSrcMax == m_fSrcMin)
            {
                fDest = m_fDestMin;
                return;
            }
            // Example: source [0,10] and destination [100,200] turn fSource 5 into 100 + 5 * 100 /
            // 10 = 150, while inputs outside the source range extrapolate.
            fDest = m_fDestMin + (fSource - m_fSrcMin) * (m_fDestMax - m_fDestMin) / (m_fSrcMax - m_fSrcMin);
        }

        public void transDestToSource(float fDest, out float fSource)
        {
            if (m_fDestMax == m_fDestMin)
            {
                fSource = m_fSrcMin;
                return;
            }
            fSource = m_fSrcMin + (fDest - m_fDestMin) * (m_fSrcMax - m_fSrcMin) / (m_fDestMax - m_fDestMin);
        }
    }
}
