using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClObliczenia.WartoscPozycja;

namespace SelroTro.ClObliczenia.Podsumowanie
{
    /// <summary>
    /// Builds summaries. VAT is worked out once per VAT mark: from the sum of net values (invoice
    /// method) or out of the sum of gross values (receipt method), never summed from the lines.
    /// </summary>
    public static class ClFactoryPodsumowanie
    {
        /// <summary>
        /// czyPodzialNaMiesiace groups by the month of the warehouse document as well; czyNiemiecki
        /// gives German labels.
        /// </summary>
        public static ClPodsumowanie DajPodsumowanie(ClWartoscPozycja[] pozycje, bool sposobPrzeliczaniaParagonowy, bool czyPodzialNaMiesiace, bool czyNiemiecki)
        {
            return Sumuj(pozycje, czyPodzialNaMiesiace, sposobPrzeliczaniaParagonowy, czyNiemiecki,
                p => p.WartoscNettoZeSkontem, p => p.WartoscBruttoZeSkontem, 1);
        }

        /// <summary>
        /// Per VAT mark, the gross amounts as it is, as it should be and the correction.
        /// </summary>
        public static ClPodsumowanie DajPodsumowanie(ClWartoscPozycjaFkzs[] pozycje)
        {
            return new ClPodsumowanie(pozycje.GroupBy(p => p.Jest.OznaczenieVat)
                .Select(g => Tuple.Create(g.Key, new ClPodsumowaniePozycja
                {
                    OznaczenieVat = g.Key,
                    Ilosc = g.Sum(p => p.Korekta.Ilosc),
                    WartoscNettoLubJest = g.Sum(p => p.Jest.WartoscBruttoZeSkontem),
                    WartoscVatLubWinnoByc = g.Sum(p => p.WinnoByc.WartoscBruttoZeSkontem),
                    WartoscBruttoLubKorekta = g.Sum(p => p.Korekta.WartoscBruttoZeSkontem)
                })).ToList(), false);
        }

        /// <summary>
        /// Adds up summaries row by row (same key and mark); their VAT is not worked out again.
        /// czyNiemiecki gives German labels.
        /// </summary>
        public static ClPodsumowanie DajPodsumowanie(ClPodsumowanie[] podsumowania, bool czyNiemiecki)
        {
            return new ClPodsumowanie(podsumowania.SelectMany(p => p.PodsumowaniePoStawkach)
                .GroupBy(p => Tuple.Create(p.Item1, p.Item2.OznaczenieVat))
                .Select(g => Tuple.Create(g.Key.Item1, new ClPodsumowaniePozycja
                {
                    OznaczenieVat = g.Key.Item2,
                    Ilosc = g.Sum(p => p.Item2.Ilosc),
                    WartoscNettoLubJest = g.Sum(p => p.Item2.WartoscNettoLubJest),
                    WartoscVatLubWinnoByc = g.Sum(p => p.Item2.WartoscVatLubWinnoByc),
                    WartoscBruttoLubKorekta = g.Sum(p => p.Item2.WartoscBruttoLubKorekta)
                })).ToList(), czyNiemiecki);
        }

        /// <summary>
        /// The corrections of one invoice from net, with net and VAT in PLN at that invoice's rate.
        /// </summary>
        public static ClPodsumowanieFkzNbp DajPodsumowanie(ClWartoscPozycja[] pozycje, decimal kurs, string numerFa, string numerTabeli, DateTime dataKursu)
        {
            var podsumowanie = DajPodsumowanie(pozycje, false, false, false);
            var pln = new ClObliczeniaKurs(kurs, podsumowanie.SumaCalkowita.WartoscNettoLubJest, podsumowanie.SumaCalkowita.WartoscVatLubWinnoByc);
            return new ClPodsumowanieFkzNbp
            {
                NumerFa = numerFa,
                Tabela = numerTabeli,
                Kurs = kurs,
                DataKursu = dataKursu,
                WartoscNettoPln = pln.Netto,
                WartoscVatPln = pln.Vat,
                WartoscBruttoPln = pln.Brutto,
                Podsumowanie = podsumowanie
            };
        }

