// Stand-in for the company database of the InsERT GT systems (Subiekt GT, Navireo): it lives on SQL Server (here
// the SQL Server stand-in, stubs/SqlServer) in the tables and columns that the warehouse connectors' own SQL reads
// (stubs/InsERT/firma-gt.sql makes them). The automation objects of Gt.Typy.cs, Gt.Kontrahenci.cs and Navireo.cs
// read and write these rows; every statement takes its values as parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;

namespace InsERT
{
    /// <summary>Opens the company database that an automation object is given (server, database and login).</summary>
    public static class DaneGT
    {
        public static BazaGT Baza(string serwer, string nazwa, string uzytkownik, string haslo, bool autentykacjaWindows)
        {
            // the automation server is a process of its own: it takes no part in the caller's ambient transaction
            var builder = new SqlConnectionStringBuilder { DataSource = serwer ?? "", InitialCatalog = nazwa ?? "", Enlist = false };
            if (autentykacjaWindows)
                builder.IntegratedSecurity = true;
            else
            {
                builder.UserID = uzytkownik ?? "";
                builder.Password = haslo ?? "";
            }
            return new BazaGT(builder.ConnectionString, nazwa);
        }
    }

    /// <summary>One company database: operators, warehouses, goods, stocks, contractors and documents, in SQL.</summary>
    public class BazaGT
    {
        public BazaGT(string polaczenie, string nazwa)
        {
            Polaczenie = polaczenie;
            Nazwa = nazwa;
        }

        public string Polaczenie { get; }
        public string Nazwa { get; }
        public string Wersja { get; set; } = "1.0";

        /// <summary>The company's full name (its own address, type 8); empty when the database holds no company.</summary>
        public string PodmiotNazwa
        {
            get { return Convert.ToString(Skalar("SELECT adr_NazwaPelna FROM adr__Ewid WHERE adr_TypAdresu = 8")) ?? ""; }
            set
            {
                if (Wykonaj("UPDATE adr__Ewid SET adr_NazwaPelna = @n, adr_Nazwa = @n WHERE adr_TypAdresu = 8", "@n", value) == 0)
                    Wykonaj("INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Nazwa, adr_NazwaPelna) VALUES (0, 8, @n, @n)", "@n", value);
            }
        }

        #region SQL

        private SqlConnection transakcja;
        private SqlTransaction transakcjaSql;

        private SqlCommand Polecenie(SqlConnection conn, string sql, object[] parametry)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            if (conn == transakcja)
                cmd.Transaction = transakcjaSql;
            for (int i = 0; i + 1 < parametry.Length; i += 2)
                cmd.Parameters.AddWithValue((string)parametry[i], parametry[i + 1] ?? DBNull.Value);
            return cmd;
        }

        private T Wykonaj<T>(Func<SqlConnection, T> praca)
        {
            if (transakcja != null)
                return praca(transakcja);
            using (var conn = new SqlConnection(Polaczenie))
            {
                conn.Open();
                return praca(conn);
            }
        }

        /// <summary>Rows of a query; parameters come in name, value pairs.</summary>
        public DataTable Tabela(string sql, params object[] parametry)
        {
            return Wykonaj(conn =>
            {
                var tabela = new DataTable();
                using (var cmd = Polecenie(conn, sql, parametry))
                using (var reader = cmd.ExecuteReader())
                    tabela.Load(reader);
                return tabela;
            });
        }

        public object Skalar(string sql, params object[] parametry)
        {
            return Wykonaj(conn =>
            {
                using (var cmd = Polecenie(conn, sql, parametry))
                {
                    object w = cmd.ExecuteScalar();
                    return w is DBNull ? null : w;
                }
            });
        }

        public int Wykonaj(string sql, params object[] parametry)
        {
            return Wykonaj(conn =>
            {
                using (var cmd = Polecenie(conn, sql, parametry))
                    return cmd.ExecuteNonQuery();
            });
        }

        /// <summary>Inserts a row and gives its identity.</summary>
        public int Dodaj(string sql, params object[] parametry)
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

        #endregion

        #region Operators and users

