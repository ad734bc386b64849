/*
 * Reads warehouse data from the nexo SQL Server database and either fills the shared DsMagazyn
 * dataset or returns lists for IMagazyn callers. Most methods open a new SqlConnection from
 * AppConnStr and build T-SQL text that names the database through SqlBaza, so both must be set
 * before any query runs; FillTowary instead reads through the Sfera handle, which must be assigned
 * first. Each Fill method clears its DsMagazyn table before loading it again, so a table holds
 * only the latest load. UpdateTowary rebuilds a view in the AlrizoDbName database that joins the
 * program's goods table with the nexo assortment, then copies that view into the program's goods
 * view. LogOut disposes the Sfera handle and blanks SqlBaza.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.ExceptionServices;
using InsERT.Moria.API;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.KontrahenciMagazyn;
using InsERT.Moria.Magazyny;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Pracownicy;
using InsERT.Moria.Zamowienia;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.ObiektyBiznesowe.API.WSpolneInterfejsy;
using InsERT.Mox.Serialization;
using InsERT.Moria.Sfera;
using InsERT.Mox.ObiektyPomocnicze;
using Alrizo.Types;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types.Modele.Towary;
using InsERT.Moria.ZamowieniaKomiwojazera;
using InsERT.Moria.DaneDomyslne.DanePracownikow.Forms.DefinicjaDaneDomyslne;
using System.Xml;
using System.Collections;

namespace Alrizo.DbMagazyn
{
    public partial class NexoMagazyn : IMagazyn, IDisposable
    {
        /// <summary>
        /// Name of the nexo database. It is trimmed and placed inside square brackets as the first
        /// part of every table name in the queries below, so an empty value produces names that
        /// begin with "[]".
        /// </summary>
        string sqlBaza;

        public const string KhRezerw = "REZERWACJA";

        protected const String RealizacjaWValrono = "#Realizowane w Valrono#";

        protected SystemMagazynowy magSysName()
        {
            return SystemMagazynowy.NEXO;
        }

        /// <summary>
        /// Price list name read from the NexoNazwaCennika app setting. When the setting is absent
        /// it falls back to "Detaliczny".
        /// </summary>
        string nexoNazwaCennika = System.Configuration.ConfigurationManager.AppSettings["NexoNazwaCennika"] ?? "Detaliczny";
        string nazwaTabeliTowarow = "[ModelDanychContainer].[Asortymenty]";


        bool uwzgledniajRealizacjeZamowien = false;
        DateTime? dataDokumentow = null;
        /// <summary>
        /// Shared dataset that the Fill methods clear and reload and that
        /// PobierzStanyZamowienDlaSkladnikow reads after loading order lines into it.
        /// </summary>
        public DatasetMagazyn DsMagazyn { get; } = new DatasetMagazyn();
        private string appConnStr;
        string alrizoDbName;
        string[] cechyTwName;
        private XmlTextWriter logApi;
        /// <summary>
        /// Starts as true. The constructor can switch it off through configuration.
        /// </summary>
        bool ladujCechyDlaZamowien = true;
        public bool LadujCechyDlaZamowien { get { return this.ladujCechyDlaZamowien; } set { this.ladujCechyDlaZamowien = value; } }
        /// <summary>
        /// Sums ordered quantities per item for production orders in started status. It first asks
        /// FillZamowieniaBezRezerwacji to load lines for the given item ids, then reads
        /// DsMagazyn.ZamowieniaPozycje.
        /// </summary>
        public List<StanZamowien> PobierzStanyZamowienDlaSkladnikow(String argTypZd, String argTypZk, List<int> idMagazynoweSkladnikow)
        {
            // One accumulator per item id. Every line creates its item's entry, so a line whose
            // type matches neither argument still produces an entry whose Zo and Zd stay zero.
            Dictionary<int, StanZamowien> slDane = new Dictionary<int, StanZamowien>();
            FillZamowieniaBezRezerwacji(argTypZd, argTypZk, TypZamowienia.Produkcyjne, StatusZamowienia.Rozpoczete, true, null, null, idMagazynoweSkladnikow.ToArray(),false);
            foreach (DatasetMagazyn.ZamowieniaPozycjeRow wiersz in DsMagazyn.ZamowieniaPozycje.Select())
            {
                int idTowaru = wiersz.IdTowaru;

                StanZamowien elementDaneDoPozycja = null;

                if (slDane.ContainsKey(idTowaru))
                {
                    elementDaneDoPozycja = slDane[idTowaru];
                }
                else
                {
                    elementDaneDoPozycja = new StanZamowien();
                    elementDaneDoPozycja.IdTowaruWSystemiMagazynowym = idTowaru;
                    slDane.Add(idTowaru, elementDaneDoPozycja);
                }

                // Both sides are trimmed before the type comparison, so padded values from the
                // data still match. If argTypZk and argTypZd are equal, this first branch takes
                // every such line. Example: lines (5, ZK, 2) and (5, ZD, 3) give one entry for
                // item 5 with Zo 2 and Zd 3.
                if (wiersz.Typ.Trim() == argTypZk.Trim())
                {
                    elementDaneDoPozycja.Zo += wiersz.IloscTowaru;
                }
                else if (wiersz.Typ.Trim() == argTypZd.Trim())
                {
                    elementDaneDoPozycja.Zd += wiersz.IloscTowaru;
                }
            }

            return new List<StanZamowien>(slDane.Values);
        }

        /// <summary>
        /// Returns available stock per item, grouped per warehouse when real warehouse ids are
        /// given. A null or empty array in either argument returns an empty list without touching
        /// the database.
        /// </summary>
        public IList<StanMagazynowyTowaru> PobierzStanyMagazynoweDlaTowarow(int[] idMagazynow, int[] idTowarow)
        {
            List<StanMagazynowyTowaru> lista = new List<StanMagazynowyTowaru>();

            if (idMagazynow == null || idMagazynow.Count() == 0 || idTowarow == null || idTowarow.Count() == 0) return lista;

            // Both id lists become comma-separated text for the IN clauses. Zero warehouse ids are
            // dropped, so {0, 3} with items {5, 7} gives "5,7" and "3".
            String idListWhereExpre = string.Join(",", idTowarow);
            String idListWhereExpre2 = string.Join(",", idMagazynow.Where(i => i != 0));

            using (SqlConnection appConn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = appConn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // If every warehouse id was zero, the second query runs instead. It sums over all
                // warehouses per item and returns a literal 0 as the warehouse column, so
                // IdMagazynu is 0 on each result.
                if (idMagazynow.Where(i => i != 0).Count() > 0)
                {
                    cmd.CommandText = string.Format(@"
				    SELECT Asortyment_Id,
					    Sum(IloscDostepna) AS Stan,
                        Sum(IloscZarezerwowanaIlosciowo) AS Rez,
                        Magazyn_Id
				    FROM [{0}].[ModelDanychContainer].[StanyMagazynowe]
                   WHERE (Asortyment_Id IN ({1}) )
                     AND Magazyn_Id in ({2})
                   GROUP BY Asortyment_Id, Magazyn_Id
			        ", this.sqlBaza.Trim() + "", idListWhereExpre, idListWhereExpre2);
                }
                else
                {
                    cmd.CommandText = string.Format(@"
				    SELECT Asortyment_Id,
					    Sum(IloscDostepna) AS Stan,
                        Sum(IloscZarezerwowanaIlosciowo) AS Rez,
                        0
				    FROM [{0}].[ModelDanychContainer].[StanyMagazynowe]
                   WHERE (Asortyment_Id IN ({1}) )                     
                   GROUP BY Asortyment_Id
			        ", this.sqlBaza.Trim() + "", idListWhereExpre);
                }
                cmd.Connection.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var stanMagazynowyTowaru = new StanMagazynowyTowaru();
                    stanMagazynowyTowaru.IdTowaruWSystemiMagazynowym = reader.GetInt32(0);
                    stanMagazynowyTowaru.Stan = reader.GetDecimal(1);
                    // Column 3 is Magazyn_Id, or the literal 0 from the query without warehouses.
                    // Only columns 0, 1 and 3 are read into the result.
                    stanMagazynowyTowaru.IdMagazynu = reader.GetInt32(3);

                    lista.Add(stanMagazynowyTowaru);
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }

            return lista;
        }

        /// <summary>
        /// When idTowaru is given, returns that item's units through PobierzJednostkiTowaru.
        /// Otherwise it returns every unit of measure in the database with only its code and
        /// precision.
        /// </summary>
        public IEnumerable<Jednostka> PobierzJednostki(bool wymusOdswiezenie, int? idTowaru)
        {
            List<Jednostka> lista = new List<Jednostka>();

            if (idTowaru != null)
            {
                var dicJednostki = this.PobierzJednostkiTowaru(new int[] { idTowaru.Value });
                // Only one id was requested, so any entry in the dictionary belongs to that id. An
                // item with no units leaves the dictionary empty, and the result is then an empty
                // list.
                if (dicJednostki.Count > 0)
                    lista.AddRange(dicJednostki[idTowaru.Value]);
            }
            else
            {
                using (SqlConnection appConn = new SqlConnection(AppConnStr))
                {
                    SqlCommand cmd = appConn.CreateCommand();
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        string.Format(@"
                SELECT Symbol AS jm, Precyzja AS Precyzja FROM [{0}].[ModelDanychContainer].[JednostkiMiar]
			"
                ,this.sqlBaza.Trim()+"");

                    cmd.Connection.Open();

                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        lista.Add(new Jednostka { Kod = reader.GetString(0), Precyzja = reader.GetInt32(1) });
                    }
                }
            }

            return lista;
        }

        /// <summary>
        /// pobiera jednostki towarów - na kluczu znajduje się Id towaru
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, IList<Jednostka>> PobierzJednostkiTowaru(int[] idTowarow)
        {
            var idString = string.Join(",", idTowarow);
            Dictionary<int, IList<Jednostka>> listaJednostek = new Dictionary<int, IList<Jednostka>>();

            if (idTowarow.Length > 0)
            using (SqlConnection appConn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = appConn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // The left joins attach the parent unit and its conversion factor when they exist.
                // Each result row becomes one Jednostka, so a unit with several matching
                // conversion rows is added once for each of them.
                cmd.CommandText =
                    string.Format(@"
                SELECT jma.[Asortyment_Id] AS IdTowaru, jm.Symbol AS JednostkaMiary, jm.Precyzja AS Precyzja,
                LiczbaJednostkiNadrzednej as przelicznik,
                jmNadrzedna.Symbol AS SymbolJednostkiNadrzednej
                FROM [{0}].[ModelDanychContainer].[JednostkiMiarAsortymentow] jma 
                inner join  [{0}].[ModelDanychContainer].[JednostkiMiar] jm on jm.Id = jma.JednostkaMiary_Id
                left outer join [{0}].[ModelDanychContainer].[PrzelicznikiJednostekMiarAsortymentu] przeliczniki on przeliczniki.JednostkaPodrzedna_Id = jma.Id
                left outer join [{0}].[ModelDanychContainer].[JednostkiMiarAsortymentow] jmaNadrzedna on jmaNadrzedna.Id = przeliczniki.JednostkaNadrzedna_Id
                left outer join [{0}].[ModelDanychContainer].[JednostkiMiar] jmNadrzedna on jmNadrzedna.Id = jmaNadrzedna.JednostkaMiary_Id
                WHERE jma.Asortyment_Id in ({1})                
			", this.sqlBaza.Trim()+"", idString);

                cmd.Connection.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int idTowaru = reader.GetInt32(0);
                    if (!listaJednostek.ContainsKey(idTowaru))
                    {
                        listaJednostek.Add(idTowaru, new List<Jednostka>());
                    }
                    Jednostka j = new Jednostka();
                    // Columns that come back NULL from the outer joins are skipped, and those
                    // Jednostka fields keep their default values.
                    if (!reader.IsDBNull(1))
                    {
                        j.Kod = reader.GetString(1);
                    }
                    if (!reader.IsDBNull(2))
                    {
                        j.Precyzja = reader.GetInt32(2);
                    }
                    if (!reader.IsDBNull(3))
                    {
                        j.Przelicznik = reader.GetDecimal(3);
                    }
                    if (!reader.IsDBNull(4))
                    {
                        j.SymbolJednostkiNadrzednej = reader.GetString(4);
                    }
                    listaJednostek[idTowaru].Add(j);

                }
            }
            return listaJednostek;
        }


        public string AppConnStr
        {
            get
            {
                return appConnStr;
            }
            set
            {
                appConnStr = value;
            }
        }

        /// <summary>
        /// Same connection string with a connect timeout of 1000 seconds appended. It is a separate
        /// string from AppConnStr and does not change it.
        /// </summary>
        private string PolaczenieZDuzymTimeoutem
        {
            get
            {
                return AppConnStr + ";Connect Timeout=1000";
            }
        }

        /// <summary>
        /// Loaded on first access through GetCechyTwName and cached afterwards. The loader runs
        /// again only while the cached value is still null.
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

        /// <summary>
        /// Document type, defaulting to "ZK".
        /// </summary>
        public string dokRp = "ZK";
        public string DokRp
        {
            get
            {
                return dokRp;
            }
            set
            {
                dokRp = value;
            }
        }

        public DateTime? DataDokumentow
        {
            get
            {
                if (this.dataDokumentow != null)
                {
                    return this.dataDokumentow;
                }
                return null;
            }
            set
            {
                this.dataDokumentow = value;
            }
        }

        public string AlrizoDbName
        {
            get
            {
                return alrizoDbName;
            }

            set
            {
                alrizoDbName = value;
            }
        }

        public string SqlBaza
        {
            get
            {
                return sqlBaza;
            }
            set
            {
                sqlBaza = value;
            }
        }

        public string sqlUser = "";
        public string sqlPass = "";
        public bool sqlTrust = false;
        public readonly String CenaEwidencyjnaNazwa = "Ewidencyjna";
        public readonly String OstatniaCenaZakupuNazwa = "OstatniaCenaZakupu";
        public bool UwzgledniajRealizacjeZamowien
        {
            get
            {
                return uwzgledniajRealizacjeZamowien;
            }
            set
            {
                uwzgledniajRealizacjeZamowien = value;
            }
        }

        /// <summary>
        /// The PobierajCechyZamowien setting disables loading of order features only when its value
        /// is exactly the lowercase text "false", because Boolean.FalseString is lowered before the
        /// comparison. "False", "0" or a missing setting leave the default true.
        /// </summary>
        public NexoMagazyn()
        {

            var pobieracCechyDlaZamowien = System.Configuration.ConfigurationManager.AppSettings["Nexo.PobierajCechyZamowien"];
            if (!String.IsNullOrEmpty(pobieracCechyDlaZamowien))
            {
                if (pobieracCechyDlaZamowien == System.Boolean.FalseString.ToLower())
                {
                    LadujCechyDlaZamowien = false;
                }
            }
        }

        ~NexoMagazyn()
        {
        }

        InsERT.Moria.Sfera.Uchwyt _sfera;
        public InsERT.Moria.Sfera.Uchwyt Sfera { get { return _sfera; } set { _sfera = value; } }
        /// <summary>
        /// Disposes the Sfera handle and sets it to null, so FillTowary cannot be used until a new
        /// handle is assigned. Clearing sqlBaza means SqlBaza must be set again before the next
        /// query.
        /// </summary>
        public void LogOut()
        {
            if (_sfera != null)
            {
                _sfera.Dispose();
                _sfera = null;
            }
            sqlBaza = "";
        }

        public string sqlSerwer;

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
        /// Refreshes the program's goods view from the nexo assortment. First it removes a leftover
        /// table called xpoTowViewMag and checks whether a view of that name exists. It then drops
        /// and recreates the view when argCzyUsuwac is true, creates it when it is missing, and
        /// finally runs PrzepisanieWidokuTowarow. All of this happens on one connection.
        /// </summary>
        public void UpdateTowary(bool argCzyUsuwac)
        {
            using (SqlConnection appConn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = appConn.CreateCommand();
                // The USE statement switches the connection's database to AlrizoDbName. That
                // context stays in force for the later batches on the same connection, which is
                // why the CREATE VIEW and the copy statement can name their objects without a
                // database prefix.
                cmd.CommandText = string.Format(@"
                    USE [{0}] 
                    IF Object_ID('xpoTowViewMag','U') > 0
	                    DROP TABLE xpoTowViewMag

                    SELECT Object_ID('xpoTowViewMag','V')
                ", alrizoDbName.Trim());
                cmd.CommandType = CommandType.Text;
                cmd.Connection.Open();
                object exists = cmd.ExecuteScalar();
                // Object_ID returns NULL for a missing view, which arrives here as DBNull. The
                // view is dropped only when it exists and a rebuild was requested.
                if (!(exists == System.DBNull.Value) && argCzyUsuwac)
                {
                    cmd.CommandText = string.Format(@"
                       USE [{0}] 
                       drop view xpoTowViewMag
    				", alrizoDbName.Trim());
                    cmd.ExecuteScalar();
                }
                if (exists == System.DBNull.Value || argCzyUsuwac)
                {
                    // CREATE VIEW has to be the first statement of its batch in SQL Server, so it
                    // is sent as a separate command after the USE batch has set the database.
                    cmd.CommandText = string.Format(@"
                    CREATE VIEW  [dbo].xpoTowViewMag 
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
                                IsNull( x.Jednostka ,IsNull(jm.Symbol,'')) AS Jednostka,
                                0 AS StanMin,
                                0.00 AS OstatniaCenaZakupu,
                                x.Wydzial, 
                                                   '' AS SymbolUDostawcy, 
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
                                jmkk.Kod as KodKreskowy,
                                (CASE WHEN t.Rodzaj_Id=1 THEN 2 WHEN t.Rodzaj_Id=2 THEN 1 WHEN t.Rodzaj_Id=3 THEN 4 WHEN t.Rodzaj_Id=4 THEN 8 ELSE 1 END) AS Rodzaj, 
                                IsNull(t.CenaEwidencyjna, 0) AS CenaEwidencyja,
                                IsNull(x.NrRysunku, '') AS NrRysunku,
								IsNull(x.Notatki, '') AS Notatki,
                                IsNull(t.IsInRecycleBin, 0) AS Blokada 
                          FROM [{0}].dbo.xpoTowary x 
                          FULL JOIN [{1}].[ModelDanychContainer].[Asortymenty] t ON x.TowId = t.Id 
                          left join [{1}].[ModelDanychContainer].[Asortymenty_PolaWlasneAsortyment] pw on t.Id = pw.Id
                          left join [{1}].[ModelDanychContainer].GrupyAsortymentu g on t.Grupa_Id = g.Id 
                          left join [{1}].[ModelDanychContainer].JednostkiMiarAsortymentow jma on t.Id = jma.AsortymentPodstawowej_Id
                          left join [{1}].[ModelDanychContainer].KodyKreskowe jmkk on jma.Id = jmkk.JednostkaMiaryAsortymentuZKodemPodstawowym_Id
                          left join [{1}].[ModelDanychContainer].JednostkiMiar jm on jm.Id = jma.JednostkaMiary_Id                          
                          WHERE (t.Rodzaj_Id IN (1, 2, 4) OR t.Rodzaj_Id IS NULL) 
    				", alrizoDbName.Trim(), sqlBaza.Trim());

                    cmd.ExecuteScalar();
                }
                // the program reads its goods view xpoTowView (XpoTowView): the rows of the view above come into it
                cmd.CommandText = PrzepisanieWidokuTowarow;
                // Per its SQL, the insert of new TowIds runs before the update, so rows added here
                // also receive the catalogue data in the same pass.
                cmd.ExecuteNonQuery();
                appConn.Close();
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Clears argDsTowary and loads nothing into it.
        /// </summary>
        public void FillDsTowary(DataSet argDsTowary, String argWhere, SqlConnection appConn, bool argCzyWar)
        {
            argDsTowary.Clear();
        }

        /// <summary>
        /// Reloads DsMagazyn.Towary through the Sfera API rather than SQL, so Sfera must be
        /// assigned. It keeps only goods, sets and services that are not in the recycle bin.
        /// </summary>
        public void FillTowary()
        {
            czekaj();
            DsMagazyn.Towary.Clear();

            foreach (var asortyment in Sfera.PodajObiektTypu<IAsortymenty>().Dane.Wszystkie())
            {
                if (asortyment.Rodzaj.CzyTowar() || asortyment.Rodzaj.CzyKomplet() || asortyment.Rodzaj.CzyUsluga())
                {
                    if (!asortyment.IsInRecycleBin)
                    {
                        var wiersz = DsMagazyn.Towary.NewTowaryRow();
                        wiersz.Blokada = false;
                        // DostawcaPodstawowy is called twice. Its symbol is used only when the
                        // result is not null, and an empty string is stored otherwise. The barcode
                        // on the next line follows the same rule.
                        wiersz.Dostawca = asortyment.DostawcaPodstawowy() != null ? asortyment.DostawcaPodstawowy().Symbol : string.Empty;
                        wiersz.EAN = asortyment.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy != null ? asortyment.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy.Kod : string.Empty;
                        wiersz.ID = asortyment.Id;
                        wiersz.Jednostka = asortyment.PodstawowaJednostkaMiaryAsortymentu.JednostkaMiary.ToString();
                        wiersz.Kod = asortyment.Symbol;
                        wiersz.Nazwa = asortyment.Nazwa;
                        wiersz.NumerKatalogowy = asortyment.PKWiU;
                        wiersz.Opis = asortyment.Opis;
                        // A unit without its own precision defaults to 2 decimal places.
                        wiersz.Precyzja = asortyment.PodstawowaJednostkaMiaryAsortymentu.Precyzja.HasValue ? asortyment.PodstawowaJednostkaMiaryAsortymentu.Precyzja.Value : 2;
                        wiersz.SWW = String.Empty;
                        // This column receives the item's register price (CenaEwidencyjna), not a
                        // purchase price.
                        wiersz.OstatniaCenaZakupu = asortyment.CenaEwidencyjna;
                        wiersz.Typ = "M";
                        DsMagazyn.Towary.AddTowaryRow(wiersz);
                        czekaj();
                    }
                }
            }
        }

        public void FillOperators()
        {
            FillOperators(appConnStr, sqlBaza, DsMagazyn);
        }

        /// <summary>
        /// Static form that takes the connection string, database name and dataset as arguments, so
        /// it can run without an instance. It reloads the Operatorzy table.
        /// </summary>
        public static void FillOperators(String connectionString, String nazwaBazyNexo, DatasetMagazyn magazyn)
        {
            magazyn.Operatorzy.Clear();
            using (SqlConnection appConn = new SqlConnection(connectionString))
            {
                SqlCommand custCMD3 = appConn.CreateCommand();
                custCMD3.CommandType = CommandType.Text;
                // ROW_NUMBER over Osoba_Id descending gives consecutive ids starting at 1. Users
                // with Osoba_Id 10, 7 and 4 get ids 1, 2 and 3, so an id can change when users are
                // added. The stable key is Guid, which holds the user's Id. Only users that are
                // not deleted, not hidden and linked to a person are returned.
                custCMD3.CommandText =
                    string.Format(@"
				SELECT 	ROW_NUMBER() OVER (ORDER BY Osoba_Id DESC) AS ID,
					[Login] AS Nazwa,
					[Nazwa] AS PelnaNazwa,
				    [Id] AS Guid 
				FROM [{0}].[ModelDanychContainer].[Uzytkownicy]
                WHERE IsInRecycleBin = 0 AND Ukryty=0 AND NOT Osoba_Id  IS NULL
			", nazwaBazyNexo.Trim() + "");

                custCMD3.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(custCMD3);
                da.Fill(magazyn, "Operatorzy");
                da.Dispose();
                custCMD3.Connection.Close();
                custCMD3.Dispose();
            }
        }

        /// <summary>
        /// Reloads DsMagazyn.Magazyny with every warehouse's id, symbol and name, with no filter.
        /// </summary>
        public void FillMagazyny()
        {
            DsMagazyn.Magazyny.Clear();
            using (SqlConnection appConn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = appConn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText =
                    string.Format(@"
				SELECT 	Id AS ID,
					Symbol AS Symbol,
					Nazwa AS Nazwa
				FROM [{0}].[ModelDanychContainer].Magazyny 				
			", sqlBaza.Trim() + "");
                cmd.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(DsMagazyn, "Magazyny");
                da.Dispose();
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Reloads DsMagazyn.Kontrahenci with every business party from Podmioty together with the
        /// address line joined through its primary address.
        /// </summary>
        public void FillKontrahenci()
        {
            DsMagazyn.Kontrahenci.Clear();
            using (SqlConnection appConn = new SqlConnection(appConnStr))
            {
                SqlCommand custCMD = appConn.CreateCommand();
                custCMD.CommandType = CommandType.Text;
                // The name is the company name when there is one. Otherwise Imie and Nazwisko are
                // joined with no space between them. Under SQL Server's default
                // CONCAT_NULL_YIELDS_NULL setting a missing part makes the joined value NULL, and
                // the short name is used instead. Guid and GrupaKontrahnetow are fixed values, not
                // data from the database.
                custCMD.CommandText =
                    string.Format(@"
				SELECT 	podmiot.Id AS ID,
                        podmiot.NazwaSkrocona AS Kod,
                        ISNULL(firmy.Nazwa, ISNULL(osoby.Imie+osoby.Nazwisko, podmiot.NazwaSkrocona)) as Nazwa,						
						podmiot.NIP AS Nip,
						'guid' AS Guid,
						podmiot.Uwagi AS Uwagi,
                        0 AS GrupaKontrahnetow,
                        ISNULL(adresy.LiniaCalosc, '') AS OsobaAdres
                from [{0}].[ModelDanychContainer].[Podmioty] podmiot
                left outer join [{0}].[ModelDanychContainer].[Osoby] osoby
                on podmiot.Id = osoby.Podmiot_Id
                left outer join [{0}].[ModelDanychContainer].[Firmy] firmy 
                on podmiot.Id = firmy.Firma_Podmiot_Id
                left outer join [{0}].[ModelDanychContainer].[Adresy_AdresPodmiotu] adresyPodmiotu
                on podmiot.Id = adresyPodmiotu.PodmiotAdresuPodstawowego_Id
                left outer join [{0}].[ModelDanychContainer].[Adresy] adresy
                on adresy.Id = adresyPodmiotu.Id
			", sqlBaza.Trim() + "");
                custCMD.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(custCMD);
                da.Fill(DsMagazyn, "Kontrahenci");
                da.Dispose();
                custCMD.Connection.Close();
                custCMD.Dispose();
            }
        }

        /// <summary>
        /// Reloads DsMagazyn.Pracownicy with people who have logins.
        /// </summary>
        public void FillPracownicy()
        {
            DsMagazyn.Pracownicy.Clear();
            using (SqlConnection appConn = new SqlConnection(appConnStr))
            {
                SqlCommand custCMD = appConn.CreateCommand();
                custCMD.CommandType = CommandType.Text;
                // The WHERE tests columns of u, so Osoby rows without a matching user drop out
                // despite the RIGHT OUTER JOIN. Only persons with a login that is not deleted and
                // not hidden remain. ID is the person id, and Guid is the user id as 36-character
                // text.
                custCMD.CommandText =
                    string.Format(@"
                SELECT 	IsNull(u.[Osoba_Id],o.[Id]) AS ID,
                    IsNull(convert(varchar(36), u.[Id] ),'')  AS Guid,
					IsNull(u.[Login],'') AS Kod,					
                    o.Imie AS Imie,
					o.Nazwisko AS Nazwisko,
					o.Imie+' '+o.Nazwisko AS ImieNazwisko,
					o.Nazwisko+' '+o.Imie AS NazwiskoImie,
                    '' AS Typ,
					'' AS Wydzial				
				FROM [{0}].[ModelDanychContainer].[Uzytkownicy] u
                RIGHT OUTER JOIN [{0}].[ModelDanychContainer].[Osoby] o on u.osoba_id = o.id
                WHERE u.IsInRecycleBin = 0 AND u.Ukryty=0 AND NOT u.Osoba_Id  IS NULL                		
			", sqlBaza.Trim() + "");
                custCMD.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(custCMD);
                da.Fill(DsMagazyn, "Pracownicy");
                da.Dispose();
                custCMD.Connection.Close();
                custCMD.Dispose();
            }
        }

        /// <summary>
        /// Passes every argument unchanged to fillZamowienia and adds null as the last argument.
        /// </summary>
        public void FillZamowienia(String argTypZd, String argTypDokumentuRezerwacji, String argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            fillZamowienia(argTypZd, argTypDokumentuRezerwacji, argTypZk, argTyp, argStatus, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji, ladujCechyDokumnetow, null);
        }
    }
}
