using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Zamknięcie raportu operacji (raportowanie skanerem, "Koniec operacji"): ilość wykonanych
    /// operacji i maszyna, na której operację wykonano (jedna z maszyn operacji zlecenia albo żadna).
    /// Okno niczego nie zapisuje: wywołujący czyta Ilosc i Maszyna po OK.
    /// </summary>
    public class EditRapOper : XtraForm
    {
        private readonly XpoRapOper raport;
        private LabelControl labelOperacja;
        private LabelControl labelIlosc;
        private SpinEdit spinIlosc;
        private LabelControl labelMaszyna;
        private ComboBoxEdit comboMaszyna;
        private SimpleButton cmdOK;
        private SimpleButton cmdAnuluj;

        public EditRapOper(XpoRapOper argRaport)
        {
            raport = argRaport;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            comboMaszyna.Properties.Items.Add("(brak)");
            if (raport.Operacja != null)
            {
                foreach (var maszyna in raport.Operacja.Maszyny)
                    comboMaszyna.Properties.Items.Add(new PozycjaMaszyny(maszyna));
            }
            comboMaszyna.SelectedIndex = raport.Maszyna == null ? 0
                : Math.Max(0, comboMaszyna.Properties.Items.Cast<object>().ToList()
                    .FindIndex(p => p is PozycjaMaszyny pm && pm.Maszyna == raport.Maszyna));
        }

        /// <summary>Ilość wykonanych operacji.</summary>
        public decimal Ilosc
        {
            get { return spinIlosc.Value; }
            set { spinIlosc.Value = value; }
        }

        /// <summary>Wybrana maszyna operacji zlecenia; null, gdy nie wybrano żadnej.</summary>
        public XpoZleceniaMaszyny Maszyna
        {
            get { return (comboMaszyna.SelectedItem as PozycjaMaszyny)?.Maszyna; }
        }

        private class PozycjaMaszyny
        {
            public PozycjaMaszyny(XpoZleceniaMaszyny maszyna) { Maszyna = maszyna; }
            public XpoZleceniaMaszyny Maszyna { get; }
            public override string ToString()
            {
                return Maszyna.Maszyna == null ? Maszyna.Stanowisko : Maszyna.Maszyna.Symbol + " " + Maszyna.Maszyna.Nazwa;
            }
        }

        private void InitializeComponent()
        {
            this.labelOperacja = new LabelControl();
            this.labelIlosc = new LabelControl();
            this.spinIlosc = new SpinEdit();
            this.labelMaszyna = new LabelControl();
            this.comboMaszyna = new ComboBoxEdit();
            this.cmdOK = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.labelOperacja.Location = new System.Drawing.Point(12, 12);
            this.labelOperacja.Text = "Operacja: " + (raport.Operacja == null ? "" : raport.Operacja.NrOperacji + " " + raport.KodKreskowy);
            this.labelIlosc.Location = new System.Drawing.Point(12, 44);
            this.labelIlosc.Text = "Ilość:";
            this.spinIlosc.Location = new System.Drawing.Point(100, 40);
            this.spinIlosc.Size = new System.Drawing.Size(120, 20);
            this.spinIlosc.Properties.MinValue = 0m;
            this.spinIlosc.Properties.MaxValue = 1000000000m;
            this.labelMaszyna.Location = new System.Drawing.Point(12, 76);
            this.labelMaszyna.Text = "Maszyna:";
            this.comboMaszyna.Location = new System.Drawing.Point(100, 72);
            this.comboMaszyna.Size = new System.Drawing.Size(220, 20);
            this.comboMaszyna.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmdOK.Text = "&OK";
            this.cmdOK.Location = new System.Drawing.Point(164, 112);
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.DialogResult = DialogResult.OK;
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(245, 112);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(332, 147);
            this.Controls.AddRange(new Control[] { this.labelOperacja, this.labelIlosc, this.spinIlosc, this.labelMaszyna, this.comboMaszyna, this.cmdOK, this.cmdAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditRapOper";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Zakończenie operacji";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
