/*
 * Integration tests that drive the MySQL-backed GW_Database against a real server and check each
 * write by reading it back through a different getter. Each test opens a project in its own
 * database and, through openWithWell, usually imports one well W1. Data is then written with the
 * import or save calls and read through the getters that the model classes use. Some tests also
 * count rows with TestDatabase.scalar, or insert rows directly with TestDatabase.exec to stand in
 * for outside loaders and broken records. Every table name carries the project ID as a suffix, so
 * raw SQL appends nProjectID to the table name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GW_Model;
using GW_Util;
using SEWPF.DataManager.Info;
using Xunit;

namespace GW_Model.Tests
{
    // MySQL后端：井数据管理器导入的测井、井轨迹、时深、分层，及测井、分层、轨迹、时深、图像、岩心、结论的读写
    public class MySqlWellDataTests
    {
        // 打开新项目并导入一口井 W1，返回其井号
        private static GW_Database openWithWell(string strDBName, out int nProjectID, out int nWellID)
        {
            // Each test passes a different database name, so row counts and name lists in one test
            // are not affected by data from another.
            GW_Database objDB = TestDatabase.openMySqlProject(strDBName, out nProjectID);
            string strErr;
            // The header is one caret-separated record. Its X of 500000 and the values 100 and
            // 3000 come back later as the straight-well X and MD range when a well has no path.
            // The error text is passed as the assertion message so a failed import shows the
            // database error.
            Assert.True(objDB.importWellHeadInfo(nProjectID, "W1^1^500000^4000000^100^-^3000", out strErr), strErr);
            // Single() throws unless the new project holds exactly one well, so the returned ID is
            // the one just imported.
            nWellID = objDB.getWellHeadInfo(nProjectID, out strErr).Single().WellID;
            return objDB;
        }

        /// <summary>
        /// Builds a linear log curve sampled every 0.5 depth units from the given values. It is
        /// internal so other test classes can reuse it.
        /// </summary>
        internal static LogCurveData log(int nWellID, string strName, float fTop, params float[] arrValue)
        {
            // The bottom depth is derived from the sample count: fTop 1000 with four values gives
            // 1000 + 3 × 0.5 = 1001.5, which the first test reads back as BaseDepth. Min and Max
            // come from the values themselves, and Unit 56 comes back unchanged as m_nLogUnit.
            return new LogCurveData { WellId = nWellID, LogName = strName, TopDepth = fTop, BottomDepth = fTop + (arrValue.Length - 1) * 0.5, Min = arrValue.Min(),
                Max = arrValue.Max(), InvalidValue = -9999, IsLinear = true, ValueCurve = new ValueCurve_T(arrValue), SampleInter = 0.5, Unit = 56 };
        }

        /// <summary>
        /// Returns a new list on every call, so callers can Take from it or import it again without
        /// sharing objects. Only T1 at 1500.5 and T2 at 1800 belong to the well. The tests expect
        /// the WellID-0 entry T3 to be dropped on import.
        /// </summary>
        private static List<PickLoaderInfo> picks(int nWellID)
        {
            return new List<PickLoaderInfo> { new PickLoaderInfo { WellID = nWellID, PickName = "T1", Dept = 1500.5 },
                new PickLoaderInfo { WellID = nWellID, PickName = "T2", Dept = 1800 }, new PickLoaderInfo { WellID = 0, PickName = "T3", Dept = 1 } };
        }

        [Fact]
        public void Well_data_manager_imports_lists_and_deletes_logs_and_well_paths()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_manager_log", out nProjectID, out nW1);
            string strErr;
            WellLoaderInfo objW1 = new WellLoaderInfo { WellID = nW1 };

            // First import: GR with three samples and DT with two.
            Assert.True(objDB.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "GR", 1000, 1, 2, 3), log(nW1, "DT", 1000, 5, 6) }, out strErr));
            // 同名曲线（不分大小写）再导入时替换旧的
            Assert.True(objDB.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "gr", 1000, 1, 2, 3, 4) }, out strErr));
            // 一条曲线写入失败（名称超长）时报错，已删的同名旧曲线恢复
            Assert.False(objDB.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "GR", 1000, 9, 9), log(nW1, new string('x', 200), 1000, 1, 2) }, out strErr));
            // A failed batch must report an error. The listing that follows shows the failure left
            // no trace: the first-batch GR with values 9, 9 is gone, and the lowercase "gr" from
            // the previous import is back with its four samples.
            Assert.NotEqual("", strErr);
            List<LogCurveInfo> lstLog = objDB.getLogCurveInfo(nProjectID, nW1, out strErr);
            Assert.Equal(new[] { "DT", "gr" }, lstLog.Select(x => x.Name).OrderBy(x => x));
            LogCurveInfo objGR = lstLog.Single(x => x.Name == "gr");
            // Four samples from the replacing import, not the original three, prove the old curve
            // was replaced.
            Assert.Equal(4, objGR.DataNums);
            // BaseDepth follows the log helper: 1000 + (4 − 1) × 0.5 = 1001.5.
            Assert.Equal(1001.5, objGR.BaseDepth);
            // DeptUnit is read back as the string "0".
            Assert.Equal("0", objGR.DeptUnit);
            // A curve's sample row uses the same ID as its header row, so CurveVID and CurveID
            // match.
            Assert.Equal(objGR.CurveVID, objGR.CurveID);
            // One sample row per curve: two rows for DT and gr. The replaced GR and the
            // rolled-back batch left no rows behind.
            Assert.Equal(2L, Convert.ToInt64(TestDatabase.scalar("select count(*) from log_curve_data" + nProjectID, "gwt4_manager_log")));
            // An empty list counts as an error, not a no-op.
            Assert.False(objDB.importLogCurveData(nProjectID, new List<LogCurveData>(), out strErr));
            Assert.NotEqual("", strErr);

            // Only WellID is set on objW1. The delete removes every curve of that well, and the
            // row count below shows their sample rows go too.
            Assert.True(objDB.deleteLogCurveInfo(nProjectID, objW1, out strErr));
            Assert.Empty(objDB.getLogCurveInfo(nProjectID, nW1, out strErr));
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.scalar("select count(*) from log_curve_data" + nProjectID, "gwt4_manager_log")));

            // An opaque 32-byte blob, read back and compared byte for byte.
            byte[] arrPath = Enumerable.Range(0, 32).Select(x => (byte)x).ToArray();
            // Point_Num 2 with 32 bytes matches the 16 bytes per point used in the deviation test.
            WellPathObjInfo.WellPathLoadInfoTwo objPath = new WellPathObjInfo.WellPathLoadInfoTwo { WellId = nW1, Depth_From = 0, Depth_To = 500, Point_Num = 2, Data_Blob = arrPath };
            Assert.True(objDB.importWellPathData(nProjectID, objPath, out strErr), strErr);
            WellPathObjInfo.WellPathLoadInfoTwo objRead = objDB.getWellPathInfo(nProjectID, nW1, out strErr);
            // Depth_To is compared as a float.
            Assert.Equal(500f, objRead.Depth_To);
            Assert.Equal(2, objRead.Point_Num);
            Assert.Equal(arrPath, objRead.Data_Blob);
            Assert.True(objDB.deleteWellPathData(nProjectID, objPath, out strErr));
            // Once the path is deleted, the getter returns null, not an empty object.
            Assert.Null(objDB.getWellPathInfo(nProjectID, nW1, out strErr));
            // 不存在的项目：表不存在
            Assert.False(objDB.importWellPathData(nProjectID + 100, objPath, out strErr));
            // The error text must be filled in, not only the false result.
            Assert.NotEqual("", strErr);
        }

        [Fact]
        public void Well_data_manager_imports_lists_and_deletes_time_depth_curves_and_picks()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_manager_td", out nProjectID, out nW1);
            string strErr;
            WellLoaderInfo objW1 = new WellLoaderInfo { WellID = nW1 };

            // The first import stores 16 zero bytes as the well's only time-depth curve.
            Assert.True(objDB.importTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1, Data = new byte[16] }, out strErr));
            byte[] arrTD = Enumerable.Range(1, 32).Select(x => (byte)x).ToArray();
            // 井已有时深曲线时改写它
            Assert.True(objDB.importTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1, Data = arrTD }, out strErr));
            // Single() proves the second import overwrote the curve instead of adding one. DataNum
            // equals the 32-byte length of the blob.
            TDCurveInfo objTD = objDB.getTDCurveInfo(nProjectID, nW1, out strErr).Single();
            Assert.Equal(arrTD, objTD.Data);
            Assert.Equal(32, objTD.DataNum);
            // A null data block is rejected with an error message.
            Assert.False(objDB.importTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1, Data = null }, out strErr));
            Assert.NotEqual("", strErr);
            // The delete is keyed by WellId alone.
            Assert.True(objDB.deleteTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1 }, out strErr));
            Assert.Empty(objDB.getTDCurveInfo(nProjectID, nW1, out strErr));

            // 井号为0的分层不写入；同一层位再导入时观测号加一
            Assert.True(objDB.importPickHeadInfo(nProjectID, picks(nW1), out strErr));
            // Each row is formatted as name:depth:observation number, so 1500.5 must survive
            // unrounded. Both picks start at observation 1.
            List<WellManagementInfo.WellManageInfo> lstPick = objDB.getWellManageInfo(nProjectID, nW1, out strErr);
            Assert.Equal(new[] { "T1:1500.5:1", "T2:1800:1" }, lstPick.Select(x => x.PickName + ":" + x.PickDept + ":" + x.PickObsNo).OrderBy(x => x));
            // Take(1) imports T1 again only, so T1 now has rows with observation numbers 1 and 2.
            Assert.True(objDB.importPickHeadInfo(nProjectID, picks(nW1).Take(1).ToList(), out strErr));
            Assert.Equal("T1", objDB.getWellManageInfo(nProjectID, nW1, out strErr).Single(x => x.PickObsNo == 2).PickName);

            // 删除层位名：按编号和按名称
            Assert.True(objDB.deletePickSurf(lstPick.Single(x => x.PickName == "T2").PickSurfId));
            Assert.True(objDB.deletePickSurf("T1"));
            // The empty list shows deletePickSurf also removes the well picks that use the
            // surface, including both T1 observations. Both overloads take no project ID.
            Assert.Empty(objDB.getWellManageInfo(nProjectID, nW1, out strErr));

            Assert.True(objDB.importPickHeadInfo(nProjectID, picks(nW1), out strErr));
            // The picks are imported again so the per-well delete has rows to remove.
            Assert.True(objDB.deletePickHeaderInfo(nProjectID, objW1, out strErr));
            Assert.Empty(objDB.getWellManageInfo(nProjectID, nW1, out strErr));

            // 没有数据块的时深记录：读取失败后连接仍可用
            TestDatabase.exec("insert into time_depth_curve" + nProjectID + " (well_id, time_depth_name) values (" + nW1 + ", 'TD0')", "gwt4_manager_td");
            // The result of this read is not asserted; the delete that follows is the real check,
            // since it must still succeed on the same connection and clear the broken row.
            objDB.getTDCurveInfo(nProjectID, nW1, out strErr);
            Assert.True(objDB.deleteTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1 }, out strErr), strErr);
        }

        [Fact]
        public void Well_logs_are_read_by_well_id_and_name_renamed_deleted_and_give_a_histogram()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_log", out nProjectID, out nW1);
            string strErr;
            // GR has four samples 10–40 and DT has two, so the counts tell the curves apart.
            Assert.True(objDB.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "GR", 1000, 10, 20, 30, 40), log(nW1, "DT", 1000, 5, 6) }, out strErr));

            List<gw_well_log_info> lstInfo = new List<gw_well_log_info>();
            // Both overloads fill the same list. Single() on "GR" after the second call would
            // throw if that call appended instead of replacing, so the list is refilled each time.
            Assert.True(objDB.getWellLogInfo(nW1, ref lstInfo));
            Assert.Equal(2, lstInfo.Count);
            Assert.True(objDB.getWellLogInfo(nProjectID, nW1, ref lstInfo));
            gw_well_log_info objGR = lstInfo.Single(x => x.m_strName == "GR");
            // Unit 56 and four samples come straight from the log helper.
            Assert.Equal(56, objGR.m_nLogUnit);
            Assert.Equal(4, objGR.m_nTotalSamples);
            // A well with no curves returns false.
            Assert.False(objDB.getWellLogInfo(nW1 + 100, ref lstInfo));

            gw_well_log_info objInfo = new gw_well_log_info();
            // Looks up a single curve by its curve ID, separate from the per-well listing.
            Assert.True(objDB.getWellLogInfo(objGR.m_nID, ref objInfo));
            Assert.Equal("GR", objInfo.m_strName);
            // Looks up by well and name. The DT ID is kept for the sample and delete checks later.
            Assert.True(objDB.getWellLogInfo(nW1, "DT", ref objInfo));
            int nDT = objInfo.m_nID;
            Assert.False(objDB.getWellLogInfo(nW1, "RT", ref objInfo));
            List<string> lstName = new List<string>();
            // Lists curve names across the project, without a well argument.
            Assert.True(objDB.getWellLogName(ref lstName));
            Assert.Equal(new[] { "DT", "GR" }, lstName.OrderBy(x => x));

            // 采样按曲线号读取
            List<float> lstData = new List<float>();
            // Samples are fetched by curve ID, with or without the project ID. The reused list
            // holds only the new curve's values each time.
            Assert.True(objDB.getWellLogData(nProjectID, nDT, ref lstData));
            Assert.Equal(new float[] { 5, 6 }, lstData);
            Assert.True(objDB.getWellLogData(objGR.m_nID, ref lstData));
            Assert.Equal(new float[] { 10, 20, 30, 40 }, lstData);

            // 调用方把采样装入 GW_WellLog（深度 = 顶深 + i·采样间隔），再算直方图
            GW_WellLog objLog = new GW_WellLog();
            // The info supplies m_fTopDepth and m_fDepthInc. With top 1000 and increment 0.5, the
            // loop gives depths 1000, 1000.5, 1001 and 1001.5, which getMD returns.
            objLog.setWellLogInfo(objGR);
            for (int i = 0; i < lstData.Count; ++i)
            {
                objLog.addWellLogData(new gw_well_log_data(objGR.m_fTopDepth + i * objGR.m_fDepthInc, lstData[i]));
            }
            Assert.Equal(new float[] { 1000, 1000.5f, 1001, 1001.5f }, objLog.getMD());
            // The histogram object comes from the log and is filled in place by computeHistogram,
            // using the log's own length, min, max and invalid value.
            GW_Histogram objHistogram = objLog.getHistogramData();
            Assert.True(GW_ComputeHistogram.computeHistogram(objLog.getWellLog().ToArray(), objLog.getWellLogLength(), objLog.getMinLogValue(),
                objLog.getMaxLogValue(), objLog.getInvalidValue(), 200, ref objHistogram));
            // The bin counts add up to 4, so every sample was counted once and none matched the
            // −9999 invalid value.
            Assert.Equal(4f, objHistogram.CountData.Sum());

            Assert.True(objDB.isExistedWellLog(nW1, "GR"));
            // The rename is by curve ID. The old name no longer exists and the new one does.
            Assert.True(objDB.renameWellLog(objGR.m_nID, "GR2"));
            Assert.False(objDB.isExistedWellLog(nW1, "GR"));
            Assert.True(objDB.isExistedWellLog(nW1, "GR2"));

            // 删除曲线及其采样；之后导入的曲线仍读到自己的采样
            Assert.True(objDB.deleteWellLog(nW1, nDT));
            Assert.False(objDB.isExistedWellLog(nW1, "DT"));
            // Only GR2's sample row is left, so deleting DT also removed its samples.
            Assert.Equal(1L, Convert.ToInt64(TestDatabase.scalar("select count(*) from log_curve_data" + nProjectID, "gwt4_log")));
            // RT is imported after a delete, and its read must return 7, 8, 9, not another curve's
            // samples.
            Assert.True(objDB.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "RT", 2000, 7, 8, 9) }, out strErr));
            Assert.True(objDB.getWellLogInfo(nW1, "RT", ref objInfo));
            Assert.True(objDB.getWellLogData(objInfo.m_nID, ref lstData));
            Assert.Equal(new float[] { 7, 8, 9 }, lstData);
            // Curve IDs with no row make both overloads return false.
            Assert.False(objDB.getWellLogData(nProjectID, nDT + 100, ref lstData));
            Assert.False(objDB.getWellLogData(nDT + 100, ref lstData));
            // 记录的字节数超过数据块长度时失败，连接仍可用
            TestDatabase.exec("insert into log_curve_data" + nProjectID + " (vid, bytes_used, blob_data) values (9001, 12, x'0000803F')", "gwt4_log");
            // The row claims 12 bytes used but holds a four-byte blob, so both overloads must
            // fail.
            Assert.False(objDB.getWellLogData(nProjectID, 9001, ref lstData));
            Assert.False(objDB.getWellLogData(9001, ref lstData));
            // The same connection still reads a valid curve afterwards.
            Assert.True(objDB.getWellLogData(nProjectID, objInfo.m_nID, ref lstData));
            Assert.Equal(new float[] { 7, 8, 9 }, lstData);
        }

        [Fact]
        public void Well_tops_and_pick_surfaces_are_read_renamed_and_deleted()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_tops", out nProjectID, out nW1);
            string strErr;
            // Only T1 and T2 are stored; the WellID-0 pick is dropped.
            Assert.True(objDB.importPickHeadInfo(nProjectID, picks(nW1), out strErr));

            List<gw_well_top_data> lstTop = new List<gw_well_top_data>();
            // Both overloads, with and without the project ID, must succeed.
            Assert.True(objDB.getWellTops(nW1, ref lstTop));
            Assert.True(objDB.getWellTops(nProjectID, nW1, ref lstTop));
            // Depth unit "m" is read back with each top. The depths keep their imported values.
            Assert.Equal(new[] { "T1:1500.5:m", "T2:1800:m" }, lstTop.Select(x => x.m_strTopName + ":" + x.m_fDepth + ":" + x.m_str_Pick_Depth_Ouom).OrderBy(x => x));
            // A well with no tops returns false.
            Assert.False(objDB.getWellTops(nW1 + 100, ref lstTop));

            // 调用方（GW_Well.readWellTopsData）把分层装入 GW_WellTops，按层位号查找
            objDB.getWellTops(nW1, ref lstTop);
            GW_WellTops objTops = new GW_WellTops();
            lstTop.ForEach(x => objTops.addTops(x));
            gw_pick_surf objT2 = new gw_pick_surf();
            // The surface ID of T2 is found by name and then used to look up the well top.
            Assert.True(objDB.getPickSurf("T2", ref objT2));
            gw_well_top_data objTop;
            Assert.True(objTops.getTopsByPickSurfID(objT2.m_nID, out objTop));
            Assert.Equal(1800f, objTop.m_fDepth);
            // A single top is looked up by well and surface ID. An ID with no top on the well
            // returns false.
            Assert.True(objDB.getWellTop(nW1, objT2.m_nID, ref objTop));
            Assert.Equal("T2", objTop.m_strTopName);
            Assert.False(objDB.getWellTop(nW1, objT2.m_nID + 100, ref objTop));

            List<gw_pick_surf> lstSurf = new List<gw_pick_surf>();
            // Only T1 and T2 are listed, so the dropped WellID-0 pick T3 created no surface
            // either.
            Assert.True(objDB.getPickSurf(ref lstSurf));
            Assert.Equal(new[] { "T1", "T2" }, lstSurf.Select(x => x.m_strName).OrderBy(x => x));
            // After a false result, objT2 is not relied on again.
            Assert.False(objDB.getPickSurf("T9", ref objT2));
            Assert.True(objDB.isExistedPickSurf("T1"));
            // The surface is renamed by ID. The well top follows the new name, because
            // isExistWellTop finds "T1a".
            Assert.True(objDB.renamePickSurf(lstSurf.Single(x => x.m_strName == "T1").m_nID, "T1a"));
            Assert.False(objDB.isExistedPickSurf("T1"));
            Assert.True(objDB.isExistWellTop("T1a"));

            // Deleting a well top leaves its surface, so T2 still exists as a surface but no
            // longer as a top.
            Assert.True(objDB.deleteWellTop(nW1, objT2.m_nID));
            Assert.False(objDB.isExistWellTop("T2"));
            Assert.True(objDB.isExistedPickSurf("T2"));
            // Removes every top of the well. The getter then returns false instead of true with an
            // empty list.
            Assert.True(objDB.deleteWellTops(nW1));
            Assert.False(objDB.getWellTops(nW1, ref lstTop));
            Assert.False(objDB.isExistWellTop("T1a"));
        }

        [Fact]
        public void Depth_window_of_a_log_under_a_horizon_constraint_uses_the_well_top()
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt4_window", out nProjectID);
            // The adapter-side well wraps the same well ID that the imports use.
            GW_Well objWell = MySqlAdapterTests.newWell(objAdapter, nProjectID);
            int nW1 = objWell.m_refWellHeader.Header.m_nID;
            string strErr;
            Assert.True(objAdapter.importPickHeadInfo(nProjectID, picks(nW1), out strErr));
            Assert.True(objAdapter.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "GR", 1000, 1, 2, 3) }, out strErr));
            // The GR curve must be loaded into the GW_Well before findWellLog can return it.
            Assert.True(objWell.readWellLogInfo());
            gw_well_log_info objLogInfo = objWell.findWellLog("GR").getWellLogInfo();
            gw_pick_surf objT1 = new gw_pick_surf();
            Assert.True(objAdapter.getPickSurf("T1", ref objT1));

            // 沿层约束：井分层深度加偏移；井上没有该层位时退回测井的顶底
            GW_DepthConstraint_EventArgs objConstraint = new GW_DepthConstraint_EventArgs { m_bSelectConstraint = true, m_enumControlType = GW_Constraint_Type.Horizon,
                m_nPickSurfID = objT1.m_nID, m_fConstraintDepthShift = -10, m_fConstraintDepth = 1200 };
            // Horizon mode takes T1's depth on the well, 1500.5, plus the shift −10, giving 1490.5
            // for both top and bottom. The 1200 constraint depth is ignored in this mode.
            Assert.Equal(1490.5f, GW_ModelInterface.getTopConstraintValue(objLogInfo, objConstraint));
            Assert.Equal(1490.5f, GW_ModelInterface.getBottomConstraintValue(objLogInfo, objConstraint));
            // A surface ID with no top on this well falls back to the log's top of 1000 and bottom
            // of 1001 (1000 + 2 × 0.5 for three samples).
            objConstraint.m_nPickSurfID = objT1.m_nID + 100;
            Assert.Equal(1000f, GW_ModelInterface.getTopConstraintValue(objLogInfo, objConstraint));
            Assert.Equal(1001f, GW_ModelInterface.getBottomConstraintValue(objLogInfo, objConstraint));
            // Well mode returns m_fConstraintDepth 1200 as the top without applying the −10 shift.
            objConstraint.m_enumControlType = GW_Constraint_Type.Well;
            Assert.Equal(1200f, GW_ModelInterface.getTopConstraintValue(objLogInfo, objConstraint));
            // A null constraint returns the log's own top depth.
            Assert.Equal(1000f, GW_ModelInterface.getTopConstraintValue(objLogInfo, null));
        }

        [Fact]
        public void Well_path_gives_the_deviation_or_a_straight_well()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_deviation", out nProjectID, out nW1);
            string strErr;
            // 每点16字节：float32 X、Y、TVD、MD
            float[] arrPoint = { 500000, 4000000, 100, 100, 500010, 4000000, 200, 200, 500030, 4000000, 290, 300 };
            // Twelve floats × 4 bytes = 48 bytes, or three 16-byte points.
            byte[] arrBlob = new byte[arrPoint.Length * 4];
            // Buffer.BlockCopy copies the raw float bytes in the machine's byte order.
            Buffer.BlockCopy(arrPoint, 0, arrBlob, 0, arrBlob.Length);
            // Depth_From and Depth_To match the first and last MD, 100 and 300.
            WellPathObjInfo.WellPathLoadInfoTwo objPath = new WellPathObjInfo.WellPathLoadInfoTwo { WellId = nW1, Depth_From = 100, Depth_To = 300, Point_Num = 3, Data_Blob = arrBlob };
            Assert.True(objDB.importWellPathData(nProjectID, objPath, out strErr), strErr);

            gw_well_deviation_info objInfo = new gw_well_deviation_info();
            Assert.True(objDB.getWellDeviationInfo(nW1, ref objInfo));
            // The header depths are doubles, so they are compared as 100.0 and 300.0.
            Assert.Equal(new[] { 100.0, 300.0 }, new[] { objInfo.m_fDepthFrom, objInfo.m_fDepthTo });
            Assert.Equal(3, objInfo.m_nPointNum);
            // The unit was never set on import, and the test expects −1.
            Assert.Equal(-1, objInfo.m_nUnit);
            Assert.False(objDB.getWellDeviationInfo(nW1 + 100, ref objInfo));

            GW_WellDeviation objDeviation = new GW_WellDeviation();
            Assert.True(objDB.getWellDeviation(nW1, ref objDeviation));
            Assert.Equal(3, objDeviation.getWellDeviationCount());
            // Min and max MD come from the first and last points. TVD spans 100 to 290.
            Assert.Equal(new[] { 100f, 300f, 100f, 290f }, new[] { objDeviation.getMinMD(), objDeviation.getMaxMD(), objDeviation.getMinTVD(), objDeviation.getMaxTVD() });
            float fX = 0, fY = 0, fTVD = 0;
            // MD 250 lies halfway between the points at MD 200 and 300. X goes halfway from 500010
            // to 500030, giving 500020. TVD goes halfway from 200 to 290, giving 245. Y stays
            // 4000000.
            Assert.True(objDeviation.getOnePointPos(250, ref fX, ref fY, ref fTVD));
            Assert.Equal(new[] { 500020f, 4000000f, 245f }, new[] { fX, fY, fTVD });

            // 没有井轨迹时按补心海拔到完钻深度取直井；未知井没有轨迹
            Assert.True(objDB.deleteWellPathData(nProjectID, objPath, out strErr));
            // With no path, the getter still returns true. It builds two points from MD 100 to
            // 3000 at the well head X of 500000, both values taken from the header string.
            Assert.True(objDB.getWellDeviation(nW1, ref objDeviation));
            Assert.Equal(new[] { 100f, 3000f }, objDeviation.MD);
            Assert.Equal(new[] { 500000f, 500000f }, objDeviation.X);
            // An unknown well gets no straight-well fallback.
            Assert.False(objDB.getWellDeviation(nW1 + 100, ref objDeviation));
        }

        [Fact]
        public void Time_depth_curves_are_added_read_renamed_replaced_and_deleted()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_timedepth", out nProjectID, out nW1);
            // ID −1 is what addTimeDepth is called with for a new record. modifyTimeDepth is
            // called later with the real ID.
            gw_time_depth_info objInfo = new gw_time_depth_info { m_nID = -1, m_nWellID = nW1, m_strName = "TD1", m_strDepthMode = "TVD", m_fDepthDatum = 100, m_nTimeUnit = 1, m_nDepthUnit = 1 };
            // Pairs are (time, depth): (0, 100), (500, 600), (1000, 1200).
            List<gw_time_depth_data> lstData = new List<gw_time_depth_data> { new gw_time_depth_data(0, 100), new gw_time_depth_data(500, 600), new gw_time_depth_data(1000, 1200) };
            int nID;
            // The new record's ID comes back through the out parameter.
            Assert.True(objDB.addTimeDepth(objInfo, lstData, out nID));
            Assert.True(nID > 0);
            Assert.True(objDB.isExistedTimeDepth(nW1, "TD1"));
            Assert.False(objDB.isExistedTimeDepth(nW1, "TD2"));

            List<gw_time_depth_info> lstInfo = new List<gw_time_depth_info>();
            Assert.True(objDB.getTimeDepthInfo(nProjectID, nW1, ref lstInfo));
            Assert.True(objDB.getTimeDepthInfo(nW1, ref lstInfo));
            gw_time_depth_info objRead = lstInfo.Single();
            Assert.Equal(nID, objRead.m_nID);
            Assert.Equal("TVD", objRead.m_strDepthMode);
            Assert.Equal(3, objRead.m_nTotalSamples);
            // 48 bytes = three pairs × 16 bytes, each pair being two float64 values.
            Assert.Equal(48, objRead.m_nBytesUsed);
            // Single-record lookups work by well and ID, with or without the project ID. An ID
            // that does not exist returns false.
            Assert.True(objDB.getTimeDepthInfo(nW1, nID, ref objRead));
            Assert.True(objDB.getTimeDepthInfo(nProjectID, nW1, nID, ref objRead));
            Assert.False(objDB.getTimeDepthInfo(nW1, nID + 100, ref objRead));

            // 时深对为 float64 时间、深度；调用方（GW_Well.readTimeDepthData）把它们装入 GW_TimeDepth 做时深转换
            List<gw_time_depth_data> lstRead = new List<gw_time_depth_data>();
            Assert.True(objDB.getTimeDepth(nProjectID, nW1, nID, ref lstRead));
            Assert.True(objDB.getTimeDepth(nW1, nID, ref lstRead));
            GW_TimeDepth objTimeDepth = new GW_TimeDepth();
            // Info is set before data.
            objTimeDepth.setTimeDepthInfo(objRead);
            objTimeDepth.setTimeDepth(lstRead);
            float fDepth;
            // Time 250 lies halfway between the pairs (0, 100) and (500, 600), so the depth is 100
            // + 0.5 × 500 = 350.
            Assert.True(objTimeDepth.transTimeToDepth(250, out fDepth));
            Assert.Equal(350f, fDepth);

            // Renamed by record ID. The later existence check finds the new name.
            Assert.True(objDB.renameTimeDepth(nID, "TD2"));
            Assert.True(objDB.isExistedTimeDepth(nW1, "TD2"));

            // 替换：删除后以同一编号写入
            objInfo.m_nID = nID;
            int nNewID;
            // Only the first two pairs are written. The out ID equals the old one, as the existing
            // comment describes.
            Assert.True(objDB.modifyTimeDepth(objInfo, lstData.Take(2).ToList(), out nNewID));
            Assert.Equal(nID, nNewID);
            Assert.True(objDB.getTimeDepth(nW1, nID, ref lstRead));
            Assert.Equal(new[] { 0f, 500f }, lstRead.Select(x => x.m_fTime));
            // An empty pair list is rejected, even though the info is valid.
            Assert.False(objDB.addTimeDepth(objInfo, new List<gw_time_depth_data>(), out nNewID));
            // 写入失败（深度方式超长）时报错，替换时保留原记录
            gw_time_depth_info objBad = new gw_time_depth_info { m_nID = nID, m_nWellID = nW1, m_strName = "TD2", m_strDepthMode = new string('x', 40), m_nTimeUnit = 1, m_nDepthUnit = 1 };
            // The 40-character depth mode makes the write fail. The next read shows the two-pair
            // data is still there.
            Assert.False(objDB.modifyTimeDepth(objBad, lstData, out nNewID));
            Assert.True(objDB.getTimeDepth(nW1, nID, ref lstRead));
            Assert.Equal(new[] { 0f, 500f }, lstRead.Select(x => x.m_fTime));
            objBad.m_nID = -1;
            // The same bad info also fails as a new record.
            Assert.False(objDB.addTimeDepth(objBad, lstData, out nNewID));
            // 未打开项目时没有时深表，删除失败
            GW_Database objNoProject = GW_DatabaseFactory.createDatabase(GW_DATABASE_TYPE.MySQL);
            objNoProject.m_refService = TestDatabase.service();
            objNoProject.setDataBaseName("gwt4_timedepth");
            Assert.True(objNoProject.openProject(""));
            Assert.False(objNoProject.deleteTimeDepth(objInfo));
            // Closes only this extra connection; objDB stays open.
            objNoProject.closeConnect();

            Assert.True(objDB.deleteTimeDepth(objInfo));
            // With its only curve gone, the well's info lookup returns false.
            Assert.False(objDB.getTimeDepthInfo(nW1, ref lstInfo));

            // 井数据管理器导入的时深曲线（同样的 float64 对）也由 getTimeDepth 读出，时间单位不是秒
            string strErr;
            byte[] arrTD = new byte[32];
            // Four doubles make 32 bytes, or the pairs (0, 100) and (800, 1000). The test expects
            // times 0 and 800 back.
            Buffer.BlockCopy(new double[] { 0, 100, 800, 1000 }, 0, arrTD, 0, 32);
            Assert.True(objDB.importTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1, Data = arrTD }, out strErr));
            Assert.True(objDB.getTimeDepthInfo(nW1, ref lstInfo));
            Assert.True(objDB.getTimeDepth(nW1, lstInfo.Single().m_nID, ref lstRead));
            Assert.Equal(new[] { 0f, 800f }, lstRead.Select(x => x.m_fTime));
        }

        [Fact]
        public void Log_images_and_core_wafers_are_listed_by_well_and_group_renamed_and_deleted()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_images", out nProjectID, out nW1);
            // 图像和岩心照片由库外的加载程序写入；没有数据路径的记录不列出
            TestDatabase.exec(string.Format("insert into imagelog{0} (wellid, groupname, name, startdepth, stopdepth, startangle, stopangle, datapath) values " +
                "({1}, 'FMI', 'I1', 1000, 1100, 0, 360, '/img/1.png'), ({1}, 'FMI', 'I2', 1100, 1200, 0, 360, '/img/2.png'), ({1}, 'CBL', 'I3', 1000, 1050, 0, 180, '/img/3.png'), " +
                "({1}, 'CBL', 'I4', 1000, 1050, 0, 180, null);" +
                "insert into corewafer{0} (wellid, groupname, name, depth, datapath) values ({1}, 'C1', 'K1', 1010.5, '/core/1.jpg'), ({1}, 'C2', 'K2', 1020, '/core/2.jpg')",
                nProjectID, nW1), "gwt4_images");

            List<string> lstGroup = new List<string>();
            // CBL is listed alongside FMI because I3 has a data path, even though I4 does not.
            Assert.True(objDB.getWellLogImageGroupInfo(nW1, ref lstGroup));
            Assert.Equal(new[] { "CBL", "FMI" }, lstGroup.OrderBy(x => x));
            List<gw_well_log_image> lstImage = new List<gw_well_log_image>();
            Assert.True(objDB.getWellLogImage(nW1, ref lstImage));
            Assert.Equal(new[] { "I1", "I2", "I3" }, lstImage.Select(x => x.m_strName).OrderBy(x => x));
            // Filters by group. Only I1 and I2 are in FMI.
            Assert.True(objDB.getWellLogImage(nW1, "FMI", ref lstImage));
            gw_well_log_image objI1 = lstImage.Single(x => x.m_strName == "I1");
            // The stop angle is read as a float along with the depths.
            Assert.Equal(new[] { 1000f, 1100f, 360f }, new[] { objI1.m_fStartDepth, objI1.m_fStopDepth, objI1.m_fStopAngle });
            Assert.Equal("/img/1.png", objI1.m_strDataPath);
            // A well with no images returns false.
            Assert.False(objDB.getWellLogImage(nW1 + 100, ref lstImage));
            // Existence is keyed by well, group and name, so I1 is not found under CBL.
            Assert.True(objDB.isExistedWellLogImage(nW1, "FMI", "I1"));
            Assert.False(objDB.isExistedWellLogImage(nW1, "CBL", "I1"));
            // Renamed by image ID. The existence check then finds the new name in the same group.
            Assert.True(objDB.renameWellLogImage(objI1.m_nID, "I1a"));
            Assert.True(objDB.isExistedWellLogImage(nW1, "FMI", "I1a"));
            // Deletes one image by well and ID. The other overload deletes every image of the
            // well, after which the group listing returns false.
            Assert.True(objDB.deleteWellLogImage(nW1, objI1.m_nID));
            Assert.True(objDB.getWellLogImage(nW1, "FMI", ref lstImage));
            Assert.Equal("I2", lstImage.Single().m_strName);
            Assert.True(objDB.deleteWellLogImage(nW1));
            Assert.False(objDB.getWellLogImageGroupInfo(nW1, ref lstGroup));

            // Core wafers have their own group list, separate from images.
            Assert.True(objDB.getWellCoreWaferGroupInfo(nW1, ref lstGroup));
            Assert.Equal(new[] { "C1", "C2" }, lstGroup.OrderBy(x => x));
            List<gw_well_core_wafer> lstWafer = new List<gw_well_core_wafer>();
            Assert.True(objDB.getWellCoreWafer(nW1, ref lstWafer));
            Assert.Equal(2, lstWafer.Count);
            // Filters by group. Depth and path come back unchanged, and an unknown group returns
            // false.
            Assert.True(objDB.getWellCoreWafer(nW1, "C1", ref lstWafer));
            gw_well_core_wafer objK1 = lstWafer.Single();
            Assert.Equal(1010.5f, objK1.m_fDepth);
            Assert.Equal("/core/1.jpg", objK1.m_strDataPath);
            Assert.False(objDB.getWellCoreWafer(nW1, "C9", ref lstWafer));
            Assert.True(objDB.isExistedWellCoreWafer(nW1, "C1", "K1"));
            // Renamed by wafer ID. Existence is checked by well, group and name.
            Assert.True(objDB.renameWellCoreWafer(objK1.m_nID, "K1a"));
            Assert.False(objDB.isExistedWellCoreWafer(nW1, "C1", "K1"));
            Assert.True(objDB.isExistedWellCoreWafer(nW1, "C1", "K1a"));
            // Deletes one wafer by ID, then all of the well's wafers. The listing returns false
            // once none remain.
            Assert.True(objDB.deleteWellCoreWafer(nW1, objK1.m_nID));
            Assert.True(objDB.getWellCoreWafer(nW1, ref lstWafer));
            Assert.Equal("K2", lstWafer.Single().m_strName);
            Assert.True(objDB.deleteWellCoreWafer(nW1));
            Assert.False(objDB.getWellCoreWafer(nW1, ref lstWafer));

            // 没有组名的岩心照片、图像：读组名失败后连接仍可用
            TestDatabase.exec(string.Format("insert into corewafer{0} (wellid, groupname, name, depth, datapath) values ({1}, null, 'K3', 1, '/core/3.jpg'), ({1}, 'C4', 'K4', 2, '/core/4.jpg');" +
                "insert into imagelog{0} (wellid, groupname, name, datapath) values ({1}, null, 'I5', '/img/5.png')", nProjectID, nW1), "gwt4_images");
            // The results of both group reads are not asserted. Each is followed by a wafer read
            // for group C4 that must succeed on the same connection.
            objDB.getWellCoreWaferGroupInfo(nW1, ref lstGroup);
            Assert.True(objDB.getWellCoreWafer(nW1, "C4", ref lstWafer));
            objDB.getWellLogImageGroupInfo(nW1, ref lstGroup);
            Assert.True(objDB.getWellCoreWafer(nW1, "C4", ref lstWafer));
        }

        /// <summary>
        /// The TVDs are set to −1; the conclusion test expects them to come back equal to the MDs.
        /// Every interval is Red, version "v1", with an empty description.
        /// </summary>
        internal static gw_well_conclusion_data conclusion(int nSerial, int nCode, float fTop, float fBottom)
        {
            return new gw_well_conclusion_data { m_nSerial = nSerial, m_nConclusionCode = nCode, m_refColor = Color.Red, m_fTopMD = fTop, m_fBottomMD = fBottom,
                m_fTopTVD = -1, m_fBottomTVD = -1, m_strVersion = "v1", m_strDesc = "", m_nUnitCode = 1 };
        }

        [Fact]
        public void Well_conclusions_are_saved_read_renamed_and_deleted_with_the_well_site_attributes()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_conclusion", out nProjectID, out nW1);
            // Two adjoining intervals under the name R1.
            List<gw_well_conclusion_data> lstData = new List<gw_well_conclusion_data> { conclusion(1, 101, 1000, 1010), conclusion(2, 102, 1010, 1030) };
            Assert.True(objDB.saveConclusionData(nW1, "R1", ref lstData));
            // 同名结论再保存时替换旧的
            lstData = new List<gw_well_conclusion_data> { conclusion(1, 101, 1000, 1020) };
            // R1 now holds a single interval from 1000 to 1020. The same list is also saved as R2.
            Assert.True(objDB.saveConclusionData(nW1, "R1", ref lstData));
            Assert.True(objDB.saveConclusionData(nW1, "R2", ref lstData));
            // 写入中途失败（版本号超长）时不丢旧结论
            List<gw_well_conclusion_data> lstBad = new List<gw_well_conclusion_data> { conclusion(1, 102, 1000, 1005), conclusion(2, 103, 1005, 1010) };
            lstBad[1].m_strVersion = new string('v', 80);
            // The second row's 80-character version fails the save. R1 still reads back as the
            // 1000–1020 interval afterwards.
            Assert.False(objDB.saveConclusionData(nW1, "R1", ref lstBad));
            List<gw_well_conclusion_data> lstEmpty = new List<gw_well_conclusion_data>();
            // An empty list fails and creates no R3, so only R1 and R2 are listed.
            Assert.False(objDB.saveConclusionData(nW1, "R3", ref lstEmpty));

            List<string> lstName = new List<string>();
            Assert.True(objDB.getConclusionName(nW1, ref lstName));
            Assert.Equal(new[] { "R1", "R2" }, lstName.OrderBy(x => x));
            // The overload without a well lists names for every well. Here that means two.
            Assert.True(objDB.getConclusionName(ref lstName));
            Assert.Equal(2, lstName.Count);
            // A well with no conclusions returns false.
            Assert.False(objDB.getConclusionName(nW1 + 100, ref lstName));

            // 结论号关联结论符号表；缺的 TVD 取 MD
            List<gw_well_conclusion_class> lstClass = new List<gw_well_conclusion_class> { new gw_well_conclusion_class { ID = -1, Name = "油层", Color = Color.Green, Code = 101, Type = 1 } };
            // Saves a class for code 101 before the read, so the interval's code has a class to
            // link to.
            Assert.True(objDB.saveConclusionClass(ref lstClass));
            List<gw_well_conclusion_data> lstRead = new List<gw_well_conclusion_data>();
            Assert.True(objDB.getConclusionData(nW1, "R1", ref lstRead));
            gw_well_conclusion_data objRead = lstRead.Single();
            // The −1 TVDs come back as the MD values 1000 and 1020.
            Assert.Equal(new[] { 1000f, 1020f, 1000f, 1020f }, new[] { objRead.m_fTopMD, objRead.m_fBottomMD, objRead.m_fTopTVD, objRead.m_fBottomTVD });
            // The colour stays the interval's own Red, not the class's Green.
            Assert.Equal(Color.Red, objRead.m_refColor);
            // m_strName is filled with the conclusion's name on read.
            Assert.Equal("R1", objRead.m_strName);
            Assert.Equal(101, objRead.m_nConclusionCode);

            Assert.True(objDB.isExistedConclusion(nW1, "R1"));
            // Renamed by well, old name and new name.
            Assert.True(objDB.renameConclusion(nW1, "R1", "R1a"));
            Assert.False(objDB.isExistedConclusion(nW1, "R1"));
            Assert.True(objDB.getConclusionData(nW1, "R1a", ref lstRead));
            // Conclusions are deleted by name, by ID, and then all at once for the well. After the
            // last delete, the name listing returns false.
            Assert.True(objDB.deleteConclusion(nW1, "R1a"));
            Assert.False(objDB.getConclusionData(nW1, "R1a", ref lstRead));
            Assert.True(objDB.getConclusionData(nW1, "R2", ref lstRead));
            Assert.True(objDB.deleteConclusion(nW1, lstRead.Single().m_nID));
            Assert.False(objDB.isExistedConclusion(nW1, "R2"));
            Assert.True(objDB.saveConclusionData(nW1, "R3", ref lstData));
            Assert.True(objDB.deleteConclusion(nW1));
            Assert.False(objDB.getConclusionName(nW1, ref lstName));

            // 井场属性由库外程序写入
            TestDatabase.exec(string.Format("insert into well_site_attributes{0} (well_id, log_curve_id, name, description, value) values ({1}, null, 'POR', 'porosity', 0.21), ({1}, 3, 'SW', null, 0.4)",
                nProjectID, nW1), "gwt4_conclusion");
            // Attribute names are listed without a well argument.
            Assert.True(objDB.getWellSiteAttributeName(ref lstName));
            Assert.Equal(new[] { "POR", "SW" }, lstName.OrderBy(x => x));
            List<gw_wellsite_attribute> lstAttr = new List<gw_wellsite_attribute>();
            Assert.True(objDB.getWellSiteAttribute(nW1, ref lstAttr));
            gw_wellsite_attribute objPor = lstAttr.Single(x => x.m_strName == "POR");
            // A null log_curve_id comes back as −1, and the value is read as a float.
            Assert.Equal(new object[] { -1, "porosity", 0.21f }, new object[] { objPor.m_nLogID, objPor.m_strDesc, objPor.m_fValue });
            // A null description comes back as an empty string.
            Assert.Equal("", lstAttr.Single(x => x.m_strName == "SW").m_strDesc);
            // A well with no attributes returns false.
            Assert.False(objDB.getWellSiteAttribute(nW1 + 100, ref lstAttr));
        }

        [Fact]
        public void Conclusion_class_dictionary_minerals_lithologies_and_units()
        {
            int nProjectID;
            // This test needs no well, so it opens the project directly.
            GW_Database objDB = TestDatabase.openMySqlProject("gwt4_classes", out nProjectID);
            // A 4×4 bitmap with one blue pixel, so the fill pattern can be checked after a round
            // trip.
            Bitmap objFill = new Bitmap(4, 4);
            objFill.SetPixel(1, 1, Color.Blue);
            // The three entries cover a new ID (−1), an explicit ID of 7, and a null description.
            List<gw_well_conclusion_class> lstClass = new List<gw_well_conclusion_class> {
                new gw_well_conclusion_class { ID = -1, Name = "油层", Color = Color.Red, Description = "oil", Type = 1, Type_SubID = 0, Code = 101, GroupName = "G1", FillStyle = objFill, Math = "" },
                new gw_well_conclusion_class { ID = 7, Name = "水层", Color = Color.FromArgb(255, 16, 32, 48), Description = "water", Type = 1, Code = 102, GroupName = "G1" },
                new gw_well_conclusion_class { ID = -1, Name = "砂岩", Color = Color.Yellow, Description = null, Type = 2, Code = 201, GroupName = "G2" } };
            Assert.True(objDB.saveConclusionClass(ref lstClass));

            List<gw_well_conclusion_class> lstRead = new List<gw_well_conclusion_class>();
            Assert.True(objDB.getConclusionClass(ref lstRead));
            Assert.Equal(3, lstRead.Count);
            gw_well_conclusion_class objWater = lstRead.Single(x => x.Code == 102);
            // An explicit ID is kept on save.
            Assert.Equal(7, objWater.ID);
            // Colours are compared with ToArgb, because Color equality also compares whether a
            // colour is named.
            Assert.Equal(Color.FromArgb(255, 16, 32, 48).ToArgb(), objWater.Color.ToArgb());
            // The fill pattern is read back as a Bitmap, and the blue pixel at (1, 1) survives.
            Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)lstRead.Single(x => x.Code == 101).FillStyle).GetPixel(1, 1).ToArgb());
            // Filters by type and group. Type 1 in G1 gives codes 101 and 102, while type 2 has
            // nothing in G1.
            Assert.True(objDB.getConclusionClass(1, "G1", ref lstRead));
            Assert.Equal(new[] { 101, 102 }, lstRead.Select(x => x.Code).OrderBy(x => x));
            Assert.False(objDB.getConclusionClass(2, "G1", ref lstRead));
            List<string> lstGroup = new List<string>();
            // The groups for type 2 hold only G2.
            Assert.True(objDB.getConclusionGroup(2, ref lstGroup));
            Assert.Equal("G2", lstGroup.Single());

            Dictionary<int, Color> dicColor = new Dictionary<int, Color>();
            Assert.True(objDB.getConclusionClassCodeAndColor(ref dicColor));
            // The code-to-colour map returns a value that compares equal to Color.Red.
            Assert.Equal(Color.Red, dicColor[101]);
            Dictionary<int, string> dicDesc = new Dictionary<int, string>();
            Assert.True(objDB.getConclusionClassCodeAndDesc(ref dicDesc));
            // Code 201, which has a null description, is left out of the code-to-description map.
            Assert.Equal(new[] { 101, 102 }, dicDesc.Keys.OrderBy(x => x));
            Assert.Equal("water", dicDesc[102]);

            // 保存即整表替换；结论号重复时保存失败
            lstClass.RemoveAt(2);
            // After one class is removed from the list and it is saved again, two classes remain,
            // so a save replaces the whole table.
            Assert.True(objDB.saveConclusionClass(ref lstClass));
            Assert.True(objDB.getConclusionClass(ref lstRead));
            Assert.Equal(2, lstRead.Count);
            lstClass[1].Code = 101;
            // Two entries with code 101 fail the save, and the previous two rows are kept.
            Assert.False(objDB.saveConclusionClass(ref lstClass));
            Assert.True(objDB.getConclusionClass(ref lstRead));
            Assert.Equal(2, lstRead.Count);
            // 颜色无法解析的记录：读取失败后连接仍可用
            TestDatabase.exec("insert into interpconclstandardsymbolconfig" + nProjectID + " (name, color, type, code, groupname) values ('bad', 'zz', 3, 301, 'G3')", "gwt4_classes");
            // The results of the unfiltered read and the G3 read are not asserted. The type 1
            // group G1 read between them, and the group listing after them, must still succeed.
            objDB.getConclusionClass(ref lstRead);
            Assert.True(objDB.getConclusionClass(1, "G1", ref lstRead));
            objDB.getConclusionClass(3, "G3", ref lstRead);
            Assert.True(objDB.getConclusionGroup(1, ref lstGroup));

            List<gw_conclusion_type> lstType = new List<gw_conclusion_type>();
            // The type list already holds this entry, although the test never saved a type.
            Assert.True(objDB.getConclusionType(ref lstType));
            Assert.Contains(lstType, x => x.m_strName == "油气解释" && x.m_nCodeID == 100);

            List<gw_well_minerals> lstMineral = new List<gw_well_minerals>();
            // The mineral list already holds 石英 in yellow before anything is saved.
            Assert.True(objDB.getMinerals(ref lstMineral));
            Assert.Contains(lstMineral, x => x.Name == "石英" && x.Color == Color.Yellow);
            lstMineral = new List<gw_well_minerals> { new gw_well_minerals { ID = -1, Name = "白云石", K = 94.9f, Roh = 2.87f, Type = 1, Color = Color.Pink, CodeID = 4 },
                new gw_well_minerals { ID = 9, Name = "石膏", K = 42, Roh = 2.35f, Type = 1, Color = Color.FromArgb(255, 1, 2, 3), CodeID = 5 } };
            // After this save, only the two new minerals are listed, so 石英 no longer appears. The
            // explicit ID 9 is kept.
            Assert.True(objDB.saveMinerals(ref lstMineral));
            // 写入中途失败（编号重复）时保留原有矿物
            List<gw_well_minerals> lstDup = new List<gw_well_minerals> { new gw_well_minerals { ID = 20, Name = "A", CodeID = 6 }, new gw_well_minerals { ID = 20, Name = "B", CodeID = 7 } };
            // Two minerals with ID 20 fail the save, and the minerals saved before are still all
            // there.
            Assert.False(objDB.saveMinerals(ref lstDup));
            Assert.True(objDB.getMinerals(ref lstMineral));
            Assert.Equal(new[] { "白云石", "石膏" }, lstMineral.Select(x => x.Name).OrderBy(x => x));
            Assert.Equal(9, lstMineral.Single(x => x.Name == "石膏").ID);
            Assert.Equal(Color.Pink, lstMineral.Single(x => x.Name == "白云石").Color);

            List<gw_lithologic> lstLith = new List<gw_lithologic>();
            // The lithology's minerals are read as one comma-separated string.
            Assert.True(objDB.getLithologies(ref lstLith));
            Assert.Contains(lstLith, x => x.Name == "砂岩" && x.Minerals == "石英,长石");

            string strSymbol = null;
            // Unit code 54 resolves to the symbol "us/ft".
            Assert.True(objDB.getUnit(54, ref strSymbol));
            Assert.Equal("us/ft", strSymbol);
            // An unknown code is not an error: the call returns true with an empty symbol.
            Assert.True(objDB.getUnit(9999, ref strSymbol));
            Assert.Equal("", strSymbol);
        }
    }
}
