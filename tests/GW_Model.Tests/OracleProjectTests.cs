/*
 * Tests connecting, project listing, coordinate systems, servers and survey creation through the
 * shared GW_DatabaseAdapter on the Oracle backend. The adapter is shared, so a test that closes or
 * breaks the connection reconnects before it ends. OracleTestData.newProject and addSurvey seed
 * rows with IDs unique to each test. Lookups pick those IDs with Single or Contains among any
 * other rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // Oracle后端经适配器：连接、项目、坐标系、服务器、工区
    public class OracleProjectTests
    {
        [Fact]
        public void Connect_check_tables_close_and_reconnect()
        {
            GW_DatabaseAdapter objAdapter = OracleTestData.connect();
            // Names match regardless of case, as "projects" and later "PROJECTS" both show; an
            // empty name gives false.
            Assert.True(objAdapter.existTable("projects"));
            Assert.True(objAdapter.existTable("Well_Category"));
            Assert.False(objAdapter.existTable("no_such_table"));
            Assert.False(objAdapter.existTable(""));

            objAdapter.closeConnect();
            List<gw_project_info> lstProject = new List<gw_project_info>();
            // With the connection closed, queries return false instead of throwing.
            Assert.False(objAdapter.getProjectInfo(ref lstProject));

            // 对话框的“连接”先断开再连接
            Assert.True(objAdapter.openConnect(TestDatabase.service(null, "ORACLE")));
            Assert.True(objAdapter.existTable("PROJECTS"));
        }

        [Fact]
        public void Wrong_password_shows_the_server_error()
        {
            // instance() gives the shared adapter, so closing it here affects every caller until
            // the reconnect at the end.
            GW_DatabaseAdapter objAdapter = GW_DatabaseAdapter.instance();
            objAdapter.closeConnect();
            bool bOpened = true;

            // closeMessageBoxes runs the open attempt and returns the text of the message boxes it
            // dismissed, so the error is checked without anyone clicking.
            string strShown = OracleTestData.closeMessageBoxes(() => bOpened = objAdapter.openConnect(TestDatabase.service("wrong password", "ORACLE")));

            Assert.False(bOpened);
            Assert.Contains("Access denied", strShown);
            // Reconnects with valid settings so the shared adapter is left open.
            OracleTestData.connect();
        }

        [Fact]
        public void List_projects_coordinate_systems_and_servers()
        {
            GW_DatabaseAdapter objAdapter = OracleTestData.newProject(601);
            // Deleting server 601 first lets the insert succeed on a database that already has it.
            OracleTestData.exec("DELETE FROM SERVERS WHERE ID = 601; INSERT INTO SERVERS (ID, NAME, IP, NOTE, STATUS) VALUES (601, 's601', '10.0.6.1', 'main', 1)");

            // Entries are "id^name" joined by '|'; newProject(601) names the project P601.
            Assert.Contains("601^P601", objAdapter.getAllProjects().Split('|'));
            Assert.Contains("4326^WGS 84", objAdapter.getAllSRIDs().Split('|'));

            List<gw_project_info> lstProject = new List<gw_project_info>();
            Assert.True(objAdapter.getProjectInfo(ref lstProject));
            gw_project_info objListed = lstProject.Single(x => x.m_nID == 601);
            Assert.Equal("area 601", objListed.m_strArea);
            // An unset note reads back as an empty string.
            Assert.Equal("", objListed.m_strNote);

            gw_project_info objInfo = new gw_project_info();
            Assert.True(objAdapter.getProjectInfo(601, ref objInfo));
            Assert.Equal("/data/P601", objInfo.m_strPath);
            // A negative ID matches no project and gives false.
            Assert.False(objAdapter.getProjectInfo(-601, ref objInfo));

            string strErr;
            NWGIBaseObj.Item.ServerEntity objServer = objAdapter.getServerInfo(out strErr).Single(x => x.ServerId == 601);
            Assert.Equal("10.0.6.1", objServer.ServerIP);
            Assert.Equal(1, objServer.Status);
        }

        [Fact]
        public void Add_surveys_list_them_by_project_and_look_one_up_by_id()
        {
            GW_DatabaseAdapter objAdapter = OracleTestData.newProject(602);
            OracleTestData.addSurvey(objAdapter, 602, 60201, "S3D", 1);
            OracleTestData.addSurvey(objAdapter, 602, 60202, "S2D", 2);

            List<gw_survey_info> lstSurvey = new List<gw_survey_info>();
            Assert.True(objAdapter.getSurveyInfo(602, ref lstSurvey));
            // The last addSurvey argument sets the dimension: 1 reads back as 3 and 2 as 2, listed
            // here in ID order.
            Assert.Equal(new[] { 3, 2 }, lstSurvey.OrderBy(x => x.m_nID).Select(x => x.m_nDemision));
            // Creating a survey also creates its tables, named by survey ID or by project and
            // survey ID.
            Assert.True(objAdapter.existTable("SPS_S60201"));
            Assert.True(objAdapter.existTable("se_faultsegment602_60202"));

            // GW_Seismic、路径线对话框按工区号取工区
            gw_survey_info objSurvey = new gw_survey_info();
            Assert.True(objAdapter.getSurveyInfo(60201, ref objSurvey));
            Assert.Equal("S3D", objSurvey.m_strName);
            Assert.Equal(602, objSurvey.m_nProjectID);
            Assert.Equal(501, objSurvey.m_nXLineNum);
            Assert.Equal(4000000.0, objSurvey.m_fOriY);
            Assert.False(objAdapter.getSurveyInfo(60299, ref objSurvey));

            // 工区号重复：插入失败，事务回滚，返回服务器的错误
            string strErr;
            // The insert fails with the server's duplicate-key text; the count of 2 below shows no
            // partial survey remains.
            Assert.False(objAdapter.addNewSeismicSurvey(602, 60201, "again", "/again", 1, 2, 1, 2, 0f, 0f, 1f, 1f, 2, 2, "", 1, 1, 0f, 0f, "",
                1, 4326, 0f, 0f, 0, 0, "", out strErr));
            Assert.Contains("Duplicate", strErr);
            Assert.True(objAdapter.getSurveyInfo(602, ref lstSurvey));
            Assert.Equal(2, lstSurvey.Count);
        }
    }
}
