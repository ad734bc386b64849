/*
 * A dialog for covering a production order's component shortages with quantities taken from MM
 * document positions that belong to other production orders. The constructor wraps each shortage,
 * loads matching positions and binds three grids: shortages, available positions and chosen
 * positions. DodajPozycje and UsunPozycje move a position between the available and chosen lists
 * and keep each shortage's WybranePozycje in step. Wygeneruj splits each shortage across its
 * chosen positions. It lowers the source orders' contents by those amounts and sends the summed
 * amounts for this order through ZleceniaProdukcyjneSerwis.PutRez, separately for types "M" and
 * "P".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppTools;
using DevExpress.XtraEditors;
using Alrizo.Baza.Modele.Towary;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Dokumenty;
using Alrizo.Types;
using Session = DevExpress.Xpo.Session;

namespace Alrizo.Baza.Forms
{
	public class UzupelnianieBrakowRezerwacjamiZlecenView : XtraForm
	{
		/// <summary>
		/// Positions still available to pick. The grid is bound to this plain list, so every change
		/// is followed by RefreshDataSource.
		/// </summary>
		private List<PozycjaDokumentu> pozycjeDokumentow = new List<PozycjaDokumentu>();
		private List<BrakStanSkladnika> skladniki = new List<BrakStanSkladnika>();
		/// <summary>
		/// Shortage–position pairs the user has chosen; Wygeneruj reads only this list and each
		/// shortage's WybranePozycje.
		/// </summary>
		private List<BrakPozycjaDokumentu> wybranePozycjeBraki = new List<BrakPozycjaDokumentu>();
		private XpoZleceniaProdukcyjne _zlecenieProdukcyjne;
		private const int maksymalnaIloscPerPozycje = 30;
		/// <summary>
		/// Returns the list the shortage grid is bound to; assigning a new list does not rebind the
		/// grid, but Wygeneruj will iterate the new one.
		/// </summary>
		public List<BrakStanSkladnika> Skladniki
		{
			get => skladniki;
			set => skladniki = value;
		}

		/// <summary>
		/// Null when no row is focused in the chosen grid.
		/// </summary>
		private BrakPozycjaDokumentu WybranaBrakPozycjaDokumentu => gridViewWybranePozycje.GetFocusedRow() as BrakPozycjaDokumentu;
		private PozycjaDokumentu WybranaPozycja => gridViewPozycjeRezerwacji.GetFocusedRow() as PozycjaDokumentu;
		/// <summary>
		/// The constructor already used this order to exclude its own documents, so changing it
		/// later affects only where Wygeneruj writes.
		/// </summary>
		public XpoZleceniaProdukcyjne ZlecenieProdukcyjne
		{
			get => _zlecenieProdukcyjne;
			set => _zlecenieProdukcyjne = value;
		}
		
		public UzupelnianieBrakowRezerwacjamiZlecenView(List<StanSkladnikaRozszerzony> braki, Session sesja, XpoZleceniaProdukcyjne zlecenieProdukcyjne)
		{
			_zlecenieProdukcyjne = zlecenieProdukcyjne;
			InitializeComponent();
			// Overrides the Font scaling mode that InitializeComponent sets.
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			foreach (var b in braki)
			{
				skladniki.Add(new BrakStanSkladnika() {StanSkladnika = b});
			}
			var idTowarow = braki.Select(b => b.IdTowaruWSystemiMagazynowym);
			// Candidates: positive-quantity positions on MM documents tied to some production
			// order other than this one, for any goods id among the shortages.
			var pozycje = new DevExpress.Xpo.XPQuery<PozycjaDokumentu>(sesja)
				.Where(pozycja => pozycja.Dokument.ZlecProd != null && pozycja.Dokument.ZlecProd != _zlecenieProdukcyjne && pozycja.Ilosc > 0 && (int)pozycja.Dokument.Typ == (int)TypDokumentu.MM && idTowarow.Contains(pozycja.Towar.TowId));
			// The query matches goods ids only, so warehouse matching is done in memory. A
			// shortage for goods 5 in warehouse 2 keeps a goods-5 position in warehouse 2 and
			// drops one in warehouse 3.
			pozycjeDokumentow.AddRange(pozycje.ToList().Where(pozycja => braki.Exists(rozszerzony => rozszerzony.IdTowaruWSystemiMagazynowym == pozycja.Towar.TowId && rozszerzony.MagazynTowaru == pozycja.Dokument.IdMagazynu)));
			
			
			// Replaces the designer's binding sources with the working lists.
			gridControlBraki.DataSource = skladniki;
			gridControlPozycjeRezerwacji.DataSource = pozycjeDokumentow;
			gridControlWybranePozycje.DataSource = wybranePozycjeBraki;
		}

		public void DodajPozycje()
		{
			if(WybranaPozycja!=null)
			{
				// Takes the first shortage with the same goods and warehouse; if there is none,
				// nothing happens and no message is shown.
				var brak = skladniki.Where(s => s.StanSkladnika.IdTowaruWSystemiMagazynowym == WybranaPozycja.Towar.TowId && s.StanSkladnika.MagazynTowaru == WybranaPozycja.Dokument.IdMagazynu).FirstOrDefault();
				if(brak!=null)
				{
					if (brak.Pozostalo > 0)
					{
						var pozycjaBrak = new BrakPozycjaDokumentu();
						pozycjaBrak.Pozycja = WybranaPozycja;
						pozycjaBrak.Brak = brak;
						// Both lists are updated together so UsunPozycje can undo the pairing from
						// either side.
						brak.WybranePozycje.Add(pozycjaBrak);
						wybranePozycjeBraki.Add(pozycjaBrak);
						// Removing the position from the available list prevents it being chosen
						// twice.
						pozycjeDokumentow.Remove(WybranaPozycja);
						gridControlBraki.RefreshDataSource();
						gridControlPozycjeRezerwacji.RefreshDataSource();
						gridControlWybranePozycje.RefreshDataSource();
					}
					else
					{
						MyMsgBox.Mess("Jest już wystarczająco składnika");
					}
				}
			}
			else
			{
				MyMsgBox.Mess("Proszę wybrać pozycję");
			}
		}

		public void UsunPozycje()
		{
			if(WybranaBrakPozycjaDokumentu!=null)
			{
				var wybrana = WybranaBrakPozycjaDokumentu;
				wybrana.Brak.WybranePozycje.Remove(wybrana);
				wybranePozycjeBraki.Remove(wybrana);
				// The returned position is appended at the end of the available list, not restored
				// to its old place.
				pozycjeDokumentow.Add(wybrana.Pozycja);
				gridControlBraki.RefreshDataSource();
				gridControlPozycjeRezerwacji.RefreshDataSource();
				gridControlWybranePozycje.RefreshDataSource();
			}
			else
			{
				MyMsgBox.Mess("Proszę wybrać pozycję");
			}
		}

		public void Wygeneruj()
		{
			foreach(var stan in skladniki)
			{
				// Quantity to cover, floored at zero. It is handed out greedily in WybranePozycje
				// order, each position capped at its own Ilosc. Example: Braki 10, Pozostalo 0,
				// positions of 6 and 8 receive 6 and 4. Once the remainder reaches zero, the loop
				// breaks and later positions are not assigned.
				var roznica = Math.Max(stan.StanSkladnika.Braki - stan.Pozostalo, 0);
				foreach(var pozycja in stan.WybranePozycje)
				{
					if (roznica <= 0) break;
					if (roznica > pozycja.Pozycja.Ilosc)
					{
						pozycja.Roznica = pozycja.Pozycja.Ilosc;
					}
					else
					{
						pozycja.Roznica = roznica;
					}
					roznica -= pozycja.Roznica;
				}
			}

			// Distinct source documents, so each is rewritten once even when several chosen
			// positions come from it.
			var dokumenty = new List<XpoDokumenty>();
			foreach(var pozycja in wybranePozycjeBraki)
			{
				if (!dokumenty.Contains(pozycja.Pozycja.Dokument))
					dokumenty.Add(pozycja.Pozycja.Dokument);
			}

			foreach(var dokument in dokumenty)
			{
				var zawartoscDokumentu = dokument.ZwrocZawartoscDokumentu();
				for (var i = 0; i < zawartoscDokumentu.Count; i++)
				{
					var poz = zawartoscDokumentu[i];
					// Lines are matched to chosen positions by IdPozycji and reduced by the amount
					// taken; unmatched lines are sent back unchanged.
					var pozycjaWybrana = wybranePozycjeBraki.Where(w => w.Pozycja.IdPozycji == poz.IdPozycji).FirstOrDefault();
					if (pozycjaWybrana != null)
					{
						poz.Ilosc -=  pozycjaWybrana.Roznica;
						zawartoscDokumentu[i] = poz;
					}
				}
				// Contents go back split by Typ; lines whose Typ is neither "M" nor "P" are not
				// sent.
				ZleceniaProdukcyjneSerwis.PutRez("M", dokument.ZlecProd, false, zawartoscDokumentu.Where(dok => dok.Typ == "M").ToArray());
				ZleceniaProdukcyjneSerwis.PutRez("P", dokument.ZlecProd, false, zawartoscDokumentu.Where(dok => dok.Typ == "P").ToArray());
			}

			// One entry per shortage. The first chosen position supplies the line taken from
			// ZwrocPozycjeDokumentu with its own Roznica as quantity, and later ones add theirs.
			// With the 6 and 4 above, the line sent for this order carries 10.
			var pozycje = new Dictionary<BrakStanSkladnika, ZawDok>();
			foreach(var pozycja in wybranePozycjeBraki)
			{
				if (!pozycje.ContainsKey(pozycja.Brak))
				{
					var poz = pozycja.Pozycja.ZwrocPozycjeDokumentu();
					poz.Ilosc = pozycja.Roznica;
					pozycje.Add(pozycja.Brak, poz);
				}
				else
				{
					var poz = pozycje[pozycja.Brak];
					poz.Ilosc += pozycja.Roznica;
					pozycje[pozycja.Brak] = poz;
				}
			}
			
			ZleceniaProdukcyjneSerwis.PutRez("M", _zlecenieProdukcyjne, false, pozycje.Values.ToList().Where(dok => dok.Typ == "M").ToArray());
			ZleceniaProdukcyjneSerwis.PutRez("P", _zlecenieProdukcyjne, false, pozycje.Values.ToList().Where(dok => dok.Typ == "P").ToArray());
		}

		/// <summary>
		/// The button carries DialogResult.OK, so a modally shown form closes once this handler
		/// returns.
		/// </summary>
		private void simpleButtonGeneruj_Click(object sender, EventArgs e)
		{
			Wygeneruj();
		}

		private void simpleButtonDodaj_Click(object sender, EventArgs e)
		{
			DodajPozycje();
		}

		private void simpleButtonUsun_Click(object sender, EventArgs e)
		{
			UsunPozycje();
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
		/// The binding sources are typed by item class only to define grid columns; the constructor
		/// later replaces each grid's DataSource with a list.
		/// </summary>
		private void InitializeComponent()
		{
			layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			simpleButtonAnuluj = new SimpleButton();
			simpleButtonGeneruj = new SimpleButton();
			simpleButtonDodaj = new SimpleButton();
			simpleButtonUsun = new SimpleButton();
			gridControlBraki = new DevExpress.XtraGrid.GridControl();
			brakStanSkladnikaBindingSource = new System.Windows.Forms.BindingSource();
			gridViewBraki = new DevExpress.XtraGrid.Views.Grid.GridView();
			colPozostalo = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnStanNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnStanKod = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnStanIdMagazynu = new DevExpress.XtraGrid.Columns.GridColumn();
			gridControlWybranePozycje = new DevExpress.XtraGrid.GridControl();
			brakPozycjaDokumentuBindingSource = new System.Windows.Forms.BindingSource();
			gridViewWybranePozycje = new DevExpress.XtraGrid.Views.Grid.GridView();
			colKolejnosc = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnDokumentZlecProdPelnyNumer2 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnIlosc2 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnIdMagazynu2 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnNazwa2 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnKod2 = new DevExpress.XtraGrid.Columns.GridColumn();
			gridControlPozycjeRezerwacji = new DevExpress.XtraGrid.GridControl();
			pozycjaDokumentuBindingSource = new System.Windows.Forms.BindingSource();
			gridViewPozycjeRezerwacji = new DevExpress.XtraGrid.Views.Grid.GridView();
			gridColumnIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnTowarNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnTowarKod = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnIdMagazynu = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnOpis = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnDokumentZlecProdPelnyNumer = new DevExpress.XtraGrid.Columns.GridColumn();
			layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItemBraki = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItemWybranePozycje = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItemPozycjeRezerwacji = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
			gridColumnTypStanSkladnika = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
			layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridControlBraki).BeginInit();
			((System.ComponentModel.ISupportInitialize)brakStanSkladnikaBindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewBraki).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridControlWybranePozycje).BeginInit();
			((System.ComponentModel.ISupportInitialize)brakPozycjaDokumentuBindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewWybranePozycje).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridControlPozycjeRezerwacji).BeginInit();
			((System.ComponentModel.ISupportInitialize)pozycjaDokumentuBindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewPozycjeRezerwacji).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItemBraki).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItemWybranePozycje).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItemPozycjeRezerwacji).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
			((System.ComponentModel.ISupportInitialize)splitterItem1).BeginInit();
			SuspendLayout();
			// 
			// layoutControl1
			// 
			layoutControl1.Controls.Add(simpleButtonAnuluj);
			layoutControl1.Controls.Add(simpleButtonGeneruj);
			layoutControl1.Controls.Add(simpleButtonDodaj);
			layoutControl1.Controls.Add(simpleButtonUsun);
			layoutControl1.Controls.Add(gridControlBraki);
			layoutControl1.Controls.Add(gridControlWybranePozycje);
			layoutControl1.Controls.Add(gridControlPozycjeRezerwacji);
			layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			layoutControl1.Location = new System.Drawing.Point(0, 0);
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1339, 272, 250, 350);
			layoutControl1.Root = layoutControlGroup1;
			layoutControl1.Size = new System.Drawing.Size(1100, 384);
			layoutControl1.TabIndex = 0;
			layoutControl1.Text = "layoutControl1";
			// 
			// simpleButtonAnuluj
			// 
			simpleButtonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			simpleButtonAnuluj.Location = new System.Drawing.Point(699, 338);
			simpleButtonAnuluj.Name = "simpleButtonAnuluj";
			simpleButtonAnuluj.Size = new System.Drawing.Size(41, 22);
			simpleButtonAnuluj.StyleController = layoutControl1;
			simpleButtonAnuluj.TabIndex = 10;
			simpleButtonAnuluj.Text = "Anuluj";
			// 
			// simpleButtonGeneruj
			// 
			simpleButtonGeneruj.DialogResult = System.Windows.Forms.DialogResult.OK;
			simpleButtonGeneruj.Location = new System.Drawing.Point(610, 338);
			simpleButtonGeneruj.Name = "simpleButtonGeneruj";
			simpleButtonGeneruj.Size = new System.Drawing.Size(85, 22);
			simpleButtonGeneruj.StyleController = layoutControl1;
			simpleButtonGeneruj.TabIndex = 9;
			simpleButtonGeneruj.Text = "Generuj";
			simpleButtonGeneruj.Click += new EventHandler(simpleButtonGeneruj_Click);
			// 
			// simpleButtonDodaj
			// 
			simpleButtonDodaj.Location = new System.Drawing.Point(355, 167);
			simpleButtonDodaj.Name = "simpleButtonDodaj";
			simpleButtonDodaj.Size = new System.Drawing.Size(83, 22);
			simpleButtonDodaj.StyleController = layoutControl1;
			simpleButtonDodaj.TabIndex = 8;
			simpleButtonDodaj.Text = ">>";
			simpleButtonDodaj.Click += new EventHandler(simpleButtonDodaj_Click);
			// 
			// simpleButtonUsun
			// 
			simpleButtonUsun.Location = new System.Drawing.Point(355, 193);
			simpleButtonUsun.Name = "simpleButtonUsun";
			simpleButtonUsun.Size = new System.Drawing.Size(83, 22);
			simpleButtonUsun.StyleController = layoutControl1;
			simpleButtonUsun.TabIndex = 7;
			simpleButtonUsun.Text = "<<";
			simpleButtonUsun.Click += new EventHandler(simpleButtonUsun_Click);
			// 
			// gridControlBraki
			// 
			gridControlBraki.DataSource = brakStanSkladnikaBindingSource;
			gridControlBraki.Location = new System.Drawing.Point(773, 24);
			gridControlBraki.MainView = gridViewBraki;
			gridControlBraki.Name = "gridControlBraki";
			gridControlBraki.Size = new System.Drawing.Size(284, 336);
			gridControlBraki.TabIndex = 6;
			gridControlBraki.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewBraki });
			// 
			// brakStanSkladnikaBindingSource
			// 
			brakStanSkladnikaBindingSource.DataSource = typeof(BrakStanSkladnika);
			// 
			// gridViewBraki
			// 
			gridViewBraki.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colPozostalo, gridColumnStanNazwa, gridColumnStanKod, gridColumnStanIdMagazynu, gridColumnTypStanSkladnika });
			gridViewBraki.GridControl = gridControlBraki;
			gridViewBraki.Name = "gridViewBraki";
			gridViewBraki.OptionsDetail.EnableMasterViewMode = false;
			gridViewBraki.OptionsView.ShowAutoFilterRow = true;
			// 
			// colPozostalo
			// 
			colPozostalo.FieldName = "Pozostalo";
			colPozostalo.Name = "colPozostalo";
			colPozostalo.OptionsColumn.AllowEdit = false;
			colPozostalo.OptionsColumn.ReadOnly = true;
			colPozostalo.Visible = true;
			colPozostalo.VisibleIndex = 2;
			// 
			// gridColumnStanNazwa
			// 
			gridColumnStanNazwa.Caption = "Nazwa";
			gridColumnStanNazwa.FieldName = "StanSkladnika.Nazwa";
			gridColumnStanNazwa.Name = "gridColumnStanNazwa";
			gridColumnStanNazwa.OptionsColumn.AllowEdit = false;
			gridColumnStanNazwa.OptionsColumn.ReadOnly = true;
			gridColumnStanNazwa.Visible = true;
			gridColumnStanNazwa.VisibleIndex = 0;
			// 
			// gridColumnStanKod
			// 
			gridColumnStanKod.Caption = "Kod";
			gridColumnStanKod.FieldName = "StanSkladnika.Kod";
			gridColumnStanKod.Name = "gridColumnStanKod";
			gridColumnStanKod.OptionsColumn.AllowEdit = false;
			gridColumnStanKod.OptionsColumn.ReadOnly = true;
			gridColumnStanKod.Visible = true;
			gridColumnStanKod.VisibleIndex = 1;
			// 
			// gridColumnStanIdMagazynu
			// 
			gridColumnStanIdMagazynu.Caption = "Id magazynu";
			gridColumnStanIdMagazynu.FieldName = "StanSkladnika.MagazynTowaru";
			gridColumnStanIdMagazynu.Name = "gridColumnStanIdMagazynu";
			gridColumnStanIdMagazynu.OptionsColumn.AllowEdit = false;
			gridColumnStanIdMagazynu.OptionsColumn.ReadOnly = true;
			gridColumnStanIdMagazynu.Visible = true;
			gridColumnStanIdMagazynu.VisibleIndex = 3;
			// 
			// gridControlWybranePozycje
			// 
			gridControlWybranePozycje.DataSource = brakPozycjaDokumentuBindingSource;
			gridControlWybranePozycje.Location = new System.Drawing.Point(442, 40);
			gridControlWybranePozycje.MainView = gridViewWybranePozycje;
			gridControlWybranePozycje.Name = "gridControlWybranePozycje";
			gridControlWybranePozycje.Size = new System.Drawing.Size(298, 294);
			gridControlWybranePozycje.TabIndex = 5;
			gridControlWybranePozycje.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewWybranePozycje });
			// 
			// brakPozycjaDokumentuBindingSource
			// 
			brakPozycjaDokumentuBindingSource.DataSource = typeof(BrakPozycjaDokumentu);
			// 
			// gridViewWybranePozycje
			// 
			gridViewWybranePozycje.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colKolejnosc, gridColumnDokumentZlecProdPelnyNumer2, gridColumnIlosc2, gridColumnIdMagazynu2, gridColumnNazwa2, gridColumnKod2 });
			gridViewWybranePozycje.GridControl = gridControlWybranePozycje;
			gridViewWybranePozycje.Name = "gridViewWybranePozycje";
			gridViewWybranePozycje.OptionsView.ShowAutoFilterRow = true;
			// 
			// colKolejnosc
			// 
			colKolejnosc.FieldName = "Kolejnosc";
			colKolejnosc.Name = "colKolejnosc";
			colKolejnosc.OptionsColumn.AllowEdit = false;
			colKolejnosc.OptionsColumn.ReadOnly = true;
			colKolejnosc.Visible = true;
			colKolejnosc.VisibleIndex = 0;
			colKolejnosc.Width = 37;
			// 
			// gridColumnDokumentZlecProdPelnyNumer2
			// 
			gridColumnDokumentZlecProdPelnyNumer2.Caption = "Numer zlecenia";
			gridColumnDokumentZlecProdPelnyNumer2.FieldName = "Pozycja.Dokument.ZlecProd.PelnyNumer";
			gridColumnDokumentZlecProdPelnyNumer2.Name = "gridColumnDokumentZlecProdPelnyNumer2";
			gridColumnDokumentZlecProdPelnyNumer2.OptionsColumn.AllowEdit = false;
			gridColumnDokumentZlecProdPelnyNumer2.OptionsColumn.ReadOnly = true;
			gridColumnDokumentZlecProdPelnyNumer2.Visible = true;
			gridColumnDokumentZlecProdPelnyNumer2.VisibleIndex = 1;
			gridColumnDokumentZlecProdPelnyNumer2.Width = 37;
			// 
			// gridColumnIlosc2
			// 
			gridColumnIlosc2.Caption = "Ilość";
			gridColumnIlosc2.FieldName = "Pozycja.Ilosc";
			gridColumnIlosc2.Name = "gridColumnIlosc2";
			gridColumnIlosc2.OptionsColumn.AllowEdit = false;
			gridColumnIlosc2.OptionsColumn.ReadOnly = true;
			gridColumnIlosc2.Visible = true;
			gridColumnIlosc2.VisibleIndex = 4;
			gridColumnIlosc2.Width = 37;
			// 
			// gridColumnIdMagazynu2
			// 
			gridColumnIdMagazynu2.Caption = "Id magazynu";
			gridColumnIdMagazynu2.FieldName = "Pozycja.IdMagazynu";
			gridColumnIdMagazynu2.Name = "gridColumnIdMagazynu2";
			gridColumnIdMagazynu2.OptionsColumn.AllowEdit = false;
			gridColumnIdMagazynu2.OptionsColumn.ReadOnly = true;
			gridColumnIdMagazynu2.Visible = true;
			gridColumnIdMagazynu2.VisibleIndex = 5;
			gridColumnIdMagazynu2.Width = 36;
			// 
			// gridColumnNazwa2
			// 
			gridColumnNazwa2.Caption = "Nazwa";
			gridColumnNazwa2.FieldName = "Pozycja.Towar.Nazwa";
			gridColumnNazwa2.Name = "gridColumnNazwa2";
			gridColumnNazwa2.OptionsColumn.AllowEdit = false;
			gridColumnNazwa2.OptionsColumn.ReadOnly = true;
			gridColumnNazwa2.Visible = true;
			gridColumnNazwa2.VisibleIndex = 2;
			gridColumnNazwa2.Width = 37;
			// 
			// gridColumnKod2
			// 
			gridColumnKod2.Caption = "Kod";
			gridColumnKod2.FieldName = "Pozycja.Towar.Kod";
			gridColumnKod2.Name = "gridColumnKod2";
			gridColumnKod2.OptionsColumn.AllowEdit = false;
			gridColumnKod2.OptionsColumn.ReadOnly = true;
			gridColumnKod2.Visible = true;
			gridColumnKod2.VisibleIndex = 3;
			gridColumnKod2.Width = 42;
			// 
			// gridControlPozycjeRezerwacji
			// 
			gridControlPozycjeRezerwacji.DataSource = pozycjaDokumentuBindingSource;
			gridControlPozycjeRezerwacji.Location = new System.Drawing.Point(24, 40);
			gridControlPozycjeRezerwacji.MainView = gridViewPozycjeRezerwacji;
			gridControlPozycjeRezerwacji.Name = "gridControlPozycjeRezerwacji";
			gridControlPozycjeRezerwacji.Size = new System.Drawing.Size(327, 294);
			gridControlPozycjeRezerwacji.TabIndex = 4;
			gridControlPozycjeRezerwacji.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewPozycjeRezerwacji });
			// 
			// pozycjaDokumentuBindingSource
			// 
			pozycjaDokumentuBindingSource.DataSource = typeof(PozycjaDokumentu);
			// 
			// gridViewPozycjeRezerwacji
			// 
			gridViewPozycjeRezerwacji.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnIlosc, gridColumnTowarNazwa, gridColumnTowarKod, gridColumnIdMagazynu, gridColumnOpis, gridColumnDokumentZlecProdPelnyNumer });
			gridViewPozycjeRezerwacji.GridControl = gridControlPozycjeRezerwacji;
			gridViewPozycjeRezerwacji.Name = "gridViewPozycjeRezerwacji";
			gridViewPozycjeRezerwacji.OptionsView.ShowAutoFilterRow = true;
			// 
			// gridColumnIlosc
			// 
			gridColumnIlosc.Caption = "Ilość";
			gridColumnIlosc.FieldName = "Ilosc";
			gridColumnIlosc.Name = "gridColumnIlosc";
			gridColumnIlosc.OptionsColumn.AllowEdit = false;
			gridColumnIlosc.OptionsColumn.ReadOnly = true;
			gridColumnIlosc.Visible = true;
			gridColumnIlosc.VisibleIndex = 3;
			// 
			// gridColumnTowarNazwa
			// 
			gridColumnTowarNazwa.Caption = "Nazwa";
			gridColumnTowarNazwa.FieldName = "Towar.Nazwa";
			gridColumnTowarNazwa.Name = "gridColumnTowarNazwa";
			gridColumnTowarNazwa.OptionsColumn.AllowEdit = false;
			gridColumnTowarNazwa.OptionsColumn.ReadOnly = true;
			gridColumnTowarNazwa.Visible = true;
			gridColumnTowarNazwa.VisibleIndex = 1;
			// 
			// gridColumnTowarKod
			// 
			gridColumnTowarKod.Caption = "Kod";
			gridColumnTowarKod.FieldName = "Towar.Kod";
			gridColumnTowarKod.Name = "gridColumnTowarKod";
			gridColumnTowarKod.OptionsColumn.AllowEdit = false;
			gridColumnTowarKod.OptionsColumn.ReadOnly = true;
			gridColumnTowarKod.Visible = true;
			gridColumnTowarKod.VisibleIndex = 2;
			// 
			// gridColumnIdMagazynu
			// 
			gridColumnIdMagazynu.Caption = "Id magazynu";
			gridColumnIdMagazynu.FieldName = "IdMagazynu";
			gridColumnIdMagazynu.Name = "gridColumnIdMagazynu";
			gridColumnIdMagazynu.OptionsColumn.AllowEdit = false;
			gridColumnIdMagazynu.OptionsColumn.ReadOnly = true;
			gridColumnIdMagazynu.Visible = true;
			gridColumnIdMagazynu.VisibleIndex = 4;
			// 
			// gridColumnOpis
			// 
			gridColumnOpis.Caption = "Opis";
			gridColumnOpis.FieldName = "Opis";
			gridColumnOpis.Name = "gridColumnOpis";
			gridColumnOpis.OptionsColumn.AllowEdit = false;
			gridColumnOpis.OptionsColumn.ReadOnly = true;
			gridColumnOpis.Visible = true;
			gridColumnOpis.VisibleIndex = 5;
			// 
			// gridColumnDokumentZlecProdPelnyNumer
			// 
			gridColumnDokumentZlecProdPelnyNumer.Caption = "Numer zlecenia";
			gridColumnDokumentZlecProdPelnyNumer.FieldName = "Dokument.ZlecProd.PelnyNumer";
			gridColumnDokumentZlecProdPelnyNumer.Name = "gridColumnDokumentZlecProdPelnyNumer";
			gridColumnDokumentZlecProdPelnyNumer.OptionsColumn.AllowEdit = false;
			gridColumnDokumentZlecProdPelnyNumer.OptionsColumn.ReadOnly = true;
			gridColumnDokumentZlecProdPelnyNumer.Visible = true;
			gridColumnDokumentZlecProdPelnyNumer.VisibleIndex = 0;
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
			layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup2, layoutControlGroup3, splitterItem1 });
			layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			layoutControlGroup1.Name = "Root";
			layoutControlGroup1.Size = new System.Drawing.Size(1100, 384);
			layoutControlGroup1.Text = "Root";
			layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			layoutControlGroup2.CustomizationFormText = "Braki :";
			layoutControlGroup2.ExpandButtonVisible = true;
			layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemBraki });
			layoutControlGroup2.Location = new System.Drawing.Point(749, 0);
			layoutControlGroup2.Name = "layoutControlGroup2";
			layoutControlGroup2.Size = new System.Drawing.Size(331, 364);
			layoutControlGroup2.Text = "Braki :";
			layoutControlGroup2.TextLocation = DevExpress.Utils.Locations.Right;
			// 
			// layoutControlItemBraki
			// 
			layoutControlItemBraki.Control = gridControlBraki;
			layoutControlItemBraki.CustomizationFormText = "Braki :";
			layoutControlItemBraki.Location = new System.Drawing.Point(0, 0);
			layoutControlItemBraki.Name = "layoutControlItemBraki";
			layoutControlItemBraki.Size = new System.Drawing.Size(288, 340);
			layoutControlItemBraki.Text = "Braki :";
			layoutControlItemBraki.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItemBraki.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItemBraki.TextToControlDistance = 0;
			layoutControlItemBraki.TextVisible = false;
			// 
			// layoutControlGroup3
			// 
			layoutControlGroup3.CustomizationFormText = "layoutControlGroup3";
			layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemWybranePozycje, layoutControlItemPozycjeRezerwacji, layoutControlItem1, layoutControlItem2, emptySpaceItem1, emptySpaceItem2, emptySpaceItem3, layoutControlItem3, layoutControlItem4 });
			layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
			layoutControlGroup3.Name = "layoutControlGroup3";
			layoutControlGroup3.Size = new System.Drawing.Size(744, 364);
			layoutControlGroup3.Text = "layoutControlGroup3";
			layoutControlGroup3.TextVisible = false;
			// 
			// layoutControlItemWybranePozycje
			// 
			layoutControlItemWybranePozycje.Control = gridControlWybranePozycje;
			layoutControlItemWybranePozycje.CustomizationFormText = "Wybrane pozycje";
			layoutControlItemWybranePozycje.Location = new System.Drawing.Point(418, 0);
			layoutControlItemWybranePozycje.Name = "layoutControlItemWybranePozycje";
			layoutControlItemWybranePozycje.Size = new System.Drawing.Size(302, 314);
			layoutControlItemWybranePozycje.Text = "Wybrane pozycje";
			layoutControlItemWybranePozycje.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItemWybranePozycje.TextSize = new System.Drawing.Size(89, 13);
			// 
			// layoutControlItemPozycjeRezerwacji
			// 
			layoutControlItemPozycjeRezerwacji.Control = gridControlPozycjeRezerwacji;
			layoutControlItemPozycjeRezerwacji.CustomizationFormText = "Pozycje rezerwacji";
			layoutControlItemPozycjeRezerwacji.Location = new System.Drawing.Point(0, 0);
			layoutControlItemPozycjeRezerwacji.Name = "layoutControlItemPozycjeRezerwacji";
			layoutControlItemPozycjeRezerwacji.Size = new System.Drawing.Size(331, 314);
			layoutControlItemPozycjeRezerwacji.Text = "Pozycje rezerwacji";
			layoutControlItemPozycjeRezerwacji.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItemPozycjeRezerwacji.TextSize = new System.Drawing.Size(89, 13);
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = simpleButtonUsun;
			layoutControlItem1.CustomizationFormText = "layoutControlItem1";
			layoutControlItem1.Location = new System.Drawing.Point(331, 169);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new System.Drawing.Size(87, 26);
			layoutControlItem1.Text = "layoutControlItem1";
			layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem1.TextToControlDistance = 0;
			layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = simpleButtonDodaj;
			layoutControlItem2.CustomizationFormText = "layoutControlItem2";
			layoutControlItem2.Location = new System.Drawing.Point(331, 143);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new System.Drawing.Size(87, 26);
			layoutControlItem2.Text = "layoutControlItem2";
			layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem2.TextToControlDistance = 0;
			layoutControlItem2.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
			emptySpaceItem1.Location = new System.Drawing.Point(331, 195);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new System.Drawing.Size(87, 119);
			emptySpaceItem1.Text = "emptySpaceItem1";
			emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
			emptySpaceItem2.Location = new System.Drawing.Point(331, 0);
			emptySpaceItem2.MaxSize = new System.Drawing.Size(87, 0);
			emptySpaceItem2.MinSize = new System.Drawing.Size(87, 10);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new System.Drawing.Size(87, 143);
			emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			emptySpaceItem2.Text = "emptySpaceItem2";
			emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem3
			// 
			emptySpaceItem3.AllowHotTrack = false;
			emptySpaceItem3.CustomizationFormText = "emptySpaceItem3";
			emptySpaceItem3.Location = new System.Drawing.Point(0, 314);
			emptySpaceItem3.Name = "emptySpaceItem3";
			emptySpaceItem3.Size = new System.Drawing.Size(586, 26);
			emptySpaceItem3.Text = "emptySpaceItem3";
			emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem3
			// 
			layoutControlItem3.Control = simpleButtonGeneruj;
			layoutControlItem3.CustomizationFormText = "layoutControlItem3";
			layoutControlItem3.Location = new System.Drawing.Point(586, 314);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Size = new System.Drawing.Size(89, 26);
			layoutControlItem3.Text = "layoutControlItem3";
			layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem3.TextToControlDistance = 0;
			layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			layoutControlItem4.Control = simpleButtonAnuluj;
			layoutControlItem4.CustomizationFormText = "layoutControlItem4";
			layoutControlItem4.Location = new System.Drawing.Point(675, 314);
			layoutControlItem4.Name = "layoutControlItem4";
			layoutControlItem4.Size = new System.Drawing.Size(45, 26);
			layoutControlItem4.Text = "layoutControlItem4";
			layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem4.TextToControlDistance = 0;
			layoutControlItem4.TextVisible = false;
			// 
			// splitterItem1
			// 
			splitterItem1.AllowHotTrack = true;
			splitterItem1.CustomizationFormText = "splitterItem1";
			splitterItem1.Location = new System.Drawing.Point(744, 0);
			splitterItem1.Name = "splitterItem1";
			splitterItem1.Size = new System.Drawing.Size(5, 364);
			// 
			// gridColumnTypStanSkladnika
			// 
			gridColumnTypStanSkladnika.Caption = "Typ";
			gridColumnTypStanSkladnika.FieldName = "StanSkladnika.Typ";
			gridColumnTypStanSkladnika.Name = "gridColumnTypStanSkladnika";
			gridColumnTypStanSkladnika.OptionsColumn.AllowEdit = false;
			gridColumnTypStanSkladnika.OptionsColumn.ReadOnly = true;
			gridColumnTypStanSkladnika.Visible = true;
			gridColumnTypStanSkladnika.VisibleIndex = 4;
			// 
			// UzupelnianieBrakowRezerwacjamiZlecenView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(1100, 384);
			Controls.Add(layoutControl1);
			Name = "UzupelnianieBrakowRezerwacjamiZlecenView";
			Text = "Uzupełnianie braków rezerwacjami z innych zlece";
			((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
			layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridControlBraki).EndInit();
			((System.ComponentModel.ISupportInitialize)brakStanSkladnikaBindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewBraki).EndInit();
			((System.ComponentModel.ISupportInitialize)gridControlWybranePozycje).EndInit();
			((System.ComponentModel.ISupportInitialize)brakPozycjaDokumentuBindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewWybranePozycje).EndInit();
			((System.ComponentModel.ISupportInitialize)gridControlPozycjeRezerwacji).EndInit();
			((System.ComponentModel.ISupportInitialize)pozycjaDokumentuBindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewPozycjeRezerwacji).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItemBraki).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItemWybranePozycje).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItemPozycjeRezerwacji).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
			((System.ComponentModel.ISupportInitialize)splitterItem1).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Not assigned by InitializeComponent; Dispose checks it for null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraGrid.GridControl gridControlBraki;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewBraki;
		private DevExpress.XtraGrid.GridControl gridControlWybranePozycje;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewWybranePozycje;
		private DevExpress.XtraGrid.GridControl gridControlPozycjeRezerwacji;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewPozycjeRezerwacji;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBraki;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWybranePozycje;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPozycjeRezerwacji;
		private System.Windows.Forms.BindingSource brakStanSkladnikaBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn colPozostalo;
		private System.Windows.Forms.BindingSource brakPozycjaDokumentuBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn colKolejnosc;
		private System.Windows.Forms.BindingSource pozycjaDokumentuBindingSource;
		private SimpleButton simpleButtonDodaj;
		private SimpleButton simpleButtonUsun;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private SimpleButton simpleButtonAnuluj;
		private SimpleButton simpleButtonGeneruj;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDokumentZlecProdPelnyNumer2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnIlosc2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdMagazynu2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnNazwa2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnKod2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnIlosc;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnTowarNazwa;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnTowarKod;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdMagazynu;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnOpis;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDokumentZlecProdPelnyNumer;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnStanNazwa;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnStanKod;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnStanIdMagazynu;
		private DevExpress.XtraLayout.SplitterItem splitterItem1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnTypStanSkladnika;
	}
}
