-- Schema mbiz: the tables, columns and sequences that the library's SQL uses, in their plainest form.
-- app_wersja is left out: SvWersja.StrukturaBazy creates it.
CREATE SCHEMA mbiz;
SET search_path TO mbiz;
CREATE SEQUENCE seq_log_bledow;
CREATE SEQUENCE seq_log_bledow_autor;
CREATE SEQUENCE seq_szablon;
CREATE SEQUENCE seq_szablon_wersja;

CREATE TABLE s_waluta (
    nr_waluty numeric(10) PRIMARY KEY,
    symbol varchar
);

CREATE TABLE s_sposob_platnosci (
    nr_sposobu_platnosci numeric(10) PRIMARY KEY,
    nazwa varchar,
    gotowka char(1),
    wydruk_terminu_platnosci char(1)
);

CREATE TABLE s_faktor (
    nr_faktora numeric(10) PRIMARY KEY,
    uwagi varchar
);

CREATE TABLE tabela_kursow (
    id_tabeli numeric(10) PRIMARY KEY,
    numer_tabeli varchar,
    data_publikacji timestamp,
    data_obowiazywania timestamp
);

CREATE TABLE s_stawka_vat (
    nr_stawki_vat numeric(10) PRIMARY KEY,
    procent_vat numeric,
    oznaczenie varchar,
    fisk_char varchar NOT NULL DEFAULT '',
    fisk_int numeric(10)
);

CREATE TABLE s_jednostka_miary (
    nr_jednostki_miary numeric(10) PRIMARY KEY,
    oznaczenie varchar NOT NULL DEFAULT '',
    oznaczenie_de varchar
);

CREATE TABLE s_tdgeneric (
    genid numeric(10),
    genlang varchar,
    gennazwa varchar
);

CREATE TABLE s_kod_kraj (
    kod_kraj_id numeric(10) PRIMARY KEY,
    kod varchar
);

CREATE TABLE s_trasa (
    tr_id numeric(10) PRIMARY KEY,
    symbol varchar
);

CREATE TABLE s_adnotacja (
    adn_id numeric(10) PRIMARY KEY,
    tekst varchar,
    nr_waluty numeric(10)
);

CREATE TABLE s_filia (
    filia_id numeric(10) PRIMARY KEY,
    nazwa varchar NOT NULL DEFAULT '',
    skrot varchar,
    ulica varchar NOT NULL DEFAULT '',
    kod varchar NOT NULL DEFAULT '',
    miasto varchar NOT NULL DEFAULT '',
    nip varchar NOT NULL DEFAULT '',
    nr_telefonu varchar,
    fax varchar,
    email varchar,
    www varchar,
    bank varchar,
    rachunek varchar,
    info_punkt varchar,
    centrala char(1),
    kasa_id numeric(10)
);

CREATE TABLE uzytkownik (
    uzyt_id numeric(10) PRIMARY KEY,
    nazwisko_imie varchar
);

CREATE TABLE kontrahent (
    kontr_id numeric(10) PRIMARY KEY,
    nazwa varchar,
    skrot varchar,
    fiks varchar,
    nip varchar,
    nipx varchar,
    f_nazwa varchar,
    f_kod varchar,
    f_miejscowosc varchar,
    f_ulica_nr varchar,
    f_panstwo varchar,
    kod varchar,
    miejscowosc varchar,
    ulica_nr varchar,
    panstwo varchar,
    telefon varchar,
    adres_dostawy_na_wz char(1),
    d_kod varchar,
    d_miejscowosc varchar,
    d_ulica_nr varchar,
    trasa_kod varchar,
    rodzaj_kraj char(1),
    nr_zr varchar,
    nr_dostawcy varchar,
    nr_faktora numeric(10),
    nr_sposobu_platnosci numeric(10)
);

CREATE TABLE kontrahent_hist (
    kontr_id numeric(10),
    data_do timestamp,
    f_nazwa varchar,
    f_kod varchar,
    f_miejscowosc varchar,
    f_ulica_nr varchar,
    nip varchar
);

CREATE TABLE kontr_odbiorca (
    kontr_id numeric(10),
    o_nazwa varchar,
    o_kod varchar,
    o_miejscowosc varchar,
    o_ulica_nr varchar
);

CREATE TABLE artykul (
    art_id numeric(10) PRIMARY KEY,
    prefiks varchar NOT NULL DEFAULT '',
    indeks varchar NOT NULL DEFAULT '',
    indeks_2 varchar,
    nazwa varchar NOT NULL DEFAULT '',
    opis varchar,
    rodzaj char(1),
    nr_jednostki_miary numeric(10),
    nr_stawki_vat numeric(10),
    cena_bazowa numeric,
    podstawowa_cena_zbytu numeric,
    pkwiu varchar,
    niezwracalny char(1),
    taryfa_celna varchar,
    genid numeric(10),
    kod_kraj_id numeric(10),
    nr_motonet varchar
);

