using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;

namespace Alrizo.GUI.Forms.Zalaczniki
{
    /// <summary>
    /// Kategorie załączników: lista nazw kategorii do dodawania i usuwania. Okno pracuje na kopii
    /// listy; wywołujący odbiera ją z Kategorie po OK ("Zapisz").
    /// </summary>
    public class KategorieZalacznikowWidok : XtraForm
    {
        private ListBoxControl listaKategorii;
        private TextEdit textNowaKategoria;
        private SimpleButton cmdDodaj;
        private SimpleButton cmdUsun;
        private SimpleButton cmdZapisz;
        private SimpleButton cmdAnuluj;

        public KategorieZalacznikowWidok()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        /// <summary>Kategorie załączników (kopia listy przekazanej i zwracanej przez okno).</summary>
        public List<string> Kategorie
        {
            get { return listaKategorii.Items.Cast<object>().Select(k => k.ToString()).ToList(); }
            set
            {
                listaKategorii.Items.Clear();
                foreach (var kategoria in value ?? new List<string>())
                    listaKategorii.Items.Add(kategoria);
            }
        }

        private void dodaj()
        {
            var nazwa = (textNowaKategoria.Text ?? "").Trim();
            if (nazwa.Length == 0)
                return;
            if (Kategorie.Any(k => string.Equals(k, nazwa, StringComparison.CurrentCultureIgnoreCase)))
            {
                MyMsgBox.Mess("Taka kategoria już jest");
                return;
            }
            listaKategorii.Items.Add(nazwa);
            textNowaKategoria.Text = "";
        }

        private void usun()
        {
            if (listaKategorii.SelectedIndex >= 0)
                listaKategorii.Items.RemoveAt(listaKategorii.SelectedIndex);
        }

        private void InitializeComponent()
        {
            this.listaKategorii = new ListBoxControl();
            this.textNowaKategoria = new TextEdit();
            this.cmdDodaj = new SimpleButton();
            this.cmdUsun = new SimpleButton();
            this.cmdZapisz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.listaKategorii.Location = new System.Drawing.Point(8, 8);
            this.listaKategorii.Size = new System.Drawing.Size(300, 200);
            this.textNowaKategoria.Location = new System.Drawing.Point(8, 216);
            this.textNowaKategoria.Size = new System.Drawing.Size(219, 20);
            this.cmdDodaj.Text = "&Dodaj";
            this.cmdDodaj.Location = new System.Drawing.Point(233, 214);
            this.cmdDodaj.Size = new System.Drawing.Size(75, 23);
            this.cmdDodaj.Click += (s, e) => dodaj();
            this.cmdUsun.Text = "&Usuń";
            this.cmdUsun.Location = new System.Drawing.Point(316, 8);
            this.cmdUsun.Size = new System.Drawing.Size(75, 23);
            this.cmdUsun.Click += (s, e) => usun();
            this.cmdZapisz.Text = "&Zapisz";
            this.cmdZapisz.Location = new System.Drawing.Point(235, 248);
            this.cmdZapisz.Size = new System.Drawing.Size(75, 23);
            this.cmdZapisz.DialogResult = DialogResult.OK;
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(316, 248);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(400, 280);
            this.Controls.AddRange(new Control[] { this.listaKategorii, this.textNowaKategoria, this.cmdDodaj, this.cmdUsun, this.cmdZapisz, this.cmdAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KategorieZalacznikowWidok";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Kategorie załączników";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
