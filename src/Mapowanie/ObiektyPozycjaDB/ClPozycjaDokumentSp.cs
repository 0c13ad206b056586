/*
 * Holds the data of one document item and turns a list of such items, with a ClPodsumowanie totals
 * object and ClUstawieniaSzablon template settings, into arrays of ClDaneWiersz rows for several
 * print layouts. Each builder numbers item rows from 1. It gets the first two text cells from
 * ClOgolneDb.DajPrefikIndeksNazwa, which also returns a separate name through its out parameter.
 * Most builders then append a grand-total row from SumaCalkowita and often one row per
 * PodsumowaniePoStawkach entry. Summary rows leave cells empty so that their values line up under
 * the matching item columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClObliczenia.WartoscPozycja;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
	/// <summary>
	/// Only the constructor assigns these properties, so an item's values stay fixed once it is
	/// built. The row builders read quantity, VAT mark and the ...ZeSkontem amounts through
	/// WartoscPozycja, and the descriptive fields from the item itself.
	/// </summary>
	public class ClPozycjaDokumentSp
	{
		public ClWartoscPozycja WartoscPozycja { get; private set; }
		public int PozId { get; private set; }
		public string Prefiks { get; private set; }
		public string Indeks { get; private set; }
		public string Nazwa { get; private set; }
		public decimal IloscWDostawie { get; private set; }
		/// <summary>
		/// Cena is printed directly only by GetNetPriceRows and GetRowsWithShortNameAndVat. The
		/// other builders print CenaNettoZeSkontem or CenaBruttoZeSkontem from WartoscPozycja.
		/// </summary>
		public decimal Cena { get; private set; }
		public int KontrId { get; private set; }
		public string Pkwiu { get; private set; }
		public string JednostkaMiary { get; private set; }
		public string Niezwracalny { get; private set; }
		public decimal RabatProcentowy { get; private set; }
		public string TaryfaCelna { get; private set; }
		public string Indeks2 { get; private set; }
		public string Skrot { get; private set; }
		public string Lokalizacja { get; private set; }
		public string Strefa { get; private set; }
		public string KodKraj { get; private set; }
		public string NazwaDe { get; private set; }
		public string JednostkaMiaryDe { get; private set; }
		/// <summary>
		/// Stays null unless the optional constructor argument is passed. GetRowsWithDelivery adds
		/// an extra cell only when it is non-empty.
		/// </summary>
		public string Dostawa { get; private set; }

		/// <summary>
		/// Copies each argument into its property; taryfaCelan sets TaryfaCelna. Note that strefa
		/// comes before lokalizacja in the parameter list, while the properties are declared the
		/// other way round, so positional callers must follow the parameter order.
		/// </summary>
		public ClPozycjaDokumentSp(ClWartoscPozycja wartoscPozycja, int pozId, string prefiks, string indeks, string nazwa, string zmienionaNazwa,
			decimal iloscWDostawie, decimal cena, int kontrId, string pKwiu, string jednostkaMiary, string niezwracalny, decimal rabatProcentowy,
			string taryfaCelan, string indeks2, string skrot, string strefa, string lokalizacja, string kodKraj, string nazwaDe, string jednostkaMiaryDe, string dostawa = null)
		{
			WartoscPozycja = wartoscPozycja;
			PozId = pozId;
			Prefiks = prefiks;
			Indeks = indeks;
			// A null or empty replacement name falls back to the base name: zmienionaNazwa "" with
			// nazwa "X" gives Nazwa "X", while zmienionaNazwa "Y" gives "Y".
			Nazwa = string.IsNullOrEmpty(zmienionaNazwa) ? nazwa : zmienionaNazwa;
			IloscWDostawie = iloscWDostawie;
			Cena = cena;
			KontrId = kontrId;
			Pkwiu = pKwiu;
			JednostkaMiary = jednostkaMiary;
			Niezwracalny = niezwracalny;
			RabatProcentowy = rabatProcentowy;
			TaryfaCelna = taryfaCelan;
			Indeks2 = indeks2;
			Skrot = skrot;
			Strefa = strefa;
			Lokalizacja = lokalizacja;
			KodKraj = kodKraj;
			NazwaDe = nazwaDe;
			JednostkaMiaryDe = jednostkaMiaryDe;
			Dostawa = dostawa;
		}

		/// <summary>
		/// Builds nine-cell item rows: number, name, separate name, quantity, unit, VAT mark, VAT
		/// amount, gross unit price and gross value. A grand-total row and one row per rate entry
		/// follow. An empty list yields only the summary rows; a null list throws at poz.Count().
		/// </summary>
		public static ClDaneWiersz[] GetRowsWithVatBreakdown(List<ClPozycjaDokumentSp> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
		{
			List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
			// DajPrefikIndeksNazwa fills nazwaOsobno through its out parameter. The call sits
			// before nazwaOsobno in the argument list and C# evaluates arguments left to right, so
			// each row gets the name of its own item.
			string nazwaOsobno;
			// The format "### ### ##0.00" always prints two decimals and puts literal spaces
			// between thousand groups. For example, 1234.5 prints its digits as 1 234, then the
			// culture's decimal separator and 50.
			for (int i = 0; i < poz.Count(); i++)
				wiersze.Add(ClOgolneDb.DajWiersz(
					(i + 1).ToString(),
					ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks,
					poz[i].Nazwa,
					ust.CzyRodzielPrefIndOdNazwy,
					ust.CzyPrefiksIndeksWNazwieSp,
					out nazwaOsobno),
					nazwaOsobno,
					poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
					poz[i].JednostkaMiary,
					poz[i].WartoscPozycja.OznaczenieVat,
					poz[i].WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00"),
					poz[i].WartoscPozycja.CenaBruttoZeSkontem.ToString("### ### ##0.00"),
					poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));
			// The grand-total row keeps nine cells. Pkwiu sits in the name cell, Ilosc under
			// quantity, the VAT mark, VAT sum and gross sum under their item columns, and the
			// unit-price cell stays empty.
			wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, podsumowanie.SumaCalkowita.Pkwiu, string.Empty, podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"),
				string.Empty, podsumowanie.SumaCalkowita.OznaczenieVat, podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), string.Empty,
				podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
			// Adds one row per PodsumowaniePoStawkach entry, in that collection's order, with the
			// same layout as the total row; only Item2 is read.
			wiersze.AddRange(podsumowanie.PodsumowaniePoStawkach.Select(it => ClOgolneDb.DajWiersz(string.Empty, it.Item2.Pkwiu, string.Empty, it.Item2.Ilosc.ToString("### ### ##0.00"),
				string.Empty, it.Item2.OznaczenieVat, it.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), string.Empty, it.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00"))));
			return wiersze.ToArray();
		}

		/// <summary>
		/// Picks the layout from the first character of ust.TypDokumentu. 'F' and '6' each have a
		/// dynamic-template variant, used when NaglowekRysuj is non-empty, and a fixed DajWiersz
		/// variant. Any other first character returns an empty array, and an empty TypDokumentu
		/// throws on the [0] indexer. czyPodzialNaMiesiace matters only for 'F', and
		/// CzyDrukujKwotaVatProf only for the fixed '6' layout.
		/// </summary>
		public static ClDaneWiersz[] GetInvoiceRows(List<ClPozycjaDokumentSp> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust, bool czyPodzialNaMiesiace)
		{
			List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
			string nazwaOsobno = string.Empty;
			if (ust.TypDokumentu[0] == 'F') //FV
			{
				if (!string.IsNullOrEmpty(ust.NaglowekRysuj))
				{
					// rysujNaglowek is parsed once from the template's header definition and passed to
					// every row, so item and summary rows print the same column set.
					List<int> rysujNaglowek = ClOgolneDb.DajListaRysujDynamicznyNaglowek(ust.NaglowekRysuj);
					// Dynamic 'F' item rows carry the twelve fixed-layout cells plus three more:
					// RabatProcentowy with "%" appended after the two-decimal format, Niezwracalny
					// and TaryfaCelna.
					for (int i = 0; i < poz.Count(); i++)
						wiersze.Add(ClOgolneDb.DajWierszSzablonDynamiczny((i + 1).ToString(),
							ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
							nazwaOsobno,
							poz[i].Pkwiu,
							poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
							poz[i].JednostkaMiary,
							poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.OznaczenieVat,
							poz[i].WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00"),
							poz[i].RabatProcentowy.ToString("### ### ##0.00") + "%",
							poz[i].Niezwracalny,
							poz[i].TaryfaCelna,
							rysujNaglowek));

					// Without the split, the summary is a grand-total row followed by one row per
					// rate entry, both showing Item2.Pkwiu in the Pkwiu slot. The three trailing
					// dynamic cells stay empty.
					if (czyPodzialNaMiesiace == false)
					{
						wiersze.Add(ClOgolneDb.DajWierszSzablonDynamiczny(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"),
							string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
							podsumowanie.SumaCalkowita.OznaczenieVat, podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
							podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00"), string.Empty, string.Empty, string.Empty, rysujNaglowek));
						foreach (Tuple<string, ClPodsumowaniePozycja> p in podsumowanie.PodsumowaniePoStawkach)
							wiersze.Add(ClOgolneDb.DajWierszSzablonDynamiczny(string.Empty, string.Empty, string.Empty, p.Item2.Pkwiu, p.Item2.Ilosc.ToString("### ### ##0.00"),
								string.Empty, string.Empty, string.Empty, p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"), p.Item2.OznaczenieVat,
								p.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), p.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00"), string.Empty, string.Empty, string.Empty, rysujNaglowek));
					}
					else
					{
						// With the split there is no grand-total row. Each entry's Item1 string
						// takes the slot where the other branch prints Item2.Pkwiu.
						foreach (Tuple<string, ClPodsumowaniePozycja> p in podsumowanie.PodsumowaniePoStawkach)
							wiersze.Add(ClOgolneDb.DajWierszSzablonDynamiczny(
								string.Empty,
								string.Empty,
								string.Empty,
								p.Item1,
								p.Item2.Ilosc.ToString("### ### ##0.00"),
								string.Empty,
								string.Empty,
								string.Empty,
								p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"),
								p.Item2.OznaczenieVat,
								p.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
								p.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00"),
								string.Empty,
								string.Empty,
								string.Empty,
								rysujNaglowek));
					}
				}
				else
				{
					// The fixed 'F' layout uses the same twelve cells as the dynamic rows without
					// the three trailing ones, and makes the same summary choice based on
					// czyPodzialNaMiesiace.
					for (int i = 0; i < poz.Count(); i++)
						wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
							ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
							nazwaOsobno,
							poz[i].Pkwiu,
							poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
							poz[i].JednostkaMiary,
							poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.OznaczenieVat,
							poz[i].WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));
					if (czyPodzialNaMiesiace == false)
					{
						wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"),
								string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
								podsumowanie.SumaCalkowita.OznaczenieVat, podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
								podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
						foreach (Tuple<string, ClPodsumowaniePozycja> p in podsumowanie.PodsumowaniePoStawkach)
							wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, p.Item2.Pkwiu,
								p.Item2.Ilosc.ToString("### ### ##0.00"), string.Empty, string.Empty, string.Empty, p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"),
								p.Item2.OznaczenieVat, p.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), p.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
					}
					else
					{
						foreach (Tuple<string, ClPodsumowaniePozycja> p in podsumowanie.PodsumowaniePoStawkach)
							wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, p.Item1, p.Item2.Ilosc.ToString("### ### ##0.00"),
								string.Empty, string.Empty, string.Empty, p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"),
								p.Item2.OznaczenieVat, p.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), p.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
					}
				}
			}
			else if (ust.TypDokumentu[0] == '6')
			{
				// The '6' layouts have no VAT mark column. Dynamic item rows have eleven cells
				// ending in VAT amount and gross value, and their summary has no grand-total row,
				// only one row per rate entry with the same eleven cells.
				if (!string.IsNullOrEmpty(ust.NaglowekRysuj))
				{
					List<int> rysujNaglowek = ClOgolneDb.DajListaRysujDynamicznyNaglowek(ust.NaglowekRysuj);
					for (int i = 0; i < poz.Count(); i++)
						wiersze.Add(ClOgolneDb.DajWierszSzablonDynamiczny((i + 1).ToString(),
							ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
							nazwaOsobno,
							poz[i].Pkwiu,
							poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
							poz[i].JednostkaMiary,
							poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00"),
							poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00"), rysujNaglowek));
					foreach (Tuple<string, ClPodsumowaniePozycja> p in podsumowanie.PodsumowaniePoStawkach)
						wiersze.Add(ClOgolneDb.DajWierszSzablonDynamiczny(
							string.Empty,
							string.Empty,
							string.Empty,
							p.Item2.Pkwiu,
							p.Item2.Ilosc.ToString("### ### ##0.00"),
							string.Empty,
							string.Empty,
							string.Empty,
							p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"),
							p.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
							p.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00"),
							rysujNaglowek));
				}
				else
				{
					// CzyDrukujKwotaVatProf decides whether the VAT amount cell is present. With
					// the flag on, rows have eleven cells; with it off, they have ten and the
					// gross value moves into the slot the VAT amount would take.
					for (int i = 0; i < poz.Count(); i++)
						if (ust.CzyDrukujKwotaVatProf)
							wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
								ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
								nazwaOsobno,
								poz[i].Pkwiu,
								poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
								poz[i].JednostkaMiary,
								poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00"),
								poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"),
								poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"),
								poz[i].WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00"),
								poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));
						else
							wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
								ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
								nazwaOsobno,
								poz[i].Pkwiu,
								poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
								poz[i].JednostkaMiary,
								poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00"),
								poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"),
								poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"),
								poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));

					// The same flag is checked again for the total and per-rate rows, so every row
					// matches the item rows' cell count. Unlike the dynamic '6' branch, the
					// grand-total row is always added here.
					if (ust.CzyDrukujKwotaVatProf)
						wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"),
							string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
							podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
					else
						wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"),
							string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
							podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));

					if (ust.CzyDrukujKwotaVatProf)
						foreach (Tuple<string, ClPodsumowaniePozycja> p in podsumowanie.PodsumowaniePoStawkach)
							wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, p.Item2.Pkwiu, p.Item2.Ilosc.ToString("### ### ##0.00"),
								string.Empty, string.Empty, string.Empty, p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"),
								p.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), p.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
					else
						foreach (Tuple<string, ClPodsumowaniePozycja> p in podsumowanie.PodsumowaniePoStawkach)
							wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, p.Item2.Pkwiu, p.Item2.Ilosc.ToString("### ### ##0.00"),
								string.Empty, string.Empty, string.Empty, p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"), p.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
				}
			}

			return wiersze.ToArray();
		}

		/// <summary>
		/// Uses the same twelve-cell layout as the fixed 'F' branch of GetInvoiceRows with the
		/// split off, except that item rows show TaryfaCelna in the fourth cell. The summary rows
		/// still print Pkwiu there. Neither TypDokumentu nor NaglowekRysuj is checked.
		/// </summary>
		public static ClDaneWiersz[] DajPozycjeFaWalutowa(List<ClPozycjaDokumentSp> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
		{
			List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
			string nazwaOsobno = string.Empty;
			for (int i = 0; i < poz.Count(); i++)
				wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
					ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
					nazwaOsobno,
					poz[i].TaryfaCelna,
					poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
					poz[i].JednostkaMiary,
					poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00"),
					poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"),
					poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"),
					poz[i].WartoscPozycja.OznaczenieVat,
					poz[i].WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00"),
					poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));

			wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"),
				string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
				podsumowanie.SumaCalkowita.OznaczenieVat, podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
				podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
			foreach (Tuple<string, ClPodsumowaniePozycja> p in podsumowanie.PodsumowaniePoStawkach)
				wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, p.Item2.Pkwiu, p.Item2.Ilosc.ToString("### ### ##0.00"),
					string.Empty, string.Empty, string.Empty, p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"), p.Item2.OznaczenieVat,
					p.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), p.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));

			return wiersze.ToArray();
		}

		/// <summary>
		/// Returns null, not an empty array, for a null or empty list. Every row has twelve cells:
		/// number, name, separate name and nine layout cells. "FF" and "FD" lead with KodKraj and
		/// TaryfaCelna and end with the VAT amount, with no gross value. Every other type leads
		/// with Pkwiu, or Indeks2 for "FS", and ends with the gross value.
		/// </summary>
		public static ClDaneWiersz[] GetInvoiceRowsByDocumentType(List<ClPozycjaDokumentSp> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
		{
			if (poz == null || poz.Count == 0)
				return null;
			List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
			string nazwaOsobno = string.Empty;
			for (int i = 0; i < poz.Count(); i++)
			{
				string col1, col2, col3, col4, col5, col6, col7, col8, col9;
				if (ust.TypDokumentu == "FF" || ust.TypDokumentu == "FD")
				{
					col1 = poz[i].KodKraj;
					col2 = poz[i].TaryfaCelna;
					// Ilosc uses plain ToString, not the grouped format, so a decimal keeps its
					// own scale: 2.500m prints as 2.500 with the culture's separator, and 3m as 3.
					col3 = poz[i].WartoscPozycja.Ilosc.ToString();
					// Only "FD" switches to JednostkaMiaryDe; "FF" keeps JednostkaMiary.
					col4 = ust.TypDokumentu == "FD" ? poz[i].JednostkaMiaryDe : poz[i].JednostkaMiary;
					col5 = poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00");
					col6 = poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00");
					col7 = poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00");
					col8 = poz[i].WartoscPozycja.OznaczenieVat;
					col9 = poz[i].WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00");
				}
				else
				{
					col1 = ust.TypDokumentu == "FS" ? poz[i].Indeks2 : poz[i].Pkwiu;
					col2 = poz[i].WartoscPozycja.Ilosc.ToString();
					col3 = poz[i].JednostkaMiary;
					col4 = poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00");
					col5 = poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00");
					col6 = poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00");
					col7 = poz[i].WartoscPozycja.OznaczenieVat;
					col8 = poz[i].WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00");
					col9 = poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00");
				}

				// For "FD" the name is NazwaDe when that is non-empty, otherwise Nazwa. The fourth
				// DajPrefikIndeksNazwa argument is fixed at true here, instead of being read from
				// ust.CzyPrefiksIndeksWNazwieSp.
				wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
					ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, ust.TypDokumentu == "FD" ? string.IsNullOrEmpty(poz[i].NazwaDe) ? poz[i].Nazwa : poz[i].NazwaDe : poz[i].Nazwa,
						ust.CzyRodzielPrefIndOdNazwy, true, out nazwaOsobno),
					nazwaOsobno, col1, col2, col3, col4, col5, col6, col7, col8, col9));
			}

			// Each summary variable is named after the item column it sits under. sumaCol1 to
			// sumaCol3 go where col1 to col3 went, and sumaCol6 to sumaCol9 where col6 to col9
			// went, with the two cells between them left empty. For "FF"/"FD" this puts Pkwiu
			// under TaryfaCelna, Ilosc under quantity, the net sum under net value and the VAT sum
			// under VAT amount.
			string sumaCol1, sumaCol2, sumaCol3, sumaCol6, sumaCol7, sumaCol8, sumaCol9;
			if (ust.TypDokumentu == "FF" || ust.TypDokumentu == "FD")
			{
				sumaCol1 = string.Empty;
				sumaCol2 = podsumowanie.SumaCalkowita.Pkwiu;
				sumaCol3 = podsumowanie.SumaCalkowita.Ilosc.ToString();
				sumaCol6 = string.Empty;
				sumaCol7 = podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00");
				sumaCol8 = podsumowanie.SumaCalkowita.OznaczenieVat;
				sumaCol9 = podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00");
			}
			else
			{
				// For other types, Pkwiu sits under the first layout cell and Ilosc under
				// quantity. The net sum, VAT mark, VAT sum and gross sum sit under col6 to col9.
				sumaCol1 = podsumowanie.SumaCalkowita.Pkwiu;
				sumaCol2 = podsumowanie.SumaCalkowita.Ilosc.ToString();
				sumaCol3 = string.Empty;
				sumaCol6 = podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00");
				sumaCol7 = podsumowanie.SumaCalkowita.OznaczenieVat;
				sumaCol8 = podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00");
				sumaCol9 = podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00");
			}

			wiersze.Add(
				ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, sumaCol1, sumaCol2, sumaCol3, string.Empty, string.Empty, sumaCol6, sumaCol7, sumaCol8, sumaCol9));

			// Per-rate rows repeat the same mapping and reuse the sumaCol variables. Every one of
			// them is reassigned in both branches, so no value carries over from the grand-total
			// row.
			foreach (var p in podsumowanie.PodsumowaniePoStawkach)
			{

				if (ust.TypDokumentu == "FF" || ust.TypDokumentu == "FD")
				{
					sumaCol1 = string.Empty;
					sumaCol2 = p.Item2.Pkwiu;
					sumaCol3 = p.Item2.Ilosc.ToString();
					sumaCol6 = string.Empty;
					sumaCol7 = p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00");
					sumaCol8 = p.Item2.OznaczenieVat;
					sumaCol9 = p.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00");
				}
				else
				{
					sumaCol1 = p.Item2.Pkwiu;
					sumaCol2 = p.Item2.Ilosc.ToString();
					sumaCol3 = string.Empty;
					sumaCol6 = p.Item2.WartoscNettoLubJest.ToString("### ### ##0.00");
					sumaCol7 = p.Item2.OznaczenieVat;
					sumaCol8 = p.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00");
					sumaCol9 = p.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00");
				}

				wiersze.Add(ClOgolneDb.DajWiersz(string.Empty,
					string.Empty, string.Empty, sumaCol1, sumaCol2, sumaCol3, string.Empty, string.Empty, sumaCol6, sumaCol7, sumaCol8, sumaCol9));
			}

			return wiersze.ToArray();
		}

		/// <summary>
		/// Returns null for a null or empty list. Item rows have ten cells: number, name, separate
		/// name and col1 to col7. "6F", "6E" and "6S" lead with KodKraj and TaryfaCelna and end
		/// with the net value; other types lead with Pkwiu and end with the gross value. A single
		/// total row follows, with no per-rate rows, and the prefix/index flag is fixed at true.
		/// </summary>
		public static ClDaneWiersz[] DajPozycjeProforma(List<ClPozycjaDokumentSp> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
		{
			if (poz == null || poz.Count == 0)
				return null;
			List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
			string nazwaOsobno = string.Empty;
			for (int i = 0; i < poz.Count(); i++)
			{
				string col1, col2, col3, col4, col5, col6, col7;
				if (ust.TypDokumentu == "6F" || ust.TypDokumentu == "6E" || ust.TypDokumentu == "6S")
				{
					col1 = poz[i].KodKraj;
					col2 = poz[i].TaryfaCelna;
					col3 = poz[i].WartoscPozycja.Ilosc.ToString();
					col4 = poz[i].JednostkaMiary;
					col5 = poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00");
					col6 = poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00");
					col7 = poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00");
				}
				else
				{
					col1 = poz[i].Pkwiu;
					col2 = poz[i].WartoscPozycja.Ilosc.ToString();
					col3 = poz[i].JednostkaMiary;
					col4 = poz[i].WartoscPozycja.Skonto.ToString("### ### ##0.00");
					col5 = poz[i].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00");
					col6 = poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00");
					col7 = poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00");
				}

				wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
					ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, true, out nazwaOsobno),
					nazwaOsobno, col1, col2, col3, col4, col5, col6, col7));
			}

			// The label Razem goes into the TaryfaCelna slot for "6F"/"6E"/"6S" and into the Pkwiu
			// slot otherwise. sumaCol7 holds the sum matching col7: net for those three types,
			// gross for the rest.
			string sumaCol1, sumaCol2, sumaCol7;
			if (ust.TypDokumentu == "6F" || ust.TypDokumentu == "6E" || ust.TypDokumentu == "6S")
			{
				sumaCol1 = string.Empty;
				sumaCol2 = "Razem";
				sumaCol7 = podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00");
			}
			else
			{
				sumaCol1 = "Razem";
				sumaCol2 = string.Empty;
				sumaCol7 = podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00");
			}

			// This row has ten cells like the item rows: sumaCol1 and sumaCol2 sit under col1 and
			// col2, and sumaCol7 under col7.
			wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, sumaCol1, sumaCol2, string.Empty, string.Empty, string.Empty, string.Empty,
				sumaCol7));

			return wiersze.ToArray();
		}

		/// <summary>
		/// Produces item rows only, with no totals object and no summary. An item with a non-empty
		/// Dostawa gets a seventh cell holding it, while the others end after the VAT mark with six
		/// cells, so the returned rows are not all the same length.
		/// </summary>
		public static ClDaneWiersz[] GetRowsWithDelivery(List<ClPozycjaDokumentSp> poz, ClUstawieniaSzablon ust)
		{
			List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
			string nazwaOsobno = string.Empty;
			for (int i = 0; i < poz.Count(); i++)
				wiersze.Add(string.IsNullOrEmpty(poz[i].Dostawa) ? ClOgolneDb.DajWiersz((i + 1).ToString(),
					ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
					nazwaOsobno,
					poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
					poz[i].JednostkaMiary,
					poz[i].WartoscPozycja.OznaczenieVat) :
					ClOgolneDb.DajWiersz((i + 1).ToString(),
						ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
						nazwaOsobno,
						poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
						poz[i].JednostkaMiary,
						poz[i].WartoscPozycja.OznaczenieVat,
						poz[i].Dostawa));
			return wiersze.ToArray();
		}

		/// <summary>
		/// Uses ust.CzyPrefiksIndeksWNazwieMag rather than the ...Sp flag to decide how prefix and
		/// index join the name, and prints Ilosc with plain ToString. Item rows have six cells
		/// ending in Lokalizacja. The single summary row also has six, with Pkwiu in the name cell
		/// and the total quantity under quantity; no per-rate rows are added.
		/// </summary>
		public static ClDaneWiersz[] GetWarehouseRows(List<ClPozycjaDokumentSp> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
		{
			List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
			string nazwaOsobno = string.Empty;
			for (int i = 0; i < poz.Count(); i++)
				wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
					ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieMag, out nazwaOsobno),
					nazwaOsobno,
					poz[i].WartoscPozycja.Ilosc.ToString(),
					poz[i].JednostkaMiary,
					poz[i].Lokalizacja));
			wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, podsumowanie.SumaCalkowita.Pkwiu,
				string.Empty, podsumowanie.SumaCalkowita.Ilosc.ToString(), string.Empty, string.Empty));

			return wiersze.ToArray();
		}

		/// <summary>
		/// Returns null for a null or empty list. Item rows have seven cells: number, name,
		/// separate name, quantity, unit, Cena and net value after discount. The single total row
		/// puts the label Razem in the name cell and the net sum in the last cell.
		/// </summary>
		public static ClDaneWiersz[] GetNetPriceRows(List<ClPozycjaDokumentSp> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
		{
			if (poz == null || poz.Count == 0)
				return null;
			List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
			string nazwaOsobno = string.Empty;
			for (int i = 0; i < poz.Count(); i++)
				wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
					ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
					nazwaOsobno,
					poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"), poz[i].JednostkaMiary, poz[i].Cena.ToString("### ### ##0.00"),
					poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00")));

			wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, "Razem", string.Empty, string.Empty, string.Empty, string.Empty,
				podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00")));

			return wiersze.ToArray();
		}

		/// <summary>
		/// Item rows have ten cells: number, name, separate name, Skrot, Cena, quantity, unit, VAT
		/// mark, net value and gross value. The single summary row puts Pkwiu under Skrot, the
		/// total quantity under quantity, and the net and gross sums under their columns. A null
		/// list throws at poz.Count() instead of returning null.
		/// </summary>
		public static ClDaneWiersz[] GetRowsWithShortNameAndVat(List<ClPozycjaDokumentSp> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
		{
			List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
			string nazwaOsobno = string.Empty;
			for (int i = 0; i < poz.Count(); i++)
				wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
					ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno),
					nazwaOsobno,
					poz[i].Skrot,
					poz[i].Cena.ToString("### ### ##0.00"),
					poz[i].WartoscPozycja.Ilosc.ToString("### ### ##0.00"),
					poz[i].JednostkaMiary,
					poz[i].WartoscPozycja.OznaczenieVat,
					poz[i].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"),
					poz[i].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));

			wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu,
				string.Empty, podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"), string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
				podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));

			return wiersze.ToArray();
		}
	}
}
