using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza;
using Alrizo.Types;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Alrizo.Baza.Alrizo2.Modele;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Alrizo2.Widoki;
using Xunit;

namespace Alrizo.Tests.Kartoteki
{
    /// <summary>
    /// Settings (A41) from the main menu's "Konfiguracja", with the Subiekt GT connector behind Db.Mag on a company
    /// database, and the prolog code written there (A46).
    /// </summary>
    [Collection("OknaProgramu")]
    public class UstawieniaTests
    {
        public UstawieniaTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa, System.Type typ = null)
        {
            return (T)(typ ?? obiekt.GetType()).GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        /// <summary>
        /// "Rozszerzone" of the settings lists the custom fields of an object type; a dictionary field added there
        /// for goods is saved with its values.
        /// </summary>
        [Fact]
        public void PoleDodatkoweTowaruDodaneWUstawieniachZapisujeSieZWartosciami()
        {
            var nazwa = "Kolor" + System.Guid.NewGuid().ToString("N").Substring(0, 4);
            Alrizo.Tests.Companies.KartotekaTowarowTests.NaFirmie(baza =>
            {
              Desktop.WatekOkien.Uruchom(() =>
              {
                using (var okno = new MainForm())
                {
                    okno.Show();
                    okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Konfiguracja").PerformClick();
                    var ustawienia = Assert.IsType<Konfiguracja>(Assert.Single(okno.MdiChildren));

                    // the list, then the field's window, each handled once it is up; after a minute they are left
                    // so that the test fails
                    var czas = System.Diagnostics.Stopwatch.StartNew();
                    bool dodano = false, otwarto = false;
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        var lista = Application.OpenForms.OfType<ListaPolDodatkowychView>().FirstOrDefault(f => f.Modal && f.Visible);
                        var edycja = Application.OpenForms.OfType<EdycjaPolaDodatkowegoView>().FirstOrDefault(f => f.Modal && f.Visible);
                        if (czas.Elapsed.TotalSeconds > 60) { timer.Stop(); edycja?.Close(); lista?.Close(); return; }
                        if (edycja != null)
                        {
                            pole<TextEdit>(edycja, "textNazwaPola").Text = nazwa;
                            pole<ComboBoxEdit>(edycja, "comboTypPola").SelectedIndex = (int)TypDodatkowegoPola.Slownikowe;
                            pole<MemoEdit>(edycja, "memoWartosciPolDodatkowych").Text = "czerwony\r\nzielony";
                            pole<SimpleButton>(edycja, "buttonZapisz").PerformClick();
                            dodano = edycja.DialogResult == DialogResult.OK;
                        }
                        else if (lista != null && !dodano && !otwarto)
                        {
                            // the field's window is modal: it is opened after this tick, so that the ticks go on
                            otwarto = true;
                            lista.WybranyTyp = typeof(Alrizo.Baza.Tabele.XpoTowary);
                            lista.BeginInvoke(new System.Action(() => pole<SimpleButton>(lista, "cmdDodaj", typeof(ListaPolView)).PerformClick()));
                        }
                        else if (lista != null)
                        {
                            timer.Stop();
                            lista.Close();
                        }
                    };
                    timer.Start();
                    pole<BarButtonItem>(ustawienia, "barButtonItemDodatkowePola").PerformClick();
                    ustawienia.Close();
                    okno.Close();
                }
              });
              using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
              {
                var dodane = new DodadtkowePolaSerwis().ZwrocDodatkowePolaDlaTypu(sesja, typeof(Alrizo.Baza.Tabele.XpoTowary)).Single(p => p.NazwaPola == nazwa);
                Assert.Equal(TypDodatkowegoPola.Slownikowe, dodane.Typ);
                Assert.Equal(new[] { "czerwony", "zielony" }, dodane.WartosciSlownikowe.Cast<string>());
              }
            });
        }

        /// <summary>
        /// The positions' prolog written in the settings and saved there is the code that the program compiles and
        /// runs over a document's positions.
        /// </summary>
        [Fact]
        public void PrologPozycjiZapisanyWUstawieniachDzialaNaPozycjachDokumentu()
        {
            Alrizo.Tests.Companies.KartotekaTowarowTests.NaFirmie(baza =>
            {
                // the logged-in operator, whose own settings are saved under their name, as the login keeps them;
                // the user's settings as the program loads them once on this database (kept and given back after)
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                    new Alrizo.Baza.Tabele.XpoOperator(sesja) { Nazwa = Db.Mag.Operator }.Save();
                var pola = new[] { "instancja", "jest" }.Select(n => typeof(KonfigAplikacji).GetField(n, BindingFlags.Static | BindingFlags.NonPublic)).ToArray();
                var poprzednie = pola.Select(f => f.GetValue(null)).ToArray();
                pola[1].SetValue(null, false);
                try
                {
                    Desktop.WatekOkien.Uruchom(() =>
                    {
                        using (var okno = new MainForm())
                        {
                            okno.Show();
                            okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Konfiguracja").PerformClick();
                            var ustawienia = Assert.IsType<Konfiguracja>(Assert.Single(okno.MdiChildren));
                            pole<RichTextBox>(ustawienia, "richTextBoxPrologPozycji").Text = "pozycje.RemoveAll(p => p.Ilosc == 0);";
                            pole<BarButtonItem>(ustawienia, "barButtonItemZapisz").PerformClick();
                            Assert.Empty(okno.MdiChildren);
                            okno.Close();
                        }
                    });
                    Assert.Equal("pozycje.RemoveAll(p => p.Ilosc == 0);", KonfigAplikacjiGlobalny.PobierzKonfig().PrologPozycji);

                    var pozycje = new[] { new ZawDok { Kod = "BLACHA-2", Ilosc = 2 }, new ZawDok { Kod = "FARBA", Ilosc = 0 } };
                    var prolog = new PrologPozycji();
                    prolog.InicjalizujProlog(null, 1, ref pozycje, TypDokumentu.RW, default(ZrodloDokumentu));
                    Assert.Equal(new[] { "BLACHA-2" }, prolog.WykonajProlog().Select(p => p.Kod));
                }
                finally
                {
                    var konfig = KonfigAplikacjiGlobalny.PobierzKonfig();
                    konfig.PrologPozycji = "";
                    konfig.zapiszSie();
                    for (int i = 0; i < pola.Length; i++)
                        pola[i].SetValue(null, poprzednie[i]);
                }
            });
        }
    }
}
