/*
 * Static helpers that build derived well logs from existing ones. A sonic log becomes velocity,
 * velocity becomes density by Gardner's relation, and velocity with density, or with a fixed
 * density, becomes impedance. removeAbnormalValue clamps values into a range. Each builder copies
 * the input's log info, sets its ID to -1 and a new unit code, and carries the input's invalid
 * value into the output. It clears the target log, adds one output point per input point, and sets
 * the info last, with minimum and maximum taken only from valid outputs.
 */
using System;
using System.Collections.Generic;
using GW_Util;
using System.Windows.Forms;

namespace GW_Model
{
    /// <summary>
    /// 测井曲线处理类
    /// </summary>
    public class GW_WellLogProcess
    {
        /// <summary>
        /// 去掉测井曲线中异常值
        /// </summary>
        /// <param name="refInputLog">输入曲线</param>
        /// <param name="fMinValue">最小值</param>
        /// <param name="fMaxValue">最大值</param>
        /// <param name="refOutputLog">输出曲线</param>
        /// <returns>true:成功;false:失败</returns>
        public static bool removeAbnormalValue(ref GW_WellLog refInputLog, float fMinValue, float fMaxValue, out GW_WellLog refOutputLog)
        {
            // The output is nulled first, so a null input returns false with no log; in every
            // other case the method returns true.
            refOutputLog = null;
            if (refInputLog == null)
            {
                return false;
            }

            refOutputLog = new GW_WellLog();
            gw_well_log_info objWellLogInfo = refInputLog.getWellLogInfo();
            objWellLogInfo.m_nID = -1;
            // The output's recorded range is set to the clamp bounds, not to the minimum and
            // maximum of the data.
            objWellLogInfo.m_fMinValue = fMinValue;
            objWellLogInfo.m_fMaxValue = fMaxValue;
            refOutputLog.setWellLogInfo(objWellLogInfo);

            for (int i = 0; i < refInputLog.getWellLogLength(); i++)
            {
                gw_well_log_data objLogPoint = refInputLog.getOnePointLogData(i);

                // Invalid samples are copied unchanged; for example, with bounds 0 and 200, a
                // value of 250 becomes 200 and a value of -5 becomes 0.
                if (objLogPoint.m_fLog != objWellLogInfo.m_fInvalidValue)
                {
                    if (objLogPoint.m_fLog < fMinValue)
                    {
                        objLogPoint.m_fLog = fMinValue;
                    }
                    if (objLogPoint.m_fLog > fMaxValue)
                    {
                        objLogPoint.m_fLog = fMaxValue;
                    }
                }

                refOutputLog.addWellLogData(objLogPoint);
            }

            return true;
        }

