/*
 * Reads seller and branch header data, document annotations, bonus descriptions and order numbers
 * from PostgreSQL, and logs errors to the database. Each reading method builds a command from an
 * inherited query constant, binds named parameters and turns the rows into a ClDaneSprzedawcy or a
 * string. ZwrocDaneFilia combines ZwrocDaneSprzedawcy with the private branch lookup to pick
 * between, or merge, company and branch data. The public reading methods catch exceptions, pass
 * them to ZapiszBlad, and then return null or the text built so far. ZapiszBlad writes through its
 * own short-lived connection rather than the one given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public class SvOgolnePg : SvOgolneBase
	{
		/// <summary>
		/// Shared by every read in this class; the class never disposes it.
		/// </summary>
		private readonly SvConnection _conn;
		public SvOgolnePg(SvConnection conn)
		{
			_conn = conn;
		}
		#region interface implementation
		/// <summary>
		/// Zwraca dane firmy. Dla czyRynek zwracana jest dodatkowo informacja o punkcie
		/// </summary>
		public override ClDaneSprzedawcy ZwrocDaneSprzedawcy(bool czyRynek)
		{
			// Stays null when Query2 returns no rows; with several rows each row overwrites it, so
			// the last row wins.
			ClDaneSprzedawcy daneSprzedawcy = null;
			try
			{
				PgSqlCommand cmd = new PgSqlCommand(Query2, _conn.ConnPgSql);
				string infoPunkt = string.Empty;

				using (PgSqlDataReader dr = cmd.ExecuteReader())
				{
					if (dr.HasRows)
					{
						while (dr.Read())
						{
							string nazwa = dr.GetString(dr.GetOrdinal("nazwa"));
							string ulica = dr.GetString(dr.GetOrdinal("ulica"));
							string miasto = dr.GetString(dr.GetOrdinal("miasto"));
							string kod = dr.GetString(dr.GetOrdinal("kod"));
							var objnt = dr.GetValue(dr.GetOrdinal("nr_telefonu"));
							// Phone, fax, email, www, bank and account map DBNull to an empty
							// string, while name, street, city, postcode and NIP are read with
							// GetString and have no DBNull check.
							string nrTelefonu = objnt == DBNull.Value? string.Empty: objnt.ToString();
							string nip = dr.GetString(dr.GetOrdinal("nip"));
							var objfax = dr.GetValue(dr.GetOrdinal("fax"));
							string fax = objfax == DBNull.Value ? string.Empty : objfax.ToString();
							var objem = dr.GetValue(dr.GetOrdinal("email"));
							string email = objem == DBNull.Value ? string.Empty : objem.ToString();
							var objw = dr.GetValue(dr.GetOrdinal("www"));
							string www = objw == DBNull.Value ? string.Empty : objw.ToString();
							var objbank = dr.GetValue(dr.GetOrdinal("bank"));
							string bank = objbank == DBNull.Value ? string.Empty : objbank.ToString();
							var objrac = dr.GetValue(dr.GetOrdinal("rachunek"));
							string rachunek = objrac == DBNull.Value ? string.Empty : objrac.ToString();
							// info_punkt is read only for the market variant, so the column is
							// looked up only then; otherwise infoPunkt stays empty.
							if (czyRynek)
							{
								var objip = dr.GetValue(dr.GetOrdinal("info_punkt"));
								infoPunkt = objip == DBNull.Value ? string.Empty : objip.ToString();
							}
							daneSprzedawcy = new ClDaneSprzedawcy(nazwa, ulica, miasto, kod, nrTelefonu, nip, fax, email, www, bank, rachunek, string.Empty, infoPunkt);
						}
					}

				}
			}
			catch (Exception ex)
			{
				// Any failure is logged and reported as null, not rethrown.
				ZapiszBlad("ZwrocDaneSprzedawcy", string.Empty, ex);
				return null;
			}
			return daneSprzedawcy;
		}


		/// <summary>
		/// Reads branch data for filiaId with Query3, with Query3A appended when centralaNie is
		/// true. NULL columns become empty strings because DBNull.ToString() returns an empty
		/// string. Returns null when there is no row, and the last row wins when there are several.
		/// It has no catch, so its errors reach the catch in ZwrocDaneFilia.
		/// </summary>
		private ClDaneSprzedawcy ZwrocDaneSprzedawcyCentarala(int filiaId, bool centralaNie, bool czyRynkowa)
		{
			string query = Query3;
			if (centralaNie) query += Query3A;
			ClDaneSprzedawcy daneSprzedawcy = null;
			string infoPunkt = string.Empty;

			PgSqlCommand cmd = new PgSqlCommand(query, _conn.ConnPgSql);
			cmd.Parameters.AddWithValue("filia_id", filiaId);
			using (PgSqlDataReader dr = cmd.ExecuteReader())
			{
				while (dr.Read())
				{
					string nazwa = dr.GetString(dr.GetOrdinal("nazwa"));
					string ulica = dr.GetString(dr.GetOrdinal("ulica"));
					string miasto = dr.GetString(dr.GetOrdinal("miasto"));
					string kod = dr.GetString(dr.GetOrdinal("kod"));
					string nrTelefonu = dr.GetValue(dr.GetOrdinal("nr_telefonu")).ToString();
					string nip = dr.GetString(dr.GetOrdinal("nip"));
					string fax = dr.GetValue(dr.GetOrdinal("fax")).ToString();
					string email = dr.GetValue(dr.GetOrdinal("email")).ToString();
					string www = dr.GetValue(dr.GetOrdinal("www")).ToString();
					string bank = dr.GetValue(dr.GetOrdinal("bank")).ToString();
					string rachunek = dr.GetValue(dr.GetOrdinal("rachunek")).ToString();
					
					if (czyRynkowa)
					{
						infoPunkt = dr.GetValue(dr.GetOrdinal("info_punkt")).ToString();
					}
					daneSprzedawcy = new ClDaneSprzedawcy(nazwa, ulica, miasto, kod, nrTelefonu, nip, fax, email, www, bank, rachunek, string.Empty, infoPunkt);
				}
			}
			return daneSprzedawcy;
		}

		/// <summary>
		/// Zwraca dane firmy. Dane zwracane są zależnie od wartości filiaId i wartości czyNaglowekDaneFilii
		/// </summary>
		public override ClDaneSprzedawcy ZwrocDaneFilia(int filiaId, bool czyNaglowekDaneFilii, bool czyRynek)
		{
			try
			{

				// Branch header: branch data comes first, and company data from
				// ZwrocDaneSprzedawcy is used only when the branch lookup yields null.
				if (czyNaglowekDaneFilii)
				{
					var res = ZwrocDaneSprzedawcyCentarala(filiaId, false, czyRynek);
					if (res != null) return res;
					return ZwrocDaneSprzedawcy(czyRynek);

				}
				//czyDlaCentrali
				ClDaneSprzedawcy daneSprzedawcy = ZwrocDaneSprzedawcy(czyRynek);
				// Company header with the branch shown as a point: the branch lookup runs with
				// Query3A appended.
				ClDaneSprzedawcy dsCent = ZwrocDaneSprzedawcyCentarala(filiaId, true, czyRynek);
				if (daneSprzedawcy != null)
				{
					if (dsCent != null)
					{
						// The branch contact line goes into DaneFiliDlaCentrali, and the branch's
						// account and bank replace the company's; with no branch row the company
						// data is returned unchanged.
						daneSprzedawcy.DaneFiliDlaCentrali = "Punkt : " + dsCent.Nazwa + ", ul. " + dsCent.Ulica + ", " + dsCent.Kod + " " + dsCent.Miasto + " tel. " + dsCent.NrTelefonu + ", fax " + dsCent.Fax;
						daneSprzedawcy.Rachunek = dsCent.Rachunek;
						daneSprzedawcy.Bank = dsCent.Bank;
					}
					return daneSprzedawcy;
				}
				else
				{
					// Without company data the branch result is returned as is, which is null when
					// neither query returned a row.
					return dsCent;
				}

			}
			catch (Exception ex)
			{
				// Exceptions from the private branch lookup are also logged here, with filiaId as
				// the description.
				ZapiszBlad("ZwrocDaneFilia", filiaId.ToString(), ex);
				return null;
			}
		}

		/// <summary>
		/// Zwraca dane uwag do dokumentu
		/// </summary>
		public override string ZwrocAdnotacjeDok(int dokId, bool czyDokMag, string symbolWaluta, bool czyRynek)
		{
			string adnotacja = string.Empty;
			// Query4 receives Query4A for warehouse documents, or Query4B otherwise, through
			// string.Format.
			string queryCzDok = czyDokMag ? Query4A : Query4B;
			string queryCzDok2 = string.Format(Query4, queryCzDok);
			try
			{
				PgSqlCommand cmd = new PgSqlCommand(queryCzDok2, _conn.ConnPgSql);
				cmd.Parameters.AddWithValue("dok_id", dokId);

				using (PgSqlDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
					    // A NULL SYMBOL is kept as null, so IsNullOrEmpty below treats the row as
					    // having no currency.
					    object val = dr.GetValue(dr.GetOrdinal("SYMBOL"));
					    string symbol = val == DBNull.Value ? null : val.ToString();
                        // Outside the market variant every row's text is appended; in the market
                        // variant only rows with no symbol or a symbol equal to symbolWaluta are
                        // appended. Each accepted text ends with a newline.
                        if (!czyRynek)
						{
							adnotacja += dr.GetValue(dr.GetOrdinal("tekst")).ToString();
							adnotacja += Environment.NewLine;
						}
						else
						{
							if (string.IsNullOrEmpty(symbol) || symbol == symbolWaluta)
							{
								adnotacja += dr.GetValue(dr.GetOrdinal("tekst")).ToString();
								adnotacja += Environment.NewLine;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// After a failure the text gathered from earlier rows is still returned.
				ZapiszBlad("ZwrocAdnotacjeDok", dokId.ToString(), ex);

			}
			return adnotacja;
		}
		
		/// <summary>
		/// Zwraca opis bonusu
		/// </summary>
		public override string ZwrocAdnotacjaBonus(int dokspId)
		{
			string retStr = string.Empty;
			try
			{
				PgSqlCommand cmd = new PgSqlCommand(Query5, _conn.ConnPgSql);
				cmd.Parameters.AddWithValue("doksp_id", dokspId);

				using (PgSqlDataReader dr = cmd.ExecuteReader())
				{
					// Rows are laid out two per line: odd rows are padded to column 40, and even
					// rows end the line.
					int i = 0;
					while (dr.Read())
					{
						string zal = dr.GetValue(dr.GetOrdinal("zalacznik")).ToString();
						retStr += zal;
						i++;
						if (i % 2 == 0)
						{
							retStr += Environment.NewLine;
						}
						else
						{
							// E.g. a 12-character attachment gets 28 spaces, so the next one
							// starts at column 40; one of 40 or more characters gets none.
							retStr += dajSpacje(zal.Length, 40);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Text built before the error is still returned.
				ZapiszBlad("ZwrocAdnotacjaBonus", dokspId.ToString(), ex);
			}
			return retStr;
		}
		#endregion
		#region metody prywatne
		/// <summary>
		/// Returns kon - pocz spaces, or an empty string when pocz is at least kon.
		/// </summary>
		private string dajSpacje(int pocz, int kon)
		{
			string retStr = string.Empty;
			for (int i = 0; i < kon - pocz; i++)
			{
				retStr += " ";
			}
			return retStr;
		}
		#endregion
		#region do e-faktury
		/// <summary>
		/// Zwraca zlecenie - a raczej numery zleceń, zleceń wchodzących w skład wydań magazynowych zwiazanych z danym dokumentem faktura
		/// </summary>
		public override string PobierzWzkiDlaEFaktury(int dokId)
		{
			string retStr = string.Empty;
				try
				{
					PgSqlCommand cmd = new PgSqlCommand(Query6, _conn.ConnPgSql);
					cmd.Parameters.AddWithValue("dok_id", dokId);

					using (PgSqlDataReader dr = cmd.ExecuteReader())
					{
						while (dr.Read())
						{
							var obj = dr.GetValue(dr.GetOrdinal("numer_zlecenia"));
							string numerZlecenia = obj == DBNull.Value ? string.Empty : obj.ToString();
							// Empty and NULL order numbers are skipped.
							if (numerZlecenia.Length != 0)
							{
								// Each number is followed by the three-character separator ", |".
								retStr = retStr + numerZlecenia + ", |";
							}
						}
						// Drops the trailing separator: numbers A and B give "A, |B, |", which is
						// cut to "A, |B"; with no numbers the result stays empty.
						if (retStr.Length >= 3)
						{
							retStr = retStr.Remove(retStr.Length - 3, 3);
						}
					}
				}
				catch (Exception ex)
				{
					ZapiszBlad("PobierzWzkiDlaEFaktury", dokId.ToString(), ex);

				}
			return retStr;
		}
		#endregion
		#region blad
		public override void ZapiszBlad(string funkcja, string opis, Exception ex)
		{
			// Opens and disposes its own SvConnection instead of using _conn. It has no catch, so
			// a failure while logging raises a new exception out of the caller's catch block.
			using (SvConnection conn = new SvConnection())
			{
				// Messages containing "Błąd autoryzacji" are written with Query7Pg, storing only
				// the function name and time, without description or stack trace.
				if (ex != null && ex.Message.IndexOf("Błąd autoryzacji") != -1)
				{
					PgSqlCommand cmd1 = new PgSqlCommand(Query7Pg, conn.ConnPgSql);
					cmd1.Parameters.AddWithValue("fun", funkcja);
					cmd1.Parameters.AddWithValue("data", DateTime.Now);
					cmd1.ExecuteNonQuery();
					return;
				}
				PgSqlCommand cmd = new PgSqlCommand(Query8Pg, conn.ConnPgSql);

				// A non-empty description gets its own line before the exception message and stack
				// trace; with a null ex only the description is stored.
				if (opis != "")
					opis += "\n";
				if (ex != null)
					opis += ex.Message + "\n" + ex.StackTrace;

				cmd.Parameters.AddWithValue("fun", funkcja);
				cmd.Parameters.AddWithValue("opis", opis);
				cmd.Parameters.AddWithValue("data", DateTime.Now);
				cmd.ExecuteNonQuery();
			}
		}
		#endregion
	}
}
