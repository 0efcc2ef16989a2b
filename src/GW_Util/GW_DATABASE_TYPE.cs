/*
 * Because each pair of aliases shares a value, a switch cannot have case labels for both names of
 * one backend.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 数据库类型。两套名称指同一后端：MySQL == GW_MY_SERVER，ORACLE == GW_ORACLE_SERVER
    /// </summary>
    public enum GW_DATABASE_TYPE
    {
        GW_MY_SERVER = 0,
        GW_ORACLE_SERVER = 1,
        MySQL = GW_MY_SERVER,
        ORACLE = GW_ORACLE_SERVER
    }
}
