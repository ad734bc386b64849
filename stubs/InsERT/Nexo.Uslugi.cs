// Stand-in for the nexo PRO SDK services (Sfera): the connection manager and handle (Uchwyt), the business-object
// collections that PodajObiektTypu<T>() hands out (goods, contractors, warehouses, documents, configuration,
// statuses, categories, units, printouts) and the business objects (IDokument, IAsortyment, IPodmiot) that edit
// the data of a company database (BazaNexo, Nexo.Baza.cs). Windows of the host program are not shown: there is no host on this machine.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.ModelOrganizacyjny;
using InsERT.Moria.Wydruki;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Mox.ObiektyBiznesowe
{
    public interface IDane<T>
    {
        IQueryable<T> Wszystkie();
    }

    public interface IObiektyBiznesowe<T, TDane>
    {
        TDane Dane { get; }
    }

    public interface IObiektBiznesowy : IDisposable
    {
        bool Zapisz();
        bool Usun();
        /// <summary>Errors of the last save.</summary>
        IEnumerable<string> Bledy { get; }
        void WypiszBledy(bool zWyjatkiem = false, object okno = null);
    }

    /// <summary>Data of a collection over a list that the company database gives.</summary>
    public class DaneListy<T> : IDane<T>
    {
        private readonly Func<IEnumerable<T>> zrodlo;
        public DaneListy(Func<IEnumerable<T>> zrodlo) { this.zrodlo = zrodlo; }
        public IQueryable<T> Wszystkie() { return zrodlo().ToList().AsQueryable(); }
    }
}

namespace InsERT.Moria
{
    public enum NumerWersjiPolWlasnych { Wersja_1, PolaWlasne2, WersjaRozszerzona }
}

namespace InsERT.Moria.ModelDanych
{
    public enum ProductId { Subiekt = 1, Gestor = 2, Rachmistrz = 3, Rewizor = 4, Gratyfikant = 5 }

    public enum DokumentyIndeksy
    {
        Zakup = 1, Sprzedaz = 2, ZamowieniaOdbiorcow = 3, ZamowieniaDostawcom = 4, Magazyn = 10,
        MagazynPrzychodWewnetrzny = 12, MagazynRozchodWewnetrzny = 13
    }

    public enum TypSkalarnyZaawansowanegoPolaWlasnego { Znakowe, Tekst, LiczbaCalkowita, LiczbaRzeczywista, Data, Logiczne }
    public enum TypWzorcaWydruku { DokumentPrzyZleceniu, WydanieZewnetrzne, RozchodWewnetrzny }

    public class GrupaFlag : EntityDataObjectBase
    {
        public string Nazwa { get; set; }
        public List<Tuple<int, Type, int, string>> Nadane { get; } = new List<Tuple<int, Type, int, string>>();
    }

    public class FlagiWlasne
    {
        private readonly BazaNexo baza;
        internal FlagiWlasne(BazaNexo baza) { this.baza = baza; }
        public IDane<GrupaFlag> Dane { get { return new DaneListy<GrupaFlag>(() => baza.Flagi); } }

        public void NadajFlage(int idFlagi, string komentarz, Type typEncji, int idObiektu)
        {
            var grupa = baza.Flagi.FirstOrDefault(f => f.Id == idFlagi);
            if (grupa == null)
                throw new InvalidOperationException("Brak flagi " + idFlagi);
            grupa.Nadane.Add(Tuple.Create(idFlagi, typEncji, idObiektu, komentarz));
        }
    }

    public class DanePolaczenia
    {
        public string Serwer { get; private set; }
        public string Baza { get; private set; }
        public bool UwierzytelnianieWindows { get; private set; }
        public string Uzytkownik { get; private set; }
        public string Haslo { get; private set; }

        public static DanePolaczenia Jawne(string serwer, string baza, bool uwierzytelnianieWindows, string uzytkownik, string haslo,
            bool szyfrowanie, object a1, object a2, object a3, object a4, object a5, object a6)
        {
            return new DanePolaczenia { Serwer = serwer, Baza = baza, UwierzytelnianieWindows = uwierzytelnianieWindows, Uzytkownik = uzytkownik, Haslo = haslo };
        }
    }

    public class MenedzerPolaczen
    {
        public bool DostepDoUI { get; set; }

