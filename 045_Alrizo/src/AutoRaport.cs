/*
 * A form that reads bursts of keystrokes into a buffer and, after a pause, resolves each burst
 * first as an employee and then as a production order. Once both are known, it either assigns the
 * employee to the order and saves it, or opens a Raporty dialog and appends a row to a report
 * table that can be persisted to an XML file. A timer marks the end of each burst, and the
 * czyCzytac flag blocks input while a burst is processed. When the editable-fields checkbox is on,
 * typing in the two text boxes drives the same lookups through their TextChanged handlers instead.
 * The XPO session opened at construction is shared by every lookup and is disposed when the form
 * closes.
 */
namespace Alrizo
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Xpo;
    using DevExpress.XtraEditors;

    public class AutoRaport : XtraForm
    {
        /// <summary>
        /// konfigGlob decides whether an order that is not yet in state "W" can be assigned here;
        /// konfig decides whether the user is asked to confirm that assignment.
        /// </summary>
        private Alrizo.Baza.KonfigAplikacjiGlobalny konfigGlob = Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig();
        private Alrizo.Baza.KonfigAplikacji konfig = Alrizo.Baza.KonfigAplikacji.PobierzKonfig();
        /// <summary>
        /// When true, an order in state "W" is accepted only if CzyGlownyProdukt returns true.
        /// </summary>
        private bool tylkoWyroby;
        private Alrizo.Baza.Tabele.Pracownik pracownik;
        private Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne zlecProd;
        /// <summary>
        /// Set when an order is accepted for assignment rather than reporting; UtworzRaport then
        /// saves the order instead of opening the dialog.
        /// </summary>
        private bool przydziel;
        private DevExpress.Xpo.Session sesja;
        /// <summary>
        /// Empty means any recipient is allowed; otherwise orders must match this recipient code.
        /// </summary>
        private string kodOdbiorcy = "";
        private string bufor = "";
        /// <summary>
        /// Empty means report rows are kept only in memory and never written.
        /// </summary>
        private string plikRaportow = "";
        private Alrizo.Types.DatasetMagazyn.RaportyDataTable tabelaRaportow = new Alrizo.Types.DatasetMagazyn.RaportyDataTable();
        /// <summary>
        /// Cleared while koniec runs, so keys pressed during its message boxes are not added to the
        /// buffer.
        /// </summary>
        private bool czyCzytac = true;

        private System.ComponentModel.IContainer components;
        private SimpleButton btnExit;
        private PanelControl panelControlSpecyfikacja;
        private TextEdit textZlecenie;
        private TextEdit textPracownik;
        private Label label2;
        private Label label3;
        private SimpleButton cmdClear;
        private Timer timer;
        private Alrizo.Baza.DsMagazyn dsMagazyn;
        private CheckEdit checkEdytowalnePola;

        #region Raport
        public AutoRaport()
        {
            startAutoRaport();
        }

        /// <summary>
        /// If the file exists, the earlier rows are loaded and the first row's recipient restricts
        /// all further orders. If the file is missing, the table starts empty but the path is kept,
        /// so addToList creates the file.
        /// </summary>
        public AutoRaport(string argListaRap, bool argCzyTylkoWyroby)
        {
            plikRaportow = argListaRap;
            tylkoWyroby = argCzyTylkoWyroby;
            if (plikRaportow != "")
            {
                if (System.IO.File.Exists(plikRaportow))
                {
                    tabelaRaportow.ReadXml(plikRaportow);
                    if (tabelaRaportow.Count > 0) kodOdbiorcy = tabelaRaportow[0].Kontrah;
                }
            }
            startAutoRaport();
        }

        private void startAutoRaport()
        {
            // The session is opened before the controls are built, because every lookup and save
            // goes through it until the form closes.
            sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje();

            InitializeComponent();
            // Runs after InitializeComponent so it replaces the Font scaling mode set there.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            // When this file exists in the working directory, the pause that ends a burst is 3000
            // ms instead of the 1000 ms set in InitializeComponent.
            if (System.IO.File.Exists("MozDevelop.miv"))
            {
                timer.Interval = 3000;
            }
            textPracownik.Focus();
        }

        private void AutoRaport_Load(object sender, EventArgs e)
        {
            AppTools.MyMsgBox.Wait();
        }

        /// <summary>
        /// Resets only the current employee and order; tabelaRaportow and kodOdbiorcy are kept, so
        /// a recipient restriction stays in force.
        /// </summary>
        private void clear()
        {
            pracownik = null;
            bufor = "";
            przydziel = false;
            zlecProd = null;
            textPracownik.Text = "";
            textZlecenie.Text = "";
            textPracownik.Focus();
        }

        private void cmdClear_Click(object sender, EventArgs e)
        {
            clear();
            textPracownik.Focus();
        }

        /// <summary>
        /// KeyPreview makes the form receive keys before its controls; in editable mode the
        /// TextChanged handlers do the lookups instead.
        /// </summary>
        private void AutoRaport_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (checkEdytowalnePola.Checked) return;
            if (czyCzytac) getChar(e.KeyChar);
        }

        /// <summary>
        /// Each key restarts the timer, so the timer ticks only after one full interval with no
        /// key. A key arriving after the timer has stopped starts a new buffer rather than
        /// appending to the old one.
        /// </summary>
        private void getChar(char argCh)
        {
            if (timer.Enabled)
            {
                timer.Stop();
                bufor = bufor + argCh.ToString();
                timer.Start();
            }

            else
            {
                bufor = argCh.ToString();
                timer.Start();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopping here ensures the next key takes the "new buffer" branch of getChar.
            timer.Stop();
            timer.Enabled = false;
            koniec();
        }

        private void koniec()
        {
            czyCzytac = false;
            bufor = bufor.Trim();
            // Bursts shorter than 4 characters after trimming are discarded; for example "12 "
            // becomes "12" and is ignored.
            if (bufor.Length < 4)
            {
                czyCzytac = true;
                return;
            }
            AppTools.MyMsgBox.Wait("Proszę czekać... przygotowuję dane");
            // c stops a burst that matched an employee from also being tried as an order. With no
            // employee yet, a burst that is not an employee code is tried as an order, so the
            // order may be read first.
            bool c = false;
            if (pracownik == null && !c)
                c = WczytajPracownika(bufor);
            if (zlecProd == null && !c)
                c = WczytajZlecenieProdukcyjne(bufor);
            AppTools.MyMsgBox.Wait();
            if (pracownik != null && zlecProd != null)
                UtworzRaport();

            // Focus stays on the employee field until an employee is known.
            if (pracownik == null) textPracownik.Focus();
            else textZlecenie.Focus();
            czyCzytac = true;
        }

        private void UtworzRaport()
        {
            if (zlecProd != null && pracownik != null)
            {
                // Assignment fills KodPracownika only if it is empty and sets state "W" only if
                // the state is empty, then saves both the sub-order and its parent order.
                if (przydziel)
                {
                    if (zlecProd.KodPracownika == null)
                        zlecProd.KodPracownika = pracownik;

                    if (zlecProd.StanZlecenia == "")
                        zlecProd.StanZlecenia = "W";

                    AppTools.MyMsgBox.Wait("Proszę czekać... zapisuję zlecenie");
                    zlecProd.Save();
                    zlecProd.Zlecenie.Save();
                    AppTools.MyMsgBox.Wait();
                }
                else
                {
                    // The quantity entered in the dialog is read after it closes; both branches
                    // then end with clear().
                    Raporty r = new Raporty(zlecProd.Zlecenie, zlecProd.Numer, pracownik);
                    r.ShowDialog(this);
                    addToList(zlecProd, r.Ilosc);
                }
                clear();
            }
        }

        private bool WczytajZlecenieProdukcyjne(string kodZleceniaProdukcyjnego)
        {
            zlecProd = null;
            if (string.IsNullOrEmpty(kodZleceniaProdukcyjnego))
                return false;

            Alrizo.Baza.Serwisy.NumerZleceniaProdukcyjnegoSparsowany wynikParsowania = Alrizo.Baza.Serwisy.ZleceniaSerwis.NumeryZlecenSerwis.SparsujNumerZleceniaProdukcyjnego(kodZleceniaProdukcyjnego);
            // A code that does not parse leaves zlecProd null, and the method returns false.
            if (wynikParsowania.CzyNumerJestPoprawny)
            {
                // Matches on both the main order number and the sub-order number.
                Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne zlecP = sesja.Query<Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne>()
                                                                    .FirstOrDefault(zp => zp.Zlecenie.Numer == wynikParsowania.NumerZleceniaGlownego && zp.Numer == wynikParsowania.NumerPodzlecenia);
                if (zlecP != null)
                {
                    if (zlecP.StanZlecenia == "Z")
                    {
                        AppTools.MyMsgBox.Mess("Zlecenie " + zlecP.PelnyNumer + " zostało zamknięte");
                    }
                    else if (zlecP.StanZlecenia == "A")
                    {
                        AppTools.MyMsgBox.Mess("Zlecenie " + zlecP.PelnyNumer + " jest zagregowane");
                    }
                    else if (zlecP.StanZlecenia != "W")
                    {
                        // States other than "Z", "A" and "W" lead to the assignment path, if the
                        // global configuration allows it.
                        if (konfigGlob.CzyPrzydzielacKodemPaskowym)
                        {
                            if (!konfig.wyswietlajKomCzyPrzydzielicPracownika || AppTools.MyMsgBox.TakNie("Czy przydzielić pracownika ?"))
                            {
                                przydziel = true;
                                zlecProd = zlecP;
                                textZlecenie.Text = zlecProd.PelnyNumer;
                            }
                            else clear();
                        }
                        else
                        {
                            AppTools.MyMsgBox.Mess("Zlecenie " + zlecP.PelnyNumer + " nie zostało przydzielone");
                        }
                    }
                    else if (tylkoWyroby && !zlecP.CzyGlownyProdukt())
                    {
                        AppTools.MyMsgBox.Mess("Raportować można tylko zlecenie głowne - wyrób");
                    }
                    else if (kodOdbiorcy != "" && zlecP.Zlecenie.KodOdbiorcy != kodOdbiorcy)
                    {
                        AppTools.MyMsgBox.Mess("Raport może być tylko dla odbiorcy : " + kodOdbiorcy);
                    }
                    else
                    {
                        zlecProd = zlecP;
                        if (!checkEdytowalnePola.Checked) textZlecenie.Text = zlecProd.PelnyNumer;
                    }
                }
            }
            // Rejected orders leave zlecProd null because it was reset at the start of this
            // method.
            return zlecProd != null;
        }

        private bool WczytajPracownika(string kodPracownika)
        {
            pracownik = null;
            var pracSer = new Alrizo.Baza.Serwisy.PracownicySerwis(sesja);
            pracownik = pracSer.PobierzPracownikaPoKodzieKreskowym(kodPracownika);
            // The name is written only outside editable mode; there the box holds the typed code,
            // and overwriting it would fire TextChanged again.
            if (!checkEdytowalnePola.Checked && pracownik != null) textPracownik.Text = pracownik.ImieNazwisko;
            if (pracownik != null) textZlecenie.Focus();
            return pracownik != null;
        }

        private void AutoRaport_Activated(object sender, EventArgs e)
        {
            App.CurrentForm = this;
        }

        private void addToList(Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne argZlec, decimal argIlosc)
        {
            // addToList uses only the order's number, product code and recipient.
            var klh = tabelaRaportow.NewRaportyRow();
            klh.Numer = argZlec.PelnyNumer;
            klh.Produkt = argZlec.Produkt.Kod;
            klh.Kontrah = argZlec.Zlecenie.KodOdbiorcy;
            tabelaRaportow.AddRaportyRow(klh);
            // Marks the row unchanged; the table then holds all rows reported so far.
            tabelaRaportow.AcceptChanges();
            // When a file is used it is rewritten after every row, and kodOdbiorcy is set to this
            // row's recipient, so later orders must match it.
            if (plikRaportow != "")
            {
                kodOdbiorcy = klh.Kontrah;
                tabelaRaportow.WriteXml(plikRaportow);
            }
        }

        /// <summary>
        /// In editable mode every text change runs a lookup, so each keystroke queries the session
        /// until a code matches.
        /// </summary>
        private void textPracownik_TextChanged(object sender, EventArgs e)
        {
            if (checkEdytowalnePola.Checked && !string.IsNullOrEmpty(this.textPracownik.Text))
            {
                WczytajPracownika(textPracownik.Text);
                if (pracownik != null && zlecProd != null) UtworzRaport();
            }
        }

        private void textZlecenie_TextChanged(object sender, EventArgs e)
        {
            if (checkEdytowalnePola.Checked && !string.IsNullOrEmpty(this.textZlecenie.Text))
            {
                WczytajZlecenieProdukcyjne(textZlecenie.Text);
                if (pracownik != null && zlecProd != null) UtworzRaport();
            }
        }

        /// <summary>
        /// The text boxes are read-only unless the checkbox is on, which keeps typed input out of
        /// them in burst mode.
        /// </summary>
        private void checkEdytowalnePola_CheckedChanged(object sender, EventArgs e)
        {
            if (checkEdytowalnePola.Checked)
            {
                textPracownik.Properties.ReadOnly = false;
                textZlecenie.Properties.ReadOnly = false;
            }
            else
            {
                textPracownik.Properties.ReadOnly = true;
                textZlecenie.Properties.ReadOnly = true;
            }
        }
        #endregion

        private void AutoRaport_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposes the session opened in startAutoRaport; any XPO object read from it is no
            // longer usable afterwards.
            sesja?.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnExit = new SimpleButton();
            this.panelControlSpecyfikacja = new PanelControl();
            this.checkEdytowalnePola = new CheckEdit();
            this.textZlecenie = new TextEdit();
            this.textPracownik = new TextEdit();
            this.label2 = new Label();
            this.label3 = new Label();
            this.cmdClear = new SimpleButton();
            this.timer = new Timer(this.components);
            this.dsMagazyn = new Alrizo.Baza.DsMagazyn();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlSpecyfikacja)).BeginInit();
            this.panelControlSpecyfikacja.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdytowalnePola.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textZlecenie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textPracownik.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(302, 106);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 24);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "&Wyjdź";
            // 
            // panelControlSpecyfikacja
            // 
            this.panelControlSpecyfikacja.Controls.Add(this.checkEdytowalnePola);
            this.panelControlSpecyfikacja.Controls.Add(this.textZlecenie);
            this.panelControlSpecyfikacja.Controls.Add(this.textPracownik);
            this.panelControlSpecyfikacja.Controls.Add(this.label2);
            this.panelControlSpecyfikacja.Controls.Add(this.label3);
            this.panelControlSpecyfikacja.Location = new System.Drawing.Point(12, 12);
            this.panelControlSpecyfikacja.Name = "panelControlSpecyfikacja";
            this.panelControlSpecyfikacja.Size = new System.Drawing.Size(374, 88);
            this.panelControlSpecyfikacja.TabIndex = 0;
            // 
            // checkEdytowalnePola
            // 
            this.checkEdytowalnePola.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.checkEdytowalnePola.Location = new System.Drawing.Point(267, 57);
            this.checkEdytowalnePola.Name = "checkEdytowalnePola";
            this.checkEdytowalnePola.Properties.Caption = "Edytowalne pola";
            this.checkEdytowalnePola.Size = new System.Drawing.Size(102, 19);
            this.checkEdytowalnePola.TabIndex = 3;
            this.checkEdytowalnePola.CheckedChanged += new EventHandler(this.checkEdytowalnePola_CheckedChanged);
            // 
            // textZlecenie
            // 
            this.textZlecenie.EditValue = "";
            this.textZlecenie.Location = new System.Drawing.Point(73, 31);
            this.textZlecenie.Name = "textZlecenie";
            this.textZlecenie.Properties.ReadOnly = true;
            this.textZlecenie.Size = new System.Drawing.Size(296, 20);
            this.textZlecenie.TabIndex = 3;
            this.textZlecenie.TextChanged += new EventHandler(this.textZlecenie_TextChanged);
            // 
            // textPracownik
            // 
            this.textPracownik.EditValue = "";
            this.textPracownik.Location = new System.Drawing.Point(73, 5);
            this.textPracownik.Name = "textPracownik";
            this.textPracownik.Properties.ReadOnly = true;
            this.textPracownik.Size = new System.Drawing.Size(296, 20);
            this.textPracownik.TabIndex = 2;
            this.textPracownik.TextChanged += new EventHandler(this.textPracownik_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Pracownik :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Zlecenie :";
            // 
            // cmdClear
            // 
            this.cmdClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdClear.Location = new System.Drawing.Point(221, 106);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(75, 24);
            this.cmdClear.TabIndex = 1;
            this.cmdClear.Text = "&Wyczyść";
            this.cmdClear.Click += new EventHandler(this.cmdClear_Click);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // dsMagazyn
            // 
            this.dsMagazyn.DataSetName = "Alrizo.Baza.DsMagazyn";
            this.dsMagazyn.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsMagazyn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // AutoRaport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(389, 142);
            this.Controls.Add(this.cmdClear);
            this.Controls.Add(this.panelControlSpecyfikacja);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "AutoRaport";
            this.Text = "Automatyczne raportowanie produkcji";
            this.Activated += new EventHandler(this.AutoRaport_Activated);
            this.FormClosed += new FormClosedEventHandler(this.AutoRaport_FormClosed);
            this.Load += new EventHandler(this.AutoRaport_Load);
            this.KeyPress += new KeyPressEventHandler(this.AutoRaport_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlSpecyfikacja)).EndInit();
            this.panelControlSpecyfikacja.ResumeLayout(false);
            this.panelControlSpecyfikacja.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdytowalnePola.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textZlecenie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textPracownik.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
