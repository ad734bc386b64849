/*
 * Shows a product record (XpoTowary) in a modal form for viewing or editing, and builds its
 * component structure. WyswietlEditTowar first takes a ten-minute synchronization lock on the
 * record, opens the form as a dialog, reports true only on OK, and releases the lock in every case
 * once the lock was obtained. The constructor picks the database session and calls initData, which
 * copies the record's fields into the editors, fills the price-name and unit lists, and then calls
 * initStruktura. initStruktura clears and refills dsStruktura using the global configuration
 * flags. It runs again whenever the chosen display price changes.
 */
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Alrizo.API;
using Alrizo.Baza;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Serwisy.Tools;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Tools;
using Alrizo.Types.Modele;
using Alrizo.Types.Modele.Towary;
using Alrizo.Types.ModeleV2;
using Alrizo.Wlasne;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using Alrizo.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using System.Diagnostics.Eventing.Reader;

namespace Alrizo.GUI.Forms
{
    public partial class EditTowar : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The record being shown. It is set once in the constructor, and when it is null
        /// initStruktura closes the form instead of loading anything.
        /// </summary>
        private XpoTowary towar;
        private DsTowary dsTowary;

        private decimal stawka = 0.00m;

        /// <summary>
        /// One structure dataset per form. initStruktura clears it before each refill, so a reload
        /// replaces the previous rows instead of adding to them.
        /// </summary>
        private DsStruktura dsStruktura = new DsStruktura();
        /// <summary>
        /// Reset to false in the constructor before any data is loaded.
        /// </summary>
        private bool czyZmienionoTypTowaru;
        /// <summary>
        /// When false, initData hides the save button, relabels the exit button and disables most
        /// value editors, giving a read-only view.
        /// </summary>
        private bool czyEdit = true;
        /// <summary>
        /// Stays false while initData and the label updates run, and becomes true only as the last
        /// step of the constructor.
        /// </summary>
        private bool czyOtwarte;

        /// <summary>
        /// Either the session passed to the constructor or the record's own session. It stays null
        /// when both the session argument and the record are null.
        /// </summary>
        private DevExpress.Xpo.Session sesja;

        private DevExpress.XtraEditors.SimpleButton btnZapisz;
        private DevExpress.XtraEditors.TextEdit textEditNazwa;
        private DevExpress.XtraEditors.SimpleButton btnExit;
        private DevExpress.XtraEditors.TextEdit textEditSymbol;
        private DevExpress.XtraEditors.RadioGroup rgbTyp;
        private DevExpress.Xpo.XPCollection xpColWydzialy;
        private DevExpress.XtraEditors.TextEdit textEditWielkosc;
        private DevExpress.XtraEditors.TextEdit textEditTransport;
        private DevExpress.XtraEditors.TextEdit textEditTj;
        private DevExpress.XtraEditors.TextEdit textEditTpz;
        private DevExpress.XtraEditors.RadioGroup radioStawka;
        private DevExpress.XtraEditors.TextEdit textStawka;
        private DevExpress.XtraEditors.TextEdit textEditTkw;
        private DevExpress.XtraEditors.LookUpEdit lookUpWydzial;
        private DevExpress.XtraEditors.SimpleButton btnStruktura;
        private DevExpress.XtraEditors.TextEdit textEditPrecyzja;
        private DevExpress.XtraEditors.TextEdit textEditBraki;
        private DevExpress.XtraEditors.SimpleButton btnMaszyny;
        private DevExpress.XtraEditors.SimpleButton btnOperacje;
        private DevExpress.XtraEditors.SimpleButton cmdKart;
        private DevExpress.XtraEditors.CheckEdit checkProduktGotowy;
        private DevExpress.XtraEditors.TextEdit textEditNarzutMat;
        private DevExpress.XtraEditors.TextEdit textEditNarzutRob;
        private DevExpress.XtraEditors.SimpleButton sbZalaczniki;
        private DevExpress.XtraEditors.TextEdit textNrRysunku;
        private DevExpress.XtraEditors.MemoEdit memoNotatka;
        private DevExpress.XtraEditors.TextEdit textEditKosztyZarzadu;
        private DevExpress.XtraEditors.SimpleButton btnNarzedzia;
        private DevExpress.XtraEditors.TextEdit textEditMPK;
        private DevExpress.XtraEditors.TextEdit textEditNormaSztH;
        private DevExpress.XtraEditors.SimpleButton btnStrukturaOperacyjna;
        private DevExpress.XtraEditors.SimpleButton btnPrzeliczTj;
        private DevExpress.XtraEditors.ComboBoxEdit comboEditWyswietlanaCenaNaStrukturze;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TextEdit textEditNazwaRozszerzona;
        private DevExpress.XtraEditors.TextEdit textEditKodDodatkowy;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditJednostka;
        private Alrizo.Baza.DsMagazyn dsMagazyn;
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
        private DevExpress.XtraEditors.SimpleButton btnPodgladWydrukuZlecenia;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;

