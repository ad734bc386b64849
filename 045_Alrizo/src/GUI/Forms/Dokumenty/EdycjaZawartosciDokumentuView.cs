using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Types;

namespace Alrizo.GUI.Forms.Dokumenty
{
    /// <summary>
    /// Edycja pozycji dokumentu (np. braków lub odpadów raportu produkcji przyjmowanych na
    /// magazyn): zmiana ilości i usuwanie pozycji na kopii listy. Po OK ZawartoscDokumentu zawiera
    /// pozycje z ilością większą od zera, każda na podanym magazynie.
    /// </summary>
    public class EdycjaZawartosciDokumentuView : XtraForm
    {
        private readonly int idMagazynu;
        private readonly List<ZawDokumentu> pozycje;
        private GridControl gridControl;
        private GridView gridView;
        private SpinEdit spinIlosc;
        private SimpleButton cmdZmien;
        private SimpleButton cmdUsun;
        private SimpleButton cmdOK;
        private SimpleButton cmdAnuluj;

        public EdycjaZawartosciDokumentuView(List<ZawDokumentu> argPozycje, int argIdMagazynu)
        {
            idMagazynu = argIdMagazynu;
            pozycje = (argPozycje ?? new List<ZawDokumentu>()).Select(p => new ZawDokumentu(p)).ToList();
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            odswiez();
        }

        /// <summary>Pozycje dokumentu po edycji (ustawione przy OK).</summary>
        public List<ZawDokumentu> ZawartoscDokumentu { get; private set; }

        private void odswiez()
        {
            gridControl.DataSource = pozycje.ToList();
            gridControl.RefreshDataSource();
        }

        private ZawDokumentu wybrana()
        {
            return gridView.GetRow(gridView.FocusedRowHandle) as ZawDokumentu;
        }

        private void zmien()
        {
            var pozycja = wybrana();
            if (pozycja == null)
                return;
            if (spinIlosc.Value < 0)
            {
                MyMsgBox.Mess("Ilość nie może być ujemna");
                return;
            }
            pozycja.Ilosc = spinIlosc.Value;
            odswiez();
        }

        private void usun()
        {
            var pozycja = wybrana();
            if (pozycja == null)
                return;
            pozycje.Remove(pozycja);
            odswiez();
        }

        private void ok()
        {
            ZawartoscDokumentu = pozycje.Where(p => p.Ilosc > 0).ToList();
            foreach (var pozycja in ZawartoscDokumentu)
                pozycja.IdMagazynu = idMagazynu;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.spinIlosc = new SpinEdit();
            this.cmdZmien = new SimpleButton();
            this.cmdUsun = new SimpleButton();
            this.cmdOK = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(584, 270);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.FocusedRowChanged += (s, e) => { var p = wybrana(); if (p != null) spinIlosc.Value = p.Ilosc; };
            this.spinIlosc.Location = new System.Drawing.Point(8, 287);
            this.spinIlosc.Size = new System.Drawing.Size(100, 20);
            this.spinIlosc.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.spinIlosc.Properties.MaxValue = 1000000000m;
            przycisk(this.cmdZmien, "&Zmień ilość", 116, (s, e) => zmien());
            przycisk(this.cmdUsun, "&Usuń", 196, (s, e) => usun());
            przycisk(this.cmdOK, "&OK", 436, (s, e) => ok());
            przycisk(this.cmdAnuluj, "&Anuluj", 517, (s, e) => Close());
            this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(600, 318);
            this.Controls.AddRange(new Control[] { this.gridControl, this.spinIlosc, this.cmdZmien, this.cmdUsun, this.cmdOK, this.cmdAnuluj });
            this.Name = "EdycjaZawartosciDokumentuView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Pozycje dokumentu";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }

        private void przycisk(SimpleButton przycisk, string tekst, int x, EventHandler akcja)
        {
            przycisk.Text = tekst;
            przycisk.Location = new System.Drawing.Point(x, 285);
            przycisk.Size = new System.Drawing.Size(75, 23);
            przycisk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            przycisk.Click += akcja;
        }
    }
}
