-- The data of a company database of the Subiekt GT / Navireo stand-in (stubs/InsERT), after its structure
-- (firma-gt.sql): copy this file, put your company's data in it and give it to stubs/InsERT/utworz-firme.py.
-- the company (adr_TypAdresu 8): its name is what Subiekt GT and Navireo open
INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Nazwa, adr_NazwaPelna, adr_Nip, adr_Adres, adr_Kod, adr_Miejscowosc)
VALUES (0, 8, 'Firma', 'Firma Produkcyjna Sp. z o.o.', '1234563218', 'Fabryczna 1', '00-001', 'Warszawa')
-- operators and staff (uz_Status 1 = active); an operator logs in as uz_Identyfikator or "Nazwisko Imię"
INSERT INTO pd_Uzytkownik (uz_Identyfikator, uz_Imie, uz_Nazwisko, uz_Haslo) VALUES ('Szef', '', 'Szef', '')
INSERT INTO pd_Uzytkownik (uz_Identyfikator, uz_Imie, uz_Nazwisko, uz_Haslo) VALUES ('JKOW', 'Jan', 'Kowalski', 'jan')
INSERT INTO pd_Uzytkownik (uz_Identyfikator, uz_Imie, uz_Nazwisko, uz_Haslo) VALUES ('ANOW', 'Anna', 'Nowak', 'anna')
INSERT INTO sl_Magazyn (mag_Symbol, mag_Nazwa) VALUES ('MAG', 'Magazyn główny')
INSERT INTO sl_Magazyn (mag_Symbol, mag_Nazwa) VALUES ('PRD', 'Magazyn produkcji')
-- document categories (kat_Typ 2)
INSERT INTO sl_Kategoria (kat_Nazwa, kat_Podtytul) VALUES ('Produkcja', 'Dokumenty produkcji')
INSERT INTO sl_GrupaTw (grt_Nazwa) VALUES ('Surowce')
INSERT INTO sl_GrupaTw (grt_Nazwa) VALUES ('Wyroby')
INSERT INTO sl_CechaTw (ctw_Nazwa) VALUES ('Produkcja')
-- custom fields of goods: the names of pwd_Tekst01..08
INSERT INTO pw_Pole (pwp_TypObiektu, pwp_Pole, pwp_Nazwa) VALUES (-14, 'pwd_Tekst01', 'Kolor')
INSERT INTO pw_Pole (pwp_TypObiektu, pwp_Pole, pwp_Nazwa) VALUES (-14, 'pwd_Tekst02', 'Wymiar')
INSERT INTO kh__Kontrahent (kh_Symbol) VALUES ('ODBIORCA')
INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Nazwa, adr_NazwaPelna, adr_Nip, adr_Adres, adr_Kod, adr_Miejscowosc)
SELECT kh_Id, 1, 'Odbiorca', 'Odbiorca S.A.', '5260250274', 'Handlowa 5', '02-222', 'Kraków' FROM kh__Kontrahent WHERE kh_Symbol = 'ODBIORCA'
INSERT INTO kh__Kontrahent (kh_Symbol) VALUES ('DOSTAWCA')
INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Nazwa, adr_NazwaPelna, adr_Nip, adr_Adres, adr_Kod, adr_Miejscowosc)
SELECT kh_Id, 1, 'Huta Stali', 'Huta Stali S.A.', '6340197507', 'Hutnicza 3', '40-001', 'Katowice' FROM kh__Kontrahent WHERE kh_Symbol = 'DOSTAWCA'
-- goods with their net price
INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_JednMiary, tw_IdGrupa, tw_Stanmin) VALUES ('BLACHA-2', 'Blacha 2 mm', 'kg', 1, 50)
INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_JednMiary, tw_IdGrupa) VALUES ('FARBA', 'Farba szara', 'l', 1)
INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_JednMiary, tw_IdGrupa) VALUES ('SRUBA-M8', 'Śruba M8', 'szt.', 1)
INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_JednMiary, tw_IdGrupa) VALUES ('SZAFKA', 'Szafka metalowa', 'szt.', 2)
INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_Rodzaj) VALUES ('MALOWANIE', 'Usługa malowania', 2)
-- the materials' default supplier
UPDATE tw__Towar SET tw_IdPodstDostawca = (SELECT kh_Id FROM kh__Kontrahent WHERE kh_Symbol = 'DOSTAWCA') WHERE tw_IdGrupa = 1
INSERT INTO tw_Cena (tc_IdTowar, tc_CenaNetto1) SELECT tw_Id, 25 FROM tw__Towar WHERE tw_Symbol = 'BLACHA-2'
INSERT INTO tw_Cena (tc_IdTowar, tc_CenaNetto1) SELECT tw_Id, 12 FROM tw__Towar WHERE tw_Symbol = 'FARBA'
INSERT INTO tw_Cena (tc_IdTowar, tc_CenaNetto1) SELECT tw_Id, 0.4 FROM tw__Towar WHERE tw_Symbol = 'SRUBA-M8'
INSERT INTO tw_Cena (tc_IdTowar, tc_CenaNetto1) SELECT tw_Id, 450 FROM tw__Towar WHERE tw_Symbol = 'SZAFKA'
INSERT INTO tw_Cena (tc_IdTowar, tc_CenaNetto1) SELECT tw_Id, 30 FROM tw__Towar WHERE tw_Symbol = 'MALOWANIE'
INSERT INTO pw_Dane (pwd_IdObiektu, pwd_TypObiektu, pwd_Tekst01, pwd_Tekst02) SELECT tw_Id, -14, 'szary', '600x400' FROM tw__Towar WHERE tw_Symbol = 'SZAFKA'
GO
-- opening stock: one line per goods and warehouse (goods symbol, warehouse symbol, quantity, unit price: the goods'
-- purchase price until a later PZ or PW line);
-- each warehouse gets its opening receipt (PW "BO") with these lines and their receipt movements
CREATE TABLE BilansOtwarcia (Towar varchar(20), Magazyn varchar(3), Ilosc money, Cena money)
INSERT INTO BilansOtwarcia VALUES ('BLACHA-2', 'MAG', 200, 25)
INSERT INTO BilansOtwarcia VALUES ('FARBA', 'MAG', 40, 12)
INSERT INTO BilansOtwarcia VALUES ('SRUBA-M8', 'MAG', 1000, 0.4)
INSERT INTO BilansOtwarcia VALUES ('BLACHA-2', 'PRD', 30, 25)

