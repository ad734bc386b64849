using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.Raltanor.WydrukDoWorda;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace Alrizo.Tests.AddOns
{
    using Text = DocumentFormat.OpenXml.Wordprocessing.Text;

    public class WydrukDoWordaTests
    {
        private static SdtProperties Tag(string tag) => new SdtProperties(new Tag { Val = tag });

        private static string UtworzSzablon()
        {
            var sciezka = Path.Combine(Path.GetTempPath(), "AddOns2Szablon" + System.Guid.NewGuid().ToString("N") + ".docx");
            using (var dokument = WordprocessingDocument.Create(sciezka, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = dokument.AddMainDocumentPart();
                var obraz = main.AddImagePart(ImagePartType.Jpeg);
                using (var s = new MemoryStream(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }))
                    obraz.FeedData(s);
                var karta = new SdtBlock(Tag("10"), new SdtContentBlock(new Paragraph(new Run(new Drawing(new DW.Inline(
                    new A.Graphic(new A.GraphicData(new PIC.Picture(new PIC.BlipFill(new A.Blip { Embed = main.GetIdOfPart(obraz) }))))))))));
                var tabela = new Table(
                    new TableRow(new TableCell(new Paragraph(new Run(new Text("Nr")))), new TableCell(new Paragraph(new Run(new Text("Nazwa"))))),
                    new TableRow(new TableCell(new Paragraph()), new TableCell(new Paragraph())));
                main.Document = new Document(new Body(
                    new Paragraph(new SdtRun(Tag("IloscNaZleceniu"), new SdtContentRun(new Run(new Text("[ilosc]"))))),
                    new SdtBlock(Tag("ListaOperacji"), new SdtContentBlock(tabela)),
                    karta));
                main.Document.Save();
            }
            return sciezka;
        }

        [Fact]
        public void WydrukWypelniaSzablonDanymiZleceniaIKodemKreskowym()
        {
            var szablon = UtworzSzablon();
            var operacje = new List<DaneOperacji>
            {
                new DaneOperacji { NrOperacji = "10", Nazwa = "Cięcie", KodKreskowy = "OP-10" },
                new DaneOperacji { NrOperacji = "20", Nazwa = "Gięcie", KodKreskowy = "OP-20" }
            };
            var zlecenie = new XpoZleceniaProdukcyjne { Ilosc = 12 };

            var wydruk = new WydrukDoWorda2007().WygenerujWydruk(szablon, operacje, "ZP-0001", zlecenie);

            using (var dokument = WordprocessingDocument.Open(wydruk, false))
            {
                var body = dokument.MainDocumentPart.Document.Body;
                Assert.Contains("12", body.Descendants<SdtRun>().Single().InnerText);
                Assert.DoesNotContain("[ilosc]", body.InnerText);
                var wiersze = body.Descendants<Table>().Single().Elements<TableRow>().ToList();
                Assert.Equal(4, wiersze.Count);
                Assert.Equal("10Cięcie", wiersze[1].InnerText);
                Assert.Equal("20Gięcie", wiersze[2].InnerText);
                var blip = body.Descendants<A.Blip>().Single();
                var obraz = (ImagePart)dokument.MainDocumentPart.GetPartById(blip.Embed);
                using (var s = obraz.GetStream())
                using (var bitmapa = new System.Drawing.Bitmap(s))
                    Assert.True(bitmapa.Width > 100);
            }
        }

        [Fact]
        public void KontrolkaBezTaguNiePrzerywaWydruku()
        {
            var szablon = UtworzSzablon();
            using (var dokument = WordprocessingDocument.Open(szablon, true))
            {
                dokument.MainDocumentPart.Document.Body.Append(new Paragraph(new SdtRun(new SdtProperties(), new SdtContentRun(new Run(new Text("bez tagu"))))));
                dokument.MainDocumentPart.Document.Save();
            }
            var operacje = new List<DaneOperacji> { new DaneOperacji { NrOperacji = "10", Nazwa = "Cięcie", KodKreskowy = "OP-10" } };

            var wydruk = new WydrukDoWorda2007().WygenerujWydruk(szablon, operacje, "ZP-0001", new XpoZleceniaProdukcyjne { Ilosc = 12 });

            using (var dokument = WordprocessingDocument.Open(wydruk, false))
            {
                var body = dokument.MainDocumentPart.Document.Body;
                Assert.Contains("12", body.Descendants<SdtRun>().First().InnerText);
                Assert.Contains("bez tagu", body.InnerText);
            }
        }
    }
}
