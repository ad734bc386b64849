using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo;
using Alrizo.Types.Fabryka.FabrykaObiektow;

namespace Alrizo
{
    /// <summary>
    /// Łączy listę zleceń z dodatkiem harmonogramowania: adapter harmonogramu (IHarmonogramAdapter)
    /// przychodzi z wtyczki przez FabrykaObiektow; bez wtyczki użytkownik dostaje komunikat.
    /// </summary>
    public class AlrizoAdapter
    {
        /// <summary>Adapter harmonogramu użyty przez ostatnie przeliczenie (null, gdy żadna wtyczka go nie dała).</summary>
        public IHarmonogramAdapter Adapter { get; private set; }

        /// <summary>
        /// Przelicza harmonogram dla podanych zleceń (nowy harmonogram od dziś do najpóźniejszej daty
        /// wysyłki) w sesji tych zleceń; błędy adaptera pokazuje w komunikacie.
        /// </summary>
        public void PrzeliczHarmonogramDlaZlecen(List<XpoZlecenia> zlecenia, Form wlasciciel)
        {
            if (zlecenia == null || zlecenia.Count == 0)
            {
                MyMsgBox.Mess("Nie wybrano zleceń do harmonogramowania");
                return;
            }
            Adapter = FabrykaObiektow.Fabryka.GetInstance<IHarmonogramAdapter>(false);
            if (Adapter == null)
            {
                MyMsgBox.Mess("Moduł harmonogramowania nie jest dostępny");
                return;
            }
            Adapter.NoweZleceniaDoHarmonogramowania = new ArrayList(zlecenia);
            Adapter.PrzeliczHarmonogram(zlecenia[0].Session, null);
            if (Adapter.BylBlad)
                MyMsgBox.Mess(Adapter.ListaBledow.ToString());
        }
    }
}
