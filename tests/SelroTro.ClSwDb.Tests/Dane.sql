-- Seed data of the print-data tests: a branch and head office, a buyer, two articles at two VAT
-- rates, and one document of each kind that the tests print.
insert into mbiz.s_filia (filia_id, nazwa, skrot, ulica, kod, miasto, nip, nr_telefonu, bank, rachunek, centrala) values
  (1, 'SelroTro Oddział Chorzów', 'CHO', 'Główna 1', '41-500', 'Chorzów', '6340001122', '32 111 22 33', 'Bank Śląski', '11 2222 3333', 'N'),
  (2, 'SelroTro Centrala', 'CEN', 'Długa 9', '40-001', 'Katowice', '6340009999', '32 999 00 00', 'Bank Śląski', '11 2222 0000', 'T');
insert into mbiz.s_waluta values (1, 'PLN'), (2, 'EUR');
insert into mbiz.uzytkownik values (1, 'Kowalski Jan');
insert into mbiz.s_sposob_platnosci (nr_sposobu_platnosci, nazwa) values (1, 'przelew 14 dni');
insert into mbiz.kontrahent (kontr_id, nazwa, skrot, nip, nipx, f_nazwa, f_kod, f_miejscowosc, f_ulica_nr, rodzaj_kraj, nr_sposobu_platnosci) values
  (10, 'Auto Serwis', 'AUTOS', '9540001122', 'PL9540001122', 'Auto Serwis sp. z o.o.', '40-100', 'Katowice', 'ul. Mariacka 5', 'K', 1);
insert into mbiz.s_stawka_vat values (1, 23, 'A', 'A', 1), (2, 8, 'B', 'B', 2);
insert into mbiz.s_jednostka_miary values (1, 'szt', 'Stk');
insert into mbiz.artykul (art_id, prefiks, indeks, nazwa, rodzaj, nr_jednostki_miary, nr_stawki_vat, podstawowa_cena_zbytu, pkwiu, niezwracalny, genid) values
  (100, 'BOS', 'F001', 'Filtr oleju', 'T', 1, 1, 12.00, '28.29', 'N', 7),
  (101, 'VAL', 'K200', 'Klocki hamulcowe', 'T', 1, 2, 110.00, '29.32', 'N', null);
insert into mbiz.s_tdgeneric values (7, 'DE', 'Ölfilter');
insert into mbiz.magazyn values (100, 1, 'A-01', 'S1'), (101, 1, 'A-02', 'S1');

insert into mbiz.tabela_kursow values (1, '215/A/NBP/2026', '2026-11-05', '2026-11-06');

-- Receipt G 1, invoice F 2 (its WZ 1), FP 3 (its positions are those of 2) and EUR invoice 4:
-- each 2 x 10.00 at 23 % and 1 x 100.00 at 8 %.
insert into mbiz.dokument_mag (dokmag_id, rodzaj, numer, data_wystawienia, data_wprowadzenia, nr_magazynu, kontr_id, uzyt_id, nr_waluty) values
  (1, 'W', 'WZ 1/11/2026', '2026-11-04', '2026-11-04', 1, 10, 1, 1);
insert into mbiz.dokument_sp (doksp_id, rodzaj, numer, data_wystawienia, data_wprowadzenia, data_transakcji, termin_platnosci, kurs, skonto, netto, vat,
    filia_id, sposob_przelicz, nr_waluty, kontr_id, uzyt_id, nr_sposobu_platnosci) values
  (1, 'G', 'PA 1/11/2026', '2026-11-05 10:00', '2026-11-05 10:00', '2026-11-05', null, 1, 0, 120.00, 12.60, 1, 'G', 1, null, 1, null),
  (2, 'F', 'FV 2/11/2026', '2026-11-06 10:00', '2026-11-06 10:00', '2026-11-06', '2026-11-20', 1, 0, 120.00, 12.60, 1, 'N', 1, 10, 1, 1),
  (3, 'F', 'FV 3/11/2026', '2026-11-07 10:00', '2026-11-07 10:00', '2026-11-07', '2026-11-21', 1, 0, 120.00, 12.60, 1, 'N', 1, 10, 1, 1),
  (4, 'F', 'FV 4/11/2026', '2026-11-06 10:00', '2026-11-06 10:00', '2026-11-06', '2026-11-20', 4.30, 0, 120.00, 12.60, 1, 'N', 2, 10, 1, 1);
