using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Dostawy;
using Alrizo.Types.Modele.Stany;

namespace Alrizo.Baza.Forms.Dostawy
{
    /// <summary>
    /// Blokady dostaw dla zlecenia: dostawy (partie) towarów ze składników zlecenia z systemu
    /// magazynowego, z informacją, czy i dla którego zlecenia są zablokowane. "Zablokuj" zakłada
    /// blokadę dostawy dla tego zlecenia, "Odblokuj" zdejmuje blokadę tego zlecenia; blokady
    /// innych zleceń zostają.
    /// </summary>
    public class DostawyTowarowView : XtraForm
    {
        private readonly XpoZlecenia zlecenie;
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdZablokuj;
        private SimpleButton cmdOdblokuj;
        private SimpleButton cmdZamknij;

        public DostawyTowarowView(XpoZlecenia argZlecenie)
        {
            zlecenie = argZlecenie;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            if (zlecenie != null)
                Text = "Blokady dostaw - zlecenie " + zlecenie.Numer;
            Odswiez();
        }

        /// <summary>Wiersze okna: dostawy towarów zlecenia z ich blokadami.</summary>
        public List<DostawyIBlokadyDTO> Dostawy { get; private set; } = new List<DostawyIBlokadyDTO>();

        /// <summary>Wczytuje dostawy towarów składników zlecenia i ich blokady.</summary>
        public void Odswiez()
        {
            Dostawy = new List<DostawyIBlokadyDTO>();
            if (zlecenie != null)
            {
                var towary = zlecenie.Skladniki.Cast<XpoZleceniaSkladniki>()
                    .Where(s => s.Towar != null && s.Towar.TowarWidok != null)
                    .Select(s => s.Towar.TowarWidok)
                    .GroupBy(t => t.TowId).Select(g => g.First())
                    .ToDictionary(t => t.TowId);
                if (towary.Count > 0)
                {
                    List<Dostawa> dostawy = Db.Mag.KonkretnyMagazyn.PobierzDostawyDlaTowarow(towary.Keys.ToArray(), null, null);
                    var idDostaw = dostawy.Select(d => d.IdDostawy).ToList();
                    var blokady = zlecenie.Session.Query<BlokadaDostawyTowaru>()
                        .Where(b => idDostaw.Contains(b.IdDostawy)).ToList();
                    Dostawy = dostawy.Select(d => new DostawyIBlokadyDTO
                    {
                        Dostawa = d,
                        Towar = towary.TryGetValue(d.IdMagazynoweTowaru, out var towar) ? towar : null,
                        Blokada = blokady.FirstOrDefault(b => b.IdDostawy == d.IdDostawy)
                    }).ToList();
                }
            }
            gridControl.DataSource = Dostawy;
            gridControl.RefreshDataSource();
        }

        private DostawyIBlokadyDTO wybrana()
        {
            return gridView.GetRow(gridView.FocusedRowHandle) as DostawyIBlokadyDTO;
        }

        private void zablokuj()
        {
            var wiersz = wybrana();
            if (wiersz == null)
                return;
            if (wiersz.Zablokowane)
            {
                MyMsgBox.Mess("Dostawa jest już zablokowana dla zlecenia " + wiersz.NrZlecenia);
                return;
            }
            var blokada = new BlokadaDostawyTowaru(zlecenie.Session)
            {
                IdDostawy = wiersz.Dostawa.IdDostawy,
                KodDostawy = wiersz.Dostawa.KodDostawy,
                ZlecenieBlokady = zlecenie
            };
            blokada.Save();
            Odswiez();
        }

        private void odblokuj()
        {
            var wiersz = wybrana();
            if (wiersz == null || !wiersz.Zablokowane)
                return;
            if (wiersz.Blokada.ZlecenieBlokady != zlecenie)
            {
                MyMsgBox.Mess("Dostawa jest zablokowana dla innego zlecenia: " + wiersz.NrZlecenia);
                return;
            }
            wiersz.Blokada.Delete();
            wiersz.Blokada.Save();
            Odswiez();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmdZablokuj = new SimpleButton();
            this.cmdOdblokuj = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(784, 300);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            przycisk(this.cmdZablokuj, "Za&blokuj", 8, (s, e) => zablokuj());
            przycisk(this.cmdOdblokuj, "&Odblokuj", 88, (s, e) => odblokuj());
            przycisk(this.cmdZamknij, "&Zamknij", 717, (s, e) => Close());
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ClientSize = new System.Drawing.Size(800, 348);
            this.Controls.AddRange(new Control[] { this.gridControl, this.cmdZablokuj, this.cmdOdblokuj, this.cmdZamknij });
            this.Name = "DostawyTowarowView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Blokady dostaw";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }

        private void przycisk(SimpleButton przycisk, string tekst, int x, EventHandler akcja)
        {
            przycisk.Text = tekst;
            przycisk.Location = new System.Drawing.Point(x, 316);
            przycisk.Size = new System.Drawing.Size(75, 23);
            przycisk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            przycisk.Click += akcja;
        }
    }
}
