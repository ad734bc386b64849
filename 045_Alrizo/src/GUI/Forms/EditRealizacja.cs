/*
 * Dialog that assigns a worker to one or several production sub-orders and starts their
 * realisation, plus static helpers that build, print and log work cards. Given non-empty input,
 * each constructor takes the XPO session and the active workers from the first order, checks the
 * "zlec_przydziel" right, validates the orders and sets the print mode through EditRealizacjaRun.
 * The multi-order constructors collect problems in Bledy, while the single-order one shows a
 * message and closes. On save, the worker, the orders and two static print methods (as callbacks)
 * go to RealizacjaZleceniaSerwis. Print paths that attach reportsStartPrintEventHandler share one
 * cached printer-settings object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Helpers;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using AppTools;
using DevExpress.XtraPrinting;
using Alrizo.UI.Reports;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Zawsze po zamknięciu okna należy tworzyć nową instancję obiektu a nigdy nie pobierać instancji z 
    /// zmiennej stacjonarnej
    /// </summary>
    public class EditRealizacja : DevExpress.XtraEditors.XtraForm
    {
        #region Declarations

        /// <summary>
        /// XPO session taken from the first order passed in. It feeds the worker service and is
        /// handed to the designer worker collection by xpCollectionPracownicy_ResolveSession. It
        /// stays null when a multi-order constructor gets an empty list.
        /// </summary>
        private DevExpress.Xpo.Session _sesja;
        /// <summary>
        /// Copy of the realising department's BezDokum flag, set only by the single-order
        /// constructor; when true the warehouse editors are hidden.
        /// </summary>
        private bool bezDokum;

        /// <summary>
        /// Kolekcja zawierająca wiadomosci  o tym jakie błędy wystąpiły w czasie rozpoczynania zlecenia
        /// </summary>
        private ArrayList bledy;

        /// <summary>
        /// Print-prompt mode passed to the assignment service on save. EditRealizacjaRun loads it
        /// from the configuration, and checking "Bez wydruku" replaces it with NieWypisuj.
        /// </summary>
        private EnumPytanieOWydrukZleceniaPrzyBilansowaniu czyDruk;
        /// <summary>
        /// True in both multi-order constructors, where save takes the list branch of
        /// btnZapisz_Click. When false, save uses the zlecProd branch with warehouse ids.
        /// </summary>
        private bool czyMulti;
        private Alrizo.Baza.DsMagazyn dsMagazyn;
        private DevExpress.XtraLayout.LayoutControlItem checkEditBezDrukuitem;
        private DevExpress.XtraEditors.CheckEdit checkEditBezDruku;
        private DevExpress.XtraEditors.CheckEdit checkEditPrzydzielBezDokumentow;
        private System.Data.DataView dvMagazyny;
        private DevExpress.XtraLayout.LayoutControlItem textIloscitem;
        private DevExpress.XtraLayout.LayoutControlItem textNumeritem;
        private DevExpress.XtraLayout.LayoutControlItem textProduktitem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem btnExititem;
        private DevExpress.XtraLayout.LayoutControlItem btnZapiszitem;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        private DevExpress.XtraLayout.LayoutControlGroup groupBox1item;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditKodPracitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditMagazynPwitem;
        private DevExpress.XtraLayout.LayoutControlItem lookUpEditMagazynRWitem;
        private DevExpress.XtraLayout.LayoutControlItem checkEditPrzydzielBezDokumentowitem;
        /// <summary>
        /// Static, so it is shared by every form instance and every static print method for the
        /// life of the process. It is filled on the first StartPrint and never cleared here.
        /// </summary>
        private static System.Drawing.Printing.PrinterSettings prnSettings;
        /// <summary>
        /// Sub-order number used with zlecenie to look up zlecProd in the single-order constructor.
        /// </summary>
        private int podNumer;

        /// <summary>
        /// Zawiera kody produktów wybranych do zlecenia
        /// </summary>
        private ArrayList zleceniaGlowne;

        /// <summary>
        /// Zawiera numery podzleceń odpowiadające właściewm zleceniom w kolekcji zleceniaGlowne[]
        /// </summary>
        private ArrayList numeryPodzlecen;

        /// <summary>
        /// Production sub-orders handed to the assignment service on save; only the multi-order
        /// constructors fill it.
        /// </summary>
        private ArrayList zleceniaProdukcyjne;
        /// <summary>
        /// Full number of zlecProd, shown read-only in textNumer.
        /// </summary>
        private string numer;
        private DevExpress.XtraLayout.LayoutControl EditRealizacjalayoutControl1ConvertedLayout;
        private DevExpress.XtraEditors.SimpleButton btnExit;
        private DevExpress.XtraEditors.SimpleButton btnZapisz;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditKodPrac;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazynPw;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazynRW;
        private DevExpress.XtraEditors.TextEdit textIlosc;
        private DevExpress.XtraEditors.TextEdit textNumer;
        private DevExpress.XtraEditors.TextEdit textProdukt;
        private DevExpress.Xpo.XPCollection xpCollectionPracownicy;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Realising department; in single mode it is passed to the service on save. In the first
        /// multi-order constructor, main-product entries set it only while it is still null, while
        /// component entries always overwrite it, so after the loop it holds the last value that
        /// got through.
        /// </summary>
        private Alrizo.Baza.Tabele.XpoWydzialy wydzReal;
        /// <summary>
        /// Set only by the production-order-list constructor. On save it selects
        /// PrzydzielPracownikaDoWieluZlecen, which receives no department, instead of the variant
        /// that is given wydzReal.
        /// </summary>
        private bool wieleWydzialowRealizacji;
        /// <summary>
        /// Parent order in single mode; DokEdit_Load also checks its supply status.
        /// </summary>
        private Alrizo.Baza.Tabele.XpoZlecenia zlecenie;
        /// <summary>
        /// Production sub-order being started in single mode, found from the parent order and
        /// podNumer.
        /// </summary>
        private Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne zlecProd;
        private IContainer components;

        /// <summary>
        /// Configuration read once when the form is created; EditRealizacjaRun takes the
        /// print-prompt setting from it.
        /// </summary>
        private Alrizo.Baza.KonfigAplikacji konfiguracja = Alrizo.Baza.KonfigAplikacji.PobierzKonfig();

        #endregion



        #region ' Constructors '


        /// <summary>
        /// konstruktor dla realizacji wielu zleceń
        /// </summary>
        public EditRealizacja(ArrayList argZleceniaGlowne, ArrayList argNumeryPodzlecen)
        {
            // The two lists are parallel: entry i of argNumeryPodzlecen is the int sub-order
            // number for the XpoZlecenia at entry i of argZleceniaGlowne. The casts and indexing
            // in the loop below throw if the types or lengths differ.
            zleceniaGlowne = argZleceniaGlowne;
            numeryPodzlecen = argNumeryPodzlecen;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;

            // The session and worker list come from the first order only. With an empty list, the
            // else branch shows a message and closes the form, but EditRealizacjaRun still runs.
            if (zleceniaGlowne.Count > 0)
            {
                XpoZlecenia z = zleceniaGlowne[0] as XpoZlecenia;
                _sesja = z.Session;
                PracownicySerwis pS = new PracownicySerwis(_sesja);
                lookUpEditKodPrac.Properties.DataSource = pS.PobierzAktywnychPracownikow();

                // Without the "zlec_przydziel" right the form closes before any list is created,
                // so Bledy stays null and EditRealizacjaRun is not called.
                if (!Db.Upraw.GetAuth("zlec_przydziel"))
                {
                    Close();
                    return;
                }

                zleceniaProdukcyjne = new ArrayList();
                bledy = new ArrayList();

                // Multi mode hides the single-order fields and both warehouse pickers, so no
                // warehouses are chosen per order here.
                czyMulti = true; //Rozpoczęcie wielu zleceń
                textIloscitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                textNumeritem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                textProduktitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                lookUpEditMagazynRWitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lookUpEditMagazynPwitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                //Koniec

                for (int indZ = 0; indZ < zleceniaGlowne.Count; ++indZ)
                {
                    XpoZlecenia zlec = (XpoZlecenia)zleceniaGlowne[indZ];
                    int nrPodz = (int)numeryPodzlecen[indZ];

                    // The order is reloaded from the database and GetSklad is called before the
                    // sub-order lookup below.
                    zlec.Reload();
                    zlec.GetSklad();

                    //*** Wyznaczanie zlecenia produkcyjnego
                    XpoZleceniaProdukcyjne xpoZlecProd = ZleceniaProdukcyjneSerwis.ZnajdzPodzlecenieRealizowalneONumerze(zlec, nrPodz);
                    // An unknown sub-order number aborts the whole constructor with an exception
                    // instead of being recorded in bledy.
                    if (xpoZlecProd == null)
                        throw (new Exception("Błędne zlecenie produkcyjne"));

                    xpoZlecProd.Reload();

                    // Each rejected entry adds two lines to bledy: first "order number:sub-order
                    // number", then the reason. For order 1234 and sub-order 2 that is "1234:2"
                    // followed by the message, and continue skips the remaining checks.
                    if (xpoZlecProd.Agregujace != null)
                    {
                        bledy.Add(zlec.Numer + ":" + xpoZlecProd.Numer.ToString());
                        bledy.Add("Nie można realizować zleceń zagregowanych");
                        continue;
                    }

                    // Main-product sub-orders take their department from the order's main product.
                    // Missing main-product data throws, while a missing department is recorded and
                    // the entry is skipped.
                    if (xpoZlecProd.ZlecenieGlowne)
                    {
                        if (zlec.ZlecenieGlowne == null || zlec.ProduktGlowny == null)
                            throw (new Exception(zlec.Numer + ":" + xpoZlecProd.Numer.ToString() +
                                " - Błędne zlecenie : brak produktu głównego "));

                        int a = zlec.ProduktGlowny.TowId;
                        if (wydzReal == null)
                            wydzReal = zlec.ProduktGlowny.Wydzial;
                        if (wydzReal == null)
                        {
                            bledy.Add(zlec.Numer + ":" + xpoZlecProd.Numer.ToString());
                            bledy.Add("Brak wydziału realizacji");
                            continue;
                        }
                        Text = "Realizacja zleceń : " + wydzReal.Nazwa;
                    }
                    else
                    {
                        // Component sub-orders ask the sub-order for its department, but the
                        // window title shows the department of the component's product.
                        wydzReal = xpoZlecProd.GetWydzial();
                        if (wydzReal == null)
                        {
                            bledy.Add(zlec.Numer + ":" + xpoZlecProd.Numer.ToString());
                            bledy.Add("Brak wydziału realizacji");
                            continue;
                        }
                        int a = xpoZlecProd.Skladnik.Towar.TowId;
                        Text = "Realizacja zlecenia : " + xpoZlecProd.Skladnik.Towar.Wydzial.Nazwa;
                    }

                    // Departments working without documents are rejected in multi mode before the
                    // entry is collected.
                    if (wydzReal.BezDokum)
                    {
                        bledy.Add(zlec.Numer + ":" + xpoZlecProd.Numer.ToString());
                        bledy.Add("Wydział bez dokumentów - można realizować tylko pojedynczo");
                        continue;
                    }
                    // Entries reach the list once the aggregation and department checks pass. The
                    // balance, stock and worker checks below only add messages and leave the entry
                    // in the list.
                    zleceniaProdukcyjne.Add(xpoZlecProd);

                    if (!zlec.StatB)
                    {
                        bledy.Add(zlec.Numer + ":" + xpoZlecProd.Numer.ToString());
                        bledy.Add("Zlecenie nie było bilnsowane");
                        continue;
                    }

                    // A stock shortage and an already assigned worker are reported without
                    // continue, so both messages can appear for the same entry.
                    if (!xpoZlecProd.Check())
                    {
                        bledy.Add(zlec.Numer + ":" + xpoZlecProd.Numer.ToString());
                        bledy.Add("Na stanie nie ma wystarczającej ilości składników do realizacji");
                    }

                    if (xpoZlecProd.KodPracownika != null)
                    {
                        bledy.Add(zlec.Numer + ":" + xpoZlecProd.Numer.ToString());
                        bledy.Add("Zlecenie ma już przydzielonego pracownika");
                    }
                    //**** Koniec Wyznaczania zlecenia produkcyjnego
                }
            }
            else
            {
                MyMsgBox.Mess("Nie wybrano zleceń do realizacji");
                Close();
            }
            // Runs on every path that did not return early, including the empty-list path, so
            // czyDruk holds the configured prompt mode there.
            EditRealizacjaRun();
        }



        /// <summary>
        /// Konstruktor dla realizacji pojedyńczego zlecenia
        /// </summary>
        public EditRealizacja(XpoZlecenia argZlec, int argNr)
        {
            // Single mode never creates bledy, so Bledy returns null for forms built by this
            // constructor.
            czyMulti = false;
            zlecenie = argZlec;
            _sesja = argZlec.Session;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;

            PracownicySerwis pS = new PracownicySerwis(_sesja);
            lookUpEditKodPrac.Properties.DataSource = pS.PobierzAktywnychPracownikow();

            // Same permission check as the other constructors; failing it closes the form before
            // any order data is loaded.
            if (!Db.Upraw.GetAuth("zlec_przydziel"))
            {
                Close();
                return;
            }
            var sess = zlecenie.Session;
            zlecenie.Reload();
            zlecenie.GetSklad();
            podNumer = argNr;

            //*** Wyznaczanie zlecenia produkcyjnego
            zlecProd = ZleceniaProdukcyjneSerwis.ZnajdzPodzlecenieRealizowalneONumerze(zlecenie, podNumer);
            // From here on, each failure closes the form before EditRealizacjaRun. A missing
            // sub-order closes it silently; the other failures show a message first.
            if (zlecProd == null)
            {
                Close();
                return;
            }

            if (zlecProd.Agregujace != null)
            {
                MyMsgBox.Mess("Nie można realizować zleceń zagregowanych");
                Close();
                return;
            }
            // Number, quantity and product code of the single sub-order are shown in read-only
            // fields.
            numer = zlecProd.PelnyNumer;
            textNumer.Text = numer;
            textIlosc.Text = zlecProd.Ilosc.ToString();

            // Inicjowanie Lookupeditów
            Alrizo.Baza.Db.Mag.FillMagazyny();

            // Both warehouse lookups share one DataView over the freshly filled warehouse table
            // from Db.Mag, so they list the same warehouses.
            dvMagazyny.Table = Db.Mag.DsMagazyn.Magazyny;
            lookUpEditMagazynPw.Properties.DataSource = dvMagazyny;
            lookUpEditMagazynRW.Properties.DataSource = dvMagazyny;

            // The RW warehouse defaults to the configured Surowce warehouse. The PW warehouse
            // comes from the sub-order: the Produkty kind when ProduktGotowy is set, the
            // Polprodukty kind otherwise.
            lookUpEditMagazynRW.EditValue = Param.GetMagId(RodzajMagazynu.Surowce);
            if (zlecProd.ProduktGotowy)
                lookUpEditMagazynPw.EditValue = zlecProd.GetPwMagId(RodzajMagazynu.Produkty);
            else
                lookUpEditMagazynPw.EditValue = zlecProd.GetPwMagId(RodzajMagazynu.Polprodukty);

            // Pobieraie wydziału realizacji

            if (zlecProd.ZlecenieGlowne)
            {
                if (zlecenie.ZlecenieGlowne == null || zlecenie.ProduktGlowny == null)
                {
                    MyMsgBox.Mess("Błędne zlecenie : brak produktu głównego");
                    Close();
                    return;
                }
                int a = zlecenie.ProduktGlowny.TowId;
                // wydzReal is still null at this point in single mode, so the main product's
                // department is always taken.
                if (wydzReal == null)
                    wydzReal = zlecenie.ProduktGlowny.Wydzial;

                if (wydzReal == null)
                {
                    MyMsgBox.Mess("brak wydziału realizacji");
                    Close();
                    return;
                }
                Text = "Realizacja zlecenia : " + wydzReal.Nazwa;
                textProdukt.Text = zlecenie.ProduktGlowny.Kod;
            }
            else
            {
                wydzReal = zlecProd.GetWydzial();
                if (wydzReal == null)
                {
                    MyMsgBox.Mess("brak wydziału realizacji");
                    Close();
                    return;
                }
                int a = zlecProd.Skladnik.Towar.TowId;
                Text = "Realizacja zlecenia : " + zlecProd.Skladnik.Towar.Wydzial.Nazwa;
                // Any exception while reading the component's product code leaves textProdukt
                // empty instead of stopping the form.
                try
                {
                    textProdukt.Text = zlecProd.Skladnik.Towar.Kod;
                }
                catch { }

            }

            bezDokum = wydzReal.BezDokum;

            // The warehouse editors are hidden when the department does not allow changing
            // warehouses or works without documents. Their preset values are still read on save.
            if (!wydzReal.CzyZmienneMagazyny || bezDokum)
            {
                lookUpEditMagazynPw.Visible = false;
                lookUpEditMagazynRW.Visible = false;
            }
            // An already assigned worker is preselected, so pressing save without a change passes
            // that same worker to the service.
            if (zlecProd.KodPracownika != null)
            {
                lookUpEditKodPrac.EditValue = zlecProd.KodPracownika;
            }

            EditRealizacjaRun();
        }


        /// <summary>
        /// konstruktor dla realizacji wielu zleceń podzleceń realizowanych na jednym wydziale
        /// </summary>
        /// <param name="argZleceniaProdukcyjne"></param>
        public EditRealizacja(IList<XpoZleceniaProdukcyjne> argZleceniaProdukcyjne)
        {
            // An empty list leaves the form uninitialised: no session, no lists, no permission
            // check and no EditRealizacjaRun, and Bledy stays null.
            XpoZleceniaProdukcyjne z = argZleceniaProdukcyjne.FirstOrDefault();

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;

            if (z != null)
            {
                _sesja = z.Session;
                PracownicySerwis pS = new PracownicySerwis(_sesja);
                lookUpEditKodPrac.Properties.DataSource = pS.PobierzAktywnychPracownikow();

                if (!Db.Upraw.GetAuth("zlec_przydziel"))
                {
                    Close();
                    return;
                }

                bledy = new ArrayList();
                zleceniaProdukcyjne = new ArrayList();
                wieleWydzialowRealizacji = true;

                // Every entry is added to zleceniaProdukcyjne whatever its problems; the checks
                // only add messages. The aggregation message is one combined line, while the
                // others come as pairs of a full number and a reason.
                foreach (XpoZleceniaProdukcyjne zp in argZleceniaProdukcyjne)
                {
                    if (zp.Agregujace != null)
                        bledy.Add("Nie można realizować zleceń zagregowanych : " + zp.PelnyNumer);

                    // A missing department is recorded; BezDokum is checked only when a department
                    // exists.
                    if(zp.Wydzial == null)
                    {
                        bledy.Add(zp.PelnyNumer);
                        bledy.Add("Brak wydziału");
                    }
                    else if(zp.Wydzial.BezDokum)
                    {
                        bledy.Add(zp.PelnyNumer);
                        bledy.Add("Wydział bez dokumentów - można realizować tylko pojedynczo");
                    }

                    if (!zp.Zlecenie.StatB)
                    {
                        bledy.Add(zp.PelnyNumer);
                        bledy.Add("Zlecenie nie było bilansowane");
                    }
                    zleceniaProdukcyjne.Add(zp);
                }
                // Multi mode, so save uses the list branch; the single-order fields and warehouse
                // pickers are hidden as in the first constructor.
                czyMulti = true; //Rozpoczęcie wielu zleceń
                textIloscitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                textNumeritem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                textProduktitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                lookUpEditMagazynRWitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lookUpEditMagazynPwitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                EditRealizacjaRun();
            }
        }

        #endregion

        #region ' Properties '

        /// <summary>
        /// Zwraca listę z informacją o błędach, ktore wystąpiły w cżasie uruchamiania wielu zleceń
        /// </summary>
        public ArrayList Bledy
        {
            // Text messages from the multi-order constructors, mostly pairs of an entry identifier
            // followed by its reason. It is null in single mode or after a failed permission
            // check, and btnZapisz_Click clears it, so it is empty after a save attempt.
            get { return bledy; }
        }

        #endregion

        #region ' Methods '


        /// <summary>
        /// Wydruk karty pracy
        /// </summary>
        public static void Wydruk(XpoZleceniaProdukcyjne argZlecProd)
        {
            // A null sub-order shows a message. A sub-order already printed (Wydrukowane above
            // zero) needs the user's confirmation before it is printed again.
            if (argZlecProd == null)
            {
                MyMsgBox.Mess("Nie wybrano zlecenia");
                return;
            }

            if (argZlecProd.Wydrukowane > 0)
            {
                if (!MyMsgBox.TakNie("Zlecenie było już drukowane \n\nCzy wydrukować raz jeszcze ?"))
                    return;
            }

            // jezeli konfiguracja pozwala to najpierw pokazuje użytkownikowi okno do wpisywania uwag i opisu zlecenia przed wydrukiem
            Alrizo.Baza.KonfigAplikacji konfiguracja = Alrizo.Baza.KonfigAplikacji.PobierzKonfig();
            // When enabled, the remarks dialog edits the parent order by its Oid in the
            // sub-order's session before the card is produced.
            if (konfiguracja != null && konfiguracja.PokazujOknoEdycjiPrzedWydrukiemKartyZlecenia)
            {
                EditUwagiIOpisZlecenia frm = new EditUwagiIOpisZlecenia(argZlecProd.Zlecenie.Oid, argZlecProd.Session);
                frm.ShowDialog();
                // musi być ponieważ wymiary nie są obliczane prawidłowo jak zmienimy np. adnosnik do misiaka
                // a później wrócimy do zlecenia i zamienimy misiaka z powrotem
                argZlecProd.Reload();
            }


            // Template and department come from the sub-order's own Wydzial here, while
            // WydrukZlecenNaWydziale takes them from the product's department.
            Alrizo.Baza.Tabele.XpoWydzialy wydz = argZlecProd.Wydzial;

            WzorceWydruku printId = wydz.WzorWydruku;
            string drukPrac = argZlecProd.KodPracownika != null ?
                argZlecProd.KodPracownika.ImieNazwisko : "";

            DateTime dataWysylki = argZlecProd.Zlecenie.DataWysylki;
            // Dates before the year 2000 count as unset and print as empty strings, so a default
            // DateTime (year 1) gives "".
            var sWysylka = dataWysylki.Year < 2000 ? "" : dataWysylki.ToShortDateString();
            string sDataR = argZlecProd.DataRozpoczecia.Year < 2000 ? "" : argZlecProd.DataRozpoczecia.ToShortDateString();
            int wNumer = wydz.Numer;
            //
            RapDruk rap = new RapDruk();

            // Slashes are removed from the full number, so "123/2" becomes "1232", and the
            // department number is padded to two digits, so department 5 prints as "05 " followed
            // by its name. The quantity uses the order's unit for main products and the
            // component's unit otherwise.
            rap.Karta_Pracy((int)printId, sDataR, argZlecProd.PelnyNumer.Replace("/", ""),
                wNumer.ToString().PadLeft(2, '0') + " " + wydz.Nazwa, argZlecProd.Zlecenie.Numer.ToString(),
                argZlecProd.Zlecenie.KodProduktu != null ? argZlecProd.Zlecenie.KodProduktu.Nazwa : "", argZlecProd.Zlecenie.Opis,
                string.Format("{0} {1}", argZlecProd.Zlecenie.Ilosc, argZlecProd.Zlecenie.Jm), sWysylka,
                argZlecProd.ZlecenieGlowne ? argZlecProd.Zlecenie.ProduktGlowny.Nazwa : argZlecProd.Skladnik.Towar.Nazwa,
                string.Format("{0} {1}", argZlecProd.Ilosc, argZlecProd.ZlecenieGlowne ? argZlecProd.Zlecenie.Jm :
                argZlecProd.Skladnik.Jednostka),
                drukPrac, argZlecProd);

            // The sub-order is saved after the card is produced, then a "Wydruk zlecenia" log
            // entry is written with the sub-order's Oid and type name.
            argZlecProd.Save();

            // Logowanie wydruku zlecenia
            var log = new Alrizo.Baza.Serwisy.LogowanieOperacjiSerwis().UtworzLog(argZlecProd.Oid, argZlecProd.GetType().FullName, argZlecProd.Session);
            log.Komentarz = "Wydruk zlecenia";
            log.Save();
        }

        /// <summary>
        /// Wydruk wszystkich kart prac na wydziale
        /// </summary>
        public static void WydrukZlecenNaWydziale(List<XpoZleceniaProdukcyjne> zleceniaProd)
        {
            // An empty report is created and rendered so its page collection can take the pages of
            // each prepared card; all pages then go through one print dialog.
            XtraReport aa = new XtraReport();
            aa.CreateDocument();
            var xReports = new List<XtraReport>();

            RapDruk rap = new RapDruk();
            // A configuration variant is asked for only when the first order's department uses
            // ZleceniaDeVice, more than one configuration exists and the global setting does not
            // force the default. Cancelling leaves the name null.
            string nazwaKonfiguracjiRaportu = null;
            //jeżeli drukujemy dla device'a i w ustawieniach jest zaznaczone że drukujemy dla PF'y to wyświetlamy prośbę o
            //wybranie odpowiedniej konfiguracji do tego wydzialu
            if (zleceniaProd.FirstOrDefault().Wydzial.WzorWydruku == WzorceWydruku.ZleceniaDeVice)
            {
                KonfiguracjeSerwis ser = new KonfiguracjeSerwis(zleceniaProd.FirstOrDefault().Wydzial.Session);
                var ListaKonfiguracji = ser.ZwrocKonfigiDlaTypu(typeof(Alrizo.UI.Reports.RaportDlaZlecen));
                if (ListaKonfiguracji.Count > 1 && !KonfigAplikacjiGlobalny.PobierzKonfig().WybierzDomyslnaKonfiguracjeDlaWydruku)
                {
                    Baza.Forms.WyborWariantuKonfiguracjiView wyborWarianty = new Baza.Forms.WyborWariantuKonfiguracjiView(ListaKonfiguracji);
                    if (wyborWarianty.ShowDialog() == DialogResult.OK)
                        nazwaKonfiguracjiRaportu = wyborWarianty.WybranaKonfiguracj.WariantKonfigu;
                }
            }
            foreach (var zlecenie in zleceniaProd)
            {
                WzorceWydruku printId;
                Alrizo.Baza.Tabele.XpoWydzialy wydz;
                // The department comes from the main product's department or from the component
                // product's department, not from the sub-order.
                if (zlecenie.ZlecenieGlowne) // produkt główny
                {
                    wydz = zlecenie.Zlecenie.ProduktGlowny.Wydzial;
                    printId = wydz.WzorWydruku;
                }
                else
                {
                    printId = zlecenie.Skladnik.Towar.Wydzial.WzorWydruku;
                    wydz = zlecenie.Skladnik.Towar.Wydzial;
                }

                string drukPrac = zlecenie.KodPracownika != null ? zlecenie.KodPracownika.ImieNazwisko : "";
                DateTime dataWysylki = zlecenie.Zlecenie.DataWysylki;
                string wysyłka = dataWysylki.Year < 2000 ? "" : dataWysylki.ToShortDateString();
                DateTime dataR = zlecenie.DataRozpoczecia;
                string dRozp = zlecenie.DataRozpoczecia.Year < 2000 ? "" : zlecenie.DataRozpoczecia.ToShortDateString();
                int wNumer = wydz.Numer;

                XtraReport r = rap.PrzygotujKarta_Pracy((int)printId, dRozp,
                    zlecenie.PelnyNumer.Replace("/", ""),
                    wNumer.ToString().PadLeft(2, '0') + " " + wydz.Nazwa,
                    zlecenie.Zlecenie.Numer.ToString(),
                    zlecenie.Zlecenie.KodProduktu != null ? zlecenie.Zlecenie.KodProduktu.Nazwa : "",
                    zlecenie.Zlecenie.Opis,
                    string.Format("{0} {1}", zlecenie.Zlecenie.Ilosc, zlecenie.Zlecenie.Jm),
                    wysyłka,
               zlecenie.ZlecenieGlowne ? zlecenie.Zlecenie.ProduktGlowny.Nazwa : zlecenie.Skladnik.Towar.Nazwa,
               string.Format("{0} {1}", zlecenie.Ilosc, zlecenie.ZlecenieGlowne ? zlecenie.Zlecenie.Jm :
               zlecenie.Skladnik.Jednostka),
                    drukPrac, zlecenie, nazwaKonfiguracjiRaportu);
                // Null cards are skipped. Each remaining card gets the shared StartPrint handler
                // and is rendered before its pages are collected.
                if (r == null) continue;
                r.PrintingSystem.StartPrint += reportsStartPrintEventHandler;
                r.CreateDocument();
                xReports.Add(r);

            }
            // Pages are appended in the order of the input list.
            foreach (XtraReport r in xReports)
            {
                aa.Pages.AddRange(r.Pages);
            }
            aa.PrintDialog();
        }

        /// <summary>
        /// Wydruk wszystkich kart prac zbiorczo
        /// </summary>
        public static void WydrukZbiorczyZlecenNaWydziale(IList<XpoZleceniaProdukcyjne> argZlecenia)
        {
            // The preview is shown modally and the report is disposed once it closes. Null or
            // empty input yields no report and shows nothing.
            var r = PrzygotujWydrukNaWydziale(argZlecenia);
            if (r != null)
            {
                r.ShowPreviewDialog();
                r.Dispose();
            }
        }

        /// <summary>
        /// Wydruk wszystkich kart prac zbiorczo
        /// </summary>
        public static XtraReport PrzygotujWydrukNaWydziale(IList<XpoZleceniaProdukcyjne> argZlecenia)
        {
            // Null input shows a message and returns null; empty input returns null silently.
            if (argZlecenia == null)
            {
                MyMsgBox.Mess("To jest pojedńcze zlecenie");
                return null;
            }

            if (argZlecenia.Count == 0)
                return null;

            WzorceWydruku printId;

            XpoZleceniaProdukcyjne z = argZlecenia.First();
            XpoZlecenia g = z.Zlecenie;

            // Every sub-order gets its own "Wydruk zbiorczy zlecenia" log entry before the card is
            // built, so the entries are saved even if building fails later.
            foreach (var a in argZlecenia)
            {
                // Logowanie wydruku zlecenia
                var log = new Alrizo.Baza.Serwisy.LogowanieOperacjiSerwis().UtworzLog(a.Oid, a.GetType().FullName, a.Session);
                log.Komentarz = "Wydruk zbiorczy zlecenia";
                log.Save();
            }

            Alrizo.Baza.Tabele.XpoWydzialy wydz;
            // Department, template and worker come from the first sub-order only, and the header
            // data from its parent order.
            if (z.ZlecenieGlowne) // produkt główny
            {
                wydz = z.Zlecenie.ProduktGlowny.Wydzial;
                printId = wydz.WzorWydruku;
            }
            else
            {
                wydz = z.Skladnik.Towar.Wydzial;
                printId = wydz.WzorWydruku;
            }

            string drukPrac = z.KodPracownika != null ? z.KodPracownika.ImieNazwisko : "";
            // Unlike the other print methods, the shipping date is printed here without the
            // year-2000 check.
            string sDataW = g.DataWysylki.Date.Date.ToShortDateString();
            int wNumer = wydz.Numer;
            // Collective number: the parent order number, a slash, the two-digit department number
            // and an asterisk. Order 1234 in department 5 gives "1234/05*", and the slash-free
            // form "123405*" is passed alongside it; today's date is used as the start date.
            string sNumer = g.Numer + "/" + wydz.Numer.ToString().PadLeft(2, '0') + "*";
            //
            RapDruk rap = new RapDruk();

            return rap.Przygotuj_Karte_Pracy_Zbiorcza((int)printId, DateTime.Today.Date.ToShortDateString(),
                sNumer.Replace("/", ""), wNumer.ToString().PadLeft(2, '0') + " " + wydz.Nazwa,
                sNumer,
                g.ProduktGlowny != null ? g.ProduktGlowny.Nazwa : "",
                g.Opis,
                string.Format("{0} {1}", g.Ilosc, g.Jm), sDataW,
                drukPrac, argZlecenia.ToList(), null);
        }

        /// <summary>
        /// Prints each prepared report separately: the first through a print dialog, the rest
        /// directly with Print(""). All of them carry the shared StartPrint handler, which applies
        /// the cached printer settings to each job while keeping that job's ToPage.
        /// </summary>
        public static void WydrukZlecenProdukcyjnych(List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne)
        {

            var raporty = PrzygotujWydrukZlecenProdukcyjnych(zleceniaProdukcyjne);       
            if(raporty.Count >0)
            {
                foreach (var rap in raporty) rap.PrintingSystem.StartPrint += reportsStartPrintEventHandler;
                raporty[0].PrintDialog();
                foreach (var r in raporty)
                {
                    // IndexOf gives each report's position, so every report except the first is
                    // printed here.
                    if (raporty.IndexOf(r) != 0)
                        r.Print("");
                }
            }
            
        }
        /// <summary>
        /// Renders every prepared report and joins their pages into one printing system shown in a
        /// single print dialog; the StartPrint handler is not attached on this path.
        /// </summary>
        public static void WydrukZlecenProdukcyjnychZbiorczy(List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne)
        {
            var raporty = PrzygotujWydrukZlecenProdukcyjnych(zleceniaProdukcyjne);
            if (raporty.Count > 0)
            {
                PrintingSystem xr = new PrintingSystem();
                PrintableComponentLink link = new PrintableComponentLink(xr);
                foreach(var raport in raporty)
                {
                    raport.CreateDocument();
                    xr.Pages.AddRange(raport.Pages);
                }
                xr.PrintDlg();
            }
        }

        /// <summary>
        /// Builds work cards for production sub-orders and returns them unprinted; an empty input
        /// gives an empty list.
        /// </summary>
        public static List<XtraReport> PrzygotujWydrukZlecenProdukcyjnych(List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne)
        {
            if (!zleceniaProdukcyjne.Any())
            {
                return new List<XtraReport>();
            }
            RapDruk rap = new RapDruk();
            // Stays true only if every sub-order has a department and all those departments use
            // template _13.
            bool czyWszytskieDrukowaneSaZatemRaportem13 = true;
            Dictionary<WzorceWydruku, List<XpoZleceniaProdukcyjne>> slownikRaportów = new Dictionary<WzorceWydruku, List<XpoZleceniaProdukcyjne>>();
            // Collects every sub-order that has a department, for the single combined report.
            XPEmptyCollection dokumCol = new XPEmptyCollection(typeof(XpoZleceniaProdukcyjne));
            if (zleceniaProdukcyjne.Count > 0)
                dokumCol.Session = zleceniaProdukcyjne[0].Session;
            // Same configuration-variant prompt as in WydrukZlecenNaWydziale, decided by the first
            // sub-order's department.
            string nazwaKonfiguracjiRaportu = null;
            //jeżeli drukujemy dla device'a i w ustawieniach jest zaznaczone że drukujemy dla PF'y to wyświetlamy prośbę o
            //wybranie odpowiedniej konfiguracji do tego wydzialu
            if (zleceniaProdukcyjne.FirstOrDefault().Wydzial.WzorWydruku == WzorceWydruku.ZleceniaDeVice)
            {
                KonfiguracjeSerwis ser = new KonfiguracjeSerwis(zleceniaProdukcyjne.FirstOrDefault().Wydzial.Session);
                var ListaKonfiguracji = ser.ZwrocKonfigiDlaTypu(typeof(Alrizo.UI.Reports.RaportDlaZlecen));
                if (ListaKonfiguracji.Count > 1 && !KonfigAplikacjiGlobalny.PobierzKonfig().WybierzDomyslnaKonfiguracjeDlaWydruku)
                {
                    Baza.Forms.WyborWariantuKonfiguracjiView wyborWarianty = new Baza.Forms.WyborWariantuKonfiguracjiView(ListaKonfiguracji);
                    if (wyborWarianty.ShowDialog() == DialogResult.OK)
                        nazwaKonfiguracjiRaportu = wyborWarianty.WybranaKonfiguracj.WariantKonfigu;
                }
            }
            foreach (XpoZleceniaProdukcyjne zp in zleceniaProdukcyjne)
            {
                // Sub-orders without a department are left out of every report.
                var wydZlec = zp.GetWydzial();
                if (wydZlec == null)
                {
                    czyWszytskieDrukowaneSaZatemRaportem13 = false;
                    continue;
                }

                if (wydZlec.WzorWydruku != WzorceWydruku._13)
                    czyWszytskieDrukowaneSaZatemRaportem13 = false;

                dokumCol.Add(zp);

                // Sub-orders are grouped by their department's print template.
                if (!slownikRaportów.ContainsKey(wydZlec.WzorWydruku))
                    slownikRaportów.Add(wydZlec.WzorWydruku, new List<XpoZleceniaProdukcyjne>());

                slownikRaportów[wydZlec.WzorWydruku].Add(zp);

            }
            // When all templates are _13, one combined report is built with template id 14 from
            // the whole dokumCol, with empty header fields and no log entries.
            if(czyWszytskieDrukowaneSaZatemRaportem13)
            {
                var rap13 = rap.Przygotuj_Karte_Pracy_Zbiorcza(14, "", "","","","", "",
                    "", "", "", dokumCol);
                return new List<XtraReport>() { rap13 };
            }
            else
            {
                List<XtraReport>  resultXr = new List<XtraReport>();
                // Otherwise there is one report per template and parent order. For example,
                // sub-orders A/1 and A/2 of order A and B/1 of order B on template X, plus C/1 on
                // template Y, give three reports. Header fields come from the first sub-order of
                // each group.
                foreach (var a in slownikRaportów)
                {
                    foreach (var grZp in a.Value.GroupBy(Z => Z.Zlecenie))
                    {
                        var zestawZlecenie = grZp.ToList();
                        var zlecenie = zestawZlecenie.First();
                        DateTime dataWysylki = zestawZlecenie[0].Zlecenie.DataWysylki;
                        int WzorId = (int)a.Key;
                        string numer = zestawZlecenie[0].PelnyNumer.Replace("/", "");
                        string nrWyd = zestawZlecenie[0].Wydzial.Numer.ToString().PadLeft(2, '0') + " " + zestawZlecenie[0].Wydzial.Nazwa;
                        string nrZlec = zestawZlecenie[0].Zlecenie.Numer.ToString();
                        string klient = zestawZlecenie[0].Zlecenie.KodProduktu != null ? zestawZlecenie[0].Zlecenie.KodProduktu.Nazwa : "";
                        string opisZl = zestawZlecenie[0].Zlecenie.Opis;
                        string ilosZl = string.Format("{0} {1}",
                            zestawZlecenie[0].Zlecenie.Ilosc, zestawZlecenie[0].Zlecenie.Jm);
                        DateTime dataRozp = zestawZlecenie[0].DataRozpoczecia;
                        string dRozp = zestawZlecenie[0].DataRozpoczecia.Year < 2000 ? "" :
                            zestawZlecenie[0].DataRozpoczecia.ToShortDateString();
                        string sDataW = zlecenie.Zlecenie.DataWysylki.Year < 2000 ? "" :
                            zlecenie.Zlecenie.DataWysylki.ToShortDateString();
                        string drukPrac = zlecenie.KodPracownika != null ?
                            zlecenie.KodPracownika.ImieNazwisko : "";

                        var rapNowy = rap.Przygotuj_Karte_Pracy_Zbiorcza(WzorId, dRozp, numer, nrWyd, nrZlec, klient,
                            opisZl, ilosZl, sDataW, drukPrac, zestawZlecenie,nazwaKonfiguracjiRaportu);
                        // Null reports are dropped. Each group writes one "Wydruk zbiorczy
                        // zlecenia" log entry, against its first sub-order only.
                        if (rapNowy != null) resultXr.Add(rapNowy);

                        Alrizo.Baza.Tabele.Logowanie.LogOperacji log = new Alrizo.Baza.Serwisy.LogowanieOperacjiSerwis().
                            UtworzLog(zestawZlecenie[0].Oid, zestawZlecenie[0].GetType().FullName, zestawZlecenie[0].Session);
                        log.Komentarz = "Wydruk zbiorczy zlecenia";
                        log.Save();

                    }
                }

                return resultXr;
            }

        }

        #endregion

        #region ' Events '

        /// <summary>
        /// Clearing first means Bledy is empty after any save attempt.
        /// </summary>
        private void btnZapisz_Click(object sender, System.EventArgs e)
        {
            if (bledy != null)
                bledy.Clear();

            Alrizo.Baza.Tabele.Pracownik pracownik = lookUpEditKodPrac.EditValue as Alrizo.Baza.Tabele.Pracownik;

            // Setting DialogResult to None keeps the dialog open, because the button's own
            // DialogResult is OK.
            if (pracownik == null)
            {
                DialogResult = DialogResult.None;
                MyMsgBox.Mess("Należy ustawić kod pracownika");
                return;
            }


            // The ArrayList is copied into a typed list for the service.
            if (czyMulti)
            {
                var xpoColl = new List<XpoZleceniaProdukcyjne>();

                foreach (XpoZleceniaProdukcyjne z in zleceniaProdukcyjne)
                {
                    xpoColl.Add(z);
                }

                RealizacjaZleceniaSerwis r = new RealizacjaZleceniaSerwis(pracownik.Session);
                WynikDzialaniaSerwisu w = null;

                // Wydruk and WydrukZbiorczyZlecenNaWydziale are passed as callbacks together with
                // czyDruk.
                if (wieleWydzialowRealizacji)
                    w = r.PrzydzielPracownikaDoWieluZlecen(pracownik, xpoColl, Wydruk,
                        WydrukZbiorczyZlecenNaWydziale, czyDruk);
                else
                {
                    w = r.PrzydzielPracownikaDoWieluZlecenNaJednymWydziale(pracownik, xpoColl, Wydruk,
                        WydrukZbiorczyZlecenNaWydziale, wydzReal, czyDruk);
                }


                // On a failed result, the service's error list is shown in a warning.
                if (!w.WynikOperacji)
                {
                    MyMsgBox.Uwaga("Wystąpiły błędy przy realizacji", w.ListaBledow.ToString(),
                        AppTools.FmUwaga.RodzajKomunikatu.Warning);
                    return;
                }
            }
            else
            {
                // The warehouse ids are read even when the editors are hidden; both casts need the
                // editors to hold a value.
                int idMagPw = (int)lookUpEditMagazynPw.EditValue;
                int idMagRW = (int)lookUpEditMagazynRW.EditValue;

                RealizacjaZleceniaSerwis r = new RealizacjaZleceniaSerwis(pracownik.Session);

                // When "Bez dokumnetów" is checked, the same call passes false instead of null
                // (null keeps the department's document setting).
                if (!checkEditPrzydzielBezDokumentow.Checked)
                    r.PrzydzielPracownikaDoZlecenia(pracownik, zlecProd, Wydruk, wydzReal, idMagRW, idMagPw, czyDruk, null);
                else
                    r.PrzydzielPracownikaDoZlecenia(pracownik, zlecProd, Wydruk, wydzReal, idMagRW, idMagPw, czyDruk, false);
            }
        }



        /// <summary>
        /// Unchecking restores the configured prompt mode through EditRealizacjaRun, not a
        /// remembered earlier value.
        /// </summary>
        private void checkEditBezDruku_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkEditBezDruku.Checked)
                czyDruk = EnumPytanieOWydrukZleceniaPrzyBilansowaniu.NieWypisuj;
            else
                EditRealizacjaRun();
        }



        /// <summary>
        /// In single mode, an order whose supply status is Niezbilansowane cannot be started, and
        /// the form closes after a message.
        /// </summary>
        private void DokEdit_Load(object sender, System.EventArgs e)
        {
            MyMsgBox.Wait();

            if (!czyMulti && zlecenie != null && zlecenie.StatZ == StatusZaopatrzenia.Niezbilansowane)
            {
                MyMsgBox.Mess("Zlecenie nie zostało zbilanowane - nie można jego rozpocząć");
                Close();
                return;
            }
        }



        /// <summary>
        /// Resets czyDruk to the configured prompt mode; it is called at the end of each
        /// constructor and when "Bez wydruku" is unchecked.
        /// </summary>
        private void EditRealizacjaRun()
        {
            czyDruk = konfiguracja.wyswietlajPytanieOWydrukZlecenia;
        }



        /// <summary>
        /// Registers this form as the application's current form each time it is activated.
        /// </summary>
        private void Form_Activated(object sender, System.EventArgs e)
        {
            App.CurrentForm = this;
        }



        /// <summary>
        /// The first print job's settings become the shared ones, and every later job is switched
        /// to them.
        /// </summary>
        private static void reportsStartPrintEventHandler(object sender, PrintDocumentEventArgs e)
        {
            if (prnSettings == null)
                prnSettings = e.PrintDocument.PrinterSettings;

            // ToPage is taken from the job's own settings before the swap and then written into
            // the shared object. A 3-page job therefore prints with ToPage 3, not the value left
            // by an earlier job.
            int toPage = e.PrintDocument.PrinterSettings.ToPage;
            e.PrintDocument.PrinterSettings = prnSettings;
            e.PrintDocument.PrinterSettings.ToPage = toPage;
        }



        /// <summary>
        /// Gives the designer worker collection the form's session.
        /// </summary>
        private void xpCollectionPracownicy_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            e.Session = _sesja;
        }

        #endregion

        #region ' Disposing '

        /// <summary>
        /// Disposes the designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
 

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: the number, product and quantity fields are read-only. Both warehouse
        /// lookups show Nazwa and return ID, and the worker lookup shows Skrot and returns the
        /// worker object itself ("This"). Zapisz is the accept button with DialogResult OK, and
        /// Wyjdź is the cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textNumer = new DevExpress.XtraEditors.TextEdit();
            this.EditRealizacjalayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.checkEditPrzydzielBezDokumentow = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditBezDruku = new DevExpress.XtraEditors.CheckEdit();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.btnZapisz = new DevExpress.XtraEditors.SimpleButton();
            this.lookUpEditMagazynPw = new DevExpress.XtraEditors.LookUpEdit();
            this.dsMagazyn = new Alrizo.Baza.DsMagazyn();
            this.lookUpEditMagazynRW = new DevExpress.XtraEditors.LookUpEdit();
            this.textIlosc = new DevExpress.XtraEditors.TextEdit();
            this.textProdukt = new DevExpress.XtraEditors.TextEdit();
            this.lookUpEditKodPrac = new DevExpress.XtraEditors.LookUpEdit();
            this.xpCollectionPracownicy = new DevExpress.Xpo.XPCollection(this.components);
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.checkEditPrzydzielBezDokumentowitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkEditBezDrukuitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnExititem = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnZapiszitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.groupBox1item = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lookUpEditMagazynPwitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.lookUpEditMagazynRWitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textIloscitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textProduktitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textNumeritem = new DevExpress.XtraLayout.LayoutControlItem();
            this.lookUpEditKodPracitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            this.dvMagazyny = new System.Data.DataView();
            ((System.ComponentModel.ISupportInitialize)(this.textNumer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditRealizacjalayoutControl1ConvertedLayout)).BeginInit();
            this.EditRealizacjalayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzydzielBezDokumentow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBezDruku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynPw.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynRW.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textIlosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProdukt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKodPrac.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionPracownicy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzydzielBezDokumentowitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBezDrukuitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExititem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZapiszitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynPwitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynRWitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textIloscitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProduktitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNumeritem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKodPracitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).BeginInit();
            this.SuspendLayout();
            // 
            // textNumer
            // 
            this.textNumer.EditValue = "";
            this.textNumer.Location = new System.Drawing.Point(109, 24);
            this.textNumer.Name = "textNumer";
            this.textNumer.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textNumer.Properties.MaxLength = 5;
            this.textNumer.Properties.ReadOnly = true;
            this.textNumer.Size = new System.Drawing.Size(220, 20);
            this.textNumer.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.textNumer.TabIndex = 1;
            // 
            // EditRealizacjalayoutControl1ConvertedLayout
            // 
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.checkEditPrzydzielBezDokumentow);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.checkEditBezDruku);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.btnExit);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.btnZapisz);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.lookUpEditMagazynPw);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.lookUpEditMagazynRW);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.textIlosc);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.textProdukt);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.textNumer);
            this.EditRealizacjalayoutControl1ConvertedLayout.Controls.Add(this.lookUpEditKodPrac);
            this.EditRealizacjalayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditRealizacjalayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.EditRealizacjalayoutControl1ConvertedLayout.Name = "EditRealizacjalayoutControl1ConvertedLayout";
            this.EditRealizacjalayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.EditRealizacjalayoutControl1ConvertedLayout.Size = new System.Drawing.Size(463, 219);
            this.EditRealizacjalayoutControl1ConvertedLayout.TabIndex = 9;
            // 
            // checkEditPrzydzielBezDokumentow
            // 
            this.checkEditPrzydzielBezDokumentow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditPrzydzielBezDokumentow.Location = new System.Drawing.Point(345, 36);
            this.checkEditPrzydzielBezDokumentow.Name = "checkEditPrzydzielBezDokumentow";
            this.checkEditPrzydzielBezDokumentow.Properties.Caption = "Bez dokumnetów";
            this.checkEditPrzydzielBezDokumentow.Size = new System.Drawing.Size(106, 20);
            this.checkEditPrzydzielBezDokumentow.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.checkEditPrzydzielBezDokumentow.TabIndex = 8;
            // 
            // checkEditBezDruku
            // 
            this.checkEditBezDruku.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditBezDruku.Location = new System.Drawing.Point(345, 12);
            this.checkEditBezDruku.Name = "checkEditBezDruku";
            this.checkEditBezDruku.Properties.Caption = "Bez wydruku";
            this.checkEditBezDruku.Size = new System.Drawing.Size(106, 20);
            this.checkEditBezDruku.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.checkEditBezDruku.TabIndex = 7;
            this.checkEditBezDruku.CheckedChanged += new System.EventHandler(this.checkEditBezDruku_CheckedChanged);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(345, 185);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(106, 22);
            this.btnExit.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "&Wyjdź";
            // 
            // btnZapisz
            // 
            this.btnZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZapisz.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnZapisz.Location = new System.Drawing.Point(345, 159);
            this.btnZapisz.Name = "btnZapisz";
            this.btnZapisz.Size = new System.Drawing.Size(106, 22);
            this.btnZapisz.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.btnZapisz.TabIndex = 4;
            this.btnZapisz.Text = "&Zapisz";
            this.btnZapisz.Click += new System.EventHandler(this.btnZapisz_Click);
            // 
            // lookUpEditMagazynPw
            // 
            this.lookUpEditMagazynPw.Location = new System.Drawing.Point(109, 144);
            this.lookUpEditMagazynPw.Name = "lookUpEditMagazynPw";
            this.lookUpEditMagazynPw.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynPw.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.True),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.True),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynPw.Properties.DataSource = this.dvMagazyny;
            this.lookUpEditMagazynPw.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynPw.Properties.NullText = "";
            this.lookUpEditMagazynPw.Properties.ValueMember = "ID";
            this.lookUpEditMagazynPw.Size = new System.Drawing.Size(220, 20);
            this.lookUpEditMagazynPw.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynPw.TabIndex = 36;
            // 
            // dsMagazyn
            // 
            this.dsMagazyn.DataSetName = "DatasetMagazyn";
            this.dsMagazyn.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsMagazyn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // lookUpEditMagazynRW
            // 
            this.lookUpEditMagazynRW.Location = new System.Drawing.Point(109, 120);
            this.lookUpEditMagazynRW.Name = "lookUpEditMagazynRW";
            this.lookUpEditMagazynRW.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynRW.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.True),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.True),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.lookUpEditMagazynRW.Properties.DataSource = this.dvMagazyny;
            this.lookUpEditMagazynRW.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynRW.Properties.NullText = "";
            this.lookUpEditMagazynRW.Properties.ValueMember = "ID";
            this.lookUpEditMagazynRW.Size = new System.Drawing.Size(220, 20);
            this.lookUpEditMagazynRW.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.lookUpEditMagazynRW.TabIndex = 34;
            // 
            // textIlosc
            // 
            this.textIlosc.EditValue = "";
            this.textIlosc.Location = new System.Drawing.Point(109, 72);
            this.textIlosc.Name = "textIlosc";
            this.textIlosc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textIlosc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textIlosc.Properties.MaxLength = 80;
            this.textIlosc.Properties.ReadOnly = true;
            this.textIlosc.Size = new System.Drawing.Size(220, 20);
            this.textIlosc.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.textIlosc.TabIndex = 5;
            // 
            // textProdukt
            // 
            this.textProdukt.EditValue = "";
            this.textProdukt.Location = new System.Drawing.Point(109, 48);
            this.textProdukt.Name = "textProdukt";
            this.textProdukt.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textProdukt.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textProdukt.Properties.MaxLength = 80;
            this.textProdukt.Properties.ReadOnly = true;
            this.textProdukt.Size = new System.Drawing.Size(220, 20);
            this.textProdukt.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.textProdukt.TabIndex = 3;
            // 
            // lookUpEditKodPrac
            // 
            this.lookUpEditKodPrac.Location = new System.Drawing.Point(109, 96);
            this.lookUpEditKodPrac.Name = "lookUpEditKodPrac";
            this.lookUpEditKodPrac.Properties.AutoSearchColumnIndex = 1;
            this.lookUpEditKodPrac.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditKodPrac.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Kod", "Kod"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Imie", "Imię", 35, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Center),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwisko", "Nazwisko", 70, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Center)});
            this.lookUpEditKodPrac.Properties.DataSource = this.xpCollectionPracownicy;
            this.lookUpEditKodPrac.Properties.DisplayMember = "Skrot";
            this.lookUpEditKodPrac.Properties.NullText = "";
            this.lookUpEditKodPrac.Properties.PopupWidth = 250;
            this.lookUpEditKodPrac.Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoFilter;
            this.lookUpEditKodPrac.Properties.ValueMember = "This";
            this.lookUpEditKodPrac.Size = new System.Drawing.Size(220, 20);
            this.lookUpEditKodPrac.StyleController = this.EditRealizacjalayoutControl1ConvertedLayout;
            this.lookUpEditKodPrac.TabIndex = 6;
            // 
            // xpCollectionPracownicy
            // 
            this.xpCollectionPracownicy.ObjectType = typeof(Alrizo.Baza.Tabele.Pracownik);
            this.xpCollectionPracownicy.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpCollectionPracownicy_ResolveSession);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkEditPrzydzielBezDokumentowitem,
            this.checkEditBezDrukuitem,
            this.btnExititem,
            this.btnZapiszitem,
            this.groupBox1item,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(463, 219);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // checkEditPrzydzielBezDokumentowitem
            // 
            this.checkEditPrzydzielBezDokumentowitem.Control = this.checkEditPrzydzielBezDokumentow;
            this.checkEditPrzydzielBezDokumentowitem.Location = new System.Drawing.Point(333, 24);
            this.checkEditPrzydzielBezDokumentowitem.Name = "checkEditPrzydzielBezDokumentowitem";
            this.checkEditPrzydzielBezDokumentowitem.Size = new System.Drawing.Size(110, 24);
            this.checkEditPrzydzielBezDokumentowitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditPrzydzielBezDokumentowitem.TextVisible = false;
            // 
            // checkEditBezDrukuitem
            // 
            this.checkEditBezDrukuitem.Control = this.checkEditBezDruku;
            this.checkEditBezDrukuitem.Location = new System.Drawing.Point(333, 0);
            this.checkEditBezDrukuitem.Name = "checkEditBezDrukuitem";
            this.checkEditBezDrukuitem.Size = new System.Drawing.Size(110, 24);
            this.checkEditBezDrukuitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkEditBezDrukuitem.TextVisible = false;
            // 
            // btnExititem
            // 
            this.btnExititem.Control = this.btnExit;
            this.btnExititem.Location = new System.Drawing.Point(333, 173);
            this.btnExititem.Name = "btnExititem";
            this.btnExititem.Size = new System.Drawing.Size(110, 26);
            this.btnExititem.TextSize = new System.Drawing.Size(0, 0);
            this.btnExititem.TextVisible = false;
            // 
            // btnZapiszitem
            // 
            this.btnZapiszitem.Control = this.btnZapisz;
            this.btnZapiszitem.Location = new System.Drawing.Point(333, 147);
            this.btnZapiszitem.Name = "btnZapiszitem";
            this.btnZapiszitem.Size = new System.Drawing.Size(110, 26);
            this.btnZapiszitem.TextSize = new System.Drawing.Size(0, 0);
            this.btnZapiszitem.TextVisible = false;
            // 
            // groupBox1item
            // 
            this.groupBox1item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lookUpEditMagazynPwitem,
            this.lookUpEditMagazynRWitem,
            this.textIloscitem,
            this.textProduktitem,
            this.textNumeritem,
            this.lookUpEditKodPracitem,
            this.emptySpaceItem2});
            this.groupBox1item.Location = new System.Drawing.Point(0, 0);
            this.groupBox1item.Name = "groupBox1item";
            this.groupBox1item.Size = new System.Drawing.Size(333, 199);
            this.groupBox1item.Text = " ";
            this.groupBox1item.TextVisible = false;
            // 
            // lookUpEditMagazynPwitem
            // 
            this.lookUpEditMagazynPwitem.Control = this.lookUpEditMagazynPw;
            this.lookUpEditMagazynPwitem.Location = new System.Drawing.Point(0, 120);
            this.lookUpEditMagazynPwitem.Name = "lookUpEditMagazynPwitem";
            this.lookUpEditMagazynPwitem.Size = new System.Drawing.Size(309, 24);
            this.lookUpEditMagazynPwitem.Text = "Magazyn PW:";
            this.lookUpEditMagazynPwitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynPwitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // lookUpEditMagazynRWitem
            // 
            this.lookUpEditMagazynRWitem.Control = this.lookUpEditMagazynRW;
            this.lookUpEditMagazynRWitem.Location = new System.Drawing.Point(0, 96);
            this.lookUpEditMagazynRWitem.Name = "lookUpEditMagazynRWitem";
            this.lookUpEditMagazynRWitem.Size = new System.Drawing.Size(309, 24);
            this.lookUpEditMagazynRWitem.Text = "Magazyn RW:";
            this.lookUpEditMagazynRWitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditMagazynRWitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // textIloscitem
            // 
            this.textIloscitem.Control = this.textIlosc;
            this.textIloscitem.Location = new System.Drawing.Point(0, 48);
            this.textIloscitem.Name = "textIloscitem";
            this.textIloscitem.Size = new System.Drawing.Size(309, 24);
            this.textIloscitem.Text = "Ilość :";
            this.textIloscitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.textIloscitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // textProduktitem
            // 
            this.textProduktitem.Control = this.textProdukt;
            this.textProduktitem.Location = new System.Drawing.Point(0, 24);
            this.textProduktitem.Name = "textProduktitem";
            this.textProduktitem.Size = new System.Drawing.Size(309, 24);
            this.textProduktitem.Text = "Produkt :";
            this.textProduktitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.textProduktitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // textNumeritem
            // 
            this.textNumeritem.Control = this.textNumer;
            this.textNumeritem.Location = new System.Drawing.Point(0, 0);
            this.textNumeritem.Name = "textNumeritem";
            this.textNumeritem.Size = new System.Drawing.Size(309, 24);
            this.textNumeritem.Text = "Numer :";
            this.textNumeritem.TextLocation = DevExpress.Utils.Locations.Left;
            this.textNumeritem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // lookUpEditKodPracitem
            // 
            this.lookUpEditKodPracitem.Control = this.lookUpEditKodPrac;
            this.lookUpEditKodPracitem.Location = new System.Drawing.Point(0, 72);
            this.lookUpEditKodPracitem.Name = "lookUpEditKodPracitem";
            this.lookUpEditKodPracitem.Size = new System.Drawing.Size(309, 24);
            this.lookUpEditKodPracitem.Text = "Kod pracownika :";
            this.lookUpEditKodPracitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lookUpEditKodPracitem.TextSize = new System.Drawing.Size(82, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 144);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(309, 31);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(333, 48);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(110, 99);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // dvMagazyny
            // 
            this.dvMagazyny.Table = this.dsMagazyn.Magazyny;
            // 
            // EditRealizacja
            // 
            this.AcceptButton = this.btnZapisz;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(463, 219);
            this.ControlBox = false;
            this.Controls.Add(this.EditRealizacjalayoutControl1ConvertedLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditRealizacja";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wydanie zlecenia";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Load += new System.EventHandler(this.DokEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textNumer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditRealizacjalayoutControl1ConvertedLayout)).EndInit();
            this.EditRealizacjalayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzydzielBezDokumentow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBezDruku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynPw.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynRW.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textIlosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProdukt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKodPrac.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionPracownicy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPrzydzielBezDokumentowitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditBezDrukuitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExititem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZapiszitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynPwitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynRWitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textIloscitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProduktitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNumeritem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKodPracitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
