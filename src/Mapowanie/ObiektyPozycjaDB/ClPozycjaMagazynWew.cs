/*
 * Holds one warehouse document line as a read-only set of values and turns lists of such lines
 * into arrays of ClDaneWiersz rows for tabular output. Instances are filled once through the
 * constructor, since every property has a private setter. The static Get methods then walk the
 * list in its given order and build each row with ClOgolneDb.DajWiersz, each method using its own
 * column layout. Row order follows list order, so the bulky section and the Skrot groups come out
 * as single blocks only if the caller has sorted the list. An empty list yields an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    /// <summary>
    /// Value holder whose only behaviour is in the static row builders; properties change only
    /// through the constructor, so an instance stays as built.
    /// </summary>
    public class ClPozycjaMagazynWew
    {
        /// <summary>
        /// Strefa.
        /// </summary>
        public string Strefa { get; private set; }
        /// <summary>
        /// TrasaKod.
        /// </summary>
        public string TrasaKod { get; private set; }        
        /// <summary>
        /// Kosz.
        /// </summary>
        public string Kosz { get; private set; }        
        /// <summary>
        /// Trasa.
        /// </summary>
        public string Trasa { get; private set; }
        /// <summary>
        /// Skrot.
        /// </summary>
        public string Skrot { get; private set; }        
        /// <summary>
        /// Kontrahent.
        /// </summary>
        public string Kontrahent { get; private set; }
        /// <summary>
        /// Prefiks.
        /// </summary>
        public string Prefiks { get; private set; }
        /// <summary>
        /// Indeks.
        /// </summary>
        public string Indeks { get; private set; }
        /// <summary>
        /// IlosLubIloscWydana.
        /// </summary>
        public decimal IlosLubIloscWydana { get; private set; }
        /// <summary>
        /// Nazwa.
        /// </summary>
        public string Nazwa { get; private set; }
        /// <summary>
        /// JednostkaMiary.
        /// </summary>
        public string JednostkaMiary { get; private set; }
        /// <summary>
        /// IloscNaStanie.
        /// </summary>
        public decimal IloscNaStanie { get; private set; }
        /// <summary>
        /// Lokalizacja.
        /// </summary>
        public string Lokalizacja { get; private set; }
        /// <summary>
        /// Numer.
        /// </summary>
        public string Numer { get; private set; }
        /// <summary>
        /// Gabaryt.
        /// </summary>
        public bool Gabaryt { get; private set; }
        /// <summary>
        /// Uzytkownik.
        /// </summary>
        public string Uzytkownik { get; private set; }
        /// <summary>
        /// ZgloszonyBrak.
        /// </summary>
        public string ZgloszonyBrak { get; private set; }     
        /// <summary>
        /// Regal.
        /// </summary>
        public string Regal { get; private set; }     
        /// <summary>
        /// Anulowany.
        /// </summary>
        public string Anulowany { get; private set; }     
        /// <summary>
        /// Numer zamowienia kontrahenta.
        /// </summary>
        public string NumerZamowienia { get; private set; }     

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public ClPozycjaMagazynWew(string strefa, string trasaKod, string kosz, string trasa, string skrot, string kontrahent, string prefiks, string indeks, decimal ilosLubIloscWydana, string nazwa, string jednostkaMiary, decimal iloscNaStanie, string lokalizacja, string numer, bool gabaryt, string uzytkownik, string zgloszonyBrak, string regal, string anulowany, string numerZamowienia)
        {
            // Copies each argument straight to its property with no checks, so null strings and
            // zero quantities are kept as given and only show up when a row builder formats them.
            Strefa = strefa;
            TrasaKod = trasaKod;            
            Kosz = kosz;
            Trasa = trasa;
            Skrot = skrot;            
            Kontrahent = kontrahent;
            Prefiks = prefiks;            
            Indeks = indeks;            
            Nazwa = nazwa;
            JednostkaMiary = jednostkaMiary;            
            IloscNaStanie = iloscNaStanie;            
            Lokalizacja = lokalizacja;            
            Numer = numer;
            Gabaryt = gabaryt;            
            Uzytkownik = uzytkownik;            
            ZgloszonyBrak = zgloszonyBrak;
            Regal = regal;
            Anulowany = anulowany;
            NumerZamowienia = numerZamowienia;
            IlosLubIloscWydana = ilosLubIloscWydana;
        }
        /// <summary>
        /// Metoda zwraca tablice obiektow ClDaneWiersz
        /// </summary>
        /// <param name="poz">Lista obiektow ClPozycjaMagazynWew.</param>
        public static ClDaneWiersz[] GetRowsWithBulkSection(List<ClPozycjaMagazynWew> poz)
        {
            List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
            // The lp counter numbers the rows. The czyNaglowekGabaryt flag records that the bulky
            // section header has been written, so the header appears at most once per list.
            Boolean czyNaglowekGabaryt = false; int lp = 0;
            // A null list throws here; an empty list skips the loop and returns an empty array.
            foreach (ClPozycjaMagazynWew p in poz)
            {
                lp++;
                // The first bulky item opens the bulky section, and later bulky items skip this
                // branch because the flag stays set. Items after that point keep counting from the
                // restarted number even when they are not bulky, so one bulky block results only
                // when bulky items come last in the list.
                if (!czyNaglowekGabaryt && p.Gabaryt)
                {
                    // Restarting lp at 1 numbers the bulky block on its own: for bulky flags
                    // false, false, true, true the rows read 1, 2, blank, header, 1, 2.
                    lp = 1; czyNaglowekGabaryt = true;
                    // A blank spacer row, then a header row with the label in the fourth column,
                    // both with nine columns to match the item rows below.
                    wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
                    wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, @"TOWAR GABARYTOWY", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
                }
                // The last column joins bin and zone with no separator, and adds the zone only
                // when the bin is set and not "0": bin "12" with zone "A" gives "12A", bin "0"
                // gives "0", and an empty or null bin gives an empty string. The quantity uses
                // decimal.ToString, so its format follows the current culture.
                wiersze.Add(ClOgolneDb.DajWiersz(lp.ToString(), p.Prefiks, string.Empty, p.Indeks, p.IlosLubIloscWydana.ToString(), p.JednostkaMiary, p.Nazwa, p.Numer, p.Kosz + ((!string.IsNullOrEmpty(p.Kosz)) && (p.Kosz != "0") ? p.Strefa : string.Empty)));                            

            }
            return wiersze.ToArray();
        }
        /// <summary>
        /// Metoda zwraca tablice obiektow ClDaneWiersz
        /// </summary>
        /// <param name="poz">Lista obiektow ClPozycjaMagazynWew.</param>
        public static ClDaneWiersz[] GetRowsWithStock(List<ClPozycjaMagazynWew> poz)
        {
            List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
            // Ordinals are i + 1, so numbering starts at 1 with no gaps; a null list makes Count()
            // throw ArgumentNullException.
            for (int i = 0; i < poz.Count(); i++) 
            {
                // Ten columns: ordinal, prefix, an empty third column, index, quantity, unit,
                // name, location, stock on hand and a trailing empty column.
                wiersze.Add(ClOgolneDb.DajWiersz((i+1).ToString(), poz[i].Prefiks, string.Empty, poz[i].Indeks, poz[i].IlosLubIloscWydana.ToString(), poz[i].JednostkaMiary, poz[i].Nazwa, poz[i].Lokalizacja, poz[i].IloscNaStanie.ToString(), string.Empty));
            }
            return wiersze.ToArray();
        }
        /// <summary>
        /// Metoda zwraca tablice obiektow ClDaneWiersz
        /// </summary>
        /// <param name="poz">Lista obiektow ClPozycjaMagazynWew.</param>
        public static ClDaneWiersz[] GetRowsWithOrderNumber(List<ClPozycjaMagazynWew> poz)
        {
            List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
            for (int i = 0; i < poz.Count(); i++)
            {
                // Seven columns, without unit, ending in the customer order number instead of
                // location or stock.
                wiersze.Add(ClOgolneDb.DajWiersz((i+1).ToString(), poz[i].Prefiks, string.Empty, poz[i].Indeks, poz[i].IlosLubIloscWydana.ToString(), poz[i].Nazwa, poz[i].NumerZamowienia));
            }
            return wiersze.ToArray();
        }        
        /// <summary>
        /// Metoda zwraca tablice obiektow ClDaneWiersz
        /// </summary>
        /// <param name="poz">Lista obiektow ClPozycjaMagazynWew.</param>
        public static ClDaneWiersz[] GetRowsWithStockAndLocation(List<ClPozycjaMagazynWew> poz)
        {
            List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
            for (int i = 0; i < poz.Count(); i++)
            {
                // Nine columns; here stock on hand comes before location, the reverse of
                // GetRowsWithStock, and Numer sits between name and stock.
                wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(), poz[i].Prefiks, string.Empty, poz[i].Indeks, poz[i].IlosLubIloscWydana.ToString(), poz[i].Nazwa, poz[i].Numer, poz[i].IloscNaStanie.ToString(), poz[i].Lokalizacja));
            }
            return wiersze.ToArray();
        }
        /// <summary>
        /// Metoda zwraca tablice obiektow ClDaneWiersz
        /// </summary>
        /// <param name="poz">Lista obiektow ClPozycjaMagazynWew.</param>
        public static ClDaneWiersz[] GetDetailedRows(List<ClPozycjaMagazynWew> poz)
        {
            List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
            for (int i = 0; i < poz.Count(); i++)
            {
                // Widest layout with fourteen columns, carrying zone, rack, cancel marker, user
                // and reported shortage as their raw string values.
                wiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(), poz[i].Prefiks, string.Empty, poz[i].Indeks, poz[i].IlosLubIloscWydana.ToString(), poz[i].Nazwa, poz[i].Numer, poz[i].Strefa, poz[i].Regal, poz[i].Anulowany, poz[i].IloscNaStanie.ToString(), poz[i].Lokalizacja, poz[i].Uzytkownik, poz[i].ZgloszonyBrak));
            }
            return wiersze.ToArray();
        }        
        /// <summary>
        /// Metoda zwraca wynik warunku.
        /// </summary>
        /// <param name="wagaRzeczywista">WagaRzeczywista.</param>
        public static Boolean DajWarunekWagaRzeczywista(decimal wagaRzeczywista)             
        {
            // Any non-zero value counts, negatives included: 2.5 gives true, -1 gives true, and
            // 0.00 gives false because decimal equality ignores scale.
            return wagaRzeczywista != 0; 
        }

        /// <summary>
        /// Metoda zwraca tablice obiektow ClDaneWiersz
        /// </summary>
        /// <param name="poz">Lista obiektow ClPozycjaMagazynWew.</param>
        public static ClDaneWiersz[] GetRowsGroupedByShortcut(List<ClPozycjaMagazynWew> poz)
        {
            List<ClDaneWiersz> wiersze = new List<ClDaneWiersz>();
            // Starts empty, so leading items with an empty Skrot get no group header; a null Skrot
            // differs from the empty string and does get one.
            string poprzedniSkrot = string.Empty;
            foreach (ClPozycjaMagazynWew p in poz)
            {
                // Only adjacent items are compared, so a Skrot that reappears after another one
                // starts a second group; for one header per Skrot the list must be ordered by it.
                if (p.Skrot != poprzedniSkrot)
                {
                    poprzedniSkrot = p.Skrot;
                    // Group header: bin plus zone built the same way as in GetRowsWithBulkSection,
                    // then the Skrot, padded with blanks to the ten columns of the item rows.
                    wiersze.Add(ClOgolneDb.DajWiersz(p.Kosz + ((!string.IsNullOrEmpty(p.Kosz)) && (p.Kosz != "0") ? p.Strefa : string.Empty), p.Skrot, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
                    // The first item of a group carries TrasaKod in the second column; later items
                    // of the same group leave it blank, so the route code shows once per group.
                    wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, p.TrasaKod, string.Empty, p.Prefiks, p.Indeks, p.IlosLubIloscWydana.ToString(), p.JednostkaMiary, p.Lokalizacja, p.Nazwa, p.IloscNaStanie.ToString()));
                }
                else
                {
                    // Same columns as the first item row of a group, with the first three left
                    // blank.
                    wiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, p.Prefiks, p.Indeks, p.IlosLubIloscWydana.ToString(), p.JednostkaMiary, p.Lokalizacja, p.Nazwa, p.IloscNaStanie.ToString()));
                }
            }
            return wiersze.ToArray();
        }
    }
}
