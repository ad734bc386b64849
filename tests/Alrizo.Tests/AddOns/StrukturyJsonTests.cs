using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Dodatki.StrukturyImportEksportJson.Logika;
using Alrizo.Dodatki.KonwerterPlikowImportuJsonXlsx.Helpers;
using Alrizo.Dodatki.KonwerterPlikowImportuJsonXlsx.Logika;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    /// <summary>
    /// The JSON side of the structures import and export (041): its Importer reads a structures file into the XPO
    /// store, its Eksporter gives the rows that the converter (042) writes to the sheet. A warehouse system of the
    /// test stands behind Db.Mag (the items' view reads its stock fields from it).
    /// </summary>
    [Collection("Baza")]
    public class StrukturyJsonTests
    {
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
        public void PlikJsonZeStrukturaWchodziImportemDoBazy()
        {
            var plik = Path.Combine(Path.GetTempPath(), "AddOns3Struktura" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(plik, @"{ ""Struktura"": [
                { ""TowarKod"": ""PROD"", ""TowarNazwaWariantu"": ""W1"", ""ElementKod"": ""ELEM"", ""Ilosc"": 2, ""Kolejnosc"": 1 },
                { ""TowarKod"": ""PROD"", ""TowarNazwaWariantu"": ""W1"", ""ElementKod"": ""ELEM"", ""Ilosc"": 1.5, ""Kolejnosc"": 1 } ] }");
            var cel = NowaBaza("AddOns3.JsonCel");

            MagazynTestowy.ZMagazynem(() =>
            {
                Kartoteka(cel, 1, "PROD");
                Kartoteka(cel, 2, "ELEM");
                var importer = new Importer { ZserializowaneDane = JsonManagementHelper.OdczytajDaneZPlikuJson(plik) };
                importer.ImportujStrukture(false, cel);
            });

            var zaimportowany = Assert.Single(cel.Query<XpoSkladniki>().ToList());
            Assert.Equal("ELEM", zaimportowany.Skladnik.Kod);
            Assert.Equal("W1", zaimportowany.ParentWariant.Nazwa);
            Assert.Equal("PROD", zaimportowany.ParentWariant.Produkt.Kod);
            Assert.Equal(3.5m, zaimportowany.Ilosc);
        }

        [Fact]
        public void PonownyImportSkladnikowOperacjiZastepujeIchIlosci()
        {
            var plik = Path.Combine(Path.GetTempPath(), "AddOns3SkladnikiOperacji" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(plik, @"{ ""SkladnikiOperacji"": [ { ""KodTowaru"": ""PROD"", ""NazwaWariantuTowaru"": ""W1"", ""KodOperacji"": ""OP"",
                ""NumerOperacji"": ""10"", ""Ilosc"": 2, ""IloscNaPartie"": 4, ""IloscWProcentach"": 5, ""KodSkladnik"": ""ELEM"" } ] }");
            var cel = NowaBaza("AddOns3.SkladnikiOperacji");

            MagazynTestowy.ZMagazynem(() =>
            {
                var wariant = new XpoWarianty(cel) { Nazwa = "W1", Produkt = Kartoteka(cel, 1, "PROD"), AktywnyWariant = true, WielkoscPartii = 2 };
                wariant.Save();
                Kartoteka(cel, 2, "ELEM");
                var operacja = new XpoOperacje(cel) { Symbol = "OP" };
                operacja.Save();
                new OperacjaWariantu(cel) { Operacja = operacja, Wariant = wariant, NrOperacji = "10" }.Save();
                var importer = new Importer { ZserializowaneDane = JsonManagementHelper.OdczytajDaneZPlikuJson(plik) };
                importer.ImportujSkladnikiOperacji(cel);
                importer.ImportujSkladnikiOperacji(cel);
            });

            var skladnik = Assert.Single(cel.Query<SkladnikOperacjiWariantu>().ToList());
            Assert.Equal(new decimal?[] { 2m, 4m, 5m }, new decimal?[] { skladnik.Ilosc, skladnik.IloscNaPartie, skladnik.IloscWProcentach });
        }

        [Fact]
        public void EksportStrukturyTrafiaDoArkuszaXlsx()
        {
            var plik = Path.Combine(Path.GetTempPath(), "AddOns3Struktura" + Guid.NewGuid().ToString("N") + ".xlsx");
            var zrodlo = NowaBaza("AddOns3.XlsxZrodlo");
            MagazynTestowy.ZMagazynem(() =>
            {
                var produkt = Kartoteka(zrodlo, 1, "PROD");
                var element = Kartoteka(zrodlo, 2, "ELEM");
                var wariant = new XpoWarianty(zrodlo) { Nazwa = "W1", Produkt = produkt, AktywnyWariant = true };
                wariant.Save();
                var nieaktywny = new XpoWarianty(zrodlo) { Nazwa = "STARY", Produkt = produkt, AktywnyWariant = false };
                nieaktywny.Save();
                var skladnik = new XpoSkladniki(zrodlo) { Skladnik = element, ParentWariant = wariant, Ilosc = 3 };
                skladnik.Save();
                var pominiety = new XpoSkladniki(zrodlo) { Skladnik = element, ParentWariant = nieaktywny, Ilosc = 7 };
                pominiety.Save();

                var wiersze = new Eksporter().EksportujStrukture(new List<XpoSkladniki> { skladnik, pominiety });

                var arkusz = XlsxManagementHelper.OtworzPlikArkusza(plik);
                new EksporterXlsx().EksportujStrukture(wiersze, plik, arkusz);
                XlsxManagementHelper.ZapiszArkusz(plik, arkusz);
            });

            var odczytane = JsonManagementHelper.WyliczStrukture(XlsxManagementHelper.OdczytajDaneZPlikuXlsx(plik).GetSheet("struktura"));
            var wiersz = Assert.Single(odczytane);
            Assert.Equal("PROD", wiersz.TowarKod);
            Assert.Equal("W1", wiersz.TowarNazwaWariantu);
            Assert.Equal("ELEM", wiersz.ElementKod);
            Assert.Equal(3m, wiersz.Ilosc);
        }
    }
}
