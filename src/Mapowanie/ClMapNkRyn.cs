/*
 * Builds the printable header of an accounting note, either debit or credit depending on the
 * rodzaj character. The constructor sets everything except the totals and keeps the currency in
 * Waluta. UstawRazem must be called afterwards, or Razem and RazemSlownie stay null. The raw rate
 * is kept in KursDec, and its printable sentence is built only when a rate table number is given.
 */
namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

    public class ClMapNkRyn
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Numer_NK")]
        public string Numer { get; private set; }

        [DisplayName("Do_obciazeniowej")]
        public string NumerObc { get; private set; }

        [DisplayName("Numer_Noty_DostawcyX")]
        public string NumerNotyDostawcy { get; private set; }

        [DisplayName("STAN_WYDRUKU")]
        public string StanWydruku { get; private set; }

        [DisplayName("Nazwa_nabywcy")]
        public string NazwaNabywcy { get; private set; }

        [DisplayName("Adres_Nabywcy")]
        public string AdresNabywcy { get; private set; }

        [DisplayName("Symbol")]
        public string Symbol { get; private set; }

        [DisplayName("NR_FIKS")]
        public string Fiks { get; private set; }

        [DisplayName("Platne")]
        public string SposobPlatnosci { get; private set; }

        [DisplayName("Termin_platnosci")]
        public string TerminPlatnosci { get; private set; }

        [DisplayName("Nota_ksiegowa")]
        public string NotaKsiegowa { get; private set; }

        [DisplayName("NIP_Nabywcy")]
        public string NipNabywcy { get; private set; }

        [DisplayName("NK_wystawil")]
        public string Wystawil { get; private set; }

        [DisplayName("Uznajemy")]
        public string Uznajemy { get; private set; }

        [DisplayName("NaleznoscX")]
        public string Naleznosc { get; private set; }

        [DisplayName("Razem_liczbowo")]
        public string Razem { get; set; }

        [DisplayName("Razem_slownie")]
        public string RazemSlownie { get; private set; }

        [DisplayName("Kurs")]
        public string Kurs { get; private set; }

        public decimal KursDec { get; private set; }

        public string Waluta { get; private set; }

        public ClMapNkRyn(
            char rodzaj,
            System.DateTime dataWystawienia,
            string numer,
            string numerObc,
            string numerNotyDostawcy,
            ClDaneNabywcy nabywca,
            string symbol,
            string fiks,
            string sposobPlatnosci,
            System.DateTime terminPlatnosci,
            string nipNabywcy,
            string wystawil,
            string orygKopia,
            decimal kurs,
            string numerTabeli,
            System.DateTime dataObowiazywania,
            string waluta)
        {
            this.DataWystawienia = dataWystawienia.ToString("yyyy-MM-dd");
            this.Numer = numer;

            // Wewnętrzna wersja korekty
            this.NumerObc = string.Empty;
            this.NotaKsiegowa = "Nota księgowa obciążeniowa";
            this.Uznajemy = "Obciążamy : ";
            this.Naleznosc = "Razem do zapłaty : ";

            // The debit-note labels set above are the default. Only '-' and '$' switch to the
            // credit-note texts. Only then is numerObc printed, prefixed with the reference to the
            // debit note; for other rodzaj values NumerObc stays empty.
            if (rodzaj == '-' || rodzaj == '$')
            {
                this.NumerObc = "do noty obciążeniowej " + numerObc;
                this.NotaKsiegowa = "Nota księgowa uznaniowa";
                this.Uznajemy = "Uznajemy : ";
                this.Naleznosc = "Razem do zwrotu : ";
            }

            this.NumerNotyDostawcy = numerNotyDostawcy;
            // Only "O" gives ORYGINAŁ. Every other value, "E" included, gives KOPIA.
            this.StanWydruku = orygKopia == "O" ? "ORYGINAŁ" : "KOPIA";
            this.NazwaNabywcy = nabywca.FNazwa;
            this.AdresNabywcy = nabywca.AdresNabywcy;
            this.Symbol = symbol;
            this.Fiks = fiks;
            this.SposobPlatnosci = sposobPlatnosci;
            this.TerminPlatnosci = terminPlatnosci.ToString("yyyy-MM-dd");
            this.NipNabywcy = nipNabywcy;
            this.Wystawil = wystawil;
            // KursDec keeps the unformatted rate, whether or not the printed Kurs sentence is
            // built.
            this.KursDec = kurs;
            this.Kurs = string.Empty;
            // With no table number, Kurs is an empty string, even if a rate was passed in.
            if (!string.IsNullOrEmpty(numerTabeli))
            {
                this.Kurs = string.Format(
                    "Kurs : {0} PLN wg tabeli kursów nr {1} z dnia {2} .",
                    kurs.ToString("### ### ##0.0000"),
                    numerTabeli,
                    dataObowiazywania.ToString("yyyy-MM-dd"));
            }

            // Waluta is stored so that UstawRazem can append it to the total later.
            this.Waluta = waluta;
        }

        public void UstawRazem(decimal razem)
        {
            // Razem is rounded to two decimal places and followed by the stored currency, e.g. 50
            // with "EUR" gives 50.00 followed by " EUR".
            this.Razem = razem.ToString("### ### ##0.00") + " " + this.Waluta;
            // RazemSlownie takes decimal's default text, with no rounding and no currency.
            this.RazemSlownie = razem.ToString();
        }
    }
}
