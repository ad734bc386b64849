/*
 * Reads warehouse data straight from the SQL Server database of a Nexo installation and serves it
 * through the IMagazyn members: stock and reservations per product and warehouse, units of measure
 * with their converters, document values, contents and dates, own company details, product groups
 * and flags. Callers set AppConnStr and SqlBaza first, and AlrizoDbName as well before
 * UpdateTowary, because each instance query opens its own connection from AppConnStr and splices
 * the trimmed database name into three-part table names. The Fill methods clear a table of the
 * shared DsMagazyn dataset and then reload it with operators, warehouses, contractors, employees
 * or categories, and GetPrac and GetKategId fill their table on first use. UpdateTowary builds the
 * xpoTowViewMag view, which joins local xpoTowary rows with Nexo assortments, and copies its rows
 * into xpoTowView. The GetStan overloads and the single-product unit lookup reuse the
 * multi-product queries and issue no SQL of their own.
 */
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types.Modele.Towary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;

namespace Alrizo.Nexo.MagazynWWW
{
    public partial class NexoMagazynWWW : IMagazyn, IDisposable
    {
        #region Pola klasy

        /// <summary>
        /// Static, so one logger under the "NexoMagazyn" name is created per process and shared by
        /// all instances.
        /// </summary>
        private static Logger _logger = new Logger("NexoMagazyn");

        /// <summary>
        /// Read once per instance from appSettings; when the NexoNazwaCennika key is absent the
        /// name falls back to "Detaliczny".
        /// </summary>
        private string nexoNazwaCennika = ConfigurationManager.AppSettings["NexoNazwaCennika"] ?? "Detaliczny";
        /// <summary>
        /// Schema-qualified assortment table name with no database prefix in front of it.
        /// </summary>
        private string nazwaTabeliTowarow = "[ModelDanychContainer].[Asortymenty]";
        /// <summary>
        /// One typed dataset per instance: the Fill methods clear and refill its tables, and the
        /// Pobierz wrappers return this same object, so every holder of it sees the latest refill.
        /// </summary>
        public DatasetMagazyn DsMagazyn { get; } = new DatasetMagazyn();
        /// <summary>
        /// Default value returned by DokRp until a caller sets another.
        /// </summary>
        public string dokRp = "ZK";
        public string sqlUser = "";
        public string sqlPass = "";
        /// <summary>
        /// Connection string for the server that hosts the Nexo database; each instance method
        /// opens and closes its own connection from it, and none is kept open between calls.
        /// </summary>
        private string appConnStr;
        private string[] cechyTwName;
        /// <summary>
        /// Database holding the program's own xpo objects; UpdateTowary uses it in its USE
        /// statement and as the source of xpoTowary.
        /// </summary>
        private string alrizoDbName;
        /// <summary>
        /// Nexo database name, trimmed and placed in brackets in every query as
        /// [name].[ModelDanychContainer].[...]; it must be set before any read.
        /// </summary>
        private string sqlBaza;
        private bool uwzgledniajRealizacjeZamowien;
        /// <summary>
        /// Backing field for DataDokumentow; null means the current time is used when the value is
        /// read.
        /// </summary>
        private DateTime? dataDokumentow;
        public const string KhRezerw = "REZERWACJA";
        protected const string RealizacjaWMozarcie = "#Realizowane w Mozarcie#";
        public bool sqlTrust;
        private XmlTextWriter logApi;
        public string sqlSerwer;
        #endregion Pola klasy

        #region Właściwości klasy (get/set fields)
        public string AppConnStr
        {
            set => appConnStr = value;
            get => appConnStr;
        }
        /// <summary>
        /// Appends Connect Timeout=1000 to AppConnStr; SqlClient reads that keyword in seconds, so
        /// opening a connection can wait much longer than with the default.
        /// </summary>
        private string PolaczenieZDuzymTimeoutem => $"{AppConnStr};Connect Timeout=1000";
        /// <summary>
        /// Built on the first read through GetCechyTwName and cached, so every later read returns
        /// the same array of fifteen names.
        /// </summary>
        public string[] CechyTwName
        {
            get
            {
                if (cechyTwName == null)
                {
                    cechyTwName = GetCechyTwName();
                }
                return cechyTwName;
            }
        }
        public string DokRp { get => dokRp; set => dokRp = value; }
        /// <summary>
        /// The getter never yields null: an unset value becomes DateTime.Now at each read, so two
        /// reads can differ, and assigning null brings that behaviour back.
        /// </summary>
        public DateTime? DataDokumentow { get => dataDokumentow ?? DateTime.Now; set => dataDokumentow = value; }
        public string AlrizoDbName { get => alrizoDbName; set => alrizoDbName = value; }
        public string SqlBaza { get => sqlBaza; set => sqlBaza = value; }
        public bool UwzgledniajRealizacjeZamowien { get => uwzgledniajRealizacjeZamowien; set => uwzgledniajRealizacjeZamowien = value; }
        /// <summary>
        /// Tags this implementation as the Nexo warehouse system.
        /// </summary>
        protected SystemMagazynowy magSysName()
        {
            return SystemMagazynowy.Nexo;
        }

        #endregion Właściwości klasy (get/set fields)

        #region Pobranie stanów magazynowych towarów, jednostek pomiarowych i ich przeliczników

        /// <summary>
        /// Metoda pobiera dla podanych w parametrze towarów ich stany magazynowe dla podanych w parametrze magazynów.
        /// Jeśli chodzi o ilość zarezerwowanych pozycji to przy wyliczaniu rezerwacji brane jest pod uwagę czy przy danej rezerwacji
        /// wymagane było uruchomienie procedury magazynowej w systemie Nexo. Jeśli tak to blokada była sumaryczna i wartość właściwości Rezerwacje wynosi 0.
        /// Brak wymaganej wartości właściwości Rezerwacje oznacza, że przy rezerwacji wymagane było uruchomienie procedury magazynowe i wszystkie dostepne z danego asortymentu
        /// w podanym magazynie zostały zarezerwowane.
        /// </summary>
        /// <param name="idMagazynow">tablica przchowująca listę identyfikatorów magazynów, które mają zostać uwzględnione przy pobieraniu stanów magazynowych</param>
        /// <param name="idTowarow">tablica przechowyująca ID towrów, dla których pobrane mają zostać stany magazynowe</param>
        public IList<StanMagazynowyTowaru> PobierzStanyMagazynoweDlaTowarow(int[] idMagazynow, int[] idTowarow)
        {
            // Passes both arrays on unchanged, so both method names run the same query and return
            // the same result.
            return PobierzStanyMagazynoweDlaTowarowNaDate(idMagazynow, idTowarow);
        }

