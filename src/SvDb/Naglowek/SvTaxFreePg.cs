/*
 * Reads one tax-free form on a caller-owned connection and builds a ClMapTaxFree from the first
 * matching row. When no row matches, it returns null without logging. When an error occurs, it
 * logs the form id through SvOgolnePg and returns null.
 */
using System;
using SelroTro.ClSwDb.Mapowanie;
using Devart.Data.PostgreSql;
namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public class SvTaxFreePg : SvTaxFreeBase
	{
		private readonly SvConnection _conn;
		public SvTaxFreePg(SvConnection conn)
		{
			this._conn = conn;
		}
		public override ClMapTaxFree ZwrocTaxFree(int tfId)
		{
			ClMapTaxFree result = null;
			try
			{
				PgSqlCommand cmd = new PgSqlCommand(SvTaxFreeBase.Query, this._conn.ConnPgSql);
				cmd.Parameters.AddWithValue("tf_id", tfId);
				using (PgSqlDataReader pgSqlDataReader = cmd.ExecuteReader())
				{
					// Without a row the result stays null; only the first row is mapped.
					if (pgSqlDataReader.HasRows)
					{
						pgSqlDataReader.Read();
						string numer_taxfree = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("numer_taxfree")).ToString();
						string filia_miasto = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("filia_miasto")).ToString();
						// The issue date is read as a typed DateTime with no NULL check, unlike
						// the text fields, which turn NULL into an empty string through ToString.
						DateTime data_wystawienia = pgSqlDataReader.GetDateTime(pgSqlDataReader.GetOrdinal("data_wystawienia"));
						string nazwisko = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("nazwisko")).ToString();
						string imie = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("imie")).ToString();
						string panstwo = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("panstwo")).ToString();
						string kontr_kod = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("kontr_kod")).ToString();
						string kontr_miasto = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("kontr_miasto")).ToString();
						string kontr_ulica = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("kontr_ulica")).ToString();
						string nr_paszportu = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("nr_paszportu")).ToString();
						// Only some of the selected columns are passed. The arguments are
						// positional, so their order must match the ClMapTaxFree constructor.
						result = new ClMapTaxFree(numer_taxfree, filia_miasto, data_wystawienia, nazwisko, imie, panstwo, kontr_kod, kontr_miasto, kontr_ulica, nr_paszportu);
					}
				}
			}
			catch (Exception e)
			{
				SvOgolnePg svOgolnePg = new SvOgolnePg(this._conn);
				svOgolnePg.ZapiszBlad("ZwrocTaxFree", tfId.ToString(), e);
				return null;
			}
			return result;
		}
	}
}
