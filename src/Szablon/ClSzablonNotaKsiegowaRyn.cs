/*
 * Builds the print-template data for an accounting note. It loads the note header, then its
 * positions, sums their values and quantities, and combines the header rows with seller rows and
 * one position table. The header's KursDec feeds the position query, and the position total is
 * stored back on the header before it is turned into rows, so these steps must keep this order. A
 * missing header yields null instead of a template.
 */
using System.Linq;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonNotaKsiegowaRyn : SvSzabonBaza , ISvSzablon
    {
        public ClSzablonNotaKsiegowaRyn( SelroTro.ClDataContract.ClUstawieniaSzablon ustawienia ,
                                              SelroTro.ClSwDb.SvDb.SvConnection conn )
            : base( ustawienia , conn )
        {
        }

        public SelroTro.ClDataContract.ClDaneUstawieniaSzablon DajSzablon()
        {
            // Indexing TypDokumentu[0] requires a non-empty type string; an empty one throws
            // IndexOutOfRangeException before anything is loaded.
            var daneNk = ClSwDb.SvDb.SvFactory.DajNk( this.Conn ).NotaKsiegowaRyn( this.Ustawienia.DokId , this.Ustawienia.TypDokumentu[ 0 ] , this.Ustawienia.OrygKopia );
            if( daneNk == null )
            {
                return null;
            }

            // The last argument compares the whole type string with "#", while the seller flag
            // below looks only at the first character, so a type such as "#A" gives false here but
            // true there.
            var pozNk = ClSwDb.SvDb.SvFactory.DajPozycjaNk( this.Conn ).ZwrocPozycjeDlaNotaKaucyjnaRynek(this.Ustawienia.DokId , daneNk.KursDec , this.Ustawienia.TypDokumentu == "#" );
            // LINQ Sum returns 0 for an empty position list, so a note without positions still
            // gets a template with zero totals.
            var sumaRazem = pozNk.Sum( x => x.Wartosc );
            var sumaIlosc = pozNk.Sum( x => x.Ilosc );

            // Set before ToDaneNaglowek is called below, so the header rows are built from the
            // object after the total is stored.
            daneNk.UstawRazem( sumaRazem );

            SelroTro.ClSwDb.Mapowanie.ClMapDaneSprzedawcy daneSprzedawcy = null;
            daneSprzedawcy = new SelroTro.ClSwDb.Mapowanie.ClMapDaneSprzedawcy(
               ClSwDb.SvDb.SvFactory.DajOgolne( this.Conn ) ,
                this.Ustawienia.FiliaId ,
                this.Ustawienia.CzyRynkowa ,
                this.Ustawienia.CzyDaneFiliiWNaglowku ,
                false ,
                true ,
                ( this.Ustawienia.TypDokumentu[ 0 ] == '#' || this.Ustawienia.TypDokumentu[ 0 ] == '+' ) ,
                false );

            

            var daneNaglowek = daneNk.ToDaneNaglowek();
            daneNaglowek.AddRange( daneSprzedawcy.ToDaneNaglowek() );

            var wynik = new SelroTro.ClDataContract.ClDaneUstawieniaSzablon();
            wynik.DaneNaglowek = daneNaglowek.ToArray();
            wynik.NazwaDokumentu = daneNk.Numer.ZamienNazwaDokumentu();
            wynik.DaneTabela = new SelroTro.ClDataContract.ClDaneTabela[]
            { 
                new SelroTro.ClDataContract.ClDaneTabela()
                {
                    NazwaTabeli = "Tablica" , 
                    DaneUstawienia = ClSwDb.Mapowanie.ObiektyPozycjaDB.ClPozycjaNkRyn.DajPozycjeNk( pozNk , this.Ustawienia , sumaRazem , sumaIlosc )
                } 
            };
            return wynik;
		}
	}
}
