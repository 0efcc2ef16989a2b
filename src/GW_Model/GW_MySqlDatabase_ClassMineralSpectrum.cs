/*
 * Reads and writes project configuration held in MySQL tables: interpretation conclusion classes
 * (codes, colours, descriptions and fill bitmaps), mineral and lithology definitions, unit
 * symbols, per-survey velocity spectrum records and 2D path line display settings. Each method
 * builds a command on the shared connection m_refConn. Most table names are made by appending
 * m_strProjectID or a survey ID to a fixed prefix, so the project ID must be set before the
 * project-scoped methods can return anything. The list and dictionary readers clear the caller's
 * container, fill it row by row with NULL columns replaced by defaults, and report success as
 * whether anything was collected. Exceptions are caught and turned into a false or partial result,
 * and saveMinerals rewrites the whole minerals table inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using MySql.Data.MySqlClient;
using GW_Util;
using System.Drawing;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        //解释结论类型
        public override bool getConclusionClass(ref List<gw_well_conclusion_class> lstData)
        {
            // The list must exist and the project ID must be non-empty, because the ID is the only
            // thing that selects this project's table. Otherwise the method returns false and
            // leaves the list untouched.
            if (lstData == null || m_strProjectID.Length == 0)
                return false;
            // After this the list holds only rows from this call. If the query throws partway
            // through, the rows read so far stay in the list and the count below reflects them.
            lstData.Clear();
            // The reader is declared outside the try so that the finally block can close it.
            MySqlDataReader nReader = null;
            try
            {
                // Each project has its own conclusion table. For example, project ID "12" gives
                // the table InterpConclStandardSymbolConfig12.
                string strTableName = "InterpConclStandardSymbolConfig" + m_strProjectID;
                string strText = "select * from " + strTableName;
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {
                    gw_well_conclusion_class data = new gw_well_conclusion_class();
                    // Rows whose CODEID is NULL are skipped entirely. Every other column is read
                    // only once an ID exists, so every entry in the list carries a real ID.
                    if (!nReader.IsDBNull(nReader.GetOrdinal("CODEID")))
                    {
                        data.ID = nReader.GetInt32("CODEID");
                        if (nReader.IsDBNull(nReader.GetOrdinal("NAME")))
                            data.Name = "";
                        else
                            data.Name = nReader.GetString("NAME");
                        // NULL text columns become an empty string, NULL integer columns become
                        // -1, NULL colour becomes Transparent and a NULL fill becomes null, so
                        // callers never see DBNull.
                        if (nReader.IsDBNull(nReader.GetOrdinal("COLOR")))
                            data.Color = Color.Transparent;
                        else
                        {
                            string strColor = nReader.GetString("COLOR");
                            // Color.FromName gives a colour with IsKnownColor set only for a
                            // recognised colour name such as "Red". Any other string falls through
                            // to the hex branch below.
                            Color col = Color.FromName(strColor);
                            if (!col.IsKnownColor)
                            {
                                // The text is read as a hex ARGB integer, so it needs the alpha
                                // byte. "FF00FF00" parses to 0xFF00FF00 and gives opaque green,
                                // while a six-digit "00FF00" gives alpha 0. Text that is neither a
                                // known name nor hex makes int.Parse throw, which ends the read at
                                // the catch below.
                                int nColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                                col = Color.FromArgb(nColor);
                            }
                            data.Color = col;
                        }
                        if (nReader.IsDBNull(nReader.GetOrdinal("DESCRIPTION")))
                            data.Description = "";
                        else
                            data.Description = nReader.GetString("DESCRIPTION");
                        if (nReader.IsDBNull(nReader.GetOrdinal("TYPE")))
                            data.Type = -1;
                        else
                            data.Type = nReader.GetInt32("TYPE");
                        if (nReader.IsDBNull(nReader.GetOrdinal("TYPE_SUBID")))
                            data.Type_SubID = -1;
                        else
                            data.Type_SubID = nReader.GetInt32("TYPE_SUBID");
                        if (nReader.IsDBNull(nReader.GetOrdinal("FILL_STYLE")))
                            data.FillStyle = null;
                        else// 二进制数组转换成位图
                            data.FillStyle = GW_UtilInterface.BytesToImage((byte[])nReader["FILL_STYLE"]);
                        if (nReader.IsDBNull(nReader.GetOrdinal("CODE")))
                            data.Code = -1;
                        else
                            data.Code = nReader.GetInt32("CODE");
                        if (nReader.IsDBNull(nReader.GetOrdinal("GroupName")))
                            data.GroupName = "";
                        else
                            data.GroupName = nReader.GetString("GroupName");
                        if (nReader.IsDBNull(nReader.GetOrdinal("MATH")))
                            data.Math = "";
                        else
                            data.Math = nReader.GetString("MATH");
                        // The add sits inside the CODEID check, so a skipped row leaves no trace
                        // in the list.
                        lstData.Add(data);
                    }
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                // The error text is discarded. The caller sees only the boolean from the count
                // below, so a failed query and an empty table both give false.
                _ = e.Message;
            }
            finally
            {
                if (nReader != null)
                    nReader.Close();
            }
            // Success means at least one conclusion class was read, not that the query finished
            // without error.
            return (lstData.Count > 0);
        }
        //得到相应类型的解释结论
        public override bool getConclusionClass( int nType,string strGroup,  ref List<gw_well_conclusion_class> lstData)
        {
            // Same preconditions and row mapping as the unfiltered overload above. Only the
            // selection differs.
            if (lstData == null || m_strProjectID.Length == 0)
                return false;
            lstData.Clear();
            MySqlDataReader nReader = null;
            try
            {
                string strTableName = "InterpConclStandardSymbolConfig" + m_strProjectID;
                // The type is formatted into the SQL as an integer, while the group name goes in
                // as a parameter. For example, nType 2 with strGroup "Oil" selects rows where TYPE
                // is 2 and GROUPNAME is 'Oil'.
                string strText = string.Format("select * from {0} where TYPE={1} and  GROUPNAME=@GROUPNAME", strTableName, nType);
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                commandSelect.Parameters.AddWithValue("@GROUPNAME", strGroup);
                nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {
                    gw_well_conclusion_class data = new gw_well_conclusion_class();
                    // As in the unfiltered overload, rows with a NULL CODEID are dropped and the
                    // remaining columns get the same NULL defaults.
                    if (!nReader.IsDBNull(nReader.GetOrdinal("CODEID")))
                    {
                        data.ID = nReader.GetInt32("CODEID");
                        if (nReader.IsDBNull(nReader.GetOrdinal("NAME")))
                            data.Name = "";
                        else
                            data.Name = nReader.GetString("NAME");
                        if (nReader.IsDBNull(nReader.GetOrdinal("COLOR")))
                            data.Color = Color.Transparent;
                        else
                        {
                            string strColor = nReader.GetString("COLOR");
                            Color col = Color.FromName(strColor);
                            if (!col.IsKnownColor)
                            {
                                int nColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                                col = Color.FromArgb(nColor);
                            }
                            data.Color = col;
                        }
                        if (nReader.IsDBNull(nReader.GetOrdinal("DESCRIPTION")))
                            data.Description = "";
                        else
                            data.Description = nReader.GetString("DESCRIPTION");
                        if (nReader.IsDBNull(nReader.GetOrdinal("TYPE")))
                            data.Type = -1;
                        else
                            data.Type = nReader.GetInt32("TYPE");
                        if (nReader.IsDBNull(nReader.GetOrdinal("TYPE_SUBID")))
                            data.Type_SubID = -1;
                        else
                            data.Type_SubID = nReader.GetInt32("TYPE_SUBID");
                        if (nReader.IsDBNull(nReader.GetOrdinal("FILL_STYLE")))
                            data.FillStyle = null;
                        else// 二进制数组转换成位图
                            data.FillStyle = GW_UtilInterface.BytesToImage((byte[])nReader["FILL_STYLE"]);
                        if (nReader.IsDBNull(nReader.GetOrdinal("CODE")))
                            data.Code = -1;
                        else
                            data.Code = nReader.GetInt32("CODE");
                        if (nReader.IsDBNull(nReader.GetOrdinal("GroupName")))
                            data.GroupName = "";
                        else
                            data.GroupName = nReader.GetString("GroupName");
                        if (nReader.IsDBNull(nReader.GetOrdinal("MATH")))
                            data.Math = "";
                        else
                            data.Math = nReader.GetString("MATH");
                        lstData.Add(data);
                    }
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
            finally
            {
                if (nReader != null)
                    nReader.Close();
            }
            // False covers both no matching rows and an error before the first row.
            return (lstData.Count > 0);
        }
        //得到解释结论的代码与颜色
        public override bool getConclusionClassCodeAndColor( ref Dictionary<int, Color> dicCodeAndColor)
        {
            // Same project ID precondition as the conclusion readers. This method builds a lookup
            // from conclusion code to display colour.
            if (dicCodeAndColor == null || m_strProjectID.Length == 0)
                return false;
            dicCodeAndColor.Clear();
            MySqlDataReader nReader = null;
            try
            {
                string strTableName = "InterpConclStandardSymbolConfig" + m_strProjectID;
                // Only the two columns the map needs are selected.
                string strText = string.Format("select CODE,COLOR  from {0} ", strTableName);
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {
                  
                    // A row enters the map only when both CODE and COLOR are non-NULL. Rows
                    // missing either are silently left out.
                    if (!nReader.IsDBNull(nReader.GetOrdinal("CODE")))
                    {
                        int nCode = nReader.GetInt32("CODE");
                        if (!nReader.IsDBNull(nReader.GetOrdinal("COLOR")))
                        {
                            Color cols;
                            string strColor = nReader.GetString("COLOR");
                            cols = Color.FromName(strColor);
                            if (!cols.IsKnownColor)
                            {
                                // Colour text is parsed the same way as in getConclusionClass:
                                // first a known name, otherwise an eight-digit hex ARGB value.
                                int nColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                                cols = Color.FromArgb(nColor);
                            }
                            // Dictionary.Add throws on a repeated key. A second row with the same
                            // CODE therefore ends the loop through the catch below, and the map
                            // keeps only the entries added before it.
                            dicCodeAndColor.Add(nCode, cols);
                        }
                        
                    }
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
            finally
            {
                if (nReader != null)
                    nReader.Close();
            }
            // True only if at least one code got a colour.
            return (dicCodeAndColor.Count > 0);
        }
        //得到解释结论的代码与描述
        public override bool getConclusionClassCodeAndDesc(ref Dictionary<int, string> dicCodeAndDesc)
        {
            // Builds a map from conclusion code to description, with the same preconditions as the
            // colour map.
            if (dicCodeAndDesc == null || m_strProjectID.Length == 0)
                return false;
            dicCodeAndDesc.Clear();
            try
            {
                string strTableName = "InterpConclStandardSymbolConfig" + m_strProjectID;
                string strText = string.Format("select CODE,DESCRIPTION  from {0} ", strTableName);
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                MySqlDataReader nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {

                    // As with colours, only rows with both a CODE and a DESCRIPTION are added. A
                    // repeated CODE raises from Add and stops reading at that row.
                    if (!nReader.IsDBNull(nReader.GetOrdinal("CODE")))
                    {
                        int nCode = nReader.GetInt32("CODE");
                        if (!nReader.IsDBNull(nReader.GetOrdinal("DESCRIPTION")))
                        {
                            string strDesc = nReader.GetString("DESCRIPTION");
                            dicCodeAndDesc.Add(nCode, strDesc);
                        }

                    }
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
            // True when at least one code/description pair was collected.
            return (dicCodeAndDesc.Count > 0);
        }
        #region 连续记录数据表
        //矿物定义表
        public override bool getMinerals( ref List<gw_well_minerals> lstData)
        {
            // There is no project ID check: the minerals table has a fixed name and is shared
            // across projects.
            if (lstData == null)
                return false;
            lstData.Clear();
            MySqlDataReader nReader = null;
            try
            {
                string strTableName = "minerals";
                string strText = "select * from " + strTableName;
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {
                    gw_well_minerals data = new gw_well_minerals();
                    // Rows with a NULL ID are skipped before any other column is read.
                    if (!nReader.IsDBNull(nReader.GetOrdinal("ID")))
                    {
                        data.ID = nReader.GetInt32("ID");
                        if (nReader.IsDBNull(nReader.GetOrdinal("NAME")))
                            data.Name = "";
                        else
                            data.Name = nReader.GetString("NAME");
                        // NULL physical properties (K, U, ROH, VP, VS, POISSON) default to 0,
                        // while a NULL TYPE defaults to -1.
                        if (nReader.IsDBNull(nReader.GetOrdinal("K")))
                            data.K = 0;
                        else
                            data.K = nReader.GetFloat("K");
                        if (nReader.IsDBNull(nReader.GetOrdinal("U")))
                            data.U = 0;
                        else
                            data.U = nReader.GetFloat("U");
                        if (nReader.IsDBNull(nReader.GetOrdinal("ROH")))
                            data.Roh = 0;
                        else
                            data.Roh = nReader.GetFloat("ROH");
                        if (nReader.IsDBNull(nReader.GetOrdinal("VP")))
                            data.Vp = 0;
                        else
                            data.Vp = nReader.GetFloat("VP");
                        if (nReader.IsDBNull(nReader.GetOrdinal("VS")))
                            data.Vs = 0;
                        else
                            data.Vs = nReader.GetFloat("VS");
                        if (nReader.IsDBNull(nReader.GetOrdinal("POISSON")))
                            data.Poisson = 0;
                        else
                            data.Poisson = nReader.GetFloat("POISSON");
                        if (nReader.IsDBNull(nReader.GetOrdinal("TYPE")))
                            data.Type = -1;
                        else
                            data.Type = nReader.GetInt32("TYPE");
                        if (nReader.IsDBNull(nReader.GetOrdinal("COLOR")))
                            data.Color = Color.Transparent;
                        else
                        {
                            // Colour text uses the same two-step parse as the conclusion tables.
                            // This is the form that saveMinerals writes back through Color.Name.
                            string strColor = nReader.GetString("COLOR");
                            Color col = Color.FromName(strColor);
                            if (!col.IsKnownColor)
                            {
                                int nColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                                col = Color.FromArgb(nColor);
                            }
                            data.Color = col;
                        }
                        
                        // CODEID is read last and gates the add. A mineral is kept only when both
                        // ID and CODEID are non-NULL, even if its other columns were read.
                        if (!nReader.IsDBNull(nReader.GetOrdinal("CODEID")))
                        {
                            data.CodeID = nReader.GetInt32("CODEID");
                            lstData.Add(data);
                        }
                    }
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
            finally
            {
                if (nReader != null)
                    nReader.Close();
            }
            // Success means at least one complete mineral was read.
            return (lstData.Count > 0);
        }
        /// <summary>
        /// Replaces the whole minerals table with lstData: delete every row, insert each item, then
        /// commit. On any exception the transaction is rolled back, so the table keeps its earlier
        /// contents. An empty list returns false before the table is touched, so this method cannot
        /// be used to empty the table.
        /// </summary>
        public override bool saveMinerals( ref List<gw_well_minerals> lstData)
        {
            if (lstData == null)
                return false;
            if (lstData.Count == 0)
                return false;
            string strError = "";
            string strTableName = "minerals";
            MySqlTransaction myTrans = null;
            try
            {
                // One command object is reused for the delete and for every insert. It is bound to
                // the transaction so that all of them commit or roll back together.
                MySqlCommand commandInsert = new MySqlCommand();
                commandInsert.Connection = m_refConn;
                // 在事务中清空旧记录（truncate 会隐式提交，不能回滚）
                myTrans = m_refConn.BeginTransaction();
                commandInsert.Transaction = myTrans;
                commandInsert.CommandText = "delete from " + strTableName;
                commandInsert.ExecuteNonQuery();

                String strSqlInsert = "";
                for (int i = 0; i < lstData.Count; i++)
                {
                    // An ID of -1 leaves the ID column out of the insert. Any other ID is written
                    // as given, so minerals that already had IDs keep them across the
                    // delete-and-reinsert.
                    if (lstData[i].ID == -1)
                        strSqlInsert = "Insert into " + strTableName +
                            "(NAME,K,U,ROH,VP,VS,POISSON,TYPE,COLOR,CODEID)" +
                            "values(@NAME,@K,@U,@ROH,@VP,@VS,@POISSON,@TYPE,@COLOR,@CODEID)";
                    else
                        strSqlInsert = "Insert into " + strTableName +
                            "(ID,NAME,K,U,ROH,VP,VS,POISSON,TYPE,COLOR,CODEID)" +
                            "values(@ID,@NAME,@K,@U,@ROH,@VP,@VS,@POISSON,@TYPE,@COLOR,@CODEID)";
                    commandInsert.CommandText = strSqlInsert;
                    // Parameters are cleared each pass because the command is reused and the two
                    // insert forms take different parameter sets. Leftover parameters would
                    // otherwise carry over to the next row.
                    commandInsert.Parameters.Clear();
                    if (lstData[i].ID != -1)
                        commandInsert.Parameters.Add("@ID", lstData[i].ID);
                    commandInsert.Parameters.Add("@NAME", lstData[i].Name);
                    commandInsert.Parameters.Add("@K", lstData[i].K);
                    commandInsert.Parameters.Add("@U", lstData[i].U);
                    commandInsert.Parameters.Add("@ROH", lstData[i].Roh);
                    commandInsert.Parameters.Add("@VP", lstData[i].Vp);
                    commandInsert.Parameters.Add("@VS", lstData[i].Vs);
                    commandInsert.Parameters.Add("@POISSON", lstData[i].Poisson);
                    commandInsert.Parameters.Add("@TYPE", lstData[i].Type);
                    // Color.Name gives a name such as "Red" or "Transparent" for known colours.
                    // For an opaque colour built from ARGB it gives eight hex digits such as
                    // "ff00ff00", which the hex branch of getMinerals parses back.
                    commandInsert.Parameters.Add("@COLOR", lstData[i].Color.Name);
                    // CodeID is written unconditionally. getMinerals only keeps rows where it is
                    // non-NULL, so every saved row is readable again.
                    commandInsert.Parameters.Add("@CODEID", lstData[i].CodeID);
                    commandInsert.ExecuteNonQuery();
                }
                // The commit happens only after every insert has run, so a failure on any item
                // leaves no partial table.
                myTrans.Commit();
                return true;
            }
            catch (MySql.Data.MySqlClient.MySqlException e)
            {
                // The transaction is rolled back if it was started. If BeginTransaction itself
                // failed, myTrans is still null and nothing has changed.
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                strError = e.Message;
                return false;
            }
            catch (Exception e)
            {
                // Non-MySQL errors, such as a failure while building parameters, take the same
                // rollback path.
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                strError = e.Message;
                return false;
            }
        }
        /// <summary>
        /// Reads the shared lithologies table. The minerals and proportion columns are kept as raw
        /// strings without parsing, and a NULL codeid becomes 0 rather than dropping the row as
        /// getMinerals does.
        /// </summary>
        public override bool getLithologies( ref List<gw_lithologic> lstData)
        {
            if (lstData == null)
                return false;
            lstData.Clear();
            try
            {
                string strTableName = "lithologies";
                string strText = "select * from " + strTableName;
                //从数据库中选择出所有岩性数据
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                MySqlDataReader nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {
                    gw_lithologic data;
                    data = new gw_lithologic();
                    // Only rows with a non-NULL id are added. Column names here are lower-case,
                    // matching this table's schema.
                    if (!nReader.IsDBNull(nReader.GetOrdinal("id")))
                    {
                       
                        data.ID = nReader.GetInt32("id");
                        if (nReader.IsDBNull(nReader.GetOrdinal("name")))
                            data.Name = "";
                        else
                            data.Name = nReader.GetString("name");
                        if (nReader.IsDBNull(nReader.GetOrdinal("minerals")))
                            data.Minerals = "";
                        else
                            data.Minerals = nReader.GetString("minerals");
                        if (nReader.IsDBNull(nReader.GetOrdinal("proportion")))
                            data.Proportion = "";
                        else
                            data.Proportion = nReader.GetString("proportion");
                        if (nReader.IsDBNull(nReader.GetOrdinal("codeid")))
                            data.CodeID = 0;
                        else
                            data.CodeID = nReader.GetInt32("codeid");
                        lstData.Add(data);
                    }
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
            // True when at least one lithology was read.
            return (lstData.Count > 0);
        }

        #endregion

        #region 单位
        /// <summary>
        /// Looks up one unit symbol by numeric ID. The ID is concatenated into the SQL, so only
        /// integers reach the statement.
        /// </summary>
        public override bool getUnit(int nID,ref string strSymbol)
        {
             // strSymbol is reset first, so a caller gets an empty string when no row matches the
             // ID.
             strSymbol = "";
            if (strSymbol == null)
                return false;
            try
            {
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                string strText = "select symbol from unit_code where id=" + nID;
                commandSelect.CommandText = strText;
                MySqlDataReader nReader = commandSelect.ExecuteReader();
                // If more than one row had the same id, the last row read would win. A NULL symbol
                // yields an empty string.
                while (nReader.Read())
                {
                    if (nReader.IsDBNull(nReader.GetOrdinal("symbol")))
                        strSymbol = "";
                    else
                        strSymbol = nReader.GetString("symbol");
                }
                nReader.Close();
                // Returns true once the query runs, even when no row matched. Only an exception
                // gives false.
                return true;
            }
            catch (Exception e)
            {
                _ = e.Message;
                    return false;
            }
        }

        #endregion
        #region 速度谱
        //获得测线某测线的速度谱信息
        public override bool getVeloSpectrumInfo(int nSurveyID, ref List<gw_velo_spectrum_info> lstData)
        {
            // Unlike the conclusion readers, the velocity spectrum methods first check
            // m_bConnected and return false when no connection is marked open.
            if (!m_bConnected)
                return false;
            if (lstData == null)
                return false;
            lstData.Clear();
            try
            {
                // Velocity spectra live in one table per survey; survey 7, for example, reads
                // velocityspectrum7.
                string strTableName = "velocityspectrum" + nSurveyID.ToString();
                string strText = "select * from " + strTableName;
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                MySqlDataReader nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {
                    gw_velo_spectrum_info data;
                    data = new gw_velo_spectrum_info();
                    // Rows with a NULL VS_ID are skipped. A NULL name or velocity type becomes an
                    // empty string.
                    if (!nReader.IsDBNull(nReader.GetOrdinal("VS_ID")))
                    {
                        data.m_nID = nReader.GetInt32("VS_ID");
                        if (nReader.IsDBNull(nReader.GetOrdinal("VELOCITYNAME")))
                            data.m_strName = "";
                        else
                            data.m_strName = nReader.GetString("VELOCITYNAME");
                        if (nReader.IsDBNull(nReader.GetOrdinal("VELTYPE")))
                            data.m_strVeloType = "";
                        else
                            data.m_strVeloType = nReader.GetString("VELTYPE");
                        // The nested checks mean a record is added only when INLINE, XLINE,
                        // POINT_NUM, VEL_UNIT and TIME_UNIT are all non-NULL. A row missing any
                        // one of them is dropped, even though its earlier fields were already
                        // read.
                        if (!nReader.IsDBNull(nReader.GetOrdinal("INLINE")))
                        {
                            data.m_nInLine = nReader.GetInt32("INLINE");
                            if (!nReader.IsDBNull(nReader.GetOrdinal("XLINE")))
                            {
                                data.m_nXLine = nReader.GetInt32("XLINE");
                                if (!nReader.IsDBNull(nReader.GetOrdinal("POINT_NUM")))
                                {
                                    data.m_nPointNum = nReader.GetInt32("POINT_NUM");
                                    if (!nReader.IsDBNull(nReader.GetOrdinal("VEL_UNIT")))
                                    {
                                        data.m_nVelUnit = nReader.GetInt32("VEL_UNIT");
                                        if (!nReader.IsDBNull(nReader.GetOrdinal("TIME_UNIT")))
                                        {
                                            data.m_nTimeUnit = nReader.GetInt32("TIME_UNIT");
                                            lstData.Add(data);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
            // True when at least one complete spectrum header was found for the survey.
            return (lstData.Count > 0);
        }
        //得到信息
        public override bool getVeloSpectrumInfo(int nSurveyID, int nID, ref gw_velo_spectrum_info objData)
        {
            // Fills the caller's objData from the row whose VS_ID matches nID. The object is not
            // reset beforehand.
            if (!m_bConnected)
                return false;
            // isFind becomes true only when a complete row is read. Fields are assigned as each
            // check passes, so with a false result objData may still hold values from an
            // incomplete row.
            bool isFind = false;
            try
            {
                string strTableName = "velocityspectrum" + nSurveyID.ToString();
                // Both the survey ID and the spectrum ID are integers formatted straight into the
                // statement.
                string strText = string.Format("select * from {0} where VS_ID={1}", strTableName, nID);
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                MySqlDataReader nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {
                    if (!nReader.IsDBNull(nReader.GetOrdinal("VS_ID")))
                    {
                        objData.m_nID = nReader.GetInt32("VS_ID");
                        if (nReader.IsDBNull(nReader.GetOrdinal("VELOCITYNAME")))
                            objData.m_strName = "";
                        else
                            objData.m_strName = nReader.GetString("VELOCITYNAME");
                        if (nReader.IsDBNull(nReader.GetOrdinal("VELTYPE")))
                            objData.m_strVeloType = "";
                        else
                            objData.m_strVeloType = nReader.GetString("VELTYPE");
                        if (!nReader.IsDBNull(nReader.GetOrdinal("INLINE")))
                        {
                            objData.m_nInLine = nReader.GetInt32("INLINE");
                            if (!nReader.IsDBNull(nReader.GetOrdinal("XLINE")))
                            {
                                objData.m_nXLine = nReader.GetInt32("XLINE");
                                if (!nReader.IsDBNull(nReader.GetOrdinal("POINT_NUM")))
                                {
                                    objData.m_nPointNum = nReader.GetInt32("POINT_NUM");
                                    if (!nReader.IsDBNull(nReader.GetOrdinal("VEL_UNIT")))
                                    {
                                        objData.m_nVelUnit = nReader.GetInt32("VEL_UNIT");
                                        if (!nReader.IsDBNull(nReader.GetOrdinal("TIME_UNIT")))
                                        {
                                            objData.m_nTimeUnit = nReader.GetInt32("TIME_UNIT");
                                            isFind = true;
                                            // The loop stops at the first complete row, so if
                                            // VS_ID were duplicated, only the first complete match
                                            // is used.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
            return isFind;
        }
        //删除信息
        public override bool deleteVeloSpectrum(int nSurveyID, int nID)
        {
            // Deletes one spectrum record by VS_ID from the survey's table.
            if (!m_bConnected)
                return false;
            try
            {
                string strTableName = "velocityspectrum" + nSurveyID.ToString();
                string strText = "delete from " + strTableName + " where VS_ID=" + nID.ToString();
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                commandSelect.ExecuteNonQuery();
                // True means the statement ran, not that a row existed. Deleting a missing ID also
                // returns true.
                return true;
            }
            catch (Exception e)
            {
                _=e.Message ;
                return false;
            }
        }
        //是否速度谱名称存在
        public override bool isExistedVeloSpectrum(int nSurveyID, string strName)
        {
            // Reports whether any row in the survey's table already uses strName. A false result
            // covers not connected, not found and query error alike.
            if (!m_bConnected)
                return false;
            bool bExisted = false;
            try
            {
                 // The name is passed as a parameter, while the survey ID only picks the table
                 // name.
                 string strText = string.Format("select count(*) as RecNum from velocityspectrum{0} where VELOCITYNAME=@VELOCITYNAME",
                    nSurveyID);
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                commandSelect.CommandText = strText;
                commandSelect.Parameters.AddWithValue("@VELOCITYNAME", strName);
                MySqlDataReader nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {
                    // count(*) returns a single row, so this loop body runs once. A count of zero
                    // leaves bExisted false.
                    int nNum = Convert.ToInt32(nReader.GetString("RecNum"));
                    
                        bExisted= (nNum > 0);
                        
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
            return bExisted; 
        }
        //速度谱改名
        public override bool renameVeloSpectrum(int nSurveyID, int nID, string strNewName)
        {
            // Unlike the other velocity spectrum methods, this one does not check m_bConnected; a
            // missing connection surfaces as an exception and a false result.
            try
            {
                // The new name goes in as a parameter, and the survey and record IDs are formatted
                // as integers.
                string strText = string.Format("update velocityspectrum{0} set VELOCITYNAME=@VELOCITYNAME where VS_ID={1}",
                    nSurveyID, nID);
                                MySqlCommand commandSelect = new MySqlCommand(strText,m_refConn);
                commandSelect.Parameters.AddWithValue("@VELOCITYNAME", strNewName);
                commandSelect.ExecuteNonQuery();
                // True whenever the update executes, including when no row had that VS_ID.
                return true;

            }
            catch (Exception e)
            {
                _ = e.Message;
                return false;
            }
            
        }
        #endregion
        #region 二维连线
        //得到测网的连线信息
        public override bool getPathLineInfo(ref List<gw_path_line_info> lstInfo)
        {
            // Reads display settings for the project's path lines from a per-project table, so
            // m_strProjectID picks the table.
            if (!m_bConnected)
                return false;
            if (lstInfo == null)
                return false;
            lstInfo.Clear();
            MySqlDataReader nReader = null;
            try
            {
                MySqlCommand commandSelect = m_refConn.CreateCommand();
                // Only the six columns used to fill each info record are selected.
                string strText = string.Format("select id,node_num,name,LINECOLOR,LINEWIDTH,LINESTYLE from randomline{0}",
                    m_strProjectID);
                commandSelect.CommandText = strText;
                nReader = commandSelect.ExecuteReader();
                while (nReader.Read())
                {
                    if (!nReader.IsDBNull(nReader.GetOrdinal("id")))
                    {
                        // info is used without new, so each of its fields is assigned below before
                        // it is added to the list.
                        gw_path_line_info info;
                        info.m_nPathID = nReader.GetInt32("id");
                        // A line is added only when both id and node_num are present. Rows missing
                        // either are skipped.
                        if (!nReader.IsDBNull(nReader.GetOrdinal("node_num")))
                        {
                            info.m_nPointNum = nReader.GetInt32("node_num");
                            info.m_strName = nReader.GetString("name");

                            // Display defaults for NULL columns are a red line, a width of 2 and a
                            // Solid dash style.
                            if (nReader.IsDBNull(nReader.GetOrdinal("LINECOLOR")))
                                info.m_refLineColor = Color.Red;
                            else
                            {
                                string strColor = nReader.GetString("LINECOLOR");
                                // A '#' is turned into a space and trimmed away, so "#FF0000FF"
                                // becomes "FF0000FF" before the name-then-hex parse.
                                strColor = strColor.Replace('#', ' ');
                                strColor = strColor.Trim();
                                Color col = Color.FromName(strColor);

                                if (!col.IsKnownColor)
                                {
                                    int nColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                                    col = Color.FromArgb(nColor);
                                }
                                info.m_refLineColor = col;
                            }
                            if (nReader.IsDBNull(nReader.GetOrdinal("LINEWIDTH")))
                                info.m_nLineWidth = 2;
                            else
                                info.m_nLineWidth = nReader.GetInt32("LINEWIDTH");

                            if (nReader.IsDBNull(nReader.GetOrdinal("LINESTYLE")))
                                info.m_refLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            else
                                info.m_refLineStyle = (System.Drawing.Drawing2D.DashStyle)Enum.Parse(
                                    typeof(System.Drawing.Drawing2D.DashStyle), nReader.GetString("LINESTYLE"));
                            lstInfo.Add(info);
                        }
                    }
                }
                nReader.Close();
            }
            catch (Exception e)
            {
                _ = e.Message;
            }
            finally
            {
                if (nReader != null)
                    nReader.Close();
            }
            // True when at least one path line was read.
            if (lstInfo.Count > 0)
                return true;
            else
                return false;
        }
        #endregion
    }
}
