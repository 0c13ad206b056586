/*
 * Holds one return-protocol header query in two SQL dialects and the abstract reader that returns
 * the mapped header plus the branch id through an out parameter.
 */
using SelroTro.ClSwDb.Mapowanie;
namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public abstract class SvProtokolZwrotuBase
	{
		/// <summary>
		/// Uses Oracle (+) outer-join syntax: the branch is required, but a missing contractor only
		/// leaves konskrot empty.
		/// </summary>
		protected const string QueryOr = "select \n\t\t\t\t\t\t\t\t\tmz.numer, mz.kod, mz.filia_id, \n\t\t\t\t\t\t\t\t\tkon.skrot konskrot, \n\t\t\t\t\t\t\t\t\tfil.skrot filskrot \n\t\t\t\t\t\t\t\t\tfrom \n\t\t\t\t\t\t\t\t\tmbiz.magazyn_zwrot mz, mbiz.kontrahent kon, mbiz.s_filia fil \n\t\t\t\t\t\t\t\t\twhere \n\t\t\t\t\t\t\t\t\tmz.zwrot_id = :zwrot_id \n\t\t\t\t\t\t\t\t\tand mz.kontr_id = kon.kontr_id(+) \n\t\t\t\t\t\t\t\t\tand mz.filia_id = fil.filia_id";
		/// <summary>
		/// Same result as QueryOr in ANSI join syntax, with the id filter inside the branch join.
		/// </summary>
		protected const string QueryPg = "select \n\t\t\t\t\t\t\t\t\tmz.numer, mz.kod, mz.filia_id, \n\t\t\t\t\t\t\t\t\tkon.skrot konskrot, \n\t\t\t\t\t\t\t\t\tfil.skrot filskrot \n\t\t\t\t\t\t\t\t\tfrom \n\t\t\t\t\t\t\t\t\tmbiz.magazyn_zwrot mz join  mbiz.s_filia fil on  mz.filia_id = fil.filia_id and mz.zwrot_id = :zwrot_id\n\t\t\t\t\t\t\t\t\tleft outer join mbiz.kontrahent kon on mz.kontr_id = kon.kontr_id";
		public abstract ClMapDz ZwrocDaneDz(int zwrotId, out int filiaId);
	}
}
