/*
 * Builds printout header values from a document's number, short name, route, barcode, buyer data
 * and remarks, stamping the current time as the issue date. The print-state label is left null by
 * the constructor and filled by a separate later call to PrzypiszDaneNaglowekNieDb.
 */
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using System;
using System.ComponentModel;

namespace SelroTro.ClSwDb.Mapowanie
{
    public class ClMap1Map2
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Nazwa_kontrahenta")]
        public string Kontrahent { get; private set; }

        [DisplayName("Kod_Kreskowy")]
        public string KodKreskowy { get; private set; }

        [DisplayName("STAN_WYDRUKU")]
        public string StanWydruku { get; private set; }

        [DisplayName("Nazwa_Nabywcy")]
        public string NazwaNabywcy { get; private set; }

        [DisplayName("Adres_Nabywcy")]
        public string AdresNabywcy { get; private set; }

         [DisplayName("Uwagi")]
        public string Uwagi { get; private set; }

        public ClMap1Map2(string numer, string skrot, string trasa, string kodKreskowy, ClDaneNabywcy nabywca, string uwagi)
        {
            DataWystawienia = DateTime.Now.ToString();
            // Three parts are joined with single spaces, and a null part adds nothing, so numer
            // "12", skrot null and trasa "T1" give "12  T1".
            Kontrahent = numer + " " + skrot + " " + trasa;
            KodKreskowy = kodKreskowy;
            // nabywca is dereferenced here, so passing null throws a NullReferenceException.
            NazwaNabywcy = nabywca.FNazwa;
            AdresNabywcy = nabywca.AdresNabywcy;
            Uwagi = uwagi;
        }

        internal void PrzypiszDaneNaglowekNieDb(string orygKopia)
        {
            // Any value other than exactly "O" yields KOPIA.
            StanWydruku = orygKopia == "O" ? "ORYGINAŁ" : "KOPIA";
        }
    }
}
