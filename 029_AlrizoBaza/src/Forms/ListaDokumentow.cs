/*
 * Shows a read-only grid of documents bound to the designer's "Dokumenty" table, which callers
 * fill row by row through AddDok. Each row's Nr is an index shared by the ListaPodDok and ListaSur
 * lists that callers set, so the focused row can open its source documents or its raw materials.
 * Source documents open in a new instance of this same form in sub-document mode, where the
 * drill-down, print and export buttons are hidden. The grid can also be exported to XLSX or shown
 * as a landscape print preview.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Xpo;
using Alrizo.Baza.Tabele;
using AppTools;
using DevExpress.XtraPrinting;

namespace Alrizo.Baza.Forms
{
    public partial class ListaDokumentow : DevExpress.XtraEditors.XtraForm
    {
        public List<List<XpoDokumenty>> ListaPodDok
        {
            get
            {
                return listaPodDok;
            }
            set
            {
                listaPodDok = value;
            }
        }

        public List<Hashtable> ListaSur
        {
            get
            {
                return listaSur;
            }
            set
            {
                listaSur = value;
            }
        }

        List<List<XpoDokumenty>> listaPodDok = new List<List<XpoDokumenty>>();
        List<Hashtable> listaSur = new List<Hashtable>();
        bool czyPodDok;
        /// <summary>
        /// InitializeComponent runs before AutoScaleMode is reassigned, so Dpi scaling replaces the
        /// designer's Font setting.
        /// </summary>
        public ListaDokumentow(string argtekst, bool argCzyPodDok)
        {
            czyPodDok = argCzyPodDok;
            InitializeComponent();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Text = argtekst;
            // Hiding the drill-down buttons stops a sub-document list from opening further levels.
            if (czyPodDok)
            {
                cmdDokumenty.Visible = false;
                cmdSur.Visible = false;
                cmdPrint.Visible = false;
                cmdEksport.Visible = false;
            }
        }

        private void ListaDokumentow_Load(object sender, EventArgs e)
        {
            MyMsgBox.Wait();
        }

        private void ListaDokumentow_Activated(object sender, EventArgs e)
        {
            // Records this form in Db.CurrentForm on every activation, including when focus
            // returns from a child dialog.
            Db.CurrentForm = this;
        }
        /// <summary>
        /// The Nr column has a unique constraint, so adding a second row with the same argNr makes
        /// Rows.Add throw. argNr should be the position of this document's entries in ListaPodDok
        /// and ListaSur.
        /// </summary>
        public void AddDok(XpoDokumenty argDok,int argNr)
        {
            DataRow dr = dataTableDokumenty.NewRow();
            dr[dscolId] = argDok.DokId;
            dr[dscolNr] = argNr;
            dr[dscolKod] = argDok.ZlecProd.Produkt.Kod;
            dr[dscolNazwa] = argDok.ZlecProd.Produkt.Nazwa;
            dr[dscolNrZlec] = argDok.ZlecProd.PelnyNumer;
            dr[dscolNrDoc] = argDok.Numer;
            dr[dscolDataDoc] = argDok.Data;
            dr[dscolIlosc] = argDok.Ilosc;
            dataTableDokumenty.Rows.Add(dr);
        }

        private void cmdEsc_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdEksport_Click(object sender, EventArgs e)
        {
            if (saveFileExcel.ShowDialog(this) != DialogResult.OK) return;
            string filename = saveFileExcel.FileName;
            if (filename != "")
            {
                gridControl.ExportToXlsx ( filename);
                // Opens the new file with whatever program the system associates with .xlsx.
                System.Diagnostics.Process.Start(filename);
            }
        }

        private void cmdPrint_Click(object sender, EventArgs e)
        {
            // Builds a fresh printing system and link on each click, so each preview reflects the
            // grid's current rows and layout.
            PrintingSystem printingSystem1 = new PrintingSystem();
            PrintableComponentLink link1 = new PrintableComponentLink(printingSystem1);
            link1.Component = gridControl;
            link1.Landscape = true;
            PageHeaderFooter pageHeaderFooter = new PageHeaderFooter();
            pageHeaderFooter.Header.Content.Add(""); // empty string goes to the left cell
            pageHeaderFooter.Header.Content.Add("Terminowość realizacji"); // this string goes to the center cell
            pageHeaderFooter.Header.Font = new Font(Font.FontFamily, 16, FontStyle.Bold);
            link1.PageHeaderFooter = pageHeaderFooter;
            link1.ShowPreviewDialog(this);
        }

        private void cmdSur_Click(object sender, EventArgs e)
        {
            DataRowView drv = (DataRowView)gridView.GetFocusedRow();
            if (drv == null) return;
            int nrwaga = (int)drv["Nr"];
            Hashtable listasur;
            // The raw materials come from the table in ListaSur at the focused row's Nr; an index
            // with no entry is treated as having no raw materials.
            listasur = nrwaga >= 0 && nrwaga < listaSur.Count ? listaSur[nrwaga] : null;
            if (listasur == null || listasur.Count == 0)
            {
                MyMsgBox.Mess("Brak surowców");
                return;
            }
            using (UnitOfWork uow = new UnitOfWork())
            {
                MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
                var skladniki = new List<Alrizo.Types.SkladnikZlecenia>();
                // Keys are cast to int ids of XpoTowary and values to decimal quantities. Ids with
                // no matching object in this unit of work are skipped.
                foreach (int zlecid in listasur.Keys)
                {
                    XpoTowary surowiec = uow.GetObjectByKey<XpoTowary>(zlecid);
                    if (surowiec != null) skladniki.Add(new Alrizo.Types.SkladnikZlecenia(surowiec) { Ilosc = (decimal)listasur[zlecid] });
                }
                // The dialog receives the unit of work and is shown inside the using block, so the
                // loaded objects stay attached until it closes.
                ListaSurowcow lista = new ListaSurowcow(skladniki, null, uow);
                lista.ShowDialog(this);
                MyMsgBox.Wait();
            }

        }

        private void cmdDokumenty_Click(object sender, EventArgs e)
        {
            DataRowView drv = (DataRowView)gridView.GetFocusedRow();
            if (drv == null) return;
            int nrwaga = (int)drv["Nr"];
            string numerDoc = (string)drv["NumerDoc"];

            List<XpoDokumenty> listadok;
            // Nr is used directly as an index here, so ListaPodDok must hold an entry for every Nr
            // added to the grid.
            listadok = listaPodDok[nrwaga];
            if (listadok == null || listadok.Count == 0) 
            { 
                MyMsgBox.Mess("Brak dokumentów");
                return; 
            }
            using (UnitOfWork uow = new UnitOfWork())
            {
                MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
                ListaDokumentow lista = new ListaDokumentow("Dokumenty tworzące " + numerDoc, true);
                // Each child row gets its list position q as Nr, so three documents get Nr 0, 1
                // and 2, which keeps the unique Nr constraint satisfied.
                for (int q=0;q<listadok.Count;q++)
                {
                    XpoDokumenty x = listadok[q];
                    lista.AddDok(x, q);
                }
                lista.ShowDialog(this);
            }
        }
    }
}
