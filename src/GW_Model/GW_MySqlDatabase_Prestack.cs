/*
 * Reads prestack seismic dataset records from MySQL and manages how those datasets are grouped.
 * Each survey has its own tables, named by a prefix followed by the survey number. The three
 * getPrestackSeismicInfo overloads each run a select on m_refConn and map every row into
 * gw_prestack_seismic_info. Null columns get fixed defaults, and Z values are rescaled by the Z
 * unit code. The group-aware getters first load the whole list, or the list for one type, and then
 * prune it with keepPrestackSeismicOfGroup against the group relation table. The remaining members
 * pass a table prefix and the survey id to shared group helpers. The readers return false at once
 * when m_bConnected is false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MySql.Data.MySqlClient;

using GW_Util;

namespace GW_Model
{
    public partial class GW_MySqlDatabase : GW_Database
    {

        /// <summary>
        /// Loads every row of the survey's dataset table into lstSeismicInfo, replacing what the
        /// list held. It returns true only when at least one row was added. A null list or a closed
        /// connection returns false before any database work.
        /// </summary>
        public override bool getPrestackSeismicInfo(int nSurveyID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            if (lstSeismicInfo == null)
            {
                return false;
            }

            if (m_bConnected == false)
            {
                return false;
            }
            // The list is cleared only after both guards pass, so on a closed connection the
            // caller's previous entries stay in it.
            lstSeismicInfo.Clear();

            MySqlDataReader aReader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                // The survey number is appended to the table name, so survey 12 reads
                // binid_preseismicdataset12.
                string strSql = "select * from binid_preseismicdataset" + nSurveyID.ToString();
                cmd.CommandText = strSql;
                aReader = cmd.ExecuteReader();
                // One instance is created before the loop, and its fields are overwritten for each
                // row before Add. Whether list entries are independent depends on whether
                // gw_prestack_seismic_info is a struct or a class, so check that before reordering
                // these steps.
                gw_prestack_seismic_info stPrestackInfo = new gw_prestack_seismic_info();
                while (aReader.Read())
                {
                    stPrestackInfo.m_nID = aReader.GetInt32("id");
                    stPrestackInfo.m_strName = aReader.GetString("name");
                    stPrestackInfo.m_strPath = aReader.GetString("path");

                    // A row whose inline_start or xline_start is NULL is skipped and never added.
                    // All later columns are optional and fall back to defaults.
                    if (aReader.IsDBNull(aReader.GetOrdinal("inline_start")))
                    {
                        continue;
                    }
                    stPrestackInfo.m_nMinInLine = aReader.GetInt32("inline_start");
                    if (aReader.IsDBNull(aReader.GetOrdinal("xline_start")))
                    {
                        continue;
                    }
                    stPrestackInfo.m_nMinXLine = aReader.GetInt32("xline_start");


                    // A null inline or crossline step becomes 1.
                    if (aReader.IsDBNull(aReader.GetOrdinal("inline_step")))
                    {
                        stPrestackInfo.m_nInLineInc = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nInLineInc = aReader.GetInt32("inline_step");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("xline_step")))
                    {
                        stPrestackInfo.m_nXLineInc = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nXLineInc = aReader.GetInt32("xline_step");
                    }

                    // A null stop becomes 1, not the start value. For example, inline_start 100
                    // with a null inline_stop gives a minimum of 100 and a maximum of 1.
                    if (aReader.IsDBNull(aReader.GetOrdinal("inline_stop")))
                    {
                        stPrestackInfo.m_nMaxInLine = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nMaxInLine = aReader.GetInt32("inline_stop");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("xline_stop")))
                    {
                        stPrestackInfo.m_nMaxXLine = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nMaxXLine = aReader.GetInt32("xline_stop");
                    }

                    // A null Z start or end becomes 0 and a null Z step becomes 1. These are raw
                    // values that the unit switch below rescales, so the defaults are rescaled
                    // too.
                    if (aReader.IsDBNull(aReader.GetOrdinal("z_start")))
                    {
                        stPrestackInfo.m_fStartZ = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fStartZ = aReader.GetFloat("z_start");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_step")))
                    {
                        stPrestackInfo.m_fZInc = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_fZInc = aReader.GetFloat("z_step");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_stop")))
                    {
                        stPrestackInfo.m_fEndZ = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fEndZ = aReader.GetFloat("z_stop");
                    }

                    // Null amplitude bounds give a range of -1 to 1, and a null invalid_val
                    // becomes 0.
                    if (aReader.IsDBNull(aReader.GetOrdinal("min_amp")))
                    {
                        stPrestackInfo.m_fMinAmp = -1;
                    }
                    else
                    {
                        stPrestackInfo.m_fMinAmp = aReader.GetFloat("min_amp");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_amp")))
                    {
                        stPrestackInfo.m_fMaxAmp = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_fMaxAmp = aReader.GetFloat("max_amp");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("invalid_val")))
                    {
                        stPrestackInfo.m_fInvalidValue = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fInvalidValue = aReader.GetFloat("invalid_val");
                    }

                    // A null z_unit becomes 1. The Z switch below does not rescale code 1, so Z
                    // values stay as stored.
                    if (aReader.IsDBNull(aReader.GetOrdinal("z_unit")))
                    {
                        stPrestackInfo.m_nZUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nZUnitCode = aReader.GetInt32("z_unit");
                    }
                    if (aReader.IsDBNull(aReader.GetOrdinal("amp_unit")))
                    {
                        stPrestackInfo.m_nAmpUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nAmpUnitCode = aReader.GetInt32("amp_unit");
                    }

                    // The azimuth, offset and angle limits are read with GetInt32 and assigned to
                    // the m_f fields. Each null becomes 0.
                    if (aReader.IsDBNull(aReader.GetOrdinal("min_azimuth")))
                    {
                        stPrestackInfo.m_fMinAzimuth = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMinAzimuth = aReader.GetInt32("min_azimuth");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_azimuth")))
                    {
                        stPrestackInfo.m_fMaxAzimuth = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMaxAzimuth = aReader.GetInt32("max_azimuth");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_offset")))
                    {
                        stPrestackInfo.m_fMinOffset = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMinOffset = aReader.GetInt32("min_offset");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_offset")))
                    {
                        stPrestackInfo.m_fMaxOffset = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMaxOffset = aReader.GetInt32("max_offset");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_angle")))
                    {
                        stPrestackInfo.m_fMinAngle = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMinAngle = aReader.GetInt32("min_angle");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_angle")))
                    {
                        stPrestackInfo.m_fMaxAngle = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMaxAngle = aReader.GetInt32("max_angle");
                    }

                    // A null type and null azimuth, offset and angle unit codes each become 1.
                    if (aReader.IsDBNull(aReader.GetOrdinal("type")))
                    {
                        stPrestackInfo.m_nType = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nType = aReader.GetInt32("type");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("azimuth_unit")))
                    {
                        stPrestackInfo.m_nAzimuthUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nAzimuthUnitCode = aReader.GetInt32("azimuth_unit");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("offset_unit")))
                    {
                        stPrestackInfo.m_nOffsetUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nOffsetUnitCode = aReader.GetInt32("offset_unit");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("angle_unit")))
                    {
                        stPrestackInfo.m_nAngleUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nAngleUnitCode = aReader.GetInt32("angle_unit");
                    }

                    // Z start, end and step are rescaled in place according to the Z unit code.
                    // This step must stay after the reads of z_start, z_step, z_stop and z_unit,
                    // because it multiplies the values already stored. Codes other than 6, 5, 52
                    // and 53 leave them unchanged.
                    switch (stPrestackInfo.m_nZUnitCode)
                    {
                        // Code 6 multiplies by one million, so a z_start of 0.002 becomes 2000.
                        case 6:
                            {
                                stPrestackInfo.m_fStartZ = stPrestackInfo.m_fStartZ * 1000000;
                                stPrestackInfo.m_fEndZ = stPrestackInfo.m_fEndZ * 1000000;
                                stPrestackInfo.m_fZInc = stPrestackInfo.m_fZInc * 1000000;
                            }
                            break;
                        // Code 5 multiplies by a thousand, so a z_start of 1.5 and a z_step of
                        // 0.004 become 1500 and 4. A z_step that defaulted to 1 becomes 1000.
                        case 5:
                            {
                                stPrestackInfo.m_fStartZ = stPrestackInfo.m_fStartZ * 1000;
                                stPrestackInfo.m_fEndZ = stPrestackInfo.m_fEndZ * 1000;
                                stPrestackInfo.m_fZInc = stPrestackInfo.m_fZInc * 1000;
                            }
                            break;
                        // Code 52 divides by a thousand, so a z_stop of 3000 becomes 3.
                        case 52:
                            {
                                stPrestackInfo.m_fStartZ = stPrestackInfo.m_fStartZ / 1000;
                                stPrestackInfo.m_fEndZ = stPrestackInfo.m_fEndZ / 1000;
                                stPrestackInfo.m_fZInc = stPrestackInfo.m_fZInc / 1000;
                            }
                            break;
                        // Code 53 divides by a hundred, so a z_stop of 250 becomes 2.5.
                        case 53:
                            {
                                stPrestackInfo.m_fStartZ = stPrestackInfo.m_fStartZ / 100;
                                stPrestackInfo.m_fEndZ = stPrestackInfo.m_fEndZ / 100;
                                stPrestackInfo.m_fZInc = stPrestackInfo.m_fZInc / 100;
                            }
                            break;

                    }

                    // A null trace_num_per_frame becomes 1 and a null status becomes -1.
                    if (aReader.IsDBNull(aReader.GetOrdinal("trace_num_per_frame")))
                    {
                        stPrestackInfo.m_nTraceNumPerFrame = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nTraceNumPerFrame = aReader.GetInt32("trace_num_per_frame");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("status")))
                    {
                        stPrestackInfo.m_nStatus = -1;
                    }
                    else
                    {
                        stPrestackInfo.m_nStatus = aReader.GetInt32("status");
                    }
                    // Only rows that passed both start-line checks reach this Add.
                    lstSeismicInfo.Add(stPrestackInfo);
                }
                // Closing here frees the connection's reader on the normal path. The finally block
                // covers an exception that jumps past this line.
                aReader.Close();
            }
            catch (System.Exception ex)
            {
                // Any exception is caught and only written to debug output, whether it is a SQL
                // error such as a missing survey table, an absent column, or a failing Get call.
                // The caller learns of it only through the return value.
                System.Diagnostics.Debug.WriteLine("Open prestack data failed!   :" + ex.Message);
            }
            finally
            {
                if (aReader != null)
                    aReader.Close();
            }
            // If a failure happens partway through, rows added before it stay in the list and the
            // method can still return true. A query that succeeds but finds no rows returns false.
            return lstSeismicInfo.Count > 0;
        }

        /// <summary>
        /// Works like the survey-wide overload, but the select adds a type filter; for example,
        /// survey 3 with type 2 queries binid_preseismicdataset3 where type=2. Mapping, defaults
        /// and Z rescaling are repeated in all three readers, so a column change must be made in
        /// each.
        /// </summary>
        public override bool getPrestackSeismicInfo(int nSurveyID, int nDataType, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            if (lstSeismicInfo == null)
            {
                return false;
            }

            if (m_bConnected == false)
            {
                return false;
            }
            lstSeismicInfo.Clear();

            MySqlDataReader aReader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();

                // nSurveyID and nDataType are formatted straight into the SQL text.
                string strSql = string.Format("select * from binid_preseismicdataset{0} where type={1}", nSurveyID, nDataType);
                cmd.CommandText = strSql;
                aReader = cmd.ExecuteReader();
                gw_prestack_seismic_info stPrestackInfo = new gw_prestack_seismic_info();
                while (aReader.Read())
                {
                    stPrestackInfo.m_nID = aReader.GetInt32("id");
                    stPrestackInfo.m_strName = aReader.GetString("name");
                    stPrestackInfo.m_strPath = aReader.GetString("path");

                    // The same skip rule applies as in the first overload: rows lacking either
                    // start line are left out of the result.
                    if (aReader.IsDBNull(aReader.GetOrdinal("inline_start")))
                    {
                        continue;
                    }
                    stPrestackInfo.m_nMinInLine = aReader.GetInt32("inline_start");
                    if (aReader.IsDBNull(aReader.GetOrdinal("xline_start")))
                    {
                        continue;
                    }
                    stPrestackInfo.m_nMinXLine = aReader.GetInt32("xline_start");


                    if (aReader.IsDBNull(aReader.GetOrdinal("inline_step")))
                    {
                        stPrestackInfo.m_nInLineInc = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nInLineInc = aReader.GetInt32("inline_step");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("xline_step")))
                    {
                        stPrestackInfo.m_nXLineInc = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nXLineInc = aReader.GetInt32("xline_step");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("inline_stop")))
                    {
                        stPrestackInfo.m_nMaxInLine = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nMaxInLine = aReader.GetInt32("inline_stop");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("xline_stop")))
                    {
                        stPrestackInfo.m_nMaxXLine = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nMaxXLine = aReader.GetInt32("xline_stop");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_start")))
                    {
                        stPrestackInfo.m_fStartZ = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fStartZ = aReader.GetFloat("z_start");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_step")))
                    {
                        stPrestackInfo.m_fZInc = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_fZInc = aReader.GetFloat("z_step");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_stop")))
                    {
                        stPrestackInfo.m_fEndZ = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fEndZ = aReader.GetFloat("z_stop");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_amp")))
                    {
                        stPrestackInfo.m_fMinAmp = -1;
                    }
                    else
                    {
                        stPrestackInfo.m_fMinAmp = aReader.GetFloat("min_amp");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_amp")))
                    {
                        stPrestackInfo.m_fMaxAmp = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_fMaxAmp = aReader.GetFloat("max_amp");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("invalid_val")))
                    {
                        stPrestackInfo.m_fInvalidValue = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fInvalidValue = aReader.GetFloat("invalid_val");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_unit")))
                    {
                        stPrestackInfo.m_nZUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nZUnitCode = aReader.GetInt32("z_unit");
                    }
                    if (aReader.IsDBNull(aReader.GetOrdinal("amp_unit")))
                    {
                        stPrestackInfo.m_nAmpUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nAmpUnitCode = aReader.GetInt32("amp_unit");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_azimuth")))
                    {
                        stPrestackInfo.m_fMinAzimuth = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMinAzimuth = aReader.GetInt32("min_azimuth");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_azimuth")))
                    {
                        stPrestackInfo.m_fMaxAzimuth = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMaxAzimuth = aReader.GetInt32("max_azimuth");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_offset")))
                    {
                        stPrestackInfo.m_fMinOffset = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMinOffset = aReader.GetInt32("min_offset");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_offset")))
                    {
                        stPrestackInfo.m_fMaxOffset = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMaxOffset = aReader.GetInt32("max_offset");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_angle")))
                    {
                        stPrestackInfo.m_fMinAngle = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMinAngle = aReader.GetInt32("min_angle");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_angle")))
                    {
                        stPrestackInfo.m_fMaxAngle = 0;
                    }
                    else
                    {
                        stPrestackInfo.m_fMaxAngle = aReader.GetInt32("max_angle");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("type")))
                    {
                        stPrestackInfo.m_nType = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nType = aReader.GetInt32("type");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("azimuth_unit")))
                    {
                        stPrestackInfo.m_nAzimuthUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nAzimuthUnitCode = aReader.GetInt32("azimuth_unit");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("offset_unit")))
                    {
                        stPrestackInfo.m_nOffsetUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nOffsetUnitCode = aReader.GetInt32("offset_unit");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("angle_unit")))
                    {
                        stPrestackInfo.m_nAngleUnitCode = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nAngleUnitCode = aReader.GetInt32("angle_unit");
                    }

                    // Z rescaling works as in the first overload and runs after all Z fields and
                    // z_unit are read.
                    switch (stPrestackInfo.m_nZUnitCode)
                    {
                        case 6:
                            {
                                stPrestackInfo.m_fStartZ = stPrestackInfo.m_fStartZ * 1000000;
                                stPrestackInfo.m_fEndZ = stPrestackInfo.m_fEndZ * 1000000;
                                stPrestackInfo.m_fZInc = stPrestackInfo.m_fZInc * 1000000;
                            }
                            break;
                        case 5:
                            {
                                stPrestackInfo.m_fStartZ = stPrestackInfo.m_fStartZ * 1000;
                                stPrestackInfo.m_fEndZ = stPrestackInfo.m_fEndZ * 1000;
                                stPrestackInfo.m_fZInc = stPrestackInfo.m_fZInc * 1000;
                            }
                            break;
                        case 52:
                            {
                                stPrestackInfo.m_fStartZ = stPrestackInfo.m_fStartZ / 1000;
                                stPrestackInfo.m_fEndZ = stPrestackInfo.m_fEndZ / 1000;
                                stPrestackInfo.m_fZInc = stPrestackInfo.m_fZInc / 1000;
                            }
                            break;
                        case 53:
                            {
                                stPrestackInfo.m_fStartZ = stPrestackInfo.m_fStartZ / 100;
                                stPrestackInfo.m_fEndZ = stPrestackInfo.m_fEndZ / 100;
                                stPrestackInfo.m_fZInc = stPrestackInfo.m_fZInc / 100;
                            }
                            break;

                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("trace_num_per_frame")))
                    {
                        stPrestackInfo.m_nTraceNumPerFrame = 1;
                    }
                    else
                    {
                        stPrestackInfo.m_nTraceNumPerFrame = aReader.GetInt32("trace_num_per_frame");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("status")))
                    {
                        stPrestackInfo.m_nStatus = -1;
                    }
                    else
                    {
                        stPrestackInfo.m_nStatus = aReader.GetInt32("status");
                    }
                    // The same shared instance is added once per accepted row.
                    lstSeismicInfo.Add(stPrestackInfo);
                }
                aReader.Close();
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Open prestack data failed!   :" + ex.Message);
            }
            finally
            {
                if (aReader != null)
                    aReader.Close();
            }
            // True only if at least one typed row was accepted. Errors are reported only through
            // debug output.
            return lstSeismicInfo.Count > 0;
        }

        /// <summary>
        /// Fills the caller's objInfo with the dataset whose id equals nSeismicID. It returns true
        /// only when a row was fully mapped.
        /// </summary>
        public override bool getPrestackSeismicInfo(int nSurveyID, int nSeismicID, ref gw_prestack_seismic_info objInfo)
        {
            if (m_bConnected == false)
            {
                return false;
            }

            // bResult is set only at the end of a fully mapped row. No matching id, a skipped row
            // or an exception all leave it false.
            bool bResult = false;
            MySqlDataReader aReader = null;
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();

                string strSql = string.Format("select * from binid_preseismicdataset{0} where id={1}",
                    nSurveyID, nSeismicID);
                cmd.CommandText = strSql;
                aReader = cmd.ExecuteReader();
                // A loop is used instead of a single Read, so if several rows matched, the last
                // mapped one would be what objInfo holds.
                while (aReader.Read())
                {
                    objInfo.m_nID = aReader.GetInt32("id");
                    objInfo.m_strName = aReader.GetString("name");
                    objInfo.m_strPath = aReader.GetString("path");

                    // Unlike the list readers, this skip happens after id, name and path were
                    // already written into objInfo. The caller's object can therefore be partly
                    // updated while the method returns false.
                    if (aReader.IsDBNull(aReader.GetOrdinal("inline_start")))
                    {
                        continue;
                    }
                    objInfo.m_nMinInLine = aReader.GetInt32("inline_start");
                    if (aReader.IsDBNull(aReader.GetOrdinal("xline_start")))
                    {
                        continue;
                    }
                    objInfo.m_nMinXLine = aReader.GetInt32("xline_start");


                    if (aReader.IsDBNull(aReader.GetOrdinal("inline_step")))
                    {
                        objInfo.m_nInLineInc = 1;
                    }
                    else
                    {
                        objInfo.m_nInLineInc = aReader.GetInt32("inline_step");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("xline_step")))
                    {
                        objInfo.m_nXLineInc = 1;
                    }
                    else
                    {
                        objInfo.m_nXLineInc = aReader.GetInt32("xline_step");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("inline_stop")))
                    {
                        objInfo.m_nMaxInLine = 1;
                    }
                    else
                    {
                        objInfo.m_nMaxInLine = aReader.GetInt32("inline_stop");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("xline_stop")))
                    {
                        objInfo.m_nMaxXLine = 1;
                    }
                    else
                    {
                        objInfo.m_nMaxXLine = aReader.GetInt32("xline_stop");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_start")))
                    {
                        objInfo.m_fStartZ = 0;
                    }
                    else
                    {
                        objInfo.m_fStartZ = aReader.GetFloat("z_start");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_step")))
                    {
                        objInfo.m_fZInc = 1;
                    }
                    else
                    {
                        objInfo.m_fZInc = aReader.GetFloat("z_step");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_stop")))
                    {
                        objInfo.m_fEndZ = 0;
                    }
                    else
                    {
                        objInfo.m_fEndZ = aReader.GetFloat("z_stop");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_amp")))
                    {
                        objInfo.m_fMinAmp = -1;
                    }
                    else
                    {
                        objInfo.m_fMinAmp = aReader.GetFloat("min_amp");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_amp")))
                    {
                        objInfo.m_fMaxAmp = 1;
                    }
                    else
                    {
                        objInfo.m_fMaxAmp = aReader.GetFloat("max_amp");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("invalid_val")))
                    {
                        objInfo.m_fInvalidValue = 0;
                    }
                    else
                    {
                        objInfo.m_fInvalidValue = aReader.GetFloat("invalid_val");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("z_unit")))
                    {
                        objInfo.m_nZUnitCode = 1;
                    }
                    else
                    {
                        objInfo.m_nZUnitCode = aReader.GetInt32("z_unit");
                    }
                    if (aReader.IsDBNull(aReader.GetOrdinal("amp_unit")))
                    {
                        objInfo.m_nAmpUnitCode = 1;
                    }
                    else
                    {
                        objInfo.m_nAmpUnitCode = aReader.GetInt32("amp_unit");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_azimuth")))
                    {
                        objInfo.m_fMinAzimuth = 0;
                    }
                    else
                    {
                        objInfo.m_fMinAzimuth = aReader.GetInt32("min_azimuth");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_azimuth")))
                    {
                        objInfo.m_fMaxAzimuth = 0;
                    }
                    else
                    {
                        objInfo.m_fMaxAzimuth = aReader.GetInt32("max_azimuth");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_offset")))
                    {
                        objInfo.m_fMinOffset = 0;
                    }
                    else
                    {
                        objInfo.m_fMinOffset = aReader.GetInt32("min_offset");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_offset")))
                    {
                        objInfo.m_fMaxOffset = 0;
                    }
                    else
                    {
                        objInfo.m_fMaxOffset = aReader.GetInt32("max_offset");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("min_angle")))
                    {
                        objInfo.m_fMinAngle = 0;
                    }
                    else
                    {
                        objInfo.m_fMinAngle = aReader.GetInt32("min_angle");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("max_angle")))
                    {
                        objInfo.m_fMaxAngle = 0;
                    }
                    else
                    {
                        objInfo.m_fMaxAngle = aReader.GetInt32("max_angle");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("type")))
                    {
                        objInfo.m_nType = 1;
                    }
                    else
                    {
                        objInfo.m_nType = aReader.GetInt32("type");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("azimuth_unit")))
                    {
                        objInfo.m_nAzimuthUnitCode = 1;
                    }
                    else
                    {
                        objInfo.m_nAzimuthUnitCode = aReader.GetInt32("azimuth_unit");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("offset_unit")))
                    {
                        objInfo.m_nOffsetUnitCode = 1;
                    }
                    else
                    {
                        objInfo.m_nOffsetUnitCode = aReader.GetInt32("offset_unit");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("angle_unit")))
                    {
                        objInfo.m_nAngleUnitCode = 1;
                    }
                    else
                    {
                        objInfo.m_nAngleUnitCode = aReader.GetInt32("angle_unit");
                    }

                    // Rescales objInfo's Z start, end and step by the unit code, using the same
                    // factors as the list readers.
                    switch (objInfo.m_nZUnitCode)
                    {
                        case 6:
                            {
                                objInfo.m_fStartZ = objInfo.m_fStartZ * 1000000;
                                objInfo.m_fEndZ = objInfo.m_fEndZ * 1000000;
                                objInfo.m_fZInc = objInfo.m_fZInc * 1000000;
                            }
                            break;
                        case 5:
                            {
                                objInfo.m_fStartZ = objInfo.m_fStartZ * 1000;
                                objInfo.m_fEndZ = objInfo.m_fEndZ * 1000;
                                objInfo.m_fZInc = objInfo.m_fZInc * 1000;
                            }
                            break;
                        case 52:
                            {
                                objInfo.m_fStartZ = objInfo.m_fStartZ / 1000;
                                objInfo.m_fEndZ = objInfo.m_fEndZ / 1000;
                                objInfo.m_fZInc = objInfo.m_fZInc / 1000;
                            }
                            break;
                        case 53:
                            {
                                objInfo.m_fStartZ = objInfo.m_fStartZ / 100;
                                objInfo.m_fEndZ = objInfo.m_fEndZ / 100;
                                objInfo.m_fZInc = objInfo.m_fZInc / 100;
                            }
                            break;

                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("trace_num_per_frame")))
                    {
                        objInfo.m_nTraceNumPerFrame = 1;
                    }
                    else
                    {
                        objInfo.m_nTraceNumPerFrame = aReader.GetInt32("trace_num_per_frame");
                    }

                    if (aReader.IsDBNull(aReader.GetOrdinal("status")))
                    {
                        objInfo.m_nStatus = -1;
                    }
                    else
                    {
                        objInfo.m_nStatus = aReader.GetInt32("status");
                    }
                    bResult = true;
                }
                aReader.Close();
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Open prestack data failed!   :" + ex.Message);
            }
            finally
            {
                if (aReader != null)
                    aReader.Close();
            }
            // True only when a row passed every check. Exceptions are caught above and leave the
            // result false.
            return bResult;
        }

        public override bool getPrestackSeismicInfoOfGroup(int nSurveyID, string strGroup, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            if (lstSeismicInfo == null)
            {
                return false;
            }
            // Here the list is cleared before the connection check, so a closed connection returns
            // false with an empty list. The other readers leave the list untouched in that case.
            lstSeismicInfo.Clear();
            if (m_bConnected == false)
            {
                return false;
            }
            try
            {
                MySqlCommand cmd = m_refConn.CreateCommand();
                string strSql = string.Format("select id from preseisdata_group{0} where name=@name", nSurveyID);
                cmd.CommandText = strSql;
                cmd.Parameters.AddWithValue("@name", strGroup);
                MySqlDataReader aReader = cmd.ExecuteReader();
                // Only the first matching group row is used.
                if (aReader.Read())
                {
                    int nGroupID = aReader.GetInt32("id");
                    // The reader must be closed before the nested call, because that call opens
                    // its own reader on the same m_refConn. MySql.Data allows one open reader per
                    // connection.
                    aReader.Close();
                    // The nested call's bool result is ignored; the outcome comes from the list
                    // count below.
                    getPrestackSeismicInfoOfGroup(nSurveyID, nGroupID, ref lstSeismicInfo);

                }
                else
                {
                    // An unknown group name leaves the list empty, so the method returns false.
                    aReader.Close();
                }

            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Open seismic data  of group failed!   :" + ex.Message);
            }
            // True only if the group exists and at least one loaded dataset belongs to it.
            return lstSeismicInfo.Count > 0;
        }

        /// <summary>
        /// &amp;&amp; short-circuits, so the membership filter runs only when the survey load
        /// returned at least one dataset.
        /// </summary>
        public override bool getPrestackSeismicInfoOfGroup(int nSurveyID, int nGroupID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            return getPrestackSeismicInfo(nSurveyID, ref lstSeismicInfo) && keepPrestackSeismicOfGroup(nSurveyID, nGroupID, ref lstSeismicInfo);
        }

        /// <summary>
        /// Same chain, but the first load is limited to nDataType. For example, datasets 4 (type
        /// 1), 7 (type 2) and 9 (type 2), with members 4 and 9 and nDataType 2, yield only dataset
        /// 9.
        /// </summary>
        public override bool getPrestackSeismicInfoOfGroup(int nSurveyID, int nDataType, int nGroupID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            return getPrestackSeismicInfo(nSurveyID, nDataType, ref lstSeismicInfo) && keepPrestackSeismicOfGroup(nSurveyID, nGroupID, ref lstSeismicInfo);
        }

        public override bool getPrestackSeismicInfoOfGroup(int nSurveyID, int nDataType, string strGroupName, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            // 没有该组时组号为-1，读出的列表为空
            List<gw_group_info> lstGroup = new List<gw_group_info>();
            // getGroupInfo gets a query using @name together with the name. When it reports
            // success, lstGroup[0] supplies the id, so the first row returned by the name query
            // wins.
            int nGroupID = getGroupInfo(string.Format("select id,name from preseisdata_group{0} where name=@name", nSurveyID), strGroupName, ref lstGroup) ? lstGroup[0].m_nGroupID : -1;
            return getPrestackSeismicInfoOfGroup(nSurveyID, nDataType, nGroupID, ref lstSeismicInfo);
        }

        /// <summary>
        /// 只留下组内的叠前数据
        /// </summary>
        private bool keepPrestackSeismicOfGroup(int nSurveyID, int nGroupID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            // 关系表中的数据号当作组号读出
            List<gw_group_info> lstData = new List<gw_group_info>();
            // data_id is aliased to id and name is filled with an empty string, so the rows match
            // the id and name columns that this getGroupInfo overload reads. Its return value is
            // ignored. If it returns no rows, lstData is empty and the RemoveAll below removes
            // every dataset.
            getGroupInfo(string.Format("select data_id as id,'' as name from preseisdata_group_relation{0} where group_id={1}", nSurveyID, nGroupID), null, ref lstData);
            // Keeps only datasets whose m_nID appears among the group's data ids. For example,
            // list ids 4, 7 and 9 with members 7, 9 and 12 leave 7 and 9; member 12, having no
            // loaded dataset, is ignored. Each element scans lstData, so cost grows with list size
            // times member count.
            lstSeismicInfo.RemoveAll(x => !lstData.Exists(y => y.m_nGroupID == x.m_nID));
            // After the filter, an empty list returns false.
            return lstSeismicInfo.Count > 0;
        }

        /// <summary>
        /// 删除叠前数据，同时移出所有组
        /// </summary>
        public override bool deletePrestackSeismicInfo(int nSurveyID, int nSeismicID, out string errMsg)
        {
            // errMsg is set to empty, and no path in this method writes a message into it.
            errMsg = "";
            // Memberships are removed first, passing -1 as the group id just as
            // removePrestackSeismicFromAllGroup does. The dataset row is deleted only when that
            // removal returns true. The result is true only when executeCommand reports a positive
            // count, so a nonexistent id returns false.
            return removeFromGroup("preseisdata_group", nSurveyID, -1, nSeismicID)
                && executeCommand(string.Format("delete from binid_preseismicdataset{0} where id={1}", nSurveyID, nSeismicID)) > 0;
        }

        // 叠前数据集表也有 id,name 两列，存在与改名用组的方法
        public override bool isExistedPrestackSeismic(int nSurveyID, string strName)
        {
            return isExistedGroup("binid_preseismicdataset", nSurveyID, strName);
        }

        public override bool renamePrestackSeismic(int nSurveyID, int nID, string strNewName)
        {
            return renameGroup("binid_preseismicdataset", nSurveyID, nID, strNewName);
        }

        #region 叠前地震数据组
        /// <summary>
        /// The group members below pass the prefix "preseisdata_group" and the survey id to shared
        /// helpers. The membership links they work with sit in preseisdata_group_relation&lt;n&gt;,
        /// as queried above.
        /// </summary>
        public override bool isExistedPrestackSeismicGroup(int nSurveyID, string strGroupName)
        {
            return isExistedGroup("preseisdata_group", nSurveyID, strGroupName);
        }

        /// <summary>
        /// objInfo is an out parameter, and addGroup fills it for the new group.
        /// </summary>
        public override bool addPrestackSeismicGroup(int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            return addGroup("preseisdata_group", nSurveyID, strGroup, out objInfo);
        }

        public override bool renamePrestackSeismicGroup(int nSurveyID, int nGroupID, string strGroup)
        {
            return renameGroup("preseisdata_group", nSurveyID, nGroupID, strGroup);
        }

        /// <summary>
        /// Deletes the group by id through the shared deleteGroup helper.
        /// </summary>
        public override bool deletePrestackSeismicGroup(int nSurveyID, int nGroupID)
        {
            return deleteGroup("preseisdata_group", nSurveyID, nGroupID);
        }

        /// <summary>
        /// clearGroup works on the group's memberships, identified by nGroupID.
        /// </summary>
        public override bool clearPrestackSeismicOfGroup(int nSurveyID, int nGroupID)
        {
            return clearGroup("preseisdata_group", nSurveyID, nGroupID);
        }

        /// <summary>
        /// Adds a link between nDataID and nGroupID using the shared helper.
        /// </summary>
        public override bool addPrestackSeismicIntoGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            return addIntoGroup("preseisdata_group", nSurveyID, nGroupID, nDataID);
        }

        /// <summary>
        /// Removes the dataset from the one group given by nGroupID.
        /// </summary>
        public override bool removePrestackSeismicFromGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            return removeFromGroup("preseisdata_group", nSurveyID, nGroupID, nDataID);
        }

        public override bool removePrestackSeismicFromAllGroup(int nSurveyID, int nDataID)
        {
            // Passes -1 as the group id, the same value deletePrestackSeismicInfo uses before
            // deleting a dataset.
            return removeFromGroup("preseisdata_group", nSurveyID, -1, nDataID);
        }

        /// <summary>
        /// This overload returns group names only; the next one returns id and name pairs.
        /// </summary>
        public override bool getPrestackSeismicGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            return getGroupName("preseisdata_group", nSurveyID, ref lstGroup);
        }

        public override bool getPrestackSeismicGroupInfo(int nSurveyID, ref List<gw_group_info> lstGroup)
        {
            return getGroupInfo("preseisdata_group", nSurveyID, ref lstGroup);
        }

        /// <summary>
        /// 含有该类型叠前数据的组
        /// </summary>
        public override bool getPrestackSeismicGroupInfo(int nSurveyID, int nTypeID, ref List<gw_group_info> lstGroup)
        {
            // Joins groups to relations to datasets and keeps groups holding at least one dataset
            // whose type equals nTypeID. distinct collapses a group with several such datasets
            // into one row, and rows come ordered by group id. For example, group 2 holding
            // datasets 7 and 9, both type 2, appears once for nTypeID 2.
            return getGroupInfo(string.Format("select distinct g.id,g.name from preseisdata_group{0} g join preseisdata_group_relation{0} r on r.group_id=g.id " +
                "join binid_preseismicdataset{0} d on d.id=r.data_id where d.type={1} order by g.id", nSurveyID, nTypeID), null, ref lstGroup);
        }

        public override bool getPrestackSeismicGroupInfo(int nSurveyID, int nTypeID, ref List<string> lstGroup)
        {
            List<gw_group_info> lstInfo = new List<gw_group_info>();
            // The bool result is ignored; success is judged from the converted list.
            getPrestackSeismicGroupInfo(nSurveyID, nTypeID, ref lstInfo);
            // ConvertAll builds a new list and assigns it through ref, so the caller's variable
            // points to a fresh list. Any other reference the caller kept to the old list sees it
            // unchanged. Names keep the group id order of the query.
            lstGroup = lstInfo.ConvertAll(x => x.m_strGroupName);
            return lstGroup.Count > 0;
        }

        /// <summary>
        /// Delegates to getDefaultGroupInfo with the prestack group prefix, filling
        /// refDefaultGroupInfo.
        /// </summary>
        public override bool getPrestackSeismicDefaultGroupInfo(int nSurveyID, ref gw_group_info refDefaultGroupInfo)
        {
            return getDefaultGroupInfo("preseisdata_group", nSurveyID, ref refDefaultGroupInfo);
        }
        #endregion
    }
}
