using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Dokumenty;
using Alrizo.Types;
using Alrizo.Types.Modele.Stany;
using Xunit;

namespace Alrizo.Tests.Baza
{
    using Magazyn = Alrizo.Types.Magazyn;

    [Collection("Baza")]
    public class DokumentZleceniaTests
    {
        /// <summary>
        /// The warehouse system behind Db.Mag: PutDok gives document 55 and keeps its arguments;
        /// the document's fields set afterwards are kept too; every other call answers empty.
        /// </summary>
        private class MagazynDokumentow : RealProxy
        {
            public object[] PutDok;
            public readonly List<ZawDok[]> WystawionePozycje = new List<ZawDok[]>();
            public readonly DatasetMagazyn Ds = new DatasetMagazyn();
            public readonly Dictionary<string, object> PolaDokumentu = new Dictionary<string, object>();

            public MagazynDokumentow() : base(typeof(IMagazyn)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var wywolanie = (IMethodCallMessage)msg;
                var metoda = (MethodInfo)wywolanie.MethodBase;
                var argumenty = wywolanie.Args.ToArray();
                if (metoda.Name == "PutDok")
                {
                    PutDok = wywolanie.Args;
                    var parametry = metoda.GetParameters().Select(p => p.Name).ToList();
                    argumenty[parametry.IndexOf("argDokId")] = 55;
                    argumenty[parametry.IndexOf("argDokNr")] = "RW 55/2031";
                    argumenty[parametry.IndexOf("argWart")] = 0m;
                    argumenty[parametry.IndexOf("argKoszt")] = 0m;
                    WystawionePozycje.Add((ZawDok[])argumenty[parametry.IndexOf("argZawDok")]);
                }
                else if (metoda.Name == "UstawWartoscPolaDokumentu")
                    PolaDokumentu[(string)wywolanie.Args[1]] = wywolanie.Args[3];
                object wynik = null;
                if (metoda.Name == "get_DsMagazyn" || metoda.ReturnType == typeof(DatasetMagazyn))
                    wynik = Ds;
                else if (metoda.Name == "PobierzStanyMagazynoweDlaTowarow")
                    // 10 of every good in every warehouse asked for
                    wynik = ((int[])wywolanie.Args[0]).SelectMany(m => ((int[])wywolanie.Args[1]).Select(t => new StanMagazynowyTowaru { IdMagazynu = m, IdTowaruWSystemiMagazynowym = t, Stan = 10m })).ToList<StanMagazynowyTowaru>();
                else if (metoda.ReturnType.IsGenericType && typeof(System.Collections.IEnumerable).IsAssignableFrom(metoda.ReturnType))
                    wynik = Activator.CreateInstance(metoda.ReturnType.IsInterface ? typeof(List<>).MakeGenericType(metoda.ReturnType.GetGenericArguments()[0]) : metoda.ReturnType);
                else if (metoda.ReturnType == typeof(string))
                    wynik = "";
                else if (metoda.ReturnType.IsValueType && metoda.ReturnType != typeof(void))
                    wynik = Activator.CreateInstance(metoda.ReturnType);
                return new ReturnMessage(wynik, argumenty, argumenty.Length, wywolanie.LogicalCallContext, wywolanie);
            }
        }

        public DokumentZleceniaTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
        }

