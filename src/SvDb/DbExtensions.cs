/*
 * Two int conversion helpers: GetInt reads a decimal column and truncates it, and ToInt converts
 * any object, yielding 0 whenever Convert.ToInt32 throws.
 */
using System;
using Devart.Data.PostgreSql;

namespace SelroTro.ClSwDb.SvDb
{
    public static class DbExtensions
    {
        public static int GetInt(this PgSqlDataReader odr, int index)
        {
            // The decimal-to-int cast drops the fraction (3.9 becomes 3) and throws
            // OverflowException outside the int range.
            return (int)odr.GetDecimal(index);
        }

        public static int ToInt(this object dane)
        {
            try
            {
                return Convert.ToInt32(dane);
            }
            catch
            {
                return 0;
            }
        }
    }
}
