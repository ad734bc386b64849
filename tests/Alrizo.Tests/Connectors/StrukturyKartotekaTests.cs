using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Alrizo.Tests.Connectors
{
    /// <summary>
    /// The structures add-on (043) run as the menu Własne runs it, on a Subiekt GT company made by the README's
    /// scripts: its window's export of "Kartoteka towarów", edited, imports back.
    /// </summary>
    [Collection("OknaProgramu")]
    public class StrukturyKartotekaTests
    {
        public StrukturyKartotekaTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        private static Form otwarte(Func<Form, bool> warunek)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && warunek(f));
        }

        /// <summary>Mono's file dialog (its form): the file name typed in and its Open/Save button.</summary>
        private static bool wybierzPlik(string plik)
        {
            var dialog = otwarte(f => f.GetType().Name == "DialogForm");
            if (dialog == null)
                return false;
            var nazwa = kontrolki(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            nazwa.Text = plik;
            dialog.BeginInvoke(new System.Action(() => dialog.AcceptButton.PerformClick()));
            return true;
        }

        private static System.Collections.Generic.IEnumerable<Control> kontrolki(Control rodzic)
        {
            foreach (Control c in rodzic.Controls)
            {
                yield return c;
                foreach (var d in kontrolki(c))
                    yield return d;
            }
        }

        /// <summary>The sheet's Tj and Tpz of one goods, as a user edits the exported file.</summary>
        private static void zmienCzasy(string plik, string kod, double tj, double tpz)
        {
            XSSFWorkbook skoroszyt;
            using (var strumien = File.OpenRead(plik))
                skoroszyt = new XSSFWorkbook(strumien);
            var arkusz = skoroszyt.GetSheet("kartoteka");
            var naglowek = arkusz.GetRow(0).Cells.ToDictionary(c => c.StringCellValue, c => c.ColumnIndex);
            var wiersz = Enumerable.Range(1, arkusz.LastRowNum).Select(arkusz.GetRow).Single(w => w.GetCell(0).StringCellValue == kod);
            wiersz.GetCell(naglowek["tj"]).SetCellValue(tj);
            wiersz.GetCell(naglowek["tpz"]).SetCellValue(tpz);
            using (var strumien = File.Create(plik))
                skoroszyt.Write(strumien);
        }

        [Fact]
        public void KartotekaWyeksportowanaDodatkiemWracaImportemZeZmienionymiCzasami()
        {
            KartotekaTowarowTests.NaFirmie(firma =>
            {
                Db.CheckTow();
                int towaryFirmy = Convert.ToInt32(SerwerSql.Wykonaj(firma, "SELECT COUNT(*) FROM tw__Towar"));
                var plik = Path.Combine(Path.GetTempPath(), "Connectors2Kartoteka" + Guid.NewGuid().ToString("N") + ".xlsx");
                // the add-ons of the program's folder, as the menu Własne lists them
                var dodatek = Assert.Single(MainForm.ZnajdzDodatki(Path.GetDirectoryName(typeof(Alrizo.Dodatki.StrukturyImportEksport.PluginEntry).Assembly.Location)),
                    t => t == typeof(Alrizo.Dodatki.StrukturyImportEksport.PluginEntry));
                try
                {
                    Desktop.WatekOkien.Uruchom(() =>
                    {
                        // Mono's WindowsFormsSynchronizationContext posts through one control made on the thread that
                        // first used it: the import's background work must end on this thread, whose window waits for it
                        var kontrolka = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
                        var poprzednia = kontrolka.GetValue(null);
                        var watekOkien = new Control();
                        watekOkien.CreateControl();
                        kontrolka.SetValue(null, watekOkien);
                        try
                        {
                            using (var okno = new MainForm())
                            {
                                okno.Show();
                                // the add-on's window: Eksportuj... to the file, the file edited, Importuj... from it; the
                                // progress windows closed by their Zamknij; after two minutes the windows are left
                                var czas = System.Diagnostics.Stopwatch.StartNew();
                                int krok = 0, zamkniete = 0;
                                var timer = new Timer { Interval = 100 };
                                timer.Tick += (s, e) =>
                                {
                                    var widok = otwarte(f => f is Alrizo.Dodatki.StrukturyImportEksport.UI.ImportEksportWidok);
                                    if (widok == null)
                                        return;
                                    if (czas.Elapsed.TotalMinutes > 2)
                                    {
                                        timer.Stop();
                                        foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                                            f.Close();
                                        return;
                                    }
                                    var postep = otwarte(f => f is AppTools.UI.RaportowaniePostepuPracView);
                                    if (krok == 0)
                                    {
                                        krok = 1;
                                        widok.BeginInvoke(new System.Action(() => pole<DevExpress.XtraEditors.SimpleButton>(widok, "przyciskEksport").PerformClick()));
                                    }
                                    else if (krok == 1 && wybierzPlik(plik))
                                        krok = 2;
                                    else if (krok == 2 && otwarte(f => f.GetType().Name == "DialogForm") == null && File.Exists(plik) && widok.CanFocus)
                                    {
                                        krok = 3;
                                        zmienCzasy(plik, "SZAFKA", 2.5, 15);
                                        widok.BeginInvoke(new System.Action(() => pole<DevExpress.XtraEditors.SimpleButton>(widok, "przyciskImport").PerformClick()));
                                    }
                                    else if (krok == 3 && wybierzPlik(plik))
                                        krok = 4;
                                    else if (krok == 4 && postep != null)
                                    {
                                        var zamknij = kontrolki(postep).OfType<Button>().FirstOrDefault(b => b.Text == "Zamknij");
                                        if (zamknij != null)
                                        {
                                            krok = ++zamkniete == 2 ? 5 : 4;
                                            postep.BeginInvoke(new System.Action(() => zamknij.PerformClick()));
                                        }
                                    }
                                    else if (krok == 5 && postep == null && widok.CanFocus)
                                    {
                                        timer.Stop();
                                        widok.Close();
                                    }
                                };
                                timer.Start();
                                typeof(MainForm).GetMethod("uruchomDodatek", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(okno, new object[] { dodatek });
                                timer.Dispose();
                                okno.Close();
                            }
                        }
                        finally
                        {
                            kontrolka.SetValue(null, poprzednia);
                        }
                    });

                    using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    {
                        var towar = sesja.FindObject<Alrizo.Baza.Tabele.XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "SZAFKA")).Towar;
                        Assert.Equal(2.5m, towar.Tj);
                        Assert.Equal(15m, towar.Tpz);
                    }
                    Assert.Equal(towaryFirmy, Convert.ToInt32(SerwerSql.Wykonaj(firma, "SELECT COUNT(*) FROM tw__Towar")));
                }
                finally
                {
                    File.Delete(plik);
                }
            });
        }
    }
}
