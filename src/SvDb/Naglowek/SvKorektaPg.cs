/*
 * Reads the header of one document, keyed by a zbiorczaId, from PostgreSQL and maps it to a
 * ClDaneDokumentSp for printing. ZwrocDaneDokFkzNaglowek runs the inherited Query on the shared
 * connection's ConnPgSql and converts only the first row. The caller gets null in two cases: when
 * the query returns no rows, and when any step throws. In the second case the error is first
 * logged through SvOgolnePg.ZapiszBlad.
 */
using System;
using Devart.Data.PostgreSql;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public class SvKorektaPg : SvKorektaBase
    {
        /// <summary>
        /// The shared connection supplies ConnPgSql for the query and is passed on to the error
        /// logger.
        /// </summary>
        private readonly SvConnection _conn;
        public SvKorektaPg(SvConnection conn)
        {
            _conn = conn;
        }

        #region ZwrocDaneDokFkzNaglowek
        public override ClDaneDokumentSp ZwrocDaneDokFkzNaglowek(int zbiorczaId)
        {
            // This stays null when the reader has no rows, so "not found" and "failed" both reach
            // the caller as null.
            ClDaneDokumentSp daneDokumenu = null;
            try
            {
                var cmd = new PgSqlCommand(Query, _conn.ConnPgSql);
                cmd.Parameters.AddWithValue("zbiorcza_id", zbiorczaId);
                using (PgSqlDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        // Only the first row is read, and any further rows are ignored.
                        dr.Read();
                        // Dates go through ToString and DateTime.Parse in the current culture. A
                        // NULL column becomes an empty string, Parse throws, and the method ends
                        // in the catch with null.
                        DateTime dataSprzedazy = DateTime.Parse(dr.GetValue(dr.GetOrdinal("data_wystawienia")).ToString());
                        string numer = dr.GetValue(dr.GetOrdinal("numer")).ToString();
                        string nabNazwa = dr.GetValue(dr.GetOrdinal("f_nazwa")).ToString();
                        string nabKod = dr.GetValue(dr.GetOrdinal("f_kod")).ToString();
                        string nabMiejscowosc = dr.GetValue(dr.GetOrdinal("f_miejscowosc")).ToString();
                        string nabUlica = dr.GetValue(dr.GetOrdinal("f_ulica_nr")).ToString();
                        string nabNip = dr.GetValue(dr.GetOrdinal("nip")).ToString();
                        ClDaneNabywcy daneNabywcy = new ClDaneNabywcy(nabNazwa, nabMiejscowosc, nabKod, nabUlica, nabNip);
                        // A NULL kontr_id is mapped to 0 rather than failing.
                        int kontr_id = dr.IsDBNull(dr.GetOrdinal("kontr_id")) ? 0 : int.Parse(dr.GetValue(dr.GetOrdinal("kontr_id")).ToString());
                        string spNazwa = dr.GetValue(dr.GetOrdinal("sp_nazwa")).ToString();
                        DateTime termin_platnosci = DateTime.Parse(dr.GetValue(dr.GetOrdinal("termin_platnosci")).ToString());
                        string NAZWISKO_IMIE = dr.GetValue(dr.GetOrdinal("NAZWISKO_IMIE")).ToString();
                        string skrot = dr.GetValue(dr.GetOrdinal("skrot")).ToString();
                        string fiks = dr.GetValue(dr.GetOrdinal("fiks")).ToString();
                        string drukujUwagi = dr.GetValue(dr.GetOrdinal("drukowanie_uwag")).ToString();
                        // Remarks are included only when drukowanie_uwag is exactly "T". Any other
                        // value, including NULL or "t", yields an empty string.
                        string uwagi = drukujUwagi == "T" ? dr.GetValue(dr.GetOrdinal("uwagi")).ToString() : String.Empty;
                        string symbol = dr.GetValue(dr.GetOrdinal("symbol")).ToString();
                        // rabat is fixed at -1 and is never read from the row.
                        decimal rabat = -1;
                        decimal netto = decimal.Parse(dr.GetValue(dr.GetOrdinal("netto")).ToString());
                        decimal vat = decimal.Parse(dr.GetValue(dr.GetOrdinal("vat")).ToString());
                        // GetInt has no NULL guard here, unlike kontr_id, so a NULL filia_id or
                        // NR_WALUTY lands in the catch.
                        int filiaId = dr.GetInt(dr.GetOrdinal("filia_id"));
                        string nr_zr = dr.GetValue(dr.GetOrdinal("nr_zr")).ToString();
                        string nr_dostawcy = dr.GetValue(dr.GetOrdinal("nr_dostawcy")).ToString();
                        string trasaKod = dr.GetValue(dr.GetOrdinal("trasa_kod")).ToString();
                        int nr_waluty = dr.GetInt(dr.GetOrdinal("NR_WALUTY"));
                        string rodzaj_kraj = dr.GetValue(dr.GetOrdinal("rodzaj_kraj")).ToString();
                        // The currency text is taken from the faktor column.
                        string waluta = dr.GetValue(dr.GetOrdinal("faktor")).ToString();
                        // The constructor is positional, so every literal and placeholder must
                        // stay in its slot. daneNabywcy is passed twice, once as the buyer and
                        // once as the last argument.
                        daneDokumenu = new ClDaneDokumentSp(zbiorczaId, "@", dataSprzedazy, DateTime.MinValue, numer, kontr_id,
                            daneNabywcy, null, spNazwa, termin_platnosci, NAZWISKO_IMIE, skrot, fiks, uwagi, false, 0, string.Empty,
                            0, DateTime.MinValue, string.Empty, symbol, rabat, string.Empty, string.Empty, string.Empty, DateTime.MinValue,
                            netto, vat, string.Empty, string.Empty, filiaId, string.Empty, string.Empty, nr_zr, nr_dostawcy, DateTime.MinValue,
                            string.Empty, trasaKod, nr_waluty, rodzaj_kraj, waluta, string.Empty, true, "", "", daneNabywcy);
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry records the method name and the id as text, so the failing
                // document can be found from the log.
                var blad = new SvOgolnePg(_conn);
                blad.ZapiszBlad("ZwrocDaneDokFkzNaglowek", zbiorczaId.ToString(), ex);
                return null;
            }
            return daneDokumenu;
        }
        #endregion

    }
}
