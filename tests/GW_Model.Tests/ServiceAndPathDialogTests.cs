/*
 * Drives the database service configuration form and the path-line CDP form through their
 * controls. The service tests save services through the GW_DBServiceManager singleton, open the
 * form with init and Show, and click buttons with PerformClick. A helper closes any message box
 * those clicks open and returns its text. The path test stores two-point path lines in a survey,
 * reads them back through GW_PathLine, opens the CDP list form and records its grid rows. It also
 * checks how xy2ic snaps points when the crossline increment is 2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // 数据库服务配置窗口，以及路径线经过的CDP窗口
    public class ServiceAndPathDialogTests
    {
        // 清空保存的MySQL服务后存入一条
        private static void saveOnlyService(gw_db_service objService)
        {
            // ToList takes the services before the loop starts removing them. Only MySQL entries
            // are cleared.
            foreach (gw_db_service objOld in GW_DBServiceManager.instance().getServiceList(GW_DATABASE_TYPE.MySQL).ToList())
            {
                GW_DBServiceManager.instance().removeService(objOld.m_strServiceName);
            }
            GW_DBServiceManager.instance().addServic(objService);
        }

        private static GW_DBServiceConfigForm openServiceForm()
        {
            GW_DBServiceConfigForm objForm = new GW_DBServiceConfigForm();
            objForm.init();
            objForm.Show();
            return objForm;
        }

        [Fact]
        public void Service_dialog_fills_the_fields_and_tests_the_connection()
        {
            gw_db_service objSaved = TestDatabase.service();
            objSaved.m_strServiceName = "local";
            saveOnlyService(objSaved);
            GW_DBServiceConfigForm objForm = openServiceForm();

            // 选中保存的服务后各字段填好
            Assert.Equal("local", ColorBarDialogTests.find<ComboBox>(objForm, "m_refServiceNameComboBox").Text);
            Assert.Equal(TestDatabase.Host, ColorBarDialogTests.find<DevComponents.Editors.IpAddressInput>(objForm, "m_refIpAddressInput").Value);
            Assert.Equal(TestDatabase.Port, ColorBarDialogTests.find<Control>(objForm, "m_refPortInput").Text);
            Assert.Equal(TestDatabase.User, ColorBarDialogTests.find<TextBox>(objForm, "m_refUserTextBox").Text);

            Button objTest = ColorBarDialogTests.find<Button>(objForm, "m_refTestButton");
            // The success message comes from the click on the test button.
            Assert.Equal("连接数据库成功。", OracleTestData.closeMessageBoxes(() => objTest.PerformClick()));
            ColorBarDialogTests.find<TextBox>(objForm, "m_refPasswordTextBox").Text = "wrong";
            // A wrong password gives the failure message followed by the server's error text.
            string strText = OracleTestData.closeMessageBoxes(() => objTest.PerformClick());
            Assert.StartsWith("连接数据库失败。", strText);
            Assert.Contains("Access denied", strText);
            objForm.Dispose();
        }

        [Fact]
        public void Service_dialog_connects_the_adapter_and_saves_the_chosen_service_as_active()
        {
            gw_db_service objSaved = TestDatabase.service();
            objSaved.m_strServiceName = "old";
            objSaved.m_bActive = true;
            saveOnlyService(objSaved);
            // The adapter's connection is closed first, so the later changeDatabase success can
            // come only from the form's connect.
            GW_DatabaseAdapter.instance().closeConnect();
            GW_DBServiceConfigForm objForm = openServiceForm();

            // 密码错误：提示失败，窗口不关闭
            ColorBarDialogTests.find<ComboBox>(objForm, "m_refServiceNameComboBox").Text = "new";
            ColorBarDialogTests.find<TextBox>(objForm, "m_refPasswordTextBox").Text = "wrong";
            Button objConnect = ColorBarDialogTests.find<Button>(objForm, "m_refConnectButton");
            string strText = OracleTestData.closeMessageBoxes(() => objConnect.PerformClick());
            Assert.Contains("Access denied", strText);
            Assert.Contains("连接数据库失败。", strText);
            // After a failed connect the form stays open, with DialogResult still None.
            Assert.Equal(DialogResult.None, objForm.DialogResult);

            ColorBarDialogTests.find<TextBox>(objForm, "m_refPasswordTextBox").Text = TestDatabase.Password;
            objConnect.PerformClick();

            Assert.Equal(DialogResult.OK, objForm.DialogResult);
            // 适配器在MySQL后端上（只有它能切换库）
            Assert.True(GW_DatabaseAdapter.instance().changeDatabase(OracleTestData.DBName));
            Assert.True(GW_DatabaseAdapter.instance().existTable("projects"));
            // Activator with nonPublic set builds a fresh manager, which reads the saved services
            // from file instead of using the singleton's list in memory.
            GW_DBServiceManager objReread = (GW_DBServiceManager)Activator.CreateInstance(typeof(GW_DBServiceManager), true);
            var lstService = objReread.getServiceList(GW_DATABASE_TYPE.MySQL);
            Assert.Equal(new[] { "new", "old" }, lstService.Select(x => x.m_strServiceName).OrderBy(x => x));
            // The new service is saved as active, and the old one loses its active flag.
            Assert.True(lstService.Single(x => x.m_strServiceName == "new").m_bActive);
            Assert.False(lstService.Single(x => x.m_strServiceName == "old").m_bActive);
            Assert.Equal(TestDatabase.Password, lstService.Single(x => x.m_strServiceName == "new").m_strPassword);
            // 服务文件中不存明文密码
            Assert.DoesNotContain(TestDatabase.Password, File.ReadAllText(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "DBService.dat")));
            objForm.Dispose();
        }

        [Fact]
        public void Service_dialog_command_output_keeps_every_line()
        {
            // ExecuteProc is private static and is reached through reflection. Its output joins
            // each output line with a trailing space, so "seq 2" gives "1 2 ". The echo and seq
            // commands must be on the path.
            MethodInfo objExecute = typeof(GW_DBServiceConfigForm).GetMethod("ExecuteProc", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal("ok ", objExecute.Invoke(null, new object[] { "echo", "ok" }));
            Assert.Equal("1 2 ", objExecute.Invoke(null, new object[] { "seq", "2" }));
        }

        [Fact]
        public void Path_line_dialog_lists_the_bins_crossed_by_a_stored_path()
        {
            int nProjectID;
            // The project database "gwt13_path" gets survey 81, and the map is built from that
            // survey's stored info.
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt13_path", out nProjectID);
            OracleTestData.addSurvey(objAdapter, nProjectID, 81, "PathSurvey", 1);
            gw_survey_info objSurvey = new gw_survey_info();
            Assert.True(objAdapter.getSurveyInfo(81, ref objSurvey));
            GW_CoordBinMap objMap = new GW_CoordBinMap();
            objMap.setSurveyInfo(objSurvey);

            // 沿测线150过道1010、1030的CDP；斜线从CDP(110,1010)到(112,1016)：每步取离路径最近的CDP
            List<string> lstRow = new List<string>();
            // Each call turns two (inline, crossline) pairs into XY with ic2xy and stores them as
            // a path. It then reads the path back, opens the CDP form and records the grid rows as
            // "inline/crossline".
            Action<int[]> listCdps = arrPath =>
            {
                List<gw_2d_point> lstPoint = new List<gw_2d_point>();
                // i is 0 and then 2, which picks the two pairs in arrPath.
                for (int i = 0; i < 4; i += 2)
                {
                    float fX = 0, fY = 0;
                    objMap.ic2xy(arrPath[i], arrPath[i + 1], ref fX, ref fY);
                    lstPoint.AddRange(MySqlSurveyDataTests.points(fX, fY));
                }
                gw_path_line_info objInfo = new gw_path_line_info { m_nPathID = -1, m_strName = "P" + arrPath[3], m_nPointNum = 2 };
                // addPathLine writes the new path ID into objInfo, and readPathData then uses it.
                Assert.True(objAdapter.addPathLine(objInfo, lstPoint, out objInfo.m_nPathID));

                GW_PathLine objPath = new GW_PathLine();
                objPath.SurveyID = 81;
                objPath.m_refPathInfo = objInfo;
                objPath.readPathData();
                Assert.Equal(lstPoint, objPath.PathData);
                objPath.displayLineCdpOnPath();

                // The form opens without blocking and is found by type with Single, so it must be
                // closed before the next call.
                Form objForm = Application.OpenForms.OfType<GW_DisplayLineCdpOnPathForm>().Single();
                DataGridView objGrid = ColorBarDialogTests.find<DataGridView>(objForm, "m_refDataGridViewX");
                lstRow.Add(string.Join(" ", objGrid.Rows.Cast<DataGridViewRow>().Where(x => !x.IsNewRow)
                    .Select(x => ((gw_cdp_point)x.DataBoundItem).InLine + "/" + ((gw_cdp_point)x.DataBoundItem).XLine)));
                objForm.Close();
            };
            listCdps(new[] { 150, 1010, 150, 1030 });
            listCdps(new[] { 110, 1010, 112, 1016 });
            // A straight path along inline 150 lists all 21 crosslines from 1010 to 1030.
            Assert.Equal(string.Join(" ", Enumerable.Range(1010, 21).Select(x => "150/" + x)), lstRow[0]);
            // The diagonal spans 2 inlines over 6 crosslines. Each crossline step takes the
            // nearest inline: 110 for 1010 and 1011, 111 for 1012 to 1014, and 112 for 1015 and
            // 1016.
            Assert.Equal("110/1010 110/1011 111/1012 111/1013 111/1014 112/1015 112/1016", lstRow[1]);

            // 道号增量为2：CDP 1010与1012之间、离1012较近的点取1012，而不是不存在的道号1011
            objSurvey.m_nXLineInc = 2;
            objMap.setSurveyInfo(objSurvey);
            float fX0 = 0, fY0 = 0, fX1 = 0, fY1 = 0, fIC = 0, fXC = 0;
            objMap.ic2xy(150, 1010, ref fX0, ref fY0);
            objMap.ic2xy(150, 1012, ref fX1, ref fY1);
            // The point lies 0.6 of the way from 1010 to 1012, closer to 1012, so it snaps to
            // 1012.
            Assert.True(objMap.xy2ic(fX0 + 0.6f * (fX1 - fX0), fY0 + 0.6f * (fY1 - fY0), ref fIC, ref fXC));
            Assert.Equal((150, 1012), ((int)fIC, (int)fXC));
            // 道号增量为2的工区中的斜线：只列出存在的道号
            TestDatabase.exec("update surveys set crosslineincrement = 2 where id = 81", "gwt13_path");
            listCdps(new[] { 110, 1010, 116, 1014 });
            // Every inline from 110 to 116 appears, but only the crosslines that exist: 1010, 1012
            // and 1014.
            Assert.Equal("110/1010 111/1010 112/1012 113/1012 114/1012 115/1014 116/1014", lstRow[2]);
        }
    }
}
