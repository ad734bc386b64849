/*
 * Builds the product-structure screen around a tree list bound to the structure dataset, and adds
 * extra read-only columns for prices, features (cechy), custom fields and standard additional
 * fields of goods. The constructor adds these columns while the tree is suspended and every row is
 * filtered out, and binds the data only afterwards. Each Inicjalizuj method creates any missing
 * tree and DataTable columns, registers them in a dictionary keyed by column name, then walks
 * every structure row. The Zaladuj methods write only the values whose column is in that
 * dictionary, using per-goods-id caches. The remaining handlers show a variant's attachments, warn
 * about deleted components, add a variant row and check whether a goods id occurs in a variant's
 * computed structure.
 */
namespace Alrizo {
    using AppTools;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
	using DevExpress.XtraTreeList.Columns;
	using DevExpress.XtraTreeList.Data;
	using Alrizo.Baza;
    using Alrizo.Baza.Alrizo2.Modele.DodatkowePolaStandardowe;
    using Alrizo.Baza.Alrizo2.Serwisy;
    using Alrizo.Baza.Serwisy;
    using Alrizo.Baza.Tabele;
    using Alrizo.Forms;
    using Alrizo.Forms.Zalaczniki;
    using Alrizo.Tools;
    using Alrizo.Tools.Logowanie;
    using Alrizo.Types;
    using Alrizo.Types.Modele;
    using Alrizo.Types.ModeleV2;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Wygląd i zachowanie ekranu Struktura Produktu
    /// </summary>
    public partial class StrukturaProduktu : XtraForm
    {
        #region Variables
        private Logger _logger = new Logger("StrukturaProduktu");

        /// <summary>
        /// Keyed by goods id (TowId).
        /// </summary>
        private Dictionary<int, XpoTowary> towaryCache = new Dictionary<int, XpoTowary>();
        List<DodatkowePoleStandardowe> _dodatkowePoleStandardoweTowarow = new List<DodatkowePoleStandardowe>();
        private DodatkowePolaStandardoweSerwis _dodatkowePolaStandardoweSerwis = new DodatkowePolaStandardoweSerwis(null);
        /// <summary>
        /// Per goods id, a map from price name to net price, filled lazily by ZaladujCenyDlaTowaru;
        /// an id whose lookup returned null is not stored, so it is looked up again for every row
        /// that uses it.
        /// </summary>
        private Dictionary<int, Dictionary<string, decimal>> cacheCenTowarow = new Dictionary<int, Dictionary<string, decimal>>();
        /// <summary>
        /// Per goods id, the custom fields converted to PoleWlasne, filled lazily by
        /// ZaladujPolaWlasneDlaTowaru; ids whose lookup returned null are not stored.
        /// </summary>
        private Dictionary<int, List<PoleWlasne>> cachePolaWlasne = new Dictionary<int, List<PoleWlasne>>();
        /// <summary>
        /// Registry of the price columns added for this product, keyed by column name;
        /// ZaladujCenyDlaTowaru writes a value only when its name is a key here, and Dictionary.Add
        /// throws on a repeated name.
        /// </summary>
        Dictionary<string, DevExpress.XtraTreeList.Columns.TreeListColumn> listaKolumnCen = new Dictionary<string, TreeListColumn>();
        /// <summary>
        /// Registry of feature columns keyed by the "kolumnaCecha" name; rows are filled only for
        /// keys present here.
        /// </summary>
        Dictionary<string, DevExpress.XtraTreeList.Columns.TreeListColumn> listaKolumnCech = new Dictionary<string, TreeListColumn>();
        /// <summary>
        /// Registry of custom-field columns keyed by the "kolumnaPoleWlasne" name; stays empty when
        /// custom fields are switched off in the configuration, so no custom-field values are
        /// written.
        /// </summary>
        Dictionary<string, DevExpress.XtraTreeList.Columns.TreeListColumn> listaKolumnPolaWlasne = new Dictionary<string, TreeListColumn>();
        #endregion Variables

