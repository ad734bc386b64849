using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Alrizo
{
    /// <summary>
    /// Dialog for writing or correcting a text (a comment, an attachment name): OK returns the edited text in Tekst.
    /// </summary>
    public class PoprawTekstView : XtraForm
    {
        private MemoEdit memoEditTekst;
        private PanelControl panelPrzyciski;
        private SimpleButton btnOK;
        private SimpleButton btnAnuluj;

        public PoprawTekstView(string tekst)
        {
            InitializeComponent();
            Tekst = tekst;
        }

        public string Tekst
        {
            get { return memoEditTekst.Text; }
            set { memoEditTekst.Text = value; }
        }

        private void InitializeComponent()
        {
            memoEditTekst = new MemoEdit();
            panelPrzyciski = new PanelControl();
            btnOK = new SimpleButton();
            btnAnuluj = new SimpleButton();
            panelPrzyciski.SuspendLayout();
            SuspendLayout();
            // 
            // memoEditTekst
            // 
            memoEditTekst.Dock = DockStyle.Fill;
            memoEditTekst.Name = "memoEditTekst";
            memoEditTekst.TabIndex = 0;
            // 
            // panelPrzyciski
            // 
            panelPrzyciski.Controls.Add(btnOK);
            panelPrzyciski.Controls.Add(btnAnuluj);
            panelPrzyciski.Dock = DockStyle.Bottom;
            panelPrzyciski.Name = "panelPrzyciski";
            panelPrzyciski.Size = new System.Drawing.Size(384, 40);
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(196, 8);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(85, 25);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            // 
            // btnAnuluj
            // 
            btnAnuluj.DialogResult = DialogResult.Cancel;
            btnAnuluj.Location = new System.Drawing.Point(289, 8);
            btnAnuluj.Name = "btnAnuluj";
            btnAnuluj.Size = new System.Drawing.Size(85, 25);
            btnAnuluj.TabIndex = 2;
            btnAnuluj.Text = "Anuluj";
            // 
            // PoprawTekstView
            // 
            AcceptButton = btnOK;
            CancelButton = btnAnuluj;
            ClientSize = new System.Drawing.Size(384, 201);
            Controls.Add(memoEditTekst);
            Controls.Add(panelPrzyciski);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PoprawTekstView";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Tekst";
            panelPrzyciski.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
