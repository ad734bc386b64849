using DevExpress.Xpo;

namespace Alrizo.Baza.Tabele
{
    /// <summary>
    /// Pracownik (kartoteka pracowników programu, importowana z systemu magazynowego lub z pliku).
    /// </summary>
    [Persistent("Pracownicy")]
    public class Pracownik : RozszerzonyMyXPObject
    {
        public Pracownik(Session session) : base(session) { }
        public Pracownik() { }

        [Size(50)]
        public string Kod { get; set; }

        [Size(100)]
        public string Imie { get; set; }

        [Size(100)]
        public string Nazwisko { get; set; }

        [Size(100)]
        public string Wydzial { get; set; }

        [Size(100)]
        public string Stanowisko { get; set; }

        [Size(100)]
        public string KodKreskowy { get; set; }

        [Size(20)]
        public string Nip { get; set; }

        [Size(SizeAttribute.Unlimited)]
        public string Opis { get; set; }

        [Size(100)]
        public string Haslo { get; set; }

        /// <summary>Identyfikator pracownika w systemie magazynowym.</summary>
        public int IdWSystemieMagazynowym { get; set; }

        public bool Aktywny { get; set; } = true;

        /// <summary>Mnożnik godzin pracy w raportach.</summary>
        [DbType("decimal(18,4)")]
        public decimal Mnoznik { get; set; } = 1;

        [DbType("decimal(18,2)")]
        public decimal CzasPracyDzienny { get; set; }

        [DbType("decimal(18,2)")]
        public decimal CzasPracyMiesieczny { get; set; }

        [NonPersistent]
        public string ImieNazwisko
        {
            get { return ((Imie ?? "").Trim() + " " + (Nazwisko ?? "").Trim()).Trim(); }
        }

        [NonPersistent]
        public string NazwiskoImie
        {
            get { return ((Nazwisko ?? "").Trim() + " " + (Imie ?? "").Trim()).Trim(); }
        }

        public override string ToString()
        {
            return NazwiskoImie;
        }
    }
}
