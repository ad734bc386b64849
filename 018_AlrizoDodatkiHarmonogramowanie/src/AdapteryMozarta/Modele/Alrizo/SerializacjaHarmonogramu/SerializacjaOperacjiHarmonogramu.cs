using System;
using DevExpress.Xpo;

namespace Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.SerializacjaHarmonogramu
{
    /// <summary>
    /// An operation of a saved schedule: its planning values, its assignments to resources and its
    /// place in the chain (the next operation; the preceding ones are those that point to it).
    /// </summary>
    public class SerializacjaOperacjiHarmonogramu : XPObject
    {
        private int idOperacji;
        private string nazwa;
        private string opis;
        private string nazwaGrupujaca;
        private int priorytetOperacji;
        private int labelId;
        private int statusId;
        private int percentageComplete;
        private DateTime? planowanaDataStartu;
        private DateTime? planowanaDataZakonczenia;
        private decimal planowanaIloscOperacji;
        private decimal pozostalaIloscOperacji;
        private TimeSpan czasPrzygotowawczoZakonczeniowy;
        private TimeSpan czasWykonaniaPojedynczejOperacji;
        private SerializacjaHarmonogramu harmonogram;
        private SerializacjaOperacjiHarmonogramu nastepnaOperacja;

        public SerializacjaOperacjiHarmonogramu(Session session) : base(session) { }

        public int IdOperacji
        {
            get { return idOperacji; }
            set { SetPropertyValue(nameof(IdOperacji), ref idOperacji, value); }
        }

        public string Nazwa
        {
            get { return nazwa; }
            set { SetPropertyValue(nameof(Nazwa), ref nazwa, value); }
        }

        [Size(SizeAttribute.Unlimited)]
        public string Opis
        {
            get { return opis; }
            set { SetPropertyValue(nameof(Opis), ref opis, value); }
        }

        public string NazwaGrupujaca
        {
            get { return nazwaGrupujaca; }
            set { SetPropertyValue(nameof(NazwaGrupujaca), ref nazwaGrupujaca, value); }
        }

        public int PriorytetOperacji
        {
            get { return priorytetOperacji; }
            set { SetPropertyValue(nameof(PriorytetOperacji), ref priorytetOperacji, value); }
        }

        public int LabelId
        {
            get { return labelId; }
            set { SetPropertyValue(nameof(LabelId), ref labelId, value); }
        }

        public int StatusId
        {
            get { return statusId; }
            set { SetPropertyValue(nameof(StatusId), ref statusId, value); }
        }

        public int PercentageComplete
        {
            get { return percentageComplete; }
            set { SetPropertyValue(nameof(PercentageComplete), ref percentageComplete, value); }
        }

        public DateTime? PlanowanaDataStartu
        {
            get { return planowanaDataStartu; }
            set { SetPropertyValue(nameof(PlanowanaDataStartu), ref planowanaDataStartu, value); }
        }

        public DateTime? PlanowanaDataZakonczenia
        {
            get { return planowanaDataZakonczenia; }
            set { SetPropertyValue(nameof(PlanowanaDataZakonczenia), ref planowanaDataZakonczenia, value); }
        }

        public decimal PlanowanaIloscOperacji
        {
            get { return planowanaIloscOperacji; }
            set { SetPropertyValue(nameof(PlanowanaIloscOperacji), ref planowanaIloscOperacji, value); }
        }

        public decimal PozostalaIloscOperacji
        {
            get { return pozostalaIloscOperacji; }
            set { SetPropertyValue(nameof(PozostalaIloscOperacji), ref pozostalaIloscOperacji, value); }
        }

        public TimeSpan CzasPrzygotowawczoZakonczeniowy
        {
            get { return czasPrzygotowawczoZakonczeniowy; }
            set { SetPropertyValue(nameof(CzasPrzygotowawczoZakonczeniowy), ref czasPrzygotowawczoZakonczeniowy, value); }
        }

