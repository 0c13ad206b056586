/*
 * Builds print data from a DokumentSp header and its positions, both loaded by document id and the
 * first character of the type code. The position values are summarised, and the header is wrapped
 * together with that summary in ClMapRw. Seller data follows the header in the header list. One
 * "Tablica" table is added for every type code except "RS", for which DaneTabela stays null. A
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
    internal class ClSzablonRw : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonRw(ClUstawieniaSzablon ustawienia, SvConnection conn) : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            var dB = SvFactory.DajDokumentSp(Conn);
            ClDaneDokumentSp map = dB.ZwrocDaneDokSpNaglowek(Ustawienia.DokId, Ustawienia.TypDokumentu[0], false,
                false, false, false);
            if (map is null)
                return null;
            var pozycja = SvFactory.DajPozycjaDokumentSp(Conn);
            // The position query needs the header's Skonto and DataWystawienia, so the header must
            // be loaded and checked first.
            var listaPozycji = pozycja.GetDocumentPositions(Ustawienia.DokId, Ustawienia.TypDokumentu[0], false, map.Skonto,
                map.DataWystawienia, Ustawienia.CzyRynkowa, false);
            if (listaPozycji is null || listaPozycji.Count == 0)
                return null;
            var podsumowanie = ClFactoryPodsumowanie.DajPodsumowanie(listaPozycji.Select(x=>x.WartoscPozycja).ToArray(), false, false, false);

            // ClMapRw is built from both the header and the summary, so the summary has to exist
            // before this point.
            var mapNaglowek = new ClMapRw(map, podsumowanie);
            var dbOgolne = SvFactory.DajOgolne(Conn);
            var mapSprzedawca = new ClMapDaneSprzedawcy(dbOgolne, Ustawienia.FiliaId, Ustawienia.CzyRynkowa,
                Ustawienia.CzyDaneFiliiWNaglowku, false, false, true, false);

            var listaNaglowka = ClOgolneDb.ToDaneNaglowek(mapNaglowek);
            listaNaglowka.AddRange(ClOgolneDb.ToDaneNaglowek(mapSprzedawca));

            ClDaneTabela[] daneTabelaZwrot = null;
            // For "RS" no table is built, yet the positions are still loaded and summarised above,
            // and an empty position list still makes the method return null.
            if (Ustawienia.TypDokumentu != "RS")
            {
                daneTabelaZwrot = new[]
                {
                    new ClDaneTabela
                    {
                        NazwaTabeli = "Tablica",
                        DaneUstawienia = ClPozycjaDokumentSp.GetRowsWithShortNameAndVat(listaPozycji, podsumowanie, Ustawienia)
                    }
                };
            }
            var zwrot = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = listaNaglowka.ToArray(),
                NazwaDokumentu = ClOgolneDb.ZamienNazwaDokumentu(map.Numer),
                DaneTabela =  daneTabelaZwrot
            };
            return zwrot;
        }
    }
}
