/*
 * Builds one annotations text for a document: the base text from sv.ZwrocAdnotacjeDok, then
 * optionally the extra text and the bonus annotation, each starting on a new line.
 */
using SelroTro.ClSwDb.SvDb.Naglowek;
using System;
using System.ComponentModel;
using SelroTro.ClSwDb.Mapowanie;

namespace SelroTro.ClSwDb.Mapowanie
{
    public class ClMapAdnotacje
    {
        [DisplayName("adnotacje")]
        public string Adnotacje { get; private set; }

        public ClMapAdnotacje(SvOgolneBase sv, int dokId, bool czyDokMag, string symbolWaluta, bool czyRynek, string dodatkowyTekstWz = "", bool adnotacjeBonus = false)
        {
            Adnotacje = sv.ZwrocAdnotacjeDok(dokId, czyDokMag, symbolWaluta, czyRynek);
            // Null or empty extra text adds nothing, not even a line break.
            if (!string.IsNullOrEmpty(dodatkowyTekstWz))
            {
                Adnotacje += Environment.NewLine;
                Adnotacje += dodatkowyTekstWz;
            }

            // The bonus text always comes last, after any extra text.
            if (adnotacjeBonus)
            {
                Adnotacje += Environment.NewLine;
                Adnotacje += sv.ZwrocAdnotacjaBonus(dokId);
            }
           
        }
    }
}
