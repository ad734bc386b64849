using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Baza.Modele.Towary;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Serwisy.Zlecenia;
using Alrizo.Types;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Newtonsoft.Json;

namespace Alrizo.Baza.Tabele
{
    /// <summary>
    /// Stan zaopatrzenia zlecenia w składniki.
    /// </summary>
    public enum StatusZaopatrzenia
    {
        Niesprawdzone,
        Niezbilansowane,
        Nie,
        BrakZ,
        WszystkoZarezerwowane
    }

    /// <summary>
    /// Zlecenie (nagłówek zlecenia): numer w roku i typie, produkt główny z wariantem i ilością,
    /// terminy, dane zamówienia klienta, składniki (zapisane: Skladniki, robocze:
    /// SkladnikiZlecenia), towary zlecenia i zlecenia produkcyjne.
    /// </summary>
    [Persistent("xpoZlecenia")]
    public class XpoZlecenia : RozszerzonyMyXPObject, IModificationInfo
    {
        private ListaSkladnikowZlecenia skladnikiZlecenia = new ListaSkladnikowZlecenia();

        public XpoZlecenia(Session session) : base(session) { }
        public XpoZlecenia() { }

        /// <summary>Numer zlecenia w roku i typie.</summary>
        public int Nr { get; set; }

        public int Rok { get; set; } = DateTime.Now.Year;

        [Size(10)]
        public string TypZlecenia { get; set; }

        /// <summary>Poziom zlecenia (1 - zlecenie główne).</summary>
        public int Poziom { get; set; } = 1;

        /// <summary>Oid zlecenia nadrzędnego dla zlecenia poziomu wyższego niż 1 (0 - brak).</summary>
        public int ParentId { get; set; }

        /// <summary>Pełny numer zlecenia (typ/rok/numer).</summary>
        [NonPersistent]
        public string Numer
        {
            get { return ZleceniaSerwis.WyliczNumerZlecenia(this); }
        }

        /// <summary>
        /// Po zmianie długości numeru w konfiguracji: numery zleceń dopełniają Nr zerami do długości
        /// z ustawień globalnych (Db.Global.DlugoscNumeruZlecenia), które są tu wczytywane na nowo.
        /// </summary>
        public static void SetDlugoscNumeru()
        {
            Db.Global.Zaladuj();
        }

        public XpoTowary ProduktGlowny { get; set; }

        [Size(100)]
        public string NazwaWariantu { get; set; }

        /// <summary>Wariant produktu głównego o nazwie NazwaWariantu.</summary>
        [NonPersistent]
        public XpoWarianty WariantZlecenia
        {
            get
            {
                if (ProduktGlowny == null)
                    return null;
                return Session.FindObject<XpoWarianty>(new GroupOperator(new BinaryOperator("Produkt", ProduktGlowny), new BinaryOperator("Nazwa", NazwaWariantu)));
            }
        }

        public XpoProdukty KodProduktu { get; set; }

        public XpoGrupaCen GrupaCenowa { get; set; }

        /// <summary>Ilość do wyprodukowania.</summary>
        [DbType("decimal(18,6)")]
        public decimal Ilosc { get; set; }

        /// <summary>Ilość zamówiona (planowana).</summary>
        [DbType("decimal(18,6)")]
        public decimal IloscPlan { get; set; }

        [Size(20)]
        public string Jm { get; set; }

        public DateTime DataPrzyjecia { get; set; }

        public DateTime DataWysylki { get; set; }

        public int Priorytet { get; set; }

        [Size(50)]
        public string KodOdbiorcy { get; set; }

        [Size(SizeAttribute.Unlimited)]
        public string Opis { get; set; }

        [Size(SizeAttribute.Unlimited)]
        public string Uwagi { get; set; }

        [Size(SizeAttribute.Unlimited)]
        public string Uwagi1 { get; set; }

        /// <summary>Status zlecenia: pusty - otwarte, "Z" - zamknięte.</summary>
        [Size(1)]
        public string Status { get; set; } = "";

        /// <summary>
        /// Zapis przelicza status: zlecenie jest zamknięte ("Z"), gdy zamknięte są wszystkie jego
        /// zlecenia produkcyjne (zamknięcie i otwarcie zlecenia, "Przelicz" na liście zleceń).
        /// </summary>
        protected override void OnSaving()
        {
            if (!IsDeleted)
                Status = ZlecProd.Count > 0 && ZlecProd.All(z => z.StanZlecenia == "Z") ? "Z" : "";
            base.OnSaving();
        }

