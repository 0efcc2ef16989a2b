/*
 * Runs a console demo against two database backends that share one connection description. Main
 * reads host, port, user and password into a gw_db_service and passes that same object first to
 * runMySql and then to runAdapter; each run overwrites its m_strDBType before use. runAdapter runs
 * only if runMySql succeeds. It prepares a project and well through a direct Oracle connection,
 * adds a survey, imports a synthetic GR curve, reads it back into a GW_Well and prints an
 * eight-bin histogram. The exit code is 2 for wrong arguments, 1 if either run fails and 0
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Data.Oracle;
using GW_Model;
using GW_Util;
using SEWPF.DataManager.Info;

namespace GW_Model.Example
{
    /// <summary>
    /// GW_Model 的调用示例：
    /// 经 GW_DatabaseFactory 的 MySQL 后端打开项目库并列出项目；
    /// 再经 GW_DatabaseAdapter（Oracle 后端）加一个工区、导入一条测井曲线，读回到 GW_Well 并统计直方图。
    /// 用法：mono GW_Model.Example.exe 主机 端口 用户 密码
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Used as a number for the survey ID, as a string for openProject and CREATE_PROJECT, and
        /// as the suffix of the WELL_MASTER table name.
        /// </summary>
        private const int PROJECT_ID = 1;
        private const string WELL_NAME = "DEMO-1";

        public static int Main(string[] args)
        {
            // Exactly four arguments are required; a usage error returns 2, which is distinct from
            // the connection failure code 1.
            if (args.Length != 4)
            {
                Console.WriteLine("usage: GW_Model.Example.exe <host> <port> <user> <password>");
                return 2;
            }
            gw_db_service objService = new gw_db_service();
            objService.m_strServiceName = "example";
            objService.m_strIp = args[0];
            objService.m_strPort = args[1];
            objService.m_strUser = args[2];
            objService.m_strPassword = args[3];

            // 先用MySQL后端连接（失败时给出服务器的错误信息），再经适配器连接Oracle后端（它失败时会弹出消息框）
            if (!runMySql(objService) || !runAdapter(objService))
            {
                // Because of the short-circuit `||`, a MySQL failure returns here without ever
                // touching the adapter.
                return 1;
            }
            return 0;
        }

        private static bool runAdapter(gw_db_service objService)
        {
            // The shared service object still says MySQL from runMySql, so it is switched before
            // the adapter sees it.
            objService.m_strDBType = "ORACLE";
            Console.WriteLine("Connecting GW_DatabaseAdapter (Oracle backend) to {0}:{1} ...", objService.m_strIp, objService.m_strPort);
            GW_DatabaseAdapter objAdapter = GW_DatabaseAdapter.instance();
            bool bConnected;
            try
            {
                // An exception from openConnect is treated the same as a false return.
                bConnected = objAdapter.openConnect(objService);
            }
            catch (Exception)
            {
                bConnected = false;
            }
            if (!bConnected)
            {
                Console.WriteLine("Connection failed: is the MariaDB server running there, with the Oracle schema loaded into database orcl, and are user and password right? (see README)");
                return false;
            }

            // 井头由外部的井数据装载程序写入（Oracle 后端没有井头导入），此处照它的做法准备演示项目和井
            int nWellID = prepareDemoWell(objService);
            // Runs after prepareDemoWell, which inserts the PROJECTS row and calls CREATE_PROJECT
            // for this ID.
            objAdapter.openProject(PROJECT_ID.ToString());
            Console.WriteLine("Project {0}, well {1} (id {2}) ready", PROJECT_ID, WELL_NAME, nWellID);

            // 加一个工区
            List<gw_survey_info> lstSurvey = new List<gw_survey_info>();
            objAdapter.getSurveyInfo(PROJECT_ID, ref lstSurvey);
            // Survey ID is project times 100 plus the existing count plus one. For example,
            // project 1 with two surveys already listed gives 103.
            int nSurveyID = PROJECT_ID * 100 + lstSurvey.Count + 1;
            string strErr;
            // A failed add is only printed with strErr; the run continues to the log import.
            bool bAdded = objAdapter.addNewSeismicSurvey(PROJECT_ID, nSurveyID, "Survey" + nSurveyID, "/data/survey" + nSurveyID, 100, 200, 1000, 1500,
                30f, 120f, 25f, 12.5f, 101, 501, "", 1, 1, 500000f, 4000000f, "2026", 1, 4326, 1200f, 1800f, 0, 0, objService.m_strIp, out strErr);
            Console.WriteLine("Added survey {0}: {1}", nSurveyID, bAdded ? "ok" : "failed, " + strErr);

            // 导入一条测井曲线
            float[] arrGR = Enumerable.Range(0, 400).Select(i => (float)(60 + 40 * Math.Sin(i / 20.0))).ToArray();
            // Synthetic GR curve has 400 samples of 60 + 40·sin(i/20), so values stay between 20
            // and 100.
            LogCurveData objCurve = new LogCurveData();
            objCurve.WellId = nWellID;
            objCurve.LogName = "GR";
            objCurve.TopDepth = 1000;
            objCurve.SampleInter = 0.5;
            // Bottom depth is the depth of the last sample, not one step past it: 1000 + 399 × 0.5
            // = 1199.5.
            objCurve.BottomDepth = 1000 + (arrGR.Length - 1) * 0.5;
            objCurve.Min = arrGR.Min();
            objCurve.Max = arrGR.Max();
            objCurve.InvalidValue = -9999;
            objCurve.IsLinear = true;
            objCurve.Unit = 56;
            objCurve.ValueCurve = new ValueCurve_T(arrGR);
            // On import failure the connection is closed before returning false, so the adapter is
            // not left open.
            if (!objAdapter.importLogCurveData(PROJECT_ID, new List<LogCurveData> { objCurve }, out strErr))
            {
                Console.WriteLine("Importing log GR failed: " + strErr);
                objAdapter.closeConnect();
                return false;
            }
            Console.WriteLine("Imported log GR with {0} samples", arrGR.Length);

            // 读回井和曲线，统计直方图
            gw_well_header_info objHeader = new gw_well_header_info();
            // The header is read by the well ID found in prepareDemoWell and handed to GW_Well
            // before its log list is read.
            objAdapter.getWellInfo(nWellID, ref objHeader);
            GW_Well objWell = new GW_Well();
            objWell.m_refWellHeader.setWellHeader(objHeader);
            objWell.readWellLogInfo();
            GW_WellLog objLog = objWell.findWellLog("GR");
            objLog.readData();
            gw_well_log_info objInfo = objLog.getWellLogInfo();
            // The printed depth range comes from the first and last MD values that were read back,
            // not from the values written.
            Console.WriteLine("Read well {0} log {1}: {2} samples, MD {3}-{4}, values {5:F2}-{6:F2}", objWell.m_refWellHeader.name(), objLog.name(),
                objLog.getWellLogLength(), objLog.getMD().First(), objLog.getMD().Last(), objInfo.m_fMinValue, objInfo.m_fMaxValue);
            GW_Histogram objHistogram = objLog.getHistogramData();
            // Bins the read-back samples into eight classes between the min and max stored in the
            // log info, passing the invalid value along.
            GW_ComputeHistogram.computeHistogram(objLog.getWellLog().ToArray(), objLog.getWellLogLength(), objInfo.m_fMinValue, objInfo.m_fMaxValue,
                objInfo.m_fInvalidValue, 8, ref objHistogram);
            Console.WriteLine("Histogram of GR:");
            for (int i = 0; i < objHistogram.histogramLength(); i++)
            {
                // Bar length is half the percentage, truncated; a bin holding 25 percent prints 12
                // marks.
                Console.WriteLine("  from {0,7:F2}: {1,4} samples {2}", objHistogram.AttrData[i], objHistogram.CountData[i], new string('#', (int)(objHistogram.PercentData[i] / 2)));
            }
            objAdapter.closeConnect();
            return true;
        }

        // 演示项目（PROJECTS 行和 CREATE_PROJECT 建的项目表）和它的一口井
        private static int prepareDemoWell(gw_db_service objService)
        {
            // Opens its own Oracle connection to service name orcl with the same credentials. Both
            // INSERTs are guarded by NOT EXISTS, so repeated runs reuse the project row and the
            // well. The return value is always the ID looked up by UWI, whether that well was just
            // inserted or already present.
            using (OracleConnection objConn = new OracleConnection())
            {
                objConn.ConnectionString = "Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=" + objService.m_strIp + ")(PORT=" + objService.m_strPort
                    + "))(CONNECT_DATA=(SERVICE_NAME=orcl)));User ID=" + objService.m_strUser + ";Password=" + objService.m_strPassword + ";";
                objConn.Open();
                OracleCommand objCmd = objConn.CreateCommand();
                objCmd.CommandText = "INSERT INTO PROJECTS (ID, NAME, PATH, AREA, NOTE) SELECT " + PROJECT_ID + ", 'Demo', '/data/demo', 'demo', 'GW_Model example' FROM DUAL"
                    + " WHERE NOT EXISTS (SELECT 1 FROM PROJECTS WHERE ID = " + PROJECT_ID + ")";
                objCmd.ExecuteNonQuery();
                objCmd.CommandText = "CALL CREATE_PROJECT('" + PROJECT_ID + "')";
                objCmd.ExecuteNonQuery();
                objCmd.CommandText = "INSERT INTO WELL_MASTER" + PROJECT_ID + " (WELL_ID, WELL_UWI, PREFERRED_X_COORD_SURF, PREFERRED_Y_COORD_SURF, FINAL_TD, DEPTH_DATUM)"
                    + " SELECT (SELECT NVL(MAX(WELL_ID), 0) + 1 FROM WELL_MASTER" + PROJECT_ID + "), :name, 500100, 4000200, 1300, 1150 FROM DUAL"
                    + " WHERE NOT EXISTS (SELECT 1 FROM WELL_MASTER" + PROJECT_ID + " WHERE WELL_UWI = :name)";
                // The bound :name parameter stays on the command and is reused by the SELECT
                // below.
                objCmd.Parameters.Add("name", WELL_NAME);
                objCmd.ExecuteNonQuery();
                objCmd.CommandText = "SELECT WELL_ID FROM WELL_MASTER" + PROJECT_ID + " WHERE WELL_UWI = :name";
                return Convert.ToInt32(objCmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Opens the MySQL backend from the factory, prints the server's m_strError on failure,
        /// otherwise lists every project and closes.
        /// </summary>
        private static bool runMySql(gw_db_service objService)
        {
            objService.m_strDBType = "MySQL";
            Console.WriteLine("Opening the project database {0} with the MySQL backend ...", GW_Database.getDefaultDataBaseName());
            GW_Database objDB = GW_DatabaseFactory.createDatabase(GW_DATABASE_TYPE.MySQL);
            objDB.m_refService = objService;
            if (!objDB.openProject(""))
            {
                Console.WriteLine("Connection to {0}:{1} failed: {2}", objService.m_strIp, objService.m_strPort, objDB.m_strError);
                return false;
            }
            List<gw_project_info> lstProject = new List<gw_project_info>();
            objDB.getProjectInfo(ref lstProject);
            Console.WriteLine("{0} project(s) in {1}:", lstProject.Count, objDB.getDataBaseName());
            foreach (gw_project_info objProject in lstProject)
            {
                Console.WriteLine("  {0} {1} ({2})", objProject.m_nID, objProject.m_strName, objProject.m_strPath);
            }
            objDB.closeConnect();
            return true;
        }
    }
}
