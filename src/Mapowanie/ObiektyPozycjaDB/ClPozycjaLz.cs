namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    using System.Collections.Generic;
    using System.Linq;
    using ClDataContract;

    /// <summary>
    /// Klasa pozycji dla lz
    /// </summary>
    public class ClPozycjaLz
    {
        /// <summary>
        /// Gets or sets numer porządkowy uzupełniane przez wydruk
        /// </summary>
        public int Lp { get; set; }

        /// <summary>
        /// Gets prefiks
        /// </summary>
        public string Prefiks { get; private set; }

        /// <summary>
        /// Gets indeks
        /// </summary>
        public string Indeks { get; private set; }

        /// <summary>
        /// Gets nazwa
        /// </summary>
        public string Nazwa { get; private set; }

        /// <summary>
        /// Gets numer opakowania
        /// </summary>
        public string NumerOpakowania { get; private set; }

        /// <summary>
        /// Gets ilość na opakowaniu
        /// </summary>
        public string IloscOpakowanie { get; private set; }

        /// <summary>
        /// Gets ilość na dokumencie
        /// </summary>
        public string IloscDokument { get; private set; }

        /// <summary>
        /// Gets jednostka miary z opakowania
        /// </summary>
        public string JednostkaMiary { get; private set; }

        /// <summary>
        /// Gets opis wariantu taryfa celna
        /// </summary>
        public string TaryfaCelna { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ClPozycjaLz class.
        /// </summary>
        /// <param name="iloscDokument">ilość na dokumencie</param>
        /// <param name="prefiks">prefiks</param>
        /// <param name="indeks">indeks</param>
        /// <param name="nazwa">nazwa</param>
        /// <param name="iloscOpakowanie">ilość na opakowaniu</param>
        /// <param name="numerOpakowania">numer opakowania</param>
        /// <param name="pozId">pozidtowaru</param>
        /// <param name="lp">nr lp</param>
        /// <param name="jednostkaMiary">jednostka miary</param>
        /// <param name="taryfaCelna">opis</param>
        public ClPozycjaLz(decimal iloscDokument, string prefiks, string indeks, string nazwa, decimal iloscOpakowanie, string numerOpakowania, int pozId, int lp, string jednostkaMiary, string taryfaCelna)
        {
            this.Lp = lp;
            // A position id of 0 prints "*" instead of the document quantity.
            this.IloscDokument = pozId == 0 ? "*" : iloscDokument.ToString();
            this.Prefiks = prefiks;
            this.Indeks = indeks;
            this.Nazwa = nazwa;
            this.IloscOpakowanie = iloscOpakowanie.ToString();
            this.NumerOpakowania = numerOpakowania;
            this.JednostkaMiary = jednostkaMiary;
            this.TaryfaCelna = taryfaCelna;
        }

        /// <summary>
        /// Initializes a new instance of the ClPozycjaLz class.
        /// </summary>
        public ClPozycjaLz()
        {
        }

        /// <summary>
        /// Jeżeli towar jest regenerowany
        /// </summary>
        /// <param name="pozycja">zregenerowany indeks</param>
        /// <returns>zwraca pozycję do lz</returns>
        public ClPozycjaLz KopiujRegeneracje(ClPozycjaLz pozycja)
        {
            ClPozycjaLz wynik = new ClPozycjaLz()
            {
                IloscOpakowanie = pozycja.IloscOpakowanie,
                Prefiks = pozycja.Prefiks,
                Indeks = pozycja.Indeks,
                Nazwa = pozycja.Nazwa,
                NumerOpakowania = pozycja.NumerOpakowania,
                IloscDokument = pozycja.IloscDokument,
                JednostkaMiary = pozycja.JednostkaMiary,
                TaryfaCelna = pozycja.TaryfaCelna
            };

            return wynik;
        }

        /// <summary>
        /// Dajemy pozycje LZ
        /// </summary>
        /// <param name="poz">pozycje dokumentu LZ</param>
        /// <returns>zwraca tablice</returns>
        public static ClDaneWiersz[] DajPozycjeLz(List<ClPozycjaLz> poz)
        {
            var listaDocelowa = new List<ClDaneWiersz>();
            var brak = string.Empty;

            for (int i = 0; i < poz.Count(); i++)
            {
                // The first column is the 1-based position in the list, not Lp. The third column
                // is always empty.
                listaDocelowa.Add(ClOgolneDb.DajWiersz((i + 1).ToString(), poz[i].Prefiks, brak, poz[i].Indeks, poz[i].Nazwa, poz[i].TaryfaCelna, poz[i].NumerOpakowania, poz[i].IloscOpakowanie, poz[i].IloscDokument, poz[i].JednostkaMiary));
            }

            return listaDocelowa.ToArray();
        }
    }
}
