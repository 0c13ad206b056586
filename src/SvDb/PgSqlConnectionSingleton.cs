/*
 * Keeps one PostgreSQL connection for the whole process. It is created on the first read of
 * Instance through SvDbManager, which opens it and sets the search path, and every later read
 * returns that same object.
 */
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb
{
    public class PgSqlConnectionSingleton
    {
        private static PgSqlConnection _instance;
        private static readonly object _lock = new object();

        public static PgSqlConnection Instance
        {
            get
            {
                // The lock keeps two threads reaching this check together from each opening a
                // connection.
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        var manager = new SvDbManager();
                        _instance = manager.GetConnectionPostG();
                    }
                }

                // The field is read outside the lock; nothing here ever resets it, so a set value
                // stays for the process lifetime.
                return _instance;
            }
        }
    }
}
