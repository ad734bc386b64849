using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms;

namespace Alrizo
{
    /// <summary>
    /// Wydruk zaawansowany wybranych zleceń: jedno okno z wydrukami, które lista zleceń daje osobno -
    /// karty zleceń, karty specyfikacji (wybrane lub wszystkie) i karty montażowe podzleceń w toku.
    /// Zlecenia należą do sesji podanej przez listę zleceń.
    /// </summary>
    public class WydrukZaawansowany : XtraForm
    {
        private readonly List<XpoZlecenia> zlecenia;
        private readonly Session sesja;
        private RadioGroup rodzajWydruku;
        private SimpleButton cmdDrukuj;
        private SimpleButton cmdZamknij;

        public WydrukZaawansowany(List<XpoZlecenia> argZlecenia, Session argSesja)
        {
            zlecenia = argZlecenia ?? new List<XpoZlecenia>();
            sesja = argSesja;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Text = "Wydruk zaawansowany (" + zlecenia.Count + " zleceń)";
        }

        private void drukuj()
        {
            if (zlecenia.Count == 0)
            {
                MyMsgBox.Mess("Nie wybrano żadnego zlecenia");
                return;
            }
            switch (Convert.ToInt32(rodzajWydruku.EditValue))
            {
                case 0:
                    var rap = new RapDruk();
                    foreach (var zlecenie in zlecenia)
                        rap.Karta_Zlecenia(zlecenie);
                    break;
                case 1:
                case 2:
                    using (var wydruk = new WydrukKartSpec(zlecenia))
                        wydruk.Wykonaj(Convert.ToInt32(rodzajWydruku.EditValue) == 2);
                    break;
                default:
                    var podzlecenia = zlecenia.SelectMany(z => z.ZlecProd.Cast<XpoZleceniaProdukcyjne>())
                        .Where(zp => !zp.ZlecenieKl && !zp.ZlecenieWysylki && zp.StanZlecenia != "Z").ToList();
                    EditRealizacja.WydrukZlecenProdukcyjnych(podzlecenia);
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.rodzajWydruku = new RadioGroup();
            this.cmdDrukuj = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.rodzajWydruku.Location = new System.Drawing.Point(8, 8);
            this.rodzajWydruku.Size = new System.Drawing.Size(324, 110);
            this.rodzajWydruku.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(0, "Karty zleceń"),
                new RadioGroupItem(1, "Karty specyfikacji wybranych zleceń"),
                new RadioGroupItem(2, "Wszystkie karty specyfikacji"),
                new RadioGroupItem(3, "Karty montażowe podzleceń w toku") });
            this.rodzajWydruku.EditValue = 0;
            this.cmdDrukuj.Text = "&Drukuj";
            this.cmdDrukuj.Location = new System.Drawing.Point(176, 126);
            this.cmdDrukuj.Size = new System.Drawing.Size(75, 23);
            this.cmdDrukuj.Click += (s, e) => drukuj();
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(257, 126);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Click += (s, e) => Close();
            this.ClientSize = new System.Drawing.Size(340, 158);
            this.Controls.AddRange(new Control[] { this.rodzajWydruku, this.cmdDrukuj, this.cmdZamknij });
            this.Name = "WydrukZaawansowany";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
