/*
 * Reads a sales document header from PostgreSQL into ClDaneDokumentSp, using the base class's
 * query texts on the connection held in _conn. ZwrocDaneDokSpNaglowek runs Query1 for the main
 * row, then, depending on its flags, calls the helpers for WZ numbers, overdue debt text,
 * historical buyer data and warehouse numbers. Every public method and the WZ and history helpers
 * catch exceptions, log them through SvOgolnePg.ZapiszBlad with the method name and id, and return
 * null or an empty string. The two DajNrMagazynu overloads have no handler, so their errors reach
 * the catch in ZwrocDaneDokSpNaglowek, which then returns null for the whole header.
 */
using System;
using SelroTro.ClSwDb.Mapowanie;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public class SvDokumentSpPg : SvDokumentSpBase
    {
        #region Constructors and Destructors

        public SvDokumentSpPg(SvConnection conn)
        {
            _conn = conn;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Every command in this class is created on _conn.ConnPgSql, and the same object is handed
        /// to SvOgolnePg when an error is logged.
        /// </summary>
        private readonly SvConnection _conn;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns null when no row matches dokspId and rodzaj, or when any step, including a
        /// helper without its own handler, throws. Each flag switches on one extra query; when a
        /// flag is off, the matching field is an empty string.
        /// </summary>
        public override ClDaneDokumentSp ZwrocDaneDokSpNaglowek(int dokspId, char rodzaj, bool czyWzNaFakturze, bool czyZadluzenieFa, bool czyNrMagazynuMm, bool czyNrMagazynuZd)
        {
            ClDaneDokumentSp daneDokSp = null;

            try
            {
                var cmd1 = new PgSqlCommand(Query1, _conn.ConnPgSql);
                cmd1.Parameters.AddWithValue("doksp_id", dokspId);
                cmd1.Parameters.AddWithValue("rodzaj", rodzaj);
                using (PgSqlDataReader sdr1 = cmd1.ExecuteReader())
                {
                    // Only the first row is used, because the joins in Query1 can repeat the
                    // header row.
                    if (sdr1.HasRows)
                    {
                        sdr1.Read();
                        // Values go through ToString and DateTime.Parse. A null column becomes an
                        // empty string, which Parse rejects, so a null issue, entry or transaction
                        // date ends in the catch block and a null result.
                        DateTime dataWystawienia = DateTime.Parse(sdr1.GetValue(sdr1.GetOrdinal("data_wystawienia")).ToString());
                        DateTime dataWprowadzenia = DateTime.Parse(sdr1.GetValue(sdr1.GetOrdinal("DATA_WPROWADZENIA")).ToString());
						DateTime dataTransakcji = DateTime.Parse(sdr1.GetValue(sdr1.GetOrdinal("data_transakcji")).ToString());
                        string numer = sdr1.GetValue(sdr1.GetOrdinal("numer")).ToString();
                        string nazwaNabywcy = sdr1.GetValue(sdr1.GetOrdinal("f_nazwa")).ToString();
                        string kodPocztowyNabywcy = sdr1.GetValue(sdr1.GetOrdinal("f_kod")).ToString();
                        string miejscowoscNabywcy = sdr1.GetValue(sdr1.GetOrdinal("f_miejscowosc")).ToString();
                        string ulicaNrNabywcy = sdr1.GetValue(sdr1.GetOrdinal("f_ulica_nr")).ToString();
                        string nip = sdr1.GetValue(sdr1.GetOrdinal("nip")).ToString();
                        var daneNabywcy = new ClDaneNabywcy(nazwaNabywcy, miejscowoscNabywcy, kodPocztowyNabywcy, ulicaNrNabywcy, nip);
                        // A null kontr_id becomes 0, and that 0 is still passed on to the debt and
                        // history lookups below.
                        int kontrId = sdr1.IsDBNull(sdr1.GetOrdinal("kontr_id")) ? 0 : int.Parse(sdr1.GetValue(sdr1.GetOrdinal("kontr_id")).ToString());
                        string sposobPlatnosci = sdr1.GetValue(sdr1.GetOrdinal("sp_nazwa")).ToString();
                        DateTime terminPlatnosci = sdr1.IsDBNull(sdr1.GetOrdinal("termin_platnosci")) ? DateTime.MinValue : DateTime.Parse(sdr1.GetValue(sdr1.GetOrdinal("termin_platnosci")).ToString());
                        string pracownikWystawil = sdr1.GetValue(sdr1.GetOrdinal("NAZWISKO_IMIE")).ToString();
                        string skrot = sdr1.GetValue(sdr1.GetOrdinal("skrot")).ToString();
                        string nip2 = sdr1.GetValue(sdr1.GetOrdinal("fiks")).ToString();
                        // Notes are kept only when drukowanie_uwag is exactly "T"; any other
                        // value, null included, drops them.
                        string uwagi = sdr1.GetValue(sdr1.GetOrdinal("drukowanie_uwag")).ToString() == "T" ? sdr1.GetValue(sdr1.GetOrdinal("uwagi")).ToString() : string.Empty;
                        decimal skonto = decimal.Parse(sdr1.GetValue(sdr1.GetOrdinal("skonto")).ToString());
                        string nrDokPowiazanego = sdr1.GetValue(sdr1.GetOrdinal("NR_DOK_POWIAZANEGO")).ToString();
                        int idPowiazanego = sdr1.IsDBNull(sdr1.GetOrdinal("id_powiazanego")) ? 0 : int.Parse(sdr1.GetValue(sdr1.GetOrdinal("id_powiazanego")).ToString());
                        // Brutto is true only for sposob_przelicz "G"; any other value, null
                        // included, means false.
                        bool brutto = sdr1.GetValue(sdr1.GetOrdinal("sposob_przelicz")).ToString() == "G";
                        DateTime dataWystawieniaPow = sdr1.IsDBNull(sdr1.GetOrdinal("data_wystawienia_pow")) ? DateTime.MinValue : DateTime.Parse(sdr1.GetValue(sdr1.GetOrdinal("data_wystawienia_pow")).ToString());
                        string walutaSymbol = sdr1.GetValue(sdr1.GetOrdinal("symbol")).ToString();
                        decimal kurs = decimal.Parse(sdr1.GetValue(sdr1.GetOrdinal("kurs")).ToString());

                        string wzkiDlaFaktury = czyWzNaFakturze ? PobierzWzkiDlaFaktury(dokspId) : string.Empty;
                        string zadluzenie = czyZadluzenieFa ? ZwrocZadluzenie(kontrId) : string.Empty;

                        ClDaneNabywcy daneNabywcyHist = null;

                        // CompareTo returns 0 only when the issue date equals the current time to
                        // the tick, so the historical lookup is skipped only in that case. When
                        // the lookup finds no row, daneNabywcyHist stays null.
                        if (dataWystawienia.CompareTo(DateTime.Now) != 0)
                        {
                            daneNabywcyHist = ZwrocHistoryczneDaneNabywcy(dataWystawienia, kontrId);
                        }

                        string numerFaDostawcyPow = sdr1.GetValue(sdr1.GetOrdinal("nr_fakt_dostawcy_pow")).ToString(); ;
                        string numerFaDostawcy = sdr1.GetValue(sdr1.GetOrdinal("nr_fakt_dostawcy")).ToString();
                        string tytulKorekty = sdr1.GetValue(sdr1.GetOrdinal("TYTUL_KOREKTY_ID")).ToString();
                        // Maps TYTUL_KOREKTY_ID "1" and "2" to the two printed titles; any other
                        // id, or null, gives an empty title.
                        string opisKorekty = tytulKorekty == "1" ? "Zwrot towaru" : tytulKorekty == "2" ? "Zmiana ceny" : string.Empty; ;
                        string tabelaNbp = sdr1.GetValue(sdr1.GetOrdinal("NUMER_TABELI")).ToString();
                        DateTime dataTabeliNbp = sdr1.IsDBNull(sdr1.GetOrdinal("data_publikacji")) ? DateTime.MinValue : DateTime.Parse(sdr1.GetValue(sdr1.GetOrdinal("data_publikacji")).ToString());
                        decimal netto = decimal.Parse(sdr1.GetValue(sdr1.GetOrdinal("netto")).ToString());
                        decimal vat = decimal.Parse(sdr1.GetValue(sdr1.GetOrdinal("vat")).ToString());
                        // GetInt is used here without a null check, so a null filia_id throws and
                        // the whole method returns null.
                        int filiaId = sdr1.GetInt(sdr1.GetOrdinal("filia_id"));
                        string nrMagazynu = string.Empty;
                        string nrMagazynuFirma = string.Empty;
                        // When both warehouse flags are set, the ZD lookup below replaces
                        // nrMagazynu from the "W" lookup, while nrMagazynuFirma keeps the "F"
                        // result.
                        if (czyNrMagazynuMm)
                        {
                            nrMagazynu = DajNrMagazynu(dokspId, "W");
                            nrMagazynuFirma = DajNrMagazynu(dokspId, "F");
                        }

                        if (czyNrMagazynuZd)
                        {
                            nrMagazynu = DajNrMagazynu(dokspId);
                        }

                        string nrZr = sdr1.GetValue(sdr1.GetOrdinal("nr_zr")).ToString();
                        string nrDostawcy = sdr1.GetValue(sdr1.GetOrdinal("nr_dostawcy")).ToString();
                        string podtyp = sdr1.GetValue(sdr1.GetOrdinal("podtyp")).ToString();
                        string trasaKod = sdr1.GetValue(sdr1.GetOrdinal("trasa_kod")).ToString();
                        int nrWaluty = sdr1.GetInt(sdr1.GetOrdinal("NR_WALUTY"));
                        string rodzajKraj = sdr1.GetValue(sdr1.GetOrdinal("rodzaj_kraj")).ToString();
                        string faktor = sdr1.GetValue(sdr1.GetOrdinal("faktor")).ToString();

                        string sposobPlatnosciKon = sdr1.GetValue(sdr1.GetOrdinal("sp_nazwa_kon")).ToString();

                        string o_nazwa = sdr1.GetValue(sdr1.GetOrdinal("o_nazwa")).ToString();
                        string o_kod = sdr1.GetValue(sdr1.GetOrdinal("o_kod")).ToString();
                        string o_miejscowosc = sdr1.GetValue(sdr1.GetOrdinal("o_miejscowosc")).ToString();
                        string o_ulica_nr = sdr1.GetValue(sdr1.GetOrdinal("o_ulica_nr")).ToString();

                        // The recipient is built with the buyer's nip, since Query1 selects no
                        // separate tax number for kontr_odbiorca.
                        var daneOdbiorcy = new ClDaneNabywcy(o_nazwa, o_miejscowosc, o_kod, o_ulica_nr, nip);
                        string faUrl = sdr1.GetValue(sdr1.GetOrdinal("fa_url")).ToString();
                        string numerKsef = sdr1.GetValue(sdr1.GetOrdinal("numerksef")).ToString();

                        daneDokSp = new ClDaneDokumentSp(dokspId, rodzaj.ToString(), dataWystawienia, dataWprowadzenia, numer, kontrId, daneNabywcy, daneNabywcyHist, sposobPlatnosci, terminPlatnosci, pracownikWystawil, skrot, nip2, uwagi, brutto, skonto, nrDokPowiazanego, idPowiazanego, dataWystawieniaPow, wzkiDlaFaktury, walutaSymbol, kurs, numerFaDostawcyPow, opisKorekty, tabelaNbp, dataTabeliNbp, netto, vat, numerFaDostawcy, zadluzenie, filiaId, nrMagazynu, nrMagazynuFirma, nrZr, nrDostawcy, dataTransakcji, podtyp, trasaKod, nrWaluty, rodzajKraj, faktor, sposobPlatnosciKon, true, faUrl, numerKsef, daneOdbiorcy);
                    }
                }
            }
            catch (Exception e)
            {
                var opPg = new SvOgolnePg(_conn);
                opPg.ZapiszBlad("ZwrocDaneDokSpNaglowek", dokspId.ToString(), e);
                return null;
            }

            return daneDokSp;
        }

        /// <summary>
        /// Read is called without checking for rows. With no matching document, GetString throws,
        /// the error is logged, and null is returned. A null numer column also throws and gives
        /// null.
        /// </summary>
        public override ClMapZt ZwrocDaneZt(int dokspId)
        {
            ClMapZt dane = null;

            try
            {
                var cmd1 = new PgSqlCommand(Query7, _conn.ConnPgSql);
                cmd1.Parameters.AddWithValue("doksp_id", dokspId);
                using (PgSqlDataReader sdr1 = cmd1.ExecuteReader())
                {
                    sdr1.Read();
                    string numer = sdr1.GetString(sdr1.GetOrdinal("numer"));
                    DateTime dataWystawienia = DateTime.Parse(sdr1.GetValue(sdr1.GetOrdinal("DATA_WYSTAWIENIA")).ToString());
                    dane = new ClMapZt(dataWystawienia, numer);
                }
            }
            catch (Exception e)
            {
                var opPg = new SvOgolnePg(_conn);
                opPg.ZapiszBlad("ZwrocDaneZt", dokspId.ToString(), e);
            }

            return dane;
        }

        /// <summary>
        /// Returns one line per overdue document, ending with a "suma:" line, or an empty string
        /// when there are no rows or an error occurs. For the number "FV/1" (4 characters),
        /// DajSpacje(4, 26) adds 22 spaces, so amounts start at column 26. A number of 26 or more
        /// characters gets no padding and pushes its amount right.
        /// </summary>
        public override string ZwrocZadluzenie(int kontrId)
        {
            string zadluzenie = string.Empty;

            try
            {
                var cmd1 = new PgSqlCommand(Query4Pg, _conn.ConnPgSql);
                cmd1.Parameters.AddWithValue("kontr_id", kontrId);
                using (PgSqlDataReader sdr1 = cmd1.ExecuteReader())
                {
                    if (sdr1.HasRows)
                    {
                        decimal suma = new decimal();
                        while (sdr1.Read())
                        {
                            string wiersz;
                            // GetString is used without a null check, so a null document number
                            // throws and the whole text becomes empty.
                            string numer = sdr1.GetString(sdr1.GetOrdinal("numer"));
                            // A null remaining amount counts as zero in both the line and the sum.
                            decimal wartosc = sdr1.IsDBNull(sdr1.GetOrdinal("wartosc")) ? decimal.Zero : sdr1.GetDecimal(sdr1.GetOrdinal("wartosc"));
                            suma += wartosc;
                            wiersz = numer + DajSpacje(numer.Length, 26) + wartosc.ToString("### ### ##0.00") + " PLN" + Environment.NewLine;
                            zadluzenie += wiersz;
                        }

                        // "suma:" is 5 characters, so it gets 21 spaces and lines up with the
                        // amounts above it.
                        zadluzenie += "suma:" + DajSpacje(5, 26) + suma.ToString("### ### ##0.00") + " PLN";
                    }
                }
            }
            catch (Exception e)
            {
                var opPg = new SvOgolnePg(_conn);
                opPg.ZapiszBlad("ZwrocZadluzenie", kontrId.ToString(), e);
                return string.Empty;
            }

            return zadluzenie;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the first warehouse number among positions with the given zrodlo, or an empty
        /// string when there is none. Which one comes first is not fixed when several match.
        /// Exceptions propagate to the caller.
        /// </summary>
        private string DajNrMagazynu(int dokspId, string zrodlo)
        {
            string nrMag = string.Empty;
            var cmd = new PgSqlCommand(Query5, _conn.ConnPgSql);
            cmd.Parameters.AddWithValue("doksp_id", dokspId);
            cmd.Parameters.AddWithValue("zrodlo", zrodlo);
            using (PgSqlDataReader sdr = cmd.ExecuteReader())
            {
                if (sdr.HasRows)
                {
                    sdr.Read();
                    nrMag = sdr.GetValue(sdr.GetOrdinal("NR_MAGAZYNU")).ToString();
                }
            }

            return nrMag;
        }

        /// <summary>
        /// Of the distinct warehouse numbers, only the first one read is returned; the query sets
        /// no order, so with several numbers the choice is not fixed.
        /// </summary>
        private string DajNrMagazynu(int dokspId)
        {
            string nrMag = string.Empty;
            var cmd = new PgSqlCommand(Query6, _conn.ConnPgSql);
            cmd.Parameters.AddWithValue("doksp_id", dokspId);
            using (PgSqlDataReader sdr = cmd.ExecuteReader())
            {
                if (sdr.HasRows)
                {
                    sdr.Read();
                    nrMag = sdr.GetValue(sdr.GetOrdinal("NR_MAGAZYNU")).ToString();
                }
            }

            return nrMag;
        }

        /// <summary>
        /// Result is "Dokumenty WZ : " followed by the numbers separated by ", ", or "" when there
        /// are none. Each number has its third character removed, for example "WZ/12" becomes
        /// "WZ12". A number shorter than 3 characters throws and yields "".
        /// </summary>
        private string PobierzWzkiDlaFaktury(int dokId)
        {
            string wzki = "Dokumenty WZ : ";
            var cmd = new PgSqlCommand(Query2, _conn.ConnPgSql);
            cmd.Parameters.AddWithValue("dok_id", dokId);
            PgSqlDataReader sdr;
            string numer = string.Empty;
            try
            {
                using (sdr = cmd.ExecuteReader())
                {
                    while (sdr.Read())
                    {
                        // numer keeps the last value read, and the emptiness check after the loop
                        // depends on it staying empty when there are no rows.
                        numer = sdr.GetValue(sdr.GetOrdinal("numer")).ToString();
                        numer = numer.Remove(2, 1);
                        wzki = wzki + numer + ", ";
                    }
                }

                // Strips the trailing ", "; with no rows there is no number to print.
                wzki = numer.Length == 0 ? string.Empty : wzki.Remove(wzki.Length - 2, 2);
            }
            catch (Exception e)
            {
                var opPg = new SvOgolnePg(_conn);
                opPg.ZapiszBlad("PobierzWzkiDlaFaktury", dokId.ToString(), e);
                return "";
            }

            return wzki;
        }

        /// <summary>
        /// Returns the buyer's invoice name, address and NIP from the earliest history entry valid
        /// after the issue date. Returns null when there is no such entry or when an error is
        /// logged.
        /// </summary>
        private ClDaneNabywcy ZwrocHistoryczneDaneNabywcy(DateTime dataWystawienia, int kontrId)
        {
            ClDaneNabywcy daneNabywcy = null;
            try
            {
                var cmd1 = new PgSqlCommand(Query3, _conn.ConnPgSql);
                cmd1.Parameters.AddWithValue("kontr_id", kontrId);
                // The issue date is bound as a DateTime, so the comparison with data_do includes
                // its time part.
                cmd1.Parameters.AddWithValue("data_wystawienia", dataWystawienia);
                using (PgSqlDataReader sdr1 = cmd1.ExecuteReader())
                {
                    if (sdr1.HasRows)
                    {
                        sdr1.Read();
                        string nazwaNabywcy = sdr1.GetValue(sdr1.GetOrdinal("F_NAZWA")).ToString();
                        string miejscowoscNabywcy = sdr1.GetValue(sdr1.GetOrdinal("F_MIEJSCOWOSC")).ToString();
                        string kodPocztowyNabywcy = sdr1.GetValue(sdr1.GetOrdinal("F_KOD")).ToString();
                        string ulicaNrNabywcy = sdr1.GetValue(sdr1.GetOrdinal("F_ULICA_NR")).ToString();
                        string nip = sdr1.GetValue(sdr1.GetOrdinal("NIP")).ToString();
                        daneNabywcy = new ClDaneNabywcy(nazwaNabywcy, miejscowoscNabywcy, kodPocztowyNabywcy, ulicaNrNabywcy, nip);
                    }
                }
            }
            catch (Exception e)
            {
                var opPg = new SvOgolnePg(_conn);
                opPg.ZapiszBlad("ZwrocHistoryczneDaneNabywcy", kontrId.ToString(), e);
                return null;
            }

            return daneNabywcy;
        }

        #endregion
    }
}
