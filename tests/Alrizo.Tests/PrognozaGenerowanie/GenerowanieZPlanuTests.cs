using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.PlanIRaportowanie;
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.PrognozaGenerowanie
{
    /// <summary>
    /// The plan "Prognoza" opened from the main menu on a company database of the Subiekt GT stand-in: production
    /// orders generated from the plan (A20), customer orders of the company taken into the plan (A22).
    /// </summary>
    [Collection("OknaProgramu")]
    public class GenerowanieZPlanuTests
    {
        public GenerowanieZPlanuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        static void Klik(object okno, string przycisk)
        {
            Pole<Button>(okno, przycisk).PerformClick();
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

        /// <summary>The company's cabinet a product of two sheets of its metal, as the product card keeps it.</summary>
        internal static void SzafkaZBlachy()
        {
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var szafka = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                var blacha = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "BLACHA-2")).Towar;
                szafka.TypSkladnika = "P";
                szafka.Save();
                blacha.TypSkladnika = "M";
                blacha.Save();
                new XpoSkladniki(sesja) { Skladnik = blacha, ParentWariant = szafka.DomyslnyWariant, Ilosc = 2 }.Save();
            }
        }

        /// <summary>
        /// Answers of the generation's dialogs: Yes to the program's questions, the order type and customer in
        /// GenZlec, OK to the list of products and to the log (whose text it keeps).
        /// </summary>
        static Func<Form, bool> OdpowiedziGenerowania(string typ, string odbiorca, List<string> log)
        {
            return dialog =>
            {
                if (dialog is Alrizo.GenZlec parametry)
                {
                    Pole<ImageComboBoxEdit>(parametry, "cmbTypZlecenia").EditValue = typ == "P" ? 0 : 1;
                    Pole<LookUpEdit>(parametry, "lookUpEditKodOdbiorcy").EditValue = odbiorca;
                    parametry.AcceptButton.PerformClick();
                    return true;
                }
                if (dialog is Alrizo.GUI.Forms.EdycjaListSkladnikowView lista)
                {
                    Klik(lista, "cmdOk");
                    return true;
                }
                if (dialog is Alrizo.LogForm dziennik)
                {
                    log.Add(dziennik.Log);
                    dziennik.cmdOk.PerformClick();
                    // its OK must close it (a window left open is closed here, so that the test fails rather than waits)
                    if (dziennik.Visible)
                    {
                        log.Add("OK nie zamknął okna");
                        dziennik.DialogResult = DialogResult.Cancel;
                    }
                    return true;
                }
                var tak = Przyciski(dialog).FirstOrDefault(b => b.Text == "Yes");
                if (tak == null)
                    return false;
                tak.PerformClick();
                return true;
            };
        }

        /// <summary>The order list opened from the menu Zlecenia: number, customer and planned quantity of its orders.</summary>
        static List<Tuple<string, string, decimal>> ListaZlecen(MainForm okno)
        {
            var pozycja = okno.MenuGlowne.Manager.Items.OfType<DevExpress.XtraBars.BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia");
            pozycja.PerformClick();
            var lista = okno.MdiChildren.OfType<Alrizo.Zlecenia>().Single();
            var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
            var wynik = Enumerable.Range(0, widok.DataRowCount)
                .Select(i => Tuple.Create(Convert.ToString(widok.GetRowCellValue(i, "Numer")), Convert.ToString(widok.GetRowCellValue(i, "KodOdbiorcy")),
                    Convert.ToDecimal(widok.GetRowCellValue(i, "IloscPlan"))))
                .ToList();
            lista.Close();
            return wynik;
        }

        /// <summary>
        /// Runs on a new program database started as the program starts (Db.Init, Db.Login through the Subiekt GT
        /// connector on a new company database, Db.Open, Db.InitData), its first-start questions accepted.
        /// </summary>
        internal static void NaStarcie(System.Action<string> akcja)
        {
            bool start = true;
            Alrizo.Tests.ListaZlecen.ListaZlecenTests.NaNowejBazie((firma, baza) =>
            {
                start = false;
                // as App.Start goes on after Db.Open
                Alrizo.Baza.Db.InitData();
                akcja(firma);
            }, okno => !start);
        }

        /// <summary>
        /// A20: the cabinet planned (5 pieces) and "Generuj zlecenia" of the plan, for the company's customer chosen
        /// in the generation's dialog: the order is saved for that customer and appears in the order list.
        /// </summary>
        [Fact]
        public void PlanZMenuGenerujeZleceniaWidoczneNaLiscieZlecen()
        {
            NaStarcie(firma =>
            {
                SzafkaZBlachy();
                var log = new List<string>();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
                    var generowanie = OdpowiedziGenerowania("P", "ODBIORCA", log);
                    NaFirmie.ZOdpowiedziami(dialog =>
                    {
                        if (dialog is Alrizo.GUI.Forms.WybSkladnik wybor)
                        {
                            wybor.gridTowView.FocusedRowHandle = wybor.gridTowView.LocateByValue("Kod", "SZAFKA");
                            Klik(wybor, "cmdOk");
                            return true;
                        }
                        if (dialog is EditIl ilosc)
                        {
                            ilosc.TxtIlosc.EditValue = 5m;
                            ilosc.AcceptButton.PerformClick();
                            return true;
                        }
                        return generowanie(dialog);
                    }, () =>
                    {
                        Klik(plan, "cmdAdd");
                        Klik(plan, "cmdGeneruj");
                    });
                    Assert.Contains("Produkt : SZAFKA", Assert.Single(log));
                    Assert.Contains("Zapisałem", log[0]);

                    string numer;
                    using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    {
                        var zlecenie = Assert.Single(sesja.Query<XpoZlecenia>().ToList());
                        Assert.Equal("SZAFKA", zlecenie.ProduktGlowny.Kod.Trim());
                        numer = zlecenie.Numer;
                    }
                    Assert.Equal(new[] { Tuple.Create(numer, "ODBIORCA", 5m) }, ListaZlecen(okno));
                    plan.Close();
                    okno.Close();
                }
            });
        }

        /// <summary>
        /// A22: the company's customer order (a ZK of its customer, saved through the automation of Subiekt GT) for 3
        /// cabinets, picked in the plan's "Dodaj z zamówień": the plan takes the cabinets with the order's number on
        /// its date of realisation, and "Generuj zlecenia" gives the production order of 3 cabinets.
        /// </summary>
        [Fact]
        public void PlanZMenuBierzeZamowienieOdbiorcyIGenerujeZNiegoZlecenie()
        {
            NaStarcie(firma =>
            {
                SzafkaZBlachy();
                var termin = DateTime.Now.Date.AddDays(5);
                dynamic subiekt = new InsERT.GT
                {
                    Produkt = InsERT.ProduktEnum.gtaProduktSubiekt, Serwer = Alrizo.Tests.SqlServer.SerwerSql.Serwer, Baza = firma,
                    Autentykacja = InsERT.AutentykacjaEnum.gtaAutentykacjaMieszana, Uzytkownik = "alrizo", UzytkownikHaslo = "alrizo", Operator = "Szef", OperatorHaslo = ""
                }.Uruchom(0, 4);
                var zk = subiekt.SuDokumentyManager.DodajZK();
                zk.KontrahentId = subiekt.Kontrahenci.Wczytaj("ODBIORCA").Identyfikator;
                zk.TerminRealizacji = termin;
                zk.StatusDokumentu = (int)InsERT.SubiektDokumentStatusEnum.gtaSubiektDokumentStatusZamNiezr;
                zk.Pozycje.Dodaj("SZAFKA").IloscJm = 3m;
                zk.Zapisz();
                string numerZk = zk.NumerPelny;

                var log = new List<string>();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var plan = NaFirmie.Otworz<Alrizo.GUI.Forms.Prognoza>(okno, "Alrizo.GUI.Forms.Prognoza");
                    var generowanie = OdpowiedziGenerowania("P", "ODBIORCA", log);
                    NaFirmie.ZOdpowiedziami(dialog =>
                    {
                        if (dialog is Alrizo.GUI.Forms.Zamowienia.ZamowieniaView zamowienia)
                        {
                            var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(zamowienia, "gridViewZamowienia");
                            int wiersz = Enumerable.Range(0, widok.RowCount).Single(i => (string)widok.GetRowCellValue(i, "Numer") == numerZk);
                            widok.FocusedRowHandle = wiersz;
                            widok.SelectRow(wiersz);
                            Klik(zamowienia, "cmdWybierz");
                            return true;
                        }
                        return generowanie(dialog);
                    }, () =>
                    {
                        Klik(plan, "cmdDodajZZamowien");
                        var pozycja = Pole<Alrizo.Baza.Ds.DsSkladniki>(plan, "dsProd").Skladniki.Single();
                        Assert.Equal("SZAFKA", pozycja.Kod);
                        Assert.Equal(3m, pozycja.Ilosc);
                        Assert.Equal(termin, (DateTime)pozycja["DataPlanu"]);
                        Assert.Equal(numerZk + ";;", pozycja.Zamowienia);
                        Klik(plan, "cmdGeneruj");
                    });
                    Assert.Contains("Zapisałem", Assert.Single(log));

                    var zlecenie = Assert.Single(ListaZlecen(okno));
                    Assert.Equal("ODBIORCA", zlecenie.Item2);
                    Assert.Equal(3m, zlecenie.Item3);
                    plan.Close();
                    okno.Close();
                }
            });
        }
    }
}
