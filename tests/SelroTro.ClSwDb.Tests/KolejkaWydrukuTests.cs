/*
 * Database tests of the print queue service: which jobs a set of workstations may fetch and when,
 * and the checks for jobs taken but never printed. They also cover the calls that mark jobs taken,
 * printed or failed, move them to the print log, and record failures in the error log.
 */
using System;
using System.Linq;
using SelroTro.ClSwDb.SvDb;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    public class KolejkaWydrukuTests : Baza
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from empty queue,
        /// settings and log tables.
        /// </summary>
        public KolejkaWydrukuTests()
        {
            Wyczysc("mbiz.kolejka_wydruku", "mbiz.kolejka_ksef", "mbiz.ustawienia", "mbiz.log_wydruku", "mbiz.log_bledow");
        }

        /// <summary>
        /// Queues one job for branch 1 and user 7 with print kind Z, using drukId + 100 as its
        /// document id. wprowadzono, pobrano and pdf are spliced in as raw SQL, so a string value
        /// must carry its own quotes, as in 'a.pdf'.
        /// </summary>
        private static void Zadanie(int drukId, string pcId, string rodzajDokumentu, string status = "N", string wprowadzono = "now()", string pobrano = "null", string pdf = "null")
        {
            Sql($@"insert into mbiz.kolejka_wydruku (druk_id, dok_id, rodzaj_dokumentu, uzyt_id, rodzaj_wydruku, stan_przed, stan_po, znacznik, filia_id, pc_id,
                   druk_pdf, data_wprowadzenia, status, data_pobrania)
                   values ({drukId}, {drukId + 100}, '{rodzajDokumentu}', 7, 'Z', 'A', 'W', 'x', 1, '{pcId}', {pdf}, {wprowadzono}, '{status}', {pobrano})");
        }

        [Fact]
        public void PobierzKolejka_GivesFourJobsPerWorkstation_AndHoldsInvoicesWithoutKsef()
        {
            // The delay is in seconds. An invoice job is held for 600 s after it is queued, unless
            // its document has a kolejka_ksef row with status P.
            Sql("insert into mbiz.ustawienia (opoznienie_wydruku_ksef) values (600)");
            for (var i = 1; i <= 5; i++)
                Zadanie(i, "PC1", "D");
            Zadanie(11, "PC2", "F");
            Zadanie(12, "PC2", "F");
            Zadanie(13, "PC2", "K", wprowadzono: "now() - interval '2 hours'");
            Zadanie(14, "PC2", "D", status: "P");
            Sql("insert into mbiz.kolejka_ksef (doksp_id, status) values (112, 'P')");
            var kolejka = SvFactory.DajKolejkaWydruku();

            var zadania = kolejka.PobierzKolejka(1, new[] { "PC1", "PC2" }, new[] { "Z" });

            // PC1 gets only four of its five jobs. On PC2, job 11 is fresh with no KSeF row and is
            // held. Job 12 has its KSeF row, job 13 was queued two hours ago, and job 14 is
            // excluded by its status P.
            Assert.Equal(new[] { 1, 2, 3, 4, 12, 13 }, zadania.Select(z => z.DrukId).OrderBy(d => d));
            var z12 = zadania.Single(z => z.DrukId == 12);
            Assert.Equal("112|F|7|Z|W|PC2|1", string.Join("|", z12.DokId, z12.RodzajDokumentu, z12.UzytId, z12.RodzajWydruku, z12.StanPo, z12.NazwaDrukarki, z12.FiliaId));
            // An empty workstation list or an empty print-kind list gives an empty array, not
            // null.
            Assert.Empty(kolejka.PobierzKolejka(1, new string[0], new[] { "Z" }));
            Assert.Empty(kolejka.PobierzKolejka(1, new[] { "PC1" }, new string[0]));

            // The single-job variant returns job 12 only when its workstation is in the list.
            Assert.Equal(112, kolejka.PobierzKolejkaSelfHosting(12, 1, new[] { "PC2" }).DokId);
            Assert.Null(kolejka.PobierzKolejkaSelfHosting(12, 1, new[] { "PC1" }));

            // A NULL delay in the settings falls back to 40 seconds.
            Sql("update mbiz.ustawienia set opoznienie_wydruku_ksef = null");
            // Job 11 is still within 40 s of being queued, so the count stays six.
            Assert.Equal(6, kolejka.PobierzKolejka(1, new[] { "PC1", "PC2" }, new[] { "Z" }).Length);
        }

        [Fact]
        public void PobierzKolejkaKontrolaWydr_FindsPdfJobsTakenBetween40MinutesAndAnHourAgo()
        {
            Zadanie(1, "PC1", "F", "P", pobrano: "now() - interval '50 minutes'");
            Zadanie(2, "PC1", "F", "P", pobrano: "now() - interval '30 minutes'");
            Zadanie(3, "PC1", "F", "P", pobrano: "now() - interval '2 hours'");
            Zadanie(4, "PC1", "F", "P", pobrano: "now() - interval '50 minutes'", pdf: "'a.pdf'");
            Zadanie(5, "PC2", "F", "P", pobrano: "now() - interval '50 minutes'");

            // Only job 1 qualifies. Job 2 was taken too recently, 3 too long ago, 4 has a PDF
            // name, and 5 belongs to PC2, which only the unfiltered variant returns.
            Assert.Equal(new[] { 1 }, SvFactory.DajKolejkaWydruku().PobierzKolejkaKontrolaWydrNowa(1, new[] { "PC1" }));
            Assert.Equal(new[] { 1, 5 }, SvFactory.DajKolejkaWydruku().PobierzKolejkaKontrolaWydr().OrderBy(d => d));
        }

        [Fact]
        public void ZapiszPobrany_MarksTheJobTakenAndNamesItsFile()
        {
            Zadanie(1, "PC1", "F");
            Zadanie(2, "PC1", "F");
            var kolejka = SvFactory.DajKolejkaWydruku();

            // Marking a job taken sets status P and the fetch time. The file name can be written
            // in the same call, or later through ZapiszNazwaDokumentu.
            Assert.True(kolejka.ZapiszPobrany(1, "FV_1.pdf"));
            Assert.True(kolejka.ZapiszTylkoPobrany(2));
            Assert.True(kolejka.ZapiszNazwaDokumentu(2, "FV_2.pdf"));

            Assert.Equal("1 P FV_1.pdf;2 P FV_2.pdf", Sql("select string_agg(druk_id || ' ' || status || ' ' || nazwa_dokumentu, ';' order by druk_id) from mbiz.kolejka_wydruku where data_pobrania is not null"));
        }

        [Fact]
        public void ZapiszWydrukowany_MovesTheJobsToThePrintLog()
        {
            Zadanie(1, "PC1", "F");
            Zadanie(2, "PC1", "F");
            Zadanie(3, "PC1", "F");
            var kolejka = SvFactory.DajKolejkaWydruku();

            kolejka.ZapiszWydrukowany(new[] { 1, 2 });
            kolejka.ZapiszWydrukowanySelfHosting(3);

            // Printed jobs leave the queue entirely and reappear in log_wydruku with their
            // document ids, workstation and print date.
            Assert.Equal(0L, Sql("select count(*) from mbiz.kolejka_wydruku"));
            Assert.Equal("101,102,103", Sql("select string_agg(dok_id::text, ',' order by dok_id) from mbiz.log_wydruku where pc_id = 'PC1' and data_wydruku is not null"));
        }

        [Fact]
        public void ZapiszBlad_MarksTheJobFailedWithItsDescription()
        {
            Zadanie(1, "PC1", "F");

            Assert.True(SvFactory.DajKolejkaWydruku().ZapiszBlad(1, "Brak drukarki"));

            Assert.Equal("B Brak drukarki", Sql("select status || ' ' || opis from mbiz.kolejka_wydruku"));
        }

        [Fact]
        public void ZapiszWydrukowanyX12X2_ClearsThePalletLabelFlags()
        {
            Wyczysc("mbiz.term_palety_pozycje");
            Sql("insert into mbiz.term_palety_pozycje values ('T'), ('T'), ('N')");

            Assert.True(SvFactory.DajKolejkaWydruku().ZapiszWydrukowanyX12X2());

            Assert.Equal(0L, Sql("select count(*) from mbiz.term_palety_pozycje where drukowac = 'T'"));
        }

        [Fact]
        public void ZwrocNipKontrahenta_GivesTheBuyersTaxId()
        {
            Wyczysc("mbiz.dokument_sp", "mbiz.kontrahent");
            Sql("insert into mbiz.kontrahent (kontr_id, nipx) values (5, 'PL6340001122')");
            Sql("insert into mbiz.dokument_sp (doksp_id, kontr_id) values (50, 5)");

            Assert.Equal("PL6340001122", SvFactory.DajKolejkaWydruku().ZwrocNipKontrahenta(50));
        }

        [Fact]
        public void AFailingQueueCall_IsLoggedInLogBledow()
        {
            Zadanie(1, "PC1", "D");
            Sql("update mbiz.kolejka_wydruku set rodzaj_wydruku = ''");

            // The test expects the empty print kind to make the call fail. The service then
            // answers null instead of throwing, and writes the failing method's name to
            // log_bledow.
            Assert.Null(SvFactory.DajKolejkaWydruku().PobierzKolejka(1, new[] { "PC1" }, new[] { "" }));

            Assert.Equal("PobierzKolejka", Sql("select funkcja from mbiz.log_bledow where data > now() - interval '1 minute'"));
        }
    }
}
