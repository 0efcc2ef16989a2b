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
            if (!this.m_bConnected)
            {
                return false;
            }

            bool bResult = false;

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                string strCommand = string.Format("select * from surfaceattri{0} where id={1}", nSurveyID, nSurfaceID);
                command.CommandText = strCommand;

                MySqlDataReader reader = command.ExecuteReader();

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

                    int nInLineNum = (nMaxIL - nMinIL) / nInLineStep + 1;
                    int nXLineNum = (nMaxXL - nMinXL) / nXLineStep + 1;
                    refAttrData = new float[nInLineNum, nXLineNum];

                    byte[] refBytes = (byte[])reader["datablob"];

                    //坐标使用的是Double类型
                    int nStartByteIdx = 0;

                    int nDataNum = refBytes.Length / 28;
                    nStartByteIdx = nDataNum * 8 * 3;
                    //属性数据使用的是Float类型
                    System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();

                    float[,] refTempData = new float[nInLineNum, nXLineNum];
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
                    Array.Copy(refTempData, refAttrData, refTempData.Length);
                    stopwatch.Stop();
                    Console.WriteLine("copy surface data, time:{0}", stopwatch.Elapsed.TotalMilliseconds);
                    bResult = true;
                    break;
                }
                reader.Close();
            }
            catch (Exception)
            {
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
                string str6 = ex.Message;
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
                string strSQL = string.Format("update surfaceattri{0} set DATATYPE={1} where ID={2}", nSurveyID, (int)enumType, nID);
                MySqlCommand cmd = new MySqlCommand(strSQL, this.m_refConn);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                string str6 = ex.Message;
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
                string strSQL = string.Format("update surfaceattri{0} set DESCINFO=@descinfo where ID={1}", nSurveyID, nID);
                MySqlCommand cmd = new MySqlCommand(strSQL, this.m_refConn);
                cmd.Parameters.AddWithValue("@descinfo", strDescInfo);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                string str6 = ex.Message;
                return false;
            }
        }

        #region 表面属性组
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
        #endregion
    }
}
