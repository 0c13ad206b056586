/*
 * Defines the PostgreSQL-style query for one tax-free form and the abstract reader that maps it
 * into ClMapTaxFree.
 */
using SelroTro.ClSwDb.Mapowanie;
namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public abstract class SvTaxFreeBase
	{
		/// <summary>
		/// All joins are inner joins. A form appears only if its sales document has rodzaj 'G' and
		/// status 'W' and both its branch and its tax-free customer exist. Otherwise no row is
		/// returned. Aliases keep the branch and customer address columns apart.
		/// </summary>
		protected const string Query = "SELECT \n\t\t\t        tf.tf_Id,\n\t\t\t        tf.numer AS numer_taxfree,\n\t\t\t        tf.tf_kontr_id,\n\t\t\t        tf.doksp_id,\n\t\t\t        sf.kod AS filia_kod,\n\t\t\t        sf.miasto AS filia_miasto,\n\t\t\t        sf.ulica AS filia_ulica,\n\t\t\t        tfk.nazwisko,\n\t\t\t        tfk.imie,\n\t\t\t        tfk.panstwo,\n\t\t\t        tfk.kod AS kontr_kod,\n\t\t\t        tfk.miasto AS kontr_miasto,\n\t\t\t        tfk.ulica AS kontr_ulica,\t\t\t  \n\t\t\t        TF.data_wystawienia,\n\t\t\t        ds.numer as numer_paragonu,\n\t\t\t        tfk.nr_paszportu,\n\t\t\t        tf.data_wydruku,\n\t\t\t        tf.wydruk \n\t\t\t    FROM\n\t\t\t        mbiz.taxfree tf JOIN mbiz.dokument_sp ds ON \n\t\t\t\t    tf.doksp_id = ds.doksp_id and \n\t\t\t\t    ds.rodzaj = 'G' \n\t\t\t\t    and ds.status = 'W'\n\t\t\t    JOIN mbiz.S_Filia sf ON \n\t\t\t\t    sf.filia_id = tf.filia_id\t\t\t  \t\t\t\t \n\t\t\t    JOIN mbiz.taxfreekontrahent tfk ON tf.tf_kontr_id = tfk.tf_kontr_id \n\t\t\t    WHERE\n                    tf.tf_id = :tf_id";
		public abstract ClMapTaxFree ZwrocTaxFree(int tfId);
	}
}
