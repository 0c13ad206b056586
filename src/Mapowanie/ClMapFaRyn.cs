/*
 * Builds a flat set of display strings for an invoice printout in one constructor, from a
 * ClDaneDokumentSp header plus caller-supplied flags, totals and texts. The type code typDokumentu
 * steers most choices: the sale date, the payment label, the logo and KRD file names, the receipt
 * reference, the debt note and the signature block. Fields that no branch sets stay null, while
 * WzDlaFa is set to an empty string first. typDokumentu must be non-empty, because its first
 * character is indexed.
 */
using System;
using System.ComponentModel;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClObliczenia;

namespace SelroTro.ClSwDb.Mapowanie
{
    /// <summary>
    /// Every property has a private setter, so its value is fixed once the constructor returns.
    /// Each property carries a DisplayName string that differs from its property name.
    /// </summary>
    public class ClMapFaRyn
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Data_Sprzedazy")]
        public string DataSprzedazy { get; private set; }

        [DisplayName("Numer_FV")]
        public string Numer { get; private set; }

        [DisplayName("Nazwa_nabywcy")]
        public string NazwaNabywcy { get; private set; }

        [DisplayName("Adres_Nabywcy")]
        public string AdresNabywcy { get; private set; }

        [DisplayName("NIP_Nabywcy")]
        public string NipNabywcy { get; private set; }

        [DisplayName("Nazwa_odbiorcy")]
        public string NazwaOdbiorcy { get; private set; }

        [DisplayName("Adres_Odbiorcy")]
        public string AdresOdbiorcy { get; private set; }

        [DisplayName("NIP_Odbiorcy")]
        public string NipOdbiorcy { get; private set; }

        [DisplayName("Platne")]
        public string SposobPlatnosci { get; private set; }

        [DisplayName("Termin_platnosci")]
        public string TerminPlatnosci { get; private set; }

        [DisplayName("Stan_wydruku")]
        public string StanWydruku { get; private set; }

        [DisplayName("Fakture_wystawil")]
        public string Wystawil { get; private set; }

        [DisplayName("Symbol")]
        public string Skrot { get; private set; }

        [DisplayName("Nr_fiks")]
        public string Fiks { get; private set; }

        [DisplayName("do_paragonu")]
        public string DoParagonu { get; private set; }

        [DisplayName("Numer_PG")]
        public string NumerPg { get; private set; }

        [DisplayName("LOGO")]
        public string Logo { get; private set; }

        [DisplayName("KRD")]
        public string KRD { get; private set; }

        [DisplayName("RAZEM_LICZBOWO")]
        public string RazemLiczbowo { get; private set; }

        [DisplayName("RAZEM_SLOWNIE")]
        public string RazemSlownie { get; private set; }

        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        [DisplayName("WzDlaFa_dyn")]
        public string WzDlaFa { get; private set; }

        [DisplayName("Podpis_dyn")]
        public string Podpis { get; private set; }

        [DisplayName("Sprzedawca")]
        public string SprzedawcaTekst { get; private set; }

        [DisplayName("TrasaKod")]
        public string TrasaKod { get; private set; }

        [DisplayName("ODBIORCA")]
        public string Odbiorca_Tekst { get; private set; }

        [DisplayName("NAZWAODB")]
        public string NazwaODB_Tekst { get; private set; }

        [DisplayName("ADRESODB")]
        public string AdresOdb_Tekst { get; private set; }

        [DisplayName("DokspId")]
        public string DokspId { get; private set; }

        [DisplayName("Rodzaj")]
        public string Rodzaj { get; private set; }

        [DisplayName("KsefUrl")]
        public string KsefUrl { get; private set; }

        [DisplayName("KsefNumer")]
        public string KsefNumer { get; private set; }

