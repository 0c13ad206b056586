/*
 * Reads the lines of one tax-free document from PostgreSQL with the inherited
 * SvPozycjaTaxFreeBase.Query. Each row is mapped to a ClPozycjaTaxFree, and the VAT and gross
 * amounts are totalled into the out parameters. Failures are logged with SvOgolnePg.ZapiszBlad and
 * produce a null list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;
using SelroTro.ClSwDb.SvDb.Naglowek;
using Devart.Data.PostgreSql;

#nullable disable
namespace SelroTro.ClSwDb.SvDb.Pozycje;

public class SvPozycjaTaxFreePg : SvPozycjaTaxFreeBase
{
    private readonly SvConnection _conn;

    public SvPozycjaTaxFreePg(SvConnection conn)
    {
        this._conn = conn;
    }

    public override List<ClPozycjaTaxFree> ZwrocPozycjeDlaTaxFree(int tfId, out decimal sumaVat, out decimal sumaBrutto)
    {
        List<ClPozycjaTaxFree> list = new List<ClPozycjaTaxFree>();
        // Both totals start at zero, so an id with no lines returns an empty list and zero sums.
        // After a failure they keep whatever was summed before it.
        sumaBrutto = 0.0M;
        sumaVat = 0.0M;
        try
        {
            PgSqlCommand pgSqlCommand = new PgSqlCommand(SvPozycjaTaxFreePg.Query, _conn.ConnPgSql);
            pgSqlCommand.Parameters.AddWithValue("tf_id", tfId);
            using (PgSqlDataReader dataReader = pgSqlCommand.ExecuteReader())
            {
                int ordinalNazwa = dataReader.GetOrdinal("nazwa");
                int ordinalPkwiu = dataReader.GetOrdinal("pkwiu");
                int ordinalJednostkaMiary = dataReader.GetOrdinal("jednostka_miary");
                int ordinalIlosc = dataReader.GetOrdinal("ilosc");
                int ordinalCena = dataReader.GetOrdinal("cena");
                int ordinalWartoscNetto = dataReader.GetOrdinal("wartosc_netto");
                int ordinalVat = dataReader.GetOrdinal("vat");
                int ordinalWartoscVat = dataReader.GetOrdinal("wartosc_vat");
                int ordinalWartoscBrutto = dataReader.GetOrdinal("wartosc_brutto");
                // lp numbers the rows 1, 2, 3 in reader order, which follows poz_id. The number
                // passed on is this position in the list, not the stored poz_id.
                int lp = 0;
                while (dataReader.Read())
                {
                    ++lp;
                    string nazwa = dataReader.GetValue(ordinalNazwa).ToString();
                    string pkwiu = dataReader.GetValue(ordinalPkwiu).ToString();
                    string jednostkaMiary = dataReader.GetValue(ordinalJednostkaMiary).ToString();
                    // GetDecimal expects a non-null column, so a null quantity, price or amount
                    // makes the whole call fall into the catch.
                    decimal ilosc = dataReader.GetDecimal(ordinalIlosc);
                    decimal cena = dataReader.GetDecimal(ordinalCena);
                    decimal wartoscNetto = dataReader.GetDecimal(ordinalWartoscNetto);
                    // The VAT rate is passed on as text from procent_vat, so a null rate becomes
                    // an empty string instead of an error.
                    string vat = dataReader.GetValue(ordinalVat).ToString();
                    decimal wartoscVat = dataReader.GetDecimal(ordinalWartoscVat);
                    sumaVat += wartoscVat;
                    decimal wartoscBrutto = dataReader.GetDecimal(ordinalWartoscBrutto);
                    sumaBrutto += wartoscBrutto;
                    list.Add(new ClPozycjaTaxFree(lp.ToString(), nazwa, pkwiu, jednostkaMiary, ilosc, cena, wartoscNetto, vat, wartoscVat, wartoscBrutto));
                }
            }
        }
        catch (Exception ex)
        {
            SvOgolnePg svOgolnePg = new SvOgolnePg(_conn);
            svOgolnePg.ZapiszBlad(nameof(ZwrocPozycjeDlaTaxFree), tfId.ToString(), ex);
            return null;
        }
        return list;
    }
}
