-- The structure of a company database of the Subiekt GT / Navireo stand-in (stubs/InsERT): the tables and
-- columns that the warehouse connectors' own SQL reads, and the few values the automation objects keep beside
-- them (uz_Haslo, tw_Opis, tw_IdGrupa, tw_SymbolUDostawcy, tw_KodKreskowy, tw_Usuniety, md_PozId, dok_MagOdbId,
-- dok_Rezerwacja, dok_TerminRealizacji). stubs/InsERT/utworz-firme.py runs it, then the company's data (firma-gt-dane.sql or yours),
-- in the named database through the SQL Server stand-in.

CREATE TABLE pd_Uzytkownik (uz_Id int IDENTITY(1,1) PRIMARY KEY, uz_Identyfikator varchar(20) NOT NULL, uz_Imie varchar(30) NOT NULL DEFAULT '',
    uz_Nazwisko varchar(50) NOT NULL DEFAULT '', uz_Status int NOT NULL DEFAULT 1, uz_Haslo varchar(50) NOT NULL DEFAULT '')
CREATE TABLE sl_Magazyn (mag_Id int IDENTITY(1,1) PRIMARY KEY, mag_Symbol varchar(3) NOT NULL, mag_Nazwa varchar(50) NOT NULL, mag_Status int NOT NULL DEFAULT 1)
CREATE TABLE sl_Kategoria (kat_Id int IDENTITY(1,1) PRIMARY KEY, kat_Nazwa varchar(50) NOT NULL, kat_Podtytul varchar(200) NOT NULL DEFAULT '', kat_Typ int NOT NULL DEFAULT 2)
CREATE TABLE sl_GrupaTw (grt_Id int IDENTITY(1,1) PRIMARY KEY, grt_Nazwa varchar(50) NOT NULL)
CREATE TABLE sl_CechaTw (ctw_Id int IDENTITY(1,1) PRIMARY KEY, ctw_Nazwa varchar(50) NOT NULL)
CREATE TABLE fl__Flagi (flg_Id int IDENTITY(1,1) PRIMARY KEY, flg_IdGrupy int NOT NULL, flg_Text varchar(50) NOT NULL)
CREATE TABLE kh__Kontrahent (kh_Id int IDENTITY(1,1) PRIMARY KEY, kh_Symbol varchar(20) NOT NULL, kh_Uwagi varchar(500) NOT NULL DEFAULT '',
    kh_IdGrupa int NULL, kh_Zablokowany int NOT NULL DEFAULT 0)
-- adr_TypAdresu: 1 the contractor's main address (adr_IdObiektu = kh_Id), 8 the company itself
CREATE TABLE adr__Ewid (adr_Id int IDENTITY(1,1) PRIMARY KEY, adr_IdObiektu int NOT NULL, adr_TypAdresu int NOT NULL, adr_Nazwa varchar(50) NOT NULL DEFAULT '',
    adr_NazwaPelna varchar(200) NOT NULL DEFAULT '', adr_Nip varchar(20) NOT NULL DEFAULT '', adr_Adres varchar(100) NOT NULL DEFAULT '',
    adr_Kod varchar(8) NOT NULL DEFAULT '', adr_Miejscowosc varchar(40) NOT NULL DEFAULT '')
CREATE TABLE adr_Historia (adrh_Id int IDENTITY(1,1) PRIMARY KEY, adrh_Nazwa varchar(50) NOT NULL DEFAULT '', adrh_Miejscowosc varchar(40) NOT NULL DEFAULT '')
-- tw_Rodzaj: 1 goods, 2 service
CREATE TABLE tw__Towar (tw_Id int IDENTITY(1,1) PRIMARY KEY, tw_Symbol varchar(20) NOT NULL, tw_Nazwa varchar(50) NOT NULL, tw_Rodzaj int NOT NULL DEFAULT 1,
    tw_JednMiary varchar(10) NOT NULL DEFAULT 'szt.', tw_SWW varchar(20) NOT NULL DEFAULT '', tw_PKWiU varchar(20) NOT NULL DEFAULT '',
    tw_CzasDostawy int NOT NULL DEFAULT 0, tw_Stanmin money NOT NULL DEFAULT 0, tw_Opis varchar(255) NOT NULL DEFAULT '', tw_IdGrupa int NULL,
    tw_SymbolUDostawcy varchar(20) NOT NULL DEFAULT '', tw_KodKreskowy varchar(20) NOT NULL DEFAULT '', tw_Usuniety int NOT NULL DEFAULT 0,
    tw_IdPodstDostawca int NULL)
