/*
 * Reads shot-point records for one seismic survey from an Oracle table named SPS_X plus the survey
 * id, using the class's shared connection m_refConn. Each record becomes a dynamic MyDataRow keyed
 * by column name, and the rows are collected into an ObservableCollection. On any exception the
 * method sets errMsg and returns null; otherwise it returns the collection, which may be empty.
 */
using System;
using System.Linq;
using System.Text;

using SEWPF.DataManager.Info;

using System.Xml.Xsl;
using System.Xml.XPath;
using System.Data.Common;



//db
using System.Data;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Devart.Data.Oracle;
using MySql.Data.MySqlClient;



namespace GW_Model
{
    public partial class GW_OracleDatabase : GW_Database
    {
        /// <summary>
        /// 从二维地震数据数据库中获取一个地震的野外炮点记录信息
        /// </summary>
        /// <param name="seismicId">二维地震数Id</param>
        /// <param name="SPSFileIndex">文件的索引，-1表示所有，其他值表示文件的索引。</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>野外施工炮点记录信息</returns>
        public override ObservableCollection<SPSPagedCollectionView.MyDataRow> getSPS_X_Info(int seismicId, int SPSFileIndex, out string errMsg)
        {
            // errMsg stays empty on success, so callers can check it alongside a null result.
            errMsg = "";
            // 列表
            ObservableCollection<SPSPagedCollectionView.MyDataRow> items = new ObservableCollection<SPSPagedCollectionView.MyDataRow>();
            // Both are declared outside the try so the finally block can release them on every
            // path.
            OracleCommand sqlCmd = null;
            OracleDataReader sqlReader = null;
            try
            {
                sqlCmd = new OracleCommand();
                // The command runs on the shared m_refConn; this method neither opens nor closes
                // that connection.
                sqlCmd.Connection = m_refConn;
                //连接数据库需要，主要是查找数据库
                //SPS_X中规约字段说明ID 编号 FIELDTAPENUMBER 磁带号 FIELDRECORDINCREMENT 野外记录号增量 INSTRUMENTCODE 仪器记录类型代码 LINENAME 线束号 POINTNUMBER (FLDSP14-016) 炮点号 FROMCHANNEL 起始道接收道编号 TOCHANNEL 终止道接收道编号 LINENAME_R 与此炮对应的接收线束号 FIELDRECORDNUMBER 野外记录号 FIELD_GROUP_INDEX //野外施工文件索引

                if (SPSFileIndex < 0)
                {
                    // Appending seismicId picks the survey's own table, e.g. seismicId 12 reads
                    // SPS_X12. A negative SPSFileIndex means no filter, so rows from every file
                    // group are returned.
                    sqlCmd.CommandText = "select ID,FIELDTAPENUMBER,FIELDRECORDINCREMENT,INSTRUMENTCODE,LINENAME,POINTNUMBER,POINTINDEX,"
                     + "FROMCHANNEL,TOCHANNEL,CHANNELINCREMENT,LINENAME_R,"
                     + "FROMRECEIVER,TORECEIVER,RECEIVERINDEX,FIELDRECORDNUMBER,G_FIELDRECORDNUMBER,"
                     + "FIELD_GROUP_INDEX"
                    + " from SPS_X" + seismicId + " ";
                }
                else
                {
                    // The filter keeps one file group, e.g. seismicId 12 and SPSFileIndex 3 give
                    // "... from SPS_X12 where FIELD_GROUP_INDEX=3".
                    sqlCmd.CommandText = "select ID,FIELDTAPENUMBER,FIELDRECORDINCREMENT,INSTRUMENTCODE,LINENAME,POINTNUMBER,POINTINDEX,"
                                + "FROMCHANNEL,TOCHANNEL,CHANNELINCREMENT,LINENAME_R," +
                                "FROMRECEIVER,TORECEIVER,RECEIVERINDEX,FIELDRECORDNUMBER,G_FIELDRECORDNUMBER,"
                                + "FIELD_GROUP_INDEX"
                   + " from SPS_X" + seismicId + " where FIELD_GROUP_INDEX=" + SPSFileIndex;
                }


                sqlReader = sqlCmd.ExecuteReader();
                while (sqlReader.Read())
                {
                    // The reads below use select-list positions 0 to 16, so the column order in
                    // both queries must stay in step with them. ID is stored under the key 编号,
                    // while every other column keeps its own name as the key.
                    dynamic row = new SPSPagedCollectionView.MyDataRow(); //新建一行数据

                    //依次对应相关的字段，编号 
                    row["编号"] = sqlReader.GetInt32(0);
                    //磁带号 
                    row["FIELDTAPENUMBER"] = sqlReader.GetString(1);
                    //野外记录号增量 
                    row["FIELDRECORDINCREMENT"] = sqlReader.GetInt32(2);
                    //仪器记录类型代码
                    row["INSTRUMENTCODE"] = sqlReader.GetChar(3);
                    //线束号
                    row["LINENAME"] = sqlReader.GetString(4);
                    //炮点号代码字符串4中方式FLDSP14-016,Pt0740.2(integer 5 $ 最低校正长度变化值）
                    row["POINTNUMBER"] = sqlReader.GetString(5);
                    // Only columns 15 and 16 are checked for NULL; a NULL here or in any other
                    // unchecked column throws and sends control to the catch.
                    row["POINTINDEX"] = sqlReader.GetInt32(6);
                    //起始道接收道编号
                    row["FROMCHANNEL"] = sqlReader.GetInt32(7);
                    //终止道接收道编号
                    row["TOCHANNEL"] = sqlReader.GetInt32(8);

                    row["CHANNELINCREMENT"] = sqlReader.GetInt32(9);

                    //与此炮对应的接收线束号
                    row["LINENAME_R"] = sqlReader.GetString(10);
                    // FROMRECEIVER and TORECEIVER are read as strings, unlike FROMCHANNEL and
                    // TOCHANNEL, which are read as integers.
                    row["FROMRECEIVER"] = sqlReader.GetString(11);
                    row["TORECEIVER"] = sqlReader.GetString(12);
                    row["RECEIVERINDEX"] = sqlReader.GetInt32(13);

                    //野外记录号
                    row["FIELDRECORDNUMBER"] = sqlReader.GetInt32(14);
                    // A NULL G_FIELDRECORDNUMBER or FIELD_GROUP_INDEX becomes 0.
                    row["G_FIELDRECORDNUMBER"] = sqlReader.IsDBNull(15) ? 0 : sqlReader.GetInt32(15);
                    //野外施工文件索引  FIELD_GROUP_INDEX
                    row["FIELD_GROUP_INDEX"] = sqlReader.IsDBNull(16) ? 0 : sqlReader.GetInt32(16);

                    // Rows are appended in the order the reader returns them; neither query has an
                    // ORDER BY.
                    items.Add(row); //插入新的一行数据


                }
                sqlCmd.Dispose();

            }
            catch (Exception e)
            {
                // Any failure, even in a single row, discards the rows already read instead of
                // returning a partial list.
                errMsg = e.Message;
                return null;

            }
            finally
            {
                // The reader is closed before the command is disposed, on both the success and the
                // error path.
                if (sqlReader != null)
                    sqlReader.Close();
                if (sqlCmd != null)
                    sqlCmd.Dispose();
            }
            // An empty collection means no matching rows, which callers can tell apart from the
            // null returned on error.
            return items; //返回存储连连接数据的列表
        } //getSPS_X_Info
    }
}
