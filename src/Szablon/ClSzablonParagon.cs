/*
 * Builds the print-template data for a receipt: header, then positions, then a summary computed
 * from every position value. That summary feeds both the mapped header, through its gross total,
 * and the VAT-breakdown table. Seller rows are appended after the receipt header rows. A missing
 * header or a receipt with no positions returns null.
 */
using System.Linq;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonParagon : SvSzabonBaza , ISvSzablon
    {
        public ClSzablonParagon( SelroTro.ClDataContract.ClUstawieniaSzablon ustawienia ,
                                              SelroTro.ClSwDb.SvDb.SvConnection conn )
            : base( ustawienia , conn )

        {
        }

        public ClDataContract.ClDaneUstawieniaSzablon DajSzablon()
        {
            var sp = SvDb.SvFactory.DajDokumentSp( this.Conn );
            Mapowanie.ObiektyDB.ClDaneDokumentSp daneSp = sp.ZwrocDaneDokSpNaglowek( this.Ustawienia.DokId , this.Ustawienia.TypDokumentu[ 0 ] , false , false , false , false);
            if( daneSp == null )
            {
                return null;
            }

            var poz = ClSwDb.SvDb.SvFactory.DajPozycjaDokumentSp( this.Conn );
            // The third argument is fixed at true here, whereas the warehouse template passes the
            // header's SposobPrzeliczaniaParogonowy. It matches the true given to the summary
            // below.
            var pozSp = poz.GetDocumentPositions( this.Ustawienia.DokId , this.Ustawienia.TypDokumentu[ 0 ] , true ,  daneSp.Skonto , daneSp.DataWystawienia , Ustawienia.CzyRynkowa , false );
            // Checked before summarising, so DajPodsumowanie never sees a null sequence and the
            // VAT table never receives an empty list.
            if( pozSp == null || pozSp.Count == 0 ) return null;

            var pd = ClObliczenia.Podsumowanie.ClFactoryPodsumowanie.DajPodsumowanie( pozSp.Select( x => x.WartoscPozycja ).ToArray() , /*SposobPrzeliczania*/true , false , false );
            // Only the gross total (WartoscBruttoLubKorekta) of the summary goes into the header
            // mapping; the full summary is passed to the table builder.
            var daneDokSp = new SelroTro.ClSwDb.Mapowanie.ClMapPg( daneSp, pd.SumaCalkowita.WartoscBruttoLubKorekta);

            var ogolne = ClSwDb.SvDb.SvFactory.DajOgolne( this.Conn );
            var ms = new SelroTro.ClSwDb.Mapowanie.ClMapDaneSprzedawcy( ogolne , this.Ustawienia.FiliaId , Ustawienia.CzyRynkowa , this.Ustawienia.CzyDaneFiliiWNaglowku , false , false , true , false);

            var daneNaglowek = daneDokSp.ToDaneNaglowek();
            daneNaglowek.AddRange( ms.ToDaneNaglowek() );

            var wynik = new ClDataContract.ClDaneUstawieniaSzablon();
            wynik.DaneNaglowek = daneNaglowek.ToArray();
            wynik.NazwaDokumentu = daneDokSp.Numer.ZamienNazwaDokumentu();
            wynik.DaneTabela = new ClDataContract.ClDaneTabela[]
            { 
                new ClDataContract.ClDaneTabela() 
                { 
                    NazwaTabeli = "Tablica" , 
                    DaneUstawienia = ClSwDb.Mapowanie.ObiektyPozycjaDB.ClPozycjaDokumentSp.GetRowsWithVatBreakdown( pozSp , pd , this.Ustawienia)
                } 
            };
            return wynik;
        }
    }
}
