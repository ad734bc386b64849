using System;
using System.Reflection;
using AppTools;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.GUI.Forms.Raporty;
using Alrizo.Baza.Tabele;
using System.Linq;
using Alrizo.Baza.Serwisy;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class RaportyPracownikowTests
    {
        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        [Fact]
        public void PoprawkaRaportuPracownikaPrzepisujeIlosciIOdrzucaUjemne()
        {
            MyMsgBox.CzyWyswietlac = false;
            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var raport = RaportySerwis.UtworzRaport(sesja);
                raport.Ilosc = 5;
                raport.Zmiana = 1;

                // the correction dialog that the employee reports' "Popraw" opens
                using (var edycja = new EditRapPrac(raport, false, false))
                {
                    edycja.Show();
                    Assert.Equal(5m, pole<SpinEdit>(edycja, "spinIlosc").Value);
                    pole<SpinEdit>(edycja, "spinIlBrak").Value = -1m;
                    pole<SimpleButton>(edycja, "cmdOK").PerformClick();
                    Assert.NotEqual(System.Windows.Forms.DialogResult.OK, edycja.DialogResult);

                    pole<SpinEdit>(edycja, "spinIlBrak").Value = 1m;
                    pole<SpinEdit>(edycja, "spinIlosc").Value = 7m;
                    pole<SpinEdit>(edycja, "spinZmiana").Value = 2m;
                    pole<SimpleButton>(edycja, "cmdOK").PerformClick();
                    Assert.Equal(System.Windows.Forms.DialogResult.OK, edycja.DialogResult);
                }
                Assert.Equal(7m, raport.Ilosc);
                Assert.Equal(1m, raport.IlBrak);
                Assert.Equal(2, raport.Zmiana);
            }
        }

        [Fact]
        public void RaportyPracownikowPokazujaPoprawneRaportyZOkresuAPoprawkaTrafiaDoRaportu()
        {
            MyMsgBox.CzyWyswietlac = false;
            var uwaga = Guid.NewGuid().ToString("N");
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                var dobry = RaportySerwis.UtworzRaport(uow);
                dobry.Data = DateTime.Now.AddDays(-1);
                dobry.Ilosc = 5;
                dobry.Uwagi = uwaga;
                var bledny = RaportySerwis.UtworzRaport(uow);
                bledny.Data = DateTime.Now.AddDays(-1);
                bledny.Uwagi = uwaga + "B";
                bledny.CzyPoprawnyRaport = false;
                var stary = RaportySerwis.UtworzRaport(uow);
                stary.Data = DateTime.Now.AddDays(-30);
                stary.Uwagi = uwaga + "S";
                uow.CommitChanges();
            }

            // as the main menu opens it: with a new session of the program's data layer
            using (var sesja = new Session(XpoDefault.DataLayer))
            using (var okno = new RaportyPracownikowView(sesja))
            {
                okno.Show();
                pole<SimpleButton>(okno, "btnZaladujDane").PerformClick();
                var widok = pole<GridView>(okno, "gridViewRaporty");
                var raporty = Enumerable.Range(0, widok.RowCount).Select(w => widok.GetRow(w)).OfType<XpoRaporty>().ToList();
                var raport = raporty.Single(r => r.Uwagi == uwaga);
                Assert.DoesNotContain(raporty, r => r.Uwagi == uwaga + "B" || r.Uwagi == uwaga + "S");

                // the correction dialog that "Popraw" opens writes the corrected quantity into the report
                using (var edycja = new EditRapPrac(raport, false, false))
                {
                    edycja.Show();
                    Assert.Equal(5m, pole<SpinEdit>(edycja, "spinIlosc").Value);
                    pole<SpinEdit>(edycja, "spinIlosc").Value = 7m;
                    pole<SimpleButton>(edycja, "cmdOK").PerformClick();
                    Assert.Equal(System.Windows.Forms.DialogResult.OK, edycja.DialogResult);
                }
                Assert.Equal(7m, raport.Ilosc);
                okno.Close();
            }
        }
    }
}
