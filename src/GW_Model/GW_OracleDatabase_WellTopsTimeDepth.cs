/*
 * Reads and writes well data kept in per-project Oracle tables through the shared connection
 * m_refConn: formation picks joined with their surface names, deviation surveys and time-depth
 * curves, plus wavelets from a single WAVELET table. Every method first checks m_bConnected and
 * returns false when it is not set; each read opens a reader, copies rows into caller-supplied
 * lists or values, and then closes the reader. Overloads that take nProjectID build table names
 * from that number, while the others append the m_strProjectID field, so that field must be set
 * before those run. Curve samples, deviation points and wavelet amplitudes are stored as packed
 * 4-byte floats in binary columns and unpacked with BitConverter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Windows;
using System.Text;
using Microsoft.Win32;

using System.Windows.Forms;
using GW_Util;
using System.Drawing;
using System.Drawing.Drawing2D;
using Devart.Data.Oracle;

namespace GW_Model
{
    public partial class GW_OracleDatabase : GW_Database
    {
        #region 井数

     
        /// <summary>
        /// Fills the list with one entry per pick of the well that has a depth, joining
        /// pick&lt;project&gt; to vc_picksurf_name&lt;project&gt; on pick_surf_id to get the
        /// surface name. Returns true only when at least one pick was added, so a well whose picks
        /// all lack a depth reports false with an empty list.
        /// </summary>
        public override bool getWellTops(int nProjectID, int nWellID, ref List<gw_well_top_data> lstWellTops)
        {

            if (false == m_bConnected)
                return false;
            if (null == lstWellTops)
                return false;
            // The list is cleared before the query, so a false result leaves it empty rather than
            // holding entries from an earlier call.
            lstWellTops.Clear();
            OracleCommand refCmd = m_refConn.CreateCommand();
            // The tables are split by project through a numeric suffix: project 7 reads pick7
            // joined with vc_picksurf_name7.
            string strlocalTblNamePick = "pick" + nProjectID.ToString();//为了避免重名
            string strlocalTblNamePickSurf = "vc_picksurf_name" + nProjectID.ToString();
            string strCmd = "select well_id,a.pick_surf_id,b.pick_surf_name,pick_depth,pick_depth_ouom,PICK_DATE,CREATE_DATE,UPDATE_DATE from " + strlocalTblNamePick + " a join " + strlocalTblNamePickSurf + "  b on a.pick_surf_id = b.pick_surf_id where well_id =" + nWellID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            while (dataReader.Read())
            {
                // A value type filled field by field; C# requires every field to be assigned
                // before it is passed to Add, so a new field on gw_well_top_data must also be set
                // here, and Add stores a copy.
                gw_well_top_data well_Top;
                well_Top.m_nPickSurfID = dataReader.GetInt32("pick_surf_id");
                well_Top.m_nWellID = dataReader.GetInt32("well_id");
                well_Top.m_strTopName = dataReader.GetString("pick_surf_name");

                well_Top.m_str_Pick_Depth_Ouom=dataReader.GetString("pick_depth_ouom");


                // Rows whose pick_depth is null are dropped entirely rather than added with a
                // default depth.
                if (false == dataReader.IsDBNull("pick_depth"))
                {
                    well_Top.m_fDepth = dataReader.GetFloat("pick_depth");
                    // Any exception while reading a date, such as a null column, falls back to the
                    // current time instead of aborting the whole load.
                    try
                    {
                        well_Top.m_refPickDate = dataReader.GetDateTime("PICK_DATE");
                    }
                    catch (Exception)
                    {
                        well_Top.m_refPickDate = System.DateTime.Now;
                    }
                    try
                    {
                        well_Top.m_refCreateDate = dataReader.GetDateTime("CREATE_DATE");
                    }
                    catch (Exception)
                    {
                        well_Top.m_refCreateDate = System.DateTime.Now;
                    }
                    try
                    {
                        well_Top.m_refUpdateDate = dataReader.GetDateTime("UPDATE_DATE");
                    }
                    catch (Exception)
                    {
                        well_Top.m_refUpdateDate = System.DateTime.Now;
                    }
                    //Pick的显示属性 
                    well_Top.m_refColor = Color.Red;
                    // Display settings are not read from the tables; every loaded pick gets the
                    // same fixed style: red line, blue label, 12-point font, solid line of width 2
                    // and length 20.
                    well_Top.m_bShow = true;
                    well_Top.m_refNameColor = Color.Blue;
                    well_Top.m_nFontSize = 12;
                    well_Top.m_enumLineStyle = DashStyle.Solid;
                    well_Top.m_fLineWidth = 2.0f;
                    well_Top.m_nLineLength = 20;
                    lstWellTops.Add(well_Top);
                }
            }
            dataReader.Close();
            return lstWellTops.Count > 0;
        }

        /// <summary>
        /// Same query and mapping as the overload that takes a project number, but the table suffix
        /// comes from m_strProjectID; the two bodies must be kept in step when either changes.
        /// </summary>
        public override bool getWellTops(int nWellID, ref List<gw_well_top_data> lstWellTops)
        {
            if (false == m_bConnected)
                return false;
            if (null == lstWellTops)
                return false;
            lstWellTops.Clear();
            OracleCommand refCmd = m_refConn.CreateCommand();
            string strlocalTblNamePick = "pick" + m_strProjectID;//为了避免重名
            string strlocalTblNamePickSurf = "vc_picksurf_name" + m_strProjectID;
            string strCmd = "select well_id,a.pick_surf_id,b.pick_surf_name,pick_depth,pick_depth_ouom,PICK_DATE,CREATE_DATE,UPDATE_DATE from " + strlocalTblNamePick + " a join " + strlocalTblNamePickSurf + "  b on a.pick_surf_id = b.pick_surf_id where well_id =" + nWellID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            while (dataReader.Read())
            {
                gw_well_top_data well_Top;
                well_Top.m_nPickSurfID = dataReader.GetInt32("pick_surf_id");
                well_Top.m_nWellID = dataReader.GetInt32("well_id");
                well_Top.m_strTopName = dataReader.GetString("pick_surf_name");

                well_Top.m_str_Pick_Depth_Ouom = dataReader.GetString("pick_depth_ouom");


                if (false == dataReader.IsDBNull("pick_depth"))
                {
                    well_Top.m_fDepth = dataReader.GetFloat("pick_depth");
                    try
                    {
                        well_Top.m_refPickDate = dataReader.GetDateTime("PICK_DATE");
                    }
                    catch (Exception)
                    {
                        well_Top.m_refPickDate = System.DateTime.Now;
                    }
                    try
                    {
                        well_Top.m_refCreateDate = dataReader.GetDateTime("CREATE_DATE");
                    }
                    catch (Exception)
                    {
                        well_Top.m_refCreateDate = System.DateTime.Now;
                    }
                    try
                    {
                        well_Top.m_refUpdateDate = dataReader.GetDateTime("UPDATE_DATE");
                    }
                    catch (Exception)
                    {
                        well_Top.m_refUpdateDate = System.DateTime.Now;
                    }
                    //Pick的显示属性 
                    well_Top.m_refColor = Color.Red;
                    well_Top.m_bShow = true;
                    well_Top.m_refNameColor = Color.Blue;
                    well_Top.m_nFontSize = 12;
                    well_Top.m_enumLineStyle = DashStyle.Solid;
                    well_Top.m_fLineWidth = 2.0f;
                    well_Top.m_nLineLength = 20;
                    lstWellTops.Add(well_Top);
                }
            }
            dataReader.Close();
            return lstWellTops.Count > 0;
        }

        #endregion

        #region 井偏
        /// <summary>
        /// Clears refWellDev and appends every point from each well_pos_data&lt;project&gt; row of
        /// the well, then records the min and max TVD and MD. Returns false with nothing loaded
        /// when no row, or only empty blobs, come back.
        /// </summary>
        public override bool getWellDeviation(int nWellID, ref GW_WellDeviation refWellDev)
        {
            if (false == m_bConnected)
                return false;
            if (null == refWellDev)
                return false;
            refWellDev.clearWellDeviation();

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select well_id,depth_from,depth_to,point_num,data_blob from well_pos_data" + m_strProjectID + " where well_id =" + nWellID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            while (dataReader.Read())
            {
                float fMinMD, fMaxMD;
                fMinMD = dataReader.GetFloat("depth_from");
                fMaxMD = dataReader.GetFloat("depth_to");
                int nPointNum;
                nPointNum = dataReader.GetInt32("point_num");

                // data_blob packs 16 bytes per point: X, Y, TVD and MD as floats in host byte
                // order. A 32-byte blob yields two points, read at offsets 0 and 16.
                byte[] blob = (byte[])dataReader["data_blob"];

                for (int i = 0; i < blob.Length; i += 16)
                {
                    gw_well_deviation_data wellDeviation;
                    wellDeviation.m_fX = BitConverter.ToSingle(blob, i);
                    wellDeviation.m_fY = BitConverter.ToSingle(blob, i + 4);
                    wellDeviation.m_fTVD = BitConverter.ToSingle(blob, i + 8);
                    wellDeviation.m_fMD = BitConverter.ToSingle(blob, i + 12);
                    refWellDev.addWellDeviation(wellDeviation);
                }

            }
            dataReader.Close();

            // Min and max come from the first and last points in the order they were appended, not
            // from a scan, so they match the true range only when the stored points run from
            // shallow to deep.
            if (refWellDev.getWellDeviationCount() > 0)
            {
                gw_well_deviation_data data;
                refWellDev.getWellDeviation(0, out data);
                refWellDev.setMinTVD(data.m_fTVD);
                refWellDev.setMinMD(data.m_fMD);

                // Index Count - 1 is the last point appended across all rows, in the order the
                // reader returned them.
                refWellDev.getWellDeviation(refWellDev.getWellDeviationCount() - 1, out data);
                refWellDev.setMaxTVD(data.m_fTVD);
                refWellDev.setMaxMD(data.m_fMD);
            }

            return refWellDev.getWellDeviationCount() > 0;
        }


        #endregion

        #region  时深关系
        /// <summary>
        /// Lists the header of every time-depth curve of the well from
        /// TIME_DEPTH_CURVE&lt;project&gt; without its sample blob; the samples of one returned ID
        /// are fetched separately with getTimeDepth.
        /// </summary>
        public override bool getTimeDepthInfo(int nProjectID, int nWellID, ref List<gw_time_depth_info> lstTimeDepthInfo)
        {
            if (false == m_bConnected)
                return false;
            if (null == lstTimeDepthInfo)
                return false;
            lstTimeDepthInfo.Clear();

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select time_depth_id,well_id,checkshot_flag,depth_datum,depth_mode,shift_value,source_depth,source_offset,time_depth_name,total_samples,bytes_used,time_unit,depth_unit,invalid_value from TIME_DEPTH_CURVE" + nProjectID.ToString() + " where well_id = " + nWellID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            while (dataReader.Read())
            {
                gw_time_depth_info objInfo;
                objInfo.m_nID = dataReader.GetInt32("time_depth_id");
                objInfo.m_nWellID = dataReader.GetInt32("well_id");
                objInfo.m_nCheckShotFlag = dataReader.GetInt32("checkshot_flag");
                // Only a null datum is mapped to 0; the remaining columns are read without null
                // checks.
                objInfo.m_fDepthDatum = dataReader.IsDBNull("depth_datum") ? 0 : dataReader.GetFloat("depth_datum");
                objInfo.m_strDepthMode = dataReader.GetString("depth_mode");
                objInfo.m_fShiftValue = dataReader.GetFloat("shift_value");
                objInfo.m_fSourceDepth = dataReader.GetFloat("source_depth");
                objInfo.m_fSourceOffset = dataReader.GetFloat("source_offset");
                objInfo.m_strName = dataReader.GetString("time_depth_name");
                objInfo.m_nTotalSamples = dataReader.GetInt32("total_samples");
                objInfo.m_nBytesUsed = dataReader.GetInt32("bytes_used");
                objInfo.m_nTimeUnit = dataReader.GetInt32("time_unit");
                objInfo.m_nDepthUnit = dataReader.GetInt32("depth_unit");
                // invalid_value is read as an integer and stored in the float field.
                objInfo.m_fInvalid = dataReader.GetInt32("invalid_value");
                lstTimeDepthInfo.Add(objInfo);
            }
            dataReader.Close();
            return lstTimeDepthInfo.Count > 0;
        }

        /// <summary>
        /// Same query and mapping as the project-number overload, with the table suffix taken from
        /// m_strProjectID.
        /// </summary>
        public override bool getTimeDepthInfo(int nWellID, ref List<gw_time_depth_info> lstTimeDepthInfo)
        {
            if (false == m_bConnected)
                return false;
            if (null == lstTimeDepthInfo)
                return false;
            lstTimeDepthInfo.Clear();

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select time_depth_id,well_id,checkshot_flag,depth_datum,depth_mode,shift_value,source_depth,source_offset,time_depth_name,total_samples,bytes_used,time_unit,depth_unit,invalid_value from TIME_DEPTH_CURVE" + m_strProjectID + " where well_id = " + nWellID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            while (dataReader.Read())
            {
                gw_time_depth_info objInfo;
                objInfo.m_nID = dataReader.GetInt32("time_depth_id");
                objInfo.m_nWellID = dataReader.GetInt32("well_id");
                objInfo.m_nCheckShotFlag = dataReader.GetInt32("checkshot_flag");
                objInfo.m_fDepthDatum = dataReader.IsDBNull("depth_datum") ? 0 : dataReader.GetFloat("depth_datum");
                objInfo.m_strDepthMode = dataReader.GetString("depth_mode");
                objInfo.m_fShiftValue = dataReader.GetFloat("shift_value");
                objInfo.m_fSourceDepth = dataReader.GetFloat("source_depth");
                objInfo.m_fSourceOffset = dataReader.GetFloat("source_offset");
                objInfo.m_strName = dataReader.GetString("time_depth_name");
                objInfo.m_nTotalSamples = dataReader.GetInt32("total_samples");
                objInfo.m_nBytesUsed = dataReader.GetInt32("bytes_used");
                objInfo.m_nTimeUnit = dataReader.GetInt32("time_unit");
                objInfo.m_nDepthUnit = dataReader.GetInt32("depth_unit");
                objInfo.m_fInvalid = dataReader.GetInt32("invalid_value");
                lstTimeDepthInfo.Add(objInfo);
            }
            dataReader.Close();
            return lstTimeDepthInfo.Count > 0;
        }

        /// <summary>
        /// Fills objInfo from the first row matching both the well and the curve ID and returns
        /// true, or returns false when none matches. The query does not select time_unit,
        /// depth_unit or invalid_value, so those fields of objInfo keep whatever the caller passed
        /// in.
        /// </summary>
        public override bool getTimeDepthInfo(int nProjectID, int nWellID, int nTimeDepthID, ref gw_time_depth_info objInfo)
        {
            if (false == m_bConnected)
                return false;
            bool bRet = false;

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select time_depth_id,well_id,checkshot_flag,depth_datum,depth_mode,shift_value,source_depth,source_offset,time_depth_name,total_samples,bytes_used from TIME_DEPTH_CURVE" + nProjectID.ToString() + " where well_id = " + nWellID.ToString() + " and time_depth_id=" + nTimeDepthID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            while (dataReader.Read())
            {
                objInfo.m_nID = dataReader.GetInt32("time_depth_id");
                objInfo.m_nWellID = dataReader.GetInt32("well_id");
                objInfo.m_nCheckShotFlag = dataReader.GetInt32("checkshot_flag");
                objInfo.m_fDepthDatum = dataReader.IsDBNull("depth_datum") ? 0 : dataReader.GetFloat("depth_datum");
                objInfo.m_strDepthMode = dataReader.GetString("depth_mode");
                objInfo.m_fShiftValue = dataReader.GetFloat("shift_value");
                objInfo.m_fSourceDepth = dataReader.GetFloat("source_depth");
                objInfo.m_fSourceOffset = dataReader.GetFloat("source_offset");
                objInfo.m_strName = dataReader.GetString("time_depth_name");
                objInfo.m_nTotalSamples = dataReader.GetInt32("total_samples");
                objInfo.m_nBytesUsed = dataReader.GetInt32("bytes_used");
                bRet = true;
                // Only the first matching row is copied; the break leaves any further rows unread.
                break;
            }
            dataReader.Close();
            return bRet;
        }

        /// <summary>
        /// Same single-curve lookup as the project-number overload, with the table suffix taken
        /// from m_strProjectID; the unit and invalid-value fields are likewise left untouched.
        /// </summary>
        public override bool getTimeDepthInfo(int nWellID, int nTimeDepthID, ref gw_time_depth_info objInfo)
        {
            if (false == m_bConnected)
                return false;
            bool bRet = false;

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select time_depth_id,well_id,checkshot_flag,depth_datum,depth_mode,shift_value,source_depth,source_offset,time_depth_name,total_samples,bytes_used from TIME_DEPTH_CURVE" + m_strProjectID + " where well_id = " + nWellID.ToString() + " and time_depth_id=" + nTimeDepthID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            while (dataReader.Read())
            {
                objInfo.m_nID = dataReader.GetInt32("time_depth_id");
                objInfo.m_nWellID = dataReader.GetInt32("well_id");
                objInfo.m_nCheckShotFlag = dataReader.GetInt32("checkshot_flag");
                objInfo.m_fDepthDatum = dataReader.IsDBNull("depth_datum") ? 0 : dataReader.GetFloat("depth_datum");
                objInfo.m_strDepthMode = dataReader.GetString("depth_mode");
                objInfo.m_fShiftValue = dataReader.GetFloat("shift_value");
                objInfo.m_fSourceDepth = dataReader.GetFloat("source_depth");
                objInfo.m_fSourceOffset = dataReader.GetFloat("source_offset");
                objInfo.m_strName = dataReader.GetString("time_depth_name");
                objInfo.m_nTotalSamples = dataReader.GetInt32("total_samples");
                objInfo.m_nBytesUsed = dataReader.GetInt32("bytes_used");
                bRet = true;
                break;
            }
            dataReader.Close();
            return bRet;
        }

        /// <summary>
        /// Unpacks the data blob of one curve into (time, depth) pairs appended to the cleared
        /// list, reading at most one row.
        /// </summary>
        public override bool getTimeDepth(int nProjectID, int nWellID, int nTimeDepthID, ref List<gw_time_depth_data> lstTimeDepth)
        {
            if (false == m_bConnected)
                return false;
            if (null == lstTimeDepth)
                return false;

            lstTimeDepth.Clear();

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select total_samples,data from TIME_DEPTH_CURVE" + nProjectID.ToString() + " where well_id = " + nWellID.ToString() + " and time_depth_id = " + nTimeDepthID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            bool bRet = true;
            while (dataReader.Read())
            {
                int nDataLen = 0;
                nDataLen = dataReader.GetInt32("total_samples");
                // total_samples holds a byte count, as addTimeDepth writes Count * 8, so a value
                // below 8 means not even one pair and the load stops with false.
                if (nDataLen < 8)
                {
                    bRet = false;
                    break;
                }
                byte[] blob = (byte[])dataReader["data"];

                // Each pair is 8 bytes, the time float then the depth float: a 24-byte blob gives
                // three pairs at offsets 0, 8 and 16. The loop is bounded by the blob length, not
                // by total_samples.
                for (int i = 0; i < blob.Length; i += 8)
                {
                    float fTime, fDepth;
                    fTime = BitConverter.ToSingle(blob, i);
                    fDepth = BitConverter.ToSingle(blob, i + 4);
                    lstTimeDepth.Add(new gw_time_depth_data(fTime, fDepth));
                }
                bRet = true;
                break;
            }
            dataReader.Close();
            return bRet;
        }

        /// <summary>
        /// Same unpacking as the project-number overload, with the table suffix taken from
        /// m_strProjectID.
        /// </summary>
        public override bool getTimeDepth(int nWellID, int nTimeDepthID, ref List<gw_time_depth_data> lstTimeDepth)
        {
            if (false == m_bConnected)
                return false;
            if (null == lstTimeDepth)
                return false;

            lstTimeDepth.Clear();

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select total_samples,data from TIME_DEPTH_CURVE" + m_strProjectID + " where well_id = " + nWellID.ToString() + " and time_depth_id = " + nTimeDepthID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            bool bRet = true;
            while (dataReader.Read())
            {
                int nDataLen = 0;
                nDataLen = dataReader.GetInt32("total_samples");
                if (nDataLen < 8)
                {
                    bRet = false;
                    break;
                }
                byte[] blob = (byte[])dataReader["data"];

                for (int i = 0; i < blob.Length; i += 8)
                {
                    float fTime, fDepth;
                    fTime = BitConverter.ToSingle(blob, i);
                    fDepth = BitConverter.ToSingle(blob, i + 4);
                    lstTimeDepth.Add(new gw_time_depth_data(fTime, fDepth));
                }
                bRet = true;
                break;
            }
            dataReader.Close();
            return bRet;
        }

        /// <summary>
        /// Inserts one curve header and its packed samples into
        /// TIME_DEPTH_CURVE&lt;m_strProjectID&gt;. When objInfo.m_nID is -1 a new ID is drawn from
        /// time_depth_seq, otherwise the given ID is used, and the ID written is returned through
        /// nID. objInfo is a value-type copy, so the caller's struct does not receive the new ID.
        /// </summary>
        public override bool addTimeDepth(gw_time_depth_info objInfo, List<gw_time_depth_data> lstData, out int nID)
        {
            // nID is an out parameter and must be assigned before the early returns; on those
            // paths it echoes the incoming ID.
            nID = objInfo.m_nID;
            if (false == m_bConnected)
                return false;
            if (null == lstData)
                return false;
            if (lstData.Count == 0)
                return false;

            string strCmd;
            OracleCommand refCmd = m_refConn.CreateCommand();

            //先判断该oracle中是否存在time_depth_seq序列，不存在则创建一个
            strCmd = "create sequence time_depth_seq increment by 1 start with 1";
            refCmd.CommandText = strCmd;
            // The sequence is created on each call so that it exists before use; when it already
            // exists the statement throws and the exception is ignored, as is any other failure of
            // this step.
            try
            {
                refCmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {

            }
            if (-1 == objInfo.m_nID)
            {
                // dual is Oracle's one-row table, so this yields exactly one next sequence value.
                strCmd = "select time_depth_seq.nextval from dual";
                refCmd.CommandText = strCmd;
                OracleDataReader dataReader = refCmd.ExecuteReader();
                int nNewID = -1;
                // If no value comes back, nNewID stays -1, the insert below is skipped and the
                // method returns false.
                if (dataReader.Read())
                {
                    nNewID = dataReader.GetInt32(0);
                }
                dataReader.Close();
                nID = nNewID;//新编号取得
            }
            else
            {
                nID = objInfo.m_nID;
            }

            if (nID != -1)
            {
                // Sets the ID on the local copy so the bind parameters below use the drawn or
                // given ID.
                objInfo.m_nID = nID;
                strCmd = "insert into TIME_DEPTH_CURVE" + m_strProjectID + "(time_depth_id, well_id, checkshot_flag, depth_datum,depth_mode,shift_value,source_depth,source_offset,time_depth_name,total_samples,bytes_used,data) values(:time_depth_id, :well_id, :checkshot_flag, :depth_datum, :depth_mode, :shift_value, :source_depth, :source_offset, :time_depth_name,:total_samples,:bytes_used,:data)";
                refCmd.CommandText = strCmd;
                // Values go in as bind parameters matched by the :name placeholders in the insert
                // text.
                refCmd.Parameters.Add(new OracleParameter(":time_depth_id", objInfo.m_nID));
                refCmd.Parameters.Add(new OracleParameter(":well_id", objInfo.m_nWellID));
                refCmd.Parameters.Add(new OracleParameter(":checkshot_flag", objInfo.m_nCheckShotFlag));
                refCmd.Parameters.Add(new OracleParameter(":depth_datum", objInfo.m_fDepthDatum));
                refCmd.Parameters.Add(new OracleParameter(":depth_mode", objInfo.m_strDepthMode));
                refCmd.Parameters.Add(new OracleParameter(":shift_value", objInfo.m_fShiftValue));
                refCmd.Parameters.Add(new OracleParameter(":source_depth", objInfo.m_fSourceDepth));
                refCmd.Parameters.Add(new OracleParameter(":source_offset", objInfo.m_fSourceOffset));
                refCmd.Parameters.Add(new OracleParameter(":time_depth_name", objInfo.m_strName));
                // total_samples is written as the byte size, Count * 8, which is the value
                // getTimeDepth tests against 8; two samples give 16.
                refCmd.Parameters.Add(new OracleParameter(":total_samples", lstData.Count * 8));
                // The blob holds 8 bytes per sample, the time float followed by the depth float in
                // host byte order; nLenEnd is the write cursor and ends equal to blob.Length.
                byte[] blob = new byte[4 * lstData.Count * 2];
                int nLenEnd = 0;
                for (int i = 0; i < lstData.Count; i++)
                {
                    byte[] byTime = BitConverter.GetBytes(lstData[i].m_fTime);
                    int j;
                    for (j = 0; j < byTime.Length; j++)
                    {
                        blob[nLenEnd] = byTime[j];
                        nLenEnd++;
                    }
                    byte[] byDepth = BitConverter.GetBytes(lstData[i].m_fDepth);
                    for (int k = 0; k < byDepth.Length; k++)
                    {
                        blob[nLenEnd] = byDepth[k];
                        nLenEnd++;
                    }
                }
                // bytes_used equals total_samples here, since both are Count * 8.
                refCmd.Parameters.Add(new OracleParameter(":bytes_used", blob.Length));
                refCmd.Parameters.Add(new OracleParameter(":data", blob));

                // A failed insert is shown to the user in a message box and reported as false; an
                // Oracle sequence value already drawn above is not given back.
                try
                {
                    refCmd.ExecuteNonQuery();
                }
                catch (System.Exception ee)
                {
                    MessageBox.Show(ee.Message);
                    return false;
                }
            }
            return nID != -1;//未取得编号时没有写入
        }

        /// <summary>
        /// Deletes the curve row matching both the ID and the well ID of objInfo. An exception from
        /// the delete is caught and true is returned in every case, so a true result does not
        /// confirm that a row was removed.
        /// </summary>
        public override bool deleteTimeDepth(gw_time_depth_info objInfo)
        {
            if (false == m_bConnected)
                return false;
            string strCmd;
            OracleCommand refCmd = m_refConn.CreateCommand();
            strCmd = "delete from TIME_DEPTH_CURVE" + m_strProjectID + " where time_depth_id=" + objInfo.m_nID.ToString() + " and well_id=" + objInfo.m_nWellID.ToString();
            refCmd.CommandText = strCmd;
            try
            {
                refCmd.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Replaces a curve by deleting the row for objInfo's ID and well, then inserting again
        /// with the same header and the new samples; a non -1 m_nID keeps its ID, while -1 gets a
        /// fresh one from the sequence. The result and nID come from addTimeDepth alone.
        /// </summary>
        public override bool modifyTimeDepth(gw_time_depth_info objInfo, List<gw_time_depth_data> lstData, out int nID)
        {
            deleteTimeDepth(objInfo);
            return addTimeDepth(objInfo, lstData, out nID);
        }

        /// <summary>
        /// True when at least one curve of the well already has exactly this name; the name is
        /// bound as a parameter rather than placed in the SQL text.
        /// </summary>
        public override bool isExistedTimeDepth(int nWellID, string strName)
        {
            if (false == m_bConnected)
                return false;

            bool bExist = false;

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select count(*) as RecNum from TIME_DEPTH_CURVE" + m_strProjectID + " where well_id=" + nWellID.ToString() + " and time_depth_name = :time_depth_name";
            refCmd.CommandText = strCmd;
            refCmd.Parameters.Add(new OracleParameter(":time_depth_name", strName));
            OracleDataReader dataReader = refCmd.ExecuteReader();
            while (dataReader.Read())
            {
                // count(*) returns a single row, so the loop runs once; the count is read as a
                // string and converted.
                bExist = Convert.ToInt32(dataReader.GetString("RecNum")) > 0;
            }
            dataReader.Close();
            return bExist;
        }

        #endregion

        #region 地震子波
        /// <summary>
        /// Loads the header of every wavelet in the WAVELET table, which carries no project suffix,
        /// so the result does not depend on m_strProjectID. Null numeric columns get defaults: -1
        /// for survey and wavelet IDs, 0 for start, stop, sample count and mf, 1 for step, sample
        /// rate and max, and -1 for min. groupname and name are read without a null check.
        /// </summary>
        public override bool getWaveletInfo(ref List<gw_wavelet_info> lstInfo)
        {
            if (false == m_bConnected)
                return false;

            if (null == lstInfo)
                return false;
            lstInfo.Clear();

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select surveyid,groupname,id,name,startidx,stopidx,step,min_v,max_v,samplerate,samplenum,mf from WAVELET";
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            while (dataReader.Read())
            {
                gw_wavelet_info objInfo;
                if (dataReader.IsDBNull("surveyid"))
                {
                    // A null surveyid is returned as -1; the SQL equality in getWaveletData does
                    // not match a null column, so such a row cannot be fetched there by passing
                    // -1.
                    objInfo.m_nSurveyID = -1;
                }
                else
                {
                    objInfo.m_nSurveyID = dataReader.GetInt32("surveyid");
                }
                objInfo.m_strGroupName = dataReader.GetString("groupname");
                if (dataReader.IsDBNull("id"))
                {
                    objInfo.m_nID = -1;
                }
                else
                {
                    objInfo.m_nID = dataReader.GetInt32("id");
                }
                objInfo.m_strName = dataReader.GetString("name");
                if (dataReader.IsDBNull("startidx"))
                {
                    objInfo.m_fStartIdx = 0;
                }
                else
                {
                    objInfo.m_fStartIdx = dataReader.GetFloat("startidx");
                }
                if (dataReader.IsDBNull("stopidx"))
                {
                    objInfo.m_fStopIdx = 0;
                }
                else
                {
                    objInfo.m_fStopIdx = dataReader.GetFloat("stopidx");
                }

                if (dataReader.IsDBNull("step"))
                {
                    objInfo.m_fStep = 1;
                }
                else
                {
                    objInfo.m_fStep = dataReader.GetFloat("step");
                }

                // With no stored range the amplitude limits default to the symmetric pair -1 and
                // 1.
                if (dataReader.IsDBNull("min_v"))
                {
                    objInfo.m_fMinValue = -1;
                }
                else
                {
                    objInfo.m_fMinValue = dataReader.GetFloat("min_v");
                }
                if (dataReader.IsDBNull("max_v"))
                {
                    objInfo.m_fMaxValue = 1;
                }
                else
                {
                    objInfo.m_fMaxValue = dataReader.GetFloat("max_v");
                }
                if (dataReader.IsDBNull("samplerate"))
                {
                    objInfo.m_fSampleRate = 1;
                }
                else
                {
                    objInfo.m_fSampleRate = dataReader.GetFloat("samplerate");
                }
                if (dataReader.IsDBNull("samplenum"))
                {
                    objInfo.m_nSampleNum = 0;
                }
                else
                {
                    objInfo.m_nSampleNum = dataReader.GetInt32("samplenum");
                }
                if (dataReader.IsDBNull("mf"))
                {
                    objInfo.m_fMF = 0;
                }
                else
                {
                    objInfo.m_fMF = dataReader.GetFloat("mf");
                }
                lstInfo.Add(objInfo);
            }
            dataReader.Close();
            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Unpacks the datablob of the wavelet with this survey and wavelet ID into floats; a
        /// 12-byte blob gives three values. A blob shorter than 4 bytes returns false, and only the
        /// first matching row is read.
        /// </summary>
        public override bool getWaveletData(int nSurveyID, int nWaveletID, ref List<float> lstData)
        {
            if (false == m_bConnected)
                return false;
            if (null == lstData)
                return false;

            lstData.Clear();

            OracleCommand refCmd = m_refConn.CreateCommand();
            string strCmd = "select datablob from WAVELET where surveyid=" + nSurveyID.ToString() + " and id = " + nWaveletID.ToString();
            refCmd.CommandText = strCmd;
            OracleDataReader dataReader = refCmd.ExecuteReader();
            bool bRet = true;
            while (dataReader.Read())
            {
                byte[] blob = (byte[])dataReader["datablob"];
                if (blob.Length < 4)
                {
                    bRet = false;
                    break;
                }
                // Each 4-byte step reads one float in host byte order.
                for (int i = 0; i < blob.Length; i += 4)
                {
                    lstData.Add(BitConverter.ToSingle(blob, i));
                }
                bRet = lstData.Count > 0;
                break;
            }
            dataReader.Close();
            return bRet;
        }
        #endregion
    }
}
