using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Rozpisanie wariantu na materiały: wynik WyliczanieStruktury.wyliczWariant (identyfikator
    /// towaru -> ilość na 1 szt. wariantu) jako lista kod, nazwa, jednostka, ilość; okno podrzędne
    /// okna głównego, gdy je podano.
    /// </summary>
    public class WynikWarianty : XtraForm
    {
        private readonly Session sesja;
        private GridControl gridControl;
        private GridView gridView;

        public WynikWarianty(Hashtable argWynik, Form argMdiParent)
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            if (argMdiParent != null && argMdiParent.IsMdiContainer)
                MdiParent = argMdiParent;
            sesja = FabrykaSesjiXpo.PobierzNowaSesje();
            Wynik = new DataTable("Wynik");
            Wynik.Columns.Add("Kod", typeof(string));
            Wynik.Columns.Add("Nazwa", typeof(string));
            Wynik.Columns.Add("Jm", typeof(string));
            Wynik.Columns.Add("Ilosc", typeof(decimal));
            foreach (DictionaryEntry wpis in argWynik ?? new Hashtable())
            {
                var towar = sesja.GetObjectByKey<XpoTowary>(Convert.ToInt32(wpis.Key));
                Wynik.Rows.Add(towar?.Kod, towar?.Nazwa, towar?.Jednostka, Convert.ToDecimal(wpis.Value));
            }
            Wynik.DefaultView.Sort = "Kod";
            gridControl.DataSource = Wynik;
        }

        /// <summary>Wiersze wyniku: Kod, Nazwa, Jm, Ilosc.</summary>
        public DataTable Wynik { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) sesja?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Dock = DockStyle.Fill;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.gridControl);
            this.Name = "WynikWarianty";
            this.Text = "Materiały wariantu";
            this.ResumeLayout(false);
        }
    }
}
