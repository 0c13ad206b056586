/*
 * Fills a flat set of display strings for a foreign-currency invoice in one constructor, from a
 * ClDaneDokumentSp plus print flags. Besides the header fields, each construction calls
 * ZwrocPodsumowanieZTabeliVat on the table from SvFactory.DajTabeleVat() for the document's
 * DokspId. Dates use the dotted yyyy.MM.dd form, and no document type code steers the choices.
 */
using System;
using System.ComponentModel;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Naglowek;
using SelroTro.ClObliczenia;

namespace SelroTro.ClSwDb.Mapowanie
{
    /// <summary>
    /// mapuje do schematu: 16.11.2016
    /// </summary>
    public class ClMapFaWalutowaRyn
    {
        #region pola dla raportu

        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Data_Sprzedazy")]
        public string DataSprzedazy { get; private set; }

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

        [DisplayName("Fakture_wystawil")]
        public string Wystawil { get; private set; }

        [DisplayName("Symbol")]
        public string Skrot { get; private set; }
        [DisplayName("Nr_fiks")]
        public string Fiks { get; private set; }

        [DisplayName("wuzetki_dynam")] 
        public string WzDlaFa { get; private set; }

        [DisplayName("LOGO")]
        public string Logo { get; private set; }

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
        public string RazemWaluta { get; private set; }

         [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        [DisplayName("Faktor")]
        public string Faktor { get; private set; }

        [DisplayName("Sprzedawca")]
        public string SprzedawcaTekst { get; private set; }

        [DisplayName("DokspId")]
        public string DokspId { get; private set; }

        [DisplayName("Rodzaj")]
        public string Rodzaj { get; private set; }

        #endregion

        public ClMapFaWalutowaRyn(ClDaneDokumentSp dok, string orygKopia, string zamiastOrygKopia, bool czyLogoFa, bool czyWzDlaFa, bool drukujSprzedawca
            )
        {
            // The sale date is filled from the issue date, not from a transaction date, so both
            // printed dates are equal.
            DataWystawienia = dok.DataWystawienia.ToString("yyyy.MM.dd");
            DataSprzedazy = dok.DataWystawienia.ToString("yyyy.MM.dd");
            Numer = dok.Numer;
            DokspId = dok.DokspId.ToString();
            Rodzaj = dok.Rodzaj;


            NazwaNabywcy = dok.DaneNabywcy.FNazwa;
            NazwaAdres = dok.DaneNabywcy.AdresNabywcy;
            NipNabywcy = dok.DaneNabywcy.FNip;

            // Historical buyer data, when present, overrides all three buyer fields at once.
            if (dok.HistoryczneDaneNabywcy != null)
            {
                NazwaNabywcy = dok.HistoryczneDaneNabywcy.FNazwa;
                NazwaAdres = dok.HistoryczneDaneNabywcy.AdresNabywcy;
                NipNabywcy = dok.HistoryczneDaneNabywcy.FNip;
            }

            SposobPlatnosci = dok.SposobPlatnosciNazwa;
            TerminPlatnosci = dok.TerminPlatnosci.ToString("yyyy.MM.dd");

            // Only "O" gives ORYGINAŁ. Every other code, including "E" and null, prints KOPIA,
            // unless a non-empty zamiastOrygKopia replaces it.
            StanWydruku = (orygKopia == "O") ? "ORYGINAŁ" : "KOPIA";

            if (!string.IsNullOrEmpty(zamiastOrygKopia))
            {
                StanWydruku = zamiastOrygKopia;
            }

            

            Wystawil = dok.Wystawil;
            Skrot = dok.Skrot;
            Fiks = dok.Fiks;

            //ew logo i krd
            if(czyLogoFa)
            {
                Logo = "Logo.jpg";
            }

            // The export heading appears only when RodzajKraj is "N", and it names the document
            // currency.
            if (dok.RodzajKraj == "N")
            {
                NaglowekEksportowy = "FAKTURA EKSPORTOWA, WARTOŚĆ W " + dok.SymbolWaluta;
            }

            TabelaNbp = dok.NumerTabeli;
            // The rate uses plain decimal ToString, so it prints with its stored scale and the
            // current culture's separator.
            Kurs = "Kurs: " + dok.Kurs.ToString();
            DataObowiazywaniaKursu = dok.DataPublikacji.ToString("yyyy.MM.dd");

            SvTabelaVat vat = SvFactory.DajTabeleVat();
            // Item1, Item2 and Item3 feed NettoPln, VatPln and BruttoPln, in that order.
            Tuple<decimal, decimal, decimal> podsumowanieTabeli = vat.ZwrocPodsumowanieZTabeliVat(dok.DokspId);
            

            // Whenever Item1 is zero, including a genuinely zero net total, the amounts come
            // instead from ClObliczeniaKurs, built from the document rate, net and VAT. In both
            // branches gross shows four decimals, while net and VAT show two.
            if (podsumowanieTabeli.Item1 == 0)
            {
                ClObliczeniaKurs kurs = new ClObliczeniaKurs(dok.Kurs, dok.Netto, dok.Vat);
                NettoPln = kurs.Netto.ToString("### ### ##0.00");
                VatPln = kurs.Vat.ToString("### ### ##0.00");
                BruttoPln = kurs.Brutto.ToString("### ### ##0.0000");
            }
            else
            {
                NettoPln = podsumowanieTabeli.Item1.ToString("### ### ##0.00");
                VatPln = podsumowanieTabeli.Item2.ToString("### ### ##0.00");
                BruttoPln = podsumowanieTabeli.Item3.ToString("### ### ##0.0000");
            }


            Wystawil = dok.Wystawil;

            // Razem uses the grouped two-decimal format: net 1000000 plus VAT 230000 in EUR gives
            // "1 230 000.00 EUR". RazemWaluta keeps the unformatted sum and joins the symbol with
            // "|".
            Razem = (dok.Netto + dok.Vat).ToString("### ### ##0.00") + " " + dok.SymbolWaluta;
            RazemWaluta = (dok.Netto + dok.Vat).ToString() + "|" + dok.SymbolWaluta;
            Uwagi = dok.Uwagi;
            // Faktor stays a separate field here instead of being appended to Uwagi.
            Faktor = dok.Faktor;

            // The delivery-note text and the seller caption are set only when their flags are on;
            // otherwise they remain null.
            if (czyWzDlaFa)
            {
                WzDlaFa = dok.WzDlaFaktury;
            }

            if (drukujSprzedawca)
            {
                SprzedawcaTekst = "Sprzedawca:";
            }
            
        }
    }
}
