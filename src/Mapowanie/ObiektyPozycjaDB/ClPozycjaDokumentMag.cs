/*
 * Holds the values of one document line and turns a list of such lines into table rows for
 * printing. The constructor sets every field once, and takes an edited name over the stored one
 * when one is given. DajPozycjeY, DajPozycjeW and DajPozycjeP each walk the list, number rows from
 * 1 and format amounts to two decimal places. They then add summary rows read from the passed
 * ClPodsumowanie rather than summed here. ClUstawieniaSzablon decides how names are split, whether
 * DajPozycjeW sorts, and whether rows use the dynamic template or the fixed layout. TypDokumentu
 * blanks some columns.
 */
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClObliczenia.WartoscPozycja;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    /// <summary>
    /// Read-only from outside: every property has a private setter that only the constructor
    /// assigns, so the static builders below read lines without changing them.
    /// </summary>
    public class ClPozycjaDokumentMag
    {
        /// <summary>
        /// Supplies quantity, net, VAT and gross figures through its WartoscPozycja member, plus
        /// the PLN-converted net and gross values that DajPozycjeP uses when czyWalutaObca is true.
        /// </summary>
        public ClWartoscPozycjaWaluta WartoscPozycjaWaluta { get; private set; }
        /// <summary>
        /// Source of the retail gross price after discount, printed by DajPozycjeW and DajPozycjeP.
        /// </summary>
        public ClWartoscPozycjaDetal WartoscPozycjaDetal { get; private set; }
        public int PozId { get; private set; }
        public string Prefiks { get; private set; }
        public string Indeks { get; private set; }
        public string Nazwa { get; private set; }
        /// <summary>
        /// Unit price as passed in. DajPozycjeY prints it directly, and DajPozycjeP puts it into
        /// one of two price columns depending on czyWalutaObca.
        /// </summary>
        public decimal Cena { get; private set; }
        public string Pkwiu { get; private set; }
        public string JednostkaMiary { get; private set; }
        public string Nzw { get; private set; }
        public string Strefa { get; private set; }
        /// <summary>
        /// When null or empty, DajPozycjeW falls back to Strefa, both as the sort key and as the
        /// text of the location column.
        /// </summary>
        public string Lokalizacja { get; private set; }
        public string Skrot { get; private set; }
        public string Dostawa { get; private set; }
        public string ZOczekujacej { get; private set; }
        public string TaryfaCelna { get; private set; }

        /// <summary>
        /// zmienionaNazwa and nazwa both feed the single Nazwa property. taryfaCelna defaults to an
        /// empty string, and no argument is checked for null.
        /// </summary>
        public ClPozycjaDokumentMag(ClWartoscPozycjaWaluta wartoscPozycjaWaluta, ClWartoscPozycjaDetal wartoscPozycjaDetal, int pozId, string prefiks, string indeks, string zmienionaNazwa, string nazwa, decimal cena,
            string pKwiu, string jednostkaMiary, string nZw, string strefa, string lokalizacja, string skrot, string dostawa, string zOczekujacej, string taryfaCelna = "")
        {
            WartoscPozycjaWaluta = wartoscPozycjaWaluta;
            WartoscPozycjaDetal = wartoscPozycjaDetal;
            PozId = pozId;
            Prefiks = prefiks;
            Indeks = indeks;
            // An edited name wins over the stored one, and null or empty counts as no edit. For
            // example, (null, "Bolt") gives "Bolt" and ("Bolt M6", "Bolt") gives "Bolt M6".
            Nazwa = string.IsNullOrEmpty(zmienionaNazwa) ? nazwa : zmienionaNazwa;
            Cena = cena;
            Pkwiu = pKwiu;
            JednostkaMiary = jednostkaMiary;
            Nzw = nZw;
            Strefa = strefa;
            Lokalizacja = lokalizacja;
            Skrot = skrot;
            Dostawa = dostawa;
            ZOczekujacej = zOczekujacej;
            TaryfaCelna = taryfaCelna;
        }
        
        /// <summary>
        /// Builds one row per line: number, prefix/index/name split, quantity, unit, unit price and
        /// net value after discount. It then adds a "Razem" row carrying only the document's net
        /// total. An empty list yields just that row.
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeY(List<ClPozycjaDokumentMag> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
        {
            List<ClDaneWiersz> daneWiersz = new List<ClDaneWiersz>();
            // Out target reused for every row. C# evaluates arguments left to right, so
            // DajPrefikIndeksNazwa writes it before it is read as the next argument of the same
            // call.
            string nazwaOsobno = string.Empty;
            for (var i = 0; i < poz.Count(); i++)
            {
                // Prefix and index are joined with one space even when either is empty, so a line
                // with neither passes " " as the first part.
                daneWiersz.Add(ClOgolneDb.DajWiersz((i + 1).ToString(), 
                    ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieSp, out nazwaOsobno), 
                            nazwaOsobno, poz[i].WartoscPozycjaWaluta.WartoscPozycja.Ilosc.ToString("### ### ##0.00"), poz[i].JednostkaMiary,
                            poz[i].Cena.ToString("### ### ##0.00"), poz[i].WartoscPozycjaWaluta.WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00")));
            }

            daneWiersz.Add(ClOgolneDb.DajWiersz(string.Empty, "Razem", string.Empty, string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest
                .ToString("### ### ##0.00")));

            return daneWiersz.ToArray();
        }

        /// <summary>
        /// Has two layouts: the dynamic template when ust.NaglowekRysuj is set, otherwise the fixed
        /// DajWiersz layout. Both number rows after any sorting, and both add a totals row unless
        /// TypDokumentu is "WB".
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeW(List<ClPozycjaDokumentMag> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust)
        {
            List<ClDaneWiersz> daneWiersz = new List<ClDaneWiersz>();
            string nazwaOsobno = string.Empty;

            if (ust.CzySortWzPolka)
            {
                // OrderBy is a stable sort and ToList builds a new list, so lines with equal keys
                // keep their input order. Only the local poz is replaced; the caller's list keeps
                // its order.
                poz = poz.OrderBy(x => string.IsNullOrEmpty(x.Lokalizacja) ? x.Strefa : x.Lokalizacja).ToList();
            }

            if (!string.IsNullOrEmpty(ust.NaglowekRysuj))
            {
                // Parsed once from the settings string, and the same list is passed to every row,
                // including the totals row.
                List<int> rysujNaglowek = ClOgolneDb.DajListaRysujDynamicznyNaglowek(ust.NaglowekRysuj);
                for (var i = 0; i < poz.Count(); i++)
                {
                    string cenaNetto = string.Empty;
                    string oSvat = string.Empty;
                    string cenaBrutto = string.Empty;
                    // For "WB" the net price, VAT mark and gross value stay empty strings, so
                    // those columns print blank and no totals row follows.
                    if (ust.TypDokumentu != "WB")
                    {
                        cenaNetto = poz[i].WartoscPozycjaWaluta.WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00");
                        oSvat = poz[i].WartoscPozycjaWaluta.WartoscPozycja.OznaczenieVat;
                        cenaBrutto = poz[i].WartoscPozycjaWaluta.WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00");
                    }

                    // Only this dynamic layout also passes Dostawa and TaryfaCelna; the fixed
                    // layout below leaves them out.
                    daneWiersz.Add(ClOgolneDb.DajWierszSzablonDynamiczny((i + 1).ToString(),
                        ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieMag, out nazwaOsobno),
                            nazwaOsobno, poz[i].Pkwiu, string.IsNullOrEmpty(poz[i].Lokalizacja) ? poz[i].Strefa : poz[i].Lokalizacja,
                            poz[i].WartoscPozycjaWaluta.WartoscPozycja.Ilosc.ToString("### ### ##0.00")
                        , poz[i].JednostkaMiary, cenaNetto, oSvat, cenaBrutto, poz[i].WartoscPozycjaDetal.CenaDetalicznaBruttoZeSkontem.ToString("### ### ##0.00"), poz[i].Nzw,
                            poz[i].Dostawa, poz[i].ZOczekujacej, poz[i].TaryfaCelna, rysujNaglowek));
                }
               
                if (ust.TypDokumentu != "WB")
                {
                    // Totals line up with the line columns: SumaCalkowita.Pkwiu goes fourth,
                    // quantity sixth and WartoscBruttoLubKorekta tenth. These are the positions
                    // where each line puts its Pkwiu, quantity and WartoscBruttoZeSkontem.
                    daneWiersz.Add(ClOgolneDb.DajWierszSzablonDynamiczny(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, string.Empty,
                        podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"), string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00"), string.Empty, string.Empty, string.Empty, string.Empty,
                        string.Empty, rysujNaglowek));
                }
            }
            else
            {
                // Same per-line values as the dynamic branch, but without Dostawa and TaryfaCelna,
                // so the row ends with Nzw and ZOczekujacej.
                for (var i = 0; i < poz.Count; i++)
                {
                    string cenaNetto = string.Empty;
                    string oSvat = string.Empty;
                    string cenaBrutto = string.Empty;
                    if (ust.TypDokumentu != "WB")
                    {
                        cenaNetto = poz[i].WartoscPozycjaWaluta.WartoscPozycja.CenaNettoZeSkontem.ToString("### ### ##0.00");
                        oSvat = poz[i].WartoscPozycjaWaluta.WartoscPozycja.OznaczenieVat;
                        cenaBrutto = poz[i].WartoscPozycjaWaluta.WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00");
                    }

                    daneWiersz.Add(ClOgolneDb.DajWiersz((i + 1).ToString(), 
                    ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieMag, out nazwaOsobno), 
                            nazwaOsobno, poz[i].Pkwiu, string.IsNullOrEmpty(poz[i].Lokalizacja) ? poz[i].Strefa : poz[i].Lokalizacja,
                            poz[i].WartoscPozycjaWaluta.WartoscPozycja.Ilosc.ToString("### ### ##0.00")
                        , poz[i].JednostkaMiary, cenaNetto, oSvat, cenaBrutto, poz[i].WartoscPozycjaDetal.CenaDetalicznaBruttoZeSkontem.ToString("### ### ##0.00"), poz[i].Nzw, poz[i].ZOczekujacej));
                }

                if (ust.TypDokumentu != "WB")
                {
                    daneWiersz.Add(ClOgolneDb.DajWiersz(string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.Pkwiu, string.Empty,
                        podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"), string.Empty, string.Empty, string.Empty, podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00"), string.Empty, string.Empty));
                }
            }
            return daneWiersz.ToArray();
        }

        /// <summary>
        /// czyWalutaObca switches two things: which of two price columns receives Cena, and whether
        /// net and gross values come from the PLN-converted fields of WartoscPozycjaWaluta or from
        /// WartoscPozycja.
        /// </summary>
        public static ClDaneWiersz[] DajPozycjeP(List<ClPozycjaDokumentMag> poz, ClPodsumowanie podsumowanie, ClUstawieniaSzablon ust, bool czyWalutaObca)
        {
            List<ClDaneWiersz> daneWiersz = new List<ClDaneWiersz>();
            string nazwaOsobno = string.Empty;

            if (!string.IsNullOrEmpty(ust.NaglowekRysuj))
            {
                List<int> rysujNaglowek = ClOgolneDb.DajListaRysujDynamicznyNaglowek(ust.NaglowekRysuj);
                // The retail price column is blank when TypDokumentu is "A" or "B". This dynamic
                // layout also repeats the retail price as its last value, and that copy is never
                // blanked.
                for (var i = 0; i < poz.Count(); i++)
                {
                    // Quantity uses plain ToString() rather than the two-decimal format, so it
                    // prints with the decimal's own scale; for example, 2.500m keeps three
                    // decimals.
                    daneWiersz.Add(ClOgolneDb.DajWierszSzablonDynamiczny((i + 1).ToString(),
                        ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieMag, out nazwaOsobno),
                        nazwaOsobno, poz[i].WartoscPozycjaWaluta.WartoscPozycja.OznaczenieVat, 
                    czyWalutaObca ? poz[i].Cena.ToString("### ### ##0.00") : string.Empty, czyWalutaObca ? string.Empty : poz[i].Cena.ToString("### ### ##0.00")
                        , poz[i].WartoscPozycjaWaluta.WartoscPozycja.Ilosc.ToString(), poz[i].JednostkaMiary, czyWalutaObca ? poz[i].WartoscPozycjaWaluta.WartoscNettoZeSkontemPln.ToString("### ### ##0.00") : 
                        poz[i].WartoscPozycjaWaluta.WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"), czyWalutaObca ? poz[i].WartoscPozycjaWaluta.WartoscBruttoZeSkontemPln.ToString("### ### ##0.00") : poz[i].WartoscPozycjaWaluta.WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00"),
                    (ust.TypDokumentu == "A" || ust.TypDokumentu == "B") ? string.Empty : poz[i].WartoscPozycjaDetal.CenaDetalicznaBruttoZeSkontem.ToString("### ### ##0.00")
                        , string.Empty, poz[i].WartoscPozycjaDetal.CenaDetalicznaBruttoZeSkontem.ToString("### ### ##0.00"), rysujNaglowek));
                }
                // The summary row puts SumaCalkowita.Pkwiu in the second position. It lines up
                // quantity, net and gross totals with the seventh, ninth and tenth line positions.
                daneWiersz.Add(ClOgolneDb.DajWierszSzablonDynamiczny(string.Empty, podsumowanie.SumaCalkowita.Pkwiu, string.Empty, string.Empty, string.Empty,
                    string.Empty, podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"), string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
                podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00"), string.Empty, string.Empty, string.Empty, rysujNaglowek));
            }
            else
            {
                // Fixed layout with the same values as the dynamic one, except that it ends with
                // an empty string instead of repeating the retail price.
                for (var i = 0; i < poz.Count(); i++)
                {
                    daneWiersz.Add(ClOgolneDb.DajWiersz((i + 1).ToString(),
                        ClOgolneDb.DajPrefikIndeksNazwa(poz[i].Prefiks + " " + poz[i].Indeks, poz[i].Nazwa, ust.CzyRodzielPrefIndOdNazwy, ust.CzyPrefiksIndeksWNazwieMag, out nazwaOsobno),
                            nazwaOsobno, poz[i].WartoscPozycjaWaluta.WartoscPozycja.OznaczenieVat, czyWalutaObca ? poz[i].Cena.ToString("### ### ##0.00") : string.Empty, czyWalutaObca ? string.Empty : poz[i].Cena.ToString("### ### ##0.00"),
                            poz[i].WartoscPozycjaWaluta.WartoscPozycja.Ilosc.ToString(), poz[i].JednostkaMiary, czyWalutaObca ? poz[i].WartoscPozycjaWaluta.WartoscNettoZeSkontemPln.ToString("### ### ##0.00") :
                        poz[i].WartoscPozycjaWaluta.WartoscPozycja.WartoscNettoZeSkontem.ToString("### ### ##0.00"), czyWalutaObca ? poz[i].WartoscPozycjaWaluta.WartoscBruttoZeSkontemPln.ToString("### ### ##0.00") : 
                        poz[i].WartoscPozycjaWaluta.WartoscPozycja.WartoscBruttoZeSkontem.ToString("### ### ##0.00"),
                    (ust.TypDokumentu == "A" || ust.TypDokumentu == "B") ? string.Empty : poz[i].WartoscPozycjaDetal.CenaDetalicznaBruttoZeSkontem.ToString("### ### ##0.00")
                        , string.Empty));
                }
                daneWiersz.Add(ClOgolneDb.DajWiersz(string.Empty, podsumowanie.SumaCalkowita.Pkwiu, string.Empty, string.Empty, string.Empty,
                    string.Empty, podsumowanie.SumaCalkowita.Ilosc.ToString("### ### ##0.00"), string.Empty, podsumowanie.SumaCalkowita.WartoscNettoLubJest.ToString("### ### ##0.00"),
                podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta.ToString("### ### ##0.00"), string.Empty, string.Empty));
            }

            return daneWiersz.ToArray();
        }
    }
}
