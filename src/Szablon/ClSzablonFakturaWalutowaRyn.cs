/*
 * Builds the print template for a currency invoice. It reads the header as kind 'F' and assembles
 * invoice, seller and annotation header entries. For one specific Fiks value it also adds a WZ
 * block. It then loads the positions and turns them, with their summary, into a single table of
 * rows. A missing header returns null before any other work. No positions also returns null, but
 * only after the header entries have already been built.
 */
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClObliczenia.WartoscPozycja;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Pozycje;
using SelroTro.ClSwDb.SvDb.Naglowek;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonFakturaWalutowaRyn : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonFakturaWalutowaRyn(ClUstawieniaSzablon ustawienia, SvConnection conn)
            : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            var dokSp = SvFactory.DajDokumentSp(Conn);

            // Unlike the domestic invoice, the fourth argument is always false here, even when a
            // debt text is configured.
            var daneDoSpNaglowek = dokSp.ZwrocDaneDokSpNaglowek(Ustawienia.DokId, 'F', Ustawienia.CzyWzNaFakturze, false, false, false);

            if (daneDoSpNaglowek == null) return null;

            var faNagl = new ClMapFaWalutowaRyn(daneDoSpNaglowek, Ustawienia.OrygKopia, Ustawienia.ZamiastOrygKopia, Ustawienia.CzyLogoFa, Ustawienia.CzyWzNaFakturze, Ustawienia.CzyDrukujSprzedawcaFa);

            var ogolne = SvFactory.DajOgolne(Conn);
            var daneDoNaglowkaSprzedawcy = new ClMapDaneSprzedawcy(ogolne, Ustawienia.FiliaId, Ustawienia.CzyRynkowa, Ustawienia.CzyDaneFiliiWNaglowku, false, false, true, false);

            var daneNaglowekFa = ClOgolneDb.ToDaneNaglowek(faNagl);
            daneNaglowekFa.AddRange(ClOgolneDb.ToDaneNaglowek(daneDoNaglowkaSprzedawcy));

            var daneDoAdnotacje = new ClMapAdnotacje(ogolne, Ustawienia.DokId, false, daneDoSpNaglowek.SymbolWaluta, Ustawienia.CzyRynkowa, "", false);
            daneNaglowekFa.AddRange(ClOgolneDb.ToDaneNaglowek(daneDoAdnotacje));

            // Only a header whose Fiks equals this exact code gets the extra WZ entries, appended
            // after the annotations.
            if (daneDoSpNaglowek.Fiks == "05879")
            {
                var faNaglWz = new ClMapWzDlaFaPriraZo(ogolne, Ustawienia.DokId);
                daneNaglowekFa.AddRange(ClOgolneDb.ToDaneNaglowek(faNaglWz));
            }

            var dokSpSzcz = SvFactory.DajPozycjaDokumentSp(Conn);
            // The sixth argument is hard-coded true, where the domestic invoice passes the
            // CzyRynkowa setting instead.
            var daneDoFaSpPoz = dokSpSzcz.GetDocumentPositions(Ustawienia.DokId, Ustawienia.TypDokumentu[0], daneDoSpNaglowek.SposobPrzeliczaniaParogonowy, daneDoSpNaglowek.Skonto,
                daneDoSpNaglowek.DataWystawienia, true, false);

            if (daneDoFaSpPoz == null || daneDoFaSpPoz.Count == 0) return null;

            // The pobListow argument is always false here, and the row builder below takes no such
            // flag.
            var podsumowanie = ClFactoryPodsumowanie.DajPodsumowanie(daneDoFaSpPoz.Select(x => x.WartoscPozycja).ToArray(), daneDoSpNaglowek.SposobPrzeliczaniaParogonowy, false, false);

            var daneNaglFa = daneNaglowekFa.ToArray();

            // NumerDokumentu is left unset; only the file name, the header entries and one table
            // named "Tablica" are filled.
            var daneFaSzablon = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = daneNaglFa,
                NazwaDokumentu = Ustawienia.OrygKopia + "_" + ClOgolneDb.ZamienNazwaDokumentu(daneDoSpNaglowek.Numer),
                DaneTabela = new[]
                {
                    new ClDaneTabela
                    {
                        NazwaTabeli = "Tablica",
                        DaneUstawienia = ClPozycjaDokumentSp.DajPozycjeFaWalutowa(daneDoFaSpPoz, podsumowanie, Ustawienia)
                    }
                }
            };
            return daneFaSzablon;
        }
    }
}
