namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using ObiektyDB;

    /// <summary>
    /// Prezentacja do stanowisk S2 i S8
    /// </summary>
    public class ClMapS2MapS8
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
        [DisplayName("Numer_LZ")]
        public string Numer { get; private set; }

        /// <summary>
        /// Gets trasa konkretna
        /// </summary>
        [DisplayName("trasa")]
        public string Trasa { get; private set; }

        /// <summary>
        /// Gets kierowca
        /// </summary>
        [DisplayName("Kierowca")]
        public string Kierowca { get; private set; }

        /// <summary>
        /// Gets kod kreskowy
        /// </summary>
        [DisplayName("kod_kreskowy_128")]
        public string KodKreskowy { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapS2MapS8 class.
        /// </summary>
        /// <param name="dok">nagłówek dokumentu</param>
        public ClMapS2MapS8(ClDaneDokumentMagWewS2DaneS7DaneS8 dok)
        {
            // The issue date is day-only, while the print date includes the time in the current
            // culture's format.
            this.DataWystawienia = dok.DataWystawienia.ToString("yyyy-MM-dd");
            // Taken when the object is built, so it changes on every print, including reprints.
            this.DataWydruku = System.DateTime.Now.ToString();
            this.Numer = dok.Numer;
            this.Trasa = dok.Trasa;
            this.Kierowca = dok.Kierowca;
            this.KodKreskowy = dok.KodKreskowy;
        }
    }
}
