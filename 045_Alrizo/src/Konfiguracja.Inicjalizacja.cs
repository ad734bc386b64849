/*
 * Builds the configuration window and fills its controls with the current settings. Values come
 * from two configuration objects (KonfigAplikacji and KonfigAplikacjiGlobalny), from the static
 * Param and LocalParam settings, and from the warehouse and category tables in Db.Mag. Both
 * constructors run the same steps in the same order: show a wait message, create the designer
 * controls, switch scaling to DPI, load the values in inicjalizacja, then call
 * inicjalizujCzcionki. inicjalizacja assigns the font and text-colour fields before
 * inicjalizujCzcionki runs. Most controls get a one-way copy of a setting, but ten lookup editors
 * are data-bound to properties of the global configuration object.
 */
using Alrizo.Baza;
using Alrizo.Baza.Licencja.WersjaEdycji.Serwis;
using Alrizo.Types;
using System;
using System.Drawing;
using System.IO;

namespace Alrizo
{
    public partial class Konfiguracja : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Created as the form is constructed, before either constructor body runs, so its four
        /// command codes are ready when inicjalizacja copies them into the barcode text boxes.
        /// </summary>
        KodyKreskoweKomend kodyKomend = new KodyKreskoweKomend();

        #region Constructor, Dispose
        /// <summary>
        /// Standalone variant: unlike the other constructor, it sets no MDI parent.
        /// </summary>
        public Konfiguracja()
        {
            // Shown before InitializeComponent so the message is visible while the designer
            // controls and the configuration data are being loaded.
            AppTools.MyMsgBox.Wait("Proszę czekać...");
            InitializeComponent();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            inicjalizacja();
            inicjalizujCzcionki();
        }

