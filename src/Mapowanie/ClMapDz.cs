/*
 * Holds the header fields for a printed protocol. Each property has a DisplayName label that
 * differs from its own name. The constructor fills every field except StanWydruku, which stays
 * null until PrzypiszDaneNaglowekNieDb is called.
 */
namespace SelroTro.ClSwDb.Mapowanie
{
    using System.ComponentModel;

    public class ClMapDz
    {
        [DisplayName("Data_Wystaw")]
        public string DataWystawienia { get; private set; }

        [DisplayName("Kontrahent_Nazwa")]
        public string Skrot { get; private set; }

        [DisplayName("Filia_Skrot")]
        public string FiliaSkrot { get; private set; }

        [DisplayName("Numer_Prot")]
        public string Numer { get; private set; }

        [DisplayName("kod_kreskowy_128")]
        public string KodKreskowy { get; private set; }

        [DisplayName("STAN_WYDRUKU")]
        public string StanWydruku { get; private set; }

        public ClMapDz(string skrot, string filiaSkrot, string numer, string kodKreskowy)
        {
            // This is the moment the object is built, not a date read from the document, and it
            // uses the current culture's default date-time pattern.
            this.DataWystawienia = System.DateTime.Now.ToString();
            this.Skrot = skrot;
            this.FiliaSkrot = filiaSkrot;
            this.Numer = numer;
            this.KodKreskowy = kodKreskowy;
        }

        internal void PrzypiszDaneNaglowekNieDb(string orygKopia)
        {
            // Only "O" gives ORYGINAŁ; any other value, null included, gives KOPIA.
            this.StanWydruku = orygKopia == "O" ? "ORYGINAŁ" : "KOPIA";
        }
    }
}
