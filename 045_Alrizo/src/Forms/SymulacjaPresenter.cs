/*
 * Prepares and shows a stock simulation for one or more products. Each constructor binds the view
 * to this presenter and stores the product list, the warehouse ids and the XPO session. PokazWidok
 * runs IniData and then shows the view, putting any exception in a message box. IniData builds one
 * product structure from the first entry and adds each further entry to it. It drops operations,
 * then fills every remaining element with stock, order and reservation figures from StanySerwis
 * and derives a balance and a shortage. The filled elements are left in Elementy for the view, so
 * IniData must finish before the view reads them.
 */
using AppTools;
using DevExpress.Xpo;
using Alrizo.API.Struktura.Modele;
using Alrizo.Baza;
using Alrizo.Baza.NewApi.Struktura;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Types.Modele.Stany;
using Alrizo.UI.Logika;
using Alrizo.UI.Modele.RaportyZlecen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Alrizo.GUI.Forms.Symulacja;

namespace Alrizo.Forms
{
    public class SymulacjaPresenter
    {


        private ISymulacjaWidok widok;
        /// <summary>
        /// Session used for the product-view query and for loading each product in IniData, so
        /// structure ids must resolve in it.
        /// </summary>
        private Session _session;


        /// <summary>
        /// Filled only at the end of IniData; stays null until IniData has run.
        /// </summary>
        internal List<ElementStrukturyZeStanami> Elementy { get; set; }
        /// <summary>
        /// Warehouse ids passed to the view's warehouse list and to StanySerwis when stock is
        /// computed.
        /// </summary>
        public List<int> Magazyny;

        /// <summary>
        /// Demand overrides passed only to WyliczStrukture, so they shape the structure of the
        /// first entry alone.
        /// </summary>
        public List<NadpisanieZapotrzebowaniaTowaru> NadpisanieZapotrzebowania { get => nadpisanieZapotrzebowania; set => nadpisanieZapotrzebowania = value; }

        /// <summary>
        /// Lista zawierajaca towary wraz ze wariantami i ilościami do symulowania
        /// </summary>
        private List<SymulujDlaTowaru> _symulujDlaTowarow = new List<SymulujDlaTowaru>();

        private List<NadpisanieZapotrzebowaniaTowaru> nadpisanieZapotrzebowania = new List<NadpisanieZapotrzebowaniaTowaru>();

        /// <summary>
        /// Builds a one-entry simulation for a single product, optional variant and quantity.
        /// </summary>
        public SymulacjaPresenter(ISymulacjaWidok argWidok, XpoTowary argTow, XpoWarianty argWariant, decimal argIle, List<int> wybraneMagazyny)
        {
            this.widok = argWidok;
            this.widok.Presenter = this;

            // The session of the chosen variant (or of the product when no variant is chosen) is
            // used for every later query, so the product and variant must come from one session.
            this._session = argWariant?.Session ?? argTow.Session;
            this.Magazyny = wybraneMagazyny;
            this.widok.InitListaMagazynow(this.Magazyny);


            // The list holds exactly one entry here, so IniData takes the WyliczStrukture path
            // only.
            _symulujDlaTowarow.Add(new SymulujDlaTowaru()
            {
                Ilosc = argIle,
                Towar = argTow,
                Wariant = argWariant


            });



        }

        /// <summary>
        /// Konstruktor w którym mogę podać listę towarów i wariantów do symulacji
        /// </summary>
        /// <param name="argWidok"></param>
        /// <param name="symulujDlaTowarow"></param>
        /// <param name="session"></param>
        /// <param name="wybraneMagazyny"></param>
        public SymulacjaPresenter(ISymulacjaWidok argWidok, List<SymulujDlaTowaru> symulujDlaTowarow, Session session, List<int> wybraneMagazyny)
        {
            this.widok = argWidok;
            this.widok.Presenter = this;

            this._session = session;
            this.Magazyny = wybraneMagazyny;
            this.widok.InitListaMagazynow(this.Magazyny);


            _symulujDlaTowarow = symulujDlaTowarow;
        }



        /// <summary>
        /// Returns one line per simulated entry, with the product code and name trimmed of trailing
        /// spaces, the quantity and the unit; an empty list gives an empty string.
        /// </summary>
        public string pobierzOpisSymulacji()
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in _symulujDlaTowarow)
            {
                var towar = item.Towar;
                var ilosc = item.Ilosc;
                sb.AppendLine("Budowa wyrobu :" + towar.Kod.TrimEnd() + " / " + towar.Nazwa.TrimEnd() + " dla ilości " + ilosc + " " + towar.Jednostka);
            }

