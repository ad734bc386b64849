using System;
using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.GUI.Forms;
using Alrizo.Tests.AddOns;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    /// <summary>
    /// (The warehouse system of the tests, MagazynTestowy, stands behind Db.Mag: saving an item's view reads its stock fields.)
    /// The product structure's operation and material screens (A25/A26) on the in-memory data layer:
    /// a product with one variant of two components and one operation.
    /// </summary>
    [Collection("OknaProgramu")]
    public class StrukturaWariantuTests
    {
        public StrukturaWariantuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        internal static T Pole<T>(object obiekt, string nazwa)
        {
            for (var t = obiekt.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(obiekt);
            }
            throw new MissingFieldException(obiekt.GetType().Name, nazwa);
        }

        internal static XpoTowary Kartoteka(Session sesja, int towId, string kod, string typ)
        {
            var towar = new XpoTowary(sesja) { TowId = towId, MagazynId = 1, TypSkladnika = typ };
            towar.Save();
            var widok = new XpoTowView(sesja) { TowId = towId, Kod = kod, Nazwa = "Towar " + kod, Towar = towar };
            widok.Save();
            towar.TowarWidok = widok;
            towar.Save();
            return towar;
        }

        /// <summary>Saves product P with variant W: 2 x A, 0.5 x B and the operation "Cięcie"; returns the variant's Oid.</summary>
        internal static int ZapiszWariant(string sufiks)
        {
            int id = Math.Abs(Guid.NewGuid().GetHashCode() % 100000) + 1000;
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var produkt = Kartoteka(sesja, id, "P" + sufiks, "P");
                var a = Kartoteka(sesja, id + 1, "A" + sufiks, "M");
                var b = Kartoteka(sesja, id + 2, "B" + sufiks, "M");
                var wariant = new XpoWarianty(sesja) { Nazwa = "W" + sufiks, Produkt = produkt, AktywnyWariant = true };
                wariant.Save();
                new XpoSkladniki(sesja) { Skladnik = a, ParentWariant = wariant, Ilosc = 2, IloscNetto = 2 }.Save();
                new XpoSkladniki(sesja) { Skladnik = b, ParentWariant = wariant, Ilosc = 0.5m, IloscNetto = 0.4m }.Save();
                var ciecie = OperacjeSerwis.UtworzNowaOperacje(sesja);
                ciecie.Symbol = "C" + sufiks;
                ciecie.Nazwa = "Cięcie";
                ciecie.Save();
                var operacja = new OperacjaWariantu(sesja, ciecie) { NrOperacji = "10", Ilosc = 1, Tpz = 5, Tj = 2, Kolejnosc = 1 };
                wariant.Operacje.Add(operacja);
                operacja.Save();
                wariant.Save();
                return wariant.Oid;
            }
        }

        /// <summary>
        /// Removes the items of ZapiszWariant again (their views read stock fields from the warehouse system,
        /// which other tests of the shared data layer do not have).
        /// </summary>
        internal static void UsunKartoteki(int oidWariantu)
        {
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var wariant = sesja.GetObjectByKey<XpoWarianty>(oidWariantu);
                var towary = wariant.Skladniki.Cast<XpoSkladniki>().Select(s => s.Skladnik).Concat(new[] { wariant.Produkt }).ToList();
                foreach (var towar in towary)
                {
                    var widok = towar.TowarWidok;
                    towar.TowarWidok = null;
                    towar.Save();
                    widok?.Delete();
                }
            }
        }

        [Fact]
        public void EdycjaOperacjiWariantuZapisujeMaszyneIMaterialOperacji()
        {
            MagazynTestowy.ZMagazynem(() =>
            {
            var oid = ZapiszWariant(Guid.NewGuid().ToString("N").Substring(0, 6));
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var maszyna = new XpoMaszyny(sesja) { Symbol = "PIŁA", Nazwa = "Piła", Opis = "" };
                maszyna.Save();
                var operacja = sesja.GetObjectByKey<XpoWarianty>(oid).Operacje.Single();

                // the variant operation's editor (structure screen, "Popraw operację") shows the operation
                using (var edycja = new EditOperacjaWariantu(operacja))
                {
                    edycja.Show();
                    Assert.Equal("Cięcie", Pole<TextEdit>(edycja, "textEditOperacja").Text);
                    Assert.Equal(2m, Convert.ToDecimal(Pole<TextEdit>(edycja, "textEditTj").EditValue));
                }

                // its "Maszyny" dialog: the machine picked from the dictionary is assigned and saved
                using (var maszyny = new SlowMaszynyOperacjiWariantu(operacja, true))
                {
                    maszyny.Show();
                    maszyny.WybranyKandydat = maszyny.ObiektyKandydatow.Cast<XpoMaszyny>().Single(m => m.Symbol == "PIŁA");
                    maszyny.DodajWybranego();
                    maszyny.ZapiszIZamknij();
                }

                // its "Materiały" dialog offers the variant's components; the one taken keeps the structure quantity
                using (var materialy = new Alrizo.Forms.MaterialyOperacjiWariantu(operacja))
                {
                    materialy.Show();
                    Assert.Equal(2, materialy.ObiektyKandydatow.Count);
                    materialy.WybranyKandydat = materialy.ObiektyKandydatow.Cast<XpoSkladniki>().Single(s => s.Ilosc == 0.5m);
                    materialy.DodajWybranego();
                    Assert.Single(materialy.ObiektyKandydatow);
                    materialy.ZapiszIZamknij();
                }
            }
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var operacja = sesja.GetObjectByKey<XpoWarianty>(oid).Operacje.Single();
                var przypisana = Assert.Single(operacja.Maszyny);
                Assert.Equal("PIŁA", przypisana.Maszyna.Symbol);
                Assert.Equal(2m, przypisana.Tj);
                var material = Assert.Single(operacja.Skladniki);
                Assert.Equal(0.5m, material.Ilosc);
                Assert.StartsWith("B", material.Skladnik.Kod);
            }
            UsunKartoteki(oid);
            });
        }

        /// <summary>
        /// "Zapisz" of the variant operation's editor pressed by Enter (the accept button, the focus not on it) with
        /// the number of another operation of the variant: the operation keeps its number and the dialog stays open.
        /// </summary>
        [Fact]
        public void EdycjaOperacjiWariantuNieZapisujeZajetegoNumeru()
        {
            MagazynTestowy.ZMagazynem(() =>
            {
            var oid = ZapiszWariant(Guid.NewGuid().ToString("N").Substring(0, 6));
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var wariant = sesja.GetObjectByKey<XpoWarianty>(oid);
                var druga = new OperacjaWariantu(sesja, wariant.Operacje.Single().Operacja) { NrOperacji = "20", Ilosc = 1, Kolejnosc = 2 };
                wariant.Operacje.Add(druga);
                druga.Save();

                using (var edycja = new EditOperacjaWariantu(druga))
                {
                    edycja.Show();
                    Pole<ButtonEdit>(edycja, "textEditNumer").Text = "10";
                    Pole<SimpleButton>(edycja, "cmdZapisz").PerformClick();
                    Assert.NotEqual(System.Windows.Forms.DialogResult.OK, edycja.DialogResult);
                    Assert.Equal("20", druga.NrOperacji);
                }
            }
            UsunKartoteki(oid);
            });
        }

        [Fact]
        public void WydrukIRozpisanieWariantuPodajaJegoSkladniki()
        {
            MagazynTestowy.ZMagazynem(() =>
            {
            var oid = ZapiszWariant(Guid.NewGuid().ToString("N").Substring(0, 6));
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var wariant = sesja.GetObjectByKey<XpoWarianty>(oid);

                // "Drukuj" of the structure screen: the variant's structure, in its order, with gross and net
                var struktura = XtraReStruktura.WyliczStrukture(wariant);
                Assert.Equal(wariant.Produkt.Kod, struktura.SymbolWyrobu);
                Assert.Equal(new[] { 1, 2 }, struktura.Elementy.Select(e => e.Lp));
                Assert.Equal(new[] { 2m, 0.5m }, struktura.Elementy.Select(e => e.IloscBrutto));
                Assert.Equal(0.4m, struktura.Elementy[1].IloscNetto);
                var raport = new XtraReStruktura();
                raport.InicjalizujRaportDlaWariantu(wariant);
                raport.DataSource = new System.Collections.Generic.List<Alrizo.UI.Reports.StrukturaTowaru> { struktura };
                raport.CreateDocument();
                Assert.NotEmpty(raport.Pages);

                // "Rozpisz materiały": quantities of the materials per one piece of the variant
                using (var wynik = new WynikWarianty(new WyliczanieStruktury().wyliczWariant(wariant), null))
                {
                    var wiersze = wynik.Wynik.Rows.Cast<System.Data.DataRow>().ToDictionary(r => (string)r["Kod"], r => (decimal)r["Ilosc"]);
                    Assert.Equal(2, wiersze.Count);
                    Assert.Equal(0.5m, wiersze.Single(w => w.Key.StartsWith("B")).Value);
                }
            }
            UsunKartoteki(oid);
            });
        }

        /// <summary>
        /// "Gdzie użyty" (ProdSklad), "Dodaj" on the selected structures: a component picked with its quantity and no
        /// waste item is added to the structure's variant.
        /// </summary>
        [Fact]
        public void DodanieSkladnikaBezOdpaduDodajeGoDoWybranychStruktur()
        {
            MagazynTestowy.ZMagazynem(() =>
            {
            var sufiks = Guid.NewGuid().ToString("N").Substring(0, 6);
            var oid = ZapiszWariant(sufiks);
            var operatorTestow = Db.Upraw.User;
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var wariant = sesja.GetObjectByKey<XpoWarianty>(oid);
                var c = Kartoteka(sesja, wariant.Produkt.TowId + 3, "C" + sufiks, "M");
                c.TowarWidok.Jednostka = "kg";
                c.TowarWidok.Save();
                // an operator in the administrator's role (Oid 1), whom the list's permission check lets in
                new XpoOperator(sesja) { Nazwa = "Szef" + sufiks, Rola = sesja.GetObjectByKey<XpoRole>(1) }.Save();
                typeof(Db).GetProperty("Upraw").SetValue(null, AuthorizationClass.GetAuthorization("Szef" + sufiks, sesja));
                try
                {
                    using (var lista = new ProdSklad(wariant.Skladniki.Cast<XpoSkladniki>().Single(s => s.Ilosc == 2).Skladnik))
                    {
                        lista.Show();
                        Pole<DevExpress.XtraGrid.Views.Grid.GridView>(lista, "gridView").SelectAll();
                        // the goods list is answered from its message loop, once its loading (which waits on a message) is over
                        bool wyborWidziany = false;
                        Alrizo.Tests.PlanIRaportowanie.NaFirmie.ZOdpowiedziami(okno =>
                        {
                            if (okno is WybSkladnik wybor)
                            {
                                if (!wyborWidziany) return !(wyborWidziany = true);
                                wybor.BeginInvoke(new System.Action(() => { wybor.WybranySkladnik = c; wybor.DialogResult = System.Windows.Forms.DialogResult.OK; }));
                            }
                            else if (okno.GetType().Name == "MessageBoxForm") okno.DialogResult = System.Windows.Forms.DialogResult.Yes;
                            else if (okno is EditSkladIlosc ilosc) { ilosc.IloscBrutto = 3m; ilosc.IloscNetto = 3m; Pole<SimpleButton>(ilosc, "btnZapisz").PerformClick(); }
                            else return false;
                            return true;
                        }, () => Pole<SimpleButton>(lista, "cmdDodaj").PerformClick());
                    }
                }
                finally
                {
                    typeof(Db).GetProperty("Upraw").SetValue(null, AuthorizationClass.GetAuthorization(operatorTestow, Db.Sesja));
                }
            }
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                Assert.Equal(3m, sesja.GetObjectByKey<XpoWarianty>(oid).Skladniki.Cast<XpoSkladniki>().Single(s => s.Skladnik.Kod == "C" + sufiks).Ilosc);
            UsunKartoteki(oid);
            });
        }

        /// <summary>
        /// "Gdzie użyty" (ProdSklad), "Zmień" on a structure whose variant makes batches of 4: the operation's material
        /// taken over by the new component keeps its quantity per piece (2), not divided by the batch size.
        /// </summary>
        [Fact]
        public void ZamianaSkladnikaZachowujeIloscMaterialuOperacji()
        {
            MagazynTestowy.ZMagazynem(() =>
            {
            var sufiks = Guid.NewGuid().ToString("N").Substring(0, 6);
            var oid = ZapiszWariant(sufiks);
            var operatorTestow = Db.Upraw.User;
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var wariant = sesja.GetObjectByKey<XpoWarianty>(oid);
                wariant.WielkoscPartii = 4;
                wariant.Save();
                var a = wariant.Skladniki.Cast<XpoSkladniki>().Single(s => s.Ilosc == 2).Skladnik;
                new SkladnikOperacjiWariantu(sesja) { Operacja = wariant.Operacje.Single(), Skladnik = a, Ilosc = 2 }.Save();
                var c = Kartoteka(sesja, wariant.Produkt.TowId + 3, "C" + sufiks, "M");
                new XpoOperator(sesja) { Nazwa = "Szef" + sufiks, Rola = sesja.GetObjectByKey<XpoRole>(1) }.Save();
                typeof(Db).GetProperty("Upraw").SetValue(null, AuthorizationClass.GetAuthorization("Szef" + sufiks, sesja));
                try
                {
                    using (var lista = new ProdSklad(a))
                    {
                        lista.Show();
                        Pole<DevExpress.XtraGrid.Views.Grid.GridView>(lista, "gridView").SelectAll();
                        bool wyborWidziany = false;
                        Alrizo.Tests.PlanIRaportowanie.NaFirmie.ZOdpowiedziami(okno =>
                        {
                            if (okno is WybSkladnik wybor)
                            {
                                if (!wyborWidziany) return !(wyborWidziany = true);
                                wybor.BeginInvoke(new System.Action(() => { wybor.WybranySkladnik = c; wybor.DialogResult = System.Windows.Forms.DialogResult.OK; }));
                            }
                            else if (okno.GetType().Name == "MessageBoxForm") okno.DialogResult = System.Windows.Forms.DialogResult.Yes;
                            else return false;
                            return true;
                        }, () => Pole<SimpleButton>(lista, "cmdZmien").PerformClick());
                    }
                }
                finally
                {
                    typeof(Db).GetProperty("Upraw").SetValue(null, AuthorizationClass.GetAuthorization(operatorTestow, Db.Sesja));
                }
            }
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var wariant = sesja.GetObjectByKey<XpoWarianty>(oid);
                Assert.Equal(2m, Assert.Single(wariant.Operacje.Single().Skladniki).Ilosc);
                // A, replaced, is no longer among the variant's components that UsunKartoteki removes
                var a = sesja.FindObject<XpoTowary>(new DevExpress.Data.Filtering.BinaryOperator("TowId", wariant.Produkt.TowId + 1));
                var widok = a.TowarWidok;
                a.TowarWidok = null;
                a.Save();
                widok.Delete();
            }
            UsunKartoteki(oid);
            });
        }

        [Fact]
        public void ZmianaIlosciSkladnikaUstawiaMnozyLubDodaje()
        {
            // "Gdzie użyty" (ProdSklad) changes the component quantity in every structure by this rule
            using (var okno = new ZmienIloscView())
            {
                okno.Wartosc = 3;
                Assert.Equal(3m, okno.PrzeliczIlosc(2));
                okno.Sposob = ZmienIloscView.SposobZmiany.Pomnoz;
                Assert.Equal(6m, okno.PrzeliczIlosc(2));
                okno.Sposob = ZmienIloscView.SposobZmiany.Dodaj;
                Assert.Equal(5m, okno.PrzeliczIlosc(2));
            }
        }
    }
}
