/*
 * Edits, realizes and prints documents through the sgt object model, and reads delivery and
 * stock-movement data with direct SQL against the warehouse database named by
 * Db.Mag.MagazynDbName. The document methods share one pattern. They find the document's warehouse
 * with GetDokMagId, switch sgt.MagazynId to it, load the document, work on it, then save and close
 * it. Finally they put the previous warehouse id back, so a caller's active warehouse is unchanged
 * afterwards. The query methods build a SELECT, fill a DataTable and turn each row into a Dostawa
 * or RuchTowaru, while flags are set through a stored procedure over AppConnStr.
 */
using Alrizo.Baza;
using Alrizo.Tools;
using Alrizo.Types;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types.Modele;
using System;
using System.Collections.Generic;
using InsERT;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {
        /// <summary>
        /// Convenience overload that flags the object on behalf of the operator currently logged
        /// into sgt.
        /// </summary>
        public void UstawFlageWlasna(int idGrupy, int idObiektu, int idFlagi, string komentarz)
        {
            UstawFlageWlasna(idGrupy, idObiektu, idFlagi, komentarz, sgt.OperatorId);
        }

        /// <summary>
        /// Runs the spFlaguj stored procedure with the group, operator, object, flag and comment
        /// passed as parameters; the using block disposes the connection even if ExecuteNonQuery
        /// throws.
        /// </summary>
        public void UstawFlageWlasna(int idGrupy, int idObiektu, int idFlagi, string komentarz, int idOperatora)
        {
            using (var conn = new SqlConnection(AppConnStr))
            {
                var command = conn.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                // The procedure is addressed in the database named by sqlBaza, trimmed of padding
                // and wrapped in brackets, under the dbo schema.
                command.CommandText = string.Format("[{0}].[dbo].spFlaguj", sqlBaza.Trim());
                command.Parameters.Add(new SqlParameter("@IdGrupyFlag", idGrupy));
                command.Parameters.Add(new SqlParameter("@IdUzytkownika", idOperatora));
                command.Parameters.Add(new SqlParameter("@IdObiektu", idObiektu));
                command.Parameters.Add(new SqlParameter("@IdFlagi", idFlagi));
                command.Parameters.Add(new SqlParameter("@Komentarz", komentarz));
                command.Connection.Open();
                command.ExecuteNonQuery();
                command.Connection.Close();
                command.Dispose();
            }
        }

        /// <summary>
        /// Applies a list of position changes to one document and saves it. It returns false when
        /// the document's warehouse or the document itself cannot be found, and true after saving.
        /// </summary>
        public bool UpdatujPozycjeDokumentu(int idDokumentu, string numerDokumentu, ZawDok[] pozycjeDokumentu)
        {
            // A non-positive id means the caller only knows the document number, so the id is
            // resolved from it first.
            if (idDokumentu <= 0)
            {
                idDokumentu = GetDokId(numerDokumentu);
            }
            // A result below 1 means no warehouse was found for the document, and nothing is
            // changed.
            var idMag = GetDokMagId(idDokumentu, numerDokumentu);
            if (idMag < 1)
            {
                return false;
            }
            // Documents are loaded under the active warehouse, so it is switched to the document's
            // own one; each return path below restores poprzedniMag.
            var poprzedniMag = (int)sgt.MagazynId;
            sgt.MagazynId = idMag;
            SuDokument dokument = null;

            // Lookup by id is preferred; the number is the fallback when the id is unknown or does
            // not exist.
            if (idDokumentu > 0 && sgt.Dokumenty.Istnieje(idDokumentu))
            {
                dokument = (SuDokument)sgt.Dokumenty.Wczytaj(idDokumentu);
            }
            else if (sgt.Dokumenty.Istnieje(numerDokumentu))
            {
                dokument = (SuDokument)sgt.Dokumenty.Wczytaj(numerDokumentu.Trim());
            }
            if (dokument == null)
            {
                sgt.MagazynId = poprzedniMag;
                return false;
            }
            // Automatic recalculation is switched off during the batch of edits and restored after
            // a single Przelicz further down.
            bool autoPrzeliczan = false;
            if (dokument.AutoPrzeliczanie == true)
            {
                dokument.AutoPrzeliczanie = false;
                autoPrzeliczan = true;
            }
            var zidentyfikowanePozycje = new List<int>();
            foreach (var pozycja in pozycjeDokumentu)
            {
                SuPozycja suPozycja = null;
                // The Pozycje collection is indexed from 1 to Liczba inclusive, and every existing
                // position is compared with the incoming IdPozycji.
                for (var i = 1; i <= dokument.Pozycje.Liczba; i++)
                {
                    SuPozycja item = dokument.Pozycje[i];
                    if (pozycja.IdPozycji == (int)item.Id)
                    {
                        suPozycja = dokument.Pozycje[i];
                    }
                }
                // An incoming entry whose IdPozycji matches no position on the document, for
                // example 0, is added as a new position of product TowId.
                if (suPozycja == null)
                {
                    suPozycja = dokument.Pozycje.Dodaj(pozycja.TowId);
                    suPozycja.Jm = pozycja.Jm;
                    // With IdDostawy 0 the quantity is simply set; otherwise Dysponuj takes the
                    // quantity from that specific delivery.
                    if (pozycja.IdDostawy == 0)
                    {
                        suPozycja.IloscJm = pozycja.Ilosc;
                    }
                    else
                    {
                        suPozycja.Dysponuj(pozycja.IdDostawy, pozycja.Ilosc);
                    }
                }
                else if ((decimal)suPozycja.IloscJm != pozycja.Ilosc)
                {
                    suPozycja.IloscJm = pozycja.Ilosc;
                }
                // Price and description are written for both new and existing positions.
                suPozycja.CenaNettoPrzedRabatem = pozycja.Cena;
                var opisPozycji = pozycja.Opis;

                // Descriptions are cut to their first 255 characters, so a 300-character text
                // keeps characters 0 to 254; null and empty values pass through unchanged.
                if (!string.IsNullOrEmpty(opisPozycji) && opisPozycji.Length > 255)
                {
                    opisPozycji = opisPozycji.Substring(0, 255);
                }
                suPozycja.Opis = opisPozycji;
                // A batch code is written only when one is given, so an empty NumerPartii keeps
                // the position's current code.
                if (!string.IsNullOrEmpty(pozycja.NumerPartii))
                {
                    suPozycja.KodDostawy = pozycja.NumerPartii;
                }
            }
            if (autoPrzeliczan)
            {
                dokument.Przelicz();
                dokument.AutoPrzeliczanie = true;
            }
            // Save must come before Zamknij, which releases the loaded document.
            dokument.Zapisz();
            dokument.Zamknij();
            sgt.MagazynId = poprzedniMag;
            return true;
        }

        /// <summary>
        /// Deletes the positions whose ids are listed and saves the document. It returns true only
        /// when the document was loaded and saved; an exception is printed to the console, the
        /// warehouse is restored and false is returned.
        /// </summary>
        public bool UsunPozycjeDokumentu(int idDokumentu, int[] idPozycji)
        {

            var idMag = GetDokMagId(idDokumentu, string.Empty);
            bool success = false;
            if (idMag > 0)
            {
                var poprzedniMag = (int)sgt.MagazynId;
                sgt.MagazynId = idMag;
                SuDokument dokument = null;

                try
                {
                    if (idDokumentu > 0 && sgt.Dokumenty.Istnieje(idDokumentu))
                    {
                        dokument = (SuDokument)sgt.Dokumenty.Wczytaj(idDokumentu);
                    }
                    if (dokument != null)
                    {
                        // Matches are collected first and deleted in a second pass, so the indexed
                        // loop over Pozycje does not run while the collection is being changed.
                        var pozycjeDoUsuniecia = new List<SuPozycja>();
                        for (var i = 1; i <= dokument.Pozycje.Liczba; i++)
                        {
                            SuPozycja item = dokument.Pozycje[i];
                            // Listed ids that are not on the document are ignored; if none match,
                            // the document is still saved and the call reports success.
                            if (idPozycji.Contains((int)(item.Id)))
                            {
                                pozycjeDoUsuniecia.Add(item);
                            }
                        }
                        foreach (SuPozycja poz in pozycjeDoUsuniecia)
                        {
                            poz.Usun();
                        }
                        dokument.Zapisz();
                        dokument.Zamknij();
                        success = true;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
                sgt.MagazynId = poprzedniMag;
            }
            return success;
        }

        /// <summary>
        /// Creates a WZ, FS or PA document based on the source document. It returns the new
        /// document's id, or null when the warehouse, the source document or the type string is not
        /// recognised.
        /// </summary>
        public int? ZrealizujDokument(int idDokumentu, string typDokumentuRealizujacego, IEpilogDokumentu epilog)
        {
            int? idRealizacji = null;
            var idMag = GetDokMagId(idDokumentu, string.Empty);
            if (idMag > 0)
            {
                var poprzedniMag = (int)sgt.MagazynId;
                sgt.MagazynId = idMag;
                SuDokument drodlo = null;
                if (idDokumentu > 0 && sgt.Dokumenty.Istnieje(idDokumentu))
                {
                    drodlo = (SuDokument)sgt.Dokumenty.Wczytaj(idDokumentu);
                }
                if (drodlo != null)
                {
                    SuDokument docelowy = null;
                    // Any type string other than the three codes leaves docelowy null; the source
                    // is still closed and null is returned.
                    switch (typDokumentuRealizujacego)
                    {
                        case "WZ":
                            docelowy = sgt.SuDokumentyManager.DodajWZ();
                            break;
                        case "FS":
                            docelowy = sgt.SuDokumentyManager.DodajFS();
                            break;
                        case "PA":
                            docelowy = sgt.SuDokumentyManager.DodajPA();
                            break;
                    }
                    if (docelowy != null)
                    {
                        // NaPodstawie fills the new document from the source, and Przelicz then
                        // recalculates its totals before anything else touches it.
                        docelowy.NaPodstawie(drodlo.Identyfikator);
                        docelowy.Przelicz();
                        // The epilog receives the unsaved document, so whatever it changes goes
                        // into the following Zapisz.
                        if (epilog != null)
                        {
                            epilog.WykonajEpilog(typeof(SuDokument), docelowy);
                        }
                        docelowy.Zapisz();
                        // The id is read after Zapisz, when the document has been stored, and
                        // before Zamknij releases it.
                        idRealizacji = (int)docelowy.Identyfikator;
                        docelowy.Zamknij();
                    }
                    drodlo.Zamknij();
                }
                sgt.MagazynId = poprzedniMag;
            }
            return idRealizacji;
        }

        /// <summary>
        /// Prints the document using its default print settings, or those of the template in
        /// konfiguracja.WzorzecWydruku. Output goes to the named printer when NazwaDrukarki is set.
        /// </summary>
        public void DrukujDokument(int idDokumentu, KonfiguracjaWydruku konfiguracja)
        {
            var idMag = GetDokMagId(idDokumentu, string.Empty);
            if (idMag > 0)
            {
                var poprzedniMag = (int)sgt.MagazynId;
                sgt.MagazynId = idMag;
                InsertObiektWrapper<SuDokument> dokument = null;
                if (idDokumentu > 0 && sgt.Dokumenty.Istnieje(idDokumentu))
                {
                    dokument = new InsertObiektWrapper<SuDokument>((SuDokument)sgt.Dokumenty.Wczytaj(idDokumentu));
                }
                if (dokument != null)
                {
                    // Default settings are fetched with a null template first and replaced when a
                    // template number is supplied.
                    var ustawienia = new InsertObiektWrapper<UstawieniaWydruku>(dokument.Obiekt.PodajUstawieniaDrukowania(null));

                    if (konfiguracja.WzorzecWydruku.HasValue)
                    {
                        ustawienia = new InsertObiektWrapper<UstawieniaWydruku>(dokument.Obiekt.PodajUstawieniaDrukowania(konfiguracja.WzorzecWydruku.Value));
                    }
                    if (!string.IsNullOrEmpty(konfiguracja.NazwaDrukarki))
                    {
                        // The default-printer flag is cleared before the printer name is set, so
                        // the named printer is used.
                        ustawienia.Obiekt.DrukarkaDomyslSysOp = false;
                        ustawienia.Obiekt.Drukarka = konfiguracja.NazwaDrukarki;
                    }
                    dokument.Obiekt.DrukujWgUstawien(ustawienia.Obiekt);
                    ustawienia.Dispose();
                    dokument.Dispose();
                }
                sgt.MagazynId = poprzedniMag;
            }
        }

        /// <summary>
        /// Single-product form of PobierzDostawyDlaTowarow.
        /// </summary>
        public List<Dostawa> PobierzDostawyTowaru(int idTowaru, string kodDostawy, int? idMagazynu)
        {
            return PobierzDostawyDlaTowarow(new[] { idTowaru }, kodDostawy, idMagazynu);
        }
        /// <summary>
        /// Returns the deliveries of the given products that still hold stock and are dated no
        /// later than now, in a warehouse with a positive id. The results can be narrowed to one
        /// batch code and one warehouse, and a null or empty id array returns an empty list without
        /// querying.
        /// </summary>
        public List<Dostawa> PobierzDostawyDlaTowarow(int[] idTowarow, string kodDostawy, int? idMagazynu)
        {
            List<Dostawa> result = new List<Dostawa>();
            if (idTowarow == null || idTowarow.Length == 0)
            {
                return result;//tak jest lepiej jak negatywnie...
            }
            DataTable dostawy = new DataTable();
            // The optional filters are appended as SQL text, and their parameters are added
            // further down under the same conditions, so every placeholder in the text has a
            // value.
            var filtrKod = string.Empty;
            if (!string.IsNullOrEmpty(kodDostawy))
            {
                filtrKod += string.Format(" AND p.ob_NumerSeryjny = @KodDostawy");
            }
            if (idMagazynu.HasValue)
            {
                filtrKod += $" AND r.mr_MagId = @MagId";
            }
            // Product ids are integers joined into the IN list, so {5, 12} becomes "5,12".
            var lista = string.Join(",", idTowarow);
            using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
            {

                SqlCommand sqlStany = conn.CreateCommand();

                var towTabelaPotr = nazwaTabeliTowarow;

                // r is a stock movement and s is the movement it belongs to through mr_SeriaId.
                // The position p and document m give the document number, recipient and batch
                // number, and z sums the dispositions per movement. IloscNaMag is the remainder
                // plus the disposed quantity, so 7 remaining with 3 disposed gives 10.
                var sql = $@"SELECT DISTINCT r.mr_id as IdDostawy, r.mr_TowId as IdTowaru, r.mr_MagId as IdMagazynu,
t.tw_Symbol as SymbolTowaru, t.tw_Nazwa as NazwaTowaru,
m.dok_nrpelny AS NrDokumentu, m.dok_OdbiorcaId AS IdKontrahenta, k.kh_Symbol as SymbolKontrahent, 
p.ob_NumerSeryjny AS NumerSeryjny,r.mr_pozostalo + ISNULL(z.md_Ilosc,0) AS IloscNaMag,
z.md_Ilosc AS IloscZadysp,   r.mr_pozostalo AS Pozostalo , p.ob_NumerSeryjny as KodDostawy, r.mr_Data as DataDostawy, r.mr_Termin as TerminPrzydatnosci
FROM [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagRuch r
JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.{towTabelaPotr} t ON t.tw_Id = r.mr_TowId
JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagRuch s ON s.mr_Id = r.mr_SeriaId
LEFT JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagDysp d ON r.mr_Id = d.md_Id
JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_Pozycja p ON s.mr_PozId = p.ob_Id
JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok__Dokument m ON p.ob_DokMagId = m.dok_Id
LEFT JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok__Dokument h ON p.ob_DokHanId = h.dok_Id
LEFT JOIN (SELECT i.md_id, SUM(i.md_ilosc) md_Ilosc FROM [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagDysp i GROUP BY i.md_id) z ON r.mr_Id = z.md_Id
LEFT JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.kh__Kontrahent k ON k.kh_Id = m.dok_OdbiorcaId
WHERE r.mr_Pozostalo+ISNULL(z.md_Ilosc,0)>0 
AND r.mr_Data <= @Data AND r.mr_TowId in ( {lista} ) AND ( r.mr_MagId is not null and  r.mr_MagId > 0 )
 {filtrKod}";
                sqlStany.CommandText = sql;
                sqlStany.Parameters.Add("@Data", DateTime.Now);
                if (idMagazynu.HasValue)
                {
                    sqlStany.Parameters.Add("@MagId", idMagazynu.Value);
                }
                if (!string.IsNullOrEmpty(kodDostawy))
                {
                    sqlStany.Parameters.Add("@KodDostawy", kodDostawy);
                }
                SqlDataAdapter adapter = new SqlDataAdapter(sqlStany);
                conn.Open();
                adapter.Fill(dostawy);
                conn.Close();
            }

            // Each result row is converted by the Dostawa constructor from the DataRow.
            foreach (var dostawaRek in dostawy.Rows)
            {
                var dostawa = new Dostawa((DataRow)dostawaRek);
                result.Add(dostawa);
            }
            return result;
        }

		/// <summary>
		/// Returns every stock movement of the given products dated from dataOd to dataDo
		/// inclusive, with its document, position and warehouse. CzyPrzychod is 1 when mr_DoId is
		/// null and 0 otherwise.
		/// </summary>
		public List<RuchTowaru> PobierzRuchyTowarowZaOkres(int[] idTowarow, DateTime dataOd, DateTime dataDo)
		{
			List<RuchTowaru> result = new List<RuchTowaru>();
			if (idTowarow == null || idTowarow.Length == 0)
			{
				return result;//tak jest lepiej jak negatywnie...
			}
			DataTable dostawy = new DataTable();
			var lista = string.Join(",", idTowarow);
			using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
			{

				SqlCommand sqlStany = conn.CreateCommand();

				// Inner joins drop movements that have no position or whose position has no
				// warehouse document.
				var sql = $@"
select dok.dok_NrPelny AS NrDokumentu, dok.dok_Id AS IdDokumentu, ruch.mr_PozId AS IdPozycji,
CASE WHEN  ruch.mr_DoId IS NULL THEN 1 ELSE 0 END AS CzyPrzychod,
ruch.mr_TowId AS IdTowaru, dok.dok_MagId AS IdMagazynu, ruch.mr_Data AS Data, ruch.mr_Ilosc AS Ilosc
from [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagRuch ruch 
inner join [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_Pozycja pozycja on ruch.mr_PozId = pozycja.ob_Id
inner join [{Db.Mag.MagazynDbName.Trim()}].dbo.dok__Dokument dok on dok.dok_Id = pozycja.ob_DokMagId
WHERE ruch.mr_Data <= @dataDo AND ruch.mr_Data >= @dataOd  AND ruch.mr_TowId in ( {lista} )";
				sqlStany.CommandText = sql;
				sqlStany.Parameters.Add("@DataOd", dataOd);
				sqlStany.Parameters.Add("@dataDo", dataDo);
				SqlDataAdapter adapter = new SqlDataAdapter(sqlStany);
				conn.Open();
				adapter.Fill(dostawy);
				conn.Close();
			}

			foreach (var dostawaRek in dostawy.Rows)
			{
				var dostawa = new RuchTowaru((DataRow)dostawaRek);
				result.Add(dostawa);
			}
			return result;
		}

		/// <summary>
		/// Same delivery query as PobierzDostawyDlaTowarow, but selected by delivery id. Ids that
		/// have no remaining stock or are dated after now are left out, so the result can be
		/// shorter than the input.
		/// </summary>
		public List<Dostawa> PobierzDostawy(int[] idDostaw)
		{
			List<Dostawa> result = new List<Dostawa>();
			if (idDostaw == null || idDostaw.Length == 0)
			{
				return result;
			}
			DataTable dostawy = new DataTable();

			// Delivery ids are integers joined into the IN list, so {3, 8} becomes "3,8".
			var lista = string.Join(",", idDostaw);
			using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
			{

				SqlCommand sqlStany = conn.CreateCommand();

				var towTabelaPotr = nazwaTabeliTowarow;

				var sql = $@"SELECT DISTINCT r.mr_id as IdDostawy, r.mr_TowId as IdTowaru, r.mr_MagId as IdMagazynu,
t.tw_Symbol as SymbolTowaru, t.tw_Nazwa as NazwaTowaru,
m.dok_nrpelny AS NrDokumentu, m.dok_OdbiorcaId AS IdKontrahenta, k.kh_Symbol as SymbolKontrahent, 
p.ob_NumerSeryjny AS NumerSeryjny,r.mr_pozostalo + ISNULL(z.md_Ilosc,0) AS IloscNaMag,
z.md_Ilosc AS IloscZadysp,   r.mr_pozostalo AS Pozostalo , p.ob_NumerSeryjny as KodDostawy, r.mr_Data as DataDostawy, r.mr_Termin as TerminPrzydatnosci
FROM [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagRuch r
JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.{towTabelaPotr} t ON t.tw_Id = r.mr_TowId
JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagRuch s ON s.mr_Id = r.mr_SeriaId
LEFT JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagDysp d ON r.mr_Id = d.md_Id
JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_Pozycja p ON s.mr_PozId = p.ob_Id
JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok__Dokument m ON p.ob_DokMagId = m.dok_Id
LEFT JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.dok__Dokument h ON p.ob_DokHanId = h.dok_Id
LEFT JOIN (SELECT i.md_id, SUM(i.md_ilosc) md_Ilosc FROM [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagDysp i GROUP BY i.md_id) z ON r.mr_Id = z.md_Id
LEFT JOIN [{Db.Mag.MagazynDbName.Trim()}].dbo.kh__Kontrahent k ON k.kh_Id = m.dok_OdbiorcaId
WHERE r.mr_Pozostalo+ISNULL(z.md_Ilosc,0)>0 
AND r.mr_Data <= @Data AND r.mr_id  in ( {lista} )";
				sqlStany.CommandText = sql;
				sqlStany.Parameters.Add("@Data", DateTime.Now);
				SqlDataAdapter adapter = new SqlDataAdapter(sqlStany);
				conn.Open();
				adapter.Fill(dostawy);
				conn.Close();
			}

			foreach (var dostawaRek in dostawy.Rows)
			{
				var dostawa = new Dostawa((DataRow)dostawaRek);
				result.Add(dostawa);
			}
			return result;
		}

		/// <summary>
		/// Returns the id of a stock movement created by the given position, or null when there is
		/// none. When several movements exist, ExecuteScalar takes the first row and no ORDER BY
		/// fixes which one that is.
		/// </summary>
		public int? PobierzIdDostawyDlaPozycjiPrzychodu(int idPozycji)
		{
			int? result = null;
			using (SqlConnection conn = new SqlConnection(Db.SqlConnStr))
			{
				SqlCommand sqlWyszukajRuch = conn.CreateCommand();
				string sql = $@"SELECT DISTINCT r.mr_id as IdDostawy
FROM [{Db.Mag.MagazynDbName.Trim()}].dbo.dok_MagRuch r
WHERE r.mr_PozId = @IdPozycji";
				sqlWyszukajRuch.CommandText = sql;
				sqlWyszukajRuch.Parameters.Add("@IdPozycji", idPozycji);
				conn.Open();
				var idDostawy = sqlWyszukajRuch.ExecuteScalar();
				// ExecuteScalar gives null when no row comes back and DBNull when the column value
				// is null; both leave the result null.
				if (idDostawy != null && idDostawy != DBNull.Value)
					result = (int)idDostawy;
				conn.Close();
			}
			return result;
		}
	}
}
