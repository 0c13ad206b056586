/*
 * Reads the positions of a document from PostgreSQL in three shapes: document positions with
 * computed values, order positions with a price and symbol traced back through earlier warehouse
 * documents, and short positions of a warehouse document. Each public method builds or picks a
 * query from the inherited constants, binds doksp_id and maps reader rows into domain objects. On
 * any exception it logs through SvOgolnePg and returns null. GetOrderPositions calls the private
 * chain walker once per row, which runs more commands on the same connection while the outer
 * reader is still open.
 */
namespace SelroTro.ClSwDb.SvDb.Pozycje
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Devart.Data.PostgreSql;
    using SelroTro.ClObliczenia.WartoscPozycja;
    using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
    using SelroTro.ClSwDb.SvDb.Naglowek;

    public class SvPozycjaDokumentSpPg : SvPozycjaDokumentSpBase
    {
        private readonly SvConnection _conn;

        public SvPozycjaDokumentSpPg(SvConnection conn)
        {
            _conn = conn;
        }

        /// <summary>
        /// Builds its SQL from fragments. MM documents use QueryMM alone. Other documents use
        /// Query1, then Query1A outside the market, then Query1E with Query1B or Query1C inserted,
        /// then Query1F outside the market, and Query1G last. Rows then become ClPozycjaDokumentSp
        /// objects with a value object chosen by czyParagonowa.
        /// </summary>
        public override List<ClPozycjaDokumentSp> GetDocumentPositions(int dokspId, char rodzaj, bool czyParagonowa, decimal skonto, DateTime dataWystawienia, bool czyRynkowa, bool czyDokumentMm = false)
        {
            List<ClPozycjaDokumentSp> pozycje = null;
            try
            {
                string query = Query1;
                PgSqlCommand command;

                if (!czyDokumentMm)
                {
                    if (!czyRynkowa)
                    {
                        query += Query1A;
                    }

                    string paragon = string.Empty;

                    // Kind 'K' or 'T' takes Query1B and any other letter takes Query1C; for
                    // example, a market call that is not MM with kind 'F' yields Query1 +
                    // Query1E(Query1C) + Query1G.
                    if (rodzaj.Equals('K') || rodzaj.Equals('T'))
                    {
                        paragon = Query1B;
                    }
                    else
                    {
                        paragon = Query1C;
                    }
                    // string.Format puts the chosen fragment into Query1E's format item, so any
                    // literal braces in Query1E must be doubled, or Format throws and the method
                    // returns null.
                    query += string.Format(Query1E, paragon);

                    if (!czyRynkowa)
                    {
                        query += Query1F;
                    }

                    query = query + Query1G;
                }
                else
                {
                    // For MM the market and kind arguments are ignored; QueryMM must still return
                    // every column read below plus numer_lok_org.
                    query = QueryMM;
                }

                command = new PgSqlCommand(query, _conn.ConnPgSql);
                command.Parameters.AddWithValue("doksp_id", dokspId);

                // The list is created only after the command is built, so a failure at any point
                // still ends in the catch with null, never a partial list.
                pozycje = new List<ClPozycjaDokumentSp>();
                using (var dr = command.ExecuteReader())
                {
                    // Ordinals are resolved once before the loop; a column missing from the
                    // assembled query makes GetOrdinal throw, and the result is null.
                    int idIndex = dr.GetOrdinal("poz_id");
                    int prefIndex = dr.GetOrdinal("prefiks");
                    int indeksIndex = dr.GetOrdinal("indeks");
                    int nazwaIndex = dr.GetOrdinal("NAZWA");
                    int zmienionaNazwaIndex = dr.GetOrdinal("ZMIENIONA_NAZWA");
                    int iloscIndex = dr.GetOrdinal("ILOSC");
                    int iloscwdostawieIndex = dr.GetOrdinal("ILOSC_W_DOSTAWIE");
                    int cenaIndex = dr.GetOrdinal("CENA");
                    int kontrIdIndex = dr.GetOrdinal("kontr_id");
                    int vatIndex = dr.GetOrdinal("procent_vat");
                    int oznVatIndex = dr.GetOrdinal("oznaczenie_vat");
                    int pkwiuIndex = dr.GetOrdinal("PKWIU");
                    int jmIndex = dr.GetOrdinal("jm_oznaczenie");
                    int rodzajIndex = dr.GetOrdinal("rodzaj");
                    int dataIndex = dr.GetOrdinal("data_WZ");
                    int niezwracalnyIndex = dr.GetOrdinal("NIEZWRACALNY");
                    int rabatIndex = dr.GetOrdinal("RABAT_PROCENTOWY");
                    int cloIndex = dr.GetOrdinal("taryfa_celna");
                    int dodAnIndex = dr.GetOrdinal("INDEKS_2");
                    int symbolIndex = dr.GetOrdinal("skrot");
                    int lokalizacjaIndex = dr.GetOrdinal("lokalizacja");

                    // kod_kraj, strefa and the German name and unit are looked up only when the
                    // Query1A fragment was added (not for the market and not for MM); asking for
                    // them otherwise would fail because the columns are absent.
                    bool czyQuery1A = !czyRynkowa && !czyDokumentMm;
                    // Ordinals that are not needed stay 0 and are never read, because the same
                    // flags guard their use inside the loop.
                    int kodKrajuIndex = 0, strefaIndex = 0, nazwaDeIndex = 0, jmDeIndex = 0;
                    if (czyQuery1A)
                    {
                        kodKrajuIndex = dr.GetOrdinal("kod_kraj");
                        strefaIndex = dr.GetOrdinal("strefa");
                        nazwaDeIndex = dr.GetOrdinal("nazwaNiemiecka");
                        jmDeIndex = dr.GetOrdinal("oznaczenie_de");
                    }
                    int numerLokOrgIndex = 0;
                    if (czyDokumentMm)
                    {
                        numerLokOrgIndex = dr.GetOrdinal("numer_lok_org");
                    }

                    int id;
                    string pref;
                    string indeks;
                    string nazwa;
                    string znazwa;
                    decimal ilosc;
                    decimal ilosc_w_dostawie;
                    decimal cena;
                    int kontr_id;
                    decimal procVat;
                    string oznVat;
                    string pkwiu;
                    string jm;
                    char rodzajDok;
                    DateTime dat;
                    string niezwracalny;
                    decimal rabat;
                    string cloProd;
                    string dodAn;
                    DateTime dataDokMag;
                    string symbol;
                    string lokalizacja;
                    ClWartoscPozycja wart = null;
                    // These are declared outside the loop with empty defaults, so when the flags
                    // are off every position gets empty strings for these fields.
                    string kodKraju = string.Empty;
                    string strefa = string.Empty;
                    string nazwaDe = string.Empty;
                    string jmDe = string.Empty;
                    string numerKartonu = string.Empty;

                    while (dr.Read())
                    {
                        id = dr.GetInt(idIndex);
                        pref = dr.GetValue(prefIndex).ToString();
                        indeks = dr.GetValue(indeksIndex).ToString();
                        nazwa = dr.GetValue(nazwaIndex).ToString();
                        znazwa = dr.GetValue(zmienionaNazwaIndex).ToString();
                        ilosc = dr.GetDecimal(iloscIndex);
                        ilosc_w_dostawie = dr.GetDecimal(iloscwdostawieIndex);
                        cena = dr.GetDecimal(cenaIndex);
                        // A null kontr_id or RABAT_PROCENTOWY becomes 0 and a null data_WZ becomes
                        // DateTime.MinValue; a null in the other decimal columns would throw in
                        // GetDecimal.
                        kontr_id = dr.IsDBNull(kontrIdIndex) ? 0 : dr.GetInt(kontrIdIndex);
                        procVat = dr.GetDecimal(vatIndex);
                        oznVat = dr.GetValue(oznVatIndex).ToString();
                        pkwiu = dr.GetValue(pkwiuIndex).ToString();
                        jm = dr.GetValue(jmIndex).ToString();
                        // Only the first character of rodzaj is kept; an empty value makes the
                        // indexer throw, so the whole call returns null.
                        rodzajDok = dr.GetValue(rodzajIndex).ToString()[0];
                        dat = (dr.IsDBNull(dataIndex)) ? DateTime.MinValue : dr.GetDateTime(dataIndex);
                        niezwracalny = dr.GetValue(niezwracalnyIndex).ToString();
                        rabat = (dr.IsDBNull(rabatIndex)) ? 0 : dr.GetDecimal(rabatIndex);
                        cloProd = dr.GetValue(cloIndex).ToString();
                        dodAn = dr.GetValue(dodAnIndex).ToString();
                        symbol = dr.GetValue(symbolIndex).ToString();
                        lokalizacja = dr.GetValue(lokalizacjaIndex).ToString();

                        if (czyQuery1A)
                        {
                            kodKraju = dr.GetValue(kodKrajuIndex).ToString();
                            strefa = dr.GetValue(strefaIndex).ToString();
                            nazwaDe = dr.GetValue(nazwaDeIndex).ToString();
                            jmDe = dr.GetValue(jmDeIndex).ToString();
                        }
                        // The value object gets the first day of data_WZ's month: a date on the
                        // 17th becomes the 1st of the same month and year, and a null date gives
                        // month 1 of year 1.
                        dataDokMag = new DateTime(dat.Year, dat.Month, 1);
                        // The value object is computed from ILOSC, while the position itself
                        // stores ILOSC_W_DOSTAWIE; both use the same CENA.
                        if (czyParagonowa)
                        {
                            wart = new ClWartoscPozycjaParagonowa(skonto, rodzajDok, dataWystawienia, ilosc, procVat, oznVat, dataDokMag, cena);
                        }
                        else
                        {
                            wart = new ClWartoscPozycjaFakturowa(skonto, rodzajDok, dataWystawienia, ilosc, procVat, oznVat, dataDokMag, cena, false);
                        }

                        if (czyDokumentMm)
                        {
                            // Only MM queries supply numer_lok_org, which goes to the position as
                            // numerKartonu; otherwise that field stays empty.
                            numerKartonu = dr.GetValue(numerLokOrgIndex).ToString();
                        }

                        // strefa, kodKraju, nazwaDe and jmDe are empty unless the Query1A fragment
                        // was part of the query.
                        pozycje.Add(new ClPozycjaDokumentSp(wart, id, pref, indeks, nazwa, znazwa, ilosc_w_dostawie, cena, kontr_id, pkwiu, jm, niezwracalny, rabat, cloProd, dodAn, symbol, strefa, lokalizacja, kodKraju, nazwaDe, jmDe, numerKartonu));
                    }
                }
            }
            catch (Exception e)
            {
                var ogolne = new SvOgolnePg(_conn);
                ogolne.ZapiszBlad("ZwrocPozycjeDlaDokSp", dokspId.ToString(), e);
                return null;
            }

            return pozycje;
        }

        /// <summary>
        /// Lists order items with the currency symbol and source price found by
        /// ZwrocNumerFakturyDostawcy.
        /// </summary>
        public override List<ClPozycjaZeSkontem> GetOrderPositions(int dokspId, decimal skonto, DateTime dataWystawienia)
        {
            List<ClPozycjaZeSkontem> listaPozycji = new List<ClPozycjaZeSkontem>();
            try
            {
                // Each field is read by name and converted through ToString and Parse, so a null
                // in PZ_ID, art_id, cena, ilosc or procent_vat becomes an empty string and a
                // FormatException, which turns the whole result into null.
                PgSqlCommand comma = new PgSqlCommand(Query2, _conn.ConnPgSql);
                comma.Parameters.AddWithValue("doksp_id", dokspId);
                using (PgSqlDataReader rd = comma.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        int pzid = int.Parse(rd["PZ_ID"].ToString());
                        int artid = int.Parse(rd["art_id"].ToString());
                        decimal cenadok = decimal.Parse(rd["cena"].ToString());
                        string rodzajdok = rd["rodzaj"].ToString();
                        decimal iloscdati = decimal.Parse(rd["ilosc"].ToString());
                        decimal procVat = decimal.Parse(rd["procent_vat"].ToString());
                        string oznVat = rd["oznaczenie_vat"].ToString();
                        decimal cenaZrodla = 0;
                        // One lookup chain runs per row, with kontrId passed as 0; the string it
                        // returns and the price it finds through Query3D both go into the
                        // position.
                        string nrfakt = ZwrocNumerFakturyDostawcy(pzid, 0, artid, cenadok, rodzajdok, out cenaZrodla);
                        // Order values use a blank document kind and today's date for the month
                        // argument, whereas GetDocumentPositions takes both from the row.
                        ClWartoscPozycja wartosc = new ClWartoscPozycjaFakturowa(skonto, ' ', dataWystawienia, iloscdati, procVat, oznVat, DateTime.Today, cenadok, false);
                        ClPozycjaZeSkontem linia = new ClPozycjaZeSkontem(wartosc, rd["prefiks"].ToString(), rd["indeks"].ToString(), rd["nazwa"].ToString(), rd["zmieniona_nazwa"].ToString(), cenadok, rd["pkwiu"].ToString(), rd["jm_oznaczenie"].ToString(), nrfakt, cenaZrodla);
                        listaPozycji.Add(linia);
                    }
                }
            }
            catch (Exception e)
            {
                var ogolne = new SvOgolnePg(_conn);
                ogolne.ZapiszBlad("ZwrocpozycjeDlaZd", dokspId.ToString(), e);
                return null;
            }
            return listaPozycji;
        }

        /// <summary>
        /// Walks back from a position through earlier positions with the same article and price. It
        /// stops when it reaches a document of kind 'P' or finds no earlier position, then reads
        /// cena and SYMBOL for the last position it reached. Each step runs Query3A, or Query3B
        /// after a document of kind 'A', to get the previous poz_id and dokmag_id, then runs
        /// Query3C for that document's kind. Example: start 100 finds 80 in an 'A' document,
        /// Query3B from 80 finds 50 in a 'P' document, so Query3D reads 50.
        /// </summary>
        private string ZwrocNumerFakturyDostawcy(int pozId, int kontrId, int artId, decimal cenaPln, string rodzajDok, out decimal cenaZr)
        {
            string rezult = "brak";
            string symbol = string.Empty;
            char rodzajDokMag = ' ';
            int dmId = 0;
            int nbp = 0, kontrId1 = 0;
            cenaZr = 0;
            PgSqlDataReader rd = null;

            string queryPozycje = "";

            // The first query depends on the caller's document kind; inside the loop the choice is
            // made again from each found document's kind.
            if (rodzajDok == "A")
                queryPozycje = Query3B;
            else
                queryPozycje = Query3A;

            PgSqlCommand pobierzPozycje = new PgSqlCommand(queryPozycje, _conn.ConnPgSql);
            // art_id and cena stay fixed for the whole walk; only poz_id changes between steps.
            pobierzPozycje.Parameters.Add("art_id", artId);
            pobierzPozycje.Parameters.Add("cena", cenaPln);
            pobierzPozycje.Parameters.Add("poz_id", PgSqlType.Int);
            PgSqlCommand pobierzRodzaj = new PgSqlCommand(Query3C, _conn.ConnPgSql);
            pobierzRodzaj.Parameters.AddWithValue("dmid", PgSqlType.Int);
            try
            {
                // rodzajDokMag starts as a blank, so at least one lookup always runs.
                while (rodzajDokMag.CompareTo('P') != 0)
                {
                    pobierzPozycje.Parameters["poz_id"].Value = pozId;
                    rd = pobierzPozycje.ExecuteReader();
                    rd.Read();
                    // With no earlier position the walk stops, and Query3D runs for the position
                    // reached so far, which after the first step is still the caller's own pozId.
                    if (rd.HasRows == false)
                    {
                        rd.Close();
                        break;
                    }
                    dmId = int.Parse(rd.GetValue(rd.GetOrdinal("dokmag_id")).ToString());
                    // The found poz_id replaces pozId, so both the next step and the final Query3D
                    // start from it.
                    pozId = int.Parse(rd.GetValue(rd.GetOrdinal("poz_id")).ToString());
                    rd.Close();
                    pobierzRodzaj.Parameters["dmid"].Value = dmId;
                    rd = pobierzRodzaj.ExecuteReader();
                    // Query3C must return a row for each dokmag_id; without one, GetValue throws
                    // here, the walk stops and the caller returns null.
                    rd.Read();
                    // char.Parse accepts exactly one character, so an empty or longer rodzaj
                    // throws.
                    rodzajDokMag = char.Parse(rd.GetValue(rd.GetOrdinal("rodzaj")).ToString());
                    rezult = rd.GetValue(rd.GetOrdinal("nr_fakt_dostawcy")).ToString();
                    if (!rd.IsDBNull(rd.GetOrdinal("id_tabeli_kursu")))
                        nbp = int.Parse(rd.GetValue(rd.GetOrdinal("id_tabeli_kursu")).ToString());
                    if (!rd.IsDBNull(rd.GetOrdinal("kontr_id")))
                        kontrId1 = int.Parse(rd.GetValue(rd.GetOrdinal("kontr_id")).ToString());
                    rd.Close();
                    if (rodzajDokMag == 'A')
                        pobierzPozycje.CommandText = Query3B;
                    else
                        pobierzPozycje.CommandText = Query3A;
                }
                PgSqlCommand pobierzCeneSymbol = new PgSqlCommand(Query3D, _conn.ConnPgSql);
                pobierzCeneSymbol.Parameters.Add("poz_id", PgSqlType.Int);
                pobierzCeneSymbol.Parameters["poz_id"].Value = pozId;
                rd = pobierzCeneSymbol.ExecuteReader();
                cenaZr = 0;
                symbol = "";
                // If Query3D returns no row, the method returns an empty symbol and a source price
                // of 0.
                if (rd.Read())
                {
                    cenaZr = decimal.Parse(rd["cena"].ToString());
                    symbol = rd["SYMBOL"].ToString();
                }
                rd.Close();
            }
            finally
            {
                // A failed lookup closes its reader too, so the shared connection stays usable.
                if (rd != null)
                    rd.Close();
            }
            return symbol;
        }

        /// <summary>
        /// Runs Query4 for the document and maps each row to a ClPozycjaPrzesuniecia with the first
        /// character of rodzaj. It logs under ZwrocPozycjeDlaDokMagZt and returns null on any
        /// failure, including a null ilosc or an empty rodzaj.
        /// </summary>
        public override List<ClPozycjaPrzesuniecia> GetWarehouseDocumentPositions(int dokspId)
        {
            List<ClPozycjaPrzesuniecia> pozycje = new List<ClPozycjaPrzesuniecia>();
            string query = Query4;

            try
            {
                PgSqlCommand command = new PgSqlCommand(query, _conn.ConnPgSql);
                command.Parameters.Add("doksp_id", dokspId);

                using (var dr = command.ExecuteReader())
                {
                    int nazwaIndex = dr.GetOrdinal("nazwa");
                    int prefiksIndex = dr.GetOrdinal("prefiks");
                    int indeksIndex = dr.GetOrdinal("indeks");
                    int iloscIndex = dr.GetOrdinal("ilosc");
                    int rodzajIndex = dr.GetOrdinal("rodzaj");

                    string nazwa;
                    string prefiks;
                    string indeks;
                    decimal ilosc;
                    char rodzaj;

                    while (dr.Read())
                    {
                        nazwa = dr.GetValue(nazwaIndex).ToString();
                        prefiks = dr.GetValue(prefiksIndex).ToString();
                        indeks = dr.GetValue(indeksIndex).ToString();
                        ilosc = dr.GetDecimal(iloscIndex);
                        rodzaj = dr.GetValue(rodzajIndex).ToString()[0];

                        pozycje.Add(new ClPozycjaPrzesuniecia(prefiks, indeks, nazwa, ilosc, rodzaj));
                    }
                }
            }
            catch (Exception e)
            {
                var ogolne = new SvOgolnePg(_conn);
                ogolne.ZapiszBlad("ZwrocPozycjeDlaDokMagZt", dokspId.ToString(), e);
                return null;
            }

            return pozycje;
        }
    }
}
