using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.PlanIRaportowanie;
using Alrizo.Types;
using DevExpress.Data.Filtering;
using Xunit;

namespace Alrizo.Tests.Raportowanie
{
    /// <summary>
    /// The warehouse that a report's RW of a component is issued from: the one that the settings assign to its kind.
    /// </summary>
    [Collection("OknaProgramu")]
    public class MagazynRwTowaruTests
    {
        public MagazynRwTowaruTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
        }

        /// <summary>
        /// The settings window keeps the materials', semi-products' and products' warehouses (here the company's
        /// warehouse 2); a material, a semi-product and a finished product of the company are issued from them.
        /// </summary>
        [Fact]
        public void SkladnikWydawanyJestZMagazynuUstawien()
        {
            NaFirmie.Uruchom("MagRw", baza =>
            {
                foreach (var rodzaj in new[] { RodzajMagazynu.Surowce, RodzajMagazynu.Polprodukty, RodzajMagazynu.Produkty })
                    Param.SetMagId(rodzaj, 2);
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var material = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "BLACHA-2")).Towar;
                    material.TypSkladnika = "M";
                    var polprodukt = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    polprodukt.TypSkladnika = "P";
                    var wyrob = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "FARBA")).Towar;
                    wyrob.TypSkladnika = "P";
                    wyrob.ProduktGotowy = true;
                    foreach (var towar in new[] { material, polprodukt, wyrob })
                    {
                        towar.WyliczMagazynRWDlaTowaru();
                        Assert.Equal(2, towar.MagazynId);
                    }
                }
            });
        }
    }
}
