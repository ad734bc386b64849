namespace Alrizo.Types.Modele.Stany
{
    /// <summary>
    /// Stan składnika (towaru) w bilansie zlecenia: potrzeby, wydania i rezerwacje, stany
    /// magazynowe, zamówienia i wynikające z nich braki.
    /// </summary>
    public class StanSkladnika
    {
        public StanSkladnika()
        {
        }

        /// <summary>
        /// Kopia wszystkich wartości innego stanu.
        /// </summary>
        public StanSkladnika(StanSkladnika stan)
        {
            IdTowaruWMozarcie = stan.IdTowaruWMozarcie;
            IdTowaruWSystemiMagazynowym = stan.IdTowaruWSystemiMagazynowym;
            IdWariantu = stan.IdWariantu;
            TowarId = stan.TowarId;
            Kod = stan.Kod;
            Nazwa = stan.Nazwa;
            Jm = stan.Jm;
            Typ = stan.Typ;
            Rodzaj = stan.Rodzaj;
            Opis = stan.Opis;
            Uwagi = stan.Uwagi;
            Potrzeby = stan.Potrzeby;
            Wydano = stan.Wydano;
            Rezerw = stan.Rezerw;
            Ilosc = stan.Ilosc;
            IloscNetto = stan.IloscNetto;
            Stan = stan.Stan;
            StanCalkowity = stan.StanCalkowity;
            StanMin = stan.StanMin;
            WielkoscPartii = stan.WielkoscPartii;
            Zo = stan.Zo;
            Zd = stan.Zd;
            RezZlec = stan.RezZlec;
            ZlecRez = stan.ZlecRez;
            NaZlec = stan.NaZlec;
            NaZlecMag = stan.NaZlecMag;
            Cena = stan.Cena;
            Jest = stan.Jest;
        }

        /// <summary>Id towaru w programie (XpoTowary.Oid).</summary>
        public virtual int IdTowaruWMozarcie { get; set; }

        /// <summary>Id towaru w systemie magazynowym (TowId).</summary>
        public virtual int IdTowaruWSystemiMagazynowym { get; set; }

        public virtual int IdWariantu { get; set; }

        public int TowarId { get; set; }

        public string Kod { get; set; }
        public string Nazwa { get; set; }
        public string Jm { get; set; }
        /// <summary>"M" materiał, "P" produkt.</summary>
        public string Typ { get; set; }
        public string Rodzaj { get; set; }
        public string Opis { get; set; }
        public string Uwagi { get; set; }

        /// <summary>Ilość potrzebna.</summary>
        public decimal Potrzeby { get; set; }
        public decimal Wydano { get; set; }
        /// <summary>Ilość zarezerwowana dla zlecenia.</summary>
        public decimal Rezerw { get; set; }
        /// <summary>Pozostała potrzeba: potrzeby bez wydań i rezerwacji.</summary>
        public decimal Ilosc { get; set; }
        public decimal IloscNetto { get; set; }

        /// <summary>Stan (bez rezerwacji) na magazynie towaru.</summary>
        public decimal Stan { get; set; }
        /// <summary>Stan (bez rezerwacji) na wszystkich magazynach bilansu.</summary>
        public decimal StanCalkowity { get; set; }
        public decimal StanMin { get; set; }
        public decimal WielkoscPartii { get; set; }

        /// <summary>Zamówienia od odbiorców (rozchód).</summary>
        public decimal Zo { get; set; }
        /// <summary>Zamówienia u dostawców (przychód).</summary>
        public decimal Zd { get; set; }
        /// <summary>Ilość zarezerwowana na innych zleceniach.</summary>
        public decimal RezZlec { get; set; }
        public decimal ZlecRez { get; set; }
        public decimal NaZlec { get; set; }
        public decimal NaZlecMag { get; set; }

        public decimal Cena { get; set; }

        /// <summary>Czy towaru wystarcza (brak braków).</summary>
        public bool Jest { get; set; }

        /// <summary>Brak na magazynie towaru: ilość, zamówienia, rezerwacje i stan minimalny ponad stan i dostawy; usługa nie ma braków.</summary>
        public decimal Braki => Rodzaj == RodzajTowaru.Usluga.ToString() ? 0 : Ilosc + Zo + RezZlec + StanMin - Stan - Zd;

        /// <summary>Brak liczony ze stanem wszystkich magazynów bilansu.</summary>
        public decimal BrakiCalkowite => Rodzaj == RodzajTowaru.Usluga.ToString() ? 0 : Ilosc + Zo + RezZlec + StanMin - StanCalkowity - Zd;

        public decimal Wartosc => Cena * Ilosc;

        public decimal WartoscBraki => Braki > 0 ? Cena * Braki : 0;
    }
}
