/*
 * Drives a forecast form built from two grids: a product list (dsProd) and a results list (dvWynik
 * / gridViewWynik). Product rows are built from `lista`, which is keyed first by date and then by
 * product. It is filled by pasting a table from the clipboard or by loading a plan, and `initData`
 * then rebuilds the grid from it. Expanding a product row computes its stock detail once per
 * product and caches it in `stanDlaTowaru`. Result cells for consumption, order quantities and
 * delivery dates are computed on request from `analizaRuchuTowarow` and two dictionaries.
 * `isSaved` and `wybranyPlan` track whether the current list may be replaced without asking the
 * user.
 */
using AppTools;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using DevExpress.Xpo;
using Alrizo.Baza;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Helpers;
using Alrizo.Baza.Serwisy.Struktura;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Towary;
using Alrizo.Types;
using Alrizo.Wlasne;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.GUI.Forms
{
	public partial class Prognoza : XtraForm
	{
		/// <summary>
		/// Supplies the detail rows of a product row. Stock is computed by
		/// `WyliczStanyDlaSkladnika` only the first time a given TowarId is expanded; later
		/// expansions reuse the `stanDlaTowaru` entry.
		/// </summary>
		private void gridViewProd_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
		{
			if (gridViewProd.IsValidRowHandle(e.RowHandle))
			{
				DsSkladniki.SkladnikiRow rowSkladnik = (gridViewProd.GetRow(e.RowHandle) as DataRowView).Row as DsSkladniki.SkladnikiRow;

				// The `as` cast yields null when the underlying row is not a SkladnikiRow, and
				// then no child list is set.
				if (rowSkladnik != null)
				{
					if (!stanDlaTowaru.ContainsKey(rowSkladnik.TowarId))
					{
						WyliczStanyDlaSkladnika(rowSkladnik);
					}

					// The entry is read directly, so this relies on `WyliczStanyDlaSkladnika`
					// having added a key for this TowarId. `ToList` hands the grid a new list
					// rather than the cached collection.
					e.ChildList = stanDlaTowaru[rowSkladnik.TowarId].ToList();
				}
			}
		}

		/// <summary>
		/// Each product row has exactly one detail relation, and the handler below names it
		/// "Stany".
		/// </summary>
		private void gridViewProd_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
		{
			e.RelationCount = 1;
		}

		private void gridViewProd_MasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
		{
			e.RelationName = "Stany";
		}

		/// <summary>
		/// Computes the unbound columns of the results grid when the grid asks for them. Every
		/// block except DodatkowyOpis first checks that its column is visible, so hidden columns
		/// cost no work. All consumption columns use only outgoing movements (`CzyPrzychod` false)
		/// of the row's TowarId.
		/// </summary>
		private void gridViewWynik_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			if (e.IsGetData && e.Column == gridColumnIloscNaWszystkichZleceniach2 && gridColumnIloscNaWszystkichZleceniach2.Visible && e.Row != null)
			{
				DsSkladniki.SkladnikiRow rowGridWynik = (DsSkladniki.SkladnikiRow)(e.Row as DataRowView).Row;
				// `PobierzIloscNaZleceniachDalTowaru` runs once per product, and nothing here
				// clears `_ilosciNaZleceniach`, so later requests return the stored value.
				if (!_ilosciNaZleceniach.ContainsKey(rowGridWynik.TowarId))
				{
					_ilosciNaZleceniach.Add(rowGridWynik.TowarId, PobierzIloscNaZleceniachDalTowaru(rowGridWynik.TowarId));
				}

				e.Value = _ilosciNaZleceniach[rowGridWynik.TowarId];
			}

			if (e.IsGetData && e.Column == colDataNajblizszejDostawy && colDataNajblizszejDostawy.Visible && e.Row != null)
			{
				var rowGridWynik = (DsSkladniki.SkladnikiRow)(e.Row as DataRowView).Row;
				// When the dictionary is null or has no entry for the product, `e.Value` is not
				// set and the cell stays empty.
				if (DatyNajblizszejDostawyDlaTowaru != null && DatyNajblizszejDostawyDlaTowaru.ContainsKey(rowGridWynik.TowarId))
				{
					e.Value = DatyNajblizszejDostawyDlaTowaru[rowGridWynik.TowarId];
				}
			}

			if (e.IsGetData && e.Column == gridColumnWynikZuzycie && e.Column.Visible && e.Row != null)
			{
				DsSkladniki.SkladnikiRow rowGridWynik = (DsSkladniki.SkladnikiRow)(e.Row as DataRowView).Row;
				var towaryId = rowGridWynik.TowarId;
				var ruchyTow = analizaRuchuTowarow.Where(rT => rT.IdTowaru == towaryId && rT.CzyPrzychod == false);
				e.Value = ruchyTow.Sum(rT => rT.Ilosc);
			}

			if (e.IsGetData && e.Column == gridColumnWynikZuzycieProcent && e.Column.Visible && e.Row != null)
			{
				DsSkladniki.SkladnikiRow rowGridWynik = (DsSkladniki.SkladnikiRow)(e.Row as DataRowView).Row;
				var towaryId = rowGridWynik.TowarId;
				var ruchyTow = analizaRuchuTowarow.Where(rT => rT.IdTowaru == towaryId && rT.CzyPrzychod == false);
				// The percentage applies to the total outgoing quantity. For example, a sum of 250
				// with the spin value 20 gives 250 * 0.20 = 50.00.
				e.Value = Math.Round(ruchyTow.Sum(rT => rT.Ilosc) * (spinEditZuzycieProcentZuzycia.Value / 100), 2);
			}

			if (e.IsGetData && e.Column == gridColumnWynikZuzycieSrednie && e.Column.Visible && e.Row != null)
			{
				DsSkladniki.SkladnikiRow rowGridWynik = (DsSkladniki.SkladnikiRow)(e.Row as DataRowView).Row;
				var towaryId = rowGridWynik.TowarId;
				var ruchyTow = analizaRuchuTowarow.Where(rT => rT.IdTowaru == towaryId && rT.CzyPrzychod == false);
				// The average is the sum divided by the number of movements, so 10, 20 and 31 give
				// 61 / 3 = 20.33. With no movements it shows 0 and avoids dividing by zero.
				if (ruchyTow.Count() > 0)
				{
					e.Value = Math.Round(ruchyTow.Sum(rT => rT.Ilosc) / ruchyTow.Count(), 2);
				}
				else
				{
					e.Value = 0m;
				}
			}

			if (e.IsGetData && e.Column == gridColumnWynikZuzycieMediana && e.Column.Visible && e.Row != null)
			{
				DsSkladniki.SkladnikiRow rowGridWynik = (DsSkladniki.SkladnikiRow)(e.Row as DataRowView).Row;
				var towaryId = rowGridWynik.TowarId;
				// Quantities are converted to double because the MathNet median works on double
				// arrays. 10, 20 and 31 give 20, while 10 and 20 give 15. With no movements the
				// cell is left empty, unlike the average column.
				var ruchyTow = analizaRuchuTowarow.Where(rT => rT.IdTowaru == towaryId && rT.CzyPrzychod == false).Select(rT => (double)rT.Ilosc).ToArray();
				if (ruchyTow.Length > 0)
				{
					e.Value = MathNet.Numerics.Statistics.Statistics.Median(ruchyTow);
				}
			}

			// Matched by field name, without a visibility check. The product is read through the
			// list-source row index and looked up in the XPO session for every request. A missing
			// product gives an empty string.
			if (e.IsGetData && e.Column.FieldName == "DodatkowyOpis")
			{
				var towarId = Convert.ToInt32(gridViewWynik.GetListSourceRowCellValue(e.ListSourceRowIndex, "TowarId"));
				var towRecord = _session.Query<XpoTowary>().FirstOrDefault(t => t.TowId == towarId);
				string opis = towRecord != null ? towRecord.DodatkowaNotatka : string.Empty;
				e.Value = opis;
			}
		}

		/// <summary>
		/// Sets the default date ranges. With today as day D, sales run from D-29 to D+1, ZK from
		/// one month back to D+1, ZL from one month back to D, and the plan date is one month
		/// ahead.
		/// </summary>
		private void inicjalizuj()
		{
			dateSprzedazyDo.DateTime = DateTime.Now.Date.AddDays(1);
			dateSprzedazyOd.DateTime = dateSprzedazyDo.DateTime.AddDays(-30);
			dateEditZKOd.DateTime = DateTime.Now.Date.AddMonths(-1);
			dateEditZKDo.DateTime = DateTime.Now.Date.AddDays(1);
			dateEditZLOd.DateTime = DateTime.Now.Date.AddMonths(-1);
			dateEditZLDo.DateTime = DateTime.Now.Date;

			checkEditGenerujDlaWybranych.Checked = KonfigAplikacjiGlobalny.PobierzKonfig().PrognozaGenerujDlaWybranych;
			checkEditLiczycStanyNaDate.Checked = KonfigAplikacjiGlobalny.PobierzKonfig().PrognozaLiczycStanyNaDate;

			dateEditDataPlanu.DateTime = DateTime.Now.AddMonths(1).Date;
			// With no default and auto-increment on, new rows in both tables get sequential Ids.
			dsProd.Skladniki.IdColumn.DefaultValue = null;
			dsWynik.Skladniki.IdColumn.DefaultValue = null;
			dsProd.Skladniki.IdColumn.AutoIncrement = true;
			dsWynik.Skladniki.IdColumn.AutoIncrement = true;

			cmdEksportDoBazy.Enabled = KonfigAplikacjiGlobalny.PobierzKonfig().CzyUdostepniacEksportDanychZapotrzebowaniaDoBazyDanych;

			// `DataColumnCollection.Add` throws on a duplicate column name, so these four adds
			// depend on this method running once per form instance.
			dsProd.Skladniki.Columns.Add(new DataColumn("DataPlanu", typeof(DateTime)));
			dsWynik.Skladniki.Columns.Add(new DataColumn("DataPlanu", typeof(DateTime)));
			dsProd.Skladniki.Columns.Add(new DataColumn("TerminRealizacjiPozycji", typeof(DateTime)));
			dsWynik.Skladniki.Columns.Add(new DataColumn("TerminRealizacjiPozycji", typeof(DateTime)));


			formLayProd.Update();
			formLayProd.ZaladujKonfigUzytkownika();

			// dodawanie kolumny 
			if (!gridViewProd.Columns.Cast<GridColumn>().Any(x => x.FieldName == "poleGrupa"))
			{
				_columnGrupa = gridViewProd.Columns.Add();
				_columnGrupa.FieldName = "poleGrupa";
				_columnGrupa.Caption = "Grupa";
				_columnGrupa.Visible = false;
				_columnGrupa.UnboundType = DevExpress.Data.UnboundColumnType.String;
			}

			// Feature names come from the warehouse. Each name missing from the view becomes a
			// hidden string column captioned "Cecha name". This happens only while `_kolumnyCech`
			// is empty, and `_columnCecha` is left pointing at the last column added.
			var cechyItems = Db.Mag.KonkretnyMagazyn.PobierzListeNazwCechDlaTowarow();

			if (_kolumnyCech == null || _kolumnyCech.Count == 0)
			{
				_kolumnyCech = new List<GridColumn>();

				foreach (var cecha in cechyItems)
				{
					// dodawanie kolumny 
					if (!gridViewProd.Columns.Cast<GridColumn>().Any(x => x.FieldName == cecha))
					{
						_columnCecha = gridViewProd.Columns.Add();
						_columnCecha.FieldName = cecha;
						_columnCecha.Caption = $"Cecha {cecha}";
						_columnCecha.Visible = false;
						_columnCecha.UnboundType = DevExpress.Data.UnboundColumnType.String;
						_kolumnyCech.Add(_columnCecha);
					}
				}
			}

			// The services and the requirement cache are created anew, which drops any earlier
			// cached values.
			prognozaZamowieniaSerwis = new PrognozaZamowieniaSerwis();
			pozycjePrognozySerwis = new PozycjePrognozySerwis();
			cacheZapotrzebowania = new Dictionary<int, decimal>();
		}

		/// <summary>
		/// `argChecked` is a comma-separated list of warehouse IDs; "3,7" checks the warehouses
		/// with ID 3 and 7. `checkedId` counts positions in the order rows are added, because
		/// `SetItemChecked` takes a list index rather than an ID.
		/// </summary>
		private void initBilansListaMag(string argChecked)
		{
			Db.Mag.FillMagazyny();

			magTable = new DataTable("Magazyny");
			magTable.Columns.Add(new DataColumn("Nazwa", typeof(string)));
			magTable.Columns.Add(new DataColumn("Id", typeof(int)));
			magTable.Columns.Add(new DataColumn("Check", typeof(bool)));
			var checkedTab = argChecked.Split(',');
			int checkedId = 0;
			ArrayList checkedIndexes = new ArrayList();

			checkedListBilansMag.DataSource = magTable;
			checkedListBilansMag.DisplayMember = "Nazwa";
			checkedListBilansMag.ValueMember = "Id";

			foreach (DatasetMagazyn.MagazynyRow item in Db.Mag.DsMagazyn.Magazyny)
			{
				// The display text is the symbol followed by the name in parentheses. The Check
				// column always starts false, and the ticks are applied only after every row
				// exists.
				magTable.Rows.Add(item.Symbol + "(" + item.Nazwa + ")", item.ID, false);
				if (Array.IndexOf(checkedTab, item.ID.ToString()) >= 0)
				{
					checkedIndexes.Add(checkedId);
				}
				checkedId++;
			}

			foreach (int index in checkedIndexes)
			{
				checkedListBilansMag.SetItemChecked(index, true);
			}
		}

		/// <summary>
		/// Rebuilds dsProd from `lista`. Each position on each date goes through
		/// `WyliczSkladnikZPozycji` into a temporary table, which is merged in one step. After that
		/// the balance checkboxes and the warehouse list are restored from the parameters and the
		/// global configuration.
		/// </summary>
		private void initData()
		{
			dsProd.Clear();

			int maxId = 0;
			foreach (var item in lista)
			{
				maxId += item.Value.Keys.Count;
			}
			MyMsgBox.Wait("Ładowanie pozycji");
			var tabPos = new DsSkladniki.SkladnikiDataTable();
			// The temporary table needs the same extra date columns that `inicjalizuj` added to
			// dsProd, so the merge carries them over.
			tabPos.Columns.Add(new DataColumn("DataPlanu", typeof(DateTime)));
			tabPos.Columns.Add(new DataColumn("TerminRealizacjiPozycji", typeof(DateTime)));

			// dsProd was just cleared, so numbering starts at 1.
			int i = dsProd.Skladniki.Count + 1;
			foreach (var data in lista)
			{
				foreach (var pozycjaSlow in data.Value)
				{
					DsSkladniki.SkladnikiRow rowProd = WyliczSkladnikZPozycji(pozycjaSlow, data.Key, i, tabPos);
					tabPos.AddSkladnikiRow(rowProd);
					i++;
				}
			}
			dsProd.Skladniki.Merge(tabPos);
			// Any rebuild counts as an unsaved change.
			isSaved = false;
			MyMsgBox.Wait();

			// przywracanie konfiguracji
			checkEditCzyBilansEuwp.Checked = Param.CzyBilansEuwp;
			checkEditCzyBilansStMin.Checked = Param.CzyBilansStMin;
			checkEditCzyBilansZlecMag.Checked = Param.CzyBilansZlecMag;
			checkEditCzyBilansStan.Checked = KonfigAplikacjiGlobalny.PobierzKonfig().CzyBilansStan;

			initBilansListaMag(KonfigAplikacjiGlobalny.PobierzKonfig().ListaMagazynowBilansu);

			// The warehouses are normally loaded already by `initBilansListaMag` above; this check
			// refills them only if the table is still empty.
			if (Db.Mag.DsMagazyn.Magazyny == null || Db.Mag.DsMagazyn.Magazyny.Rows.Count < 1)
			{
				Db.Mag.FillMagazyny();
			}

			dvMagazyny.Table = Db.Mag.DsMagazyn.Magazyny;
		}

		/// <summary>
		/// Switches plans. Choosing the same plan does nothing. Setting `EditValue` back to
		/// `wybranyPlan` fires this handler again, which then returns at the equality check.
		/// </summary>
		private void lookUpPlan_EditValueChanged(object sender, EventArgs e)
		{
			XpoPlanyNag PlanNew = (XpoPlanyNag)lookUpPlan.EditValue;

			if (wybranyPlan == PlanNew)
			{
				return;
			}

			// pytanie o zapisanie poprzedniego 
			if (!isSaved && lista.Count > 0 && wybranyPlan != null)
			{
				if (MyMsgBox.TakNie("Czy zapisać poprzedni plan ?"))
				{
					zapiszPlan();
				}

				// If saving did not happen and the user does not confirm loading, the previous
				// selection is restored.
				if (!isSaved && !MyMsgBox.NieTak("Poprzedni plan nie został zapisany czy załadować nowy ?"))
				{
					lookUpPlan.EditValue = wybranyPlan;
					return;
				}
			}

			try
			{
				// Clearing the selection keeps `lista`, so the state counts as saved only when the
				// list is empty.
				if (PlanNew == null)
				{
					wybranyPlan = null;
					isSaved = lista.Count == 0;
					return;
				}

				// Any exception while loading is shown to the user instead of propagating.
				zaladujPlan(PlanNew);
			}
			catch (Exception exception)
			{
				MyMsgBox.Uwaga("Błąd załadowania planu", exception.ToString());
			}
		}

		/// <summary>
		/// pobranie produktów z tabeli w pamięci
		/// </summary>
		private void pasteTable()
		{
			try
			{
				MyMsgBox.Wait("Proszę czekać... Wklejam dane");
				IDataObject dataObj = Clipboard.GetDataObject();
				if (!dataObj.GetDataPresent(DataFormats.Text))
				{
					MyMsgBox.Wait();
					return;
				}

				var dane = ((string)dataObj.GetData(DataFormats.Text)).Split('\n');

				// sprawdzenie czy jest dość danych
				if (dane.Length < 2)
				{
					MyMsgBox.Wait();
					return;
				}

				// sprawdzenie danych w nagłówku (skopiowane tabeli powinno zacząć się od nagłówka)
				string[] danez = dane[0].Split('\t');
				int colind = -1;
				int colilosc = -1;
				int colOpis = -1;
				int colData = -1;
				int colOdb = -1;

				// Each header cell fills at most one role, and `continue` stops it from matching
				// another. For example, "Kod\tIlość\tData" gives code 0, quantity 1 and date 2.
				// "Kod" matches anywhere in the text, the others only at the start.
				for (int i = 0; i < danez.Length; i++)
				{
					if (colind < 0)
					{
						if (danez[i].ToLower().StartsWith("symbol") || danez[i].ToLower().Contains("kod") || danez[i].ToLower().StartsWith("towar"))
						{
							colind = i;
							continue;
						}
					}

					if (colilosc < 0)
					{
						if (danez[i].ToLower().StartsWith("ilość") || danez[i].ToLower().StartsWith("ilosc"))
						{
							colilosc = i;
							continue;
						}
					}

					if (colOpis < 0 && danez[i].ToLower().StartsWith("opis"))
					{
						colOpis = i;
						continue;
					}

					if (colData < 0 && danez[i].ToLower().StartsWith("data"))
					{
						colData = i;
						continue;
					}

					if (colOdb < 0 && danez[i].ToLower().StartsWith("odbiorca"))
					{
						colOdb = i;
						continue;
					}
				}

				// These early returns leave the wait message to be closed by the `finally` block.
				if (colilosc < 0)
				{
					MyMsgBox.Mess("Brak kolumny ilość");
					return;
				}

				if (colind < 0)
				{
					MyMsgBox.Mess("Brak kolumny symbol/kod");
					return;
				}

				var lisDane = new List<WklejanyWiersz>();

				// pobranie wierszy
				for (int q = 1; q < dane.Length; q++)
				{
					// Skipped rows: empty lines, a zero or unparseable quantity (`TryParse` leaves
					// 0), an unknown code (id below 1), and products whose `TypSkladnika` is not
					// "P".
					if (dane[q] == string.Empty)
					{
						continue;
					}

					danez = dane[q].Split('\t');

					string towCode = danez[colind];
					decimal iloscZam = 0;
					// Parsing uses the current culture's decimal separator.
					decimal.TryParse(danez[colilosc], out iloscZam);

					if (iloscZam == 0)
					{
						continue;
					}

					string opis = string.Empty;
					if (colOpis >= 0)
					{
						opis = danez[colOpis];
					}

					//sprawdzenie czy towar isnieje i pobranie typu
					var towId = Db.Mag.GetTowByKod(towCode);

					if (towId < 1)
					{
						continue;
					}

					var towView = _session.GetObjectByKey<XpoTowView>(towId);
					if (towView == null || towView.TypSkladnika != "P")
					{
						continue;
					}

					string odb = string.Empty;
					if (colOdb >= 0)
					{
						odb = danez[colOdb];
					}

					DateTime? d = null;
					DateTime dres;

					if (colData >= 0)
					{
						if (DateTime.TryParse(danez[colData], out dres))
						{
							d = dres;
						}
					}

					var tow = towView.Towar;
					if (tow != null)
					{
						// Rows with the same date and product are merged: quantities are added and
						// descriptions concatenated, and the receiver of the first row is kept.
						WklejanyWiersz itemWiersz = lisDane.FirstOrDefault(p => p.Data == d && p.Towar == tow);
						if (itemWiersz != null)
						{
							itemWiersz.Ilosc += iloscZam;
							itemWiersz.Opis += opis;
						}
						else
						{
							lisDane.Add(new WklejanyWiersz { Ilosc = iloscZam, Opis = opis, Towar = tow, Odbiorca = odb, Data = d });
						}
					}
					else
					{
						continue;
					}
				}

				if (lisDane.Count == 0)
				{
					MyMsgBox.Mess("Brak produktów do wkopiowania");
					return;
				}

				// wyczyszczenie not
				if (lista.Count > 0 && MyMsgBox.NieTak("Na liście produktów są pozycje. Czy je usunąć ?"))
				{
					lista.Clear();
				}

				DateTime data;
				foreach (WklejanyWiersz w in lisDane)
				{
					// Rows without a parsed date go under `DataPlanowejPozycji`.
					data = w.Data ?? DataPlanowejPozycji;

					if (!lista.ContainsKey(data))
					{
						lista.Add(data, new Dictionary<XpoTowary, PozycjaDoAnalizy>());
					}

					// A product already on that date has its quantity increased. For example, 5
					// existing plus 3 pasted gives 8.
					if (lista[data].ContainsKey(w.Towar))
					{
						lista[data][w.Towar].Ilosc = lista[data][w.Towar].Ilosc + w.Ilosc;
						lista[data][w.Towar].Opis += w.Opis;
					}
					else
					{
						var nowaPoz = DodajTowarDoListy(w.Towar, w.Ilosc, lista[data]);
						nowaPoz.KodOdbiorcy = w.Odbiorca;
						nowaPoz.Opis = w.Opis;
					}
				}

				dsProd.Skladniki.Clear();
				initData();
			}
			catch (Exception e)
			{
				MyMsgBox.Uwaga("Błąd pobranie danych ze schowka", e.ToString());
			}
			finally
			{
				MyMsgBox.Wait();
			}
		}

		/// <summary>
		/// Returns the SkladnikiRow behind each handle from `WinFormGridHelper`, in the order the
		/// helper gives them.
		/// </summary>
		private List<DsSkladniki.SkladnikiRow> PobierzWybraneProdukty()
		{
			int[] selectedHandle = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridViewProd);
			var skladnikiRows = new List<DsSkladniki.SkladnikiRow>();

			foreach (var onIndex in selectedHandle)
			{
				DsSkladniki.SkladnikiRow skladnikRow = (gridViewProd.GetRow(onIndex) as DataRowView).Row as DsSkladniki.SkladnikiRow;
				skladnikiRows.Add(skladnikRow);
			}

			return skladnikiRows;
		}

		private void Prognoza_Activated(object sender, EventArgs e)
		{
			// Records this form as the current one each time it becomes active.
			Baza.Db.CurrentForm = this;
		}

		private void Prognoza_Load(object sender, EventArgs e)
		{
			AppTools.MyMsgBox.Wait();
		}

		/// <summary>
		/// Combines the shortage filter with the balance filter. If `filtrBilansu` is "X", the
		/// filter becomes "Braki&gt;0 AND X". Begin/EndDataUpdate make the grid refresh once.
		/// </summary>
		private void setTylkoBraki()
		{
			gridViewWynik.BeginDataUpdate();
			if (checkTylkoBraki.Checked)
			{
				tylkoBraki = true;
				filtrBrakow = "Braki>0";
				dvWynik.RowFilter = filtrBrakow + (filtrBilansu.Length > 0 ? " AND " : "") + filtrBilansu;
			}
			else
			{
				tylkoBraki = false;
				filtrBrakow = "";

				dvWynik.RowFilter = filtrBilansu;
			}
			gridViewWynik.EndDataUpdate();
		}

		/// <summary>
		/// Loads all products through an XPCursor paged 100 at a time, with the progress bar sized
		/// to the cursor count. The work runs on a BackgroundWorker, and the button stays disabled
		/// until the completion handler re-enables it.
		/// </summary>
		private void simpleButtonPelnaPrognoza_Click(object sender, EventArgs e)
		{
			czyTowary = true;
			_listaWszystkichTowarow = new XPCursor(typeof(XpoTowary));
			_listaWszystkichTowarow.PageSize = 100;
			MyMsgBox.ProgBar("Ładowanie wszystkich towarów", 0, _listaWszystkichTowarow.Count, 1);
			BackgroundWorker backgroundWorkerProgress = new BackgroundWorker() { WorkerReportsProgress = true };
			backgroundWorkerProgress.DoWork += new DoWorkEventHandler(worker_WczytajTowaryDoPrognozy);
			backgroundWorkerProgress.ProgressChanged += new ProgressChangedEventHandler(worker_UpdatujPostep);
			backgroundWorkerProgress.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
			backgroundWorkerProgress.RunWorkerAsync();
			simpleButtonPelnaPrognoza.Enabled = false;
		}

		/// <summary>
		/// usunięcie planu
		/// </summary>
		private void usunPlan()
		{
			// Deleting asks first. Setting `EditValue` to null then fires
			// `lookUpPlan_EditValueChanged`, which returns at once because `wybranyPlan` is
			// already null.
			if (wybranyPlan != null && MyMsgBox.NieTak("Czy usunąć zapisany plan ?"))
			{
				wybranyPlan.Delete();
				wybranyPlan = null;
				collPlan.Reload();
				lookUpPlan.EditValue = null;
				isSaved = lista.Count == 0;
			}

			// Clearing the product list is a separate confirmation, made even when no plan was
			// deleted.
			if (lista.Count > 0 && MyMsgBox.NieTak("Czy wyczyścić listę produktów ?"))
			{
				lista.Clear();
				dsProd.Skladniki.Clear();
				isSaved = true;
			}

		}

		/// <summary>
		/// In WinForms the completion handler runs on the UI thread, so it can close the progress
		/// bar, rebuild the grid and re-enable the button directly.
		/// </summary>
		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			MyMsgBox.ProgBar();
			initData();
			simpleButtonPelnaPrognoza.Enabled = true;
		}
	}
}
