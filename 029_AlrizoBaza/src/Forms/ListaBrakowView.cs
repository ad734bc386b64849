/*
 * Builds a per-component stock balance list and shows it in a grid with warehouse and unit detail
 * levels, plus a tree for a single order's structure. Each constructor stores one source (orders,
 * an order, a production order, document lines or ready-made states), shows a wait message, builds
 * the controls and calls InitData. InitData takes the first non-empty source in a fixed order,
 * turns it into StanSkladnikaRozszerzony objects and has StanySerwis.PrzeliczStany recalculate
 * them against WybraneMagazyny. PobierzZrodloDanych then applies the checkbox filters and rebinds.
 * Load switches on the shortages filter, and Ctrl+V appends goods by code through Dodaj.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using Alrizo.Baza.Core;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Modele.Towary;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using Alrizo.Types.Modele.Stany;
using static Alrizo.Baza.Tabele.XpoKonfiguracja;

namespace Alrizo.Baza.Forms
{
    public partial class ListaBrakowView : XtraForm
    {
        private bool czyProdukty = false;
        /// <summary>
        /// Set only at the end of ListaBrakow_Load; until then checkTylkoMaterialy_CheckedChanged
        /// does not re-filter, because constructors change that box before any data exists.
        /// </summary>
        private bool ekranZaladowany = false;

        private String filtrBilansu = "";
        private String filtrBrakow = "";
        private ArrayList listaZawDok;
        private ArrayList listaZlecen;
        /// <summary>
        /// Default ids of the semi-product and raw-material warehouses; the ZawDok[] constructor
        /// replaces them only with positive arguments.
        /// </summary>
        private int magPPId = Param.GetMagId(RodzajMagazynu.PółProdukty);
        private int magSurId = Param.GetMagId(RodzajMagazynu.Surowce);
        private bool tylkoBraki;
        private List<int> wybraneMagazyny;

        private ZawDok[] zawDok;
        private XpoZlecenia zlecenie;
        private XpoZleceniaProdukcyjne zlecprod;

        private Dictionary<int, string> _ostatnieOperacje;
        private Session _session;

        /// <summary>
        /// Lazily opens a new session on first read. InitData may replace it with the session of
        /// the loaded order, so later code (Ctrl+V lookups, Dodaj, saving the config on close) runs
        /// in that session.
        /// </summary>
        private Session session
        {
            get
            {
                if (_session == null)
                    _session = FabrykaSesjiXpo.PobierzNowaSesje();
                return _session;
            }
            set
            {
                _session = value;
            }
        }

        /// <summary>
        ///     Całkowicie przeliczone stany dla tabeli.
        /// </summary>
        private List<StanSkladnikaRozszerzony> stanyTowarow = new List<StanSkladnikaRozszerzony>();
        /// <summary>
        /// Przeliczać stany w konstruktorze formatki.
        /// </summary>
        private bool czyPrzeliczacInicjalnieStany = true;


        /// <summary>
        /// Przekazywania struktura zlecenia na potrzeby zakładki drzewa do wyświetlania stanów.
        /// </summary>
        private List<ElementStrukturyZlecenia> strukturaZlecenia = new List<ElementStrukturyZlecenia>();


        /// <summary>
        /// argSklad must not be null, since its Length is read first. The elements are copied into
        /// a new array, so later replacing slots in the caller's array does not change this form's
        /// source.
        /// </summary>
        public ListaBrakowView(ZawDok[] argSklad, int argMagSurId, int argMagPPId)
        {
            zawDok = new ZawDok[argSklad.Length];
            argSklad.CopyTo(zawDok, 0);
            if (argMagSurId > 0) magSurId = argMagSurId;
            if (argMagPPId > 0) magPPId = argMagPPId;
            // Paired with the parameterless MyMsgBox.Wait() call at the end of ListaBrakow_Load.
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();

            // Set after InitializeComponent, so the designer values are laid out first and then
            // scaled by DPI.
            AutoScaleMode = AutoScaleMode.Dpi;
           
            InitData();
        }

       

        public ListaBrakowView(ArrayList argListaZlecen, bool argCzyProdukty)
        {
            czyProdukty = argCzyProdukty;
            listaZlecen = argListaZlecen;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();

            AutoScaleMode = AutoScaleMode.Dpi;

            // Set before InitData so its final PobierzZrodloDanych call already uses this filter.
            // The CheckedChanged handler does nothing yet because ekranZaladowany is still false.
            checkTylkoMaterialy.Checked = !argCzyProdukty;
            InitData();
        }

        public ListaBrakowView(XpoZleceniaProdukcyjne argZlec)
        {
            zlecprod = argZlec;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();

            AutoScaleMode = AutoScaleMode.Dpi;

            InitData();
        }

        public ListaBrakowView(XpoZlecenia argZlec)
        {
            zlecenie = argZlec;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();

            AutoScaleMode = AutoScaleMode.Dpi;

            InitData();
        }

        public ListaBrakowView(ArrayList argListaZlecen)
        {
            listaZlecen = argListaZlecen;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();

            AutoScaleMode = AutoScaleMode.Dpi;

            InitData();
        }


        /// <summary>
        /// The given states are copied into a new list and become the first-priority source in
        /// InitData. With czyPrzeliczacStany false they are shown exactly as passed. zlec is used
        /// only for the print header and the order-generation dialog, unless stany is empty; then
        /// InitData loads zlec's components.
        /// </summary>
        public ListaBrakowView(IList<StanSkladnikaRozszerzony> stany, bool argCzyProdukty = false, bool czyPrzeliczacStany = true, XpoZlecenia zlec = null)
        {
            czyPrzeliczacInicjalnieStany = czyPrzeliczacStany;
            if (zlec != null)
            {
                zlecenie = zlec;
            }
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();

            AutoScaleMode = AutoScaleMode.Dpi;

            checkTylkoMaterialy.Checked = !argCzyProdukty;

            stanyTowarow = new List<StanSkladnikaRozszerzony>();
            stanyTowarow.AddRange(stany);

            InitData();
        }

        /// <summary>
        /// With no source every InitData branch is skipped, so the grid starts empty and is filled
        /// only through Ctrl+V.
        /// </summary>
        public ListaBrakowView()
        {
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();

            AutoScaleMode = AutoScaleMode.Dpi;

            stanyTowarow = new List<StanSkladnikaRozszerzony>();
            InitData();
        }

        /// <summary>
        /// Cached after the first read. Entries that fail Int32.TryParse are skipped, and
        /// surrounding spaces are accepted. For example, "3, x,5" gives [3, 5], after which the
        /// raw-material and semi-product warehouse ids are appended if they are not already
        /// present.
        /// </summary>
        private List<int> WybraneMagazyny
        {
            get
            {
                if (wybraneMagazyny == null)
                {
                    var magList = new List<int>();
                    var kscfg = KonfigAplikacjiGlobalny.PobierzKonfig();
                    string[] magConfig = kscfg.ListaMagazynowBilansu.Split(',');
                    foreach (string m in magConfig)
                    {
                        int id = 0;
                        if (Int32.TryParse(m, out id))
                            magList.Add(id);
                    }
                    int mag = Param.GetMagId(RodzajMagazynu.Surowce);
                    if (!magList.Contains(mag))
                        magList.Add(mag);
                    mag = Param.GetMagId(RodzajMagazynu.PółProdukty);
                    if (!magList.Contains(mag))
                        magList.Add(mag);

                    wybraneMagazyny = magList;
                }

                return wybraneMagazyny;
            }
            set
            {
                wybraneMagazyny = value;
            }

        }

        public XpoZlecenia Zlecenie
        {
            get { return zlecenie; }
            set { zlecenie = value; }
        }

        public XpoZleceniaProdukcyjne Zlecprod
        {
            get { return zlecprod; }
            set { zlecprod = value; }
        }

        /// <summary>
        /// Pobiera informację czy przy pobieraniu informacji o zamówieniach ma brać pod uwagę zamówienia K ZK i ZD ?
        /// </summary>
        private bool PobierajInformacjeOZamowieniach  => checkEditPobierajInformacjeOZamowieniach.Checked;

        /// <summary>
        /// Filters from checked boxes combine with AND. The LINQ query is deferred: it reads
        /// stanyTowarow whenever it is enumerated, but the set of filters is fixed when the query
        /// is built. The same sequence is bound to the grid and returned.
        /// </summary>
        public IEnumerable<StanSkladnikaRozszerzony> PobierzZrodloDanych()
        {
           

            var wynik = stanyTowarow.AsEnumerable();
            if (checkTylkoMaterialy.Checked)
            {
                wynik = wynik.Where(z => z.Typ == "M");
            }

            if (checkTylkoBraki.Checked)
            {
                // This flag must agree with ListaBrakow_Load, which rebinds colBraki to
                // BrakiCalkowite under the same condition. The filter then tests the value that
                // the column shows.
                if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyUmozliwiacPobieranieStanowZDodatkowychMagazynow)
                {
                    wynik = wynik.Where(z => z.BrakiCalkowite > 0);
                }
                else
                {
                    wynik = wynik.Where(z => z.Braki > 0);
                }
            }

            if (checTylkoNZb.Checked)
            {
                // Keeps rows with a negative balance, using the same formula as colBilans.
                // Example: StanCalkowity 10, Zd 5, Ilosc 12, Zo 2, RezZlec 3 gives 10+5-12-2-3 =
                // -2, so the row stays.
                wynik = wynik.Where(z => (z.StanCalkowity + z.Zd - z.Ilosc - z.Zo - z.RezZlec) < 0);
            }

            if (checTylkoNZbStMin.Checked)
            {
                // Same balance minus StanMin. With the numbers above and StanMin 0 it is still -2.
                // A balance of 3 with StanMin 4 gives -1, so that row is kept here but dropped by
                // the plain filter.
                wynik = wynik.Where(z => (z.StanCalkowity + z.Zd - z.Ilosc - z.Zo - z.RezZlec - z.StanMin) < 0);
            }

            gridControl.DataSource = wynik;
            // Each tree element gets the first state with the same goods id, or null when none
            // matches. Only the order branch of InitData fills strukturaZlecenia.
            if (strukturaZlecenia != null && strukturaZlecenia.Count > 0)
            {
                foreach (var elem in strukturaZlecenia)
                {
                    elem.stanSkladnika = stanyTowarow.FirstOrDefault(st => st.TowarId == elem.towar.TowId);
                }
            }
            treeStanNaMagazynie.DataSource = strukturaZlecenia;
            return wynik;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Has no ekranZaladowany guard. The Checked = true assignment in ListaBrakow_Load
        /// therefore runs a re-filter straight away.
        /// </summary>
        private void checkTylkoBraki_CheckedChanged(object sender, EventArgs e)
        {
            PobierzZrodloDanych();
        }

        private void checkTylkoMaterialy_CheckedChanged(object sender, EventArgs e)
        {
            if (ekranZaladowany)
            {
                PobierzZrodloDanych();
            }
        }

        private void checTylkoNZb_CheckedChanged(object sender, EventArgs e)
        {
            PobierzZrodloDanych();
        }

        private void checTylkoNZbStMin_CheckedChanged(object sender, EventArgs e)
        {
            PobierzZrodloDanych();
        }

        /// <summary>
        /// Builds its own PrintingSystem and landscape link instead of using the designer's
        /// printingSystem and grigLink. The header names the order number only when zlecenie is
        /// set.
        /// </summary>
        private void cmdDruk_Click(object sender, EventArgs e)
        {
            string arg2;
            if (zlecenie != null)
                arg2 = " zlecenia " + zlecenie.Numer;
            else if (listaZlecen != null && listaZlecen.Count > 0)
                arg2 = "";
            else
                arg2 = "";

            PrintingSystem ps = new DevExpress.XtraPrinting.PrintingSystem();
            PrintableComponentLink link = new PrintableComponentLink(ps);
            link.Component = gridControl;
            link.Landscape = true;
            PageHeaderFooter phf = new PageHeaderFooter();
            // The empty first header cell pushes the title into the second position of the header
            // row.
            phf.Header.Content.Add("");
            phf.Header.Content.Add("Lista surowców" + arg2);
            phf.Header.Font= new Font(Font.FontFamily,16,FontStyle.Bold);
            link.PageHeaderFooter = phf;

            link.ShowPreviewDialog(this);
        }

        /// <summary>
        /// Does nothing if the dialog is cancelled or returns an empty name. Otherwise it exports
        /// the grid to .xlsx and passes the path to Process.Start to open it.
        /// </summary>
        private void cmdEksport_Click(object sender, EventArgs e)
        {
            if (saveFileExcel.ShowDialog(this) != DialogResult.OK) return;

            String s = saveFileExcel.FileName;

            if (s != "")
            {
                gridControl.ExportToXlsx(s);
                Process.Start(s);
            }
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdZamowienia_Click(object sender, EventArgs e)
        {
            zamowienia();
        }

        /// <summary>
        /// Converts the currently filtered states, not all of them, into DsSkladniki rows through
        /// WypelnijDaneSkladnika. Select() with no filter returns every row, and these are handed
        /// to the order-generation dialog with the current order and production order.
        /// </summary>
        private void cmdZaopatrzenie_Click(object sender, EventArgs e)
        {
            var dsle = new DsSkladniki.SkladnikiDataTable();
            var skl = PobierzZrodloDanych();
            foreach (var item in skl)
            {
                var row = dsle.NewSkladnikiRow();
                item.WypelnijDaneSkladnika(row);
                dsle.Rows.Add(row);
            }

            var sgz = new GenerowanieZamowien((DsSkladniki.SkladnikiRow[])dsle.Select());
            sgz.Zlecenie = Zlecenie;
            sgz.Zlecprod = Zlecprod;
            sgz.ShowDialog(this);
        }

        /// <summary>
        /// Runs only when listaZlecen exists. The button is made visible only in the order-list
        /// branch of InitData.
        /// </summary>
        private void cmdZlecenia_Click(object sender, EventArgs e)
        {
            if (listaZlecen == null)
                return;

            var s = gridView.GetRow(gridView.FocusedRowHandle) as StanSkladnikaRozszerzony;
            if (s == null)
            {
                MyMsgBox.Mess("Proszę wskazać składnik");
                return;
            }

            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            int idTow = s.IdTowaruWSystemiMagazynowym;
            String nazwa = s.Nazwa;
            dsBraki.Zlecenia.Clear();
            // The loop variable hides the zlecenie field inside this loop.
            foreach (XpoZlecenia zlecenie in listaZlecen)
            {
                foreach (XpoZleceniaSkladniki zs in zlecenie.Skladniki)
                {
                    // Skips components with no goods, of type "P", with zero need, or for other
                    // goods. Each remaining match adds one row per order component.
                    if (zs.Towar == null || zs.Towar.TypSkladnika == "P" || zs.IlPotrzeb == 0 || zs.Towar.TowId != idTow)
                        continue;
                    zs.Towar.ZaladujDaneZMagazynu();
                    var row = dsBraki.Zlecenia.NewZleceniaRow();
                    row.Numer = zlecenie.Numer;
                    row.Data = zlecenie.DataPrzyjecia;
                    row.Jm = zs.Jednostka;
                    row.Ilosc = zs.IlPotrzeb;
                    row.Cena = zs.Towar.CenaEwidencyjna;
                    // Value is price times quantity rounded to 4 places, for example 1.25 × 2 =
                    // 2.5.
                    row.Wartosc = ObliczeniaMatematyczne.Zaokragl(row.Cena * row.Ilosc, 4);
                    dsBraki.Zlecenia.AddZleceniaRow(row);
                }
                // Saves each order's components after ZaladujDaneZMagazynu, even when none of them
                // matched.
                zlecenie.Session.Save(zlecenie.Skladniki);
            }
            ListaZlecZam l = new ListaZlecZam("Lista zleceń składnika : " + nazwa, dsBraki.Zlecenia);
            l.ShowDialog(this);
        }

        /// <summary>
        /// Fills only the two unbound balance columns. Rows whose Rodzaj is the service kind get no
        /// value, so the cell stays empty. The list-source index is mapped to a row handle before
        /// the state object is read.
        /// </summary>
        private void gridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column.Name != "colBilans" && e.Column.Name != "colBilStMin")
                return;

            var rowHandle = this.gridView.GetRowHandle(e.ListSourceRowIndex);
            var stan = gridView.GetRow(rowHandle) as StanSkladnikaRozszerzony;
            if (stan == null)
                return;

            if (e.Column.Name == "colBilans")
            {
                if (stan.Rodzaj != RodzajTowaru.Usługa.ToString())
                {
                    // Example: StanCalkowity 10 + Zd 5 - Ilosc 12 - Zo 2 - RezZlec 3 = -2.
                    e.Value = stan.StanCalkowity + stan.Zd - stan.Ilosc - stan.Zo - stan.RezZlec;
                }
            }
            else if (e.Column.Name == "colBilStMin")
            {
                if (stan.Rodzaj != RodzajTowaru.Usługa.ToString())
                {
                    e.Value = stan.StanCalkowity + stan.Zd - stan.Ilosc - stan.Zo - stan.RezZlec - stan.StanMin;
                }
            }
        }

        /// <summary>
        /// Colours a warehouse detail row crimson when its warehouse is the component's own
        /// MagazynTowaru. The component is found in stanyTowarow by its goods id. A missing match
        /// gives 0, which is not above 0, so no colour is applied.
        /// </summary>
        private void gridViewStanNaMagazynie_RowStyle(object sender, RowStyleEventArgs e)
        {
            var view = sender as GridView;
            if (view.IsValidRowHandle(e.RowHandle))
            {
                var stan = view.GetRow(e.RowHandle) as StanMagazynowyTowaru;
                if (stan != null)
                {
                    var magazynTowaru =
                        stanyTowarow.Where(st => st.IdTowaruWSystemiMagazynowym == stan.IdTowaruWSystemiMagazynowym).Select(st => st.MagazynTowaru).FirstOrDefault();

                    if (magazynTowaru > 0)
                    {
                        if (stan.IdMagazynu == magazynTowaru)
                        {
                            e.Appearance.BackColor = Color.Crimson;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Inicjuje dane do wyświetlenia na ekranie
        /// </summary>
        private void InitData()
        {
            // Clears the dataset and hides the Zlecenia button; only the order-list branch shows
            // it again.
            dsBraki.Clear();
            cmdZlecenia.Visible = false;
            // The dictionary is shared by all InicjalizujStanSkladnika calls in a branch, so it
            // holds one state per int key. Only its Values reach stanyTowarow.
            Dictionary<int, StanSkladnikaRozszerzony> stanyDla_IDTowarWMozarcie = new Dictionary<int, StanSkladnikaRozszerzony>();

            // Restores the per-operator choice before any recalculation, because
            // PobierajInformacjeOZamowieniach is passed to PrzeliczStany. A stored value that is
            // neither True nor False makes bool.Parse throw.
            var czyPobieracInformacjeOZamowieniach = XpoKonfiguracja.zwrocKonfig(session, "ListaBrakowView.pobierajInformacjeOZamowieniach", Db.Mag.Operator);
            if (!string.IsNullOrEmpty(czyPobieracInformacjeOZamowieniach))
            {
                checkEditPobierajInformacjeOZamowieniach.Checked = bool.Parse(czyPobieracInformacjeOZamowieniach);
            }


            // Sources are tried in a fixed order: ready states, order, order list, production
            // order, document lines. Only the first non-empty one is loaded.
            if (stanyTowarow != null && stanyTowarow.Count > 0)
            {
                if (czyPrzeliczacInicjalnieStany)
                    StanySerwis.PrzeliczStany(WybraneMagazyny, stanyTowarow, PobierajInformacjeOZamowieniach);
            }
            else if (zlecenie != null)
            {
                // From here the form uses the order's own session.
                session = zlecenie.Session;
                foreach (XpoZleceniaSkladniki skl in zlecenie.Skladniki)
                {
                    StanySerwis.InicjalizujStanSkladnika(skl, stanyDla_IDTowarWMozarcie, session);
                    // Only this branch builds tree elements, so the Drzewo tab is empty for every
                    // other source.
                    strukturaZlecenia.Add(new ElementStrukturyZlecenia { towar = skl.Towar, wariant = zlecenie.WariantZlecenia, ilosc = zlecenie.Ilosc });
                }
                stanyTowarow.AddRange(stanyDla_IDTowarWMozarcie.Values);
                StanySerwis.PrzeliczStany(WybraneMagazyny, stanyTowarow, PobierajInformacjeOZamowieniach);
                // Puts the order into listaZlecen so that zamowienia(), which needs a non-empty
                // list and uses its first element's session, works for a single order.
                if (listaZlecen == null)
                    listaZlecen = new ArrayList();
                if (!listaZlecen.Contains(zlecenie))
                    listaZlecen.Add(zlecenie);
            }
            else if (listaZlecen != null)
            {
                cmdZlecenia.Visible = true;

                foreach (XpoZlecenia zlec in listaZlecen)
                {
                    session = zlec.Session;
                    foreach (XpoZleceniaSkladniki skl in zlec.Skladniki)
                    {
                        StanySerwis.InicjalizujStanSkladnika(skl, stanyDla_IDTowarWMozarcie, session);
                    }
                }
                stanyTowarow.AddRange(stanyDla_IDTowarWMozarcie.Values);
                StanySerwis.PrzeliczStany(WybraneMagazyny, stanyTowarow, PobierajInformacjeOZamowieniach);
            }
            else if (zlecprod != null)
            {
                // A main production order is expanded through its parent order. That also sets the
                // zlecenie field, which feeds the print header and the order-generation dialog.
                // Otherwise the components of its Skladnik are used, and the session is taken from
                // each component.
                if (zlecprod.ZlecenieGlowne)
                {
                    zlecenie = zlecprod.Zlecenie;
                    session = zlecenie.Session;
                    foreach (XpoZleceniaSkladniki skl in zlecenie.Skladniki)
                    {
                        StanySerwis.InicjalizujStanSkladnika(skl, stanyDla_IDTowarWMozarcie, session);
                    }
                }
                else
                {
                    foreach (XpoZleceniaSkladniki skl in zlecprod.Skladnik.Skladniki)
                    {
                        session = skl.Session;
                        StanySerwis.InicjalizujStanSkladnika(skl, stanyDla_IDTowarWMozarcie, session);
                    }
                }
                stanyTowarow.AddRange(stanyDla_IDTowarWMozarcie.Values);
                StanySerwis.PrzeliczStany(WybraneMagazyny, stanyTowarow, PobierajInformacjeOZamowieniach);
            }
            else if (zawDok != null && zawDok.Length > 0)
            {
                // Document lines have no order session, so a fresh one is opened.
                session = FabrykaSesjiXpo.PobierzNowaSesje();
                foreach (ZawDok zaw in zawDok)
                {
                    StanySerwis.InicjalizujStanSkladnika(zaw, stanyDla_IDTowarWMozarcie, session);
                }
                if (listaZlecen == null)
                    listaZlecen = new ArrayList();
                if (zlecenie != null && !listaZlecen.Contains(zlecenie))
                    listaZlecen.Add(zlecenie);
                stanyTowarow.AddRange(stanyDla_IDTowarWMozarcie.Values);
                StanySerwis.PrzeliczStany(WybraneMagazyny, stanyTowarow, PobierajInformacjeOZamowieniach);
            }


            // Loads the warehouse table only if it is missing or empty. It is then bound to the
            // lookup editor so the detail column shows names for IdMagazynu, replacing the
            // designer's binding.
            if (Db.Mag.DsMagazyn.Magazyny == null || Db.Mag.DsMagazyn.Magazyny.Rows.Count < 1)
                Db.Mag.FillMagazyny();
            dvMagazyny.Table = Db.Mag.DsMagazyn.Magazyny;




            // Binds the grid for the first time; later calls come from the filter handlers and
            // Dodaj.
            PobierzZrodloDanych();

        }

        private void ListaBrakow_Activated(object sender, EventArgs e)
        {
            // Registers this form as current and as the parent for message boxes each time it
            // gains focus.
            Db.CurrentForm = this;
            MyMsgBox.ParentWindow = this;
        }

        private void ListaBrakow_Load(object sender, EventArgs e)
        {
            gridView.OptionsView.ShowAutoFilterRow = true;
            // Changing this box raises its CheckedChanged handler, which re-filters the grid to
            // shortages. ekranZaladowany is set only after this.
            checkTylkoBraki.Checked = true;
            ekranZaladowany = true;
            if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyUmozliwiacPobieranieStanowZDodatkowychMagazynow)
            {
                // Rebinds the shortage column to the field used by the matching filter in
                // PobierzZrodloDanych.
                colBraki.FieldName = "BrakiCalkowite";
            }
            MyMsgBox.Wait();
        }

        /// <summary>
        ///     Procedura pokazywania zamówień wskazanego składnika
        /// </summary>
        private void zamowienia()
        {
            // Needs at least one order because the goods view is loaded by key through the first
            // order's session.
            if (this.listaZlecen == null || this.listaZlecen.Count == 0) return;

            var s = gridView.GetRow(gridView.FocusedRowHandle) as StanSkladnikaRozszerzony;
            if (s == null)
            {
                MyMsgBox.Mess("Proszę wskazać składnik");
                return;
            }


            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            int idTow = s.IdTowaruWSystemiMagazynowym;
            XpoTowView tow = ((XpoZlecenia)listaZlecen[0]).Session.GetObjectByKey<XpoTowView>(idTow);

            // Loads active orders of the three main order document types for the single goods id
            // into the shared warehouse dataset. Matching positions are then copied.
            Db.Mag.FillZamowienia(
                Param.GetMainTypDokumentu(TypDokumentu.ZamówienieOdOdbiorcy),
                Param.GetMainTypDokumentu(TypDokumentu.ZamówienieDostawcy),
                Param.GetMainTypDokumentu(TypDokumentu.ZamówieniePrzewozowe),
                TypZamowienia.Wszystkie,
                StatusZamowienia.Czynne,
                true, null, null, new int[] { idTow }, false);
            dsBraki.Zlecenia.Clear();


            foreach (DatasetMagazyn.ZamowieniaPozycjeRow row in Db.Mag.DsMagazyn.ZamowieniaPozycje)
            {
                if (row.IdTowaru == idTow)
                {
                    var rowb = dsBraki.Zlecenia.NewZleceniaRow();
                    rowb.Numer = row.ZamowieniaRow.Numer;
                    rowb.Data = row.ZamowieniaRow.DataWystawienia;
                    // Unit comes from the goods item, and price from its last purchase price, not
                    // from the order line.
                    rowb.Jm = tow.Towar.Jednostka;
                    rowb.Ilosc = row.IloscTowaru;
                    rowb.Cena = tow.OstatniaCenaZakupu;
                    rowb.Wartosc = ObliczeniaMatematyczne.Zaokragl(rowb.Cena * rowb.Ilosc, 4);
                    dsBraki.Zlecenia.AddZleceniaRow(rowb);
                }
            }
            // With no matching positions the user gets a message and no dialog.
            if (dsBraki.Zlecenia.Count == 0)
            {
                MyMsgBox.Mess("Brak zamówień");
                return;
            }
            var l = new ListaZlecZam("Lista zamówień składnika : " + tow.Nazwa, dsBraki.Zlecenia);
            l.ShowDialog(this);
        }

        private void gridControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl together with the keypad plus key (Keys.Add) routes to DodajPozycje.
            if (e.Control && e.KeyCode == Keys.Add)
                DodajPozycje();
        }

        private void DodajPozycje()
        {
        }

        /// <summary>
        ///         Odczytuje informację o skopiowanym na bufor tekście.
        /// </summary>
        /// <returns>String</returns>
        private string ClipboardData
        {
            // Returns "" when the clipboard holds no data object or no text. The setter replaces
            // the clipboard contents.
            get
            {
                IDataObject iData = Clipboard.GetDataObject();
                if (iData == null) return "";
                if (iData.GetDataPresent(DataFormats.Text)) return (String)iData.GetData(DataFormats.Text);
                return "";
            }
            set
            {
                Clipboard.SetDataObject(value);
            }
        }

        /// <summary>
        ///     Dodaje wskazany towar do Lity braków
        /// </summary>
        /// <param name="wybraneTowary"></param>
        /// <param name="wybranySkladnik"></param>
        private void Dodaj(List<XpoTowary> wybraneTowary, XpoTowary wybranySkladnik)
        {
            List<XpoTowary> allSelectedItems = new List<XpoTowary>();

            // A non-empty list takes priority over the single item. If both are empty, nothing is
            // added but the grid is still rebound.
            if (wybraneTowary != null && wybraneTowary.Count > 0)
            {
                allSelectedItems.AddRange(wybraneTowary);
            }
            else if (wybranySkladnik != null)
            {
                allSelectedItems.Add(wybranySkladnik);
            }


            decimal ilosc = 0;
            // The quantity is asked only for exactly one item. Several items, or a cancelled
            // dialog, leave the quantity at 0.
            if (allSelectedItems.Count == 1)
            {
                PoprawIloscView piv = new PoprawIloscView();
                if (piv.ShowDialog(this) == DialogResult.OK)
                    ilosc = piv.Ilosc;
            }
            Dictionary<int, StanSkladnikaRozszerzony> stanyDla_IdTowaruWMozarcie = new Dictionary<int, StanSkladnikaRozszerzony>();
            foreach (var skl in allSelectedItems)
            {
                StanySerwis.InicjalizujStanSkladnika(skl.TowarWidok, ilosc, stanyDla_IdTowaruWMozarcie, session);
            }
            List<StanSkladnikaRozszerzony> stany = new List<StanSkladnikaRozszerzony>();
            stany.AddRange(stanyDla_IdTowaruWMozarcie.Values);
            // Only the new states are recalculated, then appended. States already in the list keep
            // their earlier figures.
            StanySerwis.PrzeliczStany(WybraneMagazyny, stany, PobierajInformacjeOZamowieniach);
            stanyTowarow.AddRange(stany);
            PobierzZrodloDanych();
        }

        private void ListaBrakowView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                // Splits on CR and LF and trims each line. For example, "A1\r\n B2 \r\n" gives
                // ["A1", "B2"]. A line of only spaces survives the split and becomes an empty code
                // after Trim.
                string[] data = ClipboardData.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < data.Length; i++)
                    data[i] = data[i].Trim();

                if (data.Length < 1)
                    return;
                // Codes are matched to goods views to get LocalId values, and those ids select the
                // XpoTowary objects. Codes with no match are silently dropped.
                var listaIdTowarow = session.Query<XpoTowView>().Where(x => data.Contains(x.Kod)).Select(x => x.LocalId).ToList();
                var wybraneTowary = session.Query<XpoTowary>().Where(x => listaIdTowarow.Contains(x.Oid)).ToList();
                Dodaj(wybraneTowary, null);
            }
        }


        private void ListaBrakowView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores the checkbox as the "True"/"False" text of bool.ToString for the current
            // operator, which InitData reads back with bool.Parse.
            XpoKonfiguracja.zapiszKonfig(session, "ListaBrakowView.pobierajInformacjeOZamowieniach", checkEditPobierajInformacjeOZamowieniach.Checked.ToString(), Db.Mag.Operator);
        }
    }
}