CREATE TABLE tw_Cena (tc_IdTowar int PRIMARY KEY, tc_CenaNetto1 money NOT NULL DEFAULT 0)
CREATE TABLE tw_CechaTw (cht_IdTowar int NOT NULL, cht_IdCecha int NOT NULL)
-- custom fields: pw_Pole names the columns pwd_Tekst01..08 of pw_Dane for an object type (-14: goods)
CREATE TABLE pw_Pole (pwp_TypObiektu int NOT NULL, pwp_Pole varchar(20) NOT NULL, pwp_Nazwa varchar(50) NOT NULL)
CREATE TABLE pw_Dane (pwd_IdObiektu int NOT NULL, pwd_TypObiektu int NOT NULL, pwd_Tekst01 varchar(50) NULL, pwd_Tekst02 varchar(50) NULL,
    pwd_Tekst03 varchar(50) NULL, pwd_Tekst04 varchar(50) NULL, pwd_Tekst05 varchar(50) NULL, pwd_Tekst06 varchar(50) NULL,
    pwd_Tekst07 varchar(50) NULL, pwd_Tekst08 varchar(50) NULL)
-- documents (dok_Typ: 1 FZ, 2 FS, 9 MM, 10 PZ, 11 WZ, 12 PW, 13 RW, 15 ZD, 16 ZK, 21 PA; dok_Status: 5 deferred, 6 done)
CREATE TABLE dok__Dokument (dok_Id int IDENTITY(1,1) PRIMARY KEY, dok_Typ int NOT NULL, dok_NrPelny varchar(30) NOT NULL, dok_NrPelnyOryg varchar(30) NOT NULL DEFAULT '',
    dok_DataWyst datetime NOT NULL, dok_MagId int NOT NULL, dok_MagOdbId int NULL, dok_OdbiorcaId int NULL, dok_KatId int NULL,
    dok_Uwagi varchar(500) NOT NULL DEFAULT '', dok_Podtytul varchar(50) NOT NULL DEFAULT '', dok_Waluta varchar(3) NOT NULL DEFAULT 'PLN',
    dok_PlatTermin datetime NULL, dok_TerminRealizacji datetime NULL, dok_Status int NOT NULL DEFAULT 6, dok_Rezerwacja int NOT NULL DEFAULT 0,
    dok_OdbiorcaAdreshId int NULL, dok_AdresDostawyAdreshId int NULL)
-- lines: ob_DokHanId is the trade document (FS, FZ, ZK, ZD, PA), ob_DokMagId the warehouse document that moves the stock
CREATE TABLE dok_Pozycja (ob_Id int IDENTITY(1,1) PRIMARY KEY, ob_DokHanId int NULL, ob_DokMagId int NULL, ob_DokHanLp int NULL, ob_DokMagLp int NULL,
    ob_TowId int NOT NULL, ob_TowRodzaj int NOT NULL DEFAULT 1, ob_Ilosc money NOT NULL, ob_IloscMag money NOT NULL, ob_Opis varchar(500) NULL,
    ob_NumerSeryjny varchar(40) NOT NULL DEFAULT '', ob_CenaMag money NOT NULL DEFAULT 0, ob_CenaNetto money NOT NULL DEFAULT 0,
    ob_WartMag money NOT NULL DEFAULT 0, ob_WartNetto money NOT NULL DEFAULT 0)
-- stock movements: a receipt (mr_DoId NULL) keeps what is left of it in mr_Pozostalo; an issue points at the receipt it takes from
CREATE TABLE dok_MagRuch (mr_Id int IDENTITY(1,1) PRIMARY KEY, mr_PozId int NULL, mr_TowId int NOT NULL, mr_MagId int NOT NULL, mr_Ilosc money NOT NULL,
    mr_Pozostalo money NOT NULL DEFAULT 0, mr_DoId int NULL, mr_SeriaId int NULL, mr_Data datetime NOT NULL, mr_Termin datetime NULL)
-- reservations drawn on a receipt (md_Id = its mr_Id) by an order line (md_PozId)
CREATE TABLE dok_MagDysp (md_Id int NOT NULL, md_PozId int NOT NULL, md_Ilosc money NOT NULL)
GO
CREATE PROCEDURE spSub_CenyPoziom_1 @TowId int, @Cena money OUTPUT
AS
BEGIN
    SET @Cena = (SELECT tc_CenaNetto1 FROM tw_Cena WHERE tc_IdTowar = @TowId)
END
GO
-- the last sale price of the goods (FS, PA)
CREATE PROCEDURE spSub_CenyPoziom_11 @TowId int, @KhId int, @Cena money OUTPUT
AS
BEGIN
    SET @Cena = (SELECT TOP 1 ob_CenaNetto FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokHanId
                  WHERE ob_TowId = @TowId AND dok_Typ IN (2, 21) ORDER BY dok_DataWyst DESC, ob_Id DESC)
END
GO