        /// <summary>Czy zlecenie zostało zbilansowane.</summary>
        public bool StatB { get; set; }

        public StatusZaopatrzenia StatZ { get; set; } = StatusZaopatrzenia.Niesprawdzone;

        public SposobRealizacjiEnum SposobRealizacji { get; set; }

        /// <summary>Zlecenie realizowane ekspresowo.</summary>
        public bool IsExpress { get; set; }

        /// <summary>Zlecenie powstałe z agregacji innych zleceń.</summary>
        public bool CzyAgregujace { get; set; }

        #region Zamówienie klienta
        public int? IdZamowienia { get; set; }

        public int? IdPozycjiZamowienia { get; set; }

        [Size(50)]
        public string NumerZamowienia { get; set; }

        [Size(50)]
        public string NumerZamowieniaOryg { get; set; }

        /// <summary>Numer dodatkowy zlecenia; gdy jest, wydruki zleceń pokazują go zamiast numeru.</summary>
        [Size(50)]
        public string DodatkowyNumer { get; set; }

        [Size(10)]
        public string TypDokumentuZamowienia { get; set; }
        #endregion

        [DbType("decimal(18,4)")]
        public decimal KosztyNadzwyczajnePlanowane { get; set; }

        [DbType("decimal(18,4)")]
        public decimal KosztyNadzwyczajneRzeczywiste { get; set; }

        #region Kolumny, które czyta i wypełnia SQL aktualizacji bazy (DbUpdate)
        [Size(5)]
        public string Wydzial1, Wydzial2, Wydzial3, Wydzial4, Wydzial5, Wydzial6, Wydzial7, Wydzial8, Wydzial9, Wydzial10, Wydzial11, Wydzial12, Wydzial13, Wydzial14, Wydzial15, Wydzial16, Wydzial17, Wydzial18, Wydzial19, Wydzial20, Wydzial21, Wydzial22, Wydzial23, Wydzial24, Wydzial25, Wydzial26, Wydzial27, Wydzial28, Wydzial29, Wydzial30, Wydzial31, Wydzial32, Wydzial33, Wydzial34, Wydzial35, Wydzial36, Wydzial37, Wydzial38, Wydzial39, Wydzial40;

        [DbType("decimal(18,4)")]
        public decimal KosztRzecz, KosztPlan, KosztRzeczNadz, KosztPlanNadz;

        public XpoTowary Produkt;
        #endregion

        /// <summary>Stany składników z ostatniego bilansowania (JSON).</summary>
        [Size(SizeAttribute.Unlimited)]
        public string WynikOstatniegoBilansowania { get; set; }

        [NonPersistent]
        public List<StanSkladnikaRozszerzony> ZdesarializowanyWynikOstatniegoBilansowania
        {
            get
            {
                return string.IsNullOrEmpty(WynikOstatniegoBilansowania)
                    ? new List<StanSkladnikaRozszerzony>()
                    : JsonConvert.DeserializeObject<List<StanSkladnikaRozszerzony>>(WynikOstatniegoBilansowania);
            }
            set { WynikOstatniegoBilansowania = value == null ? null : JsonConvert.SerializeObject(value); }
        }

        [Association("ZlecProd")]
        public XPCollection<XpoZleceniaProdukcyjne> ZlecProd
        {
            get { return GetCollection<XpoZleceniaProdukcyjne>("ZlecProd"); }
        }

        /// <summary>Zlecenie produkcyjne produktu głównego.</summary>
        [NonPersistent]
        public XpoZleceniaProdukcyjne ZlecenieGlowne
        {
            get { return ZlecProd.FirstOrDefault(z => z.ZlecenieGlowne); }
        }

        /// <summary>
        /// Stan zleceń produkcyjnych: pusty, gdy żadne nie ma stanu, inaczej stan pierwszego z nich.
        /// </summary>
        [NonPersistent]
        public string StatZlecProd
        {
            get
            {
                var zlecenieZeStanem = ZlecProd.FirstOrDefault(z => !string.IsNullOrWhiteSpace(z.StanZlecenia));
                return zlecenieZeStanem == null ? "" : zlecenieZeStanem.StanZlecenia;
            }
        }

        [Association("ZlecSklad")]
        public XPCollection<XpoZleceniaSkladniki> Skladniki
        {
            get { return GetCollection<XpoZleceniaSkladniki>("Skladniki"); }
        }

