using System;
using Alrizo.LinqToDBExts;
using Xunit;

namespace Alrizo.Tests.Foundation
{
    public class LinqToDBExtsTests
    {
        [Fact]
        public void FailedCommandIsRunAgainUntilItSucceeds()
        {
            int calls = 0, reported = 0;
            var retry = new DbFailureRetry(3, 0) { OnException = ex => reported++ };

            var result = new RetryCommandProcessor().RetryFunc(retry, () =>
            {
                if (++calls == 1) throw new TimeoutException();
                return 7;
            }, null);

            Assert.Equal(7, result);
            Assert.Equal(2, calls);
            Assert.Equal(1, reported);
        }

        [Fact]
        public void WithoutRetriesTheFailureIsRethrownAfterTheFailCallback()
        {
            int calls = 0;
            bool failed = false;
            var retry = new DbFailureRetry(1);

            Assert.Throws<TimeoutException>(() => new RetryCommandProcessor().RetryAction(retry, () =>
            {
                calls++;
                throw new TimeoutException();
            }, () => failed = true));

            Assert.Equal(1, calls);
            Assert.True(failed);
        }
    }
}
