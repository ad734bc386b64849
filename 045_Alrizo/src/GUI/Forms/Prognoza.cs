/*
 * Builds a material forecast for planned products and checks stock for it. The main state is
 * `lista`, which groups products and their planned quantities by plan date. The first two
 * constructors fill `lista` from the caller's data; all three then call `inicjalizuj` and
 * `initData`, and `InitializeComponent` always runs before any editor is touched. The plan stock
 * check totals each product over all dates and expands it through its default variant into
 * materials. It then totals each material into one document line per material, runs a stock check
 * on those lines and shows the outcome per product in a modal view. The sales button reloads issue
 * documents for a date range and redraws the product grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using Alrizo.Baza;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Serwisy.Struktura;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using Alrizo.Types.Modele.Dokumenty;
using Alrizo.Types.Modele.Stany;

namespace Alrizo.GUI.Forms
{
    public partial class Prognoza : XtraForm
    {
        private readonly string _typSkladnikaProdukt = "P";
        private List<AnalizowanyProdukt> analizaZapotrzebowaniaProduktow = new List<AnalizowanyProdukt>();
        private List<RuchTowaru> analizaRuchuTowarow = new List<RuchTowaru>();

        private GridColumn _columnCecha;
        private GridColumn _columnGrupa;
        /// <summary>
        /// Nearest delivery date per product, keyed by an int id. It has no initializer, so it
        /// stays null until something assigns it through the public property.
        /// </summary>
        private Dictionary<int, DateTime> _datyNajblizszejDostawyDlaTowaru;

        private List<GridColumn> _kolumnyCech;

        private bool czyTowary;
        private string filtrBilansu = "";
        private string filtrBrakow = "";
        /// <summary>
        /// Starts as true.
        /// </summary>
        private bool isSaved = true;
        private KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();
        private XPCursor _listaWszystkichTowarow;
        /// <summary>
        /// Central plan data. The outer key is a plan date, kept in ascending order by
        /// `SortedDictionary`, and the inner dictionary maps each product to its analysis entry.
        /// One product may sit under several dates, and `buttonSprawdzStanyDlaPlanu_Click` adds
        /// those entries together.
        /// </summary>
        private SortedDictionary<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>> lista =
            new SortedDictionary<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>>();
        private Session _session;
        /// <summary>
        /// Emptied by `buttonWyliczSprzedaz_Click` each time sales are recalculated; it is keyed by
        /// an int id.
        /// </summary>
        private Dictionary<int, decimal> sprzedazDlaTowaru = new Dictionary<int, decimal>();
        private List<Dokument> sprzedazDokumenty = new List<Dokument>();
        /// <summary>
        /// Stock records per product, keyed by an int id. The field is initialized empty, so
        /// lookups before any fill find nothing.
        /// </summary>
        private Dictionary<int, IList<StanMagazynowyTowaru>> stanDlaTowaru =
            new Dictionary<int, IList<StanMagazynowyTowaru>>();
        private DataTable magTable;
        private bool tylkoBraki;
        private XpoPlanyNag wybranyPlan;
        private IPrognozaZamowieniaSerwis prognozaZamowieniaSerwis;
        private IPozycjePrognozySerwis pozycjePrognozySerwis;
        private Dictionary<int, decimal> _ilosciNaZleceniach =
            new Dictionary<int, decimal>();
        private Dictionary<int, decimal> _czasyPotrzebne =
            new Dictionary<int, decimal>();

        /// <summary>
        /// This field has no initializer, so it is null until some code assigns a dictionary to it.
        /// </summary>
        private Dictionary<int, decimal> cacheZapotrzebowania;

        private IContainer components;
        private SimpleButton cmdExit;
        private SimpleButton cmdWylicz;
        private GridControl gridProd;
        private GridView gridViewProd;
        private GridControl gridWynik;
        private GridView gridViewWynik;
        private SimpleButton cmdWydruk;
        private FormLay formLayProd;
        private GridColumn colKod;
        private GridColumn colNazwa;
        private GridColumn colJednostka;
        private GridColumn colOpis;
        private GridColumn colOstatniaCenaZakupu;
        private GridColumn colStanMin;
        private CheckEdit checkEditCzyBilansStan;
        private CheckEdit checkEditCzyBilansZlecMag;
        private CheckEdit checkEditCzyBilansStMin;
        private CheckEdit checkEditCzyBilansEuwp;
        private GroupControl groupBilansMag;
        private CheckedListBoxControl checkedListBilansMag;
        private Alrizo.Baza.Ds.DsSkladniki dsProd;
        private GridColumn colWielkoscPartii;
        private GridColumn colIlosc;
        private FormLay formLayWynik;
        private Alrizo.Baza.Ds.DsSkladniki dsWynik;
        private GridColumn colKod1;
        private GridColumn colNazwa1;
        private GridColumn colIlosc1;
        private GridColumn colStan;
        private GridColumn colBraki;
        private GridColumn colIloscNetto;
        private GridColumn colPotrzeby;
        private GridColumn colRezerw;
        private GridColumn colJm;
        private GridColumn colOpis1;
        private GridColumn colUwagi;
        private GridColumn colStanMin1;
        private GridColumn colTyp;
        private GridColumn colWielkoscPartii1;
        private SimpleButton cmdEksport;
        private SaveFileDialog saveFileExcel;
        private PrintingSystem printingSystem;
        private SimpleButton cmdAdd;
        private SimpleButton cmdEdit;
        private SimpleButton cmdDel;
        private SimpleButton cmdPlanUsun;
        private SimpleButton cmdPlanZapisz;
        private LookUpEdit lookUpPlan;
        private XPCollection collPlan;
        private XPView xpView1;
        private GridColumn colWartosc;
        public SimpleButton cmdGeneruj;
        private CtFind ctFindProd;
        private CtFind ctFindWynik;
        private CheckEdit checkEditCzyStanyWyrobow;
        private CheckEdit checTylkoNZbStMin;
        private CheckEdit checTylkoNZb;
        private CheckEdit checkTylkoBraki;
        private DataView dvWynik;
        private GridColumn colStanCalkowity;
        private GridColumn colZo;
        private GridColumn colZd;
        private GridColumn colRezZlec;
        private SimpleButton cmdZamowienia;
        private Alrizo.Baza.Ds.DsSkladniki dsBraki;
        private SimpleButton cmdZaopatrzenie;
        private CheckEdit checkEditZamowienia;
        private DateEdit dateEditDataPlanu;
        private GridColumn gridColumnDataPozycjiPlanu;
        private RepositoryItemDateEdit repositoryItemDateEdit1;
        private GridColumn gridColumnDataPozycjiWyniku;
        private RepositoryItemDateEdit repositoryItemDateEdit2;
        private CheckEdit checkEditPrzeliczacZleceniaNiezbilansowan;
        private SimpleButton simpleButtonPelnaPrognoza;
        private CheckEdit checkEditLiczycStanyNaDate;
        private CheckEdit checkEditGenerujDlaWybranych;
        private GridColumn gridColumnIloscZrealizowana;
        private GridColumn colIloscNaZleceniach;
        private SimpleButton cmdDodajZZamowien;
        private RadioGroup radioGroupZaopatrzenie;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlItem layoutControlItem12;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem13;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem15;
        private LayoutControlItem layoutControlItem16;
        private LayoutControlItem layoutControlItem17;
        private LayoutControlItem layoutControlItem18;
        private TabbedControlGroup tabbedControlGroupDodatkoweOpcje;
        private LayoutControlGroup layoutControlGroupOpcjePodstawowe;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlGroup layoutControlGroupOpcjeDodatkowe;
        private SimpleButton buttonWyliczSprzedaz;
        private DateEdit dateSprzedazyDo;
        private DateEdit dateSprzedazyOd;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem19;
        private LayoutControlItem layoutControlItem20;
        private LayoutControlGroup layoutControlGroup3;
        private GridColumn gridColumnIloscSprzedana;
        private SimpleButton buttonSprawdzStanyDlaPlanu;
        private LayoutControlItem layoutControlItem21;
        private GridColumn colStanProduktu;
        private GridColumn colDataNajblizszejDostawy;
        private GridView gridViewStany;
        private DatasetMagazyn dsMagazyn;
        private DataView dvMagazyny;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private GridColumn gridColumnTypKaroteki;
        private GridColumn gridColumnCzyPosiadaStrukture;
        private GridColumn gridColumnIloscNaWszystkichZleceniach;
        private GridColumn colKolumnaDodatkowa1;
        private GridColumn colKolumnaDodatkowa2;
        private GridColumn colKolumnaDodatkowa3;
        private GridColumn gridColumnTerminRealizacjiPozycji;
        private GridColumn gridColumnIloscNaWszystkichZleceniach2;
        private GridColumn gridColumnIloscGrup;
        private GridColumn colZamowienia;
        private GridColumn colDataIZamowienia;
        private GridColumn colDataIZamowieniaOryginalne;
        private GridColumn colDataIZamowieniaOryginalne1;
        private SimpleButton buttonPrzeanalizujZapotrzebowanie;
        private LayoutControlItem layoutControlItem22;
        private GridColumn colZamowieniaOryginalne;
        private SimpleButton iloscDlaZKJakoSkladowaButton;
        private GridColumn gridColumnIloscNaZKSkladnik;
        private GroupControl groupControlIloscDlaZkJakoSkladnik;
        private LayoutControl layoutControl2;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem24;
        private DateEdit dateEditZKOd;
        private LayoutControlItem layoutControlItem23;
        private LayoutControlItem layoutControlItem25;
        private DateEdit dateEditZKDo;
        private LayoutControlItem layoutControlItem26;
        private SimpleButton dodajZeZlecenButton;
        private GroupControl groupControlDodawaniaZeZlecen;
        private LayoutControl layoutControl3;
        private DateEdit dateEditZLDo;
        private DateEdit dateEditZLOd;
        private LayoutControlGroup layoutControlGroup4;
        private LayoutControlItem layoutControlItem28;
        private LayoutControlItem layoutControlItem29;
        private LayoutControlItem layoutControlItem30;
        private LayoutControlItem layoutControlItem27;
        private SimpleButton cmdEksportDoBazy;
        private LayoutControlItem layoutControlItem31;
        private SimpleButton cmdWyswietlSymulacje;
        private GridColumn gridColumnZuzycie;
        private GridColumn gridColumnZuzycieProcent;
        private GridColumn gridColumnZuzycieSrednie;
        private GridColumn gridColumnZuzycieMediana;
        private GridColumn gridColumnWynikZuzycie;
        private GridColumn gridColumnWynikZuzycieProcent;
        private GridColumn gridColumnWynikZuzycieSrednie;
        private GridColumn gridColumnWynikZuzycieMediana;
        private TabbedControlGroup tabbedControlGroupGridy;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem35;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem4;
        private LayoutControlItem layoutControlItem36;
        private LayoutControlItem layoutControlItem37;
        private LayoutControlGroup item0;
        private LayoutControlItem layoutControlItem32;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem33;
        private LayoutControlItem layoutControlItem34;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlItem layoutControlItemPlany;
        private LayoutControlItem layoutControlItem41;
        private LayoutControlItem layoutControlItem42;
        private LayoutControlItem layoutControlItem43;
        private LayoutControlItem layoutControlItem44;
        private LayoutControlItem layoutControlItem45;
        private LayoutControlItem layoutControlItem46;
        private EmptySpaceItem emptySpaceItem6;
        private LayoutControlItem layoutControlItem38;
        private LayoutControlItem layoutControlItem39;
        private LayoutControlItem layoutControlItem40;
        private LayoutControlItem layoutControlItem47;
        private LayoutControlItem layoutControlItem48;
        private LayoutControlItem layoutControlItem49;
        private LayoutControlItem layoutControlItem50;
        private LayoutControlGroup layoutControlGroupAnalizy;
        private SpinEdit spinEditZuzycieIloscMiesiecy;
        private SimpleButton simpleButtonWyliczZuzycie;
        private EmptySpaceItem emptySpaceItem7;
        private LayoutControlGroup layoutControlGroupAnalizaZuzycia;
        private LayoutControlItem layoutControlItemIloscMiesiecy;
        private LayoutControlItem layoutControlItem51;
        private SpinEdit spinEditZuzycieProcentZuzycia;
        private LayoutControlItem layoutControlItemProcentZuzycia;
        private GridColumn colDodatkowyOpis;
        private GridColumn colDodatkowyOpis1;
        private LayoutControl layoutControl4;
        private LayoutControlGroup layoutControlGroup5;
        private LayoutControlItem layoutControlItem52;

        /// <summary>
        /// Places every product from `argProd` under a single date, the value of
        /// `dateEditDataPlanu`, which is set to today just before. `_session` and `czyTowary` are
        /// stored before `InitializeComponent`. The date editor only exists after
        /// `InitializeComponent`, so the date assignment has to come after that call.
        /// </summary>
        public Prognoza(Session session, Dictionary<XpoTowary, decimal> argProd, bool argCzyTowary)
        {
            _session = session;
            czyTowary = argCzyTowary;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            dateEditDataPlanu.DateTime = DateTime.Now.Date;
            inicjalizuj();
            // `DataPlanowejPozycji` returns the editor's date with the time stripped, so a time of
            // 14:30 becomes midnight of the same day. Every product in `argProd` therefore shares
            // one date key.
            DodajTowaryDoListyDlaDaty(DataPlanowejPozycji, argProd, lista);
            initData();
        }

        /// <summary>
        /// Takes data already grouped by date. `SortedDictionary` orders the keys ascending
        /// whatever order the caller's dictionary uses.
        /// </summary>
        public Prognoza(
            Session session,
            Dictionary<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>> listaPozycjiDlaDaty,
            bool argCzyTowary
            )
        {
            _session = session;
            czyTowary = argCzyTowary;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            dateEditDataPlanu.DateTime = DateTime.Now.Date;
            inicjalizuj();
            foreach (var para in listaPozycjiDlaDaty)
            {
                var data = para.Key;
                var kolekcjaPozycjiDlaDaty = para.Value;
                // Stores a reference to the caller's inner dictionary, not a copy, so later
                // changes made through `lista` show up in the caller's dictionary as well. `Add`
                // throws `ArgumentException` if the date key is already present.
                lista.Add(data, kolekcjaPozycjiDlaDaty);
            }
            initData();
        }

        /// <summary>
        /// Opens the form from the session alone. `czyTowary` keeps its default of false, and this
        /// constructor neither sets the plan date editor nor adds anything to `lista` itself.
        /// </summary>
        public Prognoza(Session session)
        {
            _session = session;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;

            inicjalizuj();
            initData();
        }

        /// <summary>
        /// Plan date with the time part dropped, so entries picked at different times of the same
        /// day fall under one key in `lista`.
        /// </summary>
        private DateTime DataPlanowejPozycji
        {
            get
            {
                return dateEditDataPlanu.DateTime.Date;
            }
        }

        /// <summary>
        /// Settable by callers; it returns null until a value is assigned.
        /// </summary>
        public Dictionary<int, DateTime> DatyNajblizszejDostawyDlaTowaru
        {
            get => _datyNajblizszejDostawyDlaTowaru;
            set => _datyNajblizszejDostawyDlaTowaru = value;
        }

        public IEnumerable<DatasetMagazyn.ZamowieniaRow> ListaZamowien { get; set; }

        /// <summary>
        /// Adds products to the bucket for one date. The bucket is created on first use, so even an
        /// empty `towary` leaves an empty entry for that date in `lista`. Each product is handed to
        /// `DodajTowarDoListy`, which decides how a repeated product in the same bucket is stored.
        /// The method is static, so callers can build the grouped dictionary before opening the
        /// form and pass it to the second constructor.
        /// </summary>
        public static void DodajTowaryDoListyDlaDaty(
            DateTime DataPlanowejPozycji,
            Dictionary<XpoTowary, decimal> towary,
            SortedDictionary<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>> lista
        )
        {
            if (!lista.ContainsKey(DataPlanowejPozycji))
                lista.Add(DataPlanowejPozycji, new Dictionary<XpoTowary, PozycjaDoAnalizy>());

            foreach (KeyValuePair<XpoTowary, decimal> para in towary)
                DodajTowarDoListy(para.Key, para.Value, lista[DataPlanowejPozycji]);
        }

        /// <summary>
        /// Opens a context menu on the product grid at `argP` with one item, which runs `cmdWklej`
        /// to paste symbol and quantity pairs.
        /// </summary>
        private void activateMenu(Point argP)
        {
            var menu = new GridViewMenu(gridViewProd);
            menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wklej (Symbol, Ilość) - [Ctrl+V]", cmdWklej));
            menu.Show(argP);
        }

        /// <summary>
        /// Totals each product over all plan dates and expands the totals into materials via the
        /// default variant. It gathers one document line per material, asks
        /// `Bilansowanie.CheckStan` for stock and writes the results back onto every per-product
        /// material entry before showing them. `collPlan` is reloaded only after the modal view
        /// closes.
        /// </summary>
        private void buttonSprawdzStanyDlaPlanu_Click(object sender, EventArgs e)
        {
            MyMsgBox.Wait("Wyliczanie struktur");

            // Product totals over all dates. For example, a product planned at 5 on one date and 3
            // on another gives 8.
            var zapotrzebowanie = new Dictionary<XpoTowary, decimal>();
            foreach (var kv in lista)
            {
                foreach (var kv2 in kv.Value)
                {
                    if (!zapotrzebowanie.ContainsKey(kv2.Key))
                    {
                        zapotrzebowanie.Add(kv2.Key, 0);
                    }

                    zapotrzebowanie[kv2.Key] += kv2.Value.Ilosc;
                }
            }

            var doWyswietlenia = new List<Alrizo.Baza.Modele.PlanyPrac.StanPozycjiPlanu>();

            var materialy = new Dictionary<int, List<Alrizo.Baza.Modele.PlanyPrac.StanMaterialuPozycjiPlanu>>();
            var dokumenty = new Dictionary<int, ZawDokumentu>();
            foreach (var kv in zapotrzebowanie)
            {
                var wariant = kv.Key.DomyslnyWariant;

                // A product with no default variant is skipped entirely: it is neither displayed
                // nor counted toward any material demand.
                if (wariant == null) continue;

                var stanPozycji = new Alrizo.Baza.Modele.PlanyPrac.StanPozycjiPlanu();
                stanPozycji.Pozycja = kv.Key;
                stanPozycji.Ilosc = kv.Value;
                // Materials are computed once, for the summed quantity, rather than once per date.
                var skladniki = Alrizo.Baza.Serwisy.WariantySerwis.WyliczMaterialyDlaWariantu(wariant, kv.Value);
                foreach (var kv2 in skladniki)
                {
                    var towar = kv2.Value.Towar;
                    var towid = towar.TowId;

                    // `materialy` collects, for each material `TowId`, every entry that uses that
                    // material across all products. Each entry also keeps a reference to this
                    // shared list in `ListaWszystkichPozycj`, so from one entry the other products
                    // using the same material can be reached.
                    if (!materialy.ContainsKey(towid))
                    {
                        materialy.Add(towid, new List<Alrizo.Baza.Modele.PlanyPrac.StanMaterialuPozycjiPlanu>());
                    }

                    // One document line per material, created from the material on first sight.
                    // Later products only add to its quantity.
                    if (!dokumenty.ContainsKey(towid))
                    {
                        dokumenty.Add(towid, Alrizo.Baza.Serwisy.TowarySerwis.ZwrocZawartoscDokumentuNaPodstawieTowaru(towar));
                    }

                    // Adds up demand for the material across products, on top of whatever quantity
                    // the created line starts with. For example, 2 from product A and 4 from
                    // product B add 6.
                    dokumenty[towid].Ilosc += kv2.Value.Ilosc;

                    var stanMaterialuPozycjiPlanu = new Alrizo.Baza.Modele.PlanyPrac.StanMaterialuPozycjiPlanu();
                    stanMaterialuPozycjiPlanu.IloscNaPozycje = kv2.Value.Ilosc;
                    stanMaterialuPozycjiPlanu.Material = towar;
                    stanMaterialuPozycjiPlanu.Pozycja = stanPozycji;
                    stanMaterialuPozycjiPlanu.ListaWszystkichPozycj = materialy[towid];
                    stanPozycji.Materialy.Add(stanMaterialuPozycjiPlanu);
                    materialy[towid].Add(stanMaterialuPozycjiPlanu);
                }

                doWyswietlenia.Add(stanPozycji);
            }

            MyMsgBox.Wait("Sprawdzanie stanow");
            var result = new Dictionary<int, Alrizo.Baza.Modele.Towary.StanSkladnikaRozszerzony>();
            // Each aggregated line is wrapped in `ZawDok` and checked together with the others;
            // `result` is filled keyed by an int id.
            Alrizo.Baza.Bilansowanie.CheckStan(dokumenty.Values.Select(z => new Alrizo.Types.ZawDok(z)).ToArray(), result);
            foreach (var kv in result)
            {
                // Each result key is used directly as a `TowId` key into `materialy`. A key
                // missing from `materialy` would throw `KeyNotFoundException`.
                var list = materialy[kv.Key];
                var stan = kv.Value;
                foreach (var stanMaterialuPozycjiPlanu in list)
                {
                    // Every entry of one material receives the same plan-wide quantity and stock
                    // values, not a per-product share.
                    stanMaterialuPozycjiPlanu.IloscNaPlan = stan.Ilosc;
                    // Negative stock is clamped to zero, so a stock of -3 is shown as 0.
                    stanMaterialuPozycjiPlanu.Stan = Math.Max(0, stan.Stan);
                }
            }

            MyMsgBox.Wait();

            new StanyPlanuView(doWyswietlenia).ShowDialog(this);
            // Runs after the modal view closes, reloading the plan collection and redrawing the
            // plan lookup.
            collPlan.Reload();
            lookUpPlan.Refresh();
        }

        /// <summary>
        /// Replaces both sales collections with new ones, so a repeated click starts from empty
        /// rather than adding to earlier results. `sprzedazDlaTowaru` is not filled here.
        /// </summary>
        private void buttonWyliczSprzedaz_Click(object sender, EventArgs e)
        {
            sprzedazDokumenty = new List<Dokument>();
            sprzedazDlaTowaru = new Dictionary<int, decimal>();
            // Loads issue documents between the two sales date editors; the last argument is
            // passed as null.
            sprzedazDokumenty.AddRange(
                Db.Mag.KonkretnyMagazyn.PobierzDokumenty(
                    TypDokumentu.Wydanie,
                    dateSprzedazyOd.DateTime,
                    dateSprzedazyDo.DateTime,
                    null
                ));
            // Makes the product grid read its data again after the sales data has been replaced.
            gridProd.RefreshDataSource();
        }

        /// <summary>
        /// Any change of the check box is passed on to `setTylkoBraki`.
        /// </summary>
        private void checkTylkoBraki_CheckedChanged(object sender, EventArgs e)
        {
            setTylkoBraki();
        }
    }
}