CREATE TABLE magazyn (
    art_id numeric(10),
    nr_magazynu numeric(10),
    lokalizacja varchar,
    strefa varchar
);

CREATE TABLE dokument_mag (
    dokmag_id numeric(10) PRIMARY KEY,
    rodzaj char(1),
    numer varchar,
    data_wprowadzenia timestamp,
    data_wystawienia timestamp,
    skonto numeric,
    kurs numeric,
    netto numeric,
    vat numeric,
    uwagi varchar,
    drukowanie_uwag char(1),
    nr_dok_powiazanego varchar,
    nr_magazynu numeric(10),
    kontr_id numeric(10),
    uzyt_id numeric(10),
    nr_waluty numeric(10),
    nr_fakt_dostawcy varchar,
    sposob_przelicz char(1),
    trasa_odbior varchar,
    znacznik_mag numeric(10),
    status char(1),
    nr_zlecenia varchar,
    id_tabeli_kursu numeric(10)
);

CREATE TABLE magazyn_wydanie (
    wydanie_id numeric(10) PRIMARY KEY,
    dokmag_id numeric(10),
    status char(1),
    kod_mag varchar,
    kod_sp varchar
);

CREATE TABLE magazyn_lista_przewozowa (
    doklp_id numeric(10) PRIMARY KEY,
    numer varchar,
    data_utworzenia timestamp,
    tr_id numeric(10),
    uwagi varchar
);

CREATE TABLE magazyn_lp_pozycja (
    pozlp_id numeric(10) PRIMARY KEY,
    doklp_id numeric(10),
    koryg_id numeric(10),
    wydanie_id numeric(10),
    doksp_id numeric(10),
    do_zaplaty numeric,
    do_zaplaty_przed numeric
);

CREATE TABLE magazyn_zwrot (
    zwrot_id numeric(10) PRIMARY KEY,
    numer varchar,
    kod varchar,
    filia_id numeric(10),
    kontr_id numeric(10)
);

CREATE TABLE magazyn_zwrot_poz (
    zwrot_id numeric(10),
    art_id numeric(10),
    ilosc numeric
);

CREATE TABLE dokument_sp (
    doksp_id numeric(10) PRIMARY KEY,
    rodzaj char(1),
    podtyp varchar,
    status char(1),
    numer varchar NOT NULL DEFAULT '',
    numerksef varchar,
    data_wystawienia timestamp,
    data_wprowadzenia timestamp,
    data_transakcji timestamp,
    termin_platnosci timestamp,
    kurs numeric,
    skonto numeric,
    netto numeric,
    vat numeric,
    id_powiazanego numeric(10),
    zbiorcza_id numeric(10),
    uwagi varchar,
    drukowanie_uwag char(1),
    znacznik numeric(10),
    tytul_korekty_id numeric(10),
    tytul_korekty varchar,
    stan_wydrukowania char(1),
    filia_id numeric(10),
    nr_fakt_dostawcy varchar,
    sposob_przelicz char(1),
    nr_waluty numeric(10),
    kontr_id numeric(10),
    uzyt_id numeric(10),
    nr_sposobu_platnosci numeric(10),
    nr_faktora numeric(10),
    id_tabeli_kursu numeric(10)
);

CREATE TABLE pozycja (
    poz_id numeric(10) PRIMARY KEY,
    doksp_id numeric(10),
    dokmag_id numeric(10),
    art_id numeric(10),
    kontr_id numeric(10),
    status char(1),
    zrodlo char(1),
    ilosc numeric,
    ilosc_w_dostawie numeric,
    ilosc_przed numeric,
    cena numeric,
    cena_przed numeric,
    rabat_procentowy numeric,
    wartosc_vat numeric,
    wartosc_brutto numeric,
    nr_stawki_vat numeric(10),
    zmieniona_nazwa varchar,
    nr_magazynu_poz numeric(10),
    poz_id_pz numeric(10),
    koryg_id numeric(10),
    reg_id numeric(10),
    znacznik numeric(10)
);

CREATE TABLE pozycja_zrodlo (
    poz_id numeric(10),
    pz_id numeric(10),
    ilosc numeric
);

CREATE TABLE dokument_tabela_vat (
    doksp_id numeric(10),
    kurs numeric,
    netto_wal numeric,
    vat_wal numeric,
    brutto_wal numeric,
    netto_pln numeric,
    vat_pln numeric,
    brutto_pln numeric
);

CREATE TABLE wierzytelnosc (
    doksp_id numeric(10),
    wartoscpln numeric,
    splacona_kwota_pln numeric,
    splacona char(1)
);

