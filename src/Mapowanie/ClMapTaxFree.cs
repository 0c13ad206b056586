/*
 * Holds printable values for a tax-free document. The constructor fills sale and traveller data,
 * while the two totals are set separately through UstawKwoty and stay null until it is called.
 * RokDziesiatki and RokJednostki are only ever set to empty strings.
 */
using System;
using System.ComponentModel;

namespace SelroTro.ClSwDb.Mapowanie
{
    public class ClMapTaxFree
    {
        [DisplayName("Miejscowosc")]
        public string Miejscowosc { get; private set; }

        [DisplayName("Data_Sprzedazy")]
        public string DataSprzedazy { get; private set; }

        [DisplayName("Rok_Dziesiatki")]
        public string RokDziesiatki { get; private set; }

        [DisplayName("Rok_Jednostki")]
        public string RokJednostki { get; private set; }

        [DisplayName("Nr_Dokumentu")]
        public string NrDokumentu { get; private set; }

        [DisplayName("Nazwisko")]
        public string Nazwisko { get; private set; }

        [DisplayName("Imie")]
        public string Imie { get; private set; }

        [DisplayName("Panstwo")]
        public string Panstwo { get; private set; }

        [DisplayName("Adres")]
        public string Adres { get; private set; }

        [DisplayName("Nr_Paszportu")]
        public string NrPaszportu { get; private set; }

        [DisplayName("Razem_Kwota")]
        public string WartoscVat { get; private set; }

        [DisplayName("Razem_Wartosc")]
        public string WartoscBrutto { get; private set; }

        public void UstawKwoty(decimal wartoscVat, decimal wartoscBrutto)
        {
            // The spaces in the pattern are literal characters at fixed digit positions, grouping
            // up to nine integer digits in threes; at least one integer digit and two rounded
            // decimals always appear, and the decimal separator follows the current culture.
            WartoscVat = wartoscVat.ToString("### ### ##0.00");
            WartoscBrutto = wartoscBrutto.ToString("### ### ##0.00");
        }

        public ClMapTaxFree(string numer, string miejscowosc, DateTime dataSprzedazy, string nazwisko, string imie, string panstwo, string kontrKod, string kontrMiasto, string kontrUlica, string nrPaszportu)
        {
            NrDokumentu = numer;
            Miejscowosc = miejscowosc;
            // Date only, year-month-day, independent of culture.
            DataSprzedazy = dataSprzedazy.ToString("yyyy-MM-dd");
            RokDziesiatki = string.Empty;
            RokJednostki = string.Empty;
            Nazwisko = nazwisko;
            Imie = imie;
            Panstwo = panstwo;
            // Postal code, city and street are joined with single spaces, and null parts add
            // nothing.
            Adres = kontrKod + " " + kontrMiasto + " " + kontrUlica;
            NrPaszportu = nrPaszportu;

        }
    }
}
