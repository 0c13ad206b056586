/*
 * Builds the template for a market warehouse movement list. It loads the header through
 * ZwrocDaneDoLpRynek with the flag set to false and maps it with ClMapS5. It adds seller data,
 * then converts the positions into one "Tablica" table whose links come from DajPozycjeS5. Either
 * a null header or no positions makes the method return null.
 */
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
    /// Lista przemieszczen dla magazynu towarow na rynku - Wydanie - S5
    /// LW
    /// </summary>
    internal class ClSzablonLpRyn: SvSzabonBaza, ISvSzablon
    {
        public ClSzablonLpRyn(ClUstawieniaSzablon ustawienia, SvConnection conn)
            : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            SvLpKlpBase docDefNaglowekPrzem = SvFactory.DajLpKlp(Conn);
#region DocDef check
            // Passing false here, where the S6 correction template passes true, selects this
            // document's header variant from the same query.
            ClDaneLpRynek kDocDef = docDefNaglowekPrzem.ZwrocDaneDoLpRynek(Ustawienia.DokId, false);
            if (kDocDef == null)
                return null;
#endregion

            ClMapS5 mapS5 = new ClMapS5(kDocDef);
            SvOgolneBase ogolne = SvFactory.DajOgolne(Conn);
            // All five trailing seller-data options are off, exactly as in the S6 template.
            ClMapDaneSprzedawcy mapSprzedawca = new ClMapDaneSprzedawcy(ogolne, Ustawienia.FiliaId,
                Ustawienia.CzyRynkowa, false, false, false, false, false);

#region Lista danych
            List<ClDaneNaglowek> daneNaglowek = ClOgolneDb.ToDaneNaglowek(mapS5);
            daneNaglowek.AddRange(ClOgolneDb.ToDaneNaglowek(mapSprzedawca));
#endregion

#region Pozycje
            SvPozycjaDokumentMagBase poz = SvFactory.DajPozycjaDokumentMag(Conn);

            // The position query is the list variant, not the correction variant used by the S6
            // template.
            List<ClPozycjaLpRyn> pozycjaFak = poz.ZwrocPozycjeDlaDokMagLpRynek(Ustawienia.DokId);

            // An empty position list discards the already built header and returns null.
            if (pozycjaFak == null || pozycjaFak.Count == 0)
                return null;

            // DajPozycjeS5 assigns this through its out parameter before Lacz reads it in the same
            // initializer.
            List<ClLacz> lista;
#endregion

            ClDaneUstawieniaSzablon daneUstSzablonu = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = daneNaglowek.ToArray(),
                NazwaDokumentu = ClOgolneDb.ZamienNazwaDokumentu(kDocDef.Numer),
                DaneTabela = new ClDaneTabela[]
                {
                    new ClDaneTabela
                    {
                        NazwaTabeli = "Tablica",
                        DaneUstawienia = ClPozycjaLpRyn.DajPozycjeS5(pozycjaFak, out lista),
                        Lacz = lista.ToArray()
                    }
                }
            };

            return daneUstSzablonu;
        }
    }
}
