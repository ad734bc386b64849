/*
 * Event handlers of the item-editing form: they load the fields of `towar` into the editors,
 * switch the form between product ("P") and material mode, and check and write the editor values
 * back to `towar` on save. The radio `rgbTyp` drives most of the flow. Its EditValueChanging
 * handler may veto a switch or set `czyZmienionoTypTowaru`, and its EditValueChanged handler then
 * reconfigures the form through changProdMat. Saving runs in two steps: btnZapisz_Enter sets or
 * withholds the dialog result, then btnZapisz_Click copies the editors into `towar` and persists
 * it through `dsStruktura` and `towar.Save`. The remaining buttons open related dialogs
 * (structure, machines, tools, attachments, price levels, export), mostly on the shared `towar`
 * and `sesja`.
 */
using AppTools;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Nodes.Operations;
using Alrizo.Baza;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Ds.DsStrukturaTableAdapters;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Towary;
using Alrizo.Dodatki.AnalizaZuzycia.Logika.AnalizaProduktow;
using Alrizo.Dodatki.StrukturyImportEksportXlsx.Logika;
using Alrizo.Forms;
using Alrizo.Forms.Zalaczniki;
using Alrizo.GUI.Forms;
using Alrizo.GUI.Forms.Struktura;
using Alrizo.Types;
using Alrizo.Ustawienia.Presenter;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Media;
using System.Windows.Forms;
using Alrizo.UI.Utils;
using Alrizo.UI.Utils.Extensions;
using Alrizo.UI.Utils.Walidacja;
namespace Alrizo {
public partial class EditTowar : DevExpress.XtraEditors.XtraForm {
        #region Kontrolki formularza
        /// <summary>
        /// A department is shown only for a product that already has one; for any other item the
        /// lookup is cleared.
        /// </summary>
        private void DokEdit_Load(object sender, EventArgs e) {
            if (towar.TypSkladnika == "P" && towar.Wydzial != null) {
                lookUpWydzial.EditValue = towar.Wydzial.This;
            } else {
                lookUpWydzial.EditValue = null;
            }
            MyMsgBox.Wait();
        }
        /// <summary>
        /// The product branch reads every cost field with a direct cast from the editor. The
        /// material branch zeroes the same group of fields, so a material never keeps product
        /// costing. After that, both branches store the common fields, the unit, the precision and
        /// the warehouses.
        /// </summary>
        private void btnZapisz_Click(object sender, EventArgs e) {
            if (rgbTyp.Text == "P") {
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
                // Only an exact match with Dniowka's integer value gives a daily rate; any other
                // radio value is stored as Akordowa.
                if ((int)radioStawka.EditValue == (int)TypStawkiEnum.Dniowka)
                    towar.TypStawki = TypStawkiEnum.Dniowka;
                else
                    towar.TypStawki = TypStawkiEnum.Akordowa;
                towar.Stawka = (decimal)textStawka.EditValue;
                towar.KosztyZarzadu = (decimal)textEditKosztyZarzadu.EditValue;
            } else {
                towar.Wydzial = null;
                towar.Tpz = 0;
                towar.Tj = 0;
                towar.TransportNarzut = 0;
                towar.WielkoscPartii = 0;
                towar.Tkw = 0;
                towar.TypStawki = TypStawkiEnum.Brak;
                towar.Stawka = 0;
                towar.ProcentBraków = 0;
                towar.ProduktGotowy = false;
                towar.NarzutMat = 0;
                towar.NarzutRob = 0;
            }

            towar.TypSkladnika = rgbTyp.Text;
            towar.NrRysunku = textNrRysunku.Text;
            towar.Notatki = memoNotatka.Text;
            towar.DodatkowaNotatka = memoEditDodatkowyOpis.Text;
            towar.GrupaProduktow = lookUpEditGrupaProduktu.EditValue as XpoProdukty;
            towar.RozszerzonaNazwa = textEditNazwaRozszerzona.Text;
            towar.RozszerzonyKod = textEditKodDodatkowy.Text;
            // The "brak" choice is stored as an empty string; a null editor value leaves the
            // stored price setting unchanged.
            if (comboEditWyswietlanaCenaNaStrukturze.EditValue != null) {
                var wybranaCena = comboEditWyswietlanaCenaNaStrukturze.EditValue.ToString();
                if (wybranaCena == "brak")
                    wybranaCena = string.Empty;

                towar.CenaDoWyswietlaniaNaStrukturze = wybranaCena;
            }
            towar.Jednostka = comboBoxEditJednostka.EditValue.ToString();
            // Precision is kept as an override only when the checkbox is on and the value differs
            // from the unit's default. Otherwise it is null, so the unit's default applies.
            // Example: unit default 2 with editor 3 and checkbox on stores 3; editor 2 stores
            // null. If the symbol isn't found in the dictionary, Precyzja is not touched.
            SlownikJednostka jednostkaPrzypisana = JednostkiSerwis.PobierzSlownikJednostek().FirstOrDefault(jm => jm.Symbol == towar.Jednostka);
            if (jednostkaPrzypisana != null) {
                int aktualnaPrecyzja = (int)textEditPrecyzja.EditValue;
                if (aktualnaPrecyzja != jednostkaPrzypisana.PrecyzjaWynikowa && checkEditNadpiszPrecyzje.Checked) {
                    towar.Precyzja = (int)textEditPrecyzja.EditValue;
                } else {
                    towar.Precyzja = null;
                }
            }

            // A null main warehouse keeps the current MagazynId, which ResetujUstawieniaMagazynow
            // may already have set to 0. A null intermediate warehouse is stored as 0.
            if (lookUpMagazyn.EditValue != null) {
                towar.MagazynId = (int)lookUpMagazyn.EditValue;
            }

            if (lookUpEditMagazynPosredni.EditValue != null) {
                towar.MagazynPosredniId = (int)lookUpEditMagazynPosredni.EditValue;
            } else {
                towar.MagazynPosredniId = 0;
            }

            // The structure dataset is written into the product before the deleted-component check
            // and before the item itself is saved.
            dsStruktura.SaveToProdukt(towar);

            // This is only a warning: when any variant holds a component whose item is flagged
            // Usuniety, the save still goes ahead.
            if (dsStruktura.Warianty.Any(x => x.Value.Skladniki.OfType<XpoSkladniki>().Any(y => y.Skladnik.Usuniety))) {
                MyMsgBox.Mess("Nie wszystkie pozycje struktury istnieją w systemie magazynowym");
            }
            towar.Save();
            // The flag is set in rgbTyp_EditValueChanging when the type moved away from "M". The
            // collection is reloaded so the count reflects what is stored after the save.
            if (czyZmienionoTypTowaru) {
                towar.Skladniki.Reload();
                if (towar.Skladniki.Count > 0) {
                    MyMsgBox.Mess("Zmiana tego towaru na produkt zmieni także strukturę produktów, proszę zaktualizować ich strukturę");
                    ProdSklad ps = new ProdSklad(towar);
                    ps.ShowDialog(this);
                }
            }
        }

