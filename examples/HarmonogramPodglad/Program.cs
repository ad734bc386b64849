using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Harmonogramowanie.ZlecenieProdukcyjne;
using Harmonogramowanie;
using Harmonogramowanie.Appearance;
using Harmonogramowanie.Containers;

namespace Alrizo.Przyklady.HarmonogramPodglad
{
    /// <summary>
    /// Example of 046/047: the older schedule preview opened on a schedule file (Containers.Schedule). Its
    /// buttons recalculate the schedule and open the options (Opcje) and occupancy (Zajętość) windows; "Zapisz
    /// zmiany" writes the schedule back to the file. With a data file, the jobs and machines are shown as the
    /// production orders and machines of an in-memory XPO database, through 047's RozszerzonyApperance.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("HarmonogramPodglad <harmonogram.xml> [dane.txt]");
                return 1;
            }
            IAppearance wyglad = new DefaultAppearance();
            if (args.Length > 1)
            {
                BazaWPamieci.Otworz("Planista");
                WczytajDane(args[1]);
                wyglad = new RozszerzonyApperance();
            }

            var harmonogram = Schedule.LoadFrom(args[0]);
            Application.EnableVisualStyles();
            var podglad = new Preview(wyglad);
            podglad.LoadState(harmonogram);
            podglad.PrepareData();
            if (podglad.ShowDialog() == DialogResult.OK)
            {
                harmonogram.Update(podglad);
                harmonogram.SaveTo(args[0]);
                Console.WriteLine("Zapisano " + args[0]);
            }
            return 0;
        }

        /// <summary>
        /// Z;job number;order number: the order that the schedule's job stands for (the job number is its key);
        /// M;machine number;symbol: the machine of that number.
        /// </summary>
        static void WczytajDane(string plik)
        {
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                foreach (var p in File.ReadAllLines(plik).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(';')))
                {
                    if (p[0] == "Z")
                        new XpoZlecenia(sesja) { Oid = int.Parse(p[1]), TypZlecenia = "Z", Nr = int.Parse(p[2]) }.Save();
                    else if (p[0] == "M")
                        new XpoMaszyny(sesja) { Oid = int.Parse(p[1]), Symbol = p[2], Nazwa = p[2] }.Save();
                }
                sesja.CommitChanges();
            }
        }
    }
}
