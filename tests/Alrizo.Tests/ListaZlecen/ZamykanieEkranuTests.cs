using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.ListaZlecen
{
    /// <summary>A screen of the main menu whose close button only sets its DialogResult.</summary>
    [Collection("OknaProgramu")]
    public class ZamykanieEkranuTests
    {
        public ZamykanieEkranuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        /// <summary>Słowniki → "Kartoteka towarów i struktury", "Zamknij": the window closes.</summary>
        [Fact]
        public void ZamknijZamykaKartotekeTowarow()
        {
            Alrizo.Tests.Prognoza.MagazynPrognozy.ZMagazynem(_ =>
            {
                using (var okno = new MainForm())
                {
                    okno.Show();
                    Alrizo.GUI.Forms.WybSkladnik kartoteka = null;
                    int tykniecia = 0;
                    bool zostalo = false;
                    var zegar = new Timer { Interval = 50 };
                    zegar.Tick += (s, e) =>
                    {
                        kartoteka = kartoteka ?? Application.OpenForms.OfType<Alrizo.GUI.Forms.WybSkladnik>().FirstOrDefault(f => f.Visible);
                        if (kartoteka == null) return;
                        if (tykniecia++ == 0) ((SimpleButton)typeof(Alrizo.GUI.Forms.WybSkladnik).GetField("cmdExit", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(kartoteka)).PerformClick();
                        // still up two seconds after "Zamknij": closed here, so that the test ends
                        else if (tykniecia > 40 && !kartoteka.IsDisposed && kartoteka.Visible) { zostalo = true; kartoteka.Close(); }
                    };
                    zegar.Start();
                    okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.GUI.Forms.WybSkladnik").PerformClick();
                    for (var czas = System.Diagnostics.Stopwatch.StartNew(); czas.ElapsedMilliseconds < 5000 && (kartoteka == null || (!kartoteka.IsDisposed && kartoteka.Visible)); )
                        Application.DoEvents();
                    zegar.Dispose();
                    okno.Close();

                    Assert.NotNull(kartoteka);
                    Assert.False(zostalo);
                }
            });
        }
    }
}