        #region Constructor
        /// <summary>
        /// Ekran struktury produktu
        /// </summary>
        /// <param name="argTow">Produkt lub model, którego strukturę chcemy wyświetlić</param>
        /// <param name="argDsTow">Tablica towarów</param>
        /// <param name="argDsStru">Tablica dla struktury</param>
        /// <param name="argCzyEdit">Czy struktura może być edytowana?</param>
        public StrukturaProduktu(XpoTowary argTow, DsTowary argDsTow, DsStruktura argDsStru, bool argCzyEdit)
        {
            _logger.Trace("Konstruktor start");
            // The session comes from the product and is used below for configuration reads and
            // writes and for loading variants by key.
            this._sesja = argTow.Session;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            ((Control)formLay.btnDrukuj).Click += btnDrukuj_Click;
            FormClosing += new FormClosingEventHandler(StrukturaProduktu_FormClosing);
            czyEdit = argCzyEdit;
            dsTow = argDsTow;
            dsStruktura = argDsStru;
            produkt = argTow;
            lblProdukt.Text = produkt.Nazwa;//tylko nazwa modelu
            dvStruktura.RowFilter = "1<>1"; //zapobiega powstaniu niepotrzebnego rootnody przy pierwszym wysweitleniu
            treeList.RefreshDataSource();//rebuild of tree
            //-- suppres repaint
            treeList.BeginUpdate();
            gridViewStrukturaProcentowa.BeginDataUpdate();

            try
            {
                // The global setting is read first; the per-operator key below can only switch it
                // on, after asking the user.
                strukturaProduktuIlosciWProcentach = KonfigAplikacjiGlobalny.PobierzKonfig().StrukturaProduktuIlosciWProcentach;
                //--load params
                string pomocnik = XpoKonfiguracja.zwrocKonfig(_sesja, "StrukturaProduktu.IlosciWProcentach", Db.Mag.Operator);
                // bool.Parse throws FormatException when the stored text is not a boolean word, so
                // the stored value must be "True" or "False".
                if (!String.IsNullOrEmpty(pomocnik) && bool.Parse(pomocnik))
                {
                    if (!strukturaProduktuIlosciWProcentach)
                    {
                        var pytanie = "Uwaga. Masz zaznaczoną opcję ilość w procentach, ta opcja jest teraz na ekranie konfiguracji. ";
                        pytanie += "Czy na pewno chcesz mieć tą opcją włączoną?";
                        // The global flag is switched on and saved only when NieTak returns true;
                        // otherwise this form keeps the global value.
                        if (MyMsgBox.NieTak(pytanie))
                        {
                            KonfigAplikacjiGlobalny.PobierzKonfig().StrukturaProduktuIlosciWProcentach = true;
                            KonfigAplikacjiGlobalny.PobierzKonfig().zapiszSie();
                            strukturaProduktuIlosciWProcentach = true;
                        }
                    }
                    // The per-operator value is reset to false whichever answer was given, so the
                    // question is asked at most once per operator.
                    XpoKonfiguracja.zapiszKonfig(_sesja, "StrukturaProduktu.IlosciWProcentach", false.ToString(), Db.Mag.Operator);
                }
                //-- set enabled state
                if (!czyEdit)
                {
                    // In read-only mode the editing buttons are both hidden and disabled.
                    cmdAddSkl.Visible = false;
                    cmdAddWar.Visible = false;
                    cmdDispMat.Visible = false;
                    cmdEditSkl.Visible = false;
                    cmdEditWar.Visible = false;
                    cmdKopiuj.Visible = false;
                    cmdRemSkl.Visible = false;
                    cmdRemWar.Visible = false;
                    cmdImport.Visible = false;

                    cmdAddSkl.Enabled = false;
                    cmdAddWar.Enabled = false;
                    cmdDispMat.Enabled = false;
                    cmdEditSkl.Enabled = false;
                    cmdEditWar.Enabled = false;
                    cmdKopiuj.Enabled = false;
                    cmdRemSkl.Enabled = false;
                    cmdRemWar.Enabled = false;
                    cmdImport.Enabled = false;
                }
                if (!KonfigAplikacjiGlobalny.PobierzKonfig().PokazujOperacjeWStrukturze)
                {
                    // Operation buttons stay visible but are disabled when operations are not
                    // shown in the structure.
                    simpleButtonDodajOperacje.Enabled = false;
                    simpleButtonPoprawOperacje.Enabled = false;
                    simpleButtonUsunOperacje.Enabled = false;
                }

                // Order matters: InicjalizujKolumnyPolWlasnychTowarowAlrizo runs last and places
                // its visible columns after the highest visible index present at that point.
                InicjalizujKolumnyCen(argTow);
                InicjalizujKolumnyCech(argTow);
                InicjalizujKolumnyPolWlasnych(argTow);
                InicjalizujKolumnyPolWlasnychTowarowAlrizo();
            }
            finally
            {
                //-- resume repaint
                gridViewStrukturaProcentowa.EndDataUpdate();
                // Runs in finally so the grid and tree resume painting even when column
                // initialisation throws.
                treeList.EndUpdate();
            }

            //-- bind data sources
            _logger.Trace("Podpinanie zasobow");
            // Binding happens only after the extra DataTable columns exist, so the tree sees them;
            // rows with Status 'u' are hidden from the tree.
            dvStruktura.Table = (DataTable)dsStruktura.Struktura;
            dvStruktura.RowFilter = "NOT Status='u'";
            // The percentage view uses the same Struktura table but without this row filter.
            dvStrukturaProcentowa.Table = (DataTable)dsStruktura.Struktura;
            treeList.DataSource = dvStruktura;
            treeList.ExpandAll();
            _logger.Trace("Konstruktor koniec");
        }
        #endregion Constructor

