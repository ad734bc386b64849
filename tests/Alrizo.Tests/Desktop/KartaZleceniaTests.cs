using System;
using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class KartaZleceniaTests
    {
        public KartaZleceniaTests()
        {
            // the program's state after login: an operator and the warehouse of the tests (the settings read them)
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        [Fact]
        public void DodanieZleceniaZapisujeNoweZlecenieZKolejnymNumeremTypu()
        {
            var typ = "T" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                new XpoZlecenia(uow) { TypZlecenia = typ, Rok = DateTime.Now.Year, Nr = 7, Ilosc = 1 };
                uow.CommitChanges();
            }

            // as the order list's "Dodaj" opens it: oid 0 (a new order) in a session of its own
            using (var sesja = new Session(XpoDefault.DataLayer))
            using (var okno = new EditZlecenie(0, true, sesja, true))
            {
                okno.Show();
                pole<ComboBoxEdit>(okno, "cmbTyp").Text = typ;
                pole<SpinEdit>(okno, "spinIlosc").Value = 4m;
                pole<TextEdit>(okno, "textKodOdbiorcy").Text = "ODB1";
                pole<MemoEdit>(okno, "memoUwagi").Text = "pilne";
                pole<SimpleButton>(okno, "cmdZapisz").PerformClick();
                Assert.Equal(System.Windows.Forms.DialogResult.OK, okno.DialogResult);
            }

            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var zlecenie = sesja.Query<XpoZlecenia>().Where(z => z.TypZlecenia == typ).ToList().Single(z => z.Nr != 7);
                Assert.Equal(8, zlecenie.Nr);
                Assert.Equal(4m, zlecenie.Ilosc);
                Assert.Equal("ODB1", zlecenie.KodOdbiorcy);
                Assert.Equal("pilne", zlecenie.Uwagi);
            }
        }

        [Fact]
        public void ZlecenieBezTypuNieJestZapisywane()
        {
            var opis = Guid.NewGuid().ToString("N");
            using (var sesja = new Session(XpoDefault.DataLayer))
            using (var okno = new EditZlecenie(0, true, sesja, true))
            {
                okno.Show();
                pole<ComboBoxEdit>(okno, "cmbTyp").Text = "";
                pole<MemoEdit>(okno, "memoOpis").Text = opis;
                pole<SimpleButton>(okno, "cmdZapisz").PerformClick();
                Assert.NotEqual(System.Windows.Forms.DialogResult.OK, okno.DialogResult);
                okno.Close();
            }
            using (var sesja = new Session(XpoDefault.DataLayer))
                Assert.DoesNotContain(sesja.Query<XpoZlecenia>().ToList(), z => z.Opis == opis);
        }
    }
}