update mbiz.dokument_sp set id_powiazanego = 2 where doksp_id = 3;
update mbiz.dokument_sp set id_tabeli_kursu = 1 where doksp_id = 4;
insert into mbiz.dokument_tabela_vat values (4, 4.30, 20.00, 4.60, 24.60, 86.00, 19.78, 105.78), (4, 4.30, 100.00, 8.00, 108.00, 430.00, 34.40, 464.40);
insert into mbiz.pozycja (poz_id, doksp_id, art_id, status, zrodlo, ilosc, ilosc_w_dostawie, cena, nr_stawki_vat, nr_magazynu_poz) values
  (1, 1, 100, 'O', 'S', 2, 2, 10.00, 1, 1), (2, 1, 101, 'O', 'S', 1, 1, 100.00, 2, 1),
  (3, 2, 100, 'O', 'S', 2, 2, 10.00, 1, 1), (4, 2, 101, 'O', 'S', 1, 1, 100.00, 2, 1),
  (5, 4, 100, 'O', 'S', 2, 2, 10.00, 1, 1), (6, 4, 101, 'O', 'S', 1, 1, 100.00, 2, 1);
update mbiz.pozycja set dokmag_id = 1 where doksp_id = 2;
update mbiz.pozycja set rabat_procentowy = 0;

-- Correction K 5 of invoice 2, in collective correction 1: 2 -> 1 x 10.00 (A), 100.00 -> 90.00 (B).
insert into mbiz.dokument_sp (doksp_id, rodzaj, numer, data_wystawienia, data_wprowadzenia, data_transakcji, termin_platnosci, kurs, skonto, netto, vat,
    filia_id, sposob_przelicz, nr_waluty, kontr_id, uzyt_id, nr_sposobu_platnosci, id_powiazanego, zbiorcza_id, tytul_korekty_id, tytul_korekty) values
  (5, 'K', 'FK 5/11/2026', '2026-11-10 10:00', '2026-11-10 10:00', '2026-11-10', '2026-11-24', 1, 0, -20.00, -3.10, 1, 'N', 1, 10, 1, 1, 2, 1, 1, 'Zwrot towaru');
insert into mbiz.pozycja (poz_id, doksp_id, art_id, status, zrodlo, ilosc_przed, ilosc, cena_przed, cena, nr_stawki_vat, nr_magazynu_poz, rabat_procentowy) values
  (7, 5, 100, 'K', 'S', 2, 1, 10.00, 10.00, 1, 1, 0), (8, 5, 101, 'K', 'S', 1, 1, 100.00, 90.00, 2, 1, 0);
insert into mbiz.dokument_tabela_vat values (5, 1, -10.00, -2.30, -12.30, -10.00, -2.30, -12.30), (5, 1, -10.00, -0.80, -10.80, -10.00, -0.80, -10.80);
insert into mbiz.korekta_zbiorcza (zbiorcza_id, numer, data_wystawienia, termin_platnosci, netto, vat, filia_id, nr_waluty, nr_sposobu_platnosci, kontr_id, uzyt_id) values
  (1, 'FKZ 1/11/2026', '2026-11-10', '2026-11-24', -20.00, -3.10, 1, 1, 1, 10, 1);

-- Warehouse documents: WZ 2, PZ 3 (EUR 4.30, entered after the 2016-05-01 change to PLN
-- calculation) and PZ 4 (the same, entered before it), PZ 5 (of supplier invoice D 8), stock-take Y 6
-- and the warehouse side 7 of MM 6.
insert into mbiz.dokument_mag (dokmag_id, rodzaj, numer, data_wystawienia, data_wprowadzenia, skonto, kurs, netto, vat, nr_magazynu, kontr_id, uzyt_id,
    nr_waluty, sposob_przelicz, znacznik_mag, nr_fakt_dostawcy) values
  (2, 'W', 'WZ 2/11/2026', '2026-11-08', '2026-11-08', 0, 1, 120.00, 12.60, 1, 10, 1, 1, 'N', 0, null),
  (3, 'P', 'PZ 3/11/2026', '2026-11-03', '2026-11-03', 0, 4.30, 199.99, 31.00, 1, 10, 1, 2, 'N', 0, 'INV-77'),
  (4, 'P', 'PZ 4/03/2015', '2015-03-02', '2015-03-02', 0, 4.30, 199.99, 31.00, 1, 10, 1, 2, 'N', 0, 'INV-12'),
  (5, 'P', 'PZ 5/10/2026', '2026-10-20', '2026-10-20', 0, 1, 120.00, 12.60, 1, 10, 1, 1, 'N', 0, 'FD/123'),
  (6, 'Y', 'NS 6/11/2026', '2026-11-09', '2026-11-09', 0, 1, 120.00, 12.60, 1, null, 1, 1, 'N', 0, null),
  (7, 'M', 'MM 6/11/2026', '2026-11-09', '2026-11-09', 0, 1, 20.00, 4.60, 2, null, 1, 1, 'N', 0, null);
