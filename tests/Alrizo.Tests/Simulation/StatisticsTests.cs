using System;
using System.ComponentModel;

using Alrizo.Simulation.Engine;

using Xunit;

namespace Alrizo.Tests.Simulation
{
    public class StatisticsTests
    {
        private class Clock : ISimulationClock
        {
            public Time Now { get; set; }
            public DateTime NowDT => (DateTime)Now;
        }

        [Fact]
        public void Discrete_GivesMeanAndSampleVarianceOfSeries()
        {
            var s = new StatisticsDiscrete();
            foreach (var x in new double[] { 2, 4, 4, 4, 5, 5, 7, 9 })
                s.Add(x);

            Assert.Equal(8, s.SampleCount);
            Assert.Equal(5.0, s.Mean, 12);
            Assert.Equal(32.0 / 7.0, s.Variance, 12);
            Assert.Equal(2.0, s.Min);
            Assert.Equal(9.0, s.Max);

            s.Reset();
            Assert.Equal(0, s.SampleCount);
            Assert.Equal(0.0, s.Mean);
        }

        [Fact]
        public void Continuous_WeightsValuesByTimeHeld()
        {
            var clock = new Clock();
            var s = new StatisticsContinuous(clock);

            s.Add(1);          // 1 held over [0, 2)
            clock.Now = 2;
            s.Add(3);          // 3 held over [2, 4)
            clock.Now = 4;

            Assert.Equal(2.0, s.Mean, 12);
            Assert.Equal(1.0, s.Variance, 12);
        }
    
        [Fact]
        public void HistogramSimple_BinsValuesWhenMinAndMaxAreGivenReversed()
        {
            var bySize = new HistogramSimple(10.0, 0.0, 5);
            var byWidth = new HistogramSimple(10.0, 0.0, 2.0);
            bySize.Add(7);
            byWidth.Add(7);

            Assert.Equal(1, bySize.SampleCount);
            Assert.Equal(6.0, bySize.Find(7).Value);
            Assert.Equal(1, byWidth.SampleCount);
            Assert.Equal(6.0, byWidth.Find(7).Value);
        }

        [Fact]
        public void TimeConverter_ReadsSecondsAndTimeSpanText()
        {
            var conv = TypeDescriptor.GetConverter(typeof(Time));

            Assert.Equal(90.0, (double)(Time)conv.ConvertFromInvariantString("90"));
            Assert.Equal(5400.0, (double)(Time)conv.ConvertFromInvariantString("1:30:00"));
            Assert.Equal("01:30:00", conv.ConvertToInvariantString(new Time(5400)));
        }
    }
}
