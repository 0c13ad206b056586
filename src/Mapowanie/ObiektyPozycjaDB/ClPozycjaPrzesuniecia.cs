/*
 * Holds one line of a stock transfer and builds the numbered table rows for either side from a
 * shared list. A line is a source line when its kind character is 'V' and a target line otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    public class ClPozycjaPrzesuniecia
    {
        public string Prefiks { get; private set; }
        public string Indeks { get; private set; }
        public string Nazwa { get; private set; }
        public decimal Ilosc { get; private set; }
        public bool PozycjaZrodlowa { get; private set; }

        public ClPozycjaPrzesuniecia(string prefiks, string indeks, string nazwa, decimal ilosc, Char rodzaj)
        {
            Prefiks = prefiks;
            Indeks = indeks;
            Nazwa = nazwa;
            Ilosc = ilosc;
            // Any kind other than 'V', including lowercase 'v', counts as a target line.
            PozycjaZrodlowa = rodzaj == 'V';
        }

        /// <summary>
        /// Null or empty input returns null, but a list with no source lines returns an empty
        /// array. Numbering counts only the source lines, starting from 1.
        /// </summary>
        public static ClDaneWiersz[] BuildSourceTransferRows(List<ClPozycjaPrzesuniecia> poz)
        {
            if (poz == null || poz.Count == 0)
                return null;

            List<ClDaneWiersz> towary = new List<ClDaneWiersz>();

            int a = 0;

            foreach (var item in poz.Where(x => x.PozycjaZrodlowa))
            {
                a++;
                towary.Add(ClOgolneDb.DajWiersz(a.ToString(), item.Nazwa, string.Empty, item.Prefiks, item.Indeks, item.Ilosc.ToString()));
            }


            return towary.ToArray();
        }

        /// <summary>
        /// Mirrors BuildSourceTransferRows over the non-source lines, with its own numbering
        /// starting from 1.
        /// </summary>
        public static ClDaneWiersz[] BuildTargetTransferRows(List<ClPozycjaPrzesuniecia> poz)
        {
            if (poz == null || poz.Count == 0)
                return null;

            List<ClDaneWiersz> towary = new List<ClDaneWiersz>();

            int a = 0;

            foreach (var item in poz.Where(x => x.PozycjaZrodlowa == false))
            {
                a++;
                towary.Add(ClOgolneDb.DajWiersz(a.ToString(), item.Nazwa, string.Empty, item.Prefiks, item.Indeks, item.Ilosc.ToString()));
            }


            return towary.ToArray();
        }
    }
}
