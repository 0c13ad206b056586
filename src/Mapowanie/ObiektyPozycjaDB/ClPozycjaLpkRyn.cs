/*
 * Builds a payment-correction table from lines that carry a customer id and the amounts due before
 * and after a correction. Two LINQ passes total each amount per KontrId and overall. The row
 * builder then walks the lines in order and inserts a customer total row, with its name cell set
 * bold, before the first line of each customer. It numbers the lines and closes with a grand total
 * row and its merge entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    public class ClPozycjaLpkRyn
    {
        public int KontrId { get; private set; }
        public string Skrot { get; private set; }
        public string NumerWz { get; private set; }
        public decimal DoZaplatyPo { get; private set; }
        public decimal DoZaplatyPrzed { get; private set; }
        public decimal DoZapl { get; private set; }

        public ClPozycjaLpkRyn(int kontrId, string skrot, string numerWz, decimal doZaplatyPo, decimal doZaplatyPrzed)
        {
            KontrId = kontrId;
            Skrot = skrot;
            NumerWz = numerWz;
            DoZaplatyPo = doZaplatyPo;
            DoZaplatyPrzed = doZaplatyPrzed;
            // DoZapl is the change: 80 after and 100 before gives -20.
            DoZapl = DoZaplatyPo - DoZaplatyPrzed;
        }

        /// <summary>
        /// poz must not be null. An empty list yields only the Razem row with 0.00 amounts and a
        /// merge at row 0.
        /// </summary>
        public static ClDaneWiersz[] BuildPaymentCorrectionRows(List<ClPozycjaLpkRyn> poz, out List<ClLacz> listaMerge)
        {
            var towary = new List<ClDaneWiersz>();
            var slownikPo = ZwrocDoZaplatyKontrIdKorekta(poz, out var po);
            var slownikPrzed = ZwrocDoZaplatyPrzedKontrIdKorekta(poz, out var przed);
            int ile = 0;
            // Customers that already have a total row. A customer whose lines are not consecutive
            // still gets one total row, placed before its first line and covering all its lines.
            var listaKontrahentow = new List<int>();
            listaMerge = new List<ClLacz>();
            foreach (var row in poz)
            {
                // ile counts only line rows, not customer total rows, so the totals do not affect
                // line numbering.
                ile++;
                if (listaKontrahentow.Contains(row.KontrId) == false)
                {
                    listaKontrahentow.Add(row.KontrId);
                    // Cells hold the before and after totals per customer and their difference:
                    // lines of customer 7 with 100→80 and 50→70 give 150, 150 and 0.00.
                    var razemKontr = ClOgolneDb.DajWiersz(string.Empty, row.Skrot, string.Empty, string.Empty, slownikPrzed[row.KontrId].ToString("### ### ##0.00"), slownikPo[row.KontrId].ToString("### ### ##0.00"),
                    (slownikPo[row.KontrId] - slownikPrzed[row.KontrId]).ToString("### ### ##0.00"));
                    razemKontr.Wiersz[1].Ustawienia = ClOgolneDb.UstawBold(0);
                    towary.Add(razemKontr);
                }
                towary.Add(ClOgolneDb.DajWiersz(ile.ToString(), string.Empty, string.Empty, row.NumerWz, row.DoZaplatyPrzed.ToString("### ### ##0.00"), row.DoZaplatyPo.ToString("### ### ##0.00"),
                    (row.DoZaplatyPo - row.DoZaplatyPrzed).ToString("### ### ##0.00")));
            }

            towary.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, "Razem", przed.ToString("### ### ##0.00"), po.ToString("### ### ##0.00"),
                    (po - przed).ToString("### ### ##0.00")));

            // Merges the leading cells of the closing row, which follows the item rows and the
            // customer total rows.
            listaMerge.Add(ClOgolneDb.Merge(0, ile + listaKontrahentow.Count, 2, false));

            return towary.ToArray();
        }

        /// <summary>
        /// funkcja zwraca słownik, w którym klucz to kontr_id a wartość to suma do zapłaty po korekcie;
        /// sumaCalkowita to suma wszystkich wartości
        /// </summary>
        public static Dictionary<int, decimal> ZwrocDoZaplatyKontrIdKorekta(List<ClPozycjaLpkRyn> lista, out decimal sumaCalkowita)
        {
            // GroupBy yields distinct KontrId keys, so ToDictionary cannot hit a duplicate key. An
            // empty list gives an empty dictionary and a total of 0.
            var dict = lista.GroupBy(p => p.KontrId)
                .Select(t => new { kontrId = t.Key, doZaplaty = t.Sum(p => p.DoZaplatyPo) })
                .ToDictionary(g => g.kontrId, g => g.doZaplaty);

            sumaCalkowita = dict.Sum(g => g.Value);
            return dict;
        }
        /// <summary>
        /// funkcja zwraca słownik, w którym klucz to kontr_id a wartość to suma do zapłaty przed korektą;
        /// sumaCalkowita to suma wszystkich wartości
        /// </summary>
        public static Dictionary<int, decimal> ZwrocDoZaplatyPrzedKontrIdKorekta(List<ClPozycjaLpkRyn> lista, out decimal sumaCalkowita)
        {
            // Same grouping as ZwrocDoZaplatyKontrIdKorekta over DoZaplatyPrzed, so both
            // dictionaries hold the same keys and the row builder can index either one by any
            // KontrId from the list.
            var dict = lista.GroupBy(p => p.KontrId)
                .Select(t => new { kontrId = t.Key, doZaplatyPrzed = t.Sum(p => p.DoZaplatyPrzed) })
                .ToDictionary(g => g.kontrId, g => g.doZaplatyPrzed);

            sumaCalkowita = dict.Sum(g => g.Value);
            return dict;
        }
    }
}
