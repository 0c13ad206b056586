/*
 * Assembles template data for a sales correction. It loads the header by DokId and the first type
 * character, then loads correction positions using the header's Skonto, DataWystawienia and
 * SposobPrzeliczaniaParogonowy. It builds a summary from the correction values and passes its
 * totals to the header mapper as formatted text. Seller data is taken for Ustawienia.FiliaId. The
 * single table carries both the rows and the link list that the row builder returns through an out
 * parameter. It returns null when the header is missing or there are no positions.
 */
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Naglowek;
using SelroTro.ClSwDb.SvDb.Pozycje;
using System.Linq;


namespace SelroTro.ClSwDb.Szablon
{
    /// <summary>
    /// Korekta sprzedaży
    /// </summary>
    class ClSzablonKorekta : SvSzabonBaza,ISvSzablon
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="ustawienia"></param>
        /// <param name="conn"></param>
        public ClSzablonKorekta(ClUstawieniaSzablon ustawienia, SvConnection conn) : base(ustawienia, conn)
        {

        }

        /// <summary>
        /// Zwraca szablon korekta
        /// </summary>
        /// <returns></returns>
        public ClDaneUstawieniaSzablon DajSzablon()
        {
            SvDokumentSpBase naglowek = SvFactory.DajDokumentSp(Conn);

            ClDaneDokumentSp ceNaglowek = null;
            
          
            
            ceNaglowek = naglowek.ZwrocDaneDokSpNaglowek(Ustawienia.DokId, Ustawienia.TypDokumentu[0], false, false, false, false);
            if (ceNaglowek == null)
            {
                return null;
            }

            SvPozycjaKorektaBase pozycja = SvFactory.DajPozycjaKorekta(Conn);

            // CzyRynkowa from the settings is passed here and again to the seller mapper, so both
            // use the same choice.
            var pozycje = pozycja.ZwrocPozycjeDlaDokSpKor(Ustawienia.DokId, ceNaglowek.Skonto,
                ceNaglowek.DataWystawienia, ceNaglowek.SposobPrzeliczaniaParogonowy, Ustawienia.CzyRynkowa);

            if (pozycje == null || pozycje.Count == 0) return null;

            // The summary uses WartoscPozycjaKorekta and the header's
            // SposobPrzeliczaniaParogonowy, so totals follow the document's own calculation
            // method.
            ClPodsumowanie ceSuma = ClFactoryPodsumowanie.DajPodsumowanie(pozycje.Select(x => x.WartoscPozycjaKorekta).ToArray(), ceNaglowek.SposobPrzeliczaniaParogonowy, false, false);

            // Gross, net and VAT totals are passed in that order as strings with space-separated
            // thousands. For example, 1234567.5 becomes "1 234 567.50", with the decimal separator
            // taken from the current culture.
            ClMapFk ceNaglowekMapper = new ClMapFk(ceNaglowek, Ustawienia.OrygKopia, Ustawienia.ZamiastOrygKopia, Ustawienia.CzyLogoKorekta,
                ceSuma.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00"),
                ceSuma.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
                ceSuma.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ### ##0.00"), Ustawienia.TypDokumentu, Ustawienia.CzyPodpisCs,Ustawienia.CzyProtokolZwrotuCs,Ustawienia.CzySposobPlatnosciCsZd);

            SvOgolneBase trans = SvFactory.DajOgolne(Conn);
            // Apart from FiliaId and CzyRynkowa, every flag is a fixed literal.
            ClMapDaneSprzedawcy ceDaneSprzedawcaMapper = new ClMapDaneSprzedawcy(trans, Ustawienia.FiliaId, Ustawienia.CzyRynkowa, false, false, false, true, false);

            var ceList = ClOgolneDb.ToDaneNaglowek(ceNaglowekMapper);
            ceList.AddRange(ClOgolneDb.ToDaneNaglowek(ceDaneSprzedawcaMapper));

            System.Collections.Generic.List<ClLacz> lacz = null;

            ClDaneUstawieniaSzablon ceUstawienia = new ClDaneUstawieniaSzablon();
            ceUstawienia.DaneNaglowek =ceList.ToArray();
            ceUstawienia.NazwaDokumentu = Ustawienia.OrygKopia + "_" + ceNaglowek.Numer.ZamienNazwaDokumentu();
            // Only this template also sets NumerDokumentu, using the raw header number.
            ceUstawienia.NumerDokumentu = ceNaglowek.Numer;
            // Object initializer members are assigned in source order, so DaneUstawienia runs
            // DajPozycjeFk and fills lacz before Lacz reads it. Lacz stays null if the builder
            // returns a null list.
            ceUstawienia.DaneTabela = new[]
            {new ClDaneTabela
            {
                NazwaTabeli = "Tablica",

                DaneUstawienia = ClPozycjaFk.DajPozycjeFk(pozycje, ceSuma, Ustawienia,out lacz),
                Lacz=lacz?.ToArray()
            }};
            return ceUstawienia;
        }

       
    }
}
