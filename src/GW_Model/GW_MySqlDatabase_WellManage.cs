/*
 * Reads, renames and deletes well records in a MySQL project database, as one part of the
 * GW_MySqlDatabase class. Each table name is built by appending a project identifier to a base
 * name: either the current m_strProjectID or a project number passed by the caller, so project 3
 * reads WELL_MASTER3. The read methods copy each row into a gw_well_header_info value, turn NULL
 * columns into 0 (or -1 for the category), and report success as "at least one row was found".
 * deleteWell removes a whole well by calling one delete method per related table in a fixed order.
 * Most methods check m_bConnected first, share the connection m_refConn, and catch exceptions so
 * that callers only see a boolean.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using GW_Util;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        #region well information

        //get/////////////////
        /// <summary>
        /// 获取当前项目下所有的单井信息
        /// </summary>
        /// <param name="lstWellInfo">output: 井信息列表</param>
        /// <returns></returns>
        public override bool getWells(ref List<gw_well_header_info> lstWellInfo)
        {
            // A closed connection returns false before the list is touched, so the caller's list
            // keeps its old contents.
            if (!m_bConnected) return false;

            if (null == lstWellInfo)
                return false;

            // Cleared so the list holds only this call's rows; earlier contents are gone even if
            // the query then fails.
            lstWellInfo.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The left join keeps wells whose symbol_code matches no well_category row; for
                // those wells c_id comes back NULL and is mapped to -1 below.
                String strSql = "select * from WELL_MASTER" + m_strProjectID + " a left join well_category b on a.symbol_code = b.c_id";
                cmd.CommandText = strSql;
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // gw_well_header_info is declared without new and then passed to Add, so it is
                    // a struct and C# requires every field to be assigned first; a new field in
                    // the struct must also be set in this loop.
                    gw_well_header_info well_info;
                    well_info.m_nID = reader.GetInt32("id");
                    well_info.m_strName = reader.GetString("name");
                    // A NULL coordinate becomes 0, so a well with no recorded position cannot be
                    // told apart from one at the origin.
                    if (reader.IsDBNull(reader.GetOrdinal("surf_x_coord")))
                        well_info.m_fX = 0;
                    else
                        well_info.m_fX = reader.GetFloat("surf_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_y_coord")))
                        well_info.m_fY = 0;
                    else
                        well_info.m_fY = reader.GetFloat("surf_y_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_x_coord")))
                        well_info.m_fBottomX = 0;
                    else
                        well_info.m_fBottomX = reader.GetFloat("bottom_x_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_y_coord")))
                        well_info.m_fBottomY = 0;
                    else
                        well_info.m_fBottomY = reader.GetFloat("bottom_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("final_depth")))
                        well_info.m_fFinalTD = 0;
                    else
                        well_info.m_fFinalTD = reader.GetFloat("final_depth");
                    // The datum and unit are read the same way as the coordinates: NULL gives 0
                    // instead of a stored value.
                    if (reader.IsDBNull(reader.GetOrdinal("depth_datum")))
                        well_info.m_fDatum = 0;
                    else
                        well_info.m_fDatum = reader.GetFloat("depth_datum");
                    if (reader.IsDBNull(reader.GetOrdinal("unit")))
                        well_info.m_nUnitID = 0;
                    else
                        well_info.m_nUnitID = reader.GetInt32("unit");
                    // c_id comes from well_category, not from the well row, so -1 means "no
                    // matching category row", even when the well's symbol_code itself is set.
                    if (reader.IsDBNull(reader.GetOrdinal("c_id")))
                        well_info.m_nCategoryID = -1;
                    else
                        well_info.m_nCategoryID = reader.GetInt32("c_id");
                    lstWellInfo.Add(well_info);
                }

                reader.Close();
            }
            catch (Exception)
            {
            }


            // Success means at least one row was read: an empty table and a failed query both
            // return false. An exception partway through the rows is caught, and the rows read
            // before it stay in the list and count toward the result.
            return lstWellInfo.Count > 0;
        }

        /// <summary>
        /// 获取指定工程下所有的单井信息
        /// </summary>
        /// <param name="nPrjID">Input:工程ID</param>
        /// <param name="lstWellInfo">output: 井信息列表</param>
        /// <returns></returns>
        public override bool getWells(int nPrjID, ref List<gw_well_header_info> lstWellInfo)
        {
            if (!m_bConnected) return false;

            if (null == lstWellInfo)
                return false;

            lstWellInfo.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Same as the method above, but the table comes from nPrjID instead of the current
                // project; nPrjID = 7 reads WELL_MASTER7 joined with well_category.
                String strSql = "select * from WELL_MASTER" + nPrjID + " a left join well_category b on a.symbol_code = b.c_id";
                cmd.CommandText = strSql;
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    gw_well_header_info well_info;
                    well_info.m_nID = reader.GetInt32("id");
                    well_info.m_strName = reader.GetString("name");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_x_coord")))
                        well_info.m_fX = 0;
                    else
                        well_info.m_fX = reader.GetFloat("surf_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_y_coord")))
                        well_info.m_fY = 0;
                    else
                        well_info.m_fY = reader.GetFloat("surf_y_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_x_coord")))
                        well_info.m_fBottomX = 0;
                    else
                        well_info.m_fBottomX = reader.GetFloat("bottom_x_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_y_coord")))
                        well_info.m_fBottomY = 0;
                    else
                        well_info.m_fBottomY = reader.GetFloat("bottom_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("final_depth")))
                        well_info.m_fFinalTD = 0;
                    else
                        well_info.m_fFinalTD = reader.GetFloat("final_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_datum")))
                        well_info.m_fDatum = 0;
                    else
                        well_info.m_fDatum = reader.GetFloat("depth_datum");
                    if (reader.IsDBNull(reader.GetOrdinal("unit")))
                        well_info.m_nUnitID = 0;
                    else
                        well_info.m_nUnitID = reader.GetInt32("unit");
                    if (reader.IsDBNull(reader.GetOrdinal("c_id")))
                        well_info.m_nCategoryID = -1;
                    else
                        well_info.m_nCategoryID = reader.GetInt32("c_id");
                    lstWellInfo.Add(well_info);
                }
                reader.Close();
            }
            catch (Exception)
            {
            }


            // As above, rows read before an exception stay in the list and still make the result
            // true.
            return lstWellInfo.Count > 0;
        }

        //is
        public override bool isExistedWell(string strName)
        {
            if (!m_bConnected) return false;

            bool bExisted = false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Counts wells whose name matches exactly in the current project's table; the name
                // is sent as a parameter, not pasted into the SQL.
                string strSql = "select count(*) as RecNum from well_master" + m_strProjectID + " where name=@name";
                cmd.CommandText = strSql;
                // A null name is sent as an empty string, so the query still runs and finds only
                // wells with an empty name.
                cmd.Parameters.AddWithValue("@name", strName ?? string.Empty);
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // RecNum is read as a string and then converted, so the conversion does not
                    // depend on the integer type the driver returns for count(*).
                    int nRecNum = System.Convert.ToInt32(reader.GetString("RecNum"));
                    bExisted = nRecNum > 0;
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
            // False covers three cases: not connected, query error, or a count of zero.
            return bExisted;
        }

        //rename
        public override bool renameWell(int nWellID, string strNewName)
        {
            try
            {
                // Only the new name is a parameter; the project identifier and the numeric well ID
                // are formatted straight into the SQL text.
                string strSql = string.Format("update well_master{0} set NAME=@name where ID={1}", m_strProjectID, nWellID);

                // Unlike the other methods here, this one does not check m_bConnected; a closed
                // connection shows up as an exception and a false result.
                MySqlCommand cmd = new MySqlCommand(strSql, m_refConn);
                cmd.Parameters.AddWithValue("@name", strNewName ?? string.Empty);
                // The affected-row count is not checked, so an ID that matches no well still
                // returns true.
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception e)
            {
                String strInfo = e.Message;
                return false;
            }

        }

        //delete
        public override bool deleteWell(int nWellID)
        {
            // Removes the header row first and then the rows in each dependent table for the same
            // well ID. The individual results are ignored, and the method returns true whatever
            // each step did.
            deleteWellHeader(nWellID);
            deleteWellDeviation(nWellID);
            // deleteWellLog looks up the well's curves through the GW_DatabaseAdapter singleton
            // and deletes each one separately.
            deleteWellLog(nWellID);
            deleteWellTops(nWellID);
            deleteTimeDepth(nWellID);
            deleteConclusion(nWellID);
            deleteWellLogImage(nWellID);
            deleteWellCoreWafer(nWellID);
            deleteWellGroupRelation(nWellID);
            return true;
        }

        public override bool deleteWellHeader(int nWellID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Deletes only the well_master row; logs, tops and other dependent rows stay
                // unless their own delete methods are called, as deleteWell does.
                String strSql = string.Format("delete from well_master{0} where ID={1} ", m_strProjectID, nWellID);
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool deleteWellDeviation(int nWellID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Deviation rows are keyed by well_id, so every survey point of the well is
                // removed in one statement.
                String strSql = string.Format("delete from well_pos_data{0} where well_id={1} ", m_strProjectID, nWellID);
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool deleteWellLog(int nWellID)
        {
            // Lists the well's log curves so that each curve's info row and data rows can be
            // deleted by curve ID.
            List<gw_well_log_info> lstWellLog = new List<gw_well_log_info>();
            bool bRet = GW_DatabaseAdapter.instance().getWellLogInfo(nWellID, ref lstWellLog);

            // If the lookup fails, the loop runs over whatever the list holds, which may be
            // nothing.
            for (int i = 0; i < lstWellLog.Count; ++i)
                deleteWellLog(nWellID, lstWellLog[i].m_nID);
            // The result is the lookup's result; the results of the per-curve deletes are not
            // included.
            return bRet;
        }

        public override bool deleteWellLog(int nWellID, int nLogID)
        {
            // && short-circuits, so the curve's data rows are deleted only when deleting its
            // log_curve row did not throw.
            return deleteWellLogInfo(nWellID, nLogID) && deleteWellLogData(nLogID);
        }

        private bool deleteWellLogInfo(int nWellID, int nLogID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Both well ID and curve ID must match, so a curve ID that belongs to another well
                // deletes nothing here.
                String strSql = string.Format("delete from log_curve{0} where WELL_ID={1} and LOG_CURVE_ID={2}", m_strProjectID, nWellID, nLogID);
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool deleteWellLogData(int nLogID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Data rows are matched only by VID equal to the curve ID, with no well filter;
                // the well check happens in deleteWellLogInfo, which runs first.
                String strSql = string.Format("delete from log_curve_data{0} where VID={1}", m_strProjectID, nLogID);
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool deleteWellTops(int nWellID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Deletes every pick of the well, across all pick surfaces.
                String strSql = string.Format("delete from pick{0} where WELL_ID={1} ", m_strProjectID, nWellID);
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool deleteWellTop(int nWellID, int nTopID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Deletes the well's picks on one surface, identified by PICK_SURF_ID.
                String strSql = string.Format("delete from pick{0} where WELL_ID={1} and PICK_SURF_ID={2}", m_strProjectID, nWellID, nTopID);
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool isExistWellTop(string strName)
        {
            if (!m_bConnected) return false;
            bool bExisted = false;

            gw_pick_surf surf_info;
            surf_info = new gw_pick_surf();

            // Resolves the surface name to its record first; an unknown name returns false without
            // querying the pick table.
            bExisted = getPickSurf(strName, ref surf_info);
            if (!bExisted)
                return false;


            // Reset because bExisted now holds the lookup result; from here it means "at least one
            // pick uses this surface".
            bExisted = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Counts picks on the surface in all wells of the project, not in one well.
                string strSql = string.Format("select count(*) as RecNum from pick{0} where PICK_SURF_ID='{1}'", m_strProjectID, surf_info.m_nID);
                cmd.CommandText = strSql;
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int nRecNum = System.Convert.ToInt32(reader.GetString("RecNum"));
                    bExisted = nRecNum > 0;
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
            // False means no picks on the surface, or a query error.
            return bExisted;
        }

        public override bool deleteTimeDepth(int nWellID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The project identifier and well ID are concatenated into the SQL text; all
                // time-depth curves of the well are removed.
                String strSql = "delete from TIME_DEPTH_CURVE" + m_strProjectID + " where well_id=" + nWellID.ToString();
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
            }
            // An exception falls through to this line, so the method returns true whether or not
            // the delete ran; only a closed connection gives false.
            return true;
        }

        public override bool deleteTimeDepth(int nWellID, int nTimeDepthID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Narrows the delete to one curve by time_depth_id within the well.
                String strSql = "delete from TIME_DEPTH_CURVE" + m_strProjectID + " where well_id=" + nWellID.ToString() +
                    " and time_depth_id=" + nTimeDepthID.ToString();
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
            }
            // As above, a failed delete still returns true.
            return true;
        }

        public override bool deleteConclusion(int nWellID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Deletes all interpretation conclusions of the well from the
                // well_interpet_conclusion table; here an exception gives false.
                String strSql = "delete from well_interpet_conclusion" + m_strProjectID + " where WELLID=" + nWellID.ToString();
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the single-argument version, an exception in this variant falls through and
        /// returns true.
        /// </summary>
        public override bool deleteConclusion(int nWellID, int nConclusionID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                String strSql = "delete from well_interpet_conclusion" + m_strProjectID + " where WELLID=" + nWellID.ToString() + " and ID=" + nConclusionID.ToString();
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
            }
            return true;
        }

        public override bool deleteWellLogImage(int nWellID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Removes every image log of the well; an exception still returns true.
                String strSql = "delete from imagelog" + m_strProjectID + " where WELLID=" + nWellID.ToString();
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception) { }
            return true;
        }

        public override bool deleteWellLogImage(int nWellID, int nImageID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Matches the image by both WELLID and IMAGEID; an exception still returns true.
                String strSql = "delete from imagelog" + m_strProjectID + " where WELLID=" + nWellID.ToString() + " and IMAGEID=" + nImageID.ToString();
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception) { }
            return true;
        }

        public override bool deleteWellCoreWafer(int nWellID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Removes every core wafer record of the well; an exception still returns true.
                String strSql = "delete from corewafer" + m_strProjectID + " where WELLID=" + nWellID.ToString();
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception) { }
            return true;
        }

        public override bool deleteWellCoreWafer(int nWellID, int nCoreWaferID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Matches one core wafer by both WELLID and COREWAFERID; an exception still
                // returns true.
                String strSql = "delete from corewafer" + m_strProjectID + " where WELLID=" + nWellID.ToString() + " and COREWAFERID=" + nCoreWaferID.ToString();
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception) { }
            return true;
        }


        public override bool deleteWellGroupRelation(int nWellID)
        {
            if (!m_bConnected) return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Removes only the well's membership rows in wellgroup_well_relation; the groups
                // themselves and other wells' memberships stay.
                String strSql = string.Format("delete from wellgroup_well_relation{0} where well_id={1} ", m_strProjectID, nWellID);
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool getWellInfoInCategory(int nProjectID, int nWellCategoryID, ref List<gw_well_header_info> lstWellInfo)
        {
            if (!m_bConnected) return false;

            if (null == lstWellInfo)
                return false;

            lstWellInfo.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The where clause keeps wells whose symbol_code equals the requested category;
                // for project 2 and category 4 it reads WELL_MASTER2 rows with symbol_code = 4.
                String strSql = "select * from WELL_MASTER" + nProjectID + " a left join well_category b on a.symbol_code = b.c_id where symbol_code =" + nWellCategoryID.ToString();
                cmd.CommandText = strSql;
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    gw_well_header_info well_info;
                    well_info.m_nID = reader.GetInt32("id");
                    well_info.m_strName = reader.GetString("name");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_x_coord")))
                        well_info.m_fX = 0;
                    else
                        well_info.m_fX = reader.GetFloat("surf_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_y_coord")))
                        well_info.m_fY = 0;
                    else
                        well_info.m_fY = reader.GetFloat("surf_y_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_x_coord")))
                        well_info.m_fBottomX = 0;
                    else
                        well_info.m_fBottomX = reader.GetFloat("bottom_x_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_y_coord")))
                        well_info.m_fBottomY = 0;
                    else
                        well_info.m_fBottomY = reader.GetFloat("bottom_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("final_depth")))
                        well_info.m_fFinalTD = 0;
                    else
                        well_info.m_fFinalTD = reader.GetFloat("final_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_datum")))
                        well_info.m_fDatum = 0;
                    else
                        well_info.m_fDatum = reader.GetFloat("depth_datum");
                    if (reader.IsDBNull(reader.GetOrdinal("unit")))
                        well_info.m_nUnitID = 0;
                    else
                        well_info.m_nUnitID = reader.GetInt32("unit");
                    // With the filter above, c_id equals the requested category whenever a
                    // matching well_category row exists, and is -1 when the category has no row in
                    // well_category.
                    if (reader.IsDBNull(reader.GetOrdinal("c_id")))
                        well_info.m_nCategoryID = -1;
                    else
                        well_info.m_nCategoryID = reader.GetInt32("c_id");
                    lstWellInfo.Add(well_info);
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
            // Here errors are caught and ignored, so rows read before an exception still give a
            // true result.
            return lstWellInfo.Count > 0;
        }

        public override bool getWellInfoInCategory(int nWellCategoryID, ref List<gw_well_header_info> lstWellInfo)
        {
            if (!m_bConnected) return false;

            if (null == lstWellInfo)
                return false;

            lstWellInfo.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Same query as the overload above, but on the current project's table.
                String strSql = "select * from WELL_MASTER" + m_strProjectID + " a left join well_category b on a.symbol_code = b.c_id where symbol_code =" + nWellCategoryID.ToString();
                cmd.CommandText = strSql;
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    gw_well_header_info well_info;
                    well_info.m_nID = reader.GetInt32("id");
                    well_info.m_strName = reader.GetString("name");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_x_coord")))
                        well_info.m_fX = 0;
                    else
                        well_info.m_fX = reader.GetFloat("surf_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_y_coord")))
                        well_info.m_fY = 0;
                    else
                        well_info.m_fY = reader.GetFloat("surf_y_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_x_coord")))
                        well_info.m_fBottomX = 0;
                    else
                        well_info.m_fBottomX = reader.GetFloat("bottom_x_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_y_coord")))
                        well_info.m_fBottomY = 0;
                    else
                        well_info.m_fBottomY = reader.GetFloat("bottom_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("final_depth")))
                        well_info.m_fFinalTD = 0;
                    else
                        well_info.m_fFinalTD = reader.GetFloat("final_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_datum")))
                        well_info.m_fDatum = 0;
                    else
                        well_info.m_fDatum = reader.GetFloat("depth_datum");
                    if (reader.IsDBNull(reader.GetOrdinal("unit")))
                        well_info.m_nUnitID = 0;
                    else
                        well_info.m_nUnitID = reader.GetInt32("unit");
                    // Unlike the overload above, the category is read from the well's own
                    // symbol_code, so every returned well carries the requested ID even if
                    // well_category has no row for it.
                    if (reader.IsDBNull(reader.GetOrdinal("symbol_code")))
                        well_info.m_nCategoryID = -1;
                    else
                        well_info.m_nCategoryID = reader.GetInt32("symbol_code");
                    lstWellInfo.Add(well_info);
                }
                reader.Close();
            }
            catch (Exception)
            {
                // An exception returns false even if some rows were already added, and those rows
                // stay in the list.
                return false;
            }
            return lstWellInfo.Count > 0;
        }

        public override bool getWellInfoInGroup(int nProjectID, int nWellGroupID, ref List<gw_well_header_info> lstWellInfo)
        {
            if (!m_bConnected) return false;

            if (null == lstWellInfo)
                return false;

            lstWellInfo.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The where clause on wellGroup_id discards wells that have no relation row, so
                // only members of the group remain; for project 2 and group 5 it joins
                // WELL_MASTER2 with wellgroup_well_relation2 where wellGroup_id = 5. The same
                // project number names both tables.
                String strSql = string.Format("select * from WELL_MASTER{0} a left join wellgroup_well_relation{1} b on a.id = b.well_id where wellGroup_id={2}", nProjectID, nProjectID, nWellGroupID);
                cmd.CommandText = strSql;
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    gw_well_header_info well_info;
                    well_info.m_nID = reader.GetInt32("id");
                    well_info.m_strName = reader.GetString("name");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_x_coord")))
                        well_info.m_fX = 0;
                    else
                        well_info.m_fX = reader.GetFloat("surf_x_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("surf_y_coord")))
                        well_info.m_fY = 0;
                    else
                        well_info.m_fY = reader.GetFloat("surf_y_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_x_coord")))
                        well_info.m_fBottomX = 0;
                    else
                        well_info.m_fBottomX = reader.GetFloat("bottom_x_coord");

                    if (reader.IsDBNull(reader.GetOrdinal("bottom_y_coord")))
                        well_info.m_fBottomY = 0;
                    else
                        well_info.m_fBottomY = reader.GetFloat("bottom_y_coord");
                    if (reader.IsDBNull(reader.GetOrdinal("final_depth")))
                        well_info.m_fFinalTD = 0;
                    else
                        well_info.m_fFinalTD = reader.GetFloat("final_depth");
                    if (reader.IsDBNull(reader.GetOrdinal("depth_datum")))
                        well_info.m_fDatum = 0;
                    else
                        well_info.m_fDatum = reader.GetFloat("depth_datum");
                    if (reader.IsDBNull(reader.GetOrdinal("unit")))
                        well_info.m_nUnitID = 0;
                    else
                        well_info.m_nUnitID = reader.GetInt32("unit");
                    // No category table is joined here, so the category always comes from the
                    // well's own symbol_code, and -1 means symbol_code is NULL.
                    if (reader.IsDBNull(reader.GetOrdinal("symbol_code")))
                        well_info.m_nCategoryID = -1;
                    else
                        well_info.m_nCategoryID = reader.GetInt32("symbol_code");
                    // A well listed twice for the same group in the relation table is added twice.
                    lstWellInfo.Add(well_info);
                }
                reader.Close();
            }
            catch (Exception)
            {
                // As in the category overload, an error returns false and leaves any rows already
                // read in the list.
                return false;
            }
            return lstWellInfo.Count > 0;
        }

        #endregion

    }
}
