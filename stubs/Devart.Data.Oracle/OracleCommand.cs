// Stands in for Devart dotConnect for Oracle (commercial provider, assembly Devart.Data.Oracle).
// It has only the members GW_OracleDatabase calls, and hands every call on to MySql.Data
// against MariaDB in sql_mode=ORACLE.
// This file: OracleCommand, OracleParameter and OracleParameterCollection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;

namespace Devart.Data.Oracle
{
    /// <summary>
    /// A command. Oracle binds <c>:name</c> become MySql.Data parameters <c>@name</c>, bound by name;
    /// a stored procedure becomes <c>CALL name(@p1, ...)</c> with its parameters in declared order.
    /// </summary>
    public class OracleCommand : IDisposable
    {
        public OracleCommand() { }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; } = "";

        public CommandType CommandType { get; set; } = CommandType.Text;

        public OracleConnection Connection { get; set; }

        /// <summary>Held only: the connection's START TRANSACTION covers every command run on it.</summary>
        public OracleTransaction Transaction { get; set; }

        /// <summary>The component name; it has no effect.</summary>
        public string Name { get; set; }

        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        public int ExecuteNonQuery() => Run(cmd => cmd.ExecuteNonQuery());

        /// <summary>The first column of the first row, or null when there is no row.</summary>
        public object ExecuteScalar()
        {
            var reader = ExecuteReader();
            return reader.Read() ? reader.Value(0) : null;
        }

        /// <summary>Reads the whole result set at once, so several readers may be open on one connection.</summary>
        public OracleDataReader ExecuteReader() => Run(cmd =>
        {
            using (var r = cmd.ExecuteReader())
                return OracleDataReader.Load(r);
        });

        public void Dispose() { }

        private T Run<T>(Func<MySqlCommand, T> action)
        {
            if (Connection == null)
                throw new InvalidOperationException("Connection property has not been initialized.");
            var conn = Connection.Inner;
            try
            {
                using (var cmd = new MySqlCommand { Connection = conn })
                {
                    cmd.CommandText = CommandType == CommandType.StoredProcedure ? CallText(conn) : ToMySqlSql(CommandText);
                    foreach (var p in Parameters)
                        cmd.Parameters.Add(p.ToMySql());
                    return action(cmd);
                }
            }
            catch (MySqlException ex)
            {
                throw OracleException.From(ex);
            }
        }

        // CALL proc(@a, @b, ...): the arguments follow the order the procedure declares them in,
        // each bound by name from Parameters (Devart passes procedure arguments by name too).
        private string CallText(MySqlConnection conn)
        {
            string proc = CommandText.Trim(), schema = null, name = proc;
            int dot = proc.LastIndexOf('.');
            if (dot >= 0) { schema = proc.Substring(0, dot); name = proc.Substring(dot + 1); }
            var args = new List<string>();
            using (var cmd = new MySqlCommand(
                "SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = " +
                (schema == null ? "DATABASE()" : "@schema") +
                " AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", conn))
            {
                if (schema != null) cmd.Parameters.AddWithValue("@schema", schema);
                cmd.Parameters.AddWithValue("@name", name);
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        args.Add("@" + r.GetString(0));
            }
            if (args.Count == 0) // unknown procedure or no arguments: pass what was given, in order
                foreach (var p in Parameters)
                    args.Add("@" + p.BindName);
            return "CALL " + proc + "(" + string.Join(", ", args) + ")";
        }

