using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Tests.PlanIRaportowanie;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.PrognozaGenerowanie
{
    /// <summary>
    /// The plan's checks (A23) on a company database of the Subiekt GT stand-in: the stocks of the plan's materials,
    /// the simulation of its products and the analysis of the materials' demand by days.
    /// </summary>
    [Collection("OknaProgramu")]
    public class AnalizaPlanuTests
    {
        public AnalizaPlanuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        /// <summary>Clicks a button of the plan on its tab page, as a user chooses the page first.</summary>
        internal static void KliknijNaZakladce(Form plan, string zakladki, string strona, string przycisk)
        {
            Pole<DevExpress.XtraLayout.TabbedControlGroup>(plan, zakladki).SelectedTabPage = Pole<DevExpress.XtraLayout.LayoutControlGroup>(plan, strona);
            var guzik = Pole<SimpleButton>(plan, przycisk);
            var czas = DateTime.Now.AddSeconds(60);
            while (!guzik.Visible && DateTime.Now < czas)
                Application.DoEvents();
            guzik.PerformClick();
        }

        /// <summary>
        /// 200 cabinets planned: "Sprawdź stany" gives the metal's 400 kg against the 230 kg the company holds, the
        /// simulation shows the metal's standard and balance, and the demand analysis puts the metal's need on a day.
        /// </summary>
        [Fact]
        public void PlanZMenuSprawdzaStanySymulujeIAnalizujeZapotrzebowanie()
        {
            GenerowanieZPlanuTests.NaStarcie(firma =>
            {
                GenerowanieZPlanuTests.SzafkaZBlachy();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
                    Alrizo.Baza.Modele.PlanyPrac.StanMaterialuPozycjiPlanu stan = null;
                    System.Collections.Generic.List<Alrizo.Baza.Progs.ZapotrzebowanieMaterialuNaDzien> zapotrzebowanie = null;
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
                            ilosc.TxtIlosc.EditValue = 200m;
                            ilosc.AcceptButton.PerformClick();
                            return true;
                        }
                        if (dialog is Alrizo.GUI.Forms.StanyPlanuView stany)
                        {
                            stan = stany.MaterialyWskazanejPozycji.SingleOrDefault();
                            stany.Close();
                            return true;
                        }
                        if (dialog is Alrizo.GUI.Forms.PrognozaZapotrzebowaniaView analiza)
                        {
                            Pole<SimpleButton>(analiza, "cmdWylicz").PerformClick();
                            zapotrzebowanie = analiza.Zapotrzebowanie;
                            analiza.Close();
                            return true;
                        }
                        return false;
                    }, () =>
                    {
                        Pole<SimpleButton>(plan, "cmdAdd").PerformClick();
                        Pole<CheckEdit>(plan, "checkEditCzyBilansStan").Checked = true;
                        Pole<CheckedListBoxControl>(plan, "checkedListBilansMag").CheckAll();
                        Pole<SimpleButton>(plan, "cmdWylicz").PerformClick();
                        KliknijNaZakladce(plan, "tabbedControlGroupDodatkoweOpcje", "layoutControlGroupOpcjeDodatkowe", "buttonSprawdzStanyDlaPlanu");
                        KliknijNaZakladce(plan, "tabbedControlGroupDodatkoweOpcje", "layoutControlGroupOpcjeDodatkowe", "buttonPrzeanalizujZapotrzebowanie");
                        KliknijNaZakladce(plan, "tabbedControlGroupGridy", "layoutControlGroup2", "cmdWyswietlSymulacje");
                    });
                    Assert.NotNull(stan);
                    Assert.Equal("BLACHA-2", stan.Material.Kod.Trim());
                    Assert.Equal(400m, stan.IloscNaPlan);
                    // the stock of the program's raw-materials warehouse, the company's first
                    Assert.Equal(200m, stan.Stan);

                    Assert.NotNull(zapotrzebowanie);
                    // the batches run from now on, so late in the day the need falls on two days
                    Assert.InRange(zapotrzebowanie.Count, 1, 2);
                    Assert.Equal(400m, zapotrzebowanie.Sum(z => z.IloscPotrzebna));

                    var symulacja = Application.OpenForms.OfType<Alrizo.GUI.Forms.Symulacja.SymulacjaWidok>().Single();
                    var elementy = Pole<GridView>(symulacja, "gridViewElementy");
                    int wiersz = Enumerable.Range(0, elementy.RowCount).Single(i => (string)elementy.GetRowCellValue(i, "Kod") == "BLACHA-2");
                    Assert.Equal(400m, elementy.GetRowCellValue(wiersz, "Normatyw"));
                    Assert.Equal(200m, elementy.GetRowCellValue(wiersz, "Magazyn"));
                    Assert.Equal(230m, elementy.GetRowCellValue(wiersz, "MagazynWszystkie"));
                    Assert.Equal(-200m, elementy.GetRowCellValue(wiersz, "Bilans"));
                    symulacja.Close();
                    plan.Close();
                    okno.Close();
                }
            });
        }
    }
}
