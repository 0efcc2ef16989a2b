/*
 * Manages a MySQL connection and the per-project schema for the GW_Database model. openProject
 * connects, creates and selects the database, then runs stored-procedure and table scripts from
 * folders next to the executable. Every method shares the single MySqlConnection field, and many
 * of them check the m_bConnected flag, so openConnect (or openProject) has to run before queries.
 * Schema checks go through information_schema and are scoped to m_strDBName, which changeDatabase
 * sets. The remaining methods read and write the projects, projection and server tables, mostly
 * reporting failure through false, -1, empty strings, null lists or m_strError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;


namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// The connection all queries run on. openConnect creates it lazily from m_refService
        /// settings, and closeConnect sets it back to null so that a later openConnect builds a new
        /// one.
        /// </summary>
        private MySqlConnection m_refConn;

        /// <summary>
        /// Nothing is set up here; the connection is built on the first openConnect call.
        /// </summary>
        public GW_MySqlDatabase()
        {
        }


        /// <summary>
        /// Order matters. The project ID is stored first because createTablesOfDataBase uses it to
        /// build per-project table names. The database must exist before changeDatabase can select
        /// it, and it must be selected before table creation because existTable and the scripts
        /// work in the current database. Returns false at the first failing step without closing
        /// the connection.
        /// </summary>
        public override bool openProject(string strProjectID)
        {
            m_strProjectID = strProjectID;

            if (!openConnect())
            {
                return false;
            }

            // A database that existDB cannot find is created first; existDB also reports false for
            // a null or empty name.
            if (!existDB(m_strDBName))
            {
                if (!createDataBase(m_strDBName))
                {
                    return false;
                }
            }

            if (!changeDatabase(m_strDBName))
            {
                return false;
            }

            if (!createTablesOfDataBase(m_strDBName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true at once when the flag says connected, without checking the connection's
        /// real state. The connection string is built only when no connection object exists, so
        /// changed m_refService settings take effect only after closeConnect. On failure the
        /// exception text is kept in m_strError.
        /// </summary>
        public override bool openConnect()
        {
            if (m_bConnected)
            {
                return m_bConnected;
            }

            if (m_refConn == null)
            {
                // Allow User Variables lets command text use @variables, and the two zero-datetime
                // options let zero dates be read instead of failing. Connect Timeout is 30 seconds
                // and Default Command Timeout allows each command up to 1000 seconds.
                string strConnect = string.Format("server={0};uid={1};port={2};password={3};AllowUserVariables=True;Convert Zero Datetime=True;Allow Zero Datetime=True;charset=utf8;Connect Timeout=30;Default Command Timeout=1000", m_refService.m_strIp, m_refService.m_strUser, m_refService.m_strPort, m_refService.m_strPassword);
                m_refConn = new MySqlConnection(strConnect);
            }

            try
            {
                m_refConn.Open();
                m_bConnected = true;

                return true;

            }
            catch (Exception ex)
            {
                m_bConnected = false;
                m_strError = ex.Message;
                return false;
            }
        }

      
        /// <summary>
        /// Finds a database name not yet on the server: the default name when it is free, otherwise
        /// the default with the first free numeric suffix. Example: with default 'demo', and both
        /// 'demo' and 'demo1' present, i=1 finds 'demo1' taken and i=2 returns 'demo2'. Each probe
        /// is one existDB query, so the connection must already be open.
        /// </summary>
        public override string newDatabaseName()
        {
            string strNewDB = m_strDefaultDBName;

            if (existDB(m_strDefaultDBName))
            {
                for (uint i = 1; i < uint.MaxValue; i++)
                {
                    strNewDB = m_strDefaultDBName + i.ToString();
                    if (!existDB(strNewDB))
                    {
                        break;
                    }
                }
            }

            return strNewDB;
        }

        /// <summary>
        /// Refuses names that existDB does not find, so m_strDBName only changes to a database the
        /// server reports. The connection's current database and m_strDBName are updated together.
        /// </summary>
        public override bool changeDatabase(string strDB)
        {
            if (!existDB(strDB))
            {
                return false;
            }

            m_refConn.ChangeDatabase(strDB);
            m_strDBName = strDB;
            return true;
        }

        /// <summary>
        /// Needs an open connection. IF NOT EXISTS makes an already present database count as
        /// success; any server error returns false and no message is kept.
        /// </summary>
        public override bool createDataBase(string strDB)
        {
            if (!m_bConnected)
            {
                return false;
            }

            // 创建数据库
            string strCmd = string.Format("CREATE DATABASE IF NOT EXISTS `{0}`", (strDB ?? "").Replace("`", "``"));
            // The name is wrapped in backticks with inner backticks doubled, so it is read as one
            // identifier: a`b becomes `a``b`. A null name becomes empty.
            MySqlCommand cmd = new MySqlCommand(strCmd, m_refConn);
            try
            {
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike createDataBase there is no IF EXISTS here, so dropping a missing database raises
        /// a server error and returns false.
        /// </summary>
        public override bool deleteDataBase(string strDB)
        {
            if (!m_bConnected)
            {
                return false;
            }

            // 删除数据库
            string strCmd = string.Format("DROP DATABASE `{0}`", (strDB ?? "").Replace("`", "``"));
            MySqlCommand cmd = new MySqlCommand(strCmd, m_refConn);
            try
            {
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs every stored-procedure script on each call, then creates only the tables that
        /// existTable cannot find in the current database, then the project-suffixed tables.
        /// Results are combined with &amp;=, which evaluates its right side every time, so one
        /// failed script does not stop later ones but makes the whole call return false. Script
        /// paths are the executable's folder plus the prc/ or sql/ subfolder.
        /// </summary>
        public override bool createTablesOfDataBase(string strDB)
        {
            bool bRet = true;

            // 先创建表结构
            string strExePath = Application.ExecutablePath;
            string strPath = System.IO.Path.GetDirectoryName(strExePath);

            /////////////////////
            // 创建过程
            string strFile = strPath + Path.DirectorySeparatorChar + "prc/GETPICKID.sql";
            // callProcedure further down invokes procedures named CREATE_RANDOMLINE and
            // CREATE_DL_MODEL, so procedures with those names have to exist in this database by
            // then.
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/ADD_NEW_INTP_GROUP.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/CREATE_FAULT_TABLES.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/CREATE_PROJECT.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/CREATE_SURVEY.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/DELOBJECT.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/DROP_INTP_GROUP.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/DROP_PROJECT.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/DROP_SURVEY.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/DROP_FAULT_TABLES.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/INSERT_PICK.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/CREATE_RANDOMLINE.sql";
            bRet &= execSqlFile(strFile, "\r\n");

            strFile = strPath + Path.DirectorySeparatorChar + "prc/CREATE_DL_MODEL.sql";
            bRet &= execSqlFile(strFile, "\r\n");


            ///////////////////////////////
            // 下面需要判断软件的一些表是否创建了，是在没有被创建
            if (!existTable("PROJECTS"))
            {
                // Table checks use m_strDBName, which changeDatabase sets before openProject calls
                // this method; each create script runs only for a missing table.
                strFile = strPath + Path.DirectorySeparatorChar + "sql/createProjectsTable.sql";
                bRet &= execSqlFile(strFile, "\r\n");
            }

            if (!existTable("SURVEYS"))
            {
                strFile = strPath + Path.DirectorySeparatorChar + "sql/createSurveysTable.sql";
                bRet &= execSqlFile(strFile, "\r\n");
            }

            if (!existTable("WELL_CATEGORY"))
            {
                strFile = strPath + Path.DirectorySeparatorChar + "sql/createWellCategoryTable.sql";
                // The result is kept separately because category rows are loaded only right after
                // the table is created, so an existing table gets no duplicate rows from the icon
                // list.
                bool bCreated = execSqlFile(strFile, "\r\n");
                bRet &= bCreated;

                // Failures of single category inserts are not reflected in bRet.
                if (bCreated)
                {
                    //解析图标库，创建井类型
                    loadWellCategory();
                }
            }

            if (!existTable("UNIT_CODE"))
            {
                strFile = strPath + Path.DirectorySeparatorChar + "sql/createUnitCodeTable.sql";
                bRet &= execSqlFile(strFile, "\r\n");
            }

            if (!existTable("curve_unit_relation"))
            {
                strFile = strPath + Path.DirectorySeparatorChar + "sql/createCurveUnitRelationTable.sql";
                bRet &= execSqlFile(strFile, "\r\n");
            }

            if (!existTable("conclusion_type"))
            {
                strFile = strPath + Path.DirectorySeparatorChar + "sql/createConclusionTypeTable.sql";
                bRet &= execSqlFile(strFile, "\r\n");
            }

            if (!existTable("mineraltypes"))
            {
                strFile = strPath + Path.DirectorySeparatorChar + "sql/createMineralTypesTable.sql";
                bRet &= execSqlFile(strFile, "\r\n");
            }

            if (!existTable("lithologies"))
            {
                strFile = strPath + Path.DirectorySeparatorChar + "sql/createLithologiesTable.sql";
                bRet &= execSqlFile(strFile, "\r\n");
            }

            if (!existTable("minerals"))
            {
                strFile = strPath + Path.DirectorySeparatorChar + "sql/createMineralsTable.sql";
                bRet &= execSqlFile(strFile, "\r\n");
            }

            // 如果是项目创建数据库时，还需要创建以项目ID为后缀的表名
            if (m_strProjectID.Length > 0)
            {
                // Runs only when a project ID is set, and m_strProjectID must not be null here.
                // With project ID '7' the checks look for randomline7 and dl_model7, and each
                // missing table is built by its procedure with @prjId = '7'.
                if (!existTable("randomline" + m_strProjectID))
                {
                    MySqlParameter[] prcParas = { new MySqlParameter("@prjId", m_strProjectID) };
                    bRet &= callProcedure("CREATE_RANDOMLINE", prcParas);
                }

                if (!existTable("dl_model" + m_strProjectID))
                {
                    MySqlParameter[] prcParas = { new MySqlParameter("@prjId", m_strProjectID) };
                    bRet &= callProcedure("CREATE_DL_MODEL", prcParas);
                }
            }


            return bRet;
        }


        /// <summary>
        /// Errors from Close are swallowed, but Dispose still runs in finally. Afterwards the field
        /// and the flag are reset even if no connection existed, so the object is ready for a fresh
        /// openConnect.
        /// </summary>
        public override void closeConnect()
        {
            if (m_refConn != null)
            {
                try
                {
                    try
                    {
                        if (m_refConn.State != ConnectionState.Closed)
                        {
                            m_refConn.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                finally
                {
                    m_refConn.Dispose();
                }
            }

            m_refConn = null;
            m_bConnected = false;
        }

        /// <summary>
        /// Stores a category with an explicit ID and the icon file's bytes. When strIcon is null,
        /// empty or names no existing file, data stays null and the second branch inserts the row
        /// without c_icon. Only MySqlException is caught inside the insert blocks.
        /// </summary>
        bool addWellCategory(int nID,string strName, string strIcon)
        {
            byte[] data = null;
            if (strIcon != null)
            {
                if (strIcon.Length > 0)
                {
                    if (System.IO.File.Exists(strIcon))
                    {
                        FileStream fsIcon = File.Open(strIcon, FileMode.Open);
                        if (fsIcon != null)
                        {
                            // The buffer is sized to the whole file, which is read with one Read
                            // call and bound as the c_icon value.
                            data = new byte[fsIcon.Length];
                            fsIcon.Read(data, 0, (int)fsIcon.Length);
                            fsIcon.Close();
                        }
                    }
                }
            }

            if (data != null)
            {
                try
                {
                    MySqlCommand cmd = new MySqlCommand();
                    cmd.Connection = m_refConn;

                    // Values go in as parameters, so names containing quotes need no escaping.
                    string strSql = "INSERT INTO well_category(c_id,c_name,c_icon) VALUES (@c_id, @c_name,@c_icon);";
                    cmd.CommandText = strSql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@c_id", nID);
                    cmd.Parameters.AddWithValue("@c_name", strName ?? "");
                    cmd.Parameters.Add("@c_icon", data);
                    cmd.ExecuteNonQuery();

                    return true;
                }
                catch (MySql.Data.MySqlClient.MySqlException ex)
                {
                    string strMsg = ex.Message;
                    return false;
                }
            }
            else
            {
                try
                {
                    MySqlCommand cmd = new MySqlCommand();
                    cmd.Connection = m_refConn;
                    string strSql = "INSERT INTO well_category(c_id,c_name) VALUES (@c_id, @c_name);";
                    cmd.CommandText = strSql;
                    cmd.Parameters.AddWithValue("@c_id", nID);
                    cmd.Parameters.AddWithValue("@c_name", strName ?? "");
                    cmd.ExecuteNonQuery();

                    return true;
                }
                catch (MySql.Data.MySqlClient.MySqlException ex)
                {
                    string strMsg = ex.Message;

                    return false;
                }
            }
        }



        /// <summary>
        /// Reads welltype/typeicon next to the executable line by line; a missing file adds no
        /// categories. Each line is split on the marker CRACKKEY#, dropping empty pieces; the first
        /// piece is the icon base name and the second is the category name, and further pieces are
        /// ignored. Example: 'gasCRACKKEY#Gas well' adds name 'Gas well' with icon 'gas.png'. Lines
        /// with fewer than two pieces are skipped.
        /// </summary>
        void loadWellCategory()
        {
            string strExePath = Application.ExecutablePath;
            string strPath = System.IO.Path.GetDirectoryName(strExePath);
            string strFile = strPath + Path.DirectorySeparatorChar + "welltype/typeicon";
            if (File.Exists(strFile))
            {
                StreamReader sr = new StreamReader(strFile);
                string strLine;
                string[] strIconAndName;
                while (!sr.EndOfStream)
                {
                    strLine = sr.ReadLine();


                    strIconAndName = strLine.Split(new string[] { "CRACKKEY#" }, StringSplitOptions.RemoveEmptyEntries);
                    if (strIconAndName.Count() >= 2)
                    {
                        // This calls the two-argument overload, which stores the icon file name as
                        // text rather than the file's bytes.
                        addWellCategory(strIconAndName[1], strIconAndName[0] + ".png");
                    }
                }
                sr.Close();
            }
        }


        /// <summary>
        /// Leaves c_id to the table and puts strIcon into c_icon as a string; any exception returns
        /// false.
        /// </summary>
        bool addWellCategory(string strName, string strIcon)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                string strSql = "INSERT INTO well_category(c_name,c_icon) VALUES (@c_name, @c_icon);";
                cmd.CommandText = strSql;
                cmd.Parameters.AddWithValue("@c_name", strName ?? "");
                cmd.Parameters.AddWithValue("@c_icon", strIcon ?? "");
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// The INSERT names no columns, so the three values must match the order and count of
        /// unit_code's columns: id, description, domain.
        /// </summary>
        bool addUnitCode(int nID, string strDesp, string strDomain)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                string strSql = "INSERT INTO unit_code VALUES (@id, @desp, @domain);";
                cmd.CommandText = strSql;
                cmd.Parameters.AddWithValue("@id", nID);
                cmd.Parameters.AddWithValue("@desp", strDesp ?? "");
                cmd.Parameters.AddWithValue("@domain", strDomain ?? "");
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                string strMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Needs an open connection. The text that ReadStringFromFile returns is sent as one
        /// command in a single ExecuteNonQuery; an error returns false and keeps the message in
        /// m_strError.
        /// </summary>
        public override bool execSqlFile(string strSqlFileName, string strSeparator = "")
        {
            if (!m_bConnected)
            {
                return false;
            }

            bool bRet = false;
            string strSqlString = GW_Util.GW_UtilInterface.ReadStringFromFile(strSqlFileName, strSeparator);

            // 执行sql文件
            MySqlCommand cmd = m_refConn.CreateCommand();
            cmd.CommandText = strSqlString;

            try
            {
                cmd.ExecuteNonQuery();
                bRet = true;
            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Runs a stored procedure by name with CommandType.StoredProcedure, so the parameter names
        /// must match the procedure's argument names. Needs an open connection; an error goes to
        /// m_strError with a false return.
        /// </summary>
        public bool callProcedure(string strPrcName, MySqlParameter[] lstPrcParas)
        {
            if (!m_bConnected)
            {
                return false;
            }

            MySqlCommand cmd = m_refConn.CreateCommand();
            cmd.Parameters.AddRange(lstPrcParas);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandText = strPrcName;
            try
            {
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Null or empty names return false without a query. Otherwise it counts matching rows in
        /// information_schema.SCHEMATA, passing the name as a parameter. Query errors are not
        /// caught here, so the connection must be open.
        /// </summary>
        public override bool existDB(string strDB)
        {
            if (strDB == null)
            {
                return false;
            }

            if (strDB.Length == 0)
            {
                return false;
            }

            int nNum = 0;
            bool bRet = false;
            MySqlCommand cmd = m_refConn.CreateCommand();
            string strExist = "";
            strExist = "SELECT COUNT(*) FROM information_schema.SCHEMATA  WHERE SCHEMA_NAME  = @dbName";
            cmd.CommandText = strExist;
            cmd.Parameters.AddWithValue("@dbName", strDB);
            // COUNT(*) is converted through ToString and int.Parse, giving 0 or 1 for a schema
            // name.
            string strFind = cmd.ExecuteScalar().ToString();
            nNum = int.Parse(strFind);
            if (nNum > 0)
            {
                bRet = true;
            }
            cmd.Dispose();
            return bRet;
        }

        /// <summary>
        /// Same pattern as existDB, but limited to the schema named by m_strDBName, so the answer
        /// depends on the database chosen by changeDatabase.
        /// </summary>
        public override bool existTable(string strTableName)
        {
            if (strTableName == null)
            {
                return false;
            }

            if (strTableName.Length == 0)
            {
                return false;
            }

            int nNum = 0;
            bool bRet = false;
            MySqlCommand cmd = m_refConn.CreateCommand();
            string strExist = "";
            strExist = "SELECT COUNT(*) FROM information_schema.Tables WHERE TABLE_NAME = @tableName and TABLE_SCHEMA = @dbName";
            cmd.CommandText = strExist;
            cmd.Parameters.AddWithValue("@tableName", strTableName);
            cmd.Parameters.AddWithValue("@dbName", m_strDBName ?? "");
            string strFind = cmd.ExecuteScalar().ToString();
            nNum = int.Parse(strFind);
            if (nNum > 0)
            {
                bRet = true;
            }
            cmd.Dispose();
            return bRet;
        }




        public override int createProject(string name, string path, string area, string desc, out string errMsg)
        {
            int nID = -1;
            errMsg = "项目创建失败！";
            if (!m_bConnected)
            {
                return nID;
            }

            string strSql;
            MySqlCommand cmd = m_refConn.CreateCommand();
            try
            {
                strSql = "INSERT INTO PROJECTS ( NAME,PATH, AREA, NOTE)" +
                    " VALUES ( @NAME,@PATH, @AREA, @NOTE )";

                cmd.Parameters.Clear();
                cmd.Parameters.Add(new MySqlParameter("@NAME", name));
                cmd.Parameters.Add(new MySqlParameter("@PATH", path));
                cmd.Parameters.Add(new MySqlParameter("@AREA", area));
                cmd.Parameters.Add(new MySqlParameter("@NOTE", desc));

                cmd.CommandType = CommandType.Text;
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();

                // LastInsertedId is a long and is narrowed to int here.
                nID = (int)cmd.LastInsertedId;


                if (nID != -1)
                {
                    // The procedure does not run if the insert throws, because control jumps to
                    // the catch first.
                    MySqlParameter[] prcParas = { new MySqlParameter("@segyid", nID.ToString())};
                    if (!callProcedure("CREATE_PROJECT", prcParas))
                    {
                        nID = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                nID = -1;
            }
            finally
            {
                cmd.Dispose();
            }

            if (nID != -1)
            {
                errMsg = "创建项目成功！";
            }
            else
            {
                errMsg = "创建项目失败！";
            }

            return nID;
        }

        /// <summary>
        /// -1 is rejected because createProject uses it for failure. DROP_PROJECT gets the ID as a
        /// string and the current database name.
        /// </summary>
        public override bool deleteProject(int nProjectID)
        {
            if (!m_bConnected || nProjectID == -1)
            {
                return false;
            }

            MySqlParameter[] prcParas = { new MySqlParameter("@segyid", nProjectID.ToString()),
                                          new MySqlParameter("@DBName", m_strDBName)};
            return callProcedure("DROP_PROJECT", prcParas);
        }


        /// <summary>
        /// Builds 'SRID^description' pairs joined by '|' and ordered by SRID: rows (3857,'Web') and
        /// (4326,'WGS 84') give '3857^Web|4326^WGS 84'. strConn is empty before the first pair and
        /// '|' after it, so there is no leading separator. An empty table, any error and a NULL
        /// description all return an empty string.
        /// </summary>
        public override string getAllSRIDs()
        {
            ArrayList arrICBuffer = new ArrayList();
            arrICBuffer.Clear();
            StringBuilder sb = new StringBuilder();
            try
            {
                string strCmd = "";
                strCmd = string.Format("SELECT SRID, PRJECTION_DESC FROM PROJECTION order by SRID");
                MySqlCommand cmd = new MySqlCommand(strCmd, m_refConn);
                MySqlDataReader reader = cmd.ExecuteReader();
                string strConn = "";
                while (reader.Read())
                {
                    int nSRID = reader.GetInt32(0);
                    string strSridDesc = reader.GetString(1);

                    sb.AppendFormat("{0}{1}^{2}", strConn, nSRID, strSridDesc);
                    strConn = "|";
                }

                reader.Close();

                return sb.ToString();
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                return "";
            }
            catch (Exception ex)
            {
                return "";
            }
        }


        /// <summary>
        /// Same encoding as getAllSRIDs, with 'ID^name' pairs and the newest CREATEDATE first; an
        /// empty table, a failed query or a NULL name gives an empty string.
        /// </summary>
        public override string getAllProjects()
        {
            ArrayList arrICBuffer = new ArrayList();
            arrICBuffer.Clear();
            StringBuilder sb = new StringBuilder();
            try
            {
                string strCmd = "";
                strCmd = string.Format("SELECT ID, Name  FROM PROJECTS order by CREATEDATE desc");
                MySqlCommand cmd = new MySqlCommand(strCmd, m_refConn);
                MySqlDataReader reader = cmd.ExecuteReader();
                string strConn = "";
                while (reader.Read())
                {
                    int nPrjID = reader.GetInt32(0);
                    string strPrjName = reader.GetString(1);

                    sb.AppendFormat("{0}{1}^{2}", strConn, nPrjID, strPrjName);
                    strConn = "|";
                }
                
                reader.Close();

                return sb.ToString();
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                return "";
            }
            catch (Exception ex)
            {
                return "";
            }
        }







        /// <summary>
        /// Maps each nwgi_servers row to a ServerEntity in ID order. Columns are read by position,
        /// so the select list order must match the getters. A NULL in any column makes its getter
        /// throw, and then the method returns null with the message in errMsg; an empty table
        /// returns an empty list.
        /// </summary>
        public override List<NWGIBaseObj.Item.ServerEntity> getServerInfo(out string errMsg)
        {
            errMsg = "";

            MySqlDataReader reader = null;
            try
            {
                string strCmd = "";
                strCmd = string.Format(" select id, name, ip, createdate, note, status from nwgi_servers order by id");
                MySqlCommand cmd = new MySqlCommand(strCmd, m_refConn);
                reader = cmd.ExecuteReader();

                List<NWGIBaseObj.Item.ServerEntity> retList = new List<NWGIBaseObj.Item.ServerEntity>();

                while (reader.Read())
                {
                    NWGIBaseObj.Item.ServerEntity bean = new NWGIBaseObj.Item.ServerEntity();
                    bean.ServerId =   reader.GetInt32(0);
                    bean.ServerName =  reader.GetString(1);
                    bean.ServerIP =    reader.GetString(2);
                    bean.CreateDate =  reader.GetDateTime(3);
                    bean.Desc =  reader.GetString(4); 
                    bean.Status =  reader.GetInt32(5); 

                    retList.Add(bean);
                }

                reader.Close();
                reader.Dispose();

                return retList;

            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
            finally
            {
                // Closes the reader when an exception skipped the normal close; an open reader
                // would block further commands on this connection.
                if (reader != null)
                    reader.Close();
            }
        }







        #region 项目相关

        /// <summary>
        /// Clears the list and refills it from every projects row. A row is added only when id,
        /// name, path and createdate are all non-NULL, and a NULL area or note becomes an empty
        /// string. A NULL path ends the read loop so later rows are not read, while a NULL id, name
        /// or createdate skips just that row. Errors are swallowed, and the result is true only if
        /// at least one project was added.
        /// </summary>
        public override bool getProjectInfo(ref List<GW_Util.gw_project_info> lstProject)
        {
            if (lstProject == null)
            {
                return false;
            }
            if (!m_bConnected)
            {
                return false;
            }

            lstProject.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSql = "select * from projects";
                cmd.CommandText = strSql;
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    GW_Util.gw_project_info gwProject = new GW_Util.gw_project_info();
                    if (!reader.IsDBNull(reader.GetOrdinal("id")))
                    {
                        gwProject.m_nID = reader.GetInt32("id");
                        if (!reader.IsDBNull(reader.GetOrdinal("name")))
                        {
                            gwProject.m_strName = reader.GetString("name");
                            if (reader.IsDBNull(reader.GetOrdinal("path")))
                            {
                                break;
                            }

                            gwProject.m_strPath = reader.GetString("path");
                            if (reader.IsDBNull(reader.GetOrdinal("area")))
                            {
                                gwProject.m_strArea = "";
                            }
                            else
                            {
                                gwProject.m_strArea = reader.GetString("area");
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("createdate")))
                            {
                                try
                                {
                                    // A createdate that cannot be read as a DateTime falls back to
                                    // the current time instead of dropping the row.
                                    gwProject.m_refCreateDate = reader.GetDateTime("createdate");
                                }
                                catch (Exception)
                                {
                                    gwProject.m_refCreateDate = DateTime.Now;
                                }
                                if (reader.IsDBNull(reader.GetOrdinal("note")))
                                {
                                    gwProject.m_strNote = "";
                                }
                                else
                                {
                                    gwProject.m_strNote = reader.GetString("note");
                                }
                                lstProject.Add(gwProject);
                            }
                        }
                    }
                }
                reader.Close();

            }
            catch (Exception ex)
            {
            }

            return (lstProject.Count > 0);
        }

        /// <summary>
        /// Fills objInfo from the first row with the given ID and returns true only when id, name,
        /// path and createdate are all present. A NULL in one of those returns false, leaving the
        /// fields read before it already set in objInfo. The ID is an int and goes into the SQL
        /// text directly.
        /// </summary>
        public override bool getProjectInfo(int nPrjID, ref GW_Util.gw_project_info objInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }

            bool bRet = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSql = "select * from projects where id = " + nPrjID.ToString() ;
                cmd.CommandText = strSql;
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (reader.IsDBNull(reader.GetOrdinal("id")))
                    {
                        break;
                    }

                    objInfo.m_nID = reader.GetInt32("id");
                    if (reader.IsDBNull(reader.GetOrdinal("name")))
                    {
                        break;
                    }

                    objInfo.m_strName = reader.GetString("name");
                    if (reader.IsDBNull(reader.GetOrdinal("path")))
                    {
                        break;
                    }

                    objInfo.m_strPath = reader.GetString("path");
                    if (reader.IsDBNull(reader.GetOrdinal("area")))
                    {
                        objInfo.m_strArea = "";
                    }
                    else
                    {
                        objInfo.m_strArea = reader.GetString("area");
                    }

                    if (reader.IsDBNull(reader.GetOrdinal("createdate")))
                    {
                        break;
                    }

                    try
                    {
                        objInfo.m_refCreateDate = reader.GetDateTime("createdate");
                    }
                    catch (Exception)
                    {
                        objInfo.m_refCreateDate = DateTime.Now;
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("note")))
                    {
                        objInfo.m_strNote = "";
                    }
                    else
                    {
                        objInfo.m_strNote = reader.GetString("note");
                    }

                    bRet = true;
                    break;
                }
                reader.Close();
            }
            catch (Exception ex)
            {
            }

            return bRet;
        }

        /// <summary>
        /// Same as the overload that takes an ID, but looks up m_strProjectID, the ID stored by
        /// openProject, as a parameter; a null ID is sent as an empty string.
        /// </summary>
        public override bool getProjectInfo(ref GW_Util.gw_project_info objInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }

            bool bRet = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSql = "select * from projects where id = @id";
                cmd.CommandText = strSql;
                cmd.Parameters.AddWithValue("@id", m_strProjectID ?? "");
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (reader.IsDBNull(reader.GetOrdinal("id")))
                    {
                        break;
                    }

                    objInfo.m_nID = reader.GetInt32("id");
                    if (reader.IsDBNull(reader.GetOrdinal("name")))
                    {
                        break;
                    }

                    objInfo.m_strName = reader.GetString("name");
                    if (reader.IsDBNull(reader.GetOrdinal("path")))
                    {
                        break;
                    }

                    objInfo.m_strPath = reader.GetString("path");
                    if (reader.IsDBNull(reader.GetOrdinal("area")))
                    {
                        objInfo.m_strArea = "";
                    }
                    else
                    {
                        objInfo.m_strArea = reader.GetString("area");
                    }

                    if (reader.IsDBNull(reader.GetOrdinal("createdate")))
                    {
                        break;
                    }

                    try
                    {
                        objInfo.m_refCreateDate = reader.GetDateTime("createdate");
                    }
                    catch (Exception)
                    {
                        objInfo.m_refCreateDate = DateTime.Now;
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("note")))
                    {
                        objInfo.m_strNote = "";
                    }
                    else
                    {
                        objInfo.m_strNote = reader.GetString("note");
                    }

                    bRet = true;
                    break;
                }
                reader.Close();
            }
            catch (Exception ex)
            {
            }

            return bRet;
        }



        /// <summary>
        /// Counts projects with exactly this name. Returns true for one or more and false for none,
        /// when not connected or on any error, so a false result does not prove the name is free.
        /// </summary>
        public override bool isExistedProject(string strName)
        {
            if (!m_bConnected)
            {
                return false;
            }

            bool bRet = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSql = "select count(*) as RecNum from projects where NAME=@NAME";
                cmd.CommandText = strSql;
                cmd.Parameters.AddWithValue("@NAME", strName ?? "");
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int nRecNum = reader.GetInt32("RecNum");

                    if (nRecNum > 0)
                    {
                        bRet = true;
                    }
                    else
                    {
                        bRet = false;
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
            }

            return bRet;
        }


        /// <summary>
        /// Parameterized update of one project's path. Returns true whenever the statement runs,
        /// even if no row has that ID, because the affected-row count is not checked. A null path
        /// is stored as an empty string.
        /// </summary>
        public override bool updateProjectPath(int nProjectID, string strPath)
        {
            string strSql;
            try
            {
                strSql = "update projects set path=@path where ID = @id";
                MySqlCommand cmd = new MySqlCommand(strSql, m_refConn);
                cmd.Parameters.AddWithValue("@path", strPath ?? "");
                cmd.Parameters.AddWithValue("@id", nProjectID);
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Same as updateProjectPath but for the name column, with the same true result when no row
        /// matches.
        /// </summary>
        public override bool updateProjectName(int nProjectID, string strName)
        {
            string strSql;
            try
            {
                strSql = "update projects set name=@name where ID = @id";
                MySqlCommand cmd = new MySqlCommand(strSql, m_refConn);
                cmd.Parameters.AddWithValue("@name", strName ?? "");
                cmd.Parameters.AddWithValue("@id", nProjectID);
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
                return false;
            }
        }

        #endregion


    }
}
