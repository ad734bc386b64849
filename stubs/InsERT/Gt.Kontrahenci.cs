// Stand-in for the contractor objects of the InsERT GT automation: Kontrahent with its phones and bank
// accounts, and the contractor collection. They implement the COM interfaces that 035_Alrizo/src/InsERT
// holds (Kontrahenci, KhTelefony, KhTelefon, KhRachunki, KhRachunek). A contractor is its row of kh__Kontrahent with
// its main address (adr__Ewid, type 1) in the company database (Gt.Baza.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace InsERT
{
    public class KontrahenciKolekcja : Kontrahenci
    {
        private readonly BazaGT baza;
        internal KontrahenciKolekcja(BazaGT baza) { this.baza = baza; }

        public int Liczba { get { return Convert.ToInt32(baza.Skalar("SELECT COUNT(*) FROM kh__Kontrahent")); } }

        /// <summary>A new contractor; it joins the database when saved.</summary>
        public object Dodaj(object Val) { return new Kontrahent(baza); }

        public object Wczytaj(object Id)
        {
            var kh = baza.ZnajdzKontrahenta(Id);
            if (kh == null)
                throw new COMException("Nie znaleziono kontrahenta " + Id);
            return kh;
        }

        public bool Istnieje(object Val) { return baza.ZnajdzKontrahenta(Val) != null; }

        public IEnumerator GetEnumerator() { return baza.Kontrahenci.GetEnumerator(); }
    }

    public class Kontrahent : _GTA
    {
        private readonly BazaGT baza;

        internal Kontrahent(BazaGT baza) { this.baza = baza; }

        internal Kontrahent(BazaGT baza, System.Data.DataRow r) : this(baza)
        {
            Identyfikator = Convert.ToInt32(r["kh_Id"]);
            Symbol = r["kh_Symbol"].ToString();
            Uwagi = r["kh_Uwagi"].ToString();
            Nazwa = r["adr_Nazwa"] is DBNull ? "" : r["adr_Nazwa"].ToString();
            NazwaPelna = r["adr_NazwaPelna"] is DBNull ? "" : r["adr_NazwaPelna"].ToString();
            NIP = r["adr_Nip"] is DBNull ? "" : r["adr_Nip"].ToString();
            Ulica = r["adr_Adres"] is DBNull ? "" : r["adr_Adres"].ToString();
            KodPocztowy = r["adr_Kod"] is DBNull ? "" : r["adr_Kod"].ToString();
            Miejscowosc = r["adr_Miejscowosc"] is DBNull ? "" : r["adr_Miejscowosc"].ToString();
        }

        public dynamic Identyfikator { get; internal set; } = DBNull.Value;
        public dynamic Typ { get; set; } = 0;
        public dynamic Symbol { get; set; } = "";
        public dynamic Nazwa { get; set; } = "";
        public dynamic NazwaPelna { get; set; } = "";
        public dynamic NIP { get; set; } = "";
        public dynamic Uwagi { get; set; } = "";
        public dynamic KodPocztowy { get; set; } = "";
        public dynamic Miejscowosc { get; set; } = "";
        public dynamic Ulica { get; set; } = "";
        public dynamic NrDomu { get; set; } = "";
        public dynamic NrLokalu { get; set; } = "";
        public dynamic Email { get; set; } = "";
        public dynamic WWW { get; set; } = "";
        public KhTelefony Telefony { get; } = new TelefonyKontrahenta();
        public KhRachunki Rachunki { get; } = new RachunkiKontrahenta();

        /// <summary>Writes the contractor (kh__Kontrahent) and his main address (adr__Ewid, type 1; street, house and flat in adr_Adres).</summary>
        public void Zapisz()
        {
            string adres = string.Join(" ", new[] { (string)Ulica, (string)NrDomu }.Where(x => !string.IsNullOrEmpty(x)))
                + (string.IsNullOrEmpty((string)NrLokalu) ? "" : "/" + NrLokalu);
            var wartosci = new object[]
            {
                "@symbol", ((string)Symbol ?? "").Trim(), "@uwagi", (string)Uwagi ?? "", "@nazwa", (string)Nazwa ?? "", "@pelna", (string)NazwaPelna ?? "",
                "@nip", (string)NIP ?? "", "@adres", adres, "@kod", (string)KodPocztowy ?? "", "@miejscowosc", (string)Miejscowosc ?? "",
                "@id", Identyfikator is DBNull ? 0 : (int)Identyfikator
            };
            baza.WTransakcji(() =>
            {
                if (Identyfikator is DBNull)
                {
                    if (baza.Skalar("SELECT kh_Id FROM kh__Kontrahent WHERE kh_Symbol = @symbol", wartosci) != null)
                        throw new COMException("Kontrahent o symbolu " + Symbol + " już istnieje");
                    Identyfikator = baza.Dodaj("INSERT INTO kh__Kontrahent (kh_Symbol, kh_Uwagi, kh_Zablokowany) VALUES (@symbol, @uwagi, 0)", wartosci);
                    wartosci[wartosci.Length - 1] = (int)Identyfikator;
                    baza.Wykonaj("INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Nazwa, adr_NazwaPelna, adr_Nip, adr_Adres, adr_Kod, adr_Miejscowosc) "
                        + "VALUES (@id, 1, @nazwa, @pelna, @nip, @adres, @kod, @miejscowosc)", wartosci);
                }
                else
                {
                    baza.Wykonaj("UPDATE kh__Kontrahent SET kh_Symbol = @symbol, kh_Uwagi = @uwagi WHERE kh_Id = @id", wartosci);
                    baza.Wykonaj("UPDATE adr__Ewid SET adr_Nazwa = @nazwa, adr_NazwaPelna = @pelna, adr_Nip = @nip, adr_Adres = @adres, adr_Kod = @kod, "
                        + "adr_Miejscowosc = @miejscowosc WHERE adr_IdObiektu = @id AND adr_TypAdresu = 1", wartosci);
                }
            });
        }

        public void Zamknij() { }
    }

    internal class TelefonKontrahenta : KhTelefon
    {
        public object Rodzaj { get; set; }
        public object Numer { get; set; }
    }

    internal class RachunekKontrahenta : KhRachunek
    {
        public object Numer { get; set; }
        public object Bank { get; set; }
    }

    internal class TelefonyKontrahenta : KhTelefony
    {
        private readonly List<KhTelefon> lista = new List<KhTelefon>();
        public int Liczba { get { return lista.Count; } }
        public object this[int idx] { get { return lista[idx - 1]; } }
        public object Dodaj(object Val)
        {
            var t = new TelefonKontrahenta { Numer = Val, Rodzaj = 0 };
            lista.Add(t);
            return t;
        }
        public IEnumerator GetEnumerator() { return lista.GetEnumerator(); }
    }

    internal class RachunkiKontrahenta : KhRachunki
    {
        private readonly List<KhRachunek> lista = new List<KhRachunek>();
        public int Liczba { get { return lista.Count; } }
        public object this[int idx] { get { return lista[idx - 1]; } }
        public object Dodaj(object Val)
        {
            var r = new RachunekKontrahenta { Numer = Val, Bank = "" };
            lista.Add(r);
            return r;
        }
        public IEnumerator GetEnumerator() { return lista.GetEnumerator(); }
    }
}
