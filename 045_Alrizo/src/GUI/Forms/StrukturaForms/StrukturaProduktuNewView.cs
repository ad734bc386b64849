/*
 * Shows a product's structure, meaning its variants and their components, as a DevExpress tree and
 * lets the user add variants and components, edit components, open variant attachments and print a
 * variant. The tree is bound to a Struktura built from the product, and rows are linked into
 * levels through their Id and ParentId fields. The constructor sets up the form from global
 * configuration: read-only mode hides the editing buttons, and a price setting decides whether
 * cost columns and extra hidden columns for prices, features and custom fields exist at all.
 * Values for those extra columns are supplied per row in GetNodeDisplayValue. New variants and
 * components are created as XPO objects in the product's session and appended as rows to the same
 * Struktura. Row footers of cost columns are recomputed over whole subtrees.
 */
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Alrizo.Baza;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Db;
using Alrizo.Baza.Helpers;
using Alrizo.Baza.Alrizo2.Helpers;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms.Atrybuty;
using Alrizo.GUI.Forms.Procesy;
using Alrizo.GUI.Forms.Zalaczniki;
using Alrizo.GUI.Helpers;
using Alrizo.Types;
using Alrizo.Types.HelperModels;
using Alrizo.Types.ModeleV2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.GUI.Forms.StrukturaForms
{
	/// <summary>
	/// Edycja dowolnego formatu struktury
	/// </summary>
	public class StrukturaProduktuNewView : DevExpress.XtraEditors.XtraForm
	{
		#region Variables

		private decimal _maxIlosc;
		private decimal _maxProcenty;
		private DevExpress.Xpo.Session _sesja;

		private decimal _sumaIlosci;

		private decimal _sumaProcentow;

		/// <summary>
		/// Batch size of the variant on the focused row. FocusedNodeChanged updates it only when
		/// the row has a variant, so otherwise it keeps the previous value.
		/// </summary>
		private decimal _wielkoscPartii;
		/// <summary>
		/// Edit mode flag. When false, the constructor hides the editing buttons and the
		/// attachments presenter opens read-only.
		/// </summary>
		private bool czyEdit;
		/// <summary>
		/// Row handle last focused in the component picker. It is a form field, so the picker
		/// reopens at that row on later clicks as well as on later loop passes.
		/// </summary>
		private int focusedRow;
		/// <summary>
		/// Flat list of rows shown by treeList. New rows join it through ElementStruktury
		/// constructors that receive this list.
		/// </summary>
		private Struktura struktura;
		private XpoTowary produkt;

		#endregion Variables

		#region Controls

		private DevExpress.XtraEditors.SimpleButton btnExit;

		private System.Windows.Forms.GroupBox groupBox1;

		private DevExpress.XtraTreeList.TreeList treeList;

		private System.Windows.Forms.Label lblProdukt;

		private DevExpress.XtraTreeList.Columns.TreeListColumn colKod;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colNazwa;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colJednostka;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colIlosc;
		private DevExpress.XtraEditors.SimpleButton cmdAddWar;
		private DevExpress.XtraEditors.SimpleButton cmdRemWar;
		private System.Windows.Forms.GroupBox groupBoxWarianty;
		private DevExpress.XtraEditors.SimpleButton cmdEditWar;
		private System.Windows.Forms.GroupBox groupBoxSkladniki;
		private DevExpress.XtraEditors.SimpleButton cmdEditSkl;
		private DevExpress.XtraEditors.SimpleButton cmdRemSkl;
		private DevExpress.XtraEditors.SimpleButton cmdAddSkl;
		private DevExpress.XtraEditors.SimpleButton cmdDispMat;
		private DevExpress.XtraEditors.SimpleButton cmdKopiuj;
		private DevExpress.XtraEditors.SimpleButton cmdZwin;
		private DevExpress.XtraEditors.SimpleButton cmdRozwin;
		private System.Windows.Forms.GroupBox groupStruktura;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colWariant;
		private DevExpress.XtraEditors.SimpleButton cmdImport;
		private DevExpress.XtraEditors.SimpleButton cmdWydrukOpisow;
		private DevExpress.XtraTreeList.Columns.TreeListColumn collOpis;
		private DevExpress.XtraTreeList.Columns.TreeListColumn collUwagi;
		private DevExpress.XtraTreeList.Columns.TreeListColumn collCena;
		private DevExpress.XtraTreeList.Columns.TreeListColumn collWartosc;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit;
		private DevExpress.XtraEditors.SimpleButton cmdDrukuj;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colKolejnosc;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colKosztPracy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colKosztyRazem;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colCzasPracy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colIloscWProcentach;
		private System.Windows.Forms.GroupBox groupBoxOperacje;
		private DevExpress.XtraEditors.SimpleButton simpleButtonPoprawOperacje;
		private DevExpress.XtraEditors.SimpleButton simpleButtonUsunOperacje;
		private DevExpress.XtraEditors.SimpleButton simpleButtonDodajOperacje;
		private DevExpress.XtraEditors.CheckEdit checkEditIloscWProcentach;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupStruktura;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private System.ComponentModel.IContainer components;
		private DevExpress.Xpo.XPCollection xpCollectionOperacjeWariantu;
		private DevExpress.XtraEditors.SimpleButton simpleButtonListaOperacji;
		private SimpleButton buttonZalaczniki;
		private TreeListColumn colNazwaSkladnika;
		private SimpleButton buttonSplaszcz;
		private TreeListColumn colWariantDomyslny;
		/// <summary>
		/// Used for the cached lookup of the product's warehouse item, whose price names become
		/// extra columns.
		/// </summary>
		private Alrizo.Baza.Serwisy.TowaryMagazynoweSerwis towaryMagazynoweSerwis = new Baza.Serwisy.TowaryMagazynoweSerwis();
        private Dictionary<int, Dictionary<string, decimal>> cacheCenTowarow = new Dictionary<int, Dictionary<string, decimal>>();
		private RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private TreeListColumn colUsuniety;
		private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Alrizo.Types.Modele.PoleWlasne>> cachePolaWlasne = new Dictionary<int, List<Alrizo.Types.Modele.PoleWlasne>>();
		/// <summary>
		/// The next three maps take a generated column name to its column. GetNodeDisplayValue uses
		/// them to tell which kind of dynamic value a column needs. Dictionary.Add throws on a
		/// repeated name, so each Inicjalizuj method may run only once per form.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, TreeListColumn> listaKolumnCen = new Dictionary<string, TreeListColumn>();
		private System.Collections.Generic.Dictionary<string, TreeListColumn> listaKolumnCech = new Dictionary<string, TreeListColumn>();
		private System.Collections.Generic.Dictionary<string, TreeListColumn> listaKolumnPolaWlasne = new Dictionary<string, TreeListColumn>();
		private System.Windows.Forms.BindingSource iElementStrukturyBindingSource;
		/// <summary>
		/// Layout control tied to treeList. Its print link's page header is filled in
		/// StrukturaProduktu_Load.
		/// </summary>
		private FormLay formLay1;
		private TreeListColumn treeListColumnGrupa;
		private TreeListColumn treeListColumnGrupaProduktowNazwa;
		private TreeListColumn treeListColumnGrupaProduktowSymbol;
		#endregion Controls

		public StrukturaProduktuNewView(Baza.Tabele.XpoTowary argTow, bool argCzyEdit)
		{
			// Every later lookup and every new variant or component uses the product's own
			// session.
			_sesja = argTow.Session;
			produkt = argTow;
			InitializeComponent();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            FormClosing += StrukturaProduktu_FormClosing;
			// The structure must exist before InicjalizujKolumnyCen and
			// InicjalizujKolumnyPolWlasnych run, since both iterate over it.
			struktura = new Struktura(argTow);
			czyEdit = argCzyEdit;
			lblProdukt.Text = produkt.Nazwa;
			

			treeList.RefreshDataSource();
			// Updates stay suspended while columns are shown, hidden and added, and are resumed in
			// finally even if a column setup step throws.
			treeList.BeginUpdate();
			try
			{

				// Despite the indentation, every assignment down to cmdImport is inside this
				// block, so read-only mode hides nine buttons. Attachments, flatten, print and
				// expand/collapse stay visible.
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

			// Only the add, edit and delete operation buttons are disabled; the Lista button stays
			// enabled.
			if (KonfigAplikacjiGlobalny.PobierzKonfig().PokazujOperacjeWStrukturze == false)
			{
				simpleButtonDodajOperacje.Enabled = false;
				simpleButtonPoprawOperacje.Enabled = false;
				simpleButtonUsunOperacje.Enabled = false;
			}

			// The price, feature and custom-field columns are created only in this branch. With
			// prices off, the three maps stay empty and GetNodeDisplayValue supplies only Koszty
			// razem.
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
				InicjalizujKolumnyCen(argTow);
				InicjalizujKolumnyCech(argTow);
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
			// DataSource is set after EndUpdate, replacing the designer's binding source.
			// ExpandAll then opens every level.
			treeList.DataSource = struktura;
			treeList.ExpandAll();
		}

		private void ZaladujCenyDlaTowaru(IElementStruktury wierszStruktury)
		{
		}

		/// <summary>
		/// Makes the cost columns visible and adds one hidden, read-only column per price name of
		/// the product's warehouse item. The user can turn these columns on through the
		/// customization form.
		/// </summary>
		private void InicjalizujKolumnyCen(Baza.Tabele.XpoTowary argTow)
		{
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

				// If the item lookup returns null, the whole chain is null and ?? supplies an
				// empty map, so no price columns are made. Price names must be unique because
				// ToDictionary throws on a repeated key.
				foreach (var kolumnaCena in towaryMagazynoweSerwis.PobierzTowarMagazynowyCached(argTow.TowId)?.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto) ?? new Dictionary<string, decimal>())
				{
					string nazwaKolumny = kolumnaCena.Key;
					// An existing column with the same Name is reused rather than duplicated.
					// Either way, the column is registered in listaKolumnCen.
					TreeListColumn kolumna = treeList.Columns.ColumnByName(nazwaKolumny);
					if (kolumna == null)
					{
						kolumna = new TreeListColumn();
						kolumna.Visible = false;
						kolumna.FieldName = nazwaKolumny;
						kolumna.Name = nazwaKolumny;
						kolumna.Caption = nazwaKolumny;
						kolumna.OptionsColumn.AllowEdit = false;
						kolumna.OptionsColumn.ReadOnly = true;
						
						treeList.Columns.AddRange(new TreeListColumn[] { kolumna });
					}

					listaKolumnCen.Add(nazwaKolumny, kolumna);
				}

				foreach (var iElementStruktury in struktura)
				{
					ZaladujCenyDlaTowaru(iElementStruktury);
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
		/// Adds one hidden, read-only column per named custom field of the product's warehouse
		/// item. Their values come later from each row's PolaWlasne.
		/// </summary>
		private void InicjalizujKolumnyPolWlasnych(Baza.Tabele.XpoTowary argTow)
		{
			var towar = new TowaryMagazynoweSerwis().PobierzTowarMagazynowyCached(argTow.TowId);
			var polaWlasne = towar?.PolaWlasne;

			// A null list makes the lifted comparison false, so a missing item or field list adds
			// nothing.
			if (polaWlasne?.Count > 0)
			{
				foreach (var poleWlasne in polaWlasne)
				{
					// Fields with a blank name get no column.
					if (String.IsNullOrWhiteSpace(poleWlasne.NazwaPola))
					{
						continue;
					}
					string nazwaKolumny = GetNazwaKolumnyDlaPoleWlasne(poleWlasne);
					TreeListColumn kolumna = treeList.Columns.ColumnByName(nazwaKolumny);
					if (kolumna == null)
					{
						kolumna = new TreeListColumn();
						kolumna.Visible = false;
						kolumna.FieldName = nazwaKolumny;
						kolumna.Name = nazwaKolumny;
						kolumna.Caption = nazwaKolumny;
						kolumna.OptionsColumn.AllowEdit = false;
						kolumna.OptionsColumn.ReadOnly = true;

						treeList.Columns.AddRange(new TreeListColumn[] { kolumna });
					}

					listaKolumnPolaWlasne.Add(nazwaKolumny, kolumna);
				}

				foreach (var iElementStruktury in struktura)
				{
					ZaladujPolaWlasneDlaTowaru(iElementStruktury);
				}
			}
		}

		/// <summary>
		/// A field named "Kolor" gives "kolumnaPoleWlasneKolor". GetNodeDisplayValue rebuilds names
		/// the same way to match a row's field to its column, so both uses must stay in step.
		/// </summary>
		private static string GetNazwaKolumnyDlaPoleWlasne(MagazynPoleWlasne poleWlasne)
		{
			return "kolumnaPoleWlasne" + poleWlasne.NazwaPola;
		}

		private void ZaladujPolaWlasneDlaTowaru(IElementStruktury wierszStruktury)
		{
		}

		
		/// <summary>
		/// Adds one hidden, read-only column per named feature of the edited product itself, not of
		/// its warehouse item.
		/// </summary>
		private void InicjalizujKolumnyCech(Baza.Tabele.XpoTowary argTow)
		{
			foreach (var dodatkowaCechaTowaru in argTow.Cechy)
			{
				if (String.IsNullOrWhiteSpace(dodatkowaCechaTowaru.Nazwa))
				{
					continue;
				}
				string nazwaKolumny = GetNazwaKolumnyDlaCecha(dodatkowaCechaTowaru);
				TreeListColumn kolumna = treeList.Columns.ColumnByName(nazwaKolumny);

				if (kolumna == null)
				{
					kolumna = new TreeListColumn();
					kolumna.Visible = false;
					kolumna.FieldName = nazwaKolumny;
					kolumna.Name = nazwaKolumny;
					kolumna.Caption = nazwaKolumny;
					kolumna.OptionsColumn.AllowEdit = false;
					kolumna.OptionsColumn.ReadOnly = true;

					treeList.Columns.AddRange(new TreeListColumn[] { kolumna });
				}

				// Two features with the same name make Add throw.
				listaKolumnCech.Add(nazwaKolumny, kolumna);
			}
		}

		/// <summary>
		/// A feature named "Wymiar" gives "kolumnaCecha" + "Wymiar" = "kolumnaCechaWymiar".
		/// GetNodeDisplayValue uses the same rule to match columns back to features.
		/// </summary>
		private static string GetNazwaKolumnyDlaCecha(CechaStru cechaStru)
		{
			return "kolumnaCecha" + cechaStru.Nazwa;
		}

		/// <summary>
		/// Disposes the designer's component container before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Dodaje nowy wariant o podanej nazwie i parametrach
		/// </summary>
		/// <param name="wariant"></param>
		private void AddNewWar(Wariant wariant)
		{
			// The variant object starts from the service's configured template for the product.
			// Only name, batch size and default flag are copied from the dialog data.
			TowarySerwis serwis = new TowarySerwis();
			XpoWarianty war = serwis.UtworzObiektWariantuTowaruZKonfiguracji(produkt);
			war.Nazwa = wariant.Nazwa;
			war.WielkoscPartii = wariant.WielkoscPartii;
			war.DomyslnyWariant = wariant.DomyslnyWariant;
			// Hands the created object back to the caller through the Wariant carrier.
			wariant.NowyWariant = war;

			// The new row is not kept in a variable. It is created with no parent, so it becomes a
			// top-level row, and it is given struktura so that it can be added there.
			new ElementStrukturyWariant(war, null, struktura, true);
		}

		/// <summary> 
		/// Sprawdza, czy wszystkie pozycje struktury istnieją w systemie magazynowym
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			
				// Rows without a Towar are filtered out first, so the check reads Usuniety only on
				// real items. The handler only warns and does not stop the form from closing.
				if (struktura.Where(eS => eS.Towar != null).
					Any(eS => eS.Towar.Usuniety))
				{
					AppTools.MyMsgBox.Mess("Nie wszystkie pozycje struktury istnieją w systemie magazynowym");
				}
		}
		/// <summary>
		/// Załączniki do wariantu
		/// </summary>
		private void buttonZalaczniki_Click(object sender, EventArgs e)
		{
			// The focused record is cast directly, so a row of another type throws here.
			IElementStruktury wierszStruktury = (IElementStruktury)treeList.GetDataRecordByNode(treeList.FocusedNode);

			// Attachments belong to variants, and only variant rows have ParentId 0.
			if (wierszStruktury.ParentId != 0)
			{
				AppTools.MyMsgBox.Mess("Musisz wskazać wiersz wariantu, który chcesz usunąć");
				return;
			}
			// A new, not yet saved variant opens nothing.
			if (!_sesja.IsNewObject(wierszStruktury.Wariant))
			{
				XpoWarianty war = wierszStruktury.Wariant;
				if (war == null)
				{
					AppTools.MyMsgBox.Mess("Brak takiego wariantu");
					return;
				}

				// View and presenter point at each other before WyswietlWidok is called. In
				// read-only mode, the attachments cannot be changed.
				IZalacznikiWidok widok = new ZalacznikiWidok();
				ZalacznikiPresenter p = new ZalacznikiPresenter();
				widok.Presenter = p;
				p.ObiektZZalacznikami = war;
				p.Widok = widok;
				p.TylkoDoOdczytu = !czyEdit;
				p.WyswietlWidok();
			}
		}

		/// <summary>
		/// Czy Wariant zawiera edytowany produkt ?
		/// </summary>
		/// <param name="argWar"></param>
		private bool checkWar(XpoWarianty argWar, int argTowId)
		{
			if (argWar == null)
				return false;

			ArrayList rows = new WyliczanieStruktury().wyliczStruktureWariantu(argWar);
			bool byl = false;
			foreach (Lisc r in rows)
			{
				if (r.TowarId == argTowId)
				{
					byl = true;
					break;
				}
			}
			return byl;
		} //checkWar

		/// <summary>
		/// Tworzy nowe składniki we wskazanym wariancie
		/// </summary>
		private void cmdAddSkl_Click(object sender, System.EventArgs e)
		{
			// Any focused row whose Wariant is set is accepted. The new component goes into that
			// variant, and its row is placed under the focused row.
			IElementStruktury wierszStruktury = treeList.GetDataRecordByNode(treeList.FocusedNode) as IElementStruktury;

			if (wierszStruktury == null || wierszStruktury.Wariant == null)
			{
				AppTools.MyMsgBox.Mess("Należy wybrać wariant");
				return;
			}

			XpoWarianty war = wierszStruktury.Wariant;
			// The proposed order starts at the service's next value and rises by one per loop
			// pass, even when the quantity dialog is cancelled. For example, with a start of 5 the
			// proposals are 5, 6, 7.
			decimal kolejnosc = (decimal)WariantySerwis.WyliczKolejnoscNastepnegoElementu(war);
			WybSkladnik wyb = new WybSkladnik(_sesja);
			// When the local setting is "true", the do-while condition is false after one pass, so
			// the picker closes after one component. Otherwise the picker reopens until the user
			// cancels it.
			Boolean wybloop = LocalParam.CzyZamykacListe == "true";
			do
			{
				// A stored handle that no longer fits the grid is ignored.
				if (focusedRow > 0)
				{
					try
					{
						wyb.gridTowView.FocusedRowHandle = focusedRow;
					}
					catch { }
				}
				//Wyświetlenie listy skladników
				if (wyb.ShowDialog(this) != DialogResult.OK || wyb.WybranySkladnik == null)
				{
					break;
				}

				focusedRow = wyb.gridTowView.FocusedRowHandle;
				Alrizo.Baza.Tabele.XpoWarianty pwar = null;
				XpoTowary skl = null;

				// Type "P" is a product and needs the chosen variant, while type "M" is taken
				// directly. Any other type leaves skl null, and the handler returns without
				// another pass.
				if (wyb.WybranySkladnik.TypSkladnika == "P")
				{
					//nie można dodawać edytowanego produktu
					if (wyb.WybranySkladnik == war.Produkt && wyb.WybranyWariant == war)
					{
						AppTools.MyMsgBox.Mess("Nie można dodać edytowanego produktu");
						return;
					}
					pwar = wyb.WybranyWariant;
					skl = wyb.WybranySkladnik;

					// Both the edited product and the variant's own product are checked, so
					// neither can end up inside its own structure.
					if (checkWar(pwar, produkt.Oid) || checkWar(pwar, war.Produkt.Oid))
					{
						AppTools.MyMsgBox.Mess("Wybrany produkt zawiera w swojej strukturze edytowany wariant");
						return;
					}
				}
				else if (wyb.WybranySkladnik.TypSkladnika == "M")
				{
					skl = wyb.WybranySkladnik;
				}

				if (skl == null)
				{
					return;
				}

				decimal ilosc = 0;
				decimal iloscNetto = 0;
				decimal iloscOdpadu = 0;
				// The waste item defaults to the component itself, because the dialog's Odpad
				// starts as skl.
				int towIdOdpadu = skl.Oid;

				#region Obliczenie Ilości brutto i netto skladnika

				EditSkladIlosc edt = new EditSkladIlosc(skl, true);
				edt.Text = "Dodawanie składnika : " + produkt.Nazwa;
				edt.IloscBrutto = ilosc;
				edt.IloscNetto = iloscNetto;
				edt.OdpadIlosc = iloscOdpadu;

				//Wyświetlenie okienka dla składnika
				edt.LabelOdpadJm.Text = "";
				edt.MemoEditOpis.Text = "";
				edt.MemoEditUwagi.Text = "";
				edt.Odpad = skl;
				edt.textKolejnosc.EditValue = kolejnosc;
				edt.Jednostka = skl.Jednostka;

				if (edt.ShowDialog(this) == DialogResult.OK)
				{
					// A component is created only when the gross quantity or the percentage is
					// non-zero. With both at zero, nothing is added but the loop continues.
					if (edt.IloscBrutto != 0 || edt.IloscWProcentach != 0)
					{
						ilosc = edt.IloscBrutto;
						iloscNetto = edt.IloscNetto;
						iloscOdpadu = edt.OdpadIlosc;
						XpoTowView towView;
						// The dialog must return a waste item. A null Odpad makes the cast of a
						// null int? throw.
						towIdOdpadu = (int)(edt.Odpad?.TowId);
						// The second argument makes XPO read the object from the database rather
						// than from the session cache.
						towView = _sesja.GetObjectByKey<XpoTowView>(towIdOdpadu, true);
						// An empty order field keeps 999999. Non-empty text that fails to parse,
						// such as "abc", gives 0, because TryParse sets its out value to 0 on
						// failure.
						int kolejnosc2 = 999999;
						if (edt.textKolejnosc.Text != "")
						{
							int.TryParse(edt.textKolejnosc.Text, out kolejnosc2);
						}

						// The component is stored through the variant, then completed and saved
						// before its row is added under the focused row.
						Alrizo.Baza.Tabele.XpoSkladniki skl3 = war.AddSklad(wyb.WybranySkladnik, pwar, ilosc, iloscNetto, (XpoTowary)((XpoTowView)towView).Towar, iloscOdpadu);
						skl3.Jednostka = edt.Jednostka;
						skl3.Wsad = edt.Wsad;
						skl3.Ubytek = edt.Ubytek;
						skl3.Kolejnosc = kolejnosc2;

						skl3.Zamienniki.AddRange(edt.Zamienniki);
						skl3.Save();
						new ElementStrukturySkladnik(skl3, wierszStruktury, struktura, true);
					}
				}

				kolejnosc = kolejnosc + 1;
				#endregion Obliczenie Ilości brutto i netto składnika
			}
			while (!wybloop);

			//Zwolnienie pamięci formularza
			wyb.Dispose();
			wyb = null;
		} //cmdAddSkl_Click

		/// <summary>
		/// Dodaje nowy wariant
		/// </summary>
		private void cmdAddWar_Click(object sender, EventArgs e)
		{

			// On cancel or an empty name, Nazwa stays null and nothing is added. Batch size and
			// default flag keep their defaults of 0 and false.
			Wariant wariant = editNewWariant();

			if(!String.IsNullOrEmpty(wariant.Nazwa))
				AddNewWar(wariant);
		}
		/// <summary>
		/// Wyświetla materiały
		/// </summary>
		private void cmdDispMat_Click(object sender, System.EventArgs e)
		{
			IElementStruktury wierszStruktury = treeList.GetDataRecordByNode(treeList.FocusedNode) as IElementStruktury;


			if (!(wierszStruktury is ElementStrukturyWariant))
			{
				AppTools.MyMsgBox.Mess("Musisz wskazać wiersz wariantu");
				return;
			}
			// A variant row without a variant quietly does nothing.
			XpoWarianty war = wierszStruktury.Wariant;
			if (war == null)
				return;

			// Computes the variant's material list and shows it in a separate, non-modal window
			// under the same MDI parent.
			ArrayList rows = new WyliczanieStruktury().wyliczWariant(war);

			WynikWarianty wyn = new WynikWarianty(rows, this.MdiParent);
			wyn.Show();
		} //cmdDispMat_Click

		/// <summary>
		/// Drukuje Strukturę produktu
		/// </summary>
		private void cmdDrukuj_Click(object sender, System.EventArgs e)
		{
			// Builds a separate Struktura for the chosen variant, so the tree on the form is left
			// unchanged.
			WybWariant wybrany = new WybWariant(produkt, false);
			if (wybrany.ShowDialog(this) == DialogResult.OK && wybrany.Wariant != null)
			{
				//usunięcie nadrzędnego wariantu

				Struktura towary = new Struktura();
				towary.Produkt = produkt;

				ElementStrukturyWariant elementNadrzedny = new ElementStrukturyWariant(wybrany.Wariant, null, towary, true);
				// The top variant row is removed so the report lists only what lies below it.
				towary.Remove(elementNadrzedny);

				// Every remaining row's Id drops by one, for example 3 becomes 2. ParentId is not
				// touched here.
				foreach (IElementStruktury wierszStruktury in towary)
				{
					wierszStruktury.Id--;
				}

				var raport = new Forms.RaportyForms.StrukturaProduktuRaport();
				raport.InicjalizujRaportDlaWariantu(wybrany.Wariant, 1);
				raport.DataSource = towary;
				raport.ShowPreviewDialog();
			}
		} //cmdDrukuj_Click

		/// <summary>
		/// Edytuje składnika
		/// </summary>
		private void cmdEditSkl_Click(object sender, System.EventArgs e)
        {
            // Only component rows can be edited. The dialog is filled from the stored component,
            // and its values are written back only on OK.
            IElementStruktury wierszStruktury = treeList.GetDataRecordByNode(treeList.FocusedNode) as IElementStruktury;

            if (wierszStruktury == null)
            {
                AppTools.MyMsgBox.Mess("Należy wskazać składnik do edycji");
                return;
            }

            if (!(wierszStruktury is ElementStrukturySkladnik))
            {
                AppTools.MyMsgBox.Mess("Można edytować skladniki");
                return;
            }

            ElementStrukturySkladnik eSkl = wierszStruktury as ElementStrukturySkladnik;
            EditSkladIlosc edit = new EditSkladIlosc(wierszStruktury.Towar, true);
            edit.IloscNetto = eSkl.Skladnik.IloscNetto;
            edit.IloscBrutto = eSkl.Skladnik.Ilosc;
            edit.MemoEditOpis.Text = eSkl.Skladnik.Opis;
            edit.MemoEditUwagi.Text = eSkl.Skladnik.Uwagi;
            edit.Jednostka = eSkl.Skladnik.Jednostka;
            edit.Ubytek = eSkl.Skladnik.Ubytek;
            edit.Wsad = eSkl.Skladnik.Wsad;
            XpoTowary tow = eSkl.Skladnik.Odpad;
            if (tow != null)
            {
                edit.Odpad = tow;
            }
            if (tow != null)
            {
                edit.OdpadIlosc = eSkl.Skladnik.OdpadIlosc;
                edit.LabelOdpadJm.Text = tow.Jednostka;
            }
            edit.Text = "Edycja składnika : " + produkt.Nazwa;
            // If assigning the stored order throws, the dialog shows 999999 instead.
            try
            {
                edit.textKolejnosc.EditValue = eSkl.Skladnik.Kolejnosc;
            }
            catch
            {
                edit.textKolejnosc.EditValue = 999999;
            }

            edit.Zamienniki = eSkl.Skladnik.Zamienniki.ToList();
            if (edit.ShowDialog(this) == DialogResult.OK)
            {
                eSkl.Skladnik.Ilosc = edit.IloscBrutto;
                eSkl.Skladnik.IloscNetto = edit.IloscNetto;
                eSkl.Skladnik.Opis = edit.MemoEditOpis.Text;
                eSkl.Skladnik.Uwagi = edit.MemoEditUwagi.Text;
                eSkl.Skladnik.Ubytek = edit.Ubytek;
                eSkl.Skladnik.Wsad = edit.Wsad;
                eSkl.Skladnik.Jednostka = edit.Jednostka;
                // As when adding, a null waste item from the dialog makes this cast throw. The
                // item is reread from the database.
                int towIdOdpadu = (int)(edit.Odpad?.TowId);
                XpoTowView towView = _sesja.GetObjectByKey<XpoTowView>(towIdOdpadu, true);

                eSkl.Skladnik.Odpad = towView.Towar;
                eSkl.Skladnik.OdpadIlosc = edit.OdpadIlosc;
                int kolejnosc = 999999;
                // TryParse overwrites the 999999 default, so unparsable text stores 0.
                int.TryParse(edit.textKolejnosc.Text, out kolejnosc);
                eSkl.Skladnik.Kolejnosc = kolejnosc;

                eSkl.Skladnik.Zamienniki.AddRange(edit.Zamienniki);

                eSkl.Skladnik.Save();

                // The row objects are reused, so a refresh is enough to show the saved values.
                treeList.RefreshDataSource();
            }

        } //cmdEditSkl_Click

		private void cmdEditWar_Click(object sender, System.EventArgs e)
		{
		} //cmdEditWar_Click

		private void cmdImport_Click(object sender, System.EventArgs e)
		{
		}

		private void cmdKopiuj_Click(object sender, System.EventArgs e)
		{
		}

		private void cmdRemSkl_Click(object sender, System.EventArgs e)
		{
		}

		private void cmdRemWar_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Rozwija całą strukturę
		/// </summary>
		private void cmdRozwin_Click(object sender, System.EventArgs e)
		{
			treeList.ExpandAll();
		}

		private void cmdWydrukOpisow_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Zwija całą strukturę
		/// </summary>
		private void cmdZwin_Click(object sender, System.EventArgs e)
		{
			treeList.CollapseAll();
		}

		/// <summary>
		/// The loop always ends on its first pass; it only allows a single exit point. A name of
		/// only spaces passes the check here but is trimmed to "", which cmdAddWar then rejects.
		/// </summary>
		private Wariant editNewWariant()
		{
			Wariant wariant = new Wariant();
			EditWariant edit = new EditWariant();
			edit.TxtWariant.Text = "";
			edit.Text = "Dodawanie wariantu";
			while (true)
			{
				// The dialog closes when the user cancels, leaves the name empty or confirms a name.
				if (edit.ShowDialog(this) == DialogResult.Cancel || edit.TxtWariant.Text == "")
				{
					break;
				}
				wariant.Nazwa = edit.TxtWariant.Text.Trim();
				break;
			}
			return wariant;
		}

		private void Form_Activated(object sender, System.EventArgs e)
		{
			// Registers this form as the application's current form each time it is activated.
			Progs.App.CurrentForm = this;
		}

		private void layoutControlGroupStruktura_Shown(object sender, System.EventArgs e)
		{
		}

		private void layoutControlGroupStrukturaProcentowa_Shown(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sumuje wartości kolumny dla wszystkich węzłów podrzędnych
		/// </summary>
		private decimal PoliczSumeWartosciDzieciDlaKolumny(TreeListNodes dzieci, TreeListColumn kolumna)
		{
			decimal suma = 0;
			foreach (TreeListNode dziecko in dzieci)
			{
				if (kolumna != colKosztyRazem)
				{
					suma += Convert.ToDecimal(dziecko.GetValue(kolumna));
				}
				else
				{
					suma += Convert.ToDecimal(dziecko.GetDisplayText(kolumna));
				}
				if (dziecko.HasChildren)
				{
					suma += PoliczSumeWartosciDzieciDlaKolumny(dziecko.Nodes, kolumna);
				}
			}
			return suma;
		}

		private void repositoryItemSpinEditIlosc_EditValueChanging(object sender, ChangingEventArgs e)
		{
		}

		private void repositoryItemSpinEditIloscWProcentach_EditValueChanged(object sender, System.EventArgs e)
		{
		}

		private void repositoryItemSpinEditIloscWProcentach_EditValueChanging(object sender, ChangingEventArgs e)
		{
		}

		private void simpleButtonDodajOperacje_Click(object sender, System.EventArgs e)
		{
		}

		private void simpleButtonListaOperacji_Click(object sender, System.EventArgs e)
		{
		}

		private void simpleButtonPoprawOperacje_Click(object sender, System.EventArgs e)
		{
		}

		private void StrukturaProduktu_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stores the checkbox as "True" or "False" under the operator's configuration key.
			XpoKonfiguracja.zapiszKonfig(_sesja, "StrukturaProduktu.IlosciWProcentach", checkEditIloscWProcentach.Checked.ToString(), Mag.Operator);
		}

		private void StrukturaProduktu_Load(object sender, System.EventArgs e)
		{
			// The print header shows the product code and the printing date and time, aligned to
			// the far side.
			DevExpress.XtraPrinting.PageHeaderFooter naglowekStopka = formLay1.PrintableComponentLink.PageHeaderFooter as DevExpress.XtraPrinting.PageHeaderFooter;
			naglowekStopka.Header.Content.Clear();
			if (produkt != null)
			{
				naglowekStopka.Header.Content.AddRange(new string[] { produkt.Kod, "[Date Printed] [Time Printed]" });
				naglowekStopka.Header.LineAlignment = DevExpress.XtraPrinting.BrickAlignment.Far;
			}
			AppTools.MyMsgBox.Wait();
		}

		private void StrukturaProduktu_Shown(object sender, System.EventArgs e)
		{
			// Repeats the column setup after the form appears. With prices on, the price columns
			// become available in the customization form. With prices off, the cost columns are
			// hidden and any same-named price columns are kept out of that form.
			treeList.BeginUpdate();
			try
			{
				if (KonfigAplikacjiGlobalny.PobierzKonfig().PokazujCenyWStrukturze)
				{
					colKosztPracy.OptionsColumn.ShowInCustomizationForm = true;
					colKosztyRazem.OptionsColumn.ShowInCustomizationForm = true;
					collCena.OptionsColumn.ShowInCustomizationForm = true;
					collWartosc.OptionsColumn.ShowInCustomizationForm = true;

					foreach (var kolumnaCena in towaryMagazynoweSerwis.PobierzTowarMagazynowyCached(produkt.TowId)?.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto) ?? new Dictionary<string, decimal>())
					{
						TreeListColumn kolumna = treeList.Columns.ColumnByName(kolumnaCena.Key);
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

					foreach (var kolumnaCena in towaryMagazynoweSerwis.PobierzTowarMagazynowyCached(produkt.TowId)?.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto) ?? new Dictionary<string, decimal>())
					{
						TreeListColumn kolumna = treeList.Columns.ColumnByName(kolumnaCena.Key);
						if (kolumna != null)
						{
							kolumna.OptionsColumn.ShowInCustomizationForm = false;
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
		/// For the three cost columns, a row footer shows the parent's own value plus the sum over
		/// all of the parent's descendants. For example, a parent of 10 with children 2 and 3 gives
		/// 15. Footers with empty text and top-level nodes keep the built-in sum.
		/// </summary>
		private void treeList_CustomDrawRowFooterCell(object sender, CustomDrawRowFooterCellEventArgs e)
		{
			if (e.Column == colKosztPracy && !string.IsNullOrEmpty(e.Text) && e.Node.ParentNode != null)
			{
				decimal sumaKosztPracy = Convert.ToDecimal(e.Node.ParentNode.GetDisplayText(colKosztPracy));
				sumaKosztPracy += PoliczSumeWartosciDzieciDlaKolumny(e.Node.ParentNode.Nodes, colKosztPracy);
				e.Text = sumaKosztPracy.ToString();
			}
			if (e.Column == colKosztyRazem && !string.IsNullOrEmpty(e.Text) && e.Node.ParentNode != null)
			{
				decimal sumaKosztow = Convert.ToDecimal(e.Node.ParentNode.GetDisplayText(colKosztyRazem));
				sumaKosztow += PoliczSumeWartosciDzieciDlaKolumny(e.Node.ParentNode.Nodes, colKosztyRazem);
				e.Text = sumaKosztow.ToString();
			}
			if (e.Column == collWartosc && !string.IsNullOrEmpty(e.Text) && e.Node.ParentNode != null)
			{
				decimal sumaWartosci = Convert.ToDecimal(e.Node.ParentNode.GetValue(collWartosc));
				sumaWartosci += PoliczSumeWartosciDzieciDlaKolumny(e.Node.ParentNode.Nodes, collWartosc);
				e.Text = sumaWartosci.ToString();
			}
		}

		private void treeList_FocusedNodeChanged_1(object sender, FocusedNodeChangedEventArgs e)
		{
			// Rows without a variant leave the stored batch size unchanged.
			IElementStruktury wierszStruktury = treeList.GetDataRecordByNode(treeList.FocusedNode) as IElementStruktury;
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
		/// Koszty razem is computed per node as labour cost plus value, for example 12.50 + 30 =
		/// 42.50. The dynamic columns are recognised through the three maps, and each row's
		/// feature, price or custom field is found by its column name.
		/// </summary>
		private void treeList_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
		{
			if (e.Column == colKosztyRazem)
			{
				decimal kosztPracy = Convert.ToDecimal(e.Node.GetValue(colKosztPracy));
				decimal wartosc = Convert.ToDecimal(e.Node.GetValue(collWartosc));
				e.Value = kosztPracy + wartosc;
				return;
			}

			if (listaKolumnCech.ContainsValue(e.Column))
			{
				IElementStruktury wierszStruktury = treeList.GetDataRecordByNode(e.Node) as IElementStruktury;
				if (wierszStruktury != null && wierszStruktury.Towar != null)
				{
					// The column name is rebuilt from each feature of the row's item and compared
					// with FieldName. No match gives a null value.
					CechaStru cecha = wierszStruktury.Towar.Cechy.FirstOrDefault(c => GetNazwaKolumnyDlaCecha(c) == e.Column.FieldName);
					e.Value = cecha?.Cecha;
					return;
				}
			}
			else if (listaKolumnCen.ContainsValue(e.Column))
			{
				IElementStruktury wierszStruktury = treeList.GetDataRecordByNode(e.Node) as IElementStruktury;
				if (wierszStruktury != null)
				{
					// Price columns carry the raw price name. A missing price yields a default
					// pair, so the cell shows 0.
					KeyValuePair<string, decimal> cena = wierszStruktury.Ceny.FirstOrDefault(c => c.Key == e.Column.FieldName);
					e.Value = cena.Value;
					return;
				}
			}
			else if (listaKolumnPolaWlasne.ContainsValue(e.Column))
			{
				IElementStruktury wierszStruktury = treeList.GetDataRecordByNode(e.Node) as IElementStruktury;
				if (wierszStruktury != null)
				{
					MagazynPoleWlasne poleWlasne = wierszStruktury.PolaWlasne.FirstOrDefault(c => GetNazwaKolumnyDlaPoleWlasne(c) == e.Column.FieldName);
					// A missing custom field leaves the cell empty.
					e.Value = poleWlasne?.WartoscPola;
				}
			}
		}

		private decimal WyliczIloscZWielkosciPartiiOrazSkladuProcentowego(decimal wielkoscPartii, decimal procent)
		{
			decimal ilosc = 0;
			if (wielkoscPartii != 0)
			{
				ilosc = procent / 100 * wielkoscPartii / wielkoscPartii;
			}
			return ilosc;
		}

		private void xpCollectionOperacjeWariantu_ResolveSession(object sender, DevExpress.Xpo.ResolveSessionEventArgs e)
		{
			// Lets the operations collection use the form's session, so its objects share the
			// session of the edited product.
			e.Session = _sesja;
		}

		private void buttonSplaszcz_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Designer-built layout. KeyFieldName Id and ParentFieldName ParentId form the tree, and
		/// most columns are read-only. The operations delete button is wired to cmdRemSkl_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrukturaProduktuNewView));
			this.xpCollectionOperacjeWariantu = new DevExpress.Xpo.XPCollection(this.components);
			this.btnExit = new DevExpress.XtraEditors.SimpleButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblProdukt = new System.Windows.Forms.Label();
			this.treeList = new DevExpress.XtraTreeList.TreeList();
			this.colKod = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colNazwa = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colWariant = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colJednostka = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colIlosc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.collOpis = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.collUwagi = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.collCena = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.collWartosc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colKolejnosc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colKosztPracy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colKosztyRazem = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colCzasPracy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colIloscWProcentach = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colNazwaSkladnika = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colWariantDomyslny = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.colUsuniety = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnGrupa = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnGrupaProduktowNazwa = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnGrupaProduktowSymbol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.iElementStrukturyBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.cmdAddWar = new DevExpress.XtraEditors.SimpleButton();
			this.cmdRemWar = new DevExpress.XtraEditors.SimpleButton();
			this.groupBoxWarianty = new System.Windows.Forms.GroupBox();
			this.buttonSplaszcz = new DevExpress.XtraEditors.SimpleButton();
			this.buttonZalaczniki = new DevExpress.XtraEditors.SimpleButton();
			this.cmdImport = new DevExpress.XtraEditors.SimpleButton();
			this.cmdKopiuj = new DevExpress.XtraEditors.SimpleButton();
			this.cmdEditWar = new DevExpress.XtraEditors.SimpleButton();
			this.groupBoxSkladniki = new System.Windows.Forms.GroupBox();
			this.cmdWydrukOpisow = new DevExpress.XtraEditors.SimpleButton();
			this.cmdEditSkl = new DevExpress.XtraEditors.SimpleButton();
			this.cmdRemSkl = new DevExpress.XtraEditors.SimpleButton();
			this.cmdAddSkl = new DevExpress.XtraEditors.SimpleButton();
			this.cmdDispMat = new DevExpress.XtraEditors.SimpleButton();
			this.cmdZwin = new DevExpress.XtraEditors.SimpleButton();
			this.cmdRozwin = new DevExpress.XtraEditors.SimpleButton();
			this.groupStruktura = new System.Windows.Forms.GroupBox();
			this.cmdDrukuj = new DevExpress.XtraEditors.SimpleButton();
			this.groupBoxOperacje = new System.Windows.Forms.GroupBox();
			this.simpleButtonListaOperacji = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonPoprawOperacje = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonUsunOperacje = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonDodajOperacje = new DevExpress.XtraEditors.SimpleButton();
			this.checkEditIloscWProcentach = new DevExpress.XtraEditors.CheckEdit();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
			this.layoutControlGroupStruktura = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.formLay1 = new Alrizo.Baza.Controls.FormLay();
			((System.ComponentModel.ISupportInitialize)(this.xpCollectionOperacjeWariantu)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.iElementStrukturyBindingSource)).BeginInit();
			this.groupBoxWarianty.SuspendLayout();
			this.groupBoxSkladniki.SuspendLayout();
			this.groupStruktura.SuspendLayout();
			this.groupBoxOperacje.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditIloscWProcentach.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupStruktura)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// xpCollectionOperacjeWariantu
			// 
			this.xpCollectionOperacjeWariantu.LoadingEnabled = false;
			this.xpCollectionOperacjeWariantu.ObjectType = typeof(Alrizo.Baza.Tabele.Operacje.OperacjaWariantu);
			this.xpCollectionOperacjeWariantu.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpCollectionOperacjeWariantu_ResolveSession);
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.Location = new System.Drawing.Point(828, 728);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(75, 25);
			this.btnExit.TabIndex = 8;
			this.btnExit.Text = "&Wyjdź";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.lblProdukt);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox1.Location = new System.Drawing.Point(8, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(587, 43);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Produkt :";
			// 
			// lblProdukt
			// 
			this.lblProdukt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblProdukt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblProdukt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblProdukt.Location = new System.Drawing.Point(8, 17);
			this.lblProdukt.Name = "lblProdukt";
			this.lblProdukt.Size = new System.Drawing.Size(563, 17);
			this.lblProdukt.TabIndex = 0;
			this.lblProdukt.Text = "Nazwa produktu";
			// 
			// treeList
			// 
			this.treeList.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
			this.colKod,
			this.colNazwa,
			this.colWariant,
			this.colJednostka,
			this.colIlosc,
			this.collOpis,
			this.collUwagi,
			this.collCena,
			this.collWartosc,
			this.colKolejnosc,
			this.colKosztPracy,
			this.colKosztyRazem,
			this.colCzasPracy,
			this.colIloscWProcentach,
			this.colNazwaSkladnika,
			this.colWariantDomyslny,
			this.colUsuniety,
			this.treeListColumnGrupa,
			this.treeListColumnGrupaProduktowNazwa,
			this.treeListColumnGrupaProduktowSymbol});
			this.treeList.CustomizationFormBounds = new System.Drawing.Rectangle(800, 410, 208, 170);
			this.treeList.DataSource = this.iElementStrukturyBindingSource;
			this.treeList.KeyFieldName = "Id";
			this.treeList.Location = new System.Drawing.Point(24, 46);
			this.treeList.Name = "treeList";
			this.treeList.OptionsBehavior.Editable = false;
			this.treeList.OptionsBehavior.PopulateServiceColumns = true;
			this.treeList.OptionsPrint.PrintHorzLines = false;
			this.treeList.OptionsPrint.PrintRowFooterSummary = true;
			this.treeList.OptionsPrint.PrintVertLines = false;
			this.treeList.OptionsView.ShowHorzLines = false;
			this.treeList.OptionsView.ShowIndentAsRowStyle = true;
			this.treeList.OptionsView.ShowIndicator = false;
			this.treeList.OptionsView.ShowPreview = true;
			this.treeList.OptionsView.ShowRowFooterSummary = true;
			this.treeList.OptionsView.ShowSummaryFooter = true;
			this.treeList.OptionsView.ShowVertLines = false;
			this.treeList.ParentFieldName = "ParentId";
			this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemTextEdit,
			this.repositoryItemCheckEdit1});
			this.treeList.Size = new System.Drawing.Size(713, 627);
			this.treeList.TabIndex = 2;
			this.treeList.GetNodeDisplayValue += new DevExpress.XtraTreeList.GetNodeDisplayValueEventHandler(this.treeList_GetNodeDisplayValue);
			this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged_1);
			this.treeList.CustomDrawRowFooterCell += new DevExpress.XtraTreeList.CustomDrawRowFooterCellEventHandler(this.treeList_CustomDrawRowFooterCell);
			// 
			// colKod
			// 
			this.colKod.Caption = "Kod";
			this.colKod.FieldName = "Kod";
			this.colKod.Name = "colKod";
			this.colKod.OptionsColumn.AllowEdit = false;
			this.colKod.OptionsColumn.AllowFocus = false;
			this.colKod.OptionsColumn.ReadOnly = true;
			this.colKod.Visible = true;
			this.colKod.VisibleIndex = 0;
			this.colKod.Width = 130;
			// 
			// colNazwa
			// 
			this.colNazwa.Caption = "Nazwa";
			this.colNazwa.FieldName = "Nazwa";
			this.colNazwa.Name = "colNazwa";
			this.colNazwa.OptionsColumn.AllowEdit = false;
			this.colNazwa.OptionsColumn.AllowFocus = false;
			this.colNazwa.OptionsColumn.ReadOnly = true;
			this.colNazwa.Visible = true;
			this.colNazwa.VisibleIndex = 1;
			this.colNazwa.Width = 151;
			// 
			// colWariant
			// 
			this.colWariant.Caption = "Wariant";
			this.colWariant.FieldName = "NazwaWariantu";
			this.colWariant.Name = "colWariant";
			this.colWariant.OptionsColumn.AllowEdit = false;
			this.colWariant.OptionsColumn.AllowFocus = false;
			this.colWariant.OptionsColumn.ReadOnly = true;
			this.colWariant.Visible = true;
			this.colWariant.VisibleIndex = 2;
			this.colWariant.Width = 74;
			// 
			// colJednostka
			// 
			this.colJednostka.Caption = "Jm";
			this.colJednostka.FieldName = "Jednostka";
			this.colJednostka.Name = "colJednostka";
			this.colJednostka.OptionsColumn.AllowEdit = false;
			this.colJednostka.OptionsColumn.AllowFocus = false;
			this.colJednostka.OptionsColumn.ReadOnly = true;
			this.colJednostka.Visible = true;
			this.colJednostka.VisibleIndex = 4;
			this.colJednostka.Width = 35;
			// 
			// colIlosc
			// 
			this.colIlosc.Caption = "Ilość brutto";
			this.colIlosc.FieldName = "Ilosc";
			this.colIlosc.Format.FormatString = "n6";
			this.colIlosc.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colIlosc.Name = "colIlosc";
			this.colIlosc.OptionsColumn.AllowEdit = false;
			this.colIlosc.OptionsColumn.AllowFocus = false;
			this.colIlosc.OptionsColumn.ReadOnly = true;
			this.colIlosc.Visible = true;
			this.colIlosc.VisibleIndex = 3;
			this.colIlosc.Width = 74;
			// 
			// collOpis
			// 
			this.collOpis.Caption = "Opis";
			this.collOpis.FieldName = "Opis";
			this.collOpis.Name = "collOpis";
			this.collOpis.OptionsColumn.AllowEdit = false;
			this.collOpis.OptionsColumn.AllowFocus = false;
			this.collOpis.OptionsColumn.ReadOnly = true;
			// 
			// collUwagi
			// 
			this.collUwagi.Caption = "Uwagi";
			this.collUwagi.FieldName = "Uwagi";
			this.collUwagi.Name = "collUwagi";
			this.collUwagi.OptionsColumn.AllowEdit = false;
			this.collUwagi.OptionsColumn.AllowFocus = false;
			this.collUwagi.OptionsColumn.ReadOnly = true;
			// 
			// collCena
			// 
			this.collCena.Caption = "Cena";
			this.collCena.ColumnEdit = this.repositoryItemTextEdit;
			this.collCena.FieldName = "Cena";
			this.collCena.Format.FormatString = "c4";
			this.collCena.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.collCena.Name = "collCena";
			this.collCena.OptionsColumn.AllowEdit = false;
			this.collCena.OptionsColumn.AllowFocus = false;
			this.collCena.OptionsColumn.ReadOnly = true;
			this.collCena.Tag = new decimal(new int[] { 0, 0, 0, 0 });
			this.collCena.Visible = true;
			this.collCena.VisibleIndex = 5;
			this.collCena.Width = 53;
			// 
			// repositoryItemTextEdit
			// 
			this.repositoryItemTextEdit.AutoHeight = false;
			this.repositoryItemTextEdit.DisplayFormat.FormatString = "c4";
			this.repositoryItemTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemTextEdit.EditFormat.FormatString = "c4";
			this.repositoryItemTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.repositoryItemTextEdit.Name = "repositoryItemTextEdit";
			// 
			// collWartosc
			// 
			this.collWartosc.AllNodesSummary = true;
			this.collWartosc.Caption = "Wartość";
			this.collWartosc.ColumnEdit = this.repositoryItemTextEdit;
			this.collWartosc.FieldName = "Wartosc";
			this.collWartosc.Format.FormatString = "c4";
			this.collWartosc.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.collWartosc.Name = "collWartosc";
			this.collWartosc.OptionsColumn.AllowEdit = false;
			this.collWartosc.OptionsColumn.AllowFocus = false;
			this.collWartosc.OptionsColumn.ReadOnly = true;
			this.collWartosc.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.Sum;
			this.collWartosc.RowFooterSummaryStrFormat = "{0:c4}";
			this.collWartosc.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.Sum;
			this.collWartosc.SummaryFooterStrFormat = "{0:c4}";
			this.collWartosc.Tag = new decimal(new int[] { 0, 0, 0, 0 });
			this.collWartosc.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
			this.collWartosc.Visible = true;
			this.collWartosc.VisibleIndex = 6;
			this.collWartosc.Width = 78;
			// 
			// colKolejnosc
			// 
			this.colKolejnosc.Caption = "Kolejność";
			this.colKolejnosc.FieldName = "Kolejnosc";
			this.colKolejnosc.Name = "colKolejnosc";
			this.colKolejnosc.OptionsColumn.AllowEdit = false;
			this.colKolejnosc.OptionsColumn.AllowFocus = false;
			this.colKolejnosc.OptionsColumn.ReadOnly = true;
			this.colKolejnosc.Visible = true;
			this.colKolejnosc.VisibleIndex = 7;
			this.colKolejnosc.Width = 61;
			// 
			// colKosztPracy
			// 
			this.colKosztPracy.AllNodesSummary = true;
			this.colKosztPracy.Caption = "Koszt pracy";
			this.colKosztPracy.FieldName = "KosztPracy";
			this.colKosztPracy.Name = "colKosztPracy";
			this.colKosztPracy.OptionsColumn.AllowEdit = false;
			this.colKosztPracy.OptionsColumn.AllowFocus = false;
			this.colKosztPracy.OptionsColumn.ReadOnly = true;
			this.colKosztPracy.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.Sum;
			this.colKosztPracy.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
			this.colKosztPracy.Visible = true;
			this.colKosztPracy.VisibleIndex = 8;
			// 
			// colKosztyRazem
			// 
			this.colKosztyRazem.AllNodesSummary = true;
			this.colKosztyRazem.Caption = "Koszty razem";
			this.colKosztyRazem.Name = "colKosztyRazem";
			this.colKosztyRazem.OptionsColumn.AllowEdit = false;
			this.colKosztyRazem.OptionsColumn.AllowFocus = false;
			this.colKosztyRazem.OptionsColumn.ReadOnly = true;
			this.colKosztyRazem.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.Sum;
			this.colKosztyRazem.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Decimal;
			this.colKosztyRazem.Visible = true;
			this.colKosztyRazem.VisibleIndex = 9;
			// 
			// colCzasPracy
			// 
			this.colCzasPracy.Caption = "Czas pracy";
			this.colCzasPracy.FieldName = "CzasPracy";
			this.colCzasPracy.Name = "colCzasPracy";
			// 
			// colIloscWProcentach
			// 
			this.colIloscWProcentach.Caption = "Procenty";
			this.colIloscWProcentach.FieldName = "IloscWProcentach";
			this.colIloscWProcentach.Name = "colIloscWProcentach";
			// 
			// colNazwaSkladnika
			// 
			this.colNazwaSkladnika.FieldName = "NazwaSkladnika";
			this.colNazwaSkladnika.Name = "colNazwaSkladnika";
			this.colNazwaSkladnika.OptionsColumn.AllowEdit = false;
			this.colNazwaSkladnika.OptionsColumn.ReadOnly = true;
			// 
			// colWariantDomyslny
			// 
			this.colWariantDomyslny.ColumnEdit = this.repositoryItemCheckEdit1;
			this.colWariantDomyslny.FieldName = "WariantDomyslny";
			this.colWariantDomyslny.Name = "colWariantDomyslny";
			this.colWariantDomyslny.OptionsColumn.AllowEdit = false;
			this.colWariantDomyslny.OptionsColumn.ReadOnly = true;
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// colUsuniety
			// 
			this.colUsuniety.Caption = "Usunięty";
			this.colUsuniety.FieldName = "Wariant.Usuniety";
			this.colUsuniety.Name = "colUsuniety";
			this.colUsuniety.OptionsColumn.AllowEdit = false;
			this.colUsuniety.OptionsColumn.ReadOnly = true;
			this.colUsuniety.Visible = true;
			this.colUsuniety.VisibleIndex = 10;
			// 
			// treeListColumnGrupa
			// 
			this.treeListColumnGrupa.Caption = "Grupa";
			this.treeListColumnGrupa.FieldName = "Grupa";
			this.treeListColumnGrupa.Name = "treeListColumnGrupa";
			this.treeListColumnGrupa.OptionsColumn.AllowEdit = false;
			this.treeListColumnGrupa.OptionsColumn.ReadOnly = true;
			// 
			// treeListColumnGrupaProduktowNazwa
			// 
			this.treeListColumnGrupaProduktowNazwa.Caption = "Grupa produktów nazwa";
			this.treeListColumnGrupaProduktowNazwa.FieldName = "GrupaProduktowNazwa";
			this.treeListColumnGrupaProduktowNazwa.Name = "treeListColumnGrupaProduktowNazwa";
			this.treeListColumnGrupaProduktowNazwa.OptionsColumn.AllowEdit = false;
			this.treeListColumnGrupaProduktowNazwa.OptionsColumn.ReadOnly = true;
			// 
			// treeListColumnGrupaProduktowSymbol
			// 
			this.treeListColumnGrupaProduktowSymbol.Caption = "Grupa produktów symbol";
			this.treeListColumnGrupaProduktowSymbol.FieldName = "GrupaProduktowSymbol";
			this.treeListColumnGrupaProduktowSymbol.Name = "treeListColumnGrupaProduktowSymbol";
			this.treeListColumnGrupaProduktowSymbol.OptionsColumn.AllowEdit = false;
			this.treeListColumnGrupaProduktowSymbol.OptionsColumn.ReadOnly = true;
			// 
			// iElementStrukturyBindingSource
			// 
			this.iElementStrukturyBindingSource.DataSource = typeof(IElementStruktury);
			// 
			// cmdAddWar
			// 
			this.cmdAddWar.Location = new System.Drawing.Point(12, 18);
			this.cmdAddWar.Name = "cmdAddWar";
			this.cmdAddWar.Size = new System.Drawing.Size(75, 25);
			this.cmdAddWar.TabIndex = 0;
			this.cmdAddWar.Text = "&Dodaj";
			this.cmdAddWar.ToolTip = "Dodaj wariant";
			this.cmdAddWar.Click += new System.EventHandler(this.cmdAddWar_Click);
			// 
			// cmdRemWar
			// 
			this.cmdRemWar.Location = new System.Drawing.Point(12, 81);
			this.cmdRemWar.Name = "cmdRemWar";
			this.cmdRemWar.Size = new System.Drawing.Size(75, 25);
			this.cmdRemWar.TabIndex = 2;
			this.cmdRemWar.Text = "&Usuń";
			this.cmdRemWar.ToolTip = "Usuń wariant";
			this.cmdRemWar.Click += new System.EventHandler(this.cmdRemWar_Click);
			// 
			// groupBoxWarianty
			// 
			this.groupBoxWarianty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxWarianty.Controls.Add(this.buttonSplaszcz);
			this.groupBoxWarianty.Controls.Add(this.buttonZalaczniki);
			this.groupBoxWarianty.Controls.Add(this.cmdImport);
			this.groupBoxWarianty.Controls.Add(this.cmdKopiuj);
			this.groupBoxWarianty.Controls.Add(this.cmdEditWar);
			this.groupBoxWarianty.Controls.Add(this.cmdRemWar);
			this.groupBoxWarianty.Controls.Add(this.cmdAddWar);
			this.groupBoxWarianty.Location = new System.Drawing.Point(817, 99);
			this.groupBoxWarianty.Name = "groupBoxWarianty";
			this.groupBoxWarianty.Size = new System.Drawing.Size(95, 242);
			this.groupBoxWarianty.TabIndex = 4;
			this.groupBoxWarianty.TabStop = false;
			this.groupBoxWarianty.Text = " Warianty ";
			// 
			// buttonSplaszcz
			// 
			this.buttonSplaszcz.Location = new System.Drawing.Point(12, 207);
			this.buttonSplaszcz.Name = "buttonSplaszcz";
			this.buttonSplaszcz.Size = new System.Drawing.Size(75, 25);
			this.buttonSplaszcz.TabIndex = 6;
			this.buttonSplaszcz.Text = "Spłaszcz";
			this.buttonSplaszcz.ToolTip = "Kopiuj wariant";
			this.buttonSplaszcz.Click += new System.EventHandler(this.buttonSplaszcz_Click);
			// 
			// buttonZalaczniki
			// 
			this.buttonZalaczniki.Location = new System.Drawing.Point(12, 176);
			this.buttonZalaczniki.Name = "buttonZalaczniki";
			this.buttonZalaczniki.Size = new System.Drawing.Size(75, 25);
			this.buttonZalaczniki.TabIndex = 5;
			this.buttonZalaczniki.Text = "Załączniki";
			this.buttonZalaczniki.ToolTip = "Import struktury z pliku tekstowego";
			this.buttonZalaczniki.Click += new System.EventHandler(this.buttonZalaczniki_Click);
			// 
			// cmdImport
			// 
			this.cmdImport.Location = new System.Drawing.Point(12, 143);
			this.cmdImport.Name = "cmdImport";
			this.cmdImport.Size = new System.Drawing.Size(75, 25);
			this.cmdImport.TabIndex = 4;
			this.cmdImport.Text = "&Importuj";
			this.cmdImport.ToolTip = "Import struktury z pliku tekstowego";
			this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
			// 
			// cmdKopiuj
			// 
			this.cmdKopiuj.Location = new System.Drawing.Point(12, 112);
			this.cmdKopiuj.Name = "cmdKopiuj";
			this.cmdKopiuj.Size = new System.Drawing.Size(75, 25);
			this.cmdKopiuj.TabIndex = 3;
			this.cmdKopiuj.Text = "&Skopiuj";
			this.cmdKopiuj.ToolTip = "Kopiuj wariant";
			this.cmdKopiuj.Click += new System.EventHandler(this.cmdKopiuj_Click);
			// 
			// cmdEditWar
			// 
			this.cmdEditWar.Location = new System.Drawing.Point(12, 50);
			this.cmdEditWar.Name = "cmdEditWar";
			this.cmdEditWar.Size = new System.Drawing.Size(75, 24);
			this.cmdEditWar.TabIndex = 1;
			this.cmdEditWar.Text = "&Popraw";
			this.cmdEditWar.ToolTip = "Popraw wariant";
			this.cmdEditWar.Click += new System.EventHandler(this.cmdEditWar_Click);
			// 
			// groupBoxSkladniki
			// 
			this.groupBoxSkladniki.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxSkladniki.Controls.Add(this.cmdWydrukOpisow);
			this.groupBoxSkladniki.Controls.Add(this.cmdEditSkl);
			this.groupBoxSkladniki.Controls.Add(this.cmdRemSkl);
			this.groupBoxSkladniki.Controls.Add(this.cmdAddSkl);
			this.groupBoxSkladniki.Location = new System.Drawing.Point(817, 493);
			this.groupBoxSkladniki.Name = "groupBoxSkladniki";
			this.groupBoxSkladniki.Size = new System.Drawing.Size(95, 148);
			this.groupBoxSkladniki.TabIndex = 5;
			this.groupBoxSkladniki.TabStop = false;
			this.groupBoxSkladniki.Text = " Składniki ";
			// 
			// cmdWydrukOpisow
			// 
			this.cmdWydrukOpisow.Location = new System.Drawing.Point(12, 114);
			this.cmdWydrukOpisow.Name = "cmdWydrukOpisow";
			this.cmdWydrukOpisow.Size = new System.Drawing.Size(75, 25);
			this.cmdWydrukOpisow.TabIndex = 3;
			this.cmdWydrukOpisow.Text = "&Drukuj opisy";
			this.cmdWydrukOpisow.ToolTip = "Wydruk opisów";
			this.cmdWydrukOpisow.Click += new System.EventHandler(this.cmdWydrukOpisow_Click);
			// 
			// cmdEditSkl
			// 
			this.cmdEditSkl.Location = new System.Drawing.Point(12, 52);
			this.cmdEditSkl.Name = "cmdEditSkl";
			this.cmdEditSkl.Size = new System.Drawing.Size(75, 24);
			this.cmdEditSkl.TabIndex = 1;
			this.cmdEditSkl.Text = "&Popraw";
			this.cmdEditSkl.ToolTip = "Popraw skłądnik";
			this.cmdEditSkl.Click += new System.EventHandler(this.cmdEditSkl_Click);
			// 
			// cmdRemSkl
			// 
			this.cmdRemSkl.Location = new System.Drawing.Point(12, 83);
			this.cmdRemSkl.Name = "cmdRemSkl";
			this.cmdRemSkl.Size = new System.Drawing.Size(75, 25);
			this.cmdRemSkl.TabIndex = 2;
			this.cmdRemSkl.Text = "&Usuń";
			this.cmdRemSkl.ToolTip = "Usuń składnik";
			this.cmdRemSkl.Click += new System.EventHandler(this.cmdRemSkl_Click);
			// 
			// cmdAddSkl
			// 
			this.cmdAddSkl.Location = new System.Drawing.Point(12, 20);
			this.cmdAddSkl.Name = "cmdAddSkl";
			this.cmdAddSkl.Size = new System.Drawing.Size(75, 25);
			this.cmdAddSkl.TabIndex = 0;
			this.cmdAddSkl.Text = "&Dodaj";
			this.cmdAddSkl.ToolTip = "Dodaj składnik";
			this.cmdAddSkl.Click += new System.EventHandler(this.cmdAddSkl_Click);
			// 
			// cmdDispMat
			// 
			this.cmdDispMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdDispMat.Location = new System.Drawing.Point(828, 68);
			this.cmdDispMat.Name = "cmdDispMat";
			this.cmdDispMat.Size = new System.Drawing.Size(75, 25);
			this.cmdDispMat.TabIndex = 3;
			this.cmdDispMat.Text = "&Materiały";
			this.cmdDispMat.ToolTip = "Pokaż materiały";
			this.cmdDispMat.Click += new System.EventHandler(this.cmdDispMat_Click);
			// 
			// cmdZwin
			// 
			this.cmdZwin.Appearance.Font = new System.Drawing.Font("Arial", 13F);
			this.cmdZwin.Appearance.Options.UseFont = true;
			this.cmdZwin.Location = new System.Drawing.Point(63, 17);
			this.cmdZwin.Name = "cmdZwin";
			this.cmdZwin.Size = new System.Drawing.Size(24, 26);
			this.cmdZwin.TabIndex = 1;
			this.cmdZwin.Text = "-";
			this.cmdZwin.ToolTip = "Zwiń strukturę";
			this.cmdZwin.Click += new System.EventHandler(this.cmdZwin_Click);
			// 
			// cmdRozwin
			// 
			this.cmdRozwin.Appearance.Font = new System.Drawing.Font("Arial", 13F);
			this.cmdRozwin.Appearance.Options.UseFont = true;
			this.cmdRozwin.Location = new System.Drawing.Point(12, 17);
			this.cmdRozwin.Name = "cmdRozwin";
			this.cmdRozwin.Size = new System.Drawing.Size(24, 26);
			this.cmdRozwin.TabIndex = 0;
			this.cmdRozwin.Text = "+";
			this.cmdRozwin.ToolTip = "Rozwiń strukturę";
			this.cmdRozwin.Click += new System.EventHandler(this.cmdRozwin_Click);
			// 
			// groupStruktura
			// 
			this.groupStruktura.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupStruktura.Controls.Add(this.cmdDrukuj);
			this.groupStruktura.Controls.Add(this.cmdRozwin);
			this.groupStruktura.Controls.Add(this.cmdZwin);
			this.groupStruktura.Location = new System.Drawing.Point(817, 642);
			this.groupStruktura.Name = "groupStruktura";
			this.groupStruktura.Size = new System.Drawing.Size(95, 82);
			this.groupStruktura.TabIndex = 6;
			this.groupStruktura.TabStop = false;
			this.groupStruktura.Text = " Struktura";
			// 
			// cmdDrukuj
			// 
			this.cmdDrukuj.Location = new System.Drawing.Point(12, 50);
			this.cmdDrukuj.Name = "cmdDrukuj";
			this.cmdDrukuj.Size = new System.Drawing.Size(75, 24);
			this.cmdDrukuj.TabIndex = 7;
			this.cmdDrukuj.Text = "&Drukuj";
			this.cmdDrukuj.ToolTip = "Wydruk struktury";
			this.cmdDrukuj.Click += new System.EventHandler(this.cmdDrukuj_Click);
			// 
			// groupBoxOperacje
			// 
			this.groupBoxOperacje.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxOperacje.Controls.Add(this.simpleButtonListaOperacji);
			this.groupBoxOperacje.Controls.Add(this.simpleButtonPoprawOperacje);
			this.groupBoxOperacje.Controls.Add(this.simpleButtonUsunOperacje);
			this.groupBoxOperacje.Controls.Add(this.simpleButtonDodajOperacje);
			this.groupBoxOperacje.Location = new System.Drawing.Point(817, 347);
			this.groupBoxOperacje.Name = "groupBoxOperacje";
			this.groupBoxOperacje.Size = new System.Drawing.Size(95, 146);
			this.groupBoxOperacje.TabIndex = 10;
			this.groupBoxOperacje.TabStop = false;
			this.groupBoxOperacje.Text = "Operacje";
			// 
			// simpleButtonListaOperacji
			// 
			this.simpleButtonListaOperacji.Location = new System.Drawing.Point(12, 113);
			this.simpleButtonListaOperacji.Name = "simpleButtonListaOperacji";
			this.simpleButtonListaOperacji.Size = new System.Drawing.Size(75, 25);
			this.simpleButtonListaOperacji.TabIndex = 3;
			this.simpleButtonListaOperacji.Text = "Lista";
			this.simpleButtonListaOperacji.ToolTip = "Dodaj składnik";
			this.simpleButtonListaOperacji.Click += new System.EventHandler(this.simpleButtonListaOperacji_Click);
			// 
			// simpleButtonPoprawOperacje
			// 
			this.simpleButtonPoprawOperacje.Location = new System.Drawing.Point(12, 52);
			this.simpleButtonPoprawOperacje.Name = "simpleButtonPoprawOperacje";
			this.simpleButtonPoprawOperacje.Size = new System.Drawing.Size(75, 24);
			this.simpleButtonPoprawOperacje.TabIndex = 1;
			this.simpleButtonPoprawOperacje.Text = "&Popraw";
			this.simpleButtonPoprawOperacje.ToolTip = "Popraw skłądnik";
			this.simpleButtonPoprawOperacje.Click += new System.EventHandler(this.simpleButtonPoprawOperacje_Click);
			// 
			// simpleButtonUsunOperacje
			// 
			this.simpleButtonUsunOperacje.Location = new System.Drawing.Point(12, 83);
			this.simpleButtonUsunOperacje.Name = "simpleButtonUsunOperacje";
			this.simpleButtonUsunOperacje.Size = new System.Drawing.Size(75, 25);
			this.simpleButtonUsunOperacje.TabIndex = 2;
			this.simpleButtonUsunOperacje.Text = "&Usuń";
			this.simpleButtonUsunOperacje.ToolTip = "Usuń składnik";
			this.simpleButtonUsunOperacje.Click += new System.EventHandler(this.cmdRemSkl_Click);
			// 
			// simpleButtonDodajOperacje
			// 
			this.simpleButtonDodajOperacje.Location = new System.Drawing.Point(12, 20);
			this.simpleButtonDodajOperacje.Name = "simpleButtonDodajOperacje";
			this.simpleButtonDodajOperacje.Size = new System.Drawing.Size(75, 25);
			this.simpleButtonDodajOperacje.TabIndex = 0;
			this.simpleButtonDodajOperacje.Text = "&Dodaj";
			this.simpleButtonDodajOperacje.ToolTip = "Dodaj składnik";
			this.simpleButtonDodajOperacje.Click += new System.EventHandler(this.simpleButtonDodajOperacje_Click);
			// 
			// checkEditIloscWProcentach
			// 
			this.checkEditIloscWProcentach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkEditIloscWProcentach.Location = new System.Drawing.Point(785, 12);
			this.checkEditIloscWProcentach.Name = "checkEditIloscWProcentach";
			this.checkEditIloscWProcentach.Properties.Caption = "Ilości w procentach";
			this.checkEditIloscWProcentach.Size = new System.Drawing.Size(127, 19);
			this.checkEditIloscWProcentach.TabIndex = 11;
			// 
			// layoutControl1
			// 
			this.layoutControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.layoutControl1.Controls.Add(this.treeList);
			this.layoutControl1.Location = new System.Drawing.Point(16, 68);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2191, 639, 830, 971);
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(761, 697);
			this.layoutControl1.TabIndex = 12;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.tabbedControlGroup1});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new System.Drawing.Size(761, 697);
			this.layoutControlGroup1.Text = "layoutControlGroup1";
			this.layoutControlGroup1.TextVisible = false;
			// 
			// tabbedControlGroup1
			// 
			this.tabbedControlGroup1.CustomizationFormText = "tabbedControlGroup1";
			this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.tabbedControlGroup1.Name = "tabbedControlGroup1";
			this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroupStruktura;
			this.tabbedControlGroup1.SelectedTabPageIndex = 0;
			this.tabbedControlGroup1.Size = new System.Drawing.Size(741, 677);
			this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlGroupStruktura});
			this.tabbedControlGroup1.Text = "tabbedControlGroup1";
			// 
			// layoutControlGroupStruktura
			// 
			this.layoutControlGroupStruktura.CustomizationFormText = "Struktura";
			this.layoutControlGroupStruktura.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1});
			this.layoutControlGroupStruktura.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroupStruktura.Name = "layoutControlGroupStruktura";
			this.layoutControlGroupStruktura.Size = new System.Drawing.Size(717, 631);
			this.layoutControlGroupStruktura.Text = "Struktura";
			this.layoutControlGroupStruktura.Shown += new System.EventHandler(this.layoutControlGroupStruktura_Shown);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.treeList;
			this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.MinSize = new System.Drawing.Size(104, 24);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(717, 631);
			this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.Text = "layoutControlItem1";
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextToControlDistance = 0;
			this.layoutControlItem1.TextVisible = false;
			// 
			// formLay1
			// 
			this.formLay1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.formLay1.AutoSize = true;
			this.formLay1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.formLay1.LayName = "StruProdNew";
			this.formLay1.Layout1 = null;
			this.formLay1.Location = new System.Drawing.Point(634, 12);
			this.formLay1.Name = "formLay1";
			this.formLay1.SaveDetailViews = true;
			this.formLay1.Size = new System.Drawing.Size(143, 29);
			this.formLay1.TabIndex = 13;
			this.formLay1.Tree = this.treeList;
			this.formLay1.View = null;
			this.formLay1.wybranaKolumnaTree = this.colUsuniety;
			// 
			// StrukturaProduktuNewView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(918, 772);
			this.Controls.Add(this.formLay1);
			this.Controls.Add(this.layoutControl1);
			this.Controls.Add(this.checkEditIloscWProcentach);
			this.Controls.Add(this.groupBoxOperacje);
			this.Controls.Add(this.groupStruktura);
			this.Controls.Add(this.cmdDispMat);
			this.Controls.Add(this.groupBoxSkladniki);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.groupBoxWarianty);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(650, 538);
			this.Name = "StrukturaProduktuNewView";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Struktura składnika";
			this.Activated += new System.EventHandler(this.Form_Activated);
			this.Load += new System.EventHandler(this.StrukturaProduktu_Load);
			this.Shown += new System.EventHandler(this.StrukturaProduktu_Shown);
			((System.ComponentModel.ISupportInitialize)(this.xpCollectionOperacjeWariantu)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.iElementStrukturyBindingSource)).EndInit();
			this.groupBoxWarianty.ResumeLayout(false);
			this.groupBoxSkladniki.ResumeLayout(false);
			this.groupStruktura.ResumeLayout(false);
			this.groupBoxOperacje.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditIloscWProcentach.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupStruktura)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        /// <summary>
        /// Carries data between the new-variant dialog and AddNewWar. editNewWariant fills only
        /// Nazwa, and AddNewWar stores the created XPO object in NowyWariant.
        /// </summary>
        protected class Wariant
        {
           public string Nazwa { get; set; }
           public Baza.Tabele.XpoWarianty NowyWariant { get; set; }
           public decimal WielkoscPartii { get; set; }
           public bool DomyslnyWariant { get; set; }
        }
    }
}
