// Stand-in for the Devart dotConnect for PostgreSQL provider (Devart.Data.PostgreSql), which no
// registry serves: only the members this library calls, handing the work on to Npgsql.
using System;
using System.Data;
using Npgsql;
using NpgsqlTypes;

namespace Devart.Data.PostgreSql
{
    public enum PgSqlType
    {
        Int
    }

    public class PgSqlCommand : IDisposable
    {
        internal readonly NpgsqlCommand Inner;
        private PgSqlConnection _connection;

        public PgSqlCommand()
        {
            Inner = new NpgsqlCommand();
            Parameters = new PgSqlParameterCollection(Inner.Parameters);
        }

        public PgSqlCommand(string commandText, PgSqlConnection connection) : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText
        {
            get => Inner.CommandText;
            set => Inner.CommandText = value;
        }

        public PgSqlConnection Connection
        {
            get => _connection;
            set
            {
                _connection = value;
                Inner.Connection = value?.Inner;
            }
        }

        public PgSqlParameterCollection Parameters { get; }

        public int ExecuteNonQuery() => Inner.ExecuteNonQuery();

        public object ExecuteScalar() => Inner.ExecuteScalar();

        /// <summary>
        /// Fetches the whole result, as Devart does by default, so the connection is free for
        /// further commands while the returned reader is still being read.
        /// </summary>
        public PgSqlDataReader ExecuteReader()
        {
            using (var rdr = Inner.ExecuteReader())
            {
                return new PgSqlDataReader(rdr);
            }
        }

        public void Dispose() => Inner.Dispose();
    }

    public class PgSqlParameter
    {
        internal readonly NpgsqlParameter Inner;

        public PgSqlParameter(string parameterName, object value)
        {
            Inner = new NpgsqlParameter(parameterName, value);
        }

        internal PgSqlParameter(NpgsqlParameter inner)
        {
            Inner = inner;
        }

        public object Value
        {
            get => Inner.Value;
            set => Inner.Value = value;
        }
    }

    public class PgSqlParameterCollection
    {
        private readonly NpgsqlParameterCollection _inner;

        internal PgSqlParameterCollection(NpgsqlParameterCollection inner)
        {
            _inner = inner;
        }

        public PgSqlParameter Add(PgSqlParameter value)
        {
            _inner.Add(value.Inner);
            return value;
        }

        public PgSqlParameter Add(string parameterName, object value) => Add(new PgSqlParameter(parameterName, value));

        /// <summary>
        /// The dbType argument is ignored and the parameter is always created as an integer. Devart
        /// types the parameter by the PgSqlType given, which here can only be Int, so the result
        /// agrees.
        /// </summary>
        public PgSqlParameter Add(string parameterName, PgSqlType dbType) =>
            Add(new PgSqlParameter(new NpgsqlParameter(parameterName, NpgsqlDbType.Integer)));

        public PgSqlParameter AddWithValue(string parameterName, object value) => Add(parameterName, value);

        public PgSqlParameter this[string parameterName] => new PgSqlParameter(_inner[parameterName]);
    }

    public class PgSqlDataAdapter
    {
        private readonly PgSqlCommand _selectCommand;

        public PgSqlDataAdapter(PgSqlCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet) => new NpgsqlDataAdapter(_selectCommand.Inner).Fill(dataSet);
    }
}
