using System;
using System.IO;
using System.Linq;
using Harmonogramowanie;
using Harmonogramowanie.Containers;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    public class HarmonogramowanieTests
    {
        private static readonly DateTime Poczatek = new DateTime(2026, 1, 5, 8, 0, 0);

        /// <summary>Two jobs, one operation each, both only on machine 1.</summary>
        private static Schedule DwaZleceniaNaJednejMaszynie()
        {
            var maszyna = new Machine(1);
            var jobs = new Job[2];
            for (int j = 0; j < 2; j++)
            {
                jobs[j] = new Job(j + 1, Poczatek, Poczatek.AddDays(2), 1, 0, Job.JobType.LEFT);
                var op = new NewOperation(10, jobs[j], TimeSpan.Zero, TimeSpan.FromHours(3), TimeSpan.Zero);
                op.AddMachine(maszyna);
            }
            return new Schedule(new[] { maszyna }, jobs, new Pause[0], new global::Harmonogramowanie.Containers.Operator[0], new Resource[0]);
        }

        private static void Szereguj(Schedule harmonogram)
        {
            var s = new Serializer();
            harmonogram.SetupSerializer(s);
            s.PrepareData();
            s.Serialize(0, 0);
            harmonogram.Update(s);
        }

        [Fact]
        public void Serializer_PlacesTwoJobsOnOneMachineWithoutOverlap()
        {
            var harmonogram = DwaZleceniaNaJednejMaszynie();

            Szereguj(harmonogram);

            var a = harmonogram.jobs[0].operations[0];
            var b = harmonogram.jobs[1].operations[0];
            Assert.Equal(new[] { 1 }, a.scheduledOn.Distinct().ToArray());
            Assert.Equal(new[] { 1 }, b.scheduledOn.Distinct().ToArray());
            long aStart = a.scheduledAt.Min(), aEnd = a.scheduledAt.Zip(a.scheduledTimes, (s, t) => s + t).Max();
            long bStart = b.scheduledAt.Min(), bEnd = b.scheduledAt.Zip(b.scheduledTimes, (s, t) => s + t).Max();
            Assert.True(aEnd <= bStart || bEnd <= aStart, "operations overlap");
            Assert.True(Math.Min(aStart, bStart) >= Poczatek.Ticks);
        }

        [Fact]
        public void Schedule_SavedToXmlLoadsBackAndSchedules()
        {
            var plik = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                DwaZleceniaNaJednejMaszynie().SaveTo(plik);
                var wczytany = Schedule.LoadFrom(plik);

                Szereguj(wczytany);

                Assert.Equal(2, wczytany.jobs.Length);
                var op = wczytany.jobs[1].operations[0];
                Assert.IsType<NewOperation>(op);
                Assert.Equal(TimeSpan.FromHours(3).Ticks, op.scheduledTimes.Sum());
            }
            finally
            {
                File.Delete(plik);
            }
        }

        [Fact]
        public void Serializer_ExclusiveOperatorIsNotDoubleBookedOnAnotherMachine()
        {
            // one person, exclusive: on machine 1 for 0..10, on machine 2 for 0..2 and 4..8
            var s = new Serializer();
            s.AddOperator(7, 1, 0, 10, TimeSpan.Zero, true);
            s.AddOperator(7, 2, 0, 2, TimeSpan.Zero, true);
            s.AddOperator(7, 2, 4, 4, TimeSpan.Zero, true);
            s.SetJobParams(1, 0, 100, 1, 0, false, false);
            s.SetJobParams(2, 1, 100, 1, 0, false, false);
            s.AddNewOperation(1, 10, -1, 0, 3, 0, new[] { 1 });
            s.AddNewOperation(2, 10, -1, 0, 1, 0, new[] { 2 });
            s.PrepareData();
            s.Serialize(0, 0);

            s.RetrieveData(1, 10, out _, out _, out _, out _, out _, out long[] aStart, out long[] aTime);
            s.RetrieveData(2, 10, out _, out _, out _, out _, out _, out long[] bStart, out long[] bTime);
            Assert.True(aStart[0] + aTime[0] <= bStart[0] || bStart[0] + bTime[0] <= aStart[0], "the operator works on both machines at once");
        }

        [Fact]
        public void Serializer_ResourceIsNotDoubleBookedOnAnotherMachine()
        {
            // one resource: on machine 1 for 0..10, on machine 2 for 0..2 and 4..8
            var s = new Serializer();
            s.AddResource(7, 1, 0, 10, TimeSpan.Zero);
            s.AddResource(7, 2, 0, 2, TimeSpan.Zero);
            s.AddResource(7, 2, 4, 4, TimeSpan.Zero);
            s.SetJobParams(1, 0, 100, 1, 0, false, false);
            s.SetJobParams(2, 1, 100, 1, 0, false, false);
            s.AddNewOperation(1, 10, -1, 0, 3, 0, new[] { 1 });
            s.AddNewOperation(2, 10, -1, 0, 1, 0, new[] { 2 });
            s.PrepareData();
            s.Serialize(0, 0);

            s.RetrieveData(1, 10, out _, out _, out _, out _, out _, out long[] aStart, out long[] aTime);
            s.RetrieveData(2, 10, out _, out _, out _, out _, out _, out long[] bStart, out long[] bTime);
            Assert.True(aStart[0] + aTime[0] <= bStart[0] || bStart[0] + bTime[0] <= aStart[0], "the resource is used on both machines at once");
        }

        [Fact]
        public void Serializer_ExclusiveOperatorIsNotDoubleBookedInTheRestOfASplitEntry()
        {
            // one person, exclusive, on machines 1, 2 and 3 for 0..10; the operation kept on machine 1 at 5
            // leaves machines 2 and 3 the person's time before 5
            var s = new Serializer();
            for (int m = 1; m <= 3; m++)
                s.AddOperator(7, m, 0, 10, TimeSpan.Zero, true);
            for (int j = 1; j <= 3; j++)
                s.SetJobParams(j, 0, 100, 1, 0, false, false);
            s.AddOldOperation(1, 10, -1, 0, 2, 0, new[] { 1 }, new long[] { 5 }, new[] { 1 }, new long[] { 2 });
            s.AddNewOperation(2, 10, -1, 0, 2, 0, new[] { 2 });
            s.AddNewOperation(3, 10, -1, 0, 2, 0, new[] { 3 });
            s.PrepareData();
            s.Serialize(0, 1);

            s.RetrieveData(2, 10, out _, out _, out _, out _, out _, out long[] bStart, out long[] bTime);
            s.RetrieveData(3, 10, out _, out _, out _, out _, out _, out long[] cStart, out long[] cTime);
            Assert.True(bStart[0] + bTime[0] <= cStart[0] || cStart[0] + cTime[0] <= bStart[0], "the operator works on both machines at once");
        }

        [Fact]
        public void Serializer_PlansABackwardJobOfPriorityZeroToEndAtItsDeadline()
        {
            var s = new Serializer();
            s.SetJobParams(1, 0, 100, 0, 0, true, false);
            s.AddNewOperation(1, 10, -1, 0, 5, 0, new[] { 1 });
            s.PrepareData();
            s.Serialize(0, 0);

            s.RetrieveData(1, 10, out _, out _, out _, out _, out _, out long[] aStart, out _);
            Assert.Equal(95, aStart[0]);
        }

        [Fact]
        public void Serializer_ReplanningOldOperationsPlacesAJobThatStartsWithOne()
        {
            // job 1: old operation 10 (recorded at 50 on machine 1), then new operation 20
            var s = new Serializer();
            s.SetJobParams(1, 0, 1000, 1, 0, false, false);
            s.AddOldOperation(1, 10, 20, 0, 5, 0, new[] { 1 }, new long[] { 50 }, new[] { 1 }, new long[] { 5 });
            s.AddNewOperation(1, 20, -1, 0, 5, 0, new[] { 1 });
            s.PrepareData();
            s.Serialize(0, 0);

            s.RetrieveData(1, 10, out _, out _, out _, out _, out _, out long[] aStart, out _);
            s.RetrieveData(1, 20, out _, out _, out _, out _, out _, out long[] bStart, out _);
            Assert.NotEmpty(aStart);
            Assert.NotEmpty(bStart);
        }
    }
}
