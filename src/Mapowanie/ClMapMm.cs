/*
 * Copies the header of a warehouse transfer into strings for printing: the issue date as
 * yyyy-MM-dd, number, issuer, source and target store numbers, and remarks.
 */
namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;
    using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

    public class ClMapMm
    {
        [DisplayName("DATA_WYSTAW")]
        public string DataWystawienia { get; private set; }

        [DisplayName("NUMER_MM")]
        public string Numer { get; private set; }

        [DisplayName("NAZWISKO_IMIE")]
        public string Wystawil { get; private set; }

        [DisplayName("Z_MAGAZYNU")]
        public string ZMagazynu { get; private set; }

        [DisplayName("DO_MAGAZYNU")]
        public string DoMagazynu { get; private set; }

        [DisplayName("Uwagi_dyn")]
        public string Uwagi { get; private set; }

        public ClMapMm(ClDaneDokumentSp dok)
        {
            this.DataWystawienia = dok.DataWystawienia.ToString("yyyy-MM-dd");
            this.Numer = dok.Numer;
            this.Wystawil = dok.Wystawil;
            // NrMagazynu is the source store and NrMagazynuDo the target store.
            this.ZMagazynu = dok.NrMagazynu;
            this.DoMagazynu = dok.NrMagazynuDo;
            this.Uwagi = dok.Uwagi;
        }
    }
}
