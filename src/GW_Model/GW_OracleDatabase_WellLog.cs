/*
 * Reads well headers, log-curve metadata and raw log samples from per-project Oracle tables into
 * the caller's lists or structs, as part of the Oracle-backed database class. Each lookup comes in
 * two forms: one uses the stored m_strProjectID and one takes a project ID argument, and both
 * build the table name by appending that ID to a base name. Every method first checks m_bConnected
 * and then runs one command on the shared m_refConn. It reads rows through an OracleDataReader and
 * closes the reader before returning a bool. List methods return true only when at least one row
 * was added, while getWellLogData decodes a blob into 4-byte floats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.Data.Oracle;
using System.Windows.Forms;
using GW_Util;


namespace GW_Model
{
    public partial class GW_OracleDatabase: GW_Database
    {
        /// <summary>
        /// Get all wells from current project
        /// </summary>
        /// <param name="lstWellInfo">result well info list</param>
        /// <returns>successful or not</returns>
        public override bool getWells(ref List<gw_well_header_info> lstWellInfo)
        {
            // The connection flag is checked first, so every call made before a successful connect
            // returns false without touching the list or issuing SQL.
            if (!m_bConnected)
            {
                return false;
            }
            // The list must already be allocated by the caller; a null reference is rejected with
            // false instead of a new list being created for it.
            if (lstWellInfo == null)
            {
                return false;
            }
            // Clearing first means the list holds only this query's wells, so the caller can reuse
            // one list across calls without stale entries.
            lstWellInfo.Clear();
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // The well table is chosen by appending the current project ID string to WELL_MASTER,
            // and the left join keeps wells whose symbol code matches no row in well_category.
            oraCommand.CommandText = "select well_id,well_uwi,preferred_x_coord_surf,preferred_y_coord_surf,final_td,depth_datum,top_depth,bottom_depth,c_name,c_id from WELL_MASTER" + m_strProjectID + " a left join well_category b on a.well_symbol_code = b.c_id";
            // The reader stays open over the whole loop and is closed only after the last row has
            // been copied.
            OracleDataReader reader = oraCommand.ExecuteReader();
            
            // One header struct is built and appended for each row returned, in the order the
            // database delivers them.
            while (reader.Read())
            {
                // The struct is declared without initialisation, so C# requires every one of its
                // fields to be assigned below before Add compiles; a new field must be filled in
                // each method that builds one.
                gw_well_header_info item;
                item.m_nID =  reader.GetInt32("well_id");
                item.m_strName = reader.GetString("well_uwi");
                // A null coordinate becomes 0, so a coordinate of 0 cannot be told apart from a
                // missing value downstream.
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    item.m_fX = 0;
                }
                else
                {
                    item.m_fX = reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    item.m_fY = 0;
                }
                else
                {
                    item.m_fY = reader.GetFloat("preferred_y_coord_surf");
                }
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    item.m_fBottomX = 0;
                }
                else
                {
                    item.m_fBottomX = reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    item.m_fBottomY = 0;
                }
                else
                {
                    item.m_fBottomY = reader.GetFloat("preferred_y_coord_surf");
                }
                // A null total depth also falls back to 0 rather than leaving the previous row's
                // value, since each row gets a fresh struct.
                if (reader.IsDBNull("final_td"))
                {
                    item.m_fFinalTD = 0;
                }
                else
                {
                    item.m_fFinalTD = reader.GetFloat("final_td");
                }

                // The unit ID is set to the constant 3 for every row; no column is read for it.
                item.m_nUnitID = 3;

                // A null depth datum becomes 0 in the same way as the coordinates.
                if (reader.IsDBNull("depth_datum"))
                {
                    item.m_fDatum = 0;
                }
                else
                {
                    item.m_fDatum = reader.GetFloat("depth_datum");
                }

                // c_id is null when no well category matches the well symbol code
                if (reader.IsDBNull("c_id"))
                {
                    item.m_nCategoryID = -1;
                }
                else
                {
                    item.m_nCategoryID = reader.GetInt32("c_id");
                }

                // Because the header is a struct, Add stores a copy, and the next iteration's
                // variable does not alter entries already in the list.
                lstWellInfo.Add(item);
            }
            reader.Close();
            // An empty well table returns false just like a missing connection, so callers cannot
            // tell "no wells" from "not connected" by the result alone.
            return lstWellInfo.Count > 0;
        }



        /// <summary>
        /// Get all wells from given project
        /// </summary>
        /// <param name="lstWellInfo">result well info list</param>
        /// <returns>successful or not</returns>
        public override bool getWells(int nPrjID, ref List<gw_well_header_info> lstWellInfo)
        {
            // Same precondition as the current-project overload: without a connection the method
            // returns false immediately.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstWellInfo == null)
            {
                return false;
            }
            // Clearing discards whatever the caller put in the list before this query runs.
            lstWellInfo.Clear();
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // The project ID argument is turned into the table suffix, e.g. nPrjID 12 selects from
            // WELL_MASTER12; the stored m_strProjectID is not consulted in this overload.
            oraCommand.CommandText = "select well_id,well_uwi,preferred_x_coord_surf,preferred_y_coord_surf,final_td,depth_datum,top_depth,bottom_depth,c_name,c_id from WELL_MASTER" + nPrjID.ToString() + " a left join well_category b on a.well_symbol_code = b.c_id";
            OracleDataReader reader = oraCommand.ExecuteReader();

            // Each returned row becomes one header entry, with the same null-to-zero defaults as
            // in the current-project overload.
            while (reader.Read())
            {
                // This is an unassigned struct again, so every field below must be written before
                // it is added.
                gw_well_header_info item;
                item.m_nID = reader.GetInt32("well_id");
                item.m_strName = reader.GetString("well_uwi");
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    item.m_fX = 0;
                }
                else
                {
                    item.m_fX = reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    item.m_fY = 0;
                }
                else
                {
                    item.m_fY = reader.GetFloat("preferred_y_coord_surf");
                }
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    item.m_fBottomX = 0;
                }
                else
                {
                    item.m_fBottomX = reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    item.m_fBottomY = 0;
                }
                else
                {
                    item.m_fBottomY = reader.GetFloat("preferred_y_coord_surf");
                }
                if (reader.IsDBNull("final_td"))
                {
                    item.m_fFinalTD = 0;
                }
                else
                {
                    item.m_fFinalTD = reader.GetFloat("final_td");
                }
                // Here the datum is read before the unit ID is set, the reverse of the other
                // overload; the resulting struct is the same because both values are independent.
                if (reader.IsDBNull("depth_datum"))
                {
                    item.m_fDatum = 0;
                }
                else
                {
                    item.m_fDatum = reader.GetFloat("depth_datum");
                }
                item.m_nUnitID = 3;
                // c_id is null when no well category matches the well symbol code
                if (reader.IsDBNull("c_id"))
                {
                    item.m_nCategoryID = -1;
                }
                else
                {
                    item.m_nCategoryID = reader.GetInt32("c_id");
                }

                // A copy of the filled struct is appended to the list.
                lstWellInfo.Add(item);
            }
            reader.Close();
            // The result is true only when the project's table held at least one well.
            return lstWellInfo.Count > 0;
        }

        /// <summary>
        /// get well info in category from given project
        /// </summary>
        /// <param name="nWellCategoryID">Well Category ID</param>
        /// <param name="lstWellInfo">result well info list</param>
        /// <returns>successful or not</returns>
        public override bool getWellInfoInCategory(int nProjectID, int nWellCategoryID, ref List<gw_well_header_info> lstWellInfo)
        {
            // Without a connection the list is left untouched and false is returned.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstWellInfo == null)
            {
                return false;
            }
            // Prior contents are removed so the list ends up holding only wells from the requested
            // category.
            lstWellInfo.Clear();
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // Rows are filtered on well_symbol_code equal to the category ID, e.g. 4 keeps only
            // wells with code 4. Wells with a null code never satisfy the equality, and this
            // select omits c_id.
            oraCommand.CommandText = "select well_id,well_symbol_code,well_uwi,preferred_x_coord_surf,preferred_y_coord_surf,"
                + "  final_td,depth_datum, top_depth, " 
                +" bottom_depth,b.c_name from WELL_MASTER" + nProjectID.ToString()  + " a left join well_category b on a.well_symbol_code = b.c_id where well_symbol_code ="
                + nWellCategoryID.ToString();
            // The reader yields only the wells that matched the category filter.
            OracleDataReader reader = oraCommand.ExecuteReader();

            while (reader.Read())
            {
                // The same definite-assignment rule applies: all struct fields are written below
                // before Add.
                gw_well_header_info item;
                item.m_nID = reader.GetInt32("well_id");
                item.m_strName = reader.GetString("well_uwi");
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    item.m_fX = 0;
                }
                else
                {
                    item.m_fX = reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    item.m_fY = 0;
                }
                else
                {
                    item.m_fY = reader.GetFloat("preferred_y_coord_surf");
                }
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    item.m_fBottomX = 0;
                }
                else
                {
                    item.m_fBottomX = reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    item.m_fBottomY = 0;
                }
                else
                {
                    item.m_fBottomY = reader.GetFloat("preferred_y_coord_surf");
                }
                if (reader.IsDBNull("final_td"))
                {
                    item.m_fFinalTD = 0;
                }
                else
                {
                    item.m_fFinalTD = reader.GetFloat("final_td");
                }
                if (reader.IsDBNull("depth_datum"))
                {
                    item.m_fDatum = 0;
                }
                else
                {
                    item.m_fDatum = reader.GetFloat("depth_datum");
                }
                // The unit ID is the fixed value 3 here too.
                item.m_nUnitID = 3;
                // The category comes straight from well_symbol_code rather than c_id; the WHERE
                // filter means it equals nWellCategoryID for every row and is never null.
                item.m_nCategoryID = reader.GetInt32("well_symbol_code");
                lstWellInfo.Add(item);
            }
            reader.Close();
            // A category with no wells in that project yields false along with an empty list.
            return lstWellInfo.Count > 0;
        }
        /// <summary>
        /// get well info in current project
        /// </summary>
        /// <param name="nWellCategoryID">Well Category ID</param>
        /// <param name="lstWellInfo">result well info list</param>
        /// <returns>successful or not</returns>
        public override bool getWellInfoInCategory(int nWellCategoryID, ref List<gw_well_header_info> lstWellInfo)
        {
            // The connection check comes first, as in every method in this class.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstWellInfo == null)
            {
                return false;
            }
            // Clearing happens only after both guards pass, so on a false return from a guard the
            // caller's list keeps its old contents.
            lstWellInfo.Clear();
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // This is the same category query as the project-ID overload, but the table suffix is
            // the stored m_strProjectID string appended as-is.
            oraCommand.CommandText = "select well_id,well_symbol_code,well_uwi,preferred_x_coord_surf,preferred_y_coord_surf,"
                + "  final_td,depth_datum, top_depth, " 
                + " bottom_depth,b.c_name from WELL_MASTER" + m_strProjectID  + " a left join well_category b on a.well_symbol_code = b.c_id where well_symbol_code ="
                + nWellCategoryID.ToString();
            OracleDataReader reader = oraCommand.ExecuteReader();

            // Each matching well is copied into a new struct using the same column-to-field
            // mapping.
            while (reader.Read())
            {
                gw_well_header_info item;
                item.m_nID = reader.GetInt32("well_id");
                item.m_strName = reader.GetString("well_uwi");
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    item.m_fX = 0;
                }
                else
                {
                    item.m_fX = reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    item.m_fY = 0;
                }
                else
                {
                    item.m_fY = reader.GetFloat("preferred_y_coord_surf");
                }
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    item.m_fBottomX = 0;
                }
                else
                {
                    item.m_fBottomX = reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    item.m_fBottomY = 0;
                }
                else
                {
                    item.m_fBottomY = reader.GetFloat("preferred_y_coord_surf");
                }
                if (reader.IsDBNull("final_td"))
                {
                    item.m_fFinalTD = 0;
                }
                else
                {
                    item.m_fFinalTD = reader.GetFloat("final_td");
                }
                if (reader.IsDBNull("depth_datum"))
                {
                    item.m_fDatum = 0;
                }
                else
                {
                    item.m_fDatum = reader.GetFloat("depth_datum");
                }
                item.m_nUnitID = 3;
                // As in the other category overload, the category is taken from well_symbol_code,
                // which the filter fixes to the requested value.
                item.m_nCategoryID = reader.GetInt32("well_symbol_code");
                lstWellInfo.Add(item);
            }
            reader.Close();
            // The result is false when no well in the current project carries this category.
            return lstWellInfo.Count > 0;
        }

        /// <summary>
        /// get well info from given project
        /// </summary>
        /// <param name="nWellID">Well ID going to query</param>
        /// <param name="objInfo">result well info</param>
        /// <returns>successful or not</returns>
        public override bool getWellInfo(int nProjectID, int nWellID, ref gw_well_header_info objInfo)
        {
            // No null check is needed for objInfo because it is a struct passed by ref and always
            // refers to caller storage.
            if (!m_bConnected)
            {
                return false;
            }

            // The result stays false unless a row is found, so a missing well ID gives false and
            // leaves objInfo as it was.
            bool bRet = false;
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // The query selects one well by well_id from the given project's table, keeping the
            // category left join so a well with an unmatched symbol code is still returned.
            oraCommand.CommandText = "select well_id,well_uwi,preferred_x_coord_surf,preferred_y_coord_surf,"
                + "final_td,depth_datum,top_depth,bottom_depth,c_name,c_id from WELL_MASTER" + nProjectID.ToString() + " a left join well_category b on a.well_symbol_code = b.c_id where well_id =" 
                + nWellID.ToString() ;
            OracleDataReader reader = oraCommand.ExecuteReader();

            // The loop reads at most one row; the break after the first match ignores any later
            // rows with the same well_id.
            while (reader.Read())
            {
                // Only some fields of the caller's struct are written: m_nID, name, surface X and
                // Y, final depth, datum and category. Any other fields keep whatever values the
                // caller passed in.
                objInfo.m_nID = reader.GetInt32("well_id");
                objInfo.m_strName = reader.GetString("well_uwi");
                // Null coordinates become 0, as in the list methods.
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    objInfo.m_fX = 0;
                }
                else
                {
                    objInfo.m_fX = reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    objInfo.m_fY = 0;
                }
                else
                {
                    objInfo.m_fY = reader.GetFloat("preferred_y_coord_surf");
                }
                if (reader.IsDBNull("final_td"))
                {
                    objInfo.m_fFinalTD = 0;
                }
                else
                {
                    objInfo.m_fFinalTD = reader.GetFloat("final_td");
                }
                // A null datum becomes 0.
                if (reader.IsDBNull("depth_datum"))
                {
                    objInfo.m_fDatum = 0;
                }
                else
                {
                    objInfo.m_fDatum = reader.GetFloat("depth_datum");
                }

                // c_id is null when no well category matches the well symbol code
                if (reader.IsDBNull("c_id"))
                {
                    objInfo.m_nCategoryID = -1;
                }
                else
                {
                    objInfo.m_nCategoryID = reader.GetInt32("c_id");
                }
                // Success is recorded only after all the field reads on the row have completed.
                bRet = true;
                break;
            }

            // The reader is closed after the loop, both when a row was found and when none was.
            reader.Close();
            // The result is true exactly when a row with the requested well ID existed.
            return bRet;
        }

        /// <summary>
        /// get well info from current project
        /// </summary>
        /// <param name="nWellID">Well ID going to query</param>
        /// <param name="objInfo">result well info</param>
        /// <returns>successful or not</returns>
        public override bool getWellInfo(int nWellID, ref gw_well_header_info objInfo)
        {
            // Without a connection the method returns false and leaves objInfo unchanged.
            if (!m_bConnected)
            {
                return false;
            }

            // This starts as false, so a well ID absent from the current project's table is
            // reported as failure.
            bool bRet = false;
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // This is the same single-well query as the project-ID overload, but the table suffix
            // is the stored m_strProjectID.
            oraCommand.CommandText = "select well_id,well_uwi,preferred_x_coord_surf,preferred_y_coord_surf,"
                + "final_td,depth_datum,top_depth,bottom_depth,c_name,c_id from WELL_MASTER" + m_strProjectID + " a left join well_category b on a.well_symbol_code = b.c_id where well_id =" 
                + nWellID.ToString();
            OracleDataReader reader = oraCommand.ExecuteReader();

            // Only the first matching row is copied; the break below stops the loop after it.
            while (reader.Read())
            {
                // The caller's struct is updated in place; fields this method does not assign keep
                // their incoming values.
                objInfo.m_nID = reader.GetInt32("well_id");
                objInfo.m_strName = reader.GetString("well_uwi");
                if (reader.IsDBNull("preferred_x_coord_surf"))
                {
                    objInfo.m_fX = 0;
                }
                else
                {
                    objInfo.m_fX= reader.GetFloat("preferred_x_coord_surf");
                }
                if (reader.IsDBNull("preferred_y_coord_surf"))
                {
                    objInfo.m_fY = 0;
                }
                else
                {
                    objInfo.m_fY= reader.GetFloat("preferred_y_coord_surf");
                }
                if (reader.IsDBNull("final_td"))
                {
                    objInfo.m_fFinalTD = 0;
                }
                else
                {
                    objInfo.m_fFinalTD = reader.GetFloat("final_td");
                }
                if (reader.IsDBNull("depth_datum"))
                {
                    objInfo.m_fDatum = 0;
                }
                else
                {
                    objInfo.m_fDatum = reader.GetFloat("depth_datum");
                }
                // c_id is null when no well category matches the well symbol code
                if (reader.IsDBNull("c_id"))
                {
                    objInfo.m_nCategoryID = -1;
                }
                else
                {
                    objInfo.m_nCategoryID = reader.GetInt32("c_id");
                }

                // Success is marked and the loop is left immediately after the first row.
                bRet = true;
                break;
            }

            reader.Close();
            // False means either no matching row was found or the connection was missing.
            return bRet;
        }

        /// <summary>
        /// get well's log info from given project
        /// </summary>
        /// <param name="nWellID">Well ID</param>
        /// <param name="lstWellLogInfo">result log list</param>
        /// <returns>successful or not</returns>
        public override bool getWellLogInfo(int nProjectID,  int nWellID, ref List<gw_well_log_info> lstWellLogInfo)
        {
            // The log-metadata methods share the same guards: no connection or a null list returns
            // false.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstWellLogInfo == null)
            {
                return false;
            }
            // Old entries are removed so the list describes only the logs of the requested well.
            lstWellLogInfo.Clear();
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // Log curves come from log_curve plus the project ID, e.g. project 5 reads log_curve5,
            // filtered to rows whose well_id equals nWellID.
            oraCommand.CommandText = "select log_curve_id,well_id,log_curve_vid,log_curve_name,top_depth,base_depth,min_value,"
                + "max_value,invalidate_value,depth_mode,depth_units,log_curve_type,total_samples,curve_value_increm,"
                + "log_curve_unit_meas,create_date,notes from log_curve" + nProjectID+ " where well_id=" + nWellID.ToString();
            OracleDataReader reader = oraCommand.ExecuteReader();
            // One metadata struct is produced for each curve row of the well.
            while (reader.Read())
            {
                // As with the well header, this struct must have every field assigned below before
                // it can be added.
                gw_well_log_info item;
                // Missing identifiers become -1 rather than 0, so a sentinel ID is distinguishable
                // from a real 0 key.
                if (reader.IsDBNull("log_curve_id"))
                {
                    item.m_nID = -1;
                }
                else
                {
                    item.m_nID = reader.GetInt32("log_curve_id");
                }
                if (reader.IsDBNull("well_id"))
                {
                    item.m_nWellID = -1;
                }
                else
                    item.m_nWellID = reader.GetInt32("well_id");

                // A null curve VID also becomes -1.
                if (reader.IsDBNull("log_curve_vid"))
                {
                    item.m_nVID = -1;
                }
                else
                    item.m_nVID = reader.GetInt32("log_curve_vid");
                
                item.m_strName = reader.GetString("log_curve_name");

                // Null top and base depths become 0, so a curve with both missing reports a
                // zero-length depth range.
                if (reader.IsDBNull("top_depth"))
                {
                    item.m_fTopDepth = 0;
                }
                else
                {
                    item.m_fTopDepth = reader.GetFloat("top_depth");
                }
                if (reader.IsDBNull("base_depth"))
                {
                    item.m_fBaseDepth = 0;
                }
                else
                {
                    item.m_fBaseDepth = reader.GetFloat("base_depth");
                }

                // Null minimum and maximum values also become 0.
                if (reader.IsDBNull("min_value"))
                {
                    item.m_fMinValue = 0;
                }
                else
                {
                    item.m_fMinValue = reader.GetFloat("min_value");
                }
                if (reader.IsDBNull("max_value"))
                {
                    item.m_fMaxValue = 0;
                }
                else
                {
                    item.m_fMaxValue = reader.GetFloat("max_value");
                }
                // A null invalid-sample marker becomes 0.
                if (reader.IsDBNull("invalidate_value"))
                {
                    item.m_fInvalidValue = 0;
                }
                else
                {
                    item.m_fInvalidValue = reader.GetFloat("invalidate_value");
                }
                // Null depth mode, depth unit, curve type and sample count become 0. The codes are
                // stored as raw integers and are not interpreted here.
                if (reader.IsDBNull("depth_mode"))
                {
                    item.m_nDepthMode = 0;
                }
                else
                {
                    item.m_nDepthMode = reader.GetInt32("depth_mode");
                }
                if (reader.IsDBNull("depth_units"))
                {
                    item.m_nDepthUnit = 0;
                }
                else
                {
                    item.m_nDepthUnit = reader.GetInt32("depth_units");
                }
                if (reader.IsDBNull("log_curve_type"))
                {
                    item.m_nLogType = 0;
                }
                else
                {
                    item.m_nLogType = reader.GetInt32("log_curve_type");
                }
                if (reader.IsDBNull("total_samples"))
                {
                    item.m_nTotalSamples = 0;
                }
                else
                {
                    item.m_nTotalSamples = reader.GetInt32("total_samples");
                }
                // A null depth increment becomes 0.
                if (reader.IsDBNull("curve_value_increm"))
                {
                    item.m_fDepthInc = 0;
                }
                else
                {
                    item.m_fDepthInc = reader.GetFloat("curve_value_increm");
                }
                if (reader.IsDBNull("log_curve_unit_meas"))
                {
                    item.m_nLogUnit = 0;
                }
                else
                {
                    item.m_nLogUnit = reader.GetInt32("log_curve_unit_meas");
                }

                // If reading create_date throws for any reason, for example on a null value, the
                // current local time is stored instead.
                try
                {
                    item.m_refCreateTime = reader.GetDateTime("create_date");
                }
                catch (Exception exp)
                {
                    item.m_refCreateTime = System.DateTime.Now;
                }
                // Null notes become an empty string rather than null, so callers can use the
                // string without a null check.
                if (reader.IsDBNull("notes"))
                {
                    item.m_strNotes = "";
                }
                else
                    item.m_strNotes = reader.GetString("notes");

                // The struct is copied into the list.
                lstWellLogInfo.Add(item);
            }

            reader.Close();
            // The result is true only if the well has at least one curve in the project's
            // log_curve table.
            return lstWellLogInfo.Count > 0;
        }


        /// <summary>
        /// get well's log info from current project
        /// </summary>
        /// <param name="nWellID">Well ID</param>
        /// <param name="lstWellLogInfo">result log list</param>
        /// <returns>successful or not</returns>
        public override bool getWellLogInfo(int nWellID, ref List<gw_well_log_info> lstWellLogInfo)
        {
            // Without a connection the method returns false.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstWellLogInfo == null)
            {
                return false;
            }
            // The list is emptied before filling so that it reflects only this well's curves in
            // the current project.
            lstWellLogInfo.Clear();
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // This is the same curve query as the project-ID overload, with m_strProjectID
            // appended to log_curve for the table name.
            oraCommand.CommandText = "select log_curve_id,well_id,log_curve_vid,log_curve_name,top_depth,base_depth,min_value,"
                + "max_value,invalidate_value,depth_mode,depth_units,log_curve_type,total_samples,curve_value_increm,"
                + "log_curve_unit_meas,create_date,notes from log_curve" + m_strProjectID + " where well_id=" + nWellID.ToString();
            OracleDataReader reader = oraCommand.ExecuteReader();
            // Each curve row maps to one struct with the same null defaults: -1 for IDs and 0 for
            // numbers.
            while (reader.Read())
            {
                gw_well_log_info item;
                // A null log_curve_id becomes -1, the same sentinel used for well_id and
                // log_curve_vid.
                if (reader.IsDBNull("log_curve_id"))
                {
                    item.m_nID = -1;
                }
                else
                {
                    item.m_nID = reader.GetInt32("log_curve_id");
                }
                if (reader.IsDBNull("well_id"))
                {
                    item.m_nWellID = -1;
                }
                else
                    item.m_nWellID = reader.GetInt32("well_id");

                if (reader.IsDBNull("log_curve_vid"))
                {
                    item.m_nVID = -1;
                }
                else
                    item.m_nVID = reader.GetInt32("log_curve_vid");
                
                item.m_strName = reader.GetString("log_curve_name");

                if (reader.IsDBNull("top_depth"))
                {
                    item.m_fTopDepth = 0;
                }
                else
                {
                    item.m_fTopDepth = reader.GetFloat("top_depth");
                }
                if (reader.IsDBNull("base_depth"))
                {
                    item.m_fBaseDepth = 0;
                }
                else
                {
                    item.m_fBaseDepth = reader.GetFloat("base_depth");
                }

                if (reader.IsDBNull("min_value"))
                {
                    item.m_fMinValue = 0;
                }
                else
                {
                    item.m_fMinValue = reader.GetFloat("min_value");
                }
                if (reader.IsDBNull("max_value"))
                {
                    item.m_fMaxValue = 0;
                }
                else
                {
                    item.m_fMaxValue = reader.GetFloat("max_value");
                }
                if (reader.IsDBNull("invalidate_value"))
                {
                    item.m_fInvalidValue = 0;
                }
                else
                {
                    item.m_fInvalidValue = reader.GetFloat("invalidate_value");
                }
                if (reader.IsDBNull("depth_mode"))
                {
                    item.m_nDepthMode = 0;
                }
                else
                {
                    item.m_nDepthMode = reader.GetInt32("depth_mode");
                }
                if (reader.IsDBNull("depth_units"))
                {
                    item.m_nDepthUnit = 0;
                }
                else
                {
                    item.m_nDepthUnit = reader.GetInt32("depth_units");
                }
                if (reader.IsDBNull("log_curve_type"))
                {
                    item.m_nLogType = 0;
                }
                else
                {
                    item.m_nLogType = reader.GetInt32("log_curve_type");
                }
                if (reader.IsDBNull("total_samples"))
                {
                    item.m_nTotalSamples = 0;
                }
                else
                {
                    item.m_nTotalSamples = reader.GetInt32("total_samples");
                }
                if (reader.IsDBNull("curve_value_increm"))
                {
                    item.m_fDepthInc = 0;
                }
                else
                {
                    item.m_fDepthInc = reader.GetFloat("curve_value_increm");
                }
                if (reader.IsDBNull("log_curve_unit_meas"))
                {
                    item.m_nLogUnit = 0;
                }
                else
                {
                    item.m_nLogUnit = reader.GetInt32("log_curve_unit_meas");
                }

                // A failure to read the creation date is replaced by the time of this call, so
                // that field may not reflect the stored row.
                try
                {
                    item.m_refCreateTime = reader.GetDateTime("create_date");
                }
                catch (Exception exp)
                {
                    item.m_refCreateTime = System.DateTime.Now;
                }
                // Null notes are normalised to an empty string.
                if (reader.IsDBNull("notes"))
                {
                    item.m_strNotes = "";
                }
                else
                    item.m_strNotes = reader.GetString("notes");

                lstWellLogInfo.Add(item);
            }

            reader.Close();
            // False is returned when the well has no curves in the current project.
            return lstWellLogInfo.Count > 0;
        }

        /// <summary>
        /// get well's log data from given project 
        /// </summary>
        /// <param name="nLogID">Well Log ID</param>
        /// <param name="lstWellLog">result well log </param>
        /// <returns>successful or not</returns>
        public override bool getWellLogData(int nProjectID, int nLogID, ref List<float> lstWellLog)
        {
            // The sample-data methods check the connection and a non-null list before querying.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstWellLog == null)
            {
                return false;
            }
            // Clearing happens before the query, so any early false return leaves the list empty.
            lstWellLog.Clear();
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // Sample data is looked up in LOG_CURVE_DATA plus the project ID, matching nLogID
            // against the vid column.
            oraCommand.CommandText = "select bytes_used, blob_data from LOG_CURVE_DATA" + nProjectID + " where vid =" + nLogID.ToString();           
            OracleDataReader reader = oraCommand.ExecuteReader();

            // This starts as true, so a vid with no matching row returns true with an empty list.
            bool bRet = true;
            // Only the first matching row is decoded; every path inside the loop ends in a break.
            while (reader.Read())
            {
                int nBytes = 0;
                // A null byte count is treated as failure, and nothing is added to the list.
                if (reader.IsDBNull("bytes_used"))
                {
                    bRet = false;
                    break;
                }
                nBytes = reader.GetInt32("bytes_used");
                // A count below 4 cannot hold even one 4-byte float, so it is reported as failure.
                if (nBytes < 4)
                {
                    bRet = false;
                    break;
                }
                // The blob column is taken as a byte array holding packed single-precision
                // samples.
                byte[] byArrTemp = (byte[])reader["blob_data"];
                
                // The loop steps 4 bytes at a time up to bytes_used, e.g. 12 bytes gives offsets
                // 0, 4 and 8, which is three samples.
                for (int i = 0; i < nBytes; i += 4)
                {
                    // BitConverter.ToSingle reads each 4-byte group in the machine's byte order.
                    lstWellLog.Add(BitConverter.ToSingle(byArrTemp, i));
                }
                bRet = true;
                // Success is set and the loop ends after the single row.
                break;
            }
            reader.Close();

            // The result is true both after decoding and when no row existed, and false for a null
            // or too-small byte count.
            return bRet;
        }

        /// <summary>
        /// get well's log data from current project 
        /// </summary>
        /// <param name="nLogID">Well Log ID</param>
        /// <param name="lstWellLog">result well log </param>
        /// <returns>successful or not</returns>
        public override bool getWellLogData(int nLogID, ref List<float> lstWellLog)
        {
            // Without a connection the list is left untouched.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstWellLog == null)
            {
                return false;
            }
            // The list is emptied up front, so failed reads below leave it empty.
            lstWellLog.Clear();
            OracleCommand oraCommand = m_refConn.CreateCommand();
            // This is the same blob lookup as the project-ID overload, using m_strProjectID as the
            // LOG_CURVE_DATA suffix.
            oraCommand.CommandText = "select bytes_used, blob_data from LOG_CURVE_DATA" + m_strProjectID + " where vid =" + nLogID.ToString();
            OracleDataReader reader = oraCommand.ExecuteReader();

            // bRet starts true and is never set true again below, so both a successful decode and
            // an absent row return true.
            bool bRet = true;
            while (reader.Read())
            {
                int nBytes = 0;
                // A null byte count stops processing and returns false.
                if (reader.IsDBNull("bytes_used"))
                {
                    bRet = false;
                    break;
                }
                nBytes = reader.GetInt32("bytes_used");
                // Fewer than 4 used bytes means no complete sample, so the call fails.
                if (nBytes < 4)
                {
                    bRet = false;
                    break;
                }
                // The blob is read as a byte array, and its first bytes_used bytes are decoded
                // below.
                byte[] byArrTemp = (byte[])reader["blob_data"];
                // Each step turns 4 bytes into one float, e.g. bytes_used 8 yields two samples.
                for (int i = 0; i < nBytes; i += 4)
                {
                    lstWellLog.Add(BitConverter.ToSingle(byArrTemp, i));
                }
                // Only the first row for the vid is used.
                break;
            }
            reader.Close();

            // The caller gets true with the decoded samples, or with an empty list when no row
            // matched.
            return bRet;
        }
    }
}
