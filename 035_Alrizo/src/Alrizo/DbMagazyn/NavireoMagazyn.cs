/*
 * Reads and writes warehouse data for one company database, partly through direct SQL against the
 * database named by sqlBaza and partly through the managers of the nav object for goods,
 * contractors and documents. Lookups that go through nav first ask the manager whether the id or
 * code exists, then load the object, and fall back to empty, zero or false results when it does
 * not. Category and employee lookups share the DsMagazyn dataset as a cache that is filled lazily
 * the first time its table is found empty. PutDok works in a fixed order: it first shrinks the
 * listed reservation documents, then creates the new document, adds its lines, recalculates,
 * optionally runs an epilog and saves. After saving it writes prices back into the caller's array.
 * It also leaves nav.MagazynId set to the issuing warehouse.
 */
namespace Alrizo.DbMagazyn
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Data;
    using System.Threading;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using InsERT;
    using Alrizo.Tools;
    using Alrizo.Types;
    using Alrizo.Tools.Logowanie;
    
    public partial class NavireoMagazyn : IMagazyn, IDisposable
    {
        /// <summary>
        /// Builds a map from each pw_Pole field name (pwp_Nazwa) to its field column (pwp_Pole) for
        /// the given object type; no matching rows gives an empty map, and two rows with the same
        /// name make Dictionary.Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, string> PobierzNazwyCechTypuDokumentuDlaObiektId(int obiektId)
        {
            Dictionary<string, string> cechyDokumentów = new Dictionary<string, string>();

            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand comm = conn.CreateCommand();
                comm.Connection.Open();
                comm.CommandType = CommandType.Text;
                // The database name goes between the brackets and obiektId is written into the
                // text as an integer literal.
                comm.CommandText = 
                    string.Format(@"
                select pwp_Pole as 'pole', pwp_Nazwa as 'nazwa' from [{0}].dbo.pw_Pole where pwp_TypObiektu = {1}                
			", sqlBaza.Trim(), obiektId);

                using (SqlDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Column 1 (the name) is the key and column 0 (the field) the value, the
                        // reverse of the select order; GetString throws if either column is NULL.
                        cechyDokumentów.Add(reader.GetString(1), reader.GetString(0));
                    }
                }
                conn.Close();
            }

            return cechyDokumentów;
        }

        /// <summary>
        /// Reloads the Kategorie table of DsMagazyn with every sl_Kategoria row of kat_Typ 2,
        /// aliasing the columns to ID, Nazwa and Podtytul so they land in the matching dataset
        /// columns; GetKategId calls this when the table is empty.
        /// </summary>
        public void FillKategorie()
        {
            // Fill adds rows to whatever the table already holds, so it is cleared first to keep a
            // second call from leaving old or repeated rows.
            DsMagazyn.Kategorie.Clear();

            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand comm = conn.CreateCommand();
                comm.CommandType = CommandType.Text;
                comm.CommandText = 
                    string.Format(@"
                SELECT [kat_Id] AS ID
                      ,[kat_Nazwa] AS Nazwa
                      ,[kat_Podtytul] AS Podtytul
                  FROM [{0}].[dbo].[sl_Kategoria]
                 WHERE [kat_Typ] = 2
			    ", sqlBaza.Trim());

                comm.Connection.Open();
                SqlDataAdapter ad = new SqlDataAdapter(comm);
                ad.Fill(DsMagazyn, "Kategorie");
                ad.Dispose();
                comm.Connection.Close();
                comm.Dispose();
            }
        }

        /// <summary>
        /// Returns one column of the tw__Towar row with the given id as a string, choosing the
        /// column or price query by argPole; missing values give "0" for numeric fields and "" for
        /// text fields, and ids below 1 give "" without touching the database.
        /// </summary>
        public string GetTow(
			int argTowId, 
			int? magazynId, 
            Types.PoleTowaruEnum argPole)
        {
            czekaj(true);
            string wynik = "";
            // Ids 0 and below return here, after czekaj(true) has already been called.
            if (argTowId < 1)
                return "";
            using (SqlConnection conn = new SqlConnection(appConnStr))
            {
                SqlCommand comm = conn.CreateCommand();
                comm.CommandType = CommandType.Text;
				switch (argPole)
				{
					case PoleTowaruEnum.Symbol:
						comm.CommandText =
							string.Format(@"
                        SELECT tw_Symbol
                          FROM [{0}].[dbo].[tw__Towar]
                         WHERE [tw_Id] = {1}
			            ",
							sqlBaza.Trim(),
							argTowId);
						break;

					case PoleTowaruEnum.CzasWysylki:
						comm.CommandText =
							string.Format(@"
                        SELECT tw_CzasDostawy
                          FROM [{0}].[dbo].[tw__Towar]
                         WHERE [tw_Id] = {1}
			            ",
							sqlBaza.Trim(),
							argTowId);
						break;

					case PoleTowaruEnum.Nazwa:
						comm.CommandText =
							string.Format(@"
                        SELECT tw_Nazwa
                          FROM [{0}].[dbo].[tw__Towar]
                         WHERE [tw_Id] = {1}
			            ",
							sqlBaza.Trim(),
							argTowId);
						break;

					case PoleTowaruEnum.Jm:
						comm.CommandText =
							string.Format(@"
                        SELECT tw_JednMiary
                          FROM [{0}].[dbo].[tw__Towar]
						 WHERE [tw_Id] = {1}
			            ",
							sqlBaza.Trim(),
							argTowId);
						break;
                                        
					// StanMin and NajwiekszaMozliwaIlosc both read the same tw_Stanmin column.
					case PoleTowaruEnum.StanMin:
					case PoleTowaruEnum.NajwiekszaMozliwaIlosc:
						comm.CommandText =
							string.Format(@"
                        SELECT tw_Stanmin
                          FROM [{0}].[dbo].[tw__Towar]
						 WHERE [tw_Id] = {1}
			            ",
							sqlBaza.Trim(),
							argTowId);
						break;
                    // Goods whose tw_Rodzaj is 2 take tc_CenaNetto1 straight from tw_Cena; every
                    // other kind, including an id with no tw__Towar row (where @Rodzaj is NULL and
                    // the IF is false), gets its price from spSub_CenyPoziom_1 through the @Cena
                    // output. The closing SELECT returns that one value to ExecuteScalar.
                    case PoleTowaruEnum.Cena:
                        comm.CommandText = 
                            string.Format(@"
DECLARE @RC int
DECLARE @TowId int
DECLARE @Cena money
DECLARE @Rodzaj int

SET @TowId = {1}
SET @Rodzaj = (SELECT tw_Rodzaj FROM [{0}].[dbo].tw__Towar WHERE tw_id=@TowId) 

IF (@Rodzaj=2)
 BEGIN
	SET @Cena = (SELECT tc_CenaNetto1 FROM [{0}].[dbo].tw_Cena WHERE tc_IdTowar=@TowId)
 END
ELSE
 BEGIN
	EXECUTE @RC = [{0}].[dbo].[spSub_CenyPoziom_1] 
	   @TowId
	  ,@Cena OUTPUT
 END

SELECT @Cena
						",
							sqlBaza.Trim(),
							argTowId);
						break;
				}

                comm.Connection.Open();
                // ExecuteScalar yields null when no row comes back and DBNull.Value when the first
                // column is NULL; both cases are handled below.
                object obj = comm.ExecuteScalar();
                comm.Connection.Close();
                comm.Dispose();
                if (
					obj == null 
					|| obj == DBNull.Value
					)
				{
					// Numeric fields turn a missing value into 0, so the result is "0"; Symbol,
					// Nazwa and Jm become "".
					if (argPole == PoleTowaruEnum.Cena
						|| argPole == PoleTowaruEnum.StanMin
						|| argPole == PoleTowaruEnum.NajwiekszaMozliwaIlosc
						|| argPole == PoleTowaruEnum.CzasWysylki
						)
					{
						obj = 0;
					}
					else
					{
						obj = "";
					}
				}
                else
                {
					// These unboxing casts need the column to arrive exactly as int (CzasWysylki)
					// or decimal (Cena, NajwiekszaMozliwaIlosc); any other boxed type throws
					// InvalidCastException. StanMin is not listed, so its value goes straight to
					// obj.ToString().
					if (argPole == PoleTowaruEnum.Cena
						|| argPole == PoleTowaruEnum.NajwiekszaMozliwaIlosc
						|| argPole == PoleTowaruEnum.CzasWysylki
						)
					{
						if (argPole == PoleTowaruEnum.CzasWysylki)
						{
							obj = ((int)obj).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
						}
						else
						{
							// A money value such as 12.5000 becomes "12,5000" under a culture with
							// a comma separator and "12.5000" under one with a point, so callers
							// parsing it must use the same culture.
							obj = ((decimal)obj).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
						}
					}
                }
                wynik = obj.ToString();
            }
            return wynik;
        }

        /// <summary>
        /// True only when the value is neither null nor DBNull; used before converting optional ids
        /// read from loaded objects.
        /// </summary>
        private bool SprawdzCzyNieJestNull(object wartosc)
        {
            return wartosc != null && !Convert.IsDBNull(wartosc);
        }

        /// <summary>
        /// Loads the goods object by id through nav.TowaryManager and copies its fields into the
        /// out parameters. When the product does not exist or loading fails, it returns false with
        /// empty strings, zero prices, null features and kind Towar. After a successful load it
        /// returns true, and any later exception reaches the caller unchanged through the rethrow.
        /// </summary>
        public bool GetTowRow(
			int argTowId, 
			out string argKod, 
			out string argNazwa,
			out string argGrupa,
			out string argOpis,
            out string argJm, 
            out decimal argCenaZ, 
            out CechaStru[] argCechy,
			out decimal argCenaEwid,
			out Types.RodzajTowaru argRodzaj)
        {
			// The manager's Wczytaj is called with this long copy of the id, while Istnieje gets
			// the int.
			long magId = long.Parse(argTowId.ToString());
			czekaj(true);
			Towar trw=null;
			try
            {
				// A failed load is treated like a missing product, so both give the false result
				// below.
				if (nav.TowaryManager.Istnieje(argTowId))
                { 	
					try
					{
					trw = (Towar)nav.TowaryManager.Wczytaj(magId);
					}
					catch 
					{
						trw = null;
					}
				}
				
				if (trw==null)
				{
					argKod = "";
					argNazwa = "";
					argGrupa = "";
					argOpis = "";
					argJm = "";
					argCenaZ = 0;
					argCechy = null;
					argCenaEwid = 0;
					argRodzaj = Types.RodzajTowaru.Towar;
					return false;
				}
				argKod = trw.Symbol.ToString();
				argNazwa = trw.Nazwa.ToString();
				argOpis = trw.Opis.ToString();

				// Maps the stored kind: 1 to Towar, 2 to Usluga, 4 to KomplementTowaru, 8 to
				// Zestaw; any other value also falls back to Towar.
				switch ((int) trw.Rodzaj)
				{
					case 1:
						argRodzaj = Types.RodzajTowaru.Towar;
						break;
						
					case 2:
						argRodzaj = Types.RodzajTowaru.Usluga;
						break;

					case 4:
						argRodzaj = Types.RodzajTowaru.KomplementTowaru;
						break;

					case 8:
						argRodzaj = Types.RodzajTowaru.Zestaw;
						break;

					default:
						argRodzaj = Types.RodzajTowaru.Towar;
						break;
				}

                argGrupa = "";
                // The group name is looked up only for a non-null, non-DBNull, positive GrupaId;
                // otherwise argGrupa stays "".
                if (trw.GrupaId != null
                    && trw.GrupaId != DBNull.Value)
                {
                    int idGrupy = int.Parse(trw.GrupaId.ToString());
                    if (idGrupy > 0)
                    {
                        argGrupa = getGrupa(idGrupy);
                    }
                }
                argJm = trw.Miary.Podstawowa.ToString();
                argCenaEwid = 0;
				// Special services take both prices from the net value of price entry 1, and a
				// parse failure leaves both at 0. Other goods take the purchase price from the
				// Wartosc of purchase entry 1, where a failure is not caught. They take the
				// evidence price from CenaKartotekowa, where a failure leaves 0. ToString and
				// Parse both use the current culture, so the round trip keeps the value.
				if ((TowarRodzajEnum)trw.Rodzaj == TowarRodzajEnum.gtaTowarRodzajUslugaSpecjalna)
				{
					try
					{
						argCenaEwid = decimal.Parse(((TwCena)trw.Ceny[1]).Netto.ToString());
					}
					catch
					{}
					argCenaZ = argCenaEwid;
				}
				else
				{
					TwZakup z = (TwZakup)trw.Zakupy[1];
					argCenaZ = decimal.Parse(z.Wartosc.ToString());
					try
					{
						argCenaEwid = decimal.Parse(trw.CenaKartotekowa.ToString());
					}
					catch
					{}
				}
				// Always eight feature entries: index i gets the name "Cecha" followed by i+1 and
				// the text of Pole1 to Pole8 in order.
				int cnt = 8;
				argCechy = new CechaStru[cnt];
				argCechy[0].Nazwa = "Cecha1";
				argCechy[0].Cecha = trw.Pole1.ToString();
				argCechy[1].Nazwa = "Cecha2";
				argCechy[1].Cecha = trw.Pole2.ToString();
				argCechy[2].Nazwa = "Cecha3";
				argCechy[2].Cecha = trw.Pole3.ToString();
				argCechy[3].Nazwa = "Cecha4";
				argCechy[3].Cecha = trw.Pole4.ToString();
				argCechy[4].Nazwa = "Cecha5";
				argCechy[4].Cecha = trw.Pole5.ToString();
				argCechy[5].Nazwa = "Cecha6";
				argCechy[5].Cecha = trw.Pole6.ToString();
				argCechy[6].Nazwa = "Cecha7";
				argCechy[6].Cecha = trw.Pole7.ToString();
				argCechy[7].Nazwa = "Cecha8";
				argCechy[7].Cecha = trw.Pole8.ToString();
				return true;
				
			}
			catch (Exception)
			{
				throw;
			}
		}

        /// <summary>
        /// Returns the symbol of the product's supplier, or null when the product is missing, has
        /// no DostawcaId, the contractor cannot be loaded or its symbol is null.
        /// </summary>
        public string GetDefaultKontrahentKodForTowar(int argTowarId)
        {
            string argDefaultKodKontrahenta = null;
            Towar trw = getTowRowById(argTowarId);
            if (trw != null)
            {
                if (SprawdzCzyNieJestNull(trw.DostawcaId))
                {
                    Kontrahent kh = getKontrahentById(Convert.ToInt32(trw.DostawcaId));
                    if (kh != null && kh.Symbol != null)
                    {
                        argDefaultKodKontrahenta = kh.Symbol.ToString();
                    }
                }
            }
            return argDefaultKodKontrahenta;
        }

        /// <summary>
        /// Same exists-then-load pattern as GetTowRow, returning null for a missing id or a failed
        /// load instead of out defaults.
        /// </summary>
        private Towar getTowRowById(int argTowId)
        {
            Towar trw = null;
            if (nav.TowaryManager.Istnieje(argTowId))
            {
                try
                {
                    trw = (Towar)nav.TowaryManager.Wczytaj(argTowId);
                }
                catch
                {
                    trw = null;
                }
            }
            return trw;
        }

        /// <summary>
        /// Contractor counterpart of getTowRowById: null for a missing id or a failed load.
        /// </summary>
        private Kontrahent getKontrahentById(int kontrahentId)
        {
            Kontrahent kh = null;
            if (nav.KontrahenciManager.Istnieje(kontrahentId))
            {
                try
                {
                    kh = (Kontrahent)nav.KontrahenciManager.Wczytaj(kontrahentId);
                }
                catch
                {
                    kh = null;
                }
            }
            return kh;
        }

        /// <summary>
        /// Loads a contractor by id and returns its symbol and name; a missing contractor or failed
        /// load gives null for both and false.
        /// </summary>
        public bool GetKhRow(int argKhId, out string argSymbol, out string argNazwa)
        {
            czekaj(true);
            long kontrId = long.Parse(argKhId.ToString());
            Kontrahent trw = null;
            if (nav.KontrahenciManager.Istnieje(kontrId))
            {
                try
                {
                    trw = (Kontrahent)nav.KontrahenciManager.Wczytaj(kontrId);
                }
                catch
                {
                    trw = null;
                }
            }
            if (trw == null)
            {
                argSymbol = null;
                argNazwa = null;
                return false;
            }
            argSymbol = trw.Symbol.ToString();
            argNazwa = trw.Nazwa.ToString();
            return true;
        }

		/// <summary>
		/// Returns the id of the contractor with the given code, or 0 when the code does not exist;
		/// the id is read by parsing the string form of Identyfikator.
		/// </summary>
		public int GetKhByKod(string argKod)
		{
			czekaj(true);
			int argKhId =0;
			if (!nav.KontrahenciManager.Istnieje(argKod.ToString()))
				return 0;
			Kontrahent trw = (InsERT.Kontrahent)nav.KontrahenciManager.Wczytaj(argKod.ToString());
			if (trw!=null)
			{
				argKhId = int.Parse(trw.Identyfikator.ToString());
			}
			return argKhId;
		}

        /// <summary>
        /// Goods counterpart of GetKhByKod: 0 for an unknown code, otherwise the parsed
        /// Identyfikator.
        /// </summary>
        public int GetTowByKod(string argKod)
        {
			czekaj(true);
			int argTowId = 0;
			if (!nav.TowaryManager.Istnieje(argKod.ToString()))
				return 0;
			czekaj(true);
			Towar trw = (InsERT.Towar)nav.TowaryManager.Wczytaj(argKod.ToString());
			if (trw!=null)
			{
				czekaj(true);
				string argTowIdStr = trw.Identyfikator.ToString();
				argTowId = int.Parse(argTowIdStr);
			}
			return argTowId;
		}

		/// <summary>
		/// Looks up one name field of an employee in the cached Pracownicy table, filling it first
		/// when empty. An unknown id or an unhandled field gives "". If the table is still empty
		/// after filling, the fill is tried again on every call.
		/// </summary>
		public string GetPrac(int argPracId, PolePracownikaEnum argPole)
		{
			string wynik="";
            if (DsMagazyn.Pracownicy.Rows.Count == 0)
            {
                FillPracownicy();
            }
            // Takes the first row with the matching ID, or null when there is none.
            DatasetMagazyn.PracownicyRow pracRow = DsMagazyn.Pracownicy.Cast<DatasetMagazyn.PracownicyRow>().Where(p => p.ID == argPracId).FirstOrDefault();
			if (pracRow != null)
			{
				switch (argPole)
				{
					case PolePracownikaEnum.Kod:
						wynik = pracRow.Kod;
						break;

					case PolePracownikaEnum.Imie:
						wynik = pracRow.Imie;
						break;

					case PolePracownikaEnum.ImieNazwisko:
						wynik = pracRow.ImieNazwisko;
						break;

					case PolePracownikaEnum.Nazwisko:
						wynik = pracRow.Nazwisko;
						break;

					case PolePracownikaEnum.NazwiskoImie:
						wynik = pracRow.NazwiskoImie;
						break;
				}
			}
			return wynik;
		}

		/// <summary>
		/// Creates and saves one warehouse document of the type named by argTypDok, after first
		/// reducing the listed reservation documents by the quantities being issued. Header fields
		/// are set from the arguments, each line with a positive quantity is added, the document is
		/// recalculated, optionally shown for editing and passed to the epilog, then saved. Once
		/// saved, its number, id and values fill the out parameters, and the final line prices are
		/// copied back into argZawDok. An unknown type code or contractor throws ArgumentException.
		/// </summary>
		public void PutDok(
			string argTypDok
            , string argKateg
            , List<int> dokumentyRezerwacjiId
			, int argMag
			, ref ZawDok[] argZawDok
			, string argOpis
			, out int argDokId
            , out string argDokNr
			, out decimal argWart
			, out decimal argKoszt
			, string argKodOdb
			, int argMag2
			, bool argWszystko
			, IEpilogDokumentu argEpilog
			, bool argPodwojnyZapRw
            , bool czyWyswietlacDokumenty
            , DateTime? dataRealizacji
            , int? idPracownikaOdbiorcy                = null
            , int? idUzytkownikaWystawiajacego         = null
            , string numerOryginalny                   = null
        )
        {
            // Defaults that stay in place when no line is added and nothing is saved.
            argDokNr = "";
            argDokId = 0;
            argWart = 0.00M;
            argKoszt = 0;
			czekaj(true);
			// Category id by name; 0 for an unknown name, in which case the document keeps no
			// category.
			int argKategId = GetKategId(argKateg);
            _logger.Trace(string.Format("Wystawianie dokumentu - magazyn : {0}|| typ : {1}|| data : {2}", argMag, argTypDok, DataDokumentow));
            // Set before any document is loaded or created and not restored at the end, so later
            // calls see this warehouse.
            nav.MagazynId = argMag;
			SubiektDokumentEnum typDok;
            
			bool rabatPozycje = false;
            bool czyZaliczkaTrue = false;
            switch (argTypDok)
			{
				// mm
				case "MM":
					typDok = SubiektDokumentEnum.gtaSubiektDokumentMM;
					break;

				// rw
				case "RW":
					typDok = SubiektDokumentEnum.gtaSubiektDokumentRW;
					break;

				// pw
				case "PW":
                    typDok = SubiektDokumentEnum.gtaSubiektDokumentPW;
                    // A PW with exactly one line whose product is a special service becomes a PK
                    // document instead.
                    if (argZawDok.Length == 1)
                    {
                        int towarId = argZawDok[0].TowId;
                        if (nav.TowaryManager.Istnieje(towarId))
                        {
                            Towar tow = nav.TowaryManager.WczytajTowar(towarId);
                            if (tow != null
                                && (TowarRodzajEnum)tow.Rodzaj == TowarRodzajEnum.gtaTowarRodzajUslugaSpecjalna)
                            {
                                typDok = SubiektDokumentEnum.gtaSubiektDokumentPK;
                            }
                        }
                    }
					break;

				// wz
				case "WZ":
					typDok = SubiektDokumentEnum.gtaSubiektDokumentWZ;
					// rabatPozycje (and czyZaliczkaTrue for ZK) later zero the advance and cash
					// payment amounts after recalculation.
					rabatPozycje = true;
					break;

                case "ZD":
                    typDok = SubiektDokumentEnum.gtaSubiektDokumentZD;
                    rabatPozycje = true;
                    break;

                case "ZK":
                    typDok = SubiektDokumentEnum.gtaSubiektDokumentZK;
                    rabatPozycje = true;
					czyZaliczkaTrue = true;
                    break;

                case "PZ":
                    typDok = SubiektDokumentEnum.gtaSubiektDokumentPZ;
                    rabatPozycje = true;
                    break;

                default:
					throw new ArgumentException("Błędny typ dokumentu");
			}

            // For WZ, PZ, ZD and ZK an unknown contractor code stops the call before any
            // reservation or new document is touched.
            if ((typDok == SubiektDokumentEnum.gtaSubiektDokumentWZ || typDok == SubiektDokumentEnum.gtaSubiektDokumentPZ
                || typDok == SubiektDokumentEnum.gtaSubiektDokumentZD || typDok == SubiektDokumentEnum.gtaSubiektDokumentZK)
                && !nav.KontrahenciManager.Istnieje(argKodOdb))
                throw new ArgumentException("Nieznany kod kontrahenta");

            /// usunięcie starych rezerwacji dokumentu 
            bool czyDokumentyRezerwacjiIstnieja = dokumentyRezerwacjiId.Any();
            // With an empty id list the reservation step is skipped entirely.
            if (czyDokumentyRezerwacjiIstnieja)
            {
                // Sums the quantities per product across all lines being issued. The total is used
                // up as reservation lines of every document are reduced, so it is taken off once.
                var groupedByTowar = argZawDok.GroupBy(zd => zd.TowId).ToDictionary(g => g.Key, g => g.Sum(zd => zd.Ilosc));
                // Ids that do not exist are skipped. The remaining per-product totals carry from
                // one document to the next in list order, so earlier documents are reduced first.
                foreach (int idDokumentuRezerwacji in dokumentyRezerwacjiId)
                {
                    if (nav.SuDokumentyManager.Istnieje(idDokumentuRezerwacji))
                    {
                        SuDokument dokToEdit = (SuDokument)nav.SuDokumentyManager.Wczytaj(idDokumentuRezerwacji);
                        if (dokToEdit != null)
                        {
                            // Only documents whose ObiektId is WZ, ZD or ZK get their payment
                            // amounts cleared below.
                            bool czyRezerwacja = dokToEdit.ObiektId == (int)SubiektDokumentEnum.gtaSubiektDokumentWZ || 
                                dokToEdit.ObiektId == (int)SubiektDokumentEnum.gtaSubiektDokumentZD ||
                                dokToEdit.ObiektId == (int)SubiektDokumentEnum.gtaSubiektDokumentZK;
                            
                            // Automatic recalculation is off while quantities change, and Przelicz
                            // runs once afterwards.
                            dokToEdit.AutoPrzeliczanie = false;

                            List<SuPozycja> toDelete = new List<SuPozycja>();
                            // Positions are numbered from 1 to Liczba; lines are only collected
                            // here and deleted after the loop, so removal cannot shift the indexes
                            // being walked.
                            for (int p = 1; p <= dokToEdit.Pozycje.Liczba; p++)
                            {
                                SuPozycja poz = (SuPozycja)dokToEdit.Pozycje.Element[p];
                                int towarIdZPozycji = (int)poz.TowarId;
                                if (groupedByTowar.ContainsKey((int)towarIdZPozycji))
                                {
                                    decimal ilPrzekazana = groupedByTowar[towarIdZPozycji];
                                    // Example: 10 units issued of a product; a line of 4 is zeroed
                                    // and marked for deletion, leaving 6; a next line of 9 becomes
                                    // 3, leaving 0. Later lines of that product then lose nothing,
                                    // since 0 is not at least their quantity and subtracting 0
                                    // keeps them.
                                    if (ilPrzekazana >= (decimal)poz.IloscJm)
                                    {
                                        groupedByTowar[towarIdZPozycji] = ilPrzekazana - (decimal)poz.IloscJm;
                                        poz.IloscJm = 0;
                                        toDelete.Add(poz);
                                    }
                                    else
                                    {
                                        poz.IloscJm = (decimal)poz.IloscJm - ilPrzekazana;
                                        groupedByTowar[towarIdZPozycji] = 0;
                                    }
                                }
                            }

                            toDelete.ForEach(poz => poz.Usun());

                            dokToEdit.Przelicz();
                            dokToEdit.AutoPrzeliczanie = true;

                            if (czyRezerwacja)
                            {
                                dokToEdit.PlatnoscGotowkaKwota = 0;
                                dokToEdit.ZaliczkaKwota = 0;
                            }

                            // A document that still has lines is saved and closed; one left with
                            // no lines is saved and then deleted. A document with no matching
                            // product is still saved.
                            if (dokToEdit.Pozycje.Liczba > 0)
                            {
                                dokToEdit.Zapisz();
                                dokToEdit.Zamknij();
                            }
                            else
                            {
                                dokToEdit.Zapisz();
                                dokToEdit.Usun(false);
                            }
                        }
                    }
                }
            }

            /// dodanie dokumentu
            SuDokument dok = null;
            // ZK and PK are created through the general method that takes the document type.
            if (typDok == SubiektDokumentEnum.gtaSubiektDokumentRW)
            {
                dok = nav.SuDokumentyManager.DodajRW();
            }
            else if (typDok == SubiektDokumentEnum.gtaSubiektDokumentPW)
            {
                dok = nav.SuDokumentyManager.DodajPW();
            }
            else if (typDok == SubiektDokumentEnum.gtaSubiektDokumentWZ)
            {
                dok = nav.SuDokumentyManager.DodajWZ();
            }
            else if (typDok == SubiektDokumentEnum.gtaSubiektDokumentZD)
            {
                dok = nav.SuDokumentyManager.DodajZD();
            }
            else if (typDok == SubiektDokumentEnum.gtaSubiektDokumentMM)
            {
                dok = nav.SuDokumentyManager.DodajMM();
            }
            else if (typDok == SubiektDokumentEnum.gtaSubiektDokumentPZ)
            {
                dok = nav.SuDokumentyManager.DodajPZ();
            }
            else if (typDok == SubiektDokumentEnum.gtaSubiektDokumentZK
                || typDok == SubiektDokumentEnum.gtaSubiektDokumentPK)
            {
                dok = (SuDokument)nav.SuDokumentyManager.Dodaj(typDok);
            }
            else
            {
                throw new ArgumentException("Błędny typ dokumentu");
            }

            // MM moves stock from argMag to argMag2.
            if (argTypDok == "MM")
            {
                dok.MagazynNadawczyId = argMag;
                dok.MagazynOdbiorczyId = argMag2;
            }

            if (idPracownikaOdbiorcy != null)
            {
                // Stores the employee's full name; an unknown employee gives "".
                dok.Odebral = GetPrac(idPracownikaOdbiorcy.Value, PolePracownikaEnum.ImieNazwisko);
            }

            // WZ, PK and PZ set both recipient and contractor; ZD and ZK below set only the
            // contractor.
            if (typDok == SubiektDokumentEnum.gtaSubiektDokumentWZ
                || typDok == SubiektDokumentEnum.gtaSubiektDokumentPK
                || typDok == SubiektDokumentEnum.gtaSubiektDokumentPZ)
            {
                Kontrahent odbiorca;
                if (nav.KontrahenciManager.Istnieje(argKodOdb))
                {
                    odbiorca = (Kontrahent)nav.KontrahenciManager.Wczytaj(argKodOdb);
                }
                else
                {
                    odbiorca = null;
                }
                // The contractor code was checked before any change was made.
                dok.OdbiorcaId = odbiorca.Identyfikator;
                dok.KontrahentId = odbiorca.Identyfikator;
            }
            if (typDok == SubiektDokumentEnum.gtaSubiektDokumentZD
                || typDok == SubiektDokumentEnum.gtaSubiektDokumentZK)
            {
                Kontrahent odbiorca;
                if (nav.KontrahenciManager.Istnieje(argKodOdb))
                {
                    odbiorca = (Kontrahent)nav.KontrahenciManager.Wczytaj(argKodOdb);
                }
                else
                {
                    odbiorca = null;
                }
                dok.KontrahentId = odbiorca.Identyfikator;
            }
            // DateTime.Now is read at this moment, so the two match only to the tick, and in
            // practice any DataDokumentow is written to the document.
            if (DataDokumentow != DateTime.Now)
            {
                dok.DataWystawienia = DataDokumentow;
            }

            if (dataRealizacji != null)
            {
                dok.TerminRealizacji = dataRealizacji.Value;
            }

            // PadRight(501) guarantees more than 500 characters so Remove(500) cannot throw.
            // Example: "abc" is padded to 501 characters, cut to 500, and trimmed back to "abc". A
            // 600-character text keeps its first 500, and Trim also drops the text's own edge
            // spaces.
            dok.Uwagi = argOpis.PadRight(501).Remove(500).Trim();

            if (argKategId > 0)
            {
                dok.KategoriaId = argKategId;
            }

            // Lines are added without recalculating each time; Przelicz runs once after the loop.
            dok.AutoPrzeliczanie = false;
            using (InsertObiektWrapper<InsERT.SuPozycje> insPozycje = new InsertObiektWrapper<InsERT.SuPozycje>(dok.Pozycje))
            {
                for (int i = 0; i < argZawDok.Length; i++)
                {
                    czekaj(true);
                    decimal argIlosc = argZawDok[i].Ilosc;
                    // Lines with zero or negative quantity are skipped without error.
                    if (argIlosc > 0)
                    {
                        _logger.Trace(string.Format("Dodawanie pozycji {0}-{1}", argZawDok[i].TowId, argZawDok[i].Kod));
                        _logger.Trace(string.Format("Zawartość pozycji : {0}", argZawDok[i].ToString()));
                        try
                        {
                            using (InsertObiektWrapper<InsERT.SuPozycja> pozycja = new InsertObiektWrapper<InsERT.SuPozycja>((InsERT.SuPozycja)insPozycje.Obiekt.Dodaj(argZawDok[i].TowId)))
                            {
                                if (pozycja.Obiekt != null)
                                {
                                    pozycja.Obiekt.Jm = argZawDok[i].Jm;
                                    // IdDostawy 0 sets the quantity directly; any other value
                                    // takes the quantity from that delivery through Dysponuj.
                                    if (argZawDok[i].IdDostawy == 0)
                                    {
                                        pozycja.Obiekt.IloscJm = argIlosc;
                                    }
                                    else
                                    {
										pozycja.Obiekt.Dysponuj(argZawDok[i].IdDostawy, argIlosc);
                                    }
                                    pozycja.Obiekt.Opis = argZawDok[i].Opis;
                                    if (argZawDok[i].TerminPrzydatnosci != null)
                                    {
										pozycja.Obiekt.Termin = argZawDok[i].TerminPrzydatnosci;
                                    }
									// Batch numbers are stored only for the incoming document
									// codes listed here.
									if (!string.IsNullOrEmpty(argZawDok[i].NumerPartii) && (argTypDok == "PW" || argTypDok == "PZ" || argTypDok == "FZ"))
									{
										pozycja.Obiekt.KodDostawy = argZawDok[i].NumerPartii;
									}
									// A positive price, or any PW line, uses the given price; a
									// special service on PW adds the stock price to it, so 20
									// given and 100 in stock gives 120. Otherwise special services
									// keep the given price and other goods fall back to their
									// stock price.
									if (argZawDok[i].Cena > 0 || argTypDok == "PW")
									{
										pozycja.Obiekt.CenaNettoPrzedRabatem = argZawDok[i].Cena;
                                        if ((InsERT.TowarRodzajEnum)pozycja.Obiekt.TowarRodzaj == InsERT.TowarRodzajEnum.gtaTowarRodzajUslugaSpecjalna
                                            && argTypDok == "PW")
                                        {
                                            pozycja.Obiekt.CenaNettoPrzedRabatem = argZawDok[i].Cena + (decimal)pozycja.Obiekt.CenaMagazynowa;
                                        }
                                    }
                                    else
                                    {
										if ((InsERT.TowarRodzajEnum)pozycja.Obiekt.TowarRodzaj == InsERT.TowarRodzajEnum.gtaTowarRodzajUslugaSpecjalna)
										{
											pozycja.Obiekt.CenaNettoPrzedRabatem = argZawDok[i].Cena;
										}
										else
										{
                                            pozycja.Obiekt.CenaNettoPrzedRabatem = pozycja.Obiekt.CenaMagazynowa;
                                        }
									}
								}
                            }
                        }
                        catch (Exception e)
                        {
                            // The failure is wrapped with the product id and code, keeping the
                            // original as inner exception. Reservation documents changed above are
                            // already saved at this point.
                            throw new System.Exception(string.Format("Wystąpił problem przy dodawaniu towaru {0}:{1}", argZawDok[i].TowId, argZawDok[i].Kod), e);
                        }
                    }

                }
            }

            // Nothing is recalculated or saved when no line was added; the document is only closed
            // at the end.
            if (dok.Pozycje.Liczba > 0)
            {
                dok.Przelicz();
                if (rabatPozycje)
                {
                    dok.ZaliczkaKwota = 0;
                    dok.PlatnoscGotowkaKwota = 0;
                }
                if (czyZaliczkaTrue)
                {
                    dok.ZaliczkaKwota = 0;
                    dok.PlatnoscGotowkaKwota = 0;
                }
				dok.AutoPrzeliczanie = true;
                // Only PK and RW are shown for editing, and only when czyWyswietlacDokumenty is
                // true; the shown document comes back reloaded.
                if (typDok == SubiektDokumentEnum.gtaSubiektDokumentPK && czyWyswietlacDokumenty)
                {
                    dok = wyswietlDokumentDoEdycji(dok);
                }
                else if (typDok == SubiektDokumentEnum.gtaSubiektDokumentRW && czyWyswietlacDokumenty)
                {
                    dok = wyswietlDokumentDoEdycji(dok);
                }

                if (argEpilog != null)
                {
                    // After the epilog the document is reloaded from storage when it already has
                    // an id, and the reloaded object is what gets saved.
                    argEpilog.WykonajEpilog(typeof(SuDokument), dok);
                    dok = odswiezDokument(dok);
                    dok.Zapisz();
                }
                else
                {
                    dok.Zapisz();
                }

                if (dok.Identyfikator != null)
                {
                    // Each saved line's price is copied into every argZawDok entry with the same
                    // product id. Example: two lines of product 7 priced 10 and then 12 leave both
                    // entries at 12, because later positions overwrite earlier ones.
                    for (int p = 1; p <= dok.Pozycje.Liczba; p++)
                    {
                        SuPozycja poz = (SuPozycja)dok.Pozycje.Element[p];
                        for (int i = 0; i < argZawDok.Length; i++)
                        {
                            if (argZawDok[i].TowId == (int)poz.TowarId)
                            {
                                argZawDok[i].Cena = pobierzCeneDlaPozycji(poz);
                            }
                        }
                    }

                    argDokNr = dok.NumerPelny.ToString();
                    argDokId = (int)dok.Identyfikator;
                    // argWart and argKoszt are both filled by the same pobierzWartoscDokumentu
                    // call on the saved document.
                    argWart = pobierzWartoscDokumentu(dok);
                    argKoszt = pobierzWartoscDokumentu(dok);
                }
            }
            else
            {
                // argKoszt keeps the 0 set at the start.
                argDokNr = "";
                argDokId = 0;
                argWart = 0;
            }
			czekaj(true);
			// Reached on both the saved and the empty path, so the document object is always
			// closed before returning.
			dok.Zamknij();
			dok = null;
            czekaj(true);
        }

        /// <summary>
        /// Shows the document with Wyswietl(false) and then returns a freshly loaded copy in place
        /// of the shown object.
        /// </summary>
        private SuDokument wyswietlDokumentDoEdycji(SuDokument dok)
        {
            dok.Wyswietl(false);
            return odswiezDokument(dok);
        }

        /// <summary>
        /// A document that has an id is closed and loaded again by that id. One whose Identyfikator
        /// is still DBNull is returned unchanged. The int cast requires the id to be boxed as int.
        /// </summary>
        private SuDokument odswiezDokument(SuDokument dok)
        {
            if (!(dok.Identyfikator is System.DBNull))
            {
                int identyfikator = (int)dok.Identyfikator;
                dok.Zamknij();
                dok = (SuDokument)nav.SuDokumentyManager.Wczytaj(identyfikator);
            }
            return dok;
        }

        /// <summary>
        /// Returns the ID of the first cached category whose Nazwa equals the trimmed name, or 0
        /// when none does; the table is filled on first use.
        /// </summary>
        public int GetKategId(string argKateg)
        {
            if (DsMagazyn.Kategorie.Rows.Count == 0)
            {
                FillKategorie();
            }
            // Single quotes are doubled for the DataTable filter syntax, so A'B becomes
            // Nazwa='A''B'.
            DataRow[] rows = DsMagazyn.Kategorie.Select("Nazwa='" + argKateg.Trim().Replace("'", "''") + "'");
            if (rows.Length == 0)
            {
                return 0;
            }
            return (int)rows[0]["ID"];
        }

        /// <summary>
        /// Sets the category of an existing document, finding its id from numerDokumentu when
        /// idDokumentu is 0 or less. nav.MagazynId is switched to the document's warehouse for the
        /// load and save, then restored. A missing document changes nothing apart from that switch
        /// and restore.
        /// </summary>
        public void UstawKategorieDokumentu(int idDokumentu, int idKategorii, string numerDokumentu)
        {
            if (idDokumentu <= 0)
            {
                idDokumentu = GetDokId(numerDokumentu);
            }

            int magazynId = GetDokMagId(idDokumentu, numerDokumentu);
            int magBeszBO = (int)nav.MagazynId;
            nav.MagazynId = magazynId;

            if (idDokumentu > 0 && nav.SuDokumentyManager.Istnieje(idDokumentu))
            {
                SuDokument dok = (SuDokument)nav.SuDokumentyManager.Wczytaj(idDokumentu);

                dok.KategoriaId = idKategorii;

                dok.Zapisz();
                dok.Zamknij();
            }

            nav.MagazynId = magBeszBO;
        }

        /// <summary>
        /// Always returns an empty list and an empty numeryFlag map, whatever idGrupyFlag is.
        /// </summary>
        public List<KeyValuePair<int, string>> PobierzListeFlag(int idGrupyFlag, out Dictionary<int, int> numeryFlag)
        {
            numeryFlag = new Dictionary<int, int>();
            return new List<KeyValuePair<int, string>>(); //InsERT nie posiada definicji flag
        }
    }
}
