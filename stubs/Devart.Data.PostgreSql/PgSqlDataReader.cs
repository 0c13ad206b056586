// Stand-in for the Devart dotConnect for PostgreSQL provider (Devart.Data.PostgreSql), which no
// registry serves: only the members this library calls, over a result read whole from Npgsql.
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Devart.Data.PostgreSql
{
    public class PgSqlDataReader : IDisposable
    {
        private readonly string[] _names;
        private readonly List<object[]> _rows = new List<object[]>();
        private int _index = -1;

        internal PgSqlDataReader(DbDataReader rdr)
        {
            _names = new string[rdr.FieldCount];
            for (var i = 0; i < _names.Length; i++)
                _names[i] = rdr.GetName(i);

            while (rdr.Read())
            {
                var row = new object[_names.Length];
                rdr.GetValues(row);
                _rows.Add(row);
            }
        }

        public bool HasRows => _rows.Count > 0;

        public bool Read() => ++_index < _rows.Count;

        public void Close()
        {
        }

        /// <summary>Exact name first, then regardless of case, as PostgreSQL folds names to lower case.</summary>
        public int GetOrdinal(string name)
        {
            var i = Array.IndexOf(_names, name);
            if (i < 0)
                i = Array.FindIndex(_names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                throw new IndexOutOfRangeException("Column not found: " + name);
            return i;
        }

        public object GetValue(int i) => _rows[_index][i];

        public object this[string name] => GetValue(GetOrdinal(name));

        public bool IsDBNull(int i) => GetValue(i) is DBNull;

        /// <summary>Reads numeric and integer columns alike.</summary>
        public decimal GetDecimal(int i) => Convert.ToDecimal(GetValue(i));

        public string GetString(int i) => (string)GetValue(i);

        public DateTime GetDateTime(int i) => (DateTime)GetValue(i);

        public void Dispose()
        {
        }
    }
}
