/*
 * Builds print data for a complaint that has only a header. One lookup by document id and the
 * CzyRynkowa setting gives the map, which supplies both the header entries and, through
 * NumerReklamacji, the document name. Null is returned when the lookup finds nothing.
 */
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;
using System.Linq;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonReklamacje : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonReklamacje(ClUstawieniaSzablon ustawienia, SvConnection conn) : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            var dB = SvFactory.DajReklamacje(Conn);
            ClMapReklamacje map = dB.ZwrocRaklamacja(Ustawienia.DokId, Ustawienia.CzyRynkowa);
            if (map is null)
                return null;

            var zwrot = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = ClOgolneDb.ToDaneNaglowek(map).ToArray(),
                NazwaDokumentu = ClOgolneDb.ZamienNazwaDokumentu(map.NumerReklamacji)
            };
            return zwrot;
        }
    }
}
