using System;
using System.Collections.Generic;
using System.Data;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb.Naglowek;
using Devart.Data.PostgreSql;

#nullable disable
namespace SelroTro.ClSwDb.SvDb.Pozycje;

/// <summary>
/// PostgreSQL reader for tax-free form lines on the shared connection.
/// </summary>
public class SvPozycjaTaxFreePg : SvPozycjaTaxFreeBase
{
    private readonly SvConnection _conn;

    public SvPozycjaTaxFreePg(SvConnection conn)
    {
        this._conn = conn;
    }

    public override List<ClPozycjaTaxFree> ZwrocPozycjeDlaTaxFree(int tfId, out decimal sumaVat, out decimal sumaBrutto)
    {
        // Totals start at zero, so a form with no lines gives an empty list and both sums equal to
        // zero.
        List<ClPozycjaTaxFree> list = new List<ClPozycjaTaxFree>();
        sumaBrutto = 0.0M;
        sumaVat = 0.0M;
        try
        {
            PgSqlCommand pgSqlCommand = new PgSqlCommand(SvPozycjaTaxFreePg.Query, _conn.ConnPgSql);
            pgSqlCommand.Parameters.AddWithValue("tf_id", tfId);
            using (PgSqlDataReader dataReader = pgSqlCommand.ExecuteReader())
            {
                // Ordinals are looked up once by column alias, so renaming an alias in the query
                // breaks this at run time.
                int ordinal = dataReader.GetOrdinal("nazwa");
                int ordinal2 = dataReader.GetOrdinal("pkwiu");
                int ordinal3 = dataReader.GetOrdinal("jednostka_miary");
                int ordinal4 = dataReader.GetOrdinal("ilosc");
                int ordinal5 = dataReader.GetOrdinal("cena");
                int ordinal6 = dataReader.GetOrdinal("wartosc_netto");
                int ordinal7 = dataReader.GetOrdinal("vat");
                int ordinal8 = dataReader.GetOrdinal("wartosc_vat");
                int ordinal9 = dataReader.GetOrdinal("wartosc_brutto");
                // The line number is the 1-based position in the poz_id order, not the poz_id
                // itself.
                int num = 0;
                while (dataReader.Read())
                {
                    ++num;
                    string val1 = dataReader.GetValue(ordinal).ToString();
                    string val2 = dataReader.GetValue(ordinal2).ToString();
                    string val3 = dataReader.GetValue(ordinal3).ToString();
                    decimal val4 = dataReader.GetDecimal(ordinal4);
                    decimal val5 = dataReader.GetDecimal(ordinal5);
                    decimal val6 = dataReader.GetDecimal(ordinal6);
                    // The VAT rate is passed on as text, which keeps non-numeric rate labels
                    // intact.
                    string val7 = dataReader.GetValue(ordinal7).ToString();
                    decimal num2 = dataReader.GetDecimal(ordinal8);
                    // The sums grow in the same pass that builds the list, so they always match
                    // the lines added so far.
                    sumaVat += num2;
                    decimal val8 = dataReader.GetDecimal(ordinal9);
                    sumaBrutto += val8;
                    list.Add(new ClPozycjaTaxFree(num.ToString(), val1, val2, val3, val4, val5, val6, val7, num2, val8));
                }
            }
        }
        catch (Exception ex)
        {
            // On any failure the error is logged with the form id. The method then returns null
            // instead of a partial list, and callers must check for null; the out sums may hold
            // partial values at that point.
            SvOgolnePg svOgolnePg = new SvOgolnePg(_conn);
            svOgolnePg.ZapiszBlad(nameof(ZwrocPozycjeDlaTaxFree), tfId.ToString(), ex);
            return null;
        }
        return list;
    }
}
