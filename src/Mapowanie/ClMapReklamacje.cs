/*
 * Turns one complaint's raw values into printable strings, with czyRynek choosing between two
 * encodings of the flag values and two sets of header texts. When czyRynek is true, flags are read
 * as letters (T, W, K) and the buyer block is filled from daneNabywcy; otherwise flags are read as
 * digit codes and the printout gets a different title, seal caption and three fixed notes. The
 * print date is the current time, while the sale document line uses dataWystawienia.
 */
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using System;
using System.ComponentModel;

namespace SelroTro.ClSwDb.Mapowanie
{
    /// <summary>
    /// Klasa mapujaca reklamacje na zmienne do wydruku
    /// </summary>
    public class ClMapReklamacje
    {
        [DisplayName("Numer_reklamacji")]
        public string NumerReklamacji { get; private set; }

        [DisplayName("Data")]
        public string Data { get; private set; }

        [DisplayName("kod_kreskowy_128")]
        public string KodKreskowy { get; private set; }

        [DisplayName("Marka")]
        public string Marka { get; private set; }

        [DisplayName("Model")]
        public string Model { get; private set; }

        [DisplayName("Rok_produkcji")]
        public string RokProdukcji { get; private set; }

        [DisplayName("Numer_nadwozia")]
        public string NumerNadwozia { get; private set; }

        [DisplayName("Numer_silnika")]
        public string NumerSilnika { get; private set; }

        [DisplayName("Numer_fabryczny")]
        public string NumerFabryczny { get; private set; }

        [DisplayName("Czy_montowane")]
        public string CzyMontowane { get; private set; }

        [DisplayName("Montaz_warsztat")]
        public string MontazWarszatat { get; private set; }

        [DisplayName("Montaz_adres")]
        public string MontazAdres { get; private set; }

        [DisplayName("Montaz_data")]
        public string MontazData { get; private set; }

        [DisplayName("Montaz_licznik")]
        public string MontazStanLicznika { get; private set; }

        [DisplayName("Demontaz_warsztat")]
        public string DemontazWarsztat { get; private set; }

        [DisplayName("Demontaz_adres")]
        public string DemontazAdres { get; private set; }

        [DisplayName("Demontaz_data")]
        public string DemontazData { get; private set; }

        [DisplayName("Demontaz_licznik")]
        public string DemontazStanLicznika { get; private set; }

        [DisplayName("Opis_wady")]
        public string OpisWady { get; private set; }

        [DisplayName("Wykrycie_wady")]
        public string WykrycieWady { get; private set; }

        [DisplayName("Uwagi")]
        public string Uwagi { get; private set; }

        [DisplayName("Zwrot_kosztow")]
        public string CzyZwrotKosztow { get; private set; }

        [DisplayName("Wymiana")]
        public string CzyWymiana { get; private set; }

        [DisplayName("Korekta_dokumentu")]
        public string CzyKorekta { get; private set; }

        [DisplayName("Nazwa_artykulu")]
        public string NazwaArtykulu { get; private set; }

        [DisplayName("Adres_sprzedazy")]
        public string AdresSprzedazy { get; private set; }

        [DisplayName("Rodzaj_dokumentu")]
        public string RodzajDokumentu { get; private set; }

        [DisplayName("DaneNabywcy")]
        public string DaneNabywcy { get; private set; }

        [DisplayName("DaneNabywcyNaglowek")]
        public string DaneNabywcyNaglowek { get; private set; }

        [DisplayName("zgloszenie")]
        public string Zgloszenie { get; private set; }

        [DisplayName("Adnotacja1")]
        public string Adnotacja1 { get; private set; }

        [DisplayName("Adnotacja2")]
        public string Adnotacja2 { get; private set; }

        [DisplayName("Adnotacja3")]
        public string Adnotacja3 { get; private set; }


