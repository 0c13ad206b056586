/*
 * Database tests of warehouse printouts: goods issue notes at cost and at retail price, goods
 * receipts in euro with both conversion orders, and the other warehouse document types. Also
 * covers the internal warehouse seller mapping.
 */
using System.Linq;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.SvDb;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    /// <summary>Warehouse documents of Dane.sql.</summary>
    public class MagazynTests : Baza
    {
        public MagazynTests()
        {
            ZaladujDane();
        }

        [Fact]
        public void Wz_W_PrintsItsRowsAndTotal_WD_AtTheRetailPrice()
        {
            var dane = Drukuj("W", 2);

            Assert.Equal("WZ_2_11_2026", dane.NazwaDokumentu);
            Assert.Equal("132.60 PLN", Naglowek(dane)["RAZEM_LICZBA"]);
            // The tenth column is the gross retail unit price: 12.00 × 1.23 = 14.76, and 118.80
            // fits 110.00 × 1.08.
            Assert.Equal(new[]
            {
                "1|Filtr oleju|28.29|A-01|2.00|szt|10.00|A|24.60|14.76|N|",
                "2|Klocki hamulcowe|29.32|A-02|1.00|szt|100.00|B|108.00|118.80|N|",
                "||Razem||3.00||||132.60||"
            }, Wiersze(dane));

            var wd = Drukuj("WD", 2);
            // WD values positions at that retail price: 2 × 14.76 = 29.52, plus 118.80, makes
            // 148.32.
            Assert.Equal("148.32 PLN", Naglowek(wd)["RAZEM_LICZBA"]);
            Assert.Equal("1|Filtr oleju|28.29|A-01|2.00|szt|12.00|A|29.52|14.76|N|", Wiersze(wd)[0]);

            Assert.Null(Drukuj("W", 99));
        }

        [Fact]
        public void Pz_P_InEuro_ConvertsThePriceFirstAfterTheCutOver_AndTheValuesBefore()
        {
            // Document 3 converts the price first: 33.33 × 4.30 = 143.32, times 3 is 429.96, VAT
            // 98.89, gross 528.85. Document 4 converts the values: VAT 23.00 EUR × 4.30 = 98.90,
            // gross 528.86.
            var po = Drukuj("P", 3);
            var przed = Drukuj("P", 4);

            // Totals: net 429.96 + 430.00 = 859.96, VAT 98.89 + 34.40 = 133.29, gross 993.25. The
            // 199.99 EUR is 99.99 + 100.00.
            Assert.Equal("199.99 EUR|859.96  PLN|133.29  PLN|993.25  PLN|1 EUR = 4.30 PLN",
                string.Join("|", new[] { "NETTO_WALU", "NETTO", "VAT", "BRUTTO", "Kurs" }.Select(k => Naglowek(po)[k].Trim())));
            Assert.Equal(new[]
            {
                "1|Filtr oleju|A|33.33||3|szt|429.96|528.85|14.76|",
                "2|Klocki hamulcowe|B|100.00||1|szt|430.00|464.40|118.80|",
                "|Razem||||4.00||859.96|993.25||"
            }, Wiersze(po));
            Assert.Equal("133.30  PLN|993.26  PLN", Naglowek(przed)["VAT"].Trim() + "|" + Naglowek(przed)["BRUTTO"].Trim());
            Assert.Equal("1|Filtr oleju|A|33.33||3|szt|429.96|528.86|14.76|", Wiersze(przed)[0]);

            var ps = Drukuj("PS", 3);
            // The PS layout has only a header, with counts of positions and pieces (3 + 1 = 4).
            Assert.Null(ps.DaneTabela);
            Assert.Equal("2|4", Naglowek(ps)["Ilosc_pozycji"] + "|" + Naglowek(ps)["Ilosc_sztuk"]);
        }

        [Fact]
        public void Pz_D_IsReadFromTheSupplierInvoice()
        {
            var dane = Drukuj("D", 8);

            Assert.Equal("FD 8/10/2026|FD/123", Naglowek(dane)["Numer_PZ"] + "|" + Naglowek(dane)["Faktura_dostawcy"]);
            Assert.Equal(new[] { "1|Filtr oleju|2|szt|A-01", "2|Klocki hamulcowe|1|szt|A-02", "|Razem|3||" }, Wiersze(dane));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Mm_M_PrintsItsRowsWithTheirDelivery_WithEitherSetting(bool czyRynkowa)
        {
            // The theory runs the transfer once with each value of the switch and expects the same
            // printout.
            var dane = Drukuj("M", 6, u => u.CzyRynkowa = czyRynkowa);

            Assert.Equal("MM 6/11/2026|2", Naglowek(dane)["NUMER_MM"] + "|" + Naglowek(dane)["Z_MAGAZYNU"]);
            Assert.Equal(new[] { "1|Filtr oleju|2.00|szt|A|WZ 2/11/2026" }, Wiersze(dane));
        }

        [Fact]
        public void Zd_Z_FindsTheSupplierInvoiceThroughTheSourceChain()
        {
            var dane = Drukuj("Z", 7);

            Assert.Equal("20.00 PLN|4.60 PLN|24.60 PLN", Naglowek(dane)["Wartosc_netto"].Trim() + "|" + Naglowek(dane)["VAT"].Trim() + "|" + Naglowek(dane)["Wartosc_brutto"].Trim());
            Assert.Equal(new[]
            {
                "1|Filtr oleju|28.29|2.00|szt|10.00|20.00|A|4.60|24.60",
                "||Razem|2.00|||20.00||4.60|24.60",
                "||W tym|2.00|||20.00|A|4.60|24.60"
            }, Wiersze(dane));
            // A second table, Tablica_1, holds one row: the currency and the net 20.00.
            Assert.Equal(new[] { "PLN|20.00" }, Wiersze(dane, "Tablica_1"));
        }

        [Fact]
        public void Rw_R_PrintsNetAndGross_RS_HasNoTable()
        {
            var dane = Drukuj("R", 9);

            Assert.Equal("120.00 PLN|132.60 PLN", Naglowek(dane)["RAZEM_LICZBA_NETTO"] + "|" + Naglowek(dane)["RAZEM_LICZBA_BRUTTO"]);
            Assert.Equal(new[]
            {
                "1|Filtr oleju||10.00|2.00|szt|A|20.00|24.60",
                "2|Klocki hamulcowe||100.00|1.00|szt|B|100.00|108.00",
                "||Razem||3.00|||120.00|132.60"
            }, Wiersze(dane));
            // RS gives a print with no tables at all.
            Assert.Null(Drukuj("RS", 9).DaneTabela);
        }

        [Fact]
        public void StockTake_Y_FromTheWarehouseDocument_N_FromTheSalesDocument()
        {
            // Shortage and surplus are read from different sources, a warehouse document and a
            // sales document, yet give the same rows.
            var y = Drukuj("Y", 6);
            var n = Drukuj("N", 10);

            Assert.Equal("Niedobór remamentowy|NS 6/11/2026", Naglowek(y)["Nazwa_R"] + "|" + Naglowek(y)["Numer_R"]);
            Assert.Equal("Nadwyżka remamentowa|NM 10/11/2026", Naglowek(n)["Nazwa_R"] + "|" + Naglowek(n)["Numer_R"]);
            var wiersze = new[] { "1|Filtr oleju|2.00|szt|10.00|20.00", "2|Klocki hamulcowe|1.00|szt|100.00|100.00", "|Razem||||120.00" };
            Assert.Equal(wiersze, Wiersze(y));
            Assert.Equal(wiersze, Wiersze(n));
        }

        [Fact]
        public void InternalWarehouseSeller_PrintsTheStreet()
        {
            using (var conn = new SvConnection())
            {
                // The mapper is built on the general data provider for this connection and exposes
                // the seller's street as Adres.
                Assert.Equal("ul. Długa 9", new ClMapDaneSprzedawcyMagWew(SvFactory.DajOgolne(conn)).Adres);
            }
        }
    }
}
