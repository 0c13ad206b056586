namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    using System.Collections.Generic;
    using System.Linq;
    using ClDataContract;

    /// <summary>
    /// Klasa pozycji dla protokołu zwrotu
    /// </summary>
    public class ClPozycjaProtokolZwrotu : ClPozycjaBaza
    {
        /// <summary>
        /// Gets ilość
        /// </summary>
        public string Ilosc { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClPozycjaProtokolZwrotu class.
        /// </summary>
        /// <param name="prefiks">prefiks indeksu</param>
        /// <param name="indeks">indeks</param>
        /// <param name="nazwa">nazwa pozycji</param>
        /// <param name="jednostkaMiary">jm</param>
        /// <param name="ilosc">ilosc</param>
        public ClPozycjaProtokolZwrotu(string prefiks, string indeks, string nazwa, string jednostkaMiary, decimal ilosc)
            : base(prefiks, indeks, nazwa, jednostkaMiary)
        {
            // Culture-default formatting with no fixed number of decimals, so 2.000m prints with
            // its stored scale as "2.000".
            this.Ilosc = ilosc.ToString();
        }

        /// <summary>
        /// Dajemy pozycje protokol zwrotu
        /// </summary>
        /// <param name="poz">pozycje protokołu zwrotu</param>
        /// <returns>zwraca tablice</returns>
        public static ClDaneWiersz[] DajPozycjeProtokolZwrotu(List<ClPozycjaProtokolZwrotu> poz)
        {
            var listaDocelowa = new List<ClDaneWiersz>();

            for (int i = 0; i < poz.Count(); i++)
            {
                // The first column is a 1-based row number, and the third column is always empty,
                // matching the Lz row layout.
                listaDocelowa.Add(ClOgolneDb.DajWiersz((i + 1).ToString(), poz[i].Prefiks, string.Empty, poz[i].Indeks, poz[i].Nazwa, poz[i].Ilosc, poz[i].JednostkaMiary));
            }

            return listaDocelowa.ToArray();
        }
    }
}
