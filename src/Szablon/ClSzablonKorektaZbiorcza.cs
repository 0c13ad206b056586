/*
 * Builds the print-template data for a collective correction. It reads the correction header,
 * loads the invoices it covers with their lines and reasons, sums their correction values and
 * packs header fields and named tables into a ClDaneUstawieniaSzablon. TypDokumentu picks one of
 * two branches. "@S" builds a flattened line summary, an optional discount table and an NBP table.
 * Any other type builds per-invoice summaries, adds English or German text to the reasons for "@N"
 * and "@D", and builds NBP and item tables with links. A missing header or an empty invoice list
 * makes the whole result null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClObliczenia.WartoscPozycja;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Naglowek;
using SelroTro.ClSwDb.SvDb.Pozycje;

namespace SelroTro.ClSwDb.Szablon
{
    /// <summary>
    /// Korekta zbiorcza
    /// Ke
    /// </summary>
    internal class ClSzablonKorektaZbiorcza : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonKorektaZbiorcza(ClUstawieniaSzablon ustawienia, SvConnection conn)
            : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            SvKorektaBase korekta = SvFactory.DajKorekta(Conn);
#region DocDef check
            // A null header stops the build, so the caller gets no template at all.
            ClDaneDokumentSp kDocDef = korekta.ZwrocDaneDokFkzNaglowek(Ustawienia.DokId);
            if (kDocDef == null)
                return null;
#endregion

            // These are filled inside whichever branch runs and are read after it by the header
            // mapping.
            ClPodsumowanie podsumowanieKorekty = null;
            List<string> powodList = null;

            List<ClDaneTabela> tabela = new List<ClDaneTabela>();

            // rVat stays 0 on the "@S" path, because only the other branch assigns it.
            decimal rVat = 0m, rBrutto = 0m;

            List<ClPozycjaFkz> pozN;

            if (Ustawienia.TypDokumentu == "@S")
            {
                SvPozycjaKorektaBase pozKorekta = SvFactory.DajPozycjaKorekta(Conn);

                // powodList comes back through the out parameter and is later handed to ClMapFkz.
                // For "@N" and "@D" it is also rewritten in place first.
                pozN = pozKorekta.ZwrocDaneDoFkz(Ustawienia.DokId, Ustawienia.CzyRynkowa,
                        out powodList);
#region Pozycje check
                // This guard also protects the later pozN.First() calls, which would throw on an
                // empty list.
                if (pozN == null || pozN.Count == 0)
                    return null;
#endregion
#region WartoscPozycja
                // The lines of every invoice are merged into one list so that a single summary
                // covers the whole correction. Each value object pairs the current, should-be and
                // correction values of one line.
                List<ClPozycjaFk> pozycjeFk = new List<ClPozycjaFk>();

                foreach (var pozycjaFkz in pozN)
	            {
                    pozycjeFk.AddRange(pozycjaFkz.Pozycje);
	            }
                ClWartoscPozycjaFkzs[] wartosci = pozycjeFk.Select(x => new ClWartoscPozycjaFkzs(x.PozycjaJest.WartoscPozycja,
                        x.WartoscPozycjaWinnoByc, x.WartoscPozycjaKorekta)).ToArray();

                podsumowanieKorekty = ClFactoryPodsumowanie.DajPodsumowanie(wartosci);
#endregion
                // On this path the figure passed to the header is the gross-or-correction total of
                // the combined summary.
                rBrutto = podsumowanieKorekty.SumaCalkowita.WartoscBruttoLubKorekta;
                tabela.Add(new ClDaneTabela
                {
                    NazwaTabeli = "Tablica",
                    DaneUstawienia = ClPozycjaFakturyDoFkz.DajPozycjeFkzS(pozN, podsumowanieKorekty)
                });

                // The discount-term lookup uses only the first invoice's DokFaId. Its table is
                // added only when the query returns rows.
                DataTable skontoTerminDt = pozKorekta.PobierzFkzZeSkontemTerminowym(pozN.First().DaneFaktura.DokFaId);
                if (skontoTerminDt.Rows.Count > 0)
                {
                    tabela.Add(new ClDaneTabela
                    {
                        NazwaTabeli = "TablicaFKZSkonto",
                        DaneUstawienia = ClPozycjaFakturyDoFkz.DajPozycjeFkzSSkonto(skontoTerminDt, kDocDef.Numer)
                    });
                }
#region Dane FkzNbp
                ClPodsumowanieFkzNbp[] podFkzNbp = pozN.Select(y =>
                    ClFactoryPodsumowanie.DajPodsumowanie(
                        y.Pozycje.Select(x => x.WartoscPozycjaKorekta).ToArray(),
                        y.DaneFaktura.Kurs, y.DaneFaktura.Numer, y.DaneFaktura.NumerTabeli, y.DaneFaktura.DataPublikacji)).ToArray();
                ClPodsumowanieFkzNbp podFkzNbpAll = ClFactoryPodsumowanie.DajPodsumowanie(podFkzNbp);

                tabela.Add(new ClDaneTabela
                {
                    NazwaTabeli = "Tablica_NBP",
                    DaneUstawienia = ClPozycjaFakturyDoFkz.DajPozycjeFkzSSkontoPln(podFkzNbp, podFkzNbpAll)
                });
#endregion
            }
            else
            {
                SvPozycjaKorektaBase pozKorekta = SvFactory.DajPozycjaKorekta(Conn);

                pozN = pozKorekta.ZwrocDaneDoFkz(Ustawienia.DokId, Ustawienia.CzyRynkowa,
                        out powodList);
#region Pozycje check
                if (pozN == null || pozN.Count == 0)
                    return null;
#endregion
#region WartoscPozycja
                ClPodsumowanie[] wartosci = pozN.Select(y => ClFactoryPodsumowanie.DajPodsumowanie(
                    y.Pozycje.Select(x => x.WartoscPozycjaKorekta).ToArray(), false, Ustawienia.TypDokumentu == "@D",
                        false)).ToArray();

                podsumowanieKorekty = ClFactoryPodsumowanie.DajPodsumowanie(wartosci, Ustawienia.TypDokumentu == "@D");
#endregion
                ClPodsumowanieFkzNbp[] podFkzNbp = pozN.Select(y =>
                    ClFactoryPodsumowanie.DajPodsumowanie(
                        y.Pozycje.Select(x => x.WartoscPozycjaKorekta).ToArray(),
                        y.DaneFaktura.Kurs, y.DaneFaktura.Numer, y.DaneFaktura.NumerTabeli, y.DaneFaktura.DataPublikacji)).ToArray();
                ClPodsumowanieFkzNbp podFkzNbpAll = ClFactoryPodsumowanie.DajPodsumowanie(podFkzNbp);

                ClDaneWiersz[] pozycjeFkzFaNbp = null;
                List<ClLacz> laczList = null;
                // For "@N" the reasons get English suffixes and for "@D" German ones. The match is
                // case-insensitive through ToUpper. A reason containing "TOWAR" takes only the
                // goods suffix, because continue skips the "CEN" test. A reason with neither
                // substring is left unchanged.
                if (Ustawienia.TypDokumentu == "@N" || Ustawienia.TypDokumentu == "@D")
                {
                    string sugerTowar = Ustawienia.TypDokumentu == "@N" ? " / Goods' return" : " / Rückgabe";
                    string sugerCena = Ustawienia.TypDokumentu == "@N" ? " / Price change" : " / Preiskorrektur";

                    for (int i = 0; i < powodList.Count; i++)
                    {
                        string powod = powodList[i];
                        if (powod.ToUpper().Contains("TOWAR"))
                        {
                            powodList[i] = powod + sugerTowar;
                            continue;
                        }
                        if (powod.ToUpper().Contains("CEN"))
                        {
                            powodList[i] = powod + sugerCena;
                        }
                    }

                    // This variant also returns link entries in laczList, while DajPozycjeFkzFa
                    // returns none, so Lacz stays null for other types.
                    pozycjeFkzFaNbp = ClPozycjaFkz.DajPozycjeFkzFaPln(podFkzNbp, podFkzNbpAll,
                        Ustawienia.TypDokumentu == "@D", out laczList);
                }
                else
                {
                    pozycjeFkzFaNbp = ClPozycjaFkz.DajPozycjeFkzFa(podFkzNbp, podFkzNbpAll);
                }
                tabela.Add(new ClDaneTabela
                {
                    NazwaTabeli = "Tablica_NBP",
                    DaneUstawienia = pozycjeFkzFaNbp,
                    Lacz = laczList == null ? null : laczList.ToArray()
                });

                List<ClLacz> laczList2 = null;
                // In this branch "Tablica_NBP" is added before "Tablica", the reverse of the "@S"
                // order.
                tabela.Add(new ClDaneTabela
                {
                    NazwaTabeli = "Tablica",
                    DaneUstawienia = ClPozycjaFkz.DajPozycjeFkz(pozN, podsumowanieKorekty, Ustawienia.TypDokumentu, out laczList2),
                    Lacz = laczList2.ToArray()
                });

                // Here the value passed to the header as rBrutto is the net-or-current total, and
                // rVat is the VAT-or-should-be total.
                rBrutto = podsumowanieKorekty.SumaCalkowita.WartoscNettoLubJest;
                rVat = podsumowanieKorekty.SumaCalkowita.WartoscVatLubWinnoByc;
            }
#region Naglowek
            // The header date is the issue date of the first invoice in pozN.
            ClMapFkz mapN = new ClMapFkz(kDocDef, Ustawienia.OrygKopia, Ustawienia.TypDokumentu,
                powodList, rVat, rBrutto, pozN.First().DaneFaktura.DataWystawienia);
            // Only "@N" requests the EU VAT variant of the seller data.
            bool czyVatEu = Ustawienia.TypDokumentu == "@N";
            SvOgolneBase ogolne = SvFactory.DajOgolne(Conn);

            ClMapDaneSprzedawcyWew mapSprzedawca = new ClMapDaneSprzedawcyWew(ogolne, czyVatEu, false);
#region Lista danych
            List<ClDaneNaglowek> daneNaglowek = ClOgolneDb.ToDaneNaglowek(mapN);
            daneNaglowek.AddRange(ClOgolneDb.ToDaneNaglowek(mapSprzedawca));
#endregion

            // The file name is the original/copy marker, an underscore, then the converted
            // document number.
            ClDaneUstawieniaSzablon daneUstSzablonu = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = daneNaglowek.ToArray(),
                NazwaDokumentu = Ustawienia.OrygKopia + "_" +
                    ClOgolneDb.ZamienNazwaDokumentu(kDocDef.Numer),
                DaneTabela = tabela.ToArray()
            };
#endregion

            return daneUstSzablonu;
        }
    }
}
