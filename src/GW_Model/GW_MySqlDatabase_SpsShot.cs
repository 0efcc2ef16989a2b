/*
 * Reads seismic SPS shot and receiver point data from per-survey MySQL tables over the shared
 * connection m_refConn, whose table names are built by appending the survey id (SPS_S for shots,
 * SPS_R for receivers). Each method runs one query, maps every row by column ordinal into a result
 * collection, and closes the reader in a finally block. On any exception the message goes to
 * errMsg and the method returns null, while a table with no rows yields an empty collection.
 */
using SEWPF.DataManager.Info;
using static SEWPF.DataManager.Info.SPSPagedCollectionView;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace GW_Model {
    public partial class GW_MySqlDatabase : GW_Database {
        #region SPS接口
        /// <summary>
        /// 获取SPS炮信息
        /// </summary>
        /// <param name="seismicId"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public override List<SPSDataInfo> getSPSShotInfo(int seismicId, out string errMsg) {
            // errMsg stays empty on success, so callers can tell failure from an empty result by
            // the null return together with this message.
            errMsg = "";
            List<SPSDataInfo> results = new List<SPSDataInfo>();
            MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand();
            cmd.Connection = m_refConn;
            // For seismicId 12 this queries table SPS_S12. The ordinals 0–2 read below depend on
            // this column order.
            cmd.CommandText = "select MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION from SPS_S" + seismicId + " ";
            MySql.Data.MySqlClient.MySqlDataReader reader = null;
            try {
                reader = cmd.ExecuteReader();

                // One SPSDataInfo per row, with easting stored as X, northing as Y and elevation
                // as SurfaceEvation.
                while (reader.Read()) {
                    SPSDataInfo info = new SPSDataInfo();
                    info.X = reader.GetDouble(0);
                    info.Y = reader.GetDouble(1);
                    info.SurfaceEvation = reader.GetDouble(2);
                    results.Add(info);
                }
                reader.Close();
            }
            catch (Exception exp) {
                errMsg = exp.Message;
                // Rows gathered before the failure are dropped, so the caller gets null rather
                // than a partial list.
                return null;
            }
            finally {
                // reader is still null when ExecuteReader itself threw, so the check guards that
                // case. Otherwise this closes the reader even when a Get call fails partway
                // through.
                if (reader != null)
                    reader.Close();
            }
            return results;
        }

        /// <summary>
        /// Returns receiver points grouped by line name, each list keeping the reader's row order.
        /// </summary>
        public override Dictionary<string, List<SPSDataInfo>> getSPSReceiverInfo(int seismicId, out string errMsg) {
            errMsg = "";
            Dictionary<string, List<SPSDataInfo>> results = new Dictionary<string, List<SPSDataInfo>>();
            MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand();
            cmd.Connection = m_refConn;
            // For seismicId 12 this reads SPS_R12. LINENAME is ordinal 0 and becomes the grouping
            // key.
            cmd.CommandText = "select LINENAME,POINTNUMBER, MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION from SPS_R" + seismicId + " ";
            MySql.Data.MySqlClient.MySqlDataReader reader = null;
            try {
                reader = cmd.ExecuteReader();

                while (reader.Read()) {
                    SPSDataInfo info = new SPSDataInfo();
                    info.LineName = reader.GetString(0);
                    info.PointNumber = reader.GetString(1);
                    info.X = reader.GetDouble(2);
                    info.Y = reader.GetDouble(3);
                    info.SurfaceEvation = reader.GetDouble(4);
                    // The first row of a line creates its list, and later rows append to it. For
                    // rows with lines L1, L2, L1 the result is {L1: [row1, row3], L2: [row2]}.
                    if(results.ContainsKey(info.LineName)){
                        results[info.LineName].Add(info);
                    }else{
                        results.Add(info.LineName, new List<SPSDataInfo>() {info});
                    }
                }
                reader.Close();
            }
            catch (Exception exp) {
                errMsg = exp.Message;
                // As in getSPSShotInfo, a failure discards the partly filled dictionary.
                return null;
            }
            finally {
                if (reader != null)
                    reader.Close();
            }
            return results;
        }
        /// <summary>
        /// 获取SPS炮点信息
        /// </summary>
        /// <param name="seismicId"></param>
        /// <param name="SPSFileIndex"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public override ObservableCollection<MyDataRow> getSPS_S_Info(int seismicId, int SPSFileIndex, out string errMsg) {
            errMsg = "";
            ObservableCollection<MyDataRow> results = new ObservableCollection<MyDataRow>();

            MySql.Data.MySqlClient.MySqlDataReader reader = null;
            try {
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand();
                cmd.Connection = m_refConn;
                // A positive SPSFileIndex limits rows to that FIELD_GROUP_INDEX, so 3 adds "where
                // FIELD_GROUP_INDEX=3". Zero or a negative value returns every row of the table.
                if (SPSFileIndex > 0) {
                    cmd.CommandText =
                        "select ID,LINENAME,POINTNUMBER,POINTINDEX,POINTCODE,STATICCORRECTION,POINTDEPTH,SEISMICDATUM,UPHOLETIME,WATERDEPTH,MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION,DAYOFYEAR,TIMEHHMMSS from SPS_S" + seismicId + "  where FIELD_GROUP_INDEX=" + SPSFileIndex;
                }
                else {
                    cmd.CommandText =
                        "select ID,LINENAME,POINTNUMBER,POINTINDEX,POINTCODE,STATICCORRECTION,POINTDEPTH,SEISMICDATUM,UPHOLETIME,WATERDEPTH,MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION,DAYOFYEAR,TIMEHHMMSS from SPS_S" + seismicId + " ";
                }
                
                reader = cmd.ExecuteReader();

                while (reader.Read()) {
                    // Each row is a dynamic MyDataRow keyed by column label. The ID and line name
                    // use Chinese labels, while the other columns use English names.
                    dynamic data = new MyDataRow();
                    // Ordinals 0–14 follow the select list above, so reordering the columns means
                    // changing these reads too.
                    data["编号"] = reader.GetInt32(0);
                    data["线名"] = reader.GetString(1);
                    data["PointNumber"] = reader.GetString(2);
                    data["PointIndex"] = reader.GetInt32(3);
                    data["PointCode"] = reader.GetString(4);
                    data["StaticCorrection"] = reader.GetInt32(5);
                    data["PointDepth"] = reader.GetFloat(6);
                    data["SeismicDatum"] = reader.GetInt32(7);
                    data["UpholeTime"] = reader.GetInt32(8);
                    data["WaterDepth"] = reader.GetFloat(9);
                    data["MapGridEasting"] = reader.GetFloat(10);
                    data["MapGridNorthing"] = reader.GetFloat(11);
                    data["SurfaceElevation"] = reader.GetFloat(12);
                    data["DayOfYear"] = reader.GetInt32(13);
                    data["TIMEHHMMSS"] = reader.GetInt32(14);
                    results.Add(data);
                }
                reader.Close();
                // The command is disposed only here, after all rows have been read without error.
                cmd.Dispose();
            }
            catch (Exception exp) {
                errMsg = exp.Message;
                return null;
            }
            finally {
                if (reader != null)
                    reader.Close();
            }
            return results;
        }
        #endregion
    }
}
