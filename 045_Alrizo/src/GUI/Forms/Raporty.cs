/*
 * Windows Forms dialog for reporting production on orders. The user enters an order number, and
 * CheckNumer parses it and looks up either one production sub-order or, for a collective number,
 * every sub-order of the main order on one department, then prepares the matching view. Per-worker
 * report objects kept in collPrac are checked against the entered good and reject quantities by
 * checkPracList, checkIlRap and checkIloscOperacji. zapis then books the documents, prints labels
 * and appends a row to an in-memory report table, which is loaded from and written back to XML
 * when a list file path is given. All lookups go through one XPO session, taken from the passed
 * order or created new.
 */
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Xpo;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using static Alrizo.Types.DatasetMagazyn;
using MB = Alrizo.Baza.Db;

namespace Alrizo
{
    public partial class Raporty : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// When true, CheckNumer rejects any production order whose CzyGlownyProdukt() returns
        /// false; set only by the list-file constructor.
        /// </summary>
        private bool tylkoWyroby;
        /// <summary>
        /// Customer code that every further order must match; empty means no restriction. It is
        /// filled from the first row of a loaded list file and from each row added while a list
        /// file is in use.
        /// </summary>
        private string kodOdbiorcy = "";
        protected bool agregujace;
        /// <summary>
        /// Good quantity passed to the last zapis call that did not throw, readable by code holding
        /// the form.
        /// </summary>
        public decimal Ilosc;
        private Pracownik pracownik;
        private bool czyRez;
        private XpoZlecenia zlecGlowne;
        private bool zbiorcze;
        /// <summary>
        /// Sub-orders on the chosen department, found for a collective number.
        /// </summary>
        private IList<XpoZleceniaProdukcyjne> zlecenia;
        private bool czyZamykac;
        /// <summary>
        /// Used with czyListaSklad in checkIlRap: the entered quantities may be replaced by the
        /// workers' sums when czyListaSklad is false or this flag is true.
        /// </summary>
        private bool czyPustaListaSklad = true;
        private ZawDok[] listaRw;
        private ZawDok[] listaPw;
        private TypyZakonczenia sposobZakoncz;
        private bool checkNr;
        private int lastKey;
        private bool bezDokum;
        private List<SkladnikZlecenia> skladniki = new List<SkladnikZlecenia>();
        /// <summary>
        /// Path of the XML report list; an empty path keeps rows only in memory.
        /// </summary>
        private string plikRaportow = "";
        /// <summary>
        /// The list-file constructor replaces this with the Raporty table of the designer dataset.
        /// </summary>
        private RaportyDataTable tabelaRaportow = new RaportyDataTable();
        private Logger logger = new Logger("Raporty");
        /// <summary>
        /// Per-worker report objects for the current order; replaced by a new empty collection
        /// after each save that does not throw, so the next report starts with no workers.
        /// </summary>
        private XPEmptyCollection collPrac = new XPEmptyCollection(typeof(XpoRaporty));
        private bool czyListaSklad;
        /// <summary>
        /// Production order being reported; null until CheckNumer finds one.
        /// </summary>
        private XpoZleceniaProdukcyjne zlecProd;
        /// <summary>
        /// XPO session for all lookups and new report objects in this form.
        /// </summary>
        private DevExpress.Xpo.Session _sesja;
        private KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();

