namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using ObiektyDB;

    /// <summary>
    /// Prezentacja do stanowiska S6
    /// </summary>
    public class ClMapS6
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
        /// Gets numer dokumentu
        /// </summary>
        [DisplayName("Numer_LPK")]
        public string Numer { get; private set; }

        /// <summary>
        /// Gets numer listy wysyłkowej palet
        /// </summary>
        [DisplayName("LP_NUMER")]
        public string NumerLp { get; private set; }

        /// <summary>
        /// Gets data do której lp jest aktualna
        /// </summary>
        [DisplayName("z_dnia")]
        public string ZDnia { get; private set; }

        /// <summary>
        /// Gets trasa konkretna
        /// </summary>
        [DisplayName("trasa")]
        public string Trasa { get; private set; }

        /// <summary>
        /// Gets opis
        /// </summary>
        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapS6 class.
        /// </summary>
        /// <param name="dok">nagłówek dokumentu</param>
        public ClMapS6(ClDaneLpRynek dok)
        {
            // Two dates are printed: when this document was created (DataUtworzenia) and the date
            // from the related list (DataUtworzeniaDo, shown as z_dnia).
            this.DataWystawienia = dok.DataUtworzenia.ToString("yyyy-MM-dd");
            this.DataWydruku = System.DateTime.Now.ToString();
            this.Numer = dok.Numer;
            // LP_NUMER takes NumerDo, not Numer, so the linked list number appears alongside this
            // document's own number.
            this.NumerLp = dok.NumerDo;
            this.ZDnia = dok.DataUtworzeniaDo.ToString("yyyy-MM-dd");
            this.Trasa = dok.Trasa;
            this.Uwagi = dok.Uwagi;
        }
    }
}
