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
        Wz,
        RPp,
        Rw,
        Pw,
        Mm,
        Przychodowy,
        KL,
        ZD,
        Inwentaryzacja,
        Kosztowy,
        WydanieZewnetrzneZlecenia,
        Rozchodowy,
        ZD_TOW,
        ZK_TOW,
        RozchodWewnetrzny,
        PrzychodWewnetrzny,
        FakturaSprzedaży,
        FakturaZakupu,
        RozliczenieProdukcji,
        WydanieZewnetrzne,
        Przesunięcie,
        DokumentInwentaryzacyjny,
        PrzyjęcieProdukcji,
        ZamowienieKlienta,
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
        Rozchod,
        Przychod,
        Zamowienie,
        Reserve,
        DOK,
        Rezerwacja,
        ZamowienieRezerwacji,
        ZK,
        SP,
        WydanieWewnetrzne,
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
        Rp,
        Rpp,
        Zd,
        Zk,
        WydaniaNaProdukcje,
        PrzyjeciaZProdukcji,
        PA,
        ZamowienieZlozone,
        PrzesuniecieMiedzymagazynowe,
        ZamowieniePrzyjete,
        PrzyjeciaMiedzymagazynowe,
        FV,
        ZZ,
        Nieznany,
        PrzyjecieMiedzymagazynowe,
        ZamowienieOdKlienta
    }

    /// <summary>
    /// Roles a warehouse plays for production (raw materials, products, waste, ...).
    /// </summary>
    public enum RodzajMagazynu
    {
        Klient,
        Surowce,
        PółProdukty,
        Gotowe,
        PaletoweProdukcja,
        Materialy,
        Surowcowy,
        Gotowy,
        Produkcyjny,
        Technologiczny,
        Podstawowy,
        MaterialyProdukcja,
        Brakow,
        Odpadow,
        Surowców,
        Gotowych,
        SklepProd,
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
        Brak,
        MagazynWejsciowyKl,
        SuroweRW,
        TowaryGP,
        ProdukcjaPW,
        prod_w,
        prod,
        Produktow,
        Polproduktow,
        Odbiorca,
        MagazynSurowca,
        MagazynProduktow,
        MagazynPolproduktow,
        MagazynBrakow,
        MagazynOdpadow,
        MagazynWejsciowyKL,
        Materialowy,
        Produkt,
        ProduktGotowy
    }

    /// <summary>
    /// Kinds of goods as the warehouse system reports them.
    /// </summary>
    public enum RodzajTowaru
    {
        Usluga,
        Usługa,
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
        Materialowy
    }

    /// <summary>
    /// Kinds of items in a structure.
    /// </summary>
    public enum TypTowaru
    {
        Sprzedażny,
        Usluga,
        Operacja,
        Skaldnik,
        Magazyn,
        wyrób_gotowy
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
    /// Kinds of pay rate.
    /// </summary>
    public enum TypStawkiEnum
    {
        Akord,
        Akordowa,
        Technologiczny,
        Godzinowa,
        Ryczalt,
        Godz,
        Globalna,
        Indywidualna,
        Brak,
        Dniowka
    }

    /// <summary>
    /// Kinds of receipt into a warehouse.
    /// </summary>
    public enum TypPrzychodu
    {
        PrzychodNiePrzyjmujNaStan,
        PrzychodStandard,
        Produkcja,
        Braki,
        Odpady,
        PwSkladnikow,
        Normalny,
        DoPW,
        BrakKoop,
        Odpad,
        Wyrob,
        Korekta,
        ZewnetrznaOperacyjna,
        Zakupu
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
        WspUchwyt,
        Cena,
        Symbol,
        CzasWysylki,
        Nazwa,
        Jm,
        NajwiekszaMozliwaIlosc,
        Swww,
        CasDostawy,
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
        Reczny,
        Zlecenia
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
        NowyNaPodstawieRWPW,
        WszystkieWydane,
        Zbiorczy,
        WykonaneNaPodstawieRWPW,
        BilansujacyWszystkieTowary,
        BilansujËšacyZPodzialemNaBrakII,
        Magazynowe,
        SGB,
        InnyPm_RW,
        InnyPm_RW_ZPotwierdzeniemIlosci,
        KosztJednostkowy,
        BrakDostepu,
        Zwykle,
        Normalny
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
