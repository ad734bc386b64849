using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Alrizo
{
    /// <summary>
    /// Lista operacji (np. operacji, których brakuje do zaraportowania ilości): wywołujący ustawia
    /// tytuł i źródło danych siatki grid.
    /// </summary>
    public class ListaOperacji : XtraForm
    {
        public GridControl grid;
        private GridView gridView;
        private SimpleButton cmdZamknij;

        public ListaOperacji()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        private void InitializeComponent()
        {
            this.grid = new GridControl();
            this.gridView = new GridView();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.grid.MainView = this.gridView;
            this.grid.Location = new System.Drawing.Point(8, 8);
            this.grid.Size = new System.Drawing.Size(584, 300);
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.grid;
            this.gridView.OptionsBehavior.Editable = false;
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(517, 316);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.OK;
            this.cmdZamknij.Click += (s, e) => Close();
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(600, 348);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.cmdZamknij);
            this.Name = "ListaOperacji";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Lista operacji";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