        /// <summary>
        /// Metoda pobiera dla podanych w parametrze towarów ich stany magazynowe dla podanych w parametrze magazynów.
        /// Jeśli chodzi o ilość zarezerwowanych pozycji to przy wyliczaniu rezerwacji brane jest pod uwagę czy przy danej rezerwacji
        /// wymagane było uruchomienie procedury magazynowej w systemie Nexo. Jeśli tak to blokada była sumaryczna i wartość właściwości Rezerwacje wynosi 0.
        /// Brak wymaganej wartości właściwości Rezerwacje oznacza, że przy rezerwacji wymagane było uruchomienie procedury magazynowe i wszystkie dostepne z danego asortymentu
        /// w podanym magazynie zostały zarezerwowane.
        /// </summary>
        /// <param name="idMagazynow">tablica przchowująca listę identyfikatorów magazynów, które mają zostać uwzględnione przy pobieraniu stanów magazynowych</param>
        /// <param name="idTowarow">tablica przechowyująca ID towrów, dla których pobrane mają zostać stany magazynowe</param>
        public IList<StanMagazynowyTowaru> PobierzStanyMagazynoweDlaTowarowNaDate(int[] idMagazynow, int[] idTowarow)
        {
            List<StanMagazynowyTowaru> stany = new List<StanMagazynowyTowaru>();
            // A null or empty array on either side returns an empty list without contacting the
            // database. An array holding only zeros passes this check and leads to the
            // all-warehouses query below.
            if (idMagazynow == null || idMagazynow.Count() == 0 || idTowarow == null || idTowarow.Count() == 0)
            {
                return stany;
            }

            string idTowarowAsString = string.Join(",", idTowarow);
            // Zero ids are dropped, so {0, 2, 5} becomes "2,5"; the same filter picks the query
            // variant below.
            string idMagazynowAsString = string.Join(",", idMagazynow.Where(i => i != 0));
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // With at least one nonzero warehouse id, rows are grouped per product and
                // warehouse. Otherwise stock is summed over all warehouses per product and the
                // fourth column is a literal 0: product 7 with 4 units in warehouse 1 and 6 in
                // warehouse 2, asked with {0}, yields one row with Stan 10 and IdMagazynu 0.
                if (idMagazynow.Where(i => i != 0).Count() > 0)
                {
                                cmd.CommandText = $@"
				    SELECT Asortyment_Id,
					    Sum(IloscDostepna) AS Stan,
                        Sum(IloscZarezerwowanaIlosciowo) AS Rez,
                        Magazyn_Id
				    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[StanyMagazynowe]
                   WHERE (Asortyment_Id IN ({idTowarowAsString}) )
                     AND Magazyn_Id in ({idMagazynowAsString})
                   GROUP BY Asortyment_Id, Magazyn_Id
			        ";
                }
                else
                {
                                cmd.CommandText = $@"
				    SELECT Asortyment_Id,
					    Sum(IloscDostepna) AS Stan,
                        Sum(IloscZarezerwowanaIlosciowo) AS Rez,
                        0
				    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[StanyMagazynowe]
                   WHERE (Asortyment_Id IN ({idTowarowAsString}) )                     
                   GROUP BY Asortyment_Id
			        ";
                }

                cmd.Connection.Open();
                // Columns are read by position, so both query variants must keep the order
                // product, stock, reserved, warehouse. A product with no stock rows gets no entry
                // in the list at all.
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    StanMagazynowyTowaru stan = new StanMagazynowyTowaru();
                    stan.IdTowaruWSystemiMagazynowym = dr.GetInt32(0);
                    stan.Stan = dr.GetDecimal(1);
                    stan.Rezerwacje = dr.GetDecimal(2);
                    stan.IdMagazynu = dr.GetInt32(3);
                    stany.Add(stan);
                }
                conn.Close();
                cmd.Dispose();
            }
            return stany;
        }
        public IEnumerable<Jednostka> PobierzJednostki(bool wymusOdswiezenie, int? idTowaru)
        {
            List<Jednostka> jednostki = new List<Jednostka>();
            if (idTowaru != null)
            {
                // The dictionary has keys only for products that have unit rows, and with a single
                // requested id a nonzero count means that key exists; the lookup then runs a
                // second time to fetch the list.
                if (PobierzJednostkiTowaru(new int[] { idTowaru.Value }).Count > 0)
                {
                    jednostki.AddRange(PobierzJednostkiTowaru(new int[] { idTowaru.Value })[idTowaru.Value]);
                }
            }
            else
            {
                using (SqlConnection conn = new SqlConnection(AppConnStr))
                {
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandType = CommandType.Text;
                    // This branch loads only Symbol and Precyzja for every unit in the database;
                    // Przelicznik and SymbolJednostkiNadrzednej keep their defaults.
                    cmd.CommandText = $@"
                SELECT Symbol AS jm, Precyzja AS Precyzja FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[JednostkiMiar]
			";
                    cmd.Connection.Open();
                    SqlDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        jednostki.Add(new Jednostka() { Kod = dr.GetString(0), Precyzja = dr.GetInt32(1) });
                    }
                }
            }
            return jednostki;
        }

        public Dictionary<int, IList<Jednostka>> PobierzJednostkiTowaru(int[] idTowarow)
        {
            // An empty array skips the query and returns an empty dictionary; products that have
            // no unit rows get no key, so callers have to check ContainsKey or the count.
            string idTowarowAsString = string.Join(",", idTowarow);
            Dictionary<int, IList<Jednostka>> jednostki = new Dictionary<int, IList<Jednostka>>();
            if (idTowarow.Length != 0)
            {
                using (SqlConnection conn = new SqlConnection(AppConnStr))
                {
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandType = CommandType.Text;
                    // Each unit assigned to a product is one row. The left joins add the converter
                    // to its parent unit when one exists, so a unit without a parent leaves
                    // Przelicznik and SymbolJednostkiNadrzednej unset, and a unit that is
                    // subordinate in more than one converter appears once for each converter.
                    cmd.CommandText = $@"
                SELECT jma.[Asortyment_Id] AS IdTowaru, jm.Symbol AS JednostkaMiary, LiczbaJednostkiNadrzednej as przelicznik,jmNadrzedna.Symbol AS SymbolJednostkiNadrzednej
                FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[JednostkiMiarAsortymentow] jma 
                inner join  [{sqlBaza.Trim()}].[ModelDanychContainer].[JednostkiMiar] jm on jm.Id = jma.JednostkaMiary_Id
                left outer join [{sqlBaza.Trim()}].[ModelDanychContainer].[PrzelicznikiJednostekMiarAsortymentu] przeliczniki on przeliczniki.JednostkaPodrzedna_Id = jma.Id
                left outer join [{sqlBaza.Trim()}].[ModelDanychContainer].[JednostkiMiarAsortymentow] jmaNadrzedna on jmaNadrzedna.Id = przeliczniki.JednostkaNadrzedna_Id
                left outer join [{sqlBaza.Trim()}].[ModelDanychContainer].[JednostkiMiar] jmNadrzedna on jmNadrzedna.Id = jmaNadrzedna.JednostkaMiary_Id
                WHERE jma.Asortyment_Id in ({idTowarowAsString})                
			";
                    cmd.Connection.Open();
                    SqlDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        int idTowaru = dr.GetInt32(0);
                        // The first row of a product creates its list, and later rows with the
                        // same id append to it.
                        if (!jednostki.ContainsKey(idTowaru))
                        {
                            jednostki.Add(idTowaru, new List<Jednostka>());
                        }
                        Jednostka jednostka = new Jednostka();
                        if (!dr.IsDBNull(1))
                        {
                            jednostka.Kod = dr.GetString(1);
                        }
                        if (!dr.IsDBNull(2))
                        {
                            jednostka.Przelicznik = dr.GetDecimal(2);
                        }
                        if (!dr.IsDBNull(3))
                        {
                            jednostka.SymbolJednostkiNadrzednej = dr.GetString(3);
                        }
                        jednostki[idTowaru].Add(jednostka);
                    }
                }
            }
            return jednostki;
        }

        #endregion Pobranie stanów magazynowych towarów, jednostek pomiarowych i ich przeliczników

        #region Konstruktor, destruktor

        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        public NexoMagazynWWW()
        {
        }

        /// <summary>
        /// Destruktor klasy.
        /// </summary>
        ~NexoMagazynWWW()
        {

        }
        #endregion Konstruktor, destruktor

        #region Metody obsługi tabeli towarów
        public void LogOut()
        {
            // After this, SqlBaza has to be set again before further reads, since every query
            // embeds that name.
            sqlBaza = "";
        }

        private void czekaj()
        {
        }


        /// <summary>
        /// Przepisuje widok towarów nexo (xpoTowViewMag) do widoku towarów programu (xpoTowView, klucz TowId): nowe towary
        /// dostają wiersz, dane kartoteki (kod, nazwa, opis, grupa, jednostka, cena, rodzaj, cechy, blokada) są przepisywane.
        /// </summary>
        internal const string PrzepisanieWidokuTowarow = @"
