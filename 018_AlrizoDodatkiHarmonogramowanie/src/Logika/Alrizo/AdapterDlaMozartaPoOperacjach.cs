/*
 * Loads a stored schedule picked by the user or passed in, adds operations built from new
 * production orders or product variants, shows or recalculates everything through
 * HarmonogramController, and can save the result. Each path runs in the same order. It reads the
 * shifts (Zmiana) and machines from an XPO session, rebuilds a Harmonogram from the serialized one
 * with HarmonogramAlrizoSerwis.WczytajStaryHarmonogram, adds operations made by
 * HarmonogramPoOperacjachSerwis for items not yet in it, and hands the combined list to the
 * controller. The listaOperacji field holds that combined list, and each run replaces it. New
 * orders come in through NoweZleceniaDoHarmonogramowania, which must be filled before
 * WyswietlHarmonogram or PrzeliczHarmonogram is called.
 */
#region

using DevExpress.Xpo;
using Alrizo;
using Alrizo.Baza;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Kalendarze;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Logika.Alrizo;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.SerializacjaHarmonogramu;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.UI;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.UI.Alrizo;
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using Alrizo.Dodatki.Harmonogramowanie.Modele.Alrizo.Operacje;
using Alrizo.Dodatki.Harmonogramowanie.UI;
using Alrizo.Dodatki.Harmonogramowanie.UI.Controllers;
using Alrizo.Harmonogramowanie.Garnevan.Modele;
using Alrizo.Types.Modele.Kalendarze;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

#endregion

namespace Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo
{
    public class AdapterDlaMozartaPoOperacjach : IHarmonogramAdapter
    {
        #region Pola

        private StringBuilder _listaBledow = new StringBuilder();
        private ArrayList _noweZleceniaDoHarmonogramowania = new ArrayList();
        private XpoHarmonogram _staryHarmonogram = null;
        private bool _bylBlad;
        /// <summary>
        /// Combined list of new and already scheduled operations from the last run of
        /// SymulujDlaWariantu, WyswietlHarmonogram or PrzeliczHarmonogram. The controller gets this
        /// same list instance, so what the view or recalculation changes on its items is what gets
        /// saved.
        /// </summary>
        private List<IOperacja> listaOperacji;

        #endregion

        #region Właściwości

        public bool BylBlad
        {
            get { return _bylBlad; }
        }

        public StringBuilder ListaBledow
        {
            get { return _listaBledow; }
            set { _listaBledow = value; }
        }

        /// <summary>
        /// Every item is cast with "as XpoZlecenia" and then dereferenced, so any item of another
        /// type ends in a NullReferenceException in WyswietlHarmonogram or PrzeliczHarmonogram.
        /// </summary>
        public ArrayList NoweZleceniaDoHarmonogramowania
        {
            get { return _noweZleceniaDoHarmonogramowania; }
            set { _noweZleceniaDoHarmonogramowania = value; }
        }

        public XpoHarmonogram StaryHarmonogram
        {
            get { return _staryHarmonogram; }
            set { _staryHarmonogram = value; }
        }

        #endregion

        /// <summary>
        /// Handler attached to every HarmonogramView this class creates. A variant operation with
        /// an order id opens that document through Db.Mag.DispDok. A production-order operation
        /// opens a modal order info dialog owned by the given form. Any other operation type, or a
        /// variant with no order id, does nothing.
        /// </summary>
        public static void MetodaDoWyswietlaniaInformacji(
            PrzypisanieOperacjiDoZasobu przypisanie, Form form)
        {
            if (przypisanie.Operacja is OperacjaDlaWariantu)
            {
                if ((przypisanie.Operacja as OperacjaDlaWariantu).IdZamowienia.HasValue)
                {
                    Db.Mag.DispDok(
                        (przypisanie.Operacja as OperacjaDlaWariantu).IdZamowienia.Value, null);
                }
            }
            else if (przypisanie.Operacja is OperacjaDlaZlecenia)
            {
                var zlecenieInfo = new ZlecenieProdukcyjneInfo(
                    (przypisanie.Operacja as OperacjaDlaZlecenia).Operacja.Zlecenie);
                zlecenieInfo.ShowDialog(form);
            }
        }

