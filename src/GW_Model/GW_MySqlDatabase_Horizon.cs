/*
 * Stores horizon groups and horizons in per-survey MySQL tables whose names end in the survey ID,
 * such as horizon12. Public reads go through two private readers that take a WHERE condition and
 * fill a list. These readers return false when nothing matches, so the single-item callers can
 * take element 0. Writes go through executeCommand with @p0, @p1 … parameters, and success is
 * judged by the count it returns. A horizon grid is stored as a blob of its raw float bytes in
 * [inline, crossline] memory order: getHorizonBlob packs it, and getHorizonData unpacks it using
 * the grid sizes kept in the row.
 */
using GW_Util;
using MySql.Data.MySqlClient;
using SEHorizonDataManager.Horizon;
using System;
using System.Collections.Generic;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        // 层位组表 seismicintpgroup+工区ID (groupid,groupname,well_data_source)；层位表 horizon+工区ID，网格数据按主测线、联络测线顺序存为 float

        #region 层位组
        /// <summary>
        /// 添加层位组
        /// </summary>
        /// <param name="se_id">三维工区ID</param>
        /// <param name="groupdesc">组名</param>
        /// <param name="ow_source">井数据来源</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>成功,失败</returns>
        public override bool addNewHorizonGroup(string se_id, string groupdesc, string ow_source, out string errMsg)
        {
            // The group ID is not supplied, so it is left to the table; success means exactly one
            // row was inserted.
            return executeCommand(out errMsg, string.Format("insert into seismicintpgroup{0} (groupname,well_data_source) values (@p0,@p1)", se_id), groupdesc, ow_source) == 1;
        }

        public override bool getHorizonGroupInfo(int nSurveyID, ref List<gw_pickset_group_info> lstGroupInfo)
        {
            // 1=1 matches every row, giving all groups ordered by ID.
            return getHorizonGroupInfo(nSurveyID, "1=1", ref lstGroupInfo);
        }

        public override bool getHorizonGroupInfo(int nSurveyID, int nGroupID, ref gw_pickset_group_info refGroupInfo)
        {
            List<gw_pickset_group_info> lstGroupInfo = new List<gw_pickset_group_info>();
            if (!getHorizonGroupInfo(nSurveyID, "groupid=" + nGroupID, ref lstGroupInfo))
            {
                return false;
            }
            // Element 0 exists here because the private reader returns false on an empty result.
            refGroupInfo = lstGroupInfo[0];
            return true;
        }

        /// <summary>
        /// 删除层位组及其中的层位
        /// </summary>
        public override bool deleteHorizonGroup(string se_id, int groupID, out string errMsg)
        {
            // The group's horizons are deleted first, and >= 0 lets a group with no horizons pass;
            // the group row itself must then really be deleted. If the first call fails, the group
            // stays in place. errMsg holds the message of the last call made.
            return executeCommand(out errMsg, string.Format("delete from horizon{0} where groupid={1}", se_id, groupID)) >= 0
                && executeCommand(out errMsg, string.Format("delete from seismicintpgroup{0} where groupid={1}", se_id, groupID)) > 0;
        }

        /// <summary>
        /// 读层位组信息，strWhere 为条件
        /// </summary>
        private bool getHorizonGroupInfo(int nSurveyID, string strWhere, ref List<gw_pickset_group_info> lstGroupInfo)
        {
            if (lstGroupInfo == null || !this.m_bConnected)
            {
                return false;
            }
            lstGroupInfo.Clear();

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                // strWhere is inserted as SQL text, so callers pass complete conditions such as
                // groupid=3.
                command.CommandText = string.Format("select groupid,groupname,well_data_source from seismicintpgroup{0} where {1} order by groupid", nSurveyID, strWhere);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    gw_pickset_group_info objInfo = new gw_pickset_group_info();
                    objInfo.m_nGroupID = reader.GetInt32("groupid");
                    objInfo.m_strGroupName = reader.GetString("groupname");
                    // A NULL well data source becomes an empty string.
                    objInfo.m_strWellDataSource = reader.IsDBNull(reader.GetOrdinal("well_data_source")) ? "" : reader.GetString("well_data_source");
                    lstGroupInfo.Add(objInfo);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                // On any exception the message is kept in m_strError, and the list may already be
                // partly filled.
                m_strError = ex.Message;
                return false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            // No rows also counts as failure.
            return lstGroupInfo.Count > 0;
        }
        #endregion

        #region 层位数据
        /// <summary>
        /// 建层位并写入网格数据，新层位ID填入 objInfo
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="objInfo">层位信息</param>
        /// <param name="refAttrData">层位网格[主测线,联络测线]</param>
        /// <returns>成功,失败</returns>
        public override bool createHorizon(int nSurveyID, ref gw_horizon_info objInfo, ref float[,] refAttrData)
        {
            string strErr;
            // Same as the private overload, but the error text is dropped.
            return createHorizon(nSurveyID, ref objInfo, ref refAttrData, out strErr);
        }

        /// <summary>
        /// 添加层位数据（层位信息与网格）
        /// </summary>
        public override bool addHorizonBlob(string se_id, GSHorizonDataBlob GSHorizonDataBlobObj, out string errMsg)
        {
            // se_id must parse as an integer, since Convert.ToInt32 throws otherwise.
            return createHorizon(Convert.ToInt32(se_id), ref GSHorizonDataBlobObj.m_refHorizonInfo, ref GSHorizonDataBlobObj.m_refHorizonData, out errMsg);
        }

        private bool createHorizon(int nSurveyID, ref gw_horizon_info objInfo, ref float[,] refAttrData, out string errMsg)
        {
            // The grid size is taken from the array and written back into objInfo, overriding what
            // the caller set.
            objInfo.m_nGridInLineNum = refAttrData.GetLength(0);
            objInfo.m_nGridXLineNum = refAttrData.GetLength(1);
            string strCommand = string.Format("insert into horizon{0} (groupid,name,color,min_inline,max_inline,min_crossline,max_crossline,inline_step,crossline_step," +
                "inline_num,crossline_num,min_value,max_value,invalid_value,datablob) values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14)", nSurveyID);

            List<gw_horizon_info> lstHorizonInfo = new List<gw_horizon_info>();
            // Steps use integer division: inlines 100 to 300 over 101 rows give step 2, and a
            // single row divides by 1, giving the whole span. Colour is stored as its ARGB
            // integer.
            if (executeCommand(out errMsg, strCommand, objInfo.m_nGroupID, objInfo.m_strName, objInfo.m_refColor.ToArgb(),
                    objInfo.m_nMinInLine, objInfo.m_nMaxInLine, objInfo.m_nMinXLine, objInfo.m_nMaxXLine,
                    (objInfo.m_nMaxInLine - objInfo.m_nMinInLine) / Math.Max(objInfo.m_nGridInLineNum - 1, 1),
                    (objInfo.m_nMaxXLine - objInfo.m_nMinXLine) / Math.Max(objInfo.m_nGridXLineNum - 1, 1),
                    objInfo.m_nGridInLineNum, objInfo.m_nGridXLineNum, objInfo.m_fMinValue, objInfo.m_fMaxValue, objInfo.m_fInvalidValue, getHorizonBlob(refAttrData)) != 1
                || !getHorizonInfo(nSurveyID, "id=LAST_INSERT_ID()", null, ref lstHorizonInfo))
            {
                return false;
            }
            // The new ID is read back with LAST_INSERT_ID(), which MySQL keeps per connection, so
            // the insert and this query must share m_refConn.
            objInfo.m_nHrzID = lstHorizonInfo[0].m_nHrzID;
            return true;
        }

        public override bool getHorizonIdByName(int nSurveyID, string strName, out int nHorizonID)
        {
            nHorizonID = -1;
            List<gw_horizon_info> lstHorizonInfo = new List<gw_horizon_info>();
            // The name is bound as @name. If several horizons share it, the lowest ID is returned,
            // because the reader orders by id. nHorizonID stays -1 on failure.
            if (!getHorizonInfo(nSurveyID, "name=@name", strName, ref lstHorizonInfo))
            {
                return false;
            }
            nHorizonID = lstHorizonInfo[0].m_nHrzID;
            return true;
        }

        public override bool getHorizonInfo(int nSurveyID, ref List<gw_horizon_info> lstHorizonInfo)
        {
            return getHorizonInfo(nSurveyID, "1=1", null, ref lstHorizonInfo);
        }

        public override bool getHorizonInfo(int nSurveyID, int nGroupID, ref List<gw_horizon_info> lstHorizonInfo)
        {
            return getHorizonInfo(nSurveyID, "groupid=" + nGroupID, null, ref lstHorizonInfo);
        }

        public override bool getHorizonInfo(int nSurveyID, int nHorizonID, ref gw_horizon_info objInfo)
        {
            List<gw_horizon_info> lstHorizonInfo = new List<gw_horizon_info>();
            if (!getHorizonInfo(nSurveyID, "id=" + nHorizonID, null, ref lstHorizonInfo))
            {
                return false;
            }
            // objInfo is replaced by the stored record, not merged with it.
            objInfo = lstHorizonInfo[0];
            return true;
        }

        /// <summary>
        /// 取层位网格，refHorizonData 为空或大小不同时按存储的网格大小重新分配
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="nHorizonID">层位ID</param>
        /// <param name="refHorizonData">层位网格[主测线,联络测线]</param>
        /// <returns>成功,失败</returns>
        public override bool getHorizonData(int nSurveyID, int nHorizonID, ref float[,] refHorizonData)
        {
            gw_horizon_info objInfo = new gw_horizon_info();
            // The row's inline and crossline counts are read first so the array can be sized.
            if (!getHorizonInfo(nSurveyID, nHorizonID, ref objInfo))
            {
                return false;
            }

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                command.CommandText = string.Format("select datablob from horizon{0} where id={1}", nSurveyID, nHorizonID);
                // A missing or NULL blob ends in the catch and returns false. So does a blob
                // larger than the array, because BlockCopy then throws.
                byte[] refBytes = (byte[])command.ExecuteScalar();
                if (refHorizonData == null || refHorizonData.GetLength(0) != objInfo.m_nGridInLineNum || refHorizonData.GetLength(1) != objInfo.m_nGridXLineNum)
                {
                    // An array of the right shape is reused, so with a shorter blob its trailing
                    // cells keep their earlier values.
                    refHorizonData = new float[objInfo.m_nGridInLineNum, objInfo.m_nGridXLineNum];
                }
                // Bytes are copied in memory order, so cell [i, j] comes from byte offset (i *
                // crosslineNum + j) * 4.
                Buffer.BlockCopy(refBytes, 0, refHorizonData, 0, refBytes.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 更新层位网格数据
        /// </summary>
        public override bool updateHorizonData(int nSurveyID, int nHorizonID, ref float[,] refHorizonData)
        {
            // Only the blob changes; the stored inline and crossline counts are not updated. The
            // array should keep the stored shape for getHorizonData to read it back.
            return executeCommand(string.Format("update horizon{0} set datablob=@p0 where id={1}", nSurveyID, nHorizonID), getHorizonBlob(refHorizonData)) > 0;
        }

        public override bool deleteHorizon(string se_id, int hrz_id, out string errMsg)
        {
            // Success requires a row to be deleted, so an unknown ID returns false.
            return executeCommand(out errMsg, string.Format("delete from horizon{0} where id={1}", se_id, hrz_id)) > 0;
        }

        public override bool isExistedHorizon(int nSurveyID, int nGroupID, string strName)
        {
            List<gw_horizon_info> lstHorizonInfo = new List<gw_horizon_info>();
            // The horizon exists when the reader finds at least one row with that name in the
            // group.
            return getHorizonInfo(nSurveyID, "groupid=" + nGroupID + " and name=@name", strName, ref lstHorizonInfo);
        }

        public override bool isExistedHorizon(int nSurveyID, string strName)
        {
            int nHorizonID;
            return getHorizonIdByName(nSurveyID, strName, out nHorizonID);
        }

        public override bool resetHorizonColor(int nSurveyID, int nID, System.Drawing.Color objNewColor)
        {
            return executeCommand(string.Format("update horizon{0} set color=@p0 where id={1}", nSurveyID, nID), objNewColor.ToArgb()) > 0;
        }

        public override bool renameHorizon(int nSurveyID, int nID, string strNewName)
        {
            return executeCommand(string.Format("update horizon{0} set name=@p0 where id={1}", nSurveyID, nID), strNewName) > 0;
        }

        /// <summary>
        /// 读层位信息，strWhere 为条件，可用 @name
        /// </summary>
        private bool getHorizonInfo(int nSurveyID, string strWhere, string strName, ref List<gw_horizon_info> lstHorizonInfo)
        {
            if (lstHorizonInfo == null || !this.m_bConnected)
            {
                return false;
            }
            lstHorizonInfo.Clear();

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                command.CommandText = string.Format("select id,groupid,name,color,min_inline,max_inline,min_crossline,max_crossline,inline_num,crossline_num,min_value,max_value,invalid_value " +
                    "from horizon{0} where {1} order by id", nSurveyID, strWhere);
                // @name is always bound, even when the condition does not use it.
                command.Parameters.AddWithValue("@name", strName);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    gw_horizon_info objInfo = new gw_horizon_info();
                    objInfo.m_nHrzID = reader.GetInt32("id");
                    objInfo.m_nGroupID = reader.GetInt32("groupid");
                    objInfo.m_strName = reader.GetString("name");
                    // Colour is rebuilt from the ARGB integer written by createHorizon or
                    // resetHorizonColor.
                    objInfo.m_refColor = System.Drawing.Color.FromArgb(reader.GetInt32("color"));
                    objInfo.m_nMinInLine = reader.GetInt32("min_inline");
                    objInfo.m_nMaxInLine = reader.GetInt32("max_inline");
                    objInfo.m_nMinXLine = reader.GetInt32("min_crossline");
                    objInfo.m_nMaxXLine = reader.GetInt32("max_crossline");
                    objInfo.m_nGridInLineNum = reader.GetInt32("inline_num");
                    objInfo.m_nGridXLineNum = reader.GetInt32("crossline_num");
                    objInfo.m_fMinValue = reader.GetFloat("min_value");
                    objInfo.m_fMaxValue = reader.GetFloat("max_value");
                    objInfo.m_fInvalidValue = reader.GetFloat("invalid_value");
                    lstHorizonInfo.Add(objInfo);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                return false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return lstHorizonInfo.Count > 0;
        }

        private static byte[] getHorizonBlob(float[,] refHorizonData)
        {
            // Four bytes per float: a 2x3 grid gives 24 bytes, with cell [1,0] at offset 12.
            byte[] bytes = new byte[refHorizonData.Length * 4];
            Buffer.BlockCopy(refHorizonData, 0, bytes, 0, bytes.Length);
            return bytes;
        }

        #endregion
    }
}