-- MM 6, ZD 7 (its item comes from PZ 5), supplier invoice D 8, RW 9, stock-take N 10.
insert into mbiz.dokument_sp (doksp_id, rodzaj, numer, data_wystawienia, data_wprowadzenia, data_transakcji, kurs, skonto, netto, vat,
    filia_id, sposob_przelicz, nr_waluty, kontr_id, uzyt_id, nr_fakt_dostawcy) values
  (6, 'M', 'MM 6/11/2026', '2026-11-09 10:00', '2026-11-09 10:00', '2026-11-09', 1, 0, 20.00, 4.60, 1, 'N', 1, null, 1, null),
  (7, 'Z', 'ZD 7/11/2026', '2026-11-09 10:00', '2026-11-09 10:00', '2026-11-09', 1, 0, 20.00, 4.60, 1, 'N', 1, 10, 1, null),
  (8, 'D', 'FD 8/10/2026', '2026-10-20 10:00', '2026-10-20 10:00', '2026-10-20', 1, 0, 120.00, 12.60, 1, 'N', 1, 10, 1, 'FD/123'),
  (9, 'R', 'RW 9/11/2026', '2026-11-09 10:00', '2026-11-09 10:00', '2026-11-09', 1, 0, 120.00, 12.60, 1, 'N', 1, 10, 1, null),
  (10, 'N', 'NM 10/11/2026', '2026-11-09 10:00', '2026-11-09 10:00', '2026-11-09', 1, 0, 120.00, 12.60, 1, 'N', 1, null, 1, null);
insert into mbiz.pozycja (poz_id, doksp_id, dokmag_id, art_id, status, zrodlo, ilosc, ilosc_w_dostawie, cena, nr_stawki_vat, nr_magazynu_poz, rabat_procentowy, znacznik) values
  (9, null, 2, 100, 'O', 'S', 2, 2, 10.00, 1, 1, 0, 0), (10, null, 2, 101, 'O', 'S', 1, 1, 100.00, 2, 1, 0, 0),
  (11, null, 3, 100, 'O', 'S', 3, 3, 33.33, 1, 1, 0, 0), (12, null, 3, 101, 'O', 'S', 1, 1, 100.00, 2, 1, 0, 0),
  (13, null, 4, 100, 'O', 'S', 3, 3, 33.33, 1, 1, 0, 0), (14, null, 4, 101, 'O', 'S', 1, 1, 100.00, 2, 1, 0, 0),
  (15, 6, 7, 100, 'O', 'W', 2, 2, 10.00, 1, 1, 0, 0),
  (16, 7, null, 100, 'O', 'S', 2, 2, 10.00, 1, 1, 0, 0),
  (17, 8, 5, 100, 'O', 'S', 2, 2, 10.00, 1, 1, 0, 0), (18, 8, 5, 101, 'O', 'S', 1, 1, 100.00, 2, 1, 0, 0),
  (19, 9, null, 100, 'O', 'S', 2, 2, 10.00, 1, 1, 0, 0), (20, 9, null, 101, 'O', 'S', 1, 1, 100.00, 2, 1, 0, 0),
  (21, null, 6, 100, 'O', 'S', 2, 2, 10.00, 1, 1, 0, 0), (22, null, 6, 101, 'O', 'S', 1, 1, 100.00, 2, 1, 0, 0),
  (23, 10, null, 100, 'O', 'S', 2, 2, 10.00, 1, 1, 0, 0), (24, 10, null, 101, 'O', 'S', 1, 1, 100.00, 2, 1, 0, 0);
