/*
 * Holds header values for a printout dated with today's date only, keeping document number, short
 * name and route as given. The print-state label is filled by a later call to
 * PrzypiszDaneNaglowekNieDb and is null before it.
 */
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using System;

namespace SelroTro.ClSwDb.Mapowanie
{
    public class ClMap7
    {
        [System.ComponentModel.DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [System.ComponentModel.DisplayName("Nazwa_kontrahenta")]
        public string Kontrahent { get; private set; }

        [System.ComponentModel.DisplayName("Nr_Dokumentu")]
        public string Numer { get; private set; }

        [System.ComponentModel.DisplayName("STAN_WYDRUKU")]
        public string StanWydruku { get; private set; }

        [System.ComponentModel.DisplayName("Nr_Trasy")]
        public string Trasa { get; private set; }

        public ClMap7(string numer, string skrot, string trasa)
        {
            // A fixed pattern with dots gives the date only, independent of culture, unlike the
            // date and time used by the other header classes.
            DataWystawienia = DateTime.Now.ToString("yyyy.MM.dd");
            // Only the short name goes here, not number and route joined as in ClMap1Map2.
            Kontrahent = skrot;            
            Numer = numer;
            Trasa = trasa;
        }

        internal void PrzypiszDaneNaglowekNieDb(string orygKopia)
        {
            StanWydruku = orygKopia == "O" ? "ORYGINAŁ" : "KOPIA";
        }
    }
}
