// Stand-in for the nexo PRO SDK data model (InsERT.Moria.ModelDanych): the entities that the nexo connector
// reads and writes - goods (Asortyment) with units, prices and deliveries, contractors (Podmiot), warehouses,
// documents with their positions, document categories and statuses, users. A BazaNexo (Nexo.Baza.cs) reads them
// from the company database and writes them back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace InsERT.Moria.ModelDanych
{
    public class EntityDataObjectBase
    {
        public int Id { get; set; }
        public bool IsInRecycleBin { get; set; }
    }

    /// <summary>Kind of goods (Rodzaj_Id of Asortymenty): 1 service, 2 goods, 3 returnable packaging, 4 set.</summary>
    public class RodzajAsortymentu
    {
        public int Id { get; set; } = 2;
        public bool CzyTowar() { return Id == 2; }
        public bool CzyUsluga() { return Id == 1; }
        public bool CzyKomplet() { return Id == 4; }
    }

    public class JednostkaMiary : EntityDataObjectBase
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public int Precyzja { get; set; } = 2;
        public override string ToString() { return Symbol; }
    }

    public class KodKreskowy { public string Kod { get; set; } = ""; }

    public class JednostkaMiaryAsortymentu : EntityDataObjectBase
    {
        public JednostkaMiary JednostkaMiary { get; set; }
        public int? Precyzja { get; set; }
        public decimal Przelicznik { get; set; } = 1m;
        public KodKreskowy PodstawowyKodKreskowy { get; set; } = new KodKreskowy();
    }

    public class GrupaAsortymentu : EntityDataObjectBase
    {
        public string Nazwa { get; set; }
    }

    public class Cennik : EntityDataObjectBase
    {
        public string Tytul { get; set; }
        public override string ToString() { return Tytul; }
    }

    public class PozycjaCennika : EntityDataObjectBase
    {
        public Cennik Cennik { get; set; }
        public decimal CenaNetto { get; set; }
        public decimal CenaBrutto { get; set; }
    }

    public class Asortyment : EntityDataObjectBase
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public string Opis { get; set; } = "";
        public string Uwagi { get; set; } = "";
        public string PKWiU { get; set; } = "";
        public decimal CenaEwidencyjna { get; set; }
        public RodzajAsortymentu Rodzaj { get; set; } = new RodzajAsortymentu();
        public GrupaAsortymentu Grupa { get; set; }
        public Podmiot Dostawca { get; set; }
        public ICollection<JednostkaMiaryAsortymentu> JednostkiMiar { get; } = new List<JednostkaMiaryAsortymentu>();
        public JednostkaMiaryAsortymentu PodstawowaJednostkaMiaryAsortymentu { get; set; }
        public ICollection<PozycjaCennika> PozycjeCennika { get; } = new List<PozycjaCennika>();
        public ICollection<Przyjecie> Przyjecia { get; } = new List<Przyjecie>();
        public PolaWlasneEncji PolaWlasne { get; } = new PolaWlasneEncji();

        public Podmiot DostawcaPodstawowy() { return Dostawca; }
    }

    /// <summary>Custom field values of an entity, by field name.</summary>
    public class PolaWlasneEncji
    {
        public Dictionary<string, string> Wartosci { get; } = new Dictionary<string, string>();
        public void UstawWartoscPola(string nazwa, string wartosc) { Wartosci[nazwa] = wartosc; }
    }

    public class Firma { public string Nazwa { get; set; } }
    public class Osoba : EntityDataObjectBase { public string Imie { get; set; } public string Nazwisko { get; set; } }

    public class Adres
    {
        public AdresSzczegoly Szczegoly { get; } = new AdresSzczegoly();
    }

    public class AdresSzczegoly
    {
        public string Miejscowosc { get; set; }
        public string Ulica { get; set; }
        public string NrDomu { get; set; }
        public string NrLokalu { get; set; }
        public string KodPocztowy { get; set; }
    }

    public class Podmiot : EntityDataObjectBase
    {
        public string NazwaSkrocona { get; set; }
        public string Sygnatura { get; set; }
        public string Symbol { get { return Sygnatura ?? NazwaSkrocona; } }
        public string NIP { get; set; } = "";
        public string Uwagi { get; set; } = "";
        public Firma Firma { get; set; }
        public Osoba Osoba { get; set; }
        public List<Adres> Adresy { get; } = new List<Adres>();
    }

    public class Magazyn : EntityDataObjectBase
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
    }

    public class KategoriaDokumentu : EntityDataObjectBase
    {
        public string Nazwa { get; set; }
        public string Podtytul { get; set; } = "";
    }

    public class StatusDokumentu : EntityDataObjectBase
    {
        public string Nazwa { get; set; }
    }

    public class Uzytkownik : EntityDataObjectBase
    {
        public Guid Guid { get; set; } = Guid.NewGuid();
        public string Login { get; set; }
        public string Haslo { get; set; }
        public bool Ukryty { get; set; }
        public Osoba Osoba { get; set; }
    }

    public class Konfiguracja : EntityDataObjectBase
    {
        public string Nazwa { get; set; }
        public string Symbol { get; set; }
    }

    public class NumerDokumentu
    {
        public string PelnaSygnatura { get; set; } = "";
        public override string ToString() { return PelnaSygnatura; }
    }

    public class Dokument : EntityDataObjectBase
    {
        public InsERT.Moria.Dokumenty.Logistyka.TypDokumentu Typ { get; set; }
        public NumerDokumentu NumerWewnetrzny { get; } = new NumerDokumentu();
        public string NumerZewnetrzny { get; set; } = "";
        public DateTime DataWprowadzenia { get; set; } = DateTime.Now;
        public DateTime? TerminRealizacji { get; set; }
        public string Uwagi { get; set; } = "";
        public KategoriaDokumentu KategoriaDokumentu { get; set; }
        public StatusDokumentu StatusDokumentu { get; set; }
        public Podmiot Podmiot { get; set; }
        public Magazyn Magazyn { get; set; }
        public int? MagazynId { get { return Magazyn?.Id; } }
        public ICollection<PozycjaDokumentu> Pozycje { get; } = new List<PozycjaDokumentu>();

        public decimal KosztMagazynowyTowarowPrzyjetych { get { return ZnakRuchu() > 0 ? Pozycje.Where(p => !p.AsortymentAktualny.Rodzaj.CzyUsluga()).Sum(p => p.KosztMagazynowy) : 0m; } }
        public decimal KosztMagazynowyTowarowWydanych { get { return ZnakRuchu() < 0 ? Pozycje.Where(p => !p.AsortymentAktualny.Rodzaj.CzyUsluga()).Sum(p => p.KosztMagazynowy) : 0m; } }
        public decimal KosztMagazynowyUslug { get { return Pozycje.Where(p => p.AsortymentAktualny.Rodzaj.CzyUsluga()).Sum(p => p.KosztMagazynowy); } }

        public InsERT.Moria.Dokumenty.Logistyka.TypDokumentu PodajTypDokumentu() { return Typ; }

        /// <summary>+1 for receipts, -1 for issues, 0 for orders.</summary>
        internal int ZnakRuchu()
        {
            switch (Typ)
            {
                case InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.PrzychodWewnetrzny:
                case InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.PrzyjecieZewnetrzne:
                case InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.FakturaZakupu:
                    return 1;
                case InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.RozchodWewnetrzny:
                case InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.WydanieZewnetrzne:
                case InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.FakturaSprzedazy:
                case InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.PrzyjecieMiedzymagazynowe:
                    return -1;
                default:
                    return 0;
            }
        }
    }

    public class DokumentPZ : Dokument { }
    public class DokumentPW : Dokument { }
    public class DokumentRW : Dokument { }
    public class DokumentWZ : Dokument { }
    public class DokumentZK : Dokument { }
    public class DokumentZD : Dokument { }
    public class DokumentFS : Dokument { }
    public class DokumentFZ : Dokument { }

    public class DokumentMM : Dokument
    {
        /// <summary>The issue half of a one-step transfer (MMW).</summary>
        public Dokument DokumentMMW { get; } = new Dokument { Typ = InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.WydanieMiedzymagazynowe };
    }

    public class CenaPozycji
    {
        public decimal NettoPrzedRabatem { get; set; }
        public decimal NettoPoRabacie { get { return NettoPrzedRabatem; } }
    }

    public class WartoscPozycji
    {
        public decimal NettoPoRabacie { get; set; }
        public decimal BruttoPoRabacie { get; set; }
    }

    /// <summary>A delivery (lot) of goods taken into a warehouse, with what came in and what went out of it.</summary>
    public class Partia : EntityDataObjectBase
    {
        public string Numer { get; set; } = "";
        public string Komentarz { get; set; } = "";
        public decimal Ilosc { get; set; }
        public Przyjecie Przyjecie { get; set; }
        public ICollection<RuchPartii> Przychody { get; } = new List<RuchPartii>();
        public ICollection<RuchPartii> Rozchody { get; } = new List<RuchPartii>();
    }

    public class RuchPartii : EntityDataObjectBase
    {
        public Partia Partia { get; set; }
        public Magazyn Magazyn { get; set; }
        public decimal Ilosc { get; set; }
        public DateTime Data { get; set; }
        public RuchPartii PrzychodPierwotny { get; set; }
    }

    /// <summary>The receipt of a document position: its lots.</summary>
    public class Przyjecie : EntityDataObjectBase
    {
        public PozycjaDokumentu Pozycja { get; set; }
        public ICollection<Partia> Partie { get; } = new List<Partia>();
        public decimal OkreslKosztJednostkowy() { return Pozycja?.JednostkowyKosztMagazynowy ?? 0m; }
    }

    public class PozycjaDokumentu : EntityDataObjectBase
    {
        public Dokument Dokument { get; set; }
        public Asortyment AsortymentAktualny { get; set; }
        public int? AsortymentAktualnyId { get { return AsortymentAktualny?.Id; } }
        public JednostkaMiaryAsortymentu JednostkaMiary { get; set; }
        public decimal Ilosc { get; set; }
        public decimal IloscWJednostceBazowej { get { return Ilosc * (JednostkaMiary?.Przelicznik ?? 1m); } }
        public string Opis { get; set; } = "";
        public DateTime? Termin { get; set; }
        public CenaPozycji Cena { get; } = new CenaPozycji();
        public WartoscPozycji Wartosc { get; } = new WartoscPozycji();
        public decimal JednostkowyKosztMagazynowy { get; set; }
        public decimal KosztMagazynowy { get { return Math.Round(JednostkowyKosztMagazynowy * IloscWJednostceBazowej, 2); } }
        public Partia PartiaZrodlowa { get; set; }
        public Przyjecie Przyjecie { get; set; }
    }
}