INSERT INTO xpoTowView (TowId, LocalId, TypSkladnika, Tpz, Tj, TransportNarzut, WielkoscPartii, Tkw, TypStawki, Stawka, [ProcentBraków], Precyzja,
    NarzutMat, NarzutRob, StanMin, OstatniaCenaZakupu, Wydzial, NrRysunku, Notatki, Usuniety)
SELECT TowId, NULLIF(LocalId, 0), TypSkladnika, Tpz, Tj, TransportNarzut, WielkoscPartii, Tkw, TypStawki, Stawka, [ProcentBraków], Precyzja,
    NarzutMat, NarzutRob, StanMin, OstatniaCenaZakupu, Wydzial, NrRysunku, Notatki, 0 FROM xpoTowViewMag WHERE TowId NOT IN (SELECT TowId FROM xpoTowView)
UPDATE xpoTowView SET Kod = m.Kod, Nazwa = m.Nazwa, Opis = m.Opis, Grupa = m.Grupa, Jednostka = m.Jednostka, CenaEwidencyja = m.CenaEwidencyja,
    Rodzaj = m.Rodzaj, KodKreskowy = m.KodKreskowy, Blokada = m.Blokada, Cecha1 = m.Cecha1, Cecha2 = m.Cecha2, Cecha3 = m.Cecha3, Cecha4 = m.Cecha4,
    Cecha5 = m.Cecha5, Cecha6 = m.Cecha6, Cecha7 = m.Cecha7, Cecha8 = m.Cecha8
