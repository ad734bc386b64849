// Stand-in for the nexo PRO Sfera handle (InsERT.Moria.Sfera.Uchwyt) and the classes behind the service
// interfaces it hands out. Everything works on the BazaNexo of the opened company database (Nexo.Baza.cs); saving
// a document numbers it and books its stock effect (the warehouse's stock; lots of receipts, issues from lots).
using System;
using System.Collections;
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

namespace InsERT.Moria.Sfera
{
    using Uzytkownik = InsERT.Moria.ModelDanych.Uzytkownik;

    /// <summary>The nexo WPF application host: none on this machine, it only keeps what the caller sets.</summary>
    public class AplikacjaWpf
    {
        public dynamic MainWindow { get; set; }
        public dynamic ShutdownMode { get; set; }
        public bool Zamknieta { get; private set; }
        public void Shutdown() { Zamknieta = true; }
    }

    /// <summary>A connection to one nexo database; an operator must log in before the services are handed out.</summary>
    public class Uchwyt : IDisposable
    {
        private readonly DanePolaczenia dane;
        private readonly Dictionary<Type, object> uslugi = new Dictionary<Type, object>();

        internal Uchwyt(BazaNexo baza, DanePolaczenia dane)
        {
            Baza = baza;
            this.dane = dane;
            var konfiguracje = new KonfiguracjeDomyslne();
            var statusy = new StatusyDomyslne();
            statusy.ZamowienieOdKlienta_RezerwacjaStanu = Status(baza, "Rezerwacja stanu");
            statusy.ZamowienieOdKlienta_BezRezerwacji = Status(baza, "Bez rezerwacji");
            Dodaj<IMagazyny>(new Uslugi.Magazyny(baza));
            Dodaj<IAsortymenty>(new Uslugi.Asortymenty(baza));
            Dodaj<IJednostkiMiar>(new Uslugi.JednostkiMiar(baza));
            Dodaj<IGrupyAsortymentu>(new Uslugi.GrupyAsortymentu(baza));
            Dodaj<IPodmioty>(new Uslugi.Podmioty(baza));
            Dodaj<IKonfiguracje>(new Uslugi.Konfiguracje(konfiguracje));
            Dodaj<IStatusyDokumentow>(new Uslugi.StatusyDokumentow(baza, statusy));
            Dodaj<IKategorieDokumentow>(new Uslugi.KategorieDokumentow(baza));
            Dodaj<IUzytkownicy>(new Uslugi.Uzytkownicy(baza));
            Dodaj<IDokumenty>(new Uslugi.Dokumenty(baza));
            Dodaj<IWersjaPolWlasnych>(new Uslugi.WersjaPolWlasnych());
            Dodaj<IZaawansowanePolaWlasne>(new Uslugi.ZaawansowanePolaWlasne());
            Dodaj<ISzablonyAsortymentu>(new Uslugi.SzablonyAsortymentu());
            Dodaj<IWydruki>(new Uslugi.Wydruki());
            Dodaj<IPrzychodyWewnetrzne>(new Uslugi.PrzychodyWewnetrzne(baza));
            Dodaj<IRozchodyWewnetrzne>(new Uslugi.RozchodyWewnetrzne(baza));
            Dodaj<IPrzyjeciaZewnetrzne>(new Uslugi.PrzyjeciaZewnetrzne(baza));
            Dodaj<IWydaniaZewnetrzne>(new Uslugi.WydaniaZewnetrzne(baza));
            Dodaj<IDokumentySprzedazy>(new Uslugi.DokumentySprzedazy(baza));
            Dodaj<IDokumentyZakupu>(new Uslugi.DokumentyZakupu(baza));
            Dodaj<IPrzyjeciaMiedzymagazynowe>(new Uslugi.PrzyjeciaMiedzymagazynowe(baza));
            Dodaj<IZamowieniaDoDostawcow>(new Uslugi.ZamowieniaDoDostawcow(baza));
            Dodaj<IZamowieniaOdKlientow>(new Uslugi.ZamowieniaOdKlientow(baza));
            var okno = new Uslugi.Okno();
            Dodaj<IAsortymentOkno>(okno);
            Dodaj<IPrzychodWewnetrznyOkno>(okno);
            Dodaj<IRozchodWewnetrznyOkno>(okno);
            Dodaj<IPrzyjecieMiedzymagazynoweOkno>(okno);
            Dodaj<IZamowienieDoDostawcyOkno>(okno);
            Dodaj<IZamowienieOdKlientaOkno>(okno);
        }

        private static StatusDokumentu Status(BazaNexo baza, string nazwa)
        {
            var status = baza.Statusy.FirstOrDefault(s => s.Nazwa == nazwa);
            if (status == null)
                baza.Statusy.Add(status = new StatusDokumentu { Id = baza.NoweId(), Nazwa = nazwa });
            return status;
        }