insert into mbiz.pozycja_zrodlo values (15, 9, 2), (16, 17, 2);

-- Waybill LP 1 (the WZ 2 issue for AUTOS and invoice 10 of MOTO), its correction LPK 2, return
-- protocol DZ 1 of branch 3, transport order ? 11 (target V 8, source B 9) and tax-free form 1 of receipt 1.
insert into mbiz.s_filia (filia_id, nazwa, skrot, ulica, kod, miasto, nip, centrala) values
  (3, 'SelroTro Oddział Gliwice', 'GLI', 'ul. Zwycięstwa 3', '44-100', 'Gliwice', '6340001122', 'N');
insert into mbiz.kontrahent (kontr_id, nazwa, skrot, f_nazwa, f_kod, f_miejscowosc, f_ulica_nr, telefon, rodzaj_kraj) values
  (11, 'Moto Sklep', 'MOTO', 'Moto Sklep s.c.', '41-200', 'Sosnowiec', 'ul. Piłsudskiego 2', '32 200 00 00', 'K');
update mbiz.dokument_sp set kontr_id = 11, nr_sposobu_platnosci = 1 where doksp_id = 10;
update mbiz.dokument_mag set status = 'Z' where dokmag_id = 2;
insert into mbiz.s_trasa values (1, 'TR-01');
insert into mbiz.magazyn_wydanie values (1, 2, '2', 'M1', 'S1');
insert into mbiz.magazyn_lista_przewozowa values (1, 'LP 1/11/2026', '2026-11-08 14:00', 1, 'Rampa 2'), (2, 'LPK 2/11/2026', '2026-11-09 09:00', 1, '');
insert into mbiz.magazyn_lp_pozycja values (1, 1, null, 1, null, 132.60, null), (2, 1, null, null, 10, 50.00, null), (3, 2, 1, null, null, 100.00, 132.60);
insert into mbiz.magazyn_zwrot values (1, 'DZ 1/11/2026', 'ZW1', 3, 10);
insert into mbiz.magazyn_zwrot_poz values (1, 100, 2), (1, 101, 1);
insert into mbiz.dokument_sp (doksp_id, rodzaj, numer, data_wystawienia, data_wprowadzenia, data_transakcji, kurs, skonto, netto, vat, filia_id, nr_waluty, uzyt_id) values
  (11, '?', 'ZT 11/11/2026', '2026-11-10 10:00', '2026-11-10 10:00', '2026-11-10', 1, 0, 0, 0, 1, 1, 1);
insert into mbiz.dokument_mag (dokmag_id, rodzaj, numer, data_wystawienia, data_wprowadzenia, kurs, nr_waluty, uzyt_id) values
  (8, 'V', 'V 8/11/2026', '2026-11-10', '2026-11-10', 1, 1, 1), (9, 'B', 'B 9/11/2026', '2026-11-10', '2026-11-10', 1, 1, 1);
insert into mbiz.pozycja (poz_id, doksp_id, dokmag_id, art_id, status, ilosc, cena, nr_stawki_vat, nr_magazynu_poz) values
  (25, 11, 8, 100, 'O', 2, 10.00, 1, 1), (26, 11, 9, 101, 'O', 1, 100.00, 2, 1);
update mbiz.dokument_sp set status = 'W' where doksp_id = 1;
update mbiz.pozycja set wartosc_brutto = 24.60, wartosc_vat = 4.60 where poz_id = 1;
update mbiz.pozycja set wartosc_brutto = 108.00, wartosc_vat = 8.00 where poz_id = 2;
insert into mbiz.taxfreekontrahent values (1, 'Smith', 'John', 'GB', 'SW1A 1AA', 'London', 'Downing St 10', 'P1234567');
insert into mbiz.taxfree values (1, 'TF 1/11/2026', 1, 1, 1, '2026-11-05 11:00', null, 'N');
insert into mbiz.taxfreepozycje values (1, 1, 1, 'N'), (2, 1, 2, 'N');

-- Deposit notes of invoice 2: debit # 1 and credit $ 2; complaint notes 1 (domestic) and 2 (EU buyer);
-- cash report 1 with KP 1 and KW 2; desk-to-desk protocol 1 and report protocol 2; complaints 1.
insert into mbiz.kontrahent (kontr_id, nazwa, skrot, nip, f_nazwa, f_kod, f_miejscowosc, f_ulica_nr, rodzaj_kraj) values
  (12, 'EU Parts', 'EUP', 'DE123456789', 'EU Parts GmbH', '10115', 'Berlin', 'Hauptstr. 1', 'U');