        /// <summary>
        /// Adds one unbound, read-only column per standard additional field defined for goods;
        /// unlike the other column groups no DataTable column is created here.
        /// </summary>
        private void InicjalizujKolumnyPolWlasnychTowarowAlrizo()
        {
            _dodatkowePoleStandardoweTowarow = _dodatkowePolaStandardoweSerwis.PobierzOpisyPolStandardowychDlaTypu(typeof(XpoTowary), _sesja);
            // New visible columns are numbered after the current highest visible index; for
            // example with a maximum of 7 and two shown fields they get 8 and 9.
            int maksmalnyIndeksKolumny = treeList.Columns.Max(c => c.VisibleIndex);
            foreach (DodatkowePoleStandardowe dodatkowePoleStandardowe in _dodatkowePoleStandardoweTowarow)
            {
                TreeListColumn treeListColumn = new TreeListColumn();
                treeListColumn.Caption = dodatkowePoleStandardowe.WyswietlanaNazwa;
                // The column name is NazwaPola itself, while the field name carries the prefix.
                treeListColumn.FieldName = WyliczFieldNameDlaDodatkowePoleAlrizoTowarow(dodatkowePoleStandardowe);
                treeListColumn.Name = dodatkowePoleStandardowe.NazwaPola;
                treeListColumn.OptionsColumn.ReadOnly = true;
                treeListColumn.Visible = dodatkowePoleStandardowe.Pokazuj;
                // The unbound type is chosen from the field type; a type not listed in the switch
                // leaves UnboundType at its default.
                switch (dodatkowePoleStandardowe.Typ)
                {
                    case TypDodatkowegoPolaStandardowego.Rozmiar:
                        treeListColumn.UnboundType = UnboundColumnType.Decimal;
                        break;
                    case TypDodatkowegoPolaStandardowego.Kwota:
                        treeListColumn.UnboundType = UnboundColumnType.Integer;
                        break;
                    case TypDodatkowegoPolaStandardowego.Jednostka:
                        treeListColumn.UnboundType = UnboundColumnType.Boolean;
                        break;
                    case TypDodatkowegoPolaStandardowego.Tekst:
                        treeListColumn.UnboundType = UnboundColumnType.String;
                        break;
                }
                if (dodatkowePoleStandardowe.Pokazuj)
                {
                    // Hidden fields get no visible index, so they keep no slot among the visible
                    // columns.
                    treeListColumn.VisibleIndex = ++maksmalnyIndeksKolumny;
                }
                treeListColumn.OptionsColumn.AllowEdit = false;
                treeListColumn.OptionsColumn.ReadOnly = true;
                treeList.Columns.Add(treeListColumn);
            }
        }

        private static string WyliczFieldNameDlaDodatkowePoleAlrizoTowarow(DodatkowePoleStandardowe dodatkowePoleStandardowe)
        {
            // The field name is the towarPoleWlasneAlrizo prefix followed by NazwaPola.
            return $"{towarPoleWlasneAlrizo}{dodatkowePoleStandardowe.NazwaPola}";
        }

