/*
 * Stores and reads survey-level seismic records in MySQL over the shared connection m_refConn: SPS
 * file-name rows, field-data schema rows, post-stack dataset rows and the group tables that
 * organize datasets. Most table names are a base name with the survey ID appended, so survey 7
 * uses seismicdataset7, seisdata_group7 and seisdata_group_relation7. List readers clear the
 * caller's list, swallow exceptions and report success as at least one row read. Writers go
 * through executeCommand, which binds @p0, @p1… and returns affected rows or -1. The group helpers
 * take the base table name, so the surface part reuses them, and deleting a dataset also unlinks
 * it from every group.
 */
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
            MySqlDataReader reader = null;
            try{
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = "select ID,FILENAEM,FILEINDEX from SPS_X_FILENAMES where SURVEYID=@surveyid";
                cmd.Parameters.AddWithValue("@surveyid", seismicId);
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    SPSFileInfo info = new SPSFileInfo();
                    info.FileName = reader.GetString("FILENAEM");
                    info.Checked = true;
                    info.fileId = reader.GetInt32("ID");
                    info.fileGrougIndex = reader.GetInt32("FILEINDEX");
                    spsList.Add(info);
                }

                // Closing here frees the connection for the next command, since a MySQL connection
                // holds one open reader at a time. The finally block repeats the close so that a
                // reader left open by an exception during Read is also released.
                reader.Close();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return spsList;
        }


        /// <summary>
        /// Reads the same SPS_X_FILENAMES rows by ordinal (0 = FILENAEM, 1 = FILEINDEX) and stamps
        /// each with the survey ID as text. Unlike getSPS_File_Info, a failure does not return
        /// null: the rows read before the exception are returned and errMsg carries the message.
        /// </summary>
        public override List<SPSFileNameInfos> getSPSFileNameInfo(int seismic, out string errMsg)
        {
            errMsg = "";
            List<SPSFileNameInfos> sfNmaes = new List<SPSFileNameInfos>();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                // The integer survey ID is formatted into the SQL as a quoted literal, e.g. 12
                // gives SURVEYID='12'.
                cmd.CommandText =string.Format( @"select FILENAEM,FILEINDEX from SPS_X_FILENAMES   where SURVEYID='{0}'", seismic);
                reader = cmd.ExecuteReader();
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
            catch (Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return sfNmaes;
        }

        /// <summary>
        /// Reads every row of the survey's own field-data schema table, SPS_FIELDDATASCHEMA plus
        /// the survey ID, with no filter. Columns are taken by their position in the select list,
        /// so the select and the ordinals must change together. On an exception the rows read so
        /// far are returned with errMsg set.
        /// </summary>
        public override List<FileDataSchameInfo> getSegyFileInfo(int seismic, out string errMsg)
        {
            errMsg = "";
            List<FileDataSchameInfo> fileSchame = new List<FileDataSchameInfo>();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format(@"select FIELDGROUPNUMBER,DATATYPE,FILEPATH,FILENAME,TOTALSHOTNUMBER from SPS_FIELDDATASCHEMA{0}", seismic);
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    FileDataSchameInfo fd = new FileDataSchameInfo();
                    fd.FileGroupNumber = reader.GetInt32(0);
                    fd.DataType = reader.GetString(1);
                    fd.FilePath = reader.GetString(2);
                    fd.FileName = reader.GetString(3);
                    // A null shot count becomes 0. The other columns have no null check, so a null
                    // there throws, ends the loop and leaves a partial list.
                    fd.TotalShowNumber = reader.IsDBNull(4) ? 0 : reader.GetInt32(4);
                    fileSchame.Add(fd);
                }
                reader.Close();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return fileSchame;
        }
        /// <summary>
        /// Inserts each schema entry into SPS_FIELDDATASCHEMA plus seismicId, one statement per
        /// entry on a single reused command. The first failing entry stops the loop and returns
        /// false with its message, and entries inserted before it stay in the table. An empty list
        /// inserts nothing and returns true.
        /// </summary>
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
                            // The command is reused across entries, so its parameters are cleared
                            // before binding; otherwise the second entry would add the same
                            // parameter names a second time.
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@groupnumber", info.FileGroupNumber);
                            cmd.Parameters.AddWithValue("@datatype", info.DataType);
                            cmd.Parameters.AddWithValue("@filepath", info.FilePath);
                            cmd.Parameters.AddWithValue("@filename", info.FileName);
                            cmd.Parameters.AddWithValue("@totalshotnumber", info.TotalShowNumber);
                            cmd.Parameters.AddWithValue("@filesize", info.FileSize);
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            errMsg = ex.Message;
                            return false;
                        }
                    }
                }
                catch (Exception)
                {
                    // Reached only for an exception outside the per-entry try, and returns false
                    // with errMsg still empty.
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

        /// <summary>
        /// Deletes every row of the survey's field-data schema table. It returns true whenever the
        /// statement runs, including when the table was already empty; only an exception gives
        /// false with the message.
        /// </summary>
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

        #region 叠后地震数据
        // 数据体表 seismicdataset+工区ID，一行一个数据体，数据体ID即其文件的数据索引；所在组见 seisdata_group_relation+工区ID

        /// <summary>
        /// 登记一个叠后地震数据体：名称、文件路径、备注、振幅范围，以及加载参数中的线道范围、增量、起始时间、采样点数与采样间隔
        /// </summary>
        public override bool addSeisDataSet(string se_id, string dataSetId, string dataName, string fileName,
            float maxvalidAmp, float minvalidAmp, float muteAmp, int maxBlockSize,
            GSeisLoadParameter pGSeisLoadParameter, byte[] aaaa, string notes, string path)
        {
            // The dataset ID is supplied by the caller rather than generated by the insert;
            // getNextDataSetID reads the next auto-increment value of this same table. Success
            // requires exactly one affected row. A disconnected database or any exception returns
            // false with no message.
            if (!this.m_bConnected)
            {
                return false;
            }

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                // The inline and crossline increments are derived from each range and its line
                // count through lineIncrement. The other load values are stored as given, with
                // sample count and rate taken from the resample fields.
                command.CommandText = string.Format("insert into seismicdataset{0} (id,name,path,notes,min_amp,max_amp,mute_amp,inline_min,inline_max,inline_inc,"
                    + "xline_min,xline_max,xline_inc,start_time,sample_num,sample_rate) values (@id,@name,@path,@notes,@min_amp,@max_amp,@mute_amp,"
                    + "@inline_min,@inline_max,@inline_inc,@xline_min,@xline_max,@xline_inc,@start_time,@sample_num,@sample_rate)", se_id);
                command.Parameters.AddWithValue("@id", dataSetId);
                command.Parameters.AddWithValue("@name", dataName);
                command.Parameters.AddWithValue("@path", path);
                command.Parameters.AddWithValue("@notes", notes);
                command.Parameters.AddWithValue("@min_amp", minvalidAmp);
                command.Parameters.AddWithValue("@max_amp", maxvalidAmp);
                command.Parameters.AddWithValue("@mute_amp", muteAmp);
                command.Parameters.AddWithValue("@inline_min", pGSeisLoadParameter.inlineMin);
                command.Parameters.AddWithValue("@inline_max", pGSeisLoadParameter.inlineMax);
                // Example: inlines 100 to 500 with InlineNumber 201 store inline_inc = (500 - 100)
                // / (201 - 1) = 2.
                command.Parameters.AddWithValue("@inline_inc", lineIncrement(pGSeisLoadParameter.inlineMin, pGSeisLoadParameter.inlineMax, pGSeisLoadParameter.InlineNumber));
                command.Parameters.AddWithValue("@xline_min", pGSeisLoadParameter.crosslineMin);
                command.Parameters.AddWithValue("@xline_max", pGSeisLoadParameter.crosslineMax);
                command.Parameters.AddWithValue("@xline_inc", lineIncrement(pGSeisLoadParameter.crosslineMin, pGSeisLoadParameter.crosslineMax, pGSeisLoadParameter.CrosslineNumber));
                command.Parameters.AddWithValue("@start_time", pGSeisLoadParameter.startTime);
                command.Parameters.AddWithValue("@sample_num", pGSeisLoadParameter.intReSampleNumber);
                command.Parameters.AddWithValue("@sample_rate", pGSeisLoadParameter.intReSampleInterval);
                return command.ExecuteNonQuery() == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 由线号范围和线数求线号增量
        /// </summary>
        private static int lineIncrement(int nMin, int nMax, int nNum)
        {
            // Integer division of the span by the number of gaps, so an uneven span truncates: 0
            // to 10 over 4 lines gives 10 / 3 = 3. A count of 0 or 1 gives 1, which also avoids
            // dividing by zero for a single-line volume.
            return nNum > 1 ? (nMax - nMin) / (nNum - 1) : 1;
        }

        /// <summary>
        /// 读数据体信息，strCommand 选出 seismicdataset 的各列，可用 @name
        /// </summary>
        private bool getSeismicInfo(int nSurveyID, string strCommand, string strName, ref List<gw_seismic_info> lstSeismicInfo)
        {
            // Shared reader for the getSeismicInfo overloads and isExistedSeismic. It maps each
            // row into gw_seismic_info and stamps it with the caller's survey ID. When the list is
            // null or the connection is down, it returns false without touching the list.
            // Otherwise the list is cleared first and exceptions are swallowed, so rows read
            // before a failure remain. The result is true only if at least one row was read.
            if (lstSeismicInfo == null || !this.m_bConnected)
            {
                return false;
            }
            lstSeismicInfo.Clear();

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                command.CommandText = strCommand;
                // @name is bound on every call. Commands that never mention it leave it unused,
                // which is why callers pass null.
                command.Parameters.AddWithValue("@name", strName);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        gw_seismic_info objInfo = new gw_seismic_info();
                        objInfo.m_nSurveyID = nSurveyID;
                        objInfo.m_nID = reader.GetInt32("id");
                        objInfo.m_nDataIdx = objInfo.m_nID;
                        objInfo.m_strName = reader.GetString("name");
                        objInfo.m_strPath = reader.GetString("path");
                        objInfo.m_fMinValue = reader.GetFloat("min_amp");
                        objInfo.m_fMaxValue = reader.GetFloat("max_amp");
                        objInfo.m_fMuteAmp = reader.GetFloat("mute_amp");
                        objInfo.m_nMinInLine = reader.GetInt32("inline_min");
                        objInfo.m_nMaxInLine = reader.GetInt32("inline_max");
                        objInfo.m_nInLineInc = reader.GetInt32("inline_inc");
                        objInfo.m_nMinXLine = reader.GetInt32("xline_min");
                        objInfo.m_nMaxXLine = reader.GetInt32("xline_max");
                        objInfo.m_nXLineInc = reader.GetInt32("xline_inc");
                        objInfo.m_nStartTime = reader.GetInt32("start_time");
                        objInfo.m_nTraceLength = reader.GetInt32("sample_num");
                        objInfo.m_nSampleRate = reader.GetInt32("sample_rate");
                        lstSeismicInfo.Add(objInfo);
                    }
                }
            }
            catch (Exception)
            {
            }
            return lstSeismicInfo.Count > 0;
        }

        public override bool getSeismicInfo(int nSurveyID, ref List<gw_seismic_info> lstSeismicInfo)
        {
            // Every dataset of the survey, lowest ID first.
            return getSeismicInfo(nSurveyID, string.Format("select * from seismicdataset{0} order by id", nSurveyID), null, ref lstSeismicInfo);
        }

        public override bool getSeismicInfo(int nSurveyID, int nGroupID, ref List<gw_seismic_info> lstSeismicInfo)
        {
            // Datasets linked to one group through the relation table. The group ID is formatted
            // into the SQL, and a group with no members gives false.
            return getSeismicInfo(nSurveyID, string.Format("select s.* from seismicdataset{0} s join seisdata_group_relation{0} r on r.data_id=s.id where r.group_id={1} order by s.id",
                nSurveyID, nGroupID), null, ref lstSeismicInfo);
        }

        public override bool getSeismicInfo(int nSurveyID, string strGroup, ref List<gw_seismic_info> lstSeismicInfo)
        {
            // Datasets of the groups with this name, matched through the relation and group
            // tables. A dataset linked to several groups that share the name appears once for each
            // of them.
            return getSeismicInfo(nSurveyID, string.Format("select s.* from seismicdataset{0} s join seisdata_group_relation{0} r on r.data_id=s.id "
                + "join seisdata_group{0} g on g.id=r.group_id where g.name=@name order by s.id", nSurveyID), strGroup, ref lstSeismicInfo);
        }

        /// <summary>
        /// Looks up one dataset by ID. objInfo is assigned only when a row was found, so on false
        /// it keeps what the caller passed.
        /// </summary>
        public override bool getSeismicInfo(int nSurveyID, int nSeismicID, ref gw_seismic_info objInfo)
        {
            List<gw_seismic_info> lstInfo = new List<gw_seismic_info>();
            if (!getSeismicInfo(nSurveyID, string.Format("select * from seismicdataset{0} where id={1}", nSurveyID, nSeismicID), null, ref lstInfo))
            {
                return false;
            }
            objInfo = lstInfo[0];
            return true;
        }

        public override bool isExistedSeismic(int nSurveyID, string strName)
        {
            List<gw_seismic_info> lstInfo = new List<gw_seismic_info>();
            return getSeismicInfo(nSurveyID, string.Format("select * from seismicdataset{0} where name=@name", nSurveyID), strName, ref lstInfo);
        }

        public override bool renameSeismic(int nSurveyID, int nID, string strNewName)
        {
            // The new name is bound as @p0 through executeCommand. The result is true when the
            // update reports at least one affected row, and false when disconnected or on error.
            return executeCommand(string.Format("update seismicdataset{0} set name=@p0 where id={1}", nSurveyID, nID), strNewName) > 0;
        }

        public override bool updateSeismicNotes(int nSurveyID, int nID, string strNotes)
        {
            // Same pattern as renameSeismic, writing the notes column.
            return executeCommand(string.Format("update seismicdataset{0} set notes=@p0 where id={1}", nSurveyID, nID), strNotes) > 0;
        }

        /// <summary>
        /// 删除数据体，并把它移出所有组
        /// </summary>
        public override bool deleteSeismicInfo(int nSurveyID, int nSeismicID, out string errMsg)
        {
            errMsg = "";
            // The dataset row is deleted first. If no row was deleted, including for an unknown
            // ID, the group links are left alone and a fixed message is returned. Group removal
            // with ID -1 succeeds even when the dataset was in no group.
            if (executeCommand(string.Format("delete from seismicdataset{0} where id={1}", nSurveyID, nSeismicID)) <= 0)
            {
                errMsg = "删除地震数据失败！";
                return false;
            }
            return removeSeismicFromAllGroup(nSurveyID, nSeismicID);
        }

        /// <summary>
        /// 项目各工区的叠后地震数据体
        /// </summary>
        public override bool getSeismicProjectInfo(int nProjectID, ref List<gw_seismic_project_info> lstSeismicProjInfo)
        {
            // Walks the project's surveys from getSurveyInfo and appends each survey's datasets in
            // ID order, keeping only survey ID, ID and name. A survey whose read fails or that has
            // no datasets adds nothing. The result is true when any survey contributed a dataset.
            if (lstSeismicProjInfo == null)
            {
                return false;
            }
            lstSeismicProjInfo.Clear();
            List<gw_survey_info> lstSurvey = new List<gw_survey_info>();
            getSurveyInfo(nProjectID, ref lstSurvey);
            foreach (gw_survey_info objSurvey in lstSurvey)
            {
                List<gw_seismic_info> lstInfo = new List<gw_seismic_info>();
                getSeismicInfo(objSurvey.m_nID, ref lstInfo);
                lstSeismicProjInfo.AddRange(lstInfo.ConvertAll(x => new gw_seismic_project_info { m_nSurveyID = x.m_nSurveyID, m_nID = x.m_nID, m_strName = x.m_strName }));
            }
            return lstSeismicProjInfo.Count > 0;
        }
        #endregion

        /// <summary>
        /// 执行SQL语句，参数依次为 @p0、@p1…
        /// </summary>
        /// <returns>影响的记录数，失败为-1</returns>
        private int executeCommand(out string errMsg, string strCommand, params object[] arrValue)
        {
            // Core write helper. Values are bound by position, so executeCommand(sql, "a", 5)
            // binds @p0 = "a" and @p1 = 5. It returns the affected row count, or -1 when
            // disconnected (errMsg stays empty) or when the statement throws (errMsg holds the
            // message). Callers test > 0, == 1 or >= 0 depending on whether zero rows counts as
            // success.
            errMsg = "";
            if (!this.m_bConnected)
            {
                return -1;
            }

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                command.CommandText = strCommand;
                for (int i = 0; i < arrValue.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, arrValue[i]);
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return -1;
            }
        }

        private int executeCommand(string strCommand, params object[] arrValue)
        {
            string strErr;
            // Same call with the error text discarded.
            return executeCommand(out strErr, strCommand, arrValue);
        }

        #region 数据组（叠后、叠前、表面属性共用）
        // 组表 strGroupTable+工区ID (id,name)，关系表 strGroupTable+"_relation"+工区ID (data_id,group_id)；默认组是建工区时写入的第一行

        private bool isExistedGroup(string strGroupTable, int nSurveyID, string strGroupName)
        {
            // True when the survey's group table has any row with this name.
            List<gw_group_info> lstGroup = new List<gw_group_info>();
            return getGroupInfo(string.Format("select id,name from {0}{1} where name=@name", strGroupTable, nSurveyID), strGroupName, ref lstGroup);
        }

        private bool addGroup(string strGroupTable, int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            // gw_group_info is a struct, so the out parameter gets ID -1 and the requested name
            // before any work, giving callers a defined value on failure.
            objInfo.m_nGroupID = -1;
            objInfo.m_strGroupName = strGroup;
            if (executeCommand(string.Format("insert into {0}{1} (name) values (@p0)", strGroupTable, nSurveyID), strGroup) != 1)
            {
                return false;
            }

            List<gw_group_info> lstGroup = new List<gw_group_info>();
            // MySQL tracks LAST_INSERT_ID() per connection, so this reads back the row just
            // inserted on m_refConn together with its server-assigned ID.
            if (!getGroupInfo(string.Format("select id,name from {0}{1} where id=LAST_INSERT_ID()", strGroupTable, nSurveyID), null, ref lstGroup))
            {
                return false;
            }
            objInfo = lstGroup[0];
            return true;
        }

        private bool renameGroup(string strGroupTable, int nSurveyID, int nGroupID, string strGroup)
        {
            return executeCommand(string.Format("update {0}{1} set name=@p0 where id={2}", strGroupTable, nSurveyID, nGroupID), strGroup) > 0;
        }

        /// <summary>
        /// clearGroup first confirms the group exists and drops its relation rows. The group row is
        /// deleted only if that succeeded, so an unknown ID returns false without running the
        /// delete.
        /// </summary>
        private bool deleteGroup(string strGroupTable, int nSurveyID, int nGroupID)
        {
            return clearGroup(strGroupTable, nSurveyID, nGroupID)
                && executeCommand(string.Format("delete from {0}{1} where id={2}", strGroupTable, nSurveyID, nGroupID)) > 0;
        }

        private bool clearGroup(string strGroupTable, int nSurveyID, int nGroupID)
        {
            List<gw_group_info> lstGroup = new List<gw_group_info>();
            // The existence check makes an unknown group fail. The relation delete accepts zero
            // rows, so clearing an empty group still returns true.
            return getGroupInfo(string.Format("select id,name from {0}{1} where id={2}", strGroupTable, nSurveyID, nGroupID), null, ref lstGroup)
                && executeCommand(string.Format("delete from {0}_relation{1} where group_id={2}", strGroupTable, nSurveyID, nGroupID)) >= 0;
        }

        private bool addIntoGroup(string strGroupTable, int nSurveyID, int nGroupID, int nDataID)
        {
            // The insert selects the group ID from the group table, so an unknown group inserts
            // nothing and returns false. With insert ignore, a row rejected by a key on the
            // relation table also gives 0 affected rows and false. The data ID is not checked
            // against any data table.
            return executeCommand(string.Format("insert ignore into {0}_relation{1} (data_id,group_id) select {3},id from {0}{1} where id={2}",
                strGroupTable, nSurveyID, nGroupID, nDataID)) > 0;
        }

        /// <summary>
        /// 把数据移出组，nGroupID小于0时移出所有组
        /// </summary>
        private bool removeFromGroup(string strGroupTable, int nSurveyID, int nGroupID, int nDataID)
        {
            if (nGroupID < 0)
            {
                // Removing from all groups accepts zero deleted rows, so data in no group still
                // succeeds. The single-group case below needs an actual link to be deleted.
                return executeCommand(string.Format("delete from {0}_relation{1} where data_id={2}", strGroupTable, nSurveyID, nDataID)) >= 0;
            }
            return executeCommand(string.Format("delete from {0}_relation{1} where group_id={2} and data_id={3}", strGroupTable, nSurveyID, nGroupID, nDataID)) > 0;
        }

        /// <summary>
        /// 读组信息，strCommand 选出 id,name
        /// </summary>
        private bool getGroupInfo(string strCommand, string strName, ref List<gw_group_info> lstGroup)
        {
            // Shared group reader that binds @name on every call. When the list is null or the
            // connection is down, it returns false without clearing the list. Otherwise it clears
            // the list and swallows exceptions, and the result is true only when a row was read.
            if (lstGroup == null || !this.m_bConnected)
            {
                return false;
            }
            lstGroup.Clear();

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                command.CommandText = strCommand;
                command.Parameters.AddWithValue("@name", strName);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Fields are assigned one by one without new, which the compiler allows only
                    // because gw_group_info is a struct; each Add stores a copy.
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
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return lstGroup.Count > 0;
        }

        private bool getGroupInfo(string strGroupTable, int nSurveyID, ref List<gw_group_info> lstGroup)
        {
            // All groups of the survey in ID order.
            return getGroupInfo(string.Format("select id,name from {0}{1} order by id", strGroupTable, nSurveyID), null, ref lstGroup);
        }

        private bool getGroupName(string strGroupTable, int nSurveyID, ref List<string> lstGroup)
        {
            // lstGroup must be non-null, since it is cleared directly. Names come in group ID
            // order, and an empty or failed read gives false.
            List<gw_group_info> lstInfo = new List<gw_group_info>();
            getGroupInfo(strGroupTable, nSurveyID, ref lstInfo);
            lstGroup.Clear();
            lstGroup.AddRange(lstInfo.ConvertAll(x => x.m_strGroupName));
            return lstGroup.Count > 0;
        }

        private bool getDefaultGroupInfo(string strGroupTable, int nSurveyID, ref gw_group_info refDefaultGroupInfo)
        {
            List<gw_group_info> lstGroup = new List<gw_group_info>();
            // The group with the smallest ID is taken. On false the caller's value is left
            // unchanged.
            if (!getGroupInfo(string.Format("select id,name from {0}{1} order by id limit 1", strGroupTable, nSurveyID), null, ref lstGroup))
            {
                return false;
            }
            refDefaultGroupInfo = lstGroup[0];
            return true;
        }
        #endregion

        #region 叠后地震数据组
        /// <summary>
        /// The wrappers below bind the shared group helpers to the seisdata_group base name, so
        /// they act on seisdata_group plus the survey ID and on its relation table.
        /// </summary>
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
            // -1 selects the remove-from-all-groups branch of removeFromGroup.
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
