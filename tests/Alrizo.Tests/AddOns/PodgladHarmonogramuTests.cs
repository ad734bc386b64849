using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Harmonogramowanie;
using Harmonogramowanie.Appearance;
using Harmonogramowanie.Containers;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    /// <summary>The older schedule preview (046) on a schedule file, as examples/HarmonogramPodglad opens it.</summary>
    [Collection("OknaProgramu")]
    public class PodgladHarmonogramuTests
    {
        [Fact]
        public void PrzeliczenieZWydluzonaStaraOperacjaWskazujeOperacjeKtoraNieMozeZostacNaMiejscu()
        {
            // job 1 already placed (old operations): 10 on machine 1, then 20 on machine 3 three hours later; its first
            // operation lengthened from 3 h to 5 h, so it ends after 20 starts
            var start = new DateTime(2026, 1, 5, 6, 0, 0);
            var maszyny = new[] { new Machine(1), new Machine(3) };
            var zadanie = new Job(1, start, start.AddDays(2), 1, 0, Job.JobType.LEFT);
            var toczenie = new OldOperation(10, zadanie, TimeSpan.Zero, TimeSpan.FromHours(5), TimeSpan.Zero, new[] { new Segment(start, TimeSpan.FromHours(5), maszyny[0]) });
            var frezowanie = new OldOperation(20, zadanie, TimeSpan.Zero, TimeSpan.FromHours(2), TimeSpan.Zero, new[] { new Segment(start.AddHours(3), TimeSpan.FromHours(2), maszyny[1]) });
            toczenie.AddMachine(maszyny[0]);
            frezowanie.AddMachine(maszyny[1]);
            toczenie.SetNextOperation(frezowanie);
            var plik = Path.Combine(Path.GetTempPath(), "Harmonogram2" + Guid.NewGuid().ToString("N") + ".xml");
            new Schedule(maszyny, new[] { zadanie }, new Pause[0], new Operator[0], new Resource[0]).SaveTo(plik);
            string komunikat = null;
            try
            {
                using (var podglad = new Preview(new DefaultAppearance()))
                using (var zegar = new Timer { Interval = 200 })
                {
                    podglad.LoadState(Schedule.LoadFrom(plik));
                    podglad.PrepareData();
                    bool przeliczony = false;
                    zegar.Tick += (s, e) =>
                    {
                        // "Przelicz harmonogram", once; its error message, shown meanwhile, read and closed; then the preview
                        var blad = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                        if (blad != null)
                        {
                            komunikat = string.Join("\n", blad.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                                .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(blad)));
                            blad.DialogResult = DialogResult.OK;
                        }
                        else if (!przeliczony)
                        {
                            przeliczony = true;
                            // clicked from the message loop, so that the timer answers the message box it shows
                            podglad.BeginInvoke(new Action(((Button)typeof(Preview).GetField("btnSerialize", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(podglad)).PerformClick));
                        }
                        else
                            podglad.DialogResult = DialogResult.Cancel;
                    };
                    zegar.Start();
                    podglad.ShowDialog();
                }
            }
            finally
            {
                File.Delete(plik);
            }

            Assert.Contains("Nie udało się znaleźć szeregowania, w którym operacja 1-20 oznaczona jako nie-do-ruszenia byłaby na wyznaczonym miejscu", komunikat);
        }

        [Fact]
        public void PrzerwaZeZwyklegoTerminuZapisujeSieIWracaZPliku()
        {
            // a machine pause from one ordinary, non-recurring calendar appointment
            var maszyna = new Machine(1);
            var termin = new DevExpress.XtraScheduler.Appointment(new DateTime(2026, 1, 5, 12, 0, 0), new DateTime(2026, 1, 5, 13, 0, 0), "Przerwa");
            var plik = Path.Combine(Path.GetTempPath(), "Harmonogram2" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                new Schedule(new[] { maszyna }, new Job[0], new[] { new Pause(1, maszyna, new[] { termin }) }, new Operator[0], new Resource[0]).SaveTo(plik);

                var pauza = Assert.Single(Schedule.LoadFrom(plik).pauses);
                var wczytany = Assert.Single(AppointmentWrapper.UnwrapAll(pauza.protowrap));
                Assert.Equal(termin.Start, wczytany.Start);
                Assert.Equal(termin.End, wczytany.End);
            }
            finally
            {
                File.Delete(plik);
            }
        }
    }
}
