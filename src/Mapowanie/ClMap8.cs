/*
 * Gathers header values for a packaging printout: packaging number, short name, route, the dok
 * value and the buyer's address, with the current time as issue date. The print-state label is set
 * separately by PrzypiszDaneNaglowekNieDb and stays null until then.
 */
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using System;

namespace SelroTro.ClSwDb.Mapowanie
{
    /// <summary>
    /// KLASA MAPOWANIA RAPORTU OPAKOWAN NA WYDRUK
    /// </summary>
    public class ClMap8
    {
        [System.ComponentModel.DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [System.ComponentModel.DisplayName("Numer_Opakowania")]
        public string NumerOpakowania { get; private set; }

        [System.ComponentModel.DisplayName("STAN_WYDRUKU")]
        public string StanWydruku { get; private set; }

         [System.ComponentModel.DisplayName("Kontrahent_skrot")]
        public string Skrot { get; private set; }

        [System.ComponentModel.DisplayName("Trasa_m")]
        public string Trasa { get; private set; }

        [System.ComponentModel.DisplayName("Stanowisko_dok")]
        public string Dok { get; private set; }

        [System.ComponentModel.DisplayName("Adres_f")]
        public string Adres { get; private set; }

        /// <summary>
        /// Only AdresNabywcy is read from nabywca, and a null nabywca throws a
        /// NullReferenceException.
        /// </summary>
        public ClMap8(string numerOpakowania, string skrot, string trasa, string dok, ClDaneNabywcy nabywca)
        {
            // Culture-dependent date and time of construction, not of the packaging.
            DataWystawienia = DateTime.Now.ToString();
            NumerOpakowania = numerOpakowania;
            Skrot = skrot;
            Trasa = trasa;
            Dok = dok;
            Adres = nabywca.AdresNabywcy;
        }

        /// <summary>
        /// Exactly "O" gives ORYGINAŁ; anything else, null included, gives KOPIA.
        /// </summary>
        internal void PrzypiszDaneNaglowekNieDb(string orygKopia)
        {
            StanWydruku = orygKopia == "O" ? "ORYGINAŁ" : "KOPIA";
        }
        
    }
}