        /// <summary>
        /// 创建速度曲线
        /// </summary>
        /// <param name="objDTLog">声波曲线</param>
        /// <param name="objVelLog">速度曲线</param>
        /// <returns>true:成功;false:失败</returns>
        public static bool createVELLog(GW_WellLog objDTLog, ref GW_WellLog objVelLog)
        {
            // This method assumes objDTLog is not null and does not check it.
            float fInvalidValue = objDTLog.getWellLogInfo().m_fInvalidValue;
            gw_well_log_info objVELLogInfo = objDTLog.getWellLogInfo();
            // Unit code 4 is marked in the code as metres per second.
            objVELLogInfo.m_nLogUnit = 4; // 速度单位米/秒
            objVELLogInfo.m_nID = -1;
            objVELLogInfo.m_fInvalidValue = fInvalidValue;
            // Placeholder range of -1 to 1; it stays only when no sample gives a valid velocity.
            objVELLogInfo.m_fMinValue = -1.0f;
            objVELLogInfo.m_fMaxValue = 1.0f;

            bool bFirstMinMaxComputed = false;

            // The target is cleared, so reusing an existing log replaces its samples instead of
            // adding to them.
            objVelLog.clearWellLogData();
            for (int i = 0; i < objDTLog.getWellLogLength(); i++)
            {
                gw_well_log_data objPoint = objDTLog.getOnePointLogData(i);

                // Zero, negative and invalid sonic values become invalid, which also avoids
                // dividing by zero.
                if (objPoint.m_fLog > 0.0 && objPoint.m_fLog != fInvalidValue)
                {
                    // For example, 250 µs/m gives 1000000/250 = 4000 m/s.
                    objPoint.m_fLog = 1000000.0f / objPoint.m_fLog; // 转换单位，由us/m --> m/s

                    // When the source unit code is 54 the result is scaled by 0.3048; for example,
                    // 100 per foot gives 10000, then 3048.
                    if (objDTLog.getWellLogInfo().m_nLogUnit == 54)
                    {
                        objPoint.m_fLog = 0.304800f * objPoint.m_fLog; // 英尺转换为米
                    }
                }
                else
                {
                    objPoint.m_fLog = fInvalidValue;
                }

                if (objPoint.m_fLog != fInvalidValue)
                {
                    // The first valid sample sets both minimum and maximum, so the -1 and 1
                    // placeholders never enter the range.
                    if (!bFirstMinMaxComputed)
                    {
                        objVELLogInfo.m_fMinValue = objPoint.m_fLog;
                        objVELLogInfo.m_fMaxValue = objPoint.m_fLog;
                        bFirstMinMaxComputed = true;
                    }
                    else
                    {
                        if (objPoint.m_fLog < objVELLogInfo.m_fMinValue)
                        {
                            objVELLogInfo.m_fMinValue = objPoint.m_fLog;
                        }

                        if (objPoint.m_fLog > objVELLogInfo.m_fMaxValue)
                        {
                            objVELLogInfo.m_fMaxValue = objPoint.m_fLog;
                        }
                    }
                }

                objVelLog.addWellLogData(objPoint);
            }

            // The info is set after the loop, so it carries the range computed from the data.
            objVelLog.setWellLogInfo(objVELLogInfo);

            return true;
        }

        /// <summary>
        /// 创建密度曲线
        /// </summary>
        /// <param name="objVelLog">速度曲线</param>
        /// <param name="fGardnerA">Gardner公式系数A</param>
        /// <param name="fGardnerB">Gardner公式系数B</param>
        /// <param name="objRHOBLog">作成的密度曲线</param>
        /// <returns>true:成功;false:失败</returns>
        public static bool createRHOBLog(GW_WellLog objVelLog, float fGardnerA, float fGardnerB, ref GW_WellLog objRHOBLog)
        {
            float fInvalidValue = objVelLog.getWellLogInfo().m_fInvalidValue;
            gw_well_log_info objRHOBLogInfo = objVelLog.getWellLogInfo();
            // Unit code 26 is marked in the code as g/cm3.
            objRHOBLogInfo.m_nLogUnit = 26; // 单位g/cm3
            objRHOBLogInfo.m_nID = -1;
            objRHOBLogInfo.m_fInvalidValue = fInvalidValue;
            objRHOBLogInfo.m_fMinValue = -1.0f;
            objRHOBLogInfo.m_fMaxValue = 1.0f;

            bool bFirstMinMaxComputed = false;

            objRHOBLog.clearWellLogData();
            for (int i = 0; i < objVelLog.getWellLogLength(); i++)
            {
                gw_well_log_data objPoint = objVelLog.getOnePointLogData(i);

                // Unlike the sonic case, zero passes here, so with a positive exponent a zero
                // velocity gives a density of 0 instead of an invalid value.
                if (objPoint.m_fLog >= 0.0 && objPoint.m_fLog != fInvalidValue)
                {
                    // 根据Gardner公式，计算密度曲线
                    objPoint.m_fLog = (float)(fGardnerA * Math.Pow(objPoint.m_fLog, fGardnerB));
                }
                else
                {
                    objPoint.m_fLog = fInvalidValue;
                }

                if (objPoint.m_fLog != fInvalidValue)
                {
                    // The range is tracked the same way as in createVELLog: it is seeded by the
                    // first valid value.
                    if (!bFirstMinMaxComputed)
                    {
                        objRHOBLogInfo.m_fMinValue = objPoint.m_fLog;
                        objRHOBLogInfo.m_fMaxValue = objPoint.m_fLog;
                        bFirstMinMaxComputed = true;
                    }
                    else
                    {
                        if (objPoint.m_fLog < objRHOBLogInfo.m_fMinValue)
                        {
                            objRHOBLogInfo.m_fMinValue = objPoint.m_fLog;
                        }

                        if (objPoint.m_fLog > objRHOBLogInfo.m_fMaxValue)
                        {
                            objRHOBLogInfo.m_fMaxValue = objPoint.m_fLog;
                        }
                    }
                }

                objRHOBLog.addWellLogData(objPoint);
            }

            objRHOBLog.setWellLogInfo(objRHOBLogInfo);

            return true;
        }

