/*
 * Builds the rows of a payment listing grouped by contractor. ZwrocDoZaplatyKontrId first totals
 * DoZaplaty per KontrId and overall. DajPozycjeS5 then walks the positions in list order, writing
 * a four-row header block the first time each KontrId appears, one numbered row per position, and
 * a closing total row. It also fills a merge list whose indices follow the count of header blocks
 * and position rows written so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    public class ClPozycjaLpRyn
    {
        #region Properties
        public int KontrId { get; set; }
        public string Skrot { get; set; }
        public string NumerWz { get; set; }
        public string NumerDokSp { get; set; }
        public string SposobPlatnosci { get; set; }
        public decimal DoZaplaty { get; set; }
        public string MiastoKod { get; set; }
        public string Adres { get; set; }
        public string Telefon { get; set; }
        #endregion

        #region Constructor
        public ClPozycjaLpRyn()
        {
        }

        public ClPozycjaLpRyn(int kontrId, string skrot, string numerWz, string numerDokSp, string sposobPlatnosci, decimal doZaplaty, string miastoKod, string adres, string telefon)
        {
            KontrId = kontrId;
            Skrot = skrot;
            NumerWz = numerWz;
            NumerDokSp = numerDokSp;
            SposobPlatnosci = sposobPlatnosci;
            DoZaplaty = doZaplaty;
            MiastoKod = miastoKod;
            Adres = adres;
            Telefon = telefon;
        }
        #endregion

        #region Methods
        public static ClDaneWiersz[] DajPozycjeS5(List<ClPozycjaLpRyn> poz, out List<ClLacz> listaMerge)
        {
            // Computed before the loop so each header can show its contractor's whole total before
            // that contractor's later positions are reached. Every KontrId in poz is a key, so the
            // header lookup always finds its entry.
            var kontrIdSluZap = ZwrocDoZaplatyKontrId(poz, out var doZaplaty);

            var listaWiersze = new List<ClDaneWiersz>();
            // licznikUstawien grows by one for every header row and every position row, and
            // grupaIlosc keeps its value at a block's first header row. For example, a first
            // contractor with two positions uses 1–4 for its header and 5–6 for its positions, so
            // the second header starts at 7 with grupaIlosc 7.
            var licznikUstawien = 1;
            var grupaIlosc = 0;
            // Grows once per header block and once per position row. In the example above, the
            // second contractor's merges get index 3.
            var licznikGrupy = 0;
            var kidWyswietlone = new List<int>();
            listaMerge = new List<ClLacz>();
            for (var i = 0; i < poz.Count; i++)
            {
                var pl = poz[i];

                // A header is written only at the first occurrence of a KontrId. If one
                // contractor's positions are not adjacent in poz, the later ones appear under
                // whichever header precedes them.
                if (!kidWyswietlone.Contains(pl.KontrId))
                {
                    kidWyswietlone.Add(pl.KontrId);
                    grupaIlosc = licznikUstawien;
                    var kontr = ClOgolneDb.DajWierszGrupa(licznikUstawien, grupaIlosc, string.Empty, pl.Skrot, string.Empty, string.Empty, string.Empty, string.Empty, kontrIdSluZap[pl.KontrId].ToString("### ### ##0.00"));
                    kontr.Wiersz[1].Ustawienia = ClOgolneDb.UstawBold(0);

                    listaMerge.Add(ClOgolneDb.MergeGrupa(0, licznikGrupy, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(1, licznikGrupy, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(2, licznikGrupy, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(3, licznikGrupy, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(4, licznikGrupy, 0, 3, 0, false));
                    listaMerge.Add(ClOgolneDb.MergeGrupa(5, licznikGrupy, 0, 3, 0, false));

                    listaWiersze.Add(kontr);
                    licznikUstawien++;
                    var miastoTelefon = ClOgolneDb.DajWierszGrupa(licznikUstawien, grupaIlosc, string.Empty, pl.MiastoKod, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    listaWiersze.Add(miastoTelefon);
                    licznikUstawien++;
                    var adres = ClOgolneDb.DajWierszGrupa(licznikUstawien, grupaIlosc, string.Empty, pl.Adres, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    listaWiersze.Add(adres);
                    licznikUstawien++;
                    // The tel. prefix is added only when a number is present, so a missing phone
                    // leaves the row blank.
                    var telefon = ClOgolneDb.DajWierszGrupa(licznikUstawien, grupaIlosc, string.Empty, !string.IsNullOrEmpty(pl.Telefon) ? "tel. " + pl.Telefon : string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    listaWiersze.Add(telefon);
                    licznikUstawien++;
                    licznikGrupy++;
                }
                // Numbered by position in poz, not per contractor. A zero amount prints as a dash.
                listaWiersze.Add(ClOgolneDb.DajWiersz((i + 1).ToString(), string.Empty, string.Empty, pl.NumerWz, pl.NumerDokSp, pl.SposobPlatnosci, pl.DoZaplaty == 0M ? "-" : pl.DoZaplaty.ToString("### ### ##0.00")));
                licznikUstawien++;
                licznikGrupy++;
            }

            // With an empty poz this is the only row, showing zero, and the final merge gets index
            // 0.
            listaWiersze.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Razem", doZaplaty.ToString("### ### ##0.00")));
            listaMerge.Add(ClOgolneDb.Merge(0, licznikGrupy, 4, false));
            return listaWiersze.ToArray();
        }

        /// <summary>
        /// The grand total is the sum of the group sums, which equals the sum over all positions.
        /// An empty list gives an empty dictionary and a total of 0.
        /// </summary>
        private static Dictionary<int, decimal> ZwrocDoZaplatyKontrId(List<ClPozycjaLpRyn> lista, out decimal sumaCalkowita)
        {
            var ret = (from p in lista
                   group p by p.KontrId into t
                   select new { kontrId = t.Key, doZaplaty = t.Sum(p=>p.DoZaplaty) }).ToDictionary(g => g.kontrId, g => g.doZaplaty);

            sumaCalkowita = ret.Sum(g => g.Value);
            return ret;
        }
        #endregion
    }
}
