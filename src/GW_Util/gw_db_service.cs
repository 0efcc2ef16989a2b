/*
 * Connection settings for a database service: address, account, service name and type, an active
 * flag, and the port held as a string.
 */
using System;

namespace GW_Util
{
    public class gw_db_service
    {
        public string m_strIp;
        public string m_strUser;
        public string m_strPort;
        public string m_strPassword;
        public string m_strServiceName;
        public string m_strDBType;
        public bool m_bActive;
    }
}
