/*
 * Turns a ClDaneDokumentSp into display strings for an internal invoice printout, chosen by the
 * typDokumentu code. Codes starting with F take the transaction date and the standard payment
 * name. The listed 6-codes are titled pro forma, and FD switches several texts to German.
 * Everything happens in the constructor. The caller passes the total for RazemSlownie separately
 * as razem, while Razem comes from the document's own net plus VAT. typDokumentu must be
 * non-empty, because its first character is indexed.
 */
using System;
using System.Linq;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using System.ComponentModel;
using SelroTro.ClObliczenia;

namespace SelroTro.ClSwDb.Mapowanie
{
    /// <summary>
    /// mapuje do schematu: fa_wewnetrzna_dyn.rpt - stary raport przez silnik c#
    /// </summary>
    public class ClMapFaWew
    {
        #region pola dla raportu
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Data_Sprzedazy")]
        public string DataSprzedazy { get; private set; }

        [DisplayName("Faktura_vat")]
        public string NumerOpis { get; private set; }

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

        [DisplayName("Fakture_wystawil")]
        public string Wystawil { get; private set; }

        [DisplayName("Symbol")]
        public string Skrot { get; private set; }

        [DisplayName("Nr_fiks")]
        public string Fiks { get; private set; }

        [DisplayName("NR_TRASY")]
        public string TrasaKod { get; private set; }
        
        [DisplayName("MAGAZYN")]
        public string Magazyn { get; private set; }

        [DisplayName("Do_Faktora")]
        public string DoFaktor { get; private set; }

        [DisplayName("Naglowek_eksportowy")]
        public string NaglowekEksportowy { get; private set; }
        
        [DisplayName("Tabela_NBP")]
        public string TabelaNbp { get; private set; }
        
        [DisplayName("Kurs")]
        public string Kurs { get; private set; }
        
        [DisplayName("data_kursu")]
        public string DataObowiazywaniaKursu { get; private set; }

        [DisplayName("Netto_PLN")]
        public string NettoPln { get; private set; }
        
        [DisplayName("VAT_PLN")]
        public string VatPln { get; private set; }
        
        [DisplayName("Brutto_PLN")]
        public string BruttoPln { get; private set; }
        
        [DisplayName("Razem_liczbowo")]
        public string Razem { get; private set; }

        [DisplayName("RAZEM_SLOWNIE")]
        public string RazemSlownie { get; private set; }

        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        [DisplayName("Faktor")]
        public string Faktor { get; private set; }

        #endregion

