/*
 * Reads PostgreSQL rows through the shared SvConnection and maps them into position objects. One
 * reader loads warehouse document positions with their computed values, and two others load row
 * sets keyed by a doklp id. Each method builds a command from a query string inherited from the
 * base class, resolves column ordinals once, then maps rows in a single pass over the reader. Any
 * exception, including a missing column or an unparsable value, is written through
 * SvOgolnePg.ZapiszBlad and turned into a null result. Callers must therefore treat null as
 * failure and an empty list as no rows.
 */
using System;
using System.Collections.Generic;
using Devart.Data.PostgreSql;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using System.Data.Common;
using SelroTro.ClObliczenia.WartoscPozycja;
using SelroTro.ClSwDb.SvDb.Naglowek;

namespace SelroTro.ClSwDb.SvDb.Pozycje
{
    public class SvPozycjaDokumentMagPg : SvPozycjaDokumentMagBase
    {
        /// <summary>
        /// Shared by every query here: each command runs on its ConnPgSql, and each error log is
        /// written through a new SvOgolnePg over the same wrapper.
        /// </summary>
        private readonly SvConnection _conn;
        public SvPozycjaDokumentMagPg(SvConnection conn)
        {
            _conn = conn;
        }
        /// <summary>
        /// Loads the positions of document dokmagId. For each row it builds a price-value object
        /// chosen by czyParagonowa and czyNoweObliczniaPz, wraps it with kurs, and adds a retail
        /// value object. These are packed with the row's text fields into ClPozycjaDokumentMag.
        /// </summary>
        public override List<ClPozycjaDokumentMag> ZwrocPozycjeDlaDokMag(int dokmagId, decimal skonto,DateTime dataWystawienia, bool czyParagonowa, bool czyRynek,
            bool czyCenyDetaliczneZamiast = false, decimal kurs = 1,bool czyNoweObliczniaPz =false)
        {
            List<ClPozycjaDokumentMag> pozList = null;
            try
            {
                string strRynek = string.Empty;
                // Query1 is a format string whose {0} slot receives Query1A only when czyRynek is
                // false. With czyRynek true the slot stays empty and the STREFA column is never
                // read.
                if (!czyRynek)
                {
                    strRynek = Query1A;
                }
                PgSqlCommand comm = new PgSqlCommand(string.Format(Query1, strRynek),_conn.ConnPgSql);
                comm.Parameters.AddWithValue("dokmag_id", dokmagId);
                pozList = new List<ClPozycjaDokumentMag>();
                using (PgSqlDataReader reader = comm.ExecuteReader())
                {
                    // Ordinals are resolved once before the loop. A column absent from the result
                    // throws here, and the whole call ends in the catch with null.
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
                    int cenaDetalicznaZastOrdinal = reader.GetOrdinal("podstawowa_cena_zbytu");
                    int lokalizacjaOrdinal = reader.GetOrdinal("LOKALIZACJA");
                    int strefaOrdinal = 0;
                    // STREFA is looked up only for the Query1A variant; otherwise the ordinal
                    // stays 0 and is never used.
                    if (!czyRynek) strefaOrdinal = reader.GetOrdinal("STREFA");
                    int niezwracalnyOwrdinal = reader.GetOrdinal("NIEZWRACALNY");
                    int rabatProcentOrdinal = reader.GetOrdinal("RABAT_PROCENTOWY");
                    int jmSkrot = reader.GetOrdinal("skrot");
                    int ordinalDostawa = reader.GetOrdinal("dostawa");
                    int znacznikOrdinal = reader.GetOrdinal("znacznik");
                    int taryfaCelnaOrdinal = reader.GetOrdinal("taryfa_celna");

                    // Declared outside the loop but replaced on every row, so each position gets
                    // its own value objects.
                    ClWartoscPozycja wp = null;
                    ClWartoscPozycjaWaluta wpZew = null;
                    ClWartoscPozycjaDetal wPozDetal = null;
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
                        // Takes the first character of rodzaj; an empty value throws
                        // IndexOutOfRangeException, which fails the whole list.
                        char rodzaj = reader.GetValue(rodzajOrdinal).ToString()[0];
                        decimal cenaDetalicznaZast = reader.GetDecimal(cenaDetalicznaZastOrdinal);
                        string lokalizacja = reader.GetValue(lokalizacjaOrdinal).ToString();
                        string strefa = string.Empty;
                        if (!czyRynek) strefa = reader.GetValue(strefaOrdinal).ToString();
                        string niezwracalny = reader.GetValue(niezwracalnyOwrdinal).ToString();
                        // A null discount becomes 0; otherwise the value is parsed from its string
                        // form.
                        decimal rabatProcent = reader.IsDBNull(rabatProcentOrdinal) ? 0 : decimal.Parse(reader.GetValue(rabatProcentOrdinal).ToString());
                        string jmSkro = reader.GetValue(jmSkrot).ToString();
                        string dostawa = reader.GetValue(ordinalDostawa).ToString();
                        // Only the bit with value 64 of znacznik matters: 65 & 64 = 64 gives "T",
                        // while 63 & 64 = 0 gives an empty string.
                        string znacznik = ((reader.GetInt(znacznikOrdinal) & 64) == 64 ? "T" : "");
                        string taryfaCelna = reader.GetValue(taryfaCelnaOrdinal).ToString();

                        // The retail price replaces cena before the value objects are built, so
                        // both the computed values and the price stored on the position use it.
                        if (czyCenyDetaliczneZamiast)
                        {
                            cena = cenaDetalicznaZast;
                        }

                        // Receipt-style and invoice-style values are different classes, and
                        // dataWystawienia is passed for both date arguments. The currency wrapper
                        // applies kurs, which defaults to 1.
                        if (czyParagonowa)
                        {
                            wp = new ClWartoscPozycjaParagonowa(skonto, rodzaj, dataWystawienia, ilosc, proVat, oVat,
                                dataWystawienia, cena);
                            wpZew = new ClWartoscPozycjaParagonowaWaluta(wp, kurs);
                        }
                        else {
                            wp = new ClWartoscPozycjaFakturowa(skonto, rodzaj, dataWystawienia, ilosc, proVat, oVat,
                                dataWystawienia, cena, false);
                            // The Pz currency variant is chosen only for invoice-style positions;
                            // receipt-style ones ignore czyNoweObliczniaPz.
                            if (czyNoweObliczniaPz)
                            {
                                wpZew = new ClWartoscPozycjaFakturowaWalutaPz(wp, kurs);
                            }
                            else {
                                wpZew = new ClWartoscPozycjaFakturowaWaluta(wp, kurs);
                            }
                            
                        }
                        // The retail value takes the column's podstawowa_cena_zbytu, not the
                        // possibly replaced cena, together with the discounted net price computed
                        // by wp.
                        wPozDetal = new ClWartoscPozycjaDetal(skonto, proVat, wp.CenaNettoZeSkontem, cenaDetalicznaZast, rabatProcent);
                        // The changed name is passed before the original name here, and wpZew, not
                        // wp, is the value object stored on the position.
                        pozList.Add(new ClPozycjaDokumentMag(wpZew, wPozDetal, posId, prefiks, idneks, nazwaZmiana, nazwa, cena, PKWiu, jm, niezwracalny,
                            strefa, lokalizacja, jmSkro, dostawa,znacznik,taryfaCelna));
                    }
                }
            }
            catch (Exception blad)
            {
                // On failure the partly built list is dropped, and the error is logged with the
                // document id as context.
                SvOgolnePg o = new SvOgolnePg(_conn);
                o.ZapiszBlad("ZwrocPozycjeDlaDokMag", dokmagId.ToString(), blad);
                return null;
            }
            return pozList;
        }

