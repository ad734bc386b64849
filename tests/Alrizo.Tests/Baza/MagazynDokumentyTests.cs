using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Alrizo.Types;
using Alrizo.Types.Modele.Dokumenty;
using Alrizo.Types.Modele.Stany;
using Xunit;

namespace Alrizo.Tests.Baza
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// The receipts that find-similar (ZnajdzPodobneCls) starts from: Magazyn.GetDokInStan and
    /// GetPwPozDok over the warehouse system's documents and deliveries.
    /// </summary>
    public class MagazynDokumentyTests
    {
        /// <summary>
        /// The warehouse system of the test: its documents and deliveries; every other call
        /// answers empty.
        /// </summary>
        private class MagazynTestowy : RealProxy
        {
            public readonly List<Dokument> Dokumenty = new List<Dokument>();
            public readonly List<Dostawa> Dostawy = new List<Dostawa>();

            public MagazynTestowy() : base(typeof(IMagazyn)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var wywolanie = (IMethodCallMessage)msg;
                var metoda = (MethodInfo)wywolanie.MethodBase;
                object[] a = wywolanie.InArgs;
                object wynik = null;
                switch (metoda.Name)
                {
                    case "PobierzDokumenty":
                        var filtry = (DodatkoweFiltryDokumentow)a[3];
                        wynik = Dokumenty.Where(d => d.Typ == (TypDokumentu)a[0]
                            && (filtry.IdMagazynow.Count == 0 || filtry.IdMagazynow.Contains(d.MagazynId))).ToList();
                        break;
                    case "PobierzDokument":
                        wynik = Dokumenty.FirstOrDefault(d => d.Id == (int)a[0]);
                        break;
                    case "GetDokId":
                        wynik = Dokumenty.Where(d => d.Numer == (string)a[0]).Select(d => d.Id).FirstOrDefault();
                        break;
                    case "PobierzDostawyDlaTowarow":
                        wynik = Dostawy.Where(d => ((int[])a[0]).Contains(d.IdMagazynoweTowaru)).ToList();
                        break;
                    case "PobierzDostawyTowaru":
                        wynik = Dostawy.Where(d => d.IdMagazynoweTowaru == (int)a[0] && d.KodDostawy == (string)a[1]).ToList();
                        break;
                    default:
                        if (metoda.ReturnType.IsValueType && metoda.ReturnType != typeof(void))
                            wynik = Activator.CreateInstance(metoda.ReturnType);
                        break;
                }
                return new ReturnMessage(wynik, null, 0, wywolanie.LogicalCallContext, wywolanie);
            }
        }

        private static Dokument Przyjecie(int id, string numer, int towId)
        {
            var d = new Dokument { Id = id, Numer = numer, Typ = TypDokumentu.PW, MagazynId = 1 };
            d.PozycjeDokumentow.Add(new PozycjaDokumentu { IdTowaru = towId, Ilosc = 10 });
            return d;
        }

        [Fact]
        public void ReceiptsInStockAndTheReceiptsAnIssueCameFrom()
        {
            var dane = new MagazynTestowy();
            dane.Dokumenty.Add(Przyjecie(11, "PW 1/31", 5));
            dane.Dokumenty.Add(Przyjecie(12, "PW 2/31", 5));
            var rw = new Dokument { Id = 20, Numer = "RW 1/31", Typ = TypDokumentu.RW, MagazynId = 1 };
            rw.PozycjeDokumentow.Add(new PozycjaDokumentu { IdTowaru = 5, Ilosc = 4, NumerPartii = "D1" });
            dane.Dokumenty.Add(rw);
            // The first receipt is used up, the second still lies in stock.
            dane.Dostawy.Add(new Dostawa { IdMagazynoweTowaru = 5, KodDostawy = "D1", NrDokumentu = "PW 1/31", IloscPozostala = 0 });
            dane.Dostawy.Add(new Dostawa { IdMagazynoweTowaru = 5, KodDostawy = "D2", NrDokumentu = "PW 2/31", IloscPozostala = 6 });
            var mag = new Magazyn { KonkretnyMagazyn = (IMagazyn)dane.GetTransparentProxy() };

            Assert.Equal(new[] { 12 }, mag.GetDokInStan(0, 1));
            Assert.Empty(mag.GetDokInStan(0, 2));
            Assert.Equal(new[] { 11 }, mag.GetPwPozDok(20, 5));
        }
    }
}
