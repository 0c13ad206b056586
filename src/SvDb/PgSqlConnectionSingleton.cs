using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb
{
    /// <summary>
    /// Opens one shared connection lazily on first access and keeps it for the life of the process;
    /// nothing here disposes it.
    /// </summary>
    public class PgSqlConnectionSingleton
    {
        private static PgSqlConnection _instance;

        public static PgSqlConnection Instance
        {
            get
            {
                // There is no locking, so two threads reaching this check together can each open a
                // connection.
                if (_instance == null)
                {
                    var manager = new SvDbManager();
                    _instance = manager.GetConnectionPostG();
                }

                return _instance;
            }
        }
    }
}