        /// <summary>
        /// Asks the user to pick a stored schedule, adds operations for the given variants and
        /// quantities, and shows the schedule. It returns the latest calculated end date over all
        /// operations, old ones included. It returns null when the dialog is cancelled, no schedule
        /// is chosen, or no operation has a calculated end.
        /// </summary>
        public DateTime? SymulujDlaWariantu(
            List<KeyValuePair<XpoWarianty, decimal>> warianty, DateTime dataStartowa)
        {
            var sesja = DevExpress.Xpo.Session.DefaultSession;
            DateTime? MaxDataZAkonczenia = null;
            var dataMaksymalna = DateTime.Now.AddDays(-1);
            var dataMinimalna = DateTime.Now.AddDays(60);
            var maszyny = new XPCollection<XpoMaszyny>(sesja);
            var wszystkieAppoiny = new List<IAppointment>();
            var appointment = new XPCollection<Zmiana>(sesja);
            foreach (var item in appointment) wszystkieAppoiny.Add(item);
            var pytanie = new ListaHarmonogramowView(sesja);
            if (pytanie.ShowDialog() == DialogResult.OK && pytanie.WybranyHarmonogram != null)
            {
                var harmonogramToDeserialize = pytanie.WybranyHarmonogram;
                var harmonogram = new Harmonogram();
                harmonogram.Start = harmonogramToDeserialize.Start;
                harmonogram.Koniec = harmonogramToDeserialize.Koniec;

                // Robimy to tylko dla wytworzonych operacji.
                HarmonogramAlrizoSerwis.WczytajStaryHarmonogram(
                    harmonogramToDeserialize, harmonogram, maszyny, wszystkieAppoiny);

                var oper = harmonogram.ListaOperacji;

                var listaZasobow = harmonogram.Zasoby.Cast<IZasob>().ToList();

                listaOperacji = HarmonogramPoOperacjachSerwis.UtworzListeOperacjiDlaWariantow(
                    warianty, listaZasobow, harmonogram);
                listaOperacji.AddRange(oper.Values);

                var wyswietlacz = new HarmonogramController();
                var view = new HarmonogramView();
                view.MetodaDoWyswietlaniaInformacji += MetodaDoWyswietlaniaInformacji;
                wyswietlacz.View = view;
                wyswietlacz.View.WyswietlajTylkoUzyteZasoby = true;
                // The two locals are crossed on purpose: the view's upper bound is now plus 60
                // days and its lower bound is now minus one day, which gives a window from
                // yesterday to about two months ahead.
                wyswietlacz.DataMaksymalna = dataMinimalna;
                wyswietlacz.DataMinimalna = dataMaksymalna;
                wyswietlacz.ListaOperacji = listaOperacji;
                wyswietlacz.ObiektHarmonogramu = harmonogram;
                wyswietlacz.Zasoby = harmonogram.Zasoby.Cast<IZasob>().ToList();
                wyswietlacz.Wyswietl();

                // Runs after Wyswietl returns and keeps the largest non-null end. For example,
                // with ends on day 3, day 7 and none, the result is day 7.
                foreach (var item in listaOperacji)
                {
                    if (item.WyliczonaDataZakonczenia.HasValue &&
                        (!MaxDataZAkonczenia.HasValue || item.WyliczonaDataZakonczenia > MaxDataZAkonczenia))
                        MaxDataZAkonczenia = item.WyliczonaDataZakonczenia.Value;
                }
            }
            return MaxDataZAkonczenia;
        }

        /// <summary>
        /// Lets the user pick a stored schedule and rebuilds it without adding operations or
        /// showing anything. It returns the live instance and its serialized source together, or
        /// null on cancel. The result is meant to be passed to WyswietlHarmongoram and
        /// ZapiszHarmonogram(dane, ...).
        /// </summary>
        public DaneHarmonogramu WczytajHarmonogram()
        {
            var sesja = DevExpress.Xpo.Session.DefaultSession;
            var dataMaksymalna = DateTime.Now.AddDays(-1);
            var dataMinimalna = DateTime.Now.AddDays(60);
            var maszyny = new XPCollection<XpoMaszyny>(sesja);
            var wszystkieAppoiny = new List<IAppointment>();
            var appointment = new XPCollection<Zmiana>(sesja);
            foreach (var item in appointment) wszystkieAppoiny.Add(item);
            DaneHarmonogramu daneHarmonogramu = null;
            var pytanie = new ListaHarmonogramowView(sesja);

            if (pytanie.ShowDialog() == DialogResult.OK && pytanie.WybranyHarmonogram != null)
            {
                var harmonogramToDeserialize = pytanie.WybranyHarmonogram;
                var harmonogram = new Harmonogram();
                // The window is widened, never narrowed, so it always covers yesterday through 60
                // days ahead. A stored start next week becomes yesterday, and a stored end 10 days
                // out becomes 60 days out. A stored range wider on both sides is kept as is.
                harmonogram.Start = harmonogramToDeserialize.Start > dataMaksymalna
                    ? dataMaksymalna
                    : harmonogramToDeserialize.Start;
                harmonogram.Koniec = harmonogramToDeserialize.Koniec < dataMinimalna
                    ? dataMinimalna
                    : harmonogramToDeserialize.Koniec;

                // Robimy to tylko dla wytworzonych operacji.
                HarmonogramAlrizoSerwis.WczytajStaryHarmonogram(
                    harmonogramToDeserialize, harmonogram, maszyny, wszystkieAppoiny);

                daneHarmonogramu = new DaneHarmonogramu();
                daneHarmonogramu.InstancjaHarmonogramu = harmonogram;
                daneHarmonogramu.Serializacja = harmonogramToDeserialize;
            }
            return daneHarmonogramu;
        }

