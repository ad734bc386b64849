/*
 * Sets up and tears down the report form for production sub-orders. raporty is the entry point: it
 * checks the "raport" permission, finds the sub-order, then fills the view through either the
 * single-report path or the collective path. Both paths check each order's state and take a
 * database lock per order. They also set which editors, warehouses and quantities are shown, based
 * on sposobZakoncz. The methods share the fields zlecProd, zlecenia, zbiorcze, collPrac, numer,
 * sposobZakoncz and checkNr. On closing, the pending worker reports in collPrac are deleted and
 * saved, DbUnLock is called and Param.Kategorie is reset.
 */
using AppTools;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Alrizo.API;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Core.Helpers;
using Alrizo.Types;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo
{
   public partial class Raporty : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Resets the displayed values, hides the optional editors and disables the save and
        /// workers buttons. It also empties skladniki, replaces collPrac and drops zlecGlowne and
        /// zlecenia. The order identity (zlecProd, numer, zbiorcze) is left alone; ClearZlec resets
        /// that part.
        /// </summary>
        private void ClearOnlyFields()
        {
            btnZapisz.Enabled = false;
            textEditNazwa.Text = "";

            textEditStan.Text = "";

            textEditWydzial.Text = "";

            textEditIlPlanitem.Visibility = LayoutVisibility.Never;
            textEditIlPlanitem.Visibility = LayoutVisibility.Never;

            textEditIlwykitem.Visibility = LayoutVisibility.Never;

            spinEditIloscitem.Visibility = LayoutVisibility.Never;
            spinEditBrakowitem.Visibility = LayoutVisibility.Never;
            checkEditZakonczitem.Visibility = LayoutVisibility.Never;

            btnListaSurowcowitem.Visibility = LayoutVisibility.Never;

            checkZablokujitem.Visibility = LayoutVisibility.Never;

            cmdPrac.Enabled = false;
            lookUpEditBladRapitem.Visibility = LayoutVisibility.Never;

            dateEditDataRaportuitem.Visibility = LayoutVisibility.Never;
            textZmianaitem.Visibility = LayoutVisibility.Never;
            textEditIlWybSuritem.Visibility = LayoutVisibility.Never;
            textEditIlWybSur.Enabled = false;
            skladniki.Clear();

            // Built from the type alone, unlike InicjalizujListeRaportowPracownikow, which also
            // passes _sesja.
            collPrac = new XPEmptyCollection(typeof(XpoRaporty));

            czyPustaListaSklad = true;

            zlecGlowne = null;
            zlecenia = null;


        }
        /// <summary>
        /// Forgets the current order. Once zlecProd is null, Raporty_FormClosing no longer calls
        /// deletePracList. sposobZakoncz drops to BrakDostepu until one of the view initializers
        /// sets it again.
        /// </summary>
        private void ClearZlec()
        {
            sposobZakoncz = TypyZakonczenia.BrakDostepu;
            numer = "";

            zlecProd = null;

            textEditZlecNr.Text = "";

            checkNr = false;

            zbiorcze = false;
        }

        /// <summary>
        /// In collective mode the button does nothing, and raporty also hides it. The RapPrac
        /// dialog works on the same collPrac that closing later deletes from.
        /// </summary>
        private void cmdPrac_Click(object sender, EventArgs e)
        {
            if (zbiorcze)
                return;

            // The casts need the date editor to hold a DateTime and the shift editor an int; a
            // null or different value throws here.
            var raPrac = new RapPrac(_sesja, collPrac, zlecProd, (DateTime)(dateEditDataRaportu.EditValue), (int)textZmiana.EditValue);

            // The dialog reopens until checkIlRap returns true, so the user cannot leave it while
            // that check fails.
            do
            {
                raPrac.ShowDialog(this);
            }
            while (!checkIlRap());
        }
        /// <summary>
        /// Usuwa w sposób bezwarunkowy raporty istniejące na liście.
        /// </summary>
        private void deletePracList()
        {
            // The reports are first copied into a separate list, so the loop that deletes them
            // does not iterate collPrac itself.
            var l = new ArrayList();
            foreach (XpoRaporty rap in collPrac)
            {
                l.Add(rap);
            }
            foreach (XpoRaporty rap in l)
            {
                rap.Delete();

                // Each deletion is saved on its own through RaportySerwis, right after Delete.
                RaportySerwis.ZapiszRaport(rap);
            }
        }

        private void Form_Activated(object sender, EventArgs e)
        {
            // Records this form as the application's current form each time it gets focus.
            App.CurrentForm = this;
        }

        /// <summary>
        /// Rebuilds collPrac on _sesja. In single mode it adds one new report for zlecProd, made in
        /// the order's own session and tied to pracownik when one is set. In collective mode the
        /// list stays empty. Single mode needs zlecProd to be non-null.
        /// </summary>
        private void InicjalizujListeRaportowPracownikow()
        {
            collPrac = new XPEmptyCollection(_sesja, typeof(XpoRaporty));

            if (!zbiorcze)
            {
                XpoRaporty raport;
                if (pracownik != null)
                    raport = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd, pracownik);
                else
                    raport = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd);

                // The shift and date are copied from the editors, so they must already be filled
                // with an int and a DateTime.
                raport.Zmiana = (int)textZmiana.EditValue;

                raport.Data = (DateTime)dateEditDataRaportu.EditValue;

                collPrac.Add(raport);
            }
        }
        /// <summary>
        /// Fills the form for one sub-order. The department and name come first, then the worker
        /// report list, then the state, collective and lock checks. Any failed check clears the
        /// fields and sends focus back to the number box.
        /// </summary>
        private void InicjalizujWidokDlaPojedynczegoRaportu()
        {
            if (zlecProd == null)
            {
                numer = "";
                textEditZlecNr.Focus();
                return;
            }

            XpoWydzialy wydzial = zlecProd.GetWydzial();

            if (wydzial == null)
            {
                AppTools.MyMsgBox.Mess("Błąd punktu monitorowania");
                ClearFields();
                textEditZlecNr.Focus();
                return;
            }

            // A main order shows the name of its order's main product; any other order shows its
            // component's goods name.
            if (zlecProd.ZlecenieGlowne)
            {
                textEditNazwa.Text = zlecProd.Zlecenie.ProduktGlowny.Nazwa;
            }
            else
            {
                textEditNazwa.Text = zlecProd.Skladnik.Towar.Nazwa;
            }

            dateEditDataRaportu.EditValue = DateTime.Now;

            textEditWydzial.Text = wydzial.Nazwa;

            sposobZakoncz = wydzial.SposobZakon;
            bezDokum = wydzial.BezDokum;

            // The ingredient list is offered only when the department is of RW type and also has
            // CzyListaSklad set.
            czyListaSklad = wydzial.CzyTypuRw() && wydzial.CzyListaSklad;

            textEditStan.Text = zlecProd.StanZlecenia;

            InicjalizujListeRaportowPracownikow();

            // Together with the next check, only state "W" passes: "Z" and every other state are
            // rejected with different messages.
            if (zlecProd.StanZlecenia == "Z")
            {
                AppTools.MyMsgBox.Mess("Zlecenie zostało zamknięte");
                ClearFields();
                textEditZlecNr.Focus();
                return;
            }

            if (zlecProd.StanZlecenia != "W")
            {
                AppTools.MyMsgBox.Mess("Zlecenie nie zostało wydane");
                ClearFields();
                textEditZlecNr.Focus();
                return;
            }

            if (zlecProd.Zbiorcze)
            {
                AppTools.MyMsgBox.Mess("Zlecenie zostało przydzielone zbiorczo i może być realizowane tylko zbiorczo");
                ClearFields();
                textEditZlecNr.Focus();
                return;
            }

            // The lock is keyed by the table name and the order's Oid. If it cannot be taken, the
            // form is cleared.
            if (!AppTools.AppLock.DbLock(Alrizo.Baza.Db.AppSqlConn, Alrizo.Baza.Db.SqlBaza, "XPOZLECPROD", zlecProd.Oid.ToString(), "Zlecenie jest już edytowane na innym stanowisku\nNie można wykonać raportu"))
            {
                ClearFields();
                textEditZlecNr.Focus();
                return;
            }

            lookUpEditMagazynRW.EditValue = zlecProd.GetRwMagId(RodzajMagazynu.Surowcowy);

            // A finished product goes to the products warehouse; anything else goes to the
            // semi-products warehouse.
            if (zlecProd.ProduktGotowy)
                lookUpEditMagazynPw.EditValue = zlecProd.GetPwMagId(RodzajMagazynu.Produktow);
            else
                lookUpEditMagazynPw.EditValue = zlecProd.GetPwMagId(RodzajMagazynu.Polproduktow);

            // With variable warehouses or cooperation, and with documents in use, both warehouse
            // pickers are enabled. Otherwise only the PW picker can be enabled, for realization
            // departments without bezDokum, and the RW picker stays disabled.
            if ((wydzial.CzyZmienneMagazyny || wydzial.CzyKooperacja) && !bezDokum)
            {
                layoutControlGroupMagazyny.Visibility = LayoutVisibility.Always;
                checkEditNadpiszMagazyny.Checked = true;
                checkEditNadpiszMagazynyitem.Enabled = true;
                lookUpEditMagazynPwitem.Enabled = true;
                lookUpEditMagazynRWitem.Enabled = true;
            }
            else
            {
                layoutControlGroupMagazyny.Visibility = wydzial.IsRealizacja && !bezDokum ? LayoutVisibility.Always : LayoutVisibility.Never;

                checkEditNadpiszMagazynyitem.Enabled = wydzial.IsRealizacja && !bezDokum;
                lookUpEditMagazynPwitem.Enabled = wydzial.IsRealizacja && !bezDokum;
                lookUpEditMagazynRWitem.Enabled = false;
            }

            inicjalizujCheckNadpiszMagazyny();

            // checkNr stays true while the editors below are filled and is set back to false at
            // the end of the method.
            checkNr = true;

            textEditIlPlan.EditValue = zlecProd.Ilosc;

            // Example with Ilosc 100: with bezDokum, IloscWydana 30 and 10 in deferred reports
            // give 40 done and 60 proposed. Without it, 50 done, 5 scrap and 10 deferred give 65
            // done and 35 proposed.
            if (bezDokum)
            { //Jak dokumu nie ma wydanego i przyjętego to pierwszy raport będzie dotyczył całości zlecenia,
              //a nie tylko brakującej ilości
                textEditIlwyk.EditValue = zlecProd.IloscWydana + zlecProd.IloscWOdlozonychRaportach;
                spinEditIlosc.EditValue = ((zlecProd.Ilosc - zlecProd.IloscWydana - zlecProd.IloscWOdlozonychRaportach));
            }
            else
            {
                textEditIlwyk.EditValue = zlecProd.IloscWykonana + zlecProd.IloscBrakow + zlecProd.IloscWOdlozonychRaportach;
                spinEditIlosc.EditValue = (zlecProd.Ilosc - zlecProd.IloscWykonana - zlecProd.IloscBrakow - zlecProd.IloscWOdlozonychRaportach);
            }

            // Over-production is clamped: 110 done against 100 planned gives -10, which becomes 0.
            // The check parses the editor's text with the current culture.
            if (decimal.Parse(spinEditIlosc.Text) < 0)
                spinEditIlosc.EditValue = 0;
            spinEditBrakow.EditValue = 0.0M;

            lookUpEditBladRapitem.Visibility = LayoutVisibility.Always;

            dateEditDataRaportuitem.Visibility = LayoutVisibility.Always;
            textZmianaitem.Visibility = LayoutVisibility.Always;

            cmdPrac.Enabled = true;

            // ZeSpisu and SamoZakon only enable saving. RecznoZakon shows the quantity editors and
            // an unticked finish box. WgRozchodu shows the raw-material list (only when
            // czyListaSklad) and the quantity lock taken from the department. WgListy shows all of
            // these. Any other value clears the form.
            switch (sposobZakoncz)
            {
                case TypyZakonczenia.ZeSpisu:
                    btnZapisz.Enabled = true;
                    btnZapisz.Focus();
                    break;
                case TypyZakonczenia.SamoZakon:
                    btnZapisz.Enabled = true;
                    btnZapisz.Focus();
                    break;
                case TypyZakonczenia.RecznoZakon:
                    spinEditIloscitem.Visibility = LayoutVisibility.Always;
                    textEditIlwykitem.Visibility = LayoutVisibility.Always;

                    spinEditBrakowitem.Visibility = LayoutVisibility.Always;

                    textEditIlPlanitem.Visibility = LayoutVisibility.Always;
                    checkEditZakonczitem.Visibility = LayoutVisibility.Always;
                    checkEditZakoncz.Enabled = true;
                    checkEditZakoncz.EditValue = false;
                    btnZapisz.Enabled = true;
                    spinEditIlosc.Focus();
                    break;
                case TypyZakonczenia.WgRozchodu:
                    btnListaSurowcowitem.Visibility = czyListaSklad ? LayoutVisibility.Always : LayoutVisibility.Never;
                    btnListaSurowcowitem.Visibility = czyListaSklad ? LayoutVisibility.Always : LayoutVisibility.Never;
                    textEditIlWybSuritem.Visibility = LayoutVisibility.Always;
                    textEditIlWybSur.Enabled = true;
                    textEditIlWybSur.EditValue = 0;
                    checkZablokujitem.Visibility = LayoutVisibility.Always;
                    checkZablokuj.Enabled = true;
                    checkZablokuj.Checked = wydzial.CzyBlokadaIlosci;
                    btnZapisz.Enabled = true;
                    btnZapisz.Focus();
                    break;
                case TypyZakonczenia.WgListy:
                    textEditIlPlanitem.Visibility = LayoutVisibility.Always;
                    textEditIlwykitem.Visibility = LayoutVisibility.Always;
                    spinEditIloscitem.Visibility = LayoutVisibility.Always;
                    spinEditBrakowitem.Visibility = LayoutVisibility.Always;
                    btnListaSurowcowitem.Visibility = LayoutVisibility.Always;
                    textEditIlWybSuritem.Visibility = LayoutVisibility.Always;
                    checkZablokujitem.Visibility = LayoutVisibility.Always;
                    checkEditZakonczitem.Visibility = LayoutVisibility.Always;
                    textEditIlPlan.Enabled = true;
                    textEditIlwyk.Enabled = true;
                    spinEditIlosc.Enabled = true;
                    spinEditBrakow.Enabled = true;
                    btnListaSurowcow.Enabled = czyListaSklad;
                    textEditIlWybSur.Enabled = true;
                    textEditIlWybSur.EditValue = 0;
                    checkZablokuj.Enabled = true;
                    checkZablokuj.Checked = wydzial.CzyBlokadaIlosci;
                    checkEditZakoncz.Enabled = true;
                    checkEditZakoncz.EditValue = false;
                    btnZapisz.Enabled = true;
                    spinEditIlosc.Focus();
                    break;
                default:
                    ClearFields();
                    AppTools.MyMsgBox.Mess("Błędny sposób zakończenia zlecenia");
                    textEditZlecNr.Focus();
                    break;
            }

            // Applied after the switch, so it also hides the scrap editor that RecznoZakon and
            // WgListy just made visible.
            if (bezDokum)
            {
                spinEditBrakowitem.Visibility = LayoutVisibility.Never;
                spinEditBrakow.Enabled = false;
            }

            checkNr = false;
        }

        /// <summary>
        /// Fills the form for a collective report over zlecenia, which must not be null. The
        /// department name comes from the first order only. sposobZakoncz is forced to SamoZakon,
        /// and the warehouses come from the global Param defaults with the picker group hidden.
        /// </summary>
        private void InicjalizujWidokDlaZbiorczychRaportow()
        {
            if (zlecenia.Count < 1)
            {
                numer = "";
                textEditZlecNr.Focus();
                return;
            }

            textEditNazwa.Text = "Zlecenie zbiorcze";

            dateEditDataRaportu.EditValue = DateTime.Now;

            var pierwszeZlecenie = zlecenia[0];

            if (pierwszeZlecenie == null)
            {
                AppTools.MyMsgBox.Mess("Nie znaleziono zlecenia");
                return;
            }

            var wydzial = pierwszeZlecenie.GetWydzial();

            if (wydzial == null)
            {
                AppTools.MyMsgBox.Mess("Nie znaleziono punktu monitorowania dla zlecenia");
                return;
            }

            textEditWydzial.Text = wydzial.Nazwa;

            sposobZakoncz = TypyZakonczenia.SamoZakon;

            textEditStan.Text = "";

            lookUpEditMagazynRW.EditValue = Param.GetMagId(RodzajMagazynu.Surowcowy);
            lookUpEditMagazynPw.EditValue = Param.GetMagId(RodzajMagazynu.Polproduktow);
            lookUpEditMagazynPwitem.Enabled = false;
            lookUpEditMagazynRWitem.Enabled = false;
            checkEditNadpiszMagazynyitem.Enabled = false;
            layoutControlGroupMagazyny.Visibility = LayoutVisibility.Never;

            InicjalizujListeRaportowPracownikow();

            // Orders are reloaded and checked in list order, and the first rejected or locked one
            // stops the method. After the loop, zlecProd holds the last order in the list.
            for (int i = 0; i < zlecenia.Count; ++i)
            {
                zlecProd = zlecenia[i];

                zlecProd.Reload();

                if (zlecProd.StanZlecenia == "Z")
                {
                    AppTools.MyMsgBox.Mess("Zlecenie " + zlecProd.PelnyNumer + " zostało zamknięte");
                    ClearFields();
                    textEditZlecNr.Focus();
                    return;
                }

                if (zlecProd.StanZlecenia != "W")
                {
                    AppTools.MyMsgBox.Mess("Zlecenie " + zlecProd.PelnyNumer + " nie zostało wydane");
                    ClearFields();
                    textEditZlecNr.Focus();
                    return;
                }

                if (!AppTools.AppLock.DbLock(Alrizo.Baza.Db.AppSqlConn, Alrizo.Baza.Db.SqlBaza, "XPOZLECPROD", zlecProd.Oid.ToString(), "Zlecenie jest " + zlecProd.PelnyNumer + " już edytowane na innym stanowisku\nNie można wykonać raportu"))
                {
                    ClearFields();
                    textEditZlecNr.Focus();
                    return;
                }
            }

            // Save is enabled only after every order has passed its state and lock checks.
            checkNr = true;

            btnZapisz.Enabled = true;

            btnZapisz.Focus();

            checkNr = false;
        }

        private void lookUpEditZlecProd_Properties_EditValueChanged(object sender, EventArgs e)
        {
            // The lookup's text goes into the number box with slashes removed, so "123/04" becomes
            // "12304".
            textEditZlecNr.Text = lookUpEditZlecProd.Text.Replace("/", "");
            textEditZlecNr.Focus();
        }

        private void lookUpEditZlecProd_Properties_Enter(object sender, EventArgs e)
        {
            // Entering the lookup clears the form before a new order is picked.
            ClearFields();
        }
        /// <summary>
        /// Entry point that loads the sub-order argPodZlecNr of argZlec and reloads it from the
        /// database. It then dispatches to the collective or single initializer according to
        /// argZbiorczy.
        /// </summary>
        private void raporty(XpoZlecenia argZlec, int argPodZlecNr, bool argZbiorczy)
        {
            // Without the "raport" permission the form closes as soon as it is shown.
            if (!Baza.Db.Upraw.GetAuth("raport"))
            {
                // With czyZamykac set, Raporty_Closing closes without asking for confirmation.
                czyZamykac = true;
                this.Load += (s, e) => Close();
                return;
            }

            zlecProd = ZleceniaProdukcyjneSerwis.ZnajdzPodzlecenieRealizowalneONumerze(argZlec, argPodZlecNr);

            if (zlecProd != null)
            {
                zlecProd.Reload();

                numer = zlecProd.PelnyNumer;
            }

            zbiorcze = argZbiorczy;

            if (argZbiorczy)
            {
                cmdPracitem.Visibility = LayoutVisibility.Never;

                if (zlecProd == null)
                {
                    AppTools.MyMsgBox.Mess("Nie znaleziono zlecenia");
                    textEditZlecNr.Focus();
                    return;
                }

                var wydzial = zlecProd.GetWydzial();

                // Example: order Numer 123 with department Numer 4 gives "123/04*", which the box
                // shows as "12304*".
                numer = argZlec.Numer.ToString() + "/" + wydzial.Numer.ToString().PadLeft(2, '0') + "*";

                textEditZlecNr.EditValue = numer.Replace("/", "");

                zlecGlowne = argZlec;

                try
                {
                    // If the search throws, a warning is shown with the exception text and the
                    // form is disposed instead of being initialized.
                    zlecenia = ZleceniaLogika.Instancja.ZnajdzPodzleceniaNaWydziale(zlecGlowne, zlecProd.Numer, true);
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Nie mozna utworzyć raportu zbiorczego", ex.ToString(), FmUwaga.RodzajKomunikatu.Ostrzezenie);
                    Dispose();
                    return;
                }
                InicjalizujWidokDlaZbiorczychRaportow();
            }
            else
            {
                // When no sub-order was found, numer is still empty, and the single initializer
                // then only focuses the number box.
                textEditZlecNr.EditValue = numer.Replace("/", "");
                InicjalizujWidokDlaPojedynczegoRaportu();
            }

            // Only the exact lower-case string "true" turns off the exit confirmation.
            if (LocalParam.CzyZamykacRaport == "true")
                czyZamykac = true;
        }

        private void Raporty_Closing(object sender, CancelEventArgs e)
        {
            // The confirmation is skipped when czyZamykac is set. When NieTak returns false, the
            // close is cancelled.
            if (!czyZamykac && !AppTools.MyMsgBox.NieTak("Czy na pewno chcesz wyjść z raportowania ?"))
            {
                e.Cancel = true;
            }
            else
            {
                textEditZlecNr.Focus();
            }
        }

        private void Raporty_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pending worker reports are deleted only while an order is loaded, since ClearZlec
            // sets zlecProd to null.
            if (zlecProd != null)
                deletePracList();

            // Unlock is called for the XPOZLECPROD table with an empty key, not with a specific
            // Oid.
            AppTools.AppLock.DbUnLock(Alrizo.Baza.Db.AppSqlConn, Alrizo.Baza.Db.SqlBaza, "XPOZLECPROD", "");

            // Param.Kategorie is reset to null on close.
            Param.Kategorie = null;
        }

        private void Raporty_KeyDown(object sender, KeyEventArgs e)
        {
            // Keeps the key value of the last key pressed on the form in lastKey.
            lastKey = e.KeyValue;
        }

        private void Raporty_Load(object sender, EventArgs e)
        {
            MyMsgBox.Wait();
            // Whether chkEditDok starts ticked comes from the global application setting
            // CzyEdycjaRw.
            chkEditDok.Checked = KonfigAplikacjiGlobalny.PobierzKonfig().CzyEdycjaRw;

        }

    }
}
