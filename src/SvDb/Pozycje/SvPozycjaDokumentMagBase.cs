/*
 * Base for sources of warehouse-document positions. It holds three PostgreSQL queries with named
 * :dokmag_id or :doklp_id parameters and declares the abstract methods a subclass implements to
 * return typed position lists. SvFactory.DajPozycjaDokumentMag supplies SvPozycjaDokumentMagPg as
 * the implementation.
 */
using System.Collections.Generic;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;

namespace SelroTro.ClSwDb.SvDb.Pozycje
{
    public abstract class SvPozycjaDokumentMagBase
    {
        #region querry

        /// <summary>
        /// Reads the lines of one warehouse document (:dokmag_id) with status 'O', joined to
        /// article, VAT rate, unit and the stock row for the line's warehouse. Contractor and the
        /// source delivery document (reached through poz_id_pz, returned as dostawa) are outer
        /// joins, so lines without them still appear with nulls. The {0} after k.skrot is a format
        /// slot that must be filled before execution, for example with Query1A, and the text must
        /// contain no other braces.
        /// </summary>
        protected const string Query1 = @"select 
									poz.poz_id,
									art.prefiks,
									art.indeks,
									ART.NAZWA,
									POZ.ZMIENIONA_NAZWA,
									POZ.ILOSC,
									POZ.CENA,
									vat.procent_vat procent_vat,
									vat.oznaczenie oznaczenie_vat,
									JM.OZNACZENIE jm_oznaczenie,
									ART.NR_JEDNOSTKI_MIARY,
									ART.RODZAJ,
									ART.CENA_BAZOWA,
									ART.PKWIU,
									POZ.ART_ID,
									ART.podstawowa_cena_zbytu,
									MAG.LOKALIZACJA,
									ART.NIEZWRACALNY,
									poz.RABAT_PROCENTOWY,
									dpz.numer dostawa,
									poz.znacznik,
									k.skrot {0},
                                    ART.taryfa_celna
									from 
									MBIZ.POZYCJA poz join mbiz.artykul art on poz.art_id = art.art_id and POZ.STATUS = 'O' and poz.STATUS <> 'S' and poz.dokmag_id = :dokmag_id 
									join MBIZ.S_STAWKA_VAT vat on POZ.NR_STAWKI_VAT = vat.NR_STAWKI_VAT
									join MBIZ.S_JEDNOSTKA_MIARY JM on art.NR_JEDNOSTKI_MIARY = JM.NR_JEDNOSTKI_MIARY
									join mbiz.magazyn mag on MAG.ART_ID = POZ.ART_ID and MAG.NR_MAGAZYNU = POZ.NR_MAGAZYNU_POZ
									left outer join mbiz.kontrahent k on poz.kontr_id = k.kontr_id
									left outer join mbiz.pozycja pozpz on pozpz.poz_id=poz.poz_id_pz
									left outer join mbiz.dokument_mag dpz on pozpz.dokmag_id = dpz.dokmag_id
									order by art.prefiks, art.indeks";

        /// <summary>
        /// The leading comma makes this, once placed in Query1's slot, one more select-list column.
        /// </summary>
        protected const string Query1A = @",MAG.STREFA ";
        

