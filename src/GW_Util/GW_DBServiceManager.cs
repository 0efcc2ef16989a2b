/*
 * Keeps saved database server connections in one file next to the executable, loaded once when the
 * single instance is first requested. Every add or remove rewrites the whole file from the
 * in-memory list. The list and the file therefore stay in step only through this class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace GW_Util
{
    /// <summary>
    /// 数据库服务管理：保存的服务器连接记录在程序目录下的DBService.dat中，
    /// 每行一个服务：名称|数据库类型|IP|端口|用户|密码|是否当前；密码按当前Windows用户加密（DPAPI）后以Base64保存
    /// </summary>
    public class GW_DBServiceManager
    {
        /// <summary>
        /// Created lazily by instance(). The file is read once, so later outside edits to it are
        /// not seen.
        /// </summary>
        private static GW_DBServiceManager m_refInstance = null;
        private List<gw_db_service> m_lstService = new List<gw_db_service>();

        public static GW_DBServiceManager instance()
        {
            if (m_refInstance == null)
            {
                m_refInstance = new GW_DBServiceManager();
            }
            return m_refInstance;
        }

        private GW_DBServiceManager()
        {
            readFile();
        }

        internal static string serviceFilePath()
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "DBService.dat");
        }

        /// <summary>
        /// 某类数据库的服务列表，类型按名称比较（MySQL、ORACLE）
        /// </summary>
        public List<gw_db_service> getServiceList(GW_DATABASE_TYPE enumType)
        {
            string strType = enumType == GW_DATABASE_TYPE.MySQL ? "mysql" : "oracle";
            // Only MySQL maps to mysql, and every other type is matched as oracle. The comparison
            // ignores case, and a null type matches neither.
            return m_lstService.FindAll(x => (x.m_strDBType ?? "").ToLower() == strType);
        }

        public void removeService(string strServiceName)
        {
            m_lstService.RemoveAll(x => x.m_strServiceName == strServiceName);
            writeFile();
        }

        /// <summary>
        /// 添加（同名时替换）一个服务并保存
        /// </summary>
        public void addServic(gw_db_service refService)
        {
            // Replacing by name keeps names unique, and the replaced service moves to the end of
            // the list.
            m_lstService.RemoveAll(x => x.m_strServiceName == refService.m_strServiceName);
            m_lstService.Add(refService);
            writeFile();
        }

        private void readFile()
        {
            m_lstService.Clear();
            string strFile = serviceFilePath();
            if (!File.Exists(strFile))
            {
                return;
            }
            foreach (string strLine in File.ReadAllLines(strFile, Encoding.UTF8))
            {
                // Fields must not contain '|', or the line splits into shifted fields. Lines with
                // fewer than seven fields are skipped, and extra fields are ignored.
                string[] arrPart = strLine.Split('|');
                if (arrPart.Length < 7)
                {
                    continue;
                }
                gw_db_service objService = new gw_db_service();
                objService.m_strServiceName = arrPart[0];
                objService.m_strDBType = arrPart[1];
                objService.m_strIp = arrPart[2];
                objService.m_strPort = arrPart[3];
                objService.m_strUser = arrPart[4];
                objService.m_strPassword = arrPart[5];
                try
                {
                    // Decryption only works for the Windows user who saved the file; for anyone
                    // else, the stored text itself becomes the password.
                    objService.m_strPassword = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(arrPart[5]), null, DataProtectionScope.CurrentUser));
                }
                catch (Exception)
                {
                    // 以前保存的明文密码照原样读取
                }
                // Any value other than 1 means inactive.
                objService.m_bActive = arrPart[6] == "1";
                m_lstService.Add(objService);
            }
        }

        private void writeFile()
        {
            StringBuilder objText = new StringBuilder();
            foreach (gw_db_service objService in m_lstService)
            {
                // A null password is saved as an encrypted empty string.
                objText.AppendLine(string.Join("|", objService.m_strServiceName, objService.m_strDBType, objService.m_strIp,
                    objService.m_strPort, objService.m_strUser,
                    Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(objService.m_strPassword ?? ""), null, DataProtectionScope.CurrentUser)), objService.m_bActive ? "1" : "0"));
            }
            File.WriteAllText(serviceFilePath(), objText.ToString(), Encoding.UTF8);
        }
    }
}
