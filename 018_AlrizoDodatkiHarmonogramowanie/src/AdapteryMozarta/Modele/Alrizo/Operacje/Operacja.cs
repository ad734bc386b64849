/*
 * Holds one schedule operation: its planned dates, quantities and times, the link to its
 * successor, its predecessors, the machines it may run on and its resource assignments. The
 * assignments are grouped in a date-keyed sorted dictionary. The computed start and end are not
 * stored but derived on every read from those assignments. An operation is built empty, copied
 * member by member from another IOperacja, or created from a machine list. In the last case it can
 * be hooked in front of a given successor, which sets both sides of the link.
 */
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using Alrizo.Baza.Tabele;
using Alrizo.Types.Modele.Kalendarze;

namespace Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.Operacje
{
    public class Operacja : Harmonogramowanie.Modele.IOperacja
    {
        private decimal iloscRodzica;
        private string nazwa;
        private string opis;
        private int _labelId;
        private int _statusId;
        private int _percentageComplete;
        private PrzypisanieOperacjiDoZasobu _pierwszePrzypisanie;
        private PrzypisanieOperacjiDoZasobu _ostatniePrzypisanie;
        private Harmonogramowanie.Modele.IOperacja _nastepnaOperacja;
        private DateTime? _wyliczonaDataZakonczenia;
        private DateTime? _wyliczonaDataStartu;
        private DateTime? _planowanaDataStartu;
        private decimal _planowanaIloscOperacji;
        private decimal _pozostalaIloscOperacji;
        private TimeSpan _czasPrzygotowawczoZakonczeniowy;
        private TimeSpan _czasWykonaniaPojedynczejOperacji;
        private DateTime? _planowanaDataZakonczenia;

        /// <summary>
        /// Starts as an empty list so the private constructor can add machines to it directly.
        /// </summary>
        private IList<Harmonogramowanie.Modele.IZasob> dostepneMaszyn = new List<Harmonogramowanie.Modele.IZasob>();

        private IList<Harmonogramowanie.Modele.IOperacja> _poprzedzajaceOperacje = new List<Harmonogramowanie.Modele.IOperacja>();

        /// <summary>
        /// Groups the assignments under a DateTime key. The date getters below scan every list and
        /// do not rely on the key order.
        /// </summary>
        private SortedDictionary<DateTime, List<PrzypisanieOperacjiDoZasobu>> _przypisaniaDoZasobu =
            new SortedDictionary<DateTime, List<PrzypisanieOperacjiDoZasobu>>();

