using Alrizo.Distributions;
using Xunit;

namespace Alrizo.Tests.Foundation
{
    public class DistributionsTests
    {
        private static double[] Sample(DistBase dist, int count)
        {
            var values = new double[count];
            for (int i = 0; i < count; i++)
                values[i] = dist.Next();
            return values;
        }

        [Fact]
        public void DistributionsSampleInsideTheirBoundsAndRepeatWithTheSameSeed()
        {
            var saved = DistBase.default_rng;
            try
            {
                DistBase.default_rng = new MT19937(42);
                var uniform = Sample(new DistUniform(2, 5), 500);
                var triangular = Sample(new DistTriangular(1, 3, 4), 500);

                Assert.All(uniform, v => Assert.InRange(v, 2, 5));
                Assert.All(triangular, v => Assert.InRange(v, 1, 4));

                DistBase.default_rng = new MT19937(42);
                Assert.Equal(uniform, Sample(new DistUniform(2, 5), 500));
                Assert.Equal(triangular, Sample(new DistTriangular(1, 3, 4), 500));
            }
            finally
            {
                DistBase.default_rng = saved;
            }
        }
    }
}
