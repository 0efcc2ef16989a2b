/*
 * Checks the MySQL backend's server-level operations through GW_Database: connecting, creating and
 * switching databases, building the schema on open, creating and deleting projects with their
 * per-project tables, listing projects, spatial reference IDs and servers, and adding and deleting
 * seismic surveys. Databases come either straight from the factory with a test service or from
 * TestDatabase helpers that return one already opened. Results are asserted through the public
 * API, and side effects are confirmed with raw SQL counts and table-existence checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // MySQL后端：连接、数据库、项目、坐标系、服务器、工区
    public class MySqlProjectTests
    {
        [Fact]
        public void Connect_and_pick_a_database()
        {
            // Dropping first makes sure the database is absent before existDB is asserted false.
            TestDatabase.exec("DROP DATABASE IF EXISTS gwt_connect", null);
            GW_Database objDB = GW_DatabaseFactory.createDatabase(GW_DATABASE_TYPE.MySQL);
            // The service carries the connection settings, including user and password, so it must
            // be set before openConnect.
            objDB.m_refService = TestDatabase.service();

            Assert.True(objDB.openConnect());
            Assert.False(objDB.existDB("gwt_connect"));
            Assert.True(objDB.createDataBase("gwt_connect"));
            Assert.True(objDB.changeDatabase("gwt_connect"));
            Assert.Equal("gwt_connect", objDB.getDataBaseName());
            // Creating a database alone does not create the projects table.
            Assert.False(objDB.existTable("projects"));
            // Switching to a database that does not exist fails.
            Assert.False(objDB.changeDatabase("gwt_no_such_db"));
            objDB.closeConnect();
        }

        [Fact]
        public void Wrong_password_fails_with_the_server_error()
        {
            GW_Database objDB = GW_DatabaseFactory.createDatabase(GW_DATABASE_TYPE.MySQL);
            objDB.m_refService = TestDatabase.service("wrong password");

            Assert.False(objDB.openConnect());
            // The server's own message is passed through in m_strError.
            Assert.Contains("Access denied", objDB.m_strError);
        }

        [Fact]
        public void Open_creates_the_schema_once_and_seeds_the_dictionaries()
        {
            GW_Database objDB = TestDatabase.openMySql("gwt_schema");
            Assert.True(objDB.existTable("projects"));
            Assert.True(objDB.existTable("surveys"));
            long nCategory = Convert.ToInt64(TestDatabase.scalar("select count(*) from well_category", "gwt_schema"));
            // Opening seeds six well categories.
            Assert.Equal(6, nCategory);

            // 再次打开不重复写入井类别
            Assert.True(objDB.openProject(""));
            Assert.Equal(nCategory, Convert.ToInt64(TestDatabase.scalar("select count(*) from well_category", "gwt_schema")));

            // 建表、建过程的脚本失败（用户只有读权限）时打开失败
            TestDatabase.exec("DROP DATABASE IF EXISTS gwt30_readonly; CREATE DATABASE gwt30_readonly; CREATE USER IF NOT EXISTS 'gwt30_ro'@'%' IDENTIFIED BY 'ro_pass'; " +
                "GRANT SELECT ON gwt30_readonly.* TO 'gwt30_ro'@'%'", null);
            GW_Database objReadOnly = GW_DatabaseFactory.createDatabase(GW_DATABASE_TYPE.MySQL);
            objReadOnly.m_refService = TestDatabase.service("ro_pass");
            // The user is switched to the read-only account after the service is built with that
            // account's password.
            objReadOnly.m_refService.m_strUser = "gwt30_ro";
            objReadOnly.setDataBaseName("gwt30_readonly");
            Assert.False(objReadOnly.openProject(""));
            Assert.Contains("denied", objReadOnly.m_strError);
            objReadOnly.closeConnect();
        }

        [Fact]
        public void Create_open_and_delete_a_project()
        {
            GW_Database objDB = TestDatabase.openMySql("gwt_project");
            string strErr;

            // Returns the new project ID, positive on success, with any message in strErr, which
            // is used as the assertion message.
            int nID = objDB.createProject("Ordos", "/data/ordos", "Ordos basin", "first", out strErr);

            Assert.True(nID > 0, strErr);
            Assert.True(objDB.openProject(nID.ToString()));
            Assert.Equal(nID.ToString(), objDB.getOpenedProjectID());
            // Per-project tables carry the project ID as a suffix.
            Assert.True(objDB.existTable("well_master" + nID));
            Assert.True(objDB.existTable("randomline" + nID));
            Assert.True(objDB.isExistedProject("Ordos"));

            // Deleting drops those tables and the project row; an ID of -1 is refused.
            Assert.True(objDB.deleteProject(nID));
            Assert.False(objDB.existTable("well_master" + nID));
            Assert.False(objDB.existTable("dl_model" + nID));
            Assert.False(objDB.isExistedProject("Ordos"));
            Assert.False(objDB.deleteProject(-1));
        }

        [Fact]
        public void List_projects_coordinate_systems_and_servers()
        {
            GW_Database objDB = TestDatabase.openMySql("gwt_list");
            string strErr;
            // A null area or note is read back as an empty string.
            int nA = objDB.createProject("A", "/a", null, "note a", out strErr);
            int nB = objDB.createProject("B", "/b", "area b", null, out strErr);
            TestDatabase.exec("insert into nwgi_servers (name, ip, note, status) values ('s1', '10.0.0.1', 'main', 1)", "gwt_list");

            List<gw_project_info> lstProject = new List<gw_project_info>();
            Assert.True(objDB.getProjectInfo(ref lstProject));
            Assert.Equal(new[] { "A", "B" }, lstProject.Select(x => x.m_strName).OrderBy(x => x));
            Assert.Equal("", lstProject.First(x => x.m_nID == nA).m_strArea);
            Assert.Equal("", lstProject.First(x => x.m_nID == nB).m_strNote);

            gw_project_info objInfo = new gw_project_info();
            Assert.True(objDB.getProjectInfo(nB, ref objInfo));
            Assert.Equal("/b", objInfo.m_strPath);
            Assert.False(objDB.getProjectInfo(9999, ref objInfo));

            objDB.openProject(nA.ToString());
            // The overload without an ID reads the project just opened.
            Assert.True(objDB.getProjectInfo(ref objInfo));
            Assert.Equal("A", objInfo.m_strName);

            // Entries are ID^name joined by '|', such as nA^A; SRIDs use the same form, with
            // 4326^WGS 84 among them.
            Assert.Contains(nA + "^A", objDB.getAllProjects().Split('|'));
            Assert.Contains("4326^WGS 84", objDB.getAllSRIDs().Split('|'));

            List<NWGIBaseObj.Item.ServerEntity> lstServer = objDB.getServerInfo(out strErr);
            Assert.Single(lstServer);
            Assert.Equal("10.0.0.1", lstServer[0].ServerIP);
        }

        /// <summary>
        /// Registers a survey with fixed geometry and the caller's IDs, name and project type; type
        /// 1 reads back as 3 dimensions and type 2 as 2. The path is built from the name.
        /// </summary>
        internal static bool addSurvey(GW_Database objDB, int nProjectID, int nSurveyID, string strName, int nProjectType)
        {
            string strErr;
            return objDB.addNewSeismicSurvey(nProjectID, nSurveyID, strName, "/survey/" + strName, 100, 200, 1000, 1500, 30f, 120f,
                25f, 12.5f, 101, 501, "", 1, 1, 500000f, 4000000f, "2020", nProjectType, 4326, 1200f, 1800f, 0, 0, "127.0.0.1", out strErr);
        }

        [Fact]
        public void Add_list_and_delete_surveys()
        {
            int nProjectID;
            GW_Database objDB = TestDatabase.openMySqlProject("gwt_survey", out nProjectID);

            Assert.True(addSurvey(objDB, nProjectID, 11, "3D_A", 1));
            Assert.True(addSurvey(objDB, nProjectID, 12, "2D_B", 2));
            // Adding a survey also creates tables named with the survey ID, and with both project
            // and survey IDs.
            Assert.True(objDB.existTable("faultpolygon11"));
            Assert.True(objDB.existTable("se_fault_plane" + nProjectID + "_11"));

            List<gw_survey_info> lstSurvey = new List<gw_survey_info>();
            Assert.True(objDB.getSurveyInfo(nProjectID, ref lstSurvey));
            gw_survey_info obj3D = lstSurvey.Single(x => x.m_nID == 11);
            Assert.Equal(3, obj3D.m_nDemision);
            Assert.Equal(2, lstSurvey.Single(x => x.m_nID == 12).m_nDemision);
            // The float origin is compared to one decimal place.
            Assert.Equal(500000.0, obj3D.m_fOriX, 1);
            Assert.Equal(1500, obj3D.m_nMaxXLine);

            List<gw_survey_info> lstCurrent = new List<gw_survey_info>();
            // The overload without a project ID lists the opened project's surveys.
            Assert.True(objDB.getSurveyInfo(ref lstCurrent));
            Assert.Equal(2, lstCurrent.Count);

            Assert.True(objDB.deleteSurvey(11));
            Assert.False(objDB.existTable("faultpolygon11"));
            Assert.False(objDB.existTable("se_fault_plane" + nProjectID + "_11"));
            Assert.True(objDB.getSurveyInfo(nProjectID, ref lstSurvey));
            Assert.Equal(new[] { 12 }, lstSurvey.Select(x => x.m_nID));
        }

        [Fact]
        public void Deleting_a_project_drops_its_surveys()
        {
            int nProjectID;
            GW_Database objDB = TestDatabase.openMySqlProject("gwt_dropprj", out nProjectID);
            Assert.True(addSurvey(objDB, nProjectID, 21, "S21", 1));

            // Deleting the project removes its surveys' tables and their rows in the surveys table
            // too.
            Assert.True(objDB.deleteProject(nProjectID));

            Assert.False(objDB.existTable("faultpolygon21"));
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.scalar("select count(*) from surveys", "gwt_dropprj")));
        }
    }
}