        /// <summary>
        /// Reads the rows for doklp document doklpId. Each row holds a kontr_id, its numbers,
        /// payment method, amount due, one chosen address and a phone, and becomes a
        /// ClPozycjaLpRyn.
        /// </summary>
        public override List<ClPozycjaLpRyn> ZwrocPozycjeDlaDokMagLpRynek(int doklpId)
        {
            List<ClPozycjaLpRyn> pozList = null;
            try
            {
                PgSqlCommand comm = new PgSqlCommand(Query2,_conn.ConnPgSql);
                comm.Parameters.AddWithValue("doklp_id", doklpId);
                pozList = new List<ClPozycjaLpRyn>();
                using (PgSqlDataReader reader = comm.ExecuteReader())
                {
                    int kontrIdOrdinal = reader.GetOrdinal("kontr_id");
                    int skrotOrdinal = reader.GetOrdinal("skrot");
                    int numerOrdinal = reader.GetOrdinal("numer");
                    int nrspOrdinal = reader.GetOrdinal("numer_sp");
                    int splOrdinal = reader.GetOrdinal("sposob_platnosci");
                    int zapOrdinal = reader.GetOrdinal("do_zaplaty");
                    int opostKOdinal = reader.GetOrdinal("f_kod");
                    int odstKOdinal = reader.GetOrdinal("d_kod");
                    int ulOodinal = reader.GetOrdinal("f_ulica_nr");
                    int odstOOodinal = reader.GetOrdinal("d_ulica_nr");
                    int telOrdimal = reader.GetOrdinal("telefon");
                    int miejscOoerdinal = reader.GetOrdinal("f_miejscowosc");
                    int odstMiejOordinal = reader.GetOrdinal("d_miejscowosc");
                    while (reader.Read())
                    {
                        int kontrId = DbExtensions.GetInt(reader, kontrIdOrdinal);
                        string skrot = reader.GetValue(skrotOrdinal).ToString();
                        string numer = reader.GetValue(numerOrdinal).ToString();
                        string numerSP = reader.GetValue(nrspOrdinal).ToString();
                        string spl = reader.GetValue(splOrdinal).ToString();
                        // A null amount due becomes 0.
                        decimal zaplata = reader.IsDBNull(zapOrdinal) ? 0 : reader.GetDecimal(zapOrdinal);
                        string opost = string.Empty;
                        string ulicaNr = string.Empty;
                        // When d_miejscowosc is null, the f_-prefixed code, town and street
                        // columns are used; otherwise all three come from the d_-prefixed columns,
                        // so the two sets are never mixed. Code and town are joined with one
                        // space.
                        if (reader.IsDBNull(reader.GetOrdinal("d_miejscowosc")))
                        {
                            opost = reader.GetValue(opostKOdinal).ToString() + " " + reader.GetValue(miejscOoerdinal).ToString();
                            ulicaNr = reader.GetValue(ulOodinal).ToString();
                        }
                        else
                        {
                            opost = reader.GetValue(odstKOdinal).ToString() + " " + reader.GetValue(odstMiejOordinal).ToString();
                            ulicaNr = reader.GetValue(odstOOodinal).ToString();
                        }
                        string tel = reader.GetValue(telOrdimal).ToString();
                        pozList.Add(new ClPozycjaLpRyn(kontrId, skrot, numer, numerSP, spl, zaplata, opost, ulicaNr, tel));
                    }
                }
            }
            catch (Exception blad)
            {
                SvOgolnePg o = new SvOgolnePg(_conn);
                o.ZapiszBlad("ZwrocPozycjeDlaDokMag", doklpId.ToString(), blad);
                // Returns null after logging, so a failed read can be told apart from a document
                // with no rows.
                return null;
            }
            return pozList;
        }

