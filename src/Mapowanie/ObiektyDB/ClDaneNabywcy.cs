/*
 * Joins separate address parts into one address string kept beside a name and a NIP; the three
 * constructors join the parts in different ways.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    public class ClDaneNabywcy
    {
        public string FNazwa { get; set; }
        public string AdresNabywcy { get; set; }
        public string FNip { get; set; }

        public ClDaneNabywcy(string fNazwa, string miejscowosc, string kod, string ulica, string fNip)
        {
            // Calling Replace requires a non-null fNazwa. Each CR or LF becomes a space, so "\r\n"
            // turns into two spaces.
            this.FNazwa = fNazwa.Replace("\r", " ").Replace("\n", " ");
            // Parts are joined with single spaces: "00-950", "Town", "Main 1" give "00-950 Town
            // Main 1". A null part becomes empty while its spaces remain.
            this.AdresNabywcy = (kod + " " + miejscowosc + " " + ulica).Replace("\r", " ").Replace("\n", " ");
            this.FNip = fNip;
        }

        public ClDaneNabywcy(string panstwo, string fNazwa, string miejscowosc, string kod, string ulica, string fNip)
        {
            this.FNazwa = fNazwa.Replace("\r", " ").Replace("\n", " ");
            // An empty or null panstwo gives "kod miejscowosc, ulica"; otherwise the result is
            // "panstwo, kod miejscowosc, ulica".
            this.AdresNabywcy = string.IsNullOrEmpty(panstwo) ? (kod + " " + miejscowosc + ", " + ulica).Replace("\r", " ").Replace("\n", " ") : (panstwo + ", " + kod + " " + miejscowosc + ", " + ulica).Replace("\r", " ").Replace("\n", " ");
            this.FNip = fNip;
        }

        public ClDaneNabywcy(string dMiejscowosc, string dKod, string dUlicaNr)
        {
            // Only AdresNabywcy is set here, with the town placed before the code, so FNazwa and
            // FNip stay null.
            this.AdresNabywcy = string.Format("{0} {1}, ul. {2}", dMiejscowosc, dKod, dUlicaNr);
        }
    }
}
