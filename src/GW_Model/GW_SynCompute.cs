/*
 * Builds a one-trace synthetic seismogram from an impedance log. Log depths become vertical depths
 * and then times in milliseconds, and the impedance is resampled on the wavelet's time grid.
 * Reflection coefficients are taken between neighbouring samples and convolved with the centred
 * wavelet. The result replaces any traces in refSynTrace, which is created when null.
 */
using System;
using System.Collections.Generic;
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 合成地震记录：阻抗曲线按井斜转为垂深、按时深关系转为时间（秒），
    /// 以子波采样率重采样后求反射系数，与子波褶积得到合成道（起始时间、采样率单位毫秒）
    /// </summary>
    public class GW_SynCompute
    {
        public static bool createSyn(GW_WellLog refIMPLog, GW_Wavelet refWavelet, GW_TimeDepth refTimeDepth,
            GW_WellDeviation refWellDeviation, ref GW_Seismic refSynTrace)
        {
            if (refIMPLog == null || refWavelet == null || refTimeDepth == null)
            {
                return false;
            }
            List<float> lstWavelet = refWavelet.getWaveletData();
            if (refIMPLog.getWellLogLength() < 2 || lstWavelet.Count == 0 || refTimeDepth.getTimeDepthCount() < 2)
            {
                return false;
            }

            //1、阻抗曲线：测深->垂深->时间（毫秒），去掉无效值
            List<float> lstMD = refIMPLog.getMD();
            List<float> lstTVD = new List<float>();
            // Without a usable deviation survey, measured depth is used as vertical depth.
            // MDConvertToTVD must give one value per MD sample, because the loop below indexes
            // lstLog with the same index.
            if (refWellDeviation == null || refWellDeviation.getWellDeviationCount() < 2 ||
                !refWellDeviation.MDConvertToTVD(lstMD, ref lstTVD))
            {
                lstTVD = new List<float>(lstMD);
            }
            List<float> lstTime = new List<float>();
            List<float> lstImp = new List<float>();
            List<float> lstLog = refIMPLog.getWellLog();
            for (int i = 0; i < lstTVD.Count; i++)
            {
                float fTime;
                if (lstLog[i] == refIMPLog.getInvalidValue() || !refTimeDepth.transDepthToTime(lstTVD[i], out fTime))
                {
                    continue;
                }
                // Only strictly increasing times are kept, so samples that fold back in time are
                // dropped before interpolation.
                if (lstTime.Count > 0 && fTime * 1000.0f <= lstTime[lstTime.Count - 1])
                {
                    continue;
                }
                lstTime.Add(fTime * 1000.0f);
                lstImp.Add(lstLog[i]);
            }
            if (lstTime.Count < 2)
            {
                return false;
            }

            //2、按子波采样率重采样
            int nSampleRate = Math.Max(1, refWavelet.getSampleRate() / 1000);
            int nStartTime = (int)Math.Ceiling(lstTime[0] / nSampleRate) * nSampleRate;
            int nEndTime = (int)Math.Floor(lstTime[lstTime.Count - 1] / nSampleRate) * nSampleRate;
            // The grid is trimmed to multiples of the rate inside the log: times 1003.4 to 1500.7
            // at rate 2 give start 1004, end 1500 and 249 samples.
            int nSampleNum = (nEndTime - nStartTime) / nSampleRate + 1;
            if (nSampleNum < 2)
            {
                return false;
            }
            float[] arrImp = new float[nSampleNum];
            int nIndex = 0;
            for (int i = 0; i < nSampleNum; i++)
            {
                arrImp[i] = GW_Math.linearInterCompute(lstTime, lstImp, nStartTime + i * nSampleRate, ref nIndex);
            }

            //3、反射系数
            float[] arrRef = new float[nSampleNum];
            for (int i = 0; i < nSampleNum - 1; i++)
            {
                float fSum = arrImp[i + 1] + arrImp[i];
                // The coefficient is (Z2 - Z1) / (Z2 + Z1): 4000 then 6000 gives 0.2. A zero sum
                // gives 0, and the last sample stays 0.
                arrRef[i] = fSum != 0 ? (arrImp[i + 1] - arrImp[i]) / fSum : 0;
            }

            //4、与子波褶积（子波中心对准反射系数）
            int nCenter = lstWavelet.Count / 2;
            GW_SEISMIC_TRACE_DATA objTrace = new GW_SEISMIC_TRACE_DATA();
            objTrace.m_arrTraceData = new float[nSampleNum];
            for (int i = 0; i < nSampleNum; i++)
            {
                float fValue = 0;
                for (int j = 0; j < lstWavelet.Count; j++)
                {
                    // Output i sums arrRef[i + nCenter - j] * wavelet[j], so a 5-sample wavelet
                    // reaches from arrRef[i+2] down to arrRef[i-2]. Indices outside the trace are
                    // skipped, which keeps the output as long as nSampleNum.
                    int k = i - (j - nCenter);
                    if (k >= 0 && k < nSampleNum)
                    {
                        fValue += arrRef[k] * lstWavelet[j];
                    }
                }
                objTrace.m_arrTraceData[i] = fValue;
            }
            objTrace.m_refTraceHeader.m_bValid = true;

            if (refSynTrace == null)
            {
                refSynTrace = new GW_Seismic();
            }
            refSynTrace.clearSeismicTrace();
            refSynTrace.setSeismicStartTime(nStartTime);
            refSynTrace.setSeismicSampleRate(nSampleRate);
            refSynTrace.setSeismicSampleNumber(nSampleNum);
            refSynTrace.addSeismicTrace(objTrace);
            refSynTrace.calculateMinMaxValue();
            return true;
        }
    }
}
