/*
 * Brings an existing application database up to a target version by running numbered upgrade steps
 * in ascending order. Update(int) reads the last applied version from Param.StaraWersja and first
 * loads any missing configuration files. It then walks every version number above the stored one
 * twice: once for the two employee steps, and again for the remaining data and schema steps. It
 * stops at the first step that returns false. Only a fully successful run writes the target back
 * to Param.StaraWersja. The two-argument Update runs a separate set of mostly ALTER TABLE steps
 * over a range the caller supplies and records no version itself. Each step either sends SQL
 * batches to the database named by Db.SqlBaza or loads XPO objects and saves them one by one,
 * reporting progress and errors through MyMsgBox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Tools;
using System.Data.SqlClient;
using AppTools;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System.IO;
using System.Reflection;
using System.Transactions;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Operacja = Alrizo.Baza.Tabele.Operacje;

namespace Alrizo.Baza
{
    /// <summary>
    /// All upgrade state lives outside this class, in Param, Db and the database itself. The only
    /// field here is the lazily created logger, so every step can be called on its own, provided
    /// its own preconditions hold.
    /// </summary>
    static class DbUpdate
    {
        /// <summary>
        /// Backing field for Logger; it stays null until the property is first read.
        /// </summary>
        static Logger logger;
        /// <summary>
        /// Creates the "Alrizo.DbUpdate" logger on first access and returns the same instance
        /// afterwards.
        /// </summary>
        public static Logger Logger
        {
            get
            {
                if (logger == null) logger = new Logger("Alrizo.DbUpdate");
                return logger;
            }
        }

        // Długi timeoout (1000 sekund) potrzebny dla bardzo dużych baz
        private static string PolaczenieZDuzymTimeoutem => Db.SqlConnStr + ";Connect Timeout=1000";

        /// <summary>
        /// Applies every step whose version number lies in the range from Param.StaraWersja + 1 up
        /// to argNewWer inclusive. Version numbers without a case simply succeed. Example: with
        /// StaraWersja 1011100 and argNewWer 1011110, the first pass runs 1011103 and 1011104, and
        /// the second pass then runs 1011107 and 1011110. Returns true only if nothing failed. In
        /// that case the new version is stored, so the same steps are not repeated on the next run.
        /// </summary>
        public static bool Update(int argNewWer)
        {
            // XPO is told not to throw when a loaded object refers to a row that no longer exists.
            // Steps that load and resave whole tables can then pass over dangling references. The
            // flag is global and is switched back off at the end of this method.
            Session.GlobalSuppressExceptionOnReferredObjectAbsentInDataStore = true;
            // Stores configuration files as database configuration records before any step runs,
            // so the steps below can already read them.
            checkKonfig();
            bool retVal = true;
            try
            {
                // najpierw aktualizacje nie SQLowe
                for (int i = Param.StaraWersja + 1; i <= argNewWer; i++)
                {
                    // A step that returned false ends the pass at the next version number; later
                    // versions in the range are not attempted.
                    if (!retVal) break;
                    // This first pass handles only the two employee steps. Both import employees
                    // through the warehouse system and remap employee references, so they run
                    // before any step of the second pass, whatever their version numbers.
                    switch (i)
                    {
                        case 1011103: // Pracownicy - wymuszenie uaktualnienia ( bo od stycznia 2009  jest duza zmiana w programie magazynowym - zmieniaja sie Id-ki  )
                            retVal = up1011103();
                            break;
                        case 1011104: // Pracownicy - wymuszenie uaktualnienia ( bo od stycznia 2009  jest duza zmiana w programie magazynowym - zmieniaja sie Id-ki  ), problemy z replikacją
                            retVal = up1011104();
                            break;
                        default:
                            retVal = true;
                            break;
                    }
                }

                // wszystkie aktualizacje na bazie sqlowej
                for (int i = Param.StaraWersja + 1; i <= argNewWer; i++)
                {
                    // retVal carries over from the first pass. If an employee step failed, this
                    // second pass breaks on its first iteration and runs nothing.
                    if (!retVal) break;
                    switch (i)
                    {
                        case 1008079: // poprawka, zatwierdzenie wszystkich dokumentów
                            retVal = up1008079();
                            break;
                        case 1008076: // poprawka, zatwierdzenie wszystkich dokumentów
                            retVal = up1008076();
                            break;
                        case 1007006: // update indeksu, update drzew, update przepisanie StatusB zlecenia
                            retVal = up1007006();
                            break;
                        case 1007009: // wlaczenie do repilacji avto - update zlecenia
                            retVal = up1007009();
                            break;
                        case 1008013: // przepisanie uwag z Wydzialu na Operacje_Warianty
                            retVal = up1008013();
                            break;
                        case 1008031: // update zleceń głównych
                            retVal = up1008031();
                            break;
                        case 1009001: // update Dokumentów
                            retVal = up1009001();
                            break;
                        case 1010005: // update ilości nadrukowania
                            retVal = up1010005();
                            break;
                        case 1010037: // update Kosztów Nadrukowania
                            retVal = up1010037();
                            break;
                        case 1010043: // update Zleceń Produkcyjnych
                            retVal = up1010043();
                            break;
                        case 1010060: // update Warianty ( null przy Nazwa )
                            retVal = up1010060();
                            break;
                        case 1010077: // update powiązań raportów z operacjami i maszynami zleceń
                            retVal = up1010077();
                            break;
                        case 1010082: // update fk-e Raporty
                            // Reruns the variant/procedure script and the report relinking for
                            // this version. The script drops the procedures only when they exist,
                            // and the relinking only fills reports whose links are still empty, so
                            // a second run is harmless.
                            retVal = up1010060();
                            retVal = up1010077();
                            break;
                        case 1011022: // update Operacji na zleceniach produkcyjnych .. przepisanie od nowa
                            retVal = up1011022();
                            break;
                        case 1011026: // update czasu pracy przy raportach z operacji bez ustawionego czasu pracy
                            retVal = up1011026();
                            break;
                        case 1011042: // update Operacji na zleceniach produkcyjnych .. przepisanie od nowa z wariantów                      
                            retVal = up1011042();
                            break;
                        case 1011043: // update Zleceń- sprawdzenie nazwy wariantu                      
                            retVal = up1011043();
                            break;
                        case 1011054: // update magazynu dla zleceń od produkcji 
                            retVal = up1011054();
                            break;
                        case 1011060: // update raportów logistycznych
                            retVal = up1011060();
                            break;
                        case 1011083: // update towarów we wszystkich bazach
                            retVal = up1011083();
                            break;
                        case 1011090: // update operacji i raportów
                            retVal = up1011090();
                            break;
                        case 1011096: // update KonfigAplikacji
                            retVal = up1011096();
                            break;
                        case 1011100: // update towarów, baz widoków
                            retVal = up1011100();
                            break;
                        case 1011107: // Pracownicy - update aktywny
                            retVal = up1011107();
                            break;
                        case 1011110: // update towarow - pola obliczane, Naliczanie kosztow operacji
                            retVal = up1011110();
                            break;
                        case 1011111: // update raportow, pola wymagane zaciągane z operacji
                            retVal = up1011111();
                            break;
                        case 1011114: // update widokow
                            retVal = up1011114();
                            break;
                        case 1011125: // update operacji wariantów i magazynów dokumentów
                            retVal = up1011125();
                            break;
                        case 1011126: // update dokumentów zamówień
                            retVal = up1011126();
                            break;
                        case 1011128: // update widoków
                            retVal = up1011128();
                            break;
                        case 1011136: // update konfiguracji
                            retVal = up1011136();
                            break;
                        case 1011137: // wczytanie pozycji dokumentów
                            // Version 1011137 also has a schema step in the two-argument Update.
                            // This case loads document positions through XPO instead.
                            retVal = up1011137_xpo();
                            break;
                        default:
                            retVal = true;
                            break;
                    }
                }
                // Description updates are best-effort: any failure in UpdateDescription is
                // swallowed and does not affect the returned result or the stored version.
                try
                {
                    UpdateDescription();
                }
                catch { }

            }
            catch (Exception ex)
            {
                // Any exception thrown by a step lands here and becomes false. The version write
                // below is then skipped, and the next run starts again from the old StaraWersja,
                // repeating the steps that did succeed.
                MyMsgBox.Uwaga("Błąd podniesienia wersji bazy", ex.ToString(), 0);
                retVal = false;
            }
            // zapisz nową wersję bazy
            if (retVal) Param.StaraWersja = argNewWer;
            Session.GlobalSuppressExceptionOnReferredObjectAbsentInDataStore = false;
            return retVal;
        }
        /// <summary>
        /// Runs steps for versions argOldWer + 1 through argNewWer in ascending order and returns
        /// whether all of them succeeded. Unlike Update(int), it neither reads nor writes
        /// Param.StaraWersja and does not change the XPO reference flag. The caller supplies the
        /// range and keeps track of the outcome.
        /// </summary>
        public static bool Update(int argOldWer, int argNewWer)
        {
            bool retVal = true;
            // Every integer in the range is visited. Numbers without a case fall to default and
            // count as success, so an empty range (argOldWer >= argNewWer) returns true without
            // doing anything.
            for (int i = argOldWer + 1; i <= argNewWer; i++)
            {
                // Each step gets its own try/catch. An exception is reported with its full text
                // and turned into false, and that false then ends the loop below.
                try
                {
                    switch (i)
                    {
                        case 1005007: // nowe pola w konfiguracji pdf
                            retVal = up1005007();
                            break;
                        case 1005008: // update parametrów konfiguracji pdf, licencja
                            retVal = up1005008();
                            break;
                        case 1007001: // update zlec skladnikow
                            retVal = up1007001();
                            break;
                        case 1007010: // update wydziałów
                            retVal = up1007010();
                            break;
                        case 1008016: // update Skladniki - powiekszenie jednostki
                            retVal = up1008016();
                            break;
                        case 1008025: // update opisu zleceń
                            retVal = up1008025();
                            break;
                        case 1008041: // usunięcie tabeli rezerwacji zleceń
                            retVal = up1008041();
                            break;
                        case 1010003: // usunięcie powiązań GCRecord
                            retVal = up1010003();
                            break;
                        case 1011089:
                            retVal = up1011089();
                            break;
                        case 1011103:
                            // The nulling-only employee variant used by this overload. The XPO
                            // pass of Update(int) has its own step for the same version number,
                            // which also imports employees and remaps ids.
                            retVal = up1011103_PrzedXpo();
                            break;
                        case 1011109:
                            retVal = up1011109();
                            break;
                        case 1011115:
                            retVal = up1011115();
                            break;
                        case 1011116:
                            retVal = up1011116();
                            break;
                        case 1011117:
                            retVal = up1011117();
                            break;
                        case 1011118:
                            retVal = up1011118();
                            break;
                        case 1011119:
                            retVal = up1011119();
                            break;
                        case 1011122:
                            retVal = up1011122();
                            break;
                        case 1011123:
                            retVal = up1011123();
                            break;
                        case 1011131:
                            retVal = up1011131();
                            break;
                        case 1011132:
                            retVal = up1011132();
                            break;
                        case 1011133:
                            retVal = up1011133();
                            break;
                        case 1011134:
                            retVal = up1011134();
                            break;
                        case 1011137:
                            retVal = up1011137();
                            break;
                        case 1011138: // update wariantów, raportów, jednostek i widoku towarów
                            // The only step in this overload that also rebuilds the product views
                            // through Db between its two SQL batches.
                            retVal = up1011138_SQL();
                            break;
                        default:
                            retVal = true;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd podniesienia wersji bazy", ex.ToString(), 0);
                    retVal = false;
                }
                // Stops at the first failed step, so later version numbers are never attempted
                // once one step returns false.
                if (!retVal) break;
            }
            return retVal;
        }

        /// <summary>
        /// Executes the SQL script embedded in this assembly as the resource
        /// "Alrizo.Baza.Skrypty.DataBaseDescription.sql". It uses the Db.AppSqlConnStr connection,
        /// not the Db.SqlConnStr connection used by the upgrade steps.
        /// </summary>
        public static void UpdateDescription()
        {
            // GetManifestResourceStream returns null when the resource name does not match.
            // StreamReader then throws, which Update(int) swallows.
            using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream(
                        "Alrizo.Baza.Skrypty.DataBaseDescription.sql")))
            {
                string script = sr.ReadToEnd();
                // The whole script is sent as one batch through SqlCommand, so it cannot rely on
                // GO separators, which only client tools understand.
                using (SqlConnection conn = new SqlConnection(Db.AppSqlConnStr))
                {
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.Connection = conn;
                    conn.Open();
                    sqlcmd.CommandText = script;
                    sqlcmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }

        #region Updaty SQL
        
        /// <summary>
        /// Reads three configuration files from the working directory, two from its "konfigi"
        /// subfolder, and stores each one as a configuration record unless a record with that name
        /// already exists. A missing file is skipped without error.
        /// </summary>
        static void checkKonfig()
        {
            // One session serves all three lookups and saves. The using block disposes it once the
            // last file has been handled.
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                string path = Directory.GetCurrentDirectory() + "\\";
                string path1 = path + @"\konfigi\";

                string arg, file;
                // Each pair is the configuration name to look up and the file whose full text is
                // stored under that name.
                arg = "XpoZleceniaBiblioteka";
                file = path1 + "XpoZlecenia.xml";
                wczytajKonfig(sesja, file, arg);


                arg = "Alrizo.ZleceniaGrid";
                file = path1 + "Alrizo.Zlecenia";
                wczytajKonfig(sesja, file, arg);

                arg = "KonfigOgolny";
                file = path + "konfig.xml";
                wczytajKonfig(sesja, file, arg);
            }
        }
        /// <summary>
        /// Makes five document-type columns of xpoParam nullable varchar(3). Like every SQL step
        /// here, it builds the batch with String.Format, inserting Db.SqlBaza as the database name
        /// in brackets. Any literal brace added to these scripts must therefore be doubled.
        /// </summary>
        private static bool up1005007()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                // The batch returns no rows. ExecuteScalar is used only to run it, and its null
                // result is ignored.
                sqlcmd.CommandText = String.Format(@"
                    ALTER TABLE [{0}].dbo.xpoParam
                        ALTER COLUMN DokumentRW varchar(3) null
                        
                    ALTER TABLE [{0}].dbo.xpoParam
                        ALTER COLUMN DokumentPW varchar(3) null

                    ALTER TABLE [{0}].dbo.xpoParam
                        ALTER COLUMN DokumentRP varchar(3) null
                    
                    ALTER TABLE [{0}].dbo.xpoParam
                        ALTER COLUMN DokumentWZ varchar(3) null

                    ALTER TABLE [{0}].dbo.xpoParam
                        ALTER COLUMN DokumentMM varchar(3) null
                    ", Db.SqlBaza);
                // The connection is opened and closed explicitly around the single command; the
                // using block still disposes it if execution throws.
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Makes the Podmiot column of xpoLicencja a nullable varchar(255).
        /// </summary>
        private static bool up1005008()
        {

            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"
                    ALTER TABLE [{0}].dbo.xpoLicencja
                        ALTER COLUMN Podmiot varchar(255) null
                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();

            }

            return true;
        }

        /// <summary>
        /// Recomputes both the required and produced quantity of every order component from the
        /// component quantity, the parent quantity and the order quantity. Example: Ilosc 2,
        /// ParentIlosc 3 and an order quantity of 10 set both IlPotrzeb and IlProd to 60.
        /// Components whose order row does not exist are left unchanged by the join.
        /// </summary>
        private static bool up1007001()
        {

            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"
                    UPDATE [{0}].dbo.xpoZlecSkladniki SET 
                        IlPotrzeb = s.Ilosc * s.ParentIlosc * z.Ilosc,
                        IlProd = s.Ilosc * s.ParentIlosc * z.Ilosc
                      FROM [{0}].dbo.xpoZlecSkladniki s, [{0}].dbo.xpoZlecenia z
                     WHERE s.zlecenie = z.Oid
                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Loads all orders through the default XPO session and resaves each one. Along the way it
        /// marks StatB on orders that have a main order or at least one production order.
        /// </summary>
        private static bool up1007006()
        {
            int poz = 1;
            XPCollection coll = new XPCollection(typeof(XpoZlecenia));
            int iMax = coll.Count;
            // A failed save is reported with the trimmed order number, and the loop continues. The
            // step therefore always returns true, even when some orders were not saved.
            foreach (XpoZlecenia item in coll)
            {
                MyMsgBox.Wait("Proszę czekać... Aktualizuję bazę " + poz.ToString() + "/" + iMax.ToString());
                poz++;
                // StatB is only ever set to true here; orders that match neither condition keep
                // their current value.
                if (item.ZlecenieGlowne != null || item.ZlecProd.Count > 0)
                    item.StatB = true;
                try
                {
                    item.Save();
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd zapisu zlecenia " + item.Numer.Trim(), ex.ToString(), 0);
                }
            }
            MyMsgBox.Wait();
            return true;
        }
        /// <summary>
        /// Resaves every order through the default session without changing any property. Any logic
        /// that runs on Save is applied to all rows. Per-order failures are reported and skipped.
        /// </summary>
        private static bool up1007009()
        {
            int poz = 1;
            XPCollection coll = new XPCollection(typeof(XpoZlecenia));
            int iMax = coll.Count;
            foreach (XpoZlecenia item in coll)
            {
                MyMsgBox.Wait("Proszę czekać... Aktualizuję bazę " + poz.ToString() + "/" + iMax.ToString());
                poz++;
                try
                {
                    item.Save();
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd zapisu zlecenia " + item.Numer.Trim(), ex.ToString(), 0);
                }

            }
            MyMsgBox.Wait();
            return true;
        }
        /// <summary>
        /// Replaces NULL in the isKl flag of departments with 0; rows already holding a value are
        /// untouched.
        /// </summary>
        private static bool up1007010()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"
                    UPDATE [{0}].dbo.xpoWydzialy
                       SET isKl = 0
                     WHERE isKl IS null
                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        private static bool up1008013()
        {
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                XPCollection coll = new XPCollection(sesja, typeof(XpoWydzialy));
                foreach (XpoWydzialy item in coll)
                {
                    // update warianty
                    bool b = item.CzyZlecZbior;
                }
            }
            return true;
        }
        /// <summary>
        /// Widens the Jednostka column of xpoSkladniki to nullable varchar(10).
        /// </summary>
        private static bool up1008016()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"
                    ALTER TABLE [{0}].dbo.xpoSkladniki
                        ALTER COLUMN Jednostka varchar(10) null
                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Widens the order description column Opis to nullable varchar(100). The command text and
        /// Open share one line, but run in the usual order.
        /// </summary>
        private static bool up1008025()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"
                    ALTER TABLE [{0}].dbo.xpoZlecenia
                        ALTER COLUMN Opis varchar(100) null
                    ", Db.SqlBaza); sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Resaves only orders whose Poziom equals 1, reporting each failure by order number and
        /// carrying on.
        /// </summary>
        private static bool up1008031()
        {
            MyMsgBox.Wait("Proszę czekać... podnoszę wersję bazy");

            int poz = 1;
            XPCollection coll = new XPCollection(typeof(XpoZlecenia), new BinaryOperator("Poziom", 1));
            int iMax = coll.Count;
            foreach (XpoZlecenia item in coll)
            {
                MyMsgBox.Wait("Proszę czekać... Aktualizuję bazę " + poz.ToString() + "/" + iMax.ToString());
                poz++;
                try
                {
                    item.Save();
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd zapisu zlecenia " + item.Numer.Trim(), ex.ToString(), 0);
                }
            }
            MyMsgBox.Wait();
            return true;
        }
        /// <summary>
        /// Drops the six foreign keys of XpoZlecRez and then the table itself. The constraints are
        /// dropped first, while the table still exists. Each statement is guarded by an existence
        /// check, so the batch can run again on a database where they are already gone.
        /// </summary>
        private static bool up1008041()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"
                    USE [{0}]

                    IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[FK_XpoZlecRez_GCRecord]') AND type = 'F')
                    ALTER TABLE [dbo].[XpoZlecRez] DROP CONSTRAINT [FK_XpoZlecRez_GCRecord]
                    
                    IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[FK_XpoZlecRez_Produkt]') AND type = 'F')
                    ALTER TABLE [dbo].[XpoZlecRez] DROP CONSTRAINT [FK_XpoZlecRez_Produkt]
                    
                    IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[FK_XpoZlecRez_SkladZlecMag]') AND type = 'F')
                    ALTER TABLE [dbo].[XpoZlecRez] DROP CONSTRAINT [FK_XpoZlecRez_SkladZlecMag]
                    
                    IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[FK_XpoZlecRez_SkladZlecProd]') AND type = 'F')
                    ALTER TABLE [dbo].[XpoZlecRez] DROP CONSTRAINT [FK_XpoZlecRez_SkladZlecProd]
                    
                    IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[FK_XpoZlecRez_ZlecMag]') AND type = 'F')
                    ALTER TABLE [dbo].[XpoZlecRez] DROP CONSTRAINT [FK_XpoZlecRez_ZlecMag]
                    
                    IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[FK_XpoZlecRez_ZlecProd]') AND type = 'F')
                    ALTER TABLE [dbo].[XpoZlecRez] DROP CONSTRAINT [FK_XpoZlecRez_ZlecProd]
                    
                    IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[XpoZlecRez]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                    DROP TABLE [dbo].[XpoZlecRez]
                    
                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Marks every row of xpoDokumenty as approved, with no filter; documents that were not
        /// approved before become approved too.
        /// </summary>
        private static bool up1008076()
        {
            // update Dokumenty
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"
                    USE [{0}]
                    
                    UPDATE dbo.xpoDokumenty 
                        SET Zatwierdzony = 1
                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Runs the same unconditional approval of all documents as version 1008076, so a database
        /// that skipped that version still gets it.
        /// </summary>
        private static bool up1008079()
        {
            // update Dokumenty
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"
                    USE [{0}]
                    
                    UPDATE dbo.xpoDokumenty 
                        SET Zatwierdzony = 1
                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Walks every document, including ones marked deleted. It removes documents without a
        /// number, fills missing document ids from the warehouse system and classifies
        /// internal-warehouse receipts by their warehouse description. It then fills missing ids of
        /// shipment headers and releases the warehouse connection.
        /// </summary>
        private static bool up1009001()
        {
            MyMsgBox.Wait("Proszę czekać... podnoszę wersję bazy");

            XPCollection collDok = new XPCollection(typeof(XpoDokumenty));
            string sMaxTemp = "/" + collDok.Count;
            int iDokMax = collDok.Count;
            int iDokPoz = 0;

            // SelectDeleted makes the collection include objects already marked deleted, so their
            // numbers and ids are repaired too. It is reset after the loop.
            collDok.SelectDeleted = true;
            foreach (XpoDokumenty item in collDok)
            {
                iDokPoz++;
                MyMsgBox.Wait("Proszę czekać... podnoszę wersję bazy - dokumenty " + iDokPoz + sMaxTemp);
                // A document whose number is exactly empty is deleted; one holding only spaces
                // does not match and is processed as usual.
                if (item.Numer == string.Empty) 
                { 
                    item.Delete();
                    item.Save();
                }
                else
                {
                    // numer id
                    if (item.DokId < 1)
                        item.DokId = Db.Mag.GetDokId(item.Numer);

                    // Only receipts from the internal warehouse are classified; every other
                    // document is saved with just its id repaired.
                    if (item.Typ == TypDokumentu.Przychodowy && item.Zrodlo == ZrodloDokumentu.MagazynWewnetrzny)
                    {
                        object o = null;
                        string temp = "";
                        using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                        {
                            SqlCommand sqlcmd = new SqlCommand();
                            sqlcmd.Connection = conn;
                            sqlcmd.CommandType = System.Data.CommandType.Text;
                            // The description is read from the warehouse database named by
                            // Db.Mag.MagazynDbName. Table and column names depend on which
                            // warehouse system is configured.
                            if (Db.Mag.MagSysName == SystemMagazynowy.Handel)
                            {
                                sqlcmd.CommandText = String.Format(@"
                                USE [{0}]

                                SELECT Opis 
                                  FROM dokHandlowe
                                 WHERE NumerPelny = @numer
                    
                                ", Db.Mag.MagazynDbName);
                            }
                            else
                            {
                                sqlcmd.CommandText = String.Format(@"
                                USE [{0}]

                                SELECT dok_Uwagi 
                                  FROM dok__Dokument
                                 WHERE dok_NrPelny = @numer
                    
                                ", Db.Mag.MagazynDbName);
                            }
                            // The number is passed as a parameter and trimmed first, so padded
                            // numbers still match the full number stored in the warehouse.
                            sqlcmd.Parameters.AddWithValue("@numer", item.Numer.Trim());
                            sqlcmd.Connection.Open();
                            o = sqlcmd.ExecuteScalar();
                            if (o != null)
                                temp = o.ToString();
                            else temp = "";
                            sqlcmd.Connection.Close();
                            sqlcmd.Dispose();
                        }
                        // The first matching word wins. A description containing both "produktu"
                        // and "odpadów" becomes DoPW. A description with none of the three words,
                        // or a document not found (null), leaves TypPrzychodu unchanged.
                        if (temp.Contains("produktu"))
                        {
                            item.TypPrzychodu = TypPrzychodu.DoPW;
                        }
                        else if (temp.Contains("braków"))
                        {
                            item.TypPrzychodu = TypPrzychodu.BrakKoop;
                        }
                        else if (temp.Contains("odpadów"))
                        {
                            item.TypPrzychodu = TypPrzychodu.Odpad;
                        }
                    }
                    item.Save();
                }
            }
            collDok.SelectDeleted = false;

            MyMsgBox.Wait("Proszę czekać... podnoszę wersję bazy - wysyłka");

            // Shipment headers get an id from the warehouse only when they have a number and their
            // id is below 1; all others are not saved.
            collDok = new XPCollection(typeof(XpoZleceniaWysylkaNagl));
            foreach (XpoZleceniaWysylkaNagl item in collDok)
            {
                if (item.Numer != string.Empty && item.Id < 1)
                {
                    item.Id = Db.Mag.GetDokId(item.Numer);
                    item.Save();
                }
            }
            // Releases the warehouse connection used by the GetDokId lookups above.
            Db.Mag.ClearConn();
            MyMsgBox.Wait();
            return true;
        }
        /// <summary>
        /// Drops the GCRecord foreign key of each listed table and then the XPDeletedObject table.
        /// Each drop is guarded by object_id, so the batch tolerates databases where some objects
        /// are already gone.
        /// </summary>
        private static bool up1010003()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                // The final RAISERROR with severity 16 raises a SqlException in this process when
                // XPDeletedObject still exists. The calling loop then reports it and stops with
                // false, instead of treating the step as done.
                sqlcmd.CommandText = String.Format(@"

                    USE [{0}]

                    --ALTER DATABASE klient_db SET SINGLE_USER

                    IF object_id('dbo.FK_XpoOperacjeHarmonogramu_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.XpoOperacjeHarmonogramu
	                    DROP CONSTRAINT FK_XpoOperacjeHarmonogramu_GCRecord

                    IF object_id('dbo.FK_XpoTowarMaszyny_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.XpoTowarMaszyny
	                    DROP CONSTRAINT FK_XpoTowarMaszyny_GCRecord

                    IF object_id('dbo.FK_XpoHarmonogram_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.XpoHarmonogram
	                    DROP CONSTRAINT FK_XpoHarmonogram_GCRecord

                    IF object_id('dbo.FK_xpoRole_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoRole
	                    DROP CONSTRAINT FK_xpoRole_GCRecord

                    IF object_id('dbo.FK_xpoProdukty_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoProdukty
	                    DROP CONSTRAINT FK_xpoProdukty_GCRecord
                  

                    IF object_id('dbo.FK_xpoSkladniki_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoSkladniki
	                    DROP CONSTRAINT FK_xpoSkladniki_GCRecord

                    IF object_id('dbo.FK_xpoWarianty_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoWarianty
	                    DROP CONSTRAINT FK_xpoWarianty_GCRecord

                    IF object_id('dbo.FK_xpoZlecProd_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoZlecProd
	                    DROP CONSTRAINT FK_xpoZlecProd_GCRecord

                    IF object_id('dbo.FK_xpoParam_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoParam
	                    DROP CONSTRAINT FK_xpoParam_GCRecord      

                    IF object_id('dbo.FK_xpoMaszyny_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoMaszyny
	                    DROP CONSTRAINT FK_xpoMaszyny_GCRecord

                    IF object_id('dbo.FK_xpoRezerwacje_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoRezerwacje
	                    DROP CONSTRAINT FK_xpoRezerwacje_GCRecord

                    IF object_id('dbo.FK_XpoRaporty_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.XpoRaporty
	                    DROP CONSTRAINT FK_XpoRaporty_GCRecord

                    IF object_id('dbo.FK_xpoGrCen_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoGrCen
	                    DROP CONSTRAINT FK_xpoGrCen_GCRecord

                    IF object_id('dbo.FK_xpoZlecSkladniki_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoZlecSkladniki
	                    DROP CONSTRAINT FK_xpoZlecSkladniki_GCRecord

                    IF object_id('dbo.FK_xpoLicencja_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoLicencja
	                    DROP CONSTRAINT FK_xpoLicencja_GCRecord

                    IF object_id('dbo.FK_xpoWysylkaPoz_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoWysylkaPoz
	                    DROP CONSTRAINT FK_xpoWysylkaPoz_GCRecord

                    IF object_id('dbo.FK_XpoKonfiguracja_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.XpoKonfiguracja
	                    DROP CONSTRAINT FK_XpoKonfiguracja_GCRecord

                    IF object_id('dbo.FK_xpoOperacje_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoOperacje
	                    DROP CONSTRAINT FK_xpoOperacje_GCRecord

                    IF object_id('dbo.FK_xpoTowary_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoTowary
	                    DROP CONSTRAINT FK_xpoTowary_GCRecord

                    IF object_id('dbo.FK_xpoOperator_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoOperator
	                    DROP CONSTRAINT FK_xpoOperator_GCRecord

                    IF object_id('dbo.FK_xpoDokumenty_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoDokumenty
	                    DROP CONSTRAINT FK_xpoDokumenty_GCRecord

                    IF object_id('dbo.FK_XpoTowarOperacje_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.XpoTowarOperacje
	                    DROP CONSTRAINT FK_XpoTowarOperacje_GCRecord

                    IF object_id('dbo.FK_xpoWydzialy_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoWydzialy
	                    DROP CONSTRAINT FK_xpoWydzialy_GCRecord

                    IF object_id('dbo.FK_xpoZlecenia_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoZlecenia
	                    DROP CONSTRAINT FK_xpoZlecenia_GCRecord

                    IF object_id('dbo.FK_xpoWysylkaNagl_GCRecord') IS NOT NULL
                    ALTER TABLE dbo.xpoWysylkaNagl
	                    DROP CONSTRAINT FK_xpoWysylkaNagl_GCRecord

                    IF object_id('dbo.XPDeletedObject') IS NOT NULL
	                    DROP TABLE dbo.XPDeletedObject

                    --ALTER DATABASE klient_db SET MULTI_USER

                    IF object_id('dbo.XPDeletedObject') IS NOT NULL
                        RAISERROR ('Błąd usunięcia tabeli XPDeletedObject',16,1)

                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();

            }
            return true;
        }
        /// <summary>
        /// Replaces NULL with an empty string in the forty department columns Wydzial1 to Wydzial40
        /// of xpoZlecenia.
        /// </summary>
        private static bool up1010005()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                // The loop builds one UPDATE per column through dynamic SQL, because column names
                // cannot be parameters. Example: for @i = 7 it runs UPDATE xpoZlecenia SET
                // Wydzial7 = '' WHERE Wydzial7 IS NULL. It stops after @i = 40 because of the < 41
                // test.
                sqlcmd.CommandText = String.Format(@"

                    USE [{0}]

                    DECLARE @cmd nvarchar(1024), @i int

                    SET @i = 1
                    WHILE @i < 41
                    BEGIN
	                    SET @cmd = 'UPDATE xpoZlecenia SET Wydzial'+Cast(@i AS varchar(2))+' = '''' WHERE Wydzial'+Cast(@i AS varchar(2))+' IS NULL'
	                    EXECUTE sp_executesql @cmd
	                    SET @i = @i + 1
                    END

                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Copies the actual and planned cost of every order into the KosztRzeczNadz and
        /// KosztPlanNadz columns, overwriting whatever they held.
        /// </summary>
        private static bool up1010037()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"

                    USE [{0}]
                    
                    UPDATE xpoZlecenia SET
                        KosztRzeczNadz = KosztRzecz,
                        KosztPlanNadz = KosztPlan

                    ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Resaves every production order through the default session. Failures are reported by
        /// full number and skipped, so the step always returns true.
        /// </summary>
        private static bool up1010043()
        {
            MyMsgBox.Wait("Proszę czekać... podnoszę wersję bazy");

            int poz = 1;
            XPCollection coll = new XPCollection(typeof(XpoZleceniaProdukcyjne));
            int iMax = coll.Count;
            foreach (XpoZleceniaProdukcyjne item in coll)
            {
                MyMsgBox.Wait("Proszę czekać... Aktualizuję bazę " + poz.ToString() + "/" + iMax.ToString());
                poz++;
                try
                {
                    item.Save();
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd zapisu zlecenia " + item.PelnyNumer.Trim(), ex.ToString(), 0);
                }
            }
            MyMsgBox.Wait();
            return true;
        }
        /// <summary>
        /// Makes the variant name column Nazwa a nullable varchar(50) and drops the dbLock and
        /// dbUnLock procedures when they exist. Because every statement tolerates a second run,
        /// version 1010082 calls it again.
        /// </summary>
        private static bool up1010060()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"

          USE [{0}]
          
          ALTER TABLE xpoWarianty 
            ALTER COLUMN Nazwa varchar(50) NULL
          
          IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[dbo].[dbLock]') AND type in (N'P', N'PC'))
              DROP PROCEDURE [dbo].[dbLock]

          IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[dbo].[dbUnLock]') AND type in (N'P', N'PC'))
              DROP PROCEDURE [dbo].[dbUnLock]

        
        ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Fills the missing order-operation and order-machine links of reports. It looks each link
        /// up by the report's production order together with its operation or machine, in its own
        /// session, which the using block disposes.
        /// </summary>
        private static bool up1010077()
        {
            MyMsgBox.Wait("Proszę czekać... podnoszę wersję bazy");

            int poz = 1;

            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                XPCollection coll = new XPCollection(sesja, typeof(XpoRaporty));
                int iMax = coll.Count;
                foreach (XpoRaporty item in coll)
                {
                    MyMsgBox.Wait("Proszę czekać... Aktualizuję bazę " + poz.ToString() + "/" + iMax.ToString());
                    poz++;
                    try
                    {
                        bool flag = false;
                        // A link is looked up only when it is empty and both the report's
                        // operation and production order are set; existing links are never
                        // replaced.
                        if (item.ZlecenieOperacja == null && item.Operacja != null && item.ZlecProd != null)
                        {
                            // FindObject returns null when no order operation matches. The link
                            // then stays null, but the report is still saved because flag is set.
                            XpoZleceniaOperacje zlecOp = (XpoZleceniaOperacje)sesja.FindObject(typeof(XpoZleceniaOperacje),
                                                    new GroupOperator(
                                                    new BinaryOperator("Zlecenie", item.ZlecProd),
                                                    new BinaryOperator("Operacja", item.Operacja)));
                            item.ZlecenieOperacja = zlecOp;
                            flag = true;
                        }
                        if (item.ZlecenieMaszyna == null && item.Maszyna != null && item.ZlecProd != null)
                        {
                            XpoZleceniaMaszyny zlecMasz = (XpoZleceniaMaszyny)sesja.FindObject(typeof(XpoZleceniaMaszyny),
                                                    new GroupOperator(
                                                    new BinaryOperator("Zlecenie", item.ZlecProd),
                                                    new BinaryOperator("Maszyna", item.Maszyna)));
                            item.ZlecenieMaszyna = zlecMasz;
                            flag = true;
                        }
                        // Reports whose links did not need filling are not saved. Only changed
                        // reports go through RaportySerwis.ZapiszRaport.
                        if (flag)
                            RaportySerwis.ZapiszRaport(item);
                    }
                    catch (Exception ex)
                    {
                        MyMsgBox.Uwaga("Błąd zapisu raportu " + item.ZlecProd.PelnyNumer, ex.ToString(), 0);
                    }
                }
            }
            MyMsgBox.Wait();
            return true;
        }
        /// <summary>
        /// Resaves every operation of production orders through the default session. Failures are
        /// reported with the order's full number and skipped.
        /// </summary>
        private static bool up1011022()
        {
            MyMsgBox.Wait("Proszę czekać... podnoszę wersję bazy");

            int poz = 1;
            XPCollection<XpoZleceniaOperacje> coll = new XPCollection<XpoZleceniaOperacje>();
            int iMax = coll.Count;
            foreach (XpoZleceniaOperacje item in coll)
            {
                MyMsgBox.Wait("Proszę czekać... Aktualizuję bazę " + poz.ToString() + "/" + iMax.ToString());
                poz++;
                try
                {
                    item.Save();
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd zapisu operacji " + item.Zlecenie.PelnyNumer, ex.ToString(), 0);
                }
            }
            MyMsgBox.Wait();
            return true;
        }
        /// <summary>
        /// Recomputes the working time of reports whose stored CzasPracy text does not have colons
        /// at the two positions the criteria checks. Only reports whose working time comes out as
        /// zero are changed and saved.
        /// </summary>
        private static bool up1011026()
        {
            MyMsgBox.Wait("Proszę czekać... podnoszę wersję bazy");

            int poz = 1;
            // The cursor loads matching reports in pages of 100 rows instead of all at once.
            XPCursor coll = new XPCursor(typeof(XpoRaporty), CriteriaOperator.Parse(" ! ( SubString(CzasPracy, 2, 1)= ':' AND SubString(CzasPracy, 5, 1)= ':') "));
            coll.PageSize = 100;
            int iMax = coll.Count;
            foreach (XpoRaporty item in coll)
            {
                MyMsgBox.Wait("Proszę czekać... Aktualizuję bazę " + poz.ToString() + "/" + iMax.ToString());
                poz++;
                try
                {
                    // Reports whose working time is already non-zero are skipped, even though the
                    // criteria selected them.
                    if (item.CzasPracy == TimeSpan.Zero)
                    {
                        // The time is the difference between end and start. Example: CzasOd 08:00
                        // and CzasDo 10:30 give 2:30. If either value is missing, the time stays
                        // zero, but the report is still saved.
                        if (item.CzasOd != null && item.CzasDo != null)
                            item.CzasPracy = item.CzasDo.Value.Subtract((DateTime)item.CzasOd);
                        else item.CzasPracy = TimeSpan.Zero;

                        RaportySerwis.ZapiszRaport(item);
                    }
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd zapisu operacji " + item.ZlecProd.PelnyNumer, ex.ToString(), 0);
                }
            }
            MyMsgBox.Wait();
            return true;
        }
        /// <summary>
        /// Drops the ProduktGlowny foreign key of xpoZlecenia if present. It then copies the
        /// product and the variant name from the variant referenced by ProduktGlowny into every
        /// order. Orders with no matching variant are left as they are, because of the inner join.
        /// </summary>
        private static bool up1011042()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"

          USE [{0}]
          
					IF OBJECT_ID('FK_xpoZlecenia_ProduktGlowny') IS NOT NULL
						ALTER TABLE dbo.xpoZlecenia
								DROP CONSTRAINT FK_xpoZlecenia_ProduktGlowny

					UPDATE xpoZlecenia SET
						Produkt = w.Produkt,
						NazwaWariantu = w.Nazwa
					FROM xpoZlecenia z
					JOIN xpoWarianty w ON w.OID = z.ProduktGlowny
        
        ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Fills the variant name of orders from their variant only where it is an empty string.
        /// Rows holding NULL do not equal '' and stay NULL.
        /// </summary>
        private static bool up1011043()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"

          USE [{0}]
          
					UPDATE xpoZlecenia SET
						NazwaWariantu = w.Nazwa
					FROM xpoZlecenia z
					JOIN xpoWarianty w ON w.OID = z.ProduktGlowny
					WHERE NazwaWariantu=''
        
        ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Assigns a shared SGuid to warehouse documents of production orders that have documents,
        /// so that documents created together carry one group id. The cursor reads orders in pages
        /// of 1000.
        /// </summary>
        private static bool up1011054()
        {
            MyMsgBox.Wait("Proszę czekać... podnoszę wersję bazy");

            int poz = 1;
            XPCursor coll = new XPCursor(typeof(XpoZleceniaProdukcyjne), CriteriaOperator.Parse("Dokumenty.Count > 0"));
            coll.PageSize = 1000;
            int iMax = coll.Count;
            foreach (XpoZleceniaProdukcyjne item in coll)
            {
                MyMsgBox.Wait("Proszę czekać... Aktualizuję bazę " + poz.ToString() + "/" + iMax.ToString());
                poz++;
                try
                {
                    // Orders that issue RW documents while reporting get one group per reporting
                    // cycle. All other orders get a single group for all their documents.
                    if (item.CzyWystawiamyRWPrzyRaportowaniu())
                    {
                        XPCollection<XpoDokumenty> coll2 = new XPCollection<XpoDokumenty>(new GroupOperator(
                            new BinaryOperator("ZlecProd", item),
                            new GroupOperator(GroupOperatorType.Or,
                                              new BinaryOperator("Zrodlo", ZrodloDokumentu.MagazynZewnetrzny),
                                              new BinaryOperator("Zrodlo", ZrodloDokumentu.MagazynWewnetrzny))), new SortProperty("Oid", DevExpress.Xpo.DB.SortingDirection.Ascending));
                        // Documents are walked in Oid order. Each issue and receipt joins the
                        // current group, and a DoPW receipt closes it, so the next document starts
                        // a new guid. Example: RW1, RW2, PW(DoPW), RW3, PW(Odpad) give the first
                        // three guid A and the last two guid B.
                        Guid sGuid = Guid.NewGuid();
                        foreach (XpoDokumenty item2 in coll2)
                        {
                            if (item2.Typ == TypDokumentu.Rozchodowy)
                            {
                                item2.SGuid = sGuid;
                            }
                            else if (item2.Typ == TypDokumentu.Przychodowy)
                            {
                                item2.SGuid = sGuid;
                                if (item2.TypPrzychodu == TypPrzychodu.DoPW)
                                {
                                    sGuid = Guid.NewGuid();
                                }
                            }
                            item2.Save();
                        }
                    }
                    else
                    {
                        // Only documents sourced from the external or internal warehouse get the
                        // guid and are saved; other documents of the order stay unchanged.
                        Guid sGuid = Guid.NewGuid();
                        foreach (XpoDokumenty item2 in item.Dokumenty)
                        {
                            if (item2.Zrodlo == ZrodloDokumentu.MagazynZewnetrzny || item2.Zrodlo == ZrodloDokumentu.MagazynWewnetrzny)
                            {
                                item2.SGuid = sGuid;
                                item2.Save();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd zapisu zlecenia " + item.PelnyNumer, ex.ToString(), 0);
                }
            }
            MyMsgBox.Wait();
            return true;
        }
        /// <summary>
        /// Resets implausibly large operation counts and converts three quantity columns to
        /// decimal(10, 2). That type holds at most 99,999,999.99, and the reset to 0 of counts
        /// above 10,000,000 runs first, so every remaining count fits. The ANSI settings are
        /// switched on at the start of the batch.
        /// </summary>
        private static bool up1011060()
        {
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Connection = conn;
                sqlcmd.CommandType = System.Data.CommandType.Text;

                sqlcmd.CommandText = String.Format(@"

          USE [{0}]
          
					SET ANSI_NULLS ON
					SET ANSI_PADDING ON
					SET ANSI_WARNINGS ON

                    UPDATE dbo.XpoRaporty SET IloscOperacji = 0 WHERE IloscOperacji > 10000000                    

					ALTER TABLE dbo.XpoTowarOperacje ALTER COLUMN Ilosc decimal(10, 2) NULL
					ALTER TABLE dbo.XpoZleceniaOperacje ALTER COLUMN Ilosc decimal(10, 2) NULL
					ALTER TABLE dbo.XpoRaporty ALTER COLUMN IloscOperacji decimal(10, 2) NULL
        
        ", Db.SqlBaza);
                sqlcmd.Connection.Open();
                // Allows the batch 360 seconds instead of the default command timeout; it is set
                // before execution, which is when it takes effect.
                sqlcmd.CommandTimeout = 360;
                sqlcmd.ExecuteScalar();
                sqlcmd.Connection.Close();
                sqlcmd.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Reloads each product from the database and saves it again, reading the products in pages
        /// of 10. Any exception ends the whole step and returns false, which stops Update(int) and
        /// leaves the stored version unchanged.
        /// </summary>
        private static bool up1011083()
        {
            try
            {
                XPCursor coll;
                int poz = 0;

                coll = new XPCursor(typeof(XpoTowary));
                coll.PageSize = 10;
                int iMax = coll.Count;

                MyMsgBox.Wait("Update towarow - START");
                foreach (XpoTowary item in coll)
                {
                    poz++;
                    MyMsgBox.Wait("Update towarow" + poz + "/" + iMax);
                    // Reload refreshes the object from the database before Save, so the save works
                    // from the stored values rather than from what was loaded with the page.
                    item.Reload();
                    item.Save();
                }
                MyMsgBox.Wait("Update towarow - KONIEC");

                MyMsgBox.Wait();
                return true;

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu towarow", ex.ToString(), 0);
            }
            return false;
        }
        /// <summary>
        /// Makes the report and operation-report time columns nullable varchar(32). Version 1011115
        /// converts their contents, and 1011118 and 1011119 then change the types again. The steps
        /// must run in that version order.
        /// </summary>
        private static bool up1011089()
        {

            try
            {
                using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                {
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.Connection = conn;
                    sqlcmd.CommandType = System.Data.CommandType.Text;

                    sqlcmd.CommandText = String.Format(@"
                    ALTER TABLE [{0}].dbo.xpoRaporty
                        ALTER COLUMN CzasPracy varchar(32) null
                        
                    ALTER TABLE [{0}].dbo.xpoRaporty
                        ALTER COLUMN CzasOd varchar(32) null

                    ALTER TABLE [{0}].dbo.xpoRaporty
                        ALTER COLUMN CzasDo varchar(32) null
                           
                    ALTER TABLE [{0}].dbo.XpoRapOper
                        ALTER COLUMN CzasStartu varchar(32) null             

                    ALTER TABLE [{0}].dbo.XpoRapOper
                        ALTER COLUMN CzasKonca varchar(32) null             
                    ", Db.SqlBaza);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                return true;

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu do wersji 89", ex.ToString(), 0);
            }
            return false;
        }
        /// <summary>
        /// Optionally rebuilds operation barcodes. The answer to the prompt decides whether
        /// anything is changed. Either way the step returns true unless an exception occurs, so
        /// leaving the data alone does not block the upgrade.
        /// </summary>
        private static bool up1011090()
        {

            try
            {
                // Only when the prompt returns true are all order operations resaved and the
                // operation reports refreshed. Otherwise the step returns true with nothing
                // changed.
                if (MyMsgBox.NieTak("Modyfikujemy sposób budowy kodów kreskowych operacji : nr zlecenia produkcyjnego + nr operacji. Czy chcesz uaktualnić stare wpisy? Jeżeli tak, to trzeba będzie ponownie wydrukować karty zadań dla pracowników( zmienii się numeracja kodów kreskowych operacji ). Nie jest to konieczna operacja. "))
                {
                    MyMsgBox.Wait("Update operacji");
                    // Updatuj wszystkie operacje
                    XPCursor coll = new XPCursor(typeof(XpoZleceniaOperacje));
                    coll.PageSize = 100;
                    int iMax = coll.Count;
                    int poz = 0;

                    foreach (XpoZleceniaOperacje item in coll)
                    {
                        poz++;
                        MyMsgBox.Wait("Update operacji" + poz + "/" + iMax);
                        item.Save();
                    }
                    MyMsgBox.Wait("Update raportów operacji");

                    coll = new XPCursor(typeof(XpoRapOper));
                    coll.PageSize = 100;
                    iMax = coll.Count;
                    poz = 0;

                    foreach (XpoRapOper item in coll)
                    {
                        poz++;
                        MyMsgBox.Wait("Update raportów operacji" + poz + "/" + iMax);
                        // Operation reports without an operation keep their old barcode. The
                        // others copy the trimmed barcode of their operation.
                        if (item.Operacja != null)
                        {
                            item.KodKreskowy = item.Operacja.KodKresk.Trim();
                            item.Save();
                        }
                    }

                    MyMsgBox.Wait();
                }

                return true;

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu operacji", ex.ToString(), 0);
            }
            return false;
        }
        /// <summary>
        /// Copies thirteen settings from the KonfigAplikacji configuration into the global
        /// configuration shared by all users, after asking for confirmation.
        /// </summary>
        private static bool up1011096()
        {
            bool retVal = false;

            try
            {
                // If the user declines, retVal stays false. Update(int) then stops and does not
                // store the new version, so this question appears again on the next run.
                if (MyMsgBox.TakNie("Część ustawień zostanie przeniesiona z konfiguracji użytkownika do konfiguracji globalnej( wspólnej dla wszystkich użytkowników ) : \n" +
                    "-edycja RW \n" +
                    "-czy uwzględniać w bilansie stany magazynowe  \n" +
                    "-braki kooperacji bez kosztow pracy \n" +
                    "-lista magazynów brana pod uwagę podczas bilansowania \n" +
                    "-czy zezwalać na ujemne składniki (generujące PW na składniki w trakcie raportowania)  \n" +
                    "-czy na liscie składników wyświetlac usługi \n" +
                    "-ID wzorca wydruku dla Karty zlecenia \n" +
                    "-maksymalna ilosc zlecen dla Expresu \n" +
                    "-czy daty na operacjach mogą być różne od daty dokumentów \n" +
                    "-czy przed bilansowaniem pokazywac parametry bilansu  \n" +
                    "-czy kopiować nazwę operacji do opisu \n" +
                    "-czy pokazać wybór kategorii w trakcie raportowania  \n" +
                    "-czy w trakcie raportowania wybieramy tylko jedną kategiorię dla wszystkich wystawianych dokumentów.\n" +
                    " Proszę o zalogowanie się jako użytkownik, który zawiera domyślne ustawienia ( zwykle Szef/Administrator - albo inne konto na którym było robione wdrożenie ).  Jeżeli nie jesteś pewien, które to konto, przerwij update( wybierz Nie ) i sprawdź ustawienia na starszej wersji."))
                {
                    // The global configuration is refreshed before it is read, so the copied
                    // values land on the current stored state.
                    KonfigAplikacjiGlobalny.OdswiezKonfigGlobalny(null);
                    KonfigAplikacjiGlobalny ag = KonfigAplikacjiGlobalny.PobierzKonfig();
                    KonfigAplikacji a = KonfigAplikacji.PobierzKonfig();

                    ag.CzyEdycjaRw = a.CzyEdycjaRw;
                    ag.CzyBilansStan = a.CzyBilansStan;
                    ag.CzyBrakiKooperBezPracy = a.CzyBrakiKooperBezPracy;
                    ag.ListaMagazynowBilansu = a.ListaMagazynowBilansu;
                    ag.CzyUjemneSkladniki = a.CzyUjemneSkladniki;
                    ag.CzyUslugi = a.CzyUslugi;
                    ag.WzorzecWydrukuKartyZlecenia = a.WzorzecWydrukuKartyZlecenia;
                    ag.MaksymalnaIloscZlecenEkspresu = a.MaksymalnaIloscZlecenEkspresu;
                    ag.CzyRozneDatyOperacji = a.CzyRozneDatyOperacji;
                    ag.CzyParametryBilansu = a.CzyParametryBilansu;
                    ag.CzyKopiowacNazweOperacjiDoOpisu = a.CzyKopiowacNazweOperacjiDoOpisu;
                    ag.CzyPokazacKategorieWRaportowaniu = a.CzyPokazacKategorieWRaportowaniu;
                    ag.CzyWspolnaKategoriaWRaportowaniu = a.CzyWspolnaKategoriaWRaportowaniu;

                    // Only this save writes the global configuration; until it runs, the copied
                    // assignments exist only in memory.
                    ag.zapiszSie();

                    retVal = true;
                }

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu operacji", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Resaves every product that is not marked deleted, then drops and rebuilds the product
        /// views through Db. Any failure in these steps returns false.
        /// </summary>
        private static bool up1011100()
        {
            bool retVal = false;
            try
            {
                // update towarów i widoków
                MyMsgBox.Wait("Update towarów");
                XPCollection<XpoTowary> coll = new XPCollection<XpoTowary>();
                coll.SelectDeleted = false;
                foreach (XpoTowary item in coll)
                {
                    item.Save();
                }
                MyMsgBox.Wait("Koniec update towarów");

                // The views are rebuilt after the product saves, so they are built from the
                // products as just saved.
                Db.DeleteView(false);
                Db.Mag.UpdateTowary(false);
                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu towarow", ex.ToString(), 0);
            }
            return retVal;            
        }
        /// <summary>
        /// Imports employees from the warehouse system and then rewrites every employee reference
        /// in five tables, within a single transaction. References that match no employee, or are
        /// 0, become NULL. References holding a warehouse employee id are replaced with the OID of
        /// the matching Pracownicy row.
        /// </summary>
        private static bool up1011103()
        {

            bool retVal = false;
            try
            {
                MyMsgBox.Wait("Update pracowników");
                // The import runs first, so the Pracownicy table already holds the warehouse ids
                // that the SQL below matches against.
                PracownicySerwis ps = new PracownicySerwis(FabrykaSesjiXpo.PobierzNowaSesje());
                ps.ImportujPracownikowZSystemuMagazynowego();

                // The connection opened inside the scope joins its transaction. All ten updates
                // commit together on Complete, or all roll back if the batch throws.
                using (TransactionScope ts = new TransactionScope())
                {
                    using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                    {
                        conn.Open();

                        SqlCommand sqlcmd = new SqlCommand();
                        sqlcmd.Connection = conn;
                        sqlcmd.CommandType = System.Data.CommandType.Text;

                        MyMsgBox.Wait("Update raportów, raportów operacji, wysyłek, wydziałów, zleceń produkcyjnych");

                        sqlcmd = new SqlCommand();
                        sqlcmd.Connection = conn;
                        sqlcmd.CommandType = System.Data.CommandType.Text;

                        // For each table, the nulling update runs before the remap. Example: a
                        // report with PracId 17 and an employee whose IdWSystemieMagazynowym is 17
                        // and whose OID is 3 is kept by the first update and set to 3 by the
                        // second. A PracId of 25 that matches nobody becomes NULL.
                        sqlcmd.CommandText = String.Format(@"
                        Update raporty
                        SET raporty.PracId = null
                        FROM [{0}].dbo.XpoRaporty raporty
                        WHERE raporty.PracId = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = raporty.PracId  OR OID = raporty.PracId )

                        Update raporty
                        SET raporty.PracId = pr.OID
                        FROM [{0}].dbo.XpoRaporty raporty INNER JOIN [{0}].dbo.Pracownicy pr ON
                        raporty.PracId = pr.IdWSystemieMagazynowym
                        WHERE raporty.PracId > 0

                        Update raporty
                        SET raporty.PracId = null
                        FROM [{0}].dbo.XpoRapOper raporty
                        WHERE raporty.PracId = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = raporty.PracId  OR OID = raporty.PracId )

                        Update raporty
                        SET raporty.PracId = pr.OID
                        FROM [{0}].dbo.XpoRapOper raporty INNER JOIN [{0}].dbo.Pracownicy pr ON
                        raporty.PracId = pr.IdWSystemieMagazynowym
                        WHERE raporty.PracId > 0                        

                        Update wydzialy
                        SET wydzialy.KodPracownika = null
                        FROM [{0}].dbo.xpoWydzialy wydzialy
                        WHERE wydzialy.KodPracownika = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = wydzialy.KodPracownika  OR OID = wydzialy.KodPracownika )

                        Update wydzialy
                        SET wydzialy.KodPracownika = pr.OID
                        FROM [{0}].dbo.xpoWydzialy wydzialy INNER JOIN [{0}].dbo.Pracownicy pr ON
                        wydzialy.KodPracownika = pr.IdWSystemieMagazynowym
                        WHERE wydzialy.KodPracownika > 0                        

                        Update wysylka
                        SET wysylka.KodPracownika = null
                        FROM [{0}].dbo.xpoWysylkaNagl wysylka
                        WHERE wysylka.KodPracownika = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = wysylka.KodPracownika  OR OID = wysylka.KodPracownika )

                        Update wysylka
                        SET wysylka.KodPracownika = pr.OID
                        FROM [{0}].dbo.xpoWysylkaNagl wysylka INNER JOIN [{0}].dbo.Pracownicy pr ON
                        wysylka.KodPracownika = pr.IdWSystemieMagazynowym
                        WHERE wysylka.KodPracownika > 0

                        Update zlecenia
                        SET zlecenia.KodPracownika = null
                        FROM [{0}].dbo.xpoZlecProd zlecenia
                        WHERE zlecenia.KodPracownika = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = zlecenia.KodPracownika OR OID = zlecenia.KodPracownika )

                        Update zlecenia
                        SET zlecenia.KodPracownika = pr.OID
                        FROM [{0}].dbo.xpoZlecProd zlecenia INNER JOIN [{0}].dbo.Pracownicy pr ON
                        zlecenia.KodPracownika = pr.IdWSystemieMagazynowym
                        WHERE zlecenia.KodPracownika > 0 
      
                        ", Db.SqlBaza);
                        sqlcmd.ExecuteScalar();
                    }

                    ts.Complete();
                }

                MyMsgBox.Wait("Koniec update pracowników");
                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu pracowników", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// The nulling-only version of the employee step used by the two-argument Update. Within
        /// one transaction, it turns employee references equal to 0 into NULL in five tables, and
        /// leaves every other value alone.
        /// </summary>
        private static bool up1011103_PrzedXpo()
        {
            bool retVal = false;
            try
            {
                MyMsgBox.Wait("Update pracowników");
                using (TransactionScope ts = new TransactionScope())
                {
                    using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                    {
                        conn.Open();

                        SqlCommand sqlcmd = new SqlCommand();
                        sqlcmd.Connection = conn;
                        sqlcmd.CommandType = System.Data.CommandType.Text;

                        sqlcmd.CommandText = String.Format(@"                        

                        Update raporty
                        SET raporty.PracId = null
                        FROM [{0}].dbo.XpoRaporty raporty
                        WHERE raporty.PracId = 0

                        Update raporty
                        SET raporty.PracId = null
                        FROM [{0}].dbo.XpoRapOper raporty
                        WHERE raporty.PracId = 0

                        Update wydzialy
                        SET wydzialy.KodPracownika = null
                        FROM [{0}].dbo.xpoWydzialy wydzialy
                        WHERE wydzialy.KodPracownika = 0

                        Update wysylka
                        SET wysylka.KodPracownika = null
                        FROM [{0}].dbo.xpoWysylkaNagl wysylka
                        WHERE wysylka.KodPracownika = 0

                        Update zlecenia
                        SET zlecenia.KodPracownika = null
                        FROM [{0}].dbo.xpoZlecProd zlecenia
                        WHERE zlecenia.KodPracownika = 0      
                        ", Db.SqlBaza);
                        sqlcmd.ExecuteScalar();
                    }
                    ts.Complete();
                }
                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu pracowników", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Refreshes employees through Db.Mag.FillPracownicy and then, in one transaction, nulls
        /// employee references that are 0 or match no employee, by either warehouse id or OID. This
        /// variant does not remap ids to OIDs.
        /// </summary>
        private static bool up1011104()
        {

            bool retVal = false;
            try
            {
                MyMsgBox.Wait("Update pracowników");
                // FillPracownicy runs before the SQL, so references to employees it adds are kept
                // instead of being nulled.
                Db.Mag.FillPracownicy();

                using (TransactionScope ts = new TransactionScope())
                {
                    using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                    {
                        conn.Open();

                        SqlCommand sqlcmd = new SqlCommand();
                        sqlcmd.Connection = conn;
                        sqlcmd.CommandType = System.Data.CommandType.Text;

                        sqlcmd.CommandText = String.Format(@"
                        Update raporty
                        SET raporty.PracId = null
                        FROM [{0}].dbo.XpoRaporty raporty
                        WHERE raporty.PracId = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = raporty.PracId OR OID = raporty.PracId )

                        Update raporty
                        SET raporty.PracId = null
                        FROM [{0}].dbo.XpoRapOper raporty
                        WHERE raporty.PracId = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = raporty.PracId OR OID = raporty.PracId  )

                        Update wydzialy
                        SET wydzialy.KodPracownika = null
                        FROM [{0}].dbo.xpoWydzialy wydzialy
                        WHERE wydzialy.KodPracownika = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = wydzialy.KodPracownika OR OID = wydzialy.KodPracownika  )

                        Update wysylka
                        SET wysylka.KodPracownika = null
                        FROM [{0}].dbo.xpoWysylkaNagl wysylka
                        WHERE wysylka.KodPracownika = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = wysylka.KodPracownika OR OID = wysylka.KodPracownika )

                        Update zlecenia
                        SET zlecenia.KodPracownika = null
                        FROM [{0}].dbo.xpoZlecProd zlecenia
                        WHERE zlecenia.KodPracownika = 0 OR NOT EXISTS
                        ( SELECT * FROM [{0}].dbo.Pracownicy where IdWSystemieMagazynowym = zlecenia.KodPracownika OR OID = zlecenia.KodPracownika )
      
                        ", Db.SqlBaza);
                        sqlcmd.ExecuteScalar();
                    }
                    ts.Complete();
                }

                // The employee import runs only after the cleanup has committed, and its failure
                // still makes the step return false.
                PracownicySerwis ps = new PracownicySerwis(FabrykaSesjiXpo.PobierzNowaSesje());
                ps.ImportujPracownikowZSystemuMagazynowego();
                MyMsgBox.Wait("Koniec update pracowników");
                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu pracowników", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Marks every employee as active and saves each one through the default session. A failure
        /// part way leaves the earlier employees saved and returns false.
        /// </summary>
        private static bool up1011107()
        {
            bool retVal = false;
            try
            {
                XPCollection<Pracownik> coll = new XPCollection<Pracownik>();
                foreach (Pracownik item in coll)
                {
                    item.Aktywny = true;
                    item.Save();
                }

                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu pracowników", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Widens the configuration name NazwaKonfigu to nullable nvarchar(300).
        /// </summary>
        private static bool up1011109()
        {

            try
            {
                using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                {
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.Connection = conn;
                    sqlcmd.CommandType = System.Data.CommandType.Text;

                    sqlcmd.CommandText = String.Format(@"
                    ALTER TABLE [{0}].dbo.XpoKonfiguracja
                        ALTER COLUMN NazwaKonfigu nvarchar(300) null
                        
                    ", Db.SqlBaza);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                return true;

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu do wersji 109", ex.ToString(), 0);
            }
            return false;
        }
        /// <summary>
        /// Resaves every product through a cursor reading pages of 500. The progress text shows the
        /// product name and the running count, and any failure ends the step with false.
        /// </summary>
        private static bool up1011110()
        {
            bool retVal = false;
            try
            {
                XPCursor coll = new XPCursor(typeof(XpoTowary));
                coll.PageSize = 500;

                // update towarów i widoków
                MyMsgBox.Wait("Update towarow");

                int po = 0;
                foreach (XpoTowary item in coll)
                {
                    MyMsgBox.Wait("Update towaru : " + item.Nazwa + " - " + ++po + "/" + coll.Count);
                    item.Save();
                }
                MyMsgBox.Wait("Koniec updatu towarow");

                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu towarow", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Copies the operation, the setup and unit times and both pay rates from each report's
        /// linked order operation onto the report, and saves it through RaportySerwis.
        /// </summary>
        private static bool up1011111()
        {
            bool retVal = false;
            try
            {
                // Only reports that have a linked order operation are selected, so reading
                // ZlecenieOperacja's members below cannot meet a null link.
                XPCursor coll = new XPCursor(typeof(XpoRaporty), new NotOperator(new NullOperator("ZlecenieOperacja")));
                coll.PageSize = 500;

                // update raportów
                MyMsgBox.Wait("Update raportów");

                int po = 0;
                foreach (XpoRaporty item in coll)
                {
                    // Reads ZlecProd for the progress text; a linked report without a
                    // production order shows no number.
                    MyMsgBox.Wait("Update raportu : " + item.ZlecProd?.PelnyNumer);
                    // The copied values overwrite whatever the report held, so a report always
                    // ends up with its order operation's current rates.
                    item.Operacja = item.ZlecenieOperacja.Operacja;
                    item.Tpz = item.ZlecenieOperacja.Tpz;
                    item.Tj = item.ZlecenieOperacja.Tj;
                    item.StawkaAkord = item.ZlecenieOperacja.StawkaAkord;
                    item.StawkaGodz = item.ZlecenieOperacja.StawkaGodz;

                    RaportySerwis.ZapiszRaport(item);

                }
                MyMsgBox.Wait("Koniec updatu raportów");
                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu raportów", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Drops and rebuilds the product views through Db without touching product rows; a failure
        /// returns false.
        /// </summary>
        private static bool up1011114()
        {
            bool retVal = false;
            try
            {
                // update widoków
                MyMsgBox.Wait("Update widoków");
                Db.DeleteView(false);
                Db.Mag.UpdateTowary(false);
                MyMsgBox.Wait("Koniec update widoków");
                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu towarow", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Makes the time columns varchar(32) again and rewrites their contents. CzasPracy and the
        /// operation start and end times become a number of seconds, and CzasOd/CzasDo become full
        /// date-times on the report's date.
        /// </summary>
        private static bool up1011115()
        {

            try
            {
                using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                {
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.Connection = conn;
                    sqlcmd.CommandType = System.Data.CommandType.Text;

                    // DATEDIFF(SECOND, 0, value) counts seconds from the zero date. For example,
                    // '01:30:00' becomes 5400, which version 1011119 later turns into an int
                    // column. floor(cast([Data] as float)) strips the time from Data, and adding
                    // CzasOd gives, for example, that date at 08:00.
                    sqlcmd.CommandText = String.Format(@"
                    ALTER TABLE [{0}].dbo.xpoRaporty
                        ALTER COLUMN CzasPracy varchar(32) null
                        
                    ALTER TABLE [{0}].dbo.xpoRaporty
                        ALTER COLUMN CzasOd varchar(32) null

                    ALTER TABLE [{0}].dbo.xpoRaporty
                        ALTER COLUMN CzasDo varchar(32) null
                           
                    ALTER TABLE [{0}].dbo.XpoRapOper
                        ALTER COLUMN CzasStartu varchar(32) null             

                    ALTER TABLE [{0}].dbo.XpoRapOper
                        ALTER COLUMN CzasKonca varchar(32) null



                      update [{0}].dbo.XpoRaporty
                      set CzasPracy = DATEDIFF(SECOND, 0, CzasPracy),
                      CzasOd = cast(floor(cast([Data] as float)) as datetime) + cast(CzasOd as Datetime),
                      CzasDo = cast(floor(cast([Data] as float)) as datetime) + cast(CzasDo as Datetime)
                      
                      update [{0}].dbo.XpoRapOper
                      set CzasStartu = DATEDIFF(SECOND, 0, CzasStartu),
                      CzasKonca = DATEDIFF(SECOND, 0, CzasKonca)
                        
                    ", Db.SqlBaza);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                return true;

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu do wersji 109", ex.ToString(), 0);
            }
            return false;
        }
        /// <summary>
        /// Widens the unit columns of orders, order components and components to nullable
        /// varchar(20).
        /// </summary>
        private static bool up1011116()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                {
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.Connection = conn;
                    sqlcmd.CommandType = System.Data.CommandType.Text;

                    sqlcmd.CommandText = String.Format(@"                                             
                    ALTER TABLE [{0}].dbo.xpoZlecenia
                    ALTER COLUMN Jm varchar(20) null

                    ALTER TABLE [{0}].dbo.xpoZlecSkladniki
                    ALTER COLUMN Jednostka varchar(20) null


                    ALTER TABLE [{0}].dbo.xpoSkladniki
                    ALTER COLUMN Jednostka varchar(20) null  
                    ", Db.SqlBaza);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                return true;

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu do wersji 109", ex.ToString(), 0);
            }
            return false;
        }
        private static bool up1011117()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                {
                }

                return true;

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu do wersji 109", ex.ToString(), 0);
            }
            return false;
        }
        /// <summary>
        /// Converts the report start and end columns to nullable datetime. This relies on 1011115
        /// having already written full date-times into them.
        /// </summary>
        private static bool up1011118()
        {

            try
            {
                using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                {
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.Connection = conn;
                    sqlcmd.CommandType = System.Data.CommandType.Text;

                    sqlcmd.CommandText = String.Format(@"                        
                    ALTER TABLE [{0}].dbo.xpoRaporty
                        ALTER COLUMN CzasOd datetime null

                    ALTER TABLE [{0}].dbo.xpoRaporty
                        ALTER COLUMN CzasDo datetime null
                                                 
                    ", Db.SqlBaza);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                return true;

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu do wersji 118", ex.ToString(), 0);
            }
            return false;
        }
        /// <summary>
        /// Converts the report working time and the operation start and end columns to nullable
        /// int. This relies on 1011115 having stored whole second counts as text in them.
        /// </summary>
        private static bool up1011119()
        {

            try
            {
                using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                {
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.Connection = conn;
                    sqlcmd.CommandType = System.Data.CommandType.Text;

                    sqlcmd.CommandText = String.Format(@"                        
                         
                    alter table [{0}].dbo.XpoRaporty
                    alter column  CzasPracy int null

                    alter table [{0}].dbo.XpoRapOper
                    alter column  CzasStartu int null

                    alter table [{0}].dbo.XpoRapOper
                    alter column  CzasKonca int null
                        
                    ", Db.SqlBaza);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                return true;

            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu do wersji 118", ex.ToString(), 0);
            }
            return false;
        }
        private static bool up1011122()
        {
            bool retVal = true;

            return retVal;
        }
        /// <summary>
        /// Drops the TowarOperacja foreign key of XpoZleceniaOperacje. retVal starts true and the
        /// catch is empty, so a missing constraint or any other error still lets the upgrade
        /// continue.
        /// </summary>
        private static bool up1011123()
        {
            bool retVal = true;

            try
            {
                using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                {
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.Connection = conn;
                    sqlcmd.CommandType = System.Data.CommandType.Text;

                    sqlcmd.CommandText = String.Format(@"                        
                         
                  
ALTER TABLE [{0}].[dbo].[XpoZleceniaOperacje] DROP CONSTRAINT [FK_XpoZleceniaOperacje_TowarOperacja]  

                    ", Db.SqlBaza);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                retVal = true;

            }
            catch
            {
            }
            return retVal;
        }
        /// <summary>
        /// Copies product operations onto the operations of each product variant, and then sets the
        /// warehouse id of documents by their source code. A new session from FabrykaSesjiXpo
        /// supplies the collections.
        /// </summary>
        private static bool up1011125()
        {
            bool retVal = false;
            try
            {
                Session sesja = FabrykaSesjiXpo.PobierzNowaSesje();
                
                // update widoków
                MyMsgBox.Wait("Update widoków");

                XPCollection<Operacja.OperacjaWariantu> col_ow = new XPCollection<Operacja.OperacjaWariantu>(sesja);

                // The copy runs only while no variant operations exist at all. Once any exist, the
                // whole block, including the document update, is skipped, and the step still
                // returns true.
                if (col_ow.Count == 0)
                {

                    XPCursor coll = new XPCursor(sesja, typeof(XpoTowarOperacje));
                    coll.PageSize = 100;

                    int iMax = coll.Count;

                    MyMsgBox.Wait("Update operacji - START");

                    int poz = 0;
                    Dictionary<XpoWarianty, List<Operacja.OperacjaWariantu>> sesjeWariantow = new Dictionary<XpoWarianty, List<Operacja.OperacjaWariantu>>();
                    foreach (XpoTowarOperacje item in coll)
                    {
                        poz++;
                        MyMsgBox.Wait("Update operacji : " + poz + "/" + iMax);

                        if (item.Towar != null)
                        {
                            // Every variant of the product receives the operation, so a product
                            // with three variants yields up to three variant operations per
                            // product operation.
                            foreach (XpoWarianty war in item.Towar.Warianty)
                            {
                                bool params_exist = false;
                                if (!sesjeWariantow.ContainsKey(war))
                                {
                                    sesjeWariantow.Add(war, new List<Operacja.OperacjaWariantu>());
                                }

                                foreach (Operacja.OperacjaWariantu opw in war.Operacje)
                                {
                                    // An existing variant operation counts as the same when the
                                    // operation, the operation number and the order all match.
                                    // Then only its quantity is updated, and the search stops.
                                    if (opw.Operacja.Oid == item.Operacja.Oid && opw.NrOperacji == item.NrOperacji
                                        && opw.Kolejnosc == item.Kolejnosc)
                                    {
                                        params_exist = true;
                                        opw.Ilosc = item.Ilosc;
                                        opw.Save();
                                        break;
                                    }

                                }

                                if (!params_exist)
                                {
                                    // New variant operations are created in the session of the
                                    // product operation, then filled from it and linked to the
                                    // variant before both are saved.
                                    Operacja.OperacjaWariantu opw = OperacjeWariantuSerwis.UtworzNowaOperacje(item.Session);
                                    opw.InicjalizujDane(item);
                                    opw.Wariant = war;
                                    opw.Ilosc = item.Ilosc;

                                    war.Operacje.Add(opw);

                                    opw.Save();
                                    war.Save();

                                    sesjeWariantow[war].Add(opw);
                                }
                            }
                        }
                    }

                    MyMsgBox.Wait("Update operacji - Koniec");

                    MyMsgBox.Wait("Update operacji - Koniec");

                    // The production and cooperation warehouse ids come from Param and are written
                    // into the SQL text as numbers.
                    int MagProdId = Param.GetMagId(RodzajMagazynu.Produkcyjny);
                    int MagKoopId = Param.GetMagId(RodzajMagazynu.Kooperacyjny);

                    using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                    {
                        SqlCommand sqlcmd = new SqlCommand();
                        sqlcmd.Connection = conn;
                        sqlcmd.CommandType = System.Data.CommandType.Text;

                        // Documents with source code 4 get the production warehouse id and those
                        // with code 3 get the cooperation warehouse id; documents with other codes
                        // keep their warehouse.
                        sqlcmd.CommandText = String.Format(@"

                    USE [{0}]
                    
                    UPDATE xpoDokumenty SET
                        IdMagazynu = {1}
                    WHERE Zrodlo = 4

                    UPDATE xpoDokumenty SET
                        IdMagazynu = {2}
                    WHERE Zrodlo = 3", Db.SqlBaza, MagProdId, MagKoopId);

                        sqlcmd.Connection.Open();
                        sqlcmd.ExecuteScalar();
                        sqlcmd.Connection.Close();
                        sqlcmd.Dispose();
                    }
                }
                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu towarow", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Walks orders that have an order number, reading pages of 50 from a cursor, and gathers
        /// their distinct order numbers while driving a progress bar.
        /// </summary>
        private static bool up1011126()
        {
            bool retVal = false;
            try
            {
                // update dokumentów zamówień
                MyMsgBox.Wait("Update dokumentow zamowien");

                XPCursor coll = new XPCursor(typeof(XpoZlecenia), new NotOperator(new NullOperator("NumerZamowienia")));
                coll.PageSize = 50;
                System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
                int iMax = coll.Count;
                int poz = 1;
                // The progress bar is started with the range 0 to the order count and a step of 1,
                // advanced once per order, and closed by the parameterless ProgBar call.
                MyMsgBox.ProgBar("Update dokumentów dla zlecen", 0, iMax, 1);
                foreach (XpoZlecenia zlec in coll)
                {
                    MyMsgBox.ProgBar("Update dokumentów dla zleceń", poz++);

                    if (!sc.Contains(zlec.NumerZamowienia))
                    {
                        sc.Add(zlec.NumerZamowienia);
                    }
                }

                MyMsgBox.ProgBar();
                MyMsgBox.Wait("Koniec updatu dokumentow zamowien");
                retVal = true;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd updatu zamowien", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Drops and rebuilds the product views, the same work as version 1011114, reporting a
        /// failure as a view error.
        /// </summary>
        private static bool up1011128()
        {
            bool retVal = false;
            try
            {
                // update widoków
                MyMsgBox.Wait("Update widoków");
                Db.DeleteView(false);
                Db.Mag.UpdateTowary(false);
                MyMsgBox.Wait("Koniec update widoków");
                retVal = true;
            }
            catch (Exception ex)
            {
                retVal = false;
                MyMsgBox.Uwaga("Błąd updatu widokow", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Drops the TowarOperacja foreign key of XpoOperacjeHarmonogramu. Like 1011123, it keeps
        /// retVal true and swallows any error, so an absent constraint does not stop the upgrade.
        /// </summary>
        private static bool up1011131()
        {
            bool retVal = true;

            try
            {
                using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                {
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.Connection = conn;
                    sqlcmd.CommandType = System.Data.CommandType.Text;

                    sqlcmd.CommandText = String.Format(@"                        
                         
ALTER TABLE [{0}].[dbo].[XpoOperacjeHarmonogramu] 	DROP CONSTRAINT [FK_XpoOperacjeHarmonogramu_TowarOperacja]  

                    ", Db.SqlBaza);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                retVal = true;

            }
            catch
            {
            }
            return retVal;
        }
        /// <summary>
        /// Widens the component quantity columns of three tables to decimal(18,6), using the
        /// long-timeout connection and command.
        /// </summary>
        private static bool up1011132()
        {
            bool retVal = false;
            try
            {
                using (SqlConnection conn = new SqlConnection(PolaczenieZDuzymTimeoutem))
                {
                    // decimal(18,6) keeps six fractional digits and twelve integer digits, so a
                    // value such as 0.123456 is stored exactly.
                    string sqlHelper = String.Format(@"                        
                     
ALTER TABLE [{0}].[dbo].[SkladnikiOperacjiWariantow] ALTER COLUMN Ilosc decimal(18,6)
ALTER TABLE [{0}].[dbo].[SkladnikiOperacjiWariantow] ALTER COLUMN IloscWProcentach decimal(18,6) 

ALTER TABLE [{0}].[dbo].[SkladnikiOperacji] ALTER COLUMN Ilosc decimal(18,6) 
ALTER TABLE [{0}].[dbo].[SkladnikiOperacjiZlecen] ALTER COLUMN Ilosc decimal(18,6) 

                    ", Db.SqlBaza);
                    SqlCommand sqlcmd = UtworzDlugieZapytanie(conn, sqlHelper, System.Data.CommandType.Text);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                retVal = true;

            }
            catch (Exception ex)
            {
                retVal = false;
                MyMsgBox.Uwaga("Błąd usuwania powiązań", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Builds a command on the given connection with a 1200-second command timeout, instead of
        /// the 30-second default. The Connect Timeout added by PolaczenieZDuzymTimeoutem limits
        /// only how long opening the connection may take. The caller opens the connection and
        /// disposes the command.
        /// </summary>
        private static SqlCommand UtworzDlugieZapytanie(SqlConnection conn, string text, System.Data.CommandType typKomendy)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Connection = conn;
            sqlcmd.CommandType = typKomendy;
            sqlcmd.CommandTimeout = 1200;
            sqlcmd.CommandText = text;
            return sqlcmd;
        }
        /// <summary>
        /// Widens both order-number columns of xpoZlecenia to varchar(100) using the long-timeout
        /// connection and command.
        /// </summary>
        private static bool up1011133()
        {
            bool retVal = false;
            try
            {
                using (SqlConnection conn = new SqlConnection(PolaczenieZDuzymTimeoutem))
                {
                    string sqlHelper = String.Format(@"                        
                     
ALTER TABLE [{0}].[dbo].[xpoZlecenia] ALTER COLUMN NumerZamowieniaOryg varchar(100)
ALTER TABLE [{0}].[dbo].[xpoZlecenia] ALTER COLUMN NumerZamowienia varchar(100)

                    ", Db.SqlBaza);
                    SqlCommand sqlcmd = UtworzDlugieZapytanie(conn, sqlHelper, System.Data.CommandType.Text);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                retVal = true;

            }
            catch (Exception ex)
            {
                retVal = false;
                MyMsgBox.Uwaga("Błąd updatu długości pól zamówień", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Converts the long text columns of many tables to nvarchar(max), with a fallback script
        /// and finally the user's decision if that fails too.
        /// </summary>
        private static bool up1011134()
        {
            bool retVal = false;
            try
            {
                MyMsgBox.Wait("Zmiana długości pól do nvarchar(max) - takich jak Uwagi, Opis - na wszystkich tabelach");

                using (SqlConnection conn = new SqlConnection(PolaczenieZDuzymTimeoutem))
                {
                    string sqlHelper = String.Format(@"                        
                     
ALTER TABLE [{0}].[dbo].[OperacjeWarianty] ALTER COLUMN Opis nvarchar(max)
ALTER TABLE [{0}].[dbo].[OperacjeWarianty] ALTER COLUMN Uwagi nvarchar(max)

ALTER TABLE [{0}].[dbo].[Narzedzia] ALTER COLUMN Opis nvarchar(max)

ALTER TABLE [{0}].[dbo].[XpoOperacjeHarmonogramu] ALTER COLUMN OpisOperacji nvarchar(max)

ALTER TABLE [{0}].[dbo].[xpoGrCen] ALTER COLUMN Opis nvarchar(max)

ALTER TABLE [{0}].[dbo].[xpoOperacje] ALTER COLUMN Opis nvarchar(max)

ALTER TABLE [{0}].[dbo].[xpoMaszyny] ALTER COLUMN Opis nvarchar(max)

ALTER TABLE [{0}].[dbo].[XpoKonfiguracja] ALTER COLUMN Konfiguracja nvarchar(max)

ALTER TABLE [{0}].[dbo].[xpoSkladniki] ALTER COLUMN Opis nvarchar(max)
ALTER TABLE [{0}].[dbo].[xpoSkladniki] ALTER COLUMN Uwagi nvarchar(max)

ALTER TABLE [{0}].[dbo].[XpoTowarOperacje] ALTER COLUMN Opis nvarchar(max)
ALTER TABLE [{0}].[dbo].[XpoTowarOperacje] ALTER COLUMN Uwagi nvarchar(max)

ALTER TABLE [{0}].[dbo].[xpoZlecenia] ALTER COLUMN Opis nvarchar(max)
ALTER TABLE [{0}].[dbo].[xpoZlecenia] ALTER COLUMN Uwagi nvarchar(max)
ALTER TABLE [{0}].[dbo].[xpoZlecenia] ALTER COLUMN Uwagi1 nvarchar(max)

ALTER TABLE [{0}].[dbo].[XpoZleceniaOperacje] ALTER COLUMN Opis nvarchar(max)
ALTER TABLE [{0}].[dbo].[XpoZleceniaOperacje] ALTER COLUMN Uwagi nvarchar(max)

ALTER TABLE [{0}].[dbo].[xpoZlecSkladniki] ALTER COLUMN Opis nvarchar(max)
ALTER TABLE [{0}].[dbo].[xpoZlecSkladniki] ALTER COLUMN Uwagi nvarchar(max)

                    ", Db.SqlBaza);
                    SqlCommand sqlcmd = UtworzDlugieZapytanie(conn, sqlHelper, System.Data.CommandType.Text);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteScalar();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                retVal = true;

            }
            catch (Exception ex)
            {
                retVal = false;
                MyMsgBox.Uwaga("Błąd updatu długości pól zamówień", ex.ToString(), 0);
            }

            // If the nvarchar(max) batch failed, the same columns are converted to ntext instead.
            if (!retVal)
            {
                MyMsgBox.Mess("Próba odpalenia skryptu dla mssql-a 2000");
                try
                {
                    MyMsgBox.Wait("Zmiana długości pól do nvarchar(3000) MSSQL 2000 - takich jak Uwagi, Opis - na wszystkich tabelach");

                    // The fallback uses the normal connection string and the default command
                    // timeout, not the long-timeout helpers.
                    using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
                    {
                        SqlCommand sqlcmd = new SqlCommand();
                        sqlcmd.Connection = conn;
                        sqlcmd.CommandType = System.Data.CommandType.Text;

                        sqlcmd.CommandText = String.Format(@"                        
                     
ALTER TABLE [{0}].[dbo].[OperacjeWarianty] ALTER COLUMN Opis ntext
ALTER TABLE [{0}].[dbo].[OperacjeWarianty] ALTER COLUMN Uwagi ntext

ALTER TABLE [{0}].[dbo].[Narzedzia] ALTER COLUMN Opis ntext

ALTER TABLE [{0}].[dbo].[XpoOperacjeHarmonogramu] ALTER COLUMN OpisOperacji ntext

ALTER TABLE [{0}].[dbo].[xpoGrCen] ALTER COLUMN Opis ntext

ALTER TABLE [{0}].[dbo].[xpoOperacje] ALTER COLUMN Opis ntext

ALTER TABLE [{0}].[dbo].[xpoMaszyny] ALTER COLUMN Opis ntext

ALTER TABLE [{0}].[dbo].[XpoKonfiguracja] ALTER COLUMN Konfiguracja ntext

ALTER TABLE [{0}].[dbo].[xpoSkladniki] ALTER COLUMN Opis ntext
ALTER TABLE [{0}].[dbo].[xpoSkladniki] ALTER COLUMN Uwagi ntext

ALTER TABLE [{0}].[dbo].[XpoTowarOperacje] ALTER COLUMN Opis ntext
ALTER TABLE [{0}].[dbo].[XpoTowarOperacje] ALTER COLUMN Uwagi ntext

ALTER TABLE [{0}].[dbo].[xpoZlecenia] ALTER COLUMN Opis ntext
ALTER TABLE [{0}].[dbo].[xpoZlecenia] ALTER COLUMN Uwagi ntext
ALTER TABLE [{0}].[dbo].[xpoZlecenia] ALTER COLUMN Uwagi1 ntext

ALTER TABLE [{0}].[dbo].[XpoZleceniaOperacje] ALTER COLUMN Opis ntext
ALTER TABLE [{0}].[dbo].[XpoZleceniaOperacje] ALTER COLUMN Uwagi ntext

ALTER TABLE [{0}].[dbo].[xpoZlecSkladniki] ALTER COLUMN Opis ntext
ALTER TABLE [{0}].[dbo].[xpoZlecSkladniki] ALTER COLUMN Uwagi ntext

                    ", Db.SqlBaza);
                        sqlcmd.Connection.Open();
                        sqlcmd.ExecuteScalar();
                        sqlcmd.Connection.Close();
                        sqlcmd.Dispose();
                    }

                    retVal = true;

                }
                catch (Exception ex)
                {
                    retVal = false;
                    MyMsgBox.Uwaga("Błąd updatu długości pól zamówień", ex.ToString(), 0);
                }
            }
            // When both scripts failed, the prompt decides. If it returns true, the step counts as
            // done and the upgrade continues with the columns unchanged.
            if (!retVal)
            {
                if (MyMsgBox.NieTak("Niestety nie udalo sie zmienić długości pól tesktowych w bazie danych, czy mimo to chcesz kontynuować?"))
                    retVal = true;
            }
            return retVal;
        }
        /// <summary>
        /// Marks every configuration record as the default and copies its configuration name into
        /// NazwaObiektu. All records are saved in one call on a session the using block disposes.
        /// </summary>
        private static bool up1011136()
        {
            bool retVal = false;
            try
            {
                MyMsgBox.Wait("Modyfikacja konfiguracji");

                using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {

                    var konfigColl = new XPCollection<XpoKonfiguracja>(sesja);
                    foreach (var item in konfigColl)
                    {
                        item.DomyslnyKonfig = true;
                        item.NazwaObiektu = item.NazwaKonfigu;
                    }
                    // Saving the whole collection at once persists every modified record in one
                    // Save call.
                    sesja.Save(konfigColl);
                }

                retVal = true;

            }
            catch (Exception ex)
            {
                retVal = false;
                MyMsgBox.Uwaga("Błąd updatu konfiguracji", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Widens three XpoKonfiguracja name columns to nullable nvarchar(300). The unique index on
        /// NazwaKonfigu is dropped first, because SQL Server does not alter a column that an index
        /// depends on, and is recreated afterwards.
        /// </summary>
        private static bool up1011137()
        {
            bool retVal = false;
            try
            {
                MyMsgBox.Wait("Zmiana długości pól do nvarchar(max) - takich jak Uwagi, Opis - na wszystkich tabelach");

                using (SqlConnection conn = new SqlConnection(PolaczenieZDuzymTimeoutem))
                {
                    // The recreated index is unique. If two rows share a configuration name,
                    // CREATE fails, the step returns false, and the index stays missing.
                    string sqlHelper = String.Format(@"   
USE [{0}]
             
IF  EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[XpoKonfiguracja]') AND name = N'iNazwaKonfigu_XpoKonfiguracja')
DROP INDEX [iNazwaKonfigu_XpoKonfiguracja] ON [dbo].[XpoKonfiguracja] WITH ( ONLINE = OFF );                        

ALTER TABLE [{0}].[dbo].XPoKonfiguracja ALTER COLUMN NazwaKonfigu nvarchar(300) null;
ALTER TABLE [{0}].[dbo].XPoKonfiguracja ALTER COLUMN NazwaObiektu nvarchar(300) null;
ALTER TABLE [{0}].[dbo].XPoKonfiguracja ALTER COLUMN WariantKonfigu nvarchar(300) null;

/****** Object:  Index [iNazwaKonfigu_XpoKonfiguracja]    Script Date: 09/07/2012 08:07:07 ******/
CREATE UNIQUE NONCLUSTERED INDEX [iNazwaKonfigu_XpoKonfiguracja] ON [{0}].[dbo].[XpoKonfiguracja] 
(
	[NazwaKonfigu] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY];

                    ", Db.SqlBaza);
                    SqlCommand sqlcmd = UtworzDlugieZapytanie(conn, sqlHelper, System.Data.CommandType.Text);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteNonQuery();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                retVal = true;

            }
            catch (Exception ex)
            {
                retVal = false;
                MyMsgBox.Uwaga("Błąd updatu długości pól zamówień", ex.ToString(), 0);
            }
            return retVal;
        }
        /// <summary>
        /// Loads the positions of every document through a task object, shown in a progress dialog,
        /// and returns true only when the dialog closes with OK.
        /// </summary>
        private static bool up1011137_xpo()
        {
            bool retVal = false;

            try
            {
                MyMsgBox.Wait();

                using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    XPCursor czytnik = new XPCursor(sesja, typeof(XpoDokumenty));


                    WczytaniePozycjiDokumentowZadanie wpz = new WczytaniePozycjiDokumentowZadanie(czytnik);
                    // The dialog receives the task and a range from 0 to the number of documents
                    // in the cursor, with a step of 1.
                    AppTools.UI.RaportowaniePostepuPracView raport = new AppTools.UI.RaportowaniePostepuPracView(wpz, 0, czytnik.Count, 1);
                    raport.Text = "Wczytywanie pozycji dokumentów";
                    if (raport.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        retVal = true;

                    // Errors collected by the task are shown whatever the dialog result, so a
                    // successful run can still report problems with single documents.
                    if (wpz.ListaBledow.Length > 0)
                        MyMsgBox.Uwaga("Lista błędów któr wystąpiły podczas updatu", wpz.ListaBledow.ToString(), 0);
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                MyMsgBox.Uwaga("Błąd wczytywania dokumentów", ex.ToString(), 0);
            }
            MyMsgBox.Wait();

            return retVal;
        }
        /// <summary>
        /// Fills defaults and units, rebuilds the product views through Db, and then drops and
        /// recreates xpoTowView as a table with a primary key on TowId and three indexes.
        /// </summary>
        private static bool up1011138_SQL()
        {
            bool retVal = false;
            try
            {
                MyMsgBox.Wait("Updaty na bazie - aktywne warianty, poprawki w raportach, skladnikach i towarach");

                using (SqlConnection conn = new SqlConnection(PolaczenieZDuzymTimeoutem))
                {
                    // NULL flags on variants and reports become 1. Empty or NULL units of order
                    // components, components and products are taken from xpoTowView through
                    // LocalId. Products without a view link get TowarWidok = TowId, but only for
                    // TowId below 1000000 that appears in xpoTowView.
                    string sqlHelper = String.Format(@"   
USE [{0}]

update [{0}].[dbo].xpoWarianty
set AktywnyWariant = 1
where AktywnyWariant is null;

update [{0}].[dbo].XpoRaporty
set CzyPoprawnyRaport = 1
where CzyPoprawnyRaport is null;

update [{0}].[dbo].XpoRaporty
set MnoznikKosztuRaportu = 1
where MnoznikKosztuRaportu is null;             

ALTER TABLE [{0}].[dbo].xpoWarianty ALTER COLUMN Nazwa nvarchar(200) null;

update [{0}].[dbo].xpoZlecSkladniki 
set Jednostka = towView.Jednostka
from [{0}].[dbo].xpoZlecSkladniki inner join [{0}].[dbo].xpoTowView towView on towView.LocalId = dbo.xpoZlecSkladniki.towar
where [{0}].[dbo].xpoZlecSkladniki.Jednostka = '' or [{0}].[dbo].xpoZlecSkladniki.Jednostka is null ;


update [{0}].[dbo].xpoSkladniki 
set Jednostka = towView.Jednostka
from [{0}].[dbo].xpoSkladniki inner join [{0}].[dbo].xpoTowView towView on towView.LocalId = [{0}].[dbo].xpoSkladniki.Skladnik
where [{0}].[dbo].xpoSkladniki.Jednostka = '' or [{0}].[dbo].xpoSkladniki.Jednostka is null ;

update [{0}].[dbo].xpoTowary 
set Jednostka = towView.Jednostka
from [{0}].[dbo].xpoTowary inner join [{0}].[dbo].xpoTowView towView on towView.LocalId = [{0}].[dbo].xpoTowary.OID
where [{0}].[dbo].xpoTowary.Jednostka = '' or [{0}].[dbo].xpoTowary.Jednostka is null ;


update [{0}].dbo.xpoTowary 
set TowarWidok = TowId
where TowarWidok is null and TowId is not null and TowId < 1000000 and TowId in ( Select TowId from [{0}].dbo.xpoTowView );

                    ", Db.SqlBaza);
                    SqlCommand sqlcmd = UtworzDlugieZapytanie(conn, sqlHelper, System.Data.CommandType.Text);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteNonQuery();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                // update widoków
                MyMsgBox.Wait("Update widoków");
                // The views are rebuilt between the two batches, after the first batch has read
                // xpoTowView.
                Db.DeleteView(false);
                Db.Mag.UpdateTowary(false);
                MyMsgBox.Wait("Koniec update widoków");

                using (SqlConnection conn = new SqlConnection(PolaczenieZDuzymTimeoutem))
                {
                    // xpoTowView is dropped together with its Wydzial foreign key and created
                    // again with no rows. The unit and TowarWidok fills must therefore stay in the
                    // first batch, which reads its old contents.
                    string sqlHelper = String.Format(@"   
USE [{0}]

IF  EXISTS (SELECT * FROM sys.foreign_keys WHERE object_id = OBJECT_ID(N'[dbo].[FK_xpoTowView_Wydzial]') AND parent_object_id = OBJECT_ID(N'[dbo].[xpoTowView]'))
ALTER TABLE [dbo].[xpoTowView] DROP CONSTRAINT [FK_xpoTowView_Wydzial]

IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[xpoTowView]') AND type in (N'U'))
DROP TABLE [dbo].[xpoTowView]

CREATE TABLE [dbo].[xpoTowView](
	[TowId] [int] NOT NULL,
	[LocalId] [int] NULL,
	[TypSkladnika] [nvarchar](100) NULL,
	[Tpz] [money] NULL,
	[Tj] [money] NULL,
	[TransportNarzut] [money] NULL,
	[WielkoscPartii] [money] NULL,
	[Tkw] [money] NULL,
	[TypStawki] [int] NULL,
	[Stawka] [money] NULL,
	[ProcentBraków] [money] NULL,
	[Precyzja] [int] NULL,
	[NarzutMat] [money] NULL,
	[NarzutRob] [money] NULL,
	[Kod] [nvarchar](100) NULL,
	[Nazwa] [nvarchar](200) NULL,
	[Opis] [nvarchar](1000) NULL,
	[Grupa] [nvarchar](100) NULL,
	[Jednostka] [nvarchar](100) NULL,
	[OstatniaCenaZakupu] [money] NULL,
	[Wydzial] [int] NULL,
	[CenaEwidencyja] [money] NULL,
	[Cecha1] [nvarchar](max) NULL,
	[Cecha2] [nvarchar](max) NULL,
	[Cecha3] [nvarchar](max) NULL,
	[Cecha4] [nvarchar](max) NULL,
	[Cecha5] [nvarchar](max) NULL,
	[Cecha6] [nvarchar](max) NULL,
	[Cecha7] [nvarchar](max) NULL,
	[Cecha8] [nvarchar](max) NULL,
	[Cecha9] [nvarchar](max) NULL,
	[Cecha10] [nvarchar](max) NULL,
	[Cecha11] [nvarchar](max) NULL,
	[Cecha12] [nvarchar](max) NULL,
	[Cecha13] [nvarchar](max) NULL,
	[Cecha14] [nvarchar](max) NULL,
	[Cecha15] [nvarchar](max) NULL,
	[Rodzaj] [int] NULL,
	[NrRysunku] [varchar](40) NULL,
	[Notatki] [nvarchar](1000) NULL,
	[StanMin] [money] NULL,
	[Usuniety] [bit] NULL,
 CONSTRAINT [PK_xpoTowView] PRIMARY KEY CLUSTERED 
(
	[TowId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]

IF  EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[xpoTowView]') AND name = N'iKod_xpoTowView')
DROP INDEX [iKod_xpoTowView] ON [dbo].[xpoTowView] WITH ( ONLINE = OFF )

IF  EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[xpoTowView]') AND name = N'iLocalId_xpoTowView')
DROP INDEX [iLocalId_xpoTowView] ON [dbo].[xpoTowView] WITH ( ONLINE = OFF )

IF  EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[xpoTowView]') AND name = N'iNazwa_xpoTowView')
DROP INDEX [iNazwa_xpoTowView] ON [dbo].[xpoTowView] WITH ( ONLINE = OFF )

CREATE NONCLUSTERED INDEX [iKod_xpoTowView] ON [dbo].[xpoTowView] 
(
	[Kod] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]


CREATE NONCLUSTERED INDEX [iLocalId_xpoTowView] ON [dbo].[xpoTowView] 
(
	[LocalId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]

CREATE NONCLUSTERED INDEX [iNazwa_xpoTowView] ON [dbo].[xpoTowView] 
(
	[Nazwa] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]

                    ", Db.SqlBaza);
                    SqlCommand sqlcmd = UtworzDlugieZapytanie(conn, sqlHelper, System.Data.CommandType.Text);
                    sqlcmd.Connection.Open();
                    sqlcmd.ExecuteNonQuery();
                    sqlcmd.Connection.Close();
                    sqlcmd.Dispose();
                }

                retVal = true;
            }
            catch (Exception ex)
            {
                retVal = false;
                MyMsgBox.Uwaga("Błąd updatu towarów", ex.ToString(), 0);
            }
            return retVal;
        }
        
        #endregion

        /// <summary>
        /// Stores the text of a file as a general configuration under argObiekt. It does this only
        /// when no configuration with that name exists yet and the file exists, so existing records
        /// are never overwritten and missing files are ignored.
        /// </summary>
        private static void wczytajKonfig(Session sesja, string argFile, string argObiekt)
        {
            string retVal = null;

            // The stored configuration is looked up first, so an existing record is used without
            // ever opening the file.
            if (XpoKonfiguracja.znajdzKonfig(sesja, argObiekt) == null && File.Exists(argFile))
            {
                using (StreamReader sr = File.OpenText(argFile))
                {
                    retVal = sr.ReadToEnd();
                }
                XpoKonfiguracja.zapiszKonfigOgolny(sesja, argObiekt, retVal);
            }
        }
    }
}
