/*
 * Logs into a Navireo warehouse session through the InsERT.Navireo COM object and turns that
 * session into the application's IMagazyn implementation. ZalogujDoMagazynu logs in from
 * parameters and ZalogujDoMagazynuInteraktywnie logs in through database and login dialogs. Both
 * open the shared nav session, keep the SQL credentials in private fields and fill a Magazyn
 * through InicjalizujMagazyn. UtworzKonkretnyMagazyn then wraps nav and those credentials in a
 * NavireoMagazyn, so it must run after one of them. UtworzMagazyn instead logs in on its own local
 * session and returns the wrapper directly, after the reported version string is parsed by
 * WersjaMagazynu and compared with the fixed ceiling in WersjaMax unless PominSprawdzanieWersji is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Alrizo.Types;
using AppTools;
using System.Configuration;
using Alrizo.DbMagazyn;
using Alrizo.Navireo.DbMagazyn.UI;
using Alrizo.Navireo.DbMagazyn.Exceptions;
using System.Windows.Forms;

namespace Alrizo.Navireo.DbMagazyn
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// Holds one logged-in session in nav at a time; both ZalogujDoMagazynu methods first end the
    /// previous one through LogOut(true), so callers sharing one instance replace each other's
    /// session.
    /// </summary>
    public class MagazynLoader : IMagazynLoader
    {
        private Alrizo.Tools.Logowanie.Logger logger = new Alrizo.Tools.Logowanie.Logger("MagazynLoader");
        /// <summary>
        /// When true, checkVer returns true without reading the version, and UtworzMagazyn skips
        /// its call to checkVer altogether.
        /// </summary>
        private bool _pominSprawdzanieWersji = false;

        public bool PominSprawdzanieWersji
        {
            get { return _pominSprawdzanieWersji; }
            set { _pominSprawdzanieWersji = value; }
        }

        /// <summary>
        /// Public so a caller can reach the live session; LogOut clears both fields, and nav is
        /// what UtworzKonkretnyMagazyn, setSzef and the parameterless checkVer read.
        /// </summary>
        public InsERT.GT gt;
        public InsERT.Navireo nav;

        /// <summary>
        /// Normal logout: waits in czekaj until the session no longer reports itself busy, then
        /// calls Zakoncz.
        /// </summary>
        public void LogOut()
        {
            LogOut(false);
        }

        /// <summary>
        /// forceLogout skips the busy wait; the login methods pass true so the previous session is
        /// ended at once before a new InsERT.Navireo object is created.
        /// </summary>
        private void LogOut(bool forceLogout)
        {
            if (nav != null)
            {
                if (forceLogout == false)
                {
                    czekaj();
                }
                nav.Zakoncz();
                nav = null;
            }
            if (gt != null)
            {
                gt = null;
            }
        }

        #region Właściwości wykorzystywane w metodzie logowania
        
        /// <summary>
        /// Written by both ZalogujDoMagazynu methods and read by UtworzKonkretnyMagazyn and the
        /// interactive Zaloguj calls; before any login has run they are null or false.
        /// </summary>
        private string _sqlSerwerName;
        private string _polaczenieSqlDoMozarta;
        private string _sqlUser;
        private string _sqlPass;
        private bool _argTrust;
        private string _nazwaMagazynu;
        #endregion
        /// <summary>
        /// Tworzy obiekt modułu magazynowego dla podłączenia z WMS - wymaga wcześniejszego zalogowania (utworzenia nav i innych obiektów) przez met. ZalogujDoMagazynu
        /// </summary>
        public IMagazyn UtworzKonkretnyMagazyn(Magazyn magazyn)
        {
            // Passes the field nav and the stored SQL settings; if no login has run yet, these are
            // null and the wrapper is built with them as they are.
            return utworzKonkretnyMagazyn(magazyn, nav, _sqlUser, _sqlPass, _argTrust, _sqlSerwerName);

        }

        /// <summary>
        /// Nawiązuje połączenie z Navireo bez użycia GUI - zamiast tego używa przekazanych parametrów ( login i hasło użytkownika - można podać ewentualnie id operatora )
        /// </summary>
        /// <param name="user">Operator (login, nazwa lub numer ID)</param>
        public bool ZalogujDoMagazynu(Magazyn magazyn, string nazwaMagazynu, string nazwaBazyMozarta, string polaczenieSqlDoMozarta,
                            string user, string password, string sqlUser, string sqlPass, bool argTrust, string sqlSerwerName)
        {
            // Zapisanie parametrów połączenia do właściwości dla użycia ponownego w metodzie UtworzKonkretnyMagazyn lub do metody UtworzMagazyn
            _nazwaMagazynu = nazwaMagazynu;
            _argTrust = argTrust;
            _sqlPass = sqlPass;
            _sqlUser = sqlUser;
            _polaczenieSqlDoMozarta = polaczenieSqlDoMozarta;
            _sqlSerwerName = sqlSerwerName;

            // operTmp and dbTmp carry the operator name and database name from a successful login
            // into InicjalizujMagazyn; the failure paths clear them.
            string operTmp = string.Empty;
            string dbTmp = string.Empty;
            bool ok = false;

            // Ends any earlier session without waiting for it to become idle.
            LogOut(true);

            // The body runs at most once: each path either sets ok, breaks with ok false, or
            // rethrows from the outer catch.
            do
            {
                LogOut(true);
                try
                {
                    nav = new InsERT.Navireo();

                    var tmpDS = new Alrizo.Types.DatasetMagazyn();
                    // The operator list is read over the direct SQL connection only so that an
                    // operator name can be translated into its ID.
                    NavireoMagazyn.FillOperators(polaczenieSqlDoMozarta, nazwaMagazynu, tmpDS);

                    logger.Info(string.Format("Logowanie uzytkownikem {0}", user));
                    int idOperTmp;
                    // jeżeli operator nie jest liczbą podaną przez uzytkownika - szukaj w zwróconym dataset operatorów
                    if (!int.TryParse(user, out idOperTmp))
                    {
                        // Example: user "magazyn1" matching an operator whose ID is 12 becomes
                        // "12"; the comparison is exact, a name that matches nothing goes to
                        // Zaloguj unchanged, and an all-digit user skips the lookup.
                        var tmpList = tmpDS.Operatorzy.ToList();

                        var znalezionyOperator = tmpList.FirstOrDefault(op => op.Nazwa == user);
                        if (znalezionyOperator != null)
                        {
                            user = znalezionyOperator.ID.ToString();
                        }
                        logger.Info(string.Format("Logowanie uzytkownikem {0}", user));
                    }

                    // argTrust chooses Windows authentication for both the SQL server login and
                    // the operator login; otherwise SQL authentication is used with
                    // sqlUser/sqlPass and user/password.
                    nav.Zaloguj(_sqlSerwerName, argTrust ? InsERT.AutentykacjaEnum.autWindows : InsERT.AutentykacjaEnum.autSQL, sqlUser, sqlPass,
                                nazwaMagazynu, "", "",
                                argTrust ? InsERT.AutentykacjaEnum.autWindows : InsERT.AutentykacjaEnum.autSQL, user, password);

                    // An empty PodmiotNazwa after Zaloguj counts as a failed login: the loop ends
                    // with ok false and the method returns false without filling magazyn.
                    if (nav.PodmiotNazwa == null || nav.PodmiotNazwa == "")
                    {
                        ok = false;
                        dbTmp = string.Empty;
                        operTmp = string.Empty;
                        break;
                    }

                    try
                    {
                        // Hides the module window; if this fails, the error is logged, rethrown,
                        // logged again by the outer catch and passed to the caller.
                        nav.Okno.Widoczne = false;
                    }
                    catch (Exception e)
                    {
                        logger.Error(e.ToString());
                        dbTmp = string.Empty;
                        operTmp = string.Empty;
                        throw;
                    }


                    logger.Trace(string.Format("Zalogowane do podmiotu : {0} na operatora : {1} zajeta : {2}", nav.PodmiotNazwa, nav.OperatorNazwa, nav.Zajeta));
                    // TrimEnd removes trailing padding from the operator name before it is stored
                    // in magazyn.Operator.
                    operTmp = nav.OperatorNazwa.TrimEnd();
                    dbTmp = nazwaMagazynu;

                    setSzef();
                    ok = true;
                }
                catch (Exception ex)
                {
                    logger.Error(ex.ToString());
                    ok = false;
                    throw;
                }
            } while (!ok);

            // Only a successful login fills magazyn; in this method dbTmp is simply the requested
            // database name.
            if (ok)
            {
                InicjalizujMagazyn(magazyn, nazwaMagazynu, dbTmp, operTmp, nazwaBazyMozarta, polaczenieSqlDoMozarta);
            }

            return ok;

        }

        /// <summary>
        /// Nawiązuje połączenie z modułem magazynowym Navireo. Wymaga podania loginu i hasła do Nexo.
        /// </summary>
        public IMagazyn UtworzMagazyn(Magazyn magazyn, string nazwaMagazynu, string nazwaBazyMozarta,
                                      string polaczenieSqlDoMozarta, string magazynOperatorNazwa, string magazynOperatorHaslo,
                                      string sqlUser, string sqlPass, bool argTrust, string sqlSerwerName)
        {
            IMagazyn mag = null;
            string operTmp = string.Empty;
            string dbTmp = string.Empty;
            bool ok = false;
            bool databaseOk = string.IsNullOrEmpty(nazwaMagazynu);

            // Uses its own local session instead of the nav field, so a session already held by
            // this loader is left untouched and the new one belongs to the returned
            // NavireoMagazyn; the SQL settings are not stored in the private fields either.
            InsERT.Navireo nav2 = null;
            
            // Unlike ZalogujDoMagazynu, this loop can repeat, because a failure to hide the window
            // restarts it with a fresh nav2.
            do
            {
                try
                {
                    
                    nav2 = new InsERT.Navireo();


                    var tmpDS = new Alrizo.Types.DatasetMagazyn();
                    NavireoMagazyn.FillOperators(polaczenieSqlDoMozarta, nazwaMagazynu, tmpDS);

                    string user = magazynOperatorNazwa;
                    logger.Info(string.Format("Logowanie uzytkownikem {0}", user));
                    int idOperTmp;
                    // jeżeli operator nie jest liczbą podaną przez uzytkownika - szukaj w zwróconym dataset operatorów
                    if (!int.TryParse(user, out idOperTmp))
                    {
                        // Same name-to-ID translation as in ZalogujDoMagazynu, applied to
                        // magazynOperatorNazwa.
                        var tmpList = tmpDS.Operatorzy.ToList();

                        var znalezionyOperator = tmpList.FirstOrDefault(op => op.Nazwa == user);
                        if (znalezionyOperator != null)
                        {
                            user = znalezionyOperator.ID.ToString();
                        }
                        logger.Info(string.Format("Logowanie uzytkownikem {0}", user));
                    }

                    nav2.Zaloguj(sqlSerwerName, argTrust ? InsERT.AutentykacjaEnum.autWindows : InsERT.AutentykacjaEnum.autSQL, sqlUser, sqlPass,
                                nazwaMagazynu, "", "",
                                argTrust ? InsERT.AutentykacjaEnum.autWindows : InsERT.AutentykacjaEnum.autSQL, user, magazynOperatorHaslo);

                    // An empty PodmiotNazwa breaks out with ok false, which leads to the generic
                    // "Nie udało się zalogować" exception after the loop.
                    if (nav2.PodmiotNazwa == null || nav2.PodmiotNazwa == "")
                    {
                        ok = false;
                        dbTmp = string.Empty;
                        operTmp = string.Empty;

                        break;
                    }

                    
                    try
                    {
                        // A failure here runs continue; the while condition !ok is still true, so
                        // a new nav2 is created and the whole login is tried again.
                        nav2.Okno.Widoczne = false;
                    }
                    catch (Exception e)
                    {
                        dbTmp = string.Empty;
                        operTmp = string.Empty;
                        continue;
                    }

                    // A version newer than WersjaMax shows up here as
                    // AlrizoNavireoNiewspieranaWersjaException, which the general catch below logs
                    // and rethrows.
                    if (!PominSprawdzanieWersji && checkVer(nav2) == false)
                    {
                        ok = false;
                        dbTmp = string.Empty;
                        operTmp = string.Empty;
                        break;
                    }

                    // The operator and database names are taken from the session's Baza object, so
                    // they are the ones Navireo actually opened; nazwaMagazynu is overwritten with
                    // the same value.
                    operTmp = nav2.Baza.Operator.TrimEnd();
                    nazwaMagazynu = nav2.Baza.Nazwa;
                    dbTmp = nav2.Baza.Nazwa;

                    ok = true;
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // Two specific COM error codes become
                    // PrzekroczonyLimitLinencjiDlaMagazynuException, with the original as inner
                    // exception; any other COMException is rethrown unchanged and is not logged
                    // here.
                    if(ex.ErrorCode == -2147216706)
                        throw new Alrizo.Baza.Wyjatki.PrzekroczonyLimitLinencjiDlaMagazynuException(ex.Message, ex);

                    if (ex.ErrorCode == -2147216910)
                        throw new Alrizo.Baza.Wyjatki.PrzekroczonyLimitLinencjiDlaMagazynuException(ex.Message, ex);
                    throw;
                }
                catch (Exception ex)
                {
                    // Any non-COM failure, including the version exception, is logged and
                    // rethrown.
                    logger.Error(ex.ToString());
                    ok = false;
                    databaseOk = true;
                    throw;
                }
            } while (!ok);

            if (ok)
            {
                // The wrapper gets nav2 and the SQL settings passed to this call, not the ones
                // stored by an earlier ZalogujDoMagazynu.
                mag = utworzKonkretnyMagazyn(magazyn, nav2, sqlUser, sqlPass, argTrust, sqlSerwerName);
            }
            else
            {
                // Reached only after a break with ok false.
                throw new Exception("Nie udało się zalogować do systemu!");
            }


            return mag;
        }

        /// <summary>
        /// Nawiązuje połączenie do magazynu używając GUI modułu
        /// </summary>
        public bool ZalogujDoMagazynuInteraktywnie(Magazyn magazyn, string nazwaMagazynu, string nazwaBazyMozarta, string polaczenieSqlDoMozarta,
                            string sqlUser, string sqlPass, bool argTrust, string sqlSerwerName)
        {
            // Zapisanie parametrów połączenia do właściwości dla użycia ponownego w metodzie UtworzKonkretnyMagazyn lub do metody UtworzMagazyn
            _nazwaMagazynu = nazwaMagazynu;
            _argTrust = argTrust;
            _sqlPass = sqlPass;
            _sqlUser = sqlUser;
            _polaczenieSqlDoMozarta = polaczenieSqlDoMozarta;
            _sqlSerwerName = sqlSerwerName;

            string operTmp = string.Empty;
            string dbTmp = string.Empty;
            bool ok = false;
            // dostepDoBazy records that an Uruchom or Zaloguj call has completed; it decides
            // whether the general catch reports an error and sends the user back to database
            // selection.
            bool dostepDoBazy = false;
            // An empty nazwaMagazynu makes the first pass start with the database selection
            // dialog; later passes set databaseOk again when the user asks to change the database
            // or a database error is reported.
            bool databaseOk = string.IsNullOrEmpty(nazwaMagazynu);
            LogOut(true);

            do
            {
                // Each pass ends the previous attempt's session before a new one is created.
                LogOut(true);
                if (databaseOk)
                {
                    MyMsgBox.Wait("Proszę czekać... wyszukuję bazy");
                    string dbName = "";
                    // The batch walks every non-system database on the server and counts the
                    // extended property 'inspdmQuattro' in each. It appends the name of each
                    // database that has the property, followed by Char(13). TRY/CATCH swallows
                    // errors inside a single database so the scan continues, and the result is one
                    // string that is empty when nothing matches.
                    var sql = @"
							DECLARE @name varchar(200), @cmd nvarchar(1000), @ok int, @p2 int, @res nvarchar(1024)

							SET @res = ''
							USE master

							DECLARE cur CURSOR FOR 
							SELECT name
								FROM sysdatabases
							 WHERE name NOT IN ('master','model','msdb','tempdb')
							FOR READ ONLY

							OPEN cur
							FETCH NEXT FROM cur INTO @name
							WHILE @@FETCH_STATUS = 0
							BEGIN
								
                                BEGIN TRY

								    SET @ok = 0
								    SET @cmd = N'USE ['+@name+'];SELECT @p1=Count(*) FROM ::fn_listextendedproperty(''inspdmQuattro'', default, default, default, default, default, default)'

								    EXEC sp_executesql @cmd, N'@p1 int OUTPUT', @p1=@ok OUTPUT
								    IF @ok > 0
									    SET @res = @res + @name +Char(13)
                                
                                END TRY
		                        BEGIN CATCH
                                END CATCH;

								FETCH NEXT FROM cur INTO @name
							END
							USE master
							CLOSE cur
							DEALLOCATE cur

							--SET @res = Left(@res, Len(@res)-1)

							SELECT @res
							";



                        var cmd = new SqlCommand(sql);

                        using (var connection = new SqlConnection(polaczenieSqlDoMozarta))
                        {
                            cmd.Connection = connection;
                            connection.Open();

                            // A DBNull result leaves dbName empty, and the dialog is then opened
                            // with an empty list string.
                            var nazwaBazy = cmd.ExecuteScalar();
                            if (nazwaBazy != DBNull.Value)
                            {
                                dbName = nazwaBazy.ToString();
                            }

                            connection.Close();
                            connection.Dispose();
                        }

                        // The dialog receives the carriage-return separated list; Cancel ends the
                        // whole method with false, and otherwise its NameDb becomes the database
                        // used for login.
                        var frmWybdb = new Alrizo.DbMagazyn.FrmWybDb(dbName);
                        if (frmWybdb.ShowDialog() == DialogResult.Cancel)
                        {
                            nazwaMagazynu = "";
                            ok = false;
                            break;
                        }

                        nazwaMagazynu = frmWybdb.NameDb;
                        frmWybdb.Dispose();
                        frmWybdb = null;

                        MyMsgBox.Wait("Proszę czekać... Łączę się z systemem Nexo");

                }
                try
                {
                    MyMsgBox.Wait();

                    nav = new InsERT.Navireo();
                    // Two appSettings choose the login path. A non-empty navireoIQAFile makes
                    // Uruchom start the session from that file. Otherwise, a missing or "true"
                    // navireoLogowanieFormularzem shows LoginFormView, and "false" logs in with
                    // Windows operator authentication and null credentials.
                    string iqaFilePath = ConfigurationManager.AppSettings["navireoIQAFile"];
                    string loginWewnatrzFormularza = ConfigurationManager.AppSettings["navireoLogowanieFormularzem"];
                    // Up to three attempts per pass of the outer loop; the counter is created
                    // again on each pass.
                    int licznikMozliwychBadz = 3;
                    while (licznikMozliwychBadz > 0 && !dostepDoBazy)
                    {
                        try
                        {
                            
                            if (!String.IsNullOrEmpty(iqaFilePath))
                            {
                                nav.Uruchom(iqaFilePath);
                            }
                            else
                            {
                                // A value that bool.Parse cannot read throws inside this try and
                                // counts as a failed attempt.
                                if (String.IsNullOrEmpty(loginWewnatrzFormularza) || bool.Parse(loginWewnatrzFormularza))
                                {
                                    var tmpDS = new Alrizo.Types.DatasetMagazyn();
                                    NavireoMagazyn.FillOperators(polaczenieSqlDoMozarta, nazwaMagazynu, tmpDS);

                                    // The dialog gets the operator list read over SQL and returns
                                    // the chosen operator's ID and password, which Zaloguj uses
                                    // with SQL operator authentication whatever argTrust is.
                                    var loginForm = new LoginFormView(tmpDS.Operatorzy.ToList());
                                    if (loginForm.ShowDialog() == DialogResult.OK)
                                    {
                                        // Only the password length is logged, never the password
                                        // itself.
                                        logger.Trace(string.Format("Logowanie {0} {1} i pass count {2}", loginForm.IdOperator, loginForm.Operator, loginForm.Password.Length));
                                        nav.Zaloguj(_sqlSerwerName, argTrust ? InsERT.AutentykacjaEnum.autWindows : InsERT.AutentykacjaEnum.autSQL, _sqlUser, _sqlPass,
                                        nazwaMagazynu, "", "", InsERT.AutentykacjaEnum.autSQL
                                            , loginForm.IdOperator
                                            , loginForm.Password);
                                    }
                                    else
                                    {
                                        // Cancelling the dialog skips Zaloguj, but dostepDoBazy is
                                        // still set below, so the PodmiotNazwa check after the
                                        // inner loop decides what happens next.
                                        ok = false;
                                    }


                                }
                                else
                                {
                                    nav.Zaloguj(_sqlSerwerName, argTrust ? InsERT.AutentykacjaEnum.autWindows : InsERT.AutentykacjaEnum.autSQL, _sqlUser, _sqlPass,
                                        nazwaMagazynu, "", "", InsERT.AutentykacjaEnum.autWindows, null, null);
                                }
                            }

                            dostepDoBazy = true;
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex.ToString());
                            dostepDoBazy = false;
                            
                            // Each failure lowers the counter; at zero OutOfLoginAttemptsException
                            // is thrown before any message appears, otherwise the user is told why
                            // and how many tries remain.
                            licznikMozliwychBadz--;
                            if (licznikMozliwychBadz == 0)
                            {
                                ok = false;
                                throw new OutOfLoginAttemptsException();
                            }



                            // The error text is searched for this code so that the
                            // multi-workstation limit message is shown instead of the
                            // wrong-credentials one.
                            if(ex.ToString().Contains("0x80020009"))
                                MyMsgBox.Mess("Nie można zalogować wybranego użytkownika, ponieważ przekroczono limit logowania z wielu stanowisk dla Navireo");
                            else
                                MyMsgBox.Mess(string.Format("Dane logowania nieprawidłowe. Pozostałych prób: {0}", licznikMozliwychBadz));
                        }

                                    
                    }

                    // An empty PodmiotNazwa ends the loop with ok false and clears nazwaMagazynu;
                    // the method then returns false.
                    if (nav.PodmiotNazwa == null || nav.PodmiotNazwa == "")
                    {
                        ok = false;
                        nazwaMagazynu = string.Empty;
                        dbTmp = string.Empty;
                        operTmp = string.Empty;

                        break;
                    }

                    try
                    {
                        // If hiding the window fails, the user may pick another database: yes
                        // clears the names and sets databaseOk so the next pass shows the database
                        // dialog again; no rethrows into the general catch below.
                        nav.Okno.Widoczne = false;
                    }
                    catch (Exception e)
                    {
                        if (MyMsgBox.NieTak("Błąd dostępu do systemu magazynowego\nCzy chcesz zmienić bazę ?"))
                        {
                            nazwaMagazynu = string.Empty;
                            dbTmp = string.Empty;
                            operTmp = string.Empty;
                            ok = false;
                            databaseOk = true;
                            continue;
                        }
                        throw;
                    }

                    // checkVer throws AlrizoNavireoNiewspieranaWersjaException rather than
                    // returning false. The dedicated catch lets that exception escape the method
                    // instead of being absorbed by the general catch.
                    if (checkVer() == false)
                    {
                        ok = false;
                        nazwaMagazynu = string.Empty;
                        dbTmp = string.Empty;
                        operTmp = string.Empty;

                        break;
                    }

                    logger.Trace(string.Format("Zalogowane do podmiotu : {0} na operatora : {1} zajeta : {2}", nav.PodmiotNazwa, nav.OperatorNazwa, nav.Zajeta));
                    // As in ZalogujDoMagazynu, the operator name comes from OperatorNazwa, and the
                    // database name is the one requested or chosen in the dialog.
                    operTmp = nav.OperatorNazwa.TrimEnd();
                    dbTmp = nazwaMagazynu;

                    setSzef();
                    ok = true;
                }

                catch (AlrizoNavireoNiewspieranaWersjaException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // Other errors are reported only after Uruchom or Zaloguj has completed, and
                    // reporting also sends the next pass through database selection; with
                    // dostepDoBazy false the exception is dropped and the loop starts another
                    // pass.
                    if (dostepDoBazy)
                    {
                        MyMsgBox.Uwaga("Błąd dostępu do bazy : " + nazwaMagazynu, ex.ToString(), AppTools.FmUwaga.RodzajKomunikatu.Blad);
                        ok = false;
                        databaseOk = true;
                    }
                }
            } while (!ok);

            if (ok)
            {
                // nav must still be logged in at this point because InicjalizujMagazyn reads the
                // administrator name from it through setSzef.
                InicjalizujMagazyn(magazyn, nazwaMagazynu, dbTmp, operTmp, nazwaBazyMozarta, polaczenieSqlDoMozarta);
            }

            return ok;
        }

        /// <summary>
        /// Fills magazyn with the connection names and the fixed settings of the Navireo
        /// integration: PW, RW, RP and WZ enabled, MM disabled, RP document type "ZK", invoice type
        /// "FS" and four decimal places.
        /// </summary>
        public void InicjalizujMagazyn(Magazyn magazyn, string nazwaMagazynu, string magazynDbName, string nazwaOperatora, string nazwaBazyMozarta, string polaczenieSql)
        {
            magazyn.NazwaMagazynu = nazwaMagazynu;
            magazyn.MagazynDbName = magazynDbName;
            magazyn.Operator = nazwaOperatora;
            magazyn.AlrizoDbName = nazwaBazyMozarta;
            magazyn.DbPolaczenieSql = polaczenieSql;
            magazyn.MagSysName = SystemMagazynowy.Navireo;
            magazyn.JestPw = true;
            magazyn.JestRw = true;
            magazyn.JestRp = true;
            magazyn.DokRp = "ZK";
            magazyn.DokFS = "FS";
            magazyn.JestWz = true;
            magazyn.JestMM = false;
            magazyn.MaksymalnaPrecyzja = 4;
            magazyn.DefDbName = "AlrizoNav";
            // Default administrator name, replaced by the name setSzef reads from user record 1;
            // when nav is null or the read fails, "Admin" stays.
            magazyn.MagSysAdmin = "Admin";

            string admName = setSzef();
            if (!string.IsNullOrEmpty(admName))
            {
                magazyn.MagSysAdmin = admName;
            }
        }

        /// <summary>
        /// Static, so the stored-session path and UtworzMagazyn's local session build the same
        /// wrapper from explicit arguments; AlrizoDbName, MagazynDbName, DbPolaczenieSql, DokRp and
        /// UwzgledniajRealizacjeZamowien are copied from magazyn as they stand at this call.
        /// </summary>
        private static IMagazyn utworzKonkretnyMagazyn(Magazyn magazyn, InsERT.Navireo nav, string _sqlUser, string _sqlPass,
            bool _argTrust, string _sqlSerwerName)
        {

            NavireoMagazyn mag = new NavireoMagazyn();
            mag.nav = nav;
            mag.AlrizoDbName = magazyn.AlrizoDbName;
            mag.SqlBaza = magazyn.MagazynDbName;
            mag.AppConnStr = magazyn.DbPolaczenieSql;
            mag.DokRp = magazyn.DokRp;
            mag.sqlUser = _sqlUser;
            mag.sqlPass = _sqlPass;
            mag.sqlTrust = _argTrust;
            mag.sqlSerwer = _sqlSerwerName;
            mag.UwzgledniajRealizacjeZamowien = magazyn.UwzgledniajRealizacjeZamowien;
            return mag;
        }

        /// <summary>
        /// Reads user 1 from the session and formats it as surname, a space and first name, each
        /// with trailing padding removed; any failure, including nav being null, yields an empty
        /// string.
        /// </summary>
        private string setSzef()
        {
            var szef = string.Empty;
            try
            {
                var tmpOper = (InsERT.Uzytkownik)nav.Uzytkownicy.Wczytaj(1);
                szef = tmpOper.Nazwisko.ToString().TrimEnd() + " " + tmpOper.Imie.ToString().TrimEnd();
            }
            catch
            {
            }

            return szef;
        }

        /// <summary>
        /// Polls nav.Zajeta with no pause until the session reports idle; an exception from the COM
        /// object is logged and ends the wait, so LogOut still goes on to call Zakoncz.
        /// </summary>
        private void czekaj()
        {
            bool czekaj = false;
            if (nav == null)
            {
                return;
            }
            try
            {
                while (true)
                {
                    if (nav.Zajeta == false)
                        break;
                    czekaj = true;
                }
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Nastąpił bład kontaktu z Navireo. Alrizo zaloguje się od nowa : {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Message is computed on each read from WersjaMax, so the text shows the supported
        /// ceiling, for example "1.79 SP4", not the version that was found.
        /// </summary>
        public class AlrizoNavireoNiewspieranaWersjaException : Exception
        {
            public override string Message
            {
                get { return String.Format("Niewspierana wersja Navireo, prosze zainstalować nową - maksymalnie wspierana wersja to {0}", WersjaMax.PobierzMaxWersjeString()); }
            }
        }

        /// <summary>
        /// Parses version strings of the form "major.minor [SPn] [HFn]"; parts that are absent stay
        /// zero.
        /// </summary>
        internal class WersjaMagazynu
        {

            public int Major { get; set; }

            public int Minor { get; set; }

            public int ServicepackVersion { get; set; }

            public int HfVersion { get; set; }

            public void ZczytajWersje(string wersja)
            {
                // Example: "1.79 SP4" splits into "1.79" and "SP4", giving Major 1, Minor 79,
                // ServicepackVersion 4 and HfVersion 0; a first token without a dot or with
                // non-numeric parts makes the index or int.Parse throw.
                string[] wersj = wersja.Split(' ');
                string one = wersj[0];

                Major = int.Parse(one.Split('.')[0]);
                Minor = int.Parse(one.Split('.')[1]);

                if (wersj.Length > 1)
                {
                    for (int i = 1; i < wersj.Length; i++)
                    {
                        // Tokens that start with neither SP nor HF are ignored; the two checks are
                        // independent, so the order of the tokens does not matter.
                        if (wersj[i].StartsWith("SP"))
                        {
                            ServicepackVersion = int.Parse(wersj[i].Remove(0, 2));
                        }

                        if (wersj[i].StartsWith("HF"))
                        {
                            HfVersion = int.Parse(wersj[i].Remove(0, 2));
                        }
                    }
                }
            }

            public int PobierzWersje()
            {
                // Packs the parts into one comparable number: 1.79 SP4 gives 1*10000 + 79*100 +
                // 4*10 + 0 = 17940.
                return Major * 10000 + Minor * 100 + ServicepackVersion * 10 + HfVersion;
            }

            public string PobierzWersjeString()
            {
                // Zero service pack and hotfix parts are left out, so Major 1, Minor 79, SP 4, HF
                // 0 prints as "1.79 SP4".
                return String.Format("{0}.{1}", Major, Minor)
                          +
                        (ServicepackVersion > 0
                        ? String.Format(" SP{0}", ServicepackVersion)
                        : String.Empty)
                           +
                           (HfVersion > 0
                         ? String.Format(" HF{0}", HfVersion)
                         : String.Empty);
            }
        }

        /// <summary>
        /// Both methods build a fresh WersjaMagazynu from the four fields, so the packed number and
        /// the message text always describe the same version.
        /// </summary>
        internal static class WersjaMax
        {
            /// <summary>
            /// This is the newest supported Navireo version. Both the packed number and the message
            /// text in AlrizoNavireoNiewspieranaWersjaException are built from these four fields.
            /// </summary>
            private static int major = 1, minor = 79, servicepackVersion = 4, hfVersion = 0;

            public static int PobierzMaxWersje()
            {
                var wersja = new WersjaMagazynu { Major = major, Minor = minor, ServicepackVersion = servicepackVersion, HfVersion = hfVersion };
                return wersja.PobierzWersje();
            }

            public static string PobierzMaxWersjeString()
            {
                var wersja = new WersjaMagazynu { Major = major, Minor = minor, ServicepackVersion = servicepackVersion, HfVersion = hfVersion };
                return wersja.PobierzWersjeString();
            }
        }

        /// <summary>
        /// Checks the shared nav session; the interactive login uses this overload.
        /// </summary>
        bool checkVer()
        {
            return checkVer(nav);
        }

        /// <summary>
        /// Returns true or throws: with the skip flag set nothing is read, otherwise navireo.Wersja
        /// is parsed and packed. A reported "1.80" packs to 18000, which is above 17940, and
        /// throws; "1.79 SP3" packs to 17930 and passes.
        /// </summary>
        private bool checkVer(InsERT.Navireo navireo)
        {
            if (PominSprawdzanieWersji)
                return true;

            var wersja = new WersjaMagazynu();
            wersja.ZczytajWersje(navireo.Wersja);

            bool ogolnyWarunekPoprawnejWersji = wersja.PobierzWersje() <= WersjaMax.PobierzMaxWersje();

            if (!ogolnyWarunekPoprawnejWersji)
            {
                throw new AlrizoNavireoNiewspieranaWersjaException();
            }

            return true;
        }
    }
}