        /// <summary>Opens the company database; a database without nexo's tables is refused.</summary>
        public InsERT.Moria.Sfera.Uchwyt Polacz(DanePolaczenia dane, ProductId produkt)
        {
            if (string.IsNullOrEmpty(dane.Baza))
                throw new InvalidOperationException("Nie wskazano bazy danych nexo");
            var baza = DaneNexo.Baza(dane.Serwer, dane.Baza, dane.Uzytkownik, dane.Haslo, dane.UwierzytelnianieWindows);
            try
            {
                baza.Skalar("SELECT COUNT(*) FROM [ModelDanychContainer].[Uzytkownicy]");
            }
            catch (SqlException e)
            {
                throw new InvalidOperationException("Baza " + dane.Baza + " nie jest bazą nexo: " + e.Message, e);
            }
            return new InsERT.Moria.Sfera.Uchwyt(baza, dane);
        }
    }

    /// <summary>Default configurations of the documents.</summary>
    public class KonfiguracjeDomyslne
    {
        public Konfiguracja PrzychodWewnetrzny { get; } = new Konfiguracja { Id = 1, Symbol = "PW" };
        public Konfiguracja RozchodWewnetrzny { get; } = new Konfiguracja { Id = 2, Symbol = "RW" };
        public Konfiguracja PrzyjecieZewnetrzne { get; } = new Konfiguracja { Id = 3, Symbol = "PZ" };
        public Konfiguracja WydanieZewnetrzne { get; } = new Konfiguracja { Id = 4, Symbol = "WZ" };
        public Konfiguracja FakturaVAT { get; } = new Konfiguracja { Id = 5, Symbol = "FS" };
        public Konfiguracja FakturaZakupuVAT { get; } = new Konfiguracja { Id = 6, Symbol = "FZ" };
        public Konfiguracja PrzyjecieMiedzymagazynowe { get; } = new Konfiguracja { Id = 7, Symbol = "MM" };
        public Konfiguracja ZamowienieDoDostawcy { get; } = new Konfiguracja { Id = 8, Symbol = "ZD" };
        public Konfiguracja ZamowienieOdKlienta { get; } = new Konfiguracja { Id = 9, Symbol = "ZK" };

        internal IEnumerable<Konfiguracja> Wszystkie()
        {
            return new[] { PrzychodWewnetrzny, RozchodWewnetrzny, PrzyjecieZewnetrzne, WydanieZewnetrzne, FakturaVAT, FakturaZakupuVAT, PrzyjecieMiedzymagazynowe, ZamowienieDoDostawcy, ZamowienieOdKlienta };
        }
    }

    public interface IKonfiguracjeDane : IDane<Konfiguracja> { }

    public interface IKonfiguracje : IObiektyBiznesowe<Konfiguracja, IKonfiguracjeDane>
    {
        KonfiguracjeDomyslne DaneDomyslne { get; }
    }

    public class StatusyDomyslne
    {
        public StatusDokumentu ZamowienieOdKlienta_RezerwacjaStanu { get; internal set; }
        public StatusDokumentu ZamowienieOdKlienta_BezRezerwacji { get; internal set; }
    }

    public interface IStatusyDokumentow : IObiektyBiznesowe<StatusDokumentu, IDane<StatusDokumentu>>
    {
        StatusyDomyslne DaneDomyslne { get; }
    }

    public interface IKategorieDokumentow : IObiektyBiznesowe<KategoriaDokumentu, IDane<KategoriaDokumentu>> { }
    public interface IUzytkownicy : IObiektyBiznesowe<Uzytkownik, IDane<Uzytkownik>> { }

    public interface IWersjaPolWlasnych
    {
        InsERT.Moria.NumerWersjiPolWlasnych NumerWersji { get; }
    }

    public interface IZaawansowanePoleWlasne
    {
        string Nazwa { get; }
        TypSkalarnyZaawansowanegoPolaWlasnego Typ { get; }
    }

    public interface IZaawansowanePolaWlasne
    {
        bool SprobujPobracZaawansowanePolaWlasne<T>(out IEnumerable<IZaawansowanePoleWlasne> definicje);
        bool PosiadaZaawansowanePolaWlasne(Type typ);
    }

    /// <summary>Reads and writes the custom fields of one entity.</summary>
    public interface IPolaWlasneAdv2Accessor
    {
        string PobierzWartoscTypuTekst(string nazwa);
        DateTime? PobierzWartoscTypuData(string nazwa);
        int? PobierzWartoscTypuLiczbaCalkowita(string nazwa);
        decimal? PobierzWartoscTypuLiczbaRzeczywista(string nazwa);
        bool? PobierzWartoscTypuLogicznego(string nazwa);
        void UstawWartoscTypuTekst(string nazwa, string wartosc);
    }

