/*
 * Implements the three cash readers on the caller's PostgreSQL connection. Each method binds one
 * id, reads the first row of its query, copies the columns into a mapping object and returns it.
 * Any exception is logged through SvOgolnePg with the method name and id, and the method then
 * returns null.
 */
using System;
using Devart.Data.PostgreSql;
using SelroTro.ClSwDb.Mapowanie;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public class SvKasaPg : SvKasaBase
    {
        /// <summary>
        /// Shared connection that is neither opened nor disposed here.
        /// </summary>
        private readonly SvConnection _conn;

        public SvKasaPg(SvConnection conn)
        {
            _conn = conn;
        }

        public override ClMapKwMapKp ZwrocDaneKw(int dokId)
        {
            ClMapKwMapKp result = null;

            try
            {
                   string comm = Query1;

                PgSqlCommand com = new PgSqlCommand(comm, _conn.ConnPgSql);

                com.Parameters.AddWithValue("dok_id", dokId);

                using (var dr = com.ExecuteReader())
                {

                    // With no matching row, the reads below throw, and the catch returns null.
                    dr.Read();

                    DateTime dataWyst = DateTime.Parse(dr.GetValue(dr.GetOrdinal("DATA_WYSTAWIENIA")).ToString());
                    string numer = dr.GetValue(dr.GetOrdinal("dok_numer")).ToString();
                    string raportNumer = dr.GetValue(dr.GetOrdinal("rap_numer")).ToString();
                    // The contractor comes from a left outer join, so a missing contractor turns
                    // into empty strings through ToString.
                    string kontrNazwa = dr.GetValue(dr.GetOrdinal("NAZWA")).ToString();
                    string kontrMiasto = dr.GetValue(dr.GetOrdinal("MIEJSCOWOSC")).ToString();
                    string kontrKod = dr.GetValue(dr.GetOrdinal("KOD")).ToString();
                    string kontrUlica = dr.GetValue(dr.GetOrdinal("ULICA_NR")).ToString();
                    string userName = dr.GetValue(dr.GetOrdinal("NAZWISKO_IMIE")).ToString();
                
                    result = new ClMapKwMapKp(dataWyst, numer, raportNumer, kontrNazwa, kontrMiasto, kontrKod, kontrUlica, userName);
                }
            }
            catch (Exception ex)
            {
                SvOgolnePg ogolne = new SvOgolnePg(_conn);
                ogolne.ZapiszBlad("ZwrocDaneKw", dokId.ToString(), ex);
                // Callers have to treat null as both "not found" and "failed".
                return null;
            }

            return result;
           
        }

        public override ClMapU1U2 ZwrocDaneU1_U2(int protId, bool czyMiedzykasowe)
        {
            ClMapU1U2 result = null;

            try
            {
                string comm = string.Empty;

                // The flag is also passed into ClMapU1U2, so the result records which query
                // produced it.
                comm = czyMiedzykasowe ? Query2 : Query3;

                PgSqlCommand com = new PgSqlCommand(comm, _conn.ConnPgSql);

                com.Parameters.AddWithValue("prot_id", protId);

                using (var dr = com.ExecuteReader())
                {

                    dr.Read();

                    DateTime dataWyst = DateTime.Parse(dr.GetValue(dr.GetOrdinal("DATA_WYSTAWIENIA")).ToString());
                    string numer = dr.GetValue(dr.GetOrdinal("numer")).ToString();
                    decimal kwota = dr.GetDecimal(dr.GetOrdinal("kwota"));
                    // For Query2 this is always the literal 0.
                    decimal kwotaFakt = dr.GetDecimal(dr.GetOrdinal("kwota_fakt"));
                    string zKasy = dr.GetValue(dr.GetOrdinal("z_kasy")).ToString();
                    string doKasy = dr.GetValue(dr.GetOrdinal("do_kasy")).ToString();
                    // For Query3 this is always an empty string.
                    string opis = dr.GetValue(dr.GetOrdinal("opis")).ToString();
                    string userNameZ = dr.GetValue(dr.GetOrdinal("niz")).ToString();
                    string userNameD = dr.GetValue(dr.GetOrdinal("nid")).ToString();

                    result = new ClMapU1U2(dataWyst, numer, kwota, kwotaFakt, zKasy, doKasy, opis, userNameZ, userNameD, czyMiedzykasowe);
                }
            }
            catch (Exception ex)
            {
                SvOgolnePg ogolne = new SvOgolnePg(_conn);
                ogolne.ZapiszBlad("ZwrocDaneU1_U2", protId.ToString(), ex);
                return null;
            }

            return result;
        }

        public override ClMapU ZwrocDaneU(int rapId)
        {
            ClMapU result = null;

            try
            {
                string comm = Query4;

                PgSqlCommand com = new PgSqlCommand(comm, _conn.ConnPgSql);

                com.Parameters.AddWithValue("RAP_ID", rapId);

                using (var dr = com.ExecuteReader())
                {

                    dr.Read();

                    // The report's opening date fills the date field; the closing date selected by
                    // Query4 is not read.
                    DateTime dataWyst = DateTime.Parse(dr.GetValue(dr.GetOrdinal("DATA_OTWARCIA")).ToString());
                    string numer = dr.GetValue(dr.GetOrdinal("numer")).ToString();
                    string kontrNazwa = dr.GetValue(dr.GetOrdinal("nazwa")).ToString();
                    string kontrUlica = dr.GetValue(dr.GetOrdinal("ulica")).ToString();
                    string kontrKod = dr.GetValue(dr.GetOrdinal("KOD")).ToString();
                    string kontrMiasto = dr.GetValue(dr.GetOrdinal("MIASTO")).ToString();
                    string kontrNIP = dr.GetValue(dr.GetOrdinal("NIP")).ToString();
                    string kontrTelefon = dr.GetValue(dr.GetOrdinal("NR_TELEFONU")).ToString();
                    string kontrFax = dr.GetValue(dr.GetOrdinal("FAX")).ToString();
                    // Opening and closing amounts are read as decimals straight from the row.
                    decimal wartOtw = dr.GetDecimal(dr.GetOrdinal("wart_otwarcia"));
                    decimal wartZam = dr.GetDecimal(dr.GetOrdinal("wart_zamkniecia"));

                    result = new ClMapU(dataWyst, numer, kontrNazwa, kontrUlica, kontrKod, kontrMiasto, kontrNIP, kontrTelefon, kontrFax, wartOtw, wartZam);
                }
            }
            catch (Exception ex)
            {
                SvOgolnePg ogolne = new SvOgolnePg(_conn);
                ogolne.ZapiszBlad("ZwrocDaneU", rapId.ToString(), ex);
                return null;
            }

            return result;
        }
    }
}
