/*
 * Event handlers for the item editing form that move values between its editor controls and the
 * `towar` object, switch the form between product ("P") and material ("M") modes, check input
 * before saving and open related dialogs. A type change passes through rgbTyp_EditValueChanging,
 * which can cancel it or set czyZmienionoTypTowaru, and then through changProdMat, which enables
 * or hides the product controls and may copy a structure from another product. Saving is split in
 * two: btnZapisz_Enter validates and sets the button's DialogResult, and btnZapisz_Click writes
 * the controls back to towar, stores the structure dataset into it and saves. The handlers share
 * the form fields towar, sesja, stawka, czyEdit, czyOtwarte and czyZmienionoTypTowaru.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraTab.ViewInfo;
using DevExpress.Xpo;
using Alrizo.Baza;
using static Alrizo.Baza.Db;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Towary;
using Alrizo.GUI.Forms.FormularzeDialogowe;
using Alrizo.GUI.Forms.Struktura;
using Alrizo.GUI.Forms.Zalaczniki;
using Alrizo.Types;
using Alrizo.Dodatki.StrukturyImportEksportJson.Logika;

namespace Alrizo.GUI.Forms
{
	public partial class EditTowar : XtraForm
	{
		private void DokEdit_Load(object sender, EventArgs e)
		{
			// The department lookup shows the stored department only for a product that has one;
			// every other case starts with the lookup empty.
			if (towar.TypSkladnika == "P" && towar.Wydzial != null)
			{
				lookUpWydzial.EditValue = towar.Wydzial.This;
			}
			else
			{
				lookUpWydzial.EditValue = null;
			}
			MyMsgBox.Wait();
		}

		private void btnZapisz_Click(object sender, EventArgs e)
		{
			// Product mode copies each production field from its editor; the unboxing casts need
			// the editors to hold non-null values of exactly these types.
			if (rgbTyp.Text == "P")
			{
				towar.Wydzial = (XpoWydzialy)lookUpWydzial.EditValue;
				towar.Tpz = (decimal)textEditTpz.EditValue;
				towar.Tj = (decimal)textEditTj.EditValue;
				towar.TransportNarzut = (decimal)textEditTransport.EditValue;
				towar.WielkoscPartii = (decimal)textEditWielkosc.EditValue;
				towar.Tkw = (decimal)textEditTkw.EditValue;
				towar.ProcentBraków = (decimal)textEditBraki.EditValue;
				towar.ProduktGotowy = (bool)checkProduktGotowy.EditValue;
				towar.NarzutMat = (decimal)textEditNarzutMat.EditValue;
				towar.NarzutRob = (decimal)textEditNarzutRob.EditValue;
				towar.MiejscePowstawaniaKosztow = textEditMPK.Text;
				towar.NormaNaGodzine = (decimal)textEditNormaSztH.EditValue;
				// A radio value of 1 selects the global rate; any other value selects the
				// individual rate.
				if ((int)radioStawka.EditValue == 1)
				{
					towar.TypStawki = TypStawkiEnum.Globalna;
				}
				else
				{
					towar.TypStawki = TypStawkiEnum.Indywidualna;
				}
				towar.Stawka = (decimal)textStawka.EditValue;
				towar.KosztyZarzadu = (decimal)textEditKosztyZarzadu.EditValue;
			}
			else
			{
				// A non-product keeps no production data: times, batch size, overheads and scrap
				// go to zero and the rate type to Brak, but the cost centre, hourly norm and
				// management costs are left as they are.
				towar.Wydzial = null;
				towar.Tpz = 0m;
				towar.Tj = 0m;
				towar.TransportNarzut = 0m;
				towar.WielkoscPartii = 0m;
				towar.Tkw = 0m;
				towar.TypStawki = TypStawkiEnum.Brak;
				towar.Stawka = 0m;
				towar.ProcentBraków = 0m;
				towar.ProduktGotowy = false;
				towar.NarzutMat = 0m;
				towar.NarzutRob = 0m;
			}
			towar.TypSkladnika = rgbTyp.Text;
			towar.NrRysunku = textNrRysunku.Text;
			towar.Notatki = memoNotatka.Text;
			towar.DodatkowaNotatka = memoEditDodatkowyOpis.Text;
			towar.GrupaProduktow = (lookUpEditGrupaProduktu.EditValue as XpoProdukty);
			towar.RozszerzonaNazwa = textEditNazwaRozszerzona.Text;
			towar.RozszerzonyKod = textEditKodDodatkowy.Text;
			// The "brak" choice is stored as an empty string, and an empty combo leaves the stored
			// setting unchanged.
			if (comboEditWyswietlanaCenaNaStrukturze.EditValue != null)
			{
				string cenaDoWyswietlania;
				if ((cenaDoWyswietlania = comboEditWyswietlanaCenaNaStrukturze.EditValue.ToString()) != null && cenaDoWyswietlania == "brak")
				{
					cenaDoWyswietlania = string.Empty;
				}
				towar.CenaDoWyswietlaniaNaStrukturze = cenaDoWyswietlania;
			}
			towar.Jednostka = comboBoxEditJednostka.EditValue.ToString();
			// Precision is stored only when the override box is ticked and the value differs from
			// the unit's default; otherwise it is null. Example: with a default of 2 and a ticked
			// override, an editor value of 3 stores 3 and a value of 2 stores null. A unit missing
			// from the dictionary leaves Precyzja untouched.
			SlownikJednostka slownikJednostka = JednostkiSerwis.PobierzSlownikJednostek().FirstOrDefault((SlownikJednostka jm) => jm.Symbol == towar.Jednostka);
			if (slownikJednostka != null)
			{
				if ((int)textEditPrecyzja.EditValue != slownikJednostka.PrecyzjaWynikowa && checkEditNadpiszPrecyzje.Checked)
				{
					towar.Precyzja = new int?((int)textEditPrecyzja.EditValue);
				}
				else
				{
					towar.Precyzja = null;
				}
			}
			// The main warehouse is overwritten only when one is chosen. An empty lookup keeps the
			// stored id, which ResetujUstawieniaMagazynow may already have set to 0. An empty
			// intermediate warehouse is stored as 0.
			if (lookUpMagazyn.EditValue != null)
			{
				towar.MagazynId = (int)lookUpMagazyn.EditValue;
			}
			if (lookUpEditMagazynPosredni.EditValue != null)
			{
				towar.MagazynPosredniId = (int)lookUpEditMagazynPosredni.EditValue;
			}
			else
			{
				towar.MagazynPosredniId = 0;
			}
			// The structure dataset is written into towar before the check. Components whose item
			// is flagged as deleted only produce a warning, and the save still goes ahead.
			dsStruktura.SaveToProdukt(towar);
			if (dsStruktura.Warianty.Any((KeyValuePair<Alrizo.Baza.Ds.DsStruktura.StrukturaRow, XpoWarianty> x) => x.Value.Skladniki.OfType<XpoSkladniki>().Any((XpoSkladniki y) => y.Skladnik.Usuniety)))
			{
				MyMsgBox.Mess("Nie wszystkie pozycje struktury istnieją w systemie magazynowym");
			}
			towar.Save();
			// When the type was switched away from material while the form was open, the item's
			// component entries are reloaded after saving. If any structure uses this item, the
			// user is warned and the ProdSklad dialog opens.
			if (czyZmienionoTypTowaru)
			{
				towar.Skladniki.Reload();
				if (towar.Skladniki.Count > 0)
				{
					MyMsgBox.Mess("Zmiana tego towaru na produkt zmieni także strukturę produktów, proszę zaktualizować ich strukturę");
					ProdSklad prodSklad = new ProdSklad(towar);
					prodSklad.ShowDialog(this);
				}
			}
		}

		private void rgbTyp_EditValueChanged(object sender, EventArgs e)
		{
			changProdMat();
		}

		private void changProdMat()
		{
			// This is compared with the stored type before the first switch to "P" below updates
			// towar, so that switch also resets the warehouses.
			if (rgbTyp.Text != towar.TypSkladnika)
			{
				ResetujUstawieniaMagazynow();
			}
			if (rgbTyp.Text == "P")
			{
				lookUpWydzialitem.Enabled = true;
				groupControlTypSkladnikaItem.Enabled = true;
				groupControlKosztyPracyitem.Enabled = true;
				groupControlNarzutitem.Enabled = true;
				btnStruktura.Enabled = true;
				btnStruktura.Visible = true;
				btnMaszyny.Visible = true;
				btnOperacje.Visible = true;
				checkProduktGotowy.Visible = true;
				readProdParam();
				// The first switch from material to product changes and saves towar at once,
				// before the Save button is pressed. When configured, it also offers to copy the
				// structure and operations from another product.
				if (towar != null && towar.TypSkladnika == "M")
				{
					towar.TypSkladnika = "P";
					if (KonfigAplikacji.PobierzKonfig().wyswietlajPytajOKopiowanieStrukturyPrzyZmianieNaProdukt)
					{
						CzyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView czyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView = new CzyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView();
						if (czyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView.ShowDialog() == DialogResult.OK)
						{
							WybSkladnik wybSkladnik = new WybSkladnik("P", sesja);
							if (wybSkladnik.ShowDialog(this) == DialogResult.OK && wybSkladnik.WybranySkladnik != null)
							{
								// A lone default variant named "Nowy" is deleted so the copied
								// structure takes its place instead of standing beside it.
								if (towar.AktywneWarianty.Count == 1 && towar.AktywneWarianty[0].Nazwa == "Nowy")
								{
									towar.AktywneWarianty[0].Delete();
								}
								// A chosen item with Oid <= 0 ends the method here, after any
								// "Nowy" variant has been deleted. The save, initStruktura, the
								// default department and the refresh of the extended name and code
								// are all skipped.
								if (wybSkladnik.WybranySkladnik.Oid <= 0)
								{
									return;
								}
								TowarySerwis towarySerwis = new TowarySerwis();
								towarySerwis.KopiujStruktureIOperacje(wybSkladnik.WybranySkladnik, towar);
								if (czyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView.ImportujPolaDodatkowe)
								{
									towarySerwis.KopiujPolaDodatkowe(wybSkladnik.WybranySkladnik, towar);
								}
								if (czyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView.ImportujZakladkeDodatkowe)
								{
									towarySerwis.KopiujZakladkeDodatkowe(wybSkladnik.WybranySkladnik, towar);
									OdswiezZakladkeDodatkowe();
								}
								MyMsgBox.Wait();
							}
						}
					}
					towar.Save();
					initStruktura();
				}
				// The configured default department symbol fills the lookup only when the item has
				// no department yet and a department with that symbol exists.
				if (TowarySerwis.Konfiguracja != null && towar.Wydzial == null && !string.IsNullOrEmpty(TowarySerwis.Konfiguracja.DomyslnySymbolPunktuMonitorowania))
				{
					XpoWydzialy xpoWydzialy = sesja.Query<XpoWydzialy>().FirstOrDefault((XpoWydzialy w) => w.Symbol == TowarySerwis.Konfiguracja.DomyslnySymbolPunktuMonitorowania);
					if (xpoWydzialy != null)
					{
						lookUpWydzial.EditValue = xpoWydzialy;
					}
				}
			}
			else
			{
				// Material mode zeroes the production editors and disables their groups. The scrap
				// percentage is cleared on the object itself rather than in textEditBraki.
				lookUpWydzial.EditValue = null;
				textEditTj.EditValue = 0;
				textEditTpz.EditValue = 0;
				textEditTransport.EditValue = 0;
				textEditWielkosc.EditValue = 0;
				textEditTkw.EditValue = 0;
				towar.ProcentBraków = 0m;
				textStawka.EditValue = 0.00m;
				textEditKosztyZarzadu.EditValue = 0.00m;
				groupControlKosztyPracyitem.Enabled = false;
				groupControlNarzutitem.Enabled = false;
				lookUpWydzialitem.Enabled = false;
				btnStruktura.Enabled = false;
				btnStruktura.Visible = false;
				btnMaszyny.Visible = false;
				btnOperacje.Visible = false;
				checkProduktGotowy.Visible = false;
				checkProduktGotowy.EditValue = false;
			}
			// These are reloaded from towar because copying the additional tab may have replaced
			// them.
			textEditNazwaRozszerzona.Text = towar.RozszerzonaNazwa;
			textEditKodDodatkowy.Text = towar.RozszerzonyKod;
			MyMsgBox.Wait();
		}

		private void OdswiezZakladkeDodatkowe()
		{
			// Pushes the fields copied by KopiujZakladkeDodatkowe from towar back into the
			// additional tab's controls.
			textEditNazwaRozszerzona.Text = towar.RozszerzonaNazwa;
			textEditKodDodatkowy.Text = towar.RozszerzonyKod;
			textNrRysunku.Text = towar.NrRysunku;
			memoNotatka.Text = towar.Notatki;
			lookUpMagazyn.EditValue = towar.MagazynId;
			lookUpEditMagazynPosredni.EditValue = towar.MagazynPosredniId;
			textEditMPK.Text = towar.MiejscePowstawaniaKosztow;
			textEditNormaSztH.EditValue = towar.NormaNaGodzine;
			comboEditWyswietlanaCenaNaStrukturze.EditValue = towar.CenaDoWyswietlaniaNaStrukturze;
			textEditKosztyZarzadu.EditValue = towar.KosztyZarzadu;
			memoEditDodatkowyOpis.Text = towar.DodatkowaNotatka;
		}

		private void ResetujUstawieniaMagazynow()
		{
			// Clears both the stored warehouse id and its lookup. It is called when the item type
			// or the finished-product flag moves away from its stored value.
			MyMsgBox.Wait("Resetowanie ustawień magazynów.");
			towar.MagazynId = 0;
			lookUpMagazyn.EditValue = null;
			MyMsgBox.Wait();
		}

		private void readProdParam()
		{
			textEditKosztyZarzadu.EditValue = towar.KosztyZarzadu;
			textEditTj.EditValue = towar.Tj;
			textEditTpz.EditValue = towar.Tpz;
			textEditBraki.EditValue = towar.ProcentBraków;
			textEditTransport.EditValue = towar.TransportNarzut;
			textEditWielkosc.EditValue = towar.WielkoscPartii;
			textEditTkw.EditValue = towar.Tkw;
			textEditNarzutMat.EditValue = towar.NarzutMat;
			textEditNarzutRob.EditValue = towar.NarzutRob;
			// A stored rate type above zero selects radio index (value − 1) and takes the item's
			// own rate. Otherwise the global Param type and hourly rate are used the same way.
			// When both are zero, index 0 is selected and stawka keeps its previous value.
			if ((int)towar.TypStawki > 0)
			{
				radioStawka.SelectedIndex = (int)(towar.TypStawki - 1);
				stawka = towar.Stawka;
			}
			else if ((int)Param.TypStawki > 0)
			{
				radioStawka.SelectedIndex = (int)(Param.TypStawki - 1);
				stawka = Param.StawkaZaGodzine;
			}
			else
			{
				radioStawka.SelectedIndex = 0;
			}
			setStawkaEnabled();
		}

		private void btnZapisz_Enter(object sender, EventArgs e)
		{
			// Enter fires when the button gets focus, before Click. The result is preset to OK and
			// lowered to None on failed validation, which keeps the form open. For a zero rate,
			// the global setting decides: block the save, ask the user, or for any other value
			// allow it.
			btnZapisz.DialogResult = DialogResult.OK;
			if (rgbTyp.Text == "P")
			{
				if (lookUpWydzial.EditValue == null)
				{
					MyMsgBox.Mess("Proszę wybrać wydział");
					lookUpWydzial.Focus();
					btnZapisz.DialogResult = DialogResult.None;
					return;
				}
				if ((decimal)textStawka.EditValue == 0m)
				{
					if (Param.KontrolaZerowejStawki == KontrolaZerowejStawkiEnum.BlokowzacNieDozwolone)
					{
						MyMsgBox.Mess("Stawka nie może być zerowa");
						btnZapisz.DialogResult = DialogResult.None;
						return;
					}
					if (Param.KontrolaZerowejStawki == KontrolaZerowejStawkiEnum.Pytaj)
					{
						if (!MyMsgBox.NieTak("Stawka nie powinna być zerowa \nCzy chcesz ją zostawić zerową ?"))
						{
							btnZapisz.DialogResult = DialogResult.None;
							return;
						}
						// After the user confirms a zero rate, PerformClick triggers the save
						// handler directly.
						btnZapisz.PerformClick();
					}
				}
			}
		}

		private void rgbTyp_EditValueChanging(object sender, ChangingEventArgs e)
		{
			// EditValueChanging runs before the new value is applied, and setting e.Cancel keeps
			// the old one. A product whose active variants contain any component cannot be
			// switched to another type.
			if (towar.AktywneWarianty.Count > 0)
			{
				bool maSkladniki = false;
				foreach (XpoWarianty aktywneWariant in towar.AktywneWarianty)
				{
					if (aktywneWariant.Skladniki.Count > 0)
					{
						maSkladniki = true;
						break;
					}
				}
				if (maSkladniki && e.OldValue.ToString().Equals("P"))
				{
					MyMsgBox.Mess("Ten produkt ma składniki\nNie można go zmienić");
					e.Cancel = true;
					return;
				}
			}
			// Only a switch away from material made while czyOtwarte is true sets the flag that
			// btnZapisz_Click checks after saving.
			if (e.OldValue.ToString().Equals("M") && czyOtwarte)
			{
				czyZmienionoTypTowaru = true;
			}
		}

		private void setStawkaEnabled()
		{
			// Copies the stawka field into the rate editor and always enables the rate item,
			// whatever radio option is chosen.
			textStawka.EditValue = stawka;
			textStawkaAkordowaitem.Enabled = true;
		}

		private void radioStawka_SelectedIndexChanged(object sender, EventArgs e)
		{
			setStawkaEnabled();
		}

		private void Form_Activated(object sender, EventArgs e)
		{
			App.CurrentForm = this;
		}

		private void btnStruktura_Click(object sender, EventArgs e)
		{
			if (!Upraw.GetAuth("skladStruktura"))
			{
				return;
			}
			// The structure is allowed if either the stored type or the current radio choice is
			// "P". The global configuration chooses between the old and new structure screens.
			if (towar.TypSkladnika != "P" && rgbTyp.Text != "P")
			{
				MyMsgBox.Wait();
				MyMsgBox.Mess("Strukturę może mieć tylko produkt");
			}
			else if (!KonfigAplikacjiGlobalny.PobierzKonfig().CzyUzywacNowegoEkranuStruktury)
			{
				new StrukturaProduktu(towar, dsTowary, dsStruktura, czyEdit).ShowDialog(this);
			}
			else
			{
				new StrukturaProduktuNewView(towar, czyEdit).ShowDialog(this);
			}
		}

		private void EditTowar_Closing(object sender, CancelEventArgs e)
		{
			// Cancelling in edit mode asks for confirmation, and answering no keeps the form open.
			if (czyEdit && base.DialogResult == DialogResult.Cancel && !MyMsgBox.NieTak("Czy na pewno chcesz wyjsć bez zapisu ?"))
			{
				e.Cancel = true;
			}
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
		}

		private void btnMaszyny_Click(object sender, EventArgs e)
		{
			new SlowTowMasz(towar, czyEdit, null).ShowDialog(this);
		}

		private void btnNarzedzia_Click(object sender, EventArgs e)
		{
			new NarzedziaTowaruView(towar).ShowDialog(this);
		}

		private void btnOperacje_Click(object sender, EventArgs e)
		{
			MyMsgBox.Mess("Operacje definujemy teraz na poziomie wariantu na ekranie struktury.");
		}

		private void cmdKart_Click(object sender, EventArgs e)
		{
			if (!Upraw.GetAuth("edycja_kartoteki"))
			{
				return;
			}
			// After the warehouse card is edited, towar is reloaded and the form re-initialised so
			// the changes appear.
			Mag.DispTow(towar.TowId);
			towar.Reload();
			initData(false);
			base.Refresh();
		}

		private void EditTowar_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		private void sbZalaczniki_Click(object sender, EventArgs e)
		{
			// The view and presenter reference each other, and the attachments are read-only
			// unless the form is in edit mode.
			IZalacznikiWidok zalacznikiWidok = new ZalacznikiWidok();
			ZalacznikiPresenter zalacznikiPresenter = new ZalacznikiPresenter();
			zalacznikiWidok.Presenter = zalacznikiPresenter;
			zalacznikiPresenter.ObiektZZalacznikami = towar;
			zalacznikiPresenter.Widok = zalacznikiWidok;
			zalacznikiPresenter.TylkoDoOdczytu = !czyEdit;
			zalacznikiPresenter.WyswietlWidok();
		}

		private void btnStrukturaOperacyjna_Click(object sender, EventArgs e)
		{
			if (!Upraw.GetAuth("skladStruktura"))
			{
				return;
			}
			// The operational structure is edited for a chosen variant, and the structure view is
			// rebuilt only when that dialog returns OK.
			WybWariant wybWariant = new WybWariant(towar, false);
			if (wybWariant.ShowDialog(this) == DialogResult.OK && wybWariant.Wariant != null)
			{
				StrukturaOperacyjnaProduktu strukturaOperacyjnaProduktu = new StrukturaOperacyjnaProduktu(wybWariant.Wariant);
				if (strukturaOperacyjnaProduktu.ShowDialog(this) == DialogResult.OK)
				{
					initStruktura();
				}
			}
		}

		private void btnPrzeliczTj_Click(object sender, EventArgs e)
		{
			PrzeliczTjWidok przeliczTjWidok = new PrzeliczTjWidok();
			if (przeliczTjWidok.ShowDialog(this) == DialogResult.OK)
			{
				textEditTj.EditValue = przeliczTjWidok.TjJednostkowe;
			}
		}

		private void xpCollection_ResolveSession(object sender, ResolveSessionEventArgs e)
		{
			// XPCollections on the form take the form's session when one exists, so their objects
			// share a session with towar.
			if (sesja != null)
			{
				e.Session = sesja;
			}
		}

		private void checkProduktGotowy_CheckedChanged(object sender, EventArgs e)
		{
			// Ticking or clearing the finished-product box away from its stored value resets the
			// warehouses.
			if (checkProduktGotowy.Checked != towar.ProduktGotowy)
			{
				ResetujUstawieniaMagazynow();
			}
		}

		private void buttonAktualizujJednostki_Click(object sender, EventArgs e)
		{
			string jednostka = comboBoxEditJednostka.EditValue.ToString();
			if (!string.IsNullOrEmpty(jednostka))
			{
				// Only component entries that point at this item and belong to an active variant
				// get the new unit, and they are saved in one call. An empty unit shows a prompt
				// instead.
				List<XpoSkladniki> list = sesja.Query<XpoSkladniki>().Where((XpoSkladniki sk) => sk.Skladnik == towar && sk.ParentWariant != null && sk.ParentWariant.AktywnyWariant).ToList();
				{
					foreach (XpoSkladniki item in list)
					{
						item.Jednostka = jednostka;
					}
					sesja.Save(list);
					return;
				}
			}
			MyMsgBox.Mess("Podaj jednostkę");
		}

		private void simpleButtonOdswiezPrecyzje_Click(object sender, EventArgs e)
		{
			OdswiezPrecyzje();
		}

		private void OdswiezPrecyzje()
		{
			string jmSymbol = comboBoxEditJednostka.Text;
			// The precision editor takes the default from the unit dictionary entry matching the
			// typed symbol. An unknown symbol leaves the editor unchanged.
			SlownikJednostka slownikJednostka = JednostkiSerwis.PobierzSlownikJednostek().FirstOrDefault((SlownikJednostka jm) => jm.Symbol == jmSymbol);
			if (slownikJednostka != null)
			{
				textEditPrecyzja.EditValue = slownikJednostka.PrecyzjaWynikowa;
			}
		}

		private void comboBoxEditJednostka_EditValueChanged(object sender, EventArgs e)
		{
			// Changes made while the form is not visible are ignored. Unlike the update-units
			// button, confirming here rewrites the unit on every entry in towar.Skladniki, not
			// only those in active variants.
			if (base.Visible)
			{
				bool zmienionoJednostke = false;
				if (comboBoxEditJednostka.EditValue != null)
				{
					zmienionoJednostke = (towar.Jednostka != comboBoxEditJednostka.EditValue.ToString());
				}
				if (zmienionoJednostke)
				{
					OdswiezPrecyzje();
				}
				if (zmienionoJednostke && MyMsgBox.NieTak("Uwaga! Zmieniono jednostkę towaru - czy chcesz zmienić na przypisaniach towaru do struktur?"))
				{
					foreach (XpoSkladniki skladnik in towar.Skladniki)
					{
						skladnik.Jednostka = comboBoxEditJednostka.EditValue.ToString();
					}
					towar.Session.Save(towar.Skladniki);
				}
			}
		}

		private void barButtonItemPolaStandardowe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// towar is reloaded first so the modeless editor for standard fields starts from the
			// stored values.
			towar.Reload();
			EditDodatkowePolaStandardowe editDodatkowePolaStandardowe = new EditDodatkowePolaStandardowe(typeof(XpoTowary), towar);
			editDodatkowePolaStandardowe.Show(this);
		}

		private void barButtonItemPolaDodatkowe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			EditDodatkowePola editDodatkowePola = new EditDodatkowePola(typeof(XpoTowary), towar.Oid, towar.Kod);
			editDodatkowePola.Show(this);
		}

		private void checkEditNadpiszPrecyzje_CheckedChanged(object sender, EventArgs e)
		{
			PrzelaczNadpisyaniePrecyzji();
		}

		private void PrzelaczNadpisyaniePrecyzji()
		{
			// The precision editor can be edited only while the override box is ticked, which
			// matches the rule btnZapisz_Click uses when storing precision.
			textEditPrecyzja.Enabled = checkEditNadpiszPrecyzje.Checked;
			textEditPrecyzja.ReadOnly = !checkEditNadpiszPrecyzje.Checked;
			textEditPrecyzjaitem.Enabled = checkEditNadpiszPrecyzje.Checked;
		}

		private void btnEksportuj_Click(object sender, EventArgs e)
		{
			try
			{
				EksporterWybrTech.Eksportuj(sesja, towar);
				MyMsgBox.Mess("Eksport struktury zakończony.");
			}
			catch (Exception ex)
			{
				// Any export error is shown with its message and stack trace instead of escaping
				// the handler.
				MyMsgBox.Uwaga(ex.Message, ex.StackTrace, default(FmUwaga.RodzajKomunikatu));
			}
		}

		private void btnPoziomyCen_Click(object sender, EventArgs e)
		{
			PoziomyCenTowarView poziomyCenTowarView = new PoziomyCenTowarView(sesja, towar);
			poziomyCenTowarView.ShowDialog(this);
		}

		private void pictureEdit1_Click(object sender, EventArgs e)
		{
			// Clicking the picture clears the intermediate warehouse, which the next save stores
			// as 0.
			lookUpEditMagazynPosredni.EditValue = null;
		}

		private void pictureEdit1_MouseEnter(object sender, EventArgs e)
		{
			pictureEdit1.BackColor = SystemColors.ActiveCaption;
		}

		private void pictureEdit1_MouseLeave(object sender, EventArgs e)
		{
			pictureEdit1.BackColor = Color.Transparent;
		}
	}
}
