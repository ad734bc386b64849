// Stand-in for the InsERT Navireo automation (ProgId InsERT.Navireo): the Navireo application object that
// logs an operator into a company database (Zaloguj), with its window, users and the goods, contractors and
// documents managers. Navireo works on the GT database, so its data is the company database of the
// Subiekt GT stand-in (BazaGT, Gt.Baza.cs) on the SQL server and login it is given.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace InsERT
{
    /// <summary>The Navireo application object; a session starts with Zaloguj and ends with Zakoncz.</summary>
    [ProgId("InsERT.Navireo")]
    public class Navireo : _GTA
    {
        private BazaGT baza;
        private Towary towary;
        private KontrahenciKolekcja kontrahenci;
        private SuDokumentyManager dokumenty;
        private UzytkownicyNavireo uzytkownicy;

        public dynamic MagazynId { get; set; } = 1;
        public string OperatorNazwa { get; private set; } = "";
        public string PodmiotNazwa { get { return baza == null ? "" : baza.PodmiotNazwa; } }
        public string Wersja { get { return Sesja().Wersja; } }
        public bool Zajeta { get { return false; } }
        public OknoNavireo Okno { get; } = new OknoNavireo();
        public Baza Baza { get { return new BazaNavireo(Sesja().Nazwa, OperatorNazwa); } }
        public Towary TowaryManager { get { Sesja(); return towary; } }
        public Kontrahenci KontrahenciManager { get { Sesja(); return kontrahenci; } }
        public SuDokumentyManager SuDokumentyManager { get { Sesja(); return dokumenty; } }
        public UzytkownicyNavireo Uzytkownicy { get { Sesja(); return uzytkownicy; } }

        /// <summary>
        /// Opens the database on the server and logs the operator in. The operator is given by id (a user of
        /// the database) or by name; with Windows authentication of the operator and none given, the Windows
        /// user logs in. An unknown operator or a wrong password is refused with a COM error.
        /// </summary>
        public void Zaloguj(string serwer, AutentykacjaEnum autentykacjaSerwera, string uzytkownikSql, string hasloSql, string nazwaBazy,
            string parametr1, string parametr2, AutentykacjaEnum autentykacjaOperatora, string operatorNavireo, string hasloOperatora)
        {
            var dane = DaneGT.Baza(serwer, nazwaBazy, uzytkownikSql, hasloSql, autentykacjaSerwera == AutentykacjaEnum.autWindows);
            string nazwa;
            if (autentykacjaOperatora == AutentykacjaEnum.autWindows && operatorNavireo == null)
                nazwa = dane.SprawdzOperatora(Environment.UserName, null, true);
            else
                nazwa = operatorNavireo == null ? null : dane.SprawdzOperatora(operatorNavireo, hasloOperatora);
            if (nazwa == null)
                throw new COMException("Nieprawidłowa nazwa operatora lub hasło.", unchecked((int)0x80040E4D));

            baza = dane;
            OperatorNazwa = nazwa;
            towary = new Towary(dane);
            kontrahenci = new KontrahenciKolekcja(dane);
            dokumenty = new SuDokumentyManager(new SuDokumenty(dane, () => MagazynId, true));
            uzytkownicy = new UzytkownicyNavireo(dane);
        }

        /// <summary>Starting Navireo from a saved login file (IQA) needs the Navireo program itself, which this machine lacks.</summary>
        public void Uruchom(string plikIqa)
        {
            throw new COMException("Nie można uruchomić Navireo z pliku " + plikIqa + ": brak programu Navireo");
        }

        public void Zakoncz()
        {
            baza = null;
            OperatorNazwa = "";
        }

        private BazaGT Sesja()
        {
            if (baza == null)
                throw new COMException("Navireo: brak zalogowanego operatora");
            return baza;
        }
    }

    /// <summary>The Navireo main window; after login it can be hidden.</summary>
    public class OknoNavireo : _GTA
    {
        public bool Widoczne { get; set; } = true;
    }

    internal class BazaNavireo : Baza
    {
        public BazaNavireo(string nazwa, string operatorNazwa) { Nazwa = nazwa; Operator = operatorNazwa; }
        public string Nazwa { get; }
        public string Operator { get; }
    }

    /// <summary>The users (operators and staff) of the database.</summary>
    public class UzytkownicyNavireo : _GTA
    {
        private readonly BazaGT baza;
        internal UzytkownicyNavireo(BazaGT baza) { this.baza = baza; }

        public dynamic Wczytaj(object id)
        {
            var uzytkownik = baza.WczytajUzytkownika(Convert.ToInt32(id));
            if (uzytkownik == null)
                throw new COMException("Nie znaleziono użytkownika " + id);
            return uzytkownik;
        }
    }
}