INSERT INTO dok__Dokument (dok_Typ, dok_NrPelny, dok_DataWyst, dok_MagId, dok_Uwagi)
SELECT DISTINCT 12, 'BO ' + mag_Symbol, '2026-01-01', mag_Id, 'Bilans otwarcia' FROM BilansOtwarcia JOIN sl_Magazyn ON mag_Symbol = Magazyn
INSERT INTO dok_Pozycja (ob_DokMagId, ob_TowId, ob_Ilosc, ob_IloscMag, ob_CenaMag, ob_CenaNetto, ob_WartMag, ob_WartNetto)
SELECT dok_Id, tw_Id, Ilosc, Ilosc, Cena, Cena, Ilosc * Cena, Ilosc * Cena
FROM BilansOtwarcia JOIN sl_Magazyn ON mag_Symbol = Magazyn JOIN tw__Towar ON tw_Symbol = Towar
JOIN dok__Dokument ON dok_Typ = 12 AND dok_NrPelny = 'BO ' + mag_Symbol
UPDATE dok_Pozycja SET ob_DokMagLp = n.Lp FROM dok_Pozycja
JOIN (SELECT a.ob_Id AS Id, COUNT(*) AS Lp FROM dok_Pozycja a JOIN dok_Pozycja b ON b.ob_DokMagId = a.ob_DokMagId AND b.ob_Id <= a.ob_Id GROUP BY a.ob_Id) n ON n.Id = ob_Id
WHERE ob_DokMagLp IS NULL
INSERT INTO dok_MagRuch (mr_PozId, mr_TowId, mr_MagId, mr_Ilosc, mr_Pozostalo, mr_Data)
SELECT ob_Id, ob_TowId, dok_MagId, ob_IloscMag, ob_IloscMag, dok_DataWyst FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId
WHERE dok_NrPelny LIKE 'BO %'
UPDATE dok_MagRuch SET mr_SeriaId = mr_Id WHERE mr_SeriaId IS NULL
DROP TABLE BilansOtwarcia
GO
