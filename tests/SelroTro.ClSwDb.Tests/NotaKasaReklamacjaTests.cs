/*
 * Tests printing of accounting notes, internal notes, cash reports, cash-in and cash-out documents
 * and complaints against the rows loaded from Dane.sql. Each test calls Drukuj with a print code
 * and a record id. It then reads header fields by name through Naglowek and the table as
 * pipe-joined rows through Wiersze.
 */
using System.Linq;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    /// <summary>Notes, cash documents and complaints of Dane.sql.</summary>
    public class NotaKasaReklamacjaTests : Baza
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so ZaladujDane runs before every one of them.
        /// </summary>
        public NotaKasaReklamacjaTests()
        {
            ZaladujDane();
        }

        [Fact]
        public void DepositNote_Debit_SumsItsPositions_Credit_TakesItsOwn()
        {
            var obciazeniowa = Drukuj("#", 1);
            var uznaniowa = Drukuj("$", 2);

            // The debit note's total of 30.00 PLN matches its sum row below: 20.00 + 10.00 =
            // 30.00, with quantities 2.00 + 1.00 = 3.00.
            Assert.Equal("Nota księgowa obciążeniowa|30.00 PLN|ND-5", string.Join("|", Naglowek(obciazeniowa)["Nota_ksiegowa"], Naglowek(obciazeniowa)["Razem_liczbowo"].Trim(), Naglowek(obciazeniowa)["Numer_Noty_DostawcyX"]));
            Assert.Equal(new[] { "1|M-100 Filtr oleju|2.00|10.00|20.00", "2|M-101 Klocki hamulcowe|1.00|10.00|10.00", "|Suma|3.00||30.00" }, Wiersze(obciazeniowa));
            // The credit note refers back to its debit note and carries 10.00 PLN, the value of
            // its single position.
            Assert.Equal("do noty obciążeniowej NK 1/11/2026|10.00 PLN", Naglowek(uznaniowa)["Do_obciazeniowej"] + "|" + Naglowek(uznaniowa)["Razem_liczbowo"].Trim());
            Assert.Equal(new[] { "1|M-101 Klocki hamulcowe|1.00|10.00|10.00", "|Suma|1.00||10.00" }, Wiersze(uznaniowa));
            // An id with no matching note makes Drukuj return null rather than empty data.
            Assert.Null(Drukuj("#", 99));
        }

        [Fact]
        public void InternalNote_HasOnlyAHeader_WithTheVatEuPrefixForAForeignBuyer()
        {
            var krajowa = Drukuj("#M", 1);
            var unijna = Drukuj("$M", 2);

            Assert.Equal("OBCIĄŻENIOWA|Reklamacja klocków|250.00 PLN|NIP 6340009999",
                string.Join("|", Naglowek(krajowa)["Obciazeniowa"], Naglowek(krajowa)["Tr"], Naglowek(krajowa)["ObWart"].Trim(), Naglowek(krajowa)["zm_adres_nip"]));
            Assert.Null(krajowa.DaneTabela);
            // The domestic buyer gets the NIP as is, and the foreign buyer gets the same number
            // behind the VAT EU: PL prefix; the amount keeps the note's currency.
            Assert.Equal("UZNANIOWA|40.00 EUR|VAT EU: PL6340009999", string.Join("|", Naglowek(unijna)["Obciazeniowa"], Naglowek(unijna)["ObWart"].Trim(), Naglowek(unijna)["zm_adres_nip"]));
        }

        [Fact]
        public void CashReport_U_ListsItsCashDocumentsAndSums()
        {
            var dane = Drukuj("U", 1);

            // The expected totals fit 100.00 + 132.60 = 232.60 for income and 180.00 + 52.60 =
            // 232.60 for expenses, where 132.60 and 52.60 are the sums in the summary row.
            Assert.Equal("RK 1/11/2026|100.00|180.00|232.60|232.60",
                string.Join("|", new[] { "NR_RAPORTU", "PRZYCHOD", "ROZCHOD", "SUMA_PRZYCHOD", "SUMA_ROZCHOD" }.Select(k => Naglowek(dane)[k].Trim())));
            var wiersze = Wiersze(dane);
            // Remove blanks the second field before comparing, so its value does not matter: in
            // "1|X|KP", IndexOf('|', 2) is 3 and Remove(2, 1) leaves "1||KP".
            Assert.Equal("1||KP 1/11/2026|AUTOS|Zapłata za FV 2/11/2026|132.60|-", wiersze[0].Remove(2, wiersze[0].IndexOf('|', 2) - 2));
            Assert.Equal("2||KW 2/11/2026||Zakup paliwa|-|52.60", wiersze[1].Remove(2, wiersze[1].IndexOf('|', 2) - 2));
            Assert.Equal("||||Podsumowanie raportu (przychody i rozchody)|132.60|52.60", wiersze[2]);

            // A document that is neither income nor expense shows dashes, not the amount above it.
            Sql("insert into mbiz.kasa_dokument values (3, 1, 1, 'BO 3/11/2026', 'B', '2026-11-12 11:00', 10.00, 'W', 1, null)");
            Assert.EndsWith("BO 3/11/2026|||-|-", Wiersze(Drukuj("U", 1))[2]);
        }

        [Fact]
        public void InterCashReport_U1_FromTheDeskProtocol_U2_FromTheReportProtocol()
        {
            var u1 = Drukuj("U1", 1);
            var u2 = Drukuj("U2", 2);

            Assert.Equal("Raport międzykasowy|52.60 PLN|Zakup paliwa|Kasa sklepu / Kowalski Jan|Kasa główna / Kowalski Jan",
                string.Join("|", new[] { "Dokument_kasowy", "Kwota_liczbowo", "Tytulem", "Zkasy", "Dokasy" }.Select(k => Naglowek(u1)[k])));
            // U2 also carries the stated amount, 179.50 PLN, beside the reported 180.00 PLN, and
            // names only the source desk and person joined by " / ".
            Assert.Equal("Raport kasowy wewnętrzny|180.00 PLN|179.50 PLN|Kasa główna / Kowalski Jan",
                string.Join("|", new[] { "Dokument_kasowy", "Kwota_liczbowo", "Kwota_stwierdzona_liczbowo", "Zkasy" }.Select(k => Naglowek(u2)[k])));
            Assert.Null(u1.DaneTabela);
        }

        [Fact]
        public void CashInAndOut_Q_H_PrintTheDocumentAndItsPositions()
        {
            var kp = Drukuj("Q", 1);
            var kw = Drukuj("H", 2);

            Assert.Equal("KP 1/11/2026|RK 1/11/2026|Auto Serwis|132.60", string.Join("|", new[] { "ZM_NUMER", "ZM_NR_RAP", "ZM_KONTRAHENT", "ZM_RAZEM" }.Select(k => Naglowek(kp)[k].Trim())));
            Assert.Equal(new[] { "Zapłata za FV 2/11/2026|132.60|" }, Wiersze(kp));
            Assert.Equal(new[] { "Zakup paliwa|52.60|" }, Wiersze(kw));
        }

        [Fact]
        public void Complaint_ReadsTheMarketTableWhenAsked()
        {
            var dane = Drukuj("S4", 1);
            // The third argument adjusts the options before printing; with CzyRynkowa set, the
            // same id 1 gives a different complaint, brand and article.
            var rynek = Drukuj("S4", 1, u => u.CzyRynkowa = true);

            Assert.Equal("REK 1/11/2026|Skoda|VAL K200 Klocki hamulcowe|FV 2/11/2026 / 2026-11-06",
                string.Join("|", new[] { "Numer_reklamacji", "Marka", "Nazwa_artykulu", "Rodzaj_dokumentu" }.Select(k => Naglowek(dane)[k])));
            Assert.Equal("REKR 1/11/2026|Opel|BOS F001 Filtr oleju|NM 10/11/2026 / 2026-11-09",
                string.Join("|", new[] { "Numer_reklamacji", "Marka", "Nazwa_artykulu", "Rodzaj_dokumentu" }.Select(k => Naglowek(rynek)[k])));
            Assert.Null(dane.DaneTabela);
        }
    }
}
