/*
 * Reads and updates per-survey SPS, SEG-Y and well tables over the shared connection m_refConn,
 * forming each table name by appending a seismic or project id to a fixed prefix. Each method
 * builds its own MySqlCommand, turns result rows into info objects and returns them to the caller.
 * Failures are caught: most methods put the exception message in errMsg and return whatever was
 * collected, two of them return null instead, and updateSegyDataExecute drops the error entirely.
 * No method depends on another having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SEWPF.DataManager.Info;
using System.Data;
using MySql.Data.MySqlClient;
namespace GW_Model
{
    public partial class GW_MySqlDatabase:GW_Database
    {
        #region Shot

        /// <summary>
        /// Groups the SPS_S table by FIELD_GROUP_INDEX and returns one entry per group holding the
        /// smallest and largest ID in it. For example, IDs 1–50 in group 0 and IDs 51–90 in group 1
        /// give (1,50,0) and (51,90,1). On an exception the list holds only the groups read before
        /// the failure.
        /// </summary>
        public override List<SPSShotInfo> getMinShot(int SeismicId, out string errMsg)
        {
            errMsg = "";
            List<SPSShotInfo> listShotInfo = new List<SPSShotInfo>();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format("select min(ID) as min, max(ID) as max,FIELD_GROUP_INDEX from SPS_S{0} s group by S.FIELD_GROUP_INDEX", SeismicId);
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    SPSShotInfo info = new SPSShotInfo();
                    info.MinValue = reader.GetInt32(0);
                    info.MaxValue = reader.GetInt32(1);
                    info.FieldGroupIndex = reader.GetInt32(2);
                    listShotInfo.Add(info);
                }
                reader.Close();
                cmd.Dispose();
            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                // Covers the path where an exception skipped the Close inside the try block, so
                // the reader does not stay open on the shared connection.
                if (reader != null)
                    reader.Close();
            }
            return listShotInfo;
        }

        #endregion
        #region SegyInfo

        /// <summary>
        /// Loads one SPSSegyInfo per SPS_SEGY row, stamping each with the seismic id passed in,
        /// since the table itself carries no such column.
        /// </summary>
        public override List<SPSSegyInfo> getSegYInfos(int SeismicId, out string errMsg)
        {
            errMsg = "";
            List<SPSSegyInfo> segyInfos = new List<SPSSegyInfo>();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format("select SHOTID , TRACECOUNT,SEGYTRACE_IN_FILE,TRACEHASINFOCOUNT ,SEGYFILEIDX from SPS_SEGY{0} ", SeismicId);
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    SPSSegyInfo info = new SPSSegyInfo();
                    info.ShotId = reader.GetInt32(0);
                    info.TraceCount = reader.GetInt32(1);
                    info.SegYTraceInFile = reader.GetInt32(2);
                    info.TraceHasInfoCount = reader.GetInt32(3);
                    info.SegYFileIdx = reader.GetInt32(4);
                    info.SeismicId = SeismicId;
                    // A stored 0 in either of these two columns becomes -1 in the object.
                    // updateSegyDataExecute writes these fields back as they stand, so reading and
                    // then saving a row stores -1 where the table held 0.
                    if (info.SegYTraceInFile == 0)
                    {
                        info.SegYTraceInFile = -1;
                    }
                    if (info.TraceHasInfoCount == 0)
                    {
                        info.TraceHasInfoCount = -1;
                    }
                    segyInfos.Add(info);
                }
                reader.Close();
                cmd.Dispose();
            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return segyInfos;
        }
        #endregion
        #region SPSX

        /// <summary>
        /// Reads the distinct (G_FIELDRECORDNUMBER, FIELD_GROUP_INDEX, FIELDRECORDNUMBER) triples.
        /// It then tags every entry with the smallest G_FIELDRECORDNUMBER seen in its field group.
        /// </summary>
        public override List<SPSXInfo> getSPSXInfos(int SeismicId, out string errMsg)
        {
            errMsg = "";
            List<SPSXInfo> listSpsXInfos = new List<SPSXInfo>();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format("select G_FIELDRECORDNUMBER,FIELD_GROUP_INDEX,FIELDRECORDNUMBER from  SPS_X{0}    group by G_FIELDRECORDNUMBER,FIELD_GROUP_INDEX,FIELDRECORDNUMBER", SeismicId);
                reader =cmd.ExecuteReader();
                // Maps each field group to the lowest G_FIELDRECORDNUMBER met so far. The first
                // row of a group seeds the entry, and later rows only lower it.
                Dictionary<int, int> dic = new Dictionary<int, int>();
                while (reader.Read())
                {
                    SPSXInfo info = new SPSXInfo();
                    info.GFieldRecordNumner = reader.GetInt32(0);
                    info.FieldGroup = reader.GetInt32(1);
                    info.FieldRecordNumber = reader.GetInt32(2);
                    if (!dic.ContainsKey(info.FieldGroup))
                    {
                        dic.Add(info.FieldGroup, info.GFieldRecordNumner);
                    }
                    else if (dic[info.FieldGroup] > info.GFieldRecordNumner)
                    {
                        dic[info.FieldGroup] = info.GFieldRecordNumner;
                    }
                    listSpsXInfos.Add(info);
                }
                reader.Close();
                // This must run after the read loop, because a group's minimum is final only once
                // every row has been seen. For example, group 2 with G values 15, 12 and 20 gives
                // all three entries 12.
                listSpsXInfos.ForEach(x => x.FieldGroupMinShotId = dic[x.FieldGroup]);
                cmd.Dispose();
            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listSpsXInfos;
        }
        #endregion
        #region SEGY
        /// <summary>
        /// Writes the trace counts, file index and trace-in-file position back to SPS_SEGY for each
        /// shot, matching rows by SHOTID. A null list does nothing.
        /// </summary>
        public override void updateSegyDataExecute(List<SPSSegyInfo> segyInfos, int seismicId)
        {
            try
            {
                if (segyInfos == null) return;
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                foreach (SPSSegyInfo info in segyInfos)
                {
                    cmd.CommandText = "update SPS_SEGY" + seismicId + " set  TRACEHASINFOCOUNT= @TraceHasInFileCount, SEGYFILEIDX=@SegYFileIndex, SEGYTRACE_IN_FILE=@SegYTraceInFile where  SHOTID=" + info.ShotId;
                    // The one command is reused for every shot, so the parameters from the
                    // previous iteration are removed before the new values are added.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@TraceHasInFileCount", info.TraceHasInfoCount);
                    cmd.Parameters.Add("@SegYFileIndex", info.SegYFileIdx);
                    cmd.Parameters.Add("@SegYTraceInFile", info.SegYTraceInFile);
                    cmd.ExecuteNonQuery();
                }
                cmd.Dispose();
            }
            catch (System.Exception ex)
            {
            }
            return;
        }

        /// <summary>
        /// Rewrites LINE and CDP in SPS_TRACE as 1-based indexes. Each step size is taken from the
        /// gap between the two smallest distinct values of that column.
        /// </summary>
        public override void upDataTraceAndLine(int SeismicId, out string errMsg)
        {
            errMsg = "";
            try
            {
                StringBuilder builder = new StringBuilder();
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                MySqlDataReader reader = null;
                try
                {
                    cmd.CommandText = string.Format("select LINE from SPS_TRACE{0} GROUP BY LINE ORDER BY LINE ASC", SeismicId);
                    reader = cmd.ExecuteReader();
                    int lineValue1 = 0;
                    int cdpValue1 = 0;
                    int lineInterval = 0;
                    int cdpInterval = 0;
                    // Reads at most the first two distinct LINE values in ascending order. For
                    // example, 1001 and 1005 give lineValue1=1001 and lineInterval=4. With a
                    // single distinct value, the interval stays 0.
                    for (int i = 0; reader.Read() && i < 2; i++)
                    {
                        if (i == 0)
                        {
                            lineValue1 = reader.GetInt32(0);
                        }
                        lineInterval = reader.GetInt32(0) - lineValue1;
                    }
                    int count = 0;
                    reader.Close();
                    cmd.CommandText = string.Format("select CDP from SPS_TRACE{0} GROUP BY CDP ORDER BY CDP ASC", SeismicId);
                    reader = cmd.ExecuteReader();
                    // Works the same way as the LINE loop, with count as the row counter; the i
                    // declared here is never advanced.
                    for (int i = 0; reader.Read() && count < 2; count++)
                    {
                        if (count == 0)
                        {
                            cdpValue1 = reader.GetInt32(0);
                        }
                        cdpInterval = reader.GetInt32(0) - cdpValue1;
                    }
                    count = 0;
                    reader.Close();
                    if (lineInterval > 1 && cdpInterval > 1)
                    {
                        cmd.CommandText = string.Format("update  SPS_TRACE{0} set LINE=(LINE-" + lineValue1 + ")/" + lineInterval + "+1,CDP=(CDP-" + cdpValue1 + ")/" + cdpInterval + "+1", SeismicId);
                    }
                    else if (cdpInterval > 1 && lineInterval <= 1)
                    {
                        cmd.CommandText = string.Format("update  SPS_TRACE{0} set CDP=(CDP-" + cdpValue1 + ")/" + cdpInterval + "+1", SeismicId);
                    }
                    else if (cdpInterval <= 1 && lineInterval > 1)
                    {
                        cmd.CommandText = string.Format("update  SPS_TRACE{0} set LINE=(LINE-" + lineValue1 + ")/" + lineInterval + "+1", SeismicId);
                    }
                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception ex1)
                {
                    errMsg = ex1.Message;
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
                cmd.Dispose();
            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message;
            }
            return;
        }
        #endregion

        #region SPS_File
        /// <summary>
        /// For each requested name, fetches the rows of SPS_FILEINFO whose FILENAME starts with
        /// that name and maps each stored file name to its CONTENT bytes. Unlike most readers here,
        /// it returns null if any query fails.
        /// </summary>
        public override Dictionary<string, byte[]> getSPS_FileContent_Info(string seismicId, List<string> fileNames, out string errMsg)
        {
            errMsg = "";
            Dictionary<string, byte[]> SPS_FileContents = new Dictionary<string, byte[]>();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                foreach (string str in fileNames)
                {
                    cmd.CommandText = string.Format("select  FILENAME,DATA_NUM,CONTENT  from SPS_FILEINFO{0} where FILENAME like @fileName", seismicId);
                    cmd.Parameters.Clear();
                    // The appended % makes this a prefix match. Any % or _ inside the given name
                    // also acts as a LIKE wildcard.
                    cmd.Parameters.AddWithValue("@fileName", str + "%");
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        int num = reader.GetInt32(1);
                        byte[] bytes = (byte[])reader["CONTENT"];
                        // Dictionary.Add throws on a repeated key, and the empty catch ignores
                        // that. A file matched by two prefixes is therefore kept once, with the
                        // bytes read first.
                        try { SPS_FileContents.Add(reader.GetString(0), bytes); }
                        catch { }
                    }
                    // The reader must be closed before the next loop iteration runs another query
                    // on the same connection.
                    reader.Close();
                }
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return SPS_FileContents;
        }
        #endregion
        #region READ WELL
        /// <summary>
        /// Loads the id, name, surface X/Y and depth_datum of every well in the project's
        /// WELL_MASTER table, with depth_datum stored in BE. On any exception it returns null, not
        /// a partial list.
        /// </summary>
        public override List<WellLoaderInfo> getWellHeadInfo(int projId, out string errMsg)
        {
            errMsg = "";
            List<WellLoaderInfo> listWellInfo = new List<WellLoaderInfo>();
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = "select id,name,surf_x_coord,surf_y_coord,depth_datum from WELL_MASTER" + projId + "";
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    WellLoaderInfo info = new WellLoaderInfo();
                    info.WellID = reader.GetInt32(0);
                    info.WellName = reader.GetString(1);
                    info.X = reader.GetDouble(2);
                    info.Y = reader.GetDouble(3);
                    info.BE = reader.GetDouble(4);
                    listWellInfo.Add(info);
                }
                reader.Close();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
            return listWellInfo;
        }
        #endregion
    }
}
