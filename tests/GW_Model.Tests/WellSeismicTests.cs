/*
 * Tests a well's synthetic seismogram and the seismic trace taken beside the well. Helpers build a
 * deviated path from survey stations, a two-point linear time-depth curve, a sonic log with one
 * step and a Ricker wavelet, so that times and amplitudes can be worked out by hand. The near-well
 * test writes a small cube through SeismicFiles and reads one inline into the well. It then checks
 * the values interpolated along the well's path and deletes the folder at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // 井上的合成记录（任务24）和井旁道（任务25）
    public class WellSeismicTests
    {
        /// <summary>
        /// gw_well_deviation_data is a struct declared without new, so every field must be set
        /// before it is passed.
        /// </summary>
        private static void addStation(GW_WellDeviation objDev, float fX, float fY, float fTVD, float fMD)
        {
            gw_well_deviation_data objData;
            objData.m_fX = fX;
            objData.m_fY = fY;
            objData.m_fTVD = fTVD;
            objData.m_fMD = fMD;
            objDev.addWellDeviation(objData);
        }

        private static GW_TimeDepth timeDepth(float fTime, float fDepth)
        {
            GW_TimeDepth objTD = new GW_TimeDepth();
            // The curve is a straight line through (0,0); with the time given in seconds,
            // timeDepth(2.0f, 2000) maps 1 m of depth to 1 ms and timeDepth(0.2f, 1000) maps 5 m
            // to 1 ms.
            objTD.addTimeDepth(new gw_time_depth_data(0, 0));
            objTD.addTimeDepth(new gw_time_depth_data(fTime, fDepth));
            return objTD;
        }

        // 斜井：MD 500以下每1m测深对应0.8m垂深；声波时差在MD 1125（垂深1000，1000ms）处由400变为250 us/m
        private static GW_Well wellWithSonic(string strLogName)
        {
            GW_Well objWell = new GW_Well();
            objWell.setName("W1");
            addStation(objWell.m_refWellDeviation, 0, 0, 0, 0);
            addStation(objWell.m_refWellDeviation, 0, 0, 500, 500);
            addStation(objWell.m_refWellDeviation, 300, 400, 1300, 1500);
            GW_WellLog objDT = new GW_WellLog();
            objDT.setName(strLogName);
            gw_well_log_info objInfo = new gw_well_log_info();
            objInfo.m_fInvalidValue = -999;
            objDT.setWellLogInfo(objInfo);
            for (int i = 0; i <= 100; i++)
            {
                // Samples cover MD 1000..1250 in 2.5 m steps. Index 50 is MD 1125, which is TVD
                // 500 + 0.8 * 625 = 1000, where the sonic value changes from 400 to 250 (2500 to
                // 4000 m/s). The log's TVD range is 900..1100.
                objDT.addWellLogData(new gw_well_log_data(1000 + i * 2.5f, i < 50 ? 400 : 250));
            }
            objWell.m_lstWellLog.Add(objDT);
            objWell.m_refCurrTimeDepth = timeDepth(2.0f, 2000);
            List<float> lstRicker = new List<float>();
            GW_CreateWavelet.createRickWavelet(25, 0.002f, 41, ref lstRicker);
            objWell.m_refCurrWavelet = new GW_Wavelet();
            objWell.m_refCurrWavelet.setSampleRate(2000);
            objWell.m_refCurrWavelet.setWaveletData(lstRicker);
            return objWell;
        }

        [Fact]
        public void Synthetic_puts_the_wavelet_at_the_impedance_step_in_time()
        {
            GW_Well objWell = wellWithSonic("DT");

            Assert.True(objWell.computeSynthetic());

            GW_Seismic objSyn = objWell.m_refSynTrace;
            Assert.Equal("W1合成记录", objSyn.name());
            Assert.Equal(1, objSyn.getSeismicTraceCount());
            Assert.Equal(2, objSyn.getSeismicSampleRate());
            // TVD 900..1100 m are 900..1100 ms
            Assert.Equal((900, 1100), (objSyn.getSeismicStartTime(), objSyn.getSeismicEndTime()));
            float[] arrTrace = objSyn.SeismicData[0].m_arrTraceData;
            // (1100 - 900) / 2 + 1 = 101 samples at 2 ms.
            Assert.Equal(101, arrTrace.Length);
            // Gardner impedance 0.31 v^1.25 for 2500 and 4000 m/s
            double dI1 = 0.31 * Math.Pow(2500, 1.25), dI2 = 0.31 * Math.Pow(4000, 1.25);
            // IndexOf returns the first sample holding the maximum.
            int nPeak = Array.IndexOf(arrTrace, arrTrace.Max());
            // Sample index times 2 ms, plus the start time, gives the peak's time. The step lies
            // at 1000 ms, and the range allows an offset of one sample before it.
            Assert.InRange(objSyn.getSeismicStartTime() + nPeak * 2, 998, 1000);
            // The velocity ratio 1.6 gives an impedance ratio of 1.6^1.25, about 1.80, so the
            // coefficient is about 0.80 / 2.80 = 0.286. Matching it to three decimals means the
            // peak carries the full reflection coefficient.
            Assert.Equal((dI2 - dI1) / (dI2 + dI1), arrTrace[nPeak], 3);
            float fMin, fMax;
            objSyn.getValueRange(out fMin, out fMax);
            Assert.Equal(arrTrace.Max(), fMax);
        }

        [Fact]
        public void Synthetic_needs_a_sonic_log_and_a_time_depth_curve()
        {
            // "GR" is not taken as a sonic log; the second case keeps the log and removes only the
            // time-depth curve.
            Assert.False(wellWithSonic("GR").computeSynthetic());
            GW_Well objWell = wellWithSonic("AC");
            objWell.m_refCurrTimeDepth = null;
            Assert.False(objWell.computeSynthetic());
        }

        [Fact]
        public void Trace_near_a_deviated_well_interpolates_between_the_profile_traces()
        {
            string strDir = SeismicFiles.newFolder();
            try
            {
                // inline 11 runs along X at Y=2025: xlines 20, 22, 24 at X=1000, 1025, 1050; trace k sample j = 10k + j
                gw_seismic_info objInfo = new gw_seismic_info();
                // Trace k = (xl - 20) / 2 holds 10k + j at sample j; il is ignored, so movement
                // across the line cannot change a value.
                objInfo.m_strPath = SeismicFiles.writeCube(strDir, new[] { 10, 12, 1, 20, 24, 2, 151 },
                    new double[] { 1000, 2000, 0, 25, 25, 0 }, (il, xl, j) => (xl - 20) / 2 * 10 + j);
                // 151 samples at 2 ms span 0..300 ms.
                objInfo.m_nTraceLength = 151;
                objInfo.m_nSampleRate = 2;
                objInfo.m_nXLineInc = 2;
                objInfo.m_nInLineInc = 1;
                GW_Well objWell = new GW_Well();
                objWell.setName("W2");
                objWell.m_refSeismicTrace.setSeismicInfo(objInfo);
                Assert.True(SeismicFiles.runWithProgressDialog(() => objWell.m_refSeismicTrace.readInLineSeismicData(11, 20, 24)));
                // The extraction below still succeeds after Dispose, so the loaded inline remains
                // usable.
                objWell.m_refSeismicTrace.Dispose();

                // the well drifts 50 m along the line and 750 m across it down to TVD 1000 m (MD 1250 m); 1000 m are 200 ms
                addStation(objWell.m_refWellDeviation, 1000, 2025, 0, 0);
                // 50 m of drift along X is two xline spacings of 25 m, so the well goes from trace
                // 0 to trace 2 over TVD 0..1000.
                addStation(objWell.m_refWellDeviation, 1050, 2775, 1000, 1250);
                objWell.m_refCurrTimeDepth = timeDepth(0.2f, 1000);

                Assert.True(objWell.exactTraceNearWell());

                GW_Seismic objTrace = objWell.m_refTraceNearWell;
                Assert.Equal("W2井旁道", objTrace.name());
                // the well's time range 0..200 ms out of the 0..300 ms of the seismic
                Assert.Equal((0, 200), (objTrace.getSeismicStartTime(), objTrace.getSeismicEndTime()));
                float[] arrTrace = objTrace.SeismicData[0].m_arrTraceData;
                Assert.Equal(101, arrTrace.Length);
                // at t ms the well is 0.01 t traces along the line: 10 * 0.01 t + t / 2
                for (int i = 0; i < arrTrace.Length; i += 25)
                {
                    // Sample i lies at t = 2i ms and 0.02i traces along the line, so its value is
                    // 10 * 0.02i + i = 1.2i; e.g. at i = 50 it is 10 + 50 = 60.
                    Assert.Equal(1.2f * i, arrTrace[i], 2);
                }

                objWell.m_refSeismicTrace.clearSeismicTrace();
                // Once the loaded traces are cleared, extraction fails.
                Assert.False(objWell.exactTraceNearWell());
            }
            finally
            {
                // The recursive delete in finally removes the cube even when an assertion fails.
                Directory.Delete(strDir, true);
            }
        }
    }
}