        [Fact]
        public void DokumentRwDlaZleceniaIdzieDoMagazynuZOdbiorcaIZapisujeSiePrzyZleceniu()
        {
            var poprzedni = Db.Mag;
            var magazyn = new MagazynDokumentow();
            typeof(Db).GetProperty("Mag").SetValue(null, new Magazyn { Operator = poprzedni.Operator, KonkretnyMagazyn = (IMagazyn)magazyn.GetTransparentProxy() });
            try
            {
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "R", Rok = 2031, Nr = 3 };
                    var zlProd = new XpoZleceniaProdukcyjne(sesja) { Zlecenie = zlecenie, ZlecenieGlowne = true, Ilosc = 1 };
                    var pozycje = new[] { new ZawDok { TowId = 302, Ilosc = 4, IdMagazynu = 2 } };

                    // as the add-document window issues an RW from warehouse 2, received by worker 9
                    var dokument = ZleceniaProdukcyjneSerwis.WystawDokumentDlaZlecenia(TypDokumentu.RW, zlProd: zlProd, zlozenie: pozycje,
                        uwagi: "pilne", magWejsciowyId: 2, magDelId: 0, opis: "Zlecenie: R/31/0003", odebral: 9);

                    Assert.Equal("RW 55/2031", dokument.Numer);
                    Assert.Equal(55, dokument.DokId);
                    Assert.Contains(dokument, zlProd.Dokumenty.Cast<XpoDokumenty>());
                    var parametry = typeof(IMagazyn).GetMethods().First(m => m.Name == "PutDok" && m.GetParameters()[2].ParameterType == typeof(List<int>)).GetParameters().Select(p => p.Name).ToList();
                    Assert.Equal(2, magazyn.PutDok[parametry.IndexOf("argMag")]);
                    Assert.Equal(9, magazyn.PutDok[parametry.IndexOf("idPracownikaOdbiorcy")]);
                    Assert.Equal("pilne", magazyn.PolaDokumentu["Uwagi"]);
                }
            }
            finally
            {
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedni);
            }
        }

        [Fact]
        public void OdlozonyRozchodWystawiaPolproduktyIMaterialyTegoSamegoMagazynu()
        {
            var poprzedni = Db.Mag;
            var magazyn = new MagazynDokumentow();
            magazyn.Ds.Magazyny.Rows.Add(2, "MAG", "Magazyn główny");
            typeof(Db).GetProperty("Mag").SetValue(null, new Magazyn { Operator = poprzedni.Operator, KonkretnyMagazyn = (IMagazyn)magazyn.GetTransparentProxy() });
            // a database of its own, so that the orders other tests left in the shared one stay out of the stock check
            var poprzedniaWarstwa = DevExpress.Xpo.XpoDefault.DataLayer;
            DevExpress.Xpo.XpoDefault.DataLayer = new DevExpress.Xpo.SimpleDataLayer(new DevExpress.Xpo.DB.InMemoryDataStore(DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema));
            try
            {
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    // a deferred issue from warehouse 2 of one semi-product and one material
                    var dokument = new OdlozonyDokument(sesja) { Typ = TypDokumentu.Rozchodowy, IdMagazynu = 2 };
                    dokument.Pozycje.Add(new PozycjaDokumentu(sesja) { Towar = Alrizo.Tests.Prognoza.ZamowieniaTests.Produkt(sesja, 8301, "KORPUS", "P"), Ilosc = 1, IdMagazynu = 2 });
                    dokument.Pozycje.Add(new PozycjaDokumentu(sesja) { Towar = Alrizo.Tests.Prognoza.ZamowieniaTests.Produkt(sesja, 8302, "PLYTA", "M"), Ilosc = 3, IdMagazynu = 2 });
                    dokument.Save();

                    DokumentySerwis.ZrealizujOdlozonyDokument(dokument);

                    Assert.True(dokument.Wykonany);
                    Assert.Equal(new[] { 8301, 8302 }, magazyn.WystawionePozycje.SelectMany(p => p).Select(p => p.TowId).OrderBy(t => t));
                }

                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    // a deferred receipt whose order another user deletes meanwhile: its recalculation fails
                    var zlecenie = new XpoZleceniaProdukcyjne(sesja) { Ilosc = 1 };
                    zlecenie.Save();
                    var dokument = new OdlozonyDokument(sesja) { Typ = TypDokumentu.Przychodowy, IdMagazynu = 2, ZlecenieProdukcyjne = zlecenie };
                    dokument.Pozycje.Add(new PozycjaDokumentu(sesja) { Towar = Alrizo.Tests.Prognoza.ZamowieniaTests.Produkt(sesja, 8303, "SZAFA", "P"), Ilosc = 1, IdMagazynu = 2 });
                    dokument.Save();
                    using (var inna = FabrykaSesjiXpo.PobierzNowaSesje())
                        inna.Delete(inna.GetObjectByKey<XpoZleceniaProdukcyjne>(zlecenie.Oid));

                    Assert.ThrowsAny<Exception>(() => DokumentySerwis.ZrealizujOdlozonyDokument(dokument));
                    Assert.False(dokument.Wykonany);
                }
            }
            finally
            {
                DevExpress.Xpo.XpoDefault.DataLayer = poprzedniaWarstwa;
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedni);
            }
        }
    }
}
