/*
 * Tests horizon groups, the horizon catalogue and horizon grids through the adapter on 3D survey
 * 41. newHorizon builds H1 as a 3×4 grid with one invalid cell, and creates it through the
 * adapter. The catalogue test covers group creation, lookups, grid update, rename, recolour, blob
 * import and deletion. It ends by checking that rows with NULL names make listings fail while the
 * connection stays usable. The other tests load the grid through GW_Horizon and check that unknown
 * ids return false.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GW_Model;
using GW_Util;
using SEHorizonDataManager.Horizon;
using Xunit;

namespace GW_Model.Tests
{
    // 适配器以MySQL服务连接：层位组、层位目录与层位网格
    public class MySqlHorizonTests
    {
        /// <summary>
        /// Opens a fresh project under the given database name and registers survey 41 as type 1,
        /// which every test here uses.
        /// </summary>
        private static GW_DatabaseAdapter openSurvey(string strDBName)
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject(strDBName, out nProjectID);
            OracleTestData.addSurvey(objAdapter, nProjectID, 41, "S41", 1);
            return objAdapter;
        }

        // 在组中建层位 H1：3条主测线(100..102)×4条联络测线(200..203)，[2,3] 为无效值
        private static gw_horizon_info newHorizon(GW_DatabaseAdapter objAdapter, int nGroupID, out float[,] arrGrid)
        {
            arrGrid = new float[3, 4];
            for (int i = 0; i < 12; i++)
            {
                // i / 4 gives the inline row and i % 4 the crossline column, so cell [r, c] holds
                // 4r + c; for example [1, 2] holds 6.
                arrGrid[i / 4, i % 4] = i;
            }
            // The last cell, which would hold 11, becomes the invalid value set in the info below.
            arrGrid[2, 3] = -9999f;
            gw_horizon_info objInfo = new gw_horizon_info { m_strName = "H1", m_nGroupID = nGroupID, m_refColor = Color.Blue, m_nMinInLine = 100, m_nMaxInLine = 102,
                m_nMinXLine = 200, m_nMaxXLine = 203, m_fMinValue = 0, m_fMaxValue = 10, m_fInvalidValue = -9999f };
            // createHorizon fills m_nHrzID in the info by ref; that id is checked against the
            // catalogue later.
            Assert.True(objAdapter.createHorizon(41, ref objInfo, ref arrGrid));
            return objInfo;
        }

        [Fact]
        public void Horizon_groups_and_catalogue()
        {
            GW_DatabaseAdapter objAdapter = openSurvey("gwt25_catalogue");
            string strErr;
            // This call takes the survey id as a string; the error text is the assertion message.
            Assert.True(objAdapter.addNewHorizonGroup("41", "Interp A", "wells_a", out strErr), strErr);
            List<gw_pickset_group_info> lstGroup = new List<gw_pickset_group_info>();
            Assert.True(objAdapter.getHorizonGroupInfo(41, ref lstGroup));
            int nGroupID = lstGroup.Single().m_nGroupID;
            gw_pickset_group_info objGroup = new gw_pickset_group_info();
            // This overload reads one group by its id.
            Assert.True(objAdapter.getHorizonGroupInfo(41, nGroupID, ref objGroup));
            Assert.Equal(new[] { "Interp A", "wells_a" }, new[] { objGroup.m_strGroupName, objGroup.m_strWellDataSource });

            float[,] arrGrid;
            gw_horizon_info objInfo = newHorizon(objAdapter, nGroupID, out arrGrid);
            List<gw_horizon_info> lstHorizon = new List<gw_horizon_info>();
            Assert.True(objAdapter.getHorizonInfo(41, ref lstHorizon));
            Assert.Equal(objInfo.m_nHrzID, lstHorizon.Single().m_nHrzID);
            int nID;
            Assert.True(objAdapter.getHorizonIdByName(41, "H1", out nID));
            gw_horizon_info objRead = new gw_horizon_info();
            Assert.True(objAdapter.getHorizonInfo(41, nID, ref objRead));
            // The grid counts 3 and 4 follow from the inclusive ranges 100..102 and 200..203.
            Assert.Equal(new[] { 100, 102, 200, 203, 3, 4, nGroupID }, new[] { objRead.m_nMinInLine, objRead.m_nMaxInLine, objRead.m_nMinXLine,
                objRead.m_nMaxXLine, objRead.m_nGridInLineNum, objRead.m_nGridXLineNum, objRead.m_nGroupID });
            Assert.Equal(Color.Blue.ToArgb(), objRead.m_refColor.ToArgb());

            // 更新网格、改名、改颜色后读到的是新值；读入时大小不同的网格按存储的大小重新分配
            arrGrid[0, 0] = 5f;
            Assert.True(objAdapter.updateHorizonData(41, nID, ref arrGrid));
            float[,] arrRead = new float[1, 1];
            Assert.True(objAdapter.getHorizonData(41, nID, ref arrRead));
            // The whole grid must match, including the edited cell [0, 0] = 5.
            Assert.Equal(arrGrid, arrRead);
            Assert.True(objAdapter.renameHorizon(41, nID, "H2"));
            Assert.True(objAdapter.resetHorizonColor(41, nID, Color.Green));
            Assert.True(objAdapter.isExistedHorizon(41, nGroupID, "H2"));
            // This overload checks by name without a group id.
            Assert.False(objAdapter.isExistedHorizon(41, "H1"));
            Assert.True(objAdapter.getHorizonInfo(41, nID, ref objRead));
            Assert.Equal(Color.Green.ToArgb(), objRead.m_refColor.ToArgb());

            GSHorizonDataBlob objBlob = new GSHorizonDataBlob { m_refHorizonInfo = objInfo, m_refHorizonData = arrGrid };
            objBlob.m_refHorizonInfo.m_strName = "B1";
            Assert.True(objAdapter.addHorizonBlob("41", objBlob, out strErr), strErr);
            Assert.True(objAdapter.getHorizonInfo(41, nGroupID, ref lstHorizon));
            // The renamed H2 and then the blob B1 are expected, in that order.
            Assert.Equal(new[] { "H2", "B1" }, lstHorizon.Select(x => x.m_strName));

            Assert.True(objAdapter.deleteHorizon("41", nID, out strErr));
            Assert.True(objAdapter.getHorizonInfo(41, ref lstHorizon));
            Assert.Equal(new[] { "B1" }, lstHorizon.Select(x => x.m_strName));
            Assert.True(objAdapter.deleteHorizonGroup("41", nGroupID, out strErr));
            // With the group deleted, both the group listing and the horizon listing are empty and
            // return false.
            Assert.False(objAdapter.getHorizonGroupInfo(41, ref lstGroup));
            Assert.False(objAdapter.getHorizonInfo(41, ref lstHorizon));

            // 名称为空的组和层位读不出，连接照常可用
            TestDatabase.exec("alter table seismicintpgroup41 modify groupname varchar(128) null; alter table horizon41 modify name varchar(128) null;" +
                "insert into seismicintpgroup41 (groupid, groupname) values (9, NULL); insert into horizon41 (groupid, name, color, min_inline, max_inline, " +
                "min_crossline, max_crossline, inline_num, crossline_num, min_value, max_value, invalid_value, datablob) values (9, NULL, 0, 1, 1, 1, 1, 1, 1, 0, 0, 0, '')", "gwt25_catalogue");
            // Group 9 has a NULL name, so the group listing fails.
            Assert.False(objAdapter.getHorizonGroupInfo(41, ref lstGroup));
            // The adapter still accepts new groups after that failed read.
            Assert.True(objAdapter.addNewHorizonGroup("41", "Interp B", "", out strErr), strErr);
            // The horizon with a NULL name likewise makes the horizon listing fail.
            Assert.False(objAdapter.getHorizonInfo(41, ref lstHorizon));
            Assert.True(objAdapter.addNewHorizonGroup("41", "Interp C", "", out strErr), strErr);
        }

        [Fact]
        public void Horizon_grid_loads_through_GW_Horizon()
        {
            GW_DatabaseAdapter objAdapter = openSurvey("gwt25_load");
            float[,] arrGrid;
            GW_Horizon objHorizon = new GW_Horizon();
            objHorizon.m_refHorizonInfo = newHorizon(objAdapter, 1, out arrGrid);
            objHorizon.SurveyID = 41;
            // The grid is read using m_refHorizonInfo and SurveyID.
            objHorizon.readHorizonData();

            Assert.Equal(arrGrid, objHorizon.HorizonData);
            // Inline 101 is row 1 and crossline 202 is column 2, so the value is 4 × 1 + 2 = 6.
            Assert.Equal(6f, objHorizon.getHorizonData(101, 202));
            // Inline 103 lies outside 100..102, and the invalid value is expected.
            Assert.Equal(-9999f, objHorizon.getHorizonData(103, 200));
            // The histogram counts sum to 11: twelve cells less the one invalid cell.
            Assert.Equal(11f, objHorizon.getHistogramData().CountData.Sum());
        }

        [Fact]
        public void Unknown_horizon_id_returns_false()
        {
            GW_DatabaseAdapter objAdapter = openSurvey("gwt25_unknown");
            gw_horizon_info objInfo = new gw_horizon_info();
            float[,] arrGrid = null;
            string strErr;
            Assert.False(objAdapter.getHorizonInfo(41, 99, ref objInfo));
            Assert.False(objAdapter.getHorizonData(41, 99, ref arrGrid));
            // On failure, the grid passed by ref is left null.
            Assert.Null(arrGrid);
            Assert.False(objAdapter.deleteHorizon("41", 99, out strErr));
            Assert.False(objAdapter.deleteHorizonGroup("41", 99, out strErr));
        }
    }
}