        public TimeSpan CzasWykonaniaPojedynczejOperacji
        {
            get { return czasWykonaniaPojedynczejOperacji; }
            set { SetPropertyValue(nameof(CzasWykonaniaPojedynczejOperacji), ref czasWykonaniaPojedynczejOperacji, value); }
        }

        [Association("SerializacjaHarmonogramu-Operacje")]
        public SerializacjaHarmonogramu Harmonogram
        {
            get { return harmonogram; }
            set { SetPropertyValue(nameof(Harmonogram), ref harmonogram, value); }
        }

        [Association("SerializacjaOperacji-Nastepna")]
        public SerializacjaOperacjiHarmonogramu NastepnaOperacja
        {
            get { return nastepnaOperacja; }
            set { SetPropertyValue(nameof(NastepnaOperacja), ref nastepnaOperacja, value); }
        }

        [Association("SerializacjaOperacji-Nastepna")]
        public XPCollection<SerializacjaOperacjiHarmonogramu> PoprzedzajaceOperacje
        {
            get { return GetCollection<SerializacjaOperacjiHarmonogramu>(nameof(PoprzedzajaceOperacje)); }
        }

        [Association("SerializacjaOperacji-Przypisania"), Aggregated]
        public XPCollection<SerializacjaPrzypisaniaOperacji> Przypisania
        {
            get { return GetCollection<SerializacjaPrzypisaniaOperacji>(nameof(Przypisania)); }
        }
    }

    /// <summary>
    /// A saved operation of a production order (the schedule by operations).
    /// </summary>
    public class SerializacjaOperacjiZlecenieOperacja : SerializacjaOperacjiHarmonogramu
    {
        private global::Alrizo.Baza.Tabele.XpoZleceniaOperacje operacja;
        private decimal iloscRodzica;

        public SerializacjaOperacjiZlecenieOperacja(Session session) : base(session) { }

        public global::Alrizo.Baza.Tabele.XpoZleceniaOperacje Operacja
        {
            get { return operacja; }
            set { SetPropertyValue(nameof(Operacja), ref operacja, value); }
        }

        public decimal IloscRodzica
        {
            get { return iloscRodzica; }
            set { SetPropertyValue(nameof(IloscRodzica), ref iloscRodzica, value); }
        }
    }

    /// <summary>
    /// A saved production order scheduled as a whole (the schedule by products).
    /// </summary>
    public class SerializacjaOperacjiZlecenieTowar : SerializacjaOperacjiHarmonogramu
    {
        private global::Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne zlecenieProdukcyjne;

        public SerializacjaOperacjiZlecenieTowar(Session session) : base(session) { }

        public global::Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne ZlecenieProdukcyjne
        {
            get { return zlecenieProdukcyjne; }
            set { SetPropertyValue(nameof(ZlecenieProdukcyjne), ref zlecenieProdukcyjne, value); }
        }
    }

    /// <summary>
    /// One assignment of a saved operation to a resource: which resource, when, and what quantity.
    /// </summary>
    public class SerializacjaPrzypisaniaOperacji : XPObject
    {
        private int idZasobu;
        private DateTime poczatek;
        private DateTime koniec;
        private decimal ilosc;
        private SerializacjaOperacjiHarmonogramu operacja;

        public SerializacjaPrzypisaniaOperacji(Session session) : base(session) { }

        public int IdZasobu
        {
            get { return idZasobu; }
            set { SetPropertyValue(nameof(IdZasobu), ref idZasobu, value); }
        }

        public DateTime Poczatek
        {
            get { return poczatek; }
            set { SetPropertyValue(nameof(Poczatek), ref poczatek, value); }
        }

        public DateTime Koniec
        {
            get { return koniec; }
            set { SetPropertyValue(nameof(Koniec), ref koniec, value); }
        }

        public decimal Ilosc
        {
            get { return ilosc; }
            set { SetPropertyValue(nameof(Ilosc), ref ilosc, value); }
        }

        [Association("SerializacjaOperacji-Przypisania")]
        public SerializacjaOperacjiHarmonogramu Operacja
        {
            get { return operacja; }
            set { SetPropertyValue(nameof(Operacja), ref operacja, value); }
        }
    }
}
