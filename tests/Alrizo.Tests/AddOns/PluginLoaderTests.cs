using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Alrizo.GUI.Forms.Zadania;
using Alrizo.PluginManagement.Models;
using Alrizo.PluginManagement.Services;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Microsoft.CSharp;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    /// <summary>
    /// The plug-in loader (053). It replaces the default XPO data layer and the module container of FabrykaObiektow;
    /// both are put back after each test, and the tests run in the collection of the other tests that set them.
    /// </summary>
    [Collection("Baza")]
    public class PluginLoaderTests : IDisposable
    {
        private static readonly System.Reflection.FieldInfo kontenerFabryki = typeof(Alrizo.Types.Fabryka.FabrykaObiektow.FabrykaObiektow)
            .GetField("_service", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        private readonly IDataLayer poprzedniaWarstwa = XpoDefault.DataLayer;
        private readonly Session poprzedniaSesja = XpoDefault.Session;
        private readonly object poprzedniKontener = kontenerFabryki.GetValue(null);

        public void Dispose()
        {
            XpoDefault.DataLayer = poprzedniaWarstwa;
            XpoDefault.Session = poprzedniaSesja;
            kontenerFabryki.SetValue(null, poprzedniKontener);
        }

        private static string ZbudujWtyczke(string katalog, string nazwa)
        {
            var sciezka = Path.Combine(katalog, nazwa + ".dll");
            var parametry = new CompilerParameters { OutputAssembly = sciezka, GenerateInMemory = false };
            parametry.ReferencedAssemblies.Add(typeof(ITowaryTask).Assembly.Location);
            var kod = "namespace " + nazwa + " { public class ZadanieTowarow : Alrizo.GUI.Forms.Zadania.ITowaryTask { } }";
            using (var kompilator = new CSharpCodeProvider())
            {
                var wynik = kompilator.CompileAssemblyFromSource(parametry, kod);
                Assert.False(wynik.Errors.HasErrors, string.Join("; ", wynik.Errors.Cast<CompilerError>().Select(e => e.ErrorText)));
            }
            return sciezka;
        }

        [Fact]
        public void PlikOIstniejacejNazwieBezAktualizacjiJestOdrzucany()
        {
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(InMemoryDataStore.GetConnectionString("AddOns2.Pliki"), AutoCreateOption.DatabaseAndSchema);
            var plik = Path.Combine(Path.GetTempPath(), "AddOns2" + Guid.NewGuid().ToString("N") + ".dll");
            System.IO.File.WriteAllBytes(plik, new byte[] { 1, 2, 3 });
            FileService.UploadFileToDatabase(plik);

            Assert.Throws<Exception>(() => FileService.UploadFileToDatabase(plik));
            FileService.UploadFileToDatabase(plik, update: true);
        }
    }
}
