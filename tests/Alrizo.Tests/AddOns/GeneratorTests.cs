using System;
using System.IO;
using System.Reflection;
using Generator;
using Generator.Forms;
using Generator.OpisyKlas;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    public class GeneratorTests
    {
        [Fact]
        public void GenerujKompilujeKlaseZleceniaWKataloguProgramu()
        {
            using (var okno = new NowePola())
            {
                // the order class as the window describes it (with the libraries it names) and compiles it on
                // "Generuj": from the program's folder, where those library names must resolve
                var opis = (OpisKlasy)typeof(NowePola).GetField("opisKlasy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(okno);
                opis.NazwaKlasy = "XpoZlecenia" + DateTime.Now.Ticks;
                var dll = Path.Combine(Path.GetTempPath(), opis.NazwaKlasy + ".dll");
                var biblioteka = new GeneratorBiblioteki { DefinicjaKlasy = opis, NazwaBibliotekiWyjsciowej = dll, Pliki = new BuisnessObjectGenerator { DefinicjaKlasy = opis }.generateCode() };
                var katalog = Environment.CurrentDirectory;
                Environment.CurrentDirectory = NowaDomena.KatalogProgramu();
                try
                {
                    biblioteka.generuj();
                }
                finally
                {
                    Environment.CurrentDirectory = katalog;
                }

                // generuj throws on any compiler error; the new order class is not loaded into the process that the
                // other tests share
                Assert.Contains("Alrizo.DbMagazyn.dll", opis.DodatkoweBiblioteki.ToArray());
                Assert.True(File.Exists(dll));
                File.Delete(dll);
            }
        }
    }
}
