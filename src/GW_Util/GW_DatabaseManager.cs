/*
 * Lists the user databases on the MySQL service flagged active in the service manager. It takes
 * the first active service of type MySQL and connects at server level with its host, port, user
 * and password. It then runs SHOW DATABASES and drops the four built-in schemas. A new connection
 * is opened on every call.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace GW_Util
{
    /// <summary>
    /// 数据库列表：当前MySQL服务（GW_DBServiceManager中标记为当前的服务）上的用户数据库
    /// </summary>
    public class GW_DatabaseManager
    {
        private static GW_DatabaseManager m_refInstance = null;

        public static GW_DatabaseManager instance()
        {
            if (m_refInstance == null)
            {
                m_refInstance = new GW_DatabaseManager();
            }
            return m_refInstance;
        }

        public List<string> getDatabaseList()
        {
            List<string> lstName = new List<string>();
            gw_db_service objService = GW_DBServiceManager.instance().getServiceList(GW_DATABASE_TYPE.MySQL).Find(x => x.m_bActive);
            // With no active MySQL service, an empty list is returned without connecting.
            if (objService == null)
            {
                return lstName;
            }
            // No database is named in the connection string, so the connection is to the server as
            // a whole.
            string strConn = string.Format("server={0};port={1};user id={2};password={3};",
                objService.m_strIp, objService.m_strPort, objService.m_strUser, objService.m_strPassword);
            try
            {
                using (MySqlConnection objConn = new MySqlConnection(strConn))
                {
                    objConn.Open();
                    MySqlCommand objCmd = new MySqlCommand("SHOW DATABASES", objConn);
                    using (MySqlDataReader objReader = objCmd.ExecuteReader())
                    {
                        while (objReader.Read())
                        {
                            string strName = objReader.GetString(0);
                            if (strName != "information_schema" && strName != "mysql" &&
                                strName != "performance_schema" && strName != "sys")
                            {
                                lstName.Add(strName);
                            }
                        }
                    }
                }
            }
            catch (MySqlException)
            {
            }
            return lstName;
        }
    }
}
