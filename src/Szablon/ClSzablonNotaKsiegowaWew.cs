/*
 * Builds the template for an internal accounting note. It reads the note by DokId and returns null
 * when none is found. Otherwise it combines the note's header mapping with the seller data into
 * one header list. No table is produced, so the template carries header fields and a file name
 * only.
 */
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Naglowek;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonNotaKsiegowaWew : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonNotaKsiegowaWew(ClUstawieniaSzablon ustawienia, SvConnection conn)
            : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            var nk = SvFactory.DajNk(Conn);
            var daneNotiKsieg = nk.NotaKsiegowaWew(Ustawienia.DokId);

            if (daneNotiKsieg == null) return null;

            var ogolne = SvFactory.DajOgolne(Conn);
            // The seller mapping receives the note's VatEu value alongside the branch settings.
            // The branch header flag is always false here.
            var daneDoNaglowkaSprzedawcy = new ClMapDaneSprzedawcy(ogolne, Ustawienia.FiliaId, Ustawienia.CzyRynkowa, false, daneNotiKsieg.VatEu, false, true, false);
            var daneNaglNk = new ClMapNkWew(daneNotiKsieg, Ustawienia.OrygKopia, Ustawienia.TypDokumentu);
            var daneNaglowekNk = ClOgolneDb.ToDaneNaglowek(daneNaglNk);
            daneNaglowekNk.AddRange(ClOgolneDb.ToDaneNaglowek(daneDoNaglowkaSprzedawcy));

            var daneSzablone = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = daneNaglowekNk.ToArray(),
                NazwaDokumentu = Ustawienia.OrygKopia + "_" + ClOgolneDb.ZamienNazwaDokumentu(daneNaglNk.Numer)
            };

            return daneSzablone;
        }
    }
}
