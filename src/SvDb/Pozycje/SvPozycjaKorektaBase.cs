/*
 * Holds the SQL used by correction-position readers and declares three reads that implementations
 * must provide: the positions of one correction, the documents of a collective correction, and a
 * DataTable for one document id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelroTro.ClSwDb.Mapowanie.ObiektyPozycjaDB;

#nullable disable
namespace SelroTro.ClSwDb.SvDb.Pozycje;

public abstract class SvPozycjaKorektaBase
{
    /// <summary>
    /// The {0} placeholder must be filled with string.Format before the query runs. Passing Query1A
    /// adds its extra columns, while an empty string keeps the base set. Only positions of
    /// :doksp_id with status 'K' come back, ordered by prefiks and then indeks.
    /// </summary>
    protected const string Query1 = "select \n\t\t\t\t\t\t\t\t\tpoz_id,art.prefiks,art.indeks,ART.NAZWA, \n\t\t\t\t\t\t\t\t\tPOZ.ZMIENIONA_NAZWA,POZ.ILOSC,POZ.CENA, \n\t\t\t\t\t\t\t\t\tvat.procent_vat, vat.oznaczenie oznaczenie_vat, ART.PKWIU, \n\t\t\t\t\t\t\t\t\tJM.OZNACZENIE jm_oznaczenie, ART.RODZAJ , poz.koryg_id,\n\t\t\t\t\t\t\t\t\tPOZ.WARTOSC_VAT,POZ.RABAT_PROCENTOWY,poz.cena_przed,poz.ilosc_przed {0}\n\t\t\t\t\t\t\t\t\tfrom \n\t\t\t\t\t\t\t\t\tMBIZ.POZYCJA poz,\n\t\t\t\t\t\t\t\t\tmbiz.artykul art,\n\t\t\t\t\t\t\t\t\tMBIZ.S_STAWKA_VAT vat,\n\t\t\t\t\t\t\t\t\tMBIZ.S_JEDNOSTKA_MIARY JM\n\t\t\t\t\t\t\t\t\twhere poz.art_id = art.art_id \n\t\t\t\t\t\t\t\t\tand POZ.NR_STAWKI_VAT = vat.NR_STAWKI_VAT \n\t\t\t\t\t\t\t\t\tand  poz.doksp_id = :doksp_id\n\t\t\t\t\t\t\t\t\tand JM.NR_JEDNOSTKI_MIARY = art.NR_JEDNOSTKI_MIARY \n\t\t\t\t\t\t\t\t\tand poz.STATUS <> 'S' \n\t\t\t\t\t\t\t\t\tand  poz.status='K'\n\t\t\t\t\t\t\t\t\torder by art.prefiks,art.indeks";
    /// <summary>
    /// Uses the aliases art and jm, so it is valid only when spliced into Query1. The subquery
    /// yields null when GENID is not above zero or there is no 'DE' entry, and it must return at
    /// most one row.
    /// </summary>
    protected const string Query1A = ",jm.oznaczenie_de,(select d.GENNAZWA from   MBIZ.S_TDGENERIC d  where art.GENID=d.GENID and d.genid >0 and d.genlang = 'DE') nazwaNiemiecka";
    /// <summary>
    /// The inner select takes the documents of :zbiorcze_id. Each one is outer-joined to the
    /// document named by its ID_POWIAZANEGO and to that document's TABELA_KURSOW row, so a document
    /// with a missing link still appears, with null dokfa and tk columns.
    /// </summary>
    protected const string Query2 = "select\n\t\t\t\t\t\tDOK.DOKSP_ID,\n                        DOKFA.NUMER,\n                        DOK.NUMER numer_kor,\n                        DOKFA.DATA_WYSTAWIENIA,\n                        DOKFa.KURS,\n                        TK.NUMER_TABELI,\n                        dok.TYTUL_KOREKTY,\n                        dokfa.skonto,\n                        DOKFA.DATA_TRANSAKCJI,\n                        dokfa.doksp_id dokfa_id, \n                        TK.DATA_PUBLIKACJI\n                        from\n                        (SELECT * FROM mbiz.dokument_sp WHERE ZBIORCZA_ID =:zbiorcze_id) dok \n                        LEFT OUTER JOIN MBIZ.DOKUMENT_SP dokfa ON DOKFA.DOKSP_ID = DOK.ID_POWIAZANEGO\n                        LEFT OUTER JOIN mbiz.TABELA_KURSOW tk ON  DOKFA.ID_TABELI_KURSU=TK.ID_TABELI                         \n                        order by dokfa_id";
    /// <summary>
    /// Sums NETTO plus VAT of RODZAJ 'K' documents linked to :id_powiazanego, one row per
    /// KOREKTA_ZBIORCZA number. Documents with no matching KOREKTA_ZBIORCZA row are grouped under a
    /// null NUMER.
    /// </summary>
    protected const string Query3 = "SELECT K.NUMER,\n                                 sum(DS.NETTO+DS.VAT) brutto\n                                 from \n                                 dokument_sp ds left outer join KOREKTA_ZBIORCZA k on DS.ZBIORCZA_ID = K.ZBIORCZA_ID\n                                 where ds.ID_POWIAZANEGO=:id_powiazanego and DS.RODZAJ ='K'\n                                 group by k.numer";
    public abstract List<ClPozycjaFk> ZwrocPozycjeDlaDokSpKor(int dokspId, decimal skonto, DateTime dataWystawienia, bool czyParagonowa, bool czyRynek);
    public abstract List<ClPozycjaFkz> ZwrocDaneDoFkz(int zbiorczeId, bool czyRynek, out List<string> tytulKorektyList);
    public abstract DataTable PobierzFkzZeSkontemTerminowym(int dokspId);
}
