/*
 * Tests GW_Database's MySQL access to data kept per survey: the prestack dataset catalogue,
 * surface attribute blobs, fault and culture polygons, and velocity spectra. Each test opens its
 * own database through openSurvey, which other test classes also use. Rows that a loader would
 * normally write are inserted with TestDatabase.exec, and stored columns are often checked with
 * TestDatabase.scalar. The polygon and points helpers build inputs that are also shared with other
 * classes. Several tests insert a malformed row and then show that a later query on the same
 * connection still succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using GW_Model;
using GW_Util;
using NWGIBaseObj.Item;
using Xunit;

namespace GW_Model.Tests
{
    // MySQL后端：工区内的数据（叠前数据集、表面属性、断层多边形、特殊多边形、速度谱）
    public class MySqlSurveyDataTests
    {
        // 建项目并在其中建一个工区
        internal static GW_Database openSurvey(string strDBName, int nSurveyID, out int nProjectID)
        {
            // The survey is named "S" followed by its ID. The assert stops the test at setup if
            // the survey cannot be added.
            GW_Database objDB = TestDatabase.openMySqlProject(strDBName, out nProjectID);
            Assert.True(MySqlProjectTests.addSurvey(objDB, nProjectID, nSurveyID, "S" + nSurveyID, 1));
            return objDB;
        }

        [Fact]
        public void Prestack_data_sets_by_survey_type_id_and_group()
        {
            int nProjectID;
            GW_Database objDB = openSurvey("gwt5_prestack", 31, out nProjectID);
            // 叠前数据集目录由库外的加载程序写入；z_unit 5 为秒（×1000），52 为微秒（÷1000）
            TestDatabase.exec("insert into binid_preseismicdataset31 (id, name, path, type, inline_start, xline_start, inline_step, xline_step, " +
                "inline_stop, xline_stop, z_start, z_step, z_stop, z_unit, min_offset, max_offset, status) values " +
                "(1, 'cmp_s', '/p/1', 1, 100, 200, 2, 1, 110, 220, 0.5, 0.002, 3, 5, 100, 3000, 0)," +
                "(2, 'cmp_us', '/p/2', 2, 100, 200, NULL, NULL, 110, 220, 500, 2, 3000, 52, NULL, NULL, NULL)," +
                "(3, 'no_geometry', '/p/3', 1, NULL, 200, 1, 1, 1, 1, 0, 1, 1, NULL, NULL, NULL, NULL);" +
                "insert into preseisdata_group31 (id, name) values (2, 'G1')", "gwt5_prestack");

            List<gw_prestack_seismic_info> lstInfo = new List<gw_prestack_seismic_info>();
            // Only two of the three rows are listed; no_geometry, with its NULL inline_start, is
            // left out.
            Assert.True(objDB.getPrestackSeismicInfo(31, ref lstInfo));
            Assert.Equal(new[] { "cmp_s", "cmp_us" }, lstInfo.Select(x => x.m_strName).OrderBy(x => x));
            gw_prestack_seismic_info objS = lstInfo.Single(x => x.m_nID == 1);
            Assert.Equal(500.0, objS.m_fStartZ, 3);
            Assert.Equal(2.0, objS.m_fZInc, 3);
            Assert.Equal(3000.0, objS.m_fEndZ, 3);
            Assert.Equal(2, objS.m_nInLineInc);
            Assert.Equal(3000, objS.m_fMaxOffset);

            // This overload, with 2 as its third argument, returns only cmp_us. Its NULL
            // inline_step reads back as 1 and its NULL status as -1.
            Assert.True(objDB.getPrestackSeismicInfo(31, 2, ref lstInfo));
            gw_prestack_seismic_info objUs = lstInfo.Single();
            Assert.Equal(0.5, objUs.m_fStartZ, 4);
            Assert.Equal(3.0, objUs.m_fEndZ, 4);
            Assert.Equal(1, objUs.m_nInLineInc);
            Assert.Equal(-1, objUs.m_nStatus);

            gw_prestack_seismic_info objInfo = new gw_prestack_seismic_info();
            Assert.True(objDB.getPrestackSeismicInfo(31, 1, ref objInfo));
            Assert.Equal("/p/1", objInfo.m_strPath);
            Assert.Equal(500.0, objInfo.m_fStartZ, 3);
            Assert.Equal(110, objInfo.m_nMaxInLine);

            // 按组名：G1 是空组
            Assert.False(objDB.getPrestackSeismicInfoOfGroup(31, "G1", ref lstInfo));
            Assert.Empty(lstInfo);
            Assert.False(objDB.getPrestackSeismicInfo(99, ref lstInfo));

            // 编号99没有行；名称为空的行读不出，连接照常可用
            Assert.False(objDB.getPrestackSeismicInfo(31, 99, ref objInfo));
            // Row 4 gets a NULL name. The calls below alternate failing reads with reads that are
            // known to succeed, to show that each failure leaves the connection usable.
            TestDatabase.exec("alter table binid_preseismicdataset31 modify name varchar(128) null;" +
                "insert into binid_preseismicdataset31 (id, name, path, type) values (4, NULL, '/p/4', 3)", "gwt5_prestack");
            Assert.False(objDB.getPrestackSeismicInfo(31, 3, ref lstInfo));
            Assert.True(objDB.getPrestackSeismicInfo(31, 2, ref lstInfo));
            Assert.True(objDB.getPrestackSeismicInfo(31, ref lstInfo));
            Assert.True(objDB.getPrestackSeismicInfo(31, 2, ref lstInfo));
            Assert.False(objDB.getPrestackSeismicInfo(31, 4, ref objInfo));
            Assert.True(objDB.getPrestackSeismicInfo(31, 2, ref lstInfo));
        }

        [Fact]
        public void Surfaces_attribute_data_exists_update_rename_and_delete()
        {
            int nProjectID;
            GW_Database objDB = openSurvey("gwt5_surface", 32, out nProjectID);
            // 3条主测线(1..3) × 3条联络测线(10..14，步长2)
            TestDatabase.exec("insert into surfaceattri32 (id, surveyid, name, min_inline, max_inline, min_crossline, max_crossline, inline_step, crossline_step, samplenum) values " +
                "(1, 32, 'amp', 1, 3, 10, 14, 1, 2, 9), (2, 32, 'bad', 1, 3, 10, 14, 0, 2, 9), (3, 32, 'no_data', 1, 3, 10, 14, 1, 2, 9);" +
                "insert into surfattribdata_group32 (name) values ('attrs')", "gwt5_surface");

            double[,] arrX = new double[3, 3], arrY = new double[3, 3], arrZ = new double[3, 3];
            float[,] arrAttr = new float[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    arrX[i, j] = 500000 + 25 * j;
                    arrY[i, j] = 4000000 + 25 * i;
                    arrZ[i, j] = 1000 + i;
                    arrAttr[i, j] = i * 10 + j;
                }
            }
            // Writing the grid stores a blob in datablob on row 1.
            Assert.True(objDB.updateSurfaceData(32, 1, ref arrX, ref arrY, ref arrZ, ref arrAttr));
            byte[] arrBlob = (byte[])TestDatabase.scalar("select datablob from surfaceattri32 where id = 1", "gwt5_surface");
            // 9 points times 28 bytes fits 9 doubles each for X, Y and Z plus 9 floats. Offset 8
            // is the second X value (arrX[0,1] = 500025). Offset 72 + 48 is the seventh Y value
            // (arrY[2,0] = 4000050), so all X values come first, in row-major order, followed by
            // the Y values.
            Assert.Equal(9 * 28, arrBlob.Length);
            Assert.Equal(500025.0, BitConverter.ToDouble(arrBlob, 8));
            Assert.Equal(4000050.0, BitConverter.ToDouble(arrBlob, 9 * 8 + 6 * 8));

            float[,] arrRead = null;
            // arrRead starts as null and is allocated by the read.
            Assert.True(objDB.getSurfaceData(32, 1, ref arrRead));
            Assert.Equal(arrAttr, arrRead);
            // Row 2 fails because of its zero inline step, and ID 99 fails because it has no row.
            Assert.False(objDB.getSurfaceData(32, 2, ref arrRead));
            Assert.False(objDB.getSurfaceData(32, 99, ref arrRead));
            // 没有数据块的行读不出，连接照常可用
            Assert.False(objDB.getSurfaceData(32, 3, ref arrRead));

            Assert.True(objDB.isExistedSurface(32, "amp"));
            Assert.True(objDB.isExistedSurfaceGroup(32, "attrs"));
            Assert.False(objDB.isExistedSurfaceGroup(32, "none"));

            // The enum value is stored as the integer 2 in the datatype column.
            Assert.True(objDB.updateSurfaceDataType(32, 1, (gw_surface_datatype)2));
            Assert.True(objDB.updateSurfaceDescInfo(32, 1, "RMS amplitude"));
            Assert.Equal("2|RMS amplitude", TestDatabase.scalar("select concat(datatype, '|', descinfo) from surfaceattri32 where id = 1", "gwt5_surface"));

            Assert.True(objDB.renameSurface(32, 1, "rms"));
            Assert.False(objDB.isExistedSurface(32, "amp"));
            Assert.True(objDB.isExistedSurface(32, "rms"));

            // Deleting removes the row, so both the name check and the data read fail afterwards.
            Assert.True(objDB.deleteSurface(32, 1));
            Assert.False(objDB.isExistedSurface(32, "rms"));
            Assert.False(objDB.getSurfaceData(32, 1, ref arrRead));
        }
        /// <summary>
        /// Builds a new polygon (ID -1) with named colors Red and Blue, width 2 and a solid line.
        /// The culture tests reuse it as well.
        /// </summary>
        internal static gw_fault_polygon_info polygon(int nSurveyID, string strGroup, string strName, int nPointNum)
        {
            gw_fault_polygon_info objInfo = new gw_fault_polygon_info();
            objInfo.m_nSurveyID = nSurveyID;
            objInfo.m_nFaultID = -1;
            objInfo.m_strGroupName = strGroup;
            objInfo.m_strFaultName = strName;
            objInfo.m_nPointNum = nPointNum;
            objInfo.m_refPolygonLineColor = Color.Red;
            objInfo.m_refPolygonFillColor = Color.Blue;
            objInfo.m_nPolygonLineWidth = 2;
            objInfo.m_refPolygonLineStyle = DashStyle.Solid;
            return objInfo;
        }

        /// <summary>
        /// Reads the values as x,y pairs. The loop needs i+1 to be in range, so an odd trailing
        /// value is dropped, and no values give an empty list.
        /// </summary>
        internal static List<gw_2d_point> points(params double[] arrXY)
        {
            List<gw_2d_point> lstData = new List<gw_2d_point>();
            for (int i = 0; i + 1 < arrXY.Length; i += 2)
            {
                gw_2d_point objPt;
                objPt.m_fX = arrXY[i];
                objPt.m_fY = arrXY[i + 1];
                lstData.Add(objPt);
            }
            return lstData;
        }

        [Fact]
        public void Fault_polygons_add_list_restyle_replace_rename_and_delete()
        {
            int nProjectID;
            GW_Database objDB = openSurvey("gwt5_fault", 33, out nProjectID);
            int nF1, nF2, nNone;
            // IDs are handed out one after another, so F2's ID is F1's plus 1. A polygon with no
            // points is rejected.
            Assert.True(objDB.addFaultPolygon(polygon(33, "faults", "F1", 3), points(1, 2, 3, 4, 5, 6), out nF1));
            Assert.True(objDB.addFaultPolygon(polygon(33, "faults", "F2", 2), points(7, 8, 9, 10), out nF2));
            Assert.Equal(nF1 + 1, nF2);
            Assert.False(objDB.addFaultPolygon(polygon(33, "faults", "F0", 0), points(), out nNone));

            // 解释系统的批量写入：折线不存，非正坐标的点不计入点数
            string strErr;
            // In this batch, F3's point (0,5) has a non-positive X, so its stored point count is 2
            // instead of 3. The polyline L1 is not stored, so only F1, F2 and F3 are listed.
            List<FaultPolygonInfo> lstPicked = new List<FaultPolygonInfo>
            {
                new FaultPolygonInfo { SurveyId = 33, FaultName = "F3", GroupName = "picked", PointNums = 3, FaultPolygonType = "polygon",
                    PointData = new List<PointInfo> { new PointInfo { X = 10, Y = 20 }, new PointInfo { X = 0, Y = 5 }, new PointInfo { X = 30, Y = 40 } } },
                new FaultPolygonInfo { SurveyId = 33, FaultName = "L1", GroupName = "picked", PointNums = 1, FaultPolygonType = "polyline",
                    PointData = new List<PointInfo> { new PointInfo { X = 1, Y = 1 } } }
            };
            // The call returns the same list object, with FaultId filled in and following on from
            // F2.
            Assert.Same(lstPicked, objDB.addFaultPolygon(lstPicked, out strErr));
            Assert.Equal(nF2 + 1, lstPicked[0].FaultId);

            List<string> lstGroup = new List<string>();
            Assert.True(objDB.getFaultPolygonGroupInfo(33, ref lstGroup));
            Assert.Equal(new[] { "faults", "picked" }, lstGroup.OrderBy(x => x));
            List<gw_fault_polygon_info> lstInfo = new List<gw_fault_polygon_info>();
            Assert.True(objDB.getFaultPolygonInfo(33, ref lstInfo));
            Assert.Equal(3, lstInfo.Count);
            Assert.Equal(2, lstInfo.Single(x => x.m_strFaultName == "F3").m_nPointNum);
            Assert.True(objDB.getFaultPolygonInfo(33, "faults", ref lstInfo));
            Assert.Equal(new[] { "F1", "F2" }, lstInfo.Select(x => x.m_strFaultName).OrderBy(x => x));
            gw_fault_polygon_info objF1 = lstInfo.Single(x => x.m_nFaultID == nF1);
            Assert.Equal(3, objF1.m_nPointNum);
            // The named fill color Blue comes back with the same ARGB value.
            Assert.Equal(Color.Blue.ToArgb(), objF1.m_refPolygonFillColor.ToArgb());

            List<gw_2d_point> lstData = new List<gw_2d_point>();
            Assert.True(objDB.getFaultPolygonData(33, nF1, ref lstData));
            Assert.Equal(points(1, 2, 3, 4, 5, 6), lstData);
            // 保留的点依次存放
            Assert.True(objDB.getFaultPolygonData(33, lstPicked[0].FaultId, ref lstData));
            Assert.Equal(points(10, 20, 30, 40), lstData);
            Assert.Equal(2, objDB.getFaultPolygonData(33).Single(x => x.FaultName == "F3").PointData.Count);

            // 改样式：非命名颜色以十六进制ARGB保存
            objF1.m_refPolygonLineColor = Color.FromArgb(255, 16, 32, 48);
            objF1.m_nPolygonLineWidth = 4;
            objF1.m_refPolygonLineStyle = DashStyle.Dash;
            Assert.True(objDB.updateFaultPolygonInfo(objF1));
            Assert.True(objDB.getFaultPolygonInfo(33, "faults", ref lstInfo));
            gw_fault_polygon_info objStyled = lstInfo.Single(x => x.m_nFaultID == nF1);
            Assert.Equal(Color.FromArgb(255, 16, 32, 48).ToArgb(), objStyled.m_refPolygonLineColor.ToArgb());
            Assert.Equal(4, objStyled.m_nPolygonLineWidth);
            Assert.Equal(DashStyle.Dash, objStyled.m_refPolygonLineStyle);

            // 替换：同一ID先删后加
            objStyled.m_nPointNum = 2;
            Assert.True(objDB.modifyFaultPolygon(objStyled, points(11, 12, 13, 14)));
            Assert.True(objDB.getFaultPolygonData(33, nF1, ref lstData));
            Assert.Equal(points(11, 12, 13, 14), lstData);
            // 插入失败（名称为空）时替换回滚，原多边形保留；工区无断层面表时取不到ID，不写入
            Assert.False(objDB.addFaultPolygon(polygon(33, "faults", null, 2), points(1, 2, 3, 4), out nNone));
            objStyled.m_strFaultName = null;
            Assert.False(objDB.modifyFaultPolygon(objStyled, points(1, 2, 3, 4)));
            Assert.True(objDB.getFaultPolygonData(33, nF1, ref lstData));
            Assert.Equal(points(11, 12, 13, 14), lstData);
            // Survey 9933 has no fault table, so no ID can be obtained. nNone comes back as -1 and
            // nothing is written.
            Assert.False(objDB.addFaultPolygon(polygon(9933, "faults", "F9", 2), points(1, 2, 3, 4), out nNone));
            Assert.Equal(-1, nNone);
            // 颜色串无效的行：读取中断后连接仍可用
            TestDatabase.exec("insert into faultpolygon33(surveyid, faultname, datablob, linecolor) values(33, 'bad', x'00', 'zz')", "gwt5_fault");
            objDB.getFaultPolygonInfo(33, ref lstInfo);
            Assert.True(objDB.isExistedFaultPolygon(33, "faults", "F1"));

            Assert.True(objDB.isExistedFaultPolygon(33, "faults", "F1"));
            Assert.False(objDB.isExistedFaultPolygon(33, "picked", "F1"));
            // The rename takes effect under the same group, and the old name no longer matches.
            Assert.True(objDB.renameFaultPolygon(33, nF1, "F1a"));
            Assert.False(objDB.isExistedFaultPolygon(33, "faults", "F1"));
            Assert.True(objDB.isExistedFaultPolygon(33, "faults", "F1a"));
            // After F2 is deleted, only F1a remains in faults; F3 belongs to picked.
            Assert.True(objDB.deleteFaultPolygon(33, nF2));
            Assert.True(objDB.getFaultPolygonInfo(33, "faults", ref lstInfo));
            Assert.Equal("F1a", lstInfo.Single().m_strFaultName);
        }

        [Fact]
        public void Culture_polygons_add_list_load_and_restyle()
        {
            int nProjectID;
            GW_Database objDB = openSurvey("gwt5_culture", 34, out nProjectID);
            int nC1, nC2;
            // The test requires only that the two culture IDs differ, not that they are
            // consecutive.
            Assert.True(objDB.addCulturePolygon(polygon(34, "lakes", "C1", 3), points(1, 2, 3, 4, 5, 6), out nC1));
            Assert.True(objDB.addCulturePolygon(polygon(34, "roads", "C2", 2), points(7, 8, 9, 10), out nC2));
            Assert.NotEqual(nC1, nC2);

            List<string> lstGroup = new List<string>();
            Assert.True(objDB.getCulturePolygonGroupInfo(34, ref lstGroup));
            Assert.Equal(new[] { "lakes", "roads" }, lstGroup.OrderBy(x => x));
            List<gw_culture_polygon_info> lstInfo = new List<gw_culture_polygon_info>();
            Assert.True(objDB.getCulturePolygonInfo(34, ref lstInfo));
            Assert.Equal(2, lstInfo.Count);
            Assert.True(objDB.getCulturePolygonInfo(34, "lakes", ref lstInfo));
            gw_culture_polygon_info objC1 = lstInfo.Single();
            Assert.Equal("C1", objC1.m_strName);
            Assert.Equal(3, objC1.m_nPointNum);
            // With no fill image set, the field reads back as an empty string.
            Assert.Equal("", objC1.m_strPolygonFillImage);
            List<gw_fault_polygon_info> lstAsFault = new List<gw_fault_polygon_info>();
            // This overload fills fault-polygon records, putting the culture ID in m_nFaultID and
            // the name in m_strFaultName.
            Assert.True(objDB.getCulturePolygonInfo(34, "roads", ref lstAsFault));
            Assert.Equal(nC2, lstAsFault.Single().m_nFaultID);
            Assert.Equal("C2", lstAsFault.Single().m_strFaultName);

            List<gw_2d_point> lstData = new List<gw_2d_point>();
            Assert.True(objDB.getCulturePolygonData(34, nC1, ref lstData));
            Assert.Equal(points(1, 2, 3, 4, 5, 6), lstData);

            gw_fault_polygon_info objStyle = lstAsFault.Single();
            objStyle.m_refPolygonLineColor = Color.Green;
            objStyle.m_nPolygonLineWidth = 5;
            // The culture style update takes the fault-polygon form returned by that overload.
            Assert.True(objDB.updateCulturePolygonInfo(objStyle));
            Assert.True(objDB.getCulturePolygonInfo(34, "roads", ref lstInfo));
            Assert.Equal(Color.Green.ToArgb(), lstInfo.Single().m_refPolygonLineColor.ToArgb());
            Assert.Equal(5, lstInfo.Single().m_nPolygonLineWidth);
            // 插入失败或工区无表取不到ID时报告失败
            Assert.False(objDB.addCulturePolygon(polygon(34, "lakes", new string('c', 200), 2), points(1, 2, 3, 4), out nC1));
            Assert.False(objDB.addCulturePolygon(polygon(9934, "lakes", "C9", 2), points(1, 2, 3, 4), out nC1));
            // 无组名的多边形：读组名中断后连接仍可用
            Assert.True(objDB.addCulturePolygon(polygon(34, null, "C3", 2), points(1, 2, 3, 4), out nC1));
            objDB.getCulturePolygonGroupInfo(34, ref lstGroup);
            Assert.True(objDB.isExistedCulturePolygon(34, "lakes", "C1"));
        }

        [Fact]
        public void Velocity_spectra_list_by_id_exists_rename_and_delete()
        {
            int nProjectID;
            GW_Database objDB = openSurvey("gwt5_velo", 35, out nProjectID);
            // Row 3 has a NULL inline. It is left out of the list, and reading it by ID fails.
            TestDatabase.exec("insert into velocityspectrum35 (vs_id, velocityname, veltype, inline, xline, point_num, vel_unit, time_unit) values " +
                "(1, 'v100', 'RMS', 100, 200, 20, 4, 2), (2, 'v110', 'INT', 110, 200, 25, 4, 2), (3, 'unpicked', 'RMS', NULL, 200, 0, 4, 2)", "gwt5_velo");

            List<gw_velo_spectrum_info> lstInfo = new List<gw_velo_spectrum_info>();
            Assert.True(objDB.getVeloSpectrumInfo(35, ref lstInfo));
            Assert.Equal(new[] { 1, 2 }, lstInfo.Select(x => x.m_nID).OrderBy(x => x));
            gw_velo_spectrum_info objInfo = new gw_velo_spectrum_info();
            Assert.True(objDB.getVeloSpectrumInfo(35, 2, ref objInfo));
            Assert.Equal("INT", objInfo.m_strVeloType);
            Assert.Equal(110, objInfo.m_nInLine);
            Assert.Equal(25, objInfo.m_nPointNum);
            Assert.False(objDB.getVeloSpectrumInfo(35, 3, ref objInfo));

            Assert.True(objDB.isExistedVeloSpectrum(35, "v100"));
            // After the rename, the old name no longer exists. Once ID 2 is deleted, only v100b
            // remains.
            Assert.True(objDB.renameVeloSpectrum(35, 1, "v100b"));
            Assert.False(objDB.isExistedVeloSpectrum(35, "v100"));
            Assert.True(objDB.isExistedVeloSpectrum(35, "v100b"));
            Assert.True(objDB.deleteVeloSpectrum(35, 2));
            Assert.True(objDB.getVeloSpectrumInfo(35, ref lstInfo));
            Assert.Equal("v100b", lstInfo.Single().m_strName);
        }
    }
}
