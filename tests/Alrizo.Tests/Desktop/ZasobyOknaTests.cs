using System;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    using Magazyn = Alrizo.Types.Magazyn;

    [Collection("OknaProgramu")]
    public class ZasobyOknaTests
    {
        [Fact]
        public void OknoDokumentowNaZadanieOtwieraSieZPustymiZasobamiFormularza()
        {
            MyMsgBox.CzyWyswietlac = false;
            // an order of a paperless department with 3 of 5 issued, kept unsaved in one session
            var sesja = new Session(Session.DefaultSession.DataLayer);
            var wydzial = new XpoWydzialy(sesja) { Nazwa = "Montaż", BezDokum = true };
            var zlecenie = new XpoZlecenia(sesja) { DataPrzyjecia = DateTime.Now, DataWysylki = DateTime.Now.AddDays(7), ProduktGlowny = new XpoTowary(sesja) };
            var zlecProd = new XpoZleceniaProdukcyjne(sesja) { ZlecenieGlowne = true, Ilosc = 5, Wydzial = wydzial };
            zlecenie.ZlecProd.Add(zlecProd);
            zlecProd.Wydania.Add(new XpoWydania(sesja) { IloscProduktu = 3 });

            // InitializeComponent reads the form's icon through ComponentResourceManager(typeof(DokumentyNaZadanie));
            // the embedded resources hold no data, so the form opens with the default icon
            // the window reads the operator's settings, so an operator stands logged in (as Db.Login leaves it)
            var mag = typeof(Db).GetProperty("Mag");
            var poprzedni = mag.GetValue(null);
            mag.SetValue(null, new Magazyn { Operator = "test" });
            try
            {
                using (var okno = new DokumentyNaZadanie(zlecProd))
                {
                    okno.Show();
                    Assert.True(okno.Visible);
                    var pole = (TextEdit)typeof(DokumentyNaZadanie).GetField("textWydzial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno);
                    Assert.Equal("Montaż", pole.Text);
                    okno.Close();
                }
            }
            finally
            {
                mag.SetValue(null, poprzedni);
            }
        }
    }
}
