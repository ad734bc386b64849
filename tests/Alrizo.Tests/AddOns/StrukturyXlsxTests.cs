using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Types;
using Alrizo.Dodatki.StrukturyImportEksport.Logika;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    /// <summary>
    /// The XLSX export and import of product structures (043), over XPO in memory, with a warehouse system of the test
    /// behind Db.Mag (the items' view reads its stock fields from it).
    /// </summary>
    [Collection("Baza")]
    public class StrukturyXlsxTests
    {
        /// <summary>
        /// The warehouse system of the test: one warehouse; every other call answers empty.
        /// </summary>
        private class MagazynTestowy : RealProxy
        {
            public readonly DatasetMagazyn Ds = new DatasetMagazyn();

            public MagazynTestowy() : base(typeof(IMagazyn)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var wywolanie = (IMethodCallMessage)msg;
                var metoda = (MethodInfo)wywolanie.MethodBase;
                object wynik = null;
                if (metoda.Name == "get_DsMagazyn")
                    wynik = Ds;
                else if (metoda.ReturnType == typeof(string))
                    wynik = "";
                else if (metoda.ReturnType.IsValueType && metoda.ReturnType != typeof(void))
                    wynik = Activator.CreateInstance(metoda.ReturnType);
                return new ReturnMessage(wynik, null, 0, wywolanie.LogicalCallContext, wywolanie);
            }
        }

        private static Session NowaBaza(string nazwa)
        {
            return new Session(XpoDefault.GetDataLayer(InMemoryDataStore.GetConnectionString(nazwa + Guid.NewGuid().ToString("N")), AutoCreateOption.DatabaseAndSchema));
        }

        private static XpoTowary Kartoteka(Session sesja, int towId, string kod)
        {
            var towar = new XpoTowary(sesja) { TowId = towId };
            towar.Save();
            var widok = new XpoTowView(sesja) { TowId = towId, Kod = kod, Nazwa = "Towar " + kod, Towar = towar };
            widok.Save();
            towar.TowarWidok = widok;
            towar.Save();
            return towar;
        }

        [Fact]
        public void StrukturaWyeksportowanaDoXlsxWracaImportemDoBazy()
        {
            var poprzedniMagazyn = Db.Mag;
            var dane = new MagazynTestowy();
            dane.Ds.Magazyny.Rows.Add(1, "MAG", "Magazyn główny");
            typeof(Db).GetProperty("Mag").SetValue(null, new Alrizo.Types.Magazyn { KonkretnyMagazyn = (IMagazyn)dane.GetTransparentProxy() });
            var zrodlo = NowaBaza("AddOns2.StrukturaZrodlo");
            var produkt = Kartoteka(zrodlo, 1, "PROD");
            var element = Kartoteka(zrodlo, 2, "ELEM");
            var wariant = new XpoWarianty(zrodlo) { Nazwa = "W1", Produkt = produkt, AktywnyWariant = true };
            wariant.Save();
            var skladnik = new XpoSkladniki(zrodlo) { Skladnik = element, ParentWariant = wariant, Ilosc = 3 };
            skladnik.Save();
            var plik = Path.Combine(Path.GetTempPath(), "AddOns2Struktura" + Guid.NewGuid().ToString("N") + ".xlsx");

            var cel = NowaBaza("AddOns2.StrukturaCel");
            try
            {
                new Eksporter().EksportujStrukture(plik, new List<XpoSkladniki> { skladnik });

                Kartoteka(cel, 1, "PROD");
                Kartoteka(cel, 2, "ELEM");
                new Importer().ImportujStrukture(plik, false, cel);
            }
            finally
            {
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedniMagazyn);
            }

            var zaimportowany = Assert.Single(cel.Query<XpoSkladniki>().ToList());
            Assert.Equal("ELEM", zaimportowany.Skladnik.Kod);
            Assert.Equal("W1", zaimportowany.ParentWariant.Nazwa);
            Assert.Equal("PROD", zaimportowany.ParentWariant.Produkt.Kod);
            Assert.Equal(3m, zaimportowany.Ilosc);
        }

        [Fact]
        public void PonownyImportSkladnikowOperacjiZastepujeIchIlosci()
        {
            var plik = Path.Combine(Path.GetTempPath(), "AddOns2SkladnikiOperacji" + Guid.NewGuid().ToString("N") + ".xlsx");
            var skoroszyt = new XSSFWorkbook();
            var arkusz = skoroszyt.CreateSheet("skladnikiOperacji");
            arkusz.CreateRow(0).CreateCell(0).SetCellValue("kodTowaru");
            var wiersz = arkusz.CreateRow(1);
            var komorki = new[] { "PROD", "W1", "OP", "10", "2", "4", "5", "ELEM" };
            for (var i = 0; i < komorki.Length; i++)
                wiersz.CreateCell(i).SetCellValue(komorki[i]);
            using (var strumien = File.Create(plik))
                skoroszyt.Write(strumien);
            var cel = NowaBaza("AddOns2.SkladnikiOperacji");

            Alrizo.Tests.AddOns.MagazynTestowy.ZMagazynem(() =>
            {
                var wariant = new XpoWarianty(cel) { Nazwa = "W1", Produkt = Kartoteka(cel, 1, "PROD"), AktywnyWariant = true, WielkoscPartii = 2 };
                wariant.Save();
                Kartoteka(cel, 2, "ELEM");
                var operacja = new XpoOperacje(cel) { Symbol = "OP" };
                operacja.Save();
                new OperacjaWariantu(cel) { Operacja = operacja, Wariant = wariant, NrOperacji = "10" }.Save();
                new Importer().ImportujSkladnikiOperacji(plik, cel);
                new Importer().ImportujSkladnikiOperacji(plik, cel);
            });

            var skladnik = Assert.Single(cel.Query<SkladnikOperacjiWariantu>().ToList());
            Assert.Equal(new decimal?[] { 2m, 4m, 5m }, new decimal?[] { skladnik.Ilosc, skladnik.IloscNaPartie, skladnik.IloscWProcentach });
        }
    }
}
