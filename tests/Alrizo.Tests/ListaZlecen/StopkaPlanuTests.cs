using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Tests.PlanIRaportowanie;
using Alrizo.Tests.PrognozaGenerowanie;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using Xunit;

namespace Alrizo.Tests.ListaZlecen
{
    /// <summary>The plan "Prognoza" from the main menu: the footer of its product list refilled behind "Zapotrzebowanie".</summary>
    [Collection("OknaProgramu")]
    public class StopkaPlanuTests
    {
        public StopkaPlanuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        /// <summary>
        /// 6 cabinets saved as a plan, the list changed to 15 and analysed ("Analizuj" puts "Zapotrzebowanie" in front),
        /// then the saved plan loaded: back on "Lista produktów" the footer's "Ilość" is the plan's 6.
        /// </summary>
        [Fact]
        public void PlanWczytanyZaZakladka_StopkaSumujeJegoPozycje()
        {
            GenerowanieZPlanuTests.NaStarcie(firma =>
            {
                GenerowanieZPlanuTests.SzafkaZBlachy();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
                    var ilosci = new Queue<decimal>(new[] { 6m, 15m });
                    var suma = Pole<GridColumn>(plan, "colIlosc").SummaryItem;
                    var zakladki = Pole<TabbedControlGroup>(plan, "tabbedControlGroupGridy");
                    var plany = Pole<LookUpEdit>(plan, "lookUpPlan");
                    object poAnalizie = null;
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
                        if (dialog is EditNazwa nazwa)
                        {
                            nazwa.TextEdit.EditValue = "Sześć szafek";
                            nazwa.DialogResult = DialogResult.OK;
                            return true;
                        }
                        // "Czy wyczyścić obecną listę?"
                        if (dialog.GetType().Name == "MessageBoxForm")
                        {
                            dialog.DialogResult = DialogResult.Yes;
                            return true;
                        }
                        return false;
                    }, () =>
                    {
                        Pole<SimpleButton>(plan, "cmdAdd").PerformClick();
                        Pole<SimpleButton>(plan, "cmdPlanZapisz").PerformClick();
                        var zapisany = plany.EditValue;
                        // the plan box cleared: the list stays, as a new plan
                        plany.EditValue = null;
                        Pole<SimpleButton>(plan, "cmdEdit").PerformClick();
                        Pole<SimpleButton>(plan, "cmdWylicz").PerformClick();
                        poAnalizie = suma.SummaryValue;
                        Assert.Equal(1, zakladki.SelectedTabPageIndex);
                        plany.EditValue = zapisany;
                        zakladki.SelectedTabPageIndex = 0;
                    });
                    Assert.Empty(ilosci);
                    Assert.Equal(15m, poAnalizie);
                    Assert.Equal(6m, suma.SummaryValue);
                    plan.Close();
                    okno.Close();
                }
            });
        }
    }
}
