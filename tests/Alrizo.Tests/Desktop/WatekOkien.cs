using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    /// <summary>
    /// Runs a test's windows on a UI thread of their own. A thread of the test runner can hold the quit message of an
    /// earlier test's window loop, and Mono's Windows Forms then ends every modal loop on that thread at once:
    /// ShowDialog returns before the test has filled its dialog.
    /// </summary>
    internal static class WatekOkien
    {
        public static void Uruchom(Action akcja)
        {
            Exception blad = null;
            var watek = new Thread(() =>
            {
                try { akcja(); }
                catch (Exception ex) { blad = ex; }
            });
            watek.SetApartmentState(ApartmentState.STA);
            watek.Start();
            Assert.True(watek.Join(TimeSpan.FromMinutes(5)), "the windows did not finish");
            if (blad != null)
                ExceptionDispatchInfo.Capture(blad).Throw();
        }
    }
}
