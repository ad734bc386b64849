/*
 * Builds a resource's timeline of free, work and break periods and places operations on it.
 * InicjalizujCzasPracyZasobu turns the resource's calendar appointments into alternating free and
 * break periods using the DevExpress FreeTimeCalculator. WstawNowaOperacjeNaMaszyne then
 * repeatedly asks ZnajdzOkresyDlaOperacji for free periods that fit the remaining quantity, and
 * DodajPrzypisanieOperacjiNaZasobWOkresie records an assignment in each one. Periods are added
 * through DodajOkresDlaZasobu, which keeps the resource's start-keyed free and break dictionaries,
 * its per-day index and its available and worked time totals in step; UsunPrzypisanie and
 * UsunOkresZZasobu reverse this. Pieces created here sit one tick apart, so the inclusive overlap
 * test does not treat neighbours as intersecting.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Tools;
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using Alrizo.Tools.Logowanie;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Alrizo.Dodatki.Harmonogramowanie.Logika
{
    /// <summary>
    /// Has no fields: every method works only on the IZasob, IOperacja and Harmonogram passed in,
    /// so one instance can serve any number of resources.
    /// </summary>
    public class ZasobySerwis
    {
        public ZasobySerwis(){}

        #region InicjalizacjaZasobu

        /// <summary>
        /// Metoda inicjalizuje czas pracy zasobu - grupuje przedzialy czasowe na okresy pracy oraz okresy przerw w pracy.
        /// </summary>
        /// <param name="zasob"></param>
        /// <param name="czasPracyZasobu"></param>
        /// <param name="dataStartowa"></param>
        /// <param name="dataKoncowa"></param>
        /// <param name="harmonogram"></param>
        public void InicjalizujCzasPracyZasobu(IZasob zasob, IList<Types.Modele.Kalendarze.IAppointment> czasPracyZasobu, DateTime dataStartowa, DateTime dataKoncowa, Harmonogram harmonogram)
        {
            // The storage is local and exists only to feed FreeTimeCalculator; the mappings tie
            // its appointment fields to property names of the supplied appointment objects.
            SchedulerStorage storage = new SchedulerStorage();
            storage.Appointments.DataSource = czasPracyZasobu;

            storage.Appointments.Mappings.AllDay = "Allday";
            storage.Appointments.Mappings.Description = "Description";
            storage.Appointments.Mappings.End = "Enddate";
            storage.Appointments.Mappings.Label = "Label";
            storage.Appointments.Mappings.Location = "Location";
            storage.Appointments.Mappings.RecurrenceInfo = "Recurrenceinfo";
            storage.Appointments.Mappings.ReminderInfo = "Reminderinfo";
            storage.Appointments.Mappings.ResourceId = "ResourceId";
            storage.Appointments.Mappings.Start = "Startdate";
            storage.Appointments.Mappings.Status = "Status";
            storage.Appointments.Mappings.Subject = "Subject";
            storage.Appointments.Mappings.Type = "Appointmenttype";
            ((AppointmentStorageBase)storage.Appointments).ResourceSharing = true;

            int iloscDni = (dataKoncowa - dataStartowa).Days;
            FreeTimeCalculator calc = new FreeTimeCalculator(storage);
            TimeInterval messageInterval = new TimeInterval(dataStartowa, dataKoncowa);
            // CalculateFreeTime returns the stretches of the range not covered by appointments.
            // Here the appointments are the working time, so these stretches become breaks and the
            // gaps between them become free periods.
            TimeIntervalCollection timeIntervals = calc.CalculateFreeTime(messageInterval);
            DateTime currentTime = dataStartowa;
            // With no uncovered stretch, the whole range is recorded as one free period.
            if (timeIntervals.Count == 0)
            {
                Okres okres = new Okres();
                okres.Start = dataStartowa;
                okres.Koniec = dataKoncowa;
                okres.Rodzaj = RodzajOkresu.CzasWolny;
                DodajOkresDlaZasobu(okres, zasob, harmonogram, false);
            }
            else
            {
                foreach (TimeInterval timeItem in timeIntervals)
                {
                    // A gap between the current position and this stretch is time covered by work
                    // appointments, so it is recorded as free.
                    if(timeItem.Start > currentTime)
                    {
                        Okres wolnyOkres = new Okres();
                        wolnyOkres.Start = currentTime;
                        wolnyOkres.Koniec = timeItem.Start;
                        wolnyOkres.Rodzaj = RodzajOkresu.CzasWolny;
                        DodajOkresDlaZasobu(wolnyOkres, zasob, harmonogram, false);
                    }
                    // tworze okres
                    Okres okres = new Okres();
                    // The break starts one tick after the stretch start so it does not share an
                    // instant with the free period ending there, and the next free period resumes
                    // one tick after the break. Example: free 08:00–16:00, break from 16:00 plus
                    // one tick to 20:00, next free from 20:00 plus one tick.
                    okres.Start = timeItem.Start.AddTicks(1);
                    okres.Koniec = timeItem.End;
                    okres.Rodzaj = RodzajOkresu.Przerwa;
                    DodajOkresDlaZasobu(okres, zasob, harmonogram, false);
                    currentTime = timeItem.End.AddTicks(1);
                }
                // The tail after the last stretch, if any, is free time up to the end of the
                // range.
                if(currentTime < dataKoncowa)
                {
                    Okres wolnyOkres = new Okres();
                    wolnyOkres.Start = currentTime;
                    wolnyOkres.Koniec = dataKoncowa;
                    wolnyOkres.Rodzaj = RodzajOkresu.CzasWolny;
                    DodajOkresDlaZasobu(wolnyOkres, zasob, harmonogram, false);

                }
            }
            // Worked time is reset here, while available time has already been accumulated by the
            // private DodajOkresDlaZasobu overload during the additions above.
            zasob.Start = dataStartowa;
            zasob.Koniec = dataKoncowa;
            zasob.CzasPrzepracowany = new TimeSpan(0);
        }
        #endregion


        /// <summary>
        /// Metoda dodaje nowe przypisanie do zasobu. Przypisuje zasobowi czas zajety w ramach przypisania.
        /// </summary>
        /// <param name="zasob"></param>
        /// <param name="operacja"></param>
        /// <param name="harmonogram"></param>
        /// <returns></returns>
        public WynikWstawieniaOperacjiNaZasob WstawNowaOperacjeNaMaszyne(IZasob zasob, IOperacja operacja, Harmonogram harmonogram)
        {
            // Collects every assignment created across all passes of the loop below.
            WynikWstawieniaOperacjiNaZasob wynik = new WynikWstawieniaOperacjiNaZasob();

            // A planned start in the past is moved to now. A null start stays null, also through
            // the predecessor check, because a lifted comparison with null is false;
            // ZnajdzOkresyDlaOperacji then considers free periods from the earliest one.
            DateTime? dataStartowa = operacja.PlanowanaDataStartu;
            if (dataStartowa.HasValue && dataStartowa.Value < DateTime.Now)
                dataStartowa = DateTime.Now;
            
            // ustalam data rozpoczecia tak, aby operacja nie wystartowala przed operacja poprzedzajaca
            if (operacja.PoprzedzajaceOperacje != null) 
            {
                // Seeded with MinValue so that any predecessor with a computed end raises it;
                // predecessors without a computed end are ignored.
                DateTime dataZakonczeniaOperacji = DateTime.MinValue;
                foreach (IOperacja o in operacja.PoprzedzajaceOperacje)
                {
                    if(o.WyliczonaDataZakonczenia.HasValue && o.WyliczonaDataZakonczenia > dataZakonczeniaOperacji)
                    {
                        dataZakonczeniaOperacji = o.WyliczonaDataZakonczenia.Value;
                    }
                }
                if (dataStartowa < dataZakonczeniaOperacji)
                    dataStartowa = dataZakonczeniaOperacji;
            }

            // Each pass searches, then assigns. DodajPrzypisanieOperacjiNaZasobWOkresie lowers
            // PozostalaIloscOperacji by each period's count and turns the used free time into
            // work, so the next pass only sees the free periods that are left.
            while (operacja.PozostalaIloscOperacji > 0)
            {                
                // wyszkuaj okresy w ktorych ma sie zmiescic cala ilosc operacji
                WynikWyszukiwaniaWolnychOkresowDlaOperacji wyszukaneOkresy = ZnajdzOkresyDlaOperacji(dataStartowa, operacja.PlanowanaDataZakonczenia, operacja.CzasWykonaniaPojedynczejOperacji, operacja.CzasPrzygotowawczoZakonczeniowy, operacja.PozostalaIloscOperacji, zasob);

                // Time budget for this pass: one setup plus the unit time for each found
                // operation. Example: setup 30 min, unit 10 min, 5 operations gives 80 min.
                TimeSpan czasCalkowityPozostalyOperacji = operacja.CzasPrzygotowawczoZakonczeniowy + new TimeSpan(operacja.CzasWykonaniaPojedynczejOperacji.Ticks * wyszukaneOkresy.IloscOperacji);
                foreach (var okresK in wyszukaneOkresy.ListaOkresow)
                {
                    PrzypisanieOperacjiDoZasobu przypisanie = DodajPrzypisanieOperacjiNaZasobWOkresie(zasob, operacja, harmonogram, czasCalkowityPozostalyOperacji, okresK.Value.Okres, okresK.Value.IloscOperacji);
                    wynik.ListaPrzypisan.Add(przypisanie);
                    czasCalkowityPozostalyOperacji = czasCalkowityPozostalyOperacji - (przypisanie.Koniec - przypisanie.Poczatek);
                    // Each assignment is clipped to the remaining budget, so the budget reaches
                    // exactly zero at the last needed period. With 80 min and free 08:00–09:00 and
                    // 10:00–12:00, this gives 08:00–09:00 and then 10:00–10:20.
                    if(czasCalkowityPozostalyOperacji == TimeSpan.Zero)
                    {
                        break;                      
                    }
                }
                // przypadek kiedy nie da sie wstawic operacji w wolne okresy
                
                if (wyszukaneOkresy.ListaOkresow.Count == 0)
                {
                    break;
                }
            }

            return wynik;
        }

        /// <summary>
        /// Metoda znajduje wszystkie okresy w ktorych mozna wstawic operacje. Sumowany jest czas wszystkich okresow i wyliczana jest ilosc operacji ktora mozna wykonac.
        /// </summary>
        /// <param name="dataStartowaOperacji"></param>
        /// <param name="dataKoncowaOperacji"></param>
        /// <param name="czasJednostkowy"></param>
        /// <param name="czasPrzygotowawczoZakonczeniowy"></param>
        /// <param name="iloscOperacjiPozostala"></param>
        /// <param name="zasob"></param>
        /// <returns></returns>
        public WynikWyszukiwaniaWolnychOkresowDlaOperacji ZnajdzOkresyDlaOperacji(DateTime? dataStartowaOperacji, DateTime? dataKoncowaOperacji, TimeSpan czasJednostkowy, TimeSpan czasPrzygotowawczoZakonczeniowy, decimal iloscOperacjiPozostala, IZasob zasob)
        {
            // Returned with an empty ListaOkresow and a zero count unless enough free time is
            // found.
            WynikWyszukiwaniaWolnychOkresowDlaOperacji wynik = new WynikWyszukiwaniaWolnychOkresowDlaOperacji();

            // The minimum is one operation plus setup, and the total is setup plus all remaining
            // operations. Example: unit 10 min, setup 30 min and 5 left give a minimum of 40 min
            // and a total of 80 min.
            TimeSpan poczatkowaMinimalnaIloscCzasuDlaOperacji = czasJednostkowy + czasPrzygotowawczoZakonczeniowy;
            TimeSpan calkowitaIloscCzasuDlaOperacji = czasPrzygotowawczoZakonczeniowy + new TimeSpan((long)(iloscOperacjiPozostala * czasJednostkowy.Ticks));
            Okres ostatniOkres = null;
            TimeSpan iloscCzasuWPrzypisanychOkresach = TimeSpan.Zero;
            SortedList<DateTime, WyszukanyOkres> listaOkresow = new SortedList<DateTime, WyszukanyOkres>();
            // Walks the resource's free periods in the dictionary's enumeration order, collecting
            // them until their combined length reaches the total.
            foreach (var okres in zasob.OkresyWolne)
            {
                DateTime start = okres.Value.Start;
                DateTime koniec = okres.Value.Koniec;
                if(dataStartowaOperacji != null)
                {
                    // Periods ending at or before the earliest start are skipped, and a period
                    // straddling that start is trimmed to begin at it.
                    if (okres.Value.Koniec <= dataStartowaOperacji.Value)
                    {
                        continue;
                    }

                    if (dataStartowaOperacji.Value > start) // sprawdzam czy operacja przeksztalcona w nowy okres nie wystartuje przed dora startowa operacji
                    {
                        start = dataStartowaOperacji.Value;
                    }
                }

                ostatniOkres = okres.Value;

                if (ostatniOkres != null)
                {
                    // The object returned by WykonajKopie gets the trimmed bounds and is keyed by
                    // its trimmed start.
                    Okres nowyOkres = ostatniOkres.WykonajKopie();
                    nowyOkres.Start = start;
                    nowyOkres.Koniec = koniec;
                    decimal iloscOperacjiWPrzedziale = 0;
                    if (czasJednostkowy.Ticks != 0)
                    {
                        // Setup is deducted only from the first collected period. The long
                        // division truncates, and the result is capped at the remaining quantity.
                        // Example: first period 60 min, setup 30 min, unit 10 min gives 3; a later
                        // 15-min period gives 1.
                        long tickiNaOperacje = (koniec - start).Ticks - (listaOkresow.Count == 0 ? czasPrzygotowawczoZakonczeniowy.Ticks : 0);
                        decimal iloscOperacjiWSekundach = Math.Max(0L, tickiNaOperacje) / czasJednostkowy.Ticks;
                        iloscOperacjiWPrzedziale = Math.Min((Math.Floor(iloscOperacjiWSekundach)), iloscOperacjiPozostala);
                    }
                    listaOkresow.Add(nowyOkres.Start, new WyszukanyOkres() { IloscOperacji = iloscOperacjiWPrzedziale, Okres = nowyOkres });
                    // The combined length counts each trimmed period in full, setup included,
                    // matching how the total was built.
                    iloscCzasuWPrzypisanychOkresach = iloscCzasuWPrzypisanychOkresach + (koniec - start);
                }
                if (iloscCzasuWPrzypisanychOkresach >= calkowitaIloscCzasuDlaOperacji)
                {
                    break;
                }

            }

            // Results are committed only when the collected time exceeds the minimum for one
            // operation; otherwise the caller receives an empty list.
            if (iloscCzasuWPrzypisanychOkresach > poczatkowaMinimalnaIloscCzasuDlaOperacji)
            {
                if(czasJednostkowy.Ticks > 0)
                {
                    // The count from the combined length can exceed the sum of per-period counts,
                    // because one operation's time can span two periods; the difference goes to
                    // the last period. Example: two 25-min periods, setup 10 min, unit 20 min give
                    // 0 and 1 per period but (50−10)/20 = 2 overall, so the last period gets 2.
                    decimal wyliczonaIloscOperacji = (iloscCzasuWPrzypisanychOkresach - czasPrzygotowawczoZakonczeniowy).Ticks / czasJednostkowy.Ticks;
                    decimal zaokraglonaIloscOperacji = Math.Floor(wyliczonaIloscOperacji);
                    zaokraglonaIloscOperacji = Math.Min(zaokraglonaIloscOperacji, iloscOperacjiPozostala);
                    wynik.ListaOkresow = listaOkresow;
                    wynik.IloscOperacji = (int)zaokraglonaIloscOperacji;
                    decimal wstawionaIloscOperacji = listaOkresow.Sum(o => o.Value.IloscOperacji);
                    if (wstawionaIloscOperacji < zaokraglonaIloscOperacji) // jezeli zaokraglono ilosc operacji mniej to nalezy do ostatniego wstawnienia dodac roznice
                    {
                        decimal roznicaIloscOperacji = Math.Floor(zaokraglonaIloscOperacji - wstawionaIloscOperacji);
                        if(roznicaIloscOperacji > 0)
                        {
                            var ostatnieWstawienie = listaOkresow.Last();
                            // The last entry is replaced under the same key with the raised count,
                            // keeping its period object.
                            listaOkresow.Remove(ostatnieWstawienie.Key);
                            listaOkresow.Add(ostatnieWstawienie.Key, new WyszukanyOkres() { IloscOperacji = ostatnieWstawienie.Value.IloscOperacji + roznicaIloscOperacji, Okres = ostatnieWstawienie.Value.Okres});
                        }
                    }
                }
            }
            return wynik; 
        }

        /// <summary>
        /// Dodaje przypisanie operacji do zasobu w wybranym okresie - tworzy przypisanie i okres oraz dodaje je zarowno do zasobu jak i do operacji.
        /// </summary>
        /// <param name="zasob"></param>
        /// <param name="operacja"></param>
        /// <param name="harmonogram"></param>
        /// <param name="czasCalkowityPozostalyOperacji"></param>
        /// <param name="okres"></param>
        /// <param name="iloscOperacji"></param>
        /// <returns></returns>
        public static PrzypisanieOperacjiDoZasobu DodajPrzypisanieOperacjiNaZasobWOkresie(IZasob zasob, IOperacja operacja, Harmonogram harmonogram, TimeSpan czasCalkowityPozostalyOperacji, Okres okres, decimal iloscOperacji)
        {
            // The id comes from the Harmonogram, and the span starts as the whole chosen period.
            PrzypisanieOperacjiDoZasobu przypisanie = new PrzypisanieOperacjiDoZasobu();
            przypisanie.IdPrzypisania = harmonogram.PobierzNastepneIdPrzypisaniaOperacji();
            przypisanie.Poczatek = okres.Start;
            przypisanie.Koniec = okres.Koniec;
            przypisanie.Zasob = zasob;
            przypisanie.Operacja = operacja;

            // Clipped to the remaining time budget. Example: a period of 10:00–12:00 with 20 min
            // left becomes 10:00–10:20.
            if (przypisanie.Koniec - przypisanie.Poczatek > czasCalkowityPozostalyOperacji)
            {
                przypisanie.Koniec = przypisanie.Poczatek + czasCalkowityPozostalyOperacji;
            }
            // Registered on the resource before WstawPrzypisanieNaZasob runs, so that method's
            // ContainsKey guard skips a second add.
            zasob.PrzypisaniaOperacji.Add(przypisanie.IdPrzypisania, przypisanie);
            // The operation's assignments are grouped by start time, and several may share one
            // start.
            if (!operacja.PrzypisaniaDoZasobu.ContainsKey(przypisanie.Poczatek))
                operacja.PrzypisaniaDoZasobu.Add(przypisanie.Poczatek, new List<PrzypisanieOperacjiDoZasobu>());
            operacja.PrzypisaniaDoZasobu[przypisanie.Poczatek].Add(przypisanie);

            // The previous last assignment links forward to this one, and this one lists it as a
            // predecessor, so one operation's assignments form a two-way chain in creation order.
            if (operacja.OstatniePrzypisanie != null)
            {
                operacja.OstatniePrzypisanie.NastepnePrzypisanie = przypisanie;
                przypisanie.PoprzedzajacePrzypisania.Add(operacja.OstatniePrzypisanie);
            }
            operacja.OstatniePrzypisanie = przypisanie;
            // Only the operation's first assignment is linked to the last assignments of its
            // predecessor operations, so cross-operation dependencies attach at the start of the
            // chain.
            if (operacja.PierwszePrzypisanie == null)
            {
                operacja.PierwszePrzypisanie = przypisanie;
                // PoprzedzajaceOperacje may be null, in which case there is nothing to link.
                if (operacja.PoprzedzajaceOperacje != null)
                {
                    foreach (IOperacja o in operacja.PoprzedzajaceOperacje)
                    {
                        if (o.OstatniePrzypisanie != null)
                            przypisanie.PoprzedzajacePrzypisania.Add(o.OstatniePrzypisanie);
                    }
                }
            }

            // Inserts the work period with overlap checking, which cuts the free periods it
            // covers.
            WstawPrzypisanieNaZasob(przypisanie, zasob, harmonogram);

            // The remaining quantity drops by this period's count; the caller's while loop ends
            // once it reaches zero.
            przypisanie.IloscRealizowanaPrzypisaniem = iloscOperacji;
            operacja.PozostalaIloscOperacji = operacja.PozostalaIloscOperacji - iloscOperacji;

            return przypisanie;
        }

        /// <summary>
        /// Metoda wstawia przypisanie operacji do zasobu, czyli tworzy okres praca i przypisuje zasobowi czas przepracowany. 
        /// Ponadto okres "Czas wolny"/"Przerwa" zostaje zamieniony na "Praca".
        /// </summary>
        /// <param name="przypisanie"></param>
        /// <param name="zasob"></param>
        /// <param name="harmonogram"></param>
        public static void WstawPrzypisanieNaZasob(PrzypisanieOperacjiDoZasobu przypisanie, IZasob zasob, Harmonogram harmonogram)
        {
            // tworzenie okresu przypisania - okres w ktorym wykonywana jest operacja! 
            DateTime przypisanieKoniec = przypisanie.Koniec;
            // The work period and the assignment refer to each other; UsunPrzypisanie later
            // reaches the period through OkresPrzypisania.
            DateTime przypisaniePoczatek = przypisanie.Poczatek;
            TimeSpan czasWOkresie = przypisanieKoniec - przypisaniePoczatek;
            Okres okresPrzypisania = new Okres();
            okresPrzypisania.Rodzaj = RodzajOkresu.Praca;
            okresPrzypisania.Start = przypisaniePoczatek;
            okresPrzypisania.Koniec = przypisanieKoniec;
            okresPrzypisania.PrzypisanieOperacji = przypisanie;
            przypisanie.OkresPrzypisania = okresPrzypisania;

            // Passing true makes covered free periods be cut, and other covered periods be
            // recorded on both sides.
            DodajOkresDlaZasobu(okresPrzypisania, zasob, harmonogram, true);

            // The guard lets this method also take assignments not yet registered on the resource.
            if (!zasob.PrzypisaniaOperacji.ContainsKey(przypisanie.IdPrzypisania))
                zasob.PrzypisaniaOperacji.Add(przypisanie.IdPrzypisania, przypisanie);
        }

        /// <summary>
        /// Usuwa przypisanie operacji z zasobu, poprzez zabranie pzerypisania z zasobu i usuwanie przypisanego okresu.
        /// </summary>
        /// <param name="przypisanie"></param>
        /// <param name="harmonogram"></param>
        public void UsunPrzypisanie(PrzypisanieOperacjiDoZasobu przypisanie, Harmonogram harmonogram, bool sprawdzajPrzecinanie)
        {
            // The resource is taken from the assignment itself, not passed in.
            IZasob zasob = przypisanie.Zasob;

            zasob.PrzypisaniaOperacji.Remove(przypisanie.IdPrzypisania);

            // UsunOkresZZasobu lowers worked time for the work period and adds available time for
            // the free periods it rebuilds.
            UsunOkresZZasobu(przypisanie.OkresPrzypisania, zasob, harmonogram, sprawdzajPrzecinanie);

            IOperacja operacja = przypisanie.Operacja;

            // Returning the quantity lets a later WstawNowaOperacjeNaMaszyne call place it again.
            operacja.PozostalaIloscOperacji += przypisanie.IloscRealizowanaPrzypisaniem;
        }

        /// <summary>
        /// Metoda usuwa okres z zasobu.
        /// </summary>
        /// <param name="okres"></param>
        /// <param name="zasob"></param>
        public void UsunOkresZZasobu(Okres okres, IZasob zasob, Harmonogram harmonogram, bool sprawdzajPrzecinanie)
        {
            // When enabled, the span of the removed period is rebuilt except where the periods
            // recorded in its ListaPrzecinanychOkresow lie. Example: removing work 08:00–12:00
            // with a break 10:00–10:30 rebuilds 08:00 to one tick before 10:00, and 10:30 plus one
            // tick to 12:00.
            if (sprawdzajPrzecinanie)
            {
                List<Okres> listaPrzecinanychOkresow = okres.ListaPrzecinanychOkresow.OrderBy(o => o.Start).ToList();
                DateTime currentTime = okres.Start;
                List<Okres> listaOkresowDoDodania = new List<Okres>();
                foreach (Okres przecinanyOkres in listaPrzecinanychOkresow)
                {
                    // Drops the back-reference so a later removal of that period does not try to
                    // rebuild around this one.
                    przecinanyOkres.ListaPrzecinanychOkresow.Remove(okres);

                    if(przecinanyOkres.Start > currentTime)
                    {
                        Okres nowyUsuwanyOkres = new Okres();
                        nowyUsuwanyOkres.Id = harmonogram.PobierzNastepneIdOkresu();
                        nowyUsuwanyOkres.Start = currentTime;
                        // Each rebuilt gap ends one tick before the next recorded period, and the
                        // next gap starts one tick after its end.
                        nowyUsuwanyOkres.Koniec = przecinanyOkres.Start.AddTicks(-1);
                        listaOkresowDoDodania.Add(nowyUsuwanyOkres);
                    }
                    currentTime = przecinanyOkres.Koniec.AddTicks(1);
                }

                // The stretch after the last overlapping period is rebuilt. With an empty list,
                // the whole span of the removed period is rebuilt.
                if(listaPrzecinanychOkresow.Count == 0 || listaPrzecinanychOkresow[listaPrzecinanychOkresow.Count - 1].Koniec < okres.Koniec)
                {
                    Okres nowyUsuwanyOkres = new Okres();
                    nowyUsuwanyOkres.Id = harmonogram.PobierzNastepneIdOkresu();
                    nowyUsuwanyOkres.Start = currentTime;
                    nowyUsuwanyOkres.Koniec = okres.Koniec;
                    listaOkresowDoDodania.Add(nowyUsuwanyOkres);
                }

                foreach (Okres noweOkresy in listaOkresowDoDodania) // to tworze nowe na podstawie nowyUsuwanyOkres
                {
                    // Rebuilt pieces get fresh ids but go straight to the private overload, so
                    // they are not checked for overlaps again.
                    DodajOkresDlaZasobu(noweOkresy, zasob);
                }
            }

            // The period itself is removed after the rebuild, whatever the flag.
            UsunOkresZZasobu(okres, zasob);


        }

        /// <summary>
        /// Reverses the private add. The totals are clamped at zero: with 2 h available, removing a
        /// 3 h free period leaves zero rather than a negative value.
        /// </summary>
        private static void UsunOkresZZasobu(Okres okres, IZasob zasob)
        {
            switch (okres.Rodzaj)
            {
                case RodzajOkresu.CzasWolny:
                    zasob.OkresyWolne.Remove(okres.Start);
                    if (zasob.CzasDostepnyDoPracy.Ticks > 0 && zasob.CzasDostepnyDoPracy.Ticks > okres.Czas.Ticks)
                        zasob.CzasDostepnyDoPracy -= okres.Czas;
                    else
                        zasob.CzasDostepnyDoPracy = TimeSpan.Zero;
                    break;
                case RodzajOkresu.Praca:
                    // Work periods are not in a dictionary; they live only in the worked time
                    // total and the per-day lists.
                    if (zasob.CzasPrzepracowany.Ticks > 0 && zasob.CzasPrzepracowany.Ticks > okres.Czas.Ticks)
                        zasob.CzasPrzepracowany -= okres.Czas;
                    else
                        zasob.CzasPrzepracowany = TimeSpan.Zero;
                    break;
                case RodzajOkresu.Przerwa:
                    zasob.OkresyPrzerw.Remove(okres.Start);
                    break;
                default:
                    break;
            }
            // The days are recomputed from Start and Koniec, so these must not change between
            // adding and removing. Each day is looked up with the indexer, so its list must
            // already exist.
            List<DateTime> dateDlaOkresu = WyliczDatyDlaOkresu(okres);
            foreach (DateTime d in dateDlaOkresu)
            {
                zasob.OkresyWDanymDniu[d].Remove(okres);
            }
        }

        /// <summary>
        /// Metoda znajduje wszystkie okresy przecinane przez okres.
        /// </summary>
        /// <param name="okres"></param>
        /// <param name="zasob"></param>
        /// <returns></returns>
        public static List<Okres> ZnajdzPrzecinajaceOkresyDlaOkresu(Okres okres, IZasob zasob)
        {
            // Only periods indexed under the days this period touches are checked.
            List<Okres> okresy = new List<Okres>();
            List<DateTime> daty = WyliczDatyDlaOkresu(okres);

            foreach (DateTime data in daty)
            {
                if (zasob.OkresyWDanymDniu.ContainsKey(data))
                {
                    // The test is inclusive, so periods meeting at the same instant count as
                    // overlapping, which is why pieces elsewhere are kept a tick apart. A period
                    // stored under several shared days is returned once per day, so the list can
                    // hold duplicates.
                    foreach (Okres o in zasob.OkresyWDanymDniu[data])
                    {
                        // sprawdzam czy nastepuje przeciecie 
                        if ((okres.Start >= o.Start && okres.Start <= o.Koniec) ||
                            (okres.Koniec >= o.Start && okres.Koniec <= o.Koniec) ||
                            ((okres.Koniec >= o.Koniec) && okres.Start <= o.Start) ||
                            (okres.Koniec <= o.Koniec && okres.Start >= o.Start))
                            okresy.Add(o);
                    }
                }
            }

            return okresy;
        }

        /// <summary>
        /// Metoda dodaje okres dla zasobu, oraz tworzy listy zalezne od okresu.
        /// </summary>
        /// <param name="okres"></param>
        /// <param name="zasob"></param>
        /// <param name="harmonogram"></param>
        public static void DodajOkresDlaZasobu(Okres okres, IZasob zasob, Harmonogram harmonogram, bool sprawdzajPrzecinanie)
        {
            // Each read of Logger builds a new logger, so one instance is kept for the whole call.
            Logger logger = Logger;

            {
                // The id is assigned before any overlap handling, and also when no check is
                // requested.
                okres.Id = harmonogram.PobierzNastepneIdOkresu();

                if (sprawdzajPrzecinanie) // sprawdzaj czy nie przecina i odpowiednio przetwarzaj wolne okresy
                {
                    #region Przecinanie okresow i odpowiednie przetwarzanie wolnych okresow
                    // Free periods that overlap are cut; all other overlapping kinds are only
                    // recorded.
                    List<Okres> przecinaneOkresy = ZnajdzPrzecinajaceOkresyDlaOkresu(okres, zasob);
                    List<Okres> wolnePrzecinaneOkresy = przecinaneOkresy.Where(o => o.Rodzaj == RodzajOkresu.CzasWolny).ToList();
                    List<Okres> zajetePrzecinaneOkresy = przecinaneOkresy.Where(o => o.Rodzaj != RodzajOkresu.CzasWolny).ToList();
                    logger.Info(string.Format("Dodawanie okresu : start - {0}; koniec - {1}", okres.Start, okres.Koniec));
                    logger.Info(string.Format("Zasob {0};Ilosc okresow przerw:{1};Ilosc okresow wolnych:{2}", zasob.Nazwa, zasob.OkresyPrzerw.Count, zasob.OkresyWolne.Count));
                    logger.Info(string.Format("DodajOkresDlaZasobu lista przecinanych wolnych okresow : {0}", wolnePrzecinaneOkresy.Count));
                    logger.Info(string.Format("DodajOkresDlaZasobu lista przecinanych zajetych okresow : {0}", zajetePrzecinaneOkresy.Count));
                    // Occupied overlaps get a back-reference here, and the new period stores them
                    // further down; UsunOkresZZasobu uses this pair to rebuild free time around
                    // them.
                    foreach (Okres przecinanyOkres in zajetePrzecinaneOkresy)
                    {
                        przecinanyOkres.ListaPrzecinanychOkresow.Add(okres);
                    }

                    List<Okres> listaOkresowDoUsuniecia = new List<Okres>();
                    List<Okres> listaOkresowDoDodania = new List<Okres>();
                    // Each overlapped free period is dropped whole, and its parts outside the new
                    // period are recreated. Example: work 08:00–10:00 inside free 06:00–12:00
                    // gives 06:00 to one tick before 08:00, and 10:00 plus one tick to 12:00.
                    foreach (Okres wolnyOkres in wolnePrzecinaneOkresy)
                    {
                        // nie powinno sie wydarzyc ale przecinane okresy podczas wyliczenia sa w ramach jednego dnia 21.01.2020 00:00:00; 22.01.2020 07:59:59
                        if (listaOkresowDoUsuniecia.Contains(wolnyOkres)) 
                            continue;
                        listaOkresowDoUsuniecia.Add(wolnyOkres);
                        logger.Info(string.Format("Modyfikacja wolnego okresu : start - {0}; koniec - {1}", wolnyOkres.Start, wolnyOkres.Koniec));
                        // sprawdzamy czy musimy stworzyc nowy okres wolny z czesci okresu przecinanego ktory wystaje 
                        if (wolnyOkres.Start < okres.Start)
                        {
                            Okres nowyWolnyOkres = new Okres();
                            nowyWolnyOkres.Id = harmonogram.PobierzNastepneIdOkresu();
                            nowyWolnyOkres.Start = wolnyOkres.Start;
                            // The leading piece ends one tick before the new period starts.
                            nowyWolnyOkres.Koniec = okres.Start.AddTicks(-1);
                            listaOkresowDoDodania.Add(nowyWolnyOkres);
                        }
                        if (wolnyOkres.Koniec > okres.Koniec)
                        {
                            Okres nowyWolnyOkres = new Okres();
                            nowyWolnyOkres.Id = harmonogram.PobierzNastepneIdOkresu();
                            nowyWolnyOkres.Start = okres.Koniec.AddTicks(1);
                            nowyWolnyOkres.Koniec = wolnyOkres.Koniec;
                            // The trailing piece is kept only if it has positive length.
                            if (nowyWolnyOkres.Koniec > nowyWolnyOkres.Start)
                                listaOkresowDoDodania.Add(nowyWolnyOkres);
                        }

                    }
                    // Removals run before additions. The leading piece keeps the removed period's
                    // start, which is the dictionary key, and the private overload skips a key
                    // that is already present.
                    foreach (Okres usuwanyOkres in listaOkresowDoUsuniecia)
                    {
                        UsunOkresZZasobu(usuwanyOkres, zasob);
                    }
                    foreach (Okres dodawanyOkres in listaOkresowDoDodania)
                    {
                        DodajOkresDlaZasobu(dodawanyOkres, zasob);
                    }
                    #endregion
                    okres.ListaPrzecinanychOkresow.AddRange(zajetePrzecinaneOkresy);
                    logger.Info("Koniec DodaOkresDoZasobu - przecinanie okresow");
                }


                // The period itself is always stored through the private overload, with or without
                // the overlap check.
                DodajOkresDlaZasobu(okres, zasob);


            }
        }

        /// <summary>
        /// Expression-bodied, so each read creates a new Logger with this name.
        /// </summary>
        private static Logger Logger => new Logger("Harmonogram - zasoby serwis");

        /// <summary>
        /// Metoda dodaje okres dla zasobu, oraz tworzy listy zalezne od okresu.
        /// </summary>
        /// <param name="okres"></param>
        /// <param name="zasob"></param>
        private static void DodajOkresDlaZasobu(Okres okres, IZasob zasob)
        {
            // Free and break periods are keyed by start. A duplicate start leaves the dictionary
            // and the total unchanged, but the period is still added to the per-day lists below.
            // Work periods only add to worked time.
            switch (okres.Rodzaj)
            {
                case RodzajOkresu.CzasWolny:
                    if (!zasob.OkresyWolne.ContainsKey(okres.Start))
                    {
                        zasob.OkresyWolne.Add(okres.Start, okres);
                        zasob.CzasDostepnyDoPracy += okres.Czas;
                    }
                    break;
                case RodzajOkresu.Praca:
                    // The private overload adds worked time for work periods.
                    zasob.CzasPrzepracowany += okres.Czas;
                    break;
                case RodzajOkresu.Przerwa:
                    if (!zasob.OkresyPrzerw.ContainsKey(okres.Start))
                    {
                        zasob.OkresyPrzerw.Add(okres.Start, okres);
                    }
                    break;
                default:
                    break;
            }

            // The period is listed under every date it touches, and a missing day list is created
            // first.
            List<DateTime> dateDlaOkresu = WyliczDatyDlaOkresu(okres);

            foreach (DateTime d in dateDlaOkresu)
            {
                if (!zasob.OkresyWDanymDniu.ContainsKey(d))
                    zasob.OkresyWDanymDniu.Add(d, new List<Okres>());
                zasob.OkresyWDanymDniu[d].Add(okres);
            }
        }

        /// <summary>
        /// Returns each calendar date from Start.Date to Koniec.Date inclusive: Monday 22:00 to
        /// Wednesday 02:00 gives three dates. A Koniec on an earlier date than Start gives an empty
        /// list.
        /// </summary>
        public static List<DateTime> WyliczDatyDlaOkresu(Okres okres)
        {
            List<DateTime> daty = new List<DateTime>();
            TimeSpan roznicaDat = okres.Koniec.Date - okres.Start.Date;
            DateTime dataBazowa = okres.Start.Date;
            for(int i=0; i<1 + roznicaDat.Days; i++)
            {
                DateTime nastepnaData = dataBazowa.AddDays(i);
                daty.Add(nastepnaData);
            }
            return daty;
        }
    }

    /// <summary>
    /// One candidate period paired with the number of operations planned in it, a whole number
    /// stored as decimal.
    /// </summary>
    public class WyszukanyOkres
    {
        public decimal IloscOperacji { get; set; }
        public Okres Okres { get; set; }
    }

    /// <summary>
    /// Result of the free-period search: the total operation count and the chosen periods keyed by
    /// their start.
    /// </summary>
    public class WynikWyszukiwaniaWolnychOkresowDlaOperacji
    {
        private int iloscOperacji;
        public int IloscOperacji
        {
            get
            {
                return iloscOperacji;
            }
            set
            {
                iloscOperacji = value;
            }
        }
        /// <summary>
        /// Initialised empty, so the caller can read Count without a null check when the search
        /// finds too little time.
        /// </summary>
        private SortedList<DateTime, WyszukanyOkres> listaOkresow = new SortedList<DateTime, WyszukanyOkres>();

        public SortedList<DateTime, WyszukanyOkres> ListaOkresow
        {
            get
            {
                return listaOkresow;
            }
            set
            {
                listaOkresow = value;
            }
        }


    }
}
