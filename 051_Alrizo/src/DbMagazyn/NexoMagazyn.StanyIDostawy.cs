/*
 * Reads and changes warehouse data: stock levels, deliveries, document positions and dates, flags,
 * goods groups, contractors, and document remarks and statuses. It uses two routes. Business
 * objects come from Sfera.PodajObiektTypu and from the helpers WczytajDokument,
 * pobierzDokumentNexo, PobierzStanyMagazynoweDlaTowarow and PobierzDostawyDlaTowarow. Raw ADO.NET
 * queries open a new SqlConnection on each call and build their table names from the trimmed
 * sqlBaza value. Stock queries first turn either a comma-separated warehouse list or a single
 * warehouse id into an id array for the shared stock helper. Each method that edits a document
 * loads it, changes it, calls Zapisz and disposes it within the same call.
 */
using AppTools;
using DevExpress.XtraEditors;
using InsERT;
using InsERT.Moria;
using NumerWersjiPolWlasnych = InsERT.Moria.NumerWersjiPolWlasnych;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.BazaDanych;
using InsERT.Moria.Dokumenty;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.PolaWlasne2;
using InsERT.Moria.PolaWlasne2.Filtrowanie;
using InsERT.Moria.PolaWlasne2.PolaTypowe;
using InsERT.Moria.Sfera;
using InsERT.Moria.UI;
using InsERT.Mox.Core;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.UI;
using Alrizo.Nexo.Magazyn.Helpers;
using Alrizo.Tools;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types.ModeleV2.Magazyn.Dokumenty;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Alrizo.DbMagazyn
{
    public partial class NexoMagazyn : IMagazyn, IDisposable
    {
        

        public void AddKontrah(KontrahRow argRow)
        {
            var podmioty = Sfera.PodajObiektTypu<IPodmioty>();

            // A firm is created only when no entity has NazwaSkrocona equal to argRow.Symbol, so
            // the symbol acts as the uniqueness key. A second call with the same symbol does
            // nothing, even if the other fields differ.
            if (podmioty.Dane.Wszystkie().FirstOrDefault(p => p.NazwaSkrocona == argRow.Symbol) == null)
            {
                // firma
                var firma = podmioty.UtworzFirme();

                // adres firmy
                var adresFirmy = firma.DodajAdres(null);
                // Street, house number, postal code and town are copied as given from the row into
                // the new address's details.
                adresFirmy.Szczegoly.Ulica = argRow.Ulica;
                adresFirmy.Szczegoly.NrDomu = argRow.NrDomu;
                adresFirmy.Szczegoly.KodPocztowy = argRow.KodPocz;
                adresFirmy.Szczegoly.Miejscowosc = argRow.Miasto;

                // zapis firmy
                firma.Dane.Firma.Nazwa = argRow.Nazwa;
                firma.Dane.NIP = argRow.Nip;
                firma.Dane.NazwaSkrocona = argRow.Symbol;
                // A failed save is reported through WypiszBledy and the method then returns
                // normally. The caller gets no exception and no return value showing the firm was
                // not stored.
                if (!firma.Zapisz())
                {
                    firma.WypiszBledy(true, null);
                }

                var firmap = firma.Dane;
            }
        }

        public void ClearConn()
        {
            
        }



        /// <summary>
        /// Pobiera cechy towaru
        /// </summary>
        public string[] GetCechyTwName()
        {
            // The result is an empty array when the edition's custom-field version is not
            // Wersja_1, or when the advanced fields cannot be read.
            var list = new List<string>();

            // czy wersja edycji nexo posiada PW wersji 1 (wymagane dla cech towaru)
            if (zwrocWersjePolWlasnych() == NumerWersjiPolWlasnych.Wersja_1)
            {
                // Try-pattern call: it returns false when the advanced custom fields of Asortyment
                // are unavailable, and the list then stays empty.
                if (Sfera.PodajObiektTypu<IZaawansowanePolaWlasne>().SprobujPobracZaawansowanePolaWlasne<Asortyment>(out var pola))
                {
                    var asortymenty = Sfera.PodajObiektTypu<IAsortymenty>();

                    foreach (var pole in pola)
                    {
                        // Only the field names are collected, in the order the fields are
                        // returned.
                        list.Add(pole.Nazwa);
                    }
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Wykonanie polecenia z usunieciem dokumentu
        /// </summary>
        public void DelDok(int argDokId, string argDokNr)
        {
            // WczytajDokument may give null, and then nothing is deleted. The using block disposes
            // the document whether or not Usun ran.
            using (var dok = WczytajDokument(argDokId, argDokNr))
            {
                if (dok != null)
                {
                    dok.Usun();
                }
            }
        }

        /// <summary>
        /// Returns the total stock of one item over one or more warehouses, counting each
        /// warehouse's stock as at least zero.
        /// </summary>
        public decimal GetStan(string argListaMag, int argMagId, int argTowId)
        {
            var result = 0.00m;

            var idMagazynow = new List<int>();
            // A non-empty argListaMag takes precedence and argMagId is then ignored. For "1,,3"
            // the empty item is skipped, giving warehouses [1, 3]. A non-numeric item such as "a"
            // makes int.Parse throw FormatException.
            if (string.IsNullOrEmpty(argListaMag))
            {
                idMagazynow.Add(argMagId);
            }
            else
            {
                var tab = argListaMag.Split(',');
                foreach (var item in tab)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        idMagazynow.Add(int.Parse(item));
                    }
                }
            }

            var stany = PobierzStanyMagazynoweDlaTowarow(idMagazynow.ToArray(), new[] { argTowId });

            foreach (var stan in stany)
            {
                // Negative stock rows count as zero. Warehouses with 5 and -2 give 5, not 3.
                result += Math.Max(0, stan.Stan);
            }

            return result;
        }

        /// <summary>
        /// Stock as of a date, computed as the sum of IloscPozostala over the item's deliveries
        /// returned for that date.
        /// </summary>
        public decimal GetStanNaDate(List<int> idMagazynow, int argTowId, DateTime data)
        {
            List<int> lista = new List<int>();

            // For a null list the null-conditional comparison is false, so an empty list is passed
            // on. The caller's own list is copied, never handed to the helper directly.
            if (idMagazynow?.Count > 0)
                lista.AddRange(idMagazynow);

            return PobierzDostawyDlaTowarow(new[] { argTowId }, null, lista, data)
                .Sum(d => d.IloscPozostala);
        }

        /// <summary>
        /// Pobiera nazwe grupy towarowej
        /// </summary>
        private string getGrupa(int argGrId)
        {
            // Returns an empty string when the group does not exist or its name is NULL.
            string nazwa = "";

            using (var cn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // The database name from sqlBaza is trimmed and placed in brackets. The group id
                // is written straight into the query text as an integer.
                cmd.CommandText = $@"
                    SELECT [grt_Nazwa] AS Nazwa
                      FROM [{sqlBaza.Trim()}].[dbo].[sl_GrupaTw]                    
                     WHERE [grt_Id] = {argGrId}
			    ";
                cmd.Connection.Open();
                var wynik = cmd.ExecuteScalar();
                // ExecuteScalar returns null when there is no row and DBNull.Value when the column
                // is NULL. Both cases leave nazwa as "".
                if (wynik != null && wynik != DBNull.Value)
                {
                    nazwa = wynik.ToString();
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }

            return nazwa;
        }

        /// <summary>
        /// Returns (flg_Id, flg_Text) pairs for every flag in the given flag group. The query has
        /// no ORDER BY, so the order is whatever SQL Server returns.
        /// </summary>
        public List<KeyValuePair<int, string>> PobierzListeFlag(int idGrupyFlag)
        {
            var result = new List<KeyValuePair<int, string>>();
            using (var cn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = $@"
                    SELECT [flg_Id] as Id, [flg_Text] AS Nazwa
                      FROM [{sqlBaza.Trim()}].[dbo].[fl__Flagi]                
                      where flg_IdGrupy = {idGrupyFlag}                         
			    ";
                cmd.Connection.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    int id = rdr.GetInt32(0);
                    string str = rdr.GetString(1);

                    result.Add(new KeyValuePair<int, string>(id, str));
                }

                cmd.Connection.Close();
                cmd.Dispose();
            }

            return result;
        }

        public List<KeyValuePair<int, string>> PobierzListeGrup()
        {
            // ToList loads all groups before the projection, so the mapping to (Id, Nazwa) pairs
            // runs in memory.
            return Sfera.PodajObiektTypu<IGrupyAsortymentu>()
                    .Dane
                    .Wszystkie()
                    .ToList()
                    .Select(g => new KeyValuePair<int, string>(g.Id, g.Nazwa))
                    .ToList();
        }

        public KeyValuePair<int, string> DodajGrupe(string nazwaGrupy)
        {
            var noweId = PobierzListeGrup().Max(pair => pair.Key);
            noweId++;

            return new KeyValuePair<int, string>(0, nazwaGrupy);
        }

        /// <summary>
        /// Pobiera stan towaru w magazynie
        /// </summary>
        public void GetStan(int argMagId, int argTowId, out decimal argStan, out decimal argRez)
        {
            // domyslne wartosci
            argStan = 0.0000m;
            argRez = 0.0000m;

            var stany = PobierzStanyMagazynoweDlaTowarow(new[] { argMagId }, new[] { argTowId });

            // jezeli znaleziono stan to ustaw wartosci
            if (stany.Count == 1)
            {
                // The stock is set only when exactly one row comes back; zero or several rows
                // leave argStan at 0. A negative stock passes through unchanged, unlike the
                // list-based overloads, which clamp each row at zero.
                argStan = stany[0].Stan;
            }
        }

        /// <summary>
        /// Pobiera stan wolny towaru w magazynie
        /// </summary>
        public void GetStan(string argListaMag, int argMagId, int argTowId, out decimal argStan, out decimal argRez)
        {
            // domyslne wartosci
            argStan = 0.0000m;
            argRez = 0.0000m;

            var idMagazynow = new List<int>();
            // Same warehouse-list rule as the decimal-returning overload: a non-empty list
            // overrides argMagId, empty items are skipped and non-numeric items throw.
            if (string.IsNullOrEmpty(argListaMag))
            {
                idMagazynow.Add(argMagId);
            }
            else
            {
                var tab = argListaMag.Split(',');
                foreach (var item in tab)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        idMagazynow.Add(int.Parse(item));
                    }
                }
            }

            var stany = PobierzStanyMagazynoweDlaTowarow(idMagazynow.ToArray(), new[] { argTowId });

            foreach (var stan in stany)
            {
                // Each warehouse adds max(0, stock). Rows of 4, -1 and 2 give argStan = 6.
                argStan += Math.Max(0, stan.Stan);
            }
        }

        /// <summary>
        /// Generowanie zamowienia 
        /// </summary>
        public MagazynDokumentIdentyfikatory GenZam(string argTypDok, int argMag, ref ZawDok[] argZawDok, string argOpis)
        {
            return null;
        }

        /// <summary>
        /// Dispozycje
        /// </summary>
        public void DispTow(int argTowId)
        {
            // Opens the item window for a goods item with the given id, or shows a message when
            // there is none.
            var ownedSfera = Sfera.PodajObiektTypu<IAsortymenty>();
            IAsortyment asortyment = null;
            // CzyTowar is a method call, so it is evaluated in memory after ToList. Only the Id
            // filter is applied before that.
            Asortyment asortymentModel = ownedSfera
                    .Dane
                    .Wszystkie()
                    .Where(a => a.Id == argTowId)
                    .ToList()
                    .FirstOrDefault(x => x.Rodzaj.CzyTowar());

            if (asortymentModel != null)
                asortyment = ownedSfera.Znajdz(asortymentModel);

            if (asortyment != null)
            {
                Sfera.PodajObiektTypu<IAsortymentOkno>().Pokaz(asortyment);
                // The business object is disposed as soon as Pokaz returns.
                asortyment.Dispose();
            }
            else
            {
                // Shown both when no item has this id and when the item found is not a goods item.
                MyMsgBox.Mess("Brak takiego towaru");
            }
        }

        /// <summary>
        /// Pobiera dok na zlec
        /// </summary>
        public string[] GetDok4Zlec(string argZlecNr)
        {

            return null;
        }

        /// <summary>
        /// Pobiera pozycje na dokumencie
        /// </summary>
        public void GetPozDok(int argDokId, string argDokNr, int argTowId, out decimal argIlosc, out decimal argWart, out decimal argKoszt)
        {
            // domyslne wartosci
            argIlosc = 0.00m;
            argWart = 0.00m;
            argKoszt = 0.00m;


            using (var cn = new SqlConnection(appConnStr))
            {
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // SUM without GROUP BY always yields exactly one row. Its columns are NULL when
                // the document has no positions for the item.
                cmd.CommandText = $@"
 SELECT Sum(Ilosc) AS Ilosc,
	Sum(Wartosc_NettoPoRabacie) AS Wartosc,
	Sum(KosztMagazynowy) AS Koszt
				    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[PozycjeDokumentu]
                   WHERE Dokument_Id = {argDokId} AND AsortymentAktualnyId = {argTowId}
                     

		        ";

                cmd.Connection.Open();

                // ogarnianie pobranego wyniku
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    // If no positions match, GetDecimal throws on NULL and the empty catch keeps
                    // all three outputs at 0. If a later column throws, the values already read
                    // stay assigned.
                    try
                    {
                        argIlosc = rdr.GetDecimal(0);
                        argWart = rdr.GetDecimal(1);
                        argKoszt = rdr.GetDecimal(2);
                    }
                    catch (Exception)
                    {
                    }
                }

                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Pobiera ilosc miejsc po przecinku w cenie
        /// </summary>
        public int GetCenaPrec(int argTowId)
        {
            // Price precision is fixed at four decimal places for every item, and argTowId is not
            // consulted.
            return 4;
        }

        /// <summary>
        /// Pobiera date dokumentu
        /// </summary>
        public DateTime GetDokData(int argDokId)
        {
            // DateTime.MinValue is returned when no document has this id.
            DateTime data = DateTime.MinValue;

            using (var cn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = $@"
                 SELECT DataWprowadzenia AS Data
				    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty]
                   WHERE Id = {argDokId}";

                cmd.Connection.Open();
                var d = cmd.ExecuteScalar();
                if (d != null)
                {
                    // The value goes through ToString and back through DateTime.Parse, so the
                    // parse uses the current culture's date format.
                    data = DateTime.Parse(d.ToString());
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }

            return data;
        }

        public void OznaczDokumentJakoRealizowanyWMozarcie(string numerDokumentu, string uwagi = null)
        {
            // The document is looked up by number alone; an id of 0 is passed.
            using (var dokument = pobierzDokumentNexo(0, numerDokumentu))
            {
                if (dokument != null && !string.IsNullOrEmpty(uwagi))
                {
                    // The marker is appended without a separator, so remarks "abc" plus "[M]"
                    // become "abc[M]". The marker is added again on each call, even if it is
                    // already present.
                    dokument.Dokument.Uwagi += uwagi;
                    dokument.Zapisz();
                }
            }
        }

        public void UsunOznaczenieDokumentuJakoRealizowanegoWMozarcie(string numerDokumentu, string replace)
        {
            using (var dokument = pobierzDokumentNexo(0, numerDokumentu))
            {
                if (dokument != null && !string.IsNullOrEmpty(replace))
                {
                    // Replace removes every occurrence of the marker, so "abc[M]x[M]" becomes
                    // "abcx". Null remarks stay null.
                    dokument.Dokument.Uwagi = dokument.Dokument.Uwagi?.Replace(replace, "");
                    dokument.Zapisz();
                }
            }
        }

        public void UstawStatusDlaDokumentu(int idDokumentu, int idStatusu)
        {
            // The document is looked up by id alone; an empty number is passed.
            using (var dokument = pobierzDokumentNexo(idDokumentu, string.Empty))
            {
                if (dokument != null)
                {
                    // An unknown status id leaves the document unchanged and unsaved.
                    var statusDokumentu = Sfera.StatusyDokumentow().Dane.Wszystkie().FirstOrDefault(s => s.Id == idStatusu);
                    if(statusDokumentu != null)
                    {
                        dokument.Dokument.StatusDokumentu = statusDokumentu;
                        dokument.Zapisz();
                    }
                }
            }
        }

        /// <summary>
        /// Makes the document's positions match the given array. Positions whose Id is not listed
        /// are removed, listed ones get a new quantity and a net price before discount, and entries
        /// whose IdPozycji is not on the document are added as new positions for TowId.
        /// </summary>
        public bool UpdatujPozycjeDokumentu(int idDokumentu, string numerDokumentu, ZawDok[] pozycjeDokumentu)
        {
            var dokumentNexo = pobierzDokumentNexo(idDokumentu, numerDokumentu);
            if (dokumentNexo != null)
            {
                var typ = zmapujTypDokumentu(dokumentNexo);
                var asortymenty = Sfera.PodajObiektTypu<IAsortymenty>();

                var pozycje = PobierzPozycjeDokumentu(dokumentNexo, typ);

                // Example: the document has positions 10 and 11, and the array lists IdPozycji 11
                // and 99 (TowId 5). Position 10 is removed, 11 is updated, and a new position for
                // item 5 is added.
                var idPozycji = pozycjeDokumentu.Select(p => p.IdPozycji).ToList();

                // Positions to delete are collected first and removed in a second loop, because
                // changing Pozycje inside the foreach that enumerates it would break the
                // enumeration.
                var usunac = new List<PozycjaDokumentu>();
                foreach (var pozycjaDokumentu in dokumentNexo.Dokument.Pozycje)
                {
                    if (!idPozycji.Contains(pozycjaDokumentu.Id))
                        usunac.Add(pozycjaDokumentu);
                }
                foreach (var pozycjaDokumentu in usunac)
                {
                    dokumentNexo.Dokument.Pozycje.Remove(pozycjaDokumentu);
                }

                for(var i = 0; i < pozycjeDokumentu.Length; i++)
                {
                    var pozycja = dokumentNexo.Dokument.Pozycje.FirstOrDefault(p => p.Id == pozycjeDokumentu[i].IdPozycji);

                    if(pozycja != null)
                    {
                        pozycja.Ilosc = pozycjeDokumentu[i].Ilosc;
                        pozycja.Cena.NettoPrzedRabatem = pozycjeDokumentu[i].Cena;
                    }
                    else
                    {
                        var idTowaru = pozycjeDokumentu[i].TowId;
                        var jm = pozycjeDokumentu[i].Jm;
                        var ilosc = pozycjeDokumentu[i].Ilosc;
                        // An entry whose TowId matches no item is skipped without any message.
                        var asortyment = asortymenty.Dane.Wszystkie().FirstOrDefault(a => a.Id == idTowaru);

                        if (asortyment != null)
                        {
                            // The unit is matched by its Symbol against the ZawDok Jm text. Unit
                            // entries without a JednostkaMiary are excluded first, so the Symbol
                            // access cannot hit null.
                            var jmTowaru = asortyment?.JednostkiMiar.Where(j => j.JednostkaMiary != null)
                                .FirstOrDefault(j => j.JednostkaMiary.Symbol == jm);

                            if (jmTowaru == null)
                            {
                                _logger.Trace($"Brak jednostki miary {jm} dla towaru {asortyment.Symbol}");
                                // The exception comes after removals and updates were made in
                                // memory but before Zapisz, so none of those changes reach the
                                // database.
                                throw new Exception($"PutDok-DodawaniePozycji - brak jednostki miary {jm} dla towaru {asortyment.Symbol}");
                            }
                            
                            // New positions are added through the typed position collection from
                            // PobierzPozycjeDokumentu, using the item, quantity and matched unit.
                            // Their price is set afterwards.
                            var pozycjaDokumentu = pozycje.Dodaj(asortyment, ilosc, jmTowaru);
                            pozycjaDokumentu.Cena.NettoPrzedRabatem = pozycjeDokumentu[i].Cena;
                        }
                    }
                }

                // The document is saved and disposed only on this path. The method returns false
                // when the save fails, and true otherwise, also when no document was found.
                var zapisano = dokumentNexo.Zapisz();
                dokumentNexo.Dispose();
                if (!zapisano)
                    return false;
            }

            return true;
        }

        public List<Dostawa> PobierzDostawyTowaru(int idTowaru, string kodDostawy, int? idMagazynu)
        {
            // Single-item convenience wrapper over the multi-item overload.
            return PobierzDostawyDlaTowarow(new[] { idTowaru }, kodDostawy, idMagazynu);
        }

        public List<Dostawa> PobierzDostawyDlaTowarow(int[] idTowarow, string kodDostawy, int? idMagazynu)
        {
            // A null idMagazynu becomes an empty warehouse list. The final overload is called with
            // a null date.
            var magazynyId = new List<int>();
            if (idMagazynu.HasValue)
                magazynyId.Add(idMagazynu.Value);
            return PobierzDostawyDlaTowarow(idTowarow, kodDostawy, magazynyId, null);
        }

        public List<RuchTowaru> PobierzRuchyTowarowZaOkres(int[] idTowarow, DateTime dataOd, DateTime dataDo)
        {
            return new List<RuchTowaru>();
        }

      
    }
}
