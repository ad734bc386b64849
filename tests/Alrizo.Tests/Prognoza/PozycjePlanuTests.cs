using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza.Ds;
using Alrizo.Tests.PlanIRaportowanie;
using Alrizo.Tests.PrognozaGenerowanie;
using AppTools;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Prognoza
{
    /// <summary>The plan "Prognoza" (A19) from the main menu on a company database: its rows' "Popraw" and "Usuń".</summary>
    [Collection("OknaProgramu")]
    public class PozycjePlanuTests
    {
        public PozycjePlanuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        static IEnumerable<Button> Przyciski(Control c)
        {
            foreach (Control d in c.Controls)
            {
                if (d is Button b)
                    yield return b;
                foreach (var e in Przyciski(d))
                    yield return e;
            }
        }

        /// <summary>
        /// 5 cabinets (2 kg of metal each) added to the plan, changed to 3 with "Popraw": the analysis needs 6 kg;
        /// the row removed with "Usuń": the analysis has no metal left.
        /// </summary>
        [Fact]
        public void PoprawaIUsunieciePozycjiPlanuZmieniajaAnalize()
        {
            GenerowanieZPlanuTests.NaStarcie(firma =>
            {
                GenerowanieZPlanuTests.SzafkaZBlachy();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
                    var ilosci = new Queue<decimal>(new[] { 5m, 3m });
                    var wynik = Pole<DsSkladniki>(plan, "dsWynik").Skladniki;
                    decimal? poPoprawie = null;
                    NaFirmie.ZOdpowiedziami(dialog =>
                    {
                        if (dialog is Alrizo.GUI.Forms.WybSkladnik wybor)
                        {
                            wybor.gridTowView.FocusedRowHandle = wybor.gridTowView.LocateByValue("Kod", "SZAFKA");
                            Pole<SimpleButton>(wybor, "cmdOk").PerformClick();
                            return true;
                        }
                        if (dialog is EditIl ilosc)
                        {
                            ilosc.TxtIlosc.EditValue = ilosci.Dequeue();
                            ilosc.AcceptButton.PerformClick();
                            return true;
                        }
                        var tak = Przyciski(dialog).FirstOrDefault(b => b.Text == "Yes");
                        tak?.PerformClick();
                        return tak != null;
                    }, () =>
                    {
                        Pole<SimpleButton>(plan, "cmdAdd").PerformClick();
                        Pole<SimpleButton>(plan, "cmdEdit").PerformClick();
                        Pole<SimpleButton>(plan, "cmdWylicz").PerformClick();
                        poPoprawie = wynik.SingleOrDefault(s => s.Kod.Trim() == "BLACHA-2")?.Ilosc;

                        Pole<SimpleButton>(plan, "cmdDel").PerformClick();
                        Pole<SimpleButton>(plan, "cmdWylicz").PerformClick();
                    });
                    Assert.Empty(ilosci);
                    Assert.Equal(6m, poPoprawie);
                    Assert.Empty(Pole<DsSkladniki>(plan, "dsProd").Skladniki);
                    Assert.DoesNotContain(wynik, s => s.Kod.Trim() == "BLACHA-2");
                    plan.Close();
                    okno.Close();
                }
            });
        }
    }
}
