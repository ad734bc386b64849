/*
 * Builds an editable tree of a product's structure in the Struktura table and writes the edits
 * back to the stored product variants. AddWariant creates a variant row and recurses through its
 * components and operations, sending materials to AddMaterial and operations to AddOperacja. Each
 * child points to its parent through ParentID and to its top variant row through RootID. Side
 * dictionaries tie rows to the XPO variants, operations and substitute lists they came from.
 * Editing and import methods mark rows with Status "n", "p" or "u", which SaveToProdukt reads
 * inside a session transaction to create, update, deactivate or delete objects.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Alrizo.Baza.Core;
using Alrizo.Baza.Exceptions;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Types;

#endregion

namespace Alrizo.Baza
{
    /// <summary>
    ///     Struktura towaru - logika.....
    /// </summary>
    public class DsStruktura : Ds.DsStruktura
    {
        /// <summary>
        /// Maps each operation row added by AddOperacja to its OperacjaWariantu. SaveToProdukt
        /// looks changed operation rows up here by row object to save, attach or delete them, so a
        /// changed operation row missing from here makes the save throw.
        /// </summary>
        private Dictionary<StrukturaRow, Tabele.Operacje.OperacjaWariantu> operacje = new Dictionary<Ds.DsStruktura.StrukturaRow, global::Alrizo.Baza.Tabele.Operacje.OperacjaWariantu>();
        /// <summary>
        /// When true, AddWariant adds an extra child row named "Koszty zarządu" carrying the
        /// management cost under each variant whose product has a positive KosztyZarzadu.
        /// </summary>
        private bool pokazujKosztyZarzadu;

        /// <summary>
        /// When true, FillSktuktura loads every variant of the product; when false, only
        /// AktywneWarianty.
        /// </summary>
        private bool _pokazujNieaktywneWarianty;
        /// <summary>
        /// Defaults to true; when false AddWariant adds no operation rows, so SaveToProdukt has no
        /// operation rows to write either.
        /// </summary>
        private bool pokazujOperacjeWStrukturze = true;
        /// <summary>
        /// Maps each row made by AddWariant to its XpoWarianty. SaveToProdukt reads it with the
        /// indexer for every level-0 row not named "Koszty zarządu", so such a row missing from
        /// here throws and rolls the whole save back.
        /// </summary>
        private Dictionary<StrukturaRow, XpoWarianty> warianty = new Dictionary<StrukturaRow, XpoWarianty>();

        /// <summary>
        /// Keyed by row ID rather than row object. Holds a copy of the component's substitute list
        /// taken when the row was added; only the first list stored for an ID is kept.
        /// SaveToProdukt links entries with no Skladnik to the saved component.
        /// </summary>
        private Dictionary<Int32, List<Tabele.Towary.Zamiennik>> zamiennikiDlaSkladnikow =
         new Dictionary<int, List<Tabele.Towary.Zamiennik>>();

        private TowaryMagazynoweSerwis towaryMagazynoweSerwis = new TowaryMagazynoweSerwis(null);

        public Dictionary<Int32, List<Tabele.Towary.Zamiennik>> ZamiennikiDlaSkladnikow
        {
            get { return zamiennikiDlaSkladnikow; }
            set { zamiennikiDlaSkladnikow = value; }
        }

        public Dictionary<StrukturaRow, global::Alrizo.Baza.Tabele.Operacje.OperacjaWariantu> Operacje
        {
            get { return operacje; }
            set { operacje = value; }
        }
        public bool PokazujKosztyZarzadu
        {
            get
            {
                return pokazujKosztyZarzadu;
            }
            set
            {
                pokazujKosztyZarzadu = value;
            }
        }

        public bool PokazujNieaktywneWarianty
        {
            get { return _pokazujNieaktywneWarianty; }
            set { _pokazujNieaktywneWarianty = value; }
        }
        public bool PokazujOperacjeWStrukturze
        {
            get { return pokazujOperacjeWStrukturze; }
            set { pokazujOperacjeWStrukturze = value; }
        }

        public Dictionary<StrukturaRow, XpoWarianty> Warianty
        {
            get { return warianty; }
            set { warianty = value; }
        }

        /// <summary>
        /// Null until AddMaterial or AddWariant meets a product flagged Usuniety; each such product
        /// is added once, compared by TowId.
        /// </summary>
        public List<XpoTowary> UsunieteTowary { get; set; }

        /// <summary>
        ///     Metoda do dodawania materiału do struktury
        /// </summary>
        /// <param name="argRootID"></param>
        /// <param name="argParentID"></param>
        /// <param name="argWybTowar"></param>
        /// <param name="argIlosc"></param>
        /// <param name="argIloscNetto">Ilość z ew. redukcjami</param>
        /// <param name="argParentIlosc"></param>
        /// <param name="argOdpadId"></param>
        /// <param name="argOdpadIl"></param>
        /// <param name="argStatus"></param>
        /// <param name="argPoziom"></param>
        /// <param name="argOpis"></param>
        /// <param name="argUwagi"></param>
        /// <param name="argKolej"></param>
        public int AddMaterial(int argRootID, int argParentID, XpoSkladniki argSkladnik, XpoTowary argWybTowar,
         decimal argIlosc, decimal argIloscNetto, decimal argParentIlosc,
         int argOdpadId, decimal argOdpadIl,
         string argStatus, int argPoziom, string argOpis, string argUwagi, int argKolej)
        {
            // Passes null as the parent variant, so the price name is chosen from the product
            // alone.
            return AddMaterial(argRootID, argParentID, argSkladnik, argWybTowar, argIlosc, argIloscNetto, argParentIlosc, argOdpadId, argOdpadIl, argStatus, argPoziom, argOpis, argUwagi, argKolej, null);
        }

        /// <summary>
        ///     Metoda do dodawania materiału do struktury
        /// </summary>
        /// <param name="argRootID"></param>
        /// <param name="argParentID"></param>
        /// <param name="argWybTowar"></param>
        /// <param name="argIlosc"></param>
        /// <param name="argIloscNetto">Ilość z ew. redukcjami</param>
        /// <param name="argParentIlosc"></param>
        /// <param name="argOdpadId"></param>
        /// <param name="argOdpadIl"></param>
        /// <param name="argStatus"></param>
        /// <param name="argPoziom"></param>
        /// <param name="argOpis"></param>
        /// <param name="argUwagi"></param>
        /// <param name="argKolej"></param>
        public int AddMaterial(int argRootID, int argParentID, XpoSkladniki argSkladnik, XpoTowary argWybTowar,
         decimal argIlosc, decimal argIloscNetto, decimal argParentIlosc,
         int argOdpadId, decimal argOdpadIl,
         string argStatus, int argPoziom, string argOpis, string argUwagi, int argKolej, XpoWarianty parentWariant)
        {
            // A deleted product still gets its row; it is only remembered in UsunieteTowary, once
            // per TowId.
            if (argWybTowar.Usuniety)
            {
                if (UsunieteTowary == null) UsunieteTowary = new List<XpoTowary>();
                var uswsp = UsunieteTowary.FirstOrDefault(ut => ut.TowId == argWybTowar.TowId);
                if (uswsp == null) UsunieteTowary.Add(argWybTowar);
            }

            // Called before any field of the product is copied into the row.
            argWybTowar.ZaladujDaneZMagazynu();

            // NewStrukturaRow gives a detached row; it joins the table only at AddStrukturaRow
            // below, and in this method its ID is read only after that.
            StrukturaRow row = Struktura.NewStrukturaRow();

            row.ParentID = argParentID;

            row.Typ = argWybTowar.TypSkladnika;
            row.Usuniety = argWybTowar.Usuniety;

            row.Kod = argWybTowar.Kod;
            row.Nazwa = argWybTowar.Nazwa;
            row.Grupa = argWybTowar.Grupa;
            row.GrupaProduktowKod = argWybTowar.GrupaProduktow?.Symbol;
            row.GrupaProduktowNazwa = argWybTowar.GrupaProduktow?.Nazwa;
            row.NazwaRozszerzona = argWybTowar.RozszerzonaNazwa;
            row.KodRozszerzony = argWybTowar.RozszerzonyKod;
            row.Jednostka = argWybTowar.Jednostka;
            // Work time in minutes is computed for the total quantity, net quantity per parent
            // times parent quantity: 2 per unit under a parent total of 3 gives the time for 6.
            row.CzasPracy = (decimal)TowarySerwis.WyliczCzasPracy(argWybTowar, (argIloscNetto * argParentIlosc)).TotalMinutes;
            row.Opis = argOpis;
            row.Uwagi = argUwagi;
            // A component, when given, supplies its name, fills Opis and Uwagi only where the
            // arguments were empty, and always replaces the product's unit with its own.
            if (argSkladnik != null)
            {
                row.NazwaSkladnika = argSkladnik.NazwaSkladnika;
                if (string.IsNullOrEmpty(row.Opis))
                    row.Opis = argSkladnik.Opis;
                if (string.IsNullOrEmpty(row.Uwagi))
                    row.Uwagi = argSkladnik.Uwagi;
                row.Jednostka = argSkladnik.Jednostka;
            }
            row.Ilosc = argIlosc;
            row.IloscNetto = argIloscNetto;
            row.ParentIlosc = argParentIlosc;
            row.RootID = argRootID;
            row.TowarID = argWybTowar.Oid;
            row.IdTowaru = argWybTowar.TowId;

            // Cena is a unit price under the price name picked for this product and parent
            // variant; AddWariant later sums its children's Cena times Ilosc into the variant row.
            decimal cena = TowarySerwis.PobierzCeneTowaru(argWybTowar, TowarySerwis.PobierzNazweCenyDlaTowaruIWariantu(argWybTowar, parentWariant), false);
            row.Cena = cena;
            // A product without a base price gets 0 here.
            row.CenaAlrizo = argWybTowar.PodstawowaCenaAlrizo ?? 0;
            // Both ids start at 0. Only SkladnikID is filled later, so material rows keep
            // WariantID 0.
            row.SkladnikID = 0;
            row.WariantID = 0;

            // The percent share is kept only on level-1 rows and stored as text in the current
            // culture; SaveToProdukt parses it back with decimal.Parse in the same culture.
            if (argPoziom == 1 && argSkladnik != null)
            {
                if (argSkladnik.IloscWProcentach != null)
                    row.IloscWProcentach = argSkladnik.IloscWProcentach.Value.ToString();
            }
            if (argSkladnik != null)
            {
                row.Ubytek = argSkladnik.Ubytek;
                row.Wsad = argSkladnik.Wsad;
            }

            row.Status = argStatus;
            row.Poziom = argPoziom;
            row.Kolejnosc = argKolej;

            if (argSkladnik != null)
                row.SkladnikID = argSkladnik.Oid;
            // The waste product is looked up in the chosen product's session; if it is not found
            // the waste columns stay unset.
            if (argOdpadId > 0)
            {
                XpoTowary odp = (XpoTowary) argWybTowar.Session.GetObjectByKey(typeof (XpoTowary), argOdpadId);
                if (odp != null)
                {
                    row.Odpad = odp.Kod;
                    row.OdpadID = odp.Oid;
                    row.OdpadIlosc = argOdpadIl;
                    row.OdpadJm = odp.Jednostka;
                }
            }


            // The row enters the table here; its ID then keys the substitute list and is returned
            // to the caller.
            Struktura.AddStrukturaRow(row);

            if (argSkladnik != null)
            {
                // Only the first list stored for an ID is kept; later adds with the same ID leave
                // it unchanged.
                if (!zamiennikiDlaSkladnikow.ContainsKey(row.ID))
                    zamiennikiDlaSkladnikow.Add(row.ID, argSkladnik.Zamienniki.ToList());
            }
            return row.ID;
        }

        /// <summary>
        ///     Metoda do dodawania operacji do struktury
        /// </summary>
        /// <param name="argIloscNetto">Ilość z ew. redukcjami</param>
        public void AddOperacja(int argRootID, int argParentID, decimal argIlosc, decimal argIloscNetto, string argStatus,
         int argPoziom, decimal argParentIlosc, OperacjaWariantu operacja)
        {
            StrukturaRow row = Struktura.NewStrukturaRow();
            // Recreated in case a caller set Operacje to null.
            if (operacje == null) operacje = new Dictionary<StrukturaRow, OperacjaWariantu>();

            row.ParentID = argParentID;
            row.RootID = argRootID;
            row.IdTowaru = 0;
            // Operation rows carry Typ "O", JestOperacja true and IdTowaru 0; SaveToProdukt
            // branches on JestOperacja, not on Typ.
            row.Typ = "O";
            row.JestOperacja = true;
            row.Kod = operacja.Operacja.Symbol;
            row.Nazwa = operacja.Operacja.Nazwa;
            row.Status = argStatus;
            row.Poziom = argPoziom;
            row.ParentIlosc = argParentIlosc;
            row.NrOperacji = operacja.NrOperacji;
            row.Jednostka = operacja.Jednostka;

            // The row object itself is the key SaveToProdukt later uses to find this operation
            // again.
            operacje.Add(row, operacja);
            // Quantities, cost, time, Kolejnosc and NrOperacji come from AktualizujOperacje, so
            // the same code also refreshes an existing operation row.
            AktualizujOperacje(argIlosc, argIloscNetto, argParentIlosc, operacja, row);

            Struktura.AddStrukturaRow(row);
        }

        /// <summary>
        /// Refreshes an operation row from its OperacjaWariantu and the given quantities;
        /// AddOperacja uses it for new rows, and it can be called again on a row already in the
        /// table.
        /// </summary>
        public void AktualizujOperacje(decimal argIlosc, decimal argIloscNetto, decimal argParentIlosc, OperacjaWariantu operacja, StrukturaRow dsRow)
        {
            dsRow.Opis = operacja.Opis;
            dsRow.Uwagi = operacja.Uwagi;
            dsRow.Ilosc = argIlosc;
            dsRow.IloscNetto = argIloscNetto;
            // Cost is the operation's cost for the net quantity multiplied by the parent quantity:
            // if GetKoszt(2) returns 10 and the parent quantity is 3, KosztPracy is 30.
            dsRow.KosztPracy = operacja.GetKoszt(argIloscNetto) * argParentIlosc;
            dsRow.Jednostka = operacja.Jednostka;
            OperacjeWariantuSerwis opService = new OperacjeWariantuSerwis(operacja.Session);
            // Time, unlike cost, is computed once for the total net quantity times parent
            // quantity, and stored in minutes.
            dsRow.CzasPracy = (decimal)opService.WyliczCzasWykonywaniaOperacji(operacja, (argIloscNetto * argParentIlosc)).TotalMinutes;
            dsRow.Kolejnosc = operacja.Kolejnosc;
            dsRow.NrOperacji = operacja.NrOperacji;
        }

        /// <summary>
        ///     Metoda do dodawania wariantu do struktury
        /// </summary>
        /// <param name="argRootID"></param>
        /// <param name="argParentID"></param>
        /// <param name="argWariant"></param>
        /// <param name="argIlosc"></param>
        /// <param name="argIloscNetto">Ilość z ew. redukcjami</param>
        /// <param name="argParentIlosc"></param>
        /// <param name="argOdpadId"></param>
        /// <param name="argOdpadIl"></param>
        /// <param name="argStatus"></param>
        /// <param name="argPoziom"></param>
        /// <param name="argOpis"></param>
        /// <param name="argUwagi"></param>
        /// <param name="argKolej"></param>
        public int AddWariant(int argRootID, int argParentID, XpoSkladniki argSkladnik, XpoWarianty argWariant,
         decimal argIlosc, decimal argIloscNetto,
         decimal argParentIlosc, int argOdpadId, decimal argOdpadIl,
         string argStatus, int argPoziom, string argOpis, string argUwagi, int argKolej)
        {
            // Same deleted-product bookkeeping as in AddMaterial, keyed by the variant's product.
            if (argWariant.Produkt.Usuniety)
            {
                if (UsunieteTowary == null) UsunieteTowary = new List<XpoTowary>();
                var uswsp = UsunieteTowary.FirstOrDefault(ut => ut.TowId == argWariant.Produkt.TowId);
                if (uswsp == null) UsunieteTowary.Add(argWariant.Produkt);
            }

            int ret = 0;
            // Each nested variant is added one level deeper, so this limit also ends the recursion
            // when a variant contains itself directly or through other variants.
            if (argPoziom > XpoWarianty.MaksymalnyPoziom) throw new PrzekroczonaMaksymalnaGlebokoscStruktury();
            string kod = "";
            string nazwa = "";
            StrukturaRow row = Struktura.NewStrukturaRow();
            if (warianty == null) warianty = new Dictionary<StrukturaRow, XpoWarianty>();
            // If reading the product's fields throws, the method returns 0 and the new row is
            // never added to the table.
            try
            {
                kod = argWariant.Produkt.Kod;
                nazwa = argWariant.Produkt.Nazwa;
                row.Grupa = argWariant.Produkt.Grupa;
                row.GrupaProduktowKod = argWariant.Produkt.GrupaProduktow?.Symbol;
                row.GrupaProduktowNazwa = argWariant.Produkt.GrupaProduktow?.Nazwa;
            }
            catch
            {
                return 0;
            }

            row.Kod = kod;
            row.ParentID = argParentID;
            row.Nazwa = nazwa;
            row.WariantDomyslny = argWariant.DomyslnyWariant;
            row.Wariant = argWariant.Nazwa;
            row.WielkoscPartii = argWariant.WielkoscPartii;
            row.NazwaOperatora = argWariant.NazwaOperatora;
            // The modification date is stored as text; in this custom format "/" is the current
            // culture's date separator, so the text depends on culture.
            row.DataModyfikacji = argWariant.DataModyfikacji.ToString("yyyy/MM/dd HH:mm");
            // The product's unit is the default and a component's unit replaces it. Usuniety is
            // taken only from the component's product, so rows added without a component leave it
            // unset.
            row.Jednostka = argWariant.Produkt.Jednostka;

            if (argSkladnik != null)
            {
                row.Jednostka = argSkladnik.Jednostka;
                if (argSkladnik.Skladnik != null)
                {
                    row.Usuniety = argSkladnik.Skladnik.Usuniety;
                }
            }
            row.NazwaRozszerzona = argWariant.Produkt.RozszerzonaNazwa;
            row.KodRozszerzony = argWariant.Produkt.RozszerzonyKod;
            // Unlike AddMaterial, the component name here comes from the variant, not from the
            // component.
            row.NazwaSkladnika = argWariant.NazwaSkladnika;

            // Arguments win; empty ones fall back to the variant's own description and remarks.
            row.Opis = argOpis;
            if (string.IsNullOrEmpty(row.Opis))
                row.Opis = argWariant.Opis;
            row.Uwagi = argUwagi;
            if (string.IsNullOrEmpty(row.Uwagi))
                row.Uwagi = argWariant.Uwagi;

            // As in AddMaterial, the percent share is kept only on level-1 rows and stored as
            // text.
            if (argPoziom == 1 && argSkladnik != null)
            {
                if (argSkladnik.IloscWProcentach != null)
                    row.IloscWProcentach = argSkladnik.IloscWProcentach.Value.ToString();
            }

            if (argSkladnik != null)
            {
                row.Ubytek = argSkladnik.Ubytek;
                row.Wsad = argSkladnik.Wsad;
            }

            // A level-0 row is a top variant ("W") and the root of its own subtree: RootID is its
            // own ID, and argRootID is replaced so every descendant added below gets this ID as
            // RootID, which SaveToProdukt uses to find the variant's level-1 rows.
            if (argPoziom == 0)
            {
                row.Typ = "W";
                row.TowarID = argWariant.Produkt.Oid;
                row.IdTowaru = argWariant.Produkt.TowId;
                row.SkladnikID = 0;
                row.WariantID = argWariant.Oid;
                row.RootID = row.ID;
                argRootID = row.ID;
            }
            else
            {
                // Nested variant rows get Typ "P"; only they take a waste product, looked up in
                // the variant's session.
                row.Typ = "P";
                row.WariantID = argWariant.Oid;
                row.TowarID = argWariant.Produkt.Oid;
                row.IdTowaru = argWariant.Produkt.TowId;
                if (argSkladnik != null)
                {
                    row.SkladnikID = argSkladnik.Oid;
                }
                else
                {
                    row.SkladnikID = 0;
                }
                row.RootID = argRootID;
                if (argOdpadId > 0)
                {
                    XpoTowary odp = (XpoTowary)argWariant.Session.GetObjectByKey(typeof(XpoTowary), argOdpadId);
                    if (odp != null)
                    {
                        row.Odpad = odp.Kod;
                        row.OdpadID = odp.Oid;
                        row.OdpadIlosc = argOdpadIl;
                        row.OdpadJm = odp.Jednostka;
                    }
                }
            }
            // The department is optional; without it the department columns stay unset.
            if (argWariant.Produkt.Wydzial != null)
            {
                row.WydzialNazwa = argWariant.Produkt.Wydzial.Nazwa;
                row.WydzialSymbol = argWariant.Produkt.Wydzial.Symbol;
            }

            // Quantities must be set before przeliKosztPracyPlanowany, which reads IloscNetto and
            // ParentIlosc from the row.
            row.Ilosc = argIlosc;
            row.IloscNetto = argIloscNetto;
            row.ParentIlosc = argParentIlosc;
            przeliKosztPracyPlanowany(row, argWariant);
            row.CzasPracy = (decimal)TowarySerwis.WyliczCzasPracy(argWariant.Produkt, (argIloscNetto * argParentIlosc)).TotalMinutes;
            // ret is the ParentID of every child added below and the method's result.
            ret = row.ID;
            row.Status = argStatus;
            row.Poziom = argPoziom;
            row.Kolejnosc = argKolej;

            Struktura.AddStrukturaRow(row);

            // Components are taken in their stored order but renumbered from 1: stored Kolejnosc
            // 5, 10 and 20 become 1, 2 and 3.
            var skladniki = argWariant.Skladniki.Cast<XpoSkladniki>().OrderBy(s => s.Kolejnosc);
            var kolejnosc = 0;
            foreach (XpoSkladniki sklad in skladniki)
            {
                kolejnosc++;
                var typSkladnika = sklad.Skladnik.TypSkladnika;
                // 0 means the component has no waste product.
                int odpId = sklad.Odpad?.Oid ?? 0;
                // A "P" component with a chosen variant recurses as a nested variant; a "P"
                // without a variant is added as a plain material, like "M"; a component of any
                // other type gets no row.
                if (typSkladnika == "P" && sklad.WariantSkladnika != null)
                {
                    // The parent quantity passed down is this variant's total: quantity 2 under a
                    // parent total of 3 gives the children ParentIlosc 6.
                    AddWariant(argRootID, ret, sklad, sklad.WariantSkladnika, sklad.Ilosc, sklad.IloscNetto,
                     argIlosc * argParentIlosc, odpId, sklad.OdpadIlosc,
                     argStatus, argPoziom + 1, sklad.Opis, sklad.Uwagi, kolejnosc);
                }
                else if (typSkladnika == "M" || (typSkladnika == "P" && sklad.WariantSkladnika == null))
                {
                    // The current variant is passed as parent variant so the material's price name
                    // can depend on it.
                    AddMaterial(argRootID, ret, sklad, sklad.Skladnik, sklad.Ilosc, sklad.IloscNetto,
                     (argIlosc * argParentIlosc), odpId, sklad.OdpadIlosc,
                     argStatus, argPoziom + 1, sklad.Opis, sklad.Uwagi, kolejnosc, argWariant);
                }
            }
            // Operations are added in Kolejnosc order with op.Ilosc as both gross and net
            // quantity; with PokazujOperacjeWStrukturze false the loop adds nothing.
            var operacje = argWariant.Operacje.OrderBy(o => o.Kolejnosc);
            foreach (OperacjaWariantu op in operacje)
            {
                if (PokazujOperacjeWStrukturze)
                {
                    AddOperacja(argRootID, ret,
                     op.Ilosc, op.Ilosc,
                     argStatus, argPoziom + 1,
                     argIlosc * argParentIlosc, op);
                }
            }
            // The variant's Cena is the sum of its direct children's Cena times Ilosc; nested
            // variant rows already hold their own sums, so the total builds up from the leaves.
            // Children priced 4 with Ilosc 2 and 1.5 with Ilosc 10 give 23. ParentIlosc is not
            // applied, so the value is per unit of this variant.
            String d = row.ID.ToString();
            var rows = Struktura.Select("ParentID=" + d, "ID") as StrukturaRow[];
            decimal cena = 0;
            decimal cenaAlrizo = 0;
            foreach (StrukturaRow r in rows)
            {
                cena += r.Cena * r.Ilosc;
                cenaAlrizo += r.CenaAlrizo * r.Ilosc;
            }
            row.Cena = cena;
            row.CenaAlrizo = cenaAlrizo;
            // Registered so SaveToProdukt can find the XpoWarianty behind this row.
            warianty.Add(row, argWariant);

            // The management-cost row is added after the price sum, so it is not counted in it;
            // only name, cost, ids and parent are set, leaving Status, Poziom and Kolejnosc
            // untouched.
            if (this.PokazujKosztyZarzadu && argWariant.Produkt.KosztyZarzadu > 0)
            {
                StrukturaRow r = Struktura.NewStrukturaRow();
                r.Nazwa = "Koszty zarządu";
                r.KosztPracy = argWariant.Produkt.KosztyZarzadu;
                r.IdTowaru = 0;
                r.RootID = argRootID;
                r.ParentID = ret;
                Struktura.AddStrukturaRow(r);
            }

            row = null;

            // Substitutes are keyed by the variant row's ID, first list wins.
            if (argSkladnik != null)
            {
                if (!zamiennikiDlaSkladnikow.ContainsKey(ret))
                    zamiennikiDlaSkladnikow.Add(ret, argSkladnik.Zamienniki.ToList());
            }
            return ret;
        }

        /// <summary>
        /// Sets a row's planned labour cost from the variant for the total quantity IloscNetto
        /// times ParentIlosc, passed as both quantity arguments. Without a variant, or when the
        /// "koszty_wariantu" right is not granted (false is the default asked for), KosztPracy
        /// keeps its previous value.
        /// </summary>
        public static void przeliKosztPracyPlanowany(StrukturaRow dsRow,
        XpoWarianty wariant)
        {
            if (wariant == null) return;
            decimal planowanaIlosc = dsRow.IloscNetto;
            decimal parentIlosc = dsRow.ParentIlosc;

            if (Db.Upraw.GetAuth("koszty_wariantu", false))
            {
                dsRow.KosztPracy = KosztySerwis.GetKosztPracyPlanowany(wariant, planowanaIlosc * parentIlosc, planowanaIlosc * parentIlosc);
            }
        }

        public void ChangeKolej(int argParentId, int argOldKolej, int argKolej)
        {
            // Only positions between 1 and 999998 are accepted. The move shifts every non-removed
            // child row of argParentId, the variant, between the old and new position by one. The
            // moved row's own new position must be set by the caller, because this loop shifts it too.
            if (argKolej > 0 && argKolej < 999999 && argKolej != argOldKolej)
            {
                var rows = GetStrukturaRows(argParentId, "Kolejnosc") as StrukturaRow[];
                foreach (StrukturaRow r in rows)
                {
                    // Moving from 2 to 5 turns rows at 3, 4 and 5 into 2, 3 and 4 and also the
                    // moved row from 2 to 1; moving from 5 to 2 raises rows 2 to 5 by one.
                    if (r.Status != "u" && r.Kolejnosc >= Math.Min(argKolej, argOldKolej) && r.Kolejnosc <= Math.Max(argKolej, argOldKolej))
                    {
                        r.BeginEdit();
                        if (argKolej > argOldKolej) r.Kolejnosc--;
                        else r.Kolejnosc++;
                        // A new row stays "n" so the save still creates it; any other row becomes
                        // "p" so the save updates it.
                        r.Status = r.Status == "n" ? "n" : "p";
                        r.EndEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole table for one product: the row-to-object dictionaries are replaced
        /// and the data cleared, then for a "P" product each chosen variant is added as a level-0
        /// root with quantities 1. The blank Status " " passes to every row in the tree, and
        /// SaveToProdukt excludes level-1 rows with that status. A product of another type leaves
        /// the table empty. ZamiennikiDlaSkladnikow and UsunieteTowary are not reset here.
        /// </summary>
        public void FillSktuktura(XpoTowary argTow)
        {
            warianty = new Dictionary<StrukturaRow, XpoWarianty>();
            operacje = new Dictionary<StrukturaRow, OperacjaWariantu>();
            Clear();
            if (argTow.TypSkladnika != "P") return;
            List<XpoWarianty> wariantyTowaru = null;
            if (PokazujNieaktywneWarianty)
            {
                wariantyTowaru = argTow.Warianty.ToList();
            }
            else
            {
                wariantyTowaru = argTow.AktywneWarianty;
            }
            foreach (XpoWarianty var in wariantyTowaru)
            {
                this.AddWariant(0, 0, null, var, 1, 1, 1, 0, 0, " ", 0, "", "", 0);
            }
        }

        /// <summary>
        /// Returns the direct children of argParentId, in argSort order, or in the table's default
        /// order when argSort is empty; callers cast the result to StrukturaRow[].
        /// </summary>
        public DataRow[] GetStrukturaRows(int argParentId, string argSort)
        {
            StrukturaRow[] rows;
            if (string.IsNullOrEmpty(argSort))
                rows = (StrukturaRow[])Struktura.Select("ParentId=" + argParentId);
            else
                rows = (StrukturaRow[])Struktura.Select("ParentId=" + argParentId, argSort);
            return rows;
        }

        public void ImportFromText(string argPlik, int argParentId)
        {
            FileInfo fi = new FileInfo(argPlik);
            // The extension is compared without regard to case; anything other than .bom or .csv
            // is ignored.
            if (fi.Extension.ToUpper() == ".BOM")
            {
                this.importFromTextBom(argPlik, argParentId);
                return;
            }
            if (fi.Extension.ToUpper() == ".CSV")
            {
                this.importFromTextCsv(argPlik, argParentId);
                return;
            }
        }

        /// <summary>
        /// Walks the subtree below argParentId and sets each row's ParentIlosc to its parent
        /// chain's total, passing Ilosc times that further down: from (root, 1), a child with Ilosc
        /// 2 gets 1 and its children get 2, and a grandchild with Ilosc 3 passes 6. Removed rows
        /// are included; price, cost, time and Status are not recomputed.
        /// </summary>
        public void LiczWartosc(int argParentId, decimal argParentIl)
        {
            var rows = GetStrukturaRows(argParentId) as StrukturaRow[];
            foreach (StrukturaRow t in rows)
            {
                t.ParentIlosc = argParentIl;
                LiczWartosc(t.ID, t.Ilosc * argParentIl);
            }
        }

        public StrukturaRow[] PobierzListeDzieciRodzicaWStrukturzeOId(int idRodzica)
        {
            // Direct children ordered by ID.
            StrukturaRow[] rows = (StrukturaRow[])Struktura.Select("ParentID=" + idRodzica, "ID");
            return rows;
        }

        public StrukturaRow PobierzRodzicaWierszaStrukturyDlaId(int argId)
        {
            // The row argId must exist, since its ParentID is read without a null check; the
            // result is null when no row has that ParentID as ID.
            StrukturaRow r = PobierzWierszStrukturyDlaId(argId);
            return this.PobierzWierszStrukturyDlaId(r.ParentID);
        }

        public StrukturaRow PobierzWierszStrukturyDlaId(int argId)
        {
            // FindByID returns null for an unknown ID.
            StrukturaRow rr = Struktura.FindByID(argId);
            return rr;
        }

        /// <summary>
        ///     Metoda do usuwania wiersza ze struktury
        /// </summary>
        /// <param name="argId"></param>
        public void RemRow(int argId)
        {
            StrukturaRow row = Struktura.FindByID(argId);
            // An unknown ID does nothing.
            if (row == null) return;
            string d = row.ID.ToString();
            var rows = (StrukturaRow[])Struktura.Select("ParentID=" + d, "ID");
            // Children are removed first, depth-first, so the whole subtree is handled.
            foreach (StrukturaRow r in rows)
            {
                RemRow(r.ID);
            }
            row.BeginEdit();
            // A row that was never saved ("n") is deleted from the table outright; any other row
            // is only marked "u" so SaveToProdukt can remove its stored object.
            if (row.Status == "n")
            {
                row.Delete();
            }
            else
            {
                row.Status = "u";
            }
            row.EndEdit();
        }

        /// <summary>
        ///     Metoda zapisująca zmiany w strukturze do towaru
        /// </summary>
        /// <param name="argProdukt"></param>
        /// <returns></returns>
        public WynikZapisuStruktury SaveToProdukt(XpoTowary argProdukt)
        {
            Session ses = argProdukt.Session;
            WynikZapisuStruktury wynik = new WynikZapisuStruktury();
            wynik.Sukces = true;
            StringBuilder komunikaty = new StringBuilder();
            // A transaction already open on the session is joined, otherwise one is started; it is
            // committed at the end or rolled back on any exception.
            if (!ses.InTransaction) ses.BeginTransaction();
            try
            {
                // Only level-0 variant rows in their current state are read, so rows deleted
                // outright by RemRow never appear.
                StrukturaRow[] rows = (StrukturaRow[])Struktura.Select("Poziom=0", "ID", DataViewRowState.CurrentRows);

                // Maps each processed level-0 row ID to its variant; new operation rows find their
                // variant here through ParentID.
                var warianciKolejnosc = new Dictionary<int, XpoWarianty>();

                // archiwizacje keeps each variant archived at most once per save; creates holds
                // variants made in this save, which are never archived.
                List<XpoWarianty> archiwizacje = new List<XpoWarianty>();
                List<XpoWarianty> creates = new List<XpoWarianty>();
                TowarySerwis towarySerwis = new TowarySerwis();

                foreach (StrukturaRow rModif in rows)
                {
                    // The management-cost row has no entry in warianty and is skipped.
                    if (rModif.Nazwa == "Koszty zarządu") continue;
                    XpoWarianty wariant = this.warianty[rModif];
                    // A new variant row is bound to the product, saved and added to its variants
                    // before its components are written.
                    if (rModif.Status == "n")
                    {

                        if (wariant == null)
                            wariant = new XpoWarianty(ses);
                        wariant.Produkt = argProdukt;
                        wariant.Nazwa = rModif.Wariant;
                        wariant.Save();
                        argProdukt.Warianty.Add(wariant);
                        creates.Add(wariant);
                    }
                    else if (rModif.Status == "p")
                    {
                        // A changed variant row only updates the name; if no variant is found the
                        // row is skipped.
                        if (wariant == null)
                            wariant = argProdukt.Warianty.Lookup(rModif.WariantID);
                        if (wariant == null) continue;
                        wariant.Nazwa = rModif.Wariant;
                        wariant.Save();
                    }
                    else if (rModif.Status == "u")
                    {
                        var skladniki = (from skl in ses.Query<XpoSkladniki>()
                                         where (skl.WariantSkladnika == wariant && skl.ParentWariant != null && skl.ParentWariant.AktywnyWariant)
                                         orderby skl.Oid
                                         select skl).ToList();

                        // A variant still chosen as WariantSkladnika in a component of an active
                        // variant cannot be removed: Sukces becomes false and a message is kept,
                        // but the save goes on with other rows and still commits.
                        if (skladniki.Any())
                        {
                            wynik.Sukces = false;
                            komunikaty.AppendLine($"{argProdukt.Kod} wariant : {wariant.Nazwa} - występuje w {skladniki.Count} aktwynych strukturach." +
                                " Nie można usunąć - proszę posprzątać struktury z wykorzystaniem funkcji Jest składową");
                            continue;
                        }

                        if (wariant == null)
                            wariant = argProdukt.Warianty.Lookup(rModif.WariantID);
                        // Otherwise the variant is archived once and deactivated rather than
                        // deleted, and its components are left untouched.
                        if (!archiwizacje.Contains(wariant))
                        {
                            //lets archive potential old version of a variants before removing the object
                            towarySerwis.ArchiwizujWariant(wariant);
                            archiwizacje.Add(wariant);
                        }
                        wariant.AktywnyWariant = false;
                        wariant.Save();
                        continue;
                    }
                    else
                    {
                        // Variant rows with blank status still go on to have their changed level-1
                        // rows written.
                        if (wariant == null)
                            wariant = argProdukt.Warianty.Lookup(rModif.WariantID);
                        if (wariant == null) continue;
                    }

                    // Batch size is copied for every variant that was not removed.
                    wariant.WielkoscPartii = rModif.WielkoscPartii;
                    warianciKolejnosc.Add(rModif.ID, wariant);

                    // Only changed level-1 rows of this root are written: unchanged rows (Status "
                    // ") are excluded, and rows deeper than level 1 belong to nested variants and
                    // are not saved here.
                    foreach (StrukturaRow rSkladnik in
                     Struktura.Select("Poziom=1 AND NOT Status=' ' AND RootID=" + rModif.ID, "ID"))
                    {
                        // The variant is archived before its first written change, unless it was
                        // created in this save.
                        if (!archiwizacje.Contains(wariant) && !creates.Contains(wariant))
                        {
                            //lets archive potential old version of a variants before removing the object (or before adding something to it)
                            towarySerwis.ArchiwizujWariant(wariant);
                            archiwizacje.Add(wariant);
                        }
                        XpoSkladniki skladWaria = null;

                        if (rSkladnik.Status == "n")
                        {
                            if (rSkladnik.JestOperacja)
                            {
                                // The operation's parent must be the level-0 row, since
                                // warianciKolejnosc holds only those and its indexer throws for
                                // any other ParentID.
                                var operacja = this.Operacje[rSkladnik];

                                // uwaga wariant rodzica nie istnieje w DataSet'cie struktury przed zapisaniem, dlatego w tym miejscu dodaję go na słownik
                                // realizacyjny wariantow ID -> Wariant
                                operacja.Wariant = warianciKolejnosc[rSkladnik.ParentID];
                                if (operacja.Wariant != null)
                                    operacja.Wariant.Operacje.Add(operacja);
                                operacja.Save();
                            }
                            else
                            {
                                // A new component is built from the row's quantities, unit, texts
                                // and order.
                                skladWaria = new XpoSkladniki(argProdukt.Session);
                                skladWaria.ParentWariant = wariant;
                                skladWaria.Ilosc = rSkladnik.Ilosc;
                                skladWaria.IloscNetto = rSkladnik.IloscNetto;
                                skladWaria.Jednostka = rSkladnik.Jednostka.ToString();
                                skladWaria.Opis = rSkladnik.Opis;
                                skladWaria.Uwagi = rSkladnik.Uwagi;
                                skladWaria.Kolejnosc = rSkladnik.Kolejnosc;

                                // The waste product is set only when found; with none, the waste
                                // quantity is forced to 0.
                                if (rSkladnik.OdpadID > 0)
                                {
                                    XpoTowary odp = (XpoTowary)argProdukt.Session.GetObjectByKey(typeof(XpoTowary), rSkladnik.OdpadID);
                                    if (odp != null)
                                    {
                                        skladWaria.Odpad = odp;
                                        skladWaria.OdpadIlosc = rSkladnik.OdpadIlosc;
                                    }
                                }
                                if (skladWaria.Odpad == null)
                                    skladWaria.OdpadIlosc = 0;
                                // The component's product is found by TowarID, and for a "P"
                                // product its variant by WariantID; the component is saved and
                                // added to the variant only when the product is found.
                                XpoTowary tow =
                                 (XpoTowary)argProdukt.Session.GetObjectByKey(typeof(XpoTowary), rSkladnik.TowarID);
                                if (tow != null)
                                {
                                    if (tow.TypSkladnika == "P")
                                    {
                                        skladWaria.WariantSkladnika = tow.Warianty.Lookup(rSkladnik.WariantID);
                                    }
                                    skladWaria.Skladnik = tow;
                                    skladWaria.Save();
                                    wariant.Skladniki.Add(skladWaria);
                                }
                            }
                        }
                        else if (rSkladnik.Status == "p")
                        {
                            if (rSkladnik.JestOperacja)
                            {
                                var operacja = this.Operacje[rSkladnik];
                                operacja.Save();
                            }
                            else
                            {
                                // A changed component is found by SkladnikID among the variant's
                                // components and skipped if missing; its waste quantity is reset
                                // to 0 and refilled only when the waste product is found.
                                skladWaria = (XpoSkladniki)wariant.Skladniki.Lookup(rSkladnik.SkladnikID);
                                if (skladWaria == null) continue;
                                skladWaria.Ilosc = rSkladnik.Ilosc;
                                skladWaria.IloscNetto = rSkladnik.IloscNetto;
                                skladWaria.Jednostka = rSkladnik.Jednostka.ToString();
                                skladWaria.Opis = rSkladnik.Opis;
                                skladWaria.Uwagi = rSkladnik.Uwagi;
                                skladWaria.Kolejnosc = rSkladnik.Kolejnosc;
                                skladWaria.OdpadIlosc = 0;
                                if (rSkladnik.OdpadID > 0)
                                {
                                    XpoTowary odp = (XpoTowary)argProdukt.Session.GetObjectByKey(typeof(XpoTowary), rSkladnik.OdpadID);
                                    if (odp != null)
                                    {
                                        skladWaria.Odpad = odp;
                                        skladWaria.OdpadIlosc = rSkladnik.OdpadIlosc;
                                    }
                                }
                                skladWaria.Save();
                            }
                        }
                        else if (rSkladnik.Status == "u")
                        {
                            // Removed operations are detached from their variant and deleted;
                            // removed components are detached from the variant and deleted.
                            if (rSkladnik.JestOperacja)
                            {
                                var operacja = this.Operacje[rSkladnik];
                                if (operacja.Wariant != null)
                                    operacja.Wariant.Operacje.Remove(operacja);
                                operacja.Delete();
                                operacja.Save();
                            }
                            else
                            {
                                skladWaria = (XpoSkladniki)wariant.Skladniki.Lookup(rSkladnik.SkladnikID);
                                if (skladWaria == null) continue;
                                wariant.Skladniki.Remove(skladWaria);
                                skladWaria.Delete();
                                skladWaria.Save();
                            }
                        }
                        // Runs whenever a component object was created or found above; operation
                        // rows leave skladWaria null and skip it.
                        if (skladWaria != null)
                        {
                            skladWaria.Ubytek = rSkladnik.Ubytek;
                            skladWaria.Wsad = rSkladnik.Wsad;
                            // An empty percent text leaves the stored value as it was.
                            if (!string.IsNullOrEmpty(rSkladnik.IloscWProcentach))
                                skladWaria.IloscWProcentach = decimal.Parse(rSkladnik.IloscWProcentach);


                            // Only substitutes not yet linked to any component are attached to
                            // this one.
                            if (this.zamiennikiDlaSkladnikow.ContainsKey(rSkladnik.ID))
                            {
                                var zamienniki = this.zamiennikiDlaSkladnikow[rSkladnik.ID];
                                foreach (var zamiennik in zamienniki)
                                {
                                    if (zamiennik.Skladnik == null)
                                    {
                                        zamiennik.Skladnik = skladWaria;
                                        skladWaria.Zamienniki.Add(zamiennik);
                                    }
                                }
                            }

                            skladWaria.Save();
                        }
                    }
                    wariant.SetKolej();
                    // A variant is made default only when its row says so and it is not default
                    // already; clearing the flag in a row changes nothing here.
                    if (!wariant.DomyslnyWariant && rModif.WariantDomyslny)
                        WariantySerwis.OznaczWariantJakoDomyslny(wariant);
                    wariant.Save();
                }
                // The product is saved before the commit.
                argProdukt.Save();
                ses.CommitTransaction();
            }
            catch (Exception er)
            {
                // The exception text is added to the messages, the transaction rolled back and the
                // exception rethrown, so the caller receives the exception instead of a result.
                wynik.Sukces = false;
                komunikaty.AppendLine(er.ToString());
                wynik.ListaKomunikatow = komunikaty.ToString();

                ses.RollbackTransaction();
                throw;
            }

            // Messages from blocked removals are returned with Sukces false even though the other
            // changes were committed.
            wynik.ListaKomunikatow = komunikaty.ToString();
            return wynik;
        }

        public void SetKolej(int argParentId)
        {
            // The child rows of argParentId are renumbered 1, 2, 3 in the current order, with ties
            // broken by ID and removed rows skipped. AcceptChanges is called so the DataSet does not record the row
            // as changed, while the status "p" still tells the save to write it.
            var rows = GetStrukturaRows(argParentId, "Kolejnosc, ID") as StrukturaRow[];
            int loop = 0;
            foreach (StrukturaRow row in rows)
            {
                if (row.Status != "u")
                {
                    loop++;
                    // Kolejnosc 2, 2 and 7 for IDs 10, 11 and 12 become 1, 2 and 3.
                    if (row.Kolejnosc != loop)
                    {
                        row.BeginEdit();
                        row.Kolejnosc = loop;
                        row.Status = row.Status == "n" ? "n" : "p";
                        row.EndEdit();
                        row.AcceptChanges();
                    }
                }
            }
        }

        private DataRow[] GetStrukturaRows(int argParentId)
        {
            // Children in the table's default order.
            return GetStrukturaRows(argParentId, "");
        }

        private void importFromTextBom(string argPlik, int argParentId)
        {
            MyMsgBox.Wait("Proszę czekać... importuję strukturę");
            // Existing direct children of the target row trigger the replace question; when
            // MyMsgBox.NieTak returns true each child subtree is removed through RemRow, otherwise
            // the import is abandoned.
            DataRow[] rows = Struktura.Select("ParentID=" + argParentId);

            if (rows.Length > 0)
            {
                if (MyMsgBox.NieTak("Ten wariant zawiera już strukturę.\nCzy chcesz ją zastąpić ?"))
                {
                    foreach (DataRow dr in rows)
                    {
                        int id = int.Parse(dr["ID"].ToString());
                        RemRow(id);
                    }
                }
                else return;
            }

            // The file is read in code page 1250 and split on semicolons: field 0 is the quantity,
            // 1 the product code, 2 a component text and 3 remarks, each with double quotes
            // stripped.
            StreamReader sr = new StreamReader(argPlik, Encoding.GetEncoding(1250));
            string s = "";
            char[] sep = new char[] { ';' };
            decimal ile = 0;
            string kod = "";
            string uwagi = "";
            string skladnik = "";
            bool shifted = false;
            bool wrzuc = false;
            using (Session globSession = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                while (shifted || sr.EndOfStream == false)
                {
                    if (shifted == false) s = sr.ReadLine();
                    shifted = false;
                    wrzuc = false;
                    var linia = s.Split(sep);
                    try
                    {
                        // A quantity that does not parse becomes 0, and such a line is skipped.
                        ile = decimal.Parse(linia[0].Replace("\"", ""));
                    }
                    catch
                    {
                        ile = 0;
                    }
                    if (ile > 0)
                    {
                        kod = linia[1].Replace("\"", "");
                        uwagi = linia[3].Replace("\"", "");

                        MyMsgBox.Wait("Proszę czekać... importuję strukturę - " + kod);
                        // Products are looked up by exact Kod in a separate session opened for the
                        // import.
                        XpoTowView fTowary = (XpoTowView)globSession.FindObject(typeof(XpoTowView), new BinaryOperator("Kod", kod));
                        if (fTowary == null)
                        {
                            // An unknown code shows a message and moves on; the continuation lines
                            // of that item are then read as lines of their own and skipped for
                            // lacking a positive quantity.
                            MyMsgBox.Mess("Nie znaleziono towaru o symbolu : " + kod);
                            continue;
                        }
                        // The batch size comes from the leading number of the unit: characters are
                        // cut from the end one at a time until the rest parses, so "100szt" gives
                        // 100 and a unit with no leading number gives 1. The full unit text is
                        // never tried.
                        int lot = 1;
                        for (int i = fTowary.Towar.Jednostka.Length; i > 0; i--)
                        {
                            try
                            {
                                lot = int.Parse(fTowary.Towar.Jednostka.Remove(i - 1));
                                break;
                            }
                            catch
                            {
                                lot = 1;
                            }
                        }
                        // The quantity is divided by that batch size: 250 with unit "100szt"
                        // becomes 2.5.
                        ile = ile / lot; ;
                        int kol = 0;
                        skladnik = linia[2].Replace("\"", "");

                        // The loop runs up to ile - 1 times. It gathers the symbols of the
                        // following lines that have no positive quantity, which continue the same
                        // item, and joins them into one comma-separated description. A line with a
                        // positive quantity, or the end of the file, stops the loop. A line with a
                        // positive quantity sets shifted so the outer loop reuses the line already
                        // read; the end of the file lets the outer loop end cleanly.
                        for (int i = 0; i < ile - 1; i++)
                        { // kolejne wariatny tego samego towaru
                            if (sr.EndOfStream)
                            {
                                break;
                            }
                            s = sr.ReadLine();
                            linia = s.Split(sep);
                            decimal iloscWariantow = 0;
                            try
                            {
                                iloscWariantow = decimal.Parse(linia[0].Replace("\"", ""));
                            }
                            catch
                            {
                                iloscWariantow = 0;
                            }
                            if (iloscWariantow > 0)
                            {
                                shifted = true;
                                break;
                            }
                            skladnik = skladnik + ", " + linia[2].Replace("\"", "");
                        }

                        // kol is reset to 0 for each item, so every row this import adds gets
                        // Kolejnosc 1.
                        kol++;
                        // A "P" product with active variants is added as its first active variant;
                        // anything else is added as a material. Both go under argParentId as
                        // parent and root, at level 1 with status "n", parent quantity 1 and the
                        // gathered component text as description.
                        if (fTowary.TypSkladnika == "P" && fTowary.Towar.AktywneWarianty.Count > 0)
                        {
                            var wariant = fTowary.Towar.AktywneWarianty[0];
                            AddWariant(argParentId, argParentId, null, wariant, ile, ile, 1,
                             0, 0,
                             "n", 1, skladnik, uwagi, kol);
                        }
                        else
                        {
                            AddMaterial(argParentId, argParentId, null, fTowary.Towar, ile, ile, 1,
                               0, 0,
                             "n", 1, skladnik, uwagi, kol);
                        }
                    }
                }
                sr.Close(); sr.Dispose();
                MyMsgBox.Wait();
            }
        }

        private void importFromTextCsv(string argPlik, int argParentId)
        {
            MyMsgBox.Wait("Proszę czekać... importuję strukturę");
            var rows = Struktura.Select("ParentID=" + argParentId) as StrukturaRow[];

            // Same replace question as the .bom import: confirmed, each child subtree goes through
            // RemRow; refused, nothing is imported.
            if (rows.Length > 0)
            {
                if (MyMsgBox.NieTak("Ten wariant zawiera już strukturę.\nCzy chcesz ją zastąpić ?"))
                {
                    foreach (StrukturaRow dr in rows)
                    {
                        int id = int.Parse(dr["ID"].ToString());
                        RemRow(id);
                    }
                }
                else return;
            }

            string[] s;

            int il = 0;
            string kod = "";
            string skladnik = "";
            string uwagi = "";
            string nazwa = "";
            string element = "";
            string opisSkladnika = "";
            string plBomKod = "";
            string plBomNazwa = "";
            bool wrzuc = false;
            // Both the lookup session and the reader, which uses code page 1250, are disposed when
            // the import ends, including on Cancel.
            using (Session globSession = FabrykaSesjiXpo.PobierzNowaSesje())
            using (CSVReader cr = new CSVReader(argPlik, Encoding.GetEncoding(1250)))
            {
                Forms.fmImportCSV imp = new Forms.fmImportCSV(argPlik);
                if (imp.ShowDialog() == DialogResult.Cancel) return;
                // Only the first character of the separator chosen in the dialog is used.
                cr.Separator = imp.Separator.ToCharArray()[0];
                int kolejnosc = 0;
                imp.Dispose();
                while ((s = cr.GetCSVLine()) != null)
                {
                    XpoTowView fTowary = null;

                    try
                    {
                        // Only lines with an integer of at least 1 in column 0 are imported;
                        // columns 1 to 9 fill plBomKod, kod, plBomNazwa, uwagi, nazwa, wysokosc,
                        // element, skladnik and opisSkladnika, and wysokosc, not column 0, is the
                        // quantity used.
                        il = int.Parse(s[0]);
                    }
                    catch
                    {
                        il = 0;
                    }
                    if (il >= 1)
                    {
                        // A short line or an unparsable wysokosc throws inside this try and is
                        // reported by the catch below; the loop then goes on to the next line.
                        try
                        {
                            plBomKod = s[1];
                            kod = s[2];
                            plBomNazwa = s[3];
                            uwagi = s[4];
                            nazwa = s[5];
                            decimal wysokosc = decimal.Parse(s[6]);
                            element = s[7];
                            skladnik = s[8];
                            opisSkladnika = s[9];
                            MyMsgBox.Wait("Proszę czekać... importuję strukturę - " + kod);
                            // The product is looked up by plBomKod only when that code is not
                            // empty.
                            if (plBomKod != "")
                            {
                                fTowary = (XpoTowView)globSession.
                                 FindObject(typeof(XpoTowView), new BinaryOperator("Kod", plBomKod));
                            }
                            // With no match, GenTowNazwa is shown prefilled from the line; only OK
                            // with a non-empty textNazwa goes on to check the name in
                            // textNazwaTowaru.
                            if (fTowary == null)
                            {
                                MyMsgBox.Wait();
                                GenTowNazwa gt = new GenTowNazwa(kod, plBomNazwa, uwagi, nazwa, element);
                                if (gt.ShowDialog(Db.CurrentForm) == DialogResult.OK && gt.textNazwa.Text.Trim() != "")
                                {
                                    bool dodaj = false;
                                    MyMsgBox.Wait("Proszę czekać... sprawdzam towar " + gt.textNazwaTowaru.Text.Trim());
                                    fTowary = (XpoTowView)globSession.
                                     FindObject(typeof(XpoTowView),
                                      new BinaryOperator("Nazwa", gt.textNazwaTowaru.Text.Trim()));
                                    // When a product with that name exists and the user declines
                                    // adding another, dodaj stays false and fTowary keeps that
                                    // existing product, which is then used for the line.
                                    if (fTowary != null)
                                    {
                                        dodaj = MyMsgBox.TakNie("Towar o nazwie " + gt.textNazwaTowaru.Text.Trim() +
                                         " istnieje, czy dodać kolejny ?");
                                    }
                                    else
                                    {
                                        dodaj = true;
                                    }
                                    if (dodaj)
                                    {
                                        fTowary = null;
                                        MyMsgBox.Wait("Proszę czekać... dodaję towar");
                                        // A new sellable product is created with plBomKod as code
                                        // and ten named features read from the dialog.
                                        TowRow zwardy = new TowRow();
                                        zwardy.Typ = TypTowaru.Sprzedażny;
                                        zwardy.Kod = plBomKod;
                                        zwardy.Nazwa = gt.textNazwaTowaru.Text.Trim();

                                        ArrayList r = new ArrayList(11);

                                        CechaStru cs = new CechaStru();
                                        cs.Nazwa = "Grupa";
                                        cs.Cecha = gt.textGrupa.Text.Trim();
                                        r.Add(cs);

                                        cs = new CechaStru();
                                        cs.Nazwa = "Model";
                                        cs.Cecha = gt.textModel.Text.Trim();
                                        r.Add(cs);

                                        cs = new CechaStru();
                                        cs.Nazwa = "Typ";
                                        cs.Cecha = gt.textTyp.Text.Trim();
                                        r.Add(cs);

                                        cs = new CechaStru();
                                        cs.Nazwa = "Gatunek";
                                        cs.Cecha = gt.textGatunek.Text.Trim();
                                        r.Add(cs);

                                        cs = new CechaStru();
                                        cs.Nazwa = "Nazwa elementu";
                                        cs.Cecha = gt.textNazwa.Text.Trim();
                                        r.Add(cs);

                                        cs = new CechaStru();
                                        cs.Nazwa = "Etykieta";
                                        cs.Cecha = gt.textEtykieta.Text.Trim();
                                        r.Add(cs);

                                        cs = new CechaStru();
                                        cs.Nazwa = "Parametr";
                                        cs.Cecha = gt.textParam.Text.Trim();
                                        r.Add(cs);

                                        cs = new CechaStru();
                                        cs.Nazwa = "Długość";
                                        cs.Cecha = gt.textDlugosc.Text.Trim();
                                        r.Add(cs);

                                        cs = new CechaStru();
                                        cs.Nazwa = "Szerokość";
                                        cs.Cecha = gt.textSzer.Text.Trim();
                                        r.Add(cs);

                                        cs = new CechaStru();
                                        cs.Nazwa = "Grubość";
                                        cs.Cecha = gt.textGrub.Text.Trim();
                                        r.Add(cs);
                                        // AddTowar takes the record by ref, and the code it leaves
                                        // in zwardy.Kod is used to fetch the new product.
                                        Db.Mag.AddTowar(ref zwardy, r);

                                        plBomKod = zwardy.Kod;
                                        fTowary = (XpoTowView)globSession.
                                         FindObject(typeof(XpoTowView), new BinaryOperator("Kod", plBomKod));
                                        if (fTowary == null)
                                            MyMsgBox.Mess("Błąd dodania towaru");
                                    }
                                }
                                // With still no product (dialog cancelled, empty name or a failed
                                // add) break ends the whole import, not just this line.
                                if (fTowary == null) break;
                            }
                            if (fTowary != null)
                            {
                                int lot = 1;
                                // "t.szt" means a batch of 1000; other units use the same
                                // leading-number rule as the .bom import. 5000 in "t.szt" becomes
                                // 5.
                                if (fTowary.Towar.Jednostka == "t.szt")
                                {
                                    lot = 1000;
                                }
                                else
                                {
                                    for (int i = fTowary.Towar.Jednostka.Length; i > 0; i--)
                                    {
                                        try
                                        {
                                            lot = int.Parse(fTowary.Towar.Jednostka.Remove(i - 1));
                                            break;
                                        }
                                        catch
                                        {
                                            lot = 1;
                                        }
                                    }
                                }
                                wysokosc = wysokosc / lot;
                                // kolejnosc runs across the whole file, giving 1, 2, 3 to
                                // successive imported items.
                                kolejnosc++;
                                // Same choice as the .bom import, with opisSkladnika as
                                // description and empty remarks.
                                if (fTowary.TypSkladnika == "P" && fTowary.Towar.AktywneWarianty.Count > 0)
                                {
                                    XpoWarianty wariant = fTowary.Towar.AktywneWarianty[0];
                                    AddWariant(argParentId, argParentId, null, wariant, wysokosc, wysokosc, 1, 0, 0,
                                     "n", 1, opisSkladnika, "", kolejnosc);
                                }
                                else
                                {
                                    AddMaterial(argParentId, argParentId, null, fTowary.Towar, wysokosc, wysokosc, 1,
                                     0, 0, "n", 1, opisSkladnika, "",
                                     kolejnosc);
                                }
                            }
                        }
                        catch (Exception er)
                        {
                            // An error on one line is shown and the import continues with the next
                            // line.
                            MyMsgBox.Uwaga("Błąd importu ", er.ToString(),
                             FmUwaga.RodzajKomunikatu.BladKrytyczny);
                        }
                    }
                }
            }

            MyMsgBox.Wait();
        }

        #region Nested type: WynikZapisuStruktury

        /// <summary>
        /// Result of SaveToProdukt: Sukces is false when a variant removal was blocked, and
        /// ListaKomunikatow holds one line per message.
        /// </summary>
        public class WynikZapisuStruktury
        {
            public bool Sukces { set; get; }
            public string ListaKomunikatow { get; set; }
        }

        #endregion
    }
}
