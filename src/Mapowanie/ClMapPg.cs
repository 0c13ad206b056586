/*
 * Builds the printable header of a receipt from a ClDaneDokumentSp header and a gross total passed
 * in separately. The total is written twice with the currency, as figures and in a pipe-separated
 * form.
 */
namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

    public class ClMapPg
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Data_Sprzedazy")]
        public string DataSprzedazy { get; private set; }

        [DisplayName("NUMER_PARAGONU")]
        public string Numer { get; private set; }

        [DisplayName("RAZEM_NUMER")]
        public string RazemLiczbowo { get; private set; }

        [DisplayName("RAZEM_SLOWNIE")]
        public string RazemSlownie { get; private set; }

        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        public ClMapPg(ClDaneDokumentSp naglowek, decimal sumaCalkowitaBrutto)
        {
            this.DataWystawienia = naglowek.DataWystawienia.ToString("yyyy-MM-dd");
            // The sale date is the issue date again.
            this.DataSprzedazy = naglowek.DataWystawienia.ToString("yyyy-MM-dd");
            this.Numer = naglowek.Numer;
            // Both totals are rounded to two decimal places. RazemLiczbowo separates the currency
            // with a space, RazemSlownie with "|", e.g. 12 and "PLN" give 12.00 PLN and 12.00|PLN.
            this.RazemLiczbowo = sumaCalkowitaBrutto.ToString("### ### ##0.00") + " " + naglowek.SymbolWaluta;
            this.RazemSlownie = sumaCalkowitaBrutto.ToString("### ### ##0.00") + "|" + naglowek.SymbolWaluta;
            this.Uwagi = naglowek.Uwagi;
        }
    }
}
