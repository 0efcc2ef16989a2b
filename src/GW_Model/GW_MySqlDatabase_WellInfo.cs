/*
 * Reads well headers and log-curve descriptions from MySQL into gw_well_header_info and
 * gw_well_log_info values, as one part of the GW_MySqlDatabase class. Every method first checks
 * the shared m_bConnected flag and then runs its query on the shared m_refConn connection. Table
 * names are built by appending a project id, taken either from m_strProjectID or from a parameter,
 * to a base table name. Rows are copied field by field, with database NULLs replaced by fixed
 * defaults, and results return through ref parameters. The bool return says whether anything was
 * found, and each method catches its own exceptions and reports them only through that bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using GW_Util;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// Fills lstWellInfo with one header per row of the current project's well table. Returns
        /// true only when at least one well was read.
        /// </summary>
        public override bool getWellInfo(ref List<gw_well_header_info> lstWellInfo)
        {
            // Both guards return before the list is touched, so on these paths the caller's list
            // keeps its old contents.
            if (!m_bConnected)
                return false;
            if (lstWellInfo == null)
                return false;

            // Past the guards, any earlier contents are discarded, even if the query later fails.
            lstWellInfo.Clear();
            // The reader is declared outside the try block so that the finally block can still
            // reach it and close it.
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand objComm = m_refConn.CreateCommand();
                // The project id is appended directly to the table name. With m_strProjectID set
                // to "7", for example, the query reads from WELL_MASTER7.
                string strSQL = string.Format("select * from WELL_MASTER{0}", m_strProjectID);
                objComm.CommandText = strSQL;
                reader = objComm.ExecuteReader();

                while (reader.Read())
                {
                    gw_well_header_info objWell = new gw_well_header_info();
                    // id and name are read without a NULL check, while every other column below is
                    // checked first.
                    objWell.m_nID = reader.GetInt32("id");
                    objWell.m_strName = reader.GetString("name");
                    // A NULL coordinate becomes 0.0f and so cannot be told apart from a stored
                    // zero. The depth and unit columns below follow the same pattern.
                    if (reader.IsDBNull(reader.GetOrdinal("surf_x_coord")))
                        objWell.m_fX = 0.0f;
                    else
                        objWell.m_fX = reader.GetFloat("surf_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_y_coord")))
                        objWell.m_fY = 0.0f;
                    else
                        objWell.m_fY = reader.GetFloat("surf_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("bottom_x_coord")))
                        objWell.m_fBottomX = 0.0f;
                    else
                        objWell.m_fBottomX = reader.GetFloat("bottom_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("bottom_y_coord")))
                        objWell.m_fBottomY = 0.0f;
                    else
                        objWell.m_fBottomY = reader.GetFloat("bottom_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("final_depth")))
                        objWell.m_fFinalTD = 0.0f;
                    else
                        objWell.m_fFinalTD = reader.GetFloat("final_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_datum")))
                        objWell.m_fDatum = 0.0f;
                    else
                        objWell.m_fDatum = reader.GetFloat("depth_datum");
                    if (reader.IsDBNull(reader.GetOrdinal("unit")))
                        objWell.m_nUnitID = 0;
                    else
                        objWell.m_nUnitID = reader.GetInt32("unit");
                    // A NULL symbol_code becomes category -1 rather than 0, so callers can tell
                    // "no category" from a stored code.
                    if (reader.IsDBNull(reader.GetOrdinal("symbol_code")))
                        objWell.m_nCategoryID = -1;
                    else
                        objWell.m_nCategoryID = reader.GetInt32("symbol_code");

                    // A new object is created for each row, so the list never shares one instance
                    // between wells.
                    lstWellInfo.Add(objWell);
                }
                reader.Close();

            }
            catch (Exception ex)
            {
                // Rows added before the exception stay in the list, but the method still reports
                // false.
                return false;
            }
            finally
            {
                // The finally block runs on both the success path and the exception path, so the
                // reader is closed either way.
                if (reader != null)
                    reader.Close();
            }

            // A query that succeeds on an empty table also returns false, just as a failure does.
            return (lstWellInfo.Count > 0 );
        }

        /// <summary>
        /// Same mapping as the list form of getWellInfo, but only for wells linked to nWellGroupID
        /// through the project's relation table.
        /// </summary>
        public override bool getWellInfoInGroup(int nWellGroupID, ref List<gw_well_header_info> lstWellInfo)
        {
            if (!m_bConnected)
                return false;
            if (lstWellInfo == null)
                return false;

            lstWellInfo.Clear();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand objComm = m_refConn.CreateCommand();
                // Example: with project "7" and group 3, this reads WELL_MASTER7 joined to
                // wellgroup_well_relation7 where wellGroup_id=3. A well with no relation row gets
                // a NULL wellGroup_id from the left join, fails the filter, and is left out.
                string strSQL = string.Format("select * from WELL_MASTER{0} a left join wellgroup_well_relation{1} b on a.id = b.well_id where wellGroup_id={2}", m_strProjectID, m_strProjectID,nWellGroupID);
                objComm.CommandText = strSQL;
                reader = objComm.ExecuteReader();

                while (reader.Read())
                {
                    // The column-to-field mapping and NULL defaults match the ungrouped list
                    // reader, including -1 for a missing symbol_code.
                    gw_well_header_info objWell = new gw_well_header_info();
                    objWell.m_nID = reader.GetInt32("id");
                    objWell.m_strName = reader.GetString("name");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_x_coord")))
                        objWell.m_fX = 0.0f;
                    else
                        objWell.m_fX = reader.GetFloat("surf_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_y_coord")))
                        objWell.m_fY = 0.0f;
                    else
                        objWell.m_fY = reader.GetFloat("surf_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("bottom_x_coord")))
                        objWell.m_fBottomX = 0.0f;
                    else
                        objWell.m_fBottomX = reader.GetFloat("bottom_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("bottom_y_coord")))
                        objWell.m_fBottomY = 0.0f;
                    else
                        objWell.m_fBottomY = reader.GetFloat("bottom_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("final_depth")))
                        objWell.m_fFinalTD = 0.0f;
                    else
                        objWell.m_fFinalTD = reader.GetFloat("final_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_datum")))
                        objWell.m_fDatum = 0.0f;
                    else
                        objWell.m_fDatum = reader.GetFloat("depth_datum");
                    if (reader.IsDBNull(reader.GetOrdinal("unit")))
                        objWell.m_nUnitID = 0;
                    else
                        objWell.m_nUnitID = reader.GetInt32("unit");
                    if (reader.IsDBNull(reader.GetOrdinal("symbol_code")))
                        objWell.m_nCategoryID = -1;
                    else
                        objWell.m_nCategoryID = reader.GetInt32("symbol_code");

                    lstWellInfo.Add(objWell);
                }
                reader.Close();

            }
            catch (Exception ex)
            {
                // As in the ungrouped reader, partial results may remain in the list when false
                // comes back here.
                return false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            // An empty group yields false, the same result as an unknown group or a failed query.
            return (lstWellInfo.Count > 0);
        }

        /// <summary>
        /// Reads one well from the table of the given project instead of m_strProjectID, resolving
        /// its category through well_category.
        /// </summary>
        public override bool getWellInfo(int nProjectID, int nWellID, ref gw_well_header_info objInfo)
        {
            if (!m_bConnected)
                return false;

            // bGet stays false unless a row has been fully copied, so the return value depends on
            // this flag rather than on objInfo.
            bool bGet = false;
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand objComm = m_refConn.CreateCommand();
                // Example: project 7 and well 12 give "select * from WELL_MASTER7 a left join
                // well_category b on a.symbol_code = b.c_id where id =12".
                string strSQL = "select * from WELL_MASTER" + nProjectID.ToString() + " a left join well_category b on a.symbol_code = b.c_id where id =" + nWellID.ToString();
                objComm.CommandText = strSQL;
                reader = objComm.ExecuteReader();

                while (reader.Read())
                {
                    // Values are written straight into the caller's objInfo. Bottom coordinates
                    // and unit are not read here, so those fields keep whatever the caller passed
                    // in.
                    objInfo.m_nID = reader.GetInt32("id");
                    objInfo.m_strName = reader.GetString("name");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_x_coord")))
                        objInfo.m_fX = 0.0f;
                    else
                        objInfo.m_fX = reader.GetFloat("surf_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_y_coord")))
                        objInfo.m_fY = 0.0f;
                    else
                        objInfo.m_fY = reader.GetFloat("surf_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("final_depth")))
                        objInfo.m_fFinalTD = 0.0f;
                    else
                        objInfo.m_fFinalTD = reader.GetFloat("final_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_datum")))
                        objInfo.m_fDatum = 0.0f;
                    else
                        objInfo.m_fDatum = reader.GetFloat("depth_datum");
                    // The category comes from c_id, not symbol_code. It is -1 both when
                    // symbol_code is NULL and when it has no matching well_category row, because
                    // the left join then yields a NULL c_id.
                    if (reader.IsDBNull(reader.GetOrdinal("c_id")))
                        objInfo.m_nCategoryID = -1;
                    else
                        objInfo.m_nCategoryID = reader.GetInt32("c_id");
                    // The flag is set only after every field is assigned. An exception partway
                    // through a row returns false, but objInfo may already be partly overwritten.
                    bGet = true;
                    // Only the first matching row is used.
                    break;
                }
                reader.Close();

            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            // Exceptions are caught silently above, so false covers disconnection, no match and
            // read errors alike.
            return bGet;
        }

        /// <summary>
        /// Reads one well by id from the current project's table, with no category join.
        /// </summary>
        public override bool getWellInfo(int nWellID, ref gw_well_header_info objInfo)
        {
            if (!m_bConnected)
                return false;

            bool bGet = false;
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand objComm = m_refConn.CreateCommand();
                // Example: with m_strProjectID "7" and nWellID 12, the query is "select * from
                // WELL_MASTER7 where id =12".
                string strSQL = "select * from WELL_MASTER" + m_strProjectID + " where id =" + nWellID.ToString();
                objComm.CommandText = strSQL;
                reader = objComm.ExecuteReader();

                while (reader.Read())
                {
                    objInfo.m_nID = reader.GetInt32("id");
                    // Here a NULL symbol_code gives category 0, while the list readers and the
                    // project form give -1.
                    if (reader.IsDBNull(reader.GetOrdinal("symbol_code")))
                        objInfo.m_nCategoryID = 0;
                    else
                        objInfo.m_nCategoryID = reader.GetInt32("symbol_code");
                    // Unlike the project form, this overload also fills the bottom coordinates and
                    // the unit.
                    objInfo.m_strName = reader.GetString("name");
                    if (reader.IsDBNull(reader.GetOrdinal("bottom_x_coord")))
                        objInfo.m_fBottomX = 0.0f;
                    else
                        objInfo.m_fBottomX = reader.GetFloat("bottom_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("bottom_y_coord")))
                        objInfo.m_fBottomY = 0.0f;
                    else
                        objInfo.m_fBottomY = reader.GetFloat("bottom_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_x_coord")))
                        objInfo.m_fX = 0.0f;
                    else
                        objInfo.m_fX = reader.GetFloat("surf_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_y_coord")))
                        objInfo.m_fY = 0.0f;
                    else
                        objInfo.m_fY = reader.GetFloat("surf_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("final_depth")))
                        objInfo.m_fFinalTD = 0.0f;
                    else
                        objInfo.m_fFinalTD = reader.GetFloat("final_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_datum")))
                        objInfo.m_fDatum = 0.0f;
                    else
                        objInfo.m_fDatum = reader.GetFloat("depth_datum");
                    // Here a NULL unit gives -1, while the list readers store 0 for the same case.
                    if (reader.IsDBNull(reader.GetOrdinal("unit")))
                        objInfo.m_nUnitID = -1;
                    else
                        objInfo.m_nUnitID = reader.GetInt32("unit");

                    bGet = true;
                    // Stops after the first row, as in the project form.
                    break;
                }
                reader.Close();

            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return bGet;
        }

        /// <summary>
        /// Fills lstWellLogInfo with every curve description stored for nWellID in the given
        /// project's log_curve table. Returns true when at least one was read.
        /// </summary>
        public override bool getWellLogInfo(int nProjectID, int nWellID, ref List<gw_well_log_info> lstWellLogInfo)
        {
            if (!m_bConnected)
                return false;
            if (lstWellLogInfo == null)
                return false;

            lstWellLogInfo.Clear();
            try
            {
                MySqlCommand objComm = m_refConn.CreateCommand();
                // Example: project 7 and well 12 give "select * from log_curve7 where well_id=12".
                string strSQL = "select * from log_curve" + nProjectID.ToString() + " where well_id=" + nWellID.ToString();
                objComm.CommandText = strSQL;
                // Here the reader is local to the try block, and the only Close call is after the
                // loop.
                MySqlDataReader reader = objComm.ExecuteReader();

                while (reader.Read())
                {
                    // The local is declared without an initializer, so the compiler requires every
                    // field to be assigned before the Add below. That is why each field gets a
                    // value on both branches, and why any new field added to gw_well_log_info must
                    // also be assigned here.
                    gw_well_log_info objLogInfo;
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_id")))
                        objLogInfo.m_nID = -1;
                    else
                        objLogInfo.m_nID = reader.GetInt32("log_curve_id");
                    if (reader.IsDBNull(reader.GetOrdinal("well_id")))
                        objLogInfo.m_nWellID = -1;
                    else
                        objLogInfo.m_nWellID = reader.GetInt32("well_id");
                    // m_nVID is filled from the same log_curve_id column as m_nID, so the two are
                    // always equal.
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_id")))
                        objLogInfo.m_nVID = -1;
                    else
                        objLogInfo.m_nVID = reader.GetInt32("log_curve_id");// This is not a real version id, reserved for future
                    // The curve name is read without a NULL check.
                    objLogInfo.m_strName = reader.GetString("log_curve_name");
                    if (reader.IsDBNull(reader.GetOrdinal("top_depth")))
                        objLogInfo.m_fTopDepth = 0.0f;
                    else
                        objLogInfo.m_fTopDepth = reader.GetFloat("top_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("base_depth")))
                        objLogInfo.m_fBaseDepth = 0.0f;
                    else
                        objLogInfo.m_fBaseDepth = reader.GetFloat("base_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("min_value")))
                        objLogInfo.m_fMinValue = 0.0f;
                    else
                        objLogInfo.m_fMinValue = reader.GetFloat("min_value");
                    if (reader.IsDBNull(reader.GetOrdinal("max_value")))
                        objLogInfo.m_fMaxValue = 0.0f;
                    else
                        objLogInfo.m_fMaxValue = reader.GetFloat("max_value");
                    if (reader.IsDBNull(reader.GetOrdinal("invalidate_value")))
                        objLogInfo.m_fInvalidValue = 0.0f;
                    else
                        objLogInfo.m_fInvalidValue = reader.GetFloat("invalidate_value");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_mode")))
                        objLogInfo.m_nDepthMode = 0;
                    else
                        objLogInfo.m_nDepthMode = reader.GetInt32("depth_mode");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_units")))
                        objLogInfo.m_nDepthUnit = 0;
                    else
                        objLogInfo.m_nDepthUnit = reader.GetInt32("depth_units");
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_type")))
                        objLogInfo.m_nLogType = 0;
                    else
                        objLogInfo.m_nLogType = reader.GetInt32("log_curve_type");
                    if (reader.IsDBNull(reader.GetOrdinal("total_samples")))
                        objLogInfo.m_nTotalSamples = 0;
                    else
                        objLogInfo.m_nTotalSamples = reader.GetInt32("total_samples");
                    if (reader.IsDBNull(reader.GetOrdinal("curve_value_increm")))
                        objLogInfo.m_fDepthInc = 0.0f;
                    else
                        objLogInfo.m_fDepthInc = reader.GetFloat("curve_value_increm");
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_unit_meas")))
                        objLogInfo.m_nLogUnit = 0;
                    else
                        objLogInfo.m_nLogUnit = reader.GetInt32("log_curve_unit_meas");
                    // If reading create_date throws, the current local time is stored instead. A
                    // curve whose date cannot be read therefore appears to have been created at
                    // load time.
                    try
                    {
                        objLogInfo.m_refCreateTime = reader.GetDateTime("create_date");
                    }
                    catch (Exception ex)
                    {
                        objLogInfo.m_refCreateTime = System.DateTime.Now;
                    }

                    // NULL notes become an empty string, so m_strNotes is never null for rows read
                    // here.
                    if (reader.IsDBNull(reader.GetOrdinal("notes")))
                        objLogInfo.m_strNotes = "";
                    else
                        objLogInfo.m_strNotes = reader.GetString("notes");

                    // The value is added to the list as a copy.
                    lstWellLogInfo.Add(objLogInfo);
                }
                reader.Close();

            }
            catch (Exception ex)
            {

            }

            // Any exception ends the loop silently. Rows added before it still make the method
            // return true.
            return (lstWellLogInfo.Count > 0);
        }

        /// <summary>
        /// Identical to the project overload, except that the table name uses the current project
        /// from m_strProjectID.
        /// </summary>
        public override bool getWellLogInfo(int nWellID, ref List<gw_well_log_info> lstWellLogInfo)
        {
            if (!m_bConnected)
                return false;
            if (lstWellLogInfo == null)
                return false;

            lstWellLogInfo.Clear();
            try
            {
                MySqlCommand objComm = m_refConn.CreateCommand();
                // Example: with m_strProjectID "7" and nWellID 12, the query reads from log_curve7
                // where well_id=12.
                string strSQL = "select * from log_curve" + m_strProjectID + " where well_id=" + nWellID.ToString();
                objComm.CommandText = strSQL;
                MySqlDataReader reader = objComm.ExecuteReader();

                while (reader.Read())
                {
                    // The same definite-assignment rule applies: every field below must be set
                    // before the Add.
                    gw_well_log_info objLogInfo;
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_id")))
                        objLogInfo.m_nID = -1;
                    else
                        objLogInfo.m_nID = reader.GetInt32("log_curve_id");
                    if (reader.IsDBNull(reader.GetOrdinal("well_id")))
                        objLogInfo.m_nWellID = -1;
                    else
                        objLogInfo.m_nWellID = reader.GetInt32("well_id");
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_id")))
                        objLogInfo.m_nVID = -1;
                    else
                        objLogInfo.m_nVID = reader.GetInt32("log_curve_id");// This is not a real version id, reserved for future
                    objLogInfo.m_strName = reader.GetString("log_curve_name");
                    if (reader.IsDBNull(reader.GetOrdinal("top_depth")))
                        objLogInfo.m_fTopDepth = 0.0f;
                    else
                        objLogInfo.m_fTopDepth = reader.GetFloat("top_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("base_depth")))
                        objLogInfo.m_fBaseDepth = 0.0f;
                    else
                        objLogInfo.m_fBaseDepth = reader.GetFloat("base_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("min_value")))
                        objLogInfo.m_fMinValue = 0.0f;
                    else
                        objLogInfo.m_fMinValue = reader.GetFloat("min_value");
                    if (reader.IsDBNull(reader.GetOrdinal("max_value")))
                        objLogInfo.m_fMaxValue = 0.0f;
                    else
                        objLogInfo.m_fMaxValue = reader.GetFloat("max_value");
                    if (reader.IsDBNull(reader.GetOrdinal("invalidate_value")))
                        objLogInfo.m_fInvalidValue = 0.0f;
                    else
                        objLogInfo.m_fInvalidValue = reader.GetFloat("invalidate_value");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_mode")))
                        objLogInfo.m_nDepthMode = 0;
                    else
                        objLogInfo.m_nDepthMode = reader.GetInt32("depth_mode");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_units")))
                        objLogInfo.m_nDepthUnit = 0;
                    else
                        objLogInfo.m_nDepthUnit = reader.GetInt32("depth_units");
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_type")))
                        objLogInfo.m_nLogType = 0;
                    else
                        objLogInfo.m_nLogType = reader.GetInt32("log_curve_type");
                    if (reader.IsDBNull(reader.GetOrdinal("total_samples")))
                        objLogInfo.m_nTotalSamples = 0;
                    else
                        objLogInfo.m_nTotalSamples = reader.GetInt32("total_samples");
                    if (reader.IsDBNull(reader.GetOrdinal("curve_value_increm")))
                        objLogInfo.m_fDepthInc = 0.0f;
                    else
                        objLogInfo.m_fDepthInc = reader.GetFloat("curve_value_increm");
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_unit_meas")))
                        objLogInfo.m_nLogUnit = 0;
                    else
                        objLogInfo.m_nLogUnit = reader.GetInt32("log_curve_unit_meas");
                    
                    // The same create_date fallback to the current time is used as in the project
                    // overload.
                    try
                    {
                        objLogInfo.m_refCreateTime = reader.GetDateTime("create_date");
                    }
                    catch (Exception ex)
                    {
                        objLogInfo.m_refCreateTime = System.DateTime.Now;
                    }
                    
                    if (reader.IsDBNull(reader.GetOrdinal("notes")))
                        objLogInfo.m_strNotes = "";
                    else
                        objLogInfo.m_strNotes = reader.GetString("notes");

                    // The value added to the list is a copy of the struct.
                    lstWellLogInfo.Add(objLogInfo);
                }
                reader.Close();

            }
            catch (Exception ex)
            {

            }

            // As above, a failure partway through still returns true if any rows were already
            // added.
            return (lstWellLogInfo.Count > 0);
        }

        /// <summary>
        /// Reads one curve description by its id from the current project's log_curve table into
        /// objInfo.
        /// </summary>
        public override bool getWellLogInfo(int nID, ref gw_well_log_info objInfo)
        {
            if (!m_bConnected)
                return false;

            bool bGet = false;
            try
            {
                MySqlCommand objComm = m_refConn.CreateCommand();
                // The upper-case LOG_CURVE_ID matches the log_curve_id column read below, because
                // MySQL column names are not case-sensitive.
                string strSQL = "select * from log_curve" + m_strProjectID + " where LOG_CURVE_ID=" + nID.ToString();
                objComm.CommandText = strSQL;
                MySqlDataReader reader = objComm.ExecuteReader();

                // There is no break in this loop. If several rows match, each overwrites objInfo
                // and the last one wins, and bGet is true if any row was read.
                while (reader.Read())
                {
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_id")))
                        objInfo.m_nID = -1;
                    else
                        objInfo.m_nID = reader.GetInt32("log_curve_id");
                    if (reader.IsDBNull(reader.GetOrdinal("well_id")))
                        objInfo.m_nWellID = -1;
                    else
                        objInfo.m_nWellID = reader.GetInt32("well_id");
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_id")))
                        objInfo.m_nVID = -1;
                    else
                        objInfo.m_nVID = reader.GetInt32("log_curve_id");// This is not a real version id, reserved for future
                    objInfo.m_strName = reader.GetString("log_curve_name");
                    if (reader.IsDBNull(reader.GetOrdinal("top_depth")))
                        objInfo.m_fTopDepth = 0.0f;
                    else
                        objInfo.m_fTopDepth = reader.GetFloat("top_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("base_depth")))
                        objInfo.m_fBaseDepth = 0.0f;
                    else
                        objInfo.m_fBaseDepth = reader.GetFloat("base_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("min_value")))
                        objInfo.m_fMinValue = 0.0f;
                    else
                        objInfo.m_fMinValue = reader.GetFloat("min_value");
                    if (reader.IsDBNull(reader.GetOrdinal("max_value")))
                        objInfo.m_fMaxValue = 0.0f;
                    else
                        objInfo.m_fMaxValue = reader.GetFloat("max_value");
                    if (reader.IsDBNull(reader.GetOrdinal("invalidate_value")))
                        objInfo.m_fInvalidValue = 0.0f;
                    else
                        objInfo.m_fInvalidValue = reader.GetFloat("invalidate_value");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_mode")))
                        objInfo.m_nDepthMode = 0;
                    else
                        objInfo.m_nDepthMode = reader.GetInt32("depth_mode");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_units")))
                        objInfo.m_nDepthUnit = 0;
                    else
                        objInfo.m_nDepthUnit = reader.GetInt32("depth_units");
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_type")))
                        objInfo.m_nLogType = 0;
                    else
                        objInfo.m_nLogType = reader.GetInt32("log_curve_type");
                    if (reader.IsDBNull(reader.GetOrdinal("total_samples")))
                        objInfo.m_nTotalSamples = 0;
                    else
                        objInfo.m_nTotalSamples = reader.GetInt32("total_samples");
                    if (reader.IsDBNull(reader.GetOrdinal("curve_value_increm")))
                        objInfo.m_fDepthInc = 0.0f;
                    else
                        objInfo.m_fDepthInc = reader.GetFloat("curve_value_increm");
                    if (reader.IsDBNull(reader.GetOrdinal("log_curve_unit_meas")))
                        objInfo.m_nLogUnit = 0;
                    else
                        objInfo.m_nLogUnit = reader.GetInt32("log_curve_unit_meas");
                    // If create_date cannot be read, the current time is stored, as in the list
                    // readers.
                    try
                    {
                       objInfo.m_refCreateTime = reader.GetDateTime("create_date");
                    }
                    catch(Exception ex)
                    {
                        objInfo.m_refCreateTime = System.DateTime.Now;
                    }
                    if (reader.IsDBNull(reader.GetOrdinal("notes")))
                        objInfo.m_strNotes = "";
                    else
                        objInfo.m_strNotes = reader.GetString("notes");

                    // bGet is set only after all fields of a row are copied, so a failing row
                    // leaves it false unless an earlier row succeeded.
                    bGet = true;
                }
                reader.Close();

            }
            catch (Exception ex)
            {

            }
            // false covers disconnection, no matching curve and swallowed read errors, and objInfo
            // may still have been partly written.
            return bGet;
        }
    }
}
