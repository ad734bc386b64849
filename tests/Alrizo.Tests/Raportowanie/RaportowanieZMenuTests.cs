using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Alrizo.Tests.PlanIRaportowanie;
using Xunit;

namespace Alrizo.Tests.Raportowanie
{
    /// <summary>
    /// Production reporting (A7) opened from the main menu ("Raportowanie produkcji") on a company database of the
    /// Subiekt GT stand-in.
    /// </summary>
    [Collection("OknaProgramu")]
    public class RaportowanieZMenuTests
    {
        public RaportowanieZMenuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }

        /// <summary>
        /// The worker's card and the number of an issued order of the company's cabinet, entered in the window,
        /// open the order's report; the quantity reported there is saved: the report row of the worker, the PW that the
        /// department's closing mode ("PW z potwierdzeniem ilości") issues in the company, and so the done quantity
        /// of the production order.
        /// </summary>
        [Fact]
        public void RaportowanieZMenuZapisujeWykonanaIloscZlecenia()
        {
            if (Alrizo.Baza.Db.Global == null)
                typeof(Alrizo.Baza.Db).GetProperty("Global").SetValue(null, new Alrizo.Baza.Globalne());
            NaFirmie.Uruchom("Rap", baza =>
            {
                string numer;
                int idZlecenia;
                using (var uow = new UnitOfWork(XpoDefault.DataLayer))
                {
                    // the company's operator in the program's administrator role (role 1), which reporting needs
                    new XpoOperator(uow) { Nazwa = "Szef", Rola = new XpoRole(uow) { Nazwa = "Administrator" } };
                    var szafka = uow.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    szafka.TypSkladnika = "P";
                    // the cabinet's department, whose report receives the product (PW) in the quantity confirmed in it
                    szafka.Wydzial = new XpoWydzialy(uow) { Nazwa = "Montaż", SposobZakon = Alrizo.Types.TypyZakonczenia.RecznoZakon };
                    new Pracownik(uow) { Imie = "Adam", Nazwisko = "Nowak", KodKreskowy = "& P1 NOWAK ADAM" };
                    var zlecenie = new XpoZlecenia(uow) { TypZlecenia = "S", Rok = DateTime.Now.Year, Nr = 1, ProduktGlowny = szafka, Ilosc = 2, IloscPlan = 2 };
                    // the main production order of the product in its department, as balancing gives it (SetTechno)
                    var zp = new XpoZleceniaProdukcyjne(uow) { Zlecenie = zlecenie, ZlecenieGlowne = true, Ilosc = 2, Wydzial = szafka.Wydzial, Towar = szafka };
                    zlecenie.ZlecProd.Add(zp);
                    zp.StanZlecenia = "W";
                    uow.CommitChanges();
                    numer = zp.PelnyNumer;
                    idZlecenia = zp.Oid;
                }

                // the settings' production receipt "PW", issued, as the settings window saves them
                Alrizo.Baza.Param.SetMainTypDokumentu(Alrizo.Types.TypDokumentu.PW, "PW");
                Alrizo.Baza.Param.SetCzyWystawiac(Alrizo.Types.TypDokumentu.PW, true);
                var operatorTestow = Alrizo.Baza.Db.Upraw.User;
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    typeof(Alrizo.Baza.Db).GetProperty("Upraw").SetValue(null, Alrizo.Baza.AuthorizationClass.GetAuthorization("Szef", sesja));
                try
                {
                using (var okno = new MainForm())
                {
                    okno.Show();
                    ListaZlecen.EkranZMenu.Otworz<AutoRaport>(okno, "Alrizo.AutoRaport", raportowanie =>
                    {
                    Form raport = null;
                    string blad = null;
                    NaFirmie.ZOdpowiedziami(dialog =>
                    {
                        if (dialog is FmUwaga uwaga)
                        {
                            // "Nie mogę zapisać tego raportu" with the fault
                            blad = uwaga.Komunikat + "\n" + uwaga.Raport;
                            dialog.DialogResult = DialogResult.OK;
                            return true;
                        }
                        if (dialog.GetType().Name == "MessageBoxForm")
                        {
                            // "Czy potwierdzasz wykonanie zlecenia ?", the document issued, "Czy na pewno chcesz wyjść
                            // z raportowania ?": yes
                            dialog.DialogResult = DialogResult.Yes;
                            return true;
                        }
                        if (dialog.GetType().Name != "Raporty")
                            return false;
                        raport = dialog;
                        var ilosc = pole<object>(dialog, "spinEditIlosc");
                        ilosc.GetType().GetProperty("EditValue").SetValue(ilosc, 2m);
                        // clicked from the message loop, so that the timer answers the questions that saving asks
                        dialog.BeginInvoke(new MethodInvoker(() =>
                        {
                            // the click on "Zapisz" takes the focus from the order's number, which is checked again
                            dialog.GetType().GetMethod("textEditZlecNr_Leave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
                            pole<SimpleButton>(dialog, "btnZapisz").PerformClick();
                            // the window stays open for the next report; the user closes it
                            dialog.Close();
                        }));
                        return true;
                    }, () =>
                    {
                        pole<CheckEdit>(raportowanie, "checkEdytowalnePola").Checked = true;
                        pole<TextEdit>(raportowanie, "textPracownik").Text = "& P1 NOWAK ADAM";
                        pole<TextEdit>(raportowanie, "textZlecenie").Text = numer;
                    });

                    Assert.True(blad == null, blad);
                    Assert.NotNull(raport);
                    string pw;
                    using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    {
                        var zp = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(idZlecenia);
                        Assert.Equal(2m, zp.IloscWykonana);
                        var wiersz = Assert.Single(zp.Raporty);
                        Assert.Equal(2m, wiersz.Ilosc);
                        Assert.Equal("Nowak", wiersz.PracId.Nazwisko);
                        pw = wiersz.Dokument;
                    }
                    // the PW of the cabinet in the company's database, in the warehouse that the settings give products
                    Assert.Equal(2m, Convert.ToDecimal(Alrizo.Tests.SqlServer.SerwerSql.Wykonaj(baza,
                        "SELECT SUM(p.ob_Ilosc) FROM dok__Dokument d JOIN dok_Pozycja p ON p.ob_DokMagId = d.dok_Id JOIN tw__Towar t ON t.tw_Id = p.ob_TowId " +
                        "WHERE d.dok_NrPelny = @baza AND d.dok_MagId = 1 AND t.tw_Symbol = 'SZAFKA'", pw)));
                    raportowanie.Close();
                    });
                    okno.Close();
                }
                }
                finally
                {
                    typeof(Alrizo.Baza.Db).GetProperty("Upraw").SetValue(null, Alrizo.Baza.AuthorizationClass.GetAuthorization(operatorTestow, Alrizo.Baza.Db.Sesja));
                }
            });
        }

        /// <summary>
        /// Reporting opened with a list file of earlier reports (as the form writes it after a report): the window
        /// opens and the first report's customer limits the later reports.
        /// </summary>
        [Fact]
        public void RaportowanieZListaRaportowCzytaJejPlik()
        {
            var plik = System.IO.Path.GetTempFileName();
            try
            {
                var lista = new Alrizo.Types.DatasetMagazyn.RaportyDataTable();
                var wiersz = lista.NewRaportyRow();
                wiersz.Numer = "S/1/1";
                wiersz.Produkt = "SZAFKA";
                wiersz.Kontrah = "ODB1";
                lista.AddRaportyRow(wiersz);
                lista.AcceptChanges();
                lista.WriteXml(plik);

                using (var raportowanie = new AutoRaport(plik, false))
                    Assert.Equal("ODB1", pole<string>(raportowanie, "kodOdbiorcy"));
            }
            finally
            {
                System.IO.File.Delete(plik);
            }
        }

        /// <summary>
        /// The reporting window of an order opened by the tests' operator, whose role lacks the "raport" permission,
        /// closes as soon as it is shown.
        /// </summary>
        [Fact]
        public void RaportowanieBezUprawnieniaZamykaOkno()
        {
            NaFirmie.Uruchom("RapU", baza =>
            {
                Assert.False(Alrizo.Baza.Db.Upraw.GetAuth("raport", false));
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "S", Rok = DateTime.Now.Year, Nr = 1, Ilosc = 1, IloscPlan = 1 };
                    zlecenie.Save();
                    using (var raport = new Alrizo.Raporty(zlecenie, 1, false))
                        Assert.Equal(DialogResult.Cancel, raport.ShowDialog());
                }
                using (var raport = new Alrizo.Raporty())
                    Assert.Equal(DialogResult.Cancel, raport.ShowDialog());
            });
        }
    }
}
