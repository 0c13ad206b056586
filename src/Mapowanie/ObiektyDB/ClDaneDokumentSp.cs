/*
 * Carries the values of one document as properties that the constructor sets once. Only Faktor has
 * a public setter and can be changed later. The constructor copies each argument unchanged except
 * the currency symbol, which it trims. Because the class implements IPlusR and IPz, code typed
 * against either interface reads the same instance, and shared members such as Numer, Skonto and
 * Uwagi serve both. Three ClDaneNabywcy values are kept apart: DaneNabywcy, HistoryczneDaneNabywcy
 * and DaneOdbiorcy.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    using System;

    public class ClDaneDokumentSp : IPlusR, IPz
    {
        public int DokspId { get; private set; }
        public string Numer { get; private set; }
        public string Rodzaj { get; private set; }
        public ClDaneNabywcy DaneNabywcy { get; private set; }
        public ClDaneNabywcy DaneOdbiorcy { get; private set; }
        public string Wystawil { get; private set; }
        public string Skrot { get; private set; }
        public string Fiks { get; private set; }
        public string Uwagi { get; private set; }
        public bool SposobPrzeliczaniaParogonowy { get; private set; }
        public decimal Skonto { get; private set; }
        public string NumerDokumentuPowiazanego { get; private set; }
        public string SymbolWaluta { get; private set; }
        public decimal Kurs { get; private set; }
        /// <summary>
        /// Netto and Vat are stored as given, and no gross amount is computed from them here.
        /// </summary>
        public decimal Netto { get; private set; }
        public decimal Vat { get; private set; }
        public DateTime DataWystawienia { get; private set; }
        public DateTime DataWprowadzenia { get; private set; }
        public int KontrId { get; private set; }
        public string SposobPlatnosciNazwa { get; private set; }
        public DateTime TerminPlatnosci { get; private set; }
        public string WzDlaFaktury { get; private set; }
        public int IdPowiazanego { get; private set; }
        public DateTime DataWystawieniaPowiazanego { get; private set; }
        /// <summary>
        /// Kept separate from DaneNabywcy, and each comes from its own argument, so the two may
        /// hold different data and the caller chooses which one to read.
        /// </summary>
        public ClDaneNabywcy HistoryczneDaneNabywcy { get; private set; }
        public string NumerFaktDostPow { get; private set; }
        /// <summary>
        /// Filled from the constructor argument numerFaktDost, since no parameter has the
        /// property's own name.
        /// </summary>
        public string NrFaktDostawcy { get; private set; }
        public string TytulKorekty { get; private set; }
        public string NumerTabeli { get; private set; }
        public DateTime DataPublikacji { get; private set; }
        public string ZadluzenieFa { get; private set; }
        public int FiliaId { get; private set; }
        public DateTime DataTransakcji { get; private set; }
        
        public string NrMagazynu { get; private set; }
        public string NrMagazynuDo { get; private set; }
        public string NrZr { get; private set; }
        public string NrDostawcy { get; private set; }
        public string Podtyp { get; private set; }
        public string TrasaKod { get; private set; }
        public int NrWaluty { get; private set; }
        public string RodzajKraj { get; private set; }
        /// <summary>
        /// This is the one property with a public setter, so its value can be replaced after
        /// construction while every other property keeps what the constructor gave it.
        /// </summary>
        public string Faktor { get; set; }
        public string SposobPlatnosciNazwaProf { get; private set; }
        public bool DrukujTerminPlatnosci { get; private set; }
        public string KsefUrl { get; private set; }
        public string KsefNumer { get; private set; }

        /// <summary>
        /// Arguments bind by position to 46 parameters whose order follows neither the property
        /// list nor any grouping. The dates come before numer, and daneNabywcy and
        /// historyczneDaneNabywcy sit far from daneOdbiorcy, which is last. Swapping two arguments
        /// of the same type, such as two of the many strings or DateTimes, still compiles and
        /// stores the values in the wrong properties.
        /// </summary>
        public ClDaneDokumentSp(int dokspId, string rodzaj, DateTime dataWystawienia, DateTime dataWprowadzenia, string numer, int kontrId, ClDaneNabywcy daneNabywcy
                                , ClDaneNabywcy historyczneDaneNabywcy, string sposobPlatnosciNazwa, DateTime terminPlatnosci, string wystawil, 
                                string skrot, string fiks, string uwagi, bool sposobPrzeliczaniaParogonowy, decimal skonto,
                                string numerDokumentuPowiazanego, int idPowiazanego, DateTime dataWystawieniaPowiazanego, string wzDlaFaktury, 
                                string symbolWaluta, decimal kurs, string numerFaktDostPow, string tytulKorekty, string numerTabeli, 
                                DateTime dataPublikacji, decimal netto, decimal vat, string numerFaktDost, string zadluzenieFa, int filiaId,
                                string nrMagazynu, string nrMagazynuDo, string nrZr, string nrDostawcy, DateTime dataTransakcji, string podtyp, string trasaKod, int nrWaluty, string rodzajKraj, string faktor,
                                string sposobPlatnosciNazwaProf, bool drukujTerminPlatnosci, string ksefUrl, string ksefNumer, ClDaneNabywcy daneOdbiorcy)
        {
            this.DokspId = dokspId;
            this.Numer = numer;
            this.Rodzaj = rodzaj;
            this.DaneNabywcy = daneNabywcy;
            this.Wystawil = wystawil;
            this.Skrot = skrot;
            this.Fiks = fiks;
            this.Uwagi = uwagi;
            this.SposobPrzeliczaniaParogonowy = sposobPrzeliczaniaParogonowy;
            this.Skonto = skonto;
            this.NumerDokumentuPowiazanego = numerDokumentuPowiazanego;
            // Trim needs a non-null symbolWaluta, or a NullReferenceException is thrown. Leading
            // and trailing spaces are dropped, so "EUR  " becomes "EUR".
            this.SymbolWaluta = symbolWaluta.Trim();
            this.Kurs = kurs;
            this.Netto = netto;
            this.Vat = vat;
            this.DataWystawienia = dataWystawienia;
            this.DataWprowadzenia = dataWprowadzenia;
            this.KontrId = kontrId;
            this.HistoryczneDaneNabywcy = historyczneDaneNabywcy;
            this.SposobPlatnosciNazwa = sposobPlatnosciNazwa;
            this.TerminPlatnosci = terminPlatnosci;
            this.WzDlaFaktury = wzDlaFaktury;
            this.IdPowiazanego = idPowiazanego;
            this.DataWystawieniaPowiazanego = dataWystawieniaPowiazanego;
            this.NumerFaktDostPow = numerFaktDostPow;
            this.NrFaktDostawcy = numerFaktDost;
            this.TytulKorekty = tytulKorekty;
            this.NumerTabeli = numerTabeli;
            this.DataPublikacji = dataPublikacji;
            this.ZadluzenieFa = zadluzenieFa;
            this.NrMagazynu = nrMagazynu;
            this.NrMagazynuDo = nrMagazynuDo;
            this.NrZr = nrZr;
            this.NrDostawcy = nrDostawcy;
            this.DataTransakcji = dataTransakcji;
            this.Podtyp = podtyp;
            this.TrasaKod = trasaKod;
            this.NrWaluty = nrWaluty;
            this.RodzajKraj = rodzajKraj;
            this.Faktor = faktor;
            this.SposobPlatnosciNazwaProf = sposobPlatnosciNazwaProf;
            // FiliaId is assigned late although filiaId sits mid-list. The order of these
            // assignments has no effect, because each line sets a different property.
            this.FiliaId = filiaId;
            this.DrukujTerminPlatnosci = drukujTerminPlatnosci;
            this.DaneOdbiorcy = daneOdbiorcy;
            this.KsefUrl = ksefUrl;
            this.KsefNumer = ksefNumer;
        }
    }
}
