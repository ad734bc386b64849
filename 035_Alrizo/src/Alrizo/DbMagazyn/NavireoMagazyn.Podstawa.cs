using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using InsERT;
using AppTools;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Types.Modele;
using Alrizo.Types.Modele.Dokumenty;
using Alrizo.Types.Modele.Magazyn;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types.ModeleV2;

namespace Alrizo.DbMagazyn
{
    /// <summary>
    /// Pola, sesja Navireo (nav, ustawia ją MagazynLoader) i te członkowie IMagazyn, których brakowało
    /// w pozostałych częściach klasy. Navireo pracuje na bazie InsERT GT: słowniki idą SQL-em do tej bazy
    /// (dostawy i ruchy tym samym zapytaniem co Subiekt GT), towary, stany i dokumenty przez obiekty Navireo.
    /// </summary>
    public partial class NavireoMagazyn : IMagazyn, IDisposable
    {
        private static Logger _logger = new Logger("NavireoMagazyn");

        /// <summary>Czas, po którym zajęte Navireo uznawane jest za zablokowane.</summary>
        private static readonly TimeSpan CzasOczekiwania = TimeSpan.FromSeconds(60);

        private string sqlBaza = "";
        private string appConnStr;
        private DateTime? dataDokumentow;
        private string[] cechyTwName;

        private readonly Dictionary<int, TypDokumentu> _mapaDokumentowNavireoNaAlrizo = new Dictionary<int, TypDokumentu>
        {
            { (int)SubiektDokumentEnum.gtaSubiektDokumentFZ, TypDokumentu.FZ },
            { (int)SubiektDokumentEnum.gtaSubiektDokumentFS, TypDokumentu.FS },
            { (int)SubiektDokumentEnum.gtaSubiektDokumentMM, TypDokumentu.MM },
            { (int)SubiektDokumentEnum.gtaSubiektDokumentPZ, TypDokumentu.PZ },
            { (int)SubiektDokumentEnum.gtaSubiektDokumentWZ, TypDokumentu.WZ },
            { (int)SubiektDokumentEnum.gtaSubiektDokumentPW, TypDokumentu.PW },
            { (int)SubiektDokumentEnum.gtaSubiektDokumentRW, TypDokumentu.RW },
            { (int)SubiektDokumentEnum.gtaSubiektDokumentZD, TypDokumentu.ZD },
            { (int)SubiektDokumentEnum.gtaSubiektDokumentZK, TypDokumentu.ZK },
        };

        /// <summary>Zalogowana sesja Navireo.</summary>
        public InsERT.Navireo nav;

        public string sqlUser = "";
        public string sqlPass = "";
        public bool sqlTrust;
        public string sqlSerwer;

        public DatasetMagazyn DsMagazyn { get; } = new DatasetMagazyn();
        public MagazynKonfiguracja Konfiguracja { get; set; } = new MagazynKonfiguracja();
        public string AppConnStr { get { return appConnStr; } set { appConnStr = value; } }
        public string SqlBaza { get { return sqlBaza; } set { sqlBaza = value ?? ""; } }
        public string AlrizoDbName { get; set; }
        public string DokRp { get; set; } = "ZK";
        public bool UwzgledniajRealizacjeZamowien { get; set; }

        /// <summary>Data wystawianych dokumentów; bez ustawienia bieżąca chwila.</summary>
        public DateTime? DataDokumentow { get { return dataDokumentow ?? DateTime.Now; } set { dataDokumentow = value; } }

        public string[] CechyTwName
        {
            get
            {
                if (cechyTwName == null)
                    cechyTwName = PobierzListeNazwCechDlaTowarow();
                return cechyTwName;
            }
        }

        /// <summary>Zapytania SQL do bazy GT, wspólne z Subiektem GT (ta sama struktura bazy).</summary>
        private SubiektMagazyn zapytaniaGT
        {
            get { return new SubiektMagazyn { AppConnStr = AppConnStr, SqlBaza = sqlBaza }; }
        }

        /// <summary>
        /// Czeka, aż Navireo skończy bieżącą pracę. Po przekroczeniu czasu zgłasza NavireoNieOdpowiada,
        /// gdy argWyjatek, a bez niego wraca.
        /// </summary>
        private void czekaj(bool argWyjatek)
        {
            if (nav == null)
                throw new InvalidOperationException("Brak połączenia z Navireo");
            var zegar = Stopwatch.StartNew();
            while (nav.Zajeta)
            {
                if (zegar.Elapsed > CzasOczekiwania)
                {
                    if (argWyjatek)
                        throw new NavireoNieOdpowiada();
                    return;
                }
                Thread.Sleep(50);
            }
        }

        public void ClearConn()
        {
            SqlConnection.ClearAllPools();
        }

        public void Dispose()
        {
            if (nav != null)
            {
                nav.Zakoncz();
                nav = null;
            }
        }

