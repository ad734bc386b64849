/*
 * Loads warehouse reference data into the shared DsMagazyn dataset, with one method per table:
 * products, operators, warehouses, contractors and employees. Products are read item by item
 * through the InsERT automation collection sgt.Towary, and every other table is filled by a SQL
 * query run through AppConnStr against the database named in sqlBaza. Each method clears its table
 * first, so calling it again replaces the rows rather than appending to them.
 */
using System;
using InsERT;
using System.Data;
using Alrizo.Types;
using Alrizo.Tools;
using System.Data.SqlClient;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {
        public void FillTowary()
        {
            czekaj();
            DsMagazyn.Towary.Clear();
            Towary tow = sgt.Towary;
            // The collection is indexed from 1, so the loop runs up to and including Liczba.
            for (int i = 1; i <= tow.Liczba; i++)
            {
                Towar t = (Towar)tow[i];
                // Only items whose Rodzaj equals 1 and whose Usuniety flag is not 1 become rows,
                // and all other items are skipped.
                if ((int)t.Rodzaj == 1 && (int)t.Usuniety != 1)
                {
                    DatasetMagazyn.TowaryRow dr = DsMagazyn.Towary.NewTowaryRow();
                    dr.Blokada = false;
                    dr.Dostawca = t.SymbolUDostawcy.ToString();
                    dr.EAN = t.KodyKreskowe.Podstawowy.ToString();
                    // int.Parse throws if the identifier's text is not a whole number within the
                    // int range, which stops the fill partway through.
                    dr.ID = int.Parse(t.Identyfikator.ToString());
                    dr.Jednostka = t.Miary.Podstawowa.ToString();
                    dr.Kod = t.Symbol.ToString();
                    dr.Nazwa = t.Nazwa.ToString();
                    // Dostawca and NumerKatalogowy both take their value from the same
                    // SymbolUDostawcy field.
                    dr.NumerKatalogowy = t.SymbolUDostawcy.ToString();
                    dr.Opis = t.Opis.ToString();
                    dr.Precyzja = 2;
                    dr.SWW = t.SWW.ToString();
                    // The last purchase price is the value of the first purchase entry (the
                    // automation collection is 1-based).
                    dr.OstatniaCenaZakupu = (decimal)((TwZakup)t.Zakupy[1]).Wartosc;
                    // Every row filled here gets the type "M" and a precision of 2, whatever the
                    // source item holds.
                    dr.Typ = "M";
                    DsMagazyn.Towary.AddTowaryRow(dr);
                    czekaj();
                }
            }

        }

        public void FillOperators()
        {
            FillOperators(AppConnStr, sqlBaza, DsMagazyn);
        }

        /// <summary>
        /// Because this overload is static, a caller can fill any dataset from any connection and
        /// database without a SubiektMagazyn instance.
        /// </summary>
        public static void FillOperators(string connectionString, string nazwaBazyMagazyn, DatasetMagazyn magazyn)
        {
            magazyn.Operatorzy.Clear();
            using (SqlConnection myConn = new SqlConnection(connectionString))
            {
                SqlCommand myComm = myConn.CreateCommand();
                myComm.CommandType = CommandType.Text;
                // The database name is trimmed and each "]" is doubled so that it stays inside the
                // bracketed identifier, for example "a]b" becomes [a]]b]. Nazwa is surname first,
                // while PelnaNazwa is first name first.
                myComm.CommandText = string.Format(@"
				SELECT 	uz_Id AS ID,
					uz_Nazwisko+' '+uz_Imie AS Nazwa,
					uz_Imie+' '+uz_Nazwisko AS PelnaNazwa
				FROM [{0}].dbo.pd_Uzytkownik
				WHERE uz_Status=1
			", nazwaBazyMagazyn.Trim().Replace("]", "]]"));
                myComm.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(myComm);
                // The adapter maps columns by their aliases, so the aliases must match the column
                // names of the dataset table.
                da.Fill(magazyn, "Operatorzy");
                da.Dispose();
                myComm.Connection.Close();
                myComm.Dispose();
            }
            
        }

        public void FillMagazyny()
        {
            DsMagazyn.Magazyny.Clear();
            using (SqlConnection myConn = new SqlConnection(AppConnStr))
            {
                SqlCommand myComm = myConn.CreateCommand();
                myComm.CommandType = CommandType.Text;
                // Only warehouses with mag_Status=1 are loaded.
                myComm.CommandText = string.Format(@"
				SELECT 	mag_Id AS ID,
					mag_Symbol AS Symbol,
					mag_Nazwa AS Nazwa
				FROM [{0}].dbo.sl_Magazyn
				WHERE mag_Status=1
			", sqlBaza.Trim().Replace("]", "]]"));
                myComm.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(myComm);
                da.Fill(DsMagazyn, "Magazyny");
                da.Dispose();
                myComm.Connection.Close();
                myComm.Dispose();
            }
        }

        public void FillKontrahenci()
        {
            DsMagazyn.Kontrahenci.Clear();
            using (SqlConnection myConn = new SqlConnection(AppConnStr))
            {
                SqlCommand myComm = myConn.CreateCommand();
                myComm.CommandType = CommandType.Text;
                // The inner join keeps only contractors that have an address row with
                // adr_TypAdresu=1. A contractor with several such rows appears once for each row.
                myComm.CommandText = string.Format(@"
				SELECT 	kh_Id AS ID,
						kh_Symbol AS Kod,
						adr_Nazwa AS Nazwa,
						adr_Nip AS Nip,
						'guid' AS Guid,
						kh_Uwagi AS Uwagi,
                        kh_IdGrupa AS GrupaKontrahnetow,
                        adr__Ewid.adr_Adres+', '+adr_Kod+' '+adr_Miejscowosc AS OsobaAdres
				FROM [{0}].dbo.kh__kontrahent
				JOIN [{0}].dbo.adr__Ewid ON adr_IdObiektu=kh_id AND adr_TypAdresu=1
				WHERE kh_Zablokowany=0
			", sqlBaza.Trim().Replace("]", "]]"));
                myComm.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(myComm);
                da.Fill(DsMagazyn, "Kontrahenci");
                da.Dispose();
                myComm.Connection.Close();
                myComm.Dispose();
            }
        }

        public void FillPracownicy()
        {
            DsMagazyn.Pracownicy.Clear();
            using (SqlConnection myConn = new SqlConnection(AppConnStr))
            {
                SqlCommand myComm = myConn.CreateCommand();
                myComm.CommandType = CommandType.Text;
                // The query reads the same user table as FillOperators but returns more columns,
                // and Typ and Wydzial are always empty strings.
                myComm.CommandText = string.Format(@"
SELECT 	
	uz_Id AS ID,
	uz_Identyfikator AS Kod,
	uz_Imie AS Imie,
	uz_Nazwisko AS Nazwisko,
	uz_Imie+' '+uz_Nazwisko AS ImieNazwisko,
	uz_Nazwisko+' '+uz_Imie AS NazwiskoImie,
	'' AS Typ,
	'' AS Wydzial,
	'guid' AS Guid
FROM [{0}].dbo.pd_Uzytkownik
WHERE uz_Status=1
", sqlBaza.Trim().Replace("]", "]]"));
                myComm.Connection.Open();
                SqlDataAdapter da = new SqlDataAdapter(myComm);
                da.Fill(DsMagazyn, "Pracownicy");
                da.Dispose();
                myComm.Connection.Close();
                myComm.Dispose();
            }
        }

    }
}
