/*
 * Checks the database adapter's well browsing and well deletion against a per-project well master
 * table that the test fills directly with SQL. Each test first creates a project and inserts two
 * wells through newProjectWithWells, then calls the adapter overloads both with and without an
 * explicit project ID. The browse test reads wells by project, by category and by well ID, and
 * reads the head view. The delete test first imports picks, log curves, well paths and time-depth
 * curves for both wells. It then deletes one well and checks that every related table keeps only
 * the other. Finally it drops a table so that a second delete fails partway, and checks that this
 * delete rolls back.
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
    // Oracle后端经适配器：井头（外部装载程序写入 WELL_MASTER<项目号>）的浏览与删除
    public class OracleWellTests
    {
        // 两口井：W1 油井(类别1)，W2 气井(类别2)
        private static GW_DatabaseAdapter newProjectWithWells(int nProjectID)
        {
            // newProject creates the per-project tables. The INSERT below depends on this, because
            // its table name is WELL_MASTER followed by the project number put in place of {0}.
            GW_DatabaseAdapter objAdapter = OracleTestData.newProject(nProjectID);
            // Both rows go in one multi-row VALUES list. Symbol codes 1 and 2 are what the browse
            // test later reads back as category IDs, for example W2 with category 2.
            OracleTestData.exec("INSERT INTO WELL_MASTER{0} (WELL_ID, WELL_UWI, WELL_SYMBOL_CODE, PREFERRED_X_COORD_SURF, PREFERRED_Y_COORD_SURF, FINAL_TD, DEPTH_DATUM, TOP_DEPTH, BOTTOM_DEPTH)"
                + " VALUES (1, 'W1', 1, 512345.25, 4123456.5, 3000, 1200, 0, 3000), (2, 'W2', 2, 520000, 4130000, 2500, 1100, 10, 2500)", nProjectID);
            return objAdapter;
        }

        [Fact]
        public void Browse_wells_by_project_and_category()
        {
            GW_DatabaseAdapter objAdapter = newProjectWithWells(611);

            List<gw_well_header_info> lstWell = new List<gw_well_header_info>();
            Assert.True(objAdapter.getWells(611, ref lstWell));
            Assert.Equal(new[] { "W1", "W2" }, lstWell.Select(x => x.m_strName).OrderBy(x => x));
            Assert.Equal(2, lstWell.Single(x => x.m_strName == "W2").m_nCategoryID);
            // The overload without a project ID returns the same two wells, so it reads the
            // project the helper opened.
            Assert.True(objAdapter.getWells(ref lstWell));
            Assert.Equal(2, lstWell.Count);

            // Category 2 selects only W2. An unused category such as 6 makes the call return
            // false, so false here also covers the case where no rows match.
            Assert.True(objAdapter.getWellInfoInCategory(611, 2, ref lstWell));
            Assert.Equal("W2", lstWell.Single().m_strName);
            Assert.True(objAdapter.getWellInfoInCategory(1, ref lstWell));
            Assert.Equal("W1", lstWell.Single().m_strName);
            Assert.False(objAdapter.getWellInfoInCategory(611, 6, ref lstWell));

            gw_well_header_info objWell = new gw_well_header_info();
            // Well ID 3 does not exist yet, so the lookup at the end of this block returns false.
            Assert.True(objAdapter.getWellInfo(611, 2, ref objWell));
            Assert.Equal(2500f, objWell.m_fFinalTD);
            Assert.True(objAdapter.getWellInfo(1, ref objWell));
            Assert.Equal(1200f, objWell.m_fDatum);
            Assert.False(objAdapter.getWellInfo(611, 3, ref objWell));

            // 井头管理视图：坐标为双精度
            string strErr;
            // The head view carries coordinates as doubles, and the exact comparisons below check
            // that no precision is lost on the way.
            WellLoaderInfo objHead = objAdapter.getWellHeadInfo(611, out strErr).Single(x => x.WellID == 1);
            Assert.Equal(512345.25, objHead.X);
            Assert.Equal(4123456.5, objHead.Y);
            Assert.Equal(3000, objHead.StopDept);
            // A negative project ID has no tables, so the method returns null and puts a non-empty
            // message in strErr.
            Assert.Null(objAdapter.getWellHeadInfo(-611, out strErr));
            Assert.NotEqual("", strErr);

            // 井符号代码在井类别表中没有：类别号为 -1
            OracleTestData.exec("INSERT INTO WELL_MASTER611 (WELL_ID, WELL_UWI, WELL_SYMBOL_CODE) VALUES (3, 'W3', 99)");
            // W3 has symbol code 99, which has no category. It is still listed, with category -1,
            // so a missing category does not filter a well out.
            Assert.True(objAdapter.getWells(611, ref lstWell));
            Assert.Equal(-1, lstWell.Single(x => x.m_strName == "W3").m_nCategoryID);
            Assert.True(objAdapter.getWells(ref lstWell));
            Assert.Equal(3, lstWell.Count);
            Assert.True(objAdapter.getWellInfo(611, 3, ref objWell));
            Assert.Equal(-1, objWell.m_nCategoryID);
            Assert.True(objAdapter.getWellInfo(3, ref objWell));
            Assert.Equal("W3", objWell.m_strName);
        }

        [Fact]
        public void Delete_a_well_head_with_its_data()
        {
            GW_DatabaseAdapter objAdapter = newProjectWithWells(612);
            string strErr;
            foreach (int nWellID in new[] { 1, 2 })
            {
                // Each of the two wells gets one pick, one log curve, one path and one time-depth
                // curve. The delete below must then remove well 1's rows from every one of these
                // tables.
                Assert.True(objAdapter.importPickHeadInfo(612, new List<PickLoaderInfo> { new PickLoaderInfo { WellID = nWellID, PickName = "T" + nWellID, Dept = 1000 } }, out strErr));
                Assert.True(objAdapter.importLogCurveData(612, new List<LogCurveData> { new LogCurveData { WellId = nWellID, LogName = "GR", TopDepth = 0, BottomDepth = 1,
                    Min = 1, Max = 2, InvalidValue = -9999, IsLinear = true, ValueCurve = new ValueCurve_T(new float[] { 1, 2 }), SampleInter = 1, Unit = 1 } }, out strErr));
                Assert.True(objAdapter.importWellPathData(612, new WellPathObjInfo.WellPathLoadInfoTwo { WellId = nWellID, Depth_From = 0, Depth_To = 100, Point_Num = 16, Data_Blob = new byte[16] }, out strErr));
                Assert.True(objAdapter.importTimeDataCurveData(612, new TDCurveInfo { WellId = nWellID, Data = new byte[8] }, out strErr));
            }

            // Deleting only well 1 lets the checks below tell removed rows from rows that must
            // survive.
            Assert.True(objAdapter.deleteWellHeadInfo(612, new WellLoaderInfo { WellID = 1 }, out strErr));

            foreach (string strTable in new[] { "WELL_MASTER", "WELL_POS_DATA", "LOG_CURVE", "TIME_DEPTH_CURVE", "PICK" })
            {
                // GROUP_CONCAT yields "2" only when well 2's row is the single row left in that
                // table.
                Assert.Equal("2", OracleTestData.scalar("SELECT GROUP_CONCAT(WELL_ID) FROM {0}612", strTable).ToString());
            }
            // Only the sample rows of well 2's curve remain.
            Assert.Equal(1L, Convert.ToInt64(OracleTestData.scalar("SELECT COUNT(*) FROM LOG_CURVE_DATA612")));
            // The pick surface name T1 is removed together with well 1's pick, and T2 is kept.
            Assert.Equal("T2", OracleTestData.scalar("SELECT GROUP_CONCAT(PICK_SURF_NAME) FROM VC_PICKSURF_NAME612"));

            // 中途失败时整个删除回滚，并返回错误
            OracleTestData.exec("DROP TABLE PICK612");
            // PICK612 no longer exists, so deleting well 2 fails partway, and the error message
            // names the missing table.
            Assert.False(objAdapter.deleteWellHeadInfo(612, new WellLoaderInfo { WellID = 2 }, out strErr));
            Assert.Contains("pick612", strErr.ToLower());
            // Well 2 is still in the master table, which shows that the steps done before the
            // failure were rolled back.
            Assert.Equal("2", OracleTestData.scalar("SELECT GROUP_CONCAT(WELL_ID) FROM WELL_MASTER612").ToString());
        }
    }
}
