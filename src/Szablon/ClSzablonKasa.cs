/*
 * Assembles template data for a cash document. It reads the header by DokId, then reads the
 * positions together with their total through an out parameter. The total is written into the
 * header object before that object is turned into header fields. The positions become one table
 * named "Tablica". It returns null when the header is missing or there are no positions.
 */
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Naglowek;
using SelroTro.ClSwDb.SvDb.Pozycje;
using System.Linq;

namespace SelroTro.ClSwDb.Szablon
{
    /// <summary>
    /// Kasa przychodowa
    /// </summary>
    class ClSzablonKasa : SvSzabonBaza, ISvSzablon
    {
        /// <summary>
        /// Konstruktor z danymi
        /// </summary>
        /// <param name="ustawienia"></param>
        /// <param name="conn"></param>
        public ClSzablonKasa(ClUstawieniaSzablon ustawienia, SvConnection conn) : base(ustawienia, conn)
        {

        }

        /// <summary>
        /// Zwraca szablon
        /// </summary>
        /// <returns></returns>
        public ClDaneUstawieniaSzablon DajSzablon()
        {
            SvKasaBase naglowek = SvFactory.DajKasa(Conn);

            Mapowanie.ClMapKwMapKp ceNaglowek = naglowek.ZwrocDaneKw(Ustawienia.DokId);
            if (ceNaglowek == null) return null;

            SvPozycjaKasaBase pozycja = SvFactory.DajPozycjaKasa(Conn);

            decimal sumaCalkowita;
            // The query returns the overall total alongside the positions, so no separate summary
            // calculation is done here.
            var pozycje = pozycja.ZwrocPozycjeKP_KW(Ustawienia.DokId, out sumaCalkowita);
            if (pozycje == null || pozycje.Count == 0) return null;


            // The total is assigned before the header is converted into fields at the next step,
            // which lets those fields include it.
            ceNaglowek.PrzypiszDaneNaglowekNieDb(sumaCalkowita);

            ClDaneNaglowek[] ceList = ClOgolneDb.ToDaneNaglowek(ceNaglowek).ToArray();

            ClDaneUstawieniaSzablon ceUstawienia = new ClDaneUstawieniaSzablon();
           
            ceUstawienia.DaneNaglowek =ceList.ToArray();
            // Unlike the invoice and correction templates, the name carries no OrygKopia prefix.
            ceUstawienia.NazwaDokumentu = ceNaglowek.Numer.ZamienNazwaDokumentu();
            ceUstawienia.DaneTabela = new[]
            {new ClDaneTabela
            {
                NazwaTabeli = "Tablica",

                DaneUstawienia = ClPozycjaKasa.DajPozycjeKpKw(pozycje)
            }};
            return ceUstawienia;
        }
    }
}