CREATE TABLE korekta_zbiorcza (
    zbiorcza_id numeric(10) PRIMARY KEY,
    numer varchar,
    data_wystawienia timestamp,
    termin_platnosci timestamp,
    netto numeric,
    vat numeric,
    uwagi varchar,
    drukowanie_uwag char(1),
    stan_wydrukowania char(1),
    filia_id numeric(10),
    nr_waluty numeric(10),
    nr_sposobu_platnosci numeric(10),
    nr_faktora numeric(10),
    kontr_id numeric(10),
    uzyt_id numeric(10)
);

CREATE TABLE faktura_bonus_zalacznik (
    doksp_id numeric(10),
    zalacznik varchar
);

CREATE TABLE adnotacja (
    adn_id numeric(10),
    dokmag_id numeric(10),
    doksp_id numeric(10)
);

CREATE TABLE kolejka_ksef (
    doksp_id numeric(10),
    status char(1),
    fa_url varchar
);

CREATE TABLE nota_rekl (
    nota_id numeric(10) PRIMARY KEY,
    numer varchar,
    data_wystawienia timestamp,
    tresc varchar,
    wartosc numeric,
    kontr_id numeric(10),
    nr_waluty numeric(10),
    uzyt_id numeric(10)
);

CREATE TABLE nota_kaucyjna (
    nota_id numeric(10) PRIMARY KEY,
    numer varchar,
    numer_noty_dostawcy varchar,
    rodzaj char(1),
    wartosc numeric,
    data_wystawienia timestamp,
    doksp_id numeric(10),
    nr_sposobu_platnosci numeric(10)
);

CREATE TABLE nota_pozycja (
    poz_id numeric(10),
    nota_o_id numeric(10),
    nota_u_id numeric(10),
    kwota numeric
);

CREATE TABLE kasa_raport (
    rap_id numeric(10) PRIMARY KEY,
    kasa_id numeric(10),
    numer varchar,
    stan char(1),
    data_otwarcia timestamp,
    data_zamkniecia timestamp,
    wart_otwarcia numeric,
    wart_zamkniecia numeric
);

CREATE TABLE kasa_dokument (
    dok_id numeric(10) PRIMARY KEY,
    rap_id numeric(10),
    rapwew_id numeric(10),
    numer varchar,
    rodzaj char(1),
    data_wystawienia timestamp,
    wartosc numeric,
    status_dok char(1),
    uzyt_id numeric(10),
    kontr_id numeric(10)
);

CREATE TABLE kasa_pozycja (
    dok_id numeric(10),
    opis varchar,
    wartosc numeric,
    status_poz char(1)
);

CREATE TABLE kasa_wewnetrzna (
    kasa_id numeric(10) PRIMARY KEY,
    nazwa varchar
);

CREATE TABLE kasa_raport_wewnetrzny (
    rapwew_id numeric(10) PRIMARY KEY,
    kasawew_id numeric(10),
    uzyt_id numeric(10)
);

CREATE TABLE kasa_protokol_kasa (
    prot_id numeric(10) PRIMARY KEY,
    data timestamp,
    numer varchar,
    wartosc numeric,
    dok_zrodlo_id numeric(10),
    dok_docelowo_id numeric(10)
);

CREATE TABLE kasa_protokol_raport (
    prot_id numeric(10) PRIMARY KEY,
    data timestamp,
    numer varchar,
    wartosc_wyliczona numeric,
    wartosc_stwierdzona numeric,
    raport_zrodlo_id numeric(10),
    raport_docelowo_id numeric(10)
);

CREATE TABLE reklamacje (
    rekl_id numeric(10) PRIMARY KEY,
    numer_reklamacji varchar,
    kodkreskowy varchar,
    marka varchar,
    model varchar,
    rok_produkcji numeric(4),
    numer_nadwozia varchar,
    numer_silnika varchar,
    numer_fabryczny varchar,
    czy_montowane char(1),
    montaz_warsztat varchar,
    montaz_adres varchar,
    montaz_data timestamp,
    montaz_stan_licznika numeric,
    demontaz_warsztat varchar,
    demontaz_adres varchar,
    demontaz_data timestamp,
    demontaz_stan_licznika numeric,
    opis_wady varchar,
    wykrycie_wady varchar,
    uwagi varchar,
    czy_zwrot_kosztow char(1),
    czy_wymiana char(1),
    art_id numeric(10),
    kontr_id numeric(10),
    numer_dokumentu varchar
);

