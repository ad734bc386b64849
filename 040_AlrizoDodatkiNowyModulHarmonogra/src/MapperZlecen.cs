using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Scheduler.Api.Models;
using Scheduler.Client.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.Dodatki.NowyModulHarmonogramowaniaAdapter.Logika
{
    /// <summary>
    /// Maps an order to the scheduling service: the steps of its main production order, then those of the
    /// production orders of its components (sub-components first in the chain, as they must be done before
    /// their parent). Steps with no positive quantity are left out.
    /// </summary>
    public partial class MapperZlecen : IMapperZlecen
    {
        public List<OperationDTO> UtworzListeOperacjiDlaZlecenia(ScheduleDTO schedule, TaskDTO newTask, XpoZlecenia zlecenie, List<ResourceDTO> resources)
        {
            var lista = new List<OperationDTO>();
            OperationDTO nastepna = null;
            if (zlecenie.ZlecenieGlowne != null)
            {
                lista.AddRange(UtworzListeOperacjiDlaZleceniaProdukcyjnego(schedule, zlecenie.ZlecenieGlowne, resources, nastepna));
                if (lista.Count > 0) nastepna = lista[lista.Count - 1];
            }

            foreach (XpoZleceniaSkladniki skladnik in zlecenie.Skladniki)
            {
                if (skladnik.SkladnikNadrzedny == null && skladnik.Zlecprod != null)
                    WczytajOperacjeSkladnika(schedule, skladnik, nastepna, lista, resources);
            }
            return lista;
        }

        private List<OperationDTO> UtworzListeOperacjiDlaZleceniaProdukcyjnego(ScheduleDTO schedule, XpoZleceniaProdukcyjne zlecenieProdukcyjne, List<ResourceDTO> resources, OperationDTO nastepna)
        {
            var lista = new List<OperationDTO>();
            // From the last step back, so each step knows the one after it.
            foreach (var operacja in zlecenieProdukcyjne.Operacje.Cast<XpoZleceniaOperacje>().Where(o => o.Ilosc > 0).OrderByDescending(o => o.NrOperacji))
            {
                var idMaszyn = operacja.Maszyny.Cast<XpoZleceniaMaszyny>().Where(m => m.Maszyna != null).Select(m => m.Maszyna.Oid);
                var aktualna = UtworzOperacje(schedule, zlecenieProdukcyjne.PelnyNumer + "||" + operacja.Operacja.Symbol,
                    zlecenieProdukcyjne.PelnyNumer + "||" + operacja.Operacja.Nazwa, operacja.Ilosc * zlecenieProdukcyjne.Ilosc,
                    CzasySerwis.WyliczCzasPracy(operacja.Tj), idMaszyn, resources, nastepna);
                aktualna.ExternalData = new ExternalDataDTO { ExternalId = operacja.Oid, ExternalType = nameof(XpoZleceniaOperacje), ExternaDescription = zlecenieProdukcyjne.PelnyNumer };
                lista.Add(aktualna);
                nastepna = aktualna;
            }
            return lista;
        }

        private void WczytajOperacjeSkladnika(ScheduleDTO schedule, XpoZleceniaSkladniki skladnik, OperationDTO nastepna, List<OperationDTO> lista, List<ResourceDTO> resources)
        {
            var operacjeZlecenia = UtworzListeOperacjiDlaZleceniaProdukcyjnego(schedule, skladnik.Zlecprod, resources, nastepna);
            lista.AddRange(operacjeZlecenia);
            if (operacjeZlecenia.Count > 0) nastepna = operacjeZlecenia[operacjeZlecenia.Count - 1];

            foreach (XpoZleceniaSkladniki podskladnik in skladnik.Skladniki)
            {
                if (podskladnik.Zlecprod != null)
                    WczytajOperacjeSkladnika(schedule, podskladnik, nastepna, lista, resources);
            }
        }
    }
}
