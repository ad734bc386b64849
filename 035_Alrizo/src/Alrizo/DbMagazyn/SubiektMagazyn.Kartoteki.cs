/*
 * Looks up contractors, goods and employees for the warehouse interface, reading through the
 * managers on sgt and a cached employee table. Three of the lookups call czekaj() before touching
 * sgt, and every lookup returns null, 0, false or an empty string when nothing is found. Employee
 * lookups fill DsMagazyn.Pracownicy on first use and then query it in memory.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.Types;
using Alrizo.DbMagazyn;
using System.Data.Common;
using System.Data.SqlClient;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {   
        #region INTERFACE METHODS

        /// <summary>
        /// Returns the supplier's symbol for a goods item, or null when the item, its DostawcaId,
        /// the contractor or its symbol is missing.
        /// </summary>
        public string GetDefaultKontrahentKodForTowar(int argTowarId)
        {
            string result = null;
            InsERT.Towar towRow = getTowRowById(argTowarId);
            if (towRow != null)
            {
                // DostawcaId is converted to int and loaded only after passing
                // SprawdzCzyNieJestNull.
                if (SprawdzCzyNieJestNull(towRow.DostawcaId))
                {
					InsERT.Kontrahent kh = getKontrahentById(Convert.ToInt32(towRow.DostawcaId));
					if (kh != null && kh.Symbol != null)
                        result = kh.Symbol.ToString();
                }
            }            
            return result;
        }
        public bool GetKhRow(int argKhId, out string argSymbol, out string argNazwa)
        {            
            czekaj();
            // Widens the int to the long key sgt expects by going through its string form, so 42
            // becomes 42L.
            long id = long.Parse(argKhId.ToString());
            InsERT.Kontrahent kontrahentRow = null;
            // Existence is checked first, and a load that throws is also treated as not found, so
            // both cases end with false and null outputs.
            if (sgt.Kontrahenci.Istnieje(id))
            {
                try
                {
                    kontrahentRow = (InsERT.Kontrahent)sgt.Kontrahenci.Wczytaj(id);                    
                }
                catch
                {
                    kontrahentRow = null;
                }
            }
            if (kontrahentRow == null)
            {
                argSymbol = null;
                argNazwa = null;
                return false;
            }
            else
            {
                argSymbol = kontrahentRow.Symbol.ToString();
                argNazwa = kontrahentRow.Nazwa.ToString();
                return true;
            }
            
        }

        public int GetKhByKod(string argKod)
        {
            czekaj();            
            int result = 0;                        
            // An unknown code gives 0, so callers must treat 0 as not found.
            if (!sgt.KontrahenciManager.Istnieje(argKod.ToString()))
            {
                return 0;
            }            
            InsERT.Kontrahent kh = (InsERT.Kontrahent)sgt.KontrahenciManager.Wczytaj(argKod.ToString());
            if (kh != null)
                result = int.Parse(kh.Identyfikator.ToString());              
            return result;
        }

        public int GetTowByKod(string argKod)
        {
            czekaj();            
            int result = 0;
            if (!sgt.TowaryManager.Istnieje(argKod.ToString()))
            {
                return 0;
            }            
            czekaj();
            // The goods item is searched by symbol, and the wrapper is disposed when the block
            // ends.
            using (var wtw = new InsertObiektWrapper<InsERT.Towar>(sgt.TowaryManager.WczytajTowarWg(argKod, InsERT.TowarParamWyszukEnum.gtaTowarWgSymbolu)))
            {
                if (wtw.Obiekt != null)
                {
                    czekaj();
                    result = int.Parse(wtw.Obiekt.Identyfikator.ToString());
                }
            }
            return result;
        }

        public string GetPrac(int argPracId, PolePracownikaEnum argPole)
        {
            string result = "";
            // The table is filled only when it is empty, so if FillPracownicy adds no rows it runs
            // again on the next call.
            if (DsMagazyn.Pracownicy.Rows.Count == 0)
                FillPracownicy();

            var p = (from x in DsMagazyn.Pracownicy.Cast<DatasetMagazyn.PracownicyRow>()
                    where x.ID == argPracId
                    select x).FirstOrDefault();

            if (p != null)
            {
                // An unknown ID or a field not listed here leaves the result as an empty string.
                switch (argPole)
                {
                    case PolePracownikaEnum.IdentyfikatorGt:
                        result = p.Kod;
                        break;
                    case PolePracownikaEnum.NazwiskoIImie:
                        result = p.NazwiskoImie;
                        break;
                    case PolePracownikaEnum.Imie:
                        result = p.Imie;
                        break;
                    case PolePracownikaEnum.Nazwisko:
                        result = p.Nazwisko;
                        break;
                    case PolePracownikaEnum.ImieINazwisko:
                        result = p.ImieNazwisko;
                        break;
                }
            }

            return result;
        }
        #endregion

    }
}
