-- A company database of nexo (read by the nexo WWW connector, 005, with its own SQL alone, and by the nexo PRO
-- connector, 051, with its SQL and through the nexo SDK stand-in, whose objects read and write these rows): the tables
-- and columns that the connectors' SQL reads (schemas ModelDanychContainer, InsLauncher and dbo), the few values the
-- SDK stand-in keeps beside them (Uzytkownicy.Haslo, the operator's password; Dokumenty.StatusDokumentuId), and an
-- example company (with a customer's order, ZK, and an order to a supplier, ZD, of a material).
-- stubs/InsERT/utworz-firme.py runs it through the SQL Server stand-in:
--     /usr/bin/python3 stubs/InsERT/utworz-firme.py --data DIR --baza NEXO stubs/InsERT/firma-nexo.sql
-- Put your own data in place of the example's (the part after the structure).
CREATE TABLE [InsLauncher].[InstalledProducts] (Name varchar(50) NOT NULL, VersionMajor int NOT NULL, VersionMinor int NOT NULL, VersionBuild int NOT NULL)
CREATE TABLE [ModelDanychContainer].[Podmioty] (Id int IDENTITY(1,1) PRIMARY KEY, Sygnatura_PelnaSygnatura varchar(50) NOT NULL, NazwaSkrocona varchar(100) NOT NULL,
    NIP varchar(20) NOT NULL DEFAULT '', Uwagi varchar(500) NOT NULL DEFAULT '', [__MdmDiscriminator__] varchar(50) NOT NULL DEFAULT 'Podmiot')
-- a company (Firmy) or a person (Osoby with Podmiot_Id) behind an entity, and its main address as one line
CREATE TABLE [ModelDanychContainer].[Firmy] (Firma_Podmiot_Id int NOT NULL PRIMARY KEY, Nazwa varchar(200) NOT NULL)
CREATE TABLE [ModelDanychContainer].[Osoby] (Id int IDENTITY(1,1) PRIMARY KEY, Imie varchar(50) NOT NULL, Nazwisko varchar(50) NOT NULL, Podmiot_Id int NULL)
CREATE TABLE [ModelDanychContainer].[Adresy] (Id int IDENTITY(1,1) PRIMARY KEY, LiniaCalosc varchar(300) NOT NULL DEFAULT '')
CREATE TABLE [ModelDanychContainer].[Adresy_AdresPodmiotu] (Id int NOT NULL PRIMARY KEY, PodmiotAdresuPodstawowego_Id int NOT NULL)
-- operators: Id is the guid that the SDK logs in with, Haslo the password
CREATE TABLE [ModelDanychContainer].[Uzytkownicy] (Id uniqueidentifier NOT NULL, Osoba_Id int NULL, Login varchar(50) NOT NULL, Nazwa varchar(100) NOT NULL,
    IsInRecycleBin bit NOT NULL DEFAULT 0, Ukryty bit NOT NULL DEFAULT 0, Haslo varchar(50) NOT NULL DEFAULT '')
CREATE TABLE [ModelDanychContainer].[Magazyny] (Id int IDENTITY(1,1) PRIMARY KEY, Symbol varchar(10) NOT NULL, Nazwa varchar(50) NOT NULL)
CREATE TABLE [ModelDanychContainer].[KategorieDokumentow] (Id int IDENTITY(1,1) PRIMARY KEY, Nazwa varchar(50) NOT NULL, Podtytul varchar(200) NOT NULL DEFAULT '')
CREATE TABLE [ModelDanychContainer].[GrupyAsortymentu] (Id int IDENTITY(1,1) PRIMARY KEY, Nazwa varchar(50) NOT NULL)
-- Rodzaj_Id: 1 service, 2 goods, 3 returnable packaging, 4 set
CREATE TABLE [ModelDanychContainer].[Asortymenty] (Id int IDENTITY(1,1) PRIMARY KEY, Symbol varchar(40) NOT NULL, Nazwa varchar(100) NOT NULL, Opis varchar(500) NULL,
    Rodzaj_Id int NOT NULL DEFAULT 2, Grupa_Id int NULL, CenaEwidencyjna money NOT NULL DEFAULT 0, IsInRecycleBin bit NOT NULL DEFAULT 0)
CREATE TABLE [ModelDanychContainer].[Asortymenty_PolaWlasneAsortyment] (Id int PRIMARY KEY, PoleWlasne1 varchar(100) NULL, PoleWlasne2 varchar(100) NULL,
    PoleWlasne3 varchar(100) NULL, PoleWlasne4 varchar(100) NULL, PoleWlasne5 varchar(100) NULL, PoleWlasne6 varchar(100) NULL, PoleWlasne7 varchar(100) NULL,
    PoleWlasne8 varchar(100) NULL)
CREATE TABLE [ModelDanychContainer].[JednostkiMiar] (Id int IDENTITY(1,1) PRIMARY KEY, Symbol varchar(10) NOT NULL, Precyzja int NOT NULL DEFAULT 0)
-- a goods' units; its basic unit also names it in AsortymentPodstawowej_Id
CREATE TABLE [ModelDanychContainer].[JednostkiMiarAsortymentow] (Id int IDENTITY(1,1) PRIMARY KEY, Asortyment_Id int NOT NULL, AsortymentPodstawowej_Id int NULL,
    JednostkaMiary_Id int NOT NULL)
CREATE TABLE [ModelDanychContainer].[KodyKreskowe] (Id int IDENTITY(1,1) PRIMARY KEY, JednostkaMiaryAsortymentuZKodemPodstawowym_Id int NOT NULL, Kod varchar(40) NOT NULL)
CREATE TABLE [ModelDanychContainer].[PrzelicznikiJednostekMiarAsortymentu] (Id int IDENTITY(1,1) PRIMARY KEY, JednostkaPodrzedna_Id int NOT NULL,
    JednostkaNadrzedna_Id int NOT NULL, LiczbaJednostkiNadrzednej decimal(18, 6) NOT NULL)
CREATE TABLE [ModelDanychContainer].[StanyMagazynowe] (Id int IDENTITY(1,1) PRIMARY KEY, Asortyment_Id int NOT NULL, Magazyn_Id int NOT NULL,
    IloscDostepna decimal(18, 6) NOT NULL DEFAULT 0, IloscZarezerwowanaIlosciowo decimal(18, 6) NOT NULL DEFAULT 0)
-- documents: Typ 1 PW, 2 RW, 3 PZ, 4 WZ, 5 FS, 6 FZ, 7 MM, 9 ZD, 10 ZK; StatusDokumentuId 1 stock reserved, 2 not reserved, 0 none
CREATE TABLE [ModelDanychContainer].[Dokumenty] (Id int IDENTITY(1,1) PRIMARY KEY, Typ int NOT NULL DEFAULT 0, NumerWewnetrzny_PelnaSygnatura varchar(50) NOT NULL,
    DataWprowadzenia datetime NOT NULL, TerminRealizacji datetime NULL, Uwagi varchar(500) NOT NULL DEFAULT '', MagazynId int NULL, StatusDokumentuId int NOT NULL DEFAULT 0,
    Podmiot_Id int NULL, KategoriaDokumentu_Id int NULL, Wartosc_NettoPoRabacie money NOT NULL DEFAULT 0, WartoscTowarowNetto money NOT NULL DEFAULT 0,
    WartoscUslugNetto money NOT NULL DEFAULT 0, KosztMagazynowyUslug money NOT NULL DEFAULT 0, KosztMagazynowyTowarowWydanych money NOT NULL DEFAULT 0,
    KosztMagazynowyTowarowPrzyjetych money NOT NULL DEFAULT 0)
CREATE TABLE [ModelDanychContainer].[PozycjeDokumentu] (Id int IDENTITY(1,1) PRIMARY KEY, Dokument_Id int NOT NULL, AsortymentAktualnyId int NOT NULL,
    JednostkaMiaryAsId int NULL, Ilosc decimal(18, 6) NOT NULL, Cena_NettoPoRabacie money NOT NULL DEFAULT 0, Wartosc_NettoPoRabacie money NOT NULL DEFAULT 0,
    JednostkowyKosztMagazynowy money NOT NULL DEFAULT 0, KosztMagazynowy money NOT NULL DEFAULT 0, Opis varchar(500) NULL)
CREATE TABLE [dbo].[sl_GrupaTw] (grt_Id int NOT NULL PRIMARY KEY, grt_Nazwa varchar(50) NOT NULL)
CREATE TABLE [dbo].[fl__Flagi] (flg_Id int IDENTITY(1,1) PRIMARY KEY, flg_IdGrupy int NOT NULL DEFAULT 0, flg_Text varchar(50) NOT NULL)
GO

-- the example company
INSERT INTO [InsLauncher].[InstalledProducts] (Name, VersionMajor, VersionMinor, VersionBuild) VALUES ('Nexo', 35, 2, 0)
INSERT INTO [ModelDanychContainer].[Podmioty] (Sygnatura_PelnaSygnatura, NazwaSkrocona, NIP, [__MdmDiscriminator__]) VALUES ('FIRMA', 'Firma Produkcyjna Sp. z o.o.', '1234563218', 'PodmiotMojaFirma')
INSERT INTO [ModelDanychContainer].[Podmioty] (Sygnatura_PelnaSygnatura, NazwaSkrocona, NIP) VALUES ('ODBIORCA', 'Odbiorca S.A.', '5260250274')
INSERT INTO [ModelDanychContainer].[Podmioty] (Sygnatura_PelnaSygnatura, NazwaSkrocona, NIP) VALUES ('DOSTAWCA', 'Huta Stali S.A.', '6340197507')
INSERT INTO [ModelDanychContainer].[Firmy] (Firma_Podmiot_Id, Nazwa) SELECT Id, NazwaSkrocona FROM [ModelDanychContainer].[Podmioty]
INSERT INTO [ModelDanychContainer].[Osoby] (Imie, Nazwisko) VALUES ('Jan', 'Kowalski')
INSERT INTO [ModelDanychContainer].[Osoby] (Imie, Nazwisko) VALUES ('Anna', 'Nowak')
INSERT INTO [ModelDanychContainer].[Uzytkownicy] (Id, Osoba_Id, Login, Nazwa) VALUES (NEWID(), 1, 'Szef', 'Jan Kowalski')
INSERT INTO [ModelDanychContainer].[Magazyny] (Symbol, Nazwa) VALUES ('MAG', 'Magazyn główny')
INSERT INTO [ModelDanychContainer].[Magazyny] (Symbol, Nazwa) VALUES ('PRD', 'Magazyn produkcji')
INSERT INTO [ModelDanychContainer].[KategorieDokumentow] (Nazwa, Podtytul) VALUES ('Produkcja', 'Dokumenty produkcji')
INSERT INTO [ModelDanychContainer].[GrupyAsortymentu] (Nazwa) VALUES ('Surowce')
INSERT INTO [ModelDanychContainer].[GrupyAsortymentu] (Nazwa) VALUES ('Wyroby')
INSERT INTO [ModelDanychContainer].[JednostkiMiar] (Symbol, Precyzja) VALUES ('szt.', 0)
INSERT INTO [ModelDanychContainer].[JednostkiMiar] (Symbol, Precyzja) VALUES ('kg', 3)
INSERT INTO [ModelDanychContainer].[Asortymenty] (Symbol, Nazwa, Grupa_Id, CenaEwidencyjna) VALUES ('BLACHA-2', 'Blacha 2 mm', 1, 25)
INSERT INTO [ModelDanychContainer].[Asortymenty] (Symbol, Nazwa, Grupa_Id, CenaEwidencyjna) VALUES ('SRUBA-M8', 'Śruba M8', 1, 0.4)
INSERT INTO [ModelDanychContainer].[Asortymenty] (Symbol, Nazwa, Grupa_Id, CenaEwidencyjna) VALUES ('SZAFKA', 'Szafka metalowa', 2, 450)
INSERT INTO [ModelDanychContainer].[Asortymenty_PolaWlasneAsortyment] (Id, PoleWlasne1, PoleWlasne2) SELECT Id, 'szary', '600x400' FROM [ModelDanychContainer].[Asortymenty] WHERE Symbol = 'SZAFKA'
INSERT INTO [ModelDanychContainer].[JednostkiMiarAsortymentow] (Asortyment_Id, AsortymentPodstawowej_Id, JednostkaMiary_Id)
SELECT a.Id, a.Id, j.Id FROM [ModelDanychContainer].[Asortymenty] a JOIN [ModelDanychContainer].[JednostkiMiar] j ON j.Symbol = CASE WHEN a.Symbol = 'BLACHA-2' THEN 'kg' ELSE 'szt.' END
-- stocks per goods and warehouse
INSERT INTO [ModelDanychContainer].[StanyMagazynowe] (Asortyment_Id, Magazyn_Id, IloscDostepna, IloscZarezerwowanaIlosciowo)
SELECT a.Id, m.Id, 200, 20 FROM [ModelDanychContainer].[Asortymenty] a, [ModelDanychContainer].[Magazyny] m WHERE a.Symbol = 'BLACHA-2' AND m.Symbol = 'MAG'
INSERT INTO [ModelDanychContainer].[StanyMagazynowe] (Asortyment_Id, Magazyn_Id, IloscDostepna)
SELECT a.Id, m.Id, 30 FROM [ModelDanychContainer].[Asortymenty] a, [ModelDanychContainer].[Magazyny] m WHERE a.Symbol = 'BLACHA-2' AND m.Symbol = 'PRD'
INSERT INTO [ModelDanychContainer].[StanyMagazynowe] (Asortyment_Id, Magazyn_Id, IloscDostepna)
SELECT a.Id, m.Id, 1000 FROM [ModelDanychContainer].[Asortymenty] a, [ModelDanychContainer].[Magazyny] m WHERE a.Symbol = 'SRUBA-M8' AND m.Symbol = 'MAG'
INSERT INTO [dbo].[sl_GrupaTw] (grt_Id, grt_Nazwa) VALUES (1, 'Surowce')
-- orders: 50 kg of BLACHA-2 for ODBIORCA (ZK, Typ 10) and 100 kg from DOSTAWCA (ZD, Typ 9), warehouse MAG
INSERT INTO [ModelDanychContainer].[Dokumenty] (Typ, NumerWewnetrzny_PelnaSygnatura, DataWprowadzenia, TerminRealizacji, MagazynId, StatusDokumentuId, Podmiot_Id)
SELECT 10, 'ZK 1/2026', '2026-01-12', '2026-02-27', m.Id, 2, p.Id FROM [ModelDanychContainer].[Magazyny] m, [ModelDanychContainer].[Podmioty] p WHERE m.Symbol = 'MAG' AND p.Sygnatura_PelnaSygnatura = 'ODBIORCA'
INSERT INTO [ModelDanychContainer].[Dokumenty] (Typ, NumerWewnetrzny_PelnaSygnatura, DataWprowadzenia, TerminRealizacji, MagazynId, Podmiot_Id)
SELECT 9, 'ZD 1/2026', '2026-01-14', '2026-02-13', m.Id, p.Id FROM [ModelDanychContainer].[Magazyny] m, [ModelDanychContainer].[Podmioty] p WHERE m.Symbol = 'MAG' AND p.Sygnatura_PelnaSygnatura = 'DOSTAWCA'
INSERT INTO [ModelDanychContainer].[PozycjeDokumentu] (Dokument_Id, AsortymentAktualnyId, JednostkaMiaryAsId, Ilosc, Cena_NettoPoRabacie, Wartosc_NettoPoRabacie)
SELECT d.Id, a.Id, j.Id, CASE d.Typ WHEN 10 THEN 50 ELSE 100 END, 25, CASE d.Typ WHEN 10 THEN 1250 ELSE 2500 END
FROM [ModelDanychContainer].[Dokumenty] d, [ModelDanychContainer].[Asortymenty] a JOIN [ModelDanychContainer].[JednostkiMiarAsortymentow] j ON j.Asortyment_Id = a.Id
WHERE d.Typ IN (9, 10) AND a.Symbol = 'BLACHA-2'
GO
