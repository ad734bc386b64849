/*
 * Shows one order's product rows and the operations of its production orders in two grids, then
 * writes the user's edits back when the form closes. The constructor builds the rows once.
 * ProduktyZlecenia records each row's starting values, so FormClosing can write and save only the
 * fields that differ. Operations are edited directly on their persisted objects and saved as a
 * whole list. Department changes come only through the button, which looks up the chosen
 * department in the order's own session.
 */
using AppTools;
using DevExpress.Xpo;
using Alrizo.Baza.Tabele;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.GUI.Forms.ZleceniaForms
{
	public partial class SklanikiZleceniaWidok : DevExpress.XtraEditors.XtraForm
	{
		private XpoZlecenia _zlecenie;
		/// <summary>
		/// Taken from the order itself, so saves and lookups happen in the same session that owns
		/// the order's objects.
		/// </summary>
		private Session _session;

		public SklanikiZleceniaWidok(XpoZlecenia zlecenie)
		{
			_session = zlecenie.Session;

			InitializeComponent();

			// Set after InitializeComponent, so it overrides the Font mode the designer assigns.
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

			_zlecenie = zlecenie;
			// Needs _zlecenie already set, because loading reads from it.
			zaladujDaneGridow();
		}

		/// <summary>
		/// Bound to the products grid and walked again in FormClosing to find what changed.
		/// </summary>
		private List<ProduktyZlecenia> produktyZlecenia = new List<ProduktyZlecenia>();

		private List<XpoZleceniaOperacje> _opercjeZlecenia = new List<XpoZleceniaOperacje>();

		private void zaladujDaneGridow()
		{
			// The head row is added first and only when a main production order exists.
			if (_zlecenie.ZlecenieGlowne != null)
			{
				produktyZlecenia.Add(new ProduktyZlecenia(_zlecenie));
			}

			foreach (XpoZleceniaSkladniki skladnik in _zlecenie.Skladniki)
			{
				// Only components whose product type equals "P" get a row; other components are
				// not shown or written.
				if (skladnik.Towar.TypSkladnika == "P")
				{
					var pz = new ProduktyZlecenia(skladnik);
					produktyZlecenia.Add(pz);
				}
			}

			gridControlProdukty.DataSource = produktyZlecenia;

			_opercjeZlecenia = new List<XpoZleceniaOperacje>();

			// Flattens the operations of every production order into one list. This replaces the
			// designer's XPCollection binding for the operations grid.
			_opercjeZlecenia.AddRange(_zlecenie.ZlecProd.Cast<XpoZleceniaProdukcyjne>().SelectMany(zp => zp.Operacje.Cast<XpoZleceniaOperacje>()));

			gridControlOperacje.DataSource = _opercjeZlecenia;
		}

		private void SklanikiZleceniaWidok_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Grid edits change the operation objects directly, so the whole list is saved,
			// whether or not anything was edited.
			_session.Save(_opercjeZlecenia);

			foreach (var produktZlecenia in produktyZlecenia)
			{
				// Component rows store edits as Nadpisujacy* overrides on the component. The
				// linked production order then copies the cost data from the component and is
				// saved again.
				if (produktZlecenia.Skladnik != null)
				{
					bool zrobilZapis = false;

					if (produktZlecenia.ZmienionoWydzial)
					{
						produktZlecenia.Skladnik.NadpisujacyWydzial = produktZlecenia.Wydzial;
						zrobilZapis = true;
					}
					if (produktZlecenia.ZmienionoKosztyNarzutMaterialow)
					{
						produktZlecenia.Skladnik.NadpisujacyKosztyNarzutMaterialow = produktZlecenia.KosztyNarzutMaterialow;
						zrobilZapis = true;
					}
					if (produktZlecenia.ZmienionoKosztyNarzutRobocizny)
					{
						produktZlecenia.Skladnik.NadpisujacyKosztyNarzutRobocizny = produktZlecenia.KosztyNarzutRobocizny;
						zrobilZapis = true;
					}
					if (produktZlecenia.ZmienionoKosztyNarzutZarzadu)
					{
						produktZlecenia.Skladnik.NadpisujacyKosztyNarzutZarzadu = produktZlecenia.KosztyNarzutZarzadu;
						zrobilZapis = true;
					}
					if (produktZlecenia.ZmienionoStawke)
					{
						produktZlecenia.Skladnik.NadpisujacyStawka = produktZlecenia.Stawka;
						zrobilZapis = true;
					}

					// Nothing is saved when every Zmieniono* flag is false.
					if (zrobilZapis == true)
					{
						produktZlecenia.Skladnik.Save();

						if (produktZlecenia.ZlecenieProdukcyjne != null)
						{
							produktZlecenia.ZlecenieProdukcyjne.PrzepiszDaneKosztoweZeSkladnika();
							produktZlecenia.ZlecenieProdukcyjne.Save();
						}
					}
				}
				else if (produktZlecenia.ZlecenieProdukcyjne != null)
				{
					// Rows with no component, which here means only the head row, write straight
					// onto the production order's own fields. Rows with neither a component nor a
					// production order are skipped.
					bool zrobilZapis = false;
					if (produktZlecenia.ZmienionoWydzial)
					{
						produktZlecenia.ZlecenieProdukcyjne.Wydzial = produktZlecenia.Wydzial;
						zrobilZapis = true;
					}
					if (produktZlecenia.ZmienionoKosztyNarzutMaterialow)
					{
						produktZlecenia.ZlecenieProdukcyjne.NarzutMat = produktZlecenia.KosztyNarzutMaterialow;
						zrobilZapis = true;
					}
					if (produktZlecenia.ZmienionoKosztyNarzutRobocizny)
					{
						produktZlecenia.ZlecenieProdukcyjne.NarzutRob = produktZlecenia.KosztyNarzutRobocizny;
						zrobilZapis = true;
					}
					if (produktZlecenia.ZmienionoKosztyNarzutZarzadu)
					{
						produktZlecenia.ZlecenieProdukcyjne.KosztyNarzutZarzadu = produktZlecenia.KosztyNarzutZarzadu;
						zrobilZapis = true;
					}
					if (produktZlecenia.ZmienionoStawke)
					{
						produktZlecenia.ZlecenieProdukcyjne.Stawka = produktZlecenia.Stawka;
						zrobilZapis = true;
					}

					if(zrobilZapis == true)
					{
						produktZlecenia.ZlecenieProdukcyjne.Save();
					}
				}
			}
		}

		private void simpleButtonZmienWydzial_Click(object sender, EventArgs e)
		{
			var wybranyPrzedmiot = gridViewProdukty.GetRow(gridViewProdukty.FocusedRowHandle) as ProduktyZlecenia;

			if (wybranyPrzedmiot == null)
			{
				return;
			}

			// A row whose production order already has a department cannot be changed. A
			// production order with no department is still allowed.
			if (wybranyPrzedmiot.ZlecenieProdukcyjne != null && wybranyPrzedmiot.ZlecenieProdukcyjne.Wydzial != null)
			{
				MyMsgBox.Mess("Nie można zmienić wydziału na otwartych zleceniach produkcyjnych");
			}
			else
			{
				var slowWydzialy = new SlowWydzialy(null, true);
				slowWydzialy.ShowDialog(this);

				// If the dialog closes without a choice, the row keeps its department.
				if (slowWydzialy.WybranyWydzial != null)
				{
					// Reloaded by Oid in this form's session, so the object written to the
					// component or order belongs to the same session that saves it.
					wybranyPrzedmiot.Wydzial = _session.GetObjectByKey<XpoWydzialy>(slowWydzialy.WybranyWydzial.Oid);
					gridViewProdukty.RefreshData();
				}
			}
		}

		/// <summary>
		/// The button's DialogResult set in the designer closes the form, so the saving happens in
		/// FormClosing.
		/// </summary>
		private void simpleButtonZamknij_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// A flat, editable view of one product row that keeps its initial values so changes can be
		/// detected.
		/// </summary>
		internal class ProduktyZlecenia
		{
			public ProduktyZlecenia(XpoZleceniaSkladniki skladnik)
			{
				Towar = skladnik.Towar;
				ZlecenieProdukcyjne = skladnik.Zlecprod as XpoZleceniaProdukcyjne;
				Skladnik = skladnik;
				inicjalizujPola(skladnik);
			}

			public ProduktyZlecenia(XpoZlecenia zlecenie)
			{
				Towar = zlecenie.ProduktGlowny;
				ZlecenieProdukcyjne = zlecenie.ZlecenieGlowne;
				inicjalizujPola();
			}

			private void inicjalizujPola(XpoZleceniaSkladniki skladnik = null)
			{
				// A linked production order always decides the department, even when its Wydzial
				// is null. Only rows without one fall back to the component override, then to the
				// product default.
				Wydzial = ZlecenieProdukcyjne != null ? ZlecenieProdukcyjne?.Wydzial : skladnik?.NadpisujacyWydzial ?? Towar.Wydzial;

				// The same order of sources applies to each cost value: production order, then
				// component override, then product default.
				Stawka = ZlecenieProdukcyjne?.Stawka ?? skladnik?.NadpisujacyStawka ?? Towar.Stawka;

				KosztyNarzutMaterialow = ZlecenieProdukcyjne?.NarzutMat ?? skladnik?.NadpisujacyKosztyNarzutMaterialow ?? Towar.NarzutMat;

				KosztyNarzutRobocizny = ZlecenieProdukcyjne?.NarzutRob ?? skladnik?.NadpisujacyKosztyNarzutRobocizny ?? Towar.NarzutRob;

				KosztyNarzutZarzadu = ZlecenieProdukcyjne?.KosztyNarzutZarzadu ?? skladnik?.NadpisujacyKosztyNarzutZarzadu ?? Towar.KosztyZarzadu;

				// Snapshot taken after resolving, so a value the user never touched is never
				// reported as changed.
				OryginalnyWydzial = Wydzial;
				OryginalnyStawka = Stawka;
				OryginalnyKosztyNarzutMaterialow = KosztyNarzutMaterialow;
				OryginalnyKosztyNarzutRobocizny = KosztyNarzutRobocizny;
				OryginalnyKosztyNarzutZarzadu = KosztyNarzutZarzadu;
			}

			public XpoTowary Towar { get; set; }

			public XpoZleceniaProdukcyjne ZlecenieProdukcyjne { get; set; }

			public XpoZleceniaSkladniki Skladnik { get; set; }

			public XpoWydzialy Wydzial { get; set; }

			public decimal Stawka { get; set; }

			public decimal KosztyNarzutMaterialow { get; set; }

			public decimal KosztyNarzutRobocizny { get; set; }

			public decimal KosztyNarzutZarzadu { get; set; }

			private XpoWydzialy OryginalnyWydzial { get; set; }

			private decimal OryginalnyStawka { get; set; }

			private decimal OryginalnyKosztyNarzutMaterialow { get; set; }

			private decimal OryginalnyKosztyNarzutRobocizny { get; set; }

			private decimal OryginalnyKosztyNarzutZarzadu { get; set; }


			/// <summary>
			/// The department is compared by reference. Setting any value back to its original
			/// makes it count as unchanged, so it is not written.
			/// </summary>
			public bool ZmienionoWydzial => Wydzial != OryginalnyWydzial;
			public bool ZmienionoStawke => Stawka != OryginalnyStawka;
			public bool ZmienionoKosztyNarzutMaterialow => KosztyNarzutMaterialow != OryginalnyKosztyNarzutMaterialow;
			public bool ZmienionoKosztyNarzutRobocizny => KosztyNarzutRobocizny != OryginalnyKosztyNarzutRobocizny;
			public bool ZmienionoKosztyNarzutZarzadu => KosztyNarzutZarzadu != OryginalnyKosztyNarzutZarzadu;
		}

	}
}
