// Stand-in for the company database of nexo PRO as its SDK (Sfera) sees it: the database lives on SQL Server (here
// the SQL Server stand-in, stubs/SqlServer) in the tables and columns that the nexo connectors' own SQL reads
// (stubs/InsERT/firma-nexo.sql makes them); the entities of Nexo.Model.cs are read from those rows and written back
// to them, so that the connectors' SQL and their SDK calls see the same goods, stocks, documents and users.
// Every statement takes its values as parameters. What no table holds (lots of a receipt, flags given, a goods'
// supplier and notes) stays with the objects of this process.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using InsERT.Moria.Dokumenty.Logistyka;

namespace InsERT.Moria.ModelDanych
{
    /// <summary>The company databases opened in this process, by connection.</summary>
    public static class DaneNexo
    {
        private static readonly Dictionary<string, BazaNexo> bazy = new Dictionary<string, BazaNexo>(StringComparer.OrdinalIgnoreCase);

        public static BazaNexo Baza(string serwer, string nazwa, string uzytkownik, string haslo, bool uwierzytelnianieWindows)
        {
            // the host program is a process of its own: it takes no part in the caller's ambient transaction
            var builder = new SqlConnectionStringBuilder { DataSource = serwer ?? "", InitialCatalog = nazwa ?? "", Enlist = false };
            if (uwierzytelnianieWindows)
                builder.IntegratedSecurity = true;
            else
            {
                builder.UserID = uzytkownik ?? "";
                builder.Password = haslo ?? "";
            }
            lock (bazy)
            {
                if (!bazy.TryGetValue(builder.ConnectionString, out var baza))
                    bazy[builder.ConnectionString] = baza = new BazaNexo(builder.ConnectionString, nazwa);
                return baza;
            }
        }
    }

    /// <summary>One nexo company database; each list is read from its rows when asked for.</summary>
    public class BazaNexo
    {
        private const string M = "[ModelDanychContainer].";
        private int ostatnieId;
        private readonly Dictionary<int, Magazyn> magazyny = new Dictionary<int, Magazyn>();
        private readonly Dictionary<int, JednostkaMiary> jednostki = new Dictionary<int, JednostkaMiary>();
        private readonly Dictionary<int, GrupaAsortymentu> grupy = new Dictionary<int, GrupaAsortymentu>();
        private readonly Dictionary<int, Asortyment> asortymenty = new Dictionary<int, Asortyment>();
        private readonly Dictionary<int, Podmiot> podmioty = new Dictionary<int, Podmiot>();
        private readonly Dictionary<Guid, Uzytkownik> uzytkownicy = new Dictionary<Guid, Uzytkownik>();
        private readonly Dictionary<int, KategoriaDokumentu> kategorie = new Dictionary<int, KategoriaDokumentu>();
        private readonly Dictionary<int, Dokument> dokumenty = new Dictionary<int, Dokument>();
        private readonly Dictionary<int, GrupaFlag> flagi = new Dictionary<int, GrupaFlag>();

        public BazaNexo(string polaczenie, string nazwa)
        {
            Polaczenie = polaczenie;
            Nazwa = nazwa;
        }

        public string Polaczenie { get; }
        public string Nazwa { get; }

        /// <summary>The document statuses (StatusDokumentuId of a document).</summary>
        public List<StatusDokumentu> Statusy { get; } = new List<StatusDokumentu>
        {
            new StatusDokumentu { Id = 1, Nazwa = "Rezerwacja stanu" },
            new StatusDokumentu { Id = 2, Nazwa = "Bez rezerwacji" }
        };

        /// <summary>Ids of what lives in this process only (receipts' lots and their movements).</summary>
        public int NoweId() { return ++ostatnieId; }

        #region SQL

        private SqlConnection transakcja;
        private SqlTransaction transakcjaSql;

        private T Wykonaj<T>(string sql, object[] parametry, Func<SqlCommand, T> praca)
        {
            SqlConnection conn = transakcja ?? new SqlConnection(Polaczenie);
            try
            {
                if (transakcja == null)
                    conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Transaction = transakcjaSql;
                    for (int i = 0; i + 1 < parametry.Length; i += 2)
                        cmd.Parameters.AddWithValue((string)parametry[i], parametry[i + 1] ?? DBNull.Value);
                    return praca(cmd);
                }
            }
            finally
            {
                if (transakcja == null)
                    conn.Dispose();
            }
        }

        /// <summary>Rows of a query; parameters come in name, value pairs.</summary>
        public DataTable Tabela(string sql, params object[] parametry)
        {
            return Wykonaj(sql, parametry, cmd =>
            {
                var tabela = new DataTable();
                using (var reader = cmd.ExecuteReader())
                    tabela.Load(reader);
                return tabela;
            });
        }