        private DevExpress.XtraEditors.SimpleButton btnExit;
        private DevExpress.XtraEditors.SimpleButton btnZapisz;
        private DevExpress.XtraEditors.TextEdit textEditNazwa;
        private DevExpress.XtraEditors.TextEdit textEditStan;
        private DevExpress.XtraEditors.TextEdit textEditWydzial;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditZlecProd;
        private DevExpress.XtraEditors.TextEdit textEditZlecNr;
        private DevExpress.XtraEditors.CheckEdit checkEditZakoncz;
        private DevExpress.XtraEditors.SpinEdit spinEditIlosc;
        private DevExpress.XtraEditors.TextEdit textEditIlPlan;
        private DevExpress.XtraEditors.TextEdit textEditIlwyk;
        private DevExpress.XtraEditors.SimpleButton btnListaSurowcow;
        private DevExpress.XtraEditors.TextEdit textEditIlWybSur;
        private DevExpress.XtraEditors.SpinEdit spinEditBrakow;
        private DsMagazyn dsMagazyn;
        private System.Data.DataView dvMagazyny;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazynPw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazynRW;
        private DevExpress.XtraEditors.SimpleButton cmdPrac;
        private DevExpress.XtraEditors.CheckEdit checkZablokuj;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditBladRap;
        private DevExpress.Xpo.XPCollection collBledy;
        private DevExpress.XtraEditors.DateEdit dateEditDataRaportu;
        private DevExpress.XtraEditors.TextEdit textZmiana;
        private DevExpress.XtraEditors.CheckEdit chkEditDok;
        private DevExpress.XtraEditors.CheckEdit checkOneKateg;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditProdukcjaPw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditProdukcjaRw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditSurMatPW;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditBrakiRw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditOdpadRw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditSurPolRw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditSurMatRW;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditBrakiPw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditSurPolPw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditOdpadPw;
        private System.Data.DataView dataViewKategorie;
        private DevExpress.XtraEditors.CheckEdit checkEditNadpiszMagazyny;
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraLayout.LayoutControl RaportylayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControl panelControl1layoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditMagazynPwitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditMagazynRWitem;
        private DevExpress.XtraLayout.LayoutControlItem checkEditNadpiszMagazynyitem;
        private DevExpress.XtraLayout.LayoutControl panelControlSpecyfikacjalayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem textEditStanitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditNazwaitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditWydzialitem;
        private DevExpress.XtraLayout.LayoutControl panelKateglayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem checkOneKategitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditProdukcjaRwitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditBrakiRwitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditOdpadRwitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditSurMatRWitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditSurPolRwitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditSurMatPWitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditBrakiPwitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditSurPolPwitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditOdpadPwitem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditProdukcjaPwitem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem chkEditDokitem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup GroupTytulitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditZlecNritem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditZlecProditem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKategorieGroup;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControl panelControlParametrylayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem textZmianaitem;
        private DevExpress.XtraLayout.LayoutControlItem dateEditDataRaportuitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditBladRapitem;
        private DevExpress.XtraLayout.LayoutControlItem checkZablokujitem;
        private DevExpress.XtraLayout.LayoutControlItem spinEditBrakowitem;
        private DevExpress.XtraLayout.LayoutControlItem spinEditIloscitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditIlwykitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditIlPlanitem;
        private DevExpress.XtraLayout.LayoutControlItem btnListaSurowcowitem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem checkEditZakonczitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditIlWybSuritem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem cmdPracitem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupMagazyny;

        private DevExpress.XtraEditors.CheckEdit checkEditNadpiszRW;
        private DevExpress.XtraEditors.CheckEdit checkEditNadpiszPW;
        private DevExpress.XtraLayout.LayoutControlItem checkEditNadpiszRWItem;
        private DevExpress.XtraLayout.LayoutControlItem checkEditNadpiszPWItem;
        private DevExpress.Xpo.XPServerCollectionSource xpServerCollectionSourceZlecenia;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;

        private KonfigAplikacji konfiguracja = KonfigAplikacji.PobierzKonfig();
        /// <summary>
        /// Last order number taken by CheckNumer, upper-cased; failed lookups reset it to empty so
        /// the same text is checked again on the next call.
        /// </summary>
        private string numer = "";

