/*
 * Builds print data for a document whose header and positions come from one of two sources, chosen
 * by the type code. The code "N" reads through the DokumentSp accessors, and any other code reads
 * through the DokumentMag accessors. Each branch loads the header, loads positions using the
 * header's Skonto and DataWystawienia, summarises the position values and fills one "Tablica"
 * table with its own row builder. The shared tail wraps the header in ClMapPlusR, appends seller
 * data and returns the header entries, name and table. Either branch returns null on a missing
 * header or an empty position list.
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
    internal class ClSzablonRemanent : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonRemanent(ClUstawieniaSzablon ustawienia, SvConnection conn) : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {

            // Declared as IPlusR so it can hold the header from either branch; the shared tail
            // reads Numer through this interface.
            IPlusR mapNaglowek = null;
            ClPodsumowanie podsumowanie = null;
            ClDaneTabela tabela = null;
            if (Ustawienia.TypDokumentu == "N")
            {
                var dB = SvFactory.DajDokumentSp(Conn);
                // Inside this branch the code is "N", so TypDokumentu[0] passes the character 'N'.
                mapNaglowek = dB.ZwrocDaneDokSpNaglowek(Ustawienia.DokId, Ustawienia.TypDokumentu[0], false, false, false,
                    false);
                if (mapNaglowek is null)
                    return null;
                var pozycja = SvFactory.DajPozycjaDokumentSp(Conn);
                var listaPozycji = pozycja.GetDocumentPositions(Ustawienia.DokId, Ustawienia.TypDokumentu[0], false,
                    mapNaglowek.Skonto, mapNaglowek.DataWystawienia, Ustawienia.CzyRynkowa, false);
                if (listaPozycji is null || listaPozycji.Count == 0)
                    return null;
                podsumowanie = ClFactoryPodsumowanie.DajPodsumowanie(listaPozycji.Select(x => x.WartoscPozycja).ToArray(),
                    false, false, false);
                tabela = new ClDaneTabela
                {
                    NazwaTabeli = "Tablica",
                    DaneUstawienia = ClPozycjaDokumentSp.GetNetPriceRows(listaPozycji, podsumowanie, Ustawienia)
                };
            }
            else
            {
                var dB = SvFactory.DajDokumentMag(Conn);
                mapNaglowek = dB.ZwrocDaneDokMagNaglowek(Ustawienia.DokId, Ustawienia.TypDokumentu[0], false);
                if (mapNaglowek is null)
                {
                    return null;
                }

                var pozycja = SvFactory.DajPozycjaDokumentMag(Conn);
                // Unlike the "N" branch, the positions are read using the header's
                // SposobPrzeliczaniaParogonowy and a literal 1m argument.
                var listaPozycji = pozycja.ZwrocPozycjeDlaDokMag(Ustawienia.DokId, mapNaglowek.Skonto,
                    mapNaglowek.DataWystawienia, mapNaglowek.SposobPrzeliczaniaParogonowy, Ustawienia.CzyRynkowa, false,
                    1m, false);
                if (listaPozycji is null || listaPozycji.Count == 0)
                    return null;
                // The summary takes the WartoscPozycja nested inside each position's
                // WartoscPozycjaWaluta, whereas the "N" branch takes WartoscPozycja directly.
                podsumowanie = ClFactoryPodsumowanie.DajPodsumowanie(listaPozycji.Select(x => x.WartoscPozycjaWaluta.WartoscPozycja).ToArray(),
                    false, false, false);
                tabela = new ClDaneTabela
                {
                    NazwaTabeli = "Tablica",
                    DaneUstawienia = ClPozycjaDokumentMag.DajPozycjeY(listaPozycji, podsumowanie, Ustawienia)
                };
            }

            // Header entries are produced from this wrapper, which combines the header with the
            // type code, and not from the raw header object.
            var nagMap = new ClMapPlusR(mapNaglowek, Ustawienia.TypDokumentu);

            var dbOgolne = SvFactory.DajOgolne(Conn);
            // Unlike the inter-cash template, the seller data here follows the CzyRynkowa and
            // CzyDaneFiliiWNaglowku settings.
            var mapSprzedawca = new ClMapDaneSprzedawcy(dbOgolne, Ustawienia.FiliaId, Ustawienia.CzyRynkowa,
                Ustawienia.CzyDaneFiliiWNaglowku, false, false, true, false);

            var listaNaglowka = ClOgolneDb.ToDaneNaglowek(nagMap);
            listaNaglowka.AddRange(ClOgolneDb.ToDaneNaglowek(mapSprzedawca));

            // DaneTabela always holds exactly one table, set by whichever branch ran.
            var zwrot = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = listaNaglowka.ToArray(),
                NazwaDokumentu = ClOgolneDb.ZamienNazwaDokumentu(mapNaglowek.Numer),
                DaneTabela = new[] { tabela }
            };
            return zwrot;
        }
    }
}
