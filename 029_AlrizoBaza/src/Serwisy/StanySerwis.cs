/*
 * Builds per-product stock pictures for production orders and document lines, then fills them with
 * warehouse stock, reservations and open-order quantities, and splits document lines across
 * warehouses when stock is short. Each of the three InicjalizujStanSkladnika overloads adds one
 * product into a dictionary keyed by product id, summing repeats into a single
 * StanSkladnikaRozszerzony. WyliczStanyDlaZawartosciDokumentu and WyliczStanyDlaTowarow build that
 * dictionary, may overwrite figures from an order's components, and then call PrzeliczStany.
 * PrzeliczStany loads stock, reservations and order totals in bulk and converts them to each
 * entry's unit. SprawdzStan, SprawdzStanRaporty and RozbijBrakiNaDodatkoweMagazyny check document
 * lines against stock and may rewrite reservations or lines.
 */
using Alrizo.Baza.Core;
using Alrizo.Baza.Helpers;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Dokumenty;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types.Modele.Towary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza.Modele.Towary;
using PozycjaDokumentuRezerwacji = Alrizo.Baza.Modele.Towary.StanRezerwacjiTowaru.PozycjaDokumentuRezerwacji;

namespace Alrizo.Baza.Serwisy
{

	public class StanySerwis
	{
		private static Logger logger = new Logger(nameof(StanySerwis));

		#region Stany Zleceń

		/// <summary>
		/// Starts from the balance warehouses of PobierzMagazyny and appends each position's
		/// warehouse once, so the result has no duplicates added by the positions.
		/// </summary>
		public static List<int> WyliczMagazynyDlaPozycji(List<ZawDokumentu> pozycje)
		{
			List<int> magazyny = PobierzMagazyny();
			foreach (var pozycja in pozycje)
			{
				if (!magazyny.Contains(pozycja.IdMagazynu))
				{
					magazyny.Add(pozycja.IdMagazynu);
				}
			}

			return magazyny;
		}

		/// <summary>
		/// Entries are keyed by TowId, so the first line for a product creates the entry and later
		/// lines add to it. For example, a line needing 10 with reservation 3 gives Potrzeby 10,
		/// Rezerw 3, Ilosc 7; a second line needing 5 with no reservation brings them to 15, 3 and
		/// 12.
		/// </summary>
		public static void InicjalizujStanSkladnika(ZawDok zaw, Dictionary<int, StanSkladnikaRozszerzony> stanSkladnikDlaIdMagazynowego, DevExpress.Xpo.Session session)
		{
			StanSkladnikaRozszerzony stanSkladnika = null;
			if (stanSkladnikDlaIdMagazynowego.ContainsKey(zaw.TowId))
			{
				stanSkladnika = stanSkladnikDlaIdMagazynowego[zaw.TowId];
			}

			XpoTowView towar = null;
			// When the product already has an entry, its stored view is reused and the session is
			// not queried again.
			if (stanSkladnika != null)
			{
				towar = stanSkladnika.Towar.TowarWidok;
			}
			else
			{
				towar = session.GetObjectByKey<XpoTowView>(zaw.TowId);
			}

			// Demand is rounded up with ZaokraglWGore at the product's own precision before it is
			// summed, so every line is rounded on its own.
			decimal potrzeby = ObliczeniaMatematyczne.ZaokraglWGore(zaw.Ilosc, towar.Towar.GetPrecyzja());
			decimal wydano = 0;
			decimal rezerwacje = zaw.Rezerwacja;

			// Wydano is always 0 here, so Ilosc reduces to rounded demand minus the line's
			// reservation.
			decimal ilosc = potrzeby - wydano - rezerwacje;

			if (stanSkladnika == null)
			{
				stanSkladnika = new StanSkladnikaRozszerzony();
				stanSkladnika.IdTowaruWSystemiMagazynowym = zaw.TowId;
				stanSkladnika.Kod = zaw.Kod;
				stanSkladnika.Nazwa = zaw.Nazwa;
				stanSkladnika.Rodzaj = towar.Rodzaj.ToString();
				stanSkladnika.Typ = zaw.Typ;
				stanSkladnika.Jm = zaw.Jm;
				stanSkladnika.Potrzeby = potrzeby;
				stanSkladnika.Rezerw = rezerwacje;
				stanSkladnika.Wydano = wydano;
				stanSkladnika.Ilosc = ilosc;
				stanSkladnika.Towar = towar.Towar;

				// The warehouse is fixed only when the entry is created: a positive line warehouse
				// wins, otherwise the product's default MagazynId; later lines for the same
				// product never change it.
				if (zaw.IdMagazynu > 0)
				{
					stanSkladnika.MagazynTowaru = zaw.IdMagazynu;
				}
				else
				{
					stanSkladnika.MagazynTowaru = towar.Towar.MagazynId;
				}

				stanSkladnikDlaIdMagazynowego.Add(stanSkladnika.IdTowaruWSystemiMagazynowym, stanSkladnika);
			}
			else
			{
				stanSkladnika.Potrzeby += potrzeby;
				stanSkladnika.Wydano += wydano;
				stanSkladnika.Rezerw += rezerwacje;
				stanSkladnika.Ilosc += ilosc;
			}

			// Runs after every merge as well, so the unit list is rebuilt each time a product
			// repeats.
			PrzeliczJednostkiDlaSkladnika(stanSkladnika);
		}
		/// <summary>
		/// Works like the ZawDok overload but takes demand as a parameter and assumes no
		/// reservation or issue, so Ilosc equals rounded demand. WyliczStanyDlaTowarow passes 0, so
		/// for a known product only the unit list is rebuilt. The warehouse always comes from the
		/// product's default.
		/// </summary>
		public static void InicjalizujStanSkladnika(XpoTowView towar, decimal zapotrzebowanie, Dictionary<int, StanSkladnikaRozszerzony> stanSkladnikDlaIdMagazynowego, DevExpress.Xpo.Session session)
		{
			StanSkladnikaRozszerzony stanSkladnika = null;
			if (stanSkladnikDlaIdMagazynowego.ContainsKey(towar.TowId))
			{
				stanSkladnika = stanSkladnikDlaIdMagazynowego[towar.TowId];
			}

			XpoTowView towarWidok = null;
			if (stanSkladnika != null)
			{
				towarWidok = stanSkladnika.Towar.TowarWidok;
			}
			else
			{
				towarWidok = session.GetObjectByKey<XpoTowView>(towar.TowId);
			}

			decimal potrzeby = ObliczeniaMatematyczne.ZaokraglWGore(zapotrzebowanie, towarWidok.Towar.GetPrecyzja());
			decimal rezerwacje = 0;
			decimal wydano = 0;

			decimal ilosc = potrzeby - wydano - rezerwacje;

			if (stanSkladnika == null)
			{
				stanSkladnika = new StanSkladnikaRozszerzony();
				stanSkladnika.IdTowaruWSystemiMagazynowym = towar.TowId;
				stanSkladnika.Kod = towar.Kod;
				stanSkladnika.Nazwa = towar.Nazwa;
				stanSkladnika.Rodzaj = towarWidok.Rodzaj.ToString();
				stanSkladnika.Typ = towar.TypSkladnika;
				stanSkladnika.Jm = towar.Jednostka;
				stanSkladnika.Potrzeby = potrzeby;
				stanSkladnika.Rezerw = rezerwacje;
				stanSkladnika.Wydano = wydano;
				stanSkladnika.Ilosc = ilosc;
				stanSkladnika.Towar = towarWidok.Towar;
				stanSkladnika.MagazynTowaru = towarWidok.Towar.MagazynId;

				stanSkladnikDlaIdMagazynowego.Add(stanSkladnika.IdTowaruWSystemiMagazynowym, stanSkladnika);
			}
			else
			{
				stanSkladnika.Potrzeby += potrzeby;
				stanSkladnika.Wydano += wydano;
				stanSkladnika.Rezerw += rezerwacje;
				stanSkladnika.Ilosc += ilosc;
			}

			PrzeliczJednostkiDlaSkladnika(stanSkladnika);
		}

