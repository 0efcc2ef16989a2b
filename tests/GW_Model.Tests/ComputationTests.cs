/*
 * Tests computation classes that run without a database: histograms, rose sectors, logs derived
 * from a sonic log, log clipping, deviation surveys, time-depth tables, Ricker wavelets,
 * conclusion intervals and fault polygons. Each test builds its input in memory, calls one class,
 * and compares the result exactly or to a fixed number of digits. The expected values are traced
 * by hand from the inputs. The time-depth test also writes its table to a uniquely named temporary
 * file in GB2312 and deletes it after reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // 不访问数据库的计算类：直方图、玫瑰图、派生曲线、井斜、时深、子波、解释结论、断层多边形
    public class ComputationTests
    {
        /// <summary>
        /// arrMDLog holds interleaved depth/value pairs; (100, 200, 101, 250) gives two samples. An
        /// odd count makes arrMDLog[i + 1] run past the end and throw.
        /// </summary>
        private static GW_WellLog makeLog(float fInvalid, int nUnit, params float[] arrMDLog)
        {
            GW_WellLog objLog = new GW_WellLog();
            gw_well_log_info objInfo = new gw_well_log_info();
            objInfo.m_fInvalidValue = fInvalid;
            objInfo.m_nLogUnit = nUnit;
            objLog.setWellLogInfo(objInfo);
            for (int i = 0; i < arrMDLog.Length; i += 2)
            {
                objLog.addWellLogData(new gw_well_log_data(arrMDLog[i], arrMDLog[i + 1]));
            }
            return objLog;
        }

        [Fact]
        public void Histogram_of_an_array_counts_valid_values_per_bin_and_clamps_outliers()
        {
            float[] arrData = { 0.5f, 1.5f, 1.6f, -9999f, 3.5f, 10f, -5f };
            GW_Histogram objHist = new GW_Histogram();

            // Range 0..4 in 4 bins gives width 1. 0.5 → bin 0; 1.5 and 1.6 → bin 1; 3.5 → bin 3.
            // The out-of-range 10 is clamped into bin 3 and -5 into bin 0, while -9999 is skipped.
            // That gives six valid values, 100% in total, and at most 2 in any bin.
            Assert.True(GW_ComputeHistogram.computeHistogram(arrData, arrData.Length, 0, 4, -9999f, 4, ref objHist));

            Assert.Equal(new float[] { 0, 1, 2, 3 }, objHist.AttrData);
            // -5 falls into the first bin, 10 into the last one, the invalid value nowhere
            Assert.Equal(new float[] { 2, 2, 0, 2 }, objHist.CountData);
            Assert.Equal(100f, objHist.PercentData.Sum(), 3);
            Assert.Equal(2, objHist.MaxCount);
        }

        [Fact]
        public void Histogram_of_a_seismic_skips_invalid_traces_and_muted_samples()
        {
            GW_Seismic objSeismic = new GW_Seismic();
            gw_seismic_info objInfo = new gw_seismic_info();
            // A mute amplitude of 0 makes samples equal to 0 be skipped.
            objInfo.m_fMuteAmp = 0;
            objSeismic.setSeismicInfo(objInfo);
            GW_SEISMIC_TRACE_DATA objValid = new GW_SEISMIC_TRACE_DATA();
            objValid.m_arrTraceData = new float[] { -1, 0, 1, 1 };
            objValid.m_refTraceHeader.m_bValid = true;
            // The second trace's header is never marked valid, so its four 5s are not counted.
            GW_SEISMIC_TRACE_DATA objInvalid = new GW_SEISMIC_TRACE_DATA();
            objInvalid.m_arrTraceData = new float[] { 5, 5, 5, 5 };
            objSeismic.addSeismicTrace(objValid);
            objSeismic.addSeismicTrace(objInvalid);
            objSeismic.setValueRange(-1, 1);

            GW_Histogram objHist = new GW_Histogram();
            Assert.True(GW_ComputeHistogram.computeHistogram(objSeismic, 2, ref objHist));

            // From -1, 0, 1, 1 with the 0 muted: -1 lands in bin 0 of -1..1 and both 1s land in
            // bin 1.
            Assert.Equal(new float[] { 1, 2 }, objHist.CountData);

            // more than 2^24 samples (4100 traces sharing one 4096-sample array): every one is counted
            objValid.m_arrTraceData = Enumerable.Repeat(1f, 4096).ToArray();
            // Clearing drops the invalid trace, and the same valid trace object is added 4100
            // times. All its values are 1, so the last bin holds every sample and MaxPercent is
            // 100.
            objSeismic.clearSeismicTrace();
            for (int i = 0; i < 4100; i++)
            {
                objSeismic.addSeismicTrace(objValid);
            }
            Assert.True(GW_ComputeHistogram.computeHistogram(objSeismic, 2, ref objHist));
            Assert.Equal(new float[] { 0, 4100 * 4096 }, objHist.CountData);
            Assert.Equal(100f, objHist.MaxPercent);
        }

        [Fact]
        public void Rose_data_sums_density_per_azimuth_sector()
        {
            GW_RoseData objRose = new GW_RoseData();
            // Azimuths 0..180 in 3 sectors of 60°: 10 and 50 sum to 1+2 = 3, 70 gives 4, and 180
            // gives 8. The densities are summed, not the fractures counted.
            objRose.setAzimuthInfo(0, 180, 3);
            float[,] arrFrac = { { 10, 1 }, { 50, 2 }, { 70, 4 }, { 180, 8 }, { 200, 16 } };
            for (int i = 0; i < arrFrac.GetLength(0); i++)
            {
                gw_frac_data objFrac = new gw_frac_data();
                objFrac.m_fOrient = arrFrac[i, 0];
                objFrac.m_fDensity = arrFrac[i, 1];
                objRose.addFracData(objFrac);
            }

            Assert.True(objRose.calcRoseData());

            // 180 belongs to the last sector, 200 is outside the range
            Assert.Equal(new float[] { 3, 4, 8 }, objRose.getRoseData());
            float fMin = 0, fMax = 0;
            objRose.getRoseDataRange(ref fMin, ref fMax);
            Assert.Equal(3, fMin);
            Assert.Equal(8, fMax);
            // A rose with no fracture data cannot be calculated.
            Assert.False(new GW_RoseData().calcRoseData());
        }

        [Fact]
        public void Velocity_density_and_impedance_logs_are_derived_from_a_sonic_log()
        {
            // Sonic values 200, 250 and -999 at depths 100..102. Velocity is 1e6/DT, so 200 → 5000
            // and 250 → 4000, while -999 stays invalid. The min and max come from the valid
            // samples only.
            GW_WellLog objDT = makeLog(-999f, 0, 100, 200, 101, 250, 102, -999f);
            GW_WellLog objVel = new GW_WellLog();
            Assert.True(GW_WellLogProcess.createVELLog(objDT, ref objVel));
            Assert.Equal(new float[] { 5000, 4000, -999 }, objVel.getWellLog());
            Assert.Equal(4000, objVel.getWellLogInfo().m_fMinValue);
            Assert.Equal(5000, objVel.getWellLogInfo().m_fMaxValue);

            GW_WellLog objDen = new GW_WellLog();
            // Gardner density 0.31 × V^0.25: 5000^0.25 ≈ 8.409, so the density is about 2.607.
            Assert.True(GW_WellLogProcess.createRHOBLog(objVel, 0.31f, 0.25f, ref objDen));
            Assert.Equal(0.31 * Math.Pow(5000, 0.25), objDen.getWellLog()[0], 3);

            GW_WellLog objImp = new GW_WellLog();
            // Impedance is velocity times density, 5000 × 2.607 ≈ 13034. An invalid velocity
            // sample stays invalid.
            Assert.True(GW_WellLogProcess.createIMPLog(objVel, objDen, ref objImp));
            Assert.Equal(5000 * 0.31 * Math.Pow(5000, 0.25), objImp.getWellLog()[0], 0);
            Assert.Equal(-999f, objImp.getWellLog()[2]);
        }

        [Fact]
        public void Velocity_from_a_sonic_in_feet_is_converted_to_metres()
        {
            GW_WellLog objDT = makeLog(-999f, 54, 100, 100);
            GW_WellLog objVel = new GW_WellLog();
            GW_WellLogProcess.createVELLog(objDT, ref objVel);
            // With unit code 54 the sonic is in feet: 1e6/100 = 10000 ft/s × 0.3048 = 3048 m/s.
            Assert.Equal(3048f, objVel.getWellLog()[0], 2);
        }

        [Fact]
        public void Impedance_outside_the_density_log_falls_back_to_Gardner()
        {
            GW_WellLog objVel = makeLog(-999f, 4, 100, 3000, 200, 3000);
            GW_WellLog objDen = makeLog(-999f, 26, 150, 2.5f, 160, 2.5f);
            GW_WellLog objImp = new GW_WellLog();

            // Depth 100 lies outside the density log's 150..160, so density comes from Gardner:
            // 3000 × 0.31 × 3000^0.25 ≈ 3000 × 0.31 × 7.401 ≈ 6883.
            GW_WellLogProcess.createIMPLog(objVel, objDen, ref objImp);

            Assert.Equal(3000 * 0.31 * Math.Pow(3000, 0.25), objImp.getWellLog()[0], 0);
        }

        [Fact]
        public void Abnormal_log_values_are_clipped_but_invalid_values_kept()
        {
            GW_WellLog objLog = makeLog(-999f, 0, 1, -5, 2, 50, 3, 500, 4, -999f);
            GW_WellLog objOut;

            // Clipping to 0..100 turns -5 into 0 and 500 into 100. The invalid -999 passes through
            // untouched.
            Assert.True(GW_WellLogProcess.removeAbnormalValue(ref objLog, 0, 100, out objOut));

            Assert.Equal(new float[] { 0, 50, 100, -999 }, objOut.getWellLog());
        }

        /// <summary>
        /// Stations are (X, Y, TVD, MD). The first leg goes straight down to MD 1000. The second
        /// covers MD 1000..2000, moving 800 in TVD and (600, 800) in XY.
        /// </summary>
        private static GW_WellDeviation makeDeviation()
        {
            GW_WellDeviation objDev = new GW_WellDeviation();
            float[,] arrPoint = { { 0, 0, 0, 0 }, { 0, 0, 1000, 1000 }, { 600, 800, 1800, 2000 } };
            for (int i = 0; i < arrPoint.GetLength(0); i++)
            {
                // Assigning fields without new compiles only because gw_well_deviation_data is a
                // struct.
                gw_well_deviation_data objData;
                objData.m_fX = arrPoint[i, 0];
                objData.m_fY = arrPoint[i, 1];
                objData.m_fTVD = arrPoint[i, 2];
                objData.m_fMD = arrPoint[i, 3];
                objDev.addWellDeviation(objData);
            }
            return objDev;
        }

        [Fact]
        public void Well_deviation_converts_between_MD_TVD_and_XY()
        {
            GW_WellDeviation objDev = makeDeviation();

            // MD 1500 is halfway along the second leg, so TVD = 1000 + 800/2 = 1400, and the
            // reverse maps 1400 back to 1500.
            Assert.Equal(1400f, objDev.MDConvertToTVD(1500f), 2);
            Assert.Equal(1500f, objDev.TVDConvertToMD(1400f), 2);

            List<float> lstTVD = new List<float>();
            Assert.True(objDev.MDConvertToTVD(new List<float> { 500, 1500, 2000 }, ref lstTVD));
            Assert.Equal(new float[] { 500, 1400, 1800 }, lstTVD);

            List<float> lstX = new List<float>(), lstY = new List<float>();
            Assert.True(objDev.getXYPos(new List<float> { 500, 1500 }, ref lstX, ref lstY));
            // MD 500 is on the vertical leg at (0, 0); MD 1500 is halfway to (600, 800), giving
            // (300, 400).
            Assert.Equal(new float[] { 0, 300 }, lstX);
            Assert.Equal(new float[] { 0, 400 }, lstY);

            // a deviation of one station gives that station at any depth
            GW_WellDeviation objOne = new GW_WellDeviation();
            objOne.addWellDeviation(new gw_well_deviation_data { m_fX = 5, m_fY = 6, m_fTVD = 100, m_fMD = 100 });
            float fX = 0, fY = 0, fTVD = 0;
            Assert.True(objOne.getOnePointPos(250, ref fX, ref fY, ref fTVD));
            Assert.Equal((5f, 6f, 100f), (fX, fY, fTVD));
        }

        [Fact]
        public void Well_deviation_extrapolates_beyond_the_last_station()
        {
            GW_WellDeviation objDev = makeDeviation();
            // Past the last station the last leg's slope continues: 800/1000 = 0.8, so 500 more MD
            // adds 400 TVD, giving 1800 + 400 = 2200. An empty depth list is rejected.
            Assert.Equal(2200f, objDev.MDConvertToTVD(2500f), 2);
            List<float> lstTVD = new List<float>();
            Assert.False(objDev.MDConvertToTVD(new List<float>(), ref lstTVD));
        }

        [Fact]
        public void Time_depth_curve_converts_both_ways_and_saves_its_table()
        {
            GW_TimeDepth objTD = new GW_TimeDepth();
            objTD.setName("TD1");
            // Pairs are (time, depth). 1.5 s lies halfway between 1000 and 3000, so the depth is
            // 2000. Depth 500 is halfway up the first segment, so the time is 0.5 s. An empty
            // table cannot convert.
            objTD.addTimeDepth(new gw_time_depth_data(0.0f, 0f));
            objTD.addTimeDepth(new gw_time_depth_data(1.0f, 1000f));
            objTD.addTimeDepth(new gw_time_depth_data(2.0f, 3000f));

            float fDepth, fTime;
            Assert.True(objTD.transTimeToDepth(1.5f, out fDepth));
            Assert.Equal(2000f, fDepth, 2);
            Assert.True(objTD.transDepthToTime(500f, out fTime));
            Assert.Equal(0.5f, fTime, 4);
            Assert.False(new GW_TimeDepth().transTimeToDepth(1f, out fDepth));

            // a table of one point gives that point for any time or depth
            GW_TimeDepth objOne = new GW_TimeDepth();
            objOne.addTimeDepth(new gw_time_depth_data(1.0f, 1000f));
            int nIndex = 0;
            // The single point is returned for times before and after it, through both the plain
            // overload and the one taking a ref index.
            Assert.True(objOne.transTimeToDepth(2f, out fDepth) && objOne.transTimeToDepth(0.5f, out fDepth, ref nIndex));
            Assert.Equal(1000f, fDepth);
            Assert.True(objOne.transDepthToTime(500f, out fTime) && objOne.transDepthToTime(1500f, out fTime, ref nIndex));
            Assert.Equal(1f, fTime);

            string strFile = Path.Combine(Path.GetTempPath(), "gw_td_" + Guid.NewGuid().ToString("N") + ".txt");
            objTD.saveToFile(strFile);
            string[] arrLine = File.ReadAllLines(strFile, Encoding.GetEncoding("gb2312"));
            File.Delete(strFile);
            Assert.Equal("Name\t\tTD1", arrLine[0]);
            Assert.Equal("Length\t\t3", arrLine[1]);
            // The third point is written depth first, then time, each preceded by two tabs.
            Assert.Equal("\t\t3000\t\t2", arrLine[5]);
        }

        [Fact]
        public void Ricker_wavelet_peaks_at_its_centre_and_is_symmetric()
        {
            List<float> lstWavelet = new List<float>();

            // 25 Hz sampled at 2 ms over 41 samples puts the peak of 1 at index 20. Points 10
            // samples either side are equal.
            Assert.True(GW_CreateWavelet.createRickWavelet(25f, 0.002f, 41, ref lstWavelet));

            Assert.Equal(41, lstWavelet.Count);
            Assert.Equal(1f, lstWavelet[20], 5);
            Assert.Equal(lstWavelet[10], lstWavelet[30], 5);
            // The side lobes of a Ricker wavelet reach -2e^-1.5 ≈ -0.446, checked to one digit
            // because of sampling. A null output list is rejected.
            Assert.Equal(-2 * Math.Exp(-1.5), lstWavelet.Min(), 1);
            List<float> lstNull = null;
            Assert.False(GW_CreateWavelet.createRickWavelet(25f, 0.002f, 41, ref lstNull));
        }

        private static gw_well_conclusion_data strata(float fTop, float fBottom, int nCode)
        {
            gw_well_conclusion_data objData = new gw_well_conclusion_data();
            objData.m_fTopMD = fTop;
            objData.m_fBottomMD = fBottom;
            objData.m_nConclusionCode = nCode;
            return objData;
        }

        [Fact]
        public void Conclusion_interval_inside_another_splits_it()
        {
            GW_WellConclusionData objConclusion = new GW_WellConclusionData();
            // The well ID is set before the intervals are added, and added intervals take it on
            // even though strata leaves m_nWellID unset.
            objConclusion.setWellID(7);
            objConclusion.addStrata(strata(100, 200, 1));

            objConclusion.addStrata(strata(120, 150, 2));

            // Intervals are sorted by top before comparing, because the order they are stored in
            // is not asserted.
            var lstInterval = Enumerable.Range(0, objConclusion.getStrataCount())
                .Select(i => objConclusion.getStrata(i)).OrderBy(x => x.m_fTopMD)
                .Select(x => (x.m_fTopMD, x.m_fBottomMD, x.m_nConclusionCode)).ToList();
            Assert.Equal(new[] { (100f, 120f, 1), (120f, 150f, 2), (150f, 200f, 1) }, lstInterval);
            Assert.Equal(2, objConclusion.getMaxNumber());
            Assert.Equal(7, objConclusion.getStrata(0).m_nWellID);
        }

        [Fact]
        public void Conclusion_interval_covering_others_replaces_and_trims_them()
        {
            GW_WellConclusionData objConclusion = new GW_WellConclusionData();
            objConclusion.addStrata(strata(100, 150, 1));
            objConclusion.addStrata(strata(150, 200, 2));
            objConclusion.addStrata(strata(200, 300, 3));

            // 120..250 trims 100..150 to 100..120, removes 150..200 entirely, and trims 200..300
            // to 250..300.
            objConclusion.addStrata(strata(120, 250, 4));

            var lstInterval = Enumerable.Range(0, objConclusion.getStrataCount())
                .Select(i => objConclusion.getStrata(i)).OrderBy(x => x.m_fTopMD)
                .Select(x => (x.m_fTopMD, x.m_fBottomMD, x.m_nConclusionCode)).ToList();
            Assert.Equal(new[] { (100f, 120f, 1), (120f, 250f, 4), (250f, 300f, 3) }, lstInterval);

            // an interval with the same top as an existing one trims it too
            objConclusion.addStrata(strata(250, 280, 5));
            // 250..280 shares its top with 250..300, trimming that to 280..300. 100..110 then
            // trims 100..120 to 110..120.
            objConclusion.addStrata(strata(100, 110, 6));
            // the interval 250..280 (index 3) edited to cover 280..300 (index 1) replaces only itself
            Assert.True(objConclusion.setStrata(3, strata(240, 300, 5)));
            lstInterval = Enumerable.Range(0, objConclusion.getStrataCount())
                .Select(i => objConclusion.getStrata(i)).OrderBy(x => x.m_fTopMD)
                .Select(x => (x.m_fTopMD, x.m_fBottomMD, x.m_nConclusionCode)).ToList();
            // The edited 240..300 removes 280..300 code 3 and trims 120..250 code 4 to 120..240.
            Assert.Equal(new[] { (100f, 110f, 6), (110f, 120f, 1), (120f, 240f, 4), (240f, 300f, 5) }, lstInterval);
        }

        [Fact]
        public void Fault_polygon_contains_points_inside_only()
        {
            GW_FaultPolygon objPolygon = new GW_FaultPolygon();
            // A polygon with no vertices contains nothing.
            Assert.False(objPolygon.contains(1, 1));
            // The vertex (5,4) cuts a notch down from the top edge, so the shape is concave with
            // two upper arms.
            double[,] arrVertex = { { 0, 0 }, { 10, 0 }, { 10, 10 }, { 5, 4 }, { 0, 10 } };
            for (int i = 0; i < arrVertex.GetLength(0); i++)
            {
                // gw_2d_point is filled field by field without new, which only compiles for a
                // struct.
                gw_2d_point objPoint;
                objPoint.m_fX = arrVertex[i, 0];
                objPoint.m_fY = arrVertex[i, 1];
                objPolygon.FaultData.Add(objPoint);
            }

            Assert.True(objPolygon.contains(2, 2));
            // At y = 8 the notch edges run from x ≈ 1.67 to x ≈ 8.33. So (9,8) lies in the right
            // arm, while (5,8) falls in the notch.
            Assert.True(objPolygon.contains(9, 8));
            // the notch between the two upper corners is outside
            Assert.False(objPolygon.contains(5, 8));
            Assert.False(objPolygon.contains(-1, 5));
        }
    }
}
