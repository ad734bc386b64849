using System.Linq;
using Alrizo.Serialization.Compact;
using Alrizo.Task.Analyzer;
using Xunit;

namespace Alrizo.Tests.Analyzer
{
    public class FactorialDesignTests
    {
        private static IntegratedFactor Factor(string name, params string[] levels)
        {
            var factor = new IntegratedFactor(name, "Arguments") { FactorType = IntegratedFactorType.Argument };
            foreach (var level in levels)
                factor.FactorLevels.Add(new SetLevels(level));
            return factor;
        }

        [Fact]
        public void TwoParameterValuesGiveOneRunEach()
        {
            var combinations = new DesignUtils.FactorialCombination(new IIntegratedFactor[] { Factor("Speed", "10", "20") }).combinationList;

            Assert.Equal(new[] { "10", "20" }, combinations.Select(c => c["Speed"]));
        }

        [Fact]
        public void FactorsCombineFullyAndSkipLevelsThatAreNoTarget()
        {
            var shifts = Factor("Shifts", "1", "2", "3");
            ((SetLevels)shifts.FactorLevels[2]).ExecutionTarget = false;

            var combinations = new DesignUtils.FactorialCombination(new IIntegratedFactor[] { Factor("Speed", "10", "20"), shifts }).combinationList;

            Assert.Equal(new[] { "10/1", "10/2", "20/1", "20/2" }, combinations.Select(c => c["Speed"] + "/" + c["Shifts"]));
        }

        [Fact]
        public void FactorKeepsItsLevelsThroughTheScenarioFormat()
        {
            var copy = CompactConvert.DeserializeObject<IntegratedFactor>(CompactConvert.SerializeObject(Factor("Speed", "10", "20")));

            Assert.Equal("Arguments/Speed", copy.ToString());
            Assert.Equal(IntegratedFactorType.Argument, copy.FactorType);
            Assert.Equal(new[] { "10", "20" }, copy.FactorLevels.Select(l => l.ToString()));
        }

        [Fact]
        public void FactorGivesItsLevelOfTheName()
        {
            var factor = Factor("Speed", "10", "20");

            Assert.Same(factor.FactorLevels[1], factor.GetFactorValue("20"));
        }

        [Fact]
        public void TargetFactorKeepsItsSetLevelsThroughTheScenarioFormat()
        {
            var factor = new TargetBasedFactor("Speed", "Arguments") { FactorType = IntegratedFactorType.DataSet };
            factor.FactorLevels.Add(new SetLevels("fast"));

            var copy = CompactConvert.DeserializeObject<TargetBasedFactor>(CompactConvert.SerializeObject(factor));

            Assert.Equal("fast", Assert.IsType<SetLevels>(Assert.Single(copy.FactorLevels)).Name);
        }
    }
}
