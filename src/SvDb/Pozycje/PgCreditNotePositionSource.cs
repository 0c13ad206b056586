/*
 * Loads the positions of one note document from PostgreSQL and turns each result row into a
 * ClPozycjaNkRyn that carries the caller's rate. The flag picks one of the two grouped queries
 * inherited from SvPozycjaNkBase, and the command runs on the connection held by SvConnection.
 * Rows are mapped in reader order, and any failure is logged through SvOgolnePg and returned to
 * the caller as null rather than thrown.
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

    public class PgCreditNotePositionSource : SvPozycjaNkBase
    {
        private readonly SvConnection _conn;

        public PgCreditNotePositionSource(SvConnection conn)
        {
            _conn = conn;
        }

        public override List<ClPozycjaNkRyn> ZwrocPozycjeDlaNotaKaucyjnaRynek(int dokId, decimal kurs, bool czyNotaObciazeniowa)
        {
            List<ClPozycjaNkRyn> pozycje = new List<ClPozycjaNkRyn>();
            // True selects Query1, which matches rows on nota_o_id; false selects Query2, which
            // matches on nota_u_id; both bind the same :dok_id parameter.
            string query = czyNotaObciazeniowa ? Query1 : Query2;
            try
            {
                PgSqlCommand command = new PgSqlCommand(query, _conn.ConnPgSql);
                command.Parameters.AddWithValue("dok_id", dokId);

                using (var dr = command.ExecuteReader())
                {
                    int nrMotonetIndex = dr.GetOrdinal("nr_motonet");
                    int nazwaIndex = dr.GetOrdinal("nazwa");
                    int iloscIndex = dr.GetOrdinal("ilosc");
                    int kwotaIndex = dr.GetOrdinal("kwota");
                    int sumaIndex = dr.GetOrdinal("suma");
                    
                    string nrmotnet;
                    string nazwa;
                    decimal ilosc;
                    decimal kwota;
                    decimal cenaSuma;

                    while (dr.Read())
                    {
                        // DBNull turns into an empty string here, while a null in ilosc, kwota or
                        // suma makes GetDecimal throw, so the whole call returns null.
                        nrmotnet = dr.GetValue(nrMotonetIndex).ToString();
                        nazwa = dr.GetValue(nazwaIndex).ToString();
                        ilosc = dr.GetDecimal(iloscIndex);
                        kwota = dr.GetDecimal(kwotaIndex);
                        cenaSuma = dr.GetDecimal(sumaIndex);
                        
                        // The same kurs goes into every position, and the list keeps the query's
                        // row order.
                        pozycje.Add(new ClPozycjaNkRyn(nrmotnet, nazwa, ilosc, kwota, cenaSuma, kurs));
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged under the method name with the document id, and the caller
                // gets null, so null means failure while an empty list means the note has no
                // positions.
                var ogolne = new SvOgolnePg(_conn);
                ogolne.ZapiszBlad("ZwrocPozycjeDlaNotaKaucyjnaRynek", dokId.ToString(), e);
                return null;
            }

            return pozycje;
        }
    }
}
