/*
 * Holds the SQL text for reading the POZYCJA rows of a document given by :doksp_id, with their
 * articles, VAT rates, units, warehouse documents, contractors and source positions, and declares
 * three abstract readers for subclasses to implement. The Query1 strings are fragments that form
 * one statement in this order: Query1, optional Query1A, Query1E with a filter in its {0} slot,
 * optional Query1F, then Query1G. Query2, the Query3 group and Query4 are complete statements.
 * QueryMM is a fixed, complete variant of the Query1 assembly with extra source-document columns.
 */
using System;
using System.Collections.Generic;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;

namespace SelroTro.ClSwDb.SvDb.Pozycje
{
    public abstract class SvPozycjaDokumentSpBase
    {
                /// <summary>
                /// Column list only, with no FROM clause. ILOSC here is the position's own
                /// quantity. data_WZ and skrot come from outer joins in Query1E, so they are null
                /// when the position has no warehouse document or no contractor.
                /// </summary>
                protected const string Query1 =
            "select poz_id,\n" +
            "\t\t\t\t\t\t\t\t\t art.prefiks,\n" +
            "\t\t\t\t\t\t\t\t\t art.indeks,\n" +
            "\t\t\t\t\t\t\t\t\t ART.NAZWA, \n" +
            "\t\t\t\t\t\t\t\t\t art.taryfa_celna,\n" +
            "\t\t\t\t\t\t\t\t\t ART.INDEKS_2,\n" +
            "\t\t\t\t\t\t\t\t\t ART.RODZAJ,\n" +
            "\t\t\t\t\t\t\t\t\t ART.NIEZWRACALNY,\n" +
            "\t\t\t\t\t\t\t\t\t POZ.ZMIENIONA_NAZWA,\n" +
            "\t\t\t\t\t\t\t\t\t POZ.ILOSC,\n" +
            "\t\t\t\t\t\t\t\t\t POZ.ILOSC_W_DOSTAWIE,\n" +
            "\t\t\t\t\t\t\t\t\t POZ.CENA,\n" +
            "\t\t\t\t\t\t\t\t\t POZ.KONTR_ID,\n" +
            "\t\t\t\t\t\t\t\t\t poz.rabat_procentowy,\n" +
            "\t\t\t\t\t\t\t\t\t vat.procent_vat,\n" +
            "\t\t\t\t\t\t\t\t\t vat.oznaczenie oznaczenie_vat,\n" +
            "\t\t\t\t\t\t\t\t\t ART.PKWIU, \n" +
            "\t\t\t\t\t\t\t\t\t JM.OZNACZENIE jm_oznaczenie, \n" +
            "\t\t\t\t\t\t\t\t\t d.data_wystawienia data_WZ,\n" +
            "\t\t\t\t\t\t\t\t\t k.skrot ,\n" +
            "\t\t\t\t\t\t\t\t\t MAG.LOKALIZACJA";

