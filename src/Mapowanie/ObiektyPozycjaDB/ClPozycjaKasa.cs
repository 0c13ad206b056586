namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    using System.Collections.Generic;
    using System.Linq;
    using ClDataContract;

    /// <summary>
    /// Klasa pozycji do kasa i bank
    /// </summary>
    public class ClPozycjaKasa
    {
        /// <summary>
        /// Gets opis
        /// </summary>
        public string Opis { get; private set; }

        /// <summary>
        /// Gets wartość
        /// </summary>
        public string Wartosc { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClPozycjaKasa class.
        /// </summary>
        /// <param name="opis">opis</param>
        /// <param name="wartosc">wartość</param>
        public ClPozycjaKasa(string opis, decimal wartosc)
        {
            this.Opis = opis;
            // This adds one more group level than ClMapZd. For example, 1234567.8 becomes "1 234
            // 567.80", and 0 becomes "0.00".
            this.Wartosc = wartosc.ToString("### ### ##0.00");
        }

        /// <summary>
        /// Dajemy pozycje kp kw
        /// </summary>
        /// <param name="poz">pozycje dokumentu kp kw</param>
        /// <returns>zwraca tablice</returns>
        public static ClDaneWiersz[] DajPozycjeKpKw(List<ClPozycjaKasa> poz)
        {
            var listaDocelowa = new List<ClDaneWiersz>();
            var brak = string.Empty;

            for (int i = 0; i < poz.Count(); i++)
            {
                listaDocelowa.Add(ClOgolneDb.DajWiersz(poz[i].Opis, poz[i].Wartosc, brak));
            }

            return listaDocelowa.ToArray();
        }
    }
}
