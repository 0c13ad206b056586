/*
 * Turns objects and plain strings into the row, cell and table structures used for tabular output.
 * The To… extension methods read T's properties through TypeDescriptor. They emit them as string
 * pairs, key/value records, a DataTable, or header and value cell arrays. All but ToDataTable skip
 * properties with a null or empty DisplayName, and all walk the properties in the order
 * TypeDescriptor returns them, so header and value outputs built from the same T line up. The
 * DajWiersz, DajWierszGrupa and DajWierszSzablonDynamiczny families assemble ClDaneWiersz rows
 * from strings, the last one keeping only the columns listed by an index list that
 * DajListaRysujDynamicznyNaglowek parses. Merge, MergeGrupa and UstawBold build ClLacz and
 * ClKomorkaUstawienia values, the remaining helpers format name strings, and the class holds no
 * fields, so every call builds new objects.
 */
using SelroTro.ClDataContract;
using SelroTro.ClObliczenia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB
{
    public static class ClOgolneDb
    {
        /// <summary>
        /// Produces one two-element array per displayed property, display name first and the
        /// value's ToString text second. Properties come from typeof(T), the static type at the
        /// call site, so members declared only on a derived runtime type are not listed.
        /// </summary>
        public static List<string[]> ToArrStringNaglowek<T>(this T data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            List<String[]> nagData = new List<string[]>();
            for (int i = 0; i < props.Count; i++)
            {
                // The value is read with GetValue on the same instance whose type supplied the
                // descriptors, and the pairs keep TypeDescriptor's property order.
                if (!string.IsNullOrEmpty(props[i].DisplayName))
                    nagData.Add(new string[] { props[i].DisplayName, props[i].GetValue(data).ToString() });

            }
            return nagData;
        }

        /// <summary>
        /// Works like ToArrStringNaglowek but returns ClDaneNaglowek records, with Klucz set to the
        /// display name and Wartosc to the value's text.
        /// </summary>
        public static List<ClDaneNaglowek> ToDaneNaglowek<T>(this T data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            List<ClDaneNaglowek> nagData = new List<ClDaneNaglowek>();
            for (int i = 0; i < props.Count; i++)
            {
                if (!string.IsNullOrEmpty(props[i].DisplayName))
                {
                    var obj = props[i].GetValue(data);
                    // A property whose value is null is left out entirely, so the result can be
                    // shorter than the number of displayed properties; three displayed properties
                    // with one null value yield two records.
                    if (obj != null)
                        nagData.Add(new ClDaneNaglowek { Klucz = props[i].DisplayName, Wartosc = obj.ToString() });
                }

            }
            return nagData;
        }

        /// <summary>
        /// Builds a table named nazwaTabeli with one column per property of T, typed by the
        /// property type, and one row per list item in list order. Unlike the other methods here it
        /// does not filter by DisplayName, so every property becomes a column.
        /// </summary>
        public static DataTable ToDataTable<T>(this List<T> data, string nazwaTabeli)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable(nazwaTabeli);

            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                // DisplayName becomes the column name, so two properties sharing a display name
                // make Columns.Add throw a DuplicateNameException.
                table.Columns.Add(prop.DisplayName, prop.PropertyType);
            }

            // One buffer serves every row. The inner loop overwrites every slot for each item, so
            // nothing from the previous item is left over. An empty list gives a table with
            // columns and no rows.
            object[] values = new object[props.Count];
            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // Slot i matches column i because the columns were added in the same property
                    // order as this loop reads them.
                    values[i] = props[i].GetValue(item);
                }
                table.Rows.Add(values);
            }
            return table;
        }

        /// <summary>
        /// Lays one object out vertically rather than as a single row. The table is always named
        /// ObiektyGraficzne, with columns NazwaPola and TekstPlik and one row per displayed
        /// property holding its display name and its raw value.
        /// </summary>
        public static DataTable ToDataTableNaglowek<T>(this T data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));

            DataTable table = new DataTable("ObiektyGraficzne");

            table.Columns.Add("NazwaPola", typeof(string));
            table.Columns.Add("TekstPlik", typeof(string));

            for (int i = 0; i < props.Count; i++)
            {
                // The row count equals the number of properties passing this DisplayName test, in
                // TypeDescriptor order.
                if (!string.IsNullOrEmpty(props[i].DisplayName))
                    table.Rows.Add(new object[] { props[i].DisplayName, props[i].GetValue(data) });

            }
            return table;
        }

        /// <summary>
        /// Returns header cells whose Tekst is each displayed property's name. The instance's
        /// values are never read, so any value of T gives the same header.
        /// </summary>
        public static ClKomorka[] ToNaglowekTabela<T>(this T data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));

            List<ClKomorka> listaKom = new List<ClKomorka>();
            for (int i = 0; i < props.Count; i++)
            {
                if (!string.IsNullOrEmpty(props[i].DisplayName))
                {
                    listaKom.Add(new ClKomorka { Tekst = props[i].DisplayName });
                }
            }
            return listaKom.ToArray();
        }

        /// <summary>
        /// Returns value cells in the same property order and with the same DisplayName filter as
        /// ToNaglowekTabela, so cell i here sits under header cell i there.
        /// </summary>
        public static ClKomorka[] ToWierszTabela<T>(this T data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));

            List<ClKomorka> listaKom = new List<ClKomorka>();
            for (int i = 0; i < props.Count; i++)
            {
                if (!string.IsNullOrEmpty(props[i].DisplayName))
                {
                    // The value's ToString text becomes the cell text, and Tekst2 is left unset on
                    // every cell.
                    listaKom.Add(new ClKomorka { Tekst = props[i].GetValue(data).ToString() });
                }
            }
            return listaKom.ToArray();
        }

        /// <summary>
        /// DajWiersz overloads: each argument becomes one cell in argument order. The second cell
        /// also carries a second text in Tekst2, passed as t1_2.
        /// </summary>
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7)
        {
            // Nine strings give eight cells, because t1 and t1_2 share the second cell.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 }, new ClKomorka { Tekst = t7 } };

            return dw;
        }
        /// <summary>
        /// The two-, three- and four-string overloads take no t1_2, so none of their cells gets a
        /// Tekst2; here four strings give four cells.
        /// </summary>
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t2, string t3)
        {
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 } };

            return dw;
        }
        /// <summary>
        /// Six strings give five cells, with t1_2 going into the second cell's Tekst2.
        /// </summary>
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t1_2, string t2, string t3, string t4)
        {
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 } };

            return dw;
        }
        /// <summary>
        /// Seven strings give six cells.
        /// </summary>
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5)
        {
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 } };

            return dw;
        }
        /// <summary>
        /// Two-cell row, both cells holding only Tekst.
        /// </summary>
        public static ClDaneWiersz DajWiersz(string t0, string t1)
        {
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1 } };
            return dw;
        }
        /// <summary>
        /// Three-cell row with no Tekst2 anywhere.
        /// </summary>
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t2)
        {
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1 }, new ClKomorka { Tekst = t2 } };

            return dw;
        }
        /// <summary>
        /// Twelve strings give eleven cells, the same width the largest DajWierszGrupa overload
        /// produces.
        /// </summary>
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10)
        {
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 }, new ClKomorka { Tekst = t7 }, new ClKomorka { Tekst = t8 }, new ClKomorka { Tekst = t9 }, new ClKomorka { Tekst = t10 } };

            return dw;
        }
        /// <summary>
        /// Each of t2 to t13 is kept only if naglRys contains its index: 2 for t2, up to 13 for
        /// t13. Kept cells follow index order, not the order of naglRys, and duplicates or numbers
        /// outside 2 to 13 change nothing. Example: naglRys [0, 1, 5, 3] gives cells t0, then t1
        /// with Tekst2 t1_2, then t3, then t5.
        /// </summary>
        public static ClDaneWiersz DajWierszSzablonDynamiczny(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10, string t11, string t12, string t13, List<int> naglRys)
        {
            // naglRys.Count only sets the list's starting capacity, and the list grows past it if
            // needed. A null naglRys fails here before any cell is built.
            List<ClKomorka> listaKomorek = new List<ClKomorka>(naglRys.Count);
            // Cells 0 and 1 are added without consulting naglRys, so leaving 0 or 1 out of the
            // list does not drop them.
            listaKomorek.AddRange(new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 } });

            // Each test below is independent, so the row has 2 cells plus one for each distinct
            // index from 2 to 13 found in naglRys; [2, 2, 4] adds two cells, not three.
            if (naglRys.Contains(2))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t2 });
            }
            if (naglRys.Contains(3))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t3 });
            }
            if (naglRys.Contains(4))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t4 });
            }
            if (naglRys.Contains(5))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t5 });
            }
            if (naglRys.Contains(6))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t6 });
            }
            if (naglRys.Contains(7))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t7 });
            }
            if (naglRys.Contains(8))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t8 });
            }
            if (naglRys.Contains(9))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t9 });
            }
            if (naglRys.Contains(10))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t10 });
            }
            if (naglRys.Contains(11))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t11 });
            }
            if (naglRys.Contains(12))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t12 });
            }
            if (naglRys.Contains(13))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t13 });
            }
            return new ClDaneWiersz { Wiersz = listaKomorek.ToArray() };
        }

        /// <summary>
        /// Same selection rule as the fourteen-column overload, but only indices 2 to 7 are
        /// checked; any index of 8 or above in naglRys is ignored here.
        /// </summary>
        public static ClDaneWiersz DajWierszSzablonDynamiczny(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, List<int> naglRys)
        {
            List<ClKomorka> listaKomorek = new List<ClKomorka>(naglRys.Count);
            listaKomorek.AddRange(new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 } });

            if (naglRys.Contains(2))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t2 });
            }
            if (naglRys.Contains(3))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t3 });
            }
            if (naglRys.Contains(4))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t4 });
            }
            if (naglRys.Contains(5))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t5 });
            }
            if (naglRys.Contains(6))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t6 });
            }
            if (naglRys.Contains(7))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t7 });
            }
            return new ClDaneWiersz { Wiersz = listaKomorek.ToArray() };
        }

        /// <summary>
        /// Same selection rule, checking indices 2 to 10 for t2 to t10.
        /// </summary>
        public static ClDaneWiersz DajWierszSzablonDynamiczny(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10, List<int> naglRys)
        {
            List<ClKomorka> listaKomorek = new List<ClKomorka>(naglRys.Count);
            listaKomorek.AddRange(new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 } });

            if (naglRys.Contains(2))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t2 });
            }
            if (naglRys.Contains(3))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t3 });
            }
            if (naglRys.Contains(4))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t4 });
            }
            if (naglRys.Contains(5))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t5 });
            }
            if (naglRys.Contains(6))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t6 });
            }
            if (naglRys.Contains(7))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t7 });
            }
            if (naglRys.Contains(8))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t8 });
            }
            if (naglRys.Contains(9))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t9 });
            }
            if (naglRys.Contains(10))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t10 });
            }

            return new ClDaneWiersz { Wiersz = listaKomorek.ToArray() };
        }

        /// <summary>
        /// Same selection rule, checking indices 2 to 9 for t2 to t9.
        /// </summary>
        public static ClDaneWiersz DajWierszSzablonDynamiczny(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, List<int> naglRys)
        {
            List<ClKomorka> listaKomorek = new List<ClKomorka>(naglRys.Count);
            listaKomorek.AddRange(new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 } });

            if (naglRys.Contains(2))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t2 });
            }
            if (naglRys.Contains(3))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t3 });
            }
            if (naglRys.Contains(4))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t4 });
            }
            if (naglRys.Contains(5))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t5 });
            }
            if (naglRys.Contains(6))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t6 });
            }
            if (naglRys.Contains(7))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t7 });
            }
            if (naglRys.Contains(8))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t8 });
            }
            if (naglRys.Contains(9))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t9 });
            }

            return new ClDaneWiersz { Wiersz = listaKomorek.ToArray() };
        }

        /// <summary>
        /// Same selection rule, checking indices 2 to 11 for t2 to t11.
        /// </summary>
        public static ClDaneWiersz DajWierszSzablonDynamiczny(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10, string t11, List<int> naglRys)
        {
            List<ClKomorka> listaKomorek = new List<ClKomorka>(naglRys.Count);
            listaKomorek.AddRange(new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 } });

            if (naglRys.Contains(2))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t2 });
            }
            if (naglRys.Contains(3))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t3 });
            }
            if (naglRys.Contains(4))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t4 });
            }
            if (naglRys.Contains(5))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t5 });
            }
            if (naglRys.Contains(6))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t6 });
            }
            if (naglRys.Contains(7))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t7 });
            }
            if (naglRys.Contains(8))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t8 });
            }
            if (naglRys.Contains(9))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t9 });
            }
            if (naglRys.Contains(10))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t10 });
            }
            if (naglRys.Contains(11))
            {
                listaKomorek.Add(new ClKomorka { Tekst = t11 });
            }

            return new ClDaneWiersz { Wiersz = listaKomorek.ToArray() };
        }
        /// <summary>
        /// Parses a pipe-separated list of integers into the index list the
        /// DajWierszSzablonDynamiczny overloads take; "0|1|3|5" gives [0, 1, 3, 5].
        /// </summary>
        public static List<int> DajListaRysujDynamicznyNaglowek(string naglowekRysuj)
        {
            // int.Parse throws a FormatException for any empty or non-numeric piece, so an empty
            // string or a trailing pipe such as "0|1|" fails rather than being skipped, and a null
            // argument throws at Split.
            return naglowekRysuj.Split('|').Select(int.Parse).ToList();
        }
        /// <summary>
        /// DajWierszGrupa overloads: the same cell layout as DajWiersz, with the second cell
        /// holding t1_2 in Tekst2. They also stamp the row with lp and lpGr, which the group merges
        /// from MergeGrupa work with.
        /// </summary>
        public static ClDaneWiersz DajWierszGrupa(int lp, int lpGr, string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10)
        {
            // Twelve strings give eleven cells, matching the largest DajWiersz row of the same
            // cell layout.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 }, new ClKomorka { Tekst = t7 }, new ClKomorka { Tekst = t8 }, new ClKomorka { Tekst = t9 }, new ClKomorka { Tekst = t10 } };
            // Lp and LpGr are written after the cells are built and leave the cell array
            // untouched.
            dw.Lp = lp;
            dw.LpGr = lpGr;
            return dw;
        }
        public static ClDaneWiersz DajWierszGrupa(int lp, int lpGr, string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6)
        {
            // Eight strings give seven cells, then the two numbers are stamped on.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 } };
            dw.Lp = lp;
            dw.LpGr = lpGr;
            return dw;
        }
        public static ClDaneWiersz DajWierszGrupa(int lp, int lpGr, string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7)
        {
            // Nine strings give eight cells.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 }, new ClKomorka { Tekst = t7 } };
            dw.Lp = lp;
            dw.LpGr = lpGr;
            return dw;
        }
        public static ClDaneWiersz DajWierszGrupa(int lp, int lpGr, string t0, string t1, string t1_2, string t2, string t3, string t4, string t5)
        {
            // Seven strings give six cells.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 } };
            dw.Lp = lp;
            dw.LpGr = lpGr;
            return dw;
        }
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10, string t11)
        {
            // Thirteen strings give twelve cells.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 }, new ClKomorka { Tekst = t7 }, new ClKomorka { Tekst = t8 }, new ClKomorka { Tekst = t9 }, new ClKomorka { Tekst = t10 }, new ClKomorka { Tekst = t11 } };

            return dw;
        }
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10, string t11, string t12)
        {
            // Fourteen strings give thirteen cells, the widest fixed DajWiersz row.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 }, new ClKomorka { Tekst = t7 }, new ClKomorka { Tekst = t8 }, new ClKomorka { Tekst = t9 }, new ClKomorka { Tekst = t10 }, new ClKomorka { Tekst = t11 }, new ClKomorka { Tekst = t12 } };

            return dw;
        }
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9)
        {
            // Eleven strings give ten cells.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 }, new ClKomorka { Tekst = t7 }, new ClKomorka { Tekst = t8 }, new ClKomorka { Tekst = t9 } };

            return dw;
        }
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6, string t7, string t8)
        {
            // Ten strings give nine cells.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 }, new ClKomorka { Tekst = t7 }, new ClKomorka { Tekst = t8 } };

            return dw;
        }
        public static ClDaneWiersz DajWiersz(string t0, string t1, string t1_2, string t2, string t3, string t4, string t5, string t6)
        {
            // Eight strings give seven cells.
            ClDaneWiersz dw = new ClDaneWiersz();
            dw.Wiersz = new[] { new ClKomorka { Tekst = t0 }, new ClKomorka { Tekst = t1, Tekst2 = t1_2 }, new ClKomorka { Tekst = t2 }, new ClKomorka { Tekst = t3 }, new ClKomorka { Tekst = t4 }, new ClKomorka { Tekst = t5 }, new ClKomorka { Tekst = t6 } };

            return dw;
        }

        /// <summary>
        /// Equivalent to MergeGrupa(indeksX, indeksY, -1, 0, ileWPrawo, laczTekst): IndeksYWew is
        /// fixed at -1 and IleWDol at 0, and only the other four fields come from the caller.
        /// </summary>
        public static ClLacz Merge(int indeksX, int indeksY, int ileWPrawo, bool laczTekst)
        {
            return new ClLacz { IndeksX = indeksX, IndeksY = indeksY, IndeksYWew = -1, IleWDol = 0, IleWPrawo = ileWPrawo, LaczTekst = laczTekst };
        }

        /// <summary>
        /// Copies all six arguments straight into the ClLacz fields without any checks, so negative
        /// or out-of-range values pass through unchanged.
        /// </summary>
        public static ClLacz MergeGrupa(int indeksX, int indeksY, int indeksYWew, int ileWDol, int ileWPrawo, bool laczTekst)
        {
            return new ClLacz { IndeksX = indeksX, IndeksY = indeksY, IndeksYWew = indeksYWew, IleWDol = ileWDol, IleWPrawo = ileWPrawo, LaczTekst = laczTekst };
        }
        /// <summary>
        /// Sets Pogrubienie to true and Wyrownanie to WyrowanieEnum.Wnetrze. rozmiarCzcionki
        /// defaults to 0 and is stored exactly as given.
        /// </summary>
        public static ClKomorkaUstawienia UstawBold(int rozmiarCzcionki = 0)
        {
            return new ClKomorkaUstawienia { Pogrubienie = true, Wyrownanie = WyrowanieEnum.Wnetrze, RozmiarCzcionki = rozmiarCzcionki };
        }
        /// <summary>
        /// When czyRodzielPrefIndOdNazwy is true, the prefix is returned and the name goes out
        /// through nazwaOsobno. That matches DajWiersz, where the second cell shows Tekst and Tekst2
        /// separately. Otherwise both are joined with one space and nazwaOsobno is empty. Example:
        /// ("1.2", "Beam", false) returns "1.2 Beam" with nazwaOsobno "". With true, it returns
        /// "1.2" with nazwaOsobno "Beam".
        /// </summary>
        public static string DajPrefikIndeksNazwa(string prefiksIndeks, string nazwa, bool czyRodzielPrefIndOdNazwy, out string nazwaOsobno)
        {
            // nazwaOsobno must be assigned on every path because it is an out parameter. An empty
            // string marks "no separate name".
            nazwaOsobno = string.Empty;
            if (czyRodzielPrefIndOdNazwy)
            {
                nazwaOsobno = nazwa;
                return prefiksIndeks;
            }
            return prefiksIndeks + " " + nazwa;
        }

        /// <summary>
        /// Puts a gate in front of the four-argument overload. When czyPrefiksIndeksWNazwie is
        /// false, the name comes back alone, the prefix and the split flag are ignored, and
        /// nazwaOsobno stays empty. Example: ("1.2", "Beam", true, false) returns "Beam" with
        /// nazwaOsobno "".
        /// </summary>
        public static string DajPrefikIndeksNazwa(string prefiksIndeks, string nazwa, bool czyRodzielPrefIndOdNazwy, bool czyPrefiksIndeksWNazwie, out string nazwaOsobno)
        {
            // Assigned up front because the early return below leaves before the delegated call
            // could set it.
            nazwaOsobno = string.Empty;

            if (!czyPrefiksIndeksWNazwie)
            {
                return nazwa;
            }

            // Once the gate is passed, the result follows the four-argument rules; for example,
            // ("1.2", "Beam", false, true) returns "1.2 Beam" with nazwaOsobno "".
            return DajPrefikIndeksNazwa(prefiksIndeks, nazwa, czyRodzielPrefIndOdNazwy, out nazwaOsobno);
        }

        /// <summary>
        /// Replaces every slash and every space with an underscore, so "A/B 1" becomes "A_B_1".
        /// Other characters, backslashes included, are left as they are, and calling it on a null
        /// string throws a NullReferenceException.
        /// </summary>
        public static string ZamienNazwaDokumentu(this string nazwa)
        {
            return nazwa.Replace("/", "_").Replace(" ", "_");
        }
    }
}
