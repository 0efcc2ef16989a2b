/*
 * Stores path lines for the MySQL database in a per-project table named "randomline" followed by
 * m_strProjectID, keeping each line's points in the nodes column as a blob of consecutive X,Y
 * doubles, 16 bytes per point. Adding a line encodes the point list into that blob, first taking
 * an id from getNextID when the info carries -1, and reading decodes the blob back into
 * gw_2d_point values. Lookup, existence check, rename, style and point updates and delete go by
 * name or numeric id. Two further helpers truncate a named table and count the surveys of the
 * current project. Commands run inside try blocks that turn exceptions into a false return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using GW_Util;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// Returns true whenever the query runs, even if no row has that name, in which case nID
        /// stays -1; if several rows share the name, the last one read wins.
        /// </summary>
        public override bool getPathIDByName(string strName, out int nID)
        {
            nID = -1;
            if (!m_bConnected)
            {
                return false;
            }

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strQuery = "";
                // The project id is formatted into the table name, while the line name is bound as
                // the @name parameter.
                strQuery = string.Format("select id from randomline{0}", m_strProjectID) + " where name = @name";
                cmd.CommandText = strQuery;
                cmd.Parameters.Add(new MySqlParameter("@name", strName));
                MySqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    nID = dr.GetInt32("id");
                }
                dr.Close();
                return true;
            }
            catch (Exception ex)
            {

            }

            return false;
        }

        /// <summary>
        /// Fills lstData with the points of one path line and returns true only if at least one
        /// point was decoded; the list is cleared first, so it is empty on most failures.
        /// </summary>
        public override bool getPathLineData(int nPathID, ref List<gw_2d_point> lstData)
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
            bool bRet = true;
            MySqlDataReader dr = null;

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strQuery = "";
                strQuery = string.Format("select nodes from randomline{0}", m_strProjectID) + " where id=" + nPathID.ToString();
                cmd.CommandText = strQuery;
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // Blob layout: per point, 8 bytes of X then 8 bytes of Y as doubles, in the
                    // byte order BitConverter uses on this machine.
                    byte[] arrData = (byte[])(dr["nodes"]);
                    // A blob too short to hold one point makes the call fail.
                    if (arrData.Length < 16)
                    {
                        bRet = false;
                        break;
                    }
                    int nOffset = 0;
                    // Decodes whole 16-byte pairs only, e.g. a 40-byte blob yields 2 points and
                    // its last 8 bytes are ignored.
                    while ((nOffset + 16) <= arrData.Length)
                    {
                        gw_2d_point objPt = new gw_2d_point();
                        objPt.m_fX = BitConverter.ToDouble(arrData, nOffset);
                        objPt.m_fY = BitConverter.ToDouble(arrData, nOffset + 8);
                        lstData.Add(objPt);
                        nOffset += 16;
                    }
                    bRet = (lstData.Count > 0);
                    // Only the first returned row is decoded.
                    break;
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                // The reader is closed here as well, so it is released even when decoding throws.
                if (dr != null)
                    dr.Close();
            }

            return bRet;
        }

        /// <summary>
        /// Inserts one path line with its style and encoded points; nID receives the id used, and
        /// true means a row was written under that id.
        /// </summary>
        public override bool addPathLine(gw_path_line_info objInfo, List<gw_2d_point> lstData, out int nID)
        {
            // nID starts as the caller's id so that an early false return still reports it.
            nID = objInfo.m_nPathID;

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

            // An id of -1 marks a new line, whose id is taken from the table's next-id helper.
            if (objInfo.m_nPathID == -1)
            {
                string strMsg = "";
                // A null or non-numeric id leaves nID at -1, so nothing is inserted and false is
                // returned.
                string strID = getNextID("randomline" + m_strProjectID, out strMsg);
                if (strID != null)
                {
                    if (!int.TryParse(strID, out nID))
                    {
                        nID = -1;
                    }
                }
            }
            else
            {
                nID = objInfo.m_nPathID;
            }

            if (nID != -1)
            {
                // The id is written into objInfo before the parameters below read m_nPathID from
                // it.
                objInfo.m_nPathID = nID;

                try
                {
                    MySqlCommand cmd = m_refConn.CreateCommand();
                    string strInsert = string.Format("insert into randomline{0}(id, node_num, name, nodes,LINECOLOR,LINEWIDTH,LINESTYLE) ", m_strProjectID) +
                    "values(@id, @node_num, @name, @nodes,@LINECOLOR,@LINEWIDTH,@LINESTYLE)";
                    cmd.CommandText = strInsert;
                    cmd.Parameters.Add(new MySqlParameter("@id", objInfo.m_nPathID));
                    // node_num comes from m_nPointNum in the info, not from the list length.
                    cmd.Parameters.Add(new MySqlParameter("@node_num", objInfo.m_nPointNum));
                    cmd.Parameters.Add(new MySqlParameter("@name", objInfo.m_strName));
                    // Two doubles per point, e.g. 3 points give a 48-byte blob; updatePathLine
                    // builds the same layout.
                    byte[] arrData = new byte[lstData.Count * 2 * sizeof(double)];
                    int nCount = 0;
                    for (int i = 0; i < lstData.Count; i++)
                    {
                        byte[] arr = BitConverter.GetBytes(lstData[i].m_fX);
                        for (int t = 0; t < arr.Length; t++)
                        {
                            arrData[nCount] = arr[t];
                            nCount++;
                        }

                        arr = BitConverter.GetBytes(lstData[i].m_fY);
                        for (int t = 0; t < arr.Length; t++)
                        {
                            arrData[nCount] = arr[t];
                            nCount++;
                        }
                    }
                    cmd.Parameters.Add(new MySqlParameter("@nodes", arrData));
                    // The color is stored by its Name string and the style by its ToString text.
                    cmd.Parameters.Add(new MySqlParameter("@LINECOLOR", objInfo.m_refLineColor.Name));
                    cmd.Parameters.Add(new MySqlParameter("@LINEWIDTH", objInfo.m_nLineWidth));
                    cmd.Parameters.Add(new MySqlParameter("@LINESTYLE", objInfo.m_refLineStyle.ToString()));                   
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    return false;
                }
            }

            return nID != -1;
        }

        /// <summary>
        /// Returns true whenever the delete runs, including when no row has that id.
        /// </summary>
        public override bool deletePathLine(int nID)
        {
            if (!m_bConnected)
            {
                return false;
            }

            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string cmdString = string.Format("delete from randomline{0} where id={1}", m_strProjectID, nID);
                cmd.CommandText = cmdString;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Rewrites only color, width and style of the row matching m_nPathID; width and id are
        /// formatted into the SQL, and there is no m_bConnected check, so a failing command ends in
        /// the catch.
        /// </summary>
        public override bool updatePathLineInfo(gw_path_line_info objInfo)
        {
            try
            {
                string strSql = string.Format("update randomline{0}" +
                               " set LINECOLOR=@LINECOLOR, LINEWIDTH={1},LINESTYLE=@LINESTYLE" +
                               " where ID={2}", m_strProjectID, objInfo.m_nLineWidth, objInfo.m_nPathID);
                MySqlCommand cmd = new MySqlCommand(strSql, m_refConn);
                cmd.Parameters.Add(new MySqlParameter("@LINECOLOR", objInfo.m_refLineColor.Name));
                cmd.Parameters.Add(new MySqlParameter("@LINESTYLE", objInfo.m_refLineStyle.ToString()));
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Replaces a line's point blob and sets node_num to the list's count; it does not check
        /// m_bConnected, so an unusable connection or list ends in the catch with false.
        /// </summary>
        public override bool updatePathLine(int nID, List<gw_2d_point> lstData)
        {
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strUpdate = string.Format("update randomline{0} set node_num=@node_num,nodes=@nodes where id={1}", 
                    m_strProjectID, nID);
                cmd.CommandText = strUpdate;
                cmd.Parameters.Add(new MySqlParameter("@node_num", lstData.Count));

                byte[] arrData = new byte[lstData.Count * 2 * sizeof(double)];
                int nCount = 0;
                for (int i = 0; i < lstData.Count; i++)
                {
                    byte[] arr = BitConverter.GetBytes(lstData[i].m_fX);
                    for (int t = 0; t < arr.Length; t++)
                    {
                        arrData[nCount] = arr[t];
                        nCount++;
                    }

                    arr = BitConverter.GetBytes(lstData[i].m_fY);
                    for (int t = 0; t < arr.Length; t++)
                    {
                        arrData[nCount] = arr[t];
                        nCount++;
                    }
                }
                cmd.Parameters.Add(new MySqlParameter("@nodes", arrData));
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false both when no line has this name and when the query fails, so the two cases
        /// cannot be told apart.
        /// </summary>
        public override bool isExistedPathLine(string strName)
        {
            if (!m_bConnected)
            {
                return false;
            }              

            bool bRet = false;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strQuery = "";
                strQuery = string.Format("select count(*) as RecNum from randomline{0}", m_strProjectID) + " where name = @name";
                cmd.CommandText = strQuery;
                cmd.Parameters.Add(new MySqlParameter("@name", strName));
                MySqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // The count is read as a string and converted, so a non-numeric value throws
                    // into the catch and leaves false.
                    int nCount = Convert.ToInt32(dr.GetString("RecNum"));
                    bRet = (nCount > 0);
                }
                dr.Close();               
            }
            catch (Exception ex)
            {

            }

            return bRet;
        }

        /// <summary>
        /// Renames by id and returns true once the update runs, whether or not a row matched.
        /// </summary>
        public override bool renamePathLine(int nID, string strNewName)
        {
            try
            {
                string strSql = string.Format("update randomline{0}" +
                               " set name=@name" +
                               " where ID={1}", m_strProjectID, nID);
                MySqlCommand cmd = new MySqlCommand(strSql, m_refConn);
                cmd.Parameters.Add(new MySqlParameter("@name", strNewName));
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Empties a whole table by name and returns false with the exception message in errMsg on
        /// failure.
        /// </summary>
        public override bool cleanTableData(string tableName, out string errMsg)
        {
            errMsg = "";

            try
            {
               MySqlCommand cmd = new MySqlCommand();
               // The trimmed name goes straight into the TRUNCATE statement.
               cmd.CommandText = "truncate table " + tableName.Trim();
               cmd.Connection = m_refConn;
               cmd.ExecuteNonQuery();
               return true;
            }
            catch (System.Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// True only when the surveys table holds at least one row for this project.
        /// </summary>
        public override bool hasSurveyInProject()
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                // A project id that is not an integer makes int.Parse throw, which the catch turns
                // into false.
                cmd.CommandText = string.Format("select count(*) from surveys where PROJECTID={0};", int.Parse(m_strProjectID));
                cmd.Connection = m_refConn;
                int result = Convert.ToInt32(cmd.ExecuteScalar());
                return result > 0;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
    }
}
