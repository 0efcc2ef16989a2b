/*
 * Implements the MySQL side of the well, pick, log-curve, time-depth, well-path and seismic
 * storage operations, as one part of the GW_MySqlDatabase class. Every method issues its SQL
 * through the shared connection m_refConn, and most address per-project tables whose names are the
 * base name followed by the project id. For example, projId 7 targets PICK7 and LOG_CURVE7.
 * Multi-table deletes and the log-curve import run in one transaction, removing child rows before
 * the rows their subqueries look them up through. Methods report failure either by returning false
 * with errMsg filled in, by returning null, or by returning whatever was read before the
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Collections.ObjectModel;
using System.Data;
using MySql.Data.MySqlClient;
using MySql.Data.Common;
using SEWPF.DataManager.Info;
using static SEWPF.DataManager.Info.WellManagementInfo;
using static SEWPF.DataManager.Info.WellPathObjInfo;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// Reads every row of the SURVEYS table; the query has no project filter, so surveys of all
        /// projects are returned.
        /// </summary>
        public override ObservableCollection<SeimicInfo> getSeismicInfo()
        {
            ObservableCollection<SeimicInfo> retList = new ObservableCollection<SeimicInfo>();
            try
            {
                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;
                command.CommandText = "select ID,PROJECTID,NAME from SURVEYS";

                // The reader holds the shared connection until it is closed, so it must be closed
                // before any other command runs on m_refConn.
                MySqlDataReader dataReader = command.ExecuteReader();

                while (dataReader.Read())
                {
                    SeimicInfo seisInfo = new SeimicInfo();
                    seisInfo.Id = dataReader.GetInt32(0);
                    seisInfo.ProjId = dataReader.GetInt32(1);
                    seisInfo.Name = dataReader.GetString(2);

                    retList.Add(seisInfo);
                }
                dataReader.Close();

                command.Dispose();
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
                // A failure is reported as null, which callers must tell apart from an empty
                // collection when the table has no rows.
                return null;
            }
            return retList;
        }

        #region 删除各类数据对象

        /// <summary>
        /// 根据井头信息删除井头中关联的数据信息
        /// </summary>
        /// <param name="wli">需要删除的井头信息</param>
        public override bool deleteWellHeadInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            errMsg = "";
            // Stays null until BeginTransaction succeeds, so the catch only rolls back when a
            // transaction was actually opened.
            MySqlTransaction myTrans = null;
            try
            {
                // A null well counts as success and nothing is deleted.
                if (wli == null)
                {
                    return true;
                }

                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;
                command.Parameters.Clear();

                // The seven deletes below share this transaction, so the well header and all its
                // dependent data are removed together, or, if any statement throws, none are.
                myTrans = m_refConn.BeginTransaction();
                command.Transaction = myTrans;

                // Table names are built by appending projId. For example, projId 3 and WellID 12
                // give "delete from WELL_MASTER3 where ID=12".
                command.CommandText = "delete from WELL_MASTER" + projId + "  where  ID=" + wli.WellID;
                command.ExecuteNonQuery();

                command.CommandText = "delete from WELL_POS_DATA" + projId + "  where  WELL_ID=" + wli.WellID;
                command.ExecuteNonQuery();

                // Curve data must go before the curve headers, because this subquery finds the
                // data VIDs through the LOG_CURVE rows; deleting the headers first would leave the
                // data rows unmatched.
                command.CommandText = "delete from LOG_CURVE_DATA" + projId + "  where  VID in (select LOG_CURVE_VID from LOG_CURVE"
                    + projId + "  where  WELL_ID=" + wli.WellID + ")";
                command.ExecuteNonQuery();

                command.CommandText = "delete from LOG_CURVE" + projId + "  where  WELL_ID=" + wli.WellID;
                command.ExecuteNonQuery();

                command.CommandText = "delete from TIME_DEPTH_CURVE" + projId + "  where  WELL_ID=" + wli.WellID;
                command.ExecuteNonQuery();

                // Pick-surface names are deleted before the PICK rows for the same reason: the
                // subquery reaches the PICK_SURF_ID values only through this well's PICK rows.
                command.CommandText = string.Format("delete  from VC_PICKSURF_NAME{0} where PICK_SURF_ID in (select PICK_SURF_ID from PICK{0} where WELL_ID ={1}) ",projId,wli.WellID);
                command.ExecuteNonQuery();

                command.CommandText = "delete from PICK" + projId + "  where  WELL_ID=" + wli.WellID;
                command.ExecuteNonQuery();

                myTrans.Commit();
                command.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                if (myTrans != null)
                {
                    // Undoes every delete already run in this call, so the tables stay as they
                    // were before the method started.
                    myTrans.Rollback();
                }
                errMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 根据井头信息删除井头中关联的层位信息
        /// </summary>
        /// <param name="wli">需要删除层位信息的井头信息</param>
        public override bool deletePickHeaderInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            errMsg = "";
            MySqlTransaction myTrans = null;
            try
            {
                if (wli == null)
                {
                    return true;
                }

                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;
                command.Parameters.Clear();

                myTrans = m_refConn.BeginTransaction();
                command.Transaction = myTrans;

                // Removes only the PICK rows of the well; unlike deleteWellHeadInfo, the matching
                // VC_PICKSURF_NAME rows are left in place.
                command.CommandText = "delete from PICK" + projId + "  where  WELL_ID=" + wli.WellID;
                command.ExecuteNonQuery();

                myTrans.Commit();
                command.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                errMsg = ex.Message;
                return false;
            }
        }

        #endregion

        /// <summary>
        /// 导入层位信息
        /// </summary>
        /// <param name="pickInfoStr">备导入的层位信息列表</param>
       
        public override bool importPickHeadInfo(int projId, List<PickLoaderInfo> pickInfoStr, out string errMsg)
        {
            errMsg = "";
            try
            {
                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;
                // Each pick is passed to the stored procedure Insert_Pick; there is no
                // transaction, so picks stored before a later failure stay stored.
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "Insert_Pick";
                // The four parameters are created once with placeholder values and reused; each
                // loop pass only reassigns Value. Their names must match the procedure's parameter
                // names.
                MySqlParameter param_projId = new MySqlParameter("proj_id", MySqlDbType.Int32, 10, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Current, projId);
                command.Parameters.Add(param_projId);
                MySqlParameter param_wellId = new MySqlParameter("well_id", MySqlDbType.Int32, 10, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Current, 0);
                command.Parameters.Add(param_wellId);
                MySqlParameter param_pickName = new MySqlParameter("pick_surf_name", MySqlDbType.VarString, 128, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Current, "");
                command.Parameters.Add(param_pickName);
                MySqlParameter param_pickDept = new MySqlParameter("pick_dept", MySqlDbType.Double, 15, ParameterDirection.Input, true, 0, 0, "", DataRowVersion.Current, 0.0);
                command.Parameters.Add(param_pickDept);

                foreach (PickLoaderInfo pli in pickInfoStr)
                {
                    try
                    {
                        // Picks whose WellID is 0 are skipped without a call to the procedure.
                        if (pli.WellID == 0)
                        {
                            continue;
                        }
                        command.Parameters["proj_id"].Value = projId;
                        command.Parameters["well_id"].Value = pli.WellID;
                        command.Parameters["pick_surf_name"].Value = pli.PickName;
                        command.Parameters["pick_dept"].Value = pli.Dept;

                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // A failing pick is skipped and the loop goes on, so true means the loop
                        // finished, not that every pick was stored. For example, with 5 picks, one
                        // having WellID 0 and one throwing, 3 are inserted and the result is still
                        // true.
                        continue;
                    }
                }
                command.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除层位
        /// </summary>
        /// <param name="nID">层位ID标识</param>
        public override bool deletePickSurf(Int32 nID)
        {
            // Returns false without touching the database when the object is not connected.
            if (!m_bConnected)
            {
                return false;
            }

            try
            {
                MySqlCommand command = m_refConn.CreateCommand();
                // The table suffix comes from the field m_strProjectID rather than an argument, so
                // the delete follows the project currently set on this object. Only the name row
                // is removed, not the PICK rows that refer to the same id.
                string strSQLDel = string.Format("delete from vc_picksurf_name{0} where pick_surf_id={1}", m_strProjectID, nID);
                command.CommandText = strSQLDel;
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure collapses to false; no message is kept.
                return false;
            }
        }
        /// <summary>
        /// 删除层位
        /// </summary>
        /// <param name="strName">层位名</param>
        public override bool deletePickSurf(string strName)
        {
            if (!m_bConnected)
            {
                return false;
            }

            try
            {
                MySqlCommand command = m_refConn.CreateCommand();
                // The name is bound as a parameter, so matching follows the column's collation.
                string strSQLDel = string.Format("delete from vc_picksurf_name{0} where pick_surf_name=@pick_surf_name", m_strProjectID);
                command.CommandText = strSQLDel;
                command.Parameters.Add("@pick_surf_name", strName);
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        #region

        /// <summary>
        /// 根据井头信息删除井头中关联的曲线信息
        /// </summary>
        /// <param name="wli">需要删除曲线信息的井头信息</param>
        public override bool deleteLogCurveInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            errMsg = "";
            MySqlTransaction myTrans = null;
            try
            {
                if (wli == null)
                {
                    return true;
                }

                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;
                command.Parameters.Clear();

                // Both deletes run in one transaction. Curve data goes first because its subquery
                // reaches the VIDs through the LOG_CURVE rows that the second delete removes.
                myTrans = m_refConn.BeginTransaction();
                command.Transaction = myTrans;

                command.CommandText = "delete from LOG_CURVE_DATA" + projId + "  where  VID in (select LOG_CURVE_VID from LOG_CURVE"
                    + projId + "  where  WELL_ID=" + wli.WellID + ")";
                command.ExecuteNonQuery();

                command.CommandText = "delete from LOG_CURVE" + projId + "  where  WELL_ID=" + wli.WellID;
                command.ExecuteNonQuery();

                myTrans.Commit();
                command.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                errMsg = ex.Message;
                return false;
            }
        }


        /// <summary>
        /// 获取井头管理视图里面的层位数据
        /// </summary>
        /// <param name="projId">工区ID</param>
        /// <param name="wellId">井ID</param>
        /// <returns>返回层位数据</returns>
        public override List<WellManageInfo> getWellManageInfo(int projId, int wellId,out string errMsg)
        {
            errMsg="";
            List<WellManageInfo> retList = new List<WellManageInfo>();
            try
            {
                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;

                // The inner join drops picks whose PICK_SURF_ID has no row in VC_PICKSURF_NAME.
                // The well filter sits in the ON clause, which for an inner join limits rows just
                // as WHERE would.
                command.CommandText = string.Format("select p.PICK_SURF_ID, p.PICK_OBS_NO,p.PICK_DEPTH,p.PICK_DATE, vc.PICK_SURF_NAME from PICK{0} p  inner JOIN  VC_PICKSURF_NAME{0} vc ON  p.WELL_ID={1} and p.PICK_SURF_ID=vc.PICK_SURF_ID", projId, wellId);
                MySqlDataReader dataReader = command.ExecuteReader();
                // No is a 1-based position in read order; the query has no ORDER BY, so the
                // numbering follows whatever order the server returns.
                int itr=1;
                while (dataReader.Read())
                {
                    WellManageInfo wmi = new WellManageInfo();
                    wmi.PickSurfId = dataReader.GetInt32(0);
                    wmi.PickObsNo = dataReader.GetInt32(1);
                    wmi.PickDept = dataReader.GetDouble(2);
                    wmi.PickDate = dataReader.GetDateTime(3);
                    wmi.PickName = dataReader.GetString(4);
                    wmi.No = itr;
                    itr++;
                    retList.Add(wmi);
                }
                dataReader.Close();

                command.Dispose();
            }
            catch (Exception ex)
            {
            }
            // Exceptions are swallowed, so on failure the rows read so far are returned and errMsg
            // stays empty.
            return retList;
        }


        /// <summary>
        /// 获取井头管理视图里面的曲线数据
        /// </summary>
        /// <param name="projId">工区ID</param>
        /// <param name="wellId">井ID</param>
        /// <returns>返回曲线数据</returns>
        public override List<LogCurveInfo> getLogCurveInfo(int projId, int wellId,out string errMsg)
        {
            errMsg="";
            List<LogCurveInfo> retList = new List<LogCurveInfo>();
            try
            {
                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;

                // The ordinals read below, 0 to 13, follow this select list exactly; changing the
                // column order requires changing the Get calls too.
                command.CommandText = string.Format("select p.LOG_CURVE_ID, p.LOG_CURVE_NAME_ID,p.LOG_CURVE_VID, p.LOG_CURVE_NAME, p.TOP_DEPTH,p.BASE_DEPTH,p.MIN_VALUE,p.MAX_VALUE,p.DEPTH_MODE,p.DEPTH_UNITS,p.LOG_CURVE_TYPE,p.ACCESS_MODE,p.TOTAL_SAMPLES,p.VALUE_STORAGE_DIRECTION from LOG_CURVE{0} p  where p.WELL_ID={1}", projId, wellId);
                MySqlDataReader dataReader = command.ExecuteReader();
                int itr=1;
                while (dataReader.Read())
                {
                    LogCurveInfo lci = new LogCurveInfo();
                    lci.CurveID = dataReader.GetInt32(0);
                    lci.NameId = dataReader.GetInt32(1);
                    lci.CurveVID = dataReader.GetInt32(2);
                    lci.Name = dataReader.GetString(3);
                    lci.TopDepth = dataReader.GetDouble(4);
                    lci.BaseDepth = dataReader.GetDouble(5);
                    lci.MinValue = dataReader.GetDouble(6);
                    lci.MaxValue = dataReader.GetDouble(7);
                    lci.DeptMode = dataReader.GetInt32(8);
                    lci.DeptUnit = dataReader.GetString(9);
                    lci.LogCurveType = dataReader.GetInt32(10);
                    lci.AccessMode = dataReader.GetInt32(11);
                    lci.DataNums = dataReader.GetInt32(12);
                    lci.StorageDirection = dataReader.GetInt32(13);
                    // No numbers the curves from 1 in read order, for display.
                    lci.No = itr;
                    itr++;
                    retList.Add(lci);
                }
                dataReader.Close();

                command.Dispose();
            }
            catch (Exception ex)
            {

            }
            // As in getWellManageInfo, an exception yields the partial list and an empty errMsg.
            return retList;
        }


        /// <summary>
        /// 获取井头管理视图里面的时深关系数据
        /// </summary>
        /// <param name="projId">工区ID</param>
        /// <param name="wellId">井ID</param>
        /// <returns>返回时深关系数据</returns>
        public override List<TDCurveInfo> getTDCurveInfo(int projId, int wellId,out string errMsg )
        {
            errMsg="";
            List<TDCurveInfo> retList = new List<TDCurveInfo>();
            // Declared outside the try so that the finally block can close the reader even when
            // reading throws.
            MySqlDataReader dataReader = null;
            try
            {
                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;

                command.CommandText = string.Format("select  DEPTH_MODE,TIME_DEPTH_NAME,TOTAL_SAMPLES,DATA from TIME_DEPTH_CURVE{0} where WELL_ID={1}", projId, wellId);
                dataReader = command.ExecuteReader();
                int itr=1;
                while (dataReader.Read())
                {
                    TDCurveInfo tdVur = new TDCurveInfo();
                    // DEPTH_MODE is read as a string here, whereas getLogCurveInfo reads its
                    // DEPTH_MODE as an integer.
                    tdVur.DeptMode = dataReader.GetString(0);
                    tdVur.DataNum = dataReader.GetInt32(2);
                    // The DATA column is taken as raw bytes; decoding them is left to the
                    // TDCurveInfo consumer.
                    tdVur.Data = (byte[])dataReader[3];
                    tdVur.No = itr;
                    itr++;
                    retList.Add(tdVur);
                    
                }
                dataReader.Close();

                command.Dispose();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Closes the reader when an exception skipped the Close inside the try, freeing
                // the shared connection for later commands.
                if (dataReader != null)
                    dataReader.Close();
            }
            return retList;
        }
        #endregion
        /// <summary>
        /// 获取井头管理视图里面的井身轨迹数据
        /// </summary>
        /// <param name="projId">工区ID</param>
        /// <param name="wellId">井ID</param>
        /// <returns>返回井身轨迹数据</returns>
        public override WellPathLoadInfoTwo getWellPathInfo(int projId, int wellId,out string errMsg)
        {
            errMsg="";
            // Stays null when the well has no WELL_POS_DATA row or the query fails.
            WellPathLoadInfoTwo wplit=null;
            try
            {
                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;

                command.CommandText = string.Format("select  DEPTH_FROM,DEPTH_TO,POINT_NUM,DATA_BLOB from WELL_POS_DATA{0} where WELL_ID={1}", projId, wellId);
                MySqlDataReader dataReader = command.ExecuteReader();
                int itr=1;
                while (dataReader.Read())
                {
                    // Each row replaces the previous object, so with several rows only the last
                    // one read is returned, and its No equals the row count. For example, 3 rows
                    // give No = 3.
                    wplit = new WellPathLoadInfoTwo();
                    wplit.No = itr;
                    // DEPTH_FROM and DEPTH_TO are read as single-precision values.
                    wplit.Depth_From = dataReader.GetFloat(0);
                    wplit.Depth_To= dataReader.GetFloat(1);
                    wplit.Point_Num = dataReader.GetInt32(2);
                    wplit.Data_Blob = (byte[])dataReader[3];
                    itr++;
                }
                dataReader.Close();

                command.Dispose();
            }
            catch (Exception ex)
            {
            }
            return wplit;
        }

        #region
        /// <summary>
        /// 导入测井曲线数据
        /// </summary>
        /// <param name="logCurveDataList">探测井曲线数据列表</param>

        public override bool importLogCurveData(int projId, List<LogCurveData> logCurveDataList, out string errMsg)
        {
            errMsg = "";
            MySqlTransaction myTrans = null;
            try
            {
                // A null or empty list is rejected before any transaction is opened.
                if (logCurveDataList == null || logCurveDataList.Count == 0)
                {
                    errMsg = "曲线数据解析失败.";
                    return false;
                }
                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;
                StringBuilder strSQL = new StringBuilder();
                int logId = 0;
                int vId = 0;

                // 先删后写的每条曲线在同一事务中，失败时恢复旧曲线
                myTrans = m_refConn.BeginTransaction();
                command.Transaction = myTrans;

                foreach (LogCurveData lcd in logCurveDataList)
                {
                    try
                    {
                        // Re-importing a curve replaces it. Any curve of the same well whose name
                        // matches case-insensitively is removed first, data before header, because
                        // the data subquery looks up VIDs through the header rows.
                        command.CommandText = "delete from  LOG_CURVE_DATA" + projId + " where vid in (select log_curve_vid from LOG_CURVE" + projId + " where well_id=@well_id and Lower(log_curve_name)=Lower(@log_curve_name) )";
                        command.Parameters.Clear();
                        command.Parameters.Add("@well_id", lcd.WellId);
                        command.Parameters.Add("@log_curve_name", lcd.LogName);
                        command.ExecuteNonQuery();

                        command.CommandText = "delete from LOG_CURVE" + projId + " where well_id=@well_id and Lower(log_curve_name)=Lower(@log_curve_name)";
                        command.Parameters.Clear();
                        command.Parameters.Add("@well_id", lcd.WellId);
                        command.Parameters.Add("@log_curve_name", lcd.LogName);
                        command.ExecuteNonQuery();

                        // getNextID writes its message into errMsg. If either returned string is
                        // not an integer, Int32.Parse throws and the catch below rolls back the
                        // whole batch.
                        string strLogId = getNextID("LOG_CURVE" + projId.ToString(), out errMsg);
                        string strVId = getNextID("LOG_CURVE_DATA" + projId.ToString(), out errMsg);
                        logId = Int32.Parse(strLogId);
                        vId = Int32.Parse(strVId);

                        command.CommandText = "insert into LOG_CURVE" + projId + "(log_curve_id, well_id, log_curve_vid, log_curve_name, top_depth, base_depth, min_value, max_value, invalidate_value, log_curve_type, total_samples, curve_value_increm, log_curve_unit_meas) "
                            + " values(@log_curve_id, @well_id, @log_curve_vid, @log_curve_name, @top_depth, @base_depth, @min_value, @max_value, @invalidate_value, @log_curve_type, @total_samples, @curve_value_increm, @log_curve_unit_meas)";
                        command.Parameters.Clear();
                        command.Parameters.Add("@log_curve_id", logId);
                        command.Parameters.Add("@well_id", lcd.WellId);
                        command.Parameters.Add("@log_curve_vid", vId);

                        command.Parameters.Add("@log_curve_name", lcd.LogName);
                        command.Parameters.Add("@top_depth", lcd.TopDepth);
                        command.Parameters.Add("@base_depth", lcd.BottomDepth);
                        command.Parameters.Add("@min_value", lcd.Min);
                        command.Parameters.Add("@max_value", lcd.Max);
                        command.Parameters.Add("@invalidate_value", lcd.InvalidValue);
                        // Curve type is stored as a code: 1 for a linear curve, 2 otherwise.
                        command.Parameters.Add("@log_curve_type", lcd.IsLinear ? 1 : 2);
                        // total_samples comes from the compressed curve's PointNumber, while
                        // bytes_used below comes from the decompressed length.
                        command.Parameters.Add("@total_samples", lcd.ValueCurve.PointNumber);
                        command.Parameters.Add("@curve_value_increm", lcd.SampleInter);
                        command.Parameters.Add("@log_curve_unit_meas", lcd.Unit);

                        command.ExecuteNonQuery();

                        float[] unCompress = lcd.ValueCurve.decompressToFloatArray();

                        // A curve that fails to decompress aborts the import and rolls back every
                        // curve written so far in this call.
                        if (unCompress == null)
                        {
                            myTrans.Rollback();
                            errMsg = "曲线数据为空.";
                            return false;
                        }
                        // Each float takes 4 bytes in BitConverter's machine byte order. For
                        // example, 250 samples give a 1000-byte blob, and 1000 is stored as
                        // bytes_used.
                        byte[] blob = new byte[unCompress.Length * 4];
                        for (int i = 0; i < unCompress.Length; i++)
                        {
                            BitConverter.GetBytes(unCompress[i]).CopyTo(blob, i * 4);
                        }

                        command.CommandText = "insert into LOG_CURVE_DATA" + projId + "(vid, blk_no, data_type, curve_data_storage_type, bytes_used, blob_data) "
                                            + " values(@vid, @blk_no, @data_type, @curve_data_storage_type, @bytes_used, @blob_data)";

                        command.Parameters.Clear();
                        command.Parameters.Add("@vid", vId);
                        // The whole curve is written as a single block numbered 1.
                        command.Parameters.Add("@blk_no", 1);
                        command.Parameters.Add("@data_type", 5);// 因为数据单位问题 让数据库存储类型赋为FLOAT
                        command.Parameters.Add("@curve_data_storage_type", "lob");
                        command.Parameters.Add("@bytes_used", blob.Length);
                        command.Parameters.Add("@blob_data", blob);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // One failing curve rolls back the entire list, including curves processed
                        // before it, so the import is all or nothing.
                        myTrans.Rollback();
                        errMsg = ex.Message;
                        return false;
                    }
                }
                // Commits once after every curve has been replaced and inserted.
                myTrans.Commit();
                command.Dispose();
                return true;
            }
            catch (Exception ex) { errMsg = ex.Message; return false; }


        }
        /// <summary>
        /// 导入获取具有轨迹的井数据
        /// </summary>
        /// <param name="wplit">井轨迹数据</param>
        public override bool importWellPathData(int projId, WellPathLoadInfoTwo wplit, out string errMsg)
        {
            errMsg = "";
            MySqlCommand command = new MySqlCommand();
            command.Connection = m_refConn;
            StringBuilder strSQL = new StringBuilder();

            try
            {
                // A plain insert: rows already stored for the well remain, and getWellPathInfo
                // returns only the last row it reads.
                command.CommandText = "insert into WELL_POS_DATA" + projId  + "(WELL_ID, DEPTH_FROM, DEPTH_TO, POINT_NUM, DATA_BLOB) "
                                           + " values(@wellId, @dept_from, @dept_to, @point_num, @blob_data)";
                command.Parameters.Clear();
                command.Parameters.Add("@wellId", wplit.WellId);
                command.Parameters.Add("@dept_from", wplit.Depth_From);
                command.Parameters.Add("@dept_to", wplit.Depth_To);
                command.Parameters.Add("@point_num", wplit.Point_Num);
                command.Parameters.Add("@blob_data", wplit.Data_Blob);
            
                command.ExecuteNonQuery();
                command.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return  false;
            }
        }
        /// <summary>
        /// 删除井轨迹数据
        /// </summary>
        /// <param name="wplit">井轨迹数据</param>

        public override bool deleteWellPathData(int projId, WellPathLoadInfoTwo wplit, out string errMsg)
        {
            errMsg = "";
            MySqlCommand command = new MySqlCommand();
            command.Connection = m_refConn;
            try
            {
                // Removes every WELL_POS_DATA row of the well; only WellId is used from wplit.
                command.CommandText = "delete from WELL_POS_DATA" + projId + " where WELL_ID= " + wplit.WellId;
                command.ExecuteNonQuery();
                command.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// 导入时深关系数据
        /// </summary>
        /// <param name="tdi">时深关系数据</param>

        public override bool importTimeDataCurveData(int projId,TDCurveInfo tdi,out string errMsg)
        {
            errMsg = "";
            try
            {
                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;
                StringBuilder strSQL = new StringBuilder();
                
                try
                {

                    //先检查记录是否已经存在
                    command.CommandText = " SELECT COUNT(*) FROM TIME_DEPTH_CURVE" + projId + " WHERE WELL_ID=" + tdi.WellId;

                    // The value -1 remains if no row comes back, and it is treated the same as a
                    // count of 0, so a new row is inserted.
                    int count = -1;
                    MySqlDataReader resultRd = command.ExecuteReader();
                    while (resultRd.Read())
                    {
                        count = resultRd.GetInt32(0);
                    }
                    // The reader must be closed before ExecuteNonQuery can run on the same
                    // connection.
                    resultRd.Close();
                    byte[] data = tdi.Data;
                    command.Parameters.Clear();
                    if (count <= 0)
                    {
                        command.CommandText = "insert into TIME_DEPTH_CURVE" + projId + "( TIME_DEPTH_NAME, WELL_ID, DEPTH_DATUM, TOTAL_SAMPLES,DATA) "
                                            + " values(@TD_curve_name, @wellId, @depthDatum,  @totalSample, @blob_data)";
                        // New rows get the literal name "WellName" rather than the well's name.
                        command.Parameters.Add("@TD_curve_name", "WellName");
                        command.Parameters.Add("@depthDatum", MySqlDbType.Decimal);
                    }
                    else
                    {
                        // The update rewrites DATA and TOTAL_SAMPLES on every row of the well.
                        command.CommandText = "update TIME_DEPTH_CURVE" + projId + " set DATA =@blob_data,TOTAL_SAMPLES=@totalSample where WELL_ID=@wellId";
                    }

                   
                    // These parameters are shared by both statements. TOTAL_SAMPLES receives the
                    // byte length of the data, so an 800-byte blob stores 800, not a point count.
                    command.Parameters.Add("@totalSample", data.Length);
                    command.Parameters.Add("@wellId", tdi.WellId);
                    command.Parameters.Add("@blob_data", data);
                    command.ExecuteNonQuery();

                }
                catch (Exception ex)
                {
                    errMsg = ex.Message;
                    return false;
                }
                

                // Reached only when the inner try succeeded, since its catch returns early.
                command.Dispose();
                return true;
            }
            catch (Exception ex) { errMsg = ex.Message; return false; }

        }
        /// <summary>
        /// 删除时深关系数据
        /// </summary>
        /// <param name="tdi">时深关系数据</param>

        public override bool deleteTimeDataCurveData(int projId, TDCurveInfo tdi, out string errMsg)
        {

            errMsg = "";
            try
            {
                MySqlCommand command = new MySqlCommand();
                command.Connection = m_refConn;
                StringBuilder strSQL = new StringBuilder();

                // Deletes every time-depth row of the well; only WellId is used from tdi.
                command.CommandText =  " delete FROM TIME_DEPTH_CURVE" + projId + " WHERE WELL_ID=" + tdi.WellId ;
                command.ExecuteNonQuery();

                command.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }

        }
        #endregion
        /// <summary>
        /// 更新地震体头信息表
        /// </summary>
        /// <param name="id">地震体的Id</param>
        /// <param name="pGSeisLoadParameter">地震体加载参数</param>
        public override bool updateSegyInfo(string id, GSeisLoadParameter pGSeisLoadParameter, out string errMsg)
        {
            errMsg = "";
            try
            {
                // Most values are formatted straight into the SQL text, and area and boundary are
                // written as empty strings. boundarybox and se_id are bound as the parameters
                // added below.
                string strSQL = string.Format("update socketexplorer_segy set se_size={0}, samplerate={1}, samplenum={2},tracenum={3},starttime={4},endtime={5},area='{6}',inlineazimuth={7},crosslineazimuth={8}, demision={9},dataformat={10},cdp_distance={11},line_distance={12},inlinenum={13},crosslinenum={14},centerx={15},centery={16},boundary='{17}',inlineMin={18},inlineMax={19},crosslineMin={20},crosslineMax={21},boundarybox=@boundarybox,loadedtracetimes={23},loadedtracetimee={24},tracedata_in_db={25},ori_x={26},ori_y={27} where se_id=@se_id"
                    , pGSeisLoadParameter.intFileSize, pGSeisLoadParameter.intReSampleInterval, pGSeisLoadParameter.intReSampleNumber,
                            pGSeisLoadParameter.traceNumber, pGSeisLoadParameter.startTime, pGSeisLoadParameter.endTime, "",
                             pGSeisLoadParameter.azimathInline, pGSeisLoadParameter.azimathCrossline, pGSeisLoadParameter.demision,
                             pGSeisLoadParameter.dataType, pGSeisLoadParameter.cdpdistance, pGSeisLoadParameter.linedistance,
                             pGSeisLoadParameter.InlineNumber, pGSeisLoadParameter.CrosslineNumber, pGSeisLoadParameter.centerx,
                             pGSeisLoadParameter.centery, "",
                             pGSeisLoadParameter.inlineMin, pGSeisLoadParameter.inlineMax, pGSeisLoadParameter.crosslineMin,
                             pGSeisLoadParameter.crosslineMax, pGSeisLoadParameter.boundarybox, pGSeisLoadParameter.dbload_startTime,
                             pGSeisLoadParameter.dbload_endTime, pGSeisLoadParameter.tracedata_in_db, pGSeisLoadParameter.ori_x,
                             pGSeisLoadParameter.ori_y, id);
                MySqlCommand command = new MySqlCommand(strSQL, m_refConn);
                command.Parameters.Add("@boundarybox", pGSeisLoadParameter.boundarybox);
                command.Parameters.Add("@se_id", id);
                command.ExecuteNonQuery();
                // The affected-row count is not checked, so true is returned even when no row
                // matches se_id.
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
