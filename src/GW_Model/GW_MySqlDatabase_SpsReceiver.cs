/*
 * Reads the receiver rows of one survey from the MySQL table SPS_R followed by the survey id,
 * optionally only one file's rows, into a collection of dynamic rows keyed by display labels. Uses
 * the shared connection m_refConn, and reports failure by returning null with the exception
 * message in errMsg.
 */
using System;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using System.Data.Common;
using System.Collections.ObjectModel;

namespace GW_Model
{
    /// <summary>
    /// 从MySql数据库中读写表记录的实现。
    /// </summary>
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// A negative SPSFileIndex reads every row. Zero matching rows gives an empty collection,
        /// not null.
        /// </summary>
        public override ObservableCollection<SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow> getSPS_R_Info(int seismicId, int SPSFileIndex, out string errMsg)
        {
            errMsg = "";
            ObservableCollection<SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow> mySPSRInfos = new ObservableCollection<SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow>();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                if (SPSFileIndex < 0)
                {
                    // The table name is built from the id, so seismicId 7 reads table SPS_R7.
                    cmd.CommandText = "select ID,LINENAME,POINTNUMBER,POINTINDEX,POINTCODE,STATICCORRECTION,POINTDEPTH,SEISMICDATUM,UPHOLETIME,WATERDEPTH,MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION,DAYOFYEAR,TIMEHHMMSS from SPS_R" + seismicId + " ";
                }
                else
                {
                    // For example, SPSFileIndex 3 limits the rows to those where
                    // FIELD_GROUP_INDEX=3.
                    cmd.CommandText = "select ID,LINENAME,POINTNUMBER,POINTINDEX,POINTCODE,STATICCORRECTION,POINTDEPTH,SEISMICDATUM,UPHOLETIME,WATERDEPTH,MAPGRIDEASTING,MAPGRIDNORTHING,SURFACEELEVATION,DAYOFYEAR,TIMEHHMMSS from SPS_R" + seismicId + "  where FIELD_GROUP_INDEX=" + SPSFileIndex;
                }
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    dynamic spsRInfo = new SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow();
                    // Ordinals follow the SELECT column order, so the list and these indexes must
                    // change together. A NULL value makes its typed getter throw, and the whole
                    // call then returns null.
                    spsRInfo["编号"] = reader.GetInt32(0);
                    spsRInfo["线名"] = reader.GetString(1);
                    spsRInfo["PointNumber"] = reader.GetString(2);
                    spsRInfo["PointIndex"] = reader.GetInt32(3);
                    spsRInfo["PointCode"] = reader.GetString(4);
                    spsRInfo["StaticCorrection"] = reader.GetInt32(5);
                    spsRInfo["PointDepth"] = reader.GetFloat(6);
                    spsRInfo["SeismicDatum"] = reader.GetInt32(7);
                    spsRInfo["UpholeTime"] = reader.GetInt32(8);
                    spsRInfo["WaterDepth"] = reader.GetFloat(9);
                    spsRInfo["MapGridEasting"] = reader.GetFloat(10);
                    spsRInfo["MapGridNorthing"] = reader.GetFloat(11);
                    spsRInfo["SurfaceElevation"] = reader.GetFloat(12);
                    spsRInfo["DayOfYear"] = reader.GetInt32(13);
                    spsRInfo["TIMEHHMMSS"] = reader.GetInt32(14);
                    mySPSRInfos.Add(spsRInfo);
                }
                reader.Close();
                cmd.Dispose();
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return null;
            }
            finally
            {
                // A failure in the middle of reading still closes the reader, so later commands
                // can run on the shared connection.
                if (reader != null)
                    reader.Close();
            }
            return mySPSRInfos;
        }
    }
}