        /// <summary>
        /// The invoices' summaries added up; the PLN amounts are the sums of theirs, each at its own rate.
        /// </summary>
        public static ClPodsumowanieFkzNbp DajPodsumowanie(ClPodsumowanieFkzNbp[] podsumowania)
        {
            return new ClPodsumowanieFkzNbp
            {
                NumerFa = string.Empty,
                Tabela = string.Empty,
                WartoscNettoPln = podsumowania.Sum(p => p.WartoscNettoPln),
                WartoscVatPln = podsumowania.Sum(p => p.WartoscVatPln),
                WartoscBruttoPln = podsumowania.Sum(p => p.WartoscBruttoPln),
                Podsumowanie = DajPodsumowanie(podsumowania.Select(p => p.Podsumowanie).ToArray(), false)
            };
        }

        /// <summary>
        /// Currency positions summed per VAT mark in the currency, each mark's net and VAT then
        /// converted to PLN.
        /// </summary>
        public static ClPodsumowanie DajPodsumowanieWaluta(ClWartoscPozycja[] pozycje, bool sposobPrzeliczaniaParagonowy, decimal kurs, bool czyNiemiecki)
        {
            return Sumuj(pozycje, false, sposobPrzeliczaniaParagonowy, czyNiemiecki,
                p => p.WartoscNettoZeSkontem, p => p.WartoscBruttoZeSkontem, kurs);
        }

        /// <summary>
        /// Currency positions summed per VAT mark from their PLN values.
        /// </summary>
        public static ClPodsumowanie DajPodsumowanieNoweObliczeniaPz(ClWartoscPozycjaWaluta[] pozycje, bool sposobPrzeliczaniaParagonowy)
        {
            var pln = pozycje.ToDictionary(p => p.WartoscPozycja);
            return Sumuj(pozycje.Select(p => p.WartoscPozycja), false, sposobPrzeliczaniaParagonowy, false,
                p => pln[p].WartoscNettoZeSkontemPln, p => pln[p].WartoscBruttoZeSkontemPln, 1);
        }

        private static ClPodsumowanie Sumuj(IEnumerable<ClWartoscPozycja> pozycje, bool czyPodzialNaMiesiace, bool zBrutto, bool czyNiemiecki,
            Func<ClWartoscPozycja, decimal> netto, Func<ClWartoscPozycja, decimal> brutto, decimal kurs)
        {
            var poStawkach = pozycje
                .GroupBy(p => Tuple.Create(czyPodzialNaMiesiace ? p.DataDokumentuMagazynowego.ToString("yyyy-MM") : null, p.OznaczenieVat))
                .OrderBy(g => g.Key.Item1).ThenByDescending(g => g.First().ProcentVat).ThenBy(g => g.Key.Item2)
                .Select(g =>
                {
                    var procent = g.First().ProcentVat;
                    decimal n, v, b;
                    if (zBrutto)
                    {
                        b = g.Sum(brutto);
                        v = ClWartoscPozycja.VatZBrutto(b, procent);
                        n = b - v;
                    }
                    else
                    {
                        n = g.Sum(netto);
                        v = ClWartoscPozycja.Zaokraglij(n * procent / 100);
                        b = n + v;
                    }
                    if (kurs != 1)
                    {
                        var pln = new ClObliczeniaKurs(kurs, n, v);
                        n = pln.Netto;
                        v = pln.Vat;
                        b = pln.Brutto;
                    }
                    return Tuple.Create(g.Key.Item1 ?? g.Key.Item2, new ClPodsumowaniePozycja
                    {
                        OznaczenieVat = g.Key.Item2,
                        Ilosc = g.Sum(p => p.Ilosc),
                        WartoscNettoLubJest = n,
                        WartoscVatLubWinnoByc = v,
                        WartoscBruttoLubKorekta = b
                    });
                }).ToList();
            return new ClPodsumowanie(poStawkach, czyNiemiecki);
        }
    }
}
