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
            errMsg = "";
            List<SPSSegyInfo> segyInfo = new List<SPSSegyInfo>();
            OracleCommand cmd = null;
            OracleDataReader _ref = null;
            try
            {
                cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format(@"select SHOTID , TRACECOUNT,SEGYTRACE_IN_FILE,TRACEHASINFOCOUNT ,SEGYFILEIDX from SPS_SEGY{0} "
                    , SeismicId);
                _ref = cmd.ExecuteReader();
                while (_ref.Read())
                {
                 
                    SPSSegyInfo infs = new SPSSegyInfo();
                    infs.ShotId = _ref.GetInt32(0);
                    infs.TraceCount = _ref.GetInt32(1);
                    infs.SegYTraceInFile = _ref.GetInt32(2);
                    infs.TraceHasInfoCount = _ref.GetInt32(3);
                    infs.SegYFileIdx = _ref.GetInt32(4);
                    infs.SeismicId = SeismicId;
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
                if (_ref != null)
                    _ref.Close();
                if (cmd != null)
                    cmd.Dispose();
            }
            return segyInfo;
        }
        public override List<SPSXInfo> getSPSXInfos(int SeismicId, out string errMsg)
        {
            errMsg = "";
            List<SPSXInfo> List = new List<SPSXInfo>();
            OracleCommand cmd = null;
            OracleDataReader _ref = null;
            try
            {
                cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format(@"select G_FIELDRECORDNUMBER,FIELD_GROUP_INDEX,FIELDRECORDNUMBER from  SPS_X{0}    group by G_FIELDRECORDNUMBER,FIELD_GROUP_INDEX,FIELDRECORDNUMBER", SeismicId);
                _ref = cmd.ExecuteReader();
                Dictionary<int, int> dic = new Dictionary<int, int>();
                while (_ref.Read())
                {
                    SPSXInfo infs = new SPSXInfo();
                    infs.GFieldRecordNumner = _ref.GetInt32(0);
                    infs.FieldGroup = _ref.GetInt32(1);
                    infs.FieldRecordNumber = _ref.GetInt32(2);
                    if (!dic.ContainsKey(infs.FieldGroup))
                    {
                        dic.Add(infs.FieldGroup, infs.GFieldRecordNumner);
                    }
                    else if (dic[infs.FieldGroup] > infs.GFieldRecordNumner)
                    {
                        dic[infs.FieldGroup] = infs.GFieldRecordNumner;
                    }
                    List.Add(infs);
                }
                //通过字典，快速为SPSX对象的FieldGroupMinShotId属性赋值
                List.ForEach(x => x.FieldGroupMinShotId = dic[x.FieldGroup]);
                cmd.Dispose();
            }
            catch (Exception e)
            {
                errMsg = e.Message;
            }
            finally
            {
                if (_ref != null)
                    _ref.Close();
                if (cmd != null)
                    cmd.Dispose();
            }
            return List;
        }

        public override void updateSegyDataExecute(List<SPSSegyInfo> segyInfos, int seismicId)
        {
            try
            {
                if (segyInfos == null)
                {
                    return;
                }
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                foreach (var item in segyInfos)
                {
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

        public override void upDataTraceAndLine(int SeismicId, out string errMsg)
        {
            errMsg = "";
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                try
                {
                    cmd.CommandText = string.Format("select LINE from SPS_TRACE{0} GROUP BY LINE ORDER BY LINE ASC", SeismicId);
                    OracleDataReader _ref = cmd.ExecuteReader();
                    int intLineStart = 0;
                    int intCDPStart = 0;
                    int intLineID = 0;
                    int intCDPID = 0;
                    int nn = 0;
                    while (_ref.Read() && nn < 2)
                    {
                        if (nn == 0)
                        {
                            intLineStart = _ref.GetInt32(0);
                        }
                        intLineID = _ref.GetInt32(0) - intLineStart;
                        nn = nn + 1;
                    }
                    nn = 0;
                    _ref.Close();
                    cmd.CommandText = string.Format("select CDP from SPS_TRACE{0} GROUP BY CDP ORDER BY CDP ASC", SeismicId);
                    _ref = cmd.ExecuteReader();
                    while (_ref.Read() && nn < 2)
                    {
                        if (nn == 0)
                        {
                            intCDPStart = _ref.GetInt32(0);
                        }
                        intCDPID = _ref.GetInt32(0) - intCDPStart;
                        nn = nn + 1;
                    }
                    nn = 0;
                    _ref.Close();
                    if (intLineID > 1 && intCDPID > 1)
                    {
                        cmd.CommandText = string.Format("update  SPS_TRACE{0} set LINE=(LINE-" + intLineStart + ")/" + intLineID + "+1,CDP=(CDP-" + intCDPStart + ")/" + intCDPID + "+1", SeismicId);

                    }
                    else if (intCDPID > 1 && intLineID <= 1)
                    {
                        cmd.CommandText = string.Format("update  SPS_TRACE{0} set CDP=(CDP-" + intCDPStart + ")/" + intCDPID + "+1", SeismicId);

                    }
                    else if (intCDPID <= 1 && intLineID > 1)
                    {
                        cmd.CommandText = string.Format("update  SPS_TRACE{0} set LINE=(LINE-" + intLineStart + ")/" + intLineID + "+1", SeismicId);

                    }
                    cmd.ExecuteNonQuery();
                }
                catch (Exception s)
                {
                    errMsg = s.Message;
                }
                cmd.Dispose();
            }
            catch (Exception e)
            {
                errMsg = e.Message;
            }
        }



        public override Dictionary<string, byte[]> getSPS_FileContent_Info(string seismicId, List<string> fileNames, out string errMsg)
        {
            errMsg = "";
            Dictionary<string, byte[]> d = new Dictionary<string, byte[]>();
            OracleCommand cmd = null;
            OracleDataReader _ref = null;
            try
            {
                cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                foreach (string name in fileNames)
                {
                    cmd.CommandText = string.Format(@"select  FILENAME,DATA_NUM,CONTENT  from SPS_FILEINFO{0} where FILENAME like :FileName"
                        , seismicId);
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("FileName", name + "%");
                    _ref = cmd.ExecuteReader();
                    while (_ref.Read())
                    {
                        int length = _ref.GetInt32(1);
                        byte[] _blob = new byte[length];
                        OracleLob lob = _ref.GetOracleLob(2);
                        lob.Read(_blob, 0, length);
                        try
                        {
                            d.Add(_ref.GetString(0), _blob);
                        }
                        catch 
                        { }
                    }
                    _ref.Close();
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
                if (_ref != null)
                    _ref.Close();
                if (cmd != null)
                    cmd.Dispose();
            }
            return d;
        }

        public override List<WellLoaderInfo> getWellHeadInfo(int projId, out string errMsg)
        {
            errMsg = "";
            List<WellLoaderInfo> listWellLoader = new List<WellLoaderInfo>();
            OracleCommand cmd = null;
            OracleDataReader _ref = null;
            try
            {
                cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = @"select WELL_ID,WELL_UWI,PREFERRED_X_COORD_SURF,PREFERRED_Y_COORD_SURF,DEPTH_DATUM,TOP_DEPTH,BOTTOM_DEPTH from WELL_MASTER" + projId + @" ";
                _ref = cmd.ExecuteReader();
                while (_ref.Read())
                {
                    WellLoaderInfo Info = new WellLoaderInfo();
                    Info.WellID = _ref.GetInt32(0);
                    Info.WellName = _ref.GetString(1);
                    Info.X = _ref.GetDouble(2);
                    Info.Y = _ref.GetDouble(3);
                    Info.BE = _ref.GetDouble(4);
                    Info.StartDept = _ref.GetDouble(5);
                    Info.StopDept = _ref.GetDouble(6);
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
                if (_ref != null)
                    _ref.Close();
                if (cmd != null)
                    cmd.Dispose();
            }
            return listWellLoader;
        }

        #endregion
    }
}
