/*
 * Builds fiscal receipt lines for one sales document. It reads the document number and SKONTO with
 * Query1, then reads each position with Query. Each position is priced through
 * ClWartoscPozycjaParagonowa, and its fields are joined into one pipe-separated string. A missing
 * header, no positions or any exception are logged through SvOgolnePg.ZapiszBlad, and the method
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelroTro.ClObliczenia.WartoscPozycja;
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	/// <summary>
	/// Wydruk fiskalny przez drukarkę fiskalną bezpośrednio podpiętą do BD
	/// </summary>
	public class SvPgFiskalnyPg : SvPgFiskalnyBase
	{
		public override string[] PobierzDaneDoWykukuFiskalnego(int dokspId, out string numerDokumentu)
		{
			numerDokumentu = string.Empty;
			List<string> lista = new List<string>();
			// Opened here and disposed at the end; the SvOgolnePg instances below use it only to
			// reach ZapiszBlad.
			using (SvConnection conn = new SvConnection())
			{
				try
				{
					PgSqlCommand cmd = new PgSqlCommand(Query1, conn.ConnPgSql);
					cmd.Parameters.AddWithValue("doksp_id", dokspId);
					var numer = string.Empty;
					var skonto = 1M;
					decimal wartoscDok = 0;
					using (PgSqlDataReader dr = cmd.ExecuteReader())
					{
						// A missing document is logged with a null exception, so only the id
						// reaches the log.
						if (!dr.HasRows)
						{
							var ogolne = new SvOgolnePg(conn);
							ogolne.ZapiszBlad("PobierzDaneDoWykukuFiskalnego", dokspId.ToString(), null);
							return null;
						}
						dr.Read();
						numerDokumentu = dr.GetString(dr.GetOrdinal("numer"));
						//odcinamy rok
						numer = numerDokumentu.Split(' ')[1].Split('/')[0];
						skonto = dr.GetDecimal(dr.GetOrdinal("skonto"));
					}
					cmd = new PgSqlCommand(Query, conn.ConnPgSql);
					cmd.Parameters.AddWithValue("doksp_id", dokspId);
					using (PgSqlDataReader dr = cmd.ExecuteReader())
					{

						// A document without positions yields null, not an empty array.
						if (!dr.HasRows)
						{
							var ogolne = new SvOgolnePg(conn);
							ogolne.ZapiszBlad("PobierzDaneDoWykukuFiskalnego", dokspId.ToString(), null);
							return null;
						}
						while (dr.Read())
						{
							// A NULL ZMIENIONA_NAZWA reads as empty and falls back to the name.
							string nazwaZmieniona = dr.GetValue(dr.GetOrdinal("ZMIENIONA_NAZWA")).ToString();
							string nazwa = dr.GetString(dr.GetOrdinal("NAZWA"));
							string towar = string.IsNullOrEmpty(nazwaZmieniona) ? nazwa : nazwaZmieniona;
							if (towar != null)
							{
								// Names longer than 40 characters are cut to 40.
								towar = towar.Length > 40 ? towar.Substring(0, 40) : towar;
							}
							decimal proceVat = dr.GetDecimal(dr.GetOrdinal("procent_vat"));
							string fiskChar = dr.GetString(dr.GetOrdinal("FISK_CHAR"));
							string fiskInt = dr.GetValue(dr.GetOrdinal("FISK_INT")).ToString();
							decimal ilosc = dr.GetDecimal(dr.GetOrdinal("ILOSC"));
							decimal cenaNetto = dr.GetDecimal(dr.GetOrdinal("cena"));
							// The unit price and line value with SKONTO applied come from
							// ClWartoscPozycjaParagonowa.
							ClWartoscPozycja wp = new ClWartoscPozycjaParagonowa(skonto, ilosc, proceVat, cenaNetto);

							decimal cenaNetZRabatem = wp.CenaBruttoZeSkontem;
							decimal wartNetZRabatem = wp.WartoscBruttoZeSkontem;
							string miaryOzn = dr.GetString(dr.GetOrdinal("jm_oznaczenie"));
							// wartoscDok is a running sum, so each line carries the total up to
							// and including itself, and the last line holds the document total.
							wartoscDok = wartoscDok + wartNetZRabatem;
							string prefixTow = dr.GetString(dr.GetOrdinal("PREFIKS"));
							string indeksTow = dr.GetString(dr.GetOrdinal("INDEKS"));
							var scontoSuma = dr.GetDecimal(dr.GetOrdinal("rabat_procentowy"));

							// Field order: name, VAT percent, quantity, price, value, unit,
							// FISK_CHAR, FISK_INT, prefix, index, running total, short number,
							// rabat_procentowy; decimals are formatted with the current culture.
							lista.Add(string.Join("|", new[] { towar, proceVat.ToString(), ilosc.ToString(), cenaNetZRabatem.ToString(), wartNetZRabatem.ToString(), miaryOzn,
                                fiskChar, fiskInt, prefixTow, indeksTow,wartoscDok.ToString(),numer,scontoSuma.ToString() }));
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure, including a document number without a space, is logged with the
					// exception and returns null.
					var ogolne = new SvOgolnePg(conn);
					ogolne.ZapiszBlad("PobierzDaneDoWykukuFiskalnego", dokspId.ToString(), ex);
					return null;
				}

			}
			return lista.ToArray();
		}
	}
}
