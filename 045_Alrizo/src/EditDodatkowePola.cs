/*
 * Shows a dialog for editing the extra, user-defined field values attached to one object of seven
 * entity types. The constructor opens its own XPO session and loads the field definitions for the
 * object's type through DodadtkowePolaSerwis. It then builds one editor per definition inside
 * kontenerPolDodatkowych, naming each editor after its field so it can be found again. Stored
 * values are read once for the whole type and matched to each definition by object id and
 * definition Oid. On save, the editors are looked up by those names, their values are copied onto
 * new or existing WartoscDodatkowegoPola records, each record is saved, and the dialog closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;

// XPO

using Alrizo.Types;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Alrizo2.Modele;
using Alrizo.Baza.Alrizo2.Modele.DodatkowePola;
using Alrizo.Baza.Alrizo2.Serwisy;
using DevExpress.Xpo;
using DevExpress.XtraEditors;

namespace Alrizo
{
    public class EditDodatkowePola : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Taken from FabrykaSesjiXpo in the constructor for this dialog alone; the initial value
        /// query, the per-field lookups and every Save in saveButton_Click all go through it.
        /// </summary>
        private readonly Session _session;
        private readonly DodatkowePole[] _dodatkowePola;
        private readonly int _oidObiektu;
        /// <summary>
        /// Entity type whose fields are edited; it selects the definitions, supplies the type name
        /// stored on new values, and picks the label wording.
        /// </summary>
        private readonly Type _typObiektu;
        private readonly string _identyfikatorUIObiektu;

        /// <summary>
        /// The same seven types that displayTypeName handles; anything else is rejected in the
        /// constructor.
        /// </summary>
        private readonly Type[] _akceptowalneTypyObiektow;
        private readonly DodadtkowePolaSerwis _dodatkowePolaSerwis;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl kontenerKontrolek;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SimpleButton saveButton;
        private DevExpress.XtraEditors.SimpleButton anulujButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup kontenerPolDodatkowych;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        /// <summary>
        /// Polish noun for the object type, used in the header label; for example XpoTowary gives
        /// "towaru". Any type outside the seven branches throws InvalidOperationException.
        /// </summary>
        private string displayTypeName
        {
            get
            {
                if (_typObiektu.Equals(typeof(XpoZlecenia)))
                {
                    return "zlecenia";
                }
                if (_typObiektu.Equals(typeof(XpoSkladniki)))
                {
                    return "składnika";
                }
                if (_typObiektu.Equals(typeof(Pracownik)))
                {
                    return "pracownika";
                }
                if (_typObiektu.Equals(typeof(XpoWarianty)))
                {
                    return "wariantu";
                }
                if (_typObiektu.Equals(typeof(XpoTowary)))
                {
                    return "towaru";
                }
                if (_typObiektu.Equals(typeof(XpoRaporty)))
                {
                    return "raportu";
                }
                if (_typObiektu.Equals(typeof(XpoOperacje)))
                {
                    return "operacji";
                }
                throw new InvalidOperationException("To okno otrzymało nieobsługiwany typ obiektu.");
            }
        }

        public EditDodatkowePola(Type typObiektu, int oidObiektu, string identyfikatorUIObiektu)
        {
            _typObiektu = typObiektu;
            _oidObiektu = oidObiektu;
            _identyfikatorUIObiektu = identyfikatorUIObiektu;

            _session = FabrykaSesjiXpo.PobierzNowaSesje();

            _dodatkowePolaSerwis = new DodadtkowePolaSerwis();
            // Kept as an array because InicjalizujKontrolki and saveButton_Click both walk it by
            // index, so both loops see the definitions in the same order.
            _dodatkowePola = _dodatkowePolaSerwis.ZwrocDodatkowePolaDlaTypu(_session, typObiektu).ToArray();

            _akceptowalneTypyObiektow =
                new[]
                {
                     typeof(XpoZlecenia), typeof(XpoSkladniki), 
                     typeof(Pracownik), typeof(XpoWarianty), 
                     typeof(XpoTowary), typeof(XpoRaporty),
                     typeof(XpoOperacje)
                };

            // For an unlisted type the user gets a warning and the constructor returns before
            // InitializeComponent, so no editors are built.
            if (!_akceptowalneTypyObiektow.Contains(typObiektu))
            {
                AppTools.MyMsgBox.Uwaga("Okno otrzymało nieobsługiwany typ obiektu");
                return;
            }

            InitializeComponent();

            // Character limit for Tekstowe memo editors; passing null leaves MemoEdit at its own
            // default length.
            int? maxLengthPolTekstowych = 100;

            // Set after InitializeComponent, which assigns AutoScaleMode.Font; in the reverse
            // order the designer value would win.
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            InicjalizujLabel();
            InicjalizujKontrolki(maxLengthPolTekstowych);

        }

        #region Metody inicjalizacyjne

        private void InicjalizujLabel()
        {
            // Relies on _typObiektu being an accepted type, since displayTypeName throws
            // otherwise; the constructor's check returns before reaching this call.
            this.labelControl1.Text = string.Format("Dodatkowe pola {0} {1}:", displayTypeName, _identyfikatorUIObiektu);
        }

        private void InicjalizujKontrolki(int? maxLengthPolTekstowych)
        {
            var pageSize = 16;
            // One query loads every stored value for this object type, matched on the string name
            // the service returns for the type; filtering by object and definition happens in
            // memory below.
            var wartosciPol = _session.Query<WartoscDodatkowegoPola>().Where(w => w.TypObiektu.Equals(_dodatkowePolaSerwis.ZwrocNazwaTypuObiektu(_typObiektu))).ToArray();
            for (int i = 0; i < _dodatkowePola.Length; i++)
            {
                var dodatkowePole = _dodatkowePola[i];

                // Value record for this object and this definition, or null if the field was never
                // saved for the object; if several match, the first is used.
                var dodatkowePoleKlasy =
                    wartosciPol.
                        Where(w => w.IdObiektu.Equals(_oidObiektu) &&
                                   w.Definicja.Oid.Equals(dodatkowePole.Oid)
                             ).FirstOrDefault();

                var layoutControl = new DevExpress.XtraLayout.LayoutControlItem();
                layoutControl.Text = dodatkowePole.NazwaPola;
                layoutControl.Name = string.Format("layoutControlDla_{0}", dodatkowePole.NazwaPola);

                // Each branch builds an editor whose Name is a per-type prefix plus NazwaPola.
                // saveButton_Click rebuilds the same names to find the editors, so prefixes and
                // field names must match between the two methods.
                switch (dodatkowePole.Typ)
                {
                    case TypDodatkowegoPola.Calkowite:
                        var spinEditCalkowity = new DevExpress.XtraEditors.SpinEdit();
                        // Calkowite and Liczbowe share the spinEditDla_ prefix, so two fields with
                        // the same NazwaPola would resolve to the same editor at save time.
                        spinEditCalkowity.Name = string.Format("spinEditDla_{0}", dodatkowePole.NazwaPola);
                        // With no record the editor starts at 0; with a record whose integer is
                        // null, the SpinEdit keeps its own initial value.
                        if (dodatkowePoleKlasy != null)
                        {
                            if (dodatkowePoleKlasy.WartoscCalkowita.HasValue)
                            {
                                spinEditCalkowity.Value = (decimal)dodatkowePoleKlasy.WartoscCalkowita.Value;
                            }
                        }
                        else
                        {
                            spinEditCalkowity.Value = 0;
                        }
                        layoutControl.Control = spinEditCalkowity;
                        break;
                    case TypDodatkowegoPola.Liczbowe:
                        var spinEditMoney = new DevExpress.XtraEditors.SpinEdit();
                        spinEditMoney.Name = string.Format("spinEditDla_{0}", dodatkowePole.NazwaPola);
                        if (dodatkowePoleKlasy != null)
                        {
                            if (dodatkowePoleKlasy.WartoscLiczbowa.HasValue)
                            {
                                spinEditMoney.Value = dodatkowePoleKlasy.WartoscLiczbowa.Value;
                            }
                        }
                        else
                        {
                            spinEditMoney.Value = 0;
                        }
                        layoutControl.Control = spinEditMoney;
                        layoutControl.TextVisible = true;
                        break;
                    case TypDodatkowegoPola.Logiczne:
                        // There is no else branch, so a field without a stored value starts
                        // unchecked, the CheckEdit default.
                        var boolComboBox = new CheckEdit();
                        boolComboBox.Name = string.Format("booleanComboBoxDla_{0}", dodatkowePole.NazwaPola);
                        // Caption is cleared because the layout item already shows the field name
                        // above the box.
                        boolComboBox.Text = "";
                        if (dodatkowePoleKlasy != null)
                        {
                            if (dodatkowePoleKlasy.WartoscLogiczna.HasValue)
                            {
                                boolComboBox.Checked = dodatkowePoleKlasy.WartoscLogiczna.Value;
                            }
                        }
                        layoutControl.Control = boolComboBox;
                        break;
                    case TypDodatkowegoPola.Slownikowe:
                        var dictionaryComboBox = new ComboBoxEdit();
                        dictionaryComboBox.Name = string.Format("dictionaryComboBoxDla_{0}", dodatkowePole.NazwaPola);

                        // Options are listed as their ToString text, and the value saved later is
                        // that text rather than the option object.
                        object[] opcje = dodatkowePole.WartosciSlownikowe.ToArray();
                        var n = opcje.Length;
                        for (int j = 0; j < n; j++)
                            dictionaryComboBox.Properties.Items.Add(opcje[j].ToString());

                        // A stored text preselects the matching entry; otherwise the first option
                        // is selected, and that first option is what Zapisz writes for a field
                        // never saved before.
                        if (dodatkowePoleKlasy != null && dodatkowePoleKlasy.WartoscTekstowa != null)
                        {
                            dictionaryComboBox.SelectedItem = dodatkowePoleKlasy.WartoscTekstowa;
                        }
                        else
                        {
                            dictionaryComboBox.SelectedIndex = 0;
                        }
                        layoutControl.Control = dictionaryComboBox;
                        break;
                    case TypDodatkowegoPola.Tekstowe:
                        var memoEdit = new DevExpress.XtraEditors.MemoEdit();
                        memoEdit.Name = string.Format("memoEditDla_{0}", dodatkowePole.NazwaPola);
                        if (maxLengthPolTekstowych.HasValue)
                        {
                            memoEdit.Properties.MaxLength = maxLengthPolTekstowych.Value;
                        }

                        layoutControl.Control = memoEdit;
                        if (dodatkowePoleKlasy != null && dodatkowePoleKlasy.WartoscTekstowa != null)
                        {
                            memoEdit.Text = dodatkowePoleKlasy.WartoscTekstowa;
                        }
                       
                        break;
                }

                // Captions sit above each editor, and items are appended to kontenerPolDodatkowych
                // in definition order, one row per field.
                layoutControl.TextLocation = DevExpress.Utils.Locations.Top;

                this.kontenerPolDodatkowych.AddItem(layoutControl);
                layoutControl.TextVisible = true;
            }
        }
        #endregion

        /// <summary>
        /// Writes every editor's value back to a WartoscDodatkowegoPola record, creating records
        /// that are missing, then closes the form.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < _dodatkowePola.Length; i++)
            {
                // Each definition is queried afresh rather than reusing the values loaded at
                // start; this lookup matches only object id and definition, not the type name.
                var polaObiektu =
                    _session.Query<WartoscDodatkowegoPola>().FirstOrDefault(
                        w =>
                            w.IdObiektu == _oidObiektu &&
                            w.Definicja.Equals(_dodatkowePola[i]));

                // A missing record gets the type name, object id and definition, the same three
                // keys the initial load query filters on.
                if (polaObiektu == null)
                {
                    polaObiektu = new WartoscDodatkowegoPola(_session);
                    polaObiektu.TypObiektu = _dodatkowePolaSerwis.ZwrocNazwaTypuObiektu(_typObiektu);
                    polaObiektu.IdObiektu = _oidObiektu;
                    polaObiektu.Definicja = _dodatkowePola[i];
                }

                switch (_dodatkowePola[i].Typ)
                {
                    case TypDodatkowegoPola.Calkowite:
                        // Find with searchAllChildren true descends into layoutControl1, where the
                        // generated editors live, and takes the first control with the rebuilt
                        // name.
                        var calkowitoliczbowe =
                            this.kontenerKontrolek.Controls.Find(string.Format("spinEditDla_{0}", _dodatkowePola[i].NazwaPola), true).
                            FirstOrDefault() as SpinEdit;
                        // The decimal-to-int cast truncates toward zero, so 3.7 becomes 3 and -2.9
                        // becomes -2; a value outside the int range throws OverflowException.
                        polaObiektu.WartoscCalkowita = (int)calkowitoliczbowe.Value;
                        break;
                    case TypDodatkowegoPola.Liczbowe:
                        var decimalowe =
                            this.kontenerKontrolek.Controls.Find(string.Format("spinEditDla_{0}", _dodatkowePola[i].NazwaPola), true).
                            FirstOrDefault() as SpinEdit;
                        polaObiektu.WartoscLiczbowa = decimalowe.Value;
                        break;
                    case TypDodatkowegoPola.Logiczne:
                        var logiczne = this.kontenerKontrolek.Controls.Find(string.Format("booleanComboBoxDla_{0}", _dodatkowePola[i].NazwaPola), true).
                            FirstOrDefault() as CheckEdit;
                        polaObiektu.WartoscLogiczna = logiczne.Checked;
                        break;
                    case TypDodatkowegoPola.Slownikowe:
                        var dictionaryComboBox =
                            this.kontenerKontrolek.Controls.Find(string.Format("dictionaryComboBoxDla_{0}", _dodatkowePola[i].NazwaPola), true).
                            FirstOrDefault() as ComboBoxEdit;
                        // Text is the combo's displayed string, which equals the chosen option's
                        // ToString.
                        polaObiektu.WartoscTekstowa = dictionaryComboBox.Text;
                        break;
                    case TypDodatkowegoPola.Tekstowe:
                        var tekstowe = this.kontenerKontrolek.Controls.Find(string.Format("memoEditDla_{0}", _dodatkowePola[i].NazwaPola), true).
                            FirstOrDefault() as MemoEdit;
                        polaObiektu.WartoscTekstowa = tekstowe.Text;
                        break;
                }
                // Save is called on each record inside the loop, so if a later iteration throws,
                // the earlier records have already been passed to Save and the form stays open.
                polaObiektu.Save();
            }
            base.Close();
        }

        private void anulujButton_Click(object sender, EventArgs e)
        {
            // Closes without writing anything, so edits made in the editors are dropped.
            base.Close();
        }

        private void EditDodatkowePola_Load(object sender, EventArgs e)
        {
            // Makes the form 100 pixels taller than the layout container; for example, a 268-pixel
            // container gives a 368-pixel form.
            base.Height = kontenerKontrolek.Height + 100;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: kontenerKontrolek holds the header label, the nested layoutControl1
        /// whose root group kontenerPolDodatkowych receives the generated editors, and the Zapisz
        /// and Anuluj buttons wired to their click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.kontenerKontrolek = new DevExpress.XtraLayout.LayoutControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.kontenerPolDodatkowych = new DevExpress.XtraLayout.LayoutControlGroup();
            this.anulujButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveButton = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.kontenerKontrolek)).BeginInit();
            this.kontenerKontrolek.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kontenerPolDodatkowych)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // kontenerKontrolek
            // 
            this.kontenerKontrolek.Controls.Add(this.labelControl1);
            this.kontenerKontrolek.Controls.Add(this.layoutControl1);
            this.kontenerKontrolek.Controls.Add(this.anulujButton);
            this.kontenerKontrolek.Controls.Add(this.saveButton);
            this.kontenerKontrolek.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kontenerKontrolek.Location = new System.Drawing.Point(0, 0);
            this.kontenerKontrolek.Name = "kontenerKontrolek";
            this.kontenerKontrolek.Root = this.Root;
            this.kontenerKontrolek.Size = new System.Drawing.Size(298, 268);
            this.kontenerKontrolek.TabIndex = 0;
            this.kontenerKontrolek.Text = "layoutControl1";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(63, 13);
            this.labelControl1.StyleController = this.kontenerKontrolek;
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = "labelControl1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Location = new System.Drawing.Point(12, 29);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.kontenerPolDodatkowych;
            this.layoutControl1.Size = new System.Drawing.Size(274, 201);
            this.layoutControl1.TabIndex = 7;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // kontenerPolDodatkowych
            // 
            this.kontenerPolDodatkowych.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.kontenerPolDodatkowych.GroupBordersVisible = false;
            this.kontenerPolDodatkowych.Name = "kontenerPolDodatkowych";
            this.kontenerPolDodatkowych.Size = new System.Drawing.Size(274, 201);
            this.kontenerPolDodatkowych.TextVisible = false;
            // 
            // anulujButton
            // 
            this.anulujButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.anulujButton.Location = new System.Drawing.Point(151, 234);
            this.anulujButton.Name = "anulujButton";
            this.anulujButton.Size = new System.Drawing.Size(135, 22);
            this.anulujButton.StyleController = this.kontenerKontrolek;
            this.anulujButton.TabIndex = 6;
            this.anulujButton.Text = "Anuluj";
            this.anulujButton.Click += new System.EventHandler(this.anulujButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.saveButton.Location = new System.Drawing.Point(12, 234);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(135, 22);
            this.saveButton.StyleController = this.kontenerKontrolek;
            this.saveButton.TabIndex = 5;
            this.saveButton.Text = "Zapisz";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(298, 268);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.saveButton;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 222);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(139, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.anulujButton;
            this.layoutControlItem3.Location = new System.Drawing.Point(139, 222);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(139, 26);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.layoutControl1;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 17);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(278, 205);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.labelControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(278, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // EditDodatkowePola
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 268);
            this.Controls.Add(this.kontenerKontrolek);
            this.Name = "EditDodatkowePola";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pola rozszerzone";
            this.Load += new System.EventHandler(this.EditDodatkowePola_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kontenerKontrolek)).EndInit();
            this.kontenerKontrolek.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kontenerPolDodatkowych)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
