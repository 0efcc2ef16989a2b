/*
 * Tests for well data through the shared adapter: log curves, well paths, time-depth curves and
 * picks, as written by the well data manager's import calls, then read by the adapter's reader
 * methods and by GW_Well. Every test opens its own project through newProjectWithWell, which
 * leaves one well with id 1, whose datum and final depth some checks rely on. Several checks
 * insert rows directly with SQL to mimic data written by an external loader, such as a curve whose
 * data id differs from its curve id. GW_Well instances are made fresh by well() each time, so a
 * re-read after a delete starts from the current rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Model;
using GW_Util;
using SEWPF.DataManager.Info;
using Xunit;

namespace GW_Model.Tests
{
    // Oracle后端经适配器：井数据管理器导入的测井、井轨迹、时深、分层，及井模型类读取它们
    public class OracleWellDataTests
    {
        // 项目中一口井 W1（井号1），已打开该项目
        private static GW_DatabaseAdapter newProjectWithWell(int nProjectID)
        {
            GW_DatabaseAdapter objAdapter = OracleTestData.newProject(nProjectID);
            // WELL_MASTER{0} becomes WELL_MASTER631 and so on; DEPTH_DATUM 100 and FINAL_TD 3000
            // are the ends of the straight well used when there is no well path.
            OracleTestData.exec("INSERT INTO WELL_MASTER{0} (WELL_ID, WELL_UWI, FINAL_TD, DEPTH_DATUM) VALUES (1, 'W1', 3000, 100)", nProjectID);
            return objAdapter;
        }

        private static LogCurveData log(string strName, float fTop, params float[] arrValue)
        {
            // BottomDepth is top plus count minus 1; for example, three values from 1000 give
            // 1002, which the depth-window test expects. The MDs read back step by SampleInter 0.5
            // instead.
            return new LogCurveData { WellId = 1, LogName = strName, TopDepth = fTop, BottomDepth = fTop + arrValue.Length - 1, Min = arrValue.Min(),
                Max = arrValue.Max(), InvalidValue = -9999, IsLinear = true, ValueCurve = new ValueCurve_T(arrValue), SampleInter = 0.5, Unit = 2 };
        }

        private static GW_Well well(GW_DatabaseAdapter objAdapter)
        {
            // Fills a new GW_Well from the header of well 1 only; logs, tops, paths and time-depth
            // are read by the caller's own read calls.
            gw_well_header_info objHeader = new gw_well_header_info();
            Assert.True(objAdapter.getWellInfo(1, ref objHeader));
            GW_Well objWell = new GW_Well();
            objWell.m_refWellHeader.setWellHeader(objHeader);
            return objWell;
        }

        [Fact]
        public void Import_list_and_delete_logs_and_well_paths()
        {
            GW_DatabaseAdapter objAdapter = newProjectWithWell(631);
            string strErr;
            WellLoaderInfo objW1 = new WellLoaderInfo { WellID = 1 };

            Assert.True(objAdapter.importLogCurveData(631, new List<LogCurveData> { log("GR", 1000, 1, 2, 3), log("DT", 1000, 5, 6) }, out strErr));
            // 同名曲线再导入时替换旧的
            Assert.True(objAdapter.importLogCurveData(631, new List<LogCurveData> { log("gr", 1000, 1, 2, 3, 4) }, out strErr));
            List<LogCurveInfo> lstLog = objAdapter.getLogCurveInfo(631, 1, out strErr);
            Assert.Equal(new[] { "DT", "gr" }, lstLog.Select(x => x.Name).OrderBy(x => x));
            LogCurveInfo objGR = lstLog.Single(x => x.Name == "gr");
            Assert.Equal(4, objGR.DataNums);
            // For curves written by the import, the data id equals the curve id.
            Assert.Equal(objGR.CurveVID, objGR.CurveID);
            Assert.Equal(2L, Convert.ToInt64(OracleTestData.scalar("SELECT COUNT(*) FROM LOG_CURVE_DATA631")));
            // An empty list is refused with an error message instead of doing nothing.
            Assert.False(objAdapter.importLogCurveData(631, new List<LogCurveData>(), out strErr));
            Assert.NotEqual("", strErr);

            // WellLoaderInfo with WellID 1 removes all curves of that well together with their
            // data rows.
            Assert.True(objAdapter.deleteLogCurveInfo(631, objW1, out strErr));
            Assert.Empty(objAdapter.getLogCurveInfo(631, 1, out strErr));
            Assert.Equal(0L, Convert.ToInt64(OracleTestData.scalar("SELECT COUNT(*) FROM LOG_CURVE_DATA631")));

            // 井轨迹：POINT_NUM 为数据块的字节数
            byte[] arrPath = Enumerable.Range(0, 32).Select(x => (byte)x).ToArray();
            // Point_Num is set to the 32-byte length of Data_Blob, not to a number of points.
            WellPathObjInfo.WellPathLoadInfoTwo objPath = new WellPathObjInfo.WellPathLoadInfoTwo { WellId = 1, Depth_From = 0, Depth_To = 500, Point_Num = 32, Data_Blob = arrPath };
            Assert.True(objAdapter.importWellPathData(631, objPath, out strErr));
            WellPathObjInfo.WellPathLoadInfoTwo objRead = objAdapter.getWellPathInfo(631, 1, out strErr);
            Assert.Equal(500f, objRead.Depth_To);
            Assert.Equal(arrPath, objRead.Data_Blob);
            Assert.True(objAdapter.deleteWellPathData(631, objPath, out strErr));
            Assert.Null(objAdapter.getWellPathInfo(631, 1, out strErr));
            // A negative project id makes the import fail.
            Assert.False(objAdapter.importWellPathData(-631, objPath, out strErr));
        }

        [Fact]
        public void Import_list_and_delete_time_depth_curves_and_picks()
        {
            GW_DatabaseAdapter objAdapter = newProjectWithWell(632);
            string strErr;
            WellLoaderInfo objW1 = new WellLoaderInfo { WellID = 1 };

            // The first 16-byte curve is written and then overwritten, so Single() below finds one
            // curve holding the 24 bytes.
            Assert.True(objAdapter.importTimeDataCurveData(632, new TDCurveInfo { WellId = 1, Data = new byte[16] }, out strErr));
            byte[] arrTD = Enumerable.Range(1, 24).Select(x => (byte)x).ToArray();
            // 井已有时深曲线时改写它
            Assert.True(objAdapter.importTimeDataCurveData(632, new TDCurveInfo { WellId = 1, Data = arrTD }, out strErr));
            TDCurveInfo objTD = objAdapter.getTDCurveInfo(632, 1, out strErr).Single();
            Assert.Equal(arrTD, objTD.Data);
            // DeptMode is not set on import, and it reads back as "MD".
            Assert.Equal("MD", objTD.DeptMode);
            Assert.True(objAdapter.deleteTimeDataCurveData(632, new TDCurveInfo { WellId = 1 }, out strErr));
            Assert.Empty(objAdapter.getTDCurveInfo(632, 1, out strErr));

            // 井号为0的分层不写入
            Assert.True(objAdapter.importPickHeadInfo(632, new List<PickLoaderInfo> { new PickLoaderInfo { WellID = 1, PickName = "T1", Dept = 1500.5 },
                new PickLoaderInfo { WellID = 1, PickName = "T2", Dept = 1800 }, new PickLoaderInfo { WellID = 0, PickName = "T3", Dept = 1 } }, out strErr));
            List<WellManagementInfo.WellManageInfo> lstPick = objAdapter.getWellManageInfo(632, 1, out strErr);
            Assert.Equal(new[] { "T1:1500.5", "T2:1800" }, lstPick.Select(x => x.PickName + ":" + x.PickDept).OrderBy(x => x));
            Assert.True(objAdapter.deletePickHeaderInfo(632, objW1, out strErr));
            Assert.Empty(objAdapter.getWellManageInfo(632, 1, out strErr));
        }

        [Fact]
        public void Imported_log_is_read_back_by_the_well_model_with_its_histogram()
        {
            GW_DatabaseAdapter objAdapter = newProjectWithWell(633);
            string strErr;
            // 别的会话（或失败的导入）已取过曲线号，曲线号序列与其他序列不再同步
            OracleTestData.scalar("SELECT NEXTVAL(LOG_CURVE_DATA_SEQ)");
            Assert.True(objAdapter.importLogCurveData(633, new List<LogCurveData> { log("GR", 1000, 10, 20, 30, 40) }, out strErr));

            List<gw_well_log_info> lstInfo = new List<gw_well_log_info>();
            Assert.True(objAdapter.getWellLogInfo(633, 1, ref lstInfo));
            List<float> lstData = new List<float>();
            Assert.True(objAdapter.getWellLogData(633, lstInfo.Single().m_nID, ref lstData));
            Assert.Equal(new float[] { 10, 20, 30, 40 }, lstData);

            GW_Well objWell = well(objAdapter);
            Assert.True(objWell.readWellLogInfo());
            GW_WellLog objLog = objWell.m_lstWellLog.Single();
            Assert.Equal(2, objLog.getWellLogInfo().m_nLogUnit);
            objLog.readData();
            Assert.Equal(new float[] { 10, 20, 30, 40 }, objLog.getWellLog());
            // The MDs start at TopDepth 1000 and step by the 0.5 sample interval: 1000, 1000.5,
            // 1001, 1001.5.
            Assert.Equal(new float[] { 1000, 1000.5f, 1001, 1001.5f }, objLog.getMD());

            GW_Histogram objHistogram = objLog.getHistogramData();
            Assert.True(GW_ComputeHistogram.computeHistogram(objLog.getWellLog().ToArray(), 4, 10, 40, -9999, 200, ref objHistogram));
            // All four samples are counted, so the counts sum to 4.
            Assert.Equal(4f, objHistogram.CountData.Sum());

            // 外部写入的曲线：数据号 LOG_CURVE_VID 与曲线号不同，按数据号取数据
            OracleTestData.exec("INSERT INTO LOG_CURVE633 (LOG_CURVE_ID, WELL_ID, LOG_CURVE_VID, LOG_CURVE_NAME, TOP_DEPTH, BASE_DEPTH, MIN_VALUE, MAX_VALUE, TOTAL_SAMPLES)"
                + " VALUES (900, 1, 901, 'SP', 1000, 1000.5, 7, 8, 2); INSERT INTO LOG_CURVE_DATA633 (VID, BYTES_USED, BLOB_DATA) VALUES (901, 8, x'0000E04000000041')");
            Assert.True(objAdapter.getWellLogInfo(633, 1, ref lstInfo));
            Assert.True(objAdapter.getWellLogData(633, lstInfo.Single(x => x.m_strName == "SP").m_nVID, ref lstData));
            Assert.Equal(new float[] { 7, 8 }, lstData);
            // The overload without a project id reads the project that is open and also reports
            // VID 901.
            Assert.True(objAdapter.getWellLogInfo(1, ref lstInfo));
            Assert.Equal(901, lstInfo.Single(x => x.m_strName == "SP").m_nVID);
            // readWellLogInfo is called again on the same well object to pick up the curve added
            // after the first read.
            Assert.True(objWell.readWellLogInfo());
            GW_WellLog objSP = objWell.m_lstWellLog.Single(x => x.getWellLogInfo().m_strName == "SP");
            objSP.readData();
            Assert.Equal(new float[] { 7, 8 }, objSP.getWellLog());
        }

        [Fact]
        public void Well_tops_and_the_depth_window_of_a_log()
        {
            GW_DatabaseAdapter objAdapter = newProjectWithWell(634);
            string strErr;
            Assert.True(objAdapter.importPickHeadInfo(634, new List<PickLoaderInfo> { new PickLoaderInfo { WellID = 1, PickName = "T1", Dept = 1500.5 },
                new PickLoaderInfo { WellID = 1, PickName = "T2", Dept = 1800 } }, out strErr));

            List<gw_well_top_data> lstTop = new List<gw_well_top_data>();
            Assert.True(objAdapter.getWellTops(634, 1, ref lstTop));
            // Tops come back in the unit "m" with their imported depths.
            Assert.Equal(new[] { "T1:1500.5:m", "T2:1800:m" }, lstTop.Select(x => x.m_strTopName + ":" + x.m_fDepth + ":" + x.m_str_Pick_Depth_Ouom).OrderBy(x => x));
            List<gw_well_top_data> lstNone = new List<gw_well_top_data>();
            // Well 2 does not exist, and getWellTops returns false for it.
            Assert.False(objAdapter.getWellTops(634, 2, ref lstNone));

            GW_Well objWell = well(objAdapter);
            Assert.True(objWell.readWellTopsData());
            Assert.Equal(2, objWell.m_refWellTops.getTopsCount());
            gw_well_top_data objT1;
            // A top is looked up by the pick surface id that getWellTops returned.
            Assert.True(objWell.m_refWellTops.getTopsByPickSurfID(lstTop.Single(x => x.m_strTopName == "T1").m_nPickSurfID, out objT1));
            Assert.Equal(1500.5f, objT1.m_fDepth);

            // 深度约束：沿层约束在本后端没有 getWellTop，退回测井的顶底
            Assert.True(objAdapter.importLogCurveData(634, new List<LogCurveData> { log("GR", 1000, 1, 2, 3) }, out strErr));
            Assert.True(objWell.readWellLogInfo());
            gw_well_log_info objLogInfo = objWell.m_lstWellLog.Single().getWellLogInfo();
            GW_DepthConstraint_EventArgs objConstraint = new GW_DepthConstraint_EventArgs { m_bSelectConstraint = true, m_enumControlType = GW_Constraint_Type.Horizon,
                m_nPickSurfID = objT1.m_nPickSurfID, m_fConstraintDepth = 1200 };
            // Even with a horizon constraint on T1 and depth 1200, the window comes from the log:
            // top 1000 and bottom 1002 for three samples from 1000.
            Assert.Equal(1000f, GW_ModelInterface.getTopConstraintValue(objLogInfo, objConstraint));
            Assert.Equal(1002f, GW_ModelInterface.getBottomConstraintValue(objLogInfo, objConstraint));
        }

        [Fact]
        public void Well_path_gives_the_deviation_or_a_straight_well()
        {
            GW_DatabaseAdapter objAdapter = newProjectWithWell(635);
            string strErr;
            // 每点16字节：float32 X、Y、TVD、MD
            float[] arrPoint = { 500000, 4000000, 100, 100, 500010, 4000000, 200, 200, 500030, 4000000, 290, 300 };
            byte[] arrBlob = new byte[arrPoint.Length * 4];
            Buffer.BlockCopy(arrPoint, 0, arrBlob, 0, arrBlob.Length);
            Assert.True(objAdapter.importWellPathData(635, new WellPathObjInfo.WellPathLoadInfoTwo { WellId = 1, Depth_From = 100, Depth_To = 300,
                Point_Num = arrBlob.Length, Data_Blob = arrBlob }, out strErr));

            GW_WellDeviation objDeviation = new GW_WellDeviation();
            Assert.True(objAdapter.getWellDeviation(1, ref objDeviation));
            Assert.Equal(300f, objDeviation.getMaxMD());

            GW_Well objWell = well(objAdapter);
            Assert.True(objWell.readWellDeviationData());
            GW_WellDeviation objRead = objWell.m_refWellDeviation;
            Assert.Equal(3, objRead.getWellDeviationCount());
            float fX = 0, fY = 0, fTVD = 0;
            // MD 250 is halfway between MD 200 and 300, so X goes from 500010 to 500020 on the way
            // to 500030, and TVD goes from 200 to 245 on the way to 290.
            Assert.True(objRead.getOnePointPos(250, ref fX, ref fY, ref fTVD));
            Assert.Equal(new[] { 500020f, 4000000f, 245f }, new[] { fX, fY, fTVD });

            // 没有井轨迹时按补心海拔到完钻深度取直井
            Assert.True(objAdapter.deleteWellPathData(635, new WellPathObjInfo.WellPathLoadInfoTwo { WellId = 1 }, out strErr));
            objWell = well(objAdapter);
            Assert.True(objWell.readWellDeviationData());
            // With the path deleted, the well becomes straight from DEPTH_DATUM 100 to FINAL_TD
            // 3000.
            Assert.Equal(new[] { 100f, 3000f }, objWell.m_refWellDeviation.MD);
        }

        [Fact]
        public void Time_depth_curves_are_added_read_replaced_and_deleted()
        {
            GW_DatabaseAdapter objAdapter = newProjectWithWell(636);
            // m_nID -1 asks for a new id, returned through nID.
            gw_time_depth_info objInfo = new gw_time_depth_info { m_nID = -1, m_nWellID = 1, m_strName = "TD1", m_strDepthMode = "TVD", m_fDepthDatum = 100 };
            List<gw_time_depth_data> lstData = new List<gw_time_depth_data> { new gw_time_depth_data(0, 100), new gw_time_depth_data(500, 600), new gw_time_depth_data(1000, 1200) };
            int nID;
            Assert.True(objAdapter.addTimeDepth(objInfo, lstData, out nID));
            Assert.True(nID > 0);
            // 同一编号再写入失败（消息框）：返回 false
            gw_time_depth_info objSame = objInfo;
            objSame.m_nID = nID;
            bool bSame = true;
            int nSameID;
            Assert.NotEqual("", OracleTestData.closeMessageBoxes(() => bSame = objAdapter.addTimeDepth(objSame, lstData, out nSameID)));
            Assert.False(bSame);
            Assert.True(objAdapter.isExistedTimeDepth(1, "TD1"));
            Assert.False(objAdapter.isExistedTimeDepth(1, "TD2"));

            List<gw_time_depth_info> lstInfo = new List<gw_time_depth_info>();
            Assert.True(objAdapter.getTimeDepthInfo(636, 1, ref lstInfo));
            Assert.Equal("TVD", lstInfo.Single().m_strDepthMode);

            // TOTAL_SAMPLES 对写入方和各读取方都是数据块的字节数
            Assert.Equal(24, lstInfo.Single().m_nTotalSamples);
            string strErr;
            Assert.Equal(24, objAdapter.getTDCurveInfo(636, 1, out strErr).Single().Data.Length);
            List<gw_time_depth_data> lstRead = new List<gw_time_depth_data>();
            Assert.True(objAdapter.getTimeDepth(636, 1, nID, ref lstRead));
            Assert.Equal(3, lstRead.Count);

            GW_Well objWell = well(objAdapter);
            Assert.True(objWell.readTimeDepthData());
            Assert.Equal("TD1", objWell.m_refOriTimeDepth.getTimeDepthInfo().m_strName);
            float fDepth;
            // Pairs are (time, depth): 250 lies halfway between (0, 100) and (500, 600), so the
            // depth is 350.
            Assert.True(objWell.m_refOriTimeDepth.transTimeToDepth(250, out fDepth));
            Assert.Equal(350f, fDepth);

            // 替换：删除后以同一编号写入
            objInfo.m_nID = nID;
            int nNewID;
            // The replace keeps the same id and keeps only the first two pairs.
            Assert.True(objAdapter.modifyTimeDepth(objInfo, lstData.Take(2).ToList(), out nNewID));
            Assert.Equal(nID, nNewID);
            Assert.True(objAdapter.getTimeDepth(1, nID, ref lstRead));
            Assert.Equal(2, lstRead.Count);

            // With the only curve deleted, both the adapter listing and the well's read return
            // false.
            Assert.True(objAdapter.deleteTimeDepth(objInfo));
            Assert.False(objAdapter.getTimeDepthInfo(1, ref lstInfo));
            objWell = well(objAdapter);
            Assert.False(objWell.readTimeDepthData());
        }

        [Fact]
        public void A_time_depth_curve_imported_without_a_depth_datum_is_read_by_the_well()
        {
            // 井数据管理器导入的时深曲线不写 DEPTH_DATUM（NULL），读作 0
            GW_DatabaseAdapter objAdapter = newProjectWithWell(637);
            // 40 bytes hold 10 floats, which are read as 5 time-depth pairs; 250 lies between
            // (200, 300) and (400, 500) and gives 350.
            byte[] arrTD = new byte[40];
            Buffer.BlockCopy(new float[] { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900 }, 0, arrTD, 0, 40);
            string strErr;
            Assert.True(objAdapter.importTimeDataCurveData(637, new TDCurveInfo { WellId = 1, Data = arrTD }, out strErr));

            GW_Well objWell = well(objAdapter);
            Assert.True(objWell.readTimeDepthData());
            Assert.Equal(5, objWell.m_refOriTimeDepth.getTimeDepthCount());
            Assert.Equal(0f, objWell.m_refOriTimeDepth.getTimeDepthInfo().m_fDepthDatum);
            float fDepth;
            Assert.True(objWell.m_refOriTimeDepth.transTimeToDepth(250, out fDepth));
            Assert.Equal(350f, fDepth);
        }
    }
}
