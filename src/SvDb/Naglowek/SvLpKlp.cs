/*
 * Fetches the header of a transport list (MAGAZYN_LISTA_PRZEWOZOWA) for printing. SvLpKlpBase
 * holds two SQL texts and the abstract contract. SvLpKlpPg picks one query by the korekta flag,
 * binds the document id to :did and maps the first row to a ClDaneLpRynek. For a correction, the
 * row also carries the number and creation date of the list that its positions point to. A missing
 * row or any exception yields null, and exceptions are first logged through SvOgolnePg.
 */
using System;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public abstract class SvLpKlpBase
    {
        /// <summary>
        /// mkor is the requested list. Each of its positions links through koryg_id to a position p
        /// of the list m, so numer_do and data_utworzenia_do describe m. The route symbol also
        /// comes from m. DISTINCT collapses the one-row-per-position join into one row per
        /// referenced list.
        /// </summary>
        protected const string Query = @"select distinct
						mkor.numer,
						mkor.data_utworzenia,
						m.numer numer_do,
						m.data_utworzenia data_utworzenia_do,
						s.symbol as trasa,
						mkor.uwagi 
						from 
						MBIZ.MAGAZYN_LISTA_PRZEWOZOWA m,
						MBIZ.s_trasa s,
						MBIZ.MAGAZYN_LISTA_PRZEWOZOWA mkor,
						magazyn_lp_pozycja p,
						magazyn_lp_pozycja pkor
						where 
						mkor.DOKLP_ID =:did 
						and s.tr_id=m.tr_id
						and mkor.doklp_id =pkor.doklp_id
						and pkor.koryg_id = p.pozlp_id
						and p.doklp_id= m.doklp_id";

        /// <summary>
        /// The route join is inner, so a list whose tr_id has no s_trasa row returns nothing, and
        /// the method then returns null.
        /// </summary>
        protected const string Query2 = @"select m.numer,m.data_utworzenia,s.symbol as trasa,m.uwagi 
 from MBIZ.MAGAZYN_LISTA_PRZEWOZOWA m, MBIZ.s_trasa s 
 where m.DOKLP_ID =:did and s.tr_id=m.tr_id";

        public abstract ClDaneLpRynek ZwrocDaneDoLpRynek(int dokId, bool korekta);
    }

    public class SvLpKlpPg : SvLpKlpBase
    {
        private readonly SvConnection _conn;

        public SvLpKlpPg(SvConnection conn)
        {
            _conn = conn;
        }
        #region ZwrocDaneDoLpRynek
        public override ClDaneLpRynek ZwrocDaneDoLpRynek(int dokId, bool korekta)
        {
            ClDaneLpRynek daneDo = null;
            string query = korekta ? Query : Query2;
            try
            {
                var cmd = new PgSqlCommand(query, _conn.ConnPgSql);
                cmd.Parameters.AddWithValue("did", dokId);
                using (PgSqlDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        // Only the first row is used. If the corrected positions point to several
                        // lists, one of them is taken, in no defined order.
                        dr.Read();

                        string numer = dr.GetValue(dr.GetOrdinal("numer")).ToString();
                        string trasa = dr.GetValue(dr.GetOrdinal("trasa")).ToString();
                        // GetDateTime throws on NULL, which leads to the logged null return.
                        DateTime dataUtw = dr.GetDateTime(dr.GetOrdinal("data_utworzenia"));
                        string uwagi = dr.GetValue(dr.GetOrdinal("uwagi")).ToString();
                        // These defaults remain for a plain list, because Query2 has no numer_do
                        // or data_utworzenia_do columns.
                        string numerKor = "";
                        DateTime dataUtwKor = DateTime.MinValue;
                        if (korekta)
                        {
                            numerKor = dr.GetValue(dr.GetOrdinal("numer_do")).ToString();
                            dataUtwKor = dr.GetDateTime(dr.GetOrdinal("data_utworzenia_do"));
                        }

                        daneDo = new ClDaneLpRynek(numer, dataUtw, trasa, numerKor, dataUtwKor, uwagi);
                    }
                }

            }
            catch (Exception ex)
            {
                var blad = new SvOgolnePg(_conn);
                blad.ZapiszBlad("ZwrocDaneDoLpRynek", dokId.ToString(), ex);
                return null;
            }
            return daneDo;
        }
        #endregion
    }
}