		/// <summary>
		/// Rebuilds the per-unit stock list from the units the current warehouse backend reports
		/// for the product; when Db.Mag.KonkretnyMagazyn is null the list is left untouched.
		/// </summary>
		private static void PrzeliczJednostkiDlaSkladnika(StanSkladnikaRozszerzony stanSkladnika)
		{
			// dodanie stanów w jednostce towaru
			if (Db.Mag.KonkretnyMagazyn != null)
			{
				var jednostkiTowaru = Db.Mag.KonkretnyMagazyn.PobierzJednostki(false, stanSkladnika.IdTowaruWSystemiMagazynowym);
				// Cleared first because this runs after each merge, and every StanTowaruWJednostce
				// is rebuilt from the entry's updated totals.
				stanSkladnika.StanyWJednostkach.Clear();
				foreach (var jednostka in jednostkiTowaru)
				{
					stanSkladnika.StanyWJednostkach.Add(new StanTowaruWJednostce(stanSkladnika, jednostka));
				}
			}
		}

		/// <summary>
		/// Adds one order component. For a finished order the stored demand, reservation and issue
		/// are used as they are; otherwise demand is recalculated from the order and component
		/// quantities, and reservation and issue start at 0.
		/// </summary>
		public static void InicjalizujStanSkladnika(XpoZleceniaSkladniki sklad, Dictionary<int, StanSkladnikaRozszerzony> stanSkladnikDlaIdMagazynowego, DevExpress.Xpo.Session session)
		{
			StanSkladnikaRozszerzony stanSkladnika = null;
			if (stanSkladnikDlaIdMagazynowego.ContainsKey(sklad.Towar.TowId))
			{
				stanSkladnika = stanSkladnikDlaIdMagazynowego[sklad.Towar.TowId];
			}

			XpoTowView towar = null;
			if (stanSkladnika != null)
			{
				towar = stanSkladnika.Towar.TowarWidok;
			}
			else
			{
				towar = session.GetObjectByKey<XpoTowView>(sklad.Towar.TowId);
			}

			// inicjalizacja stanów powinna bazować na ilości potrzeb, a nie na ilości rezerwowanej
			decimal potrzeby = 0;
			decimal rezerwacje = 0;
			decimal wydano = 0;

			// A finished order keeps its stored figures, so Ilosc may come out below zero when
			// more was issued than needed.
			if (sklad.zlecenie.StatB)
			{
				// zlecenie ukończone
				potrzeby = sklad.IlPotrzeb;
				rezerwacje = sklad.IlRezerw;
				wydano = sklad.IlRozchod;
			}
			else
			{
				decimal ilNadrzedna = sklad.ParentIlosc;
				// When the parent component does not generate its own order, the parent quantity
				// counts as 0, so this component's demand becomes 0.
				if (sklad.SkladnikNadrzedny != null && !sklad.SkladnikNadrzedny.CzyGenerowacZlecenieDlaSkladnika)
				{
					ilNadrzedna = 0;
				}
				// Example: order quantity 5, component quantity 2 and parent quantity 3 give 5 × 2
				// × 3 = 30 before rounding up at the product's precision.
				potrzeby = ObliczeniaMatematyczne.ZaokraglWGore(sklad.zlecenie.Ilosc * sklad.Ilosc * ilNadrzedna, sklad.Towar.GetPrecyzja());
				rezerwacje = 0; // nie inicjalizujemy rezerwacji z powodu duplikowania ich na KPZ
				wydano = 0;
			}


			decimal ilosc = potrzeby - wydano - rezerwacje;

			if (stanSkladnika == null)
			{
				stanSkladnika = new StanSkladnikaRozszerzony();
				stanSkladnika.IdTowaruWSystemiMagazynowym = sklad.Towar.TowId;
				stanSkladnika.Kod = sklad.Towar.Kod;
				stanSkladnika.Nazwa = sklad.Towar.Nazwa;
				stanSkladnika.Rodzaj = towar.Rodzaj.ToString();
				stanSkladnika.Typ = sklad.Towar.TypSkladnika;
				stanSkladnika.Jm = sklad.Jednostka;
				stanSkladnika.Potrzeby = potrzeby;
				stanSkladnika.Rezerw = rezerwacje;
				// RezZlec is taken from the component on creation and summed on repeats,
				// separately from Rezerw.
				stanSkladnika.RezZlec = sklad.IloscRezerwowanaNaZleceniach();
				stanSkladnika.Wydano = wydano;
				stanSkladnika.Ilosc = ilosc;
				// The warehouse comes from ZleceniaSerwis.PobierzMagazynDlaTowaru rather than from
				// the line or the product default.
				stanSkladnika.MagazynTowaru = ZleceniaSerwis.PobierzMagazynDlaTowaru(sklad);
				stanSkladnika.Towar = towar.Towar;

				stanSkladnikDlaIdMagazynowego.Add(stanSkladnika.IdTowaruWSystemiMagazynowym, stanSkladnika);
			}
			else
			{
				stanSkladnika.Potrzeby += potrzeby;
				stanSkladnika.Wydano += wydano;
				stanSkladnika.Rezerw += rezerwacje;
				stanSkladnika.RezZlec += sklad.IloscRezerwowanaNaZleceniach();
				stanSkladnika.Ilosc += ilosc;
			}

			PrzeliczJednostkiDlaSkladnika(stanSkladnika);
		}

