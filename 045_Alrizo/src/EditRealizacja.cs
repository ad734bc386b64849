/*
 * Assigns a worker to one or more production sub-orders through a modal dialog, and hands the
 * assignment to RealizacjaZleceniaSerwis; static helpers build and print job cards for those
 * sub-orders. Three constructors prepare the state: one for a single order and sub-order number,
 * which fills the read-only fields and default warehouses, and two for batches, which hide those
 * fields, collect sub-orders in zleceniaProdukcyjne and gather problems in bledy. Constructors
 * that finish their setup call EditRealizacjaRun, which loads the print-prompt setting into
 * czyDruk. On Zapisz the chosen Pracownik goes to the service together with Wydruk and
 * WydrukZbiorczyZlecenNaWydziale as print callbacks. Batch printing reuses one static set of
 * printer settings, captured by reportsStartPrintEventHandler.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Linq;

using DevExpress.Xpo;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using Alrizo.Forms;
using Alrizo.Baza;
using Alrizo.Baza.MyXtraGrid;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Logowanie;
using Alrizo.Types;
using Alrizo.Baza.Forms;
using Alrizo.UI.Reports;

using AppTools;

namespace Alrizo
{
    /// <summary>
    /// Dialog with three construction modes: single sub-order, main orders paired with sub-order
    /// numbers, or a ready list of production sub-orders. Only the single mode shows number,
    /// product, quantity and warehouse editors; the batch modes hide them in the layout.
    /// </summary>
    public class EditRealizacja : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraEditors.SimpleButton btnExit;
        private DevExpress.XtraEditors.SimpleButton btnZapisz;
        private DevExpress.XtraEditors.CheckEdit checkEditBezDruku;
        private DevExpress.XtraEditors.CheckEdit checkEditPrzydzielBezDokumentow;
        private System.ComponentModel.IContainer components;
        private Alrizo.Baza.DsMagazyn dsMagazyn;
        private System.Data.DataView dvMagazyny;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditKodPrac;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazynPw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazynRW;

        /// <summary>
        /// Static, so it is shared by every instance and every static print helper for the life of
        /// the process. It holds the printer settings from the first print that reached
        /// reportsStartPrintEventHandler, and those settings are applied to each later print.
        /// </summary>
        private static System.Drawing.Printing.PrinterSettings prnSettings;
        private DevExpress.XtraEditors.TextEdit textIlosc;
        private DevExpress.XtraEditors.TextEdit textNumer;
        private DevExpress.XtraEditors.TextEdit textProdukt;

        private DevExpress.XtraLayout.LayoutControl EditRealizacjalayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem checkEditPrzydzielBezDokumentowitem;
        private DevExpress.XtraLayout.LayoutControlItem checkEditBezDrukuitem;
        private DevExpress.XtraLayout.LayoutControlItem btnExititem;
        private DevExpress.XtraLayout.LayoutControlItem btnZapiszitem;
        private DevExpress.XtraLayout.LayoutControlGroup groupBox1item;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditMagazynPwitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditMagazynRWitem;
        private DevExpress.XtraLayout.LayoutControlItem textIloscitem;
        private DevExpress.XtraLayout.LayoutControlItem textProduktitem;
        private DevExpress.XtraLayout.LayoutControlItem textNumeritem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditKodPracitem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;

        /// <summary>
        /// Read once when the form is built; EditRealizacjaRun copies its print-prompt setting into
        /// czyDruk.
        /// </summary>
        Alrizo.Baza.KonfigAplikacji konfiguracja = Alrizo.Baza.KonfigAplikacji.PobierzKonfig();

        /// <summary>
        /// Session of the first order passed in. It feeds the worker service and the designer
        /// collection through xpCollectionPracownicy_ResolveSession, so it must be set before
        /// either is used.
        /// </summary>
        private Session _sesja;

        /// <summary>
        /// Set only by the single-order constructor from the department's BezDokum flag, and there
        /// it decides whether the warehouse pickers stay visible.
        /// </summary>
        private bool bezDokum;
        /// <summary>
        /// Problems found while preparing a batch, mostly as pairs of entries: an order number,
        /// then a message. It stays null in the single-order mode and is cleared at the start of
        /// each Zapisz click.
        /// </summary>
        private ArrayList bledy;
        /// <summary>
        /// Print-prompt mode passed to the service on save; the configuration sets it, and
        /// checkEditBezDruku can override it with NieWypisuj.
        /// </summary>
        private EnumPytanieOWydrukZleceniaPrzyBilansowaniu czyDruk;

        /// <summary>
        /// True in both batch modes, and it sends btnZapisz_Click down the multi-order branch,
        /// which ignores the warehouse editors.
        /// </summary>
        private bool czyMulti;

        /// <summary>
        /// Full number of the single sub-order, shown in textNumer.
        /// </summary>
        private string numer;

        /// <summary>
        /// Numery zleceń dla których kliknięto na realizację
        /// </summary>
        private ArrayList numeryPodzlecen;

        /// <summary>
        /// Sub-order number given to the single-order constructor and used to look up zlecProd.
        /// </summary>
        private int podNumer;

        // Jeżli realizacja odbywa się dla kilka zleceń " wiele zleceń" to
        // jeżeli we wszystkich będzie taki sam wydział to będzie przyszłego realizacyjny to
        // realizacja będzie dla wszystkich jednakowa - krok pierwszy kliknij w Magazyn i wybierz magazyn
        // krok drugi wejdź w pracownik i wybierz pracownika
        // Jeżli wydział będzie miał zaznaczone "Brak dokumentów" to informacje już nie będą się w tym eknranie skumulować 
        // tylko będzie trzeba przydzielić każmu zleceniu z osobna magazyn i pracownika
        private bool wieleWydzialowRealizacji;

        /// <summary>
        /// Department that carries out the work. In the main-order batch mode it is the first
        /// department found for a main order; for a sub-order it is overwritten on each pass. It is
        /// passed to the service on save.
        /// </summary>
        private Alrizo.Baza.Tabele.XpoWydzialy wydzReal;

        /// <summary>
        /// Designer collection of Pracownik objects; each constructor replaces the lookup's data
        /// source with the active workers from PracownicySerwis.
        /// </summary>
        private XPCollection xpCollectionPracownicy;

        /// <summary>
        /// Main orders from the first batch constructor; the item at index i pairs with
        /// numeryPodzlecen[i].
        /// </summary>
        private ArrayList zleceniaGlowne;

        /// <summary>
        /// Sub-orders that will get the worker on save in batch mode; btnZapisz_Click copies them
        /// into a typed list for the service.
        /// </summary>
        private ArrayList zleceniaProdukcyjne;
        /// <summary>
        /// Zlecenie dla którego otwarty został ten ekran w sytuacji realizacji pojedynczej
        /// </summary>
        private Alrizo.Baza.Tabele.XpoZlecenia zlecenie;

        /// <summary>
        /// Zlecenie dla którego otwarty został ten ekran w sytuacji realizacji pojedynczej
        /// </summary>
        private XpoZleceniaProdukcyjne zlecProd;

        /// <summary>
        /// Designer-built layout. The worker lookup uses ValueMember "This", so its EditValue is
        /// the Pracownik object itself, which btnZapisz_Click casts back. Zapisz and Wyjdź carry
        /// DialogResult OK and Cancel and are the Accept and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textNumer = new DevExpress.XtraEditors.TextEdit();
            this.EditRealizacjalayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.checkEditPrzydzielBezDokumentow = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditBezDruku = new DevExpress.XtraEditors.CheckEdit();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.btnZapisz = new DevExpress.XtraEditors.SimpleButton();
            this.lookUpEditMagazynPw = new DevExpress.XtraEditors.LookUpEdit();
            this.dsMagazyn = new Alrizo.Baza.DsMagazyn();
            this.lookUpEditMagazynRW = new DevExpress.XtraEditors.LookUpEdit();
            this.textIlosc = new DevExpress.XtraEditors.TextEdit();
            this.textProdukt = new DevExpress.XtraEditors.TextEdit();
            this.lookUpEditKodPrac = new DevExpress.XtraEditors.LookUpEdit();
            this.xpCollectionPracownicy = new DevExpress.Xpo.XPCollection(this.components);
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.checkEditPrzydzielBezDokumentowitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkEditBezDrukuitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnExititem = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnZapiszitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.groupBox1item = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lookUpEditMagazynPwitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.lookUpEditMagazynRWitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textIloscitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textProduktitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textNumeritem = new DevExpress.XtraLayout.LayoutControlItem();
            this.lookUpEditKodPracitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            this.dvMagazyny = new System.Data.DataView();
            ((System.ComponentModel.ISupportInitialize)(this.textNumer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditRealizacjalayoutControl1ConvertedLayout)).BeginInit();
            this.EditRealizacjalayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzydzielBezDokumentow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBezDruku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynPw.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynRW.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textIlosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProdukt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKodPrac.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionPracownicy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzydzielBezDokumentowitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBezDrukuitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExititem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZapiszitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynPwitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynRWitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textIloscitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProduktitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNumeritem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKodPracitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).BeginInit();
            this.SuspendLayout();
            // 
            // textNumer
            // 
            this.textNumer.EditValue = "";
            this.textNumer.Location = new System.Drawing.Point(109, 24);
            this.textNumer.Name = "textNumer";
            this.textNumer.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textNumer.Properties.MaxLength = 5;
            this.textNumer.Properties.ReadOnly = true;
            this.textNumer.Size = new System.Drawing.Size(220, 20);
            this.textNumer.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.textNumer.TabIndex = 1;
            // 
            // EditRealizacjalayoutControl1ConvertedLayout
            // 
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.checkEditPrzydzielBezDokumentow);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.checkEditBezDruku);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.btnExit);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.btnZapisz);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.lookUpEditMagazynPw);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.lookUpEditMagazynRW);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.textIlosc);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.textProdukt);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.textNumer);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.lookUpEditKodPrac);
            this.EditRealizacjalayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditRealizacjalayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.EditRealizacjalayoutControl1ConvertedLayout.Name = "EditRealizacjalayoutControl1ConvertedLayout";
            this.EditRealizacjalayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.EditRealizacjalayoutControl1ConvertedLayout.Size = new System.Drawing.Size(463, 219);
            this.EditRealizacjalayoutControl1ConvertedLayout.TabIndex = 9;
            // 
            // checkEditPrzydzielBezDokumentow
            // 
            this.checkEditPrzydzielBezDokumentow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditPrzydzielBezDokumentow.Location = new System.Drawing.Point(345, 36);
            this.checkEditPrzydzielBezDokumentow.Name = "checkEditPrzydzielBezDokumentow";
            this.checkEditPrzydzielBezDokumentow.Properties.Caption = "Bez dokumnetów";
            this.checkEditPrzydzielBezDokumentow.Size = new System.Drawing.Size(106, 20);
            this.checkEditPrzydzielBezDokumentow.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.checkEditPrzydzielBezDokumentow.TabIndex = 8;
            // 
            // checkEditBezDruku
            // 
            this.checkEditBezDruku.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditBezDruku.Location = new System.Drawing.Point(345, 12);
            this.checkEditBezDruku.Name = "checkEditBezDruku";
            this.checkEditBezDruku.Properties.Caption = "Bez wydruku";
            this.checkEditBezDruku.Size = new System.Drawing.Size(106, 20);
            this.checkEditBezDruku.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.checkEditBezDruku.TabIndex = 7;
            this.checkEditBezDruku.CheckedChanged += new System.EventHandler(this.checkEditBezDruku_CheckedChanged);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(345, 185);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(106, 22);
            this.btnExit.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "&Wyjdź";
            // 
            // btnZapisz
            // 
            this.btnZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZapisz.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnZapisz.Location = new System.Drawing.Point(345, 159);
            this.btnZapisz.Name = "btnZapisz";
            this.btnZapisz.Size = new System.Drawing.Size(106, 22);
            this.btnZapisz.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.btnZapisz.TabIndex = 4;
            this.btnZapisz.Text = "&Zapisz";
            this.btnZapisz.Click += new System.EventHandler(this.btnZapisz_Click);
            // 
            // lookUpEditMagazynPw
            // 
            this.lookUpEditMagazynPw.Location = new System.Drawing.Point(109, 144);
            this.lookUpEditMagazynPw.Name = "lookUpEditMagazynPw";
            this.lookUpEditMagazynPw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynPw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynPw.Properties.DataSource = this.dvMagazyny;
            this.lookUpEditMagazynPw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynPw.Properties.NullText = "";
            this.lookUpEditMagazynPw.Properties.ValueMember = "ID";
            this.lookUpEditMagazynPw.Size = new System.Drawing.Size(220, 20);
            this.lookUpEditMagazynPw.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynPw.TabIndex = 36;
            // 
            // dsMagazyn
            // 
            this.dsMagazyn.DataSetName = "DatasetMagazyn";
            this.dsMagazyn.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsMagazyn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // lookUpEditMagazynRW
            // 
            this.lookUpEditMagazynRW.Location = new System.Drawing.Point(109, 120);
            this.lookUpEditMagazynRW.Name = "lookUpEditMagazynRW";
            this.lookUpEditMagazynRW.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynRW.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynRW.Properties.DataSource = this.dvMagazyny;
            this.lookUpEditMagazynRW.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynRW.Properties.NullText = "";
            this.lookUpEditMagazynRW.Properties.ValueMember = "ID";
            this.lookUpEditMagazynRW.Size = new System.Drawing.Size(220, 20);
            this.lookUpEditMagazynRW.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynRW.TabIndex = 34;
            // 
            // textIlosc
            // 
            this.textIlosc.EditValue = "";
            this.textIlosc.Location = new System.Drawing.Point(109, 72);
            this.textIlosc.Name = "textIlosc";
            this.textIlosc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.textIlosc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.textIlosc.Properties.MaxLength = 80;
            this.textIlosc.Properties.ReadOnly = true;
            this.textIlosc.Size = new System.Drawing.Size(220, 20);
            this.textIlosc.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.textIlosc.TabIndex = 5;
            // 
            // textProdukt
            // 
            this.textProdukt.EditValue = "";
            this.textProdukt.Location = new System.Drawing.Point(109, 48);
            this.textProdukt.Name = "textProdukt";
            this.textProdukt.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.textProdukt.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.textProdukt.Properties.MaxLength = 80;
            this.textProdukt.Properties.ReadOnly = true;
            this.textProdukt.Size = new System.Drawing.Size(220, 20);
            this.textProdukt.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.textProdukt.TabIndex = 3;
            // 
            // lookUpEditKodPrac
            // 
            this.lookUpEditKodPrac.Location = new System.Drawing.Point(109, 96);
            this.lookUpEditKodPrac.Name = "lookUpEditKodPrac";
            this.lookUpEditKodPrac.Properties.AutoSearchColumnIndex = 1;
            this.lookUpEditKodPrac.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditKodPrac.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Kod", "Kod"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Imie", "Imię", 35, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwisko", "Nazwisko", 70, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditKodPrac.Properties.DataSource = this.xpCollectionPracownicy;
            this.lookUpEditKodPrac.Properties.DisplayMember = "Skrot";
            this.lookUpEditKodPrac.Properties.NullText = "";
            this.lookUpEditKodPrac.Properties.PopupWidth = 250;
            this.lookUpEditKodPrac.Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoSearch;
            this.lookUpEditKodPrac.Properties.ValueMember = "This";
            this.lookUpEditKodPrac.Size = new System.Drawing.Size(220, 20);
            this.lookUpEditKodPrac.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.lookUpEditKodPrac.TabIndex = 6;
            // 
            // xpCollectionPracownicy
            // 
            this.xpCollectionPracownicy.ObjectType = typeof(Alrizo.Baza.Tabele.Pracownik);
            this.xpCollectionPracownicy.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpCollectionPracownicy_ResolveSession);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkEditPrzydzielBezDokumentowitem,
            this.checkEditBezDrukuitem,
            this.btnExititem,
            this.btnZapiszitem,
            this.groupBox1item,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(463, 219);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // checkEditPrzydzielBezDokumentowitem
            // 
            this.checkEditPrzydzielBezDokumentowitem.Control = this.checkEditPrzydzielBezDokumentow;
            this.checkEditPrzydzielBezDokumentowitem.Location = new System.Drawing.Point(333, 24);
            this.checkEditPrzydzielBezDokumentowitem.Name = "checkEditPrzydzielBezDokumentowitem";
            this.checkEditPrzydzielBezDokumentowitem.Size = new System.Drawing.Size(110, 24);
            this.checkEditPrzydzielBezDokumentowitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditPrzydzielBezDokumentowitem.TextVisible = false;
            // 
            // checkEditBezDrukuitem
            // 
            this.checkEditBezDrukuitem.Control = this.checkEditBezDruku;
            this.checkEditBezDrukuitem.Location = new System.Drawing.Point(333, 0);
            this.checkEditBezDrukuitem.Name = "checkEditBezDrukuitem";
            this.checkEditBezDrukuitem.Size = new System.Drawing.Size(110, 24);
            this.checkEditBezDrukuitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditBezDrukuitem.TextVisible = false;
            // 
            // btnExititem
            // 
            this.btnExititem.Control = this.btnExit;
            this.btnExititem.Location = new System.Drawing.Point(333, 173);
            this.btnExititem.Name = "btnExititem";
            this.btnExititem.Size = new System.Drawing.Size(110, 26);
            this.btnExititem.TextSize = new System.Drawing.Size(0, 0);
            this.btnExititem.TextVisible = false;
            // 
            // btnZapiszitem
            // 
            this.btnZapiszitem.Control = this.btnZapisz;
            this.btnZapiszitem.Location = new System.Drawing.Point(333, 147);
            this.btnZapiszitem.Name = "btnZapiszitem";
            this.btnZapiszitem.Size = new System.Drawing.Size(110, 26);
            this.btnZapiszitem.TextSize = new System.Drawing.Size(0, 0);
            this.btnZapiszitem.TextVisible = false;
            // 
            // groupBox1item
            // 
            this.groupBox1item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lookUpEditMagazynPwitem,
            this.lookUpEditMagazynRWitem,
            this.textIloscitem,
            this.textProduktitem,
            this.textNumeritem,
            this.lookUpEditKodPracitem,
            this.emptySpaceItem2});
            this.groupBox1item.Location = new System.Drawing.Point(0, 0);
            this.groupBox1item.Name = "groupBox1item";
            this.groupBox1item.Size = new System.Drawing.Size(333, 199);
            this.groupBox1item.Text = " ";
            this.groupBox1item.TextVisible = false;
            // 
            // lookUpEditMagazynPwitem
            // 
            this.lookUpEditMagazynPwitem.Control = this.lookUpEditMagazynPw;
            this.lookUpEditMagazynPwitem.Location = new System.Drawing.Point(0, 120);
            this.lookUpEditMagazynPwitem.Name = "lookUpEditMagazynPwitem";
            this.lookUpEditMagazynPwitem.Size = new System.Drawing.Size(309, 24);
            this.lookUpEditMagazynPwitem.Text = "Magazyn PW:";
            this.lookUpEditMagazynPwitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynPwitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // lookUpEditMagazynRWitem
            // 
            this.lookUpEditMagazynRWitem.Control = this.lookUpEditMagazynRW;
            this.lookUpEditMagazynRWitem.Location = new System.Drawing.Point(0, 96);
            this.lookUpEditMagazynRWitem.Name = "lookUpEditMagazynRWitem";
            this.lookUpEditMagazynRWitem.Size = new System.Drawing.Size(309, 24);
            this.lookUpEditMagazynRWitem.Text = "Magazyn RW:";
            this.lookUpEditMagazynRWitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynRWitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // textIloscitem
            // 
            this.textIloscitem.Control = this.textIlosc;
            this.textIloscitem.Location = new System.Drawing.Point(0, 48);
            this.textIloscitem.Name = "textIloscitem";
            this.textIloscitem.Size = new System.Drawing.Size(309, 24);
            this.textIloscitem.Text = "Ilość :";
            this.textIloscitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.textIloscitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // textProduktitem
            // 
            this.textProduktitem.Control = this.textProdukt;
            this.textProduktitem.Location = new System.Drawing.Point(0, 24);
            this.textProduktitem.Name = "textProduktitem";
            this.textProduktitem.Size = new System.Drawing.Size(309, 24);
            this.textProduktitem.Text = "Produkt :";
            this.textProduktitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.textProduktitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // textNumeritem
            // 
            this.textNumeritem.Control = this.textNumer;
            this.textNumeritem.Location = new System.Drawing.Point(0, 0);
            this.textNumeritem.Name = "textNumeritem";
            this.textNumeritem.Size = new System.Drawing.Size(309, 24);
            this.textNumeritem.Text = "Numer :";
            this.textNumeritem.TextLocation = DevExpress.Utils.Locations.Left;
            this.textNumeritem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // lookUpEditKodPracitem
            // 
            this.lookUpEditKodPracitem.Control = this.lookUpEditKodPrac;
            this.lookUpEditKodPracitem.Location = new System.Drawing.Point(0, 72);
            this.lookUpEditKodPracitem.Name = "lookUpEditKodPracitem";
            this.lookUpEditKodPracitem.Size = new System.Drawing.Size(309, 24);
            this.lookUpEditKodPracitem.Text = "Kod pracownika :";
            this.lookUpEditKodPracitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditKodPracitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 144);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(309, 31);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(333, 48);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(110, 99);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // dvMagazyny
            // 
            this.dvMagazyny.Table = this.dsMagazyn.Magazyny;
            // 
            // EditRealizacja
            // 
            this.AcceptButton = this.btnZapisz;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(463, 219);
            this.ControlBox = false;
            this.Controls.Add(this.EditRealizacjalayoutControl1ConvertedLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditRealizacja";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wydanie zlecenia";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Load += new System.EventHandler(this.DokEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textNumer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditRealizacjalayoutControl1ConvertedLayout)).EndInit();
            this.EditRealizacjalayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzydzielBezDokumentow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBezDruku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynPw.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynRW.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textIlosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProdukt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKodPrac.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionPracownicy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzydzielBezDokumentowitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBezDrukuitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExititem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZapiszitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynPwitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynRWitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textIloscitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProduktitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNumeritem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKodPracitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Batch mode for main orders, each with a parallel sub-order number; numeryPodzlecen[i]
        /// must hold a boxed int for zleceniaGlowne[i]. For example, with orders [A, B] and numbers
        /// [1, 3], sub-order 1 of A and sub-order 3 of B are checked.
        /// </summary>
        public EditRealizacja(ArrayList argZleceniaGlowne, ArrayList argNumeryPodzlecen)
        {
            zleceniaGlowne = argZleceniaGlowne;
            numeryPodzlecen = argNumeryPodzlecen;

            // Designer setup runs after the two lists are stored but before any control is touched
            // below.
            InitializeComponent();

            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            // With no orders the else branch shows a message and closes, and session and worker
            // list stay unset.
            if (zleceniaGlowne.Count > 0)
            {
                // The session of the first order serves the whole batch and the worker lookup.
                var zl = zleceniaGlowne[0] as XpoZlecenia;
                _sesja = zl.Session;


                var pracServ = new PracownicySerwis(_sesja);
                lookUpEditKodPrac.Properties.DataSource = pracServ.PobierzAktywnychPracownikow();

                // Without the zlec_przydziel right the form closes before any list is built, so
                // bledy and zleceniaProdukcyjne stay null.
                if (!Db.Upraw.GetAuth("zlec_przydziel"))
                {
                    Close();
                    return;
                }

                zleceniaProdukcyjne = new ArrayList();

                bledy = new ArrayList();

                czyMulti = true;

                // Number, product, quantity and both warehouse fields describe one sub-order, so
                // batch mode hides them and leaves only the worker and the check boxes.
                textIloscitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
                textNumeritem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
                textProduktitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
                lookUpEditMagazynRWitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
                lookUpEditMagazynPwitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;

                for (int i = 0; i < zleceniaGlowne.Count; i++)
                {
                    XpoZlecenia zleceniaGl = (XpoZlecenia)zleceniaGlowne[i];
                    int zleceniProdNr = (int)numeryPodzlecen[i];

                    // Reloads the main order so the checks below see current database values; the
                    // composition from GetSklad is not used afterwards.
                    zleceniaGl.Reload();
                    var sklad = zleceniaGl.GetSklad();

                    XpoZleceniaProdukcyjne dopuscZleceniaProd = ZleceniaProdukcyjneSerwis.ZnajdzPodzlecenieRealizowalneONumerze(zleceniaGl, zleceniProdNr);

                    if (dopuscZleceniaProd == null)
                    {
                        // A number with no sub-order ready for this order aborts the whole
                        // constructor with an exception instead of being noted in bledy.
                        throw new Exception("Błędne zlecenie produkcyjne");
                    }
                    dopuscZleceniaProd.Reload();

                    // Aggregated sub-orders are noted and skipped, so they never reach
                    // zleceniaProdukcyjne.
                    if (dopuscZleceniaProd.Agregujace != null)
                    {
                        bledy.Add(string.Format("{0}:{1}", zleceniaGl.Numer, dopuscZleceniaProd.Numer));
                        bledy.Add("Nie można realizować zleceń zagregowanych");
                        continue;
                    }

                    int towId;
                    // A sub-order flagged as the main one takes its department from the order's
                    // main product; any other takes it from the sub-order itself.
                    if (dopuscZleceniaProd.ZlecenieGlowne)
                    {
                        if (zleceniaGl.ZlecenieGlowne == null || zleceniaGl.ProduktGlowny == null)
                        {
                            throw new Exception(string.Format("{0}:{1} - Błędne zlecenie : brak produktu głównego ", zleceniaGl.Numer, dopuscZleceniaProd.Numer));
                        }

                        towId = zleceniaGl.ProduktGlowny.TowId;

                        // Only the first main-order department found is kept, so later main orders
                        // in the batch do not change wydzReal.
                        if (wydzReal == null)
                            wydzReal = zleceniaGl.ProduktGlowny.Wydzial;
                        if (wydzReal == null)
                        {
                            bledy.Add(zleceniaGl.Numer + ":" + dopuscZleceniaProd.Numer);
                            bledy.Add("Brak wydziału realizacji");
                            continue;
                        }
                        
                        // The caption is rewritten on each pass, so the last valid order decides
                        // it.
                        Text = "Realizacja zleceń : " + wydzReal.Nazwa;
                    }
                    else
                    {
                        // For ordinary sub-orders wydzReal is replaced on each pass, so the last
                        // one processed is what the service receives on save.
                        wydzReal = dopuscZleceniaProd.GetWydzial();
                        if (wydzReal == null)
                        {
                            bledy.Add(zleceniaGl.Numer + ":" + dopuscZleceniaProd.Numer);
                            bledy.Add("Brak wydziału realizacji");
                            continue;
                        }

                        towId = dopuscZleceniaProd.Skladnik.Towar.TowId;

                        Text = "Realizacja zlecenia : " + dopuscZleceniaProd.Skladnik.Towar.Wydzial.Nazwa;
                    }

                    // Departments that work without documents need per-order warehouse and worker
                    // choices, which this batch screen does not offer, so such orders are skipped.
                    if (wydzReal.BezDokum)
                    {
                        bledy.Add(zleceniaGl.Numer + ":" + dopuscZleceniaProd.Numer);
                        bledy.Add("Wydział bez dokumentów - można realizować tylko pojedynczo");
                        continue;
                    }

                    // Added before the balance, stock and worker checks, so an order flagged by
                    // those checks is still in the list sent to the service.
                    zleceniaProdukcyjne.Add(dopuscZleceniaProd);

                    if (!zleceniaGl.StatB)
                    {
                        bledy.Add(zleceniaGl.Numer + ":" + dopuscZleceniaProd.Numer);
                        bledy.Add("Zlecenie nie było bilnsowane");
                        continue;
                    }

                    // A stock shortage is noted without continue, so the worker check below still
                    // runs for the same order.
                    if (!dopuscZleceniaProd.Check())
                    {
                        bledy.Add(zleceniaGl.Numer + ":" + dopuscZleceniaProd.Numer);
                        bledy.Add("Na stanie nie ma wystarczającej ilości składników do realizacji");
                    }

                    if (dopuscZleceniaProd.KodPracownika != null)
                    {
                        bledy.Add(zleceniaGl.Numer + ":" + dopuscZleceniaProd.Numer);
                        bledy.Add("Zlecenie ma już przydzielonego pracownika");
                        continue;
                    }
                }
            }
            else
            {
                MyMsgBox.Mess("Nie wybrano zleceń do realizacji");
                Close();

            }

            // Loads the print-prompt setting into czyDruk; the early returns above skip it.
            EditRealizacjaRun();

        }

        /// <summary>
        /// Single mode for one main order and the number of one of its sub-orders. It fills the
        /// read-only fields and default warehouses and preselects any worker already assigned.
        /// </summary>
        public EditRealizacja(XpoZlecenia argZlec, int argNr)
        {
            czyMulti = false;
            zlecenie = argZlec;
            _sesja = argZlec.Session;
            

            InitializeComponent();

            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            var pracServ = new PracownicySerwis(_sesja);
            lookUpEditKodPrac.Properties.DataSource = pracServ.PobierzAktywnychPracownikow();

            // Same permission gate as the batch modes; closing here leaves warehouses and fields
            // unset.
            if (!Db.Upraw.GetAuth("zlec_przydziel"))
            {
                Close();
                return;
            }

            var zSession = zlecenie.Session;
            // Reloads the order so the sub-order lookup and the later StatZ check in DokEdit_Load
            // use current data.
            zlecenie.Reload();
            var sklad = zlecenie.GetSklad();

            podNumer = argNr;
            zlecProd = ZleceniaProdukcyjneSerwis.ZnajdzPodzlecenieRealizowalneONumerze(zlecenie, podNumer);

            // No sub-order ready under that number closes the form silently.
            if (zlecProd == null)
            {
                Close();
                return;
            }


            // jeżeli zlecenie jest "agregujące" to wyjdź z procedury.
            if (zlecProd.Agregujace != null)
            {
                MyMsgBox.Mess("Nie można realizować zleceń zagregowanych");
                Close();
                return;
            }

            // PelnyNumer is shown as is; textNumer is read-only, so its five-character limit
            // applies only to typing.
            numer = zlecProd.PelnyNumer;
            textNumer.Text = numer;
            textIlosc.Text = zlecProd.Ilosc.ToString();


            // The warehouse list is refilled from the shared store and bound to both pickers
            // before default ids are set, so the lookups can resolve those ids.
            Db.Mag.FillMagazyny();
            dvMagazyny.Table = Db.Mag.DsMagazyn.Magazyny;

            lookUpEditMagazynPw.Properties.DataSource = dvMagazyny;
            lookUpEditMagazynRW.Properties.DataSource = dvMagazyny;

            // The RW picker gets the configured raw-material warehouse; the PW picker gets the
            // sub-order's own choice for finished goods or production, depending on ProduktGotowy.
            lookUpEditMagazynRW.EditValue = Alrizo.Baza.Param.GetMagId(RodzajMagazynu.SuroweRW);
            if (zlecProd.ProduktGotowy)
            {
                lookUpEditMagazynPw.EditValue = zlecProd.GetPwMagId(RodzajMagazynu.TowaryGP);
            }
            else
            {
                lookUpEditMagazynPw.EditValue = zlecProd.GetPwMagId(RodzajMagazynu.ProdukcjaPW);
            }

            int towId;

            // Same department selection as in batch mode, except that each failure shows a message
            // and closes the form.
            if (zlecProd.ZlecenieGlowne)
            {
                if (zlecenie.ZlecenieGlowne == null || zlecenie.ProduktGlowny == null)
                {
                    MyMsgBox.Mess("Błędne zlecenie : brak produktu głównego");
                    Close();
                    return;
                }

                towId = zlecenie.ProduktGlowny.TowId;
                if (wydzReal == null)
                    wydzReal = zlecenie.ProduktGlowny.Wydzial;
                if (wydzReal == null)
                {
                    MyMsgBox.Mess("brak wydziału realizacji");
                    Close();
                    return;
                }
                Text = "Realizacja zlecenia : " + wydzReal.Nazwa;
                textProdukt.Text = zlecenie.ProduktGlowny.Kod;
            }
            else
            {
                wydzReal = zlecProd.GetWydzial();
                if (wydzReal == null)
                {
                    MyMsgBox.Mess("brak wydziału realizacji");
                    Close();
                    return;
                }
                towId = zlecProd.Skladnik.Towar.TowId;

                Text = "Realizacja zlecenia : " + zlecProd.Skladnik.Towar.Wydzial.Nazwa;

                // A failure while reading the component's product code leaves the product field
                // empty and lets the setup go on.
                try
                {
                    textProdukt.Text = zlecProd.Skladnik.Towar.Kod;
                }
                catch
                { }
            }

            // Warehouses can be changed only when the department allows it and works with
            // documents; otherwise both pickers are hidden and the defaults above stay in place.
            bezDokum = wydzReal.BezDokum;
            if (!wydzReal.CzyZmienneMagazyny || bezDokum)
            {
                lookUpEditMagazynPw.Visible = false;
                lookUpEditMagazynRW.Visible = false;
            }

            // An existing assignment is preselected, so pressing Zapisz at once reassigns the same
            // worker.
            if (zlecProd.KodPracownika != null)
            {
                lookUpEditKodPrac.EditValue = zlecProd.KodPracownika;
            }
            EditRealizacjaRun();

        }

        /// <summary>
        /// Batch mode for a ready list of sub-orders, which may come from several departments. With
        /// an empty list only the designer setup runs and czyMulti stays false.
        /// </summary>
        public EditRealizacja(IList<XpoZleceniaProdukcyjne> argZleceniaProdukcyjne)
        {
            var zlecPork = argZleceniaProdukcyjne.FirstOrDefault();

            InitializeComponent();

            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            if (zlecPork != null)
            {
                _sesja = zlecPork.Session;
                

                var pracServ = new PracownicySerwis(_sesja);
                lookUpEditKodPrac.Properties.DataSource = pracServ.PobierzAktywnychPracownikow();
                
                if (!Db.Upraw.GetAuth("zlec_przydziel"))
                {
                    Close();
                    return;
                }

                bledy = new ArrayList();
                zleceniaProdukcyjne = new ArrayList();

                // Sends saving to PrzydzielPracownikaDoWieluZlecen, which receives no department
                // from this form.
                wieleWydzialowRealizacji = true;

                // sprawdź czy zlecenia wybrane do realizacji przeszły pomyślnie bilansowanie
                foreach (XpoZleceniaProdukcyjne zlecProdukcyjne in argZleceniaProdukcyjne)
                {
                    // Unlike the main-order batch mode, every check here only notes a problem:
                    // each sub-order, including flagged ones, is added to zleceniaProdukcyjne.
                    if (zlecProdukcyjne.Agregujace != null)
                    {
                        // This error is one combined entry, not an order-number and message pair.
                        bledy.Add("Nie można realizować zleceń zagregowanych : " + zlecProdukcyjne.PelnyNumer);
                    }

                    if (zlecProdukcyjne.Wydzial == null)
                    {
                        bledy.Add(zlecProdukcyjne.PelnyNumer);
                        bledy.Add("Brak wydziału");
                    }
                    else if (zlecProdukcyjne.Wydzial.BezDokum)
                    {
                        bledy.Add(zlecProdukcyjne.PelnyNumer);
                        bledy.Add("Wydział bez dokumentów - można realizować tylko pojedynczo");
                    }

                    if (!zlecProdukcyjne.Zlecenie.StatB)
                    {
                        bledy.Add(zlecProdukcyjne.PelnyNumer);
                        bledy.Add("Zlecenie nie było bilansowane");
                    }
                   
                    zleceniaProdukcyjne.Add(zlecProdukcyjne);
                }

                czyMulti = true;

                textIloscitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
                textNumeritem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
                textProduktitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
                lookUpEditMagazynRWitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
                lookUpEditMagazynPwitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;

                EditRealizacjaRun();
            }
        }

        /// <summary>
        /// Problems found while the batch was prepared; callers can read them after the dialog. It
        /// is null in single mode.
        /// </summary>
        public ArrayList Bledy
        {
            get
            {
                return bledy;
            }
        }

        /// <summary>
        /// Prints the job card for one sub-order, logs the print and saves the sub-order. The
        /// service calls it through the delegate that btnZapisz_Click passes in.
        /// </summary>
        public static void Wydruk(XpoZleceniaProdukcyjne argZlecProd)
        {
            if (argZlecProd == null)
            {
                MyMsgBox.Mess("Nie wybrano zlecenia");
                return;
            }

            // A sub-order printed before prints again only when the user confirms.
            if (argZlecProd.Wydrukowane > 0 &&
                !MyMsgBox.TakNie("Zlecenie było już drukowane \n\nCzy wydrukować raz jeszcze ?"))
            {
                return;
            }

            KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();
            // When configured, notes and description can be edited first; the reload then brings
            // those edits into the sub-order before printing.
            if (konfig != null && konfig.PokazujOknoEdycjiPrzedWydrukiemKartyZlecenia)
            {
                EditUwagiIOpisZlecenia frmEditUwagiIOpisZlecenia = new EditUwagiIOpisZlecenia(argZlecProd.Zlecenie.Oid,
                    argZlecProd.Session);
                frmEditUwagiIOpisZlecenia.ShowDialog();
                argZlecProd.Reload();
            }

            Alrizo.Baza.Tabele.XpoWydzialy wydzial;
            WzorceWydruku wzorWydruku;

            // Department and template come from the sub-order's Wydzial, unlike the other helpers,
            // which branch on ZlecenieGlowne.
            wydzial = argZlecProd.Wydzial;
            wzorWydruku = wydzial.WzorWydruku;

            var nazwaPracownika = argZlecProd.KodPracownika != null
                ? argZlecProd.KodPracownika.ImieNazwisko
                : "";
            var dataSpodziewanejWysylki = argZlecProd.Zlecenie.DataWysylki;
            // Dates before 2000 print as empty strings, so an unset date such as the DateTime
            // default (year 1) leaves the field blank.
            var dataWysylki = dataSpodziewanejWysylki.Year < 2000
                ? ""
                : dataSpodziewanejWysylki.ToShortDateString();
            var dataProdukcji = argZlecProd.DataRozpoczecia.Year < 2000
                ? ""
                : argZlecProd.DataRozpoczecia.ToShortDateString();
            var numer = wydzial.Numer;
            RapDruk wydrukKartePracy = new RapDruk();
            // The card number drops slashes, so "123/4" prints as "1234"; the department number is
            // padded to two digits, so department 5 reads "05 " plus its name. Product and unit
            // come from the main product or from the component, depending on ZlecenieGlowne.
            wydrukKartePracy.Karta_Pracy((int) wzorWydruku,
                dataProdukcji,
                argZlecProd.PelnyNumer.Replace("/", ""),
                numer.ToString().PadLeft(2, '0') + " " + wydzial.Nazwa,
                argZlecProd.Zlecenie.Numer.ToString(), // nr zlecenia
                argZlecProd.Zlecenie.KodProduktu != null ? argZlecProd.Zlecenie.KodProduktu.Nazwa : "",
                argZlecProd.Zlecenie.Opis,
                $"{argZlecProd.Zlecenie.Ilosc} {argZlecProd.Zlecenie.Jm}",
                dataWysylki,
                argZlecProd.ZlecenieGlowne
                    ? argZlecProd.Zlecenie.ProduktGlowny.Nazwa
                    : argZlecProd.Skladnik.Towar.Nazwa,
                $"{argZlecProd.Ilosc} {(argZlecProd.ZlecenieGlowne ? argZlecProd.Zlecenie.Jm : argZlecProd.Skladnik.Jednostka)}",
                nazwaPracownika,
                argZlecProd);
            
            // wykonano wydruk (mimo tego, że to alrizo.GUI) w celu logowania operacji 
            // dodanie logu zapisu
            argZlecProd.Save();

            // After the save, a log entry for the sub-order records the print with the comment
            // "Wydruk zlecenia".
            LogowanieOperacjiSerwis logowanieOperacjiSerwis = new LogowanieOperacjiSerwis();
            LogOperacji log = logowanieOperacjiSerwis.UtworzLog(argZlecProd.Oid, argZlecProd.GetType().FullName, argZlecProd.Session);
            log.Komentarz = "Wydruk zlecenia";
            log.Save();
        }

        /// <summary>
        /// Builds one card per sub-order, merges all pages into a single empty report and opens one
        /// print dialog for the whole set.
        /// </summary>
        public static void WydrukZlecenNaWydziale(List<XpoZleceniaProdukcyjne> zleceniaProd)
        {
            XtraReport rap = new XtraReport();
            // CreateDocument on the empty report creates its page collection before the card pages
            // are added to it.
            rap.CreateDocument();

            var raporty = new List<XtraReport>();
            RapDruk rapDruk = new RapDruk();

            string konfiguracja = null;
            var pierwszyZlecProd = zleceniaProd.FirstOrDefault(); // i mniemam, że pozostałe zlecenia będą z tego samego wydziału
            var wydzialPierwszego = pierwszyZlecProd.Wydzial;
            // Only the Raporty template has report variants. The user picks one when several exist
            // and the global setting does not force the default; with one variant, a forced
            // default or a cancelled choice, konfiguracja stays null.
            if (wydzialPierwszego.WzorWydruku == WzorceWydruku.Raporty)
            {
                KonfiguracjeSerwis konfiguracjeSerwis = new KonfiguracjeSerwis(wydzialPierwszego.Session);
                var konfiguracje = konfiguracjeSerwis.ZwrocKonfigiDlaTypu(typeof(RaportDlaZlecen));

                if (konfiguracje.Count > 1 && !KonfigAplikacjiGlobalny.PobierzKonfig().WybierzDomyslnaKonfiguracjeDlaWydruku)
                {
                    var wyborWariantuKonfigu = new WyborWariantuKonfiguracjiView(konfiguracje);
                    if (wyborWariantuKonfigu.ShowDialog() == DialogResult.OK)
                    {
                        konfiguracja = wyborWariantuKonfigu.WybranaKonfiguracj.WariantKonfigu;
                    }
                }
            }

            foreach (XpoZleceniaProdukcyjne zlecProd in zleceniaProd)
            {
                WzorceWydruku wzorWydruku;
                Alrizo.Baza.Tabele.XpoWydzialy wydzial;

                // Department and template are taken per sub-order, from the main product or from
                // the component.
                if (zlecProd.ZlecenieGlowne)
                {
                    wydzial = zlecProd.Zlecenie.ProduktGlowny.Wydzial;
                    wzorWydruku = wydzial.WzorWydruku;
                }
                else
                {
                    wzorWydruku = zlecProd.Skladnik.Towar.Wydzial.WzorWydruku;
                    wydzial = zlecProd.Skladnik.Towar.Wydzial;
                }

                var nazwaPracownika = zlecProd.KodPracownika != null ? zlecProd.KodPracownika.ImieNazwisko : "";
                var dataWyslaniaZlecenia = zlecProd.Zlecenie.DataWysylki;
                var dataWysylki = dataWyslaniaZlecenia.Year < 2000 ? "" : dataWyslaniaZlecenia.ToShortDateString();
                var dataProdukcji = zlecProd.DataRozpoczecia.Year < 2000 ? "" : zlecProd.DataRozpoczecia.ToShortDateString();
                var numer = wydzial.Numer;
                XtraReport karta_pracy = rapDruk.PrzygotujKarta_Pracy((int) wzorWydruku,
                    dataProdukcji,
                    zlecProd.PelnyNumer.Replace("/", ""),
                    numer.ToString().PadLeft(2, '0') + " " + wydzial.Nazwa,
                    zlecProd.Zlecenie.Numer.ToString(), // nr zlecenia
                    zlecProd.Zlecenie.KodProduktu != null ? zlecProd.Zlecenie.KodProduktu.Nazwa : "",
                    zlecProd.Zlecenie.Opis,
                    $"{zlecProd.Zlecenie.Ilosc} {zlecProd.Zlecenie.Jm}",
                    dataWysylki,
                    zlecProd.ZlecenieGlowne
                        ? zlecProd.Zlecenie.ProduktGlowny.Nazwa
                        : zlecProd.Skladnik.Towar.Nazwa,
                    $"{zlecProd.Ilosc} {(zlecProd.ZlecenieGlowne ? zlecProd.Zlecenie.Jm : zlecProd.Skladnik.Jednostka)}",
                    nazwaPracownika,
                    zlecProd,
                    konfiguracja);
                // Each card is rendered and hooked to the shared printer-settings handler before
                // its pages are collected.
                karta_pracy.PrintingSystem.StartPrint += reportsStartPrintEventHandler;
                karta_pracy.CreateDocument();
                raporty.Add(karta_pracy);
            }

            foreach (var raport in raporty)
            {
                // Pages are appended in list order, so the printout follows the order of
                // zleceniaProd.
                rap.Pages.AddRange(raport.Pages);
            }

            rap.PrintDialog();
        }

        /// <summary>
        /// Shows the combined card in a preview dialog and disposes it afterwards; a null list or
        /// an empty list shows nothing.
        /// </summary>
        public static void WydrukZbiorczyZlecenNaWydziale(IList<XpoZleceniaProdukcyjne> argZlecenia)
        {
            var rap = PrzygotujWydrukNaWydziale(argZlecenia);
            if (rap != null)
            {
                rap.ShowPreviewDialog();
                rap.Dispose();
            }
        }

        /// <summary>
        /// Builds one combined card for a set of sub-orders, with the header taken from the first
        /// sub-order and its parent order. A null list shows a message and returns null; an empty
        /// list returns null.
        /// </summary>
        public static XtraReport PrzygotujWydrukNaWydziale(IList<XpoZleceniaProdukcyjne> argZlecenia)
        {
            XtraReport rap = null;

            if (argZlecenia == null)
            {
                MyMsgBox.Mess("To jest pojedńcze zlecenie");
                return null;
            }

            if (argZlecenia.Count == 0)
            {
                return null;
            }

            WzorceWydruku wzorWydruku;
            Alrizo.Baza.Tabele.XpoWydzialy wydzial;

            var zlecProd = argZlecenia.First();
            var zlec = zlecProd.Zlecenie;
            
            // zapisz log
            foreach (XpoZleceniaProdukcyjne zleceniaProdukcyjne in argZlecenia)
            {
                LogowanieOperacjiSerwis logowanieOperacjiSerwis = new LogowanieOperacjiSerwis();
                LogOperacji log = logowanieOperacjiSerwis.UtworzLog(zleceniaProdukcyjne.Oid, zleceniaProdukcyjne.GetType().FullName, zleceniaProdukcyjne.Session);
                log.Komentarz = "Wydruk zbiorczy zlecenia";
                log.Save();
            }
            

            // Template, department and worker come only from the first sub-order, so the header
            // assumes the whole set shares them.
            if (zlecProd.ZlecenieGlowne)
            {
                wydzial = zlecProd.Zlecenie.ProduktGlowny.Wydzial;
                wzorWydruku = wydzial.WzorWydruku;
            }
            else
            {
                wydzial = zlecProd.Skladnik.Towar.Wydzial;
                wzorWydruku = wydzial.WzorWydruku;
            }

            var nazwaPracownia = zlecProd.KodPracownika != null
                ? zlecProd.KodPracownika.ImieNazwisko
                : "";
            var data = zlec.DataWysylki.Date.ToShortDateString();
            var numer = wydzial.Numer;
            // The report number joins the order number and the padded department number, then a
            // star: order 123 and department 5 give "123/05*". It is passed once without slashes
            // ("12305*") and once as is.
            var numerRaportu = zlec.Numer + "/" + wydzial.Numer.ToString().PadLeft(2, '0') + "*";
            RapDruk wydrukKartePracy = new RapDruk();
            // The date argument is today, not the dispatch date, which goes in separately as data.
            rap = wydrukKartePracy.Przygotuj_Karte_Pracy_Zbiorcza((int) wzorWydruku,
                DateTime.Today.Date.ToShortDateString(),
                numerRaportu.Replace("/", ""),
                numer.ToString().PadLeft(2, '0') + " " + wydzial.Nazwa,
                numerRaportu,
                zlec.ProduktGlowny != null ? zlec.ProduktGlowny.Nazwa : "",
                zlec.Opis,
                $"{zlec.Ilosc} {zlec.Jm}",
                data,
                nazwaPracownia,
                argZlecenia.ToList(),
                null);

            return rap;
        }

        /// <summary>
        /// Prints every prepared report. The first opens a print dialog, and the rest print
        /// straight away; the StartPrint handler gives each of them the printer settings already
        /// stored in prnSettings.
        /// </summary>
        public static void WydrukZlecenProdukcyjnych(List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne)
        {
            var urz = PrzygotujWydrukZlecenProdukcyjnych(zleceniaProdukcyjne);
            if (urz.Count > 0)
            {
                foreach (XtraReport rep in urz)
                {
                    rep.PrintingSystem.StartPrint += reportsStartPrintEventHandler;
                }

                // The first dialog's printer becomes the shared setting only if no earlier print
                // in the process has filled prnSettings.
                urz[0].PrintDialog();

                foreach (var rep in urz)
                {
                    if (urz.IndexOf(rep) != 0)
                    {
                        rep.Print("");
                    }
                }
            }
        }

        /// <summary>
        /// Returns either one combined tray-table card for all sub-orders, when every sub-order has
        /// a department with the TablicaTacy template, or one card for each template and parent
        /// order. Each per-group card also writes one log entry.
        /// </summary>
        public static List<XtraReport> PrzygotujWydrukZlecenProdukcyjnych(List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne)
        {
            RapDruk rap = new RapDruk();
            var mozeDrukowacZbiorczo = true;
            var grupa = new Dictionary<WzorceWydruku, List<XpoZleceniaProdukcyjne>>();
            // zawsze pierwszy wydruk ma być na drukarce
            var zleceniaZbiorczo = new XPEmptyCollection(typeof(XpoZleceniaProdukcyjne));
            if (zleceniaProdukcyjne.Count > 0)
            {
                zleceniaZbiorczo.Session = zleceniaProdukcyjne[0].Session;
            }

            string konfiguracja = null;
            var pierwszyZlecProd = zleceniaProdukcyjne.FirstOrDefault(); // i mniemam, że pozostałe zlecenia będą z tego samego wydziału
            // Same variant choice as in WydrukZlecenNaWydziale, based only on the first
            // sub-order's department.
            var wydzialPierwszego = pierwszyZlecProd.Wydzial;
            if (wydzialPierwszego.WzorWydruku == WzorceWydruku.Raporty)
            {
                KonfiguracjeSerwis konfiguracjeSerwis = new KonfiguracjeSerwis(wydzialPierwszego.Session);
                var konfiguracje = konfiguracjeSerwis.ZwrocKonfigiDlaTypu(typeof(RaportDlaZlecen));

                if (konfiguracje.Count > 1 && !KonfigAplikacjiGlobalny.PobierzKonfig().WybierzDomyslnaKonfiguracjeDlaWydruku)
                {
                    var wyborWariantuKonfigu = new WyborWariantuKonfiguracjiView(konfiguracje);
                    if (wyborWariantuKonfigu.ShowDialog() == DialogResult.OK)
                    {
                        konfiguracja = wyborWariantuKonfigu.WybranaKonfiguracj.WariantKonfigu;
                    }
                }
            }

            foreach (XpoZleceniaProdukcyjne zlecProd in zleceniaProdukcyjne)
            {
                // Any sub-order without a department, or with a template other than TablicaTacy,
                // turns off combined printing. Sub-orders without a department then appear in no
                // per-group card.
                Alrizo.Baza.Tabele.XpoWydzialy wydzial = zlecProd.GetWydzial();
                if (wydzial == null)
                {
                    mozeDrukowacZbiorczo = false;
                }
                else if (wydzial.WzorWydruku != WzorceWydruku.TablicaTacy)
                {
                    mozeDrukowacZbiorczo = false;
                }

                zleceniaZbiorczo.Add(zlecProd);

                if (wydzial == null)
                    continue;

                // Groups by the department's template; the later GroupBy then splits each template
                // group by parent order.
                if (!grupa.ContainsKey(wydzial.WzorWydruku))
                    grupa.Add(wydzial.WzorWydruku, new List<XpoZleceniaProdukcyjne>());
                grupa[wydzial.WzorWydruku].Add(zlecProd);
            }
            
            if (mozeDrukowacZbiorczo)
            {
                RapDruk rapDruk = new RapDruk();
                // The combined tray card gets empty header strings, receives every collected
                // sub-order and uses no report variant.
                XtraReport raport = rapDruk.Przygotuj_Karte_Pracy_Zbiorcza((int)WzorceWydruku.TablicaTacy,
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    zleceniaZbiorczo);
                return new List<XtraReport>(){raport};
            }
            else
            {
                var raportyDoWydruku = new List<XtraReport>();
                foreach (var w in grupa)
                {
                    // With templates T1 and T2 and parent orders A and B, this yields up to four
                    // cards, such as T1/A, T1/B and T2/A; a sub-order lands in exactly one of
                    // them.
                    var grupyPoZleceniu = w.Value.GroupBy(sZ => sZ.Zlecenie);
                    foreach (var gr in grupyPoZleceniu)
                    {
                        // The header fields come from the first sub-order of the group, so its
                        // department, dates and worker stand for the whole group.
                        var zlecProdGrupa = gr.ToList();
                        XpoZleceniaProdukcyjne zlecProd = zlecProdGrupa.First();
                        var dataWyslaniaZlecenia = zlecProdGrupa[0].Zlecenie.DataWysylki;
                        var wzorWydruku = (int)w.Key;
                        var pelnyNumer = zlecProdGrupa[0].PelnyNumer.Replace("/", "");
                        var wydzialStr = zlecProdGrupa[0].Wydzial.Numer.ToString().PadLeft(2, '0') + " " + zlecProdGrupa[0].Wydzial.Nazwa;
                        var numer = zlecProdGrupa[0].Zlecenie.Numer.ToString(); // nr zlecenia
                        var nazwaProduktu = zlecProdGrupa[0].Zlecenie.KodProduktu != null ? zlecProdGrupa[0].Zlecenie.KodProduktu.Nazwa : "";
                        var opis = zlecProdGrupa[0].Zlecenie.Opis;
                        var ilosc = $"{zlecProdGrupa[0].Zlecenie.Ilosc} {zlecProdGrupa[0].Zlecenie.Jm}";
                        var dataRozpoczecia = zlecProdGrupa[0].DataRozpoczecia;
                        var dataProdukcji = zlecProdGrupa[0].DataRozpoczecia.Year < 2000 ? "" : zlecProdGrupa[0].DataRozpoczecia.ToShortDateString();
                        var dataWysylki = zlecProd.Zlecenie.DataWysylki.Year < 2000 ? "" : zlecProd.Zlecenie.DataWysylki.ToShortDateString();
                        var nazwaPracownika = zlecProd.KodPracownika != null ? zlecProd.KodPracownika.ImieNazwisko : "";

                        XtraReport raport = rap.Przygotuj_Karte_Pracy_Zbiorcza(wzorWydruku,
                            dataProdukcji,
                            pelnyNumer,
                            wydzialStr,
                            numer,
                            nazwaProduktu,
                            opis,
                            ilosc,
                            dataWysylki,
                            nazwaPracownika,
                            zlecProdGrupa,
                            konfiguracja);
                        // A null card is left out, but the log entry below is still written for
                        // that group.
                        if (raport != null)
                        {
                            raportyDoWydruku.Add(raport);
                        }

                        // zapisz log
                        LogowanieOperacjiSerwis logowanieOperacjiSerwis = new LogowanieOperacjiSerwis();
                        // One log entry per group, attached to the group's first sub-order only.
                        LogOperacji log = logowanieOperacjiSerwis.UtworzLog(zlecProdGrupa[0].Oid, zlecProdGrupa[0].GetType().FullName, zlecProdGrupa[0].Session);
                        log.Komentarz = "Wydruk zbiorczy zlecenia";
                        log.Save();
                    }
                }
                return raportyDoWydruku;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Buttony

        /// <summary>
        /// Saves the assignment. The button closes the dialog with OK unless DialogResult is reset
        /// to None, which happens only when no worker is chosen.
        /// </summary>
        private void btnZapisz_Click(object sender, EventArgs e)
        {
            if (bledy != null) bledy.Clear();

            // The lookup's EditValue is the Pracownik object because its ValueMember is "This".
            Pracownik wybranyPracwnikProd = lookUpEditKodPrac.EditValue as Pracownik;
            if (wybranyPracwnikProd == null)
            {
                DialogResult = DialogResult.None;
                MyMsgBox.Mess("Należy ustawić kod pracownika");
                return;
            }

            if (czyMulti)
            {
                // The service takes a typed list, so the ArrayList built by the constructor is
                // copied.
                var zlecProds = new List<XpoZleceniaProdukcyjne>();

                foreach (XpoZleceniaProdukcyjne zl in zleceniaProdukcyjne)
                {
                    zlecProds.Add(zl);
                }

                var serwis = new RealizacjaZleceniaSerwis(wybranyPracwnikProd.Session);
                WynikDzialaniaSerwisu wynik = null;
                // The list-of-sub-orders mode lets the service resolve departments itself; the
                // main-order mode passes the single wydzReal chosen in the constructor.
                if (wieleWydzialowRealizacji)
                {
                    wynik = serwis.PrzydzielPracownikaDoWieluZlecen(wybranyPracwnikProd, zlecProds, Wydruk, WydrukZbiorczyZlecenNaWydziale, czyDruk);
                }
                else
                {
                    wynik = serwis.PrzydzielPracownikaDoWieluZlecenNaJednymWydziale(wybranyPracwnikProd,
                    zlecProds, Wydruk, WydrukZbiorczyZlecenNaWydziale, wydzReal, czyDruk);
                }
                // Service errors are shown but do not stop the dialog from closing with OK.
                if (!wynik.WynikOperacji)
                {
                    MyMsgBox.Uwaga("Wystąpiły błędy przy realizacji", wynik.ListaBledow.ToString(),
                        FmUwaga.RodzajKomunikatu.Informacja);
                }

                return;
            }

            // Single mode reads both warehouse ids by unboxing the lookup values, which requires
            // each picker to hold an int.
            int rwMagId = (int)(lookUpEditMagazynPw.EditValue);
            int pwMagId = (int)(lookUpEditMagazynRW.EditValue);

            var serw = new RealizacjaZleceniaSerwis(wybranyPracwnikProd.Session);

            
            // With Bez dokumentów unchecked the service is called with its default last argument;
            // when checked, false is passed explicitly.
            if (!checkEditPrzydzielBezDokumentow.Checked)
            {
                serw.PrzydzielPracownikaDoZlecenia(wybranyPracwnikProd, zlecProd, Wydruk, wydzReal,
                    pwMagId, rwMagId, czyDruk);
                return;
            }

            serw.PrzydzielPracownikaDoZlecenia(wybranyPracwnikProd, zlecProd, Wydruk, wydzReal,
                   pwMagId, rwMagId, czyDruk, false);
        }

        /// <summary>
        /// MyMsgBox.Wait runs on each load; in single mode an order whose supply status is Nie
        /// closes the form before it is used.
        /// </summary>
        private void DokEdit_Load(object sender, EventArgs e)
        {
            MyMsgBox.Wait();
            if (!czyMulti && zlecenie != null)
            {
                if (zlecenie.StatZ == StatusZaopatrzenia.Nie)
                {
                    MyMsgBox.Mess("Zlecenie nie zostało zbilanowane - nie można jego rozpocząć");
                    Close();
                    return;
                }
            }
        }

        #endregion




        #region Drukowanie Eksportowanie

        /// <summary>
        /// Registers this form as the application's current form each time it is activated.
        /// </summary>
        private void Form_Activated(object sender, System.EventArgs e)
        {
            App.CurrentForm = this;
        }

        #endregion

        /// <summary>
        /// Checked forces NieWypisuj; unchecked restores the configured print-prompt mode through
        /// EditRealizacjaRun.
        /// </summary>
        private void checkEditBezDruku_CheckedChanged(object sender, EventArgs e)
        {
            if (checkEditBezDruku.Checked)
            {
                czyDruk = EnumPytanieOWydrukZleceniaPrzyBilansowaniu.NieWypisuj;
            }
            else
            {
                EditRealizacjaRun();
            }
        }

        /// <summary>
        /// Copies the configured print-prompt mode into czyDruk; the constructors and the Bez
        /// wydruku box both rely on it.
        /// </summary>
        private void EditRealizacjaRun()
        {
            czyDruk = konfiguracja.wyswietlajPytanieOWydrukZlecenia;
        }

        /// <summary>
        /// The first print stores its PrinterSettings; each later print gets those settings but
        /// keeps its own ToPage. Because the same instance is assigned, setting ToPage also changes
        /// the stored object, so the next print starts from that value before restoring its own.
        /// </summary>
        private static void reportsStartPrintEventHandler(object sender, PrintDocumentEventArgs e)
        {
            if (prnSettings == null)
                prnSettings = e.PrintDocument.PrinterSettings;

            int i = e.PrintDocument.PrinterSettings.ToPage;
            e.PrintDocument.PrinterSettings = prnSettings;
            e.PrintDocument.PrinterSettings.ToPage = i;
        }

        /// <summary>
        /// Supplies the form's session to the designer worker collection whenever it needs one.
        /// </summary>
        private void xpCollectionPracownicy_ResolveSession(object sender,
            DevExpress.Xpo.ResolveSessionEventArgs e)
        {
            e.Session = _sesja;
        }
    }
}
