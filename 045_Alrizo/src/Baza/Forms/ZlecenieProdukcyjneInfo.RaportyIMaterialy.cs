/*
 * Loads a production order's reports, performers, cost documents, operation logs, operations and
 * components into the form's grids, and handles the actions on them. Report actions can mark a
 * report invalid, which also deletes the document it points to, or correct it by editing a copy
 * and archiving the original. Material actions add, remove or replace components of type "M",
 * asking for a quantity per piece. All handlers work on the shared zlecenieProdukcyjne and _sesja
 * fields, and after each change they rebind the affected grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using AppTools;
using Alrizo.Baza.Tabele.Logowanie;
using Alrizo.Baza.Tabele.Zlecenia;
using Alrizo.Baza.Serwisy.Zlecenia;
using Alrizo.GUI.Forms;

namespace Alrizo.Baza.Forms
{
    public partial class ZlecenieProdukcyjneInfo : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Binds every grid from the current order; ZaladujKolekcje must run after
        /// zlecenieProdukcyjne and serwisLogow are set. Performers are bound as a list snapshot, so
        /// the grid shows them as they were at load time.
        /// </summary>
        private void ZaladujKolekcje()
        {
            gridRaporty.DataSource = zlecenieProdukcyjne.Raporty;
            gridRaporty.RefreshDataSource();

            gridControlWykonawcy.DataSource = zlecenieProdukcyjne.Wykonawcy.ToList();
            gridControlWykonawcy.RefreshDataSource();

            odswiezKolekcjeDokumentow();

            // Logs are read twice, for the production order and for its parent order, each by Oid
            // plus the object's full type name. The parent's entries are appended after the
            // production order's own entries in one list.
            List<LogOperacji> logi = serwisLogow.PobierzLogi(zlecenieProdukcyjne.Oid, zlecenieProdukcyjne.GetType().FullName, zlecenieProdukcyjne.Session).ToList();
            List<LogOperacji> logi2 = serwisLogow.PobierzLogi(zlecenieProdukcyjne.Zlecenie.Oid, zlecenieProdukcyjne.Zlecenie.GetType().FullName, zlecenieProdukcyjne.Session);
            logi.AddRange(logi2);
            gridControlLogiOperacji.DataSource = logi;

            gridControlOperacje.DataSource = zlecenieProdukcyjne.Operacje;

            gridControlSkladniki.DataSource = zlecenieProdukcyjne.KolekcjaSkladnikow;
        }

        private void gridRaporty_MouseDown(object sender, MouseEventArgs e)
        {
            // The hit test is computed for every button, but only a right click on a data row
            // outside the group panel opens the menu.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = gridViewRaporty.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));

            if (e.Button == MouseButtons.Right)
                if (!info.InGroupPanel && info.InDataRow)
                {

                    DevExpress.XtraGrid.Menu.GridViewMenu pm = new DevExpress.XtraGrid.Menu.GridViewMenu(gridViewRaporty);
                    // The grid's default menu items are cleared so the menu offers only the
                    // mark-as-invalid action.
                    pm.Items.Clear();
                    pm.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Oznacz jako błędny", OznaczJakoBledny));

                    pm.Show(info.HitPoint);
                }
        }

        private void OznaczJakoBledny(object sender, EventArgs e)
        {
            // Handles are taken from selected rows that hold data, so group rows are skipped.
            int[] ind = Alrizo.Baza.Helpers.WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi( gridViewRaporty);
            foreach (int i in ind)
            {
                Tabele.XpoRaporty rap = this.gridViewRaporty.GetRow(i) as Tabele.XpoRaporty;
                rap.CzyPoprawnyRaport = false;
                // The invalid flag is saved before the related document is looked up, so the
                // report stays marked even if the deletion fails.
                Serwisy.RaportySerwis.ZapiszRaport(rap);

                // The document is matched by its number against the report's Dokument value; only
                // the first match is deleted.
                Tabele.XpoDokumenty d = rap.Session.Query<Tabele.XpoDokumenty>().Where(x => x.Numer == rap.Dokument).FirstOrDefault();
                if (d != null)
                {
                    try
                    {
                        Serwisy.DokumentySerwis.UsunDokument(d, true);
                    }
                    catch (Exception err)
                    {
                        // A failed deletion shows a warning with the exception text and the loop
                        // moves on to the next selected row.
                        AppTools.MyMsgBox.Uwaga("Próba usunięcia dokumentu nie powiodła się", err.ToString());
                    }
                }

                this.xpCollectionRaporty.Reload();
            }

        }

        private void btnDrukuj_Dokumenty(object sender, EventArgs e)
        {
            // Only the focused row is printed, and a document that is already deleted is ignored.
            Tabele.XpoDokumenty dok = this.gridViewDokumentyKosztowe.GetRow(this.gridViewDokumentyKosztowe.FocusedRowHandle) as Tabele.XpoDokumenty;
            if (dok != null && dok.IsDeleted == false)
                Alrizo.Baza.Db.Mag.KonkretnyMagazyn.WyswietlDokumentDoWydruku(dok.DokId);
        }

        private void simpleButtonKartoteka_Click(object sender, EventArgs e)
        {
            Alrizo.GUI.Forms.EditTowar.WyswietlEditTowar(zlecenieProdukcyjne.Produkt, true, this);
        }

        private void simpleButtonPoprawRaport_Click(object sender, EventArgs e)
        {
            Alrizo.Baza.Tabele.XpoRaporty rap = gridViewRaporty.GetRow(gridViewRaporty.FocusedRowHandle) as Tabele.XpoRaporty;
            // Only a report still marked valid can be corrected, so an archived or invalid one
            // cannot be corrected twice.
            if (rap != null && rap.CzyPoprawnyRaport)
            {
                Alrizo.Baza.Tabele.XpoRaporty a = Serwisy.RaportySerwis.UtworzRaport(rap.Session);
                rap.KopiujRaport(a);
                Alrizo.EditRapPrac r = new Alrizo.EditRapPrac(a, false, false, null);
                if (r.ShowDialog(this) == DialogResult.OK)
                {
                    // The new report is linked to the original only after the dialog is confirmed,
                    // and it is saved before the original is flagged invalid and archived.
                    a.RaportBazowy = rap;
                    a.DaneAudytowe = Tabele.Audit.AuditData.GetAuditaData();
                    Serwisy.RaportySerwis.ZapiszRaport(a);
                    rap.CzyPoprawnyRaport = false;
                    rap.Archiwalny = true;
                    Serwisy.RaportySerwis.ZapiszRaport(rap);
                    // The order's report collection is reloaded so that the archived original and
                    // the new copy both appear in the grid.
                    this.zlecenieProdukcyjne.Raporty.Reload();
                    this.gridRaporty.DataSource = zlecenieProdukcyjne.Raporty;
                    this.gridRaporty.RefreshDataSource();
                }
                else
                {
                    // On cancel the copy is marked deleted and saved, so it does not remain in the
                    // session.
                    a.Delete();
                    Serwisy.RaportySerwis.ZapiszRaport(a);
                }
            }
        }

        private void simpleButtonDodajMaterial_Click(object sender, EventArgs e)
        {
            WybSkladnik uzs = new WybSkladnik("M", _sesja);
            if (uzs.ShowDialog(this) == DialogResult.OK)
            {
                Tabele.XpoTowary skl = uzs.WybranySkladnik;
                // The picker is opened for type "M", but the chosen item is checked again before
                // it is used.
                if (skl.TypSkladnika != "M")
                {
                    MyMsgBox.Mess("To nie jest materiał");
                    return;
                }

                PoprawIloscView pil = new PoprawIloscView();
                pil.Text = "Podaj ilość per sztukę";
                if (pil.ShowDialog(this) == DialogResult.OK)
                {
                    decimal ilosc = pil.Ilosc;
                    // A quantity of zero or less adds nothing, but the grid is still refreshed.
                    if (ilosc > 0)
                    {
                        SkladnikiZleceniaSerwis.DodajMaterialDoZlecenia(zlecenieProdukcyjne, skl, ilosc);
                    }
                    odswiezKolekcjeSkladnikow();
                }
            }
        }

        private void simpleButtonUsunMaterial_Click(object sender, EventArgs e)
        {
            Tabele.XpoZleceniaSkladniki skl = gridViewSkladniki.GetRow(gridViewSkladniki.FocusedRowHandle) as Tabele.XpoZleceniaSkladniki;
            if (skl != null)
                if (skl.Towar.TypSkladnika == "M")
                {
                    SkladnikiZleceniaSerwis.UsunMaterialZeZlecenia(skl);
                    odswiezKolekcjeSkladnikow();
                }
                else
                    MyMsgBox.Mess("To nie jest materiał");
        }

        private void simpleButtonZamienMaterial_Click(object sender, EventArgs e)
        {
            // The component to replace is the focused one, and it must also be a material.
            Tabele.XpoZleceniaSkladniki skl = gridViewSkladniki.GetRow(gridViewSkladniki.FocusedRowHandle) as Tabele.XpoZleceniaSkladniki;
            if (skl != null)
            {
                if (skl.Towar.TypSkladnika != "M")
                {
                    MyMsgBox.Mess("To nie jest materiał");
                    return;
                }

                WybSkladnik uzs = new WybSkladnik("M", _sesja);
                if (uzs.ShowDialog(this) == DialogResult.OK)
                {
                    Tabele.XpoTowary nowySkl = uzs.WybranySkladnik;
                    if (nowySkl.TypSkladnika != "M")
                    {
                        MyMsgBox.Mess("To nie jest materiał");
                        return;
                    }

                    PoprawIloscView pil = new PoprawIloscView();
                    pil.Text = "Podaj ilość per sztukę";
                    if (pil.ShowDialog(this) == DialogResult.OK)
                    {
                        decimal ilosc = pil.Ilosc;
                        if (ilosc > 0)
                        {
                            // The new material is added before the old one is removed. Cancelling
                            // a dialog or entering a quantity that is not positive leaves the old
                            // component in place.
                            SkladnikiZleceniaSerwis.DodajMaterialDoZlecenia(zlecenieProdukcyjne, nowySkl, ilosc);
                            SkladnikiZleceniaSerwis.UsunMaterialZeZlecenia(skl);

                            odswiezKolekcjeSkladnikow();
                        }
                    }
                }
            }
            else
                MyMsgBox.Mess("Proszę wskazać pozycję");
        }

        private void odswiezKolekcjeSkladnikow()
        {
            // The grid is rebound to the order's component collection so that added or removed
            // materials appear.
            gridControlSkladniki.DataSource = zlecenieProdukcyjne.KolekcjaSkladnikow;
        }
        private void odswiezKolekcjeDokumentow()
        {
            // When unchecked, only documents from the order's own collection that are not deleted
            // are shown.
            if (!checkEditPokazArchiwalneDokumenty.Checked)
            {
                gridControlDokumentyKosztowe.DataSource = zlecenieProdukcyjne.Dokumenty.Cast<Tabele.XpoDokumenty>().Where(d => !d.IsDeleted);
            }
            else
            {
                // When checked, the session is queried including soft-deleted records, limited to
                // this order and to documents that have a number.
                gridControlDokumentyKosztowe.DataSource = _sesja.Query<Tabele.XpoDokumenty>().WithDeleted().Where(dok => dok.ZlecProd == zlecenieProdukcyjne && !string.IsNullOrEmpty(dok.Numer));
            }
            gridControlDokumentyKosztowe.RefreshDataSource();
        }

        private void checkEditPokazArchiwalneDokumenty_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the checkbox rebuilds the document grid with or without deleted documents.
            odswiezKolekcjeDokumentow();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit dispose, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
