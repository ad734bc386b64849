/*
 * Records production output against a production order, either for a single sub-order or
 * collectively for one department, and keeps a table of what has been reported. The constructors
 * take an order and sub-order, a warehouse report-list file, or nothing. Each then sets up the
 * selectors, and the parameterless one also checks the user's right to report. CheckNumer parses
 * an entered order number, finds the matching objects through the XPO session and prepares the
 * view. Saving goes through zapis, which records the realization, prints labels, appends a row to
 * tabelaRaportow and saves the last documents, or deletes them again on failure. collPrac holds
 * the per-worker reports, whose sums checkPracList and checkIlRap reconcile with the entered
 * quantity and scrap.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.IO;
using System.Collections.Generic;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Tools.Logowanie;
using DevExpress.XtraEditors.Controls;
using Alrizo.Baza.Core;
using DevExpress.Data.Filtering;
using DevExpress.XtraLayout.Utils;
using Alrizo.Types;

namespace Alrizo
{
	public partial class Raporty : DevExpress.XtraEditors.XtraForm
	{
	    /// <summary>
	    /// Used only in zapis, to log the exception when a report cannot be saved.
	    /// </summary>
	    private Logger logger = new Logger("Raporty");
	    /// <summary>
	    /// Recipient restriction: empty means any recipient. It is set from the first row of the
	    /// loaded file, or from each row added while a file is set, and CheckNumer then rejects
	    /// orders for other recipients.
	    /// </summary>
	    private string kodOdbiorcy = "";
	    /// <summary>
	    /// Path of the XML report list. Empty keeps the rows in memory only, and addToList then
	    /// writes nothing to disk.
	    /// </summary>
	    private string plikRaportow = "";
	    /// <summary>
	    /// The file constructor replaces this table with dsMagazyn.Raporty, so that reading XML
	    /// into its DataSet fills it.
	    /// </summary>
	    private DatasetMagazyn.RaportyDataTable tabelaRaportow = new DatasetMagazyn.RaportyDataTable();
	    /// <summary>
	    /// Per-worker reports for the current order. It is replaced by an empty collection after
	    /// each successful save and in ClearOnlyFields.
	    /// </summary>
	    private XPEmptyCollection collPrac = new XPEmptyCollection(typeof(XpoRaporty));
	    private KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();
	    /// <summary>
	    /// Set to true by ClearOnlyFields. checkIlRap may overwrite the entered amounts with worker
	    /// sums while this is true or czyListaSklad is false.
	    /// </summary>
	    private bool czyPustaListaSklad = true;
	    /// <summary>
	    /// Filled by WyliczListeSkladnikow before the component list dialog opens. Its count is
	    /// shown once the dialog closes.
	    /// </summary>
	    List<SkladnikZlecenia> skladniki = new List<SkladnikZlecenia>();
	    private KonfigAplikacji konfiguracja = KonfigAplikacji.PobierzKonfig();

        /// <summary>
        /// raportowanie analizujac program czy na podstawie str kodowej
        /// </summary>
        public Raporty(XpoZlecenia argZlec, int argPodZlecNr, Pracownik argPracownik)
		{
            // Kept so that the reports created in checkPracList and
            // InicjalizujListeRaportowPracownikow are assigned to this worker.
            pracownik = argPracownik;

		    // Reuses the order's session, so objects found later by CheckNumer live in the same
		    // session as the order.
		    _sesja = argZlec.Session;

            AppTools.MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
		    InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;

            // The session reload with true and the object reload both refresh the order from
            // storage before raporty reads it.
            _sesja.Reload(argZlec, true);
            argZlec.Reload();

		    setWybMag();
		    setNumerRo();
		    setWybKateg();
		    // The worker path always reports as non-collective.
		    raporty(argZlec, argPodZlecNr, false);
		}

		/// <summary>
		/// raportowanie przez wykorzystanie programu
		/// </summary>
		/// <param name="argZlec">zlecenie</param>
		/// <param name="argPodZlecNr">numer podzlecenia</param>
		/// <param name="argZbiorczy">wskazuje czy jest zleceniem zbiorczym</param>
		public Raporty(XpoZlecenia argZlec, int argPodZlecNr, bool argZbiorczy)
		{
            _sesja = argZlec.Session;
            AppTools.MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
		    InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;

            // Unlike the worker constructor, only the object itself is reloaded here.
            argZlec.Reload();

            setWybMag();
            setNumerRo();
            setWybKateg();
            // argZbiorczy chooses the collective path, the same choice CheckNumer makes from the
            // parsed number.
            raporty(argZlec, argPodZlecNr, argZbiorczy);
		}

        /// <summary>
        /// raportowanie z magazynu
        /// </summary>
		public Raporty(string argListaRap, bool argCzyTylkoWyroby)
		{
		    // No order is given, so a fresh session comes from the factory.
		    _sesja = FabrykaSesjiXpo.PobierzNowaSesje();
            AppTools.MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
		    plikRaportow = argListaRap;
		    tylkoWyroby = argCzyTylkoWyroby;
		    InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
		    // Swapped for the dataset's table so that ReadXml on its DataSet fills the table this
		    // form uses.
		    tabelaRaportow = dsMagazyn.Raporty;
            // When the path is empty or the file is missing, the table stays empty and kodOdbiorcy
            // stays empty, so any recipient is accepted.
            if (plikRaportow != "" && File.Exists(plikRaportow))
            {
                tabelaRaportow.DataSet.ReadXml(plikRaportow, XmlReadMode.InferSchema);
                if (tabelaRaportow.Count > 0)
                {
                    // The first row fixes the recipient. For example, a file whose first row has
                    // Kontrah K1 makes CheckNumer accept only orders for K1.
                    kodOdbiorcy = tabelaRaportow[0].Kontrah;
                }

            }

            // Unlike the order constructors, setNumerRo is not called here.
            setWybMag();
            setWybKateg();
        }

        /// <summary>
        /// raportowanie z magazynu
        /// </summary>
        public Raporty()
        {
            _sesja = FabrykaSesjiXpo.PobierzNowaSesje();
            AppTools.MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            // Without the "raport" right the form skips the warehouse, category and field setup
            // below and closes as soon as it is shown.
            if (Db.Upraw.GetAuth("raport") == false)
            {
                // The Load handler clears the wait message with the argument-less Wait call and
                // then closes the form.
                Load += (s, e) => { AppTools.MyMsgBox.Wait(); Close(); };
                return;
            }
            setWybMag();
            setWybKateg();
            
            // Resets the order state and releases the XPOZLECPROD application lock.
            ClearFields();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			    if (components != null)
			    {
			        components.Dispose();
			    }
			}
			base.Dispose( disposing );
		}

	    /// <summary>
	    /// wykonuje ewentualny zapis raportu
	    /// </summary>
	    protected void zapis(decimal argIlPlan, decimal argIlWykon, decimal argIlBrak)
        {
            try
            {
                // The document date is applied only when the editor holds a real date. Otherwise
                // the value left by the last finally, null, stays.
                if (dateEditDataRaportu.EditValue != null && dateEditDataRaportu.DateTime > DateTime.MinValue)
                {
                    Db.Mag.DataDokumentow = (DateTime)dateEditDataRaportu.EditValue;
                }

                // The argument order differs from zapis itself: realizuj takes plan, scrap, done,
                // while zapis takes plan, done, scrap.
                realizuj(argIlPlan, argIlBrak, argIlWykon);

                // Labels are printed for the completed quantity only, not for scrap.
                zlecProd.PrintEtyk(argIlWykon);
                Ilosc = argIlWykon;

                // The list row holds good plus scrap. For example, 10 done and 2 scrap give a row
                // with Ilosc 12.
                addToList(zlecProd, argIlWykon + argIlBrak);
                // Starts the next report with no worker entries.
                collPrac = new XPEmptyCollection(typeof(XpoRaporty));
                // Runs only after every earlier step succeeded. On an exception the catch calls
                // DelLastDocs instead and reloads zlecProd.
                zlecProd.SaveLastDocs();

            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                zlecProd.DelLastDocs();
                zlecProd.Reload();

                // Forces the warning to be shown.
                AppTools.MyMsgBox.CzyWyswietlac = true;
                AppTools.MyMsgBox.Uwaga("Nie mogę zapisać tego raportu "+ zlecProd.PelnyNumer, e.ToString());
                // After a failed save the box is checked and disabled, so it cannot be unchecked
                // in this state.
                checkZablokuj.Checked = true;
                checkZablokuj.Enabled = false;
            }
            finally
            {
                // Cleared whether the save succeeded or failed, so documents created later do not
                // inherit the report date.
                Db.Mag.DataDokumentow = null;
            }
        }

	    private void addToList(XpoZleceniaProdukcyjne argZlec, decimal argIlosc)
	    {
            var r = tabelaRaportow.NewRaportyRow();
            r.Numer = argZlec.PelnyNumer;
	        r.Produkt = argZlec.Produkt.Kod;
	        r.Kontrah = argZlec.Zlecenie.KodOdbiorcy;
	        r.Ilosc = argIlosc;
            tabelaRaportow.AddRaportyRow(r);
            // Marks the new row unchanged before it is written out.
            tabelaRaportow.AcceptChanges();
            // With a file set, the recipient restriction follows the last saved row, and the whole
            // table is rewritten to the file each time.
            if (plikRaportow != "")
            {
                kodOdbiorcy = r.Kontrah;
                tabelaRaportow.WriteXml(plikRaportow); 
            }
            
        }

	    /// <summary>
		/// zakończenie pracy programu
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
		    Close();
        }

		/// <summary>
		/// zakończenie pracy programu
		/// </summary>
		private void btnExit_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		    Close();
        }

        /// <summary>
		/// pokazuje listę składników dla zlecenia raportowania
		/// </summary>
		private void btnListaSurowcow_Click(object sender, System.EventArgs e)
        {

            // Without the zlec_materialy right the button does nothing.
            if (Db.Upraw.GetAuth("zlec_materialy") == false)
            {
                return;
            }
			// Recomputes skladniki before the dialog. The dialog receives this same list instance,
			// and its count is read after the dialog closes.
			WyliczListeSkladnikow();

		    var ls  = new ListaSurowcow(skladniki, zlecProd, _sesja) {Text = "Lista składników zlecenia : " + zlecProd.PelnyNumer};
		    ls.ShowDialog(this);
            textEditIlWybSur.EditValue = skladniki.Count;
        }

		/// <summary>
		/// zapis raportu produkcji
		/// </summary>
		private void btnZapisz_Click(object sender, System.EventArgs e)
		{
			// zbiorcze is set by CheckNumer from the parsed number and cleared by ClearZlec.
			if (zbiorcze)
			{
				zapiszRaporty();
			}
			else
			{
				zapiszRaport();
			}
		}

	    /// <summary>
	    /// sprawdza czy nie przekraczam ilości operacji do raportowania
	    /// </summary>
	    bool checkIloscOperacji(decimal argIlosc)
	    {
	        // When operation control is off, every quantity is accepted without a query.
	        if (Param.CzyKontrolowacOperacje == false)
	        {
	            return true;
	        }
            AppTools.MyMsgBox.Wait("Proszę czekać... kontroluję operacje");
	        
            // The service takes a typed list, so the worker reports are copied out of collPrac.
            List<XpoRaporty> lr = new List<XpoRaporty>();
            foreach (XpoRaporty i in collPrac)
            {
                lr.Add(i);
            }
            WynikSprawdzaniaIloscOperacji res = RaportySerwis.SprawdzIloscOperacji(zlecProd, argIlosc, lr);
            AppTools.MyMsgBox.Wait();

            // On a shortfall the missing operations are shown in a dialog and false is returned.
            if (res.CzyIloscPoprawna == false)
            {
                AppTools.MyMsgBox.Mess("Brak wystarczającej ilości operacji");
                var wynik = new ListaOperacji { Text = "Lista brakujących operacji" };
                wynik.grid.DataSource = res.ZaraportowaneOperacjeZIlosciami;
                wynik.ShowDialog(this);
            }
            return res.CzyIloscPoprawna;

        }

		/// <summary>
		/// upewnia się o sumowaniu raportów
		/// </summary>
		bool checkIlRap()
		{
			decimal il, br;
			il = 0;
			br = 0;

		    bool res = true;

			// Entered amounts may be replaced by worker sums only when czyListaSklad is false or
			// czyPustaListaSklad is still true.
			bool czyDopisywac = czyListaSklad == false || czyPustaListaSklad  == true ;

		    foreach (XpoRaporty x in collPrac)
			{
				il += x.Ilosc;
				br += x.IlBrak;
		    }


		    // Example: 10 entered and workers summing to 8. Answering yes (a mistake) returns
		    // false, which re-opens the worker dialog in cmdPrac_Click. Answering no sets the
		    // quantity to 8 if overwriting is allowed, and otherwise returns false.
		    if (spinEditIlosc.Value != il)
	        {
	            if (AppTools.MyMsgBox.TakNie("Raportowana ilość produktów = " + spinEditIlosc.Value + "\nSuma przydzielonych produktów do pracowników = " + il + "\nCzy nastąpiła pomyłka ?"))
	            {
	                res = false;
	            }
	            else
	            {
	                if (czyDopisywac == true)
	                {
                        res = true;
		                spinEditIlosc.Value = il;
	                }
	                else
	                {
	                    AppTools.MyMsgBox.Mess("Nie można już zmienić ilości do produkcji");
                        res = false;
	                }
	            }
	        }

			// The same reconciliation is done for scrap against the sum of IlBrak.
			if (spinEditBrakow.Value != br)
			{
				if (AppTools.MyMsgBox.TakNie("Raportowana ilość braków produktów = " + spinEditBrakow.Value + "\nSuma przydzielonych braków produktów do pracowników = " + br + "\nCzy nastąpiła pomyłka ?"))
				{
					res = false;
				}
				else
				{
					if (czyDopisywac == true)
					{
						res = true;
						spinEditBrakow.Value = br;
					}
					else
					{
						AppTools.MyMsgBox.Mess("Nie można już zmienić ilości do produkcji");
						res = false;
					}
				}
			}

			return res;
        }

		#region CheckKey

		private void CheckKey(int argKey)
		{
			// The last key is cleared on every call.
			lastKey = 0;
			// Escape asks for confirmation. Declining returns focus to the order number field.
			if (argKey == (int)Keys.Escape)
			{
				if (AppTools.MyMsgBox.NieTak("Czy chcesz wyjść z raportowania ?"))
				{
					Close();
				}
				else
				{
					textEditZlecNr.Focus();
				}
			}
			// F2 opens the production order lookup.
			if (argKey == (int)Keys.F2)
			{
				lookUpEditZlecProd.Focus();
				lookUpEditZlecProd.ShowPopup();
			}
		}

        #endregion

        #region CheckNumer

        /// <summary>
        /// The last order number processed, upper-cased. Each rejection resets it to "" so the same
        /// number can be entered again.
        /// </summary>
        private string numer = "";

		private void CheckNumer()
		{
            // Returns early when the text equals the last processed number. numer holds the
            // upper-cased text, but it is compared with the raw editor text.
            if (numer != "" && numer == textEditZlecNr.EditValue.ToString())
            {
                return;
            }

            numer = textEditZlecNr.EditValue.ToString().ToUpper();
			if (numer == string.Empty)
			{
				return;
			}

			// Clears before parsing, so the previous order's fields and worker reports are dropped
			// even if the new number turns out invalid.
			ClearOnlyFields();

		    // Parsing yields the type, year, order number, sub-order number, department number and
		    // the collective flag.
		    var sn = ZleceniaProdukcyjneSerwis.SparsujNumerZleceniaProdukcyjnego(numer);
		    if (sn.CzyNumerJestPoprawny == false)
		    {
		        AppTools.MyMsgBox.Uwaga("Błędny numer zlecenia", sn.OpisBledu);
		        return;
		    }

		    zbiorcze = sn.CzyZbiorczy;
            string typZlec = sn.Typ;
		    int rok = sn.Rok;
			int zlecNr = sn.NumerZlecenia;
			int podzlecNr = sn.NumerPodzlecenia;
			int wydzialNr = sn.NumerWydzialu;

			// The collective path needs a department of at least 1. It finds the main order by
			// year, type and number, then a production order whose component goods belong to that
			// department, then the sub-orders on that department.
			if (zbiorcze)
			{
			    // The worker list button is hidden, and cmdPrac_Click also returns early for
			    // collective reports.
			    cmdPracitem.Visibility = LayoutVisibility.Never;

				if (wydzialNr < 1)
				{
					AppTools.MyMsgBox.Mess("Nie znaleziony wydział");
					numer = "";
					return;
				}

				// odszukuje zlec glowne
			    var zlGlowne = (XpoZlecenia)_sesja.FindObject(typeof(XpoZlecenia), new GroupOperator(new BinaryOperator("Rok", rok), new BinaryOperator("TypZlecenia", typZlec), new BinaryOperator("Nr", zlecNr)));

				if (zlGlowne == null)
				{
					AppTools.MyMsgBox.Mess("Zlecenie gówne nie znalezione");
					numer = "";
					return;
				}
				zlecGlowne = zlGlowne;

                XpoZleceniaProdukcyjne zlecenieProdukcyjne = (XpoZleceniaProdukcyjne)_sesja.FindObject(typeof(XpoZleceniaProdukcyjne), new GroupOperator(GroupOperatorType.And,
                                                                        new BinaryOperator("Zlecenie.Rok", rok),
                                                                        new BinaryOperator("Zlecenie.TypZlecenia", typZlec),
                                                                        new BinaryOperator("Zlecenie.Nr", zlecNr),
                                                                        new BinaryOperator("Skladnik.Towar.Wydzial.Numer", wydzialNr)));

                if (zlecenieProdukcyjne == null)
                {
                    AppTools.MyMsgBox.Mess("Nie znalezione zlecenie produkcyjne");
                    numer = "";
                    return;
                }

                zlecProd = zlecenieProdukcyjne;

                // Collects the sub-orders of the main order on this department by zlecProd.Numer.
                // None found rejects the number.
                zlecenia = Alrizo.Baza.Tabele.ZleceniaLogika.Instancja.ZnajdzPodzleceniaNaWydziale(zlecGlowne, zlecProd.Numer, true);
                if (zlecenia.Count < 1)
				{
					AppTools.MyMsgBox.Mess("Brak zleceń na tym wydziale");
					numer = "";
					return;
				}
				InicjalizujWidokDlaZbiorczychRaportow();
			}
			else
			{
			    cmdPracitem.Visibility = LayoutVisibility.Always;

                // Matches the exact sub-order. It excludes ZlecenieKl and ZlecenieWysylki orders
                // and requires Towar to be set.
                XpoZleceniaProdukcyjne zlecenieProdukcyjne = (XpoZleceniaProdukcyjne)_sesja.FindObject(typeof(XpoZleceniaProdukcyjne), new GroupOperator(GroupOperatorType.And,
                                                                        new BinaryOperator("Zlecenie.Rok", rok),
                                                                        new BinaryOperator("Zlecenie.TypZlecenia", typZlec),
                                                                        new BinaryOperator("ZlecenieKl", false),
                                                                        new BinaryOperator("ZlecenieWysylki", false),
                                                                        new NotOperator(new NullOperator("Towar")),
                                                                        new BinaryOperator("Zlecenie.Nr", zlecNr),
                                                                        new BinaryOperator("Numer", podzlecNr)));
                
                // tylkoWyroby comes from the file constructor. Only orders whose CzyGlownyProdukt
                // is true are accepted then.
                if (tylkoWyroby && zlecenieProdukcyjne != null && !zlecenieProdukcyjne.CzyGlownyProdukt())
				{
                    AppTools.MyMsgBox.Mess("Raportować można tylko zlecenie głowne - wyrób");
					numer = "";
					return;
				}


				// Applies the recipient restriction taken from the report file or the last saved
				// row.
				if (kodOdbiorcy != "")
				{
					if (zlecenieProdukcyjne != null && zlecenieProdukcyjne.Zlecenie.KodOdbiorcy != kodOdbiorcy)
					{
						AppTools.MyMsgBox.Mess("Raport może być tylko dla odbiorcy : " + kodOdbiorcy);
						numer = "";
						return;
					}
				}
				zlecProd = zlecenieProdukcyjne;
				if (zlecProd == null)
				{
					AppTools.MyMsgBox.Mess("Numer zlecenia nie znaleziony");
					numer = "";
					return;
				}

				// Orders with an Agregujace reference cannot be reported.
				if (zlecProd.Agregujace != null)
				{
					numer = "";
					AppTools.MyMsgBox.Mess("Nie można raportować zleceń zagregowanych");
					return;
				}

				// Refreshes the order before the single-report view reads its quantities.
				zlecProd.Reload();
				InicjalizujWidokDlaPojedynczegoRaportu();
			}
		}

        #endregion

        #region Ustawienia kategorii
        private void checkOneKateg_CheckedChanged(object sender, EventArgs e)
        {
            // Refreshes the global configuration first, so the change is saved over current
            // values. It is saved only while categories are shown in reporting.
            KonfigAplikacjiGlobalny.OdswiezKonfigGlobalny();
            var konfig = KonfigAplikacjiGlobalny.PobierzKonfig();
            if (konfig.CzyPokazacKategorieWRaportowaniu == true)
            {
                konfig.CzyWspolnaKategoriaWRaportowaniu = checkOneKateg.Checked;
                konfig.zapiszSie();
                setKateg();
            }
        }

		#endregion

		/// <summary>
		/// sprawdzam czy raporty pracowników odpowiadają ilościom raportowanym
		/// </summary>
		/// <param name="argIlosc">argumenty z okien raportowania</param>
		private bool checkPracList(decimal argIlosc, decimal argBraki)
		{
		    bool result = true;

            // Collective reports skip this check and always pass.
            if (zbiorcze == false)
            {
                decimal il, br;
                il = 0;
                br = 0;

                foreach (XpoRaporty x in collPrac)
                {
                    il += x.Ilosc;
                    br += x.IlBrak;
                }

                // With no worker entries, one report is created for the whole amount. For example,
                // 10 and 2 give one report of 10 with 2 scrap, assigned to pracownik when set.
                if ((collPrac).Count == 0)
                {
                    XpoRaporty xpoRaport;

                    if (pracownik != null)
                    {
                        xpoRaport = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd, pracownik);
                    }
                    else
                    {
                        xpoRaport = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd);
                    }

                    xpoRaport.Ilosc = argIlosc;
                    xpoRaport.IlBrak = argBraki;
                    if (dateEditDataRaportu.EditValue != null)
                    {
                        xpoRaport.Data = (DateTime)dateEditDataRaportu.EditValue;
                    }
                    xpoRaport.Zmiana = (int)textZmiana.EditValue;
                    collPrac.Add(xpoRaport);
                }
                else if ((collPrac).Count == 1)
                {
                    ((XpoRaporty)collPrac[0]).Ilosc = argIlosc;
                    ((XpoRaporty)collPrac[0]).IlBrak = argBraki;

                    // A single entry takes the entered amounts. Its shift is overwritten only when
                    // czyUstawione is false.
                    if (((XpoRaporty)collPrac[0]).czyUstawione == false)
                    {
                        ((XpoRaporty)collPrac[0]).Zmiana = (int)textZmiana.EditValue;
                    }
                }
                else
                {
                    // With two or more entries the sums must match. For example, 6 + 3 = 9 against
                    // 10 entered shows a message and returns false.
                    if (il != argIlosc || br != argBraki)
                    {
                        AppTools.MyMsgBox.Mess("Ilość niezgodna z ilością na liście raportów pracowników");
                        result = false;
                    }
                }
            }

            return result;
        }

        #region ClearFields

        private void ClearFields()
		{
            ClearZlec();
			ClearOnlyFields();
            // Releases the application lock on XPOZLECPROD with an empty key.
            AppTools.AppLock.DbUnLock(Db.AppSqlConn, Db.SqlBaza, "XPOZLECPROD", "");
		}

		private void ClearOnlyFields()
		{
            // Disables saving and hides the inputs until a new order is loaded. It also drops the
            // components, worker reports, main order and sub-order list, but leaves the order
            // number itself.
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

			// Unlike InicjalizujListeRaportowPracownikow, this empty collection is created without
			// _sesja.
			collPrac = new XPEmptyCollection(typeof(XpoRaporty));
			czyPustaListaSklad = true;
			zlecGlowne = null;
			zlecenia = null;
		}

		private void ClearZlec()
		{
			// Resets the order identity, the end type and the collective flag. ClearFields runs
			// this before ClearOnlyFields.
			sposobZakoncz = TypyZakonczenia.Normalny;
			numer = "";
			zlecProd = null;
			textEditZlecNr.Text = "";
			checkNr = false;
			zbiorcze = false;
		}
		#endregion

		#region cmdPrac
		private void cmdPrac_Click(object sender, System.EventArgs e)
		{
			if (zbiorcze)
			{
				return;
			}
		    // The dialog is shown again until checkIlRap returns true, that is, until the sums are
		    // accepted or copied into the entered amounts.
		    RapPrac rapP = new RapPrac(_sesja, collPrac, zlecProd, (DateTime)dateEditDataRaportu.EditValue, (int)textZmiana.EditValue);
            do
			{
                rapP.ShowDialog(this);
            } while (checkIlRap() == false);
		}
		#endregion

	    private void deletePracList()
	    {
	        // Iterates a copy, so the deletes do not run while collPrac itself is being
	        // enumerated.
	        ArrayList arr = new ArrayList();
            foreach (XpoRaporty r in collPrac)
            {
                arr.Add(r);
            }

            foreach (XpoRaporty arr1 in arr)
            {
                // Each report is marked deleted and then saved through RaportySerwis.
                arr1.Delete();
                RaportySerwis.ZapiszRaport(arr1);
            }
        }

		private void Form_Activated(object sender, System.EventArgs e)
		{
		    // Records this form as the application's current form each time it is activated.
		    App.CurrentForm = this;
		}

	    private void InicjalizujListeRaportowPracownikow()
	    {
		    // Unlike ClearOnlyFields, this collection is bound to the form's session.
		    collPrac = new XPEmptyCollection(_sesja, typeof(XpoRaporty));
	        // A single report starts with one entry carrying the current shift and date. A
	        // collective report starts empty.
	        if (zbiorcze == false)
	        {
	            XpoRaporty r;
                if (pracownik != null)
                {
                    r = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd, pracownik);
                }
                else
                {
                    r = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd);
                }
	            r.Zmiana = (int)textZmiana.EditValue;
	            r.Data = (DateTime)dateEditDataRaportu.EditValue;
	            collPrac.Add(r);
	        }
	        
        }
    }
}
