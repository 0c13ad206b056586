/*
 * Handles the template dictionary. It lists templates, optionally filtered by version, reports the
 * newest and the stored versions, lists branches, and installs a new template version. Every
 * method opens and disposes its own SvConnection. Installing follows a fixed order: check that the
 * version is new, load the name-to-template map, start a transaction, run Query6, insert the
 * version, insert the template contents, then link every mapped template to its content and the
 * version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using Devart.Data.PostgreSql;
namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public class SvSzablonPg : SvSzablonBase
	{
		public override ClSlownikSzablon[] ZwrocSzablony(string wersja)
		{
			List<ClSlownikSzablon> list = new List<ClSlownikSzablon>();
			// A null or empty version selects the unfiltered Query2; only Query1 gets the wersja
			// parameter.
			bool czyWersja = !string.IsNullOrEmpty(wersja);
			string commandText = string.Empty;
			if (czyWersja)
			{
				commandText = Query1;
			}
			else
			{
				commandText = Query2;
			}
			using (SvConnection svConnection = new SvConnection())
			{
				PgSqlCommand pgSqlCommand = new PgSqlCommand(commandText, svConnection.ConnPgSql);
				if (czyWersja)
				{
					pgSqlCommand.Parameters.AddWithValue("wersja", wersja);
				}
				try
				{
					using (PgSqlDataReader pgSqlDataReader = pgSqlCommand.ExecuteReader())
					{
						while (pgSqlDataReader.Read())
						{
							ClSlownikSzablon item = new ClSlownikSzablon
							{
								RodzajDokumentu = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("RODZAJ_DOKUMENTU")).ToString(),
								Znacznik = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("znacznik")).ToString(),
								NazwaSzablonu = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("NAZWA_SZABLONU")).ToString(),
								SzablonId = pgSqlDataReader.GetInt(pgSqlDataReader.GetOrdinal("szablon_id")),
								SzablonIdD = (pgSqlDataReader.IsDBNull(pgSqlDataReader.GetOrdinal("szablon_id_d"))) ? 0 : pgSqlDataReader.GetInt(pgSqlDataReader.GetOrdinal("szablon_id_d")),
								Dane = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("dane")).ToString()
							};
							list.Add(item);
						}
					}
					return list.ToArray();
				}
				catch (Exception exception)
				{
					SvOgolnePg svOgolnePg = new SvOgolnePg(svConnection);
					svOgolnePg.ZapiszBlad("ZwrocSzablony", wersja, exception);
					// On error the failure is logged with the requested version and null is
					// returned, not an empty array.
					return null;
				}
			}
		}
		/// <summary>
		/// Returns the wersja column of the first row, or an empty string when there is no row or
		/// the query fails.
		/// </summary>
		public override string DajNajnowszaWersje()
		{
			string result = string.Empty;
			using (SvConnection svConnection = new SvConnection())
			{
				try
				{
					PgSqlCommand pgSqlCommand = new PgSqlCommand(Query3Pg, svConnection.ConnPgSql);
					using (PgSqlDataReader pgSqlDataReader = pgSqlCommand.ExecuteReader())
					{
						if (pgSqlDataReader.Read())
						{
							result = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("wersja")).ToString();
						}
					}
				}
				catch (Exception exception)
				{
					SvOgolnePg svOgolnePg = new SvOgolnePg(svConnection);
					svOgolnePg.ZapiszBlad("DajNajnowszaWersje", string.Empty, exception);
					return string.Empty;
				}
			}
			return result;
		}
		/// <summary>
		/// Has no try/catch, so database errors reach the caller. "Brak!" is returned only when the
		/// query yields no row.
		/// </summary>
		public override string DajWersjaSw()
		{
			using (SvConnection svConnection = new SvConnection())
			{
				PgSqlCommand pgSqlCommand = new PgSqlCommand(Query4, svConnection.ConnPgSql);
				object obj = pgSqlCommand.ExecuteScalar();
				if (obj == null)
				{
					return "Brak!";
				}
				return obj.ToString();
			}
		}
		/// <summary>
		/// szablony holds pairs of [0] name and [1] content. It returns true after commit, and
		/// false after rollback and logging for any failure, including an already installed
		/// version.
		/// </summary>
		public override bool AktualizujSzblonyX(string[][] szablony, string wersja)
		{
			using (SvConnection svConnection = new SvConnection())
			{
				PgSqlTransaction pgSqlTransaction = null;
				try
				{
					if (!this.SpawdzWersja(wersja, svConnection))
					{
						throw new Exception("Już jest aktualizacja dla tej wersji!");
					}
					// The map is loaded before the transaction starts. Its entries are then
					// updated in memory by WstawSzablonX.
					List<ClSzablonAktualizacja> list = this.ZwrocSlownikSzablonMapaX(svConnection);
					pgSqlTransaction = svConnection.ConnPgSql.BeginTransaction();
					string commandText = Query6;
					PgSqlCommand pgSqlCommand = new PgSqlCommand(commandText, svConnection.ConnPgSql);
					pgSqlCommand.ExecuteNonQuery();
					commandText = Query5Pg;
					pgSqlCommand = new PgSqlCommand(commandText, svConnection.ConnPgSql);
					pgSqlCommand.Parameters.AddWithValue("wersja", wersja);
					// The scalar returned by Query5Pg is used as the new version id for every link
					// row.
					int wersjaId = pgSqlCommand.ExecuteScalar().ToInt();
					this.WstawSzablonX(list, szablony, wersjaId, svConnection);
					pgSqlTransaction.Commit();
					return true;
				}
				catch (Exception exception)
				{
					if (pgSqlTransaction != null)
					{
						pgSqlTransaction.Rollback();
					}
					SvOgolnePg svOgolnePg = new SvOgolnePg(svConnection);
					svOgolnePg.ZapiszBlad("AktualizujSzblonyX", string.Empty, exception);
					return false;
				}
			}
		}
		/// <summary>
		/// Returns the branches preceded by a placeholder with FiliaId 0 named "Brak filii". On
		/// failure it returns null, and the placeholder is discarded.
		/// </summary>
		public override ClFilia[] PobierzFilie()
		{
			List<ClFilia> list = new List<ClFilia>();
			using (SvConnection svConnection = new SvConnection())
			{
				try
				{
					PgSqlCommand pgSqlCommand = new PgSqlCommand(Query11, svConnection.ConnPgSql);
					using (PgSqlDataReader pgSqlDataReader = pgSqlCommand.ExecuteReader())
					{
						ClFilia item = new ClFilia
						{
							FiliaId = 0,
							Nazwa = "Brak filii",
							Skrot = "Brak filii"
						};
						list.Add(item);
						while (pgSqlDataReader.Read())
						{
							int filiaId = pgSqlDataReader.GetInt(pgSqlDataReader.GetOrdinal("filia_id"));
							string nazwa = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("nazwa")).ToString();
							string skrot = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("skrot")).ToString();
							item = new ClFilia
							{
								FiliaId = filiaId,
								Nazwa = nazwa,
								Skrot = skrot
							};
							list.Add(item);
						}
					}
				}
				catch (Exception exception)
				{
					SvOgolnePg svOgolnePg = new SvOgolnePg(svConnection);
					svOgolnePg.ZapiszBlad("PobierzFilie", string.Empty, exception);
					return null;
				}
				return list.ToArray();
			}
		}
		/// <summary>
		/// Returns true when Query7 yields no row, meaning the version is not yet installed.
		/// </summary>
		private bool SpawdzWersja(string wersja, SvConnection conn)
		{
			string commandText = Query7;
			PgSqlCommand pgSqlCommand = new PgSqlCommand(commandText, conn.ConnPgSql);
			pgSqlCommand.Parameters.AddWithValue("wersja", wersja);
			object obj = pgSqlCommand.ExecuteScalar();
			return obj == null;
		}
		/// <summary>
		/// Each incoming name must be unique, since Dictionary.Add throws on a duplicate, and it
		/// must appear in the map. Every map entry with that name gets the new content id.
		/// Afterwards all map entries are linked, including those not covered by the input. For
		/// example, with map entries A (dane 5) and B (dane -1), input containing only A leaves B
		/// at -1, so linking throws and the caller rolls back.
		/// </summary>
		private void WstawSzablonX(List<ClSzablonAktualizacja> listaSzablon, string[][] szablon, int wersjaId, SvConnection conn)
		{
			Dictionary<string, int> dictionary = new Dictionary<string, int>();
			for (int i = 0; i < szablon.Length; i++)
			{
				string[] wpis = szablon[i];
				// An empty content aborts the whole update with the template name in the message.
				if (string.IsNullOrEmpty(wpis[1]))
				{
					throw new Exception("Brak szablonu: " + wpis[0]);
				}
				int daneId = this.InsertSzablon(wpis[1], wpis[0], conn);
				dictionary.Add(wpis[0], daneId);
				List<ClSzablonAktualizacja> list = (from x in listaSzablon
				where x.NazwaSzablonu == wpis[0]
				select x).ToList();
				if (list == null || list.Count == 0)
				{
					throw new Exception("Brak szablonu w słowniku");
				}
				list.ForEach(x => x.DaneId = daneId);
			}
			foreach (ClSzablonAktualizacja current in listaSzablon)
			{
				this.InsertSzablonSSzabon(current.DaneId, current.SzablonId, wersjaId, conn);
			}
		}
		private List<ClSzablonAktualizacja> ZwrocSlownikSzablonMapaX(SvConnection conn)
		{
			string commandText = Query8;
			PgSqlCommand pgSqlCommand = new PgSqlCommand(commandText, conn.ConnPgSql);
			List<ClSzablonAktualizacja> list = new List<ClSzablonAktualizacja>();
			using (PgSqlDataReader pgSqlDataReader = pgSqlCommand.ExecuteReader())
			{
				while (pgSqlDataReader.Read())
				{
					// int.Parse throws on a NULL or non-numeric szablon_id, which aborts the
					// update.
					int szablonId = int.Parse(pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("szablon_id")).ToString());
					string nazwaSzablonu = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("NAZWA_SZABLONU")).ToString();
					// A NULL or non-numeric dane_id gives -1; only when parsing succeeds is it the
					// real value.
					int daneId;
					if (!int.TryParse(pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("dane_id")).ToString(), out daneId))
						daneId = -1;
					ClSzablonAktualizacja item = new ClSzablonAktualizacja(nazwaSzablonu, szablonId, daneId);
					list.Add(item);
				}
			}
			return list;
		}
		/// <summary>
		/// Inserts one template body and returns the scalar from Query9Pg, converted with ToInt, as
		/// the content id used for linking.
		/// </summary>
		private int InsertSzablon(string dane, string nazwaSzablonu, SvConnection conn)
		{
			string commandText = Query9Pg;
			PgSqlCommand pgSqlCommand = new PgSqlCommand(commandText, conn.ConnPgSql);
			pgSqlCommand.Parameters.AddWithValue("dane", dane);
			pgSqlCommand.Parameters.AddWithValue("nazwa_szablonu", nazwaSzablonu);
			return pgSqlCommand.ExecuteScalar().ToInt();
		}
		private void InsertSzablonSSzabon(int daneId, int szablonId, int wersjaId, SvConnection conn)
		{
			// -1 marks a map entry that received no content, either from the database or from the
			// current input.
			if (daneId == -1)
			{
				throw new Exception("Brak szablonów dla szablonu: " + szablonId + " wersja " + wersjaId);
			}
			string commandText = Query10;
			PgSqlCommand pgSqlCommand = new PgSqlCommand(commandText, conn.ConnPgSql);
			pgSqlCommand.Parameters.Add(":dane_id", daneId);
			pgSqlCommand.Parameters.Add(":szablon_id", szablonId);
			pgSqlCommand.Parameters.Add(":wersja_id", wersjaId);
			pgSqlCommand.ExecuteNonQuery();
		}
	}
}
