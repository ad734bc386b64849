/*
 * Holds the inputs for a schedule (operations, resources, date range, schedule object), sends them
 * to the scheduling service and keeps the results: assignments, links between them and the
 * operations left unscheduled. These results are then loaded into the attached view. The first
 * recalculation schedules all operations and merges in the schedule object's stored assignments.
 * Later recalculations schedule only the operations still left over and keep the current
 * assignments. The view must be set before any display or recalculation method runs, because they
 * use it without checking.
 */
using DevExpress.XtraScheduler;
using Alrizo.Dodatki.Harmonogramowanie.Logika;
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using Alrizo.Dodatki.Harmonogramowanie.UI.Views;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Alrizo.Dodatki.Harmonogramowanie.UI.Controllers
{
    /// <summary>
    /// Kontroler odpowiedzialny za sterowanie obliczaniem i wyświetlaniem harmonogramu
    /// </summary>
    public class HarmonogramController
    {
        private HarmonogramowanieSerwis _harmonogramowanieSerwis;
        private DateTime dataMaksymalna;
        private DateTime dataMinimalna;
        private int indetyfikatorOstatniegoPowiazania;
        private IList<IOperacja> listaOperacji = new List<IOperacja>();
        private List<PrzypisanieOperacjiDoZasobu> listaPrzypisan = new List<PrzypisanieOperacjiDoZasobu> { };
        private Modele.Harmonogram obiektHarmonogramu;
        private IList<PowiazanieMiedzyOperacjami> powiazaniaMiedzyOperacjami = new List<PowiazanieMiedzyOperacjami>();
        private PowiazaniaSerwis _powiazaniaSerwis;
        /// <summary>
        /// Switches PrzeliczHarmonogram from a full run to an incremental one. It is set only at
        /// the end of PrzeliczHarmonogram and never reset here.
        /// </summary>
        private bool byloJuzPrzeliczane = false;
        private IHarmonogramView view;
        private IList<IZasob> zasoby = new List<IZasob>();

        public HarmonogramController()
        {
            _harmonogramowanieSerwis = new HarmonogramowanieSerwis();
            _powiazaniaSerwis = new PowiazaniaSerwis();
        }

        /// <summary>
        /// Zwraca lub ustawia datę, do której będzie obliczany harmonogram
        /// </summary>
        public DateTime DataMaksymalna
        {
            get { return dataMaksymalna; }
            set { dataMaksymalna = value; }
        }

        /// <summary>
        /// Zwraca lub ustawia datę, od której będzie obliczany harmonogram
        /// </summary>
        public DateTime DataMinimalna
        {
            get { return dataMinimalna; }
            set { dataMinimalna = value; }
        }

        public HarmonogramowanieSerwis HarmonogramowanieSerwis { get => _harmonogramowanieSerwis; set => _harmonogramowanieSerwis = value; }

        public IList<IOperacja> ListaOperacji
        {
            get { return listaOperacji; }
            set { listaOperacji = value; }
        }

        /// <summary>
        /// Zwraca listę operacji, które nie udało się umieścić w harmonogramie
        /// </summary>
        public IList<IOperacja> ListaOperacjiNieZHarmonogramowanych { get; set; }

        public List<PrzypisanieOperacjiDoZasobu> ListaPrzypisan { get => listaPrzypisan; set => listaPrzypisan = value; }
        public Modele.Harmonogram ObiektHarmonogramu { get => obiektHarmonogramu; set => obiektHarmonogramu = value; }

        public IList<PowiazanieMiedzyOperacjami> PowiazaniaMiedzyOperacjami { get => powiazaniaMiedzyOperacjami; set => powiazaniaMiedzyOperacjami = value; }

        public IHarmonogramView View { get => view; set => view = value; }
        public IList<IZasob> Zasoby { get => zasoby; set => zasoby = value; }

        /// <summary>
        /// Rozpoczyna proces obliczenia harmonogramu
        /// </summary>
        public void PrzeliczHarmonogram()
        {
            // Links the view back to this controller only when it has none, so a controller
            // already attached is kept.
            if (view.Controller == null)
                view.Controller = this;
            // Keeps the current assignments aside and starts an empty list, which is filled from
            // the service result further down.
            List<PrzypisanieOperacjiDoZasobu> tempListsaPrzypisan = this.ListaPrzypisan;
            this.ListaPrzypisan = new List<PrzypisanieOperacjiDoZasobu>();
            IList<IOperacja> operacjeDoHarmonogramowania = listaOperacji;
            // After the first run, only the operations left unscheduled last time are passed in,
            // and a null list becomes an empty one. Already placed operations are therefore not
            // scheduled twice.
            if (byloJuzPrzeliczane)
            {
                operacjeDoHarmonogramowania = ListaOperacjiNieZHarmonogramowanych ?? new List<IOperacja>();
            }
            WynikHarmonogramowania wynikHarmonogramowania = _harmonogramowanieSerwis.WyliczHarmonogram(operacjeDoHarmonogramowania, this.zasoby, this.dataMinimalna, this.dataMaksymalna, this.ObiektHarmonogramu);
            // On the first run, or when ListaPrzypisan had been set to null, the stored
            // assignments from the schedule object are added. Otherwise the assignments kept aside
            // are added, so the result holds new and previous assignments together.
            if (!byloJuzPrzeliczane || tempListsaPrzypisan == null)
                wynikHarmonogramowania.ListaPrzypisan.AddRange(this.ObiektHarmonogramu.StarePrzypisaniaOperacjiDoZasobow);
            else
                wynikHarmonogramowania.ListaPrzypisan.AddRange(tempListsaPrzypisan);
            // Links are computed from the merged list, so they also cover the earlier assignments.
            this.PowiazaniaMiedzyOperacjami = PowiazaniaSerwis.ZwrocListePowiazanMiedzyPrzypisaniami(wynikHarmonogramowania.ListaPrzypisan, this.ObiektHarmonogramu);
            this.ListaPrzypisan.AddRange(wynikHarmonogramowania.ListaPrzypisan);
            // Replaced with the service's list rather than merged, so it reflects only the latest
            // run.
            this.ListaOperacjiNieZHarmonogramowanych = wynikHarmonogramowania.ListaWszystkichOperacjiNieZHarmonogramowanych;
            if (view != null)
                view.ZaladujDane();
            byloJuzPrzeliczane = true;
        }

        /// <summary>
        /// Shows the stored assignments without scheduling anything: links are rebuilt from them
        /// and the unscheduled list is emptied. byloJuzPrzeliczane is left unchanged.
        /// </summary>
        public void ZaladujDaneStaregoHarmonogramu()
        {
            this.ListaPrzypisan = new List<PrzypisanieOperacjiDoZasobu>();
            this.PowiazaniaMiedzyOperacjami = PowiazaniaSerwis.ZwrocListePowiazanMiedzyPrzypisaniami(this.ObiektHarmonogramu.StarePrzypisaniaOperacjiDoZasobow, this.ObiektHarmonogramu);
            this.ListaPrzypisan.AddRange(this.ObiektHarmonogramu.StarePrzypisaniaOperacjiDoZasobow);
            this.ListaOperacjiNieZHarmonogramowanych = new List<IOperacja>();
            if (view != null)
                view.ZaladujDane();
        }

        /// <summary>
        /// Rozpoczyna wyświetlanie harmonogramu
        /// </summary>
        public void Wyswietl()
        {
            // A null filter is handed on to view.FiltrujZasoby unchanged.
            this.Wyswietl(null);
        }

        /// <summary>
        /// Rozpoczyna wyświetlanie harmonogramu, filtrując do określonych zasobów
        /// </summary>
        public void Wyswietl(int[] filtrzasobow)
        {
            if (view.Controller == null)
                view.Controller = this;
            // The view is initialised before recalculating, because PrzeliczHarmonogram already
            // calls view.ZaladujDane. Filtering follows once the data is loaded, and the view is
            // shown last.
            view.Inicjalizuj();
            PrzeliczHarmonogram();
            view.FiltrujZasoby(filtrzasobow);
            view.Pokaz();
        }

        public void WyswietlBezPrzeliczania()
        {
            if (view.Controller == null)
                view.Controller = this;
            view.Inicjalizuj();
            ZaladujDaneStaregoHarmonogramu();
            view.Pokaz();
        }

        /// <summary>
        /// Przepisuje przypisanie na inny zasób, usuwając następne przypisania danej operacji
        /// </summary>
        public void PrzesunPrzypisanie(PrzypisanieOperacjiDoZasobu przypisanie, IZasob nowyZasob, TimeInterval nowyOkres)
        {
            // WstawPrzypisanieNaZasob is called on the class, while UsunPrzypisanie needs this
            // instance.
            ZasobySerwis _zasobySerwis = new ZasobySerwis();
            // A null target keeps the assignment on its current resource.
            if (nowyZasob == null) nowyZasob = przypisanie.Zasob;
            ZasobySerwis.WstawPrzypisanieNaZasob(przypisanie, nowyZasob, this.obiektHarmonogramu);
            DateTime koniecNowegoPrzypisania = przypisanie.Koniec;
            // Every assignment chained after this one through NastepnePrzypisanie is dropped once
            // it is moved.
            List<PrzypisanieOperacjiDoZasobu> przypisaniaDoUsuniecia = WyliczPrzypisaniaDoUsuniecia(przypisanie);
            foreach (PrzypisanieOperacjiDoZasobu przypisanieDoUsuniecia in przypisaniaDoUsuniecia)
            {
                _zasobySerwis.UsunPrzypisanie(przypisanieDoUsuniecia, this.obiektHarmonogramu, true);
                // Uses ListaOperacjiNieZHarmonogramowanych, which is set by PrzeliczHarmonogram or
                // ZaladujDaneStaregoHarmonogramu. The Contains check stops an operation with
                // several dropped pieces from being listed more than once.
                if (!this.ListaOperacjiNieZHarmonogramowanych.Contains(przypisanieDoUsuniecia.Operacja))
                    this.ListaOperacjiNieZHarmonogramowanych.Add(przypisanieDoUsuniecia.Operacja);
                this.ListaPrzypisan.Remove(przypisanieDoUsuniecia);
            }
            // Cuts the chain so that the moved assignment becomes its operation's last one.
            przypisanie.NastepnePrzypisanie = null;
            przypisanie.Operacja.OstatniePrzypisanie = przypisanie;
        }

        /// <summary>
        /// Walks the chain recursively, nearest first. For a chain A -&gt; B -&gt; C, a call on A
        /// adds B and then recurses on B, which adds C. C has no successor, so the result is [B,
        /// C]. An assignment with no successor yields an empty list.
        /// </summary>
        private static List<PrzypisanieOperacjiDoZasobu> WyliczPrzypisaniaDoUsuniecia(PrzypisanieOperacjiDoZasobu przypisanie)
        {
            List<PrzypisanieOperacjiDoZasobu> przypisaniaDoUsuniecia = new List<PrzypisanieOperacjiDoZasobu>();
            if (przypisanie.NastepnePrzypisanie != null)
            {
                przypisaniaDoUsuniecia.Add(przypisanie.NastepnePrzypisanie);
                if (przypisanie.NastepnePrzypisanie.NastepnePrzypisanie != null)
                    przypisaniaDoUsuniecia.AddRange(WyliczPrzypisaniaDoUsuniecia(przypisanie.NastepnePrzypisanie));
            }
            return przypisaniaDoUsuniecia;
        }

        /// <summary>
        /// Usuwa przypisanie z zasobu
        /// </summary>
        public void UsunZZasobu(PrzypisanieOperacjiDoZasobu przypisanie)
        {
            ZasobySerwis _zasobySerwis = new ZasobySerwis();
            // Removes only the assignment's period from its resource. ListaPrzypisan and the
            // unscheduled list are left untouched, unlike in PrzesunPrzypisanie.
            _zasobySerwis.UsunOkresZZasobu(przypisanie.OkresPrzypisania, przypisanie.Zasob, this.obiektHarmonogramu, true);
        }

    }
}
