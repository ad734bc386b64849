/*
 * Edits one OperacjaWariantu in a fixed-size DevExpress dialog. The constructor copies the record
 * into the editors, runs each registered IEdycjaOperacjiWariantuTask against the form, fills the
 * operation-group choices from XpoTypyOperacji names, and labels Tj/Tpz with the configured time
 * unit. On save, the number is checked against the variant's other operations before the editor
 * values are written back onto the same object. The side buttons open child dialogs for materials,
 * machines, tools and extra fields, each given that same object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Core.Helpers.Fabryka.FabrykaObiektow;
using Alrizo.GUI.Forms.Zadania;
using Alrizo.GUI.Progs;
using DevExpress.XtraEditors.Controls;

namespace Alrizo.GUI.Forms.OperacjeForms
{
    public class EditOperacjaWariantu : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The record being edited. It is set once by inicjalizujDane and read by every handler,
        /// and the child dialogs receive this same instance.
        /// </summary>
        OperacjaWariantu operacja;
        /// <summary>
        /// Session of the edited object, captured before InitializeComponent. It is used for the
        /// operation-type query and for generating a new operation number.
        /// </summary>
        Session _session;
        private DevExpress.XtraEditors.SimpleButton cmdZapisz;
        private DevExpress.XtraEditors.SimpleButton cmdEsc;
        private DevExpress.XtraEditors.SimpleButton cmdMaszyny;
        private DevExpress.XtraEditors.TextEdit textEditOperacja;
        private DevExpress.XtraEditors.TextEdit textEditTj;
        private DevExpress.XtraEditors.TextEdit textEditTpz;
        /// <summary>
        /// These editors and layoutControl are public, so code handed the form, such as the
        /// extension tasks run in the constructor, can reach them.
        /// </summary>
        public DevExpress.XtraEditors.TextEdit textStawkaAkordowa;
        public DevExpress.XtraEditors.TextEdit textStawkaGodzinowa;
        public DevExpress.XtraEditors.TextEdit textEditIlosc;
        private DevExpress.XtraEditors.TextEdit textEditUwagi;
        private DevExpress.XtraEditors.MemoEdit memoOpis;
        private DevExpress.XtraEditors.TextEdit textNormaNaGodzine;
        private DevExpress.XtraEditors.SimpleButton btnMaterialy;
        private DevExpress.XtraEditors.SimpleButton btnPrzeliczTj;
        public DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupTop;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPodstawoweDane;
        private DevExpress.XtraLayout.LayoutControlItem textEditOperacjaitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditIloscitem;
        private DevExpress.XtraLayout.LayoutControlItem textEditTpzitem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemTj;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem textStawkaAkordowaitem;
        private DevExpress.XtraLayout.LayoutControlItem textStawkaGodzinowaitem;
        private DevExpress.XtraLayout.LayoutControlItem textNormaNaGodzineitem;
        private DevExpress.XtraLayout.LayoutControlItem memoOpisitem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem textEditUwagiitem;
        /// <summary>
        /// Bound in InitializeComponent to layoutControl under the layout name
        /// "EdycjaOperacjiWariantu".
        /// </summary>
        private Baza.Controls.FormLay formLayProd;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemToolbox;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraEditors.SimpleButton buttonNarzedzia;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.TextEdit textEditMPK;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMPK;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditGrupaOperacji;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGrupaOperacji;
        private DevExpress.XtraEditors.ButtonEdit textEditNumer;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem textEditNumeritem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.DropDownButton dropDownButtonPolaDodatkowe;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        


        /// <summary>
        /// InitializeComponent must run before inicjalizujDane because the editors are created
        /// there. Setting AutoScaleMode to Dpi replaces the Font mode set by the designer code. The
        /// tasks run after the data is loaded, so they see filled editors. Because the catch sits
        /// outside the loop, the first task that throws is written to the console and the remaining
        /// tasks are skipped.
        /// </summary>
        public EditOperacjaWariantu(OperacjaWariantu argOper)
        {
            this._session = argOper.Session;
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            inicjalizujDane(argOper);
            try
            {
                foreach (var task in FabrykaObiektow.Fabryka.GetAllInstances<IEdycjaOperacjiWariantuTask>(false))
                {
                    task.Execute(this);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            // Every operation type name in the session becomes a combo choice. The group text set
            // earlier by inicjalizujDane is left as it was.
            List<String> list = _session.Query<Alrizo.Baza.Tabele.XpoTypyOperacji>()
                  .Select(typ => typ.Nazwa)
                  .ToList();
            comboBoxEditGrupaOperacji.Properties.Items.AddRange(list);


            // If the configured unit's enum name were X, the label would read "Tj [X/...] :".
            // Enum.GetName returns null for an undefined value, which gives "Tj [/...] :".
            // EditTowOper_Load sets both labels again.
            layoutControlItemTj.Text = $"Tj [{Enum.GetName(typeof(TypJednostkiCzasuWStrukturach), KonfigAplikacjiGlobalny.PobierzKonfig().JednostkaCzasuWStrukturach)}/...] :";
            textEditTpzitem.Text = $"Tpz [{Enum.GetName(typeof(TypJednostkiCzasuWStrukturach), KonfigAplikacjiGlobalny.PobierzKonfig().JednostkaCzasuWStrukturach)}/...] :";
        }
        /// <summary>
        /// This reads operacja.Operacja.Nazwa, so the argument's Operacja must not be null. Numeric
        /// editors, whose designer default is decimal 0, take the record's values here.
        /// </summary>
        void inicjalizujDane(OperacjaWariantu argOper)
        {
            operacja = argOper;
            this.textEditOperacja.Text = this.operacja.Operacja.Nazwa; 
            this.textEditNumer.EditValue = this.operacja.NrOperacji; 
            this.textEditIlosc.EditValue = this.operacja.Ilosc; 
            this.textEditTpz.EditValue = this.operacja.Tpz; 
            this.textEditTj.EditValue = this.operacja.Tj; 
            this.textStawkaAkordowa.EditValue = this.operacja.StawkaAkord;
            this.textStawkaGodzinowa.EditValue = this.operacja.StawkaGodz; 
            this.memoOpis.EditValue = this.operacja.Opis; 
            this.textEditUwagi.EditValue = this.operacja.Uwagi; 
            this.textEditMPK.Text = this.operacja.MiejscePowstawaniaKosztow;
            this.textNormaNaGodzine.EditValue = this.operacja.NormaNaGodzine;
            this.comboBoxEditGrupaOperacji.Text = this.operacja.GrupaOperacji;
            this.textEditJednostka.Text = this.operacja.Jednostka;

        }

        /// <summary>
        /// Returns the instance passed to the constructor, carrying whatever cmdZapisz_Click
        /// assigned to it.
        /// </summary>
        public OperacjaWariantu EdytowanaOperacja
        {
            get
            {
                return operacja;
            }
        }

        private void btnMaterialy_Click(object sender, EventArgs e)
        {
            MaterialyOperacjiWariantu matForm = new MaterialyOperacjiWariantu(operacja);
            matForm.ShowDialog(this);
        }

        /// <summary>
        /// Tj is replaced only when the calculator closes with OK; cancelling leaves the current
        /// value in place.
        /// </summary>
        private void btnPrzeliczTj_Click(object sender, EventArgs e)
        {
            PrzeliczTjWidok przeliczTj = new PrzeliczTjWidok();
            if (przeliczTj.ShowDialog(this) == DialogResult.OK)
            {
                this.textEditTj.EditValue = przeliczTj.TjJednostkowe;
            }
        }

        private void cmdMaszyny_Click(object sender, EventArgs e)
        {
            SlowMaszynyOperacjiWariantu maszForm = new SlowMaszynyOperacjiWariantu(operacja, true);
            maszForm.ShowDialog(this);
        }

        /// <summary>
        /// cmdZapisz has DialogResult OK, so the click closes the dialog unless DialogResult is
        /// reset to None, which the duplicate-number branch does to keep the form open. The
        /// unboxing casts require each numeric editor to hold a boxed decimal, and a null value
        /// throws. The check reads textEditNumer.Text, while the stored value comes from EditValue.
        /// </summary>
        private void cmdZapisz_Click(object sender, EventArgs e)
        {
            OperacjeWariantuSerwis opSer = new OperacjeWariantuSerwis(operacja.Session);
            if (opSer.SprawdzCzyNumerOperacjiJuzZajety(operacja, operacja.Wariant, textEditNumer.Text))
            {
                MyMsgBox.Mess("Numer operacji juz przypisany");
                textEditNumer.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }
            operacja.NrOperacji = this.textEditNumer.EditValue.ToString();
            operacja.Ilosc = (decimal)this.textEditIlosc.EditValue;
            operacja.Tpz = (decimal)this.textEditTpz.EditValue;
            operacja.Tj = (decimal)this.textEditTj.EditValue;
            operacja.StawkaAkord = (decimal)this.textStawkaAkordowa.EditValue;
            operacja.StawkaGodz = (decimal)this.textStawkaGodzinowa.EditValue;
            operacja.Opis = this.memoOpis.EditValue?.ToString();
            operacja.Uwagi = this.textEditUwagi.Text;
            operacja.MiejscePowstawaniaKosztow = this.textEditMPK.Text;
            operacja.GrupaOperacji = this.comboBoxEditGrupaOperacji.Text;
            operacja.NormaNaGodzine = (decimal)this.textNormaNaGodzine.EditValue;
            operacja.Jednostka = this.textEditJednostka.Text;
        }

        /// <summary>
        /// Warns as soon as focus reaches the save button, for example by tabbing, before any
        /// click. It does not block anything.
        /// </summary>
        private void cmdZapisz_Enter(object sender, EventArgs e)
        {
            OperacjeWariantuSerwis opSer = new OperacjeWariantuSerwis(operacja.Session);
            if (opSer.SprawdzCzyNumerOperacjiJuzZajety(operacja, operacja.Wariant, textEditNumer.Text))
            {
                MyMsgBox.Mess("Numer operacji juz przypisany");
                textEditNumer.Focus();
            }
        }

        /// <summary>
        /// Setting Cancel keeps focus from settling on the save button while the number is taken. A
        /// null EditValue is passed to the service as null.
        /// </summary>
        private void cmdZapisz_Validating(object sender, CancelEventArgs e)
        {
            OperacjeWariantuSerwis opSer = new OperacjeWariantuSerwis(operacja.Session);
            if (opSer.SprawdzCzyNumerOperacjiJuzZajety(operacja, operacja.Wariant, textEditNumer.EditValue?.ToString()))
            {
                textEditNumer.Focus();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Each activation makes this form App.CurrentForm again.
        /// </summary>
        private void EditTowOper_Activated(object sender, EventArgs e)
        {
            App.CurrentForm = this;
        }

        /// <summary>
        /// Shows MyMsgBox.Wait, then repeats the Tj/Tpz labelling already done in the constructor.
        /// </summary>
        private void EditTowOper_Load(object sender, EventArgs e)
        {
            MyMsgBox.Wait();
            layoutControlItemTj.Text = $"Tj [{Enum.GetName(typeof(TypJednostkiCzasuWStrukturach), KonfigAplikacjiGlobalny.PobierzKonfig().JednostkaCzasuWStrukturach)}/...] :";
            textEditTpzitem.Text = $"Tpz [{Enum.GetName(typeof(TypJednostkiCzasuWStrukturach), KonfigAplikacjiGlobalny.PobierzKonfig().JednostkaCzasuWStrukturach)}/...] :";
        }

        private void buttonNarzedzia_Click(object sender, EventArgs e)
        {
            NarzedziaOperacjiWariantuView narzView = new NarzedziaOperacjiWariantuView(this.operacja);
            narzView.ShowDialog(this);
        }

        /// <summary>
        /// The Redo button on the number field fills in a number computed by the service from the
        /// variant's existing operations. Nothing happens when there is no operation or variant.
        /// </summary>
        private void textEditNumer_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (this.operacja != null && this.operacja.Wariant != null)
            {
                OperacjeWariantuSerwis opSer = new OperacjeWariantuSerwis(this._session);
                this.textEditNumer.Text = opSer.WyliczNumerNowejOperacji(operacja.Wariant,
                                  operacja.Wariant.Operacje);
            }
        }

        /// <summary>
        /// The "Standardowe" item of the extra-fields drop-down opens its editor with Show, not
        /// modally, unlike the other child dialogs.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var pola = new EditDodatkowePolaStandardowe(typeof(Alrizo.Baza.Tabele.Operacje.OperacjaWariantu), this.operacja);
            pola.Show(this);
            

        }

        #region ________________________ Dispose ________________________

        /// <summary>
        /// components owns the popup menu and the bar manager, which were created with it as their
        /// container.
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

        #region ________________________ Windows Form Designer generated code ________________________

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer layout: the save and exit buttons are AcceptButton and CancelButton, so Enter
        /// and Esc trigger them. ControlBox is off, so there is no title-bar close box.
        /// textEditJednostka sits alone on the "Dodatkowe" tab.
        /// </summary>
        private void InitializeComponent()
        { 
            this.components = new System.ComponentModel.Container();
            this.cmdZapisz = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.comboBoxEditGrupaOperacji = new DevExpress.XtraEditors.ComboBoxEdit();
            this.textEditMPK = new DevExpress.XtraEditors.TextEdit();
            this.buttonNarzedzia = new DevExpress.XtraEditors.SimpleButton();
            this.formLayProd = new Alrizo.Baza.Controls.FormLay();
            this.btnMaterialy = new DevExpress.XtraEditors.SimpleButton();
            this.textNormaNaGodzine = new DevExpress.XtraEditors.TextEdit();
            this.cmdMaszyny = new DevExpress.XtraEditors.SimpleButton();
            this.memoOpis = new DevExpress.XtraEditors.MemoEdit();
            this.cmdEsc = new DevExpress.XtraEditors.SimpleButton();
            this.textEditUwagi = new DevExpress.XtraEditors.TextEdit();
            this.textEditIlosc = new DevExpress.XtraEditors.TextEdit();
            this.textStawkaAkordowa = new DevExpress.XtraEditors.TextEdit();
            this.btnPrzeliczTj = new DevExpress.XtraEditors.SimpleButton();
            this.textStawkaGodzinowa = new DevExpress.XtraEditors.TextEdit();
            this.textEditTpz = new DevExpress.XtraEditors.TextEdit();
            this.textEditOperacja = new DevExpress.XtraEditors.TextEdit();
            this.textEditTj = new DevExpress.XtraEditors.TextEdit();
            this.textEditNumer = new DevExpress.XtraEditors.ButtonEdit();
            this.dropDownButtonPolaDodatkowe = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenuPolaDodatkowe = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.textEditJednostka = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroupTop = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroupPodstawoweDane = new DevExpress.XtraLayout.LayoutControlGroup();
            this.textEditOperacjaitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.textEditNumeritem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditIloscitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditTpzitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemTj = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textStawkaAkordowaitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textStawkaGodzinowaitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.textNormaNaGodzineitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.memoOpisitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.textEditUwagiitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemMPK = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemGrupaOperacji = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupDodatkowe = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemJednostka = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemToolbox = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditGrupaOperacji.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMPK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNormaNaGodzine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoOpis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUwagi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditIlosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaAkordowa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaGodzinowa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTpz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOperacja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNumer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPolaDodatkowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditJednostka.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPodstawoweDane)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOperacjaitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNumeritem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditIloscitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTpzitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaAkordowaitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaGodzinowaitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNormaNaGodzineitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoOpisitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUwagiitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMPK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrupaOperacji)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDodatkowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemJednostka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemToolbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdZapisz
            // 
            this.cmdZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdZapisz.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdZapisz.Location = new System.Drawing.Point(457, 577);
            this.cmdZapisz.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmdZapisz.Name = "cmdZapisz";
            this.cmdZapisz.Size = new System.Drawing.Size(171, 32);
            this.cmdZapisz.StyleController = this.layoutControl;
            this.cmdZapisz.TabIndex = 2;
            this.cmdZapisz.Text = "&Zapisz";
            this.cmdZapisz.Click += new System.EventHandler(this.cmdZapisz_Click);
            this.cmdZapisz.Enter += new System.EventHandler(this.cmdZapisz_Enter);
            this.cmdZapisz.Validating += new System.ComponentModel.CancelEventHandler(this.cmdZapisz_Validating);
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.comboBoxEditGrupaOperacji);
            this.layoutControl.Controls.Add(this.textEditMPK);
            this.layoutControl.Controls.Add(this.buttonNarzedzia);
            this.layoutControl.Controls.Add(this.formLayProd);
            this.layoutControl.Controls.Add(this.btnMaterialy);
            this.layoutControl.Controls.Add(this.textNormaNaGodzine);
            this.layoutControl.Controls.Add(this.cmdMaszyny);
            this.layoutControl.Controls.Add(this.memoOpis);
            this.layoutControl.Controls.Add(this.cmdZapisz);
            this.layoutControl.Controls.Add(this.cmdEsc);
            this.layoutControl.Controls.Add(this.textEditUwagi);
            this.layoutControl.Controls.Add(this.textEditIlosc);
            this.layoutControl.Controls.Add(this.textStawkaAkordowa);
            this.layoutControl.Controls.Add(this.btnPrzeliczTj);
            this.layoutControl.Controls.Add(this.textStawkaGodzinowa);
            this.layoutControl.Controls.Add(this.textEditTpz);
            this.layoutControl.Controls.Add(this.textEditOperacja);
            this.layoutControl.Controls.Add(this.textEditTj);
            this.layoutControl.Controls.Add(this.textEditNumer);
            this.layoutControl.Controls.Add(this.dropDownButtonPolaDodatkowe);
            this.layoutControl.Controls.Add(this.textEditJednostka);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1694, 437, 942, 805);
            this.layoutControl.Root = this.layoutControlGroupTop;
            this.layoutControl.Size = new System.Drawing.Size(662, 681);
            this.layoutControl.TabIndex = 5;
            // 
            // comboBoxEditGrupaOperacji
            // 
            this.comboBoxEditGrupaOperacji.Location = new System.Drawing.Point(153, 621);
            this.comboBoxEditGrupaOperacji.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBoxEditGrupaOperacji.Name = "comboBoxEditGrupaOperacji";
            this.comboBoxEditGrupaOperacji.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditGrupaOperacji.Size = new System.Drawing.Size(298, 26);
            this.comboBoxEditGrupaOperacji.StyleController = this.layoutControl;
            this.comboBoxEditGrupaOperacji.TabIndex = 25;
            // 
            // textEditMPK
            // 
            this.textEditMPK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditMPK.Location = new System.Drawing.Point(153, 589);
            this.textEditMPK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textEditMPK.Name = "textEditMPK";
            this.textEditMPK.Properties.MaxLength = 200;
            this.textEditMPK.Size = new System.Drawing.Size(298, 26);
            this.textEditMPK.StyleController = this.layoutControl;
            this.textEditMPK.TabIndex = 24;
            // 
            // buttonNarzedzia
            // 
            this.buttonNarzedzia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNarzedzia.Location = new System.Drawing.Point(457, 378);
            this.buttonNarzedzia.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonNarzedzia.Name = "buttonNarzedzia";
            this.buttonNarzedzia.Size = new System.Drawing.Size(171, 32);
            this.buttonNarzedzia.StyleController = this.layoutControl;
            this.buttonNarzedzia.TabIndex = 6;
            this.buttonNarzedzia.Text = "&Narzędzia";
            this.buttonNarzedzia.Click += new System.EventHandler(this.buttonNarzedzia_Click);
            // 
            // formLayProd
            // 
            this.formLayProd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formLayProd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLayProd.LayName = "EdycjaOperacjiWariantu";
            this.formLayProd.Layout1 = this.layoutControl;
            this.formLayProd.Location = new System.Drawing.Point(237, 17);
            this.formLayProd.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.formLayProd.MinimumSize = new System.Drawing.Size(234, 38);
            this.formLayProd.Name = "formLayProd";
            this.formLayProd.SaveDetailViews = true;
            this.formLayProd.Size = new System.Drawing.Size(408, 59);
            this.formLayProd.TabIndex = 10;
            this.formLayProd.Tree = null;
            this.formLayProd.View = null;
            this.formLayProd.wybranaKolumnaTree = null;
            // 
            // btnMaterialy
            // 
            this.btnMaterialy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMaterialy.Location = new System.Drawing.Point(457, 340);
            this.btnMaterialy.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnMaterialy.Name = "btnMaterialy";
            this.btnMaterialy.Size = new System.Drawing.Size(171, 32);
            this.btnMaterialy.StyleController = this.layoutControl;
            this.btnMaterialy.TabIndex = 4;
            this.btnMaterialy.Text = "Materiały";
            this.btnMaterialy.Click += new System.EventHandler(this.btnMaterialy_Click);
            // 
            // textNormaNaGodzine
            // 
            this.textNormaNaGodzine.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textNormaNaGodzine.Location = new System.Drawing.Point(153, 378);
            this.textNormaNaGodzine.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textNormaNaGodzine.Name = "textNormaNaGodzine";
            this.textNormaNaGodzine.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textNormaNaGodzine.Properties.DisplayFormat.FormatString = "n0";
            this.textNormaNaGodzine.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textNormaNaGodzine.Properties.EditFormat.FormatString = "n0";
            this.textNormaNaGodzine.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textNormaNaGodzine.Properties.Mask.EditMask = "n0";
            this.textNormaNaGodzine.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textNormaNaGodzine.Size = new System.Drawing.Size(298, 28);
            this.textNormaNaGodzine.StyleController = this.layoutControl;
            this.textNormaNaGodzine.TabIndex = 21;
            // 
            // cmdMaszyny
            // 
            this.cmdMaszyny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdMaszyny.Location = new System.Drawing.Point(457, 302);
            this.cmdMaszyny.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmdMaszyny.Name = "cmdMaszyny";
            this.cmdMaszyny.Size = new System.Drawing.Size(171, 32);
            this.cmdMaszyny.StyleController = this.layoutControl;
            this.cmdMaszyny.TabIndex = 1;
            this.cmdMaszyny.Text = "&Maszyny";
            this.cmdMaszyny.Click += new System.EventHandler(this.cmdMaszyny_Click);
            // 
            // memoOpis
            // 
            this.memoOpis.Location = new System.Drawing.Point(153, 416);
            this.memoOpis.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.memoOpis.Name = "memoOpis";
            this.memoOpis.Size = new System.Drawing.Size(298, 135);
            this.memoOpis.StyleController = this.layoutControl;
            this.memoOpis.TabIndex = 19;
            // 
            // cmdEsc
            // 
            this.cmdEsc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEsc.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdEsc.Location = new System.Drawing.Point(457, 615);
            this.cmdEsc.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmdEsc.Name = "cmdEsc";
            this.cmdEsc.Size = new System.Drawing.Size(171, 32);
            this.cmdEsc.StyleController = this.layoutControl;
            this.cmdEsc.TabIndex = 3;
            this.cmdEsc.Text = "&Wyjdź";
            // 
            // textEditUwagi
            // 
            this.textEditUwagi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditUwagi.Location = new System.Drawing.Point(153, 557);
            this.textEditUwagi.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textEditUwagi.Name = "textEditUwagi";
            this.textEditUwagi.Properties.MaxLength = 200;
            this.textEditUwagi.Size = new System.Drawing.Size(298, 26);
            this.textEditUwagi.StyleController = this.layoutControl;
            this.textEditUwagi.TabIndex = 17;
            // 
            // textEditIlosc
            // 
            this.textEditIlosc.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textEditIlosc.Location = new System.Drawing.Point(153, 196);
            this.textEditIlosc.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textEditIlosc.Name = "textEditIlosc";
            this.textEditIlosc.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEditIlosc.Properties.DisplayFormat.FormatString = "n0";
            this.textEditIlosc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditIlosc.Properties.EditFormat.FormatString = "n0";
            this.textEditIlosc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditIlosc.Properties.Mask.EditMask = "n0";
            this.textEditIlosc.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEditIlosc.Size = new System.Drawing.Size(298, 28);
            this.textEditIlosc.StyleController = this.layoutControl;
            this.textEditIlosc.TabIndex = 5;
            // 
            // textStawkaAkordowa
            // 
            this.textStawkaAkordowa.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textStawkaAkordowa.Location = new System.Drawing.Point(153, 302);
            this.textStawkaAkordowa.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textStawkaAkordowa.Name = "textStawkaAkordowa";
            this.textStawkaAkordowa.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.textStawkaAkordowa.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.Control;
            this.textStawkaAkordowa.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.textStawkaAkordowa.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textStawkaAkordowa.Properties.DisplayFormat.FormatString = "c4";
            this.textStawkaAkordowa.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaAkordowa.Properties.EditFormat.FormatString = "c4";
            this.textStawkaAkordowa.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaAkordowa.Properties.Mask.EditMask = "c4";
            this.textStawkaAkordowa.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textStawkaAkordowa.Size = new System.Drawing.Size(298, 28);
            this.textStawkaAkordowa.StyleController = this.layoutControl;
            this.textStawkaAkordowa.TabIndex = 11;
            // 
            // btnPrzeliczTj
            // 
            this.btnPrzeliczTj.Location = new System.Drawing.Point(349, 264);
            this.btnPrzeliczTj.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnPrzeliczTj.Name = "btnPrzeliczTj";
            this.btnPrzeliczTj.Size = new System.Drawing.Size(102, 32);
            this.btnPrzeliczTj.StyleController = this.layoutControl;
            this.btnPrzeliczTj.TabIndex = 5;
            this.btnPrzeliczTj.Text = "Przelicz Tj";
            this.btnPrzeliczTj.Click += new System.EventHandler(this.btnPrzeliczTj_Click);
            // 
            // textStawkaGodzinowa
            // 
            this.textStawkaGodzinowa.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textStawkaGodzinowa.Location = new System.Drawing.Point(153, 340);
            this.textStawkaGodzinowa.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textStawkaGodzinowa.Name = "textStawkaGodzinowa";
            this.textStawkaGodzinowa.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.textStawkaGodzinowa.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.Control;
            this.textStawkaGodzinowa.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.textStawkaGodzinowa.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textStawkaGodzinowa.Properties.DisplayFormat.FormatString = "c4";
            this.textStawkaGodzinowa.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaGodzinowa.Properties.EditFormat.FormatString = "c4";
            this.textStawkaGodzinowa.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textStawkaGodzinowa.Properties.Mask.EditMask = "c4";
            this.textStawkaGodzinowa.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textStawkaGodzinowa.Size = new System.Drawing.Size(298, 28);
            this.textStawkaGodzinowa.StyleController = this.layoutControl;
            this.textStawkaGodzinowa.TabIndex = 13;
            // 
            // textEditTpz
            // 
            this.textEditTpz.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textEditTpz.Location = new System.Drawing.Point(153, 230);
            this.textEditTpz.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textEditTpz.Name = "textEditTpz";
            this.textEditTpz.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEditTpz.Properties.DisplayFormat.FormatString = "n2";
            this.textEditTpz.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditTpz.Properties.EditFormat.FormatString = "n2";
            this.textEditTpz.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditTpz.Properties.Mask.EditMask = "n2";
            this.textEditTpz.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEditTpz.Size = new System.Drawing.Size(298, 28);
            this.textEditTpz.StyleController = this.layoutControl;
            this.textEditTpz.TabIndex = 7;
            // 
            // textEditOperacja
            // 
            this.textEditOperacja.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditOperacja.Location = new System.Drawing.Point(153, 132);
            this.textEditOperacja.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textEditOperacja.Name = "textEditOperacja";
            this.textEditOperacja.Properties.ReadOnly = true;
            this.textEditOperacja.Size = new System.Drawing.Size(298, 26);
            this.textEditOperacja.StyleController = this.layoutControl;
            this.textEditOperacja.TabIndex = 1;
            this.textEditOperacja.TabStop = false;
            // 
            // textEditTj
            // 
            this.textEditTj.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textEditTj.Location = new System.Drawing.Point(153, 264);
            this.textEditTj.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textEditTj.Name = "textEditTj";
            this.textEditTj.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.textEditTj.Properties.DisplayFormat.FormatString = "n4";
            this.textEditTj.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditTj.Properties.EditFormat.FormatString = "n4";
            this.textEditTj.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditTj.Properties.Mask.EditMask = "n4";
            this.textEditTj.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEditTj.Size = new System.Drawing.Size(190, 28);
            this.textEditTj.StyleController = this.layoutControl;
            this.textEditTj.TabIndex = 9;
            // 
            // textEditNumer
            // 
            this.textEditNumer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditNumer.Location = new System.Drawing.Point(153, 164);
            this.textEditNumer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textEditNumer.Name = "textEditNumer";
            this.textEditNumer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Redo)});
            this.textEditNumer.Properties.MaxLength = 50;
            this.textEditNumer.Size = new System.Drawing.Size(298, 26);
            this.textEditNumer.StyleController = this.layoutControl;
            this.textEditNumer.TabIndex = 3;
            this.textEditNumer.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.textEditNumer_ButtonClick);
            // 
            // dropDownButtonPolaDodatkowe
            // 
            this.dropDownButtonPolaDodatkowe.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.dropDownButtonPolaDodatkowe.DropDownControl = this.popupMenuPolaDodatkowe;
            this.dropDownButtonPolaDodatkowe.Location = new System.Drawing.Point(457, 264);
            this.dropDownButtonPolaDodatkowe.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dropDownButtonPolaDodatkowe.Name = "dropDownButtonPolaDodatkowe";
            this.dropDownButtonPolaDodatkowe.Size = new System.Drawing.Size(171, 32);
            this.dropDownButtonPolaDodatkowe.StyleController = this.layoutControl;
            this.dropDownButtonPolaDodatkowe.TabIndex = 26;
            this.dropDownButtonPolaDodatkowe.Text = "Pola dodatkowe";
            // 
            // popupMenuPolaDodatkowe
            // 
            this.popupMenuPolaDodatkowe.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1)});
            this.popupMenuPolaDodatkowe.Manager = this.barManager1;
            this.popupMenuPolaDodatkowe.Name = "popupMenuPolaDodatkowe";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Standardowe";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1});
            this.barManager1.MaxItemId = 1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlTop.Size = new System.Drawing.Size(662, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 681);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlBottom.Size = new System.Drawing.Size(662, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 681);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(662, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 681);
            // 
            // textEditJednostka
            // 
            this.textEditJednostka.Location = new System.Drawing.Point(153, 132);
            this.textEditJednostka.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textEditJednostka.MenuManager = this.barManager1;
            this.textEditJednostka.Name = "textEditJednostka";
            this.textEditJednostka.Size = new System.Drawing.Size(475, 26);
            this.textEditJednostka.StyleController = this.layoutControl;
            this.textEditJednostka.TabIndex = 27;
            // 
            // layoutControlGroupTop
            // 
            this.layoutControlGroupTop.CustomizationFormText = "Podstawowe dane";
            this.layoutControlGroupTop.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupTop.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1,
            this.layoutControlItemToolbox,
            this.emptySpaceItem3});
            this.layoutControlGroupTop.Name = "Root";
            this.layoutControlGroupTop.Size = new System.Drawing.Size(662, 681);
            this.layoutControlGroupTop.Text = "Podstawowe dane";
            this.layoutControlGroupTop.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.CustomizationFormText = "tabbedControlGroup1";
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 65);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroupPodstawoweDane;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(634, 588);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupPodstawoweDane,
            this.layoutControlGroupDodatkowe});
            // 
            // layoutControlGroupPodstawoweDane
            // 
            this.layoutControlGroupPodstawoweDane.CustomizationFormText = "layoutControlGroupPodstawoweDane";
            this.layoutControlGroupPodstawoweDane.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.textEditOperacjaitem,
            this.emptySpaceItem1,
            this.textEditNumeritem,
            this.textEditIloscitem,
            this.textEditTpzitem,
            this.layoutControlItemTj,
            this.layoutControlItem1,
            this.textStawkaAkordowaitem,
            this.textStawkaGodzinowaitem,
            this.textNormaNaGodzineitem,
            this.memoOpisitem,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem2,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.textEditUwagiitem,
            this.layoutControlItem6,
            this.layoutControlItemMPK,
            this.layoutControlItemGrupaOperacji,
            this.emptySpaceItem4,
            this.layoutControlItem7});
            this.layoutControlGroupPodstawoweDane.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupPodstawoweDane.Name = "layoutControlGroupPodstawoweDane";
            this.layoutControlGroupPodstawoweDane.Size = new System.Drawing.Size(600, 521);
            this.layoutControlGroupPodstawoweDane.Text = "Podstawowe dane";
            // 
            // textEditOperacjaitem
            // 
            this.textEditOperacjaitem.Control = this.textEditOperacja;
            this.textEditOperacjaitem.CustomizationFormText = "Operacja";
            this.textEditOperacjaitem.Location = new System.Drawing.Point(0, 0);
            this.textEditOperacjaitem.Name = "textEditOperacjaitem";
            this.textEditOperacjaitem.Size = new System.Drawing.Size(423, 32);
            this.textEditOperacjaitem.Text = "Operacja";
            this.textEditOperacjaitem.TextSize = new System.Drawing.Size(115, 19);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(423, 32);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(177, 100);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // textEditNumeritem
            // 
            this.textEditNumeritem.Control = this.textEditNumer;
            this.textEditNumeritem.CustomizationFormText = "Numer operacji";
            this.textEditNumeritem.Location = new System.Drawing.Point(0, 32);
            this.textEditNumeritem.Name = "textEditNumeritem";
            this.textEditNumeritem.Size = new System.Drawing.Size(423, 32);
            this.textEditNumeritem.Text = "Numer operacji";
            this.textEditNumeritem.TextSize = new System.Drawing.Size(115, 19);
            // 
            // textEditIloscitem
            // 
            this.textEditIloscitem.Control = this.textEditIlosc;
            this.textEditIloscitem.CustomizationFormText = "Ilość :";
            this.textEditIloscitem.Location = new System.Drawing.Point(0, 64);
            this.textEditIloscitem.Name = "textEditIloscitem";
            this.textEditIloscitem.Size = new System.Drawing.Size(423, 34);
            this.textEditIloscitem.Text = "Ilość :";
            this.textEditIloscitem.TextSize = new System.Drawing.Size(115, 19);
            // 
            // textEditTpzitem
            // 
            this.textEditTpzitem.Control = this.textEditTpz;
            this.textEditTpzitem.CustomizationFormText = "Tpz [min] :";
            this.textEditTpzitem.Location = new System.Drawing.Point(0, 98);
            this.textEditTpzitem.Name = "textEditTpzitem";
            this.textEditTpzitem.Size = new System.Drawing.Size(423, 34);
            this.textEditTpzitem.Text = "Tpz [min] :";
            this.textEditTpzitem.TextSize = new System.Drawing.Size(115, 19);
            // 
            // layoutControlItemTj
            // 
            this.layoutControlItemTj.Control = this.textEditTj;
            this.layoutControlItemTj.CustomizationFormText = "Tj[min/...]:";
            this.layoutControlItemTj.Location = new System.Drawing.Point(0, 132);
            this.layoutControlItemTj.Name = "layoutControlItemTj";
            this.layoutControlItemTj.Size = new System.Drawing.Size(315, 38);
            this.layoutControlItemTj.Text = "Tj[min/...]:";
            this.layoutControlItemTj.TextSize = new System.Drawing.Size(115, 19);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnPrzeliczTj;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(315, 132);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(108, 38);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // textStawkaAkordowaitem
            // 
            this.textStawkaAkordowaitem.Control = this.textStawkaAkordowa;
            this.textStawkaAkordowaitem.CustomizationFormText = "Stawka akord. :";
            this.textStawkaAkordowaitem.Location = new System.Drawing.Point(0, 170);
            this.textStawkaAkordowaitem.Name = "textStawkaAkordowaitem";
            this.textStawkaAkordowaitem.Size = new System.Drawing.Size(423, 38);
            this.textStawkaAkordowaitem.Text = "Stawka akord. :";
            this.textStawkaAkordowaitem.TextSize = new System.Drawing.Size(115, 19);
            // 
            // textStawkaGodzinowaitem
            // 
            this.textStawkaGodzinowaitem.Control = this.textStawkaGodzinowa;
            this.textStawkaGodzinowaitem.CustomizationFormText = "Stawka godz. :";
            this.textStawkaGodzinowaitem.Location = new System.Drawing.Point(0, 208);
            this.textStawkaGodzinowaitem.Name = "textStawkaGodzinowaitem";
            this.textStawkaGodzinowaitem.Size = new System.Drawing.Size(423, 38);
            this.textStawkaGodzinowaitem.Text = "Stawka godz. :";
            this.textStawkaGodzinowaitem.TextSize = new System.Drawing.Size(115, 19);
            // 
            // textNormaNaGodzineitem
            // 
            this.textNormaNaGodzineitem.Control = this.textNormaNaGodzine;
            this.textNormaNaGodzineitem.CustomizationFormText = "Norma na h :";
            this.textNormaNaGodzineitem.Location = new System.Drawing.Point(0, 246);
            this.textNormaNaGodzineitem.Name = "textNormaNaGodzineitem";
            this.textNormaNaGodzineitem.Size = new System.Drawing.Size(423, 38);
            this.textNormaNaGodzineitem.Text = "Norma na h :";
            this.textNormaNaGodzineitem.TextSize = new System.Drawing.Size(115, 19);
            // 
            // memoOpisitem
            // 
            this.memoOpisitem.Control = this.memoOpis;
            this.memoOpisitem.CustomizationFormText = "Opis :";
            this.memoOpisitem.Location = new System.Drawing.Point(0, 284);
            this.memoOpisitem.Name = "memoOpisitem";
            this.memoOpisitem.Size = new System.Drawing.Size(423, 141);
            this.memoOpisitem.Text = "Opis :";
            this.memoOpisitem.TextSize = new System.Drawing.Size(115, 19);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cmdMaszyny;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(423, 170);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(177, 38);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnMaterialy;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(423, 208);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(177, 38);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(423, 284);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(156, 35);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(177, 161);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cmdZapisz;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(423, 445);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(177, 38);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.cmdEsc;
            this.layoutControlItem5.CustomizationFormText = "layoutControlItem5";
            this.layoutControlItem5.Location = new System.Drawing.Point(423, 483);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(177, 38);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // textEditUwagiitem
            // 
            this.textEditUwagiitem.Control = this.textEditUwagi;
            this.textEditUwagiitem.CustomizationFormText = "Uwagi :";
            this.textEditUwagiitem.Location = new System.Drawing.Point(0, 425);
            this.textEditUwagiitem.Name = "textEditUwagiitem";
            this.textEditUwagiitem.Size = new System.Drawing.Size(423, 32);
            this.textEditUwagiitem.Text = "Uwagi :";
            this.textEditUwagiitem.TextSize = new System.Drawing.Size(115, 19);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.buttonNarzedzia;
            this.layoutControlItem6.CustomizationFormText = "layoutControlItem6";
            this.layoutControlItem6.Location = new System.Drawing.Point(423, 246);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(177, 38);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItemMPK
            // 
            this.layoutControlItemMPK.Control = this.textEditMPK;
            this.layoutControlItemMPK.CustomizationFormText = "MPK :";
            this.layoutControlItemMPK.Location = new System.Drawing.Point(0, 457);
            this.layoutControlItemMPK.Name = "layoutControlItemMPK";
            this.layoutControlItemMPK.Size = new System.Drawing.Size(423, 32);
            this.layoutControlItemMPK.Text = "MPK :";
            this.layoutControlItemMPK.TextSize = new System.Drawing.Size(115, 19);
            // 
            // layoutControlItemGrupaOperacji
            // 
            this.layoutControlItemGrupaOperacji.Control = this.comboBoxEditGrupaOperacji;
            this.layoutControlItemGrupaOperacji.CustomizationFormText = "Grupa operacji :";
            this.layoutControlItemGrupaOperacji.Location = new System.Drawing.Point(0, 489);
            this.layoutControlItemGrupaOperacji.Name = "layoutControlItemGrupaOperacji";
            this.layoutControlItemGrupaOperacji.Size = new System.Drawing.Size(423, 32);
            this.layoutControlItemGrupaOperacji.Text = "Grupa operacji :";
            this.layoutControlItemGrupaOperacji.TextSize = new System.Drawing.Size(115, 19);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.CustomizationFormText = "emptySpaceItem4";
            this.emptySpaceItem4.Location = new System.Drawing.Point(423, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(177, 32);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.dropDownButtonPolaDodatkowe;
            this.layoutControlItem7.Location = new System.Drawing.Point(423, 132);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(177, 38);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlGroupDodatkowe
            // 
            this.layoutControlGroupDodatkowe.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem5,
            this.layoutControlItemJednostka});
            this.layoutControlGroupDodatkowe.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupDodatkowe.Name = "layoutControlGroupDodatkowe";
            this.layoutControlGroupDodatkowe.Size = new System.Drawing.Size(600, 521);
            this.layoutControlGroupDodatkowe.Text = "Dodatkowe";
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 32);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(600, 489);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemJednostka
            // 
            this.layoutControlItemJednostka.Control = this.textEditJednostka;
            this.layoutControlItemJednostka.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemJednostka.Name = "layoutControlItemJednostka";
            this.layoutControlItemJednostka.Size = new System.Drawing.Size(600, 32);
            this.layoutControlItemJednostka.Text = "Jednostka";
            this.layoutControlItemJednostka.TextSize = new System.Drawing.Size(115, 19);
            // 
            // layoutControlItemToolbox
            // 
            this.layoutControlItemToolbox.Control = this.formLayProd;
            this.layoutControlItemToolbox.CustomizationFormText = "layoutControlItemToolbox";
            this.layoutControlItemToolbox.Location = new System.Drawing.Point(220, 0);
            this.layoutControlItemToolbox.MaxSize = new System.Drawing.Size(621, 94);
            this.layoutControlItemToolbox.MinSize = new System.Drawing.Size(414, 64);
            this.layoutControlItemToolbox.Name = "layoutControlItemToolbox";
            this.layoutControlItemToolbox.Size = new System.Drawing.Size(414, 65);
            this.layoutControlItemToolbox.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemToolbox.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemToolbox.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.CustomizationFormText = "emptySpaceItem3";
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(106, 26);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(220, 65);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // EditOperacjaWariantu
            // 
            this.AcceptButton = this.cmdZapisz;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdEsc;
            this.ClientSize = new System.Drawing.Size(662, 681);
            this.ControlBox = false;
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "EditOperacjaWariantu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Operacja";
            this.Activated += new System.EventHandler(this.EditTowOper_Activated);
            this.Load += new System.EventHandler(this.EditTowOper_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditGrupaOperacji.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMPK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNormaNaGodzine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoOpis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUwagi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditIlosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaAkordowa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaGodzinowa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTpz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOperacja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNumer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPolaDodatkowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditJednostka.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPodstawoweDane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOperacjaitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNumeritem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditIloscitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTpzitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaAkordowaitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textStawkaGodzinowaitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNormaNaGodzineitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoOpisitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUwagiitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMPK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrupaOperacji)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDodatkowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemJednostka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemToolbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        
        /// <summary>
        /// The popup menu behind the "Pola dodatkowe" drop-down button, and the bar manager that
        /// hosts its single item.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenuPolaDodatkowe;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// The unit editor on the "Dodatkowe" tab, copied to and from operacja.Jednostka.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textEditJednostka;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupDodatkowe;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemJednostka;
    }
}
