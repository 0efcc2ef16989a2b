/*
 * Stores and loads two kinds of per-project records through MySQL: deep-learning model
 * descriptions in the table "dl_model" plus the project id, and cross-plot polygons in
 * "crossplotpolygon" plus the project id. It also has one update of a seismic interpretation-group
 * table. Every method shares the open connection m_refConn, and most also check the flag
 * m_bConnected and use the suffix m_strProjectID. New record ids come from getNextID before
 * inserting. Failures are caught and reported only as false or -1. Each list reader clears the
 * caller's list, refills it, and returns true only when at least one row was added.
 * modifyCrossPlotPolygon depends on deleteCrossPlotPolygon and addCrossPlotPolygon keeping the
 * same polygon id.
 */
using System;
using GW_Util;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.Data;
using MySql.Data.MySqlClient;
using System.Drawing;
namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// Inserts one model row into the current project's dl_model table. objInfo is passed by
        /// ref because its type is a struct, so the caller only sees the allocated id through this
        /// reference. Returns false if not connected, if no id could be obtained, or if the insert
        /// throws.
        /// </summary>
        public override bool addDeepLearnModel(ref gw_deeplearn_model_info objInfo)
        {
            if ( !m_bConnected )
                return false;

            // -1 marks "no id yet". It stays -1 when getNextID returns null or text that is not an
            // integer, and that makes the method give up before touching the database.
            int newModelID = -1;
            string strTableName = "dl_model" + m_strProjectID;

            string strError = "";
            string strResult = getNextID(strTableName, out strError);
            if (strResult != null)
            {
                if ( !int.TryParse( strResult,out newModelID)) 
                    newModelID = -1;
            }

            if (newModelID == -1)
                return false;

            // The new id is written into objInfo before the insert runs, so after a failed insert
            // the caller's struct still holds that id even though false is returned.
            objInfo.m_nModelID = newModelID;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The table name is built by concatenation and every value is bound as a
                // parameter. The column order must match the @names added below, and the same
                // columns are read back by getDeepLearnModelInfo.
                cmd.CommandText = "insert into " + strTableName + "(id, name, category, source,normalization,normalization_min,normalization_max,input_dim0,input_dim1,input_dim2,path) values(@id, @name, @category, @source,@normalization,@normalization_min,@normalization_max,@input_dim0,@input_dim1,@input_dim2, @path)";

                cmd.Parameters.Add(new MySqlParameter("@id", objInfo.m_nModelID));
                cmd.Parameters.Add(new MySqlParameter("@name", objInfo.m_strName));
                cmd.Parameters.Add(new MySqlParameter("@category", objInfo.m_strCategory));
                cmd.Parameters.Add(new MySqlParameter("@source", objInfo.m_strSource));

                cmd.Parameters.Add(new MySqlParameter("@normalization", objInfo.m_strNormMethod));
                cmd.Parameters.Add(new MySqlParameter("@normalization_min", objInfo.m_fNormMin));
                cmd.Parameters.Add(new MySqlParameter("@normalization_max", objInfo.m_fNormMax));

                cmd.Parameters.Add(new MySqlParameter("@input_dim0", objInfo.m_strDimension0));
                cmd.Parameters.Add(new MySqlParameter("@input_dim1", objInfo.m_strDimension1));
                cmd.Parameters.Add(new MySqlParameter("@input_dim2", objInfo.m_strDimension2));

                cmd.Parameters.Add(new MySqlParameter("@path", objInfo.m_strPath));
                

                // The affected-row count is not checked; reaching this line without an exception
                // counts as success.
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception ex)
            {
                // Any exception, including a duplicate id or a missing table, is swallowed and
                // reported only as false.
                return false;

            }

        }

        /// <summary>
        /// Fills lstCategory with each distinct category in the current project's model table. A
        /// null list or no connection gives false without touching the list.
        /// </summary>
        public override bool getDeppLearnModelCategory(ref List<string> lstCategory)
        {
            if (!m_bConnected)
                return false;

            if (lstCategory == null)
                return false;

            lstCategory.Clear();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                String strSQL = String.Format("select distinct category from dl_model{0}", m_strProjectID);
                cmd.CommandText = strSQL;
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                   
                    // GetString on a NULL category throws, which ends the loop through the empty
                    // catch; categories read before that row stay in the list.
                    string strName = reader.GetString("category");

                    lstCategory.Add(strName);

                }

                reader.Close();

            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            // An empty table and a failed query both give false, so callers cannot tell the two
            // apart.
            return lstCategory.Count > 0;
        }


        /// <summary>
        /// Same pattern as the category lookup, but it lists the distinct sources under one
        /// category, which is passed as a parameter. For example, category "A" with rows having
        /// sources s1, s1 and s2 yields [s1, s2].
        /// </summary>
        public override bool getDeepLearnModelSource(string strCategory, ref List<string> lstSource)
        {
            if (!m_bConnected)
                return false;

            if (lstSource == null)
                return false;

            lstSource.Clear();
            MySqlDataReader reader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                String strSQL = String.Format("select distinct source from dl_model{0} where category=@category", m_strProjectID);
                cmd.CommandText = strSQL;
                cmd.Parameters.Add(new MySqlParameter("@category", strCategory));
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {

                    string strName = reader.GetString("source");

                    lstSource.Add(strName);

                }

                reader.Close();

            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return lstSource.Count > 0;
        }

        /// <summary>
        /// Loads every model row whose category and source both match, for the current project.
        /// Each row is turned into a gw_deeplearn_model_info and appended to lstInfo.
        /// </summary>
        public override bool getDeepLearnModelInfo(string strCategory, string strSource, ref List<gw_deeplearn_model_info> lstInfo)
        {
            if (!m_bConnected)
                return false;

            if (lstInfo == null)
                return false;

            lstInfo.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                String strSQL = String.Format("select * from dl_model{0} where category=@category and source=@source", m_strProjectID);
                cmd.CommandText = strSQL;
                cmd.Parameters.Add(new MySqlParameter("@category", strCategory));
                cmd.Parameters.Add(new MySqlParameter("@source", strSource));
                MySqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // The struct is declared without new, so C# requires every field to be
                    // assigned before Add. That is why every column branch below sets a default
                    // for NULL: an empty string for text and 0 for floats.
                    gw_deeplearn_model_info info;
                    // id is read without a NULL check; a NULL id throws, and the outer catch ends
                    // the read with the rows gathered so far.
                    info.m_nModelID = reader.GetInt32("id");
                    

                    if (reader.IsDBNull(reader.GetOrdinal("name")))
                        info.m_strName = "";
                    else
                     info.m_strName = reader.GetString("name");

                    if (reader.IsDBNull(reader.GetOrdinal("category")))
                        info.m_strCategory = "";
                    else
                        info.m_strCategory = reader.GetString("category");

                    if (reader.IsDBNull(reader.GetOrdinal("source")))
                        info.m_strSource = "";
                    else
                        info.m_strSource = reader.GetString("source");

                    if (reader.IsDBNull(reader.GetOrdinal("normalization")))
                        info.m_strNormMethod = "";
                    else
                        info.m_strNormMethod = reader.GetString("normalization");

                    if (reader.IsDBNull(reader.GetOrdinal("normalization_min")))
                        info.m_fNormMin = 0;
                    else
                        info.m_fNormMin = reader.GetFloat("normalization_min");

                    if (reader.IsDBNull(reader.GetOrdinal("normalization_max")))
                        info.m_fNormMax = 0;
                    else
                        info.m_fNormMax = reader.GetFloat("normalization_max");

                    if (reader.IsDBNull(reader.GetOrdinal("input_dim0")))
                        info.m_strDimension0 = "";
                    else
                        info.m_strDimension0 = reader.GetString("input_dim0");

                    if (reader.IsDBNull(reader.GetOrdinal("input_dim1")))
                        info.m_strDimension1 = "";
                    else
                        info.m_strDimension1 = reader.GetString("input_dim1");

                    if (reader.IsDBNull(reader.GetOrdinal("input_dim2")))
                        info.m_strDimension2 = "";
                    else
                        info.m_strDimension2 = reader.GetString("input_dim2");

                    if (reader.IsDBNull(reader.GetOrdinal("path")))
                        info.m_strPath = "";
                    else
                        info.m_strPath = reader.GetString("path");
                     lstInfo.Add(info);
                }

                // On an exception this Close is skipped and the reader is not closed here, unlike
                // the readers in the category and source lookups, which close in a finally block.
                reader.Close();

            }
            catch (System.Exception ex)
            {
            }

            // true only if at least one matching row was read, even if a later row threw.
            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Same row mapping as the overload above, but it reads every row of dl_model for the given
        /// nProjectID instead of m_strProjectID, with no category or source filter.
        /// </summary>
        public override bool getDeepLearnModelInfo(int nProjectID, ref List<gw_deeplearn_model_info> lstInfo)
        {

            if (!m_bConnected)
                return false;

            if (lstInfo == null)
                return false;

            lstInfo.Clear();
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The project id is formatted straight into the table name, so nProjectID 7 reads
                // from dl_model7.
                String strSQL = String.Format("select * from dl_model{0}", nProjectID);
                cmd.CommandText = strSQL;
                MySqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    gw_deeplearn_model_info info;
                    info.m_nModelID = reader.GetInt32("id");


                    if (reader.IsDBNull(reader.GetOrdinal("name")))
                        info.m_strName = "";
                    else
                        info.m_strName = reader.GetString("name");

                    if (reader.IsDBNull(reader.GetOrdinal("category")))
                        info.m_strCategory = "";
                    else
                        info.m_strCategory = reader.GetString("category");

                    if (reader.IsDBNull(reader.GetOrdinal("source")))
                        info.m_strSource = "";
                    else
                        info.m_strSource = reader.GetString("source");

                    if (reader.IsDBNull(reader.GetOrdinal("normalization")))
                        info.m_strNormMethod = "";
                    else
                        info.m_strNormMethod = reader.GetString("normalization");

                    if (reader.IsDBNull(reader.GetOrdinal("normalization_min")))
                        info.m_fNormMin = 0;
                    else
                        info.m_fNormMin = reader.GetFloat("normalization_min");

                    if (reader.IsDBNull(reader.GetOrdinal("normalization_max")))
                        info.m_fNormMax = 0;
                    else
                        info.m_fNormMax = reader.GetFloat("normalization_max");

                    if (reader.IsDBNull(reader.GetOrdinal("input_dim0")))
                        info.m_strDimension0 = "";
                    else
                        info.m_strDimension0 = reader.GetString("input_dim0");

                    if (reader.IsDBNull(reader.GetOrdinal("input_dim1")))
                        info.m_strDimension1 = "";
                    else
                        info.m_strDimension1 = reader.GetString("input_dim1");

                    if (reader.IsDBNull(reader.GetOrdinal("input_dim2")))
                        info.m_strDimension2 = "";
                    else
                        info.m_strDimension2 = reader.GetString("input_dim2");


                    if (reader.IsDBNull(reader.GetOrdinal("path")))
                        info.m_strPath = "";
                    else
                        info.m_strPath = reader.GetString("path");
                    lstInfo.Add(info);
                }

                reader.Close();

            }
            catch (System.Exception ex)
            {
            }

            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Replaces the path of one model row in the table of the given project. Unlike the other
        /// methods, it does not check m_bConnected; a closed connection surfaces as an exception
        /// and gives false.
        /// </summary>
        public override bool updateDeepLearnModelPath(int nProjectID, int nID, string strPath)
        {
            try
            {
                // The ids are formatted into the SQL text and the path is bound as a parameter.
                // The result is true even when no row has that id.
                string strSQL = string.Format("update dl_model{0} set path=@path where id = {1}", nProjectID, nID);

                MySqlCommand cmd = new MySqlCommand(strSQL, m_refConn);
                cmd.Parameters.Add(new MySqlParameter("@path", strPath));
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                string msg = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the model row with this id from the current project's table. It returns true
        /// whether or not a row existed, because the affected count is ignored.
        /// </summary>
        public override bool deleteDeepLearnModel(int nModelID)
        {
            if (!m_bConnected)
                return false;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                String strSQL = "delete from dl_model" + m_strProjectID + " where id="+ nModelID.ToString();

                cmd.CommandText = strSQL;

                cmd.ExecuteNonQuery();


                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 下一个深度学习模型ID，与 addDeepLearnModel 取ID的方式相同
        /// </summary>
        public override int getNextDeepLearnModelID()
        {
            if (!m_bConnected)
                return -1;

            int nModelID = -1;
            string strError = "";
            string strResult = getNextID("dl_model" + m_strProjectID, out strError);
            // A null result or non-numeric text from getNextID becomes -1, the same failure value
            // used when not connected.
            if (strResult == null || !int.TryParse(strResult, out nModelID))
                return -1;
            return nModelID;
        }

        /// <summary>
        /// Checks whether any model in the current project already uses this exact name, compared
        /// by the database's own string comparison.
        /// </summary>
        public override bool isExistedDeepLearnModel(string strModelName)
        {
            if (!m_bConnected)
                return false;

            bool bHave = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                String strSQL = String.Format("select count(*) as RecNum from dl_model{0} where name=@name", m_strProjectID);
                cmd.CommandText = strSQL;
                cmd.Parameters.Add(new MySqlParameter("@name", strModelName));
                MySqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // count(*) always returns exactly one row, so the loop runs once. The value is
                    // read as text and converted, so 0 gives false and any positive count gives
                    // true.
                    int nCount = Convert.ToInt32(reader.GetString("RecNum"));

                    bHave = (nCount > 0);

                }

                reader.Close();

            }
            catch (System.Exception ex)
            {
            }

            // A query failure is swallowed, so an error reads the same as "name not found".
            return bHave;
        }

        /// <summary>
        /// Sets a new name on one model by id. It does not check for duplicates; callers that need
        /// unique names can test first with isExistedDeepLearnModel.
        /// </summary>
        public override bool renameDeepLearnModel(int nModelID, string strNewName)
        {
            if (!m_bConnected)
                return false;

            try
            {

                string strSQL = string.Format("update dl_model{0} set name=@name where id={1}", m_strProjectID, nModelID);
                MySqlCommand cmd = new MySqlCommand(strSQL, m_refConn);
                cmd.Parameters.Add(new MySqlParameter("@name", strNewName));
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                return false;

            }
            return true;
        }
        /// <summary>
        /// Sets WELL_DATA_SOURCE for the interpretation group with this GROUPID, in the table whose
        /// name ends with sesmicID. Nothing is returned, so callers cannot see whether it worked.
        /// </summary>
        public override void updateSeismicIntpGroup(string sesmicID, string ow_source, string intpGroupID)
        {

            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;

                // Only MySqlException is caught below; any other exception propagates to the
                // caller.
                string strCMD = string.Format("UPDATE SEISMICINTPGROUP{0} SET  WELL_DATA_SOURCE =@source where GROUPID=@groupid", sesmicID);
                cmd.CommandText = strCMD;
                cmd.Parameters.Add(new MySqlParameter("@source", ow_source));
                cmd.Parameters.Add(new MySqlParameter("@groupid", intpGroupID));
                cmd.ExecuteNonQuery();
            }
            catch (MySql.Data.MySqlClient.MySqlException err)
            { string strErr = err.Message; }
        }

        /// <summary>
        /// Inserts a polygon and returns its id, or -1 on any failure. A polygon with m_nPolygonID
        /// -1 gets a fresh id from getNextID; any other id is kept as-is, which lets
        /// modifyCrossPlotPolygon re-insert under the old id.
        /// </summary>
        public override int addCrossPlotPolygon(gw_cross_polygon refPolygon)
        {
            if (!m_bConnected)
                return -1;

            if (refPolygon == null)
                return -1;

            // A polygon with no points is refused before any id is allocated, and its m_nPolygonID
            // is left unchanged.
            if (refPolygon.m_refPolygonData.Count == 0)
                return -1;

            int newPolyGonID = refPolygon.m_nPolygonID;
            string strTableName = "crossplotpolygon" + m_strProjectID;
            //先查询id
            if (refPolygon.m_nPolygonID == -1)
            {
                string strError = "";
                // If getNextID fails or returns non-numeric text, newPolyGonID becomes -1 and the
                // insert is skipped.
                string strResult = getNextID(strTableName, out strError);
                if (strResult != null)
                {
                    if (!int.TryParse(strResult, out newPolyGonID))
                        newPolyGonID = -1;
                }
            }

            else
            {
                newPolyGonID = refPolygon.m_nPolygonID;
            }

            if (newPolyGonID != -1)
            {

                // The id is stored on the polygon object before the insert, so callers see it
                // right away; the catch below resets it on failure.
                refPolygon.m_nPolygonID = newPolyGonID;

                try
                {
                    MySqlCommand cmd = m_refConn.CreateCommand();

                    cmd.CommandText = "insert into " + strTableName + "(POLYGON_GROUPNAME, POLYGON_NAME, POLYGON_ID, POINT_NUM,DATABLOB,MIN_X,MAX_X, MIN_Y,MAX_Y,LOG_X,LOG_Y,LINE_STYLE,LINE_COLOR,FILL_STYLE,FILL_COLOR) values(@POLYGON_GROUPNAME, @POLYGON_NAME, @POLYGON_ID, @POINT_NUM, @DATABLOB, @MIN_X, @MAX_X, @MIN_Y, @MAX_Y,@LOG_X,@LOG_Y,@LINE_STYLE,@LINE_COLOR,@FILL_STYLE,@FILL_COLOR)";

                    cmd.Parameters.Add(new MySqlParameter("@POLYGON_GROUPNAME", refPolygon.m_strGroupName));
                    cmd.Parameters.Add(new MySqlParameter("@POLYGON_NAME", refPolygon.m_strPolygonName));
                    cmd.Parameters.Add(new MySqlParameter("@POLYGON_ID", refPolygon.m_nPolygonID));

                    cmd.Parameters.Add(new MySqlParameter("@POINT_NUM", refPolygon.m_refPolygonData.Count));
                    cmd.Parameters.Add(new MySqlParameter("@MIN_X", refPolygon.m_fMinX));
                    cmd.Parameters.Add(new MySqlParameter("@MAX_X", refPolygon.m_fMaxX));
                    cmd.Parameters.Add(new MySqlParameter("@MIN_Y", refPolygon.m_fMinY));
                    cmd.Parameters.Add(new MySqlParameter("@MAX_Y", refPolygon.m_fMaxY));

                    cmd.Parameters.Add(new MySqlParameter("@LOG_X", refPolygon.m_strLogTypeX));
                    cmd.Parameters.Add(new MySqlParameter("@LOG_Y", refPolygon.m_strLogTypeY));
                    // Both style enums are bound directly. getCrossPlotPolygon reads them back
                    // with GetInt32 and casts them to DashStyle and GW_POLYGON_FILL_MODE.
                    cmd.Parameters.Add(new MySqlParameter("@LINE_STYLE", refPolygon.m_enumLineStyle));
                    // Colors are saved by Color.Name. A known color is stored as its name, such as
                    // "Red". A color made from ARGB values is stored as its hex ARGB text, such as
                    // "ff804020", which the reader parses back.
                    cmd.Parameters.Add(new MySqlParameter("@LINE_COLOR", refPolygon.m_objLineColor.Name));
                    cmd.Parameters.Add(new MySqlParameter("@FILL_STYLE", refPolygon.m_enumFillStyle));
                    cmd.Parameters.Add(new MySqlParameter("@FILL_COLOR", refPolygon.m_objFillColor.Name));

                    // Each point takes 8 bytes: a 4-byte float X followed by a 4-byte float Y.
                    // Three points need 4*3*2 = 24 bytes, with point i starting at byte 8*i.
                    byte[] byteData = new byte[4 * refPolygon.m_refPolygonData.Count * 2];
                    int idx = 0;
                    for (int i = 0; i < refPolygon.m_refPolygonData.Count; i++)
                    {


                        PointF pt = refPolygon.m_refPolygonData[i];
                        // BitConverter uses the machine's byte order. The reader decodes with
                        // BitConverter.ToSingle, so both sides must agree on it.
                        byte[] xBytes = BitConverter.GetBytes(pt.X);
                        for (int j = 0; j < xBytes.Length; j++)
                        {
                            byteData[idx] = xBytes[j];
                            idx++;
                        }

                        byte[] yBytes = BitConverter.GetBytes(refPolygon.m_refPolygonData[i].Y);
                        for (int j = 0; j < yBytes.Length; j++)
                        {
                            byteData[idx] = yBytes[j];
                            idx++;
                        }
                    }

                    cmd.Parameters.Add(new MySqlParameter("@DATABLOB", byteData));

                    cmd.ExecuteNonQuery();
                }
                catch (System.Exception ex)
                {
                    // On insert failure both the return value and the polygon's id become -1.
                    // modifyCrossPlotPolygon restores the id afterwards.
                    newPolyGonID = -1;
                    refPolygon.m_nPolygonID = -1;
                }
            }

            return newPolyGonID;
        }
        /// <summary>
        /// Deletes every polygon row with this POLYGON_ID in the current project. It returns true
        /// whether or not any row matched.
        /// </summary>
        public override bool deleteCrossPlotPolygon(int nID)
        {
            if (!m_bConnected)
                return false;

            try
            {

                MySqlCommand cmd = m_refConn.CreateCommand();
                String strName = "crossplotpolygon" + m_strProjectID;
                String strSQL = "delete from " + strName + " where POLYGON_ID=" + nID.ToString();

                cmd.CommandText = strSQL;
                cmd.ExecuteNonQuery();


                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Replaces a stored polygon by deleting the row with its current id and inserting it again
        /// inside one transaction. Because the id is not -1, addCrossPlotPolygon reuses it rather
        /// than allocating a new one.
        /// </summary>
        public override bool modifyCrossPlotPolygon(gw_cross_polygon refPolygon)
        {
            MySqlTransaction myTrans = null;
            try
            {
                myTrans = m_refConn.BeginTransaction();
                int nID = refPolygon.m_nPolygonID;
                // The delete result is ignored. If no row existed, the insert below still adds the
                // polygon.
                deleteCrossPlotPolygon(refPolygon.m_nPolygonID);
                // This can also return -1 when the polygon has no points, which rolls back the
                // delete and leaves the old row in place.
                int nRet = addCrossPlotPolygon(refPolygon);
                if (nRet == -1)
                {
                    //插入失败：回滚删除，多边形保留原ID
                    myTrans.Rollback();
                    // addCrossPlotPolygon sets m_nPolygonID to -1 when its insert throws, so the
                    // saved id is put back here.
                    refPolygon.m_nPolygonID = nID;
                    return false;
                }
                myTrans.Commit();
                return true;
            }
            catch (System.Exception)
            {
                // An exception thrown before BeginTransaction succeeds leaves myTrans null, so
                // there is nothing to roll back.
                if (myTrans != null)
                {
                    myTrans.Rollback();
                }
                return false;
            }
        }
        /// <summary>
        /// Loads every polygon of the current project into lstPolygon, decoding the point blob
        /// written by addCrossPlotPolygon.
        /// </summary>
        public override bool getCrossPlotPolygon(ref List<gw_cross_polygon> lstPolygon)
        {
            if (!m_bConnected)
                return false;

            if (lstPolygon == null)
                return false;

            MySqlDataReader reader = null;
            try
            {
                string strTable = "crossplotpolygon" + m_strProjectID;
                // The list is cleared inside the try, so after a failed query it stays empty and
                // the method returns false.
                lstPolygon.Clear();
                MySqlCommand cmd = m_refConn.CreateCommand();
                String strSQL = "select * from " + strTable;
                cmd.CommandText = strSQL;
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    gw_cross_polygon newPolygon = new gw_cross_polygon();

                    if (reader.IsDBNull(reader.GetOrdinal("POLYGON_GROUPNAME")))
                        newPolygon.m_strGroupName = "";
                    else
                        newPolygon.m_strGroupName = reader.GetString("POLYGON_GROUPNAME");

                    if (reader.IsDBNull(reader.GetOrdinal("POLYGON_NAME")))
                        newPolygon.m_strPolygonName = "";
                    else
                        newPolygon.m_strPolygonName = reader.GetString("POLYGON_NAME");
                    // POLYGON_ID has no NULL check; a NULL value throws and ends the whole read.
                    newPolygon.m_nPolygonID = reader.GetInt32("POLYGON_ID");

                    if (!reader.IsDBNull(reader.GetOrdinal("POINT_NUM")))
                    {
                        int nNum = reader.GetInt32("POINT_NUM");
                    }

                    // A NULL blob makes this cast throw, which stops the loop. Polygons added
                    // before that row stay in the list.
                    byte[] byteData = (byte[])reader["DATABLOB"];
                    // Rows whose blob is shorter than one 8-byte point are skipped entirely,
                    // bounds and styles included, and never added to the list.
                    if (byteData.Length >= 8)
                    {
                        // Whole points only: a 20-byte blob gives points at offsets 0 and 8, and
                        // the last 4 bytes are ignored.
                        for (int i = 0; i + 8 <= byteData.Length; i += 8)
                        {
                            float fX = BitConverter.ToSingle(byteData, i);
                            float fY = BitConverter.ToSingle(byteData, i + 4);
                            newPolygon.m_refPolygonData.Add(new PointF(fX, fY));
                        }


                        // Bounds are read from the stored columns, not recomputed from the points;
                        // a NULL bound becomes 0.
                        if (reader.IsDBNull(reader.GetOrdinal("MIN_X")))
                            newPolygon.m_fMinX = 0;
                        else
                            newPolygon.m_fMinX = reader.GetFloat("MIN_X");

                        if (reader.IsDBNull(reader.GetOrdinal("MAX_X")))
                            newPolygon.m_fMaxX = 0;
                        else
                            newPolygon.m_fMaxX = reader.GetFloat("MAX_X");

                        if (reader.IsDBNull(reader.GetOrdinal("MIN_Y")))
                            newPolygon.m_fMinY = 0;
                        else
                            newPolygon.m_fMinY = reader.GetFloat("MIN_Y");

                        if (reader.IsDBNull(reader.GetOrdinal("MAX_Y")))
                            newPolygon.m_fMaxY = 0;
                        else
                            newPolygon.m_fMaxY = reader.GetFloat("MAX_Y");


                        if (reader.IsDBNull(reader.GetOrdinal("LOG_X")))
                            newPolygon.m_strLogTypeX = "";
                        else
                            newPolygon.m_strLogTypeX = reader.GetString("LOG_X");

                        if (reader.IsDBNull(reader.GetOrdinal("LOG_Y")))
                            newPolygon.m_strLogTypeY = "";
                        else
                            newPolygon.m_strLogTypeY = reader.GetString("LOG_Y");

                        // A NULL style leaves whatever default the gw_cross_polygon constructor
                        // set.
                        if (!reader.IsDBNull(reader.GetOrdinal("LINE_STYLE")))
                            newPolygon.m_enumLineStyle = (System.Drawing.Drawing2D.DashStyle)reader.GetInt32("LINE_STYLE");

                        if (!reader.IsDBNull(reader.GetOrdinal("LINE_COLOR")))
                        {
                            string strLine_Color = reader.GetString("LINE_COLOR");
                            // A name such as "Red" resolves to a known color. Hex text such as
                            // "ff804020" does not, so it is parsed as hex: 0xFF804020 overflows
                            // into a negative int, which FromArgb reads back as alpha ff, red 80,
                            // green 40, blue 20. Text that is neither a known name nor valid hex
                            // throws and ends the read.
                            Color objClr = Color.FromName(strLine_Color);
                            if (objClr.IsKnownColor == false)
                            {

                                int nColor = int.Parse(strLine_Color, System.Globalization.NumberStyles.HexNumber);
                                objClr = Color.FromArgb(nColor);
                            }
                            newPolygon.m_objLineColor = objClr;
                        }
                        else
                        {


                            // A NULL line color falls back to red.
                            newPolygon.m_objLineColor = Color.Red;
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("FILL_STYLE")))
                            newPolygon.m_enumFillStyle = (GW_Util.GW_POLYGON_FILL_MODE)reader.GetInt32("FILL_STYLE");

                        if (!reader.IsDBNull(reader.GetOrdinal("FILL_COLOR")))
                        {
                            string strFill_Color = reader.GetString("FILL_COLOR");

                            Color objClr = Color.FromName(strFill_Color);
                            if (objClr.IsKnownColor == false)
                            {
                                int nColor = int.Parse(strFill_Color, System.Globalization.NumberStyles.HexNumber);
                                objClr = Color.FromArgb(nColor);
                            }
                            newPolygon.m_objFillColor = objClr;
                        }
                        else
                        {


                            // A NULL fill color falls back to transparent, so such a polygon is
                            // drawn with no visible fill colour.
                            newPolygon.m_objFillColor = Color.Transparent;
                        }

                        // Only polygons with at least one decoded point reach the list.
                        lstPolygon.Add(newPolygon);
                    }
                }



                reader.Close();
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            // true only if at least one polygon was loaded before the end of the rows or the first
            // exception.
            return lstPolygon.Count > 0;
        }
    }
}
