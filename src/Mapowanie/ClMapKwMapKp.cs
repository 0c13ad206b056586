/*
 * Builds the header of a cash document in two steps. The constructor sets the date, numbers,
 * counterparty and issuer. The total arrives later through PrzypiszDaneNaglowekNieDb, so Razem and
 * RazemSlownie are null until that call.
 */
namespace SelroTro.ClSwDb.Mapowanie
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Mapowanie nagłówka KW i KP z bazy klienta.
    /// </summary>
    public class ClMapKwMapKp
    {
        [DisplayName("ZM_DNIA")]
        public string ZDnia { get; private set; }

        [DisplayName("ZM_NUMER")]
        public string Numer { get; private set; }

        [DisplayName("ZM_NR_RAP")]
        public string NumerRaportu { get; private set; }

        [DisplayName("ZM_POZ")]
        public string ZmPoz { get; private set; }

        [DisplayName("ZM_KONTRAHENT")]
        public string Kontrahent { get; private set; }

        [DisplayName("ZM_RAZEM")]
        public string Razem { get; private set; }

        [DisplayName("RAZEM_SLOWNIE")]
        public string RazemSlownie { get; private set; }

        [DisplayName("WYSTAWIŁ")]
        public string WystawilImieNazwisko { get; private set; }

        /// <summary>
        /// Mapuje dane na format oczekiwany przez program fiks.
        /// </summary>
        public ClMapKwMapKp(DateTime zDnia, string numer, string numerRaportu, string nazwa, string miejscowosc, string kod, string ulica, string wystawil_imie_nazwisko)
        {
            this.ZDnia = zDnia.ToString("yyyy-MM-dd");
            this.Numer = numer;
            this.ZmPoz = string.Empty;
            this.NumerRaportu = numerRaportu;
            // The four address parts are joined with single spaces. A null or empty part leaves
            // two spaces side by side instead of being skipped.
            this.Kontrahent = nazwa + " " + miejscowosc + " " + kod + " " + ulica;
            this.WystawilImieNazwisko = wystawil_imie_nazwisko;
        }

        /// <summary>
        /// Both totals get the same text, the amount rounded to two decimal places; the
        /// figure-versus-words distinction exists only in the labels.
        /// </summary>
        internal void PrzypiszDaneNaglowekNieDb(decimal razem)
        {
            this.Razem = razem.ToString("### ### ##0.00");
            this.RazemSlownie = razem.ToString("### ### ##0.00");
        }
    }
}