		/// <summary>
		/// Fills every entry with converted stock, reservations and order totals. All data is
		/// fetched once for the whole list and then filtered per product. idMagazynow is extended
		/// in place with the entries' own warehouses, so callers pass a list they own. Entries with
		/// a null Towar are skipped and keep their previous figures.
		/// </summary>
		public static void PrzeliczStany(List<int> idMagazynow, List<StanSkladnikaRozszerzony> stanyTowarow, bool pobierzZamowienia = true)
		{
			const decimal wartoscZero = 0;
			// The numerator used to invert the unit ratio; as 1 it turns the ratio into its
			// reciprocal.
			var grupowaniePoJm = 1;


			// Adds each entry's warehouse, so stock on an entry's own warehouse is always fetched
			// even when the caller did not list it.
			var brakujaceMagazyny = ZwrocListeBrakujacychMagazynow(idMagazynow, stanyTowarow);
			if (brakujaceMagazyny.Count > 0)
			{
				idMagazynow.AddRange(brakujaceMagazyny);
			}


			// Product ids are made distinct, so each bulk query asks for each product once.
			var idTowarow = stanyTowarow.Select(stan => stan.IdTowaruWSystemiMagazynowym).Distinct().ToList();

			//Składniki na produkt a nie na inna jednostkę
			var jednostkiTowarów = Db.Mag.KonkretnyMagazyn.PobierzJednostkiTowaru(idTowarow.ToArray());

			var zamowienia = new List<StanZamowien>();

			if (pobierzZamowienia)
			{
				zamowienia = PobierzStanyZamowienDlaSkladnikow(idTowarow, idMagazynow, true);
			}

			// A configuration flag decides whether a second kind of reservation document is also
			// counted; see pobierzRezerwacjeTowarowZMozarta.
			var stanyNaMagazynach = PobierzStanyPlusRezerwacjeDlaTowarowIMagazynow(idTowarow, idMagazynow, KonfigAplikacjiGlobalny.PobierzKonfig().UwzgledniajRezerwacjePonadStanPrzySprawdzaniuStanu);


			foreach (var stanTowaru in stanyTowarow)
			{
				// modyfikacja ilości i wyników rozszerzonych stanu w zależności od JM
				var jednostkiTowaru = jednostkiTowarów.FirstOrDefault(j => j.Key == stanTowaru.IdTowaruWSystemiMagazynowym).Value;
				if (stanTowaru.Towar == null)
				{
					continue;
				}

				var stanyDlaTowaru = stanyNaMagazynach.Where(st => st.IdTowaruWSystemiMagazynowym == stanTowaru.IdTowaruWSystemiMagazynowym).ToList();
				decimal? przelicznik = decimal.One;
				// Conversion applies only when the entry's unit is set, differs from the product's
				// base unit and the product has units defined; otherwise the ratio stays 1.
				if (!string.IsNullOrEmpty(stanTowaru.Jm) && stanTowaru.Jm != stanTowaru.Towar.TowarWidok.Jednostka && jednostkiTowaru != null && jednostkiTowaru.Count > 0)
				{
					// przelicznik na JM miarę potrzeb
					var jmObecna = stanTowaru.Jm;
					var jmDocelowa = stanTowaru.Towar.TowarWidok.Jednostka;
					przelicznik = WyliczPrzelicznikDlaJednostki(jmObecna, jmDocelowa, jednostkiTowaru);
					
					// The chained ratio is inverted. With a ratio of 10, przelicznik becomes 0.1,
					// so a stock of 50 in the base unit is shown as 5 in the entry's unit. A null
					// ratio stays null.
					przelicznik = grupowaniePoJm / przelicznik;
				}

				var zamowieniaDlaTowaru = zamowienia.Where(stanZamowien => stanZamowien.IdTowaruWSystemiMagazynowym == stanTowaru.IdTowaruWSystemiMagazynowym).ToList();

				// A null or non-positive ratio leaves stock, reservations and orders unconverted.
				if (przelicznik != null && przelicznik.Value > wartoscZero)
				{
					// dokonanie przeliczenia dla stanów i zamówień
					foreach (var stanSkladnika in stanyDlaTowaru)
					{
						// The stock records are changed in place, so the same converted objects
						// are stored on the entry below.
						stanSkladnika.Stan = stanSkladnika.Stan * przelicznik.Value;
						stanSkladnika.StanRezerwacji = stanSkladnika.StanRezerwacji * przelicznik.Value;
					}

					foreach (var stanZamowienia in zamowieniaDlaTowaru)
					{
						stanZamowienia.Zo = stanZamowienia.Zo * przelicznik.Value;
						stanZamowienia.Zd = stanZamowienia.Zd * przelicznik.Value;

						// Per-warehouse reservations on the order state are scaled by the same
						// ratio, keeping them in the same unit as Zo and Zd.
						stanZamowienia.RezerwacjePerMagazyn.ForEach(r => r.Rezerwacja = r.Rezerwacja * przelicznik.Value);
					}
				}

				stanTowaru.StanyNaMagazynach.Clear();
				stanTowaru.StanyNaMagazynach.AddRange(stanyDlaTowaru);
				stanTowaru.RezerwacjeNaMagazynach.Clear();
				// A reservation record is derived from each stock record, so it carries the
				// already converted StanRezerwacji.
				stanTowaru.RezerwacjeNaMagazynach.AddRange(stanyDlaTowaru.Select(s => new RezerwacjaMagazynowaTowaru
				{
					IdMagazynu = s.IdMagazynu,
					IdTowaruWSystemiMagazynowym = s.IdTowaruWSystemiMagazynowym,
					Rezerwacja = s.StanRezerwacji
				}));
				// Cleared first, so calling this twice on the same object does not repeat the
				// reservation entries.
				stanTowaru.PozycjeDokumentowRezerwacji.Clear();
				stanTowaru.PozycjeDokumentowRezerwacji.AddRange(stanyDlaTowaru.Where(s => s.StanRezerwacjiTowaruWAlrizo != null).SelectMany(s => s.StanRezerwacjiTowaruWAlrizo.PozycjeRezerwacji));


				// Totals over all fetched warehouses feed StanCalkowity, while the filtered sums
				// cover only the entry's own warehouse.
				var suma = stanyDlaTowaru.Sum(st => st.Stan);
				var rezerwacje = stanyDlaTowaru.Sum(st => st.StanRezerwacji);
				var stanyNaMagazynie = stanyDlaTowaru.Where(st => st.IdMagazynu == stanTowaru.MagazynTowaru).ToList();
				var stanNaMagazynach = stanyNaMagazynie.Sum(st => st.Stan);
				var rezerwacjeNaMagazynach = stanyNaMagazynie.Sum(rz => rz.StanRezerwacji);

				var ilosczo = zamowieniaDlaTowaru.Sum(zamowien => zamowien.Zo);
				var ilosczd = zamowieniaDlaTowaru.Sum(zamowien => zamowien.Zd);

				stanTowaru.Zo = ilosczo;
				stanTowaru.Zd = ilosczd;
				// Example: warehouse 1 holds 20 with 5 reserved and warehouse 2 holds 10 with
				// none; for an entry on warehouse 1, Stan is 15 and StanCalkowity is 25.
				stanTowaru.Stan = stanNaMagazynach - rezerwacjeNaMagazynach;
				stanTowaru.StanCalkowity = suma - rezerwacje;
				stanTowaru.StanMin = stanTowaru.Towar.StanMin;
				stanTowaru.Jest = stanTowaru.Braki <= 0;
			}
		}

