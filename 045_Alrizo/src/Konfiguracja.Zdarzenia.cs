/*
 * Event handlers for a ribbon configuration form. They check that document-type codes are at most
 * three characters and turn the save button off and on to match. They also enable or disable
 * dependent controls from check boxes and radio groups. A comma-separated list of warehouse IDs is
 * turned into a checked list and read back from it. Other handlers ask before changing the order
 * number length, reset warehouse assignments through XPO cursors, open helper dialogs on fresh
 * sessions and save the advanced warehouse settings as JSON.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace Alrizo
{
    public partial class Konfiguracja : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Form

        #region Events
        /// <summary>
        /// Runs only after the matching Validating handler did not cancel. It clears the error on
        /// textBoxRpDokument and turns saving back on after an earlier rejection.
        /// </summary>
        private void textBoxTypDokumentuRezerwacji_Validated(object sender, System.EventArgs e)
        {
            errorProvider1.SetError(textBoxRpDokument, "");

            barButtonItemZapisz.Enabled = true;
        }

        private void textBoxTypDokumentuRezerwacji_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // More than three characters fails: "ABCD" (4) is rejected, while "ABC" or an empty
            // box passes. Cancel keeps focus in the box, and the save button stays off until a
            // later Validated turns it back on.
            if(textBoxRpDokument.Text.Length > 3)
            {
                errorProvider1.SetError(textBoxRpDokument, "Co najwyżej 3 znaki!!!");
                e.Cancel = true;
                textBoxRpDokument.Select();
                barButtonItemZapisz.Enabled = false;
            }
        }

        private void radioTypStawki_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            setStawkaEnabled();
            
        }

        private void setStawkaEnabled()
        {
            // Index 0, or -1 when nothing is selected, means no hourly rate. In that case the rate
            // is reset to 0.00m before the editor is disabled, so a disabled field never keeps an
            // old rate.
            if(radioTypStawki.SelectedIndex > 0)
            {
                textStawkaZaGodzine.Enabled = true;
            }
            else
            {
                textStawkaZaGodzine.EditValue = 0.00m;
                textStawkaZaGodzine.Enabled = false;
            }
        }

        /// <summary>
        /// Each document code box is editable only while its check box is ticked. Each check box is
        /// editable only when the matching Jest flag on Mag allows that document type.
        /// </summary>
        private void checkCzywystawiac()
        {
            textBoxPwDokument.Enabled = checkPw.Checked;
            textBoxRwDokument.Enabled = checkRw.Checked;
            textBoxRpDokument.Enabled = checkRp.Checked;
            textBoxWZDokument.Enabled = checkWZ.Checked;
            
            checkPw.Enabled= Alrizo.Baza.Db.Mag.JestPw;
            checkRw.Enabled = Alrizo.Baza.Db.Mag.JestRw;
            checkRp.Enabled = Alrizo.Baza.Db.Mag.JestRp;
            checkWZ.Enabled = Alrizo.Baza.Db.Mag.JestWz;
            
        }

        /// <summary>
        /// Shared by the document check boxes, so any tick change updates every box and flag
        /// together.
        /// </summary>
        private void check_CheckStateChanged(object sender, System.EventArgs e)
        {
            checkCzywystawiac();
        }
        #endregion

        #region HandlingXtraFormWParent

        private void Form_Activated(object sender, System.EventArgs e)
        {
            // Marks this form as the application's current form each time it gains focus.
            App.CurrentForm = this;
        }
        #endregion

        #region Validation

        private void textBoxWZDokument_Validated(object sender, System.EventArgs e)
        {
            errorProvider1.SetError(textBoxWZDokument, "");

            barButtonItemZapisz.Enabled = true;
        }

        private void textBoxWZDokument_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (textBoxWZDokument.Text.Length > 3)
            {
                errorProvider1.SetError(textBoxWZDokument, "Co najwyżej 3 znaki!!!");
                e.Cancel = true;
                textBoxWZDokument.Select();
                barButtonItemZapisz.Enabled = false;
            }
        }
        #endregion


        #endregion

        private void tabPageDokumenty_Click(object sender, EventArgs e)
        {
        }

        private void cmdClearZlec_Click(object sender, EventArgs e)
        {
            // Continues only when NieTak returns true for the question that names the current
            // Mag.Operator.
            if(!AppTools.MyMsgBox.NieTak("Czy na pewno chcesz usunąć ustawienia ekranu zleceń dla operatora "+Alrizo.Baza.Db.Mag.Operator+" ?"))
            {
                return;
            }
            Alrizo.Baza.Tabele.XpoOperator oper = Alrizo.Baza.Tabele.XpoOperator.CurrentOperator();
            // If no current operator can be found, a message is shown and nothing is cleared.
            if(null== oper)
            {
                AppTools.MyMsgBox.Mess("Bład ustalenie aktualnego operatora");
                return;
            }
            oper.ClearZlec();
        }

        private void label36_Click(object sender, EventArgs e)
        {

        }

        private void setKontrolaOperacji()
        {
            // Index 1 forces checkOper on and locks it. Any other index unlocks it but leaves its
            // checked state as it was.
            if (wybCenyProduktu.SelectedIndex == 1)
            {
                checkOper.Checked = true;
                checkOper.Properties.ReadOnly = true;
            }
            else
            {
                checkOper.Properties.ReadOnly = false;
            }
        }
        private void wybCenyProduktu_SelectedIndexChanged(object sender, EventArgs e)
        {
            setKontrolaOperacji();
        }

        private void buttonEditWdrLogo_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Opens the dialog on the current path. On any result other than OK the editor keeps
            // its old value.
            openFileLogo.FileName = buttonEditWdrLogo.Text;
            if(DialogResult.OK== openFileLogo.ShowDialog(this))
            {
                buttonEditWdrLogo.EditValue = openFileLogo.FileName;
            }
        }

        /// <summary>
        /// argChecked holds warehouse IDs separated by commas, for example "2,5". A warehouse is
        /// checked only when its ID text exactly matches one of the pieces, so " 5" with a space
        /// does not match 5. magTable is kept in a field and replaced on every call.
        /// </summary>
        private void initBilansListaMag(string argChecked)
        {
            Alrizo.Baza.Db.Mag.FillMagazyny();

            magTable = new System.Data.DataTable("Magazyny");
            magTable.Columns.Add(new System.Data.DataColumn("Nazwa", typeof(string)));
            magTable.Columns.Add(new System.Data.DataColumn("Id", typeof(int)));
            magTable.Columns.Add(new System.Data.DataColumn("Check", typeof(bool)));
            string[] magSplited = argChecked.Split(new char[] { (char)',' });
            int i = 0;
            System.Collections.ArrayList aChecked= new System.Collections.ArrayList();
            
            checkedListBilansMag.DataSource = magTable;
            checkedListBilansMag.DisplayMember = "Nazwa";
            checkedListBilansMag.ValueMember = "Id";

            foreach(Alrizo.Types.DatasetMagazyn.MagazynyRow m in Alrizo.Baza.Db.Mag.DsMagazyn.Magazyny)
            {
                // Rows are added in the same order as Mag.DsMagazyn.Magazyny, so counter i matches
                // each item's position in the list.
                magTable.Rows.Add(new object[] { (m.Symbol + "(" + m.Nazwa + ")"), m.ID, false });
                if (Array.IndexOf(magSplited, m.ID.ToString()) >= 0)
                {
                    aChecked.Add(i);
                }
                i++;
            }
            // Check marks are applied only after every row exists, using the positions saved in
            // the loop. The "Check" column stays false and is not used for this.
            foreach (int idx in aChecked)
            {
                checkedListBilansMag.SetItemChecked(idx, true);
            }
            
        }

        /// <summary>
        /// Does the reverse of initBilansListaMag. It joins the Id of each checked row with commas:
        /// checked IDs 2 and 5 give "2,5", and no checked rows give "".
        /// </summary>
        private string getBilansListaMag()
        {
            string cz = "";
            bool pierwszy = true;
            foreach (var m in checkedListBilansMag.CheckedItems)
            {
                System.Data.DataRowView mV = m as System.Data.DataRowView;
                // The pierwszy flag puts a comma before every ID except the first, so the string
                // never starts with a comma.
                if (pierwszy)
                {
                    pierwszy = false;
                }
                else
                {
                    cz += ",";
                }
                cz += mV["Id"].ToString();
            }
            return cz;
        }

        #region Edyty

        private void spinEditDlugoscNumeruZlecenia_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // A prompt appears only when the new value differs from the stored global length. If 6
            // is stored, entering 6 passes quietly, while 7 asks for confirmation and "no" cancels
            // the edit.
            if (int.Parse(e.NewValue.ToString()) != Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig().DlugoscNumeruZlecenia)
            {
                if (AppTools.MyMsgBox.NieTak("Zmiana długości numeru spowoduje modyfikację numerów wszystkich zleceń.\nCzy jesteś pewien, że chcesz to wykonać ?"))
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region Methods Button prezentacje
        private void cmdDrukKk_Click(object sender, EventArgs e)
        {
            // Each of the four command texts gets the "#cmd#" prefix, so "START" becomes
            // "#cmd#START". The report is disposed once its modal preview closes.
            string cmd = "#cmd#";
            KartaKodow k = new KartaKodow(cmd + textCmdKkRapStart.Text, cmd + textCmdKkRapStop.Text, cmd + textCmdKkOperStart.Text, cmd + textCmdKkOperStop.Text);

            DevExpress.XtraReports.UI.XtraReportPreviewExtensions.ShowPreviewDialog(k);
            k.Dispose();
        }



        #endregion

        private void spinEdit1_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void simpleButtonPrzywrocUstawieniaMagazynow_Click(object sender, EventArgs e)
        {
            // Resets every product that is not marked deleted to warehouse 0. Then it sets each
            // order item in an order whose Status is neither "Z" nor "W" (the two conditions are
            // combined with And) to its product's warehouse, and clears its IdMagazynuPw.
            if (AppTools.MyMsgBox.NieTak("Czy chcesz przywrócić domyślne ustawienia magazynów?"))
            {
                AppTools.MyMsgBox.Wait("Trwa przywracanie domyślnych ustawień magazynów...");
                var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje();
                var curTow = new DevExpress.Xpo.XPCursor(sesja, typeof(Alrizo.Baza.Tabele.XpoTowary));
                // Products are reset first, in the same session, so the second loop copies the new
                // value. An item whose product was reset gets 0, and an item of a deleted product
                // gets that product's unchanged MagazynId.
                foreach (Alrizo.Baza.Tabele.XpoTowary t in curTow)
                {
                    if (!t.Usuniety)
                    {
                        t.MagazynId = 0;
                        t.Save();
                    }
                }

                var curTowZlec = new DevExpress.Xpo.XPCursor(sesja, typeof(Alrizo.Baza.Tabele.TowarZlecenia)
                    , new DevExpress.Data.Filtering.GroupOperator(
                      new DevExpress.Data.Filtering.BinaryOperator("Zlecenie.Status", "Z", DevExpress.Data.Filtering.BinaryOperatorType.NotEqual)
                    , new DevExpress.Data.Filtering.BinaryOperator("Zlecenie.Status", "W", DevExpress.Data.Filtering.BinaryOperatorType.NotEqual)));
                foreach (Alrizo.Baza.Tabele.TowarZlecenia tz in curTowZlec)
                {
                    tz.IdMagazynu = tz.Towar.MagazynId;
                    tz.IdMagazynuPw = null;
                    tz.Save();
                }


                // Calling Wait with no text closes the wait message shown before the loops.
                AppTools.MyMsgBox.Wait();
            }
        }

        private void checkEditNowySposobRealizacjiZlecen_EditValueChanged(object sender, EventArgs e)
        {
            // The two reporting permissions can be changed only in the new order processing mode.
            // Unticking the mode disables them but leaves their values as they are.
            if(checkEditNowySposobRealizacjiZlecen.Checked)
            {
                checkEditRaportowanieZezwalacNaEdycjeBrakow.Enabled = true;
                checkEditRaportowanieZezwalacNaEdycjeOdpadow.Enabled = true;
            }
            else
            {
                checkEditRaportowanieZezwalacNaEdycjeBrakow.Enabled = false;
                checkEditRaportowanieZezwalacNaEdycjeOdpadow.Enabled = false;
            }
        }

        private void barButtonItemDodatkowePola_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each dialog gets its own new session, which is disposed when the modal dialog
            // closes.
            using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var widok = new Alrizo.Baza.Alrizo2.Widoki.ListaPolDodatkowychView(sesja);
                widok.ShowDialog(this);
            }
        }

        private void checkEditCzyUdostepniacEksportDoBazy_CheckedChanged(object sender, EventArgs e)
        {
            // Writes straight into the global configuration object as soon as the box changes,
            // without waiting for the save button.
            Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig().CzyUdostepniacEksportDanychZapotrzebowaniaDoBazyDanych = checkEditCzyUdostepniacEksportDoBazy.Checked;
        }

        private void barButtonItemDodatkowePolaStandardowe_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var widok = new Alrizo.Baza.Alrizo2.Widoki.ListaPolDodatkowychStandardowychView(sesja);
                widok.ShowDialog(this);
            }
        }

        private void simpleButtonZalacznikiZasobySieciowe_Click(object sender, EventArgs e)
        {
            using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var widok = new Alrizo.GUI.Forms.Konfiguracje.ZasobySiecioweWidok(sesja);
                widok.ShowDialog(this);
            }
        }

        private void gridLookUpMagazynDlaZD_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only a button tagged "ClearMagazyn" clears the selection. Buttons without a tag, or
            // with a different one, fall through because of the null-conditional checks.
            if (e.Button?.Tag?.ToString() == "ClearMagazyn")
            {
                gridLookUpMagazynDlaZD.EditValue = null;
            }
            
        }

        private void radioGroupTypKalendarzaTygodniowego_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void simpleButtonMagazynTechnicznaKonfiguracja_Click(object sender, EventArgs e)
        {
            // The editor receives KonkretnyMagazyn's Konfiguracja object, and that same object is
            // serialized after OK. Any other result skips saving.
            var edytor = new Alrizo.Pririlia.Narzedzia.EdytorUstawienZawansowany(Alrizo.Baza.Db.Mag.KonkretnyMagazyn.Konfiguracja);
            if (edytor.ShowDialog(this) == DialogResult.OK)
            {
                //Zapis!!!
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    // Saves the settings as JSON under the name "MagazynKonfiguracja" in a new
                    // session that is disposed right after saving.
                    Alrizo.Baza.Serwisy.Konfiguracje.KonfiguracjaSerwis.ZseralizujJsonKonfiguracjeIZapisz
                        <Alrizo.Types.Modele.Magazyn.MagazynKonfiguracja>(Alrizo.Baza.Db.Mag.KonkretnyMagazyn.Konfiguracja, "MagazynKonfiguracja", sesja);
                }
            }
        }
    }
}
