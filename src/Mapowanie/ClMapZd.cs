namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using ClObliczenia.Podsumowanie;
    using ObiektyDB;

    /// <summary>
    /// Prezentacja do stanowiska Zd
    /// </summary>
    public class ClMapZd
    {
        /// <summary>
        /// Gets data wystawienia
        /// </summary>
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        /// <summary>
        /// Gets numer dokumentu
        /// </summary>
        [DisplayName("ZD")]
        public string Numer { get; private set; }

        /// <summary>
        /// Gets nazwa dostawcy
        /// </summary>
        [DisplayName("Nazwa_dostawcy")]
        public string NazwaDostawcy { get; private set; }

        /// <summary>
        /// Gets adres dostawcy
        /// </summary>
        [DisplayName("Adres_dostawcy")]
        public string AdresDostawcy { get; private set; }

        /// <summary>
        /// Gets nip dostawcy
        /// </summary>
        [DisplayName("NIP_Dostawcy")]
        public string NipDostawcy { get; private set; }

        /// <summary>
        /// Gets kto wystawił
        /// </summary>
        [DisplayName("wystawil")]
        public string Wystawil { get; private set; }

        /// <summary>
        /// Gets magazyn
        /// </summary>
        [DisplayName("Symbol")]
        public string Skrot { get; private set; }

        /// <summary>
        /// Gets faktura dostawcy
        /// </summary>
        [DisplayName("Faktura_dostawcy")]
        public string NrFaktDostawcy { get; private set; }

        /// <summary>
        /// Gets magazyn XL
        /// </summary>
        [DisplayName("Magazyn")]
        public string NrMagazynu { get; private set; }

        /// <summary>
        /// Gets wartość netto
        /// </summary>
        [DisplayName("Wartosc_netto")]
        public string WartoscNetto { get; private set; }

        /// <summary>
        /// Gets wartość brutto
        /// </summary>
        [DisplayName("Wartosc_brutto")]
        public string WartoscBrutto { get; private set; }

        /// <summary>
        /// Gets wartość vat
        /// </summary>
        [DisplayName("VAT")]
        public string WartoscVat { get; private set; }

        /// <summary>
        /// Gets uwagi
        /// </summary>
        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }
        
        /// <summary>
        /// Gets or sets sposób płatności
        /// </summary>
        [DisplayName("SposobPlatnosci")]
        public string SposobPlatnosci { get; set; }

        /// <summary>
        /// Initializes a new instance of the ClMapZd class.
        /// </summary>
        /// <param name="dok">nagłówek dokumentu</param>
        /// <param name="podsum">podsumowanie dokumentu</param>
        /// <param name="czySposobPlatnosci">czy wydrukować sposób płatności</param>
        public ClMapZd(ClDaneDokumentSp dok, ClPodsumowanie podsum, bool czySposobPlatnosci)
        {
            this.DataWystawienia = dok.DataWystawienia.ToString("yyyy-MM-dd");
            this.Numer = dok.Numer;
            // The supplier fields read DaneNabywcy, the buyer data on the header, because an order
            // to a supplier stores the supplier there.
            this.NazwaDostawcy = dok.DaneNabywcy.FNazwa;
            this.AdresDostawcy = dok.DaneNabywcy.AdresNabywcy;
            this.NipDostawcy = dok.DaneNabywcy.FNip;
            this.Wystawil = dok.Wystawil;
            this.Skrot = dok.Skrot;
            this.NrFaktDostawcy = dok.NrFaktDostawcy;
            this.NrMagazynu = dok.NrMagazynu;
            this.Uwagi = dok.Uwagi;

            // "### ##0.00" groups thousands with a literal space and keeps two decimals. For
            // example, 1234.5 becomes "1 234.50", using the culture's decimal separator, and 0
            // becomes "0.00".
            this.WartoscNetto = podsum.SumaCalkowita.WartoscNettoLubJest.ToString("### ##0.00") + " PLN";
            this.WartoscBrutto = podsum.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ##0.00") + " PLN";
            this.WartoscVat = podsum.SumaCalkowita.WartoscVatLubWinnoByc.ToString("### ##0.00") + " PLN";
            // When the option is off, SposobPlatnosci stays null. It is the only property with a
            // public setter, so a caller can fill it later.
            if (czySposobPlatnosci)
            {
                this.SposobPlatnosci = "Platne: " + dok.SposobPlatnosciNazwa + "       Termin płatności: " + dok.TerminPlatnosci.ToString("yyyy-MM-dd");
            }
        }
    }
}
