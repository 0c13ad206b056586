/*
 * Holds one document line converted by an exchange rate and turns a list of them into numbered
 * rows plus a sum row.
 */
using SelroTro.ClDataContract;
using System.Collections.Generic;
using System.Linq;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    public class ClPozycjaNkRyn
    {
        #region Properties
        public string NrMotonet { get; private set; }
        public string Nazwa { get; private set; }
        public decimal Ilosc { get; private set; }
        public decimal Kwota { get; private set; }
        public decimal Wartosc { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Kwota and suma are divided by kurs, while Ilosc is kept as given. A kurs of zero throws
        /// DivideByZeroException.
        /// </summary>
        public ClPozycjaNkRyn(string nrMotonet, string nazwa, decimal ilosc, decimal kwota, decimal suma, decimal kurs)
        {
            NrMotonet = nrMotonet;
            Nazwa = nazwa;
            Ilosc = ilosc;
            Kwota = kwota / kurs;
            Wartosc = suma / kurs;
        }
        #endregion

        #region Methods

        public static ClDaneWiersz[] DajPozycjeNk(List<ClPozycjaNkRyn> poz, ClUstawieniaSzablon ust, decimal sumaWartosc, decimal sumaIlosc)
        {
            // A null or empty list returns null, not an empty array.
            if (poz == null || poz.Count == 0) return null;

            var listaWiersze = new List<ClDaneWiersz>();
            var adnotacje = string.Empty;

            for (int i = 0; i < poz.Count; i++)
            {
                listaWiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(), poz[i].NrMotonet + " " + poz[i].Nazwa,
                    adnotacje, poz[i].Ilosc.ToString("### ### ##0.00"),
                    poz[i].Kwota.ToString("### ### ##0.00"),
                    poz[i].Wartosc.ToString("### ### ##0.00")));
            }
            // The sum row prints the caller's totals as given; they are not recomputed from poz.
            listaWiersze.Add(ClOgolneDb.DajWiersz(string.Empty, "Suma", adnotacje,
                    sumaIlosc.ToString("### ### ##0.00"),
                    string.Empty,
                    sumaWartosc.ToString("### ### ##0.00")));
            return listaWiersze.ToArray();
        }

        #endregion
    }
}
