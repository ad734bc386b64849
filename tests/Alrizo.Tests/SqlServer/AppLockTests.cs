using System.Data.SqlClient;
using System.Windows.Forms;
using AppTools;
using Xunit;

namespace Alrizo.Tests.SqlServer
{
    public class AppLockTests
    {
        [Fact]
        public void BlokadaRekorduZakladanaOdmawianaInnejStacjiIZwalniana()
        {
            string baza = SerwerSql.NowaBaza("Lock");
            var polaczenie = new SqlConnection(SerwerSql.Polaczenie("master"));
            Assert.True(AppLock.DbLock(polaczenie, baza, "xpoZlecenia", "17", ""));
            // the same workstation takes its own lock again
            Assert.True(AppLock.DbLock(polaczenie, baza, "xpoZlecenia", "17", ""));
            Assert.Equal(1, SerwerSql.Wykonaj(baza, "SELECT COUNT(*) FROM RecLock WHERE lc_recKey = '17'"));

            // a lock held by another workstation (in a live session) is refused
            SerwerSql.Wykonaj(baza, "UPDATE RecLock SET lc_wsId = 'INNA-STACJA'");
            Assert.False(AppLock.DbLock(polaczenie, baza, "xpoZlecenia", "17", ""));

            SerwerSql.Wykonaj(baza, "UPDATE RecLock SET lc_wsId = '" + SystemInformation.ComputerName.ToUpperInvariant() + "'");
            AppLock.DbUnLock(polaczenie, baza, "xpoZlecenia", "17");
            Assert.Equal(0, SerwerSql.Wykonaj(baza, "SELECT COUNT(*) FROM RecLock"));
        }

        [Fact]
        public void BlokadaTrwaPoKolejnymWywolaniuBezPuliPolaczen()
        {
            string baza = SerwerSql.NowaBaza("Lock");
            using (var polaczenie = new SqlConnection(SerwerSql.Polaczenie("master") + ";Pooling=false"))
            using (var inne = new SqlConnection(SerwerSql.Polaczenie("master") + ";Pooling=false"))
            {
                Assert.True(AppLock.DbLock(polaczenie, baza, "xpoZlecenia", "17", ""));
                // the next lock call clears only the locks of ended sessions
                Assert.True(AppLock.DbLock(inne, baza, "xpoZlecenia", "18", ""));
                Assert.Equal(1, SerwerSql.Wykonaj(baza, "SELECT COUNT(*) FROM RecLock WHERE lc_recKey = '17'"));
            }
        }
    }
}