        /// <summary>
        /// Inicjalizuje kolumny dla obsługi pól własnych
        /// </summary>
        private void InicjalizujKolumnyPolWlasnych(XpoTowary argTow)
        {
            // Nothing is created and no rows are filled unless custom fields are enabled in the
            // global configuration.
            if (KonfigAplikacjiGlobalny.PobierzKonfig().PokazujPolaWlasneWStrukturze)
            {
                _logger.Trace("InicjalizujKolumnyPolWlasnych start");
                // Columns are defined only by the custom fields of the structure's own product;
                // only the first dictionary entry is used, and an empty result creates no columns.
                var dictionaryPomoc = Db.Mag.KonkretnyMagazyn.ZwrocPolaWlasneDlaTowarow(new List<int>() { argTow.TowId });
                if (dictionaryPomoc.Count > 0)
                {
                    foreach (var polaWlasne in dictionaryPomoc.First().Value)
                    {
                        // Fields with a blank name get no column.
                        if (!String.IsNullOrWhiteSpace(polaWlasne.NazwaPola))
                        {
                            var nazwaKolumny = GetNazwaKolumnyDlaPoleWlasne(polaWlasne);
                            // An existing column with the same name is reused instead of adding a
                            // second one.
                            var colPomoc = treeList.Columns.ColumnByName(nazwaKolumny);
                            if (colPomoc == null)
                            {
                                colPomoc = new TreeListColumn();
                                colPomoc.Visible = false;
                                colPomoc.FieldName = nazwaKolumny;
                                colPomoc.Name = nazwaKolumny;
                                colPomoc.Caption = nazwaKolumny;
                                colPomoc.OptionsColumn.AllowEdit = false;
                                colPomoc.OptionsColumn.ReadOnly = true;
                                treeList.Columns.AddRange(new TreeListColumn[] { colPomoc });
                            }

                            // Values are stored as strings in a DataTable column of the same name,
                            // so the column's FieldName binds to it.
                            if (!dsStruktura.Struktura.Columns.Contains(nazwaKolumny))
                            {
                                dsStruktura.Struktura.Columns.Add(nazwaKolumny, typeof(string));
                            }
                            listaKolumnPolaWlasne.Add(nazwaKolumny, colPomoc);
                        }
                    }

                    // Every table row is filled here, including rows later hidden by the 'u'
                    // status filter.
                    foreach (Baza.Ds.DsStruktura.StrukturaRow wierszStruktury in dsStruktura.Struktura.Rows)
                    {
                        ZaladujPolaWlasneDlaTowaru(wierszStruktury);
                    }
                }
                _logger.Trace("InicjalizujKolumnyPolWlasnych koniec");
            }
        }

        /// <summary>
        /// The prefix separates custom-field columns from feature and price columns; for example a
        /// field "Kolor" maps to "kolumnaPoleWlasneKolor".
        /// </summary>
        private static string GetNazwaKolumnyDlaPoleWlasne(PoleWlasne poleWlasne)
        {
            return $"kolumnaPoleWlasne{poleWlasne.NazwaPola}";
        }

