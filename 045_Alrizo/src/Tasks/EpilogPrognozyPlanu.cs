using System.Collections.Generic;
using Alrizo.Baza.Tabele;

namespace Alrizo.Baza.Tasks
{
    /// <summary>
    /// Zadanie wykonywane po zapisie planu produkcji (Prognoza); dostarczają je moduły
    /// (FabrykaObiektow), bez modułu zapis planu nie wykonuje epilogu.
    /// </summary>
    public abstract class EpilogPrognozyPlanu
    {
        /// <param name="plan">zapisany plan</param>
        /// <param name="utworzonePozycje">pozycje planu utworzone tym zapisem</param>
        /// <param name="zrodlaPozycji">dla każdej zapisywanej pozycji - pozycja listy, z której powstała</param>
        public abstract void Wykonaj(XpoPlanyNag plan, List<XpoPlanyPoz> utworzonePozycje, Dictionary<XpoPlanyPoz, PozycjaDoAnalizy> zrodlaPozycji);
    }
}
