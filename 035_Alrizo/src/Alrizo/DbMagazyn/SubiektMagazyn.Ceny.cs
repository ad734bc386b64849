/*
 * Reads product data for the warehouse in two ways: through COM product objects loaded by id, and
 * through direct SQL queries against the database named by sqlBaza over AppConnStr. The price
 * methods load a product, read its price collection and close it before returning. They fall back
 * to the product's card price when no named price matches. The SQL methods open a short-lived
 * connection for each call and turn unreadable values into skipped entries or zero results.
 */
using System;
using Alrizo.Types;
using System.Data.SqlClient;
using AppTools;
using System.Collections.Generic;
using System.Collections;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {
        public void DispTow(int argTowId)
        {
            czekaj();
            // The existence check comes first, so a missing id shows the message instead of
            // reaching Wczytaj.
            if (!sgt.Towary.Istnieje(argTowId))
            {
                MyMsgBox.Mess("Brak takiego towaru");
                return;
            }
            czekaj();
            var TowRow = (InsERT.Towar)sgt.Towary.Wczytaj(argTowId);
            if (TowRow == null)
            {
                MyMsgBox.Mess("Brak takiego towaru");
                return;
            }
            czekaj();
            TowRow.Wyswietl(false);
            czekaj();
        }

        public string[] GetDok4Zlec(string argZlecNr)
        {
            ArrayList numery = new ArrayList();
            using (SqlConnection sc = new SqlConnection(AppConnStr))
            {
                SqlCommand cm = sc.CreateCommand();
                cm.CommandType = System.Data.CommandType.Text;
                // The value is passed as a parameter and wrapped in wildcards, so it matches
                // anywhere in the notes. For example "ZL/5" also matches notes containing "ZL/50".
                // A null number becomes an empty string, which matches every document of the
                // listed types whose notes are not NULL.
                cm.CommandText = string.Format(
                    @"
                    SELECT dok_NrPelny
                      FROM [{0}].dbo.dok__Dokument
                     WHERE dok_Typ IN (12, 13, 16)
                       AND dok_Uwagi LIKE '%' + @zlecNr + '%'
		        ", sqlBaza.Trim());
                cm.Parameters.AddWithValue("@zlecNr", (object)argZlecNr ?? string.Empty);

                cm.Connection.Open();
                SqlDataReader dr = cm.ExecuteReader();
                while (dr.Read())
                {
                    // A NULL document number makes GetString throw, and that row is skipped.
                    try
                    {
                        numery.Add(dr.GetString(0));
                    }
                    catch { }
                }
                cm.Connection.Close();
                cm.Dispose();
            }
            var res = new string[numery.Count];
            for (var i = 0; i < numery.Count; i++)
            {
                res[i] = numery[i].ToString();
            }
            return res;
        }

        public void GetPozDok(int argDokId, string argDokNr, int argTowId, out decimal argIlosc, out decimal argWart
            , out decimal argKoszt)
        {
            czekaj();
            // The outputs start at zero because SUM over no matching rows yields NULL. GetDecimal
            // then throws, the catch swallows it, and all three values stay 0.
            argIlosc = 0;
            argWart = 0;
            argKoszt = 0;
            using (SqlConnection sc = new SqlConnection(AppConnStr))
            {
                SqlCommand cm = sc.CreateCommand();
                cm.CommandType = System.Data.CommandType.Text;

                // The value column comes from pobierzNazweKolumnyZWartosciPozycji and goes into
                // both sums. Koszt uses ob_WartNetto instead when ob_TowRodzaj is 2. A line counts
                // if it belongs to the document as either its trade or its warehouse id.
                cm.CommandText = string.Format(
                    @"
SELECT 
	Sum(ob_Ilosc) AS Ilosc,
	Sum({3}) AS Wartosc,
	Sum(CASE WHEN ob_TowRodzaj=2 THEN ob_WartNetto ELSE {3} END) AS Koszt
FROM [{0}].dbo.dok_Pozycja
WHERE (ob_DokHanId = {1} OR ob_DokMagId = {1})
AND ob_TowId = {2}", sqlBaza.Trim(), argDokId, argTowId, pobierzNazweKolumnyZWartosciPozycji());
                cm.Connection.Open();
                SqlDataReader dr = cm.ExecuteReader();
                while (dr.Read())
                {
                    try
                    {
                        // The values are assigned in order, so a NULL in a later column leaves the
                        // earlier ones set and the rest at zero.
                        argIlosc = dr.GetDecimal(0);
                        argWart = dr.GetDecimal(1);
                        argKoszt = dr.GetDecimal(2);
                    }
                    catch { }
                }
                cm.Connection.Close();
                cm.Dispose();
            }
        }

        public decimal PobierzCeneTowaru(int argTowId, string nazwaCeny, bool czyBrutto)
        {
            // This exact, case-sensitive name is handed off to ZwrocOstatniaCeneSprzedazyDlaTowaru
            // before any product is loaded.
            if (nazwaCeny == "OstatniaCenaZakupu")
            {
                return ZwrocOstatniaCeneSprzedazyDlaTowaru(argTowId);
            }
            var TowRow = getTowRowById(argTowId);
            decimal result = 0;
            if (TowRow != null)
            {
                bool czyZnaleziono = false;
                // The product's price collection is indexed from 1 to Liczba inclusive. The first
                // price whose name matches ignoring case wins, and the wrapper releases each price
                // object.
                for (var i = 1; i <= TowRow.Ceny.Liczba; i++)
                {
                    using (InsertObiektWrapper<InsERT.TwCena> cenaWrapper = new InsertObiektWrapper<InsERT.TwCena>(TowRow.Ceny[i]))
                    {
                        if (cenaWrapper.Obiekt.Nazwa.ToString().ToLower() == nazwaCeny.ToLower())
                        {
                            if (czyBrutto)
                            {
                                result = (decimal)cenaWrapper.Obiekt.Brutto;
                            }
                            else
                            {
                                result = (decimal)cenaWrapper.Obiekt.Netto;
                            }
                            czyZnaleziono = true;
                            break;
                        }
                    }
                }
                if (!czyZnaleziono)
                {
                    // The fallback applies only to these two exact spellings. It parses the card
                    // price text, and a parse failure leaves 0 through TryParse.
                    if (nazwaCeny == "Kartotekowa" || nazwaCeny == "Ewidencyjna")
                    {
                        string priceStr = TowRow.CenaKartotekowa.ToString();
                        if (!string.IsNullOrEmpty(priceStr))
                        {
                            decimal.TryParse(priceStr, out result);
                        }
                        czyZnaleziono = true;
                    }
                }
                TowRow.Zamknij();
            }
            // The result is 0 when the product is not found or no price matches.
            return result;
        }

        public Dictionary<string, decimal> PobierzListeCenDlaTowaru(int argTowId, bool czyBrutto)
        {
            var TowRow = getTowRowById(argTowId);
            var result = new Dictionary<string,decimal>();
            if (TowRow != null)
            {
                var ceny = TowRow.Ceny;
                for (var i = 1; i <= ceny.Liczba; i++)
                {
                    InsERT.TwCena cena = ceny[i];
                    // Names are compared case-sensitively, and the first price with a given name
                    // is kept.
                    if (!result.ContainsKey(cena.Nazwa.ToString()))
                    {
                        var wartoscCeny = 0M;
                        if (czyBrutto)
                        {
                            wartoscCeny = (decimal)cena.Brutto;
                        }
                        else
                        {
                            wartoscCeny = (decimal)cena.Netto;
                        }
                        result.Add(cena.Nazwa.ToString(), wartoscCeny);
                    }
                    // Each price object, the collection and the product are released explicitly
                    // once read.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(cena);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(ceny);
                // This guarantees a "Kartotekowa" entry. It comes from the card price unless a
                // price of that exact name already exists, and an unparsable value gives 0.
                if (!result.ContainsKey("Kartotekowa"))
                {
                    decimal priceDec = 0;
                    string priceStr = TowRow.CenaKartotekowa.ToString();
                    if (!string.IsNullOrEmpty(priceStr))
                    {
                        decimal.TryParse(priceStr, out priceDec);
                    }
                    result.Add("Kartotekowa", priceDec);
                }
                TowRow.Zamknij();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(TowRow);
            }
            return result;
        }

        public int GetCenaPrec(int argTowId)
        {
            // The same value is returned for every product, and the id is not consulted.
            return 4;
        }

        public Dictionary<string, decimal> PobierzListeCenZakupuDlaTowaru(int argTowId)
        {
            var result = new Dictionary<string, decimal>();
            using (var TowRow = getTowRowByIdWrapper(argTowId))
            {
                if (TowRow != null)
                {
                    using (var twZakupyWrapper = new InsertObiektWrapper<InsERT.TwZakupy>(TowRow.Obiekt.Zakupy))
                    {
                        // The purchase collection is indexed from 1 to Liczba. Each entry is added
                        // under its name, and a repeated name makes Dictionary.Add throw.
                        for (var i = 1; i <= twZakupyWrapper.Obiekt.Liczba; i++)
                        {
                            using (var cenaWrapper = new InsertObiektWrapper<InsERT.TwZakup>(twZakupyWrapper.Obiekt[i] as InsERT.TwZakup))
                            {
                                result.Add(cenaWrapper.Obiekt.Nazwa, (decimal)cenaWrapper.Obiekt.Wartosc);
                            }
                        }
                    }
                    // The product is closed inside the null check, and the enclosing using
                    // releases the wrapper afterwards.
                    TowRow.Obiekt.Zamknij();
                }
            }
            return result;
        }
    }
}
