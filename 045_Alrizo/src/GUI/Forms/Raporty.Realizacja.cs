/*
 * Realises a production order from a report form. zapiszRaport checks the entered quantity and
 * defects against what is left of the order before it calls zapis. realizuj builds issue (RW) and
 * receipt (PW) lines from the order's component list and checks stock through SprawdzStan. It then
 * realises the order at once, realises it through an edit dialog, or stores a deferred report,
 * depending on the order's mode. The form state shared by these steps includes zlecProd,
 * skladniki, the listaRw/listaPw arrays, the pending work entries in collPrac and the
 * czyPustaListaSklad flag. WyliczPozycjeDokumentow must fill the arrays before realizuj reads
 * them, and saveRapPrac must walk collPrac before realizuj replaces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza;
using System.Data;
using Alrizo.Types;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors.Controls;
using System.Diagnostics;
using DevExpress.XtraReports.Parameters;
using DevExpress.Xpo;
using System.Xml.Xsl;
using Alrizo.Baza.Forms;
using System.Linq.Expressions;
using Alrizo.Baza.Serwisy;
using Alrizo.GUI.Forms.Raporty;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Raporty;
using Alrizo.Types.Modele.Stany;
using Alrizo.Baza.Exceptions;
using Alrizo.Baza.Serwisy.Raporty;

namespace Alrizo
{
    public partial class Raporty : DevExpress.XtraEditors.XtraForm
    {
        #region realizuj
        /// <summary>
        /// Realizuje zlecenie
        /// </summary>
        private void realizuj(decimal argIloscPlan, decimal argIloscBrak, decimal argIloscWykon)
        {
            // Turns message boxes back on and shows the wait indicator; the display flag is set to
            // true again at the very end, after saving or discarding.
            AppTools.MyMsgBox.CzyWyswietlac = true;
            AppTools.MyMsgBox.Wait();
            // Read once up front: drukujRW is passed to the service as the RW flag (and becomes
            // CzyEdytowacRw in the dialog path), and zakoncz says whether this realisation closes
            // the order.
            var drukujRW = chkEditDok.Checked;
            var zakoncz = (bool)checkEditZakoncz.EditValue;
            // Warehouse overrides: 0 is passed for whichever side (RW or PW) is not overridden, so
            // the service gets both in one call. Casting EditValue to int throws if an override is
            // checked but no warehouse is picked.
            if (checkEditNadpiszPW.Checked || checkEditNadpiszRW.Checked)
            {
                int magazynRW = 0;
                int magazynPW = 0;
                if (checkEditNadpiszPW.Checked)
                {
                    magazynPW = (int)lookUpEditMagazynPw.EditValue;
                }
                if (checkEditNadpiszRW.Checked)
                {
                    magazynRW = (int)lookUpEditMagazynRW.EditValue;
                }
                RaportySerwis.UstawMagazynDlaZleceniaProdukcyjnego(zlecProd, magazynRW, magazynPW);
            }

            List<XpoRaporty> raporty;
            raporty = new List<XpoRaporty>();
            // Copies each pending work entry and runs its epilogue before the labour price is
            // computed from this list.
            foreach (XpoRaporty rrr in collPrac)
            {
                raporty.Add((XpoRaporty)rrr);
                RaportySerwis.WywolajEpilog(rrr);
            }
            // True when there is at least one work entry and none carries a produced or defect
            // quantity, e.g. entries that only record operations; such entries are still saved at
            // the end even with no realisation result.
            var czyCalaMozliwaProdukcja = raporty != null && raporty.Count > 0 && !raporty.Exists(r => r.Ilosc > 0 || r.IlBrak > 0);
            //sprawdz listy składników, zrób przeliczenia
            var cenaPracy = KosztySerwis.WyliczCenePracy(zlecProd, argIloscWykon + argIloscBrak, raporty, zakoncz);

            logger.Trace($"Realizacja cena pracy : {cenaPracy}");

            // Rebuilds listaRw and listaPw from the component list, computing that list first if
            // it is empty; everything below reads these arrays.
            WyliczPozycjeDokumentow();
            // With a component list expected, an empty issue list for a positive planned quantity
            // needs confirmation; declining returns before anything is saved or discarded, leaving
            // collPrac untouched.
            if (czyListaSklad && listaRw.Length == 0 && argIloscPlan > 0.0M)
                if (!AppTools.MyMsgBox.NieTak("Nie wypełniono listy składników.\nCzy na pewno chcesz zapisać ten raport ?"))
                    return;

            // Without documents the order is finished the ordinary way, whatever sposobZakoncz
            // holds.
            var jakKonczyc = sposobZakoncz;

            if (bezDokum)
                jakKonczyc = TypyZakonczenia.Zwykle;

            // Stock checks run on ZawDokumentu copies of the RW lines, not on listaRw itself.
            List<ZawDokumentu> zawartoscDokumentuRw = new List<ZawDokumentu>();
            foreach (var zawDok in listaRw)
                zawartoscDokumentuRw.Add(new ZawDokumentu(zawDok));

            // Remains null unless a direct realisation runs; the final save decision then rests on
            // czyCalaMozliwaProdukcja alone.
            WynikRealizacjiZlecenia raportZawierajacyNowylistSkladnikow = null;
            var sposobRealizacjiRaportow = RaportySerwis.ZwrocSposobRealizacjiRaport(zlecProd);
            // One id per realisation ties the documents the service issues to the work reports
            // written in saveRapPrac.
            Guid realizacjaId = Guid.NewGuid();
            // Old mode: after a passing stock check, listaRw is replaced by the recalculated lines
            // and the order is realised at once from the form's arrays; a failing check realises
            // nothing.
            if (sposobRealizacjiRaportow == SposobRealizacjiRaportow.Stary)
            {
                logger.Trace($"Realizacja - starym sposobem");
                var wynikWeryfikacji = SprawdzStan(zawartoscDokumentuRw, jakKonczyc);
                if (wynikWeryfikacji.StanPoprawny)
                {
                    listaRw = wynikWeryfikacji.PrzeliczonePozycjeDokumentow.Select(z => new ZawDok(z)).ToArray();
                    raportZawierajacyNowylistSkladnikow = RaportySerwis.RealizujZlecenie(zlecProd, listaPw, listaRw, argIloscPlan, argIloscBrak, argIloscWykon, cenaPracy, 0.0M, zakoncz, jakKonczyc, drukujRW, null, realizacjaId);
                }
            }
            else
            {
                logger.Trace($"Realizacja - nowym sposobem");
                // New modes: the report is initialised first, then given the checked RW lines, the
                // PW lines, the RW flag and labour price, and shown in EdycjaRaportuView;
                // cancelling or a failing stock check realises nothing.
                var raport = RaportySerwis.InicjalizujRaportZleceniaProdukcyjnego(zlecProd, argIloscWykon, argIloscBrak, null, zakoncz, null);

                var wynikWeryfikacji = SprawdzStan(zawartoscDokumentuRw, jakKonczyc);
                if (wynikWeryfikacji.StanPoprawny)
                {
                    raport.ListaSkladnikowDoRozchodowania = wynikWeryfikacji.PrzeliczonePozycjeDokumentow.Select(dok => new ZawDokumentu(dok)).ToList();
                    raport.ListaSkladnikowDoPrzychodowania = listaPw.Select(dok => new ZawDokumentu(dok)).ToList();
                    raport.CzyEdytowacRw = drukujRW;
                    raport.CenaPracy = cenaPracy;
                
                    var window = new EdycjaRaportuView(raport);
                    if (window.ShowDialog(this) == DialogResult.OK)
                    {
                        // Besides Nowy, the only handled path is Odlozony. It does not
                        // realise the order now; it stores a deferred report holding every issue
                        // and receipt line.
                        if (sposobRealizacjiRaportow == SposobRealizacjiRaportow.Nowy)
                        {                           
                            // The report as edited in the dialog is realised; its result decides
                            // below whether the work entries are kept.
                            raportZawierajacyNowylistSkladnikow = RaportySerwis.RealizujZlecenie(raport, true, null, null, argIloscPlan, realizacjaId);
                        }
                        else if (sposobRealizacjiRaportow == SposobRealizacjiRaportow.Odlozony)
                        {
                            // The deferred report is built from listaRw and listaPw as they stand;
                            // each line becomes a SkladnikOdlozonegoRaportu marked RW or PW, with
                            // its goods record found by TowId (null when none matches).
                            var odlozonyRaport = RaportySerwis.UtworzOdlozonyRaport(zlecProd, argIloscWykon, argIloscBrak, pracownik,false );
                            odlozonyRaport.CenaPracy = cenaPracy;
                            foreach (var dokRw in listaRw)
                            {
                                var towar = _sesja.Query<XpoTowary>().Where(t => t.TowId == dokRw.TowId).FirstOrDefault();
                                var skladnik = new SkladnikOdlozonegoRaportu(_sesja);
                                skladnik.Inicjalizuj(dokRw, towar);
                                skladnik.Raport = odlozonyRaport;
                                skladnik.Typ = TypSkladnikaOdlozonego.RW;
                                odlozonyRaport.ListaSkladnikow.Add(skladnik);
                            }
                            // An empty RW list is recorded explicitly through PustaListaRW.
                            if (listaRw.Length == 0)
                            {
                                odlozonyRaport.PustaListaRW = true;
                            }

                            foreach (var pw in listaPw)
                            {
                                var towar = _sesja.Query<XpoTowary>().Where(t => t.TowId == pw.TowId).FirstOrDefault();
                                var skladnik = new SkladnikOdlozonegoRaportu(_sesja);
                                skladnik.Inicjalizuj(pw, towar);
                                skladnik.Raport = odlozonyRaport;
                                skladnik.Typ = TypSkladnikaOdlozonego.PW;
                                odlozonyRaport.ListaSkladnikow.Add(skladnik);
                            }

                            // The PW delivery code is taken from the dialog's report before
                            // saving; the realisation result stays null on this path.
                            odlozonyRaport.KodDostawyDlaPw = raport.KodDostawyPW;
                            odlozonyRaport.Save();
                        }
                    }
                }
            }

            // On a successful result, or when the entries carry no quantities, the work entries,
            // the order and its last documents are saved; otherwise pending entries are deleted
            // and the last documents dropped. The PW number passed is null when no result exists.
            if ((raportZawierajacyNowylistSkladnikow != null && raportZawierajacyNowylistSkladnikow.Wynik) || czyCalaMozliwaProdukcja)
            {
                saveRapPrac(raportZawierajacyNowylistSkladnikow?.NumerDokumentuPw, argIloscWykon, realizacjaId);
                zlecProd.Save();
                zlecProd.SaveLastDocs();
                zlecProd.Zlecenie.Save();
            }
            else
            {
                deletePracList();
                zlecProd.DelLastDocs();
            }

            // Replaced only after saveRapPrac has walked collPrac, so the next report starts with
            // an empty collection.
            collPrac = new XPEmptyCollection(typeof(XpoRaporty));
            AppTools.MyMsgBox.CzyWyswietlac = true;
        }
        #endregion

        /// <summary>
        /// Checks stock for the RW lines and, on a shortage, lets the user cover it. If the global
        /// option allows it, a dialog lists goods with Braki &gt; 0 so reservations can be taken
        /// from other orders, and after OK the check is repeated on the recalculated lines. If
        /// stock is still short, Bilansowanie.Braki() is run. The latest result is returned;
        /// callers act only when StanPoprawny is true.
        /// </summary>
        private WynikWeryfikacjiStanow SprawdzStan(List<ZawDokumentu> zawartoscDokumentuRW, TypyZakonczenia jakKonczyc)
        {
            var data = RaportowaneNaDate;
            var wynikWeryfikacji = StanySerwis.SprawdzStanRaporty(zawartoscDokumentuRW, zlecProd, jakKonczyc);
            if (!wynikWeryfikacji.StanPoprawny)
            {
                zawartoscDokumentuRW = wynikWeryfikacji.PrzeliczonePozycjeDokumentow;
                var bilansowanie = new Bilansowanie(zlecProd.Zlecenie);
                // Stock entries are keyed by TowarId; ToDictionary throws if the check returns the
                // same goods id twice.
                bilansowanie.WypelnioneStanyTowarow = wynikWeryfikacji.WypelnioneStanyTowarow.ToDictionary(t=> t.TowarId);
                if(KonfigAplikacjiGlobalny.PobierzKonfig().CzyZezwalacNaSciaganieRerwacjiZInnychZlecen)
                {
                    var windowZwolnij = new UzupelnianieBrakowRezerwacjamiZlecenView(bilansowanie.WypelnioneStanyTowarow.Values.Where(rozszerzony => rozszerzony.Braki > 0).ToList(), zlecProd.Session, zlecProd);
                    if (windowZwolnij.ShowDialog(this) == DialogResult.OK)
                    {
                        wynikWeryfikacji = StanySerwis.SprawdzStanRaporty(zawartoscDokumentuRW, zlecProd, jakKonczyc);
                        bilansowanie.WypelnioneStanyTowarow = wynikWeryfikacji.WypelnioneStanyTowarow.ToDictionary(t => t.TowarId);
                    }
                }
                //sprawdz czy są braki i wylicz je na nowo
                if (!wynikWeryfikacji.StanPoprawny)
                {
                    bilansowanie.Braki();
                }
            }

            return wynikWeryfikacji;
        }
        #region saveRapPrac
        /// <summary>
        /// Zapisuje raport
        /// </summary>
        private void saveRapPrac(string argDokPw, decimal argIle, Guid guidRealizacji)
        {
            // Summary mode writes one new report for the whole quantity, tied to the worker when
            // one is chosen, instead of keeping the individual entries in collPrac.
            if (zbiorcze)
            {
                XpoRaporty rap;                
                if (pracownik != null)
                    rap = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd, pracownik);
                else 
                    rap = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd);
                    
                rap.Ilosc = argIle;
                rap.Dokument = argDokPw;
                RaportySerwis.UzupelnijWystawioneDokumentyDlaRaportu(rap, guidRealizacji);
                zlecProd.Raporty.Add(rap);
                RaportySerwis.ZapiszRaport(rap);
            }
            else
            {
                // Per-entry mode keeps an entry that has a quantity, has operations, or belongs to
                // a main report with operations; any other entry is deleted and the deletion
                // saved. E.g. Ilosc 0 with IloscOperacji 2 is kept but gets no issued documents,
                // which only entries with Ilosc > 0 receive.
                for (int i = 0; i < collPrac.Count; i++)
                {
                    var xpoRap = (XpoRaporty)collPrac[i];
                    if (xpoRap.Ilosc > 0 || xpoRap.IloscOperacji > 0 || (xpoRap.RaportGlowny != null && xpoRap.RaportGlowny.IloscOperacji > 0))
                    {
                        xpoRap.Dokument = argDokPw;

                        // Unless different operation dates are allowed, every kept entry takes the
                        // single report date from the form, when one is set.
                        if (!KonfigAplikacjiGlobalny.PobierzKonfig().CzyRozneDatyOperacji && dateEditDataRaportu.EditValue != null)
                        {
                            xpoRap.Data = (DateTime)dateEditDataRaportu.EditValue;
                        }
                        // The error reason is cast from the lookup as it is, giving null when
                        // EditValue is null.
                        xpoRap.PrzyczynaBledu = (XpoBledyRap)lookUpEditBladRap.EditValue;

                        zlecProd.Raporty.Add(xpoRap);
                        if (xpoRap.Ilosc > 0)
                        {
                            RaportySerwis.UzupelnijWystawioneDokumentyDlaRaportu(xpoRap, guidRealizacji);
                        }
                        RaportySerwis.ZapiszRaport(xpoRap);
                    }
                    else
                    {
                        xpoRap.Delete();
                        RaportySerwis.ZapiszRaport(xpoRap);
                    }
                }
            }
        }
        #endregion
        #region setKateg/ setNumerRo
        private void setKateg()
        {
            // Old bindings are removed first, because WinForms refuses a second binding to the
            // same EditValue property.
            lookUpEditBrakiPw.DataBindings.Clear();
            lookUpEditBrakiRw.DataBindings.Clear();
            lookUpEditProdukcjaPw.DataBindings.Clear();
            lookUpEditProdukcjaRw.DataBindings.Clear();
            lookUpEditOdpadPw.DataBindings.Clear();
            lookUpEditOdpadRw.DataBindings.Clear();
            lookUpEditSurMatPW.DataBindings.Clear();
            lookUpEditSurMatRW.DataBindings.Clear();
            lookUpEditSurPolPw.DataBindings.Clear();
            lookUpEditSurPolRw.DataBindings.Clear();

            // A fresh KategCls is bound two-way; OnPropertyChanged writes each lookup change into
            // Param.Kategorie at once.
            Param.Kategorie = new Param.KategCls();
            lookUpEditBrakiPw.DataBindings.Add("EditValue", Param.Kategorie, "BrakiPw", false, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditBrakiRw.DataBindings.Add("EditValue", Param.Kategorie, "BrakiRw", false, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditProdukcjaPw.DataBindings.Add("EditValue", Param.Kategorie, "ProdukcjaPw", false, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditProdukcjaRw.DataBindings.Add("EditValue", Param.Kategorie, "ProdukcjaRw", false, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditOdpadPw.DataBindings.Add("EditValue", Param.Kategorie, "OdpadPw", false, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditOdpadRw.DataBindings.Add("EditValue", Param.Kategorie, "OdpadRw", false, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditSurMatPW.DataBindings.Add("EditValue", Param.Kategorie, "SurowceMaterialyPw", false, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditSurMatRW.DataBindings.Add("EditValue", Param.Kategorie, "SurowceMaterialyRw", false, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditSurPolPw.DataBindings.Add("EditValue", Param.Kategorie, "SurowcePolProduktyPw", false, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditSurPolRw.DataBindings.Add("EditValue", Param.Kategorie, "SurowcePolProduktyRw", false, DataSourceUpdateMode.OnPropertyChanged);

            // With one shared category chosen, these lookups are made read-only.
            lookUpEditBrakiRw.Properties.ReadOnly = checkOneKateg.Checked;
            lookUpEditBrakiPw.Properties.ReadOnly = checkOneKateg.Checked;
            lookUpEditProdukcjaPw.Properties.ReadOnly = checkOneKateg.Checked;
            lookUpEditOdpadPw.Properties.ReadOnly = checkOneKateg.Checked;
            lookUpEditOdpadRw.Properties.ReadOnly = checkOneKateg.Checked;
            lookUpEditSurMatPW.Properties.ReadOnly = checkOneKateg.Checked;
            lookUpEditSurMatRW.Properties.ReadOnly = checkOneKateg.Checked;
            lookUpEditSurPolPw.Properties.ReadOnly = checkOneKateg.Checked;
            lookUpEditSurPolRw.Properties.ReadOnly = checkOneKateg.Checked;
        }

        private void setNumerRo()
        {
            // Disables the order-number inputs so the chosen order can't be switched.
            textEditZlecNritem.Enabled = false;
            lookUpEditZlecProditem.Enabled = false;
        }
        #endregion

        #region setWybKateg/ setWybMag
        private void setWybKateg()
        {
            // Cleared first, so with categories hidden Param.Kategorie stays null.
            Param.Kategorie = null;
            if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyPokazacKategorieWRaportowaniu)
            {
                Db.Mag.FillKategorie();
                dataViewKategorie.Table = Db.Mag.DsMagazyn.Kategorie;

                // checkOneKateg must be set before setKateg, which reads it for the read-only
                // flags.
                checkOneKateg.Checked = KonfigAplikacjiGlobalny.PobierzKonfig().CzyWspolnaKategoriaWRaportowaniu;
                setKateg();
            }
            else
            {
                layoutControlItemKategorieGroup.Visibility = LayoutVisibility.Never;
                // Shrinks the form to make up for the hidden category group.
                Height = 580;
            }
        }

        private void setWybMag()
        {
            // Both warehouse lookups share one DataView of warehouses.
            Db.Mag.FillMagazyny();
            dvMagazyny.Table = Db.Mag.DsMagazyn.Magazyny;
            lookUpEditMagazynPw.Properties.DataSource = dvMagazyny;
            lookUpEditMagazynRW.Properties.DataSource = dvMagazyny;
            
        }
        #endregion


        private void spinEditIlosc_EditValueChanged(object sender, EventArgs e)
        {
            // A quantity change marks the component list for recomputing unless it is locked;
            // WyliczListeSkladnikow acts only while this flag is set.
            if (!checkZablokuj.Checked)
                czyPustaListaSklad = true;
        }

        #region textEditZlecNr_KeyDown
        private void textEditZlecNr_KeyDown(object sender, KeyEventArgs e)
        {
            // Key handling is passed on to CheckKey with the raw key code.
            CheckKey(e.KeyValue);
        }
        #endregion

        #region WyliczListeSkladnikow
        private void WyliczListeSkladnikow()
        {
            // Runs once per unlock: the flag is cleared and the quantity editor and lock box are
            // disabled, so the list can't drift from the quantity; checking checkZablokuj also
            // stops the quantity handler from setting the flag again.
            if (!czyPustaListaSklad) return;
            spinEditIlosc.Enabled = false;
            czyPustaListaSklad = false;
            checkZablokuj.Checked = true;
            checkZablokuj.Enabled = false;

            skladniki.Clear();

            // The list is computed for the editor's current quantity, with skladniki emptied first
            // so no old entries remain.
            decimal plan = (decimal)spinEditIlosc.Value;
            foreach (var skl in RaportySerwis.WyliczListeSkladnikowZleceniaDlaIlosci(zlecProd, plan))
            {
                skladniki.Add(skl);
            }
        }
        #endregion

        #region WyliczPozycjeDokumentow
        private void WyliczPozycjeDokumentow()
        {
            // Components are computed only when none exist yet; an existing list is reused as is.
            if (skladniki.Count == 0)
                WyliczListeSkladnikow();

            List<SkladnikZlecenia> plusSkladniki = new List<SkladnikZlecenia>();
            List<SkladnikZlecenia> minusSkladniki = new List<SkladnikZlecenia>();
            // Positive quantities feed RW lines, negative ones PW lines, and zero ones are
            // dropped: quantities +3, -1 and 0 give one RW source and one PW source.
            foreach (var skl in skladniki)
            {
                if (skl.Ilosc > 0)
                    plusSkladniki.Add(skl);
                if (skl.Ilosc < 0)
                    minusSkladniki.Add(skl);
            }

            // When the RW override is checked its warehouse is passed as MagId for both the RW and
            // the PW lines; otherwise null is passed.
            int? MagId = null;
            if(checkEditNadpiszRW.Checked)
            {
                MagId = (int) lookUpEditMagazynRW.EditValue;
            }

            IList<ZawDok> dokS;
            dokS = RaportySerwis.UtworzPozycjeDokumentuZListySkladnikow(plusSkladniki, TypDokumentu.RW, MagId, zlecProd, zlecGlowne);
            listaRw = dokS.ToArray();

            dokS = RaportySerwis.UtworzPozycjeDokumentuZListySkladnikow(minusSkladniki, TypDokumentu.PW, MagId, zlecProd, zlecGlowne);
            listaPw = dokS.ToArray();
            
            
                                              
        }
        #endregion

        #region zapiszRaport
        /// <summary>
        /// Zapisuje raport
        /// </summary>
        private void zapiszRaport()
        {

            logger.Trace("START - zapisz raport");
            // Only an order in state "W" can be reported; this check and the finishing-mode check
            // also clear the form on failure.
            if (zlecProd == null || zlecProd.StanZlecenia != "W")
            {
                AppTools.MyMsgBox.Mess("Nie właściwy numer zlecenia");
                ClearFields();
                textEditZlecNr.Focus();
                return;
            }

            // The finishing mode must be set and its numeric value must be at most 5.
            if (sposobZakoncz == TypyZakonczenia.Brak || (int)sposobZakoncz > 5)
            {
                AppTools.MyMsgBox.Mess("Błędny sposób zakończenia zlecenia");
                ClearFields();
                textEditZlecNr.Focus();
                return;
            }

            if (zlecProd.Produkt.TypSkladnika == "M" && !KonfigAplikacjiGlobalny.PobierzKonfig().ZezwalajNaZleceniaNaMaterialy)
            {
                AppTools.MyMsgBox.Mess("Nie można raportować zlecenia na materiały");
                return;
            }

            if (konfig.wyswietlajKomPotwierdzeniaWykonaniaZlecenia)
                if (!AppTools.MyMsgBox.NieTak("Czy potwierdzasz wykonanie zlecenia ?")) { textEditZlecNr.Focus(); return; }

            // Remaining quantity: planned minus issued when without documents, otherwise planned
            // minus executed minus defects; e.g. planned 100, executed 60, defects 5 gives 35.
            decimal Ilosc;
            if (bezDokum)
                Ilosc = zlecProd.Ilosc - zlecProd.IloscWydana;
            else
                Ilosc = zlecProd.Ilosc - zlecProd.IloscWykonana - zlecProd.IloscBrakow;

            decimal Brak = (decimal)spinEditBrakow.EditValue;

            // The entered quantity includes defects: entering 20 with 3 defects gives 17 executed;
            // more defects than the entry is rejected.
            decimal ilosc_wykonana = (decimal)spinEditIlosc.EditValue - Brak;
            if (ilosc_wykonana < 0)
            {
                AppTools.MyMsgBox.Mess("Ilość wykonana jest ujemna - ilość wykonana powinna zawierac również ilość braków");
                spinEditIlosc.Focus();
                return;
            }
            // Going past the remainder is blocked unless allowed globally: remaining 35, entered
            // 40 with 2 defects gives 38 executed, over 35.
            if (Ilosc < ilosc_wykonana && !KonfigAplikacjiGlobalny.PobierzKonfig().CzyZezwalacNaRaportowaniePonadIloscPlanowana)
            {
                AppTools.MyMsgBox.Mess("Raportowana ilość przekracza planowaną - ta operacja jest zabroniona");
                spinEditIlosc.Focus();
                return;
            }
            // Without a component list, an entry above the remainder needs confirmation, because
            // more components must then be issued.
            if (!czyListaSklad && Ilosc < (ilosc_wykonana + Brak))
                if (!AppTools.MyMsgBox.NieTak("Przekroczono zaplanowaną ilość produktu.\nKoniczne będzie wydanie dodatkowej ilości składników.\nCzy na pewno chcesz to zrobić ?"))
                {
                    spinEditIlosc.Focus();
                    return;
                }

            // Without documents, closing is refused while the remainder is larger than the
            // executed quantity.
            if (bezDokum && checkEditZakoncz.Checked && Ilosc > zlecProd.IloscWykonana)
            {
                AppTools.MyMsgBox.Mess("Nie można zamknąć zlecenia bez realizacji wszystkich wydań");
                checkEditZakoncz.Focus();
                return;

            }
            // Closing with less than the remainder reported needs confirmation, since the order
            // can't be reported after that.
            if (Ilosc > (ilosc_wykonana + Brak) && (bool)checkEditZakoncz.EditValue)
                if (!AppTools.MyMsgBox.NieTak("Zamykasz zlecenie bez wykonania wszystkich produktów.\nUniemożliwi to dalsze raportowanie tego zlecenia.\nCzy na pewno chcesz to zrobić ?"))
                {
                    spinEditIlosc.Focus();
                    return;
                }
            // Work entries, then operation counts, are checked against the entered total before
            // anything is written.
            if (!checkPracList(ilosc_wykonana + Brak, Brak))
            {
                spinEditIlosc.Focus();
                return;
            }
            //sprawdz czy ilosc operacji nie jest większa niż ilość wykonana
            if (!checkIloscOperacji(ilosc_wykonana + Brak)) 
                return;

            // Passed: the remainder, the executed quantity without defects, and the defects.
            zapis(Ilosc, ilosc_wykonana, Brak);

            AppTools.MyMsgBox.Wait();
            // When the form closes after saving, the XPOZLECPROD lock is released first; otherwise
            // the form is cleared and the order list reloaded for the next report.
            if (czyZamykac)
            {
                AppTools.AppLock.DbUnLock(Db.AppSqlConn, Db.SqlBaza, "XPOZLECPROD", "");
                Close();
            }
            else
            {
                ClearFields();
                xpServerCollectionSourceZlecenia.Reload();
                textEditZlecNr.Focus();
            }
            logger.Trace("KONIEC - zapisz raport");
        }
        #endregion
    }
}