        private void ZaladujPolaWlasneDlaTowaru(Baza.Ds.DsStruktura.StrukturaRow wierszStruktury)
        {
            // Operation rows and rows without a positive goods id get no custom-field values.
            if (!wierszStruktury.JestOperacja)
            {
                if (wierszStruktury.IdTowaru > 0)
                {
                    List<PoleWlasne> polaWlasne = null;
                    if (!cachePolaWlasne.ContainsKey(wierszStruktury.IdTowaru))
                    {
                        var towarySerwis = new TowaryMagazynoweSerwis(null);
                        // On a cache miss the goods item is fetched and its custom fields
                        // converted; a null result leaves polaWlasne null and skips the row.
                        var magTowar = towarySerwis.PobierzTowarMagazynowyCached(wierszStruktury.IdTowaru);
                        if (magTowar != null)
                        {
                            polaWlasne = magTowar.PolaWlasne.Select(p => p.ToPoleWlasne()).ToList();
                            cachePolaWlasne.Add(wierszStruktury.IdTowaru, polaWlasne);
                        }
                    }
                    else
                    {
                        polaWlasne = cachePolaWlasne[wierszStruktury.IdTowaru];
                    }

                    if (polaWlasne != null)
                    {
                        foreach (var polaWlasne2 in polaWlasne)
                        {
                            // Only fields whose column was registered from the product are
                            // written; fields the product lacks are ignored.
                            if (listaKolumnPolaWlasne.ContainsKey(GetNazwaKolumnyDlaPoleWlasne(polaWlasne2)))
                            {
                                wierszStruktury[GetNazwaKolumnyDlaPoleWlasne(polaWlasne2)] = polaWlasne2.WartoscPola;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike prices and custom fields, feature columns are not gated by any configuration
        /// flag.
        /// </summary>
        private void InicjalizujKolumnyCech(XpoTowary argTow)
        {
            _logger.Trace("InicjalizujKolumnyCech start");
            var cechy = argTow.Cechy;
            foreach (CechaStru cecha in cechy)
            {
                // Features with a blank name get no column.
                if (!string.IsNullOrWhiteSpace(cecha.Nazwa))
                {
                    var nazwaKolumny = GetNazwaKolumnyDlaCecha(cecha);
                    var colPomoc = treeList.Columns.ColumnByName(nazwaKolumny);
                    if (colPomoc == null)
                    {
                        colPomoc = new TreeListColumn();
                        colPomoc.Visible = false;
                        colPomoc.FieldName = nazwaKolumny;
                        colPomoc.Name = nazwaKolumny;
                        colPomoc.Caption = nazwaKolumny;
                        colPomoc.OptionsColumn.AllowEdit = false;
                        colPomoc.OptionsColumn.ReadOnly = true;
                        treeList.Columns.AddRange(new TreeListColumn[] { colPomoc });
                    }

                    // Feature values are kept in string columns.
                    if (!dsStruktura.Struktura.Columns.Contains(nazwaKolumny))
                    {
                        dsStruktura.Struktura.Columns.Add(nazwaKolumny, typeof(string));
                    }
                    // Two features whose names are equal would make Add throw here.
                    listaKolumnCech.Add(nazwaKolumny, colPomoc);
                }
            }


            foreach (Baza.Ds.DsStruktura.StrukturaRow wierszStruktury in dsStruktura.Struktura.Rows)
            {
                ZaladujCechyDlaTowaru(wierszStruktury);
            }

            _logger.Trace("InicjalizujKolumnyCech koniec");
        }

        private static string GetNazwaKolumnyDlaCecha(CechaStru cechaStru)
        {
            // For example a feature "Rozmiar" maps to the column "kolumnaCecha" followed by
            // "Rozmiar".
            return $"kolumnaCecha{cechaStru.Nazwa}";
        }

        private void ZaladujCechyDlaTowaru(Baza.Ds.DsStruktura.StrukturaRow wierszStruktury)
        {
            // Skips operation rows and rows without a positive goods id.
            if (!wierszStruktury.JestOperacja)
            {
                if (wierszStruktury.IdTowaru > 0)
                {
                    XpoTowary towar = this.pobierzTowarByTowId(wierszStruktury.IdTowaru);
                    foreach (var cecha in towar.Cechy)
                    {
                        // Only features that also exist on the main product have a column; the
                        // feature's Cecha value is written as the cell text.
                        if (listaKolumnCech.ContainsKey(GetNazwaKolumnyDlaCecha(cecha)))
                        {
                            wierszStruktury[GetNazwaKolumnyDlaCecha(cecha)] = cecha.Cecha;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the cost columns and adds one numeric column per price of the product, or hides
        /// the cost columns entirely.
        /// </summary>
        private void InicjalizujKolumnyCen(XpoTowary argTow)
        {
            _logger.Trace("InicjalizujKolumnyCen start");
            //-- show price fields when user has appropriate permissions
            if (KonfigAplikacjiGlobalny.PobierzKonfig().PokazujCenyWStrukturze && Db.Upraw.GetAuth("koszty_wariantu", false))
            {
                colKosztPracy.Visible = true;
                // ShowInCustomizationForm is switched together with Visible, so hidden cost
                // columns cannot be restored by the user through the customization form.
                colKosztPracy.OptionsColumn.ShowInCustomizationForm = true;
                colKosztyRazem.Visible = true;
                colKosztyRazem.OptionsColumn.ShowInCustomizationForm = true;
                collCena.Visible = true;
                collCena.OptionsColumn.ShowInCustomizationForm = true;
                collWartosc.Visible = true;
                collWartosc.OptionsColumn.ShowInCustomizationForm = true;
                var towarySerwis = new TowaryMagazynoweSerwis(null);
                var magazynTowar = towarySerwis.PobierzTowarMagazynowyCached(argTow.TowId);
                if (magazynTowar != null)
                {
                    // Duplicate price names are made unique before ToDictionary, which would
                    // otherwise throw on a repeated key.
                    OznaczDuplikatyKolumnCen(magazynTowar);
                }

                // When the product's goods item is not found there are no price columns, but the
                // rows are still walked below.
                var cenyDlaTowaru = magazynTowar == null
                    ? new Dictionary<string, decimal>()
                    : magazynTowar.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto);
                foreach (var cenaTowaru in cenyDlaTowaru)
                {
                    var nazwaColumny = cenaTowaru.Key;
                    var colPomoc = treeList.Columns.ColumnByName(nazwaColumny);
                    if (colPomoc == null)
                    {
                        colPomoc = new TreeListColumn();
                        colPomoc.Visible = false;
                        colPomoc.FieldName = nazwaColumny;
                        colPomoc.Name = nazwaColumny;
                        colPomoc.Caption = nazwaColumny;
                        colPomoc.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
                        // "n2" shows the price with two decimal places.
                        colPomoc.Format.FormatString = "n2";
                        colPomoc.OptionsColumn.AllowEdit = false;
                        colPomoc.OptionsColumn.ReadOnly = true;
                        treeList.Columns.AddRange(new TreeListColumn[] { colPomoc });
                    }

                    if (!dsStruktura.Struktura.Columns.Contains(nazwaColumny))
                    {
                        // Price columns are typed decimal so values keep their numeric form for
                        // the n2 format.
                        dsStruktura.Struktura.Columns.Add(nazwaColumny, typeof(decimal));
                    }
                    listaKolumnCen.Add(nazwaColumny, colPomoc);
                }


                foreach (Baza.Ds.DsStruktura.StrukturaRow wierszStruktury in dsStruktura.Struktura.Rows)
                {
                    ZaladujCenyDlaTowaru(wierszStruktury);
                }
            }
            else
            {
                colKosztPracy.Visible = false;
                colKosztPracy.OptionsColumn.ShowInCustomizationForm = false;
                colKosztyRazem.Visible = false;
                colKosztyRazem.OptionsColumn.ShowInCustomizationForm = false;
                collCena.Visible = false;
                collCena.OptionsColumn.ShowInCustomizationForm = false;
                collWartosc.Visible = false;
                collWartosc.OptionsColumn.ShowInCustomizationForm = false;
            }

            _logger.Trace("InicjalizujKolumnyCen koniec");
        }

        /// <summary>
        /// Renames repeated price names in place on the passed item by appending their position
        /// among the repeats; for example names A, A, A become A, A1, A2, which matches the column
        /// names built from the main product.
        /// </summary>
        private static void OznaczDuplikatyKolumnCen(MagazynTowar magazynTowar)
        {
            for (int i = 0; i < magazynTowar.Ceny.Count; i++)
            {
                var cena = magazynTowar.Ceny[i];
                // Each pass looks up the current name, so an entry that was already renamed is
                // only checked against its new name.
                var duplikaty = magazynTowar.Ceny.Where(c => c.Nazwa.Equals(cena.Nazwa)).ToArray();
                if (duplikaty.Length > 1)
                {
                    for (int k = 1; k < duplikaty.Length; k++)
                    {
                        duplikaty[k].Nazwa = $"{duplikaty[k].Nazwa}{k}";
                    }
                }
            }
        }

        private void ZaladujCenyDlaTowaru(Baza.Ds.DsStruktura.StrukturaRow wierszStruktury)
        {
            // Starts empty, so a goods item that is not found writes no prices.
            Dictionary<string, decimal> cenyTowaru = new Dictionary<string, decimal>();
            if (!wierszStruktury.JestOperacja)
            {
                if (wierszStruktury.IdTowaru > 0)
                {
                    if (!cacheCenTowarow.ContainsKey(wierszStruktury.IdTowaru))
                    {
                        var towarySerwis = new TowaryMagazynoweSerwis(null);
                        var magTowar = towarySerwis.PobierzTowarMagazynowyCached(wierszStruktury.IdTowaru);
                        if (magTowar != null)
                        {
                            // The same renaming as for the main product is applied, so a
                            // component's second price "Detal" lands in the column "Detal1".
                            OznaczDuplikatyKolumnCen(magTowar);
                            cenyTowaru = magTowar.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto);
                            cacheCenTowarow.Add(wierszStruktury.IdTowaru, cenyTowaru);
                        }

                    }
                    else
                    {
                        cenyTowaru = cacheCenTowarow[wierszStruktury.IdTowaru];
                    }

                    if (cenyTowaru != null)
                    {
                        foreach (var cenaTowaru in cenyTowaru)
                        {
                            // Prices whose name has no column from the main product are skipped.
                            if (listaKolumnCen.ContainsKey(cenaTowaru.Key))
                            {
                                wierszStruktury[cenaTowaru.Key] = cenaTowaru.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard form disposal: designer components are released only on an explicit Dispose
            // call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dodaje wariant na podstawie przekazanych danych wskazanych w struktrze
        /// </summary>
        private int AddNewWar(Wariant wariant)
        {
            // Creates a variant object from configuration for the current product and copies the
            // name, batch size, default flag and additional cost from the passed description.
            TowarySerwis towarySerwis = new TowarySerwis();
            XpoWarianty placeholder = towarySerwis.UtworzObiektWariantuTowaruZKonfiguracji(produkt);
            placeholder.Nazwa = wariant.Nazwa;
            placeholder.WielkoscPartii = wariant.WielkoscPartii;
            placeholder.DomyslnyWariant = wariant.DomyslnyWariant;
            placeholder.DodatkowyKosztWariantu = wariant.DodatkowyKosztWariantu;
            // The created object is stored back on the description, where the caller can reach it.
            wariant.NowyWariant = placeholder;
            // The new variant is added to the structure dataset, and the int returned by
            // AddWariant is returned unchanged.
            return dsStruktura.AddWariant(0, 0, null, placeholder, 1M, 1M, 1m, 0, 0m, "n", 0, "", "", 0);
        }

        /// <summary>
        /// Only warns; this handler neither closes the form nor blocks closing.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Find custom relation and check if skladnik usunięty
            bool contains = dsStruktura.Warianty.Any(x => x.Value.Skladniki.OfType<XpoSkladniki>().Any(y => y.Skladnik.Usuniety));
            if (contains)
            {
                MyMsgBox.Mess("Nie wszystkie pozycje struktury istnieją w systemie magazynowym");
            }
        }

        /// <summary>
        /// Wyświetla załączniki wybranego wariantu
        /// </summary>
        private void buttonZalaczniki_Click(object sender, EventArgs e)
        {
            // The focused node's data record is read as a DataRowView over the structure table.
            DataRowView dr = (DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode);
            int col = int.Parse(dr["ParentID"].ToString());
            // A ParentID other than zero marks a component row, so attachments are shown only for
            // top-level variant rows.
            if (col != 0)
            {
                MyMsgBox.Mess("Musisz wskazać wiersz wariantu, którego załączniki chcesz wyświetlić");
                return;
            }
            string stat = dr["Status"].ToString();
            // Rows with status "n" are skipped without any message.
            if (stat != "n")
            {
                // A missing variant shows a message instead of opening the attachments window.
                XpoWarianty war = (XpoWarianty)_sesja.GetObjectByKey(typeof(XpoWarianty), int.Parse(dr["WariantID"].ToString()), true);
                if (war == null)
                {
                    MyMsgBox.Mess("Brak takiego wariantu");
                    return;
                }
                // The view and presenter are linked both ways before WyswietlWidok; attachments
                // are read-only when the form is not editable.
                IZalacznikiWidok okno = new ZalacznikiWidok();
                ZalacznikiPresenter presenter = new ZalacznikiPresenter();
                okno.Presenter = presenter;
                presenter.ObiektZZalacznikami = war;
                presenter.Widok = okno;
                presenter.TylkoDoOdczytu = !czyEdit;
                presenter.WyswietlWidok();
            }
        }

        /// <summary>
        /// Returns true when the goods id occurs among the leaves computed for the variant's
        /// structure.
        /// </summary>
        private bool checkWar(XpoWarianty argWar, int argTowId)
        {
            // A null variant returns false without computing anything.
            if (argWar == null) return false;

            var wst = new WyliczanieStruktury();

            ArrayList wsk = wst.wyliczStruktureWariantu(argWar);
            bool ret = false;
            // Stops at the first leaf with a matching TowarId; an empty list gives false.
            foreach (Lisc ls in wsk)
            {
                if (ls.TowarId == argTowId)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
    }
}
