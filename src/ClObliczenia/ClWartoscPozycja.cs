using System;

namespace SelroTro.ClObliczenia.WartoscPozycja
{
    /// <summary>
    /// Values of one document position after the document's cash discount (skonto, a percentage of
    /// the unit price). Money is rounded to grosze, half away from zero.
    /// </summary>
    public abstract class ClWartoscPozycja
    {
        public decimal Ilosc { get; protected set; }
        public decimal Skonto { get; protected set; }
        public decimal ProcentVat { get; protected set; }
        public string OznaczenieVat { get; protected set; }
        /// <summary>Month key of a summary split into months.</summary>
        public DateTime DataDokumentuMagazynowego { get; protected set; }
        public decimal CenaNettoZeSkontem { get; protected set; }
        public decimal CenaBruttoZeSkontem { get; protected set; }
        public decimal WartoscNettoZeSkontem { get; protected set; }
        public decimal WartoscVatZeSkontem { get; protected set; }
        public decimal WartoscBruttoZeSkontem { get; protected set; }

        protected ClWartoscPozycja()
        {
        }

        protected ClWartoscPozycja(decimal skonto, decimal ilosc, decimal procentVat, string oznaczenieVat, DateTime dataDokumentuMagazynowego, decimal cena)
        {
            Skonto = skonto;
            Ilosc = ilosc;
            ProcentVat = procentVat;
            OznaczenieVat = oznaczenieVat;
            DataDokumentuMagazynowego = dataDokumentuMagazynowego;
            var cenaZeSkontem = cena * (1 - skonto / 100);
            CenaNettoZeSkontem = Zaokraglij(cenaZeSkontem);
            CenaBruttoZeSkontem = Zaokraglij(cenaZeSkontem * (1 + procentVat / 100));
        }

        public static decimal Zaokraglij(decimal kwota)
        {
            return Math.Round(kwota, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>VAT contained in a gross amount: gross * rate / (100 + rate).</summary>
        public static decimal VatZBrutto(decimal brutto, decimal procentVat)
        {
            return Zaokraglij(brutto * procentVat / (100 + procentVat));
        }
    }

    /// <summary>
    /// Invoice position, calculated from net: net value = net unit price * quantity.
    /// </summary>
    public class ClWartoscPozycjaFakturowa : ClWartoscPozycja
    {
        public ClWartoscPozycjaFakturowa(decimal skonto, char rodzaj, DateTime dataWystawienia, decimal ilosc, decimal procentVat, string oznaczenieVat,
            DateTime dataDokumentuMagazynowego, decimal cena, bool czyZbiorcza)
            : base(skonto, ilosc, procentVat, oznaczenieVat, dataDokumentuMagazynowego, cena)
        {
            WartoscNettoZeSkontem = Zaokraglij(CenaNettoZeSkontem * ilosc);
            WartoscVatZeSkontem = Zaokraglij(WartoscNettoZeSkontem * procentVat / 100);
            WartoscBruttoZeSkontem = WartoscNettoZeSkontem + WartoscVatZeSkontem;
        }
    }

    /// <summary>
    /// Receipt position, calculated from gross: gross value = gross unit price * quantity, the VAT
    /// taken out of it.
    /// </summary>
    public class ClWartoscPozycjaParagonowa : ClWartoscPozycja
    {
        public ClWartoscPozycjaParagonowa(decimal skonto, decimal ilosc, decimal procentVat, decimal cenaNetto)
            : this(skonto, ' ', DateTime.Today, ilosc, procentVat, string.Empty, DateTime.Today, cenaNetto)
        {
        }

        public ClWartoscPozycjaParagonowa(decimal skonto, char rodzaj, DateTime dataWystawienia, decimal ilosc, decimal procentVat, string oznaczenieVat,
            DateTime dataDokumentuMagazynowego, decimal cena)
            : base(skonto, ilosc, procentVat, oznaczenieVat, dataDokumentuMagazynowego, cena)
        {
            WartoscBruttoZeSkontem = Zaokraglij(CenaBruttoZeSkontem * ilosc);
            WartoscVatZeSkontem = VatZBrutto(WartoscBruttoZeSkontem, procentVat);
            WartoscNettoZeSkontem = WartoscBruttoZeSkontem - WartoscVatZeSkontem;
        }
    }

    /// <summary>
    /// A correction: what the position should be less what it is.
    /// </summary>
    public class ClWartoscPozycjaKorekta : ClWartoscPozycja
    {
        public ClWartoscPozycjaKorekta(ClWartoscPozycja jest, ClWartoscPozycja winnoByc)
        {
            Skonto = winnoByc.Skonto;
            ProcentVat = winnoByc.ProcentVat;
            OznaczenieVat = winnoByc.OznaczenieVat;
            DataDokumentuMagazynowego = winnoByc.DataDokumentuMagazynowego;
            Ilosc = winnoByc.Ilosc - jest.Ilosc;
            CenaNettoZeSkontem = winnoByc.CenaNettoZeSkontem - jest.CenaNettoZeSkontem;
            CenaBruttoZeSkontem = winnoByc.CenaBruttoZeSkontem - jest.CenaBruttoZeSkontem;
            WartoscNettoZeSkontem = winnoByc.WartoscNettoZeSkontem - jest.WartoscNettoZeSkontem;
            WartoscVatZeSkontem = winnoByc.WartoscVatZeSkontem - jest.WartoscVatZeSkontem;
            WartoscBruttoZeSkontem = winnoByc.WartoscBruttoZeSkontem - jest.WartoscBruttoZeSkontem;
        }
    }

    /// <summary>
    /// One line of a collective correction: as it is, as it should be, and the correction.
    /// </summary>
    public class ClWartoscPozycjaFkzs
    {
        public ClWartoscPozycja Jest { get; private set; }
        public ClWartoscPozycja WinnoByc { get; private set; }
        public ClWartoscPozycja Korekta { get; private set; }

        public ClWartoscPozycjaFkzs(ClWartoscPozycja jest, ClWartoscPozycja winnoByc, ClWartoscPozycja korekta)
        {
            Jest = jest;
            WinnoByc = winnoByc;
            Korekta = korekta;
        }
    }

    /// <summary>
    /// Retail price of a position: the base sales price less the position's discount and the cash
    /// discount, or the position's own net price where there is no base price, with VAT.
    /// </summary>
    public class ClWartoscPozycjaDetal
    {
        public decimal CenaDetalicznaBruttoZeSkontem { get; private set; }

        public ClWartoscPozycjaDetal(decimal skonto, decimal procentVat, decimal cenaNettoZeSkontem, decimal cenaDetaliczna, decimal rabatProcent)
        {
            var baza = cenaDetaliczna > 0
                ? cenaDetaliczna * (1 - rabatProcent / 100) * (1 - skonto / 100)
                : cenaNettoZeSkontem;
            CenaDetalicznaBruttoZeSkontem = ClWartoscPozycja.Zaokraglij(baza * (1 + procentVat / 100));
        }
    }
}
