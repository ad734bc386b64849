using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Slowniki;
using Alrizo.Baza.Tabele.Towary;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Maszyny towaru (XpoTowarMaszyny); z podaną operacją towaru - tylko maszyny tej operacji.
    /// Bez prawa edycji (czyEdit false) tylko do podglądu.
    /// </summary>
    public class SlowTowMasz : EdycjaPowiazanView
    {
        private readonly XpoTowary towar;
        private readonly XpoTowarOperacje operacja;

        public SlowTowMasz(XpoTowary argTowar, bool czyEdit, XpoTowarOperacje argOperacja)
            : base("Maszyny towaru " + argTowar.Kod, czyEdit)
        {
            towar = argTowar;
            operacja = argOperacja;
            Odswiez();
        }

        private IEnumerable<XpoTowarMaszyny> maszyny()
        {
            return towar.Maszyny.Cast<XpoTowarMaszyny>().Where(m => !m.IsDeleted && (operacja == null || m.Operacja == operacja)).OrderBy(m => m.Kolejnosc);
        }

        protected override IEnumerable<Wiersz> Wiersze()
        {
            return maszyny().Select(m => new Wiersz(m, ("Kolejnosc", m.Kolejnosc), ("Symbol", m.Maszyna?.Symbol), ("Nazwa", m.Maszyna?.Nazwa),
                ("Tpz", m.Tpz), ("Tj", m.Tj), ("Ilosc", m.Ilosc), ("Stanowisko", m.Stanowisko)));
        }

        protected override IEnumerable<KeyValuePair<object, string>> Kandydaci()
        {
            return new XPCollection<XpoMaszyny>(towar.Session).Select(m => new KeyValuePair<object, string>(m, m.Symbol + " " + m.Nazwa));
        }

        protected override void Dodaj(object kandydat)
        {
            var m = new XpoTowarMaszyny(towar.Session) { Maszyna = (XpoMaszyny)kandydat, Towar = towar, Operacja = operacja };
            m.Kolejnosc = maszyny().Select(x => x.Kolejnosc).DefaultIfEmpty(0).Max() + 1;
            towar.Maszyny.Add(m);
        }

        protected override void Usun(object obiekt) { ((XpoTowarMaszyny)obiekt).Delete(); }

        protected override void Zapisz()
        {
            foreach (var m in maszyny().ToList()) m.Save();
        }
    }

    /// <summary>Narzędzia towaru (TowarNarzedzie) ze słownika narzędzi.</summary>
    public class NarzedziaTowaruView : EdycjaPowiazanView
    {
        private readonly XpoTowary towar;

        public NarzedziaTowaruView(XpoTowary argTowar) : base("Narzędzia towaru " + argTowar.Kod, true)
        {
            towar = argTowar;
            Odswiez();
        }

        protected override IEnumerable<Wiersz> Wiersze()
        {
            return towar.Narzedzia.Where(n => !n.IsDeleted).Select(n => new Wiersz(n, ("Kod", n.Narzedzie?.Kod), ("Nazwa", n.Narzedzie?.Nazwa), ("Opis", n.Narzedzie?.Opis)));
        }

        protected override IEnumerable<KeyValuePair<object, string>> Kandydaci()
        {
            var przypisane = towar.Narzedzia.Where(n => !n.IsDeleted).Select(n => n.Narzedzie).ToList();
            return new XPCollection<Narzedzie>(towar.Session).Where(n => !przypisane.Contains(n)).Select(n => new KeyValuePair<object, string>(n, n.Kod + " " + n.Nazwa));
        }

        protected override void Dodaj(object kandydat) { towar.Narzedzia.Add(new TowarNarzedzie(towar.Session, (Narzedzie)kandydat, towar)); }

        protected override void Usun(object obiekt) { ((TowarNarzedzie)obiekt).Delete(); }

        protected override void Zapisz()
        {
            foreach (var n in towar.Narzedzia.Where(n => !n.IsDeleted).ToList()) n.Save();
        }
    }

    /// <summary>
    /// Poziomy cen towaru: dla wybranego poziomu ceny (PoziomCeny) towar dostaje własny wpis
    /// PoziomCenyTowar z modyfikatorem poziomu, wiązany przez identyfikatory towaru i poziomu.
    /// </summary>
    public class PoziomyCenTowarView : EdycjaPowiazanView
    {
        private readonly Session sesja;
        private readonly XpoTowary towar;

        public PoziomyCenTowarView(Session argSesja, XpoTowary argTowar) : base("Poziomy cen towaru " + argTowar.Kod, true)
        {
            sesja = argSesja;
            towar = argTowar;
            Odswiez();
        }

        private List<PoziomCenyTowar> poziomy()
        {
            return new XPCollection<PoziomCenyTowar>(sesja, new BinaryOperator("IdTowaru", towar.TowId)).Where(p => !p.IsDeleted).ToList();
        }

        protected override IEnumerable<Wiersz> Wiersze()
        {
            return poziomy().Select(p => new Wiersz(p, ("Poziom", p.NazwaPoziomuCeny), ("Modyfikator", p.Modyfikator)));
        }

        protected override IEnumerable<KeyValuePair<object, string>> Kandydaci()
        {
            var przypisane = poziomy().Select(p => p.IdPoziomuCeny).ToList();
            return new XPCollection<PoziomCeny>(sesja).Where(p => !przypisane.Contains(p.Oid)).Select(p => new KeyValuePair<object, string>(p, p.Nazwa));
        }

        protected override void Dodaj(object kandydat)
        {
            var poziom = (PoziomCeny)kandydat;
            var p = new PoziomCenyTowar(sesja) { IdTowaru = towar.TowId, IdPoziomuCeny = poziom.Oid, Modyfikator = poziom.Modyfikator, NazwaPoziomuCeny = poziom.Nazwa, NazwaTowaru = towar.Nazwa, KodTowaru = towar.Kod };
            p.Save();
        }

        protected override void Usun(object obiekt) { ((PoziomCenyTowar)obiekt).Delete(); }

        protected override void Zapisz()
        {
            foreach (var p in poziomy()) p.Save();
        }
    }
}