        private void Dodaj<T>(T usluga) { uslugi[typeof(T)] = usluga; }

        public BazaNexo Baza { get; }
        public Uzytkownik ZalogowanyOperator { get; private set; }

        /// <summary>Logs the operator in; false for an unknown operator or a wrong password.</summary>
        public bool ZalogujOperatora(Guid operatorId, string haslo)
        {
            var uzytkownik = Baza.Uzytkownicy.FirstOrDefault(u => u.Guid == operatorId && !u.IsInRecycleBin);
            if (uzytkownik == null || uzytkownik.Haslo != (haslo ?? ""))
                return false;
            ZalogowanyOperator = uzytkownik;
            return true;
        }

        public T PodajObiektTypu<T>()
        {
            if (ZalogowanyOperator == null)
                throw new InvalidOperationException("Operator nie jest zalogowany do nexo");
            if (!uslugi.TryGetValue(typeof(T), out var usluga))
                throw new NotSupportedException("Brak obiektu typu " + typeof(T).FullName);
            return (T)usluga;
        }

        /// <summary>The SQL connection settings of the opened database (not opened here).</summary>
        public SqlConnection PodajPolaczenie()
        {
            var builder = new SqlConnectionStringBuilder { DataSource = dane.Serwer ?? "", InitialCatalog = dane.Baza ?? "", IntegratedSecurity = dane.UwierzytelnianieWindows };
            if (!dane.UwierzytelnianieWindows)
            {
                builder.UserID = dane.Uzytkownik ?? "";
                builder.Password = dane.Haslo ?? "";
            }
            return new SqlConnection(builder.ConnectionString);
        }

        public FlagiWlasne FlagiWlasne() { return new FlagiWlasne(Baza); }
        public IStatusyDokumentow StatusyDokumentow() { return PodajObiektTypu<IStatusyDokumentow>(); }
        public IPrzyjeciaZewnetrzne PrzyjeciaZewnetrzne() { return PodajObiektTypu<IPrzyjeciaZewnetrzne>(); }
        public IDokumentySprzedazy DokumentySprzedazy() { return PodajObiektTypu<IDokumentySprzedazy>(); }
        public IDokumentyZakupu DokumentyZakupu() { return PodajObiektTypu<IDokumentyZakupu>(); }

        public IPolaWlasneAdv2Accessor UtworzPolaWlasneAdv2Accessor(object obiekt, bool tylkoOdczyt)
        {
            return new Uslugi.PolaWlasneAccessor(obiekt as Asortyment);
        }

        public void Dispose()
        {
            ZalogowanyOperator = null;
        }
    }
}

namespace InsERT.Moria.Sfera.Uslugi
{
    using Uzytkownik = InsERT.Moria.ModelDanych.Uzytkownik;

    internal class Kolekcja<T, TDane> : IObiektyBiznesowe<T, TDane>
    {
        public TDane Dane { get; protected set; }
    }

    internal class DaneKonfiguracji : DaneListy<Konfiguracja>, IKonfiguracjeDane { public DaneKonfiguracji(Func<IEnumerable<Konfiguracja>> z) : base(z) { } }
    internal class DaneMagazynow : DaneListy<Magazyn>, IMagazynyDane { public DaneMagazynow(Func<IEnumerable<Magazyn>> z) : base(z) { } }
    internal class DaneAsortymentow : DaneListy<Asortyment>, IAsortymentyDane { public DaneAsortymentow(Func<IEnumerable<Asortyment>> z) : base(z) { } }
    internal class DaneGrup : DaneListy<GrupaAsortymentu>, IGrupyAsortymentuDane { public DaneGrup(Func<IEnumerable<GrupaAsortymentu>> z) : base(z) { } }
    internal class DaneZamowienOdKlientow : DaneListy<DokumentZK>, IZamowieniaOdKlientowDane { public DaneZamowienOdKlientow(Func<IEnumerable<DokumentZK>> z) : base(z) { } }

    internal class Magazyny : Kolekcja<Magazyn, IMagazynyDane>, IMagazyny
    {
        public Magazyny(BazaNexo baza) { Dane = new DaneMagazynow(() => baza.Magazyny); }
    }

    internal class GrupyAsortymentu : Kolekcja<GrupaAsortymentu, IGrupyAsortymentuDane>, IGrupyAsortymentu
    {
        public GrupyAsortymentu(BazaNexo baza) { Dane = new DaneGrup(() => baza.Grupy); }
    }

    internal class Konfiguracje : Kolekcja<Konfiguracja, IKonfiguracjeDane>, IKonfiguracje
    {
        public Konfiguracje(KonfiguracjeDomyslne domyslne)
        {
            DaneDomyslne = domyslne;
            Dane = new DaneKonfiguracji(() => domyslne.Wszystkie());
        }
        public KonfiguracjeDomyslne DaneDomyslne { get; }
    }

