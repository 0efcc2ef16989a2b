// Stands in for Devart dotConnect for Oracle (commercial provider, assembly Devart.Data.Oracle).
// It has only the members GW_OracleDatabase calls, and hands every call on to MySql.Data
// against MariaDB in sql_mode=ORACLE.
// This file: OracleConnection, OracleTransaction, OracleException and OracleDbType.
using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace Devart.Data.Oracle
{
    /// <summary>The Oracle types the backend names (OracleParameter binds each as the nearest MySqlDbType).</summary>
    public enum OracleDbType
    {
        Blob,
        Double,
        Int32,
        Number,
        VarChar,
    }

    /// <summary>A server error. It wraps the MySqlException, keeping its message and error number.</summary>
    public class OracleException : DbException
    {
        public OracleException(string message, Exception inner, int code) : base(message, inner) { Code = code; }

        /// <summary>The MariaDB error number.</summary>
        public int Code { get; }

        // MySql.Data wraps some errors ("Fatal error encountered ...") around the one that says what went wrong.
        internal static OracleException From(MySqlException ex)
        {
            var cause = ex;
            while (cause.InnerException is MySqlException inner) cause = inner;
            return new OracleException(cause.Message, ex, cause.Number != 0 ? cause.Number : ex.Number);
        }
    }

    /// <summary>
    /// A connection. The connect descriptor, e.g.
    /// <c>Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=h)(PORT=p))(CONNECT_DATA=(SERVICE_NAME=db)));User ID=u;Password=pw;</c>,
    /// is opened as a MariaDB connection to database <c>db</c> on <c>h:p</c>; the session then runs in sql_mode=ORACLE.
    /// </summary>
    public class OracleConnection : IDisposable
    {
        // ORACLE mode, plus the strict checks MariaDB has by default (Oracle rejects bad data too),
        // plus '' = NULL as in Oracle.
        internal const string SqlMode = "ORACLE,STRICT_TRANS_TABLES,ERROR_FOR_DIVISION_BY_ZERO,NO_ENGINE_SUBSTITUTION,EMPTY_STRING_IS_NULL";

        private MySqlConnection m_conn;
        internal OracleTransaction ActiveTransaction;

        public OracleConnection() { }

        public string ConnectionString { get; set; } = "";

        /// <summary>Held only: the session always uses utf8mb4.</summary>
        public bool Unicode { get; set; }

        public ConnectionState State => m_conn?.State ?? ConnectionState.Closed;

        internal MySqlConnection Inner
        {
            get
            {
                if (m_conn == null || m_conn.State != ConnectionState.Open)
                    throw new InvalidOperationException("Connection must be opened.");
                return m_conn;
            }
        }

        public void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("Connection is already open.");
            var conn = new MySqlConnection(ToMySqlConnectionString(ConnectionString));
            try
            {
                conn.Open();
                using (var cmd = new MySqlCommand("SET SESSION sql_mode='" + SqlMode + "'", conn))
                    cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                conn.Dispose();
                throw OracleException.From(ex);
            }
            m_conn?.Dispose();
            m_conn = conn;
        }

        public void Close()
        {
            ActiveTransaction = null; // the server rolls an open transaction back on disconnect
            m_conn?.Close();
        }

        public void Dispose()
        {
            Close();
            m_conn?.Dispose();
            m_conn = null;
        }

        public OracleCommand CreateCommand() => new OracleCommand { Connection = this };

        /// <summary>Starts a transaction with START TRANSACTION (in ORACLE mode MariaDB reads BEGIN as a PL/SQL block).</summary>
        public OracleTransaction BeginTransaction()
        {
            if (ActiveTransaction != null)
                throw new InvalidOperationException("Parallel transactions are not supported.");
            Run("START TRANSACTION");
            ActiveTransaction = new OracleTransaction(this);
            return ActiveTransaction;
        }

        /// <summary>Commits the open transaction; with none open (autocommit) there is nothing to do.</summary>
        public void Commit() => ActiveTransaction?.Commit();

        internal void Run(string sql)
        {
            try
            {
                using (var cmd = new MySqlCommand(sql, Inner))
                    cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                throw OracleException.From(ex);
            }
        }

        /// <summary>Maps the Devart connection string onto a MySql.Data one.</summary>
        internal static string ToMySqlConnectionString(string devart)
        {
            var b = new MySqlConnectionStringBuilder
            {
                CharacterSet = "utf8mb4",
                Pooling = false,                // each OracleConnection is one server session with its own sql_mode
                ConvertZeroDateTime = true,
                DefaultCommandTimeout = 0,      // Oracle commands have no timeout
                SslMode = MySqlSslMode.Disabled,
            };
            foreach (var pair in SplitTopLevel(devart ?? "", ';'))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                string key = pair.Substring(0, eq).Trim(), value = pair.Substring(eq + 1).Trim();
                switch (key.Replace(" ", "").ToLowerInvariant())
                {
                    case "datasource":
                        ParseDataSource(value, b);
                        break;
                    case "servicename":
                    case "sid":
                        b.Database = value;
                        break;
                    default:
                        try { b[key] = value; }        // User ID, Password, Port, Server, ... as MySql.Data knows them
                        catch (ArgumentException) { }  // a Devart-only key
                        break;
                }
            }
            return b.ConnectionString;
        }

        // Data Source is either a descriptor (DESCRIPTION=...(HOST=h)(PORT=p)...(SERVICE_NAME=db)) or host[:port][/service].
        private static void ParseDataSource(string ds, MySqlConnectionStringBuilder b)
        {
            if (ds.TrimStart().StartsWith("("))
            {
                string host = Item(ds, "HOST"), port = Item(ds, "PORT"), db = Item(ds, "SERVICE_NAME") ?? Item(ds, "SID");
                if (host != null) b.Server = host;
                if (port != null) b.Port = uint.Parse(port);
                if (db != null) b.Database = db;
                return;
            }
            int slash = ds.IndexOf('/');
            if (slash >= 0) { b.Database = ds.Substring(slash + 1).Trim(); ds = ds.Substring(0, slash); }
            int colon = ds.LastIndexOf(':');
            if (colon >= 0) { b.Port = uint.Parse(ds.Substring(colon + 1).Trim()); ds = ds.Substring(0, colon); }
            if (ds.Trim().Length > 0) b.Server = ds.Trim();
        }

        // The value of "(KEY=value)" in a descriptor, or null.
        private static string Item(string ds, string key)
        {
            for (int open = ds.IndexOf('('); open >= 0; open = ds.IndexOf('(', open + 1))
            {
                int eq = ds.IndexOf('=', open);
                if (eq < 0) break;
                if (!string.Equals(ds.Substring(open + 1, eq - open - 1).Trim(), key, StringComparison.OrdinalIgnoreCase)) continue;
                int end = ds.IndexOf(')', eq);
                return (end < 0 ? ds.Substring(eq + 1) : ds.Substring(eq + 1, end - eq - 1)).Trim();
            }
            return null;
        }

        // Splits on sep outside parentheses (the descriptor contains no ';', but keep it safe).
        private static System.Collections.Generic.IEnumerable<string> SplitTopLevel(string s, char sep)
        {
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == sep && depth <= 0) { yield return s.Substring(start, i - start); start = i + 1; }
            }
            if (start < s.Length) yield return s.Substring(start);
        }
    }

    /// <summary>A transaction begun with START TRANSACTION, ended with COMMIT or ROLLBACK.</summary>
    public class OracleTransaction
    {
        private readonly OracleConnection m_conn;

        internal OracleTransaction(OracleConnection conn) { m_conn = conn; }

        public void Commit() => End("COMMIT");

        public void Rollback() => End("ROLLBACK");

        private void End(string sql)
        {
            if (m_conn.ActiveTransaction != this)
                throw new InvalidOperationException("This transaction has completed; it is no longer usable.");
            m_conn.Run(sql);
            m_conn.ActiveTransaction = null;
        }
    }
}
