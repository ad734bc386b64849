using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Xunit;

namespace Alrizo.Tests.Baza
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// Tests of Alrizo.Baza share the static Db facade, so they run one after another.
    /// </summary>
    [CollectionDefinition("Baza")]
    public class BazaKolekcja { }

    /// <summary>
    /// Test double of the warehouse system's login: it knows one operator and password and
    /// gives no concrete warehouse connection.
    /// </summary>
    public class TestowyLoaderMagazynu : IMagazynLoader
    {
        public const string Operator = "jan";
        public const string Haslo = "tajne";

        public bool PominSprawdzanieWersji { get; set; }

        public void LogOut() { }

        public IMagazyn UtworzKonkretnyMagazyn(Magazyn magazyn) { return null; }

        public bool ZalogujDoMagazynu(Magazyn magazyn, string nazwaMagazynu, string nazwaBazyMozarta, string polaczenieSqlDoMozarta, string user, string password, string sqlUser, string sqlPass, bool argTrust, string sqlSerwerName)
        {
            if (user != Operator || password != Haslo)
                return false;
            InicjalizujMagazyn(magazyn, nazwaMagazynu, nazwaMagazynu, user, nazwaBazyMozarta, polaczenieSqlDoMozarta);
            return true;
        }

        public bool ZalogujDoMagazynuInteraktywnie(Magazyn magazyn, string nazwaMagazynu, string nazwaBazyMozarta, string polaczenieSqlDoMozarta, string sqlUser, string sqlPass, bool argTrust, string sqlSerwerName)
        {
            return false;
        }

        public IMagazyn UtworzMagazyn(Magazyn magazyn, string nazwaMagazynu, string nazwaBazyMozarta, string polaczenieSqlDoMozarta, string magazynOperatorNazwa, string magazynOperatorHaslo, string sqlUser, string sqlPass, bool argTrust, string sqlSerwerName)
        {
            return null;
        }

        public void InicjalizujMagazyn(Magazyn magazyn, string nazwaMagazynu, string magazynDbName, string nazwaOperatora, string nazwaBazyMozarta, string polaczenieSql)
        {
            magazyn.NazwaMagazynu = nazwaMagazynu;
            magazyn.MagazynDbName = magazynDbName;
            magazyn.Operator = nazwaOperatora;
            magazyn.AlrizoDbName = nazwaBazyMozarta;
            magazyn.DbPolaczenieSql = polaczenieSql;
            magazyn.MaksymalnaPrecyzja = 3;
        }
    }

    /// <summary>
    /// Module container of the tests: the warehouse loader is the test double, nothing else is
    /// registered.
    /// </summary>
    public class TestowyKontener : IKontenerObiektow
    {
        readonly Dictionary<Type, object> obiekty = new Dictionary<Type, object>
        {
            { typeof(IMagazynLoader), new TestowyLoaderMagazynu() }
        };

        public object ResolveInstance(Type type) { return obiekty.TryGetValue(type, out var o) ? o : null; }
        public T ResolveInstance<T>() { return (T)ResolveInstance(typeof(T)); }
        public object ResolveNamedInstance(Type type, string name) { return ResolveInstance(type); }
        public T ResolveNamedInstance<T>(string name) { return ResolveInstance<T>(); }
        public IEnumerable<T> ResolveAllInstances<T>() { return obiekty.Values.OfType<T>(); }
    }

    /// <summary>
    /// One in-memory XPO database for the Baza tests, with the roles and the operator of the
    /// tests stored in it, and the operator logged in.
    /// </summary>
    public static class BazaTestowa
    {
        static bool przygotowana;
        static IDataLayer warstwa;

        public static void Przygotuj()
        {
            // other tests may leave another module container, data layer, Db session or warehouse behind (or a test
            // class of another collection ran in between): each test class starts on this database with the tests' operator logged in
            FabrykaObiektow.UstawKontener(new TestowyKontener());
            if (przygotowana)
            {
                XpoDefault.DataLayer = warstwa;
                XpoDefault.Session = null;
                if (Db.Sesja.DataLayer != warstwa)
                    typeof(Db).GetField("sesja", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
                if (Db.Mag?.Operator != TestowyLoaderMagazynu.Operator)
                    Assert.True(Db.Login(false, TestowyLoaderMagazynu.Operator, TestowyLoaderMagazynu.Haslo));
                return;
            }
            XpoDefault.DataLayer = warstwa = new SimpleDataLayer(new InMemoryDataStore(AutoCreateOption.DatabaseAndSchema));
            XpoDefault.Session = null;
            // a Db session opened before on another layer would look for the operator there
            typeof(Db).GetField("sesja", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);

            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // Role Oid 1 is the administrator's; the tests' operator gets the second role.
                var administrator = new XpoRole(sesja) { Nazwa = "Administrator" };
                sesja.Save(administrator);
                var magazynier = new XpoRole(sesja) { Nazwa = "Magazynier" };
                magazynier.Uprawnienia = Encoding.Unicode.GetBytes(ZapisUprawnien(
                    new[] { ("zlec_dodaj", true), ("zlec_usun", false), ("zapisObiektowBiznesowych", true) }));
                sesja.Save(magazynier);
                var jan = new XpoOperator(sesja) { Nazwa = TestowyLoaderMagazynu.Operator, Rola = magazynier };
                sesja.Save(jan);
            }
            Assert.True(Db.Login(false, TestowyLoaderMagazynu.Operator, TestowyLoaderMagazynu.Haslo));
            przygotowana = true;
        }

        /// <summary>
        /// A role's stored permissions as the role editor writes them: rows of the permission
        /// catalogue (Id from the catalogue) with their Enable flag.
        /// </summary>
        static string ZapisUprawnien(IEnumerable<(string klucz, bool enable)> uprawnienia)
        {
            var katalog = new DsUprawnienia();
            katalog.FillUprawnienia();
            var zapis = new Alrizo.Baza.Ds.DsUprawnienia();
            foreach (var (klucz, enable) in uprawnienia)
            {
                var wiersz = katalog.Objekt.First(o => o.Klucz == klucz);
                zapis.Objekt.AddObjektRow(wiersz.Id, wiersz.Klucz, wiersz.Nazwa, enable);
            }
            using (var pisarz = new StringWriter())
            {
                zapis.WriteXml(pisarz, System.Data.XmlWriteMode.IgnoreSchema);
                return pisarz.ToString();
            }
        }
    }
}
