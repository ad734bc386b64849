using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza.Tabele;
using Alrizo.Types.Fabryka.FabrykaObiektow;

namespace Alrizo
{
    /// <summary>
    /// Łączy listę zleceń z dodatkiem harmonogramowania: adapter harmonogramu (IHarmonogramAdapter)
    /// przychodzi z wtyczki przez FabrykaObiektow; bez wtyczki użytkownik dostaje komunikat.
    /// Dodatek (018) jest wtyczką, która sama korzysta z okien programu, więc jego interfejs
    /// jest szukany po nazwie wśród załadowanych bibliotek.
    /// </summary>
    public class AlrizoAdapter
    {
        /// <summary>Adapter harmonogramu użyty przez ostatnie przeliczenie (null, gdy żadna wtyczka go nie dała).</summary>
        public object Adapter { get; private set; }

        private const string NazwaInterfejsuAdaptera = "Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo.IHarmonogramAdapter";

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
            var interfejs = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(NazwaInterfejsuAdaptera, false)).FirstOrDefault(t => t != null);
            Adapter = interfejs == null ? null : FabrykaObiektow.Fabryka.GetInstance(interfejs, false);
            if (Adapter == null)
            {
                MyMsgBox.Mess("Moduł harmonogramowania nie jest dostępny");
                return;
            }
            dynamic adapter = Adapter;
            adapter.NoweZleceniaDoHarmonogramowania = new ArrayList(zlecenia);
            adapter.PrzeliczHarmonogram(zlecenia[0].Session, null);
            if (adapter.BylBlad)
                MyMsgBox.Mess(adapter.ListaBledow.ToString());
        }
    }
}