		/// <summary>
		/// Returns the distinct entry warehouses not already in idMagazynow, in first-seen order;
		/// the input list is not changed here.
		/// </summary>
		public static List<int> ZwrocListeBrakujacychMagazynow(List<int> idMagazynow, List<StanSkladnikaRozszerzony> stanyTowarow)
		{
			var distinctIdMagazynow = stanyTowarow.Select(s => s.MagazynTowaru).Distinct();
			var listaWynikowa = new List<int>();
			foreach (var idMagazynu in distinctIdMagazynow)
			{
				if (!idMagazynow.Contains(idMagazynu))
				{
					listaWynikowa.Add(idMagazynu);
				}
			}

			return listaWynikowa;
		}

		/// <summary>
		/// Multiplies ratios along the chain of parent units until the target unit is reached.
		/// Example: A has ratio 2 with parent B, and B has ratio 5 with the target as parent,
		/// giving 2 × 5 = 10. Returns null when the starting unit is not in the list.
		/// </summary>
		private static decimal? WyliczPrzelicznikDlaJednostki(string jednostkaObecna, string jednostkaDocelowa, IList<Jednostka> jednostkiDlaTowaru)
		{
			decimal? wynik = null;
			var jednostkaObecnaObiekt = jednostkiDlaTowaru.FirstOrDefault(jm => jm.Kod == jednostkaObecna);
			if (jednostkaObecnaObiekt != null)
			{
				wynik = jednostkaObecnaObiekt.Przelicznik;
				// The chain stops when the parent symbol is empty or equals the target, so a unit
				// whose parent is the target contributes only its own ratio.
				if (!string.IsNullOrEmpty(jednostkaObecnaObiekt.SymbolJednostkiNadrzednej) && jednostkaObecnaObiekt.SymbolJednostkiNadrzednej != jednostkaDocelowa)
				{
					// A parent missing from the list returns null, and ?? 1 turns that step into a
					// factor of 1 instead of making the whole result null.
					wynik *= WyliczPrzelicznikDlaJednostki(jednostkaObecnaObiekt.SymbolJednostkiNadrzednej, jednostkaDocelowa, jednostkiDlaTowaru) ?? 1;
				}
			}

			return wynik;
		}

		/// <summary>
		/// Document lines are merged per product first, then order component figures overwrite
		/// reservation and issue, and only after that are stock and orders applied. Non-positive
		/// warehouse ids are dropped before PrzeliczStany.
		/// </summary>
		public static IList<StanSkladnikaRozszerzony> WyliczStanyDlaZawartosciDokumentu(List<ZawDok> zawartoscDokumentu, List<int> idMagazynow, XpoZleceniaProdukcyjne zlecenie = null, bool pobierzZamowienia = true)
		{
			var wynik = new List<StanSkladnikaRozszerzony>();

			using (var session = FabrykaSesjiXpo.PobierzNowaSesje())
			{

				var stanSkladnikDlaIdMagazynowego = new Dictionary<int, StanSkladnikaRozszerzony>();
				foreach (var poz in zawartoscDokumentu)
				{
					InicjalizujStanSkladnika(poz, stanSkladnikDlaIdMagazynowego, session);
				}

				if (zlecenie != null)
				{
					UzupelnijStanyDanymiZZlecenia(zlecenie, stanSkladnikDlaIdMagazynowego);
				}

				wynik.AddRange(stanSkladnikDlaIdMagazynowego.Values);

				// A new list is passed, so the warehouses PrzeliczStany appends do not reach the
				// caller's idMagazynow.
				PrzeliczStany(idMagazynow.Where(magId => magId > 0).ToList(), wynik, pobierzZamowienia);
			}

			return wynik;
		}

		/// <summary>
		/// Like WyliczStanyDlaZawartosciDokumentu but starts from products with zero demand. It can
		/// be seeded with earlier results: those same objects are reused and recalculated, and
		/// duplicate ids among them make ToDictionary throw.
		/// </summary>
		public static IList<StanSkladnikaRozszerzony> WyliczStanyDlaTowarow(List<XpoTowView> towary, List<int> idMagazynow, XpoZleceniaProdukcyjne zlecenie = null, List<StanSkladnikaRozszerzony> wyliczoneJuzStany = null, bool pobierzZamowienia = true)
		{
			var wynik = new List<StanSkladnikaRozszerzony>();

			using (var session = FabrykaSesjiXpo.PobierzNowaSesje())
			{
				var stanSkladnikDlaIdMagazynowego = new Dictionary<int, StanSkladnikaRozszerzony>();
				if (wyliczoneJuzStany != null)
				{
					stanSkladnikDlaIdMagazynowego = wyliczoneJuzStany.ToDictionary(t => t.IdTowaruWSystemiMagazynowym, t => t);
				}

				foreach (XpoTowView towar in towary)
				{
					// Zero demand means a new product gets an entry with all quantities 0, and a
					// known one only has its units rebuilt.
					InicjalizujStanSkladnika(towar, 0, stanSkladnikDlaIdMagazynowego, session);
				}

				if (zlecenie != null)
				{
					UzupelnijStanyDanymiZZlecenia(zlecenie, stanSkladnikDlaIdMagazynowego);
				}

				wynik.AddRange(stanSkladnikDlaIdMagazynowego.Values);

				PrzeliczStany(idMagazynow.Where(magId => magId > 0).ToList(), wynik, pobierzZamowienia);
			}

			return wynik;
		}

