/*
 * Reads one return protocol's header from PostgreSQL on a connection the caller owns and keeps
 * open. Any failure is logged through SvOgolnePg and reported as a null result.
 */
using System;
using SelroTro.ClSwDb.Mapowanie;
using Devart.Data.PostgreSql;
namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public class SvProtokolZwrotuPg : SvProtokolZwrotuBase
	{
		private readonly SvConnection _conn;
		public SvProtokolZwrotuPg(SvConnection conn)
		{
			this._conn = conn;
		}
		public override ClMapDz ZwrocDaneDz(int zwrotId, out int filiaId)
		{
			// Set before the query runs, so a caller sees -1 whenever the method fails.
			filiaId = -1;
			ClMapDz result = null;
			try
			{
				PgSqlCommand pgSqlCommand = new PgSqlCommand(SvProtokolZwrotuBase.QueryPg, this._conn.ConnPgSql);
				pgSqlCommand.Parameters.AddWithValue("zwrot_id", zwrotId);
				using (PgSqlDataReader pgSqlDataReader = pgSqlCommand.ExecuteReader())
				{
					pgSqlDataReader.Read();
					// Only the first row is read, and NULL values become empty strings through
					// DBNull.ToString.
					string number = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("numer")).ToString();
					string kod = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("kod")).ToString();
					string konSkrot = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("konskrot")).ToString();
					string filSkrot = pgSqlDataReader.GetValue(pgSqlDataReader.GetOrdinal("filskrot")).ToString();
					filiaId = pgSqlDataReader.GetInt(pgSqlDataReader.GetOrdinal("filia_id"));
					result = new ClMapDz(konSkrot, filSkrot, number, kod);
				}
			}
			catch (Exception exception)
			{
				SvOgolnePg svOgolnePg = new SvOgolnePg(this._conn);
				svOgolnePg.ZapiszBlad("ZwrocDaneDz", zwrotId.ToString(), exception);
				// Failures are logged with the method name and the protocol id; callers must
				// handle a null result.
				return null;
			}
			return result;
		}
	}
}
