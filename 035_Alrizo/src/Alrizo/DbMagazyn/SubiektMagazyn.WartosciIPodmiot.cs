/*
 * Chooses which price and value figures count for a document position and reads the company's tax
 * number and full name from the accounting database. The price and value helpers use
 * net-after-discount figures for services and for both correction-invoice types, and warehouse
 * figures otherwise. The column-name helpers choose by document type alone. Each getter opens its
 * own connection from AppConnStr and queries the database named by sqlBaza.
 */
using System;
using System.Windows.Forms;
using Alrizo.Types;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {
        private static decimal pobierzCeneDlaPozycji(InsERT.SuPozycja poz, TypDokumentu? typDokumentu)
        {
            // A null document type matches neither correction type, so it gives the warehouse
            // price unless the position is a service.
            if (poz.TowarRodzaj == InsERT.TowarRodzajEnum.gtaTowarRodzajUsluga || typDokumentu == TypDokumentu.fakturaKorygującaKorygująca || typDokumentu == TypDokumentu.fakturaKorygująca)
            {
                return poz.CenaNettoPoRabacie;
            }
            else
            {
                return poz.CenaMagazynowa;
            }
        }
        private static string pobierzNazweKolumnyZWartosciPozycji()
        {
            return "ob_WartMag"; 
        }

        private static string pobierzNazweKolumnyZCenaPozycji(TypDokumentu typDokumentu)
        {
            // Unlike the price helper, this ignores whether the position is a service, so a
            // service on an ordinary document still maps to the warehouse price column.
            if (typDokumentu == TypDokumentu.fakturaKorygującaKorygująca || typDokumentu == TypDokumentu.fakturaKorygująca)
            {
                return "ob_CenaNetto";
            }
            else
            {
                return "ob_CenaMag";
            }
        }

        private static decimal pobierzWartoscDlaPozycji(InsERT.SuPozycja poz, TypDokumentu? typDokumentu)
        {
            if(poz.TowarRodzaj == InsERT.TowarRodzajEnum.gtaTowarRodzajUsluga || typDokumentu == TypDokumentu.fakturaKorygującaKorygująca || typDokumentu == TypDokumentu.fakturaKorygująca)
            {
                return poz.WartoscNettoPoRabacie;
            }
            else
            {
                return poz.WartoscMagazynowa;
            }
        }

        private static decimal pobierzWartoscDokumentu(InsERT.SuDokument dok)
        {
            return dok.WartoscMagazynowa;
        }

        public string GetPdNIP()
        {
            string o = "";
            using(System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(AppConnStr))
            {
                System.Data.SqlClient.SqlCommand cm = cn.CreateCommand();
                cm.CommandType = System.Data.CommandType.Text;
                // The database name is trimmed and each ']' doubled so it stays inside the
                // bracketed identifier. ExecuteScalar reads only the first column of the first
                // row, so only one match is returned.
                cm.CommandText = $@"

				SELECT adr_Nip 
				FROM [{sqlBaza.Trim().Replace("]", "]]")}].dbo.adr__Ewid
				WHERE adr_TypAdresu = 8

			";
                cm.Connection.Open();
                // The 'as string' cast turns DBNull, or a missing row, into null, which then
                // becomes an empty string.
                o = cm.ExecuteScalar() as string;
                if(o==null)
                    o = "";
                cm.Connection.Close();

                cm.Dispose();
            }
            return o;
        }
        public string GetPdNazwa()
        {
            string o = "";
            using (System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(AppConnStr))
            {
                System.Data.SqlClient.SqlCommand cm = cn.CreateCommand();
                cm.CommandType = System.Data.CommandType.Text;
                cm.CommandText = $@"
				SELECT 
					adr_NazwaPelna AS Nazwa
				FROM [{sqlBaza.Trim().Replace("]", "]]")}].dbo.adr__Ewid
               WHERE adr_TypAdresu = 8
			";
                cm.Connection.Open();
                var x= cm.ExecuteScalar();
                // ExecuteScalar gives null when no row matches and DBNull when the column is
                // empty, and both keep the empty default.
                if (x != null && x != DBNull.Value)
                { 
                    o = x.ToString();
                }
                cm.Connection.Close();

                cm.Dispose();
            }
            return o;
        }
    }
}