		/// <summary>
		/// Only components whose product is already in the dictionary are used; components for
		/// other products add nothing.
		/// </summary>
		private static void UzupelnijStanyDanymiZZlecenia(XpoZleceniaProdukcyjne zlecenie, Dictionary<int, StanSkladnikaRozszerzony> stanSkladnikDlaIdMagazynowego)
		{
			if (zlecenie != null)
			{
				foreach (XpoZleceniaSkladniki skl in zlecenie.GetCollSklad())
				{
					if (stanSkladnikDlaIdMagazynowego.ContainsKey(skl.Towar.TowId))
					{
						StanSkladnikaRozszerzony stanSkladnika = stanSkladnikDlaIdMagazynowego[skl.Towar.TowId];
						// Assigns rather than adds, so the component's reservation and issue
						// replace whatever the earlier steps put there; Potrzeby and Ilosc are not
						// changed.
						stanSkladnika.Rezerw = skl.IlRezerw;
						stanSkladnika.Wydano = skl.IlRozchod;
					}
				}
			}
		}

		/// <summary>
		/// The balance warehouse list comes from a comma-separated setting; entries that do not
		/// parse as integers are skipped. The production and main warehouses are then appended if
		/// missing, so they are always included.
		/// </summary>
		public static List<int> PobierzMagazyny()
		{
			int magProdId = Param.GetMagId(RodzajMagazynu.Produkcja);
			int magMagGlId = Param.GetMagId(RodzajMagazynu.Magazyn);

			var listaMagazynow = new List<int>();
			var magazynyBilansu = KonfigAplikacjiGlobalny.PobierzKonfig().ListaMagazynowBilansu.Split(',');
			foreach (string magazyn in magazynyBilansu)
			{
				int idMagazynu = 0;
				if (int.TryParse(magazyn, out idMagazynu))
				{
					listaMagazynow.Add(idMagazynu);
				}
			}

			if (!listaMagazynow.Contains(magProdId))
			{
				listaMagazynow.Add(magProdId);
			}

			if (!listaMagazynow.Contains(magMagGlId))
			{
				listaMagazynow.Add(magMagGlId);
			}

			return listaMagazynow;
		}

		/// <summary>
		/// Moves short quantities of a line to its extra warehouses with free stock and then checks
		/// stock again. PrzeliczonePozycjeDokumentow is the caller's own list, so lines are added
		/// to it, changed and removed in place.
		/// </summary>
		public static WynikWeryfikacjiStanow RozbijBrakiNaDodatkoweMagazyny(List<ZawDokumentu> pozycjeDokumentu, Dictionary<int, StanSkladnikaRozszerzony> wypelnioneStanyTowarow)
		{
			logger.Trace($"RozbijBrakNaDodatkoweMagazyny Start : {string.Concat(pozycjeDokumentu.Select(p => new ZawDok(p).ToString()))}");
			var wynik = new WynikWeryfikacjiStanow();
			wynik.StanPoprawny = false;
			wynik.PrzeliczonePozycjeDokumentow = pozycjeDokumentu;

			// Only products with a positive shortage are handled; lines for other products stay as
			// they are.
			var pozycjeBrakiStany = wypelnioneStanyTowarow.Values.Where(st => st.Braki > 0).ToList();

			// A separate list is looped over, so lines appended to the result during the loop are
			// not visited again.
			var pozycjeZBrakami = pozycjeDokumentu.Where(p => pozycjeBrakiStany.Exists(st => st.TowarId == p.TowId)).ToList();
			// Remaining shortage per product, shared by all lines of that product, so a second
			// line only covers what the first one left.
			var pozostaleBraki = new Dictionary<int, decimal>();
			foreach (var pozycjaZBrakiem in pozycjeZBrakami)
			{
				int obecnyMagazynId = pozycjaZBrakiem.IdMagazynu;
				// Lines without extra warehouses are left unchanged even when they are short.
				if (pozycjaZBrakiem.DodatkoweMagazyny != null && pozycjaZBrakiem.DodatkoweMagazyny.Count() > 0)
				{
					// usunięcie wartości obecnego magazynu z listy do sprawdzenia, gdyż tam jest za mało

					var dodatkoweMagazyny = pozycjaZBrakiem.DodatkoweMagazyny.Where(m => m != obecnyMagazynId).ToList().ToList();
					var stan = pozycjeBrakiStany.Where(p => p.TowarId == pozycjaZBrakiem.TowId).ToList().FirstOrDefault();

					logger.Trace($"Stan : {stan}");
					if (stan != null)
					{
						if (!pozostaleBraki.ContainsKey(pozycjaZBrakiem.TowId))
						{
							// Set only on the first line of the product; later lines read the
							// amount already reduced.
							pozostaleBraki[pozycjaZBrakiem.TowId] = stan.Braki;
						}
						// A line cannot give away more than its own quantity. Example: shortage 8
						// on a line of 10 gives 8 to cover.
						var ilOstatecznyBrakPozycji = Math.Min(pozostaleBraki[pozycjaZBrakiem.TowId], pozycjaZBrakiem.Ilosc);
						// Only extra warehouses with free stock are tried, in the order the stock
						// records are stored.
						var stanyNaDodatkowychMagazynach = stan.StanyNaMagazynach.Where(sm => dodatkoweMagazyny.Contains(sm.IdMagazynu) && sm.IloscWolna > 0);

						foreach (var stanNaMagazynie in stanyNaDodatkowychMagazynach)
						{
							// obliczenie ilości którą można wziąć z tego magazynu
							var iloscDostepnaNaMagazynie = Math.Min(ilOstatecznyBrakPozycji, stanNaMagazynie.IloscWolna);
							if (iloscDostepnaNaMagazynie > 0)
							{
								// dodanie dodatkowej pozycji zawdok z przeliczoną ilością i magazynem i usunięcie rezerwacji
								var nowaPozycja = new ZawDokumentu(pozycjaZBrakiem);
								// The new line starts with no reservation; the reservation stays
								// on the original line.
								nowaPozycja.Rezerwacja = 0;
								nowaPozycja.IdMagazynu = stanNaMagazynie.IdMagazynu;
								nowaPozycja.Ilosc = iloscDostepnaNaMagazynie;
								wynik.PrzeliczonePozycjeDokumentow.Add(nowaPozycja);
								pozycjaZBrakiem.Ilosc -= iloscDostepnaNaMagazynie;
								pozostaleBraki[pozycjaZBrakiem.TowId] -= iloscDostepnaNaMagazynie;

								ilOstatecznyBrakPozycji = ilOstatecznyBrakPozycji - iloscDostepnaNaMagazynie;
							}

							if (ilOstatecznyBrakPozycji <= 0)
							{
								// braki zostały zbicie więc można przerwać iterację
								break;
							}
						}

						// usunięcie pozycji które mają 0
						if (pozycjaZBrakiem.Ilosc == 0)
						{
							// A line fully moved to other warehouses is removed, so no
							// zero-quantity line is left in the result.
							wynik.PrzeliczonePozycjeDokumentow.Remove(pozycjaZBrakiem);
						}
					}
				}
			}

			// sprawdzamy stan 
			var stany = new Dictionary<int, Alrizo.Baza.Modele.Towary.StanSkladnikaRozszerzony>();
			// The check runs on the rewritten lines and fills a new dictionary, so the returned
			// states match the split lines, not the input states.
			wynik.StanPoprawny = Bilansowanie.CheckStan(wynik.PrzeliczonePozycjeDokumentow.Select(z => new ZawDok(z)).ToArray(), stany);
			wynik.WypelnioneStanyTowarow = stany.Values.ToList();

			logger.Trace($"RozbijBrakNaDodatkoweMagazyny Koniec : {string.Concat(wynik.PrzeliczonePozycjeDokumentow.Select(p => new ZawDok(p).ToString()))}");

			return wynik;
		}

