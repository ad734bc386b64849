/*
 * Reads document, product and lookup data from the SQL Server database named by sqlBaza, opening a
 * fresh connection from AppConnStr for each query. The list getters run a fill step and then hand
 * back DsMagazyn, while the order getter builds its own dataset. PobierzDokumenty is the main
 * path: it builds a WHERE clause from the type and filters, reads headers into a map keyed by
 * document id, and then loads positions into those headers with a second query on the same
 * connection. The private helpers translate between external numeric type ids, the enum passed in
 * as dokumentTyp and TypDokumentu, which is backed by the _mapaDokumentowSubiektNaAlrizo map.
 */
using System.Linq;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : Alrizo.Types.IMagazyn, System.IDisposable
    {
        public System.DateTime GetDokData(int argDokId)
        {
            // MinValue stays as the result when ExecuteScalar finds no row for the id and returns
            // null.
            System.DateTime result = System.DateTime.MinValue;
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(this.AppConnStr))
            {
                System.Data.SqlClient.SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = string.Format("\r\n                SELECT [dok_DataWyst] AS Data\r\n                  FROM [{0}].[dbo].[dok__Dokument]\r\n                 WHERE [dok_Id] = {1}\r\n\t\t\t    ", this.sqlBaza.Trim(), argDokId);
                cmd.Connection.Open();
                object dataWystawienia = cmd.ExecuteScalar();
                if (dataWystawienia != null)
                {
                    // The scalar goes through its string form before DateTime.Parse, so the text
                    // format of the value and the current culture must agree.
                    result = System.DateTime.Parse(dataWystawienia.ToString());
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }
            return result;
        }

        public void OznaczDokumentJakoRealizowanyWValrono(string numerDokumentu, string uwagi = null)
        {
        }

        public void UsunOznaczenieDokumentuJakoRealizowanegoWValrono(string numerDokumentu, string uwagi)
        {
        }

        public string GetDatabase()
        {
            return this.sqlBaza;
        }

        public string GetKateg(int argKategId)
        {
            return this.GetKategoria(argKategId);
        }

        public string[] PobierzListeNazwCechDlaTowarow()
        {
            return this.GetCechyTwName();
        }

        public Alrizo.Types.DatasetMagazyn PobierzKontrahentow()
        {
            // The fill step must run before DsMagazyn is read, because the getter returns that
            // property as it stands after the fill. The other getters below follow the same
            // fill-then-return order.
            this.FillKontrahenci();
            return this.DsMagazyn;
        }

        public Alrizo.Types.DatasetMagazyn PobierzKategorie()
        {
            this.FillKategorie();
            return this.DsMagazyn;
        }

        public Alrizo.Types.DatasetMagazyn PobierzMagazyny()
        {
            this.FillMagazyny();
            return this.DsMagazyn;
        }

        public Alrizo.Types.DatasetMagazyn PobierzOperatorow()
        {
            this.FillOperators();
            return this.DsMagazyn;
        }

        public Alrizo.Types.DatasetMagazyn PobierzPracownikow()
        {
            this.FillPracownicy();
            return this.DsMagazyn;
        }

        public Alrizo.Types.DatasetMagazyn PobierzTowary()
        {
            this.FillTowary();
            return this.DsMagazyn;
        }

        public System.Collections.Generic.IEnumerable<Alrizo.Types.Modele.Towary.Towar> PobierzTowary(int[] idTowarow)
        {
            return new System.Collections.Generic.List<Alrizo.Types.Modele.Towary.Towar>();
        }

        public System.Collections.Generic.Dictionary<int, string> PobierzPKWiUDlaTowarow(int[] idTowarow)
        {
            // The ids are joined into a comma list for the IN clause. For example, {3, 8} becomes
            // "3,8".
            string inStr = string.Join<int>(",", idTowarow);
            System.Collections.Generic.Dictionary<int, string> result = new System.Collections.Generic.Dictionary<int, string>();
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(this.AppConnStr))
            {
                System.Data.SqlClient.SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // The product table name comes from nazwaTabeliTowarow rather than being fixed, so
                // the same query serves whichever table that field names.
                cmd.CommandText = string.Format("\r\n                SELECT tw_Id AS IdTowaru, tw_PKWiU AS PKWiU\r\n                FROM [{0}].dbo.{2}               \r\n                WHERE tw_Id in ({1})\r\n\t\t\t", this.sqlBaza.Trim(), inStr, this.nazwaTabeliTowarow);
                cmd.Connection.Open();
                System.Data.SqlClient.SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    int idTowaru = rdr.GetInt32(0);
                    string pkwiu = string.Empty;
                    // A NULL PKWiU is stored as an empty string, so every id the query returns
                    // still gets an entry in the dictionary.
                    if (!rdr.IsDBNull(1))
                    {
                        pkwiu = rdr.GetString(1);
                    }
                    // Dictionary.Add throws if the same product id comes back twice.
                    result.Add(idTowaru, pkwiu);
                }
            }
            return result;
        }

        public Alrizo.Types.DatasetMagazyn PobierzZamowienia(string argTypZd, string argTypZk, Alrizo.Types.TypZamowienia argTyp, Alrizo.Types.StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, System.DateTime? dataOd, System.DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            // A new dataset is created on each call and passed to the fill helper as its target,
            // so this result is not DsMagazyn, which the other getters return.
            Alrizo.Types.DatasetMagazyn result = new Alrizo.Types.DatasetMagazyn();
            this.fillZamowieniaBezRezerwacji(argTypZd, argTypZk, argTyp, argStatus, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji, ladujCechyDokumnetow, result);
            return result;
        }

        /// <summary>
        /// Pobiera dokumenty określonego typu z określanym filtrem
        /// </summary>
        /// <param name="typDokumentu">Typ dokumentu</param>
        /// <param name="dataUtworzeniaOd"> Data utworzenia dokumentu od </param>
        /// <param name="dataUtworzeniaDo">Data utworzenia dokumentu do</param>
        /// <param name="dodatkoweFiltry">Filtry pozwalające ograniczyć wyniki do dokumentów, w których znajdują się m.in. towary o określonych id oraz obiekt zawierajacy dodatkowe informacje.</param>
        public System.Collections.Generic.IList<Alrizo.Types.Modele.Dokumenty.Dokument> PobierzDokumenty(Alrizo.Types.TypDokumentu typDokumentu, System.DateTime? dataUtworzeniaOd, System.DateTime? dataUtworzeniaDo, Alrizo.Types.Modele.Dokumenty.DodatkoweFiltryDokumentow dodatkoweFiltry)
        {
            // The map is keyed by dok_Id. It lets the position query below attach each position
            // row to its header in constant time.
            System.Collections.Generic.IDictionary<int, Alrizo.Types.Modele.Dokumenty.Dokument> mapa = new System.Collections.Generic.Dictionary<int, Alrizo.Types.Modele.Dokumenty.Dokument>();
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(this.AppConnStr))
            {
                System.Data.SqlClient.SqlCommand cmd = conn.CreateCommand();
                Alrizo.Baza.Param.GetMainTypDokumentu(typDokumentu);
                int idStandardowyTypu = 0;
                // If the type has no positive key in the type map, this returns 0 and the clause
                // below becomes "dok_typ = 0".
                idStandardowyTypu = this.PobierzTypDokumentu(typDokumentu);
                string whereClause = string.Format(" dok_typ = {0}", idStandardowyTypu);
                if (dataUtworzeniaOd.HasValue)
                {
                    // The date bounds are inclusive on both ends and are sent as typed DateTime
                    // parameters, not as text.
                    whereClause += string.Format(" AND dok_DataWyst >= @dataOd");
                    cmd.Parameters.Add("@dataOd", System.Data.SqlDbType.DateTime).Value = dataUtworzeniaOd.Value;
                }
                if (dataUtworzeniaDo.HasValue)
                {
                    whereClause += string.Format(" AND dok_DataWyst <= @dataDo");
                    cmd.Parameters.Add("@dataDo", System.Data.SqlDbType.DateTime).Value = dataUtworzeniaDo.Value;
                }
                if (dodatkoweFiltry != null)
                {
                    if (!string.IsNullOrEmpty(dodatkoweFiltry.Kontrahent))
                    {
                        whereClause += " AND kh_Symbol = @kontrahent";
                        cmd.Parameters.AddWithValue("@kontrahent", dodatkoweFiltry.Kontrahent);
                    }
                    // The EXISTS test keeps only documents that have at least one position with
                    // one of the given product ids. It links positions through the same column
                    // that the later position query uses, and that column is chosen by document
                    // type.
                    if (dodatkoweFiltry.IdTowarow.Count > 0)
                    {
                        string inStr = string.Join<int>(",", dodatkoweFiltry.IdTowarow);
                        string clause = string.Format(" AND EXISTS (SELECT pozycje.ob_Id from [{0}].dbo.dok_Pozycja pozycje where pozycje.ob_TowId in ({1}) and pozycje.{2} = [{0}].dbo.dok__Dokument.dok_Id )", this.sqlBaza.Trim(), inStr, WyliczPoleDlaPozycjiDlaTypuDokumentu(typDokumentu));
                        whereClause += clause;
                    }
                    if (dodatkoweFiltry.IdDokumentow.Count > 0)
                    {
                        string inStr2 = string.Join<int>(",", dodatkoweFiltry.IdDokumentow);
                        string clause2 = string.Format(" AND dok_Id IN ({0})", inStr2);
                        whereClause += clause2;
                    }
                    // Each number gets its own parameter, named @numer0, @numer1 and so on after
                    // the count so far. For two numbers, the clause is " AND dok_NrPelny IN
                    // (@numer0,@numer1)". A null number is sent as an empty string.
                    if (dodatkoweFiltry.NumeryDokumentow.Count > 0)
                    {
                        System.Collections.Generic.List<string> nazwyParametrow = new System.Collections.Generic.List<string>();
                        foreach (string numer in dodatkoweFiltry.NumeryDokumentow)
                        {
                            string nazwaParametru = "@numer" + nazwyParametrow.Count;
                            cmd.Parameters.AddWithValue(nazwaParametru, numer ?? string.Empty);
                            nazwyParametrow.Add(nazwaParametru);
                        }
                        string inStr3 = string.Join(",", nazwyParametrow);
                        string clause3 = string.Format(" AND dok_NrPelny IN ({0})", inStr3);
                        whereClause += clause3;
                    }
                    if (dodatkoweFiltry.IdMagazynow.Count > 0)
                    {
                        string inStr4 = string.Join<int>(",", dodatkoweFiltry.IdMagazynow);
                        string clause4 = string.Format(" AND dok_MagId IN ({0})", inStr4);
                        whereClause += clause4;
                    }
                    // The status filter compares dok_Status with the numeric value of Status.Value
                    // as written by string.Format.
                    if (dodatkoweFiltry.Status.HasValue)
                    {
                        string clause5 = string.Format(" AND dok_Status = {0}", dodatkoweFiltry.Status.Value);
                        whereClause += clause5;
                    }
                }
                cmd.CommandType = System.Data.CommandType.Text;
                // The headers are selected into the temporary table #ZamNag and then read back
                // from it in the same batch. The LEFT JOINs keep documents that have no recipient
                // or category, and for those rows Kontrahent comes back NULL.
                cmd.CommandText = string.Format("\r\n                SELECT \tdok_Id AS ID,\r\n                        dok_NrPelny AS Numer,                        \r\n\t\t                kh_Symbol AS Kontrahent,\r\n\t\t                dok_DataWyst AS DataWystawienia,\t\t                \r\n                        dok_NrPelnyOryg AS NrOryg,\r\n                        dok_MagId AS MagId,\r\n                        dok_Uwagi AS Uwagi,\r\n                        dok_Podtytul AS Podtytul,\r\n                        dok_KatId AS KategoriaDokumentu,\r\n                        dok_Waluta AS Waluta,\r\n                        dok_PlatTermin AS TerminPlatnosci,\r\n                        dok_Status AS Status\r\n                INTO #ZamNag\r\n\t\t\t\tFROM [{0}].dbo.dok__Dokument\r\n\t\t\t\tLEFT JOIN [{0}].dbo.kh__kontrahent ON kh_id = dok_OdbiorcaId\r\n\t\t\t\tLEFT JOIN [{0}].dbo.sl_Kategoria ON kat_id = dok_KatId\t                \r\n                WHERE {1}\r\n                \r\n                SELECT * FROM #ZamNag\r\n\t\t\t", this.sqlBaza.Trim(), whereClause);
                cmd.Connection.Open();
                // The using block closes this reader before the position query runs on the same
                // command and connection. A SqlConnection allows only one open reader unless
                // multiple active result sets are enabled.
                using (System.Data.SqlClient.SqlDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        Alrizo.Types.Modele.Dokumenty.Dokument dk = new Alrizo.Types.Modele.Dokumenty.Dokument();
                        // Id, MagId and DataWystawienia are converted without a DBNull check, so
                        // those columns must be non-null. The string columns go through
                        // Convert.ToString, which turns NULL into an empty string.
                        dk.Id = System.Convert.ToInt32(rdr["ID"]);
                        dk.Typ = typDokumentu;
                        dk.DataWystawienia = System.Convert.ToDateTime(rdr["DataWystawienia"]);
                        dk.Numer = System.Convert.ToString(rdr["Numer"]);
                        dk.Uwagi = System.Convert.ToString(rdr["Uwagi"]);
                        dk.Podtytul = System.Convert.ToString(rdr["Podtytul"]);
                        dk.SymbolKontrahenta = System.Convert.ToString(rdr["Kontrahent"]);
                        dk.MagazynId = System.Convert.ToInt32(rdr["MagId"]);
                        // The category id is resolved to text through GetKategoria only when it is
                        // present; otherwise KategoriaDokumentu keeps its default.
                        if (!rdr.IsDBNull(rdr.GetOrdinal("KategoriaDokumentu")))
                        {
                            int katId = System.Convert.ToInt32(rdr["KategoriaDokumentu"]);
                            dk.KategoriaDokumentu = this.GetKategoria(katId);
                        }
                        if (!rdr.IsDBNull(rdr.GetOrdinal("Status")))
                        {
                            int stat = System.Convert.ToInt32(rdr["Status"]);
                            // Raw status 0 or 3 maps to AKTYWNY and any other non-null value maps
                            // to ANULOWANY. A NULL status leaves Status unset.
                            if (stat == 3 || stat == 0)
                            {
                                dk.Status = new Alrizo.Types.Modele.Dokumenty.DokumentStatus?(Alrizo.Types.Modele.Dokumenty.DokumentStatus.AKTYWNY);
                            }
                            else
                            {
                                dk.Status = new Alrizo.Types.Modele.Dokumenty.DokumentStatus?(Alrizo.Types.Modele.Dokumenty.DokumentStatus.ANULOWANY);
                            }
                        }
                        if (!rdr.IsDBNull(rdr.GetOrdinal("TerminPlatnosci")))
                        {
                            System.DateTime termin = System.Convert.ToDateTime(rdr["TerminPlatnosci"]);
                            dk.TerminPlatnosci = new System.DateTime?(termin);
                        }
                        dk.Waluta = System.Convert.ToString(rdr["Waluta"]);
                        // Add throws if the header query returns the same dok_Id twice.
                        mapa.Add(dk.Id, dk);
                    }
                }
                // The position query runs only when at least one header was read, so an empty
                // result never produces an empty IN list.
                if (mapa.Keys.Count > 0)
                {
                    string wherein = string.Empty;
                    // This builds a comma list of the header ids. For example, keys 5 and 9 give
                    // "5,9".
                    foreach (int klucz in mapa.Keys)
                    {
                        if (string.IsNullOrEmpty(wherein))
                        {
                            wherein = klucz.ToString();
                        }
                        else
                        {
                            wherein = wherein + "," + klucz.ToString();
                        }
                    }
                    string polePozycji = WyliczPoleDlaPozycjiDlaTypuDokumentu(typDokumentu);
                    // Format slots 3 and 4 take the link column and the price column chosen for
                    // the document type. Lp takes the commercial line number and falls back to the
                    // warehouse line number when the commercial one is NULL.
                    cmd.CommandText = string.Format("\r\n                    \t\t\t\tSELECT \t{3} AS dokId,\r\n                                            ob_Id AS IdPozycji,\r\n                    \t\t                tw_Id AS IdTowaru,\r\n                    \t\t\t\t\t\ttw_Symbol AS SymbolTowaru,\r\n                    \t\t\t\t\t\ttw_Nazwa AS NazwaTowaru,\r\n                    \t\t\t\t\t\tIsNull(ob_Opis,'') AS Opis,\r\n                    \t\t\t\t\t\tob_IloscMag AS IloscTowaru,\r\n                                            ob_NumerSeryjny AS NumerPartii,\r\n                                            {4} AS Cena,\r\n                                            CASE WHEN ob_DokHanLp is null THEN ob_DokMagLp ELSE ob_DokHanLp END AS Lp \r\n                    \t\t\t\tFROM [{0}].dbo.dok_Pozycja p \r\n                                    JOIN [{0}].dbo.{2} ON tw_id = ob_TowId\r\n                    \t\t\t\tWHERE {3} in ({1})\r\n                                    \r\n                    \t\t\t", new object[]
                    {
                        this.sqlBaza.Trim(),
                        wherein,
                        this.nazwaTabeliTowarow,
                        polePozycji,
                        pobierzNazweKolumnyZCenaPozycji(typDokumentu)
                    });
                    using (System.Data.SqlClient.SqlDataReader rdr2 = cmd.ExecuteReader())
                    {
                        while (rdr2.Read())
                        {
                            Alrizo.Types.Modele.Dokumenty.PozycjaDokumentu pd = new Alrizo.Types.Modele.Dokumenty.PozycjaDokumentu();
                            int idDokumentu = System.Convert.ToInt32(rdr2["dokId"]);
                            pd.IdPozycji = System.Convert.ToInt32(rdr2["IdPozycji"]);
                            pd.IdTowaru = System.Convert.ToInt32(rdr2["IdTowaru"]);
                            pd.Ilosc = System.Convert.ToDecimal(rdr2["IloscTowaru"]);
                            pd.KodTowaru = System.Convert.ToString(rdr2["SymbolTowaru"]);
                            pd.NazwaTowaru = System.Convert.ToString(rdr2["NazwaTowaru"]);
                            pd.Opis = System.Convert.ToString(rdr2["Opis"]);
                            pd.NumerPartii = System.Convert.ToString(rdr2["NumerPartii"]);
                            pd.Lp = System.Convert.ToString(rdr2["Lp"]);
                            pd.Cena = System.Convert.ToDecimal(rdr2["Cena"]);
                            // Every position row has a header in the map, because the IN list was
                            // built from the map's keys.
                            mapa[idDokumentu].PozycjeDokumentow.Add(pd);
                        }
                    }
                }
            }
            // The returned list holds the documents that were read, each with the positions that
            // were attached to it.
            return mapa.Values.ToList<Alrizo.Types.Modele.Dokumenty.Dokument>();
        }

        private static string WyliczPoleDlaPozycjiDlaTypuDokumentu(Alrizo.Types.TypDokumentu typDokumentu)
        {
            // Positions of the warehouse types PZ, PW, WZ, RW and MM link to their document
            // through ob_DokMagId. Every other type, such as FS, FZ, ZD or ZK, uses the default
            // ob_DokHanId.
            string result = "ob_DokHanId";
            if (typDokumentu == Alrizo.Types.TypDokumentu.PZ ||
                 typDokumentu == Alrizo.Types.TypDokumentu.PW ||
                 typDokumentu == Alrizo.Types.TypDokumentu.WZ ||
                 typDokumentu == Alrizo.Types.TypDokumentu.RW ||
                 typDokumentu == Alrizo.Types.TypDokumentu.MM)
            {
                result = "ob_DokMagId";
            }
            return result;
        }

        private int PobierzTypDokumentu(Alrizo.Types.TypDokumentu typDokumentu)
        {
            int idStandardowyTypu = 0;
            // FirstOrDefault returns a default pair with Key 0 when no entry has this value. The
            // Key > 0 check therefore turns both that case and any non-positive key into 0. If
            // several keys map to the same type, the first one in enumeration order wins.
            System.Collections.Generic.KeyValuePair<int, Alrizo.Types.TypDokumentu> idPary = this._mapaDokumentowSubiektNaAlrizo.FirstOrDefault((System.Collections.Generic.KeyValuePair<int, Alrizo.Types.TypDokumentu> pair) => pair.Value == typDokumentu);
            if (idPary.Key > 0)
            {
                idStandardowyTypu = idPary.Key;
            }
            return idStandardowyTypu;
        }

        private Alrizo.Types.TypDokumentu? pobierzTypDokumentuWAlrizo(int idTypuDokumentuSubiekt)
        {
            Alrizo.Types.TypDokumentu? result = null;
            // This is the reverse lookup by external id. A missing id, or a key of 0 or less,
            // gives null instead of a type.
            System.Collections.Generic.KeyValuePair<int, Alrizo.Types.TypDokumentu> idPary = this._mapaDokumentowSubiektNaAlrizo.FirstOrDefault((System.Collections.Generic.KeyValuePair<int, Alrizo.Types.TypDokumentu> pair) => pair.Key == idTypuDokumentuSubiekt);
            if (idPary.Key > 0)
            {
                result = new Alrizo.Types.TypDokumentu?(idPary.Value);
            }
            return result;
        }

        private Alrizo.Types.TypDokumentu? pobierzTypDokumentuWAlrizoNaPodstawieEnum(InsERT.SubiektDokumentEnum dokumentTyp)
        {
            Alrizo.Types.TypDokumentu? result = null;
            // Nine enum members have a matching TypDokumentu. Any other member leaves the result
            // null, so callers must handle a missing type.
            switch (dokumentTyp)
            {
                case InsERT.SubiektDokumentEnum.gtaSubiektDokumentMM:
                    {
                        result = new Alrizo.Types.TypDokumentu?(Alrizo.Types.TypDokumentu.MM);
                        break;
                    }
                case InsERT.SubiektDokumentEnum.gtaSubiektDokumentPZ:
                    {
                        result = new Alrizo.Types.TypDokumentu?(Alrizo.Types.TypDokumentu.PZ);
                        break;
                    }
                case InsERT.SubiektDokumentEnum.gtaSubiektDokumentFZ:
                    {
                        result = new Alrizo.Types.TypDokumentu?(Alrizo.Types.TypDokumentu.FZ);
                        break;
                    }
                case InsERT.SubiektDokumentEnum.gtaSubiektDokumentRW:
                    {
                        result = new Alrizo.Types.TypDokumentu?(Alrizo.Types.TypDokumentu.RW);
                        break;
                    }
                case InsERT.SubiektDokumentEnum.gtaSubiektDokumentPW:
                    {
                        result = new Alrizo.Types.TypDokumentu?(Alrizo.Types.TypDokumentu.PW);
                        break;
                    }
                case InsERT.SubiektDokumentEnum.gtaSubiektDokumentWZ:
                    {
                        result = new Alrizo.Types.TypDokumentu?(Alrizo.Types.TypDokumentu.WZ);
                        break;
                    }
                case InsERT.SubiektDokumentEnum.gtaSubiektDokumentFS:
                    {
                        result = new Alrizo.Types.TypDokumentu?(Alrizo.Types.TypDokumentu.FS);
                        break;
                    }
                case InsERT.SubiektDokumentEnum.gtaSubiektDokumentZD:
                    {
                        result = new Alrizo.Types.TypDokumentu?(Alrizo.Types.TypDokumentu.ZD);
                        break;
                    }
                case InsERT.SubiektDokumentEnum.gtaSubiektDokumentZK:
                    {
                        result = new Alrizo.Types.TypDokumentu?(Alrizo.Types.TypDokumentu.ZK);
                        break;
                    }
            }
            return result;
        }

        private static int PobierzObiektIdDokumentu(Alrizo.Types.TypDokumentu typDokumentu)
        {
            int result = 0;
            // ZD yields -7, ZK yields -8 and every other type yields 0.
            if (typDokumentu == Alrizo.Types.TypDokumentu.ZD)
            {
                result = -7;
            }
            else
            {
                if (typDokumentu == Alrizo.Types.TypDokumentu.ZK)
                {
                    result = -8;
                }
            }
            return result;
        }
    }
}
