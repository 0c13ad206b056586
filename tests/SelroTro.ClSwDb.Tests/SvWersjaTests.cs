/*
 * Checks that SvWersja can build its schema twice in a row, then records an event as one
 * app_wersja row.
 */
using SelroTro.ClSwDb.SvDb;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    public class SvWersjaTests : Baza
    {
        [Fact]
        public void ZapiszZdarzenie_RecordsTheEventInAppWersja()
        {
            var wersja = new SvWersja();
            wersja.StrukturaBazy();
            wersja.StrukturaBazy();
            // Emptying the table leaves only the new row.
            Sql("truncate mbiz.app_wersja");

            wersja.ZapiszZdarzenie("Drukarka", "1.2.3", "START");

            Assert.Equal("Drukarka|1.2.3|START", Sql("select nazwa || '|' || wersja || '|' || zdarzenie from mbiz.app_wersja"));
        }
    }
}