        /// <summary>
        /// Starts with a comma, so it must follow Query1 directly. It reads skk.kod, so Query1F
        /// must also be included or the statement fails on an unknown alias. nazwaNiemiecka is a
        /// scalar subquery for the 'DE' generic name and is null when the article has no such row
        /// or its GENID is not above zero.
        /// </summary>
        protected const string Query1A = 
            ",skk.kod kod_kraj,MAG.STREFA,jm.oznaczenie_de, (select d.GENNAZWA from   MBIZ.S_TDGENERIC d " +
            " where art.GENID=d.GENID and d.genid >0 and d.genlang = 'DE') nazwaNiemiecka ";
        /// <summary>
        /// Query1B, Query1C and Query1D are filter fragments for the {0} slot of Query1E, narrowing
        /// the join to status 'K', status 'O' or source 'F' positions.
        /// </summary>
        protected const string Query1B =                         
            " and POZ.STATUS = 'K' ";
        protected const string Query1C =                                                 
            " and POZ.STATUS = 'O' ";
        /// <summary>
        /// Each fragment begins with its own "and", so more than one can be placed in the slot side
        /// by side.
        /// </summary>
        protected const string Query1D =                                                                  
            " and POZ.ZRODLO = 'F' ";
        /// <summary>
        /// :doksp_id and the filter sit in the ON clause of the inner join with artykul, so
        /// non-matching positions are dropped just as a WHERE would drop them, and STATUS 'S'
        /// positions are always excluded. The {0} placeholder must be replaced before execution
        /// because the braces are not valid SQL. magazyn is joined on art_id alone, which can match
        /// several warehouse rows per article until Query1G narrows them.
        /// </summary>
        protected const string Query1E =                                                                   
            " from MBIZ.POZYCJA poz join " +
            " mbiz.artykul art on poz.art_id = art.art_id and poz.STATUS <> 'S' and poz.doksp_id = :doksp_id {0} " +
            "join MBIZ.S_STAWKA_VAT vat on POZ.NR_STAWKI_VAT = vat.NR_STAWKI_VAT\n" +
            "\t\t\t\t\t\t\t\tjoin MBIZ.S_JEDNOSTKA_MIARY JM on JM.NR_JEDNOSTKI_MIARY = art.NR_JEDNOSTKI_MIARY\n" +
            "\t\t\t\t\t\t\t   left outer join mbiz.dokument_mag d on poz.dokmag_id = d.dokmag_id\n" +
            "\t\t\t\t\t\t\t   left outer join  mbiz.kontrahent k on poz.kontr_id = k.kontr_id\n" +
            "\t\t\t\t\t\t\t   left outer join mbiz.magazyn mag on poz.art_id = mag.art_id  ";
        /// <summary>
        /// Needed exactly when Query1A is used. Because it is an outer join, articles without a
        /// country code are kept and get a null kod_kraj.
        /// </summary>
        protected const string Query1F =
            " left outer join mbiz.s_kod_kraj skk on art.kod_kraj_id = skk.KOD_KRAJ_ID " ;
        /// <summary>
        /// Must come last, since WHERE follows every join. Comparing mag.nr_magazynu with the
        /// position's warehouse number keeps only the magazyn row for that warehouse and drops
        /// positions that have no matching magazyn row. Rows are ordered by prefiks, then indeks.
        /// </summary>
        protected const string Query1G =
            "where POZ.NR_MAGAZYNU_POZ= mag.nr_magazynu order by art.prefiks, art.indeks";

        /// <summary>
        /// Lists the document's positions with the source position each one points to through
        /// POZYCJA_ZRODLO. pz_id is that source position and RODZAJ is the kind of the source's
        /// warehouse document. All joins are inner, so a position without a source link is absent,
        /// and a position with several links appears once per link.
        /// </summary>
        protected const string Query2 =
            "select\n" +
            "                            pozzd.poz_id,\n" +
            "                            a.prefiks,\n" +
            "                            a.indeks,\n" +
            "                            pozzd.art_id,\n" +
            "                            A.NAZWA, \n" +
                        "                            POZzd.ZMIENIONA_NAZWA,\n" +
            "                            POZzd.ILOSC,\n" +
            "                            POZzd.CENA,\n" +
            "                            vat.procent_vat,\n" +
            "                            vat.oznaczenie oznaczenie_vat,\n" +
            "                            A.PKWIU, \n" +
            "                            JM.OZNACZENIE jm_oznaczenie, \n" +
            "                            DPZ.RODZAJ,\n" +
            "                            pzr.pz_id\n" +
            "                                from\n" +
            "                                mbiz.dokument_sp zd,\n" +
            "                                mbiz.pozycja pozzd,\n" +
            "                                MBIZ.POZYCJA_ZRODLO pzr, \n" +
            "                                MBIZ.DOKUMENT_MAG dpz,\n" +
            "                                mbiz.pozycja ppz, \n" +
            "                                mbiz.artykul a, \n" +
            "                                MBIZ.S_STAWKA_VAT vat,\n" +
            "                                MBIZ.S_JEDNOSTKA_MIARY JM \n" +
            "                                    where ZD.doksp_id = POZZD.DOKSP_ID \n" +
            "                                      and a.art_id = pozzd.art_id\n" +
            "                                      and POZZD.POZ_ID = PZR.POZ_ID\n" +
            "                                      and PZR.PZ_ID = PPZ.POZ_ID \n" +
            "                                      and DPZ.DOKMAG_ID = PPZ.DOKMAG_ID\n" +
            "                                      and zd.doksp_id = :doksp_id\n" +
            "                                      and POZzd.NR_STAWKI_VAT = vat.NR_STAWKI_VAT\n" +
            "                                      and JM.NR_JEDNOSTKI_MIARY = a.NR_JEDNOSTKI_MIARY\n" +
            "\t\t\t\t\t\t\t\t\torder by a.prefiks, a.indeks";

