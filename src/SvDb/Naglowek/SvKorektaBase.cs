/*
 * Declares the header query for a collective correction and the method that subclasses use to
 * return it as ClDaneDokumentSp. The query starts from mbiz.korekta_zbiorcza selected by
 * :zbiorcza_id. Currency and payment method are inner joins, so a correction missing either yields
 * no row. Customer, factor and user are outer joins whose columns come back NULL when absent.
 */
using System.Linq;
using SelroTro.ClSwDb.Mapowanie.ObiektyDB;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
	public abstract class SvKorektaBase
	{
/// <summary>
/// The :zbiorcza_id condition sits in the first inner join's ON clause, where it filters just like
/// a WHERE. SP.NAZWA is returned as sp_nazwa and FAK.UWAGI as faktor, which keeps them apart from
/// the correction's own nazwa and uwagi columns.
/// </summary>
protected const string Query = @"select  
                                            kz.numer,
                                            kz.data_wystawienia,
                                            kz.netto,
                                            kz.vat,
                                            SP.NAZWA sp_nazwa,
                                            kz.termin_platnosci,
                                            kz.uwagi,
                                            kz.drukowanie_uwag, 
                                            FAK.UWAGI faktor, 
                                            kz.STAN_WYDRUKOWANIA,
                                            kon.nazwa,
                                            kon.f_nazwa,
                                            kon.f_kod,
                                            kon.f_miejscowosc, 
                                            kon.f_ulica_nr, 
                                            kon.nip,
                                            UZ.NAZWISKO_IMIE,
                                            kon.fiks,
                                            kon.skrot, 
                                          	kon.nr_zr,
                                          	kon.nr_dostawcy,
                                            kz.filia_id, 
                                            kon.kontr_id,
                                            WAL.SYMBOL,
                                            kon.trasa_kod,
                                            kon.rodzaj_kraj,
                                            kz.nr_waluty 
                                            from 
                                            mbiz.korekta_zbiorcza kz join MBIZ.S_WALUTA wal on kz.NR_WALUTY = WAL.NR_WALUTY and kz.zbiorcza_id = :zbiorcza_id 
                                            join MBIZ.S_SPOSOB_PLATNOSCI sp on kz.NR_SPOSOBU_PLATNOSCI = SP.NR_SPOSOBU_PLATNOSCI
                                            left outer join mbiz.kontrahent kon on kz.KONTR_ID = kon.kontr_id
                                            left outer join MBIZ.S_FAKTOR fak on kz.NR_FAKTORA = FAK.NR_FAKTORA
                                            left outer join MBIZ.UZYTKOWNIK UZ on  kz.UZYT_ID = UZ.UZYT_ID";
		/// <summary>
		/// Takes the ID bound to :zbiorcza_id in Query.
		/// </summary>
		public abstract ClDaneDokumentSp ZwrocDaneDokFkzNaglowek(int zbiorczaId);
	}
}
