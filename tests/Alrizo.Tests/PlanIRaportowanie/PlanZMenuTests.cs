using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Tabele;
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.PlanIRaportowanie
{
    /// <summary>
    /// The plan "Prognoza" (A19) opened from the main menu on a company database of the Subiekt GT stand-in.
    /// </summary>
    [Collection("OknaProgramu")]
    public class PlanZMenuTests
    {
        public PlanZMenuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        /// <summary>
        /// The company's cabinet, made a product of two sheets of its metal in the program, is added to the plan
        /// as a user adds it (its pick list, then its quantity); the analysis gives the metal's need with the
        /// company's stock of it, and the plan is saved under the name the user gives.
        /// </summary>
        [Fact]
        public void PlanZMenuDodajeProduktFirmyWyliczaMaterialIZapisujePlan()
        {
            NaFirmie.Uruchom("Plan", baza =>
            {
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var szafka = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    var blacha = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "BLACHA-2")).Towar;
                    szafka.TypSkladnika = "P";
                    szafka.Save();
                    new XpoSkladniki(sesja) { Skladnik = blacha, ParentWariant = szafka.DomyslnyWariant, Ilosc = 2 }.Save();
                }

                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");

                    NaFirmie.ZOdpowiedziami(dialog =>
                    {
                        if (dialog is Alrizo.GUI.Forms.WybSkladnik lista)
                        {
                            lista.gridTowView.FocusedRowHandle = lista.gridTowView.LocateByValue("Kod", "SZAFKA");
                            pole<SimpleButton>(lista, "cmdOk").PerformClick();
                            return true;
                        }
                        if (dialog is EditIl ilosc)
                        {
                            ilosc.TxtIlosc.EditValue = 5m;
                            ilosc.AcceptButton.PerformClick();
                            return true;
                        }
                        if (dialog is EditNazwa nazwa)
                        {
                            nazwa.TextEdit.EditValue = "Plan styczeń";
                            nazwa.AcceptButton.PerformClick();
                            return true;
                        }
                        return false;
                    }, () =>
                    {
                        pole<SimpleButton>(plan, "cmdAdd").PerformClick();
                        Assert.Equal("SZAFKA", pole<DsSkladniki>(plan, "dsProd").Skladniki.Single().Kod);

                        // the balance against the stocks of the company's two warehouses
                        pole<CheckEdit>(plan, "checkEditCzyBilansStan").Checked = true;
                        var magazyny = pole<CheckedListBoxControl>(plan, "checkedListBilansMag");
                        Assert.Equal(2, magazyny.Items.Count);
                        magazyny.CheckAll();
                        pole<SimpleButton>(plan, "cmdWylicz").PerformClick();
                        var metal = pole<DsSkladniki>(plan, "dsWynik").Skladniki.Single(s => s.Kod == "BLACHA-2");
                        Assert.Equal(10m, metal.Ilosc);
                        Assert.Equal(230m, metal.StanCalkowity);

                        pole<SimpleButton>(plan, "cmdPlanZapisz").PerformClick();
                    });

                    using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    {
                        var zapisany = sesja.Query<XpoPlanyNag>().Single();
                        Assert.Equal("Plan styczeń", zapisany.Nazwa);
                    }
                    plan.Close();
                    okno.Close();
                }
            });
        }
    }
}
