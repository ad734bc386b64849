using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DevExpress.Xpo;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.SerializacjaHarmonogramu;

namespace Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo
{
    /// <summary>
    /// What the schedule adapters (by operations, by products) give the program: the new orders to
    /// schedule, showing, recalculating and saving a saved schedule, and a simulation for variants.
    /// </summary>
    public interface IHarmonogramAdapter
    {
        bool BylBlad { get; }

        StringBuilder ListaBledow { get; set; }

        ArrayList NoweZleceniaDoHarmonogramowania { get; set; }

        XpoHarmonogram StaryHarmonogram { get; set; }

        DateTime? SymulujDlaWariantu(List<KeyValuePair<XpoWarianty, decimal>> warianty, DateTime dataStartowa);

        void WyswietlHarmonogram(bool tylkoWyswietl = false);

        void ZapiszHarmonogram();

        void PrzeliczHarmonogram(Session sesja, SerializacjaHarmonogramu staryHarmonogram);
    }
}
