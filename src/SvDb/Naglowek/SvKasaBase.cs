/*
 * Holds the SQL text for cash documents, inter-cash protocols and closed cash reports, and
 * declares the three methods that read them. SvKasaPg runs these constants on PostgreSQL.
 */
using Devart.Data.PostgreSql;
using SelroTro.ClSwDb.Mapowanie;

namespace SelroTro.ClSwDb.SvDb.Naglowek
{
    public abstract class SvKasaBase
    {
        /// <summary>
        /// Reads only documents with STATUS_DOK 'W'. The contractor is left-outer-joined, so its
        /// columns can be NULL for a document with no contractor.
        /// </summary>
        protected const string Query1 = @"select KD.DATA_WYSTAWIENIA, UZ.NAZWISKO_IMIE, KR.NUMER rap_numer, 
									KD.NUMER dok_numer, KD.DOK_ID, KON.NAZWA, KON.MIEJSCOWOSC, KON.KOD, ULICA_NR 
									from 
									MBIZ.KASA_DOKUMENT KD join MBIZ.KASA_RAPORT KR on  KD.RAP_ID = KR.RAP_ID and KD.DOK_ID = :dok_id and KD.STATUS_DOK = 'W'
									join MBIZ.UZYTKOWNIK UZ on KD.UZYT_ID = UZ.UZYT_ID 
									 left outer join MBIZ.KONTRAHENT KON on KD.KONTR_ID = KON.KONTR_ID";

        /// <summary>
        /// Returns the same column names and order as Query3, so one reader mapping serves both.
        /// kwota_fakt is fixed at 0 here, and opis comes from kasa_pozycja. Because of that join, a
        /// document with several positions yields several rows, and SvKasaPg reads only the first.
        /// </summary>
        protected const string Query2 = @"select k.data data_wystawienia,k.numer,k.wartosc kwota,0 kwota_fakt, kwz.nazwa z_kasy,kwd.nazwa do_kasy, 
                            kpoz.opis, uzytz.nazwisko_imie as niz, uzytd.nazwisko_imie as nid 
                        from 
                        MBIZ.kasa_protokol_kasa k,
                        MBIZ.kasa_dokument kdz,
                        MBIZ.kasa_dokument kdd,
                        MBIZ.kasa_raport_wewnetrzny rz,
                        MBIZ.kasa_raport_wewnetrzny rd,
                        mbiz.kasa_wewnetrzna kwz,
                        mbiz.kasa_wewnetrzna kwd, 
                        mbiz.kasa_pozycja kpoz, 
                        mbiz.uzytkownik uzytz,  
                        mbiz.uzytkownik uzytd  
                        where  k.prot_id=:prot_id
                        and k.dok_zrodlo_id = kdz.dok_id
                        and k.dok_docelowo_id =kdd.dok_id
                        and kdz.rapwew_id = rz.rapwew_id
                        and kdd.rapwew_id = rd.rapwew_id 
                        and rz.kasawew_id = kwz.kasa_id 
                        and rd.kasawew_id = kwd.kasa_id  
                        and kdz.dok_id = kpoz.dok_id  
                        and uzytz.uzyt_id = rz.uzyt_id  
                        and uzytd.uzyt_id = rd.uzyt_id";
        /// <summary>
        /// Protocol between two internal reports. kwota is the computed value, kwota_fakt is the
        /// stated value, and opis is always an empty string.
        /// </summary>
        protected const string Query3 = @"select k.data data_wystawienia,k.numer,k.wartosc_wyliczona kwota, k.wartosc_stwierdzona kwota_fakt, kwz.nazwa z_kasy, 
                            kwd.nazwa do_kasy,'' opis, uzytz.nazwisko_imie as niz, uzytd.nazwisko_imie as nid 
                        from
                        MBIZ.kasa_protokol_raport k,
                        MBIZ.kasa_raport_wewnetrzny rz,
                        MBIZ.kasa_raport_wewnetrzny rd,
                        mbiz.kasa_wewnetrzna kwz,
                        mbiz.kasa_wewnetrzna kwd, 
                        mbiz.uzytkownik uzytz, 
                        mbiz.uzytkownik uzytd 
                        where k.prot_id=:prot_id
                        and k.raport_docelowo_id=rd.rapwew_id
                        and k.raport_zrodlo_id =rz.rapwew_id 
                        and rd.kasawew_id = kwd.kasa_id 
                        and rz.kasawew_id = kwz.kasa_id 
                        and uzytz.uzyt_id = rz.uzyt_id  
                        and uzytd.uzyt_id = rd.uzyt_id";

        /// <summary>
        /// Matches only reports in state 'Z', joined to the branch through KASA_ID.
        /// </summary>
        protected const string Query4 = @"select KR.DATA_OTWARCIA,KR.DATA_ZAMKNIECIA,KR.WART_OTWARCIA,KR.WART_ZAMKNIECIA,KR.NUMER,F.NAZWA,F.SKROT,F.ULICA,F.KOD,F.MIASTO,F.NR_TELEFONU,F.NIP, F.FAX
                        from mbiz.kasa_raport kr,mbiz.s_filia f
                        where KR.KASA_ID=F.KASA_ID 
                        and kr.stan='Z' 
                        and KR.RAP_ID=:RAP_ID";

        /// <summary>
        /// Header of a single cash document, looked up by its id.
        /// </summary>
        public abstract ClMapKwMapKp ZwrocDaneKw(int dokId);
        
        /// <summary>
        /// The flag selects Query2 or Query3 for the given protocol id.
        /// </summary>
        public abstract ClMapU1U2 ZwrocDaneU1_U2(int protId, bool czyMiedzykasowe);

        /// <summary>
        /// Header of a closed cash report together with its branch data.
        /// </summary>
        public abstract ClMapU ZwrocDaneU(int rapId);

    
    }
}
