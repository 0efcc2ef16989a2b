using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MySql.Data;
using MySql.Data.MySqlClient;





using System.Runtime;

using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// MySql数据库接口格式
    /// </summary>
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// Inserts each non-polyline item of fp into its survey's FAULTPOLYGON table and assigns it
        /// a server-side ID. Returns the same list, with the items mutated, or null on empty input
        /// or on any exception.
        /// </summary>
        public override List<NWGIBaseObj.Item.FaultPolygonInfo> addFaultPolygon(List<NWGIBaseObj.Item.FaultPolygonInfo> fp, out string errMsg)
        {
            errMsg = "";

            // Empty or null input returns null with errMsg left empty, the same result as a
            // failure.
            if (fp == null || fp.Count == 0)
            {
                return null;
            }

            try
            {
                MySqlCommand refCmd = new MySqlCommand();
                refCmd.Connection = m_refConn;

                for (int i = 0; i < fp.Count; i++)
                {
                    // Polylines are skipped but stay in the returned list with their FaultId
                    // unchanged. A null FaultPolygonType throws, and the call returns null.
                    if (fp[i].FaultPolygonType.Equals("polyline"))
                    {
                        continue;
                    }

                    int nID = -1;
                    // IDs are drawn per survey table; survey 3 uses the key "FAULTPOLYGON3".
                    // errMsg is overwritten on every call, so after success it holds whatever the
                    // last getNextID call set.
                    string strID = getNextID("FAULTPOLYGON" + fp[i].SurveyId.ToString(), out errMsg);

                    // An item whose ID could not be obtained is left out of the database, and its
                    // FaultId keeps its old value.
                    if (strID == null || !int.TryParse(strID, out nID))
                    {
                        // 获取服务器端ID失败。
                        continue;
                    }

                    fp[i].FaultId = nID;
                    string strSql = string.Format(
                        "Insert into FAULTPOLYGON{0}(surveyid,faultid, faultname, pointnum,createdate,modifydate,pickid, datablob,groupname)"
                        , fp[i].SurveyId) +
                        "values(@surveyid,@faultid,@faultname,@pointnum,@createdate,@modifydate,@pickid,@datablob, @grpn)";

                    refCmd.CommandText = strSql;
                    // The same command is reused for every item, so the previous item's parameters
                    // must be removed first.
                    refCmd.Parameters.Clear();

                    refCmd.Parameters.Add("@surveyid", fp[i].SurveyId);
                    refCmd.Parameters.Add("@faultid", fp[i].FaultId);
                    refCmd.Parameters.Add("@faultname", fp[i].FaultName);
                    refCmd.Parameters.Add("@createdate", DateTime.Now);
                    refCmd.Parameters.Add("@modifydate", DateTime.Now);
                    refCmd.Parameters.Add("@pickid", fp[i].PickId);

                    // The buffer is sized from PointNums, not from PointData.Count. PointNums must
                    // be at least PointData.Count. Otherwise Array.Copy runs past the end and
                    // throws, and the whole call returns null.
                    byte[] blob = new byte[fp[i].PointNums * 16];
                    int nKept = 0;
                    for (int j = 0; j < fp[i].PointData.Count; j++)
                    {
                        // A point with X or Y at zero or below is dropped and PointNums is lowered
                        // by one. Example: PointNums 5 with one point at X=0 gives 4 kept points,
                        // a 64-byte blob and pointnum 4.
                        if (fp[i].PointData[j].X <= 0 || fp[i].PointData[j].Y <= 0)
                        {
                            fp[i].PointNums = fp[i].PointNums - 1;
                            continue;
                        }

                        //保留的点依次写入
                        Array.Copy(BitConverter.GetBytes(fp[i].PointData[j].X), 0, blob, nKept * 16, 8);
                        Array.Copy(BitConverter.GetBytes(fp[i].PointData[j].Y), 0, blob, nKept * 16 + 8, 8);
                        nKept++;
                    }
                    // Trims the unused tail left by dropped points, so the blob length is always
                    // nKept * 16.
                    Array.Resize(ref blob, nKept * 16);

                    refCmd.Parameters.Add(new MySqlParameter("@datablob", blob));
                    // Pointnum is added after the loop so that it carries the decremented count.
                    // It matches the blob only when PointNums started equal to PointData.Count.
                    refCmd.Parameters.Add("@pointnum", fp[i].PointNums);
                    refCmd.Parameters.Add("@grpn", fp[i].GroupName);

                    // Each insert commits on its own. If a later item throws, earlier rows stay in
                    // the database even though the method returns null.
                    refCmd.ExecuteNonQuery();
                }
            }
            catch (MySqlException ex)
            {
                errMsg = ex.Message;
                return null;
            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }

            return fp;
        }

        /// <summary>
        /// 删除断层面。
        /// </summary>
        /// <param name="nSurveyID">工区号</param>
        /// <param name="nFaultID">断层面号</param>
        /// <returns>成功：true；失败：false</returns>
        public override bool deleteFaultPolygon(int nSurveyID, int nFaultID)
        {
            // 是否有数据库连接？
            if (!m_bConnected)
            {
                return false;
            }

            try
            {
                MySqlCommand refCmd = m_refConn.CreateCommand();

                // nSurveyID is used both as the table suffix and in the surveyid filter.
                string strSql = string.Format("delete from FAULTPOLYGON{0} where surveyid={1} and faultid={2}",
                    nSurveyID, nSurveyID, nFaultID);
                refCmd.CommandText = strSql;

                // Returns true even when no row matched. Only an exception yields false.
                refCmd.ExecuteNonQuery();

                return true;
            }
            catch (System.Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// 修改断层面。
        /// </summary>
        /// <param name="objInfo">断层面参数</param>
        /// <param name="lstData">断层面数据</param>
        /// <returns>成功：true；失败：false</returns>
        public override bool modifyFaultPolygon(gw_fault_polygon_info objInfo, List<gw_2d_point> lstData)
        {
            //先删除，然后增加。
            MySqlTransaction myTrans = null;
            try
            {
                // The delete and the re-add both run on m_refConn between BeginTransaction and
                // Commit.
                myTrans = m_refConn.BeginTransaction();

                // 删除
                deleteFaultPolygon(objInfo.m_nSurveyID, objInfo.m_nFaultID);

                // 增加
                int nFaultID = -1;
                if (!addFaultPolygon(objInfo, lstData, out nFaultID))
                {
                    myTrans.Rollback();
                    return false;
                }
                myTrans.Commit();
                return true;
            }
            catch (System.Exception)
            {
                // BeginTransaction itself may throw, leaving myTrans null, so Rollback is guarded.
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                return false;
            }
        }

        /// <summary>
        /// 修改断层面参数
        /// </summary>
        /// <param name="objInfo">断层面参数</param>
        /// <returns>成功：true；失败：false</returns>
        public override bool updateFaultPolygonInfo(gw_fault_polygon_info objInfo)
        {
            try
            {
                // Colors are written by Color.Name. That is "Red" for a known color and an
                // eight-digit ARGB hex string otherwise, which the readers parse back. Line style
                // is written as the DashStyle name.
                string strSql = string.Format("update FAULTPOLYGON{0} set LINECOLOR='{1}', CONTENTCOLOR='{2}',LINEWIDTH={3},LINESTYLE='{4}',FILLMODE={5} where FAULTID={6}",
                    objInfo.m_nSurveyID,
                    objInfo.m_refPolygonLineColor.Name,
                    objInfo.m_refPolygonFillColor.Name,
                    objInfo.m_nPolygonLineWidth,
                    objInfo.m_refPolygonLineStyle.ToString(),
                    (int)objInfo.m_refPolygonFillStyle,
                    objInfo.m_nFaultID);

                MySqlCommand aCommand = new MySqlCommand(strSql, m_refConn);
                aCommand.ExecuteNonQuery();

                return true;
            }
            catch (System.Exception ex)
            {
                string msg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 判断断层面是否已经存在。
        /// </summary>
        /// <param name="nSurveyID">工区号</param>
        /// <param name="strGroupName">组名</param>
        /// <param name="strFaultName">断层面名称</param>
        /// <returns>存在：true；不存在：false.</returns>
        public override bool isExistedFaultPolygon(int nSurveyID, string strGroupName, string strFaultName)
        {
            if (!m_bConnected)
            {
                return false;
            }

            bool bIsExisted = false;

            try
            {
                MySqlCommand refCmd = m_refConn.CreateCommand();
                // Counts rows with the same survey, group and name. A query failure is swallowed
                // and reported as not existing.
                string strSql = string.Format("select count(*) as RecNum from FAULTPOLYGON{0} where surveyid=", nSurveyID) +
                                nSurveyID.ToString() + " and groupname=@groupname and faultname = @faultname";
                refCmd.CommandText = strSql;
                refCmd.Parameters.Add(new MySqlParameter("@groupname", strGroupName));
                refCmd.Parameters.Add(new MySqlParameter("@faultname", strFaultName));
                MySqlDataReader reader = refCmd.ExecuteReader();
                // count(*) returns one row, so the flag reflects that single count.
                while (reader.Read())
                {
                    int nNum = Convert.ToInt32(reader.GetString("RecNum"));
                    if (nNum > 0) bIsExisted = true;
                    else bIsExisted = false;
                }
                reader.Close();
            }
            catch (System.Exception )
            {
            }
            return bIsExisted;
        }
        /// <summary>
        /// 修改断层面名
        /// </summary>
        /// <param name="nSurveyID">工区号</param>
        /// <param name="nFaultID">断层面ID</param>
        /// <param name="strNewName">新名称</param>
        /// <returns>成功：true；失败：false</returns>
        public override bool renameFaultPolygon(int nSurveyID, int nFaultID, string strNewName)
        {
            try
            {
                // Each survey has its own table, so matching on FAULTID alone selects the row.
                string strSql = string.Format("update FAULTPOLYGON{0} set FAULTNAME=@faultname where FAULTID={1}",
                    nSurveyID,
                    nFaultID);

                MySqlCommand aCommand = new MySqlCommand(strSql, m_refConn);
                aCommand.Parameters.Add(new MySqlParameter("@faultname", strNewName));
                aCommand.ExecuteNonQuery();

                return true;
            }
            catch (System.Exception ex)
            {
                string msg = ex.Message;
                return false;
            }
        }

        public override bool getCulturePolygonGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            if (!m_bConnected)
            {
                return false;
            }

            if (lstGroup == null)
            {
                return false;
            }

            // The list is cleared first, so on any failure the caller sees it empty or partly
            // filled, never holding stale entries.
            lstGroup.Clear();

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand refCmd = m_refConn.CreateCommand();
                // A NULL groupname makes GetString throw. Reading stops there and the groups read
                // so far are kept.
                string strSql = string.Format("select distinct groupname from culturepolygon{0} where surveyid=", nSurveyID) +
                                nSurveyID.ToString();
                refCmd.CommandText = strSql;
                reader = refCmd.ExecuteReader();
                while (reader.Read())
                {
                    string strGroup = reader.GetString("groupname");
                    lstGroup.Add(strGroup);
                }
                reader.Close();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            // An empty group list returns false even when the query itself succeeded.
            return lstGroup.Count > 0;
        }
        /// <summary>
        /// Reads every culture polygon of the survey into lstInfo. Any exception, such as a NULL ID
        /// or UNIT column or an unparsable color, stops reading. The rows read before it stay in
        /// the list, and the result is true if there are any.
        /// </summary>
        public override bool getCulturePolygonInfo(int nSurveyID, ref List<gw_culture_polygon_info> lstInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstInfo == null)
            {
                return false;
            }

            lstInfo.Clear();

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand refCmd = m_refConn.CreateCommand();
                string strSql = string.Format("select * from culturepolygon{0} where surveyid=", nSurveyID) +
                                nSurveyID.ToString();
                refCmd.CommandText = strSql;
                reader = refCmd.ExecuteReader();
                while (reader.Read())
                {
                    gw_culture_polygon_info objInfo = new gw_culture_polygon_info();

                    // 工区号
                    if (reader.IsDBNull(reader.GetOrdinal("SURVEYID")))
                    {
                        objInfo.m_nSurveyID = -1;
                    }
                    else
                    {
                        objInfo.m_nSurveyID = reader.GetInt32("SURVEYID");
                    }

                    // 断层面ID号
                    objInfo.m_nID = reader.GetInt32("ID");

                    // 点数
                    if (reader.IsDBNull(reader.GetOrdinal("POINTNUM")))
                    {
                        objInfo.m_nPointNum = 0;
                    }
                    else
                    {
                        objInfo.m_nPointNum = reader.GetInt32("POINTNUM");
                    }

                    // 创建日期
                    try
                    {
                        // A NULL or unreadable date falls back to the current local time, so the
                        // field is never left at its default.
                        objInfo.m_objCreateDate = reader.GetDateTime("CREATEDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objCreateDate = DateTime.Now;
                    }
                    // 修改日期
                    try
                    {
                        objInfo.m_objModifyDate = reader.GetDateTime("MODIFYDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objModifyDate = DateTime.Now;
                    }
                    // 多边形线条颜色
                    if (reader.IsDBNull(reader.GetOrdinal("LINECOLOR")))
                    {
                        objInfo.m_refPolygonLineColor = Color.Red;
                    }
                    else
                    {
                        string strColor = reader.GetString("LINECOLOR");
                        // The stored value is either a known color name or a hex string, with any
                        // '#' stripped. A string that is neither makes int.Parse throw. That ends
                        // the whole read, and the rows already added are kept.
                        strColor = strColor.Replace('#', ' ').Trim();
                        Color aColor = Color.FromName(strColor);
                        if (!aColor.IsKnownColor)
                        {
                            // The hex is read as a full ARGB value. "ff0000ff" gives alpha 255 and
                            // blue 255. A six-digit value such as "FF0000" gives alpha 0.
                            int iColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                            aColor = Color.FromArgb(iColor);
                        }

                        objInfo.m_refPolygonLineColor = aColor;
                    }
                    // 多边形内容颜色
                    if (reader.IsDBNull(reader.GetOrdinal("CONTENTCOLOR")))
                    {
                        objInfo.m_refPolygonFillColor = Color.Blue;
                    }
                    else
                    {
                        string strColor = reader.GetString("CONTENTCOLOR");
                        strColor = strColor.Replace('#', ' ').Trim();
                        Color aColor = Color.FromName(strColor);
                        if (!aColor.IsKnownColor)
                        {
                            int iColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                            aColor = Color.FromArgb(iColor);
                        }

                        objInfo.m_refPolygonFillColor = aColor;
                    }

                    // 多边形内容图片路径
                    if (reader.IsDBNull(reader.GetOrdinal("CONTENTIMAGE")))
                    {
                        objInfo.m_strPolygonFillImage = "";
                    }
                    else
                    {
                        objInfo.m_strPolygonFillImage = reader.GetString("CONTENTIMAGE");
                    }

                    // 线条宽度
                    if (reader.IsDBNull(reader.GetOrdinal("LINEWIDTH")))
                    {
                        objInfo.m_nPolygonLineWidth = 2;
                    }
                    else
                    {
                        objInfo.m_nPolygonLineWidth = reader.GetInt32("LINEWIDTH");
                    }

                    // 线条风格
                    if (reader.IsDBNull(reader.GetOrdinal("LINESTYLE")))
                    {
                        objInfo.m_refPolygonLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    else
                    {
                        // Enum.Parse expects the DashStyle name as written by ToString, for
                        // example "Dash". It is case-sensitive, and an unknown name throws.
                        objInfo.m_refPolygonLineStyle = (System.Drawing.Drawing2D.DashStyle)
                            Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), reader.GetString("LINESTYLE"));
                    }

                    // 填充风格
                    if (reader.IsDBNull(reader.GetOrdinal("FILLMODE")))
                    {
                        objInfo.m_refPolygonFillStyle = GW_Util.GW_POLYGON_FILL_MODE.EMPTY_NO_FILL;
                    }
                    else
                    {
                        // The stored integer is cast without a range check. It should be one
                        // written by (int)m_refPolygonFillStyle.
                        objInfo.m_refPolygonFillStyle = (GW_POLYGON_FILL_MODE)
                            reader.GetInt32("FILLMODE");
                    }

                    // 断层面名
                    if (!reader.IsDBNull(reader.GetOrdinal("POLYGONNAME")))
                    {
                        objInfo.m_strName = reader.GetString("POLYGONNAME");
                    }
                    else
                    {
                        objInfo.m_strName = "";
                    }

                    // 组名
                    if (!reader.IsDBNull(reader.GetOrdinal("GROUPNAME")))
                    {
                        objInfo.m_strGroupName = reader.GetString("GROUPNAME");
                    }
                    else
                    {
                        objInfo.m_strGroupName = "";
                    }

                    // UNIT, XYUNIT and ZUNIT must be non-NULL, or GetInt32 throws and ends the
                    // read.
                    objInfo.m_nUnit = reader.GetInt32("UNIT");
                    objInfo.m_nXYUnit = reader.GetInt32("XYUNIT");
                    objInfo.m_nZUnit = reader.GetInt32("ZUNIT");
                    lstInfo.Add(objInfo);
                }
                reader.Close();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return lstInfo.Count > 0;
        }
        public override bool getCulturePolygonInfo(int nSurveyID, string strGroupName, ref List<gw_culture_polygon_info> lstInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstInfo == null)
            {
                return false;
            }

            lstInfo.Clear();

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand refCmd = m_refConn.CreateCommand();
                string strSql = string.Format("select * from culturepolygon{0} where SURVEYID={1} and GROUPNAME=@groupname", nSurveyID, nSurveyID);
                refCmd.CommandText = strSql;
                refCmd.Parameters.Add(new MySqlParameter("@groupname", strGroupName));
                reader = refCmd.ExecuteReader();
                while (reader.Read())
                {
                    gw_culture_polygon_info objInfo = new gw_culture_polygon_info();

                    // 工区号
                    if (reader.IsDBNull(reader.GetOrdinal("SURVEYID")))
                    {
                        objInfo.m_nSurveyID = -1;
                    }
                    else
                    {
                        objInfo.m_nSurveyID = reader.GetInt32("SURVEYID");
                    }

                    // 断层面ID号
                    objInfo.m_nID = reader.GetInt32("ID");

                    // 点数
                    if (reader.IsDBNull(reader.GetOrdinal("POINTNUM")))
                    {
                        objInfo.m_nPointNum = 0;
                    }
                    else
                    {
                        objInfo.m_nPointNum = reader.GetInt32("POINTNUM");
                    }

                    // 创建日期
                    try
                    {
                        objInfo.m_objCreateDate = reader.GetDateTime("CREATEDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objCreateDate = DateTime.Now;
                    }
                    // 修改日期
                    try
                    {
                        objInfo.m_objModifyDate = reader.GetDateTime("MODIFYDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objModifyDate = DateTime.Now;
                    }
                    // 多边形线条颜色
                    if (reader.IsDBNull(reader.GetOrdinal("LINECOLOR")))
                    {
                        objInfo.m_refPolygonLineColor = Color.Red;
                    }
                    else
                    {
                        string strColor = reader.GetString("LINECOLOR");
                        strColor = strColor.Replace('#', ' ').Trim();
                        Color aColor = Color.FromName(strColor);
                        if (!aColor.IsKnownColor)
                        {
                            int iColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                            aColor = Color.FromArgb(iColor);
                        }

                        objInfo.m_refPolygonLineColor = aColor;
                    }
                    // 多边形内容颜色
                    if (reader.IsDBNull(reader.GetOrdinal("CONTENTCOLOR")))
                    {
                        objInfo.m_refPolygonFillColor = Color.Blue;
                    }
                    else
                    {
                        string strColor = reader.GetString("CONTENTCOLOR");
                        strColor = strColor.Replace('#', ' ').Trim();
                        Color aColor = Color.FromName(strColor);
                        if (!aColor.IsKnownColor)
                        {
                            int iColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                            aColor = Color.FromArgb(iColor);
                        }

                        objInfo.m_refPolygonFillColor = aColor;
                    }

                    // 多边形内容图片路径
                    if (reader.IsDBNull(reader.GetOrdinal("CONTENTIMAGE")))
                    {
                        objInfo.m_strPolygonFillImage = "";
                    }
                    else
                    {
                        objInfo.m_strPolygonFillImage = reader.GetString("CONTENTIMAGE");
                    }

                    // 线条宽度
                    if (reader.IsDBNull(reader.GetOrdinal("LINEWIDTH")))
                    {
                        objInfo.m_nPolygonLineWidth = 2;
                    }
                    else
                    {
                        objInfo.m_nPolygonLineWidth = reader.GetInt32("LINEWIDTH");
                    }

                    // 线条风格
                    if (reader.IsDBNull(reader.GetOrdinal("LINESTYLE")))
                    {
                        objInfo.m_refPolygonLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    else
                    {
                        objInfo.m_refPolygonLineStyle = (System.Drawing.Drawing2D.DashStyle)
                            Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), reader.GetString("LINESTYLE"));
                    }

                    // 填充风格
                    if (reader.IsDBNull(reader.GetOrdinal("FILLMODE")))
                    {
                        objInfo.m_refPolygonFillStyle = GW_Util.GW_POLYGON_FILL_MODE.EMPTY_NO_FILL;
                    }
                    else
                    {
                        objInfo.m_refPolygonFillStyle = (GW_POLYGON_FILL_MODE)
                            reader.GetInt32("FILLMODE");
                    }

                    // 断层面名
                    if (!reader.IsDBNull(reader.GetOrdinal("POLYGONNAME")))
                    {
                        objInfo.m_strName = reader.GetString("POLYGONNAME");
                    }
                    else
                    {
                        objInfo.m_strName = "";
                    }

                    // 组名
                    if (!reader.IsDBNull(reader.GetOrdinal("GROUPNAME")))
                    {
                        objInfo.m_strGroupName = reader.GetString("GROUPNAME");
                    }
                    else
                    {
                        objInfo.m_strGroupName = "";
                    }

                    objInfo.m_nUnit = reader.GetInt32("UNIT");
                    objInfo.m_nXYUnit = reader.GetInt32("XYUNIT");
                    objInfo.m_nZUnit = reader.GetInt32("ZUNIT");
                    lstInfo.Add(objInfo);
                }
                reader.Close();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Maps culture polygon rows onto fault polygon info. ID goes to m_nFaultID and POLYGONNAME
        /// to m_strFaultName. CONTENTIMAGE is not read.
        /// </summary>
        public override bool getCulturePolygonInfo(int nSurveyID, string strGroupName, ref List<gw_fault_polygon_info> lstInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstInfo == null)
            {
                return false;
            }

            lstInfo.Clear();

            MySqlDataReader reader = null;
            try
            {
                MySqlCommand refCmd = m_refConn.CreateCommand();
                string strSql = string.Format("select * from culturepolygon{0} where SURVEYID={1} and GROUPNAME=@groupname", nSurveyID, nSurveyID);
                refCmd.CommandText = strSql;
                refCmd.Parameters.Add(new MySqlParameter("@groupname", strGroupName));
                reader = refCmd.ExecuteReader();
                while (reader.Read())
                {
                    gw_fault_polygon_info objInfo = new gw_fault_polygon_info();

                    // 工区号
                    if (reader.IsDBNull(reader.GetOrdinal("SURVEYID")))
                    {
                        objInfo.m_nSurveyID = -1;
                    }
                    else
                    {
                        objInfo.m_nSurveyID = reader.GetInt32("SURVEYID");
                    }

                    // 断层面ID号
                    objInfo.m_nFaultID = reader.GetInt32("ID");

                    // 点数
                    if (reader.IsDBNull(reader.GetOrdinal("POINTNUM")))
                    {
                        objInfo.m_nPointNum = 0;
                    }
                    else
                    {
                        objInfo.m_nPointNum = reader.GetInt32("POINTNUM");
                    }

                    // 创建日期
                    try
                    {
                        objInfo.m_objCreateDate = reader.GetDateTime("CREATEDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objCreateDate = DateTime.Now;
                    }
                    // 修改日期
                    try
                    {
                        objInfo.m_objModifyDate = reader.GetDateTime("MODIFYDATE");
                    }
                    catch (System.Exception)
                    {
                        objInfo.m_objModifyDate = DateTime.Now;
                    }
                    // 多边形线条颜色
                    if (reader.IsDBNull(reader.GetOrdinal("LINECOLOR")))
                    {
                        objInfo.m_refPolygonLineColor = Color.Red;
                    }
                    else
                    {
                        string strColor = reader.GetString("LINECOLOR");
                        strColor = strColor.Replace('#', ' ').Trim();
                        Color aColor = Color.FromName(strColor);
                        if (!aColor.IsKnownColor)
                        {
                            int iColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                            aColor = Color.FromArgb(iColor);
                        }

                        objInfo.m_refPolygonLineColor = aColor;
                    }
                    // 多边形内容颜色
                    if (reader.IsDBNull(reader.GetOrdinal("CONTENTCOLOR")))
                    {
                        objInfo.m_refPolygonFillColor = Color.Blue;
                    }
                    else
                    {
                        string strColor = reader.GetString("CONTENTCOLOR");
                        strColor = strColor.Replace('#', ' ').Trim();
                        Color aColor = Color.FromName(strColor);
                        if (!aColor.IsKnownColor)
                        {
                            int iColor = int.Parse(strColor, System.Globalization.NumberStyles.HexNumber);
                            aColor = Color.FromArgb(iColor);
                        }

                        objInfo.m_refPolygonFillColor = aColor;
                    }

                    // 线条宽度
                    if (reader.IsDBNull(reader.GetOrdinal("LINEWIDTH")))
                    {
                        objInfo.m_nPolygonLineWidth = 2;
                    }
                    else
                    {
                        objInfo.m_nPolygonLineWidth = reader.GetInt32("LINEWIDTH");
                    }

                    // 线条风格
                    if (reader.IsDBNull(reader.GetOrdinal("LINESTYLE")))
                    {
                        objInfo.m_refPolygonLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    else
                    {
                        objInfo.m_refPolygonLineStyle = (System.Drawing.Drawing2D.DashStyle)
                            Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), reader.GetString("LINESTYLE"));
                    }

                    // 填充风格
                    if (reader.IsDBNull(reader.GetOrdinal("FILLMODE")))
                    {
                        objInfo.m_refPolygonFillStyle = GW_Util.GW_POLYGON_FILL_MODE.EMPTY_NO_FILL;
                    }
                    else
                    {
                        objInfo.m_refPolygonFillStyle = (GW_POLYGON_FILL_MODE)
                            reader.GetInt32("FILLMODE");
                    }

                    // 断层面名
                    if (!reader.IsDBNull(reader.GetOrdinal("POLYGONNAME")))
                    {
                        objInfo.m_strFaultName = reader.GetString("POLYGONNAME");
                    }
                    else
                    {
                        objInfo.m_strFaultName = "";
                    }

                    // 组名
                    if (!reader.IsDBNull(reader.GetOrdinal("GROUPNAME")))
                    {
                        objInfo.m_strGroupName = reader.GetString("GROUPNAME");
                    }
                    else
                    {
                        objInfo.m_strGroupName = "";
                    }

                    // These values are discarded, but a NULL in any of the columns still throws
                    // and stops reading the remaining rows.
                    reader.GetInt32("UNIT");
                    reader.GetInt32("XYUNIT");
                    reader.GetInt32("ZUNIT");
                    
                    // These columns do not exist in culturepolygon tables, so fixed values are
                    // set: pick id -1 and an empty polygon type.
                    objInfo.m_nPickID = -1;
                    objInfo.m_enumType = GW_Util.GW_POLYGON_TYPE.EMPTY_POLYGON;
                    lstInfo.Add(objInfo);
                }
                reader.Close();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Inserts one culture polygon. The ID in objInfo is reused unless it is -1, in which case
        /// a new one is fetched for the survey table.
        /// </summary>
        public override bool addCulturePolygon(gw_fault_polygon_info objInfo, List<gw_2d_point> lstData, out int nFaultID)
        {
            // Assigns the out value first, so every early return leaves nFaultID defined.
            nFaultID = objInfo.m_nFaultID;

            if (!m_bConnected)
            {
                return false;
            }
            if (lstData == null)
            {
                return false;
            }
            if (lstData.Count == 0)
            {
                return false;
            }

            //先获得下一个断层面ID号。
            if (objInfo.m_nFaultID == -1)
            {
                string msg = "";
                string strPolygonID = getNextID("culturepolygon" + objInfo.m_nSurveyID.ToString(), out msg);

                // A null ID string leaves nFaultID at the incoming -1. An unparsable one sets it
                // to -1. Either way nothing is inserted and false is returned.
                if (strPolygonID != null && !int.TryParse(strPolygonID, out nFaultID))
                {
                    nFaultID = -1;
                }
            }
            else
            {
                nFaultID = objInfo.m_nFaultID;
            }

            // 将断层面信息存储到数据库中
            if (nFaultID != -1)
            {
                objInfo.m_nFaultID = nFaultID;

                try
                {
                    MySqlCommand refCmd = m_refConn.CreateCommand();
                    string strSql = string.Format("insert into culturepolygon{0}(SURVEYID, ID, POLYGONNAME, POINTNUM,CREATEDATE,MODIFYDATE, DATABLOB,GROUPNAME,LINECOLOR,CONTENTCOLOR,LINEWIDTH,LINESTYLE,FILLMODE) ", objInfo.m_nSurveyID) +
                        "values(@SURVEYID, @ID, @POLYGONNAME, @POINTNUM, @CREATEDATE, @MODIFYDATE,  @DATABLOB, @GROUPNAME,@LINECOLOR,@CONTENTCOLOR,@LINEWIDTH,@LINESTYLE,@FILLMODE)";

                    refCmd.CommandText = strSql;
                    refCmd.Parameters.Add(new MySqlParameter("@SURVEYID", objInfo.m_nSurveyID));
                    refCmd.Parameters.Add(new MySqlParameter("@ID", objInfo.m_nFaultID));
                    refCmd.Parameters.Add(new MySqlParameter("@POLYGONNAME", objInfo.m_strFaultName));
                    // POINTNUM comes from objInfo, not from lstData.Count, so the caller keeps the
                    // two equal. Readers of the blob derive the point count from its length.
                    refCmd.Parameters.Add(new MySqlParameter("@POINTNUM", objInfo.m_nPointNum));
                    refCmd.Parameters.Add(new MySqlParameter("@CREATEDATE", DateTime.Now));
                    refCmd.Parameters.Add(new MySqlParameter("@MODIFYDATE", DateTime.Now));
                    refCmd.Parameters.Add(new MySqlParameter("@GROUPNAME", objInfo.m_strGroupName));
                    refCmd.Parameters.Add(new MySqlParameter("@LINECOLOR", objInfo.m_refPolygonLineColor.Name));
                    refCmd.Parameters.Add(new MySqlParameter("@CONTENTCOLOR", objInfo.m_refPolygonFillColor.Name));
                    refCmd.Parameters.Add(new MySqlParameter("@LINEWIDTH", objInfo.m_nPolygonLineWidth));
                    refCmd.Parameters.Add(new MySqlParameter("@LINESTYLE", objInfo.m_refPolygonLineStyle.ToString()));
                    refCmd.Parameters.Add(new MySqlParameter("@FILLMODE", (int)objInfo.m_refPolygonFillStyle));

                    // Sixteen bytes per point. Example: 3 points give a 48-byte blob. This assumes
                    // GetBytes yields 8 bytes per coordinate, since the reader decodes doubles at
                    // 8-byte steps.
                    byte[] blob = new byte[8 * lstData.Count * 2];
                    int nOffset = 0;
                    for (int i = 0; i < lstData.Count; i++)
                    {
                        byte[] bx = BitConverter.GetBytes(lstData[i].m_fX);

                        for (int j = 0; j < bx.Length; j++)
                        {
                            blob[nOffset] = bx[j];
                            nOffset++;
                        }
                        byte[] by = BitConverter.GetBytes(lstData[i].m_fY);
                        for (int j = 0; j < by.Length; j++)
                        {
                            blob[nOffset] = by[j];
                            nOffset++;
                        }
                    }

                    refCmd.Parameters.Add(new MySqlParameter("@DATABLOB", blob));

                    refCmd.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                    return false;
                }
            }

            // True only when an ID was available and the insert did not throw.
            return nFaultID != -1;
        }

        public override bool getCulturePolygonData(int nSurveyID, int nFaultID, ref List<gw_2d_point> lstData)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstData == null)
            {
                return false;
            }

            lstData.Clear();

            bool bLoad = true;
            try
            {
                MySqlCommand refCmd = m_refConn.CreateCommand();
                string strSql = string.Format("select datablob from culturepolygon{0} where surveyid=", nSurveyID) +
                                nSurveyID.ToString() + " and id = " + nFaultID.ToString();
                refCmd.CommandText = strSql;

                MySqlDataReader reader = refCmd.ExecuteReader();

                while (reader.Read())
                {
                    byte[] blob = (byte[])reader["datablob"];

                    // A blob shorter than one point makes the load fail. A NULL datablob fails the
                    // byte[] cast, which throws and returns false.
                    if (blob.Length < 16)
                    {
                        bLoad = false;
                        break;
                    }

                    // Trailing bytes short of a full 16-byte point are ignored. Example: a 40-byte
                    // blob yields 2 points and drops the last 8 bytes.
                    for (int i = 0; (i + 16) <= blob.Length; i += 16)
                    {
                        gw_2d_point aPoint;
                        aPoint.m_fX = BitConverter.ToDouble(blob, i + 0);
                        aPoint.m_fY = BitConverter.ToDouble(blob, i + 8);
                        lstData.Add(aPoint);
                    }

                    // Only the first row is decoded. Any further rows for the same id are ignored.
                    bLoad = lstData.Count > 0;
                    break;
                }
                reader.Close();
            }
            catch (System.Exception)
            {
                return false;
            }

            // With no matching row, the loop never runs and bLoad stays true. The method then
            // returns true with lstData empty.
            return bLoad;
        }
        public override bool updateCulturePolygonInfo(gw_fault_polygon_info objInfo)
        {
            try
            {
                // Same value format as updateFaultPolygonInfo. The readers expect Color.Name and
                // the DashStyle name here.
                string strSql = string.Format("update culturepolygon{0} set LINECOLOR='{1}', CONTENTCOLOR='{2}',LINEWIDTH={3},LINESTYLE='{4}',FILLMODE={5} where ID={6}",
                    objInfo.m_nSurveyID,
                    objInfo.m_refPolygonLineColor.Name,
                    objInfo.m_refPolygonFillColor.Name,
                    objInfo.m_nPolygonLineWidth,
                    objInfo.m_refPolygonLineStyle.ToString(),
                    (int)objInfo.m_refPolygonFillStyle,
                    objInfo.m_nFaultID);

                MySqlCommand aCommand = new MySqlCommand(strSql, m_refConn);
                aCommand.ExecuteNonQuery();

                return true;
            }
            catch (System.Exception ex)
            {
                string msg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除特殊多边形
        /// </summary>
        public override bool deleteCulturePolygon(int nSurveyID, int nID)
        {
            if (!m_bConnected)
            {
                return false;
            }
            try
            {
                MySqlCommand refCmd = m_refConn.CreateCommand();
                // Returns true regardless of how many rows were deleted.
                refCmd.CommandText = string.Format("delete from culturepolygon{0} where surveyid={1} and id={2}", nSurveyID, nSurveyID, nID);
                refCmd.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 修改特殊多边形名
        /// </summary>
        public override bool renameCulturePolygon(int nSurveyID, int nID, string strNewName)
        {
            try
            {
                // Each survey has its own table, so matching on ID alone selects the row.
                MySqlCommand aCommand = new MySqlCommand(string.Format("update culturepolygon{0} set POLYGONNAME=@name where ID={1}", nSurveyID, nID), m_refConn);
                aCommand.Parameters.Add(new MySqlParameter("@name", strNewName));
                aCommand.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断组中是否已有该名字的特殊多边形
        /// </summary>
        public override bool isExistedCulturePolygon(int nSurveyID, string strGroupName, string strName)
        {
            if (!m_bConnected)
            {
                return false;
            }
            try
            {
                MySqlCommand refCmd = m_refConn.CreateCommand();
                refCmd.CommandText = string.Format("select count(*) from culturepolygon{0} where surveyid={1} and groupname=@groupname and polygonname=@name", nSurveyID, nSurveyID);
                refCmd.Parameters.Add(new MySqlParameter("@groupname", strGroupName));
                refCmd.Parameters.Add(new MySqlParameter("@name", strName));
                // ExecuteScalar returns the single count. Any error, including a lost connection,
                // reads as not existing.
                return Convert.ToInt32(refCmd.ExecuteScalar()) > 0;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
