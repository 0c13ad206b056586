/*
 * Database tests of correction printouts for one corrected invoice: a single-invoice correction
 * with and without PLN totals, and the collective correction in its listing, gross-summary and
 * German layouts.
 */
using System.Linq;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    /// <summary>Correction 5 of invoice 2 (Dane.sql): 2 -> 1 x 10.00 at 23 %, 100.00 -> 90.00 at 8 %.</summary>
    public class KorektaTests : Baza
    {
        /// <summary>
        /// Totals shared by the layouts: net −10.00 − 10.00 = −20.00, VAT −2.30 − 0.80 = −3.10,
        /// gross −23.10. Negative amounts print as a minus sign followed by padding.
        /// </summary>
        private static readonly string[] Suma =
        {
            "||Razem|||||-  20.00||-  3.10|-  23.10",
            "||W tym|||||-  10.00|A|-  2.30|-  12.30",
            "|||||||-  10.00|B|-  0.80|-  10.80"
        };

        public KorektaTests()
        {
            ZaladujDane();
        }

        [Fact]
        public void Correction_K_ShowsEachPositionAsItIsShouldBeAndItsCorrection_KW_AddsTheVatTable()
        {
            var dane = Drukuj("K", 5);

            var naglowek = Naglowek(dane);
            Assert.Equal("FK 5/11/2026|FV 2/11/2026|Zwrot towaru|-  23.10 PLN",
                string.Join("|", dane.NumerDokumentu, naglowek["FAKTURA_VAT"], naglowek["Korekta_Tytulem"], naglowek["KOREKTA_LICZBA"].Trim()));
            // Each position takes five rows: a number row, its row as it is, an empty row, its row
            // as it should be, then the correction row. Going from 2 filters to 1 gives −1.00
            // quantity, −10.00 net and −2.30 VAT.
            Assert.Equal(new[]
            {
                "1||||||||||",
                "|Filtr oleju|28.29|2.00|szt|0.00|10.00|20.00|A|4.60|24.60",
                "||||||||||",
                "|Filtr oleju|28.29|1.00|szt|0.00|10.00|10.00|A|2.30|12.30",
                "|||-  1.00|||0.00|-  10.00|A|-  2.30|-  12.30"
            }, Wiersze(dane).Take(5));
            // For the second position only the price changed, 100.00 → 90.00. The quantity
            // difference is therefore 0.00, the price and net both show −10.00, and VAT is −0.80
            // at 8 %.
            Assert.Equal("|||0.00|||-  10.00|-  10.00|B|-  0.80|-  10.80", Wiersze(dane)[9]);
            Assert.Equal(Suma, Wiersze(dane)[10..]);
            // Only the KW print adds the PLN totals.
            Assert.False(naglowek.ContainsKey("nettoPln"));

            var kw = Naglowek(Drukuj("KW", 5));
            Assert.Equal("-  20.00|-  3.10|-  23.10", string.Join("|", kw["nettoPln"].Trim(), kw["vatPln"].Trim(), kw["bruttoPln"].Trim()));

            Assert.Null(Drukuj("K", 99));
        }

        [Fact]
        public void CollectiveCorrection_AtO_ListsEachCorrectedInvoice()
        {
            var dane = Drukuj("@O", 1);

            // This header total prints with no padding after the minus sign, unlike the table
            // rows.
            Assert.Equal("FKZ 1/11/2026|-23.10 PLN|2026-11-06", string.Join("|", Naglowek(dane)["Numer_FV"], Naglowek(dane)["Razem_liczbowo"], Naglowek(dane)["z_dnia"]));
            var wiersze = Wiersze(dane);
            Assert.Equal(new[] { "do|FV 2/11/2026  z dnia  2026-11-06|||||||||", "1|Jest :|||||||||", "|BOS F001|28.29|2.00|szt|0.00|10.00|20.00|A|4.60|24.60" }, wiersze.Take(3));
            // In this layout the correction row leaves VAT and gross empty.
            Assert.Equal("|Korekta :||-  1.00|||0.00|-  10.00|A||", wiersze[5]);
            Assert.Equal(Suma, wiersze[^3..]);
            Assert.Equal(new[] { "FV 2/11/2026|-  20.00|-  3.10|-  23.10", "Razem|-  20.00|-  3.10|-  23.10" }, Wiersze(dane, "Tablica_NBP"));

            Assert.Null(Drukuj("@O", 99));
        }

        [Fact]
        public void CollectiveCorrection_AtS_SumsGrossAsItIsShouldBeAndCorrection()
        {
            var dane = Drukuj("@S", 1);

            Assert.Equal(new[]
            {
                "1|BOS F001|28.29|2.00|szt|10.00|A|24.60|12.30|-  12.30",
                "2|VAL K200|29.32|1.00|szt|100.00|B|108.00|97.20|-  10.80",
                "||Razem|||||132.60|109.50|-  23.10",
                "||W tym||||A|24.60|12.30|-  12.30",
                "||||||B|108.00|97.20|-  10.80"
            }, Wiersze(dane));
            // The row carries rate 1.0000 and DateTime.MinValue formatted as its date.
            Assert.Equal(new[] { "|1.0000|0001.01.01|-  20.00|-  3.10|-  23.10" }, Wiersze(dane, "Tablica_NBP"));
        }

        [Fact]
        public void CollectiveCorrection_AtD_IsInGermanWithPlnRowsAndMergedCells()
        {
            var dane = Drukuj("@D", 1);

            Assert.Equal("Zwrot towaru / Rückgabe", Naglowek(dane)["Tytul"]);
            var wiersze = Wiersze(dane);
            Assert.Equal(new[] { "zur|FV 2/11/2026  vom  2026-11-06|||||||||", "1|Es gibt:|||||||||", "|BOS F001|28.29|2.00|Stk|0.00|10.00|20.00|A|4.60|24.60" }, wiersze.Take(3));
            // The cell text shows the index while Tekst2 keeps the German name.
            Assert.Equal("Ölfilter", dane.DaneTabela.Single(t => t.NazwaTabeli == "Tablica").DaneUstawienia[2].Wiersz[1].Tekst2);
            Assert.Equal(new[] { "||Insgesamt|||||-  20.00||-  3.10|-  23.10", "||davon|||||-  10.00|A|-  2.30|-  12.30", "|||||||-  10.00|B|-  0.80|-  10.80" },
                wiersze.Skip(wiersze.Length - 3));
            Assert.Equal(new[] { "FV 2/11/2026||1.0000|0001.01.01|-  20.00|-  23.10|-  20.00|-  3.10|-  23.10", "Insgesamt||||-  20.00|-  23.10|-  20.00|-  3.10|-  23.10" },
                Wiersze(dane, "Tablica_NBP"));
            // Tablica_NBP carries merge ranges.
            Assert.NotEmpty(dane.DaneTabela.Single(t => t.NazwaTabeli == "Tablica_NBP").Lacz);
        }
    }
}
