using System.IO;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    public class KonfiguracjaWtyczekTests
    {
        [Fact]
        public void AdapterHarmonogramuZKonfiguracjiWtyczekSystemuJestDlaListyZlecen()
        {
            // the add-on's build folder holds the program with the add-on beside it; its plug-in configuration, as
            // stubs/InsERT/wtyczka-magazynu.py --dodatek writes it, registered as at the program's start; the interface asked
            // for by name, as the order list's "Przelicz harmonogram" asks (AlrizoAdapter)
            var program = new DirectoryInfo(NowaDomena.KatalogProgramu());
            var katalog = Path.Combine(program.Parent.Parent.Parent.Parent.FullName, "018_AlrizoDodatkiHarmonogramowanie", "bin", program.Parent.Name, program.Name);
            var adapter = NowaDomena.UruchomW(katalog, @"
using System;
using Alrizo.PluginManagement.Models;
using Alrizo.PluginManagement.Services;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

public static class Program
{
    public static void Main()
    {
        XpoDefault.DataLayer = new SimpleDataLayer(new InMemoryDataStore(AutoCreateOption.DatabaseAndSchema));
        new IocAlrizoConfiguration { TowaryTasks = new System.Collections.Generic.List<ModuleInfo<Alrizo.GUI.Forms.Zadania.ITowaryTask>>() }.Save();
        using (var uow = new UnitOfWork())
        {
            foreach (var system in new[] { ""Web"", ""Alrizo"" })
                new PluginConfiguration(uow)
                {
                    InstanceOf = ""Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo.IHarmonogramAdapter"", AssemblyName = ""Alrizo.Dodatki.Harmonogramowanie.Alrizo"",
                    TypeName = system == ""Web"" ? ""Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo.AdapterDlaMozartaPoProduktach"" : ""Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo.AdapterDlaMozartaPoOperacjach"",
                    IsActive = true, System = new SystemConfiguration(uow) { Symbol = system, Name = system }
                };
            uow.CommitChanges();
        }
        ModuleService.SetInstance(""Alrizo"");
        ModuleService.GetInstance().RegisterTypes();

        var interfejs = Type.GetType(""Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo.IHarmonogramAdapter, Alrizo.Dodatki.Harmonogramowanie.Alrizo"");
        AppDomain.CurrentDomain.SetData(""wynik"", FabrykaObiektow.Fabryka.GetInstance(interfejs, false)?.GetType().FullName);
    }
}");

            Assert.Equal("Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo.AdapterDlaMozartaPoOperacjach", adapter);
        }
    }
}
