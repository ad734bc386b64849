/*
 * Event handlers for the orders form: toolbar buttons, menu commands, keyboard shortcuts, and grid
 * styling and tooltip callbacks on AdvBandedGridView1. Most handlers open a new session from
 * FabrykaSesjiXpo and re-fetch the chosen order by key inside it. They then show a modal dialog
 * and dispose the session when it closes; several refresh the list afterwards through
 * OdswiezZlecenia or odswiezWidok. They share the form's selection state (wybraneZlecenieGlowne,
 * wybranePodzlecenieNumer, wybranaKolumna, the grid selection and focus). The tooltip pair depends
 * on call order: GetActiveObjectInfo stores the mouse position that BeforeShow reads. Realization
 * errors arrive in EditRealizacja.Bledy as a flat list of number/description pairs and are shown
 * in ZleceniaRealizacjaBledy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AppTools;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraReports.UI;
using DevExpress.Xpo;
using Alrizo.Baza;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Core;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Helpers;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms;
using Alrizo.Pririlia.Narzedzia;
using Alrizo.UI.Forms;

namespace Alrizo
{
	public partial class Zlecenia : XtraForm
	{
		#region Methods
		#region Event Handlers

		/// <summary>
		/// Opens the realization editor for the selected main order and sub-order number; when
		/// scheduling is switched on in the global config, the order must first pass
		/// sprawdzZlecenieDoPrzydzialuPracownika, otherwise the handler stops.
		/// </summary>
		private void cmdPojedynczeZlecenieRealizacja(object sender, EventArgs e)
		{
			if (KonfigAplikacjiGlobalny.PobierzKonfig().WlaczMechanizmHarmonogramowania)
			{
				var zlecenie = this.wybraneZlecenieGlowne;

				if (!sprawdzZlecenieDoPrzydzialuPracownika(zlecenie))
					return;
			}
			if (wybraneZlecenieGlowne != null)
			{
				// The order is looked up again by Oid in a new session, so the editor gets an
				// object belonging to that session, which is disposed once the dialog closes.
				using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
				{
					var wybraneZlecenieGlowneXpo = sesja.GetObjectByKey<XpoZlecenia>(this.wybraneZlecenieGlowne.Oid);
					EditRealizacja form = new EditRealizacja(wybraneZlecenieGlowneXpo, wybranePodzlecenieNumer);

					// protection from form cancel
					if (form == null || form.IsDisposed)
					{
						return;
					}

					// Only an OK result refreshes the list; any other result leaves the grid as it
					// was.
					if (form.ShowDialog(this) == DialogResult.OK)
					{
						OdswiezZlecenia(false);
					}
				}
			}
		}

		/// <summary>
		/// Runs realization for the sub-orders in podZleceniaNaWydziale, grouped by their main
		/// order.
		/// </summary>
		private void cmdRealizacjaWszystkichPodzlecen(object sender, EventArgs e)
		{
			try
			{
				ArrayList zleceniaXpo = new ArrayList();
				ArrayList nrZlecProdXpo = new ArrayList();

				//wyszukanie zleceń i nrzleceń produkcyjnych
				foreach (XpoZleceniaProdukcyjne item in this.podZleceniaNaWydziale)
				{
					// Only the first sub-order met for each main order is kept, and both lists are
					// appended together so index n of one matches index n of the other; two
					// sub-orders of the same order contribute one entry.
					if (!zleceniaXpo.Contains(item.Zlecenie))
					{
						zleceniaXpo.Add(item.Zlecenie);
						nrZlecProdXpo.Add(item.Numer);
					}
				}

				// Bledy is already inspected before the dialog is shown, so the constructor's
				// checks decide whether the editor opens at all.
				var form = new EditRealizacja(zleceniaXpo, nrZlecProdXpo);

				// protection from form cancel
				if (form == null || form.IsDisposed)
				{
					return;
				}

				var czyWyswietlacWynik = true;
				// Bledy holds pairs: even index is the order number, odd index its description.
				// With 4 entries the loop makes 2 rows; with 5 it also makes 2, because Count / 2
				// truncates and the last item has no partner.
				if (form.Bledy.Count > 0)
				{
					//tablica z informacjami gdzie wystąpił błąd
					DataTable tabela = new DataTable("Błędy");

					DataColumn kolumna1 = new DataColumn();
					kolumna1.ColumnName = "NrZlecenia";
					DataColumn kolumna2 = new DataColumn();
					kolumna2.ColumnName = "OpisBledu";
					tabela.Columns.Add(kolumna1);
					tabela.Columns.Add(kolumna2);

					ZleceniaRealizacjaBledy frm = new ZleceniaRealizacjaBledy();
					for (int i = 0; i < (form.Bledy.Count / 2); i++)
					{
						var wiersz = tabela.NewRow();
						wiersz[0] = form.Bledy[i * 2];
						wiersz[1] = form.Bledy[i * 2 + 1];
						tabela.Rows.Add(wiersz);
					}

					frm.gridControl1.DataSource = tabela;
					frm.ShowDialog(this);
					// When the pre-check finds errors, this handler lists them and never shows the
					// editor.
					czyWyswietlacWynik = false;
				}

				if (czyWyswietlacWynik)
				{
					form.ShowDialog(this);
					// Errors present after the editor closes are listed with the same two-column
					// table.
					if (form.Bledy.Count > 0)
					{
						//tablica z informacjami gdzie wystąpił błąd
						DataTable tabela = new DataTable("Błędy");

						DataColumn kolumna1 = new DataColumn();
						kolumna1.ColumnName = "NrZlecenia";
						DataColumn kolumna2 = new DataColumn();
						kolumna2.ColumnName = "OpisBledu";
						tabela.Columns.Add(kolumna1);
						tabela.Columns.Add(kolumna2);

						ZleceniaRealizacjaBledy frm = new ZleceniaRealizacjaBledy();
						for (int i = 0; i < (form.Bledy.Count / 2); i++)
						{
							var wiersz = tabela.NewRow();
							wiersz[0] = form.Bledy[i * 2];
							wiersz[1] = form.Bledy[i * 2 + 1];
							tabela.Rows.Add(wiersz);
						}
						frm.gridControl1.DataSource = tabela;
						frm.ShowDialog(this);
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception is reported with its full text as details, and the refresh below
				// still runs.
				MyMsgBox.Uwaga("Wystąpił błąd podczas wykonywania operacji", ex.ToString());
			}
			// Reached after success or a caught exception; only the early return above skips the
			// refresh.
			OdswiezZlecenia(false);
		}

		private void cmdRealizacjaZaznaczonychPodZlecen(object sender, EventArgs e)
		{
			try
			{
				// Flattens the sub-orders of every selected main order. A sub-order is kept only
				// when Agregujace is null, it has a department not marked BezDokum, and it has a
				// product.
				var zlecenia = this.listaWybranychZlecenGlownych
					.Cast<XpoZlecenia>()
					.SelectMany(z => z.ZlecProd.Cast<XpoZleceniaProdukcyjne>())
					.Where(z => z.Agregujace == null && z.Wydzial != null && !z.Wydzial.BezDokum && z.Produkt != null)
					.ToList();

				// Unlike the previous handler, this overload receives sub-orders directly, not
				// parallel lists of orders and numbers.
				var form = new EditRealizacja(zlecenia);

				var czyWyswietlacWynik = true;
				if (form.Bledy.Count > 0)
				{
					//tablica z informacjami gdzie wystąpił błąd
					DataTable tabela = new DataTable("Błędy");

					DataColumn kolumna1 = new DataColumn();
					kolumna1.ColumnName = "NrZlecenia";
					DataColumn kolumna2 = new DataColumn();
					kolumna2.ColumnName = "OpisBledu";
					tabela.Columns.Add(kolumna1);
					tabela.Columns.Add(kolumna2);

					ZleceniaRealizacjaBledy frm = new ZleceniaRealizacjaBledy();
					for (int i = 0; i < (form.Bledy.Count / 2); i++)
					{
						DataRow wiersz = tabela.NewRow();
						wiersz[0] = form.Bledy[i * 2];
						wiersz[1] = form.Bledy[i * 2 + 1];
						tabela.Rows.Add(wiersz);
					}

					frm.gridControl1.DataSource = tabela;
					frm.ShowDialog(this);

					// After seeing pre-check errors the user may still continue; answering no
					// skips the editor.
					if (!MyMsgBox.TakNie("Czy chcesz kontynuować?"))
						czyWyswietlacWynik = false;
				}

				if (czyWyswietlacWynik)
				{
					form.ShowDialog(this);

					if (form.Bledy.Count > 0)
					{
						//tablica z informacjami gdzie wystąpił błąd
						DataTable tabela = new DataTable("Błędy");

						DataColumn kolumna1 = new DataColumn();
						kolumna1.ColumnName = "NrZlecenia";
						DataColumn kolumna2 = new DataColumn();
						kolumna2.ColumnName = "OpisBledu";
						tabela.Columns.Add(kolumna1);
						tabela.Columns.Add(kolumna2);

						ZleceniaRealizacjaBledy frm = new ZleceniaRealizacjaBledy();
						for (int i = 0; i < (form.Bledy.Count / 2); i++)
						{
							DataRow wiersz = tabela.NewRow();
							wiersz[0] = form.Bledy[i * 2];
							wiersz[1] = form.Bledy[i * 2 + 1];
							tabela.Rows.Add(wiersz);
						}

						frm.gridControl1.DataSource = tabela;
						frm.ShowDialog(this);
					}
				}
			}
			catch (Exception ex)
			{
				MyMsgBox.Uwaga("Wystąpił błąd podczas wykonywania operacji", ex.ToString());
			}
			OdswiezZlecenia(false);
		}

		/// <summary>
		/// Shows a wait form while the view gathers its filtered and sorted rows and selects all of
		/// them, then closes the wait form.
		/// </summary>
		private void PobierzWszystkieZlecenia()
		{
			splashScreenManager1.ShowWaitForm();
			AdvBandedGridView1.DataController.GetAllFilteredAndSortedRows();
			this.AdvBandedGridView1.SelectAll();
			splashScreenManager1.CloseWaitForm();
		}

		/// <summary>
		/// Makes sure each given row handle is loaded: the view returns NotLoadedObject for rows it
		/// has not fetched yet, so the loop keeps asking until a real object comes back.
		/// </summary>
		private void zaladujWierszeDoGrid(int[] numeryWierszy)
		{
			foreach (int i in numeryWierszy)
			{
				// Aby załadować obiekt wykorzystujemy sprawdzenie typu wiersza
				// W przypadku DataRow odczytywanie wartości bezpośrednio nie jest problemem
				// W przypadku XPView mimo podania przez nie wartości 0 na parent powinny one zostać po uruchomieniu
				// metody GetRow przez widok załadowane
				object dataRow = AdvBandedGridView1.GetRow(i);
				while (dataRow is DevExpress.Data.NotLoadedObject)
				{
					// Processing pending messages on this thread lets the view finish loading
					// before the row is requested again.
					Application.DoEvents();
					dataRow = AdvBandedGridView1.GetRow(i);
				}
			}
		}

		private void simpleButtonMaterialy_Click(object sender, EventArgs e)
		{
			// Without the "zlec_materialy" permission the handler returns with no message of its
			// own.
			if (!Db.Upraw.GetAuth("zlec_materialy")) return;

			ListaBrakowView form;
			Session ses = FabrykaSesjiXpo.PobierzNowaSesje();
			try
			{
				// With more than one selected row, every selected row that holds data is used;
				// otherwise only the focused row is.
				if (AdvBandedGridView1.SelectedRowsCount > 1)
				{
					int[] selectedRowHandles = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(AdvBandedGridView1);

					ArrayList list = new ArrayList();
					foreach (int idx in selectedRowHandles)
					{
						// Rows whose order cannot be resolved are skipped, so the list can be
						// shorter than the selection.
						XpoZlecenia ob = zwrocZlecenieZWierszaONumerze(idx, ses);
						if (ob != null)
							list.Add(ob);
					}

					form = new ListaBrakowView(list);
					form.ShowDialog(this);
				}
				else
				{
					XpoZlecenia doWyswietlenia = zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, ses);
					if (doWyswietlenia == null)
					{
						return;
					}

					// Reload refreshes the object's values from the database before the shortage
					// list is built.
					doWyswietlenia.Reload();

					form = new ListaBrakowView(doWyswietlenia);
					form.ShowDialog(this);
				}
			}
			finally
			{
				// The session is disposed after the dialog closes, and also on the early return
				// when no order is found.
				if (ses != null) ses.Dispose();
			}
		}

		/// <summary>
		/// Shows details of the selected sub-order; the service lookup returns null when the
		/// sub-order is gone, and in that case nothing opens.
		/// </summary>
		private void wyswietlInfoZleceniaProd(object sender, EventArgs e)
		{
			// jeśli ktoś w trakcie twojego zapytania usunął zlecenie to dostanie null
			XpoZleceniaProdukcyjne panZlecProd = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(
				this.wybraneZlecenieGlowne, this.wybranePodzlecenieNumer);

			if (panZlecProd != null)
			{
				using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
				{
					panZlecProd = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(panZlecProd.Oid);
					var form = new ZlecenieProdukcyjneInfo(panZlecProd);
					form.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Shows the main order's own production record through ZlecenieGlowne, reloaded from the
		/// database in its existing session rather than a new one.
		/// </summary>
		private void wyswietlInfoZleceniaGlownego(object sender, EventArgs e)
		{
			// jeśli ktoś w trakcie twojego zapytania usunął zlecenie to dostanie null
			XpoZleceniaProdukcyjne panZlecProd = wybraneZlecenieGlowne.ZlecenieGlowne;
			if (panZlecProd == null)
			{
				MyMsgBox.Mess("Nie znaleziono zlecenia");
				return;
			}

			panZlecProd.Reload();
			var form = new ZlecenieProdukcyjneInfo(panZlecProd);
			form.ShowDialog(this);
		}

		/// <summary>
		/// Opens the issue list for the single selected sub-order, wrapped in a one-element list,
		/// after re-fetching it in a new session.
		/// </summary>
		private void wyswietlFormularzDoWydania(object sender, EventArgs e)
		{
			// jeśli ktoś w trakcie twojego zapytania usunął zlecenie to dostanie null
			XpoZleceniaProdukcyjne panZlecProd = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(
				this.wybraneZlecenieGlowne, this.wybranePodzlecenieNumer);

			if (panZlecProd != null)
			{
				using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
				{
					panZlecProd = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(panZlecProd.Oid);
					var form = new ListaDoWydania(new List<XpoZleceniaProdukcyjne>() {panZlecProd});
					form.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Previews the execution card report for the selected sub-order; nothing happens when it
		/// cannot be found.
		/// </summary>
		private void wyswietlKarteWykonania(object sender, EventArgs e)
		{
			XpoZleceniaProdukcyjne panZlecProd = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);

			if (panZlecProd == null)
			{
				return;
			}

			RapWykZlec karta = new RapWykZlec();
			karta.ArgZlec = panZlecProd;
			karta.ShowPreviewDialog();
		}

		/// <summary>
		/// Both column editors do nothing when no column is chosen.
		/// </summary>
		private void edytujUstawieniaKolumny(object sender, EventArgs e)
		{
			if (wybranaKolumna != null)
			{
				var form = new EdytorUstawienKolumny(wybranaKolumna);
				form.ShowDialog(this);
			}
		}

		private void edytujZaawnsowaneUstawieniaKolumny(object sender, EventArgs e)
		{
			if (wybranaKolumna != null)
			{
				// goły object bo jeżeli "nie wypali" zrzutowanie na ZleceniaKolumnaXPO to otworzy się okno ze zwykłym GridColumn'em
				var form = new EdytorUstawienZawansowany(wybranaKolumna);
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// Acts only when the checkbox differs from the stored setting, so setting it to the
		/// current value does not trigger a reload. The setting is saved before the full reload
		/// (argument true).
		/// </summary>
		private void cheZakoCzone_CheckedChanged(object sender, EventArgs e)
		{
			if (KonfigAplikacji.PobierzKonfig().WyswietlajZakonczoneZlecenia != checkEditZakonczone.Checked)
			{
				MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
				KonfigAplikacji.PobierzKonfig().WyswietlajZakonczoneZlecenia = checkEditZakonczone.Checked;
				OdswiezZlecenia(true);
				MyMsgBox.Wait();
			}
		}

		/// <summary>
		/// Ctrl+F opens search, F2 adds an order and F5 refreshes the view.
		/// </summary>
		private void Zlecenia_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.F)
			{
				cmdFind.Find();
			}
			else if (e.KeyCode == Keys.F2)
			{
				dodajZlecenie();
			}
			else if (e.KeyCode == Keys.F5)
			{
				odswiezWidok();
			}
		}

		/// <summary>
		/// Clears the Ctrl flag when the Control key is released over the grid.
		/// </summary>
		private void AdvBandedGridView1_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.ControlKey)
				this.IsCtrlPressed = false;
		}

		/// <summary>
		/// Negative handles (group and special rows) are not styled. The "Do terminu" cell is
		/// coloured by its int value: -1 gives red, 0 to 2 yellow, 3 and above green-yellow.
		/// </summary>
		private void AdvBandedGridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			if (e.RowHandle < 0)
				return;

			// obsługa kolorów dla kolumny Do terminu
			if (e.Column.FieldName == colDoTerminu.FieldName)
			{
				if (e.CellValue != null)
				{
					int iloscDniPoTerminiePlusDzis = ((int)e.CellValue);
					if (iloscDniPoTerminiePlusDzis < 0)
					{
						e.Appearance.BackColor = Color.Red;
					}
					else if (iloscDniPoTerminiePlusDzis < 3)
					{
						e.Appearance.BackColor = Color.Yellow;
					}
					else
					{
						e.Appearance.BackColor = Color.GreenYellow;
					}
				}
			}

			// kolorowanie wierszy
			if (e.RowHandle == AdvBandedGridView1.FocusedRowHandle)
			{
				// The focused row's cells get appPozostaleKolumny on top of any colour set above.
				e.CombineAppearance(appPozostaleKolumny);
			}

			// kolorowanie kolumn wydziałów
			if (wyrRegularneWydzial.IsMatch(e.Column.FieldName))
			{
				// Department columns are recognised by their field name. The cell text is tested
				// first against the finished pattern, then the in-progress pattern, and any other
				// text gets the default department look. Each case has a separate appearance for
				// the focused cell. A null value leaves only the styling applied earlier.
				var wartoscKomorki = AdvBandedGridView1.GetRowCellValue(e.RowHandle, e.Column);

				if (wartoscKomorki == null)
					return;

				if (wyrRegularneZlecenieZakonczone.IsMatch(wartoscKomorki.ToString()))
				{
					if (AdvBandedGridView1.FocusedColumn == e.Column && AdvBandedGridView1.FocusedRowHandle == e.RowHandle)
						e.CombineAppearance(appWydzialyZFocused);
					else
						e.CombineAppearance(appWydzialyZ);
				}
				else if (wyrRegularneZlecenieWTrakcie.IsMatch(wartoscKomorki.ToString()))
				{
					if ((AdvBandedGridView1.FocusedColumn == e.Column) && (AdvBandedGridView1.FocusedRowHandle == e.RowHandle))
						e.CombineAppearance(appWydzialyWFocused);
					else
						e.CombineAppearance(appWydzialyW);
				}
				else
				{
					if ((AdvBandedGridView1.FocusedColumn == e.Column) && (AdvBandedGridView1.FocusedRowHandle == e.RowHandle))
						e.CombineAppearance(appKolumnyWydzialyFocused);
					else
						e.CombineAppearance(appKolumnyWydzialy);
				}
			}
		}

		/// <summary>
		/// Builds the tooltip for a department cell, using the position stored by
		/// GetActiveObjectInfo rather than reading the mouse again.
		/// </summary>
		private void toolTipControllerDlaGrida_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
		{
			var view = gridControl1.GetViewAt(pozycjaMyszkiNaGridzie) as GridView;

			if (view == null)
				return;

			// sprawdzenie, gdzie kursor myszy znajdował się na Gridzie
			GridHitInfo hitInfo = view.CalcHitInfo(pozycjaMyszkiNaGridzie);

			// jeżeli jest na wierszu i komórce
			if (hitInfo.RowHandle >= 0 && hitInfo.Column != null)
			{
				// sprawdzenie wartości komórki
				object el = AdvBandedGridView1.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column);

				// jeżeli jest na kolumnie wydziału
				if (wyrRegularneWydzial.IsMatch(hitInfo.Column.FieldName) && (el != null))
				{
					// The order is resolved through the form's shared session, not a new one.
					XpoZlecenia znalezione = zwrocZlecenieZWierszaONumerze(hitInfo.RowHandle, sesja);

					if (znalezione != null)
					{
						// For rows below the top level, the parent order is fetched by ParentId
						// from the database (second argument true), because sub-orders are looked
						// up on the parent; only one level is climbed.
						if (znalezione.Poziom > 1)
						{
							int idParent = znalezione.ParentId;
							znalezione = sesja.GetObjectByKey<XpoZlecenia>(idParent, true);
						}
						StringBuilder wyp = new StringBuilder();

						int nrZlecProd;
						try
						{
							// Takes 2 characters from index 1 of the cell text; for a text "x12y"
							// this gives "12". Text that is too short, or a value that is not a
							// string (which gives null), throws here and becomes -1, so no tooltip
							// is shown.
							wyp = new StringBuilder(el as string, 1, 2, 2); // wyciąga dwa znaki numeru podzlecenia z wartości komórki
							nrZlecProd = XpoZleceniaProdukcyjne.GetIntFromNr(wyp.ToString());      //konwersja na int
						}
						catch
						{
							nrZlecProd = -1;
						}

						if (nrZlecProd >= 0)
						{
							XpoZleceniaProdukcyjne panZlecProd = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(znalezione, nrZlecProd);

							if (panZlecProd != null)
							{
								string wyswdymek = "Numer zlecenia : " + panZlecProd.PelnyNumer + "\n";

								// The component's goods code and name take priority; the product's
								// are used only when there is no component.
								if (panZlecProd.Skladnik != null)
								{
									wyswdymek += "Kod : " + panZlecProd.Skladnik.Towar.Kod + "\n";
									wyswdymek += "Nazwa : " + panZlecProd.Skladnik.Towar.Nazwa;
								}
								else if (panZlecProd.Produkt != null)
								{
									wyswdymek += "Kod : " + panZlecProd.Produkt.Kod + "\n";
									wyswdymek += "Nazwa : " + panZlecProd.Produkt.Nazwa;
								}

								// informacje o numerze pracownika i nazwisku
								string pracownik = "";
								if (panZlecProd.KodPracownika != null)
								{
									pracownik = "Pracownik :" + panZlecProd.KodPracownika.Kod + "/" + panZlecProd.KodPracownika.ImieNazwisko;
								}
								else
								{
									pracownik = "Brak przydzielonego pracownika";
								}
								wyswdymek += "\n" + pracownik;

								e.Title = "Zlecenie produkcyjne";
								e.ToolTip = wyswdymek;
								// The tooltip is shown only when every lookup succeeded; on any
								// earlier exit the event arguments are left unchanged.
								e.Show = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Stores the mouse position for BeforeShow and, for department cells with a value, gives
		/// the controller an object to show a tooltip for.
		/// </summary>
		private void toolTipControllerDlaGrida_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (e.SelectedControl != this.gridControl1)
				return;

			// zapamiętanie pozycji kursora w grid
			this.pozycjaMyszkiNaGridzie = e.ControlMousePosition;

			var view = this.gridControl1.GetViewAt(this.pozycjaMyszkiNaGridzie) as GridView;

			if (view == null)
				return;

			// sprawdzenie, gdzie kursor myszy znajdował się na Gridzie
			var hitInfo = view.CalcHitInfo(this.pozycjaMyszkiNaGridzie);

			// jeżeli jest na wierszu i komórce
			if (hitInfo.RowHandle >= 0 && hitInfo.Column != null)
			{
				// sprawdzenie wartości komórki
				object el = this.AdvBandedGridView1.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column);

				// jeżeli jest na kolumnie wydziału
				if (wyrRegularneWydzial.IsMatch(hitInfo.Column.FieldName) && (el != null))
				{
					// kursor musi mieć unikalną ścieżkę w innym wypadku tooltip się nie wyzwala za drugim razem
					object customInfo = hitInfo.HitTest.ToString() + hitInfo.RowHandle.ToString();

					// The key joins the hit-test kind and the row handle, for example "RowCell5",
					// so moving to another row yields a different key.
					e.Info = new ToolTipControlInfo(customInfo, "");
				}
			}
		}

		/// <summary>
		/// In the full list mode, cells of rows whose Poziom is not 1 are drawn with the text
		/// colour equal to the background, hiding their values. Columns in zawszeWyswietlaneKolumny
		/// stay readable. Only rows that come back as a DataRow are checked.
		/// </summary>
		private void AdvBandedGridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.RowHandle < 0)
				return;

			var bandedGridColumn = ((BandedGridView)AdvBandedGridView1).Columns.ColumnByName(e.Column.Name);

			if (pelnaListaZlecen)
			{
				int rowHandle = e.RowHandle;
				var drow = this.AdvBandedGridView1.GetDataRow(rowHandle);
				if ((drow != null) && ((Int32)drow["Poziom"] != 1))
				{
					if (!this.zawszeWyswietlaneKolumny.Contains(bandedGridColumn))
					{
						e.Appearance.ForeColor = e.Appearance.BackColor;
					}
				}
			}
		}

		/// <summary>
		/// Opens the operations form for the selected orders, loaded in a new session that lives
		/// until the form closes.
		/// </summary>
		private void simpleButtonOperacje_Click(object sender, EventArgs e)
		{
			MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");

			using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
			{
				ArrayList listaZlecen = this.pobierzWybraneZlecenia(sesja);

				Operacje form = new Operacje(listaZlecen);
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// Needs at least one selected row; the extended shortage list gets all selected orders
		/// from a new session.
		/// </summary>
		private void simpleButtonMaterialyPlus_Click(object sender, EventArgs e)
		{
			if (AdvBandedGridView1.SelectedRowsCount > 0)
			{
				Session ses = FabrykaSesjiXpo.PobierzNowaSesje();
				try
				{
					ArrayList listaZlecen = pobierzWybraneZlecenia(ses);

					var form = new ListaBrakowPlus(listaZlecen);
					form.ShowDialog(this);
				}
				finally
				{
					if (ses != null) ses.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Prints cards for the selected orders with Wykonaj(false); the all-cards handler below
		/// differs only in passing true. The view is refreshed after the session is disposed.
		/// </summary>
		private void simpleButtonWydrukKart_Click(object sender, EventArgs e)
		{
			if (this.AdvBandedGridView1.SelectedRowsCount > 0)
			{
				using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
				{
					var zleceniaXpo = this.PobierzListeWybranychZlecen(ses);

					using (var wydrukKartSpec = new WydrukKartSpec(zleceniaXpo))
					{
						wydrukKartSpec.Wykonaj(false);
					}
				}

				this.odswiezWidok();
			}
		}

		private void simpleButtonWydrukKartWszystkich_Click(object sender, EventArgs e)
		{
			if (this.AdvBandedGridView1.SelectedRowsCount > 0)
			{
				using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
				{
					var zleceniaXpo = this.PobierzListeWybranychZlecen(ses);

					using (var wydrukKartSpec = new WydrukKartSpec(zleceniaXpo))
					{
						wydrukKartSpec.Wykonaj(true);
					}
				}

				this.odswiezWidok();
			}
		}

		/// <summary>
		/// Prints the order card for the focused row only, if its order can be resolved.
		/// </summary>
		private void simpleButtonWydrukKartyZlecenia_Click(object sender, EventArgs e)
		{
			using (Session ses = FabrykaSesjiXpo.PobierzNowaSesje())
			{
				XpoZlecenia zleceniaXpo = zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, ses);
				if (zleceniaXpo != null)
				{
					this.rap.Karta_Zlecenia(zleceniaXpo);
				}
			}
		}

		/// <summary>
		/// Leaving the form calls Menu(false).
		/// </summary>
		private void Zlecenia_Deactivate(object sender, EventArgs e)
		{
			Menu(false);
		}

		private void Zlecenia_Enter(object sender, EventArgs e)
		{
			// Entering the form records it in Db.CurrentForm.
			Db.CurrentForm = this; // jak zawsze
		}

		private void xpCollection_ResolveSession(object sender, ResolveSessionEventArgs e)
		{
			// Collections bound to the form resolve to its shared session field, which is separate
			// from the short-lived sessions opened by the handlers.
			e.Session = sesja;
		}

		private void wydrukPodzlecenWybierzPodzlecenia(object sender, EventArgs e)
		{
			using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
			{
				ArrayList listaZlecen = pobierzWybraneZlecenia(ses);

				List<XpoZlecenia> zlecenia = new List<XpoZlecenia>();
				// Copies the untyped list into a typed one for the sub-order picker, which is
				// shown without an owner window.
				foreach (XpoZlecenia item in listaZlecen)
				{
					zlecenia.Add(item);
				}

				WyborPodzlecenView wydrukPodzlecen = new WyborPodzlecenView(zlecenia);
				wydrukPodzlecen.ShowDialog();
			}
		}

		private void AdvBandedGridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// While a target row index is stored, any focus move elsewhere is pushed back to it.
			// For example, with 7 stored, a move to row 3 calls UstawFocusNaWiersz(7) and returns;
			// when focus arrives on 7, the index is cleared.
			if (IndexWybranegoWiersza.HasValue && e.FocusedRowHandle != IndexWybranegoWiersza.Value)
			{
				UstawFocusNaWiersz(IndexWybranegoWiersza.Value);
				return;
			}

			// Once focus is on the stored row the index is cleared, so later focus moves are not pushed back.
			IndexWybranegoWiersza = null;
		}

		#endregion Event Handlers

		#endregion Methods
	}
}
