using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Licencja;
using Alrizo.Baza.Modele.Licencja;
using Alrizo.Baza.Serwisy.Licencja;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace Alrizo.Baza
{
    /// <summary>
    /// Dostęp do bazy programu: połączenia SQL, warstwa danych XPO, magazyn (system magazynowy),
    /// uprawnienia zalogowanego operatora i licencja. Kolejność startu: Init, Login, Open,
    /// kontrola licencji, InitData; przy zamknięciu CheckLic('Z').
    /// Ustawienia pochodzą z pliku konfiguracyjnego programu: connection string "Alrizo" (baza
    /// programu) oraz appSettings "NazwaMagazynu" (nazwa magazynu / bazy systemu magazynowego).
    /// </summary>
    public static class Db
    {
        public const string NazwaPolaczenia = "Alrizo";

        private static int wersja;
        private static bool pominSprawdzanieWersji;
        private static SqlConnection appSqlConn;
        private static Session sesja;
        private static MyLicenc appLicenc;
        private static ILicenseService serwisLicencji;

        /// <summary>Nazwa bazy programu.</summary>
        public static string SqlBaza { get; private set; } = "";

        /// <summary>Połączenie do serwera SQL bez wskazania bazy (zapytania podają nazwę bazy).</summary>
        public static string SqlConnStr { get; private set; } = "";

        /// <summary>Połączenie do bazy programu.</summary>
        public static string AppSqlConnStr { get; private set; } = "";

        /// <summary>Połączenie do bazy programu (otwierają i zamykają je wywołujący).</summary>
        public static SqlConnection AppSqlConn
        {
            get
            {
                if (appSqlConn == null)
                    appSqlConn = new SqlConnection(AppSqlConnStr);
                return appSqlConn;
            }
        }

        /// <summary>Magazyn wybrany przy logowaniu (null przed Login).</summary>
        public static Magazyn Mag { get; private set; }

        /// <summary>Uprawnienia zalogowanego operatora; null gdy operator nie ma roli w programie.</summary>
        public static AuthorizationClass Upraw { get; private set; }

        /// <summary>Ustawienia globalne (wczytywane w InitData).</summary>
        public static Globalne Global { get; private set; }

        /// <summary>Okno, nad którym pokazywane są okna dialogowe; okno już zamknięte (usunięte) żadnym nie jest.</summary>
        public static Form CurrentForm { get { return currentForm != null && currentForm.IsDisposed ? null : currentForm; } set { currentForm = value; } }
        static Form currentForm;

        /// <summary>Praca na magazynie demonstracyjnym: towary z tabel programu zamiast z systemu magazynowego.</summary>
        public static bool IsMagDemo { get; private set; }

        /// <summary>Licencja programu (okno licencji z danymi z bazy).</summary>
        public static MyLicenc AppLicenc
        {
            get
            {
                if (appLicenc == null || appLicenc.IsDisposed)
                    appLicenc = new MyLicenc();
                return appLicenc;
            }
        }

        /// <summary>Wspólna sesja programu.</summary>
        public static Session Sesja
        {
            get
            {
                if (sesja == null)
                    sesja = FabrykaSesjiXpo.PobierzNowaSesje();
                return sesja;
            }
        }

        /// <summary>
        /// Czyta ustawienia połączenia i ustawia warstwę danych XPO.
        /// </summary>
        /// <param name="argWersja">wersja programu (np. 1011139)</param>
        /// <param name="argMagDemo">praca na magazynie demonstracyjnym</param>
        /// <param name="argPominSprawdzanieWersji">bez kontroli wersji systemu magazynowego</param>
        public static void Init(int argWersja, bool argMagDemo, bool argPominSprawdzanieWersji)
        {
            wersja = argWersja;
            IsMagDemo = argMagDemo;
            pominSprawdzanieWersji = argPominSprawdzanieWersji;

            var ustawienie = ConfigurationManager.ConnectionStrings[NazwaPolaczenia];
            if (ustawienie == null || string.IsNullOrWhiteSpace(ustawienie.ConnectionString))
                throw new ConfigurationErrorsException("Brak ustawienia połączenia '" + NazwaPolaczenia + "' w pliku konfiguracyjnym");

            var builder = new SqlConnectionStringBuilder(ustawienie.ConnectionString);
            SqlBaza = builder.InitialCatalog;
            AppSqlConnStr = builder.ConnectionString;
            // the program's own SQL (Logika.PobierzPolaczenieDoBazyAlrizo, ListaEdytowanychPol) and the warehouse
            // module (logged in below on the same server) connect with the settings of LocalParam
            LocalParam.SQLServer = LocalParam.Magazyn_SQLServer = builder.DataSource;
            LocalParam.SQLUser = LocalParam.Magazyn_SQLUser = builder.UserID;
            LocalParam.SQLPass = LocalParam.Magazyn_SQLPass = builder.Password;
            LocalParam.SQLTrust = LocalParam.Magazyn_SQLTrust = builder.IntegratedSecurity ? "true" : "false";
            builder.InitialCatalog = "";
            SqlConnStr = builder.ConnectionString;

            if (appSqlConn != null)
            {
                appSqlConn.Dispose();
                appSqlConn = null;
            }
            sesja = null;
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(builder.IntegratedSecurity
                ? MSSqlConnectionProvider.GetConnectionString(builder.DataSource, SqlBaza)
                : MSSqlConnectionProvider.GetConnectionString(builder.DataSource, builder.UserID, builder.Password, SqlBaza), AutoCreateOption.DatabaseAndSchema);
            XpoDefault.Session = null;
        }

        /// <summary>
        /// Logowanie operatora do systemu magazynowego (moduł MagazynLoader z konfiguracji modułów)
        /// i odczyt jego uprawnień. Zwraca false, gdy system magazynowy odrzuci operatora lub hasło.
        /// </summary>
        public static bool Login(bool argInteraktywnie, string argOperator, string argHaslo)
        {
            var loader = FabrykaObiektow.Fabryka.GetInstance<IMagazynLoader>(false);
            if (loader == null)
                throw new Exception("Brak modułu systemu magazynowego (MagazynLoader) w konfiguracji modułów");
            loader.PominSprawdzanieWersji = pominSprawdzanieWersji;

            var builder = new SqlConnectionStringBuilder(AppSqlConnStr);
            string nazwaMagazynu = ConfigurationManager.AppSettings["NazwaMagazynu"] ?? "";
            var magazyn = new Magazyn();
            bool zalogowany;
            if (argInteraktywnie)
                zalogowany = loader.ZalogujDoMagazynuInteraktywnie(magazyn, nazwaMagazynu, SqlBaza, AppSqlConnStr, builder.UserID, builder.Password, builder.IntegratedSecurity, builder.DataSource);
            else
                zalogowany = loader.ZalogujDoMagazynu(magazyn, nazwaMagazynu, SqlBaza, AppSqlConnStr, argOperator, argHaslo, builder.UserID, builder.Password, builder.IntegratedSecurity, builder.DataSource);
            if (!zalogowany)
                return false;

            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            Mag = magazyn;
            DopiszOperatora(Mag.Operator);
            Upraw = AuthorizationClass.GetAuthorization(Mag.Operator, Sesja);
            return true;
        }

        /// <summary>
        /// Operator systemu magazynowego logujący się po raz pierwszy dostaje wiersz w xpoOperator;
        /// w bazie bez ról pierwszy z nich dostaje rolę administratora (Oid 1, którą
        /// AuthorizationClass uznaje za administratora).
        /// </summary>
        private static void DopiszOperatora(string argOperator)
        {
            using (var s = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var oper = s.FindObject<XpoOperator>(new BinaryOperator("Nazwa", argOperator));
                if (oper != null && oper.Rola != null)
                    return;
                if (oper == null)
                    oper = new XpoOperator(s) { Nazwa = argOperator };
                if (s.FindObject<XpoRole>(null) == null)
                {
                    var administrator = new XpoRole(s) { Nazwa = "Administrator" };
                    administrator.Save();
                    oper.Rola = administrator;
                }
                oper.Save();
            }
        }

        /// <summary>
        /// Otwiera bazę programu: aktualizuje jej strukturę do wersji programu i tworzy widok zleceń,
        /// gdy go nie ma (aktualizacja go usuwa), i sprawdza, czy baza ma już zapisaną licencję.
        /// </summary>
        public static void Open()
        {
            if (Param.StaraWersja < wersja)
            {
                if (!DbUpdate.Update(wersja))
                    throw new Exception("Nie udało się zaktualizować bazy do wersji " + wersja);
            }
            if (Param.Wersja != wersja)
                Param.Wersja = wersja;
            ZleceniaLogika.UtworzWidokZlecenia();
            // licencja zapisana w bazie przy pierwszym uruchomieniu: kolejne uruchomienia sprawdzają ją jako zapisaną
            AppLicenc.CheckDb(AppSqlConn, SqlBaza);
        }

        /// <summary>
        /// Wczytuje ustawienia globalne i słowniki systemu magazynowego.
        /// </summary>
        public static void InitData()
        {
            Global = new Globalne();
            if (!IsMagDemo)
            {
                Mag.FillMagazyny();
                Mag.FillKategorie();
                Mag.FillPracownicy();
            }
        }

        /// <summary>
        /// Stanowisko licencji: 'Z' (zamknięcie programu) zwalnia stanowiska tej instancji,
        /// każdy inny tryb przydziela stanowisko dla numeru licencji zapisanego w bazie (gdy
        /// wszystkie są zajęte, przydział kończy się wyjątkiem).
        /// </summary>
        public static void CheckLic(char argTryb)
        {
            if (char.ToUpperInvariant(argTryb) == 'Z')
            {
                if (serwisLicencji != null)
                    serwisLicencji.ZwolnijWszystkieLicencje();
                return;
            }
            if (serwisLicencji == null)
                serwisLicencji = new LicenseService();
            string numerLicencji;
            using (var sesjaLicencji = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var licencja = sesjaLicencji.Query<XpoLicencja>().FirstOrDefault();
                if (licencja == null)
                    throw new MyLicense.MissedLicenseException("Brak licencji w bazie");
                numerLicencji = licencja.LicNumer;
            }
            serwisLicencji.PrzydzielLicencje(numerLicencji);
        }

        /// <summary>
        /// Kolejny numer zlecenia danego typu w danym roku (największy zapisany + 1).
        /// </summary>
        public static int GetNewZlecNr(string argTyp, int argRok)
        {
            using (var sesjaNumeru = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var numery = sesjaNumeru.Query<XpoZlecenia>()
                    .Where(z => z.TypZlecenia == argTyp && z.Rok == argRok)
                    .Select(z => z.Nr)
                    .ToList();
                return numery.Count == 0 ? 1 : numery.Max() + 1;
            }
        }

        /// <summary>
        /// Odświeża kartotekę towarów programu z systemu magazynowego.
        /// </summary>
        public static void CheckTow()
        {
            if (!IsMagDemo)
                Mag.UpdateTowary(false);
        }

        /// <summary>
        /// Przepisuje dane zapisanego towaru do jego wiersza widoku towarów (xpoTowView, klucz TowId) i wiąże ten wiersz z towarem.
        /// </summary>
        public static void AktualizujDaneTowaru(XpoTowary argTowar)
        {
            var sesjaTowaru = argTowar.Session;
            var widok = sesjaTowaru.GetObjectByKey<XpoTowView>(argTowar.TowId);
            if (widok == null)
                return;
            var infoWidoku = widok.ClassInfo;
            var infoTowaru = argTowar.ClassInfo;
            foreach (var pole in infoWidoku.PersistentProperties.Cast<DevExpress.Xpo.Metadata.XPMemberInfo>())
            {
                if (pole.IsKey)
                    continue;
                var poleTowaru = infoTowaru.FindMember(pole.Name);
                if (poleTowaru == null || !poleTowaru.IsPersistent || poleTowaru.MemberType != pole.MemberType)
                    continue;
                pole.SetValue(widok, poleTowaru.GetValue(argTowar));
            }
            // wiersz widoku wskazuje zapisany towar (LocalId), tak jak łączy je widok w bazie
            widok.Towar = argTowar;
            widok.Save();
        }

        /// <summary>
        /// Polecenie SQL do bazy programu z długim czasem wykonania (1000 s).
        /// </summary>
        public static SqlCommand UtworzDlugieZapytanie()
        {
            var polecenie = new SqlCommand();
            polecenie.Connection = new SqlConnection(AppSqlConnStr);
            polecenie.CommandTimeout = 1000;
            return polecenie;
        }

        /// <summary>
        /// Usuwa widok zleceń (xpoZleceniaView); Db.Open tworzy go na nowo.
        /// </summary>
        public static void DeleteView(bool argCzyKomunikat)
        {
            try
            {
                using (var polecenie = UtworzDlugieZapytanie())
                {
                    polecenie.CommandText = "IF OBJECT_ID(N'[dbo].[xpoZleceniaView]', N'V') IS NOT NULL DROP VIEW [dbo].[xpoZleceniaView]";
                    polecenie.Connection.Open();
                    polecenie.ExecuteNonQuery();
                    polecenie.Connection.Close();
                }
            }
            catch (Exception ex)
            {
                if (!argCzyKomunikat)
                    throw;
                AppTools.MyMsgBox.Uwaga("Błąd usuwania widoku zleceń", ex.ToString());
            }
        }
    }
}
