/*
 * Builds a DataSet for the tax-free document named by Ustawienia.DokId. It loads the header and
 * its positions through SvFactory, then applies the settled and refund totals returned with the
 * positions to the header. The result holds a header table and a position table named "Tablica",
 * or is null when either part is missing.
 */
using System;
using System.Data;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb;

namespace SelroTro.ClSwDb.Szablon
{
    internal class ClSzablonTaxFree
    {
        protected readonly ClUstawieniaSzablon Ustawienia;

        /// <summary>
        /// Połączenie do bazy
        /// </summary>
        private readonly SvConnection _conn;

        public ClSzablonTaxFree(ClUstawieniaSzablon ustawienia, SvConnection conn)
        {
            Ustawienia = ustawienia;
            _conn = conn;
        }

        public DataSet DajSzablon(out String nazwaDokumentu)
        {
            // Set first so the out parameter is already empty when an early null return happens.
            nazwaDokumentu = string.Empty;

            var taxFreeDb = SvFactory.DajTaxFree(_conn);
            var taxFree = taxFreeDb.ZwrocTaxFree(Ustawienia.DokId);

            if (taxFree == null)
                return null;

            var pozycjeDb = SvFactory.DajPozycjaTaxFree(_conn);
            decimal rozliczono = 0;
            decimal zwrot = 0;
            var pozycje = pozycjeDb.ZwrocPozycjeDlaTaxFree(Ustawienia.DokId, out rozliczono, out zwrot);

            // An empty position list counts as a missing document, so no DataSet is built.
            if (pozycje == null || pozycje.Count == 0)
                return null;

            taxFree.UstawKwoty(rozliczono, zwrot);

            nazwaDokumentu =
                ClOgolneDb.ZamienNazwaDokumentu(taxFree.NrDokumentu);


            DataSet ds = new DataSet();
            ds.Tables.Add(taxFree.ToDataTableNaglowek());
            ds.Tables.Add(pozycje.ToDataTable("Tablica"));

            return ds;
        }
    }
}
