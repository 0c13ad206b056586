/*
 * Builds print data for a DokumentMag document. It loads the header, then loads positions with a
 * recalculation flag derived from the type code, and summarises them. The header list is built
 * from ClMapWz, seller data and annotation data, in that order, and one "Tablica" table is added.
 * The gross total from the summary is written into ClMapWz before its entries are produced. A
 * missing header or an empty position list returns null.
 */
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClObliczenia.WartoscPozycja;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonWz : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonWz(ClUstawieniaSzablon ustawienia, SvConnection conn) : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {

            var dB = SvFactory.DajDokumentMag(Conn);
            ClDaneDokumentMag map =
                dB.ZwrocDaneDokMagNaglowek(Ustawienia.DokId, Ustawienia.TypDokumentu[0],
                    Ustawienia.CzyRynkowa);
            if (map is null)
                return null;
            

            // The flag stays false for "WD" and "WR"; for any other code it copies the header's
            // SposobPrzeliczaniaParogonowy. The same flag is passed to the position query and to
            // the summary, so both use the same setting.
            bool czyPrzelicz = false;
            if (Ustawienia.TypDokumentu != "WD" && Ustawienia.TypDokumentu != "WR")
            {
                czyPrzelicz = map.SposobPrzeliczaniaParogonowy;
            }
            var pozycja = SvFactory.DajPozycjaDokumentMag(Conn);
            // The argument after CzyRynkowa is true only for "WD", and the header's own Kurs is
            // passed in as well.
            var listaPozycji = pozycja.ZwrocPozycjeDlaDokMag(Ustawienia.DokId, map.Skonto,
                map.DataWystawienia, czyPrzelicz, Ustawienia.CzyRynkowa, (Ustawienia.TypDokumentu == "WD"), map.Kurs, false);
            if (listaPozycji is null || listaPozycji.Count == 0)
                return null;
            var podsumowanie = ClFactoryPodsumowanie.DajPodsumowanie(listaPozycji.Select(x=>x.WartoscPozycjaWaluta.WartoscPozycja).ToArray(), czyPrzelicz, false, false);

            var mapNaglowek = new ClMapWz(map, Ustawienia.OrygKopia, Ustawienia.TypDokumentu, Ustawienia.CzyLogoWz, Ustawienia.CzyTrasa,
                Ustawienia.CzyDrukujGodzinaWz, Ustawienia.CzyAdresDostawyNaWz, Ustawienia.CzyWystawil,
                Ustawienia.CzyOdbiorOsobistyWz);
            // If the summary or its SumaCalkowita is null, the total passed is 0. This must run
            // before the header entries are produced, or they would lack the total.
            mapNaglowek.AktualizujSuma(podsumowanie?.SumaCalkowita?.WartoscBruttoLubKorekta ?? 0, map.SymbolWaluta,
                Ustawienia.TypDokumentu);
            
            var dbOgolne = SvFactory.DajOgolne(Conn);
            var mapSprzedawca = new ClMapDaneSprzedawcy(dbOgolne, Ustawienia.FiliaId, Ustawienia.CzyRynkowa,
                Ustawienia.CzyDaneFiliiWNaglowku, false, false, true, false);

            var listaNaglowka = ClOgolneDb.ToDaneNaglowek(mapNaglowek);
            listaNaglowka.AddRange(ClOgolneDb.ToDaneNaglowek(mapSprzedawca));

            // Annotations are read through the same general accessor as the seller data, with the
            // header's currency symbol and DodatkowyTekstWz, and are appended last.
            var mapAdnotacje = new ClMapAdnotacje(dbOgolne, Ustawienia.DokId, true, map.SymbolWaluta, Ustawienia.CzyRynkowa, Ustawienia.DodatkowyTekstWz, false);
            listaNaglowka.AddRange(ClOgolneDb.ToDaneNaglowek(mapAdnotacje));

            var zwrot = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = listaNaglowka.ToArray(),
                NazwaDokumentu = ClOgolneDb.ZamienNazwaDokumentu(map.Numer),
                DaneTabela = new[]
                {
                    new ClDaneTabela
                    {
                        // The rows come from DajPozycjeW and use the same summary that supplied
                        // the header total.
                        NazwaTabeli = "Tablica",
                        DaneUstawienia = ClPozycjaDokumentMag.DajPozycjeW(listaPozycji, podsumowanie, Ustawienia)
                    }
                }
            };
            return zwrot;
        }
    }
}
