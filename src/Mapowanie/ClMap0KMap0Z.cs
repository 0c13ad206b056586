/*
 * Holds header values for a printout: the issue time is stamped at construction, number and
 * barcode are kept as given, and the print-state label stays null until PrzypiszDaneNaglowekNieDb
 * is called.
 */
using System;
using System.ComponentModel;

namespace SelroTro.ClSwDb.Mapowanie
{
    public class ClMap0KMap0Z
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("NUMER_WZ")]
        public string Numer { get; private set; }

        [DisplayName("kod_kreskowy_128")]
        public string KodKreskowy { get; private set; }

        [DisplayName("STAN_WYDRUKU")]
        public string StanWydruku { get; private set; }


        public ClMap0KMap0Z(string numer, string kodKreskowy)
        {            
            // DateTime.Now.ToString() uses the current culture's default date and time format, so
            // the text differs between machines.
            DataWystawienia = DateTime.Now.ToString();
            Numer = numer;
            KodKreskowy = kodKreskowy;
        }

        internal void PrzypiszDaneNaglowekNieDb(string orygKopia)
        {
            // Only the exact code "O" gives ORYGINAŁ; any other value, including null or lowercase
            // "o", gives KOPIA.
            StanWydruku = orygKopia == "O" ? "ORYGINAŁ" : "KOPIA";
        }
    }
}
