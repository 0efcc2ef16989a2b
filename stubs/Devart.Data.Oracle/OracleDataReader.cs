// Stands in for Devart dotConnect for Oracle (commercial provider, assembly Devart.Data.Oracle).
// It has only the members GW_OracleDatabase calls, and hands every call on to MySql.Data
// against MariaDB in sql_mode=ORACLE.
// This file: OracleDataReader and OracleLob.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using MySql.Data.MySqlClient;
using MySql.Data.Types;

namespace Devart.Data.Oracle
{
    /// <summary>
    /// A forward-only reader over a result set held in memory. The whole set is read when the command
    /// runs, so the connection is free at once: several readers may be open on it, as Oracle allows.
    /// Getters convert between types as Oracle NUMBER columns need (GetInt32 on a decimal, GetString on a count, ...).
    /// </summary>
    public class OracleDataReader : IDisposable
    {
        private readonly string[] m_names;
        private readonly List<object[]> m_rows;
        private int m_pos = -1;
        private bool m_closed;

        private OracleDataReader(string[] names, List<object[]> rows)
        {
            m_names = names;
            m_rows = rows;
        }

        // Buffers the first result set that has columns; the rest are drained when r is disposed.
        internal static OracleDataReader Load(MySqlDataReader r)
        {
            do
            {
                if (r.FieldCount == 0) continue;
                var names = new string[r.FieldCount];
                for (int i = 0; i < names.Length; i++) names[i] = r.GetName(i);
                var rows = new List<object[]>();
                while (r.Read())
                {
                    var row = new object[names.Length];
                    for (int i = 0; i < row.Length; i++)
                    {
                        object v = r.GetValue(i);
                        row[i] = v is MySqlDateTime md ? (md.IsValidDateTime ? md.GetDateTime() : (object)DBNull.Value) : v;
                    }
                    rows.Add(row);
                }
                return new OracleDataReader(names, rows);
            } while (r.NextResult());
            return new OracleDataReader(new string[0], new List<object[]>());
        }

        public bool Read()
        {
            if (m_closed) throw new InvalidOperationException("The reader is closed.");
            if (m_pos < m_rows.Count) m_pos++;
            return m_pos < m_rows.Count;
        }

        public void Close() => m_closed = true;

        public void Dispose() => Close();

        /// <summary>The column's position; the name is matched ignoring case.</summary>
        public int GetOrdinal(string name)
        {
            for (int i = 0; i < m_names.Length; i++)
                if (m_names[i] == name) return i;
            for (int i = 0; i < m_names.Length; i++)
                if (string.Equals(m_names[i], name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException("Column '" + name + "' not found.");
        }

        /// <summary>The raw value (DBNull for NULL; byte[] for a BLOB).</summary>
        public object this[string name] => Value(GetOrdinal(name));

        public bool IsDBNull(int i) => Value(i) is DBNull;
        public bool IsDBNull(string name) => IsDBNull(GetOrdinal(name));

        public int GetInt32(int i) => Convert.ToInt32(NotNull(i), CultureInfo.InvariantCulture);
        public int GetInt32(string name) => GetInt32(GetOrdinal(name));

        public float GetFloat(int i) => Convert.ToSingle(NotNull(i), CultureInfo.InvariantCulture);
        public float GetFloat(string name) => GetFloat(GetOrdinal(name));

        public double GetDouble(int i) => Convert.ToDouble(NotNull(i), CultureInfo.InvariantCulture);
        public double GetDouble(string name) => GetDouble(GetOrdinal(name));

        public string GetString(int i)
        {
            object v = NotNull(i);
            return v is byte[] b ? Encoding.UTF8.GetString(b) : Convert.ToString(v, CultureInfo.CurrentCulture);
        }
        public string GetString(string name) => GetString(GetOrdinal(name));

        public DateTime GetDateTime(int i) => Convert.ToDateTime(NotNull(i), CultureInfo.CurrentCulture);
        public DateTime GetDateTime(string name) => GetDateTime(GetOrdinal(name));

        /// <summary>A NUMBER(1) or similar: non-zero is true.</summary>
        public bool GetBoolean(int i)
        {
            object v = NotNull(i);
            if (v is bool b) return b;
            if (v is string s)
                return decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d) ? d != 0 : bool.Parse(s);
            return Convert.ToDecimal(v, CultureInfo.InvariantCulture) != 0;
        }
        public bool GetBoolean(string name) => GetBoolean(GetOrdinal(name));

        /// <summary>The first character of a CHAR(1) column.</summary>
        public char GetChar(int i)
        {
            object v = NotNull(i);
            if (v is string s)
            {
                if (s.Length == 0) throw new InvalidCastException("Column " + m_names[i] + " is an empty string.");
                return s[0];
            }
            return Convert.ToChar(v, CultureInfo.InvariantCulture);
        }

        /// <summary>The BLOB (or CLOB, as UTF-8) as an OracleLob to Read from; empty for NULL.</summary>
        public OracleLob GetOracleLob(int i)
        {
            object v = Value(i);
            byte[] bytes = v is byte[] b ? b : v is DBNull ? new byte[0] : Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
            return new OracleLob(bytes);
        }

        internal object Value(int i)
        {
            if (m_closed) throw new InvalidOperationException("The reader is closed.");
            if (m_pos < 0 || m_pos >= m_rows.Count) throw new InvalidOperationException("No current row: call Read() first.");
            if (i < 0 || i >= m_names.Length) throw new IndexOutOfRangeException("Column index " + i + " is out of range.");
            return m_rows[m_pos][i];
        }

        private object NotNull(int i)
        {
            object v = Value(i);
            if (v is DBNull) throw new InvalidCastException("Column " + m_names[i] + " contains NULL data.");
            return v;
        }
    }

    /// <summary>
    /// A LOB held in memory: a temporary BLOB built with Write and then bound as a parameter value,
    /// or a BLOB read from a row, to Read from.
    /// </summary>
    public class OracleLob : MemoryStream
    {
        /// <summary>A temporary LOB, empty until written.</summary>
        public OracleLob(OracleConnection connection, OracleDbType type) { }

        internal OracleLob(byte[] data) : base(data, 0, data.Length, false, true) { }
    }
}
