/*
 * Runs integration tests of GW_DatabaseAdapter against a MySQL project. Each test opens its own
 * database through TestDatabase.openAdapterProject. Rows are written either through the adapter's
 * import, add and save calls or as raw SQL through TestDatabase.exec. They are then read back
 * through adapter getters, or through model classes such as GW_Well, GW_WellConclusionData,
 * GW_WellLogImage, GW_WellCoreWafer and GW_FaultPolygon. Those model objects are given only ids,
 * names or info records, never the adapter itself. The newWell helper creates the single well W1
 * that the well, conclusion, image and delete tests hang their data on.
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
    // 适配器以MySQL服务连接：井、结论、图像、岩心、多边形等模型类经适配器读写MySQL后端
    public class MySqlAdapterTests
    {
        // 项目中一口井 W1，返回以井头读出的 GW_Well
        internal static GW_Well newWell(GW_DatabaseAdapter objAdapter, int nProjectID)
        {
            string strErr;
            // Imports one caret-separated header record; strErr is passed as the assertion
            // message, so a failure shows the adapter's own error text.
            Assert.True(objAdapter.importWellHeadInfo(nProjectID, "W1^1^500000^4000000^100^-^3000", out strErr), strErr);
            gw_well_header_info objHeader = new gw_well_header_info();
            // The project holds only this one well, so Single() yields its id; getWellInfo then
            // fills the header by ref.
            Assert.True(objAdapter.getWellInfo(objAdapter.getWellHeadInfo(nProjectID, out strErr).Single().WellID, ref objHeader));
            GW_Well objWell = new GW_Well();
            // Installing the header gives the well model the database id that its later read calls
            // use.
            objWell.m_refWellHeader.setWellHeader(objHeader);
            return objWell;
        }

        [Fact]
        public void Well_model_reads_logs_tops_deviation_time_depth_and_conclusions()
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt13_well", out nProjectID);
            GW_Well objWell = newWell(objAdapter, nProjectID);
            int nW1 = objWell.m_refWellHeader.Header.m_nID;
            string strErr;
            Assert.True(objAdapter.importLogCurveData(nProjectID, new List<LogCurveData> { MySqlWellDataTests.log(nW1, "GR", 1000, 10, 20, 30) }, out strErr));
            Assert.True(objAdapter.importPickHeadInfo(nProjectID, new List<PickLoaderInfo> { new PickLoaderInfo { WellID = nW1, PickName = "T1", Dept = 1500.5 } }, out strErr));
            // Eight floats make two path points of four floats each, matching Point_Num = 2;
            // Buffer.BlockCopy copies their raw bytes, four per float, into the blob.
            float[] arrPoint = { 500000, 4000000, 100, 100, 500030, 4000000, 290, 300 };
            byte[] arrBlob = new byte[arrPoint.Length * 4];
            Buffer.BlockCopy(arrPoint, 0, arrBlob, 0, arrBlob.Length);
            Assert.True(objAdapter.importWellPathData(nProjectID, new WellPathObjInfo.WellPathLoadInfoTwo { WellId = nW1, Depth_From = 100, Depth_To = 300,
                Point_Num = 2, Data_Blob = arrBlob }, out strErr));
            int nTD;
            // An id of -1 marks a new record; the adapter hands back the stored id in nTD.
            Assert.True(objAdapter.addTimeDepth(new gw_time_depth_info { m_nID = -1, m_nWellID = nW1, m_strName = "TD1", m_strDepthMode = "TVD", m_nTimeUnit = 1 },
                new List<gw_time_depth_data> { new gw_time_depth_data(0, 100), new gw_time_depth_data(1000, 1200) }, out nTD));
            List<gw_well_conclusion_data> lstStrata = new List<gw_well_conclusion_data> { MySqlWellDataTests.conclusion(1, 101, 1000, 1010) };
            Assert.True(objAdapter.saveConclusionData(nW1, "R1", ref lstStrata));

            // readWellLogInfo only fills the list of logs; the curve's samples are pulled
            // separately by readData on the found log.
            Assert.True(objWell.readWellLogInfo());
            GW_WellLog objGR = objWell.findWellLog("GR");
            objGR.readData();
            Assert.Equal(new float[] { 10, 20, 30 }, objGR.getWellLog());
            Assert.True(objWell.readWellTopsData());
            gw_well_top_data objTop;
            // Index 0 is the one pick imported above, T1 at 1500.5.
            Assert.True(objWell.m_refWellTops.getTops(0, out objTop));
            Assert.Equal(1500.5f, objTop.m_fDepth);
            Assert.True(objWell.readWellDeviationData());
            Assert.Equal(2, objWell.m_refWellDeviation.getWellDeviationCount());
            // The expected maximum, 290, is the third float of the second path point in arrPoint.
            Assert.Equal(290f, objWell.m_refWellDeviation.getMaxTVD());
            Assert.True(objWell.readTimeDepthData());
            float fDepth;
            // Time 500 lies halfway between 0 and 1000, so a linear reading of the pairs gives 100
            // + 0.5 × (1200 − 100) = 650.
            Assert.True(objWell.m_refOriTimeDepth.transTimeToDepth(500, out fDepth));
            Assert.Equal(650f, fDepth);
            Assert.True(objWell.readConclusionInfo());
            // Conclusions are listed by the name they were saved under, R1.
            Assert.Equal("R1", objWell.m_lstWellConclusionData.Single().name());
        }

        [Fact]
        public void Conclusions_are_saved_and_read_back_and_the_class_dictionary_loads()
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt13_conclusion", out nProjectID);
            int nW1 = newWell(objAdapter, nProjectID).m_refWellHeader.Header.m_nID;
            // ID -1 marks a new class; the list is passed by ref so the adapter can write back
            // ids. Code 101 matches the code used by the conclusion helper below.
            List<gw_well_conclusion_class> lstClass = new List<gw_well_conclusion_class> { new gw_well_conclusion_class { ID = -1, Name = "油层", Color = Color.Green, Code = 101, Type = 1 } };
            Assert.True(objAdapter.saveConclusionClass(ref lstClass));

            GW_WellConclusionData objData = new GW_WellConclusionData();
            objData.setWellID(nW1);
            objData.setName("R1");
            List<gw_well_conclusion_data> lstStrata = new List<gw_well_conclusion_data> { MySqlWellDataTests.conclusion(1, 101, 1000, 1010) };
            objData.setStrataData(ref lstStrata);
            // save takes the well id and name set above and writes the strata through the adapter.
            Assert.True(objData.save());
            GW_WellConclusionData objRead = new GW_WellConclusionData();
            objRead.setWellID(nW1);
            objRead.setName("R1");
            // A fresh object with the same well id and name reads the saved strata back.
            objRead.readData();
            Assert.Equal(1, objRead.getStrataCount());
            Assert.Equal(new[] { 1000f, 1010f }, new[] { objRead.getStrata(0).m_fTopMD, objRead.getStrata(0).m_fBottomMD });

            // 结论符号表在单例创建时经适配器读入
            GW_WellConclusionClass objClass = (GW_WellConclusionClass)Activator.CreateInstance(typeof(GW_WellConclusionClass), true);
            string strName = null;
            Assert.True(objClass.getNameByNumber(101, ref strName));
            Assert.Equal("油层", strName);
        }

        [Fact]
        public void Log_images_and_core_wafers_load_by_group()
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt13_images", out nProjectID);
            int nW1 = newWell(objAdapter, nProjectID).m_refWellHeader.Header.m_nID;
            // Table names carry the project id as a suffix. Two images go into groups CBL and FMI,
            // and two wafers into groups C1 and C2.
            TestDatabase.exec(string.Format("insert into imagelog{0} (wellid, groupname, name, startdepth, stopdepth, startangle, stopangle, datapath) values " +
                "({1}, 'CBL', 'I1', 1000, 1100, 0, 360, '/img/1.png'), ({1}, 'FMI', 'I2', 1100, 1200, 0, 360, '/img/2.png');" +
                "insert into corewafer{0} (wellid, groupname, name, depth, datapath) values ({1}, 'C1', 'K1', 1010.5, '/core/1.jpg'), ({1}, 'C2', 'K2', 1020, '/core/2.jpg')",
                nProjectID, nW1), "gwt13_images");

            GW_WellLogImage objImage = new GW_WellLogImage();
            objImage.setWellID(nW1);
            objImage.setCurrentGroup("FMI");
            gw_well_log_image objI2;
            // With FMI as current group, index 0 counts within that group only, so it is I2 rather
            // than I1.
            Assert.True(objImage.getWellLogImageInCurrGroup(0, out objI2));
            Assert.Equal("/img/2.png", objI2.m_strDataPath);
            GW_WellCoreWafer objWafer = new GW_WellCoreWafer();
            objWafer.setWellID(nW1);
            // Group names come back in no guaranteed order, so they are sorted before comparing.
            Assert.Equal(new[] { "C1", "C2" }, objWafer.getGroupName().OrderBy(x => x));
            objWafer.setCurrentGroup("C2");
            gw_well_core_wafer objK2;
            Assert.True(objWafer.getCoreWaferInCurrGroup(0, out objK2));
            Assert.Equal(1020f, objK2.m_fDepth);
        }

        [Fact]
        public void Culture_polygon_reads_its_points_through_the_polygon_model_and_is_modified_renamed_and_deleted()
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt13_culture", out nProjectID);
            OracleTestData.addSurvey(objAdapter, nProjectID, 35, "S35", 1);
            gw_fault_polygon_info objInfo = MySqlSurveyDataTests.polygon(35, "lakes", "C1", 3);
            int nC1;
            // The new polygon's id comes back in nC1.
            Assert.True(objAdapter.addCulturePolygon(objInfo, MySqlSurveyDataTests.points(1, 2, 3, 4, 5, 6), out nC1));
            // The info is updated with the stored id and the culture type so that the polygon
            // model reads from the culture table.
            objInfo.m_nFaultID = nC1;
            objInfo.m_enumType = GW_POLYGON_TYPE.CULTURE_POLYGON_TYPE;

            GW_FaultPolygon objPolygon = new GW_FaultPolygon();
            objPolygon.m_refFaultInfo = objInfo;
            objPolygon.SurveyID = 35;
            // readFaultData locates the points from m_refFaultInfo together with SurveyID.
            objPolygon.readFaultData();
            Assert.Equal(MySqlSurveyDataTests.points(1, 2, 3, 4, 5, 6), objPolygon.FaultData);

            // 修改：先删除再以同一ID增加，只剩新点的一行
            Assert.True(objAdapter.modifyCulturePolygon(objInfo, MySqlSurveyDataTests.points(7, 8, 9, 10, 11, 12)));
            // A single row in culturepolygon35 shows the old points did not survive the
            // delete-and-add.
            Assert.Equal(1L, Convert.ToInt64(TestDatabase.scalar("select count(*) from culturepolygon35", "gwt13_culture")));
            objPolygon.readFaultData();
            Assert.Equal(MySqlSurveyDataTests.points(7, 8, 9, 10, 11, 12), objPolygon.FaultData);
            Assert.True(objAdapter.renameCulturePolygon(35, nC1, "C2"));
            Assert.True(objAdapter.isExistedCulturePolygon(35, "lakes", "C2"));
            // After the rename the old name no longer matches.
            Assert.False(objAdapter.isExistedCulturePolygon(35, "lakes", "C1"));
            Assert.True(objAdapter.deleteCulturePolygon(35, nC1));
            Assert.False(objAdapter.isExistedCulturePolygon(35, "lakes", "C2"));
            // 断层多边形经适配器修改：加入失败（名称为空）时原多边形保留
            gw_fault_polygon_info objFault = MySqlSurveyDataTests.polygon(35, "faults", "F1", 2);
            int nF1;
            Assert.True(objAdapter.addFaultPolygon(objFault, MySqlSurveyDataTests.points(1, 2, 3, 4), out nF1));
            objFault.m_nFaultID = nF1;
            // A null name makes the modify fail.
            objFault.m_strFaultName = null;
            Assert.False(objAdapter.modifyFaultPolygon(objFault, MySqlSurveyDataTests.points(5, 6, 7, 8)));
            // Because the modify failed, the original polygon F1 is still found.
            Assert.True(objAdapter.isExistedFaultPolygon(35, "faults", "F1"));
        }

        [Fact]
        public void Survey_found_by_name_renamed_noted_activated_and_datum_set()
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt21_survey", out nProjectID);
            OracleTestData.addSurvey(objAdapter, nProjectID, 36, "S36", 1);
            OracleTestData.addSurvey(objAdapter, nProjectID, 37, "S37", 1);
            // Surveys 36 and 37 are added with type 1 and survey 38 with type 2, which separates
            // the 3D list from the 2D list below.
            OracleTestData.addSurvey(objAdapter, nProjectID, 38, "L38", 2);
            List<gw_survey_info> lstSurvey = new List<gw_survey_info>();
            Assert.True(objAdapter.get3DSurveyInfo(ref lstSurvey));
            Assert.Equal(new[] { 36, 37 }, lstSurvey.Select(x => x.m_nID).OrderBy(x => x));
            // The same list is reused; expecting only 38 means the 2D call replaces its content
            // rather than appending to it.
            Assert.True(objAdapter.get2DSurveyInfo(ref lstSurvey));
            Assert.Equal(new[] { 38 }, lstSurvey.Select(x => x.m_nID));
            Assert.True(objAdapter.isExistedSurvey("S36"));
            // Survey 38 was added as L38, so the name S38 is not found.
            Assert.False(objAdapter.isExistedSurvey("S38"));
            Assert.True(objAdapter.renameSurvey(36, "North"));
            Assert.True(objAdapter.updateSurveyNotes(36, "reprocessed"));
            Assert.True(objAdapter.updateSurveyDatum(36, 50, 2000));
            gw_survey_info objInfo = new gw_survey_info();
            Assert.True(objAdapter.getSurveyInfo(36, ref objInfo));
            Assert.Equal("North", objInfo.m_strName);
            Assert.Equal("reprocessed", objInfo.m_strNotes);
            Assert.Equal(50.0, objInfo.m_fDatum);
            Assert.Equal(2000.0, objInfo.m_fReplacementVelocity);
            // After the rename, the old name S36 is gone.
            Assert.False(objAdapter.isExistedSurvey("S36"));

            // No survey is active yet, and the adapter reports -1.
            Assert.Equal(-1, objAdapter.getActiveSurveyID());
            Assert.True(objAdapter.updateSurveyActiveStatus(37, true));
            Assert.True(objAdapter.getActiveSurvey(ref objInfo));
            Assert.Equal("S37", objInfo.m_strName);
            Assert.Equal(37, objAdapter.getActiveSurveyID());
            Assert.True(objAdapter.updateSurveyActiveStatus(37, false));
            // Deactivating 37 leaves no active survey, so the getter fails and the id returns to
            // -1.
            Assert.False(objAdapter.getActiveSurvey(ref objInfo));
            Assert.Equal(-1, objAdapter.getActiveSurveyID());
        }

        [Fact]
        public void Deleting_a_well_leaves_no_rows_of_it()
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt13_delete", out nProjectID);
            int nW1 = newWell(objAdapter, nProjectID).m_refWellHeader.Header.m_nID;
            string strErr;
            Assert.True(objAdapter.importLogCurveData(nProjectID, new List<LogCurveData> { MySqlWellDataTests.log(nW1, "GR", 1000, 1, 2), MySqlWellDataTests.log(nW1, "DT", 1000, 3, 4) }, out strErr));
            Assert.True(objAdapter.importPickHeadInfo(nProjectID, new List<PickLoaderInfo> { new PickLoaderInfo { WellID = nW1, PickName = "T1", Dept = 1500 } }, out strErr));
            // One path point of 16 zero bytes, which is four floats.
            Assert.True(objAdapter.importWellPathData(nProjectID, new WellPathObjInfo.WellPathLoadInfoTwo { WellId = nW1, Point_Num = 1, Data_Blob = new byte[16] }, out strErr));
            Assert.True(objAdapter.importTimeDataCurveData(nProjectID, new TDCurveInfo { WellId = nW1, Data = new byte[16] }, out strErr));
            List<gw_well_conclusion_data> lstStrata = new List<gw_well_conclusion_data> { MySqlWellDataTests.conclusion(1, 101, 1000, 1010) };
            Assert.True(objAdapter.saveConclusionData(nW1, "R1", ref lstStrata));
            // The group relation is inserted as raw SQL, so that deleteWell must also clear rows
            // it did not create itself.
            TestDatabase.exec(string.Format("insert into wellgroup{0} (id, name) values (1, 'G');" +
                "insert into wellgroup_well_relation{0} (well_id, wellgroup_id) values ({1}, 1)", nProjectID, nW1), "gwt13_delete");

            Assert.True(objAdapter.deleteWell(nW1));

            // Each of these per-project tables must hold no rows for the well once it is deleted.
            foreach (string strTable in new[] { "well_master", "log_curve", "log_curve_data", "well_pos_data", "time_depth_curve", "pick", "wellgroup_well_relation" })
            {
                Assert.Equal(0L, Convert.ToInt64(TestDatabase.scalar("select count(*) from " + strTable + nProjectID, "gwt13_delete")));
            }
            List<string> lstName = new List<string>();
            // With the conclusions gone, the name lookup returns false.
            Assert.False(objAdapter.getConclusionName(nW1, ref lstName));
        }
    }
}
