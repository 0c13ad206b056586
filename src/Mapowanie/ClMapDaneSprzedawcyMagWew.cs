/*
 * Formats seller data from sv.ZwrocDaneSprzedawcy(false) into header lines for an internal
 * warehouse printout. If that call returns null, every field stays null.
 */
using System.ComponentModel;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.SvDb.Naglowek;

namespace SelroTro.ClSwDb.Mapowanie
{
    public class ClMapDaneSprzedawcyMagWew
    {
        [DisplayName("firma")]
        public string Nazwa { get; private set; }

        [DisplayName("ul")]
        public string Adres { get; private set; }

        [DisplayName("miasto_tel_fax")]
        public string MistoTelFax { get; private set; }

        [DisplayName("nip")]
        public string Nip { get; private set; }

        [DisplayName("www_email")]
        public string AdresEmail { get; private set; }

        public ClMapDaneSprzedawcyMagWew(SvOgolneBase sv, bool czyKraj = false)
        {
            ClDaneSprzedawcy skladnica = sv.ZwrocDaneSprzedawcy(false);

            if (skladnica != null)
            {
                Nazwa = skladnica.Nazwa;
                Adres = "ul. " + skladnica.Ulica;
                // Gives "<Kod> <Miasto>", then ", Polska tel: " when czyKraj is true or " tel: "
                // otherwise, then the phone, ", fax: " and the fax.
                MistoTelFax = skladnica.Kod + " " + skladnica.Miasto + (czyKraj? ", Polska tel: " : " tel: ") + skladnica.NrTelefonu + ", fax: " + skladnica.Fax;
                Nip = "NIP " + skladnica.Nip;
                // Web address and e-mail share one line, separated by a single space.
                AdresEmail = skladnica.Www + " " + skladnica.Email;
            }
        }
      
    }
}
