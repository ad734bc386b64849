using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.NowyModulHarmonogramowaniaAdapter.Logika;
using Scheduler.Api.Models;
using Scheduler.Client.Models;
using Scheduler.Core.Services;

namespace Alrizo.Przyklady.NowyModulHarmonogramowania
{
    /// <summary>
    /// Example of 040 with 077/078: production orders (kept in an in-memory XPO database) mapped by MapperZlecen
    /// into the scheduler's resources and tasks, the schedule calculated by ScheduleService, then a free interval
    /// of the given length searched on every machine by ResourceService.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("NowyModulHarmonogramowania <zlecenia.txt> <start yyyy-MM-ddTHH:mm> <szukany wolny czas w godzinach>");
                return 1;
            }
            var start = DateTime.Parse(args[1], CultureInfo.InvariantCulture);
            var szukanyCzas = TimeSpan.FromHours(double.Parse(args[2], CultureInfo.InvariantCulture));
            BazaWPamieci.Otworz("Planista");

            var schedule = new ScheduleDTO();
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                // one step of an order per line: order number;quantity;step number;operation;time per piece;machines
                var kroki = File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(';')).ToList();
                var maszyny = kroki.SelectMany(k => k[5].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Distinct()
                    .ToDictionary(s => s, s => new XpoMaszyny(sesja) { Symbol = s, Nazwa = s });
                var operacje = kroki.Select(k => k[3]).Distinct().ToDictionary(s => s, s => new XpoOperacje(sesja) { Symbol = s, Nazwa = s });
                var produkt = new XpoTowary(sesja) { TowId = 1, MagazynId = 1, TypSkladnika = "P" };
                sesja.CommitChanges();

                // every machine works an 8-hour shift a day for a week from the start
                var zasoby = new List<ResourceDTO>();
                foreach (var m in maszyny.Values)
                {
                    var zasob = new ResourceDTO { Id = ++schedule.LastResourceId, Name = m.Symbol, ExternalData = new ExternalDataDTO { ExternalId = m.Oid } };
                    for (int dzien = 0; dzien < 7; dzien++)
                        zasob.FreeIntervals.Add(new IntervalDTO { Start = start.AddDays(dzien), End = start.AddDays(dzien).AddHours(8) });
                    zasoby.Add(zasob);
                }
                schedule.Resources.AddRange(zasoby);

                IMapperZlecen mapper = new MapperZlecen();
                foreach (var zleceniaKroki in kroki.GroupBy(k => k[0]))
                {
                    var ilosc = decimal.Parse(zleceniaKroki.First()[1], CultureInfo.InvariantCulture);
                    var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "Z", Rok = start.Year, Nr = int.Parse(zleceniaKroki.Key), ProduktGlowny = produkt, Ilosc = ilosc, IloscPlan = ilosc };
                    zlecenie.Save();
                    zlecenie.SetZlec();
                    foreach (var k in zleceniaKroki)
                    {
                        var operacja = new XpoZleceniaOperacje(sesja) { Zlecenie = zlecenie.ZlecenieGlowne, Operacja = operacje[k[3]], NrOperacji = k[2], Ilosc = 1, Tj = decimal.Parse(k[4], CultureInfo.InvariantCulture) };
                        operacja.Save();
                        foreach (var symbol in k[5].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                            new XpoZleceniaMaszyny(sesja) { Maszyna = maszyny[symbol], Operacja = operacja }.Save();
                    }
                    sesja.CommitChanges();
                    var task = new TaskDTO { Description = zlecenie.ZlecenieGlowne.PelnyNumer };
                    task.OperationsForTask.AddRange(mapper.UtworzListeOperacjiDlaZlecenia(schedule, task, zlecenie, zasoby));
                    schedule.Tasks.Add(task);
                }
            }

            var serwis = new ScheduleService();
            var wyliczony = serwis.LoadOldSchedule(schedule);
            serwis.CalculateSchedule(wyliczony);
            var wynik = serwis.GetScheduleResult(wyliczony);

            var nazwy = wynik.Resources.ToDictionary(r => r.Id.Value, r => r.Name);
            foreach (var task in wynik.Tasks)
            {
                Console.WriteLine($"Zlecenie {task.Description}: {task.CalculatedStartTime:yyyy-MM-dd HH:mm} - {task.CalculatedEndTime:yyyy-MM-dd HH:mm}");
                foreach (var operacja in task.OperationsForTask.OrderBy(o => o.Assignments.Select(a => a.Interval.Start).DefaultIfEmpty().Min()))
                {
                    foreach (var a in operacja.Assignments)
                        Console.WriteLine($"  {operacja.Title}: {nazwy[a.ResourceId]} {a.Interval.Start:yyyy-MM-dd HH:mm} - {a.Interval.End:yyyy-MM-dd HH:mm}");
                    if (operacja.Assignments.Count == 0)
                        Console.WriteLine($"  {operacja.Title}: nie zaplanowano");
                }
            }

            var zasobySerwis = new ResourceService();
            Console.WriteLine($"Pierwszy wolny czas {szukanyCzas.TotalHours} h od {start:yyyy-MM-dd HH:mm}:");
            foreach (var zasob in wyliczony.CalculatedResourcesInSchedule.Values)
            {
                var wolny = zasobySerwis.FindFreeInterval(zasob, szukanyCzas, start);
                Console.WriteLine(wolny == null ? $"  {zasob.Definition.Name}: brak" : $"  {zasob.Definition.Name}: {wolny.Start:yyyy-MM-dd HH:mm} - {wolny.End:yyyy-MM-dd HH:mm}");
            }
            return 0;
        }
    }
}
