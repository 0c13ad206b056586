/*
 * Builds a register of documents from report lines, one row per distinct DokId in first-seen
 * order. The amount is shown as income for kind 'P' or as expense for kind 'W'. Income and expense
 * totals are returned through out parameters and repeated in a closing summary row, whose leading
 * cells get a merge entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    public class ClPozycjaRaportowa
    {
        public DateTime DataWystawienia { get; private set; }
        public string Numer { get; private set; }
        public string Skrot { get; private set; }
        public string Opis { get; private set; }
        public decimal Wartosc { get; private set; }
        public Char Rodzaj { get; private set; }
        public Int32 DokId { get; private set; }

        public ClPozycjaRaportowa(DateTime dataWystawienia, string numer, string skrot, string opis, decimal wartosc, Char rodzaj, int dokId)
        {
            DataWystawienia = dataWystawienia;
            Numer = numer;
            Skrot = skrot;
            Opis = opis;
            Wartosc = wartosc;
            Rodzaj = rodzaj;
            DokId = dokId;
        }

        /// <summary>
        /// poz is indexed by position, so each DokId row takes the kind and amount of its first
        /// line.
        /// </summary>
        public static ClDaneWiersz[] BuildReportRows(List<ClPozycjaRaportowa> poz,ClUstawieniaSzablon ust, out decimal sumaPrzychod, out decimal sumaRozchod, out List<ClLacz> listaMerge)
        {
            List<ClDaneWiersz> lista = new List<ClDaneWiersz>();
            var przychod = "-";
            var rozchod = "-";
            // DokIds already written. A later line with the same DokId produces no row and adds
            // nothing to the sums.
            List<int> dokumentyId = new List<int>();
            sumaPrzychod = default(decimal);
            sumaRozchod = default(decimal);

            listaMerge = new List<ClLacz>();
            int ile = 0;
            // A row whose Rodzaj is neither 'P' nor 'W' shows "-" in both amount columns and adds
            // nothing to either sum.
            for (int a = 0; a < poz.Count(); a++)
            {
                if (poz[a].Rodzaj == 'P')
                {
                    przychod = poz[a].Wartosc.ToString("### ### ##0.00");
                    rozchod = "-";
                }
                else if (poz[a].Rodzaj == 'W')
                {
                    przychod = "-";
                    rozchod = poz[a].Wartosc.ToString("### ### ##0.00");
                }
                else
                {
                    przychod = "-";
                    rozchod = "-";
                }
                // Example: lines (DokId 5, 'P', 100), (5, 'P', 40) and (6, 'W', 30) give two rows,
                // with sumaPrzychod 100 and sumaRozchod 30.
                if (dokumentyId.Contains(poz[a].DokId) == false)
                {
                    dokumentyId.Add(poz[a].DokId);
                    if (poz[a].Rodzaj == 'P')
                    {
                        sumaPrzychod = sumaPrzychod + poz[a].Wartosc;
                    }
                    else if (poz[a].Rodzaj == 'W')
                    {
                        sumaRozchod = sumaRozchod + poz[a].Wartosc;
                    }

                    // DataWystawienia.ToString() uses the current culture's default date and time
                    // format.
                    lista.Add(ClOgolneDb.DajWiersz((ile + 1).ToString(), poz[a].DataWystawienia.ToString(), string.Empty, poz[a].Numer, poz[a].Skrot, poz[a].Opis, przychod, rozchod));
                    ile++;
                }
            }

            var podsum = ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Podsumowanie raportu (przychody i rozchody)",
                sumaPrzychod.ToString("### ### ##0.00"), sumaRozchod.ToString("### ### ##0.00"));
            // Cells 5 and 6 are the summary label and the income total.
            podsum.Wiersz[5].Ustawienia = ClOgolneDb.UstawBold(0);
            podsum.Wiersz[6].Ustawienia = ClOgolneDb.UstawBold(0);
            lista.Add(podsum);
            // ile equals the number of document rows, which is also the zero-based index of the
            // summary row just added.
            listaMerge.Add(ClOgolneDb.Merge(0, ile, 4, false));

            return lista.ToArray();

        }
    }
}
