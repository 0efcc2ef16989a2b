/*
 * Tests reading and maintaining SPS and SEG-Y records through GW_DatabaseAdapter on the Oracle
 * backend. newSurveyWithSps creates a survey and fills its per-survey SPS_S, SPS_R and SPS_X
 * tables with SQL, split across field groups 0 and 1. The tests read those rows as column-keyed
 * dictionaries, as typed shot, receiver and X records and as SEG-Y bookkeeping. They also call the
 * maintenance routines that renumber traces, store load parameters, set group sources and empty
 * tables. A survey ID with no tables, such as 62199, checks that failures return null or empty
 * with strErr set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GW_Model;
using SEWPF.DataManager.Info;
using Xunit;

namespace GW_Model.Tests
{
    // Oracle后端经适配器：SPS/SEG-Y 记录（外部装载程序写入工区的 SPS 表）与维护工具
    public class OracleSpsTests
    {
        // 项目 nProjectID 的工区 nSurveyID，各 SPS 表两条记录，野外文件索引 0 和 1
        private static GW_DatabaseAdapter newSurveyWithSps(int nProjectID, int nSurveyID)
        {
            GW_DatabaseAdapter objAdapter = OracleTestData.newProject(nProjectID);
            OracleTestData.addSurvey(objAdapter, nProjectID, nSurveyID, "SPS" + nSurveyID, 2);
            foreach (string strTable in new[] { "SPS_S", "SPS_R" })
            {
                // The format appends the survey ID to each prefix, so SPS_S62101 and SPS_R62101
                // get the same two points, one per field group.
                OracleTestData.exec("INSERT INTO {0}{1} (ID, LINENAME, POINTNUMBER, POINTCODE, MAPGRIDEASTING, MAPGRIDNORTHING, SURFACEELEVATION, FIELD_GROUP_INDEX)"
                    + " VALUES (1, 'L1', '101', 'S1', 500000.5, 4000000.25, 12.5, 0), (2, 'L2', '102', 'S1', 500100, 4000100, 13, 1)", strTable, nSurveyID);
            }
            // Field group 0 holds X records with G_FIELDRECORDNUMBER 7 and 5, group 1 a single
            // record with 9; these set the per-group minimums checked later.
            OracleTestData.exec("INSERT INTO SPS_X{0} (ID, FIELDTAPENUMBER, FIELDRECORDNUMBER, INSTRUMENTCODE, LINENAME, POINTNUMBER, FROMCHANNEL, TOCHANNEL,"
                + " LINENAME_R, FROMRECEIVER, TORECEIVER, G_FIELDRECORDNUMBER, FIELD_GROUP_INDEX)"
                + " VALUES (1, 'T1', 11, 'A', 'L1', '101', 1, 96, 'R1', '1', '96', 7, 0), (2, 'T1', 12, 'A', 'L1', '102', 1, 96, 'R1', '1', '96', 5, 0),"
                + " (3, 'T2', 21, 'A', 'L2', '201', 1, 96, 'R2', '1', '96', 9, 1)", nSurveyID);
            return objAdapter;
        }

        [Fact]
        public void Page_through_S_R_and_X_records_and_read_shot_and_receiver_positions()
        {
            GW_DatabaseAdapter objAdapter = newSurveyWithSps(621, 62101);
            string strErr;

            // -1 requests every record; rows are dynamic and keyed by names such as 线名 and
            // MapGridEasting, with the easting read back as a float.
            dynamic objS = objAdapter.getSPS_S_Info(62101, -1, out strErr).First();
            Assert.Equal("L1", objS["线名"]);
            Assert.Equal(500000.5f, objS["MapGridEasting"]);
            Assert.Equal(2, objAdapter.getSPS_R_Info(62101, -1, out strErr).Count);
            // An index of 1 filters by field group, leaving only the L2 point 102.
            dynamic objR = objAdapter.getSPS_R_Info(62101, 1, out strErr).Single();
            Assert.Equal("102", objR["PointNumber"]);
            dynamic objX = objAdapter.getSPS_X_Info(62101, 1, out strErr).Single();
            // INSTRUMENTCODE reads back as a char, and group 1's only X row is record 21.
            Assert.Equal('A', objX["INSTRUMENTCODE"]);
            Assert.Equal(21, objX["FIELDRECORDNUMBER"]);
            Assert.Equal(3, objAdapter.getSPS_X_Info(62101, -1, out strErr).Count);
            // A survey without tables gives null with strErr filled, not an exception.
            Assert.Null(objAdapter.getSPS_X_Info(62199, -1, out strErr));
            Assert.NotEqual("", strErr);

            List<SPSDataInfo> lstShot = objAdapter.getSPSShotInfo(62101, out strErr);
            Assert.Equal(4000000.25, lstShot[0].Y);
            // Receivers are grouped into one list per line name; L2 has surface elevation 13.
            Dictionary<string, List<SPSDataInfo>> dicReceiver = objAdapter.getSPSReceiverInfo(62101, out strErr);
            Assert.Equal(new[] { "L1", "L2" }, dicReceiver.Keys.OrderBy(x => x));
            Assert.Equal(13.0, dicReceiver["L2"].Single().SurfaceEvation);

            // 每个野外文件组的最小炮号
            List<SPSXInfo> lstX = objAdapter.getSPSXInfos(62101, out strErr);
            // Group 0 has records 7 and 5, so both of its rows report 5; group 1 has only 9.
            Assert.All(lstX.Where(x => x.FieldGroup == 0), x => Assert.Equal(5, x.FieldGroupMinShotId));
            Assert.Equal(9, lstX.Single(x => x.FieldGroup == 1).FieldGroupMinShotId);
            // Unlike getSPS_X_Info, a missing survey gives an empty list here, again with strErr
            // set.
            Assert.Empty(objAdapter.getSPSXInfos(62199, out strErr));
            Assert.NotEqual("", strErr);

            Assert.Contains(objAdapter.getSeismicInfo(), x => x.Id == 62101 && x.ProjId == 621);
        }

        [Fact]
        public void Read_and_update_segy_records_and_renumber_traces()
        {
            GW_DatabaseAdapter objAdapter = newSurveyWithSps(622, 62201);
            string strErr;
            OracleTestData.exec("INSERT INTO SPS_SEGY62201 (SHOTID, TRACECOUNT, SEGYTRACE_IN_FILE, TRACEHASINFOCOUNT, SEGYFILEIDX) VALUES (1, 96, 0, 0, 0), (2, 96, 96, 90, 1);"
                + " INSERT INTO SPS_TRACE62201 (LINE, CDP) VALUES (1001, 10), (1003, 14), (1005, 18)");

            List<SPSSegyInfo> lstSegy = objAdapter.getSegYInfos(62201, out strErr).OrderBy(x => x.ShotId).ToList();
            // A stored offset of 0 reads back as -1.
            Assert.Equal(-1, lstSegy[0].SegYTraceInFile);
            Assert.Equal(90, lstSegy[1].TraceHasInfoCount);
            Assert.Empty(objAdapter.getSegYInfos(62299, out strErr));
            Assert.NotEqual("", strErr);

            lstSegy[0].SegYTraceInFile = 192;
            lstSegy[0].TraceHasInfoCount = 96;
            lstSegy[0].SegYFileIdx = 2;
            // Only the first record is passed, so shot 2 keeps its stored values.
            objAdapter.updateSegyDataExecute(lstSegy.Take(1).ToList(), 62201);
            SPSSegyInfo objSegy = objAdapter.getSegYInfos(62201, out strErr).Single(x => x.ShotId == 1);
            Assert.Equal(new[] { 192, 96, 2 }, new[] { objSegy.SegYTraceInFile, objSegy.TraceHasInfoCount, objSegy.SegYFileIdx });

            // 线号、CDP号改为从1起的序号
            objAdapter.upDataTraceAndLine(62201, out strErr);
            Assert.Equal("", strErr);
            Assert.Equal("1:1,2:2,3:3", OracleTestData.scalar("SELECT GROUP_CONCAT(LINE, ':', CDP ORDER BY LINE) FROM SPS_TRACE62201"));

            OracleTestData.exec("INSERT INTO SPS_FILEINFO62201 (FILENAME, DATA_NUM, CONTENT) VALUES ('line1.s', 5, 'H,1,2'), ('line1.r', 3, 'R,1'), ('other.x', 1, 'X')");
            // "line1" selects line1.s and line1.r but not other.x; contents come back as bytes
            // keyed by full file name.
            Dictionary<string, byte[]> dicFile = objAdapter.getSPS_FileContent_Info("62201", new List<string> { "line1" }, out strErr);
            Assert.Equal(new[] { "line1.r", "line1.s" }, dicFile.Keys.OrderBy(x => x));
            Assert.Equal("H,1,2", Encoding.ASCII.GetString(dicFile["line1.s"]));

            // Deleting before inserting leaves exactly one row with this SE_ID for the update.
            OracleTestData.exec("DELETE FROM SOCKETEXPLORER_SEGY WHERE SE_ID = '62201'; INSERT INTO SOCKETEXPLORER_SEGY (SE_ID) VALUES ('62201')");
            // The file size 5000000000 is beyond int range; the check below shows it is stored
            // without loss, and the boundary box goes in as bytes.
            GSeisLoadParameter objLoad = new GSeisLoadParameter { intFileSize = 5000000000L, intReSampleInterval = 2, intReSampleNumber = 1501, traceNumber = 96,
                endTime = 3000.5f, demision = 2, boundarybox = new byte[] { 1, 2, 3 }, tracedata_in_db = 1, ori_x = 500000.25 };
            Assert.True(objAdapter.updateSegyInfo("62201", objLoad, out strErr), strErr);
            // CONCAT_WS joins the stored size, sample count, end time and origin X, each of which
            // must equal the parameter.
            Assert.Equal("5000000000|1501|3000.5|500000.25", OracleTestData.scalar("SELECT CONCAT_WS('|', SE_SIZE, SAMPLENUM, ENDTIME, ORI_X) FROM SOCKETEXPLORER_SEGY WHERE SE_ID = '62201'"));
            Assert.Equal(new byte[] { 1, 2, 3 }, OracleTestData.scalar("SELECT BOUNDARYBOX FROM SOCKETEXPLORER_SEGY WHERE SE_ID = '62201'"));
        }

        [Fact]
        public void Set_an_interpretation_group_source_and_empty_a_table()
        {
            GW_DatabaseAdapter objAdapter = newSurveyWithSps(623, 62301);
            OracleTestData.exec("INSERT INTO SEISMICINTPGROUP62301 (GROUPID, GROUPNAME) VALUES (1, 'g1'), (2, 'g2')");

            // Only group "2" gets the source; group 1 keeps NULL, which GROUP_CONCAT skips, so one
            // pair is expected.
            objAdapter.updateSeismicIntpGroup("62301", "well source", "2");
            Assert.Equal("2:well source", OracleTestData.scalar("SELECT GROUP_CONCAT(GROUPID, ':', WELL_DATA_SOURCE) FROM SEISMICINTPGROUP62301"));

            string strErr;
            // A name with surrounding spaces is accepted, and the table ends with zero rows.
            Assert.True(objAdapter.cleanTableData(" SPS_S62301 ", out strErr));
            Assert.Equal(0L, Convert.ToInt64(OracleTestData.scalar("SELECT COUNT(*) FROM SPS_S62301")));
            // A table that does not exist gives false with the server's message in strErr.
            Assert.False(objAdapter.cleanTableData("SPS_S62399", out strErr));
            Assert.NotEqual("", strErr);
        }
    }
}
