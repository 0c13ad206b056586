/*
 * Holds the SQL for fiscal receipt printing and the contract for turning a sales document into
 * receipt lines.
 */
namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public abstract class SvPgFiskalnyBase
	{
		/// <summary>
		/// Positions of sales document :doksp_id with status 'O', with article name and codes, VAT
		/// rate, fiscal codes and unit symbol.
		/// </summary>
		protected const string Query =
		@"select poz_id, ART.NAZWA, ART.PREFIKS, ART.INDEKS, 
						POZ.ILOSC,POZ.CENA, POZ.WARTOSC_VAT, 
						vat.procent_vat, vat.FISK_CHAR, vat.FISK_INT,
						JM.OZNACZENIE jm_oznaczenie, poz.ZMIENIONA_NAZWA,poz.rabat_procentowy 
						from MBIZ.POZYCJA poz,mbiz.artykul art,MBIZ.S_STAWKA_VAT vat,
						MBIZ.S_JEDNOSTKA_MIARY JM 
						where poz.art_id = art.art_id 
						and POZ.NR_STAWKI_VAT = vat.NR_STAWKI_VAT 
						and POZ.STATUS = 'O' 
						and poz.doksp_id = :doksp_id 
						and JM.NR_JEDNOSTKI_MIARY = art.NR_JEDNOSTKI_MIARY";

		/// <summary>
		/// Document number and SKONTO for one sales document.
		/// </summary>
		protected const string Query1 =
		@"select NUMER, SKONTO  from MBIZ.DOKUMENT_SP where DOKSP_ID = :doksp_id";

		/// <summary>
		/// Returns the receipt lines and passes the document number back through numerDokumentu.
		/// </summary>
		public abstract string[] PobierzDaneDoWykukuFiskalnego(int dokspId, out string numerDokumentu);
	}
}
