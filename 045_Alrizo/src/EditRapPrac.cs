using System;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Edycja raportu produkcji (raport pracownika): data, zmiana, ilość wykonana i brakowa, czas
    /// pracy, numer brygady (gdy wolno definiować brygady) i uwagi. Po OK wartości trafiają do
    /// raportu; zapisuje go wywołujący (RaportySerwis.ZapiszRaport), po anulowaniu raport zostaje
    /// bez zmian.
    /// </summary>
    public class EditRapPrac : XtraForm
    {
        private readonly XpoRaporty raport;
        private readonly bool tylkoPodglad;
        private bool zezwolNaDefinowanieBrygad;
        private LabelControl labelOpis;
        private DateEdit dateData;
        private SpinEdit spinZmiana;
        private SpinEdit spinIlosc;
        private SpinEdit spinIlBrak;
        private SpinEdit spinCzasMinuty;
        private SpinEdit spinNrBrygady;
        private MemoEdit memoUwagi;
        private SimpleButton cmdOK;
        private SimpleButton cmdAnuluj;

        /// <summary>Raport do edycji w podanej sesji (sesji raportu).</summary>
        public EditRapPrac(XpoRaporty argRaport, Session sesja)
            : this(argRaport, false, false, sesja)
        {
        }

        public EditRapPrac(XpoRaporty argRaport, bool argTylkoPodglad, bool argZezwolNaDefinowanieBrygad)
            : this(argRaport, argTylkoPodglad, argZezwolNaDefinowanieBrygad, null)
        {
        }

        public EditRapPrac(XpoRaporty argRaport, bool argTylkoPodglad, bool argZezwolNaDefinowanieBrygad, Session sesja)
        {
            raport = argRaport;
            tylkoPodglad = argTylkoPodglad;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            ZezwolNaDefinowanieBrygad = argZezwolNaDefinowanieBrygad;
            zaladuj();
        }

        /// <summary>Czy w oknie można podać numer brygady raportu.</summary>
        public bool ZezwolNaDefinowanieBrygad
        {
            get { return zezwolNaDefinowanieBrygad; }
            set
            {
                zezwolNaDefinowanieBrygad = value;
                spinNrBrygady.Enabled = value && !tylkoPodglad;
            }
        }

        private void zaladuj()
        {
            labelOpis.Text = string.Format("Zlecenie: {0}   Pracownik: {1}   Operacja: {2}",
                raport.ZlecProd == null ? "" : raport.ZlecProd.PelnyNumer,
                raport.PracId == null ? "" : raport.PracId.ImieNazwisko,
                raport.Operacja == null ? "" : raport.Operacja.Nazwa);
            dateData.DateTime = raport.Data == DateTime.MinValue ? DateTime.Now : raport.Data;
            spinZmiana.Value = raport.Zmiana;
            spinIlosc.Value = raport.Ilosc;
            spinIlBrak.Value = raport.IlBrak;
            spinCzasMinuty.Value = raport.CzasPracy.HasValue ? (decimal)raport.CzasPracy.Value.TotalMinutes : 0m;
            spinNrBrygady.Value = raport.NrBrygady;
            memoUwagi.Text = raport.Uwagi;
            foreach (Control c in Controls)
                if (c is BaseEdit edytor)
                    edytor.Properties.ReadOnly = tylkoPodglad;
            cmdOK.Enabled = !tylkoPodglad;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (spinIlosc.Value < 0 || spinIlBrak.Value < 0 || spinCzasMinuty.Value < 0)
            {
                AppTools.MyMsgBox.Mess("Ilości i czas pracy nie mogą być ujemne");
                return;
            }
            raport.Data = dateData.DateTime;
            raport.Zmiana = (int)spinZmiana.Value;
            raport.Ilosc = spinIlosc.Value;
            raport.IlBrak = spinIlBrak.Value;
            raport.CzasPracy = TimeSpan.FromMinutes((double)spinCzasMinuty.Value);
            if (ZezwolNaDefinowanieBrygad)
                raport.NrBrygady = (int)spinNrBrygady.Value;
            raport.Uwagi = memoUwagi.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelOpis = new LabelControl();
            this.dateData = new DateEdit();
            this.spinZmiana = new SpinEdit();
            this.spinIlosc = new SpinEdit();
            this.spinIlBrak = new SpinEdit();
            this.spinCzasMinuty = new SpinEdit();
            this.spinNrBrygady = new SpinEdit();
            this.memoUwagi = new MemoEdit();
            this.cmdOK = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.labelOpis.Location = new System.Drawing.Point(12, 12);
            this.labelOpis.AutoSize = true;
            pole("Data:", this.dateData, 40);
            pole("Zmiana:", this.spinZmiana, 68);
            pole("Ilość wykonana:", this.spinIlosc, 96);
            pole("Ilość braków:", this.spinIlBrak, 124);
            pole("Czas pracy [min]:", this.spinCzasMinuty, 152);
            pole("Nr brygady:", this.spinNrBrygady, 180);
            pole("Uwagi:", this.memoUwagi, 208);
            this.memoUwagi.Size = new System.Drawing.Size(300, 60);
            this.spinZmiana.Properties.MinValue = 1m;
            this.spinZmiana.Properties.MaxValue = 4m;
            this.cmdOK.Text = "&OK";
            this.cmdOK.Location = new System.Drawing.Point(244, 280);
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(325, 280);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(420, 315);
            this.Controls.AddRange(new Control[] { this.labelOpis, this.cmdOK, this.cmdAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditRapPrac";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Raport produkcji";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }

        private void pole(string etykieta, BaseEdit edytor, int y)
        {
            var label = new LabelControl { Text = etykieta, Location = new System.Drawing.Point(12, y + 4) };
            edytor.Location = new System.Drawing.Point(120, y);
            edytor.Size = new System.Drawing.Size(140, 20);
            this.Controls.Add(label);
            this.Controls.Add(edytor);
        }
    }
}