        /// <summary>
        /// Reads kontr_id, skrot, numer and the do_zaplaty and do_zaplaty_przed amounts for doklp
        /// document doklpId into ClPozycjaLpkRyn. Here the list exists before the try, but a
        /// failure still returns null.
        /// </summary>
        public override List<ClPozycjaLpkRyn> ZwrocPozycjeDlaDokMagLpkRynek(int doklpId)
        {
            List<ClPozycjaLpkRyn> pozList = new List<ClPozycjaLpkRyn>();
            try
            {
                PgSqlCommand comm = new PgSqlCommand(Query3,_conn.ConnPgSql);
                // The parameter is added under a name with a leading colon, while the other two
                // methods add theirs without it.
                comm.Parameters.Add(":doklp_id", doklpId);
                using (PgSqlDataReader reader = comm.ExecuteReader())
                {
                    int kontrIdOrdinal = reader.GetOrdinal("kontr_id");
                    int skrotOrdinal = reader.GetOrdinal("skrot");
                    int numerOrdinal = reader.GetOrdinal("numer");
                    int zapOrdinal = reader.GetOrdinal("do_zaplaty");
                    int zapPrzOdinal = reader.GetOrdinal("do_zaplaty_przed");
                    while (reader.Read())
                    {
                        // kontr_id is parsed from its string form. A null value becomes an empty
                        // string, int.Parse throws, and the call ends with null.
                        int kontrId = Int32.Parse(reader.GetValue(kontrIdOrdinal).ToString());
                        string skrot = reader.GetValue(skrotOrdinal).ToString();
                        string numer = reader.GetValue(numerOrdinal).ToString();
                        // Null amounts become 0.
                        decimal zaplata = reader.IsDBNull(zapOrdinal) ? 0 : reader.GetDecimal(zapOrdinal);
                        decimal zaplataPrzed = reader.IsDBNull(zapPrzOdinal) ? 0 : reader.GetDecimal(zapPrzOdinal);
                        pozList.Add(new ClPozycjaLpkRyn(kontrId, skrot, numer, zaplata, zaplataPrzed));
                    }
                }
            }
            catch (Exception blad)
            {
                SvOgolnePg o = new SvOgolnePg(_conn);
                o.ZapiszBlad("ZwrocPozycjeDlaDokMagLpkRynek", doklpId.ToString(), blad);
                return null;
            }
            return pozList;
        }



    }
}
