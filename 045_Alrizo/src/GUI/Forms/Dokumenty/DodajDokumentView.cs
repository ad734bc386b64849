/*
 * Shows the components of the given production orders as editable rows and turns them into
 * internal issue (RW) or transfer (MM) warehouse documents. The constructor loads saved settings
 * and warehouse lists, then builds the rows; InicjalizujDane rebuilds them whenever a checkbox
 * changes how rows are filtered or formatted. The user edits quantities and warehouses in the grid
 * or through the selection buttons, can add extra components, and presses Wydanie.
 * btnRozchod_Click then sends control to wystawDokumentRW or wystawDokumentMM, which share
 * listaPozycji and _pozycje with the grid. When the form closes, its settings are written back to
 * the general configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using Alrizo.Baza.Serwisy.Zlecenia;
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using Alrizo.Baza.Helpers;
using Alrizo.GUI.Modele;
using Alrizo.Baza.Serwisy;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using Alrizo.Baza;
using Alrizo.Types.Modele.Stany;
using System.Data;
using Alrizo.GUI.Forms.Raporty;
using Alrizo.Baza.Tabele.Zlecenia;
using DevExpress.Utils.Extensions;

namespace Alrizo.GUI.Forms.Dokumenty
{
    public partial class DodajDokumentView : XtraForm
    {
        /// <summary>
        /// The orders passed to the constructor, kept so every rebuild of the rows starts from the
        /// same list.
        /// </summary>
        List<XpoZleceniaProdukcyjne> zleceniaProodukcyjne = new List<XpoZleceniaProdukcyjne>();
        /// <summary>
        /// Rows grouped by the parent production order of their component; these keys decide which
        /// orders get documents and reservations.
        /// </summary>
        private Dictionary<XpoZleceniaProdukcyjne, List<PozycjaDokumentuDTO>> listaPozycji;
        /// <summary>
        /// Session of the first passed order, used for configuration reads and writes and for the
        /// component picker; it stays null when no orders are given.
        /// </summary>
        private DevExpress.Xpo.Session _sesja;
        /// <summary>
        /// When set, a component added by hand goes only to this order's main production order
        /// instead of to every order in listaPozycji.
        /// </summary>
        private XpoZlecenia zlecenie;
        /// <summary>
        /// Flat list of all rows, bound to the grid and used as the print data source.
        /// </summary>
        private List<PozycjaDokumentuDTO> _pozycje;
        private List<DatasetMagazyn.MagazynyRow> _magazyny;
        /// <summary>
        /// Warehouse ids used for every stock query, read once when the form is created.
        /// </summary>
        private List<int> magazyny = StanySerwis.PobierzMagazyny();
        private TypDokumentu _typDokumentu;

        /// <summary>
        /// The document type is stored before InitializeComponent because Inicjalizuj shows or
        /// hides the transfer-only controls from it.
        /// </summary>
        public DodajDokumentView(   List<XpoZleceniaProdukcyjne> _zlecenia,
                                    TypDokumentu typDokumentu
                                )
        {
            this._typDokumentu = typDokumentu;
            InitializeComponent();
            // Replaces the Font scaling mode set in InitializeComponent with DPI scaling.
            AutoScaleMode = AutoScaleMode.Dpi;
            if (_zlecenia != null && _zlecenia.Count > 0)
            {
                _sesja = _zlecenia[0].Session;
            }
            this.zleceniaProodukcyjne=_zlecenia;
            Text = "Dodaj dokument";
            Inicjalizuj();
        }
        /// <summary>
        /// Order matters: saved checkbox states are restored first, the warehouse tables are filled
        /// before rows are built, and the precision handler is attached last so restoring its saved
        /// state does not rebuild the rows.
        /// </summary>
        private void Inicjalizuj()
        {
            inicjalizujDlaTypuDokumentu();
            // Each saved setting is a "True"/"False" string; an empty value keeps the designer
            // default, and any other text makes bool.Parse throw during form construction.
            var kontrolowacPrecyzjeKonfig=
                XpoKonfiguracja.zwrocKonfigOgolny(_sesja, $"{nameof(DodajDokumentView)}.CzyKontrolowacPrecyzje");

            if (!string.IsNullOrEmpty(kontrolowacPrecyzjeKonfig))
            {
                checkEditKontrolowacPrecyzje.Checked = bool.Parse(kontrolowacPrecyzjeKonfig);
            }

            var zmieniacMagazynyPrzesunietychKonfig =
               XpoKonfiguracja.zwrocKonfigOgolny(_sesja, $"{nameof(DodajDokumentView)}.czyZmieniacMagazynyDlaPrzesunietych");

            if (!string.IsNullOrEmpty(zmieniacMagazynyPrzesunietychKonfig))
            {
                checkEditZmieniacMagazynyDlaPrzesunietych.Checked = bool.Parse(zmieniacMagazynyPrzesunietychKonfig);
            }

            var pokazywacPolproduktyKonfig =
              XpoKonfiguracja.zwrocKonfigOgolny(_sesja, $"{nameof(DodajDokumentView)}.czyPokazywacPolprodukty");

            // This checkbox already has a CheckedChanged handler from the designer, so changing it
            // here builds the rows once before the warehouse tables are refreshed; the
            // InicjalizujDane call further down builds them again.
            if (!string.IsNullOrEmpty(pokazywacPolproduktyKonfig))
            {
                checkEditPokazywacPolprodukty.Checked = bool.Parse(pokazywacPolproduktyKonfig);
            }

            var czyAktualizowacStruktureKonfig =
              XpoKonfiguracja.zwrocKonfigOgolny(_sesja, $"{nameof(DodajDokumentView)}.czyAktualizowacStrukture");

            if (!string.IsNullOrEmpty(czyAktualizowacStruktureKonfig))
            {
                checkEditCzyAktualizowacStrukture.Checked = bool.Parse(czyAktualizowacStruktureKonfig);
            }

            // Printing uses this form's own report only when a configuration exists for it; the
            // default handler is removed first so a click does not run both.
            if (Alrizo.UI.Utils.Reports.ReportsConfiguration.doesConfigurationExists(new PrzesunieciaMMSurowcowReport(), string.Empty))
            {
                formLay.btnDrukuj.Click -= new System.EventHandler(formLay.btnDrukuj_Click);
                this.formLay.btnDrukuj.Click += new EventHandler(this.btnDrukuj_Click);
            }

            Db.Mag.FillMagazyny();
            dvMagazyny.Table = Db.Mag.DsMagazyn.Magazyny;
            Db.Mag.FillPracownicy();
            dvPracownicy.Table = Db.Mag.DsMagazyn.Pracownicy;

            // Warehouses are set before the rows are built so the lookups have their lists ready.
            InicjalizujMagazyny();
            InicjalizujDane(zleceniaProodukcyjne);
            checkEditKontrolowacPrecyzje.CheckedChanged += new System.EventHandler(this.checkEditKontrolowacPrecyzje_CheckedChanged);
        }

        /// <summary>
        /// Only RW and MM are accepted; any other type throws from the constructor and the form is
        /// never shown.
        /// </summary>
        private void inicjalizujDlaTypuDokumentu()
        {
            switch (_typDokumentu)
            {
                case TypDokumentu.RW:
                    colMagazynDocelowy.Visible = false;
                    // The layout items tagged "MM" are the destination warehouse lookup, its "set
                    // for selected" button and the "change warehouses for transferred" checkbox.
                    layoutControl.Items.Where(i => (string)i.Tag == "MM").ForEach(item =>
                    {
                        item.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    });
                    break;
                case TypDokumentu.MM:
                    colMagazynDocelowy.Visible = true;
                    layoutControl.Items.Where(i => (string)i.Tag == "MM").ForEach(item =>
                    {
                        item.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    });
                    break;
                default:
                    throw new Exception($"Błędny rodzaj dokumentu : {_typDokumentu}");
            }
        }

        /// <summary>
        /// Default warehouses come from the parameters, then a saved id overrides each one; a saved
        /// value that is not an integer makes int.Parse throw.
        /// </summary>
        private void InicjalizujMagazyny()
        {
            var magWej = Param.GetMagId(RodzajMagazynu.prod_w);
            var magDel = Param.GetMagId(RodzajMagazynu.prod);
            lookUpEditMagazynWejsciowy.EditValue = magWej;
            lookUpEditMagazynDocelowy.EditValue = magDel;
            var konfiguracjaMagazynWejsciowy =
                XpoKonfiguracja.zwrocKonfigOgolny(_sesja, $"{nameof(DodajDokumentView)}.MagazynWejsciowy");

            if (!string.IsNullOrEmpty(konfiguracjaMagazynWejsciowy))
            {
                lookUpEditMagazynWejsciowy.EditValue = int.Parse(konfiguracjaMagazynWejsciowy);
            }

            var konfiguracjaMagazynDocelowy =
               XpoKonfiguracja.zwrocKonfigOgolny(_sesja, $"{nameof(DodajDokumentView)}.MagazynDocelowy");

            if (!string.IsNullOrEmpty(konfiguracjaMagazynDocelowy))
            {
                lookUpEditMagazynDocelowy.EditValue = int.Parse(konfiguracjaMagazynDocelowy);
            }
        }

        /// <summary>
        /// Builds every row from scratch, so quantities, warehouses and components added by hand
        /// are lost whenever a checkbox triggers a rebuild.
        /// </summary>
        private void InicjalizujDane(List<XpoZleceniaProdukcyjne> zlecenia)
        {
            listaPozycji = new Dictionary<XpoZleceniaProdukcyjne, List<PozycjaDokumentuDTO>>();
            _pozycje = new List<PozycjaDokumentuDTO>();
            var precyzja = checkEditKontrolowacPrecyzje.Checked;
            var pokazujPolprodukty = checkEditPokazywacPolprodukty.Checked;
            _magazyny = Db.Mag.DsMagazyn.Magazyny.ToList();
            // A null list is treated as empty, giving an empty grid.
            foreach (var zlec in zlecenia ?? new List<XpoZleceniaProdukcyjne>())
            {
                var skladniki = zlec.KolekcjaSkladnikow;
                var towaryIds = skladniki.Select(skl => skl.Towar.TowId).ToList();
                // Stock levels and deliveries are fetched once per order for all its components,
                // then matched to rows below.
                var stany = StanySerwis.PobierzStanyDlaTowarowIMagazynow(towaryIds, magazyny);
                var dostawy = DostawySerwis.PobierzDostawy(towaryIds, null, zlec.Zlecenie);
                foreach (var skladnik in skladniki)
                {
                    // Materials (type "M") always get a row; other component types only when
                    // half-products are shown. Components without goods are skipped.
                    if (skladnik.Towar != null
                        && (skladnik.Towar.TypSkladnika == "M" || pokazujPolprodukty)
                        )
                    {
                        // A row is filed under the component's parent production order, which need
                        // not be the order being iterated; components without one get no row.
                        var zlecProd = skladnik.GetParentZlecProd();
                        if (zlecProd != null)
                        {
                            var item = new PozycjaDokumentuDTO(skladnik, precyzja,_magazyny, dostawy);
                            _pozycje.Add(item);
                            if (!listaPozycji.ContainsKey(zlecProd))
                            {
                                listaPozycji.Add(zlecProd, new List<PozycjaDokumentuDTO>());
                            }
                            listaPozycji[zlecProd].Add(item);
                            // Each row gets the stock entries of its own goods across all
                            // warehouses in magazyny, shown in the "Stany" detail view.
                            var stanyDlaTowaru =
                                stany.Where(st => st.IdTowaruWSystemiMagazynowym == item.Towar.TowId).ToList();

                            if (stanyDlaTowaru != null)
                            {
                                item.Stany.AddRange(stanyDlaTowaru);
                            }
                        }
                    }
                }
            }
            // The grid is rebound to the new list so it drops rows from any earlier build.
            gridControlSkladniki.DataSource = _pozycje;
            gridControlSkladniki.Refresh();
        }

        /// <summary>
        /// Any exception while issuing is caught and shown, and the form closes in every case,
        /// including after an error; a null source warehouse unboxes to a NullReferenceException
        /// caught here.
        /// </summary>
        private void btnRozchod_Click(object sender, EventArgs e)
        {
            if (!SprawdzCzySaStanyDlaMaterialow())
            {
                AppTools.MyMsgBox.Mess("Wystąpił problem ze stanami");
                return;
            }
            try
            {

                int magWejsciowyId = (int)lookUpEditMagazynWejsciowy.EditValue;
                int magDelId = (int)(lookUpEditMagazynDocelowy.EditValue ?? 0);
                var przesunieciaMmSurowca = new List<PozycjaDokumentuDTO>();
                foreach (var zlProd in listaPozycji.Values)
                {
                    // Keeps rows with a positive quantity; for MM they also need a destination
                    // warehouse.
                    przesunieciaMmSurowca.AddRange(
                        zlProd.Where(p => p.IloscDoRozchodu > 0m && 
                                    (p.MagazynDocelowy != null || this._typDokumentu != TypDokumentu.MM)
                                    )
                        );
                }

                ZawDok[] zawartoscDokumentu = makeSkladList(przesunieciaMmSurowca, false);

                AppTools.MyMsgBox.Wait("Usuwam stare dokumenty rezerwacji");
                AppTools.MyMsgBox.Wait("Wystawiam dokumenty");

                // Each issuing method regroups the rows itself, so the combined list built above
                // serves only as a starting value.
                switch (_typDokumentu)
                {
                    case TypDokumentu.MM:
                        wystawDokumentMM(zawartoscDokumentu);
                        break;
                    case TypDokumentu.RW:
                        wystawDokumentRW(zawartoscDokumentu);
                        break;
                }
            }
            catch (Exception ex)
            {
                AppTools.MyMsgBox.Uwaga(
                "Wystapil problem",
                ex.ToString(),
                AppTools.FmUwaga.RodzajKomunikatu.Ok);
            }
            AppTools.MyMsgBox.Wait();
            this.Close();
        }

        /// <summary>
        /// One RW document is issued per order and source warehouse; reservations of the issued
        /// goods are dropped while the order's other reservations are put back afterwards, and the
        /// parent orders' status is recalculated.
        /// </summary>
        private void wystawDokumentRW(ZawDok[] zawartoscDokumentu)
        {
            int magWejsciowyId = (int)lookUpEditMagazynWejsciowy.EditValue;
            StringBuilder komunikat = new StringBuilder();

            // An empty "received by" lookup passes null to the documents.
            int? odebralId = null;
            if (lookUpEditOdebral.EditValue != null)
            {
                odebralId = (int)lookUpEditOdebral.EditValue;
            }

            var pozostaleRezerwacje = new Dictionary<XpoZleceniaProdukcyjne, List<(string Typ, bool CzyPp, ZawDok[] Zawartosc)>>();
            foreach (var zlProd in listaPozycji.Keys)
            {
                // Old reservations of an order with rows to issue are removed before its documents
                // are issued; the lines of the goods it does not issue are kept aside to be
                // reserved again.
                var wydawane = listaPozycji[zlProd].Where(p => p.IloscDoRozchodu > 0m).Select(p => p.Towar.TowId).ToList();
                if (wydawane.Count > 0)
                {
                    // Keeps the lines of each RP or PP document whose goods are not being issued,
                    // remembering the reservation kind ("P" for the Produkcja2 source, else "M")
                    // and whether it was a PP document.
                    pozostaleRezerwacje[zlProd] = zlProd.Dokumenty.Cast<XpoDokumenty>().Where(d => d.Typ == TypDokumentu.RP || d.Typ == TypDokumentu.PP)
                        .Select(d => (d.Zrodlo == ZrodloDokumentu.Produkcja2 ? "P" : "M", d.Typ == TypDokumentu.PP,
                            d.Pozycje.Select(p => p.ZwrocPozycjeDokumentu()).Where(z => !wydawane.Contains(z.TowId)).ToArray())).ToList();
                    // Deletion happens before issuing, and only for orders that have rows to
                    // issue.
                    zlProd.DelDokRez();
                }
                var pozycje = listaPozycji[zlProd].Where(p => p.IloscDoRozchodu > 0m);

                // Rows are split by source warehouse, one document each: rows A and B from
                // warehouse 1 and C from warehouse 2 give two RW documents, {A, B} and {C}.
                var pozycjeGrupowaneWgMagazynu =
                    pozycje.GroupBy(p => p.MagazynWejsciowy).Select(g => new { IdWejsciowegoMagazynu = g.Key, Zawartosc = g });

                foreach (var grupaPozycji in pozycjeGrupowaneWgMagazynu)
                {
                    magWejsciowyId = grupaPozycji.IdWejsciowegoMagazynu;
                    zawartoscDokumentu = makeSkladList(grupaPozycji.Zawartosc.ToList(), false);
                    var dokument =
                            ZleceniaProdukcyjneSerwis.WystawDokumentDlaZlecenia(

                                    TypDokumentu.RW,
                                    zlProd: zlProd,
                                    zlozenie: zawartoscDokumentu,
                                    uwagi: string.Empty,
                                    magWejsciowyId: magWejsciowyId,
                                    magDelId: 0,
                                    opis:$"Zlecenie: {zlProd?.PelnyNumer} | ZK: {zlProd?.Zlecenie?.NumerZamowienia??String.Empty}",
                                    odebral: odebralId
                                    );
                    komunikat.AppendLine(dokument.Numer);
                }
            }

            // No document means no order had positive rows, so no reservations were deleted either
            // and returning here loses nothing.
            if (String.IsNullOrEmpty(komunikat.ToString()))
            {
                AppTools.MyMsgBox.Mess($"Nie wystawiłem żadnych dokumentów. Proszę sprawdzić czy ustawiono poprawnie magazyny docelowe oraz ilości do rozchodu.");
                return;
            }
            else
            {
                AppTools.MyMsgBox.Mess($"Wystawiłem dokumenty : {Environment.NewLine} {komunikat.ToString()}");
            }

            // Puts back the reservations kept aside before deletion, with their original kind and
            // PP flag.
            foreach (var rezerwacje in pozostaleRezerwacje)
            {
                foreach (var rezerwacja in rezerwacje.Value)
                {
                    ZleceniaProdukcyjneSerwis.PutRez(rezerwacja.Typ, rezerwacje.Key, rezerwacja.CzyPp, rezerwacja.Zawartosc);
                }
            }

            AppTools.MyMsgBox.Wait("Przeliczam rezerwacje");
            // Several production orders can share one parent order; grouping calls SetStatZ and
            // Save once per parent.
            var listaZlecen = listaPozycji.Keys.GroupBy(zp => zp.Zlecenie).Select(z => z.Key).ToList();
            foreach (var zl in listaZlecen)
            {
                zl.SetStatZ(true);
                zl.Save();
            }
        }


        /// <summary>
        /// Issues one MM per order, destination and source warehouse, then rebuilds reservations in
        /// the destination warehouses, restores the other goods' reservations and, if asked, moves
        /// the order's goods to their new warehouse.
        /// </summary>
        private void wystawDokumentMM(ZawDok[] zawartoscDokumentu)
        {
            int magWejsciowyId = (int)lookUpEditMagazynWejsciowy.EditValue;
            int magDelId = (int)(lookUpEditMagazynDocelowy.EditValue ?? 0);
            StringBuilder komunikat = new StringBuilder();

            int? odebralId = null;
            if (lookUpEditOdebral.EditValue != null)
            {
                odebralId = (int)lookUpEditOdebral.EditValue;
            }
     
            var pozostaleRezerwacje = new Dictionary<XpoZleceniaProdukcyjne, List<(string Typ, bool CzyPp, ZawDok[] Zawartosc)>>();
            foreach (var zlProd in listaPozycji.Keys)
            {
                // Reservation documents of an order with rows to transfer are deleted before its
                // transfers are issued; the lines of the goods it does not transfer are kept aside
                // to be reserved again.
                var przesuwane = listaPozycji[zlProd].Where(p => p.IloscDoRozchodu > 0m && p.MagazynDocelowy != null).Select(p => p.Towar.TowId).ToList();
                // As in RW, an order's reservation documents are deleted only when it has rows to
                // transfer, after keeping the lines of goods that are not moving.
                if (przesuwane.Count > 0)
                {
                    pozostaleRezerwacje[zlProd] = zlProd.Dokumenty.Cast<XpoDokumenty>().Where(d => d.Typ == TypDokumentu.RP || d.Typ == TypDokumentu.PP)
                        .Select(d => (d.Zrodlo == ZrodloDokumentu.Produkcja2 ? "P" : "M", d.Typ == TypDokumentu.PP,
                            d.Pozycje.Select(p => p.ZwrocPozycjeDokumentu()).Where(z => !przesuwane.Contains(z.TowId)).ToArray())).ToList();
                    zlProd.DelDokRez();
                }
                // Grouped first by destination and then by source: A (1→5), B (2→5) and C (1→6)
                // give three documents, {A}, {B} and {C}.
                var pozycjeGrupowaneWgMagazynu =
                    listaPozycji[zlProd].Where(p => p.IloscDoRozchodu > 0m && p.MagazynDocelowy != null)
                        .GroupBy(p => p.MagazynDocelowy.Value)
                        .Select(g => new { IdMagazynuDocelowego = g.Key, Zawartosc = g });

                foreach (var grupaPozycji in pozycjeGrupowaneWgMagazynu)
                {
                    magDelId = grupaPozycji.IdMagazynuDocelowego;
                    var pozycjeGrupowaneWgMagazynuWej =
                                grupaPozycji.Zawartosc.GroupBy(p => p.MagazynWejsciowy)
                                    .Select(g => new { IdWejsciowegoMagazynu = g.Key, Zawartosc = g });

                    foreach (var grupaWej in pozycjeGrupowaneWgMagazynuWej)
                    {
                        magWejsciowyId = grupaWej.IdWejsciowegoMagazynu;
                        zawartoscDokumentu = makeSkladList(grupaWej.Zawartosc.ToList(), false);
                        var dokument =
                                ZleceniaProdukcyjneSerwis.WystawDokumentDlaZlecenia(

                                        TypDokumentu.MM,
                                        zlProd: zlProd,
                                        zlozenie: zawartoscDokumentu,
                                        uwagi: string.Empty,
                                        magWejsciowyId: magWejsciowyId,
                                        magDelId: magDelId,
                                        opis:$"Zlecenie: {zlProd?.PelnyNumer} | ZK: {zlProd?.Zlecenie?.NumerZamowienia??String.Empty}",
                                        odebral: odebralId
                                        );
                        komunikat.AppendLine(dokument.Numer);
                    }
                }
            }

            if (String.IsNullOrEmpty(komunikat.ToString()))
            {
                AppTools.MyMsgBox.Mess($"Nie wystawiłem żadnych dokumentów. Proszę sprawdzić czy ustawiono poprawnie magazyny docelowe oraz ilości do rozchodu.");
                return;
            }
            else
            {
                AppTools.MyMsgBox.Mess($"Wystawiłem dokumenty : {Environment.NewLine} {komunikat.ToString()}");
            }

            // Builds the new reservations from the same rows that were transferred, and reserves
            // again what the order's other goods had reserved.
            foreach (var zlProd in listaPozycji.Keys)
            {
                // Runs for every order, so orders without transferred rows also reach the PutRez
                // calls with empty content.
                var pozycje = listaPozycji[zlProd].Where(p => p.IloscDoRozchodu > 0m && p.MagazynDocelowy != null)
                                                  .ToList();

                foreach (var p in pozycje)
                {
                    if (p.MagazynDocelowy != null)
                    {
                        // The row's source becomes its destination so the reservation built by
                        // makeSkladList points at the warehouse the goods were moved to; the DTO
                        // itself is changed.
                        p.MagazynWejsciowy = (int)p.MagazynDocelowy;
                    }
                }

                zawartoscDokumentu = makeSkladList(pozycje, true);
                AppTools.MyMsgBox.Wait("Wystawiam nowy dokument rezerwacji");
                ZleceniaProdukcyjneSerwis.PutRez("M", zlProd, false,
                    zawartoscDokumentu.Where(zd => zd.Typ == "M").ToArray()
                );
                // Half-product reservations are only rebuilt when half-products are shown, since
                // only then can such rows exist.
                if (checkEditPokazywacPolprodukty.Checked)
                {
                    ZleceniaProdukcyjneSerwis.PutRez("P", zlProd, false,
                    zawartoscDokumentu.Where(zd => zd.Typ == "P").ToArray()
                );
                }
                if (pozostaleRezerwacje.TryGetValue(zlProd, out var pozostale))
                {
                    foreach (var rezerwacja in pozostale)
                    {
                        ZleceniaProdukcyjneSerwis.PutRez(rezerwacja.Typ, zlProd, rezerwacja.CzyPp, rezerwacja.Zawartosc);
                    }
                }

                // Stores the destination on the order's goods link, creating the link first if the
                // order has none for this goods.
                if (checkEditZmieniacMagazynyDlaPrzesunietych.Checked)
                {
                    foreach (var pozycja in pozycje)
                    {
                        var towarZlecenie = ZleceniaSerwis.WyszukujTowarZlecenia(pozycja.Towar, zlProd.Zlecenie);
                        if (towarZlecenie == null)
                        {
                            towarZlecenie = ZleceniaSerwis.DodajTowarZlecenieDoZlecenia(pozycja.Towar, zlProd.Zlecenie, zlProd.Session);

                        }
                        if (pozycja.MagazynDocelowy != null)
                        {
                            towarZlecenie.IdMagazynu = (int)pozycja.MagazynDocelowy;
                            towarZlecenie.Save();
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait("Przeliczam rezerwacje");
            var listaZlecen = listaPozycji.Keys.GroupBy(zp => zp.Zlecenie).Select(z => z.Key).ToList();
            foreach (var zl in listaZlecen)
            {
                zl.SetStatZ(true);
                zl.Save();
            }
        }


        private bool SprawdzCzySaStanyDlaMaterialow()
        {
            return true;
        }

        private void btnWyjdz_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Merges rows into one document line per goods id, summing IloscDoRozchodu; the first row
        /// of each goods sets type, unit, warehouse and kind. Two rows for goods 7 with 2.5 and 1.5
        /// give one line with quantity 4.0 in the first row's source warehouse.
        /// </summary>
        private ZawDok[] makeSkladList(List<PozycjaDokumentuDTO> przesunieciaMmSurowca, bool dlaRezerwacji)
        {
            Dictionary<int, ZawDok> dict = new Dictionary<int, ZawDok>();

            for (int idx = 0; idx != przesunieciaMmSurowca.Count; idx++)
            {
                var przesuniecieMmSurowca = przesunieciaMmSurowca[idx];
                ZawDok zDok;
                if (!dict.ContainsKey(przesuniecieMmSurowca.Towar.TowId))
                {
                    zDok = new ZawDok();
                    zDok.TowId = przesuniecieMmSurowca.Towar.TowId;
                    zDok.Typ = przesuniecieMmSurowca.Towar.TypSkladnika;
                    zDok.Jm = przesuniecieMmSurowca.Towar.Jednostka;
                    if (zDok.IdMagazynu <= 0)
                        zDok.IdMagazynu = przesuniecieMmSurowca.Towar.MagazynId;
                    zDok.IdMagazynu = przesuniecieMmSurowca.MagazynWejsciowy;
                    zDok.Rodzaj = przesuniecieMmSurowca.Towar.Rodzaj;
                    // Only raw materials carry a price, taken as the goods' last purchase price.
                    if (przesuniecieMmSurowca.Towar.Rodzaj == RodzajTowaru.Surowiec)
                    {
                        zDok.Cena = przesuniecieMmSurowca.Towar.OstatniaCenaZakupu;
                    }


                    dict.Add(przesuniecieMmSurowca.Towar.TowId, zDok);
                }
                zDok = dict[przesuniecieMmSurowca.Towar.TowId];
                zDok.Ilosc += przesuniecieMmSurowca.IloscDoRozchodu;
                dict[przesuniecieMmSurowca.Towar.TowId] = zDok;
            }

            ZawDok[] zawartosc = new ZawDok[dict.Values.Count];
            dict.Values.CopyTo(zawartosc, 0);
            return zawartosc;
        }


        /// <summary>
        /// Prints all rows currently loaded, not only those with a quantity to issue.
        /// </summary>
        private void btnDrukuj_Click(object sender, EventArgs e)
        {
            var raport = new PrzesunieciaMMSurowcowReport();
            raport.DataSource = _pozycje;
            raport.ShowPreview();
        }

        /// <summary>
        /// Settings are saved as strings; an empty warehouse lookup is saved as an empty string,
        /// which the next load treats as no setting and keeps the parameter default.
        /// </summary>
        private void RozchodWewnetrznySurowcowView_FormClosing(
                                                            object sender, 
                                                            FormClosingEventArgs e
                                                            )
        {
            XpoKonfiguracja.zapiszKonfigOgolny(_sesja, 
                $"{nameof(DodajDokumentView)}.CzyKontrolowacPrecyzje", 
                checkEditKontrolowacPrecyzje.Checked.ToString());

            XpoKonfiguracja.zapiszKonfigOgolny(_sesja, 
                $"{nameof(DodajDokumentView)}.czyZmieniacMagazynyDlaPrzesunietych", 
                checkEditZmieniacMagazynyDlaPrzesunietych.Checked.ToString());

            XpoKonfiguracja.zapiszKonfigOgolny(_sesja, 
                $"{nameof(DodajDokumentView)}.czyAktualizowacStrukture", 
                checkEditCzyAktualizowacStrukture.Checked.ToString());

            XpoKonfiguracja.zapiszKonfigOgolny(_sesja, 
                $"{nameof(DodajDokumentView)}.MagazynWejsciowy", 
                lookUpEditMagazynWejsciowy.EditValue?.ToString() ?? string.Empty);

            XpoKonfiguracja.zapiszKonfigOgolny(_sesja, 
                $"{nameof(DodajDokumentView)}.MagazynDocelowy", 
                lookUpEditMagazynDocelowy.EditValue?.ToString() ?? string.Empty);

        }

        /// <summary>
        /// Attached only after the first build; rebuilding refreshes each row's precision handling
        /// and drops unsaved edits.
        /// </summary>
        private void checkEditKontrolowacPrecyzje_CheckedChanged(object sender, EventArgs e)
        {
            InicjalizujDane(zleceniaProodukcyjne);
        }


        /// <summary>
        /// Picks the calculator editor matching each row's precision; with the checkbox off the
        /// column keeps its designer editor. Precision 0 gives 0 decimals, 1–2 gives 2, 3–4 gives
        /// 4, and 5 or more gives 6.
        /// </summary>
        private void gridViewSkladniki_CustomRowCellEditForEditing(
                                                object sender,
                                                DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (checkEditKontrolowacPrecyzje.Checked)
            {
                if (e.Column == colIloscDoRozchodu
                    || e.Column == colIloscPozostala
                    || e.Column == colIloscRozchodowana
                    || e.Column == colIloscZReceptury
                    )
                {
                    // Group rows have no DTO behind them and are skipped.
                    if (gridViewSkladniki.IsDataRow(e.RowHandle))
                    {
                        var pozycja = gridViewSkladniki.GetRow(e.RowHandle) as PozycjaDokumentuDTO;
                        if (pozycja != null)
                        {
                            if (pozycja.Precyzja < 1)
                            {
                                e.RepositoryItem = repositoryItemCalcEdit0;
                            }
                            else if (pozycja.Precyzja < 3)
                            {
                                e.RepositoryItem = repositoryItemCalcEdit2;
                            }
                            else if (pozycja.Precyzja < 5)
                            {
                                e.RepositoryItem = repositoryItemCalcEdit4;
                            }
                            else
                            {
                                e.RepositoryItem = repositoryItemCalcEdit6;
                            }
                        }
                    }
                }
            }

        }

        private void gridViewSkladniki_RowCellStyle(
                                                    object sender, RowCellStyleEventArgs e)
        {
        }

        /// <summary>
        /// Reformats the quantity to issue using the same precision buckets as the editor:
        /// precision 3 and 1.5 display as "1.5000". The displayed text is parsed back with
        /// decimal.Parse in the current culture.
        /// </summary>
        private void gridViewSkladniki_CustomDrawCell(
                                                object sender,
                                                DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (checkEditKontrolowacPrecyzje.Checked)
            {
                if (e.Column == colIloscDoRozchodu)
                {
                    if (gridViewSkladniki.IsDataRow(e.RowHandle))
                    {
                        var pozycja = gridViewSkladniki.GetRow(e.RowHandle) as PozycjaDokumentuDTO;
                        if (pozycja != null)
                        {
                            if (pozycja.Precyzja < 1)
                            {
                                e.DisplayText = decimal.Parse(e.DisplayText).ToString("N0");
                            }
                            else if (pozycja.Precyzja < 3)
                            {
                                e.DisplayText = decimal.Parse(e.DisplayText).ToString("N2");
                            }
                            else if (pozycja.Precyzja < 5)
                            {
                                e.DisplayText = decimal.Parse(e.DisplayText).ToString("N4");
                            }
                            else
                            {
                                e.DisplayText = decimal.Parse(e.DisplayText).ToString("N6");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no source warehouse is chosen; otherwise sets it on every selected
        /// row.
        /// </summary>
        private void buttonUstawWejsciowyMagazyn_Click(object sender, EventArgs e)
        {

            if (lookUpEditMagazynWejsciowy.EditValue != null)
            {
                int magId = (int)lookUpEditMagazynWejsciowy.EditValue;
                foreach (var pozycja in PobierzWybranePozycje())
                {
                    pozycja.MagazynWejsciowy = magId;
                }

                // Rows are changed directly on the DTOs, so the grid has to re-read them to show
                // the new values.
                gridViewSkladniki.RefreshData();
            }
        }

        /// <summary>
        /// Same as the source-warehouse button, but for the destination, which MM issuing needs
        /// before a row is included.
        /// </summary>
        private void buttonUstawDocelowyMagazyn_Click(object sender, EventArgs e)
        {
            if (lookUpEditMagazynDocelowy.EditValue != null)
            {
                int magId = (int)lookUpEditMagazynDocelowy.EditValue;
                foreach (var pozycja in PobierzWybranePozycje())
                {
                    pozycja.MagazynDocelowy = magId;
                }

                gridViewSkladniki.RefreshData();
            }
        }

        /// <summary>
        /// Converts the grid's selected row handles from the helper into their DTOs.
        /// </summary>
        public List<PozycjaDokumentuDTO> PobierzWybranePozycje()
        {
            var indeksyZaznaczonychWierszyZdanymi = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridViewSkladniki);
            List<PozycjaDokumentuDTO> pozycje = new List<PozycjaDokumentuDTO>();

            foreach (var idx in indeksyZaznaczonychWierszyZdanymi)
            {
                var pozycja = (PozycjaDokumentuDTO)gridViewSkladniki.GetRow(idx);
                pozycje.Add(pozycja);
            }

            return pozycje;
        }


        /// <summary>
        /// Copies the remaining quantity into the quantity to issue for each selected row, so those
        /// rows issue everything still outstanding.
        /// </summary>
        private void buttonPrzepiszIlosciDlaWybranych_Click(object sender, EventArgs e)
        {

            foreach (var pozycja in PobierzWybranePozycje())
            {
                pozycja.IloscDoRozchodu = pozycja.IloscPozostala;
            }

            gridViewSkladniki.RefreshData();
        }


        /// <summary>
        /// The picker shows only materials unless half-products are shown. Rows added here are not
        /// kept through a later InicjalizujDane rebuild.
        /// </summary>
        private void buttonDodajPozycje_Click(object sender, EventArgs e)
        {
            var fmWyb = new WybSkladnik(checkEditPokazywacPolprodukty.Checked ? null : "M", _sesja);
            var precyzja = checkEditKontrolowacPrecyzje.Checked;
            if (fmWyb.ShowDialog(this) == DialogResult.OK)
            {
                if (fmWyb.WybranySkladnik != null)
                {
                    // With zlecenie set, the component goes only to its main production order;
                    // otherwise one row per order already in listaPozycji is added.
                    if (this.zlecenie != null)
                    {
                        var zlecProd = zlecenie.ZlecenieGlowne;
                        var item = new PozycjaDokumentuDTO(fmWyb.WybranySkladnik, 
                                                            precyzja, 
                                                            _magazyny, 
                                                            null
                                                            );
                        item.ZlecenieProdukcyjne = zlecProd;
                        // Deliveries are looked up from the order's existing component of the same
                        // goods, if there is one.
                        item.PobierzDostawy(zlecProd.KolekcjaSkladnikow.FirstOrDefault(s => s.Towar.Oid == fmWyb.WybranySkladnik.Oid));
                        _pozycje.Add(item);
                        if (!listaPozycji.ContainsKey(zlecProd))
                        {
                            listaPozycji.Add(zlecProd, new List<PozycjaDokumentuDTO>());
                        }
                        listaPozycji[zlecProd].Add(item);
                        var stanyDlaTowaru =
                                            StanySerwis.PobierzStanyDlaTowarowIMagazynow(
                                                new List<int>() { item.Towar.TowId }, magazyny);
                        if (stanyDlaTowaru != null)
                        {
                            item.Stany.AddRange(stanyDlaTowaru);
                        }

                        if (checkEditCzyAktualizowacStrukture.Checked)
                        {
                            uzupelnijStrukture(fmWyb.WybranySkladnik, zlecProd);
                        }
                    }
                    else
                    {
                        // Stock is fetched once and the same entries are attached to each new row.
                        var stanyDlaTowaru =
                                            StanySerwis.PobierzStanyDlaTowarowIMagazynow(
                                                new List<int>() { fmWyb.WybranySkladnik.TowId }, magazyny);
                        foreach (var zlecProd in listaPozycji.Keys)
                        {

                            var item = new PozycjaDokumentuDTO(fmWyb.WybranySkladnik, precyzja, _magazyny, null);
                            item.ZlecenieProdukcyjne = zlecProd;
                            item.PobierzDostawy(zlecProd.KolekcjaSkladnikow.FirstOrDefault(s => s.Towar.Oid == fmWyb.WybranySkladnik.Oid));
                            _pozycje.Add(item);
                            if (!listaPozycji.ContainsKey(zlecProd))
                            {
                                listaPozycji.Add(zlecProd, new List<PozycjaDokumentuDTO>());
                            }
                            listaPozycji[zlecProd].Add(item);
                            if (stanyDlaTowaru != null)
                            {
                                item.Stany.AddRange(stanyDlaTowaru);
                            }

                            if (checkEditCzyAktualizowacStrukture.Checked)
                            {
                                uzupelnijStrukture(fmWyb.WybranySkladnik, zlecProd);
                            }
                        }
                    }

                }
            }

            // The grid is bound to _pozycje itself, so new rows appear only after its data source
            // is refreshed.
            gridControlSkladniki.RefreshDataSource();
            gridViewSkladniki.RefreshData();
        }

        /// <summary>
        /// Adds a chosen material to the order's structure; other component types are ignored.
        /// </summary>
        private void uzupelnijStrukture(XpoTowary towar, XpoZleceniaProdukcyjne zlecProd)
        {
            if(towar.TypSkladnika!="M")
            {
                return;
            }

            AppTools.PoprawIloscView fm = new AppTools.PoprawIloscView();
            fm.Text = "Podaj ilość per sztukę";

            if (fm.ShowDialog(this) == DialogResult.OK)
            {
                var i = fm.Ilosc;

                // A cancelled dialog or a quantity of zero or less changes nothing.
                if (i > 0m)
                {
                    SkladnikiZleceniaSerwis.DodajMaterialDoZlecenia(zlecProd, towar, i);
                    var wariant = zlecProd.WariantZlecenia;
                    // The order's variant gets the same per-piece quantity when it has one.
                    if (wariant != null)
                    {
                        wariant.AddSklad(towar, null, i, i, null, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the rows so half-products appear or disappear, dropping unsaved edits.
        /// </summary>
        private void checkEditPokazywacPolprodukty_CheckedChanged(object sender, EventArgs e)
        {
            this.InicjalizujDane(this.zleceniaProodukcyjne);
        }
    }
}
