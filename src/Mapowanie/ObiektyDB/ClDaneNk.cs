/*
 * Holds read-only values of one document, including a ClDaneNabywcy and the VatEu flag, which the
 * full constructor sets.
 */
using System;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    public class ClDaneNk
    {
        public string Numer { get; private set; }
        public DateTime DataWystawienia { get; private set; }
        public ClDaneNabywcy DaneNabywcy { get; private set; }
        public decimal Wartosc { get; private set; }
        public string SymbolWaluta { get; private set; }
        public string Tresc { get; private set; }
        public string Skrot { get; private set; }
        public string Wystawil { get; private set; }
        public bool VatEu { get; private set; }
        public string NrDostawcy { get; private set; }
        public string NrZr { get; private set; }

        /// <summary>
        /// Leaves every property at its default: null strings, a default DateTime, a zero amount
        /// and a false flag. The setters are private, so such an instance cannot be filled in from
        /// outside afterwards.
        /// </summary>
        public ClDaneNk()
        {
            
        }

        /// <summary>
        /// Here nrZr comes before nrDostawcy, the reverse of the property order, so positional
        /// callers must follow this signature.
        /// </summary>
        public ClDaneNk(string numer, DateTime dataWystawienia, ClDaneNabywcy daneNabywcy, decimal wartosc, string symbolWaluta, string tresc, string skrot, string wystawil, bool vatEu, string nrZr, string nrDostawcy)
        {
            this.Numer = numer;
            this.DataWystawienia = dataWystawienia;
            this.DaneNabywcy = daneNabywcy;
            this.Wartosc = wartosc;
            this.SymbolWaluta = symbolWaluta;
            this.Tresc = tresc;
            this.Skrot = skrot;
            this.Wystawil = wystawil;
            this.VatEu = vatEu;
            this.NrZr = nrZr;
            this.NrDostawcy = nrDostawcy;
        }
    }
}
