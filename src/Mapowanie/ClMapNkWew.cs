/*
 * Builds the printable header of an internal debit or credit note from a ClDaneNk object in an
 * internal constructor. typDokumentu "#M" selects debit wording and "$M" credit wording; any other
 * type leaves both wording fields null. The issue date is printed twice, in two formats.
 */
namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

    public class ClMapNkWew
    {
        [DisplayName("MiastoData")]
        public string MiastoData { get; private set; }

        [DisplayName("Nazwa_nabywcy")]
        public string NazwaNabywcy { get; private set; }

        [DisplayName("Adres_Nabywcy")]
        public string AdresNabywcy { get; private set; }

        [DisplayName("NIP_Nabywcy")]
        public string NipNabywcy { get; private set; }

        [DisplayName("z_dnia")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Numer_NK")]
        public string Numer { get; private set; }

        [DisplayName("Obciazeniowa")]
        public string Obciazeniowa { get; private set; }

        [DisplayName("Stan_wydruku")]
        public string StanWydruku { get; private set; }

        [DisplayName("Ob")]
        public string ObciazenieTab { get; private set; }

        [DisplayName("Tr")]
        public string Tresc { get; private set; }

        [DisplayName("ObWart")]
        public string ObiazenieWartosc { get; private set; }

        [DisplayName("wystawil")]
        public string Wystawil { get; private set; }

        [DisplayName("zr")]
        public string NumerZr { get; set; }

        internal ClMapNkWew(ClDaneNk nk, string orygKopia, string typDokumentu)
        {
            // A fixed town name is prefixed to the issue date in yyyy.MM.dd form. DataWystawienia
            // below shows the same date as dd.MM.yyyy after "z dnia ".
            this.MiastoData = "Chorzów " + nk.DataWystawienia.ToString("yyyy.MM.dd");
            this.NazwaNabywcy = nk.DaneNabywcy.FNazwa;
            this.AdresNabywcy = nk.DaneNabywcy.AdresNabywcy;
            this.NipNabywcy = nk.DaneNabywcy.FNip;
            this.Numer = nk.Numer;
            this.DataWystawienia = "z dnia " + nk.DataWystawienia.ToString("dd.MM.yyyy");
            // Obciazeniowa and ObciazenieTab are set only for "#M" and "$M"; any other type leaves
            // both null.
            if (typDokumentu == "#M")
            {
                this.Obciazeniowa = "OBCIĄŻENIOWA";
                this.ObciazenieTab = "Obciążyliśmy";
            }
            else if (typDokumentu == "$M")
            {
                this.Obciazeniowa = "UZNANIOWA";
                this.ObciazenieTab = "Uznaliśmy";
            }

            // Only "O" gives ORYGINAŁ; anything else gives KOPIA.
            this.StanWydruku = orygKopia == "O" ? "ORYGINAŁ" : "KOPIA";
            this.Tresc = nk.Tresc;
            // The value is rounded to two decimal places and followed by the currency symbol after
            // a space.
            this.ObiazenieWartosc = nk.Wartosc.ToString("### ### ##0.00") + " " + nk.SymbolWaluta;
            this.Wystawil = nk.Wystawil;
            this.NumerZr = string.Empty;
            // NumerZr is empty unless NrZr has text. In that case it becomes NrZr, a comma and
            // NrDostawcy.
            if (!string.IsNullOrEmpty(nk.NrZr))
            {
                this.NumerZr = nk.NrZr + ", " + nk.NrDostawcy;
            }
        }
    }
}
