using System;
using DevExpress.Xpo;

namespace Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.SerializacjaHarmonogramu
{
    /// <summary>
    /// A saved schedule: its name, creation date and time range, with the resources and operations
    /// written to it. Deleting it deletes its resources and operations.
    /// </summary>
    public class SerializacjaHarmonogramu : XPObject
    {
        private string nazwa;
        private DateTime dataUtworzenia;
        private DateTime start;
        private DateTime koniec;

        public SerializacjaHarmonogramu(Session session) : base(session) { }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            dataUtworzenia = DateTime.Now;
        }

        public string Nazwa
        {
            get { return nazwa; }
            set { SetPropertyValue(nameof(Nazwa), ref nazwa, value); }
        }

        public DateTime DataUtworzenia
        {
            get { return dataUtworzenia; }
            set { SetPropertyValue(nameof(DataUtworzenia), ref dataUtworzenia, value); }
        }

        public DateTime Start
        {
            get { return start; }
            set { SetPropertyValue(nameof(Start), ref start, value); }
        }

        public DateTime Koniec
        {
            get { return koniec; }
            set { SetPropertyValue(nameof(Koniec), ref koniec, value); }
        }

        [Association("SerializacjaHarmonogramu-Zasoby"), Aggregated]
        public XPCollection<SerializacjaZasobuHarmonogramu> Zasoby
        {
            get { return GetCollection<SerializacjaZasobuHarmonogramu>(nameof(Zasoby)); }
        }

        [Association("SerializacjaHarmonogramu-Operacje"), Aggregated]
        public XPCollection<SerializacjaOperacjiHarmonogramu> Operacje
        {
            get { return GetCollection<SerializacjaOperacjiHarmonogramu>(nameof(Operacje)); }
        }
    }
}
