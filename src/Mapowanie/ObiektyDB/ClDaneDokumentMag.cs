/*
 * Carries the values of one document as read-only properties that the constructor sets once. The
 * class has no logic beyond copying arguments and trimming the currency symbol. Because it
 * implements both IPlusR and IPz, code written against either interface can read the same
 * instance, and a property named in both, such as Numer or Skonto, serves both at once.
 * ClDaneNabywcy is used twice here, for DaneNabywcy and for AdresDostawy.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    using System;

    public class ClDaneDokumentMag : IPlusR, IPz
    {
        public string Numer { get; private set; }
        public ClDaneNabywcy DaneNabywcy { get; private set; }
        public string Wystawil { get; private set; }
        public string Skrot { get; private set; }
        public string Fiks { get; private set; }
        public string Uwagi { get; private set; }
        public bool SposobPrzeliczaniaParogonowy { get; private set; }
        public decimal Skonto { get; private set; }
        public string NumerDokumentuPowiazanego { get; private set; }
        public string SymbolWaluta { get; private set; }
        public decimal Kurs { get; private set; }
        public decimal Brutto { get; private set; }
        public DateTime DataWprowadzenia { get; private set; }
        public DateTime DataWystawienia { get; private set; }
        public string NrFaktDostawcy { get; private set; }
        public string NrMagazynu { get; private set; }
        public string TrasaKod { get; private set; }
        public string KodKreskowySp { get; private set; }
        public string KodKreskowyMag { get; private set; }
        public ClDaneNabywcy AdresDostawy { get; private set; }
        public bool CzyOdbiorOsobisty { get; private set; }
        public int FiliaId { get; private set; }
        public DateTime DataOdPrzliczeniaPzNowa { get; private set; }

        /// <summary>
        /// Arguments bind by position, and their order differs from the property order: kodSp and
        /// kodMag come right after trasaKod, and numer only after adresDostawy. Callers must follow
        /// this signature rather than the property list, because swapping two strings or two
        /// DateTimes compiles and stores them in the wrong properties.
        /// </summary>
        public ClDaneDokumentMag(DateTime dataWprowadzenia, DateTime dataWystawienia, string nrFaktDostawcy, string nrMagazynu, string trasaKod,
                                 string kodSp, string kodMag, ClDaneNabywcy adresDostawy,
                                                 string numer, ClDaneNabywcy daneNabywcy, string wystawil, string skrot, string fiks,
                                                 string uwagi, bool sposobPrzeliczaniaParogonowy, decimal skonto, string numerDokumentuPowiazanego,
                                                 string symbolWaluta, decimal kurs, decimal brutto, DateTime dataOdPrzliczeniaPzNowa, bool czyOdbiorOsobisty)
        {
            this.Numer = numer;
            this.DaneNabywcy = daneNabywcy;
            this.KodKreskowySp = kodSp;
            this.KodKreskowyMag = kodMag;
            this.Wystawil = wystawil;
            this.Skrot = skrot;
            this.Fiks = fiks;
            this.Uwagi = uwagi;
            this.SposobPrzeliczaniaParogonowy = sposobPrzeliczaniaParogonowy;
            this.Skonto = skonto;
            this.NumerDokumentuPowiazanego = numerDokumentuPowiazanego;
            // Trim is called on symbolWaluta, so a null argument throws a NullReferenceException.
            // Leading and trailing spaces are dropped, so " EUR " is stored as "EUR"; no other
            // argument is changed.
            this.SymbolWaluta = symbolWaluta.Trim();
            this.Kurs = kurs;
            this.DataWprowadzenia = dataWprowadzenia;
            this.DataWystawienia = dataWystawienia;
            this.NrFaktDostawcy = nrFaktDostawcy;
            this.NrMagazynu = nrMagazynu;
            this.TrasaKod = trasaKod;
            this.AdresDostawy = adresDostawy;
            this.Brutto = brutto;
            this.DataOdPrzliczeniaPzNowa = dataOdPrzliczeniaPzNowa;
            this.CzyOdbiorOsobisty = czyOdbiorOsobisty;
        }
    }
}
