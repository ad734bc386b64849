/*
 * Manages a forecast plan kept in lista, which maps each date to the goods planned for it with
 * their quantities. zaladujPlan fills lista from a saved plan header and its positions, calls
 * initData and can restore a stored analysis result from an attachment. zapiszPlan walks lista and
 * creates or updates XpoPlanyPoz records in the shared _session, then runs an optional epilog
 * object. Other handlers add entries to lista from all goods or from open production orders, and
 * use lista and dsWynik for demand totals, a simulation view and a movement history query. The
 * isSaved flag links loading and saving: zapiszPlan returns without writing anything while it is
 * true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.Baza.Ds;
using static Alrizo.Baza.Ds.DsSkladniki;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tasks;
using Alrizo.Baza.Serwisy.Struktura;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Alrizo.GUI.Forms.Symulacja;
using Alrizo.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;


namespace Alrizo.GUI.Forms
{
    public partial class Prognoza : XtraForm
    {
        /// <summary>
        /// Progress handler for the background worker: each ReportProgress call moves the shared
        /// message-box progress bar forward by one step, whatever percentage was passed.
        /// </summary>
        private void worker_UpdatujPostep(object sender, ProgressChangedEventArgs e)
        {
            AppTools.MyMsgBox.ProgBarNextStep();
        }
        /// <summary>
        /// Background work routine that puts every good from _listaWszystkichTowarow into lista
        /// under today's date with quantity 1. ReportProgress runs once per good, so the bar moves
        /// once for every item, skipped ones included.
        /// </summary>
        private void worker_WczytajTowaryDoPrognozy(object sender, DoWorkEventArgs e)
        {
            var dzis = DateTime.Now.Date;
            var produktyIloscNaDzis = new Dictionary<XpoTowary, decimal>();
            foreach (XpoTowary prod in _listaWszystkichTowarow)
            {
                (sender as BackgroundWorker).ReportProgress(1);
                // Goods whose TowarWidok is null are skipped. If reading TowarWidok throws, the
                // exception is swallowed and the good is still added.
                try
                {
                    if (prod.TowarWidok == null)
                        continue;
                }
                catch (Exception)
                {
                }
                // Dictionary.Add throws on a duplicate key, so the same XpoTowary must not appear
                // twice in _listaWszystkichTowarow.
                produktyIloscNaDzis.Add(prod, 1);
            }

            // All goods are merged into lista under today's date with the time removed, once the
            // loop has finished; this runs on the worker's thread.
            DodajTowaryDoListyDlaDaty(dzis, produktyIloscNaDzis, lista);
        }
        /// <summary>
        /// Builds one SkladnikiRow for a planned good and does not attach it. Product data comes
        /// from the XpoTowary, and quantities and order references come from the PozycjaDoAnalizy.
        /// NewSkladnikiRow only gives the row the table's schema, so the caller must still add it
        /// to the table.
        /// </summary>
        private static SkladnikiRow WyliczSkladnikZPozycji(KeyValuePair<XpoTowary, PozycjaDoAnalizy> towarIlosc,
      DateTime naDate, int id, SkladnikiDataTable skladniki)
        {
            var prod = towarIlosc.Key;
            // Called before the price, minimum stock and batch size are copied below.
            prod.ZaladujDaneZMagazynu();
            var row = skladniki.NewSkladnikiRow();
            row.Id = id;
            row.TowarId = prod.TowId;
            row.Kod = prod.Kod;
            row.Nazwa = prod.Nazwa;
            row.Opis = prod.Opis;
            row.Jm = prod.Jednostka;
            row.Ilosc = towarIlosc.Value.Ilosc;
            row.Cena = prod.OstatniaCenaZakupu;
            row.StanMin = prod.StanMin;
            row.WielkoscPartii = prod.WielkoscPartii;
            // Value is quantity times the last purchase price, rounded to two decimals. For
            // example, 2 × 1.0125 = 2.025 becomes 2.02, because Decimal.Round rounds half to even
            // by default.
            row.Wartosc = Decimal.Round(row.Ilosc * row.Cena, 2);
            row.IloscZrealizowana = towarIlosc.Value.IloscZrealizowana;
            row.IloscNaZleceniach = towarIlosc.Value.IloscNaZleceniach;
            if (towarIlosc.Value.Wariant != null)
            {
                row.IdWariant = towarIlosc.Value.Wariant.Oid;
            }
            // A non-empty description on the analysed position replaces the product's own
            // description set above.
            if (!string.IsNullOrEmpty(towarIlosc.Value.Opis))
            {
                row.Opis = towarIlosc.Value.Opis;
            }
            // Each order number is appended followed by ";;", so orders A and B give "A;;B;;".
            // Original numbers are appended only when present, so the two strings can hold
            // different counts.
            foreach (var zamowienie in towarIlosc.Value.Zamowienia)
            {
                row.Zamowienia += zamowienie.NumerZamowienia + ";;";
                if (!string.IsNullOrEmpty(zamowienie.NumerZamowieniaOryginalny))
                {
                    row.ZamowieniaOryginalne += zamowienie.NumerZamowieniaOryginalny + ";;";
                }
            }
            // DataPlanu and TerminRealizacjiPozycji are set through the string indexer. The
            // deadline column stays unset when the position has no date.
            row["DataPlanu"] = naDate;
            if (towarIlosc.Value.TerminRealizacji.HasValue)
            {
                row["TerminRealizacjiPozycji"] = towarIlosc.Value.TerminRealizacji;
            }
            return row;
        }
        /// <summary>
        /// Reads this row's good's stock across all warehouses returned by StanySerwis and caches
        /// it in stanDlaTowaru under the good's id. Add throws if that id is already cached, so
        /// this must run once per good.
        /// </summary>
        private void WyliczStanyDlaSkladnika(SkladnikiRow row)
        {

            var magazyny = StanySerwis.PobierzMagazyny();
            var stany = StanySerwis.PobierzStanyDlaTowarowIMagazynow(new List<int> { row.TowarId }, magazyny);
            stanDlaTowaru.Add(row.TowarId, stany);
        }
        /// <summary>
        /// Gives the XPO view the form's shared _session, so its objects come from the same session
        /// used to load and save plans.
        /// </summary>
        private void xpView1_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            e.Session = _session;
        }
        private void xtraTabControl_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Loads a saved plan into lista. It can clear the current list after the user confirms,
        /// groups the plan's positions by date, rebuilds the data through initData and restores a
        /// stored analysis result if one exists. With a null argPlan only the clearing step runs.
        /// </summary>
        private void zaladujPlan(XpoPlanyNag argPlan)
        {
            // A plan still flagged as generating orders is unflagged and saved before it is
            // loaded.
            if (argPlan != null && argPlan.PlanWTrakcieGenerowaniaZlecen)
            {
                argPlan.PlanWTrakcieGenerowaniaZlecen = false;
                argPlan.Save();
            }

            bool continueLoading = true;
            // If the user declines clearing, the existing entries stay and the plan's positions
            // are merged into them.
            if (lista != null && lista.Count > 0)
            {
                if (!AppTools.MyMsgBox.TakNie("Czy wyczyścić obecną listę?"))
                {
                    continueLoading = false;
                }
            }
            if (continueLoading)
            {
                if (dsProd != null)
                    dsProd.Skladniki.Clear();
                if (lista != null)
                {
                    lista.Clear();
                }
                else
                {
                    // After this block lista is never null, because declining is only possible
                    // when it already holds entries.
                    lista = new SortedDictionary<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>>();
                }
            }
            if (argPlan != null)
            {
                AppTools.MyMsgBox.Wait("Ładowanie planu");
                foreach (var item in argPlan.Pozycje)
                {

                    // Positions without a date get DataPlanowejPozycji, and that date is written
                    // back to the position so the later argPlan.Save stores it.
                    DateTime dataPozycji = DataPlanowejPozycji;
                    if (item.DataPozycji.HasValue)
                    {
                        dataPozycji = item.DataPozycji.Value;
                    }
                    else
                    {
                        item.DataPozycji = dataPozycji;
                    }
                    // One inner dictionary per date; each position is passed to DodajTowarDoListy
                    // together with the bucket for its date.
                    if (!lista.ContainsKey(dataPozycji))
                    {
                        lista.Add(dataPozycji, new Dictionary<XpoTowary, PozycjaDoAnalizy>());
                    }
                    DodajTowarDoListy(item, lista[dataPozycji]);
                }
                argPlan.Save();
                initData();
                wybranyPlan = argPlan;
                // The plan counts as saved only if the list was cleared first. Merged content
                // stays unsaved, so zapiszPlan will write it.
                isSaved = continueLoading;

                // Załaduj wynik analizy zapotrzebowania z załącznika
                var zalacznikiSrw = new Alrizo.Baza.Serwisy.ZalacznikiSrw();
                // Takes the first attachment whose name contains "wynikPrognozy", compared
                // case-sensitively. A null Nazwa would throw here.
                var zalacznikWynik = zalacznikiSrw.PobierzZalacznikiDlaObiektu<Zalacznik>(argPlan)
                    .FirstOrDefault(z => z.Nazwa.Contains("wynikPrognozy"));
                AppTools.MyMsgBox.Wait("Ładowanie wyniku analizy");
                if (zalacznikWynik != null)
                {
                    var skladniki = new SkladnikiDataTable();
                    // The attachment is read as XML into a new SkladnikiDataTable, which is handed
                    // to ZaladujWynik with the plan's date and two empty strings.
                    skladniki.ReadXml(zalacznikiSrw.PobierzSciezkeDoZalacznika(zalacznikWynik));
                    ZaladujWynik(argPlan.Data, skladniki, string.Empty, string.Empty);
                }

                AppTools.MyMsgBox.Wait();
            }
        }
        /// <summary>
        /// Writes lista to the database as plan positions. If no plan is selected, or the user
        /// picks save-as-new, it asks for a name and creates a new XpoPlanyNag with one position
        /// per date and good. Otherwise it updates the selected plan, matching positions by good
        /// and date. In both paths the optional EpilogPrognozyPlanu gets the plan, the newly
        /// created positions and a map from each written position to its source entry.
        /// </summary>
        private void zapiszPlan()
        {
            if (isSaved)
            {
                return;
            }
            if (lista.Count == 0)
            {
                AppTools.MyMsgBox.Mess("Pusta listaPw produktów");
                return;
            }
            if (wybranyPlan != null)
            {
                // When NieTak returns true, the selected plan is dropped so the new-plan path
                // below runs.
                if (AppTools.MyMsgBox.NieTak("Czy zapisać jako nowy plan ?"))
                {
                    wybranyPlan = null;
                }
            }

            // May be null; it is checked before each use below.
            var epilogPlanu = FabrykaObiektow.Fabryka.GetInstance< EpilogPrognozyPlanu>(false);
            var lastCreated = new List<XpoPlanyPoz>();
            var pozycjeDoZapisania = new Dictionary<XpoPlanyPoz, PozycjaDoAnalizy>();

            if (wybranyPlan == null)
            {
                var getName = new EditNazwa();
                getName.Text = "Podaj nazwę planu";
                getName.TextEdit.EditValue = "";
                // On Cancel or an empty name nothing is created and isSaved is left unchanged.
                if (getName.ShowDialog(this) == DialogResult.OK && (string)getName.TextEdit.EditValue != "")
                {
                    wybranyPlan = new XpoPlanyNag(_session);
                    wybranyPlan.Nazwa = (string)getName.TextEdit.EditValue;
                    foreach (var planowaneProduktyNaDanyDzien in lista)
                    {
                        foreach (var item in planowaneProduktyNaDanyDzien.Value)
                        {
                            // Goods, orders and variants are fetched again by Oid through
                            // _session, so the new positions refer to objects owned by the session
                            // that saves them.
                            var towar = _session.GetObjectByKey<XpoTowary>(item.Key.Oid);
                            var xpoPlanyPoz = new XpoPlanyPoz(_session);

                            xpoPlanyPoz.Towar = towar;
                            xpoPlanyPoz.Ilosc = item.Value.Ilosc;
                            xpoPlanyPoz.DataPozycji = planowaneProduktyNaDanyDzien.Key;
                            xpoPlanyPoz.TerminRealizacjiPozycji = item.Value.TerminRealizacji;


                            foreach (var zamowienieDlaPozycji in item.Value.Zamowienia)
                            {
                                xpoPlanyPoz.ZamowieniaDlaPozycji.Add(new PozycjaPlanuZamowienie(_session)
                                {
                                    IdZamowienia = zamowienieDlaPozycji.IdZamowienia,
                                    IdPozycjiZamowienia = zamowienieDlaPozycji.IdPozycjiZamowienia,
                                    Pozycja = xpoPlanyPoz,
                                    Uwagi = zamowienieDlaPozycji.Uwagi,
                                    NumerZamowienia = zamowienieDlaPozycji.NumerZamowienia,
                                    NumerZamowieniaOryginalny = zamowienieDlaPozycji.NumerZamowieniaOryginalny
                                });
                                // Each order's remarks are appended to the position's Uwagi with
                                // no separator.
                                xpoPlanyPoz.Uwagi += zamowienieDlaPozycji.Uwagi;
                            }

                            foreach (var realizacjaPozycji in item.Value.Realizacje)
                            {
                                var zlecenie = _session.GetObjectByKey<XpoZlecenia>(realizacjaPozycji.Zlecenie.Oid);
                                xpoPlanyPoz.RealizacjePozycji.Add(new PozycjaPlanuRealizacja(_session)
                                {
                                    Pozycja = xpoPlanyPoz,
                                    ZlecenieRealizujace = zlecenie
                                });
                            }

                            if (item.Value.Wariant != null)
                            {
                                var wariant = _session.GetObjectByKey<XpoWarianty>(item.Value.Wariant.Oid);
                                xpoPlanyPoz.Wariant = wariant;
                            }

                            xpoPlanyPoz.Plan = wybranyPlan;
                            wybranyPlan.Pozycje.Add(xpoPlanyPoz);

                            lastCreated.Add(xpoPlanyPoz);
                            // Every position here is newly created, so the keys added to the map
                            // are distinct.
                            pozycjeDoZapisania.Add(xpoPlanyPoz, item.Value);
                        }
                    }
                    wybranyPlan.Save();
                    if (epilogPlanu != null)
                        epilogPlanu.Wykonaj(wybranyPlan, lastCreated, pozycjeDoZapisania);
                    // After saving, the plan lookup's collection is reloaded and the new plan
                    // selected, then the list is marked as saved.
                    collPlan.Reload();
                    lookUpPlan.Refresh();
                    lookUpPlan.EditValue = wybranyPlan;
                    isSaved = true;
                }
            }
            else
            {
                // The selected plan is reloaded by Oid into _session so that the comparisons below
                // use objects from that session.
                wybranyPlan = _session.GetObjectByKey<XpoPlanyNag>(wybranyPlan.Oid);
                foreach (var planowaneProduktyNaDanyDzien in lista)
                {
                    foreach (var item in planowaneProduktyNaDanyDzien.Value)
                    {
                        var towar = _session.GetObjectByKey<XpoTowary>(item.Key.Oid);
                        // An existing position matches on the same good and the same date, and
                        // only the first match is updated. Plan positions that are not in lista
                        // are left as they are.
                        var pozycjaPlanu =
                           wybranyPlan.Pozycje.FirstOrDefault(p => p.Towar == towar && p.DataPozycji == planowaneProduktyNaDanyDzien.Key);
                        if (pozycjaPlanu == null)
                        {
                            pozycjaPlanu = new XpoPlanyPoz(_session);
                            pozycjaPlanu.Plan = wybranyPlan;
                            wybranyPlan.Pozycje.Add(pozycjaPlanu);
                            // Only positions created here go into lastCreated; updated positions
                            // appear only in pozycjeDoZapisania.
                            lastCreated.Add(pozycjaPlanu);
                        }
                        pozycjaPlanu.Towar = towar;
                        pozycjaPlanu.Ilosc = item.Value.Ilosc;
                        pozycjaPlanu.DataPozycji = planowaneProduktyNaDanyDzien.Key;
                        pozycjaPlanu.TerminRealizacjiPozycji = item.Value.TerminRealizacji;
                        if (!pozycjeDoZapisania.ContainsKey(pozycjaPlanu))
                        {
                            pozycjeDoZapisania.Add(pozycjaPlanu, item.Value);
                        }
                        foreach (var zamowienieDlaPozycji in item.Value.Zamowienia)
                        {
                            // An order link is added only if no link with the same IdZamowienia
                            // and IdPozycjiZamowienia exists, so saving again adds neither links
                            // nor remarks twice.
                            if (pozycjaPlanu.ZamowieniaDlaPozycji.Any(zamowienie => zamowienie.IdPozycjiZamowienia == zamowienieDlaPozycji.IdPozycjiZamowienia && zamowienie.IdZamowienia == zamowienieDlaPozycji.IdZamowienia) == false)
                            {
                                pozycjaPlanu.ZamowieniaDlaPozycji.Add(new PozycjaPlanuZamowienie(_session)
                                {
                                    IdZamowienia = zamowienieDlaPozycji.IdZamowienia,
                                    NumerZamowienia = zamowienieDlaPozycji.NumerZamowienia,
                                    NumerZamowieniaOryginalny = zamowienieDlaPozycji.NumerZamowieniaOryginalny,
                                    IdPozycjiZamowienia = zamowienieDlaPozycji.IdPozycjiZamowienia,
                                    Pozycja = pozycjaPlanu,
                                    Uwagi = zamowienieDlaPozycji.Uwagi
                                });
                                pozycjaPlanu.Uwagi += zamowienieDlaPozycji.Uwagi;
                            }
                        }
                        foreach (var realizacjaPozycji in item.Value.Realizacje)
                        {
                            // A realisation link is added only if no existing ZlecenieRealizujace
                            // equals the entry's Zlecenie under the == operator; the new link uses
                            // the session copy fetched by Oid.
                            if (pozycjaPlanu.RealizacjePozycji.Any(realizacja => realizacja.ZlecenieRealizujace == realizacjaPozycji.Zlecenie) == false)
                            {
                                var zlecenie = _session.GetObjectByKey<XpoZlecenia>(realizacjaPozycji.Zlecenie.Oid);
                                pozycjaPlanu.RealizacjePozycji.Add(new PozycjaPlanuRealizacja(_session)
                                {
                                    Pozycja = pozycjaPlanu,
                                    ZlecenieRealizujace = zlecenie
                                });
                            }
                        }

                        if (item.Value.Wariant != null)
                        {
                            var wariant = _session.GetObjectByKey<XpoWarianty>(item.Value.Wariant.Oid);
                            pozycjaPlanu.Wariant = wariant;
                        }

                        pozycjaPlanu.DataPozycji = planowaneProduktyNaDanyDzien.Key;
                    }
                }
                wybranyPlan.Save();
                if (epilogPlanu != null)
                    epilogPlanu.Wykonaj(wybranyPlan, lastCreated, pozycjeDoZapisania);
                isSaved = true;
            }
        }
        /// <summary>
        /// On closing, the global config is refreshed, the date-based stock checkbox is stored in
        /// it and the config is saved, so the choice carries over to the next time the form opens.
        /// </summary>
        private void Prognoza_FormClosing(object sender, FormClosingEventArgs e)
        {
            KonfigAplikacjiGlobalny.OdswiezKonfigGlobalny(null);
            var konf = KonfigAplikacjiGlobalny.PobierzKonfig();
            konf.PrognozaLiczycStanyNaDate = checkEditLiczycStanyNaDate.Checked;
            konf.zapiszSie();
        }
        /// <summary>
        /// Opens the demand analysis view for the collected products. With none collected, it shows
        /// an alarm asking the user to run the analysis first.
        /// </summary>
        private void buttonPrzeanalizujZapotrzebowanie_Click(object sender, EventArgs e)
        {
            if (analizaZapotrzebowaniaProduktow.Count > 0)
            {
                new PrognozaZapotrzebowaniaView(_session, analizaZapotrzebowaniaProduktow).ShowDialog(this);
            }
            else
            {
                AppTools.MyMsgBox.Uwaga("Brak produktów do analizy - prosze o wykonanie analizy", "", AppTools.FmUwaga.RodzajKomunikatu.Alarm);
            }
        }
        /// <summary>
        /// Adds to cacheZapotrzebowania the sub-variant demand of product-type variants ordered in
        /// the chosen date range. The service expands each product variant's structure, and
        /// quantities for the same Oid are summed; for example, two variants needing 2 and 3 of one
        /// component give 5. The cache is not reset here, so each click adds onto the earlier
        /// totals.
        /// </summary>
        private void iloscDlaZKJakoSkladowaButton_Click(object sender, EventArgs e)
        {
            var dataOd = dateEditZKOd.DateTime;
            var dataDo = dateEditZKDo.DateTime;
            var zapotrzebowaniaNaWarianty = prognozaZamowieniaSerwis.WyliczZapotrzebowania(dataOd, dataDo);
            foreach (var item in zapotrzebowaniaNaWarianty.Keys)
            {
                if (item.Produkt.TypSkladnika.Equals(_typSkladnikaProdukt))
                {
                    var zapotrzebowaniaNaPodrzednieWarianty = prognozaZamowieniaSerwis.WyliczStrukture(item, zapotrzebowaniaNaWarianty[item]);
                    foreach (var itemStruktury in zapotrzebowaniaNaPodrzednieWarianty)
                    {
                        if (!cacheZapotrzebowania.ContainsKey(itemStruktury.Key.Oid))
                        {
                            cacheZapotrzebowania.Add(itemStruktury.Key.Oid, itemStruktury.Value);
                        }
                        else
                        {
                            cacheZapotrzebowania[itemStruktury.Key.Oid] += itemStruktury.Value;
                        }
                    }
                }
            }

            // Forces the product grid to redraw after the cache has changed.
            gridViewProd.LayoutChanged();
        }
        /// <summary>
        /// Lets the user pick open production orders in a date range. Each picked order's remaining
        /// quantity is added to today's entry in lista and as a new row in dsProd.Skladniki.
        /// </summary>
        private void dodajZeZlecenButton_Click(object sender, EventArgs e)
        {
            // The upper bound passed is midnight of the day after dateEditZLDo; for example, a
            // range ending on a given day passes the next day's 00:00.
            var zleceniaFrom = new OtwarteZleceniaView(pozycjePrognozySerwis.PobierzOtwarteZlecenia(_session, dateEditZLOd.DateTime.Date, dateEditZLDo.DateTime.Date.AddDays(1)));
            zleceniaFrom.StartPosition = FormStartPosition.CenterParent;
            if (zleceniaFrom.ShowDialog(this) == DialogResult.OK)
            {
                var dzis = DateTime.Now;
                var dzisDataBezCzasu = dzis.Date;
                var wariantyProduktow = (from s in zleceniaFrom.WybraneZlecenia select s.WariantZlecenia).ToList();
                foreach (var zlecenie in zleceniaFrom.WybraneZlecenia)
                {
                    // Remaining quantity is planned minus done: 100 planned and 30 done gives 70.
                    // The result can be zero or negative if more was produced than planned.
                    var iloscDoWyprodukowania = zlecenie.ZlecenieGlowne.IloscPlan - zlecenie.ZlecenieGlowne.IloscWykonana;
                    var produkt = zlecenie.ProduktGlowny;
                    var wariant = zlecenie.WariantZlecenia;

                    // Orders without a main product or without a variant are skipped with no
                    // message.
                    if (produkt != null && wariant != null)
                    {
                        if (!lista.ContainsKey(dzisDataBezCzasu))
                        {
                            lista.Add(dzisDataBezCzasu, new Dictionary<XpoTowary, PozycjaDoAnalizy>());
                        }

                        produkt.ZaladujDaneZMagazynu();
                        var row = dsProd.Skladniki.NewSkladnikiRow();
                        // The new Id is one more than the largest existing Id, or 1 for an empty
                        // table; for example, ids 1, 2 and 5 give 6.
                        row.Id = dsProd.Skladniki.Count > 0 ? dsProd.Skladniki.Max(s => s.Id) + 1 : 1;
                        row.TowarId = produkt.TowId;
                        row.IdWariant = wariant.Oid;
                        row.Kod = produkt.Kod;
                        row.Nazwa = produkt.Nazwa;
                        row.Opis = produkt.Opis;
                        row.Ilosc = iloscDoWyprodukowania;
                        row.Cena = produkt.OstatniaCenaZakupu;
                        row.Jm = produkt.Jednostka;
                        row.StanMin = produkt.StanMin;
                        row.WielkoscPartii = produkt.WielkoscPartii;
                        row.Wartosc = Decimal.Round(row.Ilosc * row.Cena, 2);
                        dsProd.Skladniki.AddSkladnikiRow(row);
                        row["DataPlanu"] = dzisDataBezCzasu;
                        // The remaining quantity goes to DodajTowarDoListy with the order's
                        // variant and no analysed position.
                        DodajTowarDoListy(zlecenie.ProduktGlowny, iloscDoWyprodukowania, lista[dzisDataBezCzasu], wariant, null);
                    }
                }
            }
        }
        /// <summary>
        /// Collects the data rows behind a grid view in their current display order, walking row
        /// handles from 0 upward until IsValidRowHandle fails.
        /// </summary>
        private List<SkladnikiRow> PobierzWiersze(GridView gridView)
        {
            var wiersze = new List<SkladnikiRow>();
            for (int i = 0; gridView.IsValidRowHandle(i); i++)
            {
                var v = (DataRowView)gridView.GetRow(i);
                wiersze.Add((SkladnikiRow)v.Row);
            }
            return wiersze;
        }
        /// <summary>
        /// Simulates the whole plan. Entries from every date are combined per good into dataTowarow
        /// through DodajTowarDoListy, then passed to SymulacjaPresenter together with the checked
        /// warehouses and the material demand from dsWynik.
        /// </summary>
        private void cmdWyswietlSymulacje_Click(object sender, EventArgs e)
        {
            var dataTowarow = new Dictionary<XpoTowary, PozycjaDoAnalizy>();
            foreach (var planowaneProduktyNaDanyDzien in lista)
            {
                foreach (var item in planowaneProduktyNaDanyDzien.Value)
                {
                    DodajTowarDoListy(item.Key, item.Value.Ilosc, dataTowarow, item.Value.Wariant, item.Value);
                }
            }
            var scanProds = new List<SymulacjaPresenter.SymulujDlaTowaru>();
            foreach (var item in dataTowarow)
            {
                scanProds.Add(
                    new SymulacjaPresenter.SymulujDlaTowaru
                    {
                        Ilosc = item.Value.Ilosc,
                        Towar = item.Key,
                        Wariant = item.Value.Wariant
                    });
            }
            // Material demand is computed only while dsWynik is empty. Otherwise the existing
            // result is reused, even if lista has changed since.
            if (dsWynik.Skladniki.Count == 0)
            {
                WyliczZapotrzebowanieNaMaterialy();
            }
            // Each result row overrides the calculated demand for its good with that row's
            // Potrzeby value.
            var nadpisania = dsWynik.Skladniki.ToList().Select(sk => new Alrizo.API.Struktura.Modele.NadpisanieZapotrzebowaniaTowaru()
            {
                IdMagazynoweTowaru = sk.TowarId,
                WyliczoneZapotrzebowanie = sk.Potrzeby,
            }).ToList();
            var widok = new SymulacjaWidok(false);
            // Warehouse ids come from the Id column of the items checked in checkedListBilansMag.
            new SymulacjaPresenter(widok, scanProds, _session, checkedListBilansMag.CheckedItems.Cast<DataRowView>().Select(r => (int)r["Id"]).ToList())
            {
                NadpisanieZapotrzebowania = nadpisania
            }.PokazWidok(this, false, false);
        }

        /// <summary>
        /// Loads warehouse movements over the last N months for every good in lista and in dsWynik,
        /// stores them in analizaRuchuTowarow and refreshes both grids. Ids are made distinct only
        /// within one date, so the id array can hold repeats across dates and result rows.
        /// </summary>
        private void simpleButtonWyliczZuzycie_Click(object sender, EventArgs e)
        {
            analizaRuchuTowarow = new List<Alrizo.Types.Modele.Stany.RuchTowaru>();
            var idTowarSzukanych = new List<int>();
            foreach (var planowaneProduktyNaDanyDzien in lista)
            {
                idTowarSzukanych.AddRange(planowaneProduktyNaDanyDzien.Value.Keys.Select(tw => tw.TowId).Distinct().ToList());

            }
            idTowarSzukanych.AddRange(dsWynik.Skladniki.Select(skl => skl.TowarId));
            // The spin value is cut to an int. A value of 6 gives a window from six months before
            // the current moment up to now.
            var okres = (int)spinEditZuzycieIloscMiesiecy.Value;
            var dzis = DateTime.Now;
            var wstecz = dzis.AddMonths(-okres);
            analizaRuchuTowarow = Db.Mag.KonkretnyMagazyn.PobierzRuchyTowarowZaOkres(idTowarSzukanych.ToArray(), wstecz, dzis);
            gridProd.RefreshDataSource();
            gridWynik.RefreshDataSource();
        }

        /// <summary>
        /// Disposes the designer's component container when disposing is requested, then passes the
        /// call on to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
