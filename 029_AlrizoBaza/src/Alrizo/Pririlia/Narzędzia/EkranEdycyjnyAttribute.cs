using System;

namespace Alrizo.Pririlia.Narzędzia
{
    /// <summary>
    /// Atrybut klasy, określa zachowanie ekranu Edycji dla danego obiektu.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false)]
    public class EkranEdycyjnyAttribute : System.Attribute
    {
        /// <summary>
        /// The constructor stores these arrays by reference without copying them. They are null
        /// whenever the caller passed null.
        /// </summary>
        string[] polaStale;
        string[] polaNieEdytowalne;
        string[] polaNieSlowniki;

        System.Type typObiektuLogiki;
        string nazwaPlikuKonfiguracyjnego;

        string nazwaEkranu;

        /// <summary>
        /// Nazwa pliku dla DBConfiguration
        /// </summary>
        public string NazwaPlikuKonfiguracyjnego
        {
            get { return nazwaPlikuKonfiguracyjnego; }
        }

        /// <summary>
        /// Metoda zwraca tablice zawierającą nazwy pól, których pierwotna wartość
        /// ujęta w polach formularza edycyjnego nie może się zmienić (klucze obce,PK,readonly).
        /// </summary>
        public string[] PolaStale
        {
            // The getter returns the stored array itself, so a caller that changes its elements
            // changes what later readers of this instance see.
            get { return polaStale; }
        }

        /// <summary>
        /// Metoda zwraca tablice zawierającą nazwy pól, które nie są edytowalne ale 
        /// mogą mieć inną wartość niż oryginał.
        /// </summary>
        public string[] PolaNieEdytowalne
        {
            get { return polaNieEdytowalne; }
        }

        /// <summary>
        /// Metoda zwraca tablicę nazw pól, które NIE MOGĄ być edytowane za pomocą zwykłej listy.
        /// </summary>
        public string[] PolaNieSlowniki
        {
            get { return polaNieSlowniki; }
        }

        /// <summary>
        /// Metoda zwraca typ obsługi logiki, która musi dziedziczyć po ObiektLogiki.
        /// </summary>
        public System.Type TypObiektuLogiki
        {
            // The type is only stored here. Nothing in this class checks that it derives from
            // ObiektLogiki.
            get { return typObiektuLogiki; }
        }

        /// <summary>
        /// Nazwa Ekranu.
        /// </summary>
        public string NazwaEkranu
        {
            get { return nazwaEkranu; }
        }
      
        
        // not used
        private EkranEdycyjnyAttribute() { }
        /// <summary>
        /// Konstruktor atrybutu, określa zachowanie ekranu Edycji dla danego obiektu.
        /// </summary>
        /// <param name="polaStale">Pola stałe: Pola, których pierwotna wartość ujęta w polach formularza edycyjnego nie może się zmienić (np. klucze obce,PK)</param>
        /// <param name="polaNieEdytowalne">Pola NIE edytowalne: Pola, które nie są edytowalne ale mogą mieć inną wartość niż oryginał</param>
        /// <param name="polaNieSlowniki">Pola NIE słowniki: Pola, które NIE MOGĄ być edytowane za pomocą zwykłej listy (np. gdy nie wystarczy lista wartości tekstowych )</param>
        /// <param name="typObiektuLogiki">Typ obsługi logiki, która musi dziedziczyć po ObiektLogiki</param>
        /// <param name="nazwaPlikuKonfiguracyjnego">Nazwa pliku dla DBConfiguration</param>
        /// <param name="nazwaEkranu">Nazwa ekranu.</param>
        public EkranEdycyjnyAttribute(string[] polaStale , string[] polaNieEdytowalne , string[] polaNieSlowniki , 
            Type typObiektuLogiki , string nazwaPlikuKonfiguracyjnego , string nazwaEkranu)
        {
            // No argument is validated, and a null is stored as given.
            this.nazwaEkranu = nazwaEkranu;

            this.polaStale = polaStale;
            this.polaNieEdytowalne = polaNieEdytowalne;
            this.polaNieSlowniki = polaNieSlowniki;

            this.typObiektuLogiki = typObiektuLogiki;
            this.nazwaPlikuKonfiguracyjnego = nazwaPlikuKonfiguracyjnego;
        }
    }
}
