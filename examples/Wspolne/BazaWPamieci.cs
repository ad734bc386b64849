using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Baza;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace Alrizo.Przyklady
{
    /// <summary>
    /// What the examples that keep XPO data share: the program's database opened as the program opens it
    /// (Db.Init on the connection string "Alrizo" of App.config, in its demonstration-warehouse mode), kept in
    /// XPO's in-memory data layer, and an operator logged in through Db.Login, since the program saves no object
    /// without one (it stamps every save with Db.Mag.Operator). The login is a plain stand-in for a warehouse
    /// system's module: it takes the operator's name and gives no connection to a warehouse system, so goods'
    /// codes and names, which come from that system's catalogue, print as the program's "* brak *".
    /// </summary>
    public static class BazaWPamieci
    {
        public static void Otworz(string nazwaOperatora)
        {
            Db.Init(0, true, true);
            XpoDefault.DataLayer = new SimpleDataLayer(new InMemoryDataStore(AutoCreateOption.DatabaseAndSchema));
            FabrykaObiektow.UstawKontener(new Kontener());
            if (!Db.Login(false, nazwaOperatora, ""))
                throw new InvalidOperationException("Logowanie nie powiodło się");
            Db.InitData();
        }

        class Kontener : IKontenerObiektow
        {
            readonly IMagazynLoader loader = new LoaderBezSystemuMagazynowego();
            public object ResolveInstance(Type type) { return type == typeof(IMagazynLoader) ? loader : null; }
            public T ResolveInstance<T>() { return (T)ResolveInstance(typeof(T)); }
            public object ResolveNamedInstance(Type type, string name) { return ResolveInstance(type); }
            public T ResolveNamedInstance<T>(string name) { return ResolveInstance<T>(); }
            public IEnumerable<T> ResolveAllInstances<T>() { return new[] { loader }.OfType<T>(); }
        }

        class LoaderBezSystemuMagazynowego : IMagazynLoader
        {
            public bool PominSprawdzanieWersji { get; set; }
            public void LogOut() { }
            public IMagazyn UtworzKonkretnyMagazyn(Types.Magazyn magazyn) { return null; }
            public IMagazyn UtworzMagazyn(Types.Magazyn magazyn, string nazwaMagazynu, string nazwaBazyMozarta, string polaczenieSqlDoMozarta, string magazynOperatorNazwa, string magazynOperatorHaslo, string sqlUser, string sqlPass, bool argTrust, string sqlSerwerName) { return null; }
            public bool ZalogujDoMagazynuInteraktywnie(Types.Magazyn magazyn, string nazwaMagazynu, string nazwaBazyMozarta, string polaczenieSqlDoMozarta, string sqlUser, string sqlPass, bool argTrust, string sqlSerwerName) { return false; }

            public bool ZalogujDoMagazynu(Types.Magazyn magazyn, string nazwaMagazynu, string nazwaBazyMozarta, string polaczenieSqlDoMozarta, string user, string password, string sqlUser, string sqlPass, bool argTrust, string sqlSerwerName)
            {
                InicjalizujMagazyn(magazyn, nazwaMagazynu, nazwaMagazynu, user, nazwaBazyMozarta, polaczenieSqlDoMozarta);
                return true;
            }

            public void InicjalizujMagazyn(Types.Magazyn magazyn, string nazwaMagazynu, string magazynDbName, string nazwaOperatora, string nazwaBazyMozarta, string polaczenieSql)
            {
                magazyn.NazwaMagazynu = nazwaMagazynu;
                magazyn.MagazynDbName = magazynDbName;
                magazyn.Operator = nazwaOperatora;
                magazyn.AlrizoDbName = nazwaBazyMozarta;
                magazyn.DbPolaczenieSql = polaczenieSql;
            }
        }
    }
}
