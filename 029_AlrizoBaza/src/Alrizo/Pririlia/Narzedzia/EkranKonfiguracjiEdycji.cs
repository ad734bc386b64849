/*
 * Implements a three-screen wizard that lets the user choose which public members of an XPO
 * persistent type are edited, in what order, with what dictionary and constraints, and then stores
 * that choice as an XML configuration. The constructor builds standard entries from the fixed
 * names and fills an "available" list with the remaining editable members. Entries then move
 * between that list and `listaWybranychPol`, which feeds the grids on both the first and second
 * screens. The screens are panels switched by toggling Visible, and showing the edit panel
 * rebuilds its grid and constraint catalog. Saving serializes the selected entries and asks a
 * destination dialog whether to store them per role, per operator or generally.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml.Serialization;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo;
using AppTools;
using Alrizo.Pririlia.Narzedzia.Ograniczenia;
using Alrizo.Pririlia.Narzedzia.Ograniczenia.Edytory;
using Alrizo.Baza.Core;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Tabele;

namespace Alrizo.Pririlia.Narzedzia
{
	/// <summary>
	/// Wizard form with its own XPO session from FabrykaSesjiXpo, used only when the configuration
	/// is looked up and saved; all metadata lookups go through Session.DefaultSession instead.
	/// </summary>
	public class EkranKonfiguracjiEdycji : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		private Label label1;
		private Panel panelWyborPolEdytowanych;
		private Panel panelKoniec;
		private Button buttonWsteczEkran3;
		private Label label3;
		private Button button2;
		private Button buttonDodajPoleEdytowalne;
		private Button buttonUsunPoleEdytowalne;
		private GridControl gridControlPolaEdytowanePelnaLista;
		private GridView gridViewPolaEdytowanePelnaLista;
		private GridControl gridControlWybranePolaEdytowane;
		private GridView gridViewWybranePolaEdytowane;
		private Button buttonZmniejszKolejnosc;
		private Button buttonZwiekszKolejnosc;
		private Label label2;
		private Label label4;
		private Button buttonDalejEkran1;

		/// <summary>
		/// Selected fields, bound to the first-screen and second-screen grids; each entry's
		/// KolejnoscWyswietlania is kept equal to its row position so the reorder buttons can find
		/// neighbours by row handle.
		/// </summary>
		private ArrayList listaWybranychPol = new ArrayList();
		/// <summary>
		/// Fields still available for selection; entries move out of here on add and back in on
		/// remove, so an entry sits in exactly one of the two lists.
		/// </summary>
		private ArrayList polaEdytowaneLista = new ArrayList();
		/// <summary>
		/// Standard entries built from nazwyPolStalych, copied by reference into the selected list
		/// at start-up.
		/// </summary>
		private ArrayList polaEdytowaneStale = new ArrayList();
		/// <summary>
		/// Fields added by the user, kept in step with add and remove on the first screen.
		/// </summary>
		private ArrayList polaEdytowaneNieStale = new ArrayList();
		private Panel panelEdycjaWybranychPol;
		private GridControl gridControlWybranePolaEkran2;
		private GridView gridViewWybranePolaEkran2;
		private System.Windows.Forms.GroupBox groupBoxUstawieniaSlownika;
		private ComboBox comboBoxTypSłownika;
		private Label label5;
		private RepositoryItemComboBox slownikCombo = new RepositoryItemComboBox();
		private Button buttonEdycjaSlownika;
		/// <summary>
		/// Field focused in the second-screen grid; dictionary and constraint handlers act on it,
		/// so they need a focused row first.
		/// </summary>
		private OpisEdytowanegoPola wybranePoleDoEdycji;
		private System.Windows.Forms.GroupBox groupBoxEdycja;
		private Button buttonEdycjaWybranychDalej;
		private Type typEdytowanegoObiektu;
		private System.Windows.Forms.GroupBox groupBoxOgraniczenia;
		private Button buttonDodajOgraniczenie;
		private Button buttonEdytujOgraniczenie;
		private Button buttonUsunOgraniczenie;
		private ComboBox comboBoxListaOgraniczen;
		private ListBox listBoxOgraniczenia;
		/// <summary>
		/// Catalog of constraint prototypes, recreated each time the edit panel is shown and
		/// filtered per member type into comboBoxListaOgraniczen.
		/// </summary>
		private ArrayList ograniczenia;
		/// <summary>
		/// Names turned into standard entries and therefore left out of the available list.
		/// </summary>
		private string[] nazwyPolStalych;
		/// <summary>
		/// Names never offered for editing.
		/// </summary>
		private string[] nazwyPolNieEdytowalnych;
		/// <summary>
		/// Names whose dictionary settings group is disabled on the second screen.
		/// </summary>
		private string[] nazwyPolNieSlownikow;
		/// <summary>
		/// Base configuration name; a null value falls back to a default name when saving.
		/// </summary>
		private string nazwaPlikuKonfiguracji;
		private Session _sesja;
		private GroupBox groupBoxSlownik;
		private Button buttonEdycjaWybranychWstecz;

		/// <summary>
		/// Fields are assigned before the list-building calls because inicjalizujPierwszyEkran
		/// reads the type and the name arrays. utworzListePolStalych must also run first, since the
		/// first screen copies its entries into the selected list.
		/// </summary>
		public EkranKonfiguracjiEdycji(Type typEdytowanegoObiektu, string[] nazwyPolStalych, string[] nazwyPolNieEdytowalnych, string[] nazwyPolNieSlownikow, string nazwaPlikuKonfiguracji, System.Windows.Forms.Form rodzic)
		{
			_sesja = FabrykaSesjiXpo.PobierzNowaSesje();
			this.typEdytowanegoObiektu = typEdytowanegoObiektu;
			this.nazwyPolStalych = nazwyPolStalych;
			this.nazwyPolNieEdytowalnych = nazwyPolNieEdytowalnych;
			this.nazwyPolNieSlownikow = nazwyPolNieSlownikow;
			this.nazwaPlikuKonfiguracji = nazwaPlikuKonfiguracji;
			this.MdiParent = rodzic;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.AutoScaleMode = AutoScaleMode.Dpi;
			utworzListePolStalych();
			this.panelWyborPolEdytowanych.Visible = true;
			this.panelWyborPolEdytowanych.BringToFront();
			inicjalizujPierwszyEkran();
		}
		/// <summary>
		/// Same set-up as the other constructor, but without making the form an MDI child.
		/// </summary>
		public EkranKonfiguracjiEdycji(Type typEdytowanegoObiektu, string[] nazwyPolStalych, string[] nazwyPolNieEdytowalnych, string[] nazwyPolNieSlownikow,string nazwaPlikuKonfiguracji)
		{
			_sesja = FabrykaSesjiXpo.PobierzNowaSesje();
			this.typEdytowanegoObiektu = typEdytowanegoObiektu;
			this.nazwyPolStalych = nazwyPolStalych;
			this.nazwyPolNieEdytowalnych = nazwyPolNieEdytowalnych;
			this.nazwyPolNieSlownikow = nazwyPolNieSlownikow;
			this.nazwaPlikuKonfiguracji = nazwaPlikuKonfiguracji;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.AutoScaleMode = AutoScaleMode.Dpi;
			utworzListePolStalych();
			this.panelWyborPolEdytowanych.Visible = true;
			this.panelWyborPolEdytowanych.BringToFront();
			inicjalizujPierwszyEkran();
		}

		private EkranKonfiguracjiEdycji()
		{
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelWyborPolEdytowanych = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonZwiekszKolejnosc = new System.Windows.Forms.Button();
			this.buttonZmniejszKolejnosc = new System.Windows.Forms.Button();
			this.gridControlPolaEdytowanePelnaLista = new DevExpress.XtraGrid.GridControl();
			this.gridViewPolaEdytowanePelnaLista = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.buttonUsunPoleEdytowalne = new System.Windows.Forms.Button();
			this.buttonDalejEkran1 = new System.Windows.Forms.Button();
			this.buttonDodajPoleEdytowalne = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.gridControlWybranePolaEdytowane = new DevExpress.XtraGrid.GridControl();
			this.gridViewWybranePolaEdytowane = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panelKoniec = new System.Windows.Forms.Panel();
			this.button2 = new System.Windows.Forms.Button();
			this.buttonWsteczEkran3 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.panelEdycjaWybranychPol = new System.Windows.Forms.Panel();
			this.buttonEdycjaWybranychWstecz = new System.Windows.Forms.Button();
			this.buttonEdycjaWybranychDalej = new System.Windows.Forms.Button();
			this.groupBoxEdycja = new System.Windows.Forms.GroupBox();
			this.groupBoxSlownik = new System.Windows.Forms.GroupBox();
			this.groupBoxUstawieniaSlownika = new System.Windows.Forms.GroupBox();
			this.buttonEdycjaSlownika = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBoxTypSłownika = new System.Windows.Forms.ComboBox();
			this.groupBoxOgraniczenia = new System.Windows.Forms.GroupBox();
			this.listBoxOgraniczenia = new System.Windows.Forms.ListBox();
			this.comboBoxListaOgraniczen = new System.Windows.Forms.ComboBox();
			this.buttonUsunOgraniczenie = new System.Windows.Forms.Button();
			this.buttonEdytujOgraniczenie = new System.Windows.Forms.Button();
			this.buttonDodajOgraniczenie = new System.Windows.Forms.Button();
			this.gridControlWybranePolaEkran2 = new DevExpress.XtraGrid.GridControl();
			this.gridViewWybranePolaEkran2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panelWyborPolEdytowanych.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlPolaEdytowanePelnaLista)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewPolaEdytowanePelnaLista)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlWybranePolaEdytowane)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewWybranePolaEdytowane)).BeginInit();
			this.panelKoniec.SuspendLayout();
			this.panelEdycjaWybranychPol.SuspendLayout();
			this.groupBoxEdycja.SuspendLayout();
			this.groupBoxSlownik.SuspendLayout();
			this.groupBoxUstawieniaSlownika.SuspendLayout();
			this.groupBoxOgraniczenia.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlWybranePolaEkran2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewWybranePolaEkran2)).BeginInit();
			this.SuspendLayout();
			// 
			// panelWyborPolEdytowanych
			// 
			this.panelWyborPolEdytowanych.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelWyborPolEdytowanych.Controls.Add(this.label4);
			this.panelWyborPolEdytowanych.Controls.Add(this.label2);
			this.panelWyborPolEdytowanych.Controls.Add(this.buttonZwiekszKolejnosc);
			this.panelWyborPolEdytowanych.Controls.Add(this.buttonZmniejszKolejnosc);
			this.panelWyborPolEdytowanych.Controls.Add(this.gridControlPolaEdytowanePelnaLista);
			this.panelWyborPolEdytowanych.Controls.Add(this.buttonUsunPoleEdytowalne);
			this.panelWyborPolEdytowanych.Controls.Add(this.buttonDalejEkran1);
			this.panelWyborPolEdytowanych.Controls.Add(this.buttonDodajPoleEdytowalne);
			this.panelWyborPolEdytowanych.Controls.Add(this.label1);
			this.panelWyborPolEdytowanych.Controls.Add(this.gridControlWybranePolaEdytowane);
			this.panelWyborPolEdytowanych.Location = new System.Drawing.Point(4, 16);
			this.panelWyborPolEdytowanych.Name = "panelWyborPolEdytowanych";
			this.panelWyborPolEdytowanych.Size = new System.Drawing.Size(920, 408);
			this.panelWyborPolEdytowanych.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(632, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(144, 16);
			this.label4.TabIndex = 12;
			this.label4.Text = "Lista wybranych pól";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(56, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(144, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Lista dostępnych pól";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonZwiekszKolejnosc
			// 
			this.buttonZwiekszKolejnosc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.buttonZwiekszKolejnosc.Location = new System.Drawing.Point(315, 200);
			this.buttonZwiekszKolejnosc.Name = "buttonZwiekszKolejnosc";
			this.buttonZwiekszKolejnosc.Size = new System.Drawing.Size(24, 23);
			this.buttonZwiekszKolejnosc.TabIndex = 10;
			this.buttonZwiekszKolejnosc.Text = "\\/";
			this.buttonZwiekszKolejnosc.Click += new System.EventHandler(this.buttonZwiekszKolejnosc_Click);
			// 
			// buttonZmniejszKolejnosc
			// 
			this.buttonZmniejszKolejnosc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.buttonZmniejszKolejnosc.Location = new System.Drawing.Point(315, 176);
			this.buttonZmniejszKolejnosc.Name = "buttonZmniejszKolejnosc";
			this.buttonZmniejszKolejnosc.Size = new System.Drawing.Size(24, 23);
			this.buttonZmniejszKolejnosc.TabIndex = 9;
			this.buttonZmniejszKolejnosc.Text = "/\\";
			this.buttonZmniejszKolejnosc.Click += new System.EventHandler(this.buttonZmniejszKolejnosc_Click);
			// 
			// gridControlPolaEdytowanePelnaLista
			// 
			this.gridControlPolaEdytowanePelnaLista.EmbeddedNavigator.Name = "";
			this.gridControlPolaEdytowanePelnaLista.Location = new System.Drawing.Point(8, 64);
			this.gridControlPolaEdytowanePelnaLista.MainView = this.gridViewPolaEdytowanePelnaLista;
			this.gridControlPolaEdytowanePelnaLista.Name = "gridControlPolaEdytowanePelnaLista";
			this.gridControlPolaEdytowanePelnaLista.Size = new System.Drawing.Size(248, 296);
			this.gridControlPolaEdytowanePelnaLista.TabIndex = 8;
			this.gridControlPolaEdytowanePelnaLista.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPolaEdytowanePelnaLista});
			// 
			// gridViewPolaEdytowanePelnaLista
			// 
			this.gridViewPolaEdytowanePelnaLista.GridControl = this.gridControlPolaEdytowanePelnaLista;
			this.gridViewPolaEdytowanePelnaLista.Name = "gridViewPolaEdytowanePelnaLista";
			this.gridViewPolaEdytowanePelnaLista.OptionsBehavior.AllowIncrementalSearch = true;
			this.gridViewPolaEdytowanePelnaLista.OptionsDetail.EnableMasterViewMode = false;
			this.gridViewPolaEdytowanePelnaLista.OptionsMenu.EnableColumnMenu = false;
			this.gridViewPolaEdytowanePelnaLista.OptionsMenu.EnableFooterMenu = false;
			this.gridViewPolaEdytowanePelnaLista.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewPolaEdytowanePelnaLista.OptionsView.ShowAutoFilterRow = true;
			this.gridViewPolaEdytowanePelnaLista.OptionsView.ShowGroupPanel = false;
			// 
			// buttonUsunPoleEdytowalne
			// 
			this.buttonUsunPoleEdytowalne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.buttonUsunPoleEdytowalne.Location = new System.Drawing.Point(264, 216);
			this.buttonUsunPoleEdytowalne.Name = "buttonUsunPoleEdytowalne";
			this.buttonUsunPoleEdytowalne.Size = new System.Drawing.Size(32, 24);
			this.buttonUsunPoleEdytowalne.TabIndex = 7;
			this.buttonUsunPoleEdytowalne.Text = "<";
			this.buttonUsunPoleEdytowalne.Click += new System.EventHandler(this.buttonUsunPoleEdytowalne_Click);
			// 
			// buttonDalejEkran1
			// 
			this.buttonDalejEkran1.Location = new System.Drawing.Point(816, 376);
			this.buttonDalejEkran1.Name = "buttonDalejEkran1";
			this.buttonDalejEkran1.Size = new System.Drawing.Size(88, 24);
			this.buttonDalejEkran1.TabIndex = 5;
			this.buttonDalejEkran1.Text = "Dalej";
			this.buttonDalejEkran1.Click += new System.EventHandler(this.buttonDalejEkran1_Click);
			// 
			// buttonDodajPoleEdytowalne
			// 
			this.buttonDodajPoleEdytowalne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.buttonDodajPoleEdytowalne.Location = new System.Drawing.Point(264, 160);
			this.buttonDodajPoleEdytowalne.Name = "buttonDodajPoleEdytowalne";
			this.buttonDodajPoleEdytowalne.Size = new System.Drawing.Size(32, 24);
			this.buttonDodajPoleEdytowalne.TabIndex = 4;
			this.buttonDodajPoleEdytowalne.Text = ">";
			this.buttonDodajPoleEdytowalne.Click += new System.EventHandler(this.buttonDodajPoleEdytowalne_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new System.Drawing.Point(280, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Edytowane pola :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// gridControlWybranePolaEdytowane
			// 
			this.gridControlWybranePolaEdytowane.EmbeddedNavigator.Name = "";
			this.gridControlWybranePolaEdytowane.Location = new System.Drawing.Point(360, 64);
			this.gridControlWybranePolaEdytowane.MainView = this.gridViewWybranePolaEdytowane;
			this.gridControlWybranePolaEdytowane.Name = "gridControlWybranePolaEdytowane";
			this.gridControlWybranePolaEdytowane.Size = new System.Drawing.Size(544, 296);
			this.gridControlWybranePolaEdytowane.TabIndex = 3;
			this.gridControlWybranePolaEdytowane.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWybranePolaEdytowane});
			// 
			// gridViewWybranePolaEdytowane
			// 
			this.gridViewWybranePolaEdytowane.GridControl = this.gridControlWybranePolaEdytowane;
			this.gridViewWybranePolaEdytowane.Name = "gridViewWybranePolaEdytowane";
			this.gridViewWybranePolaEdytowane.OptionsBehavior.AllowIncrementalSearch = true;
			this.gridViewWybranePolaEdytowane.OptionsCustomization.AllowFilter = false;
			this.gridViewWybranePolaEdytowane.OptionsCustomization.AllowSort = false;
			this.gridViewWybranePolaEdytowane.OptionsDetail.EnableMasterViewMode = false;
			this.gridViewWybranePolaEdytowane.OptionsFilter.AllowColumnMRUFilterList = false;
			this.gridViewWybranePolaEdytowane.OptionsFilter.AllowMRUFilterList = false;
			this.gridViewWybranePolaEdytowane.OptionsMenu.EnableColumnMenu = false;
			this.gridViewWybranePolaEdytowane.OptionsMenu.EnableFooterMenu = false;
			this.gridViewWybranePolaEdytowane.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewWybranePolaEdytowane.OptionsSelection.MultiSelect = true;
			this.gridViewWybranePolaEdytowane.OptionsView.ShowFilterPanel = false;
			this.gridViewWybranePolaEdytowane.OptionsView.ShowGroupPanel = false;
			// 
			// panelKoniec
			// 
			this.panelKoniec.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelKoniec.Controls.Add(this.button2);
			this.panelKoniec.Controls.Add(this.buttonWsteczEkran3);
			this.panelKoniec.Controls.Add(this.label3);
			this.panelKoniec.Location = new System.Drawing.Point(4, 16);
			this.panelKoniec.Name = "panelKoniec";
			this.panelKoniec.Size = new System.Drawing.Size(920, 408);
			this.panelKoniec.TabIndex = 3;
			this.panelKoniec.Visible = false;
			// 
			// button2
			// 
			this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.button2.Location = new System.Drawing.Point(406, 219);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(104, 23);
			this.button2.TabIndex = 7;
			this.button2.Text = "Generuj opis!";
			this.button2.Click += new System.EventHandler(this.buttonGeneruj_Click);
			// 
			// buttonWsteczEkran3
			// 
			this.buttonWsteczEkran3.Location = new System.Drawing.Point(816, 376);
			this.buttonWsteczEkran3.Name = "buttonWsteczEkran3";
			this.buttonWsteczEkran3.Size = new System.Drawing.Size(88, 24);
			this.buttonWsteczEkran3.TabIndex = 6;
			this.buttonWsteczEkran3.Text = "Wstecz";
			this.buttonWsteczEkran3.Click += new System.EventHandler(this.buttonWsteczEkran3_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(406, 163);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "KONIEC";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelEdycjaWybranychPol
			// 
			this.panelEdycjaWybranychPol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelEdycjaWybranychPol.Controls.Add(this.buttonEdycjaWybranychWstecz);
			this.panelEdycjaWybranychPol.Controls.Add(this.buttonEdycjaWybranychDalej);
			this.panelEdycjaWybranychPol.Controls.Add(this.groupBoxEdycja);
			this.panelEdycjaWybranychPol.Controls.Add(this.gridControlWybranePolaEkran2);
			this.panelEdycjaWybranychPol.Location = new System.Drawing.Point(4, 16);
			this.panelEdycjaWybranychPol.Name = "panelEdycjaWybranychPol";
			this.panelEdycjaWybranychPol.Size = new System.Drawing.Size(920, 408);
			this.panelEdycjaWybranychPol.TabIndex = 4;
			this.panelEdycjaWybranychPol.Visible = false;
			this.panelEdycjaWybranychPol.VisibleChanged += new System.EventHandler(this.panelEdycjaWybranychPol_VisibleChanged);
			// 
			// buttonEdycjaWybranychWstecz
			// 
			this.buttonEdycjaWybranychWstecz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonEdycjaWybranychWstecz.Location = new System.Drawing.Point(744, 376);
			this.buttonEdycjaWybranychWstecz.Name = "buttonEdycjaWybranychWstecz";
			this.buttonEdycjaWybranychWstecz.Size = new System.Drawing.Size(75, 23);
			this.buttonEdycjaWybranychWstecz.TabIndex = 6;
			this.buttonEdycjaWybranychWstecz.Text = "Wstecz";
			this.buttonEdycjaWybranychWstecz.Click += new System.EventHandler(this.buttonEdycjaWybranychWstecz_Click);
			// 
			// buttonEdycjaWybranychDalej
			// 
			this.buttonEdycjaWybranychDalej.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonEdycjaWybranychDalej.Location = new System.Drawing.Point(832, 376);
			this.buttonEdycjaWybranychDalej.Name = "buttonEdycjaWybranychDalej";
			this.buttonEdycjaWybranychDalej.Size = new System.Drawing.Size(75, 23);
			this.buttonEdycjaWybranychDalej.TabIndex = 5;
			this.buttonEdycjaWybranychDalej.Text = "Dalej";
			this.buttonEdycjaWybranychDalej.Click += new System.EventHandler(this.buttonEdycjaWybranychDalej_Click);
			// 
			// groupBoxEdycja
			// 
			this.groupBoxEdycja.Controls.Add(this.groupBoxSlownik);
			this.groupBoxEdycja.Controls.Add(this.groupBoxOgraniczenia);
			this.groupBoxEdycja.Location = new System.Drawing.Point(480, 8);
			this.groupBoxEdycja.Name = "groupBoxEdycja";
			this.groupBoxEdycja.Size = new System.Drawing.Size(424, 360);
			this.groupBoxEdycja.TabIndex = 4;
			this.groupBoxEdycja.TabStop = false;
			this.groupBoxEdycja.Text = "Edycja";
			// 
			// groupBoxSlownik
			// 
			this.groupBoxSlownik.Controls.Add(this.groupBoxUstawieniaSlownika);
			this.groupBoxSlownik.Location = new System.Drawing.Point(8, 16);
			this.groupBoxSlownik.Name = "groupBoxSlownik";
			this.groupBoxSlownik.Size = new System.Drawing.Size(408, 136);
			this.groupBoxSlownik.TabIndex = 4;
			this.groupBoxSlownik.TabStop = false;
			// 
			// groupBoxUstawieniaSlownika
			// 
			this.groupBoxUstawieniaSlownika.Controls.Add(this.buttonEdycjaSlownika);
			this.groupBoxUstawieniaSlownika.Controls.Add(this.label5);
			this.groupBoxUstawieniaSlownika.Controls.Add(this.comboBoxTypSłownika);
			this.groupBoxUstawieniaSlownika.Location = new System.Drawing.Point(8, 16);
			this.groupBoxUstawieniaSlownika.Name = "groupBoxUstawieniaSlownika";
			this.groupBoxUstawieniaSlownika.Size = new System.Drawing.Size(376, 112);
			this.groupBoxUstawieniaSlownika.TabIndex = 2;
			this.groupBoxUstawieniaSlownika.TabStop = false;
			this.groupBoxUstawieniaSlownika.Text = "Ustawienia słownika";
			// 
			// buttonEdycjaSlownika
			// 
			this.buttonEdycjaSlownika.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonEdycjaSlownika.Location = new System.Drawing.Point(16, 56);
			this.buttonEdycjaSlownika.Name = "buttonEdycjaSlownika";
			this.buttonEdycjaSlownika.Size = new System.Drawing.Size(152, 23);
			this.buttonEdycjaSlownika.TabIndex = 2;
			this.buttonEdycjaSlownika.Text = "Edytuj ustawienia słownika";
			this.buttonEdycjaSlownika.Click += new System.EventHandler(this.buttonEdycjaSlownika_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 23);
			this.label5.TabIndex = 1;
			this.label5.Text = "Typ słownika :";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxTypSłownika
			// 
			this.comboBoxTypSłownika.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTypSłownika.Items.AddRange(new object[] {
            "Brak",
            "Prosty",
            "ZapytanieSql"});
			this.comboBoxTypSłownika.Location = new System.Drawing.Point(96, 24);
			this.comboBoxTypSłownika.Name = "comboBoxTypSłownika";
			this.comboBoxTypSłownika.Size = new System.Drawing.Size(176, 21);
			this.comboBoxTypSłownika.TabIndex = 0;
			this.comboBoxTypSłownika.SelectedIndexChanged += new System.EventHandler(this.comboBoxTypSłownika_SelectedIndexChanged);
			// 
			// groupBoxOgraniczenia
			// 
			this.groupBoxOgraniczenia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.groupBoxOgraniczenia.Controls.Add(this.listBoxOgraniczenia);
			this.groupBoxOgraniczenia.Controls.Add(this.comboBoxListaOgraniczen);
			this.groupBoxOgraniczenia.Controls.Add(this.buttonUsunOgraniczenie);
			this.groupBoxOgraniczenia.Controls.Add(this.buttonEdytujOgraniczenie);
			this.groupBoxOgraniczenia.Controls.Add(this.buttonDodajOgraniczenie);
			this.groupBoxOgraniczenia.Location = new System.Drawing.Point(8, 160);
			this.groupBoxOgraniczenia.Name = "groupBoxOgraniczenia";
			this.groupBoxOgraniczenia.Size = new System.Drawing.Size(408, 192);
			this.groupBoxOgraniczenia.TabIndex = 3;
			this.groupBoxOgraniczenia.TabStop = false;
			this.groupBoxOgraniczenia.Text = "Ograniczenia";
			// 
			// listBoxOgraniczenia
			// 
			this.listBoxOgraniczenia.Location = new System.Drawing.Point(8, 24);
			this.listBoxOgraniczenia.Name = "listBoxOgraniczenia";
			this.listBoxOgraniczenia.Size = new System.Drawing.Size(208, 160);
			this.listBoxOgraniczenia.TabIndex = 5;
			// 
			// comboBoxListaOgraniczen
			// 
			this.comboBoxListaOgraniczen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxListaOgraniczen.Location = new System.Drawing.Point(224, 24);
			this.comboBoxListaOgraniczen.Name = "comboBoxListaOgraniczen";
			this.comboBoxListaOgraniczen.Size = new System.Drawing.Size(176, 21);
			this.comboBoxListaOgraniczen.TabIndex = 4;
			// 
			// buttonUsunOgraniczenie
			// 
			this.buttonUsunOgraniczenie.Location = new System.Drawing.Point(224, 144);
			this.buttonUsunOgraniczenie.Name = "buttonUsunOgraniczenie";
			this.buttonUsunOgraniczenie.Size = new System.Drawing.Size(75, 23);
			this.buttonUsunOgraniczenie.TabIndex = 3;
			this.buttonUsunOgraniczenie.Text = "Usuń";
			this.buttonUsunOgraniczenie.Click += new System.EventHandler(this.buttonUsunOgraniczenie_Click);
			// 
			// buttonEdytujOgraniczenie
			// 
			this.buttonEdytujOgraniczenie.Location = new System.Drawing.Point(224, 104);
			this.buttonEdytujOgraniczenie.Name = "buttonEdytujOgraniczenie";
			this.buttonEdytujOgraniczenie.Size = new System.Drawing.Size(75, 23);
			this.buttonEdytujOgraniczenie.TabIndex = 2;
			this.buttonEdytujOgraniczenie.Text = "Edytuj";
			this.buttonEdytujOgraniczenie.Click += new System.EventHandler(this.buttonEdytujOgraniczenie_Click);
			// 
			// buttonDodajOgraniczenie
			// 
			this.buttonDodajOgraniczenie.Location = new System.Drawing.Point(224, 64);
			this.buttonDodajOgraniczenie.Name = "buttonDodajOgraniczenie";
			this.buttonDodajOgraniczenie.Size = new System.Drawing.Size(75, 23);
			this.buttonDodajOgraniczenie.TabIndex = 1;
			this.buttonDodajOgraniczenie.Text = "Dodaj";
			this.buttonDodajOgraniczenie.Click += new System.EventHandler(this.buttonDodajOgraniczenie_Click);
			// 
			// gridControlWybranePolaEkran2
			// 
			this.gridControlWybranePolaEkran2.EmbeddedNavigator.Name = "";
			this.gridControlWybranePolaEkran2.Location = new System.Drawing.Point(16, 8);
			this.gridControlWybranePolaEkran2.MainView = this.gridViewWybranePolaEkran2;
			this.gridControlWybranePolaEkran2.Name = "gridControlWybranePolaEkran2";
			this.gridControlWybranePolaEkran2.Size = new System.Drawing.Size(448, 360);
			this.gridControlWybranePolaEkran2.TabIndex = 0;
			this.gridControlWybranePolaEkran2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWybranePolaEkran2});
			// 
			// gridViewWybranePolaEkran2
			// 
			this.gridViewWybranePolaEkran2.GridControl = this.gridControlWybranePolaEkran2;
			this.gridViewWybranePolaEkran2.Name = "gridViewWybranePolaEkran2";
			this.gridViewWybranePolaEkran2.OptionsCustomization.AllowGroup = false;
			this.gridViewWybranePolaEkran2.OptionsDetail.EnableMasterViewMode = false;
			this.gridViewWybranePolaEkran2.OptionsMenu.EnableColumnMenu = false;
			this.gridViewWybranePolaEkran2.OptionsMenu.EnableFooterMenu = false;
			this.gridViewWybranePolaEkran2.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewWybranePolaEkran2.OptionsView.ShowGroupPanel = false;
			this.gridViewWybranePolaEkran2.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewWybranePolaEkran2_FocusedRowChanged);
			// 
			// EkranKonfiguracjiEdycji
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(930, 439);
			this.Controls.Add(this.panelKoniec);
			this.Controls.Add(this.panelEdycjaWybranychPol);
			this.Controls.Add(this.panelWyborPolEdytowanych);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "EkranKonfiguracjiEdycji";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Generator opisu";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panelWyborPolEdytowanych.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlPolaEdytowanePelnaLista)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewPolaEdytowanePelnaLista)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlWybranePolaEdytowane)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewWybranePolaEdytowane)).EndInit();
			this.panelKoniec.ResumeLayout(false);
			this.panelEdycjaWybranychPol.ResumeLayout(false);
			this.groupBoxEdycja.ResumeLayout(false);
			this.groupBoxSlownik.ResumeLayout(false);
			this.groupBoxUstawieniaSlownika.ResumeLayout(false);
			this.groupBoxOgraniczenia.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlWybranePolaEkran2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewWybranePolaEkran2)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Gives each standard entry its array index as display order; for example ["A","B"] gives
		/// orders 0 and 1. Fields added later start after them. A null array produces no entries.
		/// </summary>
		private void utworzListePolStalych()
		{
			if(this.nazwyPolStalych!=null)
			{
				for(int i=0;i<this.nazwyPolStalych.Length;i++)
				{
					string nazwaPola = this.nazwyPolStalych[i];
					OpisEdytowanegoPola pole = new OpisEdytowanegoPola();
					pole.PoleStandardowe = true;
					pole.Opis = nazwaPola;
					pole.NazwaPola = nazwaPola;
					pole.KolejnoscWyswietlania = i;
					this.polaEdytowaneStale.Add(pole);
				}
			}
		}
		/// <summary>
		/// Builds one description per editable member. A member whose type derives from XPObject
		/// becomes an XPO dictionary keyed and displayed by Oid. If the type has no XPO class info,
		/// the name list is empty, so the null classInfo is never dereferenced.
		/// </summary>
		private  void inicjalizujPierwszyEkran()
		{
			string[] nazwyPol = GetObjectPropertiesEdytowanych(this.typEdytowanegoObiektu);
			XPClassInfo classInfo = Session.DefaultSession.Dictionary.GetClassInfo(this.typEdytowanegoObiektu);
			int licznikIndeksuWyswietlania = 0;
			foreach(string nazwaPola in nazwyPol)
			{
                // The pattern is case-sensitive and anchored at the start: "WydzialId" is skipped,
                // while "IdWydzial" is kept.
                Regex re = new Regex("^Wydzial.*");
                if (re.IsMatch(nazwaPola))
                    continue;
				OpisEdytowanegoPola opisPola = new OpisEdytowanegoPola();
				opisPola.NazwaPola = nazwaPola;
				opisPola.Opis = nazwaPola;
				XPMemberInfo memberInfo = classInfo.GetMember(nazwaPola);
				if(memberInfo != null && memberInfo.MemberType.IsSubclassOf(typeof(XPObject)))
				{
					opisPola.JestSlownikiem = true;
					OpisSlownika opis = new OpisSlownika();
					opis.PoleKlucz = "Oid";
					opis.PoleWyswietlanaWartosc = "Oid";
					opis.TypSlownika = TypSlownikaEnum.Xpo;
					opisPola.OpisSlownika = opis;
				}
				this.polaEdytowaneLista.Add(opisPola);
				licznikIndeksuWyswietlania++;

			}
			// The standard entries open the selected list, so they take orders 0..k-1 ahead of
			// anything the user adds.
			this.listaWybranychPol.AddRange(this.polaEdytowaneStale);
			inicjalizujGridListaPol();
			inicjalizujGridWybranePola();
		}
		/// <summary>
		/// A placeholder item is present while binding so the grid can create columns from the
		/// element type. It is removed again, but the column lookups below depend on those columns
		/// existing.
		/// </summary>
		private void inicjalizujGridWybranePola()
		{
			OpisEdytowanegoPola pola = new OpisEdytowanegoPola();
			this.listaWybranychPol.Add(pola);

			this.gridControlWybranePolaEdytowane.DataSource = this.listaWybranychPol;

			this.listaWybranychPol.Remove(pola);

			for(int i=0;i<gridViewWybranePolaEdytowane.Columns.Count;i++)
			{
				string nazwa = gridViewWybranePolaEdytowane.Columns[i].FieldName;
				if(nazwa != "NazwaPola" && nazwa != "Opis" && nazwa != "Widoczne")
				{
					gridViewWybranePolaEdytowane.Columns[i].Visible = false;
				}
			}
			gridViewWybranePolaEdytowane.Columns["NazwaPola"].OptionsColumn.ReadOnly = true;
			gridViewWybranePolaEdytowane.Columns["NazwaPola"].OptionsColumn.AllowEdit = false;
			gridViewWybranePolaEdytowane.Columns["NazwaPola"].VisibleIndex = 0;
			// Ascending sort on the display order makes row handle N show the entry with order N,
			// which is what the reorder handlers assume.
			gridViewWybranePolaEdytowane.Columns["KolejnoscWyswietlania"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
			gridViewWybranePolaEdytowane.Columns["PoleStandardowe"].Visible = false;
			gridViewWybranePolaEdytowane.Columns["KolejnoscWyswietlania"].Visible = false;
		}
		/// <summary>
		/// Uses the same placeholder trick as the selected-fields grid, then shows only a read-only
		/// NazwaPola column.
		/// </summary>
		private void inicjalizujGridListaPol()
		{
			OpisEdytowanegoPola pola = new OpisEdytowanegoPola();
			this.polaEdytowaneLista.Add(pola);
			this.gridControlPolaEdytowanePelnaLista.DataSource = this.polaEdytowaneLista;
			this.polaEdytowaneLista.Remove(pola);

			this.gridViewPolaEdytowanePelnaLista.Columns["NazwaPola"].OptionsColumn.ReadOnly = true;
			this.gridViewPolaEdytowanePelnaLista.Columns["NazwaPola"].OptionsColumn.AllowEdit = false;
			for(int i=0;i<gridViewPolaEdytowanePelnaLista.Columns.Count;i++)
			{
				if(gridViewPolaEdytowanePelnaLista.Columns[i].FieldName != "NazwaPola")
				{
					gridViewPolaEdytowanePelnaLista.Columns[i].Visible = false;
				}
			}
		}
		/// <summary>
		/// Runs every time the edit panel becomes visible. It replaces the constraint catalog and
		/// rebinds the second grid to the same selected list, with every column read-only and only
		/// NazwaPola and Opis visible.
		/// </summary>
		private void inicjalizujDrugiEkran()
		{
			this.listBoxOgraniczenia.DisplayMember = "NazwaOgraniczenia";
			this.ograniczenia = new ArrayList();
			this.ograniczenia.Add(new Alrizo.Pririlia.Narzedzia.Ograniczenia.PoleWymagane());
			this.ograniczenia.Add(new Alrizo.Pririlia.Narzedzia.Ograniczenia.DlugoscNapisu());
			this.ograniczenia.Add(new Alrizo.Pririlia.Narzedzia.Ograniczenia.Przedzial());
			OpisEdytowanegoPola pola = new OpisEdytowanegoPola();
			this.listaWybranychPol.Add(pola);
			this.gridControlWybranePolaEkran2.DataSource = this.listaWybranychPol;
			this.listaWybranychPol.Remove(pola);

			for(int i=0;i<gridViewWybranePolaEkran2.Columns.Count;i++)
			{
				gridViewWybranePolaEkran2.Columns[i].OptionsColumn.ReadOnly = true;
				gridViewWybranePolaEkran2.Columns[i].OptionsColumn.AllowEdit = false;
				
				if(gridViewWybranePolaEkran2.Columns[i].FieldName != "NazwaPola" && gridViewWybranePolaEkran2.Columns[i].FieldName != "Opis")
				{
					gridViewWybranePolaEkran2.Columns[i].Visible = false;
				}
			}
		}
		/// <summary>
		/// Returns an empty array for a type that has no XPO class info.
		/// </summary>
		private string[] GetObjectPropertiesEdytowanych(Type objectType)
		{

			XPClassInfo xpoInfo = Session.DefaultSession.Dictionary.GetClassInfo(objectType);

			if (xpoInfo != null)
				return GetObjectPropertiesEdytowanych(xpoInfo, new ArrayList());
			else
				return new string[0];
		}
		/// <summary>
		/// Keeps members in the order of xpoInfo.Members. It drops excluded and standard names,
		/// service fields, collections, keys, non-public members, the listed system names and
		/// anything containing GCRecord. The processed list stops a class info from being
		/// enumerated twice within one call chain.
		/// </summary>
		private string[] GetObjectPropertiesEdytowanych(XPClassInfo xpoInfo, ArrayList processed)
		{
			// check if this xpo type was already processed 
			if (processed.Contains(xpoInfo))
				return new string[0];

			// prevent further processing of same types 
			processed.Add(xpoInfo);

			ArrayList publicMembers = new ArrayList();

			foreach(XPMemberInfo memberInfo in xpoInfo.Members)
			{
				if(nazwyPolNieEdytowalnych != null)
				{
					bool polePominiete = false;
					for(int j=0;j<nazwyPolNieEdytowalnych.Length;j++)
					{
						if(nazwyPolNieEdytowalnych[j] == memberInfo.Name)
						{
							polePominiete = true;
						}
					}
					if(polePominiete)
						continue;
				}	
				if(nazwyPolStalych != null)
				{
					bool polePominiete = false;
					for(int j=0;j<nazwyPolStalych.Length;j++)
					{
						if(nazwyPolStalych[j] == memberInfo.Name)
						{
							polePominiete = true;
						}
					}
					if(polePominiete)
						continue;
				}	
				// don't enumerate XPO system columns 
				if (memberInfo is DevExpress.Xpo.Metadata.Helpers.ServiceField ||
					memberInfo.IsCollection ||
					memberInfo.IsKey ||
					!memberInfo.IsPublic || 
					memberInfo.Name == "this" ||
					memberInfo.Name == "Session" ||
					memberInfo.Name == "ClassInfo" ||
					memberInfo.Name == "Loading" || 
					memberInfo.Name == "IsDeleted" || 
					memberInfo.Name == "This") 
					continue;
				// Matches GCRecord anywhere in the name, so both "GCRecord" and "xGCRecordY" are
				// skipped.
				Regex reGCRecord = new Regex(".*GCRecord.*");
				if (reGCRecord.IsMatch(memberInfo.Name))
					continue;
				publicMembers.Add(memberInfo.Name);
			}
			
			return publicMembers.ToArray(typeof(string)) as string[];
		}
		#region Eventy EkranPodgladu
		/// <summary>
		/// With nothing focused, GetRow yields null and nothing happens. The new entry's order is
		/// the current count, so with orders 0,1,2 selected it gets 3 and lands last. DeleteRow
		/// removes it from the bound available list. Restoring the same handle puts focus on the
		/// next row, so the button can be clicked repeatedly.
		/// </summary>
		private void buttonDodajPoleEdytowalne_Click(object sender, EventArgs e)
		{
			OpisEdytowanegoPola pole = (OpisEdytowanegoPola)gridViewPolaEdytowanePelnaLista.GetRow(gridViewPolaEdytowanePelnaLista.FocusedRowHandle);
			if(pole != null)
			{
				pole.KolejnoscWyswietlania = this.listaWybranychPol.Count;
				int index = gridViewPolaEdytowanePelnaLista.FocusedRowHandle;
				gridViewPolaEdytowanePelnaLista.DeleteRow(gridViewPolaEdytowanePelnaLista.FocusedRowHandle);
				this.listaWybranychPol.Add(pole);
				this.polaEdytowaneNieStale.Add(pole);
				this.gridControlWybranePolaEdytowane.RefreshDataSource();
				gridViewPolaEdytowanePelnaLista.FocusedRowHandle = index;
			}
		}
		private void buttonUsunPoleEdytowalne_Click(object sender, EventArgs e)
		{
			OpisEdytowanegoPola pole = (OpisEdytowanegoPola)gridViewWybranePolaEdytowane.GetRow(gridViewWybranePolaEdytowane.FocusedRowHandle);
			// Standard entries cannot be removed from the selection.
			if(pole != null && pole.PoleStandardowe)
				return;
			if(pole != null)
			{
				int index = gridViewWybranePolaEdytowane.FocusedRowHandle;
				gridViewWybranePolaEdytowane.DeleteRow(gridViewWybranePolaEdytowane.FocusedRowHandle);
				// Renumbers the rest by list position to close the gap; removing order 1 from
				// 0,1,2 leaves 0,1.
				for(int i=0;i<this.listaWybranychPol.Count;i++)
					((OpisEdytowanegoPola)this.listaWybranychPol[i]).KolejnoscWyswietlania = i;
				this.polaEdytowaneLista.Add(pole);
				this.gridControlPolaEdytowanePelnaLista.RefreshDataSource();
				this.polaEdytowaneNieStale.Remove(pole);
				gridViewWybranePolaEdytowane.FocusedRowHandle = index;
			}
		}
		/// <summary>
		/// Moves the focused entry one row down (the "\/" button); the last row stays put.
		/// </summary>
		private void buttonZwiekszKolejnosc_Click(object sender, EventArgs e)
		{
			OpisEdytowanegoPola pole = (OpisEdytowanegoPola)gridViewWybranePolaEdytowane.GetRow(gridViewWybranePolaEdytowane.FocusedRowHandle);
			if(pole != null)
			{
				int kolejnosc = pole.KolejnoscWyswietlania;
				if(kolejnosc < gridViewWybranePolaEdytowane.DataRowCount -1)
				{
					// Because rows are sorted by order, handle+1 is the entry right below. For
					// example, orders 1 and 2 swap to 2 and 1, and focus follows to handle 2.
					OpisEdytowanegoPola poleNizej = (OpisEdytowanegoPola)gridViewWybranePolaEdytowane.GetRow(gridViewWybranePolaEdytowane.FocusedRowHandle +1);
					this.listaWybranychPol.Remove(pole);
					// After Remove the neighbour's index has shifted, so IndexOf(...)+1 places the
					// entry directly after it.
					this.listaWybranychPol.Insert(this.listaWybranychPol.IndexOf(poleNizej)+1,pole);
					kolejnosc++;
					pole.KolejnoscWyswietlania = kolejnosc;
					poleNizej.KolejnoscWyswietlania = poleNizej.KolejnoscWyswietlania -1;
					this.gridControlWybranePolaEdytowane.RefreshDataSource();
					gridViewWybranePolaEdytowane.FocusedRowHandle = kolejnosc;
				}
			}
		}
		/// <summary>
		/// Mirror of the move-down handler: order 0 cannot go up, and the entry at handle-1 swaps
		/// orders with the focused one.
		/// </summary>
		private void buttonZmniejszKolejnosc_Click(object sender, EventArgs e)
		{
			OpisEdytowanegoPola pole = (OpisEdytowanegoPola)gridViewWybranePolaEdytowane.GetRow(gridViewWybranePolaEdytowane.FocusedRowHandle);
			if(pole != null)
			{
				int kolejnosc = pole.KolejnoscWyswietlania;
				if(kolejnosc > 0)
				{
					OpisEdytowanegoPola poleWyzej = (OpisEdytowanegoPola)gridViewWybranePolaEdytowane.GetRow(gridViewWybranePolaEdytowane.FocusedRowHandle -1);
					this.listaWybranychPol.Remove(pole);
					// Inserting at the neighbour's index puts the entry just before it.
					this.listaWybranychPol.Insert(this.listaWybranychPol.IndexOf(poleWyzej),pole);
					kolejnosc--;
					pole.KolejnoscWyswietlania = kolejnosc;
					poleWyzej.KolejnoscWyswietlania = poleWyzej.KolejnoscWyswietlania +1;
					this.gridControlWybranePolaEdytowane.RefreshDataSource();
					gridViewWybranePolaEdytowane.FocusedRowHandle = kolejnosc;
				}
			}
		}
		/// <summary>
		/// Serializes the selected entries, wrapped in ListaEdytowanychPol, to an XML string before
		/// asking where to store it.
		/// </summary>
		private void buttonGeneruj_Click(object sender, EventArgs e)
		{
			ListaEdytowanychPol listaEdytowanychPol = new ListaEdytowanychPol();
			listaEdytowanychPol.OpisyPol = this.listaWybranychPol;
			XmlSerializer sz = new XmlSerializer(typeof(ListaEdytowanychPol));
			
			
			try
			{
				MemoryStream stream = new MemoryStream();
				sz.Serialize(stream, listaEdytowanychPol);

				// Rewinds the stream, which Serialize leaves at its end; without this ReadToEnd
				// would return an empty string.
				stream.Position = 0;
				StreamReader sr = new StreamReader(stream);
				string xml = sr.ReadToEnd();
				sr.Close();

				string nazwaKonfigu = this.nazwaPlikuKonfiguracji ?? "Alrizo.EditZlecenie";

				var wybNM = new EkranWyboruPrzeznaczeniaKonfiguracji();
				if (wybNM.ShowDialog(this) == DialogResult.OK)
				{
					// The destination dialog's prefix is combined with the name only for the
					// existence check; the save calls below receive nazwaKonfigu itself.
					var nazwaKonfiguPelna = wybNM.przedrostekKonfigu + nazwaKonfigu;

					// When a configuration with the prefixed name exists, MyMsgBox.NieTak decides
					// whether to continue; a false result returns without saving.
					if (XpoKonfiguracja.znajdzKonfig(_sesja, nazwaKonfiguPelna) != null
						&& !MyMsgBox.NieTak("Istnieje konfiguracja dla tego obiektu, czy chcesz ją nadpisać?"))
						return;

					// A chosen role takes precedence over a chosen operator; when neither is
					// chosen the configuration is saved as general.
					if(wybNM.wybranaRola != null)
						XpoKonfiguracja.zapiszKonfigDlaRoli(_sesja, nazwaKonfigu, xml, wybNM.wybranaRola);
					else if(wybNM.wybranyOperator != null)
                        XpoKonfiguracja.zapiszKonfig(_sesja, nazwaKonfigu, xml, wybNM.wybranyOperator);
                    else
						XpoKonfiguracja.zapiszKonfigOgolny(_sesja, nazwaKonfigu, xml);

					MyMsgBox.Mess("Pomyślnie załadowano konfigurację");
					// Closes only after a successful save. Any exception from serialization, the
					// dialogs or saving lands in the catch below and leaves the form open.
					Close();
				}
			}
			catch(Exception ex)
			{
				MyMsgBox.Uwaga("Nie powiodła się próba zapisu", ex.ToString());
			}
		}
		
		#endregion
		#region Eventy Formularza
		/// <summary>
		/// Showing the edit panel fires its VisibleChanged handler, which rebuilds the second
		/// screen.
		/// </summary>
		private void buttonDalejEkran1_Click(object sender, EventArgs e)
		{
			this.panelWyborPolEdytowanych.Visible = false;
			this.panelEdycjaWybranychPol.Visible = true;
		}
		private void buttonWsteczEkran3_Click(object sender, EventArgs e)
		{
			this.panelEdycjaWybranychPol.Visible = true;
			this.panelKoniec.Visible = false;
		}
		private void buttonEdycjaWybranychWstecz_Click(object sender, EventArgs e)
		{
			this.panelWyborPolEdytowanych.Visible = true;
			this.panelEdycjaWybranychPol.Visible = false;
		}
		private void buttonEdycjaWybranychDalej_Click(object sender, EventArgs e)
		{
			this.panelEdycjaWybranychPol.Visible = false;
			this.panelKoniec.Visible = true;
		}
		/// <summary>
		/// Registers slownikCombo in the first grid's repository once the form loads.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			this.gridControlWybranePolaEdytowane.RepositoryItems.Add(slownikCombo);
		}
		#endregion
		#region Innne Eventy
		/// <summary>
		/// Ignored until a field is focused on the second screen. "Brak" clears the dictionary.
		/// "Xpo" creates an Oid-based descriptor only when none exists. "Prosty" and "ZapytanieSql"
		/// replace a descriptor of another type, which discards its settings, and the SQL case also
		/// attaches an empty query description.
		/// </summary>
		private void comboBoxTypSłownika_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.wybranePoleDoEdycji != null)
			{
				string wybranyTypSlownika = comboBoxTypSłownika.Text;
				switch(wybranyTypSlownika)
				{
					case "Brak":
						this.wybranePoleDoEdycji.OpisSlownika = null;
						wybranePoleDoEdycji.JestSlownikiem = false;
						comboBoxTypSłownika.Enabled = true;
						buttonEdycjaSlownika.Enabled = false;
						break;
					case "Xpo":
						this.buttonEdycjaSlownika.Enabled = true;
						if(wybranePoleDoEdycji.OpisSlownika == null)
						{
							wybranePoleDoEdycji.JestSlownikiem = true;
							OpisSlownika opisSlownika = new OpisSlownika();
							opisSlownika.PoleKlucz = "Oid";
							opisSlownika.PoleWyswietlanaWartosc = "Oid";
							opisSlownika.TypSlownika = TypSlownikaEnum.Xpo;
							wybranePoleDoEdycji.OpisSlownika = opisSlownika;
						}
						break;
					case "Prosty":
						this.buttonEdycjaSlownika.Enabled = true;
						this.comboBoxTypSłownika.Enabled = true;
						if(wybranePoleDoEdycji.OpisSlownika == null)
						{
							wybranePoleDoEdycji.JestSlownikiem = true;
							OpisSlownika opis = new OpisSlownika();
							opis.TypSlownika = TypSlownikaEnum.Prosty;
							wybranePoleDoEdycji.OpisSlownika = opis;
						}
						else if(wybranePoleDoEdycji.OpisSlownika.TypSlownika != TypSlownikaEnum.Prosty)
						{
							wybranePoleDoEdycji.JestSlownikiem = true;
							OpisSlownika opis = new OpisSlownika();
							opis.TypSlownika = TypSlownikaEnum.Prosty;
							wybranePoleDoEdycji.OpisSlownika = opis;
						}
						break;
					case "ZapytanieSql":
						this.buttonEdycjaSlownika.Enabled = true;
						if(wybranePoleDoEdycji.OpisSlownika == null)
						{
							wybranePoleDoEdycji.JestSlownikiem = true;
							var opis = new OpisSlownika();
							opis.TypSlownika = TypSlownikaEnum.ZapytanieSql;
							wybranePoleDoEdycji.OpisSlownika = opis;
							wybranePoleDoEdycji.OpisSlownika.OpisZapytaniaDoBazy = new OpisZapytania();
						}
						else
						{
							if(wybranePoleDoEdycji.OpisSlownika.TypSlownika != TypSlownikaEnum.ZapytanieSql)
							{
								wybranePoleDoEdycji.JestSlownikiem = true;
								var opis = new OpisSlownika();
								opis.TypSlownika = TypSlownikaEnum.ZapytanieSql;
								wybranePoleDoEdycji.OpisSlownika = opis;
								wybranePoleDoEdycji.OpisSlownika.OpisZapytaniaDoBazy = new OpisZapytania();
							}

						}
						break;
				}
			}

			
		}
		/// <summary>
		/// Needs a focused field with a non-null OpisSlownika. The XPO editor is given the editable
		/// members of the referenced type, filtered with the same exclusion arrays as this form's
		/// own type.
		/// </summary>
		private void buttonEdycjaSlownika_Click(object sender, EventArgs e)
		{
			switch(this.wybranePoleDoEdycji.OpisSlownika.TypSlownika)
			{
				case TypSlownikaEnum.Xpo:
					XPClassInfo classInfo = Session.DefaultSession.Dictionary.GetClassInfo(this.typEdytowanegoObiektu);
					XPMemberInfo memberInfo = classInfo.GetMember(wybranePoleDoEdycji.NazwaPola);
					string[] nazwyPol = GetObjectPropertiesEdytowanych(memberInfo.MemberType);
					var edytorSlownika = new EdytorSlownikaXpo(this.wybranePoleDoEdycji.OpisSlownika,nazwyPol);
					edytorSlownika.ShowDialog(this);
					break;
				case TypSlownikaEnum.Prosty:
					var edytorSlownikaProstego = new EdytorSlownikaProstego(this.wybranePoleDoEdycji.OpisSlownika);
					edytorSlownikaProstego.ShowDialog(this);
					break;
				case TypSlownikaEnum.ZapytanieSql:
					var edytor = new EdytorZapytania(this.wybranePoleDoEdycji.OpisSlownika.OpisZapytaniaDoBazy);
					edytor.ShowDialog(this);
					break;
			}
		}
		/// <summary>
		/// Syncs the combo to the focused field; setting Text selects the matching item, which also
		/// runs the SelectedIndexChanged handler. An XPO dictionary locks the combo. A field marked
		/// as a dictionary but lacking a descriptor is given a simple one.
		/// </summary>
		private void inicjalizujUstawieniaSlownika()
		{
			if(wybranePoleDoEdycji.JestSlownikiem)
			{
				if(this.wybranePoleDoEdycji.OpisSlownika != null)
				{
					if(this.wybranePoleDoEdycji.OpisSlownika.TypSlownika == TypSlownikaEnum.Xpo)
					{
                        comboBoxTypSłownika.Enabled = false;
						comboBoxTypSłownika.Text = "Xpo";
						
					}
					else if(this.wybranePoleDoEdycji.OpisSlownika.TypSlownika == TypSlownikaEnum.Prosty)
					{
						comboBoxTypSłownika.Text = "Prosty";
                        comboBoxTypSłownika.Enabled = true;
						
					}
					else if(this.wybranePoleDoEdycji.OpisSlownika.TypSlownika == TypSlownikaEnum.ZapytanieSql)
					{
						comboBoxTypSłownika.Text = "ZapytanieSql";
                        comboBoxTypSłownika.Enabled = true;
						
					}
				}
				else
				{
					this.wybranePoleDoEdycji.OpisSlownika = new OpisSlownika();
					this.wybranePoleDoEdycji.OpisSlownika.TypSlownika = TypSlownikaEnum.Prosty;
					comboBoxTypSłownika.Text = "Prosty";
					comboBoxTypSłownika.Enabled = true;
				}
				
			}
			else
				comboBoxTypSłownika.Text = "Brak";
		}
		/// <summary>
		/// VisibleChanged fires on both hide and show; the screen is rebuilt only on show.
		/// </summary>
		private void panelEdycjaWybranychPol_VisibleChanged(object sender, EventArgs e)
		{
			if(panelEdycjaWybranychPol.Visible)
			{
				inicjalizujDrugiEkran();
				this.gridControlWybranePolaEkran2.RefreshDataSource();
			}
		}
		#endregion
		private void gridViewWybranePolaEkran2_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Negative handles mean no data row is focused, so nothing is loaded.
			if(this.gridViewWybranePolaEkran2.FocusedRowHandle >= 0)
			{
				OpisEdytowanegoPola pole = (OpisEdytowanegoPola)this.gridViewWybranePolaEkran2.GetRow(gridViewWybranePolaEkran2.FocusedRowHandle);
				wybranePoleDoEdycji = pole;


				XPClassInfo classInfo = Session.DefaultSession.Dictionary.GetClassInfo(this.typEdytowanegoObiektu);
				// FindMember returns null for names that are not members. Such fields disable the
				// whole edit group instead of throwing.
				XPMemberInfo memberInfo = classInfo.FindMember(wybranePoleDoEdycji.NazwaPola);
				this.groupBoxEdycja.Enabled = true;
				if(memberInfo != null)
				{
					odswiezListBoxOgraniczenia();
					
					ArrayList ogr = new ArrayList();
					foreach(Ograniczenie ogranicz in this.ograniczenia)
					{
						if(ogranicz.czyDzialaDlaTypu(memberInfo.MemberType))
							ogr.Add(ogranicz);
					}

					this.comboBoxListaOgraniczen.DataSource = ogr;
					this.comboBoxListaOgraniczen.DisplayMember = "NazwaOgraniczenia";

					// Items are rebuilt before inicjalizujUstawieniaSlownika so its Text
					// assignment can match. "Brak" and "ZapytanieSql" are always offered, "Prosty"
					// only for string members, and "Xpo" only for XPObject subclasses.
					this.comboBoxTypSłownika.Items.Clear();
					ArrayList lista = new ArrayList();
					lista.Add("Brak");
					lista.Add("ZapytanieSql");
					if(memberInfo.MemberType == typeof(string))
						lista.Add("Prosty");
					if(memberInfo.MemberType.IsSubclassOf(typeof(XPObject)))
					{
						lista.Add("Xpo");
				    }

					this.comboBoxTypSłownika.Items.AddRange(lista.ToArray());
					inicjalizujUstawieniaSlownika();
					// Standard fields and names in nazwyPolNieSlownikow keep their dictionary
					// settings locked; constraints stay editable.
					if(this.wybranePoleDoEdycji.PoleStandardowe)
					{
						this.groupBoxSlownik.Enabled = false;
					}
					else
					{
						bool nieEdytujSlownika = false;
						if(nazwyPolNieSlownikow != null)
						{
							for(int k=0;k<nazwyPolNieSlownikow.Length;k++)
							{
								if(nazwyPolNieSlownikow[k] == pole.NazwaPola)
								{
									nieEdytujSlownika = true;
									break;
								}
							}
						}
						if(nieEdytujSlownika)
						{
							this.groupBoxSlownik.Enabled = false;
						}
						else
							this.groupBoxSlownik.Enabled = true;
					}
                }
				else
				{
					this.groupBoxEdycja.Enabled = false;

				}


			}
		}
		#region Obsługa ograniczeń
		/// <summary>
		/// Dispatches on the combo's display text, which must match these literals. "Pole wymagane"
		/// is added directly. A range starts at (0,1) and a string length at (4,'='), and each is
		/// added only when its editor returns OK.
		/// </summary>
		private void buttonDodajOgraniczenie_Click(object sender, EventArgs e)
		{
			string nazwaOgr = this.comboBoxListaOgraniczen.Text;
			switch(nazwaOgr)
			{
				case "Pole wymagane":
					var ogr1 = new PoleWymagane();
					this.wybranePoleDoEdycji.Ograniczenia.Add(ogr1);
					odswiezListBoxOgraniczenia();
				break;
				case "Przedział":
					var ogr2= new Przedzial(0,1);
					var edytor1 = new EdytorOgraniczeniaPrzedzial(ogr2);
					
					var result1 = edytor1.ShowDialog(this);
					if(result1 == DialogResult.OK)
					{
						this.wybranePoleDoEdycji.Ograniczenia.Add(ogr2);
						odswiezListBoxOgraniczenia();
					}
					break;
				case "Długość napisu":
					var ogr3 = new DlugoscNapisu(4,'=');
					var edytor2 = new EdytorOgraniczeniaDlugoscNapisu(ogr3);
					var result2 = edytor2.ShowDialog(this);
					if(result2 == DialogResult.OK)
					{
						this.wybranePoleDoEdycji.Ograniczenia.Add(ogr3);
						odswiezListBoxOgraniczenia();
					}
					break;
			}
		}
		/// <summary>
		/// Clearing DataSource first forces the ListBox to re-read the list, since assigning the
		/// same reference again would not show items added or removed in place.
		/// </summary>
		private void odswiezListBoxOgraniczenia()
		{
			
			this.listBoxOgraniczenia.DataSource=null;
			this.listBoxOgraniczenia.Update();
			this.listBoxOgraniczenia.DataSource= this.wybranePoleDoEdycji.Ograniczenia;
			this.listBoxOgraniczenia.DisplayMember = "NazwaOgraniczenia";
			this.listBoxOgraniczenia.Update();
		}
		/// <summary>
		/// Dispatches on NazwaOgraniczenia. A required-field constraint has nothing to edit, and
		/// the other editors change the selected object in place.
		/// </summary>
		private void buttonEdytujOgraniczenie_Click(object sender, EventArgs e)
		{
			var ogr = (Ograniczenie)this.listBoxOgraniczenia.SelectedItem;
			if(ogr != null)
			{
				switch(ogr.NazwaOgraniczenia)
				{
					case "Pole wymagane":
						break;
					case "Przedział":
						var edytor1 = new EdytorOgraniczeniaPrzedzial((Przedzial)ogr);
						edytor1.ShowDialog(this);
						break;
					case "Długość napisu":
						var edytor2 = new EdytorOgraniczeniaDlugoscNapisu((DlugoscNapisu)ogr);
						edytor2.ShowDialog(this);
						break;
				}
			}
			else
			{
				MyMsgBox.Mess("Proszę wybrać jakieś ograniczenie");
			}
		}

		/// <summary>
		/// Removes the selected constraint from the focused field only after the user confirms.
		/// </summary>
		private void buttonUsunOgraniczenie_Click(object sender, EventArgs e)
		{
			Ograniczenie ogr = (Ograniczenie)this.listBoxOgraniczenia.SelectedItem;
			if(ogr != null)
			{
				if(MyMsgBox.TakNie("Czy na pewno chcesz usunąć?"))
				{
					this.wybranePoleDoEdycji.Ograniczenia.Remove(ogr);
					odswiezListBoxOgraniczenia();
				}
			}
			else
			{
				MyMsgBox.Mess("Proszę wybrać jakieś ograniczenie");
			}
		}
		#endregion
    }
}