    internal class StatusyDokumentow : Kolekcja<StatusDokumentu, IDane<StatusDokumentu>>, IStatusyDokumentow
    {
        public StatusyDokumentow(BazaNexo baza, StatusyDomyslne domyslne)
        {
            DaneDomyslne = domyslne;
            Dane = new DaneListy<StatusDokumentu>(() => baza.Statusy);
        }
        public StatusyDomyslne DaneDomyslne { get; }
    }

    internal class KategorieDokumentow : Kolekcja<KategoriaDokumentu, IDane<KategoriaDokumentu>>, IKategorieDokumentow
    {
        public KategorieDokumentow(BazaNexo baza) { Dane = new DaneListy<KategoriaDokumentu>(() => baza.Kategorie); }
    }

    internal class Uzytkownicy : Kolekcja<Uzytkownik, IDane<Uzytkownik>>, IUzytkownicy
    {
        public Uzytkownicy(BazaNexo baza) { Dane = new DaneListy<Uzytkownik>(() => baza.Uzytkownicy); }
    }

    internal class Dokumenty : Kolekcja<Dokument, IDane<Dokument>>, IDokumenty
    {
        private readonly BazaNexo baza;
        public Dokumenty(BazaNexo baza) { this.baza = baza; Dane = new DaneListy<Dokument>(() => baza.Dokumenty); }

        /// <summary>Opens a saved document of any kind for editing.</summary>
        public IDokument Znajdz(Dokument dokument)
        {
            if (dokument == null)
                return null;
            var typ = typeof(DokumentObiekt<>).MakeGenericType(dokument.GetType());
            return (IDokument)Activator.CreateInstance(typ, baza, dokument, "");
        }
    }

    internal class WersjaPolWlasnych : IWersjaPolWlasnych
    {
        public InsERT.Moria.NumerWersjiPolWlasnych NumerWersji { get { return InsERT.Moria.NumerWersjiPolWlasnych.WersjaRozszerzona; } }
    }

    /// <summary>Goods have extended custom fields, all of them text.</summary>
    internal class ZaawansowanePolaWlasne : IZaawansowanePolaWlasne
    {
        public bool SprobujPobracZaawansowanePolaWlasne<T>(out IEnumerable<IZaawansowanePoleWlasne> definicje)
        {
            definicje = Enumerable.Empty<IZaawansowanePoleWlasne>();
            return typeof(T) == typeof(Asortyment);
        }

        public bool PosiadaZaawansowanePolaWlasne(Type typ) { return typ == typeof(Asortyment); }
    }

    internal class PolaWlasneAccessor : IPolaWlasneAdv2Accessor
    {
        private readonly Asortyment asortyment;
        public PolaWlasneAccessor(Asortyment asortyment) { this.asortyment = asortyment; }

        public string PobierzWartoscTypuTekst(string nazwa)
        {
            return asortyment != null && asortyment.PolaWlasne.Wartosci.TryGetValue(nazwa, out var w) ? w : "";
        }

        public DateTime? PobierzWartoscTypuData(string nazwa) { return DateTime.TryParse(PobierzWartoscTypuTekst(nazwa), out var w) ? w : (DateTime?)null; }
        public int? PobierzWartoscTypuLiczbaCalkowita(string nazwa) { return int.TryParse(PobierzWartoscTypuTekst(nazwa), out var w) ? w : (int?)null; }
        public decimal? PobierzWartoscTypuLiczbaRzeczywista(string nazwa) { return decimal.TryParse(PobierzWartoscTypuTekst(nazwa), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var w) ? w : (decimal?)null; }
        public bool? PobierzWartoscTypuLogicznego(string nazwa) { return bool.TryParse(PobierzWartoscTypuTekst(nazwa), out var w) ? w : (bool?)null; }

        public void UstawWartoscTypuTekst(string nazwa, string wartosc)
        {
            if (asortyment == null)
                throw new NotSupportedException("Pola własne ma tylko asortyment");
            asortyment.PolaWlasne.UstawWartoscPola(nazwa, wartosc);
        }
    }

    internal class SzablonyAsortymentu : ISzablonyAsortymentu
    {
        public SzablonyDomyslne DaneDomyslne { get; } = new SzablonyDomyslne();
    }

    /// <summary>No printer is driven: a printout only checks that it has something to print.</summary>
    internal class Wydruki : IWydruki
    {
        public IWydruk Utworz(TypWzorcaWydruku typ) { return new Wydruk(); }
    }

