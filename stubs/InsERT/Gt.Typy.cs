// Stand-in for the InsERT GT automation objects of Subiekt GT (Sfera): the GT launcher, the Subiekt
// application object, its documents (SuDokument, SuPozycja), goods (Towar, TwCena, TwZakup, TwCecha),
// contractors (Kontrahent) and users. VARIANT values are typed dynamic, as the embedded interop types
// give them. The data lives in memory in a BazaGT (DaneGT.Baza), one per server and database.
// Navireo (Navireo.cs) works on the same objects and databases.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace InsERT
{
    public enum ProduktEnum { gtaProduktSubiekt = 1, gtaProduktNavireo = 5 }
    public enum UruchomDopasujEnum { gtaUruchomDopasuj = 0, gtaUruchomDopasujOperatora = 1 }
    public enum UruchomEnum { gtaUruchom = 0, gtaUruchomWTle = 4 }

    public enum SubiektDokumentEnum
    {
        gtaSubiektDokumentFZ = 1, gtaSubiektDokumentFS = 2, gtaSubiektDokumentPZ = 10, gtaSubiektDokumentWZ = 11,
        gtaSubiektDokumentPW = 12, gtaSubiektDokumentRW = 13, gtaSubiektDokumentMM = 9, gtaSubiektDokumentZD = 15,
        gtaSubiektDokumentZK = 16, gtaSubiektDokumentPA = 21, gtaSubiektDokumentZKzal = 39,
        /// <summary>Navireo: receipt of a special service (issued instead of a PW of one such line).</summary>
        gtaSubiektDokumentPK = 14
    }

    public enum SubiektDokumentStatusEnum
    {
        gtaSubiektDokumentStatusOdlozony = 5, gtaSubiektDokumentStatusWykonany = 6, gtaSubiektDokumentStatusZamNiezr = 7,
        gtaSubiektDokumentStatusZarezerwowany = 8, gtaSubiektDokumentStatusWywolany = 9,
        /// <summary>Navireo names of the same statuses.</summary>
        sdsOdlozony = gtaSubiektDokumentStatusOdlozony, sdsWykonany = gtaSubiektDokumentStatusWykonany
    }

    public enum TowarRodzajEnum
    {
        gtaTowarRodzajTowar = 1, gtaTowarRodzajUsluga = 2, gtaTowarRodzajOpakowanieZwrotne = 4, gtaTowarRodzajKomplet = 8,
        /// <summary>Navireo: a special service, whose price a receipt adds to the stock price.</summary>
        gtaTowarRodzajUslugaSpecjalna = 32,
        /// <summary>Navireo's name of a service.</summary>
        twrUsluga = gtaTowarRodzajUsluga
    }
    public enum TowarParamWyszukEnum { gtaTowarWgIdentyfikatora = 0, gtaTowarWgSymbolu = 1, gtaTowarWgKoduKreskowego = 2 }
    public enum SgObiektId { sgoPodmiot = -1, sgoDokumentZakupu = 1, sgoDokumentSprzedazy = 2, sgoDokumentMagazynowy = 3 }

    /// <summary>The in-memory databases of the stand-in, by server and database name.</summary>
    public static class DaneGT
    {
        private static readonly Dictionary<string, BazaGT> bazy = new Dictionary<string, BazaGT>(StringComparer.OrdinalIgnoreCase);

        public static BazaGT Baza(string serwer, string nazwa)
        {
            lock (bazy)
            {
                string klucz = (serwer ?? "") + "|" + (nazwa ?? "");
                if (!bazy.TryGetValue(klucz, out var baza))
                    bazy[klucz] = baza = new BazaGT { Nazwa = nazwa };
                return baza;
            }
        }
    }

    /// <summary>One company database: operators, goods, stocks, contractors and documents.</summary>
    public class BazaGT
    {
        private int ostatnieId;
        public string Nazwa { get; set; }
        public string PodmiotNazwa { get; set; } = "";
        public string Wersja { get; set; } = "1.0";
        public Dictionary<string, string> Operatorzy { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<Towar> Towary { get; } = new List<Towar>();
        public List<Kontrahent> Kontrahenci { get; } = new List<Kontrahent>();
        public List<SuDokument> Dokumenty { get; } = new List<SuDokument>();
        public List<Uzytkownik> Uzytkownicy { get; } = new List<Uzytkownik>();

        /// <summary>Stock (quantity on hand) and reservations per (warehouse id, goods id).</summary>
        public Dictionary<Tuple<int, int>, decimal> Stany { get; } = new Dictionary<Tuple<int, int>, decimal>();
        public Dictionary<Tuple<int, int>, decimal> Rezerwacje { get; } = new Dictionary<Tuple<int, int>, decimal>();

        public int NoweId() { return ++ostatnieId; }

        public Towar DodajTowar(string symbol, string nazwa, decimal cenaNetto, TowarRodzajEnum rodzaj = TowarRodzajEnum.gtaTowarRodzajTowar)
        {
            var towar = new Towar(this) { Identyfikator = NoweId(), Symbol = symbol, Nazwa = nazwa, Rodzaj = (int)rodzaj };
            towar.Ceny.Dodaj(new TwCena { Nazwa = "Detaliczna", Netto = cenaNetto, Brutto = Math.Round(cenaNetto * 1.23m, 2) });
            Towary.Add(towar);
            return towar;
        }

        public Kontrahent DodajKontrahenta(string symbol, string nazwa)
        {
            var kh = new Kontrahent(this) { Identyfikator = NoweId(), Symbol = symbol, Nazwa = nazwa, NazwaPelna = nazwa };
            Kontrahenci.Add(kh);
            return kh;
        }

        public decimal Stan(int magazynId, int towarId)
        {
            return Stany.TryGetValue(Tuple.Create(magazynId, towarId), out var s) ? s : 0m;
        }

        public decimal Rezerwacja(int magazynId, int towarId)
        {
            return Rezerwacje.TryGetValue(Tuple.Create(magazynId, towarId), out var s) ? s : 0m;
        }

        public void UstawStan(int magazynId, int towarId, decimal ilosc)
        {
            Stany[Tuple.Create(magazynId, towarId)] = ilosc;
        }

        internal void Zmien(Dictionary<Tuple<int, int>, decimal> gdzie, int magazynId, int towarId, decimal zmiana)
        {
            var klucz = Tuple.Create(magazynId, towarId);
            gdzie[klucz] = (gdzie.TryGetValue(klucz, out var s) ? s : 0m) + zmiana;
        }

        internal Towar ZnajdzTowar(object idLubSymbol)
        {
            if (idLubSymbol is string symbol)
                return Towary.FirstOrDefault(t => string.Equals((string)t.Symbol, symbol.Trim(), StringComparison.OrdinalIgnoreCase));
            int id = Convert.ToInt32(idLubSymbol);
            return Towary.FirstOrDefault(t => (int)t.Identyfikator == id);
        }

        internal Kontrahent ZnajdzKontrahenta(object idLubSymbol)
        {
            if (idLubSymbol is string symbol)
                return Kontrahenci.FirstOrDefault(k => string.Equals((string)k.Symbol, symbol.Trim(), StringComparison.OrdinalIgnoreCase));
            int id = Convert.ToInt32(idLubSymbol);
            return Kontrahenci.FirstOrDefault(k => (int)k.Identyfikator == id);
        }

        internal SuDokument ZnajdzDokument(object idLubNumer)
        {
            if (idLubNumer is string numer)
                return Dokumenty.FirstOrDefault(d => string.Equals((string)d.NumerPelny, numer.Trim(), StringComparison.OrdinalIgnoreCase));
            int id = Convert.ToInt32(idLubNumer);
            return Dokumenty.FirstOrDefault(d => !(d.Identyfikator is DBNull) && (int)d.Identyfikator == id);
        }
    }

    /// <summary>The GT launcher (ProgId InsERT.GT): logs an operator into a database and starts the product.</summary>
    [ProgId("InsERT.GT")]
    public class GT : _GTA
    {
        public ProduktEnum Produkt { get; set; }
        public string Serwer { get; set; }
        public string Baza { get; set; }
        public AutentykacjaEnum Autentykacja { get; set; }
        public string Uzytkownik { get; set; }
        public string UzytkownikHaslo { get; set; }
        public string Operator { get; set; }
        public string OperatorHaslo { get; set; }

        /// <summary>
        /// Starts the product; an unknown operator or a wrong password is refused with a COM error,
        /// as the automation server does.
        /// </summary>
        public dynamic Uruchom(int dopasuj, int tryb)
        {
            var baza = DaneGT.Baza(Serwer, Baza);
            if (Operator == null || !baza.Operatorzy.TryGetValue(Operator, out var haslo) || haslo != (OperatorHaslo ?? ""))
                throw new COMException("Nieprawidłowa nazwa operatora lub hasło.", unchecked((int)0x80040E4D));
            return new Subiekt(baza, Operator);
        }
    }

    /// <summary>The Subiekt GT application object (one logged-in session).</summary>
    public class Subiekt : _GTA
    {
        private readonly BazaGT baza;

        internal Subiekt(BazaGT baza, string operatorNazwa)
        {
            this.baza = baza;
            OperatorNazwa = operatorNazwa;
            Dokumenty = new SuDokumenty(baza, this);
            Towary = new Towary(baza);
            Kontrahenci = new KontrahenciKolekcja(baza);
            SuDokumentyManager = new SuDokumentyManager(Dokumenty);
        }

        public BazaGT Dane { get { return baza; } }
        public dynamic MagazynId { get; set; } = 1;
        public int OperatorId { get; set; } = 1;
        public string OperatorNazwa { get; }
        public string PodmiotNazwa { get { return baza.PodmiotNazwa; } }
        public bool Zajeta { get { return false; } }
        public SuDokumenty Dokumenty { get; }
        public Towary Towary { get; }
        public Kontrahenci Kontrahenci { get; }
        public Towary TowaryManager { get { return Towary; } }
        public Kontrahenci KontrahenciManager { get { return Kontrahenci; } }
        public SuDokumentyManager SuDokumentyManager { get; }

        public void Zakoncz() { }
    }

    public class SuDokumenty : _Kolekcja
    {
        private readonly BazaGT baza;
        private readonly Func<object> magazynSesji;
        private readonly bool obiektIdWgTypu;

        internal SuDokumenty(BazaGT baza, Subiekt subiekt) : this(baza, () => subiekt.MagazynId, false) { }

        /// <summary>Documents of a session whose current warehouse magazynSesji gives; in Navireo (obiektIdWgTypu) a document's ObiektId is its type.</summary>
        internal SuDokumenty(BazaGT baza, Func<object> magazynSesji, bool obiektIdWgTypu)
        {
            this.baza = baza;
            this.magazynSesji = magazynSesji;
            this.obiektIdWgTypu = obiektIdWgTypu;
        }

        public int Liczba { get { return baza.Dokumenty.Count; } }

        /// <summary>A new, unsaved document of the given kind in the session's warehouse.</summary>
        public dynamic Dodaj(object typ)
        {
            int magazyn = Convert.ToInt32(magazynSesji());
            return new SuDokument(baza, (SubiektDokumentEnum)Convert.ToInt32(typ), obiektIdWgTypu) { MagazynNadawczyId = magazyn };
        }

        public dynamic Wczytaj(object idLubNumer)
        {
            var dok = baza.ZnajdzDokument(idLubNumer);
            if (dok == null)
                throw new COMException("Nie znaleziono dokumentu " + idLubNumer);
            return dok;
        }

        public bool Istnieje(object idLubNumer) { return baza.ZnajdzDokument(idLubNumer) != null; }

        public IEnumerator GetEnumerator() { return baza.Dokumenty.GetEnumerator(); }
    }

    public class SuDokumentyManager : IEnumerable
    {
        private readonly SuDokumenty dokumenty;
        internal SuDokumentyManager(SuDokumenty dokumenty) { this.dokumenty = dokumenty; }
        public SuDokument WczytajDokument(object id) { return dokumenty.Wczytaj(id); }
        public SuDokument DodajWZ() { return dokumenty.Dodaj(SubiektDokumentEnum.gtaSubiektDokumentWZ); }
        public SuDokument DodajFS() { return dokumenty.Dodaj(SubiektDokumentEnum.gtaSubiektDokumentFS); }
        public SuDokument DodajPA() { return dokumenty.Dodaj(SubiektDokumentEnum.gtaSubiektDokumentPA); }
        public SuDokument DodajRW() { return dokumenty.Dodaj(SubiektDokumentEnum.gtaSubiektDokumentRW); }
        public SuDokument DodajPW() { return dokumenty.Dodaj(SubiektDokumentEnum.gtaSubiektDokumentPW); }
        public SuDokument DodajPZ() { return dokumenty.Dodaj(SubiektDokumentEnum.gtaSubiektDokumentPZ); }
        public SuDokument DodajZD() { return dokumenty.Dodaj(SubiektDokumentEnum.gtaSubiektDokumentZD); }
        public SuDokument DodajMM() { return dokumenty.Dodaj(SubiektDokumentEnum.gtaSubiektDokumentMM); }
        public dynamic Wczytaj(object idLubNumer) { return dokumenty.Wczytaj(idLubNumer); }
        public bool Istnieje(object idLubNumer) { return dokumenty.Istnieje(idLubNumer); }
        public SuDokument DodajZK() { return dokumenty.Dodaj(SubiektDokumentEnum.gtaSubiektDokumentZK); }
        public IEnumerator GetEnumerator() { return dokumenty.GetEnumerator(); }
    }

    /// <summary>A document; saving it numbers it and moves stock (issues take, receipts add, reservations book).</summary>
    public class SuDokument : _GTA
    {
        private readonly BazaGT baza;
        private readonly Dictionary<string, object> polaWlasne = new Dictionary<string, object>();
        private List<Tuple<int, int, decimal>> skutek = new List<Tuple<int, int, decimal>>();
        private List<Tuple<int, int, decimal>> rezerwacja = new List<Tuple<int, int, decimal>>();

        internal SuDokument(BazaGT baza, SubiektDokumentEnum typ, bool obiektIdWgTypu = false)
        {
            this.baza = baza;
            Typ = (int)typ;
            Pozycje = new SuPozycje(baza, this);
            DataWystawienia = DateTime.Now;
            ObiektId = typ == SubiektDokumentEnum.gtaSubiektDokumentFS || typ == SubiektDokumentEnum.gtaSubiektDokumentPA ? (int)SgObiektId.sgoDokumentSprzedazy
                : typ == SubiektDokumentEnum.gtaSubiektDokumentFZ ? (int)SgObiektId.sgoDokumentZakupu : (int)SgObiektId.sgoDokumentMagazynowy;
            if (obiektIdWgTypu)
                ObiektId = (int)typ;
        }

        public dynamic Identyfikator { get; private set; } = DBNull.Value;
        public dynamic Typ { get; }
        public dynamic ObiektId { get; private set; }
        public dynamic NumerPelny { get; private set; } = "";
        public dynamic NumerOryginalny { get; set; } = "";
        public dynamic DataWystawienia { get; set; }
        public dynamic TerminRealizacji { get; set; }
        public dynamic KategoriaId { get; set; } = DBNull.Value;
        public dynamic KontrahentId { get; set; } = DBNull.Value;
        public dynamic OdbiorcaId { get; set; } = DBNull.Value;
        public dynamic MagazynNadawczyId { get; set; }
        public dynamic MagazynOdbiorczyId { get; set; } = DBNull.Value;
        public dynamic Wystawil { get; set; } = "";
        public dynamic Odebral { get; set; } = "";
        public dynamic Uwagi { get; set; } = "";
        public dynamic Podtytul { get; set; } = "";
        public dynamic WalutaSymbol { get; set; } = "PLN";
        public dynamic PlatnoscGotowkaKwota { get; set; } = 0m;
        public dynamic ZaliczkaKwota { get; set; } = 0m;
        public dynamic Rezerwacja { get; set; } = false;
        public dynamic StatusDokumentu { get; set; }
        public bool AutoPrzeliczanie { get; set; } = true;
        public SuPozycje Pozycje { get; }
        public dynamic WartoscMagazynowa { get { return Pozycje.Lista.Sum(p => (decimal)p.WartoscMagazynowa); } }
        public dynamic WartoscNetto { get { return Pozycje.Lista.Sum(p => (decimal)p.WartoscNettoPoRabacie); } }

        /// <summary>Custom fields of the document by name.</summary>
        public dynamic this[string pole]
        {
            get { return polaWlasne.TryGetValue(pole, out var w) ? w : DBNull.Value; }
            set { polaWlasne[pole] = value; }
        }

        public void Przelicz()
        {
            foreach (var p in Pozycje.Lista)
                p.Przelicz();
        }

        private int Znak()
        {
            switch ((SubiektDokumentEnum)(int)Typ)
            {
                case SubiektDokumentEnum.gtaSubiektDokumentPW:
                case SubiektDokumentEnum.gtaSubiektDokumentPZ:
                case SubiektDokumentEnum.gtaSubiektDokumentFZ:
                    return 1;
                case SubiektDokumentEnum.gtaSubiektDokumentRW:
                case SubiektDokumentEnum.gtaSubiektDokumentWZ:
                case SubiektDokumentEnum.gtaSubiektDokumentFS:
                case SubiektDokumentEnum.gtaSubiektDokumentPA:
                case SubiektDokumentEnum.gtaSubiektDokumentMM:
                    return -1;
                default:
                    return 0;
            }
        }

        private void Cofnij()
        {
            foreach (var s in skutek)
                baza.Zmien(baza.Stany, s.Item1, s.Item2, -s.Item3);
            foreach (var r in rezerwacja)
                baza.Zmien(baza.Rezerwacje, r.Item1, r.Item2, -r.Item3);
            skutek.Clear();
            rezerwacja.Clear();
        }

        /// <summary>Saves the document: gives it an id and number on first save and books its stock effect anew.</summary>
        public void Zapisz()
        {
            if (Identyfikator is DBNull)
            {
                Identyfikator = baza.NoweId();
                string symbol = ((SubiektDokumentEnum)(int)Typ).ToString().Replace("gtaSubiektDokument", "");
                int nr = baza.Dokumenty.Count(d => (int)d.Typ == (int)Typ) + 1;
                NumerPelny = string.Format("{0} {1}/{2}", symbol, nr, ((DateTime)DataWystawienia).Year);
                baza.Dokumenty.Add(this);
            }
            Cofnij();
            // A deferred document (odłożony) holds no stock until its effect is called again.
            if (StatusDokumentu != null && Convert.ToInt32((object)StatusDokumentu) == (int)SubiektDokumentStatusEnum.gtaSubiektDokumentStatusOdlozony)
                return;
            int mag = Convert.ToInt32((object)MagazynNadawczyId);
            int znak = Znak();
            foreach (var p in Pozycje.Lista)
            {
                int tow = (int)p.TowarId;
                decimal ilosc = (decimal)p.IloscJm;
                if (p.TowarRodzaj == TowarRodzajEnum.gtaTowarRodzajUsluga || p.TowarRodzaj == TowarRodzajEnum.gtaTowarRodzajUslugaSpecjalna)
                    continue;
                if (znak != 0)
                    skutek.Add(Tuple.Create(mag, tow, znak * ilosc));
                if ((int)Typ == (int)SubiektDokumentEnum.gtaSubiektDokumentMM && !(MagazynOdbiorczyId is DBNull))
                    skutek.Add(Tuple.Create(Convert.ToInt32((object)MagazynOdbiorczyId), tow, ilosc));
                if (znak == 0 && (bool)Rezerwacja)
                    rezerwacja.Add(Tuple.Create(mag, tow, ilosc));
            }
            foreach (var s in skutek)
                baza.Zmien(baza.Stany, s.Item1, s.Item2, s.Item3);
            foreach (var r in rezerwacja)
                baza.Zmien(baza.Rezerwacje, r.Item1, r.Item2, r.Item3);
        }

        /// <summary>Deletes a saved document and takes back its stock effect.</summary>
        public void Usun(bool pytaj = false)
        {
            Cofnij();
            baza.Dokumenty.Remove(this);
        }

        public void Zamknij() { }

        /// <summary>Copies the positions of the source document (the document is issued on the basis of it).</summary>
        public void NaPodstawie(object idZrodla)
        {
            var zrodlo = baza.ZnajdzDokument(idZrodla);
            if (zrodlo == null)
                throw new COMException("Nie znaleziono dokumentu " + idZrodla);
            KontrahentId = zrodlo.KontrahentId;
            OdbiorcaId = zrodlo.OdbiorcaId;
            MagazynNadawczyId = zrodlo.MagazynNadawczyId;
            foreach (var p in zrodlo.Pozycje.Lista)
            {
                SuPozycja nowa = Pozycje.Dodaj((int)p.TowarId);
                nowa.IloscJm = p.IloscJm;
                nowa.CenaNettoPrzedRabatem = p.CenaNettoPrzedRabatem;
                nowa.Przelicz();
            }
        }

        /// <summary>No printer or preview window is driven by the stand-in; the request is kept as the last print.</summary>
        public void Drukuj(bool podglad) { OstatniWydruk = new UstawieniaWydruku { Wzorzec = podglad }; }

        /// <summary>There is no document window on this machine: showing a document leaves it as it is.</summary>
        public void Wyswietl(bool tylkoOdczyt = false) { }

        public UstawieniaWydruku PodajUstawieniaDrukowania(object wzorzec) { return new UstawieniaWydruku { Wzorzec = wzorzec }; }

        /// <summary>No printer is driven by the stand-in; the settings are kept as the last print.</summary>
        public void DrukujWgUstawien(UstawieniaWydruku ustawienia) { OstatniWydruk = ustawienia; }

        public UstawieniaWydruku OstatniWydruk { get; private set; }
    }

    public class UstawieniaWydruku : _GTA
    {
        public object Wzorzec { get; set; }
        public bool DrukarkaDomyslSysOp { get; set; } = true;
        public string Drukarka { get; set; }
    }

    public class SuPozycje : _Kolekcja
    {
        private readonly BazaGT baza;
        private readonly SuDokument dokument;
        internal readonly List<SuPozycja> Lista = new List<SuPozycja>();

        internal SuPozycje(BazaGT baza, SuDokument dokument) { this.baza = baza; this.dokument = dokument; }

        public int Liczba { get { return Lista.Count; } }

        /// <summary>Positions are numbered from 1.</summary>
        public dynamic this[int idx] { get { return Lista[idx - 1]; } }

        /// <summary>The indexed property Element[idx] of the automation collection.</summary>
        public ElementKolekcji Element { get { return new ElementKolekcji(i => this[i]); } }

        /// <summary>A new position of the goods with this id (or symbol), quantity 1, at the stock price.</summary>
        public dynamic Dodaj(object towar)
        {
            var tw = baza.ZnajdzTowar(towar);
            if (tw == null)
                throw new COMException("Nie znaleziono towaru " + towar);
            var poz = new SuPozycja(this, tw) { Id = baza.NoweId() };
            Lista.Add(poz);
            return poz;
        }

        internal void Usun(SuPozycja poz) { Lista.Remove(poz); }

        public IEnumerator GetEnumerator() { return Lista.GetEnumerator(); }
    }

    public class SuPozycja : _GTA
    {
        private readonly SuPozycje pozycje;

        internal SuPozycja(SuPozycje pozycje, Towar towar)
        {
            this.pozycje = pozycje;
            TowarId = towar.Identyfikator;
            TowarSymbol = towar.Symbol;
            TowarNazwa = towar.Nazwa;
            TowarRodzaj = (TowarRodzajEnum)Convert.ToInt32((object)towar.Rodzaj);
            Jm = (string)towar.Miary.Podstawowa;
            CenaMagazynowa = (decimal)towar.CenaKartotekowa;
            CenaNettoPrzedRabatem = (decimal)towar.CenaKartotekowa;
            Przelicz();
        }

        public dynamic Id { get; internal set; }
        public dynamic TowarId { get; }
        public dynamic TowarSymbol { get; }
        public dynamic TowarNazwa { get; }
        public TowarRodzajEnum TowarRodzaj { get; }
        public dynamic Jm { get; set; }
        public dynamic Opis { get; set; } = "";
        public dynamic Termin { get; set; } = DBNull.Value;
        public dynamic KodDostawy { get; set; } = "";
        public dynamic IloscJm { get; set; } = 1m;
        public dynamic CenaMagazynowa { get; set; }
        public dynamic CenaNettoPrzedRabatem { get; set; }
        public dynamic CenaNettoPoRabacie { get; private set; }
        public dynamic WartoscNettoPoRabacie { get; private set; }
        public dynamic WartoscBruttoPoRabacie { get; set; }
        public dynamic WartoscMagazynowa { get; private set; }
        public dynamic IdDostawy { get; private set; } = DBNull.Value;

        internal void Przelicz()
        {
            decimal ilosc = Convert.ToDecimal((object)IloscJm);
            CenaNettoPoRabacie = Convert.ToDecimal((object)CenaNettoPrzedRabatem);
            WartoscNettoPoRabacie = Math.Round((decimal)CenaNettoPoRabacie * ilosc, 2);
            WartoscBruttoPoRabacie = Math.Round((decimal)WartoscNettoPoRabacie * 1.23m, 2);
            WartoscMagazynowa = Math.Round(Convert.ToDecimal((object)CenaMagazynowa) * ilosc, 2);
        }

        /// <summary>Draws the quantity from one delivery.</summary>
        public void Dysponuj(object idDostawy, object ilosc)
        {
            IdDostawy = idDostawy;
            IloscJm = Convert.ToDecimal(ilosc);
            Przelicz();
        }

        public void Usun() { pozycje.Usun(this); }
    }

    public class Towary : _Kolekcja
    {
        private readonly BazaGT baza;
        internal Towary(BazaGT baza) { this.baza = baza; }

        public int Liczba { get { return baza.Towary.Count; } }
        public dynamic this[int idx] { get { return baza.Towary[idx - 1]; } }

        public dynamic Wczytaj(object idLubSymbol)
        {
            var t = baza.ZnajdzTowar(idLubSymbol);
            if (t == null)
                throw new COMException("Nie znaleziono towaru " + idLubSymbol);
            return t;
        }

        public dynamic WczytajTowarWg(object wartosc, TowarParamWyszukEnum wg)
        {
            return wg == TowarParamWyszukEnum.gtaTowarWgSymbolu ? baza.ZnajdzTowar(wartosc.ToString()) : baza.ZnajdzTowar(Convert.ToInt32(wartosc));
        }

        public bool Istnieje(object idLubSymbol) { return baza.ZnajdzTowar(idLubSymbol) != null; }

        public Towar WczytajTowar(object idLubSymbol) { return Wczytaj(idLubSymbol); }

        /// <summary>A new goods card of the given kind; it joins the database when saved.</summary>
        public dynamic Dodaj(object rodzaj)
        {
            return new Towar(baza) { Rodzaj = Convert.ToInt32(rodzaj), Identyfikator = DBNull.Value };
        }

        public IEnumerator GetEnumerator() { return baza.Towary.GetEnumerator(); }
    }

    public class Towar : _GTA
    {
        private readonly BazaGT baza;

        internal Towar(BazaGT baza)
        {
            this.baza = baza;
            Zakupy.Lista.Add(new TwZakup { Nazwa = "Cena zakupu", Wartosc = 0m });
        }

        public dynamic Identyfikator { get; internal set; }
        public dynamic Symbol { get; set; }
        public dynamic Nazwa { get; set; }
        public dynamic Opis { get; set; } = "";
        public dynamic Rodzaj { get; set; } = (int)TowarRodzajEnum.gtaTowarRodzajTowar;
        public dynamic Usuniety { get; set; } = 0;
        public dynamic GrupaId { get; set; } = DBNull.Value;
        public dynamic SWW { get; set; } = "";
        public dynamic SymbolUDostawcy { get; set; } = "";
        public dynamic DostawcaId { get; set; } = DBNull.Value;
        public dynamic Pole1 { get; set; } = "";
        public dynamic Pole2 { get; set; } = "";
        public dynamic Pole3 { get; set; } = "";
        public dynamic Pole4 { get; set; } = "";
        public dynamic Pole5 { get; set; } = "";
        public dynamic Pole6 { get; set; } = "";
        public dynamic Pole7 { get; set; } = "";
        public dynamic Pole8 { get; set; } = "";
        public TwMiary Miary { get; } = new TwMiary();
        public TwKodyKreskowe KodyKreskowe { get; } = new TwKodyKreskowe();
        public TwCeny Ceny { get; } = new TwCeny();
        public TwZakupy Zakupy { get; } = new TwZakupy();
        public TwCechy Cechy { get; } = new TwCechy();

        /// <summary>The first price of the price list (net).</summary>
        public dynamic CenaKartotekowa { get { return Ceny.Liczba > 0 ? (decimal)Ceny[1].Netto : 0m; } }

        /// <summary>Stocks of the goods in each warehouse.</summary>
        public TwZapasy Zapasy
        {
            get
            {
                int id = (int)Identyfikator;
                var zapasy = new TwZapasy();
                foreach (int mag in baza.Stany.Keys.Concat(baza.Rezerwacje.Keys).Where(k => k.Item2 == id).Select(k => k.Item1).Distinct().OrderBy(m => m))
                    zapasy.Lista.Add(new TwZapas { MagazynId = mag, IloscDostepna = baza.Stan(mag, id), IloscZarezerwowana = baza.Rezerwacja(mag, id) });
                return zapasy;
            }
        }

        public void Zapisz()
        {
            if (Identyfikator is DBNull)
            {
                if (baza.ZnajdzTowar((string)Symbol) != null)
                    throw new COMException("Towar o symbolu " + Symbol + " już istnieje");
                Identyfikator = baza.NoweId();
                baza.Towary.Add(this);
            }
        }

        public void Zamknij() { }
        public void Wyswietl(bool tylkoOdczyt = false) { }
    }

    public class TwMiary : _GTA { public dynamic Podstawowa { get; set; } = "szt."; }
    public class TwKodyKreskowe : _GTA { public dynamic Podstawowy { get; set; } = ""; }

    public class TwCena : _GTA
    {
        public dynamic Nazwa { get; set; }
        public dynamic Netto { get; set; }
        public dynamic Brutto { get; set; }
    }

    public class TwZakup : _GTA
    {
        public dynamic Nazwa { get; set; }
        public dynamic Wartosc { get; set; }
    }

    public class TwCecha : _GTA
    {
        public dynamic Id { get; set; }
    }

    public class TwZapas : _GTA
    {
        public dynamic MagazynId { get; set; }
        public dynamic IloscDostepna { get; set; }
        public dynamic IloscZarezerwowana { get; set; }
    }

    /// <summary>The indexed property Element of an automation collection (1-based).</summary>
    public class ElementKolekcji
    {
        private readonly Func<int, object> element;
        internal ElementKolekcji(Func<int, object> element) { this.element = element; }
        public dynamic this[int idx] { get { return element(idx); } }
    }

    /// <summary>A 1-based collection of automation objects.</summary>
    public class KolekcjaGT<T> : _Kolekcja
    {
        internal readonly List<T> Lista = new List<T>();
        public int Liczba { get { return Lista.Count; } }
        public dynamic this[int idx] { get { return Lista[idx - 1]; } }
        /// <summary>The indexed property Element[idx] of the automation collection.</summary>
        public ElementKolekcji Element { get { return new ElementKolekcji(i => this[i]); } }
        public IEnumerator GetEnumerator() { return Lista.GetEnumerator(); }
    }

    public class TwCeny : KolekcjaGT<TwCena>
    {
        public void Dodaj(TwCena cena) { Lista.Add(cena); }
    }

    public class TwZakupy : KolekcjaGT<TwZakup> { }
    public class TwZapasy : KolekcjaGT<TwZapas> { }

    public class TwCechy : KolekcjaGT<TwCecha>
    {
        public dynamic Dodaj(object cechaId)
        {
            var cecha = new TwCecha { Id = cechaId };
            Lista.Add(cecha);
            return cecha;
        }

        public void Usun(object cecha) { Lista.Remove((TwCecha)cecha); }
    }

    public class Uzytkownik : _GTA
    {
        public dynamic Identyfikator { get; set; }
        public dynamic Imie { get; set; } = "";
        public dynamic Nazwisko { get; set; } = "";
    }
}