        /// <summary>
        /// Shows only the operations passed in, not the whole rebuilt schedule, within the
        /// instance's Start and Koniec. The filtrzasobow ids go straight to the controller's
        /// Wyswietl. Nothing is saved here.
        /// </summary>
        public void WyswietlHarmongoram(
            DaneHarmonogramu dane, List<IOperacja> noweOperacje, int[] filtrzasobow)
        {
            var wyswietlacz = new HarmonogramController();
            var view = new HarmonogramView();
            view.MetodaDoWyswietlaniaInformacji += MetodaDoWyswietlaniaInformacji;
            wyswietlacz.View = view;
            wyswietlacz.View.WyswietlajTylkoUzyteZasoby = true;
            wyswietlacz.DataMaksymalna = dane.InstancjaHarmonogramu.Koniec;
            wyswietlacz.DataMinimalna = dane.InstancjaHarmonogramu.Start;
            wyswietlacz.ListaOperacji = noweOperacje;
            wyswietlacz.ObiektHarmonogramu = dane.InstancjaHarmonogramu;
            wyswietlacz.Zasoby =
                dane.InstancjaHarmonogramu.Zasoby.Cast<IZasob>().ToList();
            wyswietlacz.Wyswietl(filtrzasobow);
        }

        /// <summary>
        /// Interactive path: pick a stored schedule, add operations for orders not in it yet, let
        /// the user edit groups and priorities, show the result and save it. With tylkoWyswietl
        /// set, new orders are ignored and nothing is saved, so only the existing schedule is
        /// edited and shown.
        /// </summary>
        public void WyswietlHarmonogram(bool tylkoWyswietl = false)
        {
            var sesja = DevExpress.Xpo.Session.DefaultSession;
            var noweZleceniaDoHarmonogramowania = new List<XpoZlecenia>();
            if (!tylkoWyswietl)
            {
                // The session becomes that of the last order in the list. All orders are expected
                // to share one session, since shifts, machines and the save all use it. With no
                // orders the default session stays.
                foreach (var item in NoweZleceniaDoHarmonogramowania)
                {
                    sesja = (item as XpoZlecenia).Session;
                    noweZleceniaDoHarmonogramowania.Add((item as XpoZlecenia));
                }
            }


            var wszystkieAppoiny = new List<IAppointment>();
            var kalendarz = new XPCollection<Zmiana>(sesja);
            foreach (var item in kalendarz)
            {
                wszystkieAppoiny.Add(item);
            }
            var maszyny = new XPCollection<XpoMaszyny>(sesja);
            var ListaharmonogramowView = new ListaHarmonogramowView(sesja);
            if (ListaharmonogramowView.ShowDialog() == DialogResult.OK && ListaharmonogramowView.WybranyHarmonogram != null)
            {
                var harmonogramToDeserialize = ListaharmonogramowView.WybranyHarmonogram;
                var harmonogram = new Harmonogram();
                harmonogram.Start = harmonogramToDeserialize.Start;
                harmonogram.Koniec = harmonogramToDeserialize.Koniec;
                HarmonogramAlrizoSerwis.WczytajStaryHarmonogram(
                    harmonogramToDeserialize, harmonogram, maszyny, wszystkieAppoiny);

                // This value is filled by the WczytajStaryHarmonogram call above, so it must be
                // read after it. It lists the order Oids already in the stored schedule, and those
                // orders are skipped so they are not planned twice.
                var stareZlecenia = HarmonogramAlrizoSerwis.IdZlecenZdeserializowanych;
                var zleceniePoLinq = noweZleceniaDoHarmonogramowania.Where(z => !stareZlecenia.Contains(z.Oid)).ToList();

                var oper = harmonogram.ListaOperacji;
                listaOperacji = new List<IOperacja>();
                // Dodaj zlecenia które nie zostały przeliczone.
                var edycjaParametrowView = new List<EdycjaParametrowOperacji>();
                foreach (var item in zleceniePoLinq)
                {
                    // This local hides the field of the same name; the field is reached through
                    // "this.". After the loop, the bare name refers to the field again, which then
                    // also gets the old operations.
                    List<IOperacja> listaOperacji =
                        HarmonogramPoOperacjachSerwis
                            .UtworzListeOperacjiDlaZlecen(new List<XpoZlecenia> { item }, harmonogram.Zasoby, harmonogram);
                    EdycjaParametrowOperacji parametry = new EdycjaParametrowOperacji();
                    parametry.Operacje = listaOperacji;
                    parametry.NazwaOperacji = "Zlecenie : " + item.Numer;
                    parametry.DataStartowaOperacji = listaOperacji.Min(o => o.PlanowanaDataStartu);
                    edycjaParametrowView.Add(parametry);
                    this.listaOperacji.AddRange(listaOperacji);
                }
                listaOperacji.AddRange(oper.Values);

                // New priorities start just above the highest existing one. If the old operations
                // top out at priority 4 and there are three edit groups, they get 5, 6 and 7. With
                // no old operations numbering starts at 1.
                var priorytetOperacji = 1;
                if (oper.Count > 0)
                    priorytetOperacji = oper.Max(sOp => sOp.Value.PriorytetOperacji) + 1;

                //Utorzenie pogrupowania elementów.
                var dodatkowyWeview = from sOp in oper.Values
                                      group sOp by sOp.NazwaGrupujaca;

                foreach (var indexOperacji in dodatkowyWeview)
                {
                    var opr = new EdycjaParametrowOperacji();
                    opr.Operacje = indexOperacji.ToList();
                    opr.NazwaOperacji = indexOperacji.Key;
                    opr.DataStartowaOperacji = indexOperacji.Min(o => o.PlanowanaDataStartu);
                    edycjaParametrowView.Add(opr);
                }

                // Every group, new and old, is renumbered in order of its earliest planned start,
                // so earlier groups get lower numbers than later ones.
                foreach (var item in edycjaParametrowView.OrderBy(p => p.DataStartowaOperacji))
                {
                    item.PriorytetOperacji = priorytetOperacji++;
                }

                var wyswietlenieParametrow =
                    new EdycjaParametrowOperacjiView(
                        edycjaParametrowView, harmonogram, listaOperacji, sesja);
                // The dialog result is not checked, so whatever is in the edit groups when the
                // dialog closes is applied below.
                wyswietlenieParametrow.ShowDialog();

                // Removes machines marked as excluded from each operation's choices before the
                // view plans them. The view's resource list is filtered the same way below.
                foreach (var item in listaOperacji)
                {
                    item.DostepneMaszyn =
                    item.DostepneMaszyn.Where(zOp => zOp.WylaczonyZHarmonogramu == false).ToList();
                }

                // Copies each group's edited priority, start, label and name onto all of its
                // operations. Renaming a group therefore changes NazwaGrupujaca, which regroups
                // those operations the next time this runs.
                foreach (var ListaEdycji in edycjaParametrowView)
                {
                    foreach (var item in ListaEdycji.Operacje)
                    {
                        item.PriorytetOperacji = ListaEdycji.PriorytetOperacji;
                        item.PlanowanaDataStartu = ListaEdycji.DataStartowaOperacji;
                        item.LabelId = ListaEdycji.LabelId;
                        item.NazwaGrupujaca = ListaEdycji.NazwaOperacji;
                    }
                }

                #region Wyswietlanie

                var wyswietlacz = new HarmonogramController();
                var view = new HarmonogramView();
                view.MetodaDoWyswietlaniaInformacji += MetodaDoWyswietlaniaInformacji;

                wyswietlacz.View = view;
                wyswietlacz.DataMaksymalna = harmonogram.Koniec;
                wyswietlacz.DataMinimalna = harmonogram.Start;
                wyswietlacz.ListaOperacji = listaOperacji;
                wyswietlacz.ObiektHarmonogramu = harmonogram;
                wyswietlacz.Zasoby = harmonogram.Zasoby.Where(z => z.WylaczonyZHarmonogramu == false).ToList();
                wyswietlacz.Wyswietl();

                #endregion

                // Saves into the schedule record that was picked, using the session chosen above,
                // so the display-only mode leaves the stored schedule untouched.
                if (!tylkoWyswietl)
                    HarmonogramAlrizoSerwis.ZapiszHarmonogram(sesja, ListaharmonogramowView.WybranyHarmonogram, harmonogram, listaOperacji);
            }
        }