    internal class Wydruk : IWydruk
    {
        private readonly List<string> bledy = new List<string>();
        public object ObiektDoWydruku { get; set; }
        public ParametryDrukowania ParametryDrukowania { get; } = new ParametryDrukowania();

        public void Drukuj(bool ignorujParametry, object filtr)
        {
            if (ObiektDoWydruku == null)
                bledy.Add("Brak obiektu do wydruku");
        }

        public IEnumerable<string> PobierzListeBledow() { return bledy; }
        public void Dispose() { }
    }

    internal class Okno : IAsortymentOkno, IPrzychodWewnetrznyOkno, IRozchodWewnetrznyOkno, IPrzyjecieMiedzymagazynoweOkno, IZamowienieDoDostawcyOkno, IZamowienieOdKlientaOkno
    {
        public void Pokaz(IAsortyment obiekt) { }
        public void Pokaz(IPrzychodWewnetrzny obiekt) { }
        public void Pokaz(IRozchodWewnetrzny obiekt) { }
        public void Pokaz(IPrzyjecieMiedzymagazynowe obiekt) { }
        public void Pokaz(IZamowienieDoDostawcy obiekt) { }
        public void Pokaz(IZamowienieOdKlienta obiekt) { }
    }

    internal abstract class ObiektBiznesowy : IObiektBiznesowy
    {
        protected readonly List<string> Bledy = new List<string>();
        IEnumerable<string> IObiektBiznesowy.Bledy { get { return Bledy; } }
        public abstract bool Zapisz();
        public virtual bool Usun() { return false; }
        public void Dispose() { }

        public void WypiszBledy(bool zWyjatkiem = false, object okno = null)
        {
            if (zWyjatkiem && Bledy.Count > 0)
                throw new InvalidOperationException(string.Join(Environment.NewLine, Bledy));
        }
    }

    internal class JednostkaMiaryObiekt : ObiektBiznesowy, IJednostkaMiary
    {
        private readonly BazaNexo baza;
        public JednostkaMiaryObiekt(BazaNexo baza, JednostkaMiary dane) { this.baza = baza; Dane = dane; }
        public JednostkaMiary Dane { get; }

        public override bool Zapisz()
        {
            Bledy.Clear();
            if (string.IsNullOrEmpty(Dane.Symbol))
                Bledy.Add("Brak symbolu jednostki miary");
            if (Bledy.Count > 0)
                return false;
            baza.ZapiszJednostke(Dane);
            return true;
        }
    }

    internal class JednostkiMiarDane : DaneListy<JednostkaMiary>, IJednostkiMiarDane
    {
        private readonly BazaNexo baza;
        public JednostkiMiarDane(BazaNexo baza) : base(() => baza.JednostkiMiar) { this.baza = baza; }
        public JednostkaMiary WyszukajPoSymbolu(string symbol) { return baza.JednostkiMiar.FirstOrDefault(j => j.Symbol == symbol); }
    }

    internal class JednostkiMiar : Kolekcja<JednostkaMiary, IJednostkiMiarDane>, IJednostkiMiar
    {
        private readonly BazaNexo baza;
        public JednostkiMiar(BazaNexo baza) { this.baza = baza; Dane = new JednostkiMiarDane(baza); }
        public IJednostkaMiary Utworz() { return new JednostkaMiaryObiekt(baza, new JednostkaMiary()); }
    }

    internal class AsortymentObiekt : ObiektBiznesowy, IAsortyment, IJednostkiMiarAsortymentu
    {
        private readonly BazaNexo baza;
        public AsortymentObiekt(BazaNexo baza, Asortyment dane) { this.baza = baza; Dane = dane; }
        public Asortyment Dane { get; }
        public IJednostkiMiarAsortymentu JednostkiMiary { get { return this; } }

        public void WypelnijNaPodstawieSzablonu(object szablon)
        {
            if (Dane.PodstawowaJednostkaMiaryAsortymentu == null)
                UstawPodstawowaJednostkeMiary(baza.Jednostka("szt."));
        }

        public void UstawPodstawowaJednostkeMiary(JednostkaMiary jednostka)
        {
            var jma = Dane.JednostkiMiar.FirstOrDefault(j => j.JednostkaMiary.Id == jednostka.Id);
            if (jma == null)
                Dane.JednostkiMiar.Add(jma = new JednostkaMiaryAsortymentu { JednostkaMiary = jednostka, Precyzja = jednostka.Precyzja });
            Dane.PodstawowaJednostkaMiaryAsortymentu = jma;
        }

