using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.Raltanor.WydrukDoWorda;

namespace Alrizo.Przyklady.WydrukDoWorda
{
    /// <summary>
    /// Example of 015: an order's Word printout from a .docx template, with the order's barcode in the
    /// header, the list of operations and one barcode card per operation.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("WydrukDoWorda <szablon.docx> <operacje.txt> <kod kreskowy zlecenia> <ilość>");
                return 1;
            }
            // one line per operation: number;name;barcode of its card
            var operacje = File.ReadAllLines(args[1])
                .Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(';'))
                .Select(p => new DaneOperacji { NrOperacji = p[0], Nazwa = p[1], KodKreskowy = p[2] })
                .ToList();
            var zlecenie = new XpoZleceniaProdukcyjne { Ilosc = decimal.Parse(args[3], CultureInfo.InvariantCulture) };

            var wydruk = new WydrukDoWorda2007().WygenerujWydruk(Path.GetFullPath(args[0]), operacje, args[2], zlecenie);

            Console.WriteLine(wydruk);
            return 0;
        }
    }
}
