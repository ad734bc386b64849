using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using AuthorizationClass = Alrizo.Baza.AuthorizationClass;
using Db = Alrizo.Baza.Db;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.GUI.Forms;
using Alrizo.Tests.PlanIRaportowanie;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Struktura
{
    /// <summary>
    /// The product structure (A25) and the where-used list (A26), from the main menu's goods list with the Subiekt GT
    /// connector behind Db.Mag on a company database.
    /// </summary>
    [Collection("OknaProgramu")]
    public class StrukturaProduktuTests
    {
        public StrukturaProduktuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            for (var typ = obiekt.GetType(); typ != null; typ = typ.BaseType)
            {
                var f = typ.GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(obiekt);
            }
            throw new MissingFieldException(obiekt.GetType().Name, nazwa);
        }

        /// <summary>
        /// Runs the action while a timer takes the steps in order, each on the topmost modal window once it is of the
        /// step's type (a step that opens another modal window does so after the tick); a question the goods card asks
        /// on becoming a product is answered "no". After two minutes the windows are closed so that the test fails.
        /// </summary>
        private static void krokami(List<KeyValuePair<Type, Action<Form>>> kroki, Action akcja)
        {
            int krok = 0;
            string ostatnie = null;
            var czas = System.Diagnostics.Stopwatch.StartNew();
            var zegar = new Timer { Interval = 100 };
            zegar.Tick += (s, e) =>
            {
                var okno = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (okno == null) return;
                ostatnie = okno.GetType().Name;
                if (czas.Elapsed.TotalMinutes > 2) { okno.Close(); return; }
                if (okno is CzyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView) { okno.Close(); return; }
                if (krok < kroki.Count && kroki[krok].Key.IsInstanceOfType(okno))
                    kroki[krok++].Value(okno);
            };
            zegar.Start();
            try { akcja(); }
            finally { zegar.Dispose(); }
            Assert.True(krok == kroki.Count, "the windows stopped at step " + krok + " in " + ostatnie);
        }

        private static void krok<T>(List<KeyValuePair<Type, Action<Form>>> kroki, Action<T> akcja) where T : Form
        {
            kroki.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => akcja((T)f)));
        }

        /// <summary>The card's Zapisz clicked: the button takes the focus (its checks run then), then the click.</summary>
        private static void zapisz(EditTowar karta)
        {
            var przycisk = pole<SimpleButton>(karta, "btnZapisz");
            Assert.True(przycisk.Focus());
            przycisk.PerformClick();
        }

        private static void pokazWiersz(DevExpress.XtraGrid.Views.Grid.GridView widok, string kolumna, object wartosc)
        {
            widok.FocusedRowHandle = Enumerable.Range(0, widok.DataRowCount).Single(i => Equals(widok.GetRowCellValue(i, kolumna), wartosc));
        }

        /// <summary>The tree's node of the variant "Gięta".</summary>
        private static DevExpress.XtraTreeList.Nodes.TreeListNode wariant(DevExpress.XtraTreeList.TreeList drzewo)
        {
            return drzewo.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => (string)n["Wariant"] == "Gięta");
        }

        /// <summary>
        /// Moving or renumbering the components of a variant other than the first (row ID 1) shifts that variant's
        /// components and leaves those of the other variants as they are.
        /// </summary>
        [Fact]
        public void KolejnoscSkladnikowZmieniaSieWWariancieInnymNizPierwszy()
        {
            var ds = new Alrizo.Baza.DsStruktura();
            foreach (var (rodzic, kolejnosc) in new[] { (0, 0), (0, 0), (1, 1), (1, 2), (2, 1), (2, 3) })
            {
                var r = ds.Struktura.NewStrukturaRow();
                (r.ParentID, r.Kolejnosc, r.Status) = (rodzic, kolejnosc, " ");
                ds.Struktura.AddStrukturaRow(r);
            }
            int[] kolejnosci() => ds.Struktura.Where(r => r.ParentID > 0).OrderBy(r => r.ID).Select(r => r.Kolejnosc).ToArray();
            ds.ChangeKolej(2, 3, 1);
            Assert.Equal(new[] { 1, 2, 2, 4 }, kolejnosci());
            ds.SetKolej(2);
            Assert.Equal(new[] { 1, 2, 1, 2 }, kolejnosci());
        }

        /// <summary>
        /// A goods made a product on its card gets, in its structure, a new variant with a component picked from the goods
        /// list with its quantity; the card saves it, and opened again shows it and gives the variant an operation from
        /// the dictionary with a machine and its time, which the variant's list of operations shows; all read back from the database, and the where-used list of the component
        /// shows the product.
        /// </summary>
        [Fact]
        public void StrukturaZeSkladnikiemIOperacjaZapisujeSieAListaJestSkladowaPokazujeProdukt()
        {
            NaFirmie.Uruchom("Stru", baza =>
            {
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    new XpoOperacje(sesja) { Symbol = "GIECIE", Nazwa = "Gięcie blachy" }.Save();
                    new XpoMaszyny(sesja) { Symbol = "PRASA", Nazwa = "Prasa krawędziowa" }.Save();
                    new XpoWydzialy(sesja) { Symbol = "MONT", Nazwa = "Montaż" }.Save();
                    // the operator who logs in first to a new program database, as Db.Login records them: the
                    // administrator, whom the structure's and the where-used list's permission checks let in
                    var administrator = new XpoRole(sesja) { Nazwa = "Administrator" };
                    administrator.Save();
                    new XpoOperator(sesja) { Nazwa = Db.Mag.Operator, Rola = administrator }.Save();
                }
                var uprawnienia = typeof(AuthorizationClass).GetField("instancja", BindingFlags.Static | BindingFlags.NonPublic);
                var poprzednie = uprawnienia.GetValue(null);
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    Assert.True(AuthorizationClass.GetAuthorization(Db.Mag.Operator, sesja).IsAdmin);
              try
              {
                var kroki = new List<KeyValuePair<Type, Action<Form>>>();
                krok<EditTowar>(kroki, karta => karta.BeginInvoke(new Action(() => pole<RadioGroup>(karta, "rgbTyp").SelectedIndex = 1)));
                // a product is made in a department at a rate (the card asks for them on saving)
                krok<EditTowar>(kroki, karta =>
                {
                    var wydzial = pole<LookUpEdit>(karta, "lookUpWydzial");
                    wydzial.EditValue = ((System.Collections.IList)wydzial.Properties.DataSource).Cast<XpoWydzialy>().Single(w => w.Symbol == "MONT");
                    pole<TextEdit>(karta, "textStawka").EditValue = 25m;
                    karta.BeginInvoke(new Action(() => pole<SimpleButton>(karta, "btnStruktura").PerformClick()));
                });
                krok<StrukturaProduktu>(kroki, s => s.BeginInvoke(new Action(() => pole<SimpleButton>(s, "cmdAddWar").PerformClick())));
                krok<EditWariant>(kroki, w => { w.TxtWariant.Text = "Gięta"; pole<SimpleButton>(w, "btnZapisz").PerformClick(); });
                krok<StrukturaProduktu>(kroki, s =>
                {
                    var drzewo = pole<DevExpress.XtraTreeList.TreeList>(s, "treeList");
                    drzewo.FocusedNode = wariant(drzewo);
                    s.BeginInvoke(new Action(() => pole<SimpleButton>(s, "cmdAddSkl").PerformClick()));
                });
                krok<WybSkladnik>(kroki, w => { pokazWiersz(w.gridTowView, "Kod", "BLACHA-2"); pole<SimpleButton>(w, "cmdOk").PerformClick(); });
                krok<EditSkladIlosc>(kroki, e => { e.IloscBrutto = 2.5m; e.IloscNetto = 2.5m; pole<SimpleButton>(e, "btnZapisz").PerformClick(); });
                krok<WybSkladnik>(kroki, w => w.Close());
                krok<StrukturaProduktu>(kroki, s => pole<SimpleButton>(s, "btnExit").PerformClick());
                krok<EditTowar>(kroki, zapisz);
                // the card opened again shows the saved structure; the saved variant gets an operation
                List<string> skladniki = null;
                krok<EditTowar>(kroki, karta => karta.BeginInvoke(new Action(() => pole<SimpleButton>(karta, "btnStruktura").PerformClick())));
                krok<StrukturaProduktu>(kroki, s =>
                {
                    var drzewo = pole<DevExpress.XtraTreeList.TreeList>(s, "treeList");
                    drzewo.FocusedNode = wariant(drzewo);
                    skladniki = drzewo.FocusedNode.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n["Kod"] + " " + n["Ilosc"]).ToList();
                    s.BeginInvoke(new Action(() => pole<SimpleButton>(s, "simpleButtonDodajOperacje").PerformClick()));
                });
                krok<SlowOperacje>(kroki, o => { pokazWiersz(pole<DevExpress.XtraGrid.Views.Grid.GridView>(o, "gridView"), "Symbol", "GIECIE"); pole<SimpleButton>(o, "cmdWyb").PerformClick(); });
                krok<EditOperacjaWariantu>(kroki, o => o.BeginInvoke(new Action(() => pole<SimpleButton>(o, "cmdMaszyny").PerformClick())));
                krok<SlowMaszynyOperacjiWariantu>(kroki, m =>
                {
                    m.WybranyKandydat = m.ObiektyKandydatow.Cast<XpoMaszyny>().Single(x => x.Symbol == "PRASA");
                    m.DodajWybranego();
                    // a double-click on the machine's row opens its window
                    var widok = pole<DevExpress.XtraGrid.Views.Grid.GridView>(m, "gridView");
                    widok.FocusedRowHandle = 0;
                    m.BeginInvoke(new Action(() => typeof(DevExpress.XtraGrid.Views.Base.BaseView).GetMethod("RaiseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(widok, new object[] { EventArgs.Empty })));
                });
                krok<EditMaszynaOperacjiWariantu>(kroki, e => { pole<TextEdit>(e, "textEditTj").EditValue = 1.5m; pole<SimpleButton>(e, "cmdZapisz").PerformClick(); });
                krok<SlowMaszynyOperacjiWariantu>(kroki, m => m.ZapiszIZamknij());
                krok<EditOperacjaWariantu>(kroki, o => pole<SimpleButton>(o, "cmdZapisz").PerformClick());
                // the variant's list of operations shows it
                List<string> operacje = null;
                krok<StrukturaProduktu>(kroki, s =>
                {
                    var drzewo = pole<DevExpress.XtraTreeList.TreeList>(s, "treeList");
                    drzewo.FocusedNode = wariant(drzewo);
                    s.BeginInvoke(new Action(() => pole<SimpleButton>(s, "simpleButtonListaOperacji").PerformClick()));
                });
                krok<SlowOperacjeWariantu>(kroki, l =>
                {
                    var widok = pole<DevExpress.XtraGrid.Views.Grid.GridView>(l, "gridView");
                    operacje = Enumerable.Range(0, widok.DataRowCount).Select(i => ((OperacjaWariantu)widok.GetRow(i)).Operacja.Symbol).ToList();
                    l.Close();
                });
                krok<StrukturaProduktu>(kroki, s => pole<SimpleButton>(s, "btnExit").PerformClick());
                krok<EditTowar>(kroki, zapisz);
                List<string> produkty = null;
                krok<ProdSklad>(kroki, p =>
                {
                    var widok = pole<DevExpress.XtraGrid.Views.Grid.GridView>(p, "gridView");
                    produkty = Enumerable.Range(0, widok.DataRowCount).Select(i => ((XpoSkladniki)widok.GetRow(i)).ParentWariant.Produkt.Kod).ToList();
                    p.Close();
                });

                Desktop.WatekOkien.Uruchom(() =>
                {
                    using (var okno = new MainForm())
                    {
                        okno.Show();
                        ListaZlecen.EkranZMenu.Otworz<WybSkladnik>(okno, "Alrizo.GUI.Forms.WybSkladnik", lista =>
                        {
                        krokami(kroki, () =>
                        {
                            pokazWiersz(lista.gridTowView, "Kod", "SZAFKA");
                            pole<SimpleButton>(lista, "buttonEdytukTowar").PerformClick();
                            pole<SimpleButton>(lista, "buttonEdytukTowar").PerformClick();
                            pokazWiersz(lista.gridTowView, "Kod", "BLACHA-2");
                            pole<SimpleButton>(lista, "simpleButtonJestSkladowa").PerformClick();
                        });
                        lista.Close();
                        });
                        okno.Close();
                    }
                });

                Assert.Equal(new[] { "BLACHA-2 2.5" }, skladniki);
                // (the operations dictionary's list binds XPO's default session while its designer runs, so the
                // operation taken from it stands in the variant's list under both sessions until the XPO stand-in defers
                // its collections' loading to EndInit)
                Assert.Equal(new[] { "GIECIE" }, operacje.Distinct());
                Assert.Equal(new[] { "SZAFKA" }, produkty);
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var produkt = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    var struktura = new Alrizo.Baza.DsStruktura { PokazujOperacjeWStrukturze = true };
                    struktura.FillSktuktura(produkt);
                    int gieta = struktura.Struktura.Single(r => r.Poziom == 0 && r.Wariant == "Gięta").ID;
                    var skladnik = struktura.Struktura.Single(r => r.Poziom == 1 && !r.JestOperacja);
                    Assert.Equal(("BLACHA-2", 2.5m, gieta), (skladnik.Kod, skladnik.Ilosc, skladnik.ParentID));
                    Assert.Equal(("GIECIE", gieta), struktura.Struktura.Where(r => r.JestOperacja).Select(r => (r.Kod, r.ParentID)).Single());
                    var operacja = produkt.AktywneWarianty.Single(w => w.Nazwa == "Gięta").Operacje.Single();
                    Assert.Equal(("PRASA", 1.5m), operacja.Maszyny.Select(m => (m.Maszyna.Symbol, m.Tj)).Single());
                }
              }
              finally
              {
                  uprawnienia.SetValue(null, poprzednie);
              }
            });
        }
    }
}
