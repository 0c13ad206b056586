/*
 * Reads the header of one warehouse document from PostgreSQL into a ClDaneDokumentMag.
 * ZwrocDaneDokMagNaglowek inserts one of two inherited query fragments into the inherited Query
 * text, binds the document id and kind, and maps the first row column by column. For kind 'P' it
 * also calls DajDataObliczPzPoNowemu, which runs Query8 on the same shared connection to read a
 * date setting. Any exception in the main read is logged through SvOgolnePg and turned into a null
 * result, so callers have to check for null.
 */
using System;
using SelroTro.ClOgolneLokal;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public class SvDokumentMagPg : SvDokumentMagBase
    {
        /// <summary>
        /// Connection supplied by the caller and used by both methods; this class neither opens nor
        /// disposes it.
        /// </summary>
        private readonly SvConnection _conn;

        public SvDokumentMagPg(SvConnection conn)
        {
            _conn = conn;
        }

        public override ClDaneDokumentMag ZwrocDaneDokMagNaglowek(int dokmagId, char rodzaj, bool czyTrasaZDokMag)
        {
            ClDaneDokumentMag result = null;

            try
            {
                 // The flag only chooses which fragment string.Format puts into the {0} slot of
                 // Query.
                 string queryPart = czyTrasaZDokMag ? QueryPart1 : QueryPart2;

                 string comm = string.Format(Query, queryPart);

                PgSqlCommand com = new PgSqlCommand(comm, _conn.ConnPgSql);

                com.Parameters.AddWithValue("dokmagId", dokmagId);
                com.Parameters.AddWithValue("rodzaj", rodzaj);

                using (var dr = com.ExecuteReader())
                {
                    // If no row comes back, the first column read below throws, and the catch
                    // returns null.
                    dr.Read();
                    // Dates go through ToString and DateTime.Parse, so they follow the current
                    // culture. A NULL column becomes an empty string, Parse throws, and the method
                    // returns null.
                    DateTime dataWprow = DateTime.Parse(dr.GetValue(dr.GetOrdinal("data_wprowadzenia")).ToString());
                    DateTime dataWyst = DateTime.Parse(dr.GetValue(dr.GetOrdinal("DATA_WYSTAWIENIA")).ToString());
                    string numerPelny = dr.GetValue(dr.GetOrdinal("numer")).ToString();
                    string nrFakturaDostawcy = dr.GetValue(dr.GetOrdinal("nr_fakt_dostawcy")).ToString();
                    string nrMagazynu = dr.GetValue(dr.GetOrdinal("nr_magazynu")).ToString();
                    string kontrNazwa = dr.GetValue(dr.GetOrdinal("f_nazwa")).ToString();
                    string kontrKod = dr.GetValue(dr.GetOrdinal("f_kod")).ToString();
                    string kontrMiejscowosc = dr.GetValue(dr.GetOrdinal("f_miejscowosc")).ToString();
                    string kontrUlicaNr = dr.GetValue(dr.GetOrdinal("f_ulica_nr")).ToString();
                    string kontrNip = dr.GetValue(dr.GetOrdinal("nip")).ToString();
                    ClDaneNabywcy clDaneKontr = new ClDaneNabywcy(kontrNazwa, kontrMiejscowosc, kontrKod, kontrUlicaNr, kontrNip);
                    string symbolMag1 = dr.GetValue(dr.GetOrdinal("fiks")).ToString();
                    string kowal = dr.GetValue(dr.GetOrdinal("NAZWISKO_IMIE")).ToString();
                    string dodatkowySymbolMag = dr.GetValue(dr.GetOrdinal("skrot")).ToString();
                    string trasa = dr.GetValue(dr.GetOrdinal("trasa_kod")).ToString();
                    string kodSpDokMag = dr.GetValue(dr.GetOrdinal("kod_sp")).ToString();
                    string kodMagDokMag = dr.GetValue(dr.GetOrdinal("kod_mag")).ToString();
                    string nrPowiazanegoDok = dr.GetValue(dr.GetOrdinal("NR_DOK_POWIAZANEGO")).ToString();
                    // Only the exact value "G" sets the flag; any other value, including NULL,
                    // gives false.
                    bool impGlowaPrzelicz = dr.GetValue(dr.GetOrdinal("sposob_przelicz")).ToString() == "G";
                    decimal skonto = decimal.Parse(dr.GetValue(dr.GetOrdinal("skonto")).ToString());
                    string symbol = dr.GetValue(dr.GetOrdinal("symbol")).ToString();
                    // Remarks are passed on only when drukowanie_uwag is "T"; otherwise the header
                    // gets an empty string.
                    string uwagiPod = dr.GetValue(dr.GetOrdinal("drukowanie_uwag")).ToString() == "T" ? dr.GetValue(dr.GetOrdinal("uwagi")).ToString() :string.Empty;
                    decimal kurs = decimal.Parse(dr.GetValue(dr.GetOrdinal("kurs")).ToString());
                    // A delivery address is built with the three-argument ClDaneNabywcy
                    // constructor only when ADRES_DOSTAWY_NA_WZ is "T"; otherwise it stays null.
                    ClDaneNabywcy daneDostawyNaWz = dr.GetValue(dr.GetOrdinal("ADRES_DOSTAWY_NA_WZ")).ToString() == "T"
                                                        ? new ClDaneNabywcy(dr.GetValue(dr.GetOrdinal("D_MIEJSCOWOSC")).ToString(), dr.GetValue(dr.GetOrdinal("D_KOD")).ToString(), dr.GetValue(dr.GetOrdinal("D_ULICA_NR")).ToString())
                                                        : null;
                    decimal bruttoCalego = dr.GetDecimal(dr.GetOrdinal("brutto"));

                    // MinValue is kept for every kind except 'P'.
                    DateTime dataObliczPzPo = DateTime.MinValue;

                    if (rodzaj == 'P')
                    {
                       dataObliczPzPo = DajDataObliczPzPoNowemu();
                    }

                    // Bit test against 512. For example, 513 & 512 = 512 gives true, while 256 &
                    // 512 = 0 gives false.
                    bool znacznikMag = (dr.GetInt(dr.GetOrdinal("znacznik_mag")) & 512) == 512;
                   
                    result = new ClDaneDokumentMag(dataWprow, dataWyst, nrFakturaDostawcy, nrMagazynu, trasa, kodSpDokMag,
                                                   kodMagDokMag, daneDostawyNaWz, numerPelny, clDaneKontr, kowal, dodatkowySymbolMag, symbolMag1,
                                                   uwagiPod, impGlowaPrzelicz, skonto,nrPowiazanegoDok, symbol, kurs, bruttoCalego, dataObliczPzPo, znacznikMag);
                }
            }
            catch (Exception ex)
            {
                SvOgolnePg ogolne = new SvOgolnePg(_conn);
                // The log gets the method name and the document id as context.
                ogolne.ZapiszBlad("ZwrocDaneDokMagNaglowek", dokmagId.ToString(), ex);
                return null;
            }

            return result;
        }

        /// <summary>
        /// Returns the date from the settings row, or DateTime.MinValue when there are no rows, the
        /// value is empty, or it cannot be parsed. Only the parse failure is logged.
        /// </summary>
        private DateTime DajDataObliczPzPoNowemu()
        {
            DateTime result = DateTime.MinValue;

            PgSqlCommand com = new PgSqlCommand(Query8, _conn.ConnPgSql);

            using (PgSqlDataReader odczyt = com.ExecuteReader())
            {
                if (odczyt.HasRows)
                {
                    odczyt.Read();

                    string readData = odczyt.GetValue(odczyt.GetOrdinal("zmiana_obliczen_pz_w_pln_dataod")).ToString();

                    if (string.IsNullOrEmpty(readData))
                        return result;

                    // On failure TryParse sets result to DateTime.MinValue, so the return below
                    // the log call also gives MinValue.
                    if (DateTime.TryParse(readData, out result))
                    {
                        return result;
                    }

                    SvOgolnePg ogolne = new SvOgolnePg(_conn);
                    ogolne.ZapiszBlad("DajDataObliczPzPoNowemu", "Problem z parsowanie zmiana_obliczen_pz_w_pln_dataod w tabeli ustawienia", null);

                    return result;
                }

               return result;
            }
        }
    }
}
