/*
 * Lists the configured MySQL database services in a combo box, fills the address, port, user and
 * password fields from the chosen entry, and lets the user test, connect to, or install and start
 * a local MySQL service. init must run first, since the combo-box handler indexes m_lstService and
 * the connect paths rely on the name dictionary it fills. Connecting builds a gw_db_service from
 * the fields, stores it in the dictionary, reopens the shared GW_DatabaseAdapter connection, and
 * on success writes every dictionary entry back to GW_DBServiceManager with only the new one
 * marked active. The local path runs sc.exe, tasklist.exe, net.exe and mysqld.exe through
 * ExecuteProc, writing an ini file first when no MySQL service is found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// GW_DBServiceConfigForm
    /// </summary>
    public partial class GW_DBServiceConfigForm : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// 服务列表
        /// </summary>
        private List<GW_Util.gw_db_service> m_lstService;

        /// <summary>
        /// 服务名称-服务对象字典
        /// </summary>
        private Dictionary<string, GW_Util.gw_db_service> m_dicServiceNameAndInfo = new Dictionary<string, GW_Util.gw_db_service>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_DBServiceConfigForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // The list order is the combo-box order, so a selected index is also an index into
            // this list.
            this.m_lstService = GW_DBServiceManager.instance().getServiceList(GW_DATABASE_TYPE.MySQL);
            if (null == this.m_lstService)
            {
                // With no list the combo box and dictionary are left untouched, so no service gets
                // selected or stored.
                return;
            }
            this.m_refServiceNameComboBox.Items.Clear();
            foreach (gw_db_service refService in this.m_lstService)
            {
                this.m_refServiceNameComboBox.Items.Add(refService.m_strServiceName);
            }            
            if (this.m_refServiceNameComboBox.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which copies the first service's
                // details into the input fields; m_lstService is already assigned by then.
                this.m_refServiceNameComboBox.SelectedIndex = 0;
            }
            for (int i = 0; i < this.m_lstService.Count; i++)
            {
                // On duplicate service names only the first is kept in the dictionary, while the
                // combo box still shows every name.
                if (false == this.m_dicServiceNameAndInfo.ContainsKey(this.m_lstService[i].m_strServiceName))
                {
                    this.m_dicServiceNameAndInfo.Add(this.m_lstService[i].m_strServiceName, this.m_lstService[i]);
                }
            }
        }
        
        /// <summary>
        /// 事件，数据库服务名称发生变化之后发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_refServiceNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nSelectedIndex = this.m_refServiceNameComboBox.SelectedIndex;
            // The bounds check skips index -1, which the combo box reports when nothing is
            // selected.
            if (nSelectedIndex >= 0 && nSelectedIndex < this.m_lstService.Count)
            {
                gw_db_service refService = this.m_lstService[nSelectedIndex];
                this.m_refIpAddressInput.Value = refService.m_strIp;
                this.m_refPortInput.Text = refService.m_strPort;
                this.m_refUserTextBox.Text = refService.m_strUser;
                this.m_refPasswordTextBox.Text = refService.m_strPassword;
            }
        }
               
        /// <summary>
        /// 事件，测试连接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_refTestButton_Click(object sender, EventArgs e)
        {
            // Builds a throwaway service with an empty name from the current fields; it goes into
            // neither the dictionary nor the manager.
            gw_db_service refNewService = new gw_db_service();
            refNewService.m_strServiceName = "";
            refNewService.m_strDBType = "MySQL";
            refNewService.m_strIp = this.m_refIpAddressInput.Value;
            refNewService.m_strPort = this.m_refPortInput.Text;
            refNewService.m_strUser = this.m_refUserTextBox.Text;
            refNewService.m_strPassword = this.m_refPasswordTextBox.Text;

            if (refNewService.m_strDBType.ToLower() == "mysql")
            {
                // A separate database object from the factory is used, so the test leaves the
                // shared GW_DatabaseAdapter connection alone.
                GW_Database refDatabase = GW_DatabaseFactory.createDatabase(GW_DATABASE_TYPE.MySQL);
                refDatabase.m_refService = refNewService;
                if (true == refDatabase.openConnect())
                {
                    MessageBox.Show("连接数据库成功。");
                }
                else
                {
                    MessageBox.Show(String.Format("连接数据库失败。\n{0}", refDatabase.m_strError));
                }
            }
        }
                
        /// <summary>
        /// 事件，连接数据库服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_refConnectButton_Click(object sender, EventArgs e)
        {
            // The combo-box text is used as the name, so a typed name that is not in the list
            // becomes a new entry.
            string strServiceName = this.m_refServiceNameComboBox.Text;
            gw_db_service refNewService = new gw_db_service();
            refNewService.m_strServiceName = strServiceName;
            refNewService.m_strDBType = "MySQL";
            refNewService.m_strIp = this.m_refIpAddressInput.Value;
            refNewService.m_strPort = this.m_refPortInput.Text;
            refNewService.m_strUser = this.m_refUserTextBox.Text;
            refNewService.m_strPassword = this.m_refPasswordTextBox.Text;
            refNewService.m_bActive = true;

            // The service must be stored before connectDBServer runs, because that method looks
            // the name up in the dictionary and would throw on a missing key. The indexer adds or
            // replaces the entry, and it stays stored even if the connection then fails.
            this.m_dicServiceNameAndInfo[strServiceName] = refNewService;
            if (true == connectDBServer(refNewService))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show(String.Format("连接数据库失败。\n{0}", GW_DatabaseAdapter.instance().getError()));
                // None keeps the dialog open so the user can correct the fields and try again.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// 连接数据库服务器
        /// </summary>
        /// <param name="refNewService">数据库服务</param>
        /// <returns>是否成功</returns>
        private bool connectDBServer(gw_db_service refNewService)
        {
            //连接数据库，先关掉已经存在的连接
            GW_DatabaseAdapter.instance().closeConnect();
            // The previous connection was already closed, so on failure the adapter is left
            // without an open connection.
            if (true == GW_DatabaseAdapter.instance().openConnect(refNewService))
            {
                //更新服务信息
                foreach (string strServiceName in this.m_dicServiceNameAndInfo.Keys)
                {
                    // This also clears the flag on refNewService, because the caller has already
                    // placed it in the dictionary, which is why it is set again below.
                    this.m_dicServiceNameAndInfo[strServiceName].m_bActive = false;
                    GW_DBServiceManager.instance().removeService(strServiceName);
                }

                this.m_dicServiceNameAndInfo[refNewService.m_strServiceName].m_bActive = true;
                // Each name was removed above and is re-added here, so the manager gets the
                // updated objects with only the new service active.
                foreach (string strServiceName in this.m_dicServiceNameAndInfo.Keys)
                {
                    GW_DBServiceManager.instance().addServic(this.m_dicServiceNameAndInfo[strServiceName]);
                }

                return true;
            }
            return false;
        }
                
        /// <summary>
        /// 事件，配置数据本地mysql数据库服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_refStartLocalDBServerButton_Click(object sender, EventArgs e)
        {
            // sc.exe query lists installed services, and the case-insensitive match on "mysql"
            // decides whether a MySQL service already exists.
            string strRes = ExecuteProc("sc.exe", "query");
            if (true == strRes.ToLower().Contains("mysql"))
            {
                string strRet = ExecuteProc("tasklist.exe", "");
                if (false == strRet.ToLower().Contains("mysqld.exe"))
                {
                    // net start 成功时也有输出，以mysqld.exe是否已在运行判断启动是否成功
                    ExecuteProc("net.exe", "start mysql");
                    // Checks the process list again after the start attempt, because the output of
                    // net start is not used to judge success.
                    if (false == ExecuteProc("tasklist.exe", "").ToLower().Contains("mysqld.exe"))
                    {
                        MessageBox.Show("mysql already exist,but start mysql service failure!");
                        return;
                    }
                }
            }
            else
            {
                string strExe = Application.ExecutablePath;
                string strDirname = System.IO.Path.GetDirectoryName(strExe);

                // The MySQL files are expected under a mysql folder next to the executable, for
                // example C:\App\mysql\bin\mysqld.exe, with data in C:\App\mysql\data.
                string strMySQLInstallDir = strDirname + @"\mysql";
                string strIniFileName = strMySQLInstallDir + @"\mysql.ini";
                string strDataDirName = strMySQLInstallDir + @"\data";
                WriteMySQLINIFile(strIniFileName, strDataDirName);

                // Registers a Windows service named MySQL that reads the ini file just written;
                // the quotes keep paths that contain spaces intact.
                ExecuteProc(strDirname + @"\mysql\bin\mysqld.exe", string.Format("--install MySQL --defaults-file=\"{0}\"", strIniFileName));
                ExecuteProc("net.exe", "start mysql");
            }

            gw_db_service refNewService = new gw_db_service();
            refNewService.m_strServiceName = "localhost";
            refNewService.m_strDBType = "MySQL";
            refNewService.m_strIp = "localhost";
            // Port 3306 matches the port written to the ini file, and root with an empty password
            // is the login this path assumes.
            refNewService.m_strPort = "3306";
            refNewService.m_strUser = "root";
            refNewService.m_strPassword = "";
            refNewService.m_bActive = true;
            // The local service is stored under the name localhost, replacing any earlier entry
            // with that name, before connectDBServer looks it up.
            this.m_dicServiceNameAndInfo[refNewService.m_strServiceName] = refNewService;
            if (true == connectDBServer(refNewService))
            {

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show(String.Format("连接数据库失败。\n{0}", GW_DatabaseAdapter.instance().getError()));
                this.DialogResult = DialogResult.None;
            }
        }
        
        /// <summary>
        /// 执行指令
        /// </summary>
        /// <param name="procName"></param>
        /// <param name="procArgs"></param>
        /// <returns></returns>
        static private string ExecuteProc(string procName, string procArgs)
        {
            //创建一个ProcessStartInfo的对象       
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(procName);
            // UseShellExecute must be false for output redirection to work; CreateNoWindow keeps
            // console tools from opening a window.
            psi.Arguments = procArgs;
            psi.CreateNoWindow = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardInput = true;
            psi.UseShellExecute = false;
            //启动进程
            System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psi);
            System.IO.StreamReader sReader = proc.StandardOutput;
            // Reading all output before WaitForExit stops the child from blocking on a full output
            // pipe.
            string strRet = sReader.ReadLine();
            string strAllText = "";
            while (null != strRet)
            {
                // Lines are joined with a trailing space each, so lines "A" and "B" become "A B ",
                // and a tool that prints nothing gives "". Callers only test for substrings, so
                // the line breaks are not needed.
                strAllText += strRet;
                strAllText += " ";
                strRet = sReader.ReadLine();
            }
            proc.WaitForExit();
            proc.Close();
            sReader.Close();
            return strAllText;
        }


        /// <summary>
        /// WriteMySQLINIFile
        /// </summary>
        /// <param name="iniFileName"></param>
        /// <param name="dataDirName"></param>
        static private void WriteMySQLINIFile(string iniFileName, string dataDirName)
        {
            // The base directory is worked out again from the executable path rather than from
            // iniFileName, so both must point into the same mysql folder.
            string strExe = Application.ExecutablePath;
            string strDirname = System.IO.Path.GetDirectoryName(strExe);
            string strMySQLInstallDir = strDirname + @"\mysql";
            // MySQL option files accept forward slashes, so C:\App\mysql becomes C:/App/mysql and
            // no backslash escapes are needed.
            strMySQLInstallDir = strMySQLInstallDir.Replace("\\", "/");
            dataDirName = dataDirName.Replace("\\", "/");

            string[] lines = {
            "[client]",
            "port=3306",


            "[mysql]",
            "default-character-set=utf8",


            "[mysqld]",
            "net_read_timeout = 3600",
            "net_write_timeout = 3600",
            "port=3306",

            "character-set-server=utf8",

            "back_log = 50",
            "interactive-timeout = 28800000",
            "wait_timeout = 28800000",
            string.Format("basedir={0}",strMySQLInstallDir),
            string.Format("datadir={0}",dataDirName),
            "default-storage-engine=MYISAM",
            "thread_stack = 192K",
            "transaction_isolation = REPEATABLE-READ",
            "tmp_table_size = 64M",
            "log-bin=mysql-bin",
            "binlog_format=mixed",
            "slow_query_log",
            "long_query_time = 2",
            "key_buffer_size = 32M",
            "bulk_insert_buffer_size = 64M",
            "myisam_sort_buffer_size = 128M",
            "myisam_max_sort_file_size = 10G",
            "myisam_repair_threads = 1",

            "myisam_recover",

            "innodb_additional_mem_pool_size=2M",
            "innodb_flush_log_at_trx_commit=1",
            "innodb_log_buffer_size=1M",
            "innodb_buffer_pool_size=47M",
            "innodb_log_file_size=24M",
            "innodb_thread_concurrency=8",
            "max_connections=100",
            
            "max_connections = 100",
            "max_connect_errors = 10",
            "table_open_cache = 2048",
            "max_allowed_packet = 2048M",
            "binlog_cache_size = 1M",
            "max_heap_table_size = 64M",
            "read_buffer_size = 2M",
            "read_rnd_buffer_size = 16M",
            "sort_buffer_size = 8M",
            "join_buffer_size = 8M",
            "thread_cache_size = 8",
            "thread_concurrency = 8",
            "query_cache_size = 64M",
            "query_cache_limit = 2M",
            "ft_min_word_len = 4",
            "max_allowed_packet = 2048M",

            "[mysqldump]",
            "quick",

            "[myisamchk]",
            "key_buffer_size = 512M",
            "sort_buffer_size = 512M",
            "read_buffer = 8M",
            "write_buffer = 8M",

            "[mysqld_safe]",
            "open-files-limit = 8192",

            "[mysql]",
            "no-auto-rehash"

            };
            // This StreamWriter constructor overwrites any existing file at the path, so each
            // install writes the ini from scratch.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(iniFileName))
            {
                foreach (string line in lines)
                {
                    sw.WriteLine(line);
                }
            }
        }
    }
}
