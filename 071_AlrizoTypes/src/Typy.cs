namespace Alrizo.Types
{
    /// <summary>
    /// Kinds of warehouse documents; Param.GetMainTypDokumentu maps each to the symbol used by the warehouse system.
    /// </summary>
    public enum TypDokumentu
    {
        RezerwacjeMa,
        RezerwacjePz,
        ZamówienieOdOdbiorcy,
        ZamówienieDostawcy,
        ZamówieniePrzewozowe,
        ZamOdb,
        Zam,
        POdb,
        PW,
        RW,
        Paragon,
        PP,
        RP,
        ZG_produkcja,
        Przychodowy,
        KL,
        ZD,
        Inwentaryzacja,
        Kosztowy,
        WydanieZewnetrzneZlecenia,
        Rozchodowy,
        ZD_TOW,
        ZK_TOW,
        FakturaSprzedaży,
        FakturaZakupu,
        PrzyjęciezZakupu,
        PZ,
        PrzyjeciePZ,
        WZ,
        WydanieWZ,
        OddanieBufor,
        PrzesBuforOut,
        RWBufor,
        InwentaryzacjaUder,
        KorektaSpec,
        Zamowienie,
        Reserve,
        DOK,
        Rezerwacja,
        ZamowienieRezerwacji,
        ZK,
        SP,
        ZaliczkaOdbiorcy,
        DostawaWewnętrzna,
        ZamowienieOdOdbiorcy,
        ZamowienieDoDostawcy,
        ZapotrzebowanieNaZlecenieProdukcyjne,
        ProtokolPrzesuniecaMiedzymagazynowego,
        PrzyjecieZewnetrzne,
        fakturaKorygującaKorygująca,
        fakturaKorygująca,
        FakturaKorygujaca,
        FakturaSprzedazy,
        MM,
        FZ,
        FS,
        RPP,
        Wydanie,
        PA,
        ZamowienieZlozone,
        PrzesuniecieMiedzymagazynowe,
        ZamowieniePrzyjete,
        PrzyjeciaMiedzymagazynowe,
        FV,
        ZZ,
        Nieznany,
        PrzyjecieMiedzymagazynowe,
        ZamowienieOdKlienta,
        // one kind of document under the names that the settings window reads (Pw, ...) and saves (PW, ...), the
        // parameters keep (RozchodWewnetrzny, ...) and the reports' document lines ask for (Rozchod, ...)
        Pw = PW,
        Rw = RW,
        Rp = RP,
        Rpp = RPP,
        RPp = RPP,
        Wz = WZ,
        Mm = MM,
        Zd = ZD,
        Zk = ZK,
        RozchodWewnetrzny = RW,
        PrzychodWewnetrzny = PW,
        RozliczenieProdukcji = RP,
        PrzyjęcieProdukcji = RPP,
        WydanieZewnetrzne = WZ,
        WydanieWewnetrzne = RW,
        Przesunięcie = MM,
        DokumentInwentaryzacyjny = ZD,
        ZamowienieKlienta = ZK,
        Rozchod = RW,
        Przychod = PW,
        WydaniaNaProdukcje = RW,
        PrzyjeciaZProdukcji = PW
    }

    /// <summary>
    /// Roles a warehouse plays for production (raw materials, products, waste, ...).
    /// </summary>
    public enum RodzajMagazynu
    {
        Surowce,
        Gotowy,
        Produkcyjny,
        Surowców,
        Gotowych,
        Kooperacyjny,
        ZapasyRegionalneGalvanor,
        Polprodukty,
        Produkty,
        Braki,
        Odpady,
        KooperacyjneLiniowe,
        ProdH,
        Produkcja,
        Magazyn,
        Surowiec,
        Polprodukt,
        Maszyny,
        Gala,
        Wyroby,
        DrogaProdukcji,
        ProdukcyjnyZewnetrzny,
        TowaryGP,
        ProdukcjaPW,
        prod_w,
        prod,
        Produktow,
        Odbiorca,
        Materialowy,
        Produkt,
        ProduktGotowy,
        // the warehouses that the settings assign (materials, semi-products, products, rejects, waste, the cooperation
        // input) under the names that the settings window reads and saves them, the goods, the production order's
        // documents, the report window and the shipping of orders ask for
        Technologiczny = Surowce,
        Podstawowy = Polprodukty,
        MaterialyProdukcja = Produkty,
        Brakow = Braki,
        Odpadow = Odpady,
        Materialy = Surowce,
        Surowcowy = Surowce,
        SuroweRW = Surowce,
        MagazynSurowca = Surowce,
        PaletoweProdukcja = Polprodukty,
        PółProdukty = Polprodukty,
        Polproduktow = Polprodukty,
        MagazynPolproduktow = Polprodukty,
        Gotowe = Produkty,
        SklepProd = Produkty,
        MagazynProduktow = Produkty,
        Brak = Braki,
        MagazynBrakow = Braki,
        MagazynOdpadow = Odpady,
        MagazynWejsciowyKL = KooperacyjneLiniowe,
        MagazynWejsciowyKl = KooperacyjneLiniowe,
        // the warehouse on which the stock check (Bilansowanie.CheckStan) finds the goods of a line without its own
        // warehouse: the settings' KL warehouse (KlMag), as Param gives it
        Klient = KooperacyjneLiniowe
    }

    /// <summary>
    /// Kinds of goods as the warehouse system reports them: goods 1, service 2, returnable packaging 4 and set 8 are
    /// Subiekt GT's numbers, which the goods views of the connectors write (xpoTowViewMag of nexo, the refresh of
    /// Subiekt GT and Navireo); Usługa is the same kind as Usluga.
    /// </summary>
    public enum RodzajTowaru
    {
        Usluga = 2,
        Usługa = Usluga,
        Handlowy = 9,
        Sprzedażowy,
        Arktykul,
        Surowiec,
        Material,
        pt_Towar,
        Wyrob,
        Towar = 1,
        KomplementTowaru = 16,
        Zestaw = 8,
        Opakowanie = 4,
        ObcyWytwor = 17,
        Surowce,
        Materialowy
    }

    /// <summary>
    /// Kinds of items in a structure, and of goods added to the warehouse system (TowRow.Typ: the connectors add a
    /// service for Usluga, goods for the others).
    /// </summary>
    public enum TypTowaru
    {
        Sprzedażny,
        Usluga,
        Operacja,
        Skaldnik,
        Magazyn,
        wyrób_gotowy,
        // the kinds of goods (RodzajTowaru) under their own names, as the structures import reads a sheet's Rodzaj
        Handlowy,
        Sprzedażowy,
        Arktykul,
        Surowiec,
        Material,
        pt_Towar,
        Wyrob,
        Towar,
        KomplementTowaru,
        Zestaw,
        Opakowanie,
        ObcyWytwor,
        Surowce,
        Materialowy,
        Usługa = Usluga
    }

    /// <summary>
    /// Which orders to load.
    /// </summary>
    public enum TypZamowienia
    {
        Wszystkie,
        Partnera,
        WSZYSTKIE,
        Dostawca,
        Klienta,
        Odbiorca,
        Produkcyjne
    }

    /// <summary>
    /// Which order states to load.
    /// </summary>
    public enum StatusZamowienia
    {
        Czynne,
        Otwarte,
        NIEZREALIZOWANE,
        Aktualne,
        Nowe,
        Realizowane,
        Aktywne,
        Rozpoczete
    }

    /// <summary>
    /// How a task is carried out.
    /// </summary>
    public enum SposobRealizacjiEnum
    {
        Normalny,
        Agregacja,
        Wlasna,
        Standardowy,
        Bezskladnikow,
        OpleceniePlanowe
    }

    /// <summary>
    /// Kinds of pay rate: none 0, piecework 1 and hourly 2 under the names the screens give them (the goods card's
    /// and the settings' rate radio groups store these values, the card selects index value - 1, the reports compare
    /// the product's rate with Akord and Godzinowa).
    /// </summary>
    public enum TypStawkiEnum
    {
        Brak = 0,
        Akord = 1,
        Akordowa = 1,
        Globalna = 1,
        Godzinowa = 2,
        Godz = 2,
        Indywidualna = 2,
        Dniowka = 2,
        Technologiczny = 3,
        Ryczalt = 4
    }

    /// <summary>
    /// Kinds of receipt into a warehouse.
    /// </summary>
    public enum TypPrzychodu
    {
        Produkcja = 2,
        Braki,
        Odpady,
        PwSkladnikow,
        Normalny,
        DoPW,
        BrakKoop,
        Korekta,
        ZewnetrznaOperacyjna,
        Zakupu,
        // the names under which the realisation of a report asks for the receipt of the product and of its waste
        Wyrob = Produkcja,
        Odpad = Odpady,
        // and those under which express realisation asks for them, waste first (as a production order's own realisation)
        PrzychodNiePrzyjmujNaStan = Odpady,
        PrzychodStandard = Produkcja
    }

    /// <summary>
    /// Warehouse systems the program can work with.
    /// </summary>
    public enum SystemMagazynowy
    {
        SzybkiMagazyn,
        PrawdziwyMagazyn,
        WbudowanyMagazyn,
        Soneta,
        LibraBase,
        LibraNova,
        Optima,
        Handel,
        MagazynNEXO,
        Nexo,
        Navireo,
        Handlowy,
        Optivo,
        Zewnetrzny,
        SqlZDll,
        Comarch,
        Enovo,
        NEXO
    }

    /// <summary>
    /// Fields of goods that IMagazyn.GetTow returns as text.
    /// </summary>
    public enum PoleTowaruEnum
    {
        OstatniaCenaZakupu,
        StanMinimalny,
        /// <summary>The same field as StanMinimalny (goods ask for it under either name).</summary>
        StanMin = StanMinimalny,
        Cena,
        Symbol,
        Nazwa,
        Jm,
        NajwiekszaMozliwaIlosc,
        Swww,
        CasDostawy,
        /// <summary>The same field as CasDostawy, the goods' delivery time in days (Navireo answers it under this name).</summary>
        CzasWysylki = CasDostawy,
        /// <summary>The same field as CasDostawy (the demand analysis asks the delivery days under this name).</summary>
        WspUchwyt = CasDostawy,
        JednMiary
    }

    /// <summary>
    /// Where a document comes from.
    /// </summary>
    public enum ZrodloDokumentu
    {
        Produkcja1,
        Produkcja,
        Produkcja2,
        Produkcja3,
        OstatniPrzychod,
        OstatniRozchod,
        Sztuczny,
        Rejestracja,
        MagazynProdukcji,
        MagazynWewnetrzny,
        MagazynZewnetrzny,
        Kooperacja,
        AlrizoERP,
        Zlecenia,
        // the order's costs count the internal issues of this source: those that PutRw writes for an order (its
        // manual issue of materials, the RW of reporting and of 'Dokumenty na żądanie') and 'Dodaj dokument' RW
        Reczny = Produkcja
    }

    /// <summary>
    /// Ways an order is closed.
    /// </summary>
    public enum TypyZakonczenia
    {
        // a department's closing mode as the department editor stores it (1-5, none: 0), which the report
        // window reads; its two RW modes make the department one of RW type
        Brak = 0,
        ZeSpisu = 1,
        SamoZakon = 2,
        RecznoZakon = 3,
        WgRozchodu = 4,
        WgListy = 5,
        RWDebet = WgRozchodu,
        RWKredyt = WgListy,
        PoPotwZoper = 6,
        PoPotwZoperPrac,
        BezRw,
        BezRwZPrzyjeciem,
        WszystkieWydane,
        Magazynowe,
        SGB,
        InnyPm_RW,
        InnyPm_RW_ZPotwierdzeniemIlosci,
        KosztJednostkowy,
        BrakDostepu,
        Zwykle,
        Normalny,
        // the editor's modes 1-5 under the names that the realisation of a report reads: report only (an issue
        // recorded in the program), PW of the whole quantity, PW of the confirmed quantity, RW and PW of the whole
        // quantity, RW and PW of the confirmed quantity
        NowyNaPodstawieRWPW = ZeSpisu,
        Zbiorczy = SamoZakon,
        WykonaneNaPodstawieRWPW = RecznoZakon,
        BilansujacyWszystkieTowary = WgRozchodu,
        BilansujËšacyZPodzialemNaBrakII = WgListy
    }

    /// <summary>
    /// States of a work report.
    /// </summary>
    public enum EnumStatus
    {
        Dowolony,
        Rozpoczeta,
        Przerwa,
        PrzerwaAutomatyczna,
        Zatwierdzona,
        // a report started and not yet closed: the scanner's stop looks for the status a new report gets
        Niezakonczony = Dowolony
    }

    /// <summary>
    /// Whether balancing asks to print the order.
    /// </summary>
    public enum EnumPytanieOWydrukZleceniaPrzyBilansowaniu
    {
        TRZEBA_PYTAC_O_WYDRUK,
        NieWypisuj,
        Wypisuj,
        NieWyswietlaj
    }

    /// <summary>
    /// How the cost of a product is found.
    /// </summary>
    public enum RodzajKosztuProduktu
    {
        Tmp,
        End,
        Standardowo,
        Zlecenie,
        ProduktOptymalny,
        PobieranieKosztuMaterialu,
        Brak
    }

    /// <summary>
    /// Print templates.
    /// </summary>
    public enum WzorceWydruku
    {
        Działowy,
        JedynyWspieranyWzorTPW019,
        Raporty,
        TablicaTacy,
        ZleceniaDeVice,
        _13
    }

    /// <summary>
    /// Fields of an employee that IMagazyn.GetPrac returns as text.
    /// </summary>
    public enum PolePracownikaEnum
    {
        Kod,
        Imie,
        ImieNazwisko,
        Nazwisko,
        NazwiskoImie,
        IdentyfikatorGt,
        NazwiskoIImie,
        ImieINazwisko,
        GT_Integracja_NazwaUzytkownika,
        imie,
        imieNazwisko,
        kod,
        nazwisko,
        nazwiskoImie
    }

    /// <summary>
    /// What to do with a zero rate.
    /// </summary>
    public enum KontrolaZerowejStawkiEnum
    {
        BlokowzacNieDozwolone,
        Pytaj,
        Wymuszaj,
        PytajPrzyZapisywaniu
    }

    /// <summary>
    /// Versions of the custom fields of the warehouse system.
    /// </summary>
    public enum NumerWersjiPolWlasnych
    {
        WersjaRozszerzona,
        Wersja_1,
        PolaWlasne2
    }

}
