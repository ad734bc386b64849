using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Dodatki.StrukturyImportEksportXlsx.Helpers;
using System.Collections;
using System.Collections.Generic;

namespace Alrizo.Dodatki.StrukturyImportEksportJson.Helpers
{
    /// <summary>
    /// Builds the export rows of each sheet from master data records, with the same choice of
    /// records as the XLSX add-on's sheet helper: items not marked as deleted, machine links whose
    /// operation has an item, operations and components of existing active variants.
    /// </summary>
    public static class SheetManagementHelper
    {
        public static List<WierszTowar> WyliczKartoteke(IEnumerable kartoteka)
        {
            var wiersze = new List<WierszTowar>();
            foreach (XpoTowView towar in kartoteka)
            {
                if (towar.Usuniety == false)
                {
                    var wierszTowaru = new WierszTowar();
                    wierszTowaru.ZaladujDaneTowaru(towar);
                    wiersze.Add(wierszTowaru);
                }
            }
            return wiersze;
        }

        public static List<WierszPracownik> WyliczPracownikow(IEnumerable slownikPracownikow)
        {
            var wiersze = new List<WierszPracownik>();
            foreach (Pracownik pracownik in slownikPracownikow)
            {
                var wierszPracownika = new WierszPracownik();
                wierszPracownika.ZaladujDanePracownika(pracownik);
                wiersze.Add(wierszPracownika);
            }
            return wiersze;
        }

        public static List<WierszOperacja> WyliczSlownikOperacji(IEnumerable operacje)
        {
            var wiersze = new List<WierszOperacja>();
            foreach (XpoOperacje operacja in operacje)
            {
                var wierszOperacji = new WierszOperacja();
                wierszOperacji.ZaladujDaneOperacji(operacja);
                wiersze.Add(wierszOperacji);
            }
            return wiersze;
        }

        public static List<WierszMaszyna> WyliczSlownikMaszyn(IEnumerable slownikMaszyn)
        {
            var wiersze = new List<WierszMaszyna>();
            foreach (XpoMaszyny maszyna in slownikMaszyn)
            {
                var wierszMaszyny = new WierszMaszyna();
                wierszMaszyny.ZaladujDaneMaszyny(maszyna);
                wiersze.Add(wierszMaszyny);
            }
            return wiersze;
        }

        public static List<WierszMaszynaTowar> WyliczMaszynyTowarow(IEnumerable lista)
        {
            var wiersze = new List<WierszMaszynaTowar>();
            foreach (XpoTowarMaszyny maszyna in lista)
            {
                var wierszMaszyny = new WierszMaszynaTowar();
                wierszMaszyny.ZaladujDaneMaszyny(maszyna);
                wiersze.Add(wierszMaszyny);
            }
            return wiersze;
        }

        public static List<WierszMaszynaOperacja> WyliczMaszynyOperacji(IEnumerable lista)
        {
            var wiersze = new List<WierszMaszynaOperacja>();
            foreach (OperacjaWariantuMaszyna operacja in lista)
            {
                if (operacja.Operacja.Towar != null)
                {
                    var wierszMaszyny = new WierszMaszynaOperacja();
                    wierszMaszyny.ZaladujDaneMaszyny(operacja);
                    wiersze.Add(wierszMaszyny);
                }
            }
            return wiersze;
        }

        public static List<WierszOperacjaWariantu> WyliczOperacje(IEnumerable lista)
        {
            var wiersze = new List<WierszOperacjaWariantu>();
            foreach (OperacjaWariantu operacja in lista)
            {
                if (operacja.Wariant != null && operacja.Wariant.AktywnyWariant)
                {
                    var wierszOperacji = new WierszOperacjaWariantu();
                    wierszOperacji.ZaladujDaneOperacji(operacja);
                    wiersze.Add(wierszOperacji);
                }
            }
            return wiersze;
        }

        public static List<WierszSkladnikOperacjiWariantu> WyliczSkladnikiOperacji(IEnumerable lista)
        {
            var wiersze = new List<WierszSkladnikOperacjiWariantu>();
            foreach (SkladnikOperacjiWariantu skladnik in lista)
            {
                var wierszSkladnika = new WierszSkladnikOperacjiWariantu();
                wierszSkladnika.ZaladujDaneSkladnika(skladnik);
                wiersze.Add(wierszSkladnika);
            }
            return wiersze;
        }

        public static List<WierszSkladnik> WyliczStrukture(IEnumerable lista)
        {
            var wiersze = new List<WierszSkladnik>();
            foreach (XpoSkladniki skladnik in lista)
            {
                if (skladnik.ParentWariant != null && skladnik.ParentWariant.AktywnyWariant && skladnik.ParentWariant.Produkt != null)
                {
                    var wierszSkladnika = new WierszSkladnik();
                    wierszSkladnika.ZaladujDaneSkladnika(skladnik);
                    wiersze.Add(wierszSkladnika);
                }
            }
            return wiersze;
        }

        public static List<WierszWydzial> WyliczWydzialy(IEnumerable lista)
        {
            var wiersze = new List<WierszWydzial>();
            foreach (XpoWydzialy wydzial in lista)
            {
                var wierszWydzial = new WierszWydzial();
                wierszWydzial.ZaladujDaneWydzialu(wydzial);
                wiersze.Add(wierszWydzial);
            }
            return wiersze;
        }
    }
}
