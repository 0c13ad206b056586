/*
 * Turns warehouse, tax-free and correction-invoice positions into arrays of ClDaneWiersz rows by
 * passing strings to ClOgolneDb.DajWiersz and DajWierszGrupa. The small holder classes turn their
 * numeric inputs into text in their constructors. The static Daj methods walk a list, number rows
 * with a counter that starts at 1, and append summary rows at the end. DajPozycjeFk builds a
 * five-row group for each corrected position. When the template's NaglowekRysuj is non-empty, it
 * also bolds the label cells and fills an out list of ClLacz merge entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.WartoscPozycja;
using SelroTro.ClObliczenia.Podsumowanie;
using System.Data;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    /// <summary>
    /// Klasa pozycji zestawienia magazynowego
    /// </summary>
    public class ClPozycjaS3
    {

        /// <summary>
        /// Prefiks
        /// </summary>
        public string Prefiks { get; private set; }

        /// <summary>
        /// Indeks
        /// </summary>
        public string Indeks { get; private set; }

        /// <summary>
        /// Ilosc
        /// </summary>
        public string Ilosc { get; private set; }

        /// <summary>
        /// Strefa
        /// </summary>
        public string Strefa { get; private set; }

        /// <summary>
        /// Skrot
        /// </summary>
        public string Skrot { get; private set; }

        /// <summary>
        /// Trasa
        /// </summary>
        public string Trasa { get; private set; }

        /// <summary>
        /// NumerWzStrefowej
        /// </summary>
        public string NumerWzStrefowej { get; private set; }

        /// <summary>
        /// DataUsuniecia
        /// </summary>
        public string DataUsuniecia { get; private set; }

        /// <summary>
        /// Konstruktor pozycji zestawienia magazynowego
        /// </summary>
        /// <param name="prefiks">Prefiks</param>
        /// <param name="indeks">Indeks</param>
        /// <param name="ilosc">Ilosc</param>
        /// <param name="strefa">Strefa</param>
        /// <param name="skrot">Skrot</param>
        /// <param name="trasa">Trasa</param>
        /// <param name="numerWzStrfowej">NumerWzStrefowej</param>
        /// <param name="dataUsuniecia">DataUsuniecia</param>
        public ClPozycjaS3(string prefiks, string indeks, decimal ilosc, string strefa, string skrot, string trasa, string numerWzStrfowej, DateTime dataUsuniecia)
        {
            this.Prefiks = prefiks;
            this.Indeks = indeks;
            // Ilosc and DataUsuniecia use the parameterless ToString, so the decimal separator and
            // the date layout follow the current thread culture.
            this.Ilosc = ilosc.ToString();
            this.Strefa = strefa;
            this.Skrot = skrot;
            this.Trasa = trasa;
            this.NumerWzStrefowej = numerWzStrfowej;
            this.DataUsuniecia = dataUsuniecia.ToString();
        }

        /// <summary>
        /// Tworzy dane z pozycji wiersza zestawienia magazynowego
        /// </summary>
        /// <param name="lista">Kolekcja pozycji</param>
        /// <returns>Tablica wierszy</returns>
        public static ClDaneWiersz[] DajPozycjeS3(List<ClPozycjaS3> lista)
        {
            // An empty list yields an empty array, whereas DajPozycjeX2 returns null for the same
            // input.
            List<ClDaneWiersz> z = new List<ClDaneWiersz>();
            int i = 0;

            foreach (ClPozycjaS3 x in lista)
            {
                // The counter is incremented before it is used, so the first row is numbered "1"
                // and the last equals lista.Count.
                i++;

                // The values go out in a fixed column order that differs from the property order:
                // number, prefix, empty, index, quantity, zone, WZ number, Skrot, route, deletion
                // date, and an empty final column.
                z.Add(ClOgolneDb.DajWiersz(i.ToString(), x.Prefiks, string.Empty, x.Indeks, x.Ilosc, x.Strefa, x.NumerWzStrefowej, x.Skrot, x.Trasa, x.DataUsuniecia, string.Empty));
            }

            return z.ToArray();
        }
    }

    /// <summary>
    /// Holds one position of a zone listing, with the quantity and stock already turned into text.
    /// </summary>
    public class ClPozycjaX2
    {

        /// <summary>
        /// Prefiks
        /// </summary>
        public string Prefiks { get; private set; }

        /// <summary>
        /// Indeks
        /// </summary>
        public string Indeks { get; private set; }

        /// <summary>
        /// Nazwa
        /// </summary>
        public string Nazwa { get; private set; }

        /// <summary>
        /// Ilosc
        /// </summary>
        public string Ilosc { get; private set; }

        /// <summary>
        /// Stan
        /// </summary>
        public string Stan { get; private set; }

        /// <summary>
        /// Skrot
        /// </summary>
        public string Skrot { get; private set; }

        /// <summary>
        /// Strefa
        /// </summary>
        public string Strefa { get; private set; }

        public ClPozycjaX2(string prefiks, string indeks, string nazwa, decimal ilosc, decimal stan, string skrot, string strefa)
        {
            Prefiks = prefiks;
            Indeks = indeks;
            Nazwa = nazwa;
            // Only the quantity drops its sign, so -5 is stored as "5", while Stan keeps a
            // negative sign.
            Ilosc = Math.Abs(ilosc).ToString();
            Stan = stan.ToString();
            Skrot = skrot;
            Strefa = strefa;
        }

        /// <summary>
        /// Builds one numbered row per position, with the zone in the second column ahead of the
        /// prefix and index.
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeX2(List<ClPozycjaX2> lista)
        {
            // Returns null, not an empty array, for a null or empty list, so callers must check
            // for null before using the result.
            if (lista == null || lista.Count == 0)
                return null;
            
            List<ClDaneWiersz> z = new List<ClDaneWiersz>();
            int i = 0;

            foreach (ClPozycjaX2 x in lista)
            {
                i++;

                z.Add(ClOgolneDb.DajWiersz(i.ToString(), x.Strefa, string.Empty, x.Prefiks, x.Indeks, x.Nazwa, x.Ilosc, x.Stan, x.Skrot));
            }

            return z.ToArray();
        }
    }

    /// <summary>
    /// Holds one printable tax-free line with every amount already formatted as text.
    /// </summary>
    public class ClPozycjaTaxFree
    {

        public string Lp { get; private set; }

        public string Nazwa { get; private set; }

        public string Pkwiu { get; private set; }

        public string JednostkaMiary { get; private set; }

        public string Ilosc { get; private set; }

        public string Cena { get; private set; }

        public string WartoscNetto { get; private set; }

        public string Vat { get; private set; }

        public string WartoscVat { get; private set; }

        /// <summary>
        /// WartoscBrutto is the only property here with a public setter, so it can be replaced
        /// after construction.
        /// </summary>
        public string WartoscBrutto { get; set; }

        public ClPozycjaTaxFree(string lp, string nazwa, string pkwiu, string jednostkaMiary, decimal ilosc, decimal cena, decimal wartoscNetto, string vat, decimal wartoscVat, decimal wartoscBrutto)
        {
            Lp = lp;
            Nazwa = nazwa;
            Pkwiu = pkwiu;
            JednostkaMiary = jednostkaMiary;
            // In "### ### ##0.00" the spaces are literal characters, not culture group separators,
            // and the point becomes the current culture's decimal separator. For example,
            // 1234567.891 is rounded to two places and becomes "1 234 567.89" with that separator.
            Ilosc = ilosc.ToString("### ### ##0.00");
            Cena = cena.ToString("### ### ##0.00");
            
            WartoscNetto = wartoscNetto.ToString("### ### ##0.00");
            Vat = vat;
            WartoscVat = wartoscVat.ToString("### ### ##0.00");
            WartoscBrutto = wartoscBrutto.ToString("### ### ##0.00");
        }
    }

    /// <summary>
    /// Nazwa has a protected setter, so a derived class may change the name after construction,
    /// while the other three values are fixed by the constructor.
    /// </summary>
    public class ClPozycjaBaza
    {

        public string Prefiks { get; private set; }

        public string Indeks { get; private set; }

        public string Nazwa { get; protected set; }

        public string JednostkaMiary { get; private set; }

        public ClPozycjaBaza(string prefiks, string indeks, string nazwa, string jednostkaMiary)
        {
            this.Prefiks = prefiks;
            this.Indeks = indeks;
            this.Nazwa = nazwa;
            this.JednostkaMiary = jednostkaMiary;
        }
    }

    /// <summary>
    /// Holds header data for a correction invoice (number, dates, rate, table, discount, document
    /// id). Its static methods build rows from other inputs and do not read these properties.
    /// </summary>
    public class ClPozycjaFakturyDoFkz
    {
        public string Numer { get; private set; }

        public DateTime DataWystawienia { get; private set; }

        public decimal Kurs { get; private set; }
        
        public string NumerTabeli { get; private set; }

        public decimal Skonto { get; private set; }

        public DateTime DataTransakcji { get; private set; }

        public DateTime DataPublikacji { get; private set; }
        
        public int DokFaId { get; private set; }

        public ClPozycjaFakturyDoFkz(string numer, DateTime dataWystawienia, decimal kurs, string numerTabeli, decimal skonto, DateTime dataTransakcji, DateTime dataPublikacji, int dokFaId)
        {
            Numer = numer;
            DataWystawienia = dataWystawienia;
            Kurs = kurs;
            NumerTabeli = numerTabeli;
            Skonto = skonto;
            DataTransakcji = dataTransakcji;
            DataPublikacji = dataPublikacji;
            DokFaId = dokFaId;
        }

        /// <summary>
        /// Flattens the positions of every ClPozycjaFkz into one numbered list. Two groups of 2 and
        /// 3 positions give rows numbered 1 to 5. The totals row and one row per VAT rate follow,
        /// without numbers.
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeFkzS(List<ClPozycjaFkz> poz, ClPodsumowanie podsumowanie)
        {
            List<ClDaneWiersz> z = new List<ClDaneWiersz>();
            // nazwaOsobno receives the out value of each DajPrefikIndeksNazwa call and is passed
            // on as the third column of the same row.
            string nazwaOsobno = string.Empty;
            int i =0;

            foreach (ClPozycjaFkz j in poz)
            {
                foreach (ClPozycjaFk x in j.Pozycje)
                {
                    i++;

                    // Both name flags are fixed to true here, whereas DajPozycjeFk takes them from
                    // the template settings. The last three columns hold the current, should-be
                    // and correction gross values, each with the discount applied.
                    z.Add(ClOgolneDb.DajWiersz(i.ToString(), ClOgolneDb.DajPrefikIndeksNazwa(x.PozycjaJest.Prefiks + " " + x.PozycjaJest.Indeks, x.PozycjaJest.Nazwa, true, true, out nazwaOsobno), nazwaOsobno, x.PozycjaJest.Pkwiu, x.PozycjaJest.WartoscPozycja.Ilosc.ToString("### ### ##0.00"), x.PozycjaJest.JednostkaMiary, x.PozycjaJest.WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"), x.PozycjaJest.WartoscPozycja.OznaczenieVat, x.PozycjaJest.WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00"), x.WartoscPozycjaWinnoByc.WartoscBruttoZeSkontem.ToString("### ### ##0.00"), x.WartoscPozycjaKorekta.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));
                }
            }

            // The totals row has 11 values, like the position rows. PKWiU lands in the PKWiU
            // column, and the three summary amounts sit under the three gross columns.
            z.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, string.Empty, string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"), podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));

            // One row is added per element of PodsumowaniePoStawkach, read through Item2. Its VAT
            // marking occupies the same column as the marking in the position rows.
            foreach (var s in podsumowanie.PodsumowaniePoStawkach)
            {
                z.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, s.Item2.Pkwiu, string.Empty, string.Empty, string.Empty, s.Item2.OznaczenieVat, s.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"), s.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), s.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
            }

            return z.ToArray();
        }

        /// <summary>
        /// Keeps every table row whose first cell, compared as text with an exact ordinal match,
        /// differs from numerKorekty. Each kept row becomes a two-column row of its first two
        /// cells, and an empty table gives an empty array.
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeFkzSSkonto(DataTable tabFkzZeSkontem, string numerKorekty)
        {
            return tabFkzZeSkontem.Rows.Cast<DataRow>().Where(r => r[0].ToString() != numerKorekty).Select(r => ClOgolneDb.DajWiersz(r[0].ToString(), r[1].ToString())).ToArray();
        }

        /// <summary>
        /// Returns a single row. The table name, exchange rate and rate date come only from the
        /// first element of podsumFakturaNbp, so the array must contain at least one element or
        /// First throws InvalidOperationException.
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeFkzSSkontoPln(ClPodsumowanieFkzNbp[] podsumFakturaNbp, ClPodsumowanieFkzNbp posumowanieCalkowiteNbp)
        {
            // The rate keeps four decimals, for example 4.2563, the date is written as yyyy.MM.dd,
            // and the three PLN totals come from posumowanieCalkowiteNbp.
            return new ClDaneWiersz[] { ClOgolneDb.DajWiersz(podsumFakturaNbp.First().Tabela,          podsumFakturaNbp.First().Kurs.ToString("### ### ##0.0000"),  string.Empty,  podsumFakturaNbp.First().DataKursu.ToString("yyyy.MM.dd"),  posumowanieCalkowiteNbp.WartoscNettoPln.ToString("### ### ##0.00"),  posumowanieCalkowiteNbp.WartoscVatPln.ToString("### ### ##0.00"),  posumowanieCalkowiteNbp.WartoscBruttoPln.ToString("### ### ##0.00")) };
        }
    }

    /// <summary>
    /// Pairs a document position, which carries the current values, with the should-be and the
    /// correction value sets used by the correction rows.
    /// </summary>
    public class ClPozycjaFk
    {
        public ClPozycjaDokumentSp PozycjaJest { get; private set; }

        public ClWartoscPozycja WartoscPozycjaWinnoByc { get; private set; }

        public ClWartoscPozycja WartoscPozycjaKorekta { get; private set; }

        public ClPozycjaFk(ClPozycjaDokumentSp pozycjaJest, ClWartoscPozycja wartoscPozycjaWinnoByc, ClWartoscPozycja wartoscPozycjaKorekta)
        {
            PozycjaJest = pozycjaJest;

            WartoscPozycjaWinnoByc = wartoscPozycjaWinnoByc;
            
            WartoscPozycjaKorekta = wartoscPozycjaKorekta;
        }

        /// <summary>
        /// For each position, emits five rows: a "Jest :" label, the current values, a "Winno być
        /// :" label, the should-be values, and a "Korekta :" row with the correction values. A
        /// totals row and per-rate rows follow. listaMerge stays null unless NaglowekRysuj is set.
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeFk(List<ClPozycjaFk> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust, out List<ClLacz> listaMerge)
        {
            List<ClDaneWiersz> z = new List<ClDaneWiersz>();
            string nazwaOsobno = string.Empty;
            // The bolding and merge steps below run only when this flag is true, which also
            // guarantees listaMerge is non-null inside those blocks.
            bool odwolujacyRysuj = !string.IsNullOrEmpty(ust.NaglowekRysuj);
            listaMerge = null;

            if (odwolujacyRysuj)
            {
                listaMerge = new List<ClLacz>();
            }

            // i is the running row index passed to each DajWierszGrupa call, and j stores the
            // index of the group's first row. With two positions, the first group uses indices 1
            // to 5 with j = 1, and the second uses 6 to 10 with j = 6.
            int i = 0;
            int j = 0;

            for (int m = 0; m < poz.Count(); m++)
            {
                i++;
                j = i;

                // Only the label row of a group carries the position number (m + 1) in its first
                // column; the other four rows leave it empty.
                ClDaneWiersz d1 = ClOgolneDb.DajWierszGrupa(i, j, (m + 1).ToString(), ClOgolneDb.DajPrefikIndeksNazwa("Jest :", " ", ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno), nazwaOsobno, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

                if (odwolujacyRysuj)
                {
                    // Wiersz[1] is the cell that receives the label text, so setting Ustawienia
                    // here changes only that cell's style.
                    d1.Wiersz[1].Ustawienia = ClOgolneDb.UstawBold(0);

                    // Adds one merge entry for each column index from 0 to 10, all for group m
                    // with the same remaining arguments. Column 11 is added only when
                    // CzyRodzielPrefIndOdNazwy is true.
                    listaMerge.Add(ClOgolneDb.MergeGrupa(0, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(1, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(2, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(3, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(4, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(5, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(6, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(7, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(8, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(9, m, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(10, m, 0, 3, 0, false));

                    if (ust.CzyRodzielPrefIndOdNazwy) listaMerge.Add(ClOgolneDb.MergeGrupa(11, m, 0, 3, 0, false));
                }

                z.Add(d1);

                i++;

                // The current-values row has 12 columns: empty, name, separate name, PKWiU,
                // quantity, unit, discount, net price, net value, VAT marking, VAT value and gross
                // value.
                z.Add(ClOgolneDb.DajWierszGrupa(i, j, string.Empty, ClOgolneDb.DajPrefikIndeksNazwa(poz[m].PozycjaJest.Prefiks + " " + poz[m].PozycjaJest.Indeks, poz[m].PozycjaJest.Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno), nazwaOsobno, poz[m].PozycjaJest.Pkwiu, poz[m].PozycjaJest.WartoscPozycja.Ilosc.ToString("### ### ##0.00"), poz[m].PozycjaJest.JednostkaMiary, poz[m].PozycjaJest.WartoscPozycja.Skonto.ToString("### ### ##0.00"), poz[m].PozycjaJest.WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"), poz[m].PozycjaJest.WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"), poz[m].PozycjaJest.WartoscPozycja.OznaczenieVat, poz[m].PozycjaJest.WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00"), poz[m].PozycjaJest.WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));

                i++;

                ClDaneWiersz d2 = ClOgolneDb.DajWierszGrupa(i, j, string.Empty, ClOgolneDb.DajPrefikIndeksNazwa("Winno być :", " ", ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno), nazwaOsobno, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                if (odwolujacyRysuj) d2.Wiersz[1].Ustawienia = ClOgolneDb.UstawBold(0);
                z.Add(d2);

                i++;

                // The should-be row keeps the name, PKWiU and unit of the current position but
                // takes every amount from WartoscPozycjaWinnoByc.
                z.Add(ClOgolneDb.DajWierszGrupa(i, j, string.Empty, ClOgolneDb.DajPrefikIndeksNazwa(poz[m].PozycjaJest.Prefiks + " " + poz[m].PozycjaJest.Indeks, poz[m].PozycjaJest.Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno), nazwaOsobno, poz[m].PozycjaJest.Pkwiu, poz[m].WartoscPozycjaWinnoByc.Ilosc.ToString("### ### ##0.00"), poz[m].PozycjaJest.JednostkaMiary, poz[m].WartoscPozycjaWinnoByc.Skonto.ToString("### ### ##0.00"), poz[m].WartoscPozycjaWinnoByc.CenaNettoZeSkontem.ToString("### ### ##0.00"), poz[m].WartoscPozycjaWinnoByc.WartoscNettoZeSkontem.ToString("### ### ##0.00"), poz[m].WartoscPozycjaWinnoByc.OznaczenieVat, poz[m].WartoscPozycjaWinnoByc.WartoscVatZeSkontem.ToString("### ### ##0.00"), poz[m].WartoscPozycjaWinnoByc.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));

                i++;

                // The correction row leaves PKWiU, unit and discount empty, so its quantity and
                // amounts stay aligned with the same columns as the two value rows above.
                ClDaneWiersz d3 = ClOgolneDb.DajWierszGrupa(i, j, string.Empty, ClOgolneDb.DajPrefikIndeksNazwa("Korekta :", " ", ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno), nazwaOsobno, string.Empty, poz[m].WartoscPozycjaKorekta.Ilosc.ToString("### ### ##0.00"), string.Empty, string.Empty, poz[m].WartoscPozycjaKorekta.CenaNettoZeSkontem.ToString("### ### ##0.00"), poz[m].WartoscPozycjaKorekta.WartoscNettoZeSkontem.ToString("### ### ##0.00"), poz[m].WartoscPozycjaKorekta.OznaczenieVat, poz[m].WartoscPozycjaKorekta.WartoscVatZeSkontem.ToString("### ### ##0.00"), poz[m].WartoscPozycjaKorekta.WartoscBruttoZeSkontem.ToString("### ### ##0.00"));
                if (odwolujacyRysuj)
                {
                    d3.Wiersz[1].Ustawienia = ClOgolneDb.UstawBold(0);
                    // Adds one extra merge entry for group m with different arguments than those
                    // added for the label row.
                    listaMerge.Add(ClOgolneDb.MergeGrupa(0, m, 4, 0, 1, false));
                }
                z.Add(d3);
            }

            // The totals row has 12 values, with PKWiU in its usual column and net, VAT marking,
            // VAT value and gross in the last four columns. It is built with DajWiersz, so it
            // carries no group indices.
            z.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, string.Empty, string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"), podsumowanie.SumaCalkowita.OznaczenieVat, podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));

            foreach (var s in podsumowanie.PodsumowaniePoStawkach)
            {
                i++;

                // Each per-rate summary row uses the same 12-column layout as the totals row,
                // filled from Item2 of the summary entry.
                z.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, s.Item2.Pkwiu, string.Empty, string.Empty, string.Empty, string.Empty, s.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"), s.Item2.OznaczenieVat, s.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), s.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
            }

            return z.ToArray();
        }
    }
}
