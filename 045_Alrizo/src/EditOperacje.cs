/*
 * Edits one XpoOperacje record in a fixed dialog. The constructor copies the record's fields into
 * the editors. It then passes the form to every IEdycjaOperacjiTask the object factory returns, so
 * those tasks can reshape it through ViewLayout. Focusing the save button runs the symbol and name
 * checks. Clicking it writes the editor values back onto the same object and closes the dialog
 * with OK. The operation-type lookup loads its list through the record's own session. The other
 * buttons open machine and extra-field windows for the same record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using AppTools;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Controls;
using Alrizo.GUI.Forms.Interfejsy;
using Alrizo.GUI.Forms.Zadania;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Alrizo.UI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.DXErrorProvider;
using Alrizo.Types;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using Alrizo.Baza;

namespace Alrizo
{
    /// <summary>
    /// Dialog over a single XpoOperacje instance; it implements IRozszerzalnyView so external tasks
    /// can reach its layout control.
    /// </summary>
    public class EditOperacje : XtraForm, IRozszerzalnyView
    {
        private DevExpress.XtraEditors.SimpleButton btnExit;
        private DevExpress.XtraEditors.SimpleButton btnZapisz;
        private DevExpress.Xpo.XPCollection collTypyOperacji;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditTyp;
        private DevExpress.XtraEditors.MemoEdit memoEditOpis;
        /// <summary>
        /// The record being edited; btnZapisz_Click changes it in place and Operacja returns this
        /// same instance.
        /// </summary>
        private XpoOperacje operacja;
        private DevExpress.XtraEditors.TextEdit textEditMPK;
        private DevExpress.XtraEditors.TextEdit textEditNazwa;
        private DevExpress.XtraEditors.TextEdit textEditSymbol;
        private DevExpress.XtraEditors.TextEdit textEditTj;
        private DevExpress.XtraEditors.TextEdit textEditTpz;
        private DevExpress.XtraEditors.TextEdit textStawkaAkordowa;
        private DevExpress.XtraLayout.LayoutControl EditOperacjeConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupDanePodstawowe;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemToolbox;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private Alrizo.Baza.Controls.FormLay formLayProd;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.CheckEdit checkEditNieaktywna;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraEditors.SimpleButton simpleButtonMaszynyOperacji;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraEditors.TextEdit textStawkaGodzinowa;
        private DevExpress.XtraEditors.DropDownButton dropDownButtonPolaDodatkowe;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraBars.PopupMenu popupMenuPolaDodatkowe;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPolaStandardowe;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPolaRozszerzone;
        private DevExpress.XtraEditors.TextEdit textEditJednostka;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemJednostka;
        /// <summary>
        /// Session of the edited record, captured in inicjalizujDane. collTypyOperacji loads
        /// through it, so the list holds the same object instances that TypOperacji returns.
        /// </summary>
        private Session _sesja;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Exposed for IEdycjaOperacjiTask implementations, which get this form in Execute and may
        /// add or move items in the layout.
        /// </summary>
        public LayoutControl ViewLayout
        {
            get { return EditOperacjeConvertedLayout; }
        }

        public EditOperacje(XpoOperacje argOper)
        {
            operacja = argOper;
            // Set before the editors are built; Form_Activated sets it again whenever the dialog
            // regains focus.
            App.CurrentForm = this;
            InitializeComponent();

            this.AutoScaleMode = AutoScaleMode.Dpi;

            // Must follow InitializeComponent, because the editors it fills are created there.
            inicjalizujDane();

            // Discovery and every task share one try block outside the loop. If one task throws,
            // the exception is only written to the console and the remaining tasks are skipped.
            try
            {
                IList<IEdycjaOperacjiTask> typy = FabrykaObiektow.Fabryka.GetAllInstances<IEdycjaOperacjiTask>(false);
                foreach (IEdycjaOperacjiTask operation in typy)
                {
                    operation.Execute(this);
                }

            }

            catch (Exception e)
            {
                Console.WriteLine(e);
            }


        }


        /// <summary>
        /// Copies the record into the editors with no conversion; btnZapisz_Click does the reverse
        /// mapping field by field.
        /// </summary>
        private void inicjalizujDane()
        {
            textEditNazwa.EditValue = operacja.Nazwa;
            textEditSymbol.EditValue = operacja.Symbol;
            memoEditOpis.EditValue = operacja.Opis;
            this._sesja = operacja.Session;
            // The lookup's ValueMember is "This", so its value is the XpoTypyOperacji object
            // itself rather than a key.
            lookUpEditTyp.EditValue = operacja.TypOperacji;

            textEditTpz.EditValue = operacja.Tpz;
            textEditTj.EditValue = operacja.Tj;
            textStawkaAkordowa.EditValue = operacja.StawkaAkord;
            textStawkaGodzinowa.EditValue = operacja.StawkaGodz;
            textEditMPK.EditValue = operacja.MiejscePowstawaniaKosztow;
            // A null Nieaktywna on the record shows as unchecked.
            checkEditNieaktywna.Checked = operacja.Nieaktywna ?? false;
            textEditJednostka.Text = operacja.Jednostka;
        }

        /// <summary>
        /// Callers read the edited record here after the dialog closes; it is the object passed to
        /// the constructor.
        /// </summary>
        public XpoOperacje Operacja
        {
            get
            {
                return operacja;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs after btnZapisz_Enter; it only assigns the editor values onto the record. Because
        /// btnZapisz has DialogResult.OK, the click also closes the form with OK.
        /// </summary>
        private void btnZapisz_Click(object sender, System.EventArgs e)
        {
            operacja.Symbol = textEditSymbol.Text;
            operacja.Nazwa = textEditNazwa.Text;
            operacja.Opis = memoEditOpis.Text;
            // The lookup allows null input, so a cleared type becomes a null TypOperacji.
            operacja.TypOperacji = (XpoTypyOperacji)lookUpEditTyp.EditValue;
            // The numeric masks and the designer's default of decimal 0 make these EditValue
            // values decimals, which the casts rely on.
            operacja.Tpz = (decimal)textEditTpz.EditValue;
            operacja.Tj = (decimal)textEditTj.EditValue;
            operacja.StawkaAkord = (decimal)textStawkaAkordowa.EditValue;
            operacja.StawkaGodz = (decimal)textStawkaGodzinowa.EditValue;
            operacja.MiejscePowstawaniaKosztow = textEditMPK.Text;
            operacja.Nieaktywna = checkEditNieaktywna.Checked;
            operacja.Jednostka = textEditJednostka.Text;
        }

        /// <summary>
        /// Runs when the save button gets focus, by mouse or by Tab. Each failed check shows a
        /// message, moves focus back to the field and skips the remaining checks.
        /// </summary>
        private void btnZapisz_Enter(object sender, System.EventArgs e)
        {
            if (textEditSymbol.Text == "")
            {
                MyMsgBox.Mess("Proszę wyepłnić symbol");
                textEditSymbol.Focus();
                return;
            }


            // Looks for another operation with the same symbol, excluding this record by Oid. For
            // example, if the record being edited has Oid 5 and symbol A1, a second operation with
            // symbol A1 and Oid 7 is a clash, but the record itself is not. The symbol editor
            // upper-cases what is typed. This query goes through Session.DefaultSession, not
            // _sesja.
            XpoOperacje wybrana = Session.DefaultSession.FindObject<XpoOperacje>(
                                     new GroupOperator(
                         new BinaryOperator("Symbol", textEditSymbol.Text),
                         new NotOperator(new BinaryOperator("Oid", operacja.Oid))));

            if (wybrana != null)
            {
                MyMsgBox.Mess("Taki symbol już jest");
                textEditSymbol.Focus();
                return;
            }

            if (textEditNazwa.Text == "")
            {
                MyMsgBox.Mess("Proszę wyepłnić nazwę");
                textEditNazwa.Focus();
                return;
            }


        }

        private void DokEdit_Load(object sender, System.EventArgs e)
        {
            MyMsgBox.Wait();

        }

        private void Form_Activated(object sender, System.EventArgs e)
        {
            App.CurrentForm = this;

        }

        private void textEditNazwa_EditValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs when the symbol editor loses focus. It checks the symbol against XpoProdukty,
        /// excluding this record's Oid. On a match it restores the previous text with Undo and sets
        /// Cancel, which keeps focus in the editor.
        /// </summary>
        private void textEditSymbol_Properties_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

            XpoProdukty wyrNar = (XpoProdukty)Session.DefaultSession.FindObject(typeof(XpoProdukty),
                                     new GroupOperator(
                         new BinaryOperator("Symbol", textEditSymbol.Text),
                         new NotOperator(new BinaryOperator("Oid", operacja.Oid))));

            if (wyrNar != null)
            {
                MyMsgBox.Uwaga("Taki produkt już jest");
                textEditSymbol.Undo();

                e.Cancel = true;
                textEditSymbol.Focus();

            };
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnZapisz = new DevExpress.XtraEditors.SimpleButton();
            this.EditOperacjeConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonMaszynyOperacji = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditNieaktywna = new DevExpress.XtraEditors.CheckEdit();
            this.formLayProd = new Alrizo.Baza.Controls.FormLay();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.textEditMPK = new DevExpress.XtraEditors.TextEdit();
            this.textStawkaAkordowa = new DevExpress.XtraEditors.TextEdit();
            this.textStawkaGodzinowa = new DevExpress.XtraEditors.TextEdit();
            this.textEditTj = new DevExpress.XtraEditors.TextEdit();
            this.textEditTpz = new DevExpress.XtraEditors.TextEdit();
            this.lookUpEditTyp = new DevExpress.XtraEditors.LookUpEdit();
            this.collTypyOperacji = new DevExpress.Xpo.XPCollection(this.components);
            this.memoEditOpis = new DevExpress.XtraEditors.MemoEdit();
            this.textEditSymbol = new DevExpress.XtraEditors.TextEdit();
            this.textEditNazwa = new DevExpress.XtraEditors.TextEdit();
            this.dropDownButtonPolaDodatkowe = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenuPolaDodatkowe = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItemPolaStandardowe = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPolaRozszerzone = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.textEditJednostka = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupDanePodstawowe = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemJednostka = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemToolbox = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.EditOperacjeConvertedLayout)).BeginInit();
            this.EditOperacjeConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditNieaktywna.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMPK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaAkordowa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaGodzinowa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTpz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditTyp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.collTypyOperacji)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditOpis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSymbol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPolaDodatkowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditJednostka.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDanePodstawowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemJednostka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemToolbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            this.SuspendLayout();
            // 
            // btnZapisz
            // 
            this.btnZapisz.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnZapisz.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnZapisz.Location = new System.Drawing.Point(12, 493);
            this.btnZapisz.Name = "btnZapisz";
            this.btnZapisz.Size = new System.Drawing.Size(287, 22);
            this.btnZapisz.StyleController = this.EditOperacjeConvertedLayout;
            this.btnZapisz.TabIndex = 1;
            this.btnZapisz.Text = "&Zapisz";
            this.btnZapisz.Click += new System.EventHandler(this.btnZapisz_Click);
            this.btnZapisz.Enter += new System.EventHandler(this.btnZapisz_Enter);
            // 
            // EditOperacjeConvertedLayout
            // 
            this.EditOperacjeConvertedLayout.Controls.Add(this.simpleButtonMaszynyOperacji);
            this.EditOperacjeConvertedLayout.Controls.Add(this.checkEditNieaktywna);
            this.EditOperacjeConvertedLayout.Controls.Add(this.formLayProd);
            this.EditOperacjeConvertedLayout.Controls.Add(this.btnExit);
            this.EditOperacjeConvertedLayout.Controls.Add(this.btnZapisz);
            this.EditOperacjeConvertedLayout.Controls.Add(this.textEditMPK);
            this.EditOperacjeConvertedLayout.Controls.Add(this.textStawkaAkordowa);
            this.EditOperacjeConvertedLayout.Controls.Add(this.textStawkaGodzinowa);
            this.EditOperacjeConvertedLayout.Controls.Add(this.textEditTj);
            this.EditOperacjeConvertedLayout.Controls.Add(this.textEditTpz);
            this.EditOperacjeConvertedLayout.Controls.Add(this.lookUpEditTyp);
            this.EditOperacjeConvertedLayout.Controls.Add(this.memoEditOpis);
            this.EditOperacjeConvertedLayout.Controls.Add(this.textEditSymbol);
            this.EditOperacjeConvertedLayout.Controls.Add(this.textEditNazwa);
            this.EditOperacjeConvertedLayout.Controls.Add(this.dropDownButtonPolaDodatkowe);
            this.EditOperacjeConvertedLayout.Controls.Add(this.textEditJednostka);
            this.EditOperacjeConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditOperacjeConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.EditOperacjeConvertedLayout.Name = "EditOperacjeConvertedLayout";
            this.EditOperacjeConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(783, 175, 574, 350);
            this.EditOperacjeConvertedLayout.Root = this.layoutControlGroup1;
            this.EditOperacjeConvertedLayout.Size = new System.Drawing.Size(605, 527);
            this.EditOperacjeConvertedLayout.TabIndex = 3;
            // 
            // simpleButtonMaszynyOperacji
            // 
            this.simpleButtonMaszynyOperacji.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.simpleButtonMaszynyOperacji.Location = new System.Drawing.Point(303, 379);
            this.simpleButtonMaszynyOperacji.Name = "simpleButtonMaszynyOperacji";
            this.simpleButtonMaszynyOperacji.Size = new System.Drawing.Size(278, 22);
            this.simpleButtonMaszynyOperacji.StyleController = this.EditOperacjeConvertedLayout;
            this.simpleButtonMaszynyOperacji.TabIndex = 25;
            this.simpleButtonMaszynyOperacji.Text = "Maszyny operacji";
            this.simpleButtonMaszynyOperacji.Click += new System.EventHandler(this.simpleButtonMaszynyOperacji_Click);
            // 
            // checkEditNieaktywna
            // 
            this.checkEditNieaktywna.Location = new System.Drawing.Point(24, 379);
            this.checkEditNieaktywna.Name = "checkEditNieaktywna";
            this.checkEditNieaktywna.Properties.Caption = "Nieaktywna";
            this.checkEditNieaktywna.Size = new System.Drawing.Size(275, 20);
            this.checkEditNieaktywna.StyleController = this.EditOperacjeConvertedLayout;
            this.checkEditNieaktywna.TabIndex = 24;
            // 
            // formLayProd
            // 
            this.formLayProd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.formLayProd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLayProd.LayName = "EdycjaOperacji";
            this.formLayProd.Layout1 = this.EditOperacjeConvertedLayout;
            this.formLayProd.Location = new System.Drawing.Point(272, 12);
            this.formLayProd.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.formLayProd.MinimumSize = new System.Drawing.Size(156, 26);
            this.formLayProd.Name = "formLayProd";
            this.formLayProd.SaveDetailViews = true;
            this.formLayProd.Size = new System.Drawing.Size(321, 42);
            this.formLayProd.TabIndex = 11;
            this.formLayProd.Tree = null;
            this.formLayProd.View = null;
            this.formLayProd.wybranaKolumnaTree = null;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(303, 493);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(290, 22);
            this.btnExit.StyleController = this.EditOperacjeConvertedLayout;
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "&Wyjdź";
            // 
            // textEditMPK
            // 
            this.textEditMPK.EditValue = "";
            this.textEditMPK.Location = new System.Drawing.Point(103, 330);
            this.textEditMPK.Name = "textEditMPK";
            this.textEditMPK.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.textEditMPK.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.textEditMPK.Properties.MaxLength = 40;
            this.textEditMPK.Size = new System.Drawing.Size(478, 20);
            this.textEditMPK.StyleController = this.EditOperacjeConvertedLayout;
            this.textEditMPK.TabIndex = 23;
            // 
            // textStawkaAkordowa
            // 
            this.textStawkaAkordowa.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textStawkaAkordowa.Location = new System.Drawing.Point(103, 214);
            this.textStawkaAkordowa.Name = "textStawkaAkordowa";
            this.textStawkaAkordowa.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.textStawkaAkordowa.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.Control;
            this.textStawkaAkordowa.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.textStawkaAkordowa.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.textStawkaAkordowa.Properties.DisplayFormat.FormatString = "c4";
            this.textStawkaAkordowa.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaAkordowa.Properties.EditFormat.FormatString = "c4";
            this.textStawkaAkordowa.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaAkordowa.Properties.Mask.EditMask = "c4";
            this.textStawkaAkordowa.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textStawkaAkordowa.Size = new System.Drawing.Size(478, 22);
            this.textStawkaAkordowa.StyleController = this.EditOperacjeConvertedLayout;
            this.textStawkaAkordowa.TabIndex = 19;
            // 
            // textStawkaGodzinowa
            // 
            this.textStawkaGodzinowa.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textStawkaGodzinowa.Location = new System.Drawing.Point(103, 240);
            this.textStawkaGodzinowa.Name = "textStawkaGodzinowa";
            this.textStawkaGodzinowa.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.textStawkaGodzinowa.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.Control;
            this.textStawkaGodzinowa.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.textStawkaGodzinowa.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.textStawkaGodzinowa.Properties.DisplayFormat.FormatString = "c4";
            this.textStawkaGodzinowa.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaGodzinowa.Properties.EditFormat.FormatString = "c4";
            this.textStawkaGodzinowa.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaGodzinowa.Properties.Mask.EditMask = "c4";
            this.textStawkaGodzinowa.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textStawkaGodzinowa.Size = new System.Drawing.Size(478, 22);
            this.textStawkaGodzinowa.StyleController = this.EditOperacjeConvertedLayout;
            this.textStawkaGodzinowa.TabIndex = 21;
            // 
            // textEditTj
            // 
            this.textEditTj.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textEditTj.Location = new System.Drawing.Point(103, 180);
            this.textEditTj.Name = "textEditTj";
            this.textEditTj.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.textEditTj.Properties.DisplayFormat.FormatString = "n4";
            this.textEditTj.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditTj.Properties.EditFormat.FormatString = "n4";
            this.textEditTj.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditTj.Properties.Mask.EditMask = "n4";
            this.textEditTj.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEditTj.Size = new System.Drawing.Size(478, 22);
            this.textEditTj.StyleController = this.EditOperacjeConvertedLayout;
            this.textEditTj.TabIndex = 17;
            // 
            // textEditTpz
            // 
            this.textEditTpz.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textEditTpz.Location = new System.Drawing.Point(103, 146);
            this.textEditTpz.Name = "textEditTpz";
            this.textEditTpz.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.textEditTpz.Properties.DisplayFormat.FormatString = "n2";
            this.textEditTpz.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditTpz.Properties.EditFormat.FormatString = "n2";
            this.textEditTpz.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditTpz.Properties.Mask.EditMask = "n2";
            this.textEditTpz.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEditTpz.Size = new System.Drawing.Size(478, 22);
            this.textEditTpz.StyleController = this.EditOperacjeConvertedLayout;
            this.textEditTpz.TabIndex = 15;
            // 
            // lookUpEditTyp
            // 
            this.lookUpEditTyp.Location = new System.Drawing.Point(103, 306);
            this.lookUpEditTyp.Name = "lookUpEditTyp";
            this.lookUpEditTyp.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.lookUpEditTyp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditTyp.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Typ", 100, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditTyp.Properties.DataSource = this.collTypyOperacji;
            this.lookUpEditTyp.Properties.DisplayMember = "Nazwa";
            this.lookUpEditTyp.Properties.NullText = "[brak]";
            this.lookUpEditTyp.Properties.ValueMember = "This";
            this.lookUpEditTyp.Size = new System.Drawing.Size(478, 20);
            this.lookUpEditTyp.StyleController = this.EditOperacjeConvertedLayout;
            this.lookUpEditTyp.TabIndex = 6;
            // 
            // collTypyOperacji
            // 
            this.collTypyOperacji.ObjectType = typeof(Alrizo.Baza.Tabele.XpoTypyOperacji);
            this.collTypyOperacji.Sorting.AddRange(new DevExpress.Xpo.SortProperty[] {
            new DevExpress.Xpo.SortProperty("[Nazwa]", DevExpress.Xpo.DB.SortingDirection.Ascending)});
            this.collTypyOperacji.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.collTypyOperacji_ResolveSession);
            // 
            // memoEditOpis
            // 
            this.memoEditOpis.Location = new System.Drawing.Point(103, 278);
            this.memoEditOpis.Name = "memoEditOpis";
            this.memoEditOpis.Properties.MaxLength = 254;
            this.memoEditOpis.Size = new System.Drawing.Size(478, 24);
            this.memoEditOpis.StyleController = this.EditOperacjeConvertedLayout;
            this.memoEditOpis.TabIndex = 5;
            // 
            // textEditSymbol
            // 
            this.textEditSymbol.EditValue = "";
            this.textEditSymbol.Location = new System.Drawing.Point(103, 91);
            this.textEditSymbol.Name = "textEditSymbol";
            this.textEditSymbol.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textEditSymbol.Properties.MaxLength = 40;
            this.textEditSymbol.Properties.Validating += new System.ComponentModel.CancelEventHandler(this.textEditSymbol_Properties_Validating);
            this.textEditSymbol.Size = new System.Drawing.Size(478, 20);
            this.textEditSymbol.StyleController = this.EditOperacjeConvertedLayout;
            this.textEditSymbol.TabIndex = 1;
            // 
            // textEditNazwa
            // 
            this.textEditNazwa.EditValue = "";
            this.textEditNazwa.Location = new System.Drawing.Point(103, 122);
            this.textEditNazwa.Name = "textEditNazwa";
            this.textEditNazwa.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.textEditNazwa.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.textEditNazwa.Properties.MaxLength = 100;
            this.textEditNazwa.Size = new System.Drawing.Size(478, 20);
            this.textEditNazwa.StyleController = this.EditOperacjeConvertedLayout;
            this.textEditNazwa.TabIndex = 3;
            this.textEditNazwa.EditValueChanged += new System.EventHandler(this.textEditNazwa_EditValueChanged);
            // 
            // dropDownButtonPolaDodatkowe
            // 
            this.dropDownButtonPolaDodatkowe.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.dropDownButtonPolaDodatkowe.DropDownControl = this.popupMenuPolaDodatkowe;
            this.dropDownButtonPolaDodatkowe.Location = new System.Drawing.Point(24, 405);
            this.dropDownButtonPolaDodatkowe.Name = "dropDownButtonPolaDodatkowe";
            this.dropDownButtonPolaDodatkowe.Size = new System.Drawing.Size(557, 22);
            this.dropDownButtonPolaDodatkowe.StyleController = this.EditOperacjeConvertedLayout;
            this.dropDownButtonPolaDodatkowe.TabIndex = 26;
            this.dropDownButtonPolaDodatkowe.Text = "Pola dodatkowe";
            // 
            // popupMenuPolaDodatkowe
            // 
            this.popupMenuPolaDodatkowe.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPolaStandardowe),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPolaRozszerzone)});
            this.popupMenuPolaDodatkowe.Manager = this.barManager1;
            this.popupMenuPolaDodatkowe.Name = "popupMenuPolaDodatkowe";
            // 
            // barButtonItemPolaStandardowe
            // 
            this.barButtonItemPolaStandardowe.Caption = "Pola standardowe";
            this.barButtonItemPolaStandardowe.Id = 0;
            this.barButtonItemPolaStandardowe.Name = "barButtonItemPolaStandardowe";
            this.barButtonItemPolaStandardowe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPolaStandardowe_ItemClick);
            // 
            // barButtonItemPolaRozszerzone
            // 
            this.barButtonItemPolaRozszerzone.Caption = "Pola rozszerzone";
            this.barButtonItemPolaRozszerzone.Id = 1;
            this.barButtonItemPolaRozszerzone.Name = "barButtonItemPolaRozszerzone";
            this.barButtonItemPolaRozszerzone.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPolaRozszerzone_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemPolaStandardowe,
            this.barButtonItemPolaRozszerzone});
            this.barManager1.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(605, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 527);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(605, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 527);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(605, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 527);
            // 
            // textEditJednostka
            // 
            this.textEditJednostka.Location = new System.Drawing.Point(103, 355);
            this.textEditJednostka.MenuManager = this.barManager1;
            this.textEditJednostka.Name = "textEditJednostka";
            this.textEditJednostka.Size = new System.Drawing.Size(478, 20);
            this.textEditJednostka.StyleController = this.EditOperacjeConvertedLayout;
            this.textEditJednostka.TabIndex = 27;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupDanePodstawowe,
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.layoutControlItem13,
            this.emptySpaceItem2,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(605, 527);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroupDanePodstawowe
            // 
            this.layoutControlGroupDanePodstawowe.CustomizationFormText = "Dane podstawowe :";
            this.layoutControlGroupDanePodstawowe.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItemJednostka});
            this.layoutControlGroupDanePodstawowe.Location = new System.Drawing.Point(0, 46);
            this.layoutControlGroupDanePodstawowe.Name = "layoutControlGroupDanePodstawowe";
            this.layoutControlGroupDanePodstawowe.Size = new System.Drawing.Size(585, 385);
            this.layoutControlGroupDanePodstawowe.Text = "Dane podstawowe :";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.textEditMPK;
            this.layoutControlItem3.CustomizationFormText = "MPK :";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 239);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(133, 24);
            this.layoutControlItem3.Name = "textEditMPKitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(561, 25);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Text = "MPK :";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.textStawkaAkordowa;
            this.layoutControlItem4.CustomizationFormText = "Stawka akord. :";
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 123);
            this.layoutControlItem4.Name = "textStawkaAkordowaitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(561, 26);
            this.layoutControlItem4.Text = "Stawka akord. :";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.textStawkaGodzinowa;
            this.layoutControlItem5.CustomizationFormText = "Stawka godz. :";
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 149);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(168, 32);
            this.layoutControlItem5.Name = "textStawkaGodzinowaitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(561, 38);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.Text = "Stawka godz. :";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.textEditTj;
            this.layoutControlItem6.CustomizationFormText = "Tj [min/...] :";
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 89);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(168, 32);
            this.layoutControlItem6.Name = "textEditTjitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(561, 34);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.Text = "Tj [min/...] :";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.textEditTpz;
            this.layoutControlItem7.CustomizationFormText = "Tpz [min] :";
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 55);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(168, 32);
            this.layoutControlItem7.Name = "textEditTpzitem";
            this.layoutControlItem7.Size = new System.Drawing.Size(561, 34);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.Text = "Tpz [min] :";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.lookUpEditTyp;
            this.layoutControlItem8.CustomizationFormText = "Typ :";
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 215);
            this.layoutControlItem8.Name = "lookUpEditTypitem";
            this.layoutControlItem8.Size = new System.Drawing.Size(561, 24);
            this.layoutControlItem8.Text = "Typ :";
            this.layoutControlItem8.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.memoEditOpis;
            this.layoutControlItem9.CustomizationFormText = "Opis :";
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 187);
            this.layoutControlItem9.Name = "memoEditOpisitem";
            this.layoutControlItem9.Size = new System.Drawing.Size(561, 28);
            this.layoutControlItem9.Text = "Opis :";
            this.layoutControlItem9.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.textEditSymbol;
            this.layoutControlItem10.CustomizationFormText = "Symbol :";
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(168, 30);
            this.layoutControlItem10.Name = "textEditSymbolitem";
            this.layoutControlItem10.Size = new System.Drawing.Size(561, 31);
            this.layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.Text = "Symbol :";
            this.layoutControlItem10.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.textEditNazwa;
            this.layoutControlItem11.CustomizationFormText = "Nazwa :";
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 31);
            this.layoutControlItem11.Name = "textEditNazwaitem";
            this.layoutControlItem11.Size = new System.Drawing.Size(561, 24);
            this.layoutControlItem11.Text = "Nazwa :";
            this.layoutControlItem11.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.checkEditNieaktywna;
            this.layoutControlItem14.CustomizationFormText = "layoutControlItem14";
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 288);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(279, 26);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.simpleButtonMaszynyOperacji;
            this.layoutControlItem15.CustomizationFormText = "layoutControlItem15";
            this.layoutControlItem15.Location = new System.Drawing.Point(279, 288);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(282, 26);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.dropDownButtonPolaDodatkowe;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 314);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(561, 26);
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItemJednostka
            // 
            this.layoutControlItemJednostka.Control = this.textEditJednostka;
            this.layoutControlItemJednostka.Location = new System.Drawing.Point(0, 264);
            this.layoutControlItemJednostka.Name = "layoutControlItemJednostka";
            this.layoutControlItemJednostka.Size = new System.Drawing.Size(561, 24);
            this.layoutControlItemJednostka.Text = "Jednostka";
            this.layoutControlItemJednostka.TextSize = new System.Drawing.Size(76, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnZapisz;
            this.layoutControlItem2.CustomizationFormText = "btnZapiszitem";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 481);
            this.layoutControlItem2.Name = "btnZapiszitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(291, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnExit;
            this.layoutControlItem1.CustomizationFormText = "btnExititem";
            this.layoutControlItem1.Location = new System.Drawing.Point(291, 481);
            this.layoutControlItem1.Name = "btnExititem";
            this.layoutControlItem1.Size = new System.Drawing.Size(294, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.formLayProd;
            this.layoutControlItem13.CustomizationFormText = "layoutControlItem13";
            this.layoutControlItem13.Location = new System.Drawing.Point(260, 0);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(160, 30);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(325, 46);
            this.layoutControlItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(260, 46);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 431);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(585, 50);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemToolbox
            // 
            this.layoutControlItemToolbox.CustomizationFormText = "layoutControlItemToolbox";
            this.layoutControlItemToolbox.Location = new System.Drawing.Point(226, 0);
            this.layoutControlItemToolbox.MaxSize = new System.Drawing.Size(148, 30);
            this.layoutControlItemToolbox.MinSize = new System.Drawing.Size(148, 30);
            this.layoutControlItemToolbox.Name = "layoutControlItemToolbox";
            this.layoutControlItemToolbox.Size = new System.Drawing.Size(148, 30);
            this.layoutControlItemToolbox.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemToolbox.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemToolbox.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.CustomizationFormText = "layoutControlItemToolbox";
            this.layoutControlItem12.Location = new System.Drawing.Point(226, 0);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(148, 30);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(148, 30);
            this.layoutControlItem12.Name = "layoutControlItemToolbox";
            this.layoutControlItem12.Size = new System.Drawing.Size(148, 30);
            this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // EditOperacje
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(605, 527);
            this.ControlBox = false;
            this.Controls.Add(this.EditOperacjeConvertedLayout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditOperacje";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Operacja";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Load += new System.EventHandler(this.DokEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.EditOperacjeConvertedLayout)).EndInit();
            this.EditOperacjeConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditNieaktywna.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMPK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaAkordowa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaGodzinowa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTpz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditTyp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.collTypyOperacji)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditOpis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSymbol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPolaDodatkowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditJednostka.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDanePodstawowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemJednostka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemToolbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Opens the machines view for this record as a modal child of the dialog.
        /// </summary>
        private void simpleButtonMaszynyOperacji_Click(object sender, EventArgs e)
        {
            Alrizo.GUI.Forms.Operacje.MaszynyOperacjiView frm = new Alrizo.GUI.Forms.Operacje.MaszynyOperacjiView(true, operacja);

            frm.ShowDialog(this);
        }

        /// <summary>
        /// Supplies the record's session to collTypyOperacji whenever the collection needs one to
        /// load operation types.
        /// </summary>
        private void collTypyOperacji_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            e.Session = this._sesja;
        }

        /// <summary>
        /// Passes the record's stored Symbol, not the editor text, so edits made since opening the
        /// dialog are not reflected. The window opens modeless with this dialog as its owner.
        /// </summary>
        private void barButtonItemPolaRozszerzone_ItemClick(object sender, ItemClickEventArgs e)
        {
            EditDodatkowePola frm = new EditDodatkowePola(typeof(XpoOperacje), operacja.Oid, operacja.Symbol);

            frm.Show(this);
        }

        /// <summary>
        /// Receives the record object itself rather than its key, and opens modeless like the
        /// extended-fields window.
        /// </summary>
        private void barButtonItemPolaStandardowe_ItemClick(object sender, ItemClickEventArgs e)
        {

            EditDodatkowePolaStandardowe frm = new EditDodatkowePolaStandardowe(typeof(XpoOperacje), operacja);

            frm.Show(this);
        }
    }
}
