using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alrizo.Baza.Tabele;
using Alrizo.Forms;
using Alrizo.GUI.Forms.Symulacja;
using Alrizo.Tests.Baza;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.Prognoza
{
    [Collection("Baza")]
    public class SymulacjaTests
    {
        [Fact]
        public void SymulacjaPokazujeNormatywIBilansElementowStrukturyWyrobu()
        {
            BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            MagazynPrognozy.ZMagazynem(magazyn =>
            {
                var sesja = new Session(XpoDefault.DataLayer);
                var produkt = ZamowieniaTests.Produkt(sesja, 7201, "REGAL");
                var plyta = ZamowieniaTests.Produkt(sesja, 7202, "DESKA", "M");
                var wariant = produkt.DomyslnyWariant;
                new XpoSkladniki(sesja) { Skladnik = plyta, ParentWariant = wariant, Ilosc = 4 }.Save();

                // as the plan's "simulation" button: the view without prices, shown beside the plan
                var widok = new SymulacjaWidok(false);
                var prezenter = new SymulacjaPresenter(widok, produkt, wariant, 2, new List<int> { 1 });
                Assert.True(prezenter.zwalidujDane().Poprawny);
                prezenter.PokazWidok(null, false, false);

                var siatka = (GridView)typeof(SymulacjaWidok).GetField("gridViewElementy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(widok);
                var kody = Enumerable.Range(0, siatka.RowCount).Select(w => (string)siatka.GetRowCellValue(w, "Kod")).ToList();
                Assert.Contains("DESKA", kody);
                var deska = Enumerable.Range(0, siatka.RowCount).First(w => (string)siatka.GetRowCellValue(w, "Kod") == "DESKA");
                // 4 boards per piece, 2 pieces, nothing in stock and nothing ordered
                Assert.Equal(8m, siatka.GetRowCellValue(deska, "Normatyw"));
                Assert.Equal(-8m, siatka.GetRowCellValue(deska, "Bilans"));
                widok.Close();
            });
        }
    }
}
