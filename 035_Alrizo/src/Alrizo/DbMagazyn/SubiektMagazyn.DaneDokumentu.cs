/*
 * Loads and shows documents through the InsERT sgt object, choosing each document by a positive id
 * or, when the id is not positive, by its full number. Each document method first asks SQL
 * (AppConnStr, database sqlBaza) for the document's warehouse id through GetDokMagId. It then
 * points sgt.MagazynId at that warehouse, checks that the document exists, loads it through
 * sgt.Dokumenty and puts the previous warehouse id back on every return after the switch. A
 * warehouse id below 1 ends the call before sgt is changed. GetDokId maps a full number to an id
 * straight from SQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using InsERT;

using Alrizo.Tools;
using Alrizo.Types;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : Alrizo.Types.IMagazyn
                                        , IDisposable
    {
        /// <summary>
        /// Returns 0 when the warehouse lookup gives below 1, the document does not exist or
        /// loading gives null. Otherwise it returns the pobierzWartoscDokumentu result, after
        /// closing the loaded document with Zamknij.
        /// </summary>
        public decimal GetDokWart(int argDokId, string argDokNr)
        {
            czekaj();

            int docMagId = GetDokMagId(argDokId, argDokNr);
            if (docMagId < 1)
            {
                return 0;
            }

            // The current warehouse is saved so it can be put back. Wczytaj runs against the
            // document's own warehouse, and leaving sgt switched would change later calls that use
            // sgt.MagazynId.
            int currMagId = (int)sgt.MagazynId;
            sgt.MagazynId = docMagId;

            SuDokument y;
            // An id above 0 wins over the number. For example, (15, "X") loads id 15 and ignores
            // "X", while (0, "X") loads by number.
            if (argDokId > 0)
            {
                if (!(bool)sgt.Dokumenty.Istnieje(argDokId))
                {
                    sgt.MagazynId = currMagId;
                    return 0;
                }
                y = sgt.Dokumenty.Wczytaj(argDokId);
            }
            else
            {
                if (!(bool)sgt.Dokumenty.Istnieje(argDokNr))
                {
                    sgt.MagazynId = currMagId;
                    return 0;
                }
                y = sgt.Dokumenty.Wczytaj(argDokNr.Trim());
            }

            if (y != null)
            {
                decimal dokWart = pobierzWartoscDokumentu(y);
                y.Zamknij();
                sgt.MagazynId = currMagId;
                return dokWart;
            }
            else
            {
                sgt.MagazynId = currMagId;
                return 0;
            }
        }

        /// <summary>
        /// Follows the same steps as GetDokWart and returns the same pobierzWartoscDokumentu
        /// result, or 0 on each failure path.
        /// </summary>
        public decimal GetDokKoszt(int argDokId, string argDokNr)
        {
            czekaj();

            int docMagId = GetDokMagId(argDokId, argDokNr);
            if (docMagId < 1)
            {
                return 0;
            }

            int currMagId = (int)sgt.MagazynId;
            sgt.MagazynId = docMagId;

            SuDokument y;
            if (argDokId > 0)
            {
                if (!(bool)sgt.Dokumenty.Istnieje(argDokId))
                {
                    sgt.MagazynId = currMagId;
                    return 0;
                }
                y = sgt.Dokumenty.Wczytaj(argDokId);
            }
            else
            {
                if (!(bool)sgt.Dokumenty.Istnieje(argDokNr))
                {
                    sgt.MagazynId = currMagId;
                    return 0;
                }
                y = sgt.Dokumenty.Wczytaj(argDokNr.Trim());
            }

            if (y != null)
            {
                decimal dokWart = pobierzWartoscDokumentu(y);
                y.Zamknij();
                sgt.MagazynId = currMagId;
                return dokWart;
            }
            else
            {
                sgt.MagazynId = currMagId;
                return 0;
            }
        }

        /// <summary>
        /// Looks up the id by exact full number after trimming. ExecuteScalar gives null when no
        /// row matches, which yields 0; with several matches it takes the first row returned. A
        /// null number throws at Trim.
        /// </summary>
        public int GetDokId(string argDokNr)
        {
            int dokId = 0;

            using (SqlConnection con = new SqlConnection(AppConnStr))
            {
                SqlCommand cmd = con.CreateCommand();

                cmd.CommandType = CommandType.Text;
                cmd.CommandText = $@"
                SELECT [dok_Id] AS ID
                  FROM [{sqlBaza.Trim()}].[dbo].[dok__Dokument]
                 WHERE [dok_NrPelny] = @dokNr
			    ";
                cmd.Parameters.AddWithValue("@dokNr", argDokNr.Trim());

                cmd.Connection.Open();
                object check = cmd.ExecuteScalar();
                if (check != null)
                {
                    dokId = int.Parse(check.ToString());
                }
                else
                {
                    dokId = 0;
                }
                cmd.Connection.Close();
                cmd.Dispose();
            }

            return dokId;
        }

        /// <summary>
        /// Shows the document read-only by default.
        /// </summary>
        public void DispDok(int argDokId, string argDokNr)
        {
            DispDok(argDokId, argDokNr, true);
        }

        /// <summary>
        /// Shows the loaded document through Wyswietl with tylkoOdczyt passed on. Nothing is
        /// returned, so a missing warehouse or document ends the call silently.
        /// </summary>
        public void DispDok(int argDokId, string argDokNr, bool tylkoOdczyt)
        {
            czekaj();

            int docMagId = GetDokMagId(argDokId, argDokNr);
            if (docMagId < 1)
            {
                return;
            }

            int currMagId = (int)sgt.MagazynId;
            sgt.MagazynId = docMagId;

            SuDokument y;
            if (argDokId > 0)
            {
                if (!(bool)sgt.Dokumenty.Istnieje(argDokId))
                {
                    sgt.MagazynId = currMagId;
                    return;
                }
                y = sgt.Dokumenty.Wczytaj(argDokId);
            }
            else
            {
                if (!(bool)sgt.Dokumenty.Istnieje(argDokNr))
                {
                    sgt.MagazynId = currMagId;
                    return;
                }
                y = sgt.Dokumenty.Wczytaj(argDokNr.Trim());
            }

            if (y != null)
            {
                y.Wyswietl(tylkoOdczyt);
            }

            sgt.MagazynId = currMagId;
        }

        public int GetDokMagId(int argDokId, string argDokNr)
        {
            int dokMagId = 0;
            // With neither a positive id nor a non-empty number, no query runs and 0 comes back,
            // which the callers treat as not found through their check for below 1.
            if (argDokId > 0 || !String.IsNullOrEmpty(argDokNr))
            {
                using (SqlConnection con = new SqlConnection(AppConnStr))
                {
                    SqlCommand cmd = con.CreateCommand();

                    cmd.CommandType = CommandType.Text;
                    // The id is an int, so it is written into the SQL text directly, while the
                    // number goes through the @dokNr parameter.
                    if (argDokId > 0)
                    {
                        cmd.CommandText = $@"
                    SELECT [dok_MagId] AS ID
                      FROM [{sqlBaza.Trim()}].[dbo].[dok__Dokument]
                     WHERE [dok_Id] = {argDokId}
			        ";
                    }
                    else
                    {
                        cmd.CommandText = $@"
                    SELECT [dok_MagId] AS ID
                      FROM [{sqlBaza.Trim()}].[dbo].[dok__Dokument]
                     WHERE [dok_NrPelny] = @dokNr
			        ";
                        cmd.Parameters.AddWithValue("@dokNr", argDokNr.Trim());
                    }

                    cmd.Connection.Open();
                    // A missing row gives null and leaves the result at 0.
                    object check = cmd.ExecuteScalar();
                    if (check != null)
                    {
                        dokMagId = int.Parse(check.ToString());
                    }
                    else
                    {
                        dokMagId = 0;
                    }
                    cmd.Connection.Close();
                    cmd.Dispose();
                }
            }
            return dokMagId;
        }
    }
}