        /// <summary>
        /// The session is chosen before InitializeComponent and before any data is loaded, so it is
        /// already set when initData runs. The XPCollection fields on this form, such as
        /// xpColWydzialy and xpCollectionGrupyProduktow, are among the components that setup
        /// creates.
        /// </summary>
        public EditTowar(XpoTowary argTow, bool argCzyEdit, Session argSesja = null)
        {
            if (argSesja != null)
            {
                this.sesja = argSesja;
            }
            else if (argTow != null)
            {
                this.sesja = argTow.Session;
            }

            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;

            czyZmienionoTypTowaru = false;
            towar = argTow;
            czyEdit = argCzyEdit;

            // Without an item initData goes straight to initStruktura, which reports it and
            // closes the form. argInit true loads the full set of fields and wires the price
            // combo.
            initData(argInit: true);
            this.BringToFront();
            // Both labels show the name of the configured time unit for structures. For example, a
            // unit whose enum member is named X gives "Tj [X/...] :". If the configured value
            // matches no enum member, Enum.GetName returns null and the brackets read "[/...]".
            textEditTjitem.Text = string.Format("Tj [{0}/...] :", Enum.GetName(typeof(TypJednostkiCzasuWStrukturach), (object)KonfigAplikacjiGlobalny.PobierzKonfig().JednostkaCzasuWStrukturach));
            textEditTpzitem.Text = string.Format("Tpz [{0}/...] :", Enum.GetName(typeof(TypJednostkiCzasuWStrukturach), (object)KonfigAplikacjiGlobalny.PobierzKonfig().JednostkaCzasuWStrukturach));

            czyOtwarte = true;
        }

        /// <summary>
        /// Returns true only when the dialog ends with DialogResult.OK; any other result, or a lock
        /// that is already held, gives false. The form is built without a session argument, so it
        /// uses argTow.Session.
        /// </summary>
        public static bool WyswietlEditTowar(XpoTowary argTow, bool argCzyEdit, System.Windows.Forms.IWin32Window owner = null)
        {
            SynchronizationLock lockToken = null;
            SynchronizationLocksService recordLocksService = new SynchronizationLocksService();

            try
            {
                //Przed uruchomieniem okna sprawdzamy, czy rekord nie jest zablokowany
                //Blokujemy rekord NA CZAS edycji w danym oknie

                lockToken = recordLocksService.AcquireLock(nameof(XpoTowary), argTow.Oid.ToString(), TimeSpan.FromMinutes(10));
                
                EditTowar w = new EditTowar(argTow, argCzyEdit);

                DialogResult dialogResult;
                if (owner != null)
                {
                    dialogResult = w.ShowDialog(owner);
                }
                else
                {
                    dialogResult = w.ShowDialog();
                }

                if (dialogResult == DialogResult.OK)
                {
                    return true;
                }

                return false;
            }
            catch (SynchronizationLockException lEx)
            {
                // The message is built from the other lock's audit data, which gives its computer
                // and user, and from its LockTime in minutes, the longest wait before the lock
                // expires.
                MyMsgBox.Mess("Wybrany towar jest już edytowany na innym stanowisku : komputer :" + lEx.SynchronizationLock.DaneAudytowe.ComputerData + ",użytkownik : " + lEx.SynchronizationLock.DaneAudytowe.UserName + "." +
                              $"Blokada zostanie automatycznie ściągnięta za maksymalnie {lEx.SynchronizationLock.LockTime.TotalMinutes} minut.");
                return false;
            }
            finally
            {
                // Runs after the dialog closes or after an exception. It releases only a lock this
                // call actually acquired.
                if (lockToken != null)
                {
                    recordLocksService.ReleaseLock(lockToken);
                }
            }
        }

