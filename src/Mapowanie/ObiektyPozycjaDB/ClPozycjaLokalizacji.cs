/*
 * Holds one stock-location line of a document and turns a list of them into numbered table rows
 * built by ClOgolneDb.DajWiersz. The quantity is shown once per run of consecutive rows with the
 * same IdDok, and the warehouse code is mapped to a short label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    public class ClPozycjaLokalizacji
    {
        public decimal Ilosc { get; private set; }
        public string Magazyn { get; private set; }
        public string Rzad { get; private set; }
        public string Regal { get; private set; }
        public string Poziom { get; private set; }
        public string Paleta { get; private set; }
        public string Prefiks { get; private set; }
        public string Indeks { get; private set; }
        public Int32 IdDok { get; private set; }
        public string Strefa { get; private set; }

        public ClPozycjaLokalizacji(decimal ilosc, string magazyn, string rzad, string regal, string poziom, string paleta, string prefiks, string indeks, int idDok, string strefa)
        {
            Ilosc = ilosc;
            Magazyn = magazyn;
            Rzad = rzad;
            Regal = regal;
            Poziom = poziom;
            Paleta = paleta;
            Prefiks = prefiks;
            Indeks = indeks;
            IdDok = idDok;
            Strefa = strefa;
        }
        /// <summary>
        /// Returns null, not an empty array, for a null or empty list.
        /// </summary>
        public static ClDaneWiersz[] BuildLocationRows(List<ClPozycjaLokalizacji> lista)
        {
            if (lista == null || lista.Count == 0) return null;
            // dok starts at 0, so a first row whose IdDok is 0 shows "-" instead of its quantity.
            int dok = 0;
            List<ClDaneWiersz> towary = new List<ClDaneWiersz>();
            int a = 0;

            string ilosc = string.Empty;
            foreach (var row in lista)
            {
                // Only a change of IdDok from the previous row shows the quantity: IdDok 4, 4, 9,
                // 4 gives amount, "-", amount, amount.
                if (row.IdDok != dok)
                {
                    dok = row.IdDok;
                    ilosc = Math.Abs(row.Ilosc).ToString();
                }
                else ilosc = "-";
                a++;
                // Magazyn "1" shows MP, "2" shows GP, and any other value, null included, shows
                // MKR.
                towary.Add(ClOgolneDb.DajWiersz(a.ToString(), row.Strefa, string.Empty, row.Prefiks, row.Indeks,
                    ilosc, row.Magazyn == "1" ? "MP" : row.Magazyn == "2" ? "GP" : "MKR", row.Rzad, row.Regal, row.Poziom, row.Paleta));
            }
            return towary.ToArray();
        }
    }
}
