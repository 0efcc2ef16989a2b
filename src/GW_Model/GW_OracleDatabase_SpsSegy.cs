#region 
/*========依赖========*/
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.Data.Oracle;
using System.Windows.Forms;
using SEWPF.DataManager.Info;
using System.Data;
#endregion
namespace GW_Model
{
    public partial class GW_OracleDatabase : GW_Database
    {
        /*========功能函数========*/
        #region
        public override List<SPSSegyInfo> getSegYInfos(int SeismicId, out string errMsg)
        {
            // On success errMsg stays empty. On an exception the rows read before the failure are
            // still returned, so the caller gets a partial list, never null, and must check
            // errMsg.
            errMsg = "";
            List<SPSSegyInfo> segyInfo = new List<SPSSegyInfo>();
            OracleCommand cmd = null;
            OracleDataReader reader = null;
            try
            {
                cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                // The table name is SPS_SEGY with SeismicId appended, so 12 reads SPS_SEGY12. The
                // five selected columns are read below by position 0 to 4, so this column order
                // and the reads must change together.
                cmd.CommandText = string.Format(@"select SHOTID , TRACECOUNT,SEGYTRACE_IN_FILE,TRACEHASINFOCOUNT ,SEGYFILEIDX from SPS_SEGY{0} "
                    , SeismicId);
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                 
                    SPSSegyInfo infs = new SPSSegyInfo();
                    // Each column is read with GetInt32. A NULL or non-integer value throws, which
                    // ends the loop through the catch with the rows gathered so far.
                    infs.ShotId = reader.GetInt32(0);
                    infs.TraceCount = reader.GetInt32(1);
                    infs.SegYTraceInFile = reader.GetInt32(2);
                    infs.TraceHasInfoCount = reader.GetInt32(3);
                    infs.SegYFileIdx = reader.GetInt32(4);
                    infs.SeismicId = SeismicId;
                    // A zero in SEGYTRACE_IN_FILE or TRACEHASINFOCOUNT is kept in the object as
                    // -1. updateSegyDataExecute writes these fields back as they stand, so a read
                    // followed by an update turns those zeros into -1 in the table.
                    if (infs.SegYTraceInFile == 0)
                    {
                        infs.SegYTraceInFile = -1;
                    }
                    if (infs.TraceHasInfoCount == 0)
                    {
                        infs.TraceHasInfoCount = -1;
                    }
                    segyInfo.Add(infs);
                }
                cmd.Dispose();
            }
            catch (Exception e)
            {
                errMsg = e.Message;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (cmd != null)
                    cmd.Dispose();
            }
            return segyInfo;
        }
        public override List<SPSXInfo> getSPSXInfos(int SeismicId, out string errMsg)
        {
            errMsg = "";
            List<SPSXInfo> spsxInfo = new List<SPSXInfo>();
            OracleCommand cmd = null;
            OracleDataReader reader = null;
            try
            {
                cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                // Grouping by all three columns returns each distinct combination once, so
                // repeated SPS_X rows give a single SPSXInfo.
                cmd.CommandText = string.Format(@"select G_FIELDRECORDNUMBER,FIELD_GROUP_INDEX,FIELDRECORDNUMBER from  SPS_X{0}    group by G_FIELDRECORDNUMBER,FIELD_GROUP_INDEX,FIELDRECORDNUMBER", SeismicId);
                reader = cmd.ExecuteReader();
                // Maps each FieldGroup to the smallest G_FIELDRECORDNUMBER seen for it. For
                // example, rows (G=5, group 2) then (G=3, group 2) leave dic[2] = 3.
                Dictionary<int, int> dic = new Dictionary<int, int>();
                while (reader.Read())
                {
                    SPSXInfo infs = new SPSXInfo();
                    infs.GFieldRecordNumner = reader.GetInt32(0);
                    infs.FieldGroup = reader.GetInt32(1);
                    infs.FieldRecordNumber = reader.GetInt32(2);
                    if (!dic.ContainsKey(infs.FieldGroup))
                    {
                        dic.Add(infs.FieldGroup, infs.GFieldRecordNumner);
                    }
                    else if (dic[infs.FieldGroup] > infs.GFieldRecordNumner)
                    {
                        dic[infs.FieldGroup] = infs.GFieldRecordNumner;
                    }
                    // The minimum for a group is only final after every row is read, so
                    // FieldGroupMinShotId is filled in a second pass once the loop ends.
                    spsxInfo.Add(infs);
                }
                //通过字典，快速为SPSX对象的FieldGroupMinShotId属性赋值
                spsxInfo.ForEach(x => x.FieldGroupMinShotId = dic[x.FieldGroup]);
                cmd.Dispose();
            }
            catch (Exception e)
            {
                // If reading fails partway, the returned list keeps the rows read so far, and the
                // second pass that sets FieldGroupMinShotId has not run for them.
                errMsg = e.Message;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (cmd != null)
                    cmd.Dispose();
            }
            return spsxInfo;
        }

