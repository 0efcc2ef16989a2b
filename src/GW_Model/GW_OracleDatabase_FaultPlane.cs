/*
 * Stores and reads fault planes and their segments in per-project, per-survey Oracle tables named
 * SE_FAULT_PLANE{project}_{survey} and SE_FAULTSEGMENT{project}_{survey}, which are linked by
 * PLANEID. Adding a segment first finds or creates the plane row by fault name, then inserts the
 * segment with its point data as a BLOB. Reads map nullable columns to defaults. Plane edits go
 * through one private helper that builds a SET clause with a single bound :value. Several methods
 * check m_bConnected first and turn Oracle errors into a false result or an errMsg out parameter,
 * while the read methods let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.Data.Oracle;
using GW_Util;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
namespace GW_Model
{
    public partial class GW_OracleDatabase : GW_Database
    {
        /// <summary>
        /// Stores one segment under the plane named faultName, creating that plane with a new id
        /// from SE_FAULT_PLANE_SEQ and the given groupid when no row has that name yet. The segment
        /// id itself comes from SE_FAULT_SEGNMENT_SEQ. Returns true once the insert runs and false
        /// when not connected or on an OracleException; other exception types reach the caller.
        /// </summary>
        public override bool addFaultSegmentBlob(int projectID, int surveyID, int segmentid, char linetype, int linenumber, int pointnumber, byte[] dataBlob, int groupid,string faultName)
        {
            if (!m_bConnected)
            {
                return false;
            }
            try
            {
                OracleCommand cmd = m_refConn.CreateCommand();

                int nPlaneID = -1;
                // The plane is looked up by name. ExecuteScalar yields null when no row matches,
                // which selects the create branch; when rows match it yields the first row's first
                // column.
                string strTmpCmd = string.Format("select planeid from SE_FAULT_PLANE{0}_{1}  where fault_name=:fname",projectID,surveyID);
                cmd.CommandText = strTmpCmd;
                cmd.Parameters.Add("fname",faultName);
                if (cmd.ExecuteScalar() == null)
                {
                    // The :fname binding is removed before the command is reused, because the
                    // sequence query takes no parameters.
                    cmd.Parameters.Clear();
                    strTmpCmd = "select SE_FAULT_PLANE_SEQ.nextVal from dual";
                    cmd.CommandText = strTmpCmd;
                    // The scalar is converted through its string form, so whatever numeric type
                    // the provider returns parses to int.
                    nPlaneID = int.Parse(cmd.ExecuteScalar().ToString());
                    cmd.Parameters.Clear();

                    // The new plane row sets only id, name and group, so its other columns take
                    // the table's defaults or null.
                    strTmpCmd = string.Format("insert into se_fault_plane{0}_{1}(planeid, fault_name, groupid) values(:id, :name, :groupid)",
                        projectID,surveyID);
                    cmd.CommandText = strTmpCmd;
                    cmd.Parameters.Add("id", nPlaneID);
                    cmd.Parameters.Add("name", faultName);
                    cmd.Parameters.Add("groupid", groupid);
                    cmd.ExecuteNonQuery();
                }
                else
                {
                    nPlaneID = int.Parse(cmd.ExecuteScalar().ToString());
                }

                // Whichever branch ran left parameters on the command; clearing them means the
                // segment insert starts with only its own bindings.
                cmd.Parameters.Clear();

                string strTableName = string.Format("SE_FAULTSEGMENT{0}_{1}", projectID, surveyID);

                // The plane id, line and point numbers and group id are integers formatted
                // straight into the SQL; only the line type and the BLOB are bound. For example,
                // projectID 3 and surveyID 7 target SE_FAULTSEGMENT3_7.
                string strInsertCmd =
                    string.Format(
                        "INSERT INTO {0} (segment_id, planeid, linetype, linenum, pointnum, datablobxy, groupid, data_source) VALUES(SE_FAULT_SEGNMENT_SEQ.nextval,{1},:linetype,{2},{3},:dataBlob, {4}, '{5}')",
                        strTableName,
                        nPlaneID,
                        linenumber,
                        pointnumber,
                        groupid,
                        "NULL");
                cmd.CommandText = strInsertCmd;
                // The char line type is bound as a one-character string, so 'L' becomes "L".
                cmd.Parameters.Add("linetype", linetype.ToString());

                // The bytes are written into an OracleLob on this connection and bound as a Blob
                // parameter, so the whole array goes in with the insert.
                OracleLob lobData = new OracleLob(m_refConn, OracleDbType.Blob);
                lobData.Write(dataBlob, 0, dataBlob.Length);
                
                cmd.Parameters.Add("dataBlob", OracleDbType.Blob).OracleValue = lobData;
                
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                return true;
            }
            catch (OracleException e)
            {
                string eMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes one segment by SEGMENT_ID and returns true only if at least one row was removed.
        /// An unknown id returns false with an empty errMsg, while an exception returns false with
        /// its message. m_bConnected is not checked here, so a closed connection shows up as an
        /// exception message.
        /// </summary>
        public override bool deleteFaultSegment(string projectID, int surveyID, int segmentid, out string errMsg)
        {
            errMsg = "";
            try
            {
                string strCmdText = string.Format("delete from SE_FAULTSEGMENT{0}_{1} where SEGMENT_ID={2}",
                        projectID, surveyID, segmentid);
                OracleCommand cmd = new OracleCommand(strCmdText, m_refConn);
                int nDeletedRows = cmd.ExecuteNonQuery();
                if (nDeletedRows > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return false;
            }
        }

        // name: getFaultPlaneInfo
        // This method get the fault planes info from the oracle database
        // param:nProjectID[in], the project id of the plane belong to
        // param:nSurveyID[in], the survey id of the plane belong to
        // param:lstInfo[in,out], all plane info returned
        public override bool getFaultPlaneInfo(int nProjectID, int nSurveyID, ref List<gw_fault_plane_info> lstInfo)
        {
            if (!m_bConnected)
            {
                return false;
            }
            // Callers must pass an allocated list, because a null list returns false.
            if (lstInfo == null)
            {
                return false;
            }
            // The list is cleared first, so it holds only this query's rows even when the caller
            // reuses it.
            lstInfo.Clear();

            OracleCommand cmd = m_refConn.CreateCommand();
            string strCmdText = string.Format(
                "select PLANEID, FAULT_NAME,COLOR,LINE_WEIGHT,CREATE_DATE,CREATE_USER_ID,UPDATE_DATE,UPDATE_USER_ID,ENABLE_TRIANGULATION,Z_DOMAIN,INTERPRETATION_STATUS,INTERPRETATION_VERSION_NAME,SEGMENT_MODIFICATION_DATE,GROUPID,Z_UNIT,XY_UNIT from SE_FAULT_PLANE{0}_{1}",
                nProjectID, nSurveyID);

            cmd.CommandText = strCmdText;
            // Exceptions from the query or from reading columns are not caught here and reach the
            // caller.
            OracleDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {
                // tmpInfo is declared without new, so every field must be assigned below before
                // the value can be added.
                gw_fault_plane_info tmpInfo;
                // The nullable columns PLANEID, CREATE_USER_ID, UPDATE_USER_ID and GROUPID map to
                // -1, and ENABLE_TRIANGULATION maps to an empty string. The other columns are read
                // directly and must not be null.
                if (dr.IsDBNull(dr.GetOrdinal("PLANEID")))
                {
                    tmpInfo.m_nPlaneID = -1;
                }
                else
                {
                    tmpInfo.m_nPlaneID = dr.GetInt32("PLANEID");
                }

                tmpInfo.m_strName = dr.GetString("FAULT_NAME");

                // COLOR holds either a known color name or hex ARGB text as written by
                // updateFaultPlaneInfo, and a null column defaults to red. For example, "Blue"
                // resolves by name. "FF00FF00" is not a known name, so it parses as a hex int
                // (-16711936) and becomes opaque green.
                if (dr.IsDBNull(dr.GetOrdinal("COLOR")))
                {
                    tmpInfo.m_objColor = System.Drawing.Color.Red;
                }
                else
                {
                    string strColor = dr.GetString("COLOR");
                    System.Drawing.Color clr = System.Drawing.Color.FromName(strColor);
                    if (!clr.IsKnownColor)
                    {
                        clr = System.Drawing.Color.FromArgb(int.Parse(strColor, System.Globalization.NumberStyles.HexNumber));
                    }
                    tmpInfo.m_objColor = clr;
                }

                tmpInfo.m_nLineWeight = dr.GetInt32("LINE_WEIGHT");
                tmpInfo.m_objCreateDate = dr.GetDateTime("CREATE_DATE");

                if (dr.IsDBNull(dr.GetOrdinal("CREATE_USER_ID")))
                {
                    tmpInfo.m_nCreateUserID = -1;
                }
                else
                {
                    tmpInfo.m_nCreateUserID = dr.GetInt32("CREATE_USER_ID");
                }

                tmpInfo.m_objUpdateDate = dr.GetDateTime("UPDATE_DATE");

                if (dr.IsDBNull(dr.GetOrdinal("UPDATE_USER_ID")))
                {
                    tmpInfo.m_nUpdateUserID = -1;
                }
                else
                {
                    tmpInfo.m_nUpdateUserID = dr.GetInt32("UPDATE_USER_ID");
                }

                if (dr.IsDBNull(dr.GetOrdinal("ENABLE_TRIANGULATION")))
                {
                    tmpInfo.m_strEnableTriangulation = "";
                }
                else
                {
                    tmpInfo.m_strEnableTriangulation = dr.GetString("ENABLE_TRIANGULATION");
                }

                tmpInfo.m_nZDomain = dr.GetInt32("Z_DOMAIN");
                tmpInfo.m_strInterStatus = dr.GetString("INTERPRETATION_STATUS");
                tmpInfo.m_strInterVersion = dr.GetString("INTERPRETATION_VERSION_NAME");
                tmpInfo.m_objSegmentModifyDate = dr.GetDateTime("SEGMENT_MODIFICATION_DATE");
                if (dr.IsDBNull(dr.GetOrdinal("GROUPID")))
                {
                    tmpInfo.m_nGroupID = -1;
                }
                else
                {
                    tmpInfo.m_nGroupID = dr.GetInt32("GROUPID");
                }
                tmpInfo.m_nZUnit = dr.GetInt32("Z_UNIT");
                tmpInfo.m_nXYUnit = dr.GetInt32("XY_UNIT");

                lstInfo.Add(tmpInfo);
            }
            dr.Close();
            // An empty result also returns false, the same as the early exits, so false does not
            // by itself mean an error.
            return (lstInfo.Count > 0);
        }

        /// <summary>
        /// Deletes a plane and all its segments in one transaction: the segments by planeid first,
        /// then the plane row. If no plane row was deleted, the rollback also restores any segments
        /// removed in the first step.
        /// </summary>
        public override bool deleteFaultPlane(string projectID, int surveyID, int planeid, out string errMsg)
        {
            errMsg = "";
            if(!m_bConnected)
            {
                return false;
            }
            OracleTransaction transaction = null;
            try
            {
                OracleCommand cmd = m_refConn.CreateCommand();
                // The command is attached to the transaction before anything runs, so both deletes
                // commit or roll back together.
                transaction = m_refConn.BeginTransaction();
                cmd.Transaction = transaction;

                // 还没有断层段的断层面也要删除
                string strCmdText = string.Format("delete from SE_FAULTSEGMENT{0}_{1} where planeid={2}",
                        projectID, surveyID, planeid);
                cmd.CommandText = strCmdText;
                int nDeletedRows = cmd.ExecuteNonQuery();

                strCmdText = string.Format("delete from SE_FAULT_PLANE{0}_{1} where planeid={2}",
                       projectID, surveyID, planeid);
                cmd.CommandText = strCmdText;
                nDeletedRows = cmd.ExecuteNonQuery();
                // Zero plane rows means the planeid was unknown, so nothing is committed.
                if (nDeletedRows == 0)
                {
                    transaction.Rollback();
                    return false;
                }
                transaction.Commit();
                return true;
            }
            catch (Exception e)
            {
                // transaction is still null if BeginTransaction itself threw, and then there is
                // nothing to roll back.
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                errMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 取已打开项目中工区 nSurveyID 的断层面
        /// </summary>
        public override bool getFaultPlaneInfo(int nSurveyID, ref List<gw_fault_plane_info> lstInfo)
        {
            // m_strProjectID must hold an integer string, because int.Parse throws otherwise.
            return getFaultPlaneInfo(int.Parse(m_strProjectID), nSurveyID, ref lstInfo);
        }

        /// <summary>
        /// 取工区 nSurveyID 的解释组（SEISMICINTPGROUP）
        /// </summary>
        public override bool getFaultPlaneGroupInfo(int nSurveyID, ref List<gw_pickset_group_info> lstGroupInfo)
        {
            if (!m_bConnected || lstGroupInfo == null)
                return false;
            lstGroupInfo.Clear();
            OracleCommand cmd = m_refConn.CreateCommand();
            // Interpretation groups are keyed by survey only: the table name is SEISMICINTPGROUP
            // followed by the survey id, as in SEISMICINTPGROUP7.
            cmd.CommandText = "select GROUPID, GROUPNAME, WELL_DATA_SOURCE from SEISMICINTPGROUP" + nSurveyID.ToString();
            OracleDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                gw_pickset_group_info objInfo;
                objInfo.m_nGroupID = dr.GetInt32("GROUPID");
                objInfo.m_strGroupName = dr.GetString("GROUPNAME");
                // A null WELL_DATA_SOURCE becomes an empty string, while GROUPID and GROUPNAME are
                // read as non-null.
                objInfo.m_strWellDataSource = dr.IsDBNull("WELL_DATA_SOURCE") ? "" : dr.GetString("WELL_DATA_SOURCE");
                lstGroupInfo.Add(objInfo);
            }
            dr.Close();
            return lstGroupInfo.Count > 0;
        }

        /// <summary>
        /// 修改断层面的颜色（ARGB十六进制，getFaultPlaneInfo 按此读回）和线宽
        /// </summary>
        public override bool updateFaultPlaneInfo(int nProjectID, int nSurveyID, int nPlaneID, System.Drawing.Color objColor, int nLineWeight)
        {
            // The color is stored as eight uppercase hex digits of its ARGB value, so opaque red
            // (0xFFFF0000) becomes "FFFF0000". The line weight is formatted into the SET clause,
            // while the color text is bound as :value.
            return updateFaultPlane(nProjectID, nSurveyID, nPlaneID, "COLOR=:value, LINE_WEIGHT=" + nLineWeight.ToString(), objColor.ToArgb().ToString("X8"));
        }

        /// <summary>
        /// 重命名已打开项目中的断层面
        /// </summary>
        public override bool renameFaultPlane(int nSurveyID, int nPlaneID, string strNewName)
        {
            // The project id is passed as a string. updateFaultPlane takes an object, so both int
            // and string ids format into the table name.
            return updateFaultPlane(m_strProjectID, nSurveyID, nPlaneID, "FAULT_NAME=:value", strNewName);
        }

        /// <summary>
        /// 已打开项目的工区 nSurveyID 中是否有名为 strFaultPlaneName 的断层面
        /// </summary>
        public override bool isExistedFaultPlane(int nSurveyID, string strFaultPlaneName)
        {
            if (!m_bConnected)
                return false;
            OracleCommand cmd = m_refConn.CreateCommand();
            // The name is bound as a parameter, and the count covers every row with that exact
            // name, so duplicates still give true. Query exceptions are not caught.
            cmd.CommandText = string.Format("select count(*) from SE_FAULT_PLANE{0}_{1} where FAULT_NAME=:name", m_strProjectID, nSurveyID);
            cmd.Parameters.Add("name", strFaultPlaneName);
            // count(*) without grouping always yields one row, so the scalar is not null here.
            return int.Parse(cmd.ExecuteScalar().ToString()) > 0;
        }

        /// <summary>
        /// 更新断层面 nPlaneID 的一行：strSet 为 SET 子句，其 :value 取 strValue；返回是否更新到该行
        /// </summary>
        private bool updateFaultPlane(object objProjectID, int nSurveyID, int nPlaneID, string strSet, string strValue)
        {
            if (!m_bConnected)
                return false;
            try
            {
                OracleCommand cmd = m_refConn.CreateCommand();
                // strSet is spliced into the statement unchanged and must reference :value, the
                // one bound parameter that strValue fills. For example, project 3, survey 7 and
                // plane 12 give "update SE_FAULT_PLANE3_7 set ... where PLANEID=12".
                cmd.CommandText = string.Format("update SE_FAULT_PLANE{0}_{1} set {2} where PLANEID={3}", objProjectID, nSurveyID, strSet, nPlaneID);
                cmd.Parameters.Add("value", strValue);
                // Returns true only when a row with that PLANEID was updated; a missing plane
                // gives false without an error.
                return cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception e)
            {
                string eMsg = e.Message;
                return false;
            }
        }

        #region Well Collection

        /// <summary>
        /// Sets WELL_DATA_SOURCE for one interpretation group in SEISMICINTPGROUP{sesmicID}, with
        /// both values bound and the group id bound as a string. The method returns nothing and
        /// catches OracleException, so callers cannot tell whether a row changed.
        /// </summary>
        public override void updateSeismicIntpGroup(string sesmicID,string ow_source, string intpGroupID)
        {
            try
            {
                Devart.Data.Oracle.OracleCommand cmd = new Devart.Data.Oracle.OracleCommand();
                cmd.Connection = m_refConn;
                string strCmdText = string.Format("UPDATE SEISMICINTPGROUP{0} SET  WELL_DATA_SOURCE =:source where GROUPID=:groupid",sesmicID);
                cmd.CommandText = strCmdText;
                cmd.Parameters.Add("source", ow_source);
                cmd.Parameters.Add("groupid", intpGroupID);

                cmd.ExecuteNonQuery();
            }
            catch (Devart.Data.Oracle.OracleException e)
            {
                string eMsg = e.Message;
            }

        }

        #endregion

        /// <summary>
        /// Empties the named table with TRUNCATE. In Oracle, TRUNCATE is DDL: it commits implicitly
        /// and cannot be rolled back. tableName is trimmed of surrounding whitespace, and any
        /// failure returns false with the message in errMsg.
        /// </summary>
        public override bool cleanTableData(string tableName,out string errMsg)
        {
            errMsg = "";
            try
            {
                Devart.Data.Oracle.OracleCommand cmd = new Devart.Data.Oracle.OracleCommand();
                cmd.CommandText = "truncate table " + tableName.Trim();
                cmd.Connection = m_refConn;

                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return false;
            }
        }
    }
}
