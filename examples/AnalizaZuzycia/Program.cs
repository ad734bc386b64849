using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.AnalizaZuzycia.Serwisy;

namespace Alrizo.Przyklady.AnalizaZuzycia
{
    /// <summary>
    /// Example of 038: the production usage analysis of variants over a date range. The orders of the
    /// input file go into an in-memory XPO database, then SerwisAnalizProdukcjiWariantu sums them per variant.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("AnalizaZuzycia <zlecenia.txt> <od yyyy-MM-dd> <do yyyy-MM-dd>");
                return 1;
            }
            var od = DateTime.Parse(args[1], CultureInfo.InvariantCulture);
            var doDaty = DateTime.Parse(args[2], CultureInfo.InvariantCulture);

            BazaWPamieci.Otworz("Planista");
            WczytajZlecenia(args[0]);

            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var modele = new SerwisAnalizProdukcjiWariantu(sesja).WygenerujModeleAnalizy(od, doDaty, typeof(XpoWarianty));
                foreach (var model in modele)
                {
                    Console.WriteLine($"Wariant {model.Identyfikator}: ilość planowana {model.IloscPlanowana}, wykonana {model.IloscWykonana}");
                    foreach (var skladnik in model.Skladniki)
                        Console.WriteLine($"  składnik {skladnik.ID} ({skladnik.KodTowaru}): zużycie planowane {skladnik.PlanowaneZuzycie}, rzeczywiste {skladnik.RzeczywisteZuzycie}");
                }
            }
            return 0;
        }

        /// <summary>
        /// One line per order: number;variant;product's goods id;quantity;date received;material's goods id=quantity per piece,...
        /// </summary>
        static void WczytajZlecenia(string plik)
        {
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var towary = new Dictionary<int, XpoTowary>();
                var warianty = new Dictionary<string, XpoWarianty>();
                XpoTowary Towar(string id, string typ)
                {
                    var towId = int.Parse(id);
                    if (!towary.TryGetValue(towId, out var towar))
                        towary[towId] = towar = new XpoTowary(sesja) { TowId = towId, MagazynId = 1, TypSkladnika = typ };
                    return towar;
                }

                foreach (var linia in File.ReadAllLines(plik).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
                {
                    var p = linia.Split(';');
                    var produkt = Towar(p[2], "P");
                    if (!warianty.TryGetValue(p[2] + "/" + p[1], out var wariant))
                        warianty[p[2] + "/" + p[1]] = wariant = new XpoWarianty(sesja, produkt) { Nazwa = p[1] };
                    var ilosc = decimal.Parse(p[3], CultureInfo.InvariantCulture);
                    var zlecenie = new XpoZlecenia(sesja)
                    {
                        TypZlecenia = "Z", Nr = int.Parse(p[0]), ProduktGlowny = produkt, Ilosc = ilosc, IloscPlan = ilosc,
                        NazwaWariantu = wariant.Nazwa, DataPrzyjecia = DateTime.Parse(p[4], CultureInfo.InvariantCulture)
                    };
                    zlecenie.Save();
                    foreach (var para in p[5].Split(','))
                    {
                        var kv = para.Split('=');
                        var naSztuke = decimal.Parse(kv[1], CultureInfo.InvariantCulture);
                        new XpoZleceniaSkladniki(sesja, zlecenie, null, Towar(kv[0], "M"), null, 1, naSztuke, naSztuke, 1, null, 0, 0, null).Save();
                    }
                    zlecenie.SetZlec();
                    zlecenie.ZlecenieGlowne.IloscWymagana = ilosc;
                }
                sesja.CommitChanges();
            }
        }
    }
}
