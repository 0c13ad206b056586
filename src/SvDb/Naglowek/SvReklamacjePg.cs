/*
 * Loads one complaint record from PostgreSQL and maps it into a ClMapReklamacje, including a
 * nested buyer address. The caller supplies the connection and keeps ownership of it. The czyRynek
 * flag picks which of two inherited queries runs and is also stored in the result. Missing data
 * and errors both come back as null, but only errors are logged.
 */
using System;
using SelroTro.ClSwDb.Mapowanie;
using Devart.Data.PostgreSql;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public class SvReklamacjePg : SvReklamacjeBase
	{
		private readonly SvConnection _conn;
		public SvReklamacjePg(SvConnection conn)
		{
			this._conn = conn;
		}
		public override ClMapReklamacje ZwrocRaklamacja(int dokId, bool czyRynek)
		{
			ClMapReklamacje result = null;
			try
			{
				// Both queries take the document id as id_dok and must return every column read
				// below.
				string commandText = czyRynek ? SvReklamacjeBase.Query2 : SvReklamacjeBase.Query1;
				PgSqlCommand pgSqlCommand = new PgSqlCommand(commandText, this._conn.ConnPgSql);
				pgSqlCommand.Parameters.AddWithValue("id_dok", dokId);
				using (PgSqlDataReader pgSqlDataReader = pgSqlCommand.ExecuteReader())
				{
					// When no row matches, result stays null and nothing is logged, so callers
					// cannot tell "not found" from a failure.
					if (pgSqlDataReader.HasRows)
					{
						pgSqlDataReader.Read();
						// Only the first row is mapped. Each text column is read by name, and a
						// NULL becomes an empty string through DBNull.ToString.
						string number = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("numer_reklamacji")).ToString();
						string kodKreskowy = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("kodkreskowy")).ToString();
						string marka = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("marka")).ToString();
						string model = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("model")).ToString();
						string rokProdukcji = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("rok_produkcji")).ToString();
						string numerNadwozia = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("numer_nadwozia")).ToString();
						string numerSilnika = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("numer_silnika")).ToString();
						string numerFabryczny = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("numer_fabryczny")).ToString();
						string czyMontowane = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("czy_montowane")).ToString();
						string montazWarsztat = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("montaz_warsztat")).ToString();
						string montazAdres = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("montaz_adres")).ToString();
						string montazData = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("montaz_data")).ToString();
						string montazStanLicznika = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("montaz_stan_licznika")).ToString();
						string demontazWarsztat = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("demontaz_warsztat")).ToString();
						string demontazAdres = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("demontaz_adres")).ToString();
						string demontazData = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("demontaz_data")).ToString();
						string demontazStanLicznika = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("demontaz_stan_licznika")).ToString();
						string opisWady = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("opis_wady")).ToString();
						string wykrycieWady = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("wykrycie_wady")).ToString();
						string uwagi = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("uwagi")).ToString();
						string czyZwrotKosztow = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("czy_zwrot_kosztow")).ToString();
						string czyWymiana = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("czy_wymiana")).ToString();
						string prefiks = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("prefiks")).ToString();
						string indeks = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("indeks")).ToString();
						string nazwaArtykulu = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("nazwa_art")).ToString();
						string skrotFirmy = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("skrot")).ToString();
						string nazwaKontrahenta = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("nazwa_kon")).ToString();
						string numerDoksp = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("numer_doksp")).ToString();
						// A NULL issue date becomes DateTime.MinValue, which callers can test for.
						// Any other value goes through text and DateTime.Parse, so it depends on
						// the current culture.
						DateTime dataSprzedazy = (!pgSqlDataReader.IsDBNull(pgSqlDataReader.GetOrdinal("data_wystawienia"))) ? DateTime.Parse(pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("data_wystawienia")).ToString()) : DateTime.MinValue;
						string nazwa = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("f_nazwa")).ToString();
						string kod = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("f_kod")).ToString();
						string miasto = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("f_miejscowosc")).ToString();
						string ulica = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("f_ulica_nr")).ToString();
						string nip = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("nip")).ToString();
						// The constructor takes the city before the postal code, unlike the order
						// in which they are read; keep this order when editing.
						ClDaneNabywcy nabywca = new ClDaneNabywcy(nazwa, miasto, kod, ulica, nip);
						// Arguments are positional, so their order must match the ClMapReklamacje
						// constructor exactly. czyRynek is passed through unchanged.
						result = new ClMapReklamacje(number, kodKreskowy, marka, model, rokProdukcji, numerNadwozia, numerSilnika, numerFabryczny, czyMontowane, montazWarsztat, montazAdres, montazData, montazStanLicznika, demontazWarsztat, demontazAdres, demontazData, demontazStanLicznika, opisWady, wykrycieWady, uwagi, czyZwrotKosztow, czyWymiana, prefiks, indeks, nazwaArtykulu, skrotFirmy, nazwaKontrahenta, numerDoksp, dataSprzedazy, nabywca, czyRynek);
					}
				}
			}
			catch (Exception exception)
			{
				SvOgolnePg svOgolnePg = new SvOgolnePg(this._conn);
				svOgolnePg.ZapiszBlad("ZwrocRaklamacja", dokId.ToString(), exception);
				// The exception is logged with the document id before null is returned.
				return null;
			}
			return result;
		}
	}
}
