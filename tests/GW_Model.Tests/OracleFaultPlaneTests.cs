/*
 * Tests fault-plane access through GW_DatabaseAdapter on the Oracle backend. twoPlanes builds a
 * project with one survey and stores two fault segments whose last argument names their plane, FP1
 * and FP2. The first test lists planes by survey, reads a plane's segments by ID and by plane
 * object, then edits colour, line weight and name and rereads them. Survey IDs extend the project
 * number (651 gives 65101), so each test works on its own tables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // Oracle后端经适配器：按已打开项目取断层面、解释组、按断层面号取断层段、改颜色线宽、重命名、查重名
    public class OracleFaultPlaneTests
    {
        private static GW_DatabaseAdapter twoPlanes(int nProjectID, int nSurveyID)
        {
            GW_DatabaseAdapter objAdapter = OracleTestData.newProject(nProjectID);
            OracleTestData.addSurvey(objAdapter, nProjectID, nSurveyID, "P3D", 1);
            Assert.True(objAdapter.addFaultSegmentBlob(nProjectID, nSurveyID, 0, 'I', 110, 1, OracleSurveyDataTests.segment(1, 2, 1000), 1, "FP1"));
            Assert.True(objAdapter.addFaultSegmentBlob(nProjectID, nSurveyID, 0, 'X', 120, 1, OracleSurveyDataTests.segment(5, 6, 1100), 1, "FP2"));
            return objAdapter;
        }

        [Fact]
        public void Fault_planes_of_the_open_project_are_listed_coloured_renamed_and_their_segments_read_by_id()
        {
            GW_DatabaseAdapter objAdapter = twoPlanes(651, 65101);
            // The group table is suffixed with the survey ID, so group 7 belongs to survey 65101
            // only.
            OracleTestData.exec("INSERT INTO SEISMICINTPGROUP65101 (GROUPID, GROUPNAME, WELL_DATA_SOURCE) VALUES (7, 'Intp A', 'src1')");

            List<gw_fault_plane_info> lstPlane = new List<gw_fault_plane_info>();
            Assert.True(objAdapter.getFaultPlaneInfo(65101, ref lstPlane));
            Assert.Equal(new[] { "FP1", "FP2" }, lstPlane.Select(x => x.m_strName).OrderBy(x => x));
            gw_fault_plane_info objFP1 = lstPlane.Single(x => x.m_strName == "FP1");

            List<gw_fault_segment_info> lstById = new List<gw_fault_segment_info>();
            List<gw_fault_segment_info> lstByInfo = new List<gw_fault_segment_info>();
            Assert.True(objAdapter.getFaultSegmentInfo(651, 65101, objFP1.m_nPlaneID, ref lstById));
            Assert.True(objAdapter.getFaultSegmentInfo(651, 65101, objFP1, ref lstByInfo));
            Assert.Equal(110, lstById.Single().m_nLineNum);
            Assert.Equal(lstByInfo.Select(x => x.m_nSegmentID), lstById.Select(x => x.m_nSegmentID));

            // The colour is compared below through ToArgb, because Color equality also compares
            // whether a colour is named.
            Assert.True(objAdapter.updateFaultPlaneInfo(651, 65101, objFP1.m_nPlaneID, Color.FromArgb(255, 10, 20, 30), 3));
            Assert.True(objAdapter.renameFaultPlane(65101, objFP1.m_nPlaneID, "FP1b"));
            Assert.True(objAdapter.isExistedFaultPlane(65101, "FP1b"));
            Assert.False(objAdapter.isExistedFaultPlane(65101, "FP1"));
            // The project-and-survey overload rereads after the edits; the plane is found by ID
            // because its name has changed.
            Assert.True(objAdapter.getFaultPlaneInfo(651, 65101, ref lstPlane));
            objFP1 = lstPlane.Single(x => x.m_nPlaneID == objFP1.m_nPlaneID);
            Assert.Equal("FP1b", objFP1.m_strName);
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), objFP1.m_objColor.ToArgb());
            Assert.Equal(3, objFP1.m_nLineWeight);

            List<gw_pickset_group_info> lstGroup = new List<gw_pickset_group_info>();
            Assert.True(objAdapter.getFaultPlaneGroupInfo(65101, ref lstGroup));
            Assert.Equal("Intp A", lstGroup.Single(x => x.m_nGroupID == 7).m_strGroupName);
        }

        [Fact]
        public void An_unknown_fault_plane_id_gives_false()
        {
            GW_DatabaseAdapter objAdapter = twoPlanes(652, 65201);
            List<gw_fault_segment_info> lstSegment = new List<gw_fault_segment_info>();
            // 9999999 matches no plane, so reading, updating and renaming each report false.
            Assert.False(objAdapter.getFaultSegmentInfo(652, 65201, 9999999, ref lstSegment));
            Assert.False(objAdapter.updateFaultPlaneInfo(652, 65201, 9999999, Color.Blue, 2));
            Assert.False(objAdapter.renameFaultPlane(65201, 9999999, "FPX"));
        }
    }
}
