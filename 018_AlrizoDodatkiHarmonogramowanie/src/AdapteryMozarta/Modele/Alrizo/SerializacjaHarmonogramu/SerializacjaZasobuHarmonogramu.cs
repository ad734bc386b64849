using DevExpress.Xpo;

namespace Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.SerializacjaHarmonogramu
{
    /// <summary>
    /// A resource of a saved schedule, kept by its id (the machine's Oid), with whether it was
    /// excluded from scheduling.
    /// </summary>
    public class SerializacjaZasobuHarmonogramu : XPObject
    {
        private int idZasobu;
        private string nazwa;
        private string opis;
        private bool wylaczonyZHarmonogramu;
        private SerializacjaHarmonogramu harmonogram;

        public SerializacjaZasobuHarmonogramu(Session session) : base(session) { }

        public int IdZasobu
        {
            get { return idZasobu; }
            set { SetPropertyValue(nameof(IdZasobu), ref idZasobu, value); }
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

        public bool WylaczonyZHarmonogramu
        {
            get { return wylaczonyZHarmonogramu; }
            set { SetPropertyValue(nameof(WylaczonyZHarmonogramu), ref wylaczonyZHarmonogramu, value); }
        }

        [Association("SerializacjaHarmonogramu-Zasoby")]
        public SerializacjaHarmonogramu Harmonogram
        {
            get { return harmonogram; }
            set { SetPropertyValue(nameof(Harmonogram), ref harmonogram, value); }
        }
    }
}
