/*
 * Database tests of waybills and their corrections, the return protocol, the order printed under
 * code ?, and the tax-free form. The tax-free data is read as a raw DataSet instead of through the
 * common print helper.
 */
using System.Data;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Naglowek;
using SelroTro.ClSwDb.Szablon;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    /// <summary>Waybills, the return protocol, the transport order and the tax-free form of Dane.sql.</summary>
    public class ListaZwrotTaxFreeTests : Baza
    {
        public ListaZwrotTaxFreeTests()
        {
            ZaladujDane();
        }

        [Fact]
        public void Waybill_S5_GroupsItsRowsPerCustomerWithTheTotal()
        {
            var dane = Drukuj("S5", 1);

            Assert.Equal("LP 1/11/2026|TR-01|Rampa 2", Naglowek(dane)["Numer_LZ"] + "|" + Naglowek(dane)["trasa"] + "|" + Naglowek(dane)["Uwagi_dyn"]);
            // Each customer takes a block of four rows (name with its amount, then address lines,
            // blank where absent) followed by its document row. The total row is 132.60 + 50.00 =
            // 182.60.
            Assert.Equal(new[]
            {
                "|AUTOS||||132.60", "|40-100 Katowice||||", "|ul. Mariacka 5||||", "|||||",
                "1||WZ 2/11/2026|||132.60",
                "|MOTO||||50.00", "|41-200 Sosnowiec||||", "|ul. Piłsudskiego 2||||", "|tel. 32 200 00 00||||",
                "2|||NM 10/11/2026|przelew 14 dni|50.00",
                "||||Razem|182.60"
            }, Wiersze(dane));
            Assert.Null(Drukuj("S5", 99));
        }

        [Fact]
        public void WaybillCorrection_S6_ShowsTheAmountBeforeAfterAndTheDifference()
        {
            var dane = Drukuj("S6", 2);

            Assert.Equal("LPK 2/11/2026|LP 1/11/2026", Naglowek(dane)["Numer_LPK"] + "|" + Naglowek(dane)["LP_NUMER"]);
            // Before, after and difference: 100.00 − 132.60 = −32.60, per customer, per document
            // and in total.
            Assert.Equal(new[] { "|AUTOS||132.60|100.00|-  32.60", "1||WZ 2/11/2026|132.60|100.00|-  32.60", "||Razem|132.60|100.00|-  32.60" }, Wiersze(dane));
        }

        [Fact]
        public void ReturnProtocol_DZ_HasTheSellerOfItsOwnBranch()
        {
            // The switch puts the branch abbreviation and that branch's seller name into the
            // header. The document name repeats the type before the number.
            var dane = Drukuj("DZ", 1, u => u.CzyDaneFiliiWNaglowku = true);

            Assert.Equal("DZ_DZ_1_11_2026", dane.NazwaDokumentu);
            Assert.Equal("GLI|SelroTro Oddział Gliwice|ZW1", Naglowek(dane)["Filia_Skrot"] + "|" + Naglowek(dane)["zm_adres_nazwa"] + "|" + Naglowek(dane)["kod_kreskowy_128"]);
            Assert.Equal(new[] { "1|BOS|F001|Filtr oleju|2|szt", "2|VAL|K200|Klocki hamulcowe|1|szt" }, Wiersze(dane));
        }

        [Fact]
        public void TransportOrder_ListsTargetAndSourceRows()
        {
            var dane = Drukuj("?", 11);

            Assert.Equal("ZT 11/11/2026", Naglowek(dane)["Zamiana_towarowa"]);
            // The order has two tables, Tablica_1 and Tablica_0, one for each side of the
            // exchange.
            Assert.Equal(new[] { "1|Klocki hamulcowe|VAL|K200|1" }, Wiersze(dane, "Tablica_1"));
            Assert.Equal(new[] { "1|Filtr oleju|BOS|F001|2" }, Wiersze(dane, "Tablica_0"));
        }

        [Fact]
        public void TaxFree_GivesTheHeaderAndItemsTables_WithTheTotalsSet()
        {
            // A line marked deleted is neither listed nor summed.
            Sql("insert into mbiz.taxfreepozycje values (3, 1, 2, 'T')");
            // Calls the builder directly with its own connection. The returned DataSet is
            // disconnected, so it stays readable after the using block disposes the connection.
            DataSet ds;
            string nazwa;
            using (var conn = new SvConnection())
            {
                ds = ClFaktorySvSzablon.DaneSzablonTaxFree(new ClUstawieniaSzablon { DokId = 1 }, conn, out nazwa);
            }

            Assert.Equal("TF_1_11_2026", nazwa);
            // The first table holds header name/value pairs in its first two columns.
            var naglowek = ds.Tables[0].Rows.Cast<DataRow>().ToDictionary(r => r[0].ToString(), r => r[1].ToString().Trim());
            // VAT is 4.60 + 8.00 = 12.60 and gross is 24.60 + 108.00 = 132.60, so the deleted line
            // is not summed.
            Assert.Equal("Smith|P1234567|12.60|132.60", string.Join("|", naglowek["Nazwisko"], naglowek["Nr_Paszportu"], naglowek["Razem_Kwota"], naglowek["Razem_Wartosc"]));
            Assert.Equal(new[] { "1|Filtr oleju|28.29|szt|2.00|10.00|20.00|23|4.60|24.60", "2|Klocki hamulcowe|29.32|szt|1.00|100.00|100.00|8|8.00|108.00" },
                ds.Tables["Tablica"].Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => v.ToString().Trim()))));

            // With all lines moved to tf_id 2, document 1 has no lines and the call gives null.
            Sql("update mbiz.taxfreepozycje set tf_id = 2");
            Assert.Null(SvSzablonBase.ZwrocDaneTaxFree(new ClUstawieniaSzablon { DokId = 1 }, out nazwa));
        }
    }
}
