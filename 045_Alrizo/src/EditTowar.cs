/*
 * Shows a stock item (XpoTowary) in a form for viewing or editing, together with its product
 * structure. WyswietlEditTowar first takes a ten-minute synchronization lock keyed by the
 * "XpoTowary" table and the item's Oid. It then builds the form, shows it modally and returns
 * whether the dialog ended with OK, releasing the lock in every case. The constructor stores the
 * item and the edit flag and calls initData, which copies the item's fields into the editors.
 * initData then calls initStruktura to fill dsStruktura from the item. The item, its session, the
 * edit flag and dsStruktura are shared by these methods, and picking another price name in the
 * combo rebuilds the structure.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Windows.Forms;
using AppTools;
using AppTools.Other.EventArgsEtc;
using AppTools.Security;
using DevExpress.XtraEditors;

using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSplashScreen;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Serwisy.Tools;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Tools;
using Alrizo.GUI.DodatkoweFunkcjonalnosci.Magazyn.Ceny;
using Alrizo.GUI.DodatkoweFunkcjonalnosci.Produkcja.Harmonogramowanie;
using Alrizo.GUI.Tools.Excel;
using Alrizo.Model.Reporting.CeneStruktur;
using Alrizo.Model.Reporting.SkladnikInfo;
using Alrizo.Printing.PrintoutMaker;
using Alrizo.Printing.SkladnikInfoPrintout;
using Alrizo.Types;
using Alrizo.Types.Modele.Towary;
using Alrizo.Types.ModeleV2;
using XtraReportsTools;
using Alrizo.GUI.DodatkoweFunkcjonalnosci.Produkcja.Eksport.Operacje;

#endregion

namespace Alrizo
{
    public partial class EditTowar : XtraForm
    {
        /// <summary>
        /// Taken from the item in the constructor, so it stays null when the form is opened without
        /// an item.
        /// </summary>
        private Session sesja;
        /// <summary>
        /// The constructor resets this to false before the editors are filled.
        /// </summary>
        private bool czyZmienionoTypTowaru;
        /// <summary>
        /// The item being shown. When null, initData skips every editor and initStruktura reports
        /// the missing item and closes the form.
        /// </summary>
        private XpoTowary towar;
        private DsTowary dsTowary;
        private decimal stawka = 0.00m;
        /// <summary>
        /// Created once per form. initStruktura clears and refills it on each call, so repeated
        /// refreshes replace the rows rather than adding to them.
        /// </summary>
        private DsStruktura dsStruktura = new DsStruktura();
        private SimpleButton btnZapisz;
        private TextEdit textEditNazwa;
        private SimpleButton btnExit;
        private TextEdit textEditSymbol;
        private RadioGroup rgbTyp;
        private DevExpress.Xpo.XPCollection xpColWydzialy;
        private TextEdit textEditWielkosc;
        private TextEdit textEditTransport;
        private TextEdit textEditTj;
        private TextEdit textEditTpz;
        private RadioGroup radioStawka;
        private TextEdit textStawka;
        private TextEdit textEditTkw;
        private LookUpEdit lookUpWydzial;
        private SimpleButton btnStruktura;
        private TextEdit textEditPrecyzja;
        private TextEdit textEditBraki;
        private SimpleButton btnMaszyny;
        private SimpleButton btnOperacje;
        private SimpleButton cmdKart;
        private CheckEdit checkProduktGotowy;
        private TextEdit textEditNarzutMat;
        private TextEdit textEditNarzutRob;
        private SimpleButton sbZalaczniki;
        private TextEdit textNrRysunku;
        private MemoEdit memoNotatka;
        private TextEdit textEditKosztyZarzadu;
        private SimpleButton btnNarzedzia;
        private TextEdit textEditMPK;
        /// <summary>
        /// Stays false while InitializeComponent and initData run, and becomes true only as the
        /// constructor's last step.
        /// </summary>
        private bool czyOtwarte;
        private TextEdit textEditNormaSztH;
        private SimpleButton btnStrukturaOperacyjna;
        private SimpleButton btnPrzeliczTj;
        private ComboBoxEdit comboEditWyswietlanaCenaNaStrukturze;
        /// <summary>
        /// Overwritten by the constructor argument before initData runs. When false, initData hides
        /// the save button and disables most editors.
        /// </summary>
        private bool czyEdit = true;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TextEdit textEditNazwaRozszerzona;
        private DevExpress.XtraEditors.TextEdit textEditKodDodatkowy;
        private ComboBoxEdit comboBoxEditJednostka;
        private DsMagazyn dsMagazyn;
        /// <summary>
        /// initData points this view at the shared warehouse table held by Db.Mag.
        /// </summary>
        private System.Data.DataView dvMagazyny;
        private DevExpress.XtraEditors.LookUpEdit lookUpMagazyn;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditGrupaProduktu;
        private DevExpress.Xpo.XPCollection xpCollectionGrupyProduktow;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazynPosredni;
        private DevExpress.XtraEditors.SimpleButton buttonAktualizujJednostki;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOdswiezPrecyzje;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        private DevExpress.XtraLayout.LayoutControl EditTowarlayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem btnStrukturaOperacyjnaitem;
        private DevExpress.XtraLayout.LayoutControlItem btnNarzedziaitem;
        private DevExpress.XtraLayout.TabbedControlGroup tabitem;
        private DevExpress.XtraLayout.LayoutControlGroup pg2item;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditMagazynPosredniitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditGrupaProduktuitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpMagazynitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditNazwaRozszerzonaitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditKodDodatkowyitem;
        private DevExpress.XtraLayout.LayoutControlItem comboEditWyswietlanaCenaNaStrukturzeitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditNormaSztHitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditMPKitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditKosztyZarzaduitem;
        private DevExpress.XtraLayout.LayoutControlItem memoNotatkaitem;
        private DevExpress.XtraLayout.LayoutControlItem textNrRysunkuitem;
        private DevExpress.XtraLayout.LayoutControlGroup pg1item;
        private DevExpress.XtraLayout.LayoutControlGroup groupControlParametryWykonaniaItem;
        private DevExpress.XtraLayout.LayoutControlItem textEditTkwitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditWielkoscitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditTjitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditTpzitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditBrakiitem;
        private DevExpress.XtraLayout.LayoutControlItem btnPrzeliczTjitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditTransportitem;
        private DevExpress.XtraLayout.LayoutControlGroup groupControlParamSkladnikaItem;
        private DevExpress.XtraLayout.LayoutControlItem textEditPrecyzjaitem;
        private DevExpress.XtraLayout.LayoutControlItem simpleButtonOdswiezPrecyzjeitem;
        private DevExpress.XtraLayout.LayoutControlItem checkProduktGotowyitem;
        private DevExpress.XtraLayout.LayoutControlGroup groupControlNarzutitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditNarzutRobitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditNarzutMatitem;
        private DevExpress.XtraLayout.LayoutControlGroup groupControlTypSkladnikaItem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpWydzialitem;
        private DevExpress.XtraLayout.LayoutControlItem rgbTypitem;
        private DevExpress.XtraLayout.LayoutControlGroup groupControlPodstawoweDaneItem;
        private DevExpress.XtraLayout.LayoutControlItem comboBoxEditJednostkaitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditSymbolitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditNazwaitem;
        private DevExpress.XtraLayout.LayoutControlItem buttonAktualizujJednostkiitem;
        private DevExpress.XtraLayout.LayoutControlItem cmdKartitem;
        private DevExpress.XtraLayout.LayoutControlGroup groupControlKosztyPracyitem;
        private DevExpress.XtraLayout.LayoutControlItem textStawkaAkordowaitem;
        private DevExpress.XtraLayout.LayoutControlItem radioStawkaitem;
        private DevExpress.XtraLayout.LayoutControlGroup xtraTabPage1item;
        private DevExpress.XtraLayout.LayoutControlItem sbZalacznikiitem;
        private DevExpress.XtraLayout.LayoutControlItem btnOperacjeitem;
        private DevExpress.XtraLayout.LayoutControlItem btnMaszynyitem;
        private DevExpress.XtraLayout.LayoutControlItem btnStrukturaitem;
        private DevExpress.XtraLayout.LayoutControlItem btnExititem;
        private DevExpress.XtraLayout.LayoutControlItem btnZapiszitem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPolaStandardowe;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPolaRozszerzone;
        private DevExpress.XtraEditors.DropDownButton dropDownButtonPolaDodatkowe;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPolaDodatkowe;
        private DevExpress.XtraBars.PopupMenu popupMenuPolaDodatkowe;
        private DevExpress.XtraEditors.CheckEdit checkEditNadpiszPrecyzje;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton btnEksportuj;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.MemoEdit memoEditDodatkowyOpis;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton btnPoziomyCen;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;

        /// <summary>
        /// The session is taken from the item only when one is given. initData below reads the item
        /// only when one is given.
        /// </summary>
        public EditTowar(XpoTowary argTow, bool argCzyEdit)
        {
            if (argTow != null)
            {
                this.sesja = argTow.Session;
            }
            
            // The editors must exist before initData writes the item's values into them, so this
            // call has to come first.
            this.InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.czyZmienionoTypTowaru = false;
            this.towar = argTow;
            this.czyEdit = argCzyEdit;
            // Passing true makes initData load every field, not just warehouse, name, code, cost
            // centre and hourly norm. This full load is also the only point where the price-combo
            // handler is attached.
            this.initData(true);
            this.BringToFront();

            // The label becomes "Tj [<unit>/...] :", where <unit> is the enum member name of the
            // configured structure time unit. Enum.GetName returns null for a value with no
            // member, and interpolating null leaves just "[/...]".
            this.textEditTjitem.Text = $"Tj " +
                                       $"[{Enum.GetName(typeof(TypJednostkiCzasuWStrukturach), KonfigAplikacjiGlobalny.PobierzKonfig().JednostkaCzasuWStrukturach)}" + $"/...]" + " :";
            // Built the same way as the Tj label, so both labels always show the same configured
            // unit.
            this.textEditTpzitem.Text = $"Tpz " +
                                           $"[{Enum.GetName(typeof(TypJednostkiCzasuWStrukturach), KonfigAplikacjiGlobalny.PobierzKonfig().JednostkaCzasuWStrukturach)}" + $"/...]" +
                                           " :";
            this.czyOtwarte = true;
        }

        /// <summary>
        /// Returns true only when the dialog closes with DialogResult.OK. It returns false on any
        /// other result and when another workstation holds the lock. Other exceptions pass to the
        /// caller after the finally block has run.
        /// </summary>
        public static bool WyswietlEditTowar(XpoTowary argTow, bool argCzyEdit, IWin32Window owner = null)
        {
            // Starts as null so the finally block can tell whether a lock was actually taken
            // before it releases one.
            SynchronizationLock bl = null;
            SynchronizationLocksService synchronizationLocksService = new SynchronizationLocksService();
            try
            {
                // The lock key is the table name plus the item's Oid as text, with a ten-minute
                // hold. If the lock is held elsewhere, SynchronizationLockException jumps straight
                // to the catch, and no form is created.
                bl = synchronizationLocksService.AcquireLock("XpoTowary", argTow.Oid.ToString(), TimeSpan.FromMinutes(10));

                EditTowar n = new EditTowar(argTow, argCzyEdit);

                DialogResult dr;
                // With an owner the modal dialog is parented to that window; without one it is
                // shown with no explicit owner.
                if(owner!=null)
                {
                    dr = n.ShowDialog(owner);
                }
                else
                {
                    dr = n.ShowDialog();
                }

                if (dr == DialogResult.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (SynchronizationLockException ex)
            {
                // The message names the computer and user stored with the existing lock, plus that
                // lock's time in minutes as the longest wait before it expires.
                MyMsgBox.Mess("Wybrany towar jest już edytowany na innym stanowisku : " +
                                 $"komputer :{ex.SynchronizationLock.DaneAudytowe.ComputerData}," +
                                 $"użytkownik : {ex.SynchronizationLock.DaneAudytowe.UserName}." +
                                 $"Blokada zostanie automatycznie ściągnięta za maksymalnie {ex.SynchronizationLock.LockTime.TotalMinutes} minut.");
                return false;
            }
            finally
            {
                // Releases only a lock this call acquired. When AcquireLock threw, bl is still
                // null and nothing is released.
                if (bl != null)
                {
                    synchronizationLocksService.ReleaseLock(bl);
                }
            }

        }

        /// <summary>
        /// With argInit false, only warehouses, name, code, cost centre and hourly norm are loaded.
        /// With true, precision, flags, notes, group, type, price name, read-only state and unit
        /// are loaded as well, and the structure is refilled.
        /// </summary>
        private void initData(bool argInit)
        {
            // jak magazyny nie są wczytane to je wczytyuje
            if (Db.Mag.DsMagazyn.Magazyny == null || Db.Mag.DsMagazyn.Magazyny.Rows.Count < 1)
            {
                Db.Mag.FillMagazyny();
            }

            // Bound before the null-item check, so the warehouse lookups have their list even when
            // no item is given.
            this.dvMagazyny.Table = Db.Mag.DsMagazyn.Magazyny;

            if (this.towar == null)
            {
                this.initStruktura();
                return;
            }

            // ustawia wydział jeżeli już jest przypisany
            if (this.towar.MagazynId > 0)
            {
                this.lookUpMagazyn.EditValue = this.towar.MagazynId;
            }

            if (this.towar.MagazynPosredniId > 0)
            {
                this.lookUpEditMagazynPosredni.EditValue = this.towar.MagazynPosredniId;
            }

            this.textEditNazwa.EditValue = this.towar.Nazwa;
            this.textEditSymbol.EditValue = this.towar.Kod;
            this.textEditMPK.Text = this.towar.MiejscePowstawaniaKosztow;
            this.textEditNormaSztH.EditValue = this.towar.NormaNaGodzine;

            if (!argInit)
            {
                return;
            }

            this.textEditBraki.EditValue = this.towar.ProcentBraków;
            // A stored precision counts as an override and ticks the checkbox. Otherwise the box
            // is cleared and the editor shows the value from GetPrecyzja(null).
            if (this.towar.Precyzja.HasValue)
            {
                this.textEditPrecyzja.EditValue = this.towar.Precyzja.Value;
                this.checkEditNadpiszPrecyzje.Checked = true;
            }
            else
            {
                this.checkEditNadpiszPrecyzje.Checked = false;
                this.textEditPrecyzja.EditValue = this.towar.GetPrecyzja(null);
            }

            // Runs only after both the checkbox state and the precision value have been set.
            this.PrzelaczNadpisyaniePrecyzji();

            this.checkProduktGotowy.EditValue = this.towar.ProduktGotowy;
            this.textNrRysunku.EditValue = this.towar.NrRysunku;
            this.memoNotatka.EditValue = this.towar.Notatki;
            this.memoEditDodatkowyOpis.Text = this.towar.DodatkowaNotatka;
            this.lookUpEditGrupaProduktu.EditValue = this.towar.GrupaProduktow;

            // "M" selects index 0 and "P" selects index 1. Any other code, null included, also
            // selects index 0, the same as "M".
            if (this.towar.TypSkladnika == "M")
            {
                this.rgbTyp.SelectedIndex = 0;
            }
            else if (this.towar.TypSkladnika == "P")
            {
                this.rgbTyp.SelectedIndex = 1;
            }
            else
            {
                this.rgbTyp.SelectedIndex = 0;
            }

            // Called after the radio index is set, so it works with the type just loaded.
            this.changProdMat();

            // The service is built with null and reads the cached stock entry by TowId. The names
            // of that entry's prices become the combo's choices.
            TowaryMagazynoweSerwis towaryMagazynoweSerwis = new TowaryMagazynoweSerwis(null);
            var magazynTowar = towaryMagazynoweSerwis.PobierzTowarMagazynowyCached(towar.TowId);

            comboEditWyswietlanaCenaNaStrukturze.Properties.Items.AddRange(magazynTowar.Ceny.Select(c => c.Nazwa).ToList());

            // A null or empty saved name leaves the combo without a selection.
            if (!string.IsNullOrEmpty(towar.CenaDoWyswietlaniaNaStrukturze))
            {
                comboEditWyswietlanaCenaNaStrukturze.EditValue = towar.CenaDoWyswietlaniaNaStrukturze;
            }

            // Attached only after the initial value is assigned, so loading the saved name does
            // not set off an extra structure rebuild. Only later changes by the user do.
            this.comboEditWyswietlanaCenaNaStrukturze.EditValueChanged += comboEditWyswietlanaCenaNaStrukturze_EditValueChanged;

            // The structure is filled before the read-only switch and the unit check below, so
            // that step shows the item as loaded.
            this.initStruktura();

            // Read-only mode keeps the window and exit button but hides saving and disables the
            // editable fields listed below.
            if (!this.czyEdit)
            {
                this.btnZapisz.Visible = false;
                this.btnExit.Text = "&Wyjdź";
                this.textEditBraki.Enabled = false;
                this.textEditPrecyzja.Enabled = false;
                this.checkProduktGotowy.Enabled = false;
               
                this.textEditTj.Enabled = false;
                this.textEditTkw.Enabled = false;
                this.textEditTpz.Enabled = false;
                this.textEditTransport.Enabled = false;
                this.textEditWielkosc.Enabled = false;
                this.textStawka.Enabled = false;
                this.textStawka.Enabled = false;
                this.textEditKosztyZarzadu.Enabled = false;
                this.rgbTyp.Enabled = false;
                this.lookUpWydzial.Enabled = false;
                this.radioStawka.Enabled = false;
                this.textNrRysunku.Enabled = false;
                this.memoNotatka.Enabled = false;
            }

            // The allowed unit codes come from TowarySerwis for this item.
            List<string> wsp_jednostka = TowarySerwis.pobierzJednostkiTowaru(this.towar).Select(jednostka => jednostka.Kod).ToList();
            // An empty unit, or one not in the allowed list, is replaced by the unit from
            // TowarWidok and saved at once. This happens on opening, even in read-only mode and
            // before the user saves. For example, a stored "kg" with allowed codes "szt" and
            // "opak" is overwritten.
            if (string.IsNullOrEmpty(this.towar.Jednostka) || wsp_jednostka.Contains(this.towar.Jednostka) == false)
            {
                this.towar.Jednostka = this.towar.TowarWidok.Jednostka;
                this.towar.Save();
            }

            // The combo lists only the allowed codes and shows the item's unit, which the step
            // above has already set.
            this.comboBoxEditJednostka.Properties.Items.AddRange(wsp_jednostka);
            this.comboBoxEditJednostka.EditValue = this.towar.Jednostka;
        }

        /// <summary>
        /// Any change of the chosen price name rebuilds dsStruktura from the item through
        /// initStruktura.
        /// </summary>
        private void comboEditWyswietlanaCenaNaStrukturze_EditValueChanged(object sender, EventArgs e)
        {
            initStruktura();
        }

        /// <summary>
        /// Disposes the designer container when called from Dispose, then runs the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void initStruktura()
        {
            // Cleared before the null check, so even the missing-item path leaves the dataset
            // empty.
            this.dsStruktura.Clear();
            if (this.towar == null)
            {
                // With no item, a wait message and a prompt to pick an item are shown, and then
                // the form closes without filling anything.
                MyMsgBox.Wait();
                MyMsgBox.Mess(" Wskaż towar ");
                this.Close();
                return;
            }

            // These three display options are read from the global configuration on every call,
            // before the fill, so each rebuild uses the current settings.
            this.dsStruktura.PokazujOperacjeWStrukturze = KonfigAplikacjiGlobalny.PobierzKonfig().PokazujOperacjeWStrukturze;
            this.dsStruktura.PokazujKosztyZarzadu = KonfigAplikacjiGlobalny.PobierzKonfig().PokazujKosztyZarzadu;
            this.dsStruktura.PokazujNieaktywneWarianty = KonfigAplikacjiGlobalny.PobierzKonfig().PokazujNieaktywneWariantyWStrukturze;
            this.dsStruktura.FillSktuktura(this.towar);

            // A non-null list triggers the message even when it holds no entries; in that case
            // only the heading is shown.
            if (dsStruktura.UsunieteTowary != null)
            {
                var messText = "Składnik zawiera w swojej strukturze następujące elementy które zostały oznaczone jako 'Usunięte':\n\n";
                // Inside this loop, towar is the deleted element being listed, not the form's own
                // item. Each one adds a tab-indented line in the form "• Kod - Nazwa".
                foreach (var towar in dsStruktura.UsunieteTowary)
                {
                    messText += $"\t• {towar.Kod} - {towar.Nazwa}\n";
                }

                MyMsgBox.Mess(messText);
            }
        }
    }
}
