using System.Collections.Generic;
using System.Reflection;
using Alrizo.Tests.PlanIRaportowanie;
using Alrizo.Tests.PrognozaGenerowanie;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    /// <summary>The plan "Prognoza" from the main menu: the footer of its product list after "Popraw".</summary>
    [Collection("OknaProgramu")]
    public class SumaPlanuTests
    {
        public SumaPlanuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        /// <summary>5 cabinets added to the plan and changed to 3 with "Popraw": the footer's "Ilość" total is 3.</summary>
        [Fact]
        public void PoprawaIlosciZmieniaSumeWStopce()
        {
            GenerowanieZPlanuTests.NaStarcie(firma =>
            {
                GenerowanieZPlanuTests.SzafkaZBlachy();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
                    var ilosci = new Queue<decimal>(new[] { 5m, 3m });
                    var suma = Pole<GridColumn>(plan, "colIlosc").SummaryItem;
                    object poDodaniu = null;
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
                        return false;
                    }, () =>
                    {
                        Pole<SimpleButton>(plan, "cmdAdd").PerformClick();
                        poDodaniu = suma.SummaryValue;
                        Pole<SimpleButton>(plan, "cmdEdit").PerformClick();
                    });
                    Assert.Empty(ilosci);
                    Assert.Equal(5m, poDodaniu);
                    Assert.Equal(3m, suma.SummaryValue);
                    plan.Close();
                    okno.Close();
                }
            });
        }
    }
}