    public class SzablonyDomyslne { public object Towar { get; } = new object(); }

    public interface ISzablonyAsortymentu
    {
        SzablonyDomyslne DaneDomyslne { get; }
    }

    public interface IDokumenty : IObiektyBiznesowe<Dokument, IDane<Dokument>>
    {
        InsERT.Moria.Dokumenty.Logistyka.IDokument Znajdz(Dokument dokument);
    }

    /// <summary>Windows of the host program: none on this machine, showing does nothing.</summary>
    public interface IOkno<T> { void Pokaz(T obiekt); }
    public interface IAsortymentOkno : IOkno<IAsortyment> { }
    public interface IPrzychodWewnetrznyOkno : IOkno<IPrzychodWewnetrzny> { }
    public interface IRozchodWewnetrznyOkno : IOkno<IRozchodWewnetrzny> { }
    public interface IPrzyjecieMiedzymagazynoweOkno : IOkno<IPrzyjecieMiedzymagazynowe> { }
    public interface IZamowienieDoDostawcyOkno : IOkno<IZamowienieDoDostawcy> { }
    public interface IZamowienieOdKlientaOkno : IOkno<IZamowienieOdKlienta> { }

    public class WzorzecWydruku : EntityDataObjectBase { public string Nazwa { get; set; } }

    public class ParametryDrukowania
    {
        public List<WzorzecWydruku> DostepneWzorce { get; } = new List<WzorzecWydruku>();
        public WzorzecWydruku WybranyWzorzec { get; set; }
    }

    public interface IWydruki
    {
        IWydruk Utworz(TypWzorcaWydruku typ);
    }
}

namespace InsERT.Moria.Wydruki
{
    public interface IWydruk : IDisposable
    {
        object ObiektDoWydruku { get; set; }
        ParametryDrukowania ParametryDrukowania { get; }
        void Drukuj(bool ignorujParametry, object filtr);
        IEnumerable<string> PobierzListeBledow();
    }
}

namespace InsERT.Moria.ModelOrganizacyjny
{
    public interface IMagazynyDane : IDane<Magazyn> { }
    public interface IMagazyny : IObiektyBiznesowe<Magazyn, IMagazynyDane> { }
}

namespace InsERT.Moria.Klienci
{
    public interface IPodmiotyDane : IDane<Podmiot>
    {
        IQueryable<Podmiot> WszystkieFirmy();
    }

    public interface IPodmiot : IObiektBiznesowy
    {
        Podmiot Dane { get; }
        Adres DodajAdres(object typ);
    }

    public interface IPodmioty : IObiektyBiznesowe<Podmiot, IPodmiotyDane>
    {
        IPodmiot UtworzFirme();
    }
}

namespace InsERT.Moria.Asortymenty
{
    public interface IAsortymentyDane : IDane<Asortyment> { }
    public interface IGrupyAsortymentuDane : IDane<GrupaAsortymentu> { }

    public interface IJednostkiMiarDane : IDane<JednostkaMiary>
    {
        JednostkaMiary WyszukajPoSymbolu(string symbol);
    }

    public interface IJednostkaMiary : IObiektBiznesowy
    {
        JednostkaMiary Dane { get; }
    }

    public interface IJednostkiMiar : IObiektyBiznesowe<JednostkaMiary, IJednostkiMiarDane>
    {
        IJednostkaMiary Utworz();
    }

    public interface IGrupyAsortymentu : IObiektyBiznesowe<GrupaAsortymentu, IGrupyAsortymentuDane> { }

    public interface IJednostkiMiarAsortymentu
    {
        void UstawPodstawowaJednostkeMiary(JednostkaMiary jednostka);
    }

    public interface IAsortyment : IObiektBiznesowy
    {
        Asortyment Dane { get; }
        IJednostkiMiarAsortymentu JednostkiMiary { get; }
        void WypelnijNaPodstawieSzablonu(object szablon);
    }

    public interface IAsortymenty : IObiektyBiznesowe<Asortyment, IAsortymentyDane>
    {
        IAsortyment Znajdz(Asortyment asortyment);
        IAsortyment Znajdz(string symbol);
        IAsortyment Utworz();
    }
}