        /// <summary>
        /// Fills the editors from towar. argInit true, which the constructor passes, also loads
        /// precision, type, notes, price names, structure, read-only state and units. With false,
        /// only the warehouses, name, code, cost centre and per-hour norm are refreshed.
        /// </summary>
        private void initData(bool argInit)
        {
            // The warehouse table is loaded lazily: only when it is missing or has no rows. Once
            // it holds at least one row it is reused without a reload.
            if(Db.Mag.DsMagazyn.Magazyny == null || Db.Mag.DsMagazyn.Magazyny.Rows.Count < 1)
                Db.Mag.FillMagazyny();

            // The view is bound before the null check on towar, so the warehouse lookups have a
            // data source even on the path that closes the form.
            dvMagazyny.Table = Db.Mag.DsMagazyn.Magazyny;

            // With no record there is nothing to show. initStruktura reports this and closes the
            // form.
            if (towar == null)
            {
                initStruktura();
                return;
            }

            // Ids of zero or below leave the lookups at their designer default rather than
            // selecting a non-existent warehouse.
            if (towar.MagazynId > 0)
            {
                lookUpMagazyn.EditValue = towar.MagazynId;
            }

            if (towar.MagazynPosredniId > 0)
            {
                lookUpEditMagazynPosredni.EditValue = towar.MagazynPosredniId;
            }

            textEditNazwa.EditValue = towar.Nazwa;
            textEditSymbol.EditValue = towar.Kod;
            textEditMPK.Text = towar.MiejscePowstawaniaKosztow;
            textEditNormaSztH.EditValue = towar.NormaNaGodzine;


            if (argInit)
            {
                textEditBraki.EditValue = towar.ProcentBraków;
                
                // A stored precision counts as an override: its value is shown and the override
                // box is ticked. Without one, the box is cleared and the value from GetPrecyzja is
                // shown instead. PrzelaczNadpisyaniePrecyzji is then called with the box already
                // in its final state.
                if(towar.Precyzja != null)
                {
                    textEditPrecyzja.EditValue = towar.Precyzja.Value;
                    checkEditNadpiszPrecyzje.Checked = true;
                }
                else
                {
                    checkEditNadpiszPrecyzje.Checked = false;
                    textEditPrecyzja.EditValue = towar.GetPrecyzja();
                }
                PrzelaczNadpisyaniePrecyzji();
                checkProduktGotowy.EditValue = towar.ProduktGotowy;
                textNrRysunku.EditValue = towar.NrRysunku;
                memoNotatka.EditValue = towar.Notatki;
                memoEditDodatkowyOpis.Text = towar.DodatkowaNotatka;
                lookUpEditGrupaProduktu.EditValue = towar.GrupaProduktow;

                // "M" selects the first option and "P" the second. Any other value, including null
                // or an empty string, also falls back to the first option, so such a record opens
                // as if it were "M".
                if (towar.TypSkladnika == "M")
                {
                    rgbTyp.SelectedIndex = 0;
                }
                else if (towar.TypSkladnika == "P")
                {
                    rgbTyp.SelectedIndex = 1;
                }
                else
                {
                    rgbTyp.SelectedIndex = 0;
                }

                changProdMat();

                // The price names come from the cached warehouse item for TowId. AddRange appends,
                // so each run of this branch adds the full list to whatever the combo already
                // holds.
                var towarMagazynowy = new TowaryMagazynoweSerwis().PobierzTowarMagazynowyCached(towar.TowId);

                comboEditWyswietlanaCenaNaStrukturze.Properties.Items.AddRange(towarMagazynowy.Ceny.Select(c => c.Nazwa).ToList());

                // An empty stored name leaves the combo blank. A stored name is shown even if it
                // is not among the loaded price names.
                if (!string.IsNullOrEmpty(towar.CenaDoWyswietlaniaNaStrukturze))
                {
                    comboEditWyswietlanaCenaNaStrukturze.EditValue = towar.CenaDoWyswietlaniaNaStrukturze;
                }

                // The handler is attached only after the stored value is assigned, so loading does
                // not trigger a reload. The structure is then built once by the initStruktura call
                // below.
                comboEditWyswietlanaCenaNaStrukturze.EditValueChanged += comboEditWyswietlanaCenaNaStrukturze_EditValueChanged;

                initStruktura();

                // In read-only mode only the editors listed here are disabled. Others, such as the
                // name, symbol, unit combo and warehouse lookups, are not changed here.
                if (!czyEdit)
                {
                    btnZapisz.Visible = false;
                    btnExit.Text = "&Wyjdź";

                    textEditBraki.Enabled = false;
                    textEditPrecyzja.Enabled = false;
                    checkProduktGotowy.Enabled = false;
                    textEditTj.Enabled = false;
                    textEditTkw.Enabled = false;
                    textEditTpz.Enabled = false;
                    textEditTransport.Enabled = false;
                    textEditWielkosc.Enabled = false;
                    textStawka.Enabled = false;
                    textStawka.Enabled = false;
                    textEditKosztyZarzadu.Enabled = false;
                    rgbTyp.Enabled = false;
                    lookUpWydzial.Enabled = false;
                    radioStawka.Enabled = false;
                    textNrRysunku.Enabled = false;
                    memoNotatka.Enabled = false;
                }
                // The unit choices are the codes of all units the service returns for this record.
                var allJednostki = TowarySerwis.pobierzJednostkiTowaru(towar).Select(jednostka => jednostka.Kod).ToList();
                // An empty unit, or one not among the allowed codes, is replaced by the unit from
                // TowarWidok and saved at once. The change is therefore stored even if the user
                // later leaves without pressing save.
                if(string.IsNullOrEmpty(towar.Jednostka) || !allJednostki.Contains(towar.Jednostka))
                {
                    towar.Jednostka = towar.TowarWidok.Jednostka;
                    towar.Save();
                }
                // Filled after the possible correction above, so the combo's value normally
                // matches one of its items.
                comboBoxEditJednostka.Properties.Items.AddRange(allJednostki);
                comboBoxEditJednostka.EditValue = towar.Jednostka;
            }
        }

