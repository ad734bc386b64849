using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.ListaZlecen;
using Alrizo.Tests.PlanIRaportowanie;
using Alrizo.Types;
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Xpo;
using Alrizo.Tests.PrognozaGenerowanie;
using Xunit;

namespace Alrizo.Tests.Uzytkownik
{
    /// <summary>
    /// What a user sees on the screens opened from the main window's menu, on a company database of the Subiekt GT
    /// stand-in: the rows and columns of their lists.
    /// </summary>
    [Collection("OknaProgramu")]
    public class EkranyZMenuTests
    {
        static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        /// <summary>
        /// The order list shows the columns its designer made visible, the order number and one column per
        /// department captioned with its symbol, and none made from the fields of its data source.
        /// </summary>
        [Fact]
        public void ListaZlecenPokazujeNumerIKolumneWydzialu()
        {
            ListaZlecenTests.NaNowejBazie((firma, baza) =>
            {
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    new XpoWydzialy(sesja, 1, "MON", "Montaż", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 1).Save();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia").PerformClick();
                    var lista = Assert.IsType<Alrizo.Zlecenia>(Assert.Single(okno.MdiChildren));
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    Assert.Equal(new[] { "Numer", "MON" }, widok.VisibleColumns.Select(c => c.Caption).ToArray());
                    lista.Close();
                    okno.Close();
                }
            }, okno => false);
        }

        /// <summary>A product added to the plan "Prognoza" with Dodaj appears in the plan's list of products.</summary>
        [Fact]
        public void PlanPokazujeDodanyProduktNaLiscie()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            NaFirmie.Uruchom("PlanLista", baza =>
            {
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var szafka = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    szafka.TypSkladnika = "P";
                    szafka.Save();
                }
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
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
                            ilosc.TxtIlosc.EditValue = 5m;
                            ilosc.AcceptButton.PerformClick();
                            return true;
                        }
                        return false;
                    }, () => Pole<SimpleButton>(plan, "cmdAdd").PerformClick());
                    var widok = (ColumnView)Pole<GridControl>(plan, "gridProd").MainView;
                    Assert.Equal(1, widok.DataRowCount);
                    Assert.Equal("SZAFKA", widok.GetRowCellValue(0, "Kod").ToString().Trim());
                    plan.Close();
                    okno.Close();
                }
            });
        }

        /// <summary>
        /// "Generuj" of the plan writes the generated order with the components of its product's variant, as the
        /// order window writes them, so that balancing and the reports find its material.
        /// </summary>
        [Fact]
        public void PlanGenerujeZlecenieZeSkladnikamiWariantu()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            GenerowanieZPlanuTests.NaStarcie(firma =>
            {
                GenerowanieZPlanuTests.SzafkaZBlachy();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
                    NaFirmie.ZOdpowiedziami(dialog =>
                    {
                        switch (dialog)
                        {
                            case Alrizo.GUI.Forms.WybSkladnik wybor:
                                wybor.gridTowView.FocusedRowHandle = wybor.gridTowView.LocateByValue("Kod", "SZAFKA");
                                Pole<SimpleButton>(wybor, "cmdOk").PerformClick();
                                return true;
                            case EditIl ilosc:
                                ilosc.TxtIlosc.EditValue = 5m;
                                ilosc.AcceptButton.PerformClick();
                                return true;
                            case Alrizo.GenZlec parametry:
                                Pole<LookUpEdit>(parametry, "lookUpEditKodOdbiorcy").EditValue = "ODBIORCA";
                                parametry.AcceptButton.PerformClick();
                                return true;
                            case Alrizo.GUI.Forms.EdycjaListSkladnikowView lista:
                                Pole<Button>(lista, "cmdOk").PerformClick();
                                return true;
                            case Alrizo.LogForm dziennik:
                                dziennik.cmdOk.PerformClick();
                                return true;
                        }
                        var tak = dialog.Controls.OfType<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.OfType<Control>())).OfType<Button>().FirstOrDefault(b => b.Text == "Yes");
                        tak?.PerformClick();
                        return tak != null;
                    }, () =>
                    {
                        Pole<SimpleButton>(plan, "cmdAdd").PerformClick();
                        Pole<SimpleButton>(plan, "cmdGeneruj").PerformClick();
                    });
                    plan.Close();
                    okno.Close();
                }
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var zlecenie = Assert.Single(sesja.Query<XpoZlecenia>().ToList());
                    Assert.Contains(zlecenie.Skladniki, s => s.Towar != null && s.Towar.Kod.Trim() == "BLACHA-2");
                }
            });
        }
    }
}