        /// <summary>
        /// Parameters follow the same order as the columns selected by Query1 and Query2 in
        /// SvReklamacjeBase.
        /// </summary>
        public ClMapReklamacje(string numerReklamacji, string kodKreskowy, string marka, string model, string rokProdukcji, string numerNadwozia, string numerSilnika,
                                string numerFabryczny, string czyMontowane, string montazWarszatat, string montazAdres, string montazData, string montazStanLicznika,
                                string demontazWarsztat, string demontazAdres, string demontazData, string demontazStanLicznika, string opisWady, string wykrycieWady,
                                string uwagi, string czyZwrotKosztow, string czyWymiana, string prefiks, string indeks, string nazwaArt, string skrot, string nazwaKon, string numerDokSp, DateTime dataWystawienia, ClDaneNabywcy daneNabywcy, bool czyRynek)
        {
            NumerReklamacji = numerReklamacji;
            // Culture-dependent current date and time, not any date of the complaint itself.
            Data = DateTime.Now.ToString();
            // A null barcode becomes an empty string; Query2 always selects an empty kodkreskowy.
            KodKreskowy = string.IsNullOrEmpty(kodKreskowy) ? string.Empty : kodKreskowy;
            Marka = marka;
            Model = model;
            RokProdukcji = rokProdukcji;
            NumerNadwozia = numerNadwozia;
            NumerSilnika = numerSilnika;
            NumerFabryczny = numerFabryczny;
            // In market mode "T" means TAK, otherwise "1" does; anything else, null included,
            // gives NIE. For example, "1" with czyRynek true gives NIE.
            CzyMontowane = czyRynek ? czyMontowane == "T" ? "TAK" : "NIE" : czyMontowane == "1" ? "TAK" : "NIE";
            MontazWarszatat = montazWarszatat;
            MontazAdres = montazAdres;
            MontazData = montazData;
            MontazStanLicznika = montazStanLicznika;
            DemontazWarsztat = demontazWarsztat;
            DemontazAdres = demontazAdres;
            DemontazData = demontazData;
            DemontazStanLicznika = demontazStanLicznika;
            OpisWady = opisWady;
            WykrycieWady = wykrycieWady;
            Uwagi = uwagi;
            // Only exactly "0" gives "-"; null, empty or any other value gives "+", in both modes.
            CzyZwrotKosztow = czyZwrotKosztow == "0" ? "-" : "+";
            // In market mode "W" marks an exchange, otherwise "1" does.
            CzyWymiana = czyRynek ? czyWymiana == "W" ? "+" : "-" : czyWymiana == "1" ? "+" : "-";
            // Reads the same czyWymiana value: with czyRynek false, "0" gives Wymiana "-" and
            // Korekta "+", "1" gives "+" and "-", and any other value gives "-" for both. With
            // czyRynek true, "W" and "K" select one each and other values give "-" for both.
            CzyKorekta = czyRynek ? czyWymiana == "K" ? "+" : "-" : czyWymiana == "0" ? "+" : "-";
            // Prefix, index and article name are joined with single spaces.
            NazwaArtykulu = prefiks + " " + indeks + " " + nazwaArt;
            // Produces "<number> / <date>", with the date as year-month-day independent of
            // culture.
            RodzajDokumentu = numerDokSp + " / " + dataWystawienia.ToString("yyyy-MM-dd");
            AdresSprzedazy = skrot + "; " + nazwaKon;    
            // daneNabywcy is dereferenced only when czyRynek is true, so it may be null otherwise;
            // the three parts are separated by CRLF line breaks.
            DaneNabywcy = czyRynek ? daneNabywcy.FNazwa + "\r\n" + daneNabywcy.AdresNabywcy + "\r\n" + daneNabywcy.FNip : string.Empty;
            DaneNabywcyNaglowek = czyRynek ? "DANE KONTRAHENTA" : "PIECZĘĆ PARTNERA HANDLOWEGO";
            Zgloszenie = czyRynek ? "ZGŁOSZENIE REKLAMACYJNE" : "SELROTRO ZGŁOSZENIE REKLAMACYJNE";
            // The three notes are filled only when czyRynek is false and are empty strings in
            // market mode.
            Adnotacja1 = czyRynek ? string.Empty : "W przypadku reklamacji elementów układu zapłonowego oraz  popm paliwa prosimy o dołączenie kopii dowodu rejestracyjnego.";
            Adnotacja2 = czyRynek ? string.Empty : "SelroTro sp. z.o.o zastrzega sobie możliwość żądania dodatkowych dokumentów, jeśli uzna za niezbędne do rozstrzygnięcia o przyczynie powstania usterki.";
            Adnotacja3 = czyRynek ? string.Empty : "Podstawą przyjęcia protokołu jest jego zgodność z wersją elektroniczną w systemie eReklamacje.";
        }
    }
}