        public override void updateSegyDataExecute(List<SPSSegyInfo> segyInfos, int seismicId)
        {
            try
            {
                // A null list returns without touching the table. Any exception later ends the
                // loop: rows already updated stay updated, and the caller gets no message.
                if (segyInfos == null)
                {
                    return;
                }
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                foreach (var item in segyInfos)
                {
                    // One UPDATE is issued per item and matched on its ShotId. The three changed
                    // values are bound as named parameters, and clearing the parameters each pass
                    // stops them from piling up across iterations.
                    cmd.CommandText = @"update SPS_SEGY" + seismicId +
                      " set  TRACEHASINFOCOUNT= :TraceHasInFileCount, SEGYFILEIDX=:SegYFileIndex, SEGYTRACE_IN_FILE=:SegYTraceInFile" +
                     " where  SHOTID=" + item.ShotId + "";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("TraceHasInFileCount", item.TraceHasInfoCount);
                    cmd.Parameters.Add("SegYFileIndex", item.SegYFileIdx);
                    cmd.Parameters.Add("SegYTraceInFile", item.SegYTraceInFile);

                    cmd.ExecuteNonQuery();
                }
                cmd.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Renumbers LINE and CDP in SPS_TRACE so that evenly spaced values become consecutive
        /// indexes starting at 1. The step is worked out from the two smallest distinct values of
        /// each column.
        /// </summary>
        public override void upDataTraceAndLine(int SeismicId, out string errMsg)
        {
            errMsg = "";
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                // The inner catch reports failures of the queries or the update. The outer one
                // covers creating the command.
                try
                {
                    cmd.CommandText = string.Format("select LINE from SPS_TRACE{0} GROUP BY LINE ORDER BY LINE ASC", SeismicId);
                    OracleDataReader reader = cmd.ExecuteReader();
                    int intLineStart = 0;
                    int intCDPStart = 0;
                    int intLineStep = 0;
                    int intCDPStep = 0;
                    int nRow = 0;
                    // Only the first two ascending distinct values are read. For LINE values 1001
                    // and 1005, start is 1001 and step is 4. A single distinct value leaves the
                    // step at 0.
                    while (reader.Read() && nRow < 2)
                    {
                        if (nRow == 0)
                        {
                            intLineStart = reader.GetInt32(0);
                        }
                        intLineStep = reader.GetInt32(0) - intLineStart;
                        nRow = nRow + 1;
                    }
                    nRow = 0;
                    reader.Close();
                    cmd.CommandText = string.Format("select CDP from SPS_TRACE{0} GROUP BY CDP ORDER BY CDP ASC", SeismicId);
                    reader = cmd.ExecuteReader();
                    while (reader.Read() && nRow < 2)
                    {
                        if (nRow == 0)
                        {
                            intCDPStart = reader.GetInt32(0);
                        }
                        intCDPStep = reader.GetInt32(0) - intCDPStart;
                        nRow = nRow + 1;
                    }
                    nRow = 0;
                    reader.Close();
                    if (intLineStep > 1 && intCDPStep > 1)
                    {
                        cmd.CommandText = string.Format("update  SPS_TRACE{0} set LINE=(LINE-" + intLineStart + ")/" + intLineStep + "+1,CDP=(CDP-" + intCDPStart + ")/" + intCDPStep + "+1", SeismicId);

                    }
                    else if (intCDPStep > 1 && intLineStep <= 1)
                    {
                        cmd.CommandText = string.Format("update  SPS_TRACE{0} set CDP=(CDP-" + intCDPStart + ")/" + intCDPStep + "+1", SeismicId);

                    }
                    else if (intCDPStep <= 1 && intLineStep > 1)
                    {
                        cmd.CommandText = string.Format("update  SPS_TRACE{0} set LINE=(LINE-" + intLineStart + ")/" + intLineStep + "+1", SeismicId);

                    }
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    errMsg = ex.Message;
                }
                cmd.Dispose();
            }
            catch (Exception e)
            {
                errMsg = e.Message;
            }
        }



        /// <summary>
        /// Returns file contents keyed by FILENAME for every stored file whose name starts with one
        /// of the given names. On any database error it returns null instead of a partial
        /// dictionary.
        /// </summary>
        public override Dictionary<string, byte[]> getSPS_FileContent_Info(string seismicId, List<string> fileNames, out string errMsg)
        {
            errMsg = "";
            Dictionary<string, byte[]> fileContents = new Dictionary<string, byte[]>();
            OracleCommand cmd = null;
            OracleDataReader reader = null;
            try
            {
                cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                foreach (string name in fileNames)
                {
                    cmd.CommandText = string.Format(@"select  FILENAME,DATA_NUM,CONTENT  from SPS_FILEINFO{0} where FILENAME like :FileName"
                        , seismicId);
                    cmd.Parameters.Clear();
                    // The appended % makes the LIKE a prefix match, so the name "A" also matches
                    // "AB". Several stored files can come back for one requested name.
                    cmd.Parameters.Add("FileName", name + "%");
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // DATA_NUM gives the byte count, and that many bytes are read from the
                        // CONTENT LOB into a buffer of exactly that size.
                        int length = reader.GetInt32(1);
                        byte[] _blob = new byte[length];
                        reader.GetOracleLob(2).Read(_blob, 0, length);
                        try
                        {
                            // When a file name is already a key, for example because two requested
                            // prefixes matched it, Add throws and the exception is ignored. The
                            // first content stored for that name is kept.
                            fileContents.Add(reader.GetString(0), _blob);
                        }
                        catch 
                        { }
                    }
                    reader.Close();
                }
                cmd.Dispose();
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (cmd != null)
                    cmd.Dispose();
            }
            return fileContents;
        }

