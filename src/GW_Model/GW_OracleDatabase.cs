/*
 * Implements the Oracle back end of the GW_Database base class, using one Devart OracleConnection
 * that every query method shares. openProject records the project id and calls openConnect, which
 * takes its credentials from the service settings, lets a config file override them, and opens the
 * connection. The read methods build either caret- and pipe-delimited strings or lists of project
 * and survey records, and most of them return false or an empty result rather than throwing.
 * addNewSeismicSurvey writes a survey row and runs a stored procedure inside one transaction.
 * closeConnect disposes the connection so that the next openConnect builds a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;

using GW_Util;
using Devart.Data.Oracle;
using NWGIBaseObj.Item;

namespace GW_Model
{
    public partial class GW_OracleDatabase : GW_Database
    {
        /// <summary>
        /// The single connection used by every method here. It is null until openConnect runs and
        /// is set back to null by closeConnect; the query methods assume it is already open.
        /// </summary>
        private OracleConnection m_refConn = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_OracleDatabase()
        {
        }
        /// <summary>
        /// 打开数据库
        /// </summary>
        /// <param name="strProjectID"></param>
        /// <returns></returns>
        public override bool openProject(string strProjectID)
        {
            // The project id is stored before connecting; openConnect itself does not read it, so
            // the connection does not depend on which project is opened.
            m_strProjectID = strProjectID;
            return openConnect();
        }
        /// <summary>
        /// 连接数据库
        /// </summary>
        /// <returns></returns>
        public override bool openConnect()
        {
            // Once a connection object exists, the cached flag is returned and no reconnect is
            // attempted. A failed Open therefore keeps returning false on later calls until
            // closeConnect clears m_refConn.
            if (m_refConn != null)
            {
                return m_bConnected;
            }
            if (m_refConn == null)
            {
                m_refConn = new OracleConnection();
            }
            // The literals given to uid, pw, ip and port are replaced by the service settings just
            // below, so db is the only value whose literal default survives when no config file
            // exists.
            string uid = "ELRODEX";
            string pw = "<password>";
            string ip = "203.0.113.10";
            string port = "1521";
            uid = m_refService.m_strUser;
            pw = m_refService.m_strPassword;
            ip = m_refService.m_strIp;
            port = m_refService.m_strPort;
            string db = "orcl";
            
            // Starts true so that a missing config file still leads to a connection attempt with
            // the service settings; only a malformed line in an existing file turns it false.
            bool bFind = true;
            // The existence check and the reader both resolve the same relative path against the
            // process's current directory, not the executable's folder.
            string strPath = Path.GetFullPath("../Config/DBInfo.dat");
            if (File.Exists(strPath))
            {
                // The file is read as GB2312 text and must hold five lines in a fixed order: host,
                // port, user, password, service name. Each line is read as key=value.
                StreamReader sr = new StreamReader("../Config/DBInfo.dat", System.Text.Encoding.GetEncoding("gb2312"));
                string strLine = sr.ReadLine();
                // Splitting on '=' with empty entries removed keeps the piece after the first '=';
                // for example "PORT=1521" gives ["PORT","1521"]. A value that itself contains '='
                // is cut at that sign, so "PW=a=b" yields "a".
                string[] strTemp = strLine.Split(new Char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (strTemp.Length >= 2)
                {
                    ip = strTemp[1];
                }
                else
                {
                    // A line with no value after '=' leaves the earlier setting in place but marks
                    // the whole file as unusable, which stops the connection attempt below.
                    bFind = false;
                }
                strLine = sr.ReadLine();
                strTemp = strLine.Split(new Char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (strTemp.Length >= 2)
                {
                    port = strTemp[1];
                }
                else
                {
                    bFind = false;
                }
                strLine = sr.ReadLine();
                strTemp = strLine.Split(new Char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (strTemp.Length >= 2)
                {
                    uid = strTemp[1];
                }
                else
                {
                    bFind = false;
                }
                strLine = sr.ReadLine();
                strTemp = strLine.Split(new Char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (strTemp.Length >= 2)
                {
                    pw = strTemp[1];
                }
                else
                {
                    bFind = false;
                }
                strLine = sr.ReadLine();
                strTemp = strLine.Split(new Char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (strTemp.Length >= 2)
                {
                    db = strTemp[1];
                }
                else
                {
                    bFind = false;
                }
                sr.Close();
            }
            // Any malformed line returns false here without trying the server and without showing
            // a message.
            if (!bFind)
            {
                m_bConnected = false;
                return m_bConnected;
            }
            // Builds a full TNS descriptor inline, so no tnsnames.ora entry is needed; HOST, PORT
            // and SERVICE_NAME come from the values chosen above.
            m_refConn.ConnectionString = "Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=" + ip + ")(PORT=" + port + "))(CONNECT_DATA=(SERVICE_NAME=" + db + ")));Persist Security Info=True;User ID=" + uid + ";Password=" + pw + ";";

            try
            {
                // Unicode mode is set before Open so that it applies to the session being opened.
                m_refConn.Unicode = true;
                m_refConn.Open();
                bFind = true;
                m_bConnected = true;
            }
            catch (System.Exception ex)
            {
                bFind = false;
                m_bConnected = false;
                // A failed open is shown to the user in a message box and reported only as false.
                // The connection object stays non-null, which is why the early return above then
                // keeps returning false.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return m_bConnected;
        }
        /// <summary>
        /// 解除数据库连接
        /// </summary>
        public override void closeConnect()
        {
            // Calling this when nothing is open is harmless; only the flag is reset.
            if (m_refConn != null)
            {
                try
                {
                    // Close is skipped when the connection is already closed, and a close error is
                    // shown but does not stop the cleanup.
                    if (m_refConn.State != ConnectionState.Closed)
                        m_refConn.Close();
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    // Disposing and nulling in finally means the next openConnect always builds a
                    // fresh connection object and re-reads the settings.
                    m_refConn.Dispose();
                    m_refConn = null;
                }
            }
            m_bConnected = false;
        }
        /// <summary>
        /// 验证数据库是否存在
        /// </summary>
        /// <param name="strDB"></param>
        /// <returns></returns>
        public override bool existDB(string strDB)
        {
            // Always returns false for any name.
            return false;
        }
        /// <summary>
        /// 检查表格是否存在
        /// </summary>
        /// <param name="strTableName"></param>
        /// <returns></returns>
        public override bool existTable(string strTableName)
        {
            // Null and empty names return false before any database call. Any other name needs an
            // open connection, because m_refConn is used directly.
            if (strTableName == null)
            {
                return false;
            }
            if (strTableName.Length == 0)
            {
                return false;
            }
            int nTableCount = 0;
            bool bFind = false;
            OracleCommand objComm = m_refConn.CreateCommand();
            string strSql;
            // User_Tables lists only the tables owned by the connected user, and upper() matches
            // Oracle's uppercase storage of unquoted names; for example "surveys" is compared as
            // "SURVEYS".
            strSql = "SELECT COUNT(*) FROM User_Tables WHERE table_name = upper(:tableName)";
            objComm.CommandText = strSql;
            objComm.Parameters.Add("tableName", strTableName);
            nTableCount = Int32.Parse(objComm.ExecuteScalar().ToString());
            if (nTableCount > 0)
            {
                bFind = true;
            }
            objComm.Dispose();
            return bFind;
        }
        /// <summary>
        /// 创建Projects表
        /// </summary>
        /// <returns></returns>
        public override bool createProjectsTable()
        {
            // Returns true without creating anything.
            return true;
        }
        /// <summary>
        /// 创建Surveys表
        /// </summary>
        /// <returns></returns>
        public override bool createSurveysTable()
        {
            // Returns true without creating anything.
            return true;
        }
        /// <summary>
        /// 创建Projection表
        /// </summary>
        /// <returns></returns>
        public override bool createProjectionTable()
        {
            // Returns true without creating anything.
            return true;
        }
        /// <summary>
        /// 创建项目数据库
        /// </summary>
        /// <param name="name">项目名称</param>
        /// <param name="path">项目目录</param>
        /// <param name="area">所属工区</param>
        /// <param name="desc">项目描述</param>
        /// <param name="errMsg">输出结果</param>
        /// <returns></returns>
        public override int createProject(string name, string path, string area, string desc, out string errMsg)
        {
            // Always fails with -1 and a fixed failure message; no project row is written.
            errMsg = "项目创建失败！";
            return -1;
        }
         /// <summary>
        /// 取得坐标系信息
        /// </summary>
        /// <returns>返回格式 参号^参号描述|参号^参号描述|...</returns>
        public override string getAllSRIDs()
        {
            ArrayList lstWellPath = new ArrayList();
            lstWellPath.Clear();
            // The result is "srid^description" pairs joined by '|'. Rows (1,"X") and (2,"Y") give
            // "1^X|2^Y".
            StringBuilder stbResult = new StringBuilder();
            try
            {
                string strSql = "";
                strSql = string.Format("SELECT SRID, PRJECTION_DESC FROM PROJECTION order by SRID");
                OracleCommand objComm = new OracleCommand(strSql, m_refConn);
                OracleDataReader objReader = objComm.ExecuteReader();
                // The separator starts empty so that the first pair has no leading '|', and it
                // becomes '|' after the first row.
                string strSplit = "";
                while (objReader.Read())
                {
                    int nSrid = objReader.GetInt32(0);
                    string strDesc = objReader.GetString(1);

                    stbResult.AppendFormat("{0}{1}^{2}", strSplit, nSrid, strDesc);
                    strSplit = "|";
                }
                objReader.Close();
                return stbResult.ToString();
            }
            catch (OracleException )
            {
                // Any error, including a lost connection, gives the same empty string as an empty
                // table, so callers cannot tell the two cases apart.
                return "";
            }
            catch (System.Exception )
            {
                return "";
            }
        }
        /// <summary>
        /// 取得项目信息
        /// </summary>
        /// <returns>返回格式 项目ID^项目名|项目ID^项目名|...</returns>
        public override string getAllProjects()
        {
            ArrayList lstWellPath = new ArrayList();
            lstWellPath.Clear();
            StringBuilder stbResult = new StringBuilder();
            try
            {
                string strSql = "";
                // Newest projects come first because of the descending CREATEDATE order; the
                // output format is "id^name|id^name".
                strSql = string.Format("SELECT ID, Name  FROM PROJECTS order by CREATEDATE desc");
                OracleCommand objComm = new OracleCommand(strSql, m_refConn);
                OracleDataReader objReader = objComm.ExecuteReader();
                string strSplit = "";
                while (objReader.Read())
                {
                    int nProjectID = objReader.GetInt32(0);
                    string strName = objReader.GetString(1);

                    stbResult.AppendFormat("{0}{1}^{2}", strSplit, nProjectID, strName);
                    strSplit = "|";
                }
                objReader.Close();
                return stbResult.ToString();
            }
            catch (OracleException)
            {
                // Errors collapse to an empty string, exactly as in getAllSRIDs.
                return "";
            }
            catch (System.Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns a list, which may be empty, on success, or null with errMsg set on any
        /// exception. The column reads have no null checks, so a NULL in, for example, the note
        /// column of any row makes the whole call return null.
        /// </summary>
        public override List<ServerEntity> getServerInfo(out string errMsg)
        {
            errMsg = "";
            try
            {
                string strSql = " select id, name, ip, createdate, note, status from servers order by id";
                OracleCommand objComm = new OracleCommand(strSql, m_refConn);
                OracleDataReader objReader = objComm.ExecuteReader();
                List<ServerEntity> lstReturn = new List<ServerEntity>();
                while (objReader.Read())
                {
                    ServerEntity refItem = new ServerEntity();
                    refItem.ServerId = objReader.GetInt32(0);
                    refItem.ServerName = objReader.GetString(1);
                    refItem.ServerIP = objReader.GetString(2);
                    refItem.CreateDate = objReader.GetDateTime(3);
                    refItem.Desc = objReader.GetString(4);
                    refItem.Status = objReader.GetInt32(5);
                    lstReturn.Add(refItem);
                }
                objReader.Close();
                // The command object is not disposed here; only the reader is closed and disposed.
                objReader.Dispose();
                return lstReturn;
            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 取得项目信息
        /// </summary>
        /// <param name="lstProject">项目列表</param>
        public override bool getProjectInfo(ref List<gw_project_info> lstProject)
        {
            // A null list or a closed connection returns false without touching the list;
            // otherwise the list is cleared before it is filled.
            if (lstProject == null)
            {
                return false;
            }

            if (!m_bConnected)
            {
                return false;
            }
            lstProject.Clear();
            OracleCommand objComm = m_refConn.CreateCommand();
            string strSql = "select id, name,path, area, createdate, note from projects";
            objComm.CommandText = strSql;
            OracleDataReader objReader = objComm.ExecuteReader();
            while (objReader.Read())
            {
                gw_project_info infoProject = new gw_project_info();
                // A row with NULL id, name, path or createdate is skipped entirely. NULL area and
                // note become empty strings instead.
                if(objReader.IsDBNull("id"))
                {
                    continue;
                }
                infoProject.m_nID = objReader.GetInt32("id");
                if(objReader.IsDBNull("name"))
                {
                    continue;
                }
                infoProject.m_strName = objReader.GetString("name");
                if(objReader.IsDBNull("path"))
                {
                    continue;
                }
                infoProject.m_strPath = objReader.GetString("path");
                if (objReader.IsDBNull("area"))
                {
                    infoProject.m_strArea = "";
                }
                else
                {
                    infoProject.m_strArea = objReader.GetString("area");
                }
                if(objReader.IsDBNull("createdate"))
                {
                    continue;
                }
                infoProject.m_refCreateDate = objReader.GetDateTime("createdate");
                if (objReader.IsDBNull("note"))
                {
                    infoProject.m_strNote = "";
                }
                else
                {
                    infoProject.m_strNote = objReader.GetString("note");
                }
                lstProject.Add(infoProject);
            }
            objReader.Close();
            // True only when at least one row passed the null checks, so a table whose rows all
            // lack a path gives false.
            return lstProject.Count > 0;
        }
        /// <summary>
        /// 取得指定项目信息
        /// </summary>
        /// <param name="nPrjID">项目ID</param>
        /// <returns></returns>
        public override bool getProjectInfo(int nPrjID, ref gw_project_info objInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }
            bool bFind = false;
            OracleCommand objComm = m_refConn.CreateCommand();
            // The id is an int formatted into the SQL text, so only digits and a minus sign can
            // appear there.
            string strSql = "select id, name,path, area, createdate, note from projects where id = " + nPrjID.ToString();
            objComm.CommandText = strSql;
            OracleDataReader objReader = objComm.ExecuteReader();
            while (objReader.Read())
            {
                // Only the first row is used. A NULL id, name or createdate breaks out with false,
                // and objInfo may already hold the fields set before that point.
                if (objReader.IsDBNull("id"))
                {
                    break;
                }
                objInfo.m_nID = objReader.GetInt32("id");
                if (objReader.IsDBNull("name"))
                {
                    break;
                }
                objInfo.m_strName = objReader.GetString("name");
                if (objReader.IsDBNull("path"))
                {
                    // A NULL path moves on to the next row instead of breaking; when ids are
                    // unique there is none, so the loop ends with false.
                    continue;
                }
                objInfo.m_strPath = objReader.GetString("path");
                if (objReader.IsDBNull("area"))
                {
                    objInfo.m_strArea = "";
                }
                else
                {
                    objInfo.m_strArea = objReader.GetString("area");
                }
                if (objReader.IsDBNull("createdate"))
                {
                    break;
                }
                objInfo.m_refCreateDate = objReader.GetDateTime("createdate");
                if (objReader.IsDBNull("note"))
                {
                    objInfo.m_strNote = "";
                }
                else
                {
                    objInfo.m_strNote = objReader.GetString("note");
                }
                bFind = true;
                break;
            }
            objReader.Close();
            return bFind;
        }
        /// <summary>
        /// 插入新的地震工区
        /// </summary>
        /// <param name="nProjectID">项目ID</param>
        /// <param name="nSurveyID">工区号</param>
        /// <param name="strName">工区名称</param>
        /// <param name="strPath">工区路径</param>
        /// <param name="nInLineMin">in线最小值</param>
        /// <param name="nInLineMax">in线最大值</param>
        /// <param name="nXLineMin">xline最小值</param>
        /// <param name="nXLineMax">xline最大值</param>
        /// <param name="fInLineAzi">in线方位角</param>
        /// <param name="fXLineAzi">xline方位角</param>
        /// <param name="fCdpDis">cdp距离</param>
        /// <param name="fLineDis">道距</param>
        /// <param name="nInLineNum">总inline数</param>
        /// <param name="nXLineNum">总xline数</param>
        /// <param name="strBoundary">边界值</param>
        /// <param name="nInLineInc">inline步长</param>
        /// <param name="nXLineInc">xline步长</param>
        /// <param name="fOriX">原点X</param>
        /// <param name="fOriY">原点Y</param>
        /// <param name="strSurveyYear">年份</param>
        /// <param name="nProjectType">项目类型</param>
        /// <param name="nSRID">投影系编号</param>
        /// <param name="fDatum">基准面</param>
        /// <param name="fReplaceVel">速度</param>
        /// <param name="nOffsetX">X偏移量</param>
        /// <param name="nOffsetY">Y偏移量</param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public override bool addNewSeismicSurvey(int nProjectID, int nSurveyID, string strName, string strPath,
                                                 int nInLineMin, int nInLineMax, int nXLineMin, int nXLineMax, float fInLineAzi, float fXLineAzi, float fCdpDis, float fLineDis,
                                                 int nInLineNum, int nXLineNum, string strBoundary, int nInLineInc, int nXLineInc, float fOriX, float fOriY, string strSurveyYear, int nProjectType,
                                                 int nSRID, float fDatum, float fReplaceVel, int nOffsetX, int nOffsetY, string strServerIP, out string errMsg)
        {
            errMsg = "";
            // The caller supplies the survey id and it is inserted as is; no sequence or lookup is
            // used.
            int nNewSurveyID = nSurveyID;
            OracleCommand objComm = null;
            OracleTransaction myTrans = null;
            try
            {
                // The insert and the stored procedure share one transaction, so a failure in
                // either one rolls back the survey row as well.
                myTrans = m_refConn.BeginTransaction();
                objComm = new OracleCommand();
                objComm.Connection = m_refConn;
                objComm.Transaction = myTrans;
                string strSql = "";

                strSql = "INSERT INTO SURVEYS(ID,PROJECTID,NAME,SE_PATH,INLINEMIN,INLINEMAX,CROSSLINEMIN,CROSSLINEMAX,INLINEAZIMUTH,CROSSLINEAZIMUTH,DEMISION,CDP_DISTANCE,LINE_DISTANCE,INLINENUM,CROSSLINENUM,BOUNDARY,INLINEINCREMENT,CROSSLINEINCREMENT,ORI_X,ORI_Y,SURVEYYEAR,PROJECT_TYPE,SRID,DATUM_ELEVATION,REPLACEMENT_VELOCITY,SUY_OFFSET_X,SUY_OFFSET_Y,serverip) VALUES(:ID,:PROJECTID,:Name,:SE_PATH,:INLINEMIN,:INLINEMAX,:CROSSLINEMIN,:CROSSLINEMAX,:INLINEAZIMUTH,:CROSSLINEAZIMUTH,:DEMISION,:CDP_DISTANCE,:LINE_DISTANCE,:INLINENUM,:CROSSLINENUM,:BOUNDARY,:INLINEINCREMENT,:CROSSLINEINCREMENT,:ORI_X,:ORI_Y,:SURVEYYEAR,:PROJECT_TYPE,:SRID,:DATUM_ELEVATION,:REPLACEMENT_VELOCITY,:SUY_OFFSET_X,:SUY_OFFSET_Y, :serverip)";
                objComm.CommandText = strSql;
                objComm.Parameters.Add("ID", nNewSurveyID);
                objComm.Parameters.Add("PROJECTID", nProjectID);
                objComm.Parameters.Add("Name", strName);
                objComm.Parameters.Add("SE_PATH", strPath);
                objComm.Parameters.Add("INLINEMIN", nInLineMin);
                objComm.Parameters.Add("INLINEMAX", nInLineMax);
                objComm.Parameters.Add("CROSSLINEMIN", nXLineMin);
                objComm.Parameters.Add("CROSSLINEMAX", nXLineMax);
                objComm.Parameters.Add("INLINEAZIMUTH", fInLineAzi);
                objComm.Parameters.Add("CROSSLINEAZIMUTH", fXLineAzi);
                // The dimension stored is derived from the project type: type 1 or 3 gives 3, and
                // any other type gives 2. For example nProjectType 2 stores 2.
                objComm.Parameters.Add("DEMISION", (nProjectType == 1) || (nProjectType == 3) ? 3 : 2);
                objComm.Parameters.Add("CDP_DISTANCE", fCdpDis);
                objComm.Parameters.Add("LINE_DISTANCE", fLineDis);
                objComm.Parameters.Add("INLINENUM", nInLineNum);
                objComm.Parameters.Add("CROSSLINENUM", nXLineNum);
                objComm.Parameters.Add("BOUNDARY", strBoundary);
                objComm.Parameters.Add("INLINEINCREMENT", nInLineInc);
                objComm.Parameters.Add("CROSSLINEINCREMENT", nXLineInc);
                objComm.Parameters.Add("ORI_X", fOriX);
                objComm.Parameters.Add("ORI_Y", fOriY);
                objComm.Parameters.Add("SURVEYYEAR", strSurveyYear);
                objComm.Parameters.Add("PROJECT_TYPE", nProjectType);
                objComm.Parameters.Add("SRID", nSRID);
                objComm.Parameters.Add("DATUM_ELEVATION", fDatum);
                objComm.Parameters.Add("REPLACEMENT_VELOCITY", fReplaceVel);
                objComm.Parameters.Add("SUY_OFFSET_X", nOffsetX);
                objComm.Parameters.Add("SUY_OFFSET_Y", nOffsetY);
                objComm.Parameters.Add("serverip", strServerIP);
                objComm.ExecuteNonQuery();
                // The insert's named parameters are cleared before the command is reused, so that
                // only segyid is bound for the stored procedure.
                objComm.Parameters.Clear();

                objComm.CommandType = CommandType.StoredProcedure;
                objComm.CommandText = "CREATE_SURVEY";
                objComm.Name = "procedureCommand";
                // The parameter is declared as a VarChar of size 10 with a placeholder value of
                // "0", which is replaced at once by the survey id as a string; for example id 42
                // is passed as "42".
                objComm.Parameters.Add(new OracleParameter("segyid", OracleDbType.VarChar, 10, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Current, "0"));
                objComm.Parameters["segyid"].Value = nNewSurveyID.ToString();
             
                objComm.ExecuteNonQuery();    
                // Commit happens only after both statements succeed.
                myTrans.Commit();
                return true;
            }
            catch (OracleException ex)
            {
                // Only OracleException is caught and rolled back here; any other exception
                // propagates to the caller, while finally still disposes the command.
                errMsg = ex.Message; 
                if (myTrans != null)
                    myTrans.Rollback();
                return false;
            }
            finally
            {
                if (objComm != null)
                    objComm.Dispose();
            }
        }
        /// <summary>
        /// 取得地震工区信息
        /// </summary>
        /// <param name="nProjectID">项目ID</param>
        /// <param name="lstSurveyInfo">地震工区列表</param>
        /// <returns></returns>
        public override bool getSurveyInfo(int nProjectID, ref List<gw_survey_info> lstSurveyInfo)
        {
            // A null list or a closed connection returns false; otherwise the list is cleared and
            // refilled with the surveys of one project.
            if (lstSurveyInfo == null)
            {
                return false;
            }
            if (!m_bConnected)
            {
                return false;
            }
            lstSurveyInfo.Clear();
            OracleCommand objComm = m_refConn.CreateCommand();
            string strSql = "select id,projectid,name,se_path,surveyyear,inlinemin,inlinemax,inlineincrement,inlinenum,crosslinemin,crosslinemax,crosslineincrement,crosslinenum,demision,cdp_distance,line_distance,inlineazimuth,crosslineazimuth,ori_x,ori_y,DATUM_ELEVATION,replacement_velocity,notes,Active from surveys where projectid = " + nProjectID.ToString();
            objComm.CommandText = strSql;
            OracleDataReader objReader = objComm.ExecuteReader();
            while (objReader.Read())
            {
                // gw_survey_info is assigned field by field without new, so it is a value type,
                // and each added element is a separate copy.
                gw_survey_info infoSurvey;
                // Id, project id, name and path are read without null checks; a NULL in any of
                // them throws out of the method.
                infoSurvey.m_nID = objReader.GetInt32("id");
                infoSurvey.m_nProjectID = objReader.GetInt32("projectid");
                infoSurvey.m_strName = objReader.GetString("name");
                infoSurvey.m_strPath = objReader.GetString("se_path");
                if (objReader.IsDBNull("surveyyear"))
                {
                    infoSurvey.m_strYear = "";
                }
                else
                {
                    infoSurvey.m_strYear = objReader.GetString("surveyyear");
                }
                if (objReader.IsDBNull("inlinemin"))
                {
                    // Missing line ranges default to -1, increments to 1 and counts to 0, so
                    // callers can tell an unknown range from a real value.
                    infoSurvey.m_nMinInLine = -1;
                }
                else
                {
                    infoSurvey.m_nMinInLine = objReader.GetInt32("inlinemin");
                }
                if (objReader.IsDBNull("inlinemax"))
                {
                    infoSurvey.m_nMaxInLine = -1;
                }
                else
                {
                    infoSurvey.m_nMaxInLine = objReader.GetInt32("inlinemax");
                }
                if (objReader.IsDBNull("inlineincrement"))
                {
                    infoSurvey.m_nInLineInc = 1;
                }
                else
                {
                    infoSurvey.m_nInLineInc = objReader.GetInt32("inlineincrement");
                }
                if (objReader.IsDBNull("inlinenum"))
                {
                    infoSurvey.m_nInLineNum = 0;
                }
                else
                {
                    infoSurvey.m_nInLineNum = objReader.GetInt32("inlinenum");
                }
                if (objReader.IsDBNull("crosslinemin"))
                {
                    infoSurvey.m_nMinXLine = -1;
                }
                else
                {
                    infoSurvey.m_nMinXLine = objReader.GetInt32("crosslinemin");
                }
                if (objReader.IsDBNull("crosslinemax"))
                {
                    infoSurvey.m_nMaxXLine = -1;
                }
                else
                {
                    infoSurvey.m_nMaxXLine = objReader.GetInt32("crosslinemax");
                }
                if (objReader.IsDBNull("crosslineincrement"))
                {
                    infoSurvey.m_nXLineInc = 1;
                }
                else
                {
                    infoSurvey.m_nXLineInc = objReader.GetInt32("crosslineincrement");
                }
                if (objReader.IsDBNull("crosslinenum"))
                {
                    infoSurvey.m_nXLineNum = 0;
                }
                else
                {
                    infoSurvey.m_nXLineNum = objReader.GetInt32("crosslinenum");
                }
                
                // A row with NULL demision is dropped from the list entirely, unlike the other
                // nullable columns, which get defaults.
                if (objReader.IsDBNull("demision"))
                {
                    continue;
                }
                infoSurvey.m_nDemision = objReader.GetInt32("demision");
                if (objReader.IsDBNull("cdp_distance"))
                {
                    // Missing distances, azimuths, origin, datum and velocity all default to 0.
                    infoSurvey.m_fCdpDistance = 0.0;
                }
                else
                {
                    infoSurvey.m_fCdpDistance = objReader.GetDouble("cdp_distance");
                }
                if (objReader.IsDBNull("line_distance"))
                {
                    infoSurvey.m_fLineDistance = 0.0;
                }
                else
                {
                    infoSurvey.m_fLineDistance = objReader.GetDouble("line_distance");
                }
                if (objReader.IsDBNull("inlineazimuth"))
                {
                    infoSurvey.m_fInLineAzi = 0.0;
                }
                else
                {
                    infoSurvey.m_fInLineAzi = objReader.GetDouble("inlineazimuth");
                }
                if (objReader.IsDBNull("crosslineazimuth"))
                {
                    infoSurvey.m_fXLineAzi = 0.0;
                }
                else
                {
                    infoSurvey.m_fXLineAzi = objReader.GetDouble("crosslineazimuth");
                }
                if (objReader.IsDBNull("ori_x"))
                {
                    infoSurvey.m_fOriX = 0.0;
                }
                else
                {
                    infoSurvey.m_fOriX = objReader.GetDouble("ori_x");
                }
                if (objReader.IsDBNull("ori_y"))
                {
                    infoSurvey.m_fOriY = 0.0;
                }
                else
                {
                    infoSurvey.m_fOriY = objReader.GetDouble("ori_y");
                }
                if (objReader.IsDBNull("DATUM_ELEVATION"))
                {
                    infoSurvey.m_fDatum = 0;
                }
                else
                {
                    infoSurvey.m_fDatum = objReader.GetDouble("DATUM_ELEVATION");
                }
                if (objReader.IsDBNull("replacement_velocity"))
                {
                    infoSurvey.m_fReplacementVelocity = 0;
                }
                else
                {
                    infoSurvey.m_fReplacementVelocity = objReader.GetDouble("replacement_velocity");
                }
                if (objReader.IsDBNull("notes"))
                {
                    infoSurvey.m_strNotes = "";
                }
                else
                {
                    infoSurvey.m_strNotes = objReader.GetString("notes");
                }
                if (objReader.IsDBNull("Active"))
                {
                    // A NULL Active flag is read as inactive.
                    infoSurvey.m_bActive = false;
                }
                else
                {
                    infoSurvey.m_bActive = objReader.GetBoolean("Active");
                }
                lstSurveyInfo.Add(infoSurvey);
            }
            objReader.Close();
            // True only when at least one survey row was kept.
            return lstSurveyInfo != null && lstSurveyInfo.Count > 0;
        }
        /// <summary>
        /// 取得指定地震工区信息
        /// </summary>
        /// <param name="nSurveyID">工区ID</param>
        /// <param name="objInfo">地震工区信息</param>
        /// <returns></returns>
        public override bool getSurveyInfo(int nSurveyID, ref gw_survey_info objInfo)
        {
            // Finds a single survey in two steps: it looks up the survey's project, loads every
            // survey of that project through the list overload, and then scans for the id.
            if (!m_bConnected)
            {
                return false;
            }
            OracleCommand objComm = m_refConn.CreateCommand();
            objComm.CommandText = "select projectid from surveys where id = " + nSurveyID.ToString();
            // ExecuteScalar returns null when no survey has this id, and that case returns false
            // below without loading any list.
            object objProjectID = objComm.ExecuteScalar();
            List<gw_survey_info> lstSurveyInfo = new List<gw_survey_info>();
            // Because the list overload drops rows with a NULL demision, such a survey is reported
            // as not found even though its row exists.
            if (objProjectID == null || !getSurveyInfo(Convert.ToInt32(objProjectID), ref lstSurveyInfo))
            {
                return false;
            }
            foreach (gw_survey_info infoSurvey in lstSurveyInfo)
            {
                if (infoSurvey.m_nID == nSurveyID)
                {
                    // objInfo receives a copy of the matched struct, so later changes to it do not
                    // affect the list.
                    objInfo = infoSurvey;
                    return true;
                }
            }
            return false;
        }
    }
}
