/*
 * Tests the template catalogue, template version publishing, fiscal receipt lines, VAT table
 * totals and the shared connection, all reached through SvFactory or PgSqlConnectionSingleton. The
 * constructor adds the faktura and paragon templates on top of the Dane.sql rows, both tied to
 * version 1.0.
 */
using System;
using System.Linq;
using Devart.Data.PostgreSql;
using SelroTro.ClSwDb.SvDb;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    public class SzablonFiskalnyTests : Baza
    {
        public SzablonFiskalnyTests()
        {
            ZaladujDane();
            // The sequences are set to 100 so the next generated id is 101, which the rollback
            // test uses when it links a template to the version published as 2.0.
            Sql(@"insert into mbiz.s_szablony values (1, 11, 'F', 'X', 'faktura'), (2, null, 'G', '', 'paragon');
                  insert into mbiz.szablon_wersja values (1, '1.0', '2026-10-01', 'T');
                  insert into mbiz.szablon values (5, '<faktura/>', 'faktura'), (6, '<paragon/>', 'paragon');
                  insert into mbiz.szablon_s_szablon values (5, 1, 1), (6, 2, 1);
                  select setval('mbiz.seq_szablon', 100); select setval('mbiz.seq_szablon_wersja', 100);");
        }

        [Fact]
        public void TemplateCatalogue_GivesTemplatesVersionsAndBranches()
        {
            var szablony = SvFactory.DajSzablon();

            // SzablonIdD comes from the second column of s_szablony: 11 for faktura, while the
            // null of paragon reads as 0.
            Assert.Equal(new[] { "faktura F X 1 11 <faktura/>", "paragon G  2 0 <paragon/>" },
                szablony.ZwrocSzablony("1.0").Select(s => $"{s.NazwaSzablonu} {s.RodzajDokumentu} {s.Znacznik} {s.SzablonId} {s.SzablonIdD} {s.Dane}").OrderBy(s => s));
            // Without a version the templates still come back, but with empty content.
            Assert.All(szablony.ZwrocSzablony(null), s => Assert.Equal("", s.Dane));
            Assert.Equal("1.0", szablony.DajNajnowszaWersje());
            Assert.Equal("1.0", szablony.DajWersjaSw());
            var filie = szablony.PobierzFilie().Select(f => f.FiliaId + " " + f.Skrot).ToArray();
            // The first branch is a placeholder with id 0, ahead of the real branches, whose order
            // is not fixed.
            Assert.Equal("0 Brak filii", filie[0]);
            Assert.Equal(new[] { "1 CHO", "2 CEN", "3 GLI" }, filie.Skip(1).OrderBy(f => f));
        }

        [Fact]
        public void AktualizujSzblonyX_PublishesANewVersion_OrRollsAllOfItBack()
        {
            var szablony = SvFactory.DajSzablon();

            // Publishing under the existing version 1.0 is refused; 2.0 is accepted.
            Assert.False(szablony.AktualizujSzblonyX(new[] { new[] { "faktura", "<faktura v2/>" } }, "1.0"));
            Assert.True(szablony.AktualizujSzblonyX(new[] { new[] { "faktura", "<faktura v2/>" } }, "2.0"));

            Assert.Equal("2.0", szablony.DajWersjaSw());
            // A template left out of the update, here paragon, moves into the new version
            // unchanged.
            Assert.Equal(new[] { "<faktura v2/>", "<paragon/>" }, szablony.ZwrocSzablony("2.0").Select(s => s.Dane).OrderBy(s => s));

            // A template of the current version without content stops the next update.
            Sql("insert into mbiz.s_szablony values (3, null, 'K', '', 'korekta'); insert into mbiz.szablon_s_szablon values (null, 3, 101)");
            // The bare korekta link uses version id 101, the one taken by 2.0. So the failed 3.0
            // update must leave the current version at 2.0 and store no v3 content.
            Assert.False(szablony.AktualizujSzblonyX(new[] { new[] { "faktura", "<faktura v3/>" } }, "3.0"));
            Assert.Equal("2.0", szablony.DajWersjaSw());
            Assert.Equal(0L, Sql("select count(*) from mbiz.szablon where dane = '<faktura v3/>'"));
        }

        [Fact]
        public void FiscalReceiptLines_CarryGrossValuesAndTheChangedName()
        {
            // Only position 1 gets a changed name and a 5 percent discount; the other positions
            // keep their own name and 0.
            Sql("update mbiz.pozycja set zmieniona_nazwa = case poz_id when 1 then 'Filtr oleju Bosch' else null end, rabat_procentowy = case poz_id when 1 then 5 else 0 end where doksp_id = 1");

            var linie = SvFactory.DajFiskalny().PobierzDaneDoWykukuFiskalnego(1, out var numer);

            Assert.Equal("PA 1/11/2026", numer);
            // The query has no order, so the running total (field 11) is checked on the last line only.
            var pola = linie.Select(l => l.Split('|')).ToArray();
            Assert.Equal(new[]
            {
                "Filtr oleju Bosch|23|2|12.30|24.60|szt|A|1|BOS|F001|1|5",
                "Klocki hamulcowe|8|1|108.00|108.00|szt|B|2|VAL|K200|1|0"
            }, pola.Select(p => string.Join("|", p.Take(10).Concat(p.Skip(11)))).OrderBy(l => l));
            // Whichever line comes last, the running total is the document sum 24.60 + 108.00 =
            // 132.60.
            Assert.Equal("132.60", pola.Last()[10]);
        }

        [Fact]
        public void VatTableTotals_SumTheDocumentsPlnRows()
        {
            // The third value is the sum of the first two, 516.00 + 54.18 = 570.18; document 1
            // yields zeros.
            Assert.Equal(Tuple.Create(516.00m, 54.18m, 570.18m), SvFactory.DajTabeleVat().ZwrocPodsumowanieZTabeliVat(4));
            Assert.Equal(Tuple.Create(0m, 0m, 0m), SvFactory.DajTabeleVat().ZwrocPodsumowanieZTabeliVat(1));
        }

        [Fact]
        public void SharedConnection_IsOpenedOnceWithTheSearchPath()
        {
            var polaczenie = PgSqlConnectionSingleton.Instance;

            Assert.Same(polaczenie, PgSqlConnectionSingleton.Instance);
            Assert.Equal("127.0.0.1", polaczenie.DataSource);
            // With the search_path set to mbiz, unqualified table names resolve in the mbiz
            // schema.
            Assert.Equal("mbiz", new PgSqlCommand("show search_path", polaczenie).ExecuteScalar());
        }
    }
}
