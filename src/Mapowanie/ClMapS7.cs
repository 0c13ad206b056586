namespace SelroTro.ClSwDb.Mapowanie
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using ObiektyDB;
    using ObiektyPozycjaDB;

    /// <summary>
    /// Prezentacja do stanowiska S7
    /// </summary>
    public class ClMapS7
    {
        /// <summary>
        /// Gets data wystawienia
        /// </summary>
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        /// <summary>
        /// Gets data wydruku
        /// </summary>
        [DisplayName("Data_Wydruk")]
        public string DataWydruku { get; private set; }

        /// <summary>
        /// Gets numer cmr
        /// </summary>
        [DisplayName("Numer_CMR")]
        public string Numer { get; private set; }

        /// <summary>
        /// Gets trasa konkretna
        /// </summary>
        [DisplayName("nr_trasy")]
        public string Trasa { get; private set; }

        /// <summary>
        /// Gets przewoźnik
        /// </summary>
        [DisplayName("przewoznik")]
        public string Przewoznik { get; private set; }

        /// <summary>
        /// Gets adnotacje do załączników
        /// </summary>
        [DisplayName("Adnotacja1")]
        public string Adnotacje { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapS7 class.
        /// </summary>
        /// <param name="dok">nagłówek dokumentu</param>
        /// <param name="poz">pozycje do wydruku</param>
        public ClMapS7(ClDaneDokumentMagWewS2DaneS7DaneS8 dok, List<ClPozycjaLpWew> poz)
        {
            // The place is fixed text, and the date is today's date rather than a date from the
            // document. Reprinting on another day changes it.
            this.DataWystawienia = "Chorzów, " + System.DateTime.Today.ToString("yyyy-MM-dd");
            this.DataWydruku = System.DateTime.Now.ToString();
            this.Numer = dok.NumerCmr;
            this.Trasa = dok.Trasa;
            this.Przewoznik = dok.PrzewoznikNazwa + "  " + dok.PrzewoznikAdres;
            // Grouping by NumerLz lists each loading list once, in order of first appearance. For
            // example, A, B, A gives "A; B". An empty list leaves just the prefix text, and a null
            // list throws.
            this.Adnotacje = "Do dokumetu załączamy listy załadunkowe numer: " + string.Join("; ", poz.GroupBy(x => x.NumerLz).Select(g => g.First().NumerLz));
        }
    }
}
