using System;
using Devart.Data.PostgreSql;
using SelroTro.ClSwDb.SvDb;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    /// <summary>
    /// Tests that touch the database of db/start run one at a time and begin from empty tables.
    /// </summary>
    [CollectionDefinition("Baza", DisableParallelization = true)]
    public class KolekcjaBaza
    {
    }

    [Collection("Baza")]
    public abstract class Baza
    {
        /// <summary>Runs SQL on a connection of the library's own and returns the first column of the first row.</summary>
        protected static object Sql(string sql)
        {
            using (var conn = new SvConnection())
            {
                return new PgSqlCommand(sql, conn.ConnPgSql).ExecuteScalar();
            }
        }

        protected static void Wyczysc(params string[] tabele)
        {
            Sql("truncate " + string.Join(", ", tabele));
        }
    }
}
