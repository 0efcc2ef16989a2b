/*
 * Stores and loads wavelets and fault polygons in MySQL for GW_MySqlDatabase, using the connection
 * m_refConn and the flag m_bConnected, which must already be set. Wavelet rows live in a table
 * named WAVELET plus m_strProjectID, while fault polygon tables are named FAULTPOLYGON plus the
 * survey ID. Sample and point arrays are stored as binary blobs written with BitConverter, so the
 * add and get methods must keep the same byte layout: 4 bytes per wavelet sample and 16 bytes per
 * polygon point. New IDs come from getNextID before each insert, and most failures are caught and
 * reported as false or null rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using GW_Util;
using NWGIBaseObj.Item;
using System.Collections.ObjectModel;
using System.Globalization;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// Loads the wavelet whose id is nWaveletID: objInfo is filled from the first matching row
        /// and the blob is decoded into lstData. Returns false when not connected, when lstData is
        /// null, when no row matches, when the blob holds fewer than 4 bytes, or on any exception.
        /// </summary>
        public override bool getWavelet(int nWaveletID, ref gw_wavelet_info objInfo, ref List<float> lstData)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstData == null)
            {
                return false;
            }
            // Cleared up front so a caller reusing the list never sees old samples mixed with new
            // ones, even when the method returns false.
            lstData.Clear();
            bool bSuccessed = false;
            MySqlDataReader _read = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The id is an int, so it is written straight into the query text against the
                // project's wavelet table.
                string strCMD = "select * from WAVELET" + m_strProjectID + " where " +
                    "id = " + nWaveletID.ToString();
                cmd.CommandText = strCMD;
                _read = cmd.ExecuteReader();
                // Only the first row is used, because the loop ends with break on both paths after
                // decoding it.
                while (_read.Read())
                {
                    // NULL numeric columns get fallback values instead of throwing: -1 for ids, 0
                    // for start, stop, sample count and mf, 1 for step and sample rate, and -1 to
                    // 1 for the value range.
                    if (_read.IsDBNull(_read.GetOrdinal("surveyid")))
                    {
                        objInfo.m_nSurveyID = -1;
                    }
                    else
                    {
                        objInfo.m_nSurveyID = _read.GetInt32("surveyid");
                    }
                    objInfo.m_strGroupName = _read.GetString("groupname");
                    if (_read.IsDBNull(_read.GetOrdinal("id")))
                    {
                        objInfo.m_nID = -1;
                    }
                    else
                    {
                        objInfo.m_nID = _read.GetInt32("id");
                    }
                    objInfo.m_strName = _read.GetString("name");
                    if (_read.IsDBNull(_read.GetOrdinal("startidx")))
                    {
                        objInfo.m_fStartIdx = 0.0f;
                    }
                    else
                    {
                        objInfo.m_fStartIdx = _read.GetFloat("startidx");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("stopidx")))
                    {
                        objInfo.m_fStopIdx = 0.0f;
                    }
                    else
                    {
                        objInfo.m_fStopIdx = _read.GetFloat("stopidx");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("step")))
                    {
                        objInfo.m_fStep = 1.0f;
                    }
                    else
                    {
                        objInfo.m_fStep = _read.GetFloat("step");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("min_v")))
                    {
                        objInfo.m_fMinValue = -1.0f;
                    }
                    else
                    {
                        objInfo.m_fMinValue = _read.GetFloat("min_v");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("max_v")))
                    {
                        objInfo.m_fMaxValue = 1.0f;
                    }
                    else
                    {
                        objInfo.m_fMaxValue = _read.GetFloat("max_v");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("samplerate")))
                    {
                        objInfo.m_fSampleRate = 1.0f;
                    }
                    else
                    {
                        objInfo.m_fSampleRate = _read.GetFloat("samplerate");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("samplenum")))
                    {
                        objInfo.m_nSampleNum = 0;
                    }
                    else
                    {
                        objInfo.m_nSampleNum = _read.GetInt32("samplenum");
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("mf")))
                    {
                        objInfo.m_fMF = 0;
                    }
                    else
                    {
                        objInfo.m_fMF = _read.GetFloat("mf");
                    }
                    // The blob is the sample array packed as consecutive 4-byte floats in
                    // BitConverter's byte order for this machine, as addWavelet writes it; a NULL
                    // datablob makes this cast throw, and the catch below returns false.
                    byte[] contentBlob = (byte[])(_read["datablob"]);
                    // A blob shorter than one float cannot hold any sample, so the wavelet is
                    // reported as not loaded.
                    if (contentBlob.Length < 4)
                    {
                        bSuccessed = false;
                        break;
                    }
                    // The i + 4 bound drops a trailing partial float. For example, a 10-byte blob
                    // yields samples from offsets 0 and 4, and its last 2 bytes are ignored.
                    for (int i = 0; i + 4 <= contentBlob.Length; i += 4)
                    {
                        float fAmp = BitConverter.ToSingle(contentBlob, i);
                        lstData.Add(fAmp);
                    }
                    bSuccessed = (lstData.Count > 0);
                    break;
                }
                _read.Close();
            }
            catch (System.Exception)
            {
                // Any database or cast error yields false, but objInfo is passed by ref and may
                // already hold fields copied from the row.
                return false;
            }
            finally
            {
                // The reader is closed here as well so that an exception does not leave it open on
                // m_refConn, which every other method here also uses.
                if (_read != null)
                    _read.Close();
            }
            return bSuccessed;
        }
        /// <summary>
        /// Counts the wavelets in the project table that match survey, group and name, and returns
        /// true only when the count is above zero. A missing connection or any exception also gives
        /// false, so false does not prove the wavelet is absent.
        /// </summary>
        public override bool isExistedWavelet(int nSurveyID, string strGroupName, string strName)
        {
            if (!m_bConnected)
            {
                return false;
            }
            bool bExisted = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The survey ID is an int and goes directly into the text; the two strings go
                // through parameters, with null sent as an empty string.
                string strCMD = string.Format("select count(*) as RecNum from wavelet{0} where SURVEYID=", m_strProjectID)
                    + nSurveyID.ToString() + " and groupname=@groupname and NAME = @name";
                cmd.CommandText = strCMD;
                cmd.Parameters.Add(new MySqlParameter("@groupname", strGroupName ?? ""));
                cmd.Parameters.Add(new MySqlParameter("@name", strName ?? ""));
                MySqlDataReader _read = cmd.ExecuteReader();
                // count(*) returns a single row, so bExisted is set once.
                while (_read.Read())
                {
                    string strRecNum = _read.GetString("RecNum");
                    int nRecNum = Convert.ToInt32(strRecNum);
                    bExisted = nRecNum > 0;
                }
                _read.Close();
            }
            catch (System.Exception)
            {

            }
            return bExisted;
        }
        /// <summary>
        /// Inserts a new wavelet with a freshly allocated id and the samples in lstData.
        /// objInfo.m_nID is overwritten with that id before the insert runs, so after a failed
        /// insert the caller's objInfo still carries the unused id. Returns false when not
        /// connected, when lstData is null or empty, when no id could be obtained, or when the
        /// insert throws.
        /// </summary>
        public override bool addWavelet(ref gw_wavelet_info objInfo, ref List<float> lstData)
        {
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
            int nID = -1;
            string strError = "";
            // The next id is requested for this project's wavelet table; strError is not examined.
            string strNextID = getNextID("wavelet" + m_strProjectID, out strError);
            // nID stays -1 when getNextID returns null. When the returned text is not an integer,
            // TryParse writes 0 and the code resets nID to -1, so -1 alone means there is no
            // usable id.
            if ((strNextID != null) &&
                !int.TryParse(strNextID, out nID))
            {
                nID = -1;
            }

            // The insert is attempted only with a valid id; otherwise the method falls through and
            // returns false.
            if (nID != -1)
            {
                objInfo.m_nID = nID;
                try
                {
                    MySqlCommand cmd = m_refConn.CreateCommand();
                    string strInsertCMD = "insert into wavelet" + m_strProjectID + "(surveyid, groupname, id, name, startidx, stopidx, step, min_v, max_v, samplerate, samplenum, mf, datablob) " +
                    "values(@surveyid, @groupname, @id, @name, @startidx, @stopidx, @step, @min_v, @max_v, @samplerate, @samplenum, @mf, @datablob)";
                    cmd.CommandText = strInsertCMD;
                    cmd.Parameters.Add(new MySqlParameter("@surveyid", objInfo.m_nSurveyID));
                    cmd.Parameters.Add(new MySqlParameter("@groupname", objInfo.m_strGroupName));
                    cmd.Parameters.Add(new MySqlParameter("@id", objInfo.m_nID));
                    cmd.Parameters.Add(new MySqlParameter("@name", objInfo.m_strName));
                    cmd.Parameters.Add(new MySqlParameter("@startidx", objInfo.m_fStartIdx));
                    cmd.Parameters.Add(new MySqlParameter("@stopidx", objInfo.m_fStopIdx));
                    cmd.Parameters.Add(new MySqlParameter("@step", objInfo.m_fStep));
                    cmd.Parameters.Add(new MySqlParameter("@min_v", objInfo.m_fMinValue));
                    cmd.Parameters.Add(new MySqlParameter("@max_v", objInfo.m_fMaxValue));
                    cmd.Parameters.Add(new MySqlParameter("@samplerate", objInfo.m_fSampleRate));
                    cmd.Parameters.Add(new MySqlParameter("@samplenum", objInfo.m_nSampleNum));
                    cmd.Parameters.Add(new MySqlParameter("@mf", objInfo.m_fMF));

                    // Each float takes 4 bytes, matching the layout getWavelet decodes. For
                    // example, 3 samples give a 12-byte blob with sample i at offset i * 4.
                    byte[] buff_blob = new byte[4 * lstData.Count];
                    for (int i = 0; i < lstData.Count; i++)
                    {
                        // BitConverter writes the float in this machine's byte order, and
                        // getWavelet reads it back the same way.
                        byte[] tmp_bytes = BitConverter.GetBytes(lstData[i]);
                        for (int r = 0; r < tmp_bytes.Length; r++)
                        {
                            buff_blob[i * 4 + r] = tmp_bytes[r];
                        }
                    }
                    cmd.Parameters.Add(new MySqlParameter("@datablob", buff_blob));
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            // nID is -1 here only when no id was allocated; otherwise the insert ran without an
            // exception.
            return nID != -1;
        }

        /// <summary>
        /// Deletes the wavelet row with the given id from the project's table. True means the
        /// statement ran without error, not that a row existed, because the affected-row count is
        /// not checked.
        /// </summary>
        public override bool deleteWavelet(int nWaveletID)
        {
            if (!m_bConnected)
            {
                return false;
            }
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strCMD = string.Format("delete from wavelet{0} where ID={1} ", m_strProjectID, nWaveletID);

                cmd.CommandText = strCMD;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Sets the NAME of the wavelet with the given id, sending a null name as an empty string.
        /// m_bConnected is not consulted; any exception from building or running the command is
        /// caught and gives false. As with delete, true does not mean a row was changed.
        /// </summary>
        public override bool renameWavelet(int nWaveletID, string strNewName)
        {
            try
            {
                string strSQL = string.Format("update wavelet{0} set NAME=@name where ID={1}",
                m_strProjectID, nWaveletID);

                MySqlCommand cmd = new MySqlCommand(strSQL, m_refConn);
                cmd.Parameters.Add(new MySqlParameter("@name", strNewName ?? ""));
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception ex)
            {
                string strErr = ex.Message;
            }

            return false;
        }

        /// <summary>
        /// Lists the distinct group names in the given survey's fault polygon table and returns
        /// true only when at least one group is found.
        /// </summary>
        public override bool getFaultPolygonGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstGroup == null)
            {
                return false;
            }
            // Cleared first so that the results never mix with the list's earlier contents.
            lstGroup.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // Unlike the wavelet tables, fault polygon tables are suffixed with the survey ID,
                // which here appears both in the table name and in the filter.
                string strCMD = string.Format("select distinct groupname from FAULTPOLYGON{0} where surveyid=", nSurveyID)
                    + nSurveyID.ToString();
                cmd.CommandText = strCMD;
                MySqlDataReader _read = cmd.ExecuteReader();
                while (_read.Read())
                {
                    string strGroupName = _read.GetString("groupname");
                    lstGroup.Add(strGroupName);
                }
                _read.Close();
            }
            catch (System.Exception)
            {

            }
            // If an exception occurs mid-read, the groups collected so far are kept and still
            // count toward the result.
            return lstGroup.Count > 0;
        }

        /// <summary>
        /// Reads the descriptive and styling fields of every fault polygon in the survey's table
        /// into lstInfo, leaving out the point blob. Returns true only when at least one row was
        /// read; an exception mid-read keeps the rows already added.
        /// </summary>
        public override bool getFaultPolygonInfo(int nSurveyID, ref List<gw_fault_polygon_info> lstInfo)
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
            MySqlDataReader _read = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strCMD = string.Format("select * from FAULTPOLYGON{0} where surveyid=", nSurveyID)
                    + nSurveyID.ToString();
                cmd.CommandText = strCMD;
                _read = cmd.ExecuteReader();
                while (_read.Read())
                {
                    // gw_fault_polygon_info is a struct that is assigned field by field here, so
                    // the compiler requires every field to be set before lstInfo.Add. Any field
                    // added to the struct must also be filled in this loop.
                    gw_fault_polygon_info objInfo;
                    if (_read.IsDBNull(_read.GetOrdinal("surveyid")))
                    {
                        objInfo.m_nSurveyID = -1;
                    }
                    else
                    {
                        objInfo.m_nSurveyID = _read.GetInt32("surveyid");
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("faultid")))
                    {
                        objInfo.m_nFaultID = -1;
                    }
                    else
                    {
                        objInfo.m_nFaultID = _read.GetInt32("faultid");
                    }
                    objInfo.m_strFaultName = _read.GetString("faultname");
                    if (_read.IsDBNull(_read.GetOrdinal("pointnum")))
                    {
                        objInfo.m_nPointNum = 0;
                    }
                    else
                    {
                        objInfo.m_nPointNum = _read.GetInt32("pointnum");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("pickid")))
                    {
                        objInfo.m_nPickID = 0;
                    }
                    else
                    {
                        objInfo.m_nPickID = _read.GetInt32("pickid");
                    }
                    objInfo.m_strGroupName = _read.GetString("groupname");
                    // The type is fixed to fault, since every row comes from a fault polygon
                    // table.
                    objInfo.m_enumType = GW_POLYGON_TYPE.GW_POLYGON_TYPE_FAULT;
                    // A NULL color defaults to red for lines and blue for fill.
                    if (_read.IsDBNull(_read.GetOrdinal("LINECOLOR")))
                    {
                        objInfo.m_refPolygonLineColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        // A stored color is either a known color name or hex ARGB digits, as
                        // produced by Color.Name in addFaultPolygon. A leading '#' becomes a space
                        // and is trimmed off, and text that is not a known name is parsed as hex.
                        // For example, "ff0000ff" parses as 0xFF0000FF, which HexNumber maps to
                        // the int -16776961, and FromArgb gives opaque blue. A six-digit value
                        // such as "#00FF00" gives alpha 0.
                        string strColor = _read.GetString("LINECOLOR");
                        strColor = strColor.Replace('#', ' ');
                        strColor = strColor.Trim();
                        System.Drawing.Color clrConvert = System.Drawing.Color.FromName(strColor);
                        if (!clrConvert.IsKnownColor)
                        {
                            // A string that is neither a known name nor valid hex throws here and
                            // ends the whole read through the outer catch, which keeps only the
                            // rows already added.
                            int varColor = int.Parse(strColor, NumberStyles.HexNumber);
                            clrConvert = System.Drawing.Color.FromArgb(varColor);
                        }
                        objInfo.m_refPolygonLineColor = clrConvert;
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("CONTENTCOLOR")))
                    {
                        objInfo.m_refPolygonFillColor = System.Drawing.Color.Blue;
                    }
                    else
                    {
                        string strColor = _read.GetString("CONTENTCOLOR");
                        strColor = strColor.Replace('#', ' ');
                        strColor = strColor.Trim();
                        System.Drawing.Color clrConvert = System.Drawing.Color.FromName(strColor);
                        if (!clrConvert.IsKnownColor)
                        {
                            int varColor = int.Parse(strColor, NumberStyles.HexNumber);
                            clrConvert = System.Drawing.Color.FromArgb(varColor);
                        }
                        objInfo.m_refPolygonFillColor = clrConvert;
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("LINEWIDTH")))
                    {
                        objInfo.m_nPolygonLineWidth = 2;
                    }
                    else
                    {
                        objInfo.m_nPolygonLineWidth = _read.GetInt32("LINEWIDTH");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("LINESTYLE")))
                    {
                        objInfo.m_refPolygonLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    else
                    {
                        string strStyle = _read.GetString("LINESTYLE");
                        // addFaultPolygon stores the style as its DashStyle name, such as Dash. An
                        // unrecognised name makes Enum.Parse throw, which ends the read just as a
                        // bad color does.
                        objInfo.m_refPolygonLineStyle = (System.Drawing.Drawing2D.DashStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), strStyle);
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("FILLMODE")))
                    {
                        objInfo.m_refPolygonFillStyle = GW_POLYGON_FILL_MODE.GW_POLYGON_FILL_EMPTY;
                    }
                    else
                    {
                        // FILLMODE holds the enum's integer value; NULL means an empty fill.
                        objInfo.m_refPolygonFillStyle = (GW_POLYGON_FILL_MODE)_read.GetInt32("FILLMODE");
                    }
                    // Any failure to read a date falls back to the current local time, so the date
                    // fields never stop a row from being added.
                    try
                    {
                        objInfo.m_objCreateDate = _read.GetDateTime("CREATEDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objCreateDate = DateTime.Now;
                    }
                    try
                    {
                        objInfo.m_objModifyDate = _read.GetDateTime("MODIFYDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objModifyDate = DateTime.Now;
                    }
                    lstInfo.Add(objInfo);
                }
                _read.Close();
            }
            catch (System.Exception)
            {

            }
            finally
            {
                if (_read != null)
                    _read.Close();
            }
            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Uses the same column mapping and defaults as the survey-wide overload, limited to one
        /// group name. The group is passed as a parameter, with null sent as an empty string.
        /// </summary>
        public override bool getFaultPolygonInfo(int nSurveyID, string strGroupName, ref List<gw_fault_polygon_info> lstInfo)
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
            MySqlDataReader _read = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strCMD = string.Format("select * from FAULTPOLYGON{0} where surveyid=", nSurveyID)
                    + nSurveyID.ToString() + " and groupname=@groupname";
                cmd.CommandText = strCMD;
                cmd.Parameters.Add(new MySqlParameter("@groupname", strGroupName ?? ""));
                _read = cmd.ExecuteReader();
                while (_read.Read())
                {
                    // This is also the struct, so every field must be assigned before the Add
                    // below.
                    gw_fault_polygon_info objInfo;
                    if (_read.IsDBNull(_read.GetOrdinal("surveyid")))
                    {
                        objInfo.m_nSurveyID = -1;
                    }
                    else
                    {
                        objInfo.m_nSurveyID = _read.GetInt32("surveyid");
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("faultid")))
                    {
                        objInfo.m_nFaultID = -1;
                    }
                    else
                    {
                        objInfo.m_nFaultID = _read.GetInt32("faultid");
                    }
                    objInfo.m_strFaultName = _read.GetString("faultname");
                    if (_read.IsDBNull(_read.GetOrdinal("pointnum")))
                    {
                        objInfo.m_nPointNum = 0;
                    }
                    else
                    {
                        objInfo.m_nPointNum = _read.GetInt32("pointnum");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("pickid")))
                    {
                        objInfo.m_nPickID = 0;
                    }
                    else
                    {
                        objInfo.m_nPickID = _read.GetInt32("pickid");
                    }
                    objInfo.m_strGroupName = _read.GetString("groupname");
                    objInfo.m_enumType = GW_POLYGON_TYPE.GW_POLYGON_TYPE_FAULT;
                    if (_read.IsDBNull(_read.GetOrdinal("LINECOLOR")))
                    {
                        objInfo.m_refPolygonLineColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        // Parsed as in the survey-wide overload: a known name first, otherwise hex
                        // digits after the '#' is dropped.
                        string strColor = _read.GetString("LINECOLOR");
                        strColor = strColor.Replace('#', ' ');
                        strColor = strColor.Trim();
                        System.Drawing.Color clrConvert = System.Drawing.Color.FromName(strColor);
                        if (!clrConvert.IsKnownColor)
                        {
                            int varColor = int.Parse(strColor, NumberStyles.HexNumber);
                            clrConvert = System.Drawing.Color.FromArgb(varColor);
                        }
                        objInfo.m_refPolygonLineColor = clrConvert;
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("CONTENTCOLOR")))
                    {
                        objInfo.m_refPolygonFillColor = System.Drawing.Color.Blue;
                    }
                    else
                    {
                        string strColor = _read.GetString("CONTENTCOLOR");
                        strColor = strColor.Replace('#', ' ');
                        strColor = strColor.Trim();
                        System.Drawing.Color clrConvert = System.Drawing.Color.FromName(strColor);
                        if (!clrConvert.IsKnownColor)
                        {
                            int varColor = int.Parse(strColor, NumberStyles.HexNumber);
                            clrConvert = System.Drawing.Color.FromArgb(varColor);
                        }
                        objInfo.m_refPolygonFillColor = clrConvert;
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("LINEWIDTH")))
                    {
                        objInfo.m_nPolygonLineWidth = 2;
                    }
                    else
                    {
                        objInfo.m_nPolygonLineWidth = _read.GetInt32("LINEWIDTH");
                    }
                    if (_read.IsDBNull(_read.GetOrdinal("LINESTYLE")))
                    {
                        objInfo.m_refPolygonLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    else
                    {
                        string strStyle = _read.GetString("LINESTYLE");
                        objInfo.m_refPolygonLineStyle = (System.Drawing.Drawing2D.DashStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), strStyle);
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("FILLMODE")))
                    {
                        objInfo.m_refPolygonFillStyle = GW_POLYGON_FILL_MODE.GW_POLYGON_FILL_EMPTY;
                    }
                    else
                    {
                        objInfo.m_refPolygonFillStyle = (GW_POLYGON_FILL_MODE)_read.GetInt32("FILLMODE");
                    }
                    try
                    {
                        objInfo.m_objCreateDate = _read.GetDateTime("CREATEDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objCreateDate = DateTime.Now;
                    }
                    try
                    {
                        objInfo.m_objModifyDate = _read.GetDateTime("MODIFYDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objModifyDate = DateTime.Now;
                    }

                    lstInfo.Add(objInfo);
                }
                _read.Close();
            }
            catch (System.Exception)
            {

            }
            finally
            {
                if (_read != null)
                    _read.Close();
            }
            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Decodes the point blob of one fault polygon into lstData, using only the first matching
        /// row. bSuccessed starts true, so when no row matches, the method returns true with
        /// lstData empty. A blob under 16 bytes, a missing connection, a null list or any exception
        /// gives false.
        /// </summary>
        public override bool getFaultPolygonData(int nSurveyID, int nFaultID, ref List<gw_2d_point> lstData)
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
            bool bSuccessed = true;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strCMD = string.Format("select datablob from FAULTPOLYGON{0} where surveyid=", nSurveyID)
                    + nSurveyID.ToString() + " and faultid = " + nFaultID.ToString();
                cmd.CommandText = strCMD;
                MySqlDataReader _read = cmd.ExecuteReader();
                while (_read.Read())
                {
                    // Each point is 16 bytes: X as a double at offset i and Y as a double at i +
                    // 8, the layout addFaultPolygon writes.
                    byte[] contentBlob = (byte[])(_read["datablob"]);
                    if (contentBlob.Length < 16)
                    {
                        bSuccessed = false;
                        break;
                    }
                    // Trailing bytes that do not fill a whole point are skipped. For example, a
                    // 40-byte blob gives points at offsets 0 and 16 and leaves 8 bytes unused.
                    for (int i = 0; i + 16 <= contentBlob.Length; i += 16)
                    {
                        gw_2d_point pt;
                        pt.m_fX = BitConverter.ToDouble(contentBlob, i);
                        pt.m_fY = BitConverter.ToDouble(contentBlob, i + 8);
                        lstData.Add(pt);
                    }
                    bSuccessed = (lstData.Count > 0);
                    break;
                }
                _read.Close();
            }
            catch (System.Exception)
            {
                return false;
            }
            return bSuccessed;
        }

        /// <summary>
        /// Builds a FaultPolygonInfo, points included, for every row in the survey's fault polygon
        /// table. Returns null when not connected or when no row was read, rather than an empty
        /// collection; an exception mid-read keeps the rows already added. The color, width, style
        /// and fill columns are not read here.
        /// </summary>
        public override ObservableCollection<FaultPolygonInfo> getFaultPolygonData(int nSurveyID)
        {
            if (!m_bConnected)
            {
                return null;
            }

            ObservableCollection<FaultPolygonInfo> objs = new ObservableCollection<FaultPolygonInfo>();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strCMD = string.Format("select * from FAULTPOLYGON{0} where surveyid=", nSurveyID)
                    + nSurveyID.ToString();
                cmd.CommandText = strCMD;
                MySqlDataReader _read = cmd.ExecuteReader();
                while (_read.Read())
                {
                    FaultPolygonInfo info = new FaultPolygonInfo();
                    if (_read.IsDBNull(_read.GetOrdinal("surveyid")))
                    {
                        info.SurveyId = -1;
                    }
                    else
                    {
                        info.SurveyId = _read.GetInt32("surveyid");
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("faultid")))
                    {
                        info.FaultId = -1;
                    }
                    else
                    {
                        info.FaultId = _read.GetInt32("faultid");
                    }
                    info.FaultName = _read.GetString("faultname");
                    if (_read.IsDBNull(_read.GetOrdinal("pointnum")))
                    {
                        info.PointNums = 0;
                    }
                    else
                    {
                        info.PointNums = _read.GetInt32("pointnum");
                    }

                    try
                    {
                        // A date that cannot be read becomes the current local time instead of
                        // failing the row.
                        info.CreateDate = _read.GetDateTime("createdate");
                    }
                    catch (System.Exception)
                    {
                        info.CreateDate = DateTime.Now;
                    }
                    try
                    {
                        info.ModifyDate = _read.GetDateTime("modifydate");
                    }
                    catch (System.Exception)
                    {
                        info.ModifyDate = DateTime.Now;
                    }

                    if (_read.IsDBNull(_read.GetOrdinal("pickid")))
                    {
                        info.PickId = 0;
                    }
                    else
                    {
                        info.PickId = _read.GetInt32("pickid");
                    }

                    info.GroupName = _read.GetString("groupname");

                    byte[] contentBlob = (byte[])(_read["datablob"]);
                    // Unlike the list overload, no minimum length is checked here: a blob under 16
                    // bytes leaves the points empty but the row is still added. A NULL datablob
                    // makes the cast above throw, which ends the read.
                    for (int i = 0; i + 16 <= contentBlob.Length; i += 16)
                    {
                        PointInfo pt = new PointInfo();
                        pt.X = BitConverter.ToDouble(contentBlob, i);
                        pt.Y = BitConverter.ToDouble(contentBlob, i + 8);
                        info.PointData.Add(pt);
                    }
                    objs.Add(info);
                }
                _read.Close();
            }
            catch (System.Exception)
            {

            }
            if (objs.Count > 0)
            {
                return objs;
            }

            return null;
        }

        /// <summary>
        /// Inserts a fault polygon row, with its points and styling, into the survey's table and
        /// reports the fault id through nFaultID. An id of -1 in objInfo asks getNextID for a new
        /// one; any other id is used as given. objInfo is a struct passed by value, so the id
        /// written into it below changes only the local copy, and callers learn the id only from
        /// nFaultID.
        /// </summary>
        public override bool addFaultPolygon(gw_fault_polygon_info objInfo, List<gw_2d_point> lstData, out int nFaultID)
        {
            // nFaultID is assigned first because an out parameter must be set on every return
            // path, including the early false returns.
            nFaultID = objInfo.m_nFaultID;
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

            if (objInfo.m_nFaultID == -1)
            {
                string strError = "";
                string strNextID = getNextID("FAULTPOLYGON" + objInfo.m_nSurveyID.ToString(), out strError);
                // As in addWavelet, a null reply keeps nFaultID at -1, and text that does not
                // parse is reset to -1 after TryParse writes 0.
                if ((strNextID != null) &&
                    !int.TryParse(strNextID, out nFaultID))
                {
                    nFaultID = -1;
                }
            }
            else
            {
                nFaultID = objInfo.m_nFaultID;
            }

            if (nFaultID != -1)

            {
                objInfo.m_nFaultID = nFaultID;
                try
                {
                    MySqlCommand cmd = m_refConn.CreateCommand();
                    // The table name uses the survey ID from objInfo, which is the table that
                    // getFaultPolygonInfo and getFaultPolygonData read.
                    string strInsertCMD = string.Format("insert into FAULTPOLYGON{0}(surveyid, faultid, faultname, pointnum,createdate,modifydate,pickid, datablob,groupname,"
                        , objInfo.m_nSurveyID)
                     + "LINECOLOR,CONTENTCOLOR,LINEWIDTH,LINESTYLE,FILLMODE) "
                    + "values(@surveyid, @faultid, @faultname, @pointnum, @createdate, @modifydate, @pickid, @datablob, @groupname,"
               + "@LINECOLOR,@CONTENTCOLOR,@LINEWIDTH,@LINESTYLE,@FILLMODE)";
                    cmd.CommandText = strInsertCMD;
                    cmd.Parameters.Add(new MySqlParameter("@surveyid", objInfo.m_nSurveyID));
                    cmd.Parameters.Add(new MySqlParameter("@faultid", objInfo.m_nFaultID));
                    cmd.Parameters.Add(new MySqlParameter("@faultname", objInfo.m_strFaultName));
                    // pointnum comes from objInfo.m_nPointNum as given and is not computed from
                    // lstData.
                    cmd.Parameters.Add(new MySqlParameter("@pointnum", objInfo.m_nPointNum));
                    // Both dates are set to the current time on insert; objInfo's own date fields
                    // are not used.
                    cmd.Parameters.Add(new MySqlParameter("@createdate", DateTime.Now));
                    cmd.Parameters.Add(new MySqlParameter("@modifydate", DateTime.Now));
                    cmd.Parameters.Add(new MySqlParameter("@pickid", objInfo.m_nPickID));
                    cmd.Parameters.Add(new MySqlParameter("@groupname", objInfo.m_strGroupName));
                    // Each point takes two 8-byte doubles, X before Y. For example, 3 points give
                    // a 48-byte blob with point i at offset i * 16.
                    byte[] buff_blob = new byte[8 * lstData.Count * 2];
                    int nOffset = 0;
                    for (int i = 0; i < lstData.Count; i++)
                    {
                        byte[] xBytes = BitConverter.GetBytes(lstData[i].m_fX);
                        int j;
                        for (j = 0; j < xBytes.Length; j++)
                        {
                            buff_blob[nOffset] = xBytes[j];
                            nOffset++;
                        }
                        byte[] yBytes = BitConverter.GetBytes(lstData[i].m_fY);
                        for (int r = 0; r < yBytes.Length; r++)
                        {
                            buff_blob[nOffset] = yBytes[r];
                            nOffset++;
                        }
                    }
                    cmd.Parameters.Add(new MySqlParameter("@datablob", buff_blob));
                    // Color.Name gives a known color's name or, for other colors, their ARGB value
                    // as hex digits; the readers parse either form.
                    cmd.Parameters.Add(new MySqlParameter("@LINECOLOR", objInfo.m_refPolygonLineColor.Name));
                    cmd.Parameters.Add(new MySqlParameter("@CONTENTCOLOR", objInfo.m_refPolygonFillColor.Name));
                    cmd.Parameters.Add(new MySqlParameter("@LINEWIDTH", objInfo.m_nPolygonLineWidth));
                    // The dash style is saved as its name so that the readers can restore it with
                    // Enum.Parse, while the fill mode goes in as its integer value.
                    cmd.Parameters.Add(new MySqlParameter("@LINESTYLE", objInfo.m_refPolygonLineStyle.ToString()));
                    cmd.Parameters.Add(new MySqlParameter("@FILLMODE", (int)objInfo.m_refPolygonFillStyle));
                    cmd.ExecuteNonQuery();

                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            // True means an id was available and the insert ran without an exception.
            return nFaultID != -1;
        }
    }
}
