using System;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Uwagi i opis zlecenia. Dla jednego zlecenia (oid) okno pokazuje jego uwagi i opis, a "Zapisz"
    /// zapisuje je w zleceniu. Dla grupy zleceń (sama sesja) okno zbiera wartości, a wywołujący
    /// przenosi je do każdego zlecenia przez AktualizujZlecenieWartosciami; puste pole nie zmienia
    /// wartości w zleceniach.
    /// </summary>
    public class EditUwagiIOpisZlecenia : XtraForm
    {
        private readonly Session sesja;
        private readonly XpoZlecenia zlecenie;
        private LabelControl labelUwagi;
        private MemoEdit memoUwagi;
        private LabelControl labelOpis;
        private MemoEdit memoOpis;
        private SimpleButton cmdZapisz;
        private SimpleButton cmdAnuluj;

        /// <summary>Uwagi i opis dla grupy zleceń.</summary>
        public EditUwagiIOpisZlecenia(Session argSesja)
        {
            sesja = argSesja;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Text = "Uwagi i opis wybranych zleceń";
        }

        /// <summary>Uwagi i opis zlecenia o podanym oid.</summary>
        public EditUwagiIOpisZlecenia(int oidZlecenia, Session argSesja)
            : this(argSesja)
        {
            zlecenie = sesja.GetObjectByKey<XpoZlecenia>(oidZlecenia);
            if (zlecenie == null)
                throw new ArgumentException("Brak zlecenia o identyfikatorze " + oidZlecenia);
            Text = "Uwagi i opis zlecenia " + zlecenie.Numer;
            memoUwagi.Text = zlecenie.Uwagi;
            memoOpis.Text = zlecenie.Opis;
        }

        /// <summary>Uwagi wpisane w oknie.</summary>
        public string Uwagi { get { return memoUwagi.Text; } }

        /// <summary>Opis wpisany w oknie.</summary>
        public string Opis { get { return memoOpis.Text; } }

        /// <summary>
        /// Przenosi wpisane uwagi i opis do zlecenia (dla grupy: tylko pola niepuste). Zapis
        /// zlecenia zostaje wywołującemu.
        /// </summary>
        public void AktualizujZlecenieWartosciami(XpoZlecenia argZlecenie)
        {
            if (zlecenie != null || !string.IsNullOrEmpty(Uwagi))
                argZlecenie.Uwagi = Uwagi;
            if (zlecenie != null || !string.IsNullOrEmpty(Opis))
                argZlecenie.Opis = Opis;
        }

        private void cmdZapisz_Click(object sender, EventArgs e)
        {
            if (zlecenie != null)
            {
                try
                {
                    AktualizujZlecenieWartosciami(zlecenie);
                    zlecenie.Save();
                }
                catch (Exception ex)
                {
                    App.Logger.Error(ex.ToString());
                    MyMsgBox.Uwaga("Błąd zapisu zlecenia", ex.ToString());
                    return;
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelUwagi = new LabelControl();
            this.memoUwagi = new MemoEdit();
            this.labelOpis = new LabelControl();
            this.memoOpis = new MemoEdit();
            this.cmdZapisz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.labelUwagi.Location = new System.Drawing.Point(12, 12);
            this.labelUwagi.Text = "Uwagi:";
            this.memoUwagi.Location = new System.Drawing.Point(12, 30);
            this.memoUwagi.Size = new System.Drawing.Size(400, 80);
            this.labelOpis.Location = new System.Drawing.Point(12, 118);
            this.labelOpis.Text = "Opis:";
            this.memoOpis.Location = new System.Drawing.Point(12, 136);
            this.memoOpis.Size = new System.Drawing.Size(400, 80);
            this.cmdZapisz.Text = "&Zapisz";
            this.cmdZapisz.Location = new System.Drawing.Point(256, 228);
            this.cmdZapisz.Size = new System.Drawing.Size(75, 23);
            this.cmdZapisz.Click += new EventHandler(this.cmdZapisz_Click);
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(337, 228);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(424, 263);
            this.Controls.AddRange(new Control[] { this.labelUwagi, this.memoUwagi, this.labelOpis, this.memoOpis, this.cmdZapisz, this.cmdAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditUwagiIOpisZlecenia";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
