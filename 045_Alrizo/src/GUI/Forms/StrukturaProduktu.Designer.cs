using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;

namespace Alrizo.GUI.Forms
{
    // The form's designer piece: written from the fields and handlers the other pieces use
    // (the original designer file is not in the tree). Buttons sit in a strip above two tabs:
    // the structure tree and the percentage grid.
    public partial class StrukturaProduktu
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dvStruktura = new System.Data.DataView();
            this.dvStrukturaProcentowa = new System.Data.DataView();
            this.lblProdukt = new Label();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridControlStrukturaProcentowa = new DevExpress.XtraGrid.GridControl();
            this.gridViewStrukturaProcentowa = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemCalcEditIlosc = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
            this.repositoryItemSpinEditIlosc = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemSpinEditIloscWProcentach = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            var przyciski = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            var gora = new Panel { Dock = DockStyle.Top, Height = 70 };
            var zakladki = new TabControl { Dock = DockStyle.Fill };
            var stronaStruktura = new TabPage("Struktura");
            var stronaProcentowa = new TabPage("Struktura procentowa");
            this.SuspendLayout();

            // tree of the structure (DsStruktura.Struktura through dvStruktura)
            this.treeList.Dock = DockStyle.Fill;
            this.treeList.Name = "treeList";
            this.treeList.KeyFieldName = "ID";
            this.treeList.ParentFieldName = "ParentID";
            this.colWariant = kolumna("colWariant", "Wariant", "Wariant", 0);
            this.colKod = kolumna("colKod", "Kod", "Kod", 1);
            this.colNazwa = kolumna("colNazwa", "Nazwa", "Nazwa", 2);
            this.colNazwaSkladnika = kolumna("colNazwaSkladnika", "Nazwa składnika", "NazwaSkladnika", -1);
            this.colIlosc = kolumna("colIlosc", "Ilość", "Ilosc", 3);
            this.colIloscWProcentach = kolumna("colIloscWProcentach", "Ilość [%]", "IloscWProcentach", -1);
            this.colJednostka = kolumna("colJednostka", "Jm", "Jednostka", 4);
            this.colKolejnosc = kolumna("colKolejnosc", "Kolejność", "Kolejnosc", 5);
            this.treeListColumnNrOperacji = kolumna("treeListColumnNrOperacji", "Nr operacji", "NrOperacji", 6);
            this.collCena = kolumna("collCena", "Cena", "Cena", 7);
            this.collWartosc = kolumna("collWartosc", "Wartość", "Wartosc", 8);
            this.collWartosc.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
            this.colKosztPracy = kolumna("colKosztPracy", "Koszt pracy", "KosztPracy", 9);
            this.colKosztyRazem = kolumna("colKosztyRazem", "Koszty razem", "KosztyRazem", 10);
            this.colKosztyRazem.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
            this.colCzasPracy = kolumna("colCzasPracy", "Czas pracy", "CzasPracy", 11);
            this.collOpis = kolumna("collOpis", "Opis", "Opis", 12);
            this.collUwagi = kolumna("collUwagi", "Uwagi", "Uwagi", 13);
            this.treeListColumnWydzialSymbol = kolumna("treeListColumnWydzialSymbol", "Wydział", "WydzialSymbol", -1);
            this.treeListColumnWydzialNazwa = kolumna("treeListColumnWydzialNazwa", "Nazwa wydziału", "WydzialNazwa", -1);
            this.colWariantDomyslny = kolumna("colWariantDomyslny", "Domyślny", "WariantDomyslny", -1);
            this.colWariantDomyslny.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colUsuniety = kolumna("colUsuniety", "Usunięty", "czyUsuniety", -1);
            this.colUsuniety.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.treeListColumnNazwaOperatora = kolumna("treeListColumnNazwaOperatora", "Operator", "NazwaOperatora", -1);
            this.treeListColumnDataModyfikacji = kolumna("treeListColumnDataModyfikacji", "Data modyfikacji", "DataModyfikacji", -1);
            this.treeListColumnGrupa = kolumna("treeListColumnGrupa", "Grupa", "Grupa", -1);
            this.treeListColumnGrupaProduktowKod = kolumna("treeListColumnGrupaProduktowKod", "Grupa produktów", "GrupaProduktowKod", -1);
            this.treeListColumnGrupaProduktowNazwa = kolumna("treeListColumnGrupaProduktowNazwa", "Nazwa grupy produktów", "GrupaProduktowNazwa", -1);
            this.treeListColumnCenaAlrizo = kolumna("treeListColumnCenaAlrizo", "Cena Alrizo", "CenaAlrizo", -1);
            this.treeListColumnKosztAlrizo = kolumna("treeListColumnKosztAlrizo", "Koszt Alrizo", "KosztAlrizo", -1);
            this.treeListColumnKosztAlrizo.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
            this.treeListColumnKosztMaterialowAlrizo = kolumna("treeListColumnKosztMaterialowAlrizo", "Koszt materiałów Alrizo", "KosztMaterialowAlrizo", -1);
            this.treeListColumnKosztMaterialowAlrizo.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
            this.colMagazynKod = kolumna("colMagazynKod", "Magazyn", "MagazynKod", -1);
            this.colMagazynKod.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colMagazynNazwa = kolumna("colMagazynNazwa", "Nazwa magazynu", "MagazynNazwa", -1);
            this.colMagazynNazwa.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colDodatkowaNotatka = kolumna("colDodatkowaNotatka", "Dodatkowa notatka", "DodatkowaNotatka", -1);
            this.colDodatkowaNotatka.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemTextEdit, this.repositoryItemCheckEdit1 });
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.CustomUnboundColumnData += new DevExpress.XtraTreeList.CustomColumnDataEventHandler(this.treeList_CustomUnboundColumnData);
            this.treeList.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.treeList_PopupMenuShowing);
            stronaStruktura.Controls.Add(this.treeList);

            // percentage grid (the same table through dvStrukturaProcentowa)
            this.gridControlStrukturaProcentowa.Dock = DockStyle.Fill;
            this.gridControlStrukturaProcentowa.MainView = this.gridViewStrukturaProcentowa;
            this.gridControlStrukturaProcentowa.DataSource = this.dvStrukturaProcentowa;
            this.gridControlStrukturaProcentowa.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemCalcEditIlosc, this.repositoryItemSpinEditIlosc, this.repositoryItemSpinEditIloscWProcentach });
            this.gridViewStrukturaProcentowa.GridControl = this.gridControlStrukturaProcentowa;
            this.colID = kolumnaSiatki("colID", "ID", "ID", -1);
            this.colKod1 = kolumnaSiatki("colKod1", "Kod", "Kod", 0);
            this.colNazwa1 = kolumnaSiatki("colNazwa1", "Nazwa", "Nazwa", 1);
            this.colIloscWProcentach1 = kolumnaSiatki("colIloscWProcentach1", "Ilość [%]", "IloscWProcentach", 2);
            this.colIloscWProcentach1.ColumnEdit = this.repositoryItemSpinEditIloscWProcentach;
            this.colIlosc1 = kolumnaSiatki("colIlosc1", "Ilość", "IloscPartii", 3);
            this.colIlosc1.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.colIlosc1.ColumnEdit = this.repositoryItemSpinEditIlosc;
            this.colID.OptionsColumn.AllowEdit = this.colKod1.OptionsColumn.AllowEdit = this.colNazwa1.OptionsColumn.AllowEdit = false;
            this.gridViewStrukturaProcentowa.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewStrukturaProcentowa_CellValueChanged);
            this.gridViewStrukturaProcentowa.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewStrukturaProcentowa_CustomUnboundColumnData);
            this.repositoryItemSpinEditIlosc.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemSpinEditIlosc_EditValueChanging);
            this.repositoryItemSpinEditIloscWProcentach.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemSpinEditIloscWProcentach_EditValueChanging);
            this.repositoryItemSpinEditIloscWProcentach.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEditIloscWProcentach_EditValueChanged);
            stronaProcentowa.Controls.Add(this.gridControlStrukturaProcentowa);
            zakladki.TabPages.AddRange(new TabPage[] { stronaStruktura, stronaProcentowa });

            // buttons
            this.cmdAddWar = przycisk("cmdAddWar", "Dodaj wariant", this.cmdAddWar_Click, przyciski);
            this.cmdEditWar = przycisk("cmdEditWar", "Popraw wariant", this.cmdEditWar_Click, przyciski);
            this.cmdRemWar = przycisk("cmdRemWar", "Usuń wariant", this.cmdRemWar_Click, przyciski);
            this.cmdKopiuj = przycisk("cmdKopiuj", "Kopiuj wariant", this.cmdKopiuj_Click, przyciski);
            this.buttonSplaszcz = przycisk("buttonSplaszcz", "Spłaszcz wariant", this.buttonSplaszcz_Click, przyciski);
            this.cmdAddSkl = przycisk("cmdAddSkl", "Dodaj składnik", this.cmdAddSkl_Click, przyciski);
            this.cmdEditSkl = przycisk("cmdEditSkl", "Popraw składnik", this.cmdEditSkl_Click, przyciski);
            this.cmdRemSkl = przycisk("cmdRemSkl", "Usuń składnik", this.cmdRemSkl_Click, przyciski);
            this.cmdImport = przycisk("cmdImport", "Import", this.cmdImport_Click, przyciski);
            this.simpleButtonDodajOperacje = przycisk("simpleButtonDodajOperacje", "Dodaj operację", this.simpleButtonDodajOperacje_Click, przyciski);
            this.simpleButtonPoprawOperacje = przycisk("simpleButtonPoprawOperacje", "Popraw operację", this.simpleButtonPoprawOperacje_Click, przyciski);
            this.simpleButtonUsunOperacje = przycisk("simpleButtonUsunOperacje", "Usuń operację", this.simpleButtonUsunOperacje_Click, przyciski);
            this.simpleButtonListaOperacji = przycisk("simpleButtonListaOperacji", "Lista operacji", this.simpleButtonListaOperacji_Click, przyciski);
            this.cmdDispMat = przycisk("cmdDispMat", "Rozpisz materiały", this.cmdDispMat_Click, przyciski);
            this.cmdRozwin = przycisk("cmdRozwin", "Rozwiń", this.cmdRozwin_Click, przyciski);
            this.cmdZwin = przycisk("cmdZwin", "Zwiń", this.cmdZwin_Click, przyciski);
            this.cmdDrukuj = przycisk("cmdDrukuj", "Drukuj", this.cmdDrukuj_Click, przyciski);
            this.buttonDrukujWariant = przycisk("buttonDrukujWariant", "Drukuj wariant", this.buttonDrukujWariant_Click, przyciski);
            this.cmdWydrukOpisow = przycisk("cmdWydrukOpisow", "Wydruk opisów", this.cmdWydrukOpisow_Click, przyciski);
            this.buttonZalaczniki = przycisk("buttonZalaczniki", "Załączniki", this.buttonZalaczniki_Click, przyciski);
            this.definiowalnePolaDodatkoweButton = przycisk("definiowalnePolaDodatkoweButton", "Pola dodatkowe", this.definiowalnePolaDodatkoweButton_Click, przyciski);
            this.btnExit = przycisk("btnExit", "Zamknij", this.btnExit_Click, przyciski);
            // btnExit_Click only warns: the button's DialogResult closes the form
            this.btnExit.DialogResult = DialogResult.Cancel;

            // product name and the print / layout strip
            this.lblProdukt.Location = new System.Drawing.Point(8, 8);
            this.lblProdukt.Size = new System.Drawing.Size(600, 24);
            this.lblProdukt.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblProdukt.Name = "lblProdukt";
            this.formLay.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.formLay.Location = new System.Drawing.Point(760, 4);
            this.formLay.Size = new System.Drawing.Size(226, 63);
            this.formLay.LayName = "StrukturaProduktu";
            this.formLay.Tree = this.treeList;
            this.formLay.Name = "formLay";
            gora.Controls.AddRange(new Control[] { this.lblProdukt, this.formLay });

            this.ClientSize = new System.Drawing.Size(990, 640);
            this.Controls.Add(zakladki);
            this.Controls.Add(przyciski);
            this.Controls.Add(gora);
            this.Name = "StrukturaProduktu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Struktura produktu";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Load += new System.EventHandler(this.StrukturaProduktu_Load);
            this.Shown += new System.EventHandler(this.StrukturaProduktu_Shown);
            this.ResumeLayout(false);
        }

        private TreeListColumn kolumna(string nazwa, string opis, string pole, int indeks)
        {
            var c = new TreeListColumn { Name = nazwa, Caption = opis, FieldName = pole, Visible = indeks >= 0 };
            if (indeks >= 0) c.VisibleIndex = indeks;
            this.treeList.Columns.Add(c);
            return c;
        }

        private DevExpress.XtraGrid.Columns.GridColumn kolumnaSiatki(string nazwa, string opis, string pole, int indeks)
        {
            var c = new DevExpress.XtraGrid.Columns.GridColumn { Name = nazwa, Caption = opis, FieldName = pole, Visible = indeks >= 0 };
            if (indeks >= 0) c.VisibleIndex = indeks;
            this.gridViewStrukturaProcentowa.Columns.Add(c);
            return c;
        }

        private static SimpleButton przycisk(string nazwa, string tekst, System.EventHandler akcja, FlowLayoutPanel pasek)
        {
            var b = new SimpleButton { Name = nazwa, Text = tekst, AutoSize = true };
            b.Click += akcja;
            pasek.Controls.Add(b);
            return b;
        }
    }
}
