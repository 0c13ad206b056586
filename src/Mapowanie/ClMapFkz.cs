/*
 * Builds the printable header for an invoice from a ClDaneDokumentSp header, all within the
 * constructor. typDokumentu "@N" and "@D" switch several texts: the transfer wording, the
 * original/copy labels, the zero-rate note and the trailing separator of RazemWaluta. The total is
 * computed here from the net and VAT sums passed in, not read from the header. Correction numbers
 * come in as a list and are flattened into Tytul.
 */
namespace SelroTro.ClSwDb.Mapowanie
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

    public class ClMapFkz
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Numer_FV")]
        public string Numer { get; private set; }

        [DisplayName("Nazwa_nabywcy")]
        public string NazwaNabywcy { get; private set; }

        [DisplayName("Adres_Nabywcy")]
        public string NazwaAdres { get; private set; }

        [DisplayName("NIP_Nabywcy")]
        public string NipNabywcy { get; private set; }

        [DisplayName("Platne")]
        public string SposobPlatnosci { get; private set; }

        [DisplayName("Termin_platnosci")]
        public string TerminPlatnosci { get; private set; }

        [DisplayName("Stan_wydruku")]
        public string StanWydruku { get; private set; }

        [DisplayName("zr")]
        public string NumerZr { get; private set; }

        [DisplayName("Uzytkownik")]
        public string Wystawil { get; private set; }

        [DisplayName("Symbol")]
        public string Skrot { get; private set; }

        [DisplayName("Nr_fiks")]
        public string Fiks { get; private set; }

        [DisplayName("NR_TRASY")]
        public string TrasaKod { get; private set; }

        [DisplayName("Stawka")]
        public string Stawka { get; private set; }

        [DisplayName("Razem_liczbowo")]
        public string Razem { get; private set; }

        [DisplayName("RAZEM_SLOWNIE")]
        public string RazemWaluta { get; private set; }

        [DisplayName("Tytul")]
        public string Tytul { get; private set; }

        [DisplayName("Numer_FA")]
        public string NumerFaDlaFkzs { get; private set; }

        [DisplayName("z_dnia")]
        public string DataWystawieniaFaDlaFkzs { get; private set; }

        /// <summary>
        /// Źródłem tej zmiennej jest informacja na pozycji.
        /// </summary>
        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        /// <summary>
        /// Metoda mapująca parametry dla faktury zmiennej.
        /// </summary>
        /// <param name="dok">Dokument nagłówek.</param>
        /// <param name="orygKopia">Oryginał - kopia.</param>
        /// <param name="typDokumentu">Typ dokumentu.</param>
        /// <param name="nrKorekty">Numer korekty (wykorzystywane w pliku FA).</param>
        /// <param name="podsumCalkVat">Podsumowanie wszystkich wartości VAT wydruku.</param>
        /// <param name="podsumCalkNetto">Podsumowanie wszystkich wartości Netto wydruku.</param>
        /// <param name="dataWystawieniaDlaFkzs">Data wystawienia faktury.</param>
        public ClMapFkz(ClDaneDokumentSp dok, string orygKopia, string typDokumentu, List<string> nrKorekty, decimal podsumCalkVat, decimal podsumCalkNetto, System.DateTime dataWystawieniaDlaFkzs)
        {
            this.DataWystawienia = dok.DataWystawienia.ToString("yyyy-MM-dd");
            this.Numer = dok.Numer;
            this.NazwaNabywcy = dok.DaneNabywcy.FNazwa;
            this.NazwaAdres = dok.DaneNabywcy.AdresNabywcy;
            this.NipNabywcy = dok.DaneNabywcy.FNip;
            this.SposobPlatnosci = dok.SposobPlatnosciNazwa;

            // ToUpper makes the match case-insensitive. Because of the short-circuit &&,
            // SposobPlatnosciNazwa is only dereferenced when the type is "@N" or "@D". "@N" keeps
            // the name and appends " / transfer", while "@D" replaces it with "transfer".
            if ((typDokumentu == "@N") && (dok.SposobPlatnosciNazwa.ToUpper().Contains("PRZELEW")))
            {
                this.SposobPlatnosci = dok.SposobPlatnosciNazwa + " / transfer";
            }
            else if ((typDokumentu == "@D") && (dok.SposobPlatnosciNazwa.ToUpper().Contains("PRZELEW")))
            {
                this.SposobPlatnosci = "transfer";
            }

            this.TerminPlatnosci = dok.TerminPlatnosci.ToString("yyyy-MM-dd");
            // For "O", "@D" gets ORYGINAL and every other type gets ORYGINAŁ. For any other value,
            // "@N" gets KOPIA/COPY, "@D" gets KOPIE and the rest get KOPIA.
            this.StanWydruku = orygKopia == "O" ? (typDokumentu == "@D" ? "ORYGINAL" : "ORYGINAŁ") : (typDokumentu == "@N" ? "KOPIA/COPY" : typDokumentu == "@D" ? "KOPIE" : "KOPIA");

            // These overrides run after the table above, so "E" always prints nothing and "A"
            // always prints DOKUMENT_ANULOWANY, whatever the type.
            if (orygKopia == "E")
            {
                this.StanWydruku = string.Empty;
            }
            else if (orygKopia == "A")
            {
                this.StanWydruku = "DOKUMENT_ANULOWANY";
            }

            this.NumerZr = string.Empty;
            // Without NrZr the field is an empty string. With it, NrDostawcy is appended after a
            // comma, e.g. "Z1" and "D7" give "Z1, D7".
            if (!string.IsNullOrEmpty(dok.NrZr))
            {
                this.NumerZr = dok.NrZr + ", " + dok.NrDostawcy;
            }

            this.Wystawil = dok.Wystawil;
            this.Skrot = dok.Skrot;
            this.Fiks = dok.Fiks;
            this.TrasaKod = dok.TrasaKod;
            // Any RodzajKraj other than "K", null included, gets the zero-rate VAT note: in German
            // for "@D", in Polish otherwise. "K" gets an empty string.
            this.Stawka = dok.RodzajKraj != "K" ? (typDokumentu == "@D" ? "Es wurde der Steuersatz von 0 % angewandt, gemäss dem VAT Gesetz (MwSt.Gesetz)vom 11 März 2004 mit späteren Änderungen" : "Zastosowano stawkę 0% zgodnie z przepisami Ustawy o podatku od towarów i usług z dnia 11 marca 2004 z późniejszymi zmianami.") : string.Empty;
            this.Wystawil = dok.Wystawil;
            // The numbers are joined with ", ", so ["K1", "K2"] gives "K1, K2". An empty list
            // gives an empty string, and a null list makes string.Join throw.
            this.Tytul = string.Join(", ", nrKorekty);

            // The sum uses decimal's default formatting with no fixed decimals, so 100.00 plus
            // 23.00 prints with the two-decimal scale of its operands.
            this.Razem = (podsumCalkNetto + podsumCalkVat).ToString() + " " + dok.SymbolWaluta;
            // The same total and currency are joined by "|". Only "@D" adds a further "| " at the
            // end.
            this.RazemWaluta = (typDokumentu == "@D") ? ((podsumCalkNetto + podsumCalkVat).ToString() + "|" + dok.SymbolWaluta + "| ") : ((podsumCalkNetto + podsumCalkVat).ToString() + "|" + dok.SymbolWaluta);

            this.NumerFaDlaFkzs = dok.Numer;
            // This date comes from the dataWystawieniaDlaFkzs argument, while NumerFaDlaFkzs
            // repeats the document's own number.
            this.DataWystawieniaFaDlaFkzs = dataWystawieniaDlaFkzs.ToString("yyyy-MM-dd");
        }
    }
}