        /// <summary>
        /// The name of the active operator given by identifier, "Nazwisko Imię" or id, when the password is his;
        /// otherwise null.
        /// </summary>
        public string SprawdzOperatora(string nazwa, string haslo, bool bezHasla = false)
        {
            foreach (DataRow r in Tabela("SELECT uz_Id, uz_Identyfikator, uz_Imie, uz_Nazwisko, uz_Haslo FROM pd_Uzytkownik WHERE uz_Status = 1").Rows)
            {
                string pelna = (r["uz_Nazwisko"].ToString().TrimEnd() + " " + r["uz_Imie"].ToString().TrimEnd()).Trim();
                bool ten = string.Equals(r["uz_Identyfikator"].ToString().Trim(), (nazwa ?? "").Trim(), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(pelna, (nazwa ?? "").Trim(), StringComparison.OrdinalIgnoreCase)
                    || r["uz_Id"].ToString() == (nazwa ?? "").Trim();
                if (ten && (bezHasla || r["uz_Haslo"].ToString() == (haslo ?? "")))
                    return pelna;
            }
            return null;
        }

        public int IdOperatora(string pelnaNazwa)
        {
            foreach (DataRow r in Tabela("SELECT uz_Id, uz_Imie, uz_Nazwisko FROM pd_Uzytkownik").Rows)
                if ((r["uz_Nazwisko"].ToString().TrimEnd() + " " + r["uz_Imie"].ToString().TrimEnd()).Trim() == pelnaNazwa)
                    return Convert.ToInt32(r["uz_Id"]);
            return 0;
        }

        /// <summary>Adds an active operator (a user of the database) with his password.</summary>
        public int DodajOperatora(string identyfikator, string imie, string nazwisko, string haslo)
        {
            return Dodaj("INSERT INTO pd_Uzytkownik (uz_Identyfikator, uz_Imie, uz_Nazwisko, uz_Status, uz_Haslo) VALUES (@i, @im, @n, 1, @h)",
                "@i", identyfikator, "@im", imie ?? "", "@n", nazwisko ?? "", "@h", haslo ?? "");
        }

        public Uzytkownik WczytajUzytkownika(int id)
        {
            var t = Tabela("SELECT uz_Id, uz_Imie, uz_Nazwisko FROM pd_Uzytkownik WHERE uz_Id = @id", "@id", id);
            if (t.Rows.Count == 0)
                return null;
            return new Uzytkownik { Identyfikator = id, Imie = t.Rows[0]["uz_Imie"].ToString(), Nazwisko = t.Rows[0]["uz_Nazwisko"].ToString() };
        }

        #endregion

        #region Goods, contractors and documents

        public List<int> IdTowarow()
        {
            return Tabela("SELECT tw_Id FROM tw__Towar ORDER BY tw_Id").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
        }

        public List<Towar> Towary { get { return IdTowarow().Select(id => ZnajdzTowar(id)).ToList(); } }
        public List<Kontrahent> Kontrahenci
        {
            get { return Tabela("SELECT kh_Id FROM kh__Kontrahent ORDER BY kh_Id").Rows.Cast<DataRow>().Select(r => ZnajdzKontrahenta(Convert.ToInt32(r[0]))).ToList(); }
        }
        public List<SuDokument> Dokumenty
        {
            get { return Tabela("SELECT dok_Id FROM dok__Dokument ORDER BY dok_Id").Rows.Cast<DataRow>().Select(r => ZnajdzDokument(Convert.ToInt32(r[0]))).ToList(); }
        }

        /// <summary>A goods card with its net price (price level 1); it is saved at once.</summary>
        public Towar DodajTowar(string symbol, string nazwa, decimal cenaNetto, TowarRodzajEnum rodzaj = TowarRodzajEnum.gtaTowarRodzajTowar)
        {
            var towar = new Towar(this) { Identyfikator = DBNull.Value, Symbol = symbol, Nazwa = nazwa, Rodzaj = (int)rodzaj };
            towar.Ceny.Dodaj(new TwCena { Nazwa = "Detaliczna", Netto = cenaNetto, Brutto = Math.Round(cenaNetto * 1.23m, 2) });
            towar.Zapisz();
            return towar;
        }

        public Kontrahent DodajKontrahenta(string symbol, string nazwa)
        {
            var kh = new Kontrahent(this) { Symbol = symbol, Nazwa = nazwa, NazwaPelna = nazwa };
            kh.Zapisz();
            return kh;
        }

        public int DodajMagazyn(string symbol, string nazwa)
        {
            return Dodaj("INSERT INTO sl_Magazyn (mag_Symbol, mag_Nazwa, mag_Status) VALUES (@s, @n, 1)", "@s", symbol, "@n", nazwa);
        }

        internal Towar ZnajdzTowar(object idLubSymbol)
        {
            var t = idLubSymbol is string symbol
                ? Tabela("SELECT * FROM tw__Towar LEFT JOIN tw_Cena ON tc_IdTowar = tw_Id WHERE tw_Symbol = @s", "@s", symbol.Trim())
                : Tabela("SELECT * FROM tw__Towar LEFT JOIN tw_Cena ON tc_IdTowar = tw_Id WHERE tw_Id = @id", "@id", Convert.ToInt32(idLubSymbol));
            return t.Rows.Count == 0 ? null : new Towar(this, t.Rows[0]);
        }

        internal Kontrahent ZnajdzKontrahenta(object idLubSymbol)
        {
            const string sql = "SELECT kh__Kontrahent.*, adr_Nazwa, adr_NazwaPelna, adr_Nip, adr_Adres, adr_Kod, adr_Miejscowosc FROM kh__Kontrahent "
                + "LEFT JOIN adr__Ewid ON adr_IdObiektu = kh_Id AND adr_TypAdresu = 1 WHERE ";
            var t = idLubSymbol is string symbol
                ? Tabela(sql + "kh_Symbol = @s", "@s", symbol.Trim())
                : Tabela(sql + "kh_Id = @id", "@id", Convert.ToInt32(idLubSymbol));
            return t.Rows.Count == 0 ? null : new Kontrahent(this, t.Rows[0]);
        }

        internal SuDokument ZnajdzDokument(object idLubNumer, bool obiektIdWgTypu = false)
        {
            var t = idLubNumer is string numer
                ? Tabela("SELECT * FROM dok__Dokument WHERE dok_NrPelny = @n", "@n", numer.Trim())
                : Tabela("SELECT * FROM dok__Dokument WHERE dok_Id = @id", "@id", Convert.ToInt32(idLubNumer));
            return t.Rows.Count == 0 ? null : new SuDokument(this, t.Rows[0], obiektIdWgTypu);
        }

        #endregion

        #region Stocks

        /// <summary>Quantity on hand of the goods in the warehouse: what is left of its receipts, free or reserved.</summary>
        public decimal Stan(int magazynId, int towarId)
        {
            return Convert.ToDecimal(Skalar("SELECT SUM(mr_Pozostalo) FROM dok_MagRuch WHERE mr_DoId IS NULL AND mr_MagId = @m AND mr_TowId = @t",
                "@m", magazynId, "@t", towarId) ?? 0m) + Rezerwacja(magazynId, towarId);
        }

        /// <summary>Quantity reserved by orders on the receipts of the goods in the warehouse.</summary>
        public decimal Rezerwacja(int magazynId, int towarId)
        {
            return Convert.ToDecimal(Skalar("SELECT SUM(md_Ilosc) FROM dok_MagDysp JOIN dok_MagRuch ON mr_Id = md_Id WHERE mr_MagId = @m AND mr_TowId = @t",
                "@m", magazynId, "@t", towarId) ?? 0m);
        }

        /// <summary>Warehouses in which the goods has or had stock.</summary>
        internal List<int> MagazynyTowaru(int towarId)
        {
            return Tabela("SELECT DISTINCT mr_MagId FROM dok_MagRuch WHERE mr_TowId = @t ORDER BY mr_MagId", "@t", towarId)
                .Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
        }

        /// <summary>
        /// Brings the stock of the goods in the warehouse to the quantity by a receipt (PW) or an issue (RW)
        /// of the difference, at the goods' net price.
        /// </summary>
        public void UstawStan(int magazynId, int towarId, decimal ilosc)
        {
            decimal roznica = ilosc - Stan(magazynId, towarId);
            if (roznica == 0)
                return;
            var dok = new SuDokument(this, roznica > 0 ? SubiektDokumentEnum.gtaSubiektDokumentPW : SubiektDokumentEnum.gtaSubiektDokumentRW) { MagazynNadawczyId = magazynId };
            dok.Uwagi = "Zmiana stanu";
            SuPozycja poz = dok.Pozycje.Dodaj(towarId);
            poz.IloscJm = Math.Abs(roznica);
            dok.Zapisz();
        }

        #endregion
    }
}