        public object Skalar(string sql, params object[] parametry)
        {
            return Wykonaj(sql, parametry, cmd => { object w = cmd.ExecuteScalar(); return w is DBNull ? null : w; });
        }

        public int Wykonaj(string sql, params object[] parametry)
        {
            return Wykonaj(sql, parametry, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>Inserts a row and gives its identity.</summary>
        private int Dodaj(string sql, params object[] parametry)
        {
            return Convert.ToInt32(Skalar(sql + "; SELECT SCOPE_IDENTITY()", parametry));
        }

        /// <summary>Runs the work in one transaction: all its rows are written, or none.</summary>
        internal void WTransakcji(Action praca)
        {
            if (transakcja != null)
            {
                praca();
                return;
            }
            using (var conn = new SqlConnection(Polaczenie))
            {
                conn.Open();
                transakcja = conn;
                transakcjaSql = conn.BeginTransaction();
                try
                {
                    praca();
                    transakcjaSql.Commit();
                }
                catch
                {
                    transakcjaSql.Rollback();
                    throw;
                }
                finally
                {
                    transakcja = null;
                    transakcjaSql = null;
                }
            }
        }

        private static T Wez<K, T>(Dictionary<K, T> mapa, K klucz) where T : new()
        {
            if (!mapa.TryGetValue(klucz, out var obiekt))
                mapa[klucz] = obiekt = new T();
            return obiekt;
        }

        private static int? Id(object wartosc) { return wartosc == null || wartosc is DBNull ? (int?)null : Convert.ToInt32(wartosc); }
        private static string Tekst(object wartosc) { return wartosc is DBNull ? "" : Convert.ToString(wartosc); }
        private static decimal Liczba(object wartosc) { return wartosc is DBNull ? 0m : Convert.ToDecimal(wartosc); }

        #endregion

        #region Users, warehouses, units, groups, categories, flags

        public List<Uzytkownik> Uzytkownicy
        {
            get
            {
                var lista = new List<Uzytkownik>();
                foreach (DataRow r in Tabela("SELECT u.Id, u.Login, u.Nazwa, u.IsInRecycleBin, u.Ukryty, u.Haslo, u.Osoba_Id, o.Imie, o.Nazwisko FROM " + M + "[Uzytkownicy] u " +
                    "LEFT JOIN " + M + "[Osoby] o ON o.Id = u.Osoba_Id").Rows)
                {
                    var guid = r["Id"] is Guid g ? g : Guid.Parse(r["Id"].ToString());
                    var u = Wez(uzytkownicy, guid);
                    u.Guid = guid;
                    u.Login = Tekst(r["Login"]);
                    u.Haslo = Tekst(r["Haslo"]);
                    u.IsInRecycleBin = Convert.ToBoolean(r["IsInRecycleBin"]);
                    u.Ukryty = Convert.ToBoolean(r["Ukryty"]);
                    u.Osoba = Id(r["Osoba_Id"]) is int idOsoby ? new Osoba { Id = idOsoby, Imie = Tekst(r["Imie"]), Nazwisko = Tekst(r["Nazwisko"]) } : null;
                    lista.Add(u);
                }
                return lista;
            }
        }

        public List<Magazyn> Magazyny
        {
            get
            {
                var lista = new List<Magazyn>();
                foreach (DataRow r in Tabela("SELECT Id, Symbol, Nazwa FROM " + M + "[Magazyny] ORDER BY Id").Rows)
                {
                    var m = Wez(magazyny, Convert.ToInt32(r["Id"]));
                    m.Id = Convert.ToInt32(r["Id"]);
                    m.Symbol = Tekst(r["Symbol"]);
                    m.Nazwa = Tekst(r["Nazwa"]);
                    lista.Add(m);
                }
                return lista;
            }
        }

        public List<JednostkaMiary> JednostkiMiar
        {
            get
            {
                var lista = new List<JednostkaMiary>();
                foreach (DataRow r in Tabela("SELECT Id, Symbol, Precyzja FROM " + M + "[JednostkiMiar] ORDER BY Id").Rows)
                {
                    var j = Wez(jednostki, Convert.ToInt32(r["Id"]));
                    j.Id = Convert.ToInt32(r["Id"]);
                    j.Symbol = j.Nazwa = Tekst(r["Symbol"]).Trim();
                    j.Precyzja = Convert.ToInt32(r["Precyzja"]);
                    lista.Add(j);
                }
                return lista;
            }
        }

        /// <summary>A new unit of measure (precision 2).</summary>
        internal void ZapiszJednostke(JednostkaMiary jednostka)
        {
            if (jednostka.Id == 0)
            {
                jednostka.Id = Dodaj("INSERT INTO " + M + "[JednostkiMiar] (Symbol, Precyzja) VALUES (@s, @p)", "@s", jednostka.Symbol, "@p", jednostka.Precyzja);
                jednostki[jednostka.Id] = jednostka;
            }
        }

        /// <summary>The unit of the symbol, made when the database has none.</summary>
        public JednostkaMiary Jednostka(string symbol)
        {
            var jm = JednostkiMiar.FirstOrDefault(j => j.Symbol == symbol);
            if (jm == null)
                ZapiszJednostke(jm = new JednostkaMiary { Symbol = symbol, Nazwa = symbol });
            return jm;
        }

        public List<GrupaAsortymentu> Grupy
        {
            get
            {
                var lista = new List<GrupaAsortymentu>();
                foreach (DataRow r in Tabela("SELECT Id, Nazwa FROM " + M + "[GrupyAsortymentu] ORDER BY Id").Rows)
                {
                    var g = Wez(grupy, Convert.ToInt32(r["Id"]));
                    g.Id = Convert.ToInt32(r["Id"]);
                    g.Nazwa = Tekst(r["Nazwa"]);
                    lista.Add(g);
                }
                return lista;
            }
        }

        public List<KategoriaDokumentu> Kategorie
        {
            get
            {
                var lista = new List<KategoriaDokumentu>();
                foreach (DataRow r in Tabela("SELECT Id, Nazwa, Podtytul FROM " + M + "[KategorieDokumentow] ORDER BY Id").Rows)
                {
                    var k = Wez(kategorie, Convert.ToInt32(r["Id"]));
                    k.Id = Convert.ToInt32(r["Id"]);
                    k.Nazwa = Tekst(r["Nazwa"]);
                    k.Podtytul = Tekst(r["Podtytul"]);
                    lista.Add(k);
                }
                return lista;
            }
        }

        /// <summary>The flags of the company (fl__Flagi); the flags given to objects stay with this process.</summary>
        public List<GrupaFlag> Flagi
        {
            get
            {
                var lista = new List<GrupaFlag>();
                foreach (DataRow r in Tabela("SELECT flg_Id, flg_Text FROM [dbo].[fl__Flagi] ORDER BY flg_Id").Rows)
                {
                    var f = Wez(flagi, Convert.ToInt32(r["flg_Id"]));
                    f.Id = Convert.ToInt32(r["flg_Id"]);
                    f.Nazwa = Tekst(r["flg_Text"]);
                    lista.Add(f);
                }
                return lista;
            }
        }

        #endregion

        #region Goods

        /// <summary>The custom fields of goods: the columns PoleWlasne1..8 of Asortymenty_PolaWlasneAsortyment.</summary>
        public static readonly string[] PolaWlasne = Enumerable.Range(1, 8).Select(i => "PoleWlasne" + i).ToArray();

        public List<Asortyment> Asortymenty
        {
            get
            {
                var listaGrup = Grupy;
                var listaJednostek = JednostkiMiar;
                var lista = new List<Asortyment>();
                var nowe = new List<Asortyment>();
                foreach (DataRow r in Tabela("SELECT a.Id, a.Symbol, a.Nazwa, a.Opis, a.Rodzaj_Id, a.Grupa_Id, a.CenaEwidencyjna, a.IsInRecycleBin, " +
                    string.Join(", ", PolaWlasne.Select(p => "pw." + p)) + " FROM " + M + "[Asortymenty] a LEFT JOIN " + M + "[Asortymenty_PolaWlasneAsortyment] pw ON pw.Id = a.Id ORDER BY a.Id").Rows)
                {
                    // goods already read keep their object, which the process edits and saves
                    if (asortymenty.TryGetValue(Convert.ToInt32(r["Id"]), out var znany))
                    {
                        lista.Add(znany);
                        continue;
                    }
                    var a = new Asortyment { Id = Convert.ToInt32(r["Id"]) };
                    nowe.Add(a);
                    a.Symbol = Tekst(r["Symbol"]);
                    a.Nazwa = Tekst(r["Nazwa"]);
                    a.Opis = Tekst(r["Opis"]);
                    a.Rodzaj = new RodzajAsortymentu { Id = Id(r["Rodzaj_Id"]) ?? 2 };
                    a.Grupa = listaGrup.FirstOrDefault(g => g.Id == Id(r["Grupa_Id"]));
                    a.CenaEwidencyjna = Liczba(r["CenaEwidencyjna"]);
                    a.IsInRecycleBin = Convert.ToBoolean(r["IsInRecycleBin"]);
                    a.PolaWlasne.Wartosci.Clear();
                    foreach (string pole in PolaWlasne)
                        if (!(r[pole] is DBNull))
                            a.PolaWlasne.Wartosci[pole] = r[pole].ToString();
                    lista.Add(a);
                }
                if (nowe.Count == 0)
                    return lista;
                foreach (DataRow r in Tabela("SELECT jma.Id, jma.Asortyment_Id, jma.AsortymentPodstawowej_Id, jma.JednostkaMiary_Id, p.LiczbaJednostkiNadrzednej, kk.Kod " +
                    "FROM " + M + "[JednostkiMiarAsortymentow] jma LEFT JOIN " + M + "[PrzelicznikiJednostekMiarAsortymentu] p ON p.JednostkaPodrzedna_Id = jma.Id " +
                    "LEFT JOIN " + M + "[KodyKreskowe] kk ON kk.JednostkaMiaryAsortymentuZKodemPodstawowym_Id = jma.Id ORDER BY jma.Id").Rows)
                {
                    var a = nowe.FirstOrDefault(n => n.Id == Convert.ToInt32(r["Asortyment_Id"]));
                    if (a == null)
                        continue;
                    var jma = new JednostkaMiaryAsortymentu { Id = Convert.ToInt32(r["Id"]) };
                    jma.JednostkaMiary = listaJednostek.FirstOrDefault(j => j.Id == Convert.ToInt32(r["JednostkaMiary_Id"]));
                    jma.Precyzja = jma.JednostkaMiary?.Precyzja;
                    jma.Przelicznik = r["LiczbaJednostkiNadrzednej"] is DBNull ? 1m : Liczba(r["LiczbaJednostkiNadrzednej"]);
                    jma.PodstawowyKodKreskowy.Kod = Tekst(r["Kod"]);
                    a.JednostkiMiar.Add(jma);
                    if (Id(r["AsortymentPodstawowej_Id"]) == a.Id)
                        a.PodstawowaJednostkaMiaryAsortymentu = jma;
                }
                foreach (var a in nowe)
                    asortymenty[a.Id] = a;
                return lista;
            }
        }

        /// <summary>Writes the goods, its units (with their conversion to the basic one and barcodes) and custom fields.</summary>
        internal void ZapiszAsortyment(Asortyment a)
        {
            WTransakcji(() =>
            {
                object[] wartosci = { "@s", a.Symbol, "@n", a.Nazwa ?? "", "@o", a.Opis ?? "", "@r", a.Rodzaj.Id, "@g", a.Grupa?.Id, "@c", a.CenaEwidencyjna, "@k", a.IsInRecycleBin, "@id", a.Id };
                if (a.Id == 0)
                {
                    a.Id = Dodaj("INSERT INTO " + M + "[Asortymenty] (Symbol, Nazwa, Opis, Rodzaj_Id, Grupa_Id, CenaEwidencyjna, IsInRecycleBin) VALUES (@s, @n, @o, @r, @g, @c, @k)", wartosci);
                    asortymenty[a.Id] = a;
                }
                else
                    Wykonaj("UPDATE " + M + "[Asortymenty] SET Symbol = @s, Nazwa = @n, Opis = @o, Rodzaj_Id = @r, Grupa_Id = @g, CenaEwidencyjna = @c, IsInRecycleBin = @k WHERE Id = @id", wartosci);
                foreach (var jma in a.JednostkiMiar)
                {
                    ZapiszJednostke(jma.JednostkaMiary);
                    object podstawowa = jma == a.PodstawowaJednostkaMiaryAsortymentu ? (object)a.Id : null;
                    if (jma.Id == 0)
                    {
                        jma.Id = Dodaj("INSERT INTO " + M + "[JednostkiMiarAsortymentow] (Asortyment_Id, AsortymentPodstawowej_Id, JednostkaMiary_Id) VALUES (@a, @p, @j)",
                            "@a", a.Id, "@p", podstawowa, "@j", jma.JednostkaMiary.Id);
                    }
                    else
                        Wykonaj("UPDATE " + M + "[JednostkiMiarAsortymentow] SET AsortymentPodstawowej_Id = @p, JednostkaMiary_Id = @j WHERE Id = @id",
                            "@p", podstawowa, "@j", jma.JednostkaMiary.Id, "@id", jma.Id);
                    Wykonaj("DELETE FROM " + M + "[PrzelicznikiJednostekMiarAsortymentu] WHERE JednostkaPodrzedna_Id = @id", "@id", jma.Id);
                    if (jma != a.PodstawowaJednostkaMiaryAsortymentu && a.PodstawowaJednostkaMiaryAsortymentu != null)
                        Wykonaj("INSERT INTO " + M + "[PrzelicznikiJednostekMiarAsortymentu] (JednostkaPodrzedna_Id, JednostkaNadrzedna_Id, LiczbaJednostkiNadrzednej) VALUES (@id, @n, @l)",
                            "@id", jma.Id, "@n", a.PodstawowaJednostkaMiaryAsortymentu.Id, "@l", jma.Przelicznik);
                    Wykonaj("DELETE FROM " + M + "[KodyKreskowe] WHERE JednostkaMiaryAsortymentuZKodemPodstawowym_Id = @id", "@id", jma.Id);
                    if (!string.IsNullOrEmpty(jma.PodstawowyKodKreskowy.Kod))
                        Wykonaj("INSERT INTO " + M + "[KodyKreskowe] (JednostkaMiaryAsortymentuZKodemPodstawowym_Id, Kod) VALUES (@id, @k)", "@id", jma.Id, "@k", jma.PodstawowyKodKreskowy.Kod);
                }
                var pola = new List<object> { "@id", a.Id };
                foreach (string pole in PolaWlasne)
                    pola.AddRange(new object[] { "@" + pole, a.PolaWlasne.Wartosci.TryGetValue(pole, out var w) ? w : null });
                Wykonaj("DELETE FROM " + M + "[Asortymenty_PolaWlasneAsortyment] WHERE Id = @id", "@id", a.Id);
                if (a.PolaWlasne.Wartosci.Count > 0)
                    Wykonaj("INSERT INTO " + M + "[Asortymenty_PolaWlasneAsortyment] (Id, " + string.Join(", ", PolaWlasne) + ") VALUES (@id, "
                        + string.Join(", ", PolaWlasne.Select(p => "@" + p)) + ")", pola.ToArray());
            });
        }

        /// <summary>Changes the stock of the goods in the warehouse (StanyMagazynowe): available, reserved.</summary>
        internal void ZmienStan(int idAsortymentu, int idMagazynu, decimal dostepna, decimal zarezerwowana)
        {
            if (Wykonaj("UPDATE " + M + "[StanyMagazynowe] SET IloscDostepna = IloscDostepna + @d, IloscZarezerwowanaIlosciowo = IloscZarezerwowanaIlosciowo + @z " +
                "WHERE Asortyment_Id = @a AND Magazyn_Id = @m", "@d", dostepna, "@z", zarezerwowana, "@a", idAsortymentu, "@m", idMagazynu) == 0)
                Wykonaj("INSERT INTO " + M + "[StanyMagazynowe] (Asortyment_Id, Magazyn_Id, IloscDostepna, IloscZarezerwowanaIlosciowo) VALUES (@a, @m, @d, @z)",
                    "@d", dostepna, "@z", zarezerwowana, "@a", idAsortymentu, "@m", idMagazynu);
        }

        #endregion

        #region Contractors

        public List<Podmiot> Podmioty
        {
            get
            {
                var lista = new List<Podmiot>();
                foreach (DataRow r in Tabela("SELECT p.Id, p.Sygnatura_PelnaSygnatura, p.NazwaSkrocona, p.NIP, p.Uwagi, f.Nazwa AS Firma, o.Id AS OsobaId, o.Imie, o.Nazwisko " +
                    "FROM " + M + "[Podmioty] p LEFT JOIN " + M + "[Firmy] f ON f.Firma_Podmiot_Id = p.Id LEFT JOIN " + M + "[Osoby] o ON o.Podmiot_Id = p.Id ORDER BY p.Id").Rows)
                {
                    var p = Wez(podmioty, Convert.ToInt32(r["Id"]));
                    p.Id = Convert.ToInt32(r["Id"]);
                    p.Sygnatura = Tekst(r["Sygnatura_PelnaSygnatura"]);
                    p.NazwaSkrocona = Tekst(r["NazwaSkrocona"]);
                    p.NIP = Tekst(r["NIP"]);
                    p.Uwagi = Tekst(r["Uwagi"]);
                    p.Firma = r["Firma"] is DBNull ? null : new Firma { Nazwa = Tekst(r["Firma"]) };
                    p.Osoba = r["OsobaId"] is DBNull ? null : new Osoba { Id = Convert.ToInt32(r["OsobaId"]), Imie = Tekst(r["Imie"]), Nazwisko = Tekst(r["Nazwisko"]) };
                    lista.Add(p);
                }
                return lista;
            }
        }

        /// <summary>Writes a new contractor: the entity, its company or person, and its main address as one line.</summary>
        internal void ZapiszPodmiot(Podmiot p)
        {
            if (p.Id != 0)
            {
                Wykonaj("UPDATE " + M + "[Podmioty] SET NazwaSkrocona = @n, NIP = @nip, Uwagi = @u WHERE Id = @id", "@n", p.NazwaSkrocona, "@nip", p.NIP ?? "", "@u", p.Uwagi ?? "", "@id", p.Id);
                return;
            }
            WTransakcji(() =>
            {
                p.Id = Dodaj("INSERT INTO " + M + "[Podmioty] (Sygnatura_PelnaSygnatura, NazwaSkrocona, NIP, Uwagi) VALUES (@s, @n, @nip, @u)",
                    "@s", p.Sygnatura ?? p.NazwaSkrocona, "@n", p.NazwaSkrocona, "@nip", p.NIP ?? "", "@u", p.Uwagi ?? "");
                if (p.Firma != null)
                    Wykonaj("INSERT INTO " + M + "[Firmy] (Firma_Podmiot_Id, Nazwa) VALUES (@id, @n)", "@id", p.Id, "@n", p.Firma.Nazwa ?? p.NazwaSkrocona);
                if (p.Osoba != null)
                    p.Osoba.Id = Dodaj("INSERT INTO " + M + "[Osoby] (Imie, Nazwisko, Podmiot_Id) VALUES (@i, @n, @id)", "@i", p.Osoba.Imie ?? "", "@n", p.Osoba.Nazwisko ?? "", "@id", p.Id);
                var adres = p.Adresy.FirstOrDefault()?.Szczegoly;
                if (adres != null)
                {
                    string lokal = string.IsNullOrEmpty(adres.NrLokalu) ? "" : "/" + adres.NrLokalu;
                    string linia = string.Format("{0} {1}{2}, {3} {4}", adres.Ulica, adres.NrDomu, lokal, adres.KodPocztowy, adres.Miejscowosc).Trim(' ', ',');
                    int idAdresu = Dodaj("INSERT INTO " + M + "[Adresy] (LiniaCalosc) VALUES (@l)", "@l", linia);
                    Wykonaj("INSERT INTO " + M + "[Adresy_AdresPodmiotu] (Id, PodmiotAdresuPodstawowego_Id) VALUES (@a, @p)", "@a", idAdresu, "@p", p.Id);
                }
            });
            podmioty[p.Id] = p;
        }

        #endregion

        #region Documents

        private static Dokument NowyDokument(TypDokumentu typ)
        {
            switch (typ)
            {
                case TypDokumentu.PrzychodWewnetrzny: return new DokumentPW { Typ = typ };
                case TypDokumentu.RozchodWewnetrzny: return new DokumentRW { Typ = typ };
                case TypDokumentu.PrzyjecieZewnetrzne: return new DokumentPZ { Typ = typ };
                case TypDokumentu.WydanieZewnetrzne: return new DokumentWZ { Typ = typ };
                case TypDokumentu.FakturaSprzedazy: return new DokumentFS { Typ = typ };
                case TypDokumentu.FakturaZakupu: return new DokumentFZ { Typ = typ };
                case TypDokumentu.PrzyjecieMiedzymagazynowe: return new DokumentMM { Typ = typ };
                case TypDokumentu.ZamowienieDoDostawcy: return new DokumentZD { Typ = typ };
                case TypDokumentu.ZamowienieOdKlienta: return new DokumentZK { Typ = typ };
                default: return new Dokument { Typ = typ };
            }
        }

        /// <summary>The documents with their positions.</summary>
        public List<Dokument> Dokumenty
        {
            get
            {
                var listaTowarow = Asortymenty;
                var listaMagazynow = Magazyny;
                var listaPodmiotow = Podmioty;
                var listaKategorii = Kategorie;
                var lista = new List<Dokument>();
                var nowe = new Dictionary<int, Dokument>();
                foreach (DataRow r in Tabela("SELECT Id, Typ, NumerWewnetrzny_PelnaSygnatura, DataWprowadzenia, TerminRealizacji, Uwagi, MagazynId, StatusDokumentuId, " +
                    "Podmiot_Id, KategoriaDokumentu_Id FROM " + M + "[Dokumenty] ORDER BY Id").Rows)
                {
                    int id = Convert.ToInt32(r["Id"]);
                    // documents already read keep their object, which the process edits and saves
                    if (dokumenty.TryGetValue(id, out var znany))
                    {
                        lista.Add(znany);
                        continue;
                    }
                    var d = NowyDokument((TypDokumentu)Convert.ToInt32(r["Typ"]));
                    d.Id = id;
                    nowe[id] = d;
                    d.NumerWewnetrzny.PelnaSygnatura = Tekst(r["NumerWewnetrzny_PelnaSygnatura"]);
                    d.DataWprowadzenia = Convert.ToDateTime(r["DataWprowadzenia"]);
                    d.TerminRealizacji = r["TerminRealizacji"] is DBNull ? (DateTime?)null : Convert.ToDateTime(r["TerminRealizacji"]);
                    d.Uwagi = Tekst(r["Uwagi"]);
                    d.Magazyn = listaMagazynow.FirstOrDefault(m => m.Id == Id(r["MagazynId"]));
                    d.StatusDokumentu = Statusy.FirstOrDefault(s => s.Id == Id(r["StatusDokumentuId"]));
                    d.Podmiot = listaPodmiotow.FirstOrDefault(p => p.Id == Id(r["Podmiot_Id"]));
                    d.KategoriaDokumentu = listaKategorii.FirstOrDefault(k => k.Id == Id(r["KategoriaDokumentu_Id"]));
                    lista.Add(d);
                }
                if (nowe.Count == 0)
                    return lista;
                foreach (DataRow r in Tabela("SELECT Id, Dokument_Id, AsortymentAktualnyId, JednostkaMiaryAsId, Ilosc, Cena_NettoPoRabacie, Wartosc_NettoPoRabacie, " +
                    "JednostkowyKosztMagazynowy, Opis FROM " + M + "[PozycjeDokumentu] ORDER BY Id").Rows)
                {
                    if (!nowe.TryGetValue(Convert.ToInt32(r["Dokument_Id"]), out var d))
                        continue;
                    var p = new PozycjaDokumentu { Id = Convert.ToInt32(r["Id"]), Dokument = d };
                    p.AsortymentAktualny = listaTowarow.FirstOrDefault(a => a.Id == Convert.ToInt32(r["AsortymentAktualnyId"]));
                    p.JednostkaMiary = p.AsortymentAktualny?.JednostkiMiar.FirstOrDefault(j => j.Id == Id(r["JednostkaMiaryAsId"]));
                    p.Ilosc = Liczba(r["Ilosc"]);
                    p.Cena.NettoPrzedRabatem = Liczba(r["Cena_NettoPoRabacie"]);
                    p.Wartosc.NettoPoRabacie = Liczba(r["Wartosc_NettoPoRabacie"]);
                    p.JednostkowyKosztMagazynowy = Liczba(r["JednostkowyKosztMagazynowy"]);
                    p.Opis = Tekst(r["Opis"]);
                    d.Pozycje.Add(p);
                }
                foreach (var d in nowe.Values)
                    dokumenty[d.Id] = d;
                return lista;
            }
        }

        /// <summary>
        /// Writes the document and its positions (a new one gets its number: symbol, number of its kind, year), with
        /// the values and warehouse costs that the positions make.
        /// </summary>
        internal void Zapisz(Dokument dokument, string symbol)
        {
            WTransakcji(() =>
            {
                object[] naglowek = { "@t", (int)dokument.Typ, "@d", dokument.DataWprowadzenia, "@tr", dokument.TerminRealizacji, "@u", dokument.Uwagi ?? "",
                    "@m", dokument.Magazyn?.Id, "@s", dokument.StatusDokumentu?.Id ?? 0, "@p", dokument.Podmiot?.Id, "@k", dokument.KategoriaDokumentu?.Id, "@id", dokument.Id };
                if (dokument.Id == 0)
                {
                    int nr = Convert.ToInt32(Skalar("SELECT COUNT(*) FROM " + M + "[Dokumenty] WHERE Typ = @t", "@t", (int)dokument.Typ)) + 1;
                    dokument.NumerWewnetrzny.PelnaSygnatura = string.Format("{0} {1}/{2}", symbol, nr, dokument.DataWprowadzenia.Year);
                    dokument.Id = Dodaj("INSERT INTO " + M + "[Dokumenty] (Typ, NumerWewnetrzny_PelnaSygnatura, DataWprowadzenia, TerminRealizacji, Uwagi, MagazynId, " +
                        "StatusDokumentuId, Podmiot_Id, KategoriaDokumentu_Id) VALUES (@t, @n, @d, @tr, @u, @m, @s, @p, @k)",
                        naglowek.Concat(new object[] { "@n", dokument.NumerWewnetrzny.PelnaSygnatura }).ToArray());
                    dokumenty[dokument.Id] = dokument;
                }
                else
                    Wykonaj("UPDATE " + M + "[Dokumenty] SET DataWprowadzenia = @d, TerminRealizacji = @tr, Uwagi = @u, MagazynId = @m, StatusDokumentuId = @s, " +
                        "Podmiot_Id = @p, KategoriaDokumentu_Id = @k WHERE Id = @id", naglowek);
                foreach (var p in dokument.Pozycje)
                {
                    p.Dokument = dokument;
                    if (p.JednostkowyKosztMagazynowy == 0m && p.AsortymentAktualny != null)
                        p.JednostkowyKosztMagazynowy = p.Cena.NettoPrzedRabatem > 0 ? p.Cena.NettoPrzedRabatem : p.AsortymentAktualny.CenaEwidencyjna;
                    p.Wartosc.NettoPoRabacie = Math.Round(p.Cena.NettoPoRabacie * p.Ilosc, 2);
                    if (p.Wartosc.BruttoPoRabacie == 0m)
                        p.Wartosc.BruttoPoRabacie = Math.Round(p.Wartosc.NettoPoRabacie * 1.23m, 2);
                    object[] wartosci = { "@d", dokument.Id, "@a", p.AsortymentAktualny.Id, "@j", p.JednostkaMiary?.Id, "@i", p.Ilosc, "@c", p.Cena.NettoPoRabacie,
                        "@w", p.Wartosc.NettoPoRabacie, "@jk", p.JednostkowyKosztMagazynowy, "@k", p.KosztMagazynowy, "@o", p.Opis ?? "", "@id", p.Id };
                    if (p.Id == 0)
                    {
                        p.Id = Dodaj("INSERT INTO " + M + "[PozycjeDokumentu] (Dokument_Id, AsortymentAktualnyId, JednostkaMiaryAsId, Ilosc, Cena_NettoPoRabacie, " +
                            "Wartosc_NettoPoRabacie, JednostkowyKosztMagazynowy, KosztMagazynowy, Opis) VALUES (@d, @a, @j, @i, @c, @w, @jk, @k, @o)", wartosci);
                    }
                    else
                        Wykonaj("UPDATE " + M + "[PozycjeDokumentu] SET AsortymentAktualnyId = @a, JednostkaMiaryAsId = @j, Ilosc = @i, Cena_NettoPoRabacie = @c, " +
                            "Wartosc_NettoPoRabacie = @w, JednostkowyKosztMagazynowy = @jk, KosztMagazynowy = @k, Opis = @o WHERE Id = @id", wartosci);
                }
                var zostaja = new HashSet<int>(dokument.Pozycje.Select(p => p.Id));
                foreach (DataRow r in Tabela("SELECT Id FROM " + M + "[PozycjeDokumentu] WHERE Dokument_Id = @d", "@d", dokument.Id).Rows)
                    if (!zostaja.Contains(Convert.ToInt32(r["Id"])))
                        Wykonaj("DELETE FROM " + M + "[PozycjeDokumentu] WHERE Id = @id", "@id", r["Id"]);
                decimal towary = dokument.Pozycje.Where(p => !p.AsortymentAktualny.Rodzaj.CzyUsluga()).Sum(p => p.Wartosc.NettoPoRabacie);
                decimal uslugi = dokument.Pozycje.Where(p => p.AsortymentAktualny.Rodzaj.CzyUsluga()).Sum(p => p.Wartosc.NettoPoRabacie);
                Wykonaj("UPDATE " + M + "[Dokumenty] SET Wartosc_NettoPoRabacie = @w, WartoscTowarowNetto = @t, WartoscUslugNetto = @u, KosztMagazynowyUslug = @ku, " +
                    "KosztMagazynowyTowarowWydanych = @kw, KosztMagazynowyTowarowPrzyjetych = @kp WHERE Id = @id",
                    "@w", towary + uslugi, "@t", towary, "@u", uslugi, "@ku", dokument.KosztMagazynowyUslug, "@kw", dokument.KosztMagazynowyTowarowWydanych,
                    "@kp", dokument.KosztMagazynowyTowarowPrzyjetych, "@id", dokument.Id);
            });
        }

        internal void Usun(Dokument dokument)
        {
            WTransakcji(() =>
            {
                Wykonaj("DELETE FROM " + M + "[PozycjeDokumentu] WHERE Dokument_Id = @id", "@id", dokument.Id);
                Wykonaj("DELETE FROM " + M + "[Dokumenty] WHERE Id = @id", "@id", dokument.Id);
            });
            dokumenty.Remove(dokument.Id);
        }

        #endregion
    }
}