        /// <summary>
        /// 创建波阻抗曲线
        /// </summary>
        /// <param name="objVelLog">速度曲线</param>
        /// <param name="objRHOB">密度曲线</param>
        /// <param name="objIMPLog">作成的波阻抗曲线</param>
        /// <returns>true:成功;false:失败</returns>
        public static bool createIMPLog(GW_WellLog objVelLog, GW_WellLog objRHOB, ref GW_WellLog objIMPLog)
        {
            // 由速度和密度算出波阻抗，密度缺失处用Gardner公式计算

            float fInvalidValue = objVelLog.getWellLogInfo().m_fInvalidValue;
            // The output info is copied from the velocity log, so depths and the invalid value
            // follow that log, and unit code 0 is set.
            gw_well_log_info objIMPLogInfo = objVelLog.getWellLogInfo();
            objIMPLogInfo.m_nLogUnit = 0; // 单位
            objIMPLogInfo.m_nID = -1;
            objIMPLogInfo.m_fInvalidValue = fInvalidValue;
            objIMPLogInfo.m_fMinValue = -1.0f;
            objIMPLogInfo.m_fMaxValue = 1.0f;

            bool bFirstMinMaxComputed = false;

            // The first loop computes every impedance value; the second builds the points with
            // velocity-log depths and tracks the range.
            objIMPLog.clearWellLogData();

            float fRHOB = 0.0f;
            // Depth and value lists are read by index up to the velocity log's length, which
            // requires both lists to have at least that many entries.
            List<float> lstMD = objVelLog.getMD();
            List<float> lstVel = objVelLog.getWellLog();
            List<float> lstRHOBMD = objRHOB.getMD();
            List<float> lstRHOBLog = objRHOB.getWellLog();
            // The first and last density depths are taken as the bounds of the density log's
            // coverage.
            int nRHOBLogLength = objRHOB.getWellLogLength();
            List<float> lstImpLog = new List<float>();
            for (int i = 0; i < objVelLog.getWellLogLength(); i++)
            {
                // Missing or non-positive velocities give invalid impedance.
                if (lstVel[i] != fInvalidValue && lstVel[i] > 0.0)
                {
                    // 根据Gardner公式，计算密度曲线
                    if (lstMD[i] < lstRHOBMD[0] || lstMD[i] > lstRHOBMD[nRHOBLogLength - 1])
                    {
                        // Outside the density log's depth range, density is estimated from
                        // velocity; for example, V=3000 gives 0.31·3000^0.25 ≈ 2.29, so impedance
                        // is ≈ 6880.
                        fRHOB = (float)(0.31f * Math.Pow(lstVel[i], 0.25));
                        lstImpLog.Add(lstVel[i] * fRHOB);
                    }
                    else
                    {
                        // Inside the range, density is interpolated at this depth from the density
                        // log.
                        fRHOB = GW_Math.linearInterCompute(lstRHOBMD, lstRHOBLog, lstMD[i]);

                        // An interpolated density of 1.0 or less is replaced by the Gardner
                        // estimate from the same velocity.
                        if (fRHOB <= 1.0)
                        {
                            fRHOB = (float)(0.31f * Math.Pow(lstVel[i], 0.25));
                        }
                        lstImpLog.Add(lstVel[i] * fRHOB);
                    }
                }
                else
                {
                    lstImpLog.Add(fInvalidValue);
                }
            }

            for (int i = 0; i < objVelLog.getWellLogLength(); i++)
            {
                // A new point is built from the velocity depth and the computed impedance, so no
                // field of the input point carries over.
                gw_well_log_data objPoint = new gw_well_log_data(0.0f, 0.0f);
                objPoint.m_fMD = lstMD[i];
                objPoint.m_fLog = lstImpLog[i];

                // A computed value that equals the invalid value is excluded from the range.
                if (objPoint.m_fLog != fInvalidValue)
                {
                    if (!bFirstMinMaxComputed)
                    {
                        objIMPLogInfo.m_fMinValue = objPoint.m_fLog;
                        objIMPLogInfo.m_fMaxValue = objPoint.m_fLog;
                        bFirstMinMaxComputed = true;
                    }
                    else
                    {
                        if (objPoint.m_fLog < objIMPLogInfo.m_fMinValue)
                        {
                            objIMPLogInfo.m_fMinValue = objPoint.m_fLog;
                        }

                        if (objPoint.m_fLog > objIMPLogInfo.m_fMaxValue)
                        {
                            objIMPLogInfo.m_fMaxValue = objPoint.m_fLog;
                        }
                    }
                }

                objIMPLog.addWellLogData(objPoint);
            }

            // The range set here covers valid impedance values only, or stays at -1 to 1 if there
            // are none.
            objIMPLog.setWellLogInfo(objIMPLogInfo);

            return true;
        }

