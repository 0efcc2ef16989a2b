/*
 * Reads core-wafer records, well deviation paths and time-depth curve headers for a single well
 * from MySQL tables, and renames core wafers. Each table name is built by appending the project ID
 * to a fixed prefix, so every query stays inside one project's tables. The list-filling methods
 * first check the connection flag and a non-null target, and clear the target before reading. They
 * report success as "at least one item was produced", so a well with no rows gets the same false
 * as a failed query. The single-record readers stop after the first matching row. Exceptions are
 * caught inside each method and show up only through the returned flag and whatever the targets
 * already hold.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using GW_Util;

using MySql.Data.MySqlClient;
using System;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// Fills lstGroup with each distinct group name found among the well's core wafers. The
        /// target is cleared before the query, so on false it is empty unless an exception came
        /// after some names were added. Returns true only when at least one name was read.
        /// </summary>
        public override bool getWellCoreWaferGroupInfo(int nWellID, ref List<string> lstGroup)
        {
            if (m_bConnected == false)
                return false;

            if (lstGroup == null)
                return false;

            // Clearing before the query makes the list hold only this well's names and never names
            // from an earlier call.
            lstGroup.Clear();

            MySqlDataReader objReader = null;
            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();
                
                // The table suffix comes from m_strProjectID. For example, a project ID of "7" and
                // well 12 select from corewafer7 where wellid=12.
                string strSql = string.Format("select distinct groupname from corewafer{0} where wellid={1}", m_strProjectID, nWellID);

                objCommand.CommandText = strSql;

                objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    string strGroupName = objReader.GetString("groupname");
                    lstGroup.Add(strGroupName);
                }
                objReader.Close();
            }
            catch (Exception e)
            {
            }
            finally
            {
                // This closes the reader when an exception skipped the Close call inside the try
                // block, so the connection is free for the next command.
                if (objReader != null)
                    objReader.Close();
            }

            // A well that exists but has no core wafers returns false, the same result as a
            // missing connection.
            return (lstGroup.Count > 0);
        }

        /// <summary>
        /// Builds one gw_well_core_wafer per row of the well's core-wafer table and ignores group.
        /// A row is added only when WELLID, DEPTH and DATAPATH are all non-null. A null GROUPNAME
        /// becomes "", and a null or unreadable CREATETIME becomes the current local time. Returns
        /// true when the list ends up non-empty.
        /// </summary>
        public override bool getWellCoreWafer(int nWellID,
                        ref List<gw_well_core_wafer> lstWellCoreWafer)
        {
            if (m_bConnected == false)
                return false;

            if (lstWellCoreWafer == null)
                return false;

            lstWellCoreWafer.Clear();

            MySqlDataReader objReader = null;
            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();

                string strSql = string.Format("select * from corewafer{0} where WELLID ={1}", m_strProjectID, nWellID);

                objCommand.CommandText = strSql;

                objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    // A local struct variable is reused for each row. It is added to the list only
                    // inside the innermost branch, after every field it carries has been assigned.
                    GW_Util.gw_well_core_wafer wcwInfo;

                    wcwInfo.m_nID = objReader.GetInt32("COREWAFERID");

                    // This null check and the DEPTH and DATAPATH checks below nest, so a row that
                    // fails any one of them is skipped entirely and no partial record is added.
                    if (!objReader.IsDBNull(objReader.GetOrdinal("WELLID")))
                    {
                        wcwInfo.m_nWellID = objReader.GetInt32("WELLID");
                        if (objReader.IsDBNull(objReader.GetOrdinal("GROUPNAME")))
                        {
                            wcwInfo.m_strGroupName = "";
                        }
                        else
                        {
                            wcwInfo.m_strGroupName = objReader.GetString("GROUPNAME");
                        }

                        wcwInfo.m_strName = objReader.GetString("NAME");
                        if (!objReader.IsDBNull(objReader.GetOrdinal("DEPTH")))
                        {
                            wcwInfo.m_fDepth = objReader.GetFloat("DEPTH");

                            // A null or unreadable creation time is replaced by DateTime.Now. Two
                            // reads of the same row can therefore return different times, and the
                            // value says nothing about when the wafer was stored.
                            if (objReader.IsDBNull(objReader.GetOrdinal("CREATETIME")))
                            {
                                wcwInfo.m_objCreateTime = DateTime.Now;
                            }
                            else
                            {
                                // The inner try keeps a bad CREATETIME value from reaching the
                                // outer catch, which would end the whole read loop and drop every
                                // later row.
                                try
                                {
                                    wcwInfo.m_objCreateTime = objReader.GetDateTime("CREATETIME");
                                }
                                catch (Exception e)
                                {
                                    wcwInfo.m_objCreateTime = DateTime.Now;
                                }
                            }

                            if (!objReader.IsDBNull(objReader.GetOrdinal("DATAPATH")))
                            {
                                wcwInfo.m_strDataPath = objReader.GetString("DATAPATH");

                                // DEPTHUNIT is read without a null check. It is copied as the
                                // integer code stored in the table.
                                wcwInfo.m_nDepthUnit = objReader.GetInt32("DEPTHUNIT");
                                // add to list
                                lstWellCoreWafer.Add(wcwInfo);
                            }
                        }
                    }
                }
                objReader.Close();
            }
            catch (Exception e)
            {
            }
            finally
            {
                if (objReader != null)
                    objReader.Close();
            }

            // The result is based on the list count, so rows skipped by the null filters can make
            // this false even when the table holds rows for the well.
            return (lstWellCoreWafer.Count > 0);
        }

        /// <summary>
        /// Works like the well-only overload but also filters on GROUPNAME through a bound
        /// parameter. The same null filters and defaults apply to the returned rows.
        /// </summary>
        public override bool getWellCoreWafer(int nWellID, string strGroup,
                        ref List<gw_well_core_wafer> lstWellCoreWafer)
        {
            if (m_bConnected == false)
                return false;

            if (lstWellCoreWafer == null)
                return false;

            lstWellCoreWafer.Clear();

            MySqlDataReader objReader = null;
            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();

                string strSql = string.Format("select * from corewafer{0} where WELLID ={1} and GROUPNAME=@groupName", m_strProjectID, nWellID);

                objCommand.CommandText = strSql;
                // A null group is sent as "", so it matches rows whose group name is the empty
                // string. Under standard SQL equality it does not match rows whose GROUPNAME is
                // NULL.
                objCommand.Parameters.AddWithValue("@groupName", strGroup ?? "");

                objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    GW_Util.gw_well_core_wafer wcwInfo;

                    wcwInfo.m_nID = objReader.GetInt32("COREWAFERID");

                    if (!objReader.IsDBNull(objReader.GetOrdinal("WELLID")))
                    {
                        wcwInfo.m_nWellID = objReader.GetInt32("WELLID");
                        if (objReader.IsDBNull(objReader.GetOrdinal("GROUPNAME")))
                        {
                            wcwInfo.m_strGroupName = "";
                        }
                        else
                        {
                            wcwInfo.m_strGroupName = objReader.GetString("GROUPNAME");
                        }

                        wcwInfo.m_strName = objReader.GetString("NAME");
                        if (!objReader.IsDBNull(objReader.GetOrdinal("DEPTH")))
                        {
                            wcwInfo.m_fDepth = objReader.GetFloat("DEPTH");

                            // CREATETIME falls back to DateTime.Now here exactly as in the
                            // well-only overload.
                            if (objReader.IsDBNull(objReader.GetOrdinal("CREATETIME")))
                            {
                                wcwInfo.m_objCreateTime = DateTime.Now;
                            }
                            else
                            {
                                try
                                {
                                    wcwInfo.m_objCreateTime = objReader.GetDateTime("CREATETIME");
                                }
                                catch (Exception e)
                                {
                                    wcwInfo.m_objCreateTime = DateTime.Now;
                                }
                            }

                            // Only rows with a data path reach the list, the same rule the
                            // well-only overload applies.
                            if (!objReader.IsDBNull(objReader.GetOrdinal("DATAPATH")))
                            {

                                wcwInfo.m_strDataPath = objReader.GetString("DATAPATH");

                                wcwInfo.m_nDepthUnit = objReader.GetInt32("DEPTHUNIT");
                                // add to list
                                lstWellCoreWafer.Add(wcwInfo);
                            }
                        }
                    }
                }
                objReader.Close();
            }
            catch (Exception e)
            {
            }
            finally
            {
                if (objReader != null)
                    objReader.Close();
            }

            // True means at least one wafer in the group passed the null filters.
            return (lstWellCoreWafer.Count > 0);
        }

        /// <summary>
        /// Sets NAME on the core wafer with the given ID. Unlike the readers, this method does not
        /// check m_bConnected first. It returns true whenever the update statement executes, so an
        /// ID that matches no row still returns true. False comes only from an exception.
        /// </summary>
        public override bool renameWellCoreWafer(int nCoreWaferID, string strNewName)
        {
            try
            {
                
                string strSql = string.Format("update corewafer{0} set NAME=@newName where COREWAFERID={1}", m_strProjectID, nCoreWaferID);
                MySqlCommand cmd = new MySqlCommand(strSql, m_refConn);
                // A null new name is stored as "" rather than passed to the parameter as null.
                cmd.Parameters.AddWithValue("@newName", strNewName ?? "");
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception e)
            {
                // The exception message is captured here, but the caller receives only the false
                // return.
                string strMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Reports whether the well already has a core wafer with this group and name. The query
        /// counts matching rows and returns true when the count is above zero. A missing connection
        /// or any exception returns false, the same as "not found".
        /// </summary>
        public override bool isExistedWellCoreWafer(int nWellID, string strGroupName, string strName)
        {
            if (m_bConnected == false)
                return false;

            bool bRet = false;

            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();

                // The well ID is concatenated into the SQL, while the group and name go in as
                // parameters. A null for either parameter is sent as "".
                string strSql = "select count(*) as RecNum from corewafer" + m_strProjectID + 
                            " where WELLID = " + nWellID.ToString() + " and GROUPNAME=@groupName" +
                            " and NAME=@name";

                objCommand.CommandText = strSql;
                objCommand.Parameters.AddWithValue("@groupName", strGroupName ?? "");
                objCommand.Parameters.AddWithValue("@name", strName ?? "");

                MySqlDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    // The count is read as a string and converted with Convert.ToInt32. For
                    // example, "3" gives 3, so bRet becomes true.
                    int nRecNum = System.Convert.ToInt32(objReader.GetString("RecNum"));
                    bRet = (nRecNum > 0) ? true : false;
                }
                objReader.Close();
            }
            catch (Exception e)
            {
            }

            return bRet;
        }

        /// <summary>
        /// Loads the summary row of the well's deviation table into objInfo. Only the first
        /// returned row is used. Null depth_from, depth_to and point_num become 0, and null invalid
        /// and unit become -1. Returns true only if a row was read.
        /// </summary>
        public override bool getWellDeviationInfo(int nWellID, ref gw_well_deviation_info objInfo)
        {
            if (m_bConnected == false)
                return false;

            bool bRet = false;

            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();

                string strSql = "select * from well_pos_data" + m_strProjectID + " where well_id =" + nWellID.ToString();

                objCommand.CommandText = strSql;

                MySqlDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    // well_id is read without a null check, unlike the columns that follow.
                    objInfo.m_nWellID = objReader.GetInt32("well_id");

                    if (objReader.IsDBNull(objReader.GetOrdinal("depth_from")))
                        objInfo.m_fDepthFrom = 0;
                    else
                        objInfo.m_fDepthFrom = objReader.GetDouble("depth_from");

                    if (objReader.IsDBNull(objReader.GetOrdinal("depth_to")))
                        objInfo.m_fDepthTo = 0;
                    else
                        objInfo.m_fDepthTo = objReader.GetDouble("depth_to");

                    if (objReader.IsDBNull(objReader.GetOrdinal("point_num")))
                        objInfo.m_nPointNum = 0;
                    else
                        objInfo.m_nPointNum = objReader.GetInt32("point_num");

                    // A null invalid value becomes -1 and a null unit becomes -1, so callers can
                    // tell these apart from the 0 used for missing depths and point counts.
                    if (objReader.IsDBNull(objReader.GetOrdinal("invalid")))
                        objInfo.m_fInvalid = -1;
                    else
                        objInfo.m_fInvalid = objReader.GetDouble("invalid");

                    if (objReader.IsDBNull(objReader.GetOrdinal("unit")))
                        objInfo.m_nUnit = -1;
                    else
                        objInfo.m_nUnit = objReader.GetInt32("unit");

                    bRet = true;

                    // The break keeps the first row's values. Any later rows for the same well are
                    // never read.
                    break;
                }
                objReader.Close();

            }
            catch (Exception e)
            { }

            return bRet;
        }

        /// <summary>
        /// Fills refWellDev with the well's trajectory points and sets its minimum and maximum TVD
        /// and MD. Points are decoded from each row's data_blob. When no point is decoded, the
        /// method falls back to a two-point vertical path built from the well header. Returns true
        /// when refWellDev ends with at least one point.
        /// </summary>
        public override bool getWellDeviation(int nWellID, ref GW_WellDeviation refWellDev)
        {
            if (m_bConnected == false)
                return false;

            if (refWellDev == null)
                return false;

            // refWellDev is cleared before reading, so after the call it holds only this well's
            // points, or none.
            refWellDev.clearWellDeviation();

            MySqlDataReader objReader = null;
            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();

                string strSql = "select * from well_pos_data" + m_strProjectID + " where well_id =" + nWellID.ToString();

                objCommand.CommandText = strSql;

                objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    objReader.GetFloat("depth_from");
                    objReader.GetFloat("depth_to");
                    objReader.GetInt32("point_num");
                    // data_blob holds consecutive 16-byte records, each made of four 4-byte floats
                    // in the order X, Y, TVD, MD.
                    byte[] value = (byte[])objReader["data_blob"];

                    // The condition i + 16 <= Length drops an incomplete tail. For example, a
                    // 40-byte blob yields records at offsets 0 and 16, and its last 8 bytes are
                    // ignored. Points from every returned row are appended in row order.
                    for (int i = 0; i + 16 <= value.Length; i += 16)
                    {
                        GW_Util.gw_well_deviation_data wd;

                        // BitConverter.ToSingle reads the bytes in the running machine's byte
                        // order.
                        wd.m_fX = BitConverter.ToSingle(value, i);
                        wd.m_fY = BitConverter.ToSingle(value, i + 4);
                        wd.m_fTVD = BitConverter.ToSingle(value, i + 8);
                        wd.m_fMD = BitConverter.ToSingle(value, i + 12);

                        refWellDev.addWellDeviation(wd);
                    }
                }
                objReader.Close();

            }
            catch (Exception e)
            {
            }
            finally
            {
                if (objReader != null)
                    objReader.Close();
            }

            // The range is taken from the first and last stored points, not by scanning for
            // extremes. For example, points with TVD 100, 250 and 400 give min 100 and max 400,
            // but only because they are stored in that order.
            if (refWellDev.getWellDeviationCount() > 0)
            {
                GW_Util.gw_well_deviation_data wd;

                refWellDev.getWellDeviation(0, out wd);
                refWellDev.setMinTVD(wd.m_fTVD);
                refWellDev.setMinMD(wd.m_fMD);

                refWellDev.getWellDeviation(refWellDev.getWellDeviationCount() - 1, out wd);
                refWellDev.setMaxTVD(wd.m_fTVD);
                refWellDev.setMaxMD(wd.m_fMD);
            }
            else
            {
                // This branch runs when no deviation data was decoded, which includes the case
                // where an exception stopped the read before any point was added.
                GW_Util.gw_well_header_info wellInfo = new GW_Util.gw_well_header_info();

                // If getWellInfo fails as well, refWellDev stays empty and the method returns
                // false.
                if (getWellInfo(nWellID, ref wellInfo))
                {
                    // The datum serves as both the shallowest TVD and the shallowest MD, and the
                    // final TD serves as both deepest values. This treats the well as vertical.
                    refWellDev.setMinTVD(wellInfo.m_fDatum);
                    refWellDev.setMaxTVD(wellInfo.m_fFinalTD);

                    refWellDev.setMinMD(wellInfo.m_fDatum);
                    refWellDev.setMaxMD(wellInfo.m_fFinalTD);

                    // The two synthetic points share the header's X and Y and run from datum to
                    // final TD. For example, datum 30 and final TD 2500 give the points
                    // (X,Y,30,30) and (X,Y,2500,2500).
                    GW_Util.gw_well_deviation_data wd;
                    wd.m_fX = wellInfo.m_fX;
                    wd.m_fY = wellInfo.m_fY;
                    wd.m_fMD = wellInfo.m_fDatum;
                    wd.m_fTVD = wellInfo.m_fDatum;
                    refWellDev.addWellDeviation(wd);

                    // The same struct variable is reused for the second point after the first has
                    // been added.
                    wd.m_fX = wellInfo.m_fX;
                    wd.m_fY = wellInfo.m_fY;
                    wd.m_fMD = wellInfo.m_fFinalTD;
                    wd.m_fTVD = wellInfo.m_fFinalTD;
                    refWellDev.addWellDeviation(wd);
                }
            }

            // The fallback adds exactly two points, so false here means both the blob read and the
            // header lookup produced nothing.
            return (refWellDev.getWellDeviationCount() > 0);
        }

        /// <summary>
        /// Lists every time-depth curve header for the well from the table of the project named by
        /// nProjectID, instead of the current m_strProjectID. Each column is copied only when
        /// non-null, so null columns leave the field with the default from the gw_time_depth_info
        /// constructor. Returns true when at least one row was read.
        /// </summary>
        public override bool getTimeDepthInfo(int nProjectID, int nWellID,
                        ref List<gw_time_depth_info> lstTimeDepthInfo)
        {
            if (m_bConnected == false)
                return false;

            if (lstTimeDepthInfo == null)
                return false;

            lstTimeDepthInfo.Clear();

            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();
                // The table is TIME_DEPTH_CURVE followed by the given project number. For example,
                // project 5 selects from TIME_DEPTH_CURVE5.
                string strSql = "select * from TIME_DEPTH_CURVE" + nProjectID.ToString() +
                    " where well_id = " + nWellID.ToString();

                objCommand.CommandText = strSql;

                MySqlDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
					gw_time_depth_info objInfo;
					// Each row starts from a new instance, so a null column in one row cannot
					// inherit a value from the previous row.
					objInfo = new gw_time_depth_info();

					if (!objReader.IsDBNull(objReader.GetOrdinal("time_depth_id")))
					{
						objInfo.m_nID = objReader.GetInt32("time_depth_id");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("well_id")))
					{
						objInfo.m_nWellID = objReader.GetInt32("well_id");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("checkshot_flag")))
					{
						objInfo.m_nCheckShotFlag = objReader.GetInt32("checkshot_flag");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("depth_datum")))
					{
						objInfo.m_fDepthDatum = objReader.GetDouble("depth_datum");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("depth_mode")))
					{
						objInfo.m_strDepthMode = objReader.GetString("depth_mode");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("shift_value")))
					{
						objInfo.m_fShiftValue = objReader.GetDouble("shift_value");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("source_depth")))
					{
						objInfo.m_fSourceDepth = objReader.GetDouble("source_depth");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("source_offset")))
					{
						objInfo.m_fSourceOffset = objReader.GetDouble("source_offset");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("time_depth_name")))
					{
						objInfo.m_strName = objReader.GetString("time_depth_name");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("total_samples")))
					{
						objInfo.m_nTotalSamples = objReader.GetInt32("total_samples");
					}

					// bytes_used and total_samples are copied as stored, with no check that they
					// agree with each other.
					if (!objReader.IsDBNull(objReader.GetOrdinal("bytes_used")))
					{
						objInfo.m_nBytesUsed = objReader.GetInt32("bytes_used");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("time_unit")))
					{
						objInfo.m_nTimeUnit = objReader.GetInt32("time_unit");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("depth_unit")))
					{
						objInfo.m_nDepthUnit = objReader.GetInt32("depth_unit");
					}

					if (!objReader.IsDBNull(objReader.GetOrdinal("invalid_value")))
					{
						objInfo.m_fInvalid = objReader.GetDouble("invalid_value");
					}

                    // add to list
                    lstTimeDepthInfo.Add(objInfo);
                }
                objReader.Close();

            }
            catch (Exception e)
            {
            }

            // If an exception stops the loop partway, the rows already added stay in the list and
            // the result can still be true.
            return (lstTimeDepthInfo.Count > 0);
        }

        /// <summary>
        /// Same as the overload that takes a project number, but reads from the current project's
        /// table, chosen by m_strProjectID. Null columns keep their constructor defaults, and the
        /// result is true when any curve header was listed.
        /// </summary>
        public override bool getTimeDepthInfo(int nWellID, ref List<gw_time_depth_info> lstTimeDepthInfo)
        {
            if (m_bConnected == false)
                return false;

            if (lstTimeDepthInfo == null)
                return false;

            lstTimeDepthInfo.Clear();

            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();
                // Only the table suffix differs from the other list overload. The column mapping
                // below is identical.
                string strSql = "select * from TIME_DEPTH_CURVE" + m_strProjectID + " where well_id = " + nWellID.ToString();

                objCommand.CommandText = strSql;

                MySqlDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
				    gw_time_depth_info objInfo;
				    // A new instance per row keeps values from one curve from leaking into the
				    // next.
				    objInfo = new gw_time_depth_info();

				    if (!objReader.IsDBNull(objReader.GetOrdinal("time_depth_id")))
				    {
					    objInfo.m_nID = objReader.GetInt32("time_depth_id");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("well_id")))
				    {
					    objInfo.m_nWellID = objReader.GetInt32("well_id");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("checkshot_flag")))
				    {
					    objInfo.m_nCheckShotFlag = objReader.GetInt32("checkshot_flag");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("depth_datum")))
				    {
					    objInfo.m_fDepthDatum = objReader.GetDouble("depth_datum");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("depth_mode")))
				    {
					    objInfo.m_strDepthMode = objReader.GetString("depth_mode");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("shift_value")))
				    {
					    objInfo.m_fShiftValue = objReader.GetDouble("shift_value");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("source_depth")))
				    {
					    objInfo.m_fSourceDepth = objReader.GetDouble("source_depth");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("source_offset")))
				    {
					    objInfo.m_fSourceOffset = objReader.GetDouble("source_offset");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("time_depth_name")))
				    {
					    objInfo.m_strName = objReader.GetString("time_depth_name");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("total_samples")))
				    {
					    objInfo.m_nTotalSamples = objReader.GetInt32("total_samples");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("bytes_used")))
				    {
					    objInfo.m_nBytesUsed = objReader.GetInt32("bytes_used");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("time_unit")))
				    {
					    objInfo.m_nTimeUnit = objReader.GetInt32("time_unit");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("depth_unit")))
				    {
					    objInfo.m_nDepthUnit = objReader.GetInt32("depth_unit");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("invalid_value")))
				    {
					    objInfo.m_fInvalid = objReader.GetDouble("invalid_value");
				    }

                    // add to list
                    lstTimeDepthInfo.Add(objInfo);
                }
                objReader.Close();

            }
            catch (Exception e)
            {
            }

            // An empty list returns false whether the well has no curves or the query failed.
            return (lstTimeDepthInfo.Count > 0);
        }

        /// <summary>
        /// Copies one curve header, chosen by well and curve ID, from the table of project
        /// nProjectID into the caller's objInfo. Null columns are skipped, so those fields keep
        /// whatever the caller already had in objInfo. Returns true only if a matching row was
        /// found.
        /// </summary>
        public override bool getTimeDepthInfo(int nProjectID, int nWellID, int nTimeDepthID, ref gw_time_depth_info objInfo)
        {
            if (m_bConnected == false)
                return false;

            bool bRet = false;

            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();
                // Both IDs are filtered in the query, so at most the first matching row is used.
                string strSql = "select * from TIME_DEPTH_CURVE" + nProjectID.ToString() +
                    " where well_id = " + nWellID.ToString() + " and time_depth_id=" + nTimeDepthID.ToString();

                objCommand.CommandText = strSql;

                MySqlDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
				    // Values are written straight into the caller's object, so after a call that
				    // returns false, objInfo is unchanged except by any fields set before an
				    // exception.
				    if (!objReader.IsDBNull(objReader.GetOrdinal("time_depth_id")))
				    {
					    objInfo.m_nID = objReader.GetInt32("time_depth_id");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("well_id")))
				    {
					    objInfo.m_nWellID = objReader.GetInt32("well_id");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("checkshot_flag")))
				    {
					    objInfo.m_nCheckShotFlag = objReader.GetInt32("checkshot_flag");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("depth_datum")))
				    {
					    objInfo.m_fDepthDatum = objReader.GetDouble("depth_datum");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("depth_mode")))
				    {
					    objInfo.m_strDepthMode = objReader.GetString("depth_mode");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("shift_value")))
				    {
					    objInfo.m_fShiftValue = objReader.GetDouble("shift_value");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("source_depth")))
				    {
					    objInfo.m_fSourceDepth = objReader.GetDouble("source_depth");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("source_offset")))
				    {
					    objInfo.m_fSourceOffset = objReader.GetDouble("source_offset");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("time_depth_name")))
				    {
					    objInfo.m_strName = objReader.GetString("time_depth_name");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("total_samples")))
				    {
					    objInfo.m_nTotalSamples = objReader.GetInt32("total_samples");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("bytes_used")))
				    {
					    objInfo.m_nBytesUsed = objReader.GetInt32("bytes_used");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("time_unit")))
				    {
					    objInfo.m_nTimeUnit = objReader.GetInt32("time_unit");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("depth_unit")))
				    {
					    objInfo.m_nDepthUnit = objReader.GetInt32("depth_unit");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("invalid_value")))
				    {
					    objInfo.m_fInvalid = objReader.GetDouble("invalid_value");
				    }

                    // The break stops after the first matching row, and bRet becomes true only
                    // once that row has been fully copied.
                    bRet = true;
                    break;
                }
                objReader.Close();

            }
            catch (Exception e)
            {
            }

            return bRet;
        }

        /// <summary>
        /// Same as the single-record overload that takes a project number, but reads the current
        /// project's table through m_strProjectID. Null columns keep the caller's existing values
        /// in objInfo, and the method returns true only when a row was copied.
        /// </summary>
        public override bool getTimeDepthInfo(int nWellID, int nTimeDepthID, ref gw_time_depth_info objInfo)
        {
            if (m_bConnected == false)
                return false;

            bool bRet = false;

            try
            {
                MySqlCommand objCommand = m_refConn.CreateCommand();
                // The table suffix is m_strProjectID, so this overload and
                // getTimeDepthInfo(nWellID, ...) read from the same table.
                string strSql = "select * from TIME_DEPTH_CURVE" + m_strProjectID +
                    " where well_id = " + nWellID.ToString() + " and time_depth_id=" + nTimeDepthID.ToString();

                objCommand.CommandText = strSql;

                MySqlDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
				    if (!objReader.IsDBNull(objReader.GetOrdinal("time_depth_id")))
				    {
					    objInfo.m_nID = objReader.GetInt32("time_depth_id");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("well_id")))
				    {
					    objInfo.m_nWellID = objReader.GetInt32("well_id");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("checkshot_flag")))
				    {
					    objInfo.m_nCheckShotFlag = objReader.GetInt32("checkshot_flag");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("depth_datum")))
				    {
					    objInfo.m_fDepthDatum = objReader.GetDouble("depth_datum");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("depth_mode")))
				    {
					    objInfo.m_strDepthMode = objReader.GetString("depth_mode");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("shift_value")))
				    {
					    objInfo.m_fShiftValue = objReader.GetDouble("shift_value");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("source_depth")))
				    {
					    objInfo.m_fSourceDepth = objReader.GetDouble("source_depth");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("source_offset")))
				    {
					    objInfo.m_fSourceOffset = objReader.GetDouble("source_offset");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("time_depth_name")))
				    {
					    objInfo.m_strName = objReader.GetString("time_depth_name");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("total_samples")))
				    {
					    objInfo.m_nTotalSamples = objReader.GetInt32("total_samples");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("bytes_used")))
				    {
					    objInfo.m_nBytesUsed = objReader.GetInt32("bytes_used");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("time_unit")))
				    {
					    objInfo.m_nTimeUnit = objReader.GetInt32("time_unit");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("depth_unit")))
				    {
					    objInfo.m_nDepthUnit = objReader.GetInt32("depth_unit");
				    }

				    if (!objReader.IsDBNull(objReader.GetOrdinal("invalid_value")))
				    {
					    objInfo.m_fInvalid = objReader.GetDouble("invalid_value");
				    }
                    // Reaching this point means every non-null column of the first matching row
                    // has been copied into objInfo.
                    bRet = true;
                    break;
                }
                objReader.Close();

            }
            catch (Exception e)
            {
            }

            // False covers a missing connection, no matching curve and a failed query alike.
            return bRet;
        }
    }
}