        /// <summary>Operatorzy bazy Navireo (tabela użytkowników bazy GT).</summary>
        public static void FillOperators(string connectionString, string nazwaBazyMagazyn, DatasetMagazyn magazyn)
        {
            SubiektMagazyn.FillOperators(connectionString, nazwaBazyMagazyn, magazyn);
        }

        private string getGrupa(int argGrId)
        {
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            using (SqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = string.Format("SELECT grt_Nazwa FROM [{0}].dbo.sl_GrupaTw WHERE grt_Id = @id", sqlBaza.Trim().Replace("]", "]]"));
                cmd.Parameters.AddWithValue("@id", argGrId);
                conn.Open();
                object nazwa = cmd.ExecuteScalar();
                return nazwa == null || nazwa == DBNull.Value ? "" : nazwa.ToString();
            }
        }

        private void wypelnij(string tabela, string sql)
        {
            DsMagazyn.Tables[tabela].Clear();
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            using (SqlCommand cmd = conn.CreateCommand())
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                cmd.CommandText = string.Format(sql, sqlBaza.Trim().Replace("]", "]]"));
                conn.Open();
                da.Fill(DsMagazyn, tabela);
            }
        }

        #region Słowniki

        public void FillMagazyny()
        {
            wypelnij("Magazyny", "SELECT mag_Id AS ID, mag_Symbol AS Symbol, mag_Nazwa AS Nazwa FROM [{0}].dbo.sl_Magazyn WHERE mag_Status=1");
        }

