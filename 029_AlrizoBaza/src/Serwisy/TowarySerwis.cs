using DevExpress.Xpo;
using Alrizo.Baza.Modele.Konfiguracja;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Types.Helpers;
using Alrizo.Types.Modele.Towary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Alrizo.Baza.Serwisy
{
    /// <summary>
    /// Services for product variants: building from configured defaults, copying structures and
    /// operations, archiving on edits, cycle detection, price precision and document lines.
    /// </summary>
    public partial class TowarySerwis
    {
        public static Logger Logger = new Logger("TowarySerwis");

        private static DomyslnaKonfigruacjaTowaru konfiguracja = null;
        private static bool konfiguracjaZaczytana = false;

        /// <summary>
        /// Wyciągamy konfigurację z appconfig
        /// </summary>
        /// <returns>null jeżeli nie ma żadnej konfiguracji</returns>
        public static DomyslnaKonfigruacjaTowaru Konfiguracja
        {
            get
            {
                // The section is read at most once per process; the flag also caches a missing
                // section, so a null result is never retried.
                if (!konfiguracjaZaczytana)
                {
                    if (konfiguracja == null)
                    {
                        // Czy w konfiguracji aplikacji jest stworzona odpowiednia sekcja DomyslnaKonfigruacjaTowaru
                        konfiguracja = ConfigurationManager.GetSection("DomyslnaKonfigruacjaTowaru") as DomyslnaKonfigruacjaTowaru;
                    }
                    konfiguracjaZaczytana = true;
                }
                return konfiguracja;
            }
        }

        /// <summary>
        /// Tworzy obiekt wariantu towaru poprzez utworzenie obiektu w sesji i dodanie go do listy wariantów towaru
        /// </summary>
        /// <param name="towar"></param>
        /// <returns>utworzony obiekt wariantu</returns>
        public XpoWarianty UtworzObiektWariantuTowaru(XpoTowary towar)
        {
            // The variant is both bound to the product in its constructor and added to the
            // product's Warianty collection.
            var nowyWariant = new XpoWarianty(towar.Session, towar);
            towar.Warianty.Add(nowyWariant);

            return nowyWariant;
        }

        /// <summary>
        /// Wyciąga wszystkie dostepne dla towaru jednostki
        /// </summary>
        /// <param name="towar"></param>
        /// <returns></returns>
        public static List<Jednostka> pobierzJednostkiTowaru(XpoTowary towar)
        {
            var jednostkiList = new List<Jednostka>();
            jednostkiList.AddRange(Db.Mag.KonkretnyMagazyn.PobierzJednostki(false, towar.TowId).ToList());

            // The product's own unit is appended when the warehouse list lacks it, so the result
            // always contains it even if the warehouse returns nothing.
            var jednostkaTowView = towar.TowarWidok.Jednostka;
            if (!jednostkiList.Exists(j => j.Kod == jednostkaTowView))
            {
                var jednostka = new Jednostka()
                {
                    Kod = jednostkaTowView
                };
                jednostkiList.Add(jednostka);
            }

            return jednostkiList;
        }

        /// <summary>
        /// Tworzy obiekt wariantu z zadeklarowanej w appconfig konfiguracji
        /// </summary>
        /// <param name="towar"></param>
        /// <returns></returns>
        public XpoWarianty UtworzObiektWariantuTowaruZKonfiguracji(XpoTowary towar)
        {
            var nowyWariant = UtworzObiektWariantuTowaru(towar);

            Session session = towar.Session;
            
            // With no configuration section or no default variant, the result is a plain empty
            // variant.
            if (Konfiguracja != null && Konfiguracja.DomyslnyWariant != null)
            {
                // Ustawiamy domyslna nazwe jeżeli taka jest zadeklarowana w konfiguracji
                if (!String.IsNullOrEmpty(Konfiguracja.DomyslnyWariant.DomyslnaNazwa))
                {
                    nowyWariant.Nazwa = Konfiguracja.DomyslnyWariant.DomyslnaNazwa;
                }

                // Utworzenie domyślnych zawartości wariantu, zgodnie z konfiguracją
                if (Konfiguracja.DomyslnyWariant.Operacje != null)
                {
                    var operacjeWariantuSerwis = new OperacjeWariantuSerwis(session);

                    foreach (OperacjaKonfiguracja operacjaKonfiguracja in Konfiguracja.DomyslnyWariant.Operacje)
                    {
                        // Szukamy operacji o konkretnym symbolu
                        var operacja = session.Query<XpoOperacje>().Where(op => op.Symbol == operacjaKonfiguracja.KodOperacji).FirstOrDefault();
                        if (operacja != null)
                        {
                            var wariantOperacja = operacjeWariantuSerwis.DodajOperacjeDoWariantu(nowyWariant, operacja);
                            // Default operations always start with quantity 1 and take their order
                            // from the configuration.
                            wariantOperacja.Ilosc = 1;
                            wariantOperacja.Kolejnosc = operacjaKonfiguracja.Kolejnosc;
                        }
                    }
                }
            }

            return nowyWariant;
        }

        /// <summary>
        /// Wylicza czass jaki będzie poświęcony na użytkowanie maszyny
        /// </summary>
        /// <param name="iloscWszt">to ile czasu zajmuje nam wyprodukowanie ilości podanej arugmentem</param>
        /// <param name="towar"></param>
        /// <returns></returns>
        public static TimeSpan WyliczCzasPracy(XpoTowary towar, decimal ilosc)
        {
            // Time is setup plus quantity times unit time, e.g. Tpz 10, Tj 2, ilosc 5 gives 20
            // before conversion.
            var czasUzytkowaniaMaszynDouble = (double) (towar.Tpz + ilosc*towar.Tj);
            return CzasySerwis.WyliczCzasPracy(czasUzytkowaniaMaszynDouble);
        }

        /// <summary>
        /// Zwraca maksymalną precyzję cen towarów ustawioną w programie
        /// </summary>
        /// <returns></returns>
        public static int PobierzPrecyzjeCenTowarow()
        {
            // The application setting can only lower the database maximum, never raise it:
            // database 4 and setting 2 give 2.
            if (KonfigAplikacjiGlobalny.PobierzKonfig().MaksymalnaPrecyzjaCeny != null)
            {
                return Math.Min(Db.Mag.MaksymalnaPrecyzjaCeny, KonfigAplikacjiGlobalny.PobierzKonfig().MaksymalnaPrecyzjaCeny.Value);
            }
            
            return Db.Mag.MaksymalnaPrecyzjaCeny;
        }
        
        /// <summary>
        /// Zwraca precyzję wyświtlania cen towaru
        /// </summary>
        /// <returns></returns>
        public static int PobierzPrecyzjeCenyTowaru(XpoTowary towar)
        {
            var precyzjaDlaTowaru = Db.Mag.GetCenaPrec(towar.TowId);

            // A product's own precision is capped by the global maximum, e.g. product 6 with
            // maximum 4 gives 4.
            precyzjaDlaTowaru = Math.Min(precyzjaDlaTowaru, PobierzPrecyzjeCenTowarow());
            return precyzjaDlaTowaru;
        }

        /// <summary>
        /// Sprawdza czy wariant nie ma rekurencji w skłądnikach. 
        /// Rekurencja to przypadek w którym wariant A ma przypisany wariant B jako składnik, a ten kolejny wariant B ma przypisany A jako skłądnik
        /// </summary>
        /// <param name="xpoWarianty"></param>
        /// <returns></returns>
        public bool SprawdzCyklicznoscWariantu(XpoWarianty wariant)
        {
            bool czyWystepujeCyklicznosc = false;

            foreach (XpoSkladniki xpoSkladniki in wariant.Skladniki)
            {
                if (xpoSkladniki.WariantSkladnika != null)
                {
                    if (xpoSkladniki.WariantSkladnika == wariant)
                    {
                        czyWystepujeCyklicznosc = true;
                        break;
                    }

                    // A fresh stack per top-level component keeps paths from separate branches
                    // from being mistaken for cycles.
                    var stekWariantow = new Stack<XpoWarianty>();
                    stekWariantow.Push(wariant);

                    czyWystepujeCyklicznosc = this.CzyWystepujeCyklicznoscWWariancie(xpoSkladniki.WariantSkladnika, stekWariantow);
                    if (czyWystepujeCyklicznosc)
                    {
                        break;
                    }
                }
            }
            return czyWystepujeCyklicznosc;
        }
        
        /// <summary>
        /// Sprawdza czy nie występuje koleny wariant w skladnikach
        /// </summary>
        /// <param name="wariant">Wariant, którego skłądniki będziemy sprawdzać czy nie występuje w nich inny wariant</param>
        /// <param name="parentList">Stek wariantów, wejściowo zawierający wariant wejściowy</param>
        /// <returns></returns>
        public bool CzyWystepujeCyklicznoscWWariancie(XpoWarianty wariant, Stack<XpoWarianty> parentList)
        {
            bool czyWystepujeCyklicznoscWWariancie = false;

            foreach (XpoSkladniki xpoSkladniki in wariant.Skladniki)
            {
                if (xpoSkladniki.WariantSkladnika != null)
                {
                    // A variant already on the path means a loop; it is pushed again so the stack
                    // ends with the repeated variant.
                    if (parentList.Contains(xpoSkladniki.WariantSkladnika))
                    {
                        parentList.Push(xpoSkladniki.WariantSkladnika);
                        czyWystepujeCyklicznoscWWariancie = true;
                        break;
                    }

                    parentList.Push(xpoSkladniki.WariantSkladnika);

                    czyWystepujeCyklicznoscWWariancie = this.CzyWystepujeCyklicznoscWWariancie(xpoSkladniki.WariantSkladnika, parentList);
                    if (czyWystepujeCyklicznoscWWariancie)
                    {
                        break;
                    }
                    // The pop runs only when no cycle was found, so on success the stack holds the
                    // full cyclic path.
                    parentList.Pop();
                }
            }

            return czyWystepujeCyklicznoscWWariancie;
        }

        /// <summary>
        /// Returns true when wariantA is reachable from wariantB's components, meaning adding B
        /// under A would close a loop. There is no visited set, so a cycle already inside B that
        /// excludes A recurses without end.
        /// </summary>
        public bool CzyDodanieWariantuBStworzyCyklicznosc(XpoWarianty wariantA, XpoWarianty wariantB)
        {
            bool czyWystepujeCyklicznosc = false;

            foreach (XpoSkladniki xpoSkladniki in wariantB.Skladniki)
            {
                if (xpoSkladniki.WariantSkladnika != null)
                {
                    if (xpoSkladniki.WariantSkladnika == wariantA)
                    {
                        czyWystepujeCyklicznosc = true;
                        break;
                    }

                    czyWystepujeCyklicznosc = this.CzyDodanieWariantuBStworzyCyklicznosc(wariantA, xpoSkladniki.WariantSkladnika);
                    if (czyWystepujeCyklicznosc)
                    {
                        break;
                    }
                }
            }
            return czyWystepujeCyklicznosc;
        }

        /// <summary>
        /// Zakłada że "towarDoKtoregoKopiujemy" jest pusty i nie ma na nim żadnych operacji.
        /// </summary>
        /// <param name="towarZKtoregoKopiujemy"></param>
        /// <param name="towarDoKtoregoKopiujemy"></param>
        public void KopiujStruktureIOperacje(XpoTowary towarZKtoregoKopiujemy, XpoTowary towarDoKtoregoKopiujemy)
        {
            // Operations are copied before the structure; both assume the target product starts
            // with none.
            KopiujOperacje(towarZKtoregoKopiujemy, towarDoKtoregoKopiujemy);
            KopiujStrukture(towarZKtoregoKopiujemy, towarDoKtoregoKopiujemy);
        }

        /// <summary>
        /// Zakłada że "towarDoKtoregoKopiujemy" jest pusty i nie ma na nim żadnych operacji.
        /// </summary>
        /// <param name="towarZKtoregoKopiujemy"></param>
        /// <param name="towarDoKtoregoKopiujemy"></param>
        public void KopiujStrukture(XpoTowary towarZKtoregoKopiujemy, XpoTowary towarDoKtoregoKopiujemy)
        {
            // Only active variants are copied; archived ones stay with the source product.
            foreach (XpoWarianty aktywnyWariant in towarZKtoregoKopiujemy.AktywneWarianty)
            {
                XpoWarianty nowyWariant = KopiujWariantDoTowaru(aktywnyWariant, towarDoKtoregoKopiujemy);
                nowyWariant.Save();
            }

            towarDoKtoregoKopiujemy.Save();
        }
        
        /// <summary>
        /// Kopiuje wariant do towaru, jeżeli trafia na cykliczność w kopiowanej strukturze droczy
        /// </summary>
        /// <param name="wariant"></param>
        /// <param name="towarDoKtoregoKopiujemy"></param>
        /// <returns></returns>
        public XpoWarianty KopiujWariantDoTowaru(XpoWarianty wariant, XpoTowary towarDoKtoregoKopiujemy)
        {
            XpoWarianty nowyWariant = new XpoWarianty(towarDoKtoregoKopiujemy.Session);
            nowyWariant.Produkt = towarDoKtoregoKopiujemy;

            SkopiujDaneWariantu(wariant, nowyWariant);

            // Data is copied before the structure and operations; cycle checks in the component
            // copy may throw and leave a partly built variant in the session.
            KopiujWariantDoWariantu(wariant, nowyWariant);
            towarDoKtoregoKopiujemy.Warianty.Add(nowyWariant);

            return nowyWariant;
        }

        /// <summary>
        /// Kopiuje wariant do wariantu jeżeli trafia na cykliczność w kopiowanej strukturze drzuca wyjątek
        /// </summary>
        /// <param name="wariant"></param>
        /// <param name="wariantDocelowy"></param>
        public void KopiujWariantDoWariantu(XpoWarianty wariant, XpoWarianty wariantDocelowy)
        {
            // Kopiujemy część struktury
            foreach (XpoSkladniki skladnik in wariant.Skladniki)
            {
                // Components are matched by product Oid; a second line for the same product adds
                // its quantities to the first instead of making a new line.
                XpoSkladniki docelowySkladnik =
                    wariantDocelowy.Skladniki.Cast<XpoSkladniki>()
                        .Where(s => s.Skladnik.Oid == skladnik.Skladnik.Oid)
                        .FirstOrDefault();


                if (docelowySkladnik != null)
                {
                    docelowySkladnik.Ilosc += skladnik.Ilosc;
                    docelowySkladnik.IloscNetto += skladnik.IloscNetto;
                }
                else
                {
                    XpoSkladniki nowySkladnik = this.UtworzKopieSkladnikaDlaWariantu(wariantDocelowy, skladnik);

                    wariantDocelowy.Skladniki.Add(nowySkladnik);
                }
            }

            // Operations are always copied with their components here, whatever the defaults for
            // machines are.
            KopiujOperacjeDoWariantu(wariant.Operacje, wariantDocelowy, new ParametryKopiowaniaStrutkury() { KopiujOperacje = true, KopiujSkladnikiOperacji = true });
        }

        /// <summary>
        /// Kopiuje operacje wariantu do towaru
        /// </summary>
        /// <param name="operacje">Itarull po operacjach</param>
        /// <param name="wariantDocelowy">Wariant do którego kopiujemy</param>
        /// <param name="parametryOperacji"></param>
        public static void KopiujOperacjeDoWariantu(IEnumerable<OperacjaWariantu> operacje, XpoWarianty wariantDocelowy, ParametryKopiowaniaStrutkury parametryOperacji)
        {
            foreach (OperacjaWariantu operacja in operacje)
            {
                var operacjaNowa = OperacjeWariantuSerwis.UtworzNowaOperacje(wariantDocelowy.Session);
                // Which child data is copied is controlled by the two flags passed from the
                // parameters.
                operacjaNowa.InicjalizujDane(operacja, parametryOperacji.KopiujSkladnikiOperacji, parametryOperacji.KopiujMaszynyOperacji);
                WariantySerwis.DodajOperacje(wariantDocelowy, operacjaNowa);
            }
        }

        public void UsunSkladnik(XpoSkladniki skladnik)
        {
            XpoWarianty wariant = skladnik.ParentWariant;
            if (wariant != null && wariant.AktywnyWariant)
            {
                // The variant is archived before the component is removed, so the archive copy
                // still contains it.
                this.ArchiwizujWariant(wariant);

                wariant.Skladniki.Remove(skladnik);
                skladnik.Delete();
                skladnik.Save();
                wariant.Save();

                // The component is also dropped from the component product's collection if it is
                // still held there, so the in-memory collection matches the deletion.
                if (skladnik.Skladnik != null && skladnik.Skladnik.Skladniki.IndexOf(skladnik) != -1)
                {
                    skladnik.Skladnik.Skladniki.Remove(skladnik);
                }
            }
        }

        /// <summary>
        /// While set, component copying skips the cycle checks, since an archive copy repeats a
        /// structure that already exists.
        /// </summary>
        private bool procesArchiwizacjiWToku = false;
        public XpoWarianty ArchiwizujWariant(XpoWarianty wariant)
        {
            procesArchiwizacjiWToku = true;

            XpoWarianty nowyWariant = null;

            // Tworzymy kopię wariantu i oznaczamy jako nie aktywny
            // Chowamy stary wariant - będzie chowany zawsze jak powstają zmiany, ale trzeba wybrać obsługę archiwizacji: jeżeli nie zostaną wyprodukowane żadne towary to archiwizujemy wariant, jeżeli wyprodukujemy to archiwizujemy
            try
            {
                nowyWariant = this.KopiujWariantDoTowaru(wariant, wariant.Produkt);
                nowyWariant.AktywnyWariant = false;
                nowyWariant.NazwaOperatora = Db.Mag.Operator;
                // The archive name gets the current date and time appended with no separator, to
                // tell archive copies apart.
                nowyWariant.Nazwa = nowyWariant.Nazwa + (DateTime.Now.ToShortDateString() + DateTime.Now.ToShortTimeString()).Trim();

                wariant.DataModyfikacji = DateTime.Now;
                wariant.NazwaOperatora = Db.Mag.Operator;
            }
            finally
            {
                // The flag is cleared even when copying throws, so later copies are checked again.
                procesArchiwizacjiWToku = false;
            }

            // If the copy threw, the exception propagates before this line, so nowyWariant is
            // never saved as null.
            nowyWariant.Save();

            return nowyWariant;
        }
        
        /// <summary>
        /// Tworzy kopię składnika wariantu, kopiuje ustawienia składnika w tym wskaźnik na wariant składnika. Nie tworzy kopii wariantu składnika towaru
        /// </summary>
        /// <param name="wariantDocelowy"></param>
        /// <param name="skladnik"></param>
        /// <returns></returns>
        public XpoSkladniki UtworzKopieSkladnikaDlaWariantu(XpoWarianty wariantDocelowy, XpoSkladniki skladnik)
        {
            XpoSkladniki nowySkladnik = new XpoSkladniki(wariantDocelowy.Session);

            // A component equal to the target product, or whose variant structure contains it,
            // would make the product its own ingredient.
            if (!procesArchiwizacjiWToku)
            {
                if (skladnik.Skladnik == wariantDocelowy.Produkt)
                {
                    throw new Exception("Cykliczność w strukturze - towar do którego kopiujemy, występuje w kopiowanej strukturze.");
                }

                // Sprawdzenie cykliczności
                if (skladnik.Skladnik.TypSkladnika == "P" && skladnik.WariantSkladnika != null)
                {
                    if (this.SprawdzCyklicznoscWariantu(skladnik.WariantSkladnika, wariantDocelowy.Produkt.Oid))
                    {
                        throw new Exception("Cykliczność w strukturze - towar do którego kopiujemy, występuje w kopiowanej strukturze.");
                    }
                }
            }

            nowySkladnik.Ilosc = skladnik.Ilosc;
            nowySkladnik.IloscNetto = skladnik.IloscNetto;
            nowySkladnik.Jednostka = skladnik.Jednostka;
            nowySkladnik.Kolejnosc = skladnik.Kolejnosc;
            nowySkladnik.Odpad = skladnik.Odpad;
            nowySkladnik.OdpadIlosc = skladnik.OdpadIlosc;
            nowySkladnik.ParentWariant = wariantDocelowy;
            nowySkladnik.Skladnik = skladnik.Skladnik;
            nowySkladnik.Uwagi = skladnik.Uwagi;
            // The component keeps pointing at the same component variant; that variant is not
            // duplicated.
            nowySkladnik.WariantSkladnika = skladnik.WariantSkladnika;
            nowySkladnik.Opis = skladnik.Opis;
            return nowySkladnik;
        }

        /// <summary>
        /// Kopiuje towary z operacjami
        /// </summary>
        /// <param name="towarZKtoregoKopiujemy"></param>
        /// <param name="towarDoKtoregoKopiujemy"></param>
        public void KopiujOperacje(XpoTowary towarZKtoregoKopiujemy, XpoTowary towarDoKtoregoKopiujemy)
        {
            foreach (XpoTowarOperacje operacja in towarZKtoregoKopiujemy.Operacje)
            {
                XpoTowarOperacje nowaOperacja = this.WykonajKopieOperacji(operacja, towarDoKtoregoKopiujemy);
                nowaOperacja.Save();
            }
        }

        /// <summary>
        /// Metoda kopiuje operacjie ale w obrębie tego samego towaru
        /// </summary>
        /// <param name="operacja"></param>
        private XpoTowarOperacje WykonajKopieOperacji(XpoTowarOperacje operacja, XpoTowary towarDoKtoregoKopiujemy)
        {
            var nowaOperacja = new XpoTowarOperacje(operacja.Session, operacja.Operacja)
            {
                Ilosc = operacja.Ilosc,
                Kolejnosc = operacja.Kolejnosc,
                NrOperacji = operacja.NrOperacji,
                Operacja = operacja.Operacja,
                Opis = operacja.Opis,
                StawkaAkord = operacja.StawkaAkord,
                StawkaGodz = operacja.StawkaGodz,
                Tj = operacja.Tj,
                Tpz = operacja.Tpz,
                Uwagi = operacja.Uwagi,
                Towar = towarDoKtoregoKopiujemy
            };
            
            foreach (XpoTowarMaszyny towarMaszyna in operacja.Maszyny)
            {
                var nowaTowarMaszyna = this.WykonajKopieTowarMaszyna(nowaOperacja, towarMaszyna);
                nowaOperacja.Maszyny.Add(nowaTowarMaszyna);
            }

            // Bufor nie kopiujemy składników ani czynności

            return nowaOperacja;
        }

        /// <summary>
        /// Wykonuje kopię maszyny dla towaru
        /// </summary>
        /// <param name="towarOperacjaMaszyna"></param>
        /// <param name="towarDoKtoregoKopiujemy"></param>
        /// <returns></returns>
        public XpoTowarMaszyny WykonajKopieTowarMaszyna(XpoTowarOperacje operacjaDoKtorejKopiujemy, XpoTowarMaszyny towarMaszyna)
        {
            XpoTowarMaszyny nowaMaszyna = new XpoTowarMaszyny(towarMaszyna.Session);

            nowaMaszyna.Ilosc = towarMaszyna.Ilosc;
            nowaMaszyna.Kolejnosc = towarMaszyna.Kolejnosc;
            nowaMaszyna.Maszyna = towarMaszyna.Maszyna;
            nowaMaszyna.Stanowisko = towarMaszyna.Stanowisko;
            nowaMaszyna.Tj = towarMaszyna.Tj;
            // The machine is tied to the new operation's product, not the source operation's
            // product.
            nowaMaszyna.Towar = operacjaDoKtorejKopiujemy.Towar;
            nowaMaszyna.Tpz = towarMaszyna.Tpz;
            nowaMaszyna.Operacja = operacjaDoKtorejKopiujemy;

            return nowaMaszyna;
        }
        
        #region Wyliczanie struktury

        /// <summary>
        /// Returns true when the product with argTowId appears as any leaf in the computed
        /// structure of argWar.
        /// </summary>
        public bool SprawdzCyklicznoscWariantu(XpoWarianty argWar, int argTowId)
        {
            // Jeżeli nie ma wariantu przekazanego jako skłądnik, brak cykliczności bo nie ma wariantu
            if (argWar == null)
            {
                return false;
            }

            var wyliczStruktury = new WyliczanieStruktury();
            ArrayList wyliczonaStruktura = wyliczStruktury.wyliczStruktureWariantu(argWar);
            var czyWystepujeCyklicznosc = false;

            foreach (Lisc lisc in wyliczonaStruktura)
            {
                if (lisc.TowarId == argTowId)
                {
                    czyWystepujeCyklicznosc = true;
                    break;
                }
            }

            return czyWystepujeCyklicznosc;
        }

        #endregion

        /// <summary>
        /// Przeładowuje towar - używane w wypadku kopiowania struktury lub operacji
        /// </summary>
        public static void OdswiezTowar(XpoTowary towar)
        {
            // The variant and component collections are reloaded too, since reloading the product
            // alone leaves them cached.
            towar.Reload();
            towar.Warianty.Reload();
            foreach (XpoWarianty aktywnyWariants in towar.AktywneWarianty)
            {
                aktywnyWariants.Skladniki.Reload();
                aktywnyWariants.Operacje.Reload();
            }
        }

        /// <summary>
        /// Przeładowuje towar - używane w wypadku kopiowania struktury lub operacji
        /// </summary>
        public static void OdswiezWariant(XpoWarianty aktywnyWariant)
        {
            aktywnyWariant.Reload();
            aktywnyWariant.Skladniki.Reload();
            aktywnyWariant.Operacje.Reload();
        }

        /// <summary>
        /// Wspólny kod pomiędzy kopiowaniem towaru i wariantu
        /// </summary>
        public static void SkopiujDaneWariantu(XpoWarianty wariant, XpoWarianty wariantDocelowy)
        {
            wariantDocelowy.Nazwa = wariant.Nazwa;
            wariantDocelowy.WielkoscPartii = wariant.WielkoscPartii;
            wariantDocelowy.Opis = wariant.Opis;
            wariantDocelowy.Uwagi = wariant.Uwagi;
            wariantDocelowy.NazwaSkladnika = wariant.NazwaSkladnika;
        }

        public void KopiujStruktureWariantDoWariantu(XpoWarianty wariant, XpoWarianty wariantDocelowy, ParametryKopiowaniaStrutkury parametryOperacji)
        {
            // Kopiujemy część struktury
            if (parametryOperacji.KopiujStrukture)
            {
                foreach (XpoSkladniki skladnik in wariant.Skladniki)
                {
                    XpoSkladniki nowySkladnik = this.UtworzKopieSkladnikaDlaWariantu(wariantDocelowy, skladnik);
                    wariantDocelowy.Skladniki.Add(nowySkladnik);
                }
            }

            if (parametryOperacji.KopiujOperacje)
            {
                KopiujOperacjeDoWariantu(wariant.Operacje, wariantDocelowy, parametryOperacji);
            }
        }

        /// <summary>
        /// Zwraca dane do objektu dokument na podstawie składnika
        /// </summary>
        /// <param name="skladnik"></param>
        /// <returns></returns>
        public static ZawDokumentu ZwrocZawartoscDokumentuNaPodstawieSklanika(XpoSkladniki skladnik)
        {
            ZawDokumentu zawDokumentu = TowarySerwis.ZwrocZawartoscDokumentuNaPodstawieTowaru(skladnik.Skladnik);
            zawDokumentu.Jm = skladnik.Jednostka;
            zawDokumentu.Ilosc = skladnik.Ilosc;
            return zawDokumentu;
        }

        /// <summary>
        /// Zwraca zawartości towaru do wykorzystania w dokumencie towarowym
        /// </summary>
        /// <param name="towar"></param>
        /// <returns></returns>
        public static ZawDokumentu ZwrocZawartoscDokumentuNaPodstawieTowaru(XpoTowary towar)
        {
            return ZwrocZawartoscDokumentuNaPodstawieTowaru(towar.TowarWidok);
        }

        /// <summary>
        /// Zwraca zawartości towaru do wykorzystania w dokumencie towarowym
        /// </summary>
        /// <param name="towar"></param>
        /// <returns></returns>
        public static ZawDokumentu ZwrocZawartoscDokumentuNaPodstawieTowaru(XpoTowView towar)
        {
            ZawDokumentu zawDokumentu = new ZawDokumentu();
            zawDokumentu.TowId = towar.TowId;
            zawDokumentu.Typ = towar.TypSkladnika;
            zawDokumentu.Kod = towar.Kod;
            zawDokumentu.Nazwa = towar.Nazwa;
            zawDokumentu.Rodzaj = towar.Rodzaj;
            // Quantity starts at zero; callers building from a component overwrite it with the
            // component quantity.
            zawDokumentu.Ilosc = 0;
            // When the view has no linked product, the unit falls back to the view's own unit.
            zawDokumentu.Jm = towar.Towar?.Jednostka ?? towar.Jednostka;
            zawDokumentu.Opis = towar.Opis;
            zawDokumentu.IdMagazynu = towar.MagazynId;
            zawDokumentu.DodatkoweMagazyny = towar.Towar?.ZwrocDodatkoweMagazyny();

            // Only materials get a price, the last purchase price; other kinds keep the default
            // price.
            if (towar.Rodzaj == RodzajTowaru.Material)
            {
                // Pobieramy ile kosztuje sam materiał
                zawDokumentu.Cena = towar.OstatniaCenaZakupu;
            }
            return zawDokumentu;
        }

        /// <summary>
        /// Pobiera jedną z cen z cennika towaru z bazy magazynowej
        /// </summary>
        /// <param name="towar">Słuze do zarzadzania cache</param>
        /// <param name="nazwaCeny">Nazwa ceny w bazie magazynowej</param>
        /// <param name="czyBrutto">True-Brutto/False-Netto</param>
        /// <returns></returns>
        public static decimal PobierzCeneTowaru(XpoTowary towar, string nazwaCeny, bool czyBrutto)
        {
            // An empty price name means the last purchase price rather than a price-list lookup.
            if (String.IsNullOrEmpty(nazwaCeny))
            {
                return towar.OstatniaCenaZakupu;
            }
            return pobierzCeneTowaru(towar.TowId, nazwaCeny, czyBrutto);
        }

        private static TowaryMagazynoweSerwis _towaryMagazynoweSerwis = new TowaryMagazynoweSerwis(null);
        /// <summary>
        /// Zwraca z jednej z cen z cennika towaru z bazy magazynowej
        /// </summary>
        /// <param name="idMagazynoweTowaru">ID tabeli własnej dane (towarView.TowId)</param>
        /// <param name="nazwaCeny">Nazwa ceny w bazie magazynowej</param>
        /// <param name="czyBrutto">True-Brutto/False-Netto</param>
        /// <returns></returns>
        private static decimal pobierzCeneTowaru(int idMagazynoweTowaru, string nazwaCeny, bool czyBrutto)
        {
            decimal wynik = 0;
            // A product missing from the warehouse or a price name not on its list both yield 0.
            var towarMag = _towaryMagazynoweSerwis.PobierzTowarMagazynowyCached(idMagazynoweTowaru);
            if (towarMag != null)
            {
                var towarCenaMagazynowa = towarMag.Ceny.FirstOrDefault(c => c.Nazwa == nazwaCeny);
                if (towarCenaMagazynowa != null)
                {
                    wynik = czyBrutto ? towarCenaMagazynowa.Brutto : towarCenaMagazynowa.Netto;
                }
            }

            return wynik;
        }

        /// <summary>
        /// Ustala jaką nazwę ceny wyświetlić w kolumnie cena na skłądniku
        /// </summary>
        /// <param name="towar"></param>
        /// <param name="parentWariant"></param>
        /// <returns>Pusty string</returns>
        public static string PobierzNazweCenyDlaTowaruIWariantu(XpoTowary towar, XpoWarianty parentWariant)
        {
            string cenaDoWyswietlania = string.Empty;

            // The product's own setting wins; otherwise the parent variant's product setting is
            // used, else an empty string.
            if (string.IsNullOrEmpty(towar.CenaDoWyswietlaniaNaStrukturze))
            {
                if (parentWariant != null)
                {
                    if (!string.IsNullOrEmpty(parentWariant.Produkt.CenaDoWyswietlaniaNaStrukturze))
                    {
                        cenaDoWyswietlania = parentWariant.Produkt.CenaDoWyswietlaniaNaStrukturze;
                    }
                }
            }
            else
            {
                cenaDoWyswietlania = towar.CenaDoWyswietlaniaNaStrukturze;
            }
            return cenaDoWyswietlania;
        }

    }
}