        /// <summary>
        /// Starting from position :poz_id, it takes the status 'K' positions of the same document
        /// for article :art_id. It follows their koryg_id into POZYCJA_ZRODLO and keeps source
        /// positions whose price times the warehouse document's kurs, rounded to two places, equals
        /// :cena. For example, cena 10.00 with kurs 4.3215 gives 43.215, which rounds to 43.22, so
        /// :cena must be 43.22 to match.
        /// </summary>
        protected const string Query3A = 
            "select pozzr.dokmag_id,pozzr.poz_id \n" +
            "\t\t\t\t\t\t\t\tfrom mbiz.pozycja pozpzk,MBIZ.POZYCJA pozkor,MBIZ.POZYCJA pozzr,MBIZ.POZYCJA_ZRODLO pz,\n" +
            "                                            mbiz.dokument_mag dm \n" +
            "\t\t\t\t\t\t\t\t\twhere POZzr.POZ_ID = PZ.PZ_ID \n" +
            "\t\t\t\t\t\t\t\t\t\tand PZ.POZ_ID =  POZKOR.koryg_id\n" +
            "\t\t\t\t\t\t\t\t\t\tand POZKOR.STATUS = 'K' \n" +
            "\t\t\t\t\t\t\t\t\t\tand POZKOR.DOKSP_ID = POZPZK.DOKSP_ID\n" +
            "\t\t\t\t\t\t\t\t\t\tand pozkor.art_id = :art_id\n" +
            "\t\t\t\t\t\t\t\t\t\tand round(pozzr.cena  * dm.kurs,2) = :cena\n" +
            "\t\t\t\t\t\t\t\t\t\tand pozzr.dokmag_id = dm.dokmag_id \t\t\t\t\t\t\t\t\t\n" +
            "\t\t\t\t\t\t\t\t\t\tand POZPZK.POZ_ID = :poz_id";
        /// <summary>
        /// Uses the same article and rounded-price matching as Query3A but without the correction
        /// link. Every position of the document that holds :poz_id, for article :art_id,
        /// contributes its source rows, and the whole source POZYCJA row is returned.
        /// </summary>
        protected const string Query3B = 
            "select pozzr.* from MBIZ.DOKUMENT_MAG dm , MBIZ.POZYCJA pozwzm, MBIZ.POZYCJA_ZRODLO pzr, mbiz.dokument_sp ds, MBIZ.POZYCJA pozzr\n" +
            "\t\t\t\t\t\t\t\twhere POZWZM.DOKSP_ID = ds.doksp_id\n" +
            "\t\t\t\t\t\t\t\tand pozwzm.poz_id = PZR.POZ_ID\n" +
            "\t\t\t\t\t\t\t\tand pozzr.dokmag_id = DM.DOKMAG_ID\n" +
            "\t\t\t\t\t\t\t\tand PZR.PZ_ID = pozzr.poz_id \n" +
            "\t\t\t\t\t\t\t\tand round(pozzr.cena  * dm.kurs,2) = :cena\n" +
            "\t\t\t\t\t\t\t\tand pozwzm.art_id = :art_id \n" +
            "\t\t\t\t\t\t\t\tand DS.DOKSP_ID = (select doksp_id from MBIZ.POZYCJA where poz_id =  :poz_id)";
        /// <summary>
        /// Reads header fields of one warehouse document by its id.
        /// </summary>
        protected const string Query3C = 
            "select rodzaj,nr_fakt_dostawcy,id_tabeli_kursu, kontr_id from MBIZ.DOKUMENT_MAG where dokmag_id = :dmid";

        /// <summary>
        /// Returns price, quantity, document rate, currency symbol, supplier invoice number and
        /// warehouse document number for one position. The joins are inner, so no row comes back if
        /// the position lacks a document, a warehouse document or a currency.
        /// </summary>
        protected const string Query3D = 
            "select p.cena, p.ilosc, ds.kurs, W.SYMBOL, DS.NR_FAKT_DOSTAWCY, DM.NUMER\n" +
            "                                            from mbiz.pozycja p ,mbiz.dokument_sp ds,mbiz.dokument_mag dm, MBIZ.S_WALUTA w \n" +
            "                                                    where p.doksp_id = ds.doksp_id\n" +
            "                                                    and p.dokmag_id = dm.dokmag_id \n" +
            "                                                    and DS.NR_WALUTY = W.NR_WALUTY\n" +
            "                                                    and poz_id  = :poz_id";

