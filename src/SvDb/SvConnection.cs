/*
 * Wraps one freshly opened connection per instance, obtained from SvDbManager in the constructor.
 * Dispose releases it and clears the property, so a second Dispose does nothing.
 */
using System;
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb
{
    public class SvConnection:IDisposable
    {
        public PgSqlConnection ConnPgSql { get; private set; }

        public SvConnection()
        {
            DajPoloczeniePgSql();
        }

        public void DajPoloczeniePgSql()
        {
            var mngr = new SvDbManager();
            ConnPgSql = mngr.GetConnectionPostG();
        }

        public void Dispose()
        {
            if (ConnPgSql != null)
            {
                ConnPgSql.Dispose();

                ConnPgSql = null;
            }
        }


    }
}
