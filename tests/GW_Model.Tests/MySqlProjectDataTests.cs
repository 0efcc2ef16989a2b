/*
 * Exercises the project-level stores of the MySQL backend through GW_Database: wavelets, arbitrary
 * path lines, cross-plot polygons and deep-learning model records, plus the interpretation-group,
 * next-ID and table-clearing helpers. Each test opens a database named for that test, and
 * per-project tables carry the project ID in their names, so tests do not share rows. Every test
 * follows the same order: add records, then read them back through each listing and lookup
 * overload, then change and delete them. Finally it breaks a table with raw SQL to check the
 * failure paths and that the same connection still answers. Helper builders fill every field the
 * readers later compare.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // MySQL后端：项目内的数据（子波、任意线、交会图多边形、深度学习模型）和维护工具
    public class MySqlProjectDataTests
    {
        /// <summary>
        /// Fills a wavelet record whose statistics come from the samples: for the 3-sample spike
        /// the stop index is 2, the sample count 3, the minimum 0 and the maximum 1. LINQ Min and
        /// Max throw on an empty list, so callers pass at least one sample; the empty-data add case
        /// reuses a record built from real data.
        /// </summary>
        private static gw_wavelet_info wavelet(int nSurveyID, string strGroup, string strName, List<float> lstData)
        {
            gw_wavelet_info objInfo = new gw_wavelet_info();
            objInfo.m_nSurveyID = nSurveyID;
            objInfo.m_strGroupName = strGroup;
            objInfo.m_strName = strName;
            objInfo.m_fStopIdx = lstData.Count - 1;
            objInfo.m_fStep = 1;
            objInfo.m_fMinValue = lstData.Min();
            objInfo.m_fMaxValue = lstData.Max();
            objInfo.m_fSampleRate = 2;
            objInfo.m_nSampleNum = lstData.Count;
            objInfo.m_fMF = 30;
            return objInfo;
        }

        [Fact]
        public void Wavelets_add_list_load_rename_and_delete()
        {
            int nProjectID;
            // The out project ID names the per-project tables, such as the wavelet table dropped
            // at the end of this test.
            GW_Database objDB = TestDatabase.openMySqlProject("gwt5_wavelet", out nProjectID);
            List<float> lstRicker = new List<float>();
            // The generator fills the list by reference and returns success; the 41 samples
            // requested here are asserted again after the database round trip.
            Assert.True(GW_CreateWavelet.createRickWavelet(30f, 0.002f, 41, ref lstRicker));
            List<float> lstSpike = new List<float> { 0f, 1f, 0f };

            gw_wavelet_info objRicker = wavelet(7, "well", "R30", lstRicker);
            Assert.True(objDB.addWavelet(ref objRicker, ref lstRicker));
            gw_wavelet_info objSpike = wavelet(7, "stat", "spike", lstSpike);
            Assert.True(objDB.addWavelet(ref objSpike, ref lstSpike));
            // Same group and name as the Ricker record but survey 8, so the survey-7 queries below
            // must leave it out while the unfiltered listing counts it.
            gw_wavelet_info objOther = wavelet(8, "well", "R30", lstSpike);
            Assert.True(objDB.addWavelet(ref objOther, ref lstSpike));
            // Adds write the new ID back into the record, and consecutive adds get consecutive
            // IDs.
            Assert.Equal(objRicker.m_nID + 1, objSpike.m_nID);
            List<float> lstEmpty = new List<float>();
            // An add with no samples is refused even though the record itself is filled in.
            Assert.False(objDB.addWavelet(ref objOther, ref lstEmpty));

            // The ref list is refilled on each call, not appended to: three rows here, then two
            // for survey 7.
            List<gw_wavelet_info> lstInfo = new List<gw_wavelet_info>();
            Assert.True(objDB.getWaveletInfo(ref lstInfo));
            Assert.Equal(3, lstInfo.Count);
            Assert.True(objDB.getWaveletInfo(7, ref lstInfo));
            Assert.Equal(new[] { "R30", "spike" }, lstInfo.Select(x => x.m_strName).OrderBy(x => x));
            // Survey plus group narrows the result to exactly the Ricker row.
            Assert.True(objDB.getWaveletInfo(7, "well", ref lstInfo));
            Assert.Equal(objRicker.m_nID, lstInfo.Single().m_nID);
            Assert.Equal(41, lstInfo.Single().m_nSampleNum);
            List<string> lstGroup = new List<string>();
            // Each group name comes back once; sorting makes the check independent of row order.
            Assert.True(objDB.getWaveletGroupInfo(7, ref lstGroup));
            Assert.Equal(new[] { "stat", "well" }, lstGroup.OrderBy(x => x));

            List<float> lstData = new List<float>();
            // Both data overloads, with and without the survey ID, must return the samples exactly
            // as stored.
            Assert.True(objDB.getWaveletData(7, objRicker.m_nID, ref lstData));
            Assert.Equal(lstRicker, lstData);
            Assert.True(objDB.getWaveletData(objSpike.m_nID, ref lstData));
            Assert.Equal(lstSpike, lstData);
            gw_wavelet_info objRead = new gw_wavelet_info();
            // The combined reader fills the header and the samples in one call.
            Assert.True(objDB.getWavelet(7, objRicker.m_nID, ref objRead, ref lstData));
            Assert.Equal("well", objRead.m_strGroupName);
            Assert.Equal(30f, objRead.m_fMF);
            Assert.Equal(lstRicker, lstData);
            Assert.True(objDB.getWavelet(objSpike.m_nID, ref objRead, ref lstData));
            Assert.Equal("spike", objRead.m_strName);
            Assert.Equal(lstSpike, lstData);

            // Existence is keyed on survey, group and name together, so R30 is not found under the
            // stat group.
            Assert.True(objDB.isExistedWavelet(7, "well", "R30"));
            Assert.False(objDB.isExistedWavelet(7, "stat", "R30"));
            // Renaming changes only the name, so the old key disappears and the new one appears
            // under the same survey and group.
            Assert.True(objDB.renameWavelet(objRicker.m_nID, "R30b"));
            Assert.False(objDB.isExistedWavelet(7, "well", "R30"));
            Assert.True(objDB.isExistedWavelet(7, "well", "R30b"));
            Assert.True(objDB.deleteWavelet(objSpike.m_nID));
            Assert.True(objDB.getWaveletInfo(7, ref lstInfo));
            Assert.Equal("R30b", lstInfo.Single().m_strName);
            // 无此ID读不到子波；表不在时取不到下一ID，不写入
            Assert.False(objDB.getWavelet(objRicker.m_nID + 100, ref objRead, ref lstData));
            // Dropping the table under the open connection makes the next add return false instead
            // of throwing.
            TestDatabase.exec("DROP TABLE wavelet" + nProjectID, "gwt5_wavelet");
            Assert.False(objDB.addWavelet(ref objSpike, ref lstSpike));
        }

        [Fact]
        public void Path_lines_add_list_load_update_rename_and_delete()
        {
            int nProjectID;
            GW_Database objDB = TestDatabase.openMySqlProject("gwt5_path", out nProjectID);
            gw_path_line_info objInfo = new gw_path_line_info();
            // -1 marks a record not yet stored; the real ID comes back through the out parameter.
            objInfo.m_nPathID = -1;
            objInfo.m_strName = "AB";
            // The point count matches the three points passed to the add.
            objInfo.m_nPointNum = 3;
            objInfo.m_refLineColor = Color.Red;
            objInfo.m_nLineWidth = 2;
            objInfo.m_refLineStyle = DashStyle.Solid;
            int nAB;
            Assert.True(objDB.addPathLine(objInfo, MySqlSurveyDataTests.points(500000, 4000000, 500500, 4000250, 501000, 4000000), out nAB));

            List<gw_path_line_info> lstInfo = new List<gw_path_line_info>();
            Assert.True(objDB.getPathLineInfo(ref lstInfo));
            gw_path_line_info objRead = lstInfo.Single();
            Assert.Equal(nAB, objRead.m_nPathID);
            Assert.Equal(3, objRead.m_nPointNum);
            // Colours are compared through ToArgb because Color equality also compares the
            // known-colour name, which a colour rebuilt from stored values does not carry.
            Assert.Equal(Color.Red.ToArgb(), objRead.m_refLineColor.ToArgb());
            int nID;
            Assert.True(objDB.getPathIDByName("AB", out nID));
            Assert.Equal(nAB, nID);
            // An unknown name is not an error: the call succeeds and reports -1.
            Assert.True(objDB.getPathIDByName("none", out nID));
            Assert.Equal(-1, nID);
            List<gw_2d_point> lstData = new List<gw_2d_point>();
            Assert.True(objDB.getPathLineData(nAB, ref lstData));
            Assert.Equal(MySqlSurveyDataTests.points(500000, 4000000, 500500, 4000250, 501000, 4000000), lstData);

            // Style fields are changed on the record just read, so the update keeps its stored
            // path ID.
            objRead.m_refLineColor = Color.FromArgb(255, 1, 2, 3);
            objRead.m_nLineWidth = 3;
            objRead.m_refLineStyle = DashStyle.DashDot;
            Assert.True(objDB.updatePathLineInfo(objRead));
            Assert.True(objDB.updatePathLine(nAB, MySqlSurveyDataTests.points(1, 2, 3, 4)));
            Assert.True(objDB.getPathLineInfo(ref lstInfo));
            Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), lstInfo.Single().m_refLineColor.ToArgb());
            Assert.Equal(DashStyle.DashDot, lstInfo.Single().m_refLineStyle);
            // Replacing the points also updates the stored count, here from 3 to 2.
            Assert.Equal(2, lstInfo.Single().m_nPointNum);
            Assert.True(objDB.getPathLineData(nAB, ref lstData));
            Assert.Equal(MySqlSurveyDataTests.points(1, 2, 3, 4), lstData);

            Assert.True(objDB.isExistedPathLine("AB"));
            Assert.True(objDB.renamePathLine(nAB, "CD"));
            Assert.False(objDB.isExistedPathLine("AB"));
            Assert.True(objDB.isExistedPathLine("CD"));
            Assert.True(objDB.deletePathLine(nAB));
            // With the only path deleted, the listing reports false for the empty table.
            Assert.False(objDB.getPathLineInfo(ref lstInfo));
            // 名称为空插入失败；nodes为空的行读取失败，之后连接仍可用；表不在时取不到下一ID
            objInfo.m_strName = null;
            Assert.False(objDB.addPathLine(objInfo, MySqlSurveyDataTests.points(1, 2, 3, 4), out nAB));
            // Inserts a row with only an ID and a name, leaving its node data empty.
            TestDatabase.exec("insert into randomline" + nProjectID + "(id, name) values(900, 'N')", "gwt5_path");
            Assert.False(objDB.getPathLineData(900, ref lstData));
            // The same connection still answers name queries after the failed read.
            Assert.True(objDB.isExistedPathLine("N"));
            TestDatabase.exec("DROP TABLE randomline" + nProjectID, "gwt5_path");
            objInfo.m_strName = "EF";
            Assert.False(objDB.addPathLine(objInfo, MySqlSurveyDataTests.points(1, 2, 3, 4), out nAB));
        }

        /// <summary>
        /// Builds a GR versus DT polygon from flat x, y pairs; 10, 80, 60, 80, 60, 120 yields
        /// (10,80), (60,80), (60,120). The bound i + 1 &lt; Length drops an unpaired trailing
        /// value, and no values give an empty vertex list.
        /// </summary>
        private static gw_cross_polygon crossPolygon(string strGroup, string strName, params float[] arrXY)
        {
            gw_cross_polygon objPolygon = new gw_cross_polygon();
            objPolygon.m_nPolygonID = -1;
            objPolygon.m_strGroupName = strGroup;
            objPolygon.m_strPolygonName = strName;
            objPolygon.m_strLogTypeX = "GR";
            objPolygon.m_strLogTypeY = "DT";
            objPolygon.m_fMinX = 10;
            objPolygon.m_fMaxX = 60;
            objPolygon.m_enumLineStyle = DashStyle.Dot;
            objPolygon.m_objLineColor = Color.Red;
            objPolygon.m_objFillColor = Color.FromArgb(128, 0, 255, 0);
            for (int i = 0; i + 1 < arrXY.Length; i += 2)
            {
                objPolygon.m_refPolygonData.Add(new PointF(arrXY[i], arrXY[i + 1]));
            }
            return objPolygon;
        }

        [Fact]
        public void Cross_plot_polygons_add_list_modify_and_delete()
        {
            int nProjectID;
            GW_Database objDB = TestDatabase.openMySqlProject("gwt5_cross", out nProjectID);
            gw_cross_polygon objSand = crossPolygon("GR-DT", "sand", 10, 80, 60, 80, 60, 120);
            // addCrossPlotPolygon returns the new ID directly, or -1 on failure, as the empty
            // polygon below shows.
            int nSand = objDB.addCrossPlotPolygon(objSand);
            int nShale = objDB.addCrossPlotPolygon(crossPolygon("RHOB-NPHI", "shale", 1, 2, 3, 4));
            Assert.Equal(nSand + 1, nShale);
            // A polygon without vertices is rejected with -1.
            Assert.Equal(-1, objDB.addCrossPlotPolygon(crossPolygon("GR-DT", "empty")));

            List<gw_cross_polygon> lstPolygon = new List<gw_cross_polygon>();
            Assert.True(objDB.getCrossPlotPolygon(ref lstPolygon));
            Assert.Equal(2, lstPolygon.Count);
            Assert.True(objDB.getCrossPlotPolygon("GR-DT", ref lstPolygon));
            gw_cross_polygon objRead = lstPolygon.Single();
            Assert.Equal(nSand, objRead.m_nPolygonID);
            // Vertex lists compare element by element, so both order and values must survive
            // storage.
            Assert.Equal(objSand.m_refPolygonData, objRead.m_refPolygonData);
            Assert.Equal(DashStyle.Dot, objRead.m_enumLineStyle);
            Assert.Equal(Color.FromArgb(128, 0, 255, 0).ToArgb(), objRead.m_objFillColor.ToArgb());
            Assert.Equal(60f, objRead.m_fMaxX);
            List<string> lstGroup = new List<string>();
            Assert.True(objDB.getCrossPlotPolygonGroup(ref lstGroup));
            Assert.Equal(new[] { "GR-DT", "RHOB-NPHI" }, lstGroup.OrderBy(x => x));

            // 修改：同一ID先删后加
            objRead.m_refPolygonData.Add(new PointF(10, 120));
            // After a fourth vertex is added, the re-read row still has the sand ID and now four
            // points.
            Assert.True(objDB.modifyCrossPlotPolygon(objRead));
            Assert.True(objDB.getCrossPlotPolygon("GR-DT", ref lstPolygon));
            Assert.Equal(nSand, lstPolygon.Single().m_nPolygonID);
            Assert.Equal(4, lstPolygon.Single().m_refPolygonData.Count);
            // 插入失败（名称过长）时回滚删除，多边形和ID保留
            objRead.m_strPolygonName = new string('x', 200);
            Assert.False(objDB.modifyCrossPlotPolygon(objRead));
            Assert.Equal(nSand, objRead.m_nPolygonID);
            Assert.True(objDB.getCrossPlotPolygon("GR-DT", ref lstPolygon));
            Assert.Equal("sand", lstPolygon.Single().m_strPolygonName);

            // Deleting sand empties the GR-DT group, so the group list shrinks to the other group.
            Assert.True(objDB.deleteCrossPlotPolygon(nSand));
            Assert.False(objDB.getCrossPlotPolygon("GR-DT", ref lstPolygon));
            Assert.True(objDB.getCrossPlotPolygonGroup(ref lstGroup));
            Assert.Equal("RHOB-NPHI", lstGroup.Single());
            // 颜色串无效的行读取中断后连接仍可用
            TestDatabase.exec("insert into crossplotpolygon" + nProjectID + "(polygon_id, datablob, line_color) values(900, x'0000000000000000', 'zz')", "gwt5_cross");
            // The result is not checked; what matters is that the delete on the next line still
            // succeeds on the same connection.
            objDB.getCrossPlotPolygon(ref lstPolygon);
            Assert.True(objDB.deleteCrossPlotPolygon(900));
            // 线色无法解析的多边形：读取失败后连接仍可用
            TestDatabase.exec("insert into crossplotpolygon" + nProjectID + " (polygon_groupname, polygon_name, datablob, line_color) values ('BAD', 'p', x'0000000000000000', 'zz')", "gwt5_cross");
            // Again the result is ignored, and the group query after it must still succeed.
            objDB.getCrossPlotPolygon("BAD", ref lstPolygon);
            Assert.True(objDB.getCrossPlotPolygonGroup(ref lstGroup));
        }

        /// <summary>
        /// Builds a model record with minmax normalisation from -1 to 1 and a path derived from the
        /// name, so unet gives /models/unet; only the first dimension is set.
        /// </summary>
        private static gw_deeplearn_model_info model(string strName, string strCategory, string strSource)
        {
            gw_deeplearn_model_info objInfo = new gw_deeplearn_model_info();
            objInfo.m_strName = strName;
            objInfo.m_strCategory = strCategory;
            objInfo.m_strSource = strSource;
            objInfo.m_strNormMethod = "minmax";
            objInfo.m_fNormMin = -1;
            objInfo.m_fNormMax = 1;
            objInfo.m_strDimension0 = "128";
            objInfo.m_strPath = "/models/" + strName;
            return objInfo;
        }

        [Fact]
        public void Deep_learning_models_add_browse_move_rename_and_delete()
        {
            int nProjectID;
            GW_Database objDB = TestDatabase.openMySqlProject("gwt5_dlmodel", out nProjectID);
            gw_deeplearn_model_info objUnet = model("unet", "facies", "wells");
            Assert.True(objDB.addDeepLearnModel(ref objUnet));
            // After an add, the next-ID query returns the added ID plus one.
            Assert.Equal(objUnet.m_nModelID + 1, objDB.getNextDeepLearnModelID());
            gw_deeplearn_model_info objCnn = model("cnn", "facies", "seismic");
            Assert.True(objDB.addDeepLearnModel(ref objCnn));
            gw_deeplearn_model_info objFault = model("fault3d", "fault", "seismic");
            Assert.True(objDB.addDeepLearnModel(ref objFault));
            Assert.Equal(objUnet.m_nModelID + 1, objCnn.m_nModelID);

            List<string> lstName = new List<string>();
            // Categories and sources are read as two levels: all categories first, then the
            // sources inside one category.
            Assert.True(objDB.getDeppLearnModelCategory(ref lstName));
            Assert.Equal(new[] { "facies", "fault" }, lstName.OrderBy(x => x));
            Assert.True(objDB.getDeepLearnModelSource("facies", ref lstName));
            Assert.Equal(new[] { "seismic", "wells" }, lstName.OrderBy(x => x));
            List<gw_deeplearn_model_info> lstInfo = new List<gw_deeplearn_model_info>();
            // Only unet is both in the facies category and from the wells source.
            Assert.True(objDB.getDeepLearnModelInfo("facies", "wells", ref lstInfo));
            gw_deeplearn_model_info objRead = lstInfo.Single();
            Assert.Equal(objUnet.m_nModelID, objRead.m_nModelID);
            Assert.Equal("minmax", objRead.m_strNormMethod);
            Assert.Equal(-1f, objRead.m_fNormMin);
            Assert.Equal("128", objRead.m_strDimension0);
            // The unset second dimension reads back as an empty string, not null.
            Assert.Equal("", objRead.m_strDimension1);

            // The path update takes the project ID along with the model ID.
            Assert.True(objDB.updateDeepLearnModelPath(nProjectID, objCnn.m_nModelID, "/archive/cnn"));
            Assert.True(objDB.getDeepLearnModelInfo(nProjectID, ref lstInfo));
            Assert.Equal(3, lstInfo.Count);
            Assert.Equal("/archive/cnn", lstInfo.Single(x => x.m_nModelID == objCnn.m_nModelID).m_strPath);

            Assert.True(objDB.isExistedDeepLearnModel("unet"));
            Assert.True(objDB.renameDeepLearnModel(objUnet.m_nModelID, "unet2"));
            Assert.False(objDB.isExistedDeepLearnModel("unet"));
            Assert.True(objDB.isExistedDeepLearnModel("unet2"));
            // Removing the only fault model removes the fault category from the list.
            Assert.True(objDB.deleteDeepLearnModel(objFault.m_nModelID));
            Assert.True(objDB.getDeppLearnModelCategory(ref lstName));
            Assert.Equal("facies", lstName.Single());
            // 无类别的模型：读类别中断后连接仍可用
            gw_deeplearn_model_info objNone = model("bare", null, null);
            Assert.True(objDB.addDeepLearnModel(ref objNone));
            // The result is ignored; the existence check after it confirms the connection still
            // works.
            objDB.getDeppLearnModelCategory(ref lstName);
            Assert.True(objDB.isExistedDeepLearnModel("bare"));
        }

        [Fact]
        public void Interpretation_group_source_truncate_and_next_id()
        {
            int nProjectID;
            // The survey-37 interpretation group table must exist for the raw insert that follows.
            GW_Database objDB = MySqlSurveyDataTests.openSurvey("gwt5_maint", 37, out nProjectID);
            TestDatabase.exec("insert into seismicintpgroup37 (groupid, groupname) values (1, 'G1'), (2, 'G2')", "gwt5_maint");
            // Arguments are survey ID, source text and group ID as strings; only group 2 gets the
            // source while group 1 stays NULL.
            objDB.updateSeismicIntpGroup("37", "wells:W1,W2", "2");
            Assert.Equal("wells:W1,W2", TestDatabase.scalar("select well_data_source from seismicintpgroup37 where groupid = 2", "gwt5_maint"));
            Assert.Equal(DBNull.Value, TestDatabase.scalar("select well_data_source from seismicintpgroup37 where groupid = 1", "gwt5_maint"));

            // 下一个ID取自 AUTO_INCREMENT：每次插入后即更新，表名不分大小写
            string strErr;
            string strTable = "randomline" + nProjectID;
            // A fresh table reports 1 as its next ID, returned as a string.
            Assert.Equal("1", objDB.getNextID(strTable, out strErr));
            TestDatabase.exec("insert into " + strTable + " (id, name) values (5, 'a')", "gwt5_maint");
            // After an explicit id 5 the next ID is 6, and the upper-case table name still finds
            // the table.
            Assert.Equal("6", objDB.getNextID(strTable.ToUpper(), out strErr));
            TestDatabase.exec("insert into " + strTable + " (name) values ('b')", "gwt5_maint");
            // A row inserted without an id takes 6, so the next ID becomes 7.
            Assert.Equal("7", objDB.getNextID(strTable, out strErr));
            // An unknown table yields an empty string rather than an exception.
            Assert.Equal("", objDB.getNextID("no_such_table", out strErr));

            // 清空表：数据和 AUTO_INCREMENT 一起复位
            Assert.True(objDB.cleanTableData(strTable + " ", out strErr));
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.scalar("select count(*) from " + strTable, "gwt5_maint")));
            Assert.Equal("1", objDB.getNextID(strTable, out strErr));
            // Failure returns false with the table name in the error text.
            Assert.False(objDB.cleanTableData("no_such_table", out strErr));
            Assert.Contains("no_such_table", strErr);
        }
    }
}