		/// <summary>
		/// Weryfikuje stan pozycji zlecenia i zwraca wyniki weryfikacji
		/// </summary>
		public static WynikWeryfikacjiStanow SprawdzStan(XpoZleceniaProdukcyjne zlecenieProdukcyjne, ZawDok[] listaPozycji, bool czyZwalniacRezerwacjeInnychZlecen, bool czyWyswietlacKomunikaty = false)
		{
			// Checks the order's lines. On failure, and only when allowed, stock reserved for
			// other orders is released for the shortages and the check is repeated. The second
			// check runs against a new Bilansowanie, whose states are the ones returned.
			var stanArkusza = new Bilansowanie(zlecenieProdukcyjne.Zlecenie);
			var stanPoprawny = zlecenieProdukcyjne.Check(czyWyswietlacKomunikaty, listaPozycji, stanArkusza);

			var session = zlecenieProdukcyjne.Session;

			if (!stanPoprawny && czyZwalniacRezerwacjeInnychZlecen)
			{
				// The shortages come from the first check, so only products that were short get
				// reservations released.
				var braki = stanArkusza.WypelnioneStanyTowarow.Values.Where(stan => stan.Braki > 0).ToList();
				UzupelnijRezerwacjamiZInncyhZlecen(zlecenieProdukcyjne, braki);

				// wyliczenie stanu gdy z użyciem wszystkich rezerwacji oprócz duplikujących KPZ
				stanArkusza = new Bilansowanie(zlecenieProdukcyjne.Zlecenie);
				stanPoprawny = zlecenieProdukcyjne.Check(czyWyswietlacKomunikaty, listaPozycji, stanArkusza);
			}

			var wynik = new WynikWeryfikacjiStanow
			{
				StanPoprawny = stanPoprawny,
				WypelnioneStanyTowarow = stanArkusza.WypelnioneStanyTowarow.Values.ToList()
			};
			return wynik;
		}

		/// <summary>
		/// Starts as correct with the lines unchanged. Only for an order not issued by hand are the
		/// lines updated from the recipe, and stock is checked only when both the setting and
		/// RaportySerwis allow it.
		/// </summary>
		public static WynikWeryfikacjiStanow SprawdzStanRaporty(List<ZawDokumentu> zawartoscDokumentuRW, XpoZleceniaProdukcyjne zlecenieProdukcyjne, TypyZakonczenia jakKonczyc)
		{
			var wynik = new WynikWeryfikacjiStanow();
			wynik.PrzeliczonePozycjeDokumentow = zawartoscDokumentuRW;
			wynik.StanPoprawny = true;

			logger.Trace("Start - sprawdzanie stanu");
			if (zlecenieProdukcyjne != null && !zlecenieProdukcyjne.WykorzystanoRozchodRecznySurowcow)
			{
				// aktualizacja na podstawie receptury
				ZleceniaProdukcyjneSerwis.AktualizujDaneZawartosciDokumentuNAPodstawieSkladnikowZlecenia(zlecenieProdukcyjne, zawartoscDokumentuRW);

				var stan = new Dictionary<int, Alrizo.Baza.Modele.Towary.StanSkladnikaRozszerzony>();
				// Stays empty when the stock check below does not run; otherwise it is filled
				// after the check.
				wynik.WypelnioneStanyTowarow = stan.Values.ToList();

				// When the check is disabled, the result stays correct with empty states even
				// though the lines were updated.
				if (KonfigAplikacjiGlobalny.PobierzKonfig().CzySprawdzacStanyPrzyRw && RaportySerwis.CzySprawdzacStanyDlaRW(jakKonczyc, zlecenieProdukcyjne))
				{
					if (!Bilansowanie.CheckStan(
						zawartoscDokumentuRW.Select(zaw => new ZawDok(zaw)).ToArray(), stan))
					{
						wynik.StanPoprawny = false;
						wynik.WypelnioneStanyTowarow = stan.Values.ToList();

						// GŁÓWNY STAN NIE JEST WYSTARCZAJĄCY SPRAWDZAMY JESZCZE CZY ILOŚĆ BRAKU JEST WYSTARCZAJĄCA PO PODZIALE NA MAGAZYNY
						if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyUmozliwiacPobieranieStanowZDodatkowychMagazynow)
						{
							// The whole result is replaced by the split result, whose StanPoprawny
							// comes from checking the rewritten lines again.
							wynik = RozbijBrakiNaDodatkoweMagazyny(zawartoscDokumentuRW, stan);
						}
					}
					else
					{
						wynik.WypelnioneStanyTowarow = stan.Values.ToList();
					}
				}
			}
			logger.Trace("Koniec - sprawdzanie stanu");

			return wynik;
		}

