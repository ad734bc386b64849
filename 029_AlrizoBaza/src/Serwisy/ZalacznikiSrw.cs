using DevExpress.Xpo;
using Alrizo.Baza.Tabele;
using Alrizo.Tools.Logowanie;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Alrizo.Baza.Serwisy
{
    /// <summary>
    /// Klasa serwisu operacji na załącznikach.
    /// </summary>
    public class ZalacznikiSrw
    {
        private static Logger _logger = new Logger(nameof(ZalacznikiSrw));

        /// <summary>
        /// Metoda używana do pobrania załączników powiązanych z obiektem.
        /// </summary>
        /// <typeparam name="T">Typ załącznika.</typeparam>
        /// <param name="obiekt">Obiekt, z którym powiązane są załączniki.</param>
        /// <returns>Lista załączników powiązanych z obiektem na podstawie typu obiektu oraz parametru id.</returns>
        public IList<T> PobierzZalacznikiDlaObiektu<T>(MyXPObject obiekt) where T : Zalacznik
        {
            string kategoriaObiektuPowiazanego = PobierzKategorieObiektuPowiazanego(obiekt);
            int idObiektu = obiekt.Oid;

            // Matching is by full type name plus Oid, so an attachment linked to a derived type is
            // not found when queried through a base-type instance, and renaming or moving the
            // record class breaks the link for rows already stored.
            var zalaczniki = obiekt.Session.Query<T>().Where(z => z.Archiwalny == false 
                && z.KategoriaObiektuPowiazanego == kategoriaObiektuPowiazanego 
                && z.IdObiektuPowiazanego == idObiektu).ToList();
            return zalaczniki;
        }

        /// <summary>
        /// Metoda używana do pobrania kategorii powiązanego obiektu.
        /// </summary>
        /// <param name="obiekt">Obiekt, z którym powiązane są załączniki.</param>
        /// <returns>Nazwa kategorii obiektu powiązanego.</returns>
        public string PobierzKategorieObiektuPowiazanego(object obiekt)
        {
            string kategoria = obiekt.GetType().FullName;
            return kategoria;
        }


        /// <summary>
        /// Metoda używana do pobrania załączników powiązanych z obiektem.
        /// </summary>
        /// <typeparam name="T">Typ załącznika.</typeparam>
        /// <param name="obiekt">Obiekt, z którym powiązane są załączniki.</param>
        /// <param name="pobierzArchiwalne">Jeżeli równe true to pobierane są załączniki archiwalne (zarchiwizowane).</param>
        /// <returns>Lista załączników powiązanych z obiektem na podstawie typu obiektu oraz parametru id.</returns>
        public IList<T> PobierzZalacznikiDlaObiektu<T>(MyXPObject obiekt, bool pobierzArchiwalne) where T : Zalacznik
        {
            bool pobArch = pobierzArchiwalne;
            string kategoriaObiektuPowiazanego = ((Object)obiekt).GetType().FullName;
            int idObiektu = obiekt.Oid;

            // The flag is copied into a local so the query captures a plain value. With true only
            // archived rows are returned, never current and archived together.
            var zalaczniki = obiekt.Session.Query<T>().Where(z => z.Archiwalny == pobArch 
                && z.KategoriaObiektuPowiazanego == kategoriaObiektuPowiazanego 
                && z.IdObiektuPowiazanego == idObiektu).ToList();
            return zalaczniki;
        }

        /// <summary>
        /// Metoda używana do utworzenia załączników powiązanych z obiektem.
        /// </summary>
        /// <typeparam name="T">Typ załącznika.</typeparam>
        /// <param name="obiekt">Obiekt, z którym powiązane są załączniki.</param>
        /// <param name="zalaczniki">Lista załączników, które mają zostać powiązane z obiektem.</param>
        public void ZapiszListeZalacznikowDlaObiektu<T>(MyXPObject obiekt, IList<T> zalaczniki)
            where T : Zalacznik
        {
            string kategoriaObiektuPowiazanego = obiekt.GetType().FullName;

            // A transaction is started only when none is open, and only that transaction is
            // committed or rolled back here; a transaction opened by the caller stays open.
            bool wlasnaTransakcja = !obiekt.Session.InTransaction;
            if (wlasnaTransakcja)
            {
                obiekt.Session.BeginTransaction();
            }

            try
            {
                foreach (T item in zalaczniki)
                {
                    Zalacznik zalacznik = (Zalacznik)item;

                    zalacznik.KategoriaObiektuPowiazanego = kategoriaObiektuPowiazanego;
                    zalacznik.IdObiektuPowiazanego = obiekt.Oid;

                    zalacznik.Save();
                }
                // An empty list still commits the transaction started here.
                if (wlasnaTransakcja)
                {
                    obiekt.Session.CommitTransaction();
                }
            }
            catch (Exception)
            {
                // Rollback undoes the whole list; the exception is rethrown so the caller sees the
                // failure.
                if (wlasnaTransakcja)
                {
                    obiekt.Session.RollbackTransaction();
                }
                throw;
            }
        }

        /// <summary>
        /// Metoda używana do zaktualizowania załącznika.
        /// </summary>
        /// <typeparam name="T">Typ załącznika.</typeparam>
        /// <param name="zalacznik">Załącznik.</param>
        public void AktualizujZalacznik<T>(T zalacznik) where T : Zalacznik
        {
            // The copy gets Archiwalny set to true and the current time as DataArchiwizacji, while
            // the passed attachment is not changed here. Neither object is saved in this method;
            // they are persisted only when their session commits.
            Zalacznik nowylZalacznik = WykonajKopieZalacznika(zalacznik);
            nowylZalacznik.Archiwalny = true;
            nowylZalacznik.DataArchiwizacji = DateTime.Now;
        }

        /// <summary>
        /// Metoda używana do usunięcia załącznika.
        /// </summary>
        /// <param name="zalacznik">Załącznik.</param>
        public void UsunZalacznik(Zalacznik zalacznik)
        {
            // An object never saved has no row to remove, so delete and save are skipped and it is
            // left to the session.
            if (!zalacznik.Session.IsNewObject(zalacznik))
            {
                zalacznik.Delete();
                // Save after Delete pushes the deletion into the session's pending changes.
                zalacznik.Save();
            }
        }

        /// <summary>
        /// Metoda używana do utworzenia nowego załącznika dla obiektu.
        /// </summary>
        /// <param name="sciezkaDoPliku">Ścieżka pliku z listy załączników.</param>
        /// <param name="nazwa">Nazwa załącznika.</param>
        /// <param name="obiekt">Obiekt do którego zostanie dodany załącznik.</param>
        /// <param name="sciezkaDoPlikuSieciowa">Ścieżka do pliku sieciowa w przypadku załączników plikowych.</param>
        /// <returns>Nowy obiekt załącznika. Domyślnie załączniki plikowe.</returns>
        public Zalacznik UtworzZalacznikDlaObiektu(string sciezkaDoPliku, string nazwa, XPObject obiekt, string sciezkaDoPlikuSieciowa = null)
        {
            Zalacznik nowyZalacznik = null;

            // The configured attachment kind decides the concrete type; for any other kind no
            // attachment is created and null is returned.
            if (KonfigAplikacjiGlobalny.PobierzKonfig().RodzajZalacznika == RodzajZalacznikow.Plikowe)
            {
                //załączniki plikowe są domyślne.
                ZalacznikPlikowySP plikowy = new ZalacznikPlikowySP(obiekt.Session);

                plikowy.PelnaSciezkaPliku = sciezkaDoPliku;
                // The network path is stored only when a local path was given, so an empty local
                // path leaves the network path unset.
                if (!string.IsNullOrEmpty(sciezkaDoPliku))
                {
                    plikowy.PelnaSciezkaPlikuSieciowa = sciezkaDoPlikuSieciowa;
                }

                nowyZalacznik = plikowy;
            }
            else if (KonfigAplikacjiGlobalny.PobierzKonfig().RodzajZalacznika == RodzajZalacznikow.Bazodanowe)
            {
                ZalacznikBazodanowy zbazodanowy = new ZalacznikBazodanowy(obiekt.Session);

                // The file is read right away, so a missing or locked file throws here and nothing
                // is built; its bytes live in the database from then on.
                zbazodanowy.NazwaPliku = Path.GetFileName(sciezkaDoPliku);
                zbazodanowy.DanePliku = File.ReadAllBytes(sciezkaDoPliku);

                nowyZalacznik = zbazodanowy;
            }

            if (nowyZalacznik != null)
            {
                nowyZalacznik.Nazwa = nazwa;
                nowyZalacznik.DataUtworzenia = DateTime.Now;

                // With a null obiekt the attachment stays unlinked, but obiekt.Session was already
                // read above, so a null object only reaches this point when neither attachment
                // kind is configured.
                if (obiekt != null)
                {
                    string kategoriaObiektuPowiazanego = PobierzKategorieObiektuPowiazanego(obiekt);

                    nowyZalacznik.IdObiektuPowiazanego = obiekt.Oid;
                    nowyZalacznik.KategoriaObiektuPowiazanego = kategoriaObiektuPowiazanego;
                }
            }

            return nowyZalacznik;
        }

        /// <summary>
        /// Metoda używana do wykonania kopii załącznika.
        /// </summary>
        /// <param name="zalacznik">Załącznik.</param>
        /// <returns>Zwraca nowy załącznik z kopiowanymi parametrami wymaganymi do funkcjonowania załącznika.</returns>
        public Zalacznik WykonajKopieZalacznika(Zalacznik zalacznik)
        {
            Zalacznik nowyZalacznik = null;

            // The copy follows the source's type, so it has the same kind as the source.
            if (zalacznik is ZalacznikPlikowySP)
            {
                nowyZalacznik = new ZalacznikPlikowySP(zalacznik.Session);
                (nowyZalacznik as ZalacznikPlikowySP).PelnaSciezkaPliku = (zalacznik as ZalacznikPlikowySP).PelnaSciezkaPliku;
                (nowyZalacznik as ZalacznikPlikowySP).PelnaSciezkaPlikuSieciowa = (zalacznik as ZalacznikPlikowySP).PelnaSciezkaPlikuSieciowa;
            }
            else if (zalacznik is ZalacznikBazodanowy)
            {
                nowyZalacznik = new ZalacznikBazodanowy(zalacznik.Session);
                (nowyZalacznik as ZalacznikBazodanowy).NazwaPliku = (zalacznik as ZalacznikBazodanowy).NazwaPliku;
                (nowyZalacznik as ZalacznikBazodanowy).DanePliku = (zalacznik as ZalacznikBazodanowy).DanePliku;
            }

            if (nowyZalacznik != null)
            {
                nowyZalacznik.Nazwa = zalacznik.Nazwa;
                nowyZalacznik.DataUtworzenia = DateTime.Now;
                // The copy keeps the same link, so it is returned by queries for the same record.
                nowyZalacznik.IdObiektuPowiazanego = zalacznik.IdObiektuPowiazanego;
                nowyZalacznik.KategoriaObiektuPowiazanego = zalacznik.KategoriaObiektuPowiazanego;
            }
            return nowyZalacznik;
        }

        /// <summary>
        /// Metoda używana do pobrania lokalizacji zewnętrznego pliku.
        /// </summary>
        /// <param name="zalacznik">Załącznik.</param>
        /// <returns>Ścieżkę dostępu do pliku załącznika.</returns>
        public string PobierzSciezkeDoZalacznika(Zalacznik zalacznik)
        {
            if (zalacznik is ZalacznikPlikowySP)
            {
                string sciezkaDoPliku = string.Empty;

                try
                {
                    sciezkaDoPliku = (zalacznik as ZalacznikPlikowySP).PelnaSciezkaPliku;

                    // The network path is used when the local file is absent; it is returned
                    // without checking that it exists.
                    if (!File.Exists(sciezkaDoPliku))
                    {
                        sciezkaDoPliku = (zalacznik as ZalacznikPlikowySP).PelnaSciezkaPlikuSieciowa;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and whatever path was set so far is returned, possibly
                    // empty.
                    _logger.Error("PobierzSciezkeDoZalacznika : " + ex);
                }

                return sciezkaDoPliku;
            }
            else if (zalacznik is ZalacznikBazodanowy)
            {
                var zBazdanowy = (zalacznik as ZalacznikBazodanowy);
                // Path.GetTempFileName already creates an empty file and returns its name;
                // appending the stored file name yields a different path, so a second file is
                // written and the original empty temp file is left behind. Each call produces a
                // new path, so repeated calls never overwrite an earlier copy.
                string tempFile = Path.GetTempFileName() + zBazdanowy.NazwaPliku;

                if (zBazdanowy.DanePliku != null)
                {
                    File.WriteAllBytes(tempFile, zBazdanowy.DanePliku);
                }
                else
                {
                    // Missing data still gives an existing empty file, so callers always receive a
                    // path that exists.
                    File.WriteAllBytes(tempFile, new byte[0]);
                }
                return tempFile;
            }
            else
            {
                // Any other attachment type gives an empty string instead of a path.
                return string.Empty;
            }
        }

        /// <summary>
        /// Zwraca listę bitów pliku załącznika.
        /// </summary>
        public static byte[] PobierzZawartoscPliku(Zalacznik zalacznik)
        {
            if (zalacznik is ZalacznikPlikowySP)
            {
                var zalacznikPlikowy = zalacznik as ZalacznikPlikowySP;

                byte[] dane = null;
                var success = false;
                try
                {
                    dane = File.ReadAllBytes(zalacznikPlikowy.PelnaSciezkaPliku);
                    success = true;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.ToString());
                }

                // The network path is tried only after the local read failed, so local copies take
                // precedence.
                if (!success)
                {
                    try
                    {
                        dane = File.ReadAllBytes(zalacznikPlikowy.PelnaSciezkaPlikuSieciowa);
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex.ToString());
                    }
                }

                // Null when both reads failed; both failures are logged.
                return dane;
            }
            else if (zalacznik is ZalacznikBazodanowy)
            {
                var zalacznikBazodanowy = zalacznik as ZalacznikBazodanowy;
                return zalacznikBazodanowy.DanePliku;
            }
            // Null for attachment types other than the two handled above.
            return null;
        }
    }
}
