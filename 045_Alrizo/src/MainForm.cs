using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Alrizo.API.Plugins;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Licencja.WersjaEdycji.Serwis;
using Alrizo.Baza.NewApi;
using Alrizo.Wlasne;

namespace Alrizo
{
    /// <summary>
    /// Główne okno programu: okno MDI z menu (Bar), do którego okno zleceń dokłada swoje menu
    /// "Działania" (przed czwartą pozycją menu). Każda pozycja otwiera jeden z ekranów programu,
    /// menu "Własne" uruchamia dodatki (klasy WlasneCls i IWindowsWlasnePlugin), gdy pozwala na to edycja programu.
    /// </summary>
    public class MainForm : XtraForm
    {
        private BarManager barManager;
        private Bar menuGlowne;
        private BarSubItem menuWlasne;

        public MainForm()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }

        /// <summary>Menu główne okna (do niego okna MDI dokładają swoje menu).</summary>
        public Bar MenuGlowne { get { return menuGlowne; } }

        /// <summary>Menu dodatków; null, gdy edycja programu go nie udostępnia.</summary>
        public BarSubItem MenuWlasne { get { return menuWlasne; } }

        private void InitializeComponent()
        {
            this.barManager = new BarManager();
            this.menuGlowne = new Bar(this.barManager, "Menu główne");
            this.barManager.MainMenu = this.menuGlowne;
            this.barManager.Form = this;
            this.menuGlowne.OptionsBar.MultiLine = true;
            this.menuGlowne.OptionsBar.UseWholeRow = true;

            this.menuGlowne.AddItem(podmenu("Program",
                ekran("Konfiguracja", "Alrizo.Konfiguracja", false, () => new object[] { this }),
                ekran("Naprawianie zdublowanych towarów", "Alrizo.Baza.Progs.Kontrola.NaprawianieDubliWidok", false, null, true),
                pozycja("Licencja", (s, e) => Db.AppLicenc.ShowDialog(this)),
                pozycja("O programie", (s, e) => { using (var okno = new GUI.Forms.About()) okno.ShowDialog(this); }),
                pozycja("Zamknij", (s, e) => Close())));
            this.menuGlowne.AddItem(podmenu("Zlecenia",
                ekran("Zlecenia", "Alrizo.Zlecenia", false, () => new object[] { this, menuGlowne }),
                ekran("Raportowanie produkcji", "Alrizo.AutoRaport", true, null, true),
                ekran("Raportowanie operacji", "Alrizo.RapOper", true, null)));
            this.menuGlowne.AddItem(podmenu("Planowanie",
                ekran("Prognoza / plan produkcji", "Alrizo.GUI.Forms.Prognoza", true, () => new object[] { FabrykaSesjiXpo.PobierzNowaSesje() })));
            this.menuGlowne.AddItem(podmenu("Słowniki",
                ekran("Kartoteka towarów i struktury", "Alrizo.GUI.Forms.WybSkladnik", true, () => new object[] { FabrykaSesjiXpo.PobierzNowaSesje() }, true),
                ekran("Maszyny", "Alrizo.SlowMaszyny", false, () => new object[] { this, false, FabrykaSesjiXpo.PobierzNowaSesje() }),
                ekran("Operacje", "Alrizo.SlowOperacje", false, () => new object[] { this, false }),
                ekran("Typy operacji", "Alrizo.SlowTypOperacji", true, null),
                ekran("Grupy cen", "Alrizo.SlowGrupyCen", false, () => new object[] { this }),
                ekran("Wydziały", "Alrizo.SlowWydzialy", false, () => new object[] { this, false })));
            this.menuGlowne.AddItem(podmenu("Zestawienia",
                ekran("Dokumenty zleceń", "Alrizo.ZestDokZlec", true, null, true),
                ekran("Zlecenia pracowników", "Alrizo.ZestZlecPrac", true, null, true),
                ekran("Suma czasu pracy w dniu", "Alrizo.ZestSumaCzasuPracy", true, null, true),
                ekran("Raporty pracowników", "Alrizo.GUI.Forms.Raporty.RaportyPracownikowView", true, () => new object[] { FabrykaSesjiXpo.PobierzNowaSesje() }),
                ekran("Raport analityczny z materiałami", "Alrizo.GUI.Forms.Raporty.RaportAnalitycznyZMaterialamiView", true, () => new object[] { FabrykaSesjiXpo.PobierzNowaSesje() })));

            if (EditionVersionFactory.GetEdition().CzyUdostepniacMenuWlasne)
            {
                this.menuWlasne = podmenu("Własne");
                foreach (var typ in ZnajdzDodatki(Application.StartupPath))
                {
                    var typDodatku = typ;
                    this.menuWlasne.AddItem(pozycja(typDodatku.Assembly.GetName().Name, (s, e) => uruchomDodatek(typDodatku)));
                }
                this.menuGlowne.AddItem(this.menuWlasne);
            }

            this.IsMdiContainer = true;
            this.WindowState = FormWindowState.Maximized;
            this.Name = "MainForm";
            this.Text = App.AlrizoAppName;
            this.Activated += new EventHandler(this.MainForm_Activated);
        }

