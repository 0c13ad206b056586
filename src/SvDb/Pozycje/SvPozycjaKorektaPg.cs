/*
 * Reads positions of a doksp document from PostgreSQL. For each row it pairs a value object built
 * from the ILOSC/CENA columns with one built from the ILOSC_PRZED/CENA_PRZED columns, plus a
 * ClWartoscPozycjaKorekta over both. ZwrocDaneDoFkz groups the doksp ids returned for one zbiorcze
 * id by dokfa_id. It then calls ZwrocPozycjeDlaDokSpKor once per doksp id, with that invoice's
 * discount and issue date and aggregation on. PobierzFkzZeSkontemTerminowym returns a raw
 * DataTable instead of objects. Every method logs exceptions through SvOgolnePg and returns null
 * on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Data.PostgreSql;
using System.Data.Common;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClObliczenia.WartoscPozycja;
using SelroTro.ClSwDb.SvDb.Naglowek;
using System.Data;

namespace SelroTro.ClSwDb.SvDb.Pozycje
{
    public class SvPozycjaKorektaPg : SvPozycjaKorektaBase
    {
        /// <summary>
        /// Shared by every command and error log in this class; ZwrocDaneDoFkz reuses it for its
        /// nested reads.
        /// </summary>
        private readonly SvConnection _conn;
        public SvPozycjaKorektaPg(SvConnection conn)
        {
            _conn = conn;
        }

        /// <summary>
        /// Base-class entry point; it forwards with isAggregated false, so only ZwrocDaneDoFkz gets
        /// aggregated invoice values.
        /// </summary>
        public override List<ClPozycjaFk> ZwrocPozycjeDlaDokSpKor(int dokspId, decimal skonto, DateTime dataWystawienia, bool czyParagonowa, bool czyRynek)
        {
            return ZwrocPozycjeDlaDokSpKor(dokspId, skonto, dataWystawienia, czyParagonowa, czyRynek, false);
        }
        /// <summary>
        /// isAggregated reaches only the invoice-style value objects; receipt-style ones ignore it.
        /// </summary>
        public List<ClPozycjaFk> ZwrocPozycjeDlaDokSpKor(int dokspId, decimal skonto, DateTime dataWystawienia, bool czyParagonowa, bool czyRynek,bool isAggregated)
        {
            List<ClPozycjaFk> pozList = new List<ClPozycjaFk>();
            try
            {
                string strRynek = string.Empty;
                // Query1A goes into the {0} slot of Query1 only when czyRynek is false; otherwise
                // the slot is left empty.
                if (!czyRynek) strRynek = Query1A;
                PgSqlCommand comm = new PgSqlCommand(string.Format(Query1, strRynek), _conn.ConnPgSql);
                comm.Parameters.AddWithValue("doksp_id", dokspId);

                using (PgSqlDataReader reader = comm.ExecuteReader())
                {
                    int posIdOrdinal = reader.GetOrdinal("poz_id");
                    int prefiksOrdinal = reader.GetOrdinal("prefiks");
                    int indeksOrdinal = reader.GetOrdinal("indeks");
                    int nazwaOrdinal = reader.GetOrdinal("NAZWA");
                    int zmienNazwaOrdinal = reader.GetOrdinal("ZMIENIONA_NAZWA");
                    int iloscOrdinal = reader.GetOrdinal("ILOSC");
                    int ceniaOrdinal = reader.GetOrdinal("CENA");
                    int pVatOridnal = reader.GetOrdinal("procent_vat");
                    int oVatOrdinal = reader.GetOrdinal("oznaczenie_vat");
                    int PKWiuOrdinal = reader.GetOrdinal("PKWIU");
                    int jmOznaczenieOrdinal = reader.GetOrdinal("jm_oznaczenie");
                    int rodzajOrdinal = reader.GetOrdinal("rodzaj");
                    int iloscPrzedOrdinal = reader.GetOrdinal("ILOSC_PRZED");
                    int cenaPrzeOrdinal = reader.GetOrdinal("CENA_PRZED");
                    int rabatProcentOrdinal = reader.GetOrdinal("RABAT_PROCENTOWY");
                    while (reader.Read())
                    {
                        int posId = reader.GetInt(posIdOrdinal);
                        string prefiks = reader.GetValue(prefiksOrdinal).ToString();
                        string idneks = reader.GetValue(indeksOrdinal).ToString();
                        string nazwa = reader.GetValue(nazwaOrdinal).ToString();
                        string nazwaZmiana = reader.GetValue(zmienNazwaOrdinal).ToString();
                        decimal ilosc = reader.GetDecimal(iloscOrdinal);
                        decimal cena = reader.GetDecimal(ceniaOrdinal);
                        decimal proVat = reader.GetDecimal(pVatOridnal);
                        string oVat = reader.GetValue(oVatOrdinal).ToString();
                        string PKWiu = reader.GetValue(PKWiuOrdinal).ToString();
                        string jm = reader.GetValue(jmOznaczenieOrdinal).ToString();
                        // An empty rodzaj value throws on the first-character access, and the
                        // whole call returns null.
                        char rodzaj = reader.GetValue(rodzajOrdinal).ToString()[0];
                        decimal iloscPrzed = reader.GetDecimal(iloscPrzedOrdinal);
                        decimal cenaPrze = reader.GetDecimal(cenaPrzeOrdinal);
                        // A null discount becomes 0.
                        decimal rabatProcent = reader.IsDBNull(rabatProcentOrdinal) ? 0 : reader.GetDecimal(rabatProcentOrdinal);
                        // The German name and unit come only with the Query1A fragment.
                        string nazwaDe = czyRynek ? string.Empty : reader["nazwaNiemiecka"].ToString();
                        string jmDe = czyRynek ? string.Empty : reader["oznaczenie_de"].ToString();

                        ClWartoscPozycja wp = null;
                        ClWartoscPozycja wPrzed = null;
                        // wPrzed is built from ILOSC and CENA, and wp from ILOSC_PRZED and
                        // CENA_PRZED. Both use DateTime.Today, not dataWystawienia, as the second
                        // date.
                        if (czyParagonowa)
                        {
                            wPrzed = new ClWartoscPozycjaParagonowa(skonto, rodzaj, dataWystawienia, ilosc, proVat, oVat,
                                DateTime.Today, cena);
                            wp = new ClWartoscPozycjaParagonowa(skonto, rodzaj, dataWystawienia, iloscPrzed, proVat, oVat,
                                DateTime.Today, cenaPrze);
                        }
                        else
                        {
                            wPrzed = new ClWartoscPozycjaFakturowa(skonto, rodzaj, dataWystawienia, ilosc, proVat, oVat,
                                DateTime.Today, cena, isAggregated);
                            wp = new ClWartoscPozycjaFakturowa(skonto, rodzaj, dataWystawienia, iloscPrzed, proVat, oVat,
                                DateTime.Today, cenaPrze, isAggregated);
                        }

                        // The correction value receives the ILOSC_PRZED/CENA_PRZED object first
                        // and the ILOSC/CENA object second.
                        ClWartoscPozycjaKorekta wKor = new ClWartoscPozycjaKorekta(wp, wPrzed);
                        // The document position is built on wp with the price from CENA. The zero,
                        // empty and null arguments are fixed rather than read from the row, and
                        // the German name and unit go in near the end.
                        ClPozycjaDokumentSp pozDok = new ClPozycjaDokumentSp(wp, posId, prefiks, idneks, nazwa, nazwaZmiana, 0, cena, 0, PKWiu, jm, string.Empty, rabatProcent,
                            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, nazwaDe, jmDe,null);
                        // Each result entry bundles the document position, wPrzed and the
                        // correction value.
                        ClPozycjaFk pozFk = new ClPozycjaFk(pozDok, wPrzed, wKor);
                        pozList.Add(pozFk);
                    }
                }
            }
            catch (Exception blad)
            {
                SvOgolnePg o = new SvOgolnePg(_conn);
                o.ZapiszBlad("ZwrocPozycjeDlaDokSpKor", dokspId.ToString(), blad);
                return null;
            }
            return pozList;

        }

        /// <summary>
        /// Reads the Query2 rows for zbiorczeId, one row per doksp id, and for each dokfa_id loads
        /// the positions of all its doksp ids into one ClPozycjaFkz. tytulKorektyList returns the
        /// distinct tytul_korekty values in first-seen order.
        /// </summary>
        public override List<ClPozycjaFkz> ZwrocDaneDoFkz(int zbiorczeId, bool czyRynek, out List<string> tytulKorektyList)
        {
            // The out list is set before the try, so a failure still leaves the caller a list,
            // empty or partly filled, beside the null result.
            tytulKorektyList = new List<string>();
            List<ClPozycjaFkz> pozList = new List<ClPozycjaFkz>();
            try
            {
                PgSqlCommand comm = new PgSqlCommand(Query2, _conn.ConnPgSql);
                comm.Parameters.AddWithValue("zbiorcze_id", zbiorczeId);
                using (PgSqlDataReader reader = comm.ExecuteReader())
                {
                    int posIdOrdinal = reader.GetOrdinal("doksp_id");
                    int numerOrdinal = reader.GetOrdinal("numer");
                    int dataWystOrdinal = reader.GetOrdinal("data_wystawienia");
                    int kursOridnal = reader.GetOrdinal("kurs");
                    int numetTabeliOrdinal = reader.GetOrdinal("numer_tabeli");
                    int tytKorektyOrdinal = reader.GetOrdinal("tytul_korekty");
                    int skontoOrdinal = reader.GetOrdinal("skonto");
                    int dataTransakcjiOridnal = reader.GetOrdinal("data_transakcji");
                    int dataPublikacjiOrdinal = reader.GetOrdinal("data_publikacji");
                    int dokfaIdOrdinal = reader.GetOrdinal("dokfa_id");
                    tytulKorektyList = new List<string>();

                    int posId;
                    string numer, tabelaNumer, tytulKorekty;
                    DateTime dataWyst, dataTranskacji, dataPublikacji;
                    decimal kurs, skonto;
                    int dokfaId;

                    // fakturyList maps each dokfa_id to its doksp ids in row order. fakturyDict
                    // holds the invoice header taken from the first row of that dokfa_id.
                    Dictionary<int, List<int>> fakturyList = new Dictionary<int, List<int>>();
                    Dictionary<int, ClPozycjaFakturyDoFkz> fakturyDict = new Dictionary<int, ClPozycjaFakturyDoFkz>();
                    List<int> posIdList = null;
                    while (reader.Read())
                    {
                        tytulKorekty = reader.GetValue(tytKorektyOrdinal).ToString();
                        // Duplicate titles are skipped, e.g. rows titled A, B, A give the list A,
                        // B.
                        if (!tytulKorektyList.Contains(tytulKorekty))
                        {
                            tytulKorektyList.Add(tytulKorekty);
                        }
                        dokfaId = int.Parse(reader.GetValue(dokfaIdOrdinal).ToString());
                        posId = int.Parse(reader.GetValue(posIdOrdinal).ToString());
                        // Only the first row of an invoice supplies its number, date, kurs, table
                        // number, skonto and dates; later rows for the same dokfa_id only add
                        // their doksp id.
                        if (!fakturyList.ContainsKey(dokfaId))
                        {
                            posIdList = new List<int>();
                            posIdList.Add(posId);
                            fakturyList.Add(dokfaId, posIdList);
                            numer = reader.GetValue(numerOrdinal).ToString();
                            dataWyst = reader.GetDateTime(dataWystOrdinal);
                            kurs = reader.GetDecimal(kursOridnal);
                            tabelaNumer = reader.GetValue(numetTabeliOrdinal).ToString();
                            skonto = reader.GetDecimal(skontoOrdinal);
                            // Null transaction or publication dates become DateTime.MinValue.
                            dataTranskacji = reader.IsDBNull(dataTransakcjiOridnal) ? DateTime.MinValue : reader.GetDateTime(dataTransakcjiOridnal);
                            dataPublikacji = reader.IsDBNull(dataPublikacjiOrdinal) ? DateTime.MinValue : reader.GetDateTime(dataPublikacjiOrdinal);
                            ClPozycjaFakturyDoFkz cfYt = new ClPozycjaFakturyDoFkz(numer, dataWyst, kurs, tabelaNumer, skonto, dataTranskacji, dataPublikacji, dokfaId);
                            fakturyDict.Add(dokfaId, cfYt);
                        }
                        else
                        {
                            fakturyList[dokfaId].Add(posId);
                        }
                    }
                    // Positions are loaded only after all rows are grouped. Each load uses the
                    // invoice's skonto and issue date, is invoice-style (czyParagonowa false) and
                    // is aggregated.
                    foreach (var fakt in fakturyDict)
                    {
                        List<ClPozycjaFk> pozyciePrzed = new List<ClPozycjaFk>();
                        foreach (var przed in fakturyList[fakt.Key])
                        {
                            // A failed nested read returns null, and AddRange(null) throws. One
                            // bad doksp id therefore fails the whole result, after both the nested
                            // and the outer error are logged.
                            pozyciePrzed.AddRange(ZwrocPozycjeDlaDokSpKor(przed, fakt.Value.Skonto, fakt.Value.DataWystawienia, false, czyRynek, true));
                        }
                        pozList.Add(new ClPozycjaFkz(fakt.Value, pozyciePrzed));
                    }
                }
            }
            catch (Exception blad)
            {
                SvOgolnePg o = new SvOgolnePg(_conn);
                o.ZapiszBlad("ZwrocDaneDoFkz", zbiorczeId.ToString(), blad);
                return null;
            }
            return pozList;
        }

        /// <summary>
        /// Runs Query3 with :id_powiazanego set to dokspId through a data adapter and returns the
        /// first table of the filled DataSet, or null after logging on failure.
        /// </summary>
        public override DataTable PobierzFkzZeSkontemTerminowym(int dokspId)
        {
            try
            {
                var ds = new DataSet();
                var comm = new PgSqlCommand();
                comm.Connection = _conn.ConnPgSql;
                comm.Parameters.Add(":id_powiazanego", dokspId);
                comm.CommandText = Query3;
                var da = new PgSqlDataAdapter(comm);
                da.Fill(ds);
                return ds.Tables[0];
            }
            catch (Exception blad)
            {
                SvOgolnePg o = new SvOgolnePg(_conn);
                o.ZapiszBlad("PobierzFkzZeSkontemTerminowym", dokspId.ToString(), blad);
                return null;
            }
        }

    }
}
