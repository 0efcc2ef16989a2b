/*
 * Test helpers for the adapter-backed tests: connecting the singleton adapter, rebuilding a
 * project, adding a survey, running raw SQL and catching message boxes. newProject is the usual
 * entry point; it drops the project's views and tables, deletes its rows, recreates the project
 * through CREATE_PROJECT and then reconnects and opens it. addSurvey and the well tests build on
 * the open project it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GW_Model;

namespace GW_Model.Tests
{
    // Oracle后端（经 GW_DatabaseAdapter）的测试数据：库 orcl，由 bash .ci/mariadb oracle 装入 src/sql/oracle/schema.sql。
    // 每个测试用自己的项目号 P（6xx），其工区号为 P*100+k。
    public static class OracleTestData
    {
        public const string DBName = "orcl";

        // 单例适配器先断开，再以测试设置的 ORACLE 服务连接
        public static GW_DatabaseAdapter connect()
        {
            // instance() returns a shared adapter; it is closed first so a connection left by an
            // earlier test is replaced by the test service.
            GW_DatabaseAdapter objAdapter = GW_DatabaseAdapter.instance();
            objAdapter.closeConnect();
            if (!objAdapter.openConnect(TestDatabase.service(null, "ORACLE")))
            {
                throw new InvalidOperationException("cannot connect to database " + DBName);
            }
            return objAdapter;
        }

        // 删除项目 nProjectID 及其工区的表和行，重建项目行和项目表（CREATE_PROJECT），连接并打开该项目
        public static GW_DatabaseAdapter newProject(int nProjectID)
        {
            // Matches a name of letters and underscores followed by the project number, optionally
            // followed by two more digits or by an underscore and digits; for project 641 this
            // covers names ending in 641 and in 64101 to 64199.
            string strWhere = "table_schema = '" + DBName + "' AND table_name REGEXP '^[a-z_]+" + nProjectID + "([0-9]{2}|_[0-9]+)?$'";
            foreach (string strType in new[] { "VIEW", "TABLE" })
            {
                // Views and base tables are listed separately because each kind needs its own DROP
                // statement; when nothing matches the result is not a string and the drop is
                // skipped.
                object objNames = TestDatabase.scalar("SELECT GROUP_CONCAT(table_name) FROM information_schema.tables WHERE " + strWhere
                    + " AND table_type " + (strType == "VIEW" ? "= 'VIEW'" : "= 'BASE TABLE'"), DBName);
                if (objNames is string)
                {
                    TestDatabase.exec("DROP " + strType + " " + objNames, DBName);
                }
            }
            // For project 641 this gives " BETWEEN 64100 AND 64199", the range of survey ids
            // P*100+k.
            string strSurveys = " BETWEEN " + nProjectID * 100 + " AND " + (nProjectID * 100 + 99);
            exec("DELETE FROM SURVEYS WHERE PROJECTID = {0}; DELETE FROM PROJECTS WHERE ID = {0};"
                + " DELETE FROM WAVELET WHERE SURVEYID" + strSurveys + "; DELETE FROM FAULTPOLYGON WHERE SURVEYID" + strSurveys + ";"
                + " INSERT INTO PROJECTS (ID, NAME, PATH, AREA, NOTE) VALUES ({0}, 'P{0}', '/data/P{0}', 'area {0}', NULL);"
                + " CALL CREATE_PROJECT('{0}')", nProjectID);
            GW_DatabaseAdapter objAdapter = connect();
            objAdapter.openProject(nProjectID.ToString());
            return objAdapter;
        }

        // 加一个工区（经适配器，CREATE_SURVEY 建工区表）
        public static void addSurvey(GW_DatabaseAdapter objAdapter, int nProjectID, int nSurveyID, string strName, int nProjectType)
        {
            string strErr;
            if (!objAdapter.addNewSeismicSurvey(nProjectID, nSurveyID, strName, "/survey/" + strName, 100, 200, 1000, 1500, 30f, 120f,
                25f, 12.5f, 101, 501, "", 1, 1, 500000f, 4000000f, "2020", nProjectType, 4326, 1200f, 1800f, 0, 0, "127.0.0.1", out strErr))
            {
                throw new InvalidOperationException("addNewSeismicSurvey failed: " + strErr);
            }
        }

        // 在库 orcl 中执行SQL（外部装载程序写入的数据），{0}… 为参数
        public static void exec(string strSql, params object[] arrArgs)
        {
            // arrArgs is applied with string.Format, so literal braces in strSql would have to be
            // doubled.
            TestDatabase.exec(string.Format(strSql, arrArgs), DBName);
        }

        public static object scalar(string strSql, params object[] arrArgs)
        {
            return TestDatabase.scalar(string.Format(strSql, arrArgs), DBName);
        }

        // 执行 act；其间弹出的消息框记下文字后关闭（Mono 的消息框把文字放在 msgbox_text 中），返回这些文字
        public static string closeMessageBoxes(Action act)
        {
            string strText = "";
            Timer objTimer = new Timer();
            objTimer.Interval = 100;
            // A Windows Forms timer ticks on the UI thread, so the ticks also run while a modal
            // message box pumps its own messages during act.
            objTimer.Tick += (sender, e) =>
            {
                // ToList copies the open forms first, because closing a form while iterating
                // Application.OpenForms would change the collection.
                foreach (Form objForm in Application.OpenForms.Cast<Form>().ToList())
                {
                    FieldInfo objField = objForm.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (objField != null)
                    {
                        // Only forms that have the private msgbox_text field are treated as
                        // message boxes; other open forms are left alone.
                        strText += objField.GetValue(objForm);
                        objForm.Close();
                    }
                }
            };
            objTimer.Start();
            try
            {
                act();
            }
            finally
            {
                objTimer.Stop();
                objTimer.Dispose();
            }
            // Returns "" if no message box appeared; the texts of several boxes are joined without
            // a separator.
            return strText;
        }
    }
}
