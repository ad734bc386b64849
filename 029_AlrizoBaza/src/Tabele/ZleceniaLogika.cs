/*
 * Supplies the business logic for production orders (XpoZlecenia), kept as a lazily created
 * singleton. On construction it reads the configured order class and library from the
 * XpoZleceniaBiblioteka setting, loads that assembly and makes the loaded subclass the type for
 * every new order. Orders come from several sources: created directly, generated from warehouse
 * order positions under a per-order synchronization lock, or copied from an existing order. Each
 * of these paths ends by running the PrologZlecenia hook. The class also builds a dynamic XPO
 * class model over the xpoZleceniaView SQL view, finds sub-orders by department and applies
 * working-day checks to dates when a new order is saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Core;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;
using Alrizo.Baza.Core;
using Alrizo.Baza.Modele;
using Alrizo.Baza.Modele.Towary;
using Alrizo.Baza.Modele.Zamowienia;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tasks;
using Alrizo.DynamicznaKompilacja;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Alrizo.Tools.Logowanie;

namespace Alrizo.Baza.Tabele
{
    /// <summary>
    /// Implements WyborIlosciIWariantoDlaPozycji itself, so its WyliczIlosciIWarianty is the
    /// fallback when the object factory has no other implementation registered. Most methods read
    /// TypObiektu, which the constructor sets, so any change to how that type is resolved affects
    /// creation, field access and copying.
    /// </summary>
    public class ZleceniaLogika : Logika, WyborIlosciIWariantoDlaPozycji
    {

        /// <summary>
        /// XPO class metadata built at run time from the schema of a DataTable, so rows of a SQL
        /// view can be read as XPDataTableObject instances without a compiled persistent class.
        /// Each column becomes a member whose name is the column caption and whose persistent name
        /// is the column name.
        /// </summary>
        public class DynamicDataTableClassInfo : XPClassInfo
        {
            /// <summary>
            /// Table name passed in at construction; FullName reports it, and zwrocModelWidokZlecen
            /// looks the class up by that name.
            /// </summary>
            readonly string tableNameCore;
            /// <summary>
            /// Class info of XPDataTableObject, which acts as the base class and supplies
            /// ClassType.
            /// </summary>
            readonly XPClassInfo baseClassCore;
            /// <summary>
            /// Holds only the members added through AddMember, which is why OwnMembers can report
            /// them separately from the base class.
            /// </summary>
            readonly IList<XPMemberInfo> ownMembersCore = new List<XPMemberInfo>();

            /// <summary>
            /// Registers itself in the given dictionary when done, so constructing an instance is
            /// enough to make the class visible there; callers must not register it again.
            /// </summary>
            public DynamicDataTableClassInfo(XPDictionary dictionary, DataTable table) : base(dictionary)
            {
                // The table needs exactly one primary key column; a table with no key or a
                // composite key is rejected before any member is created.
                if (table.PrimaryKey.Length != 1) throw new NotSupportedException();
                baseClassCore = dictionary.QueryClassInfo(typeof(XPDataTableObject));
                tableNameCore = table.TableName;
                foreach (DataColumn col in table.Columns)
                {
                    // Caption becomes the member name and ColumnName the mapped database column;
                    // in ADO.NET an unset Caption falls back to the column name, so both usually
                    // match.
                    XPCustomMemberInfo member = CreateMember(col.Caption, col.DataType);
                    member.AddAttribute(new PersistentAttribute(col.ColumnName));
                    member.AddAttribute(new DisplayNameAttribute(col.Caption));
                    // Only the primary key column gets KeyAttribute, and its auto-generate flag
                    // copies AutoIncrement from the schema.
                    if (table.PrimaryKey[0] == col) member.AddAttribute(new KeyAttribute(col.AutoIncrement));
                }
                dictionary.AddClassInfo(this);
            }

            /// <summary>
            /// Returning false keeps this metadata from being found through the shared CLR type,
            /// since every dynamic class reports XPDataTableObject as ClassType.
            /// </summary>
            public override bool CanGetByClassType { get { return false; } }
            public override string AssemblyName => GetType().Assembly.FullName;
            public override XPClassInfo BaseClass { get { return baseClassCore; } }
            public override Type ClassType { get { return BaseClass.ClassType; } }

            /// <summary>
            /// Instances are always XPDataTableObject objects carrying this class info, not objects
            /// of a generated type.
            /// </summary>
            protected override object CreateObjectInstance(Session session, XPClassInfo instantiationClassInfo)
            {
                return new XPDataTableObject(session, instantiationClassInfo);
            }
            /// <summary>
            /// Returns the table name rather than a namespace-qualified type name;
            /// zwrocModelWidokZlecen compares it to "xpoZleceniaView".
            /// </summary>
            public override string FullName { get { return tableNameCore; } }
            public override ICollection<XPMemberInfo> OwnMembers { get { return ownMembersCore; } }

            /// <summary>
            /// Records the member locally before passing it to the base, so OwnMembers stays in
            /// step with what the base class knows.
            /// </summary>
            public override void AddMember(XPMemberInfo newMember)
            {
                ownMembersCore.Add(newMember);
                base.AddMember(newMember);
            }

            /// <summary>
            /// Change tracking is delegated to the modifications store PersistentBase keeps for the
            /// object, as for ordinary persistent objects.
            /// </summary>
            public override bool HasModifications(object theObject)
            {
                return PersistentBase.GetModificationsStore(theObject).HasModifications();
            }

            public override void ClearModifications(object theObject)
            {
                PersistentBase.GetModificationsStore(theObject).ClearModifications();
            }

            /// <summary>
            /// Persistence is allowed unless NonPersistentAttribute has been attached to this class
            /// info.
            /// </summary>
            protected override bool CanPersist { get { return !HasAttribute(typeof(NonPersistentAttribute)); } }
        }

        /// <summary>
        /// Backing field of Instancja; created on first read and kept for the process lifetime.
        /// </summary>
        private static ZleceniaLogika instancja = null;

        /// <summary>
        /// The first read runs the constructor, which opens a session, reads configuration and may
        /// load an assembly, so that cost and any exception it throws land on the first caller.
        /// </summary>
        public static ZleceniaLogika Instancja
        {
            get
            {
                if (instancja == null)
                    instancja = new ZleceniaLogika();

                return instancja;
            }
        }

        /// <summary>
        /// Calendar service used by ZapiszZlecenie to move acceptance and shipping dates onto
        /// working days.
        /// </summary>
        private Alrizo.Baza.Serwisy.KalendarzZmianSerwis kalendarzZmian;

        public Alrizo.Baza.Serwisy.KalendarzZmianSerwis KalendarzZmian
        {
            get { return kalendarzZmian; }
            set { kalendarzZmian = value; }
        }

        /// <summary>
        /// Strategy for computing variants and quantities per order position; set in the
        /// constructor to a factory-registered instance or to this object.
        /// </summary>
        public WyborIlosciIWariantoDlaPozycji wyborIlosciIWariantoDlaPozycji;

        /// <summary>
        /// Decides whether wykonajKopieObiektu copies the order number and order/position ids onto
        /// a copy; filled from the ZleceniaKopiujDaneZamowienia app setting.
        /// </summary>
        public bool KopiujDaneZamowienia;

        /// <summary>
        /// Per-instance lock service guarding generation and modification of orders for the same
        /// warehouse order.
        /// </summary>
        private Alrizo.Baza.Serwisy.Tools.SynchronizationLocksService _synchronizationLocksService = new Alrizo.Baza.Serwisy.Tools.SynchronizationLocksService();

        /// <summary>
        /// Assembly loaded from SciezkaDoBibliotekiZlecen that defines the order class; stays null
        /// when no configuration is found.
        /// </summary>
        private Assembly pakietNowychZlecen = null;
        public System.Reflection.Assembly PakietNowychZlecen
        {
            get { return pakietNowychZlecen; }
            set { pakietNowychZlecen = value; }
        }

        /// <summary>
        /// Static, so the class name read by wczytajKonfig is shared by all instances; it is the
        /// full type name looked up in the loaded assembly.
        /// </summary>
        private static string nazwaKlasy = null;
        public static string NazwaKlasy
        {
            get { return ZleceniaLogika.nazwaKlasy; }
            set { ZleceniaLogika.nazwaKlasy = value; }
        }

        /// <summary>
        /// Library file name resolved against the application startup folder; it is only used if
        /// the XpoZleceniaBiblioteka configuration exists.
        /// </summary>
        private string sciezkaDoBibliotekiZlecen = @"Baza.dll";
        public string SciezkaDoBibliotekiZlecen
        {
            get { return sciezkaDoBibliotekiZlecen; }
            set { sciezkaDoBibliotekiZlecen = value; }
        }

        /// <summary>
        /// Order of steps matters: the strategy and copy flag are set first, TypObiektu defaults to
        /// XpoZlecenia, then configuration may replace it with the loaded subclass, and the
        /// calendar is created last.
        /// </summary>
        public ZleceniaLogika()
        {
            // Falls back to this instance so variant and quantity calculation always has an
            // implementation.
            wyborIlosciIWariantoDlaPozycji = FabrykaObiektow.Fabryka.GetInstance<WyborIlosciIWariantoDlaPozycji>() ?? this;
            string kopiujStrukturyMacioreZamowien = ConfigurationManager.AppSettings["ZleceniaKopiujDaneZamowienia"];
            if (!string.IsNullOrEmpty(kopiujStrukturyMacioreZamowien))
            {
                // TryParse leaves KopiujDaneZamowienia false when the setting is not a valid
                // boolean text; an empty or missing setting skips parsing and also leaves it
                // false.
                bool.TryParse(kopiujStrukturyMacioreZamowien, out KopiujDaneZamowienia);
            }

            // Default type, kept whenever no configuration is stored or the library path is empty.
            TypObiektu = typeof(XpoZlecenia);
            // A short-lived session used only for reading configuration and registering the class
            // type; it is disposed before the constructor returns.
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // The library is loaded only when the configuration record exists.
                if (wczytajKonfig(sesja))
                {
                    zaladujBibliotekeZNowaDefinicjaZlecen(sesja);
                }
            }
            kalendarzZmian = new KalendarzZmianSerwis(14);
        }

        /// <summary>
        /// Returns false when no XpoZleceniaBiblioteka configuration is stored, leaving the
        /// defaults untouched; otherwise parses it as XML and returns true.
        /// </summary>
        private bool wczytajKonfig(Session sesja)
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            string xmlString = XpoKonfiguracja.zwrocKonfigOgolny(sesja, "XpoZleceniaBiblioteka");
            if (xmlString == null)
            {
                return false;
            }
            xml.LoadXml(xmlString);
            System.Xml.XPath.XPathNavigator nav = xml.CreateNavigator();
            // Only the first /root/class element is read; any further class elements are ignored.
            System.Xml.XPath.XPathNodeIterator iterator = nav.Select("/root/class");
            iterator.MoveNext();
            nav = iterator.Current;
            var navClone = nav.Clone();
            // Walks every attribute of that element; name sets nazwaKlasy, library sets the
            // library path, and other attributes are skipped. An element without attributes
            // changes nothing but still counts as found.
            if (navClone.MoveToFirstAttribute())
            {
                do
                {
                    switch (navClone.Name)
                    {
                        case "name":
                            nazwaKlasy = navClone.Value;
                            break;
                        case "library":
                            SciezkaDoBibliotekiZlecen = navClone.Value;
                            break;
                        default:
                            break;
                    }
                } while (navClone.MoveToNextAttribute());
            }
            return true;
        }

        /// <summary>
        /// Loads the configured assembly, resolves the order class in it, checks it derives from
        /// XpoZlecenia and makes sure the database holds an object type id for it.
        /// </summary>
        private void zaladujBibliotekeZNowaDefinicjaZlecen(Session sesja)
        {
            // An empty or null path leaves TypObiektu as XpoZlecenia and the assembly field
            // untouched.
            if (SciezkaDoBibliotekiZlecen != null && SciezkaDoBibliotekiZlecen != "")
            {
                pakietNowychZlecen = null;
                // The path is joined to the application's startup folder with a backslash, so the
                // setting holds a path relative to that folder.
                pakietNowychZlecen = Assembly.LoadFrom(System.Windows.Forms.Application.StartupPath + @"\" + SciezkaDoBibliotekiZlecen);
                if (pakietNowychZlecen == null)
                {
                    throw new Exception("Nie udało się załadować biblioteki: " + SciezkaDoBibliotekiZlecen);
                }
                try
                {
                    // Passing true makes GetType throw TypeLoadException when the class is absent;
                    // that exception is rewrapped by the catch below.
                    TypObiektu = pakietNowychZlecen.GetType(nazwaKlasy, true);
                    // Rejects a type that is XpoZlecenia itself or unrelated, because every cast
                    // in this class assumes an XpoZlecenia subclass.
                    if (!TypObiektu.IsSubclassOf(typeof(XpoZlecenia)))
                    {
                        throw new Exception("Bledna deifnicja nowej klasy zlecen, nie dziedziczy\npo XpoZlecenia");
                    }
                    // Resolving the class info through the session registers the loaded type in
                    // its dictionary.
                    XPClassInfo xpci = sesja.GetClassInfo(TypObiektu);
                    // When the inherited lookup finds no stored object type id for this class, one
                    // is inserted so objects of the new type can be stored.
                    object oid = GetObjectTypeOid(xpci);
                    if (oid == null)
                    {
                        InsertNewObjectTypeOid(xpci);
                    }
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    throw new Exception("Przestarzała definicja klasy w dll-ce : " + SciezkaDoBibliotekiZlecen +
                        ".\nProsze skontaktować się z producentem.", ex);
                }
                catch (TypeLoadException tle)
                {
                    throw new Exception("Brak klasy w dll-ce : " + SciezkaDoBibliotekiZlecen, tle);

                }
            }
        }

        /// <summary>
        /// Creates an object of TypObiektu through its constructor that takes a Session, so the
        /// configured subclass must have one; the prolog hook runs on the new object before it is
        /// returned.
        /// </summary>
        public override XpoZlecenia UtworzNowyObiekt(Session sesja)
        {
            XpoZlecenia xpoZlecenie = (XpoZlecenia)Activator.CreateInstance(TypObiektu, new object[] { sesja });

            var prolog = pobierzPrologZlecenia();
            prolog.Wykonaj(xpoZlecenie);
            return xpoZlecenie;
        }

        /// <summary>
        /// Public entry that builds a complete order with a main product but no order-specific
        /// fields; it passes no callback.
        /// </summary>
        public XpoZlecenia UtworzNoweZlecenieZProduktemGlownym(string typZlecenia, XpoWarianty wariantProduktuGlownego, decimal ilosc, string kodOdbiorcy, Session sesja)
        {
            return utworzNoweZlecenieZProduktemGlownym(typZlecenia, wariantProduktuGlownego, ilosc, kodOdbiorcy, sesja, null);
        }

        /// <summary>
        /// Shared builder for orders with a main product. Sets defaults, runs the optional
        /// callback, applies the variant, assigns the next number and runs the prolog; the prolog
        /// therefore runs twice, once inside UtworzNowyObiekt and once here after all fields are
        /// set.
        /// </summary>
        private XpoZlecenia utworzNoweZlecenieZProduktemGlownym(string typZlecenia, XpoWarianty wariantProduktuGlownego, decimal ilosc, string kodOdbiorcy, Session sesja, Action<XpoZlecenia> ustawDodatkoweElementy)
        {
            // Order type is required because it also drives numbering below.
            if (string.IsNullOrEmpty(typZlecenia))
            {
                throw new Exception("Brak podanego typu zlecenia");
            }
            // Refreshes the variant before its composition is copied onto the order.
            TowarySerwis.OdswiezWariant(wariantProduktuGlownego);
            XpoZlecenia zlecenie = UtworzNowyObiekt(sesja);
            zlecenie.TypZlecenia = typZlecenia;
            zlecenie.SposobRealizacji = SposobRealizacjiEnum.Wlasna;
            zlecenie.KodOdbiorcy = kodOdbiorcy;
            zlecenie.DataPrzyjecia = DateTime.Now;
            // Shipping date is derived from the acceptance date by the service; callers from order
            // generation may override it in the callback.
            zlecenie.DataWysylki = ZleceniaSerwis.WyliczDateWysylki(zlecenie.DataPrzyjecia);

            // Both planned and actual quantity start at the requested amount; Ilosc is
            // recalculated below when a variant is given.
            zlecenie.IloscPlan = ilosc;
            zlecenie.Ilosc = ilosc;

            // Runs after the defaults and before the variant is applied, so the callback can
            // overwrite the customer code and dates but cannot affect the product fields set
            // below.
            if (ustawDodatkoweElementy != null) ustawDodatkoweElementy(zlecenie);

            // With a null variant the order gets no main product or composition and Ilosc stays
            // equal to IloscPlan.
            if (wariantProduktuGlownego != null)
            {
                zlecenie.ProduktGlowny = wariantProduktuGlownego.Produkt;
                zlecenie.NazwaWariantu = wariantProduktuGlownego.Nazwa;
                zlecenie.GetSkladFromWariant(wariantProduktuGlownego);
                // Ilosc becomes the product's quantity to produce for the planned amount, so it
                // may differ from the amount requested.
                zlecenie.Ilosc = wariantProduktuGlownego.Produkt.GetIloscDoProd(zlecenie.IloscPlan);
            }


            // Numbering depends on the order type and the current year.
            zlecenie.Nr = ZleceniaSerwis.WyliczKolejnyNumerZlecenia(zlecenie.TypZlecenia, DateTime.Now.Year);

            var prolog = pobierzPrologZlecenia();
            prolog.Wykonaj(zlecenie);
            return zlecenie;
        }

        /// <summary>
        /// Loads the whole xpoZleceniaView view, or a filtered part, into a DataTable with OID as
        /// primary key.
        /// </summary>
        public DataTable zwrocWidokNaZlecenia(string ograniczenia)
        {
            string zapytanie = @"SELECT * FROM [" + Db.SqlBaza + "].[dbo].[xpoZleceniaView]";
            // The condition text is appended verbatim after WHERE, so it must be a valid T-SQL
            // predicate on the view's columns; null loads all rows.
            if (ograniczenia != null)
            {
                zapytanie += @"WHERE " + ograniczenia;
            }
            SqlDataAdapter daDlaXPZlecen = new SqlDataAdapter(zapytanie, Db.AppSqlConn);
            DataTable dtSrodkowa = new DataTable();
            daDlaXPZlecen.Fill(dtSrodkowa);
            // Sets OID as primary key so rows can be found by key; the view must expose an OID
            // column.
            dtSrodkowa.PrimaryKey = new DataColumn[] { dtSrodkowa.Columns["OID"] };
            return dtSrodkowa;
        }

        /// <summary>
        /// Creates the xpoZleceniaView view from the embedded script only when the view does not
        /// exist yet; an existing view is left as is.
        /// </summary>
        public static void UtworzWidokZlecenia()
        {
            // The script is read from the embedded resource
            // Alrizo.Baza.Skrypty.TworzenieWidokuZlecen.txt of this assembly.
            using (StreamReader sqlReader = new StreamReader(typeof(ZleceniaLogika).Assembly.GetManifestResourceStream(@"Alrizo.Baza.Skrypty.TworzenieWidokuZlecen.txt")))
            {
                string sqlString = sqlReader.ReadToEnd();
                using (SqlConnection cnn = new SqlConnection(Db.SqlConnStr))
                {
                    SqlCommand scom = new SqlCommand();
                    scom.Connection = cnn;
                    cnn.Open();
                    // OBJECT_ID returns NULL for a missing object, which ExecuteScalar hands back
                    // as DBNull.Value.
                    scom.CommandText = string.Format(@"
                    SELECT OBJECT_ID(N'[{0}].[dbo].[xpoZleceniaView]')", Db.SqlBaza);
                    object value = scom.ExecuteScalar();
                    if (value == System.DBNull.Value)
                    {
                        // Drops the view only if sysobjects still lists it, then the next command
                        // recreates it; the USE switches the connection to the target database
                        // first.
                        scom.CommandText = string.Format(@"USE [{0}] IF  EXISTS (SELECT * FROM [{0}].dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[xpoZleceniaView]')) DROP VIEW [dbo].[xpoZleceniaView]", Db.SqlBaza);
                        scom.ExecuteNonQuery();
                        // The whole script is sent as one command text, so it has to be valid as a
                        // single batch.
                        scom.CommandText = sqlString;
                        scom.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
            }
        }


        /// <summary>
        /// Guards creation of the shared view model so concurrent callers do not build and register
        /// it twice.
        /// </summary>
        private readonly static object _locker = new object();
        /// <summary>
        /// Cached model of xpoZleceniaView; replaced whenever a session's dictionary does not
        /// contain the class.
        /// </summary>
        private static DynamicDataTableClassInfo zleceniaPersistenClass = null;
        /// <summary>
        /// Returns the dynamic class info for xpoZleceniaView, building it from the view's schema
        /// on first use or when the session's dictionary lacks it.
        /// </summary>
        public static DynamicDataTableClassInfo zwrocModelWidokZlecen(Session session)
        {
            lock (_locker)
            {
                // The cache is tied to one XPDictionary; a session with another dictionary
                // triggers a rebuild, which registers the class there and replaces the static
                // cache.
                if (zleceniaPersistenClass == null || session.Dictionary.Classes.Cast<XPClassInfo>().FirstOrDefault(c => c.FullName == "xpoZleceniaView") == null)
                {
                    // TOP 1 with FillSchema fetches only the column schema, not data.
                    SqlDataAdapter daMaterial = new SqlDataAdapter(@"SELECT TOP 1 * FROM [" + Db.SqlBaza +
                                                                   "].[dbo].[xpoZleceniaView] ", Db.AppSqlConn);
                    DataTable dtMaterial = new DataTable("xpoZleceniaView");
                    daMaterial.FillSchema(dtMaterial, SchemaType.Source);
                    // DynamicDataTableClassInfo requires exactly one key column, so OID is set as
                    // primary key before construction.
                    dtMaterial.PrimaryKey = new DataColumn[] {dtMaterial.Columns["OID"]};

                    zleceniaPersistenClass = new DynamicDataTableClassInfo(session.Dictionary, dtMaterial);
                }
            }
            return zleceniaPersistenClass;
        }

        /// <summary>
        /// Shared logger for trace messages from order generation.
        /// </summary>
        private static Logger logger = new Logger("ZleceniaLogika");
        /// <summary>
        /// Log text of the last generation, modification or calculation run, recreated at the start
        /// of each; callers read it afterwards.
        /// </summary>
        public StringBuilder logGenerowaniaZlecenZZamowien = null;

        /// <summary>
        /// Set by WyliczIlosciIWariantyZPodsumowaniemBledow when any position could not be used;
        /// reset at the start of that method.
        /// </summary>
        public bool bylyBledyPrzyGenerowaniuZlecenZZamowien = false;
        public List<string> listaKodowTowarowZProblemami = null;

        /// <summary>
        /// Computes variants and quantities for every position of the order through the configured
        /// strategy, then creates orders using the default order type from the global
        /// configuration.
        /// </summary>
        public Dictionary<XpoZlecenia, Alrizo.Types.DatasetMagazyn.ZamowieniaPozycjeRow> UtworzZleceniaZZamowienia(Alrizo.Types.DatasetMagazyn.ZamowieniaRow zamowienie, WyborWariantu metodaWyboruWariantu, WyborWariantuDlaPozycjiZamowienia wyborWariantuDlaPozycji, Session sesja)
        {
            logGenerowaniaZlecenZZamowien = new StringBuilder();
            logger.Trace("UtworzZleceniaZZamowienia - start");
            string typWygenerowanychZlecen = KonfigAplikacjiGlobalny.PobierzKonfig(sesja).DomyslnyTypZleceniaDlaZamowien;
            // Uses the strategy field, so a factory-registered implementation replaces this
            // class's own calculation here.
            var listaWariantowZIlosciami = wyborIlosciIWariantoDlaPozycji.WyliczIlosciIWarianty(sesja, zamowienie, metodaWyboruWariantu, wyborWariantuDlaPozycji);
            logger.Trace("UtworzZleceniaZZamowienia - koniec");
            return UtworzZleceniaZZamowienia(zamowienie, metodaWyboruWariantu, sesja, typWygenerowanychZlecen, listaWariantowZIlosciami);
        }

        /// <summary>
        /// Creates orders from positions already computed and chosen by the caller, skipping the
        /// strategy call.
        /// </summary>
        public Dictionary<XpoZlecenia, Alrizo.Types.DatasetMagazyn.ZamowieniaPozycjeRow> UtworzZleceniaZPozycjiZamowienia(List<WynikWyliczaniaIlosciIWariantow> pozycjeZamowienia, WyborWariantu metodaWyboruWariantu, Session sesja)
        {
            // The order is taken from the first entry only, so the list must have at least one
            // entry and all entries are expected to belong to that order.
            DatasetMagazyn.ZamowieniaRow zamowienie = pozycjeZamowienia.FirstOrDefault().Pozycja.ZamowieniaRow;
            logGenerowaniaZlecenZZamowien = new StringBuilder();
            logger.Trace("UtworzZleceniaZPozycjiZamowien - start");
            string typWygenerowanychZlecen = KonfigAplikacjiGlobalny.PobierzKonfig(sesja).DomyslnyTypZleceniaDlaZamowien;

            // Reshapes each result into position → (variant, quantity), the form the generation
            // overload consumes; error flags in the results are not carried over.
            List<KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>> listaWariantowZIlosciami = new List<KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>>();
            foreach (var pozycja in pozycjeZamowienia)
            {
                listaWariantowZIlosciami.Add(new KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>(pozycja.Pozycja, new KeyValuePair<XpoWarianty, decimal>(pozycja.Wariant, pozycja.IloscTowaruWPozycji)));
            }

            logger.Trace("UtworzZleceniaZPozycjiZamowien - koniec");
            return UtworzZleceniaZZamowienia(zamowienie, metodaWyboruWariantu, sesja, typWygenerowanychZlecen, listaWariantowZIlosciami);
        }


        /// <summary>
        /// Lock category name; combined with the order id it gives one lock per warehouse order.
        /// </summary>
        private const string _nazwaZamowieniamagazynowe = "ZamowieniaMagazynowe";
        /// <summary>
        /// Creates one order per position not yet being realized and returns them keyed by order,
        /// each mapped to its position. Work runs under a five-minute lock for the order; if the
        /// lock cannot be taken the method logs it and returns an empty result.
        /// </summary>
        public Dictionary<XpoZlecenia, DatasetMagazyn.ZamowieniaPozycjeRow> UtworzZleceniaZZamowienia(DatasetMagazyn.ZamowieniaRow zamowienie, WyborWariantu metodaWyboruWariantu, Session sesja, string typZlecen, List<KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>> listaWariantowZIlosciami)
        {
            Dictionary<XpoZlecenia, DatasetMagazyn.ZamowieniaPozycjeRow> listaWygenerowanychZlecenNaPozycjeZamowienia = new Dictionary<XpoZlecenia, DatasetMagazyn.ZamowieniaPozycjeRow>();

            Tools.SynchronizationLock lockKey = null;
            try
            {
                // Acquired before the loop, so when SynchronizationLockException is thrown no
                // orders have been created and lockKey remains null.
                lockKey = _synchronizationLocksService.AcquireLock(_nazwaZamowieniamagazynowe, zamowienie.ID.ToString(), TimeSpan.FromMinutes(5));
                if (listaWariantowZIlosciami != null)
                {
                    foreach (var pozycjaZamowienia in listaWariantowZIlosciami)
                    {
                        // Positions the service reports as already being realized are skipped and
                        // only logged, so repeated runs do not create duplicate orders for them.
                        if (ZamowieniaSerwis.CzyPozycjaZamowieniaJestRealizowana(sesja, zamowienie.ID, pozycjaZamowienia.Key.ID))
                        {
                            logGenerowaniaZlecenZZamowien.AppendLine(string.Format("Zamowienie {0} z pozycja {1} zostało jeszcze przetworzone", zamowienie.Numer, pozycjaZamowienia.Key.ID));
                            logger.Trace(string.Format("Zamowienie {0} z pozycja {1} zostało jeszcze przetworzone", zamowienie.Numer, pozycjaZamowienia.Key.ID));
                            continue;
                        }
                        logger.Trace(string.Format("Tworzenie zlecenia dla pozycji {0}/{1} - Start", zamowienie.Numer, pozycjaZamowienia.Key.ID));
                        // Requested quantity for the position; the variant is the key of the inner
                        // pair.
                        decimal iloscGenerowana = pozycjaZamowienia.Value.Value;

                        // Runs inside the builder after defaults are set, copying order number,
                        // ids, type, customer and descriptions onto the new order.
                        Action<XpoZlecenia> ustawDodatkoweElementy = delegate (XpoZlecenia zlecenia)
                        {
                            zlecenia.NumerZamowienia = zamowienie.Numer;
                            zlecenia.IdZamowienia = (int?)zamowienie.ID;
                            zlecenia.TypDokumentuZamowienia = zamowienie.Typ;
                            zlecenia.NumerZamowieniaOryg = zamowienie.NrOryg;
                            zlecenia.IdPozycjiZamowienia = (int?)pozycjaZamowienia.Key.ID;
                            zlecenia.KodOdbiorcy = zamowienie.Kontrahent;
                            zlecenia.DataPrzyjecia = DateTime.Now;
                            // If the order's realization date is on or before the acceptance time,
                            // the shipping date is computed from acceptance; otherwise the order's
                            // realization date is used as is.
                            if (zamowienie.DataRealizacji <= zlecenia.DataPrzyjecia)
                                zlecenia.DataWysylki = ZleceniaSerwis.WyliczDateWysylki(zlecenia.DataPrzyjecia);
                            else
                                zlecenia.DataWysylki = zamowienie.DataRealizacji;
                            zlecenia.Opis = pozycjaZamowienia.Key.Opis;
                            // Appends the order's description to whatever Uwagi1 already holds
                            // rather than replacing it.
                            zlecenia.Uwagi1 = zlecenia.Uwagi1 + zamowienie.Opis;
                        };


                        XpoZlecenia zlecenieJednej = utworzNoweZlecenieZProduktemGlownym(typZlecen, pozycjaZamowienia.Value.Key, iloscGenerowana, zamowienie.Kontrahent, sesja, ustawDodatkoweElementy);

                        // When orders without operations are not allowed, a product or component
                        // lacking operations is only logged; the order is still created and
                        // returned.
                        if (!KonfigAplikacjiGlobalny.PobierzKonfig().CzyZezwalacNaTworzenieZlecenBezOperacji)
                        {
                            if (!zlecenieJednej.ProduktGlowny.SprawdzCzyTowarIJegosSkladnikiMajaOperacje(pozycjaZamowienia.Value.Key))
                            {
                                logGenerowaniaZlecenZZamowien.AppendLine(string.Format("Produkt {0} albo jego podelementy nie zawiera operacji", zlecenieJednej.ProduktGlowny.Nazwa));
                            }
                        }
                        // Each generated order is a distinct object, so adding it as a key cannot
                        // collide within one run.
                        listaWygenerowanychZlecenNaPozycjeZamowienia.Add(zlecenieJednej, pozycjaZamowienia.Key);
                        logger.Trace(string.Format("Tworzenie zlecenia dla pozycji {0}/{1} - Start", zamowienie.Numer, pozycjaZamowienia.Key.ID));
                    }
                }

                // The document is marked only when at least one order was created, and only if the
                // global setting asks for it.
                if (listaWygenerowanychZlecenNaPozycjeZamowienia.Count > 0)
                {
                    if (KonfigAplikacjiGlobalny.PobierzKonfig().OznaczajZamowieniaRealizowaneWMozarcie)
                    {
                        // Joins the numbers of all generated orders with semicolons into the note
                        // stored with the document.
                        string dodatkoweInformacje = string.Format("Realizowane zleceniami :{0}", string.Join(@";", listaWygenerowanychZlecenNaPozycjeZamowienia.Select(z => z.Key.Numer)));
                        Db.Mag.OznaczDokumentJakoRealizowanyWMozarcie(zamowienie.Numer, dodatkoweInformacje);
                    }
                }
            }
            catch (Alrizo.Baza.Serwisy.Tools.SynchronizationLockException)
            {
                logGenerowaniaZlecenZZamowien.AppendLine(String.Format("Zamowienie {0} jest przetwarzane", zamowienie.Numer));
                logger.Trace(String.Format("Zamowienie {0} jest przetwarzane", zamowienie.Numer));
            }
            finally
            {
                if (lockKey != null)
                {
                    _synchronizationLocksService.ReleaseLock(lockKey);
                }
            }
            return listaWygenerowanychZlecenNaPozycjeZamowienia;
        }

        /// <summary>
        /// Returns only the variant/quantity list from the strategy, without creating orders.
        /// </summary>
        public List<KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>> WyliczWariantyZIlosciamiDlaZamowienia(DatasetMagazyn.ZamowieniaRow zamowienie, WyborWariantu metodaWyboruWariantu,
            WyborWariantuDlaPozycjiZamowienia wyborWariantuDlaPozycji, Session sesja)
        {
            return wyborIlosciIWariantoDlaPozycji.WyliczIlosciIWarianty(sesja, zamowienie, metodaWyboruWariantu, wyborWariantuDlaPozycji);
        }

        /// <summary>
        /// Recomputes variants and quantities for the order with the strategy and applies them to
        /// orders already generated for it.
        /// </summary>
        public Dictionary<XpoZlecenia, DatasetMagazyn.ZamowieniaPozycjeRow> ModyfikujZleceniaZZamowienia(DatasetMagazyn.ZamowieniaRow zamowienie, WyborWariantu metodaWyboruWariantu, WyborWariantuDlaPozycjiZamowienia wyborWariantuDlaPozycji, Session sesja)
        {
            logGenerowaniaZlecenZZamowien = new StringBuilder();
            logger.Trace("ModyfikujZleceniaZZamowienia - start");
            string typWygenerowanychZlecen = KonfigAplikacjiGlobalny.PobierzKonfig(sesja).DomyslnyTypZleceniaDlaZamowien;
            var listaWariantowZIlosciami = wyborIlosciIWariantoDlaPozycji.WyliczIlosciIWarianty(sesja, zamowienie, metodaWyboruWariantu, wyborWariantuDlaPozycji);
            var retWynik = ModyfikujZleceniaZZamowienia(zamowienie, metodaWyboruWariantu, sesja, typWygenerowanychZlecen, listaWariantowZIlosciami);
            logger.Trace("ModyfikujZleceniaZZamowienia - koniec");
            return retWynik;
        }

        /// <summary>
        /// Same as the other modification entry, but with positions given by the caller; the order
        /// comes from the first entry, so the list must not be empty.
        /// </summary>
        public Dictionary<XpoZlecenia, DatasetMagazyn.ZamowieniaPozycjeRow> ModyfikujZleceniaZPozycjiZamowienia(List<WynikWyliczaniaIlosciIWariantow> pozycjeZamowienia, WyborWariantu metodaWyboruWariantu, WyborWariantuDlaPozycjiZamowienia wyborWariantuDlaPozycji, Session sesja)
        {
            DatasetMagazyn.ZamowieniaRow zamowienie = pozycjeZamowienia.FirstOrDefault().Pozycja.ZamowieniaRow;
            logGenerowaniaZlecenZZamowien = new StringBuilder();
            logger.Trace("ModyfikujZleceniaZZamowienia - start");
            string typWygenerowanychZlecen = KonfigAplikacjiGlobalny.PobierzKonfig(sesja).DomyslnyTypZleceniaDlaZamowien;
            List<KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>> listaWariantowZIlosciami = new List<KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>>();
            foreach (var pozycja in pozycjeZamowienia)
            {
                listaWariantowZIlosciami.Add(new KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>(pozycja.Pozycja, new KeyValuePair<XpoWarianty, decimal>(pozycja.Wariant, pozycja.IloscTowaruWPozycji)));
            }
            var retWynik = ModyfikujZleceniaZZamowienia(zamowienie, metodaWyboruWariantu, sesja, typWygenerowanychZlecen, listaWariantowZIlosciami);
            logger.Trace("ModyfikujZleceniaZZamowienia - koniec");
            return retWynik;
        }

        /// <summary>
        /// Creates orders for positions that have none yet and updates planned quantities of
        /// existing ones; returns both new and changed orders mapped to their positions. An order
        /// that has no generated orders at all is only logged and returns an empty result.
        /// </summary>
        public Dictionary<XpoZlecenia, DatasetMagazyn.ZamowieniaPozycjeRow> ModyfikujZleceniaZZamowienia(DatasetMagazyn.ZamowieniaRow zamowienie, WyborWariantu metodaWyboruWariantu, Session sesja, string typZlecen, List<KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>> listaWariantowZIlosciami)
        {
            Dictionary<XpoZlecenia, DatasetMagazyn.ZamowieniaPozycjeRow> listaWygenerowanychZlecenNaPozycjeZamowienia = new Dictionary<XpoZlecenia, DatasetMagazyn.ZamowieniaPozycjeRow>();
            // All orders already linked to this order id are loaded before taking the lock and
            // matched by position id below.
            List<XpoZlecenia> zleceniaZamowienia = sesja.Query<XpoZlecenia>().Where(x => x.IdZamowienia == zamowienie.ID).ToList();

            if (zleceniaZamowienia.Count == 0)
            {
                logGenerowaniaZlecenZZamowien.AppendLine(string.Format("Zamowienie {0} nie zostało jeszcze przetworzone", zamowienie.Numer));
                return listaWygenerowanychZlecenNaPozycjeZamowienia;
            }


            Tools.SynchronizationLock lockKey = null;
            try
            {
                // Same per-order lock as generation, so generation and modification of one order
                // do not run at once.
                lockKey = _synchronizationLocksService.AcquireLock(_nazwaZamowieniamagazynowe, zamowienie.ID.ToString(), TimeSpan.FromMinutes(5));

                if (listaWariantowZIlosciami != null)
                {
                    foreach (var pozycjaZamowienia in listaWariantowZIlosciami)
                    {

                        // Matches by both order id and position id; the first match is used if
                        // several orders exist for one position.
                        XpoZlecenia wygenerowaneZlecenie = zleceniaZamowienia
                                .FirstOrDefault(x => x.IdZamowienia == zamowienie.ID && x.IdPozycjiZamowienia == pozycjaZamowienia.Key.ID);

                        // A position without an order gets a new one, built as in generation, then
                        // the loop moves to the next position.
                        if (wygenerowaneZlecenie == null)
                        {
                            decimal iloscGenerowana = pozycjaZamowienia.Value.Value;
                            // Unlike generation, this callback does not set dates, description or
                            // remarks; those are set on the created order below.
                            Action<XpoZlecenia> ustawDodatkoweElementy = delegate (XpoZlecenia zlecenia)
                            {
                                zlecenia.NumerZamowienia = zamowienie.Numer;
                                zlecenia.IdZamowienia = (int?)zamowienie.ID;
                                zlecenia.TypDokumentuZamowienia = zamowienie.Typ;
                                zlecenia.NumerZamowieniaOryg = zamowienie.NrOryg;
                                zlecenia.IdPozycjiZamowienia = (int?)pozycjaZamowienia.Key.ID;
                                zlecenia.KodOdbiorcy = zamowienie.Kontrahent;
                                zlecenia.DataPrzyjecia = DateTime.Now;
                            };

                            

                            wygenerowaneZlecenie = utworzNoweZlecenieZProduktemGlownym(typZlecen, pozycjaZamowienia.Value.Key, iloscGenerowana, zamowienie.Kontrahent, sesja, ustawDodatkoweElementy);
                            // Dates follow the same rule as generation: a realization date on or
                            // before acceptance means a computed date, a later one is copied.
                            if (zamowienie.DataRealizacji <= wygenerowaneZlecenie.DataPrzyjecia)
                                wygenerowaneZlecenie.DataWysylki = ZleceniaSerwis.WyliczDateWysylki(wygenerowaneZlecenie.DataPrzyjecia);
                            else
                                wygenerowaneZlecenie.DataWysylki = zamowienie.DataRealizacji;

                            wygenerowaneZlecenie.Opis = pozycjaZamowienia.Key.Opis;
                            if (!KonfigAplikacjiGlobalny.PobierzKonfig().CzyZezwalacNaTworzenieZlecenBezOperacji)
                            {
                                if (!wygenerowaneZlecenie.ProduktGlowny.SprawdzCzyTowarIJegosSkladnikiMajaOperacje(pozycjaZamowienia.Value.Key))
                                {
                                    logGenerowaniaZlecenZZamowien.AppendLine(string.Format("Produkt {0} albo jego podelementy nie zawiera operacji", wygenerowaneZlecenie.ProduktGlowny.Nazwa));
                                }
                            }
                            listaWygenerowanychZlecenNaPozycjeZamowienia.Add(wygenerowaneZlecenie, pozycjaZamowienia.Key);
                            continue;
                        }

                        // Only a differing planned quantity leads to a change; equal quantities
                        // leave the order out of the result.
                        if (wygenerowaneZlecenie.IloscPlan != pozycjaZamowienia.Value.Value)
                        {
                            // Quantity changes are refused once StatB is set; the refusal is only
                            // logged.
                            if (!wygenerowaneZlecenie.StatB)
                            {
                                wygenerowaneZlecenie.IloscPlan = pozycjaZamowienia.Value.Value;
                                // Ilosc is recomputed from the new planned amount through the
                                // product of the position's variant.
                                wygenerowaneZlecenie.Ilosc = pozycjaZamowienia.Value.Key.Produkt.GetIloscDoProd(wygenerowaneZlecenie.IloscPlan);
                                listaWygenerowanychZlecenNaPozycjeZamowienia.Add(wygenerowaneZlecenie, pozycjaZamowienia.Key);
                                logGenerowaniaZlecenZZamowien.AppendLine(string.Format("Zlecenie {0} - zmiana ilości na {1}", wygenerowaneZlecenie.Numer, pozycjaZamowienia.Value.Value));
                            }
                            else
                            {
                                logGenerowaniaZlecenZZamowien.AppendLine(string.Format("Zlecenie {0} jest już zbilansowane - nie można zmienić ilośći", wygenerowaneZlecenie.Numer));
                            }
                        }
                    }
                }
            }
            catch (Alrizo.Baza.Serwisy.Tools.SynchronizationLockException)
            {
                logGenerowaniaZlecenZZamowien.AppendLine(String.Format("Zamowienie {0} jest przetwarzane", zamowienie.Numer));
                logger.Trace(String.Format("Zamowienie {0} jest przetwarzane", zamowienie.Numer));
            }
            finally
            {
                if (lockKey != null)
                {
                    _synchronizationLocksService.ReleaseLock(lockKey);
                }
            }
            // Marking happens after the lock has been released and uses both created and changed
            // orders.
            if (listaWygenerowanychZlecenNaPozycjeZamowienia.Count > 0)
            {
                if (KonfigAplikacjiGlobalny.PobierzKonfig().OznaczajZamowieniaRealizowaneWMozarcie)
                {
                    string dodatkoweInformacje = string.Format("Realizowane zleceniami :{0}", string.Join(@";", listaWygenerowanychZlecenNaPozycjeZamowienia.Select(z => z.Key.Numer)));
                    Db.Mag.OznaczDokumentJakoRealizowanyWMozarcie(zamowienie.Numer, dodatkoweInformacje);
                }
            }
            return listaWygenerowanychZlecenNaPozycjeZamowienia;
        }

        /// <summary>
        /// Builds, for each order position, either a usable variant with a quantity to produce or
        /// an error result, while writing a readable log and collecting product codes of faulty
        /// lines.
        /// </summary>
        public List<WynikWyliczaniaIlosciIWariantow> WyliczIlosciIWariantyZPodsumowaniemBledow(Session sesja, DatasetMagazyn.ZamowieniaRow zamowienie, WyborWariantu metodaWyboruWariantu, WyborWariantuDlaPozycjiZamowienia wyborWariantuDlaPozycji)
        {
            List<WynikWyliczaniaIlosciIWariantow> retWynikLinijkiZamowienia = new List<WynikWyliczaniaIlosciIWariantow>();
            List<string> kodyTowarowBledne = new List<string>();
            // Reset here, so these fields describe only the current call.
            bylyBledyPrzyGenerowaniuZlecenZZamowien = false;
            logGenerowaniaZlecenZZamowien = new StringBuilder();

            logGenerowaniaZlecenZZamowien.Append("Tworzenie zleceń produkcyjnych");
            logGenerowaniaZlecenZZamowien.AppendLine("Odczyt zamówienia " + zamowienie.Numer);

            KonfigAplikacjiGlobalny konfigGlobal = KonfigAplikacjiGlobalny.PobierzKonfig();
            DynamicznaFunkcjaOpis kompilatorWyboruPozycjiKtoreMaGenerowacZlecenie = null;
            // When the configuration holds code for selecting positions, it is compiled as a
            // function taking the position and the order and returning bool.
            if (!string.IsNullOrEmpty(konfigGlobal.ZamowieniaKodWyboruPozycjiDoGeneracji))
            {
                kompilatorWyboruPozycjiKtoreMaGenerowacZlecenie = new DynamicznaFunkcjaOpis();
                DynamicznaFunkcjaOpis.UstawStandardowePrzestrzenieNazwIBiblioteki(kompilatorWyboruPozycjiKtoreMaGenerowacZlecenie);
                // Parameter names zamowieniePozycja and zamowienie are the names the configured
                // code must use.
                kompilatorWyboruPozycjiKtoreMaGenerowacZlecenie.OpisyParametrowFunkcji = new ParametrFunkcjiOpis[] {
                    new ParametrFunkcjiOpis(typeof(DatasetMagazyn.ZamowieniaPozycjeRow), "zamowieniePozycja"),
                    new ParametrFunkcjiOpis(typeof(DatasetMagazyn.ZamowieniaRow), "zamowienie")
                };
                kompilatorWyboruPozycjiKtoreMaGenerowacZlecenie.TypWyniku = typeof(bool);
                kompilatorWyboruPozycjiKtoreMaGenerowacZlecenie.KodCialaFunkcji = konfigGlobal.ZamowieniaKodWyboruPozycjiDoGeneracji;
            }

            // Positions are read from the typed dataset row's child rows.
            DatasetMagazyn.ZamowieniaPozycjeRow[] zamowieniePozycje = zamowienie.GetZamowieniaPozycjeRows();
            Dictionary<DatasetMagazyn.ZamowieniaPozycjeRow, XpoTowary> towaryWSystemieAlrizo = new Dictionary<DatasetMagazyn.ZamowieniaPozycjeRow, XpoTowary>();

            // First pass maps each position to its product in this system through XpoTowView by
            // the position's product id; positions without a match are simply missing from the
            // map.
            foreach (DatasetMagazyn.ZamowieniaPozycjeRow linijkaZamowienia in zamowieniePozycje)
            {
                XpoTowView towar = sesja.GetObjectByKey<XpoTowView>(linijkaZamowienia.IdTowaru);
                if (towar != null)
                {
                    if (towar.Towar != null)
                    {
                        towaryWSystemieAlrizo.Add(linijkaZamowienia, towar.Towar);
                    }
                }
            }
            Dictionary<DatasetMagazyn.ZamowieniaPozycjeRow, XpoWarianty> idWariantowDoZlecen = new Dictionary<DatasetMagazyn.ZamowieniaPozycjeRow, XpoWarianty>();
            // Without a chooser the map stays empty and every position later falls back to the
            // product's default variant.
            if (wyborWariantuDlaPozycji != null)
            {
                idWariantowDoZlecen = wyborWariantuDlaPozycji.WybierzWariantyDlaZamowienia(zamowienie, towaryWSystemieAlrizo, sesja);
            }

            // Second pass decides per position; each branch that continues early either adds an
            // error result or skips the line without any result.
            foreach (DatasetMagazyn.ZamowieniaPozycjeRow linijkaZamowienia in zamowieniePozycje)
            {
                List<string> bledyWLinijceZamowienia = new List<string>();
                // Lines with zero or negative quantity are skipped silently, with no result and no
                // error.
                if (linijkaZamowienia.IloscTowaru <= 0)
                    continue;

                XpoTowary towar = null;
                if (towaryWSystemieAlrizo.ContainsKey(linijkaZamowienia))
                {
                    towar = towaryWSystemieAlrizo[linijkaZamowienia];
                }

                logGenerowaniaZlecenZZamowien.AppendLine(); // nowa linijka na kazda pozycje
                logGenerowaniaZlecenZZamowien.AppendLine(String.Format(" - Pozycja : {0}; Towar: {1}", linijkaZamowienia.ID, linijkaZamowienia.NazwaTowaru));

                // A position whose product is unknown or has TypSkladnika other than "P" yields an
                // error result and marks the run as failed.
                if (towar == null)
                {
                    kodyTowarowBledne.Add(linijkaZamowienia.SymbolTowaru);
                    bylyBledyPrzyGenerowaniuZlecenZZamowien = true;
                    logGenerowaniaZlecenZZamowien.Append(" - brak takiego towaru");
                    bledyWLinijceZamowienia.Add("brak takiego towaru");
                    retWynikLinijkiZamowienia.Add(addBlednyWariant(linijkaZamowienia, bledyWLinijceZamowienia));
                    continue;
                }
                else if (towar.TypSkladnika != "P")
                {
                    kodyTowarowBledne.Add(linijkaZamowienia.SymbolTowaru);
                    bylyBledyPrzyGenerowaniuZlecenZZamowien = true;
                    logGenerowaniaZlecenZZamowien.Append(" - to nie produkt");
                    bledyWLinijceZamowienia.Add("to nie produkt");
                    retWynikLinijkiZamowienia.Add(addBlednyWariant(linijkaZamowienia, bledyWLinijceZamowienia));
                    continue;
                }

                // Lines the configured function rejects are skipped without a result or error.
                if (kompilatorWyboruPozycjiKtoreMaGenerowacZlecenie != null)
                {
                    kompilatorWyboruPozycjiKtoreMaGenerowacZlecenie.WartosciParametrow = new object[] { linijkaZamowienia, zamowienie };
                    bool wartoscZwracana = (bool)kompilatorWyboruPozycjiKtoreMaGenerowacZlecenie.wykonajFunkcje();
                    if (!wartoscZwracana)
                    {
                        continue;
                    }
                }

                // A product without active variants yields an error result.
                List<XpoWarianty> dostepneWarianty = towar.AktywneWarianty;
                if (dostepneWarianty.Count == 0)
                {
                    kodyTowarowBledne.Add(linijkaZamowienia.SymbolTowaru);
                    bylyBledyPrzyGenerowaniuZlecenZZamowien = true;
                    logGenerowaniaZlecenZZamowien.Append(" - nie posiada wariantu");
                    bledyWLinijceZamowienia.Add("nie posiada wariantu");
                    retWynikLinijkiZamowienia.Add(addBlednyWariant(linijkaZamowienia, bledyWLinijceZamowienia));

                    continue;
                }
                XpoWarianty wariant = null;
                // The chooser's variant wins; otherwise the product's default variant is used.
                idWariantowDoZlecen.TryGetValue(linijkaZamowienia, out wariant);
                wariant = wariant ?? towar.DomyslnyWariant;

                if (wariant != null)
                    TowarySerwis.OdswiezWariant(wariant);

                // A variant with no components yields an error result whose text names the first
                // active variant of the product.
                if (wariant.Skladniki.Count == 0)
                {
                    kodyTowarowBledne.Add(linijkaZamowienia.SymbolTowaru);
                    bylyBledyPrzyGenerowaniuZlecenZZamowien = true;
                    logGenerowaniaZlecenZZamowien.Append(" - wariant bez struktury : " + dostepneWarianty[0].Nazwa);
                    bledyWLinijceZamowienia.Add("wariant bez struktury : " + dostepneWarianty[0].Nazwa);
                    retWynikLinijkiZamowienia.Add(addBlednyWariant(linijkaZamowienia, bledyWLinijceZamowienia));
                    continue;
                }

                // Starts from the full line quantity; stock can only lower it.
                decimal iloscTowaruWPozycji = linijkaZamowienia.IloscTowaru;
                // Stock-aware mode reduces the quantity by free stock that is not already needed
                // by Zo of other documents.
                if (konfigGlobal.CzyUwzgledniacStanPrzyTworzeniuZlecenZZamowien)
                {
                    logGenerowaniaZlecenZZamowien.Append(string.Format(" - Zamówienie {0}, Pozycja {1} - ilość towaru w pozycji :{2}", zamowienie.Numer, linijkaZamowienia.SymbolTowaru, iloscTowaruWPozycji));

                    // Stock is calculated for every product of the order across all magazines
                    // returned by the service, and recalculated for each line.
                    List<XpoTowView> towaryMag = towaryWSystemieAlrizo.Values.Select(t => t.TowarWidok).ToList();
                    IList<StanSkladnikaRozszerzony> stanyTowarow = StanySerwis.WyliczStanyDlaTowarow(towaryMag, StanySerwis.PobierzMagazyny());
                    decimal iloscNaSoldo = 0;

                    var stanDlaTowaru = stanyTowarow.FirstOrDefault(s => s.IdTowaruWSystemiMagazynowym == towar.TowId);
                    // Only the stock of the product's own magazine (MagazynId) is considered;
                    // without a match the line quantity stays unchanged.
                    StanMagazynowyPlusRezerwacjeTowaru magazyn = stanDlaTowaru != null ? stanDlaTowaru.StanyNaMagazynach.FirstOrDefault(s => s.IdMagazynu == towar.MagazynId) : null;
                    if (magazyn != null)
                    {
                        decimal iloscNieoddanaZO = stanDlaTowaru.Zo;
                        iloscNieoddanaZO = Math.Max(0, iloscNieoddanaZO - linijkaZamowienia.IloscTowaru);
                        logGenerowaniaZlecenZZamowien.Append(string.Format(" - Zamówienie {0}, Pozycja {1} - ilosc na pozostlych zo :{2}", zamowienie.Numer, linijkaZamowienia.SymbolTowaru, iloscNieoddanaZO));
                        iloscNaSoldo = magazyn.IloscWolna;
                        decimal iloscDostepnaNaMagazynie = iloscNaSoldo;
                        logGenerowaniaZlecenZZamowien.Append(string.Format(" - Zamówienie {0}, Pozycja {1} - stan :{2}", zamowienie.Numer, linijkaZamowienia.SymbolTowaru, iloscDostepnaNaMagazynie));
                        if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyUwzgledniacStanMinimalnyPrzyTworzeniuZlecenZZamowien)
                        {
                            // With the minimum-stock option, only stock above StanMin counts; e.g.
                            // free 20 with StanMin 5 gives 15, free 3 with StanMin 5 gives 0.
                            iloscDostepnaNaMagazynie = iloscNaSoldo > towar.StanMin ? iloscNaSoldo - towar.StanMin : 0;
                        }
                        logGenerowaniaZlecenZZamowien.Append(string.Format(" - Zamówienie {0}, Pozycja {1} - stan z minmimalnym :{2}", zamowienie.Numer, linijkaZamowienia.SymbolTowaru, iloscDostepnaNaMagazynie));
                        // Continuing the example: 15 minus 6 leaves 9 available, never below zero.
                        iloscDostepnaNaMagazynie = Math.Max(iloscDostepnaNaMagazynie - iloscNieoddanaZO, 0);
                        logGenerowaniaZlecenZZamowien.Append(string.Format(" - Zamówienie {0}, Pozycja {1} - stan z minmimalnym z uwzglednieniem otwartych ZO :{2}", zamowienie.Numer, linijkaZamowienia.SymbolTowaru, iloscDostepnaNaMagazynie));
                        iloscTowaruWPozycji = Math.Max(iloscTowaruWPozycji - iloscDostepnaNaMagazynie, 0);
                        logGenerowaniaZlecenZZamowien.Append(string.Format(" - Zamówienie {0}, Pozycja {1} - ilość towaru w pozycji wyliczona :{2}", zamowienie.Numer, linijkaZamowienia.SymbolTowaru, iloscTowaruWPozycji));
                        if (iloscTowaruWPozycji <= 0)
                        {
                            logGenerowaniaZlecenZZamowien.Append(" - jest wystarczajaca ilosc na magazynie, nie tworze zlecenia.");
                            continue;
                        }
                    }
                }

                if (bledyWLinijceZamowienia == null)
                {
                    bledyWLinijceZamowienia = new List<string>();
                }
                // Lines reaching this point have recorded no errors, so GenerowacZlecenie is true
                // for them; error results come from addBlednyWariant with false.
                retWynikLinijkiZamowienia.Add(new WynikWyliczaniaIlosciIWariantow()
                {
                    Towar = towar,
                    Pozycja = linijkaZamowienia,
                    IloscTowaruWPozycji = iloscTowaruWPozycji,
                    Wariant = wariant,
                    ListaBledow = bledyWLinijceZamowienia,
                    GenerowacZlecenie = bledyWLinijceZamowienia.Count > 0 ? false : true
                });
            }
            // Writes the whole log of the run to the trace logger in one message.
            if (logGenerowaniaZlecenZZamowien != null)
            {
                logger.Trace(string.Format("Zamówienie {0} log: {1}", zamowienie.Numer, logGenerowaniaZlecenZZamowien.ToString()));
            }
            return retWynikLinijkiZamowienia;
        }

        /// <summary>
        /// Default implementation for the interface: runs the detailed calculation and flattens it
        /// to position → (variant, quantity), keeping error results too, which carry a null variant
        /// and zero quantity.
        /// </summary>
        public List<KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>> WyliczIlosciIWarianty(Session sesja, DatasetMagazyn.ZamowieniaRow zamowienie, WyborWariantu metodaWyboruWariantu, WyborWariantuDlaPozycjiZamowienia wyborWariantuDlaPozycji)
        {
            List<WynikWyliczaniaIlosciIWariantow> retWynikLinijkiZamowienia = WyliczIlosciIWariantyZPodsumowaniemBledow(sesja, zamowienie, metodaWyboruWariantu, wyborWariantuDlaPozycji);
            return retWynikLinijkiZamowienia.Select(w => new KeyValuePair<DatasetMagazyn.ZamowieniaPozycjeRow, KeyValuePair<XpoWarianty, decimal>>(w.Pozycja, new KeyValuePair<XpoWarianty, decimal>(w.Wariant, w.IloscTowaruWPozycji))).ToList();
        }

        /// <summary>
        /// Error result for a position: no variant, zero quantity, generation disabled, with the
        /// given error texts.
        /// </summary>
        private WynikWyliczaniaIlosciIWariantow addBlednyWariant(DatasetMagazyn.ZamowieniaPozycjeRow zamowieniePozycja, List<string> listaBledow)
        {
            return new WynikWyliczaniaIlosciIWariantow() { IloscTowaruWPozycji = 0, ListaBledow = listaBledow, Pozycja = zamowieniePozycja, Wariant = null, GenerowacZlecenie = false };
        }

        /// <summary>
        /// Matches from the first # to the last # in a description; the match is greedy, so "#a# x
        /// #b#" matches the whole span.
        /// </summary>
        public static Regex wyrRegularneNaWyborWariantuPrzezOpis = new Regex(@"#.*#");

        /// <summary>
        /// Reads a variant name written between # marks in a position's description and returns the
        /// variant with that exact name, or null.
        /// </summary>
        public static XpoWarianty ZnajdzWariantDlaPozycjiZamowieniaPoOpisie(DatasetMagazyn.ZamowieniaPozycjeRow zamowieniePozycja, IEnumerable<XpoWarianty> warianty)
        {
            XpoWarianty retWariant = null;
            if (wyrRegularneNaWyborWariantuPrzezOpis.IsMatch(zamowieniePozycja.Opis))
            {
                Match matchOpis = wyrRegularneNaWyborWariantuPrzezOpis.Match(zamowieniePozycja.Opis);
                string nazwaWariantu = matchOpis.Value;
                // Strips the leading and trailing #, e.g. "#W1#" gives "W1".
                nazwaWariantu = nazwaWariantu.Remove(0, 1);
                nazwaWariantu = nazwaWariantu.Remove(nazwaWariantu.Length - 1);
                XpoWarianty wariantZOpisu = warianty.Where(w => w.Nazwa == nazwaWariantu).FirstOrDefault();
                if (wariantZOpisu != null)
                {
                    retWariant = wariantZOpisu;
                    // On a match the marker is removed from the position's description, so the
                    // call changes the row it is given.
                    zamowieniePozycja.Opis = wyrRegularneNaWyborWariantuPrzezOpis.Replace(zamowieniePozycja.Opis, "");
                }
            }
            return retWariant;
        }
        /// <summary>
        /// Builds the marker by replacing .* in the pattern text with the name and appending it;
        /// e.g. "opis" and "W1" give "opis#W1#".
        /// </summary>
        public static string UstawOpisPozycjiZamowieniaNaWariant(string obecnyOpis, string nazwaWariantu)
        {
            string retOpis = obecnyOpis + wyrRegularneNaWyborWariantuPrzezOpis.ToString().Replace(".*", nazwaWariantu);
            return retOpis;
        }

        /// <summary>
        /// Lists sub-orders of a main order that belong to the same department as the sub-order
        /// with the given number. That department comes from the main product for the main
        /// sub-order and from the component's product otherwise.
        /// </summary>
        public IList<XpoZleceniaProdukcyjne> ZnajdzPodzleceniaNaWydziale(XpoZlecenia wybraneZlecenieGlowne, Int32 wybranePodzlecenieNumer, bool zakonczoneTez)
        {
            IList<XpoZleceniaProdukcyjne> retLista = new List<XpoZleceniaProdukcyjne>();
            if (wybraneZlecenieGlowne != null)
            {
                // Finds the sub-order by the pair main order and number.
                XpoZleceniaProdukcyjne zlecProd = (XpoZleceniaProdukcyjne)wybraneZlecenieGlowne.Session.FindObject(typeof(XpoZleceniaProdukcyjne), new GroupOperator(GroupOperatorType.And,
                    new BinaryOperator("Zlecenie", wybraneZlecenieGlowne), new BinaryOperator("Numer", wybranePodzlecenieNumer)));
                XpoWydzialy wydzial = null;
                if (zlecProd != null)
                {
                    // For the main sub-order a missing product or department is an error and
                    // throws instead of returning an empty list.
                    if (zlecProd.ZlecenieGlowne)
                    {
                        if (wybraneZlecenieGlowne.ZlecenieGlowne == null || wybraneZlecenieGlowne.ProduktGlowny == null)
                        {
                            throw new Exception("Błędne zlecenie : brak produktu głównego");
                        }
                        wydzial = wybraneZlecenieGlowne.ProduktGlowny.Wydzial;
                        if (wydzial == null)
                        {
                            throw new Exception("brak wydziału realizacji");
                        }
                    }
                    else
                    {
                        // For other sub-orders without component or product the department stays
                        // null and the result is empty.
                        if (zlecProd.Skladnik != null && zlecProd.Skladnik.Towar != null)
                        {
                            wydzial = zlecProd.Skladnik.Towar.Wydzial;
                        }
                    }
                }
                if (wydzial != null)
                {
                    // Each sub-order is refreshed through the service before its flags are read.
                    foreach (XpoZleceniaProdukcyjne zp in wybraneZlecenieGlowne.ZlecProd)
                    {
                        ZleceniaProdukcyjneSerwis.OdswiezZlecenieProdukcyjne(zp);
                        // Sub-orders flagged ZlecenieWysylki or ZlecenieKl are never listed.
                        if (zp.ZlecenieWysylki || zp.ZlecenieKl)
                        {
                            continue;
                        }
                        // Sub-orders with StanZlecenia "Z" are listed only when zakonczoneTez is
                        // true.
                        if (!zakonczoneTez && zp.StanZlecenia == "Z")
                        {
                            continue;
                        }
                        // Departments are compared by reference; a sub-order without a component
                        // is counted under the main product's department.
                        if (zp.Skladnik != null && zp.Skladnik.Towar != null)
                        {
                            XpoWydzialy wydzialProdukcyjny = zp.Skladnik.Towar.Wydzial;
                            if (wydzialProdukcyjny == wydzial)
                            {
                                retLista.Add(zp);
                            }
                        }
                        else
                        {
                            XpoWydzialy wydzialGlowny = null;
                            if (wybraneZlecenieGlowne.ProduktGlowny != null)
                            {
                                wydzialGlowny = wybraneZlecenieGlowne.ProduktGlowny.Wydzial;
                            }
                            if (wydzialGlowny == wydzial)
                            {
                                retLista.Add(zp);
                            }
                        }
                    }
                }
            }
            return retLista;
        }

        /// <summary>
        /// Same filter with the department given directly; returns an ArrayList and reloads each
        /// sub-order from the database instead of using the service refresh.
        /// </summary>
        public ArrayList ZnajdzPodzleceniaNaWydziale(XpoZlecenia wybraneZlecenieGlowne, XpoWydzialy wydzial, bool zakonczoneTez)
        {
            ArrayList retLista = new ArrayList();
            if (wybraneZlecenieGlowne != null && wydzial != null)
            {
                foreach (XpoZleceniaProdukcyjne zp in wybraneZlecenieGlowne.ZlecProd)
                {
                    zp.Reload();
                    if (zp.ZlecenieWysylki || zp.ZlecenieKl)
                    {
                        continue;
                    }
                    if (!zakonczoneTez && zp.StanZlecenia == "Z")
                    {
                        continue;
                    }
                    if (zp.Skladnik != null && zp.Skladnik.Towar != null)
                    {
                        if (zp.Skladnik.Towar.Wydzial == wydzial)
                        {
                            retLista.Add(zp);
                        }
                    }
                    else if (wybraneZlecenieGlowne.ProduktGlowny != null && wydzial == wybraneZlecenieGlowne.ProduktGlowny.Wydzial)
                    {
                        retLista.Add(zp);
                    }
                }
            }
            return retLista;
        }

        /// <summary>
        /// Deliberately does nothing for orders.
        /// </summary>
        public override void uaktualnijXPDeletedObjects(XpoZlecenia zlecenie)
        {
        }

        /// <summary>
        /// Reads a member by name through the class info of TypObiektu, so members of the loaded
        /// subclass are reachable as well.
        /// </summary>
        public override object zwrocWartoscPola(string nazwaPola, XpoZlecenia zlecenie)
        {
            XPClassInfo ci = zlecenie.Session.Dictionary.GetClassInfo(TypObiektu);
            XPMemberInfo memberInfo = ci.GetMember(nazwaPola);
            return memberInfo.GetValue(zlecenie);
        }

        /// <summary>
        /// Writes a member by name through the class info of TypObiektu, the counterpart of
        /// zwrocWartoscPola.
        /// </summary>
        public override void ustawWartoscPola(string nazwaPola, XpoZlecenia zlecenie, object wartosc)
        {
            XPClassInfo ci = zlecenie.Session.Dictionary.GetClassInfo(TypObiektu);
            XPMemberInfo memberInfo = ci.GetMember(nazwaPola);
            memberInfo.SetValue(zlecenie, wartosc);
        }

        /// <summary>
        /// Builds a new order from an existing one with a fresh number and dates, copies the main
        /// fields and composition rows, then copies the extra persistent members of the loaded
        /// subclass.
        /// </summary>
        public override XPObject wykonajKopieObiektu(XPObject _zlecenie)
        {
            XpoZlecenia orgZlecienie = (XpoZlecenia)_zlecenie;
            // The original is reloaded and its composition read before anything is copied.
            orgZlecienie.Reload();
            orgZlecienie.GetSklad();
            // Creation goes through the singleton, which also runs the prolog once on the empty
            // object.
            XpoZlecenia kopiaZlecenia = Instancja.UtworzNowyObiekt(_zlecenie.Session);
            // The copy gets the next number for the original's type and the current year.
            int nrKopii = ZleceniaSerwis.WyliczKolejnyNumerZlecenia(orgZlecienie.TypZlecenia, DateTime.Now.Year);

            kopiaZlecenia.Nr = nrKopii;
            kopiaZlecenia.DataPrzyjecia = DateTime.Now;
            kopiaZlecenia.Rok = kopiaZlecenia.DataPrzyjecia.Year;
            // Keeps the original's lead time: if the original shipped 3 days after acceptance, the
            // copy ships 3 days after now.
            kopiaZlecenia.DataWysylki = kopiaZlecenia.DataPrzyjecia + (orgZlecienie.DataWysylki - orgZlecienie.DataPrzyjecia);

            kopiaZlecenia.GrupaCenowa = orgZlecienie.GrupaCenowa;
            kopiaZlecenia.Ilosc = orgZlecienie.Ilosc;
            kopiaZlecenia.IloscPlan = orgZlecienie.IloscPlan;
            kopiaZlecenia.Jm = orgZlecienie.Jm;
            kopiaZlecenia.Poziom = orgZlecienie.Poziom;
            kopiaZlecenia.Jm = orgZlecienie.Jm;
            kopiaZlecenia.KodOdbiorcy = orgZlecienie.KodOdbiorcy;
            kopiaZlecenia.KodProduktu = orgZlecienie.KodProduktu;
            kopiaZlecenia.Opis = orgZlecienie.Opis;
            // Order links are copied only when KopiujDaneZamowienia was enabled from
            // configuration.
            if (KopiujDaneZamowienia)
            {
                kopiaZlecenia.NumerZamowienia = orgZlecienie.NumerZamowienia;
                kopiaZlecenia.IdZamowienia = orgZlecienie.IdZamowienia;
                kopiaZlecenia.IdPozycjiZamowienia = orgZlecienie.IdPozycjiZamowienia;
            }
            kopiaZlecenia.TypZlecenia = orgZlecienie.TypZlecenia;
            kopiaZlecenia.Uwagi = orgZlecienie.Uwagi;
            kopiaZlecenia.SposobRealizacji = orgZlecienie.SposobRealizacji;
            kopiaZlecenia.ProduktGlowny = orgZlecienie.ProduktGlowny;
            kopiaZlecenia.Priorytet = orgZlecienie.Priorytet;
            kopiaZlecenia.NazwaWariantu = orgZlecienie.NazwaWariantu;


            // The copy gets its own list of new row objects, so changes to its rows do not touch
            // the original's rows.
            kopiaZlecenia.SkladnikiZlecenia = new ListaSkladnikowZlecenia();
            foreach (SkladnikZlecenia wierszSkladnikaZOrgZlecenia in orgZlecienie.SkladnikiZlecenia)
            {
                SkladnikZlecenia newWierszSkladnika = new SkladnikZlecenia(wierszSkladnikaZOrgZlecenia);
                newWierszSkladnika.Id = wierszSkladnikaZOrgZlecenia.Id;
                newWierszSkladnika.Ilosc = wierszSkladnikaZOrgZlecenia.Ilosc;
                newWierszSkladnika.IloscNetto = wierszSkladnikaZOrgZlecenia.IloscNetto;
                newWierszSkladnika.Kolejnosc = wierszSkladnikaZOrgZlecenia.Kolejnosc;
                newWierszSkladnika.Jednostka = wierszSkladnikaZOrgZlecenia.Jednostka;
                newWierszSkladnika.Kod = wierszSkladnikaZOrgZlecenia.Kod;
                newWierszSkladnika.Nazwa = wierszSkladnikaZOrgZlecenia.Nazwa;
                newWierszSkladnika.ParentId = wierszSkladnikaZOrgZlecenia.ParentId;
                newWierszSkladnika.Poziom = wierszSkladnikaZOrgZlecenia.Poziom;
                newWierszSkladnika.OdpadId = wierszSkladnikaZOrgZlecenia.OdpadId;
                newWierszSkladnika.OdpadIlosc = wierszSkladnikaZOrgZlecenia.OdpadIlosc;
                newWierszSkladnika.OdpadJm = wierszSkladnikaZOrgZlecenia.OdpadJm;
                newWierszSkladnika.ParentIl = wierszSkladnikaZOrgZlecenia.ParentIl;
                newWierszSkladnika.Typ = wierszSkladnikaZOrgZlecenia.Typ;
                newWierszSkladnika.TowarId = wierszSkladnikaZOrgZlecenia.TowarId;
                newWierszSkladnika.IdMagazynuRW = wierszSkladnikaZOrgZlecenia.IdMagazynuRW;
                newWierszSkladnika.Typ = wierszSkladnikaZOrgZlecenia.Typ;
                newWierszSkladnika.WariantId = wierszSkladnikaZOrgZlecenia.WariantId;
                newWierszSkladnika.Opis = wierszSkladnikaZOrgZlecenia.Opis;
                newWierszSkladnika.Uwagi = wierszSkladnikaZOrgZlecenia.Uwagi;
                // Every copied row gets status "n" rather than the original's status.
                newWierszSkladnika.Status = "n";
                newWierszSkladnika.NazwaSkladnika = newWierszSkladnika.NazwaSkladnika;
                kopiaZlecenia.SkladnikiZlecenia.Add(newWierszSkladnika);
            }

            // Adds members declared by TypObiektu itself, which the explicit assignments above do
            // not cover.
            string[] listaNazwWlasciwosci = zwrocListeNowychWlasciwosciBezKolekcji(orgZlecienie.Session);
            foreach (string nazwa in listaNazwWlasciwosci)
            {
                XPClassInfo ci = _zlecenie.Session.Dictionary.GetClassInfo(TypObiektu);
                XPMemberInfo memberInfo = ci.GetMember(nazwa);

                // Each value is read from the original and written to the copy through the class
                // info of TypObiektu.
                memberInfo.SetValue(kopiaZlecenia, memberInfo.GetValue(_zlecenie));
            }

            // Runs the prolog again after all fields are copied.
            var prolog = pobierzPrologZlecenia();
            prolog.Wykonaj(kopiaZlecenia);

            return kopiaZlecenia;
        }

        /// <summary>
        /// Returns the names of public, non-key, non-collection members declared on TypObiektu,
        /// with reference members expanded into dotted paths; for plain XpoZlecenia it returns an
        /// empty array.
        /// </summary>
        public override string[] zwrocListeNowychWlasciwosciBezKolekcji(Session sesja)
        {
            XPClassInfo xpoInfo = sesja.Dictionary.GetClassInfo(TypObiektu);

            if (TypObiektu.IsSubclassOf(typeof(XpoZlecenia)) && xpoInfo != null)
            {
                return zwrocListeNowychWlasciwosciBezKolekcji(xpoInfo, new ArrayList(), new Hashtable());
            }
            return new string[0];
        }
        /// <summary>
        /// Recursive worker; processed stops revisiting a class so cyclic references end, and
        /// tablicaCash keeps expansions so a class met again still yields its member names.
        /// </summary>
        private string[] zwrocListeNowychWlasciwosciBezKolekcji(XPClassInfo xpoInfo, ArrayList processed, Hashtable tablicaCash)
        {
            // A second visit returns nothing here; the caller then takes the stored expansion from
            // tablicaCash if there is one.
            if (processed.Contains(xpoInfo))
            {
                return new string[0];
            }
            processed.Add(xpoInfo);
            ArrayList memberNames = new ArrayList();
            foreach (XPMemberInfo member in xpoInfo.OwnMembers)
            {
                // Service fields, collections and keys are skipped because they cannot or must not
                // be copied as values.
                if (member is ServiceField || member.IsCollection || member.IsKey) { continue; }
                if (!member.IsPublic)
                {
                    continue;
                }
                // For a reference, the referenced class's own members are listed as
                // "Reference.Member", e.g. a member Klient with Nazwa yields "Klient.Nazwa"; a
                // reference whose class has no listed members adds nothing.
                if (member.ReferenceType != null)
                {
                    string[] subMembers = zwrocListeNowychWlasciwosciBezKolekcji(member.ReferenceType, processed, tablicaCash);

                    if (subMembers.Length > 0)
                        tablicaCash.Add(member.ReferenceType, subMembers);
                    else if (tablicaCash.Contains(member.ReferenceType))
                        subMembers = (string[])tablicaCash[member.ReferenceType];

                    foreach (string submemberName in subMembers)
                        memberNames.Add(string.Format("{0}.{1}", member.Name, submemberName));
                }
                else
                {
                    memberNames.Add(member.Name);
                }
            }
            // Converts the collected names to a string array in declaration order.
            return memberNames.ToArray(typeof(string)) as string[];
        }

        /// <summary>
        /// Passes the class info of TypObiektu to the base class's conversion for this session.
        /// </summary>
        public void KonwertujObiekty(Session sesja)
        {
            XPClassInfo xpoInfo = sesja.GetClassInfo(TypObiektu);
            Logika.KonwertujObiekty(xpoInfo, sesja);
        }

        /// <summary>
        /// Saves an order; for new orders it can shift dates onto working days and it runs the
        /// prolog, and after saving it always calls KonwertujObiekty.
        /// </summary>
        public void ZapiszZlecenie(XpoZlecenia zlecenie)
        {
            var sesja = zlecenie.Session;

            // Date checks apply only to new objects and only when the configuration enables
            // calendar validation.
            if (KonfigAplikacjiGlobalny.PobierzKonfig(sesja).KalendarzeZleceniaCzyWalidowacDaty
                && sesja.IsNewObject(zlecenie))
            {
                DateTime poczatek = zlecenie.DataPrzyjecia;
                DateTime koniec = zlecenie.DataWysylki;
                // Gap between acceptance and shipping, kept when the acceptance date moves.
                TimeSpan dzielacaJeDataPoczatkowaIDataKoncowa = koniec - poczatek;
                DateTime? dataPoprawiona;

                if (!kalendarzZmian.SprawdzCzyDzienPracujacy(poczatek))
                {
                    dataPoprawiona = kalendarzZmian.WyliczNajblizszyPracujacyDzien(poczatek, 10);
                    poczatek = dataPoprawiona.HasValue ? dataPoprawiona.Value : poczatek;
                    // If acceptance falls on a day off and the next working day is two days later,
                    // both dates move by two days, keeping a gap of e.g. 2 days.
                    koniec = poczatek + dzielacaJeDataPoczatkowaIDataKoncowa;
                }
                zlecenie.DataPrzyjecia = poczatek;
                // The shipping date is then checked on its own and moved to the nearest working
                // day if needed; if the calendar gives no date, it is kept.
                if (!kalendarzZmian.SprawdzCzyDzienPracujacy(koniec))
                {
                    dataPoprawiona = kalendarzZmian.WyliczNajblizszyPracujacyDzien(koniec, 10);
                    koniec = dataPoprawiona.HasValue ? dataPoprawiona.Value : koniec;
                }
                zlecenie.DataWysylki = koniec;
            }

            // The prolog runs only for new objects, after date correction and before saving.
            if (sesja.IsNewObject(zlecenie))
            {
                var prolog = pobierzPrologZlecenia();
                prolog.Wykonaj(zlecenie);
            }

            // Save comes before KonwertujObiekty, so the conversion sees the stored order.
            zlecenie.Save();
            KonwertujObiekty(sesja);
        }

        /// <summary>
        /// Returns the PrologZlecenia registered in the object factory, or a new plain
        /// PrologZlecenia when none is registered.
        /// </summary>
        private static PrologZlecenia pobierzPrologZlecenia()
        {
            PrologZlecenia retPrologZlecenia = new PrologZlecenia { };
            var znaleziony = FabrykaObiektow.Fabryka.GetInstance<PrologZlecenia>() ?? retPrologZlecenia;
            if (znaleziony != null)
            {
                retPrologZlecenia = znaleziony;
            }
            return retPrologZlecenia;
        }
    }
}
