using MySql.Data.MySqlClient;
using SEWPF.DataManager.Info;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {

        public override ObservableCollection<SPSFileInfo> getSPS_File_Info(string seismicId,out string errMsg)
        {
            errMsg = "";
            ObservableCollection<SPSFileInfo> spsList = new ObservableCollection<SPSFileInfo>();
            try{
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = "select ID,FILENAEM,FILEINDEX from SPS_X_FILENAMES where SURVEYID=@surveyid";
                cmd.Parameters.AddWithValue("@surveyid", seismicId);
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    SPSFileInfo info = new SPSFileInfo();
                    info.FileName = reader.GetString("FILENAEM");
                    info.Checked = true;
                    info.fileId = reader.GetInt32("ID");
                    info.fileGrougIndex = reader.GetInt32("FILEINDEX");
                    spsList.Add(info);
                }

                reader.Close();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
            return spsList;
        }


        public override List<SPSFileNameInfos> getSPSFileNameInfo(int seismic, out string errMsg)
        {
            errMsg = "";
            List<SPSFileNameInfos> sfNmaes = new List<SPSFileNameInfos>();
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText =string.Format( @"select FILENAEM,FILEINDEX from SPS_X_FILENAMES   where SURVEYID='{0}'", seismic);
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    SPSFileNameInfos infos = new SPSFileNameInfos();
                    infos.FileName = reader.GetString(0);
                    infos.FileIndex = reader.GetInt32(1);
                    infos.SueveyId = seismic.ToString();
                    sfNmaes.Add(infos);
                }

                reader.Close();
                cmd.Dispose();
            }
            catch (Exception)
            {
            }
            return sfNmaes;
        }

        public override List<FileDataSchameInfo> getSegyFileInfo(int seismic, out string errMsg)
        {
            errMsg = "";
            List<FileDataSchameInfo> fileSchame = new List<FileDataSchameInfo>();
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format(@"select FIELDGROUPNUMBER,DATATYPE,FILEPATH,FILENAME,TOTALSHOTNUMBER from SPS_FIELDDATASCHEMA{0}", seismic);
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    FileDataSchameInfo fd = new FileDataSchameInfo();
                    fd.FileGroupNumber = reader.GetInt32(0);
                    fd.DataType = reader.GetString(1);
                    fd.FilePath = reader.GetString(2);
                    fd.FileName = reader.GetString(3);
                    fileSchame.Add(fd);
                }
                reader.Close();
                cmd.Dispose();
            }
            catch (Exception)
            {
            }
            return fileSchame;
        }
        public override bool innsertSegyFile(int seismicId, List<FileDataSchameInfo> fileDataSchemaStr, out string errMsg)
        {
            errMsg = "";
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                try
                {
                    foreach (FileDataSchameInfo info in fileDataSchemaStr)
                    {
                        try
                        {
                            cmd.CommandText = string.Format("insert into SPS_FIELDDATASCHEMA{0} (FIELDGROUPNUMBER ,DATATYPE,FILEPATH,FILENAME,TOTALSHOTNUMBER,FILESIZE)"
                                + " values( @groupnumber,@datatype,@filepath,@filename,@totalshotnumber,@filesize)", seismicId);
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@groupnumber", info.FileGroupNumber);
                            cmd.Parameters.AddWithValue("@datatype", info.DataType);
                            cmd.Parameters.AddWithValue("@filepath", info.FilePath);
                            cmd.Parameters.AddWithValue("@filename", info.FileName);
                            cmd.Parameters.AddWithValue("@totalshotnumber", info.TotalShowNumber);
                            cmd.Parameters.AddWithValue("@filesize", info.FileSize);
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        public override bool deleteSegyInfo(int seismicId,out string errMsg)
        {
            errMsg = "";
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.Parameters.Clear();
                cmd.CommandText ="delete from SPS_FIELDDATASCHEMA" +seismicId;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }
    }
}
