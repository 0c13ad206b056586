/*
 * Builds print-template data for warehouse-type documents along two paths chosen by TypDokumentu.
 * Type "4" yields null. "D" and "*" read the document through the sales-document queries and leave
 * the header totals empty, putting the summary only into the table rows. Every other type reads
 * the warehouse header and decides from the exchange rate and an entry-date cutoff how currency
 * values are summarised. It then writes formatted totals into the header and builds the table
 * unless the type is "PS". Each path returns null when its header is missing.
 */
using System;
using System.Linq;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonPz : SvSzabonBaza , ISvSzablon
    {
        public ClSzablonPz( SelroTro.ClDataContract.ClUstawieniaSzablon ustawienia ,
                                              SelroTro.ClSwDb.SvDb.SvConnection conn )
            : base( ustawienia , conn )
        {
            
        }

        public ClDataContract.ClDaneUstawieniaSzablon DajSzablon()
        {
            if( Ustawienia.TypDokumentu == "4" )
            {
                return null;
            }
            Mapowanie.ObiektyDB.IPz daneMag;
            ClObliczenia.Podsumowanie.ClPodsumowanie pd;
            // Stays 0 unless the warehouse document has a rate other than 1; only the warehouse
            // path passes it to the header.
            decimal roznicaCeny = 0;
            if( Ustawienia.TypDokumentu == "D" || Ustawienia.TypDokumentu == "*" )
            {
                var sp = ClSwDb.SvDb.SvFactory.DajDokumentSp( this.Conn );
                // The sales header is held as IPz, so both paths share the same ClMapPz mapping
                // and Numer property.
                daneMag = sp.ZwrocDaneDokSpNaglowek( this.Ustawienia.DokId , this.Ustawienia.TypDokumentu [ 0 ] , false , false, false , false);
                if( daneMag == null )
                {
                    return null;
                }
                var poz = ClSwDb.SvDb.SvFactory.DajPozycjaDokumentSp( this.Conn );
                // Unlike the receipt template, the recalculation flag comes from the header, and
                // it is reused for the summary below so positions and totals are computed the same
                // way.
                var pozSp = poz.GetDocumentPositions( this.Ustawienia.DokId , this.Ustawienia.TypDokumentu [ 0 ] , daneMag.SposobPrzeliczaniaParogonowy , daneMag.Skonto , daneMag.DataWystawienia , Ustawienia.CzyRynkowa , false );
                if( pozSp == null || pozSp.Count == 0 ) return null;
                 pd = ClObliczenia.Podsumowanie.ClFactoryPodsumowanie.DajPodsumowanie( pozSp.Select( x => x.WartoscPozycja ).ToArray() , daneMag.SposobPrzeliczaniaParogonowy , false , false );

                // All seven trailing strings are empty here, so the header carries no totals on
                // this path.
                var daneDokMag = new Mapowanie.ClMapPz( daneMag, this.Ustawienia.TypDokumentu , string.Empty , string.Empty , string.Empty , string.Empty ,
                       string.Empty , string.Empty , string.Empty );

                var ogolne = ClSwDb.SvDb.SvFactory.DajOgolne( this.Conn );
                var ms = new Mapowanie.ClMapDaneSprzedawcy( ogolne , this.Ustawienia.FiliaId , Ustawienia.CzyRynkowa , this.Ustawienia.CzyDaneFiliiWNaglowku , false , false , true , false);

                var daneNaglowek = daneDokMag.ToDaneNaglowek();
                daneNaglowek.AddRange( ms.ToDaneNaglowek() );

                var wynik = new SelroTro.ClDataContract.ClDaneUstawieniaSzablon();
                wynik.DaneNaglowek = daneNaglowek.ToArray();
                wynik.NazwaDokumentu = daneMag.Numer.ZamienNazwaDokumentu();
                wynik.NumerDokumentu = daneMag.Numer;
                wynik.DaneTabela = new SelroTro.ClDataContract.ClDaneTabela[]
                { 
                    new SelroTro.ClDataContract.ClDaneTabela() 
                    { 
                        NazwaTabeli = "Tablica" , 
                        DaneUstawienia = ClSwDb.Mapowanie.ObiektyPozycjaDB.ClPozycjaDokumentSp.GetWarehouseRows( pozSp , pd , this.Ustawienia)
                    } 
                };
                return wynik;
            }
            else
            {               
                var mag = SvDb.SvFactory.DajDokumentMag(Conn);
                // Reached for any type other than "4", "D" and "*"; an empty type string throws on
                // the [0] index here.
                daneMag = mag.ZwrocDaneDokMagNaglowek( this.Ustawienia.DokId , this.Ustawienia.TypDokumentu [ 0 ] , false);
                if( daneMag == null ) return null;

                #region kurs
                // Decides which currency summary is used. It stays false for a rate of 1, in
                // market mode when no cutoff date is stored, and for documents entered before the
                // cutoff.
                var czyPrzeliczacNowa = false;
                if( daneMag.Kurs != 1 )
                {
                    if( this.Ustawienia.CzyRynkowa == true )
                    {
                        // The cast requires the warehouse header to be a ClDaneDokumentMag.
                        // DateTime.MinValue here means no cutoff is set.
                        var dataOd = ( ( Mapowanie.ObiektyDB.ClDaneDokumentMag )daneMag ).DataOdPrzliczeniaPzNowa;
                        if( dataOd != DateTime.MinValue )
                        {
                            // CompareTo >= 0 means an entry date equal to the cutoff already uses
                            // the new calculation.
                            czyPrzeliczacNowa = daneMag.DataWprowadzenia.CompareTo( dataOd ) >= 0;
                        }
                    }
                    else
                    {
                        // Non-market documents use a fixed cutoff instead of a per-document one.
                        var dataOd = new DateTime( 2016 , 5 , 1 );
                        czyPrzeliczacNowa = daneMag.DataWprowadzenia.CompareTo( dataOd ) >= 0;
                    }
                }
                #endregion kurs

                var pozSp = SvDb.SvFactory.DajPozycjaDokumentMag(Conn);
                // The same flag is passed to the position query, so the positions and the summary
                // below agree on the calculation.
                var pozMag = pozSp.ZwrocPozycjeDlaDokMag( this.Ustawienia.DokId , daneMag.Skonto , daneMag.DataWystawienia , daneMag.SposobPrzeliczaniaParogonowy ,
                    Ustawienia.CzyRynkowa , false , daneMag.Kurs ,czyPrzeliczacNowa );

                // With a rate of 1 the plain summary over position values is used, and roznicaCeny
                // stays 0.
                if( daneMag.Kurs == 1 )
                {
                   pd = ClObliczenia.Podsumowanie.ClFactoryPodsumowanie.DajPodsumowanie( pozMag.Select( x => x.WartoscPozycjaWaluta.WartoscPozycja ).ToArray() , daneMag.SposobPrzeliczaniaParogonowy , false, false);
                }
                else
                {                    
                    if( czyPrzeliczacNowa )
                    {
                        // The new calculation receives whole WartoscPozycjaWaluta objects, not
                        // only their WartoscPozycja, and takes no rate argument.
                        pd = ClObliczenia.Podsumowanie.ClFactoryPodsumowanie.DajPodsumowanieNoweObliczeniaPz( pozMag.Select( x => x.WartoscPozycjaWaluta ).ToArray() , daneMag.SposobPrzeliczaniaParogonowy);                        
                    }
                    else
                    {
                        pd = ClObliczenia.Podsumowanie.ClFactoryPodsumowanie.DajPodsumowanieWaluta( pozMag.Select( x => x.WartoscPozycjaWaluta.WartoscPozycja ).ToArray() , daneMag.SposobPrzeliczaniaParogonowy , daneMag.Kurs , false);
                    }


                    // A second plain summary over the same values. Its net total, not a difference
                    // of two totals, is what ends up in roznicaCeny.
                    var pd2 = ClObliczenia.Podsumowanie.ClFactoryPodsumowanie.DajPodsumowanie( pozMag.Select( x => x.WartoscPozycjaWaluta.WartoscPozycja ).ToArray() , daneMag.SposobPrzeliczaniaParogonowy , false , false);
                    roznicaCeny = pd2.SumaCalkowita.WartoscNettoLubJest;
                }

                
                // This path has no empty-list check, so a document with no positions still yields
                // a template with a position count of 0.
                var iloscPoz = pozMag.Count();
                // Money totals use the custom pattern, which always shows two decimals; quantity
                // and position count use the default ToString.
                var daneDokMag = new Mapowanie.ClMapPz( daneMag, this.Ustawienia.TypDokumentu , string.Empty , roznicaCeny.ToString( "### ### ##0.00" ) , pd.SumaCalkowita.WartoscNettoLubJest.ToString( "### ### ##0.00" ) ,
                    pd.SumaCalkowita.WartoscBruttoLubKorekta.ToString( "### ### ##0.00" ) , pd.SumaCalkowita.WartoscVatLubWinnoByc.ToString( "### ### ##0.00" ) , pd.SumaCalkowita.Ilosc.ToString() , iloscPoz.ToString() );

                var ogolne = ClSwDb.SvDb.SvFactory.DajOgolne( this.Conn );
                var ms = new Mapowanie.ClMapDaneSprzedawcy( ogolne , this.Ustawienia.FiliaId , Ustawienia.CzyRynkowa , this.Ustawienia.CzyDaneFiliiWNaglowku , false , false , true , false);

                var daneNaglowek = daneDokMag.ToDaneNaglowek();
                daneNaglowek.AddRange( ms.ToDaneNaglowek() );

                SelroTro.ClDataContract.ClDaneTabela[] tablica = null;
                // For "PS", DaneTabela is left null, so the template has header rows only.
                if( Ustawienia.TypDokumentu != "PS" )
                {
                    tablica = new SelroTro.ClDataContract.ClDaneTabela[]
                    { 
                        new SelroTro.ClDataContract.ClDaneTabela() 
                        { 
                            // The last argument marks foreign-currency documents (rate other than
                            // 1) for the row builder.
                            NazwaTabeli = "Tablica" , 
                            DaneUstawienia = ClSwDb.Mapowanie.ObiektyPozycjaDB.ClPozycjaDokumentMag.DajPozycjeP( pozMag , pd , this.Ustawienia , daneMag.Kurs != 1 /*ina walute*/ )
                        } 
                    };
                }

                return new SelroTro.ClDataContract.ClDaneUstawieniaSzablon()
                {                     
                    DaneNaglowek = daneNaglowek.ToArray() ,
                    NumerDokumentu = daneMag.Numer , 
                    NazwaDokumentu = daneMag.Numer.ZamienNazwaDokumentu(),
                    DaneTabela = tablica                   
                };
		    }
	    }
    }

}