update mbiz.artykul set nr_motonet = 'M-' || art_id;
insert into mbiz.nota_kaucyjna values (1, 'NK 1/11/2026', 'ND-5', '#', 30.00, '2026-11-11 10:00', 2, 1), (2, 'NU 2/11/2026', null, '$', 15.00, '2026-11-12 10:00', 2, 1);
insert into mbiz.nota_pozycja values (3, 1, null, 10.00), (3, 1, null, 10.00), (4, 1, 2, 10.00);
insert into mbiz.nota_rekl values (1, 'NR 1/11/2026', '2026-11-11 10:00', 'Reklamacja klocków', 250.00, 10, 1, 1),
  (2, 'NR 2/11/2026', '2026-11-11 10:00', 'Reklamacja filtra', 40.00, 12, 2, 1);
insert into mbiz.kasa_raport values (1, 5, 'RK 1/11/2026', 'Z', '2026-11-12 08:00', '2026-11-12 18:00', 100.00, 180.00);
update mbiz.s_filia set kasa_id = 5 where filia_id = 1;
insert into mbiz.kasa_dokument values (1, 1, 1, 'KP 1/11/2026', 'P', '2026-11-12 09:00', 132.60, 'W', 1, 10),
  (2, 1, 2, 'KW 2/11/2026', 'W', '2026-11-12 10:00', 52.60, 'W', 1, null);
insert into mbiz.kasa_pozycja values (1, 'Zapłata za FV 2/11/2026', 132.60, 'W'), (2, 'Zakup paliwa', 52.60, 'W');
insert into mbiz.kasa_wewnetrzna values (1, 'Kasa główna'), (2, 'Kasa sklepu');
insert into mbiz.kasa_raport_wewnetrzny values (1, 1, 1), (2, 2, 1);
insert into mbiz.kasa_protokol_kasa values (1, '2026-11-12 12:00', 'PK 1/11/2026', 52.60, 2, 1);
insert into mbiz.kasa_protokol_raport values (2, '2026-11-12 18:00', 'PR 2/11/2026', 180.00, 179.50, 1, 2);
insert into mbiz.reklamacje (rekl_id, numer_reklamacji, marka, model, opis_wady, czy_montowane, czy_zwrot_kosztow, czy_wymiana, art_id, kontr_id, numer_dokumentu) values
  (1, 'REK 1/11/2026', 'Skoda', 'Octavia', 'Piszczą', 'T', 'N', 'T', 101, 10, 'FV 2/11/2026');
insert into mbiz.reklamacje_rynek (rekl_id, numer_reklamacji, marka, model, opis_wady, czy_montowane, czy_zwrot_kosztow, wymiana_korekta, art_id, kontr_id, numer_dokumentu_sp, data_sprzedazy) values
  (1, 'REKR 1/11/2026', 'Opel', 'Astra', 'Przecieka', 'N', 'T', 'N', 100, 11, 'NM 10/11/2026', '2026-11-09');

-- Pro forma 12 (kind 6) in EUR: 2 x 10.00 at 23 % and 1 x 100.00 at 8 %.
insert into mbiz.dokument_sp (doksp_id, rodzaj, numer, data_wystawienia, data_wprowadzenia, data_transakcji, termin_platnosci, kurs, skonto, netto, vat,
    filia_id, sposob_przelicz, nr_waluty, kontr_id, uzyt_id, nr_sposobu_platnosci) values
  (12, '6', 'PRO 12/11/2026', '2026-11-06 10:00', '2026-11-06 10:00', '2026-11-06', '2026-11-20', 4.30, 0, 120.00, 12.60, 1, 'N', 2, 10, 1, 1);
insert into mbiz.pozycja (poz_id, doksp_id, art_id, status, zrodlo, ilosc, ilosc_w_dostawie, cena, nr_stawki_vat, nr_magazynu_poz, rabat_procentowy) values
  (27, 12, 100, 'O', 'S', 2, 2, 10.00, 1, 1, 0), (28, 12, 101, 'O', 'S', 1, 1, 100.00, 2, 1, 0);
