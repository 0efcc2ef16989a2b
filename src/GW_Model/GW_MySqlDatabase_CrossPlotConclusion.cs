/*
 * Loads and stores cross-plot polygons, well interpretation conclusions, well site attributes,
 * conclusion types and conclusion symbol configurations through the MySQL connection in m_refConn.
 * Project tables are named by appending m_strProjectID to a base name. Each list-reading method
 * clears the caller's list, appends one object per usable row, and swallows any exception. It
 * returns true only when the list ends up non-empty, so "no rows" and "query failed" both yield
 * false. Colors are written as Color.Name strings and read back as a known color name or as
 * hexadecimal ARGB. Both save methods replace the whole set they write inside a transaction and
 * roll it back on any exception.
 */
using System;  
using System.Collections.Generic;  
using System.Linq;  
using System.Text;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
using System.Drawing;
using GW_Util;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        #region 交叉图定制多边形操作
        /// <summary>
        /// Returns the polygons of one group. It returns false when not connected, when lstPolygon
        /// is null, or when no polygon could be built.
        /// </summary>
        public override bool getCrossPlotPolygon(string strGroup, ref List<gw_cross_polygon> lstPolygon)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstPolygon == null)
            {
                return false;
            }
            // re is declared outside the try so that the finally block can close the reader even
            // when reading a row throws.
            MySqlDataReader re = null;
            try
            {
                string strTable = "crossplotpolygon" + m_strProjectID;
                // An unconnected call or a null list returns before this point, leaving the
                // caller's list as it was. A query failure after this point leaves the list empty
                // or partly filled.
                lstPolygon.Clear();
                
                MySqlCommand refCommand = m_refConn.CreateCommand();
                // Only rows whose POLYGON_GROUPNAME equals strGroup are read. The group name is
                // passed as a parameter, while the table name is formatted into the text.
                string strSql = string.Format("select * from {0} where POLYGON_GROUPNAME=@GROUPNAME", strTable);
                refCommand.CommandText = strSql;
                refCommand.Parameters.Add("@GROUPNAME", strGroup);
                re = refCommand.ExecuteReader();
                while (re.Read())
                {
                    gw_cross_polygon polyTmp = new gw_cross_polygon();
                    if (re.IsDBNull(re.GetOrdinal("POLYGON_GROUPNAME")))
                    {
                        polyTmp.m_strGroupName = "";
                    }
                    else
                    {
                        polyTmp.m_strGroupName = re.GetString("POLYGON_GROUPNAME");
                    }
                    if (re.IsDBNull(re.GetOrdinal("POLYGON_NAME")))
                    {
                        polyTmp.m_strPolygonName = "";
                    }
                    else
                    {
                        polyTmp.m_strPolygonName = re.GetString("POLYGON_NAME");
                    }
                    // POLYGON_ID is read without a null check. A null there throws, which ends the
                    // whole read in the catch block with only the polygons added before that row.
                    polyTmp.m_nPolygonID = re.GetInt32("POLYGON_ID");
                    if (!re.IsDBNull(re.GetOrdinal("POINT_NUM")))
                    {
                        int num = re.GetInt32("POINT_NUM");
                    }
                    // DATABLOB is cast straight to a byte array, so a null blob also throws here
                    // and stops the read the same way.
                    byte[] data = (byte[])re["DATABLOB"];

                    // A blob shorter than 8 bytes holds no complete point. Such a row is skipped
                    // entirely, including its bounds and styles, so it never reaches lstPolygon.
                    if (data.Length >= 8)
                    {
                        // Each point is two consecutive 4-byte floats, x then y, decoded in the
                        // machine's byte order. The loop stops when fewer than 8 bytes remain, so
                        // a 20-byte blob gives points from offsets 0 and 8 and ignores the last 4
                        // bytes.
                        for (int index = 0; index + 8 <= data.Length; index += 8)
                        {

                            float x = BitConverter.ToSingle(data, index);
                            float y = BitConverter.ToSingle(data, index + 4);
                            polyTmp.m_refPolygonData.Add(new PointF(x, y));
                        }
                        // The bounds are taken as stored rather than recomputed from the decoded
                        // points, and a null bound becomes 0.
                        if (re.IsDBNull(re.GetOrdinal("MIN_X")))
                        {
                            polyTmp.m_fMinX = 0;
                        }
                        else
                        {
                            polyTmp.m_fMinX = re.GetFloat("MIN_X");
                        }
                        if (re.IsDBNull(re.GetOrdinal("MAX_X")))
                        {
                            polyTmp.m_fMaxX = 0;
                        }
                        else
                        {
                            polyTmp.m_fMaxX = re.GetFloat("MAX_X");
                        }
                        if (re.IsDBNull(re.GetOrdinal("MIN_Y")))
                        {
                            polyTmp.m_fMinY = 0;
                        }
                        else
                        {
                            polyTmp.m_fMinY = re.GetFloat("MIN_Y");
                        }
                        if (re.IsDBNull(re.GetOrdinal("MAX_Y")))
                        {
                            polyTmp.m_fMaxY = 0;
                        }
                        else
                        {
                            polyTmp.m_fMaxY = re.GetFloat("MAX_Y");
                        }
                        // Null log types become empty strings rather than null.
                        if (re.IsDBNull(re.GetOrdinal("LOG_X")))
                        {
                            polyTmp.m_strLogTypeX = "";
                        }
                        else
                        {
                            polyTmp.m_strLogTypeX = re.GetString("LOG_X");
                        }
                        if (re.IsDBNull(re.GetOrdinal("LOG_Y")))
                        {
                            polyTmp.m_strLogTypeY = "";
                        }
                        else
                        {
                            polyTmp.m_strLogTypeY = re.GetString("LOG_Y");
                        }
                        if (!re.IsDBNull(re.GetOrdinal("LINE_STYLE")))
                        {
                            // The stored integer is cast directly to DashStyle with no range
                            // check. A null leaves whatever line style gw_cross_polygon starts
                            // with.
                            polyTmp.m_enumLineStyle = (System.Drawing.Drawing2D.DashStyle)re.GetInt32("LINE_STYLE");
                        }
                        if (!re.IsDBNull(re.GetOrdinal("LINE_COLOR")))
                        {
                            // A known color name such as "Red" resolves through Color.FromName.
                            // Anything else is parsed as hexadecimal ARGB, the form Color.Name
                            // gives for an unnamed color: "ff1e90ff" gives alpha 255 and RGB
                            // 30,144,255. A string that is neither throws and ends the read.
                            string colortmp = re.GetString("LINE_COLOR");
                            Color LinecorTmp = Color.FromName(colortmp);
                            if (!LinecorTmp.IsKnownColor)
                            {
                                int nValue = int.Parse(colortmp, System.Globalization.NumberStyles.HexNumber);
                                LinecorTmp = Color.FromArgb(nValue);
                            }
                            polyTmp.m_objLineColor = LinecorTmp;
                        }
                        else
                        {
                            // A missing line color defaults to red, while a missing fill color
                            // defaults to transparent below.
                            polyTmp.m_objLineColor = Color.Red;
                        }
                        if (!re.IsDBNull(re.GetOrdinal("FILL_STYLE")))
                        {
                            // The stored integer is cast to GW_POLYGON_FILL_MODE unchecked. A null
                            // keeps the polygon's starting fill mode.
                            polyTmp.m_enumFillStyle = (GW_POLYGON_FILL_MODE)re.GetInt32("FILL_STYLE");
                        }
                        if (!re.IsDBNull(re.GetOrdinal("FILL_COLOR")))
                        {
                            string colortmp = re.GetString("FILL_COLOR");
                            Color FillcorTmp = Color.FromName(colortmp);
                            if (!FillcorTmp.IsKnownColor)
                            {
                                int nValue = int.Parse(colortmp, System.Globalization.NumberStyles.HexNumber);
                                FillcorTmp = Color.FromArgb(nValue);
                            }
                            polyTmp.m_objFillColor = FillcorTmp;
                        }
                        else
                        {
                            polyTmp.m_objFillColor = Color.Transparent;
                        }

                        // Only rows that passed the blob-length test reach this point, so every
                        // polygon in the list has at least one point.
                        lstPolygon.Add(polyTmp);
                    }
                    
                }
                re.Close();

            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                // Closing in finally frees m_refConn for later commands even when a row throws
                // midway. MySQL permits only one open reader per connection.
                if (re != null)
                    re.Close();
            }
            return lstPolygon.Count > 0;
        }

        /// <summary>
        /// Lists each distinct polygon group name in the project's crossplotpolygon table.
        /// </summary>
        public override bool getCrossPlotPolygonGroup( ref List<string> lstGroup)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstGroup == null)
            {
                return false;
            }
            // Unlike getCrossPlotPolygon, the list is cleared before the try, right after the
            // checks pass.
            lstGroup.Clear();
            try
            {
                string strTable ="crossplotpolygon" + m_strProjectID;
                string strSql = "select distinct POLYGON_GROUPNAME from " + strTable;
                MySqlCommand refCommand = m_refConn.CreateCommand();
                refCommand.CommandText = strSql;
                MySqlDataReader re = refCommand.ExecuteReader();
                while (re.Read())
                {
                    string strtmp = "";
                    // A null group name is reported as "", so polygons without a group appear as
                    // an empty-string entry alongside the real names.
                    if (re.IsDBNull(re.GetOrdinal("POLYGON_GROUPNAME")))
                    {
                        strtmp ="";
                    }
                    else
                    {
                        strtmp = re.GetString("POLYGON_GROUPNAME");
                    }
                    lstGroup.Add(strtmp);
                }
                re.Close();

            }
            catch (System.Exception ex)
            {
            }
            return lstGroup.Count > 0;
        }
        #endregion


        #region 结论操作
        //获取指定井的结论名集合
        public override bool getConclusionName(int nWellID, ref List<string> lstName)
        {
            // Collects the distinct conclusion names stored for one well. Rows with a null NAME
            // are skipped rather than reported as empty strings.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstName == null)
            {
                return false;
            }
            lstName.Clear();
            try
            {
                string strTable = "well_interpet_conclusion" + m_strProjectID;
                string strSql = "select distinct NAME from " + strTable + " where WELLID=" +nWellID;
                MySqlCommand refCommand = m_refConn.CreateCommand();
                refCommand.CommandText = strSql;
                MySqlDataReader re = refCommand.ExecuteReader();
                while (re.Read())
                {
                    string strtmp = "";
                    if (!re.IsDBNull(re.GetOrdinal("NAME")))
                    {
                        strtmp = re.GetString("NAME");
                        lstName.Add(strtmp);
                    }
                }
                re.Close();
            }
            catch (System.Exception ex)
            {
            }
            return lstName.Count > 0;
        }

        /// <summary>
        /// Works like the per-well overload but without a WELLID filter, so a name used by several
        /// wells appears once.
        /// </summary>
        public override bool getConclusionName(ref List<string> lstName)
        {
            if (!m_bConnected)
            {
                return false;
            }
            if (lstName == null)
            {
                return false;
            }
            lstName.Clear();
            try
            {
                string strTable = "well_interpet_conclusion" + m_strProjectID;
                string strSql = "select distinct NAME from " + strTable;
                MySqlCommand refCommand = m_refConn.CreateCommand();
                refCommand.CommandText = strSql;
                MySqlDataReader re = refCommand.ExecuteReader();
                while (re.Read())
                {
                    string strtmp = "";
                    if (!re.IsDBNull(re.GetOrdinal("NAME")))
                    {
                        strtmp = re.GetString("NAME");
                        lstName.Add(strtmp);
                    }
                }
                re.Close();
            }
            catch (System.Exception ex)
            {
            }
            return lstName.Count > 0;
        }


        //判断指定的井是否存在指定的结论名
        public override bool isExistedConclusion(int nWellID, string strName)
        {
            // Reports whether the well has at least one row named strName. No connection or any
            // exception gives false.
            if (!m_bConnected)
            {
                return false;
            }
            bool bState = false;
            try
            {
                 MySqlCommand Command = m_refConn.CreateCommand();
                string strSql = "select count(*) as RecNum from well_interpet_conclusion"+ m_strProjectID+" where WELLID = " + nWellID.ToString() + " and NAME=@NAME";
                Command.CommandText = strSql;
                Command.Parameters.Add("@NAME", strName);
                MySqlDataReader rePro = Command.ExecuteReader();
                // count(*) always returns exactly one row, so this loop runs once, and bState
                // becomes true when the count is above zero.
                while (rePro.Read())
                {
                    int nRecNumber = Convert.ToInt32(rePro.GetString("RecNum"));
                    bState = nRecNumber > 0;
                }
                rePro.Close();
            }
            catch (System.Exception ex)
            {
             
            }
            return bState;
        }
        //结论重命名
        public override bool renameConclusion(int nWellID, string strOldName, string strNewName)
        {
            // Renames every row of the well whose NAME equals strOldName. There is no connection
            // check, and true is returned whenever the update runs, even if it matched no row.
            try
            {
                string strSql ="update well_interpet_conclusion"+m_strProjectID+" set NAME=@NEWNAME where WELLID = " + nWellID.ToString() + " and NAME=@OLDNAME";
                MySqlCommand Command = new MySqlCommand(strSql, m_refConn);
                Command.Parameters.Add("@NEWNAME", strNewName);
                Command.Parameters.Add("@OLDNAME", strOldName);
                Command.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception ex)
            {
                string strMsg = ex.Message;
                return false;
            }
        }
        //删除结论
        /*
         * 参数
         * nWellID:指定的井号
         * strName:结论名
         *
         * */
        public override bool deleteConclusion(int nWellID, string strName)
        {
            // Deletes every row of the named conclusion for this well. It returns true once the
            // statement runs, whether or not any row existed, and false on an exception.
            if (!m_bConnected)
            {
                return false;
            }
            try
            {
                string strTable = "well_interpet_conclusion" + m_strProjectID;
                string strSql = "delete from " + strTable + " where NAME=@NAME and WELLID=" + nWellID;
                MySqlCommand Command = m_refConn.CreateCommand();
                Command.CommandText = strSql;
                Command.Parameters.Add("@NAME", strName);
                Command.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        //保存结论
        /*
         * 参数说明
         * nWellID: 井号
         * strName:结论名
         * lstData:结论记录
         * */
        public override bool saveConclusionData(int nWellID, string strName, ref List<gw_well_conclusion_data> lstData)
        {
            // Replaces the well's rows for strName with lstData. A null or empty list returns
            // false before anything is deleted, so this method cannot be used to clear a
            // conclusion.
            if (lstData == null)
            {
                return false;
            }
            if (lstData.Count == 0)
            {
                return false;
            }
            string strTable = "well_interpet_conclusion" + m_strProjectID;
            MySqlTransaction myTrans = null;
            try
            {
                // The transaction starts before the old rows are removed, so that the inserts
                // below commit or roll back together.
                myTrans = m_refConn.BeginTransaction();
                //先删除该井的结论记录
                deleteConclusion(nWellID, strName);

                MySqlCommand Command = new MySqlCommand();
                Command.Connection = m_refConn;
                Command.Transaction = myTrans;
                for (int i = 0; i < lstData.Count; i++)
                {
                    // Every item's well ID and name are overwritten in place. The caller's objects
                    // carry nWellID and strName after the call, even if saving fails.
                    lstData[i].m_nWellID = nWellID;
                    lstData[i].m_strName = strName;
                    string strSql = "Insert into " + strTable + "(WELLID,NAME,SERIAL,CONCLUSIONCODE, COLOR, TOPTVD,BOTTOMTVD,TOPMD,BOTTOMMD,VERSION,CONCLUSIONDESC,UNIT,RESULTTYPE,RESULTMAPID)values(@WELLID,@NAME,@SERIAL,@CONCLUSIONCODE,@COLOR,@TOPTVD,@BOTTOMTVD,@TOPMD,@BOTTOMMD,@VERSION,@CONCLUSIONDESC,@UNIT,@RESULTTYPE,@RESULTMAPID)";
                    Command.CommandText = strSql;
                    // Parameters are cleared on each pass because one command object is reused.
                    // Without this, adding "@WELLID" again would put a second parameter of the
                    // same name on the command.
                    Command.Parameters.Clear();
                    Command.Parameters.Add("@WELLID", lstData[i].m_nWellID);
                    Command.Parameters.Add("@NAME", lstData[i].m_strName);
                    Command.Parameters.Add("@SERIAL", lstData[i].m_nSerial);
                    Command.Parameters.Add("@CONCLUSIONCODE", lstData[i].m_nConclusionCode);
                    // The color is stored as Color.Name, which getConclusionData turns back into a
                    // Color, either by name or as hexadecimal ARGB.
                    Command.Parameters.Add("@COLOR", lstData[i].m_refColor.Name);
                    Command.Parameters.Add("@TOPTVD", lstData[i].m_fTopTVD);
                    Command.Parameters.Add("@BOTTOMTVD", lstData[i].m_fBottomTVD);
                    Command.Parameters.Add("@TOPMD", lstData[i].m_fTopMD);
                    Command.Parameters.Add("@BOTTOMMD", lstData[i].m_fBottomMD);
                    Command.Parameters.Add("@VERSION", lstData[i].m_strVersion);
                    Command.Parameters.Add("@CONCLUSIONDESC", lstData[i].m_strDesc);
                    Command.Parameters.Add("@UNIT", lstData[i].m_nUnitCode);
                    Command.Parameters.Add("@RESULTTYPE", lstData[i].m_nResultType);
                    Command.Parameters.Add("@RESULTMAPID", lstData[i].m_nResultMapID);
                    Command.ExecuteNonQuery();
                }
                // The commit comes only after every row is inserted. An exception in any insert
                // lands in a catch that rolls back the whole save.
                myTrans.Commit();
                return true;
            }
            catch (MySqlException ex)
            {
                // Rollback runs only when BeginTransaction succeeded. myTrans stays null when
                // starting the transaction itself threw.
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                // The message is kept only in a local variable, so the caller sees nothing but
                // false.
                string strMsg = ex.Message;
                return false;
            }
            catch (System.Exception ex1)
            {
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                string strMsg = ex1.Message;
                return false;

            }

        }
        //获取结论数据
        /*
         参数
         nWwellID:井号
         strName:结论名
         lstData:返回的结论数据
         */
        public override bool getConclusionData(int nWellID, string strName, ref List<gw_well_conclusion_data> lstData)
        {
            // Reads one well's rows for strName, left-joined to the project's symbol configuration
            // table on CONCLUSIONCODE = CODE. Rows whose code has no configuration entry are still
            // returned. No m_bConnected check is made.
            if (lstData == null)
            {
                return false;
            }
            lstData.Clear();
            MySqlDataReader re = null;
            try
            {
                string strTable = "well_interpet_conclusion" + m_strProjectID;
                string typeTable = "interpconclstandardsymbolconfig" + m_strProjectID;
                MySqlCommand refCommand = m_refConn.CreateCommand();
                // The conclusion name is matched on a.NAME, the conclusion table's own column. The
                // well ID is formatted into the text as a number.
                string strSql = string.Format("select * from {0}  a left join {1} b on a.CONCLUSIONCODE = b.CODE where WELLID={2} and a.NAME=@NAME", strTable, typeTable, nWellID);
                refCommand.CommandText = strSql;
                refCommand.Parameters.Add("@NAME", strName);
                re = refCommand.ExecuteReader();
                while (re.Read())
                {
                    gw_well_conclusion_data datatmp = new gw_well_conclusion_data();
                    // Each field is set only when its column is non-null, so a null column leaves
                    // the value gw_well_conclusion_data starts with.
                    if (!re.IsDBNull(re.GetOrdinal("ID")))
                    {
                        datatmp.m_nID = re.GetInt32("ID");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("WELLID")))
                    {
                        datatmp.m_nWellID = re.GetInt32("WELLID");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("NAME")))
                    {
                        datatmp.m_strName = re.GetString("NAME");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("SERIAL")))
                    {
                        datatmp.m_nSerial = re.GetInt32("SERIAL");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("CONCLUSIONCODE")))
                    {
                        datatmp.m_nConclusionCode = re.GetInt32("CONCLUSIONCODE");
                    }
                    // The color follows the same name-or-hex rule as the polygon colors, and a
                    // null color becomes black.
                    if (!re.IsDBNull(re.GetOrdinal("COLOR")))
                    {
                        string colortmp = re.GetString("COLOR");
                        Color colorTmp = Color.FromName(colortmp);
                        if (!colorTmp.IsKnownColor)
                        {
                            int nValue = int.Parse(colortmp, System.Globalization.NumberStyles.HexNumber);
                            colorTmp = Color.FromArgb(nValue);
                        }
                        datatmp.m_refColor = colorTmp;
                    }
                    else
                    {
                        datatmp.m_refColor = Color.Black;
                    }
                    if (!re.IsDBNull(re.GetOrdinal("TOPTVD")))
                    {
                        datatmp.m_fTopTVD = re.GetFloat("TOPTVD");

                    }
                    if (!re.IsDBNull(re.GetOrdinal("BOTTOMTVD")))
                    {
                        datatmp.m_fBottomTVD = re.GetFloat("BOTTOMTVD");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("TOPMD")))
                    {
                        datatmp.m_fTopMD = re.GetFloat("TOPMD");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("BOTTOMMD")))
                    {
                        datatmp.m_fBottomMD = re.GetFloat("BOTTOMMD");
                    }
                   
                    if (!re.IsDBNull(re.GetOrdinal("VERSION")))
                    {
                        datatmp.m_strVersion = re.GetString("VERSION");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("CONCLUSIONDESC")))
                    {
                        datatmp.m_strDesc = re.GetString("CONCLUSIONDESC");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("UNIT")))
                    {
                        datatmp.m_nUnitCode = re.GetInt32("UNIT");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("RESULTTYPE")))
                    {
                        datatmp.m_nResultType = re.GetInt32("RESULTTYPE");
                    }
                    if (!re.IsDBNull(re.GetOrdinal("RESULTMAPID")))
                    {
                        datatmp.m_nResultMapID = re.GetInt32("RESULTMAPID");
                    }
                   
                    // A depth of -1 marks a missing value. A missing MD or TVD is copied from its
                    // counterpart when that one is present: TOPMD -1 with TOPTVD 1520.5 gives both
                    // 1520.5. When both are -1, both stay -1.
                    if (datatmp.m_fTopMD == -1 && datatmp.m_fTopTVD != -1)
                    {
                        datatmp.m_fTopMD = datatmp.m_fTopTVD;                    
                    }
                    if (datatmp.m_fTopTVD == -1 && datatmp.m_fTopMD != -1)
                    {
                        datatmp.m_fTopTVD = datatmp.m_fTopMD;
                    }
                    if (datatmp.m_fBottomMD == -1 && datatmp.m_fBottomTVD != -1)
                    {
                        
                        datatmp.m_fBottomMD = datatmp.m_fBottomTVD;
                    }
                    if (datatmp.m_fBottomTVD == -1 && datatmp.m_fBottomMD != -1)
                    {
                        datatmp.m_fBottomTVD = datatmp.m_fBottomMD;
                    }
                    lstData.Add(datatmp);
                }
                re.Close();
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                // Closing in finally also frees m_refConn when a row fails to convert, such as a
                // COLOR string that is neither a known name nor hex.
                if (re != null)
                    re.Close();
            }
            return lstData.Count > 0;
        }

        //获取井测试名称列表
        public override bool getWellSiteAttributeName(ref List<string> lstName)
        {
            // Lists the distinct attribute names in the project's well_site_attributes table
            // across all wells, skipping null names.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstName == null)
            {
                return false;
            }
            lstName.Clear();
            try
            {
                string strTable = "well_site_attributes" + m_strProjectID;
                string strSql = "select distinct NAME from " + strTable;
                MySqlCommand refCommand = m_refConn.CreateCommand();
                refCommand.CommandText = strSql;
                MySqlDataReader re = refCommand.ExecuteReader();
                while (re.Read())
                {
                    string strtmp = "";
                    if (!re.IsDBNull(re.GetOrdinal("NAME")))
                    {
                        strtmp = re.GetString("NAME");
                        lstName.Add(strtmp);
                    }
                }
                re.Close();

            }
            catch (System.Exception ex)
            {
            }
            return lstName.Count > 0;
        }

        //获取井测试数据
        public override bool getWellSiteAttribute(int nWellID, ref List<gw_wellsite_attribute> lstData)
        {
            // Reads every attribute row of one well. This table uses lower-case column names such
            // as well_id and log_curve_id.
            if (!m_bConnected)
            {
                return false;
            }
            if (lstData == null)
            {
                return false;
            }
            lstData.Clear();
            try
            {
                MySqlCommand refCommand = m_refConn.CreateCommand();
                string strSql = "select * from well_site_attributes" + m_strProjectID + " where well_id=" + nWellID.ToString();
                refCommand.CommandText = strSql;
                MySqlDataReader re = refCommand.ExecuteReader();
                while (re.Read())
                {
                    // gw_wellsite_attribute is filled field by field without new and then added,
                    // so it is a value type and the list stores a copy. The compiler accepts the
                    // Add only because each path assigns every field.
                    gw_wellsite_attribute attributeT;
                    if (re.IsDBNull(re.GetOrdinal("id")))
                    {
                        // A null id becomes -1 rather than 0, and the same rule applies to well_id
                        // and log_curve_id below.
                        attributeT.m_nID = -1;
                    }
                    else
                    {
                        attributeT.m_nID = re.GetInt32("id");
                    }
                    if (re.IsDBNull(re.GetOrdinal("well_id")))
                    {
                        attributeT.m_nWellID = -1;
                    }
                    else
                    {
                        attributeT.m_nWellID = re.GetInt32("well_id");
                    }
                    if (re.IsDBNull(re.GetOrdinal("log_curve_id")))
                    {
                        attributeT.m_nLogID = -1;
                    }
                    else
                    {
                        attributeT.m_nLogID = re.GetInt32("log_curve_id");
                    }
                    // name has no null check, so a null name throws and ends the read, keeping
                    // only the earlier rows in lstData.
                    attributeT.m_strName = re.GetString("name");
                    if (re.IsDBNull(re.GetOrdinal("description")))
                    {
                        attributeT.m_strDesc = "";
                    }
                    else
                    {
                        attributeT.m_strDesc = re.GetString("description");
                    }
                    // A null value becomes 0.
                    if (re.IsDBNull(re.GetOrdinal("value")))
                    {
                        attributeT.m_fValue = 0;
                    }
                    else
                    {
                        attributeT.m_fValue = re.GetFloat("value");
                    }
                    lstData.Add(attributeT);
                }
                re.Close();

            }
            catch (System.Exception ex)
            {
            }
            return lstData.Count > 0;
        }

        //获取结论类型
        public override bool getConclusionType(ref List<gw_conclusion_type> lstData)
        {
            // Reads conclusion types from conclusion_type, a table without the project suffix, so
            // every project reads the same rows. No connection check is made.
            if (lstData == null)
            {
                return false;
            }
            lstData.Clear();
            try
            {
                string strSql = "select * from conclusion_type";
                MySqlCommand refCommand = m_refConn.CreateCommand();
                refCommand.CommandText = strSql;
                MySqlDataReader re = refCommand.ExecuteReader();
                while (re.Read())
                {
                    gw_conclusion_type pType;
                    pType = new gw_conclusion_type();
                    // A row is added only when both id and codeid are non-null. A row missing
                    // either one is dropped, even though its name and description may already have
                    // been read.
                    if (!re.IsDBNull(re.GetOrdinal("id")))
                    {
                        pType.m_nID = re.GetInt32("id");
                        if (re.IsDBNull(re.GetOrdinal("name")))
                        {
                            pType.m_strName = "";
                        }
                        else
                        {
                            pType.m_strName = re.GetString("name");
                        }
                        if (re.IsDBNull(re.GetOrdinal("describ")))
                        {
                            pType.m_strDesc = "";
                        }
                        else
                        {
                            pType.m_strDesc = re.GetString("describ");
                        }
                        // code基数
                        if (!re.IsDBNull(re.GetOrdinal("codeid")))
                        {
                            pType.m_nCodeID = re.GetInt32("codeid");
                            lstData.Add(pType);
                        }

                    }
                }
                re.Close();
            }
            catch (System.Exception ex)
            {
            }
            return lstData.Count > 0;
        }
        //获取指定类型的解释符号配置集合
        public override bool getConclusionGroup(int nType, ref List<string> lstGroup)
        {
            // Lists the distinct symbol group names of one type. With an empty m_strProjectID the
            // method returns false instead of querying a table named without a suffix.
            if (lstGroup == null || m_strProjectID.Length == 0)
            {
                return false;
            }
            lstGroup.Clear();
            try
            {
                string strTable = "InterpConclStandardSymbolConfig" + m_strProjectID;
                // nType is formatted into the SQL as a number.
                string strSql = string.Format("select distinct GROUPNAME from {0} where TYPE={1}", strTable, nType);
                MySqlCommand refCommand = m_refConn.CreateCommand();
                refCommand.CommandText = strSql;
                MySqlDataReader re = refCommand.ExecuteReader();
                while (re.Read())
                {
                    if (!re.IsDBNull(re.GetOrdinal("GROUPNAME")))
                    {
                        lstGroup.Add(re.GetString("GROUPNAME"));
                    }
                }
                re.Close();

            }
            catch (System.Exception ex)
            {
            }
            return lstGroup.Count > 0;
        }
        //保存结论符号配置
        public override bool saveConclusionClass(ref List<gw_well_conclusion_class> lstData)
        {
            // Replaces the project's whole symbol configuration table with lstData. A null or
            // empty list returns false before anything is deleted.
            if (lstData == null)
            {
                return false;
            }
            if (lstData.Count == 0)
            {
                return false;
            }
            string strErr = "";
            string strTable = "InterpConclStandardSymbolConfig" + m_strProjectID;
            MySqlTransaction myTrans = null;
            try
            {

                // One command is reused for the delete and for every insert. It is bound to the
                // transaction, so they commit or roll back as one.
                MySqlCommand Command = new MySqlCommand();
                Command.Connection = m_refConn;
                // 在事务中清空旧配置（truncate 会隐式提交，不能回滚）
                myTrans = m_refConn.BeginTransaction();
                Command.Transaction = myTrans;
                // Every existing row is removed, not only those of the groups being saved, so
                // lstData must hold the complete configuration.
                Command.CommandText = "delete from " + strTable;
                Command.ExecuteNonQuery();
                string strSql = "";
                for (int i = 0; i < lstData.Count; i++)
                {
                    // An ID of -1 marks an entry not yet stored, and its insert omits CODEID,
                    // leaving that column to the table. Any other ID is written as CODEID, so
                    // existing entries keep their code ID.
                    if (lstData[i].ID == -1)
                    {
                        strSql = "Insert into " + strTable + "(NAME, COLOR, DESCRIPTION,TYPE,TYPE_SUBID,FILL_STYLE,CODE,GROUPNAME,MATH)values(@NAME,@COLOR,@DESCRIPTION,@TYPE,@TYPE_SUBID,@FILL_STYLE,@CODE,@GROUPNAME,@MATH)";
                    }
                    else
                    {
                        strSql = "Insert into " + strTable + "(CODEID,NAME, COLOR, DESCRIPTION,TYPE,TYPE_SUBID,FILL_STYLE,CODE,GROUPNAME,MATH)values(@CODEID,@NAME,@COLOR,@DESCRIPTION,@TYPE,@TYPE_SUBID,@FILL_STYLE,@CODE,@GROUPNAME,@MATH)";
                    }
                    Command.CommandText = strSql;
                    Command.Parameters.Clear();
                    if (lstData[i].ID != -1)
                    {
                        Command.Parameters.Add("@CODEID", lstData[i].ID);
                    }
                    Command.Parameters.Add("@NAME", lstData[i].Name);
                    Command.Parameters.Add("@COLOR", lstData[i].Color.Name);
                    Command.Parameters.Add("@DESCRIPTION", lstData[i].Description);
                    Command.Parameters.Add("@TYPE", lstData[i].Type);
                    Command.Parameters.Add("@TYPE_SUBID", lstData[i].Type_SubID);
                    // The fill pattern image is stored as the bytes returned by
                    // GW_UtilInterface.ImageToBytes. A missing image passes a null parameter
                    // value.
                    if (lstData[i].FillStyle != null)
                    {
                        Command.Parameters.Add("@FILL_STYLE", GW_UtilInterface.ImageToBytes(lstData[i].FillStyle));
                    }
                    else
                    {
                        Command.Parameters.Add("@FILL_STYLE", (object)null);
                    }
                    Command.Parameters.Add("@CODE", lstData[i].Code);
                    Command.Parameters.Add("@GROUPNAME", lstData[i].GroupName);
                    Command.Parameters.Add("@MATH", lstData[i].Math);
                    Command.ExecuteNonQuery();
                }
                myTrans.Commit();
                return true;
            }
            catch (MySqlException ex)
            {
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                // The error text stays local, so callers see only false, with the deletion and
                // inserts rolled back.
                strErr = ex.Message;
                return false;
            }
            catch (System.Exception ex1)
            {
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                strErr = ex1.Message;
                return false;

            }

        }
        #endregion
    }
}
