using GW_Util;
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

        #region 数据组（叠后、叠前、表面属性共用）
        // 组表 strGroupTable+工区ID (id,name)，关系表 strGroupTable+"_relation"+工区ID (data_id,group_id)；默认组是建工区时写入的第一行

        /// <summary>
        /// 执行组的SQL语句
        /// </summary>
        /// <returns>影响的记录数，失败为-1</returns>
        private int executeGroupCommand(string strCommand, string strName)
        {
            if (!this.m_bConnected)
            {
                return -1;
            }

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                command.CommandText = strCommand;
                command.Parameters.AddWithValue("@name", strName);
                return command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private bool isExistedGroup(string strGroupTable, int nSurveyID, string strGroupName)
        {
            List<gw_group_info> lstGroup = new List<gw_group_info>();
            return getGroupInfo(string.Format("select id,name from {0}{1} where name=@name", strGroupTable, nSurveyID), strGroupName, ref lstGroup);
        }

        private bool addGroup(string strGroupTable, int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            objInfo.m_nGroupID = -1;
            objInfo.m_strGroupName = strGroup;
            if (executeGroupCommand(string.Format("insert into {0}{1} (name) values (@name)", strGroupTable, nSurveyID), strGroup) != 1)
            {
                return false;
            }

            List<gw_group_info> lstGroup = new List<gw_group_info>();
            if (!getGroupInfo(string.Format("select id,name from {0}{1} where id=LAST_INSERT_ID()", strGroupTable, nSurveyID), null, ref lstGroup))
            {
                return false;
            }
            objInfo = lstGroup[0];
            return true;
        }

        private bool renameGroup(string strGroupTable, int nSurveyID, int nGroupID, string strGroup)
        {
            return executeGroupCommand(string.Format("update {0}{1} set name=@name where id={2}", strGroupTable, nSurveyID, nGroupID), strGroup) > 0;
        }

        private bool deleteGroup(string strGroupTable, int nSurveyID, int nGroupID)
        {
            return clearGroup(strGroupTable, nSurveyID, nGroupID)
                && executeGroupCommand(string.Format("delete from {0}{1} where id={2}", strGroupTable, nSurveyID, nGroupID), null) > 0;
        }

        private bool clearGroup(string strGroupTable, int nSurveyID, int nGroupID)
        {
            List<gw_group_info> lstGroup = new List<gw_group_info>();
            return getGroupInfo(string.Format("select id,name from {0}{1} where id={2}", strGroupTable, nSurveyID, nGroupID), null, ref lstGroup)
                && executeGroupCommand(string.Format("delete from {0}_relation{1} where group_id={2}", strGroupTable, nSurveyID, nGroupID), null) >= 0;
        }

        private bool addIntoGroup(string strGroupTable, int nSurveyID, int nGroupID, int nDataID)
        {
            return executeGroupCommand(string.Format("insert ignore into {0}_relation{1} (data_id,group_id) select {3},id from {0}{1} where id={2}",
                strGroupTable, nSurveyID, nGroupID, nDataID), null) > 0;
        }

        /// <summary>
        /// 把数据移出组，nGroupID小于0时移出所有组
        /// </summary>
        private bool removeFromGroup(string strGroupTable, int nSurveyID, int nGroupID, int nDataID)
        {
            if (nGroupID < 0)
            {
                return executeGroupCommand(string.Format("delete from {0}_relation{1} where data_id={2}", strGroupTable, nSurveyID, nDataID), null) >= 0;
            }
            return executeGroupCommand(string.Format("delete from {0}_relation{1} where group_id={2} and data_id={3}", strGroupTable, nSurveyID, nGroupID, nDataID), null) > 0;
        }

        /// <summary>
        /// 读组信息，strCommand 选出 id,name
        /// </summary>
        private bool getGroupInfo(string strCommand, string strName, ref List<gw_group_info> lstGroup)
        {
            if (lstGroup == null || !this.m_bConnected)
            {
                return false;
            }
            lstGroup.Clear();

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                command.CommandText = strCommand;
                command.Parameters.AddWithValue("@name", strName);
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    gw_group_info objInfo;
                    objInfo.m_nGroupID = reader.GetInt32("id");
                    objInfo.m_strGroupName = reader.GetString("name");
                    lstGroup.Add(objInfo);
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
            return lstGroup.Count > 0;
        }

        private bool getGroupInfo(string strGroupTable, int nSurveyID, ref List<gw_group_info> lstGroup)
        {
            return getGroupInfo(string.Format("select id,name from {0}{1} order by id", strGroupTable, nSurveyID), null, ref lstGroup);
        }

        private bool getGroupName(string strGroupTable, int nSurveyID, ref List<string> lstGroup)
        {
            List<gw_group_info> lstInfo = new List<gw_group_info>();
            getGroupInfo(strGroupTable, nSurveyID, ref lstInfo);
            lstGroup.Clear();
            lstGroup.AddRange(lstInfo.ConvertAll(x => x.m_strGroupName));
            return lstGroup.Count > 0;
        }

        private bool getDefaultGroupInfo(string strGroupTable, int nSurveyID, ref gw_group_info refDefaultGroupInfo)
        {
            List<gw_group_info> lstGroup = new List<gw_group_info>();
            if (!getGroupInfo(string.Format("select id,name from {0}{1} order by id limit 1", strGroupTable, nSurveyID), null, ref lstGroup))
            {
                return false;
            }
            refDefaultGroupInfo = lstGroup[0];
            return true;
        }
        #endregion

        #region 叠后地震数据组
        public override bool isExistedSeismicGroup(int nSurveyID, string strGroupName)
        {
            return isExistedGroup("seisdata_group", nSurveyID, strGroupName);
        }

        public override bool addSeismicGroup(int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            return addGroup("seisdata_group", nSurveyID, strGroup, out objInfo);
        }

        public override bool renameSeismicGroup(int nSurveyID, int nGroupID, string strGroup)
        {
            return renameGroup("seisdata_group", nSurveyID, nGroupID, strGroup);
        }

        public override bool deleteSeismicGroup(int nSurveyID, int nGroupID)
        {
            return deleteGroup("seisdata_group", nSurveyID, nGroupID);
        }

        public override bool clearSeismicOfGroup(int nSurveyID, int nGroupID)
        {
            return clearGroup("seisdata_group", nSurveyID, nGroupID);
        }

        public override bool addSeismicIntoGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            return addIntoGroup("seisdata_group", nSurveyID, nGroupID, nDataID);
        }

        public override bool removeSeismicFromGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            return removeFromGroup("seisdata_group", nSurveyID, nGroupID, nDataID);
        }

        public override bool removeSeismicFromAllGroup(int nSurveyID, int nDataID)
        {
            return removeFromGroup("seisdata_group", nSurveyID, -1, nDataID);
        }

        public override bool getSeismicGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            return getGroupName("seisdata_group", nSurveyID, ref lstGroup);
        }

        public override bool getSeismicGroupInfo(int nSurveyID, ref List<gw_group_info> lstGroup)
        {
            return getGroupInfo("seisdata_group", nSurveyID, ref lstGroup);
        }

        public override bool getSeismicDefaultGroupInfo(int nSurveyID, ref gw_group_info refDefaultGroupInfo)
        {
            return getDefaultGroupInfo("seisdata_group", nSurveyID, ref refDefaultGroupInfo);
        }
        #endregion
    }
}
