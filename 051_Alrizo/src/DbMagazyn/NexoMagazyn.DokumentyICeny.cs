/*
 * Reads and changes documents, document categories, flags and item prices in the nexo database,
 * partly through Sfera business objects and partly through direct SQL. A document is loaded with
 * pobierzDokumentNexo, and its Sfera type is mapped to the local TypDokumentu. That enum then
 * picks the interface the document is cast to, either to read its positions or to open its window.
 * Prices come from an item's price list positions, its record price and its receipt history, and
 * errors there are logged through _logger while a zero or partial result is still returned. The
 * Get* methods query the ModelDanychContainer tables of the database named by sqlBaza over
 * appConnStr, and each one opens and closes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using InsERT.Moria.Dokumenty.Logistyka;
using System.Text;
using InsERT.Moria.Flagi;
using Alrizo.Tools.Logowanie;
using InsERT.Mox.DataAccess.EntityFramework;
using Alrizo.Types;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using InsERT.Moria.Magazyny;
using InsERT.Moria.UI;
using InsERT.Mox.ObiektyBiznesowe;
using TypDokumentu = Alrizo.Types.TypDokumentu;

namespace Alrizo.DbMagazyn
{
    /// <summary>
    /// Magazyn nexo.
    /// </summary>
    public partial class NexoMagazyn : IMagazyn, IDisposable
    {
        /// <summary>
        /// Casts the document to the interface that matches typDokumentu and returns its positions.
        /// The cast uses as, so a document that does not implement the matching interface yields
        /// null, and reading Pozycje then throws NullReferenceException. This switch covers PZ, FV
        /// and ZZ, which zmapujTypDokumentu below never produces, so those types can only arrive
        /// from a caller that sets the type itself.
        /// </summary>
        private IPozycjeDokumentu PobierzPozycjeDokumentu(IDokument dokument, TypDokumentu typDokumentu)
        {
            switch (typDokumentu)
            {
                case TypDokumentu.PW:
                    return (dokument as IPrzychodWewnetrzny).Pozycje;
                case TypDokumentu.PZ:
                    return (dokument as IPrzyjecieZewnetrzne).Pozycje;
                case TypDokumentu.RW:
                    return (dokument as IRozchodWewnetrzny).Pozycje;
                case TypDokumentu.FV:
                    return (dokument as IDokumentSprzedazy).Pozycje;
                case TypDokumentu.ZZ:
                    return (dokument as IDokumentZakupu).Pozycje;
                case TypDokumentu.MM:
                    return (dokument as IPrzyjecieMiedzymagazynowe).Pozycje;
                case TypDokumentu.ZD:
                    return (dokument as IZamowienieDoDostawcy).Pozycje;
                case TypDokumentu.ZK:
                    return (dokument as IZamowienieOdKlienta).Pozycje;
                default:
                    // Nieznany, and any other value, ends up here as a plain Exception.
                    throw new Exception($"Alrizo nexo nie obsluguje dokumentu {typDokumentu}");
            }
        }

        /// <summary>
        /// Callers in this file wrap the returned document in using, so whoever calls this owns and
        /// disposes it.
        /// </summary>
        public IDokument WczytajDokument(int idDokumentu, string numerDokumentu) => pobierzDokumentNexo(idDokumentu, numerDokumentu);

        /// <summary>
        /// Loads a document and also reports its local type through typDok, which is set before the
        /// null check so it is defined on every path. When no document is found, typDok stays
        /// Nieznany.
        /// </summary>
        private IDokument WczytajDokumentITyp(int argDokId, string argDokNr, out TypDokumentu  typDok)
        {
            var dokument = WczytajDokument(argDokId, argDokNr);
            typDok = TypDokumentu.Nieznany;
            if (dokument != null)
            {
                typDok = zmapujTypDokumentu(dokument);
            }
            return dokument;
            
        }

        /// <summary>
        /// Translates the Sfera logistics type into the local enum for five kinds only: PW, RW, MM,
        /// ZD and ZK. Any other Sfera type leaves the result at Nieznany, and for such a document
        /// wyswietlDokument then throws.
        /// </summary>
        private TypDokumentu zmapujTypDokumentu(IDokument dokument)
        {
            var typDok = TypDokumentu.Nieznany;
            switch(dokument.Dokument.PodajTypDokumentu())
            {
                case global::InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.PrzychodWewnetrzny:
                    typDok = TypDokumentu.PW;
                    break;
                case global::InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.RozchodWewnetrzny:
                    typDok = TypDokumentu.RW;
                    break;
                case global::InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.PrzyjecieMiedzymagazynowe:
                    typDok = TypDokumentu.MM;
                    break;
                case global::InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.ZamowienieDoDostawcy:
                    typDok = TypDokumentu.ZD;
                    break;
                case global::InsERT.Moria.Dokumenty.Logistyka.TypDokumentu.ZamowienieOdKlienta:
                    typDok = TypDokumentu.ZK;
                    break;
            }
            return typDok;
        }



        /// <summary>
        /// Dodaje kategorie.
        /// </summary>
        /// <param name="argKateg"></param>
        /// <returns></returns>
        public int GetKategId(string argKateg)
        {
            // Fills the cached category table on first use only, when it has no rows. A table that
            // already holds rows is never refreshed here.
            if (DsMagazyn.Kategorie.Rows.Count == 0)
            {
                FillKategorie();
            }

            // DataTable.Select takes a filter expression, so the name is trimmed and each
            // apostrophe is doubled to keep the quoted literal intact. For example, " Kat'A "
            // becomes the filter Nazwa='Kat''A'. The comparison follows the DataTable's own
            // CaseSensitive setting.
            var foundRows = DsMagazyn.Kategorie.Select("Nazwa='" + argKateg.Trim().Replace("'", "''") + "'");

            // An unknown name gives 0 rather than an exception, so callers must treat 0 as not
            // found.
            if (foundRows.Length == 0)
            {
                return 0;
            }
            else
            {
                // If several rows share the name, the first one returned by Select wins. The ID
                // column must hold an int, or the unboxing cast throws InvalidCastException.
                return (int)foundRows[0]["ID"];
            }
        }
        /// <summary>
        /// Ustawia kategorie dla dokumentu.
        /// </summary>
        /// <param name="idDokumentu"></param>
        /// <param name="idKategorii"></param>
        /// <param name="numerDokumentu"></param>
        public void UstawKategorieDokumentu(int idDokumentu, int idKategorii, string numerDokumentu)
        {
            // The category is set and the document saved inside the using block, so the save
            // happens before disposal releases the document.
            using (var dokument = pobierzDokumentNexo(idDokumentu, numerDokumentu))
            {
                UstawKategorieDlaDokumentu(idKategorii, dokument);
                dokument.Zapisz();
            }
        }

        /// <summary>
        /// Scans all document categories for the given id. If none matches, the document's category
        /// is left as it was and no error is raised, so a later Zapisz saves it unchanged.
        /// </summary>
        public void UstawKategorieDlaDokumentu(int idKategorii, IDokument dokument)
        {
            var kategorieDokumentowDane = this.Sfera.PodajObiektTypu<IKategorieDokumentow>().Dane;
            var kategoriaDokForIdKat = kategorieDokumentowDane.Wszystkie().FirstOrDefault(kat => kat.Id == idKategorii);
            if (kategoriaDokForIdKat != null)
                dokument.Dokument.KategoriaDokumentu = kategoriaDokForIdKat;
        }

        public List<KeyValuePair<int, string>> PobierzListeFlag(int idGrupyFlag, out Dictionary<int, int> numeryFlag)
        {
            numeryFlag = new Dictionary<int, int>();
            return new List<KeyValuePair<int, string>>();
        }

        /// <summary>
        /// Pobiera dostępne flagi w magazynie
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<int, string>> PobierzListeFlag()
        {
            // Each entry pairs the id and the name of a custom flag group from FlagiWlasne, in the
            // order the data source enumerates them.
            List<KeyValuePair<int, string>> lLista = new List<KeyValuePair<int, string>>();
            // Pobieranie listy flag
            foreach (var grupa in Sfera.FlagiWlasne().Dane.Wszystkie())
                lLista.Add(new KeyValuePair<int, string>(grupa.Id, grupa.Nazwa));

            return lLista;
        }

        public void ustawFlageDlaObiektu(int idFlagi, int idObiektu, Type typEncjiNexo, string komentarz)
        {
            // The flag is assigned immediately through the custom flags handle. The object is
            // identified by the nexo entity type together with its id.
            var flagaWlasnaUchwyt = this.Sfera.FlagiWlasne();
            flagaWlasnaUchwyt.NadajFlage(idFlagi, komentarz, typEncjiNexo, idObiektu);
        }

        public void UstawFlageWlasna(int idGrupy, int idObiektu, int idFlagi, string komentarz)
        {
        }


        public void UstawWartosciPolWlasnychTowaru(int argTowId, List<global::Alrizo.Types.Modele.PoleWlasne> polaWlasne)
        {
            
        }

        public void UstawWartoscPolaDokumentu(int idDokumentu, string nazwaPola, string numerDokumentu, object wartoscPola)
        {
        }

        public void UstawWartoscCechyDokumentu(int idDokumentu, string numerDokumentu, string nazwaCechy, string wartoscCechy)
        {
        }

        /// <summary>
        /// Pobiera cene towaru 
        /// </summary>
        /// <param name="argTowId"></param>
        /// <param name="nazwaCeny"></param>
        /// <param name="czyBrutto"></param>
        /// <returns></returns>
        public decimal PobierzCeneTowaru(int argTowId, string nazwaCeny, bool czyBrutto)
        {
            // Two names are served directly from the item's record price: the literal
            // "Kartotekowa" and the configured CenaEwidencyjnaNazwa. Any other name is looked up
            // among the price list positions.
            bool znaleziona = false;
            var asortyment = ZnajdzTowarPoId(argTowId);

            if (!znaleziona)
                if (nazwaCeny == "Kartotekowa" || nazwaCeny == this.CenaEwidencyjnaNazwa)
                    return asortyment.CenaEwidencyjna;
            
            return PobierzCeneZCennika(nazwaCeny, czyBrutto, asortyment, ref znaleziona);
        }

        /// <summary>
        /// Returns the net or gross price from the first position whose price list title equals
        /// nazwaCeny exactly (ordinal, case-sensitive) and that is not in the recycle bin. With no
        /// match, it returns 0 and leaves znaleziona unchanged. For example, a position titled
        /// "Detaliczna" with net 10.00 and gross 12.30, called with czyBrutto true, gives 12.30.
        /// The method is static but writes to _logger, so _logger must be a static member of the
        /// class.
        /// </summary>
        private static decimal PobierzCeneZCennika(string nazwaCeny, bool czyBrutto, Asortyment towar, ref bool znaleziona)
        {
            decimal cena = default(decimal);
            // The builder collects the item and matching position ids only so that, if something
            // throws, the error log shows how far the lookup got. Nothing is logged on success.
            var logStr = new StringBuilder();
            try
            {
                // If towar is null, this line already throws inside the try, so the error is
                // logged and 0 is returned.
                logStr.AppendFormat("towarId = {0} \n", towar.Id);
                foreach(var poz in towar.PozycjeCennika)
                {
                    if(poz.Cennik.Tytul == nazwaCeny && !poz.IsInRecycleBin)
                    {
                        logStr.AppendFormat("pozycjaCennika = {0} \n", poz.Id);
                        logStr.AppendFormat("NazwaPoziomuCen = {0} \n", poz.Cennik.Tytul);
                        if (czyBrutto)
                            cena = poz.CenaBrutto;
                        else
                            cena = poz.CenaNetto;
                        znaleziona = true;
                        break;
                    }
                }

            }
            catch (Exception e)
            {
                logStr.AppendLine(e.ToString());
                String log = logStr.ToString();
                _logger.Error(log);
            }
            return cena;
        }

        /// <summary>
        /// Pobiera cene towaru w roznych poziomach
        /// </summary>
        /// <param name="argTowId"></param>
        /// <param name="czyBrutto"></param>
        /// <returns></returns>
        public Dictionary<string, decimal> PobierzListeCenDlaTowaru(int argTowId, bool czyBrutto)
        {
            // Builds a map from price list title to the net or gross price. Recycled positions are
            // skipped. Two extra entries are added: the record price and the last purchase price.
            Dictionary<string, decimal> listaNazwCen = new Dictionary<string, decimal>();

            var logStr = new StringBuilder();

            try
            {
                logStr.AppendFormat("towarId = {0} \n", argTowId);
                var asortyment = ZnajdzTowarPoId(argTowId);
                foreach(var poz in asortyment.PozycjeCennika)
                {
                    if(!poz.IsInRecycleBin)
                    { 
                        logStr.AppendFormat("pozycjaCennika = {0} \n", poz.Id);
                        logStr.AppendFormat("NazwaPoziomuCen = {0} \n", poz.Cennik.Tytul);
                        // Dictionary.Add throws ArgumentException when two live positions share a
                        // title. The catch below then logs the error and returns whatever entries
                        // were collected before that point.
                        listaNazwCen.Add(poz.Cennik.Tytul, czyBrutto ? poz.CenaBrutto : poz.CenaNetto);
                    }
                }

                if (!listaNazwCen.ContainsKey("Kartotekowa") || !listaNazwCen.ContainsKey(this.CenaEwidencyjnaNazwa))
                    listaNazwCen.Add("Kartotekowa", asortyment.CenaEwidencyjna);

                // The last purchase price is computed only when no price list already uses that
                // title, so a price list with that title takes precedence.
                if (!listaNazwCen.ContainsKey(this.OstatniaCenaZakupuNazwa))
                {
                    decimal cenaOstatniejDostawy = wyliczCeneZOstatniejDostawy(asortyment);
                    listaNazwCen.Add(this.OstatniaCenaZakupuNazwa, cenaOstatniejDostawy);
                }
                    

            }
            catch (Exception ex)
            {
                // Because the exception is logged and swallowed, the caller gets a possibly
                // incomplete dictionary instead of an error.
                logStr.AppendLine(ex.ToString());
                String log = logStr.ToString();
                _logger.Error(log);
            }

            return listaNazwCen;
        }

        private static decimal wyliczCeneZOstatniejDostawy(Asortyment towar)
        {
            decimal cenaOstatniejDostawy = default(decimal);
            // Flattens the item's receipts into their batches and then into the individual
            // inflows. Each inflow is dated by its original inflow when one exists, otherwise by
            // its own date. The newest five are kept.
            var przyjeciaOrderByDescArr = towar.Przyjecia.SelectMany(p => p.Partie).SelectMany(pr => pr.Przychody)
                                               .OrderByDescending(p => p.PrzychodPierwotny?.Data ?? p.Data).Take(5);
            foreach (var przyjecie in przyjeciaOrderByDescArr)
            {
                // The unit cost is taken from the receipt of the inflow's own batch, going back
                // through Partia.Przyjecie, not from the outer receipt. The first positive cost
                // wins. For example, costs 0, 0 and 7.5 in newest-first order give 7.5. If none of
                // the five is positive, the last one checked is returned, and 0 is returned when
                // there are no inflows at all.
                cenaOstatniejDostawy = przyjecie.Partia.Przyjecie.OkreslKosztJednostkowy();
                if (cenaOstatniejDostawy > 0)
                    break;
            }
            return cenaOstatniejDostawy;
        }

        private static decimal wyliczCeneZNajstarszejDostawy(Asortyment towar)
        {

            decimal cenaOstatniejDostawy = default(decimal);
            // Uses the same date key as above but in ascending order, so the earliest inflow is
            // picked. Its receipt's unit cost is returned, or 0 when the item has no inflows.
            var przyjecieFirst = towar.Przyjecia.SelectMany(p => p.Partie).SelectMany(pr => pr.Przychody)
                                               .OrderBy(p => p.PrzychodPierwotny?.Data ?? p.Data).FirstOrDefault();
            if (przyjecieFirst != null)
                cenaOstatniejDostawy = przyjecieFirst.Partia.Przyjecie.OkreslKosztJednostkowy();

            return cenaOstatniejDostawy;

        }

        public Dictionary<string, decimal> PobierzListeCenZakupuDlaTowaru(int argTowId)
        {
            Dictionary<string, decimal> listaNazwCen = new Dictionary<string, decimal>();
            return listaNazwCen;
        }

        public decimal GetDokWart(int argDokId, string argDokNr)
        {
            decimal dok_wart;     //poziom

            // Returns the sum of the three storage cost columns, services plus goods issued plus
            // goods received, for a single document.
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // A positive id selects the document by Id. Otherwise the trimmed full internal
                // number is used, passed as a SQL parameter. In that branch a null argDokNr throws
                // at Trim.
                if (argDokId > 0)
                {
                    cmd.CommandText = string.Format(@"
                                SELECT KosztMagazynowyUslug+KosztMagazynowyTowarowWydanych+KosztMagazynowyTowarowPrzyjetych AS Wartosc
				             FROM [{0}].[ModelDanychContainer].[Dokumenty]
                             WHERE [Id] = '{1}'                                                              
            			        ", sqlBaza.Trim(), argDokId
                    );
                }
                else
                {
                    cmd.CommandText = string.Format(@"
                                SELECT KosztMagazynowyUslug+KosztMagazynowyTowarowWydanych+KosztMagazynowyTowarowPrzyjetych AS Wartosc
				             FROM [{0}].[ModelDanychContainer].[Dokumenty]
                             WHERE [NumerWewnetrzny_PelnaSygnatura] = @numerDokumentu                                
            			        ", sqlBaza.Trim()
                    );
                    cmd.Parameters.AddWithValue("@numerDokumentu", argDokNr.Trim());
                }

                // wykonjemy zapytanie
                cmd.Connection.Open();

                //typ danych zwracany przez ExecuteScalar to Object zatem trzbea go rzutować na decimal
                Object obj = cmd.ExecuteScalar();
                // ExecuteScalar returns null only when no row matches, and 0 is returned in that
                // case. When several rows match, the first row's value is used. The value is
                // converted through its text form with the current culture.
                if (obj != null)
                {
                    dok_wart = decimal.Parse(obj.ToString());
                }
                else
                {
                    dok_wart = 0;
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return dok_wart;
        }

        public decimal GetDokKoszt(int argDokId, string argDokNr)
        {
            decimal dok_koszt;     //koszt

            // Runs the same three-column cost sum as GetDokWart, selected either by Id when
            // argDokId is positive or by full internal number otherwise.
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                if (argDokId > 0)
                {
                    cmd.CommandText = string.Format(@"
                                SELECT KosztMagazynowyUslug+KosztMagazynowyTowarowWydanych+KosztMagazynowyTowarowPrzyjetych AS Koszt
				             FROM [{0}].[ModelDanychContainer].[Dokumenty]
                             WHERE [Id] = '{1}'                                                              
            			        ", sqlBaza.Trim(), argDokId
                    );
                }
                else
                {
                    cmd.CommandText = string.Format(@"
                                SELECT KosztMagazynowyUslug+KosztMagazynowyTowarowWydanych+KosztMagazynowyTowarowPrzyjetych AS Koszt
				             FROM [{0}].[ModelDanychContainer].[Dokumenty]
                             WHERE [NumerWewnetrzny_PelnaSygnatura] = @numerDokumentu                                
            			        ", sqlBaza.Trim()
                    );
                    cmd.Parameters.AddWithValue("@numerDokumentu", argDokNr.Trim());
                }

                // wykonjemy zapytanie
                cmd.Connection.Open();

                //typ danych zwracany przez ExecuteScalar to Object zatem trzbea go rzutować na decimal
                Object obj = cmd.ExecuteScalar();
                // A document that is not found gives 0 rather than an exception, so a zero cost
                // and a missing document look the same to the caller.
                if (obj != null)
                {
                    dok_koszt = decimal.Parse(obj.ToString());
                }
                else
                {
                    dok_koszt = 0;
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return dok_koszt;
        }

        /// <summary>
        /// GetDokId
        /// </summary>
        /// <param name="argDokNr"></param>
        /// <returns></returns>
        public int GetDokId(string argDokNr)
        {
            /// 1. przygotuj obiekt połączenia i zdefiniuj źródło połączenia
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                /// przygotuj polecenie SQL i ustaw parametry
                SqlCommand cmd = conn.CreateCommand();
                // Looks up the document Id by the trimmed full internal number. A null argDokNr
                // throws at Trim.
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
                            SELECT Id AS ID
				             FROM [{0}].[ModelDanychContainer].[Dokumenty]
                             WHERE [NumerWewnetrzny_PelnaSygnatura] = @numerDokumentu
            			    ", sqlBaza.Trim()
                );
                cmd.Parameters.AddWithValue("@numerDokumentu", argDokNr.Trim());
                int idDok = 0;
                /// wykonaj zapytanie
                cmd.Connection.Open();

                Object obj = cmd.ExecuteScalar();
                // No matching row gives 0. If several documents share the number, the first row
                // returned is used.
                if (obj != null)
                {
                    idDok = int.Parse(obj.ToString());                //typ danych zwracany przez ExecuteScalar to Object zatem trzbea go rzutować na string
                }
                else
                {
                    idDok = 0;
                }
                cmd.Connection.Close();
                cmd.Dispose();
                return idDok;
            }

        }

        public void DispDok(int argDokId, string argDokNr)
        {
            // C# allows using with a null reference, so the not-found path reaches the message box
            // without failing on disposal. A found document is disposed only after the window call
            // returns.
            using (var dokument = WczytajDokumentITyp(argDokId, argDokNr, out var typDok))
            {
                if (dokument != null)
                {
                    wyswietlDokument(typDok, dokument);
                    return;
                }

                AppTools.MyMsgBox.Mess("Brak takiego dokumentu");
            }
        }

        /// <summary>
        /// Opens the Sfera window registered for the document's interface. The casts are direct, so
        /// a document whose type does not match typDok throws InvalidCastException. Only PW, RW,
        /// MM, ZD and ZK are supported, and Nieznany or any other value throws.
        /// </summary>
        private void wyswietlDokument(TypDokumentu typDok, IDokument dokument)
        {
            
            switch (typDok)
            {
                case TypDokumentu.PW:
                    Sfera.PodajObiektTypu<IPrzychodWewnetrznyOkno>().Pokaz((IPrzychodWewnetrzny)dokument);
                    break;
                case TypDokumentu.RW:
                    Sfera.PodajObiektTypu<IRozchodWewnetrznyOkno>().Pokaz((IRozchodWewnetrzny)dokument);
                    break;
                case TypDokumentu.MM:
                    Sfera.PodajObiektTypu<IPrzyjecieMiedzymagazynoweOkno>().Pokaz((IPrzyjecieMiedzymagazynowe)dokument);
                    break;
                case TypDokumentu.ZD:
                    Sfera.PodajObiektTypu<IZamowienieDoDostawcyOkno>().Pokaz((IZamowienieDoDostawcy)dokument);
                    break;
                case TypDokumentu.ZK:
                    Sfera.PodajObiektTypu<IZamowienieOdKlientaOkno>().Pokaz((IZamowienieOdKlienta)dokument);
                    break;
                default:
                    throw new Exception(string.Format("Wyświetl dokument - brak obsługi takiego dokumentu : {0}", typDok));
            }
        }

        /// <summary>
        /// GetDokMagId
        /// </summary>
        /// <param name="argDokNr"></param>
        /// <returns></returns>
        public int GetDokMagId(int argDokId, string argDokNr)
        {
            /// 1. przygotuj obiekt połączenia i zdefiniuj źródło połączenia
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                /// przygotuj polecenie SQL i ustaw parametry
                SqlCommand cmd = conn.CreateCommand();
                // Returns the warehouse id of a document selected by Id when argDokId is positive,
                // otherwise by trimmed number. Rows with StatusDokumentuId 8 are excluded, so such
                // a document reads as not found.
                cmd.CommandType = CommandType.Text;
                if (argDokId > 0)
                {
                    cmd.CommandText = string.Format(@"
                                SELECT MagazynId AS ID
				             FROM [{0}].[ModelDanychContainer].[Dokumenty]
                             WHERE [Id] = '{1}' AND StatusDokumentuId <> 8
            			        ", sqlBaza.Trim(), argDokId
                    );
                }
                else
                {
                    cmd.CommandText = string.Format(@"
                                SELECT MagazynId AS ID
				             FROM [{0}].[ModelDanychContainer].[Dokumenty]
                             WHERE [NumerWewnetrzny_PelnaSygnatura] = @numerDokumentu AND StatusDokumentuId <> 8
            			        ", sqlBaza.Trim()
                    );
                    cmd.Parameters.AddWithValue("@numerDokumentu", argDokNr.Trim());
                }

                int dokMagId = 0;
                /// wykonaj zapytanie
                cmd.Connection.Open();

                Object obj = cmd.ExecuteScalar();
                if (obj != null)
                {
                    // A NULL MagazynId comes back as DBNull, whose text is empty, so TryParse
                    // fails and dokMagId stays 0, the same result as when no row matches.
                    int.TryParse(obj.ToString(), out dokMagId);                //typ danych zwracany przez ExecuteScalar to Object zatem trzbea go rzutować na string
                }
                else
                {
                    dokMagId = 0;
                }
                cmd.Connection.Close();
                cmd.Dispose();
                return dokMagId;
            }
        }

        public bool GetDokZaw(int argDokId, string argDokNr, out ZawDok[] argZaw)
        {
            /// jeżeli przesłano ID dokumentu to nie jest potrzebna operacja szukania jego ID
            argZaw = null;  //nie wszystko może byc od razu przypisane

            // Resolves the id from the number only when no positive id is given. If the number is
            // unknown, GetDokId returns 0, the query below matches no positions, and the result is
            // an empty array.
            if (argDokId <= 0)
            {
                argDokId = GetDokId(argDokNr);
            }
            List<ZawDok> dokList = new List<ZawDok>();
            /// 1. przygotuj obiekt połączenia i zdefiniuj źródło połączenia
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // The inner joins drop any position that lacks an item, an item unit or a unit
                // record. NumerPartii is always returned as an empty literal. The id is an int, so
                // formatting it into the text gives a plain number.
                cmd.CommandText = string.Format(@"
                 SELECT pozycje.Id as IdPozycji,
	                pozycje.AsortymentAktualnyId as TowarId,
                    pozycje.Ilosc as Ilosc,                    
                    asortymenty.Nazwa as Nazwa,
                    asortymenty.Symbol as Symbol,
                    jednostki.Symbol as Jm,
	                pozycje.JednostkowyKosztMagazynowy as Cena,
                    pozycje.Wartosc_NettoPoRabacie as WartoscPozycji,
                    pozycje.KosztMagazynowy as Koszt,
                    '' as NumerPartii
				                    FROM [{0}].[ModelDanychContainer].[PozycjeDokumentu] pozycje 
                                    INNER JOIN [{0}].[ModelDanychContainer].[Asortymenty] asortymenty ON pozycje.AsortymentAktualnyId = asortymenty.Id
                                    INNER JOIN [{0}].[ModelDanychContainer].[JednostkiMiarAsortymentow] jednostkiAsortymentu ON pozycje.JednostkaMiaryAsId = jednostkiAsortymentu.Id
                                    INNER JOIN [{0}].[ModelDanychContainer].[JednostkiMiar] jednostki    ON jednostkiAsortymentu.JednostkaMiary_Id = jednostki.Id
                                   WHERE pozycje.Dokument_Id = {1} 
                     


		        ", sqlBaza.Trim(), argDokId);

                // The reader reads columns by position, so the order of the SELECT list must match
                // the indexes 0 to 9 used here.
                cmd.Connection.Open();
                SqlDataReader r = cmd.ExecuteReader();
                while (r.Read())
                {
                    ZawDok z;
                    z = new ZawDok();
                    z.IdPozycji = (r.GetInt32(0));
                    z.TowId = (r.GetInt32(1));
                    z.Ilosc = (r.GetDecimal(2));
                    // GetString and GetDecimal throw on a NULL value, so Nazwa, Symbol, Jm and the
                    // amount columns must be non-null for every position.
                    z.Nazwa = (r.GetString(3));
                    z.Kod = (r.GetString(4));
                    z.Jm = (r.GetString(5));
                    z.Cena = (r.GetDecimal(6));
                    z.WartoscPozycji = (r.GetDecimal(7));
                    z.Koszt = (r.GetDecimal(8));
                    z.NumerPartii = (r.GetString(9));
                    dokList.Add(z);
                }
                conn.Close();
                cmd.Dispose();
            }
            argZaw = dokList.ToArray();
            // Returns true whenever no exception occurs, including when argZaw is empty, so the
            // return value does not signal whether the document exists.
            return true;

        }

        /// <summary>
        /// GetPdNIP
        /// </summary>
        /// <returns></returns>
        public string GetPdNIP()
        {
            // Reads the tax id from the single Podmioty row marked with the 'PodmiotMojaFirma'
            // discriminator. If more than one such row exists, the first row returned is used.
            string columnValueStr = "";
            /// 1. przygotuj obiekt połączenia i zdefiniuj źródło połączenia
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                /// przygotuj polecenie SQL i ustaw parametry
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"

				SELECT [NIP] 
				FROM [{0}].[ModelDanychContainer].[Podmioty]
				WHERE [__MdmDiscriminator__] = 'PodmiotMojaFirma'

			", sqlBaza.Trim()
                );

                /// wykonaj zapytanie
                cmd.Connection.Open();

                Object obj = cmd.ExecuteScalar();
                // A NULL column comes back as DBNull, which the as-cast turns into null, as the
                // no-row case; the null check below gives both an empty string.
                columnValueStr = obj as string;                   //typ danych zwracany przez ExecuteScalar to Object zatem trzbea go rzutować na string
                if (columnValueStr == null) columnValueStr = ""; //gdyby dane nie istaniały to ustaw na domyślną wartość
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return columnValueStr;
        }

        /// <summary>
        /// GetPdNazwa
        /// </summary>
        /// <returns></returns>
        public string GetPdNazwa()
        {
            // Reads the short name from the same 'PodmiotMojaFirma' row of Podmioty. The name is
            // left as an empty string when the column is NULL.
            string columnValueStr = "";
            /// 1. przygotuj obiekt połączenia i zdefiniuj źródło połączenia
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                /// przygotuj polecenie SQL i ustaw parametry
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
				SELECT [NazwaSkrocona] 
				FROM [{0}].[ModelDanychContainer].[Podmioty]
				WHERE [__MdmDiscriminator__] = 'PodmiotMojaFirma'
			", sqlBaza.Trim()
                );
                /// wykonaj zapytanie
                cmd.Connection.Open();

                Object obj = cmd.ExecuteScalar();
                if (obj != DBNull.Value)
                    columnValueStr = obj.ToString();                //typ danych zwracany przez ExecuteScalar to Object zatem trzbea go rzutować na string
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return columnValueStr;
        }

    }
}