        private BarButtonItem pozycja(string nazwa, ItemClickEventHandler akcja)
        {
            var item = new BarButtonItem(this.barManager, nazwa);
            item.ItemClick += akcja;
            return item;
        }

        private BarSubItem podmenu(string nazwa, params BarItem[] pozycje)
        {
            return new BarSubItem(this.barManager, nazwa, pozycje);
        }

        /// <summary>
        /// Pozycja menu otwierająca ekran programu (typ z tego programu lub z bibliotek Alrizo.UI, Alrizo.Baza)
        /// z podanymi argumentami konstruktora; gdy ekranu nie ma w programie, pozycja jest wyłączona.
        /// Okno "mdi" staje się oknem podrzędnym tego okna, pozostałe same ustawiają MdiParent
        /// (lub są oknami samodzielnymi). Okno "dialog" (zamykane przez DialogResult swojego przycisku) otwiera się modalnie.
        /// </summary>
        private BarButtonItem ekran(string nazwa, string nazwaTypu, bool mdi, Func<object[]> argumenty, bool dialog = false)
        {
            var typ = ZnajdzEkran(nazwaTypu);
            var item = pozycja(nazwa, (s, e) => otworz(typ, mdi, argumenty, dialog));
            item.Tag = nazwaTypu;
            item.Enabled = typ != null;
            return item;
        }

        /// <summary>Typ ekranu z tego programu lub z bibliotek Alrizo.UI, Alrizo.Baza; null, gdy go nie ma.</summary>
        public static Type ZnajdzEkran(string nazwaTypu)
        {
            return typeof(MainForm).Assembly.GetType(nazwaTypu) ?? Type.GetType(nazwaTypu + ", Alrizo.UI") ?? Type.GetType(nazwaTypu + ", Alrizo.Baza");
        }

        /// <summary>Błąd przy tworzeniu okna zgłasza komunikatem; główne okno działa dalej.</summary>
        private void otworz(Type typ, bool mdi, Func<object[]> argumenty, bool dialog)
        {
            try
            {
                var okno = (Form)Activator.CreateInstance(typ, argumenty == null ? new object[0] : argumenty());
                if (dialog)
                {
                    using (okno) okno.ShowDialog(this);
                    return;
                }
                if (mdi)
                    okno.MdiParent = this;
                okno.Show();
                okno.Activate();
            }
            catch (Exception ex)
            {
                var blad = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                App.Logger.Error(blad.ToString());
                AppTools.MyMsgBox.Uwaga("Nie udało się otworzyć okna", blad.ToString());
            }
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
            App.CurrentForm = this;
        }

        /// <summary>
        /// Klasy dodatków (nieabstrakcyjne klasy pochodne WlasneCls lub implementujące IWindowsWlasnePlugin)
        /// z bibliotek w podanym katalogu.
        /// Biblioteki, których nie da się wczytać, są pomijane.
        /// </summary>
        public static List<Type> ZnajdzDodatki(string katalog)
        {
            var wynik = new List<Type>();
            if (!Directory.Exists(katalog))
                return wynik;
            foreach (var plik in Directory.GetFiles(katalog, "*.dll"))
            {
                Type[] typy;
                try
                {
                    typy = Assembly.LoadFrom(plik).GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    typy = ex.Types.Where(t => t != null).ToArray();
                }
                catch (Exception)
                {
                    continue;
                }
                wynik.AddRange(typy.Where(t => t.IsClass && !t.IsAbstract
                    && (typeof(WlasneCls).IsAssignableFrom(t) || typeof(IWindowsWlasnePlugin).IsAssignableFrom(t))));
            }
            return wynik;
        }

        /// <summary>
        /// Uruchamia dodatek: WlasneCls z połączeniem do bazy programu (po zakończeniu zwalnia je),
        /// IWindowsWlasnePlugin z API programu z FabrykaApi.
        /// </summary>
        private void uruchomDodatek(Type typDodatku)
        {
            if (typeof(IWindowsWlasnePlugin).IsAssignableFrom(typDodatku))
            {
                ((IWindowsWlasnePlugin)Activator.CreateInstance(typDodatku)).Uruchom(this, FabrykaApi.ZwrocFasadeApi());
                return;
            }
            using (var dodatek = (WlasneCls)Activator.CreateInstance(typDodatku))
            {
                dodatek.Run(this, new SqlConnection(Db.AppSqlConnStr), null);
            }
        }
    }
}
