namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using ObiektyDB;

    /// <summary>
    /// Prezentacja do stanowiska Pz
    /// </summary>
    public class ClMapPz
    {
        /// <summary>
        /// Gets data wystawienia
        /// </summary>
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        /// <summary>
        /// Gets data sprzedaży
        /// </summary>
        [DisplayName("Data_Sprzedazy")]
        public string DataSprzedazy { get; private set; }

        /// <summary>
        /// Gets numer dokumentu
        /// </summary>
        [DisplayName("Numer_PZ")]
        public string Numer { get; private set; }

        /// <summary>
        /// Gets magazyn
        /// </summary>
        [DisplayName("NAZWA_MAGAZYNU")]
        public string NazwaMagazynu { get; private set; }

        /// <summary>
        /// Gets filia
        /// </summary>
        [DisplayName("FILIA")]
        public string Filia { get; private set; }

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
        /// Gets numer fiks
        /// </summary>
        [DisplayName("NR_FIKSX")]
        public string NrFiks { get; private set; }

        /// <summary>
        /// Gets kto wystawił
        /// </summary>
        [DisplayName("wystawil")]
        public string Wystawil { get; private set; }

        /// <summary>
        /// Gets magazyn
        /// </summary>
        [DisplayName("Symbol")]
        public string Symbol { get; private set; }

        /// <summary>
        /// Gets rodzaj dokumentu powiązanego
        /// </summary>
        [DisplayName("Nazwa_dok_pow")]
        public string NazwaDokPowiazanego { get; private set; }

        /// <summary>
        /// Gets faktuta dostawcy
        /// </summary>
        [DisplayName("Faktura_dostawcy")]
        public string FakturaDostawcy { get; private set; }

        /// <summary>
        /// Gets netto wartość w walucie
        /// </summary>
        [DisplayName("NETTO_WALU")]
        public string NettoWaluta { get; private set; }

        /// <summary>
        /// Gets wartość netto w pln
        /// </summary>
        [DisplayName("NETTO")]
        public string Netto { get; private set; }

        /// <summary>
        /// Gets wartość brutto w pln
        /// </summary>
        [DisplayName("BRUTTO")]
        public string Brutto { get; private set; }

        /// <summary>
        /// Gets podatek vat
        /// </summary>
        [DisplayName("VAT")]
        public string Vat { get; private set; }

        /// <summary>
        /// Gets symbol waluty skrócony
        /// </summary>
        [DisplayName("NettoWalu")]
        public string NettoWalutaOpis { get; private set; }

        /// <summary>
        /// Gets kurs
        /// </summary>
        [DisplayName("NettoKurs")]
        public string NettoKurs { get; private set; }

        /// <summary>
        /// Gets kurs
        /// </summary>
        [DisplayName("Kurs")]
        public string Kurs { get; private set; }

        /// <summary>
        /// Gets ilość pozycji
        /// </summary>
        [DisplayName("Ilosc_pozycji")]
        public string IloscPozycji { get; private set; }

        /// <summary>
        /// Gets ilość sztuk
        /// </summary>
        [DisplayName("Ilosc_sztuk")]
        public string IloscSztuk { get; private set; }

        /// <summary>
        /// Gets wartość
        /// </summary>
        [DisplayName("wartosc_pz")]
        public string WartoscPz { get; private set; }

        /// <summary>
        /// Gets uwagi
        /// </summary>
        [DisplayName("uwagi_dyn")]
        public string Uwagi { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClMapPz class.
        /// </summary>
        /// <param name="naglowek">nagłówek pz</param>
        /// <param name="typDokumentu">typ dokumentu</param>
        /// <param name="dynamiczna">dodatkowe informacje do wydruku</param>
        /// <param name="sumaWartoscWgCenZakNettoWWalucie">suma wartości wg. cen zakupu</param>
        /// <param name="sumaWartoscWgCenZakupuNetto">wartość netto wg cen zakupu</param>
        /// <param name="sumaWartoscWgCenZakupuBrutto">wartość brutto wg. cen zakupu</param>
        /// <param name="sumaWartoscVat">wartość vat wg. cen zakupu</param>
        /// <param name="sumaIlosc">suma ilości na dokumencie</param>
        /// <param name="iloscPozycji">ilość pozycji na dokumencie</param>
        public ClMapPz(IPz naglowek, string typDokumentu, string dynamiczna, string sumaWartoscWgCenZakNettoWWalucie, string sumaWartoscWgCenZakupuNetto, string sumaWartoscWgCenZakupuBrutto, string sumaWartoscVat, string sumaIlosc, string iloscPozycji)
        {
            // Both dates come from DataWprowadzenia, so the issue date and the sale date always
            // print the same day.
            this.DataWystawienia = naglowek.DataWprowadzenia.ToString("yyyy-MM-dd");
            this.DataSprzedazy = naglowek.DataWprowadzenia.ToString("yyyy-MM-dd");
            this.Numer = naglowek.Numer;
            this.NazwaMagazynu = naglowek.NrMagazynu;
            this.NazwaNabywcy = naglowek.DaneNabywcy.FNazwa;
            this.AdresNabywcy = naglowek.DaneNabywcy.AdresNabywcy;
            this.NipNabywcy = naglowek.DaneNabywcy.FNip;
            this.NrFiks = naglowek.Fiks;
            this.Wystawil = naglowek.Wystawil;
            this.Symbol = naglowek.Skrot;

            // The type code decides which header value fills the Faktura_dostawcy field: "P" and
            // "PS" use the supplier invoice, "A" and "B" use the linked document number, "4" and
            // "D" use the supplier invoice with no label. Any other code leaves both fields null.
            if (typDokumentu == "P" || typDokumentu == "PS")
            {
                // The label is set only when the dynamic string contains "P". IndexOf is ordinal
                // and case-sensitive, so a lowercase "p" does not count.
                if (dynamiczna.IndexOf("P") != -1)
                {
                    this.NazwaDokPowiazanego = "Faktura dostawcy:";
                }

                this.FakturaDostawcy = naglowek.NrFaktDostawcy;
            }
            else if (typDokumentu == "A" || typDokumentu == "B")
            {
                if (dynamiczna.IndexOf("P") != -1)
                {
                    this.NazwaDokPowiazanego = "Dokument powiązany:";
                }

                this.FakturaDostawcy = naglowek.NumerDokumentuPowiazanego;
            }
            else if (typDokumentu == "4" || typDokumentu == "D")
            {
                this.FakturaDostawcy = naglowek.NrFaktDostawcy;
            }

            // Totals are filled when "P" is absent from the dynamic string. For "PS" they are
            // filled even when "P" is present. Otherwise Netto, Brutto, Vat and NettoWaluta stay
            // null.
            if (dynamiczna.IndexOf("P") == -1 || typDokumentu == "PS")
            {
                // This is set before the currency check, so a PLN document has it cleared again
                // just below.
                this.NettoWaluta = sumaWartoscWgCenZakNettoWWalucie + " " + naglowek.SymbolWaluta;
                // PLN values are joined with two spaces, while the currency value uses one.
                this.Netto = sumaWartoscWgCenZakupuNetto + "  PLN";
                this.Brutto = sumaWartoscWgCenZakupuBrutto + "  PLN";
                this.Vat = sumaWartoscVat + "  PLN";

                // For a PLN document every currency field is blanked, so the template prints no
                // exchange-rate line. NettoKurs is never given a value for other currencies.
                if (naglowek.SymbolWaluta == "PLN")
                {
                    this.NettoWaluta = string.Empty;
                    this.NettoWalutaOpis = string.Empty;
                    this.NettoKurs = string.Empty;
                    this.Kurs = string.Empty;
                }
                else
                {
                    // For example, with SymbolWaluta "EUR" and Kurs 4.3 this prints "1 EUR = 4.3
                    // PLN". The decimal separator follows the current culture.
                    this.Kurs = "1 " + naglowek.SymbolWaluta + " = " + naglowek.Kurs.ToString() + " PLN";
                }
            }

            if (typDokumentu == "PS")
            {
                this.IloscPozycji = iloscPozycji;
                this.IloscSztuk = sumaIlosc;
                // A PLN document shows the PLN net sum, and any other currency shows the net sum
                // in that currency. For example: "1200,00 EUR".
                this.WartoscPz = (naglowek.SymbolWaluta == "PLN" ? sumaWartoscWgCenZakupuNetto : sumaWartoscWgCenZakNettoWWalucie) + " " + naglowek.SymbolWaluta;
            }

            if (typDokumentu == "D")
            {
                // The branch id is printed only for type "D". For all other types Filia stays
                // null.
                this.Filia = naglowek.FiliaId.ToString();
            }

            this.Uwagi = naglowek.Uwagi;
        }
    }
}
