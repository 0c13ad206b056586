/*
 * Reads note headers from PostgreSQL for printing. NotaKsiegowaWew runs Query against NOTA_REKL,
 * with the contractor, currency and user joined in, and returns a ClDaneNk. NotaKsiegowaRyn runs
 * Query2 against nota_kaucyjna: it joins the payment method, sales document, user and currency, a
 * '#' note of the same sales document, and optionally the exchange-rate table and contractor, then
 * returns a ClMapNkRyn with fallback rules for name and address. Neither method checks HasRows. A
 * missing note therefore fails on the first column read, is logged via SvOgolnePg.ZapiszBlad, and
 * returns null like every other exception.
 */
using System;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public abstract class SvNkBase
    {
        /// <summary>
        /// All joins are inner, so a note whose contractor, currency or user row is missing
        /// produces no row at all.
        /// </summary>
        protected const string Query = @"select N.NUMER,N.DATA_WYSTAWIENIA,N.TRESC,N.WARTOSC,
										kon.nazwa,
										kon.f_nazwa,
										kon.f_kod,
										kon.f_miejscowosc,
										kon.f_ulica_nr,
										kon.nip,
										kon.nr_zr,
										kon.nr_dostawcy,
										UZ.NAZWISKO_IMIE,
										kon.fiks,
										kon.skrot,
										wal.symbol,
										KON.RODZAJ_KRAJ
										from
										  mbiz.NOTA_REKL n,
										  mbiz.kontrahent kon,
										  MBIZ.S_WALUTA wal,
										  MBIZ.UZYTKOWNIK UZ
										  where 
										  N.KONTR_ID =kon.kontr_id
										  and N.NR_WALUTY =WAL.NR_WALUTY
										  and N.UZYT_ID=uz.uzyt_id
										  and N.NOTA_ID=:nota_id";

        /// <summary>
        /// The nota_id filter sits in the first join's ON clause, which acts like WHERE for an
        /// inner join. The nko join requires a '#' note on the same sales document, and it supplies
        /// obc_numer and obc_numer_noty_dostawcy. If no such note exists, there is no row; if
        /// several exist, there are several rows. The contractor is left-joined, so its columns may
        /// be NULL and read as empty strings.
        /// </summary>
        protected const string Query2 = @"select 
							nk.nota_id, nk.numer, nk.wartosc, nk.rodzaj, nk.data_wystawienia, nk.doksp_id, nk.nr_sposobu_platnosci,  
							ssp.nazwa ssp_nazwa, ssp.gotowka, 
							dsp.kontr_id, dsp.termin_platnosci, dsp.nr_waluty, dsp.kurs, dsp.id_tabeli_kursu, dsp.numer numer_fa, 
							kon.nazwa kon_nazwa, kon.f_nazwa, kon.skrot, kon.miejscowosc, kon.f_miejscowosc, kon.kod, kon.f_kod, kon.ulica_nr,  
							kon.f_ulica_nr, kon.panstwo, kon.f_panstwo, kon.fiks, kon.nip, 
							uz.nazwisko_imie, 
							tkur.numer_tabeli, tkur.data_obowiazywania, 
							swal.symbol, 
							nko.numer obc_numer, nko.numer_noty_dostawcy obc_numer_noty_dostawcy    
							from 
							nota_kaucyjna nk join s_sposob_platnosci ssp on nk.nr_sposobu_platnosci = ssp.nr_sposobu_platnosci and nk.nota_id = :nota_id
							join dokument_sp dsp on  nk.doksp_id = dsp.doksp_id
							  join uzytkownik uz on dsp.uzyt_id = uz.uzyt_id
							  join s_waluta swal on dsp.nr_waluty = swal.nr_waluty
							  join nota_kaucyjna nko on nk.doksp_id = nko.doksp_id and nko.rodzaj = '#'
							  left outer join tabela_kursow tkur on dsp.id_tabeli_kursu = tkur.id_tabeli
							  left outer join kontrahent kon on dsp.kontr_id = kon.kontr_id";

        public abstract ClDaneNk NotaKsiegowaWew(int notaId);
        public abstract ClMapNkRyn NotaKsiegowaRyn(int notaId, char rodzaj, string orygKopia);
    }

    public class SvNkPg : SvNkBase
    {
        private readonly SvConnection _conn;

        public SvNkPg(SvConnection conn)
        {
            _conn = conn;
        }

        #region NotaKsiegowaWew
        public override ClDaneNk NotaKsiegowaWew(int notaId)
        {
            try
            {
                var cmd = new PgSqlCommand(Query, _conn.ConnPgSql);
                cmd.Parameters.AddWithValue("nota_id", notaId);
                using (PgSqlDataReader dr = cmd.ExecuteReader())
                {
                    // The result of Read is not checked. With no matching note, reading columns
                    // without a current row fails, and the catch returns null.
                    dr.Read();
                    string numer = dr.GetValue(dr.GetOrdinal("numer")).ToString();
                    DateTime dataSprzedazy = DateTime.Parse(dr.GetValue(dr.GetOrdinal("data_wystawienia")).ToString());
                    string tresc = dr.GetValue(dr.GetOrdinal("tresc")).ToString();
                    string nabNazwa = dr.GetValue(dr.GetOrdinal("f_nazwa")).ToString();
                    string nabKod = dr.GetValue(dr.GetOrdinal("f_kod")).ToString();
                    string nabMiejscowosc = dr.GetValue(dr.GetOrdinal("f_miejscowosc")).ToString();
                    string nabUlica = dr.GetValue(dr.GetOrdinal("f_ulica_nr")).ToString();
                    string nabNip = dr.GetValue(dr.GetOrdinal("nip")).ToString();
                    var daneNabywcy = new ClDaneNabywcy(nabNazwa, nabMiejscowosc, nabKod, nabUlica, nabNip);
                    string NAZWISKO_IMIE = dr.GetValue(dr.GetOrdinal("NAZWISKO_IMIE")).ToString();
                    string symbol = dr.GetValue(dr.GetOrdinal("symbol")).ToString();
                    string skrot = dr.GetValue(dr.GetOrdinal("skrot")).ToString();
                    // wartosc is treated as the gross amount. It is parsed back from its
                    // culture-formatted string.
                    decimal brutto = decimal.Parse(dr.GetValue(dr.GetOrdinal("wartosc")).ToString());
                    // Any RODZAJ_KRAJ other than exactly "K", including NULL (read as ""), marks
                    // the note as czyRynek = true.
                    bool czyRynek = dr.GetValue(dr.GetOrdinal("RODZAJ_KRAJ")).ToString() != "K";
                    string nr_zr = dr.GetValue(dr.GetOrdinal("nr_zr")).ToString();
                    string nr_dostawcy = dr.GetValue(dr.GetOrdinal("nr_dostawcy")).ToString();
                    return new ClDaneNk(numer, dataSprzedazy, daneNabywcy, brutto, symbol, tresc, skrot, NAZWISKO_IMIE, czyRynek, nr_zr, nr_dostawcy);
                }

            }
            catch (Exception ex)
            {
                var blad = new SvOgolnePg(_conn);
                blad.ZapiszBlad("NotaKsiegowaWew", notaId.ToString(), ex);
                return null;
            }
        }
        #endregion

        #region NotaKsiegowaRyn
        /// <summary>
        /// rodzaj and orygKopia are not looked up in the database; they are copied straight into
        /// the result.
        /// </summary>
        public override ClMapNkRyn NotaKsiegowaRyn(int notaId, char rodzaj, string orygKopia)
        {
            try
            {
                var cmd = new PgSqlCommand(Query2, _conn.ConnPgSql);
                cmd.Parameters.AddWithValue("nota_id", notaId);
                using (PgSqlDataReader dr = cmd.ExecuteReader())
                {
                    // As in NotaKsiegowaWew, a missing row is found only when the first column
                    // read fails.
                    dr.Read();
                    string numer = dr.GetValue(dr.GetOrdinal("numer")).ToString();
                    DateTime dataSprzedazy = DateTime.Parse(dr.GetValue(dr.GetOrdinal("data_wystawienia")).ToString());
                    string numerObc = dr.GetValue(dr.GetOrdinal("obc_numer")).ToString();
                    string numerNotyDostawcyObc = dr.GetValue(dr.GetOrdinal("obc_numer_noty_dostawcy")).ToString();
                    string kod = string.Empty;
                    string miejscowosc = string.Empty;
                    string ulica = string.Empty;
                    string nabNazwa = dr.GetValue(dr.GetOrdinal("f_nazwa")).ToString();
                    // Example: with f_nazwa NULL, ToString gives "" and the contractor's plain
                    // nazwa (kon_nazwa) is used instead.
                    if (string.IsNullOrEmpty(nabNazwa))
                    {
                        nabNazwa = dr.GetValue(dr.GetOrdinal("kon_nazwa")).ToString();
                    }
                    kod = dr.GetValue(dr.GetOrdinal("f_kod")).ToString();
                    miejscowosc = dr.GetValue(dr.GetOrdinal("f_miejscowosc")).ToString();
                    ulica = dr.GetValue(dr.GetOrdinal("f_ulica_nr")).ToString();
                    // The fallback to the plain address happens only when all three f_ fields are
                    // empty. If f_kod alone is set, the f_ set is kept even with the city and
                    // street blank, so the two address sets are never mixed.
                    if (string.IsNullOrEmpty(kod) && string.IsNullOrEmpty(miejscowosc) && string.IsNullOrEmpty(ulica))
                    {
                        kod = dr.GetValue(dr.GetOrdinal("kod")).ToString();
                        miejscowosc = dr.GetValue(dr.GetOrdinal("miejscowosc")).ToString();
                        ulica = dr.GetValue(dr.GetOrdinal("ulica_nr")).ToString();
                    }
                    // The buyer is built with an empty NIP. The NIP goes to ClMapNkRyn as its own
                    // argument.
                    var daneNabywcy = new ClDaneNabywcy(nabNazwa, miejscowosc, kod, ulica, string.Empty);
                    string symbol = dr.GetValue(dr.GetOrdinal("Symbol")).ToString();
                    string fiks = dr.GetValue(dr.GetOrdinal("fiks")).ToString();
                    string skrot = dr.GetValue(dr.GetOrdinal("skrot")).ToString();
                    string spNazwa = dr.GetValue(dr.GetOrdinal("ssp_nazwa")).ToString();
                    // The payment term comes from the linked sales document. A NULL value makes
                    // Parse throw, which leads to a null result.
                    DateTime termin_platnosci = DateTime.Parse(dr.GetValue(dr.GetOrdinal("termin_platnosci")).ToString());
                    string nip = dr.GetValue(dr.GetOrdinal("nip")).ToString();
                    string NAZWISKO_IMIE = dr.GetValue(dr.GetOrdinal("nazwisko_imie")).ToString();
                    // Without an exchange-rate table, the rate stays 1, the table number stays
                    // empty and the table date stays MinValue.
                    decimal kurs = 1;
                    string numerTabeli = string.Empty;
                    DateTime dataTabeli = DateTime.MinValue;
                    // A NULL id_tabeli_kursu counts as -1, so only a positive id reads the rate
                    // data. For example, an id of 0 keeps the defaults.
                    if ((dr.IsDBNull(dr.GetOrdinal("id_tabeli_kursu")) ? -1 : dr.GetInt(dr.GetOrdinal("id_tabeli_kursu"))) > 0)
                    {
                        // The rate comes from dokument_sp, while the table number and date come
                        // from the left-joined tabela_kursow. If that row is missing despite a
                        // positive id, parsing the NULL date throws.
                        kurs = decimal.Parse(dr.GetValue(dr.GetOrdinal("kurs")).ToString());
                        numerTabeli = dr.GetValue(dr.GetOrdinal("numer_tabeli")).ToString();
                        dataTabeli = DateTime.Parse(dr.GetValue(dr.GetOrdinal("data_obowiazywania")).ToString());
                    }
                    return new ClMapNkRyn(rodzaj, dataSprzedazy, numer, numerObc, numerNotyDostawcyObc, daneNabywcy, skrot, fiks, spNazwa, termin_platnosci, nip,
                        NAZWISKO_IMIE, orygKopia, kurs, numerTabeli, dataTabeli, symbol);
                }

            }
            catch (Exception ex)
            {
                var blad = new SvOgolnePg(_conn);
                blad.ZapiszBlad("NotaKsiegowaRyn", notaId.ToString(), ex);
                return null;
            }
        }
        #endregion

    }
}
