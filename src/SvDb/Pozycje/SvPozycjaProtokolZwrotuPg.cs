/*
 * Reads the positions of one return record over a PostgreSQL connection, running the inherited
 * Query with :zwrot_id and turning each row into a ClPozycjaProtokolZwrotu. Text columns go
 * through GetValue and ToString, so database nulls there do not throw, while ILOSC is read
 * strictly as a decimal. Any failure is logged and reported as null instead of a list.
 */
using System;
using System.Collections.Generic;
using Devart.Data.PostgreSql;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb.Naglowek;

namespace SelroTro.ClSwDb.SvDb.Pozycje
{
    public class SvPozycjaProtokolZwrotuPg : SvPozycjaProtokolZwrotuBase
    {
        private readonly SvConnection _conn;

        public SvPozycjaProtokolZwrotuPg(SvConnection conn)
        {
            _conn = conn;
        }

        public override List<ClPozycjaProtokolZwrotu> ZwrocPozycjeDlaDz(int zwrotId)
        {
            List<ClPozycjaProtokolZwrotu> listaPozycji = new List<ClPozycjaProtokolZwrotu>();

            try
            {
                PgSqlCommand command = new PgSqlCommand(Query, _conn.ConnPgSql);
                command.Parameters.AddWithValue("zwrot_id", zwrotId);

                using (PgSqlDataReader rdrPozycjeSPrelfiks = command.ExecuteReader())
                {
                    // Ordinals are resolved once, before the loop. A missing column name throws
                    // here and ends in the catch block.
                    int prefiksOrdinal = rdrPozycjeSPrelfiks.GetOrdinal("prefiks");
                    int indeksOrdinal = rdrPozycjeSPrelfiks.GetOrdinal("indeks");
                    int nazwaOrdinal = rdrPozycjeSPrelfiks.GetOrdinal("NAZWA");
                    int iloscOrdinal = rdrPozycjeSPrelfiks.GetOrdinal("ILOSC");
                    int oznaczenieOrdinal = rdrPozycjeSPrelfiks.GetOrdinal("oznaczenie");
                    while (rdrPozycjeSPrelfiks.Read())
                    {
                        string prefiks = rdrPozycjeSPrelfiks.GetValue(prefiksOrdinal).ToString();
                        string indeks = rdrPozycjeSPrelfiks.GetValue(indeksOrdinal).ToString();
                        string nazwa = rdrPozycjeSPrelfiks.GetValue(nazwaOrdinal).ToString();
                        // GetDecimal throws on a null ILOSC, which aborts the whole read and
                        // returns null instead of skipping the row.
                        decimal ilosc = rdrPozycjeSPrelfiks.GetDecimal(iloscOrdinal);
                        string oznaczenie = rdrPozycjeSPrelfiks.GetValue(oznaczenieOrdinal).ToString();

                        // The constructor's argument order differs from the read order: oznaczenie
                        // comes before ilosc.
                        listaPozycji.Add(new ClPozycjaProtokolZwrotu(prefiks, indeks, nazwa, oznaczenie, ilosc));
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the failure with the method name and the id, then returns null. Callers
                // must therefore treat null as a failure and an empty list as a return with no
                // positions.
                SvOgolnePg sv = new SvOgolnePg(_conn);
                sv.ZapiszBlad("ZwrocPozycjeDlaDz", zwrotId.ToString(), ex);
                return null;
            }

            return listaPozycji;
        }
    }
}
