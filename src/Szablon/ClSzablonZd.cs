/*
 * Assembles the template data for one document: it reads the header and positions through
 * SvFactory services on the shared connection, then totals the position values and maps header and
 * seller data into header fields. The rows go into a "Tablica" table and an optional "Tablica_1"
 * summary table. Any missing header or empty position list ends the build with null, so callers
 * must handle that.
 */
namespace SelroTro.ClSwDb.Szablon
{
    using System.Collections.Generic;
    using System.Linq;
    using SelroTro.ClDataContract;
    using SelroTro.ClSwDb.Mapowanie;
    using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
    using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
    using SelroTro.ClSwDb.SvDb;
    using SelroTro.ClObliczenia.Podsumowanie;


    class ClSzablonZd : SvSzabonBaza, ISvSzablon
    {
        public ClSzablonZd(ClUstawieniaSzablon ustawienia, SvConnection conn) :
            base(ustawienia,conn){}




        public ClDaneUstawieniaSzablon DajSzablon()
        {

            var dok = SvFactory.DajDokumentSp(this.Conn);

            // Only the first entry of TypDokumentu is read, so that array must hold at least one
            // element; the last four flags are passed to the header query as they stand.
            var naglowek = dok.ZwrocDaneDokSpNaglowek(this.Ustawienia.DokId, this.Ustawienia.TypDokumentu[0],
                false, false, false, true);
            if (naglowek == null) return null;

            var ss = SvFactory.DajPozycjaDokumentSp(this.Conn);
            // The header's Skonto and DataWystawienia are passed on, so the position values
            // already reflect the header's discount and date.
            var pozycje = ss.GetOrderPositions(this.Ustawienia.DokId,naglowek.Skonto,naglowek.DataWystawienia);

            // Without positions no invoice table or totals can be built, so null is returned just
            // as for a missing header.
            if (pozycje == null || pozycje.Count == 0) return null;

            // The summary is built from each position's WartoscPozycja in list order and is shared
            // by the header mapping and the invoice rows.
            var pod = ClFactoryPodsumowanie.DajPodsumowanie(pozycje.Select(x => x.WartoscPozycja).ToArray(), false, false, false);

            var mapNaglowek = new ClMapZd(naglowek, pod,this.Ustawienia.CzySposobPlatnosciCsZd);


            var ogolne = SvFactory.DajOgolne(this.Conn);

            var mapSprzedawca = new ClMapDaneSprzedawcy(ogolne, Ustawienia.FiliaId, Ustawienia.CzyRynkowa,
                Ustawienia.CzyDaneFiliiWNaglowku, false, false, true, false);

            var listaNaglowek = mapNaglowek.ToDaneNaglowek();
            // Seller fields are appended after the document's own header fields, so both sets end
            // up in one header array.
            listaNaglowek.AddRange(mapSprzedawca.ToDaneNaglowek());

            var listaTabel = new List<ClDaneTabela>();

            listaTabel.Add(new ClDaneTabela
                               {
                                   NazwaTabeli = "Tablica",
                                   DaneUstawienia = ClPozycjaZeSkontem.BuildInvoiceRows(pozycje, pod, Ustawienia)
                               });


            var podsumowanie = ClPozycjaZeSkontem.BuildSymbolSummaryRows(pozycje);

            // The symbol summary table is added only when the builder returns rows; otherwise the
            // result has just the "Tablica" table.
            if(podsumowanie != null)
            {
                listaTabel.Add(new ClDaneTabela
                                   {
                                       NazwaTabeli = "Tablica_1",
                                       DaneUstawienia = podsumowanie
                                   });
            }

            return new ClDaneUstawieniaSzablon
                       {
                           DaneNaglowek = listaNaglowek.ToArray(),
                           
                           NazwaDokumentu = naglowek.Numer.ZamienNazwaDokumentu(),
                           NumerDokumentu = naglowek.Numer,
                           DaneTabela = listaTabel.ToArray()
                       };
        }
    }
}
