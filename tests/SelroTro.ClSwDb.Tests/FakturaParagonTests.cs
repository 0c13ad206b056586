/*
 * Database tests of sales printouts: receipts, invoices in PLN and euro, internal German invoices
 * and pro formas. They check header values by key and table rows as '|'-joined cell texts.
 */
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    /// <summary>Receipts and invoices of Dane.sql: 2 x 10.00 at 23 % (A) and 1 x 100.00 at 8 % (B).</summary>
    public class FakturaParagonTests : Baza
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so the data is reloaded before each one and
        /// updates made by one test do not reach the next.
        /// </summary>
        public FakturaParagonTests()
        {
            ZaladujDane();
        }

        [Fact]
        public void Receipt_G_IsCalculatedFromGross()
        {
            var dane = Drukuj("G", 1);

            // The document name is the printed number with its spaces and slashes turned into
            // underscores.
            Assert.Equal("PA_1_11_2026", dane.NazwaDokumentu);
            Assert.Equal("PA 1/11/2026", Naglowek(dane)["NUMER_PARAGONU"]);
            Assert.Equal("132.60 PLN", Naglowek(dane)["RAZEM_NUMER"].Trim());
            Assert.Equal("SelroTro Centrala", Naglowek(dane)["zm_adres_nazwa"]);
            Assert.Equal(new[]
            {
                "1|Filtr oleju|2.00|szt|A|4.60|12.30|24.60",
                "2|Klocki hamulcowe|1.00|szt|B|8.00|108.00|108.00",
                "|Razem|3.00|||12.60||132.60",
                "|W tym|2.00||A|4.60||24.60",
                "||1.00||B|8.00||108.00"
            }, Wiersze(dane));

            // A document that does not exist gives null, and so does receipt 1 once all its
            // positions get status S.
            Assert.Null(Drukuj("G", 99));
            Sql("update mbiz.pozycja set status = 'S' where doksp_id = 1");
            Assert.Null(Drukuj("G", 1));
        }

        [Fact]
        public void Invoice_F_SumsPerMonthOfItsWz_AndFP_PrintsTheLinkedDocument()
        {
            // The third argument changes the request settings before printing; ORYGINAL becomes
            // the prefix of the document name.
            var dane = Drukuj("F", 2, u => u.OrygKopia = "ORYGINAL");

            Assert.Equal("ORYGINAL_FV_2_11_2026", dane.NazwaDokumentu);
            var naglowek = Naglowek(dane);
            Assert.Equal("Auto Serwis sp. z o.o.|9540001122|132.60 PLN", naglowek["Nazwa_nabywcy"] + "|" + naglowek["NIP_Nabywcy"] + "|" + naglowek["RAZEM_LICZBOWO"].Trim());
            // The last two rows sum the positions per month of the related WZ documents and per
            // VAT rate.
            Assert.Equal(new[]
            {
                "1|Filtr oleju|28.29|2.00|szt|0.00|10.00|20.00|A|4.60|24.60",
                "2|Klocki hamulcowe|29.32|1.00|szt|0.00|100.00|100.00|B|8.00|108.00",
                "||2026-11|2.00||||20.00|A|4.60|24.60",
                "||2026-11|1.00||||100.00|B|8.00|108.00"
            }, Wiersze(dane));

            // A free item (100 % discount) does not stop the invoice.
            Sql("update mbiz.pozycja set rabat_procentowy = 100 where poz_id = 3");
            Assert.NotNull(Drukuj("F", 2));

            // FP prints the number of the invoice linked to document 3. The [2..] range skips the
            // two position rows and keeps the summary.
            var fp = Drukuj("FP", 3);
            Assert.Equal("FV 2/11/2026", Naglowek(fp)["Numer_PG"]);
            Assert.Equal(new[] { "||Razem|3.00||||120.00||12.60|132.60", "||W tym|2.00||||20.00|A|4.60|24.60", "|||1.00||||100.00|B|8.00|108.00" },
                Wiersze(fp)[2..]);
        }

        [Fact]
        public void CurrencyInvoice_FR_TakesItsPlnTotalsFromTheVatTable()
        {
            var dane = Drukuj("FR", 4);

            var naglowek = Naglowek(dane);
            // PLN totals at rate 4.30: net 120.00 × 4.30 = 516.00 and VAT 12.60 × 4.30 = 54.18,
            // while the document total stays 132.60 EUR.
            Assert.Equal("Kurs: 4.30|215/A/NBP/2026|516.00|54.18|132.60 EUR",
                string.Join("|", naglowek["Kurs"], naglowek["Tabela_NBP"], naglowek["Netto_PLN"].Trim(), naglowek["VAT_PLN"].Trim(), naglowek["Razem_liczbowo"].Trim()));
            Assert.Equal("1|Filtr oleju||2.00|szt|0.00|10.00|20.00|A|4.60|24.60", Wiersze(dane)[0]);
            Assert.Equal("||Razem|3.00||||120.00||12.60|132.60", Wiersze(dane)[2]);
        }

        [Fact]
        public void InternalInvoice_FD_HasGermanNamesUnitsAndPlnAmountsAtTheRate()
        {
            var dane = Drukuj("FD", 4);

            var naglowek = Naglowek(dane);
            // Gross in PLN is 516.00 + 54.18 = 570.18. The rows use German names and units,
            // quantities without decimals, and no gross column.
            Assert.Equal("Rechnung|516.00|54.18|570.18", string.Join("|", naglowek["Faktura_vat"], naglowek["Netto_PLN"].Trim(), naglowek["VAT_PLN"].Trim(), naglowek["Brutto_PLN"].Trim()));
            Assert.Equal(new[]
            {
                "1|BOS F001 Ölfilter|||2|Stk|0.00|10.00|20.00|A|4.60",
                "2|VAL K200 Klocki hamulcowe|||1|Stk|0.00|100.00|100.00|B|8.00",
                "|||Insgesamt|3||||120.00||12.60",
                "|||davon|2||||20.00|A|4.60",
                "||||1||||100.00|B|8.00"
            }, Wiersze(dane));
        }

        [Fact]
        public void ProForma_6_ReadsItsHeaderAsKind6_6K_PrintsProFormaRows()
        {
            var dane = Drukuj("6", 12);
            var wew = Drukuj("6K", 12);

            // Codes 6 and 6K print the same document 12. 6K lists prefixed names and only a gross
            // total, and document 2, the invoice printed above, gives null under 6.
            Assert.Equal("PRO 12/11/2026|132.60 EUR", Naglowek(dane)["Numer_FV"] + "|" + Naglowek(dane)["RAZEM_LICZBOWO"].Trim());
            Assert.Equal(new[] { "||Razem|3.00||||120.00|132.60", "||W tym|2.00||||20.00|24.60", "|||1.00||||100.00|108.00" }, Wiersze(dane)[2..]);
            Assert.Equal("Faktura PROFORMA", Naglowek(wew)["Faktura_vat"]);
            Assert.Equal(new[]
            {
                "1|BOS F001 Filtr oleju|28.29|2|szt|0.00|10.00|20.00|24.60",
                "2|VAL K200 Klocki hamulcowe|29.32|1|szt|0.00|100.00|100.00|108.00",
                "||Razem||||||132.60"
            }, Wiersze(wew));
            Assert.Null(Drukuj("6", 2));
        }
    }
}
