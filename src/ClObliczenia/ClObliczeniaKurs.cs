using SelroTro.ClObliczenia.WartoscPozycja;

namespace SelroTro.ClObliczenia
{
    /// <summary>
    /// A document's net and VAT in PLN at its rate; gross is their sum.
    /// </summary>
    public class ClObliczeniaKurs
    {
        public decimal Netto { get; private set; }
        public decimal Vat { get; private set; }
        public decimal Brutto { get; private set; }

        public ClObliczeniaKurs(decimal kurs, decimal netto, decimal vat)
        {
            Netto = ClWartoscPozycja.Zaokraglij(netto * kurs);
            Vat = ClWartoscPozycja.Zaokraglij(vat * kurs);
            Brutto = Netto + Vat;
        }
    }
}
