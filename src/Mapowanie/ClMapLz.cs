/*
 * Copies the header of a loading list from a ClDokumentLz into printable strings. The printed date
 * is the closing date, not the current time, and name and address are flattened to a single line.
 */
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using System;
using System.ComponentModel;

namespace SelroTro.ClSwDb.Mapowanie
{
    /// <summary>
    /// KLASA MAPUJĄCA LISTĘ ZAŁADUNKOWĄ NA WYDRUK
    /// </summary>
    public class ClMapLz
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Numer_LZ")]
        public string Numer { get; private set; }

        [DisplayName("Nazwa_nabywcy")]
        public string Nabywca { get; private set; }

        [DisplayName("Adres_Nabywcy")]
        public string NabywcaAdres { get; private set; }

        [DisplayName("NIP_Nabywcy")]
        public string NabywcaNip { get; private set; }

        [DisplayName("NR_FIKSX")]
        public string Fiks { get; private set; }

        [DisplayName("Symbol")]
        public string Skrot { get; private set; }

        [DisplayName("Trasa")]
        public string Trasa { get; private set; }

        public ClMapLz(ClDokumentLz naglowek)
        {
            // Only the date part is printed, as year-month-day with hyphens, independent of
            // culture.
            DataWystawienia = naglowek.DataZamkniecia.ToString("yyyy-MM-dd");
            Numer = naglowek.Numer;
            // CR and LF are replaced separately, so a CRLF break becomes two spaces; a null Nazwa
            // throws a NullReferenceException on Replace.
            Nabywca = naglowek.Nazwa.Replace("\r", " ").Replace("\n", " ");
            // Parts are joined before replacement, so a null part just adds nothing and does not
            // throw.
            NabywcaAdres = (naglowek.Kod + " " + naglowek.Miejscowosc + " " + naglowek.Ulica).Replace("\r", " ").Replace("\n", " ");
            NabywcaNip = naglowek.Nip;
            Fiks = naglowek.Fiks;
            Skrot = naglowek.Skrot;
            Trasa = naglowek.Trasa;
        }
    }
}