        public void FillKontrahenci()
        {
            wypelnij("Kontrahenci", @"
				SELECT kh_Id AS ID, kh_Symbol AS Kod, adr_Nazwa AS Nazwa, adr_Nip AS Nip, 'guid' AS Guid, kh_Uwagi AS Uwagi,
                       kh_IdGrupa AS GrupaKontrahnetow, adr__Ewid.adr_Adres+', '+adr_Kod+' '+adr_Miejscowosc AS OsobaAdres
				FROM [{0}].dbo.kh__kontrahent
				JOIN [{0}].dbo.adr__Ewid ON adr_IdObiektu=kh_id AND adr_TypAdresu=1
				WHERE kh_Zablokowany=0");
        }

        public void FillPracownicy()
        {
            wypelnij("Pracownicy", @"
				SELECT uz_Id AS ID, uz_Identyfikator AS Kod, uz_Imie AS Imie, uz_Nazwisko AS Nazwisko,
                       uz_Imie+' '+uz_Nazwisko AS ImieNazwisko, uz_Nazwisko+' '+uz_Imie AS NazwiskoImie,
                       '' AS Typ, '' AS Wydzial, 'guid' AS Guid
				FROM [{0}].dbo.pd_Uzytkownik
				WHERE uz_Status=1");
        }

        public void FillDsTowary(DataSet argDsTowary, string argWhere, SqlConnection appConn, bool argCzyWar)
        {
            argDsTowary.Clear();
        }

        public DatasetMagazyn PobierzMagazyny()
        {
            FillMagazyny();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzKontrahentow()
        {
            FillKontrahenci();
            return DsMagazyn;
        }

        public string GetPdNazwa()
        {
            czekaj(true);
            return nav.PodmiotNazwa;
        }

        public string GetPdNIP()
        {
            return zapytaniaGT.GetPdNIP();
        }

        #endregion

        #region Towary

        /// <summary>
        /// Odświeża towary Navireo w DsMagazyn (karty towarów, rodzaj 1, bez usuniętych) i w widoku towarów programu
        /// (xpoTowView), tak jak Subiekt GT na tej samej bazie.
        /// </summary>
        public void UpdateTowary(bool argCzyUsuwac)
        {
            czekaj(true);
            DsMagazyn.Towary.Clear();
            foreach (Towar t in nav.TowaryManager)
            {
                if ((int)t.Rodzaj != 1 || (int)t.Usuniety == 1)
                    continue;
                DatasetMagazyn.TowaryRow dr = DsMagazyn.Towary.NewTowaryRow();
                dr.Blokada = false;
                dr.Dostawca = t.SymbolUDostawcy.ToString();
                dr.EAN = t.KodyKreskowe.Podstawowy.ToString();
                dr.ID = int.Parse(t.Identyfikator.ToString());
                dr.Jednostka = t.Miary.Podstawowa.ToString();
                dr.Kod = t.Symbol.ToString();
                dr.Nazwa = t.Nazwa.ToString();
                dr.NumerKatalogowy = t.SymbolUDostawcy.ToString();
                dr.Opis = t.Opis.ToString();
                dr.Precyzja = 2;
                dr.SWW = t.SWW.ToString();
                dr.OstatniaCenaZakupu = decimal.Parse(((TwZakup)t.Zakupy[1]).Wartosc.ToString());
                dr.Typ = "M";
                DsMagazyn.Towary.AddTowaryRow(dr);
            }
            zapytaniaGT.aktualizujWidokTowarow(argCzyUsuwac);
        }

        public void AddTowar(ref TowRow argRow)
        {
            AddTowar(ref argRow, null);
        }

        public void AddTowar(ref TowRow argRow, ArrayList argListaCech)
        {
            czekaj(true);
            // a row with the id of goods of the company updates them (the structures import of goods already there)
            Towar towar = (Towar)(argRow.Id > 0 ? nav.TowaryManager.Wczytaj(argRow.Id)
                : nav.TowaryManager.Dodaj(argRow.Typ == TypTowaru.Usluga ? (int)TowarRodzajEnum.gtaTowarRodzajUsluga : (int)TowarRodzajEnum.gtaTowarRodzajTowar));
            towar.Symbol = (argRow.Kod ?? "").Trim();
            towar.Nazwa = (argRow.Nazwa ?? "").Trim();
            towar.Opis = (argRow.Opis ?? "").Trim();
            towar.SWW = argRow.Sww ?? "";
            towar.SymbolUDostawcy = argRow.NumerKatalogowy ?? "";
            if (!string.IsNullOrEmpty(argRow.Jm))
                towar.Miary.Podstawowa = argRow.Jm;
            if (!string.IsNullOrEmpty(argRow.Ean))
                towar.KodyKreskowe.Podstawowy = argRow.Ean;
            if (argRow.IdGrupy > 0)
                towar.GrupaId = argRow.IdGrupy;
            if (argListaCech != null)
            {
                foreach (object cecha in argListaCech)
                    towar.Cechy.Dodaj(cecha);
            }
            towar.Zapisz();
            argRow.Id = (int)towar.Identyfikator;
            zapytaniaGT.aktualizujWidokTowarow(false);
            towar.Zamknij();
        }

        public void DispTow(int argTowId)
        {
            czekaj(true);
            Towar towar = getTowRowById(argTowId);
            if (towar == null)
            {
                MyMsgBox.Mess("Brak takiego towaru");
                return;
            }
            towar.Wyswietl(false);
        }

        public int GetCenaPrec(int argTowId)
        {
            return 4;
        }

        /// <summary>Nazwy ośmiu pól własnych towaru (Pole1..Pole8), z nazwami nadanymi w bazie.</summary>
        public string[] PobierzListeNazwCechDlaTowarow()
        {
            var nazwy = Enumerable.Range(1, 8).Select(i => "Pole" + i).ToArray();
            foreach (var pole in PobierzPolaWlasneDlaTypuObiektu(PobierzTypObiektuDlaTowarow()))
            {
                int nr;
                if (pole.Value.StartsWith("pwd_Tekst", StringComparison.OrdinalIgnoreCase) && int.TryParse(pole.Value.Substring(9), out nr) && nr >= 1 && nr <= 8)
                    nazwy[nr - 1] = pole.Key;
            }
            return nazwy;
        }

        /// <summary>Zapisuje pola własne towaru (Pole1..Pole8); pole wskazuje jego nazwa (z CechyTwName).</summary>
        public void UstawWartosciPolWlasnychTowaru(int argTowId, List<PoleWlasne> polaWlasne)
        {
            czekaj(true);
            Towar towar = getTowRowById(argTowId);
            if (towar == null)
                throw new Exception("Nie ma towaru o id " + argTowId);
            string[] nazwy = CechyTwName;
            foreach (var pole in polaWlasne)
            {
                string w = pole.WartoscPola ?? "";
                switch (Array.IndexOf(nazwy, pole.NazwaPola) + 1)
                {
                    case 1: towar.Pole1 = w; break;
                    case 2: towar.Pole2 = w; break;
                    case 3: towar.Pole3 = w; break;
                    case 4: towar.Pole4 = w; break;
                    case 5: towar.Pole5 = w; break;
                    case 6: towar.Pole6 = w; break;
                    case 7: towar.Pole7 = w; break;
                    case 8: towar.Pole8 = w; break;
                }
            }
            towar.Zapisz();
            towar.Zamknij();
        }

        public IEnumerable<Jednostka> PobierzJednostki(bool wymusOdswiezenie, int? idTowaru)
        {
            if (idTowaru == null)
            {
                czekaj(true);
                return nav.TowaryManager.Cast<Towar>().Select(t => (string)t.Miary.Podstawowa).Distinct()
                    .Select(jm => new Jednostka { Kod = jm, Precyzja = 2, Przelicznik = 1 }).ToList();
            }
            IList<Jednostka> jednostki;
            return PobierzJednostkiTowaru(new[] { idTowaru.Value }).TryGetValue(idTowaru.Value, out jednostki) ? jednostki : new List<Jednostka>();
        }

        /// <summary>Jednostka podstawowa każdego towaru (Navireo liczy ilości w jednostce podstawowej).</summary>
        public Dictionary<int, IList<Jednostka>> PobierzJednostkiTowaru(int[] idTowarow)
        {
            var wynik = new Dictionary<int, IList<Jednostka>>();
            foreach (int idTowaru in idTowarow.Distinct())
            {
                Towar towar = getTowRowById(idTowaru);
                if (towar != null)
                    wynik[idTowaru] = new List<Jednostka> { new Jednostka { Kod = towar.Miary.Podstawowa.ToString(), Precyzja = 2, Przelicznik = 1 } };
            }
            return wynik;
        }

        #endregion

        #region Stany, dostawy i ruchy

        public void GetStan(int argMagId, int argTowId, out decimal argStan, out decimal argRez)
        {
            GetStan(argMagId.ToString(), argMagId, argTowId, out argStan, out argRez);
        }

        /// <summary>
        /// Stan dostępny i zarezerwowany towaru: w magazynie argMagId, a gdy to 0 - w magazynach z listy
        /// argListaMag (id rozdzielone przecinkami; pusta lista - wszystkie magazyny).
        /// </summary>
        public void GetStan(string argListaMag, int argMagId, int argTowId, out decimal argStan, out decimal argRez)
        {
            int[] magazyny = argMagId != 0
                ? new[] { argMagId }
                : (argListaMag ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(m => int.Parse(m.Trim())).ToArray();
            var stany = PobierzStanyTowaru(magazyny, argTowId);
            argStan = stany.Sum(s => s.Stan);
            argRez = stany.Sum(s => s.Rezerwacje ?? 0m);
        }

        /// <summary>Stan na datę: bieżący stan pomniejszony o ruchy wystawione po tej dacie.</summary>
        public decimal GetStanNaDate(List<int> idMagazynow, int argTowId, DateTime data)
        {
            decimal stan = PobierzStanyTowaru(idMagazynow.ToArray(), argTowId).Sum(s => s.Stan);
            foreach (var ruch in PobierzRuchyTowarowZaOkres(new[] { argTowId }, data.AddTicks(1), DateTime.MaxValue)
                .Where(r => idMagazynow.Count == 0 || idMagazynow.Contains(r.IdMagazynu)))
                stan -= ruch.CzyPrzychod ? ruch.Ilosc : -ruch.Ilosc;
            return stan;
        }

        public IList<StanMagazynowyTowaru> PobierzStanyMagazynoweDlaTowarow(int[] idMagazynow, int[] idTowarow)
        {
            var stany = new List<StanMagazynowyTowaru>();
            if (idMagazynow == null || idMagazynow.Length == 0 || idTowarow == null || idTowarow.Length == 0)
                return stany;
            foreach (int idTowaru in idTowarow.Distinct())
                stany.AddRange(PobierzStanyTowaru(idMagazynow, idTowaru));
            return stany;
        }

        /// <summary>Stany towaru w podanych magazynach (bez podanych - we wszystkich) z zapasów Navireo.</summary>
        private List<StanMagazynowyTowaru> PobierzStanyTowaru(int[] idMagazynow, int idTowaru)
        {
            czekaj(true);
            var stany = new List<StanMagazynowyTowaru>();
            Towar towar = getTowRowById(idTowaru);
            if (towar == null)
                return stany;
            foreach (TwZapas zapas in towar.Zapasy)
            {
                int idMagazynu = (int)zapas.MagazynId;
                if (idMagazynow.Length > 0 && !idMagazynow.Contains(idMagazynu))
                    continue;
                stany.Add(new StanMagazynowyTowaru
                {
                    IdTowaruWSystemiMagazynowym = idTowaru,
                    IdMagazynu = idMagazynu,
                    Stan = (decimal)zapas.IloscDostepna,
                    Rezerwacje = (decimal)zapas.IloscZarezerwowana
                });
            }
            return stany;
        }

        public List<Dostawa> PobierzDostawy(int[] idDostaw)
        {
            return zapytaniaGT.PobierzDostawy(idDostaw);
        }

        public List<Dostawa> PobierzDostawyTowaru(int idTowaru, string kodDostawy, int? idMagazynu)
        {
            return PobierzDostawyDlaTowarow(new[] { idTowaru }, kodDostawy, idMagazynu);
        }

        public List<Dostawa> PobierzDostawyDlaTowarow(int[] idTowarow, string kodDostawy = null, int? idMagazynu = null)
        {
            return zapytaniaGT.PobierzDostawyDlaTowarow(idTowarow, kodDostawy, idMagazynu);
        }

        public List<RuchTowaru> PobierzRuchyTowarowZaOkres(int[] idTowarow, DateTime dataOd, DateTime dataDo)
        {
            return zapytaniaGT.PobierzRuchyTowarowZaOkres(idTowarow, dataOd, dataDo);
        }

        #endregion

        #region Kontrahenci

        public void AddKontrah(KontrahRow argRow)
        {
            czekaj(true);
            Kontrahent kh = (Kontrahent)nav.KontrahenciManager.Dodaj(null);
            kh.Symbol = (argRow.Symbol ?? "").Trim();
            kh.Nazwa = (argRow.NazwaSkr ?? argRow.Nazwa ?? "").Trim();
            kh.NazwaPelna = (argRow.Nazwa ?? "").Trim();
            kh.NIP = argRow.Nip ?? "";
            kh.Uwagi = argRow.Uwagi ?? "";
            kh.Ulica = argRow.Ulica ?? "";
            kh.NrDomu = argRow.NrDomu ?? "";
            kh.NrLokalu = argRow.NrLolal ?? "";
            kh.Miejscowosc = argRow.Miasto ?? "";
            kh.KodPocztowy = argRow.KodPocz ?? "";
            kh.Email = argRow.Email ?? "";
            kh.WWW = argRow.StronaWWW ?? "";
            if (!string.IsNullOrEmpty(argRow.Telefon))
                kh.Telefony.Dodaj(argRow.Telefon);
            if (!string.IsNullOrEmpty(argRow.Konto))
                kh.Rachunki.Dodaj(argRow.Konto);
            kh.Zapisz();
            kh.Zamknij();
        }

        #endregion

        #region Dokumenty

        /// <summary>
        /// PutDok z dokumentem nadrzędnym (rezerwacją) wskazanym przez id albo numer: rezerwację rozlicza
        /// PutDok z listą dokumentów rezerwacji.
        /// </summary>
        public void PutDok(string argTypDok, string argKateg, ref int argParentDokId, ref string argParentDokNr, int argMag, ref ZawDok[] argZawDok, string argOpis, out int argDokId, out string argDokNr, out decimal argWart, out decimal argKoszt, string argKodOdb, int argMag2, bool argWszystko, IEpilogDokumentu argEpilog, bool argPodwojnyZapRw = false, bool czyWyswietlacDokumenty = false, DateTime? dataRealizacji = null, int? idPracownikaOdbiorcy = null, int? idUzytkownikaWystawiajacego = null, string numerOryginalny = null)
        {
            var rezerwacje = new List<int>();
            if (argParentDokId > 0)
                rezerwacje.Add(argParentDokId);
            else if (!string.IsNullOrWhiteSpace(argParentDokNr) && nav.SuDokumentyManager.Istnieje(argParentDokNr.Trim()))
                rezerwacje.Add((int)((SuDokument)nav.SuDokumentyManager.Wczytaj(argParentDokNr.Trim())).Identyfikator);
            PutDok(argTypDok, argKateg, rezerwacje, argMag, ref argZawDok, argOpis, out argDokId, out argDokNr, out argWart, out argKoszt, argKodOdb, argMag2,
                argWszystko, argEpilog, argPodwojnyZapRw, czyWyswietlacDokumenty, dataRealizacji, idPracownikaOdbiorcy, idUzytkownikaWystawiajacego, numerOryginalny);
        }

        /// <summary>
        /// Zakłada (albo, gdy podano id lub numer istniejącego, przepisuje) zamówienie od klienta (ZK) lub
        /// do dostawcy (ZD) z pozycjami argZawDok; argAddRez rezerwuje towar. Zamówienie bez pozycji jest
        /// usuwane, a id i numer wracają puste.
        /// </summary>
        public void SetZam(string argTypDok, ref int argDokId, ref string argDokNr, string argKontrah, int argMag, ref ZawDok[] argZawDok, string argOpis, out decimal argWart, bool argCzyTylkoStan, bool argAddRez, IEpilogDokumentu argEpilog, bool argCzyBlokStan)
        {
            if (argMag == 0)
                throw new Exception("Błędne id magazynu - nie może być 0");
            if (argTypDok != "ZK" && argTypDok != "ZD")
                throw new ArgumentException("Błędny typ dokumentu");
            czekaj(true);
            argWart = 0m;
            nav.MagazynId = argMag;

            SuDokument dok;
            object klucz = argDokId > 0 ? (object)argDokId : (argDokNr ?? "").Trim();
            if ((argDokId > 0 || (argDokNr ?? "").Trim().Length > 3) && nav.SuDokumentyManager.Istnieje(klucz))
            {
                dok = (SuDokument)nav.SuDokumentyManager.Wczytaj(klucz);
                while (dok.Pozycje.Liczba > 0)
                    ((SuPozycja)dok.Pozycje[1]).Usun();
            }
            else
            {
                dok = argTypDok == "ZK" ? nav.SuDokumentyManager.DodajZK() : nav.SuDokumentyManager.DodajZD();
                if (!string.IsNullOrEmpty(argKontrah) && nav.KontrahenciManager.Istnieje(argKontrah))
                    dok.KontrahentId = ((Kontrahent)nav.KontrahenciManager.Wczytaj(argKontrah)).Identyfikator;
            }
            dok.Uwagi = (argOpis ?? "").PadRight(501).Remove(500).Trim();
            dok.Rezerwacja = argAddRez;
            for (int i = 0; i < argZawDok.Length; i++)
            {
                if (argZawDok[i].Ilosc <= 0)
                    continue;
                SuPozycja poz = (SuPozycja)dok.Pozycje.Dodaj(argZawDok[i].TowId);
                poz.IloscJm = argZawDok[i].Ilosc;
                poz.Opis = argZawDok[i].Opis ?? "";
                if (argZawDok[i].Cena > 0)
                    poz.CenaNettoPrzedRabatem = argZawDok[i].Cena;
            }
            if (dok.Pozycje.Liczba == 0)
            {
                if (!(dok.Identyfikator is DBNull))
                    dok.Usun(false);
                argDokId = 0;
                argDokNr = "";
                return;
            }
            dok.Przelicz();
            if (argEpilog != null)
                argEpilog.WykonajEpilog(typeof(SuDokument), dok);
            dok.Zapisz();
            argDokId = (int)dok.Identyfikator;
            argDokNr = dok.NumerPelny.ToString();
            argWart = (decimal)dok.WartoscNetto;
            dok.Zamknij();
        }

        /// <summary>Dokument o podanym id (gdy dodatnie) albo numerze; null, gdy go nie ma.</summary>
        private SuDokument wczytajDokument(int argDokId, string argDokNr)
        {
            czekaj(true);
            object klucz = argDokId > 0 ? (object)argDokId : (argDokNr ?? "").Trim();
            if (!nav.SuDokumentyManager.Istnieje(klucz))
                return null;
            return (SuDokument)nav.SuDokumentyManager.Wczytaj(klucz);
        }

        public void DelDok(int argDokId, string argDokNr)
        {
            SuDokument dok = wczytajDokument(argDokId, argDokNr);
            if (dok == null)
                throw new Exception("Nie ma dokumentu " + (argDokId != 0 ? argDokId.ToString() : argDokNr));
            dok.Usun(false);
        }

        public void DispDok(int argDokId, string argDokNr)
        {
            SuDokument dok = wczytajDokument(argDokId, argDokNr);
            if (dok == null)
            {
                MyMsgBox.Mess("Brak takiego dokumentu");
                return;
            }
            dok.Wyswietl(false);
        }

        public int GetDokId(string argDokNr)
        {
            SuDokument dok = wczytajDokument(0, argDokNr);
            return dok == null ? 0 : (int)dok.Identyfikator;
        }

        public int GetDokMagId(int argDokId, string argDokNr)
        {
            SuDokument dok = wczytajDokument(argDokId, argDokNr);
            return dok == null ? 0 : Convert.ToInt32((object)dok.MagazynNadawczyId);
        }

        public decimal GetDokKoszt(int argDokId, string argDokNr)
        {
            SuDokument dok = wczytajDokument(argDokId, argDokNr);
            return dok == null ? 0m : pobierzWartoscDokumentu(dok);
        }

        public bool GetDokZaw(int argDokId, string argDokNr, out ZawDok[] argZaw)
        {
            argZaw = null;
            SuDokument dok = wczytajDokument(argDokId, argDokNr);
            if (dok == null)
                return false;
            var zw = new ZawDok[dok.Pozycje.Liczba];
            for (int i = 1; i <= dok.Pozycje.Liczba; i++)
            {
                SuPozycja poz = (SuPozycja)dok.Pozycje[i];
                zw[i - 1].IdPozycji = (int)poz.Id;
                zw[i - 1].TowId = (int)poz.TowarId;
                zw[i - 1].Kod = poz.TowarSymbol.ToString();
                zw[i - 1].Nazwa = poz.TowarNazwa.ToString();
                zw[i - 1].Ilosc = (decimal)poz.IloscJm;
                zw[i - 1].Opis = poz.Opis.ToString();
                zw[i - 1].Jm = poz.Jm.ToString();
                zw[i - 1].Cena = pobierzCeneDlaPozycji(poz);
                zw[i - 1].WartoscPozycji = pobierzWartoscDlaPozycji(poz);
                zw[i - 1].Koszt = pobierzWartoscDlaPozycji(poz);
                zw[i - 1].NumerPartii = poz.KodDostawy.ToString();
            }
            dok.Zamknij();
            argZaw = zw;
            return true;
        }

        /// <summary>Ilość, wartość i koszt towaru argTowId na dokumencie (suma jego pozycji).</summary>
        public void GetPozDok(int argDokId, string argDokNr, int argTowId, out decimal argIlosc, out decimal argWart, out decimal argKoszt)
        {
            argIlosc = 0m;
            argWart = 0m;
            argKoszt = 0m;
            SuDokument dok = wczytajDokument(argDokId, argDokNr);
            if (dok == null)
                return;
            for (int i = 1; i <= dok.Pozycje.Liczba; i++)
            {
                SuPozycja poz = (SuPozycja)dok.Pozycje[i];
                if ((int)poz.TowarId != argTowId)
                    continue;
                argIlosc += (decimal)poz.IloscJm;
                argWart += pobierzWartoscDlaPozycji(poz);
                argKoszt += (decimal)poz.WartoscMagazynowa;
            }
        }

        /// <summary>Ustawia właściwość dokumentu o podanej nazwie i zapisuje dokument.</summary>
        public void UstawWartoscPolaDokumentu(int idDokumentu, string nazwaPola, string numerDokumentu, object wartoscPola)
        {
            SuDokument dok = wczytajDokument(idDokumentu, numerDokumentu);
            if (dok == null)
                return;
            dok.GetType().InvokeMember(nazwaPola, System.Reflection.BindingFlags.SetProperty, null, dok, new object[] { wartoscPola });
            dok.Zapisz();
            dok.Zamknij();
        }

        public Dokument PobierzDokument(int idDokumentu, string numerDokumentu)
        {
            SuDokument dok = wczytajDokument(idDokumentu, numerDokumentu);
            return dok == null ? null : utworzDokument(dok);
        }

        /// <summary>Dokumenty danego typu wystawione w okresie (obie granice włącznie), wg dodatkowych filtrów.</summary>
        public IList<Dokument> PobierzDokumenty(TypDokumentu typDokumentu, DateTime? dataUtworzeniaOd, DateTime? dataUtworzeniaDo, DodatkoweFiltryDokumentow dodatkoweFiltry)
        {
            czekaj(true);
            var filtry = dodatkoweFiltry ?? new DodatkoweFiltryDokumentow();
            var wynik = new List<Dokument>();
            foreach (SuDokument dok in nav.SuDokumentyManager)
            {
                TypDokumentu typ;
                if (!_mapaDokumentowNavireoNaAlrizo.TryGetValue((int)dok.Typ, out typ) || typ != typDokumentu)
                    continue;
                var dokument = utworzDokument(dok);
                if ((dataUtworzeniaOd != null && dokument.DataWystawienia < dataUtworzeniaOd.Value)
                    || (dataUtworzeniaDo != null && dokument.DataWystawienia > dataUtworzeniaDo.Value)
                    || (filtry.IdDokumentow.Count > 0 && !filtry.IdDokumentow.Contains(dokument.Id))
                    || (filtry.NumeryDokumentow.Count > 0 && !filtry.NumeryDokumentow.Contains(dokument.Numer))
                    || (filtry.IdMagazynow.Count > 0 && !filtry.IdMagazynow.Contains(dokument.MagazynId))
                    || (filtry.IdTowarow.Count > 0 && !dokument.PozycjeDokumentow.Any(p => filtry.IdTowarow.Contains(p.IdTowaru))))
                    continue;
                wynik.Add(dokument);
            }
            return wynik;
        }

        private Dokument utworzDokument(SuDokument dok)
        {
            TypDokumentu typ;
            _mapaDokumentowNavireoNaAlrizo.TryGetValue((int)dok.Typ, out typ);
            var dokument = new Dokument
            {
                Id = (int)dok.Identyfikator,
                Numer = dok.NumerPelny.ToString(),
                NumerOryginalny = dok.NumerOryginalny.ToString(),
                Typ = typ,
                DataWystawienia = (DateTime)dok.DataWystawienia,
                TerminRealizacji = dok.TerminRealizacji is DateTime ? (DateTime?)dok.TerminRealizacji : null,
                MagazynId = Convert.ToInt32((object)dok.MagazynNadawczyId),
                Podtytul = dok.Podtytul.ToString(),
                Uwagi = dok.Uwagi.ToString(),
                Waluta = dok.WalutaSymbol.ToString(),
                Koszt = pobierzWartoscDokumentu(dok)
            };
            if (!(dok.KontrahentId is DBNull) && nav.KontrahenciManager.Istnieje(dok.KontrahentId))
                dokument.SymbolKontrahenta = ((Kontrahent)nav.KontrahenciManager.Wczytaj(dok.KontrahentId)).Symbol.ToString();
            for (int i = 1; i <= dok.Pozycje.Liczba; i++)
            {
                SuPozycja poz = (SuPozycja)dok.Pozycje[i];
                dokument.PozycjeDokumentow.Add(new PozycjaDokumentu
                {
                    IdPozycji = (int)poz.Id,
                    Lp = i.ToString(),
                    IdTowaru = (int)poz.TowarId,
                    KodTowaru = poz.TowarSymbol.ToString(),
                    NazwaTowaru = poz.TowarNazwa.ToString(),
                    Ilosc = (decimal)poz.IloscJm,
                    Cena = pobierzCeneDlaPozycji(poz),
                    Koszt = (decimal)poz.WartoscMagazynowa,
                    WartoscPozycji = pobierzWartoscDlaPozycji(poz),
                    NumerPartii = poz.KodDostawy.ToString(),
                    Termin = poz.Termin is DateTime ? (DateTime?)poz.Termin : null,
                    Opis = poz.Opis.ToString()
                });
            }
            return dokument;
        }

        /// <summary>Navireo nie ma znacznika realizacji dokumentu w programie; dokument zostaje bez zmian.</summary>
        public void OznaczDokumentJakoRealizowanyWMozarcie(string numerDokumentu, string uwagi = null)
        {
        }

        #endregion

        #region Zamówienia

        public void FillZamowienia(string argTypZd, string argTypDokumentuRezerwacji, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            fillZamowienia(argTypZd, argTypZk, argTyp, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji, DsMagazyn);
        }

        public DatasetMagazyn PobierzZamowienia(string argTypZd, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            var ds = new DatasetMagazyn();
            fillZamowienia(argTypZd, argTypZk, argTyp, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji, ds);
            return ds;
        }

        /// <summary>
        /// Zamówienia od odbiorców (ZK) i do dostawców (ZD) z Navireo, wg typu zamówienia, okresu
        /// wystawienia i towarów pozycji; zrealizowane tylko na życzenie. Bez rezerwacji programu (ZK kontrahenta KhRezerw).
        /// </summary>
        private void fillZamowienia(string argTypZd, string argTypZk, TypZamowienia argTyp, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, DatasetMagazyn ds)
        {
            czekaj(true);
            ds.ZamowieniaPozycje.Clear();
            ds.Zamowienia.Clear();
            bool klienta = argTyp != TypZamowienia.Dostawca;
            bool dostawcy = argTyp == TypZamowienia.Dostawca || argTyp == TypZamowienia.Wszystkie || argTyp == TypZamowienia.WSZYSTKIE;
            foreach (SuDokument dok in nav.SuDokumentyManager)
            {
                bool czyZk = (int)dok.Typ == (int)SubiektDokumentEnum.gtaSubiektDokumentZK;
                bool czyZd = (int)dok.Typ == (int)SubiektDokumentEnum.gtaSubiektDokumentZD;
                if (!(czyZk && klienta) && !(czyZd && dostawcy))
                    continue;
                DateTime data = (DateTime)dok.DataWystawienia;
                if ((dataOd != null && data < dataOd.Value) || (dataDo != null && data > dataDo.Value))
                    continue;
                bool zrealizowane = dok.StatusDokumentu != null && (int)dok.StatusDokumentu == (int)SubiektDokumentStatusEnum.sdsWykonany;
                if (zrealizowane && !pobierzRealizowaneZamowienia)
                    continue;
                var pozycje = Enumerable.Range(1, (int)dok.Pozycje.Liczba).Select(i => (SuPozycja)dok.Pozycje[i])
                    .Where(p => listaIdTowarowPozycji == null || listaIdTowarowPozycji.Length == 0 || listaIdTowarowPozycji.Contains((int)p.TowarId))
                    .ToList();
                if (pozycje.Count == 0)
                    continue;

                var zam = ds.Zamowienia.NewZamowieniaRow();
                zam.ID = (int)dok.Identyfikator;
                zam.Numer = dok.NumerPelny.ToString();
                zam.NrOryg = dok.NumerOryginalny.ToString();
                zam.Typ = czyZk ? argTypZk : argTypZd;
                zam.DataWystawienia = data;
                if (dok.TerminRealizacji is DateTime)
                    zam.DataRealizacji = (DateTime)dok.TerminRealizacji;
                zam.Wystawil = dok.Wystawil.ToString();
                zam.Podtytul = dok.Podtytul.ToString();
                zam.Status = zrealizowane ? "Zrealizowane" : "Niezrealizowane";
                zam.Opis = dok.Uwagi.ToString();
                zam.MagazynId = Convert.ToInt32((object)dok.MagazynNadawczyId);
                if (!(dok.KontrahentId is DBNull))
                {
                    zam.Kontrahent = ((Kontrahent)nav.KontrahenciManager.Wczytaj(dok.KontrahentId)).Symbol.ToString();
                    if (zam.Kontrahent == SubiektMagazyn.KhRezerw)
                        continue;
                }
                ds.Zamowienia.AddZamowieniaRow(zam);

                foreach (SuPozycja poz in pozycje)
                {
                    var wiersz = ds.ZamowieniaPozycje.NewZamowieniaPozycjeRow();
                    wiersz.ID = (int)poz.Id;
                    wiersz.ZamowienieID = zam.ID;
                    wiersz.IdTowaru = (int)poz.TowarId;
                    wiersz.SymbolTowaru = poz.TowarSymbol.ToString();
                    wiersz.NazwaTowaru = poz.TowarNazwa.ToString();
                    wiersz.IloscTowaru = (decimal)poz.IloscJm;
                    wiersz.IloscZrealizowana = zrealizowane ? (decimal)poz.IloscJm : 0m;
                    wiersz.IloscDoWykonania = wiersz.IloscTowaru - wiersz.IloscZrealizowana;
                    wiersz.Status = zam.Status;
                    wiersz.Typ = zam.Typ;
                    wiersz.Opis = poz.Opis.ToString();
                    ds.ZamowieniaPozycje.AddZamowieniaPozycjeRow(wiersz);
                }
            }
        }

        #endregion
    }
}
