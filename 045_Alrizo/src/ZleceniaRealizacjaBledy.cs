using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Alrizo
{
    /// <summary>
    /// Błędy realizacji zleceń: lista zleceń, których nie udało się zrealizować, z opisem błędu.
    /// Wywołujący ustawia źródło danych siatki gridControl1 (numer zlecenia, opis).
    /// </summary>
    public class ZleceniaRealizacjaBledy : XtraForm
    {
        public GridControl gridControl1;
        private GridView gridView1;
        private SimpleButton cmdZamknij;

        public ZleceniaRealizacjaBledy()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        private void InitializeComponent()
        {
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Location = new System.Drawing.Point(8, 8);
            this.gridControl1.Size = new System.Drawing.Size(584, 300);
            this.gridControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.OptionsBehavior.Editable = false;
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(517, 316);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.OK;
            this.cmdZamknij.Click += (s, e) => Close();
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(600, 348);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.cmdZamknij);
            this.Name = "ZleceniaRealizacjaBledy";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Błędy realizacji zleceń";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
