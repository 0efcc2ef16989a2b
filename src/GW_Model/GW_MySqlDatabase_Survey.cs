/*
 * Reads and writes seismic survey records in the MySQL SURVEYS table for the partial
 * GW_MySqlDatabase class, using the connection m_refConn, the m_bConnected flag and the current
 * project id m_strProjectID held elsewhere in the class. Creating a survey inserts one row and
 * then runs stored procedures that set up per-survey tables, and deleting one runs the matching
 * drop procedures. Three loaders turn rows into gw_survey_info structs, filling NULL columns with
 * fixed defaults. The 2D filter, the name check and the active-survey helpers build on the
 * current-project loader, the by-id lookup builds on the by-project loader, and single-column
 * updates go through executeCommand with @p0/@p1 placeholders.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GW_Util;
using MySql.Data.MySqlClient;
using System.Data.OleDb;
using System.Data;
namespace GW_Model
{
    public partial class GW_MySqlDatabase:GW_Database
    {
        /// <summary>
        /// Inserts one SURVEYS row keyed by the caller's nSurveyID, since no id is generated here,
        /// and then calls CREATE_SURVEY and CREATE_FAULT_TABLES. It returns true only when the
        /// insert and both procedures succeed. errMsg always ends up as the fixed Chinese success
        /// or failure text, so a caught exception message does not survive. Passing -1 as nSurveyID
        /// lets the insert run but skips both procedures and returns false.
        /// </summary>
        public override bool addNewSeismicSurvey(int nProjectID, int nSurveyID, string strName,string strPath, int nInLineMin, int nInLineMax, int nXLineMin, int nXLineMax, float fInLineAzi, float fXLineAzi, float fCdpDis, float fLineDis, int nInLineNum, int nXLineNum, string strBoundary, int nInLineInc, int nXLineInc, float fOriX, float fOriY, string strSurveyYear, int nProjectType, int nSRID, float fDatum, float  fReplaceVel, int nOffsetX, int nOffsetY, string strServerIP, out string errMsg)
        {
            errMsg = "";
            // -1 stands for failure throughout; it is replaced by the survey id only after the
            // insert returns without throwing, and later steps reset it to -1 on failure.
            int result = -1;
            MySqlCommand command = null ;

            try
            {
                command = new MySqlCommand();
                command.Connection = m_refConn;
                string insertString = "";
                // Every placeholder is bound by name below, so adding a column needs a name in the
                // column list, a placeholder in VALUES and a matching Parameters.Add call; a
                // column without a bound parameter makes the insert fail.
                insertString = "INSERT INTO SURVEYS(PROJECTID,ID,NAME,SE_PATH,INLINEMIN,INLINEMAX,CROSSLINEMIN,CROSSLINEMAX,INLINEAZIMUTH,CROSSLINEAZIMUTH,DEMISION,CDP_DISTANCE,LINE_DISTANCE,INLINENUM,CROSSLINENUM,BOUNDARY,INLINEINCREMENT,CROSSLINEINCREMENT,ORI_X,ORI_Y,SURVEYYEAR,PROJECT_TYPE,SRID,DATUM_ELEVATION,REPLACEMENT_VELOCITY,SUY_OFFSET_X,SUY_OFFSET_Y,SERVERIP)" +
                              "VALUES(@PROJECTID,@ID,@NAME,@SE_PATH,@INLINEMIN,@INLINEMAX,@CROSSLINEMIN,@CROSSLINEMAX,@INLINEAZIMUTH,@CROSSLINEAZIMUTH,@DEMISION,@CDP_DISTANCE,@LINE_DISTANCE,@INLINENUM,@CROSSLINENUM,@BOUNDARY,@INLINEINCREMENT,@CROSSLINEINCREMENT,@ORI_X,@ORI_Y,@SURVEYYEAR,@PROJECT_TYPE,@SRID,@DATUM_ELEVATION,@REPLACEMENT_VELOCITY,@SUY_OFFSET_X,@SUY_OFFSET_Y, @SERVERIP)";
                command.Parameters.Add("@PROJECTID", nProjectID);
                command.Parameters.Add("@ID", nSurveyID);
                command.Parameters.Add("@NAME", strName);
                command.Parameters.Add("@SE_PATH", strPath);
                command.Parameters.Add("@INLINEMIN", nInLineMin);
                command.Parameters.Add("@INLINEMAX", nInLineMax);
                command.Parameters.Add("@CROSSLINEMIN", nXLineMin);
                command.Parameters.Add("@CROSSLINEMAX", nXLineMax);
                command.Parameters.Add("@INLINEAZIMUTH", fInLineAzi);
                command.Parameters.Add("@CROSSLINEAZIMUTH", fXLineAzi);
                // The stored dimension is derived from the project type: 1 or 3 gives 3 and any
                // other value gives 2. For example nProjectType 3 stores 3, which get3DSurveyInfo
                // selects, and nProjectType 2 stores 2, which get2DSurveyInfo keeps.
                command.Parameters.Add("@DEMISION", nProjectType == 1 || nProjectType == 3 ? 3 : 2);
                command.Parameters.Add("@CDP_DISTANCE", fCdpDis);
                command.Parameters.Add("@LINE_DISTANCE", fLineDis);
                command.Parameters.Add("@INLINENUM", nInLineNum);
                command.Parameters.Add("@CROSSLINENUM", nXLineNum);
                command.Parameters.Add("@BOUNDARY", strBoundary);
                command.Parameters.Add("@INLINEINCREMENT", nInLineInc);
                command.Parameters.Add("@CROSSLINEINCREMENT", nXLineInc);
                // The float arguments are stored as given; the loaders later read these columns
                // back with GetDouble.
                command.Parameters.Add("@ORI_X", fOriX);
                command.Parameters.Add("@ORI_Y", fOriY);
                command.Parameters.Add("@SURVEYYEAR", strSurveyYear);
                command.Parameters.Add("@PROJECT_TYPE", nProjectType);
                command.Parameters.Add("@SRID", nSRID);
                command.Parameters.Add("@DATUM_ELEVATION", fDatum);
                command.Parameters.Add("@REPLACEMENT_VELOCITY", fReplaceVel);
                command.Parameters.Add("@SUY_OFFSET_X", nOffsetX);
                command.Parameters.Add("@SUY_OFFSET_Y", nOffsetY);
                command.Parameters.Add("@SERVERIP", strServerIP);
                command.CommandType = CommandType.Text;
                command.CommandText = insertString;
                command.ExecuteNonQuery();              
                // The affected-row count from ExecuteNonQuery is not checked. Reaching this line
                // only means the insert did not throw, and the caller's id becomes the result.
                result = nSurveyID;
                if (result != -1)
                {
                    // CREATE_SURVEY receives the survey id as a string under @segyid.
                    MySqlParameter[] surveyParas = {new MySqlParameter("@segyid", result.ToString()) };
                    if (!callProcedure("CREATE_SURVEY", surveyParas))
                    {
                        // A failure here marks the whole call as failed, but CREATE_FAULT_TABLES
                        // below still runs.
                        result = -1;
                    }

                    // @survey_id is taken from result, which still equals nSurveyID only when
                    // CREATE_SURVEY succeeded; the project id is passed as its string form.
                    MySqlParameter[] faultParas = {new MySqlParameter("@prj_id", nProjectID.ToString()),
                                           new MySqlParameter("@survey_id", result.ToString())};
                    if (!callProcedure("CREATE_FAULT_TABLES", faultParas))
                    {
                        result = -1;
                    }
                }
            }
            catch (Exception ee)
            {
                // The exception message is kept only until the final branch below overwrites
                // errMsg; result is still -1 on this path unless the exception came after it was
                // set.
                errMsg = ee.Message;
            }
            finally
            {
                // Runs on both the success and the exception path, so the command is released
                // either way.
                command.Dispose();
            }
            // The boolean result depends only on result, regardless of whether an exception was
            // caught.
            if (result != -1)
            {
                errMsg = "创建工区成功！";
                return true;
            }
            else
            {
                errMsg = "创建工区失败！";
                return false;
            }

        }
        /// <summary>
        /// Drops a survey by calling DROP_FAULT_TABLES and then DROP_SURVEY, passing the current
        /// project id m_strProjectID and the database name m_strDBName. No procedure is called, and
        /// false is returned, when the connection is down or nSurveyID is -1.
        /// </summary>
        public override bool deleteSurvey(int nSurveyID)
        {
            if (!m_bConnected||(nSurveyID==-1))
            {
                return false;
            }
            // The project id comes from the current-project field, not from the survey row, so the
            // survey is expected to belong to the current project.
            MySqlParameter[] faultParas = { new MySqlParameter("@prj_id", m_strProjectID),
                                           new MySqlParameter("@survey_id", nSurveyID.ToString()),
                                      new MySqlParameter("@DBName", m_strDBName) };
            bool result = callProcedure("DROP_FAULT_TABLES", faultParas);
            MySqlParameter[] surveyParas = {new MySqlParameter("@segyid", nSurveyID.ToString()),
                                     new MySqlParameter("@DBName", m_strDBName) };
            // This assignment overwrites the result of DROP_FAULT_TABLES. DROP_SURVEY runs
            // whatever the first call returned, and the return value reports DROP_SURVEY alone.
            result = callProcedure("DROP_SURVEY", surveyParas);
            return result;
        }
        /// <summary>
        /// Fills the caller's list with the surveys of the given project and returns true only when
        /// at least one entry was added. A null list or a lost connection returns false without
        /// touching the list. Otherwise the list is cleared first, so entries from an earlier call
        /// never remain.
        /// </summary>
        public override bool getSurveyInfo(int nProjectID, ref List<gw_survey_info> lstSurveyInfo)
        {

            if (lstSurveyInfo == null)
            {
                return false;
            }
            if (!m_bConnected)
            {
                return false;
            }
            lstSurveyInfo.Clear();
            try
            {
                MySqlCommand command = m_refConn.CreateCommand();
                // The integer project id is placed into the SQL text in decimal form, so the query
                // matches exactly that projectid.
                string commandText = "select * from surveys where projectid = " + nProjectID.ToString();
                command.CommandText = commandText;
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // gw_survey_info is a struct filled field by field, and C# requires every
                    // field to be assigned before it is added. Each nullable column therefore has
                    // a default branch, and a field added to the struct must be assigned in all
                    // three loaders.
                    gw_survey_info model;
                    // id, projectid, name and se_path are read without a NULL check. A NULL in any
                    // of them throws, the catch below ends the loop, and the rows already added
                    // stay in the list.
                    model.m_nID = reader.GetInt32("id");
                    model.m_nProjectID = reader.GetInt32("projectid");
                    model.m_strName = reader.GetString("name");
                    model.m_strPath = reader.GetString("se_path");
                    if (reader.IsDBNull(reader.GetOrdinal("surveyyear")))
                    {
                        model.m_strYear = "";
                    }
                    else
                    {
                        model.m_strYear = reader.GetString("surveyyear");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlinemin")))
                    {
                        // Missing inline or crossline bounds become -1, missing increments become
                        // 1 and missing line counts become 0. For example, a row with NULL
                        // inlinemin and inlineincrement gives m_nMinInLine -1 and m_nInLineInc 1.
                        model.m_nMinInLine = -1;
                    }
                    else
                    {
                        model.m_nMinInLine = reader.GetInt32("inlinemin");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlinemax")))
                    {
                        model.m_nMaxInLine = -1;
                    }
                    else
                    {
                        model.m_nMaxInLine = reader.GetInt32("inlinemax");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlineincrement")))
                    {
                        model.m_nInLineInc = 1;
                    }
                    else
                    {
                        model.m_nInLineInc = reader.GetInt32("inlineincrement");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlinenum")))
                    {
                        model.m_nInLineNum = 0;
                    }
                    else
                    {
                        model.m_nInLineNum = reader.GetInt32("inlinenum");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslinemin")))
                    {
                        model.m_nMinXLine = -1;
                    }
                    else
                    {
                        model.m_nMinXLine = reader.GetInt32("crosslinemin");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslinemax")))
                    {
                        model.m_nMaxXLine = -1;
                    }
                    else
                    {
                        model.m_nMaxXLine = reader.GetInt32("crosslinemax");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslineincrement")))
                    {
                        model.m_nXLineInc = 1;
                    }
                    else
                    {
                        model.m_nXLineInc = reader.GetInt32("crosslineincrement");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslinenum")))
                    {
                        model.m_nXLineNum = 0;
                    }
                    else
                    {
                        model.m_nXLineNum = reader.GetInt32("crosslinenum");
                    }
                    // A row whose demision is NULL is never added. Such a survey is absent from
                    // this list and so cannot be found by the by-id lookup, the 2D filter, the
                    // name check or the active-survey search.
                    if (!reader.IsDBNull(reader.GetOrdinal("demision")))
                    {
                        model.m_nDemision = reader.GetInt32("demision");
                        if (reader.IsDBNull(reader.GetOrdinal("cdp_distance")))
                        {
                            // Missing distances, azimuths, origin coordinates, datum and
                            // replacement velocity all default to 0.
                            model.m_fCdpDistance = 0;
                        }
                        else
                        {
                            model.m_fCdpDistance = reader.GetDouble("cdp_distance");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("line_distance")))
                        {
                            model.m_fLineDistance = 0;
                        }
                        else
                        {
                            model.m_fLineDistance = reader.GetDouble("line_distance");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("inlineazimuth")))
                        {
                            model.m_fInLineAzi = 0;
                        }
                        else
                        {
                            model.m_fInLineAzi = reader.GetDouble("inlineazimuth");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("crosslineazimuth")))
                        {
                            model.m_fXLineAzi = 0;
                        }
                        else
                        {
                            model.m_fXLineAzi = reader.GetDouble("crosslineazimuth");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("ori_x")))
                        {
                            model.m_fOriX = 0;
                        }
                        else
                        {
                            model.m_fOriX = reader.GetDouble("ori_x");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("ori_y")))
                        {
                            model.m_fOriY = 0;
                        }
                        else
                        {
                            model.m_fOriY = reader.GetDouble("ori_y");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("DATUM_ELEVATION")))
                        {
                            model.m_fDatum = 0;
                        }
                        else
                        {
                            model.m_fDatum = reader.GetDouble("DATUM_ELEVATION");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("replacement_velocity")))
                        {
                            model.m_fReplacementVelocity = 0;
                        }
                        else
                        {
                            model.m_fReplacementVelocity = reader.GetDouble("replacement_velocity");
                        }  
                        // NULL notes read as an empty string, which updateSurveyNotes can later
                        // replace.
                        if (reader.IsDBNull(reader.GetOrdinal("notes")))
                        {
                            model.m_strNotes = "";
                        }
                        else
                        {
                            model.m_strNotes = reader.GetString("notes");
                        }
                        // A NULL Active flag reads as false, so that survey is never picked by
                        // getActiveSurvey.
                        if (reader.IsDBNull(reader.GetOrdinal("Active")))
                        {
                            model.m_bActive = false;
                        }
                        else
                        {
                            model.m_bActive = reader.GetBoolean("Active");
                        }
                        lstSurveyInfo.Add(model);
                    }
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
            // The result comes from the list count rather than from whether an exception occurred.
            // A failure after some rows were read still returns true with a partial list, and an
            // empty project returns false.
            return lstSurveyInfo.Count > 0;
        }
        /// <summary>
        /// 取得指定地震工区信息
        /// </summary>
        /// <param name="nSurveyID">工区ID</param>
        /// <param name="objInfo">地震工区信息</param>
        /// <returns></returns>
        public override bool getSurveyInfo(int nSurveyID, ref gw_survey_info objInfo)
        {
            // Without a connection nothing is queried and objInfo is left as passed in.
            if (!m_bConnected)
            {
                return false;
            }
            MySqlCommand command = m_refConn.CreateCommand();
            command.CommandText = "select projectid from surveys where id = " + nSurveyID.ToString();
            // ExecuteScalar gives null when no surveys row has this id, which leads to the false
            // return below.
            object objProjectID = command.ExecuteScalar();
            //工区所在项目的工区中取出该工区
            List<gw_survey_info> lstSurveyInfo = new List<gw_survey_info>();
            // The survey is located by loading every survey of its project through the by-project
            // overload, so it shares that loader's rules, including skipping rows with NULL
            // demision.
            if (objProjectID != null && getSurveyInfo(Convert.ToInt32(objProjectID), ref lstSurveyInfo))
            {
                // When the id is missing from the loaded list, for example because its demision is
                // NULL but another survey of the project loaded, Find yields a default
                // gw_survey_info (m_nID 0) and the method still returns true.
                objInfo = lstSurveyInfo.Find(x => x.m_nID == nSurveyID);
                return true;
            }
            return false;
        }

        public override bool getSurveyInfo(ref List<gw_survey_info> lstSurveyInfo)
        {
            if (lstSurveyInfo == null)
            {
                return false;
            }
            if (!m_bConnected)
            {
                return false;
            }
            lstSurveyInfo.Clear();	
            // The command is built before the try block, so only the execution and reading are
            // covered by the catch below.
            MySqlCommand command = m_refConn.CreateCommand();
            string commandText = "select * from surveys where projectid = @projectid";
            command.CommandText = commandText;
            command.Parameters.AddWithValue("@projectid", m_strProjectID);
            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    gw_survey_info model;
                    model.m_nID = reader.GetInt32("id");
                    model.m_nProjectID = reader.GetInt32("projectid");
                    model.m_strName = reader.GetString("name");
                    model.m_strPath = reader.GetString("se_path");
                    if (reader.IsDBNull(reader.GetOrdinal("surveyyear")))
                    {
                        model.m_strYear = "";
                    }
                    else
                    {
                        model.m_strYear = reader.GetString("surveyyear");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlinemin")))
                    {
                        model.m_nMinInLine = -1;
                    }
                    else
                    {
                        model.m_nMinInLine = reader.GetInt32("inlinemin");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlinemax")))
                    {
                        model.m_nMaxInLine = -1;
                    }
                    else
                    {
                        model.m_nMaxInLine = reader.GetInt32("inlinemax");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlineincrement")))
                    {
                        model.m_nInLineInc = 1;
                    }
                    else
                    {
                        model.m_nInLineInc = reader.GetInt32("inlineincrement");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlinenum")))
                    {
                        model.m_nInLineNum = 0;
                    }
                    else
                    {
                        model.m_nInLineNum = reader.GetInt32("inlinenum");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslinemin")))
                    {
                        model.m_nMinXLine = -1;
                    }
                    else
                    {
                        model.m_nMinXLine = reader.GetInt32("crosslinemin");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslinemax")))
                    {
                        model.m_nMaxXLine = -1;
                    }
                    else
                    {
                        model.m_nMaxXLine = reader.GetInt32("crosslinemax");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslineincrement")))
                    {
                        model.m_nXLineInc = 1;
                    }
                    else
                    {
                        model.m_nXLineInc = reader.GetInt32("crosslineincrement");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslinenum")))
                    {
                        model.m_nXLineNum = 0;
                    }
                    else
                    {
                        model.m_nXLineNum = reader.GetInt32("crosslinenum");
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("demision")))
                    {
                        model.m_nDemision = reader.GetInt32("demision");
                        if (reader.IsDBNull(reader.GetOrdinal("cdp_distance")))
                        {
                            model.m_fCdpDistance = 0;
                        }
                        else
                        {
                            model.m_fCdpDistance = reader.GetDouble("cdp_distance");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("line_distance")))
                        {
                            model.m_fLineDistance = 0;
                        }
                        else
                        {
                            model.m_fLineDistance = reader.GetDouble("line_distance");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("inlineazimuth")))
                        {
                            model.m_fInLineAzi = 0;
                        }
                        else
                        {
                            model.m_fInLineAzi = reader.GetDouble("inlineazimuth");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("crosslineazimuth")))
                        {
                            model.m_fXLineAzi = 0;
                        }
                        else
                        {
                            model.m_fXLineAzi = reader.GetDouble("crosslineazimuth");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("ori_x")))
                        {
                            model.m_fOriX = 0;
                        }
                        else
                        {
                            model.m_fOriX = reader.GetDouble("ori_x");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("ori_y")))
                        {
                            model.m_fOriY = 0;
                        }
                        else
                        {
                            model.m_fOriY = reader.GetDouble("ori_y");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("DATUM_ELEVATION")))
                        {
                            model.m_fDatum = 0;
                        }
                        else
                        {
                            model.m_fDatum = reader.GetDouble("DATUM_ELEVATION");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("replacement_velocity")))
                        {
                            model.m_fReplacementVelocity = 0;
                        }
                        else
                        {
                            model.m_fReplacementVelocity = reader.GetDouble("replacement_velocity");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("notes")))
                        {
                            model.m_strNotes = "";
                        }
                        else
                        {
                            model.m_strNotes = reader.GetString("notes");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("Active")))
                        {
                            model.m_bActive = false;
                        }
                        else
                        {
                            model.m_bActive = reader.GetBoolean("Active");
                        }
                        lstSurveyInfo.Add(model);
                    }
                }
                reader.Close();
            }
            catch (Exception ee)
            {
                // Errors are only written to the console, and the rows read before the failure
                // stay in the list.
                Console.Write(ee.Message);
            }
            return lstSurveyInfo.Count > 0;
        }

        /// <summary>
        /// Same loader as the current-project overload, but the SQL keeps only rows with demision =
        /// 3. Because demision is then never NULL, every returned row passes the inner check and is
        /// added, unless a required column is NULL.
        /// </summary>
        public override bool get3DSurveyInfo(ref List<gw_survey_info> lstSurveyInfo)
        {
            if (lstSurveyInfo == null)
            {
                return false;
            }
            if (!m_bConnected)
            {
                return false;
            }
            lstSurveyInfo.Clear();
            try
            {
                MySqlCommand command = m_refConn.CreateCommand();
                string commandText = "select * from surveys where projectid = @projectid and demision = 3";
                command.CommandText = commandText;
                command.Parameters.AddWithValue("@projectid", m_strProjectID);
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    gw_survey_info model;
                    model.m_nID = reader.GetInt32("id");
                    model.m_nProjectID = reader.GetInt32("projectid");
                    model.m_strName = reader.GetString("name");
                    model.m_strPath = reader.GetString("se_path");
                    if (reader.IsDBNull(reader.GetOrdinal("surveyyear")))
                    {
                        model.m_strYear = "";
                    }
                    else
                    {
                        model.m_strYear = reader.GetString("surveyyear");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlinemin")))
                    {
                        model.m_nMinInLine = -1;
                    }
                    else
                    {
                        model.m_nMinInLine = reader.GetInt32("inlinemin");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlinemax")))
                    {
                        model.m_nMaxInLine = -1;
                    }
                    else
                    {
                        model.m_nMaxInLine = reader.GetInt32("inlinemax");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlineincrement")))
                    {
                        model.m_nInLineInc = 1;
                    }
                    else
                    {
                        model.m_nInLineInc = reader.GetInt32("inlineincrement");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("inlinenum")))
                    {
                        model.m_nInLineNum = 0;
                    }
                    else
                    {
                        model.m_nInLineNum = reader.GetInt32("inlinenum");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslinemin")))
                    {
                        model.m_nMinXLine = -1;
                    }
                    else
                    {
                        model.m_nMinXLine = reader.GetInt32("crosslinemin");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslinemax")))
                    {
                        model.m_nMaxXLine = -1;
                    }
                    else
                    {
                        model.m_nMaxXLine = reader.GetInt32("crosslinemax");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslineincrement")))
                    {
                        model.m_nXLineInc = 1;
                    }
                    else
                    {
                        model.m_nXLineInc = reader.GetInt32("crosslineincrement");
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("crosslinenum")))
                    {
                        model.m_nXLineNum = 0;
                    }
                    else
                    {
                        model.m_nXLineNum = reader.GetInt32("crosslinenum");
                    }
                    if (!reader.IsDBNull(reader.GetOrdinal("demision")))
                    {
                        model.m_nDemision = reader.GetInt32("demision");
                        if (reader.IsDBNull(reader.GetOrdinal("cdp_distance")))
                        {
                            model.m_fCdpDistance = 0;
                        }
                        else
                        {
                            model.m_fCdpDistance = reader.GetDouble("cdp_distance");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("line_distance")))
                        {
                            model.m_fLineDistance = 0;
                        }
                        else
                        {
                            model.m_fLineDistance = reader.GetDouble("line_distance");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("inlineazimuth")))
                        {
                            model.m_fInLineAzi = 0;
                        }
                        else
                        {
                            model.m_fInLineAzi = reader.GetDouble("inlineazimuth");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("crosslineazimuth")))
                        {
                            model.m_fXLineAzi = 0;
                        }
                        else
                        {
                            model.m_fXLineAzi = reader.GetDouble("crosslineazimuth");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("ori_x")))
                        {
                            model.m_fOriX = 0;
                        }
                        else
                        {
                            model.m_fOriX = reader.GetDouble("ori_x");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("ori_y")))
                        {
                            model.m_fOriY = 0;
                        }
                        else
                        {
                            model.m_fOriY = reader.GetDouble("ori_y");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("DATUM_ELEVATION")))
                        {
                            model.m_fDatum = 0;
                        }
                        else
                        {
                            model.m_fDatum = reader.GetDouble("DATUM_ELEVATION");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("replacement_velocity")))
                        {
                            model.m_fReplacementVelocity = 0;
                        }
                        else
                        {
                            model.m_fReplacementVelocity = reader.GetDouble("replacement_velocity");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("notes")))
                        {
                            model.m_strNotes = "";
                        }
                        else
                        {
                            model.m_strNotes = reader.GetString("notes");
                        }
                        if (reader.IsDBNull(reader.GetOrdinal("Active")))
                        {
                            model.m_bActive = false;
                        }
                        else
                        {
                            model.m_bActive = reader.GetBoolean("Active");
                        }
                        lstSurveyInfo.Add(model);
                    }
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
            return lstSurveyInfo.Count > 0;
        }

        /// <summary>
        /// 当前项目中的二维工区（demision = 2）
        /// </summary>
        public override bool get2DSurveyInfo(ref List<gw_survey_info> lstSurveyInfo)
        {
            // Loads every current-project survey first. The false result for an empty project, a
            // null list or a lost connection passes straight through.
            if (!getSurveyInfo(ref lstSurveyInfo))
            {
                return false;
            }
            // Keeps only dimension-2 surveys. For example, loaded surveys with demision 2, 3 and 2
            // leave two entries and return true, while a project holding only dimension-3 surveys
            // ends with an empty list and false.
            lstSurveyInfo.RemoveAll(x => x.m_nDemision != 2);
            return lstSurveyInfo.Count > 0;
        }

        /// <summary>
        /// 当前项目中是否已有该名字的工区
        /// </summary>
        public override bool isExistedSurvey(string strName)
        {
            // Uses a fresh list, so the caller's data is not affected. A disconnected database or
            // a project with no loadable surveys gives false.
            List<gw_survey_info> lstSurveyInfo = new List<gw_survey_info>();
            // The name comparison uses string equality, so it is exact and case-sensitive, and
            // only surveys of the current project are checked.
            return getSurveyInfo(ref lstSurveyInfo) && lstSurveyInfo.Exists(x => x.m_strName == strName);
        }

        public override bool renameSurvey(int nSurveyID, string strNewName)
        {
            // The survey id is formatted into the SQL text while the new name is passed to
            // executeCommand for @p0. The method returns true only when executeCommand reports a
            // positive count, so an id with no row gives false.
            return executeCommand(string.Format("update surveys set NAME=@p0 where id = {0}", nSurveyID), strNewName) > 0;
        }

        public override bool updateSurveyNotes(int nSurveyID, string strNotes)
        {
            // Same pattern as renameSurvey, writing the notes column that the loaders read back as
            // m_strNotes.
            return executeCommand(string.Format("update surveys set NOTES=@p0 where id = {0}", nSurveyID), strNotes) > 0;
        }

        public override bool updateSurveyActiveStatus(int nSurveyID, bool bActive)
        {
            // Sets the ACTIVE flag of one survey only; other surveys keep their flags, so several
            // can be active at once.
            return executeCommand(string.Format("update surveys set ACTIVE=@p0 where id = {0}", nSurveyID), bActive) > 0;
        }

        public override bool updateSurveyDatum(int nSurveyID, double fDatum, double fFillVelo)
        {
            // Two values follow the SQL: fDatum is passed for @p0 and fFillVelo for @p1, in that
            // order.
            return executeCommand(string.Format("update surveys set DATUM_ELEVATION=@p0, REPLACEMENT_VELOCITY=@p1 where id = {0}", nSurveyID), fDatum, fFillVelo) > 0;
        }

        /// <summary>
        /// 当前项目中标为活动的工区
        /// </summary>
        public override bool getActiveSurvey(ref gw_survey_info objInfo)
        {
            List<gw_survey_info> lstSurveyInfo = new List<gw_survey_info>();
            // The loader's return value is ignored. When it fails or finds nothing, the list is
            // empty, FindIndex gives -1 and false is returned.
            getSurveyInfo(ref lstSurveyInfo);
            // When several surveys are flagged active, the first one in the order returned by the
            // unordered query wins.
            int nIndex = lstSurveyInfo.FindIndex(x => x.m_bActive);
            if (nIndex < 0)
            {
                return false;
            }
            // objInfo is replaced only on success; on the false path the caller's value stays
            // unchanged.
            objInfo = lstSurveyInfo[nIndex];
            return true;
        }

        public override int getActiveSurveyID()
        {
            gw_survey_info objInfo = new gw_survey_info();
            // Returns -1 when no current-project survey is active, when the project has none, or
            // when the connection is down.
            return getActiveSurvey(ref objInfo) ? objInfo.m_nID : -1;
        }
    }
}
