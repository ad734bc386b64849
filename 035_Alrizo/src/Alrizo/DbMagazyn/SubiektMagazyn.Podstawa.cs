using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using InsERT;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Types.Modele;
using Alrizo.Types.Modele.Magazyn;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types.ModeleV2;

namespace Alrizo.DbMagazyn
{
    /// <summary>
    /// Pola, połączenie z Subiektem GT (obiekt Sfery sgt) i te członkowie IMagazyn, których brakowało
    /// w pozostałych częściach klasy. Słowniki idą SQL-em do bazy Subiekta, towary, stany i dokumenty
    /// przez obiekty Sfery.
    /// </summary>
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {
        private static Logger logger = new Logger("SubiektMagazyn");

        /// <summary>Czas, po którym zajęty Subiekt uznawany jest za zablokowany.</summary>
        private static readonly TimeSpan CzasOczekiwania = TimeSpan.FromSeconds(60);

        /// <summary>Typ obiektu towaru w polach własnych Subiekta.</summary>
        private const int TypObiektuTowaru = -14;

        /// <summary>Kontrahent zamówień (ZK), którymi program rezerwuje surowce zleceń.</summary>
        public const string KhRezerw = "REZERWACJA";

        private string nazwaTabeliTowarow = "tw__Towar";
        private string sqlBaza = "";
        private DateTime? dataDokumentow;
        private string[] cechyTwName;

        /// <summary>Typy dokumentów Subiekta (dok_Typ) i ich odpowiedniki w programie.</summary>
        private readonly Dictionary<int, TypDokumentu> _mapaDokumentowSubiektNaAlrizo = new Dictionary<int, TypDokumentu>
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

        /// <summary>Zalogowany Subiekt GT (ustawia go MagazynLoader).</summary>
        public Subiekt sgt;

        public string sqlUser = "";
        public string sqlPass = "";
        public bool sqlTrust;
        public string sqlSerwer;

        public DatasetMagazyn DsMagazyn { get; } = new DatasetMagazyn();
        public MagazynKonfiguracja Konfiguracja { get; set; } = new Magazyn.DbMagazyn.SubiektMagazynKonfiguracja();
        public string AppConnStr { get; set; }
        public string SqlBaza { get { return sqlBaza; } set { sqlBaza = value ?? ""; } }
        public string AlrizoDbName { get; set; }
        public string DokRp { get; set; } = "ZK";
        public bool UwzgledniajRealizacjeZamowien { get; set; }

        /// <summary>Data wystawianych dokumentów; bez ustawienia bieżąca chwila.</summary>
        public DateTime? DataDokumentow { get { return dataDokumentow ?? DateTime.Now; } set { dataDokumentow = value; } }

        /// <summary>Nazwy pól własnych towarów (wczytywane raz).</summary>
        public string[] CechyTwName
        {
            get
            {
                if (cechyTwName == null)
                    cechyTwName = GetCechyTwName();
                return cechyTwName;
            }
        }

        /// <summary>
        /// Czeka, aż Subiekt skończy bieżącą pracę; po przekroczeniu czasu zgłasza SubiektNieOdpowiada.
        /// </summary>
        private void czekaj()
        {
            if (sgt == null)
                throw new InvalidOperationException("Brak połączenia z Subiektem GT");
            var zegar = Stopwatch.StartNew();
            while (sgt.Zajeta)
            {
                if (zegar.Elapsed > CzasOczekiwania)
                    throw new SubiektNieOdpowiada();
                Thread.Sleep(50);
            }
        }

        public void ClearConn()
        {
            SqlConnection.ClearAllPools();
        }

        public void Dispose()
        {
            if (sgt != null)
            {
                sgt.Zakoncz();
                sgt = null;
            }
        }

        private InsertObiektWrapper<Towar> getTowRowByIdWrapper(int argTowId)
        {
            InsertObiektWrapper<Towar> result = null;
            if (sgt.TowaryManager.Istnieje(argTowId))
                result = new InsertObiektWrapper<Towar>(sgt.TowaryManager.Wczytaj(argTowId) as Towar);
            return result;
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

        /// <summary>Pola własne typu obiektu Subiekta: nazwa pola -> kolumna.</summary>
        private Dictionary<string, string> PobierzPolaWlasneDlaTypuObiektu(int typObiektu)
        {
            var result = new Dictionary<string, string>();
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            using (SqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = string.Format("SELECT pwp_Pole, pwp_Nazwa FROM [{0}].dbo.pw_Pole WHERE pwp_TypObiektu = @typ", sqlBaza.Trim().Replace("]", "]]"));
                cmd.Parameters.AddWithValue("@typ", typObiektu);
                conn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        result[reader.GetString(1)] = reader.GetString(0);
                }
            }
            return result;
        }

        /// <summary>Nazwy ośmiu pól własnych towaru (Pole1..Pole8), z nazwami nadanymi w Subiekcie.</summary>
        public string[] GetCechyTwName()
        {
            var nazwy = Enumerable.Range(1, 8).Select(i => "Pole" + i).ToArray();
            foreach (var pole in PobierzPolaWlasneDlaTypuObiektu(TypObiektuTowaru))
            {
                int nr;
                if (pole.Value.StartsWith("pwd_Tekst", StringComparison.OrdinalIgnoreCase) && int.TryParse(pole.Value.Substring(9), out nr) && nr >= 1 && nr <= 8)
                    nazwy[nr - 1] = pole.Key;
            }
            return nazwy;
        }

        public void DelDok(int argDokId, string argDokNr)
        {
            czekaj();
            object klucz = argDokId != 0 ? (object)argDokId : argDokNr.Trim();
            if (!sgt.Dokumenty.Istnieje(klucz))
                throw new Exception("Nie ma dokumentu " + (argDokId != 0 ? argDokId.ToString() : argDokNr));
            SuDokument dok = (SuDokument)sgt.Dokumenty.Wczytaj(klucz);
            dok.Usun(false);
            czekaj();
        }

        public void WyswietlDokumentDoWydruku(int Id)
        {
            SuDokument dok = sgt.SuDokumentyManager.WczytajDokument(Id);
            dok.Drukuj(true);
            dok.Zamknij();
        }

        public void FillDsTowary(DataSet argDsTowary, string argWhere, SqlConnection appConn, bool argCzyWar)
        {
            argDsTowary.Clear();
        }

        /// <summary>
        /// Odświeża towary z Subiekta w DsMagazyn i w widoku towarów programu (tabela xpoTowView bazy programu,
        /// klucz TowId = id towaru w Subiekcie): nowe towary dostają wiersz, dane kartoteki (kod, nazwa, opis,
        /// jednostka, grupa, cena, rodzaj, cechy z pól własnych) są przepisywane, pola programu (normy, narzuty,
        /// wydział) zostają; z argCzyUsuwac wiersze towarów, których w Subiekcie już nie ma, są oznaczane jako usunięte.
        /// </summary>
        public void UpdateTowary(bool argCzyUsuwac)
        {
            FillTowary();
            aktualizujWidokTowarow(argCzyUsuwac);
        }

        /// <summary>Widok towarów programu z tabeli towarów bazy GT (także dla Navireo, które pracuje na tej bazie).</summary>
        internal void aktualizujWidokTowarow(bool oznaczUsuniete)
        {
            string baza = sqlBaza.Trim().Replace("]", "]]");
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            using (SqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = string.Format(@"
INSERT INTO xpoTowView (TowId, TypSkladnika, Tpz, Tj, TransportNarzut, WielkoscPartii, Tkw, TypStawki, Stawka, [ProcentBraków], Precyzja,
    NarzutMat, NarzutRob, OstatniaCenaZakupu, StanMin, Usuniety)
SELECT tw_Id, 'M', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 FROM [{0}].dbo.{1} WHERE tw_Id NOT IN (SELECT TowId FROM xpoTowView)

UPDATE xpoTowView SET Kod = tw_Symbol, Nazwa = tw_Nazwa, Opis = tw_Opis, Jednostka = tw_JednMiary, Grupa = '', CenaEwidencyja = 0,
    Rodzaj = CASE WHEN tw_Rodzaj IN (@usluga, @opakowanie, @zestaw) THEN tw_Rodzaj ELSE @towar END, Usuniety = tw_Usuniety,
    Cecha1 = '', Cecha2 = '', Cecha3 = '', Cecha4 = '', Cecha5 = '', Cecha6 = '', Cecha7 = '', Cecha8 = ''
FROM xpoTowView JOIN [{0}].dbo.{1} ON tw_Id = TowId
UPDATE xpoTowView SET CenaEwidencyja = tc_CenaNetto1 FROM xpoTowView JOIN [{0}].dbo.tw_Cena ON tc_IdTowar = TowId
UPDATE xpoTowView SET Grupa = grt_Nazwa FROM xpoTowView JOIN [{0}].dbo.{1} ON tw_Id = TowId JOIN [{0}].dbo.sl_GrupaTw ON grt_Id = tw_IdGrupa
UPDATE xpoTowView SET Cecha1 = IsNull(pwd_Tekst01, ''), Cecha2 = IsNull(pwd_Tekst02, ''), Cecha3 = IsNull(pwd_Tekst03, ''), Cecha4 = IsNull(pwd_Tekst04, ''),
    Cecha5 = IsNull(pwd_Tekst05, ''), Cecha6 = IsNull(pwd_Tekst06, ''), Cecha7 = IsNull(pwd_Tekst07, ''), Cecha8 = IsNull(pwd_Tekst08, '')
FROM xpoTowView JOIN [{0}].dbo.pw_Dane ON pwd_IdObiektu = TowId AND pwd_TypObiektu = @typ
", baza, nazwaTabeliTowarow) + (oznaczUsuniete ? string.Format(@"
UPDATE xpoTowView SET Usuniety = 1 WHERE TowId < 1000000 AND TowId NOT IN (SELECT tw_Id FROM [{0}].dbo.{1})", baza, nazwaTabeliTowarow) : "");
                cmd.Parameters.AddWithValue("@usluga", (int)RodzajTowaru.Usluga);
                cmd.Parameters.AddWithValue("@towar", (int)RodzajTowaru.Towar);
                cmd.Parameters.AddWithValue("@opakowanie", (int)RodzajTowaru.Opakowanie);
                cmd.Parameters.AddWithValue("@zestaw", (int)RodzajTowaru.Zestaw);
                cmd.Parameters.AddWithValue("@typ", TypObiektuTowaru);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public void AddTowar(ref TowRow argRow, ArrayList argListaCech)
        {
            czekaj();
            // a row with the id of goods of the company updates them (the structures import of goods already there)
            Towar towar = (Towar)(argRow.Id > 0 ? sgt.Towary.Wczytaj(argRow.Id)
                : sgt.Towary.Dodaj(argRow.Typ == TypTowaru.Usluga ? (int)TowarRodzajEnum.gtaTowarRodzajUsluga : (int)TowarRodzajEnum.gtaTowarRodzajTowar));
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
            aktualizujWidokTowarow(false);
            towar.Zamknij();
        }

        /// <summary>
        /// PutDok z dokumentem nadrzędnym (rezerwacją) wskazanym przez id albo numer: rezerwację rozlicza
        /// PutDok z listą dokumentów rezerwacji.
        /// </summary>
        public void PutDok(string argTypDok, string argKateg, ref int argParentDokId, ref string argParentDokNr, int argMag, ref ZawDok[] argZawDok, string argOpis, out int argDokId, out string argDokNr, out decimal argWart, out decimal argKoszt, string argKodOdb, int argMag2, bool argWszystko, IEpilogDokumentu argEpilog, bool argPodwojnyZapRw = false, bool czyWyswietlacDokumenty = false, DateTime? dataRealizacji = null, int? idPracownikaOdbiorcy = null, int? idUzytkownikaWystawiajacego = null, string numerOryginalny = null)
        {
            var rezerwacje = new List<int>();
            if (argParentDokId > 0)
                rezerwacje.Add(argParentDokId);
            else if (!string.IsNullOrWhiteSpace(argParentDokNr) && sgt.Dokumenty.Istnieje(argParentDokNr.Trim()))
                rezerwacje.Add((int)((SuDokument)sgt.Dokumenty.Wczytaj(argParentDokNr.Trim())).Identyfikator);
            PutDok(argTypDok, argKateg, rezerwacje, argMag, ref argZawDok, argOpis, out argDokId, out argDokNr, out argWart, out argKoszt, argKodOdb, argMag2,
                argWszystko, argEpilog, argPodwojnyZapRw, czyWyswietlacDokumenty, dataRealizacji, idPracownikaOdbiorcy, idUzytkownikaWystawiajacego, numerOryginalny);
        }

        public void OznaczDokumentJakoRealizowanyWMozarcie(string numerDokumentu, string uwagi = null)
        {
            OznaczDokumentJakoRealizowanyWValrono(numerDokumentu, uwagi);
        }

        #region Stany i jednostki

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
            argRez = stany.Sum(s => (decimal?)s.Rezerwacje ?? 0m);
        }

        /// <summary>
        /// Stan na datę: bieżący stan pomniejszony o ruchy zapisanych dokumentów wystawionych po tej dacie.
        /// </summary>
        public decimal GetStanNaDate(List<int> idMagazynow, int argTowId, DateTime data)
        {
            decimal stan = PobierzStanyTowaru(idMagazynow.ToArray(), argTowId).Sum(s => s.Stan);
            var pobierzRuchy = PobierzRuchyTowarowZaOkres(new[] { argTowId }, data.AddTicks(1), DateTime.MaxValue);
            foreach (var ruch in pobierzRuchy.Where(r => idMagazynow.Count == 0 || idMagazynow.Contains(r.IdMagazynu)))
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

        /// <summary>Stany towaru w podanych magazynach (bez podanych - we wszystkich) z zapasów Subiekta.</summary>
        private List<StanMagazynowyTowaru> PobierzStanyTowaru(int[] idMagazynow, int idTowaru)
        {
            czekaj();
            var stany = new List<StanMagazynowyTowaru>();
            using (var towar = getTowRowByIdWrapper(idTowaru))
            {
                if (towar == null)
                    return stany;
                foreach (TwZapas zapas in towar.Obiekt.Zapasy)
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
            }
            return stany;
        }

        public IEnumerable<Jednostka> PobierzJednostki(bool wymusOdswiezenie, int? idTowaru)
        {
            if (idTowaru == null)
            {
                czekaj();
                return sgt.Towary.Cast<Towar>().Select(t => (string)t.Miary.Podstawowa).Distinct()
                    .Select(jm => new Jednostka { Kod = jm, Precyzja = 2, Przelicznik = 1 }).ToList();
            }
            IList<Jednostka> jednostki;
            return PobierzJednostkiTowaru(new[] { idTowaru.Value }).TryGetValue(idTowaru.Value, out jednostki) ? jednostki : new List<Jednostka>();
        }

        /// <summary>Jednostka podstawowa każdego towaru (Subiekt liczy ilości w jednostce podstawowej).</summary>
        public Dictionary<int, IList<Jednostka>> PobierzJednostkiTowaru(int[] idTowarow)
        {
            var wynik = new Dictionary<int, IList<Jednostka>>();
            foreach (int idTowaru in idTowarow.Distinct())
            {
                using (var towar = getTowRowByIdWrapper(idTowaru))
                {
                    if (towar != null)
                        wynik[idTowaru] = new List<Jednostka> { new Jednostka { Kod = towar.Obiekt.Miary.Podstawowa.ToString(), Precyzja = 2, Przelicznik = 1 } };
                }
            }
            return wynik;
        }

        #endregion

        #region Towary - pola własne

        public MagazynTowar PobierzTowarZMagazynu(int idTowaru)
        {
            czekaj();
            using (var towar = getTowRowByIdWrapper(idTowaru))
            {
                if (towar == null)
                    return null;
                var result = new MagazynTowar
                {
                    IdMagazynowe = idTowaru,
                    Symbol = towar.Obiekt.Symbol.ToString(),
                    Nazwa = towar.Obiekt.Nazwa.ToString(),
                    Opis = towar.Obiekt.Opis.ToString(),
                    Rodzaj = (int)towar.Obiekt.Rodzaj == (int)TowarRodzajEnum.gtaTowarRodzajUsluga ? RodzajTowaru.Usluga : RodzajTowaru.Towar
                };
                for (int i = 1; i <= towar.Obiekt.Ceny.Liczba; i++)
                {
                    TwCena cena = towar.Obiekt.Ceny[i];
                    result.Ceny.Add(new MagazynCena { Nazwa = cena.Nazwa.ToString(), Netto = (decimal)cena.Netto, Brutto = (decimal)cena.Brutto });
                }
                result.PolaWlasne.AddRange(polaWlasneTowaru(towar.Obiekt).Select(p => new MagazynPoleWlasne { NazwaPola = p.NazwaPola, WartoscPola = p.WartoscPola }));
                return result;
            }
        }

        private List<PoleWlasne> polaWlasneTowaru(Towar towar)
        {
            string[] nazwy = CechyTwName;
            object[] wartosci = { towar.Pole1, towar.Pole2, towar.Pole3, towar.Pole4, towar.Pole5, towar.Pole6, towar.Pole7, towar.Pole8 };
            return wartosci.Select((w, i) => new PoleWlasne { NazwaPola = nazwy[i], WartoscPola = w == null || w is DBNull ? "" : w.ToString() }).ToList();
        }

        public Dictionary<int, List<PoleWlasne>> ZwrocPolaWlasneDlaTowarow(List<int> listaTowarow)
        {
            czekaj();
            var result = new Dictionary<int, List<PoleWlasne>>();
            foreach (int idTowaru in listaTowarow.Distinct())
            {
                using (var towar = getTowRowByIdWrapper(idTowaru))
                {
                    if (towar != null)
                        result[idTowaru] = polaWlasneTowaru(towar.Obiekt);
                }
            }
            return result;
        }

        /// <summary>Zapisuje pola własne towaru; pole wskazuje jego nazwa (z CechyTwName).</summary>
        public void UstawWartosciPolWlasnychTowaru(int argTowId, List<PoleWlasne> polaWlasne)
        {
            czekaj();
            string[] nazwy = CechyTwName;
            var polaStandardowe = polaWlasne
                .Select(p => Tuple.Create(Array.IndexOf(nazwy, p.NazwaPola) + 1, p.WartoscPola))
                .Where(p => p.Item1 > 0)
                .ToList();
            using (var towar = getTowRowByIdWrapper(argTowId))
            {
                if (towar == null)
                    throw new Exception("Nie ma towaru o id " + argTowId);
                aktualizujPolaStandardowe(polaStandardowe, towar);
                towar.Obiekt.Zapisz();
                towar.Obiekt.Zamknij();
            }
        }

        #endregion

        #region Zamówienia

        public void FillZamowienia(string argTypZd, string argTypDokumentuRezerwacji, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            fillZamowieniaBezRezerwacji(argTypZd, argTypZk, argTyp, argStatus, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji, ladujCechyDokumnetow, DsMagazyn);
        }

        /// <summary>
        /// Zamówienia od odbiorców (ZK) i do dostawców (ZD) z Subiekta, wg typu zamówienia, okresu
        /// wystawienia i towarów pozycji; zrealizowane tylko na życzenie. Bez rezerwacji programu (ZK kontrahenta KhRezerw).
        /// </summary>
        private void fillZamowieniaBezRezerwacji(string argTypZd, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow, DatasetMagazyn ds)
        {
            czekaj();
            ds.ZamowieniaPozycje.Clear();
            ds.Zamowienia.Clear();
            bool klienta = argTyp != TypZamowienia.Dostawca;
            bool dostawcy = argTyp == TypZamowienia.Dostawca || argTyp == TypZamowienia.Wszystkie || argTyp == TypZamowienia.WSZYSTKIE;
            foreach (SuDokument dok in sgt.Dokumenty)
            {
                int typ = (int)dok.Typ;
                bool czyZk = typ == (int)SubiektDokumentEnum.gtaSubiektDokumentZK;
                bool czyZd = typ == (int)SubiektDokumentEnum.gtaSubiektDokumentZD;
                if (!(czyZk && klienta) && !(czyZd && dostawcy))
                    continue;
                DateTime data = (DateTime)dok.DataWystawienia;
                if ((dataOd != null && data < dataOd.Value) || (dataDo != null && data > dataDo.Value))
                    continue;
                bool zrealizowane = dok.StatusDokumentu != null && (int)dok.StatusDokumentu == (int)SubiektDokumentStatusEnum.gtaSubiektDokumentStatusWykonany;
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
                    var kh = (Kontrahent)sgt.Kontrahenci.Wczytaj(dok.KontrahentId);
                    zam.Kontrahent = kh.Symbol.ToString();
                    if (zam.Kontrahent == KhRezerw)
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