        /// <summary>
        /// Reads the entries of one transport list (:doklp_id) with contractor data. The first
        /// branch takes entries tied to an issue document through magazyn_wydanie, skipping
        /// correction rows (koryg_id set). The second takes entries tied directly to a sales
        /// document (wydanie_id null), where number and date are null. UNION drops duplicates, and
        /// order by skrot sorts the combined rows.
        /// </summary>
        protected const string Query2 = @"select distinct
							 mp.pozlp_id,
							 k.kontr_id,
							 k.skrot,
							k.f_kod,
							k.f_miejscowosc,
							k.f_ulica_nr,
							k.d_kod,
							k.d_miejscowosc,
							k.d_ulica_nr,
							k.telefon,
							d.numer,
							d.data_wystawienia,
							ds.numer as numer_sp,
						  sp.nazwa sposob_platnosci,
						  mp.do_zaplaty
						  from 
						  mbiz.magazyn_wydanie mw join mbiz.dokument_mag d on d.dokmag_id = mw.dokmag_id
						  join mbiz.kontrahent k on d.kontr_id=k.kontr_id
						  join mbiz.pozycja p on p.DOKMAG_ID = d.dokmag_id  and p.status <> 'S'
						  join mbiz.magazyn_lp_pozycja mp on mp.wydanie_id=mw.wydanie_id and mp.koryg_id is null
						  join mbiz.magazyn_lista_przewozowa mlp on mp.doklp_id=mlp.doklp_id  and mlp.doklp_id =:doklp_id
						  left outer join MBIZ.dokument_sp ds on p.doksp_id=ds.doksp_id
						  left outer join MBIZ.s_sposob_platnosci sp on sp.nr_sposobu_platnosci =ds.nr_sposobu_platnosci
						  left outer join mbiz.magazyn_lp_pozycja mpkor on mp.pozlp_id=mpkor.koryg_id
							union
							select
							mp.pozlp_id,
							k.kontr_id,
							k.skrot,
							k.f_kod,
							k.f_miejscowosc,
							k.f_ulica_nr,
							k.d_kod,
							k.d_miejscowosc,
							k.d_ulica_nr,
							k.telefon,
					  null numer,
					  null data_wystawienia,
					  ds.numer as numer_sp,
					  sp.nazwa sposob_platnosci,
					  mp.do_zaplaty
					  from 
						mbiz.magazyn_lp_pozycja mp join MBIZ.dokument_sp ds on mp.doksp_id = ds.doksp_id and mp.wydanie_id is null
						join mbiz.magazyn_lista_przewozowa mlp on mp.doklp_id=mlp.doklp_id and mlp.doklp_id =:doklp_id
					  join mbiz.kontrahent k on ds.kontr_id=k.kontr_id
					 left outer join MBIZ.s_sposob_platnosci sp on ds.nr_sposobu_platnosci=sp.nr_sposobu_platnosci
					  order by skrot";

        /// <summary>
        /// Reads the correction rows on list :doklp_id. Each mpkor points through koryg_id to a
        /// corrected entry mp, and that entry's issue document must be of kind 'W' and not status
        /// 'S'. Only mpkor is tied to the list; mp may sit on another list.
        /// </summary>
        protected const string Query3 =
                        @"select 
								  mpkor.pozlp_id,
								  mpkor.do_zaplaty,
								  mpkor.do_zaplaty_przed,
								  d.numer,
									k.kontr_id,
								 k.skrot
								  from 
								  mbiz.magazyn_wydanie mw,
								  mbiz.dokument_mag d,
								  mbiz.magazyn_lp_pozycja mp,
								  mbiz.magazyn_lp_pozycja mpkor,
								  mbiz.magazyn_lista_przewozowa mlp,
								  mbiz.kontrahent k
								  where  
								  d.dokmag_id = mw.dokmag_id
								  and mp.wydanie_id=mw.wydanie_id
								  and mpkor.doklp_id=mlp.doklp_id
								  and mpkor.koryg_id = mp.pozlp_id
								  and mlp.doklp_id =:doklp_id 
								  and d.Status <> 'S'
          						  and d.rodzaj='W'
							     and d.kontr_id =k.kontr_id";

        #endregion

        public abstract List<ClPozycjaLpkRyn> ZwrocPozycjeDlaDokMagLpkRynek(int doklpId);
        public abstract List<ClPozycjaLpRyn> ZwrocPozycjeDlaDokMagLpRynek(int doklpId);

        public abstract List<ClPozycjaDokumentMag> ZwrocPozycjeDlaDokMag(int dokmagId, decimal skonto,
            System.DateTime dataWystawienia, bool czyParagonowa, bool czyRynek, bool czyCenyDetaliczneZamiast = false, decimal kurs = 1,
            bool czyNoweObliczniaPz = false);
    }
}