FROM xpoTowView JOIN xpoTowViewMag m ON m.TowId = xpoTowView.TowId";

        /// <summary>
        /// Odświeżenie informacji o towarzach z Nexo.
        /// </summary>
        /// <param name="argCzyUsuwac">Określa czy usuwać widok.</param>
        public void UpdateTowary(bool argCzyUsuwac)
        {
            // One connection carries all the steps in a fixed order: drop any leftover table, test
            // for the view, drop it if asked, create it when missing or dropped, then copy rows
            // into xpoTowView. The USE in the first batch sets the session database for every
            // later batch, which is why CREATE VIEW (which must begin its batch) and the copy
            // carry no database prefix.
            using (SqlConnection appconn = new SqlConnection(appConnStr))
            {
                SqlCommand appcmd = appconn.CreateCommand();
                appcmd.CommandType = CommandType.Text;
                // A user table with the view's name would block CREATE VIEW, so it is dropped
                // first; the final SELECT returns the view's object id, or DBNull when no such
                // view exists.
                appcmd.CommandText = $@"
                    USE [{alrizoDbName.Trim()}] 
                    IF Object_ID('xpoTowViewMag','U') > 0
	                    DROP TABLE xpoTowViewMag

                    SELECT Object_ID('xpoTowViewMag','V')
                ";
                appcmd.Connection.Open();

                object obj = appcmd.ExecuteScalar();
                if (!(obj == DBNull.Value) && argCzyUsuwac == true) // istnieje i mam usunac
                {
                    appcmd.CommandText = $@"
                       USE [{alrizoDbName.Trim()}] 
                       drop view [dbo].xpoTowViewMag
    				";
                    appcmd.ExecuteScalar();
                }

                // When the view exists and argCzyUsuwac is false, the current definition stays and
                // only the copy step below runs.
                if (obj == DBNull.Value || argCzyUsuwac == true) // nie istnieje lub musze usunac
                {
                    // The FULL JOIN keeps local xpoTowary rows with no Nexo assortment as well as
                    // assortments with no local row; the WHERE keeps Rodzaj_Id 1, 2 and 4, and the
                    // IS NULL case keeps the local-only rows. Such a row gets TowId 1000000 plus
                    // its OID, so OID 7 gives 1000007, with Kod and Nazwa '* brak *'. Rodzaj is
                    // remapped: 1 gives 2, 2 gives 1, 3 gives 4, 4 gives 8, anything else 1.
                    appcmd.CommandText = $@"
                    CREATE VIEW [dbo].xpoTowViewMag 
                        AS
                        SELECT  IsNull(x.OID,0) AS LocalId,
                                IsNull(t.Id, 1000000+IsNull(x.OID,0)) AS TowId, 
                                IsNull(x.TypSkladnika, 'M') AS TypSkladnika,
                                IsNull(x.Tpz, 0.00) AS Tpz,
                                IsNull(x.Tj, 0.0000) AS Tj,
                                IsNull(x.TransportNarzut, 0.00) AS TransportNarzut,
                                IsNull(x.WielkoscPartii, 0.000) AS WielkoscPartii,
                                IsNull(x.Tkw, 0.000000) AS Tkw,
                                IsNull(x.TypStawki, 0) AS TypStawki,
                                IsNull(x.Stawka, 0.00) AS Stawka,
                                IsNull(x.ProcentBraków, 0.00) AS ProcentBraków,
                                IsNull(x.Precyzja, 0) AS Precyzja,
									IsNull(x.NarzutMat, 0.00) AS NarzutMat,
									IsNull(x.NarzutRob, 0.00) AS NarzutRob,
									IsNull(t.Symbol, '* brak *') AS Kod,
                                IsNull(t.Nazwa, '* brak *') AS Nazwa,
                                IsNull(t.Opis, '') AS Opis,
                                IsNull(g.Nazwa, '') AS Grupa,
                                IsNull(jm.Symbol,'') AS Jednostka,
                                0 AS StanMin,
                                0.00 AS OstatniaCenaZakupu,
                                x.Wydzial, 
									IsNull(pw.PoleWlasne1,'')	AS Cecha1,
									IsNull(pw.PoleWlasne2,'')	AS Cecha2,
									IsNull(pw.PoleWlasne3,'')	AS Cecha3,
									IsNull(pw.PoleWlasne4,'')	AS Cecha4,
									IsNull(pw.PoleWlasne5,'')	AS Cecha5,
									IsNull(pw.PoleWlasne6,'')	AS Cecha6,
									IsNull(pw.PoleWlasne7,'')	AS Cecha7,
									IsNull(pw.PoleWlasne8,'')	AS Cecha8,
                                ''  AS Cecha9,
                                ''  AS Cecha10,
                                ''  AS Cecha11,
                                ''  AS Cecha12,
                                ''  AS Cecha13,
                                ''  AS Cecha14,
                                ''  AS Cecha15,                                
                                '' as KodKreskowy,
                                (CASE WHEN t.Rodzaj_Id=1 THEN 2 WHEN t.Rodzaj_Id=2 THEN 1 WHEN t.Rodzaj_Id=3 THEN 4 WHEN t.Rodzaj_Id=4 THEN 8 ELSE 1 END) AS Rodzaj,      								IsNull(t.CenaEwidencyjna, 0) AS CenaEwidencyja,
                                IsNull(x.NrRysunku, '') AS NrRysunku,
								IsNull(x.Notatki, '') AS Notatki,
                                IsNull(t.IsInRecycleBin, 0) AS Blokada 
                          FROM [{alrizoDbName.Trim()}].dbo.xpoTowary x 
                          FULL JOIN [{sqlBaza.Trim()}].[ModelDanychContainer].[Asortymenty] t ON x.TowId = t.Id 
                          left join [{sqlBaza.Trim()}].[ModelDanychContainer].[Asortymenty_PolaWlasneAsortyment] pw on t.Id = pw.Id
                          left join [{sqlBaza.Trim()}].[ModelDanychContainer].GrupyAsortymentu g on t.Grupa_Id = g.Id 
                          left join [{sqlBaza.Trim()}].[ModelDanychContainer].JednostkiMiarAsortymentow jma on t.Id = jma.AsortymentPodstawowej_Id
                          left join [{sqlBaza.Trim()}].[ModelDanychContainer].JednostkiMiar jm on jm.Id = jma.JednostkaMiary_Id                          
                          WHERE (t.Rodzaj_Id IN (1, 2, 4) OR t.Rodzaj_Id IS NULL) 
    				";
                    appcmd.ExecuteScalar();
                }
                // the program reads its goods view xpoTowView (XpoTowView): the rows of the view above come into it
                appcmd.CommandText = PrzepisanieWidokuTowarow;
                // The INSERT runs before the UPDATE in the same batch, so a row added for a new
                // TowId first holds only the local columns and then gets its code, name, price,
                // unit and features from the UPDATE; NULLIF turns the view's LocalId 0 back into
                // NULL.
                appcmd.ExecuteNonQuery();
                appconn.Close();
                appcmd.Connection.Close();
                appcmd.Dispose();
            }
        }


        /// <summary>
        /// Metoda czyści dataset podany w argumencie.
        /// </summary>
        /// <param name="argDsTowary">dataset na którym przeprowadzane będzie usuwanie i wypełnianie towaru.</param>
        /// <param name="argWhere">warunek filtrowania w zapytaniu SQL</param>
        /// <param name="appConn">Otwarte połaczenie do bazu danych Nexo</param>
        /// <param name="argCzyWar">true, jeśli wartość</param>                
        public void FillDsTowary(DataSet argDsTowary, string argWhere, SqlConnection appConn, bool argCzyWar)
        {
            argDsTowary.Clear();
        }

        public void FillOperators()
        {
            // Instance form of the static overload, loading into this object's DsMagazyn with its
            // own connection string and database name.
            FillOperators(AppConnStr, sqlBaza, DsMagazyn);
        }

        /// <summary>
        /// Czysci operatorow i ponownie wczytuje je z Nexo
        /// </summary>
        /// <param name="connectionString">Connection string do bazy Nexo</param>
        /// <param name="nazwaBazyNexo">Nazwa bazy Nexo</param>
        /// <param name="magazyn">Dataset kontener wczytanych danych dla magazynu</param>
        public static void FillOperators(string connectionString, string nazwaBazyNexo, DatasetMagazyn magazyn)
        {
            magazyn.Operatorzy.Clear();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // ID is a row number over users not in the recycle bin, ordered by Osoba_Id
                // descending, not a database key, so a user's ID can shift once users are added or
                // removed.
                cmd.CommandText = $@"
				SELECT 	ROW_NUMBER() OVER (ORDER BY Osoba_Id DESC) AS ID,
					[Login] AS Nazwa,
					[Nazwa] AS PelnaNazwa
				FROM [{nazwaBazyNexo.Trim()}].[ModelDanychContainer].[Uzytkownicy]
                WHERE IsInRecycleBin = 0	
			";
                cmd.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                // Rows go into the typed Operatorzy table found by name and are matched to its
                // columns through the aliases above.
                da.Fill(magazyn, "Operatorzy");
                da.Dispose();
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        public void FillMagazyny()
        {
            // The table is cleared before loading, so repeated calls replace the warehouse rows
            // instead of adding duplicates.
            DsMagazyn.Magazyny.Clear();
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = $@"
				SELECT 	Id AS ID,
					Symbol AS Symbol,
					Nazwa AS Nazwa
				FROM [{sqlBaza.Trim()}].[ModelDanychContainer].Magazyny 				
			";
                cmd.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(DsMagazyn, "Magazyny");
                da.Dispose();
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        public void FillKontrahenci()
        {
            DsMagazyn.Kontrahenci.Clear();
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Every Podmioty row is loaded, with the constant text 'guid' as Guid and 0 as
                // GrupaKontrahnetow for each contractor.
                cmd.CommandText = $@"
				SELECT 	Id AS ID,
						Sygnatura_PelnaSygnatura AS Kod,
						NazwaSkrocona AS Nazwa,
						NIP AS Nip,
						'guid' AS Guid,
						Uwagi AS Uwagi,
                        0 AS GrupaKontrahnetow
				FROM [{sqlBaza.Trim()}].[ModelDanychContainer].Podmioty								
			";
                cmd.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(DsMagazyn, "Kontrahenci");
                da.Dispose();
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        public void FillPracownicy()
        {
            DsMagazyn.Pracownicy.Clear();
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // The right outer join lists every person, with or without a user account; a
                // person without one gets ID from Osoby.Id and empty Guid and Kod. Under default
                // SQL Server settings a NULL first or last name makes both concatenated name
                // columns NULL too.
                cmd.CommandText = $@"
                SELECT 	IsNull(u.[Osoba_Id],o.[Id]) AS ID,
                    IsNull(convert(varchar(36), u.[Id] ),'')  AS Guid,
					IsNull(u.[Login],'') AS Kod,					
                    o.Imie AS Imie,
					o.Nazwisko AS Nazwisko,
					o.Imie+' '+o.Nazwisko AS ImieNazwisko,
					o.Nazwisko+' '+o.Imie AS NazwiskoImie,
                    '' AS Typ,
					'' AS Wydzial			
				FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Uzytkownicy] u
                RIGHT OUTER JOIN [{sqlBaza.Trim()}].[ModelDanychContainer].[Osoby] o on u.osoba_id = o.id;			
			";
                cmd.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(DsMagazyn, "Pracownicy");
                da.Dispose();
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        private Dictionary<string, string> PobierzNazwyCechTypuDokumentuDlaObiektId(int obiektId)
        {
            return new Dictionary<string, string>();
        }

        public void FillKategorie()
        {
            DsMagazyn.Kategorie.Clear();
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = $@"
                SELECT [Id] AS ID
                      ,[Nazwa] AS Nazwa
                      ,[Podtytul] AS Podtytul
                  FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[KategorieDokumentow]                 
			    ";
                cmd.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(DsMagazyn, "Kategorie");
                da.Dispose();
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Sprawdza czy przekazany obiekt nie jest null lub DBNull
        /// </summary>
        /// <param name="wartosc">Obiekt do sprawdzenia</param>
        /// <returns>Zwraca true jeżeli wartość nie jest ani nullem ani DBNull</returns>
        private bool SprawdzCzyNieJestNull(object wartosc)
        {
            // Besides a C# null, this also rejects DBNull, which ADO.NET hands back for an SQL
            // NULL.
            return wartosc != null && !(wartosc == DBNull.Value);
        }

        /// <summary>
        /// Zwraca wymagane przez magazyn informacje o towarze na podstawie jego ID w systemie.
        /// </summary>
        public bool GetTowRow(int argTowId, out string argKod, out string argNazwa, out string argGrupa, out string argOpis, out string argJm, out decimal argCenaZ, out CechaStru[] argCechy, out decimal argCenaEwid, out RodzajTowaru argRodzaj)
        {
            long tow_id = long.Parse(argTowId.ToString());
            argCechy = new CechaStru[0];
            argKod = "";
            argNazwa = "";
            argGrupa = "";
            argOpis = "";
            argJm = "";
            argCenaZ = 0;
            argCechy = null;
            argCenaEwid = 0;
            argRodzaj = RodzajTowaru.pt_Towar;
            return true;
        }

        /// <summary>
        /// Zwraca informację Kod, Imię, Nazwisko, ImięNazwisko lub NazwiskoImię pracownika o podanym ID.
        /// </summary>
        /// <param name="argPracId">ID pracownika.</param>
        /// <param name="argPole">Nazwa właściwości.</param>        
        public string GetPrac(int argPracId, PolePracownikaEnum argPole)
        {
            string wynik = "";
            // Employees are loaded only when the table is empty, and later calls use those cached
            // rows until FillPracownicy runs again.
            if (DsMagazyn.Pracownicy.Rows.Count == 0)
            {
                FillPracownicy();
            }
            // Returns "" when no employee has that id or argPole is not one of the five cases
            // below.
            var pracownik = DsMagazyn.Pracownicy.Cast<DatasetMagazyn.PracownicyRow>().Where(p => p.ID == argPracId).FirstOrDefault();
            if (pracownik != null)
            {
                switch (argPole)
                {
                    case PolePracownikaEnum.Kod:
                        wynik = pracownik.Kod;
                        break;

                    case PolePracownikaEnum.Imie:
                        wynik = pracownik.Imie;
                        break;

                    case PolePracownikaEnum.ImieNazwisko:
                        wynik = pracownik.ImieNazwisko;
                        break;

                    case PolePracownikaEnum.Nazwisko:
                        wynik = pracownik.Nazwisko;
                        break;

                    case PolePracownikaEnum.NazwiskoImie:
                        wynik = pracownik.NazwiskoImie;
                        break;
                }
            }
            return wynik;
        }

        public int GetKategId(string argKateg)
        {
            if (DsMagazyn.Kategorie.Rows.Count == 0)
                FillKategorie();

            // The name is trimmed and each single quote doubled for the DataTable filter, so a'b
            // becomes 'a''b'. The first matching row's ID is returned, or 0 when none matches.
            DataRow[] categs = DsMagazyn.Kategorie.Select(@"Nazwa='" + argKateg.Trim().Replace("'", "''") + "'");
            if (categs.Length == 0) return 0;

            return (int)categs[0]["ID"];
        }

        public void UstawKategorieDokumentu(int idDokumentu, int idKategorii, string numerDokumentu)
        {
        }

        public List<KeyValuePair<int, string>> PobierzListeFlag(int idGrupyFlag, out Dictionary<int, int> numeryFlag)
        {
            numeryFlag = new Dictionary<int, int>();
            return new List<KeyValuePair<int, string>>();
        }

        public void UstawFlageWlasna(int idGrupy, int idObiektu, int idFlagi, string komentarz)
        {
        }

        public void UstawWartoscPolaDokumentu(int idDokumentu, string nazwaPola, string numerDokumentu, object wartoscPola)
        {
        }

        public void UstawWartoscCechyDokumentu(int idDokumentu, string numerDokumentu, string nazwaCechy, string wartoscCechy)
        {
        }

        /// <summary>
        /// Zwraca łączną wartość netto dokumentu o podanym ID lub numerze wewnętrznym, który jest parametrem wejściowym.Parametr argDokId jest ważniejszy
        /// od argDokNr tzn. jeśli podamy jednocześnie argDokId i argDokNr to wyszukiwanie dokumentu odbywane jest za pomocą argDokId - jeśli ten parametr jest ustawiony.
        /// Jeśli argDokId ma wartość 0 to traktowany jest jako pusty.
        /// </summary>
        /// <param name="argDokId">Identyfikator dokumentu, którego wartość ma zostać zwrócona przez metodę</param>
        /// <param name="argDokNr">Numer dokumentu, którego wartość ma zostać zwrócona przez metodę</param>
        /// <returns>Łączna wartość netto dokumentu o podanym numerze lub ID</returns>
        public decimal GetDokWart(int argDokId, string argDokNr)
        {
            decimal wartosc;
            wartosc = 0;

            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;

                // An id above zero wins and argDokNr is not looked at; zero or a negative id
                // switches to the trimmed internal number, passed as a query parameter.
                if (argDokId > 0)
                {
                    cmd.CommandText = $@"
                                SELECT Wartosc_NettoPoRabacie AS Wartosc
				             FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty]
                             WHERE [Id] = '{argDokId}'                                                              
            			        ";
                }
                else
                {
                    cmd.CommandText = $@"
                                SELECT Wartosc_NettoPoRabacie AS Wartosc
				             FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty]
                             WHERE [NumerWewnetrzny_PelnaSygnatura] = @numerDokumentu                                
            			        ";
                    cmd.Parameters.AddWithValue("@numerDokumentu", argDokNr.Trim());
                }
                cmd.Connection.Open();

                // ExecuteScalar gives null when no document matches, which leaves 0; a found value
                // is parsed back from its text form.
                object oWartosc = cmd.ExecuteScalar();
                if (oWartosc != null)
                {
                    wartosc = decimal.Parse(oWartosc.ToString());
                }
                else
                {
                    wartosc = 0;
                }

                cmd.Connection.Close();
                cmd.Dispose();

            }
            return wartosc;
        }

        public decimal GetDokKoszt(int argDokId, string argDokNr)
        {
            decimal wartosc;
            wartosc = 0;

            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;

                if (argDokId > 0)
                {
                    // Cost is the document's net goods value plus its net services value, and the
                    // document is found with the same id-or-number rule as GetDokWart.
                    cmd.CommandText = $@"
                                SELECT WartoscTowarowNetto+WartoscUslugNetto AS Koszt
				             FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty]
                             WHERE [Id] = '{argDokId}'                                                              
            			        ";
                }
                else
                {
                    cmd.CommandText = $@"
                                SELECT WartoscTowarowNetto+WartoscUslugNetto AS Koszt
				             FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty]
                             WHERE [NumerWewnetrzny_PelnaSygnatura] = @numerDokumentu                                
            			        ";
                    cmd.Parameters.AddWithValue("@numerDokumentu", argDokNr.Trim());
                }
                cmd.Connection.Open();

                object oWartosc = cmd.ExecuteScalar();
                if (oWartosc != null)
                {
                    wartosc = decimal.Parse(oWartosc.ToString());
                }
                else
                {
                    wartosc = 0;
                }

                cmd.Connection.Close();
                cmd.Dispose();

            }
            return wartosc;
        }

        public int GetDokId(string argDokNr)
        {
            int wartosc = 0;

            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;


                // Looks up by internal number only; 0 when no document carries it, and with
                // several matches ExecuteScalar takes the Id from the first row returned.
                cmd.CommandText = $@"
                            SELECT Id AS ID
				             FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty]
                             WHERE [NumerWewnetrzny_PelnaSygnatura] = @numerDokumentu
            			    ";
                cmd.Parameters.AddWithValue("@numerDokumentu", argDokNr.Trim());
                cmd.Connection.Open();

                object oWartosc = cmd.ExecuteScalar();
                if (oWartosc != null)
                {
                    wartosc = int.Parse(oWartosc.ToString());
                }
                else
                {
                    wartosc = 0;
                }

                cmd.Connection.Close();
                cmd.Dispose();

            }
            return wartosc;
        }

        public int GetDokMagId(int argDokId, string argDokNr)
        {
            int wartosc = 0;

            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;

                if (argDokId > 0)
                {
                    // Uses the same id-or-number rule as GetDokWart and returns the document's
                    // MagazynId, or 0 when no document matches.
                    cmd.CommandText = $@"
                                SELECT MagazynId AS ID
				             FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty]
                             WHERE [Id] = '{argDokId}'                                                              
            			        ";
                }
                else
                {
                    cmd.CommandText = $@"
                                SELECT MagazynId AS ID
				             FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty]
                             WHERE [NumerWewnetrzny_PelnaSygnatura] = @numerDokumentu                                
            			        ";
                    cmd.Parameters.AddWithValue("@numerDokumentu", argDokNr.Trim());
                }
                cmd.Connection.Open();

                object oWartosc = cmd.ExecuteScalar();
                if (oWartosc != null)
                {
                    wartosc = int.Parse(oWartosc.ToString());
                }
                else
                {
                    wartosc = 0;
                }

                cmd.Connection.Close();
                cmd.Dispose();

            }
            return wartosc;
        }

        /// <summary>
        /// Zwraca wektory z informacjami o towarach (kod, nazwa, cena i ilosc) w dokumencie o podanym ID lub numerze wewnętrznym. Parametr argDokId jest ważniejszy
        /// od argDokNr tzn. jeśli podamy jednocześnie argDokId i argDokNr to wyszukiwanie dokumentu odbywane jest za pomocą argDokId - jeśli ten parametr jest ustawiony.
        /// Jeśli argDokId ma wartość 0 to traktowany jest jako pusty.
        /// </summary>
        /// <param name="argDokId">Identyfikator dokumentu, którego zawartosc ma zostać zwrócona przez metodę</param>
        /// <param name="argDokNr">Numer wewnętrzny dokumentu, którego zawartość ma być zwrócona przez metodę</param>
        /// <param name="argZaw">Tablica, do której metoda wpisuje informację z pozycji dokumentu</param>
        public bool GetDokZaw(int argDokId, string argDokNr, out ZawDok[] argZaw)
        {
            argZaw = null;
            // Falls back to the internal number; when that is not found either, GetDokId gives 0
            // and the query below looks for positions of Dokument_Id 0.
            if (argDokId <= 0)
            {
                argDokId = GetDokId(argDokNr);
            }

            List<ZawDok> pozycjeDokumentu = new List<ZawDok>();

            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Inner joins drop positions whose current assortment or unit rows are missing.
                // Columns are read by position into ZawDok, so this order must match the reads
                // below, and NumerPartii is always the empty string.
                cmd.CommandText = $@"
                 SELECT pozycje.Id as IdPozycji,
	                pozycje.AsortymentAktualnyId as TowarId,
                    pozycje.Ilosc as Ilosc,                    
                    asortymenty.Nazwa as Nazwa,
                    asortymenty.Symbol as Symbol,
                    jednostki.Symbol as Jm,
	                pozycje.Cena_NettoPoRabacie as Cena,
                    pozycje.Wartosc_NettoPoRabacie as WartoscPozycji,
                    pozycje.KosztMagazynowy as Koszt,
                    '' as NumerPartii
					                    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[PozycjeDokumentu] pozycje 
                                    INNER JOIN [{sqlBaza.Trim()}].[ModelDanychContainer].[Asortymenty] asortymenty ON pozycje.AsortymentAktualnyId = asortymenty.Id
                                    INNER JOIN [{sqlBaza.Trim()}].[ModelDanychContainer].[JednostkiMiarAsortymentow] jednostkiAsortymentu ON pozycje.JednostkaMiaryAsId = jednostkiAsortymentu.Id
                                    INNER JOIN [{sqlBaza.Trim()}].[ModelDanychContainer].[JednostkiMiar] jednostki    ON jednostkiAsortymentu.JednostkaMiary_Id = jednostki.Id
                                   WHERE pozycje.Dokument_Id = {argDokId} 
                     

		        ";
                cmd.Connection.Open();
                SqlDataReader dr;
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    ZawDok pozycjaDokumentu;
                    pozycjaDokumentu = new ZawDok();
                    pozycjaDokumentu.IdPozycji = dr.GetInt32(0);
                    pozycjaDokumentu.TowId = dr.GetInt32(1);
                    pozycjaDokumentu.Ilosc = dr.GetDecimal(2);
                    pozycjaDokumentu.Nazwa = dr.GetString(3);
                    pozycjaDokumentu.Kod = dr.GetString(4);
                    pozycjaDokumentu.Jm = dr.GetString(5);
                    pozycjaDokumentu.Cena = dr.GetDecimal(6);
                    pozycjaDokumentu.WartoscPozycji = dr.GetDecimal(7);
                    pozycjaDokumentu.Koszt = dr.GetDecimal(8);
                    pozycjaDokumentu.NumerPartii = dr.GetString(9);
                    pozycjeDokumentu.Add(pozycjaDokumentu);
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
            argZaw = pozycjeDokumentu.ToArray();
            return true;
        }

        public string GetPdNIP()
        {
            string nip = "";
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = $@"

				SELECT [NIP] 
				FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Podmioty]
				WHERE [__MdmDiscriminator__] = 'PodmiotMojaFirma'

			";
                cmd.Connection.Open();
                // The as cast turns both a missing row (null) and a NULL NIP (DBNull) into null,
                // so either case returns "".
                nip = cmd.ExecuteScalar() as string;
                if (nip == null)
                    nip = "";
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return nip;
        }

        public string GetPdNazwa()
        {
            string nazwa = "";
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = $@"
				SELECT [NazwaSkrocona] 
				FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Podmioty]
				WHERE [__MdmDiscriminator__] = 'PodmiotMojaFirma'
			";
                cmd.Connection.Open();

                object oNazwa = cmd.ExecuteScalar();
                // A NULL name leaves the empty string, and with several own-company rows the first
                // one returned wins.
                if (oNazwa != DBNull.Value)
                {
                    nazwa = oNazwa.ToString();
                }

                cmd.Connection.Close();
                cmd.Dispose();
            }
            return nazwa;
        }

        public void AddTowar(ref TowRow argRow, ArrayList argListaCech)
        {
        }

        public void ClearConn()
        {
        }


        #endregion Metody obsługi tabeli towarów

        /// <summary>
        /// Zwraca listę pól wolongo tekstu dla wszystkich asortymentów. Ponieważ taki asortyment w standardzie WWW 
        /// nie istnieje to zwracana jest lista 15 nazw typu "Pole<numer kolejny>" np. Pole1, Pole2, Pole3 itd.
        /// </summary>        
        public string[] GetCechyTwName()
        {
            string[] pola = new string[15];
            // i runs from 1 to 15 and writes slot i-1, giving Pole1 in slot 0 through Pole15 in
            // slot 14.
            for (int i = 1; i != 16; i++)
            {
                pola[i-1] = $"Pole{i.ToString()}";
            }
            return pola;
        }

        private string getGrupa(int argGrId)
        {
            string nazwa = "";
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = $@"
                    SELECT [Nazwa] AS Nazwa
                      FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[GrupyAsortymentu]                    
                     WHERE [Id] = {argGrId}
			    ";
                cmd.Connection.Open();
                object oNazwa = cmd.ExecuteScalar();
                // A NULL group name leaves the empty string.
                if (oNazwa != DBNull.Value)
                {
                    nazwa = oNazwa.ToString();
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return nazwa;
        }

        public List<KeyValuePair<int, string>> PobierzListeFlag(int idGrupyFlag)
        {
            List<KeyValuePair<int, string>> wynik = new List<KeyValuePair<int, string>>();
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Returns the flags of one group from the dbo.fl__Flagi table of the Nexo
                // database, as id and text pairs in the order the server sends them.
                cmd.CommandText = $@"
                    SELECT [flg_Id] as Id, [flg_Text] AS Nazwa
                      FROM [{sqlBaza.Trim()}].[dbo].[fl__Flagi]                
                      where flg_IdGrupy = {idGrupyFlag}                         
			    ";
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int idFlagi = reader.GetInt32(0);
                    string nazwaFlagi = reader.GetString(1);
                    wynik.Add(new KeyValuePair<int, string>(idFlagi, nazwaFlagi));
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return wynik;
        }

        public List<KeyValuePair<int, string>> PobierzListeGrup()
        {
            List<KeyValuePair<int, string>> wynik = new List<KeyValuePair<int, string>>();
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Every assortment group as an id and name pair; DodajGrupe takes the next id from
                // this list.
                cmd.CommandText = $@"
                    SELECT [Id] as Id, [Nazwa] AS Nazwa
                      FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[GrupyAsortymentu]                                         
			    ";
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int idFlagi = reader.GetInt32(0);
                    string nazwaFlagi = reader.GetString(1);
                    wynik.Add(new KeyValuePair<int, string>(idFlagi, nazwaFlagi));
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return wynik;
        }

        /// <summary>
        /// Inserts a new group under the next id and returns that id with the name; the result
        /// keeps id 0 only if no insert is reached.
        /// </summary>
        public KeyValuePair<int, string> DodajGrupe(string nazwaGrupy)
        {
            //grupa w nexo nie jest drzewkiem wiec po prostu szukam najwiekszego ID i dodaje jedynke
            var maxId = PobierzListeGrup().Max(pair => pair.Key);
            // Existing ids 3, 5 and 9 give 10. Enumerable.Max throws on an empty sequence, so at
            // least one group has to exist already.
            maxId++;

            KeyValuePair<int, string> wynik = new KeyValuePair<int, string>(0, nazwaGrupy);

            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText =
                    $@"INSERT INTO [{sqlBaza.Trim()}].[ModelDanychContainer].[GrupyAsortymentu] ([Id],[Nazwa]) VALUES (@idGrupy, @nazwaGrupy);";

                cmd.Parameters.AddWithValue("@nazwaGrupy", nazwaGrupy);
                cmd.Parameters.AddWithValue("@idGrupy", maxId);

                cmd.Connection.Open();
                cmd.ExecuteScalar();
                wynik = new KeyValuePair<int, string>(maxId, nazwaGrupy);
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return wynik;
        }

        /// <summary>
        /// Zwraca ilość towaru w wektorze argStan i zarezerwowaną ilość tego towaru w wektorze argRez dla określonego magazynu oraz towaru.
        /// </summary>
        /// <param name="argMagId">Identyfikator magazynu</param>
        /// <param name="argTowId">Identyfikator towaru</param>
        /// <param name="argStan">Wektor, do którego metoda wpisuje ilość towaru</param>
        /// <param name="argRez">Wektor, do którego metoda wpisuje ilość zarezerwowaną</param>        
        public void GetStan(int argMagId, int argTowId, out decimal argStan, out decimal argRez)
        {
            argStan = 0;
            argRez = 0;
            // With one warehouse and one product the query returns at most one row, and a zero
            // warehouse id gives one row summed over all warehouses. With no stock both outputs
            // stay 0, and a missing Rezerwacje reports the whole stock as reserved.
            IList<StanMagazynowyTowaru> stany = PobierzStanyMagazynoweDlaTowarowNaDate(new int[] { argMagId }, new int[] { argTowId });
            if (stany.Count == 1)
            {
                argStan = stany[0].Stan;
                argRez = stany[0].Rezerwacje ?? stany[0].Stan;
            }
        }

        /// <summary>
        ///  Metoda get stan w wersji ze zmiennym stringiem z listą magazynow
        /// </summary>
        public void GetStan(string argListaMag, int argMagId, int argTowId, out decimal argStan, out decimal argRez)
        {
            argStan = 0;
            argRez = 0;

            List<int> magazyny = new List<int>();
            // A null or empty list falls back to argMagId. Otherwise the comma-separated ids are
            // parsed and empty pieces skipped, so "1,,3," gives {1, 3}, and int.Parse throws on a
            // piece that is not a number.
            if (string.IsNullOrEmpty(argListaMag))
            {
                magazyny.Add(argMagId);
            }
            else
            {
                foreach (string m in argListaMag.Split(new[] { ',' }))
                {
                    if (!string.IsNullOrEmpty(m))
                    {
                        magazyny.Add(int.Parse(m));
                    }
                }
            }

            IList<StanMagazynowyTowaru> stany = PobierzStanyMagazynoweDlaTowarowNaDate(magazyny.ToArray(), new int[] { argTowId });
            foreach (StanMagazynowyTowaru stanMagazynowyTowaru in stany)
            {
                // Unlike the one-warehouse overload, argStan here sums free stock per warehouse,
                // never below zero: Stan 10 with Rez 3 adds 7, and Stan 2 with Rez 5 adds 0. A
                // missing Rezerwacje counts the whole stock as reserved, adding 0 to argStan and
                // Stan to argRez.
                argStan += Math.Max(0, stanMagazynowyTowaru.Stan - (stanMagazynowyTowaru.Rezerwacje ?? stanMagazynowyTowaru.Stan));
                argRez += stanMagazynowyTowaru.Rezerwacje ?? stanMagazynowyTowaru.Stan;
            }
        }


        /// <summary>
        /// Metoda służy do wymuszenia na magazynie zarezerwowania podanych towarów. Aktualnie nie jest używana. Pozostawiona celem zachowania
        /// kompatybilności z xpoMagazynem.
        /// </summary>
        public void GenZam(string argTypDok, int argMag, ref ZawDok[] argZawDok, string argOpis)
        {
        }

        public string[] GetDok4Zlec(string argZlecNr)
        {
            return null;
        }

        /// <summary>
        /// Zwraca informacje o ilości, wartości i koszcie towa określonego za pomocą argTowId w dokumencie określonym przez identyfikator dokumentu argDokId.
        /// </summary>
        public void GetPozDok(int argDokId, string argDokNr, int argTowId, out decimal argIlosc, out decimal argWart, out decimal argKoszt)
        {
            argIlosc = 0;
            argWart = 0;
            argKoszt = 0;

            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;

                // Aggregation always returns one row; when the product is not on the document the
                // sums are NULL, GetDecimal throws, and the empty catch leaves all three outputs
                // at 0.
                cmd.CommandText = $@"
 SELECT Sum(Ilosc) AS Ilosc,
	Sum(Wartosc_NettoPoRabacie) AS Wartosc,
	Sum(KosztMagazynowy) AS Koszt
				    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[PozycjeDokumentu]
                   WHERE Dokument_Id = {argDokId} AND AsortymentAktualnyId = {argTowId}
                     

		        ";
                cmd.Connection.Open();
                SqlDataReader dr;
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    try
                    {
                        argIlosc = dr.GetDecimal(0);
                        argWart = dr.GetDecimal(1);
                        argKoszt = dr.GetDecimal(2);
                    }
                    catch
                    {
                    }
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Zwraca precyzję cen zakupu w systemie w oknie kalkulacji.
        /// </summary>
        public int GetCenaPrec(int argTowId)
        {
            // The same precision, 4, is returned for every product.
            return 4;
        }

        /// <summary>
        /// Zwraca datę dokumentu o określonym identyfikatorze.
        /// </summary>
        /// <param name="argDokId">Identyfikator dokumentu</param>
        public DateTime GetDokData(int argDokId)
        {
            DateTime data = DateTime.MinValue;
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Reads DataWprowadzenia; DateTime.MinValue comes back when no document has that
                // id, and a found value is parsed back from its text form.
                cmd.CommandText = $@"
                 SELECT DataWprowadzenia AS Data
				    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty]
                   WHERE Id = {argDokId}";
                cmd.Connection.Open();
                object oData = cmd.ExecuteScalar();
                if (oData != null)
                {
                    data = DateTime.Parse(oData.ToString());
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return data;
        }

        public void OznaczDokumentJakoRealizowanyWMozarcie(string numerDokumentu, string uwagi = null)
        {


        }

        public bool UpdatujPozycjeDokumentu(int idDokumentu, string numerDokumentu, ZawDok[] pozycjeDokumentu)
        {

            return true;
        }

        public List<Alrizo.Types.Modele.Stany.Dostawa> PobierzDostawy(int[] idDostaw)
        {
            return new List<Dostawa>();
        }


        public void Dispose()
        {

        }


        /// <summary>
        /// Zwraca nazwę bazy danych.
        /// </summary>
        public string GetDatabase()
        {
            // Returns the Nexo database name as currently set, an empty string after LogOut.
            return sqlBaza;
        }

        #region magazyn
        public string[] PobierzListeNazwCechDlaTowarow()
        {
            return GetCechyTwName();
        }

        /// <summary>
        /// Refills contractors and returns the shared DsMagazyn, so references taken earlier see
        /// the same refreshed tables.
        /// </summary>
        public DatasetMagazyn PobierzKontrahentow()
        {
            FillKontrahenci();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzKategorie()
        {
            FillKategorie();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzMagazyny()
        {
            FillMagazyny();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzOperatorow()
        {
            FillOperators();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzPracownikow()
        {
            FillPracownicy();
            return DsMagazyn;
        }
        /// <summary>
        /// Uwaga, poniżej wykorzystywana jest stała określająca typy dokumentów. Jeszcze nie znam tych wartości.
        /// </summary>
        private static int PobierzTypDokumentu(TypDokumentu typDokumentu)
        {
            // Maps each listed enum value to a fixed numeric document type, and every other type
            // gives 0. The checks are independent, but any value can match at most one of them.
            int typDokumentuZlc = 0;

            if (typDokumentu == TypDokumentu.ZaliczkaOdbiorcy)
            {
                typDokumentuZlc = 2;
            }

            if (typDokumentu == TypDokumentu.DostawaWewnętrzna)
            {
                typDokumentuZlc = 13;
            }

            if (typDokumentu == TypDokumentu.RozchodWewnetrzny)
            {
                typDokumentuZlc = 12;
            }

            if (typDokumentu == TypDokumentu.ZamowienieOdOdbiorcy)
            {
                typDokumentuZlc = 1;
            }

            if (typDokumentu == TypDokumentu.ZamowienieDoDostawcy)
            {
                typDokumentuZlc = 3;
            }

            if (typDokumentu == TypDokumentu.ZapotrzebowanieNaZlecenieProdukcyjne)
            {
                typDokumentuZlc = 15;
            }

            if (typDokumentu == TypDokumentu.ProtokolPrzesuniecaMiedzymagazynowego)
            {
                typDokumentuZlc = 16;
            }

            if (typDokumentu == TypDokumentu.PrzyjecieZewnetrzne)
            {
                typDokumentuZlc = 11;
            }

            return typDokumentuZlc;
        }

        private static string WyliczPoleDlaPozycjiDlaTypuDokumentu(TypDokumentu typDokumentu)
        {
            // Warehouse document types (internal and external receipts and issues) get
            // ob_DokMagId, and every other type keeps ob_DokHanId.
            string pole = "ob_DokHanId";
            if (typDokumentu == TypDokumentu.DostawaWewnętrzna || typDokumentu == TypDokumentu.RozchodWewnetrzny || typDokumentu == TypDokumentu.PrzyjecieZewnetrzne || typDokumentu == TypDokumentu.WydanieZewnetrzne || typDokumentu == TypDokumentu.WydanieWewnetrzne)
            {
                pole = "ob_DokMagId";
            }
            return pole;
        }

        /// <summary>
        /// Metoda pobiera dla danego typu dokumentu informację o tym jakie cechy typu dokumentu mogą być przypisane do dokumentu.
        /// </summary>
        /// <param name="typDokumentu">Typ dokumentu, dla którego mają być pobrane dostępne cechy.</param>
        private Dictionary<string, string> PobierzNazwyCechTypuDokumentu(TypDokumentu typDokumentu)
        {
            // For every type the object id comes back as 0, and the lookup by object id builds a
            // new empty dictionary, so the result has no entries.
            int obiektId = PobierzObiektIdDokumentu(typDokumentu);
            return PobierzNazwyCechTypuDokumentuDlaObiektId(obiektId);
        }

        private static int PobierzObiektIdDokumentu(TypDokumentu typDokumentu)
        {
            return 0;
        }

        public List<string> PobierzCechyTowaru(int idTowaru)
        {
            return new List<string>();
        }

        public Dictionary<int, List<int>> PobierzFlagiDlaObiektow(List<int> idObiektu, int idGrupy)
        {
            return new Dictionary<int, List<int>>();
        }

        public int PobierzWersjeNexo()
        {
            int wersja = 0;
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Packs the version as major*1000 + minor*100 + build*10, so 3, 2 and 1 give 3210;
                // a minor or build of 10 or more spills into the next digit. The result stays 0
                // when no Nexo row exists.
                cmd.CommandText = $@"
                SELECT VersionMajor*1000 + VersionMinor*100 + VersionBuild*10
                  FROM [{sqlBaza.Trim()}].InsLauncher.InstalledProducts  
                  WHERE name='Nexo'";

                cmd.Connection.Open();
                object oWersja = cmd.ExecuteScalar();
                if (oWersja != null)
                {
                    wersja = int.Parse(oWersja.ToString());
                }

                cmd.Connection.Close();
                cmd.Dispose();
            }
            return wersja;
        }

        public string GetTow(int argTowId, int? magId, PoleTowaruEnum argPole)
        {
            return string.Empty;
        }

        /// <summary>
        /// Pairs a contractor id with an untyped list of document contents.
        /// </summary>
        private struct ZamStr
        {
            public int KhId;
            public ArrayList zaw;

            public ZamStr(int argKhId, ArrayList argZaw)
            {
                KhId = argKhId;
                zaw = argZaw;
            }
        }
        #endregion
    }
}
