/*
 * Builds the print template data for an invoice. It reads the document header, then the positions,
 * and sums the positions. Invoice, seller and annotation mappings are flattened into one header
 * list, plus a single table of rows. The document type code in the settings steers every branch:
 * which header kind is read, whose positions are loaded, and whether the pobListow flag stays on.
 * That flag goes to both the summary and the row builder. A missing header or an empty position
 * list yields null instead of a template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia.Podsumowanie;
using SelroTro.ClObliczenia.WartoscPozycja;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;
using SelroTro.ClSwDb.SvDb.Pozycje;
using SelroTro.ClSwDb.SvDb.Naglowek;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonFakturaRyn : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonFakturaRyn(ClUstawieniaSzablon ustawienia, SvConnection conn)
            : base(ustawienia, conn)
        {
        }

        public ClDaneUstawieniaSzablon DajSzablon()
        {
            // Starts on and is switched off for types "FP", "6", "6X" and "FX". The same value
            // reaches the summary and the row builder, so the two always agree.
            bool pobListow = true;
            var czyWzNaFakturze = Ustawienia.CzyWzNaFakturze;

            // For "FP" the WZ flag is forced off whatever the settings say. Positions are later
            // read from the linked document (IdPowiazanego) instead of from DokId.
            if (Ustawienia.TypDokumentu == "FP")
            {
                czyWzNaFakturze = false;
                pobListow = false;
            }

            var dokSp = SvFactory.DajDokumentSp(Conn);
            ClDaneDokumentSp daneDoSpNaglowek = null;

            // Types "6" and "6X" read the header as kind '6'; every other type, including "FP" and
            // "FX", reads it as kind 'F'. The fourth argument is true only when a debt text is
            // configured.
            if (Ustawienia.TypDokumentu == "6" || Ustawienia.TypDokumentu == "6X")
            {
                daneDoSpNaglowek = dokSp.ZwrocDaneDokSpNaglowek(Ustawienia.DokId, '6', czyWzNaFakturze, !string.IsNullOrEmpty(Ustawienia.ZadluzenieFaTekst), false, false);
                pobListow = false;
            }
            else
            {
                daneDoSpNaglowek = dokSp.ZwrocDaneDokSpNaglowek(Ustawienia.DokId, 'F', czyWzNaFakturze, !string.IsNullOrEmpty(Ustawienia.ZadluzenieFaTekst), false, false);
            }

            if (Ustawienia.TypDokumentu == "FX")
            {
                pobListow = false;
            }

            if (daneDoSpNaglowek == null) return null;

            var dokSpSzcz = SvFactory.DajPozycjaDokumentSp(Conn);
            // The type character is the first character of the code, so "6X" passes '6' and "FP"
            // passes 'F'.
            var daneDoFaSpPoz = dokSpSzcz.GetDocumentPositions(Ustawienia.TypDokumentu == "FP" ? daneDoSpNaglowek.IdPowiazanego : Ustawienia.DokId, Ustawienia.TypDokumentu[0], daneDoSpNaglowek.SposobPrzeliczaniaParogonowy
                , daneDoSpNaglowek.Skonto, daneDoSpNaglowek.DataWystawienia, Ustawienia.CzyRynkowa, false);

            if (daneDoFaSpPoz == null || daneDoFaSpPoz.Count == 0) return null;

            // Totals come from the position values alone. Their gross total (or correction) is
            // passed into the invoice header mapping below.
            var podsumowanie = ClFactoryPodsumowanie.DajPodsumowanie(daneDoFaSpPoz.Select(x => x.WartoscPozycja).ToArray(), daneDoSpNaglowek.SposobPrzeliczaniaParogonowy, pobListow, false);

            var faNagl = new ClMapFaRyn(daneDoSpNaglowek, Ustawienia.TypDokumentu, Ustawienia.CzyLogoFa, Ustawienia.CzyKrd, podsumowanie.SumaCalkowita.WartoscBruttoLubKorekta,
                czyWzNaFakturze,
                Ustawienia.ZadluzenieFaTekst, Ustawienia.CzyPodpis, Ustawienia.OrygKopia, Ustawienia.ZamiastOrygKopia, Ustawienia.CzyDrukujSprzedawcaFa, Ustawienia.CzyDrukujBonifikata
                    , DajSumaRabat(daneDoFaSpPoz), Ustawienia.CzyDrukujTrasaKodFa, Ustawienia.CzyOdbiorcaNaFa);

            var ogolne = SvFactory.DajOgolne(Conn);
            var daneDoNaglowkaSprzedawcy = new ClMapDaneSprzedawcy(ogolne, Ustawienia.FiliaId, Ustawienia.CzyRynkowa, Ustawienia.CzyDaneFiliiWNaglowku, false, false, true, Ustawienia.CzyDodatkoweInfo);

            // Header entries are appended in a fixed order: invoice fields, then seller fields,
            // then annotations.
            var daneNaglowekFa = ClOgolneDb.ToDaneNaglowek(faNagl);
            daneNaglowekFa.AddRange(ClOgolneDb.ToDaneNaglowek(daneDoNaglowkaSprzedawcy));

            var daneDoAdnotacje = new ClMapAdnotacje(ogolne, Ustawienia.DokId, false, daneDoSpNaglowek.SymbolWaluta, Ustawienia.CzyRynkowa, "", false);
            daneNaglowekFa.AddRange(ClOgolneDb.ToDaneNaglowek(daneDoAdnotacje));

            var faPozycje = ClPozycjaDokumentSp.GetInvoiceRows(daneDoFaSpPoz, podsumowanie, Ustawienia, pobListow);

            var daneNaglFa = daneNaglowekFa.ToArray();

            // This template also fills NumerDokumentu. The file name is the original/copy marker,
            // an underscore and the converted document number.
            var daneFaSzablon = new ClDaneUstawieniaSzablon
            {
                DaneNaglowek = daneNaglFa,
                NazwaDokumentu = Ustawienia.OrygKopia + "_" + ClOgolneDb.ZamienNazwaDokumentu(daneDoSpNaglowek.Numer),
                NumerDokumentu = daneDoSpNaglowek.Numer,
                DaneTabela = new[]
                {
                    new ClDaneTabela
                    {
                        NazwaTabeli = "Tablica",
                        DaneUstawienia = faPozycje
                    }
                }
            };
            return daneFaSzablon;
        }

        /// <summary>
        /// Works out the total discount from discounted gross values. For example, 90 at 10% gives
        /// 90 / 0.9 = 100 (rounded to 4 places). The discount is 100 * 10 / 100 = 10.00 (2 places,
        /// midpoint away from zero). A 100% discount leaves no value to work back from and adds 0.
        /// </summary>
        private decimal DajSumaRabat(List<ClPozycjaDokumentSp> listaPoz)
        {
            // An empty list sums to 0. Each position's discount is rounded on its own before
            // summing, so the total can differ from rounding the sum once.
            return listaPoz.Select(pozycja => new { pozycja, wartoscBezRabatu = pozycja.RabatProcentowy == 100 ? 0 : Math.Round(pozycja.WartoscPozycja.WartoscBruttoZeSkontem / (1 - (pozycja.RabatProcentowy) / 100), 4) })
                .Sum(c => Math.Round(c.wartoscBezRabatu * c.pozycja.RabatProcentowy / 100, 2, MidpointRounding.AwayFromZero));
        }
    }
}