        /// <summary>Robocza lista składników (wczytana przez GetSklad, zapisywana przez SetZlec).</summary>
        [NonPersistent]
        public ListaSkladnikowZlecenia SkladnikiZlecenia
        {
            get { return skladnikiZlecenia; }
            set { skladnikiZlecenia = value; }
        }

        [Association("ZlecTowary")]
        public XPCollection<TowarZlecenia> Towary
        {
            get { return GetCollection<TowarZlecenia>("Towary"); }
        }

        [Association("ZlecWysylka")]
        public XPCollection<XpoZleceniaWysylkaPoz> PozycjeWysylki
        {
            get { return GetCollection<XpoZleceniaWysylkaPoz>("PozycjeWysylki"); }
        }

        /// <summary>Numer partii zlecenia (jak NumerPartii zlecenia produkcyjnego).</summary>
        public string NumerPartii { get; set; }

        [Association("ZlecKl")]
        public XpoZleceniaKl Kl { get; set; }

        [Association("ZlecDokWysylka")]
        public XpoZleceniaWysylkaNagl DokumentWysylki { get; set; }

        #region IModificationInfo
        public DateTime? CreateDate { get; set; }
        [Size(100)]
        public string CreateOperator { get; set; }
        public DateTime? LastModificationDate { get; set; }
        [Size(100)]
        public string LastModificationOperator { get; set; }
        #endregion

        /// <summary>
        /// Wczytuje zapisane składniki do roboczej listy SkladnikiZlecenia (Id = Oid składnika,
        /// ParentId = Oid składnika nadrzędnego).
        /// </summary>
        public void GetSklad()
        {
            var lista = new ListaSkladnikowZlecenia();
            foreach (var skladnik in Skladniki.Where(s => !s.IsDeleted).OrderBy(s => s.Poziom).ThenBy(s => s.Kolejnosc).ThenBy(s => s.Oid))
            {
                var wiersz = new SkladnikZlecenia(skladnik);
                wiersz.Id = skladnik.Oid;
                wiersz.ParentId = skladnik.SkladnikNadrzedny == null ? 0 : skladnik.SkladnikNadrzedny.Oid;
                wiersz.Poziom = skladnik.Poziom;
                wiersz.Kolejnosc = skladnik.Kolejnosc;
                wiersz.Ilosc = skladnik.Ilosc;
                wiersz.IloscNetto = skladnik.IloscNetto;
                wiersz.ParentIl = skladnik.ParentIlosc;
                wiersz.IlPotrzeb = skladnik.IlPotrzeb;
                wiersz.IlZamow = skladnik.IlZamow;
                // issued as the order's documents (their lines) give it, as the document windows read it
                wiersz.IlRozchod = skladnik.IlRozchod;
                wiersz.Jednostka = skladnik.Jednostka;
                wiersz.Opis = skladnik.Opis;
                wiersz.Uwagi = skladnik.Uwagi;
                wiersz.NazwaSkladnika = skladnik.NazwaSkladnika;
                if (skladnik.Towar != null)
                {
                    wiersz.TowarId = skladnik.Towar.Oid;
                    wiersz.IdTowaru = skladnik.Towar.TowId;
                    wiersz.IdMagazynuRW = skladnik.Towar.MagazynId;
                    wiersz.Kod = skladnik.Towar.Kod;
                    wiersz.Nazwa = skladnik.Towar.Nazwa;
                    wiersz.Typ = skladnik.Towar.TypSkladnika;
                }
                if (skladnik.Wariant != null)
                    wiersz.WariantId = skladnik.Wariant.Oid;
                if (skladnik.Odpad != null)
                {
                    wiersz.OdpadId = skladnik.Odpad.Oid;
                    wiersz.OdpadJm = skladnik.Odpad.Jednostka;
                    wiersz.OdpadIlosc = skladnik.OdpadIlosc;
                }
                // A row read from the database is unchanged until edited.
                wiersz.Status = "";
                lista.AddSkladnik(wiersz);
            }
            skladnikiZlecenia = lista;
        }

        /// <summary>
        /// Usuwa wszystkie składniki z roboczej listy (zapisane usuwa SetZlec).
        /// </summary>
        public void UsunSklad()
        {
            foreach (SkladnikZlecenia wiersz in skladnikiZlecenia.Cast<SkladnikZlecenia>().ToList())
            {
                if (wiersz.Status == "n")
                    skladnikiZlecenia.Remove(wiersz);
                else
                    skladnikiZlecenia.RemSkladnik(wiersz);
            }
        }

