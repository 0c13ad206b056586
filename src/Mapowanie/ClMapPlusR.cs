/*
 * Builds the printable header of a stock-count surplus or shortage from any IPlusR source.
 * typDokumentu chooses both the label and which date is printed.
 */
namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

    public class ClMapPlusR
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Nazwa_R")]
        public string Nazwa { get; private set; }

        [DisplayName("Numer_R")]
        public string Numer { get; private set; }

        [DisplayName("uwagi")]
        public string Uwagi { get; private set; }

        public ClMapPlusR(IPlusR dok, string typDokumentu)
        {
            // Only "N" gives the surplus label and uses DataWystawienia. Any other value, null
            // included, gives the shortage label and uses DataWprowadzenia instead.
            if (typDokumentu == "N")
            {
                this.DataWystawienia = dok.DataWystawienia.ToString("yyyy-MM-dd");
                this.Nazwa = "Nadwyżka remamentowa";
            }
            else
            {
                this.DataWystawienia = dok.DataWprowadzenia.ToString("yyyy-MM-dd");
                this.Nazwa = "Niedobór remamentowy";
            }

            this.Numer = dok.Numer;
            this.Uwagi = dok.Uwagi;
        }
    }
}
