/*
 * Reads and writes well records and bookkeeping values in MySQL over m_refConn. These cover well
 * categories, the current project's well groups, well head rows in WELL_MASTER plus the project ID
 * with their position counts, SPS file index lookup and next auto-increment IDs. Well heads are
 * imported from a '|' separated list of '^' separated fields, skipping names that already exist.
 * They are looked up again from a comma-separated name list that returns "id^name" pairs joined by
 * '|'.
 */
using GW_Util;
using MySql.Data.MySqlClient;
using SEWPF.DataManager.Info;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {
        /// <summary>
        /// 取井类别列表
        /// </summary>
        /// <param name="lstWellCategory"></param>
        /// <returns></returns>
        public override bool getWellCategoryInfo(ref List<gw_well_category_info> lstWellCategory)
        {
            // Reads all rows of the shared well_category table, which has no project or survey
            // suffix. Both guards return false before the list is cleared. After that, exceptions
            // are swallowed and the result is true only when a category was read.
            if (!this.m_bConnected)
            {
                return false;
            }

            if (lstWellCategory == null)
            {
                return false;
            }

            lstWellCategory.Clear();

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                string strSQL = @"select c_id,c_name from well_category";
                command.CommandText = strSQL;

                MySqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    gw_well_category_info item = new gw_well_category_info
                    {
                        m_nID = reader.GetInt32("c_id"),
                        m_strName = reader.GetString("c_name")
                    };
                    lstWellCategory.Add(item);
                }

                reader.Close();
            }
            catch (System.Exception)
            {
            }

            return (lstWellCategory.Count > 0);
        }

        /// <summary>
        /// 取井组列表
        /// </summary>
        /// <param name="lstWellGroupInfo"></param>
        /// <returns></returns>
        public override bool getWellGroupInfo(ref List<gw_well_group_info> lstWellGroupInfo)
        {
            if (!this.m_bConnected)
            {
                return false;
            }

            if (lstWellGroupInfo == null)
            {
                return false;
            }

            lstWellGroupInfo.Clear();

            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                // The table name takes the project ID from the m_strProjectID field, so the
                // current project must be set before this is called.
                string strSQL = @"select id,name,create_date from wellgroup" + m_strProjectID;
                command.CommandText = strSQL;

                MySqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    gw_well_group_info item = new gw_well_group_info();

                    item.m_nID = reader.GetInt32("id");
                    item.m_strName = reader.GetString("name");
                    try
                    {
                        // GetDateTime throws on a null or unreadable create_date. The current time
                        // is substituted so that the group is still listed.
                        item.m_refCreateDate = reader.GetDateTime("create_date");
                    }
                    catch (System.Exception ) { item.m_refCreateDate = DateTime.Now; }

                    lstWellGroupInfo.Add(item);
                }

                reader.Close();
            }
            catch (System.Exception)
            {
            }

            return (lstWellGroupInfo.Count > 0);
        }

        /// <summary>
        /// 取井组信息
        /// </summary>
        /// <param name="nWellGroupID">井组ID</param>
        /// <param name="refWellGroupInfo"></param>
        /// <returns></returns>
        public override bool getWellGroupInfo(int nWellGroupID, ref gw_well_group_info refWellGroupInfo)
        {
            // Fills the caller's object in place from the first matching row, so it must be
            // non-null. The result is false when no row matches or the query fails.
            if (!this.m_bConnected)
            {
                return false;
            }

            if (refWellGroupInfo == null)
            {
                return false;
            }

            bool bResult = false;
            try
            {
                MySqlCommand command = this.m_refConn.CreateCommand();

                //取井组名
                string strSQL = string.Format("select id,name,create_date from wellgroup{0} where id={1}", this.m_strProjectID, nWellGroupID);
                command.CommandText = strSQL;

                MySqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    refWellGroupInfo.m_nID = reader.GetInt32("id");
                    refWellGroupInfo.m_strName = reader.GetString("name");
                    try
                    {
                        refWellGroupInfo.m_refCreateDate = reader.GetDateTime("create_date");
                    }
                    catch (System.Exception ) { refWellGroupInfo.m_refCreateDate = DateTime.Now; }
                    bResult = true;
                    break;
                }

                reader.Close();
            }
            catch (System.Exception)
            {
            }

            return bResult;
        }

        /// <summary>
        /// Finds the well by name, then counts its rows in WELL_POS_DATA plus the project ID and
        /// stores the count in No. Only the first matching well is used, and surface coordinates
        /// are read as float. If no well has the name, WellId keeps the value WellPathInfo starts
        /// with and the count runs for that ID. Any exception returns null with errMsg.
        /// </summary>
        public override WellPathInfo getFirstWellPathInfo(int _projId, string wellName, out string errMsg)
        {
            errMsg = "";
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format("select id, surf_x_coord,surf_y_coord from  WELL_MASTER{0} where name = @name", _projId);
                cmd.Parameters.AddWithValue("@name", wellName);
                MySqlDataReader reader = cmd.ExecuteReader();
                WellPathInfo pathInfo = new WellPathInfo();
                if (reader.Read())
                {
                    pathInfo.WellId = reader.GetInt32(0);
                    pathInfo.X = reader.GetFloat(1);
                    pathInfo.Y = reader.GetFloat(2);
                }
                reader.Close();
                // The second query reuses the command. The bound @name stays attached, but the new
                // text does not refer to it.
                cmd.CommandText = string.Format("select Count(*) from  WELL_POS_DATA{0} where WELL_ID = {1}", _projId, pathInfo.WellId);
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    pathInfo.No = reader.GetInt32(0);
                }
                reader.Close();
                reader.Dispose();
                cmd.Dispose();
                return pathInfo;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 通过spsName获取spsID
        /// </summary>
        /// <param name="spsName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public override int getSPSIdByName(string spsName, out String errMsg)
        {
            // Returns FILEINDEX, not the row ID, for the SPS file with this name. With several
            // matches the last row read wins. No match or an exception gives 0, with errMsg set
            // only for the exception.
            errMsg = "";
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = "select FILEINDEX from  SPS_X_FILENAMES where FILENAEM = @name";
                cmd.Parameters.AddWithValue("@name", spsName);
                MySqlDataReader reader = cmd.ExecuteReader();
                int fileID = 0;
                while (reader.Read())
                {
                    fileID = reader.GetInt32(0);
                }
                reader.Close();
                reader.Dispose();
                cmd.Dispose();
                return fileID;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// 获取某张表自动生成的下个ID
        /// </summary>
        /// <param name="se_id"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public override string getNextDataSetID(int se_id, out String errMsg)
        {
            // Asks information_schema for the auto_increment value of seismicdataset plus se_id in
            // the schema named by m_strDBName, i.e. the ID the next insert would get, as text. A
            // missing table makes ExecuteScalar return null, which Convert.ToString turns into an
            // empty string. An exception returns null.
            errMsg = "";
            MySqlCommand cmd = new MySqlCommand();
            cmd.Connection = m_refConn;
            try
            {
                cmd.CommandText = "SELECT auto_increment FROM information_schema.TABLES WHERE TABLE_SCHEMA=@schema AND TABLE_NAME=@table";
                cmd.Parameters.AddWithValue("@schema", m_strDBName);
                cmd.Parameters.AddWithValue("@table", "seismicdataset" + se_id);
                string s_id = Convert.ToString(cmd.ExecuteScalar());
                cmd.Dispose();
                return s_id;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// get next ID
        /// </summary>
        /// <param name="strTableName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public override string getNextID(string strTableName, out String errMsg)
        {
            // Same lookup as getNextDataSetID, for any table name given by the caller.
            errMsg = "";
            MySqlCommand cmd = new MySqlCommand();
            cmd.Connection = m_refConn;
            try
            {
                cmd.CommandText = "SELECT auto_increment FROM information_schema.TABLES WHERE TABLE_SCHEMA=@schema AND TABLE_NAME=@table";
                cmd.Parameters.AddWithValue("@schema", m_strDBName);
                cmd.Parameters.AddWithValue("@table", strTableName);
                string s_id = Convert.ToString(cmd.ExecuteScalar());
                cmd.Dispose();
                return s_id;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 导入井
        /// </summary>
        /// <param name="projId">projId</param>
        /// <param name="wellInfoStr">wellInfoStr</param>
        /// <param name="errMsg">errMsg</param>
        /// <returns>导入结果</returns>
        public override bool importWellHeadInfo(int projId, string wellInfoStr, out string errMsg)
        {
            // Imports well heads from records separated by '|', with fields separated by '^': 0
            // name, 1 symbol code, 2 X, 3 Y, 4 depth datum, 6 final depth; field 5 is not read.
            // "W1^3^100.5^200.5^12^0^3000" inserts W1 with symbol 3 at (100.5, 200.5), datum 12
            // and final depth 3000. Records that are short, whose name contains "update" or
            // "delete", that name an existing well, or that fail to parse or insert are skipped
            // silently, and the method still returns true.
            errMsg = "";
            try
            {
                if (string.IsNullOrEmpty(wellInfoStr))
                {
                    return true;
                }
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                string[] wellInfoS = wellInfoStr.Split('|');
                foreach (string s in wellInfoS)
                {
                    try
                    {
                        // Empty records, such as the one after a trailing '|', are skipped.
                        if (string.IsNullOrEmpty(s) || wellInfoStr.Trim().Length == 0)
                        {
                            continue;
                        }
                        string[] wellStr = s.Split('^');
                        // With fewer than seven fields, field 6 would be out of range, so the
                        // record is skipped.
                        if (wellStr.Length < 7)
                        {
                            continue;
                        }
                        if (wellStr[0].ToLower().Trim().Contains("update") || wellStr[0].ToLower().Trim().Contains("delete"))
                        {
                            continue;
                        }
                        cmd.CommandText = string.Format("select count(*) from WELL_MASTER{0} where name = @name", projId);
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@name", wellStr[0].Trim());
                        // The count is compared as text, so any existing well with the same
                        // trimmed name blocks the insert.
                        if (cmd.ExecuteScalar().ToString().Trim() != "0")
                        {
                            continue;
                        }
                        cmd.CommandText = string.Format("insert into WELL_MASTER{0}" +
                            "( symbol_code, name, surf_x_coord,surf_y_coord,final_depth,depth_datum)" +
                            "values( @symbol_code, @name, @surf_x_coord, @surf_y_coord, @final_depth, @depth_datum)", projId);
                        cmd.Parameters.Clear();
                        // Symbol code 0 is stored as -1, and other codes are stored as parsed.
                        if (int.Parse(wellStr[1]) == 0)
                        {
                            cmd.Parameters.Add("@symbol_code", -1);
                        }
                        else
                        {
                            cmd.Parameters.Add("@symbol_code", int.Parse(wellStr[1]));
                        }
                        cmd.Parameters.Add("@name", wellStr[0].Trim());
                        cmd.Parameters.Add("@surf_x_coord", double.Parse(wellStr[2]));
                        cmd.Parameters.Add("@surf_y_coord", double.Parse(wellStr[3]));
                        cmd.Parameters.Add("@final_depth", double.Parse(wellStr[6]));
                        cmd.Parameters.Add("@depth_datum", double.Parse(wellStr[4]));
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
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
        /// 更新井
        /// </summary>
        /// <param name="projId">projId</param>
        /// <param name="wli">wli</param>
        /// <param name="errMsg">errMsg</param>
        /// <returns>导入结果</returns>
        public override bool updateWellHeadInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            // Rewrites name, coordinates, final depth and depth datum of the WELL_MASTER row whose
            // ID is appended to the SQL, leaving the symbol code unchanged. A null wli is a no-op
            // that returns true, and true is also returned when no row has that ID.
            errMsg = "";
            try
            {
                if (wli == null)
                {
                    return true;
                }
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = string.Format("update WELL_MASTER{0}" +
                    " set  name=@name, surf_x_coord=@surf_x_coord,surf_y_coord=@surf_y_coord,final_depth=@final_depth,depth_datum=@depth_datum where id=",
                    projId) + wli.WellID;
                cmd.Parameters.Clear();
                // StopDept is written to final_depth and BE to depth_datum.
                cmd.Parameters.Add("@name", wli.WellName);
                cmd.Parameters.Add("@surf_x_coord", wli.X);
                cmd.Parameters.Add("@surf_y_coord", wli.Y);
                cmd.Parameters.Add("@final_depth", wli.StopDept);
                cmd.Parameters.Add("@depth_datum", wli.BE);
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

        /// <summary>
        /// 通过井名字获取多口井
        /// </summary>
        /// <param name="projId">工区ID</param>
        /// <param name="wellNames">井名</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>获取结果</returns>
        public override string getWellIdInfoByNames(int projId, string wellNames, out string errMsg)
        {
            // Looks up well IDs for a comma-separated name list, matching case-insensitively by
            // lowering both sides, and returns "id^name" pairs joined by '|'. Empty names are
            // skipped and each remaining name gets its own parameter: "A,,b" binds @name0 = "a"
            // and @name1 = "b". Empty input gives "". Any exception gives null with errMsg,
            // including input of only commas, which produces an empty in () list.
            errMsg = "";
            try
            {
                if (string.IsNullOrEmpty(wellNames))
                {
                    return "";
                }
                string[] names = wellNames.Split(',');
                StringBuilder sbName = new StringBuilder();
                List<string> lstName = new List<string>();
                foreach (string s in names)
                {
                    if (string.IsNullOrEmpty(s))
                    {
                        continue;
                    }
                    if (sbName.Length == 0)
                    {
                        sbName.Append("@name" + lstName.Count);
                    }
                    else
                    {
                        sbName.Append(",@name" + lstName.Count);
                    }
                    lstName.Add(s.ToLower());
                }
                string strName = string.Join(",", lstName.ToArray()).Trim();
                // If any lowered name contains delete, update or insert, the whole lookup returns
                // "" without querying. A well whose name contains one of those words is therefore
                // not found, even within a longer list.
                if (strName.Contains("delete") || strName.Contains("update") || strName.Contains("insert"))
                {
                    return "";
                }
                string strSQL = string.Format("select id, name from WELL_MASTER{0} where Lower(name) in ({1})", projId, sbName.ToString());
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = m_refConn;
                cmd.CommandText = strSQL;
                for (int i = 0; i < lstName.Count; i++)
                {
                    cmd.Parameters.AddWithValue("@name" + i, lstName[i]);
                }
                StringBuilder sbId = new StringBuilder();
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (sbId.Length == 0)
                    {
                        // Rows come in the server's order rather than the order of the input
                        // names, and a name that matches no well is simply absent.
                        sbId.Append(reader.GetInt32("id") + "^" + reader.GetString("name"));
                    }
                    else
                    {
                        sbId.Append("|" + reader.GetInt32("id") + "^" + reader.GetString("name"));
                    }
                }
                reader.Close();
                reader.Dispose();
                return sbId.ToString();
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

    }
}