        /// <summary>
        /// Buduje roboczą listę składników z wariantu produktu.
        /// </summary>
        public void GetSkladFromWariant(XpoWarianty wariant)
        {
            SkladnikiZleceniaSerwis.GetSkladFromWariantDlaZlecenia(this, wariant);
        }

        /// <summary>
        /// Buduje roboczą listę składników jako kopię składników zlecenia produkcyjnego.
        /// </summary>
        public void GetSkladFromZlecenie(XpoZleceniaProdukcyjne zlecenieBazowe)
        {
            SkladnikiZleceniaSerwis.GetSkladFromZlecenie(this, zlecenieBazowe);
        }

        /// <summary>
        /// Zapisuje roboczą listę składników: wiersze "u" usuwa, nowe ("n") tworzy pod składnikiem
        /// nadrzędnym wskazanym przez ParentId, zmienione ("p") poprawia. Zakłada zlecenie
        /// produkcyjne produktu głównego, gdy go brak.
        /// </summary>
        public void SetZlec()
        {
            var zapisane = Skladniki.Where(s => s.Oid > 0).ToDictionary(s => s.Oid);
            var wedlugId = new Dictionary<int, XpoZleceniaSkladniki>();
            foreach (SkladnikZlecenia wiersz in skladnikiZlecenia)
            {
                if (wiersz.Status != "n" && zapisane.TryGetValue(wiersz.Id, out var istniejacy))
                    wedlugId[wiersz.Id] = istniejacy;
            }

            foreach (SkladnikZlecenia wiersz in skladnikiZlecenia.Cast<SkladnikZlecenia>().ToList())
            {
                XpoZleceniaSkladniki skladnik;
                if (wiersz.Status == "u")
                {
                    if (wedlugId.TryGetValue(wiersz.Id, out skladnik))
                    {
                        Skladniki.Remove(skladnik);
                        skladnik.Delete();
                    }
                    skladnikiZlecenia.Remove(wiersz);
                    continue;
                }

                wedlugId.TryGetValue(wiersz.ParentId, out var nadrzedny);
                var towar = wiersz.TowarId > 0 ? Session.GetObjectByKey<XpoTowary>(wiersz.TowarId) : null;
                var wariant = wiersz.WariantId > 0 ? Session.GetObjectByKey<XpoWarianty>(wiersz.WariantId) : null;
                var odpad = wiersz.OdpadId > 0 ? Session.GetObjectByKey<XpoTowary>(wiersz.OdpadId) : null;

                if (wiersz.Status == "n" || !wedlugId.TryGetValue(wiersz.Id, out skladnik))
                {
                    skladnik = new XpoZleceniaSkladniki(Session, this, nadrzedny, towar, wariant, wiersz.ParentIl, wiersz.Ilosc, wiersz.IloscNetto, wiersz.Kolejnosc, odpad, wiersz.OdpadIlosc, wiersz.Poziom, wiersz);
                    if (!Skladniki.Contains(skladnik))
                        Skladniki.Add(skladnik);
                    if (nadrzedny != null && !nadrzedny.Skladniki.Contains(skladnik))
                        nadrzedny.Skladniki.Add(skladnik);
                }
                else if (wiersz.Status == "p")
                {
                    skladnik.Towar = towar;
                    skladnik.Wariant = wariant;
                    skladnik.ParentIlosc = wiersz.ParentIl;
                    skladnik.Ilosc = wiersz.Ilosc;
                    skladnik.IloscNetto = wiersz.IloscNetto;
                    skladnik.IlPotrzeb = Ilosc * wiersz.ParentIl * wiersz.Ilosc;
                    skladnik.Kolejnosc = wiersz.Kolejnosc;
                    skladnik.Poziom = wiersz.Poziom;
                    skladnik.Odpad = odpad;
                    skladnik.OdpadIlosc = wiersz.OdpadIlosc;
                }
                skladnik.Jednostka = wiersz.Jednostka;
                skladnik.Opis = wiersz.Opis;
                skladnik.Uwagi = wiersz.Uwagi;
                skladnik.NazwaSkladnika = wiersz.NazwaSkladnika;
                skladnik.Save();

                wedlugId[wiersz.Id] = skladnik;
                wiersz.Id = skladnik.Oid;
                wiersz.Status = "";
            }
            // Children keep pointing at their parents' new Ids.
            foreach (SkladnikZlecenia wiersz in skladnikiZlecenia)
            {
                if (wiersz.ParentId != 0 && wedlugId.TryGetValue(wiersz.ParentId, out var nadrzedny))
                    wiersz.ParentId = nadrzedny.Oid;
            }

            if (ZlecenieGlowne == null && ProduktGlowny != null)
            {
                var glowne = new XpoZleceniaProdukcyjne(Session);
                glowne.Zlecenie = this;
                glowne.ZlecenieGlowne = true;
                glowne.Skladnik = Skladniki.FirstOrDefault(s => s.Poziom == 0 && s.Towar == ProduktGlowny);
                glowne.IloscPlan = IloscPlan;
                glowne.Ilosc = Ilosc;
                // the product's technology and department, as a component's production order gets them
                glowne.SetTechno();
                // an order made in an express department is an express order (its "EX" cell on the list)
                IsExpress = glowne.GetWydzial()?.IsExpress == true;
                if (!ZlecProd.Contains(glowne))
                    ZlecProd.Add(glowne);
                glowne.Save();
            }
            Save();
        }

