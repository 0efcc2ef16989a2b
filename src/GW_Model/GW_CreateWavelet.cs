/*
 * Fills a list with samples of a Ricker wavelet of the given main frequency, centred on the middle
 * sample.
 */
using System;
using System.Collections.Generic;

//*GW_CreateWavelet:
//*创建主频固定子波

namespace GW_Model
{
    public class GW_CreateWavelet
    {
        public static bool createRickWavelet(float fMainFreq, float fSampeRate, int nSampleNumber, ref List<float> refWavelet)
        {
            if (refWavelet == null)
            {
                return false;
            }

            refWavelet.Clear();

            for (int i = 0; i < nSampleNumber; i++)
            {
                // With 5 samples, integer division gives 5 / 2 = 2, so times run -2 to 2 sample
                // intervals and the peak value 1 lands at i = 2.
                float fTime = (i - nSampleNumber / 2) * fSampeRate;
                float fWaveletValue = (1 - 2 * (float)Math.Pow(3.1415926 * fMainFreq * fTime, 2)) * (float)Math.Exp(-(float)Math.Pow(3.1415926 * fMainFreq * fTime, 2));

                refWavelet.Add(fWaveletValue);
            }

            return true;
        }
    }
}
