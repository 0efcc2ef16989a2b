/*
 * Stores surface attributes for a survey in MySQL. Each has a header row in surfaceattri plus the
 * survey ID, holding grid extents and value range, and a datablob holding the grid itself. The
 * blob is four row-major layers over inline × crossline nodes: X, Y and Z as doubles, then the
 * attribute as floats, 28 bytes per node. createSurface inserts the header, writes the blob
 * through updateSurfaceData and links the new ID into groups. The getSurfaceData overloads size
 * arrays from the header extents and read the layers back in the same order.
 */
using GW_Util;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// 取表面属性数据
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="nSurfaceID">表面属性ID</param>
        /// <param name="refAttrData">属性数据</param>
        /// <returns>成功,失败</returns>
        public override bool getSurfaceData(int nSurveyID, int nSurfaceID, ref float[,] refAttrData)
        {
            // Reads only the attribute layer of one surface. Every grid field must be non-null and
            // both steps positive, or the method returns false. The grid size comes from the
            // extents: inlines 100 to 200 step 2 give 51, and crosslines 10 to 40 step 5 give 7.
            // Any exception, including one from a blob too short for the grid, also gives false.
            if (!this.m_bConnected)
            {
                return false;
            }

            bool bResult = false;

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                string strCommand = string.Format("select * from surfaceattri{0} where id={1}", nSurveyID, nSurfaceID);
                command.CommandText = strCommand;

                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    //读结果

                    if (reader.IsDBNull(reader.GetOrdinal("min_inline")))
                    {
                        bResult = false;
                        break;
                    }
                    int nMinIL = reader.GetInt32("min_inline");

                    if (reader.IsDBNull(reader.GetOrdinal("max_inline")))
                    {
                        bResult = false;
                        break;
                    }
                    int nMaxIL = reader.GetInt32("max_inline");

                    if (reader.IsDBNull(reader.GetOrdinal("min_crossline")))
                    {
                        bResult = false;
                        break;
                    }
                    int nMinXL = reader.GetInt32("min_crossline");

                    if (reader.IsDBNull(reader.GetOrdinal("max_crossline")))
                    {
                        bResult = false;
                        break;
                    }
                    int nMaxXL = reader.GetInt32("max_crossline");

                    if (reader.IsDBNull(reader.GetOrdinal("inline_step")))
                    {
                        bResult = false;
                        break;
                    }
                    int nInLineStep = reader.GetInt32("inline_step");

                    if (nInLineStep <= 0)
                    {
                        bResult = false;
                        break;
                    }

                    if (reader.IsDBNull(reader.GetOrdinal("crossline_step")))
                    {
                        bResult = false;
                        break;
                    }
                    int nXLineStep = reader.GetInt32("crossline_step");

                    if (nXLineStep <= 0)
                    {
                        bResult = false;
                        break;
                    }

                    if (reader.IsDBNull(reader.GetOrdinal("samplenum")))
                    {
                        bResult = false;
                        break;
                    }
                    int nSegNum = reader.GetInt32("samplenum");

                    // Extents that are not a whole number of steps apart truncate: 100 to 201 step
                    // 2 still gives 51 inlines.
                    int nInLineNum = (nMaxIL - nMinIL) / nInLineStep + 1;
                    int nXLineNum = (nMaxXL - nMinXL) / nXLineStep + 1;
                    // refAttrData is replaced before the blob is read, so a failure after this
                    // point leaves the caller holding a new zero-filled array.
                    refAttrData = new float[nInLineNum, nXLineNum];

                    byte[] refBytes = (byte[])reader["datablob"];

                    //坐标使用的是Double类型
                    int nStartByteIdx = 0;

                    // Each node takes 8 + 8 + 8 + 4 = 28 bytes. The node count is therefore the
                    // blob length over 28, and the attribute layer starts after three double
                    // layers: 357 nodes give a 9996-byte blob with floats from byte 8568.
                    int nDataNum = refBytes.Length / 28;
                    nStartByteIdx = nDataNum * 8 * 3;
                    //属性数据使用的是Float类型
                    System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();

                    float[,] refTempData = new float[nInLineNum, nXLineNum];
                    // Inline ranges are handled in parallel, and each worker writes only its own
                    // rows of refTempData, so no locking is needed. Node (i, j) sits at the
                    // attribute start plus (i * nXLineNum + j) * 4; in a 7-wide grid, (2, 3) is 17
                    // floats in. An out-of-range read surfaces as an exception that the catch
                    // below absorbs.
                    Parallel.ForEach(System.Collections.Concurrent.Partitioner.Create(0, nInLineNum), InLineRange =>
                    {
                        for (int i = InLineRange.Item1; i < InLineRange.Item2; i++)
                        {
                            for (int j = 0; j < nXLineNum; j++)
                            {
                                int nStepByte = nStartByteIdx + (i * nXLineNum + j) * 4;
                                float fValue = BitConverter.ToSingle(refBytes, nStepByte);
                                refTempData[i, j] = fValue;
                            }
                        }
                    });
                    // Both arrays have the same shape, so Array.Copy moves all elements in
                    // row-major order into the caller's array.
                    Array.Copy(refTempData, refAttrData, refTempData.Length);
                    stopwatch.Stop();
                    Console.WriteLine("copy surface data, time:{0}", stopwatch.Elapsed.TotalMilliseconds);
                    bResult = true;
                    // Only the first row is used.
                    break;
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

            return bResult;
        }

        /// <summary>
        /// 确定表面属性组是否存在
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="strGroupName">组名</param>
        /// <returns>存在，不存在</returns>
        public override bool isExistedSurfaceGroup(int nSurveyID, string strGroupName)
        {
            // Counts groups with this name in surfattribdata_group plus the survey ID. The count
            // is read as text and converted, and a disconnected database or any exception gives
            // false.
            if (!this.m_bConnected)
            {
                return false;
            }

            bool bResult = false;
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                string strCommand = string.Format("select count(*) as RecNum from surfattribdata_group{0} where name=@name", nSurveyID);
                command.CommandText = strCommand;
                command.Parameters.AddWithValue("@name", strGroupName);

                MySqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    //读结果

                    int nRecNum = Convert.ToInt32(reader.GetString("RecNum"));

                    bResult = (nRecNum > 0);
                }
                reader.Close();
            }
            catch (Exception)
            {
            }

            return bResult;
        }

        /// <summary>
        /// 确定表面属性是否存在
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="strName">名称</param>
        /// <returns>存在,不存在</returns>
        public override bool isExistedSurface(int nSurveyID, string strName)
        {
            // Counts surfaces with this name whose surveyid column equals the survey ID also used
            // in the table name. The result is true when the count is above zero.
            if (!this.m_bConnected)
            {
                return false;
            }

            bool bResult = false;
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                string strCommand = string.Format("select count(*) as RecNum from surfaceattri{0} where surveyid = {1} and NAME=@name", nSurveyID, nSurveyID);
                command.CommandText = strCommand;
                command.Parameters.AddWithValue("@name", strName);

                MySqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    //读结果

                    int nRecNum = Convert.ToInt32(reader.GetString("RecNum"));

                    bResult = (nRecNum > 0);
                }
                reader.Close();
            }
            catch (Exception)
            {
            }

            return bResult;
        }

        /// <summary>
        /// 删除表面属性
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="nID">表面属性ID</param>
        /// <returns>成功,失败</returns>
        public override bool deleteSurface(int nSurveyID, int nID)
        {
            // Deletes the header row, then unlinks the ID from every group. The result is true
            // whenever the delete runs, even if no row matched, and the result of the group
            // cleanup is not checked. Only an exception or a disconnected database gives false.
            if (!this.m_bConnected)
            {
                return false;
            }

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                string strCommand = string.Format("delete from surfaceattri{0} where SURVEYID={1} and ID={2}", nSurveyID, nSurveyID, nID);
                command.CommandText = strCommand;

                command.ExecuteNonQuery();
                removeSurfaceFromAllGroup(nSurveyID, nID);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 表面属性改名字
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="nID">表面属性ID</param>
        /// <param name="strNewName">新名字</param>
        /// <returns>成功,失败</returns>
        public override bool renameSurface(int nSurveyID, int nID, string strNewName)
        {
            // Binds the new name as @name and returns true whenever the update runs, whether or
            // not a row matched. The exception text is kept locally and not passed back, and no
            // connection check is made first.
            try
            {
                string strSQL = string.Format("update surfaceattri{0} set NAME=@name where SURVEYID={1} and ID={2}", nSurveyID, nSurveyID, nID);
                MySqlCommand cmd = new MySqlCommand(strSQL, this.m_refConn);
                cmd.Parameters.AddWithValue("@name", strNewName);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 更新表面属性
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="nSurfaceID">表面属性ID</param>
        /// <param name="refXData">X坐标</param>
        /// <param name="refYData">Y坐标</param>
        /// <param name="refZData">Z坐标</param>
        /// <param name="refAttrData">属性数据</param>
        /// <returns>成功,失败</returns>
        public override bool updateSurfaceData(int nSurveyID, int nSurfaceID, ref double[,] refXData, ref double[,] refYData, ref double[,] refZData, ref float[,] refAttrData)
        {
            // Packs the four grids into one blob, laid out the way getSurfaceData reads it, and
            // overwrites datablob and modifytime of the row with this ID. The buffer is sized from
            // refAttrData alone at 28 bytes per node, e.g. 51 × 7 nodes need 9996 bytes, so X, Y
            // and Z must have the same shape. The ref arrays are only read.
            if (!this.m_bConnected)
            {
                return false;
            }

            #region 准备数据
            int nDataNum = refAttrData.GetLength(0) * refAttrData.GetLength(1);

            //计算放置数据的大小
            int nByteCount = 8 * nDataNum
                           + 8 * nDataNum
                           + 8 * nDataNum
                           + 4 * nDataNum;

            Byte[] bytes = new byte[nByteCount];

            int nIndex = 0;

            //设置X坐标
            for (int x = 0; x < refXData.GetLength(0); x++)
            {
                for (int y = 0; y < refXData.GetLength(1); y++)
                {
                    // BitConverter writes in the machine's byte order, matching BitConverter and
                    // Buffer.BlockCopy on the read side.
                    Byte[] tmpBytes = BitConverter.GetBytes(refXData[x, y]);
                    for (int k = 0; k < tmpBytes.Length; k++)
                    {
                        bytes[nIndex] = tmpBytes[k];
                        nIndex++;
                    }
                }
            }

            //设置Y坐标
            for (int x = 0; x < refYData.GetLength(0); x++)
            {
                for (int y = 0; y < refYData.GetLength(1); y++)
                {
                    Byte[] tmpBytes = BitConverter.GetBytes(refYData[x, y]);
                    for (int k = 0; k < tmpBytes.Length; k++)
                    {
                        bytes[nIndex] = tmpBytes[k];
                        nIndex++;
                    }
                }
            }

            //设置Z坐标
            for (int x = 0; x < refZData.GetLength(0); x++)
            {
                for (int y = 0; y < refZData.GetLength(1); y++)
                {
                    Byte[] tmpBytes = BitConverter.GetBytes(refZData[x, y]);
                    for (int k = 0; k < tmpBytes.Length; k++)
                    {
                        bytes[nIndex] = tmpBytes[k];
                        nIndex++;
                    }
                }
            }

            //设置属性
            for (int x = 0; x < refAttrData.GetLength(0); x++)
            {
                for (int y = 0; y < refAttrData.GetLength(1); y++)
                {
                    Byte[] tmpBytes = BitConverter.GetBytes(refAttrData[x, y]);
                    for (int k = 0; k < tmpBytes.Length; k++)
                    {
                        bytes[nIndex] = tmpBytes[k];
                        nIndex++;
                    }
                }
            }
            #endregion

            //表面数据 更新数据库中的记录
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                // Returns true whenever the update runs, even if no row has this ID. modifytime
                // takes the local clock.
                string strCommand = "update surfaceattri" + nSurveyID.ToString() + " set datablob=@datablob,modifytime=@modifytime where id = @id";

                command.CommandText = strCommand;

                command.Parameters.Add(new MySqlParameter("@datablob", bytes));
                command.Parameters.Add(new MySqlParameter("@modifytime", DateTime.Now));
                command.Parameters.Add(new MySqlParameter("@id", nSurfaceID));

                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 更新表面属性数据类型
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="nID">表面属性</param>
        /// <param name="enumType">数据类型</param>
        /// <returns>成功,失败</returns>
        public override bool updateSurfaceDataType(int nSurveyID, int nID, gw_surface_datatype enumType)
        {
            try
            {
                // The enum is stored as its integer value in DATATYPE. The result is true whenever
                // the update runs.
                string strSQL = string.Format("update surfaceattri{0} set DATATYPE={1} where ID={2}", nSurveyID, (int)enumType, nID);
                MySqlCommand cmd = new MySqlCommand(strSQL, this.m_refConn);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 更新表面属性数据描述信息
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="nID">表面属性ID</param>
        /// <param name="strDescInfo">新描述消息</param>
        /// <returns>成功,失败</returns>
        public override bool updateSurfaceDescInfo(int nSurveyID, int nID, string strDescInfo)
        {
            try
            {
                // The description is bound as @descinfo, and the success rule is the same as in
                // updateSurfaceDataType.
                string strSQL = string.Format("update surfaceattri{0} set DESCINFO=@descinfo where ID={1}", nSurveyID, nID);
                MySqlCommand cmd = new MySqlCommand(strSQL, this.m_refConn);
                cmd.Parameters.AddWithValue("@descinfo", strDescInfo);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 创建表面属性（网格写入数据块，并放入给定的组）
        /// </summary>
        /// <param name="objInfo">表面属性信息（工区、名称、网格、值域），成功后填入新ID</param>
        /// <param name="lstGroupID">组ID</param>
        /// <param name="refXData">X坐标</param>
        /// <param name="refYData">Y坐标</param>
        /// <param name="refZData">Z坐标</param>
        /// <param name="refAttrData">属性数据</param>
        /// <returns>成功,失败</returns>
        public override bool createSurface(ref gw_surface_info objInfo, ref List<int> lstGroupID,
                    ref double[,] refXData, ref double[,] refYData, ref double[,] refZData, ref float[,] refAttrData)
        {
            // Creates a surface in three steps: insert the header, write the blob, then add it to
            // each group. objInfo.m_nID is set before the blob is written, so after a later
            // failure the caller still has the ID of the header row left behind. Group adds run in
            // list order and stop at the first failure, leaving later groups unlinked. An empty
            // group list adds nothing and counts as success.
            if (!this.m_bConnected)
            {
                return false;
            }

            int nSurveyID = objInfo.m_nSurveyID;
            int nSurfaceID;
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                // samplenum receives the total node count refAttrData.Length, e.g. 357 for a 51 ×
                // 7 grid, and surveyid repeats the table's survey ID. The integer fields are
                // formatted into the SQL, while the name and values are bound.
                command.CommandText = string.Format("insert into surfaceattri{0} (surveyid,name,min_inline,max_inline,min_crossline,max_crossline,inline_step,crossline_step,"
                    + "samplenum,min_value,max_value,invalid_value) values ({0},@name,{1},{2},{3},{4},{5},{6},{7},@min_value,@max_value,@invalid_value)",
                    nSurveyID, objInfo.m_nMinInLine, objInfo.m_nMaxInLine, objInfo.m_nMinXLine, objInfo.m_nMaxXLine, objInfo.m_nInLineInc, objInfo.m_nXLineInc, refAttrData.Length);
                command.Parameters.AddWithValue("@name", objInfo.m_strName);
                command.Parameters.AddWithValue("@min_value", objInfo.m_fMinValue);
                command.Parameters.AddWithValue("@max_value", objInfo.m_fMaxValue);
                command.Parameters.AddWithValue("@invalid_value", objInfo.m_fInvalidValue);
                command.ExecuteNonQuery();
                // LastInsertedId is the auto-increment ID generated by this insert, narrowed to
                // int.
                nSurfaceID = (int)command.LastInsertedId;
            }
            catch (Exception)
            {
                return false;
            }

            objInfo.m_nID = nSurfaceID;
            return updateSurfaceData(nSurveyID, nSurfaceID, ref refXData, ref refYData, ref refZData, ref refAttrData)
                && lstGroupID.TrueForAll(x => addSurfaceIntoGroup(nSurveyID, x, nSurfaceID));
        }

        /// <summary>
        /// 取表面属性的坐标和属性数据（数组为空或大小不符时按网格重新分配）
        /// </summary>
        /// <param name="nSurveyID">三维工区ID</param>
        /// <param name="nSurfaceID">表面属性ID</param>
        /// <param name="refXData">X坐标</param>
        /// <param name="refYData">Y坐标</param>
        /// <param name="refZData">Z坐标</param>
        /// <param name="refAttrData">属性数据</param>
        /// <returns>成功,失败</returns>
        public override bool getSurfaceData(int nSurveyID, int nSurfaceID,
                    ref double[,] refXData, ref double[,] refYData, ref double[,] refZData, ref float[,] refAttrData)
        {
            // Reads all four layers, taking the grid shape from the header. The blob must hold
            // exactly 28 bytes per node, so a blob written for a different grid is rejected. A
            // zero step, a missing or null blob, or any other exception also gives false.
            gw_surface_info objInfo = new gw_surface_info();
            if (!getSurfaceInfo(nSurveyID, nSurfaceID, ref objInfo))
            {
                return false;
            }

            try
            {
                int nInLineNum = (objInfo.m_nMaxInLine - objInfo.m_nMinInLine) / objInfo.m_nInLineInc + 1;
                int nXLineNum = (objInfo.m_nMaxXLine - objInfo.m_nMinXLine) / objInfo.m_nXLineInc + 1;

                MySqlCommand command = this.m_refConn.CreateCommand();
                command.CommandText = string.Format("select datablob from surfaceattri{0} where id={1}", nSurveyID, nSurfaceID);
                byte[] refBytes = (byte[])command.ExecuteScalar();
                // Example: 51 × 7 nodes require exactly 9996 bytes.
                if (refBytes.Length != nInLineNum * nXLineNum * 28)
                {
                    return false;
                }

                //X、Y、Z坐标为Double类型，属性为Float类型，逐层按行存放
                int nStartByteIdx = 0;
                // The layers are copied in the order updateSurfaceData wrote them, and each call
                // advances the shared offset past the layer it read.
                copySurfaceGrid(refBytes, ref nStartByteIdx, ref refXData, nInLineNum, nXLineNum);
                copySurfaceGrid(refBytes, ref nStartByteIdx, ref refYData, nInLineNum, nXLineNum);
                copySurfaceGrid(refBytes, ref nStartByteIdx, ref refZData, nInLineNum, nXLineNum);
                copySurfaceGrid(refBytes, ref nStartByteIdx, ref refAttrData, nInLineNum, nXLineNum);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 从数据块复制一层网格，数组为空或大小不符时重新分配
        /// </summary>
        private static void copySurfaceGrid<T>(byte[] refBytes, ref int nStartByteIdx, ref T[,] refData, int nInLineNum, int nXLineNum) where T : struct
        {
            // Buffer.BlockCopy and Buffer.ByteLength work on arrays of primitive elements, so T is
            // double or float here. The offset advances by the layer's byte size: 357 doubles move
            // it 2856 bytes and 357 floats 1428.
            if (refData == null || refData.GetLength(0) != nInLineNum || refData.GetLength(1) != nXLineNum)
            {
                refData = new T[nInLineNum, nXLineNum];
            }
            int nByteCount = Buffer.ByteLength(refData);
            Buffer.BlockCopy(refBytes, nStartByteIdx, refData, 0, nByteCount);
            nStartByteIdx += nByteCount;
        }

        /// <summary>
        /// 读表面属性信息，strCondition 为接在 surfaceattri 表（别名s）后的连接和条件，可用 @name
        /// </summary>
        private bool getSurfaceInfo(int nSurveyID, string strCondition, string strName, ref List<gw_surface_info> lstSurfaceInfo)
        {
            // When the list is null or the connection is down, this returns false without clearing
            // the list. Otherwise it clears the list, orders rows by ID and binds @name on every
            // call. Exceptions are swallowed, and the result is true only if a row was read.
            if (lstSurfaceInfo == null || !this.m_bConnected)
            {
                return false;
            }
            lstSurfaceInfo.Clear();

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();
                command.CommandText = string.Format("select s.id,s.surveyid,s.name,s.min_inline,s.max_inline,s.min_crossline,s.max_crossline,s.inline_step,s.crossline_step,"
                    + "s.min_value,s.max_value,s.invalid_value from surfaceattri{0} s {1} order by s.id", nSurveyID, strCondition);
                command.Parameters.AddWithValue("@name", strName);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    gw_surface_info objInfo = new gw_surface_info();
                    objInfo.m_nID = reader.GetInt32("id");
                    objInfo.m_nSurveyID = reader.GetInt32("surveyid");
                    objInfo.m_strName = reader.GetString("name");
                    objInfo.m_nMinInLine = reader.GetInt32("min_inline");
                    objInfo.m_nMaxInLine = reader.GetInt32("max_inline");
                    objInfo.m_nMinXLine = reader.GetInt32("min_crossline");
                    objInfo.m_nMaxXLine = reader.GetInt32("max_crossline");
                    objInfo.m_nInLineInc = reader.GetInt32("inline_step");
                    objInfo.m_nXLineInc = reader.GetInt32("crossline_step");
                    objInfo.m_fMinValue = reader.GetFloat("min_value");
                    objInfo.m_fMaxValue = reader.GetFloat("max_value");
                    objInfo.m_fInvalidValue = reader.GetFloat("invalid_value");
                    lstSurfaceInfo.Add(objInfo);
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
            return lstSurfaceInfo.Count > 0;
        }

        /// <summary>
        /// 取工区的全部表面属性信息
        /// </summary>
        public override bool getSurfaceInfo(int nSurveyID, ref List<gw_surface_info> lstSurfaceInfo)
        {
            // An empty condition selects every surface of the survey.
            return getSurfaceInfo(nSurveyID, "", null, ref lstSurfaceInfo);
        }

        /// <summary>
        /// 取组（按组名）中的表面属性信息
        /// </summary>
        public override bool getSurfaceInfo(int nSurveyID, string strGroup, ref List<gw_surface_info> lstSurfaceInfo)
        {
            // Joins through the relation and group tables and matches the group name. A surface
            // linked to several groups with that name appears once for each.
            return getSurfaceInfo(nSurveyID, string.Format("join surfattribdata_group_relation{0} r on r.data_id=s.id join surfattribdata_group{0} g on g.id=r.group_id where g.name=@name",
                nSurveyID), strGroup, ref lstSurfaceInfo);
        }

        /// <summary>
        /// 取组（按组ID）中的表面属性信息
        /// </summary>
        public override bool getSurfaceInfo(int nSurveyID, int nGroupID, ref List<gw_surface_info> lstSurfaceInfo)
        {
            // Filters on the relation table alone, without joining the group row itself.
            return getSurfaceInfo(nSurveyID, string.Format("join surfattribdata_group_relation{0} r on r.data_id=s.id where r.group_id={1}", nSurveyID, nGroupID),
                null, ref lstSurfaceInfo);
        }

        /// <summary>
        /// 取一个表面属性的信息
        /// </summary>
        public override bool getSurfaceInfo(int nSurveyID, int nSurfaceID, ref gw_surface_info objInfo)
        {
            List<gw_surface_info> lstSurfaceInfo = new List<gw_surface_info>();
            // The ID goes into the where clause as text. objInfo is assigned only when the row
            // exists.
            if (!getSurfaceInfo(nSurveyID, "where s.id=" + nSurfaceID, null, ref lstSurfaceInfo))
            {
                return false;
            }
            objInfo = lstSurfaceInfo[0];
            return true;
        }

        /// <summary>
        /// 按名称取表面属性ID
        /// </summary>
        public override bool getSurfaceIdByName(int nSurveyID, string strName, out int nSurfaceID)
        {
            List<gw_surface_info> lstSurfaceInfo = new List<gw_surface_info>();
            // Rows come in ID order, so when names repeat the lowest ID wins. A miss returns false
            // with ID -1.
            bool bResult = getSurfaceInfo(nSurveyID, "where s.name=@name", strName, ref lstSurfaceInfo);
            nSurfaceID = bResult ? lstSurfaceInfo[0].m_nID : -1;
            return bResult;
        }

        #region 表面属性组
        /// <summary>
        /// These wrappers bind the shared group helpers to the survey's surfattribdata_group
        /// tables.
        /// </summary>
        public override bool addSurfaceGroup(int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            return addGroup("surfattribdata_group", nSurveyID, strGroup, out objInfo);
        }

        public override bool renameSurfaceGroup(int nSurveyID, int nGroupID, string strGroup)
        {
            return renameGroup("surfattribdata_group", nSurveyID, nGroupID, strGroup);
        }

        public override bool deleteSurfaceGroup(int nSurveyID, int nGroupID)
        {
            return deleteGroup("surfattribdata_group", nSurveyID, nGroupID);
        }

        public override bool clearSurfaceOfGroup(int nSurveyID, int nGroupID)
        {
            return clearGroup("surfattribdata_group", nSurveyID, nGroupID);
        }

        public override bool addSurfaceIntoGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            return addIntoGroup("surfattribdata_group", nSurveyID, nGroupID, nDataID);
        }

        public override bool removeSurfaceFromGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            return removeFromGroup("surfattribdata_group", nSurveyID, nGroupID, nDataID);
        }

        public override bool removeSurfaceFromAllGroup(int nSurveyID, int nDataID)
        {
            return removeFromGroup("surfattribdata_group", nSurveyID, -1, nDataID);
        }

        public override bool getSurfaceGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            return getGroupName("surfattribdata_group", nSurveyID, ref lstGroup);
        }

        public override bool getSurfaceGroupInfo(int nSurveyID, ref List<gw_group_info> lstGroup)
        {
            return getGroupInfo("surfattribdata_group", nSurveyID, ref lstGroup);
        }

        public override bool getSurfaceDefaultGroupInfo(int nSurveyID, ref gw_group_info refDefaultGroupInfo)
        {
            return getDefaultGroupInfo("surfattribdata_group", nSurveyID, ref refDefaultGroupInfo);
        }

        public override bool getSurfaceGroupID(int nSurveyID, int nSurfaceID, ref List<int> lstGroupID)
        {
            List<gw_group_info> lstGroup = new List<gw_group_info>();
            // Lists the groups that contain this surface through the relation table, in group ID
            // order. lstGroupID must be non-null, and the result is true when the surface is in
            // any group.
            getGroupInfo(string.Format("select g.id,g.name from surfattribdata_group{0} g join surfattribdata_group_relation{0} r on r.group_id=g.id where r.data_id={1} order by g.id",
                nSurveyID, nSurfaceID), null, ref lstGroup);
            lstGroupID.Clear();
            lstGroupID.AddRange(lstGroup.ConvertAll(x => x.m_nGroupID));
            return lstGroupID.Count > 0;
        }
        #endregion
    }
}
