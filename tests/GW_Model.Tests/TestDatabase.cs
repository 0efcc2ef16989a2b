/*
 * Builds access to a test MariaDB server whose host, port, user and password come from environment
 * variables, with a default for each one. service() packs these settings into a gw_db_service.
 * openMySql drops the named database and reopens it empty through a MySQL-backed GW_Database;
 * openMySqlProject then creates a project there and opens it. openAdapterProject does the same
 * through the shared adapter singleton. exec and scalar run raw SQL on their own short-lived
 * connections, and exec is also how the open helpers drop the old database first.
 */
using System;
using GW_Model;
using GW_Util;
using MySql.Data.MySqlClient;

namespace GW_Model.Tests
{
    // 测试用的MariaDB：主机、端口、用户、密码取自环境变量，默认值与 .ci/mariadb 相同
    public static class TestDatabase
    {
        public static string Host { get { return setting("GW_DB_HOST", "127.0.0.1"); } }
        public static string Port { get { return setting("GW_DB_PORT", "3307"); } }
        public static string User { get { return setting("GW_DB_USER", "gw"); } }
        public static string Password { get { return setting("GW_DB_PASSWORD", "gw_pass"); } }

        /// <summary>
        /// An exported but empty variable counts as unset, so it still yields the default.
        /// </summary>
        private static string setting(string strName, string strDefault)
        {
            string strValue = Environment.GetEnvironmentVariable(strName);
            return string.IsNullOrEmpty(strValue) ? strDefault : strValue;
        }

        /// <summary>
        /// strPassword replaces only the configured password; null keeps the one from the
        /// environment.
        /// </summary>
        public static gw_db_service service(string strPassword = null, string strDBType = "MySQL")
        {
            gw_db_service objService = new gw_db_service();
            objService.m_strServiceName = "test";
            objService.m_strDBType = strDBType;
            objService.m_strIp = Host;
            objService.m_strPort = Port;
            objService.m_strUser = User;
            objService.m_strPassword = strPassword ?? Password;
            return objService;
        }

        // 删除同名库后，以MySQL后端打开一个空的库（建库、建表、建过程）
        public static GW_Database openMySql(string strDBName)
        {
            // Passing null as the database name makes exec connect without selecting a database,
            // which the DROP needs because the target may not exist yet.
            exec("DROP DATABASE IF EXISTS `" + strDBName + "`", null);
            GW_Database objDB = GW_DatabaseFactory.createDatabase(GW_DATABASE_TYPE.MySQL);
            objDB.m_refService = service();
            objDB.setDataBaseName(strDBName);
            // The empty id opens the database itself (creating it, its tables and procedures, as
            // noted above); a false result is turned into an exception carrying m_strError.
            if (!objDB.openProject(""))
            {
                throw new InvalidOperationException("openProject failed: " + objDB.m_strError);
            }
            return objDB;
        }

        // 在空库中建一个项目并打开它
        public static GW_Database openMySqlProject(string strDBName, out int nProjectID)
        {
            GW_Database objDB = openMySql(strDBName);
            string strErr;
            // A negative return means failure. Name and path come from the database name, e.g.
            // "t1" gives "P_t1" and "/data/t1".
            nProjectID = objDB.createProject("P_" + strDBName, "/data/" + strDBName, "area", "test project", out strErr);
            // Short-circuit: openProject runs only for a non-negative id, passed as its decimal
            // string.
            if (nProjectID < 0 || !objDB.openProject(nProjectID.ToString()))
            {
                throw new InvalidOperationException("createProject failed: " + strErr);
            }
            return objDB;
        }

        // 单例适配器以MySQL服务连接，在删除后重建的库中建一个项目并以 openProject(id) 打开它
        public static GW_DatabaseAdapter openAdapterProject(string strDBName, out int nProjectID)
        {
            exec("DROP DATABASE IF EXISTS `" + strDBName + "`", null);
            GW_DatabaseAdapter objAdapter = GW_DatabaseAdapter.instance();
            // The adapter is one shared instance, so any connection left by an earlier test is
            // closed before reconnecting.
            objAdapter.closeConnect();
            string strErr = "";
            nProjectID = -1;
            if (objAdapter.openConnect(service()))
            {
                objAdapter.setDataBaseName(strDBName);
                // createProject is tried only when openProject("") succeeds; otherwise the id
                // stays -1 and the check below throws.
                nProjectID = objAdapter.openProject("") ? objAdapter.createProject("P_" + strDBName, "/data/" + strDBName, "area", "", out strErr) : -1;
            }
            if (nProjectID < 0 || !objAdapter.openProject(nProjectID.ToString()))
            {
                // strErr is still "" unless createProject filled it, so the message may hold only
                // the adapter's error.
                throw new InvalidOperationException("cannot open a project in " + strDBName + ": " + objAdapter.getError() + strErr);
            }
            return objAdapter;
        }

        // 直接执行SQL（装入库外程序写入的数据）
        public static void exec(string strSql, string strDBName)
        {
            // AllowUserVariables=True lets SQL text use @variables, which MySql.Data would
            // otherwise treat as command parameters; the database clause is added only when a name
            // is given.
            string strConn = string.Format("server={0};port={1};uid={2};password={3};charset=utf8mb4;AllowUserVariables=True{4}",
                Host, Port, User, Password, strDBName == null ? "" : ";database=" + strDBName);
            using (MySqlConnection objConn = new MySqlConnection(strConn))
            {
                objConn.Open();
                new MySqlCommand(strSql, objConn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Unlike exec, this always selects strDBName, so that database must exist. It returns the
        /// first column of the first row, or null when there are no rows.
        /// </summary>
        public static object scalar(string strSql, string strDBName)
        {
            string strConn = string.Format("server={0};port={1};uid={2};password={3};charset=utf8mb4;database={4}",
                Host, Port, User, Password, strDBName);
            using (MySqlConnection objConn = new MySqlConnection(strConn))
            {
                objConn.Open();
                return new MySqlCommand(strSql, objConn).ExecuteScalar();
            }
        }
    }
}
