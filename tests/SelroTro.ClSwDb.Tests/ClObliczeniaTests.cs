/*
 * Unit tests of price and value arithmetic, with no database: line values worked from net and from
 * gross, half-grosz rounding, corrections as differences of two lines, conversion to PLN at a
 * rate, and per-rate VAT summaries.
 */
using System;
using System.Linq;
using SelroTro.ClObliczenia;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClObliczenia.WartoscPozycja;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    public class ClObliczeniaTests
    {
        private static readonly DateTime Dzien = new DateTime(2026, 11, 5);

        /// <summary>
        /// Builds an invoice line worked from the net price. Skonto is a percentage taken off the
        /// price first, so 2 turns 10.00 into 9.80.
        /// </summary>
        private static ClWartoscPozycja Faktura(decimal ilosc, decimal cena, decimal vat, string oznaczenie = "23", decimal skonto = 0) =>
            new ClWartoscPozycjaFakturowa(skonto, 'T', Dzien, ilosc, vat, oznaczenie, Dzien, cena, false);

        private static string Wartosci(ClWartoscPozycja w) =>
            string.Join("|", w.CenaNettoZeSkontem, w.CenaBruttoZeSkontem, w.WartoscNettoZeSkontem, w.WartoscVatZeSkontem, w.WartoscBruttoZeSkontem);

        [Fact]
        public void FromNetAndFromGross_WithSkonto_DifferByAGrosz()
        {
            // From net: 3 × 9.80 = 29.40, VAT 6.76, gross 36.16. From gross: the gross price is
            // 12.05, 3 × 12.05 = 36.15, net 36.15 / 1.23 = 29.39, and VAT is the 6.76 left.
            var fakturowa = Faktura(3, 10.00m, 23, skonto: 2);
            var paragonowa = new ClWartoscPozycjaParagonowa(2, 'T', Dzien, 3, 23, "23", Dzien, 10.00m);

            Assert.Equal("9.80|12.05|29.40|6.76|36.16", Wartosci(fakturowa));
            Assert.Equal("9.80|12.05|29.39|6.76|36.15", Wartosci(paragonowa));
        }

        [Fact]
        public void HalfAGrosz_RoundsAwayFromZero()
        {
            // 230.00 × 4.3215 = 993.945, which rounds up to 993.95. Banker's rounding would give
            // 993.94.
            var kurs = new ClObliczeniaKurs(4.3215m, 1000.00m, 230.00m);

            Assert.Equal("4321.50|993.95|5315.45", string.Join("|", kurs.Netto, kurs.Vat, kurs.Brutto));
        }

        [Fact]
        public void Correction_IsWhatItShouldBeLessWhatItIs()
        {
            // The result is the second line less the first. Quantity is 3 − 5 = −2 and net is
            // 30.00 − 50.00 = −20.00. The prices are equal, so the price differences are 0.00.
            var korekta = new ClWartoscPozycjaKorekta(Faktura(5, 10.00m, 23), Faktura(3, 10.00m, 23));

            Assert.Equal(-2, korekta.Ilosc);
            Assert.Equal("0.00|0.00|-20.00|-4.60|-24.60", Wartosci(korekta));
        }

        [Fact]
        public void CurrencyPosition_ConvertsValuesOrThePriceFirst()
        {
            // Values first: net 99.99 × 4.3215 = 432.11 and VAT 23.00 × 4.3215 = 99.39. Price
            // first: 33.33 × 4.3215 = 144.04, times 3 is 432.12, with VAT 99.39.
            var w = Faktura(3, 33.33m, 23);
            var wartosci = new ClWartoscPozycjaFakturowaWaluta(w, 4.3215m);
            var cenaNajpierw = new ClWartoscPozycjaFakturowaWalutaPz(w, 4.3215m);

            Assert.Equal("432.11|99.39|531.50", string.Join("|", wartosci.WartoscNettoZeSkontemPln, wartosci.WartoscVatZeSkontemPln, wartosci.WartoscBruttoZeSkontemPln));
            Assert.Equal("432.12|99.39|531.51", string.Join("|", cenaNajpierw.WartoscNettoZeSkontemPln, cenaNajpierw.WartoscVatZeSkontemPln, cenaNajpierw.WartoscBruttoZeSkontemPln));
            Assert.Same(w, wartosci.WartoscPozycja);
        }

        [Fact]
        public void Summary_WorksOutVatOncePerRate()
        {
            // VAT is taken on each rate's net sum: 20.04 × 23 % = 4.61. Rounding each line on its
            // own would give 2.30 + 2.30 = 4.60.
            var pozycje = new[] { Faktura(1, 10.02m, 23), Faktura(1, 100.00m, 8, "8"), Faktura(1, 10.02m, 23) };

            var z = ClFactoryPodsumowanie.DajPodsumowanie(pozycje, false, false, false);

            Assert.Equal(new[] { "23|W tym|2|20.04|4.61|24.65", "8||1|100.00|8.00|108.00" },
                z.PodsumowaniePoStawkach.Select(p => string.Join("|", p.Item1, p.Item2.Pkwiu, p.Item2.Ilosc, p.Item2.WartoscNettoLubJest, p.Item2.WartoscVatLubWinnoByc, p.Item2.WartoscBruttoLubKorekta)));
            Assert.Equal("Razem|120.04|12.61|132.65", string.Join("|", z.SumaCalkowita.Pkwiu, z.SumaCalkowita.WartoscNettoLubJest, z.SumaCalkowita.WartoscVatLubWinnoByc, z.SumaCalkowita.WartoscBruttoLubKorekta));

            // Worked from gross, the totals fit 3 × 1.03 = 3.09 (0.84 × 1.23 rounded). Net is 3.09
            // / 1.23 = 2.51 and VAT the 0.58 left, whereas three net prices would sum to 2.52.
            var zBrutto = ClFactoryPodsumowanie.DajPodsumowanie(Enumerable.Repeat(new ClWartoscPozycjaParagonowa(0, 1, 23, 0.84m), 3).ToArray<ClWartoscPozycja>(), true, false, false);
            Assert.Equal("2.51|0.58|3.09", string.Join("|", zBrutto.SumaCalkowita.WartoscNettoLubJest, zBrutto.SumaCalkowita.WartoscVatLubWinnoByc, zBrutto.SumaCalkowita.WartoscBruttoLubKorekta));

            var pusty = ClFactoryPodsumowanie.DajPodsumowanie(new ClWartoscPozycja[0], true, false, false);
            Assert.Equal(0, pusty.SumaCalkowita.WartoscBruttoLubKorekta);
            Assert.Empty(pusty.PodsumowaniePoStawkach);
        }
    }
}