namespace InsERT.Moria.Dokumenty.Logistyka
{
    public enum TypDokumentu
    {
        Nieznany, PrzychodWewnetrzny, RozchodWewnetrzny, PrzyjecieZewnetrzne, WydanieZewnetrzne, FakturaSprzedazy, FakturaZakupu,
        PrzyjecieMiedzymagazynowe, WydanieMiedzymagazynowe, ZamowienieDoDostawcy, ZamowienieOdKlienta
    }

    public interface IDokument : IObiektBiznesowy
    {
        Dokument Dokument { get; }
    }

    public interface IPozycjeDokumentu : IEnumerable<PozycjaDokumentu>
    {
        PozycjaDokumentu Dodaj(Asortyment asortyment, decimal ilosc, JednostkaMiaryAsortymentu jednostka);
    }

    public class PozycjaRozbicia
    {
        public Partia PartiaZrodlowa { get; set; }
        public decimal Ilosc { get; set; }
        public string KodDostawy { get; set; }
    }

    public interface IRozbiciePozycji
    {
        void ZakonczRozbicie();
    }

    public interface IRozbiciePozycjiRozchodowe : IRozbiciePozycji
    {
        IEnumerable<PozycjaRozbicia> Pozycje { get; }
    }

    public interface IRozbiciePozycjiPrzyjeciowe : IRozbiciePozycji
    {
        IEnumerable<PozycjaRozbicia> Pozycje { get; }
    }

    public interface IDokumentZRozbiciem
    {
        IRozbiciePozycji RozpocznijRozbicie(PozycjaDokumentu pozycja);
    }

    public class Platnosci
    {
        public bool Domyslne { get; private set; }
        public void DodajPlatnosciDomyslne() { Domyslne = true; }
    }

    public interface IDokumentLogistyczny<TDok> : IDokument, IDokumentZRozbiciem where TDok : Dokument
    {
        TDok Dane { get; }
        IPozycjeDokumentu Pozycje { get; }
    }

    public interface IPrzychodWewnetrzny : IDokumentLogistyczny<DokumentPW> { }
    public interface IRozchodWewnetrzny : IDokumentLogistyczny<DokumentRW> { }
    public interface IPrzyjecieZewnetrzne : IDokumentLogistyczny<DokumentPZ> { }
    public interface IWydanieZewnetrzne : IDokumentLogistyczny<DokumentWZ> { }
    public interface IDokumentSprzedazy : IDokumentLogistyczny<DokumentFS> { Platnosci Platnosci { get; } }
    public interface IDokumentZakupu : IDokumentLogistyczny<DokumentFZ> { Platnosci Platnosci { get; } }
    public interface IZamowienieDoDostawcy : IDokumentLogistyczny<DokumentZD> { }
    public interface IZamowienieOdKlienta : IDokumentLogistyczny<DokumentZK> { }

    public interface IPrzyjecieMiedzymagazynowe : IDokumentLogistyczny<DokumentMM>
    {
        void UtworzJakoPrzesuniecieJednokrokowe();
    }

    public interface IDokumentyLogistyczne<TDok, TObiekt> : IObiektyBiznesowe<TDok, IDane<TDok>>
    {
        TObiekt Utworz(Konfiguracja konfiguracja);
        TObiekt Znajdz(TDok dokument);
    }

    public interface IPrzychodyWewnetrzne : IDokumentyLogistyczne<DokumentPW, IPrzychodWewnetrzny> { }
    public interface IRozchodyWewnetrzne : IDokumentyLogistyczne<DokumentRW, IRozchodWewnetrzny> { }
    public interface IPrzyjeciaZewnetrzne : IDokumentyLogistyczne<DokumentPZ, IPrzyjecieZewnetrzne> { }
    public interface IWydaniaZewnetrzne : IDokumentyLogistyczne<DokumentWZ, IWydanieZewnetrzne> { }
    public interface IDokumentySprzedazy : IDokumentyLogistyczne<DokumentFS, IDokumentSprzedazy> { }
    public interface IDokumentyZakupu : IDokumentyLogistyczne<DokumentFZ, IDokumentZakupu> { }
    public interface IPrzyjeciaMiedzymagazynowe : IDokumentyLogistyczne<DokumentMM, IPrzyjecieMiedzymagazynowe> { }
    public interface IZamowieniaDoDostawcow : IDokumentyLogistyczne<DokumentZD, IZamowienieDoDostawcy> { }
    public interface IZamowieniaOdKlientowDane : IDane<DokumentZK> { }
    public interface IZamowieniaOdKlientow : IDokumentyLogistyczne<DokumentZK, IZamowienieOdKlienta> { }
}
