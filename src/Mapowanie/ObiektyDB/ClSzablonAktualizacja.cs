/*
 * Groups a template name with two integer ids; all three are publicly settable, and the
 * constructor copies them unchanged.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    public class ClSzablonAktualizacja
    {
        public string NazwaSzablonu { get; set; }
        public int SzablonId { get; set; }
        public int DaneId { get; set; }

        public ClSzablonAktualizacja(string nazwaSzablonu, int szablonId, int daneId)
        {
            this.NazwaSzablonu = nazwaSzablonu;
            this.SzablonId = szablonId;
            this.DaneId = daneId;
        }
    }
}