        public ClMapFaWew(ClDaneDokumentSp dok, string orygKopia, string typDokumentu, decimal razem)
        {
            DataWystawienia = dok.DataWystawienia.ToString("yyyy.MM.dd");
            DataSprzedazy = string.Empty;
            // Non-F types, including the 6-codes, get an empty sale date rather than null.
            if (typDokumentu[0] == 'F') DataSprzedazy = dok.DataTransakcji.ToString("yyyy.MM.dd");
          
            // FD starts as "Rechnung", but subtype "B" overrides it with the Polish corrective
            // title. The five listed 6-codes take the pro forma title regardless of subtype.
            NumerOpis = (typDokumentu == "FD") ? "Rechnung" : "Faktura VAT";
            
            if (typDokumentu == "6K" || typDokumentu == "6W" || typDokumentu == "6E" || typDokumentu == "6F" || typDokumentu == "6S")
                NumerOpis = "Faktura PROFORMA";
            else
            {
                if (dok.Podtyp == "B")
                {
                    NumerOpis = "Faktura korygująca";
                }
            }
            Numer = dok.Numer;
            
            NazwaNabywcy = dok.DaneNabywcy.FNazwa;
            NazwaAdres = dok.DaneNabywcy.AdresNabywcy;
            NipNabywcy = dok.DaneNabywcy.FNip;

            SposobPlatnosci = (typDokumentu[0] == 'F') ? dok.SposobPlatnosciNazwa : dok.SposobPlatnosciNazwaProf;

            // For FD, any payment name containing PRZELEW in any letter case becomes "transfer".
            // The name must be non-null here, because ToUpper is called on it.
            if (typDokumentu == "FD" && dok.SposobPlatnosciNazwa.ToUpper().Contains("PRZELEW"))
            {
                SposobPlatnosci = "transfer";
            }

            // Without DrukujTerminPlatnosci, the due date is replaced by the fixed schedule text.
            TerminPlatnosci = (dok.DrukujTerminPlatnosci) ? dok.TerminPlatnosci.ToString("yyyy.MM.dd") : "Zg. z harmonogramem";

            // FD uses the ORYGINAL/KOPIE spelling for "O", "K" and the default case. "E" prints a
            // single space, and "P" and "A" have fixed captions. Null or unknown codes fall to the
            // copy caption.
            switch (orygKopia)
            {
                case "O":
                    StanWydruku = (typDokumentu == "FD") ? "ORYGINAL" : "ORYGINAŁ";
                    break;
                case "K":
                    StanWydruku = (typDokumentu == "FD") ? "KOPIE" : "KOPIA";
                    break;
                case "E":
                    StanWydruku = " ";
                    break;
                case "P":
                    StanWydruku = "OBRAZ DOKUMENTU";
                    break;
                case "A":
                    StanWydruku = "DOKUMENT_ANULOWANY";
                    break;
                default:
                    StanWydruku = (typDokumentu == "FD") ? "KOPIE" : "KOPIA";//domyslnie
                    break;
            }

            //to drukuj wszystkie faktury
            NumerZr = string.Empty;
            // The order number is followed by the supplier number after a comma: NrZr "Z1" and
            // NrDostawcy "D7" give "Z1, D7". A null NrDostawcy leaves a trailing comma and space.
            if (!string.IsNullOrEmpty(dok.NrZr))
            {
                NumerZr = dok.NrZr + ", " + dok.NrDostawcy;
            }
            Wystawil = dok.Wystawil;
            Skrot = dok.Skrot;
            Fiks = dok.Fiks;
            TrasaKod = dok.TrasaKod;
            Magazyn = string.Empty; //zawsze bez magazynu

            // FD gets the German payment instruction. Otherwise, currency number 6 gets Czech, any
            // number other than 2 and 6 gets English, and 2 leaves DoFaktor null.
            if (typDokumentu == "FD")
            {
                DoFaktor = "Bitte überweisen Sie den Betrag auf das folgende Konto:";
            }
            else
            {
                if (dok.NrWaluty != 2 && dok.NrWaluty != 6)
                {
                    DoFaktor = "Please, pay the mentioned above amount on the account number:";
                }
                else if (dok.NrWaluty == 6)
                {
                    DoFaktor = "Uvedenou částku uhrad'te na účet číslo:";
                }
            }

            

            // The export heading needs both RodzajKraj "N" and one of the six listed types.
            if (dok.RodzajKraj == "N")
            {
                if (typDokumentu == "FE" || typDokumentu == "FF" || typDokumentu == "FS" || typDokumentu == "6E" || typDokumentu == "6F" || typDokumentu == "6S")
                {
                    NaglowekEksportowy = "FAKTURA EKSPORTOWA, WARTOŚĆ W " + dok.SymbolWaluta;
                }
            }

            // Rate, table and home-currency amounts are filled only for these types.
            if (typDokumentu == "FW" || typDokumentu == "FF" || typDokumentu == "FS" || typDokumentu == "FD")
            {
                TabelaNbp = "Tabela: " + dok.NumerTabeli;
                // The rate prints with four decimals here, e.g. 4.3215 as "4.3215" in the
                // culture's format. Net, VAT and gross from ClObliczeniaKurs all use two decimals.
                Kurs = "Kurs: " + dok.Kurs.ToString("### ### ##0.0000");
                DataObowiazywaniaKursu = dok.DataPublikacji.ToString("yyyy.MM.dd");
                
                ClObliczeniaKurs kurs = new ClObliczeniaKurs(dok.Kurs, dok.Netto, dok.Vat);
                NettoPln = kurs.Netto.ToString("### ### ##0.00");
                VatPln = kurs.Vat.ToString("### ### ##0.00");
                BruttoPln = kurs.Brutto.ToString("### ### ##0.00");
            }

            Wystawil = string.Empty;
            Wystawil = dok.Wystawil;
            // Razem always comes from the document's own net plus VAT, independent of the razem
            // argument.
            Razem = (dok.Netto + dok.Vat).ToString("### ### ##0.00") + " " + dok.SymbolWaluta;

            // RazemSlownie is built from the razem argument. The K/E group gets the number alone,
            // and the W/F/S group appends "|" and the symbol. FD adds a further "| ": 1234567.5 in
            // EUR gives "1 234 567.50|EUR| ". Any other type, such as F or FX, leaves it null.
            if (typDokumentu == "FK" || typDokumentu == "FE" || typDokumentu == "6K" || typDokumentu == "6E")
            {
                RazemSlownie = razem.ToString("### ### ##0.00");

            }
            else if (typDokumentu == "FW" || typDokumentu == "FF" || typDokumentu == "FS" || typDokumentu == "6W" || typDokumentu == "6F" || typDokumentu == "6S")
            {
                
                RazemSlownie = razem.ToString("### ### ##0.00") + "|" + dok.SymbolWaluta;
            }
            else if (typDokumentu == "FD")
            {
                RazemSlownie = razem.ToString("### ### ##0.00") + "|" + dok.SymbolWaluta +"| ";
            }


            // Faktor and Uwagi are copied unchanged, with no lines appended.
            Faktor = dok.Faktor;

            Uwagi = dok.Uwagi;
        }
    }
}
