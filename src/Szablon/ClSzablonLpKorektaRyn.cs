/*
 * Builds the template for a market warehouse correction document. It loads the header through
 * ZwrocDaneDoLpRynek with the flag set to true and maps it with ClMapS6. It appends seller data,
 * then turns the document's positions into a single "Tablica" table with link entries. A missing
 * header or an empty position list yields null.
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
    /// Korekta RW dla magazynu towarow na rynku - Wydanie - S6
    /// KL
    /// </summary>
    internal class ClSzablonLpKorektaRyn: SvSzabonBaza, ISvSzablon
    {
        public ClSzablonLpKorektaRyn(ClUstawieniaSzablon ustawienia, SvConnection conn)
            : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            SvLpKlpBase docDefNaglowekPrzem = SvFactory.DajLpKlp(Conn);
#region DocDef check
            // The true flag is the only difference from the S5 list template, which makes the same
            // call with false.
            ClDaneLpRynek kDocDef = docDefNaglowekPrzem.ZwrocDaneDoLpRynek(Ustawienia.DokId, true);
            if (kDocDef == null)
                return null;
#endregion

            ClMapS6 mapS6 = new ClMapS6(kDocDef);
            SvOgolneBase ogolne = SvFactory.DajOgolne(Conn);
            // The five trailing options are all false. Only the branch and the market setting
            // vary.
            ClMapDaneSprzedawcy mapSprzedawca = new ClMapDaneSprzedawcy(ogolne, Ustawienia.FiliaId,
                Ustawienia.CzyRynkowa, false, false, false, false, false);

#region Lista danych
            List<ClDaneNaglowek> daneNaglowek = ClOgolneDb.ToDaneNaglowek(mapS6);
            daneNaglowek.AddRange(ClOgolneDb.ToDaneNaglowek(mapSprzedawca));
#endregion

#region Pozycje
            SvPozycjaDokumentMagBase poz = SvFactory.DajPozycjaDokumentMag(Conn);

            List<ClPozycjaLpkRyn> pozycjaFak = poz.ZwrocPozycjeDlaDokMagLpkRynek(Ustawienia.DokId);

            // Without positions no template is produced, even though the header data is already
            // built.
            if (pozycjaFak == null || pozycjaFak.Count == 0)
                return null;

            // This list is filled by the out parameter of BuildPaymentCorrectionRows, and its
            // contents become the table's links.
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
                        DaneUstawienia = ClPozycjaLpkRyn.BuildPaymentCorrectionRows(pozycjaFak, out lista),
                        Lacz = lista.ToArray()
                    }
                }
            };

            return daneUstSzablonu;
        }
    }
}
