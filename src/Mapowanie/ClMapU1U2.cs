/*
 * Builds printable values for a cash document whose title is picked by czyMiedzykasowy. The
 * computed amount is always printed, while the established amount is filled only for the internal
 * kind and stays null for the inter-register kind. Source and target registers are each joined
 * with the niz or nid value.
 */
using System;
using System.ComponentModel;


namespace SelroTro.ClSwDb.Mapowanie
{
    public class ClMapU1U2
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Numer_kasowy")]
        public string NumerKasowy { get; private set; }

        [DisplayName("Dokument_kasowy")]
        public string DokumentKasowy { get; private set; }

        [DisplayName("Kwota_liczbowo")]
        public string KwotaLiczbowo { get; private set; }

        [DisplayName("RAZEM_SLOWNIE")]
        public string KwotaSlownie { get; private set; }

        [DisplayName("Kwota_stwierdzona_liczbowo")]
        public string KwotaStwierdzonaLiczbowo { get; private set; }

        [DisplayName("RAZEM_SLOWNIE2")]
        public string KwotaStwierdzonaSlownie { get; private set; }

        [DisplayName("Tytulem")]
        public string Tytulem { get; private set; }

        [DisplayName("Zkasy")]
        public string ZKasy { get; private set; }

        [DisplayName("Dokasy")]
        public string DoKasy { get; private set; }

        public ClMapU1U2(DateTime dataWystawienia, string numer, decimal wartoscWyliczona, decimal wartoscStwierdzona, string zKasy, string doKasy,
                        string opis, string niz, string nid, bool czyMiedzykasowy)
        {
            DataWystawienia = dataWystawienia.ToString("yyyy-MM-dd");
            NumerKasowy = numer;
            DokumentKasowy = czyMiedzykasowy ? "Raport międzykasowy" : "Raport kasowy wewnętrzny";
            // decimal.ToString() keeps the value's own scale and uses the current culture's
            // separator, so 12.50m gives "12.50 PLN" or "12,50 PLN".
            KwotaLiczbowo = wartoscWyliczona.ToString() + " PLN";
            // Holds the same numeric text as KwotaLiczbowo, without the currency suffix.
            KwotaSlownie = wartoscWyliczona.ToString();
            Tytulem = opis;
            // For inter-register documents both established-amount fields stay null.
            if (!czyMiedzykasowy)
            {
                KwotaStwierdzonaLiczbowo = wartoscStwierdzona.ToString() + " PLN";
                KwotaStwierdzonaSlownie = wartoscStwierdzona.ToString();
            }
            // zKasy "K1" with niz "5" gives "K1 / 5".
            ZKasy = zKasy + " / " + niz;
            DoKasy = doKasy + " / " + nid;
        }
    }
}
