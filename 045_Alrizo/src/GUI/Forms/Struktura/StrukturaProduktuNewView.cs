/*
 * Shows one product's structure in a DevExpress TreeList and lets the user add variants and
 * components, edit components, print a variant, list its materials and open its attachments. The
 * constructor builds a Struktura from the product, binds it as the tree's data source and reads
 * the global configuration to decide which cost columns and extra read-only columns (prices,
 * features, custom fields) exist. Those extra columns have no data field of their own;
 * treeList_GetNodeDisplayValue looks each one up in the three column dictionaries and fills in its
 * value per row. Edits go through modal dialogs and are saved on XPO objects of the product's
 * session. Closing the form stores the state of the percentage checkbox in the configuration.
 */
using DevExpress.Data;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using Alrizo.Baza;
using static Alrizo.Baza.Db;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Forms;
using Alrizo.GUI.Forms.Zalaczniki;
using Alrizo.Types.ModeleV2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.GUI.Forms.Struktura
{
	public class StrukturaProduktuNewView : XtraForm
	{
		/// <summary>
		/// Carries the values typed into the new-variant dialog into AddNewWar, which also stores
		/// the created XPO variant back here.
		/// </summary>
		protected class Wariant
		{
			// nazwa nowego wariantu
			public string Nazwa
			{
				get;
				set;
			}

			/// <summary>
			/// Set by AddNewWar to the XPO variant created from Nazwa, WielkoscPartii and
			/// DomyslnyWariant.
			/// </summary>
			public XpoWarianty NowyWariant
			{
				get;
				set;
			}

			/// <summary>
			/// Batch size copied onto the new XPO variant.
			/// </summary>
			public decimal WielkoscPartii
			{
				get;
				set;
			}

			// wariant domyślny
			public bool DomyslnyWariant { get; set; }
		}

		private decimal _maxIlosc;

		private decimal _maxProcenty;

		/// <summary>
		/// XPO session of the product passed to the constructor; lookups, new-object checks and the
		/// operations collection all use it, so every object edited here belongs to one session.
		/// </summary>
		private Session _sesja;

		private decimal _sumaIlosci;

		private decimal _sumaProcentow;

		/// <summary>
		/// Batch size of the variant in the focused row, refreshed in
		/// treeList_FocusedNodeChanged_1.
		/// </summary>
		private decimal _wielkoscPartii = 0;

		/// <summary>
		/// False hides the editing buttons in the constructor and opens attachments read-only.
		/// </summary>
		private bool czyEdit = false;

		/// <summary>
		/// Grid row last chosen in the component picker, so the next opening of the picker starts
		/// on the same row.
		/// </summary>
		private int focusedRow; // lista składników

		/// <summary>
		/// Rows shown in the tree; it is built from the product and enumerated to fill the extra
		/// columns.
		/// </summary>
		private Struktura struktura;

		private XpoTowary produkt;

		private SimpleButton btnExit;

		private GroupBox groupBox1;

		private TreeList treeList;

		private Label lblProdukt;

		private TreeListColumn colKod;

		private TreeListColumn colNazwa;

		private TreeListColumn colJednostka;

		private TreeListColumn colIlosc;

		private SimpleButton cmdAddWar;

		private SimpleButton cmdRemWar;

		private GroupBox groupBoxWarianty;

		private SimpleButton cmdEditWar;

		private GroupBox groupBoxSkladniki;

		private SimpleButton cmdEditSkl;

		private SimpleButton cmdRemSkl;

		private SimpleButton cmdAddSkl;

		private SimpleButton cmdDispMat;

		private SimpleButton cmdKopiuj;

		private SimpleButton cmdZwin;

		private SimpleButton cmdRozwin;

		private GroupBox groupStruktura;

		private TreeListColumn colWariant;

		private SimpleButton cmdImport;

		private SimpleButton cmdWydrukOpisow;

		private TreeListColumn collOpis;

		private TreeListColumn collUwagi;

		private TreeListColumn collCena;

		private TreeListColumn collWartosc;

		private RepositoryItemTextEdit repositoryItemTextEdit;

		private SimpleButton cmdDrukuj;

		private TreeListColumn colKolejnosc;

		private TreeListColumn colKosztPracy;

		private TreeListColumn colKosztyRazem;

		private TreeListColumn colCzasPracy;

		private TreeListColumn colIloscWProcentach;

		private GroupBox groupBoxOperacje;

		private SimpleButton simpleButtonPoprawOperacje;

		private SimpleButton simpleButtonUsunOperacje;

		private SimpleButton simpleButtonDodajOperacje;

		private CheckEdit checkEditIloscWProcentach;

		private DevExpress.XtraLayout.LayoutControl layoutControl1;

		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;

		private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;

		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupStruktura;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

		private System.ComponentModel.IContainer components;

		private DevExpress.Xpo.XPCollection xpCollectionOperacjeWariantu;

		private SimpleButton simpleButtonListaOperacji;

		private SimpleButton buttonZalaczniki;

		private TreeListColumn colNazwaSkladnika;

		private SimpleButton buttonSplaszcz;

		private TreeListColumn colWariantDomyslny;

		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;

		private TreeListColumn colUsuniety;

		private BindingSource iElementStrukturyBindingSource;

		private Alrizo.Baza.Controls.FormLay formLay1;

		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnGrupa;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnGrupaProduktowNazwa;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnGrupaProduktowSymbol;

		/// <summary>
		/// Supplies the warehouse item of the product, whose price list decides which price columns
		/// are created.
		/// </summary>
		private TowaryMagazynoweSerwis towaryMagazynoweSerwis = new TowaryMagazynoweSerwis();

		private Dictionary<int, Dictionary<string, decimal>> cacheCenTowarow = new Dictionary<int, Dictionary<string, decimal>>();

		private Dictionary<int, List<Alrizo.Types.Modele.PoleWlasne>> cachePolaWlasne = new Dictionary<int, List<Alrizo.Types.Modele.PoleWlasne>>();

		/// <summary>
		/// Price columns keyed by price name; treeList_GetNodeDisplayValue uses ContainsValue on it
		/// to recognise a price column.
		/// </summary>
		private Dictionary<string, DevExpress.XtraTreeList.Columns.TreeListColumn> listaKolumnCen = new Dictionary<string, DevExpress.XtraTreeList.Columns.TreeListColumn>();

		/// <summary>
		/// Feature columns keyed by the generated column name from GetNazwaKolumnyDlaCecha.
		/// </summary>
		private Dictionary<string, DevExpress.XtraTreeList.Columns.TreeListColumn> listaKolumnCech = new Dictionary<string, DevExpress.XtraTreeList.Columns.TreeListColumn>();

		/// <summary>
		/// Custom field columns keyed by the generated name from GetNazwaKolumnyDlaPoleWlasne.
		/// </summary>
		private Dictionary<string, DevExpress.XtraTreeList.Columns.TreeListColumn> listaKolumnPolaWlasne = new Dictionary<string, DevExpress.XtraTreeList.Columns.TreeListColumn>();

		/// <summary>
		/// Needs a product with a session; the form works on that session and never opens its own.
		/// </summary>
		public StrukturaProduktuNewView(XpoTowary argTow, bool argCzyEdit)
		{
			_sesja = argTow.Session;
			produkt = argTow;
			// Must run before any control is touched, because it creates the label, buttons and
			// tree columns used below.
			InitializeComponent();

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

			// The structure is built before the columns are set up, because the column
			// initialisers enumerate it.
			struktura = new Struktura(argTow);

			FormClosing += new FormClosingEventHandler(StrukturaProduktu_FormClosing);

			czyEdit = argCzyEdit;

			lblProdukt.Text = produkt.Nazwa;

			treeList.RefreshDataSource();

			// Column changes are batched so the tree repaints once; EndUpdate sits in finally so
			// the update count stays balanced even if a lookup throws.
			treeList.BeginUpdate();

			try
			{
				// Read-only mode hides the buttons that change the structure; printing, expand and
				// collapse stay available.
				if (!czyEdit)
				{
					cmdAddSkl.Visible = false;
					cmdAddWar.Visible = false;
					cmdDispMat.Visible = false;
					cmdEditSkl.Visible = false;
					cmdEditWar.Visible = false;
					cmdKopiuj.Visible = false;
					cmdRemSkl.Visible = false;
					cmdRemWar.Visible = false;
					cmdImport.Visible = false;
				}

				// Operation buttons are disabled, not hidden, when operations are turned off in
				// the configuration.
				if (!KonfigAplikacjiGlobalny.PobierzKonfig().PokazujOperacjeWStrukturze)
				{
					simpleButtonDodajOperacje.Enabled = false;
					simpleButtonPoprawOperacje.Enabled = false;
					simpleButtonUsunOperacje.Enabled = false;
				}

				// With prices on, the four cost columns are shown and the price, feature and
				// custom field columns are added; otherwise the four cost columns are hidden and
				// left out of the customization form.
				if (KonfigAplikacjiGlobalny.PobierzKonfig().PokazujCenyWStrukturze)
				{
					colKosztPracy.Visible = true;
					colKosztPracy.OptionsColumn.ShowInCustomizationForm = true;
					colKosztyRazem.Visible = true;
					colKosztyRazem.OptionsColumn.ShowInCustomizationForm = true;
					collCena.Visible = true;
					collCena.OptionsColumn.ShowInCustomizationForm = true;
					collWartosc.Visible = true;
					collWartosc.OptionsColumn.ShowInCustomizationForm = true;

					// kolumny z cenami
					InicjalizujKolumnyCen(argTow);

					// kolumny z cechami
					InicjalizujKolumnyCech(argTow);

					// kolumny z polami wlasnymi
					InicjalizujKolumnyPolWlasnych(argTow);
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
			}
			finally
			{
				treeList.EndUpdate();
			}

			// Replaces the BindingSource set in InitializeComponent, so the tree reads the
			// Struktura rows, using Id and ParentId for the hierarchy.
			treeList.DataSource = struktura;

			// Opens every level so the whole structure is visible at once.
			treeList.ExpandAll();
		}

		private void ZaladujCenyDlaTowaru(IElementStruktury wierszStruktury)
		{
		}

		/// <summary>
		/// Adds one hidden, read-only column per net price of the product's warehouse item, reusing
		/// a column that already has that name. With no warehouse item the price dictionary is
		/// empty and no column is added. ToDictionary throws if two prices share a name.
		/// </summary>
		private void InicjalizujKolumnyCen(XpoTowary argTow)
		{
			// jezeli chcemy pokazywac ceny
			if (KonfigAplikacjiGlobalny.PobierzKonfig().PokazujCenyWStrukturze)
			{
				colKosztPracy.Visible = true;
				colKosztPracy.OptionsColumn.ShowInCustomizationForm = true;
				colKosztyRazem.Visible = true;
				colKosztyRazem.OptionsColumn.ShowInCustomizationForm = true;
				collCena.Visible = true;
				collCena.OptionsColumn.ShowInCustomizationForm = true;
				collWartosc.Visible = true;
				collWartosc.OptionsColumn.ShowInCustomizationForm = true;

				// pobieramy towar
				var towar = towaryMagazynoweSerwis.PobierzTowarMagazynowyCached(argTow.TowId);

				// pobieramy tylko ceny netto
				var cenyTowaruSlownik = towar?.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto) ?? new Dictionary<string, decimal>();

				foreach (var cena in cenyTowaruSlownik)
				{
					var nazwaKolumny = cena.Key;
					var kolumna = treeList.Columns.ColumnByName(nazwaKolumny);
					// ColumnByName returns null when no column has that name, so a column is
					// created only once per name.
					if (kolumna == null)
					{
						kolumna = new TreeListColumn()
						{
							Visible = false,
							FieldName = nazwaKolumny,
							Name = nazwaKolumny,
							Caption = nazwaKolumny
						};
						kolumna.OptionsColumn.AllowEdit = false;
						kolumna.OptionsColumn.ReadOnly = true;
						treeList.Columns.AddRange(new TreeListColumn[] { kolumna });
					}
					// Dictionary.Add throws on a repeated key, so this method can run only once
					// per form.
					listaKolumnCen.Add(cena.Key, kolumna);
				}

				foreach (IElementStruktury wiersz in struktura)
				{
					ZaladujCenyDlaTowaru(wiersz);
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
		}

		/// <summary>
		/// Adds a hidden, read-only column for each custom field of the product's warehouse item
		/// that has a non-blank name; nothing happens when the item or its field list is missing or
		/// empty.
		/// </summary>
		private void InicjalizujKolumnyPolWlasnych(XpoTowary argTow)
		{
			var towarySerwis = new TowaryMagazynoweSerwis();
			var towar = towarySerwis.PobierzTowarMagazynowyCached(argTow.TowId);

			var polaWlasneNaTowarze = towar?.PolaWlasne;

			if (polaWlasneNaTowarze?.Count > 0)
			{
				foreach (var poleWlasne in polaWlasneNaTowarze)
				{
					// Fields without a name are skipped, because their generated column name would
					// be just the prefix.
					if (!string.IsNullOrWhiteSpace(poleWlasne.NazwaPola))
					{
						var nazwaKolumny = GetNazwaKolumnyDlaPoleWlasne(poleWlasne);
						var kolumna = treeList.Columns.ColumnByName(nazwaKolumny);
						if (kolumna == null)
						{
							kolumna = new TreeListColumn()
							{
								Visible = false,
								FieldName = nazwaKolumny,
								Name = nazwaKolumny,
								Caption = nazwaKolumny
							};
							kolumna.OptionsColumn.AllowEdit = false;
							kolumna.OptionsColumn.ReadOnly = true;
							treeList.Columns.AddRange(new TreeListColumn[] { kolumna });
						}
						// Two fields with the same name would give the same key, and Add would
						// throw.
						listaKolumnPolaWlasne.Add(nazwaKolumny, kolumna);
					}
				}

				foreach (IElementStruktury wiersz in struktura)
				{
					ZaladujPolaWlasneDlaTowaru(wiersz);
				}
			}
		}

		/// <summary>
		/// Prefixes the field name so custom field columns cannot clash with price columns, which
		/// use the bare price name; a field named Waga gives kolumnaPoleWlasneWaga.
		/// </summary>
		private static string GetNazwaKolumnyDlaPoleWlasne(MagazynPoleWlasne poleWlasne)
		{
			return $"kolumnaPoleWlasne{poleWlasne.NazwaPola}";
		}

		private void ZaladujPolaWlasneDlaTowaru(IElementStruktury wierszStruktury)
		{
		}

		/// <summary>
		/// Adds a hidden, read-only column per named feature of the product. Values come later from
		/// treeList_GetNodeDisplayValue, which matches each row's features by the same generated
		/// name.
		/// </summary>
		private void InicjalizujKolumnyCech(XpoTowary argTow)
		{
			// inicjalizujemy cechy
			foreach (var cecha in argTow.Cechy)
			{
				// Features with blank names get no column.
				if (!string.IsNullOrWhiteSpace(cecha.Nazwa))
				{
					var nazwaKolumny = GetNazwaKolumnyDlaCecha(cecha);
					var kolumna = treeList.Columns.ColumnByName(nazwaKolumny);
					if (kolumna == null)
					{
						kolumna = new TreeListColumn()
						{
							Visible = false,
							FieldName = nazwaKolumny,
							Name = nazwaKolumny,
							Caption = nazwaKolumny
						};
						kolumna.OptionsColumn.AllowEdit = false;
						kolumna.OptionsColumn.ReadOnly = true;
						treeList.Columns.AddRange(new TreeListColumn[] { kolumna });
					}
					// Feature names must be distinct: a repeated name gives the same key and Add
					// throws.
					listaKolumnCech.Add(nazwaKolumny, kolumna);
				}
			}
		}

		/// <summary>
		/// A feature named Kolor gives the column name kolumnaCechaKolor;
		/// treeList_GetNodeDisplayValue compares against this name, so both must use this method.
		/// </summary>
		private static string GetNazwaKolumnyDlaCecha(Alrizo.Types.CechaStru cechaStru)
		{
			return $"kolumnaCecha{cechaStru.Nazwa}";
		}

		#region Methods

		/// <summary>
		/// Disposes the designer container; base.Dispose releases the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the XPO variant through the service from the product's configuration, then
		/// overwrites name, batch size and default flag with the dialog values.
		/// </summary>
		private void AddNewWar(Wariant wariant)
		{
			var towSer = new Alrizo.Baza.Serwisy.TowarySerwis();
			XpoWarianty war = towSer.UtworzObiektWariantuTowaruZKonfiguracji(produkt);
			war.Nazwa = wariant.Nazwa;
			war.WielkoscPartii = wariant.WielkoscPartii;
			war.DomyslnyWariant = wariant.DomyslnyWariant;

			// Gives the caller access to the created variant.
			wariant.NowyWariant = war;

			// tworzymy element
			var eStr = new ElementStrukturyWariant(war, null, struktura, true);
		}

		/// <summary>
		/// The Cancel DialogResult on the button closes the form; this handler only warns when some
		/// row's item is marked as deleted. Rows without an item are filtered out first, so their
		/// null Towar is never read.
		/// </summary>
		private void btnExit_Click(object sender, EventArgs e)
		{
			// Rows without an item, such as variant rows, are filtered out before Usuniety is
			// read.
			if (struktura.Where(eS => eS.Towar != null).Any(eS => eS.Towar.Usuniety))
			{
				AppTools.MyMsgBox.Mess("Nie wszystkie pozycje struktury istnieją w systemie magazynowym");
			}
		}

		/// <summary>
		/// Works only on variant rows, recognised as top-level nodes. Variants not yet saved open nothing.
		/// Outside edit mode the attachments open read-only.
		/// </summary>
		private void buttonZalaczniki_Click(object sender, EventArgs e)
		{
			var rec = treeList.GetDataRecordByNode(treeList.FocusedNode) as IElementStruktury;

			if (rec == null || treeList.FocusedNode.ParentNode != null)
			{
				AppTools.MyMsgBox.Mess("Musisz wskazać wiersz wariantu, który chcesz usunąć");
				return;
			}

			// A variant that has not been saved yet is new in the session, and for it the branch
			// below is skipped without a message.
			var statusNowy = rec.Wariant != null && _sesja.IsNewObject(rec.Wariant);
			if (!statusNowy)
			{
				var war = rec.Wariant;
				if (war == null)
				{
					AppTools.MyMsgBox.Mess("Brak takiego wariantu");
					return;
				}

				var widok = new Alrizo.GUI.Forms.Zalaczniki.ZalacznikiWidok();
				var presenter = new ZalacznikiPresenter();
				widok.Presenter = presenter;
				presenter.ObiektZZalacznikami = war;
				presenter.Widok = widok;
				// Outside edit mode the attachment view is read-only.
				presenter.TylkoDoOdczytu = !czyEdit;

				presenter.WyswietlWidok();
			}
		}

		/// <summary>
		/// Tells whether the computed leaves of a variant include the item with the given id; a
		/// null variant gives false. cmdAddSkl_Click uses it to refuse a product whose structure
		/// already holds the product being edited, which would make a cycle.
		/// </summary>
		private bool checkWar(XpoWarianty argWar, int argTowId)
		{
			if (argWar == null)
			{
				return false;
			}

			var wylicz = new WyliczanieStruktury();
			var arr = wylicz.wyliczStruktureWariantu(argWar);

			var r = false;
			// Stops at the first matching leaf.
			foreach (Lisc lisc in arr)
			{
				if (lisc.TowarId == argTowId)
				{
					r = true;
					break;
				}
			}

			return r;
		}

		/// <summary>
		/// Adds components to the variant of the focused row in a loop: pick an item, enter
		/// quantities, save, and show the picker again. The loop ends when the picker is cancelled,
		/// after one add when the local setting asks the list to close, or at a rejected pick.
		/// </summary>
		private void cmdAddSkl_Click(object sender, EventArgs e)
		{
			// pobieramy obiekt
			IElementStruktury eStr = treeList.GetDataRecordByNode(treeList.FocusedNode) as IElementStruktury;
			// Component rows also carry Wariant, so any row with a variant can be the target.
			if (eStr == null || eStr.Wariant == null)
			{
				AppTools.MyMsgBox.Mess("Należy wybrać wariant");
				return;
			}

			var wariant = eStr.Wariant;
			var ilosc = wariant.WielkoscPartii;

			// wyliczamy kolejnosc sladnika do dodania dla danego wariantu
			var kolejnosc = (decimal)Alrizo.Baza.Serwisy.WariantySerwis.WyliczKolejnoscNastepnegoElementu(wariant);

			// One picker instance is reused over the loop, which keeps its focused row between
			// passes.
			var frm = new WybSkladnik(_sesja);

			var zamykanieListy = LocalParam.CzyZamykacListe;

			// Only the exact text "true" closes the picker after one add.
			var czyZamknacListeProduktow = zamykanieListy == "true";

			do
			{
				// Restores the last position; a failure to set the row handle is ignored so the
				// picker still opens.
				if (focusedRow > 0)
				{
					try
					{
						frm.gridTowView.FocusedRowHandle = focusedRow;
					}
					catch
					{
					}
				}

				// A picker closed without OK, or without a selection, ends the loop.
				if (frm.ShowDialog(this) == DialogResult.OK && frm.WybranySkladnik != null)
				{
					// tu już jest wybrany towar do dodania do struktury
					focusedRow = frm.gridTowView.FocusedRowHandle;

					XpoWarianty noweWarianty = null;
					XpoTowary noweTowary = null;

					//=== sprawdzenie
					if (frm.WybranySkladnik.TypSkladnika == "P")
					{
						// A product can be added only with a variant; picking the edited variant
						// itself is refused.
						if (frm.WybranySkladnik == wariant.Produkt &&
							frm.WybranyWariant == wariant)
						{
							AppTools.MyMsgBox.Mess("Nie można dodać edytowanego produktu");
							return;
						}

						noweWarianty = frm.WybranyWariant;
						noweTowary = frm.WybranySkladnik;

						// Rejects the pick when its structure holds the top product or this
						// variant's product, since adding it would make the structure contain
						// itself.
						if (checkWar(noweWarianty, produkt.Oid) ||
							checkWar(noweWarianty, wariant.Produkt.Oid))
						{
							AppTools.MyMsgBox.Mess("Wybrany produkt zawiera w swojej strukturze edytowany wariant");
							return;
						}
					}
					else if (frm.WybranySkladnik.TypSkladnika == "M")
					{
						noweTowary = frm.WybranySkladnik;
					}

					// Types other than P and M leave noweTowary null and end the method.
					if (noweTowary == null)
					{
						return;
					}

					// dopisujemy element
					decimal iloscBrutto = 0;
					decimal iloscNetto = 0;
					decimal odpadIlosc = 0;
					int oidOdpad = noweTowary.Oid;

					var edit = new EditSkladIlosc(noweTowary, true);
					edit.Text = "Dodawanie składnika : " + produkt.Nazwa;
					edit.IloscBrutto = iloscBrutto;
					edit.IloscNetto = iloscNetto;
					edit.OdpadIlosc = odpadIlosc;
					edit.LabelOdpadJm.Text = "";
					edit.MemoEditOpis.Text = "";
					edit.MemoEditUwagi.Text = "";
					edit.Odpad = noweTowary;
					edit.textKolejnosc.EditValue = kolejnosc;
					edit.Jednostka = noweTowary.Jednostka;

					// Quantities start at zero in the dialog; a component is saved only on OK.
					if (edit.ShowDialog(this) == DialogResult.OK)
					{
						// A component is added only when the gross quantity or the percentage is
						// non-zero.
						if (edit.IloscBrutto != 0 || edit.IloscWProcentach != 0)
						{
							iloscBrutto = edit.IloscBrutto;
							iloscNetto = edit.IloscNetto;
							odpadIlosc = edit.OdpadIlosc;
							oidOdpad = (int)edit.Odpad?.TowId;

							// odpad
							var towViewOdpad = _sesja.GetObjectByKey<XpoTowView>(oidOdpad, true);

							// Empty text keeps 999999; non-numeric text makes TryParse write 0.
							var kol = 999999;
							var tt = edit.textKolejnosc.Text;
							if (tt != "")
								int.TryParse(edit.textKolejnosc.Text, out kol);

							var procentWariantu = 0;

							// dostajemy obiekt - dopisany składnik
							var noweSklad = wariant.AddSklad(
								frm.WybranySkladnik,
								noweWarianty,
								iloscBrutto,
								iloscNetto,
								towViewOdpad.Towar,
								odpadIlosc);

							noweSklad.Jednostka = edit.Jednostka;
							noweSklad.Wsad = edit.Wsad;
							noweSklad.Ubytek = edit.Ubytek;
							noweSklad.Kolejnosc = kol;
							// doczyt. zamienników
							noweSklad.Zamienniki.AddRange(edit.Zamienniki);

							// Saved at once, so the new component is stored in the session even if
							// the form is closed without further action.
							noweSklad.Save();

							// The new row is built with the focused row as its parent and the
							// structure as owner.
							var se = new ElementStrukturySkladnik(noweSklad, eStr, struktura, true, null, null);
						}
					}

					// jezeli kolejnosc jest domyślna to upewniamy się w ten sposób,
					// że zawsze będzie unikalna
					// należy pamiętać, że przy edycji może się zmienić
					kolejnosc += 1;

					// The order counter has already moved on, so the next default is one higher: a
					// first default of 5 is followed by 6.
					if (czyZamknacListeProduktow)
					{
						break;
					}
				}
				else
				{
					// uzytkownik zrezygnowal z wyboru
					break;
				}
			} while (true);

			frm.Dispose();
			frm = null;
		}

		private void cmdAddWar_Click(object sender, EventArgs e)
		{
			var res = editNewWariant();
			// editNewWariant returns a null or empty name when the dialog is cancelled or blank,
			// and then no variant is made.
			if (!string.IsNullOrEmpty(res.Nazwa))
			{
				AddNewWar(res);
			}
		}

		/// <summary>
		/// Shows material totals for a variant row only. A row without a variant shows nothing.
		/// </summary>
		private void cmdDispMat_Click(object sender, EventArgs e)
		{
			// operacja dla wariantu
			var rec = treeList.GetDataRecordByNode(treeList.FocusedNode) as IElementStruktury;

			// Only top-level rows, which are the variant rows, are accepted.
			if (rec == null || treeList.FocusedNode.ParentNode != null)
			{
				AppTools.MyMsgBox.Mess("Musisz wskazać wiersz wariantu");
				return;
			}

			// pobieramy wariant
			var war = rec.Wariant;

			if (war == null)
			{
				return;
			}

			// wyliczenia
			var wylicz = new WyliczanieStruktury();
			Hashtable table = wylicz.wyliczWariant(war);

			// wyświetlamy
			var m = new WynikWarianty(table, MdiParent);

			m.Show();
		}

		/// <summary>
		/// Prints one chosen variant from a separate Struktura, so the tree on the form is left
		/// untouched.
		/// </summary>
		private void cmdDrukuj_Click(object sender, EventArgs e)
		{
			var wybrWariant = new WybWariant(produkt, false);
			// Nothing is printed if the dialog is cancelled or no variant is chosen.
			if (wybrWariant.ShowDialog(this) == DialogResult.OK && wybrWariant.Wariant != null)
			{
				var str = new Struktura();
				str.Produkt = produkt;

				// wariant bazowy
				var eS = new ElementStrukturyWariant(wybrWariant.Wariant, null, str, true);
				// Removes the variant's own row, so the report lists only what lies below it.
				str.Remove(eS);

				// numery w strukturze powinny się zaczynać od 0
				foreach (IElementStruktury el in str)
				{
					el.Id = el.Id - 1;
				}

				var report = new Raporty.StrukturaProduktuRaport();

				report.InicjalizujRaportDlaWariantu(wybrWariant.Wariant, 1, null, null, null);

				report.DataSource = str;
				report.ShowPreviewDialog();
			}
		}

		/// <summary>
		/// Edits the focused component row in the quantity dialog and writes every field back to
		/// its component on OK, then saves it.
		/// </summary>
		private void cmdEditSkl_Click(object sender, EventArgs e)
		{
			// pobieramy obiekt
			IElementStruktury eStr = treeList.GetDataRecordByNode(treeList.FocusedNode) as IElementStruktury;
			if (eStr == null)
			{
				AppTools.MyMsgBox.Mess("Należy wskazać składnik do edycji");
				return;
			}

			// Variant rows are refused; only component rows have a component to edit.
			if (!(eStr is ElementStrukturySkladnik))
			{
				AppTools.MyMsgBox.Mess("Można edytować skladniki");
				return;
			}

			// edycja
			var eSS = eStr as ElementStrukturySkladnik;
			var towar = eStr.Towar;
			var edit = new EditSkladIlosc(towar, true);
			edit.IloscNetto = eSS.Skladnik.IloscNetto;
			edit.IloscBrutto = eSS.Skladnik.Ilosc;
			edit.MemoEditOpis.Text = eSS.Skladnik.Opis;
			edit.MemoEditUwagi.Text = eSS.Skladnik.Uwagi;
			edit.Jednostka = eSS.Skladnik.Jednostka;
			edit.Ubytek = eSS.Skladnik.Ubytek;
			edit.Wsad = eSS.Skladnik.Wsad;

			// Waste item and its quantity are loaded into the dialog only when the component has
			// one.
			var tow = eSS.Skladnik.Odpad;
			if (tow != null)
			{
				edit.Odpad = tow;
			}
			if (tow != null)
			{
				edit.OdpadIlosc = eSS.Skladnik.OdpadIlosc;
				edit.LabelOdpadJm.Text = tow.Jednostka;
			}

			edit.Text = "Edycja składnika : " + produkt.Nazwa;

			// Falls back to 999999 if the stored order cannot be set into the editor.
			try
			{
				edit.textKolejnosc.EditValue = eSS.Skladnik.Kolejnosc;
			}
			catch
			{
				edit.textKolejnosc.EditValue = 999999;
			}

			// The dialog edits a copy of the substitutes; on OK the dialog's list is appended to
			// the component's list.
			edit.Zamienniki = eSS.Skladnik.Zamienniki.ToList();

			if (edit.ShowDialog(this) == DialogResult.OK)
			{
				// wyliczenia
				eSS.Skladnik.Ilosc = edit.IloscBrutto;
				eSS.Skladnik.IloscNetto = edit.IloscNetto;
				eSS.Skladnik.Opis = edit.MemoEditOpis.Text;
				eSS.Skladnik.Uwagi = edit.MemoEditUwagi.Text;

				eSS.Skladnik.Ubytek = edit.Ubytek;
				eSS.Skladnik.Wsad = edit.Wsad;

				eSS.Skladnik.Jednostka = edit.Jednostka;

				// odpad
				var oid = edit.Odpad?.TowId;
				// No waste item in the dialog clears the waste item of the component; otherwise it
				// is looked up by id in the form's session.
				var towViewOdpad = oid == null ? null : _sesja.GetObjectByKey<XpoTowView>((int)oid, true);
				eSS.Skladnik.Odpad = towViewOdpad?.Towar;
				eSS.Skladnik.OdpadIlosc = edit.OdpadIlosc;

				// -- dodanie kolejności
				var kolejnoscI = 999999;
				// Empty or non-numeric text makes TryParse write 0 over the 999999 default.
				int.TryParse(edit.textKolejnosc.Text, out kolejnoscI);
				eSS.Skladnik.Kolejnosc = kolejnoscI;

				eSS.Skladnik.Zamienniki.AddRange(edit.Zamienniki);

				eSS.Skladnik.Save();

				// Redraws the tree so the saved values show.
				treeList.RefreshDataSource();
			}
		}

		private void cmdEditWar_Click(object sender, EventArgs e)
		{
		}

		private void cmdImport_Click(object sender, EventArgs e)
		{
		}

		private void cmdKopiuj_Click(object sender, EventArgs e)
		{
		}

		private void cmdRemSkl_Click(object sender, EventArgs e)
		{

		}

		private void cmdRemWar_Click(object sender, EventArgs e)
		{

		}

		private void cmdRozwin_Click(object sender, EventArgs e)
		{
			treeList.ExpandAll();
		}

		private void cmdWydrukOpisow_Click(object sender, EventArgs e)
		{
		}

		private void cmdZwin_Click(object sender, EventArgs e)
		{
			treeList.CollapseAll();
		}

		/// <summary>
		/// Shows the variant dialog once and returns a Wariant; its Nazwa stays null on Cancel or
		/// empty text, and is the trimmed text otherwise.
		/// </summary>
		private Wariant editNewWariant()
		{
			var war = new Wariant();

			var edit = new EditWariant();

			edit.TxtWariant.Text = "";
			edit.Text = "Dodawanie wariantu";
			var var = "";

			while (true)
			{
				// Text of only spaces passes this test, is trimmed to an empty name, and
				// cmdAddWar_Click then adds nothing.
				if (edit.ShowDialog(this) == DialogResult.Cancel || edit.TxtWariant.Text == "")
				{
					var = "";
					break;
				}
				else
				{
					var = edit.TxtWariant.Text.Trim();
					war.Nazwa = var;
					break;
				}
			}

			return war;
		}

		/// <summary>
		/// Registers this form as the application's current form each time it gets focus.
		/// </summary>
		private void Form_Activated(Object sender, EventArgs e)
		{
			App.CurrentForm = this;
		}

		private void layoutControlGroupStruktura_Shown(object sender, EventArgs e)
		{

		}

		private void layoutControlGroupStrukturaProcentowa_Shown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Adds up the column over all descendants of the given nodes, recursing depth first;
		/// Koszty razem is read from the display text because its value exists only through
		/// treeList_GetNodeDisplayValue.
		/// </summary>
		private decimal PoliczSumeWartosciDzieciDlaKolumny(TreeListNodes dzieci, TreeListColumn kolumna)
		{
			decimal suma = 0;
			foreach (TreeListNode node in dzieci)
			{
				// Convert.ToDecimal turns a null value into 0, so empty cells add nothing.
				if (kolumna != colKosztyRazem)
				{
					suma += Convert.ToDecimal(node.GetValue(kolumna));
				}
				else
				{
					suma += Convert.ToDecimal(node.GetDisplayText(kolumna));
				}
				// Nested nodes are added too, so the sum covers every level, not only direct
				// children.
				if (node.HasChildren)
				{
					suma += PoliczSumeWartosciDzieciDlaKolumny(node.Nodes, kolumna);
				}
			}
			return suma;
		}

		private void repositoryItemSpinEditIlosc_EditValueChanging(object sender, ChangingEventArgs e)
		{

		}

		private void repositoryItemSpinEditIloscWProcentach_EditValueChanged(object sender, EventArgs e)
		{
		}

		private void repositoryItemSpinEditIloscWProcentach_EditValueChanging(object sender, ChangingEventArgs e)
		{

		}

		private void simpleButtonDodajOperacje_Click(object sender, EventArgs e)
		{

		}

		private void simpleButtonListaOperacji_Click(object sender, EventArgs e)
		{

		}

		private void simpleButtonPoprawOperacje_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Stores the percentage checkbox state under this form's key for the current operator.
		/// </summary>
		private void StrukturaProduktu_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			XpoKonfiguracja.zapiszKonfig(_sesja, "StrukturaProduktu.IlosciWProcentach",
			checkEditIloscWProcentach.Checked.ToString(), Mag.Operator);
		}

		/// <summary>
		/// Puts the product code and the print date and time into the page header used when the
		/// layout is printed.
		/// </summary>
		private void StrukturaProduktu_Load(object sender, EventArgs e)
		{
			var pageHeaderFooter = formLay1.PrintableComponentLink.PageHeaderFooter as DevExpress.XtraPrinting.PageHeaderFooter;
			pageHeaderFooter.Header.Content.Clear();
			if (produkt != null)
			{
				pageHeaderFooter.Header.Content.AddRange(new string[] { produkt.Kod, "[Date Printed] [Time Printed]" });
				pageHeaderFooter.Header.LineAlignment = DevExpress.XtraPrinting.BrickAlignment.Center;
			}

			AppTools.MyMsgBox.Wait();
		}

		/// <summary>
		/// Sets again whether the cost and price columns appear in the customization form,
		/// following the current configuration; price columns are matched by price name.
		/// </summary>
		private void StrukturaProduktu_Shown(object sender, EventArgs e)
		{
			treeList.BeginUpdate();

			try
			{
				// Prices on: the cost and price columns can be picked from the customization form.
				if (KonfigAplikacjiGlobalny.PobierzKonfig().PokazujCenyWStrukturze)
				{
					colKosztPracy.OptionsColumn.ShowInCustomizationForm = true;
					colKosztyRazem.OptionsColumn.ShowInCustomizationForm = true;
					collCena.OptionsColumn.ShowInCustomizationForm = true;
					collWartosc.OptionsColumn.ShowInCustomizationForm = true;

					// pobieramy towar
					var towar = towaryMagazynoweSerwis.PobierzTowarMagazynowyCached(produkt.TowId);

					// pobieramy tylko ceny netto
					var cenyTowaruSlownik = towar?.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto) ?? new Dictionary<string, decimal>();

					foreach (var cena in cenyTowaruSlownik)
					{
						var nazwaKolumny = cena.Key;
						var kolumna = treeList.Columns.ColumnByName(nazwaKolumny);
						if (kolumna != null)
						{
							kolumna.OptionsColumn.ShowInCustomizationForm = true;
						}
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

					{
						// pobieramy towar
						var towar = towaryMagazynoweSerwis.PobierzTowarMagazynowyCached(produkt.TowId);

						// pobieramy tylko ceny netto
						var cenyTowaruSlownik = towar?.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto) ?? new Dictionary<string, decimal>();

						foreach (var cena in cenyTowaruSlownik)
						{
							var nazwaKolumny = cena.Key;
							var kolumna = treeList.Columns.ColumnByName(nazwaKolumny);
							if (kolumna != null)
							{
								kolumna.OptionsColumn.ShowInCustomizationForm = false;
							}
						}
					}
				}
			}
			finally
			{
				treeList.EndUpdate();
			}
		}

		/// <summary>
		/// Replaces the row footer for Koszt pracy, Koszty razem and Wartość with the parent's own
		/// value plus every descendant's value. For a parent of 10 with children 3 and 4, where the
		/// 4 has a child of 1, the footer shows 18.
		/// </summary>
		private void treeList_CustomDrawRowFooterCell(object sender, CustomDrawRowFooterCellEventArgs e)
		{
			// Skipped for top-level nodes and for cells without text, so those keep the built-in
			// footer.
			if (e.Column == colKosztPracy && !string.IsNullOrEmpty(e.Text) && e.Node.ParentNode != null)
			{
				decimal suma = Convert.ToDecimal(e.Node.ParentNode.GetDisplayText(colKosztPracy));
				suma += PoliczSumeWartosciDzieciDlaKolumny(e.Node.ParentNode.Nodes, colKosztPracy);
				e.Text = suma.ToString();
			}

			if (e.Column == colKosztyRazem && !string.IsNullOrEmpty(e.Text) && e.Node.ParentNode != null)
			{

				// Koszty razem is read from display text because this column has no field name and
				// its value comes from treeList_GetNodeDisplayValue.
				decimal suma = Convert.ToDecimal(e.Node.ParentNode.GetDisplayText(colKosztyRazem));
				suma += PoliczSumeWartosciDzieciDlaKolumny(e.Node.ParentNode.Nodes, colKosztyRazem);
				e.Text = suma.ToString();
			}

			if (e.Column == collWartosc && !string.IsNullOrEmpty(e.Text) && e.Node.ParentNode != null)
			{
				// Wartość has a field, so the parent's raw value is used.
				decimal suma = Convert.ToDecimal(e.Node.ParentNode.GetValue(collWartosc));
				suma += PoliczSumeWartosciDzieciDlaKolumny(e.Node.ParentNode.Nodes, collWartosc);
				e.Text = suma.ToString();
			}
		}

		/// <summary>
		/// Rows without a variant leave the last batch size in place.
		/// </summary>
		private void treeList_FocusedNodeChanged_1(object sender, FocusedNodeChangedEventArgs e)
		{
			// pobieramy oid wariantu
			var wierszStruktury = treeList.GetDataRecordByNode(treeList.FocusedNode) as IElementStruktury;
			if (wierszStruktury == null)
			{
				return;
			}

			if (wierszStruktury.Wariant == null)
			{
				return;
			}

			_wielkoscPartii = 0;
			_wielkoscPartii = wierszStruktury.Wariant.WielkoscPartii;
		}

		/// <summary>
		/// Supplies values for columns without their own data: Koszty razem is Koszt pracy plus
		/// Wartość, and the feature, price and custom field columns are matched by the generated
		/// column name.
		/// </summary>
		private void treeList_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
		{
			// With Koszt pracy 12.50 and Wartość 30 the cell shows 42.50; a null cell counts as 0.
			if (e.Column == colKosztyRazem)
			{
				var wartoscKosztPracy = Convert.ToDecimal(e.Node.GetValue(colKosztPracy));
				var wartoscSkladnika = Convert.ToDecimal(e.Node.GetValue(collWartosc));
				e.Value = wartoscKosztPracy + wartoscSkladnika;
			}
			else if (listaKolumnCech.ContainsValue(e.Column))
			{
				var wierszStruktury = treeList.GetDataRecordByNode(e.Node) as IElementStruktury;
				if (wierszStruktury != null)
				{
					if (wierszStruktury.Towar != null)
					{
						// Finds the row item's feature whose generated column name equals this
						// column's field name.
						var cecha = wierszStruktury.Towar.Cechy
						.FirstOrDefault(c => GetNazwaKolumnyDlaCecha(c) == e.Column.FieldName);
						e.Value = cecha.Cecha;
					}
				}
			}
			else if (listaKolumnCen.ContainsValue(e.Column))
			{
				var wierszStruktury = treeList.GetDataRecordByNode(e.Node) as IElementStruktury;
				if (wierszStruktury != null)
				{
					// The price is matched by its name, which is the column's field name.
					var cena = wierszStruktury.Ceny.FirstOrDefault(c => c.Key == e.Column.FieldName);
					e.Value = cena.Value;
				}
			}
			else if (listaKolumnPolaWlasne.ContainsValue(e.Column))
			{
				var wierszStruktury = treeList.GetDataRecordByNode(e.Node) as IElementStruktury;
				if (wierszStruktury != null)
				{
					// A row without a matching custom field shows nothing.
					var poleWlasne = wierszStruktury.PolaWlasne.FirstOrDefault(c => GetNazwaKolumnyDlaPoleWlasne(c) == e.Column.FieldName);
					e.Value = poleWlasne?.WartoscPola;
				}
			}
		}

		/// <summary>
		/// Returns procent/100 whenever the batch size is non-zero and 0 otherwise: a batch of 200
		/// and 25 percent gives (0.25 * 200) / 200 = 0.25.
		/// </summary>
		private decimal WyliczIloscZWielkosciPartiiOrazSkladuProcentowego(decimal wielkoscPartii, decimal procent)
		{
			decimal ilosc = 0;
			if (wielkoscPartii != 0)
			{
				ilosc = (procent / 100 * wielkoscPartii) / wielkoscPartii;
			}

			return ilosc;
		}

		#endregion

		/// <summary>
		/// Binds the operations collection to the form's session, so its objects share the session
		/// with the product.
		/// </summary>
		private void xpCollectionOperacjeWariantu_ResolveSession(object sender, DevExpress.Xpo.ResolveSessionEventArgs e)
		{
			e.Session = _sesja;
		}

		private void buttonSplaszcz_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds the controls and tree columns. The tree links rows through Id and ParentId, and
		/// the Usunięty column reads the nested Wariant.Usuniety field. Wartość, Koszt pracy and
		/// Koszty razem have row footer sums, Wartość also has a total footer, and formLay1 saves
		/// the tree layout under StruProdNew.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(StrukturaProduktuNewView));
			xpCollectionOperacjeWariantu = new DevExpress.Xpo.XPCollection(components);
			btnExit = new SimpleButton();
			groupBox1 = new GroupBox();
			lblProdukt = new Label();
			treeList = new TreeList();
			colKod = new TreeListColumn();
			colNazwa = new TreeListColumn();
			colWariant = new TreeListColumn();
			colJednostka = new TreeListColumn();
			colIlosc = new TreeListColumn();
			collOpis = new TreeListColumn();
			collUwagi = new TreeListColumn();
			collCena = new TreeListColumn();
			repositoryItemTextEdit = new RepositoryItemTextEdit();
			collWartosc = new TreeListColumn();
			colKolejnosc = new TreeListColumn();
			colKosztPracy = new TreeListColumn();
			colKosztyRazem = new TreeListColumn();
			colCzasPracy = new TreeListColumn();
			colIloscWProcentach = new TreeListColumn();
			colNazwaSkladnika = new TreeListColumn();
			colWariantDomyslny = new TreeListColumn();
			repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
			colUsuniety = new TreeListColumn();
			treeListColumnGrupa = new TreeListColumn();
			treeListColumnGrupaProduktowNazwa = new TreeListColumn();
			treeListColumnGrupaProduktowSymbol = new TreeListColumn();
			iElementStrukturyBindingSource = new BindingSource(components);
			cmdAddWar = new SimpleButton();
			cmdRemWar = new SimpleButton();
			groupBoxWarianty = new GroupBox();
			buttonSplaszcz = new SimpleButton();
			buttonZalaczniki = new SimpleButton();
			cmdImport = new SimpleButton();
			cmdKopiuj = new SimpleButton();
			cmdEditWar = new SimpleButton();
			groupBoxSkladniki = new GroupBox();
			cmdWydrukOpisow = new SimpleButton();
			cmdEditSkl = new SimpleButton();
			cmdRemSkl = new SimpleButton();
			cmdAddSkl = new SimpleButton();
			cmdDispMat = new SimpleButton();
			cmdZwin = new SimpleButton();
			cmdRozwin = new SimpleButton();
			groupStruktura = new GroupBox();
			cmdDrukuj = new SimpleButton();
			groupBoxOperacje = new GroupBox();
			simpleButtonListaOperacji = new SimpleButton();
			simpleButtonPoprawOperacje = new SimpleButton();
			simpleButtonUsunOperacje = new SimpleButton();
			simpleButtonDodajOperacje = new SimpleButton();
			checkEditIloscWProcentach = new CheckEdit();
			layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
			layoutControlGroupStruktura = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			formLay1 = new Alrizo.Baza.Controls.FormLay();
			((System.ComponentModel.ISupportInitialize)xpCollectionOperacjeWariantu).BeginInit();
			groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)treeList).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
			((System.ComponentModel.ISupportInitialize)iElementStrukturyBindingSource).BeginInit();
			groupBoxWarianty.SuspendLayout();
			groupBoxSkladniki.SuspendLayout();
			groupStruktura.SuspendLayout();
			groupBoxOperacje.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)checkEditIloscWProcentach.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
			layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
			((System.ComponentModel.ISupportInitialize)tabbedControlGroup1).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlGroupStruktura).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
			SuspendLayout();
			// 
			// xpCollectionOperacjeWariantu
			// 
			xpCollectionOperacjeWariantu.LoadingEnabled = false;
			xpCollectionOperacjeWariantu.ObjectType = typeof(OperacjaWariantu);
			xpCollectionOperacjeWariantu.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(xpCollectionOperacjeWariantu_ResolveSession);
			// 
			// btnExit
			// 
			btnExit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnExit.DialogResult = DialogResult.Cancel;
			btnExit.Location = new System.Drawing.Point(828, 728);
			btnExit.Name = "btnExit";
			btnExit.Size = new System.Drawing.Size(75, 25);
			btnExit.TabIndex = 8;
			btnExit.Text = "&Wyjdź";
			btnExit.Click += new EventHandler(btnExit_Click);
			// 
			// groupBox1
			// 
			groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupBox1.Controls.Add(lblProdukt);
			groupBox1.FlatStyle = FlatStyle.Flat;
			groupBox1.Location = new System.Drawing.Point(8, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(587, 43);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Produkt :";
			// 
			// lblProdukt
			// 
			lblProdukt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lblProdukt.BorderStyle = BorderStyle.Fixed3D;
			lblProdukt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			lblProdukt.Location = new System.Drawing.Point(8, 17);
			lblProdukt.Name = "lblProdukt";
			lblProdukt.Size = new System.Drawing.Size(563, 17);
			lblProdukt.TabIndex = 0;
			lblProdukt.Text = "Nazwa produktu";
			// 
			// treeList
			// 
			treeList.Anchor = AnchorStyles.None;
			treeList.Columns.AddRange(new TreeListColumn[] {
				colKod,
				colNazwa,
				colWariant,
				colJednostka,
				colIlosc,
				collOpis,
				collUwagi,
				collCena,
				collWartosc,
				colKolejnosc,
				colKosztPracy,
				colKosztyRazem,
				colCzasPracy,
				colIloscWProcentach,
				colNazwaSkladnika,
				colWariantDomyslny,
				colUsuniety,
				treeListColumnGrupa,
				treeListColumnGrupaProduktowNazwa,
				treeListColumnGrupaProduktowSymbol});
			treeList.CustomizationFormBounds = new System.Drawing.Rectangle(800, 410, 208, 170);
			treeList.DataSource = iElementStrukturyBindingSource;
			treeList.KeyFieldName = "Id";
			treeList.Location = new System.Drawing.Point(24, 46);
			treeList.Name = "treeList";
			treeList.OptionsBehavior.Editable = false;
			treeList.OptionsBehavior.PopulateServiceColumns = true;
			treeList.OptionsPrint.PrintHorzLines = false;
			treeList.OptionsPrint.PrintRowFooterSummary = true;
			treeList.OptionsPrint.PrintVertLines = false;
			treeList.OptionsView.ShowHorzLines = false;
			treeList.OptionsView.ShowIndentAsRowStyle = true;
			treeList.OptionsView.ShowIndicator = false;
			treeList.OptionsView.ShowPreview = true;
			treeList.OptionsView.ShowRowFooterSummary = true;
			treeList.OptionsView.ShowSummaryFooter = true;
			treeList.OptionsView.ShowVertLines = false;
			treeList.ParentFieldName = "ParentId";
			treeList.RepositoryItems.AddRange(new RepositoryItem[] {
				repositoryItemTextEdit,
				repositoryItemCheckEdit1});
			treeList.Size = new System.Drawing.Size(713, 627);
			treeList.TabIndex = 2;
			treeList.GetNodeDisplayValue += new GetNodeDisplayValueEventHandler(treeList_GetNodeDisplayValue);
			treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(treeList_FocusedNodeChanged_1);
			treeList.CustomDrawRowFooterCell += new CustomDrawRowFooterCellEventHandler(treeList_CustomDrawRowFooterCell);
			// 
			// colKod
			// 
			colKod.Caption = "Kod";
			colKod.FieldName = "Kod";
			colKod.Name = "colKod";
			colKod.OptionsColumn.AllowEdit = false;
			colKod.OptionsColumn.AllowFocus = false;
			colKod.OptionsColumn.ReadOnly = true;
			colKod.Visible = true;
			colKod.VisibleIndex = 0;
			colKod.Width = 130;
			// 
			// colNazwa
			// 
			colNazwa.Caption = "Nazwa";
			colNazwa.FieldName = "Nazwa";
			colNazwa.Name = "colNazwa";
			colNazwa.OptionsColumn.AllowEdit = false;
			colNazwa.OptionsColumn.AllowFocus = false;
			colNazwa.OptionsColumn.ReadOnly = true;
			colNazwa.Visible = true;
			colNazwa.VisibleIndex = 1;
			colNazwa.Width = 151;
			// 
			// colWariant
			// 
			colWariant.Caption = "Wariant";
			colWariant.FieldName = "NazwaWariantu";
			colWariant.Name = "colWariant";
			colWariant.OptionsColumn.AllowEdit = false;
			colWariant.OptionsColumn.AllowFocus = false;
			colWariant.OptionsColumn.ReadOnly = true;
			colWariant.Visible = true;
			colWariant.VisibleIndex = 2;
			colWariant.Width = 74;
			// 
			// colJednostka
			// 
			colJednostka.Caption = "Jm";
			colJednostka.FieldName = "Jednostka";
			colJednostka.Name = "colJednostka";
			colJednostka.OptionsColumn.AllowEdit = false;
			colJednostka.OptionsColumn.AllowFocus = false;
			colJednostka.OptionsColumn.ReadOnly = true;
			colJednostka.Visible = true;
			colJednostka.VisibleIndex = 4;
			colJednostka.Width = 35;
			// 
			// colIlosc
			// 
			colIlosc.Caption = "Ilość brutto";
			colIlosc.FieldName = "Ilosc";
			colIlosc.Format.FormatString = "n6";
			colIlosc.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
			colIlosc.Name = "colIlosc";
			colIlosc.OptionsColumn.AllowEdit = false;
			colIlosc.OptionsColumn.AllowFocus = false;
			colIlosc.OptionsColumn.ReadOnly = true;
			colIlosc.Visible = true;
			colIlosc.VisibleIndex = 3;
			colIlosc.Width = 74;
			// 
			// collOpis
			// 
			collOpis.Caption = "Opis";
			collOpis.FieldName = "Opis";
			collOpis.Name = "collOpis";
			collOpis.OptionsColumn.AllowEdit = false;
			collOpis.OptionsColumn.AllowFocus = false;
			collOpis.OptionsColumn.ReadOnly = true;
			// 
			// collUwagi
			// 
			collUwagi.Caption = "Uwagi";
			collUwagi.FieldName = "Uwagi";
			collUwagi.Name = "collUwagi";
			collUwagi.OptionsColumn.AllowEdit = false;
			collUwagi.OptionsColumn.AllowFocus = false;
			collUwagi.OptionsColumn.ReadOnly = true;
			// 
			// collCena
			// 
			collCena.Caption = "Cena";
			collCena.ColumnEdit = repositoryItemTextEdit;
			collCena.FieldName = "Cena";
			collCena.Format.FormatString = "c4";
			collCena.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
			collCena.Name = "collCena";
			collCena.OptionsColumn.AllowEdit = false;
			collCena.OptionsColumn.AllowFocus = false;
			collCena.OptionsColumn.ReadOnly = true;
			collCena.Tag = new decimal(new int[] { 0, 0, 0, 0 });
			collCena.Visible = true;
			collCena.VisibleIndex = 5;
			collCena.Width = 53;
			// 
			// repositoryItemTextEdit
			// 
			repositoryItemTextEdit.AutoHeight = false;
			repositoryItemTextEdit.DisplayFormat.FormatString = "c4";
			repositoryItemTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			repositoryItemTextEdit.EditFormat.FormatString = "c4";
			repositoryItemTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			repositoryItemTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			repositoryItemTextEdit.Name = "repositoryItemTextEdit";
			// 
			// collWartosc
			// 
			collWartosc.AllNodesSummary = true;
			collWartosc.Caption = "Wartość";
			collWartosc.ColumnEdit = repositoryItemTextEdit;
			collWartosc.FieldName = "Wartosc";
			collWartosc.Format.FormatString = "c4";
			collWartosc.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
			collWartosc.Name = "collWartosc";
			collWartosc.OptionsColumn.AllowEdit = false;
			collWartosc.OptionsColumn.AllowFocus = false;
			collWartosc.OptionsColumn.ReadOnly = true;
			collWartosc.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.Sum;
			collWartosc.RowFooterSummaryStrFormat = "{0:c4}";
			collWartosc.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.Sum;
			collWartosc.SummaryFooterStrFormat = "{0:c4}";
			collWartosc.Tag = new decimal(new int[] { 0, 0, 0, 0 });
			collWartosc.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
			collWartosc.Visible = true;
			collWartosc.VisibleIndex = 6;
			collWartosc.Width = 78;
			// 
			// colKolejnosc
			// 
			colKolejnosc.Caption = "Kolejność";
			colKolejnosc.FieldName = "Kolejnosc";
			colKolejnosc.Name = "colKolejnosc";
			colKolejnosc.OptionsColumn.AllowEdit = false;
			colKolejnosc.OptionsColumn.AllowFocus = false;
			colKolejnosc.OptionsColumn.ReadOnly = true;
			colKolejnosc.Visible = true;
			colKolejnosc.VisibleIndex = 7;
			colKolejnosc.Width = 61;
			// 
			// colKosztPracy
			// 
			colKosztPracy.AllNodesSummary = true;
			colKosztPracy.Caption = "Koszt pracy";
			colKosztPracy.FieldName = "KosztPracy";
			colKosztPracy.Name = "colKosztPracy";
			colKosztPracy.OptionsColumn.AllowEdit = false;
			colKosztPracy.OptionsColumn.AllowFocus = false;
			colKosztPracy.OptionsColumn.ReadOnly = true;
			colKosztPracy.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.Sum;
			colKosztPracy.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
			colKosztPracy.Visible = true;
			colKosztPracy.VisibleIndex = 8;
			// 
			// colKosztyRazem
			// 
			colKosztyRazem.AllNodesSummary = true;
			colKosztyRazem.Caption = "Koszty razem";
			colKosztyRazem.Name = "colKosztyRazem";
			colKosztyRazem.OptionsColumn.AllowEdit = false;
			colKosztyRazem.OptionsColumn.AllowFocus = false;
			colKosztyRazem.OptionsColumn.ReadOnly = true;
			colKosztyRazem.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.Sum;
			colKosztyRazem.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
			colKosztyRazem.Visible = true;
			colKosztyRazem.VisibleIndex = 9;
			// 
			// colCzasPracy
			// 
			colCzasPracy.Caption = "Czas pracy";
			colCzasPracy.FieldName = "CzasPracy";
			colCzasPracy.Name = "colCzasPracy";
			// 
			// colIloscWProcentach
			// 
			colIloscWProcentach.Caption = "Procenty";
			colIloscWProcentach.FieldName = "IloscWProcentach";
			colIloscWProcentach.Name = "colIloscWProcentach";
			// 
			// colNazwaSkladnika
			// 
			colNazwaSkladnika.FieldName = "NazwaSkladnika";
			colNazwaSkladnika.Name = "colNazwaSkladnika";
			colNazwaSkladnika.OptionsColumn.AllowEdit = false;
			colNazwaSkladnika.OptionsColumn.ReadOnly = true;
			// 
			// colWariantDomyslny
			// 
			colWariantDomyslny.ColumnEdit = repositoryItemCheckEdit1;
			colWariantDomyslny.FieldName = "WariantDomyslny";
			colWariantDomyslny.Name = "colWariantDomyslny";
			colWariantDomyslny.OptionsColumn.AllowEdit = false;
			colWariantDomyslny.OptionsColumn.ReadOnly = true;
			// 
			// repositoryItemCheckEdit1
			// 
			repositoryItemCheckEdit1.AutoHeight = false;
			repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// colUsuniety
			// 
			colUsuniety.Caption = "Usunięty";
			colUsuniety.FieldName = "Wariant.Usuniety";
			colUsuniety.Name = "colUsuniety";
			colUsuniety.OptionsColumn.AllowEdit = false;
			colUsuniety.OptionsColumn.ReadOnly = true;
			colUsuniety.Visible = true;
			colUsuniety.VisibleIndex = 10;
			// 
			// treeListColumnGrupa
			// 
			treeListColumnGrupa.Caption = "Grupa";
			treeListColumnGrupa.FieldName = "Grupa";
			treeListColumnGrupa.Name = "treeListColumnGrupa";
			treeListColumnGrupa.OptionsColumn.AllowEdit = false;
			treeListColumnGrupa.OptionsColumn.ReadOnly = true;
			// 
			// treeListColumnGrupaProduktowNazwa
			// 
			treeListColumnGrupaProduktowNazwa.Caption = "Grupa produktów nazwa";
			treeListColumnGrupaProduktowNazwa.FieldName = "GrupaProduktowNazwa";
			treeListColumnGrupaProduktowNazwa.Name = "treeListColumnGrupaProduktowNazwa";
			treeListColumnGrupaProduktowNazwa.OptionsColumn.AllowEdit = false;
			treeListColumnGrupaProduktowNazwa.OptionsColumn.ReadOnly = true;
			// 
			// treeListColumnGrupaProduktowSymbol
			// 
			treeListColumnGrupaProduktowSymbol.Caption = "Grupa produktów symbol";
			treeListColumnGrupaProduktowSymbol.FieldName = "GrupaProduktowSymbol";
			treeListColumnGrupaProduktowSymbol.Name = "treeListColumnGrupaProduktowSymbol";
			treeListColumnGrupaProduktowSymbol.OptionsColumn.AllowEdit = false;
			treeListColumnGrupaProduktowSymbol.OptionsColumn.ReadOnly = true;
			// 
			// iElementStrukturyBindingSource
			// 
			iElementStrukturyBindingSource.DataSource = typeof(IElementStruktury);
			// 
			// cmdAddWar
			// 
			cmdAddWar.Location = new System.Drawing.Point(12, 18);
			cmdAddWar.Name = "cmdAddWar";
			cmdAddWar.Size = new System.Drawing.Size(75, 25);
			cmdAddWar.TabIndex = 0;
			cmdAddWar.Text = "&Dodaj";
			cmdAddWar.ToolTip = "Dodaj wariant";
			cmdAddWar.Click += new EventHandler(cmdAddWar_Click);
			// 
			// cmdRemWar
			// 
			cmdRemWar.Location = new System.Drawing.Point(12, 81);
			cmdRemWar.Name = "cmdRemWar";
			cmdRemWar.Size = new System.Drawing.Size(75, 25);
			cmdRemWar.TabIndex = 2;
			cmdRemWar.Text = "&Usuń";
			cmdRemWar.ToolTip = "Usuń wariant";
			cmdRemWar.Click += new EventHandler(cmdRemWar_Click);
			// 
			// groupBoxWarianty
			// 
			groupBoxWarianty.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			groupBoxWarianty.Controls.Add(buttonSplaszcz);
			groupBoxWarianty.Controls.Add(buttonZalaczniki);
			groupBoxWarianty.Controls.Add(cmdImport);
			groupBoxWarianty.Controls.Add(cmdKopiuj);
			groupBoxWarianty.Controls.Add(cmdEditWar);
			groupBoxWarianty.Controls.Add(cmdRemWar);
			groupBoxWarianty.Controls.Add(cmdAddWar);
			groupBoxWarianty.Location = new System.Drawing.Point(817, 99);
			groupBoxWarianty.Name = "groupBoxWarianty";
			groupBoxWarianty.Size = new System.Drawing.Size(95, 242);
			groupBoxWarianty.TabIndex = 4;
			groupBoxWarianty.TabStop = false;
			groupBoxWarianty.Text = " Warianty ";
			// 
			// buttonSplaszcz
			// 
			buttonSplaszcz.Location = new System.Drawing.Point(12, 207);
			buttonSplaszcz.Name = "buttonSplaszcz";
			buttonSplaszcz.Size = new System.Drawing.Size(75, 25);
			buttonSplaszcz.TabIndex = 6;
			buttonSplaszcz.Text = "Spłaszcz";
			buttonSplaszcz.ToolTip = "Kopiuj wariant";
			buttonSplaszcz.Click += new EventHandler(buttonSplaszcz_Click);
			// 
			// buttonZalaczniki
			// 
			buttonZalaczniki.Location = new System.Drawing.Point(12, 176);
			buttonZalaczniki.Name = "buttonZalaczniki";
			buttonZalaczniki.Size = new System.Drawing.Size(75, 25);
			buttonZalaczniki.TabIndex = 5;
			buttonZalaczniki.Text = "Załączniki";
			buttonZalaczniki.ToolTip = "Import struktury z pliku tekstowego";
			buttonZalaczniki.Click += new EventHandler(buttonZalaczniki_Click);
			// 
			// cmdImport
			// 
			cmdImport.Location = new System.Drawing.Point(12, 143);
			cmdImport.Name = "cmdImport";
			cmdImport.Size = new System.Drawing.Size(75, 25);
			cmdImport.TabIndex = 4;
			cmdImport.Text = "&Importuj";
			cmdImport.ToolTip = "Import struktury z pliku tekstowego";
			cmdImport.Click += new EventHandler(cmdImport_Click);
			// 
			// cmdKopiuj
			// 
			cmdKopiuj.Location = new System.Drawing.Point(12, 112);
			cmdKopiuj.Name = "cmdKopiuj";
			cmdKopiuj.Size = new System.Drawing.Size(75, 25);
			cmdKopiuj.TabIndex = 3;
			cmdKopiuj.Text = "&Skopiuj";
			cmdKopiuj.ToolTip = "Kopiuj wariant";
			cmdKopiuj.Click += new EventHandler(cmdKopiuj_Click);
			// 
			// cmdEditWar
			// 
			cmdEditWar.Location = new System.Drawing.Point(12, 50);
			cmdEditWar.Name = "cmdEditWar";
			cmdEditWar.Size = new System.Drawing.Size(75, 24);
			cmdEditWar.TabIndex = 1;
			cmdEditWar.Text = "&Popraw";
			cmdEditWar.ToolTip = "Popraw wariant";
			cmdEditWar.Click += new EventHandler(cmdEditWar_Click);
			// 
			// groupBoxSkladniki
			// 
			groupBoxSkladniki.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			groupBoxSkladniki.Controls.Add(cmdWydrukOpisow);
			groupBoxSkladniki.Controls.Add(cmdEditSkl);
			groupBoxSkladniki.Controls.Add(cmdRemSkl);
			groupBoxSkladniki.Controls.Add(cmdAddSkl);
			groupBoxSkladniki.Location = new System.Drawing.Point(817, 493);
			groupBoxSkladniki.Name = "groupBoxSkladniki";
			groupBoxSkladniki.Size = new System.Drawing.Size(95, 148);
			groupBoxSkladniki.TabIndex = 5;
			groupBoxSkladniki.TabStop = false;
			groupBoxSkladniki.Text = " Składniki ";
			// 
			// cmdWydrukOpisow
			// 
			cmdWydrukOpisow.Location = new System.Drawing.Point(12, 114);
			cmdWydrukOpisow.Name = "cmdWydrukOpisow";
			cmdWydrukOpisow.Size = new System.Drawing.Size(75, 25);
			cmdWydrukOpisow.TabIndex = 3;
			cmdWydrukOpisow.Text = "&Drukuj opisy";
			cmdWydrukOpisow.ToolTip = "Wydruk opisów";
			cmdWydrukOpisow.Click += new EventHandler(cmdWydrukOpisow_Click);
			// 
			// cmdEditSkl
			// 
			cmdEditSkl.Location = new System.Drawing.Point(12, 52);
			cmdEditSkl.Name = "cmdEditSkl";
			cmdEditSkl.Size = new System.Drawing.Size(75, 24);
			cmdEditSkl.TabIndex = 1;
			cmdEditSkl.Text = "&Popraw";
			cmdEditSkl.ToolTip = "Popraw skłądnik";
			cmdEditSkl.Click += new EventHandler(cmdEditSkl_Click);
			// 
			// cmdRemSkl
			// 
			cmdRemSkl.Location = new System.Drawing.Point(12, 83);
			cmdRemSkl.Name = "cmdRemSkl";
			cmdRemSkl.Size = new System.Drawing.Size(75, 25);
			cmdRemSkl.TabIndex = 2;
			cmdRemSkl.Text = "&Usuń";
			cmdRemSkl.ToolTip = "Usuń składnik";
			cmdRemSkl.Click += new EventHandler(cmdRemSkl_Click);
			// 
			// cmdAddSkl
			// 
			cmdAddSkl.Location = new System.Drawing.Point(12, 20);
			cmdAddSkl.Name = "cmdAddSkl";
			cmdAddSkl.Size = new System.Drawing.Size(75, 25);
			cmdAddSkl.TabIndex = 0;
			cmdAddSkl.Text = "&Dodaj";
			cmdAddSkl.ToolTip = "Dodaj składnik";
			cmdAddSkl.Click += new EventHandler(cmdAddSkl_Click);
			// 
			// cmdDispMat
			// 
			cmdDispMat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdDispMat.Location = new System.Drawing.Point(828, 68);
			cmdDispMat.Name = "cmdDispMat";
			cmdDispMat.Size = new System.Drawing.Size(75, 25);
			cmdDispMat.TabIndex = 3;
			cmdDispMat.Text = "&Materiały";
			cmdDispMat.ToolTip = "Pokaż materiały";
			cmdDispMat.Click += new EventHandler(cmdDispMat_Click);
			// 
			// cmdZwin
			// 
			cmdZwin.Appearance.Font = new System.Drawing.Font("Arial", 13F);
			cmdZwin.Appearance.Options.UseFont = true;
			cmdZwin.Location = new System.Drawing.Point(63, 17);
			cmdZwin.Name = "cmdZwin";
			cmdZwin.Size = new System.Drawing.Size(24, 26);
			cmdZwin.TabIndex = 1;
			cmdZwin.Text = "-";
			cmdZwin.ToolTip = "Zwiń strukturę";
			cmdZwin.Click += new EventHandler(cmdZwin_Click);
			// 
			// cmdRozwin
			// 
			cmdRozwin.Appearance.Font = new System.Drawing.Font("Arial", 13F);
			cmdRozwin.Appearance.Options.UseFont = true;
			cmdRozwin.Location = new System.Drawing.Point(12, 17);
			cmdRozwin.Name = "cmdRozwin";
			cmdRozwin.Size = new System.Drawing.Size(24, 26);
			cmdRozwin.TabIndex = 0;
			cmdRozwin.Text = "+";
			cmdRozwin.ToolTip = "Rozwiń strukturę";
			cmdRozwin.Click += new EventHandler(cmdRozwin_Click);
			// 
			// groupStruktura
			// 
			groupStruktura.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			groupStruktura.Controls.Add(cmdDrukuj);
			groupStruktura.Controls.Add(cmdRozwin);
			groupStruktura.Controls.Add(cmdZwin);
			groupStruktura.Location = new System.Drawing.Point(817, 642);
			groupStruktura.Name = "groupStruktura";
			groupStruktura.Size = new System.Drawing.Size(95, 82);
			groupStruktura.TabIndex = 6;
			groupStruktura.TabStop = false;
			groupStruktura.Text = " Struktura";
			// 
			// cmdDrukuj
			// 
			cmdDrukuj.Location = new System.Drawing.Point(12, 50);
			cmdDrukuj.Name = "cmdDrukuj";
			cmdDrukuj.Size = new System.Drawing.Size(75, 24);
			cmdDrukuj.TabIndex = 7;
			cmdDrukuj.Text = "&Drukuj";
			cmdDrukuj.ToolTip = "Wydruk struktury";
			cmdDrukuj.Click += new EventHandler(cmdDrukuj_Click);
			// 
			// groupBoxOperacje
			// 
			groupBoxOperacje.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			groupBoxOperacje.Controls.Add(simpleButtonListaOperacji);
			groupBoxOperacje.Controls.Add(simpleButtonPoprawOperacje);
			groupBoxOperacje.Controls.Add(simpleButtonUsunOperacje);
			groupBoxOperacje.Controls.Add(simpleButtonDodajOperacje);
			groupBoxOperacje.Location = new System.Drawing.Point(817, 347);
			groupBoxOperacje.Name = "groupBoxOperacje";
			groupBoxOperacje.Size = new System.Drawing.Size(95, 146);
			groupBoxOperacje.TabIndex = 10;
			groupBoxOperacje.TabStop = false;
			groupBoxOperacje.Text = "Operacje";
			// 
			// simpleButtonListaOperacji
			// 
			simpleButtonListaOperacji.Location = new System.Drawing.Point(12, 113);
			simpleButtonListaOperacji.Name = "simpleButtonListaOperacji";
			simpleButtonListaOperacji.Size = new System.Drawing.Size(75, 25);
			simpleButtonListaOperacji.TabIndex = 3;
			simpleButtonListaOperacji.Text = "Lista";
			simpleButtonListaOperacji.ToolTip = "Dodaj składnik";
			simpleButtonListaOperacji.Click += new EventHandler(simpleButtonListaOperacji_Click);
			// 
			// simpleButtonPoprawOperacje
			// 
			simpleButtonPoprawOperacje.Location = new System.Drawing.Point(12, 52);
			simpleButtonPoprawOperacje.Name = "simpleButtonPoprawOperacje";
			simpleButtonPoprawOperacje.Size = new System.Drawing.Size(75, 24);
			simpleButtonPoprawOperacje.TabIndex = 1;
			simpleButtonPoprawOperacje.Text = "&Popraw";
			simpleButtonPoprawOperacje.ToolTip = "Popraw skłądnik";
			simpleButtonPoprawOperacje.Click += new EventHandler(simpleButtonPoprawOperacje_Click);
			// 
			// simpleButtonUsunOperacje
			// 
			simpleButtonUsunOperacje.Location = new System.Drawing.Point(12, 83);
			simpleButtonUsunOperacje.Name = "simpleButtonUsunOperacje";
			simpleButtonUsunOperacje.Size = new System.Drawing.Size(75, 25);
			simpleButtonUsunOperacje.TabIndex = 2;
			simpleButtonUsunOperacje.Text = "&Usuń";
			simpleButtonUsunOperacje.ToolTip = "Usuń składnik";
			simpleButtonUsunOperacje.Click += new EventHandler(cmdRemSkl_Click);
			// 
			// simpleButtonDodajOperacje
			// 
			simpleButtonDodajOperacje.Location = new System.Drawing.Point(12, 20);
			simpleButtonDodajOperacje.Name = "simpleButtonDodajOperacje";
			simpleButtonDodajOperacje.Size = new System.Drawing.Size(75, 25);
			simpleButtonDodajOperacje.TabIndex = 0;
			simpleButtonDodajOperacje.Text = "&Dodaj";
			simpleButtonDodajOperacje.ToolTip = "Dodaj składnik";
			simpleButtonDodajOperacje.Click += new EventHandler(simpleButtonDodajOperacje_Click);
			// 
			// checkEditIloscWProcentach
			// 
			checkEditIloscWProcentach.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkEditIloscWProcentach.Location = new System.Drawing.Point(785, 12);
			checkEditIloscWProcentach.Name = "checkEditIloscWProcentach";
			checkEditIloscWProcentach.Properties.Caption = "Ilości w procentach";
			checkEditIloscWProcentach.Size = new System.Drawing.Size(127, 19);
			checkEditIloscWProcentach.TabIndex = 11;
			// 
			// layoutControl1
			// 
			layoutControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			layoutControl1.Controls.Add(treeList);
			layoutControl1.Location = new System.Drawing.Point(16, 68);
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2191, 639, 830, 971);
			layoutControl1.Root = layoutControlGroup1;
			layoutControl1.Size = new System.Drawing.Size(761, 697);
			layoutControl1.TabIndex = 12;
			layoutControl1.Text = "layoutControl1";
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
			layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				tabbedControlGroup1});
			layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			layoutControlGroup1.Name = "layoutControlGroup1";
			layoutControlGroup1.Size = new System.Drawing.Size(761, 697);
			layoutControlGroup1.Text = "layoutControlGroup1";
			layoutControlGroup1.TextVisible = false;
			// 
			// tabbedControlGroup1
			// 
			tabbedControlGroup1.CustomizationFormText = "tabbedControlGroup1";
			tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
			tabbedControlGroup1.Name = "tabbedControlGroup1";
			tabbedControlGroup1.SelectedTabPage = layoutControlGroupStruktura;
			tabbedControlGroup1.SelectedTabPageIndex = 0;
			tabbedControlGroup1.Size = new System.Drawing.Size(741, 677);
			tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				layoutControlGroupStruktura});
			tabbedControlGroup1.Text = "tabbedControlGroup1";
			// 
			// layoutControlGroupStruktura
			// 
			layoutControlGroupStruktura.CustomizationFormText = "Struktura";
			layoutControlGroupStruktura.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				layoutControlItem1});
			layoutControlGroupStruktura.Location = new System.Drawing.Point(0, 0);
			layoutControlGroupStruktura.Name = "layoutControlGroupStruktura";
			layoutControlGroupStruktura.Size = new System.Drawing.Size(717, 631);
			layoutControlGroupStruktura.Text = "Struktura";
			layoutControlGroupStruktura.Shown += new EventHandler(layoutControlGroupStruktura_Shown);
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = treeList;
			layoutControlItem1.CustomizationFormText = "layoutControlItem1";
			layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			layoutControlItem1.MinSize = new System.Drawing.Size(104, 24);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new System.Drawing.Size(717, 631);
			layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem1.Text = "layoutControlItem1";
			layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem1.TextToControlDistance = 0;
			layoutControlItem1.TextVisible = false;
			// 
			// formLay1
			// 
			formLay1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			formLay1.AutoSize = true;
			formLay1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			formLay1.LayName = "StruProdNew";
			formLay1.Layout1 = null;
			formLay1.Location = new System.Drawing.Point(634, 12);
			formLay1.Name = "formLay1";
			formLay1.SaveDetailViews = true;
			formLay1.Size = new System.Drawing.Size(143, 29);
			formLay1.TabIndex = 13;
			formLay1.Tree = treeList;
			formLay1.View = null;
			formLay1.wybranaKolumnaTree = colUsuniety;
			// 
			// StrukturaProduktuNewView
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			AutoScroll = true;
			ClientSize = new System.Drawing.Size(918, 772);
			Controls.Add(formLay1);
			Controls.Add(layoutControl1);
			Controls.Add(checkEditIloscWProcentach);
			Controls.Add(groupBoxOperacje);
			Controls.Add(groupStruktura);
			Controls.Add(cmdDispMat);
			Controls.Add(groupBoxSkladniki);
			Controls.Add(groupBox1);
			Controls.Add(btnExit);
			Controls.Add(groupBoxWarianty);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(650, 538);
			Name = "StrukturaProduktuNewView";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Struktura składnika";
			Activated += new EventHandler(Form_Activated);
			Load += new EventHandler(StrukturaProduktu_Load);
			Shown += new EventHandler(StrukturaProduktu_Shown);
			((System.ComponentModel.ISupportInitialize)xpCollectionOperacjeWariantu).EndInit();
			groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)treeList).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).EndInit();
			((System.ComponentModel.ISupportInitialize)iElementStrukturyBindingSource).EndInit();
			groupBoxWarianty.ResumeLayout(false);
			groupBoxSkladniki.ResumeLayout(false);
			groupStruktura.ResumeLayout(false);
			groupBoxOperacje.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)checkEditIloscWProcentach.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
			layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
			((System.ComponentModel.ISupportInitialize)tabbedControlGroup1).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlGroupStruktura).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
