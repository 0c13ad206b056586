/*
 * Lays out correction documents as table rows; each ClPozycjaFkz pairs one corrected invoice's
 * data with its changed lines. DajPozycjeFkz writes a header row for each invoice, then five rows
 * per line: "is" label, "is" values, "should be" label, "should be" values and the correction.
 * While doing so it fills a list of ClLacz merge entries keyed by a running merge counter. It ends
 * with a grand total and one row per entry of PodsumowaniePoStawkach. typDokumentu picks German
 * texts for "@D" and adds English comments for "@N". DajPozycjeFkzFa and DajPozycjeFkzFaPln copy
 * per-invoice and overall totals from passed ClPodsumowanieFkzNbp values.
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
    /// Container whose constructor stores the invoice data and the list of lines as given, with no
    /// checks.
    /// </summary>
    public class ClPozycjaFkz
    {
        public ClPozycjaFakturyDoFkz DaneFaktura { get; private set; }
        public List<ClPozycjaFk> Pozycje { get; private set; }

        public ClPozycjaFkz(ClPozycjaFakturyDoFkz daneFaktura, List<ClPozycjaFk> pozycje)
        {
            DaneFaktura = daneFaktura;
            Pozycje = pozycje;
        }

        /// <summary>
        /// Returns rows in output order and, through listaMerge, the merge entries. An empty pozFzk
        /// still yields the grand total row plus one row per PodsumowaniePoStawkach entry. An
        /// invoice with no lines yields only its header row.
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeFkz(List<ClPozycjaFkz> pozFzk, ClPodsumowanie podsumowanie, string typDokumentu, out List<ClLacz> listaMerge)
        {
            List<ClDaneWiersz> daneWiersz = new List<ClDaneWiersz>();
            string nazwaOsobno = string.Empty;
            listaMerge = new List<ClLacz>();
            // licznikPoz counts every row written before the totals. grupaPoz holds the counter of
            // the first row of the current five-row group. For example, with one invoice of two
            // lines the header is 1, the first group is rows 2–6 with grupaPoz 2, and the second
            // is rows 7–11 with grupaPoz 7.
            int licznikPoz = 0;
            int grupaPoz = 0;
            // merge rises by one after each invoice header and after each line's group, so it
            // counts headers plus groups, not rows. In the example above it is 0 for the header, 1
            // for the first group and 2 for the second.
            int merge = 0;
            // Numbers lines across all invoices without restarting at each invoice; the number
            // appears only in each group's first row.
            int licznikGrup = 0;

            foreach (var fakturaKor in pozFzk)
            {
                licznikPoz += 1;
                // The printed date is always the transaction date's day. The issue date is used
                // only when it compares equal to it, which gives the same text. "@D" uses "zur"
                // and "vom", other types use "do" and "z dnia".
                daneWiersz.Add(ClOgolneDb.DajWiersz(typDokumentu == "@D" ? "zur" : "do", fakturaKor.DaneFaktura.Numer + (typDokumentu == "@D" ? "  vom  " : "  z dnia  ") + (fakturaKor.DaneFaktura.DataWystawienia.CompareTo(fakturaKor.DaneFaktura.DataTransakcji) == 0 ? fakturaKor.DaneFaktura.DataWystawienia.ToString("yyyy-MM-dd") : fakturaKor.DaneFaktura.DataTransakcji.ToString("yyyy-MM-dd")), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, string.Empty, string.Empty, string.Empty));
                listaMerge.Add(ClOgolneDb.Merge(0, merge, 1, false));
                listaMerge.Add(ClOgolneDb.Merge(1, merge, 9, true));
                merge += 1;

                // Default labels keep a space before the colon and use a single-space comment.
                // "@N" drops that space and adds English comment texts. "@D" switches the labels
                // to German and keeps the blank comments.
                string etykietaJest = "Jest :";
                string etykietaWinnoByc = "Winno być :";
                string komentarzJest = " ";
                string komentarzWinnoByc = " ";

                if(typDokumentu == "@N")
                {
                    etykietaJest = "Jest:";
                    etykietaWinnoByc = "Winno być:";
                    komentarzJest = "There is:";
                    komentarzWinnoByc = "There should be:";
                }
                else if(typDokumentu == "@D")
                {
                    etykietaJest = "Es gibt:";
                    etykietaWinnoByc = "Soll sein:";
                }

                for (int i = 0; i < fakturaKor.Pozycje.Count; i++)
                {
                    licznikGrup += 1;
                    var pozycja = fakturaKor.Pozycje[i];

                    licznikPoz += 1;
                    grupaPoz = licznikPoz;
                    // Label and comment go through DajPrefikIndeksNazwa like a prefix/index and
                    // name pair, with both flags fixed to true since no template settings reach
                    // this method.
                    var daneWierszGrupa = ClOgolneDb.DajWierszGrupa(licznikPoz, grupaPoz, licznikGrup.ToString(), ClOgolneDb.DajPrefikIndeksNazwa(etykietaJest, komentarzJest, true, true, out nazwaOsobno),
                        nazwaOsobno, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    // Cell 1 of this label row gets the ClOgolneDb.UstawBold(0) settings; the
                    // "should be" and correction label rows are treated the same way.
                    daneWierszGrupa.Wiersz[1].Ustawienia = ClOgolneDb.UstawBold(0);
                    // Twelve MergeGrupa entries, one for each column index from 0 to 11, all tied
                    // to the current merge value and added only for the group's first row.
                    listaMerge.Add(ClOgolneDb.MergeGrupa(0, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(1, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(2, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(3, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(4, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(5, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(6, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(7, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(8, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(9, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(10, merge, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(11, merge, 0, 3, 0, false));
                    daneWiersz.Add(daneWierszGrupa);

                    licznikPoz += 1;
                    // For "@D" the German name is used when set, falling back to Nazwa. The unit
                    // is JednostkaMiaryDe with no fallback.
                    daneWiersz.Add(ClOgolneDb.DajWierszGrupa(licznikPoz, grupaPoz, string.Empty, ClOgolneDb.DajPrefikIndeksNazwa(pozycja.PozycjaJest.Prefiks + " " + 
                        pozycja.PozycjaJest.Indeks, typDokumentu == "@D" ? 
                        string.IsNullOrEmpty(pozycja.PozycjaJest.NazwaDe) ? pozycja.PozycjaJest.Nazwa : pozycja.PozycjaJest.NazwaDe : pozycja.PozycjaJest.Nazwa, true, true, out nazwaOsobno), nazwaOsobno, pozycja.PozycjaJest.Pkwiu, pozycja.PozycjaJest.WartoscPozycja.Ilosc
                    .ToString("### ### ##0.00"), typDokumentu == "@D" ? pozycja.PozycjaJest.JednostkaMiaryDe : pozycja.PozycjaJest.JednostkaMiary,
                    pozycja.PozycjaJest.WartoscPozycja.Skonto.ToString("### ### ##0.00"), pozycja.PozycjaJest.WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00"),
                    pozycja.PozycjaJest.WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"), pozycja.PozycjaJest.WartoscPozycja.OznaczenieVat,
                    pozycja.PozycjaJest.WartoscPozycja.WartoscVatZeSkontem.ToString("### ### ##0.00"), pozycja.PozycjaJest.WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));

                    licznikPoz += 1;
                    var daneWiersz2 = ClOgolneDb.DajWierszGrupa(licznikPoz, grupaPoz, string.Empty, ClOgolneDb.DajPrefikIndeksNazwa(etykietaWinnoByc,
                        komentarzWinnoByc, true, true, out nazwaOsobno), nazwaOsobno, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    daneWiersz2.Wiersz[1].Ustawienia = ClOgolneDb.UstawBold(0);
                    daneWiersz.Add(daneWiersz2);

                    licznikPoz += 1;
                    // The "should be" row reuses PozycjaJest for prefix, index, name, Pkwiu and
                    // unit, and takes only the figures from WartoscPozycjaWinnoByc.
                    daneWiersz.Add(ClOgolneDb.DajWierszGrupa(licznikPoz, grupaPoz, string.Empty, ClOgolneDb.DajPrefikIndeksNazwa(pozycja.PozycjaJest.Prefiks + " " + 
                        pozycja.PozycjaJest.Indeks, typDokumentu == "@D" ? 
                        string.IsNullOrEmpty(pozycja.PozycjaJest.NazwaDe) ? pozycja.PozycjaJest.Nazwa : pozycja.PozycjaJest.NazwaDe : pozycja.PozycjaJest.Nazwa, true, true, out nazwaOsobno), nazwaOsobno, pozycja.PozycjaJest.Pkwiu,
                        pozycja.WartoscPozycjaWinnoByc.Ilosc.ToString("### ### ##0.00"), typDokumentu == "@D" ? pozycja.PozycjaJest.JednostkaMiaryDe : pozycja.PozycjaJest.JednostkaMiary,
                        pozycja.WartoscPozycjaWinnoByc.Skonto.ToString("### ### ##0.00"), pozycja.WartoscPozycjaWinnoByc.CenaNettoZeSkontem.ToString("### ### ##0.00"),
                        pozycja.WartoscPozycjaWinnoByc.WartoscNettoZeSkontem.ToString("### ### ##0.00"), pozycja.WartoscPozycjaWinnoByc.OznaczenieVat,
                        pozycja.WartoscPozycjaWinnoByc.WartoscVatZeSkontem.ToString("### ### ##0.00"), pozycja.WartoscPozycjaWinnoByc.WartoscBruttoZeSkontem.ToString("### ### ##0.00")));

                    licznikPoz += 1;
                    // Shows quantity, net price, net value and VAT mark from
                    // WartoscPozycjaKorekta. It leaves Pkwiu, unit, discount, VAT amount and gross
                    // blank.
                    var daneWiersz3 = ClOgolneDb.DajWierszGrupa(licznikPoz, grupaPoz, string.Empty, ClOgolneDb.DajPrefikIndeksNazwa((typDokumentu == "@D" ? 
                        "Korrektur :" : "Korekta :"), " ", true, true, out nazwaOsobno), nazwaOsobno, string.Empty, pozycja.WartoscPozycjaKorekta.Ilosc.ToString("### ### ##0.00"), string.Empty, string.Empty,
                        pozycja.WartoscPozycjaKorekta.CenaNettoZeSkontem.ToString("### ### ##0.00"), pozycja.WartoscPozycjaKorekta.WartoscNettoZeSkontem.ToString("### ### ##0.00"), pozycja.WartoscPozycjaKorekta.OznaczenieVat, string.Empty, string.Empty);
                    daneWiersz3.Wiersz[1].Ustawienia = ClOgolneDb.UstawBold(0);

                    // One more entry for column 0 with the group's merge value. It is added before
                    // merge moves on, so it belongs to the same group as the twelve above.
                    listaMerge.Add(ClOgolneDb.MergeGrupa(0, merge, 4, 0, 1, false));

                    daneWiersz.Add(daneWiersz3);
                    merge += 1;
                }
            }
            // The grand total comes first, then one row per PodsumowaniePoStawkach entry in
            // enumeration order. Each puts net, VAT mark, VAT and gross in its last four
            // positions, with Pkwiu fourth.
            daneWiersz.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, string.Empty, string.Empty, string.Empty,
                    string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
                    podsumowanie.SumaCalkowita.OznaczenieVat, podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
                    podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
            foreach (var item in podsumowanie.PodsumowaniePoStawkach)
            {
                daneWiersz.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, item.Item2.Pkwiu, string.Empty, string.Empty, string.Empty,
                    string.Empty, item.Item2.WartoscNettoLubJest.ToString("### ### ##0.00"),
                    item.Item2.OznaczenieVat, item.Item2.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
                    item.Item2.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
            }

            return daneWiersz.ToArray();
        }

        /// <summary>
        /// Writes one row per invoice summary (number, net, VAT, gross) and then a "Razem" row
        /// copied from posumowanieCalkowiteNbp; nothing is summed here.
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeFkzFa(ClPodsumowanieFkzNbp[] podsumFakturaNbp, ClPodsumowanieFkzNbp posumowanieCalkowiteNbp)
        {
            List<ClDaneWiersz> daneWiersz = new List<ClDaneWiersz>();
            foreach (var item in podsumFakturaNbp)
            {
                daneWiersz.Add(ClOgolneDb.DajWiersz(item.NumerFa, 
                    item.Podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"), item.Podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
                    item.Podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));
            }
            daneWiersz.Add(ClOgolneDb.DajWiersz("Razem", 
                posumowanieCalkowiteNbp.Podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
                posumowanieCalkowiteNbp.Podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"),
                posumowanieCalkowiteNbp.Podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00")));

            return daneWiersz.ToArray();
        }

        public static ClDaneWiersz[] DajPozycjeFkzFaPln(ClPodsumowanieFkzNbp[] podsumFakturaNbp, ClPodsumowanieFkzNbp posumowanieCalkowiteNbp, bool czyNiemieckiSzablon, out List<ClLacz> listaMerge)
        {
            List<ClDaneWiersz> daneWiersz = new List<ClDaneWiersz>();
            // Capacity 1 matches the single merge entry added at the end.
            listaMerge = new List<ClLacz>(1);
            // Ends equal to the number of invoice rows, which is also the zero-based index of the
            // total row in the returned array; for example, three invoices give 3.
            int pozLastEuro = 0;
            foreach (var item in podsumFakturaNbp)
            {
                // The exchange rate is printed with four decimals and its date as yyyy.MM.dd,
                // while amounts use two decimals. The third column is left empty.
                daneWiersz.Add(ClOgolneDb.DajWiersz(item.NumerFa, item.Tabela, string.Empty, item.Kurs.ToString("### ### ##0.0000"), item.DataKursu.ToString("yyyy.MM.dd"),
                    item.Podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
                    item.Podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00"),
                    item.WartoscNettoPln.ToString("### ### ##0.00"), item.WartoscVatPln.ToString("### ### ##0.00"),
                    item.WartoscBruttoPln.ToString("### ### ##0.00")));
                ++pozLastEuro;
            }
            // The label follows czyNiemieckiSzablon. The total row leaves the number, table, rate
            // and date columns empty.
            daneWiersz.Add(ClOgolneDb.DajWiersz(czyNiemieckiSzablon ? "Insgesamt" : "Razem", string.Empty, string.Empty, string.Empty, string.Empty,
                posumowanieCalkowiteNbp.Podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
                posumowanieCalkowiteNbp.Podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00"),
                posumowanieCalkowiteNbp.WartoscNettoPln.ToString("### ### ##0.00"), posumowanieCalkowiteNbp.WartoscVatPln.ToString("### ### ##0.00"),
                posumowanieCalkowiteNbp.WartoscBruttoPln.ToString("### ### ##0.00")));
            listaMerge.Add(ClOgolneDb.Merge(0, pozLastEuro, 3, false));

            return daneWiersz.ToArray();
        }
    }
}