        /// <summary>
        /// Turns Oracle binds <c>:name</c> into <c>@name</c>.
        /// String literals, quoted identifiers, comments and <c>:=</c> are left as they are.
        /// </summary>
        internal static string ToMySqlSql(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            var sb = new StringBuilder(sql.Length);
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '`')
                {
                    // quoted: up to the closing quote; a doubled quote stays inside, and in '...' MariaDB reads \ as an escape
                    int j = i + 1;
                    while (j < n)
                    {
                        if (sql[j] == '\\' && c == '\'') { j += 2; continue; }
                        if (sql[j] == c) { if (j + 1 < n && sql[j + 1] == c) { j += 2; continue; } j++; break; }
                        j++;
                    }
                    j = Math.Min(j, n);
                    sb.Append(sql, i, j - i);
                    i = j;
                }
                else if (c == '#' || c == '-' && i + 1 < n && sql[i + 1] == '-' && (i + 2 == n || char.IsWhiteSpace(sql[i + 2])))
                {
                    int j = sql.IndexOf('\n', i);
                    j = j < 0 ? n : j;
                    sb.Append(sql, i, j - i);
                    i = j;
                }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int j = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    j = j < 0 ? n : j + 2;
                    sb.Append(sql, i, j - i);
                    i = j;
                }
                else if (c == ':' && i + 1 < n && IsNameChar(sql[i + 1]) && (i == 0 || !IsNameChar(sql[i - 1])))
                {
                    int j = i + 1;
                    while (j < n && IsNameChar(sql[j])) j++;
                    sb.Append('@').Append(sql, i + 1, j - i - 1);
                    i = j;
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }

        private static bool IsNameChar(char c) => c == '_' || c == '$' || char.IsLetterOrDigit(c);
    }

    /// <summary>A bind value. The name may carry a leading ':'; an OracleLob value is bound as its bytes.</summary>
    public class OracleParameter
    {
        private OracleDbType? m_type;

        public OracleParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public OracleParameter(string name, OracleDbType type, int size, ParameterDirection direction, bool isNullable,
                               byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            ParameterName = name;
            m_type = type;
            Value = value;
        }

        internal OracleParameter(string name, OracleDbType type)
        {
            ParameterName = name;
            m_type = type;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }

        /// <summary>The provider value (here an OracleLob for a BLOB); the same slot as Value.</summary>
        public object OracleValue
        {
            get => Value;
            set => Value = value;
        }

        internal string BindName => (ParameterName ?? "").Trim().TrimStart(':', '@');

        internal MySqlParameter ToMySql()
        {
            object v = Value is OracleLob lob ? lob.ToArray() : Value ?? DBNull.Value;
            var p = new MySqlParameter("@" + BindName, v);
            if (m_type.HasValue)
            {
                switch (m_type.Value)
                {
                    case OracleDbType.Blob: p.MySqlDbType = MySqlDbType.LongBlob; break;
                    case OracleDbType.Double: p.MySqlDbType = MySqlDbType.Double; break;
                    case OracleDbType.Int32: p.MySqlDbType = MySqlDbType.Int32; break;
                    case OracleDbType.Number: p.MySqlDbType = MySqlDbType.Decimal; break;
                    case OracleDbType.VarChar: p.MySqlDbType = MySqlDbType.VarChar; break;
                }
            }
            return p;
        }
    }

    /// <summary>The parameters of a command; looked up by name with or without the ':' prefix, ignoring case.</summary>
    public class OracleParameterCollection : IEnumerable<OracleParameter>
    {
        private readonly List<OracleParameter> m_items = new List<OracleParameter>();

        public OracleParameter Add(string name, object value) => Add(new OracleParameter(name, value));

        /// <summary>A parameter of the given type whose value is NULL until set.</summary>
        public OracleParameter Add(string name, OracleDbType type) => Add(new OracleParameter(name, type));

        public OracleParameter Add(OracleParameter parameter)
        {
            m_items.Add(parameter ?? throw new ArgumentNullException(nameof(parameter)));
            return parameter;
        }

        public void Clear() => m_items.Clear();

        public OracleParameter this[string name]
        {
            get
            {
                string key = (name ?? "").Trim().TrimStart(':', '@');
                foreach (var p in m_items)
                    if (string.Equals(p.BindName, key, StringComparison.OrdinalIgnoreCase))
                        return p;
                throw new IndexOutOfRangeException("Parameter '" + name + "' not found in the collection.");
            }
        }

        public IEnumerator<OracleParameter> GetEnumerator() => m_items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => m_items.GetEnumerator();
    }
}
