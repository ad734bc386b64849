using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Alrizo.Baza;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Alrizo.Tests.Baza;

namespace Alrizo.Tests.Prognoza
{
    /// <summary>
    /// The warehouse system of the plan tests behind Db.Mag: its data set holds what a test puts in it (orders,
    /// warehouses), loading orders keeps them; every other call answers empty.
    /// </summary>
    internal class MagazynPrognozy : RealProxy
    {
        public readonly DatasetMagazyn Ds = new DatasetMagazyn();

        /// <summary>
        /// Answers of the goods fields (GetTow) by field; a field not given reads as empty.
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<PoleTowaruEnum, string> PolaTowaru = new System.Collections.Generic.Dictionary<PoleTowaruEnum, string>();

        public MagazynPrognozy() : base(typeof(IMagazyn)) { }

        public override IMessage Invoke(IMessage msg)
        {
            var wywolanie = (IMethodCallMessage)msg;
            var metoda = (MethodInfo)wywolanie.MethodBase;
            var typ = metoda.ReturnType;
            object wynik = null;
            if (metoda.Name == "GetTow")
                wynik = PolaTowaru.TryGetValue((PoleTowaruEnum)wywolanie.GetArg(2), out var pole) ? pole : "";
            else if (metoda.Name == "get_DsMagazyn" || typ == typeof(DatasetMagazyn))
                wynik = Ds;
            else if (typ == typeof(string))
                wynik = "";
            else if (typ.IsArray)
                wynik = Array.CreateInstance(typ.GetElementType(), 0);
            else if (typ.IsGenericType && typ.IsInterface && typeof(IEnumerable).IsAssignableFrom(typ))
                wynik = Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(typ.GetGenericArguments()[0]));
            else if (typ.IsGenericType && !typ.IsAbstract && typeof(IEnumerable).IsAssignableFrom(typ))
                wynik = Activator.CreateInstance(typ);
            else if (typ.IsValueType && typ != typeof(void))
                wynik = Activator.CreateInstance(typ);
            return new ReturnMessage(wynik, null, 0, wywolanie.LogicalCallContext, wywolanie);
        }

        /// <summary>
        /// Runs with this warehouse system behind Db.Mag, on an empty database, and with a module container that gives the program's own
        /// services (the classes it asks the container for by their own type) as the system configuration would.
        /// </summary>
        public static void ZMagazynem(Action<MagazynPrognozy> akcja)
        {
            var poprzedniMagazyn = Db.Mag;
            var dane = new MagazynPrognozy();
            dane.Ds.Magazyny.Rows.Add(1, "MAG", "Magazyn główny");
            typeof(Db).GetProperty("Mag").SetValue(null, new Alrizo.Types.Magazyn { KonkretnyMagazyn = (IMagazyn)dane.GetTransparentProxy() });
            FabrykaObiektow.UstawKontener(new KontenerUslug());
            // a database of its own, so that objects other tests left in the shared one do not enter the plan
            var poprzedniaWarstwa = DevExpress.Xpo.XpoDefault.DataLayer;
            DevExpress.Xpo.XpoDefault.DataLayer = new DevExpress.Xpo.SimpleDataLayer(new DevExpress.Xpo.DB.InMemoryDataStore(DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema));
            try
            {
                akcja(dane);
            }
            finally
            {
                DevExpress.Xpo.XpoDefault.DataLayer = poprzedniaWarstwa;
                FabrykaObiektow.UstawKontener(new TestowyKontener());
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedniMagazyn);
            }
        }

        private class KontenerUslug : IKontenerObiektow
        {
            private readonly TestowyKontener testowy = new TestowyKontener();

            public object ResolveInstance(Type type)
            {
                if (!type.IsAbstract && !type.IsInterface && type.GetConstructor(Type.EmptyTypes) != null)
                    return Activator.CreateInstance(type);
                return testowy.ResolveInstance(type);
            }
            public T ResolveInstance<T>() { return (T)ResolveInstance(typeof(T)); }
            public object ResolveNamedInstance(Type type, string name) { return ResolveInstance(type); }
            public T ResolveNamedInstance<T>(string name) { return ResolveInstance<T>(); }
            public System.Collections.Generic.IEnumerable<T> ResolveAllInstances<T>() { return testowy.ResolveAllInstances<T>(); }
        }
    }
}