CREATE TABLE reklamacje_rynek (
    rekl_id numeric(10) PRIMARY KEY,
    numer_reklamacji varchar,
    marka varchar,
    model varchar,
    rok_produkcji numeric(4),
    numer_nadwozia varchar,
    numer_silnika varchar,
    numer_fabryczny varchar,
    czy_montowane char(1),
    montaz_warsztat varchar,
    montaz_adres varchar,
    montaz_data timestamp,
    montaz_stan_licznika numeric,
    demontaz_warsztat varchar,
    demontaz_adres varchar,
    demontaz_data timestamp,
    demontaz_stan_licznika numeric,
    opis_wady varchar,
    wykrycie_wady varchar,
    uwagi varchar,
    czy_zwrot_kosztow char(1),
    wymiana_korekta char(1),
    art_id numeric(10),
    kontr_id numeric(10),
    numer_dokumentu_sp varchar,
    data_sprzedazy timestamp
);

CREATE TABLE taxfreekontrahent (
    tf_kontr_id numeric(10) PRIMARY KEY,
    nazwisko varchar,
    imie varchar,
    panstwo varchar,
    kod varchar,
    miasto varchar,
    ulica varchar,
    nr_paszportu varchar
);

CREATE TABLE taxfree (
    tf_id numeric(10) PRIMARY KEY,
    numer varchar,
    tf_kontr_id numeric(10),
    doksp_id numeric(10),
    filia_id numeric(10),
    data_wystawienia timestamp,
    data_wydruku timestamp,
    wydruk char(1)
);

CREATE TABLE taxfreepozycje (
    tf_poz_id numeric(10) PRIMARY KEY,
    tf_id numeric(10),
    poz_id numeric(10),
    skasowana char(1)
);

CREATE TABLE zbiorcze_dokzal_kontrahent (
    dokzal_id numeric(10) PRIMARY KEY,
    numer varchar,
    data_zamkniecia timestamp,
    kontr_id numeric(10),
    status char(1)
);

CREATE TABLE zbiorcze_opakowanie (
    opak_id numeric(10) PRIMARY KEY,
    dokzal_id numeric(10),
    numer varchar
);

CREATE TABLE zbiorcze_poz_skanowanie (
    opak_id numeric(10),
    pozzb_id numeric(10),
    ilosc numeric
);

CREATE TABLE zbiorcze_wz_pozycje (
    pozzb_id numeric(10) PRIMARY KEY
);

CREATE TABLE zbiorcze_wz_poz_zrodlo (
    pozzb_id numeric(10),
    poz_id numeric(10)
);

CREATE TABLE kolejka_wydruku (
    druk_id numeric(10) PRIMARY KEY,
    dok_id numeric(10),
    rodzaj_dokumentu varchar NOT NULL DEFAULT '',
    uzyt_id numeric(10),
    rodzaj_wydruku varchar NOT NULL DEFAULT '',
    stan_przed char(1),
    stan_po char(1) NOT NULL DEFAULT '',
    znacznik varchar,
    filia_id numeric(10),
    pc_id varchar,
    druk_pdf varchar,
    data_wprowadzenia timestamp,
    status char(1),
    data_pobrania timestamp,
    nazwa_dokumentu varchar,
    opis varchar
);

CREATE TABLE log_wydruku (
    druk_id numeric(10),
    dok_id numeric(10),
    rodzaj_dokumentu varchar,
    pc_id varchar,
    uzyt_id numeric(10),
    data_wydruku timestamp,
    rodzaj_wydruku varchar,
    stan_przed char(1),
    stan_po char(1),
    znacznik varchar,
    filia_id numeric(10),
    nazwa_dokumentu varchar,
    druk_pdf varchar
);

CREATE TABLE term_palety_pozycje (
    drukowac char(1)
);

CREATE TABLE ustawienia (
    zmiana_obliczen_pz_w_pln_dataod date,
    opoznienie_wydruku_ksef integer DEFAULT 40
);

CREATE TABLE log_bledow (
    id numeric(10) PRIMARY KEY DEFAULT nextval('mbiz.seq_log_bledow'),
    funkcja varchar,
    opis text,
    data timestamp
);

CREATE TABLE log_bledow_autor (
    id numeric(10) PRIMARY KEY DEFAULT nextval('mbiz.seq_log_bledow_autor'),
    funkcja varchar,
    data timestamp
);

CREATE TABLE s_szablony (
    szablon_id numeric(10) PRIMARY KEY,
    szablon_id_d numeric(10),
    rodzaj_dokumentu varchar,
    znacznik varchar,
    nazwa_szablonu varchar
);

CREATE TABLE szablon_wersja (
    wersja_id numeric(10) PRIMARY KEY DEFAULT nextval('mbiz.seq_szablon_wersja'),
    wersja varchar,
    data_wersja date,
    aktualna char(1)
);

CREATE TABLE szablon (
    dane_id numeric(10) PRIMARY KEY DEFAULT nextval('mbiz.seq_szablon'),
    dane text,
    nazwa_szablonu varchar
);

CREATE TABLE szablon_s_szablon (
    dane_id numeric(10),
    szablon_id numeric(10),
    wersja_id numeric(10)
);
