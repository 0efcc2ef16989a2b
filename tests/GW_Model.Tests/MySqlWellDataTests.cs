using System;
using System.Collections.Generic;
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
            GW_Database objDB = TestDatabase.openMySqlProject(strDBName, out nProjectID);
            string strErr;
            Assert.True(objDB.importWellHeadInfo(nProjectID, "W1^1^500000^4000000^100^-^3000", out strErr), strErr);
            nWellID = objDB.getWellHeadInfo(nProjectID, out strErr).Single().WellID;
            return objDB;
        }

        private static LogCurveData log(int nWellID, string strName, float fTop, params float[] arrValue)
        {
            return new LogCurveData { WellId = nWellID, LogName = strName, TopDepth = fTop, BottomDepth = fTop + (arrValue.Length - 1) * 0.5, Min = arrValue.Min(),
                Max = arrValue.Max(), InvalidValue = -9999, IsLinear = true, ValueCurve = new ValueCurve_T(arrValue), SampleInter = 0.5, Unit = 56 };
        }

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

            Assert.True(objDB.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "GR", 1000, 1, 2, 3), log(nW1, "DT", 1000, 5, 6) }, out strErr));
            // 同名曲线（不分大小写）再导入时替换旧的
            Assert.True(objDB.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "gr", 1000, 1, 2, 3, 4) }, out strErr));
            List<LogCurveInfo> lstLog = objDB.getLogCurveInfo(nProjectID, nW1, out strErr);
            Assert.Equal(new[] { "DT", "gr" }, lstLog.Select(x => x.Name).OrderBy(x => x));
            LogCurveInfo objGR = lstLog.Single(x => x.Name == "gr");
            Assert.Equal(4, objGR.DataNums);
            Assert.Equal(1001.5, objGR.BaseDepth);
            Assert.Equal("0", objGR.DeptUnit);
            Assert.Equal(objGR.CurveVID, objGR.CurveID);
            Assert.Equal(2L, Convert.ToInt64(TestDatabase.scalar("select count(*) from log_curve_data" + nProjectID, "gwt4_manager_log")));
            Assert.False(objDB.importLogCurveData(nProjectID, new List<LogCurveData>(), out strErr));
            Assert.NotEqual("", strErr);

            Assert.True(objDB.deleteLogCurveInfo(nProjectID, objW1, out strErr));
            Assert.Empty(objDB.getLogCurveInfo(nProjectID, nW1, out strErr));
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.scalar("select count(*) from log_curve_data" + nProjectID, "gwt4_manager_log")));

            byte[] arrPath = Enumerable.Range(0, 32).Select(x => (byte)x).ToArray();
            WellPathObjInfo.WellPathLoadInfoTwo objPath = new WellPathObjInfo.WellPathLoadInfoTwo { WellId = nW1, Depth_From = 0, Depth_To = 500, Point_Num = 2, Data_Blob = arrPath };
            Assert.True(objDB.importWellPathData(nProjectID, objPath, out strErr), strErr);
            WellPathObjInfo.WellPathLoadInfoTwo objRead = objDB.getWellPathInfo(nProjectID, nW1, out strErr);
            Assert.Equal(500f, objRead.Depth_To);
            Assert.Equal(2, objRead.Point_Num);
            Assert.Equal(arrPath, objRead.Data_Blob);
            Assert.True(objDB.deleteWellPathData(nProjectID, objPath, out strErr));
            Assert.Null(objDB.getWellPathInfo(nProjectID, nW1, out strErr));
            // 不存在的项目：表不存在
            Assert.False(objDB.importWellPathData(nProjectID + 100, objPath, out strErr));
            Assert.NotEqual("", strErr);
        }

        [Fact]
        public void Well_data_manager_imports_lists_and_deletes_time_depth_curves_and_picks()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_manager_td", out nProjectID, out nW1);
            string strErr;
            WellLoaderInfo objW1 = new WellLoaderInfo { WellID = nW1 };

            Assert.True(objDB.importTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1, Data = new byte[16] }, out strErr));
            byte[] arrTD = Enumerable.Range(1, 32).Select(x => (byte)x).ToArray();
            // 井已有时深曲线时改写它
            Assert.True(objDB.importTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1, Data = arrTD }, out strErr));
            TDCurveInfo objTD = objDB.getTDCurveInfo(nProjectID, nW1, out strErr).Single();
            Assert.Equal(arrTD, objTD.Data);
            Assert.Equal(32, objTD.DataNum);
            Assert.True(objDB.deleteTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1 }, out strErr));
            Assert.Empty(objDB.getTDCurveInfo(nProjectID, nW1, out strErr));

            // 井号为0的分层不写入；同一层位再导入时观测号加一
            Assert.True(objDB.importPickHeadInfo(nProjectID, picks(nW1), out strErr));
            List<WellManagementInfo.WellManageInfo> lstPick = objDB.getWellManageInfo(nProjectID, nW1, out strErr);
            Assert.Equal(new[] { "T1:1500.5:1", "T2:1800:1" }, lstPick.Select(x => x.PickName + ":" + x.PickDept + ":" + x.PickObsNo).OrderBy(x => x));
            Assert.True(objDB.importPickHeadInfo(nProjectID, picks(nW1).Take(1).ToList(), out strErr));
            Assert.Equal("T1", objDB.getWellManageInfo(nProjectID, nW1, out strErr).Single(x => x.PickObsNo == 2).PickName);

            // 删除层位名：按编号和按名称
            Assert.True(objDB.deletePickSurf(lstPick.Single(x => x.PickName == "T2").PickSurfId));
            Assert.True(objDB.deletePickSurf("T1"));
            Assert.Empty(objDB.getWellManageInfo(nProjectID, nW1, out strErr));

            Assert.True(objDB.importPickHeadInfo(nProjectID, picks(nW1), out strErr));
            Assert.True(objDB.deletePickHeaderInfo(nProjectID, objW1, out strErr));
            Assert.Empty(objDB.getWellManageInfo(nProjectID, nW1, out strErr));
        }

        [Fact]
        public void Well_logs_are_read_by_well_id_and_name_renamed_deleted_and_give_a_histogram()
        {
            int nProjectID, nW1;
            GW_Database objDB = openWithWell("gwt4_log", out nProjectID, out nW1);
            string strErr;
            Assert.True(objDB.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "GR", 1000, 10, 20, 30, 40), log(nW1, "DT", 1000, 5, 6) }, out strErr));

            List<gw_well_log_info> lstInfo = new List<gw_well_log_info>();
            Assert.True(objDB.getWellLogInfo(nW1, ref lstInfo));
            Assert.Equal(2, lstInfo.Count);
            Assert.True(objDB.getWellLogInfo(nProjectID, nW1, ref lstInfo));
            gw_well_log_info objGR = lstInfo.Single(x => x.m_strName == "GR");
            Assert.Equal(56, objGR.m_nLogUnit);
            Assert.Equal(4, objGR.m_nTotalSamples);
            Assert.False(objDB.getWellLogInfo(nW1 + 100, ref lstInfo));

            gw_well_log_info objInfo = new gw_well_log_info();
            Assert.True(objDB.getWellLogInfo(objGR.m_nID, ref objInfo));
            Assert.Equal("GR", objInfo.m_strName);
            Assert.True(objDB.getWellLogInfo(nW1, "DT", ref objInfo));
            int nDT = objInfo.m_nID;
            Assert.False(objDB.getWellLogInfo(nW1, "RT", ref objInfo));
            List<string> lstName = new List<string>();
            Assert.True(objDB.getWellLogName(ref lstName));
            Assert.Equal(new[] { "DT", "GR" }, lstName.OrderBy(x => x));

            // 采样按曲线号读取
            List<float> lstData = new List<float>();
            Assert.True(objDB.getWellLogData(nProjectID, nDT, ref lstData));
            Assert.Equal(new float[] { 5, 6 }, lstData);
            Assert.True(objDB.getWellLogData(objGR.m_nID, ref lstData));
            Assert.Equal(new float[] { 10, 20, 30, 40 }, lstData);

            // 调用方把采样装入 GW_WellLog（深度 = 顶深 + i·采样间隔），再算直方图
            GW_WellLog objLog = new GW_WellLog();
            objLog.setWellLogInfo(objGR);
            for (int i = 0; i < lstData.Count; ++i)
            {
                objLog.addWellLogData(new gw_well_log_data(objGR.m_fTopDepth + i * objGR.m_fDepthInc, lstData[i]));
            }
            Assert.Equal(new float[] { 1000, 1000.5f, 1001, 1001.5f }, objLog.getMD());
            GW_Histogram objHistogram = objLog.getHistogramData();
            Assert.True(GW_ComputeHistogram.computeHistogram(objLog.getWellLog().ToArray(), objLog.getWellLogLength(), objLog.getMinLogValue(),
                objLog.getMaxLogValue(), objLog.getInvalidValue(), 200, ref objHistogram));
            Assert.Equal(4f, objHistogram.CountData.Sum());

            Assert.True(objDB.isExistedWellLog(nW1, "GR"));
            Assert.True(objDB.renameWellLog(objGR.m_nID, "GR2"));
            Assert.False(objDB.isExistedWellLog(nW1, "GR"));
            Assert.True(objDB.isExistedWellLog(nW1, "GR2"));

            // 删除曲线及其采样；之后导入的曲线仍读到自己的采样
            Assert.True(objDB.deleteWellLog(nW1, nDT));
            Assert.False(objDB.isExistedWellLog(nW1, "DT"));
            Assert.Equal(1L, Convert.ToInt64(TestDatabase.scalar("select count(*) from log_curve_data" + nProjectID, "gwt4_log")));
            Assert.True(objDB.importLogCurveData(nProjectID, new List<LogCurveData> { log(nW1, "RT", 2000, 7, 8, 9) }, out strErr));
            Assert.True(objDB.getWellLogInfo(nW1, "RT", ref objInfo));
            Assert.True(objDB.getWellLogData(objInfo.m_nID, ref lstData));
            Assert.Equal(new float[] { 7, 8, 9 }, lstData);
        }
    }
}
