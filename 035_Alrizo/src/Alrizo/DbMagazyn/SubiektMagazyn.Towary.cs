/*
 * Reads goods data from a Subiekt database. It fills the dataset's Kategorie table with
 * categories, reads single fields of one item or its last sale price with scalar SQL, and loads
 * goods and contractor objects through the sgt object. The SQL paths build queries from
 * AppConnStr, the database name in sqlBaza and, for goods fields, the table name in
 * nazwaTabeliTowarow. GetTow and getTowRowById call czekaj() before any other work.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Alrizo.Types;
using InsERT;
using System.Threading;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {
        public void FillKategorie()
        {
            // Clearing first means each call replaces the previous category rows rather than
            // adding to them.
            DsMagazyn.Kategorie.Clear();
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                 cmd.CommandType = System.Data.CommandType.Text;
                // Only rows with kat_Typ = 2 are read. The trimmed sqlBaza value becomes the
                // database part of the three-part table name, and the aliases ID, Nazwa and
                // Podtytul are the column names the rows get in DsMagazyn.
                cmd.CommandText = string.Format(@"
                SELECT [kat_Id] AS ID
                      ,[kat_Nazwa] AS Nazwa
                      ,[kat_Podtytul] AS Podtytul
                  FROM [{0}].[dbo].[sl_Kategoria]
                 WHERE [kat_Typ] = 2
			    ",sqlBaza.Trim());
                cmd.Connection.Open();
                SqlDataAdapter ad = new SqlDataAdapter(cmd);
                // Fill puts the rows into the DataTable named Kategorie inside DsMagazyn, so that
                // name must match the dataset's table.
                ad.Fill(DsMagazyn, "Kategorie");
                ad.Dispose();
                cmd.Connection.Close();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Pobiera z bazy Subiekta wybrane pole towaru o id argTowId
        /// </summary>
        /// <param name="argTowId">id towaru</param>
        /// <param name="argPole">wybrane pole z wyliczenia, np "Cena", "JednMiary", "StanMin", itd</param>
        /// <returns>zawartość wybranego pola</returns>
        public string GetTow(int argTowId, int? magazynId, PoleTowaruEnum argPole)
        {
            // czekaj() runs before the id check, so it is called even for ids that return at once.
            czekaj();

            string  ret="";
            // Ids of zero or below return an empty string without querying, even for numeric
            // fields that would otherwise give "0".
            if (argTowId < 1)
                return "";
            // the last purchase price is the goods' first purchase entry, as GetTowRow reads it
            if (argPole == PoleTowaruEnum.OstatniaCenaZakupu)
            {
                // Only the purchase price output is kept. It is formatted in the current thread
                // culture, like the other numeric fields below.
                GetTowRow(argTowId, out _, out _, out _, out _, out _, out decimal cenaZakupu, out _, out _, out _);
                return cenaZakupu.ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
            }
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                switch (argPole)
                {
                    case PoleTowaruEnum.Symbol:
                        // Each case reads one column for the row whose tw_Id equals argTowId. {0}
                        // is the database, {1} the id and {2} the goods table.
                        cmd.CommandText = string.Format(@"
                SELECT tw_Symbol
                  FROM [{0}].[dbo].[{2}]
                 WHERE [tw_Id] = {1}
			    ", sqlBaza.Trim(), argTowId, nazwaTabeliTowarow);
                        break;
                    case PoleTowaruEnum.Swww:
                        cmd.CommandText = string.Format(@"
                SELECT tw_SWW
                  FROM [{0}].[dbo].[{2}]
                 WHERE [tw_Id] = {1}
			    ", sqlBaza.Trim(), argTowId, nazwaTabeliTowarow);
                        break;
                    case PoleTowaruEnum.CasDostawy:
                        cmd.CommandText = string.Format(@"
                SELECT tw_CzasDostawy
                  FROM [{0}].[dbo].[{2}]
                 WHERE [tw_Id] = {1}
			    ", sqlBaza.Trim(), argTowId, nazwaTabeliTowarow);
                        break;
                    case PoleTowaruEnum.Nazwa:
                        cmd.CommandText = string.Format(@"
                SELECT tw_Nazwa
                  FROM [{0}].[dbo].[{2}]
                 WHERE [tw_Id] = {1}
			    ", sqlBaza.Trim(), argTowId, nazwaTabeliTowarow);
                        break;
                    case PoleTowaruEnum.JednMiary:
                        cmd.CommandText = string.Format(@"
                SELECT tw_JednMiary
                  FROM [{0}].[dbo].[{2}]
                 WHERE [tw_Id] = {1}
			    ", sqlBaza.Trim(), argTowId, nazwaTabeliTowarow);
                        break;
                    case PoleTowaruEnum.StanMin:
                        cmd.CommandText = string.Format(@"
                SELECT tw_Stanmin
                  FROM [{0}].[dbo].[{2}]
                 WHERE [tw_Id] = {1}
			    ", sqlBaza.Trim(), argTowId, nazwaTabeliTowarow);
                        break;
                    case PoleTowaruEnum.Cena:
                        // For items whose tw_Rodzaj is 2, the price is tc_CenaNetto1 from tw_Cena.
                        // Every other item gets its price from the spSub_CenyPoziom_1 output
                        // parameter. In both cases the final SELECT returns it as the single
                        // scalar.
                        cmd.CommandText = string.Format(@"
DECLARE @RC int
DECLARE @TowId int
DECLARE @Cena money
DECLARE @Rodzaj int

SET @TowId = {1}
SET @Rodzaj = (SELECT tw_Rodzaj FROM [{0}].[dbo].{2} WHERE tw_id=@TowId) 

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
						", sqlBaza.Trim(), argTowId, nazwaTabeliTowarow);
                        break;
                }

                cmd.Connection.Open();
                // ExecuteScalar gives the first column of the first row. It is null when no row
                // came back and DBNull when the column or @Cena is NULL.
                object zwrot = cmd.ExecuteScalar();
                cmd.Connection.Close();
                cmd.Dispose();
                if (zwrot==null || zwrot == DBNull.Value)
                { 
                    // Numeric fields turn a missing value into 0 and text fields into "". For
                    // example, an item with no price yields "0", not "".
                    if(argPole==PoleTowaruEnum.Cena || argPole==PoleTowaruEnum.OstatniaCenaZakupu || argPole==PoleTowaruEnum.StanMin || argPole == PoleTowaruEnum.CasDostawy)
                    {
                        zwrot = 0;
                    }
                    else
                    {
                        zwrot = "";
                    }
                }
                else
                {
                    //jako że sql zwraca cenę, kurs itp jako money, to dostają tu format u.u.u,00, wiec trzeba je ratować do decimal
                    if (argPole == PoleTowaruEnum.Cena || argPole == PoleTowaruEnum.OstatniaCenaZakupu || argPole == PoleTowaruEnum.StanMin || argPole == PoleTowaruEnum.CasDostawy)
                    {
                        if(argPole == PoleTowaruEnum.CasDostawy)
                        {
                            // tw_CzasDostawy must come back as a boxed int here, otherwise this
                            // unboxing cast throws.
                            zwrot = ((int)zwrot).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
                        }
                        else
                        {
                            // Money and the minimum stock come back as decimal. Formatting them in
                            // the current culture gives a culture-specific separator, for example
                            // 12,5 under a Polish culture.
                            zwrot = ((decimal)zwrot).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
                        }
                    }
                }
                ret = zwrot.ToString();
            }
            return ret;
        }

        /// <summary>
        /// Zwraca cenę ostatniej ze sprzedaży towaru o wskazanym id
        /// </summary>
        /// <param name="idTowaru">id towaru z którego szukamy ostatniej sprzedaży</param>
        /// <returns></returns>
        public decimal ZwrocOstatniaCeneSprzedazyDlaTowaru(Int32 idTowaru)
        {
            decimal ret=0;
            using (SqlConnection conn = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // The stored procedure is called with the id, NULL as its second argument, and
                // @Cena as output. SELECT @Cena returns that output as the scalar.
                cmd.CommandText = string.Format(@"
DECLARE @RC int
DECLARE @TowId int
DECLARE @Cena money
DECLARE @Rodzaj int

SET @TowId = {1}

EXECUTE @RC = [{0}].[dbo].[spSub_CenyPoziom_11] 	   @TowId, NULL,@Cena OUTPUT

SELECT @Cena", sqlBaza.Trim(), idTowaru);

                cmd.Connection.Open();
                object zwrot = cmd.ExecuteScalar();
                cmd.Connection.Close();
                cmd.Dispose();
                // When the procedure leaves @Cena NULL or returns nothing, the method returns 0
                // rather than failing.
                if (zwrot != null && zwrot != DBNull.Value)
                {
                    // SQL money values arrive as decimal, so this cast matches what the driver
                    // returns.
                    ret = (decimal)zwrot;
                }
            }
            return ret;
        }

        /// <summary>
        /// Pobiera towar z Subiekta o id argTowId
        /// </summary>
        /// <param name="argTowId">id towaru</param>
        /// <returns>typ Towar lub null</returns>
        public InsERT.Towar getTowRowById(int argTowId)
        {
            czekaj();

            Towar towRow = null;
            // Existence is checked before loading, and any exception from Wczytaj is swallowed. A
            // null result therefore means either an unknown id or a load that failed.
            if (sgt.Towary.Istnieje(argTowId))
            {
                try
                {
                    towRow = (Towar)sgt.Towary.Wczytaj(argTowId);
                }
                catch
                {
                    towRow = null;
                }
            }
            return towRow;
        }

        /// <summary>
        /// Pobiera towar z Subiekta na podstawie kodu kreskowego na opakowaniu
        /// </summary>
        /// <param name="argKod">prawdziwy kod</param>
        /// <returns>typ Towar</returns>
        public InsERT.Towar getTowRowByKod(string argKod)
        {
            InsERT.Towar row;
            // Unlike the id lookup, there is no existence check or catch here, so failures from
            // Wczytaj reach the caller. A null argKod throws at ToString before any lookup.
            row =(InsERT.Towar)sgt.TowaryManager.Wczytaj(argKod.ToString());
            return row;
        }

        /// pobierz rekord kontrahenta
        private Kontrahent getKontrahentById(int kontrahentId)
        {
            // Same pattern as getTowRowById: null when the contractor does not exist or loading it
            // throws.
            Kontrahent row=null;
            if (sgt.Kontrahenci.Istnieje(kontrahentId))
            {
                try
                {
                    row = (Kontrahent)sgt.Kontrahenci.Wczytaj(kontrahentId);
                }
                catch
                {
                    row = null;
                }
            }
            return row;
        }
    }
}
