namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using ClObliczenia.Podsumowanie;

    using ObiektyDB;

    /// <summary>
    /// Prezentacja do stanowiska Rw
    /// </summary>
    public class ClMapRw
    {
        /// <summary>
        /// Gets data wystawienia
        /// </summary>
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        /// <summary>
        /// Gets numer dokumentu
        /// </summary>
        [DisplayName("Numer_RW")]
        public string Numer { get; private set; }

        /// <summary>
        /// Gets numer fiks
        /// </summary>
        [DisplayName("NR_FIKSX")]
        public string Fiks { get; private set; }

        /// <summary>
        /// Gets skrót
        /// </summary>
        [DisplayName("Symbol")]
        public string Skrot { get; private set; }

        /// <summary>
        /// Gets suma netto
        /// </summary>
        [DisplayName("RAZEM_LICZBA_NETTO")]
        public string RazemNetto { get; private set; }

        /// <summary>
        /// Gets suma netto słownie
        /// </summary>
        [DisplayName("RAZEM_SLOWNIE")]
        public string RazemNettoSlownie { get; private set; }

        /// <summary>
        /// Gets suma brutto
        /// </summary>
        [DisplayName("RAZEM_LICZBA_BRUTTO")]
        public string RazemBrutto { get; private set; }

        /// <summary>
        /// Gets suma brutto słownie
        /// </summary>
        [DisplayName("RAZEM_SLOWNIE2")]
        public string RazemBruttoSlownie { get; private set; }

        /// <summary>
        /// Gets uwagi
        /// </summary>
        [DisplayName("uwagi_dyn")]
        public string Uwagi { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapRw class.
        /// </summary>
        /// <param name="dok">nagłówek dokumentu</param>
        /// <param name="podsumownie">podsumowanie dokumentu</param>
        public ClMapRw(ClDaneDokumentSp dok, ClPodsumowanie podsumownie)
        {
            // Any null argument throws here, because the header and the summary are both
            // dereferenced without checks.
            this.DataWystawienia = dok.DataWystawienia.ToString("yyyy-MM-dd");
            this.Numer = dok.Numer;
            this.Fiks = dok.Fiks;
            this.Skrot = dok.Skrot;
            this.Uwagi = dok.Uwagi;
            // The "słownie" fields get the bare number with no currency suffix. The template turns
            // that number into words, so it must stay a plain number.
            this.RazemNetto = podsumownie.SumaCalkowita.WartoscNettoLubJest.ToString() + " PLN";
            // The number uses culture-default formatting with no thousands grouping, unlike the
            // "### ##0.00" format used in ClMapZd.
            this.RazemNettoSlownie = podsumownie.SumaCalkowita.WartoscNettoLubJest.ToString();
            this.RazemBrutto = podsumownie.SumaCalkowita.WartoscBruttoLubKorekta.ToString() + " PLN";
            this.RazemBruttoSlownie = podsumownie.SumaCalkowita.WartoscBruttoLubKorekta.ToString();
        }
    }
}
