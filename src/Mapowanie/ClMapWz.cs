namespace SelroTro.ClSwDb.Mapowanie
{
    using System;
    using System.ComponentModel;
    using ObiektyDB;

    /// <summary>
    /// Prezentacja do stanowiska Wz1, Wz2, Wz3, Wz6
    /// </summary>
    internal class ClMapWz
    {
        /// <summary>
        /// Gets numer dokumentu
        /// </summary>
        public string Numer { get; private set; }

        /// <summary>
        /// Gets nazwa dokumentu
        /// </summary>
        [DisplayName("NAZWA_WZ")]
        public string NazwaDokumentu { get; private set; }

        /// <summary>
        /// Gets stan wydruku czy k czy o
        /// </summary>
        [DisplayName("Stan_wydruku")]
        public string StanWydruku { get; private set; }

        /// <summary>
        /// Gets kto wystawił
        /// </summary>
        [DisplayName("wystawil")]
        public string Wystawil { get; private set; }

        /// <summary>
        /// Gets skrót
        /// </summary>
        [DisplayName("Symbol")]
        public string Skrot { get; private set; }

        /// <summary>
        /// Gets numer FIKS
        /// </summary>
        [DisplayName("NR_FIKS")]
        public string Fiks { get; private set; }

        /// <summary>
        /// Gets numer dokumentu powiązanego
        /// </summary>
        [DisplayName("ZM_PZ_2")]
        public string NumerDokumentuPowiazanego { get; private set; }

        /// <summary>
        /// Gets czy wypelnione czy null
        /// </summary>
        [DisplayName("ZM_PZ_1")]
        public string NumerDokumentuPowiazanegoNazwaPola { get; private set; }

        /// <summary>
        /// Gets data wprowadzenia dokumentu
        /// </summary>
        [DisplayName("Data_Wystaw")]
        public string DataWprowadzenia { get; private set; }

        /// <summary>
        /// Gets data wydania dokumentu
        /// </summary>
        [DisplayName("Data_Wydania")]
        public string DataWydania { get; private set; }

        /// <summary>
        /// Gets faktura dostawcy
        /// </summary>
        [DisplayName("ZM_FA_DOST_2")]
        public string NrFaktDostawcy { get; private set; }

        /// <summary>
        /// Gets numer dla wydruk numeru dokumentu
        /// </summary>
        [DisplayName("Numer_WZ")]
        public string NumerNrFaktDostawcy { get; private set; }

        /// <summary>
        /// Gets czy wypelnione czy null
        /// </summary>
        [DisplayName("ZM_FA_DOST_1")]
        public string NrFaktDostawcyNazwaPola { get; private set; }

        /// <summary>
        /// Gets nr magazynu
        /// </summary>
        [DisplayName("NAZWA_MAGAZYNU")]
        public string NrMagazynu { get; private set; }

        /// <summary>
        /// Gets nabywca
        /// </summary>
        [DisplayName("Nazwa_nabywcy")]
        public string NazwaNabywcy { get; private set; }

        /// <summary>
        /// Gets adres nabywcy
        /// </summary>
        [DisplayName("Adres_Nabywcy")]
        public string AdresNabywcy { get; private set; }

        /// <summary>
        /// Gets nip nabywcy
        /// </summary>
        [DisplayName("NIP_Nabywcy")]
        public string NipNabywcy { get; private set; }

        /// <summary>
        /// Gets trasa kod
        /// </summary>
        [DisplayName("ZM_TRASA_2")]
        public string TrasaKod { get; private set; }

        /// <summary>
        /// Gets trasa nazwa pola
        /// </summary>
        [DisplayName("ZM_TRASA_1")]
        public string TrasaNazwaPola { get; private set; }

        /// <summary>
        /// Gets kod kreskowy dok mag lub sp
        /// </summary>
        [DisplayName("kod_kreskowy_128")]
        public string KodKreskowy { get; private set; }

        /// <summary>
        /// Gets path do pliku jpg logo dla dokumentów specjalnych
        /// </summary>
        [DisplayName("LOGO")]
        public string Logo { get; private set; }

        /// <summary>
        /// Gets suma  towarów na WZ not Faktura WB czy WD
        /// </summary>
        [DisplayName("RAZEM_LICZBA")]
        public string RazemLiczba { get; private set; }

        /// <summary>
        /// Gets podsumowanie słownie do faktury RAZEM_LICZBA|PLN
        /// </summary>
        [DisplayName("razem_slownie")]
        public string RazemSlownie { get; private set; }

        /// <summary>
        /// Gets czy adres dostawy cy czy pusty
        /// </summary>
        [DisplayName("ADRES_DOSTAWY")]
        public string AdresDostawy { get; private set; }

        /// <summary>
        /// Gets adres dostawy cy czy pusty
        /// </summary>
        [DisplayName("ADRES_DOSTAWY_VAL")]
        public string AdresDostawyVal { get; private set; }

        /// <summary>
        /// Gets uwagi
        /// </summary>
        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapWz class.
        /// </summary>
        /// <param name="naglowek">nagłówek wz</param>
        /// <param name="orygKopia">oryginał czy kopia</param>
        /// <param name="typDokumentu">typ dokumentu mag</param>
        /// <param name="czyLogo">wykorzystać logo dla WB lub WD</param>
        /// <param name="czyTrasa">czy wydrukować trasę</param>
        /// <param name="czyDrukujGodzinaWz">czy drukować godzinę wydania w dokumencie wz</param>
        /// <param name="adresDostawyNaWz">czy drukować adres dostawy</param>
        /// <param name="czyWystawil">czy wystawił</param>
        /// <param name="czyOdbiorOsobisty">Czy drukować uwagę o odbiorze osobistym</param>
        public ClMapWz(ClDaneDokumentMag naglowek, string orygKopia, string typDokumentu, bool czyLogo, bool czyTrasa, bool czyDrukujGodzinaWz, bool adresDostawyNaWz, bool czyWystawil, bool czyOdbiorOsobisty)
        {
            this.Numer = naglowek.Numer;
            // Types "W", "WB", "WR", "WD" and "V" print as an outbound issue, and "C" prints as a
            // shortfall. Any other type leaves NAZWA_WZ null.
            if (typDokumentu == "W" || typDokumentu == "WB" || typDokumentu == "WR" || typDokumentu == "WD" || typDokumentu == "V")
            {
                this.NazwaDokumentu = "Wydanie towaru na zewnątrz";
            }
            else if (typDokumentu == "C")
            {
                this.NazwaDokumentu = "Braki w dostawie";
            }

            this.NazwaNabywcy = naglowek.DaneNabywcy.FNazwa;
            this.AdresNabywcy = naglowek.DaneNabywcy.AdresNabywcy;
            this.NipNabywcy = naglowek.DaneNabywcy.FNip;
            // When the issuer is hidden, a dotted line is printed for a handwritten signature.
            this.Wystawil = czyWystawil ? naglowek.Wystawil : ".......................";
            this.Skrot = naglowek.Skrot;
            this.Fiks = naglowek.Fiks;
            this.DataWprowadzenia = naglowek.DataWprowadzenia.ToString("yyyy-MM-dd");
            // With the time option on, the full date and time are printed in the culture's default
            // format. Otherwise only the date is printed, as yyyy-MM-dd.
            this.DataWydania = czyDrukujGodzinaWz ? naglowek.DataWprowadzenia.ToString() : naglowek.DataWprowadzenia.ToString("yyyy-MM-dd");
            // Numer_WZ carries the document number despite the property's name.
            this.NumerNrFaktDostawcy = naglowek.Numer;
            this.NrMagazynu = naglowek.NrMagazynu;
            // The route fields start empty rather than null, so the template label disappears when
            // czyTrasa is false.
            this.TrasaKod = string.Empty;
            this.TrasaNazwaPola = string.Empty;

            if (czyTrasa)
            {
                this.TrasaNazwaPola = "Trasa :";
                this.TrasaKod = naglowek.TrasaKod;
            }

            // Only "O" counts as an original, and any other value prints as a copy. The original
            // carries the sales barcode and the copy carries the warehouse barcode.
            if (orygKopia == "O")
            {
                this.StanWydruku = "ORYGINAŁ";
                this.KodKreskowy = naglowek.KodKreskowySp;
            }
            else
            {
                this.StanWydruku = "KOPIA";
                this.KodKreskowy = naglowek.KodKreskowyMag;
            }

            if (czyLogo)
            {
                this.Logo = "Logo.jpg";
            }

            // These are reset to empty so that only type "C" shows the supplier invoice and the PZ
            // link.
            this.NumerDokumentuPowiazanego = string.Empty;
            this.NrFaktDostawcy = string.Empty;
            this.NumerDokumentuPowiazanegoNazwaPola = string.Empty;
            this.NrFaktDostawcyNazwaPola = string.Empty;

            if (typDokumentu == "C")
            {
                this.NrFaktDostawcyNazwaPola = "Faktura dostawcy:";
                this.NumerDokumentuPowiazanegoNazwaPola = "PZ:";
                this.NrFaktDostawcy = naglowek.NrFaktDostawcy;
                this.NumerDokumentuPowiazanego = naglowek.NumerDokumentuPowiazanego;
            }

            this.AdresDostawy = string.Empty;
            this.AdresDostawyVal = string.Empty;

            // Both the print flag and a non-null delivery address are required. Without the null
            // check, a missing address would throw when AdresNabywcy is read.
            if (adresDostawyNaWz && naglowek.AdresDostawy != null)
            {
                this.AdresDostawy = "ADRES DOSTAWY:";
                this.AdresDostawyVal = naglowek.AdresDostawy.AdresNabywcy;
            }

            this.Uwagi = naglowek.Uwagi;

            if (naglowek.CzyOdbiorOsobisty && czyOdbiorOsobisty)
            {
                // The note is added only when the document is marked for personal collection and
                // the caller enables it. A null Uwagi concatenates as empty, so the result starts
                // with a newline.
                this.Uwagi += Environment.NewLine + "ODBIÓR OSOBISTY";
            }
        }

        /// <summary>
        /// Dajemy podsumowanie
        /// </summary>
        /// <param name="podsumowanie">decimal</param>
        /// <param name="symbol">symbol waluty np. PLN</param>
        /// <param name="typDokumentu">typ dokumentu magazynowego ex. WB</param>
        public void AktualizujSuma(decimal podsumowanie, string symbol, string typDokumentu)
        {
            // There are two forms: "123.45 PLN" for display, and "123.45|PLN" with a pipe
            // separator for the words field.
            string sumaDlaWz = podsumowanie.ToString() + " " + symbol;
            string sumaDlaFa = podsumowanie.ToString() + "|" + symbol;

            // For "WB" the amount is hidden: the displayed total is empty and the words field gets
            // "0".
            if (typDokumentu == "WB")
            {
                sumaDlaWz = string.Empty;
                sumaDlaFa = "0";
            }

            this.RazemLiczba = sumaDlaWz;
            this.RazemSlownie = sumaDlaFa;
        }
    }
}
