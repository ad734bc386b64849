using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.ListaZlecen;
using Alrizo.Tests.SqlServer;
using AppTools;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Generator;
using Generator.OpisyKlas;
using Xunit;

namespace Alrizo.Tests.Prognoza
{
    /// <summary>
    /// The order class library of the class generator (044) beside the program, named by the setting
    /// XpoZleceniaBiblioteka of the program's database: the order list from the menu Zlecenia registers the class
    /// through the program's own SQL (LocalParam's connection) and the order window saves its field.
    /// </summary>
    [Collection("OknaProgramu")]
    public class BibliotekaZlecenTests
    {
        static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        /// <summary>The library as "Generuj" compiles it: a class derived from XpoZlecenia with a string field Kolor.</summary>
        static string Biblioteka(string klasa)
        {
            var opis = new OpisKlasy
            {
                NameSpace = "Alrizo.Baza.Tabele", NazwaRodzica = "XpoZlecenia", NazwaKlasy = klasa,
                DodatkoweNamespacy = new ArrayList { "Alrizo.Baza.Tabele" },
                DodatkoweBiblioteki = new ArrayList { typeof(DevExpress.Xpo.Session).Assembly.Location, typeof(XpoZlecenia).Assembly.Location },
                OpisyPol = new ArrayList { new OpisPola { NazwaPola = "Kolor", TypPola = "string" } }
            };
            string plik = klasa + ".dll";
            new GeneratorBiblioteki
            {
                DefinicjaKlasy = opis, NazwaBibliotekiWyjsciowej = Path.Combine(Application.StartupPath, plik),
                Pliki = new BuisnessObjectGenerator { DefinicjaKlasy = opis }.generateCode()
            }.generuj();
            return plik;
        }

        [Fact]
        public void ListaZlecenZBibliotekaKlasyZapisujePoleKlasy()
        {
            string klasa = "XpoZlecenia" + DateTime.Now.Ticks;
            string plik = Biblioteka(klasa);
            var instancja = typeof(ZleceniaLogika).GetField("instancja", BindingFlags.Static | BindingFlags.NonPublic);
            // param.xml keeps the server of an earlier start: the program's start must set it
            Alrizo.Baza.LocalParam.SQLServer = "";
            try
            {
                ListaZlecenTests.NaNowejBazie((firma, baza) =>
                {
                    using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                        XpoKonfiguracja.zapiszKonfigOgolny(sesja, "XpoZleceniaBiblioteka",
                            "<root><class name=\"Alrizo.Baza.Tabele." + klasa + "\" library=\"" + plik + "\" /></root>");
                    instancja.SetValue(null, null);
                    using (var okno = new MainForm())
                    {
                        okno.Show();
                        okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia").PerformClick();
                        var lista = Assert.Single(okno.MdiChildren.OfType<Alrizo.Zlecenia>());
                        Pole<Button>(lista, "cmdAdd").PerformClick();
                        lista.Close();
                        okno.Close();
                    }
                    Assert.Equal("Zielony", SerwerSql.Wykonaj(baza, "SELECT Kolor FROM [" + klasa + "]"));
                }, okno =>
                {
                    if (!(okno is EditZlecenie edycja))
                        return false;
                    foreach (var pole in Pole<List<KeyValuePair<PropertyInfo, TextEdit>>>(edycja, "polaKlasy").Where(p => p.Key.Name == "Kolor"))
                        pole.Value.Text = "Zielony";
                    Pole<Button>(edycja, "cmdZapisz").PerformClick();
                    return true;
                });
            }
            finally
            {
                instancja.SetValue(null, null);
                // the program's folder here is the test host's; the library stays loaded, and later compilations
                // (settings' prolog code) reference every loaded assembly's file, so it goes when the host ends
                AppDomain.CurrentDomain.ProcessExit += (s, e) => File.Delete(Path.Combine(Application.StartupPath, plik));
            }
        }
    }
}
