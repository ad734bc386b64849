/*
 * Loads a saved schedule into the in-memory scheduling model and writes the model back as a saved
 * schedule. Loading publishes the ids of the orders behind the saved operations in a shared static
 * list. It then rebuilds the resources from the saved ones plus any machine resources not yet
 * present, deserializes from chain roots and links predecessors in a second pass. Saving replaces
 * the saved record with a fresh copy and writes the resources. It then walks each operation chain
 * from its root via NastepnaOperacja and finally widens the computed dates of the affected
 * production orders.
 */
using DevExpress.Xpo;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.SerializacjaHarmonogramu;
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using Alrizo.Dodatki.Harmonogramowanie.Modele.Alrizo.Operacje;
using Alrizo.Dodatki.Harmonogramowanie.Modele.Alrizo.Zasoby;
using Alrizo.Types.Modele.Kalendarze;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Logika.Alrizo
{
    public class HarmonogramAlrizoSerwis
    {
        /// <summary>
        /// Static, so it is shared by every caller in the process. Each load replaces the whole
        /// list rather than appending to it.
        /// </summary>
        private static List<int> idZlecenZdeserializowanych = new List<int>();
        public static List<int> IdZlecenZdeserializowanych
        {
            get { return idZlecenZdeserializowanych; }
            set { idZlecenZdeserializowanych = value; }
        }

        /// <summary>
        /// Existing Zasoby and ListaOperacji on harmonogram are discarded and rebuilt. Every
        /// resource ends up cast to MaszynaZasob for deserialization, so any other resource type
        /// makes Cast throw InvalidCastException.
        /// </summary>
        public static void WczytajStaryHarmonogram(SerializacjaHarmonogramu staryHarmonogram, Harmonogramowanie.Modele.Harmonogram harmonogram, XPCollection<XpoMaszyny> maszyny, List<IAppointment> zmiany)
        {
            var zlecenia = new List<XpoZlecenia>();
            var operacje = new List<SerializacjaOperacjiHarmonogramu>();
            foreach (var operacjaNieDeserializowana in staryHarmonogram.Operacje)
            {
                XpoZlecenia zlecenie = null;

                if (operacjaNieDeserializowana is SerializacjaOperacjiZlecenieOperacja)
                {
                    if (((SerializacjaOperacjiZlecenieOperacja)operacjaNieDeserializowana).Operacja != null && ((SerializacjaOperacjiZlecenieOperacja)operacjaNieDeserializowana).Operacja.Zlecenie != null)
                        zlecenie = ((SerializacjaOperacjiZlecenieOperacja)operacjaNieDeserializowana).Operacja.Zlecenie.Zlecenie;
                }

                if (operacjaNieDeserializowana is SerializacjaOperacjiZlecenieTowar)
                {
                    if (((SerializacjaOperacjiZlecenieTowar)operacjaNieDeserializowana).ZlecenieProdukcyjne != null)
                        zlecenie = ((SerializacjaOperacjiZlecenieTowar)operacjaNieDeserializowana).ZlecenieProdukcyjne.Zlecenie;
                }

                // Several operations can share one order, and Contains keeps each order object
                // only once in the list.
                if (zlecenie != null && !zlecenia.Contains(zlecenie))
                {
                    zlecenia.Add(zlecenie);
                }

                // Only chain roots, meaning operations with no predecessors, are passed to
                // DeserializujOperacje. Every saved operation, root or not, is still visited by
                // the predecessor loop at the end.
                if (operacjaNieDeserializowana.PoprzedzajaceOperacje.Count == 0)
                {
                    operacje.Add(operacjaNieDeserializowana);
                }
            }

            IdZlecenZdeserializowanych = zlecenia.Select(z => z.Oid).ToList();
            harmonogram.Zasoby = new List<IZasob>();
            foreach (var zasobHarmonogramu in staryHarmonogram.Zasoby)
            {
                var zasob = Harmonogramowanie.Logika.Alrizo.MaszynySerwis.DeserializujZasob(zasobHarmonogramu, maszyny, zmiany,
                    harmonogram.Start, harmonogram.Koniec, harmonogram);
                // A saved resource for which DeserializujZasob returns null is dropped from the
                // schedule.
                if (zasob != null)
                    harmonogram.Zasoby.Add(zasob);
            }
            var maszynyWykorzystane = Harmonogramowanie.Logika.Alrizo.MaszynySerwis.UtworzZasobyZMaszyn(maszyny, zmiany, harmonogram.Start, harmonogram.Koniec, harmonogram);

            foreach (var maszynaZasob in maszynyWykorzystane)
            {
                var idMaszyny = maszynaZasob.IdZasobu;
                // Restored resources take precedence. A machine resource is added only when no
                // resource with its IdZasobu is already present.
                if (!harmonogram.Zasoby.Any(z => z.IdZasobu == idMaszyny))
                    harmonogram.Zasoby.Add(maszynaZasob);
            }

            harmonogram.ListaOperacji = new Dictionary<int, IOperacja>();

            foreach (var operacja in operacje)
            {
                HarmonogramSerializacjaSerwis.DeserializujOperacje(operacja, harmonogram, harmonogram.ListaOperacji, harmonogram.Zasoby.Cast<MaszynaZasob>().ToList());
            }

            // Predecessor links are resolved only after every root has gone through
            // DeserializujOperacje, so ListaOperacji already holds everything that pass produced.
            foreach (var operacja in staryHarmonogram.Operacje)
            {
                HarmonogramSerializacjaSerwis.UstawPoprzedzajaceOperacje(operacja, harmonogram.ListaOperacji);
            }
        }

        /// <summary>
        /// The passed record is deleted and saved first, and the method then works on a new record
        /// carrying its Start, DataUtworzenia, Koniec and Nazwa. The caller's reference still
        /// points to the deleted record.
        /// </summary>
        public static void ZapiszHarmonogram(Session sesja, SerializacjaHarmonogramu serializacjaHarmonogramu,
            Harmonogramowanie.Modele.Harmonogram harmonogram, List<IOperacja> operacje)
        {
            var szkieletH = new SerializacjaHarmonogramu(serializacjaHarmonogramu.Session);
            szkieletH.Start = serializacjaHarmonogramu.Start;
            szkieletH.DataUtworzenia = serializacjaHarmonogramu.DataUtworzenia;
            szkieletH.Koniec = serializacjaHarmonogramu.Koniec;
            szkieletH.Nazwa = serializacjaHarmonogramu.Nazwa;

            serializacjaHarmonogramu.Delete();
            serializacjaHarmonogramu.Save();

            serializacjaHarmonogramu = szkieletH;

            foreach (var zasob in harmonogram.Zasoby.Distinct())
            {
                // A match is updated in place. Two resources sharing an IdZasobu therefore leave
                // one entry holding the later resource's values.
                SerializacjaZasobuHarmonogramu zasobS = serializacjaHarmonogramu.Zasoby.FirstOrDefault(z => z.IdZasobu == zasob.IdZasobu);
                if (serializacjaHarmonogramu.Zasoby != null && zasobS != null && !zasobS.IsDeleted)
                {
                    zasobS.IdZasobu = zasob.IdZasobu;
                    zasobS.Nazwa = zasob.Nazwa;
                    zasobS.Opis = zasob.Opis;
                    zasobS.WylaczonyZHarmonogramu = zasob.WylaczonyZHarmonogramu;
                    zasobS.Save();
                }
                else
                {
                    var zasobSerializacja = new SerializacjaZasobuHarmonogramu(sesja);
                    zasobSerializacja.IdZasobu = zasob.IdZasobu;
                    zasobSerializacja.Nazwa = zasob.Nazwa;
                    zasobSerializacja.Opis = zasob.Opis;
                    zasobSerializacja.Harmonogram = serializacjaHarmonogramu;
                    zasobSerializacja.WylaczonyZHarmonogramu = zasob.WylaczonyZHarmonogramu;
                    serializacjaHarmonogramu.Zasoby.Add(zasobSerializacja);
                }
            }

            // The walk starts at the roots and follows only NastepnaOperacja. An operation is
            // saved only if it is a root or can be reached from one. A root listed twice in
            // operacje makes pary.Add throw on its second copy.
            var operacjeBezPoprzedzajacych = operacje.Where(o => o.PoprzedzajaceOperacje.Count == 0).ToList();
            var operacjeTemp = new List<IOperacja>(operacjeBezPoprzedzajacych);

            /// Utworzone only na potrzeby zapisu.
            var pary = new Dictionary<IOperacja, SerializacjaOperacjiHarmonogramu>();

            while (operacjeTemp.Count != 0)
            {
                var operacja = operacjeTemp.FirstOrDefault();

                if (operacja != null)
                {
                    // pary is passed in before the current operation is added, so
                    // SerializujOperacje sees only operations saved earlier in the walk.
                    var operacjaSerializacja = HarmonogramSerializacjaSerwis.SerializujOperacje(operacja, sesja, serializacjaHarmonogramu, pary);
                    pary.Add(operacja, operacjaSerializacja);

                    operacjeTemp.Remove(operacja);

                    // The successor is queued only if it is not already waiting or saved, so each
                    // successor is serialized at most once.
                    if (operacja.NastepnaOperacja != null && !operacjeTemp.Contains(operacja.NastepnaOperacja) && !pary.ContainsKey(operacja.NastepnaOperacja))
                        operacjeTemp.Add(operacja.NastepnaOperacja);
                }
            }

            // Start and Koniec are overwritten with the in-memory schedule's range, replacing the
            // values copied from the old record.
            serializacjaHarmonogramu.Start = harmonogram.Start;
            serializacjaHarmonogramu.Koniec = harmonogram.Koniec;
            serializacjaHarmonogramu.Save();

            // Runs on the full operations list, including operations the chain walk did not reach.
            PrzeliczZlecenia(sesja, operacje);
        }

        /// <summary>
        /// Widens each affected production order's computed range to cover its operations, taking
        /// the earliest start and the latest end. Example: operations 08:00–10:00 and 09:00–12:00
        /// on an order with no dates give 08:00–12:00. An order already starting at 07:00 keeps
        /// 07:00, so the range never shrinks.
        /// </summary>
        private static void PrzeliczZlecenia(Session sesja,
            List<IOperacja> operacje)
        {
            var zleceniaDotknieteZmianami = new Dictionary<int, XpoZleceniaProdukcyjne>();
            foreach (var operacja in operacje)
            {
                XpoZleceniaProdukcyjne zlecenie = null;
                if (operacja is OperacjaDlaZlecenia)
                {
                    if (((OperacjaDlaZlecenia)operacja).Operacja != null)
                    {
                        zlecenie = ((OperacjaDlaZlecenia)operacja).Operacja.Zlecenie;
                    }
                }
                else if (operacja is Harmonogramowanie.Modele.Alrizo.Operacje.Zlecenie)
                {
                    zlecenie = ((Harmonogramowanie.Modele.Alrizo.Operacje.Zlecenie)operacja).ZlecenieProdukcyjne;
                }

                if (zlecenie != null)
                {
                    if (!zleceniaDotknieteZmianami.ContainsKey(zlecenie.Oid))
                    {
                        // Each order is fetched once through the session by Oid and cached, so all
                        // of its operations update the same session object.
                        zleceniaDotknieteZmianami.Add(zlecenie.Oid, sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(zlecenie.Oid));
                    }

                    zlecenie = zleceniaDotknieteZmianami[zlecenie.Oid];

                    // An operation lacking either computed date leaves the order's dates as they
                    // are. The order was already cached above, so it is still saved.
                    if (operacja.WyliczonaDataStartu.HasValue &&
                        operacja.WyliczonaDataZakonczenia.HasValue)
                    {
                        if (!zlecenie.DataRozpoczeciaWyliczona.HasValue || zlecenie.DataRozpoczeciaWyliczona.Value > operacja.WyliczonaDataStartu.Value)
                        {
                            zlecenie.DataRozpoczeciaWyliczona = operacja.WyliczonaDataStartu.Value;
                        }
                        if (!zlecenie.DataZakonczeniaWyliczona.HasValue || zlecenie.DataZakonczeniaWyliczona.Value < operacja.WyliczonaDataZakonczenia.Value)
                        {
                            zlecenie.DataZakonczeniaWyliczona = operacja.WyliczonaDataZakonczenia.Value;
                        }

                        if (!zleceniaDotknieteZmianami.ContainsKey(zlecenie.Oid))
                            zleceniaDotknieteZmianami.Add(zlecenie.Oid, zlecenie);
                    }
                }
            }

            // All touched orders are saved in one call, and nothing is saved when none were found.
            if (zleceniaDotknieteZmianami.Count > 0)
                sesja.Save(zleceniaDotknieteZmianami.Values);
        }
    }
}
