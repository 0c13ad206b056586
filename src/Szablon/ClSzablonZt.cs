/*
 * Builds the template data for a warehouse transfer document from its header and positions, both
 * read by DokId through SvFactory services on the shared connection. The header is mapped straight
 * into header fields, and the same position list feeds two tables, one for the source side and one
 * for the target side. A missing header ends the build with null.
 */
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;



namespace SelroTro.ClSwDb.Szablon
{
    class ClSzablonZt : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonZt(ClUstawieniaSzablon ustawienia, SvConnection conn) :
            base(ustawienia,conn){}




        public ClDaneUstawieniaSzablon DajSzablon()
        {

            var dok = SvFactory.DajDokumentSp(this.Conn);

            var naglowek = dok.ZwrocDaneZt(this.Ustawienia.DokId);
            // Only the header is checked for null; without it there is no number or header data to
            // fill the template.
            if (naglowek == null) return null;

            var ss = SvFactory.DajPozycjaDokumentSp(this.Conn);
            // This one list is given to both row builders below.
            var pozycje = ss.GetWarehouseDocumentPositions(this.Ustawienia.DokId);


           

            var to = new ClDaneUstawieniaSzablon
                         {
                             DaneNaglowek = naglowek.ToDaneNaglowek().ToArray(),
                             NazwaDokumentu = naglowek.Numer.ZamienNazwaDokumentu(),

                             DaneTabela = new[]
                                              {

                                                  new ClDaneTabela
                                                      {
                                                          // The template binds rows by table name, so
                                                          // target-side rows go to "Tablica_1" and source-side
                                                          // rows to "Tablica_0", whatever their order in this
                                                          // array.
                                                          NazwaTabeli = "Tablica_1",
                                                          DaneUstawienia =ClPozycjaPrzesuniecia.BuildTargetTransferRows(pozycje)
                                                      },
                                                  new ClDaneTabela
                                                      {
                                                          NazwaTabeli = "Tablica_0",
                                                          DaneUstawienia = ClPozycjaPrzesuniecia.BuildSourceTransferRows(pozycje)
                                                      }

                                              }

                         };

            return to;
        }


    }
}