        /// <summary>
        /// MDI variant: MdiParent is assigned before InitializeComponent, so the window opens as a
        /// child of the given form; the remaining steps match the parameterless constructor.
        /// </summary>
        public Konfiguracja(System.Windows.Forms.Form parent)
        {
            AppTools.MyMsgBox.Wait("Proszę czekać...");
            MdiParent = parent;
            InitializeComponent();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            inicjalizacja();
            inicjalizujCzcionki();
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose (disposing true)
        /// and only if one was created, then always defers to the base form.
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

        #region Inicjalizacja
        /// <summary>
        /// Copies every stored setting into its control. The order matters: data tables are filled
        /// before the views are bound, and values are loaded before checkCzywystawiac and
        /// setKontrolaOperacji run. The data bindings added here allow this method to run only once
        /// per form instance.
        /// </summary>
        private void inicjalizacja()
        {
            // Called before any configuration object is fetched below, with null as its argument;
            // moving it after those reads would leave them ahead of the refresh.
            Alrizo.Baza.KonfigAplikacjiGlobalny.OdswiezKonfigGlobalny(null);

            // The scheduling-type radio group is shown only if a file named hoper.miv exists in
            // the application's startup folder; otherwise it keeps its designer visibility.
            if (System.IO.File.Exists(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "hoper.miv")))
            {
                radioGroupRodzajHarmonogramowania.Visible = true;
            }

            //Magazyny
            Alrizo.Baza.Db.Mag.FillMagazyny();
            // Both fill calls must come before the views are bound below, because the bindings
            // point at the Kategorie and Magazyny tables of DsMagazyn.
            Alrizo.Baza.Db.Mag.FillKategorie();

            // dataView1 and dvMagazyny both read the same Magazyny table, so a change to that
            // table shows through both views.
            dataViewKategorie.Table = Alrizo.Baza.Db.Mag.DsMagazyn.Kategorie;
            dataView1.Table = Alrizo.Baza.Db.Mag.DsMagazyn.Magazyny;
            dvMagazyny.Table = Alrizo.Baza.Db.Mag.DsMagazyn.Magazyny;

            // The licensed edition decides whether the skin-selection bar item is visible.
            var edycja = EditionVersionFactory.GetEdition();
            wyborSkorekBarItem.Visibility = edycja.WyborSkorekBarItemVisibility;

            // Each control below reads from one of these two objects; which object a setting comes
            // from also tells where it is stored.
            KonfigAplikacji konfigAplikacji = KonfigAplikacji.PobierzKonfig();
            KonfigAplikacjiGlobalny konfigAplikacjiGlobalny = KonfigAplikacjiGlobalny.PobierzKonfig();
            var wersja = EditionVersionFactory.GetEdition();

            checkEditwyswietlajKomPotwierdzeniaWykonaniaZlecenia.Checked = konfigAplikacji.wyswietlajKomPotwierdzeniaWykonaniaZlecenia;
            checkEditwyswietlajKomRaportWysylkiZlecenPoZmianieNaWz.Checked = konfigAplikacji.wyswietlajKomRaportWysylkiZlecenPoZmianieNaWz;
            checkEditwyswietlajKomUtworzeniaDokumentuWysylki.Checked = konfigAplikacji.wyswietlajKomUtworzeniaDokumentuWysylki;
            // The radio group holds the enum member's name as a string, not its number. A value
            // that matches no defined member makes Enum.GetName return null.
            radioGroupwyswietlajPytanieOWydrukZlecenia.EditValue = Enum.GetName(typeof(EnumPytanieOWydrukZleceniaPrzyBilansowaniu), konfigAplikacji.wyswietlajPytanieOWydrukZlecenia);

            checkEditwyswietlajKomRaporrKomWystawionoDokument.Checked = konfigAplikacji.wyswietlajKomRaportWystawionoDokument;
            checkEditwyswietlajKomCzyPrzydzielicPracownika.Checked = konfigAplikacji.wyswietlajKomCzyPrzydzielicPracownika;
            checkEditPytajOKopiowanieStrukturyPrzyZmianieNaProdukt.Checked = konfigAplikacji.wyswietlajPytajOKopiowanieStrukturyPrzyZmianieNaProdukt;
            // A stored id of zero means "no default warehouse": 0 becomes null and leaves the
            // lookup empty, while an id of 5 selects the warehouse with id 5.
            gridLookUpMagazynDlaZD.EditValue = konfigAplikacjiGlobalny.DomyslnyMagazynZD_Id == 0 ? null : konfigAplikacjiGlobalny.DomyslnyMagazynZD_Id;
            chkUzywajDomyslnegoMagazynuDlaZD.Checked = konfigAplikacjiGlobalny.UzywajDomyslnegoMagazynuDlaZD;
            spinEditRok.Value = (decimal)konfigAplikacji.AktualnyRok;
            spinEditDni.Value = (decimal)konfigAplikacjiGlobalny.IloscDni;
            richTBKodGenerowaniaZlecen.Text = konfigAplikacjiGlobalny.ZamowieniaKodGenerujZlecenia;
            richTBZamowieniaKodWyboruPozycjiDoGeneracji.Text = konfigAplikacjiGlobalny.ZamowieniaKodWyboruPozycjiDoGeneracji;
            rtbZamowieniaFiltr.Text = konfigAplikacjiGlobalny.ZamowieniaFiltr;
            rtbPozycjeZamowieniaFiltr.Text = konfigAplikacjiGlobalny.PozycjaZamowieniaFiltr;
            comboBoxDomyslnyTypZleceniaDlaZamowien.Text = konfigAplikacjiGlobalny.DomyslnyTypZleceniaDlaZamowien;
            spinEditDomyslnaIloscLadowanychDniDlaZamowien.Value = konfigAplikacjiGlobalny.DomyslnaIloscDniLadowanychDlaZamowien;
            checkEditCzyUdostepniacEksportDoBazy.Checked = konfigAplikacjiGlobalny.CzyUdostepniacEksportDanychZapotrzebowaniaDoBazyDanych;
            checkEditAktualizacjaStruktury.Checked = konfigAplikacjiGlobalny.CzyWyswietlacOpcjeAktualizacjiStruktury;
            checkBoxPrognozaGenerujDlaWybranych.Checked = konfigAplikacjiGlobalny.PrognozaGenerujDlaWybranych;
            checkBoxZamowieniaUwzgledniajStan.Checked = konfigAplikacjiGlobalny.CzyUwzgledniacStanPrzyTworzeniuZlecenZZamowien;
            checkBoxZamowieniaUwzgledniajStanMinimalny.Checked = konfigAplikacjiGlobalny.CzyUwzgledniacStanMinimalnyPrzyTworzeniuZlecenZZamowien;
            checkBoxOznaczajZamowieniaJakoRealizowane.Checked = konfigAplikacjiGlobalny.OznaczajZamowieniaRealizowaneWMozarcie;
            checkUmozliwiajCzesciowaRealizacjeZamowien.Checked = konfigAplikacjiGlobalny.UmozliwiajCzesciowaRealizacjeZamowien;
            // Both precision spin editors are assigned only when the stored value is not null;
            // otherwise they keep their designer defaults.
            if (konfigAplikacjiGlobalny.MaksymalnaPrecyzja != null)
                spinEditDomyslnaPrecyzja.Value = (decimal)konfigAplikacjiGlobalny.MaksymalnaPrecyzja;
            if (konfigAplikacjiGlobalny.MaksymalnaPrecyzjaCeny != null)
                spinEditDomyslnaPrecyzjaCen.Value = (decimal)konfigAplikacjiGlobalny.MaksymalnaPrecyzjaCeny;
            // Relies on the enum's numeric values matching the order of the radio items; value 1
            // selects the second item.
            radioGroupTypKalendarzaTygodniowego.SelectedIndex = (int)konfigAplikacjiGlobalny.TypKalendarzaTygodniowego;

            //kolory
            cNieprzydzieloneTekst.Color = konfigAplikacji.ZleceniaNiePrzydzieloneTekst;
            // Thirteen colour pickers: text and background, each in a normal and a selected state,
            // for unassigned, assigned and completed orders, plus the selected-record background.
            cNieprzydzieloneTekstZaznaczony.Color = konfigAplikacji.ZleceniaNiePrzydzieloneTekstZaznaczony;
            cNieprzydzieloneTlo.Color = konfigAplikacji.ZleceniaNiePrzydzieloneTlo;
            cNieprzydzieloneTloZaznaczone.Color = konfigAplikacji.ZleceniaNiePrzydzieloneTloZaznaczone;
            cPrzydzieloneTekst.Color = konfigAplikacji.ZleceniaPrzydzieloneTekst;
            cPrzydzieloneTekstZaznaczony.Color = konfigAplikacji.ZleceniaPrzydzieloneTekstZaznaczony;
            cPrzydzieloneTlo.Color = konfigAplikacji.ZleceniaPrzydzieloneTlo;
            cPrzydzieloneTloZaznaczone.Color = konfigAplikacji.ZleceniaPrzydzieloneTloZaznaczone;
            cZrealizowaneTekst.Color = konfigAplikacji.ZleceniaZrealizowaneTekst;
            cZrealizowaneTekstZaznaczony.Color = konfigAplikacji.ZleceniaZrealizowaneTekstZaznaczony;
            cZrealizowaneTlo.Color = konfigAplikacji.ZleceniaZrealizowaneTlo;
            cZrealizowaneTloZaznaczone.Color = konfigAplikacji.ZleceniaZrealizowaneTloZaznaczone;
            cWybranyRekordTlo.Color = konfigAplikacji.WybranyRekordTlo;

            // Fonts and text colours go into form fields rather than controls; inicjalizujCzcionki
            // runs after this method in both constructors, so these fields are already set when it
            // is called.
            czcionkaAplikacji = konfigAplikacji.CzcionkaAplikacji;
            czcionkaStruktur = konfigAplikacji.CzcionkaStruktur;
            czcionkaGlobalna = konfigAplikacji.CzcionkaGlobalna;
            kolorTekstuAplikacji = konfigAplikacji.KolorTekstuAplikacji;
            kolorTekstuStruktur = konfigAplikacji.KolorTekstuStruktur;
            kolorTekstuGlobalny = konfigAplikacji.KolorTekstuGlobalny;

            checkBoxWczytujZD.Checked = konfigAplikacji.CzyWczytywacZamowieniaDoDostawcow;

            // Each text box shows the main document type that Param returns for one TypDokumentu
            // value.
            textBoxPwDokument.Text = Param.GetMainTypDokumentu(TypDokumentu.Pw);
            textBoxRwDokument.Text = Param.GetMainTypDokumentu(TypDokumentu.Rw);
            textBoxRpDokument.Text = Param.GetMainTypDokumentu(TypDokumentu.Rp);
            textBoxRppDokument.Text = Param.GetMainTypDokumentu(TypDokumentu.Rpp);
            textBoxWZDokument.Text = Param.GetMainTypDokumentu(TypDokumentu.Wz);
            textBoxMMDokument.Text = Param.GetMainTypDokumentu(TypDokumentu.Mm);
            textBoxZdDokument.Text = Param.GetMainTypDokumentu(TypDokumentu.Zd);
            textBoxZKDokument.Text = Param.GetMainTypDokumentu(TypDokumentu.Zk);

            // With an external warehouse system, the six document-type boxes for Rp, Rpp, WZ, Rw,
            // Pw and MM become read-only, while Zd and ZK stay editable. With any other system,
            // the double-RW-write checkbox is hidden instead.
            if (Alrizo.Baza.Db.Mag.MagSysName == SystemMagazynowy.Zewnetrzny)
            {
                textBoxRpDokument.ReadOnly = true;
                textBoxRppDokument.ReadOnly = true;
                textBoxWZDokument.ReadOnly = true;
                textBoxRwDokument.ReadOnly = true;
                textBoxPwDokument.ReadOnly = true;
                textBoxMMDokument.ReadOnly = true;
            }
            else
            {
                checkPodwojnyZapisRW.Visible = false;
            }

            // Set in both branches above, so the stored value is loaded even while the checkbox is
            // hidden.
            checkPodwojnyZapisRW.Checked = konfigAplikacjiGlobalny.CzyPodwojnyZapisRw;
            checkEdycjaRw.Checked = konfigAplikacjiGlobalny.CzyEdycjaRw;
            checkEditCzySprawdzacStanyDlaRW.Checked = konfigAplikacjiGlobalny.CzySprawdzacStanyPrzyRw;
            checkCzyUsuwacDokumentyZMagazynu.Checked = konfigAplikacjiGlobalny.CzyPrzyKasowaniuDokumentowUsuwacZMagazynu;
            checkPw.Checked = Param.GetCzyWystawiac(TypDokumentu.Pw);
            checkRw.Checked = Param.GetCzyWystawiac(TypDokumentu.Rw);
            checkRp.Checked = Param.GetCzyWystawiac(TypDokumentu.Rp);
            checkRpp.Checked = Param.GetCzyWystawiac(TypDokumentu.Rpp);
            checkWZ.Checked = Param.GetCzyWystawiac(TypDokumentu.Wz);
            checkMM.Checked = Param.GetCzyWystawiac(TypDokumentu.Mm);
            richTextBoxEpilogDokumentow.Text = konfigAplikacjiGlobalny.EpilogDokumentow;
            richTextBoxPrologPozycji.Text = konfigAplikacjiGlobalny.PrologPozycji;
            richTextBoxKodPrzygotowaniaRaportu.Text = konfigAplikacjiGlobalny.KodPrzygotowaniaRaportu;
            // If the list of extra ZK document types is null, the null-conditional call passes
            // null and the memo gets no lines; otherwise it shows one type per line.
            memoDodatkoweZKDokumenty.Lines = konfigAplikacjiGlobalny.TypyDodatkowychDokumentowZK?.ToArray();
            checkEditRezerwacjePonadStanUwzgledniajPrzyStanie.Checked =konfigAplikacjiGlobalny.UwzgledniajRezerwacjePonadStanPrzySprawdzaniuStanu;
            checkEditInicjalizowacCeneTowaruZaopatrzenia.Checked = konfigAplikacjiGlobalny.CzyInicjalizowacCeneTowaruZaopatrzenia;
            checkEditOddzielneDokumentyRwDlaMaterialowIPolproduktow.Checked = konfigAplikacjiGlobalny.OddzielneDokumentyRwDlaMaterialowIPolproduktow;
            // Unlike the copied values, these ten lookups are bound by property name to
            // konfigAplikacjiGlobalny, so edits flow back into that object through the binding. A
            // name that matches no property makes the binding fail. Adding a second EditValue
            // binding to the same control throws, so these lines must run only once per form.
            lookUpEditBrakiPw.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "BrakiPw");
            lookUpEditBrakiRw.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "BrakiRw");
            lookUpEditProdukcjaPw.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "ProdukcjaPw");
            lookUpEditProdukcjaRw.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "ProdukcjaRw");
            lookUpEditOdpadPw.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "OdpadPw");
            lookUpEditOdpadRw.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "OdpadRw");
            lookUpEditSurMatPW.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "SurowceMaterialyPw");
            lookUpEditSurMatRW.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "SurowceMaterialyRw");
            lookUpEditSurPolPw.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "SurowcePolProduktyPw");
            lookUpEditSurPolRw.DataBindings.Add("EditValue", konfigAplikacjiGlobalny, "SurowcePolProduktyRw");
            checkKategRaport.Checked = konfigAplikacjiGlobalny.CzyPokazacKategorieWRaportowaniu;

            // Runs after all the document-issue checkboxes have been loaded from Param, so it
            // works on the stored state.
            checkCzywystawiac();

            // A warehouse lookup is set only for a positive id; 0 or a negative id leaves it at
            // its designer value. For example, with no products warehouse configured (id 0),
            // lookUpEditMagazynProduktow stays empty.
            int param = Param.GetMagId(RodzajMagazynu.MagazynSurowca);
            if (param > 0) lookUpEditMagazynSurowcow.EditValue = param;
            param = Param.GetMagId(RodzajMagazynu.MagazynProduktow);
            if (param > 0) lookUpEditMagazynProduktow.EditValue = param;
            param = Param.GetMagId(RodzajMagazynu.MagazynPolproduktow);
            if (param > 0) lookUpEditMagazynPolproduktow.EditValue = param;
            param = Param.GetMagId(RodzajMagazynu.MagazynBrakow);
            if (param > 0) lookUpEditMagazynBrakow.EditValue = param;
            param = Param.GetMagId(RodzajMagazynu.MagazynOdpadow);
            if (param > 0) lookUpEditMagazynOdpadow.EditValue = param;
            param = Param.GetMagId(RodzajMagazynu.MagazynWejsciowyKL);
            if (param > 0) lookUpEditMagazynWejsciowyKL.EditValue = param;

            //Kontrola
            checkBoxKontrolaPrecyzji.Checked = Param.CzyKontrolowacPrecyzje;
            // LocalParam keeps this flag as text, and only the exact lowercase string "true"
            // checks the box; "True" or null leave it unchecked.
            checkEditCloseLista.Checked = LocalParam.CzyZamykacListe == "true";
            checkEditUjemneSkladniki.Checked = konfigAplikacjiGlobalny.CzyUjemneSkladniki;
            checkEditCzyUslugi.Checked = konfigAplikacjiGlobalny.CzyUslugi;
            checkAutomatyczneWyliczanieIloscOdpadu.Checked = konfigAplikacjiGlobalny.AutomatycznieUstawiajIloscOdpadu;
            checkEditPokazywacKosztyZarzadu.Checked = konfigAplikacjiGlobalny.PokazujKosztyZarzadu;
            checkEditPokazujOperacje.Checked = konfigAplikacjiGlobalny.PokazujOperacjeWStrukturze;
            checkEditCenyWStrukturze.Checked = konfigAplikacjiGlobalny.PokazujCenyWStrukturze;
            checkEditPokazywacPolaWlasneWStrukturze.Checked = konfigAplikacjiGlobalny.PokazujPolaWlasneWStrukturze;
            checkArchiwalneStruktury.Checked = konfigAplikacjiGlobalny.PokazujNieaktywneWariantyWStrukturze;

            checkEditAktualizowacTowaryPrzyUruchamianiu.Checked = konfigAplikacjiGlobalny.CzyAktualizowacTowaryPrzyUruchamianiuProgramu;
            checkEditUzywacNowegoEkranuStruktury.Checked = konfigAplikacjiGlobalny.CzyUzywacNowegoEkranuStruktury;

            // Forced visible regardless of its designer setting.
            checkEditUjemneSkladniki.Visible = true;
            // Called after the structure and operation checkboxes above are set, so it acts on the
            // loaded values.
            setKontrolaOperacji();

            //Ustawienia Wydrukow
            buttonEditWdrLogo.EditValue = LocalParam.WdrLogo;
            // int.Parse throws if the stored number of places is missing or not an integer, and
            // the exception would abort form construction.
            spinEditWdrIlMiejsc.EditValue = int.Parse(LocalParam.WdrIlMiejsc);

            spinEditDlugoscNumeruZlecenia.Value = (decimal)konfigAplikacjiGlobalny.DlugoscNumeruZlecenia;

            // Rebuilds the print-template list from the enum; clearing first stops designer items
            // from being duplicated. Enum.GetNames and Enum.GetValues return entries in the same
            // value order, so index i pairs each name with its own value. Each item gets the
            // member name as caption, its integer as value and image index -1, meaning no image.
            comboBoxWzorWydruku.Properties.Items.Clear();
            for (int i = 0; i != Enum.GetValues(typeof(WzorceWydrukuKartyZlecenia)).Length; i++)
            {
                DevExpress.XtraEditors.Controls.ImageComboBoxItem item =
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(
                        Enum.GetNames(typeof(WzorceWydrukuKartyZlecenia))[i],
                        (int)Enum.GetValues(typeof(WzorceWydrukuKartyZlecenia)).GetValue(i), -1);
                comboBoxWzorWydruku.Properties.Items.Add(item);
            }
            // The stored template picks the item whose value matches it among those just added.
            comboBoxWzorWydruku.Value = konfigAplikacjiGlobalny.WzorzecWydrukuKartyZlecenia;

            // Attachment kind and time format select items by enum value, so the radio item order
            // must follow each enum's numeric order.
            radioGroupRodzajZalacznikow.SelectedIndex = (int)konfigAplikacjiGlobalny.RodzajZalacznika;
            radioGroupFormatCzasu.SelectedIndex = (int)konfigAplikacjiGlobalny.TypFormatCzasu;
            checkWybierzDomyslnaKonfiguracjeDlaWydruku.Checked = konfigAplikacjiGlobalny.WybierzDomyslnaKonfiguracjeDlaWydruku;
            // Reads this flag from a fresh PobierzKonfig call rather than from the
            // konfigAplikacjiGlobalny instance used elsewhere.
            checkStrukturaProduktuIlosciWProcentach.Checked = KonfigAplikacjiGlobalny.PobierzKonfig().StrukturaProduktuIlosciWProcentach;
            checkEditRozneDatyOperacji.Checked = konfigAplikacjiGlobalny.CzyRozneDatyOperacji;
            checkOper.Checked = Param.CzyKontrolowacOperacje;
            // Same string convention as CzyZamykacLista: only "true" checks the box.
            checkEditRapZlecKoniec.Checked = LocalParam.CzyZamykacRaport == "true";

            checkEditCzyPrzydzielacKodemPaskowym.Checked = konfigAplikacjiGlobalny.CzyPrzydzielacKodemPaskowym;

            // Serial port name and speed for the label printer are stored per machine in
            // LocalParam and passed to the combo boxes unchanged.
            comboBoxEtPortName.EditValue = LocalParam.EtPortName;
            comboBoxEtPortSpeed.EditValue = LocalParam.EtPortSpeed;

            checkEditCzyZezwalacNaRaportowaniePonadPlanowanaIlosc.Checked = konfigAplikacjiGlobalny.CzyZezwalacNaRaportowaniePonadIloscPlanowana;
            checkEditCzyZezwalacNaSciaganieRezerwacjiZInnychZlecen.Checked = konfigAplikacjiGlobalny.CzyZezwalacNaSciaganieRerwacjiZInnychZlecen;
            checkEditCzyZezwalacNaRzochodZDodatkowychMagazynow.Checked = konfigAplikacjiGlobalny.CzyUmozliwiacPobieranieStanowZDodatkowychMagazynow;
            checkEditNowySposobRealizacjiZlecen.Checked = konfigAplikacjiGlobalny.CzyKorzystacZNowegoSposobuRealizacjiZlecen;
            checkEditWymagajKontroliRaportow.Checked = konfigAplikacjiGlobalny.CzyKorzystacZOdlozonychRaportowPrzyRaportowaniu;

            checkEditRaportowanieZezwalacNaEdycjeBrakow.Checked = konfigAplikacjiGlobalny.RaportowanieZezwalacNaEdycjeBrakow;
            checkEditRaportowanieZezwalacNaEdycjeOdpadow.Checked = konfigAplikacjiGlobalny.RaportowanieZezwalacNaEdycjeOdpadow;
            checkEditCzyUzywacNowegoPrzeliczaniaPW.Checked = konfigAplikacjiGlobalny.PrzeliczajCenyPWNowySposobem;
            checkBoxZezwalajNaZleceniaNaMaterialy.Checked = konfigAplikacjiGlobalny.ZezwalajNaZleceniaNaMaterialy;
            checkEditAgregacjaCzyPrzenosicRaportyNaAgregowane.Checked = konfigAplikacjiGlobalny.AgregacjaCzyPrzenosicRaportyNaAgregowane;

            // Barcode command codes for starting and stopping a report or an operation, read from
            // the kodyKomend instance held by the form.
            textCmdKkRapStart.EditValue = kodyKomend.CmdKkRapStart;
            textCmdKkRapStop.EditValue = kodyKomend.CmdKkRapStop;
            textCmdKkOperStart.EditValue = kodyKomend.CmdKkOpStart;
            textCmdKkOperStop.EditValue = kodyKomend.CmdKkOpStop;

            // The balancing options come from two sources: the first three flags come from Param,
            // the rest from the global configuration.
            checkEditCzyBilansEuwp.Checked = Param.CzyBilansEuwp;
            checkEditCzyBilansStMin.Checked = Param.CzyBilansStMin;
            checkEditCzyBilansZlecMag.Checked = Param.CzyBilansZlecMag;
            checkEditCzyBilansStan.Checked = konfigAplikacjiGlobalny.CzyBilansStan;
            spinEditMaksIlZlecEksp.EditValue = konfigAplikacjiGlobalny.MaksymalnaIloscZlecenEkspresu;
            checkEditCzyParametryBilansu.Checked = konfigAplikacjiGlobalny.CzyParametryBilansu;
            checkEditCzyGenerowacPodzleceniaNaPolprodukty.Checked = konfigAplikacjiGlobalny.CzyGenerowacPodzleceniaNaPolProdukty;
            checkEditCzyWybieracDostawyPodczasBilansowania.Checked = konfigAplikacjiGlobalny.CzyWybieracDostawyPodczasBilansowania;

            // The list of warehouses used for balancing is handed over as stored;
            // initBilansListaMag fills its own control from it.
            initBilansListaMag(konfigAplikacjiGlobalny.ListaMagazynowBilansu);

            //Stawka
            radioTypStawki.SelectedIndex = (int)Param.TypStawki;
            // Like the rate type above, zero-rate control and product cost select radio items by
            // casting Param enums to indexes.
            radioZerowaStawka.SelectedIndex = (int)Param.KontrolaZerowejStawki;
            textStawkaZaGodzine.EditValue = Param.StawkaZaGodzine;
            wybCenyProduktu.SelectedIndex = (int)Param.KosztProduktu;
            checkKosztyMaszyn.Checked = Param.CzyKontrolowacKosztyMaszyn;

            //Kooperacja
            checkEditBrakiKooperBezPracy.Checked = konfigAplikacjiGlobalny.CzyBrakiKooperBezPracy;

            //Koszty RW
            checkPrzenosKosztyBrakowNaPW.Checked = konfigAplikacjiGlobalny.PrzenosKosztBrakowNaProdukty;

            // Whether costs follow the planned figures is loaded from the global configuration,
            // alongside the cooperation and RW cost flags above.
            checkEditNaliczajKosztyWedlugPlanowanych.Checked = konfigAplikacjiGlobalny.NaliczajKosztyWedlugPlanowanych;

            //Struktury
            radioJednostkaCzasuStruktury.EditValue = (int)konfigAplikacjiGlobalny.JednostkaCzasuWStrukturach;

            // The view settings for shipping, filtering, grouping and department column width come
            // from the per-application configuration.
            checkBoxFiltrWysylki.Checked = konfigAplikacji.WysylkaDoZamkniecia;
            checkBoxFiltrowanie.Checked = konfigAplikacji.Filtrowanie;
            checkBoxGrupowanie.Checked = konfigAplikacji.Grupowanie;
            spinEditSzerokoscWydzialy.Value = konfigAplikacji.SzerokoscKolumnWydzialy;
            checkBoxZawansowaneFiltrowanie.Checked = konfigAplikacji.ZawansowaneFiltrowanie;

            // The scheduling options are loaded even when the type radio group was left hidden by
            // the hoper.miv check at the top.
            checkBoxWlaczMechanizmHarmonogramowania.Checked = konfigAplikacjiGlobalny.WlaczMechanizmHarmonogramowania;
            radioGroupRodzajHarmonogramowania.SelectedIndex = (int)konfigAplikacjiGlobalny.RodzajHarmonogramowania;

            checkBoxPokazujPodpowiedzi.Checked = konfigAplikacji.PokazujPodpowiedzi;

            //Zlecenia
            cmbTypZlecenia.Text = konfigAplikacji.DomyslnyTypZlecenia;
            // Order-generation code, prologue and epilogue texts are copied verbatim into the rich
            // text boxes.
            richTextBoxKodDlaNowychZlecen.Text = konfigAplikacjiGlobalny.ZleceniaKodGenerowaniaNowych;
            richTextBoxPrologZlecenia.Text = konfigAplikacjiGlobalny.ZleceniaKodPrologu;
            checkBoxZezwalajNaZleceniaBezOperacji.Checked = konfigAplikacjiGlobalny.CzyZezwalacNaTworzenieZlecenBezOperacji;
            checkBoxPokazujOknoEdycjiPrzedWydrukiemKartyZlecenia.Checked = konfigAplikacji.PokazujOknoEdycjiPrzedWydrukiemKartyZlecenia;
            checkBoxPomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlec.Checked = konfigAplikacjiGlobalny.PomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlecenia;
            richTextBoxEpilogRaportu.Text = konfigAplikacjiGlobalny.EpilogRaportu;
            richTextBoxEpilogZleceniaProdukcyjnego.Text = konfigAplikacjiGlobalny.EpilogZleceniaProdukcyjnego;
            checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych.Checked = konfigAplikacjiGlobalny.RaportZleceniaPobierzDaneDodatkoweDlaZlecenProdukcyjnych;
            checkEditRaportZleceniaPobierzDaneDodatkoweDlaZlecen.Checked = konfigAplikacjiGlobalny.RaportZleceniaPobierzDaneDodatkoweDlaZlecen;
            checkEditRaportZleceniaPobierzDaneDodatkoweDlaTowarow.Checked = konfigAplikacjiGlobalny.RaportZleceniaPobierzDaneDodatkoweDlaTowarow;
            checkEditRaportZleceniaPobierajStany.Checked = konfigAplikacjiGlobalny.RaportZleceniaPobierajStany;
            checkEditRaportZleceniaPobierajZalaczniki.Checked = konfigAplikacjiGlobalny.RaportZleceniaPobierajZalaczniki;
            checkEditKalendarzeZleceniaCzyWalidowacDaty.Checked = konfigAplikacjiGlobalny.KalendarzeZleceniaCzyWalidowacDaty;
            checkEditPokazujZdarzenia.Checked = konfigAplikacjiGlobalny.PokazujZdarzenia;
            // Relies on the designer-defined item at index 0, which stands for the
            // all-raw-materials message flag.
            checkedListBoxControlKomunikaty.SetItemChecked(0, konfigAplikacji.komunikatSaWszystkieSurowce);
        }

        #endregion
    }
}
