namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using ObiektyDB;

    /// <summary>
    /// Prezentacja do stanowiska S5
    /// </summary>
    internal class ClMapS5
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
        /// Gets numer lp rynek
        /// </summary>
        [DisplayName("Numer_LZ")]
        public string Numer { get; private set; }

        /// <summary>
        /// Gets trasa konkretna
        /// </summary>
        [DisplayName("trasa")]
        public string Trasa { get; private set; }

        /// <summary>
        /// Gets uwagi
        /// </summary>
        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapS5 class.
        /// </summary>
        /// <param name="dok">nagłówek dokumentu</param>
        public ClMapS5(ClDaneLpRynek dok)
        {
            // The issue date comes from DataUtworzenia, the creation date. The print date is the
            // moment of construction.
            this.DataWystawienia = dok.DataUtworzenia.ToString("yyyy-MM-dd");
            // Local time in the current culture's default format, which includes both date and
            // time.
            this.DataWydruku = System.DateTime.Now.ToString();
            this.Numer = dok.Numer;
            this.Trasa = dok.Trasa;
            this.Uwagi = dok.Uwagi;
        }
    }
}
