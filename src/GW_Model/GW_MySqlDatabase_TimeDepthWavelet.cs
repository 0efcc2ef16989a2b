/*
 * Reads and writes well time-depth curves and seismic wavelets in per-project MySQL tables on the
 * shared connection m_refConn; each table name is a base name with the project identifier
 * appended, usually m_strProjectID. Time-depth samples are stored in one blob as pairs of doubles
 * (time, then depth, 16 bytes per sample), and wavelet amplitudes as a blob of 4-byte floats, both
 * in the machine's byte order from BitConverter. Most methods check m_bConnected first and report
 * failure through a bool result, with some also writing the exception message to m_strError.
 * modifyTimeDepth wraps deleteTimeDepth and addTimeDepth in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GW_Util;
using MySql.Data.MySqlClient;


namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// Loads the samples of one curve from TIME_DEPTH_CURVE&lt;nProjectID&gt;, taking the
        /// project suffix from the argument instead of m_strProjectID. Returns false when not
        /// connected, when the list is null, when total_samples is zero or negative, or on an
        /// exception. When no row matches, the result is true and the list is empty.
        /// </summary>
        public override bool getTimeDepth(int nProjectID, int nWellID, int nTimeDepthID, ref List<gw_time_depth_data> lstTimeDepth)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstTimeDepth == null)
            {
                return false;
            }
            // The list is cleared before the query, so every path after this point starts from an
            // empty list.
            lstTimeDepth.Clear();
            bool bSucc = true;

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strCommand = "select * from TIME_DEPTH_CURVE" + nProjectID.ToString() + " where well_id = " + nWellID.ToString() + " and time_depth_id = " + nTimeDepthID.ToString();
                cmd.CommandText = strCommand;

                reader = cmd.ExecuteReader();
                // Only the first matching row is read; both exits from the loop body break.
                while (reader.Read())
                {
                    int nTimeUnit = reader.GetInt32("time_unit"); // enum
                    int nDepthUnit = reader.GetInt32("depth_unit");
                    int nTotalSamples = reader.GetInt32("total_samples");
                    // The total_samples column is used only as a guard; the number of samples
                    // actually read comes from the blob length.
                    if (nTotalSamples <= 0)
                    {
                        bSucc = false;
                        break;
                    }
                    byte[] byteData = (byte[])reader["data"];
                    // Each sample is 16 bytes: a double time at offset i and a double depth at i +
                    // 8. A 40-byte blob gives two samples (i = 0 and 16); the 8 trailing bytes are
                    // not read because 32 + 16 > 40.
                    for (int i = 0; i + 16 <= byteData.Length; i += 16)
                    {
                        double fTime = BitConverter.ToDouble(byteData, i);
                        double fDepth = BitConverter.ToDouble(byteData, i + 8);

                        // Times whose unit equals TIME_UNIT.ENUM_TIME_UNIT_S are scaled by 1000
                        // before storing, so a stored 1.5 becomes 1500. Other units pass through
                        // unchanged.
                        if (nTimeUnit == (int)TIME_UNIT.ENUM_TIME_UNIT_S)
                        {
                            fTime *= 1000;
                        }

                        // Both values are narrowed from double to float, so precision beyond float
                        // is lost here.
                        gw_time_depth_data data = new gw_time_depth_data((float)fTime, (float)fDepth);

                        lstTimeDepth.Add(data);
                    }
                    bSucc = true;
                    break;
                }
                reader.Close();

            }
            catch (Exception ex)
            {
                // The exception message is kept in m_strError for the caller; the list may already
                // hold the samples added before the failure.
                m_strError = ex.Message;
                bSucc = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return bSucc;
        }

        /// <summary>
        /// Same as the overload above, except the table suffix comes from m_strProjectID, the
        /// current project of this database object.
        /// </summary>
        public override bool getTimeDepth(int nWellID, int nTimeDepthID, ref List<gw_time_depth_data> lstTimeDepth)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstTimeDepth == null)
            {
                return false;
            }
            lstTimeDepth.Clear();
            bool bSucc = true;

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The table name is built by concatenation, so m_strProjectID must already be set
                // to the current project before this is called.
                string strCommand = "select * from TIME_DEPTH_CURVE" + m_strProjectID + " where well_id = " + nWellID.ToString() + " and time_depth_id = " + nTimeDepthID.ToString();
                cmd.CommandText = strCommand;

                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int nTimeUnit = reader.GetInt32("time_unit"); // enum
                    int nDepthUnit = reader.GetInt32("depth_unit");
                    int nTotalSamples = reader.GetInt32("total_samples");
                    if (nTotalSamples <= 0)
                    {
                        bSucc = false;
                        break;
                    }
                    byte[] byteData = (byte[])reader["data"];
                    for (int i = 0; i + 16 <= byteData.Length; i += 16)
                    {
                        double fTime = BitConverter.ToDouble(byteData, i);
                        double fDepth = BitConverter.ToDouble(byteData, i + 8);

                        if (nTimeUnit == (int)TIME_UNIT.ENUM_TIME_UNIT_S)
                        {
                            fTime *= 1000;
                        }

                        gw_time_depth_data item = new gw_time_depth_data((float)fTime, (float)fDepth);
                        lstTimeDepth.Add(item);
                    }
                    bSucc = true;
                    break;
                }
                reader.Close();

            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                bSucc = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return bSucc;
        }

        /// <summary>
        /// Inserts one time-depth curve row. A new id is allocated when objInfo.m_nID is -1, and
        /// the id used is returned through nID. Returns true only when an id is available and the
        /// insert runs without an exception. A null or empty sample list is rejected, so
        /// total_samples is always at least 1 for rows written here.
        /// </summary>
        public override bool addTimeDepth(gw_time_depth_info objInfo, List<gw_time_depth_data> lstData, out int nID)
        {
            // nID is assigned first so the out parameter is set on every early return.
            nID = objInfo.m_nID;

            if (!m_bConnected)
            {
                return false;
            }

            if (lstData == null)
            {
                return false;
            }

            if (lstData.Count == 0)
            {
                return false;
            }

            // -1 means no id has been assigned yet; getNextID is asked for the next id of this
            // project's table. A null result leaves nID at -1, and a result that does not parse as
            // an int also forces -1, and either way nothing is inserted.
            if (objInfo.m_nID == -1)
            {
                string strErr = "";
                string strID = getNextID("TIME_DEPTH_CURVE" + m_strProjectID.ToString(), out strErr);
                if (strID != null)
                {
                    if (!int.TryParse(strID, out nID))
                    {
                        nID = -1;
                    }
                }
            }
            else
            {
                nID = objInfo.m_nID;
            }

            // All of the insert work is skipped when no usable id exists; the final return then
            // yields false.
            if (nID != -1)
            {
                // The chosen id is written back to objInfo before being bound as @time_depth_id.
                objInfo.m_nID = nID;
                try
                {
                    MySqlCommand cmd = m_refConn.CreateCommand();
                    String strCommand = "insert into TIME_DEPTH_CURVE" + m_strProjectID + "(time_depth_id, well_id, checkshot_flag, depth_datum,depth_mode,shift_value,source_depth,source_offset,time_depth_name,total_samples,bytes_used,data,time_unit,depth_unit,invalid_value) values(@time_depth_id, @well_id, @checkshot_flag, @depth_datum, @depth_mode, @shift_value, @source_depth, @source_offset, @time_depth_name,@total_samples,@bytes_used,@data,@time_unit,@depth_unit,@invalid_value)";
                    cmd.CommandText = strCommand;
                    cmd.Parameters.Add(new MySqlParameter("@time_depth_id", objInfo.m_nID));
                    cmd.Parameters.Add(new MySqlParameter("@well_id", objInfo.m_nWellID));
                    cmd.Parameters.Add(new MySqlParameter("@checkshot_flag", objInfo.m_nCheckShotFlag));
                    cmd.Parameters.Add(new MySqlParameter("@depth_datum", objInfo.m_fDepthDatum));
                    cmd.Parameters.Add(new MySqlParameter("@depth_mode", objInfo.m_strDepthMode));
                    cmd.Parameters.Add(new MySqlParameter("@shift_value", objInfo.m_fShiftValue));
                    cmd.Parameters.Add(new MySqlParameter("@source_depth", objInfo.m_fSourceDepth));
                    cmd.Parameters.Add(new MySqlParameter("@source_offset", objInfo.m_fSourceOffset));
                    cmd.Parameters.Add(new MySqlParameter("@time_depth_name", objInfo.m_strName));
                    // total_samples is the list count, and it matches the number of 16-byte pairs
                    // packed into the blob below.
                    cmd.Parameters.Add(new MySqlParameter("@total_samples", lstData.Count));
                    cmd.Parameters.Add(new MySqlParameter("@time_unit", objInfo.m_nTimeUnit));
                    cmd.Parameters.Add(new MySqlParameter("@depth_unit", objInfo.m_nDepthUnit));
                    cmd.Parameters.Add(new MySqlParameter("@invalid_value", objInfo.m_fInvalid));

                    // Two doubles per sample: 3 samples give 8 * 3 * 2 = 48 bytes, and idx ends at
                    // exactly 48.
                    byte[] byteData = new byte[sizeof(double) * lstData.Count * 2];
                    int idx = 0;
                    for (int i = 0; i < lstData.Count; i++)
                    {
                        // Time is written before depth, matching the read order in getTimeDepth
                        // (time at offset i, depth at i + 8). Values are written as given, with no
                        // unit scaling.
                        double fT = lstData[i].m_fTime;
                        byte[] byteT = BitConverter.GetBytes(fT);
                        int n;
                        for (n = 0; n < byteT.Length; n++)
                        {
                            byteData[idx] = byteT[n];
                            idx++;
                        }

                        double fDepth = lstData[i].m_fDepth;
                        byte[] byteDepth = BitConverter.GetBytes(fDepth);
                        for (int j = 0; j < byteDepth.Length; j++)
                        {
                            byteData[idx] = byteDepth[j];
                            idx++;
                        }
                    }

                    // bytes_used records the blob length, 16 times the sample count.
                    cmd.Parameters.Add(new MySqlParameter("@bytes_used", byteData.Length));
                    cmd.Parameters.Add(new MySqlParameter("@data", byteData));

                    cmd.ExecuteNonQuery();

                }
                catch (Exception ex)
                {
                    m_strError = ex.Message;
                    return false;
                }
            }
            // Reached only when the insert succeeded or was skipped; nID is -1 exactly in the
            // skipped case.
            return nID != -1;
        }


        /// <summary>
        /// Removes the curve rows matching both the curve id and the well id of objInfo.
        /// </summary>
        public override bool deleteTimeDepth(gw_time_depth_info objInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                String strCommand = "delete from TIME_DEPTH_CURVE" + m_strProjectID + " where time_depth_id=" + objInfo.m_nID.ToString() + " and well_id=" + objInfo.m_nWellID.ToString();
                cmd.CommandText = strCommand;
                cmd.ExecuteNonQuery();
                // True means only that the statement ran; a delete that matched no rows also
                // returns true.
                return true;
            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Replaces a curve by deleting its row and inserting the new data under the same id. If
        /// objInfo.m_nID is -1, addTimeDepth allocates a fresh id and nID returns it.
        /// </summary>
        public override bool modifyTimeDepth(gw_time_depth_info objInfo, List<gw_time_depth_data> lstData, out int nID)
        {
            // Set before anything else so the out parameter is assigned on the exception path too.
            nID = objInfo.m_nID;
            // 删除与写入在同一事务中，写入失败时恢复原记录
            MySqlTransaction myTrans = null;
            try
            {
                myTrans = m_refConn.BeginTransaction();
                // The && short-circuits, so addTimeDepth is not called when the delete fails.
                // Either failure, including the connection check or the empty-list check inside
                // addTimeDepth, leads to the rollback below.
                if (deleteTimeDepth(objInfo) && addTimeDepth(objInfo, lstData, out nID))
                {
                    myTrans.Commit();
                    return true;
                }
                // Rollback covers the false returns from the two calls, which catch their own
                // exceptions instead of throwing here.
                myTrans.Rollback();
                return false;
            }
            catch (Exception ex)
            {
                // myTrans is null only when BeginTransaction itself threw, in which case there is
                // nothing to roll back.
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                m_strError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reports whether the given well already has a curve with this name in the current
        /// project's table.
        /// </summary>
        public override bool isExistedTimeDepth(int nWellID, string strName)
        {
            if (!m_bConnected)
            {
                return false;
            }
            bool bExisted = false;
            try
            {

                MySqlCommand cmd = m_refConn.CreateCommand();
                String strCommand = "select count(*) as RecNum from TIME_DEPTH_CURVE" + m_strProjectID + " where well_id=" + nWellID.ToString() + " and time_depth_name = @time_depth_name";
                cmd.CommandText = strCommand;
                // The name is bound as a parameter; a null name is matched as an empty string.
                cmd.Parameters.Add(new MySqlParameter("@time_depth_name", strName ?? ""));

                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // RecNum is read as text and converted; any count above zero means the name is
                    // taken.
                    int nRecNum = Convert.ToInt32(reader.GetString("RecNum"));
                    bExisted = (nRecNum > 0);

                }
                reader.Close();

            }
            catch (Exception)
            {
            }
            // Any exception is swallowed and leaves the answer false, as does a missing
            // connection.
            return bExisted;
        }

        /// <summary>
        /// Changes the stored name of a curve by id. Unlike the other methods it does not check
        /// m_bConnected.
        /// </summary>
        public override bool renameTimeDepth(int nID, string strNewName)
        {
            try
            {
                // The lower-case table name and the filter on time_depth_id alone mean every row
                // with this id is renamed, whatever its well_id.
                string strSQL = string.Format("update time_depth_curve{0} set time_depth_name=@time_depth_name where time_depth_id={1}", m_strProjectID, nID);
                MySqlCommand cmd = new MySqlCommand(strSQL, m_refConn);
                cmd.Parameters.Add(new MySqlParameter("@time_depth_name", strNewName ?? ""));
                cmd.ExecuteNonQuery();
                // True means the statement ran; an id with no rows still returns true.
                return true;
            }
            catch (Exception e)
            {
                // The message is only held in a local; m_strError is not set on this path.
                string strError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads the header of every wavelet in the current project's WAVELET table. Returns true
        /// only when at least one row was read.
        /// </summary>
        public override bool getWaveletInfo(ref List<gw_wavelet_info> lstInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstInfo == null)
            {
                return false;
            }
            lstInfo.Clear();

            try
            {

                MySqlCommand cmd = m_refConn.CreateCommand();
                String strCommand = "select * from WAVELET" + m_strProjectID;
                cmd.CommandText = strCommand;

                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Declared without new and filled field by field, which the compiler allows
                    // only for a struct whose every field is assigned before use. This is why
                    // every branch below sets each field exactly once.
                    gw_wavelet_info info;

                    // NULL columns get fixed defaults: surveyid and id become -1, startidx,
                    // stopidx, samplenum and mf become 0, step and samplerate become 1, min_v
                    // becomes -1 and max_v becomes 1.
                    if (reader.IsDBNull(reader.GetOrdinal("surveyid"))) info.m_nSurveyID = -1;
                    else info.m_nSurveyID = reader.GetInt32("surveyid");
                    // groupname and name are read without a NULL check, so a NULL in either column
                    // raises an exception, which the catch below swallows, ending the read at that
                    // row.
                    info.m_strGroupName = reader.GetString("groupname");
                    if (reader.IsDBNull(reader.GetOrdinal("id"))) info.m_nID = -1;
                    else info.m_nID = reader.GetInt32("id");
                    info.m_strName = reader.GetString("name");

                    if (reader.IsDBNull(reader.GetOrdinal("startidx"))) info.m_fStartIdx = 0;
                    else info.m_fStartIdx = reader.GetFloat("startidx");
                    if (reader.IsDBNull(reader.GetOrdinal("stopidx"))) info.m_fStopIdx = 0;
                    else info.m_fStopIdx = reader.GetFloat("stopidx");
                    if (reader.IsDBNull(reader.GetOrdinal("step"))) info.m_fStep = 1;
                    else info.m_fStep = reader.GetFloat("step");
                    if (reader.IsDBNull(reader.GetOrdinal("min_v"))) info.m_fMinValue = -1;
                    else info.m_fMinValue = reader.GetFloat("min_v");
                    if (reader.IsDBNull(reader.GetOrdinal("max_v"))) info.m_fMaxValue = 1;
                    else info.m_fMaxValue = reader.GetFloat("max_v");
                    if (reader.IsDBNull(reader.GetOrdinal("samplerate"))) info.m_fSampleRate = 1;
                    else info.m_fSampleRate = reader.GetFloat("samplerate");
                    if (reader.IsDBNull(reader.GetOrdinal("samplenum"))) info.m_nSampleNum = 0;
                    else info.m_nSampleNum = reader.GetInt32("samplenum");
                    if (reader.IsDBNull(reader.GetOrdinal("mf"))) info.m_fMF = 0;
                    else info.m_fMF = reader.GetFloat("mf");

                    // The struct is copied into the list, so the local can be reused on the next
                    // row.
                    lstInfo.Add(info);

                }
                reader.Close();

            }
            catch (Exception)
            {
            }


            // An empty table, a missing connection and an exception before the first row all give
            // false; rows read before an exception are kept and count toward true.
            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Collects the distinct group names used by one survey; true when at least one group was
        /// found.
        /// </summary>
        public override bool getWaveletGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstGroup == null)
            {
                return false;
            }
            lstGroup.Clear();

            try
            {

                MySqlCommand cmd = m_refConn.CreateCommand();
                // DISTINCT means each group name appears once in the list however many wavelets
                // share it.
                String strCommand = string.Format("select distinct groupname from wavelet{0} where surveyid={1}", m_strProjectID, nSurveyID);
                cmd.CommandText = strCommand;

                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    string strGroup = reader.GetString("groupname");
                    lstGroup.Add(strGroup);

                }
                reader.Close();

            }
            catch (Exception)
            {
            }


            // Failures are swallowed, so false covers both "no groups" and "query failed".
            return lstGroup.Count > 0;
        }

        /// <summary>
        /// Same header read and defaults as the parameterless overload, limited to one survey.
        /// </summary>
        public override bool getWaveletInfo(int nSurveyID, ref List<gw_wavelet_info> lstInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstInfo == null)
            {
                return false;
            }
            lstInfo.Clear();

            try
            {

                MySqlCommand cmd = m_refConn.CreateCommand();
                // Column names are matched without regard to case by MySQL here, so SURVEYID and
                // surveyid refer to the same column.
                String strCommand = "select * from WAVELET" + m_strProjectID + " where SURVEYID=" + nSurveyID.ToString();
                cmd.CommandText = strCommand;

                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    gw_wavelet_info info;

                    if (reader.IsDBNull(reader.GetOrdinal("surveyid"))) info.m_nSurveyID = -1;
                    else info.m_nSurveyID = reader.GetInt32("surveyid");
                    info.m_strGroupName = reader.GetString("groupname");
                    if (reader.IsDBNull(reader.GetOrdinal("id"))) info.m_nID = -1;
                    else info.m_nID = reader.GetInt32("id");
                    info.m_strName = reader.GetString("name");

                    if (reader.IsDBNull(reader.GetOrdinal("startidx"))) info.m_fStartIdx = 0;
                    else info.m_fStartIdx = reader.GetFloat("startidx");
                    if (reader.IsDBNull(reader.GetOrdinal("stopidx"))) info.m_fStopIdx = 0;
                    else info.m_fStopIdx = reader.GetFloat("stopidx");
                    if (reader.IsDBNull(reader.GetOrdinal("step"))) info.m_fStep = 1;
                    else info.m_fStep = reader.GetFloat("step");
                    if (reader.IsDBNull(reader.GetOrdinal("min_v"))) info.m_fMinValue = -1;
                    else info.m_fMinValue = reader.GetFloat("min_v");
                    if (reader.IsDBNull(reader.GetOrdinal("max_v"))) info.m_fMaxValue = 1;
                    else info.m_fMaxValue = reader.GetFloat("max_v");
                    if (reader.IsDBNull(reader.GetOrdinal("samplerate"))) info.m_fSampleRate = 1;
                    else info.m_fSampleRate = reader.GetFloat("samplerate");
                    if (reader.IsDBNull(reader.GetOrdinal("samplenum"))) info.m_nSampleNum = 0;
                    else info.m_nSampleNum = reader.GetInt32("samplenum");
                    if (reader.IsDBNull(reader.GetOrdinal("mf"))) info.m_fMF = 0;
                    else info.m_fMF = reader.GetFloat("mf");

                    lstInfo.Add(info);

                }
                reader.Close();

            }
            catch (Exception)
            {
            }


            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Same header read again, limited to one survey and one group name.
        /// </summary>
        public override bool getWaveletInfo(int nSurveyID, string strGroup, ref List<gw_wavelet_info> lstInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstInfo == null)
            {
                return false;
            }
            lstInfo.Clear();

            try
            {

                MySqlCommand cmd = m_refConn.CreateCommand();
                String strCommand = "select * from WAVELET" + m_strProjectID + " where SURVEYID=" + nSurveyID.ToString() + " and groupname=@groupname";
                cmd.CommandText = strCommand;
                // The group name is bound as a parameter; null becomes an empty string, so it
                // matches only rows whose groupname is empty.
                cmd.Parameters.Add(new MySqlParameter("@groupname", strGroup ?? ""));

                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    gw_wavelet_info info;

                    if (reader.IsDBNull(reader.GetOrdinal("surveyid"))) info.m_nSurveyID = -1;
                    else info.m_nSurveyID = reader.GetInt32("surveyid");
                    info.m_strGroupName = reader.GetString("groupname");
                    if (reader.IsDBNull(reader.GetOrdinal("id"))) info.m_nID = -1;
                    else info.m_nID = reader.GetInt32("id");
                    info.m_strName = reader.GetString("name");

                    if (reader.IsDBNull(reader.GetOrdinal("startidx"))) info.m_fStartIdx = 0;
                    else info.m_fStartIdx = reader.GetFloat("startidx");
                    if (reader.IsDBNull(reader.GetOrdinal("stopidx"))) info.m_fStopIdx = 0;
                    else info.m_fStopIdx = reader.GetFloat("stopidx");
                    if (reader.IsDBNull(reader.GetOrdinal("step"))) info.m_fStep = 1;
                    else info.m_fStep = reader.GetFloat("step");
                    if (reader.IsDBNull(reader.GetOrdinal("min_v"))) info.m_fMinValue = -1;
                    else info.m_fMinValue = reader.GetFloat("min_v");
                    if (reader.IsDBNull(reader.GetOrdinal("max_v"))) info.m_fMaxValue = 1;
                    else info.m_fMaxValue = reader.GetFloat("max_v");
                    if (reader.IsDBNull(reader.GetOrdinal("samplerate"))) info.m_fSampleRate = 1;
                    else info.m_fSampleRate = reader.GetFloat("samplerate");
                    if (reader.IsDBNull(reader.GetOrdinal("samplenum"))) info.m_nSampleNum = 0;
                    else info.m_nSampleNum = reader.GetInt32("samplenum");
                    if (reader.IsDBNull(reader.GetOrdinal("mf"))) info.m_fMF = 0;
                    else info.m_fMF = reader.GetFloat("mf");

                    lstInfo.Add(info);

                }
                reader.Close();

            }
            catch (Exception)
            {
            }


            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Loads the amplitude samples of one wavelet in one survey from the datablob column.
        /// </summary>
        public override bool getWaveletData(int nSurveyID, int nWaveletID, ref List<float> lstData)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstData == null)
            {
                return false;
            }
            lstData.Clear();


            // Starts as true, so when no row matches the method returns true with an empty list.
            bool bSucc = true;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strCommand = "select datablob from WAVELET" + m_strProjectID + " where surveyid=" + nSurveyID.ToString() + " and id = " + nWaveletID.ToString();
                cmd.CommandText = strCommand;

                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    byte[] byteData = (byte[])reader["datablob"];
                    // A blob shorter than one float is treated as failure and the list stays
                    // empty.
                    if (byteData.Length < sizeof(float))
                    {
                        bSucc = false;
                        break;
                    }
                    // Samples are consecutive 4-byte floats; a 10-byte blob yields two values
                    // (offsets 0 and 4) and the last 2 bytes are not read.
                    for (int i = 0; i + sizeof(float) <= byteData.Length; i += sizeof(float))
                    {
                        float pfValue = BitConverter.ToSingle(byteData, i);
                        lstData.Add(pfValue);
                    }

                    // Only the first matching row is used.
                    bSucc = lstData.Count > 0;
                    break;
                }
                reader.Close();

            }
            catch (Exception)
            {
            }

            return bSucc;
        }

        /// <summary>
        /// Same as the overload above but matches the wavelet id alone, in any survey; if several
        /// surveys share the id, whichever row the server returns first is used.
        /// </summary>
        public override bool getWaveletData(int nWaveletID, ref List<float> lstData)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstData == null)
            {
                return false;
            }
            lstData.Clear();


            bool bSucc = true;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // No survey filter, so the id alone selects the row.
                string strCommand = "select datablob from WAVELET" + m_strProjectID + " where id = " + nWaveletID.ToString();
                cmd.CommandText = strCommand;

                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    byte[] byteData = (byte[])reader["datablob"];
                    if (byteData.Length < sizeof(float))
                    {
                        bSucc = false;
                        break;
                    }
                    for (int i = 0; i + sizeof(float) <= byteData.Length; i += sizeof(float))
                    {
                        float pfValue = BitConverter.ToSingle(byteData, i);
                        lstData.Add(pfValue);
                    }

                    bSucc = lstData.Count > 0;
                    break;
                }
                reader.Close();

            }
            catch (Exception)
            {
            }

            return bSucc;
        }

        /// <summary>
        /// Fills both the header and the samples of one wavelet from a single row, combining the
        /// field defaults of getWaveletInfo with the blob decoding of getWaveletData.
        /// </summary>
        public override bool getWavelet(int nSurveyID, int nWaveletID, ref gw_wavelet_info objInfo, ref List<float> lstData)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstData == null)
            {
                return false;
            }
            lstData.Clear();


            bool bSucc = true;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strCommand = "select * from WAVELET" + m_strProjectID + " where surveyid=" + nSurveyID.ToString() + " and id = " + nWaveletID.ToString();
                cmd.CommandText = strCommand;

                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // objInfo is passed by ref and is a struct, so these writes reach the caller's
                    // variable. It is left unchanged when no row matches.
                    if (reader.IsDBNull(reader.GetOrdinal("surveyid"))) objInfo.m_nSurveyID = -1;
                    else objInfo.m_nSurveyID = reader.GetInt32("surveyid");
                    objInfo.m_strGroupName = reader.GetString("groupname");
                    if (reader.IsDBNull(reader.GetOrdinal("id"))) objInfo.m_nID = -1;
                    else objInfo.m_nID = reader.GetInt32("id");
                    objInfo.m_strName = reader.GetString("name");

                    if (reader.IsDBNull(reader.GetOrdinal("startidx"))) objInfo.m_fStartIdx = 0;
                    else objInfo.m_fStartIdx = reader.GetFloat("startidx");
                    if (reader.IsDBNull(reader.GetOrdinal("stopidx"))) objInfo.m_fStopIdx = 0;
                    else objInfo.m_fStopIdx = reader.GetFloat("stopidx");
                    if (reader.IsDBNull(reader.GetOrdinal("step"))) objInfo.m_fStep = 1;
                    else objInfo.m_fStep = reader.GetFloat("step");
                    if (reader.IsDBNull(reader.GetOrdinal("min_v"))) objInfo.m_fMinValue = -1;
                    else objInfo.m_fMinValue = reader.GetFloat("min_v");
                    if (reader.IsDBNull(reader.GetOrdinal("max_v"))) objInfo.m_fMaxValue = 1;
                    else objInfo.m_fMaxValue = reader.GetFloat("max_v");
                    if (reader.IsDBNull(reader.GetOrdinal("samplerate"))) objInfo.m_fSampleRate = 1;
                    else objInfo.m_fSampleRate = reader.GetFloat("samplerate");
                    if (reader.IsDBNull(reader.GetOrdinal("samplenum"))) objInfo.m_nSampleNum = 0;
                    else objInfo.m_nSampleNum = reader.GetInt32("samplenum");
                    if (reader.IsDBNull(reader.GetOrdinal("mf"))) objInfo.m_fMF = 0;
                    else objInfo.m_fMF = reader.GetFloat("mf");




                    // The header is already written into objInfo before the blob is checked, so a
                    // too-short blob still returns false with the header filled in.
                    byte[] byteData = (byte[])reader["datablob"];
                    if (byteData.Length < sizeof(float))
                    {
                        bSucc = false;
                        break;
                    }
                    for (int i = 0; i + sizeof(float) <= byteData.Length; i += sizeof(float))
                    {
                        float pfValue = BitConverter.ToSingle(byteData, i);
                        lstData.Add(pfValue);
                    }

                    bSucc = lstData.Count > 0;
                    break;
                }
                reader.Close();

            }
            catch (Exception)
            {
            }

            // As in getWaveletData, no matching row gives true with an empty list and an untouched
            // objInfo.
            return bSucc;
        }

    }
}
