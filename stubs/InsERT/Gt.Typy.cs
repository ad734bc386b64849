// Stand-in for the InsERT GT automation objects of Subiekt GT (Sfera): the GT launcher, the Subiekt
// application object, its documents (SuDokument, SuPozycja), goods (Towar, TwCena, TwZakup, TwCecha),
// contractors (Kontrahent) and users. VARIANT values are typed dynamic, as the embedded interop types
// give them. The data lives in the company database on SQL Server (BazaGT, Gt.Baza.cs): the objects are
// read from its rows and written back when saved. Navireo (Navireo.cs) works on the same objects and databases.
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
            var baza = DaneGT.Baza(Serwer, Baza, Uzytkownik, UzytkownikHaslo, Autentykacja == AutentykacjaEnum.gtaAutentykacjaWindows);
            string nazwa = Operator == null ? null : baza.SprawdzOperatora(Operator, OperatorHaslo);
            if (nazwa == null)
                throw new COMException("Nieprawidłowa nazwa operatora lub hasło.", unchecked((int)0x80040E4D));
            return new Subiekt(baza, nazwa) { OperatorId = baza.IdOperatora(nazwa) };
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

        public int Liczba { get { return Convert.ToInt32(baza.Skalar("SELECT COUNT(*) FROM dok__Dokument")); } }

        /// <summary>A new, unsaved document of the given kind in the session's warehouse.</summary>
        public dynamic Dodaj(object typ)
        {
            int magazyn = Convert.ToInt32(magazynSesji());
            return new SuDokument(baza, (SubiektDokumentEnum)Convert.ToInt32(typ), obiektIdWgTypu) { MagazynNadawczyId = magazyn };
        }

        public dynamic Wczytaj(object idLubNumer)
        {
            var dok = baza.ZnajdzDokument(idLubNumer, obiektIdWgTypu);
            if (dok == null)
                throw new COMException("Nie znaleziono dokumentu " + idLubNumer);
            return dok;
        }

        public bool Istnieje(object idLubNumer) { return baza.ZnajdzDokument(idLubNumer) != null; }

        public IEnumerator GetEnumerator()
        {
            return baza.Tabela("SELECT dok_Id FROM dok__Dokument ORDER BY dok_Id").Rows.Cast<System.Data.DataRow>()
                .Select(r => baza.ZnajdzDokument(Convert.ToInt32(r[0]), obiektIdWgTypu)).ToList().GetEnumerator();
        }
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
        public dynamic Dodaj(object typ) { return dokumenty.Dodaj(typ); }
        public IEnumerator GetEnumerator() { return dokumenty.GetEnumerator(); }
    }

    /// <summary>
    /// A document (dok__Dokument with its lines in dok_Pozycja); saving it numbers it and books its stock effect
    /// anew in dok_MagRuch: receipts add deliveries, issues take from them (first in, first out, or from the
    /// delivery a line is disposed from), an order with reservation reserves on them (dok_MagDysp).
    /// </summary>
    public class SuDokument : _GTA
    {
        private readonly BazaGT baza;
        private readonly Dictionary<string, object> polaWlasne = new Dictionary<string, object>();

        internal SuDokument(BazaGT baza, SubiektDokumentEnum typ, bool obiektIdWgTypu = false)
        {
            this.baza = baza;
            Typ = (int)typ;
            Pozycje = new SuPozycje(baza, this);
            DataWystawienia = DateTime.Now;
            // a new order has its realisation date, the day of issue until set, as in Subiekt GT (the program reads it on every order)
            if (typ == SubiektDokumentEnum.gtaSubiektDokumentZK || typ == SubiektDokumentEnum.gtaSubiektDokumentZD || typ == SubiektDokumentEnum.gtaSubiektDokumentZKzal)
                TerminRealizacji = DateTime.Today;
            ObiektId = typ == SubiektDokumentEnum.gtaSubiektDokumentFS || typ == SubiektDokumentEnum.gtaSubiektDokumentPA ? (int)SgObiektId.sgoDokumentSprzedazy
                : typ == SubiektDokumentEnum.gtaSubiektDokumentFZ ? (int)SgObiektId.sgoDokumentZakupu : (int)SgObiektId.sgoDokumentMagazynowy;
            if (obiektIdWgTypu)
                ObiektId = (int)typ;
        }

        /// <summary>A saved document read from its row and its lines.</summary>
        internal SuDokument(BazaGT baza, System.Data.DataRow r, bool obiektIdWgTypu) : this(baza, (SubiektDokumentEnum)Convert.ToInt32(r["dok_Typ"]), obiektIdWgTypu)
        {
            Identyfikator = Convert.ToInt32(r["dok_Id"]);
            NumerPelny = r["dok_NrPelny"].ToString();
            NumerOryginalny = r["dok_NrPelnyOryg"].ToString();
            DataWystawienia = Convert.ToDateTime(r["dok_DataWyst"]);
            MagazynNadawczyId = Convert.ToInt32(r["dok_MagId"]);
            MagazynOdbiorczyId = r["dok_MagOdbId"] is DBNull ? (object)DBNull.Value : Convert.ToInt32(r["dok_MagOdbId"]);
            KontrahentId = OdbiorcaId = r["dok_OdbiorcaId"] is DBNull ? (object)DBNull.Value : Convert.ToInt32(r["dok_OdbiorcaId"]);
            KategoriaId = r["dok_KatId"] is DBNull ? (object)DBNull.Value : Convert.ToInt32(r["dok_KatId"]);
            Uwagi = r["dok_Uwagi"].ToString();
            Podtytul = r["dok_Podtytul"].ToString();
            WalutaSymbol = r["dok_Waluta"].ToString();
            TerminRealizacji = r["dok_TerminRealizacji"] is DBNull ? null : (object)Convert.ToDateTime(r["dok_TerminRealizacji"]);
            StatusDokumentu = Convert.ToInt32(r["dok_Status"]);
            Rezerwacja = Convert.ToInt32(r["dok_Rezerwacja"]) != 0;
            foreach (System.Data.DataRow p in baza.Tabela("SELECT * FROM dok_Pozycja WHERE ob_DokHanId = @d OR ob_DokMagId = @d ORDER BY ob_Id", "@d", (int)Identyfikator).Rows)
                Pozycje.Wczytaj(p);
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

        private SubiektDokumentEnum Rodzaj { get { return (SubiektDokumentEnum)(int)Typ; } }

        private int Znak()
        {
            switch (Rodzaj)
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

        /// <summary>A trade document keeps its lines under ob_DokHanId; one that moves stock also under ob_DokMagId.</summary>
        private bool Handlowy
        {
            get
            {
                var r = Rodzaj;
                return r == SubiektDokumentEnum.gtaSubiektDokumentFS || r == SubiektDokumentEnum.gtaSubiektDokumentFZ || r == SubiektDokumentEnum.gtaSubiektDokumentPA
                    || r == SubiektDokumentEnum.gtaSubiektDokumentZK || r == SubiektDokumentEnum.gtaSubiektDokumentZD || r == SubiektDokumentEnum.gtaSubiektDokumentZKzal;
            }
        }

        private static object Wartosc(object w) { return w == null || w is DBNull ? DBNull.Value : w; }

        /// <summary>Takes back the stock effect of the saved lines: issues return to their deliveries, reservations are freed.</summary>
        private void Cofnij()
        {
            int id = (int)Identyfikator;
            const string linie = "(SELECT ob_Id FROM dok_Pozycja WHERE ob_DokHanId = @d OR ob_DokMagId = @d)";
            foreach (System.Data.DataRow r in baza.Tabela("SELECT mr_Id, mr_DoId, mr_Ilosc FROM dok_MagRuch WHERE mr_DoId IS NOT NULL AND mr_PozId IN " + linie, "@d", id).Rows)
            {
                baza.Wykonaj("UPDATE dok_MagRuch SET mr_Pozostalo = mr_Pozostalo + @i WHERE mr_Id = @r", "@i", r["mr_Ilosc"], "@r", r["mr_DoId"]);
                baza.Wykonaj("DELETE FROM dok_MagRuch WHERE mr_Id = @r", "@r", r["mr_Id"]);
            }
            foreach (System.Data.DataRow r in baza.Tabela("SELECT md_Id, md_PozId, md_Ilosc FROM dok_MagDysp WHERE md_PozId IN " + linie, "@d", id).Rows)
                baza.Wykonaj("UPDATE dok_MagRuch SET mr_Pozostalo = mr_Pozostalo + @i WHERE mr_Id = @r", "@i", r["md_Ilosc"], "@r", r["md_Id"]);
            baza.Wykonaj("DELETE FROM dok_MagDysp WHERE md_PozId IN " + linie, "@d", id);
            object uzyte = baza.Skalar("SELECT COUNT(*) FROM dok_MagRuch r JOIN dok_MagRuch p ON r.mr_DoId = p.mr_Id WHERE p.mr_PozId IN " + linie, "@d", id);
            object zarezerwowane = baza.Skalar("SELECT COUNT(*) FROM dok_MagDysp JOIN dok_MagRuch ON mr_Id = md_Id WHERE mr_PozId IN " + linie, "@d", id);
            if (Convert.ToInt32(uzyte) > 0 || Convert.ToInt32(zarezerwowane) > 0)
                throw new COMException("Dokument " + NumerPelny + ": towar z jego dostaw został już wydany lub zarezerwowany");
            baza.Wykonaj("DELETE FROM dok_MagRuch WHERE mr_DoId IS NULL AND mr_PozId IN " + linie, "@d", id);
        }

        /// <summary>Deliveries of the goods in the warehouse with something left, the one disposed from first (or only it).</summary>
        private System.Data.DataTable Dostawy(int magazyn, int towar, object idDostawy)
        {
            return baza.Tabela("SELECT mr_Id, mr_Pozostalo, mr_SeriaId, IsNull(ob_CenaMag, 0) AS Cena FROM dok_MagRuch LEFT JOIN dok_Pozycja ON ob_Id = mr_PozId "
                + "WHERE mr_DoId IS NULL AND mr_TowId = @t AND mr_MagId = @m AND mr_Pozostalo > 0" + (idDostawy is DBNull ? "" : " AND mr_Id = @dost")
                + " ORDER BY mr_Data, mr_Id", "@t", towar, "@m", magazyn, "@dost", idDostawy);
        }

        private int Przyjmij(int pozycja, int towar, int magazyn, decimal ilosc, object seria)
        {
            int ruch = baza.Dodaj("INSERT INTO dok_MagRuch (mr_PozId, mr_TowId, mr_MagId, mr_Ilosc, mr_Pozostalo, mr_Data, mr_SeriaId) VALUES (@p, @t, @m, @i, @i, @d, @s)",
                "@p", pozycja, "@t", towar, "@m", magazyn, "@i", ilosc, "@d", (DateTime)DataWystawienia, "@s", seria);
            if (seria is DBNull)
                baza.Wykonaj("UPDATE dok_MagRuch SET mr_SeriaId = mr_Id WHERE mr_Id = @r", "@r", ruch);
            return ruch;
        }

        /// <summary>Books the stock effect of the lines (a deferred document holds none).</summary>
        private void Zaksieguj()
        {
            if (StatusDokumentu != null && Convert.ToInt32((object)StatusDokumentu) == (int)SubiektDokumentStatusEnum.gtaSubiektDokumentStatusOdlozony)
                return;
            int mag = Convert.ToInt32((object)MagazynNadawczyId);
            int znak = Znak();
            foreach (var p in Pozycje.Lista)
            {
                if (p.TowarRodzaj == TowarRodzajEnum.gtaTowarRodzajUsluga || p.TowarRodzaj == TowarRodzajEnum.gtaTowarRodzajUslugaSpecjalna)
                    continue;
                int poz = (int)p.Id, tow = (int)p.TowarId;
                decimal ilosc = Convert.ToDecimal((object)p.IloscJm);
                if (znak > 0)
                    Przyjmij(poz, tow, mag, ilosc, DBNull.Value);
                else if (znak < 0 || (bool)Rezerwacja)
                {
                    decimal brak = ilosc, koszt = 0m;
                    foreach (System.Data.DataRow d in Dostawy(mag, tow, p.IdDostawy).Rows)
                    {
                        decimal wez = Math.Min(brak, Convert.ToDecimal(d["mr_Pozostalo"]));
                        if (wez <= 0)
                            break;
                        baza.Wykonaj("UPDATE dok_MagRuch SET mr_Pozostalo = mr_Pozostalo - @i WHERE mr_Id = @r", "@i", wez, "@r", d["mr_Id"]);
                        if (znak < 0)
                        {
                            baza.Dodaj("INSERT INTO dok_MagRuch (mr_PozId, mr_TowId, mr_MagId, mr_Ilosc, mr_Pozostalo, mr_DoId, mr_SeriaId, mr_Data) VALUES (@p, @t, @m, @i, 0, @do, @s, @d)",
                                "@p", poz, "@t", tow, "@m", mag, "@i", wez, "@do", d["mr_Id"], "@s", d["mr_SeriaId"], "@d", (DateTime)DataWystawienia);
                            if (Rodzaj == SubiektDokumentEnum.gtaSubiektDokumentMM && !(MagazynOdbiorczyId is DBNull))
                                Przyjmij(poz, tow, Convert.ToInt32((object)MagazynOdbiorczyId), wez, d["mr_SeriaId"]);
                        }
                        else
                            baza.Wykonaj("INSERT INTO dok_MagDysp (md_Id, md_PozId, md_Ilosc) VALUES (@r, @p, @i)", "@r", d["mr_Id"], "@p", poz, "@i", wez);
                        koszt += wez * Convert.ToDecimal(d["Cena"]);
                        brak -= wez;
                    }
                    // with no free quantity left an issue takes reserved goods, off the reservations
                    if (znak < 0 && brak > 0)
                        foreach (System.Data.DataRow d in baza.Tabela("SELECT md_Id, md_PozId, md_Ilosc, mr_SeriaId, IsNull(ob_CenaMag, 0) AS Cena FROM dok_MagDysp "
                            + "JOIN dok_MagRuch ON mr_Id = md_Id LEFT JOIN dok_Pozycja ON ob_Id = mr_PozId WHERE mr_TowId = @t AND mr_MagId = @m ORDER BY mr_Data, mr_Id",
                            "@t", tow, "@m", mag).Rows)
                        {
                            decimal wez = Math.Min(brak, Convert.ToDecimal(d["md_Ilosc"]));
                            if (wez <= 0)
                                break;
                            baza.Wykonaj("UPDATE dok_MagDysp SET md_Ilosc = md_Ilosc - @i WHERE md_Id = @r AND md_PozId = @p", "@i", wez, "@r", d["md_Id"], "@p", d["md_PozId"]);
                            baza.Dodaj("INSERT INTO dok_MagRuch (mr_PozId, mr_TowId, mr_MagId, mr_Ilosc, mr_Pozostalo, mr_DoId, mr_SeriaId, mr_Data) VALUES (@p, @t, @m, @i, 0, @do, @s, @d)",
                                "@p", poz, "@t", tow, "@m", mag, "@i", wez, "@do", d["md_Id"], "@s", d["mr_SeriaId"], "@d", (DateTime)DataWystawienia);
                            koszt += wez * Convert.ToDecimal(d["Cena"]);
                            brak -= wez;
                        }
                    baza.Wykonaj("DELETE FROM dok_MagDysp WHERE md_Ilosc <= 0");
                    if (znak < 0 && brak > 0)
                        throw new COMException(string.Format("Brak towaru {0} w magazynie: brakuje {1} {2}", p.TowarSymbol, brak, p.Jm));
                    if (znak < 0 && ilosc != 0)
                    {
                        p.CenaMagazynowa = Math.Round(koszt / ilosc, 2);
                        p.Przelicz();
                        baza.Wykonaj("UPDATE dok_Pozycja SET ob_CenaMag = @c, ob_WartMag = @w WHERE ob_Id = @p", "@c", (decimal)p.CenaMagazynowa, "@w", (decimal)p.WartoscMagazynowa, "@p", poz);
                    }
                }
            }
        }

        /// <summary>Saves the document: gives it an id and number on first save, writes its lines and books its stock effect anew.</summary>
        public void Zapisz()
        {
            baza.WTransakcji(() =>
            {
                bool nowy = Identyfikator is DBNull;
                if (nowy)
                {
                    string symbol = Rodzaj.ToString().Replace("gtaSubiektDokument", "");
                    int nr = Convert.ToInt32(baza.Skalar("SELECT COUNT(*) FROM dok__Dokument WHERE dok_Typ = @t", "@t", (int)Typ)) + 1;
                    while (baza.Skalar("SELECT dok_Id FROM dok__Dokument WHERE dok_NrPelny = @n", "@n", string.Format("{0} {1}/{2}", symbol, nr, ((DateTime)DataWystawienia).Year)) != null)
                        nr++;
                    NumerPelny = string.Format("{0} {1}/{2}", symbol, nr, ((DateTime)DataWystawienia).Year);
                }
                else
                    Cofnij();
                object odbiorca = !(OdbiorcaId is DBNull) ? OdbiorcaId : KontrahentId;
                var naglowek = new object[]
                {
                    "@typ", (int)Typ, "@nr", (string)NumerPelny, "@oryg", (string)(NumerOryginalny ?? ""), "@data", (DateTime)DataWystawienia,
                    "@mag", Convert.ToInt32((object)MagazynNadawczyId), "@magOdb", Wartosc(MagazynOdbiorczyId), "@odb", Wartosc(odbiorca),
                    "@kat", Wartosc(KategoriaId), "@uwagi", (string)(Uwagi ?? ""), "@podtytul", (string)(Podtytul ?? ""), "@waluta", (string)(WalutaSymbol ?? "PLN"),
                    "@termin", Wartosc(TerminRealizacji), "@status", StatusDokumentu == null ? (int)SubiektDokumentStatusEnum.gtaSubiektDokumentStatusWykonany : Convert.ToInt32((object)StatusDokumentu),
                    "@rez", (bool)Rezerwacja ? 1 : 0, "@id", nowy ? 0 : (int)Identyfikator
                };
                if (nowy)
                    Identyfikator = baza.Dodaj("INSERT INTO dok__Dokument (dok_Typ, dok_NrPelny, dok_NrPelnyOryg, dok_DataWyst, dok_MagId, dok_MagOdbId, dok_OdbiorcaId, dok_KatId, "
                        + "dok_Uwagi, dok_Podtytul, dok_Waluta, dok_TerminRealizacji, dok_Status, dok_Rezerwacja) VALUES (@typ, @nr, @oryg, @data, @mag, @magOdb, @odb, @kat, "
                        + "@uwagi, @podtytul, @waluta, @termin, @status, @rez)", naglowek);
                else
                    baza.Wykonaj("UPDATE dok__Dokument SET dok_NrPelnyOryg = @oryg, dok_DataWyst = @data, dok_MagId = @mag, dok_MagOdbId = @magOdb, dok_OdbiorcaId = @odb, "
                        + "dok_KatId = @kat, dok_Uwagi = @uwagi, dok_Podtytul = @podtytul, dok_Waluta = @waluta, dok_TerminRealizacji = @termin, dok_Status = @status, "
                        + "dok_Rezerwacja = @rez WHERE dok_Id = @id", naglowek);
                Pozycje.Zapisz((int)Identyfikator, Handlowy, Znak() != 0 || !Handlowy);
                Zaksieguj();
            });
        }

        /// <summary>Deletes a saved document with its lines and takes back its stock effect.</summary>
        public void Usun(bool pytaj = false)
        {
            if (Identyfikator is DBNull)
                return;
            baza.WTransakcji(() =>
            {
                Cofnij();
                baza.Wykonaj("DELETE FROM dok_Pozycja WHERE ob_DokHanId = @d OR ob_DokMagId = @d", "@d", (int)Identyfikator);
                baza.Wykonaj("DELETE FROM dok__Dokument WHERE dok_Id = @d", "@d", (int)Identyfikator);
            });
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
            var poz = new SuPozycja(this, tw);
            Lista.Add(poz);
            return poz;
        }

        /// <summary>A saved line read from its row.</summary>
        internal void Wczytaj(System.Data.DataRow r)
        {
            var tw = baza.ZnajdzTowar(Convert.ToInt32(r["ob_TowId"]));
            var poz = new SuPozycja(this, tw) { Id = Convert.ToInt32(r["ob_Id"]) };
            poz.Wczytaj(r);
            Lista.Add(poz);
        }

        internal void Usun(SuPozycja poz) { Lista.Remove(poz); }

        /// <summary>Writes the lines of the document: new ones are added, changed ones updated, removed ones deleted.</summary>
        internal void Zapisz(int idDokumentu, bool handlowy, bool magazynowy)
        {
            var zapisane = baza.Tabela("SELECT ob_Id FROM dok_Pozycja WHERE ob_DokHanId = @d OR ob_DokMagId = @d", "@d", idDokumentu)
                .Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
            foreach (int id in zapisane.Where(id => !Lista.Any(p => !(p.Id is DBNull) && (int)p.Id == id)))
                baza.Wykonaj("DELETE FROM dok_Pozycja WHERE ob_Id = @p", "@p", id);
            int lp = 0;
            foreach (var p in Lista)
            {
                lp++;
                p.Przelicz();
                var wartosci = new object[]
                {
                    "@han", handlowy ? (object)idDokumentu : DBNull.Value, "@mag", magazynowy ? (object)idDokumentu : DBNull.Value,
                    "@hanLp", handlowy ? (object)lp : DBNull.Value, "@magLp", magazynowy ? (object)lp : DBNull.Value, "@tow", (int)p.TowarId,
                    "@rodzaj", (int)p.TowarRodzaj, "@ilosc", Convert.ToDecimal((object)p.IloscJm), "@opis", (string)(p.Opis ?? ""),
                    "@seria", (string)(p.KodDostawy ?? ""), "@cenaMag", Convert.ToDecimal((object)p.CenaMagazynowa),
                    "@cena", Convert.ToDecimal((object)p.CenaNettoPoRabacie), "@wartMag", Convert.ToDecimal((object)p.WartoscMagazynowa),
                    "@wart", Convert.ToDecimal((object)p.WartoscNettoPoRabacie), "@id", p.Id is DBNull ? 0 : (int)p.Id
                };
                if (p.Id is DBNull)
                    p.Id = baza.Dodaj("INSERT INTO dok_Pozycja (ob_DokHanId, ob_DokMagId, ob_DokHanLp, ob_DokMagLp, ob_TowId, ob_TowRodzaj, ob_Ilosc, ob_IloscMag, ob_Opis, "
                        + "ob_NumerSeryjny, ob_CenaMag, ob_CenaNetto, ob_WartMag, ob_WartNetto) VALUES (@han, @mag, @hanLp, @magLp, @tow, @rodzaj, @ilosc, @ilosc, @opis, "
                        + "@seria, @cenaMag, @cena, @wartMag, @wart)", wartosci);
                else
                    baza.Wykonaj("UPDATE dok_Pozycja SET ob_DokHanLp = @hanLp, ob_DokMagLp = @magLp, ob_Ilosc = @ilosc, ob_IloscMag = @ilosc, ob_Opis = @opis, "
                        + "ob_NumerSeryjny = @seria, ob_CenaMag = @cenaMag, ob_CenaNetto = @cena, ob_WartMag = @wartMag, ob_WartNetto = @wart WHERE ob_Id = @id", wartosci);
            }
        }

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

        internal void Wczytaj(System.Data.DataRow r)
        {
            IloscJm = Convert.ToDecimal(r["ob_Ilosc"]);
            Opis = r["ob_Opis"] is DBNull ? "" : r["ob_Opis"].ToString();
            KodDostawy = r["ob_NumerSeryjny"].ToString();
            CenaMagazynowa = Convert.ToDecimal(r["ob_CenaMag"]);
            CenaNettoPrzedRabatem = Convert.ToDecimal(r["ob_CenaNetto"]);
            Przelicz();
        }

        public dynamic Id { get; internal set; } = DBNull.Value;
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

        public int Liczba { get { return Convert.ToInt32(baza.Skalar("SELECT COUNT(*) FROM tw__Towar")); } }
        public dynamic this[int idx] { get { return baza.ZnajdzTowar(baza.IdTowarow()[idx - 1]); } }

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

        /// <summary>A saved goods card read from its row (with its price), custom fields and features.</summary>
        internal Towar(BazaGT baza, System.Data.DataRow r) : this(baza)
        {
            Identyfikator = Convert.ToInt32(r["tw_Id"]);
            Symbol = r["tw_Symbol"].ToString();
            Nazwa = r["tw_Nazwa"].ToString();
            Opis = r["tw_Opis"].ToString();
            Rodzaj = Convert.ToInt32(r["tw_Rodzaj"]);
            Usuniety = Convert.ToInt32(r["tw_Usuniety"]);
            GrupaId = r["tw_IdGrupa"] is DBNull ? (object)DBNull.Value : Convert.ToInt32(r["tw_IdGrupa"]);
            SWW = r["tw_SWW"].ToString();
            SymbolUDostawcy = r["tw_SymbolUDostawcy"].ToString();
            DostawcaId = r["tw_IdPodstDostawca"] is DBNull ? (object)DBNull.Value : Convert.ToInt32(r["tw_IdPodstDostawca"]);
            Miary.Podstawowa = r["tw_JednMiary"].ToString();
            KodyKreskowe.Podstawowy = r["tw_KodKreskowy"].ToString();
            decimal netto = r["tc_CenaNetto1"] is DBNull ? 0m : Convert.ToDecimal(r["tc_CenaNetto1"]);
            Ceny.Dodaj(new TwCena { Nazwa = "Detaliczna", Netto = netto, Brutto = Math.Round(netto * 1.23m, 2) });
            // the purchase price: the net price of the goods' latest receipt line (PZ or PW, as the opening stock comes in)
            var zakup = baza.Skalar("SELECT TOP 1 ob_CenaNetto FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId "
                + "WHERE ob_TowId = @id AND dok_Typ IN (10, 12) ORDER BY dok_DataWyst DESC, ob_Id DESC", "@id", (int)Identyfikator);
            if (zakup != null)
                Zakupy[1].Wartosc = Convert.ToDecimal(zakup);
            var pola = baza.Tabela("SELECT * FROM pw_Dane WHERE pwd_TypObiektu = -14 AND pwd_IdObiektu = @id", "@id", (int)Identyfikator);
            if (pola.Rows.Count > 0)
                for (int i = 1; i <= 8; i++)
                    UstawPole(i, pola.Rows[0]["pwd_Tekst0" + i] is DBNull ? "" : pola.Rows[0]["pwd_Tekst0" + i].ToString());
            foreach (System.Data.DataRow c in baza.Tabela("SELECT cht_IdCecha FROM tw_CechaTw WHERE cht_IdTowar = @id", "@id", (int)Identyfikator).Rows)
                Cechy.Dodaj(Convert.ToInt32(c[0]));
        }

        private object[] Pola() { return new object[] { Pole1, Pole2, Pole3, Pole4, Pole5, Pole6, Pole7, Pole8 }; }

        private void UstawPole(int nr, string wartosc)
        {
            switch (nr)
            {
                case 1: Pole1 = wartosc; break;
                case 2: Pole2 = wartosc; break;
                case 3: Pole3 = wartosc; break;
                case 4: Pole4 = wartosc; break;
                case 5: Pole5 = wartosc; break;
                case 6: Pole6 = wartosc; break;
                case 7: Pole7 = wartosc; break;
                default: Pole8 = wartosc; break;
            }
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
                foreach (int mag in baza.MagazynyTowaru(id))
                    zapasy.Lista.Add(new TwZapas { MagazynId = mag, IloscDostepna = baza.Stan(mag, id), IloscZarezerwowana = baza.Rezerwacja(mag, id) });
                return zapasy;
            }
        }

        /// <summary>Writes the card (tw__Towar, with the default supplier), its net price (tw_Cena), custom fields (pw_Dane) and features (tw_CechaTw).</summary>
        public void Zapisz()
        {
            baza.WTransakcji(() =>
            {
                var wartosci = new object[]
                {
                    "@symbol", ((string)Symbol ?? "").Trim(), "@nazwa", (string)Nazwa ?? "", "@opis", (string)Opis ?? "", "@rodzaj", Convert.ToInt32((object)Rodzaj),
                    "@usuniety", Convert.ToInt32((object)Usuniety), "@grupa", GrupaId is DBNull ? DBNull.Value : (object)Convert.ToInt32((object)GrupaId),
                    "@sww", (string)SWW ?? "", "@dostawca", (string)SymbolUDostawcy ?? "", "@jm", (string)Miary.Podstawowa ?? "", "@ean", (string)KodyKreskowe.Podstawowy ?? "",
                    "@idDostawcy", DostawcaId is DBNull ? DBNull.Value : (object)Convert.ToInt32((object)DostawcaId),
                    "@id", Identyfikator is DBNull ? 0 : (int)Identyfikator
                };
                if (Identyfikator is DBNull)
                {
                    if (baza.Skalar("SELECT tw_Id FROM tw__Towar WHERE tw_Symbol = @s", "@s", ((string)Symbol ?? "").Trim()) != null)
                        throw new COMException("Towar o symbolu " + Symbol + " już istnieje");
                    Identyfikator = baza.Dodaj("INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_Opis, tw_Rodzaj, tw_Usuniety, tw_IdGrupa, tw_SWW, tw_SymbolUDostawcy, "
                        + "tw_JednMiary, tw_KodKreskowy, tw_IdPodstDostawca) VALUES (@symbol, @nazwa, @opis, @rodzaj, @usuniety, @grupa, @sww, @dostawca, @jm, @ean, @idDostawcy)", wartosci);
                }
                else
                    baza.Wykonaj("UPDATE tw__Towar SET tw_Symbol = @symbol, tw_Nazwa = @nazwa, tw_Opis = @opis, tw_Rodzaj = @rodzaj, tw_Usuniety = @usuniety, "
                        + "tw_IdGrupa = @grupa, tw_SWW = @sww, tw_SymbolUDostawcy = @dostawca, tw_JednMiary = @jm, tw_KodKreskowy = @ean, tw_IdPodstDostawca = @idDostawcy WHERE tw_Id = @id", wartosci);
                int id = (int)Identyfikator;
                baza.Wykonaj("DELETE FROM tw_Cena WHERE tc_IdTowar = @id", "@id", id);
                baza.Wykonaj("INSERT INTO tw_Cena (tc_IdTowar, tc_CenaNetto1) VALUES (@id, @c)", "@id", id, "@c", (decimal)CenaKartotekowa);
                var pola = Pola().Select(p => p == null || p is DBNull ? "" : p.ToString()).ToArray();
                baza.Wykonaj("DELETE FROM pw_Dane WHERE pwd_TypObiektu = -14 AND pwd_IdObiektu = @id", "@id", id);
                if (pola.Any(p => p != ""))
                    baza.Wykonaj("INSERT INTO pw_Dane (pwd_IdObiektu, pwd_TypObiektu, pwd_Tekst01, pwd_Tekst02, pwd_Tekst03, pwd_Tekst04, pwd_Tekst05, pwd_Tekst06, "
                        + "pwd_Tekst07, pwd_Tekst08) VALUES (@id, -14, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", "@id", id, "@p1", pola[0], "@p2", pola[1],
                        "@p3", pola[2], "@p4", pola[3], "@p5", pola[4], "@p6", pola[5], "@p7", pola[6], "@p8", pola[7]);
                baza.Wykonaj("DELETE FROM tw_CechaTw WHERE cht_IdTowar = @id", "@id", id);
                foreach (TwCecha cecha in Cechy)
                    baza.Wykonaj("INSERT INTO tw_CechaTw (cht_IdTowar, cht_IdCecha) VALUES (@id, @c)", "@id", id, "@c", Convert.ToInt32((object)cecha.Id));
            });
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
