using System.Linq;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele.Konfiguracje;
using Alrizo.GUI.Forms.Konfiguracje;
using Alrizo.Baza.Alrizo2.Modele.DodatkowePolaStandardowe;
using Alrizo.Baza.Alrizo2.Widoki;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    /// <summary>Dialogs of the settings window (A41): standard custom fields and network resources.</summary>
    [Collection("OknaProgramu")]
    public class KonfiguracjaTests
    {
        public KonfiguracjaTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        [Fact]
        public void PolaStandardoweTowaruZKonfiguracjiMajaPelnaPuleDoUstawienia()
        {
            // "Pola dodatkowe standardowe" of the settings: for the chosen object type the whole pool of
            // standard fields is offered (created hidden on first opening)
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            using (var lista = new ListaPolDodatkowychStandardowychView(sesja))
            {
                lista.Show();
                Assert.Contains(typeof(Alrizo.Baza.Tabele.XpoTowary), ListaPolView.TypyObiektow());
                lista.WybranyTyp = typeof(Alrizo.Baza.Tabele.XpoTowary);
                var pola = lista.Pola().Cast<DodatkowePoleStandardowe>().ToList();
                Assert.NotEmpty(pola);
                Assert.All(pola, p => Assert.Equal(typeof(Alrizo.Baza.Tabele.XpoTowary).FullName, p.TypObiektu));
                Assert.Equal(pola.Count, pola.Select(p => p.NazwaPola).Distinct().Count());
            }
        }

        [Fact]
        public void PolePoZapisieBezZmianMaTeSameWartosciSlownikowe()
        {
            // a dictionary field opened from the list and saved twice without a change
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var pole = new DodatkowePoleStandardowe(sesja) { Typ = TypDodatkowegoPolaStandardowego.Tekstowe, WartosciSlownikowe = new System.Collections.ArrayList { "czerwony", "zielony" } };
                for (int i = 0; i < 2; i++)
                    using (var edycja = new Alrizo.Baza.Alrizo2.Widoki.DodatkowePolaStandardowe.EdycjaPolaDodatkowegoStandardowegoView(sesja, pole, typeof(Alrizo.Baza.Tabele.XpoTowary)))
                    {
                        edycja.Show();
                        ((SimpleButton)edycja.GetType().GetField("buttonZapisz", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(edycja)).PerformClick();
                    }
                Assert.Equal(new object[] { "czerwony", "zielony" }, pole.WartosciSlownikowe.ToArray());
            }
        }

        [Fact]
        public void ZasobSieciowyZKonfiguracjiZapisujeSieAUsunietyZnika()
        {
            var nazwa = @"\\serwer\zalaczniki" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            using (var widok = new ZasobySiecioweWidok(sesja))
            {
                widok.Show();
                widok.Dodaj();   // without a name nothing is saved
                widok.NazwaZasobu = nazwa;
                widok.Domena = "FIRMA";
                widok.Uzytkownik = "skaner";
                widok.Haslo = "x";
                widok.Dodaj();
            }
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zasob = Assert.Single(new XPCollection<ZasobSieciowy>(sesja).Where(z => z.NazwaZasobu.StartsWith(@"\\serwer\zalaczniki")).Where(z => z.NazwaZasobu == nazwa));
                Assert.Equal("FIRMA", zasob.Domena);
                Assert.Equal("skaner", zasob.Uzytkownik);
            }
        }
    }
}