        /// <summary>
        /// z danymi ze schematu fa_rynkowa.rpt, stary silnik wydruku
        /// </summary>
        public ClMapFaRyn(ClDaneDokumentSp naglowek, string typDokumentu, bool czyLogoFa, bool czyKrd,
            decimal sumaCalkowitaBrutto, bool czyWzNaFakturze, string zadluzenieFaTekst, bool czyPodpis, string orygKopia, 
            string zamiastOrygKopia, bool drukujSprzedawca, bool czyDrukujBonifikata, decimal sumaRabat, bool czyTrasaKod, bool czyOdbiorca)
        {
            DataWystawienia = naglowek.DataWystawienia.ToString("yyyy-MM-dd");
            
            // Only types FX, FP, 6 and 6X print the transaction date. Every other type prints the
            // literal "patrz tabelka" instead of a date.
            if(typDokumentu == "FX" || typDokumentu == "FP" || typDokumentu =="6" || typDokumentu =="6X") 
                DataSprzedazy = naglowek.DataTransakcji.ToString("yyyy-MM-dd");
            else
                DataSprzedazy = "patrz tabelka";

            Numer = naglowek.Numer;
            DokspId = naglowek.DokspId.ToString();
            Rodzaj = naglowek.Rodzaj;
            KsefUrl = naglowek.KsefUrl;
            KsefNumer = naglowek.KsefNumer;
            
            NazwaNabywcy = naglowek.DaneNabywcy.FNazwa;
            AdresNabywcy = naglowek.DaneNabywcy.AdresNabywcy;
            NipNabywcy = naglowek.DaneNabywcy.FNip;

            // Historical buyer data, when present, replaces all three buyer fields together, so
            // name, address and NIP never mix the two sources.
            if (naglowek.HistoryczneDaneNabywcy != null)
            {
                NazwaNabywcy = naglowek.HistoryczneDaneNabywcy.FNazwa;
                AdresNabywcy = naglowek.HistoryczneDaneNabywcy.AdresNabywcy;
                NipNabywcy = naglowek.HistoryczneDaneNabywcy.FNip;
            }

            // A type starting with 'F' takes the standard payment name. Any other type, such as
            // "6", takes the pro forma variant.
            SposobPlatnosci = (typDokumentu[0] == 'F') ? naglowek.SposobPlatnosciNazwa : naglowek.SposobPlatnosciNazwaProf;
            TerminPlatnosci = naglowek.TerminPlatnosci.ToString("yyyy-MM-dd");

            // Code "E" blanks the state, "O" gives ORYGINAŁ, and any other code, including null,
            // gives KOPIA. A non-empty zamiastOrygKopia then overrides all three results.
            if (orygKopia == "E")
                StanWydruku = "";
            else
                StanWydruku = (orygKopia == "O") ? "ORYGINAŁ" : "KOPIA";

            if (!string.IsNullOrEmpty(zamiastOrygKopia))
            {
                StanWydruku = zamiastOrygKopia;
            }

            Wystawil = naglowek.Wystawil;
            Skrot = naglowek.Skrot;
            Fiks = naglowek.Fiks;

            //ew logo i krd
            if (typDokumentu == "FP")
            {
                // An FP document gets the receipt caption and the linked document's number. The
                // block that follows gives FP neither a logo nor a KRD file name; other types get
                // them only when their flags are on.
                DoParagonu = "do Paragonu";
                NumerPg = naglowek.NumerDokumentuPowiazanego;
            }

            if(typDokumentu != "FP")
            {
                if (czyLogoFa)
                {
                    Logo = "Logo.jpg";
                }

                if(czyKrd)
                {
                    KRD = "KRD.jpg";
                }                
            }            

            // Both totals use the same grouped format. For example, 1234567.5 gives "1 234
            // 567.50", with '.' being the current culture's decimal separator. RazemSlownie puts
            // "|" before the currency symbol instead of a space.
            RazemLiczbowo = sumaCalkowitaBrutto.ToString("### ### ##0.00") + " " + naglowek.SymbolWaluta; //mial byc historyczny, ale mam pole w naglowku
            RazemSlownie = sumaCalkowitaBrutto.ToString("### ### ##0.00") + "|" + naglowek.SymbolWaluta;
            
            Uwagi = naglowek.Uwagi;
            
            // Faktor text, when present, goes on its own line after the remarks.
            if (!string.IsNullOrEmpty(naglowek.Faktor))
            {
                Uwagi = Uwagi + Environment.NewLine + naglowek.Faktor;
            }


            
            // The debt block is appended only when the caption is non-empty, the type is F or FX,
            // and the header carries a debt amount. After the remarks it adds a line break, a
            // blank line, the caption line and the amount line.
            if (!string.IsNullOrEmpty(zadluzenieFaTekst)) //niepotrzebne .Trim()
            {
                if (typDokumentu == "FX" || typDokumentu == "F")
                {
                    string zadluzenieTekstLinia = Environment.NewLine + zadluzenieFaTekst + Environment.NewLine;
                    if (!string.IsNullOrEmpty(naglowek.ZadluzenieFa))
                    {
                        Uwagi = Uwagi + Environment.NewLine + zadluzenieTekstLinia + naglowek.ZadluzenieFa + Environment.NewLine;
                    }
                }
            }

            // For a positive discount the line rebuilds the pre-discount amount and the
            // percentage. For example, brutto 200 and discount 100 give 300, and 100*100/300 =
            // 33.333… is rounded away from zero to 33.33. With integer inputs this prints
            // "UDZIELONO OD KWOTY 300 BONIFIKATY 33.33% = 100 [ 300 - 100 = 200 ]". The amounts
            // use plain ToString, so their stored scale and the culture's separator pass through.
            if(czyDrukujBonifikata && sumaRabat > 0)
            {
                decimal sumaPrzedRabat = sumaCalkowitaBrutto + sumaRabat;
                Uwagi = Uwagi + Environment.NewLine + "UDZIELONO OD KWOTY " + sumaPrzedRabat.ToString() + " BONIFIKATY " + (Math.Round(sumaRabat * 100 / sumaPrzedRabat, 2, MidpointRounding.AwayFromZero)).ToString() + "% = " + sumaRabat.ToString() + " [ " + sumaPrzedRabat.ToString() + " - " + sumaRabat.ToString() + " = " + sumaCalkowitaBrutto.ToString() + " ]" + Environment.NewLine;
            }

            

            // The delivery-note text defaults to empty. It is copied only for non-FP types with
            // czyWzNaFakturze set.
            WzDlaFa = string.Empty;
            if (typDokumentu != "FP")
            {
                if(czyWzNaFakturze)
                {
                    WzDlaFa = naglowek.WzDlaFaktury;
                }
            }
            
                        

            // The signature block is built only for F, FX and FP, and only with czyPodpis set. Its
            // fixed runs of spaces position the two captions and the dotted lines, with the
            // issuer's name placed between the second pair.
            if(typDokumentu == "F" || typDokumentu == "FX" || typDokumentu == "FP")
            {
                if (czyPodpis)
                {
                    Podpis = "Podpis osoby uprawnionej do odbioru faktury VAT                  Fakturę wystawił(a)" +  Environment.NewLine +
                  "                                             .......................                              " + naglowek.Wystawil + "     .......................";
                }
            }


            if (drukujSprzedawca)
            {
                SprzedawcaTekst = "Sprzedawca:";
            }

            if (czyTrasaKod)
            {
                TrasaKod = "Trasa:     " + naglowek.TrasaKod;
            }

            // Recipient fields are read unconditionally, so DaneOdbiorcy must be non-null even
            // when czyOdbiorca is false.
            NazwaOdbiorcy = naglowek.DaneOdbiorcy.FNazwa;
            AdresOdbiorcy = naglowek.DaneOdbiorcy.AdresNabywcy;
            NipOdbiorcy = naglowek.DaneOdbiorcy.FNip;

            // Because && binds tighter than ||, everything is cleared when the flag is off, or
            // when both name and address are blank. A blank name alone, with an address present,
            // keeps the data.
            if (!czyOdbiorca || string.IsNullOrWhiteSpace(NazwaOdbiorcy) && string.IsNullOrWhiteSpace(AdresOdbiorcy))
            {
                NazwaOdbiorcy = "";
                AdresOdbiorcy = "";
                NipOdbiorcy = "";
                NazwaODB_Tekst = "";
                AdresOdb_Tekst = "";
                Odbiorca_Tekst = "";
            }
        }
    }
}
