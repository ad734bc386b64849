using DevExpress.Xpo;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.SerializacjaHarmonogramu;
using Alrizo.Dodatki.Harmonogramowanie.Logika;
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using Alrizo.Dodatki.Harmonogramowanie.Modele.Alrizo.Operacje;
using Alrizo.Dodatki.Harmonogramowanie.Modele.Alrizo.Zasoby;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Logika.Alrizo
{
    /// <summary>
    /// Writes schedule operations to a saved schedule and reads them back. Operations of production
    /// orders (OperacjaDlaZlecenia) and whole production orders (Zlecenie) are saved; other kinds
    /// (variant simulations) have no order behind them and are not written.
    /// </summary>
    public class HarmonogramSerializacjaSerwis
    {
        /// <summary>
        /// Writes one operation with its assignments. Its links in the chain are set to the
        /// operations already written (pary): those preceding it point to it, and it points to
        /// its next operation when that one is written already. Returns null for a kind that is
        /// not saved.
        /// </summary>
        public static SerializacjaOperacjiHarmonogramu SerializujOperacje(IOperacja operacja, Session sesja,
            SerializacjaHarmonogramu harmonogram, Dictionary<IOperacja, SerializacjaOperacjiHarmonogramu> pary)
        {
            SerializacjaOperacjiHarmonogramu zapis;
            if (operacja is OperacjaDlaZlecenia)
            {
                var operacjaZlecenia = (OperacjaDlaZlecenia)operacja;
                zapis = new SerializacjaOperacjiZlecenieOperacja(sesja)
                {
                    Operacja = operacjaZlecenia.Operacja,
                    IloscRodzica = operacjaZlecenia.IloscRodzica
                };
            }
            else if (operacja is Zlecenie)
            {
                zapis = new SerializacjaOperacjiZlecenieTowar(sesja)
                {
                    ZlecenieProdukcyjne = ((Zlecenie)operacja).ZlecenieProdukcyjne
                };
            }
            else
            {
                return null;
            }

            zapis.IdOperacji = operacja.IdOperacji;
            zapis.Nazwa = operacja.Nazwa;
            zapis.Opis = operacja.Opis;
            zapis.NazwaGrupujaca = operacja.NazwaGrupujaca;
            zapis.PriorytetOperacji = operacja.PriorytetOperacji;
            zapis.LabelId = operacja.LabelId;
            zapis.StatusId = operacja.StatusId;
            zapis.PercentageComplete = operacja.PercentageComplete;
            zapis.PlanowanaDataStartu = operacja.PlanowanaDataStartu;
            zapis.PlanowanaDataZakonczenia = operacja.PlanowanaDataZakonczenia;
            zapis.PlanowanaIloscOperacji = operacja.PlanowanaIloscOperacji;
            zapis.PozostalaIloscOperacji = operacja.PozostalaIloscOperacji;
            zapis.CzasPrzygotowawczoZakonczeniowy = operacja.CzasPrzygotowawczoZakonczeniowy;
            zapis.CzasWykonaniaPojedynczejOperacji = operacja.CzasWykonaniaPojedynczejOperacji;
            zapis.Harmonogram = harmonogram;
            harmonogram.Operacje.Add(zapis);

            foreach (var przypisania in operacja.PrzypisaniaDoZasobu.Values)
            {
                foreach (var przypisanie in przypisania.Where(p => p.Zasob != null))
                {
                    var zapisPrzypisania = new SerializacjaPrzypisaniaOperacji(sesja)
                    {
                        IdZasobu = przypisanie.Zasob.IdZasobu,
                        Poczatek = przypisanie.Poczatek,
                        Koniec = przypisanie.Koniec,
                        Ilosc = przypisanie.IloscRealizowanaPrzypisaniem
                    };
                    zapis.Przypisania.Add(zapisPrzypisania);
                }
            }

            foreach (var poprzednia in operacja.PoprzedzajaceOperacje)
            {
                SerializacjaOperacjiHarmonogramu zapisPoprzedniej;
                if (pary.TryGetValue(poprzednia, out zapisPoprzedniej) && zapisPoprzedniej != null)
                {
                    zapisPoprzedniej.NastepnaOperacja = zapis;
                    zapisPoprzedniej.Save();
                }
            }
            SerializacjaOperacjiHarmonogramu zapisNastepnej;
            if (operacja.NastepnaOperacja != null && pary.TryGetValue(operacja.NastepnaOperacja, out zapisNastepnej) && zapisNastepnej != null)
                zapis.NastepnaOperacja = zapisNastepnej;

            zapis.Save();
            return zapis;
        }

        /// <summary>
        /// Rebuilds a saved operation and, along NastepnaOperacja, the ones after it, adding each to
        /// listaOperacji under its saved id. Its saved assignments go back onto the resources (the
        /// machines given) and into the schedule's old assignments. An operation already rebuilt
        /// is returned as it is.
        /// </summary>
        public static IOperacja DeserializujOperacje(SerializacjaOperacjiHarmonogramu zapis, Harmonogram harmonogram,
            Dictionary<int, IOperacja> listaOperacji, List<MaszynaZasob> maszyny)
        {
            IOperacja operacja;
            if (listaOperacji.TryGetValue(zapis.IdOperacji, out operacja))
                return operacja;

            if (zapis is SerializacjaOperacjiZlecenieOperacja)
            {
                var zapisOperacji = (SerializacjaOperacjiZlecenieOperacja)zapis;
                if (zapisOperacji.Operacja == null)
                    return null;
                operacja = new OperacjaDlaZlecenia(zapisOperacji.Operacja, null, maszyny, zapisOperacji.IloscRodzica);
            }
            else if (zapis is SerializacjaOperacjiZlecenieTowar)
            {
                var zapisZlecenia = (SerializacjaOperacjiZlecenieTowar)zapis;
                if (zapisZlecenia.ZlecenieProdukcyjne == null)
                    return null;
                operacja = new Zlecenie(zapisZlecenia.ZlecenieProdukcyjne, null, maszyny);
            }
            else
            {
                return null;
            }

            operacja.IdOperacji = zapis.IdOperacji;
            if (harmonogram.LastIdOperacji < zapis.IdOperacji)
                harmonogram.LastIdOperacji = zapis.IdOperacji;
            operacja.Nazwa = zapis.Nazwa;
            operacja.Opis = zapis.Opis;
            operacja.NazwaGrupujaca = zapis.NazwaGrupujaca;
            operacja.PriorytetOperacji = zapis.PriorytetOperacji;
            operacja.LabelId = zapis.LabelId;
            operacja.StatusId = zapis.StatusId;
            operacja.PercentageComplete = zapis.PercentageComplete;
            operacja.PlanowanaDataStartu = zapis.PlanowanaDataStartu;
            operacja.PlanowanaDataZakonczenia = zapis.PlanowanaDataZakonczenia;
            operacja.PlanowanaIloscOperacji = zapis.PlanowanaIloscOperacji;
            operacja.PozostalaIloscOperacji = zapis.PozostalaIloscOperacji;
            operacja.CzasPrzygotowawczoZakonczeniowy = zapis.CzasPrzygotowawczoZakonczeniowy;
            operacja.CzasWykonaniaPojedynczejOperacji = zapis.CzasWykonaniaPojedynczejOperacji;
            listaOperacji.Add(operacja.IdOperacji, operacja);

            foreach (var zapisPrzypisania in zapis.Przypisania.OrderBy(p => p.Poczatek))
            {
                var zasob = maszyny.FirstOrDefault(m => m.IdZasobu == zapisPrzypisania.IdZasobu);
                if (zasob == null)
                    continue;
                var przypisanie = new PrzypisanieOperacjiDoZasobu
                {
                    IdPrzypisania = harmonogram.PobierzNastepneIdPrzypisaniaOperacji(),
                    Poczatek = zapisPrzypisania.Poczatek,
                    Koniec = zapisPrzypisania.Koniec,
                    IloscRealizowanaPrzypisaniem = zapisPrzypisania.Ilosc,
                    Zasob = zasob,
                    Operacja = operacja
                };
                ZasobySerwis.WstawPrzypisanieNaZasob(przypisanie, zasob, harmonogram);
                if (!operacja.PrzypisaniaDoZasobu.ContainsKey(przypisanie.Poczatek))
                    operacja.PrzypisaniaDoZasobu.Add(przypisanie.Poczatek, new List<PrzypisanieOperacjiDoZasobu>());
                operacja.PrzypisaniaDoZasobu[przypisanie.Poczatek].Add(przypisanie);
                if (operacja.OstatniePrzypisanie != null)
                {
                    operacja.OstatniePrzypisanie.NastepnePrzypisanie = przypisanie;
                    przypisanie.PoprzedzajacePrzypisania.Add(operacja.OstatniePrzypisanie);
                }
                operacja.OstatniePrzypisanie = przypisanie;
                if (operacja.PierwszePrzypisanie == null)
                    operacja.PierwszePrzypisanie = przypisanie;
                harmonogram.StarePrzypisaniaOperacjiDoZasobow.Add(przypisanie);
            }

            if (zapis.NastepnaOperacja != null)
                operacja.NastepnaOperacja = DeserializujOperacje(zapis.NastepnaOperacja, harmonogram, listaOperacji, maszyny);

            return operacja;
        }

        /// <summary>
        /// Links a rebuilt operation with the rebuilt operations that precede it in the saved
        /// schedule (both ways). Operations that were not rebuilt are skipped.
        /// </summary>
        public static void UstawPoprzedzajaceOperacje(SerializacjaOperacjiHarmonogramu zapis, Dictionary<int, IOperacja> listaOperacji)
        {
            IOperacja operacja;
            if (!listaOperacji.TryGetValue(zapis.IdOperacji, out operacja))
                return;
            foreach (var zapisPoprzedniej in zapis.PoprzedzajaceOperacje)
            {
                IOperacja poprzednia;
                if (listaOperacji.TryGetValue(zapisPoprzedniej.IdOperacji, out poprzednia))
                {
                    if (!operacja.PoprzedzajaceOperacje.Contains(poprzednia))
                        operacja.PoprzedzajaceOperacje.Add(poprzednia);
                    poprzednia.NastepnaOperacja = operacja;
                }
            }
        }
    }
}
