using System.Collections.Generic;
using System.Linq;
using Alrizo.Baza.Tabele;
using Alrizo.Types;

namespace Alrizo.GUI.Forms.Dokumenty
{
    /// <summary>
    /// Wydanie składników na produkcję: okno dodawania dokumentu przesunięcia MM dla wszystkich
    /// podzleceń wybranego zlecenia.
    /// </summary>
    public class PrzesuniecieMMSurowcowView : DodajDokumentView
    {
        public PrzesuniecieMMSurowcowView(XpoZlecenia argZlecenie)
            : base(argZlecenie.ZlecProd.Cast<XpoZleceniaProdukcyjne>().ToList(), TypDokumentu.MM)
        {
            Text = "Przesunięcie MM surowców zlecenia " + argZlecenie.Numer;
        }
    }
}
