/*
 * Reads and changes product traits, delivery addresses and stock-movement links in a Subiekt
 * warehouse database, partly by direct SQL and partly through the InsERT object model held in sgt.
 * Each lookup opens its own connection from Db.SqlConnStr and qualifies tables with the trimmed
 * warehouse database name. It fills a DataTable or reads rows, and maps the results to model
 * objects after the connection is released. Writes load an object through sgt, change it, then
 * call Zapisz and usually Zamknij, some inside an InsertObiektWrapper using block. PobierzIdCechy
 * turns a trait name into the id that UstawCecheTowaru assigns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using System.Windows.Forms;
using Alrizo.Types;
using Alrizo.Types.Interfaces;
using Alrizo.Tools;
using Alrizo.Baza;

namespace Alrizo.DbMagazyn
{
    /// <summary>
    /// Klasa odpowiedzialna za obs?ug? Bazy Subiekta (InsERT)
    /// </summary>
    public partial class SubiektMagazyn : Alrizo.Types.IMagazyn, IDisposable
    {
        /// <summary>
        /// Pobiera adres dostawy dla zamówienia.
        /// </summary>
        /// <param name="idZamowienia"></param>
        /// <returns></returns>
        public AdresDostawy PobierzAdresDostawyDlaZamowienia(int idZamowienia)
        {
            // Stays null when the order id matches no row, so callers get null rather than an
            // empty address object.
            AdresDostawy adresDostawy = null;

            DataTable tabela = new DataTable();

            using (SqlConnection polaczenie = new SqlConnection(Alrizo.Baza.Db.SqlConnStr))
            {
                SqlCommand polecenie = polaczenie.CreateCommand();

                // Uses the document's own delivery address history entry, and ISNULL falls back to
                // the recipient's entry when it has none. If neither id points at an adr_Historia
                // row, the inner join drops the row and the method returns null.
                string sql = $@"SELECT adrHist.adrh_Nazwa AS [Adres_Dostawy], adrHist.adrh_Miejscowosc AS [Adres_Miejscowosc]
                        FROM [{Db.Mag.MagazynDbName.Trim()}].dbo.dok__Dokument AS Z
                        INNER JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.adr_Historia AS adrHist ON adrHist.adrh_Id = ISNULL(Z.dok_AdresDostawyAdreshId, Z.dok_OdbiorcaAdreshId)
                        WHERE z.dok_Id = @IdZamowienia";

                polecenie.CommandText = sql;
                polecenie.Parameters.Add("@IdZamowienia", idZamowienia);

                SqlDataAdapter adapter = new SqlDataAdapter(polecenie);

                polaczenie.Open();
                adapter.Fill(tabela);
                polaczenie.Close();
            }

            // The table is filled inside the using block and read only after the connection is
            // disposed, so the mapping below never holds a connection open.
            if (tabela.Rows.Count > 0)
            {
                adresDostawy = new AdresDostawy();
                var row = tabela.Rows[0];
                // Each column is copied only when it holds a value, so a NULL column leaves its
                // property at the default. An address can therefore come back with a name but no
                // town, or the reverse.
                if (row["Adres_Dostawy"] != null && row["Adres_Dostawy"] != System.DBNull.Value)
                { adresDostawy.NazwaAdresu = row["Adres_Dostawy"] as string; }

                if (row["Adres_Miejscowosc"] != null && row["Adres_Miejscowosc"] != System.DBNull.Value)
                { adresDostawy.Miescowosc = row["Adres_Miejscowosc"] as string; }
            }

            return adresDostawy;
        }

        /// <summary>
        /// Sprawdza czy nie jest null dla bazy danych
        /// </summary>
        /// <param name="wartosc"></param>
        /// <returns></returns>
        public bool SprawdzCzyNieJestNull(object wartosc)
        {
            // Returns true only when the value is neither a CLR null nor DBNull.Value. For
            // example, a cell holding SQL NULL gives false and a cell holding 0 gives true.
            return wartosc == null || System.Convert.IsDBNull(wartosc) ? false : true;
        }

        /// <summary>
        /// Zwraca cechy towaru.
        /// </summary>
        /// <param name="idTowaru">ID towaru.</param>
        /// <returns>Lista cech towaru.</returns>
        public List<string> PobierzCechyTowaru(int idTowaru)
        {
            List<string> nazwyCech = new List<string>();

            DataTable tabela = new DataTable();

            using (SqlConnection polaczenie = new SqlConnection(Alrizo.Baza.Db.SqlConnStr))
            {
                SqlCommand polecenie = polaczenie.CreateCommand();

                // Returns one row per trait assigned to the product, taken from the link table
                // joined to the trait dictionary. A product without traits yields an empty list,
                // never null.
                string sql = $@"select ctw_Nazwa 
                    from [{Db.Mag.MagazynDbName.Trim()}].[dbo].[tw_CechaTw] inner join [{Db.Mag.MagazynDbName.Trim()}].[dbo].[sl_CechaTw] on ctw_id = cht_IdCecha
                    where cht_IdTowar = @IdTowaru
                ";

                polecenie.CommandText = sql;
                polecenie.Parameters.Add("@IdTowaru", idTowaru);

                SqlDataAdapter adapter = new SqlDataAdapter(polecenie);

                polaczenie.Open();
                adapter.Fill(tabela);
                polaczenie.Close();
            }

            foreach (DataRow row in tabela.Rows)
            {
                nazwyCech.Add(row[0].ToString());
            }

            return nazwyCech;
        }

        /// <summary>
        /// Batch variant that fetches traits for many products in one query, grouped by product id.
        /// Products without traits get no key at all, so lookups need ContainsKey or TryGetValue.
        /// Duplicate ids in the input do not duplicate names, because IN matches each row only
        /// once.
        /// </summary>
        public Dictionary<int, List<string>> PobierzCechyTowaru(List<int> listaTowarow)
        {
            Dictionary<int, List<string>> cechyTowarow = new Dictionary<int, List<string>>();
            // The ids are joined straight into the IN list rather than passed as parameters; an
            // empty list returns an empty dictionary without querying.
            if (listaTowarow.Count == 0)
                return cechyTowarow;
            string idTowarow = string.Join(",", listaTowarow);
            using (SqlConnection connection = new SqlConnection(Db.SqlConnStr))
            {
                SqlCommand command = connection.CreateCommand();
                string sql = $@"select cht_IdTowar as Id, ctw_Nazwa as Nazwa
                    from [{Db.Mag.MagazynDbName.Trim()}].[dbo].[tw_CechaTw] inner join [{Db.Mag.MagazynDbName.Trim()}].[dbo].[sl_CechaTw] on ctw_id = cht_IdCecha
                    where cht_IdTowar IN ({idTowarow})
                ";
                command.CommandText = sql;

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // A key is created on the first row seen for a product, and later rows append
                    // to that list in the order the reader returns them.
                    int idTowar = reader.GetInt32(reader.GetOrdinal("Id"));
                    if (!cechyTowarow.ContainsKey(idTowar))
                        cechyTowarow.Add(idTowar, new List<string>());

                    // GetString throws if a trait name is NULL, whereas the single-product
                    // overload converts each value with ToString.
                    string nazwaCechy = reader.GetString(reader.GetOrdinal("Nazwa"));
                    cechyTowarow[idTowar].Add(nazwaCechy);
                }
                connection.Close();
            }
            return cechyTowarow;
        }

        /// <summary>
        /// Metoda odpowiedzialna za ustawienie cechy dla towaru w Subiekcie.
        /// </summary>
        /// <param name="symbolTowaru"></param>
        /// <param name="nazwaCechy"></param>
        public bool UstawCecheTowaru(string symbolTowaru, string nazwaCechy)
        {
            // The trait is resolved by name first. An unknown name returns false without loading
            // the product.
            int? cechaId = PobierzIdCechy(nazwaCechy);

            if (!cechaId.HasValue)
            {
                return false;
            }

            InsERT.Towar towar = (InsERT.Towar)this.sgt.Towary.Wczytaj(symbolTowaru);
            bool usunieto = false;
            using (var cechyW = new InsertObiektWrapper<InsERT.TwCechy>(towar.Cechy))
            {
                // The loop only checks whether the trait is already assigned, and usunieto becomes
                // true on a match. The int-to-int? comparison cannot meet a null cechaId here
                // because of the check above.
                foreach (InsERT.TwCecha cecha in cechyW.Obiekt)
                {
                    if (cecha.Id == cechaId) { usunieto = true; }
                }
                if (!usunieto)
                {
                    // Dodaj runs only when the trait is missing, so repeated calls never assign it
                    // twice. The product is still saved and closed, and the method returns true
                    // either way.
                    cechyW.Obiekt.Dodaj(cechaId);
                }
                towar.Zapisz();
                towar.Zamknij();
            }
            return true;
        }

        /// <summary>
        /// Metoda do pobrania ID cechy w Magazynie.
        /// </summary>
        /// <param name="nazwaCechy"></param>
        /// <returns></returns>
        static int? PobierzIdCechy(string nazwaCechy)
        {
            int? id = null;
            DataTable tabela = new DataTable();

            using (SqlConnection polaczenie = new SqlConnection(Alrizo.Baza.Db.SqlConnStr))
            {
                SqlCommand polecenie = polaczenie.CreateCommand();

                // There is no ORDER BY, so if several dictionary entries share a name, which id
                // top 1 returns is left to the server. No match leaves id null.
                string sql = $@"select top 1 [ctw_Id] 
                    from [{Db.Mag.MagazynDbName.Trim()}].[dbo].[sl_CechaTw]
                    where [ctw_Nazwa] = @NazwaCechy
                ";

                polecenie.CommandText = sql;
                polecenie.Parameters.Add("@NazwaCechy", nazwaCechy);

                SqlDataAdapter adapter = new SqlDataAdapter(polecenie);

                polaczenie.Open();
                adapter.Fill(tabela);
                polaczenie.Close();
            }

            if (tabela.Rows.Count > 0)
            {
                id = Convert.ToInt32(tabela.Rows[0]["ctw_Id"]);
            }

            return id;
        }

        public void UsunWszystkieCechyTowaru(string symbolTowaru)
        {
            // Loads the product by symbol inside the wrapper so that it is disposed even if a
            // removal throws.
            using (var towarW = new InsertObiektWrapper<InsERT.Towar>(sgt.Towary.Wczytaj(symbolTowaru)))
            {
                // Counts down from Liczba to 1 because the collection is indexed from 1 here.
                // Removing from the end keeps every index still to be visited pointing at an
                // existing element.
                for (int i = towarW.Obiekt.Cechy.Liczba; i >= 1; i--)
                {
                    towarW.Obiekt.Cechy.Usun(towarW.Obiekt.Cechy[i]);
                }
                // Removals are saved before the object is closed. Nothing is persisted when Zapisz
                // is not reached.
                towarW.Obiekt.Zapisz();
                towarW.Obiekt.Zamknij();
            }
        }

        public List<RozchodZDostawy> WyliczRozchodyDostawDlaPozycjiDokumentu(int idPozycji)
        {
            List<RozchodZDostawy> rozchodySkojarzone = new List<RozchodZDostawy>();

            DataTable tabela = new DataTable();

            using (SqlConnection polaczenie = new SqlConnection(Alrizo.Baza.Db.SqlConnStr))
            {
                SqlCommand polecenie = polaczenie.CreateCommand();

                // Links each outgoing movement of the given position to the incoming movement it
                // draws from through mr_DoId. It then follows that to the incoming position and
                // its document, giving quantity, document number and serial number per delivery
                // drawn.
                string sql = $@"select rozchod.mr_Ilosc as Ilosc, pozycje.ob_TowId as PrzychodIdTowaru, pozycje.ob_Id as PrzychodPozycjaId, dokumenty.dok_Id as PrzychodDokumentId, 
                             dokumenty.dok_NrPelny, pozycje.ob_NumerSeryjny, rozchod.mr_DoId as IdDostawy
FROM [{Db.Mag.MagazynDbName.Trim()}].[dbo].[dok_MagRuch] rozchod inner join [{Db.Mag.MagazynDbName.Trim()}].[dbo].[dok_MagRuch] przychod on rozchod.mr_DoId = przychod.mr_Id
inner join [{Db.Mag.MagazynDbName.Trim()}].[dbo].[dok_Pozycja] pozycje on przychod.mr_PozId = pozycje.ob_Id
inner join [{Db.Mag.MagazynDbName.Trim()}].[dbo].[dok__Dokument] dokumenty on dokumenty.dok_Id = pozycje.ob_DokMagId
where rozchod.mr_PozId = @IdPozycji;

                ";

                polecenie.CommandText = sql;
                polecenie.Parameters.Add("@IdPozycji", idPozycji);

                SqlDataAdapter adapter = new SqlDataAdapter(polecenie);

                polaczenie.Open();
                adapter.Fill(tabela);
                polaczenie.Close();
            }

            foreach (DataRow row in tabela.Rows)
            {
                var rozchod = new RozchodZDostawy();
                rozchod.IdDokumentu = Convert.ToInt32(row["PrzychodDokumentId"]);
                rozchod.IdPozycjiDostawy = Convert.ToInt32(row["PrzychodPozycjaId"]);
                rozchod.Ilosc = Convert.ToDecimal(row["Ilosc"]);
                rozchod.NumerDokumentu = Convert.ToString(row["dok_NrPelny"]);
                rozchod.IdTowaru = Convert.ToInt32(row["PrzychodIdTowaru"]);

                // The serial number and delivery id are set only when present; otherwise they keep
                // the RozchodZDostawy defaults.
                if (!row.IsNull("ob_NumerSeryjny"))
                { rozchod.KodDostawy = Convert.ToString(row["ob_NumerSeryjny"]); }

                if (!row.IsNull("IdDostawy"))
                { rozchod.IdDostawy = Convert.ToInt32(row["IdDostawy"]); }

                // Rows from the same incoming document and position are merged by summing
                // quantities. For example, two movements of 2 and 3 from one delivery position
                // give one entry with Ilosc 5. The merged entry keeps the KodDostawy and IdDostawy
                // of the first row.
                var juzIstniejaceRozchody = rozchodySkojarzone.Where(r => r.IdDokumentu == rozchod.IdDokumentu && r.IdPozycjiDostawy ==
                rozchod.IdPozycjiDostawy).FirstOrDefault();

                if (juzIstniejaceRozchody == null)
                { rozchodySkojarzone.Add(rozchod); }
                else
                { juzIstniejaceRozchody.Ilosc += rozchod.Ilosc; }
            }

            return rozchodySkojarzone;
        }

        public List<Types.Modele.Dokumenty.Dokument> WyliczDokumentyRozchodoweDlaDokumentuPrzychodu(int idDokumentuPW)
        {
            List<Types.Modele.Dokumenty.Dokument> listaWczytanychDokumentowRozchodowych = new List<Types.Modele.Dokumenty.Dokument>();

            DataTable tabela = new DataTable();

            using (SqlConnection polaczenie = new SqlConnection(Alrizo.Baza.Db.SqlConnStr))
            {
                SqlCommand polecenie = polaczenie.CreateCommand();

                // Works in the opposite direction: it takes every position of the incoming
                // document, finds outgoing movements that draw from them, and returns the
                // documents holding those outgoing positions.
                string sql = $@"
select dokumenty.dok_NrPelny as Numer, dokumenty.dok_Id as Id
FROM [{Db.Mag.MagazynDbName.Trim()}].[dbo].[dok_MagRuch] rozchod inner join [{Db.Mag.MagazynDbName.Trim()}].[dbo].[dok_MagRuch] przychod on rozchod.mr_DoId = przychod.mr_Id
inner join [{Db.Mag.MagazynDbName.Trim()}].[dbo].[dok_Pozycja] pozycje on rozchod.mr_PozId = pozycje.ob_Id
inner join [{Db.Mag.MagazynDbName.Trim()}].[dbo].[dok__Dokument] dokumenty on dokumenty.dok_Id = pozycje.ob_DokMagId
where przychod.mr_PozId in ( select ob_id from [{Db.Mag.MagazynDbName.Trim()}].[dbo].dok_Pozycja where  ob_DokMagId = @IdDokumentuPW )
                ";

                polecenie.CommandText = sql;
                polecenie.Parameters.Add("@IdDokumentuPW", idDokumentuPW);

                SqlDataAdapter adapter = new SqlDataAdapter(polecenie);

                polaczenie.Open();
                adapter.Fill(tabela);
                polaczenie.Close();
            }

            foreach (DataRow row in tabela.Rows)
            {
                var dokument = new Types.Modele.Dokumenty.Dokument();
                dokument.Id = Convert.ToInt32(row["Id"]);
                dokument.Numer = Convert.ToString(row["Numer"]);

                // A row is skipped when an earlier entry matches its number or its id. Each
                // outgoing document therefore appears once, however many positions or movements
                // tie it to the incoming document.
                var arrayDokId = listaWczytanychDokumentowRozchodowych.Where(d => d.Numer == dokument.Numer || d.Id == dokument.Id).FirstOrDefault();

                if (arrayDokId == null)
                { listaWczytanychDokumentowRozchodowych.Add(dokument); }

            }

            return listaWczytanychDokumentowRozchodowych;
        }

        public void WycofajSkutekMagazynowy(int idDokumentu)
        {
            var dokument = sgt.SuDokumentyManager.WczytajDokument(idDokumentu);
            // Withdraws the stock effect by setting the status to
            // gtaSubiektDokumentStatusOdlozony, then saving and closing. WywolajSkutekMagazynowy
            // below applies the opposite status the same way.
            dokument.StatusDokumentu = InsERT.SubiektDokumentStatusEnum.gtaSubiektDokumentStatusOdlozony;
            dokument.Zapisz();
            dokument.Zamknij();
        }

        public void WywolajSkutekMagazynowy(int idDokumentu)
        {
            var dokument = sgt.SuDokumentyManager.WczytajDokument(idDokumentu);
            // Restores the stock effect by setting gtaSubiektDokumentStatusWywolany, then saving
            // and closing the document.
            dokument.StatusDokumentu = InsERT.SubiektDokumentStatusEnum.gtaSubiektDokumentStatusWywolany;
            dokument.Zapisz();
            dokument.Zamknij();

        }

        public void UstawGrupeTowaru(int towId, int grupaId)
        {
            // The product is loaded as dynamic, so GrupaId and Zapisz are bound at run time and a
            // wrong member name fails only when called. A null result skips the update silently.
            dynamic towar = sgt.TowaryManager.Wczytaj(towId);

            if (towar != null)
            {
                towar.GrupaId = grupaId;
                towar.Zapisz();
            }
        }

        private static void aktualizujPolaStandardowe(
            List<Tuple<int, string>> polaStandardowe,
            InsertObiektWrapper<InsERT.Towar> towar)
        {
            // Applies each (field number, value) pair in list order, so when the same number
            // appears twice the later value wins.
            foreach (var polessandardowe in polaStandardowe)
            {
                var numerPola = polessandardowe.Item1;
                var wartoscPola = polessandardowe.Item2;
                aktualizujPoleStandardowe(towar, numerPola, wartoscPola);
            }
        }

        private static void aktualizujPoleStandardowe(
            InsertObiektWrapper<InsERT.Towar> towar,
            int numerPola,
            string wartoscPola)
        {
            // Numbers 1 to 8 map to Pole1 to Pole8, and any other number falls through the switch
            // and is ignored without error. This method does not save, so changes stay on the
            // loaded object until the caller calls Zapisz.
            switch (numerPola)
            {
                case 1:
                    towar.Obiekt.Pole1 = wartoscPola;
                    break;
                case 2:
                    towar.Obiekt.Pole2 = wartoscPola;
                    break;
                case 3:
                    towar.Obiekt.Pole3 = wartoscPola;
                    break;
                case 4:
                    towar.Obiekt.Pole4 = wartoscPola;
                    break;
                case 5:
                    towar.Obiekt.Pole5 = wartoscPola;
                    break;
                case 6:
                    towar.Obiekt.Pole6 = wartoscPola;
                    break;
                case 7:
                    towar.Obiekt.Pole7 = wartoscPola;
                    break;
                case 8:
                    towar.Obiekt.Pole8 = wartoscPola;
                    break;
            }
        }
    }
}
