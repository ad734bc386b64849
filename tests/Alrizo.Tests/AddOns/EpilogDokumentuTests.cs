using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    public class EpilogDokumentuTests
    {
        [Fact]
        public void SkonfigurowanyEpilogDzialaPrzyWystawieniuDokumentu()
        {
            // the module configuration names an epilogue of an add-on library (here the program itself) and is
            // registered as the program registers it; an RW then goes to the Navireo connector, which runs the epilogue
            string baza = FirmaSql.Utworz("Epilog", false);
            var dane = FirmaSql.Dane(baza);
            dane.DodajOperatora("JKOW", "Jan", "Kowalski", "tajne");
            dane.DodajMagazyn("MAG", "Główny");
            int blacha = (int)dane.DodajTowar("BLACHA-2", "Blacha 2 mm", 25m).Identyfikator;
            dane.UstawStan(1, blacha, 10m);
            var wynik = NowaDomena.Uruchom(@"
using System;
using System.Collections.Generic;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.DbMagazyn;
using Alrizo.GUI.Forms.Zadania;
using Alrizo.PluginManagement.Models;
using Alrizo.PluginManagement.Services;
using Alrizo.Types;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using InsERT;

public class EpilogZapisujacy : EpilogDokumentu
{
    public static readonly List<string> Wykonane = new List<string>();

    public override void WykonajEpilog(Type argTypDokumentu, object argDokument)
    {
        Wykonane.Add(TypDokumentu + "" "" + ((SuDokument)argDokument).Uwagi);
    }
}

public static class Program
{
    public static void Main()
    {
        XpoDefault.DataLayer = new SimpleDataLayer(new InMemoryDataStore(AutoCreateOption.DatabaseAndSchema));
        var konfiguracja = new IocAlrizoConfiguration();
        konfiguracja.EpilogDokumentu = new ModuleInfo<IEpilogDokumentu> { AssemblyName = typeof(EpilogZapisujacy).Assembly.GetName().Name, TypeName = ""EpilogZapisujacy"" };
        konfiguracja.TowaryTasks = new List<ModuleInfo<ITowaryTask>>();
        konfiguracja.Save();
        ModuleService.SetInstance(""Alrizo"");
        ModuleService.GetInstance().RegisterTypes();

        int blacha = " + blacha + @";
        var nav = new InsERT.Navireo();
        nav.Zaloguj(""" + SerwerSql.Serwer + @""", AutentykacjaEnum.autSQL, ""alrizo"", ""alrizo"", """ + baza + @""", """", """", AutentykacjaEnum.autSQL, ""1"", ""tajne"");
        var navireo = new NavireoMagazyn { nav = nav };
        navireo.DsMagazyn.Kategorie.AddKategorieRow(3, ""Produkcja"", """");
        typeof(Db).GetProperty(""Mag"").SetValue(null, new Alrizo.Types.Magazyn { KonkretnyMagazyn = navireo }, null);

        var pozycje = new[] { new ZawDok { TowId = blacha, Kod = ""BLACHA-2"", Jm = ""szt."", Opis = """", Ilosc = 4m } };
        var dokument = DokumentySerwis.WystawDokument(TypDokumentu.RozchodWewnetrzny, pozycje, """", 1, 0, ""Zlecenie 7/2031"", ""Produkcja"");

        AppDomain.CurrentDomain.SetData(""wynik"", dokument.NumerDokumentu + ""|"" + string.Join("";"", EpilogZapisujacy.Wykonane));
    }
}", "Alrizo.DbMagazyn.dll", "InsERT.dll").Split('|');

            Assert.StartsWith("RW ", wynik[0]);
            // the document's kind, whichever of its names (RW, RozchodWewnetrzny, ...) it prints under
            Assert.Equal(Alrizo.Types.TypDokumentu.RozchodWewnetrzny + " Zlecenie 7/2031", wynik[1]);
        }
    }
}