        #region Properties
        /// <summary>
        /// Date to report on, or null when the editor is empty or holds today's date. Example:
        /// yesterday in the editor returns yesterday's value with its time part; today returns
        /// null.
        /// </summary>
        private DateTime? RaportowaneNaDate
        {
            get
            {
                DateTime? result = null;

                if (dateEditDataRaportu.EditValue != null)
                {
                    if (dateEditDataRaportu.DateTime.Date != DateTime.Now.Date)
                    {
                        result = dateEditDataRaportu.DateTime;
                    }
                }

                return result;
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Konstruktor
        /// <summary>
        /// Opens the form for one sub-order and records the reporting worker. The order is reloaded
        /// in its session before the lookups are filled, so quantities come from the database;
        /// setup runs warehouses, numbering, categories, then raporty in non-collective mode.
        /// </summary>
        public Raporty(XpoZlecenia argZlec, int argPodZlecNr, Pracownik argPracownik)
        {
            pracownik = argPracownik;
            _sesja = argZlec.Session;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            _sesja.Reload(argZlec, true);
            argZlec.Reload();
            setWybMag();
            setNumerRo();
            setWybKateg();
            raporty(argZlec, argPodZlecNr, false);
        }

        /// <summary>
        /// Same setup as the worker constructor, but with no worker and with the caller choosing
        /// collective mode; the order is refreshed only through argZlec.Reload.
        /// </summary>
        public Raporty(XpoZlecenia argZlec, int argPodZlecNr, bool argZbiorczy)
        {
            _sesja = argZlec.Session;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            argZlec.Reload();
            setWybMag();
            setNumerRo();
            setWybKateg();
            raporty(argZlec, argPodZlecNr, argZbiorczy);
        }

        /// <summary>
        /// Opens the form with a report list file and an optional finished-goods-only restriction;
        /// no order is preloaded and setNumerRo is not called.
        /// </summary>
        public Raporty(string argListaRap, bool argCzyTylkoWyroby)
        {
            _sesja = FabrykaSesjiXpo.PobierzNowaSesje();
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            plikRaportow = argListaRap;
            tylkoWyroby = argCzyTylkoWyroby;
            InitializeComponent();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            // Must follow InitializeComponent, which creates dsMagazyn; ReadXml on this table's
            // DataSet then fills the same table that addToList appends to.
            tabelaRaportow = ((Alrizo.Types.DatasetMagazyn)dsMagazyn).Raporty;
            if (plikRaportow != "")
            {
                if (File.Exists(plikRaportow))
                {
                    // InferSchema lets ReadXml take the column layout from the file itself.
                    tabelaRaportow.DataSet.ReadXml(plikRaportow, XmlReadMode.InferSchema);
                    if (tabelaRaportow.Count > 0)
                    {
                        // The first row's customer becomes the restriction checked in CheckNumer;
                        // a missing or empty file leaves orders unrestricted.
                        kodOdbiorcy = tabelaRaportow[0].Kontrah;
                    }
                }
            }
            setWybMag();
            setWybKateg();
        }

        /// <summary>
        /// Empty form for typing an order number; it requires the "raport" permission.
        /// </summary>
        public Raporty()
        {
            _sesja = FabrykaSesjiXpo.PobierzNowaSesje();
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            if (!MB.Upraw.GetAuth("raport"))
            {
                // Without the permission, the form closes itself as it loads, after the
                // parameterless Wait call that pairs with the Wait message above and after setting
                // czyZamykac.
                this.Load += (s, e) =>
                {
                    MyMsgBox.Wait();
                    czyZamykac = true;
                    base.Close();
                };
            }
            else
            {
                setWybMag();
                setWybKateg();
                // Starts with blank fields and releases the production-order lock through
                // ClearFields.
                ClearFields();
            }
        }
        #endregion
        #region Metody prywatne

        /// <summary>
        /// Books one report. realizuj receives plan, reject and done in that order, unlike this
        /// method's own parameters. Labels are printed for the good quantity, and the list row gets
        /// good plus reject: 8 good and 2 rejects add a row of 10. SaveLastDocs runs only after
        /// every earlier step succeeded.
        /// </summary>
        protected void zapis(decimal argIlPlan, decimal argIlWykon, decimal argIlBrak)
        {
            try
            {
                // Only a set date later than DateTime.MinValue overrides the document date for
                // this save.
                if (dateEditDataRaportu.EditValue != null && dateEditDataRaportu.DateTime > DateTime.MinValue)
                {
                    MB.Mag.DataDokumentow = (DateTime)dateEditDataRaportu.EditValue;
                }

                realizuj(argIlPlan, argIlBrak, argIlWykon);
                zlecProd.PrintEtyk(argIlWykon);
                Ilosc = argIlWykon;
                addToList(zlecProd, argIlWykon + argIlBrak);
                collPrac = new XPEmptyCollection(typeof(XpoRaporty));
                zlecProd.SaveLastDocs();
            }
            catch (Exception e)
            {
                // On any failure, DelLastDocs is called and the order reloaded. Messages are
                // forced visible so the error is shown, and checkZablokuj is checked and disabled
                // so the user cannot clear it.
                logger.Error(e.ToString());
                zlecProd.DelLastDocs();
                zlecProd.Reload();
                MyMsgBox.CzyWyswietlac = true;
                MyMsgBox.Uwaga(
                   "Nie mogę zapisać tego raportu " + zlecProd.PelnyNumer
                   , e.ToString(), FmUwaga.RodzajKomunikatu.error
                   );
                checkZablokuj.Checked = true;
                checkZablokuj.Enabled = false;
            }
            finally
            {
                // The shared document date is reset on success and on failure, so later documents
                // do not inherit this report's date.
                MB.Mag.DataDokumentow = null;
            }
        }

        /// <summary>
        /// Appends one report row and accepts it at once. With a list file, the whole table is
        /// rewritten after every report, and the row's customer becomes the restriction for the
        /// next order number.
        /// </summary>
        private void addToList(XpoZleceniaProdukcyjne argZlec, decimal argIlosc)
        {
            RaportyRow r = tabelaRaportow.NewRaportyRow();
            r.Numer = argZlec.PelnyNumer;
            r.Produkt = argZlec.Produkt.Kod;
            r.Kontrah = argZlec.Zlecenie.KodOdbiorcy;
            r.Ilosc = argIlosc;
            tabelaRaportow.AddRaportyRow(r);
            tabelaRaportow.AcceptChanges();

            if (plikRaportow != "")
            {
                kodOdbiorcy = r.Kontrah;
                tabelaRaportow.WriteXml(plikRaportow);
            }
        }


        private void btnExit_Click(object sender, System.EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Closes as soon as the button is pressed, before its Click event would fire.
        /// </summary>
        private void btnExit_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Needs the "zlec_materialy" permission. WyliczListeSkladnikow fills skladniki, and the
        /// dialog receives that same list instance, so the count shown afterwards is read after the
        /// dialog closes.
        /// </summary>
        private void btnListaSurowcow_Click(object sender, System.EventArgs e)
        {
            if (!MB.Upraw.GetAuth("zlec_materialy"))
            {
                return;
            }

            WyliczListeSkladnikow();
            new ListaSurowcow(this.skladniki, this.zlecProd, _sesja)
            {
                Text = "Lista składników zlecenia : " + this.zlecProd.PelnyNumer
            }.ShowDialog(this);
            textEditIlWybSur.EditValue = skladniki.Count;
        }

        /// <summary>
        /// zbiorcze is set by CheckNumer from the parsed number, so the save path follows the last
        /// accepted number.
        /// </summary>
        private void btnZapisz_Click(object sender, System.EventArgs e)
        {
            if (zbiorcze)
            {
                zapiszRaporty();
            }
            else
            {
                zapiszRaport();
            }
        }

        /// <summary>
        /// Returns true at once when operation control is off; otherwise RaportySerwis decides
        /// whether enough operations were reported for the quantity.
        /// </summary>
        private bool checkIloscOperacji(decimal argIlosc)
        {
            if (!Param.CzyKontrolowacOperacje)
            {
                return true;
            }

            MyMsgBox.Wait("Proszę czekać... kontroluję operacje");

            // The service takes a List<XpoRaporty>, so the per-worker collection is copied.
            List<XpoRaporty> list = new List<XpoRaporty>();

            foreach (XpoRaporty collPr in collPrac)
            {
                list.Add(collPr);
            }

            WynikSprawdzaniaIloscOperacji wynik = RaportySerwis.SprawdzIloscOperacji(zlecProd, argIlosc, list);
            // Clears the wait message before any dialog appears.
            MyMsgBox.Wait();

            // On failure, shows the reported operations with their quantities in a grid; the
            // method still returns the service's verdict.
            if (!wynik.CzyIloscPoprawna)
            {
                MyMsgBox.Mess("Brak wystarczającej ilości operacji");

                var form = new ListaOperacji()
                {
                    Text = "Lista brakujących operacji",
                    grid =
                    {
                        DataSource = wynik.ZaraportowaneOperacjeZIlosciami
                    }
                };

                form.ShowDialog(this);
            }
            return wynik.CzyIloscPoprawna;
        }

        /// <summary>
        /// Compares the entered good and reject quantities with the sums over collPrac. If they
        /// differ, the user is asked whether a mistake was made: yes returns false. No replaces the
        /// entered value with the sum when allowed, or reports it cannot be changed and returns
        /// false.
        /// </summary>
        private bool checkIlRap()
        {
            decimal sumaIlosci = 0;
            decimal sumaBrakow = 0;
            bool wynik = true;

            // Quantities may be changed when czyListaSklad is false or czyPustaListaSklad is true.
            bool moznaZmienicIlosc = !czyListaSklad || czyPustaListaSklad;

            foreach (XpoRaporty r in collPrac)
            {
                sumaIlosci += r.Ilosc;
                sumaBrakow += r.IlBrak;
            }
            // Example: entered 10, workers sum to 8, the user answers no and changing is allowed,
            // so the editor becomes 8 and the check passes.
            if (spinEditIlosc.Value != sumaIlosci)
            {
                if (MyMsgBox.TakNie("Raportowana ilość produktów = " + spinEditIlosc.Value.ToString() +
                    "\nSuma przydzielonych produktów do pracowników = " + sumaIlosci.ToString() + "\nCzy nastąpiła pomyłka ?"))
                {
                    wynik = false;
                }
                else if (moznaZmienicIlosc)
                {
                    wynik = true;
                    spinEditIlosc.Value = sumaIlosci;
                }
                else
                {
                    MyMsgBox.Mess("Nie można już zmienić ilości do produkcji");
                    wynik = false;
                }
            }

            // Rejects are compared only while the quantity check still passes, so the user sees at
            // most one question after a refusal.
            if (wynik && spinEditBrakow.Value != sumaBrakow)
            {
                if (MyMsgBox.TakNie("Raportowana ilość braków produktów = " + spinEditBrakow.Value.ToString() +
                    "\nSuma przydzielonych braków produktów do pracowników = " + sumaBrakow.ToString() + "\nCzy nastąpiła pomyłka ?"))
                {
                    wynik = false;
                }
                else if (moznaZmienicIlosc)
                {
                    wynik = true;
                    spinEditBrakow.Value = sumaBrakow;
                }
                else
                {
                    MyMsgBox.Mess("Nie można już zmienić ilości do produkcji");
                    wynik = false;
                }
            }
            return wynik;
        }

        /// <summary>
        /// lastKey is reset on every call. Key code 27 asks about leaving and closes the form when
        /// NieTak returns true, otherwise returning focus to the number field; code 113 opens the
        /// production order lookup.
        /// </summary>
        private void CheckKey(int argKey)
        {
            lastKey = 0;
            if (argKey == 27)
            {
                if (MyMsgBox.NieTak("Czy chcesz wyjść z raportowania ?"))
                {
                    base.Close();
                }
                else
                {
                    textEditZlecNr.Focus();
                }
            }
            else if (argKey == 113)
            {
                lookUpEditZlecProd.Focus();
                lookUpEditZlecProd.ShowPopup();
            }
        }

        /// <summary>
        /// Parses the typed number and loads either one sub-order or a department's sub-orders,
        /// then prepares the matching view. Every lookup failure shows a message and clears numer.
        /// </summary>
        private void CheckNumer()
        {
            // The editor must hold a value, since ToString is called on it directly.
            if (numer != "" && numer == textEditZlecNr.EditValue.ToString())
            {
                return;
            }
            numer = textEditZlecNr.EditValue.ToString().ToUpper();
            if (numer != "")
            {
                // Fields of the previous order are cleared before parsing, so a rejected number
                // leaves none of them shown.
                ClearOnlyFields();
                var sparsowany = ZleceniaProdukcyjneSerwis.SparsujNumerZleceniaProdukcyjnego(numer);
                if (!sparsowany.CzyNumerJestPoprawny)
                {
                    MyMsgBox.Uwaga("Błędny numer zlecenia", sparsowany.OpisBledu, FmUwaga.RodzajKomunikatu.error);
                    return;
                }

                zbiorcze = sparsowany.CzyZbiorczy;
                string typZlecenia = sparsowany.Typ;
                int rok = sparsowany.Rok;
                int nrZlecenia = sparsowany.NumerZlecenia;
                int nrPodZlecenia = sparsowany.NumerPodzlecenia;
                int nrWydzialu = sparsowany.NumerWydzialu;

                #region Raport zbiorczy
                // A collective number needs the main order, one sub-order on the given department
                // and at least one sub-order found for that department.
                if (zbiorcze)
                {
                    // Per-worker assignment is hidden in collective mode; checkPracList skips its
                    // checks there.
                    cmdPracitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                    // Department numbers below 1 are rejected before any lookup.
                    if (nrWydzialu < 1)
                    {
                        MyMsgBox.Mess("Nie znaleziony wydział");
                        numer = "";
                        return;
                    }

                    // Szukaj zlecenia głownego
                    XpoZlecenia zleceniaSzukane = (XpoZlecenia)_sesja.FindObject(typeof(XpoZlecenia),

                            new GroupOperator(
                                     new BinaryOperator("Rok", rok), new BinaryOperator("TypZlecenia", typZlecenia),
                                     new BinaryOperator("Nr", nrZlecenia)));

                    // The main order is matched by year, type and number.
                    if (zleceniaSzukane == null)
                    {
                        MyMsgBox.Mess("Zlecenie gówne nie znalezione");
                        numer = "";
                        return;
                    }
                    else
                    {
                        zlecGlowne = zleceniaSzukane;
                    }

                    //zlecenia produkcyjne o numerze wydziału
                    XpoZleceniaProdukcyjne zlecProducentSzukane = (XpoZleceniaProdukcyjne)_sesja.FindObject(typeof(XpoZleceniaProdukcyjne),

                        new GroupOperator(GroupOperatorType.And,
                                 new BinaryOperator("Zlecenie.Rok", rok), new BinaryOperator("Zlecenie.TypZlecenia", typZlecenia),
                                 new BinaryOperator("Zlecenie.Nr", nrZlecenia),
                                 new BinaryOperator("Skladnik.Towar.Wydzial.Numer", nrWydzialu)));

                    // This sub-order is matched on the department of its component's goods, and
                    // its Numer then selects the sub-orders through ZnajdzPodzleceniaNaWydziale.
                    if (zlecProducentSzukane == null)
                    {
                        MyMsgBox.Mess("Nie znalezione zlecenie produkcyjne");
                        numer = "";
                        return;
                    }
                    else
                    {
                        zlecProd = zlecProducentSzukane;
                    }


                    zlecenia = ZleceniaLogika.Instancja.ZnajdzPodzleceniaNaWydziale(zlecGlowne, zlecProd.Numer, true);
                    if (zlecenia.Count < 1)
                    {
                        MyMsgBox.Mess("Brak zleceń na tym wydziale");
                        numer = "";
                        return;
                    }

                    // Returns here so the single-order lookup below is never run for a collective
                    // number.
                    InicjalizujWidokDlaZbiorczychRaportow();
                    return;
                }
                #endregion

                cmdPracitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                // Szukaj zlecenia produkcyjnego
                XpoZleceniaProdukcyjne zleceniaProdukcyjneSzukane = (XpoZleceniaProdukcyjne)_sesja.FindObject(typeof(XpoZleceniaProdukcyjne),

                        new GroupOperator(GroupOperatorType.And,
                                 new BinaryOperator("Zlecenie.Rok", rok), new BinaryOperator("Zlecenie.TypZlecenia", typZlecenia), new BinaryOperator("ZlecenieKl", false),
                                 new BinaryOperator("ZlecenieWysylki", false), new NotOperator(new NullOperator("Towar")), new BinaryOperator("Zlecenie.Nr", nrZlecenia),
                                 new BinaryOperator("Numer", nrPodZlecenia)
                        ));

                // The single lookup skips client and shipping sub-orders and those without goods.
                // This test and the customer test below guard against null themselves, because the
                // not-found test comes after them.
                if (tylkoWyroby && zleceniaProdukcyjneSzukane != null && !zleceniaProdukcyjneSzukane.CzyGlownyProdukt())
                {
                    MyMsgBox.Mess("Raportować można tylko zlecenie głowne - wyrób");
                    numer = "";
                    return;
                }
                // Once a customer is fixed by the report list, orders of any other customer are
                // refused.
                if (kodOdbiorcy != "" && zleceniaProdukcyjneSzukane != null && zleceniaProdukcyjneSzukane.Zlecenie.KodOdbiorcy != kodOdbiorcy)
                {
                    MyMsgBox.Mess("Raport może być tylko dla odbiorcy : " + kodOdbiorcy);
                    numer = "";
                    return;
                }
                zlecProd = zleceniaProdukcyjneSzukane;

                if (zlecProd == null)
                {
                    MyMsgBox.Mess("Numer zlecenia nie znaleziony");
                    numer = "";
                    return;
                }
                // Aggregated sub-orders cannot be reported on their own.
                if (zlecProd.Agregujace != null)
                {
                    numer = "";
                    MyMsgBox.Mess("Nie można raportować zleceń zagregowanych");
                    return;
                }
                // Reloads the order before filling the view, so its quantities come from the
                // database.
                zlecProd.Reload();
                InicjalizujWidokDlaPojedynczegoRaportu();
            }
        }

        /// <summary>
        /// Reads the global configuration fresh before changing it, and stores the shared-category
        /// flag only when categories are shown in reporting; the local konfig hides the field of
        /// the same name.
        /// </summary>
        private void checkOneKateg_CheckedChanged(object sender, System.EventArgs e)
        {
            KonfigAplikacjiGlobalny.OdswiezKonfigGlobalny(null);
            var konfig = KonfigAplikacjiGlobalny.PobierzKonfig();

            if (konfig.CzyPokazacKategorieWRaportowaniu)
            {
                konfig.CzyWspolnaKategoriaWRaportowaniu = checkOneKateg.Checked;
                konfig.zapiszSie();
                setKateg();
            }
        }

        /// <summary>
        /// For a single order, makes collPrac agree with the given quantities. With no workers, one
        /// report is created, for the form's worker when there is one. With one worker, its values
        /// are overwritten. With several, their sums must match: workers with 6 and 4 pass for 10
        /// but fail for 9. Collective mode always passes.
        /// </summary>
        private bool checkPracList(decimal argIlosc, decimal argBraki)
        {
            if (!zbiorcze)
            {
                decimal suma = 0;
                decimal sumaBrakow = 0;

                foreach (XpoRaporty r in collPrac)
                {
                    suma += r.Ilosc;
                    sumaBrakow += r.IlBrak;
                }
                if (collPrac.Count == 0)
                {
                    XpoRaporty r;

                    if (pracownik != null)
                    {
                        r = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd, pracownik);
                    }
                    else
                    {
                        r = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd);
                    }

                    r.Ilosc = argIlosc;
                    r.IlBrak = argBraki;
                    // The report date is set only when the date editor has a value.
                    if (dateEditDataRaportu.EditValue != null)
                    {
                        r.Data = (DateTime)dateEditDataRaportu.EditValue;
                    }
                    // The shift is unboxed directly from the editor value, so that value must be a
                    // boxed int.
                    r.Zmiana = (int)textZmiana.EditValue;
                    collPrac.Add(r);
                }
                else if (collPrac.Count == 1)
                {
                    ((XpoRaporty)collPrac[0]).Ilosc = argIlosc;
                    ((XpoRaporty)collPrac[0]).IlBrak = argBraki;
                    // The shift is taken from the form only when czyUstawione on the report is
                    // false.
                    if (!((XpoRaporty)collPrac[0]).czyUstawione)
                    {
                        ((XpoRaporty)collPrac[0]).Zmiana = (int)textZmiana.EditValue;
                    }
                }
                else if (suma != argIlosc || sumaBrakow != argBraki)
                {
                    MyMsgBox.Mess("Ilość niezgodna z ilością na liście raportów pracowników");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clears order and fields, then releases the application lock held under the "XPOZLECPROD"
        /// name.
        /// </summary>
        private void ClearFields()
        {
            ClearZlec();
            ClearOnlyFields();
            AppLock.DbUnLock(MB.AppSqlConn, MB.SqlBaza, "XPOZLECPROD", "");
        }
        #endregion
    }
}
