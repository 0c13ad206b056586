/*
 * Holds an invoice line whose after-discount values come from a ClWartoscPozycja. It builds the
 * invoice table from a list of such lines plus a ClPodsumowanie: numbered item rows, then one
 * overall total row, then one row per entry of PodsumowaniePoStawkach. A second builder totals
 * quantity times source price for each non-empty Symbol.
 */
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClObliczenia.WartoscPozycja;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    public class ClPozycjaZeSkontem
    {
        /// <summary>
        /// Supplies the quantity and the after-discount price, net, VAT and gross values shown in
        /// each item row.
        /// </summary>
        public ClWartoscPozycja WartoscPozycja { get; private set; }
        public string Prefiks { get; private set; }
        public string Indeks { get; private set; }
        public string Nazwa { get; private set; }
        public decimal Cena { get; private set; }
        public string Pkwiu { get; private set; }
        public string JednostkaMiary { get; private set; }

        public string Symbol { get; private set; }
        /// <summary>
        /// Multiplied by WartoscPozycja.Ilosc in BuildSymbolSummaryRows to get a line's source
        /// value.
        /// </summary>
        public decimal CenaZrodlo { get; private set; }

        public ClPozycjaZeSkontem(ClWartoscPozycja wartoscPozycja, string prefiks, string indeks, string nazwa,
            string zmienionaNazwa, decimal cena, string pkwiu, string jednostkaMiary, string symbol, decimal cenaZrodlo)
        {
            // A non-empty zmienionaNazwa replaces nazwa, while null or empty keeps the given name.
            Nazwa = nazwa;
            if (string.IsNullOrEmpty(zmienionaNazwa) == false)
                Nazwa = zmienionaNazwa;
            WartoscPozycja = wartoscPozycja;
            Prefiks = prefiks;
            Indeks = indeks;
            Cena = cena;
            Pkwiu = pkwiu;
            JednostkaMiary = jednostkaMiary;
            Symbol = symbol;
            CenaZrodlo = cenaZrodlo;
        }

        /// <summary>
        /// The total rows keep the column order of the item rows, with the number cell, both name
        /// cells, the unit cell and the unit price cell left empty.
        /// </summary>
        public static ClDaneWiersz[] BuildInvoiceRows(List<ClPozycjaZeSkontem> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
        {
            var towary = new List<ClDaneWiersz>();
            string nazwaOsobno = string.Empty;
            for (int a = 0; a < poz.Count; a++)
            {
                // DajPrefikIndeksNazwa returns the first column and sets nazwaOsobno. The argument
                // list is evaluated left to right, so nazwaOsobno is already set when it is read as
                // the third argument.
                towary.Add(ClOgolneDb.DajWiersz((a + 1).ToString(), ClOgolneDb.DajPrefikIndeksNazwa(poz[a].Prefiks + " " + poz[a].Indeks, poz[a].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp,
                    out nazwaOsobno), nazwaOsobno, poz[a].Pkwiu,
                poz[a].WartoscPozycja.Ilosc.ToString("### ### ##0.00"), poz[a].JednostkaMiary, poz[a].WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"),
                poz[a].WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"), poz[a].WartoscPozycja.OznaczenieVat,
                poz[a].WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00"), poz[a].WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));
            }
            //podsumowanie
            towary.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu,
                podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"), string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
                podsumowanie.SumaCalkowita.OznaczenieVat,
                podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
                podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
            // Rows follow the order of PodsumowaniePoStawkach, and only Item2 of each entry is
            // read.
            towary.AddRange(podsumowanie.PodsumowaniePoStawkach.Select(it => ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, it.Item2.Pkwiu,
                it.Item2.Ilosc.ToString("### ### ##0.00"), string.Empty, string.Empty,
                it.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"), it.Item2.OznaczenieVat,
                it.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
                it.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00"))));




            return towary.ToArray();
        }

        public static ClDaneWiersz[] BuildSymbolSummaryRows(List<ClPozycjaZeSkontem> poz)
        {
            // Example: lines with symbol "A" of 2 × 10 and 3 × 5, plus one line without a symbol,
            // give a single row "A" with 35.00.
            var symbolWartosc = poz.Select(c => new { symbol = c.Symbol, wartoscCenaZrodlo = c.WartoscPozycja.Ilosc * c.CenaZrodlo })
                .Where(x => string.IsNullOrEmpty(x.symbol) == false)
                .GroupBy(x => x.symbol)
                .Select(g => new { symbol = g.Key, sumaWartoscCenaZrodlo = g.Sum(x => x.wartoscCenaZrodlo) });

            // Returns null, not an empty array, when no line has a symbol. The query is lazy, so
            // Any and the Select below each enumerate poz.
            if (symbolWartosc.Any() == false) return null;
            // Rows have two cells, symbol and sum, and the sum uses the shorter format "###
            // ##0.00".
            return symbolWartosc.Select(it => ClOgolneDb.DajWiersz(it.symbol, it.sumaWartoscCenaZrodlo.ToString("### ##0.00"))).ToArray();
        }
    }
}