        public void ZapiszHarmonogram()
        {

        }

        /// <summary>
        /// Saves through the session the serialized schedule was loaded with, not the default one.
        /// The list passed in is what gets stored for the schedule.
        /// </summary>
        public void ZapiszHarmonogram(
            DaneHarmonogramu dane, List<IOperacja> noweOperacje)
        {
            HarmonogramAlrizoSerwis.ZapiszHarmonogram(
                dane.Serializacja.Session, dane.Serializacja, dane.InstancjaHarmonogramu, noweOperacje);
        }

        /// <summary>
        /// Non-interactive counterpart of WyswietlHarmonogram: no schedule picker and no parameter
        /// dialog. The controller recalculates instead of showing the view, and the result is
        /// always saved.
        /// </summary>
        public void PrzeliczHarmonogram(
            Session sesja, SerializacjaHarmonogramu staryHarmonogram)
        {
            var noweZleceniaDoHarmonogramowania = new List<XpoZlecenia>();
            DateTime maxStartOpracji = DateTime.MinValue;
            foreach (var item in NoweZleceniaDoHarmonogramowania)
            {
                noweZleceniaDoHarmonogramowania.Add((item as XpoZlecenia));
                if ((item as XpoZlecenia).DataWysylki > maxStartOpracji)
                    maxStartOpracji = (item as XpoZlecenia).DataWysylki;
            }
            var wszystkieAppoiny = new List<IAppointment>();
            var kalendarz = new XPCollection<Zmiana>(sesja);
            var maszyny = new XPCollection<XpoMaszyny>(sesja);

            foreach (var item in kalendarz)
            {
                wszystkieAppoiny.Add(item);
            }

            // With no stored schedule, a new record is made in the given session. It runs from
            // today's midnight to the latest DataWysylki among the new orders and is named with
            // the current date and time. With no new orders the end stays at DateTime.MinValue.
            if (staryHarmonogram == null)
            {
                staryHarmonogram = new SerializacjaHarmonogramu(sesja);
                staryHarmonogram.Start = DateTime.Now.Date;
                staryHarmonogram.Koniec = maxStartOpracji;
                staryHarmonogram.Nazwa = string.Format("Harmonogram z dnia  : {0}", DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            }

            var harmonogram = new Harmonogram();
            harmonogram.Start = staryHarmonogram.Start;
            harmonogram.Koniec = staryHarmonogram.Koniec;

            // Robimy to tylko dla wytworzonych operacji.
            HarmonogramAlrizoSerwis.WczytajStaryHarmonogram(
                staryHarmonogram, harmonogram, maszyny, wszystkieAppoiny);
            var stareZlecenia = HarmonogramAlrizoSerwis.IdZlecenZdeserializowanych;
            var zleceniePoLinq = noweZleceniaDoHarmonogramowania.Where(
                    z => !stareZlecenia.Contains(z.Oid)).ToList();

            var oper = harmonogram.ListaOperacji;
            listaOperacji = new List<IOperacja>();

            foreach (var item in zleceniePoLinq)
            {
                List<IOperacja> listaOperacji = HarmonogramPoOperacjachSerwis.
                    UtworzListeOperacjiDlaZlecen(new List<XpoZlecenia> { item }, harmonogram.Zasoby, harmonogram);
                this.listaOperacji.AddRange(listaOperacji);
            }

            this.listaOperacji.AddRange(oper.Values);

            #region Wyswietlanie

            var wyswietlacz = new HarmonogramController();
            var view = new HarmonogramView();
            view.MetodaDoWyswietlaniaInformacji += MetodaDoWyswietlaniaInformacji;

            wyswietlacz.View = view;
            wyswietlacz.DataMaksymalna = harmonogram.Koniec;
            wyswietlacz.DataMinimalna = harmonogram.Start;
            wyswietlacz.ListaOperacji = this.listaOperacji;
            wyswietlacz.ObiektHarmonogramu = harmonogram;
            wyswietlacz.Zasoby = harmonogram.Zasoby;
            // Recalculates the combined list in place. The save below writes that same list, so
            // the recalculated values are what get stored.
            wyswietlacz.PrzeliczHarmonogram();
            #endregion

            HarmonogramAlrizoSerwis.ZapiszHarmonogram(sesja, staryHarmonogram, harmonogram, this.listaOperacji);

        }
    }
}
