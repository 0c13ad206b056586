/*
 * Runs the print-queue SQL against PostgreSQL through Devart's provider. Every method opens its
 * own SvConnection. Exceptions inside the try blocks are logged through SvOgolnePg.ZapiszBlad and
 * turned into null, false or an empty string instead of being rethrown. Entries are read while in
 * status 'N' (PobierzKolejka, PobierzKolejkaSelfHosting), marked 'P' (ZapiszPobrany,
 * ZapiszTylkoPobrany), and then either logged and deleted (ZapiszWydrukowany*) or marked 'B'
 * (ZapiszBlad). IN lists are built as numbered placeholders that must match the parameter names
 * bound later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public class SvKolejkaWydrukuPg : SvKolejkaWydrukuBase
	{
		public override ClDataContract.ClKolejka[] PobierzKolejka(int filiaId, string[] pcIdLista, string[] rodzajWydrukuLista)
		{
			// For pcIdLista {"A","B"} this yields ":pc_id0,:pc_id1", and the loop below binds
			// pc_id0="A" and pc_id1="B". A null array throws here, outside the try, so the
			// exception reaches the caller unlogged.
			string strPcIdLista = string.Join(",", pcIdLista.Select((x, i) => ":pc_id" + i).ToArray());
			string strRodzajWydrukuLista = string.Join(",", rodzajWydrukuLista.Select((x, i) => ":rodzaj_wydruku" + i).ToArray());
			
			// Either list being empty returns an empty array without touching the database,
			// because the query needs at least one value in each IN list.
			if (string.IsNullOrEmpty(strPcIdLista))
			{
				return new ClDataContract.ClKolejka[] {};
			}
			else if (string.IsNullOrEmpty(strRodzajWydrukuLista))
			{
				return new ClDataContract.ClKolejka[] { };
			}

			string strSql = string.Format(Query1Pg, strRodzajWydrukuLista, filiaId > 0 ? "and l.FILIA_ID =:filia_id" : string.Empty, strPcIdLista);
			List<ClDataContract.ClKolejka> lista = new List<ClDataContract.ClKolejka>();

			using(SvConnection conn = new SvConnection())
			{
                //wczytanie opóźnienia wydruku e-faktur z ustawień
                PgSqlCommand czasopoznieniacmd = new PgSqlCommand("select opoznienie_wydruku_ksef from ustawienia", conn.ConnPgSql);
                // Delay in seconds used when the settings row returns nothing or a database NULL,
                // which comes back as DBNull.
                int czasOpoznienia = 40;
                // This runs before the try, so a failure reading the setting or converting it
                // reaches the caller instead of being logged.
                object czasOpoznieniaObj = czasopoznieniacmd.ExecuteScalar();
                if (czasOpoznieniaObj != null && czasOpoznieniaObj != DBNull.Value)
                {
                    czasOpoznienia = Convert.ToInt32(czasOpoznieniaObj);
                }

				try
				{
					PgSqlCommand cmd = new PgSqlCommand(strSql, conn.ConnPgSql);
					if (filiaId > 0)
						cmd.Parameters.AddWithValue("filia_id", filiaId);
					for (int i = 0; i < rodzajWydrukuLista.Length; i++)
						cmd.Parameters.AddWithValue("rodzaj_wydruku" + i, rodzajWydrukuLista[i]);
					for (int i = 0; i < pcIdLista.Length; i++)
						cmd.Parameters.AddWithValue("pc_id" + i, pcIdLista[i]);
					using(PgSqlDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							int drukId = rdr.GetInt(rdr.GetOrdinal("druk_id"));
							int dokId = rdr.GetInt(rdr.GetOrdinal("dok_id"));
							string rodzajDokumentu = rdr.GetString(rdr.GetOrdinal("RODZAJ_DOKUMENTU"));
							int uzytId = rdr.GetInt(rdr.GetOrdinal("uzyt_id"));
							// Keeps only the first character; an empty string throws, which the
							// catch turns into a null result.
							char rodzajWydruku = rdr.GetString(rdr.GetOrdinal("rodzaj_wydruku"))[0];
							char stanPo = rdr.GetString(rdr.GetOrdinal("stan_po"))[0];
							string znacznik = rdr.GetValue(rdr.GetOrdinal("znacznik")).ToString();
							string nazwaDokumentu = rdr.GetString(rdr.GetOrdinal("rodzaj_wydruku"));
							string drukPdf = rdr.GetValue(rdr.GetOrdinal("druk_pdf")).ToString();
							string nazwaDrukarki = rdr.GetValue(rdr.GetOrdinal("pc_id")).ToString();
							string statusKsef = rdr.GetValue(rdr.GetOrdinal("status_ksef")).ToString();
							string dataWprowadzenia = rdr.GetValue(rdr.GetOrdinal("data_wprowadzenia")).ToString();

								// Invoices of kind F or K without a KSeF status 'P' are held back
								// until czasOpoznienia seconds after data_wprowadzenia. Since the
								// join only yields 'P' or NULL, a missing KSeF row also causes the
								// hold. Example with delay 40: an entry made at 12:00:00 is
								// skipped at 12:00:30 and returned at 12:00:41.
								if (rodzajDokumentu == "F" || rodzajDokumentu == "K")
								{								
									if (statusKsef != "P")
									{
										DateTime czasUtworzenia;
										// If the text does not parse, czasUtworzenia stays
										// DateTime.MinValue, which is always earlier than now, so
										// the entry is not held back.
										DateTime.TryParse(dataWprowadzenia, out czasUtworzenia);

										if (czasUtworzenia.AddSeconds(czasOpoznienia) > DateTime.Now)
										{
											continue;
										}                                        
									}
								}

								// FiliaId is copied from the argument, not from the row, so with
								// filiaId 0 every entry carries 0.
								var klw = new ClDataContract.ClKolejka()
								{
									DokId = dokId,
									DrukId = drukId,
									FiliaId = filiaId,
									UzytId = uzytId,
									NazwaDokumentu = nazwaDokumentu,
									RodzajDokumentu = rodzajDokumentu,
									StanPo = stanPo,
									DrukPdf = drukPdf,
									Znacznik = znacznik,
									RodzajWydruku = rodzajWydruku,
									NazwaDrukarki = nazwaDrukarki,
								};
								lista.Add(klw);							
							
						}
					}
					return lista.ToArray();
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("PobierzKolejka", filiaId.ToString(), ex);
					// Returns null on error, as opposed to the empty array returned for empty
					// input lists.
					return null;
				}
			}
		}

		/// <summary>
		/// Query2Pg for every branch and workstation: no branch filter, and PC_ID in(PC_ID).
		/// </summary>
		public override int[] PobierzKolejkaKontrolaWydr()
		{
			List<int> lista = new List<int>();

			using (SvConnection conn = new SvConnection())
			{
				try
				{
					// The condition PC_ID in(PC_ID) holds for every row whose PC_ID is not NULL.
					PgSqlCommand cmd = new PgSqlCommand(string.Format(Query2Pg, string.Empty, "PC_ID"), conn.ConnPgSql);

					using (PgSqlDataReader rdr = cmd.ExecuteReader())
					{
						// The ordinal is resolved once, before the loop, and reused for each row.
						int idxDruk = rdr.GetOrdinal("druk_id");
						while (rdr.Read())
						{
							lista.Add(rdr.GetInt(idxDruk));
						}
					}
					return lista.ToArray();
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("PobierzKolejkaKontrolaWydr", string.Empty, ex);
					return null;
				}
			}
		}

		/// <summary>
		/// Returns the Query2Pg IDs limited to the given workstations and, when filiaId &gt; 0, to
		/// that branch. It returns an empty array for a null or empty list and null on error.
		/// </summary>
		public override int[] PobierzKolejkaKontrolaWydrNowa(int filiaId, string[] pcIdLista)
		{
			List<int> lista = new List<int>();
			if (pcIdLista == null || pcIdLista.Length == 0)
				return lista.ToArray();

			string strPcIdLista = string.Join(",", pcIdLista.Select((x, i) => ":pc_id" + i).ToArray());

			using (SvConnection conn = new SvConnection())
			{
				try
				{
					string sql = string.Format(Query2Pg, filiaId > 0 ? "and FILIA_ID =:filia_id" : string.Empty, strPcIdLista);
					PgSqlCommand cmd = new PgSqlCommand(sql, conn.ConnPgSql);
					if (filiaId > 0)
						cmd.Parameters.AddWithValue("filia_id", filiaId);
					for (int i = 0; i < pcIdLista.Length; i++)
						cmd.Parameters.AddWithValue("pc_id" + i, pcIdLista[i]);

					using (PgSqlDataReader rdr = cmd.ExecuteReader())
					{
						int idxDruk = rdr.GetOrdinal("druk_id");
						while (rdr.Read())
						{
							lista.Add(rdr.GetInt(idxDruk));
						}
					}
					return lista.ToArray();
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("PobierzKolejkaKontrolaWydrNowa", string.Empty, ex);
					return null;
				}
			}
		}

		/// <summary>
		/// Marks the entry 'P' with the current time and the given name. It returns true when at
		/// least one row changed, and false for an unknown ID or an error.
		/// </summary>
		public override bool ZapiszPobrany(int drukId, string nazwaDokumentu)
		{
			using (SvConnection conn = new SvConnection())
			{
				try
				{
					string sql = Query3Pg;

					PgSqlCommand cmd = new PgSqlCommand(sql, conn.ConnPgSql);
					cmd.Parameters.AddWithValue("druk_id", drukId);
					cmd.Parameters.AddWithValue("nazwa_dokumentu", nazwaDokumentu);
					return cmd.ExecuteNonQuery() > 0;
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("ZapiszPobrany", drukId.ToString(), ex);
					return false;
				}
			}
		}

		/// <summary>
		/// Each ID gets its own transaction: the row is copied into the log and deleted only if the
		/// copy inserted a row, so unknown IDs simply commit nothing. An exception stops the loop.
		/// IDs committed before it stay done, and the current transaction is disposed without
		/// Commit.
		/// </summary>
		public override void ZapiszWydrukowany(int[] drukIdLista)
		{
			using (SvConnection conn = new SvConnection())
			{
				try
				{
					foreach (var drukId in drukIdLista)
					{
						using (PgSqlTransaction trans = conn.ConnPgSql.BeginTransaction())
						{
							PgSqlCommand cmd = new PgSqlCommand(Query4Pg, conn.ConnPgSql);
							cmd.Parameters.AddWithValue("druk_id", drukId);
							if (cmd.ExecuteNonQuery() > 0)
							{
								cmd = new PgSqlCommand(Query5, conn.ConnPgSql);
								cmd.Parameters.AddWithValue("druk_id", drukId);
								cmd.ExecuteNonQuery();
							}
							trans.Commit();
						}
					}
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("ZapiszWydrukowany", string.Empty, ex);
				}
			}
		}

		/// <summary>
		/// Does the log-then-delete step for a single ID. Its errors are logged under the name
		/// ZapiszWydrukowany.
		/// </summary>
		public override void ZapiszWydrukowanySelfHosting(int drukId)
		{
			using (SvConnection conn = new SvConnection())
			{
				try
				{
					using (PgSqlTransaction trans = conn.ConnPgSql.BeginTransaction())
					{
						PgSqlCommand cmd = new PgSqlCommand(Query4Pg, conn.ConnPgSql);
						cmd.Parameters.AddWithValue("druk_id", drukId);
						if (cmd.ExecuteNonQuery() > 0)
						{
							cmd = new PgSqlCommand(Query5, conn.ConnPgSql);
							cmd.Parameters.AddWithValue("druk_id", drukId);
							cmd.ExecuteNonQuery();
						}
						trans.Commit();
					}
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("ZapiszWydrukowany", string.Empty, ex);
				}
			}
		}

		/// <summary>
		/// Returns true when the entry existed and was set to 'B'.
		/// </summary>
		public override bool ZapiszBlad(int drukId, string opis)
		{
			using (SvConnection conn = new SvConnection())
			{
				try
				{
					PgSqlCommand cmd = new PgSqlCommand(Query6, conn.ConnPgSql);
					cmd.Parameters.AddWithValue("opis", opis);
					cmd.Parameters.AddWithValue("druk_id", drukId);
					return cmd.ExecuteNonQuery() > 0;
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("ZapiszBlad", drukId.ToString(), ex);
					return false;
				}
			}
		}

		/// <summary>
		/// Returns true when at least one pallet line had its flag cleared.
		/// </summary>
		public override bool ZapiszWydrukowanyX12X2()
		{
			using (SvConnection conn = new SvConnection())
			{
				try
				{
					PgSqlCommand cmd = new PgSqlCommand(Query7, conn.ConnPgSql);
					return cmd.ExecuteNonQuery() > 0;
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("ZapiszWydrukowanyX12X2()", string.Empty, ex);
					return false;
				}
			}
		}

		/// <summary>
		/// Returns null for an empty workstation list, when no waiting entry matches, or on error.
		/// A null pcIdLista throws before the try.
		/// </summary>
		public override ClDataContract.ClKolejka PobierzKolejkaSelfHosting(int drukId, int filiaId, string[] pcIdLista)
		{
			string strPcIdLista = string.Join(",", pcIdLista.Select((x, i) => ":pc_id" + i).ToArray());

			if (string.IsNullOrEmpty(strPcIdLista))
			{
				return null;
			}

			string strSql = string.Format(Query8Pg, filiaId > 0 ? "and t.FILIA_ID =:filia_id" : string.Empty, strPcIdLista);

			using (SvConnection conn = new SvConnection())
			{
				try
				{
					PgSqlCommand cmd = new PgSqlCommand(strSql, conn.ConnPgSql);
					if (filiaId > 0)
						cmd.Parameters.AddWithValue("filia_id", filiaId);
					for (int i = 0; i < pcIdLista.Length; i++)
						cmd.Parameters.AddWithValue("pc_id" + i, pcIdLista[i]);
					cmd.Parameters.AddWithValue("druk_id", drukId);
						
					using(PgSqlDataReader rdr = cmd.ExecuteReader())
					{
						// HasRows is checked first so that an ID that is not waiting, or filtered
						// out, returns null rather than failing on the reads below.
						if (!rdr.HasRows)
						{
							return null;
						}

						// DRUK_ID selects one queue row, so only the first row is read.
						rdr.Read();
						int dokId = rdr.GetInt(rdr.GetOrdinal("dok_id"));
						string rodzajDokumentu = rdr.GetString(rdr.GetOrdinal("RODZAJ_DOKUMENTU"));
						int uzytId = rdr.GetInt(rdr.GetOrdinal("uzyt_id"));
						char rodzajWydruku = rdr.GetString(rdr.GetOrdinal("rodzaj_wydruku"))[0];
						char stanPo = rdr.GetString(rdr.GetOrdinal("stan_po"))[0];
						string znacznik = rdr.GetValue(rdr.GetOrdinal("znacznik")).ToString();
						string nazwaDokumentu = rdr.GetString(rdr.GetOrdinal("rodzaj_wydruku"));
						string drukPdf = rdr.GetValue(rdr.GetOrdinal("druk_pdf")).ToString();
						string nazwaDrukarki = rdr.GetValue(rdr.GetOrdinal("pc_id")).ToString();
						string statusKsef = rdr.GetValue(rdr.GetOrdinal("status_ksef")).ToString();
						string dataWprowadzenia = rdr.GetValue(rdr.GetOrdinal("data_wprowadzenia")).ToString();

						if (rodzajDokumentu == "F" || rodzajDokumentu == "K")
						{								
							if (!string.IsNullOrEmpty(statusKsef) && statusKsef != "P")
							{
								
								DateTime czasUtworzenia;
								DateTime.TryParse(dataWprowadzenia, out czasUtworzenia);
								
                                if (czasUtworzenia.AddSeconds(20) < DateTime.Now)
                                {
                                    return new ClDataContract.ClKolejka();
                                }
							}
						}													

						var klw = new ClDataContract.ClKolejka()
						{
								DokId = dokId,
								DrukId = drukId,
								FiliaId = filiaId,
								UzytId = uzytId,
								NazwaDokumentu = nazwaDokumentu,
								RodzajDokumentu = rodzajDokumentu,
								StanPo = stanPo,
								DrukPdf = drukPdf,
								Znacznik = znacznik,
								RodzajWydruku = rodzajWydruku,
								NazwaDrukarki = nazwaDrukarki,
						};
						return klw;
					}
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("PobierzKolejka", filiaId.ToString(), ex);
					return null;
				}
			}
		}

		/// <summary>
		/// Marks the entry 'P' with the current time without touching NAZWA_DOKUMENTU. It returns
		/// false when no row has that ID.
		/// </summary>
		public override bool ZapiszTylkoPobrany(int drukId)
		{
			using (SvConnection conn = new SvConnection())
			{
				try
				{
					string sql = Query9Pg;

					PgSqlCommand cmd = new PgSqlCommand(sql, conn.ConnPgSql);
					cmd.Parameters.AddWithValue("druk_id", drukId);
					return cmd.ExecuteNonQuery() > 0;
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("ZapiszTylkoPobrany", drukId.ToString(), ex);
					return false;
				}
			}
		}

		/// <summary>
		/// Changes only NAZWA_DOKUMENTU; the entry's status stays as it was.
		/// </summary>
		public override bool ZapiszNazwaDokumentu(int drukId, string nazwaDokumentu)
		{
			using (SvConnection conn = new SvConnection())
			{
				try
				{
					string sql = Query10Pg;

					PgSqlCommand cmd = new PgSqlCommand(sql, conn.ConnPgSql);
					cmd.Parameters.AddWithValue("druk_id", drukId);
					cmd.Parameters.AddWithValue("nazwa_dokumentu", nazwaDokumentu);
					return cmd.ExecuteNonQuery() > 0;
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad("ZapiszNazwaDokumentu", drukId.ToString(), ex);
					return false;
				}
			}
		}

		/// <summary>
		/// Looks up the customer's nipx through the document's kontr_id. No matching row gives an
		/// empty string, a NULL value becomes an empty string through DBNull.ToString, and errors
		/// also return an empty string.
		/// </summary>
		public override string ZwrocNipKontrahenta(int dokId)
		{
			using (SvConnection conn = new SvConnection())
			{
				try
				{
					string sql = @"select nipx from mbiz.dokument_sp ds, mbiz.kontrahent k
                    where ds.kontr_id = k.kontr_id
                    and ds.doksp_id = :dokId";

					using (PgSqlCommand cmd = new PgSqlCommand(sql, conn.ConnPgSql))
					{
						cmd.Parameters.AddWithValue(":dokId", dokId);
						object o = cmd.ExecuteScalar();
						if (o != null)
							return o.ToString();
					}

					return String.Empty;
				}
				catch (Exception ex)
				{
					SvOgolnePg svo = new SvOgolnePg(conn);
					svo.ZapiszBlad(" ZwrocNipKontrahenta", dokId.ToString(), ex);
					return String.Empty;
				}
			}
		}
	}
}
