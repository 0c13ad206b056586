/*
 * Keeps an application version log in mbiz.app_wersja. StrukturaBazy creates the table when it is
 * missing, and ZapiszZdarzenie appends one row per event. Each call opens and disposes its own
 * SvConnection.
 */
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb
{
	public class SvWersja
    {
        public void StrukturaBazy()
        {
            using (var conn = new SvConnection())
            {
                // IF NOT EXISTS leaves an existing table untouched; id and data_zdarzenia are
                // filled by the database.
                var query = @"CREATE TABLE IF NOT EXISTS mbiz.app_wersja
                            (
                                id serial PRIMARY KEY,
                                nazwa VARCHAR(50),
                                wersja VARCHAR(15),
                                zdarzenie VARCHAR(10),
                                data_zdarzenia TIMESTAMP DEFAULT CURRENT_TIMESTAMP
                            )";
                var kom = new PgSqlCommand(query, conn.ConnPgSql);
                kom.ExecuteNonQuery();
            }

        }
		
        public void ZapiszZdarzenie(string nazwa, string wersja, string zdarzenie)
        {
            using (var conn = new SvConnection())
            {
                // The unqualified table name resolves through the search_path set in
                // GetConnectionPostG. PostgreSQL rejects values longer than the column limits of
                // 50, 15 and 10 characters.
                var query = "INSERT INTO app_wersja (nazwa, wersja, zdarzenie) " +
                            "VALUES (:nazwa, :wersja, :zdarzenie)";

                var kom = new PgSqlCommand(query, conn.ConnPgSql);

                kom.Parameters.Add(new PgSqlParameter("nazwa", nazwa));
                kom.Parameters.Add(new PgSqlParameter("wersja", wersja));
                kom.Parameters.Add(new PgSqlParameter("zdarzenie", zdarzenie));

                kom.ExecuteNonQuery();
            }
        }
	}
}
