/*
 * Covers post-stack seismic volumes on the MySQL backend through GW_DatabaseAdapter: registering a
 * volume file in a survey, listing it by survey, group and ID, grouping, renaming, noting and
 * deleting it, and reading traces, lines, paths and a well-following profile from the file. Each
 * test builds a fresh database, project, survey 221 and a small cube on disk through addVolume.
 * Every sample value encodes its inline, crossline and sample index, so reads are checked against
 * the sample function. The temporary folder is removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GW_Model;
using GW_Util;
using SEWPF.DataManager.Info;
using Xunit;

namespace GW_Model.Tests
{
    // MySQL后端的叠后地震数据体：登记、列表、分组，经适配器读道、线、路径和井旁剖面
    public class MySqlSeismicVolumeTests : IDisposable
    {
        private const int SURVEY = 221;
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, deleted by
        /// Dispose.
        /// </summary>
        private readonly string m_strDir = SeismicFiles.newFolder();

        public void Dispose()
        {
            Directory.Delete(m_strDir, true);
        }

        /// <summary>
        /// Encodes position in each value: inline 102, crossline 306, sample 5 gives 102000 + 306 +
        /// 2.5 = 102308.5, so any misplaced trace or sample shows up as a wrong number.
        /// </summary>
        private static float sample(int il, int xl, int j)
        {
            return il * 1000 + xl + j / 2f;
        }

        // 适配器在新库的项目中建三维工区221：线100-104（步长2，沿+Y），道300-306（步长3，沿+X），间距25 m；
        // 写50个采样的数据体文件，以 getNextDataSetID 的ID登记为 amp
        private GW_DatabaseAdapter addVolume(string strDBName, out int nProjectID, out int nSeismicID)
        {
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject(strDBName, out nProjectID);
            string strErr;
            // Survey arguments match the cube below: inlines 100 to 104 and crosslines 300 to 306,
            // with origin 500000, 4000000.
            Assert.True(objAdapter.addNewSeismicSurvey(nProjectID, SURVEY, "S221", "/survey/S221", 100, 104, 300, 306, 90f, 0f, 25f, 25f, 3, 3, "",
                2, 3, 500000f, 4000000f, "2020", 1, 4326, 0f, 2000f, 0, 0, "127.0.0.1", out strErr), strErr);
            // The cube holds 3 inlines (100, 102, 104) times 3 crosslines (300, 303, 306) times 50
            // samples.
            string strPath = SeismicFiles.writeCube(m_strDir, new[] { 100, 104, 2, 300, 306, 3, 50 }, new double[] { 500000, 4000000, 0, 25, 25, 0 }, sample);
            // Load parameters repeat that geometry with a start time of 100 and an interval of 2,
            // which the profile test reads back.
            GSeisLoadParameter objPara = new GSeisLoadParameter { inlineMin = 100, inlineMax = 104, InlineNumber = 3, crosslineMin = 300, crosslineMax = 306,
                CrosslineNumber = 3, startTime = 100, intReSampleNumber = 50, intReSampleInterval = 2 };
            string strID = objAdapter.getNextDataSetID(SURVEY, out strErr);
            // Of the value range arguments, 105000 is read back as the maximum and 100000 as the
            // minimum.
            Assert.True(objAdapter.addSeisDataSet(SURVEY.ToString(), strID, "amp", "cube.dat", 105000f, 100000f, 0f, 0, objPara, null, "raw", strPath));
            nSeismicID = int.Parse(strID);
            return objAdapter;
        }

        [Fact]
        public void Volume_is_listed_by_survey_group_and_id_renamed_noted_grouped_and_deleted()
        {
            int nProjectID, nID;
            GW_DatabaseAdapter objAdapter = addVolume("gwt22_catalogue", out nProjectID, out nID);
            List<gw_seismic_info> lstInfo = new List<gw_seismic_info>();
            Assert.True(objAdapter.getSeismicInfo(SURVEY, ref lstInfo));
            Assert.Equal(new[] { (nID, "amp") }, lstInfo.Select(x => (x.m_nID, x.m_strName)));
            gw_seismic_info objInfo = new gw_seismic_info();
            Assert.True(objAdapter.getSeismicInfo(SURVEY, nID, ref objInfo));
            // The registered geometry reads back field by field, including start time 100, 50
            // samples and rate 2.
            Assert.Equal(new[] { 100, 104, 2, 300, 306, 3, 100, 50, 2, SURVEY }, new[] { objInfo.m_nMinInLine, objInfo.m_nMaxInLine, objInfo.m_nInLineInc,
                objInfo.m_nMinXLine, objInfo.m_nMaxXLine, objInfo.m_nXLineInc, objInfo.m_nStartTime, objInfo.m_nTraceLength, objInfo.m_nSampleRate, objInfo.m_nSurveyID });
            Assert.Equal((100000f, 105000f, Path.Combine(m_strDir, "cube.dat")), (objInfo.m_fMinValue, objInfo.m_fMaxValue, objInfo.m_strPath));
            List<gw_seismic_project_info> lstProject = new List<gw_seismic_project_info>();
            Assert.True(objAdapter.getSeismicProjectInfo(nProjectID, ref lstProject));
            Assert.Equal(new[] { (SURVEY, nID, "amp") }, lstProject.Select(x => (x.m_nSurveyID, x.m_nID, x.m_strName)));

            // 默认组建工区时就有；新组 G1
            gw_group_info objDefault = new gw_group_info(), objGroup;
            // The default group's ID is needed to add the volume to it.
            Assert.True(objAdapter.getSeismicDefaultGroupInfo(SURVEY, ref objDefault));
            Assert.True(objAdapter.addSeismicGroup(SURVEY, "G1", out objGroup));
            Assert.True(objAdapter.addSeismicIntoGroup(SURVEY, objDefault.m_nGroupID, nID));
            Assert.True(objAdapter.addSeismicIntoGroup(SURVEY, objGroup.m_nGroupID, nID));
            Assert.True(objAdapter.getSeismicInfo(SURVEY, objGroup.m_nGroupID, ref lstInfo));
            Assert.Equal(nID, lstInfo.Single().m_nID);
            Assert.True(objAdapter.getSeismicInfo(SURVEY, "G1", ref lstInfo));
            Assert.Equal(nID, lstInfo.Single().m_nID);
            List<string> lstGroup = new List<string>();
            Assert.True(objAdapter.getSeismicGroupInfo(SURVEY, ref lstGroup));
            // Group names come back in this order without sorting.
            Assert.Equal(new[] { "Default", "G1" }, lstGroup);

            Assert.True(objAdapter.renameSeismic(SURVEY, nID, "amp2"));
            Assert.True(objAdapter.isExistedSeismic(SURVEY, "amp2"));
            Assert.False(objAdapter.isExistedSeismic(SURVEY, "amp"));
            Assert.True(objAdapter.updateSeismicNotes(SURVEY, nID, "filtered"));
            // Notes are checked directly in the dataset table.
            Assert.Equal("filtered", TestDatabase.scalar("select notes from seismicdataset221", "gwt22_catalogue"));

            Assert.True(objAdapter.removeSeismicFromGroup(SURVEY, objGroup.m_nGroupID, nID));
            Assert.False(objAdapter.getSeismicInfo(SURVEY, "G1", ref lstInfo));
            // Clearing the default group empties it while the volume itself remains.
            Assert.True(objAdapter.clearSeismicOfGroup(SURVEY, objDefault.m_nGroupID));
            Assert.False(objAdapter.getSeismicInfo(SURVEY, objDefault.m_nGroupID, ref lstInfo));
            // The volume is put back into G1 so the delete must also remove its group membership
            // rows.
            Assert.True(objAdapter.addSeismicIntoGroup(SURVEY, objGroup.m_nGroupID, nID));
            string strErr;
            Assert.True(objAdapter.deleteSeismicInfo(SURVEY, nID, out strErr));
            Assert.False(objAdapter.getSeismicInfo(SURVEY, ref lstInfo));
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.scalar("select count(*) from seisdata_group_relation221", "gwt22_catalogue")));
        }

        [Fact]
        public void Adapter_reads_a_trace_inline_xline_and_path_of_a_registered_volume()
        {
            int nProjectID, nID;
            GW_DatabaseAdapter objAdapter = addVolume("gwt22_read", out nProjectID, out nID);
            float[] arrTrace = new float[50];
            // Reads one trace by inline 102 and crossline 306.
            Assert.True(objAdapter.readSeismicData(SURVEY, nID, 102, 306, ref arrTrace));
            Assert.Equal(Enumerable.Range(0, 50).Select(j => sample(102, 306, j)), arrTrace);

            float[,] arrInLine = new float[3, 50], arrXLine = new float[3, 50], arrPath = new float[2, 50];
            // Rows follow the requested range: crossline 306 is row 2 of the inline read (300,
            // 303, 306), inline 102 is row 1 of the crossline read (100, 102, 104), and the second
            // path point is row 1.
            Assert.True(objAdapter.readInLineSeismicData(SURVEY, nID, 102, ref arrInLine, 300, 306));
            Assert.True(objAdapter.readXLineSeismicData(SURVEY, nID, 306, ref arrXLine, 100, 104));
            Assert.True(objAdapter.readPathLineSeismicData(SURVEY, nID, new List<Point> { new Point(100, 300), new Point(102, 306) }, ref arrPath));
            for (int j = 0; j < 50; j++)
            {
                Assert.Equal((arrTrace[j], arrTrace[j], arrTrace[j]), (arrInLine[2, j], arrXLine[1, j], arrPath[1, j]));
                // Row 0 of each holds the first position: crossline 300 on inline 102, inline 100
                // on crossline 306, and the first path point.
                Assert.Equal((sample(102, 300, j), sample(100, 306, j), sample(100, 300, j)), (arrInLine[0, j], arrXLine[0, j], arrPath[0, j]));
            }
        }

        [Fact]
        public void Profile_near_a_deviated_well_follows_the_well_through_the_volume()
        {
            int nProjectID, nID;
            GW_DatabaseAdapter objAdapter = addVolume("gwt22_well", out nProjectID, out nID);
            // The path below must attach to a well in the project.
            int nWellID = MySqlAdapterTests.newWell(objAdapter, nProjectID).m_refWellHeader.Header.m_nID;
            // 井斜从线102道303的CDP到线104道306的CDP（x, y, 垂深, 测深）
            float[] arrPoint = { 500025, 4000025, 0, 0, 500050, 4000050, 1000, 1001 };
            // Each path point is four floats, so two points take 32 bytes.
            byte[] arrBlob = new byte[arrPoint.Length * 4];
            // With 25 m spacing from origin 500000, 4000000, x 500025 is crossline 303 and y
            // 4000025 is inline 102.
            Buffer.BlockCopy(arrPoint, 0, arrBlob, 0, arrBlob.Length);
            string strErr;
            Assert.True(objAdapter.importWellPathData(nProjectID, new WellPathObjInfo.WellPathLoadInfoTwo { WellId = nWellID, Depth_From = 0, Depth_To = 1001,
                Point_Num = 2, Data_Blob = arrBlob }, out strErr));

            GW_ExactSeismicProfileNearWell_EventArgs objPara = new GW_ExactSeismicProfileNearWell_EventArgs { m_nSurveyID = SURVEY, m_nSeismicID = nID, m_nRadius = 2 };
            GW_Seismic objSeismic = new GW_Seismic();
            Assert.True(GW_ExactTraceNearWell.exactSeismicProfileNearWell(nWellID, objPara, ref objSeismic));

            // 井斜方向向上延一道（线100道300），向下到出工区为止
            Assert.Equal(new[] { (100, 300), (102, 303), (104, 306) }, objSeismic.SeismicData.Select(x => (x.m_refTraceHeader.m_nInLine, x.m_refTraceHeader.m_nXLine)));
            Assert.Equal(Enumerable.Range(0, 50).Select(j => sample(102, 303, j)), objSeismic.SeismicData[1].m_arrTraceData);
            // Start time and sample rate come from the load parameters given at registration.
            Assert.Equal((100, 2), (objSeismic.getSeismicStartTime(), objSeismic.getSeismicSampleRate()));

            // 井斜从CDP(100,300)到(104,303)：每步半个道增量，取最近的CDP，而不是不存在的道号302
            Buffer.BlockCopy(new float[] { 500000, 4000000, 0, 0, 500025, 4000050, 1000, 1001 }, 0, arrBlob, 0, arrBlob.Length);
            WellPathObjInfo.WellPathLoadInfoTwo objPath = new WellPathObjInfo.WellPathLoadInfoTwo { WellId = nWellID, Depth_From = 0, Depth_To = 1001,
                Point_Num = 2, Data_Blob = arrBlob };
            // The old path is deleted before the new one is imported; the blob array is reused
            // because both paths have two points.
            Assert.True(objAdapter.deleteWellPathData(nProjectID, objPath, out strErr) && objAdapter.importWellPathData(nProjectID, objPath, out strErr));
            Assert.True(GW_ExactTraceNearWell.exactSeismicProfileNearWell(nWellID, objPara, ref objSeismic));
            Assert.Equal(new[] { (100, 300), (102, 303), (104, 303) }, objSeismic.SeismicData.Select(x => (x.m_refTraceHeader.m_nInLine, x.m_refTraceHeader.m_nXLine)));
        }

        [Fact]
        public void An_unknown_volume_id_or_group_name_is_refused()
        {
            int nProjectID, nID;
            GW_DatabaseAdapter objAdapter = addVolume("gwt22_unknown", out nProjectID, out nID);
            gw_seismic_info objInfo = new gw_seismic_info();
            Assert.False(objAdapter.getSeismicInfo(SURVEY, nID + 1, ref objInfo));
            float[] arrTrace = new float[50];
            Assert.False(objAdapter.readSeismicData(SURVEY, nID + 1, 102, 306, ref arrTrace));
            Assert.False(objAdapter.renameSeismic(SURVEY, nID + 1, "x"));
            Assert.False(objAdapter.updateSeismicNotes(SURVEY, nID + 1, "x"));
            string strErr;
            Assert.False(objAdapter.deleteSeismicInfo(SURVEY, nID + 1, out strErr));
            Assert.NotEmpty(strErr);
            List<gw_seismic_info> lstInfo = new List<gw_seismic_info>();
            Assert.False(objAdapter.getSeismicInfo(SURVEY, "none", ref lstInfo));
            Assert.True(objAdapter.getSeismicInfo(SURVEY, nID, ref objInfo));
        }
    }
}
