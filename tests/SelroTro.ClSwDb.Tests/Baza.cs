using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Devart.Data.PostgreSql;
using SelroTro.ClDataContract;
using SelroTro.ClSwDb.Szablon;
using SelroTro.ClSwDb.SvDb;
using Xunit;

namespace SelroTro.ClSwDb.Tests
{
    /// <summary>
    /// Tests that touch the database of db/start run one at a time and begin from empty tables.
    /// </summary>
    [CollectionDefinition("Baza", DisableParallelization = true)]
    public class KolekcjaBaza
    {
    }

    [Collection("Baza")]
    public abstract class Baza
    {
        /// <summary>Runs SQL on a connection of the library's own and returns the first column of the first row.</summary>
        protected static object Sql(string sql)
        {
            using (var conn = new SvConnection())
            {
                return new PgSqlCommand(sql, conn.ConnPgSql).ExecuteScalar();
            }
        }

        protected static void Wyczysc(params string[] tabele)
        {
            Sql("truncate " + string.Join(", ", tabele));
        }

        /// <summary>Empties every table of mbiz and loads Dane.sql.</summary>
        protected static void ZaladujDane()
        {
            Sql("do $$ begin execute (select 'truncate ' || string_agg('mbiz.' || tablename, ', ') from pg_tables where schemaname = 'mbiz'); end $$");
            Sql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Dane.sql")));
        }

        protected static ClDaneUstawieniaSzablon Drukuj(string typDokumentu, int dokId, Action<ClUstawieniaSzablon> opcje = null)
        {
            var ustawienia = new ClUstawieniaSzablon { TypDokumentu = typDokumentu, DokId = dokId, FiliaId = 1 };
            opcje?.Invoke(ustawienia);
            using (var conn = new SvConnection())
            {
                return ClFaktorySvSzablon.DajSzablon(ustawienia, conn);
            }
        }

        /// <summary>The header pairs; a key given twice keeps its first value.</summary>
        protected static Dictionary<string, string> Naglowek(ClDaneUstawieniaSzablon dane)
        {
            var wynik = new Dictionary<string, string>();
            foreach (var para in dane.DaneNaglowek)
                wynik.TryAdd(para.Klucz, para.Wartosc);
            return wynik;
        }

        /// <summary>The rows of a table, each as its cells' texts joined with '|'.</summary>
        protected static string[] Wiersze(ClDaneUstawieniaSzablon dane, string tabela = "Tablica")
        {
            return dane.DaneTabela.Single(t => t.NazwaTabeli == tabela).DaneUstawienia
                .Select(w => string.Join("|", w.Wiersz.Select(k => k.Tekst?.Trim()))).ToArray();
        }
    }
}
