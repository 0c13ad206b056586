/*
 * Builds the print data for a cash report. It reads the report header and its positions through
 * accessors made by SvFactory, turns the positions into table rows with two totals and a link
 * list, and writes the totals back into the header map. It then packs the header entries, an
 * "RK"-prefixed name and one table into the result. It returns null when the header or the
 * positions are missing.
 */
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonRaportKasowy : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonRaportKasowy(ClUstawieniaSzablon ustawienia, SvConnection conn) : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            var dB = SvFactory.DajKasa(Conn);
            ClMapU map = dB.ZwrocDaneU(Ustawienia.DokId);
            if (map is null)
                return null;
            var dbPoz = SvFactory.DajPozycjaKasa(Conn);
            var listaPozycji = dbPoz.ZwrocPozycjeU(Ustawienia.DokId);
            if (listaPozycji is null || listaPozycji.Count == 0)
                return null;

            List<ClLacz> lacze = null;
            decimal suma1 = 0;
            decimal suma2 = 0;
            // BuildReportRows returns the rows and fills both totals and the link list through out
            // parameters, so the zero and null values set above are always replaced by this call.
            var daneWiersz = ClPozycjaRaportowa.BuildReportRows(listaPozycji, Ustawienia, out suma1, out suma2, out lacze);
            // The totals are set on the header map before it is converted to header entries on the
            // next step. Swapping these steps would build the header without them.
            map.UstawSuma(suma1, suma2);

            var listaNaglowka = ClOgolneDb.ToDaneNaglowek(map);
            var zwrot = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = listaNaglowka.ToArray(),
                NazwaDokumentu = "RK" + ClOgolneDb.ZamienNazwaDokumentu(map.NumerRaportu),
                DaneTabela = new[]
                {
                    new ClDaneTabela
                    {
                        // The single table gets both its rows and its links from the same
                        // BuildReportRows call.
                        NazwaTabeli = "Tablica",
                        DaneUstawienia = daneWiersz,
                        Lacz = lacze.ToArray()
                    }
                }
            };
            return zwrot;
        }
    }
}
