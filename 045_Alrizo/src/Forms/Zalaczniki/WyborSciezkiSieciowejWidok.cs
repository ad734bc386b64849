using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Alrizo.Baza.Tabele.Konfiguracje;

namespace Alrizo.GUI.Forms.Zalaczniki
{
    /// <summary>
    /// Wybór zasobu sieciowego (skonfigurowanego w ustawieniach programu), z którego dodaje się
    /// załącznik globalny: "Wybierz" zapamiętuje ścieżkę zasobu w sciezkaSieciowa; bez wyboru
    /// ścieżka zostaje pusta.
    /// </summary>
    public class WyborSciezkiSieciowejWidok : XtraForm
    {
        private readonly Session sesja;
        private ListBoxControl listaZasobow;
        private SimpleButton cmdWybierz;
        private SimpleButton cmdAnuluj;

        /// <summary>Ścieżka wybranego zasobu sieciowego; pusta, gdy nic nie wybrano.</summary>
        public string sciezkaSieciowa = "";

        public WyborSciezkiSieciowejWidok(Session argSesja)
        {
            sesja = argSesja;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            foreach (var zasob in new XPCollection<ZasobSieciowy>(sesja).ToList().OrderBy(z => z.NazwaZasobu))
                listaZasobow.Items.Add(zasob.NazwaZasobu);
        }

        private void wybierz()
        {
            if (listaZasobow.SelectedItem == null)
                return;
            sciezkaSieciowa = listaZasobow.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.listaZasobow = new ListBoxControl();
            this.cmdWybierz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.listaZasobow.Location = new System.Drawing.Point(8, 8);
            this.listaZasobow.Size = new System.Drawing.Size(384, 200);
            this.listaZasobow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listaZasobow.DoubleClick += (s, e) => wybierz();
            this.cmdWybierz.Text = "&Wybierz";
            this.cmdWybierz.Location = new System.Drawing.Point(236, 216);
            this.cmdWybierz.Size = new System.Drawing.Size(75, 23);
            this.cmdWybierz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdWybierz.Click += (s, e) => wybierz();
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(317, 216);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.cmdWybierz;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(400, 248);
            this.Controls.AddRange(new Control[] { this.listaZasobow, this.cmdWybierz, this.cmdAnuluj });
            this.Name = "WyborSciezkiSieciowejWidok";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wybór zasobu sieciowego";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
