using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using Alrizo.Tests.PrognozaGenerowanie;
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.PlanIRaportowanie
{
    /// <summary>The plan's "Analizuj" on a Subiekt GT company after an order was balanced (its reservation a ZK of the company).</summary>
    [Collection("OknaProgramu")]
    public class AnalizaPoBilansowaniuTests
    {
        public AnalizaPoBilansowaniuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
        }

        static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        /// <summary>
        /// An order of the cabinet added in the order list and balanced ("Właściwe bilansowanie" reserves its metal on a ZK
        /// of the company), then 5 cabinets analysed in the plan: the analysis gives the metal's 10 kg and no error.
        /// </summary>
        [Fact]
        public void AnalizujPoBilansowaniu_DajeAnalizeBezBledu()
        {
            GenerowanieZPlanuTests.NaStarcie(firma =>
            {
                GenerowanieZPlanuTests.SzafkaZBlachy();
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var szafka = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    szafka.Wydzial = new XpoWydzialy(sesja, 1, "MON", "Montaż", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 1);
                    szafka.Save();
                }
                string blad = null;
                decimal? blacha = null;
                MyMsgBox.CzyWyswietlac = true;
                try
                {
                    using (var okno = new MainForm())
                    {
                        okno.Show();
                        NaFirmie.ZOdpowiedziami(dialog =>
                        {
                            if (dialog is EditZlecenie edycja)
                            {
                                var produkty = Pole<ComboBoxEdit>(edycja, "cmbProdukt");
                                produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                                Pole<Button>(edycja, "cmdZapisz").PerformClick();
                                return true;
                            }
                            if (dialog is Alrizo.Baza.Forms.ListaBrakowView braki)
                            {
                                Pole<Button>(braki, "cmdExit").PerformClick();
                                return true;
                            }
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
                            // "Czy wykonać bilansowanie zlecenia ...?": yes
                            if (dialog.GetType().Name == "MessageBoxForm")
                            {
                                dialog.DialogResult = DialogResult.Yes;
                                return true;
                            }
                            if (dialog is FmUwaga uwaga)
                            {
                                blad = uwaga.Komunikat + "\n" + uwaga.Raport;
                                dialog.DialogResult = DialogResult.OK;
                                return true;
                            }
                            return false;
                        }, () =>
                        {
                            var lista = NaFirmie.Otworz<Alrizo.Zlecenia>(okno, "Alrizo.Zlecenia");
                            Pole<Button>(lista, "cmdAdd").PerformClick();
                            var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                            var zlecenie = Pole<Session>(lista, "sesja").GetObjectByKey<XpoZlecenia>(Convert.ToInt32(widok.GetRowCellValue(0, "OID")));
                            lista.GetType().GetField("wybraneZlecenieGlowne", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenie);
                            lista.GetType().GetMethod("wykonajBilansowanieWlasciwe", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                            lista.Close();
                            Assert.True(blad == null, blad);
                            var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
                            Pole<SimpleButton>(plan, "cmdAdd").PerformClick();
                            Pole<SimpleButton>(plan, "cmdWylicz").PerformClick();
                            blacha = Pole<DsSkladniki>(plan, "dsWynik").Skladniki.Single(s => s.Kod == "BLACHA-2").Ilosc;
                            plan.Close();
                        });
                        okno.Close();
                    }
                }
                finally
                {
                    MyMsgBox.CzyWyswietlac = false;
                }
                // the order's reservation: a ZK of the company
                Assert.Equal(1, Convert.ToInt32(Alrizo.Tests.SqlServer.SerwerSql.Wykonaj(firma, "SELECT COUNT(*) FROM dok__Dokument WHERE dok_Typ = 16")));
                Assert.True(blad == null, blad);
                Assert.Equal(10m, blacha);
            });
        }
    }
}
