using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza.Ds;
using Alrizo.Tests.PlanIRaportowanie;
using AppTools;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.PrognozaGenerowanie
{
    /// <summary>
    /// The plan's supply ("Zaopatrzenie", A21): supplier orders for the materials the plan lacks, issued in the
    /// company database of the Subiekt GT stand-in.
    /// </summary>
    [Collection("OknaProgramu")]
    public class ZaopatrzenieTests
    {
        public ZaopatrzenieTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        /// <summary>
        /// 200 cabinets planned need 400 kg of the metal, of which the company's two warehouses hold 230; the
        /// plan's "Zaopatrzenie" issues the order (ZD) of the 170 kg lacking to the metal's default supplier in the company database, for the raw-materials warehouse.
        /// </summary>
        [Fact]
        public void PlanZMenuWystawiaZamowienieDostawcyNaBrakujacyMaterial()
        {
            GenerowanieZPlanuTests.NaStarcie(firma =>
            {
                GenerowanieZPlanuTests.SzafkaZBlachy();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
                    List<string> wystawione = null;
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
                        if (dialog is Alrizo.Baza.Forms.GenerowanieZamowien zamowienia)
                        {
                            Pole<SimpleButton>(zamowienia, "cmdGeneruj").PerformClick();
                            wystawione = zamowienia.WystawioneZamowienia;
                            // an error leaves the window open, as its message asks the user to look
                            if (zamowienia.Visible)
                                Pole<SimpleButton>(zamowienia, "cmdAnuluj").PerformClick();
                            return true;
                        }
                        return false;
                    }, () =>
                    {
                        Pole<SimpleButton>(plan, "cmdAdd").PerformClick();
                        Pole<CheckEdit>(plan, "checkEditCzyBilansStan").Checked = true;
                        Pole<CheckedListBoxControl>(plan, "checkedListBilansMag").CheckAll();
                        Pole<SimpleButton>(plan, "cmdWylicz").PerformClick();
                        Assert.Equal(170m, Pole<DsSkladniki>(plan, "dsWynik").Skladniki.Single(s => s.Kod == "BLACHA-2").Braki);
                        // the results' tab "Zapotrzebowanie", where the button is
                        var zakladki = Pole<DevExpress.XtraLayout.TabbedControlGroup>(plan, "tabbedControlGroupGridy");
                        zakladki.SelectedTabPage = Pole<DevExpress.XtraLayout.LayoutControlGroup>(plan, "layoutControlGroup2");
                        var zaopatrzenie = Pole<SimpleButton>(plan, "cmdZaopatrzenie");
                        var czas = DateTime.Now.AddSeconds(60);
                        while (!zaopatrzenie.Visible && DateTime.Now < czas)
                            Application.DoEvents();
                        zaopatrzenie.PerformClick();
                    });
                    Assert.NotNull(wystawione);
                    string numer = Assert.Single(wystawione);
                    var zd = Alrizo.Tests.Companies.FirmaSql.Dane(firma).Tabela("SELECT dok_Typ, mag_Symbol, kh_Symbol, tw_Symbol, ob_Ilosc FROM dok__Dokument "
                        + "JOIN sl_Magazyn ON mag_Id = dok_MagId JOIN kh__Kontrahent ON kh_Id = dok_OdbiorcaId JOIN dok_Pozycja ON ob_DokHanId = dok_Id JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_NrPelny = @n", "@n", numer);
                    var pozycja = Assert.Single(zd.Rows.Cast<System.Data.DataRow>());
                    Assert.Equal(15, Convert.ToInt32(pozycja["dok_Typ"]));
                    Assert.Equal("DOSTAWCA", pozycja["kh_Symbol"]);
                    // the program's raw-materials warehouse, the company's first
                    Assert.Equal("MAG", pozycja["mag_Symbol"]);
                    Assert.Equal("BLACHA-2", pozycja["tw_Symbol"]);
                    Assert.Equal(170m, Convert.ToDecimal(pozycja["ob_Ilosc"]));
                    plan.Close();
                    okno.Close();
                }
            });
        }
    }
}
