/*
 * Reads the receiver-point rows of one seismic survey from an Oracle table whose name ends in the
 * survey id. It can narrow them to one field group and turns each row into a dynamic row keyed by
 * column labels. It runs on the class's shared connection m_refConn. On any failure it returns
 * null and puts the exception message in errMsg.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Devart.Data.Oracle;
using System.Collections.ObjectModel;


namespace GW_Model
{
    // Oracle 数据库链接管理器
    public partial class GW_OracleDatabase : GW_Database
    {
        //地震施工参数_R
        public override ObservableCollection<SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow> getSPS_R_Info(int seismicId, int SPSFileIndex, out string errMsg)
        {
            // errMsg stays empty on success, so callers can check it alongside a non-null result.
            errMsg = "";
            ObservableCollection<SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow> collection = new ObservableCollection<SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow>();
            OracleCommand cmd = null;
            OracleDataReader reader = null;
            try
            {
                cmd = new OracleCommand();
                cmd.Connection = m_refConn;
                // A negative index reads every row of the table; zero or above keeps only rows
                // with that FIELD_GROUP_INDEX.
                if (SPSFileIndex < 0)
                {
                    // The table name is built from the survey id, e.g. seismicId 7 reads table
                    // SPS_R7.
                    cmd.CommandText = "select ID,LINENAME,POINTNUMBER,POINTINDEX,POINTCODE,STATICCORRECTION," +
                      "POINTDEPTH,SEISMICDATUM,UPHOLETIME,WATERDEPTH,MAPGRIDEASTING,MAPGRIDNORTHING," +
                      "SURFACEELEVATION,DAYOFYEAR,TIMEHHMMSS from SPS_R" + seismicId + " ";
                }
                else
                {
                    cmd.CommandText = "select ID,LINENAME,POINTNUMBER,POINTINDEX,POINTCODE,STATICCORRECTION," +
                    "POINTDEPTH,SEISMICDATUM,UPHOLETIME,WATERDEPTH,MAPGRIDEASTING,MAPGRIDNORTHING," +
                    "SURFACEELEVATION,DAYOFYEAR,TIMEHHMMSS from SPS_R" + seismicId + "  where FIELD_GROUP_INDEX=" + SPSFileIndex;
                }
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Ordinals 0 to 14 follow the select list order, so changing that list means
                    // changing the ordinals here. An error reading any column jumps to the catch,
                    // and every row read so far is dropped.
                    dynamic sps = new SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow();
                    // Keys mix Chinese labels and English names; consumers of the row look values
                    // up by these exact strings.
                    sps["编号"] = reader.GetInt32(0);
                    sps["线名"] = reader.GetString(1);
                    sps["PointNumber"] = reader.GetString(2);
                    sps["PointIndex"] = reader.GetInt32(3);
                    sps["PointCode"] = reader.GetString(4);
                    sps["StaticCorrection"] = reader.GetInt32(5);
                    sps["PointDepth"] = reader.GetFloat(6);
                    sps["SeismicDatum"] = reader.GetInt32(7);
                    sps["UpholeTime"] = reader.GetInt32(8);
                    sps["WaterDepth"] = reader.GetFloat(9);
                    sps["MapGridEasting"] = reader.GetFloat(10);
                    sps["MapGridNorthing"] = reader.GetFloat(11);
                    sps["SurfaceElevation"] = reader.GetFloat(12);
                    sps["DayOfYear"] = reader.GetInt32(13);
                    sps["TIMEHHMMSS"] = reader.GetInt32(14);

                    collection.Add(sps);
                }

                cmd.Dispose();
                return collection;
            }
            catch (Exception ex)
            {
                // Only the message is kept; the caller gets null, never a partial collection.
                errMsg = ex.Message;
                return null;
            }
            finally
            {
                // Runs on both success and failure, so the reader is closed before the command is
                // released.
                if (reader != null)
                    reader.Close();
                if (cmd != null)
                    cmd.Dispose();
            }
        }

    }
}
