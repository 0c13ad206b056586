/*
 * Builds the template for an MM document. The header and the positions are both queried with the
 * first character of TypDokumentu as the type code. The header is mapped with ClMapMm and combined
 * with seller data, which here honours the setting for branch data in the header. The positions
 * become one "Tablica" table through GetRowsWithDelivery, which also receives the full settings. A
 * null header or an empty position list returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Naglowek;
using SelroTro.ClSwDb.SvDb.Pozycje;

namespace SelroTro.ClSwDb.Szablon
{
    /// <summary>
    /// Tlumoczenie  dokumentu do klienta MM
    /// Oe
    /// </summary>
    internal class ClSzablonMm : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonMm(ClUstawieniaSzablon ustawienia, SvConnection conn)
            : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            SvDokumentSpBase docDefSP = SvFactory.DajDokumentSp(Conn);
#region DocDef check
            // Only the first character of TypDokumentu is passed as the type, and the same
            // character is used for the position query below.
            ClDaneDokumentSp kDocDef = docDefSP.ZwrocDaneDokSpNaglowek(Ustawienia.DokId, Ustawienia.TypDokumentu[0],
                false, false, true, false);
            if (kDocDef == null)
                return null;
#endregion

            ClMapMm mapMm = new ClMapMm(kDocDef);
            SvOgolneBase ogolne = SvFactory.DajOgolne(Conn);

            // Unlike the warehouse templates, this passes CzyDaneFiliiWNaglowku and sets the sixth
            // option to true.
            ClMapDaneSprzedawcy mapSprzedawca = new ClMapDaneSprzedawcy(ogolne, Ustawienia.FiliaId,
                Ustawienia.CzyRynkowa, Ustawienia.CzyDaneFiliiWNaglowku, false, false, true, false);

#region Lista danych
            List<ClDaneNaglowek> daneNaglowek = ClOgolneDb.ToDaneNaglowek(mapMm);
            daneNaglowek.AddRange(ClOgolneDb.ToDaneNaglowek(mapSprzedawca));
#endregion

#region Pozycje
            SvPozycjaDokumentSpBase poz = SvFactory.DajPozycjaDokumentSp(Conn);

            // The position query receives a zero amount and today's date, so any date-dependent
            // result is fixed at build time.
            List<ClPozycjaDokumentSp> pozycjaFak = poz.GetDocumentPositions(Ustawienia.DokId, Ustawienia.TypDokumentu[0],
                false, 0m, DateTime.Today, Ustawienia.CzyRynkowa, true);

            if (pozycjaFak == null || pozycjaFak.Count == 0)
                return null;
#endregion

            // This table has no Lacz entries. The whole settings object goes to
            // GetRowsWithDelivery instead.
            ClDaneUstawieniaSzablon daneUstSzablonu = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = daneNaglowek.ToArray(),
                NazwaDokumentu = ClOgolneDb.ZamienNazwaDokumentu(kDocDef.Numer),
                DaneTabela = new ClDaneTabela[]
                {
                    new ClDaneTabela
                    {
                        NazwaTabeli = "Tablica",
                        DaneUstawienia = ClPozycjaDokumentSp.GetRowsWithDelivery(pozycjaFak, Ustawienia)
                    }
                }
            };

            return daneUstSzablonu;
        }
    }
}
