/*
 * Round-trip tests for survey data stored through the shared GW_DatabaseAdapter: wavelets, fault
 * polygons, fault planes and their segments. Each test starts with OracleTestData.newProject,
 * which clears and rebuilds the rows and tables for its own project number, so tests do not see
 * each other's data. Each test writes through the adapter, lists and reads the data back, and then
 * deletes it, checking the ids, counts and groups at each step. Model classes such as GW_Wavelet,
 * GW_FaultPolygon and GW_FaultPlane are driven against the same rows to show that they read what
 * the adapter wrote. Failing writes raise a message box, so they are wrapped in
 * OracleTestData.closeMessageBoxes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GW_Model;
using GW_Util;
using NWGIBaseObj.Item;
using Xunit;

namespace GW_Model.Tests
{
    // Oracle后端经适配器：子波、断层多边形、断层面与断层段，及读取它们的模型类
    public class OracleSurveyDataTests
    {
        [Fact]
        public void Store_a_ricker_wavelet_and_read_it_back()
        {
            GW_DatabaseAdapter objAdapter = OracleTestData.newProject(641);
            List<float> lstRicker = new List<float>();
            Assert.True(GW_CreateWavelet.createRickWavelet(30f, 0.002f, 41, ref lstRicker));
            // Start index -20 to stop index 20 in steps of 1 gives 41 indices, which matches
            // m_nSampleNum and the 41 samples asked of the generator.
            gw_wavelet_info objInfo = new gw_wavelet_info { m_nSurveyID = 64101, m_strGroupName = "G", m_strName = "ricker30", m_fStartIdx = -20,
                m_fStopIdx = 20, m_fStep = 1, m_fMinValue = lstRicker.Min(), m_fMaxValue = 1, m_fSampleRate = 2, m_nSampleNum = 41, m_fMF = 30 };
            // objInfo is passed by ref, and its m_nID is filled by the insert; the later reads by
            // id depend on it.
            Assert.True(objAdapter.addWavelet(ref objInfo, ref lstRicker));

            GW_Wavelet objWavelet = new GW_Wavelet();
            objWavelet.setWaveletInfo(new gw_wavelet_info { m_nSurveyID = 64101, m_strGroupName = "G", m_strName = "short", m_nSampleNum = 2 });
            objWavelet.setWaveletData(new List<float> { 0.5f, -0.5f });
            // The model class saves through the same adapter singleton, so this wavelet must get a
            // different id from the one added directly.
            Assert.True(objWavelet.saveToDatabase());
            Assert.NotEqual(objInfo.m_nID, objWavelet.getWaveletInfo().m_nID);
            // 写入失败（没有名字，消息框）返回 false
            gw_wavelet_info objNoName = new gw_wavelet_info { m_nSurveyID = 64101, m_strGroupName = "G", m_nSampleNum = 1 };
            List<float> lstOne = new List<float> { 1f };
            bool bAdded = true;
            // bAdded starts true, so the false check below proves that the call ran and returned
            // false; the non-empty text proves that a message box was shown.
            Assert.NotEqual("", OracleTestData.closeMessageBoxes(() => bAdded = objAdapter.addWavelet(ref objNoName, ref lstOne)));
            Assert.False(bAdded);

            List<gw_wavelet_info> lstInfo = new List<gw_wavelet_info>();
            Assert.True(objAdapter.getWaveletInfo(ref lstInfo));
            // getWaveletInfo lists wavelets of every survey, so the list is filtered to 64101; the
            // nameless wavelet must not appear.
            Assert.Equal(new[] { "ricker30", "short" }, lstInfo.Where(x => x.m_nSurveyID == 64101).Select(x => x.m_strName).OrderBy(x => x));
            Assert.Equal(30f, lstInfo.Single(x => x.m_nID == objInfo.m_nID).m_fMF);

            List<float> lstData = new List<float>();
            Assert.True(objAdapter.getWaveletData(64101, objInfo.m_nID, ref lstData));
            Assert.Equal(lstRicker, lstData);
            gw_wavelet_info objRead = new gw_wavelet_info();
            // lstData still holds the ricker samples here; the exact two-value match shows that
            // getWavelet replaces the list contents instead of appending.
            Assert.True(objAdapter.getWavelet(64101, objWavelet.getWaveletInfo().m_nID, ref objRead, ref lstData));
            Assert.Equal("short", objRead.m_strName);
            Assert.Equal(new[] { 0.5f, -0.5f }, lstData);
        }

        [Fact]
        public void Fault_polygons_are_added_listed_read_replaced_and_deleted()
        {
            GW_DatabaseAdapter objAdapter = OracleTestData.newProject(642);
            // Fault polygons are tied to a survey, so survey 64201 is created first.
            OracleTestData.addSurvey(objAdapter, 642, 64201, "F3D", 1);
            // m_nFaultID -1 asks for a new id, which comes back through nF1.
            gw_fault_polygon_info objInfo = new gw_fault_polygon_info { m_nSurveyID = 64201, m_nFaultID = -1, m_strFaultName = "F1", m_nPointNum = 4, m_strGroupName = "G" };
            int nF1;
            Assert.True(objAdapter.addFaultPolygon(objInfo, MySqlSurveyDataTests.points(100, 100, 200, 100, 200, 200, 100, 200), out nF1));
            // 导入的多边形列表：折线不写入
            string strErr;
            // The list import returns the written entries, with their ids assigned; the polyline
            // L1 is skipped, so lstImport[0] is F2.
            List<FaultPolygonInfo> lstImport = objAdapter.addFaultPolygon(new List<FaultPolygonInfo> {
                new FaultPolygonInfo { SurveyId = 64201, FaultName = "F2", PointNums = 3, GroupName = "H", FaultPolygonType = "polygon",
                    PointData = new List<PointInfo> { new PointInfo { X = 1, Y = 1 }, new PointInfo { X = 5, Y = 1 }, new PointInfo { X = 5, Y = 5 } } },
                new FaultPolygonInfo { SurveyId = 64201, FaultName = "L1", FaultPolygonType = "polyline" } }, out strErr);
            Assert.NotEqual(nF1, lstImport[0].FaultId);

            List<string> lstGroup = new List<string>();
            Assert.True(objAdapter.getFaultPolygonGroupInfo(64201, ref lstGroup));
            Assert.Equal(new[] { "G", "H" }, lstGroup.OrderBy(x => x));
            List<gw_fault_polygon_info> lstInfo = new List<gw_fault_polygon_info>();
            Assert.True(objAdapter.getFaultPolygonInfo(64201, ref lstInfo));
            Assert.Equal(new[] { "F1", "F2" }, lstInfo.Select(x => x.m_strFaultName).OrderBy(x => x));
            // This overload keeps only group G and overwrites lstInfo with the single F1 entry;
            // the model check further down uses lstInfo.Single(), so nothing in between may refill
            // lstInfo.
            Assert.True(objAdapter.getFaultPolygonInfo(64201, "G", ref lstInfo));
            Assert.Equal(nF1, lstInfo.Single().m_nFaultID);
            Assert.True(objAdapter.isExistedFaultPolygon(64201, "H", "F2"));
            Assert.False(objAdapter.isExistedFaultPolygon(64201, "G", "F2"));
            ObservableCollection<FaultPolygonInfo> lstAll = objAdapter.getFaultPolygonData(64201);
            Assert.Equal(3, lstAll.Single(x => x.FaultName == "F2").PointData.Count);
            // 坐标不为正的点不写入，也不留空位
            lstImport = objAdapter.addFaultPolygon(new List<FaultPolygonInfo> { new FaultPolygonInfo { SurveyId = 64201, FaultName = "F3", PointNums = 3, GroupName = "H",
                FaultPolygonType = "polygon", PointData = new List<PointInfo> { new PointInfo { X = 1, Y = 1 }, new PointInfo { X = 0, Y = 5 }, new PointInfo { X = 5, Y = 5 } } } }, out strErr);
            // The point (0, 5) is dropped, so 3 input points become PointNums 2 with X values 1
            // and 5.
            FaultPolygonInfo objF3 = objAdapter.getFaultPolygonData(64201).Single(x => x.FaultName == "F3");
            Assert.Equal(2, objF3.PointNums);
            Assert.Equal(new[] { 1.0, 5.0 }, objF3.PointData.Select(x => x.X));
            // F3 is removed again so that the later listing counts only F1 and F2.
            Assert.True(objAdapter.deleteFaultPolygon(64201, lstImport[0].FaultId));

            // 模型类按列出的信息读点，判断点是否在多边形内
            GW_FaultPolygon objFault = new GW_FaultPolygon();
            // Only the listed info and the survey id are set; the four points of F1 are in
            // FaultData after the fault is added to a group.
            objFault.m_refFaultInfo = lstInfo.Single();
            objFault.SurveyID = 64201;
            GW_FaultPolygonGroup objGroup = new GW_FaultPolygonGroup();
            objGroup.addFault(objFault);
            Assert.Equal(4, objFault.FaultData.Count);
            Assert.True(objFault.contains(150, 150));
            Assert.False(objFault.contains(250, 150));

            // 替换保留编号；以已有编号再加入失败（消息框）返回 false
            objInfo.m_nFaultID = nF1;
            bool bAdded = true;
            int nSame;
            // Adding with an id that already exists fails with a message box; replacing has to go
            // through modifyFaultPolygon.
            Assert.NotEqual("", OracleTestData.closeMessageBoxes(() => bAdded = objAdapter.addFaultPolygon(objInfo, MySqlSurveyDataTests.points(1, 1, 2, 2), out nSame)));
            Assert.False(bAdded);
            // The third point changes to X 150, and the id stays nF1, so the read by nF1 sees 150.
            Assert.True(objAdapter.modifyFaultPolygon(objInfo, MySqlSurveyDataTests.points(100, 100, 200, 100, 150, 200)));
            List<gw_2d_point> lstData = new List<gw_2d_point>();
            Assert.True(objAdapter.getFaultPolygonData(64201, nF1, ref lstData));
            Assert.Equal(150.0, lstData[2].m_fX);
            Assert.True(objAdapter.getFaultPolygonInfo(64201, ref lstInfo));
            // Still two polygons after the replace, so modifying did not create a duplicate row.
            Assert.Equal(2, lstInfo.Count);

            Assert.True(objAdapter.deleteFaultPolygon(64201, nF1));
            Assert.False(objAdapter.isExistedFaultPolygon(64201, "G", "F1"));
            Assert.True(objAdapter.getFaultPolygonInfo(64201, ref lstInfo));
            Assert.Equal("F2", lstInfo.Single().m_strFaultName);
        }

        /// <summary>
        /// Packs doubles as raw bytes, 8 per value; for example, segment(1, 2, 1000, 3, 4, 1500)
        /// gives 48 bytes, read as two X, Y, Z points.
        /// </summary>
        internal static byte[] segment(params double[] arrXYZ)
        {
            byte[] arrBlob = new byte[arrXYZ.Length * 8];
            Buffer.BlockCopy(arrXYZ, 0, arrBlob, 0, arrBlob.Length);
            return arrBlob;
        }

        [Fact]
        public void Fault_planes_and_segments_are_added_read_and_deleted()
        {
            GW_DatabaseAdapter objAdapter = OracleTestData.newProject(643);
            OracleTestData.addSurvey(objAdapter, 643, 64301, "P3D", 1);
            // The two arguments after the blob name the plane: 110 and 120 go to plane 1 "FP1" and
            // 130 to plane 2 "FP2"; the count before the blob is the number of points in it.
            Assert.True(objAdapter.addFaultSegmentBlob(643, 64301, 0, 'I', 110, 2, segment(1, 2, 1000, 3, 4, 1500), 1, "FP1"));
            Assert.True(objAdapter.addFaultSegmentBlob(643, 64301, 0, 'X', 120, 2, segment(5, 6, 1100, 7, 8, 1600), 1, "FP1"));
            Assert.True(objAdapter.addFaultSegmentBlob(643, 64301, 0, 'I', 130, 1, segment(9, 9, 900), 2, "FP2"));

            List<gw_fault_plane_info> lstPlane = new List<gw_fault_plane_info>();
            Assert.True(objAdapter.getFaultPlaneInfo(643, 64301, ref lstPlane));
            Assert.Equal(new[] { "FP1", "FP2" }, lstPlane.Select(x => x.m_strName).OrderBy(x => x));
            gw_fault_plane_info objFP1 = lstPlane.Single(x => x.m_strName == "FP1");
            Assert.Equal(System.Drawing.Color.Red, objFP1.m_objColor);

            List<gw_fault_segment_info> lstSegment = new List<gw_fault_segment_info>();
            Assert.True(objAdapter.getFaultSegmentInfo(643, 64301, ref lstSegment));
            Assert.Equal(3, lstSegment.Count);
            gw_fault_segment_info objFirst = lstSegment.Single(x => x.m_nLineNum == 110);
            Assert.Equal("I", objFirst.m_strLineType);
            Assert.Equal(1500.0, objFirst.m_lstXYZ[1].m_fZ);

            // 模型类只读本断层面的断层段
            GW_FaultPlane objPlane = new GW_FaultPlane();
            objPlane.ProjectID = 643;
            objPlane.SurveyID = 64301;
            objPlane.m_refFaultPlaneInfo = objFP1;
            objPlane.readFaultData();
            Assert.Equal(new[] { 110, 120 }, objPlane.FaultData.Select(x => x.m_nLineNum).OrderBy(x => x));

            string strErr;
            Assert.True(objAdapter.deleteFaultSegment("643", 64301, objFirst.m_nSegmentID, out strErr));
            // Deleting the same segment id a second time returns false.
            Assert.False(objAdapter.deleteFaultSegment("643", 64301, objFirst.m_nSegmentID, out strErr));
            objPlane.readFaultData();
            Assert.Equal(120, objPlane.FaultData.Single().m_nLineNum);

            Assert.True(objAdapter.deleteFaultPlane("643", 64301, objFP1.m_nPlaneID, out strErr));
            Assert.True(objAdapter.getFaultPlaneInfo(643, 64301, ref lstPlane));
            Assert.Equal("FP2", lstPlane.Single().m_strName);
            objPlane.readFaultData();
            Assert.Empty(objPlane.FaultData);

            // 断层段已删完的断层面也能删除；没有的断层面返回 false
            gw_fault_plane_info objFP2 = lstPlane.Single();
            Assert.True(objAdapter.getFaultSegmentInfo(643, 64301, ref lstSegment));
            Assert.True(objAdapter.deleteFaultSegment("643", 64301, lstSegment.Single().m_nSegmentID, out strErr));
            Assert.True(objAdapter.deleteFaultPlane("643", 64301, objFP2.m_nPlaneID, out strErr));
            // With no planes left, the listing returns false instead of true with an empty list.
            Assert.False(objAdapter.getFaultPlaneInfo(643, 64301, ref lstPlane));
            Assert.False(objAdapter.deleteFaultPlane("643", 64301, objFP2.m_nPlaneID, out strErr));
            // Adding a segment under a new plane makes the plane listing succeed again.
            Assert.True(objAdapter.addFaultSegmentBlob(643, 64301, 0, 'I', 140, 1, segment(1, 1, 800), 3, "FP3"));
            Assert.True(objAdapter.getFaultPlaneInfo(643, 64301, ref lstPlane));
        }
    }
}
