using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Alrizo.Baza.Tabele;

namespace Alrizo.UI.Forms
{
    /// <summary>
    /// Picks which operations of a production order go on its printout; all are ticked at the start.
    /// </summary>
    public class WyborOperacjiZleceniaView : XtraForm
    {
        private readonly List<XpoZleceniaOperacje> operacje;
        private CheckedListBoxControl listaOperacji;
        private PanelControl panelPrzyciski;
        private SimpleButton btnOK;

        public WyborOperacjiZleceniaView(List<XpoZleceniaOperacje> operacje)
        {
            this.operacje = operacje;
            InitializeComponent();
            foreach (var operacja in operacje)
            {
                listaOperacji.Items.Add(OpisOperacji(operacja), true);
            }
        }

        /// <summary>
        /// The ticked operations, in the order of the list.
        /// </summary>
        public List<XpoZleceniaOperacje> PobierzWybrane()
        {
            return listaOperacji.CheckedIndices.Cast<int>().Select(i => operacje[i]).ToList();
        }

        private static string OpisOperacji(XpoZleceniaOperacje operacja)
        {
            return operacja.Operacja == null ? operacja.NrOperacji : operacja.NrOperacji + " " + operacja.Operacja.Nazwa;
        }

        private void InitializeComponent()
        {
            listaOperacji = new CheckedListBoxControl();
            panelPrzyciski = new PanelControl();
            btnOK = new SimpleButton();
            panelPrzyciski.SuspendLayout();
            SuspendLayout();
            // 
            // listaOperacji
            // 
            listaOperacji.Dock = DockStyle.Fill;
            listaOperacji.Name = "listaOperacji";
            listaOperacji.TabIndex = 0;
            // 
            // panelPrzyciski
            // 
            panelPrzyciski.Controls.Add(btnOK);
            panelPrzyciski.Dock = DockStyle.Bottom;
            panelPrzyciski.Name = "panelPrzyciski";
            panelPrzyciski.Size = new System.Drawing.Size(384, 40);
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(289, 8);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(85, 25);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            // 
            // WyborOperacjiZleceniaView
            // 
            AcceptButton = btnOK;
            ClientSize = new System.Drawing.Size(384, 321);
            Controls.Add(listaOperacji);
            Controls.Add(panelPrzyciski);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WyborOperacjiZleceniaView";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Wybór operacji do wydruku";
            panelPrzyciski.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
