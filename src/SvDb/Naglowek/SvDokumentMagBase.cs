/*
 * Declares the shared SQL for reading the header of a warehouse document, together with the
 * contract that database-specific subclasses implement to turn it into a ClDaneDokumentMag. The
 * main query is a format template; its {0} slot takes one of two route-code fragments, so the
 * trasa_kod column comes either from the document or from its contractor. Query8 reads a single
 * settings column.
 */
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;
namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public abstract class SvDokumentMagBase
	{
		/// <summary>
		/// The id and kind filter sits in the join to the currency table, so a document without a
		/// matching currency returns no row. Contractor, user and release data are outer-joined and
		/// come back empty when missing. Only releases with status '1' or '0' are joined.
		/// </summary>
		protected const string Query = "select\n\t\t\t\t\td.numer,\n\t\t\t\t\td.data_wprowadzenia, \n\t\t\t\t\tD.DATA_WYSTAWIENIA,\n\t\t\t\t\td.skonto,\n\t\t\t\t\td.uwagi, \n\t\t\t\t\td.drukowanie_uwag,\n\t\t\t\t\td.NR_DOK_POWIAZANEGO,\n\t\t\t\t\td.nr_magazynu,\n\t\t\t\t\td.kontr_id,\n\t\t\t\t\tkon.f_nazwa, \n\t\t\t\t\tkon.f_kod, \n\t\t\t\t\tkon.f_miejscowosc,\n\t\t\t\t\tkon.f_ulica_nr, \n\t\t\t\t\tkon.nip, \n\t\t\t\t\tkon.fiks, \n\t\t\t\t\tkon.skrot,\n\t\t\t\t\td.nr_fakt_dostawcy,\n\t\t\t\t\tsposob_przelicz,\n\t\t\t\t\tUZ.NAZWISKO_IMIE, \n\t\t\t\t\tmagwyd.kod_mag,\n\t\t\t\t\tmagwyd.kod_sp, {0} wal.symbol,\n\t\t\t\t\td.kurs,\n\t\t\t\t\td.netto + d.vat brutto,\n\t\t\t\t\tKON.ADRES_DOSTAWY_NA_WZ,\n\t\t\t\t\tKON.D_MIEJSCOWOSC,\n\t\t\t\t\tKON.D_KOD,\n\t\t\t\t\tKON.D_ULICA_NR,\n\t\t\t\t\td.znacznik_mag\n\t\t\t\t\tfrom  \n\t\t\t\t\tmbiz.dokument_mag d JOIN mbiz.s_waluta wal on wal.nr_waluty = d.nr_waluty and d.dokmag_id = :dokmagId and d.rodzaj = :rodzaj \n\t\t\t\t\tleft outer join mbiz.kontrahent kon on D.KONTR_ID = kon.kontr_id\n\t\t\t\t\tleft outer join MBIZ.UZYTKOWNIK UZ on d.UZYT_ID = UZ.UZYT_ID\n\t\t\t\t\tleft outer join mbiz.magazyn_wydanie magwyd on d.dokmag_id = magwyd.dokmag_id and magwyd.status in ('1', '0')";
		/// <summary>
		/// Both route fragments end with a comma because {0} sits just before wal.symbol in the
		/// select list. Each exposes its column under the same alias, trasa_kod.
		/// </summary>
		protected const string QueryPart1 = " d.trasa_odbior trasa_kod, ";
		protected const string QueryPart2 = " kon.trasa_kod trasa_kod, ";
		protected const string Query8 = "select zmiana_obliczen_pz_w_pln_dataod from mbiz.ustawienia";
		public abstract ClDaneDokumentMag ZwrocDaneDokMagNaglowek(int dokmagId, char rodzaj, bool czyTrasaZDokMag);
	}
}
