using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Baza;
using Alrizo.Baza.Progs;
using Alrizo.GUI.Forms;
using Alrizo.Tests.Baza;
using Alrizo.Types;
using AppTools;
using DevExpress.Xpo;
using Xunit;

namespace Alrizo.Tests.Prognoza
{
    [Collection("Baza")]
    public class AnalizaZapotrzebowaniaTests
    {
        [Fact]
        public void AnalizaRozkladaPotrzebeMaterialuNaDniSeriiProduktu()
        {
            BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            MagazynPrognozy.ZMagazynem(magazyn =>
            {
                // the goods field that holds a material's delivery time in days
                magazyn.PolaTowaru[PoleTowaruEnum.WspUchwyt] = "0";
                var sesja = new Session(XpoDefault.DataLayer);
                var produkt = ZamowieniaTests.Produkt(sesja, 7401, "LAWA");
                var sruba = ZamowieniaTests.Produkt(sesja, 7402, "SRUBA", "M");
                var dzis = DateTime.Now.Date;
                var analizowany = new AnalizowanyProdukt
                {
                    Produkt = new PozycjaDoAnalizy { Towar = produkt, Ilosc = 10 },
                    IloscProduktu = 10,
                    IloscMinimalna = 5,
                    CzasRealizacjiNaIloscMinimalna = TimeSpan.FromHours(30),
                    DataStartowa = dzis,
                };
                analizowany.Materialy.Add(new AnalizowanyMaterial { Towar = sruba, IloscPerProdukt = 2 });

                // as the plan's "analyse demand" button opens it, on the products of the last calculation
                using (var okno = new PrognozaZapotrzebowaniaView(sesja, new List<AnalizowanyProdukt> { analizowany }))
                {
                    okno.Show();
                    okno.Wylicz();

                    // two series of 5, the second starting 30 hours after the first; 2 screws a piece, no deliveries
                    Assert.Equal(new[] { dzis, dzis.AddDays(1) }, okno.Zapotrzebowanie.Select(z => z.Data).ToArray());
                    Assert.All(okno.Zapotrzebowanie, z => Assert.Equal(10m, z.IloscPotrzebna));
                    Assert.All(okno.Zapotrzebowanie, z => Assert.Equal(10m, z.Braki));
                    okno.Close();
                }
            });
        }

        [Fact]
        public void NajpozniejszyHarmonogramKonczySieWTerminie()
        {
            var koniec = DateTime.Now.Date.AddDays(10);
            var produkt = new AnalizowanyProdukt
            {
                IloscProduktu = 35,
                IloscMinimalna = 10,
                CzasRealizacjiNaIloscMinimalna = TimeSpan.FromHours(2),
                DataStartowa = DateTime.Now.Date,
                DataKoncowa = koniec,
            };

            new PrognozaZapotrzebowania().WyliczHarmonogram(new List<AnalizowanyProdukt> { produkt }, PrognozaZapotrzebowania.KierunekLiczeniaHarmonogramu.Najwolniej);

            // 35 in batches of 10 runs as four whole batches, the last one ending at the required date
            Assert.Equal(4, produkt.HarmonogramRealizacjiProduktu.Count);
            Assert.Equal(koniec, produkt.HarmonogramRealizacjiProduktu.Last().Item3);
        }
    }
}