        public override bool Zapisz()
        {
            Bledy.Clear();
            if (string.IsNullOrEmpty(Dane.Symbol))
                Bledy.Add("Brak symbolu asortymentu");
            else if (Convert.ToInt32(baza.Skalar("SELECT COUNT(*) FROM [ModelDanychContainer].[Asortymenty] WHERE Symbol = @s AND Id <> @id", "@s", Dane.Symbol, "@id", Dane.Id)) > 0)
                Bledy.Add("Asortyment o symbolu " + Dane.Symbol + " już istnieje");
            if (Dane.PodstawowaJednostkaMiaryAsortymentu == null)
                Bledy.Add("Brak podstawowej jednostki miary");
            if (Bledy.Count > 0)
                return false;
            baza.ZapiszAsortyment(Dane);
            return true;
        }
    }

    internal class Asortymenty : Kolekcja<Asortyment, IAsortymentyDane>, IAsortymenty
    {
        private readonly BazaNexo baza;
        public Asortymenty(BazaNexo baza) { this.baza = baza; Dane = new DaneAsortymentow(() => baza.Asortymenty); }
        public IAsortyment Znajdz(Asortyment asortyment) { return asortyment == null ? null : new AsortymentObiekt(baza, asortyment); }
        public IAsortyment Znajdz(string symbol) { return Znajdz(baza.Asortymenty.FirstOrDefault(a => a.Symbol == symbol)); }
        public IAsortyment Utworz() { return new AsortymentObiekt(baza, new Asortyment()); }
    }

    internal class PodmiotObiekt : ObiektBiznesowy, IPodmiot
    {
        private readonly BazaNexo baza;
        public PodmiotObiekt(BazaNexo baza, Podmiot dane) { this.baza = baza; Dane = dane; }
        public Podmiot Dane { get; }

        public Adres DodajAdres(object typ)
        {
            var adres = new Adres();
            Dane.Adresy.Add(adres);
            return adres;
        }

        public override bool Zapisz()
        {
            Bledy.Clear();
            if (string.IsNullOrEmpty(Dane.NazwaSkrocona))
                Bledy.Add("Brak nazwy skróconej podmiotu");
            if (Bledy.Count > 0)
                return false;
            if (Dane.Id == 0)
                Dane.Sygnatura = Dane.NazwaSkrocona;
            baza.ZapiszPodmiot(Dane);
            return true;
        }
    }

    internal class PodmiotyDane : DaneListy<Podmiot>, IPodmiotyDane
    {
        private readonly BazaNexo baza;
        public PodmiotyDane(BazaNexo baza) : base(() => baza.Podmioty) { this.baza = baza; }
        public IQueryable<Podmiot> WszystkieFirmy() { return baza.Podmioty.Where(p => p.Firma != null).ToList().AsQueryable(); }
    }

    internal class Podmioty : Kolekcja<Podmiot, IPodmiotyDane>, IPodmioty
    {
        private readonly BazaNexo baza;
        public Podmioty(BazaNexo baza) { this.baza = baza; Dane = new PodmiotyDane(baza); }
        public IPodmiot UtworzFirme() { return new PodmiotObiekt(baza, new Podmiot { Firma = new InsERT.Moria.ModelDanych.Firma() }); }
    }

    /// <summary>Positions of a document being edited.</summary>
    internal class PozycjeDokumentu : IPozycjeDokumentu
    {
        private readonly Dokument dokument;
        public PozycjeDokumentu(Dokument dokument) { this.dokument = dokument; }

        public PozycjaDokumentu Dodaj(Asortyment asortyment, decimal ilosc, JednostkaMiaryAsortymentu jednostka)
        {
            var poz = new PozycjaDokumentu
            {
                Dokument = dokument,
                AsortymentAktualny = asortyment,
                JednostkaMiary = jednostka ?? asortyment.PodstawowaJednostkaMiaryAsortymentu,
                Ilosc = ilosc
            };
            poz.Cena.NettoPrzedRabatem = asortyment.CenaEwidencyjna;
            dokument.Pozycje.Add(poz);
            return poz;
        }