            return sb.ToString();
        }




        /// <summary>
        /// Loads the data and then shows the view, modal when showAsDialog is true; ladujCeny is
        /// handed on to IniData.
        /// </summary>
        public void PokazWidok(Form argMainForm, bool ladujCeny = true, bool showAsDialog = true)
        {
            try
            {
                if (!this.IniData(ladujCeny))
                {
                    MyMsgBox.Wait();
                    return;
                }


                this.widok.Pokaz(argMainForm, showAsDialog);
            }
            catch (Exception e)
            {

                MyMsgBox.Uwaga("Błąd uruchomienia Symulacji", e.ToString());
            }
        }

        /// <summary>
        /// Wykonabie walidacji danych. Nie wymaga wypełnienia formularza
        /// </summary>
        /// <returns></returns>
        public WynikWalidacjiSymulacji zwalidujDane()
        {

            WynikWalidacjiSymulacji wynik = new WynikWalidacjiSymulacji();
            wynik.Poprawny = true;
            var first = _symulujDlaTowarow.FirstOrDefault();

            if (first == null)
            {
                wynik.Poprawny = false;
                wynik.Bledy = "Brak produktu";
            }
            else if (first.Towar.Warianty.Count == 0)
            {
                wynik.Poprawny = false;
                wynik.Bledy = "Produkt nie posiada wariantów";
            }
            else if (first.Wariant == null)
            {
                wynik.Bledy = "Nie wybrano wariantu";
                wynik.Poprawny = false;
            }
            // Tested separately from the chain above, so a bad quantity is reported even after a
            // variant error.
            if (first != null && first.Ilosc <= 0)
            {
                wynik.Bledy = "Nie podano ilości do symulcji";
                wynik.Poprawny = false;
            }
            return wynik;
        }

        public class WynikWalidacjiSymulacji
        {
            public bool Poprawny { get; set; }
            public string Bledy { get; set; }
        }

        public class SymulujDlaTowaru
        {
            public XpoTowary Towar { get; set; }
            public XpoWarianty Wariant { get; set; }
            public decimal Ilosc { get; set; }
        }


        /// <summary>
        /// Always returns true once it completes; failures surface as exceptions. The wait message
        /// shown here is closed at the end, and Temin starts 14 days from now.
        /// </summary>
        public bool IniData(bool ladujCeny)
        {
            MyMsgBox.Wait("Proszę czekać... wypełniam dane");
            this.widok.Temin = DateTime.Now.AddDays(14);

            var newApiFasada = Alrizo.Baza.NewApi.FabrykaApi.ZwrocFasadeApi().WyliczanieStrukturyFasada as Alrizo.Baza.NewApi.Struktura.WyliczanieStrukturyFasada;
            Alrizo.Baza.NewApi.Struktura.Struktura struktura = null;
            // The first entry creates the structure and each later entry is merged into it.
            // ladujCeny reaches only DodajTowaryDoStruktury, so it does not affect the first
            // entry. With an empty list struktura stays null and the Where below throws.
            foreach (var item in this._symulujDlaTowarow)
            {
                if (struktura == null)
                {
                    // A result that is not a Struktura becomes null through the as cast.
                    struktura = newApiFasada.WyliczStrukture(item.Towar.Oid,
                                                             item.Ilosc,
                                                              item.Wariant?.Oid,
                                                               NadpisanieZapotrzebowania).Result as Alrizo.Baza.NewApi.Struktura.Struktura;
                }
                else
                {
                    newApiFasada.DodajTowaryDoStruktury(item.Towar.Oid,
                                                                item.Ilosc,
                                                                item.Wariant?.Oid,
                                                                struktura,
                                                                ladujCeny);
                }
            }


            // Operations are left out, so both the state query and the view cover only the goods
            // of the structure (the product and its components).
            var produkty = struktura
                            .WszystkieElementy
                            .Where(elem => elem.Typ != TypElementu.Operacja)
                            .ToList();




            var towaryIds = produkty
                                .Select(x => x.IdTowaruAlrizo)
                                .ToList();


            // Wraps each good so the stock figures can be stored next to its structure data.
            var elem = produkty.Select(tw => new ElementStrukturyZeStanami() { Element = tw }).ToList();


            var elTwView = _session.Query<XpoTowView>()
                                        .Where(tv => towaryIds.Contains(tv.TowId))
                                        .ToList();

            // Computes stock for the products found in the view query, over the selected
            // warehouses.
            var stany = StanySerwis.WyliczStanyDlaTowarow(elTwView, Magazyny, null, null, true);

            foreach (var el in elem)
            {
                // IdTowaruAlrizo is read with .Value, so every structure element kept here must
                // have a product id.
                var towar = _session.GetObjectByKey<XpoTowary>(el.IdTowaruAlrizo.Value);

                // Stock rows are matched on the warehouse-system id TowId, not on the product's
                // key; no match leaves stan null and every figure below 0.
                var stan = stany.FirstOrDefault(s => s.IdTowaruWSystemiMagazynowym == towar.TowId);

                // Magazyn is the stock in the product's own warehouse (MagazynId), while
                // MagazynWszystkie is the total over all returned warehouses.
                el.Magazyn = stan?.StanyNaMagazynach?.FirstOrDefault(s => s.IdMagazynu == towar.MagazynId)?.Stan ?? 0;
                el.MagazynWszystkie = stan?.StanCalkowity ?? 0;
                el.Zamowione = stan?.Zd ?? 0;
                el.Zd = stan?.Zd ?? 0;
                el.Zo = stan?.Zo ?? 0;
                el.Rezerwacje = stan?.Rezerw ?? 0;

                el.Normatyw = el.Element.IloscCalkowita;
                // Example: Normatyw 10, Magazyn 4, Zamowione 3 gives Bilans -3, meaning 3 units
                // still lacking after orders arrive.
                el.Bilans = el.Magazyn + el.Zamowione - el.Normatyw;

                el.DaneDodatkoweTowaru = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaTowaru(towar.TowarWidok);

                // Braki counts stock net of reservations. Example: Stan 8, Rezerw 5 leaves 3;
                // Normatyw 10 gives Braki 7. With Stan 20 the 15 left covers 10, so Braki is 0. It
                // stays 0 when no stock row was found.
                if (stan != null)
                {
                    var pozostaloNaMagazynie = stan.Stan - stan.Rezerw;
                    var stanDocelowy = el.Normatyw;
                    el.Braki = stanDocelowy > pozostaloNaMagazynie ? stanDocelowy - pozostaloNaMagazynie : 0;
                }


                DateTime minNaMagazynie = DateTime.MinValue;

                if (((el.Normatyw - el.Magazyn) > 0 && minNaMagazynie > DateTime.MinValue) && minNaMagazynie > widok.Temin)
                {
                    widok.Temin = minNaMagazynie;
                }
            }


            this.Elementy = elem;

            MyMsgBox.Wait();
            return true;
        }


        /// <summary>
        /// Orders rows by termin ascending; equal dates compare as 0.
        /// </summary>
        private class zamComp : IComparer<zamRow>
        {

            public int Compare(zamRow x, zamRow y)
            {
                int re = 0;
                if (x.termin > y.termin)
                    re = 1;
                else if (x.termin < y.termin)
                    re = -1;
                else re = 0;
                return re;
            }
        }

        private struct zamRow
        {
            public DateTime termin;
            public decimal ilosc;
        }
        /// <summary>
        /// Pairs a structure element with the stock figures computed in IniData. The read-only
        /// members pass through to Element, so Element must be set before they are read.
        /// </summary>
        internal class ElementStrukturyZeStanami

    
    {
            public ElementStruktury Element { get => element; set => element = value; }
            public int StrukturaId => Element.StrukturaId;
            public int StrukturaParentId => Element.StrukturaParentId;
            public string Kod => Element.Kod;
            public string Nazwa => Element.Nazwa;
            public string Jm => Element.Jednostka;
            public string TowarOpis => Element.TowarOpis;

            public decimal Ilosc => Element.IloscCalkowita;

            public TimeSpan CzasPracy => Element.CzasPracyCalkowity;

            /// <summary>
            /// Required quantity, copied from the element's total quantity in IniData.
            /// </summary>
            public decimal Normatyw { get; set; }

            public decimal Magazyn { get; set; }
            public decimal MagazynWszystkie { get; set; }

            public decimal Zamowione { get; set; }
            public decimal Bilans { get; set; }
            private ElementStruktury element;

            public DaneDodatkoweTowaru DaneDodatkoweTowaru { get; set; }

            public int? IdTowaruAlrizo => Element.IdTowaruAlrizo;
            public int? IdTowaruMagazyn => Element.IdTowaruMagazyn;
            /// <summary>
            /// Unlike the members above, this returns null instead of throwing when Element is not
            /// set.
            /// </summary>
            public int? IdWariantuAlrizo => Element?.IdWariantuAlrizo;

            public decimal Zd { get; set; }
            public decimal Zo { get; set; }

            public decimal Rezerwacje { get; set; }
            /// <summary>
            /// Required quantity above stock left after reservations, never negative.
            /// </summary>
            public decimal Braki { get; set; }
        }
    }
}