        /// <summary>
        /// 创建波阻抗曲线
        /// </summary>
        /// <param name="objVelLog">速度曲线</param>
        /// <param name="fRHOB">密度值</param>
        /// <param name="objIMPLog">作成的波阻抗曲线</param>
        /// <returns>true:成功;false:失败</returns>
        public static bool createIMPLog(GW_WellLog objVelLog, float fRHOB, ref GW_WellLog objIMPLog)
        {
            // 由速度和固定密度值算出波阻抗

            float fInvalidValue = objVelLog.getWellLogInfo().m_fInvalidValue;
            // Same setup as the density-log version, with the velocity log's info copied and unit
            // code 0 set.
            gw_well_log_info objIMPLogInfo = objVelLog.getWellLogInfo();
            objIMPLogInfo.m_nLogUnit = 0; // 单位
            objIMPLogInfo.m_nID = -1;
            objIMPLogInfo.m_fInvalidValue = fInvalidValue;
            objIMPLogInfo.m_fMinValue = -1.0f;
            objIMPLogInfo.m_fMaxValue = 1.0f;

            bool bFirstMinMaxComputed = false;

            objIMPLog.clearWellLogData();

            List<float> lstMD = objVelLog.getMD();
            List<float> lstVel = objVelLog.getWellLog();
            List<float> lstImpLog = new List<float>();
            for (int i = 0; i < objVelLog.getWellLogLength(); i++)
            {
                // Each valid positive velocity is multiplied by the one density, for example 3000
                // × 2.3 = 6900.
                if (lstVel[i] != fInvalidValue && lstVel[i] > 0.0)
                {
                    lstImpLog.Add(lstVel[i] * fRHOB);
                }
                else
                {
                    lstImpLog.Add(fInvalidValue);
                }
            }

            // The second pass matches the other overload: depths come from the velocity log and
            // the range is seeded by the first valid value.
            for (int i = 0; i < objVelLog.getWellLogLength(); i++)
            {
                gw_well_log_data objPoint = new gw_well_log_data(0.0f, 0.0f);
                objPoint.m_fMD = lstMD[i];
                objPoint.m_fLog = lstImpLog[i];

                if (objPoint.m_fLog != fInvalidValue)
                {
                    if (!bFirstMinMaxComputed)
                    {
                        objIMPLogInfo.m_fMinValue = objPoint.m_fLog;
                        objIMPLogInfo.m_fMaxValue = objPoint.m_fLog;
                        bFirstMinMaxComputed = true;
                    }
                    else
                    {
                        if (objPoint.m_fLog < objIMPLogInfo.m_fMinValue)
                        {
                            objIMPLogInfo.m_fMinValue = objPoint.m_fLog;
                        }

                        if (objPoint.m_fLog > objIMPLogInfo.m_fMaxValue)
                        {
                            objIMPLogInfo.m_fMaxValue = objPoint.m_fLog;
                        }
                    }
                }

                objIMPLog.addWellLogData(objPoint);
            }

            // The info is set only after every point is added, so its range matches the finished
            // log.
            objIMPLog.setWellLogInfo(objIMPLogInfo);

            return true;
        }
    }
}
