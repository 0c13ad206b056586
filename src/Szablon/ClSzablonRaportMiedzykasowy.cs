/*
 * Builds print data for an inter-cash report that has only a header and no table. The header is
 * read with a flag that is true only when the type code is "U1". Seller data for the branch is
 * appended to the same header list. A missing header yields null.
 */
using System.Collections.Generic;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonRaportMiedzykasowy : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonRaportMiedzykasowy(ClUstawieniaSzablon ustawienia, SvConnection conn) : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            var dB = SvFactory.DajKasa(Conn);
            ClMapU1U2 map = dB.ZwrocDaneU1_U2(Ustawienia.DokId, (Ustawienia.TypDokumentu == "U1"));
            if (map is null)
                return null;
            ClMapDaneSprzedawcy mapSprzedawca = null;
            var db = SvFactory.DajOgolne(Conn);
            // Seller data is read for Ustawienia.FiliaId with literal flags only, including true
            // where the other templates pass Ustawienia.CzyRynkowa.
            mapSprzedawca = new ClMapDaneSprzedawcy(db, Ustawienia.FiliaId, true, false, false, false, true, false);

            var listaNaglowka = ClOgolneDb.ToDaneNaglowek(map);
            listaNaglowka.AddRange(ClOgolneDb.ToDaneNaglowek(mapSprzedawca));

            // The document name is built from the map's NumerKasowy with no prefix.
            var zwrot = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = listaNaglowka.ToArray(),
                NazwaDokumentu = ClOgolneDb.ZamienNazwaDokumentu(map.NumerKasowy)
            };
            return zwrot;
        }
    }
}
