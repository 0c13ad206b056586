/*
 * Flattens the seller data returned by sv.ZwrocDaneSprzedawcy(false) into six preformatted
 * strings, all set once in the constructor. Two flags then switch the tax-number prefix and decide
 * whether the web line also carries the e-mail.
 */
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.SvDb.Naglowek;
using System.ComponentModel;

namespace SelroTro.ClSwDb.Mapowanie
{
    /// <summary>
    /// klasa mapujaca dane sprzedawcy do schematu fa_wewnetrzna_dyn.rpt - stary raport przez silnik c#
    /// </summary>
    public class ClMapDaneSprzedawcyWew
    {
        [DisplayName("firma")]
        public string Nazwa { get; private set; }

        [DisplayName("ul")]
        public string Ulica { get; private set; }

        [DisplayName("miasto_tel_fax")]
        public string MiastoTelFax { get; private set; }

        [DisplayName("nip")]
        public string Nip { get; private set; }

        [DisplayName("email")]
        public string Email { get; private set; }

        [DisplayName("www")]
        public string Www { get; private set; }

        public ClMapDaneSprzedawcyWew(SvOgolneBase sv, bool czyVatEu, bool czyMailWwwOsobno)
        {
            ClDaneSprzedawcy f = sv.ZwrocDaneSprzedawcy(false);
            Nazwa = f.Nazwa;
            Ulica = f.Ulica;
            // Postcode, city, phone and fax go on one line. For example, Kod "12-345", Miasto "X",
            // NrTelefonu "1" and Fax "2" give "12-345 X tel: 1, fax: 2". Null or empty parts still
            // leave their labels in place.
            MiastoTelFax = f.Kod + " " + f.Miasto + " tel: " + f.NrTelefonu + ", fax: " + f.Fax;
            Nip = "NIP " + f.Nip;
            Www = f.Www + " " + f.Email;
            Email = f.Email;

            if (czyVatEu)
            {
                // The VAT EU form replaces the plain NIP label and puts the country prefix
                // directly before the number.
                Nip = "VAT EU: PL" + f.Nip;
            }

            //tylko nie fiskalne
            if (czyMailWwwOsobno)
            {
                Www = f.Www;   
            }
        }
    }
}
