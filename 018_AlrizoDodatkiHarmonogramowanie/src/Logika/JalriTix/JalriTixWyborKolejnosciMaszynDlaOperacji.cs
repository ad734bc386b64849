/*
 * Picks at most one machine for an operation, preferring a machine that already holds an operation
 * with the same name. The first call for a name stores its chosen machine in a per-instance
 * dictionary, and later calls with that name return the stored machine without scanning again. If
 * no available machine holds a same-named assignment, the first machine of the default ordering is
 * taken.
 */
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.Dodatki.Harmonogramowanie.Logika.JalriTix
{
    public class JalriTixWyborKolejnosciMaszynDlaOperacji : IWyborKolejnosciMaszynDlaOperacji
    {
        /// <summary>
        /// Filled lazily by Wylicz and never cleared here, so results last as long as this
        /// instance.
        /// </summary>
        Dictionary<string, IZasob> zasobyDlaOperacji = new Dictionary<string, IZasob>();
        WyborKolejnosciMaszynDlaOperacji wyborKolejnosci = new WyborKolejnosciMaszynDlaOperacji();
        public System.Collections.Generic.IEnumerable<Modele.IZasob> Wylicz( Modele.IOperacja wybranaOperacja, ZasobySerwis serwis )
        {
            IZasob zasobWykonujacyOperacje = null;
            string nazwaOperacji = WyliczNazweOperacji( wybranaOperacja );            
            // A cached null is kept too, so a name with no machine is never searched again.
            // An operation without a name is not cached and gets the default order.
            if ( nazwaOperacji == null )
                zasobWykonujacyOperacje = wyborKolejnosci.Wylicz( wybranaOperacja, serwis ).FirstOrDefault();
            else if ( !zasobyDlaOperacji.ContainsKey( nazwaOperacji ) )
            {
                // Machines are checked in DostepneMaszyn order, and the first one with a matching
                // assignment wins; its assignment's Zasob is taken rather than the loop variable.
                foreach ( var zasob in wybranaOperacja.DostepneMaszyn )
                {
                    var przypisania = zasob.PrzypisaniaOperacji.Values;
                    var teSameOperacje = przypisania.Where( p => WyliczNazweOperacji( p.Operacja ) == nazwaOperacji );
                    var pierwszeZNazwaOperacji = teSameOperacje.FirstOrDefault();
                    if ( pierwszeZNazwaOperacji != null )
                    {
                        zasobWykonujacyOperacje = pierwszeZNazwaOperacji.Zasob;
                        break;
                    }
                }
                if ( zasobWykonujacyOperacje == null )
                    zasobWykonujacyOperacje = wyborKolejnosci.Wylicz( wybranaOperacja, serwis ).FirstOrDefault();
                // Add cannot hit a duplicate key, because the ContainsKey check above admits only
                // new names.
                zasobyDlaOperacji.Add( nazwaOperacji, zasobWykonujacyOperacje );
            }
            if ( nazwaOperacji != null )
                zasobWykonujacyOperacje = zasobyDlaOperacji[ nazwaOperacji ];
            // The list is empty when no machine was found, and otherwise holds exactly one.
            List<IZasob> wynik = new List< IZasob >();
            if ( zasobWykonujacyOperacje != null )
                wynik.Add( zasobWykonujacyOperacje );
            return wynik;
        }
        /// <summary>
        /// For order and variant operations with a linked operation, its Symbol replaces Nazwa, so
        /// operations sharing a symbol share one machine.
        /// </summary>
        static string WyliczNazweOperacji( IOperacja wybranaOperacja )
        {
            string p;
            p = wybranaOperacja.Nazwa;
            if ( wybranaOperacja is Modele.Alrizo.Operacje.OperacjaDlaZlecenia )
            {
                if ( ( wybranaOperacja as Modele.Alrizo.Operacje.OperacjaDlaZlecenia ).Operacja != null )
                    p = ( wybranaOperacja as Modele.Alrizo.Operacje.OperacjaDlaZlecenia ).Operacja.Operacja.Symbol;
            }
            else
            if ( wybranaOperacja is Modele.Alrizo.Operacje.OperacjaDlaWariantu )
            {
                if ( ( wybranaOperacja as Modele.Alrizo.Operacje.OperacjaDlaWariantu ).Operacja != null )
                    p = ( wybranaOperacja as Modele.Alrizo.Operacje.OperacjaDlaWariantu ).Operacja.Operacja.Symbol;
            }

            return p;
        }
    }
}
