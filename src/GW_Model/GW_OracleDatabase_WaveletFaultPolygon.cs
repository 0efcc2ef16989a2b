/*
 * Reads and writes wavelet samples, fault polygons and fault segments in an Oracle database as
 * part of a partial database class. Each method checks the shared connected flag, builds a command
 * on the shared connection, and maps columns onto caller-supplied structures or item objects,
 * using fixed fallback values for NULL numeric columns. Samples and points are stored as binary
 * blobs: wavelets as consecutive 4-byte floats, polygon points as 16-byte X/Y double pairs, and
 * segment points as 24-byte X/Y/Z triples. New IDs come from Oracle sequences. Modifying a polygon
 * deletes its row and then inserts it again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Devart.Data.Oracle;
using System.Collections.ObjectModel;

namespace GW_Model
{
    public partial class GW_OracleDatabase : GW_Database
    {
        /// <summary>
        /// Fills objInfo and lstData from the first WAVELET row that matches the survey and wavelet
        /// id. It returns false when disconnected, when lstData is null, or when the blob is
        /// shorter than 4 bytes. When no row matches, the loop body never runs, so it returns true
        /// with lstData empty and objInfo unchanged.
        /// </summary>
        public override bool getWavelet(int nSurveyID, int nWaveletID, ref GW_Util.gw_wavelet_info objInfo, ref  List<float> lstData)
        {
            if (!m_bConnected)
                return false;
            if (lstData == null)
                return false;

            // The caller's list is cleared and reused, so after the call it holds only this
            // wavelet's samples.
            lstData.Clear();

            OracleCommand cmdSelect = m_refConn.CreateCommand();
            string strSQL = "select surveyid,groupname,id,name,startidx,stopidx,step,min_v,max_v,samplerate,samplenum,mf,datablob from WAVELET where surveyid=" + nSurveyID.ToString() + " and id = " + nWaveletID.ToString();
            cmdSelect.CommandText = strSQL;
            OracleDataReader drSelect = cmdSelect.ExecuteReader();

            bool bRlt = true;
            // Only the first row is used, because both exits from the loop body end with break.
            while (drSelect.Read())
            {
                // NULL ids become -1, so callers can tell a missing id from a real one.
                if (drSelect.IsDBNull("surveyid"))
                    objInfo.m_nSurveyID = -1;
                else
                    objInfo.m_nSurveyID = drSelect.GetInt32("surveyid");
                objInfo.m_strGroupName = drSelect.GetString("groupname");

                if (drSelect.IsDBNull("id"))
                    objInfo.m_nID = -1;
                else
                    objInfo.m_nID = drSelect.GetInt32("id");
                objInfo.m_strName = drSelect.GetString("name");

                // Start and stop indexes default to 0 when NULL.
                if (drSelect.IsDBNull("startidx"))
                    objInfo.m_fStartIdx = 0;
                else
                    objInfo.m_fStartIdx = drSelect.GetFloat("startidx");

                if (drSelect.IsDBNull("stopidx"))
                    objInfo.m_fStopIdx = 0;
                else
                    objInfo.m_fStopIdx = drSelect.GetFloat("stopidx");

                // Step and sample rate default to 1 when NULL. The min and max values default to
                // -1 and 1, and the sample count and mf default to 0.
                if (drSelect.IsDBNull("step"))
                    objInfo.m_fStep = 1;
                else
                    objInfo.m_fStep = drSelect.GetFloat("step");

                if (drSelect.IsDBNull("min_v"))
                    objInfo.m_fMinValue = -1;
                else
                    objInfo.m_fMinValue = drSelect.GetFloat("min_v");

                if (drSelect.IsDBNull("max_v"))
                    objInfo.m_fMaxValue = 1;
                else
                    objInfo.m_fMaxValue = drSelect.GetFloat("max_v");

                if (drSelect.IsDBNull("samplerate"))
                    objInfo.m_fSampleRate = 1;
                else
                    objInfo.m_fSampleRate = drSelect.GetFloat("samplerate");

                if (drSelect.IsDBNull("samplenum"))
                    objInfo.m_nSampleNum = 0;
                else
                    objInfo.m_nSampleNum = drSelect.GetInt32("samplenum");

                if (drSelect.IsDBNull("mf"))
                    objInfo.m_fMF = 0;
                else
                    objInfo.m_fMF = drSelect.GetFloat("mf");

                // The blob holds raw floats, 4 bytes each, in the same layout that addWavelet
                // writes.
                byte[] buf = (byte[])drSelect["datablob"];
                // A blob shorter than 4 bytes cannot hold even one sample, so the method returns
                // false with lstData still empty.
                if (buf.Length < 4)
                {
                    bRlt = false;
                    break;
                }
                // Each 4-byte step becomes one float in the platform's byte order. For example, a
                // 12-byte blob yields samples at offsets 0, 4 and 8, which is three values.
                for (int i = 0; i < buf.Length; i += 4)
                {
                    lstData.Add(BitConverter.ToSingle(buf, i));
                }

                // Any blob that passed the length check adds at least one sample, so this is true
                // on that path.
                bRlt = (lstData.Count > 0);
                break;
            }
            // Exceptions from ExecuteReader are not caught here and reach the caller before this
            // close.
            drSelect.Close();
            return bRlt;
        }
        /// <summary>
        /// Takes a new id from wavelet_seq, writes it into the caller's objInfo through the ref
        /// parameter, and inserts one WAVELET row with the samples packed into a blob. An empty or
        /// null sample list is rejected before any database work. It returns false only on those
        /// checks or when the insert throws.
        /// </summary>
        public override bool addWavelet(ref GW_Util.gw_wavelet_info objInfo, ref List<float> lstData)
        {
            if (!m_bConnected)
                return false;
            if (lstData == null)
                return false;
            if (lstData.Count == 0)
                return false;
            string strSQL;
            OracleCommand cmdInsert = m_refConn.CreateCommand();
            
            // The sequence is created on every call, and any error from this statement, such as
            // the sequence already existing, is swallowed so the insert can go ahead.
            strSQL = "create sequence wavelet_seq increment by 1 start with 1";
            cmdInsert.CommandText = strSQL;
            try
            {
                cmdInsert.ExecuteNonQuery();
            }
            catch (Exception)
            {

            }
            // The same command object is reused: first for the sequence query, then for the
            // insert.
            strSQL = "select wavelet_seq.nextval from dual";
            cmdInsert.CommandText = strSQL;
            OracleDataReader drSequence = cmdInsert.ExecuteReader();
            int nNewID = -1;
            if (drSequence.Read())
                nNewID = drSequence.GetInt32(0);
            drSequence.Close();

            // A row is inserted only when the sequence returned a value.
            if (nNewID != -1)
            {
                // Because objInfo is passed by ref, the caller sees the assigned id after the
                // call.
                objInfo.m_nID = nNewID;
                strSQL = "insert into wavelet(surveyid, groupname, id, name, startidx, stopidx, step, min_v, max_v, samplerate, samplenum, mf, datablob) values(:surveyid, :groupname, :id, :name, :startidx, :stopidx, :step, :min_v, :max_v, :samplerate, :samplenum, :mf, :datablob)";
                cmdInsert.CommandText = strSQL;
                // Parameters are added in the same order as the placeholders in the insert text.
                cmdInsert.Parameters.Add(new OracleParameter(":surveyid", objInfo.m_nSurveyID));
                cmdInsert.Parameters.Add(new OracleParameter(":groupname", objInfo.m_strGroupName));
                cmdInsert.Parameters.Add(new OracleParameter(":id", objInfo.m_nID));
                cmdInsert.Parameters.Add(new OracleParameter(":name", objInfo.m_strName));
                cmdInsert.Parameters.Add(new OracleParameter(":startidx", objInfo.m_fStartIdx));
                cmdInsert.Parameters.Add(new OracleParameter(":stopidx", objInfo.m_fStopIdx));
                cmdInsert.Parameters.Add(new OracleParameter(":step", objInfo.m_fStep));
                cmdInsert.Parameters.Add(new OracleParameter(":min_v", objInfo.m_fMinValue));
                cmdInsert.Parameters.Add(new OracleParameter(":max_v", objInfo.m_fMaxValue));
                cmdInsert.Parameters.Add(new OracleParameter(":samplerate", objInfo.m_fSampleRate));
                cmdInsert.Parameters.Add(new OracleParameter(":samplenum", objInfo.m_nSampleNum));
                cmdInsert.Parameters.Add(new OracleParameter(":mf", objInfo.m_fMF));

                // Sample i occupies bytes 4*i to 4*i+3. For example, 3 samples need a 12-byte
                // buffer, and getWavelet decodes this same layout.
                byte[] buf = new byte[4 * lstData.Count];
                for (int i = 0; i < lstData.Count; i++)
                {
                    byte[] byValue = BitConverter.GetBytes(lstData[i]);
                    for (int j = 0; j < byValue.Length; j++)
                        buf[i * 4 + j] = byValue[j];
                }
                cmdInsert.Parameters.Add(new OracleParameter(":datablob", buf));
                // If the insert fails, the error is shown in a message box and false is returned.
                // The sequence value drawn above is still consumed.
                try
                {
                    cmdInsert.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Lists the distinct group names of fault polygons in one survey. It returns true only
        /// when at least one group exists.
        /// </summary>
        public override bool getFaultPolygonGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            if (!m_bConnected)
                return false;
            if (lstGroup == null)
                return false;
            // The list is cleared first, so a failed or empty query leaves it empty rather than
            // stale.
            lstGroup.Clear();
            OracleCommand cmdSelect = m_refConn.CreateCommand();
            string strSQL = "select distinct groupname from FAULTPOLYGON where surveyid=" + nSurveyID.ToString();
            cmdSelect.CommandText = strSQL;
            OracleDataReader drSelect = cmdSelect.ExecuteReader();
            while (drSelect.Read())
            {
                lstGroup.Add(drSelect.GetString("groupname"));
            }
            drSelect.Close();
            return lstGroup.Count > 0;
        }
        /// <summary>
        /// Loads the metadata of every fault polygon in a survey, without the point blob. It
        /// returns true when at least one row was read.
        /// </summary>
        public override bool getFaultPolygonInfo(int nSurveyID, ref List<GW_Util.gw_fault_polygon_info> lstInfo)
        {
            if (!m_bConnected)
                return false;
            if (lstInfo == null)
                return false;
            lstInfo.Clear();
            OracleCommand cmdSelect = m_refConn.CreateCommand();
            string strSQL = string.Format("select surveyid,faultid,faultname,pointnum,pickid,groupname,CREATEDATE,MODIFYDATE from FAULTPOLYGON where surveyid={0}", nSurveyID);
            cmdSelect.CommandText = strSQL;
            OracleDataReader drSelect = cmdSelect.ExecuteReader();
            while (drSelect.Read())
            {
                // The type is a struct declared without new, so every field must be assigned
                // before the Add. Any field added to it must also be set here and in the grouped
                // overload. Add stores a copy, so reusing the name on each iteration is harmless.
                GW_Util.gw_fault_polygon_info objInfo;
                if (drSelect.IsDBNull("surveyid"))
                    objInfo.m_nSurveyID = -1;
                else
                    objInfo.m_nSurveyID = drSelect.GetInt32("surveyid");
                if (drSelect.IsDBNull("faultid"))
                    objInfo.m_nFaultID = -1;
                else
                    objInfo.m_nFaultID = drSelect.GetInt32("faultid");
                // The fault name and group name are read without a NULL check, unlike the numeric
                // columns.
                objInfo.m_strFaultName = drSelect.GetString("faultname");
                if (drSelect.IsDBNull("pointnum"))
                    objInfo.m_nPointNum = 0;
                else
                    objInfo.m_nPointNum = drSelect.GetInt32("pointnum");
                if (drSelect.IsDBNull("pickid"))
                    objInfo.m_nPickID = 0;
                else
                    objInfo.m_nPickID = drSelect.GetInt32("pickid");
                objInfo.m_strGroupName = drSelect.GetString("groupname");
                // The drawing attributes are not stored in the table. Every loaded polygon gets
                // the same look: fault type, a solid red outline 2 units wide, and a transparent
                // fill with a SandyBrown fill color.
                objInfo.m_enumType = GW_Util.GW_POLYGON_TYPE.FAULT_POLYGON_TYPE;
                objInfo.m_refPolygonLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                objInfo.m_nPolygonLineWidth = 2;
                objInfo.m_refPolygonLineColor = System.Drawing.Color.Red;
                objInfo.m_refPolygonFillStyle = GW_Util.GW_POLYGON_FILL_MODE.GW_TRANSPARENT;
                objInfo.m_refPolygonFillColor = System.Drawing.Color.SandyBrown;
                objInfo.m_objCreateDate = drSelect.GetDateTime("CREATEDATE");
                objInfo.m_objModifyDate = drSelect.GetDateTime("MODIFYDATE");
                lstInfo.Add(objInfo);
            }
            drSelect.Close();
            return (lstInfo.Count > 0);
        }

        /// <summary>
        /// Does the same as the previous overload, restricted to one group name. The row mapping is
        /// duplicated, so the two must be changed together.
        /// </summary>
        public override bool getFaultPolygonInfo(int nSurveyID, string strGroupName, ref List<GW_Util.gw_fault_polygon_info> lstInfo)
        {
            if (!m_bConnected)
                return false;
            if (lstInfo == null)
                return false;
            lstInfo.Clear();
            OracleCommand cmdSelect = m_refConn.CreateCommand();
            string strSQL = string.Format("select surveyid,faultid,faultname,pointnum,pickid,groupname,CREATEDATE,MODIFYDATE from FAULTPOLYGON where surveyid={0} and groupname=:groupname", nSurveyID);
            cmdSelect.CommandText = strSQL;
            // The group name is bound as a parameter, and a null name is replaced by an empty
            // string before binding.
            cmdSelect.Parameters.Add(new OracleParameter(":groupname", strGroupName ?? ""));
            OracleDataReader drSelect = cmdSelect.ExecuteReader();
            while (drSelect.Read())
            {
                GW_Util.gw_fault_polygon_info objInfo;
                if (drSelect.IsDBNull("surveyid"))
                    objInfo.m_nSurveyID = -1;
                else
                    objInfo.m_nSurveyID = drSelect.GetInt32("surveyid");
                if (drSelect.IsDBNull("faultid"))
                    objInfo.m_nFaultID = -1;
                else
                    objInfo.m_nFaultID = drSelect.GetInt32("faultid");
                objInfo.m_strFaultName = drSelect.GetString("faultname");
                if (drSelect.IsDBNull("pointnum"))
                    objInfo.m_nPointNum = 0;
                else
                    objInfo.m_nPointNum = drSelect.GetInt32("pointnum");
                if (drSelect.IsDBNull("pickid"))
                    objInfo.m_nPickID = 0;
                else
                    objInfo.m_nPickID = drSelect.GetInt32("pickid");
                objInfo.m_strGroupName = drSelect.GetString("groupname");
                objInfo.m_enumType = GW_Util.GW_POLYGON_TYPE.FAULT_POLYGON_TYPE;
                objInfo.m_refPolygonLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                objInfo.m_nPolygonLineWidth = 2;
                objInfo.m_refPolygonLineColor = System.Drawing.Color.Red;
                objInfo.m_refPolygonFillStyle = GW_Util.GW_POLYGON_FILL_MODE.GW_TRANSPARENT;
                objInfo.m_refPolygonFillColor = System.Drawing.Color.SandyBrown;
                objInfo.m_objCreateDate = drSelect.GetDateTime("CREATEDATE");
                objInfo.m_objModifyDate = drSelect.GetDateTime("MODIFYDATE");
                lstInfo.Add(objInfo);
            }
            drSelect.Close();
            return (lstInfo.Count > 0);
        }
        /// <summary>
        /// Decodes the point blob of the first FAULTPOLYGON row matching the survey and fault id.
        /// It returns true with lstData empty when no row matches, and false when the blob is
        /// shorter than 4 bytes.
        /// </summary>
        public override bool getFaultPolygonData(int nSurveyID, int nFaultID, ref List<GW_Util.gw_2d_point> lstData)
        {
            if (!m_bConnected)
                return false;
            if (lstData == null)
                return false;
            lstData.Clear();

            OracleCommand cmdSelect = m_refConn.CreateCommand();
            string strSQL = "select datablob from FAULTPOLYGON where surveyid=" + nSurveyID.ToString() + " and faultid = " + nFaultID.ToString();
            cmdSelect.CommandText = strSQL;
            OracleDataReader drSelect = cmdSelect.ExecuteReader();

            bool bRlt = true;
            while (drSelect.Read())
            {
                byte[] buf = (byte[])drSelect["datablob"];
                if (buf.Length < 4)
                {
                    bRlt = false;
                    break;
                }
                // Each point takes 16 bytes: X as a double at offset i and Y at offset i+8. For
                // example, a 32-byte blob yields two points, starting at offsets 0 and 16.
                for (int i = 0; i < buf.Length; i += 16)
                {
                    // The struct is fully assigned before it is copied into the list.
                    GW_Util.gw_2d_point pt;
                    pt.m_fX = BitConverter.ToDouble(buf, i);
                    pt.m_fY = BitConverter.ToDouble(buf, i + 8);
                    lstData.Add(pt);
                }

                bRlt = (lstData.Count > 0);
                break;
            }
            drSelect.Close();
            return bRlt;
        }

        /// <summary>
        /// Builds item objects for every fault polygon in a survey, holding both metadata and
        /// decoded points. It returns null when disconnected or when no rows are found, never an
        /// empty collection, so callers must check for null.
        /// </summary>
        public override ObservableCollection<NWGIBaseObj.Item.FaultPolygonInfo> getFaultPolygonData(int nSurveyID)
        {
            if (!m_bConnected)
                return null;

            ObservableCollection<NWGIBaseObj.Item.FaultPolygonInfo> fpInfo = new ObservableCollection<NWGIBaseObj.Item.FaultPolygonInfo>();
            
            OracleCommand cmdSelect = m_refConn.CreateCommand();
            string strSQL = "select surveyid,faultid,faultname,pointnum,createdate,modifydate,pickid,groupname,datablob from FAULTPOLYGON where surveyid=" + nSurveyID.ToString();
            cmdSelect.CommandText = strSQL;
            OracleDataReader drSelect = cmdSelect.ExecuteReader();
            while(drSelect.Read())
            {
                NWGIBaseObj.Item.FaultPolygonInfo objDraw = new NWGIBaseObj.Item.FaultPolygonInfo();
                // The NULL checks here go through the column ordinal. The NULL fallbacks match
                // those in the struct-based readers.
                if (drSelect.IsDBNull(drSelect.GetOrdinal("surveyid")))
                    objDraw.SurveyId = -1;
                else
                    objDraw.SurveyId = drSelect.GetInt32("surveyid");

                if (drSelect.IsDBNull(drSelect.GetOrdinal("faultid")))
                    objDraw.FaultId = -1;
                else
                    objDraw.FaultId = drSelect.GetInt32("faultid");
                objDraw.FaultName = drSelect.GetString("faultname");
                if (drSelect.IsDBNull(drSelect.GetOrdinal("pointnum")))
                    objDraw.PointNums = 0;
                else
                    objDraw.PointNums = drSelect.GetInt32("pointnum");
                objDraw.CreateDate = drSelect.GetDateTime("createdate");
                objDraw.ModifyDate = drSelect.GetDateTime("modifydate");
                if (drSelect.IsDBNull(drSelect.GetOrdinal("pickid")))
                    objDraw.PickId = 0;
                else
                    objDraw.PickId = drSelect.GetInt32("pickid");
                objDraw.GroupName = drSelect.GetString("groupname");
                // There is no length check here. An empty blob just leaves the polygon with no
                // points.
                byte[] buf = (byte[])drSelect["datablob"];
                // This uses the same 16-byte X/Y layout as the struct-based getFaultPolygonData,
                // and each point is appended to the item's own PointData list.
                for (int i = 0; i < buf.Length; i += 16)
                {
                    NWGIBaseObj.Item.PointInfo pt = new NWGIBaseObj.Item.PointInfo();
                    pt.X = BitConverter.ToDouble(buf, i);
                    pt.Y = BitConverter.ToDouble(buf, i + 8);
                    objDraw.PointData.Add(pt);
                }

                fpInfo.Add(objDraw);
            }
            drSelect.Close();
            if (fpInfo.Count > 0)
                return fpInfo;
            return null;
        }

        /// <summary>
        /// Inserts one fault polygon. A fault id of -1 means a new id is drawn from polygon_seq,
        /// and any other id is kept as given, which is how modifyFaultPolygon reuses the old id.
        /// The final id is returned through nFaultID.
        /// </summary>
        public override bool addFaultPolygon(GW_Util.gw_fault_polygon_info objInfo, List<GW_Util.gw_2d_point> lstData,out int nFaultID)
        {
            // The out parameter is set first, so it already holds the incoming id if an early
            // return happens.
            nFaultID = objInfo.m_nFaultID;
            if (!m_bConnected)
                return false;
            if (lstData == null)
                return false;
            if (lstData.Count == 0)
                return false;
            string strSQL;
            OracleCommand cmdInsert = m_refConn.CreateCommand();
            
            // As in addWavelet, the sequence is created on each call and any error from that step
            // is ignored.
            strSQL = "create sequence polygon_seq increment by 1 start with 1";
            cmdInsert.CommandText = strSQL;
            try
            {
                cmdInsert.ExecuteNonQuery();
            }
            catch (Exception)
            {

            }
            // -1 marks a polygon that has no id yet.
            if (objInfo.m_nFaultID == -1)
            {
                strSQL = "select polygon_seq.nextval from dual";
                cmdInsert.CommandText = strSQL;
                OracleDataReader drSequence = cmdInsert.ExecuteReader();
                int nNewID = -1;
                if (drSequence.Read())
                    nNewID = drSequence.GetInt32(0);
                drSequence.Close();
                nFaultID = nNewID;
            }
            else
                nFaultID = objInfo.m_nFaultID;

            if (nFaultID != -1)
            {
                // objInfo is a struct passed by value, so this only updates the local copy used to
                // bind :faultid. The caller learns the id only through nFaultID.
                objInfo.m_nFaultID = nFaultID;
                strSQL = "insert into FAULTPOLYGON(surveyid, faultid, faultname, pointnum,createdate,modifydate,pickid, datablob,groupname) values(:surveyid, :faultid, :faultname, :pointnum, :createdate, :modifydate, :pickid, :datablob, :groupname)";
                cmdInsert.CommandText = strSQL;
                cmdInsert.Parameters.Add(new OracleParameter(":surveyid", objInfo.m_nSurveyID));
                cmdInsert.Parameters.Add(new OracleParameter(":faultid", objInfo.m_nFaultID));
                cmdInsert.Parameters.Add(new OracleParameter(":faultname", objInfo.m_strFaultName));
                // The stored point count comes from objInfo, not from lstData.Count.
                cmdInsert.Parameters.Add(new OracleParameter(":pointnum", objInfo.m_nPointNum));
                // Both dates are set to the current time, so a modify, which deletes and
                // re-inserts, also resets the creation date.
                cmdInsert.Parameters.Add(new OracleParameter(":createdate", DateTime.Now));
                cmdInsert.Parameters.Add(new OracleParameter(":modifydate", DateTime.Now));
                cmdInsert.Parameters.Add(new OracleParameter(":pickid", objInfo.m_nPickID));
                cmdInsert.Parameters.Add(new OracleParameter(":groupname", objInfo.m_strGroupName));

                // Each point takes 16 bytes, X then Y, as 8-byte doubles. For example, 3 points
                // fill 48 bytes, the layout that getFaultPolygonData decodes.
                byte[] buf = new byte[8 * lstData.Count * 2];
                int nCnt = 0;
                for (int i = 0; i < lstData.Count; i++)
                {
                    byte[] byX = BitConverter.GetBytes(lstData[i].m_fX);
                    for (int j = 0; j < byX.Length; j++)
                    {
                        buf[nCnt] = byX[j];
                        nCnt++;
                    }
                    byte[] byY = BitConverter.GetBytes(lstData[i].m_fY);
                    for (int j = 0; j < byY.Length; j++)
                    {
                        buf[nCnt] = byY[j];
                        nCnt++;
                    }
                }
                cmdInsert.Parameters.Add(new OracleParameter(":datablob", buf));
                // If the insert fails, the message is shown and false is returned.
                try
                {
                    cmdInsert.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts a batch of item polygons and returns the same list, with FaultId and PointNums
        /// updated in place. It returns null when the input is null or empty, or when any step
        /// throws; in the throwing case errMsg carries the message. Rows inserted before a failing
        /// item are not removed here.
        /// </summary>
        public override List<NWGIBaseObj.Item.FaultPolygonInfo> addFaultPolygon(List<NWGIBaseObj.Item.FaultPolygonInfo> fp, out string errMsg)
        {
            errMsg = "";
            List<NWGIBaseObj.Item.FaultPolygonInfo> fpInfo = null;
            if (fp == null || fp.Count == 0)
                return fpInfo;

            try
            {
                // A separate command is bound to the shared connection. The connected flag is not
                // checked in this overload.
                OracleCommand ocmd = new OracleCommand();
                ocmd.Connection = m_refConn;

                for (int i = 0; i < fp.Count; i++)
                {
                    // Items whose type is "polyline" are not inserted. They keep their FaultId and
                    // are still part of the returned list.
                    if (fp[i].FaultPolygonType.Equals("polyline"))
                    {
                        continue;
                    }
                    // Ids come from SEQ_FAULTPOLYGONID, a different sequence from the one the
                    // single-polygon overload uses.
                    ocmd.CommandText = "select SEQ_FAULTPOLYGONID.nextVal from dual";
                    int faultid = -1;
                    // If the scalar cannot be parsed as an int, the id becomes -1 and the row is
                    // still inserted with that id.
                    if (!int.TryParse(ocmd.ExecuteScalar().ToString(), out faultid))
                    {
                        faultid = -1;
                    }
                    fp[i].FaultId = faultid;
                    string strsql = "Insert into faultpolygon(surveyid,faultid, faultname, pointnum,createdate,modifydate,pickid, datablob,groupname)values(:surveyid,:faultid,:faultname,:pointnum,:createdate,:modifydate,:pickid,:datablob, :grpn)";
                    ocmd.CommandText = strsql;

                    // The command is reused for every item, so parameters from the previous item
                    // must be cleared before adding new ones.
                    ocmd.Parameters.Clear();
                    ocmd.Parameters.Add("surveyid", fp[i].SurveyId);
                    ocmd.Parameters.Add("faultid", fp[i].FaultId);
                    ocmd.Parameters.Add("faultname", fp[i].FaultName);
                    ocmd.Parameters.Add("createdate", DateTime.Now);
                    ocmd.Parameters.Add("modifydate", DateTime.Now);
                    ocmd.Parameters.Add("pickid", fp[i].PickId);

                    // The buffer is sized from PointNums before filtering. For example, PointNums
                    // 5 gives 80 bytes.
                    byte[] buf = new byte[fp[i].PointNums * 16];
                    int j = 0;
                    int nCnt = 0;
                    for (j = 0; j < fp[i].PointData.Count; j++)
                    {
                        // Points with X or Y at or below zero are dropped, and PointNums is
                        // reduced so it counts only the kept points. The dropped points stay in
                        // PointData.
                        if (fp[i].PointData[j].X <= 0 || fp[i].PointData[j].Y <= 0)
                        {
                            fp[i].PointNums -= 1;
                            continue;
                        }
                        // 跳过的点不留空位
                        Array.Copy(BitConverter.GetBytes(fp[i].PointData[j].X), 0, buf, nCnt * 16, 8);
                        Array.Copy(BitConverter.GetBytes(fp[i].PointData[j].Y), 0, buf, nCnt * 16 + 8, 8);
                        nCnt++;
                    }
                    // This trims the buffer to the points actually kept. For example, with 5
                    // points and one dropped, PointNums is 4 and 80 bytes shrink to 64.
                    Array.Resize(ref buf, fp[i].PointNums * 16);


                    // The packed points are written into a temporary LOB on the shared connection,
                    // which is then bound as the blob parameter.
                    OracleLob lobWrite = new OracleLob(m_refConn, OracleDbType.Blob);
                    lobWrite.Write(buf, 0, buf.Length);

                    ocmd.Parameters.Add("datablob", lobWrite);
                    // The point count is bound after filtering, so the stored count matches the
                    // blob length divided by 16.
                    ocmd.Parameters.Add("pointnum", fp[i].PointNums);
                    ocmd.Parameters.Add("grpn", fp[i].GroupName);
                    ocmd.ExecuteNonQuery();
                }
                // The returned list is the same object the caller passed in, not a copy.
                return fp;
            }
            catch (OracleException exc)
            {
                errMsg = exc.Message;
            }
            catch (Exception exc)
            {
                errMsg = exc.Message;
            }

            return fpInfo;
        }

        /// <summary>
        /// Deletes the FAULTPOLYGON rows matching the survey and fault id. It returns false only
        /// when disconnected, and errors from the delete are caught and still yield true, so the
        /// result does not tell whether a row was removed.
        /// </summary>
        public override bool deleteFaultPolygon(int nSurveyID, int nFaultID)
        {
            if (!m_bConnected)
                return false;
            string strSQL;
            OracleCommand cmdDelete = m_refConn.CreateCommand();
             
            strSQL = string.Format("delete from FAULTPOLYGON where surveyid={0} and faultid={1}", nSurveyID, nFaultID);
            cmdDelete.CommandText = strSQL;
            try
            {
                cmdDelete.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {

            }
            return true;
        }

        public override bool modifyFaultPolygon(GW_Util.gw_fault_polygon_info objInfo, List<GW_Util.gw_2d_point> lstData)
        {
            // The old row is removed first, and then it is inserted again. Because the fault id is
            // not -1, addFaultPolygon keeps it rather than drawing a new one.
            deleteFaultPolygon(objInfo.m_nSurveyID, objInfo.m_nFaultID);
            int nFaultID = -1;
            // The id returned through the out parameter is discarded, and the result is the
            // insert's success.
            return addFaultPolygon(objInfo, lstData, out nFaultID);
        }

        /// <summary>
        /// Reports whether any polygon in the survey has the given group and fault name. A null
        /// group or fault name is bound as an empty string, and the method returns false when
        /// disconnected.
        /// </summary>
        public override bool isExistedFaultPolygon(int nSurveyID, string strGroupName, string strFaultName)
        {
            if (!m_bConnected)
                return false;

            bool bExist = false;
            OracleCommand cmdSelect = m_refConn.CreateCommand();
            string strSQL = "select count(*) as RecNum from FAULTPOLYGON where surveyid=" + nSurveyID.ToString() 
                + " and groupname=:groupname and faultname = :faultname";
            cmdSelect.CommandText = strSQL;
            cmdSelect.Parameters.Add(new OracleParameter(":groupname", strGroupName ?? ""));
            cmdSelect.Parameters.Add(new OracleParameter(":faultname", strFaultName ?? ""));
            OracleDataReader drSelect = cmdSelect.ExecuteReader();

            // count(*) returns exactly one row. The count is read as a string and converted, and
            // it is true when at least one polygon matches.
            while(drSelect.Read())
            {
                bExist = Convert.ToInt32(drSelect.GetString("RecNum")) > 0;
            }
            drSelect.Close();
            return bExist;
        }


        /// <summary>
        /// Reads every fault segment from a per-project, per-survey table whose name is built from
        /// both ids. For example, project 3 and survey 7 read SE_FAULTSEGMENT3_7. It returns true
        /// when at least one segment was kept.
        /// </summary>
        public override bool getFaultSegmentInfo(int projectID, int surveyID, ref List<GW_Util.gw_fault_segment_info> lstInfo)
        {
            if (!m_bConnected)
                return false;
            if (lstInfo == null)
                return false;
            lstInfo.Clear();

            OracleCommand cmdSelect = m_refConn.CreateCommand();
            string strSQL = string.Format("select SEGMENT_ID,PLANEID,LINETYPE,LINENUM,POINTNUM,DATABLOBXY,GROUPID,DATA_SOURCE from SE_FAULTSEGMENT{0}_{1}", projectID, surveyID);
            cmdSelect.CommandText = strSQL;
            OracleDataReader drSelect = cmdSelect.ExecuteReader();
            while(drSelect.Read())
            {
                // A new object is created per row, so segments do not share state.
                GW_Util.gw_fault_segment_info objInfo = new GW_Util.gw_fault_segment_info();
                if (drSelect.IsDBNull("SEGMENT_ID"))
                    objInfo.m_nSegmentID = -1;
                else
                    objInfo.m_nSegmentID = drSelect.GetInt32("SEGMENT_ID");
                if (drSelect.IsDBNull("PLANEID"))
                    objInfo.m_nPlaneID = -1;
                else
                    objInfo.m_nPlaneID = drSelect.GetInt32("PLANEID");
                // A NULL line type becomes an empty string. The other NULL numeric columns become
                // -1.
                if (drSelect.IsDBNull("LINETYPE"))
                    objInfo.m_strLineType = "";
                else
                    objInfo.m_strLineType = drSelect.GetString("LINETYPE");
                if (drSelect.IsDBNull("LINENUM"))
                    objInfo.m_nLineNum = -1;
                else
                    objInfo.m_nLineNum = drSelect.GetInt32("LINENUM");
                if (drSelect.IsDBNull("POINTNUM"))
                    objInfo.m_nPointNum = -1;
                else
                    objInfo.m_nPointNum = drSelect.GetInt32("POINTNUM");
                byte[] buf = (byte[])drSelect["DATABLOBXY"];
                // Rows whose blob is too short for one full XYZ point are skipped entirely and not
                // added to the list.
                if (buf.Length >= 24)
                {
                    // Each point takes 24 bytes: X, Y and Z doubles at offsets +0, +8 and +16. For
                    // example, a 48-byte blob yields two points, starting at 0 and 24.
                    for (int i = 0; i < buf.Length; i += 24)
                    {
                        GW_Util.gw_3d_point pt;
                        pt.m_fX = BitConverter.ToDouble(buf, i);
                        pt.m_fY = BitConverter.ToDouble(buf, i + 8);
                        pt.m_fZ = BitConverter.ToDouble(buf, i + 16);
                        objInfo.m_lstXYZ.Add(pt);
                    }
                    // The group id and data source are read only for rows that are kept.
                    if (drSelect.IsDBNull("GROUPID"))
                        objInfo.m_nGroupID = -1;
                    else
                        objInfo.m_nGroupID = drSelect.GetInt32("GROUPID");
                    if (drSelect.IsDBNull("DATA_SOURCE"))
                        objInfo.m_strDataSource = "";
                    else
                        objInfo.m_strDataSource = drSelect.GetString("DATA_SOURCE");
                    lstInfo.Add(objInfo);
                }
            }
            drSelect.Close();
            return lstInfo.Count > 0;
        }

        /// <summary>
        /// Loads every segment of the survey, then removes in memory those whose plane id differs
        /// from the given plane. It returns false if loading fails or nothing remains.
        /// </summary>
        public override bool getFaultSegmentInfo(int projectID, int surveyID, GW_Util.gw_fault_plane_info objPlaneInfo, ref List<GW_Util.gw_fault_segment_info> lstInfo)
        {
            if (!getFaultSegmentInfo(projectID, surveyID, ref lstInfo))
                return false;
            lstInfo.RemoveAll(objInfo => objInfo.m_nPlaneID != objPlaneInfo.m_nPlaneID);
            return lstInfo.Count > 0;
        }

        /// <summary>
        /// 按断层面号取其断层段（同按断层面信息取）
        /// </summary>
        public override bool getFaultSegmentInfo(int projectID, int surveyID, int planeID, ref List<GW_Util.gw_fault_segment_info> lstInfo)
        {
            // Only m_nPlaneID is read by the filtering overload, so the other fields of this
            // temporary plane info stay at their defaults.
            return getFaultSegmentInfo(projectID, surveyID, new GW_Util.gw_fault_plane_info { m_nPlaneID = planeID }, ref lstInfo);
        }
    }
}
