/*
 * Prepares a daily report header and its amounts. The constructor formats the day, the seller
 * details and this report's income and expense, keeping the raw decimals in PrzychodDec and
 * RozchodDec. UstawSuma must be called afterwards to fill the two sum fields, which add the passed
 * totals to those stored amounts; until then they are null.
 */
using System;
using System.ComponentModel;

namespace SelroTro.ClSwDb.Mapowanie
{
    public class ClMapU
    {
        [DisplayName("ZA_DZIEN")]
        public string ZaDzien { get; private set; }

        [DisplayName("NR_RAPORTU")]
        public string NumerRaportu { get; private set; }

        [DisplayName("nazwa")]
        public string Nazwa { get; private set; }

        [DisplayName("ULICA")]
        public string Ulica { get; private set; }

        [DisplayName("KOD_MIASTO")]
        public string KodMiasto { get; private set; }

        [DisplayName("NIP")]
        public string Nip { get; private set; }

        [DisplayName("TEL_FAX")]
        public string TelFax { get; private set; }

        [DisplayName("MIEJSCOWOSC_DATA")]
        public string MiejscowoscData { get; private set; }

        [DisplayName("PRZYCHOD")]
        public string Przychod { get; private set; }

        [DisplayName("ROZCHOD")]
        public string Rozchod { get; private set; }

        [DisplayName("SUMA_PRZYCHOD")]
        public string SumaPrzychod { get; private set; }

        [DisplayName("SUMA_ROZCHOD")]
        public string SumaRozchod { get; private set; }

        /// <summary>
        /// The raw amounts are kept so UstawSuma can add to them without parsing the formatted
        /// text.
        /// </summary>
        public decimal PrzychodDec { get; private set; }

        public decimal RozchodDec { get; private set; }
      
        public ClMapU(DateTime zaDzien, string numerRaportu, string nazwa, string ulica, string kod, string miasto, string nip, string tel, string fax, decimal przychod, decimal rozchod)
        {
            ZaDzien = zaDzien.ToString("yyyy-MM-dd");
            NumerRaportu = numerRaportu;
            Nazwa = nazwa;
            Ulica = "ul. " + ulica;
            KodMiasto = kod + " " + miasto;
            Nip = "NIP " + nip;
            TelFax = "tel: " + tel + ", fax: " + fax;
            // Pairs the seller's city with today's date, which may differ from the reported day in
            // ZaDzien.
            MiejscowoscData = miasto + ", " + DateTime.Now.ToString("yyyy-MM-dd");
            PrzychodDec = przychod;
            RozchodDec = rozchod;
            // Literal spaces group up to nine integer digits, with two rounded decimals and the
            // culture's decimal separator.
            Przychod = przychod.ToString("### ### ##0.00");
            Rozchod = rozchod.ToString("### ### ##0.00");
        }

        public void UstawSuma(decimal razemPrzychod, decimal razemRozchod)
        {
            // PrzychodDec 100 plus razemPrzychod 250.5 gives 350.5, printed with two decimals.
            // Each call recomputes from the stored amounts, so repeated calls do not accumulate.
            SumaPrzychod = (PrzychodDec + razemPrzychod).ToString("### ### ##0.00");
            SumaRozchod = (RozchodDec + razemRozchod).ToString("### ### ##0.00");
        }
    }
}
