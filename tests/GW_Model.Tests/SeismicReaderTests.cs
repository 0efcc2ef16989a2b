/*
 * Tests reading post-stack traces into GW_Seismic and pre-stack gathers into GW_PrestackSeismic,
 * from files that SeismicFiles writes into a per-test temp folder. openCube and openGathers write
 * the file and fill the info object the reader is given. The tests then read inlines, crosslines,
 * path lines and gathers, many of them through runWithProgressDialog. Trace values, coordinates,
 * headers, value ranges and histograms are checked against the closed-form sample formulas used to
 * write the files. Cancellation works by fetching the reader's private BackgroundWorker through
 * reflection and clicking the dialog's cancel button from a ProgressChanged handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GW_Model;
using GW_Util;
using PlantFormInterfracForCSharpDll;
using Xunit;

namespace GW_Model.Tests
{
    // 叠后数据体读入GW_Seismic（任务9）、叠前道集读入GW_PrestackSeismic（任务11）
    public class SeismicReaderTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder, and
        /// Dispose deletes it.
        /// </summary>
        private readonly string m_strDir = SeismicFiles.newFolder();

        public void Dispose()
        {
            Directory.Delete(m_strDir, true);
        }

        // 线号10..12，道号20..24步长2，道长4；原点(1000,2000)，线号方向每线dY=25，道号方向每个增量dX=12.5
        private GW_Seismic openCube(out gw_seismic_info objInfo)
        {
            objInfo = new gw_seismic_info();
            objInfo.m_nDataIdx = 3;
            // The sample value is il×100 + xl + j×0.25, so trace (11,24) holds 1124, 1124.25,
            // 1124.5 and 1124.75. Its X is 1000 + ((24−20)/2)×12.5 = 1025, and its Y is 2000 +
            // (11−10)×25 = 2025.
            objInfo.m_strPath = SeismicFiles.writeCube(m_strDir, new[] { 10, 12, 1, 20, 24, 2, 4 },
                new double[] { 1000, 2000, 0, 25, 12.5, 0 }, (il, xl, j) => il * 100 + xl + j * 0.25f);
            objInfo.m_nTraceLength = 4;
            objInfo.m_nSampleRate = 2;
            objInfo.m_nMinInLine = 10;
            objInfo.m_nMaxInLine = 12;
            objInfo.m_nInLineInc = 1;
            objInfo.m_nMinXLine = 20;
            objInfo.m_nMaxXLine = 24;
            objInfo.m_nXLineInc = 2;
            objInfo.m_fMinValue = 1100;
            objInfo.m_fMaxValue = 1130;
            objInfo.m_fMuteAmp = -1;
            GW_Seismic objSeismic = new GW_Seismic();
            objSeismic.setName("cube");
            objSeismic.setSeismicInfo(objInfo);
            return objSeismic;
        }

        [Fact]
        public void Inline_is_read_through_the_progress_dialog_with_coordinates_histogram_and_range()
        {
            gw_seismic_info objInfo;
            GW_Seismic objSeismic = openCube(out objInfo);

            // Crosslines 20..24 at step 2 give the three traces 20, 22 and 24, so trace index 2 is
            // crossline 24.
            Assert.True(SeismicFiles.runWithProgressDialog(() => objSeismic.readInLineSeismicData(11, 20, 24)));

            Assert.Equal(3, objSeismic.getSeismicTraceCount());
            GW_SEISMIC_TRACE_DATA objTrace;
            Assert.True(objSeismic.getSeismicTrace(2, out objTrace));
            Assert.True(objTrace.m_refTraceHeader.m_bValid);
            Assert.Equal((11, 24), (objTrace.m_refTraceHeader.m_nInLine, objTrace.m_refTraceHeader.m_nXLine));
            Assert.Equal(new float[] { 1124, 1124.25f, 1124.5f, 1124.75f }, objTrace.m_arrTraceData);
            Assert.Equal((1025f, 2025f), (objTrace.m_refTraceHeader.m_fX, objTrace.m_refTraceHeader.m_fY));
            // 200 bins asked, as many as samples (12) given: bins of 2.5 over the range 1100..1130
            GW_Histogram objHist = objSeismic.getHistogramData();
            Assert.Equal(12, objHist.histogramLength());
            // Bin 8 covers 1120..1122.5: four samples of crossline 20, plus 1122 and 1122.25 of
            // crossline 22, gives 6. Bin 9 covers 1122.5..1125: the other two samples of crossline
            // 22 plus all four of crossline 24, also 6.
            Assert.Equal(new float[] { 6, 6 }, objHist.CountData.Skip(8).Take(2));
            Assert.Equal(12, objHist.CountData.Sum());

            // the same line again is not read a second time
            objTrace.m_arrTraceData[0] = 0;
            Assert.True(objSeismic.readInLineSeismicData(11, 20, 24));
            Assert.Equal(0, objSeismic.SeismicData[2].m_arrTraceData[0]);

            // The range takes the edited zero as its minimum, and 1124.75 from crossline 24 as its
            // maximum.
            objSeismic.calculateMinMaxValue();
            float fMin, fMax;
            objSeismic.getValueRange(out fMin, out fMax);
            Assert.Equal((0f, 1124.75f), (fMin, fMax));
            // a zero at the start of the first trace (and nowhere else) is the minimum too
            objSeismic.SeismicData[2].m_arrTraceData[0] = 1124;
            objSeismic.SeismicData[0].m_arrTraceData[0] = 0;
            objSeismic.calculateMinMaxValue();
            objSeismic.getValueRange(out fMin, out fMax);
            Assert.Equal((0f, 1124.75f), (fMin, fMax));

            float[] arrTrace = new float[4];
            // A single-trace read at (12,22) gives sample 3 = 1200 + 22 + 0.75 = 1222.75.
            Assert.True(objSeismic.readSeismicData(12, 22, ref arrTrace));
            Assert.Equal(1222.75f, arrTrace[3]);
            // Crossline 23 is off the step-2 grid of 20, 22, 24, so the read returns false.
            Assert.False(objSeismic.readSeismicData(12, 23, ref arrTrace));

            // 取消：进度框的取消键（读过前两道、进度框已打开时按下）停止读取，留下已读的道及其直方图；同一线再读时重新读取
            int nCancel = 0;
            // The worker is taken from the private field m_refProgressWorker through reflection,
            // so renaming that field breaks this test.
            BackgroundWorker objWorker = (BackgroundWorker)typeof(GW_Seismic)
                .GetField("m_refProgressWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objSeismic);
            cancelOnProgress(objWorker, 2, () => nCancel++);
            // Crosslines 22..400020 at step 2 ask for 200000 traces, which keeps the read busy
            // long enough for the cancel to land. Only crosslines 22 and 24 lie in the cube; the
            // others are muted. That is why the histogram holds 2 × 4 = 8 samples.
            Assert.True(SeismicFiles.runWithProgressDialog(() => objSeismic.readInLineSeismicData(12, 22, 400020)));
            Assert.InRange(objSeismic.getSeismicTraceCount(), 2, 199999);
            Assert.Equal(8, objSeismic.getHistogramData().CountData.Sum());
            Assert.True(SeismicFiles.runWithProgressDialog(() => objSeismic.readInLineSeismicData(12, 22, 400020)));
            // nCancel reaches 2 because the repeated read opened a new dialog and made progress
            // again.
            Assert.Equal(2, nCancel);
            objSeismic.Dispose();
        }

        [Fact]
        public void Xline_and_path_reads_mute_the_traces_outside_the_cube()
        {
            gw_seismic_info objInfo;
            GW_Seismic objSeismic = openCube(out objInfo);

            // Crossline 22 across inlines 10..12 gives first samples 1022, 1122 and 1222. The Y
            // values step by 25 per inline from 2000.
            Assert.True(SeismicFiles.runWithProgressDialog(() => objSeismic.readXLineSeismicData(22, 10, 12)));
            Assert.Equal(new[] { 1022f, 1122f, 1222f }, objSeismic.SeismicData.Select(x => x.m_arrTraceData[0]));
            Assert.Equal(new[] { 2000f, 2025f, 2050f }, objSeismic.SeismicData.Select(x => x.m_refTraceHeader.m_fY));

            // (13,20) lies past the last inline 12. Its trace is marked not valid, and every
            // sample is set to m_fMuteAmp, which is −1.
            List<Point> lstPath = new List<Point> { new Point(10, 20), new Point(13, 20), new Point(12, 24) };
            Assert.True(SeismicFiles.runWithProgressDialog(() => objSeismic.readPathLineSeismicData(lstPath)));
            Assert.Equal(new[] { true, false, true }, objSeismic.SeismicData.Select(x => x.m_refTraceHeader.m_bValid));
            Assert.Equal(new float[] { -1, -1, -1, -1 }, objSeismic.SeismicData[1].m_arrTraceData);
            // (12,24), sample 2: 1200 + 24 + 0.5 = 1224.5.
            Assert.Equal(1224.5f, objSeismic.SeismicData[2].m_arrTraceData[2]);
            // the muted trace is left out of the histogram
            Assert.Equal(8, objSeismic.getHistogramData().CountData.Sum());
            objSeismic.Dispose();
        }

        [Fact]
        public void A_missing_or_malformed_cube_fails_before_any_dialog_opens()
        {
            gw_seismic_info objInfo;
            GW_Seismic objSeismic = openCube(out objInfo);
            // These reads are not wrapped in runWithProgressDialog, because they must return
            // before any dialog opens. A dialog opening here would block the test.
            objInfo.m_strPath = Path.Combine(m_strDir, "none.dat");
            objSeismic.setSeismicInfo(objInfo);
            Assert.False(objSeismic.readInLineSeismicData(11, 20, 24));

            // a header with a zero line increment is refused
            objInfo.m_strPath = Path.Combine(m_strDir, "bad.dat");
            // The header is seven ints with an inline increment of 0, then 48 zero bytes for the
            // six corner doubles, then one 4-byte sample.
            File.WriteAllBytes(objInfo.m_strPath, new[] { 10, 10, 0, 20, 20, 1, 1 }.SelectMany(BitConverter.GetBytes)
                .Concat(new byte[6 * 8 + 4]).ToArray());
            objSeismic.setSeismicInfo(objInfo);
            Assert.False(objSeismic.readXLineSeismicData(20, 10, 10));
            // The refused read leaves no traces behind.
            Assert.Equal(0, objSeismic.getSeismicTraceCount());
        }

        [Fact]
        public void Trace_data_is_saved_as_raw_floats_named_after_the_seismic()
        {
            gw_seismic_info objInfo;
            GW_Seismic objSeismic = openCube(out objInfo);
            // Crossline 20 across inlines 10..11 gives two traces of four samples each.
            Assert.True(SeismicFiles.runWithProgressDialog(() => objSeismic.readXLineSeismicData(20, 10, 11)));
            string strOldDir = Environment.CurrentDirectory;
            // The output file is checked in the current directory, and its name comes from
            // setName("cube") plus ".seismic". The directory is restored in finally because the
            // current directory belongs to the whole process.
            Environment.CurrentDirectory = m_strDir;
            try
            {
                objSeismic.saveTraceDataToFile();
            }
            finally
            {
                Environment.CurrentDirectory = strOldDir;
            }
            objSeismic.Dispose();

            byte[] arrByte = File.ReadAllBytes(Path.Combine(m_strDir, "cube.seismic"));
            // The file holds only raw floats with no header: 8 values, from 2 traces × 4 samples.
            float[] arrValue = Enumerable.Range(0, arrByte.Length / 4).Select(i => BitConverter.ToSingle(arrByte, i * 4)).ToArray();
            Assert.Equal(new[] { 1020f, 1020.25f, 1020.5f, 1020.75f, 1120f, 1120.25f, 1120.5f, 1120.75f }, arrValue);
        }

        // 进度到 nProgress 以后、进度框已打开时，每个进度框按一次取消键（进度消息可能在进度框打开前就到达）
        private static void cancelOnProgress(BackgroundWorker objWorker, int nProgress, Action actCanceled)
        {
            // objCanceled holds the last dialog already canceled, so each dialog is canceled once
            // even though ProgressChanged keeps firing.
            GW_ProgressBar_Form objCanceled = null;
            objWorker.ProgressChanged += (s, e) =>
            {
                // SingleOrDefault gives null when progress arrives before the dialog is shown. The
                // handler then waits for a later progress message.
                GW_ProgressBar_Form objForm = Application.OpenForms.OfType<GW_ProgressBar_Form>().SingleOrDefault();
                if (e.ProgressPercentage >= nProgress && objForm != null && objForm != objCanceled)
                {
                    objCanceled = objForm;
                    actCanceled();
                    ((Button)objForm.Controls["m_refCancelButton"]).PerformClick();
                }
            };
        }

        // 线号5..6、道号1..2，每道3个采样；(6,1)没有道集。道头为炮检距、方位角、入射角
        private GW_PrestackSeismic openGathers()
        {
            Dictionary<(int, int), float[][]> dicGather = new Dictionary<(int, int), float[][]>();
            // The (5,1) headers as offset, azimuth and angle are: trace 0 = (200,90,20), trace 1 =
            // (100,270,10), trace 2 = (100,90,10). The sorting test depends on these values.
            dicGather[(5, 1)] = new[] { new float[] { 200, 90, 20 }, new float[] { 100, 270, 10 }, new float[] { 100, 90, 10 } };
            dicGather[(5, 2)] = new[] { new float[] { 50, 0, 5 }, new float[] { 150, 0, 15 } };
            dicGather[(6, 2)] = new[] { new float[] { 10, 10, 1 } };
            gw_prestack_seismic_info objInfo = new gw_prestack_seismic_info();
            objInfo.m_nID = 4;
            // Sample value is il×1000 + xl×100 + t×10 + j. For example, gather (5,2), trace 1,
            // sample 2 = 5000 + 200 + 10 + 2 = 5212.
            objInfo.m_strPath = SeismicFiles.writeGathers(m_strDir, new[] { 5, 6, 1, 1, 2, 1, 3 }, dicGather,
                (il, xl, t, j) => il * 1000 + xl * 100 + t * 10 + j);
            GW_PrestackSeismic objPrestack = new GW_PrestackSeismic();
            objPrestack.setSeismicInfo(objInfo);
            return objPrestack;
        }

        [Fact]
        public void Gathers_along_a_path_are_read_with_their_headers_range_and_histogram()
        {
            GW_PrestackSeismic objPrestack = openGathers();
            List<Point> lstPath = new List<Point> { new Point(5, 1), new Point(6, 1), new Point(5, 2) };

            // The path passes (6,1), which has a zero offset in the file and therefore no gather.
            Assert.True(SeismicFiles.runWithProgressDialog(() => objPrestack.readPathLineGatherData(lstPath, true)));

            // the CDP without a gather is left out
            Assert.Equal(2, objPrestack.getGatherCount());
            Assert.Equal(-1, objPrestack.getGatherIndexByBinid(new Point(6, 1)));
            GW_PRESTACK_GATHER_DATA objGather = objPrestack.GatherData[objPrestack.getGatherIndexByBinid(new Point(5, 2))];
            Assert.True(objGather.m_bValid);
            Assert.Equal((2, 3), (objGather.m_nTraceCount, objGather.m_nSampleCount));
            // m_arrGatherData is indexed by [trace, sample].
            Assert.Equal(5212f, objGather.m_arrGatherData[1, 2]);
            Assert.Equal(new float[] { 150, 0, 15 }, new[] { objGather.m_arrTraceInfo[1].m_fOffset,
                objGather.m_arrTraceInfo[1].m_fAzimuth, objGather.m_arrTraceInfo[1].m_fAngle });

            objPrestack.calculateMinMaxValue();
            // Loaded gathers are (5,1) and (5,2). The minimum 5100 is (5,1) trace 0 sample 0, and
            // the maximum 5212 is (5,2) trace 1 sample 2.
            Assert.Equal((5100f, 5212f), (objPrestack.SeismicInfo.m_fMinAmp, objPrestack.SeismicInfo.m_fMaxAmp));
            objPrestack.computeHistogram();
            // 200 bins asked, capped at gathers x first gather's size (18): bins of 112/18 over 5100..5212
            Assert.Equal(18, objPrestack.getHistogramData().histogramLength());
            Assert.Equal(15, objPrestack.getHistogramData().CountData.Sum());
            Assert.Equal(3, objPrestack.getHistogramData().CountData[0]);
            // a zero at the start of the first gather is the minimum too
            objPrestack.GatherData[0].m_arrGatherData[0, 0] = 0;
            objPrestack.calculateMinMaxValue();
            Assert.Equal(0f, objPrestack.SeismicInfo.m_fMinAmp);

            // without the dialog: gathers already loaded are kept, new ones read
            Assert.True(objPrestack.readPathLineGatherData(new List<Point> { new Point(6, 2), new Point(5, 2) }, false));
            Assert.Same(objGather, objPrestack.GatherData[1]);
            // (6,2) trace 0 sample 1 = 6000 + 200 + 0 + 1 = 6201.
            Assert.Equal(6201f, objPrestack.GatherData[0].m_arrGatherData[0, 1]);

            GW_PRESTACK_GATHER_DATA objMissing = new GW_PRESTACK_GATHER_DATA();
            // A CDP with a zero offset makes the read return false and leaves the gather marked
            // not valid.
            Assert.False(objPrestack.readGatherData(6, 1, ref objMissing));
            Assert.False(objMissing.m_bValid);

            // 取消：进度框的取消键（读过第1个点、进度框已打开时按下）停止读取，留下已读的道集
            BackgroundWorker objWorker = (BackgroundWorker)typeof(GW_PrestackSeismic)
                .GetField("m_refProgressWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objPrestack);
            cancelOnProgress(objWorker, 1, () => { });
            List<Point> lstLong = new List<Point> { new Point(5, 1) };
            // Points from 10 onward lie outside the file's geometry. They keep the read busy past
            // the cancel but add no gather.
            lstLong.AddRange(Enumerable.Range(10, 100000).Select(x => new Point(x, 1)));
            TextWriter objOut = Console.Out;
            Console.SetOut(TextWriter.Null);
            Assert.True(SeismicFiles.runWithProgressDialog(() => objPrestack.readPathLineGatherData(lstLong, true)));
            Console.SetOut(objOut);
            // The one gather left is (5,1), the only point of this path with data in the file.
            Assert.Equal(1, objPrestack.getGatherCount());
            objPrestack.Dispose();
        }

        [Fact]
        public void Gathers_sort_by_a_first_and_a_second_key()
        {
            GW_PrestackSeismic objPrestack = openGathers();
            Assert.True(objPrestack.readPathLineGatherData(new List<Point> { new Point(5, 1) }, false));
            GW_PRESTACK_GATHER_DATA objGather = objPrestack.GatherData[0];

            objPrestack.sortGather(GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_OFFSET_GATHER_SORT_BY_OFFSET_AZIMUTH);
            // Offset first: traces 1 and 2 tie at 100, so azimuth decides (90 before 270), giving
            // 2, 1. Trace 0 has offset 200 and comes last.
            Assert.Equal(new[] { 2, 1, 0 }, objGather.m_arrTraceSortIndex);
            objPrestack.sortGather(GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_OFFSET_GATHER_SORT_BY_AZIMUTH_OFFSET);
            // Azimuth 90 holds traces 0 and 2, and the smaller offset puts 2 first. Trace 1, with
            // azimuth 270, follows.
            Assert.Equal(new[] { 2, 0, 1 }, objGather.m_arrTraceSortIndex);
            objPrestack.sortGather(GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_ANGLE_GATHER_SORT_BY_ANGLE_AZIMUTH);
            // The angles 20, 10, 10 follow the same pattern as the offsets, so the order repeats
            // 2, 1, 0.
            Assert.Equal(new[] { 2, 1, 0 }, objGather.m_arrTraceSortIndex);
            objPrestack.sortGather(GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_ANGLE_GATHER_SORT_BY_AZIMUTH_ANGLE);
            Assert.Equal(new[] { 2, 0, 1 }, objGather.m_arrTraceSortIndex);
            objPrestack.sortGather(GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_ORIGIN_ORDER);
            // The original order returns the identity index.
            Assert.Equal(new[] { 0, 1, 2 }, objGather.m_arrTraceSortIndex);
            objPrestack.Dispose();
        }
    }
}
