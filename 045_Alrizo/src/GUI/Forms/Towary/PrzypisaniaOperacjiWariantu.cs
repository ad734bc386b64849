using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.GUI.Forms;

namespace Alrizo
{
    /// <summary>Maszyny operacji wariantu (OperacjaWariantuMaszyna); bez prawa edycji tylko podgląd.</summary>
    public class SlowMaszynyOperacjiWariantu : EdycjaPowiazanView
    {
        private readonly OperacjaWariantu operacja;

        public SlowMaszynyOperacjiWariantu(OperacjaWariantu argOperacja, bool czyEdit)
            : base("Maszyny operacji " + argOperacja.NrOperacji, czyEdit)
        {
            operacja = argOperacja;
            // a machine's times and station are edited in its own window (double-click on its row)
            gridView.DoubleClick += (s, e) =>
            {
                if (czyEdit && WybranyObiekt is OperacjaWariantuMaszyna m && new EditMaszynaOperacjiWariantu(m).ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    Odswiez();
            };
            Odswiez();
        }

        private IEnumerable<OperacjaWariantuMaszyna> maszyny()
        {
            return operacja.Maszyny.Where(m => !m.IsDeleted).OrderBy(m => m.Kolejnosc);
        }

        protected override IEnumerable<Wiersz> Wiersze()
        {
            return maszyny().Select(m => new Wiersz(m, ("Kolejnosc", m.Kolejnosc), ("Symbol", m.Maszyna?.Symbol), ("Nazwa", m.Maszyna?.Nazwa),
                ("Tpz", m.Tpz), ("Tj", m.Tj), ("Ilosc", m.Ilosc), ("Stanowisko", m.Stanowisko)));
        }

        protected override IEnumerable<KeyValuePair<object, string>> Kandydaci()
        {
            return new XPCollection<XpoMaszyny>(operacja.Session).Select(m => new KeyValuePair<object, string>(m, m.Symbol + " " + m.Nazwa));
        }

        protected override void Dodaj(object kandydat)
        {
            var m = new OperacjaWariantuMaszyna(operacja.Session) { Maszyna = (XpoMaszyny)kandydat, Tpz = operacja.Tpz, Tj = operacja.Tj };
            m.Kolejnosc = maszyny().Select(x => x.Kolejnosc).DefaultIfEmpty(0).Max() + 1;
            operacja.Maszyny.Add(m);
        }

        protected override void Usun(object obiekt) { ((OperacjaWariantuMaszyna)obiekt).Delete(); }

        protected override void Zapisz()
        {
            foreach (var m in maszyny().ToList()) m.Save();
        }
    }

    /// <summary>Narzędzia operacji wariantu (OperacjaWariantuNarzedzie) ze słownika narzędzi.</summary>
    public class NarzedziaOperacjiWariantuView : EdycjaPowiazanView
    {
        private readonly OperacjaWariantu operacja;

        public NarzedziaOperacjiWariantuView(OperacjaWariantu argOperacja) : base("Narzędzia operacji " + argOperacja.NrOperacji, true)
        {
            operacja = argOperacja;
            Odswiez();
        }

        protected override IEnumerable<Wiersz> Wiersze()
        {
            return operacja.Narzedzia.Where(n => !n.IsDeleted).Select(n => new Wiersz(n, ("Kod", n.Narzedzie?.Kod), ("Nazwa", n.Narzedzie?.Nazwa), ("Opis", n.Narzedzie?.Opis)));
        }

        protected override IEnumerable<KeyValuePair<object, string>> Kandydaci()
        {
            var przypisane = operacja.Narzedzia.Where(n => !n.IsDeleted).Select(n => n.Narzedzie).ToList();
            return new XPCollection<Narzedzie>(operacja.Session).Where(n => !przypisane.Contains(n)).Select(n => new KeyValuePair<object, string>(n, n.Kod + " " + n.Nazwa));
        }

        protected override void Dodaj(object kandydat) { operacja.Narzedzia.Add(new OperacjaWariantuNarzedzie(operacja.Session) { Narzedzie = (Narzedzie)kandydat }); }

        protected override void Usun(object obiekt) { ((OperacjaWariantuNarzedzie)obiekt).Delete(); }

        protected override void Zapisz()
        {
            foreach (var n in operacja.Narzedzia.Where(n => !n.IsDeleted).ToList()) n.Save();
        }
    }
}

namespace Alrizo.Forms
{
    /// <summary>
    /// Materiały operacji wariantu (SkladnikOperacjiWariantu): składniki struktury wariantu
    /// zużywane w tej operacji, z ilością ze struktury.
    /// </summary>
    public class MaterialyOperacjiWariantu : EdycjaPowiazanView
    {
        private readonly OperacjaWariantu operacja;

        public MaterialyOperacjiWariantu(OperacjaWariantu argOperacja) : base("Materiały operacji " + argOperacja.NrOperacji, true)
        {
            operacja = argOperacja;
            Odswiez();
        }

        protected override IEnumerable<Wiersz> Wiersze()
        {
            return operacja.Skladniki.Where(s => !s.IsDeleted).Select(s => new Wiersz(s, ("Kod", s.Skladnik?.Kod), ("Nazwa", s.Skladnik?.Nazwa), ("Ilosc", s.Ilosc)));
        }

        protected override IEnumerable<KeyValuePair<object, string>> Kandydaci()
        {
            if (operacja.Wariant == null) return Enumerable.Empty<KeyValuePair<object, string>>();
            var przypisane = operacja.Skladniki.Where(s => !s.IsDeleted).Select(s => s.Skladnik).ToList();
            return operacja.Wariant.Skladniki.Cast<XpoSkladniki>().Where(s => s.Skladnik != null && !przypisane.Contains(s.Skladnik))
                .Select(s => new KeyValuePair<object, string>(s, s.Skladnik.Kod + " " + s.Skladnik.Nazwa));
        }

        protected override void Dodaj(object kandydat)
        {
            var s = (XpoSkladniki)kandydat;
            operacja.Skladniki.Add(new SkladnikOperacjiWariantu(operacja.Session) { Skladnik = s.Skladnik, Ilosc = s.Ilosc, Wariant = operacja.Wariant });
        }

        protected override void Usun(object obiekt) { ((SkladnikOperacjiWariantu)obiekt).Delete(); }

        protected override void Zapisz()
        {
            foreach (var s in operacja.Skladniki.Where(s => !s.IsDeleted).ToList()) s.Save();
        }
    }
}