        public Operacja()
        {

        }
        /// <summary>
        /// Copies by plain assignment, so no collections are built here. The copy holds whatever
        /// list and dictionary instances the source's getters return. The WyliczonaData setters
        /// fill fields this class's getters never read, so the copy's computed dates come from
        /// PrzypisaniaDoZasobu. IloscRodzica is not copied and stays 0.
        /// </summary>
        public Operacja(Harmonogramowanie.Modele.IOperacja operacja)
        {
            BledyHarmonogramowaniaOperacji = operacja.BledyHarmonogramowaniaOperacji;
            CzasPrzygotowawczoZakonczeniowy = operacja.CzasPrzygotowawczoZakonczeniowy;
            CzasWykonaniaPojedynczejOperacji = operacja.CzasWykonaniaPojedynczejOperacji;
            DostepneMaszyn = operacja.DostepneMaszyn;
            IdOperacji = operacja.IdOperacji;
            LabelId = operacja.LabelId;
            NastepnaOperacja = operacja.NastepnaOperacja;
            Nazwa = operacja.Nazwa;
            NazwaGrupujaca = operacja.NazwaGrupujaca;
            Opis = operacja.Opis;
            OpisBledowHarmonogramowania = operacja.OpisBledowHarmonogramowania;
            OstatniePrzypisanie = operacja.OstatniePrzypisanie;
            PercentageComplete = operacja.PercentageComplete;
            PierwszePrzypisanie = operacja.PierwszePrzypisanie;
            PlanowanaDataStartu = operacja.PlanowanaDataStartu;
            PlanowanaDataZakonczenia = operacja.PlanowanaDataZakonczenia;
            PlanowanaIloscOperacji = operacja.PlanowanaIloscOperacji;
            PoprzedzajaceOperacje = operacja.PoprzedzajaceOperacje;
            PozostalaIloscOperacji = operacja.PozostalaIloscOperacji;
            PriorytetOperacji = operacja.PriorytetOperacji;
            PrzypisaniaDoZasobu = operacja.PrzypisaniaDoZasobu;
            StatusId = operacja.StatusId;
            WyliczonaDataStartu = operacja.WyliczonaDataStartu;
            WyliczonaDataZakonczenia = operacja.WyliczonaDataZakonczenia;
        }
        /// <summary>
        /// Sets both directions of the link: this operation points to nastepnaOperacja and is
        /// appended to its predecessors. With null, the operation is created unlinked as the end of
        /// a chain.
        /// </summary>
        public Operacja(Harmonogramowanie.Modele.IOperacja nastepnaOperacja, IList<Harmonogramowanie.Modele.Alrizo.Zasoby.MaszynaZasob> maszyny) : this(maszyny)
        {
            if (nastepnaOperacja != null)
            {
                NastepnaOperacja = nastepnaOperacja;
                nastepnaOperacja.PoprzedzajaceOperacje.Add(this);
            }
        }

        /// <summary>
        /// Keeps only the first MaszynaZasob for each underlying machine. Example: entries A(M1),
        /// B(M1) and C(M2) leave A and C in DostepneMaszyn. An entry whose Maszyna is null makes
        /// the dictionary throw ArgumentNullException.
        /// </summary>
        private Operacja(IList<Harmonogramowanie.Modele.Alrizo.Zasoby.MaszynaZasob> maszyny)
        {
            var maszynyXpo = new Dictionary<XpoMaszyny, Harmonogramowanie.Modele.Alrizo.Zasoby.MaszynaZasob>();

            foreach (var maszyna in maszyny)
            {
                if (!maszynyXpo.ContainsKey(maszyna.Maszyna))
                {
                    maszynyXpo.Add(maszyna.Maszyna, maszyna);
                    DostepneMaszyn.Add(maszyna);
                }
            }

            // The tick count is cast to int to seed the generator. Next(11) yields a label from 0
            // to 10 inclusive.
            var rnd = new Random((int)DateTime.Now.Ticks);

            LabelId = rnd.Next(11);
            StatusId = 0;
            PercentageComplete = 0;
        }
        public decimal IloscRodzica
        {
            get { return iloscRodzica; }
            set { iloscRodzica = value; }
        }
        public override IList<Harmonogramowanie.Modele.IZasob> DostepneMaszyn
        {
            get { return dostepneMaszyn; }
            set { dostepneMaszyn = value; }
        }

        public override string Nazwa
        {
            get { return nazwa; }
            set { nazwa = value; }
        }
        public override string Opis
        {
            get { return opis; }
            set { opis = value; }
        }
        public override int LabelId
        {
            get { return _labelId; }
            set { _labelId = value; }
        }
        public override int StatusId
        {
            get { return _statusId; }
            set { _statusId = value; }
        }
        public override int PercentageComplete
        {
            get { return _percentageComplete; }
            set { _percentageComplete = value; }
        }
        public override PrzypisanieOperacjiDoZasobu PierwszePrzypisanie
        {
            get { return _pierwszePrzypisanie; }
            set { _pierwszePrzypisanie = value; }
        }
        public override PrzypisanieOperacjiDoZasobu OstatniePrzypisanie
        {
            get { return _ostatniePrzypisanie; }
            set { _ostatniePrzypisanie = value; }
        }
        public override SortedDictionary<DateTime, List<PrzypisanieOperacjiDoZasobu>> PrzypisaniaDoZasobu
        {
            get { return _przypisaniaDoZasobu; }
            set { _przypisaniaDoZasobu = value; }
        }

