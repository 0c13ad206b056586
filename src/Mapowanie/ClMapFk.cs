/*
 * Builds the printable header of an invoice or correction from a ClDaneDokumentSp header, turning
 * dates, amounts and flags into strings. Each string is exposed under a DisplayName label such as
 * FAKTURA_KOREKTA. All the work happens in the constructor, in a fixed order: later steps
 * overwrite earlier ones. Historical buyer data replaces current buyer data, and zamiastOrygKopia
 * replaces the original/copy text. For typDokumentu "KW" it also fetches PLN totals through
 * SvDb.SvFactory.DajTabeleVat. Several fields stay null unless their flag or document type selects
 * them: Logo, FakturaDostawcy, the rate fields, ProtokolZwrotu and SposobPlatnosci.
 */
namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

    /// <summary>
    /// Mapowanie danych z obiektu nagłówka dla faktury używane do wydruków.
    /// </summary>
    public class ClMapFk
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; set; }

        [DisplayName("Data_Sprzedazy")]
        public string DataSprzedazy { get; set; }

        [DisplayName("FAKTURA_KOREKTA")]
        public string Numer { get; set; }

        public string NazwaDokumentu { get; set; }

        [DisplayName("Nazwa_nabywcy")]
        public string NazwaNabywcy { get; set; }

        [DisplayName("Adres_Nabywcy")]
        public string AdresNabywcy { get; set; }

        [DisplayName("NIP_Nabywcy")]
        public string NipNabywcy { get; set; }

        [DisplayName("LOGO")]
        public string Logo { get; set; }

        [DisplayName("Platne")]
        public string Platne { get; set; }

        [DisplayName("Termin_platnosci")]
        public string TerminPlatnosci { get; set; }

        [DisplayName("Stan_wydruku")]
        public string StanWydruku { get; set; }

        [DisplayName("Fakture_wystawil")]
        public string Wystawil { get; set; }

        [DisplayName("Symbol")]
        public string Skrot { get; set; }

        [DisplayName("Nr_fiks")]
        public string Fiks { get; set; }

        [DisplayName("Korekta_Tytulem")]
        public string KorektaTytul { get; set; }

        [DisplayName("FAKTURA_VAT")]
        public string DoFaktury { get; set; }

        [DisplayName("DATA_FA")]
        public string DoFakturyData { get; set; }

        /// <summary>
        /// Holds the same value as Wystawil under a second label; the constructor copies it after
        /// Wystawil is set.
        /// </summary>
        [DisplayName("WYSTAWIL")]
        public string Wystawil2 { get; set; }

        [DisplayName("KOREKTA_LICZBA")]
        public string RazemLiczba { get; set; }

        [DisplayName("RAZEM_SLOWNIE")]
        public string RazemSlownie { get; set; }

        [DisplayName("Faktura_Dostawcy")]
        public string FakturaDostawcy { get; set; }

        /// <summary>
        /// Wartość netto wszystkich pozycji
        /// </summary>
        [DisplayName("Wartosc_netto")]
        public string SumaWartoscNetto { get; set; }

        /// <summary>
        /// Wartość brutto wszystkich pozycji
        /// </summary>
        [DisplayName("Wartosc_brutto")]
        public string SumaWartoscBrutto { get; set; }

        /// <summary>
        /// Wartość podatku VAT wszystkich pozycji
        /// </summary>
        [DisplayName("VAT")]
        public string SumaWartoscVat { get; set; }

        [DisplayName("tabela")]
        public string TabelaNbp { get; set; }

        [DisplayName("kurs")]
        public string Kurs { get; set; }

        [DisplayName("dataKurs")]
        public string DataObowiazywaniaKursu { get; set; }

        [DisplayName("nettoPln")]
        public string NettoPln { get; set; }

        [DisplayName("vatPln")]
        public string VatPln { get; set; }

        [DisplayName("bruttoPln")]
        public string BruttoPln { get; set; }

        /// <summary>
        /// Uwagi and the fields from DokspId to KsefNumer have private setters, so only the
        /// constructor fills them.
        /// </summary>
        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        /// <summary>
        /// Pozostawiony do ewentualnego użycia w wydrukach.
        /// </summary>
        [DisplayName("Podpis")]
        public string PodpisKlienta { get; set; }

        /// <summary>
        /// Pozostawiony do ewentualnego użycia w wydrukach.
        /// </summary>
        [DisplayName("Podpis1")]
        public string PodpisKlientaTekst { get; set; }

        [DisplayName("Protokol")]
        public string ProtokolZwrotu { get; set; }

        [DisplayName("SposobPlatnosci")]
        public string SposobPlatnosci { get; set; }

        [DisplayName("DokspId")]
        public string DokspId { get; private set; }

        [DisplayName("Rodzaj")]
        public string Rodzaj { get; private set; }

        [DisplayName("KsefUrl")]
        public string KsefUrl { get; private set; }

        [DisplayName("KsefNumer")]
        public string KsefNumer { get; private set; }

        /// <summary>
        /// Mapuje na format danych oczekiwany przez wydruki.
        /// </summary>
        public ClMapFk(ClDaneDokumentSp naglowek, string orygKopia, string zamiastOrygKopia, bool czyLogo, string sumaCalkowitaBrutto, string sumaCalkowitaNetto, string sumaCalkowitaVat, string typDokumentu, bool czyPodpisCs, bool czyProtokolZwrotu, bool czySposobPlatnosciCs)
        {
            this.DataWystawienia = naglowek.DataWystawienia.ToString("yyyy-MM-dd");
            // The sale date is not read separately; it is a copy of the already formatted issue
            // date.
            this.DataSprzedazy = this.DataWystawienia;
            this.Numer = naglowek.Numer;
            this.DokspId = naglowek.DokspId.ToString();
            this.Rodzaj = naglowek.Rodzaj;
            this.KsefUrl = naglowek.KsefUrl;
            this.KsefNumer = naglowek.KsefNumer;
            // NazwaDokumentu is always an empty string here; callers may set it later through its
            // public setter.
            this.NazwaDokumentu = string.Empty;
            this.NazwaNabywcy = naglowek.DaneNabywcy.FNazwa;
            this.AdresNabywcy = naglowek.DaneNabywcy.AdresNabywcy;
            this.NipNabywcy = naglowek.DaneNabywcy.FNip;

            // Zmiana wpływa na wydruk
            if (orygKopia == "E") this.StanWydruku = "";
            else this.StanWydruku = orygKopia == "O" ? "ORYGINAŁ" : "KOPIA";

            // By this point StanWydruku is empty for "E", ORYGINAŁ for "O" and KOPIA for any other
            // value. A non-empty zamiastOrygKopia then replaces all three.
            if (!string.IsNullOrEmpty(zamiastOrygKopia))
            {
                this.StanWydruku = zamiastOrygKopia;
            }

            if (czyLogo)
            {
                // When czyLogo is false, Logo stays null rather than empty.
                this.Logo = "Logo.jpg";
            }

            // The buyer fields were first filled from DaneNabywcy. When historical buyer data
            // exists, it overwrites them, so those values are the ones printed.
            if (naglowek.HistoryczneDaneNabywcy != null)
            {
                this.NazwaNabywcy = naglowek.HistoryczneDaneNabywcy.FNazwa;
                this.AdresNabywcy = naglowek.HistoryczneDaneNabywcy.AdresNabywcy;
                this.NipNabywcy = naglowek.HistoryczneDaneNabywcy.FNip;
            }

            this.Platne = naglowek.SposobPlatnosciNazwa;
            this.TerminPlatnosci = naglowek.TerminPlatnosci.ToString("yyyy-MM-dd");
            this.Wystawil = naglowek.Wystawil;
            this.Skrot = naglowek.Skrot;
            this.Fiks = naglowek.Fiks;
            this.KorektaTytul = naglowek.TytulKorekty;

            // Only for typDokumentu "{" is the related number extended with the supplier's number,
            // and only then is FakturaDostawcy set. For example, "A1" and "B2" give "A1 / B2".
            // Otherwise FakturaDostawcy stays null.
            if (typDokumentu == "{")
            {
                this.DoFaktury = naglowek.NumerDokumentuPowiazanego + " / " + naglowek.NumerFaktDostPow;
                this.FakturaDostawcy = naglowek.NrFaktDostawcy;
            }
            else
            {
                this.DoFaktury = naglowek.NumerDokumentuPowiazanego;
            }

            this.DoFakturyData = naglowek.DataWystawieniaPowiazanego.ToString("yyyy-MM-dd");
            // This must run after Wystawil is assigned above, or it would copy null.
            this.Wystawil2 = this.Wystawil;
            // The amount and currency are joined by a space for the figure and by "|" for
            // RazemSlownie. With "100,00" and "PLN" this gives "100,00 PLN" and "100,00|PLN".
            this.RazemLiczba = sumaCalkowitaBrutto + " " + naglowek.SymbolWaluta;
            this.RazemSlownie = sumaCalkowitaBrutto + "|" + naglowek.SymbolWaluta;
            this.SumaWartoscBrutto = sumaCalkowitaBrutto;
            this.SumaWartoscNetto = sumaCalkowitaNetto;
            this.SumaWartoscVat = sumaCalkowitaVat;

            // Kurs waluty obcej
            if (typDokumentu == "KW")
            {
                // The PLN totals come from the VAT table summary for this DokspId as a tuple of
                // net, VAT and gross. The rate fields are filled only for "KW"; other types leave
                // them null.
                SvDb.Naglowek.SvTabelaVat obiektTabeliVat = SvDb.SvFactory.DajTabeleVat();
                System.Tuple<decimal, decimal, decimal> sumyNaglowka = obiektTabeliVat.ZwrocPodsumowanieZTabeliVat(naglowek.DokspId);

                this.TabelaNbp = "Tabela: " + naglowek.NumerTabeli;
                // The rate is shown with four decimal places, and the publication date uses dots
                // instead of dashes.
                this.Kurs = "Kurs: " + naglowek.Kurs.ToString("### ### ##0.0000");
                this.DataObowiazywaniaKursu = naglowek.DataPublikacji.ToString("yyyy.MM.dd");

                // A zero net total in the summary is the signal to compute the PLN amounts from
                // the header's own Kurs, Netto and Vat through ClObliczeniaKurs.
                if (sumyNaglowka.Item1 == 0)
                {
                    ClObliczenia.ClObliczeniaKurs obliczenia = new ClObliczenia.ClObliczeniaKurs(naglowek.Kurs, naglowek.Netto, naglowek.Vat);
                    this.NettoPln = obliczenia.Netto.ToString("### ### ##0.00");
                    this.VatPln = obliczenia.Vat.ToString("### ### ##0.00");
                    this.BruttoPln = obliczenia.Brutto.ToString("### ### ##0.00");
                }
                else
                {
                    // Otherwise the summary's three items are used directly as net, VAT and gross,
                    // each with two decimal places.
                    this.NettoPln = sumyNaglowka.Item1.ToString("### ### ##0.00");
                    this.VatPln = sumyNaglowka.Item2.ToString("### ### ##0.00");
                    this.BruttoPln = sumyNaglowka.Item3.ToString("### ### ##0.00");
                }
            }

            this.Uwagi = naglowek.Uwagi;

            // Protokół przyjęcia zwrotu lub reklam towaru
            if (typDokumentu == "T" & czyProtokolZwrotu)
            {
                // Set only when typDokumentu is "T" and czyProtokolZwrotu is true; in every other
                // case ProtokolZwrotu stays null. The text starts with blank lines so it appears
                // below the preceding content.
                this.ProtokolZwrotu = System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine + "Protokół przyjęcia zwrotu towaru lub reklamacji towaru" + System.Environment.NewLine + System.Environment.NewLine +
                    "Potwierdzam przyjęcie na magazyn handlowy towarów wynikających ze zwrotu numer ZP ........ " + System.Environment.NewLine + "dotyczącego paragonu PG ........ " + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine +
                    "      .....................................                                                                              ................................." + System.Environment.NewLine + "  Czytelny podpis przyjmującego towar handlowy (sprzedawcy)             Czytelny podpis oddającego towar (nabywcy)" + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine +
                    "Podstawa prawna: art. 29 ustawy z 11.03.2011 o podatku od towarów i usług - DZ. U. z 2011 r. nr. 177 poz. 1054 ost. zm. DZ. U. z 2013 poz. 35 oraz &3 rozporządzenia MF z 14.03.2013 w sprawie kas rejestrujących - DZ. U. z 2013 r. poz. 363 wprowadzające zmiany od 1.10.2013 roku odnośnie prowadzenia ewidencji zwrotów oraz protokołów przyjęcia zwrotu towaru lub reklamacji albo usługi";
            }

            // Podpis pod zasięgiem faktury
            this.PodpisKlienta = string.Empty;
            this.PodpisKlientaTekst = string.Empty;
            // Both signature fields default to empty strings, never null. They get the dotted line
            // and the caption only when czyPodpisCs is true.
            if (czyPodpisCs)
            {
                this.PodpisKlienta = "...............";
                this.PodpisKlientaTekst = "Podpis klienta";
            }

            if (czySposobPlatnosciCs)
            {
                // Stays null unless czySposobPlatnosciCs is true. It combines the payment method
                // and the due date that Platne and TerminPlatnosci already hold separately into
                // one line.
                this.SposobPlatnosci = "Platne: " + naglowek.SposobPlatnosciNazwa + "       Termin płatności: " + naglowek.TerminPlatnosci.ToString("yyyy-MM-dd");
            }
        }
    }
}
