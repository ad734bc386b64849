using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Alrizo.Pririlia.Narzedzia
{
    /// <summary>
    /// Zaawansowana edycja ustawień obiektu (kolumny listy zleceń, konfiguracji magazynu): siatka
    /// wszystkich właściwości przekazanego obiektu. Zmiany trafiają wprost do obiektu; zapis
    /// zostawia się wywołującemu ("Zamknij" kończy z OK).
    /// </summary>
    public class EdytorUstawienZawansowany : XtraForm
    {
        private readonly object obiekt;
        private PropertyGrid propertyGrid;
        private SimpleButton cmdZamknij;

        public EdytorUstawienZawansowany(object argObiekt)
        {
            obiekt = argObiekt;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            propertyGrid.SelectedObject = obiekt;
            Text = "Ustawienia zaawansowane" + (obiekt == null ? "" : " - " + obiekt);
        }

        /// <summary>Obiekt, którego ustawienia są edytowane.</summary>
        public object Obiekt { get { return obiekt; } }

        private void InitializeComponent()
        {
            this.propertyGrid = new PropertyGrid();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.propertyGrid.Location = new System.Drawing.Point(8, 8);
            this.propertyGrid.Size = new System.Drawing.Size(484, 400);
            this.propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(417, 416);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.OK;
            this.cmdZamknij.Click += (s, e) => Close();
            this.AcceptButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(500, 448);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.cmdZamknij);
            this.Name = "EdytorUstawienZawansowany";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