        /// <summary>
        /// Reads one WellLoaderInfo per row of WELL_MASTER with projId appended. DEPTH_DATUM goes
        /// to BE, TOP_DEPTH to StartDept and BOTTOM_DEPTH to StopDept.
        /// </summary>
        public override List<WellLoaderInfo> getWellHeadInfo(int projId, out string errMsg)
        {
            errMsg = "";
            List<WellLoaderInfo> listWellLoader = new List<WellLoaderInfo>();
            OracleCommand cmd = null;
            OracleDataReader reader = null;
            try
            {
                cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = @"select WELL_ID,WELL_UWI,PREFERRED_X_COORD_SURF,PREFERRED_Y_COORD_SURF,DEPTH_DATUM,TOP_DEPTH,BOTTOM_DEPTH from WELL_MASTER" + projId + @" ";
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    WellLoaderInfo Info = new WellLoaderInfo();
                    Info.WellID = reader.GetInt32(0);
                    // A NULL in any of the seven columns makes its typed getter throw. The method
                    // then returns null with errMsg set, so one incomplete row discards the whole
                    // list.
                    Info.WellName = reader.GetString(1);
                    Info.X = reader.GetDouble(2);
                    Info.Y = reader.GetDouble(3);
                    Info.BE = reader.GetDouble(4);
                    Info.StartDept = reader.GetDouble(5);
                    Info.StopDept = reader.GetDouble(6);
                    listWellLoader.Add(Info);
                }
                cmd.Dispose();
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (cmd != null)
                    cmd.Dispose();
            }
            return listWellLoader;
        }

        #endregion
    }
}