        /// <summary>
        /// Lists articles and quantities from the document's positions that sit on warehouse
        /// documents of kind 'V' or 'B', tagging each row with that kind. UNION ALL keeps duplicate
        /// rows. Ordering by rodzaj first puts every 'B' row before every 'V' row.
        /// </summary>
        protected const string Query4 =
            "select \n" +
            "                    nazwa, prefiks, indeks, ilosc ,'V' rodzaj \n" +
            "                from \n" +
            "                    mbiz.dokument_mag d, mbiz.pozycja p, mbiz.artykul ar \n" +
            "                where \n" +
            "                    d.dokmag_id=p.dokmag_id \n" +
            "                and \n" +
            "                    p.doksp_id=:doksp_id \n" +
            "                and \n" +
            "                    d.rodzaj='V' \n" +
            "                and \n" +
            "                    p.art_id=ar.art_id \n" +
            "                union all\n" +
            "                select \n" +
            "                    nazwa, prefiks, indeks, ilosc, 'B' rodzaj  \n" +
            "                from \n" +
            "                    mbiz.dokument_mag d, mbiz.pozycja p, mbiz.artykul ar \n" +
            "                where \n" +
            "                    d.dokmag_id=p.dokmag_id \n" +
            "                and \n" +
            "                    p.doksp_id=:doksp_id \n" +
            "                and \n" +
            "                    d.rodzaj='B' \n" +
            "                and  \n" +
            "                    p.art_id=ar.art_id \n" +
            "                order by rodzaj,prefiks, indeks";

        /// <summary>
        /// The last parameter is optional; omitting it passes false.
        /// </summary>
        public abstract List<ClPozycjaDokumentSp> GetDocumentPositions(int dokspId, char rodzaj, bool czyParagonowa, decimal skonto, DateTime dataWystawienia, bool czyRynkowa, bool czyDokumentMm = false);
        public abstract List<ClPozycjaZeSkontem> GetOrderPositions(int dokspId, decimal skonto, DateTime dataWystawienia);
        public abstract List<ClPozycjaPrzesuniecia> GetWarehouseDocumentPositions(int dokspId);

        /// <summary>
        /// Unlike the Query1 fragments, this is a public instance field rather than a constant, and
        /// it is already complete: it fixes status 'O', excludes source 'F' and requires a non-null
        /// location. The inner join to p2 drops positions without a source link. Quantity comes
        /// from pozycja_zrodlo, so a position linked to several sources yields one row per source
        /// with that link's quantity. numer_lok_org is the source's warehouse document number.
        /// </summary>
        public string QueryMM = @"select
	Pz.poz_id,
	d.numer,
	art.prefiks,
	art.indeks,
	ART.NAZWA,
	art.taryfa_celna,
	ART.INDEKS_2,
	ART.RODZAJ,
	ART.NIEZWRACALNY,
	POZ.ZMIENIONA_NAZWA,
	pz.ilosc,
	POZ.ILOSC_W_DOSTAWIE,
	POZ.CENA,
	POZ.KONTR_ID,
	poz.rabat_procentowy,
	vat.procent_vat,
	vat.oznaczenie oznaczenie_vat,
	ART.PKWIU,
	JM.OZNACZENIE jm_oznaczenie,
	d.data_wystawienia data_WZ,
	k.skrot,
	MAG.LOKALIZACJA,
	dm2.numer as numer_lok_org
from
	MBIZ.POZYCJA poz join mbiz.artykul art on
	poz.art_id = art.art_id
	and poz.STATUS <> 'S'
	and poz.doksp_id =:doksp_id
	and POZ.STATUS = 'O'
	and POZ.ZRODLO <> 'F' join MBIZ.S_STAWKA_VAT vat on
	POZ.NR_STAWKI_VAT = vat.NR_STAWKI_VAT join MBIZ.S_JEDNOSTKA_MIARY JM on
	JM.NR_JEDNOSTKI_MIARY = art.NR_JEDNOSTKI_MIARY left outer join mbiz.dokument_mag d on
	poz.dokmag_id = d.dokmag_id left outer join mbiz.kontrahent k on
	poz.kontr_id = k.kontr_id left outer join mbiz.magazyn mag on
	poz.art_id = mag.art_id left outer join
	mbiz.pozycja_zrodlo pz on poz.poz_id=pz.poz_id join 
	mbiz.pozycja p2 on pz.pz_id=p2.poz_id left outer join
	mbiz.dokument_mag dm2 on p2.dokmag_id= dm2.dokmag_id
where
	POZ.NR_MAGAZYNU_POZ = mag.nr_magazynu and MAG.LOKALIZACJA is not null
order by
	art.prefiks,
	art.indeks";

    }
}
