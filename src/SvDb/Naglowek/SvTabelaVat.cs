/*
 * Sums the VAT table of one document into net, VAT and gross amounts.
 */
using Devart.Data.PostgreSql;
using System;
using System.Globalization;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public class SvTabelaVat
    {
        public Tuple<decimal, decimal, decimal> ZwrocPodsumowanieZTabeliVat(int dokspId)
        {
            // Each call opens its own connection, and the using block disposes it.
            using (SvConnection conn = new SvConnection())
            {
                // Groups by kurs, giving one row per exchange rate. A group with kurs = 1 sums the
                // currency columns, and any other group sums the PLN columns. If a document has
                // rows at rates 1 and 4.3, two rows come back in no set order, and only the first
                // is read.
                const string comm = @"select case when kurs = 1 then sum(netto_wal) else sum(netto_pln) end as netto,
                                        case when kurs = 1 then sum(vat_wal) else sum(vat_pln) end as vat,
                                        case when kurs = 1 then sum(brutto_wal) else sum(brutto_pln) end as brutto
                                from dokument_tabela_vat where doksp_id=:dsid
                                    group by kurs";

                PgSqlCommand comPostgreSql = new PgSqlCommand(comm, conn.ConnPgSql);
                comPostgreSql.Parameters.AddWithValue("dsid", dokspId);

                decimal netto = 0;
                decimal vat = 0;
                decimal brutto = 0;

                using (PgSqlDataReader odczyt = comPostgreSql.ExecuteReader())
                {
                    // When there are no rows, all three values stay 0.
                    if (odczyt.Read())
                    {
                        // The values are parsed from text with NumberStyles.Any under the current
                        // culture.
                        netto = Decimal.Parse(odczyt["netto"].ToString(), NumberStyles.Any);
                        vat = Decimal.Parse(odczyt["vat"].ToString(), NumberStyles.Any);
                        brutto = Decimal.Parse(odczyt["brutto"].ToString(), NumberStyles.Any);
                    }

                    return new Tuple<decimal, decimal, decimal>(netto, vat, brutto);
                }
            }
        }
    }
}
