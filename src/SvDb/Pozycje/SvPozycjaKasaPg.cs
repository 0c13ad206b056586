using System;
using System.Collections.Generic;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb.Naglowek;
using Devart.Data.PostgreSql;

#nullable disable
namespace SelroTro.ClSwDb.SvDb.Pozycje;

/// <summary>
/// PostgreSQL reader for cash document lines and cash report entries.
/// </summary>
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
        // A document with no matching lines gives an empty list and a total of zero.
        razem = 0.0M;
        try
        {
            PgSqlCommand pgSqlCommand = new PgSqlCommand(SvPozycjaKasaBase.Query1, _conn.ConnPgSql);
            pgSqlCommand.Parameters.AddWithValue("dok_id", dokId);
            using (PgSqlDataReader dataReader = pgSqlCommand.ExecuteReader())
            {
                int ordinal = dataReader.GetOrdinal("opis");
                int ordinal2 = dataReader.GetOrdinal("wartosc");
                while (dataReader.Read())
                {
                    string val = dataReader.GetValue(ordinal).ToString();
                    decimal val2 = dataReader.GetDecimal(ordinal2);
                    razem += val2;
                    list.Add(new ClPozycjaKasa(val, val2));
                }
            }
        }
        catch (Exception ex)
        {
            SvOgolnePg svOgolnePg = new SvOgolnePg(_conn);
            // Failures are logged with the document id and return null; razem may then hold a
            // partial sum.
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
            // The name carries the colon prefix here, unlike the other readers, and must match the
            // :RAP_ID placeholder.
            pgSqlCommand.Parameters.Add(":RAP_ID", rapId);
            using (PgSqlDataReader dataReader = pgSqlCommand.ExecuteReader())
            {
                int ordinal = dataReader.GetOrdinal("DOK_ID");
                int ordinal2 = dataReader.GetOrdinal("DATA_WYSTAWIENIA");
                int ordinal3 = dataReader.GetOrdinal("RODZAJ");
                int ordinal4 = dataReader.GetOrdinal("wartosc");
                int ordinal5 = dataReader.GetOrdinal("NUMER");
                int ordinal6 = dataReader.GetOrdinal("SKROT");
                int ordinal7 = dataReader.GetOrdinal("opis");
                while (dataReader.Read())
                {
                    // DOK_ID and DATA_WYSTAWIENIA are read with typed getters, so a null in either
                    // column throws and the whole call ends with null.
                    int num = dataReader.GetInt(ordinal);
                    DateTime dateTime = dataReader.GetDateTime(ordinal2);
                    // Only the first character of RODZAJ is kept. An empty value throws, which
                    // also makes the whole call return null.
                    char ch = dataReader.GetValue(ordinal3).ToString()[0];
                    decimal val1 = dataReader.GetDecimal(ordinal4);
                    string val2 = dataReader.GetValue(ordinal5).ToString();
                    string val3 = dataReader.GetValue(ordinal6).ToString();
                    string val4 = dataReader.GetValue(ordinal7).ToString();
                    list.Add(new ClPozycjaRaportowa(dateTime, val2, val3, val4, val1, ch, num));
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
