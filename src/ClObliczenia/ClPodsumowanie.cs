using System;
using System.Collections.Generic;
using System.Linq;

namespace SelroTro.ClObliczenia.Podsumowanie
{
    /// <summary>
    /// One summary row. Pkwiu carries the row's label ("Razem", "W tym"), which the row builders
    /// print in the PKWiU or name column. In a collective-correction summary the three values are
    /// the gross amounts as it is, as it should be and the correction.
    /// </summary>
    public class ClPodsumowaniePozycja
    {
        public string Pkwiu { get; internal set; }
        public string OznaczenieVat { get; internal set; }
        public decimal Ilosc { get; internal set; }
        public decimal WartoscNettoLubJest { get; internal set; }
        public decimal WartoscVatLubWinnoByc { get; internal set; }
        public decimal WartoscBruttoLubKorekta { get; internal set; }
    }

    /// <summary>
    /// Totals of a document and their breakdown per VAT mark (Item1 is the mark, or the month and
    /// the mark when the summary is split into months).
    /// </summary>
    public class ClPodsumowanie
    {
        public ClPodsumowaniePozycja SumaCalkowita { get; private set; }
        public List<Tuple<string, ClPodsumowaniePozycja>> PodsumowaniePoStawkach { get; private set; }

        internal ClPodsumowanie(List<Tuple<string, ClPodsumowaniePozycja>> poStawkach, bool czyNiemiecki)
        {
            PodsumowaniePoStawkach = poStawkach;
            for (var i = 0; i < poStawkach.Count; i++)
                poStawkach[i].Item2.Pkwiu = i > 0 ? string.Empty : czyNiemiecki ? "davon" : "W tym";
            SumaCalkowita = new ClPodsumowaniePozycja
            {
                Pkwiu = czyNiemiecki ? "Insgesamt" : "Razem",
                OznaczenieVat = string.Empty,
                Ilosc = poStawkach.Sum(p => p.Item2.Ilosc),
                WartoscNettoLubJest = poStawkach.Sum(p => p.Item2.WartoscNettoLubJest),
                WartoscVatLubWinnoByc = poStawkach.Sum(p => p.Item2.WartoscVatLubWinnoByc),
                WartoscBruttoLubKorekta = poStawkach.Sum(p => p.Item2.WartoscBruttoLubKorekta)
            };
        }
    }

    /// <summary>
    /// A summary of corrections of one invoice, or of several, with the PLN amounts at the invoice's
    /// NBP rate.
    /// </summary>
    public class ClPodsumowanieFkzNbp
    {
        public string NumerFa { get; internal set; }
        public string Tabela { get; internal set; }
        public decimal Kurs { get; internal set; }
        public DateTime DataKursu { get; internal set; }
        public decimal WartoscNettoPln { get; internal set; }
        public decimal WartoscVatPln { get; internal set; }
        public decimal WartoscBruttoPln { get; internal set; }
        public ClPodsumowanie Podsumowanie { get; internal set; }
    }
}
