/*
 * Reads cash positions from PostgreSQL through the Devart provider, running the SQL inherited from
 * SvPozycjaKasaBase on the connection held in _conn. Both methods open a reader, resolve column
 * ordinals once, map each row to an entity and collect the entities in a list. Any exception is
 * logged through SvOgolnePg.ZapiszBlad with the method name and its id argument. The method then
 * returns null instead of a list, so callers must tell null (failure) apart from an empty list (no
 * rows).
 */
using System;
using System.Collections.Generic;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb.Naglowek;
using Devart.Data.PostgreSql;

#nullable disable
namespace SelroTro.ClSwDb.SvDb.Pozycje;

public class SvPozycjaKasaPg : SvPozycjaKasaBase
{
    private readonly SvConnection _conn;

    public SvPozycjaKasaPg(SvConnection conn)
    {
        this._conn = conn;
    }

    public override List<ClPozycjaKasa> ZwrocPozycjeKP_KW(int dokId, out decimal razem)
    {
        List<ClPozycjaKasa> list = new List<ClPozycjaKasa>();
        // razem is the running sum of WARTOSC, so rows of 10.50 and 4.50 leave it at 15.00. If
        // reading fails part way, razem keeps the partial sum while the method returns null.
        razem = 0.0M;
        try
        {
            PgSqlCommand pgSqlCommand = new PgSqlCommand(SvPozycjaKasaBase.Query1, _conn.ConnPgSql);
            pgSqlCommand.Parameters.AddWithValue("dok_id", dokId);
            using (PgSqlDataReader dataReader = pgSqlCommand.ExecuteReader())
            {
                int ordinalOpis = dataReader.GetOrdinal("opis");
                int ordinalWartosc = dataReader.GetOrdinal("wartosc");
                while (dataReader.Read())
                {
                    string opis = dataReader.GetValue(ordinalOpis).ToString();
                    decimal wartosc = dataReader.GetDecimal(ordinalWartosc);
                    razem += wartosc;
                    list.Add(new ClPozycjaKasa(opis, wartosc));
                }
            }
        }
        catch (Exception ex)
        {
            SvOgolnePg svOgolnePg = new SvOgolnePg(_conn);
            svOgolnePg.ZapiszBlad(nameof(ZwrocPozycjeKP_KW), dokId.ToString(), ex);
            return null;
        }
        return list;
    }

    public override List<ClPozycjaRaportowa> ZwrocPozycjeU(int rapId)
    {
        List<ClPozycjaRaportowa> list = new List<ClPozycjaRaportowa>();
        try
        {
            PgSqlCommand pgSqlCommand = new PgSqlCommand(SvPozycjaKasaBase.Query2, _conn.ConnPgSql);
            pgSqlCommand.Parameters.Add(":RAP_ID", rapId);
            using (PgSqlDataReader dataReader = pgSqlCommand.ExecuteReader())
            {
                int ordinalDokId = dataReader.GetOrdinal("DOK_ID");
                int ordinalDataWystawienia = dataReader.GetOrdinal("DATA_WYSTAWIENIA");
                int ordinalRodzaj = dataReader.GetOrdinal("RODZAJ");
                int ordinalWartosc = dataReader.GetOrdinal("wartosc");
                int ordinalNumer = dataReader.GetOrdinal("NUMER");
                int ordinalSkrot = dataReader.GetOrdinal("SKROT");
                int ordinalOpis = dataReader.GetOrdinal("opis");
                // Query2 left-joins positions, so a document with three positions gives three rows
                // that repeat its header values. A document with no positions gives one row whose
                // OPIS is null, and GetValue(...).ToString() turns that null into an empty string.
                while (dataReader.Read())
                {
                    int dokId = dataReader.GetInt(ordinalDokId);
                    DateTime dataWystawienia = dataReader.GetDateTime(ordinalDataWystawienia);
                    // Only the first character of RODZAJ is kept. A null or empty value makes the
                    // index throw, which lands in the catch and gives a null result.
                    char rodzaj = dataReader.GetValue(ordinalRodzaj).ToString()[0];
                    decimal wartosc = dataReader.GetDecimal(ordinalWartosc);
                    string numer = dataReader.GetValue(ordinalNumer).ToString();
                    string skrot = dataReader.GetValue(ordinalSkrot).ToString();
                    string opis = dataReader.GetValue(ordinalOpis).ToString();
                    list.Add(new ClPozycjaRaportowa(dataWystawienia, numer, skrot, opis, wartosc, rodzaj, dokId));
                }
            }
        }
        catch (Exception ex)
        {
            SvOgolnePg svOgolnePg = new SvOgolnePg(_conn);
            svOgolnePg.ZapiszBlad(nameof(ZwrocPozycjeU), rapId.ToString(), ex);
            return null;
        }
        return list;
    }
}
