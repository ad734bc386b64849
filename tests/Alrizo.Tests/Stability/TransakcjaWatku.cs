using System;
using System.Reflection;
using Xunit.Sdk;

[assembly: Alrizo.Tests.Stability.TransakcjaWatku]

namespace Alrizo.Tests.Stability
{
    /// <summary>
    /// Before and after each test, drops the System.Transactions transaction left on the test's thread (a test class's
    /// Dispose runs after the test, so the next test on the thread starts clean too). Mono's WCF (a
    /// ServiceHost opened, a channel created) leaves one there, completed when the host or the channel is closed;
    /// Transaction.Current then throws "The current TransactionScope is already complete" on that thread, and so does
    /// every SqlClient connection that enlists, in whichever test the runner gives the thread to next. Mono keeps the
    /// ambient transaction in the thread-static field "ambient".
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class TransakcjaWatku : BeforeAfterTestAttribute
    {
        static readonly FieldInfo ambient = typeof(System.Transactions.Transaction).GetField("ambient", BindingFlags.Static | BindingFlags.NonPublic);

        public override void Before(MethodInfo methodUnderTest)
        {
            ambient?.SetValue(null, null);
        }

        public override void After(MethodInfo methodUnderTest)
        {
            ambient?.SetValue(null, null);
        }
    }
}
