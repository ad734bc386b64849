using System.IO;
using System.Text;
using Alrizo.Baza;
using Alrizo.Baza.Forms;
using Xunit;

namespace Alrizo.Tests.Baza
{
    /// <summary>
    /// The import of a structure from a CSV file (DsStruktura.ImportFromText): the lines read by
    /// CSVReader and the name of a missing product composed by GenTowNazwa.
    /// </summary>
    public class ImportCsvTests
    {
        [Fact]
        public void CsvReaderReadsTheLinesOfAStructureFile()
        {
            string plik = Path.Combine(Path.GetTempPath(), "struktura" + System.Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(plik,
                "Lp;Kod BOM;Kod;Nazwa BOM;Uwagi;Nazwa;Wysokość;Element;Składnik;Opis\r\n" +
                "1;SZ-01;K1;Szafa;\"uwaga; z \"\"cudzysłowem\"\"\";Bok;720;Bok lewy;P;płyta\r\n",
                Encoding.GetEncoding(1250));
            try
            {
                using (var cr = new CSVReader(plik, Encoding.GetEncoding(1250)))
                {
                    cr.Separator = ';';
                    Assert.Equal("Wysokość", cr.GetCSVLine()[6]);
                    string[] linia = cr.GetCSVLine();
                    Assert.Equal(10, linia.Length);
                    Assert.Equal("SZ-01", linia[1]);
                    Assert.Equal("uwaga; z \"cudzysłowem\"", linia[4]);
                    Assert.Equal("płyta", linia[9]);
                    Assert.Null(cr.GetCSVLine());
                }
            }
            finally
            {
                File.Delete(plik);
            }
        }

        [Fact]
        public void MissingProductGetsItsNameFromTheFeatures()
        {
            using (var gt = new GenTowNazwa("K1", "", "uwagi", "Bok", "Bok lewy"))
            {
                Assert.Equal("Bok lewy", gt.textNazwaTowaru.Text);
                gt.textGatunek.Text = "Buk";
                gt.textDlugosc.Text = "720";
                gt.textSzer.Text = "560";
                gt.textGrub.Text = "18";
                Assert.Equal("Bok lewy Buk 720x560x18", gt.GenerujNazwe());
            }
        }
    }
}