        #region buttons

        /// <summary>
        /// Picking another display price rebuilds the whole structure, so the new price is
        /// reflected there.
        /// </summary>
        private void comboEditWyswietlanaCenaNaStrukturze_EditValueChanged(object sender, EventArgs e)
        {
            initStruktura();
        }

        #endregion

        #region IDisposable support

        /// <summary>
        /// Disposes the designer-created components held in components, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        #endregion

        #region metody

        /// <summary>
        /// Clears first, so on failure or on a missing record no stale structure stays visible.
        /// </summary>
        private void initStruktura()
        {
            this.dsStruktura.Clear();

            // Without a record, the wait indicator is shown before the message and the form closes
            // before any configuration is read.
            if (towar == null)
            {
                MyMsgBox.Wait();
                MyMsgBox.Mess(" Wskaż towar ");
                this.Close();
                return;
            }
            // The three display flags are read from the global configuration on every call before
            // filling. A configuration change therefore applies at the next reload, for example on
            // the next price change.
            this.dsStruktura.PokazujOperacjeWStrukturze = KonfigAplikacjiGlobalny.PobierzKonfig().PokazujOperacjeWStrukturze;
            this.dsStruktura.PokazujKosztyZarzadu = KonfigAplikacjiGlobalny.PobierzKonfig().PokazujKosztyZarzadu;
            this.dsStruktura.PokazujNieaktywneWarianty = KonfigAplikacjiGlobalny.PobierzKonfig().PokazujNieaktywneWariantyWStrukturze;
            // FillSktuktura builds the structure rows for towar and sets UsunieteTowary, which is
            // checked below.
            this.dsStruktura.FillSktuktura(towar);

            // Only a null list skips the warning. A non-null list shows the heading followed by
            // one line per entry, even when it has no entries.
            if (dsStruktura.UsunieteTowary != null)
            {
                string komunikat = "Składnik zawiera w swojej strukturze następujące elementy które zostały oznaczone jako 'Usunięte':\n\n";

                foreach (var usuniety in dsStruktura.UsunieteTowary)
                {
                    // Each entry adds one tab-indented bullet line. For example, Kod "A1" and
                    // Nazwa "Rama" give a tab, then "• A1 - Rama" and a newline.
                    komunikat += $"\t• {usuniety.Kod} - {usuniety.Nazwa}\n";
                }

                AppTools.MyMsgBox.Mess(komunikat);
            }
        }

        #endregion
    }
}
