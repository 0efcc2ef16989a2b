/*
 * Checks the MySQL backend's SPS and SEG-Y field-data readers and writers against survey 41. Every
 * test first calls openSps, which creates the project and survey through
 * MySqlSurveyDataTests.openSurvey and then seeds the survey's tables with two field groups of
 * shot, receiver and relation rows, plus SEG-Y, trace and file-content rows. The tests call
 * GW_Database methods and check the returned objects, or read columns back directly through
 * TestDatabase.scalar. Survey 99 stands for a survey with no tables, and the survey 42 row is the
 * foreign row that must be filtered out. The bad-row test changes the schema so that reads meet
 * NULLs, and after each failing read it checks that the connection is still usable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Model;
using SEWPF.DataManager.Info;
using Xunit;

namespace GW_Model.Tests
{
    // MySQL后端：SPS/SEG-Y 野外数据（文件登记、S/R/X 记录、SEG-Y 信息、道和线号重排、文件内容）
    public class MySqlSpsTests
    {
        /// <summary>
        /// Database name used by openSps and by every direct SQL check in this class, so that
        /// seeded rows and asserted rows come from the same schema.
        /// </summary>
        private const string DB = "gwt5_sps";

        // SPS 各表由库外的加载程序写入：两个文件组（FIELD_GROUP_INDEX 1、2）
        private static GW_Database openSps(out int nProjectID)
        {
            // The survey must exist before seeding. The inserts below write to tables whose names
            // end in the survey ID 41.
            GW_Database objDB = MySqlSurveyDataTests.openSurvey(DB, 41, out nProjectID);
            // Seed layout. sps_x_filenames holds a survey 42 row that the survey 41 reads must
            // skip. Group 1 has X rows with g_fieldrecordnumber 11, 11 and 12, and group 2 has one
            // row with 20. SEG-Y shot 1 stores 0 for its in-file and has-info counts. Trace lines
            // are 1001, 1003, 1005, 1003 and CDPs are 2000, 2004, 2008, 2000. Two file-content
            // rows start with line1 and one starts with line2.
            TestDatabase.exec(
                "insert into sps_x_filenames (surveyid, filenaem, fileindex) values (41, 'line1.x', 1), (41, 'line2.x', 2), (42, 'other.x', 1);" +
                "insert into sps_s41 (id, linename, pointnumber, pointcode, mapgrideasting, mapgridnorthing, surfaceelevation, field_group_index) values " +
                "(1, 'S1', '101', 'E1', 500100.25, 4000200.5, 12.5, 1), (2, 'S1', '102', 'E1', 500150.25, 4000200.5, 13, 1), (3, 'S2', '201', 'E1', 500100, 4000300, 14, 2);" +
                "insert into sps_r41 (id, linename, pointnumber, mapgrideasting, mapgridnorthing, surfaceelevation, field_group_index) values " +
                "(1, 'R1', '1001', 500000, 4000000, 10, 1), (2, 'R1', '1002', 500025, 4000000, 11, 1), (3, 'R2', '2001', 500000, 4000100, 12, 2);" +
                "insert into sps_x41 (id, fieldtapenumber, fieldrecordnumber, instrumentcode, linename, pointnumber, fromchannel, tochannel, linename_r, fromreceiver, toreceiver, g_fieldrecordnumber, field_group_index) values " +
                "(1, 'T1', 1, 'A', 'S1', '101', 1, 96, 'R1', '1001', '1096', 11, 1), (2, 'T1', 1, 'A', 'S1', '101', 97, 192, 'R2', '2001', '2096', 11, 1)," +
                "(3, 'T1', 2, 'A', 'S1', '102', 1, 96, 'R1', '1001', '1096', 12, 1), (4, 'T2', 1, 'B', 'S2', '201', 1, 96, 'R2', '2001', '2096', 20, 2);" +
                "insert into sps_segy41 (shotid, tracecount, segytrace_in_file, tracehasinfocount, segyfileidx) values (1, 192, 0, 0, 0), (2, 96, 192, 96, 1);" +
                "insert into sps_trace41 (line, cdp) values (1001, 2000), (1003, 2004), (1005, 2008), (1003, 2000);" +
                "insert into sps_fileinfo41 (filename, data_num, content) values ('line1.s', 3, 'S1 101'), ('line1.r', 3, 'R1 1001'), ('line2.s', 1, 'S2 201')", DB);
            return objDB;
        }

        [Fact]
        public void Sps_file_registry_and_segy_file_schema()
        {
            int nProjectID;
            GW_Database objDB = openSps(out nProjectID);
            string strErr;

            // This reader takes the survey ID as a string, whereas the other readers take an int.
            List<SPSFileInfo> lstFile = objDB.getSPS_File_Info("41", out strErr).ToList();
            // Only the two survey 41 names come back; 'other.x' belongs to survey 42.
            Assert.Equal(new[] { "line1.x", "line2.x" }, lstFile.Select(x => x.FileName).OrderBy(x => x));
            Assert.Equal(2, lstFile.Single(x => x.FileName == "line2.x").fileGrougIndex);
            // Every registered file comes back with Checked set.
            Assert.True(lstFile.All(x => x.Checked));
            List<SPSFileNameInfos> lstName = objDB.getSPSFileNameInfo(41, out strErr);
            Assert.Equal(2, lstName.Count);
            Assert.True(lstName.All(x => x.SueveyId == "41"));
            // The ID returned here is the file's fileindex. An unknown name yields 0 instead of an
            // error.
            Assert.Equal(2, objDB.getSPSIdByName("line2.x", out strErr));
            Assert.Equal(0, objDB.getSPSIdByName("none.x", out strErr));

            // A FileSize of 5000000000 is larger than Int32.MaxValue (2147483647). The direct SQL
            // check further down proves the value is stored as a 64-bit value without truncation.
            List<FileDataSchameInfo> lstSchema = new List<FileDataSchameInfo>
            {
                new FileDataSchameInfo { FileGroupNumber = 1, DataType = "SEGY", FilePath = "/field/a", FileName = "a.sgy", TotalShowNumber = 120, FileSize = 5000000000L },
                new FileDataSchameInfo { FileGroupNumber = 2, DataType = "SEGY", FilePath = "/field/b", FileName = "b.sgy", TotalShowNumber = 80, FileSize = 1000 }
            };
            Assert.True(objDB.innsertSegyFile(41, lstSchema, out strErr));
            List<FileDataSchameInfo> lstRead = objDB.getSegyFileInfo(41, out strErr);
            Assert.Equal(new[] { "a.sgy", "b.sgy" }, lstRead.Select(x => x.FileName).OrderBy(x => x));
            Assert.Equal("/field/b", lstRead.Single(x => x.FileGroupNumber == 2).FilePath);
            Assert.Equal(120, lstRead.Single(x => x.FileGroupNumber == 1).TotalShowNumber);
            Assert.Equal(5000000000L, Convert.ToInt64(TestDatabase.scalar("select filesize from sps_fielddataschema41 where filename = 'a.sgy'", DB)));
            // Deleting clears every SEG-Y schema row of the survey, so the read that follows is
            // empty.
            Assert.True(objDB.deleteSegyInfo(41, out strErr));
            Assert.Empty(objDB.getSegyFileInfo(41, out strErr));
            // Survey 99 has no tables, so both the write and the delete return false and set
            // strErr.
            Assert.False(objDB.innsertSegyFile(99, lstSchema, out strErr));
            Assert.NotEqual("", strErr);
            Assert.False(objDB.deleteSegyInfo(99, out strErr));
            Assert.NotEqual("", strErr);
        }

        [Fact]
        public void Sps_shot_receiver_and_relation_records()
        {
            int nProjectID;
            GW_Database objDB = openSps(out nProjectID);
            string strErr;

            // 炮点 S：文件组号大于0时按组过滤
            var lstS = objDB.getSPS_S_Info(41, 0, out strErr);
            Assert.Equal(3, lstS.Count);
            dynamic objS = objDB.getSPS_S_Info(41, 2, out strErr).Single();
            Assert.Equal(3, (int)objS["编号"]);
            Assert.Equal("S2", (string)objS["线名"]);
            // The easting is stored as a double and read back through the dynamic row as a float.
            Assert.Equal(500100f, (float)objS["MapGridEasting"]);
            // 检波点 R、关系 X：文件组号小于0时取全部
            Assert.Equal(3, objDB.getSPS_R_Info(41, -1, out strErr).Count);
            // Group 1 contains R1 1001 and 1002, and the test expects 1002 to be the last row
            // returned.
            dynamic objR = objDB.getSPS_R_Info(41, 1, out strErr).Last();
            Assert.Equal("1002", (string)objR["PointNumber"]);
            Assert.Equal(4, objDB.getSPS_X_Info(41, -1, out strErr).Count);
            dynamic objX = objDB.getSPS_X_Info(41, 2, out strErr).Single();
            // The one-character instrument code is read back as a char.
            Assert.Equal('B', (char)objX["INSTRUMENTCODE"]);
            Assert.Equal("2096", (string)objX["TORECEIVER"]);
            // For a survey with no table, the X reader returns null instead of an empty list.
            Assert.Null(objDB.getSPS_X_Info(99, -1, out strErr));
            Assert.NotEqual("", strErr);

            // Shot coordinates keep full double precision; 500100.25 and 4000200.5 survive the
            // round trip.
            List<SPSDataInfo> lstShot = objDB.getSPSShotInfo(41, out strErr);
            Assert.Equal(500100.25, lstShot[0].X);
            Assert.Equal(4000200.5, lstShot[0].Y);
            // Receivers are grouped by line name. R1 holds points 1001 and 1002, and the second
            // one has easting 500025.
            Dictionary<string, List<SPSDataInfo>> dicReceiver = objDB.getSPSReceiverInfo(41, out strErr);
            Assert.Equal(new[] { "R1", "R2" }, dicReceiver.Keys.OrderBy(x => x));
            Assert.Equal(500025.0, dicReceiver["R1"][1].X);

            // Group 1's field record numbers are 1, 1 and 2, which gives a minimum of 1 and a
            // maximum of 2.
            List<SPSShotInfo> lstMin = objDB.getMinShot(41, out strErr);
            SPSShotInfo objGroup1 = lstMin.Single(x => x.FieldGroupIndex == 1);
            Assert.Equal(1, objGroup1.MinValue);
            Assert.Equal(2, objGroup1.MaxValue);
            // The four X rows give three entries, because rows 1 and 2 share tape T1, record 1 and
            // shot S1 101. FieldGroupMinShotId is the group's smallest g_fieldrecordnumber: 11 for
            // group 1 (11, 11, 12) and 20 for group 2.
            List<SPSXInfo> lstX = objDB.getSPSXInfos(41, out strErr);
            Assert.Equal(3, lstX.Count);
            Assert.True(lstX.Where(x => x.FieldGroup == 1).All(x => x.FieldGroupMinShotId == 11));
            Assert.Equal(20, lstX.Single(x => x.FieldGroup == 2).FieldGroupMinShotId);

            // The survey catalogue lists survey 41 under the project that openSurvey created.
            Assert.Contains(objDB.getSeismicInfo(), x => x.Id == 41 && x.ProjId == nProjectID);
        }

        // 坏行（空值、空的仪器代码）使读取失败并报错，连接上不留打开的读取器，其后的查询照常
        [Fact]
        public void Sps_readers_fail_on_a_bad_row_and_leave_the_connection_usable()
        {
            int nProjectID;
            GW_Database objDB = openSps(out nProjectID);
            string strErr = "";
            // The columns are made nullable so that each table can receive one bad row: NULL
            // coordinates or group index, an empty instrument code, a NULL trace count, a NULL
            // line on trace row 4, and a file row with no content.
            TestDatabase.exec("alter table sps_s41 modify mapgrideasting double null, modify field_group_index int null;" +
                "alter table sps_r41 modify mapgrideasting double null; alter table sps_x41 modify g_fieldrecordnumber int null;" +
                "alter table sps_segy41 modify tracecount int null; update sps_trace41 set line = NULL where id = 4;" +
                "insert into sps_s41 (linename, pointnumber, mapgrideasting, field_group_index) values ('S3', '301', NULL, NULL);" +
                "insert into sps_r41 (linename, pointnumber, mapgrideasting) values ('R3', '3001', NULL);" +
                "insert into sps_x41 (instrumentcode, linename, pointnumber, linename_r, fromreceiver, toreceiver, g_fieldrecordnumber) values ('', 'S3', '301', 'R3', '3001', '3096', NULL);" +
                "insert into sps_segy41 (shotid, tracecount) values (3, NULL); insert into sps_fileinfo41 (filename) values ('line3.s')", DB);
            // The first six readers signal failure by returning null. The next three still return
            // a list but set strErr, and the trace renumbering reports its failure only through
            // strErr.
            Func<bool>[] arrRead =
            {
                () => objDB.getSPSShotInfo(41, out strErr) == null,
                () => objDB.getSPSReceiverInfo(41, out strErr) == null,
                () => objDB.getSPS_S_Info(41, 0, out strErr) == null,
                () => objDB.getSPS_R_Info(41, -1, out strErr) == null,
                () => objDB.getSPS_X_Info(41, -1, out strErr) == null,
                () => objDB.getSPS_FileContent_Info("41", new List<string> { "line3" }, out strErr) == null,
                () => objDB.getMinShot(41, out strErr) != null && strErr != "",
                () => objDB.getSegYInfos(41, out strErr) != null && strErr != "",
                () => objDB.getSPSXInfos(41, out strErr) != null && strErr != "",
                () => { objDB.upDataTraceAndLine(41, out strErr); return strErr != ""; }
            };
            // After each failing read, an unrelated query runs on the same GW_Database. A reader
            // left open on the shared connection would make that query fail.
            for (int i = 0; i < arrRead.Length; i++)
            {
                // The message "read i" identifies which delegate in the array failed.
                Assert.True(arrRead[i](), "read " + i);
                Assert.Equal(2, objDB.getSPSIdByName("line2.x", out strErr));
            }
        }

        [Fact]
        public void Segy_infos_updates_renumbering_contents_and_ids()
        {
            int nProjectID;
            GW_Database objDB = openSps(out nProjectID);
            string strErr;

            // 0 表示未知，读出为 -1
            List<SPSSegyInfo> lstSegy = objDB.getSegYInfos(41, out strErr);
            // The stored 0 for the in-file and has-info counts reads back as -1, and SeismicId is
            // filled from the survey argument.
            SPSSegyInfo objShot1 = lstSegy.Single(x => x.ShotId == 1);
            Assert.Equal(-1, objShot1.SegYTraceInFile);
            Assert.Equal(-1, objShot1.TraceHasInfoCount);
            Assert.Equal(41, objShot1.SeismicId);
            objShot1.SegYTraceInFile = 0;
            objShot1.TraceHasInfoCount = 192;
            objShot1.SegYFileIdx = 3;
            // The update returns nothing, so its effect is checked by reading the row again. Shot
            // 2 must keep its 96.
            objDB.updateSegyDataExecute(new List<SPSSegyInfo> { objShot1 }, 41);
            objShot1 = objDB.getSegYInfos(41, out strErr).Single(x => x.ShotId == 1);
            Assert.Equal(192, objShot1.TraceHasInfoCount);
            Assert.Equal(3, objShot1.SegYFileIdx);
            Assert.Equal(96, objDB.getSegYInfos(41, out strErr).Single(x => x.ShotId == 2).TraceHasInfoCount);

            // 线号、CDP号按最小值和间隔重排为 1,2,3...；再排一次不变
            objDB.upDataTraceAndLine(41, out strErr);
            Assert.Equal("", strErr);
            Assert.Equal("1:1,2:2,3:3,2:1", TestDatabase.scalar("select group_concat(line, ':', cdp order by id) from sps_trace41", DB));
            objDB.upDataTraceAndLine(41, out strErr);
            Assert.Equal("1:1,2:2,3:3,2:1", TestDatabase.scalar("select group_concat(line, ':', cdp order by id) from sps_trace41", DB));

            // The prefix "line1" selects line1.s and line1.r but not line2.s. Each value is the
            // stored content as bytes.
            Dictionary<string, byte[]> dicContent = objDB.getSPS_FileContent_Info("41", new List<string> { "line1" }, out strErr);
            Assert.Equal(new[] { "line1.r", "line1.s" }, dicContent.Keys.OrderBy(x => x));
            Assert.Equal("S1 101", System.Text.Encoding.ASCII.GetString(dicContent["line1.s"]));

            // With no rows in seismicdataset41 the next ID is "1". After one row is inserted it
            // becomes "2".
            Assert.Equal("1", objDB.getNextDataSetID(41, out strErr));
            TestDatabase.exec("insert into seismicdataset41 (name) values ('stack')", DB);
            Assert.Equal("2", objDB.getNextDataSetID(41, out strErr));

            // The se1 row must already exist, because updateSegyInfo writes to an existing row
            // found by se_id.
            TestDatabase.exec("insert into socketexplorer_segy (se_id) values ('se1')", DB);
            GSeisLoadParameter objLoad = new GSeisLoadParameter
            {
                intFileSize = 123456789L, intReSampleInterval = 2000, intReSampleNumber = 1501, traceNumber = 960, startTime = 0.5f, endTime = 3000.5f,
                azimathInline = 30.25, demision = 3, cdpdistance = 12.5, InlineNumber = 101, CrosslineNumber = 501, inlineMin = 100, inlineMax = 200,
                boundarybox = new byte[] { 1, 2, 3 }, tracedata_in_db = 1, ori_x = 500000.5, ori_y = 4000000.25
            };
            Assert.True(objDB.updateSegyInfo("se1", objLoad, out strErr), strErr);
            // Only part of the written columns is checked. The 3 at the end is the byte length of
            // the boundary box blob.
            Assert.Equal("123456789|1501|0.5|30.25|12.5|200|500000.5|3", TestDatabase.scalar("select concat_ws('|', se_size, samplenum, starttime, inlineazimuth, " +
                "cdp_distance, inlineMax, ori_x, length(boundarybox)) from socketexplorer_segy where se_id = 'se1'", DB));
        }
    }
}
