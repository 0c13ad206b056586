/*
 * Turns seller data fetched by sv.ZwrocDaneFilia for one branch into formatted header lines: name,
 * street address, tax number, phone and fax, and e-mail. Bank, account and branch details are
 * filled only when czyRynek is true, and then further flags pick their format or leave them out.
 * If no data comes back, every field except Bank and Rachunek stays null.
 */
using System.ComponentModel;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.SvDb.Naglowek;

namespace SelroTro.ClSwDb.Mapowanie
{
    public class ClMapDaneSprzedawcy
    {
        [DisplayName("zm_adres_nazwa")]
        public string Nazwa { get; private set; }

        [DisplayName("zm_adres_ul")]
        public string Adres { get; private set; }

        [DisplayName("zm_adres_nip")]
        public string Nip { get; private set; }

        [DisplayName("zm_adres_tel")]
        public string TelefonFax { get; private set; }

        [DisplayName("zm_adres_www")]
        public string AdresEmail { get; private set; }

        [DisplayName("Bank")]
        public string Bank { get; private set; }

        [DisplayName("Rachunek")]
        public string Rachunek { get; private set; }

        [DisplayName("ZM_FILIA_1")]
        public string DaneFilii { get; private set; }

        internal ClMapDaneSprzedawcy(SvOgolneBase sv, int filiaId, bool czyRynek, bool czyNaglowekDaneFilii, bool czyVatEu = false, bool czyPiszBankRachunek = false, bool czyBankRachunek = true, bool czyDodtkoweInfo = false)
        {


            // Single spaces are the defaults, and they remain when no data is found, when czyRynek
            // is false or when czyBankRachunek is false.
            Bank = " ";
            Rachunek = " ";

            ClDaneSprzedawcy daneSprzedawcy = sv.ZwrocDaneFilia(filiaId, czyNaglowekDaneFilii, czyRynek);

            if (daneSprzedawcy == null)
                return;

            Nazwa = daneSprzedawcy.Nazwa;
            // Produces "ul. <Ulica>, <Kod> <Miasto>"; null parts leave their separators in place.
            Adres = "ul. " + daneSprzedawcy.Ulica + ", " + daneSprzedawcy.Kod + " " + daneSprzedawcy.Miasto;

            if (czyVatEu)
            {
                // The PL country code is prefixed to the stored number for the EU VAT form.
                Nip = "VAT EU: PL" + daneSprzedawcy.Nip;
            }
            else {
                Nip = "NIP " + daneSprzedawcy.Nip;
            }

            TelefonFax = "tel. " + daneSprzedawcy.NrTelefonu + ", fax " + daneSprzedawcy.Fax;
            AdresEmail = "e-mail: " + daneSprzedawcy.Email;

            if (czyRynek)
            {
                if (czyBankRachunek)
                {
                    // czyPiszBankRachunek adds "Bank : " and "Rachunek : " labels; otherwise the
                    // raw stored values are printed.
                    if (czyPiszBankRachunek)
                    {
                        Bank = "Bank : " + daneSprzedawcy.Bank;
                        Rachunek = "Rachunek : " + daneSprzedawcy.Rachunek;
                    }
                    else
                    {
                        Bank = daneSprzedawcy.Bank;
                        Rachunek = daneSprzedawcy.Rachunek;
                    }

                }
                // DaneFilii stays null when the branch text is null or empty.
                if (!string.IsNullOrEmpty(daneSprzedawcy.DaneFiliDlaCentrali))
                {
                    DaneFilii = daneSprzedawcy.DaneFiliDlaCentrali;
                }

                // This overwrites the branch text set just above, even when InfoPunkt is empty.
                if (czyDodtkoweInfo)
                {
                    DaneFilii = daneSprzedawcy.InfoPunkt;
                }
            }
        }
    }
}