        /// <summary>
        /// Ustala stan zaopatrzenia: po bilansowaniu (argPoBilansowaniu) sprawdza, czy każdy
        /// materiał ma pełną rezerwację (usługi, których bilansowanie nie rezerwuje, pomija);
        /// bez bilansowania zlecenie jest niezbilansowane. Zapisuje
        /// wołający (jak bilansowanie i wystawienie dokumentów).
        /// </summary>
        public void SetStatZ(bool argPoBilansowaniu)
        {
            if (argPoBilansowaniu)
            {
                var materialy = Skladniki.Where(s => !s.IsDeleted && s.Towar != null && s.Towar.TypSkladnika == "M" && s.Towar.Rodzaj != RodzajTowaru.Usluga).ToList();
                StatZ = materialy.All(s => s.IlRezerw >= s.IlPotrzeb) ? StatusZaopatrzenia.WszystkoZarezerwowane : StatusZaopatrzenia.BrakZ;
            }
            else if (!StatB)
            {
                StatZ = StatusZaopatrzenia.Niezbilansowane;
            }
        }

        /// <summary>
        /// Usuwa rezerwacje składników zlecenia na zleceniach produkcyjnych.
        /// </summary>
        public void ClearRez()
        {
            foreach (var skladnik in Skladniki)
            {
                foreach (XpoZlecRez rezerwacja in skladnik.Rezerwacje.Cast<XpoZlecRez>().ToList())
                {
                    rezerwacja.Delete();
                }
            }
        }

        /// <summary>
        /// Usuwa dokumenty rezerwacji zleceń produkcyjnych i rezerwacje składników.
        /// </summary>
        public void DelRezerw()
        {
            foreach (var zlecenieProdukcyjne in ZlecProd.ToList())
            {
                zlecenieProdukcyjne.DelDokRez(false);
            }
            ClearRez();
        }

        /// <summary>
        /// Składniki z listy w kolejności drzewa (w głąb), poczynając od dzieci składnika o Id
        /// argParentId (0 = pierwszy poziom); pomija wiersze oznaczone do usunięcia ("u").
        /// </summary>
        public ListaSkladnikowZlecenia GetList(ListaSkladnikowZlecenia argLista, int argParentId = 0)
        {
            var wynik = new ListaSkladnikowZlecenia();
            dodajDzieci(wynik, argLista, argParentId);
            return wynik;
        }

        private static void dodajDzieci(ListaSkladnikowZlecenia wynik, ListaSkladnikowZlecenia lista, int parentId)
        {
            foreach (SkladnikZlecenia el in lista)
                if (el.ParentId == parentId && el.Status != "u" && !wynik.Contains(el))
                {
                    wynik.AddSkladnik(el);
                    dodajDzieci(wynik, lista, el.Id);
                }
        }

        /// <summary>
        /// Do wysyłki: produkt główny zlecenia w ilości zlecenia; rozchód to ilość wysłana już
        /// w pozycjach wysyłek zlecenia.
        /// </summary>
        public List<SkladnikZlecenia> GetListaWysylki()
        {
            var lista = new List<SkladnikZlecenia>();
            if (ProduktGlowny != null)
                lista.Add(new SkladnikZlecenia(ProduktGlowny) { TowarId = ProduktGlowny.Oid, Ilosc = Ilosc,
                    IlRozchod = PozycjeWysylki.Where(p => p.Skladnik == ProduktGlowny).Sum(p => p.IloscWyslana) });
            return lista;
        }
    }
}
