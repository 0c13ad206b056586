/*
 * Serves two header variants with one class: when czyS1 is true the document number is replaced by
 * a fixed title, otherwise the given number is kept. strefa and kosz are joined into one value,
 * and the print-state label is filled by a later call.
 */
using System;
using System.ComponentModel;

namespace SelroTro.ClSwDb.Mapowanie
{
    /// <summary>
    /// KLASA MAPOWANIA RAPORTU MAP9 ORAZ S1 NA WYDRUK
    /// </summary>
    public class ClMap9MapS1
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Nr_Dokumentu")]
        public string Numer { get; private set; }

        [DisplayName("STAN_WYDRUKU")]
        public string StanWydruku { get; private set; }

        [DisplayName("Nazwa_Kontrahenta")]
        public string Skrot { get; private set; }

        [DisplayName("Nr_Trasy")]
        public string Trasa { get; private set; }

        [DisplayName("StrefaKosz")]
        public string StrefaKosz { get; private set; }
   

        public ClMap9MapS1(string numer, string skrot, string trasa, string strefa, string kosz, bool czyS1)
        {
            DataWystawienia = DateTime.Now.ToString();
            // With czyS1 true the numer argument is ignored entirely.
            Numer = czyS1 ? "Lista kontroli braków" : numer;
            Skrot = skrot;
            Trasa = trasa;
            // strefa "A" and kosz "3" give "A - 3"; with both null the result is just " - ".
            StrefaKosz = strefa + " - " + kosz;
            
        }

        internal void PrzypiszDaneNaglowekNieDb(string orygKopia)
        {
            StanWydruku = orygKopia == "O" ? "ORYGINAŁ" : "KOPIA";
        }
    }
}