        /// <summary>
        /// Returns the latest Koniec across all assignments in all lists, or null when there are
        /// none. Example: assignments 08:00–10:00 and 09:30–13:00 give 13:00. The setter writes a
        /// field this getter ignores, so assigning has no effect on the value read.
        /// </summary>
        public override DateTime? WyliczonaDataZakonczenia
        {
            get
            {
                DateTime? result = null;

                foreach (var planowanePrzypisanieDoZasobuList in PrzypisaniaDoZasobu)
                {
                    foreach (var planowanePrzypisanieDoZasobu in planowanePrzypisanieDoZasobuList.Value)
                    {
                        if (!result.HasValue)
                        {
                            result = planowanePrzypisanieDoZasobu.Koniec;
                        }
                        else if (result.Value < planowanePrzypisanieDoZasobu.Koniec)
                        {
                            result = planowanePrzypisanieDoZasobu.Koniec;
                        }
                    }
                }

                return result;
            }
            set { _wyliczonaDataZakonczenia = value; }
        }
        /// <summary>
        /// Returns the earliest Poczatek across all assignments, or null when there are none; the
        /// same two assignments give 08:00. As with the end date, an assigned value is never read
        /// back.
        /// </summary>
        public override DateTime? WyliczonaDataStartu
        {
            get
            {
                DateTime? result = null;

                foreach (var planowanePrzypisanieDoZasobuList in PrzypisaniaDoZasobu)
                {
                    foreach (var planowanePrzypisanieDoZasobu in planowanePrzypisanieDoZasobuList.Value)
                    {
                        if (!result.HasValue)
                        {
                            result = planowanePrzypisanieDoZasobu.Poczatek;
                        }
                        else if (result.Value > planowanePrzypisanieDoZasobu.Poczatek)
                        {
                            result = planowanePrzypisanieDoZasobu.Poczatek;
                        }
                    }
                }

                return result;
            }
            set { _wyliczonaDataStartu = value; }
        }
        public override DateTime? PlanowanaDataStartu
        {
            get { return _planowanaDataStartu; }
            set { _planowanaDataStartu = value; }
        }

        public override decimal PlanowanaIloscOperacji
        {
            get { return _planowanaIloscOperacji; }
            set { _planowanaIloscOperacji = value; }
        }
        public override decimal PozostalaIloscOperacji
        {
            get { return _pozostalaIloscOperacji; }
            set { _pozostalaIloscOperacji = value; }
        }
        public override TimeSpan CzasPrzygotowawczoZakonczeniowy
        {
            get { return _czasPrzygotowawczoZakonczeniowy; }
            set { _czasPrzygotowawczoZakonczeniowy = value; }
        }
        public override TimeSpan CzasWykonaniaPojedynczejOperacji
        {
            get { return _czasWykonaniaPojedynczejOperacji; }
            set { _czasWykonaniaPojedynczejOperacji = value; }
        }
        public override DateTime? PlanowanaDataZakonczenia
        {
            get { return _planowanaDataZakonczenia; }
            set { _planowanaDataZakonczenia = value; }
        }
        /// <summary>
        /// Each operation has at most one successor, while PoprzedzajaceOperacje can hold several
        /// operations.
        /// </summary>
        public override Harmonogramowanie.Modele.IOperacja NastepnaOperacja
        {
            get { return _nastepnaOperacja; }
            set { _nastepnaOperacja = value; }
        }
        /// <summary>
        /// The constructor taking a successor appends to the successor's list through this getter.
        /// Replacing the list through the setter drops any predecessors added to the old one.
        /// </summary>
        public override IList<Harmonogramowanie.Modele.IOperacja> PoprzedzajaceOperacje
        {
            get { return _poprzedzajaceOperacje; }
            set { _poprzedzajaceOperacje = value; }
        }
    }
}