        private void rgbTyp_EditValueChanged(object sender, EventArgs e) {
            changProdMat();
        }
        /// <summary>
        /// If the chosen type differs from the stored one, the warehouse is reset first. In product
        /// mode a stored "M" item is converted at once: the type is set, a structure copy is
        /// optionally offered, and the item is saved and the structure re-initialised, all before
        /// the Save button is pressed.
        /// </summary>
        private void changProdMat() {
            if (rgbTyp.Text != towar.TypSkladnika) {
                ResetujUstawieniaMagazynow();
            }
            if (rgbTyp.Text == "P") {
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
                if (towar != null && towar.TypSkladnika == "M") {
                    towar.TypSkladnika = "P";
                    if (KonfigAplikacji.PobierzKonfig().wyswietlajPytajOKopiowanieStrukturyPrzyZmianieNaProdukt &&
                        MyMsgBox.TakNie("Czy chcesz zaimportować strukturę i operacje z innego produktu ?")) {
                        WybSkladnik ws = new WybSkladnik("P", sesja);
                        if (ws.ShowDialog(this) == DialogResult.OK) {
                            if (ws.WybranySkladnik != null) {
                                // A single active variant named "Nowy" is deleted before copying,
                                // so the copied variants take its place.
                                if (towar.AktywneWarianty.Count == 1 && towar.AktywneWarianty[0].Nazwa == "Nowy")
                                    towar.AktywneWarianty[0].Delete();
                                // A chosen item with a non-positive Oid ends the method here,
                                // after any variant deletion. Save, initStruktura and the
                                // default-department step are skipped.
                                if (ws.WybranySkladnik.Oid <= 0)
                                    return;
                                TowarySerwis serwis = new TowarySerwis();
                                serwis.KopiujStruktureIOperacje(ws.WybranySkladnik, towar);
                                MyMsgBox.Wait();
                            }
                        }
                    }
                    towar.Save();
                    initStruktura();
                }

                // A default department is proposed only when the configuration names a symbol and
                // the item has none. If no department has that symbol, the editor is left as it
                // is.
                if (TowarySerwis.Konfiguracja != null && towar.Wydzial == null && !string.IsNullOrEmpty(TowarySerwis.Konfiguracja.DomyslnySymbolPunktuMonitorowania)) {
                    var wydzialDomyslny = sesja.Query<XpoWydzialy>().FirstOrDefault(w => w.Symbol == TowarySerwis.Konfiguracja.DomyslnySymbolPunktuMonitorowania);
                    if (wydzialDomyslny != null) {
                        lookUpWydzial.EditValue = wydzialDomyslny;
                    }
                }
            } else {
                // Material mode zeroes the costing editors, disables the product groups and hides
                // the structure, machine and operation buttons. Unchecking ProduktGotowy here
                // keeps btnZapisz_Click from storing a stale true.
                lookUpWydzial.EditValue = null;
                textEditTj.EditValue = 0;
                textEditTpz.EditValue = 0;
                textEditTransport.EditValue = 0;
                textEditWielkosc.EditValue = 0;
                textEditTkw.EditValue = 0;
                towar.ProcentBraków = 0;
                textStawka.EditValue = 0.00M;
                textEditKosztyZarzadu.EditValue = 0.00M;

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
            // Both modes reload the extended name and code from `towar`, so unsaved edits to these
            // two editors are replaced.
            textEditNazwaRozszerzona.Text = towar.RozszerzonaNazwa;
            textEditKodDodatkowy.Text = towar.RozszerzonyKod;

            MyMsgBox.Wait();
        }

        /// <summary>
        /// Only the main warehouse is cleared, both on the item and in the editor; the intermediate
        /// warehouse is left untouched. It runs when the item type or the finished-product flag
        /// changes.
        /// </summary>
        private void ResetujUstawieniaMagazynow() {
            MyMsgBox.Wait("Resetowanie ustawień magazynów.");
            towar.MagazynId = 0;
            lookUpMagazyn.EditValue = null;
            MyMsgBox.Wait();
        }

        /// <summary>
        /// The rate source is chosen in order: the item's own rate type if above Brak, then the
        /// global Param, else index 0 with `stawka` unchanged. The index is the enum value minus
        /// one, so a type whose value is 2 selects index 1. setStawkaEnabled then copies `stawka`
        /// into the rate editor.
        /// </summary>
        private void readProdParam() {
            textEditKosztyZarzadu.EditValue = towar.KosztyZarzadu;
            textEditTj.EditValue = towar.Tj;
            textEditTpz.EditValue = towar.Tpz;
            textEditBraki.EditValue = towar.ProcentBraków;
            textEditTransport.EditValue = towar.TransportNarzut;
            textEditWielkosc.EditValue = towar.WielkoscPartii;
            textEditTkw.EditValue = towar.Tkw;
            textEditNarzutMat.EditValue = towar.NarzutMat;
            textEditNarzutRob.EditValue = towar.NarzutRob;

            if (towar.TypStawki > TypStawkiEnum.Brak) {
                this.radioStawka.SelectedIndex = (int)towar.TypStawki - 1;
                this.stawka = towar.Stawka;
            } else if (Param.TypStawki > TypStawkiEnum.Brak) {
                this.radioStawka.SelectedIndex = (int)Param.TypStawki - 1;
                this.stawka = Param.StawkaZaGodzine;
            } else {
                this.radioStawka.SelectedIndex = 0;
            }
            setStawkaEnabled();
        }
        /// <summary>
        /// Runs when focus enters the save button, before its click. DialogResult starts at OK and
        /// drops to None to keep the form open. For a product a department is required. A zero rate
        /// is blocked under Wymuszaj, confirmed under PytajPrzyZapisywaniu, and accepted under any
        /// other setting.
        /// </summary>
        private void btnZapisz_Enter(object sender, EventArgs e) {
            btnZapisz.DialogResult = DialogResult.OK;
            if (rgbTyp.Text == "P") {
                if (lookUpWydzial.EditValue == null) {
                    MyMsgBox.Mess("Proszę wybrać wydział");
                    lookUpWydzial.Focus();
                    btnZapisz.DialogResult = DialogResult.None;
                    return;
                }

                decimal stawka = (decimal)textStawka.EditValue;
                if (stawka == 0M) {
                    if (Param.KontrolaZerowejStawki == KontrolaZerowejStawkiEnum.Wymuszaj) {
                        MyMsgBox.Mess("Stawka nie może być zerowa");
                        btnZapisz.DialogResult = DialogResult.None;
                        return;
                    }
                    if (Param.KontrolaZerowejStawki == KontrolaZerowejStawkiEnum.PytajPrzyZapisywaniu) {
                        // A false answer withholds the dialog result; a true answer triggers the
                        // click programmatically.
                        if (!MyMsgBox.NieTak("Stawka nie powinna być zerowa \nCzy chcesz ją zostawić zerową ?")) {
                            btnZapisz.DialogResult = DialogResult.None;
                            return;
                        } else {
                            btnZapisz.PerformClick();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Leaving "P" is cancelled if any active variant has components, so a product with a
        /// structure can't become a material. Leaving "M" while `czyOtwarte` is set marks the type
        /// as changed, which btnZapisz_Click checks after saving.
        /// </summary>
        private void rgbTyp_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
            if (towar.AktywneWarianty.Count > 0) {
                bool czyMaSkladniki = false;
                foreach (XpoWarianty wariant in towar.AktywneWarianty) {
                    if (wariant.Skladniki.Count > 0) {
                        czyMaSkladniki = true;
                        break;
                    }
                }
                if (czyMaSkladniki && e.OldValue.ToString().Equals("P")) {
                    MyMsgBox.Mess("Ten produkt ma składniki\nNie można go zmienić");
                    e.Cancel = true;
                    return;
                }
            }
            if (e.OldValue.ToString().Equals("M") && czyOtwarte) {
                czyZmienionoTypTowaru = true;
            }
        }

        /// <summary>
        /// Switching the rate type resets the editor to the stored `stawka` field, so a value typed
        /// just before the switch is replaced.
        /// </summary>
        private void setStawkaEnabled() {
            textStawka.EditValue = stawka;
            textStawkaAkordowaitem.Enabled = true;
        }
        private void radioStawka_SelectedIndexChanged(object sender, EventArgs e) {
            setStawkaEnabled();
        }
        /// <summary>
        /// Records this form as the application's current form each time it is activated.
        /// </summary>
        private void Form_Activated(object sender, EventArgs e) {
            App.CurrentForm = this;
        }
        /// <summary>
        /// Besides the permission check, the item must be a product either as stored or as
        /// currently selected. A global flag decides whether the older or the newer structure
        /// screen opens.
        /// </summary>
        private void btnStruktura_Click(object sender, EventArgs e) {
            if (!Db.Upraw.GetAuth("skladStruktura")) return;

            if (towar.TypSkladnika != "P" && rgbTyp.Text != "P") {
                MyMsgBox.Wait();
                MyMsgBox.Mess("Strukturę może mieć tylko produkt");
                return;
            }

            if (!KonfigAplikacjiGlobalny.PobierzKonfig().CzyUzywacNowegoEkranuStruktury) {
                StrukturaProduktu os = new StrukturaProduktu(towar, dsTowary, dsStruktura, czyEdit);
                os.ShowDialog(this);
            } else {
                var ss = new StrukturaProduktuNewView(towar, czyEdit);
                ss.ShowDialog(this);
            }
        }
        /// <summary>
        /// The exit confirmation appears only in edit mode and only when the result is Cancel;
        /// declining it keeps the form open.
        /// </summary>
        private void EditTowar_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            if (czyEdit && base.DialogResult == DialogResult.Cancel) {
                if (!MyMsgBox.NieTak("Czy na pewno chcesz wyjsć bez zapisu ?"))
                    e.Cancel = true;
            }
        }
        private void btnExit_Click(object sender, EventArgs e) {
            
        }

        /// <summary>
        /// Opens the item's machine list modally, editable according to `czyEdit`.
        /// </summary>
        private void btnMaszyny_Click(object sender, EventArgs e) {
            SlowTowMasz slo = new SlowTowMasz(towar, czyEdit, null);
            slo.ShowDialog(this);
        }
        /// <summary>
        /// Opens the item's tools view modally.
        /// </summary>
        private void btnNarzedzia_Click(object sender, EventArgs e) {
            NarzedziaTowaruView ntw = new NarzedziaTowaruView(towar);
            ntw.ShowDialog(this);
            return;
        }
        /// <summary>
        /// Operations are defined per variant on the structure screen, so this button only shows a
        /// message.
        /// </summary>
        private void btnOperacje_Click(object sender, EventArgs e) {
            MyMsgBox.Mess("Operacje definujemy teraz na poziomie wariantu na ekranie struktury.");
        }
        /// <summary>
        /// After the warehouse card closes, the item is reloaded and the editors are refilled, so
        /// changes made in the card appear here.
        /// </summary>
        private void cmdKart_Click(object sender, EventArgs e) {
            if (!Db.Upraw.GetAuth("edycja_kartoteki")) return;
            Db.Mag.DispTow(towar.TowId);
            towar.Reload();
            initData(false);
            this.Refresh();
        }
        private void EditTowar_FormClosed(object sender, FormClosedEventArgs e) {

        }

        /// <summary>
        /// Presenter and view are linked to each other before display. Attachments are read-only
        /// when the form is not in edit mode.
        /// </summary>
        private void sbZalaczniki_Click(object sender, EventArgs e) {
            IZalacznikiWidok widok = new ZalacznikiWidok();
            ZalacznikiPresenter presenter = new ZalacznikiPresenter();
            widok.Presenter = presenter;
            presenter.ObiektZZalacznikami = towar;
            presenter.Widok = widok;
            presenter.TylkoDoOdczytu = !czyEdit;
            presenter.WyswietlWidok();
            return;
        }
        /// <summary>
        /// The operational structure opens for one chosen variant, and the structure view is
        /// refreshed only when that dialog returns OK.
        /// </summary>
        private void btnStrukturaOperacyjna_Click(object sender, EventArgs e) {
            if (!Db.Upraw.GetAuth("skladStruktura")) return;
            WybWariant ww = new WybWariant(towar, false);
            if (ww.ShowDialog(this) == DialogResult.OK && ww.Wariant != null) {
                StrukturaOperacyjnaProduktu sop = new StrukturaOperacyjnaProduktu(ww.Wariant);
                if (sop.ShowDialog(this) == DialogResult.OK) {
                    initStruktura();
                }
            }
        }

        /// <summary>
        /// The calculated unit time replaces Tj only if the calculator is confirmed.
        /// </summary>
        private void btnPrzeliczTj_Click(object sender, EventArgs e) {
            PrzeliczTjWidok widok = new PrzeliczTjWidok();
            if (widok.ShowDialog(this) == DialogResult.OK) {
                textEditTj.EditValue = widok.TjJednostkowe;
            }
        }

        /// <summary>
        /// Supplies the form's session to XPO collections so they load objects in the same session
        /// as `towar`. When `sesja` is null the default session is kept.
        /// </summary>
        private void xpCollection_ResolveSession(object sender, DevExpress.Xpo.ResolveSessionEventArgs e) {
            if (sesja != null)
                e.Session = sesja;
        }

        /// <summary>
        /// Flipping the finished-product flag away from the stored value clears the main warehouse.
        /// </summary>
        private void checkProduktGotowy_CheckedChanged(object sender, EventArgs e) {
            if (checkProduktGotowy.Checked != towar.ProduktGotowy) {
                ResetujUstawieniaMagazynow();
            }
        }
        #endregion

        /// <summary>
        /// Sets the unit on every component row that uses this item in an active variant, then
        /// saves them in one call. An empty unit only shows a message.
        /// </summary>
        private void buttonAktualizujJednostki_Click(object sender, EventArgs e) {
            string nowaJednostka = comboBoxEditJednostka.EditValue.ToString();
            if (!string.IsNullOrEmpty(nowaJednostka)) {
                var skladniki = sesja.Query<XpoSkladniki>().Where(sk => sk.Skladnik == towar && sk.ParentWariant != null && sk.ParentWariant.AktywnyWariant).ToList();
                foreach (var skladnik in skladniki) {
                    skladnik.Jednostka = nowaJednostka;
                }
                sesja.Save(skladniki);
            } else {
                MyMsgBox.Mess("Podaj jednostkę");
            }
        }

        private void simpleButtonOdswiezPrecyzje_Click(object sender, EventArgs e) {
            OdswiezPrecyzje();
        }

        /// <summary>
        /// Uses the combo's text rather than its EditValue. An unknown symbol leaves the precision
        /// editor unchanged.
        /// </summary>
        private void OdswiezPrecyzje() {
            var jmSymbol = comboBoxEditJednostka.Text;
            SlownikJednostka jednostkaPrzypisana = JednostkiSerwis.PobierzSlownikJednostek().FirstOrDefault(jm => jm.Symbol == jmSymbol);
            if (jednostkaPrzypisana != null) {
                textEditPrecyzja.EditValue = jednostkaPrzypisana.PrecyzjaWynikowa;
            }
        }

        /// <summary>
        /// Reacts only while the form is visible, so values set before it is shown cause no prompt.
        /// A change against the stored unit refreshes the precision and can rewrite the unit on
        /// `towar.Skladniki`. Unlike buttonAktualizujJednostki, this covers every row in that
        /// collection, not only active variants.
        /// </summary>
        private void comboBoxEditJednostka_EditValueChanged(object sender, EventArgs e) {
            if (Visible) {
                bool zmieniono = false;
                if (comboBoxEditJednostka.EditValue != null) {
                    zmieniono = towar.Jednostka != comboBoxEditJednostka.EditValue.ToString();
                }

                if (zmieniono) {
                    OdswiezPrecyzje();
                }

                if (zmieniono && MyMsgBox.NieTak("Uwaga! Zmieniono jednostkę towaru - czy chcesz zmienić na przypisaniach towaru do struktur?")) {
                    foreach (XpoSkladniki skladnik in towar.Skladniki) {
                        skladnik.Jednostka = comboBoxEditJednostka.EditValue.ToString();
                    }
                    towar.Session.Save(towar.Skladniki);
                }
            }
        }

        /// <summary>
        /// The item is reloaded before the standard fields are shown, and the editor opens
        /// non-modally.
        /// </summary>
        private void barButtonItemPolaStandardowe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            towar.Reload();
            EditDodatkowePolaStandardowe edP = new EditDodatkowePolaStandardowe(typeof(XpoTowary), towar);
            edP.Show(this);
        }

        /// <summary>
        /// Extra fields are opened by the item's Oid and Kod in a non-modal window.
        /// </summary>
        private void barButtonItemPolaDodatkowe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {

            EditDodatkowePola edP = new EditDodatkowePola(typeof(XpoTowary), this.towar.Oid, this.towar.Kod);
            edP.Show(this);
        }

        private void checkEditNadpiszPrecyzje_CheckedChanged(object sender, EventArgs e) {
            PrzelaczNadpisyaniePrecyzji();
        }

        /// <summary>
        /// The editor and its layout item follow the checkbox together: editable only while it is
        /// checked.
        /// </summary>
        private void PrzelaczNadpisyaniePrecyzji() {
            textEditPrecyzja.Enabled = checkEditNadpiszPrecyzje.Checked;
            textEditPrecyzja.ReadOnly = !checkEditNadpiszPrecyzje.Checked;
            textEditPrecyzjaitem.Enabled = checkEditNadpiszPrecyzje.Checked;
        }

        /// <summary>
        /// Any export failure is shown with its message and stack trace instead of propagating.
        /// </summary>
        private void btnEksportuj_Click(object sender, EventArgs e) {
            try {
                EksporterWybrTech.Eksportuj(sesja, towar);
                MyMsgBox.Mess("Eksport struktury zakończony.");
            } catch (Exception ex) {
                MyMsgBox.Uwaga(ex.Message, ex.StackTrace);
            }
        }



        /// <summary>
        /// Opens the item's price levels modally in the form's session.
        /// </summary>
        private void btnPoziomyCen_Click(object sender, EventArgs e) {
            PoziomyCenTowarView widok = new PoziomyCenTowarView(sesja, towar);
            widok.ShowDialog(this);
        }

        /// <summary>
        /// The picture acts as a clear button for the intermediate warehouse; the two mouse
        /// handlers below highlight it while hovered.
        /// </summary>
        private void pictureEdit1_Click(object sender, EventArgs e) {
            lookUpEditMagazynPosredni.EditValue = null;
        }

        private void pictureEdit1_MouseEnter(object sender, EventArgs e) {
            pictureEdit1.BackColor = SystemColors.ActiveCaption;
        }

        private void pictureEdit1_MouseLeave(object sender, EventArgs e) {
            pictureEdit1.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Values are compared as strings. Choosing the main warehouse as the intermediate one asks
        /// for confirmation, and declining restores the old value. Clearing the field (null) is
        /// always allowed.
        /// </summary>
        private void lookUpEditMagazynPosredni_EditValueChanging(object sender, ChangingEventArgs e) {
            if (e.NewValue != null && lookUpMagazyn.EditValue != null && e.NewValue.ToString() == lookUpMagazyn.EditValue.ToString()) {
                SystemSounds.Exclamation.Play();
                if (!MyMsgBox.NieTak("Wybrany magazyn pośredni jest taki sam jak magazyn główny.\r\nCzy na pewno chcesz kontynuować?")) {
                    e.NewValue = e.OldValue;
                }

            }
        }
    }
}
