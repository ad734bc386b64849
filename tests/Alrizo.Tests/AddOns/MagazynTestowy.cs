using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Alrizo.Baza;
using Alrizo.Types;

namespace Alrizo.Tests.AddOns
{
    /// <summary>
    /// The warehouse system of the tests behind Db.Mag: one warehouse; every other call answers empty.
    /// </summary>
    internal class MagazynTestowy : RealProxy
    {
        public readonly DatasetMagazyn Ds = new DatasetMagazyn();

        public MagazynTestowy() : base(typeof(IMagazyn)) { }

        public override IMessage Invoke(IMessage msg)
        {
            var wywolanie = (IMethodCallMessage)msg;
            var metoda = (MethodInfo)wywolanie.MethodBase;
            object wynik = null;
            if (metoda.Name == "get_DsMagazyn")
                wynik = Ds;
            else if (metoda.ReturnType == typeof(string))
                wynik = "";
            else if (metoda.ReturnType.IsArray)
                wynik = Array.CreateInstance(metoda.ReturnType.GetElementType(), 0);
            else if (metoda.ReturnType.IsGenericType && metoda.ReturnType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
                wynik = Array.CreateInstance(metoda.ReturnType.GetGenericArguments()[0], 0);
            else if (metoda.ReturnType.IsValueType && metoda.ReturnType != typeof(void))
                wynik = Activator.CreateInstance(metoda.ReturnType);
            return new ReturnMessage(wynik, null, 0, wywolanie.LogicalCallContext, wywolanie);
        }

        public static void ZMagazynem(System.Action akcja)
        {
            var poprzedniMagazyn = Db.Mag;
            var dane = new MagazynTestowy();
            dane.Ds.Magazyny.Rows.Add(1, "MAG", "Magazyn główny");
            typeof(Db).GetProperty("Mag").SetValue(null, new Alrizo.Types.Magazyn { KonkretnyMagazyn = (IMagazyn)dane.GetTransparentProxy() });
            try
            {
                akcja();
            }
            finally
            {
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedniMagazyn);
            }
        }
    }
}
