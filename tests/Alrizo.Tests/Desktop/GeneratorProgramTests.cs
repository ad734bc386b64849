using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Generator.Forms;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    /// <summary>The class generator (044) as a program of its own (D5).</summary>
    [Collection("OknaProgramu")]
    public class GeneratorProgramTests
    {
        [Fact]
        public void GeneratorOtwieraOknoNowychPolDlaKlasyZlecen()
        {
            MyMsgBox.CzyWyswietlac = false;
            string rozszerzany = null;
            WatekOkien.Uruchom(() =>
            {
                // the program's window is read and closed once it is up; a program that shows none is ended after a minute
                var czas = System.Diagnostics.Stopwatch.StartNew();
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var okno = Application.OpenForms.OfType<NowePola>().FirstOrDefault(f => f.Visible);
                    if (okno == null)
                    {
                        if (czas.Elapsed.TotalSeconds > 60) { timer.Stop(); Application.ExitThread(); }
                        return;
                    }
                    timer.Stop();
                    rozszerzany = ((ComboBox)typeof(NowePola).GetField("comboBoxRozszerzanyTyp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno)).Text;
                    okno.Close();
                };
                timer.Start();
                typeof(NowePola).Assembly.EntryPoint.Invoke(null, null);
            });

            Assert.Equal("XpoZlecenia", rozszerzany);
        }
    }
}
