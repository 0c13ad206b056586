/*
 * Prepares shipping-list positions and renders them as report rows. DajPozycjeLpDajSuma merges
 * positions linked through Kontrgp and returns a filtered list plus grand totals of packages and
 * weight. It mutates the passed objects in place. DajPozycjeS7 (three rows per position) and
 * DajPozycje_S2_S8 (one row per position) call it first, then add a total row. When
 * DajWarunekWagaRzeczywista accepts the given actual weight, that weight replaces the summed one,
 * and per-row weights show a dash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    public class ClPozycjaLpWew
    {
        #region Properties
        public string Skrot { get; private set; }
        public string Miejscowosc { get; }
        public decimal IloscOpakowan { get; private set; }
        public decimal Waga { get; private set; }
        public string Uwagi { get; }
        public string Kontrgp { get; }
        public string KontrId { get; }
        public string NumerLz { get; }
        public string Panstwo { get; }
        public string Kod { get; }
        public string Ulica { get; }
        public string DostawaPanstwo { get; private set; }
        public string DostawaKod { get; private set; }
        public string DostawaUlica { get; private set; }
        public string DostawaMiejscowosc { get; }
        #endregion

        #region Constructor
        public ClPozycjaLpWew(string skrot, string miejscowosc, decimal iloscOpakowan, decimal waga, string uwagi, string kontrgp, string kontrId, string numerLz, string panstwo, string kod, string ulica, string dostawaPanstwo, string dostawaKod, string dostawaUlica, string dostawaMiejscowosc)
        {
            Skrot = skrot;
            Miejscowosc = miejscowosc;
            IloscOpakowan = iloscOpakowan;
            Waga = waga;
            Uwagi = uwagi;
            Kontrgp = kontrgp;
            KontrId = kontrId;
            NumerLz = numerLz;
            Panstwo = panstwo;
            Kod = kod;
            Ulica = ulica;
            DostawaPanstwo = dostawaPanstwo;
            DostawaKod = dostawaKod;
            DostawaUlica = dostawaUlica;
            DostawaMiejscowosc = dostawaMiejscowosc;
        }
        #endregion

        #region Methods
        /// <summary>
        /// A Kontrgp of "0" keeps a position out of grouping: it counts toward the grand totals and
        /// is returned unchanged. Any other non-empty Kontrgp names a KontrId whose totals and
        /// Skrot are folded into this position's contractor, and positions of that KontrId are left
        /// out of the result. For example, A (KontrId "1", Kontrgp "", Skrot "A", 2 packages) and B
        /// (KontrId "2", Kontrgp "1", Skrot "B", 3 packages) return only B, with Skrot "B (A)" and
        /// 5 packages.
        /// </summary>
        public static List<ClPozycjaLpWew> DajPozycjeLpDajSuma(List<ClPozycjaLpWew> ltlp, out decimal sumaIloscOpak, out decimal sumaWaga)
        {
            sumaIloscOpak = 0;
            sumaWaga = 0;
            var lista = new List<ClPozycjaLpWew>();
            var ileDic = new Dictionary<string, decimal>();
            var wagaDic = new Dictionary<string, decimal>();
            var skrotDic = new Dictionary<string, string>();
            var gpZlist = new List<string>();

            foreach (var pl in ltlp)
            {
                // Grand totals use every position's original values, including positions later
                // dropped.
                sumaIloscOpak += pl.IloscOpakowan;
                sumaWaga += pl.Waga;

                if (pl.Kontrgp == "0") continue;
                // An empty Kontrgp is not a group reference, but the position is still totalled
                // per KontrId. Only the first Skrot seen for a KontrId is kept.
                if (pl.Kontrgp != "") if (!gpZlist.Contains(pl.Kontrgp)) gpZlist.Add(pl.Kontrgp);
                if (!skrotDic.ContainsKey(pl.KontrId)) skrotDic.Add(pl.KontrId, pl.Skrot);

                if (ileDic.ContainsKey(pl.KontrId))
                {
                    ileDic[pl.KontrId] += pl.IloscOpakowan;
                    wagaDic[pl.KontrId] += pl.Waga;
                }
                else
                {
                    ileDic.Add(pl.KontrId, pl.IloscOpakowan);
                    wagaDic.Add(pl.KontrId, pl.Waga);
                }
            }

            foreach (var pl in ltlp)
            {
                // Only positions with a non-empty Kontrgp other than "0" pass this check, so their
                // own KontrId was always keyed in the first loop.
                if (!gpZlist.Contains(pl.Kontrgp)) continue;
                if (ileDic.ContainsKey(pl.Kontrgp))
                {
                    ileDic[pl.KontrId] += ileDic[pl.Kontrgp];
                    wagaDic[pl.KontrId] += wagaDic[pl.Kontrgp];
                }
                if (skrotDic.ContainsKey(pl.Kontrgp)) skrotDic[pl.KontrId] += " (" + skrotDic[pl.Kontrgp] + ")";
            }

            // Every non-"0" position whose KontrId is not a group reference takes its contractor's
            // merged figures. Several positions with one KontrId therefore all carry the same
            // combined values.
            foreach (var pl in ltlp)
            {
                if (pl.Kontrgp != "0")
                {
                    if (gpZlist.Contains(pl.KontrId)) continue;
                    pl.Skrot = skrotDic[pl.KontrId];
                    pl.IloscOpakowan = ileDic[pl.KontrId];
                }
            }

            // Repeats the overwrite, now also for Waga, and builds the result in input order. The
            // continue also keeps referenced-group positions out of the result, while "0"
            // positions are always added.
            foreach (var pl in ltlp)
            {
                if (pl.Kontrgp != "0")
                {
                    if (gpZlist.Contains(pl.KontrId)) continue;
                    pl.Skrot = skrotDic[pl.KontrId];
                    pl.IloscOpakowan = ileDic[pl.KontrId];
                    pl.Waga = wagaDic[pl.KontrId];
                }
                lista.Add(pl);
            }

            return lista;
        }

        public static ClDaneWiersz[] DajPozycjeS7(List<ClPozycjaLpWew> poz, decimal wagaRzeczywista, out List<ClLacz> listaMerge)
        {
            var listaWiersze = new List<ClDaneWiersz>();
            // poz is replaced by the merged list, so the loop and the final merge use its length,
            // not the caller's.
            poz = DajPozycjeLpDajSuma(poz, out var ilosc, out var waga);
            waga = ClPozycjaMagazynWew.DajWarunekWagaRzeczywista(wagaRzeczywista) ? wagaRzeczywista : waga;

            listaMerge = new List<ClLacz>();
            // Position i uses the numbers 3i+1 to 3i+3, with iloscGrup 3i+1. For example, the
            // second position uses 4, 5 and 6 in group 4.
            var licznikUstawien = 0;
            var iloscGrup = 0;
            for (var i = 0; i < poz.Count(); i++)
            {
                licznikUstawien++;
                iloscGrup = licznikUstawien;
                // All three address lines switch to the delivery fields only when DostawaUlica is
                // non-empty. A delivery address with an empty street is ignored.
                listaWiersze.Add(ClOgolneDb.DajWierszGrupa(licznikUstawien, iloscGrup, (i + 1).ToString(), poz[i].Skrot, string.Empty, "ul. " + (string.IsNullOrEmpty(poz[i].DostawaUlica) ? poz[i].Ulica : poz[i].DostawaUlica), "Części samochodowe", poz[i].NumerLz,
                    poz[i].IloscOpakowan.ToString(), ClPozycjaMagazynWew.DajWarunekWagaRzeczywista(wagaRzeczywista) ? "-" : poz[i].Waga.ToString()));
                licznikUstawien++;
                listaWiersze.Add(ClOgolneDb.DajWierszGrupa(licznikUstawien, iloscGrup, string.Empty, string.Empty, string.Empty, string.IsNullOrEmpty(poz[i].DostawaUlica) ? poz[i].Kod + " " + poz[i].Miejscowosc : poz[i].DostawaKod + " " + poz[i].DostawaMiejscowosc, string.Empty, string.Empty, string.Empty, string.Empty));
                licznikUstawien++;
                listaWiersze.Add(ClOgolneDb.DajWierszGrupa(licznikUstawien, iloscGrup, string.Empty, string.Empty, string.Empty, string.IsNullOrEmpty(poz[i].DostawaUlica) ? poz[i].Panstwo : poz[i].DostawaPanstwo, string.Empty, string.Empty, string.Empty, string.Empty));

                listaMerge.Add(ClOgolneDb.MergeGrupa(0, i, 0, 2, 0, false));
                listaMerge.Add(ClOgolneDb.MergeGrupa(1, i, 0, 2, 0, false));
                listaMerge.Add(ClOgolneDb.MergeGrupa(2, i, 0, 2, 0, false));
                listaMerge.Add(ClOgolneDb.MergeGrupa(3, i, 0, 2, 0, false));
                listaMerge.Add(ClOgolneDb.MergeGrupa(4, i, 0, 2, 0, false));
                listaMerge.Add(ClOgolneDb.MergeGrupa(5, i, 0, 2, 0, false));
                listaMerge.Add(ClOgolneDb.MergeGrupa(6, i, 0, 2, 0, false));
            }

            // The package total is printed unformatted and the weight with four decimals.
            listaWiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Razem", ilosc.ToString(), waga.ToString("### ### ##0.0000")));
            listaMerge.Add(ClOgolneDb.Merge(0, poz.Count, 4, false));
            return listaWiersze.ToArray();
        }

        public static ClDaneWiersz[] DajPozycje_S2_S8(List<ClPozycjaLpWew> poz, decimal wagaRzeczywista, out List<ClLacz> listaMerge)
        {
            var listaWiersze = new List<ClDaneWiersz>();
            listaMerge = new List<ClLacz>();
            poz = DajPozycjeLpDajSuma(poz, out var ilosc, out var waga);
            waga = ClPozycjaMagazynWew.DajWarunekWagaRzeczywista(wagaRzeczywista) ? wagaRzeczywista : waga;

            for (var i = 0; i < poz.Count(); i++)
            {
                // Uses the main Miejscowosc, never the delivery fields, and carries Uwagi.
                listaWiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(), poz[i].Skrot, string.Empty, poz[i].Miejscowosc, poz[i].IloscOpakowan.ToString(),
                    ClPozycjaMagazynWew.DajWarunekWagaRzeczywista(wagaRzeczywista) ? "-" : poz[i].Waga.ToString(), poz[i].Uwagi));
            }

            listaWiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, "Razem", ilosc.ToString(), waga.ToString("### ### ##0.0000"), string.Empty));
            listaMerge.Add(ClOgolneDb.Merge(0, poz.Count, 2, false));
            return listaWiersze.ToArray();
        }
        #endregion
    }
}
