/*
 * Holds name, address, contact and bank strings. The first nine properties are set only by the
 * constructor, while the last four can also be assigned from outside.
 */
namespace SelroTro.ClSwDb.Mapowanie.ObiektyDB
{
    public class ClDaneSprzedawcy
    {
        public string Nazwa { get; private set; }
        public string Ulica { get; private set; }
        public string Miasto { get; private set; }
        public string Kod { get; private set; }
        public string NrTelefonu { get; private set; }
        public string Nip { get; private set; }
        public string Fax { get; private set; }
        public string Email { get; private set; }
        public string Www { get; private set; }
        /// <summary>
        /// Bank through InfoPunkt have public setters, so unlike the nine properties above they can
        /// be filled or changed after construction.
        /// </summary>
        public string Bank { get; set; }
        public string Rachunek { get; set; }
        public string DaneFiliDlaCentrali { get; set; } 
        public string InfoPunkt { get; set; } 

        /// <summary>
        /// Leaves every property null, and only the four publicly settable ones can be filled
        /// later.
        /// </summary>
        public ClDaneSprzedawcy()
        {
            
        }

        public ClDaneSprzedawcy(string nazwa, string ulica, string miasto, string kod, string nrTelefonu, string nip, string fax, string email, string www,string bank,string rachunek,string daneFiliaDlaCentrali,string infoPunkt)
        {
            this.Nazwa = nazwa;
            this.Ulica = ulica;
            this.Miasto = miasto;
            this.Kod = kod;
            this.NrTelefonu = nrTelefonu;
            this.Nip = nip;
            this.Fax = fax;
            this.Email = email;
            this.Www = www;
            this.Bank = bank;
            this.Rachunek = rachunek;
            this.DaneFiliDlaCentrali = daneFiliaDlaCentrali;
            this.InfoPunkt = infoPunkt;
        }
    }
}
