using System;
using System.Collections.Generic;
using Alrizo.Dodatki.Harmonogramowanie.Modele;

namespace Alrizo.Harmonogramowanie.Garnevan.Modele
{
    /// <summary>
    /// One group of schedule operations (an order, or a group of a saved schedule) with the values
    /// the user sets for all of them before scheduling: priority, start, label and name.
    /// </summary>
    public class EdycjaParametrowOperacji
    {
        public List<IOperacja> Operacje { get; set; }

        public string NazwaOperacji { get; set; }

        public DateTime? DataStartowaOperacji { get; set; }

        public int PriorytetOperacji { get; set; }

        public int LabelId { get; set; }
    }
}
