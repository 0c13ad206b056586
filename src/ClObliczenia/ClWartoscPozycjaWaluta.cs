namespace SelroTro.ClObliczenia.WartoscPozycja
{
    /// <summary>
    /// A position priced in a foreign currency, with its values in PLN at the document's rate
    /// (PLN for one unit of the currency).
    /// </summary>
    public abstract class ClWartoscPozycjaWaluta
    {
        public ClWartoscPozycja WartoscPozycja { get; private set; }
        public decimal WartoscNettoZeSkontemPln { get; protected set; }
        public decimal WartoscVatZeSkontemPln { get; protected set; }
        public decimal WartoscBruttoZeSkontemPln { get; protected set; }

        protected ClWartoscPozycjaWaluta(ClWartoscPozycja wartoscPozycja)
        {
            WartoscPozycja = wartoscPozycja;
        }
    }

    /// <summary>Receipt position: the gross value converted, the VAT taken out of it.</summary>
    public class ClWartoscPozycjaParagonowaWaluta : ClWartoscPozycjaWaluta
    {
        public ClWartoscPozycjaParagonowaWaluta(ClWartoscPozycja wartoscPozycja, decimal kurs) : base(wartoscPozycja)
        {
            WartoscBruttoZeSkontemPln = ClWartoscPozycja.Zaokraglij(wartoscPozycja.WartoscBruttoZeSkontem * kurs);
            WartoscVatZeSkontemPln = ClWartoscPozycja.VatZBrutto(WartoscBruttoZeSkontemPln, wartoscPozycja.ProcentVat);
            WartoscNettoZeSkontemPln = WartoscBruttoZeSkontemPln - WartoscVatZeSkontemPln;
        }
    }

    /// <summary>Invoice position: the net value and the VAT converted.</summary>
    public class ClWartoscPozycjaFakturowaWaluta : ClWartoscPozycjaWaluta
    {
        public ClWartoscPozycjaFakturowaWaluta(ClWartoscPozycja wartoscPozycja, decimal kurs) : base(wartoscPozycja)
        {
            var pln = new ClObliczeniaKurs(kurs, wartoscPozycja.WartoscNettoZeSkontem, wartoscPozycja.WartoscVatZeSkontem);
            WartoscNettoZeSkontemPln = pln.Netto;
            WartoscVatZeSkontemPln = pln.Vat;
            WartoscBruttoZeSkontemPln = pln.Brutto;
        }
    }

    /// <summary>
    /// Goods receipt position after the change to PLN calculation: the unit price converted first,
    /// then the PLN value and its VAT computed from it.
    /// </summary>
    public class ClWartoscPozycjaFakturowaWalutaPz : ClWartoscPozycjaWaluta
    {
        public ClWartoscPozycjaFakturowaWalutaPz(ClWartoscPozycja wartoscPozycja, decimal kurs) : base(wartoscPozycja)
        {
            var cenaPln = ClWartoscPozycja.Zaokraglij(wartoscPozycja.CenaNettoZeSkontem * kurs);
            WartoscNettoZeSkontemPln = ClWartoscPozycja.Zaokraglij(cenaPln * wartoscPozycja.Ilosc);
            WartoscVatZeSkontemPln = ClWartoscPozycja.Zaokraglij(WartoscNettoZeSkontemPln * wartoscPozycja.ProcentVat / 100);
            WartoscBruttoZeSkontemPln = WartoscNettoZeSkontemPln + WartoscVatZeSkontemPln;
        }
    }
}
