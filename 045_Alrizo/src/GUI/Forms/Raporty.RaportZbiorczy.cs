/*
 * Part of the Raporty form that writes a batch report for every order held in zlecenia, finishing
 * each order's remaining quantity in one go. zapiszRaporty runs a validation pass over all orders
 * and then a writing pass. The writing pass calls realizuj for each order, prints labels and saves
 * the documents; on any exception it rolls back through DelLastDocs and Reload and stops. The rest
 * of the file binds the XPO collections to the shared _sesja, handles the order-number field and
 * keeps the PW/RW override checkboxes in step with the master override.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Alrizo.GUI;
using DevExpress.XtraLayout;
using Alrizo.Baza;
using DevExpress.Xpo;
using DevExpress.XtraLayout.Utils;
using Alrizo.UI;

using Alrizo.Tools;
using System.Data.SqlClient;
using Alrizo.Core.Helpers;

namespace Alrizo
{
    using Alrizo.Baza.Tabele;
    using Alrizo.Types;

    public partial class Raporty : XtraForm
    {
        /// <summary>
        /// Validation of every order comes before any writing, so a failed check stops the batch
        /// before any report is written. The first pass can still call PutRw for orders it checks.
        /// </summary>
        private void zapiszRaporty()
        {
            // With no orders loaded, the form is only reset and nothing is saved.
            if (zlecenia.Count == 0)
            {
                ClearFields();
                this.textEditZlecNr.Focus();
                return;
            }
            // The confirmation appears only when the configuration flag is on; answering no leaves
            // everything untouched.
            if (konfig.wyswietlajKomPotwierdzeniaWykonaniaZlecenia && !AppTools.MyMsgBox.NieTak("Czy jesteś pewien, że chcesz wykonać raport zbiorczy ?"))
            {
                this.textEditZlecNr.Focus();
                return;
            }
            var iloscDoRaportow = 0.0m;
            for (int i = 0; i < zlecenia.Count; i++)
            {
                zlecProd = zlecenia[i];

                // The remaining quantity is the order quantity minus done and rejected, for
                // example 100 - 60 - 5 = 35.
                iloscDoRaportow = zlecProd.Ilosc - zlecProd.IloscWykonana - zlecProd.IloscBrakow;
                zlecProd = zlecenia[i];
                sposobZakoncz = zlecProd.Wydzial.SposobZakon;
                // On a failed check it assigns a fresh Sguid, calls PutRw with the document
                // checkbox and checks again. A second failure aborts the whole batch.
                if (zlecProd.SprawdzKompletnoscWydanSurowcowDlaZlecenia(iloscDoRaportow) is false)
                {
                    AppTools.MyMsgBox.Wait("Proszę czekać... Wydaję brakujące składniki");
                    zlecProd.Sguid = Guid.NewGuid();
                    zlecProd.PutRw(chkEditDok.Checked);
                    AppTools.MyMsgBox.Wait();
                    if (zlecProd.SprawdzKompletnoscWydanSurowcowDlaZlecenia(iloscDoRaportow) is false)
                    {
                        AppTools.MyMsgBox.Mess("Zlecenie " + zlecProd.PelnyNumer + " nie ma wystarczającej ilości wydanych składników");
                        this.textEditZlecNr.Focus();
                        return;
                    }
                }
                if (checkPracList(iloscDoRaportow, 0) == false)
                {
                    this.spinEditIlosc.Focus();
                    return;
                }
                if (checkIloscOperacji(iloscDoRaportow) == false)
                {
                    this.textEditZlecNr.Focus();
                    return;
                }
            }
            // The remaining quantity is computed again from each order's current values before
            // writing.
            for (int i = 0; i < zlecenia.Count; i++)
            {
                try
                {
                    zlecProd = zlecenia[i];
                    sposobZakoncz = zlecProd.Wydzial.SposobZakon;
                    iloscDoRaportow = zlecProd.Ilosc - zlecProd.IloscWykonana - zlecProd.IloscBrakow;
                    this.checkEditZakoncz.EditValue = true;
					
					// czyPustaListaSklad is set before each realizuj call and skladniki is cleared
					// after it. This keeps component state from one order out of the next.
					czyPustaListaSklad = true;
					realizuj(iloscDoRaportow, 0, iloscDoRaportow);
                    skladniki.Clear();
					zlecProd.PrintEtyk(iloscDoRaportow);
                    zlecProd.SaveLastDocs();
                }
                catch (Exception e)
                {
                    // Orders earlier in the loop were already saved and stay saved; only the
                    // failing order is rolled back before returning.
                    AppTools.MyMsgBox.Uwaga("Nie mogę zapisać tego raportu", e.ToString(), AppTools.FmUwaga.RodzajKomunikatu.Blad);
                    zlecProd.DelLastDocs();
                    zlecProd.Reload();
                    zlecProd.Zlecenie.Save();
                    this.textEditZlecNr.Focus();
                    return;
                }
                zlecProd.Zlecenie.Save();
            }

            // czyZamykac chooses between closing the form and resetting it for the next batch.
            if (czyZamykac)
            {
                collPrac = new XPEmptyCollection(typeof(XpoRaporty));
                this.Close();
            }
            else
            {
                ClearFields();
                xpServerCollectionSourceZlecenia.Reload();
                this.textEditZlecNr.Focus();
            }
            AppTools.MyMsgBox.Wait();
        }

        /// <summary>
        /// Both ResolveSession handlers hand out the same _sesja, so the collections and the edited
        /// objects share one session.
        /// </summary>
        private void collection_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            
            e.Session = _sesja;
        }

        private void textEditZlecNr_Leave(object sender, EventArgs e)
        {
            // CheckNumer runs on leaving the field only if checkNr is still false after CheckKey;
            // entering the field resets it.
            CheckKey(lastKey);
            if (!checkNr)
                CheckNumer();
        }

        private void textEditZlecNr_Enter(object sender, EventArgs e)
        {
            checkNr = false;
        }

        private void checkEditNadpiszMagazyny_CheckedChanged(object sender, EventArgs e)
        {
            inicjalizujCheckNadpiszMagazyny();
        }
		
		/// <summary>
		/// With the master override checked, PW and RW are forced on and their layout items locked.
		/// Unchecking it unlocks both items and clears both.
		/// </summary>
		void inicjalizujCheckNadpiszMagazyny()
        {
            if (checkEditNadpiszMagazyny.Checked)
            {
                checkEditNadpiszPWItem.Enabled = false;
                checkEditNadpiszRWItem.Enabled = false;
                checkEditNadpiszPW.Checked = true;
                checkEditNadpiszRW.Checked = true;
            }
            else
            {
                checkEditNadpiszPWItem.Enabled = true;
                checkEditNadpiszRWItem.Enabled = true;
                checkEditNadpiszPW.Checked = false;
                checkEditNadpiszRW.Checked = false;
            }
        }

        private void xpServerCollectionSourceZlecenia_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            e.Session = this._sesja;
        }
    }
}
