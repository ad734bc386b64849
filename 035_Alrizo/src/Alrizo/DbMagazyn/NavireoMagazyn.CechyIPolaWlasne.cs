/*
 * Reads product features and custom fields from SQL Server and loads products and documents
 * through the nav object's managers, turning them into MagazynTowar, MagazynCena and PoleWlasne
 * results. Feature lookups query the database named by Db.Mag.MagazynDbName over Db.SqlConnStr.
 * Custom fields take two steps over AppConnStr against sqlBaza: first the field list for an object
 * type, then one row per object with those fields as aliased columns. PobierzTowarZMagazynu
 * combines both paths and wraps each loaded object in InsertObiektWrapper, so disposal releases it
 * when it is a COM object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using InsERT;
using Alrizo.Baza;
using Alrizo.Types;
using Alrizo.Types.Modele;
using Alrizo.Types.ModeleV2;

namespace Alrizo.DbMagazyn
{
    #region Magazyn_class

    public partial class NavireoMagazyn : IMagazyn, IDisposable
    {
		/// <summary>
		/// Returns the feature names attached to one product, in the order the join yields them; an
		/// id with no features gives an empty list. The database name is formatted into the text,
		/// while the product id goes in as a typed parameter.
		/// </summary>
		public List<string> PobierzCechyTowaru(int idTowaru)
		{
			List<string> result = new List<string>();

			DataTable tCech = new DataTable();

			using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
			{
				SqlCommand cmd = conn.CreateCommand();
				string query = string.Format(
					@"select ctw_Nazwa 
                    from [{0}].[dbo].[tw_CechaTw] inner join [{0}].[dbo].[sl_CechaTw] on ctw_id = cht_IdCecha
                    where cht_IdTowar = @IdTowaru
                ", Db.Mag.MagazynDbName.Trim());
				cmd.CommandText = query;
				cmd.Parameters.Add("@IdTowaru", SqlDbType.Int).Value = idTowaru;

				SqlDataAdapter sda = new SqlDataAdapter(cmd);
				conn.Open();
				sda.Fill(tCech);
				conn.Close();
			}

			foreach (DataRow row in tCech.Rows)
			{
				result.Add(row[0].ToString());
			}

			return result;
		}

		/// <summary>
		/// Batch form that joins the ids into an IN list and groups feature names by product id. A
		/// product with no features gets no key at all, so callers must check ContainsKey rather
		/// than expect an empty list. For ids 5 and 7 where only 5 has features, the result holds
		/// the single key 5.
		/// </summary>
		public Dictionary<int, List<string>> PobierzCechyTowaru(List<int> listaTowarow)
		{
			Dictionary<int, List<string>> result = new Dictionary<int, List<string>>();
			// An empty list returns an empty dictionary without querying.
			if (listaTowarow.Count == 0)
				return result;

			string strListTowId = string.Join(",", listaTowarow);
			

			using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
			{
				SqlCommand cmd = conn.CreateCommand();
				string query = string.Format(
					@"select cht_IdTowar as Id, ctw_Nazwa as Nazwa
                    from [{0}].[dbo].[tw_CechaTw] inner join [{0}].[dbo].[sl_CechaTw] on ctw_id = cht_IdCecha
                    where cht_IdTowar IN ({1})
                ", Db.Mag.MagazynDbName.Trim(), strListTowId);
				cmd.CommandText = query;

				conn.Open();
				SqlDataReader reader = cmd.ExecuteReader();
				while (reader.Read())
				{
					int id = reader.GetInt32(reader.GetOrdinal("Id"));
					// The reader returns one row per feature, so the list is created the first
					// time an id appears and extended on later rows.
					if (!result.ContainsKey(id))
					{
						result.Add(id, new List<string>());
					}
					string nazwa = reader.GetString(reader.GetOrdinal("Nazwa"));
					result[id].Add(nazwa);
				}
				conn.Close();
			}

			return result;
		}

		public Dictionary<int, List<PoleWlasne>> ZwrocPolaWlasneDlaTowarow(List<int> listaTowarow)
		{
			return this.ZwrocPolaWlasneDlaTowarowZWarunkiem(listaTowarow, string.Empty);
		}

		/// <summary>
		/// Goods variant that fixes the object type and forwards the condition, which is appended
		/// after AND verbatim when it is not empty.
		/// </summary>
		public Dictionary<int, List<PoleWlasne>> ZwrocPolaWlasneDlaTowarowZWarunkiem(List<int> listaTowarow, string warunek)
		{
			int typObiektu = PobierzTypObiektuDlaTowarow();
			return this.ZwrocPolaWlasneDlaObiektow(listaTowarow, warunek, typObiektu);
		}

		private static int PobierzTypObiektuDlaTowarow()
		{
			return -14;
		}

		/// <summary>
		/// Maps each custom field's display name to its column name for the given object type. The
		/// display name is the key, so two fields sharing a name make Add throw ArgumentException.
		/// </summary>
		private Dictionary<string, string> PobierzPolaWlasneDlaTypuObiektu(int typObiektu)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();

			using (SqlConnection conn = new SqlConnection(this.AppConnStr))
			{
				SqlCommand cmd = conn.CreateCommand();

				cmd.Connection.Open();
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = string.Format(@"
                select pwp_Pole as 'pole', pwp_Nazwa as 'nazwa' from [{0}].dbo.pw_Pole where pwp_TypObiektu = {1}                
			", sqlBaza.Trim(), typObiektu);

				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						// Column 1 is the alias nazwa and column 0 is pole, so the key is the
						// display name and the value is the column.
						result.Add(reader.GetString(1), reader.GetString(0));
					}
				}
				conn.Close();
			}

			return result;
		}

		public Dictionary<int, List<PoleWlasne>> ZwrocPolaWlasneDlaObiektow(List<int> listaIdObiektow, string warunek, int typObiektu)
		{
			Dictionary<string, string> dicNazwaPola = this.PobierzPolaWlasneDlaTypuObiektu(typObiektu);

			string selectPart = string.Empty;
			// Builds a select fragment that starts with a comma. Columns c1 and c2 named A and B
			// give ",c1 as 'A',c2 as 'B'", which can follow pwd_IdObiektu directly. Quotes in
			// names are doubled so they stay inside the alias literal.
			foreach (KeyValuePair<string, string> p in dicNazwaPola)
			{
				string part = string.Format("{0} as '{1}'", p.Value, p.Key.Replace("'", "''"));
				selectPart += "," + part;
			}

			Dictionary<int, List<PoleWlasne>> result = new Dictionary<int, List<PoleWlasne>>();

			// When the type has no fields defined, no query runs and the result is an empty
			// dictionary.
			if (!string.IsNullOrEmpty(selectPart))
			{
				string listObj = string.Join(",", listaIdObiektow);

				using (SqlConnection conn = new SqlConnection(this.AppConnStr))
				{
					SqlCommand cmd = conn.CreateCommand();
					cmd.CommandType = CommandType.Text;
					// An empty id list drops the id filter, so every object of this type is
					// returned.
					string sqlIdObiektu = (listaIdObiektow != null && listaIdObiektow.Count > 0) ? string.Format("AND pwd_IdObiektu IN ({0})", listObj) : string.Empty;
					if (!string.IsNullOrEmpty(warunek))
					{
						cmd.CommandText = string.Format("SELECT pwd_IdObiektu as Id {2} FROM [{0}].dbo.pw_Dane where pwd_TypObiektu = {1} {3} AND {4}",
							sqlBaza.Trim(), typObiektu, selectPart, sqlIdObiektu, warunek);
					}
					else
					{
						cmd.CommandText = string.Format("SELECT pwd_IdObiektu as Id {2} FROM [{0}].dbo.pw_Dane where pwd_TypObiektu = {1} {3}",
							sqlBaza.Trim(), typObiektu, selectPart, sqlIdObiektu);
					}

					cmd.Connection.Open();
					SqlDataReader reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						int id = reader.GetInt32(reader.GetOrdinal("Id"));
						// Add expects each object id to appear once in pw_Dane; a repeated id
						// throws ArgumentException.
						result.Add(id, new List<PoleWlasne>());
						foreach (KeyValuePair<string, string> p in dicNazwaPola)
						{
							PoleWlasne item = new PoleWlasne();
							item.NazwaPola = p.Key;
							// Each column is read back by its alias, which is the display name, so
							// the alias must match the dictionary key exactly. A DBNull value
							// becomes an empty string through ToString.
							item.WartoscPola = reader.GetValue(reader.GetOrdinal(item.NazwaPola)).ToString();
							result[id].Add(item);
						}
					}
				}
			}
			return result;
		}

		public Dictionary<int, List<int>> PobierzFlagiDlaObiektow(List<int> idObiektu, int idGrupy)
		{
			return new Dictionary<int, List<int>>();
		}

		/// <summary>
		/// Reloads the document by id, sets status sdsOdlozony, saves it and then closes it.
		/// WywolajSkutekMagazynowy runs the same sequence with sdsWykonany.
		/// </summary>
		public void WycofajSkutekMagazynowy(int idDokumentu)
		{
			SuDokument sud = nav.SuDokumentyManager.WczytajDokument(idDokumentu);
			sud.StatusDokumentu = SubiektDokumentStatusEnum.sdsOdlozony;
			sud.Zapisz();
			sud.Zamknij();
		}

		public void WywolajSkutekMagazynowy(int idDokumentu)
		{
			SuDokument sud = nav.SuDokumentyManager.WczytajDokument(idDokumentu);
			sud.StatusDokumentu = SubiektDokumentStatusEnum.sdsWykonany;
			sud.Zapisz();
			sud.Zamknij();
		}

		/// <summary>
		/// Object-type code for contractors, in the same form ZwrocPolaWlasneDlaObiektow takes as
		/// typObiektu.
		/// </summary>
		public int PobierzTypObiektuDlaKontrahentow()
		{
			return -12;
		}

		/// <summary>
		/// Builds a MagazynTowar for one product, or returns null when the id does not exist.
		/// Prices come from the product's price collection plus an added "Kartotekowa" entry, and
		/// custom fields come from a separate SQL query for this single id.
		/// </summary>
		public MagazynTowar PobierzTowarZMagazynu(int idTowaru)
		{
			this.czekaj(true);
			MagazynTowar result = null;

			using (InsertObiektWrapper<Towar> towRowRef = this.getTowRowByIdWrapper(idTowaru))
			{
				if (towRowRef != null)
				{
					result = new MagazynTowar();
					result.IdMagazynowe = idTowaru;
					result.Nazwa = towRowRef.Obiekt.Nazwa;
					result.Symbol = towRowRef.Obiekt.Symbol;
					result.Opis = towRowRef.Obiekt.Opis;
					// Codes 1 and 8 and any unlisted code map to Towar; 2 maps to Usluga and 4 to
					// Opakowanie.
					switch ((int)towRowRef.Obiekt.Rodzaj)
					{
						case 1:
							result.Rodzaj = Alrizo.Types.RodzajTowaru.Towar;
							break;
						case 2:
							result.Rodzaj = Alrizo.Types.RodzajTowaru.Usluga;
							break;
						case 4:
							result.Rodzaj = Alrizo.Types.RodzajTowaru.Opakowanie;
							break;
						case 8:
							result.Rodzaj = Alrizo.Types.RodzajTowaru.Towar;
							break;
						default:
							result.Rodzaj = Alrizo.Types.RodzajTowaru.Towar;
							break;
					}

					using (InsertObiektWrapper<TwCeny> ceny = new InsertObiektWrapper<TwCeny>(towRowRef.Obiekt.Ceny))
					{
						// The price collection is indexed from 1 to Liczba inclusive. Each element
						// is wrapped so its reference is released right after its values are
						// copied.
						for (int i = 1; i <= ceny.Obiekt.Liczba; i++)
						{
							using (InsertObiektWrapper<TwCena> cena = new InsertObiektWrapper<TwCena>(ceny.Obiekt.Element[i] as TwCena))
							{
								MagazynCena mc = new MagazynCena();
								mc.Nazwa = cena.Obiekt.Nazwa;
								mc.Netto = cena.Obiekt.Netto;
								mc.Brutto = cena.Obiekt.Brutto;
								result.Ceny.Add(mc);
							}
						}
					}

					// Only the net value is set, so Brutto keeps its default for this entry.
					MagazynCena cenaKartotekowa = new MagazynCena();
					cenaKartotekowa.Nazwa = "Kartotekowa";
					decimal ckNet = towRowRef.Obiekt.CenaKartotekowa;
					cenaKartotekowa.Netto = ckNet;
					result.Ceny.Add(cenaKartotekowa);

					var pwDict = this.ZwrocPolaWlasneDlaTowarow(new List<int> { idTowaru });
					if (pwDict != null)
					{
						// Flattens every list in the dictionary. With one requested id it holds at
						// most one entry, so all fields belong to this product.
						result.PolaWlasne.AddRange(pwDict.SelectMany(p => p.Value).Select(p => new MagazynPoleWlasne()
						{ NazwaPola = p.NazwaPola, WartoscPola = p.WartoscPola }));
					}

					// Closed inside the using block, before the wrapper's Dispose releases the
					// reference.
					towRowRef.Obiekt.Zamknij(); //zamknij obiekt
				}
			}

			return result;
		}

		/// <summary>
		/// Returns null for an unknown id. A using statement accepts null and skips Dispose, which
		/// is why the caller checks for null inside it.
		/// </summary>
		private InsertObiektWrapper<Towar> getTowRowByIdWrapper(int argTowId)
		{
			InsertObiektWrapper<Towar> result = null;
			if (nav.TowaryManager.Istnieje(argTowId))
			{
				result = new InsertObiektWrapper<Towar>(nav.TowaryManager.Wczytaj(argTowId) as Towar);
			}
			return result;
		}

		/// <summary>
		/// Services use the net price after discount; every other product kind uses the warehouse
		/// price.
		/// </summary>
		private static decimal pobierzCeneDlaPozycji(SuPozycja poz)
		{
			decimal result = 0.0M;
			if (poz.TowarRodzaj == TowarRodzajEnum.twrUsluga)
			{
				result = poz.CenaNettoPoRabacie;
			}
			else
			{
				result = poz.CenaMagazynowa;
			}

			return result;

		}

		private static string pobierzNazweKolumnyZWartosciPozycji()
		{
			return "ob_WartMag";
		}

		/// <summary>
		/// Correction and sales invoices read the net price column; every other document type reads
		/// ob_CenaMag.
		/// </summary>
		private static string pobierzNazweKolumnyZCenaPozycji(TypDokumentu typDokumentu)
		{
			string result = "ob_CenaMag";
			if (typDokumentu == TypDokumentu.FakturaKorygujaca || typDokumentu == TypDokumentu.FakturaSprzedazy)
			{
				result = "ob_CenaNetto";
			}


			return result;
		}

		/// <summary>
		/// Same split as the price helper: services take the discounted net value, other kinds the
		/// warehouse value.
		/// </summary>
		private static decimal pobierzWartoscDlaPozycji(SuPozycja poz)
		{
			return poz.TowarRodzaj == TowarRodzajEnum.twrUsluga ? poz.WartoscNettoPoRabacie : poz.WartoscMagazynowa;
		}

		private static decimal pobierzWartoscDokumentu(SuDokument dok)
		{
			return dok.WartoscMagazynowa;
		}

		public void WyswietlDokumentDoWydruku(int Id)
		{
			SuDokument sud = nav.SuDokumentyManager.WczytajDokument(Id);
			sud.Drukuj(true); //pokazanie Okna podglądu wydruku
		}     

		private struct ZamStr
		{
			public int KhId;
			public ArrayList Contents;

			public ZamStr(int argKhId, ArrayList argZaw)
			{
				KhId = argKhId;
				Contents = argZaw;
			}
		}

	}

    #endregion Magazyn_class

	/// <summary>
	/// Message is overridden, so it always returns the fixed timeout text. Text passed to the
	/// message constructors is stored by the base class but never shown through Message.
	/// </summary>
	public class NavireoNieOdpowiada : Exception
    {
        #region Pola i Właściwości

        public override string Message
        {
            get
            {
                return "Navireo zablokowany - przekroczony czas oczekiwania";
            }
        }

        #endregion

        #region Konstruktory

        public NavireoNieOdpowiada()
        {
        }

        public NavireoNieOdpowiada(string message) : base(message)
        {
        }

        public NavireoNieOdpowiada(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected NavireoNieOdpowiada(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }

	/// <summary>
	/// Holds one object and releases it on Dispose. COM objects go through ReleaseComObject, and
	/// the field is then reset, so a second Dispose does nothing.
	/// </summary>
	public class InsertObiektWrapper<T> : IDisposable
	{
		#region Pola i Właściwości
		private T obiekt;
		public T Obiekt { get { return this.obiekt; } }

		#endregion

		#region Konstruktory

		public InsertObiektWrapper(T obiekt)
		{
			this.obiekt = obiekt;
		}

		#endregion

		#region Metody i Funkcje


		public void Dispose()
		{
			if (this.Obiekt != null)
			{
				if (Marshal.IsComObject(this.Obiekt)) // the stand-in's objects are plain managed objects
					Marshal.ReleaseComObject(this.Obiekt);
				this.obiekt = default(T);
			}
		}
		#endregion
	}

}
