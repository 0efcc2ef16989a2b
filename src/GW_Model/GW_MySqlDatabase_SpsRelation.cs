/*
 * Reads the rows of one seismic set's SPS cross-reference table from MySQL into an observable
 * collection of dynamic rows, optionally limited to one field group index. The method builds a
 * query against the table named SPS_X plus the seismic ID and runs it on the instance's shared
 * connection. It then copies the seventeen columns by position into named row entries. Any
 * exception makes it return null, with the message in errMsg.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// An empty collection means no rows matched, while null means the query or a column read
        /// threw.
        /// </summary>
        public override System.Collections.ObjectModel.ObservableCollection<SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow>
            getSPS_X_Info(int seismicId, int SPSFileIndex, out string errMsg)
        {
            errMsg = "";
            ObservableCollection<SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow> table = new ObservableCollection<SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow>();
            // Declared outside the try so the finally block can close it when an exception stops
            // the loop partway.
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                // ExecuteReader needs this connection to be open already, because the method never
                // opens it.
                cmd.Connection = this.m_refConn;
                // A negative index disables the filter: -1 reads every group, while 2 reads only
                // the rows whose FIELD_GROUP_INDEX is 2.
                if (SPSFileIndex < 0)
                {
                    // The table name is built by appending the ID, so seismicId 7 queries SPS_X7,
                    // and the column order here must match the ordinal reads below.
                    cmd.CommandText = "select ID" +
                    ",FIELDTAPENUMBER" +
                    ",FIELDRECORDINCREMENT" +
                    ",INSTRUMENTCODE" +
                    ",LINENAME" +
                    ",POINTNUMBER" +
                    ",POINTINDEX" +
                    ",FROMCHANNEL" +
                    ",TOCHANNEL" +
                    ",CHANNELINCREMENT" +
                    ",LINENAME_R" +
                    ",FROMRECEIVER" +
                    ",TORECEIVER" +
                    ",RECEIVERINDEX" +
                    ",FIELDRECORDNUMBER" +
                    ",G_FIELDRECORDNUMBER" +
                    ",FIELD_GROUP_INDEX from SPS_X" + seismicId + " ";
                }
                else {
                    cmd.CommandText = "select ID" +
                    ",FIELDTAPENUMBER" +
                    ",FIELDRECORDINCREMENT" +
                    ",INSTRUMENTCODE" +
                    ",LINENAME" +
                    ",POINTNUMBER" +
                    ",POINTINDEX" +
                    ",FROMCHANNEL" +
                    ",TOCHANNEL" +
                    ",CHANNELINCREMENT" +
                    ",LINENAME_R" +
                    ",FROMRECEIVER" +
                    ",TORECEIVER" +
                    ",RECEIVERINDEX" +
                    ",FIELDRECORDNUMBER" +
                    ",G_FIELDRECORDNUMBER" +
                    ",FIELD_GROUP_INDEX from SPS_X" + seismicId+ " where FIELD_GROUP_INDEX=" + SPSFileIndex;
                }
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    dynamic row = new SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow();
                    // The ID column is stored under a different key from its column name, so
                    // callers must look it up by that key.
                    row["编号"] = reader.GetInt32(0);
                    // The typed getters throw on a NULL column value, which discards every row
                    // read so far and makes the method return null.
                    row["FIELDTAPENUMBER"] = reader.GetString(1);
                    row["FIELDRECORDINCREMENT"] = reader.GetInt32(2);
                    row["INSTRUMENTCODE"] = reader.GetChar(3);
                    row["LINENAME"] = reader.GetString(4);
                    row["POINTNUMBER"] = reader.GetString(5);
                    row["POINTINDEX"] = reader.GetInt32(6);
                    row["FROMCHANNEL"] = reader.GetInt32(7);
                    row["TOCHANNEL"] = reader.GetInt32(8);
                    row["CHANNELINCREMENT"] = reader.GetInt32(9);
                    row["LINENAME_R"] = reader.GetString(10);
                    row["FROMRECEIVER"] = reader.GetString(11);
                    row["TORECEIVER"] = reader.GetString(12);
                    row["RECEIVERINDEX"] = reader.GetInt32(13);
                    row["FIELDRECORDNUMBER"] = reader.GetInt32(14);
                    row["G_FIELDRECORDNUMBER"] = reader.GetInt32(15);
                    row["FIELD_GROUP_INDEX"] = reader.GetInt32(16);
                    table.Add(row);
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
                // Closing here frees the connection for its next command even when the exception
                // came after ExecuteReader.
                if (reader != null)
                    reader.Close();
            }
            return table;
        }
    }
}
