/*
 * Reads, imports and deletes per-project well data in an Oracle database through Devart's
 * OracleCommand: well header rows, pick depths and names, log curve headers with their sample
 * blobs, time-depth curves and well path blobs, plus one update of a seismic record in
 * socketexplorer_segy. Each per-project table name is the base name with the project id appended,
 * so projId 7 turns PICK into PICK7. Every method builds its own command on the shared connection
 * m_refConn. Writers report failure through a bool and errMsg, while readers return an empty list
 * or null. The delete methods group their statements in one transaction and remove child rows
 * before the parent rows their sub-selects read.
 */
using System;
using System.Data;
using SEWPF.DataManager.Info;
using System.Collections.Generic;
using Devart.Data.Oracle;
using System.Text;
namespace GW_Model
{
    public partial class GW_OracleDatabase : GW_Database
    {
        /// <summary>
        /// Removes every row tied to wli.WellID from seven project tables in one transaction, so
        /// either all the deletes commit or the rollback in the catch undoes them together.
        /// </summary>
        public override bool deleteWellHeadInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            errMsg = "";
            // Declared before the try so the catch block can reach it to roll back.
            OracleTransaction transaction = null;
            try
            {
                // A null well counts as success: nothing is deleted, no transaction is opened and
                // errMsg stays empty.
                if (wli == null) return true;
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.Parameters.Clear();
                transaction = m_refConn.BeginTransaction();
                cmd.Transaction = transaction;
                //删除
                cmd.CommandText = "delete from WELL_MASTER" + projId + "  where  WELL_ID=" + wli.WellID;
                cmd.ExecuteNonQuery();
                //删除
                cmd.CommandText = "delete from WELL_POS_DATA" + projId + "  where  WELL_ID=" + wli.WellID;
                cmd.ExecuteNonQuery();
                //删除
                cmd.CommandText = "delete from LOG_CURVE_DATA" + projId + "  where  VID in (select LOG_CURVE_VID from LOG_CURVE" + projId + "  where  WELL_ID=" + wli.WellID + ")";
                // Sample rows are found through LOG_CURVE's LOG_CURVE_VID, so this must run before
                // LOG_CURVE is emptied on the next statement; in the other order the sub-select
                // would match nothing and the sample rows would remain.
                cmd.ExecuteNonQuery();
                //删除
                cmd.CommandText = "delete from LOG_CURVE" + projId + "  where  WELL_ID=" + wli.WellID;
                cmd.ExecuteNonQuery();
                //删除
                cmd.CommandText = "delete from TIME_DEPTH_CURVE" + projId + "  where  WELL_ID=" + wli.WellID ;
                cmd.ExecuteNonQuery();
                //删除
                cmd.CommandText = string.Format("delete  from VC_PICKSURF_NAME{0} where PICK_SURF_ID in (select PICK_SURF_ID from PICK{0} where WELL_ID ={1}) ", projId, wli.WellID);
                // The same ordering rule applies here: surface names are located through PICK's
                // PICK_SURF_ID, so they go before the PICK rows are deleted.
                cmd.ExecuteNonQuery();
                cmd.CommandText = "delete from PICK" + projId + "  where  WELL_ID=" + wli.WellID;
                cmd.ExecuteNonQuery();
                // Commit happens only after all seven deletes succeed; an exception from any of
                // them jumps to the catch, whose rollback also undoes the deletes that already
                // ran.
                transaction.Commit();
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                errMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Deletes only the well's PICK rows inside a transaction; unlike deleteWellHeadInfo it
        /// leaves the matching VC_PICKSURF_NAME rows in place.
        /// </summary>
        public override bool deletePickHeaderInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            errMsg = "";
            OracleTransaction transaction = null;
            try
            {
                // A null well returns true before any transaction is begun.
                if (wli == null) return true;
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.Parameters.Clear();
                transaction = m_refConn.BeginTransaction();
                cmd.Transaction = transaction;
                //删除
                cmd.CommandText = "delete from PICK" + projId + "  where  WELL_ID=" + wli.WellID;
                cmd.ExecuteNonQuery();
                transaction.Commit();
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                errMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Calls the stored procedure Insert_Pick once per pick, reusing one command and four
        /// parameters that are created once and reassigned on each pass. No transaction is opened
        /// here, so each call stands on its own.
        /// </summary>
        public override bool importPickHeadInfo(int projId, List<PickLoaderInfo> pickInfoStr, out string errMsg)
        {
            errMsg = "";
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "Insert_Pick";
                    cmd.Name = "procedureCommand";
                    // The parameters start with placeholder values (0, empty text, 0d) and are
                    // later looked up by these exact names inside the loop, so renaming one here
                    // means renaming it there too.
                    cmd.Parameters.Add(new OracleParameter("proj_id", OracleDbType.Int32, 10, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Current, projId));
                    cmd.Parameters.Add(new OracleParameter("well_id", OracleDbType.Int32, 10, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Current, 0));
                    cmd.Parameters.Add(new OracleParameter("pick_surf_name", OracleDbType.VarChar, 128, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Current, ""));
                    cmd.Parameters.Add(new OracleParameter("pick_dept", OracleDbType.Double, 15, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Current, 0d));
                    foreach (PickLoaderInfo pickInfo in pickInfoStr)
                    {
                        try
                        {
                            // Picks whose WellID is 0 are skipped without a procedure call.
                            if (pickInfo.WellID == 0) continue;

                            cmd.Parameters["proj_id"].Value = projId;
                            // Only the three per-pick values change between iterations; proj_id is
                            // rewritten with the same projId each time.
                            cmd.Parameters["well_id"].Value = pickInfo.WellID;
                            cmd.Parameters["pick_surf_name"].Value = pickInfo.PickName;
                            cmd.Parameters["pick_dept"].Value = pickInfo.Dept;

                            // If this call throws, the inner catch moves on to the next pick.
                            // Picks already inserted stay in the database and errMsg remains
                            // empty.
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                }
                catch (Exception)
                {

                }
                // Failures inside the inner try, including a null pickInfoStr making the foreach
                // throw, are swallowed. The method still reaches this point and returns true.
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Deletes the well's curve samples and then its curve headers in one transaction. The
        /// order matters for the same reason as in deleteWellHeadInfo: the sample delete finds its
        /// rows through LOG_CURVE.
        /// </summary>
        public override bool deleteLogCurveInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            errMsg = "";
            OracleTransaction transaction = null;
            try
            {
                if (wli == null) return true;
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.Parameters.Clear();
                transaction = m_refConn.BeginTransaction();
                cmd.Transaction = transaction;
                //删除
                cmd.CommandText = "delete from LOG_CURVE_DATA" + projId + "  where  VID in (select LOG_CURVE_VID from LOG_CURVE" + projId + "  where  WELL_ID=" + wli.WellID+")";
                cmd.ExecuteNonQuery();
                //删除
                cmd.CommandText = "delete from LOG_CURVE" + projId + "  where  WELL_ID=" + wli.WellID;
                cmd.ExecuteNonQuery();
                transaction.Commit();
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                errMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Lists the well's picks joined to their surface names. No is a 1-based counter in the
        /// order the database returns rows, and the query has no ORDER BY. An exception ends
        /// reading and returns whatever rows were already gathered, and errMsg stays empty in every
        /// case.
        /// </summary>
        public override List<WellManagementInfo.WellManageInfo> getWellManageInfo(int projId, int wellId, out string errMsg)
        {
            errMsg = "";
            List<WellManagementInfo.WellManageInfo> WellManageInfoList = new List<WellManagementInfo.WellManageInfo>();
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                // The WELL_ID filter sits in the ON clause; for an inner join this gives the same
                // rows as a WHERE filter. Picks without a matching surface name are left out.
                cmd.CommandText = string.Format("select p.PICK_SURF_ID, p.PICK_OBS_NO,p.PICK_DEPTH,p.PICK_DATE, vc.PICK_SURF_NAME from PICK{0} p  inner JOIN  VC_PICKSURF_NAME{0} vc ON  p.WELL_ID={1} and p.PICK_SURF_ID=vc.PICK_SURF_ID",projId,wellId);
               
                OracleDataReader dr=cmd.ExecuteReader();
                int no=1;
                while (dr.Read())
                {
                    WellManagementInfo.WellManageInfo wmi = new WellManagementInfo.WellManageInfo();
                    // The Get calls read by position and must follow the select list order: 0 id,
                    // 1 observation number, 2 depth, 3 date, 4 name.
                    wmi.PickSurfId = dr.GetInt32(0);
                    wmi.PickObsNo = dr.GetInt32(1);
                    wmi.PickDept = dr.GetDouble(2);
                    wmi.PickDate = dr.GetDateTime(3);
                    wmi.PickName = dr.GetString(4); 
                    wmi.No = no;
                    no++;
                    WellManageInfoList.Add(wmi);
                }
                cmd.Dispose();
            }
            catch
            {
            }
            return WellManageInfoList;
        }
        /// <summary>
        /// Builds one LogCurveInfo per LOG_CURVE row of the well, numbering them from 1. On an
        /// exception it returns the curves read so far, and errMsg stays empty.
        /// </summary>
        public override List<LogCurveInfo> getLogCurveInfo(int projId, int wellId, out string errMsg)
        {
            errMsg = "";
            List<LogCurveInfo> lci = new List<LogCurveInfo>();
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format("select p.LOG_CURVE_ID, p.LOG_CURVE_NAME_ID,p.LOG_CURVE_VID, p.LOG_CURVE_NAME, p.TOP_DEPTH,p.BASE_DEPTH,p.MIN_VALUE,p.MAX_VALUE,p.DEPTH_MODE,p.DEPTH_UNITS,p.LOG_CURVE_TYPE,p.ACCESS_MODE,p.TOTAL_SAMPLES,p.VALUE_STORAGE_DIRECTION from LOG_CURVE{0} p  where p.WELL_ID={1}", projId, wellId);

                OracleDataReader dr = cmd.ExecuteReader();
                int no = 1;
                while (dr.Read())
                {
                    LogCurveInfo curveInfo = new LogCurveInfo();
                    // Ordinals 0 to 13 follow the select list one for one, so adding or reordering
                    // a column means shifting every Get index after it.
                    curveInfo.CurveID = dr.GetInt32(0);
                    curveInfo.NameId = dr.GetInt32(1);
                    curveInfo.CurveVID = dr.GetInt32(2);
                    curveInfo.Name = dr.GetString(3);
                    curveInfo.TopDepth = dr.GetDouble(4);
                    curveInfo.BaseDepth = dr.GetDouble(5);
                    curveInfo.MinValue=dr.GetDouble(6);
                    curveInfo.MaxValue=dr.GetDouble(7);
                    curveInfo.DeptMode = dr.GetInt32(8);
                    curveInfo.DeptUnit = dr.GetString(9);
                    curveInfo.LogCurveType = dr.GetInt32(10);
                    curveInfo.AccessMode = dr.GetInt32(11);
                    curveInfo.DataNums = dr.GetInt32(12);
                    curveInfo.StorageDirection = dr.GetInt32(13);
                    curveInfo.No = no;
                    no++;
                    lci.Add(curveInfo);
                }
                cmd.Dispose();
            }
            catch
            {
            }
            return lci;
        }
        /// <summary>
        /// Returns the well's time-depth curves with their raw blob bytes. TIME_DEPTH_NAME is
        /// selected as column 1 but not read into the result.
        /// </summary>
        public override List<TDCurveInfo> getTDCurveInfo(int projId, int wellId, out string errMsg)
        {
            errMsg = "";
            List<TDCurveInfo> tci = new List<TDCurveInfo>();
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format("select  DEPTH_MODE,TIME_DEPTH_NAME,TOTAL_SAMPLES,DATA from TIME_DEPTH_CURVE{0} where WELL_ID={1}", projId, wellId);
                OracleDataReader dr = cmd.ExecuteReader();
                int no = 1;
                while (dr.Read())
                {
                    TDCurveInfo tdInfo = new TDCurveInfo();
                    // DEPTH_MODE is read as text here, while getLogCurveInfo reads its LOG_CURVE
                    // column of the same name as an integer.
                    tdInfo.DeptMode = dr.GetString(0);
                    tdInfo.DataNum = dr.GetInt32(2);
                    // TOTAL_SAMPLES is used as a byte count for the buffer and the blob read.
                    // importTimeDataCurveData stores the blob's byte length in that column, so a
                    // row it wrote with 400 bytes yields a 400-byte array here.
                    byte[] b = new byte[tdInfo.DataNum];
                    dr.GetOracleLob(3).Read(b, 0, tdInfo.DataNum);
                    tdInfo.Data = b;
                    tdInfo.No = no;
                    no++;
                    tci.Add(tdInfo);
                }
                cmd.Dispose();
            }
            catch
            {
            }
            return tci;
        }
        //读取井坐标数据
        public override WellPathObjInfo.WellPathLoadInfoTwo getWellPathInfo(int projId, int wellId, out string errMsg)
        {
            errMsg = "";
            // Starts as null, which is what the caller gets when the well has no path row or the
            // query fails.
            WellPathObjInfo.WellPathLoadInfoTwo wplit = null;
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format("select  DEPTH_FROM,DEPTH_TO,POINT_NUM,DATA_BLOB from WELL_POS_DATA{0} where WELL_ID={1}", projId, wellId);
                OracleDataReader dr = cmd.ExecuteReader();
                int no = 1;
                while (dr.Read())
                {
                    // A new object replaces the previous one on each row, so with several rows
                    // only the last survives, and its No equals the row count.
                    wplit = new WellPathObjInfo.WellPathLoadInfoTwo();
                    wplit.No = no;
                    wplit.Depth_From = dr.GetFloat(0);
                    wplit.Depth_To = dr.GetFloat(1);
                    wplit.Point_Num = dr.GetInt32(2);
                    // Point_Num is used as the number of blob bytes to copy, not as a point count
                    // multiplied by a record size.
                    byte[] b = new byte[wplit.Point_Num];
                    dr.GetOracleLob(3).Read(b, 0, wplit.Point_Num);
                    wplit.Data_Blob = b;
                    no++;
                }
                cmd.Dispose();
            }
            catch
            {

            }
            return wplit;
        }
        /// <summary>
        /// For each curve, removes any existing curve of the same well and name, compared
        /// case-insensitively through Lower on both sides. It then draws a new id, inserts the
        /// header row and inserts the samples as one blob. A null or empty list returns false with
        /// a message. No transaction is used, so every statement stands on its own.
        /// </summary>
        public override bool importLogCurveData(int projId, List<LogCurveData> logCurveDataList, out string errMsg)
        {
            errMsg = "";
            try
            {
                if (logCurveDataList == null || logCurveDataList.Count == 0)
                {
                    errMsg = "曲线数据解析失败.";
                    return false;
                }
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                int curVid = 0;
                foreach (LogCurveData data in logCurveDataList)
                {

                    try
                    {
                        // The command is reused for five statements, so Parameters.Clear before
                        // each one keeps the previous statement's bind variables from being
                        // carried over.
                        cmd.CommandText = "delete from  LOG_CURVE_DATA" + projId + " where vid in (select log_curve_vid from LOG_CURVE" + projId + " where well_id=:well_id and Lower(log_curve_name)=Lower(:log_curve_name) )";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("well_id", data.WellId);
                        cmd.Parameters.Add("log_curve_name", data.LogName);
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "delete from LOG_CURVE" + projId + " where well_id=:well_id and Lower(log_curve_name)=Lower(:log_curve_name)";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("well_id", data.WellId);
                        cmd.Parameters.Add("log_curve_name", data.LogName);
                        cmd.ExecuteNonQuery();


                        // One sequence value serves as both log_curve_id and log_curve_vid in
                        // LOG_CURVE, since both columns take :log_curve_vid. It is also the vid
                        // that links the LOG_CURVE_DATA row.
                        cmd.CommandText = "select LOG_CURVE_DATA_SEQ.nextval from dual";
                        // When the value cannot be parsed, the curve is skipped. By this point its
                        // old rows are already deleted, so the well ends up without that curve.
                        if (int.TryParse(cmd.ExecuteScalar().ToString(), out curVid) == false)
                        {
                            curVid = -1;
                            continue;
                        }

                        cmd.CommandText = "insert into LOG_CURVE" + projId + "(log_curve_id, well_id, log_curve_vid, log_curve_name, top_depth, base_depth, min_value, max_value, invalidate_value, log_curve_type, total_samples, curve_value_increm, log_curve_unit_meas) " +
                            " values(:log_curve_vid, :well_id, :log_curve_vid, :log_curve_name, :top_depth, :base_depth, :min_value, :max_value, :invalidate_value, :log_curve_type, :total_samples, :curve_value_increm, :log_curve_unit_meas)";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("well_id", data.WellId);
                        cmd.Parameters.Add("log_curve_vid", curVid);
                        cmd.Parameters.Add("log_curve_name", data.LogName);
                        cmd.Parameters.Add("top_depth", data.TopDepth);
                        cmd.Parameters.Add("base_depth", data.BottomDepth);
                        cmd.Parameters.Add("min_value", data.Min);
                        cmd.Parameters.Add("max_value", data.Max);
                        cmd.Parameters.Add("invalidate_value", data.InvalidValue);
                        // Linear curves are stored with type 1 and all others with type 2.
                        cmd.Parameters.Add("log_curve_type", data.IsLinear ? 1 : 2);
                        cmd.Parameters.Add("total_samples", data.ValueCurve.PointNumber);
                        cmd.Parameters.Add("curve_value_increm", data.SampleInter);
                        cmd.Parameters.Add("log_curve_unit_meas", data.Unit);
                        cmd.ExecuteNonQuery();

                        // A null sample array returns false at once. Curves earlier in the list
                        // stay stored, and this curve's header row is left without a data row.
                        float[] pArray = data.ValueCurve.decompressToFloatArray();
                        if (pArray == null) return false;
                        // Each float takes four bytes in the platform's byte order, laid end to
                        // end; 250 samples give a 1000-byte array and bytes_used 1000.
                        byte[] bArray = new byte[pArray.Length * 4];
                        for (int i = 0; i < pArray.Length; i++) BitConverter.GetBytes(pArray[i]).CopyTo(bArray, i * 4);
                        // A temporary blob is created on the connection, filled with the bytes and
                        // then bound as the blob_data value.
                        OracleLob lobCurve = new OracleLob(m_refConn, OracleDbType.Blob);
                        lobCurve.Write(bArray, 0, bArray.Length);

                        cmd.CommandText = "insert into LOG_CURVE_DATA" + projId + "(vid, blk_no, data_type, curve_data_storage_type, bytes_used, blob_data) " +
                            " values(:vid, :blk_no, :data_type, :curve_data_storage_type, :bytes_used, :blob_data)";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("vid", curVid);
                        // The whole curve goes into a single block numbered 1.
                        cmd.Parameters.Add("blk_no", 1);
                        cmd.Parameters.Add("data_type", 5);
                        cmd.Parameters.Add("curve_data_storage_type",  "lob");
                        cmd.Parameters.Add("bytes_used", bArray.Length);
                        cmd.Parameters.Add("blob_data", lobCurve);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ) {
                        continue;
                    }
                }
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Inserts one WELL_POS_DATA row from wplit and keeps any rows the well already has, so
        /// replacing a path needs deleteWellPathData first.
        /// </summary>
        public override bool importWellPathData(int projId, WellPathObjInfo.WellPathLoadInfoTwo wplit, out string errMsg)
        {
            errMsg = "";
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = m_refConn;

            try
            {
                OracleLob lobwpd = new OracleLob(m_refConn, OracleDbType.Blob);
                // A null Data_Blob throws here, and the catch returns false with the exception
                // message.
                lobwpd.Write(wplit.Data_Blob, 0, wplit.Data_Blob.Length);

                cmd.CommandText = "insert into WELL_POS_DATA" + projId + "(WELL_ID, DEPTH_FROM, DEPTH_TO, POINT_NUM, DATA_BLOB) " +
                    " values(:wellId, :dept_from, :dept_to, :point_num, :blob_data)";
                cmd.Parameters.Clear();
                cmd.Parameters.Add("wellId", wplit.WellId);
                cmd.Parameters.Add("dept_from", wplit.Depth_From);
                cmd.Parameters.Add("dept_to", wplit.Depth_To);
                cmd.Parameters.Add("point_num", wplit.Point_Num);
                cmd.Parameters.Add("blob_data", lobwpd);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Deletes every path row of wplit.WellId. The object's other fields are not used.
        /// </summary>
        public override bool deleteWellPathData(int projId, WellPathObjInfo.WellPathLoadInfoTwo wplit, out string errMsg)
        {
            errMsg = "";
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = m_refConn;
            try
            {
                cmd.CommandText = "delete from WELL_POS_DATA" + projId + " where WELL_ID= " + wplit.WellId;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Writes the well's time-depth blob: it counts the existing rows, inserts a row when there
        /// are none and otherwise updates every row of that well. Errors in the inner try are
        /// swallowed, so the method returns true in that case too.
        /// </summary>
        public override bool importTimeDataCurveData(int projId, TDCurveInfo tdi, out string errMsg)
        {
            errMsg = "";
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                try
                {
                    cmd.CommandText = " SELECT COUNT(*) FROM TIME_DEPTH_CURVE" + projId + " WHERE WELL_ID=" + tdi.WellId;
                    // COUNT(*) yields one row, so -1 survives only if no row is read. Both -1 and
                    // 0 lead to the insert branch.
                    int count = -1;
                    OracleDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        count = dr.GetInt32(0);
                    }

                    byte[] data = tdi.Data;
                    OracleLob lobTD = new OracleLob(m_refConn, OracleDbType.Blob);
                    lobTD.Write(data, 0, data.Length);
                    cmd.Parameters.Clear();
                    if (count <= 0)
                    {
                        // TIME_DEPTH_ID comes from TIME_DEPT_CURVE_SEQ in the SQL itself, so no id
                        // parameter is bound.
                        cmd.CommandText = "insert into TIME_DEPTH_CURVE" + projId + "(TIME_DEPTH_ID, TIME_DEPTH_NAME, WELL_ID, DEPTH_DATUM, TOTAL_SAMPLES,DATA) " +
                            " values(TIME_DEPT_CURVE_SEQ.nextval,:TD_curve_name, :wellId, :depthDatum,  :totalSample, :blob_data)";
                        // The curve name is the literal text WellName, and depthDatum is bound
                        // with only a type and no value.
                        cmd.Parameters.Add("TD_curve_name", "WellName");
                        cmd.Parameters.Add("depthDatum", OracleDbType.Number);
                    }
                    else
                    {
                        cmd.CommandText = "update TIME_DEPTH_CURVE" + projId + " set DATA =:blob_data,TOTAL_SAMPLES=:totalSample where WELL_ID=:wellId";
                    }
                    // These three parameters are added after the branch because both statements
                    // use them. TOTAL_SAMPLES receives the byte length, which getTDCurveInfo then
                    // uses as its read size.
                    cmd.Parameters.Add("totalSample", data.Length);
                    cmd.Parameters.Add("wellId", tdi.WellId);
                    cmd.Parameters.Add("blob_data", lobTD);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ) { }
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Deletes every time-depth row of tdi.WellId, returning false with the exception message
        /// on failure.
        /// </summary>
        public override bool deleteTimeDataCurveData(int projId, TDCurveInfo tdi, out string errMsg)
        {
            errMsg = "";
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = " delete FROM TIME_DEPTH_CURVE" + projId + " WHERE WELL_ID=" + tdi.WellId;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// Updates the socketexplorer_segy row whose se_id equals id. Most values are formatted
        /// straight into the SQL text, while boundarybox and se_id are bound, with a null turned
        /// into DBNull. The method ends with a commit on the connection.
        /// </summary>
        public override bool updateSegyInfo(string id,GSeisLoadParameter pGSeisLoadParameter, out string errMsg)
        {
            errMsg = "";
            try
            {
                // Placeholders run from {0} to {26} in the same order as the arguments below, so
                // inserting a column means renumbering every later placeholder. Arguments 6 and 17
                // are empty strings, which set area and boundary to ''.
                string sqlCommand = string.Format("update socketexplorer_segy set se_size={0}, samplerate={1}, samplenum={2},tracenum={3},starttime={4},endtime={5},area='{6}',inlineazimuth={7},crosslineazimuth={8}, demision={9},dataformat={10},cdp_distance={11},line_distance={12},inlinenum={13},crosslinenum={14},centerx={15},centery={16},boundary='{17}',inlineMin={18},inlineMax={19},crosslineMin={20},crosslineMax={21},boundarybox=:boundarybox,loadedtracetimes={22},loadedtracetimee={23},tracedata_in_db={24},ori_x={25},ori_y={26} where se_id=:se_id"
             , pGSeisLoadParameter.intFileSize, pGSeisLoadParameter.intReSampleInterval,
            pGSeisLoadParameter.intReSampleNumber, pGSeisLoadParameter.traceNumber,
            pGSeisLoadParameter.startTime, pGSeisLoadParameter.endTime,
            "", pGSeisLoadParameter.azimathInline, pGSeisLoadParameter.azimathCrossline,
            pGSeisLoadParameter.demision, pGSeisLoadParameter.dataType, pGSeisLoadParameter.cdpdistance,
            pGSeisLoadParameter.linedistance, pGSeisLoadParameter.InlineNumber, pGSeisLoadParameter.CrosslineNumber,
            pGSeisLoadParameter.centerx, pGSeisLoadParameter.centery,
            "", pGSeisLoadParameter.inlineMin, pGSeisLoadParameter.inlineMax,
            pGSeisLoadParameter.crosslineMin, pGSeisLoadParameter.crosslineMax,
            pGSeisLoadParameter.dbload_startTime, pGSeisLoadParameter.dbload_endTime,
            pGSeisLoadParameter.tracedata_in_db,
            pGSeisLoadParameter.ori_x,pGSeisLoadParameter.ori_y);
                OracleCommand cmd = new OracleCommand(sqlCommand, m_refConn);
                cmd.Parameters.Add("boundarybox", (object)pGSeisLoadParameter.boundarybox ?? DBNull.Value);
                cmd.Parameters.Add("se_id", (object)id ?? DBNull.Value);
                cmd.ExecuteNonQuery();
                // The commit is issued on the connection rather than on a transaction object, so
                // it also commits any other work still uncommitted on m_refConn.
                m_refConn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
          
        }
    }
}
