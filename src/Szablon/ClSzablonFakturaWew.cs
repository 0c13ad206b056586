/*
 * Assembles template data for an internal invoice-type document. It loads the header first,
 * because the position query needs its Skonto and DataWystawienia. It then sums the position
 * values, and that summary feeds both the header mapper and the row builder. Header, seller, an
 * optional extra block and annotation fields are joined into one list, and the rows go into a
 * single table. It returns null when no header is found for Ustawienia.DokId.
 */
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Naglowek;
using SelroTro.ClSwDb.SvDb.Pozycje;
using System.Collections.Generic;
using System.Linq;


namespace SelroTro.ClSwDb.Szablon
{
    /// <summary>
    /// Wewnętrzny dokument FA
    /// </summary>
    class ClSzablonFakturaWew : SvSzabonBaza, ISvSzablon
    {
        /// <summary>
        /// Konsturktor z danymi
        /// </summary>
        /// <param name="ustawienia"></param>
        /// <param name="conn"></param>
        public ClSzablonFakturaWew(ClUstawieniaSzablon ustawienia, SvConnection conn) : base(ustawienia, conn)
        {

        }

        /// <summary>
        /// Pobiera szablon
        /// </summary>
        /// <returns></returns>
        public ClDaneUstawieniaSzablon DajSzablon()
        {
            SvDokumentSpBase naglowek = SvFactory.DajDokumentSp(Conn);

            // Only the first character of TypDokumentu goes to the query, so "FF" and "FD" both
            // pass 'F'. An empty type string throws here before anything is read.
            ClDaneDokumentSp ceNaglowek = naglowek.ZwrocDaneDokSpNaglowek(Ustawienia.DokId, Ustawienia.TypDokumentu[0], false, false, false, false);
            if (ceNaglowek == null) return null;

            SvPozycjaDokumentSpBase pozycja = SvFactory.DajPozycjaDokumentSp(Conn);
            List<ClPozycjaDokumentSp> pozycje = pozycja.GetDocumentPositions(Ustawienia.DokId, Ustawienia.TypDokumentu[0], false, ceNaglowek.Skonto, ceNaglowek.DataWystawienia, false, false);

            // The last flag is true only when the whole type code is "FD". The summary is built
            // from each position's WartoscPozycja in query order.
            ClPodsumowanie ceSuma = ClFactoryPodsumowanie.DajPodsumowanie(pozycje.Select(x => x.WartoscPozycja).ToArray(), false, false,
               Ustawienia.TypDokumentu == "FD");

            // The header mapper receives the summary's gross-or-correction total, so the summary
            // must be computed before this step.
            ClMapFaWew ceNaglowekMapper = new ClMapFaWew(ceNaglowek, Ustawienia.OrygKopia, Ustawienia.TypDokumentu,
                ceSuma.SumaCalkowita.WartoscBruttoLubKorekta);

           

            SvOgolneBase trans = SvFactory.DajOgolne(Conn);
            // CzyFilia is true only for the listed codes, so "FS" gives true and "FA" gives false.
            // The same value is passed as both seller-mapper flags.
            bool CzyFilia = Ustawienia.TypDokumentu == "FF" || Ustawienia.TypDokumentu == "FS" ||
                            Ustawienia.TypDokumentu == "FE" || Ustawienia.TypDokumentu == "6F" ||
                            Ustawienia.TypDokumentu == "6S" || Ustawienia.TypDokumentu == "6E" ||
            Ustawienia.TypDokumentu == "6F" || Ustawienia.TypDokumentu == "FD";
            ClMapDaneSprzedawcyWew ceDaneSprzedawcaMapper = new ClMapDaneSprzedawcyWew(trans, CzyFilia, CzyFilia);

            // Header fields come first, then seller fields, then the optional block and the
            // annotations, in that order.
            var ceList = ClOgolneDb.ToDaneNaglowek(ceNaglowekMapper);
            ceList.AddRange(ClOgolneDb.ToDaneNaglowek(ceDaneSprzedawcaMapper));

            // The ClMapWzDlaFaPriraZo fields are added only for this Fiks value.
            if (ceNaglowek.Fiks == "05879")
            {
                ClMapWzDlaFaPriraZo ceMapWzDlaFa = new ClMapWzDlaFaPriraZo(trans, Ustawienia.DokId);
                ceList.AddRange(ClOgolneDb.ToDaneNaglowek(ceMapWzDlaFa));
            }
            // Annotations are switched on only for documents whose Podtyp is "B".
            bool adnotacje = ceNaglowek.Podtyp == "B";
            ClMapAdnotacje ceAdnotacje = new ClMapAdnotacje(trans, Ustawienia.DokId, false, string.Empty, false, string.Empty, adnotacje);
            ceList.AddRange(ClOgolneDb.ToDaneNaglowek(ceAdnotacje));

            ClDaneUstawieniaSzablon ceUstawienia = new ClDaneUstawieniaSzablon();
            ceUstawienia.DaneNaglowek = ceList.ToArray();
            // For example, OrygKopia "Oryginal" gives "Oryginal_" followed by the converted
            // document number.
            ceUstawienia.NazwaDokumentu = Ustawienia.OrygKopia + "_" + ceNaglowek.Numer.ZamienNazwaDokumentu();


            // The row builder depends on the first type character. 'F' uses
            // GetInvoiceRowsByDocumentType; any other character, such as in "6F", uses
            // DajPozycjeProforma.
            ceUstawienia.DaneTabela = new[]
            {new ClDaneTabela
            {
                NazwaTabeli = "Tablica",

                DaneUstawienia = Ustawienia.TypDokumentu[0] == 'F' ? ClPozycjaDokumentSp.GetInvoiceRowsByDocumentType(pozycje, ceSuma, Ustawienia) : ClPozycjaDokumentSp.DajPozycjeProforma(pozycje, ceSuma, Ustawienia)
            }};

            return ceUstawienia;
        }
    }
}
