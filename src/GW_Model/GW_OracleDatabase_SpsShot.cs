/*
 * Loads seismic survey data from an Oracle database into model objects, using the class's shared
 * connection m_refConn. Every method follows the same pattern: build a command, read every row
 * with a data reader, and close the reader and dispose the command in a finally block. The shot
 * and receiver table names are built by appending the numeric seismicId to a prefix, so survey 7
 * reads SPS_S7 or SPS_R7. The three SPS readers report failure by returning null and putting the
 * exception text in errMsg. The survey reader returns null without any message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DataManager = SEWPF.DataManager;
using Info = SEWPF.DataManager.Info;
namespace GW_Model
{
    public partial class GW_OracleDatabase : GW_Database
    {
        #region ReadSps
        /// <summary>
        /// Returns the easting, northing and surface elevation of every row in the shot table, in
        /// the order the reader yields them. An empty table gives an empty list, not null.
        /// </summary>
        public override List<SEWPF.DataManager.Info.SPSDataInfo> getSPSShotInfo(int seismicId, out string errMsg )
        {
            errMsg = "";
            List<SEWPF.DataManager.Info.SPSDataInfo > dataInfo = new List<DataManager.Info.SPSDataInfo>();
            Devart.Data.Oracle.OracleCommand comm = null;
            Devart.Data.Oracle.OracleDataReader read = null;
            try
            {
                comm = new Devart.Data.Oracle.OracleCommand();
                // The command borrows the connection held by the class and does not open or close
                // it, so the connection stays usable for later calls.
                comm.Connection = m_refConn;
                comm.CommandText = "select MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION from SPS_S" + seismicId.ToString() + " ";
                read = comm.ExecuteReader();
                while(read.Read())
                {
                    Info.SPSDataInfo info = new DataManager.Info.SPSDataInfo();
                    // A database NULL in any of the three columns makes GetDouble throw, so the
                    // whole call fails rather than skipping that row.
                    info.X = read.GetDouble(0);
                    info.Y = read.GetDouble(1);
                    info.SurfaceEvation = read.GetDouble(2);
                    dataInfo.Add(info);
                }
            }
            catch(System.Exception e)
            {
                errMsg = e.Message;
                // Returning null instead of the partly filled list lets callers tell a failed read
                // from an empty table.
                return null;
            }
            finally
            {
                // The finally block also runs after the return in the catch, so the reader is
                // closed on both paths, before the command is disposed.
                if (read != null)
                    read.Close();
                if (comm != null)
                    comm.Dispose();
            }
           
            return dataInfo;
        }
        /// <summary>
        /// Groups receiver points by line name. For example, rows (L1,101), (L1,102), (L2,201)
        /// become {L1: [101, 102], L2: [201]}. Each list keeps the reader's row order.
        /// </summary>
        public override Dictionary<string, List<Info.SPSDataInfo>> getSPSReceiverInfo(int seismicId, out string errMsg )
        {
            errMsg = "";
            Dictionary<string, List<DataManager.Info.SPSDataInfo>> rece = new Dictionary<string, List<DataManager.Info.SPSDataInfo>>();
            Devart.Data.Oracle.OracleCommand comm = null;
            Devart.Data.Oracle.OracleDataReader read = null;
            try
            {
                comm = new Devart.Data.Oracle.OracleCommand();
                comm.Connection = m_refConn;
                comm.CommandText = "select LINENAME,POINTNUMBER, MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION from SPS_R" + seismicId.ToString() + " ";
                read = comm.ExecuteReader();
                while (read.Read())
                {
                    Info.SPSDataInfo info = new DataManager.Info.SPSDataInfo();
                    info.LineName = read.GetString(0);
                    info.PointNumber = read.GetString(1);
                    info.X = read.GetDouble(2);
                    info.Y = read.GetDouble(3);
                    info.SurfaceEvation = read.GetDouble(4);
                    // The first row of a line creates its list. Later rows with the same name
                    // append to that list, so duplicate point numbers are kept, not merged.
                    if(rece.ContainsKey(info.LineName))
                    {
                        rece[info.LineName].Add(info);
                    }
                    else
                    {
                        rece.Add(info.LineName, new List<DataManager.Info.SPSDataInfo>() { info});
                    }
                }
            
            }
            catch (System.Exception e)
            {
                errMsg = e.Message;
                return null;
            }
            finally
            {
                if (read != null)
                    read.Close();
                if (comm != null)
                    comm.Dispose();
            }
            return rece;
        }
        /// <summary>
        /// Reads the full shot record for display as dynamic rows, optionally limited to one field
        /// group.
        /// </summary>
        public override System.Collections.ObjectModel.ObservableCollection<DataManager.Info.SPSPagedCollectionView.MyDataRow> getSPS_S_Info(int seismicId, int SPSFileIndex, out string errMsg)
        {
            errMsg = "";
            System.Collections.ObjectModel.ObservableCollection<DataManager.Info.SPSPagedCollectionView.MyDataRow> dataInfo =
                 new System.Collections.ObjectModel.ObservableCollection<DataManager.Info.SPSPagedCollectionView.MyDataRow>();
            Devart.Data.Oracle.OracleCommand comm = null;
            Devart.Data.Oracle.OracleDataReader read = null;
            try
            {
                comm = new Devart.Data.Oracle.OracleCommand();
                comm.Connection = m_refConn;
                // A positive SPSFileIndex keeps only rows whose FIELD_GROUP_INDEX equals it. A
                // value of zero or below returns every row in the table.
                if(SPSFileIndex>0)
                    comm.CommandText = "select ID,LINENAME,POINTNUMBER,POINTINDEX,POINTCODE,STATICCORRECTION,POINTDEPTH,SEISMICDATUM,UPHOLETIME,WATERDEPTH,MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION,DAYOFYEAR,TIMEHHMMSS from SPS_S" + seismicId.ToString() + "  where FIELD_GROUP_INDEX=" + SPSFileIndex;
                else
                    comm.CommandText = "select ID,LINENAME,POINTNUMBER,POINTINDEX,POINTCODE,STATICCORRECTION,POINTDEPTH,SEISMICDATUM,UPHOLETIME,WATERDEPTH,MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION,DAYOFYEAR,TIMEHHMMSS from SPS_S" + seismicId.ToString() + " ";
                
                read = comm.ExecuteReader();
                while (read.Read())
                {
                    // The row is filled through a string indexer. The first two columns use the
                    // Chinese keys shown and the rest use English names, and anything reading
                    // these rows must use the same keys.
                    dynamic info = new DataManager.Info.SPSPagedCollectionView.MyDataRow();
                 
                    info["编号"] = read.GetInt32(0);
                    info["线名"] = read.GetString(1);
                    info["PointNumber"] = read.GetString(2);
                    info["PointIndex"] = read.GetInt32(3);
                    info["PointCode"] =read.GetString(4);
                    // Each getter must match the stored column type. A mismatch or a NULL throws,
                    // and the method then returns null for the whole table.
                    info["StaticCorrection"] = read.GetInt32(5);
                    info["PointDepth"] = read.GetFloat(6);
                    info["SeismicDatum"] = read.GetInt32(7);
                    info["UpholeTime"] = read.GetInt32(8);
                    info["WaterDepth"] = read.GetFloat(9);
                    info["MapGridEasting"] = read.GetFloat(10);
                    info["MapGridNorthing"] = read.GetFloat(11);
                    info["SurfaceElevation"] = read.GetFloat(12);
                    info["DayOfYear"] = read.GetInt32(13);
                    info["TIMEHHMMSS"] = read.GetInt32(14);
                    dataInfo.Add(info);

                }
                comm.Dispose();
            }
            catch (System.Exception e)
            {
                errMsg = e.Message;
                return null;
            }
            finally
            {
                if (read != null)
                    read.Close();
                if (comm != null)
                    comm.Dispose();
            }
           
            return dataInfo;
        }
        #endregion
        #region “Seismic”个表
        /// <summary>
        /// Reads every row of SURVEYS into objects holding its id, project id and name, in reader
        /// order.
        /// </summary>
        public override System.Collections.ObjectModel.ObservableCollection<DataManager.Info.SeimicInfo> getSeismicInfo()
        {
            System.Collections.ObjectModel.ObservableCollection<DataManager.Info.SeimicInfo> si = new System.Collections.ObjectModel.ObservableCollection<DataManager.Info.SeimicInfo>();
            Devart.Data.Oracle.OracleCommand comm = null;
            Devart.Data.Oracle.OracleDataReader read = null;
            try
            {
                comm = new Devart.Data.Oracle.OracleCommand();
                comm.Connection = m_refConn;
                comm.CommandText = "select ID,PROJECTID,NAME from SURVEYS";
                read = comm.ExecuteReader();
                while (read.Read())
                {
                    DataManager.Info.SeimicInfo info = new DataManager.Info.SeimicInfo();
                    info.Id = read.GetInt32(0);
                    info.ProjId = read.GetInt32(1);
                    info.Name = read.GetString(2);
                    si.Add(info);
                }
                comm.Dispose();
            }
            catch (System.Exception e)
            {
                // The message is kept only in this local variable, so a caller sees just the null
                // result with no reason.
                string error = e.Message;
                return null;
            }
            finally
            {
                if (read != null)
                    read.Close();
                if (comm != null)
                    comm.Dispose();
            }
            return si;
        }
        #endregion
    }
}