		/// <summary>
		/// For each shortage, takes quantity from positions of other documents for the product
		/// until it is covered. Each position gives the smaller of the remaining shortage and its
		/// own quantity. Example: shortage 7 and positions of 4 and 5 reduce them by 4 and 3, then
		/// stop.
		/// </summary>
		public static void UzupelnijRezerwacjamiZInncyhZlecen(XpoZleceniaProdukcyjne zlecenieProdukcyjne, List<StanSkladnikaRozszerzony> braki)
		{
			using (var session = FabrykaSesjiXpo.PobierzNowaSesje())
			{
				foreach (var stanSkladnikaRozszerzony in braki)
				{
					// Only positions with a positive quantity on documents with Zrodlo 3 or 4 are
					// considered.
					var pozycje =
						session.Query<PozycjaDokumentu>()
							.Where(
								pozycja =>
									pozycja.Towar.TowId == stanSkladnikaRozszerzony.IdTowaruWSystemiMagazynowym && pozycja.Ilosc > 0 &&
									pozycja.Dokument != null &&
									((int)pozycja.Dokument.Zrodlo == 4 || (int)pozycja.Dokument.Zrodlo == 3));

					// Positions on the current order's own documents are excluded, so it never
					// takes from itself.
					if (zlecenieProdukcyjne != null)
					{
						pozycje = pozycje.Where(pozycja => pozycja.Dokument.ZlecProd != zlecenieProdukcyjne);
					}

					decimal ilBraku = stanSkladnikaRozszerzony.Braki;

					foreach (PozycjaDokumentu pozycjaDokumentu in pozycje)
					{
						var xpoDokumenty = pozycjaDokumentu.Dokument;

						// do rezerwacji upróbuj sporządzić tyle ile ma, ale tyle ile minimalnie potrzebuje
						decimal ilDoRezerwacji = ilBraku;
						if (ilDoRezerwacji > pozycjaDokumentu.Ilosc)
						{
							ilDoRezerwacji = pozycjaDokumentu.Ilosc;
						}

						// The shortage is reduced before the matching line is looked up, so the
						// amount counts as covered even when no line is found below.
						ilBraku -= ilDoRezerwacji;

						// pobierz pozycje dokumentu
						ZawDok[] zaw;
						// The whole document is read back, so it can be written again with the
						// other lines unchanged.
						Db.Mag.KonkretnyMagazyn.GetDokZaw(xpoDokumenty.DokId, xpoDokumenty.Numer, out zaw);
						var pozycjeDokumentu = zaw.ToList().Select(z => new ZawDokumentu(z)).ToList();

						// Lines are matched by IdPozycji; when none matches, the document is not
						// changed.
						var pozycjaWDokumencieDoRezerwacji = pozycjeDokumentu.FirstOrDefault(z => z.IdPozycji == pozycjaDokumentu.IdPozycji);

						if (pozycjaWDokumencieDoRezerwacji != null)
						{
							string typ = Param.GetMainTypDokumentu(TypDokumentu.Zamowienie);
							int numer = xpoDokumenty.DokId;
							string numerDokumentu = xpoDokumenty.Numer;
							int idMagazynu = xpoDokumenty.IdMagazynu.Value;
							decimal idDokumentuPracy;

							// odjęcie ilości z pozycji
							pozycjaWDokumencieDoRezerwacji.Ilosc -= ilDoRezerwacji;

							zaw = pozycjeDokumentu.Select(z => new ZawDok(z)).ToArray();

							// The document is written back with its existing number under the main
							// order type; NadpiszIloscDlaIstniejacych makes the reduced quantity
							// replace the stored one.
							DokumentySerwis.SetZam(
								typ,
								ref numer,
								ref numerDokumentu,
								"REZERWACJA",
								idMagazynu,
								ref zaw,
								string.Empty,
								out idDokumentuPracy,
								false,
								false,
								argEpilog: null, argCzyBlokStan: false,
								sposobAktualizacjiPozycji: SposobAktualizacjiZamowienia.NadpiszIloscDlaIstniejacych);
							// Called after SetZam so the document record reflects the rewritten
							// lines.
							DokumentySerwis.AktualizujDokument(xpoDokumenty);
						}

						if (ilBraku <= 0)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs a plain stock check on the lines, with no order context and no release of other
		/// reservations.
		/// </summary>
		public static WynikWeryfikacjiStanow SprawdzStan(ZawDok[] listaPozycji, bool czyWyswietlacKomunikaty = false)
		{
			var stan = new Dictionary<int, Alrizo.Baza.Modele.Towary.StanSkladnikaRozszerzony>();
			var stanPoprawny = Bilansowanie.CheckStan(listaPozycji, stan);

			var wynik = new WynikWeryfikacjiStanow
			{
				StanPoprawny = stanPoprawny,
				WypelnioneStanyTowarow = stan.Values.ToList()
			};
			return wynik;
		}

		#endregion

		#region Zamówienia
		/// <summary>
		/// Returns one StanZamowien for each requested product id, including products with no
		/// orders, whose Zo and Zd stay at their defaults. Each carries its reservations per
		/// warehouse.
		/// </summary>
		public static List<StanZamowien> PobierzStanyZamowienDlaSkladnikow(List<int> idMagazynoweSkladnikow, List<int> idMagazynow, bool uwzgledniajRezerwacjePonadStan = false)
		{
			var dokDocelowy = Param.GetMainTypDokumentu(TypDokumentu.Reserve);
			var dokZlecenie = Param.GetMainTypDokumentu(TypDokumentu.Zamowienie);
			var stanyZamowien = pobierzStanyZamowienZMagazynu(dokDocelowy, dokZlecenie, idMagazynoweSkladnikow, idMagazynow);
			var rezerwacje = pobierzRezerwacjeTowarowZMozarta(idMagazynoweSkladnikow, idMagazynow, uwzgledniajRezerwacjePonadStan);

			var stany = idMagazynoweSkladnikow.Select(id => new StanZamowien { IdTowaruWSystemiMagazynowym = id }).ToList();
			foreach (var stanZamowienia in stany)
			{
				// aktualizuj zamówienia
				var stanPoPobraniu = stanyZamowien.FirstOrDefault(s => s.IdTowaruWSystemiMagazynowym == stanZamowienia.IdTowaruWSystemiMagazynowym);
				if (stanPoPobraniu != null)
				{
					stanZamowienia.Zd = stanPoPobraniu.Zd;
					stanZamowienia.Zo = stanPoPobraniu.Zo;
				}

				// Reservation groups are per product and warehouse, so each product gets one entry
				// for each warehouse that has reservations.
				stanZamowienia.RezerwacjePerMagazyn = rezerwacje.Where(r => r.IdTowaruWSystemiMagazynowym == stanZamowienia.IdTowaruWSystemiMagazynowym).Select(r => new RezerwacjaMagazynowaTowaru
				{
					IdTowaruWSystemiMagazynowym = r.IdTowaruWSystemiMagazynowym,
					IdMagazynu = r.IdMagazynu,
					Rezerwacja = r.StanRezerwacji
				}).ToList();
			}

			return stany;
		}

		/// <summary>
		/// Sums open quantities per product over current orders of two document types, optionally
		/// limited to the given warehouses. An empty or null warehouse list means no filter.
		/// </summary>
		private static List<StanZamowien> pobierzStanyZamowienZMagazynu(string argTypZd, string argTypZk, List<int> idMagazynoweSkladnikow, List<int> idMagazynow = null)
		{
			logger.Trace("START - Pobieranie stanów zamówień");
			var datasetMagazyn = Db.Mag.KonkretnyMagazyn.PobierzZamowienia(argTypZd, argTypZk, TypZamowienia.Wszystkie, StatusZamowienia.Aktualne, true, null, null, idMagazynoweSkladnikow.ToArray(), false);

			var wynik = datasetMagazyn.ZamowieniaPozycje.Select().OfType<DatasetMagazyn.ZamowieniaPozycjeRow>().ToList();  //pobrałem wszystkie i je przetwarzam dalej
			var stany = new Dictionary<int, StanZamowien>();

			//Pobranie zamówień realizowanych częściowo ZLECENIEM: Zlecenie są zamównieniem a magazyn pobiera towary dla zamówienia w odniesieniu do zlecenia
			var realizacjeZamowienZleceniami = ZamowieniaSerwis.PobierzRealizacjeZamowienZleceniami(idMagazynoweSkladnikow);

			// A product gets an entry even when its row matches neither type, so it appears in the
			// result with zero totals.
			foreach (var row in wynik)
			{
				if (idMagazynow != null && idMagazynow.Count > 0)
				{
					// jeżeli została podana lista magazynów należy sprawdzić czy magazyn zamówienia należy do listy
					int magazynZamowienia = row.ZamowieniaRow.MagazynId;
					if (!idMagazynow.Contains(magazynZamowienia))
					{
						continue;
					}
				}

				var idTowaru = row.IdTowaru;
				StanZamowien stanZamowien = null;

				if (stany.ContainsKey(idTowaru))
				{
					stanZamowien = stany[idTowaru];
				}
				else
				{
					stanZamowien = new StanZamowien();
					stanZamowien.IdTowaruWSystemiMagazynowym = idTowaru;
					stany.Add(idTowaru, stanZamowien);
				}

				// Types are compared after trimming, so padded type codes still match.
				if (row.Typ.Trim() == argTypZk.Trim()) //Zlecenia
				{
					// Quantities already covered by production orders are subtracted and the
					// result is floored at 0. Example: ordered 10 and covered 4 adds 6; covered 12
					// adds 0.
					decimal realizacjaZleceniamPozycji = realizacjeZamowienZleceniami.Where(rz => rz.IdPozycjiZamowienia == row.ID).Sum(rz => rz.IloscZlecona);
					stanZamowien.Zo += Math.Max(row.IloscTowaru - realizacjaZleceniamPozycji, 0);
				}
				else
				{
					// The other document type adds its full quantity to Zd, with nothing
					// subtracted.
					if (row.Typ.Trim() == argTypZd.Trim())  //Rezerwacja
					{
						stanZamowien.Zd += row.IloscTowaru;
					}
				}
			}
			logger.Trace("KONIEC - Pobieranie stanów zamówień");
			return new List<StanZamowien>(stany.Values);
		}

		/// <summary>
		/// Reads document positions with a positive quantity for the given products and warehouses
		/// and groups them per product and warehouse. Typ 3 always counts, and Typ 7 counts too
		/// when the flag is set. Positions whose document has no warehouse are left out.
		/// </summary>
		private static List<StanRezerwacjiTowaru> pobierzRezerwacjeTowarowZMozarta(List<int> idMagazynoweSkladnikow, List<int> idMagazynow, bool uwzgledniajRezerwacjePonadStan)
		{
			using (var session = FabrykaSesjiXpo.PobierzNowaSesje())
			{
				// ToList loads the matching positions while the session is still open; the
				// grouping below works on them in memory.
				var pozycjeMagazynowe =
					session.Query<PozycjaDokumentu>()
						.Where(
							p => p.Dokument != null &&
								(uwzgledniajRezerwacjePonadStan ? (int)p.Dokument.Typ == 3 || (int)p.Dokument.Typ == 7 : (int)p.Dokument.Typ == 3) &&
								idMagazynoweSkladnikow.Contains(p.Towar.TowId) &&
								p.Ilosc > 0 &&
								p.Dokument.IdMagazynu.HasValue &&
								idMagazynow.Contains(p.Dokument.IdMagazynu.Value)
						).ToList();

				var wynik = pozycjeMagazynowe.GroupBy(p => new { IdTowaru = p.Towar.TowId, IdMagazynu = p.Dokument.IdMagazynu.Value })
					.Select(p => new StanRezerwacjiTowaru()
					{
						IdTowaruWSystemiMagazynowym = p.Key.IdTowaru,
						IdMagazynu = p.Key.IdMagazynu,
						PozycjeRezerwacji = p.Select(pozycja =>
						{
							var pozycjaOut = new PozycjaDokumentuRezerwacji();

							// Each reservation line keeps its document, position and order number,
							// so a caller can trace where the reserved quantity sits.
							pozycjaOut.IdMagazynu = pozycja.Dokument.IdMagazynu ?? 0;
							pozycjaOut.IdDokumentuMagazynowego = pozycja.Dokument.DokId;
							pozycjaOut.IdPozycjiDokumentuMagazynowego = pozycja.IdPozycji;
							pozycjaOut.IdDokumentuAlrizo = pozycja.Dokument.Oid;
							pozycjaOut.NumerDokumentu = pozycja.Dokument.Numer;
							// Lines without a production order get an empty order number instead
							// of null.
							pozycjaOut.NumerZlecenia = pozycja.Dokument.ZlecProd != null ? pozycja.Dokument.ZlecProd.PelnyNumer : string.Empty;
							pozycjaOut.IloscPozycji = pozycja.Ilosc;

							return pozycjaOut;
						}).ToList()
					}).ToList();

				return wynik;
			}
		}

		/// <summary>
		/// Passes straight to the stock lookup of Db.Mag with arrays built from the lists.
		/// </summary>
		public static IList<StanMagazynowyTowaru> PobierzStanyDlaTowarowIMagazynow(List<int> idTowarow, List<int> idMagazynow)
		{
			var stanyNaMagazynach = Db.Mag.PobierzStanyMagazynoweDlaTowarow(idMagazynow.ToArray(), idTowarow.ToArray());

			return stanyNaMagazynach;
		}

		/// <summary>
		/// Pairs each stock record with its reservation group for the same product and warehouse.
		/// The pair gets null when there is none, and reservations on warehouses without a stock
		/// record are not included.
		/// </summary>
		public static IList<Alrizo.Baza.Modele.Towary.StanMagazynowyPlusRezerwacjeTowaru> PobierzStanyPlusRezerwacjeDlaTowarowIMagazynow(List<int> idTowarow, List<int> idMagazynow, bool uwzgledniajRezerwacjePonadStan)
		{
			var stanyMagazynowe = PobierzStanyDlaTowarowIMagazynow(idTowarow, idMagazynow);
			var pobierzRezerwacje = pobierzRezerwacjeTowarowZMozarta(idTowarow, idMagazynow, uwzgledniajRezerwacjePonadStan);

			var stany = stanyMagazynowe.Select(s =>
			{
				var rezerwacje = pobierzRezerwacje.FirstOrDefault(r => r.IdTowaruWSystemiMagazynowym == s.IdTowaruWSystemiMagazynowym && r.IdMagazynu == s.IdMagazynu);
				return new StanMagazynowyPlusRezerwacjeTowaru(s, rezerwacje);
			}).ToList();

			return stany;
		}
		#endregion
	}
}