        public IEnumerator<PozycjaDokumentu> GetEnumerator() { return dokument.Pozycje.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    internal class Rozbicie : IRozbiciePozycjiRozchodowe, IRozbiciePozycjiPrzyjeciowe
    {
        private readonly PozycjaDokumentu pozycja;
        private readonly List<PozycjaRozbicia> pozycje;
        private readonly bool przyjecie;

        public Rozbicie(BazaNexo baza, PozycjaDokumentu pozycja, bool przyjecie)
        {
            this.pozycja = pozycja;
            this.przyjecie = przyjecie;
            if (przyjecie)
                pozycje = new List<PozycjaRozbicia> { new PozycjaRozbicia { Ilosc = pozycja.IloscWJednostceBazowej, KodDostawy = "" } };
            else
                pozycje = pozycja.AsortymentAktualny.Przyjecia.SelectMany(p => p.Partie).Select(p => new PozycjaRozbicia { PartiaZrodlowa = p, Ilosc = 0m }).ToList();
        }

        public IEnumerable<PozycjaRozbicia> Pozycje { get { return pozycje; } }

        /// <summary>Receipts take the lot number given; issues take the quantities drawn from the lots.</summary>
        public void ZakonczRozbicie()
        {
            if (przyjecie)
            {
                pozycja.Przyjecie = pozycja.Przyjecie ?? new Przyjecie { Pozycja = pozycja };
                var p = pozycje.First();
                pozycja.Przyjecie.Partie.Add(new Partia { Numer = p.KodDostawy ?? "", Ilosc = p.Ilosc, Przyjecie = pozycja.Przyjecie });
            }
            else
            {
                var wybrana = pozycje.Where(p => p.Ilosc > 0).ToList();
                if (wybrana.Count > 0)
                {
                    pozycja.Ilosc = wybrana.Sum(p => p.Ilosc);
                    pozycja.PartiaZrodlowa = wybrana.First().PartiaZrodlowa;
                }
            }
        }
    }

    /// <summary>A document being edited: saving checks it, numbers it and books its stock effect.</summary>
    internal class DokumentObiekt<TDok> : ObiektBiznesowy, IPrzychodWewnetrzny, IRozchodWewnetrzny, IPrzyjecieZewnetrzne, IWydanieZewnetrzne,
        IDokumentSprzedazy, IDokumentZakupu, IZamowienieDoDostawcy, IZamowienieOdKlienta, IPrzyjecieMiedzymagazynowe
        where TDok : Dokument
    {
        private readonly BazaNexo baza;
        private readonly string symbol;

        public DokumentObiekt(BazaNexo baza, TDok dokument, string symbol)
        {
            this.baza = baza;
            this.symbol = symbol;
            Dane = dokument;
            Pozycje = new PozycjeDokumentu(dokument);
        }

        public TDok Dane { get; }
        public Dokument Dokument { get { return Dane; } }
        public IPozycjeDokumentu Pozycje { get; }
        public Platnosci Platnosci { get; } = new Platnosci();

        DokumentPW IDokumentLogistyczny<DokumentPW>.Dane { get { return (DokumentPW)(Dokument)Dane; } }
        DokumentRW IDokumentLogistyczny<DokumentRW>.Dane { get { return (DokumentRW)(Dokument)Dane; } }
        DokumentPZ IDokumentLogistyczny<DokumentPZ>.Dane { get { return (DokumentPZ)(Dokument)Dane; } }
        DokumentWZ IDokumentLogistyczny<DokumentWZ>.Dane { get { return (DokumentWZ)(Dokument)Dane; } }
        DokumentFS IDokumentLogistyczny<DokumentFS>.Dane { get { return (DokumentFS)(Dokument)Dane; } }
        DokumentFZ IDokumentLogistyczny<DokumentFZ>.Dane { get { return (DokumentFZ)(Dokument)Dane; } }
        DokumentZD IDokumentLogistyczny<DokumentZD>.Dane { get { return (DokumentZD)(Dokument)Dane; } }
        DokumentZK IDokumentLogistyczny<DokumentZK>.Dane { get { return (DokumentZK)(Dokument)Dane; } }
        DokumentMM IDokumentLogistyczny<DokumentMM>.Dane { get { return (DokumentMM)(Dokument)Dane; } }

        public void UtworzJakoPrzesuniecieJednokrokowe() { }

        public IRozbiciePozycji RozpocznijRozbicie(PozycjaDokumentu pozycja)
        {
            return new Rozbicie(baza, pozycja, Dane.ZnakRuchu() > 0);
        }

        public override bool Zapisz()
        {
            Bledy.Clear();
            if (Dane.Magazyn == null)
                Bledy.Add("Nie wskazano magazynu");
            foreach (var p in Dane.Pozycje.Where(p => p.Ilosc < 0))
                Bledy.Add("Ujemna ilość pozycji " + p.AsortymentAktualny?.Symbol);
            if (Bledy.Count > 0)
                return false;
            bool nowy = Dane.Id == 0;
            baza.WTransakcji(() =>
            {
                baza.Zapisz(Dane, symbol);
                if (nowy)
                    Zaksieguj();
            });
            return true;
        }

        /// <summary>
        /// Books the stock of the warehouse (StanyMagazynowe): receipts add to it and open lots, issues take from it and
        /// from the lots of the goods (oldest first).
        /// </summary>
        private void Zaksieguj()
        {
            int znak = Dane.ZnakRuchu();
            foreach (var p in Dane.Pozycje.Where(p => !p.AsortymentAktualny.Rodzaj.CzyUsluga()))
            {
                if (znak != 0)
                    baza.ZmienStan(p.AsortymentAktualny.Id, Dane.Magazyn.Id, znak * p.IloscWJednostceBazowej, 0m);
                if (znak > 0)
                {
                    p.Przyjecie = p.Przyjecie ?? new Przyjecie { Pozycja = p };
                    if (p.Przyjecie.Partie.Count == 0)
                        p.Przyjecie.Partie.Add(new Partia { Ilosc = p.IloscWJednostceBazowej, Przyjecie = p.Przyjecie });
                    p.Przyjecie.Id = p.Przyjecie.Id == 0 ? baza.NoweId() : p.Przyjecie.Id;
                    foreach (var partia in p.Przyjecie.Partie)
                    {
                        partia.Id = partia.Id == 0 ? baza.NoweId() : partia.Id;
                        partia.Przychody.Add(new RuchPartii { Id = baza.NoweId(), Partia = partia, Magazyn = Dane.Magazyn, Ilosc = partia.Ilosc, Data = Dane.DataWprowadzenia });
                    }
                    p.AsortymentAktualny.Przyjecia.Add(p.Przyjecie);
                }
                else if (znak < 0)
                {
                    decimal doWydania = p.IloscWJednostceBazowej;
                    var partie = p.PartiaZrodlowa != null ? new List<Partia> { p.PartiaZrodlowa }
                        : p.AsortymentAktualny.Przyjecia.SelectMany(x => x.Partie).OrderBy(x => x.Id).ToList();
                    foreach (var partia in partie)
                    {
                        decimal pozostalo = partia.Przychody.Where(r => r.Magazyn == Dane.Magazyn).Sum(r => r.Ilosc) - partia.Rozchody.Sum(r => r.Ilosc);
                        decimal ilosc = Math.Min(pozostalo, doWydania);
                        if (ilosc <= 0)
                            continue;
                        partia.Rozchody.Add(new RuchPartii { Id = baza.NoweId(), Partia = partia, Magazyn = Dane.Magazyn, Ilosc = ilosc, Data = Dane.DataWprowadzenia });
                        doWydania -= ilosc;
                        if (doWydania == 0)
                            break;
                    }
                }
            }
        }

        /// <summary>Deletes the document; the stock that it booked goes back.</summary>
        public override bool Usun()
        {
            int znak = Dane.ZnakRuchu();
            baza.WTransakcji(() =>
            {
                if (znak != 0 && Dane.Magazyn != null)
                    foreach (var p in Dane.Pozycje.Where(p => !p.AsortymentAktualny.Rodzaj.CzyUsluga()))
                        baza.ZmienStan(p.AsortymentAktualny.Id, Dane.Magazyn.Id, -znak * p.IloscWJednostceBazowej, 0m);
                baza.Usun(Dane);
            });
            return true;
        }
    }

    internal class DokumentyLogistyczne<TDok> : Kolekcja<TDok, IDane<TDok>>, IDokumentyLogistyczne<TDok, DokumentObiekt<TDok>>
        where TDok : Dokument, new()
    {
        protected readonly BazaNexo baza;
        private readonly InsERT.Moria.Dokumenty.Logistyka.TypDokumentu typ;

        public DokumentyLogistyczne(BazaNexo baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu typ)
        {
            this.baza = baza;
            this.typ = typ;
            Dane = new DaneListy<TDok>(() => baza.Dokumenty.OfType<TDok>());
        }

        public DokumentObiekt<TDok> Utworz(Konfiguracja konfiguracja)
        {
            return new DokumentObiekt<TDok>(baza, new TDok { Typ = typ }, konfiguracja.Symbol);
        }

        /// <summary>Opens a saved document for editing.</summary>
        public DokumentObiekt<TDok> Znajdz(TDok dokument)
        {
            return dokument == null ? null : new DokumentObiekt<TDok>(baza, dokument, "");
        }
    }

    internal class PrzychodyWewnetrzne : DokumentyLogistyczne<DokumentPW>, IPrzychodyWewnetrzne
    {
        public PrzychodyWewnetrzne(BazaNexo baza) : base(baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.PrzychodWewnetrzny) { }
        IPrzychodWewnetrzny IDokumentyLogistyczne<DokumentPW, IPrzychodWewnetrzny>.Utworz(Konfiguracja k) { return Utworz(k); }
        IPrzychodWewnetrzny IDokumentyLogistyczne<DokumentPW, IPrzychodWewnetrzny>.Znajdz(DokumentPW d) { return Znajdz(d); }
    }

    internal class RozchodyWewnetrzne : DokumentyLogistyczne<DokumentRW>, IRozchodyWewnetrzne
    {
        public RozchodyWewnetrzne(BazaNexo baza) : base(baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.RozchodWewnetrzny) { }
        IRozchodWewnetrzny IDokumentyLogistyczne<DokumentRW, IRozchodWewnetrzny>.Utworz(Konfiguracja k) { return Utworz(k); }
        IRozchodWewnetrzny IDokumentyLogistyczne<DokumentRW, IRozchodWewnetrzny>.Znajdz(DokumentRW d) { return Znajdz(d); }
    }

    internal class PrzyjeciaZewnetrzne : DokumentyLogistyczne<DokumentPZ>, IPrzyjeciaZewnetrzne
    {
        public PrzyjeciaZewnetrzne(BazaNexo baza) : base(baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.PrzyjecieZewnetrzne) { }
        IPrzyjecieZewnetrzne IDokumentyLogistyczne<DokumentPZ, IPrzyjecieZewnetrzne>.Utworz(Konfiguracja k) { return Utworz(k); }
        IPrzyjecieZewnetrzne IDokumentyLogistyczne<DokumentPZ, IPrzyjecieZewnetrzne>.Znajdz(DokumentPZ d) { return Znajdz(d); }
    }

    internal class WydaniaZewnetrzne : DokumentyLogistyczne<DokumentWZ>, IWydaniaZewnetrzne
    {
        public WydaniaZewnetrzne(BazaNexo baza) : base(baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.WydanieZewnetrzne) { }
        IWydanieZewnetrzne IDokumentyLogistyczne<DokumentWZ, IWydanieZewnetrzne>.Utworz(Konfiguracja k) { return Utworz(k); }
        IWydanieZewnetrzne IDokumentyLogistyczne<DokumentWZ, IWydanieZewnetrzne>.Znajdz(DokumentWZ d) { return Znajdz(d); }
    }

    internal class DokumentySprzedazy : DokumentyLogistyczne<DokumentFS>, IDokumentySprzedazy
    {
        public DokumentySprzedazy(BazaNexo baza) : base(baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.FakturaSprzedazy) { }
        IDokumentSprzedazy IDokumentyLogistyczne<DokumentFS, IDokumentSprzedazy>.Utworz(Konfiguracja k) { return Utworz(k); }
        IDokumentSprzedazy IDokumentyLogistyczne<DokumentFS, IDokumentSprzedazy>.Znajdz(DokumentFS d) { return Znajdz(d); }
    }

    internal class DokumentyZakupu : DokumentyLogistyczne<DokumentFZ>, IDokumentyZakupu
    {
        public DokumentyZakupu(BazaNexo baza) : base(baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.FakturaZakupu) { }
        IDokumentZakupu IDokumentyLogistyczne<DokumentFZ, IDokumentZakupu>.Utworz(Konfiguracja k) { return Utworz(k); }
        IDokumentZakupu IDokumentyLogistyczne<DokumentFZ, IDokumentZakupu>.Znajdz(DokumentFZ d) { return Znajdz(d); }
    }

    internal class PrzyjeciaMiedzymagazynowe : DokumentyLogistyczne<DokumentMM>, IPrzyjeciaMiedzymagazynowe
    {
        public PrzyjeciaMiedzymagazynowe(BazaNexo baza) : base(baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.PrzyjecieMiedzymagazynowe) { }
        IPrzyjecieMiedzymagazynowe IDokumentyLogistyczne<DokumentMM, IPrzyjecieMiedzymagazynowe>.Utworz(Konfiguracja k) { return Utworz(k); }
        IPrzyjecieMiedzymagazynowe IDokumentyLogistyczne<DokumentMM, IPrzyjecieMiedzymagazynowe>.Znajdz(DokumentMM d) { return Znajdz(d); }
    }

    internal class ZamowieniaDoDostawcow : DokumentyLogistyczne<DokumentZD>, IZamowieniaDoDostawcow
    {
        public ZamowieniaDoDostawcow(BazaNexo baza) : base(baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.ZamowienieDoDostawcy) { }
        IZamowienieDoDostawcy IDokumentyLogistyczne<DokumentZD, IZamowienieDoDostawcy>.Utworz(Konfiguracja k) { return Utworz(k); }
        IZamowienieDoDostawcy IDokumentyLogistyczne<DokumentZD, IZamowienieDoDostawcy>.Znajdz(DokumentZD d) { return Znajdz(d); }
    }

    internal class ZamowieniaOdKlientow : DokumentyLogistyczne<DokumentZK>, IZamowieniaOdKlientow
    {
        public ZamowieniaOdKlientow(BazaNexo baza) : base(baza, InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.ZamowienieOdKlienta) { }
        IZamowienieOdKlienta IDokumentyLogistyczne<DokumentZK, IZamowienieOdKlienta>.Utworz(Konfiguracja k) { return Utworz(k); }
        IZamowienieOdKlienta IDokumentyLogistyczne<DokumentZK, IZamowienieOdKlienta>.Znajdz(DokumentZK d) { return Znajdz(d); }
    }
}
