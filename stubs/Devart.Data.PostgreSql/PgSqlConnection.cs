// Stand-in for the Devart dotConnect for PostgreSQL provider (Devart.Data.PostgreSql), which no
// registry serves: only the members this library calls, handing the work on to Npgsql.
using System;
using Npgsql;

namespace Devart.Data.PostgreSql
{
    public class PgSqlConnection : IDisposable
    {
        internal readonly NpgsqlConnection Inner;

        public PgSqlConnection(string connectionString)
        {
            Inner = new NpgsqlConnection(connectionString);
        }

        /// <summary>Npgsql always talks UTF-8, so this only keeps the setting.</summary>
        public bool Unicode { get; set; }

        /// <summary>The server's host, as Devart gives it.</summary>
        public string DataSource => Inner.Host;

        public void Open() => Inner.Open();

        public PgSqlTransaction BeginTransaction() => new PgSqlTransaction(Inner.BeginTransaction());

        public void Dispose() => Inner.Dispose();
    }

    public class PgSqlTransaction : IDisposable
    {
        private readonly NpgsqlTransaction _inner;

        internal PgSqlTransaction(NpgsqlTransaction inner)
        {
            _inner = inner;
        }

        public void Commit() => _inner.Commit();

        public void Rollback() => _inner.Rollback();

        public void Dispose() => _inner.Dispose();
    }
}
