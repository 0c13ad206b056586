/*
 * Builds the print-template data for a return protocol: the header together with its branch id,
 * seller rows for that branch, then the positions mapped into one table. Positions are fetched
 * only after the header rows are assembled, so an empty or null position list discards that work
 * and returns null.
 */
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonProtokolZwrotu : SvSzabonBaza , ISvSzablon
    {
        public ClSzablonProtokolZwrotu( SelroTro.ClDataContract.ClUstawieniaSzablon ustawienia ,
                                              SelroTro.ClSwDb.SvDb.SvConnection conn )
            : base( ustawienia , conn )
        {
        }

        public ClDataContract.ClDaneUstawieniaSzablon DajSzablon()
        {
            var daneDzSp = ClSwDb.SvDb.SvFactory.DajProtokolZwrotu( this.Conn);
            int idFilii;
            // The branch id comes back through the out parameter and is used for the seller data
            // instead of Ustawienia.FiliaId.
            var daneDz = daneDzSp.ZwrocDaneDz( this.Ustawienia.DokId , out idFilii );
            if( daneDz == null )
            {
                return null;
            }

            // Called with OrygKopia before ToDaneNaglowek, so the header rows are built from the
            // completed object.
            daneDz.PrzypiszDaneNaglowekNieDb( this.Ustawienia.OrygKopia );

            var ogolne = ClSwDb.SvDb.SvFactory.DajOgolne( this.Conn );
            var ms = new SelroTro.ClSwDb.Mapowanie.ClMapDaneSprzedawcy( ogolne , idFilii , this.Ustawienia.CzyRynkowa , this.Ustawienia.CzyDaneFiliiWNaglowku , false , false , true , false);

            var daneNaglowek = daneDz.ToDaneNaglowek();
            daneNaglowek.AddRange( ms.ToDaneNaglowek() );

            var sps = SvDb.SvFactory.DajPozycjaProtokoZwrotu(Conn);
            var poz = sps.ZwrocPozycjeDlaDz(this.Ustawienia.DokId);
            if( poz == null || poz.Count == 0 ) return null;

            var wynik = new ClDataContract.ClDaneUstawieniaSzablon();
            wynik.DaneNaglowek = daneNaglowek.ToArray();
            // The prefix is added to whatever ZamienNazwaDokumentu returns, so a converted number
            // "X" becomes "DZ_X".
            wynik.NazwaDokumentu = "DZ_" +  daneDz.Numer.ZamienNazwaDokumentu();
            wynik.DaneTabela = new ClDataContract.ClDaneTabela[]
            { 
                new ClDataContract.ClDaneTabela() 
                { 
                    NazwaTabeli = "Tablica" , 
                    DaneUstawienia = ClSwDb.Mapowanie.ObiektyPozycjaDB.ClPozycjaProtokolZwrotu.DajPozycjeProtokolZwrotu( poz)
                } 
            };
            return wynik;
        }
    }
}
