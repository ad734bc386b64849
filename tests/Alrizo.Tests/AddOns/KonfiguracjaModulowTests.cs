using Xunit;

namespace Alrizo.Tests.AddOns
{
    public class KonfiguracjaModulowTests
    {
        [Fact]
        public void KonfiguracjaModulowJestCzytanaPoWczytaniuDodatkowObokProgramu()
        {
            // a saved module configuration; the add-ons loaded as the main window loads them (every library beside
            // the program); then the configuration read and registered as at the program's start
            var epilog = NowaDomena.Uruchom(@"
using System;
using System.Collections.Generic;
using Alrizo.GUI.Forms.Zadania;
using Alrizo.PluginManagement.Models;
using Alrizo.PluginManagement.Services;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

public static class Program
{
    public static void Main()
    {
        XpoDefault.DataLayer = new SimpleDataLayer(new InMemoryDataStore(AutoCreateOption.DatabaseAndSchema));
        var konfiguracja = new IocAlrizoConfiguration();
        konfiguracja.EpilogDokumentu = new ModuleInfo<IEpilogDokumentu> { AssemblyName = ""Alrizo.Baza"", TypeName = ""Alrizo.Baza.EpilogDokumentu"" };
        konfiguracja.TowaryTasks = new List<ModuleInfo<ITowaryTask>>();
        konfiguracja.Save();

        Alrizo.MainForm.ZnajdzDodatki(AppDomain.CurrentDomain.BaseDirectory);
        ModuleService.SetInstance(""Alrizo"");
        ModuleService.GetInstance().RegisterTypes();

        AppDomain.CurrentDomain.SetData(""wynik"", FabrykaObiektow.Fabryka.GetInstance<IEpilogDokumentu>(true).GetType().FullName);
    }
}");

            Assert.Equal("Alrizo.Baza.EpilogDokumentu", epilog);
        }
    }
}
