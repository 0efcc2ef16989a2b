/*
 * Reads and updates well data in a MySQL database: log curve metadata and sample blobs, pick
 * surfaces and well tops, and well log images. Each table name is a base name with a project ID
 * appended. Most methods use m_strProjectID, while two overloads take an explicit nProjectID, so
 * project "7" reads log_curve7 and pick7. Every reader first checks m_bConnected and returns false
 * when disconnected, then runs one query on the shared m_refConn, fills a ref result and reports
 * success as a bool. Exceptions are caught inside each method, and only the getWellLogData
 * overloads keep the message in m_strError.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using MySql.Data;
using MySql.Data.MySqlClient;
using GW_Util;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        #region 测井曲线数据操作
        public override bool getWellLogInfo(int nWellID, string strLogName, ref gw_well_log_info objInfo)
        {
            if (m_bConnected==false)
            {
                return false;
            }
            // Set to true only after a whole row has been copied, so an exception while reading
            // the first row returns false even though objInfo may already be partly filled.
            bool bExisted = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSQL = "select * from log_curve"+m_strProjectID+" where well_id="+nWellID.ToString()+" and log_curve_name=@name";
                cmd.CommandText = strSQL;
                cmd.Parameters.AddWithValue("@name", strLogName);
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    // A NULL integer ID maps to -1 so callers can tell "no ID" from a real one;
                    // the NULL numeric columns further down map to 0 instead.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("log_curve_id")))
                    {
                        objInfo.m_nID = -1;
                    }
                    else
                    {
                        objInfo.m_nID = pDataReader.GetInt32("log_curve_id");
                    }
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("well_id")))
                    {
                        objInfo.m_nWellID = -1;
                    }
                    else
                    {
                        objInfo.m_nWellID = pDataReader.GetInt32("well_id");
                    }
                    // m_nVID is filled from the same log_curve_id column as m_nID, so the two
                    // fields always end up holding the same value here.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("log_curve_id")))
                    {
                        objInfo.m_nVID = -1;
                    }
                    else
                    {
                        objInfo.m_nVID = pDataReader.GetInt32("log_curve_id");
                    }
                    // Read without a NULL check; a matched row's name is never NULL, because the
                    // WHERE clause compares it for equality with @name and a NULL never compares
                    // equal.
                    objInfo.m_strName = pDataReader.GetString("log_curve_name");  
                    // NULL top and base depths both become 0.0, so a curve missing both reads as
                    // the empty range 0..0 rather than failing.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("top_depth")))
                    {
                        objInfo.m_fTopDepth = 0.0f;
                    }
                    else
                    {
                        objInfo.m_fTopDepth = pDataReader.GetFloat("top_depth");
                    }
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("base_depth")))
                    {
                        objInfo.m_fBaseDepth = 0.0f;
                    }
                    else
                    {
                        objInfo.m_fBaseDepth = pDataReader.GetFloat("base_depth");
                    }
                    // The value range also falls back to 0.0 on NULL, which means a stored range
                    // of exactly 0..0 and a missing range look the same to callers.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("min_value")))
                    {
                        objInfo.m_fMinValue = 0.0f;
                    }
                    else
                    {
                        objInfo.m_fMinValue = pDataReader.GetFloat("min_value");
                    }
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("max_value")))
                    {
                        objInfo.m_fMaxValue = 0.0f;
                    }
                    else
                    {
                        objInfo.m_fMaxValue = pDataReader.GetFloat("max_value");
                    }
                    // The invalid-sample marker defaults to 0.0 when NULL, so a caller filtering
                    // samples by this value would then treat real zeros as invalid.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("invalidate_value")))
                    {
                        objInfo.m_fInvalidValue = 0.0f;
                    }
                    else
                    {
                        objInfo.m_fInvalidValue = pDataReader.GetFloat("invalidate_value");
                    }
                    // The depth mode, depth unit and curve type codes default to 0 when NULL;
                    // their meanings are not defined in this file.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("depth_mode")))
                    {
                        objInfo.m_nDepthMode = 0;
                    }
                    else
                    {
                        objInfo.m_nDepthMode = pDataReader.GetInt32("depth_mode");
                    }
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("depth_units")))
                    {
                        objInfo.m_nDepthUnit = 0;
                    }
                    else
                    {
                        objInfo.m_nDepthUnit = pDataReader.GetInt32("depth_units");
                    }
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("log_curve_type")))
                    {
                        objInfo.m_nLogType = 0;
                    }
                    else
                    {
                        objInfo.m_nLogType = pDataReader.GetInt32("log_curve_type");
                    }
                    // total_samples is copied as stored; it is not compared with the number of
                    // floats that getWellLogData decodes from the blob.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("total_samples")))
                    {
                        objInfo.m_nTotalSamples = 0;
                    }
                    else
                    {
                        objInfo.m_nTotalSamples = pDataReader.GetInt32("total_samples");
                    }
                    // curve_value_increm fills m_fDepthInc, the depth step between samples; NULL
                    // gives 0.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("curve_value_increm")))
                    {
                        objInfo.m_fDepthInc = 0.0f;
                    }
                    else
                    {
                        objInfo.m_fDepthInc = pDataReader.GetFloat("curve_value_increm");
                    }
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("log_curve_unit_meas")))
                    {
                        objInfo.m_nLogUnit = 0;
                    }
                    else
                    {
                        objInfo.m_nLogUnit = pDataReader.GetInt32("log_curve_unit_meas");
                    }

                    // The creation date is read in its own try, so a NULL or unconvertible value
                    // does not abort the row; the fallback is the current local time, not a stored
                    // value.
                    try
                    {
                        objInfo.m_refCreateTime = pDataReader.GetDateTime("create_date");
                    }
                    catch (Exception)
                    {
                        objInfo.m_refCreateTime = DateTime.Now;
                    }
                    
                    // NULL notes become an empty string, so callers never receive null here.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("notes")))
                    {
                        objInfo.m_strNotes = "";
                    }
                    else
                    {
                        objInfo.m_strNotes = pDataReader.GetString("notes");
                    }
                    bExisted = true;
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            // True only if at least one row matched and was copied without an exception.
            return bExisted;
        }	
        /// <summary>
        /// Fills the list with every distinct curve name in the current project's log_curve table,
        /// across all wells. The list is cleared first, so after a failure it holds only the names
        /// read before the exception. Returns true when at least one name was found.
        /// </summary>
        public override bool getWellLogName(ref List<string> lstWellLogName)
        {
            if (m_bConnected==false)
            {
                return false;
            }
            // A null list is rejected here, before the Clear call on it would throw.
            if (lstWellLogName==null)
            {
                return false;
            }
            lstWellLogName.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSQL = "select distinct log_curve_name from log_curve"+m_strProjectID;
                cmd.CommandText = strSQL;
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    string strName = pDataReader.GetString("log_curve_name");
                    lstWellLogName.Add(strName);
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            // Success means a non-empty list, so an empty table and a query error both return
            // false.
            return (lstWellLogName.Count>0);
        }
        /// <summary>
        /// Decodes the sample values of curve nLogID from the LOG_CURVE_DATA table of the given
        /// project rather than the current m_strProjectID. The blob holds consecutive 4-byte
        /// floats, and bytes_used says how many of its bytes are valid. Only the first returned row
        /// is used.
        /// </summary>
        public override bool getWellLogData(int nProjectID, int nLogID, ref List<float> lstWellLog)
        {
            if (m_bConnected==false)
            {
                return false;
            }
            if (lstWellLog==null)
            {
                return false;
            }
            lstWellLog.Clear();
            bool bExisted = false;
            // Declared outside the try so the finally block can close it even when the query or
            // the decoding throws.
            MySqlDataReader pDataReader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The table suffix is the explicit project number, so project 3 reads
                // LOG_CURVE_DATA3; both numbers are pasted in as integers.
                string strSQL = "select bytes_used, blob_data from LOG_CURVE_DATA" + nProjectID.ToString() + " where vid ="+nLogID.ToString();
                cmd.CommandText = strSQL;
                pDataReader = cmd.ExecuteReader();
                int i = 0;
                while (pDataReader.Read())
                {
                    int nBytesUsed = 0;
                    // A NULL or below-4 byte count means no complete sample exists, so the loop
                    // stops with false and an empty list.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("bytes_used")))
                    {
                        bExisted = false;
                        break;
                    }
                    else
                    {
                        nBytesUsed = pDataReader.GetInt32("bytes_used");
                        if (nBytesUsed<4)
                        {
                            bExisted = false;
                            break;
                        }
                    }
                    // The blob is cast straight to byte[]; a NULL blob makes this cast throw, and
                    // the catch then turns that into false.
                    byte[] pszBuf = (byte[])pDataReader["blob_data"];
                    // Steps 4 bytes at a time while a whole float still fits within bytes_used.
                    // For bytes_used 10 it reads offsets 0 and 4, giving two values, and ignores
                    // the last 2 bytes. BitConverter uses the machine's byte order. If the blob is
                    // shorter than bytes_used, ToSingle throws, and the values added before that
                    // stay in the list.
                    for (i = 0; i + 4 <= nBytesUsed; i += 4)
                    {
                        float fValue = BitConverter.ToSingle(pszBuf, i);
                        lstWellLog.Add(fValue);
                    }
                    bExisted = true;
                    // Breaks after the first row, so only one blob is decoded even if several rows
                    // share this vid.
                    break;
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                // The message is kept in m_strError for the caller. The result is forced to false
                // even if some values were already added to the list.
                m_strError = ex.Message;
                bExisted = false;
            }
            finally
            {
                if (pDataReader != null)
                    pDataReader.Close();
            }
            return bExisted;
        }
        /// <summary>
        /// Same decoding as the overload above, but the table suffix is the current m_strProjectID.
        /// Keep the two in step if the blob layout or the NULL and short-count rules change.
        /// </summary>
        public override bool getWellLogData(int nLogID, ref List<float> lstWellLog)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            if (lstWellLog == null)
            {
                return false;
            }
            lstWellLog.Clear();
            bool bExisted = false;
            MySqlDataReader pDataReader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // With m_strProjectID "7" this reads LOG_CURVE_DATA7.
                string strSQL = "select bytes_used, blob_data from LOG_CURVE_DATA" + m_strProjectID + " where vid =" + nLogID.ToString();
                cmd.CommandText = strSQL;
                pDataReader = cmd.ExecuteReader();
                int i = 0;
                while (pDataReader.Read())
                {
                    int nBytesUsed = 0;
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("bytes_used")))
                    {
                        bExisted = false;
                        break;
                    }
                    else
                    {
                        // As above, fewer than 4 valid bytes cannot hold a single float, so the
                        // curve counts as having no data.
                        nBytesUsed = pDataReader.GetInt32("bytes_used");
                        if (nBytesUsed < 4)
                        {
                            bExisted = false;
                            break;
                        }
                    }
                    byte[] pszBuf = (byte[])pDataReader["blob_data"];
                    // bytes_used 8 yields two floats, at offsets 0 and 4; bytes_used 7 yields only
                    // the one at offset 0.
                    for (i = 0; i + 4 <= nBytesUsed; i += 4)
                    {
                        float fValue = BitConverter.ToSingle(pszBuf, i);
                        lstWellLog.Add(fValue);
                    }
                    bExisted = true;
                    break;
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                bExisted = false;
            }
            finally
            {
                if (pDataReader != null)
                    pDataReader.Close();
            }
            return bExisted;
        }
        /// <summary>
        /// Counts the curves of one well that carry the given name and returns true when the count
        /// is above zero. A caller can use this to test whether a well already has a curve with
        /// that name.
        /// </summary>
        public override bool isExistedWellLog(int nWellID, string strName)
        {
            if (m_bConnected==false)
            {
                return false;
            }
            bool bExisted = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSQL = "select count(*) as RecNum from log_curve"+m_strProjectID+" where WELL_ID = "+nWellID.ToString()+" and LOG_CURVE_NAME=@name";
                cmd.CommandText = strSQL;
                cmd.Parameters.AddWithValue("@name", strName);
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    // The count is read as text and parsed to an int; count(*) always returns one
                    // row, so this loop body runs once.
                    int nRecNum = Convert.ToInt32(pDataReader.GetString("RecNum"));
                    if (nRecNum > 0)
                    {
                        bExisted = true;
                    }
                    else
                    {
                        bExisted = false;
                    }
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
               
            }
            // A query error also returns false, which cannot be told apart from "no such curve".
            return bExisted;
        }
        /// <summary>
        /// Renames one curve, found by LOG_CURVE_ID, in the current project's table. There is no
        /// m_bConnected check. It returns true whenever the statement executes, even if no row has
        /// that ID, because the affected-row count is ignored. Duplicate names are not checked
        /// here; callers can use isExistedWellLog first.
        /// </summary>
        public override bool renameWellLog(int nWellLogID, string strNewName)
        {
            try
            {
                string strSQL = string.Format("update log_curve{0} set LOG_CURVE_NAME=@name where LOG_CURVE_ID={1}", m_strProjectID, nWellLogID);
                MySqlCommand cmd = new MySqlCommand(strSQL, m_refConn);
                cmd.Parameters.AddWithValue("@name", strNewName);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                // The message is captured but not reported; the caller only sees false.
                string str = e.Message;
                return false;
            }
        }

        #endregion

        #region VSP
        /// <summary>
        /// Lists every pick surface, as ID and name, in the current project's name table. Rows with
        /// a NULL name are skipped. Returns true when the list is not empty.
        /// </summary>
        public override bool getPickSurf(ref List<gw_pick_surf> lstPickSurf)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            if (lstPickSurf == null)
            {
                return false;
            }
            lstPickSurf.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSQL = "select pick_surf_id,pick_surf_name from vc_picksurf_name"+ m_strProjectID;
                cmd.CommandText = strSQL;
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    // Declared without an initializer and filled field by field. The compiler
                    // accepts the Add only when every field of gw_pick_surf is assigned first, so
                    // any field added to that type must also be set here.
                    gw_pick_surf obj;
                    obj.m_nID = pDataReader.GetInt32("pick_surf_id");
                    // A row whose name is NULL is dropped entirely, not added with an empty name.
                    if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("pick_surf_name")))
                    {
                        obj.m_strName = pDataReader.GetString("pick_surf_name");
                        lstPickSurf.Add(obj);
                    }
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            return (lstPickSurf.Count > 0);
        }
        /// <summary>
        /// Finds a pick surface by exact name and copies its ID and name into objInfo. When several
        /// rows share the name, the last one read wins. With no match objInfo is left untouched and
        /// the result is false.
        /// </summary>
        public override bool getPickSurf(string strName, ref gw_pick_surf objInfo)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            bool bExisted = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSQL = string.Format("select pick_surf_id,pick_surf_name from vc_picksurf_name{0} where pick_surf_name=@name", m_strProjectID);
                cmd.CommandText = strSQL;
                cmd.Parameters.AddWithValue("@name", strName);
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    objInfo.m_nID = pDataReader.GetInt32("pick_surf_id");
                    if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("pick_surf_name")))
                    {
                        objInfo.m_strName = pDataReader.GetString("pick_surf_name");
                        bExisted = true;
                    }
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            return bExisted;
        }
        /// <summary>
        /// Tests whether a surface name exists anywhere in the project; unlike the curve check,
        /// this is not limited to one well.
        /// </summary>
        public override bool isExistedPickSurf(string strName)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            bool bExisted = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSQL = "select count(*) as RecNum from vc_picksurf_name"+m_strProjectID+" where pick_surf_name=@name";
                cmd.CommandText = strSQL;
                cmd.Parameters.AddWithValue("@name", strName);
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    // The count is parsed from text; the single row returned by count(*) decides
                    // the result.
                    int nRecNum = Convert.ToInt32(pDataReader.GetString("RecNum"));
                    if (nRecNum > 0)
                    {
                        bExisted = true;
                    }
                    else
                    {
                        bExisted = false;
                    }
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            return bExisted;
        }
        /// <summary>
        /// Renames a pick surface by its ID. The well-top queries read names from this table
        /// through a join, so the new name shows up for every well's top on this surface. The
        /// result is true whenever the statement runs, whether or not the ID matched.
        /// </summary>
        public override bool renamePickSurf(int nPickSurfID, string strNewName)
        {
            try
            {
                string strSQL = string.Format("update vc_picksurf_name{0} set pick_surf_name=@name where pick_surf_id={1}", m_strProjectID, nPickSurfID);
                MySqlCommand cmd = new MySqlCommand(strSQL, m_refConn);
                cmd.Parameters.AddWithValue("@name", strNewName);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                string str = e.Message;
                return false;
            }
        }
        /// <summary>
        /// Lists the tops of one well in the given project. It joins that project's pick table
        /// (depth and dates per well) with its surface-name table on pick_surf_id. Because this is
        /// an inner join, picks without a matching name row do not appear. Each top gets fixed
        /// display defaults, and the result is true if at least one top with a depth was found.
        /// </summary>
        public override bool getWellTops(int nProjectID,  int nWellID, ref List<gw_well_top_data> lstWellTops)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            if (lstWellTops == null)
            {
                return false;
            }
            lstWellTops.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strPick =  "pick" + nProjectID.ToString();
                string strPickName = "vc_picksurf_name" + nProjectID.ToString(); 
                // For project 3 this joins pick3 as a with vc_picksurf_name3 as b; the well ID is
                // pasted in as an integer.
                string strSQL = "select well_id,a.pick_surf_id,b.pick_surf_name,pick_depth,pick_depth_ouom,PICK_DATE,CREATE_DATE,UPDATE_DATE from " + strPick + " a join " + strPickName + "  b on a.pick_surf_id = b.pick_surf_id where well_id =" + nWellID.ToString();
                cmd.CommandText = strSQL;
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    // Declared without an initializer, so every field of gw_well_top_data must be
                    // assigned before the Add below; a new field in that type needs a line here
                    // too.
                    gw_well_top_data objData;
                    objData.m_nPickSurfID = pDataReader.GetInt32("pick_surf_id");
                    objData.m_nWellID = pDataReader.GetInt32("well_id");
                    objData.m_strTopName = pDataReader.GetString("pick_surf_name");
                    // The depth unit text defaults to an empty string when NULL.
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("pick_depth_ouom")))
                    {
                        objData.m_str_Pick_Depth_Ouom = "";
                    }
                    else
                    {
                        objData.m_str_Pick_Depth_Ouom = pDataReader.GetString("pick_depth_ouom");
                    }
                    // A row with a NULL depth is skipped, so that top is not listed at all.
                    if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("pick_depth")))
                    {
                        objData.m_fDepth = pDataReader.GetFloat("pick_depth");
                        // Each date is read separately. A NULL or unreadable value falls back to
                        // the current time instead of failing the row, so these dates do not show
                        // whether a value was stored.
                        try
                        {
                            objData.m_refPickDate = pDataReader.GetDateTime("PICK_DATE");
                        }
                        catch (Exception)
                        {
                            objData.m_refPickDate = DateTime.Now;
                        }
                        try
                        {
                            objData.m_refCreateDate = pDataReader.GetDateTime("CREATE_DATE");
                        }
                        catch (Exception)
                        {
                            objData.m_refCreateDate = DateTime.Now;
                        }
                        try
                        {
                            objData.m_refUpdateDate = pDataReader.GetDateTime("UPDATE_DATE");
                        }
                        catch (Exception)
                        {
                            objData.m_refUpdateDate = DateTime.Now;
                        }

                        objData.m_refColor = System.Drawing.Color.Red;
                        objData.m_bShow = true;
                        objData.m_refNameColor = System.Drawing.Color.Blue;
                        objData.m_nFontSize = 12;
                        objData.m_enumLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        objData.m_fLineWidth = 2.0f;
                        objData.m_nLineLength = 20;

                        lstWellTops.Add(objData);
                    }
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            return (lstWellTops.Count > 0);
        }
        /// <summary>
        /// Same query and defaults as the overload above, but for the current m_strProjectID; keep
        /// the two in step.
        /// </summary>
        public override bool getWellTops(int nWellID, ref List<gw_well_top_data> lstWellTops)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            if (lstWellTops == null)
            {
                return false;
            }
            lstWellTops.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // With m_strProjectID "7" the join reads pick7 and vc_picksurf_name7.
                string strPick = "pick" + m_strProjectID;
                string strPickName = "vc_picksurf_name" + m_strProjectID; 
                string strSQL = "select well_id,a.pick_surf_id,b.pick_surf_name,pick_depth,pick_depth_ouom,PICK_DATE,CREATE_DATE,UPDATE_DATE from " + strPick + " a join " + strPickName + "  b on a.pick_surf_id = b.pick_surf_id where well_id =" + nWellID.ToString();
                cmd.CommandText = strSQL;
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                     // As above, every field of the struct must be assigned before it is added.
                     gw_well_top_data objData;
                    objData.m_nPickSurfID = pDataReader.GetInt32("pick_surf_id");
                    objData.m_nWellID = pDataReader.GetInt32("well_id");
                    objData.m_strTopName = pDataReader.GetString("pick_surf_name");
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("pick_depth_ouom")))
                    {
                        objData.m_str_Pick_Depth_Ouom = "";
                    }
                    else
                    {
                        objData.m_str_Pick_Depth_Ouom = pDataReader.GetString("pick_depth_ouom");
                    }
                    if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("pick_depth")))
                    {
                        objData.m_fDepth = pDataReader.GetFloat("pick_depth");
                        try
                        {
                            objData.m_refPickDate = pDataReader.GetDateTime("PICK_DATE");
                        }
                        catch (Exception)
                        {
                            objData.m_refPickDate = DateTime.Now;
                        }
                        try
                        {
                            objData.m_refCreateDate = pDataReader.GetDateTime("CREATE_DATE");
                        }
                        catch (Exception)
                        {
                            objData.m_refCreateDate = DateTime.Now;
                        }
                        try
                        {
                            objData.m_refUpdateDate = pDataReader.GetDateTime("UPDATE_DATE");
                        }
                        catch (Exception)
                        {
                            objData.m_refUpdateDate = DateTime.Now;
                        }
                        objData.m_refColor = System.Drawing.Color.Red;
                        objData.m_bShow = true;
                        objData.m_refNameColor = System.Drawing.Color.Blue;
                        objData.m_nFontSize = 12;
                        objData.m_enumLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        objData.m_fLineWidth = 2.0f;
                        objData.m_nLineLength = 20;
                        lstWellTops.Add(objData);
                    }
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            return (lstWellTops.Count > 0);
        }
        /// <summary>
        /// Reads one top of a well by surface ID into objData. The date columns are not selected,
        /// so objData's date fields keep whatever the caller passed in. The IDs, name and unit are
        /// written even when the depth is NULL, but only a non-NULL depth makes the result true.
        /// </summary>
        public override bool getWellTop(int nWellID, int nPickSurfID, ref gw_well_top_data objData)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            bool bExisted = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strPick = "pick" + m_strProjectID;
                string strPickName = "vc_picksurf_name" + m_strProjectID; 
                // Both IDs are pasted in as integers. A pick table holding several rows for the
                // same well and surface leaves the last one in objData.
                string strSQL = "select well_id,a.pick_surf_id,b.pick_surf_name,pick_depth,pick_depth_ouom from "+strPick+" a join "+strPickName+"  b on a.pick_surf_id = b.pick_surf_id where well_id =" + nWellID.ToString() + " and a.pick_surf_id=" + nPickSurfID.ToString();
                cmd.CommandText = strSQL;
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    objData.m_nPickSurfID = pDataReader.GetInt32("pick_surf_id");
                    objData.m_nWellID = pDataReader.GetInt32("well_id");
                    objData.m_strTopName = pDataReader.GetString("pick_surf_name");
                    if (pDataReader.IsDBNull(pDataReader.GetOrdinal("pick_depth_ouom")))
                    {
                        objData.m_str_Pick_Depth_Ouom = "";
                    }
                    else
                    {
                        objData.m_str_Pick_Depth_Ouom = pDataReader.GetString("pick_depth_ouom");
                    }
                    if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("pick_depth")))
                    {
                        objData.m_fDepth = pDataReader.GetFloat("pick_depth");
                        // Uses the same display defaults as getWellTops, so a single reloaded top
                        // looks like one from the list.
                        objData.m_refColor = System.Drawing.Color.Red;
                        objData.m_bShow = true;
                        objData.m_refNameColor = System.Drawing.Color.Blue;
                        objData.m_nFontSize = 12;
                        objData.m_enumLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        objData.m_fLineWidth = 2.0f;
                        objData.m_nLineLength = 20;
                        bExisted = true;
                    }
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            return bExisted;
        }

        #endregion

        #region 测井图像
        /// <summary>
        /// Lists the distinct image group names of one well in the current project. The list is
        /// cleared first and true is returned when it is not empty.
        /// </summary>
        public override bool getWellLogImageGroupInfo(int nWellID, ref List<string> lstGroup)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            if (lstGroup == null)
            {
                return false;
            }
            lstGroup.Clear();
            // Declared outside the try so the finally block can close it after a failed read.
            MySqlDataReader pDataReader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Both the project suffix and the well ID are formatted into the SQL text.
                string strSQL = string.Format("select distinct groupname from imagelog{0} where wellid={1}",m_strProjectID, nWellID);
                cmd.CommandText = strSQL;
                pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    string strName = pDataReader.GetString("groupname");
                    lstGroup.Add(strName);
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            finally
            {
                if (pDataReader != null)
                    pDataReader.Close();
            }
            return (lstGroup.Count > 0);
        }

        /// <summary>
        /// Lists every image of one well. A row is added only when wellid, startdepth, stopdepth,
        /// startangle, stopangle and datapath are all non-NULL. The nested ifs enforce this, so a
        /// missing value at any level silently skips the row. NULL groupname and createtime have
        /// fallbacks instead.
        /// </summary>
        public override bool getWellLogImage(int nWellID, ref List<gw_well_log_image> lstWellLogImage)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            if (lstWellLogImage == null)
            {
                return false;
            }
            lstWellLogImage.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // select * returns all columns, so the column names read below must exist in
                // imagelog tables.
                string strSQL = string.Format("select * from imagelog{0} where wellid ={1} ",m_strProjectID, nWellID);
                cmd.CommandText = strSQL;
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    // Declared without an initializer, so every field of gw_well_log_image must be
                    // assigned before the Add; a new field there needs to be filled in this block
                    // too.
                    gw_well_log_image objInfo;
                    objInfo.m_nID = pDataReader.GetInt32("imageid");
                    if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("wellid")))
                    {
                        objInfo.m_nWellID = pDataReader.GetInt32("wellid");
                        // A NULL group name becomes an empty string rather than excluding the
                        // image.
                        if (pDataReader.IsDBNull(pDataReader.GetOrdinal("groupname")))
                        {
                            objInfo.m_strGroupName = "";
                        }
                        else
                        {
                            objInfo.m_strGroupName = pDataReader.GetString("groupname");
                        }
                        
                        objInfo.m_strName = pDataReader.GetString("name");
                        if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("startdepth")))
                        {
                            objInfo.m_fStartDepth = pDataReader.GetFloat("startdepth");
                            if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("stopdepth")))
                            {
                                objInfo.m_fStopDepth = pDataReader.GetFloat("stopdepth");
                                if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("startangle")))
                                {
                                    objInfo.m_fStartAngle = pDataReader.GetFloat("startangle");
                                    if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("stopangle")))
                                    {
                                        objInfo.m_fStopAngle = pDataReader.GetFloat("stopangle");
                                        // A NULL creation time and an unreadable one both fall
                                        // back to the current time.
                                        if (pDataReader.IsDBNull(pDataReader.GetOrdinal("createtime")))
                                        {
                                            objInfo.m_objCreateTime = System.DateTime.Now;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                objInfo.m_objCreateTime = pDataReader.GetDateTime("createtime");
                                            }
                                            catch (Exception)
                                            {
                                                objInfo.m_objCreateTime = DateTime.Now;
                                            }

                                        }
                                        // datapath is the last required value, and the unit codes
                                        // are read only after it passes; only then is the image
                                        // added.
                                        if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("datapath")))
                                        {
                                            objInfo.m_strDataPath = pDataReader.GetString("datapath");
                                            objInfo.m_nAngleUnit = pDataReader.GetInt32("angleunit");
                                            objInfo.m_nDepthUnit = pDataReader.GetInt32("depthunit");
                                            lstWellLogImage.Add(objInfo);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            return (lstWellLogImage.Count>0);
        }
        public override bool getWellLogImage(int nWellID,string strGroup, ref List<gw_well_log_image> lstWellLogImage)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            if (lstWellLogImage == null)
            {
                return false;
            }
            lstWellLogImage.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSQL = string.Format("select * from imagelog{0} where wellid ={1} and groupname=@group",m_strProjectID,nWellID);
                cmd.CommandText = strSQL;
                cmd.Parameters.AddWithValue("@group", strGroup);
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    gw_well_log_image objInfo;
                    objInfo.m_nID = pDataReader.GetInt32("imageid");
                    if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("wellid")))
                    {
                        objInfo.m_nWellID = pDataReader.GetInt32("wellid");
                        // Rows matched by groupname=@group cannot have a NULL group; the check
                        // mirrors the unfiltered overload.
                        if (pDataReader.IsDBNull(pDataReader.GetOrdinal("groupname")))
                        {
                            objInfo.m_strGroupName ="";
                        }
                        else
                        {
                            objInfo.m_strGroupName = pDataReader.GetString("groupname");
                        }
                        objInfo.m_strName = pDataReader.GetString("name");
                        if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("startdepth")))
                        {
                            objInfo.m_fStartDepth = pDataReader.GetFloat("startdepth");
                            if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("stopdepth")))
                            {
                                objInfo.m_fStopDepth = pDataReader.GetFloat("stopdepth");
                                if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("startangle")))
                                {
                                    objInfo.m_fStartAngle = pDataReader.GetFloat("startangle");
                                    if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("stopangle")))
                                    {
                                        objInfo.m_fStopAngle = pDataReader.GetFloat("stopangle");

                                        if (pDataReader.IsDBNull(pDataReader.GetOrdinal("createtime")))
                                        {
                                            objInfo.m_objCreateTime = System.DateTime.Now;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                objInfo.m_objCreateTime = pDataReader.GetDateTime("createtime");
                                            }
                                            catch (Exception)
                                            {
                                                objInfo.m_objCreateTime = DateTime.Now;
                                            }
                                        }
                                        if (!pDataReader.IsDBNull(pDataReader.GetOrdinal("datapath")))
                                        {
                                            objInfo.m_strDataPath = pDataReader.GetString("datapath");
                                            objInfo.m_nAngleUnit = pDataReader.GetInt32("angleunit");
                                            objInfo.m_nDepthUnit = pDataReader.GetInt32("depthunit");
                                            lstWellLogImage.Add(objInfo);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
                
            }
            return (lstWellLogImage.Count > 0);
        }
        /// <summary>
        /// Tests whether a well already has an image with this name in this group. The same name
        /// can exist in different groups of one well without a match.
        /// </summary>
        public override bool isExistedWellLogImage(int nWellID, string strGroupName,string strName)
        {
            if (m_bConnected == false)
            {
                return false;
            }
            bool bExisted =  false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSQL = "select count(*) as RecNum from imagelog"+m_strProjectID+" where WELLID = "+nWellID.ToString()+" and GROUPNAME=@group and NAME=@name";
                cmd.CommandText = strSQL;
                cmd.Parameters.AddWithValue("@group", strGroupName);
                cmd.Parameters.AddWithValue("@name", strName);
                MySqlDataReader pDataReader = cmd.ExecuteReader();
                while (pDataReader.Read())
                {
                    // The single row from count(*) decides the result; the text is parsed to an
                    // int.
                    int nRecNum = Convert.ToInt32(pDataReader.GetString("RecNum"));
                    if (nRecNum > 0)
                    {
                        bExisted = true;
                    }
                    else
                    {
                        bExisted = false;
                    }   
                }
                pDataReader.Close();
            }
            catch (Exception ex)
            {
               
            }
            return bExisted;
        }
        /// <summary>
        /// Changes only the image's name, found by IMAGEID; its group stays as it was. The result
        /// is true whenever the statement executes, even if no image has that ID, so uniqueness
        /// within a group is left to isExistedWellLogImage.
        /// </summary>
        public override bool renameWellLogImage(int nImageID, string strNewName)
        {
            try
            {
                string strSQL = string.Format("update imagelog{0} set NAME=@name where IMAGEID={1}", m_strProjectID, nImageID);
                MySqlCommand cmd = new MySqlCommand(strSQL, m_refConn);
                cmd.Parameters.AddWithValue("@name", strNewName);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                string str = e.Message;
                return false;
            }
        }


        #endregion
    }
}
