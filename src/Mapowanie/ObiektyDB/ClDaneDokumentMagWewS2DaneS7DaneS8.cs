/*
 * Holds read-only values of one document that the constructor sets once; nothing changes them
 * afterwards.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    using System;

    public class ClDaneDokumentMagWewS2DaneS7DaneS8
    {
        public string Numer { get; private set; }
        public DateTime DataWystawienia { get; private set; }
        public string Trasa { get; private set; }
        public decimal WagaRzeczywista { get; private set; }
        public string Kierowca { get; private set; }

        public string NumerCmr { get; private set; }
        public string KodKreskowy { get; private set; }
        public string PrzewoznikNazwa { get; private set; }
        public string PrzewoznikAdres { get; private set; }

        /// <summary>
        /// The argument order differs from the property order: numerCmr and kodKreskowy come before
        /// the driver argument, which is spelled kierowaca and stored in Kierowca. Positional
        /// callers must follow this signature, and every argument is stored without change.
        /// </summary>
        public ClDaneDokumentMagWewS2DaneS7DaneS8(string numer, DateTime dataWystawienia, string trasa, decimal wagaRzeczywista, string numerCmr, string kodKreskowy, string kierowaca, string przewoznikNazwa, string przewoznikAdres)
        {
            this.Numer = numer;
            this.DataWystawienia = dataWystawienia;
            this.Trasa = trasa;
            this.WagaRzeczywista = wagaRzeczywista;
            this.NumerCmr = numerCmr;
            this.KodKreskowy = kodKreskowy;
            this.Kierowca = kierowaca;
            this.PrzewoznikNazwa = przewoznikNazwa;
            this.PrzewoznikAdres = przewoznikAdres;
        }
    }
}
