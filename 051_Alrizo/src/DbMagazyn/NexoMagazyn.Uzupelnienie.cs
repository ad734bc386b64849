using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.ModelDanych;
using Alrizo.Types;
using Alrizo.Types.Modele.Magazyn;
using TypDokumentu = Alrizo.Types.TypDokumentu;

namespace Alrizo.DbMagazyn
{
    /// <summary>
    /// Członkowie, których brakowało w pozostałych częściach NexoMagazyn: wyszukiwanie asortymentu,
    /// kategorie i zamówienia przez Sferę oraz IMagazyn w postaci, w jakiej wołają go wywołujący.
    /// </summary>
    public partial class NexoMagazyn
    {
        public MagazynKonfiguracja Konfiguracja { get; } = new MagazynKonfiguracja();

        private Asortyment ZnajdzTowarPoId(int idTowaru)
        {
            czekaj();
            return Sfera.PodajObiektTypu<IAsortymenty>().Dane.Wszystkie().FirstOrDefault(a => a.Id == idTowaru);
        }

        private Asortyment ZnajdzTowarPoSymbolu(string symbol)
        {
            czekaj();
            string szukany = (symbol ?? "").Trim();
            return Sfera.PodajObiektTypu<IAsortymenty>().Dane.Wszystkie().FirstOrDefault(a => a.Symbol == szukany);
        }

        /// <summary>Kategorie dokumentów nexo w DsMagazyn.Kategorie.</summary>
        public void FillKategorie()
        {
            czekaj();
            DsMagazyn.Kategorie.Clear();
            foreach (var kategoria in Sfera.PodajObiektTypu<IKategorieDokumentow>().Dane.Wszystkie().Where(k => !k.IsInRecycleBin))
            {
                var wiersz = DsMagazyn.Kategorie.NewKategorieRow();
                wiersz.ID = kategoria.Id;
                wiersz.Nazwa = kategoria.Nazwa;
                wiersz.Podtytul = kategoria.Podtytul ?? "";
                DsMagazyn.Kategorie.AddKategorieRow(wiersz);
            }
        }

        /// <summary>Nazwy cech (pól) typu dokumentu: nexo PRO nie prowadzi cech typów dokumentów.</summary>
        private Dictionary<string, string> PobierzNazwyCechTypuDokumentuDlaObiektId(int obiektId)
        {
            return new Dictionary<string, string>();
        }

        public string GetDefaultKontrahentKodForTowar(int argTowarId)
        {
            var dostawca = ZnajdzTowarPoId(argTowarId)?.DostawcaPodstawowy();
            return dostawca != null ? dostawca.Symbol : string.Empty;
        }

        public string GetTow(int argTowId, int? magazynId, PoleTowaruEnum argPole)
        {
            if (argTowId < 1)
                return "";
            var towar = ZnajdzTowarPoId(argTowId);
            if (towar == null)
                return "";
            switch (argPole)
            {
                case PoleTowaruEnum.Symbol:
                    return towar.Symbol;
                case PoleTowaruEnum.Nazwa:
                    return towar.Nazwa;
                case PoleTowaruEnum.Jm:
                case PoleTowaruEnum.JednMiary:
                    return towar.PodstawowaJednostkaMiaryAsortymentu?.JednostkaMiary?.Symbol ?? "";
                case PoleTowaruEnum.Cena:
                    return towar.CenaEwidencyjna.ToString();
                case PoleTowaruEnum.OstatniaCenaZakupu:
                    return wyliczCeneZOstatniejDostawy(towar).ToString();
                case PoleTowaruEnum.Swww:
                    return towar.PKWiU ?? "";
                default:
                    return "";
            }
        }

        public bool GetTowRow(int argTowId, out string argKod, out string argNazwa, out string argGrupa, out string argOpis, out string argJm, out decimal argCenaZ, out CechaStru[] argCechy, out decimal argCenaEwid, out RodzajTowaru argRodzaj)
        {
            var towar = ZnajdzTowarPoId(argTowId);
            argKod = towar?.Symbol ?? "";
            argNazwa = towar?.Nazwa ?? "";
            argGrupa = towar?.Grupa?.Nazwa ?? "";
            argOpis = towar?.Opis ?? "";
            argJm = towar?.PodstawowaJednostkaMiaryAsortymentu?.JednostkaMiary?.Symbol ?? "";
            argCenaEwid = towar?.CenaEwidencyjna ?? 0m;
            argCenaZ = towar != null ? wyliczCeneZOstatniejDostawy(towar) : 0m;
            argRodzaj = towar != null && towar.Rodzaj.CzyUsluga() ? RodzajTowaru.Usluga : RodzajTowaru.Towar;
            argCechy = towar == null ? null : ZwrocPolaWlasneDlaTowarow(new List<int> { argTowId })
                .SelectMany(p => p.Value)
                .Select(p => new CechaStru { Nazwa = p.NazwaPola, Cecha = p.WartoscPola })
                .ToArray();
            return towar != null;
        }

        public void WyswietlDokumentDoWydruku(int Id)
        {
            DrukujDokument(Id, null);
        }

        /// <summary>
        /// PutDok w postaci IMagazyn: nexo rozlicza jedną rezerwację (dokument nadrzędny) - pierwszą z listy.
        /// </summary>
        public void PutDok(string argTypDok, string argKateg, List<int> dokumentyRezerwacjiId, int argMag, ref ZawDok[] argZawDok, string argOpis, out int argDokId, out string argDokNr, out decimal argWart, out decimal argKoszt, string argKodOdb, int argMag2, bool argWszystko, IEpilogDokumentu argEpilog, bool argPodwojnyZapRw, bool czyWyswietlacDokumenty, DateTime? dataRealizacji, int? idPracownikaOdbiorcy = null, int? idUzytkownikaWystawiajacego = null, string numerOryginalny = null)
        {
            int idRezerwacji = dokumentyRezerwacjiId != null && dokumentyRezerwacjiId.Count > 0 ? dokumentyRezerwacjiId[0] : 0;
            string nrRezerwacji = "";
            PutDok(argTypDok, argKateg, ref idRezerwacji, ref nrRezerwacji, argMag, ref argZawDok, argOpis, out argDokId, out argDokNr, out argWart, out argKoszt,
                argKodOdb, argMag2, argWszystko, argEpilog, argPodwojnyZapRw, czyWyswietlacDokumenty, dataRealizacji, idPracownikaOdbiorcy, idUzytkownikaWystawiajacego, numerOryginalny);
        }

        #region Zamówienia

        private void FillZamowieniaBezRezerwacji(string argTypZd, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            fillZamowieniaBezRezerwacji(argTypZd, argTypZk, argTyp, argStatus, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji, ladujCechyDokumnetow, DsMagazyn);
        }

        private void fillZamowienia(string argTypZd, string argTypDokumentuRezerwacji, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow, DatasetMagazyn ds)
        {
            fillZamowieniaBezRezerwacji(argTypZd, argTypZk, argTyp, argStatus, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji, ladujCechyDokumnetow, ds ?? DsMagazyn);
        }

        /// <summary>
        /// Zamówienia od klientów (ZK) i do dostawców (ZD) z nexo, wg typu zamówienia, okresu wprowadzenia
        /// i towarów pozycji; zrealizowane (z dopiskiem realizacji w programie) tylko na życzenie.
        /// Bez rezerwacji programu (ZK podmiotu KhRezerw, którego SetZam szuka po nazwie skróconej).
        /// </summary>
        private void fillZamowieniaBezRezerwacji(string argTypZd, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow, DatasetMagazyn ds)
        {
            czekaj();
            ds.ZamowieniaPozycje.Clear();
            ds.Zamowienia.Clear();
            var zamowienia = new List<Tuple<Dokument, string>>();
            if (argTyp != TypZamowienia.Dostawca)
                zamowienia.AddRange(Sfera.PodajObiektTypu<IZamowieniaOdKlientow>().Dane.Wszystkie().ToList().Select(d => Tuple.Create((Dokument)d, argTypZk)));
            if (argTyp == TypZamowienia.Dostawca || argTyp == TypZamowienia.Wszystkie || argTyp == TypZamowienia.WSZYSTKIE)
                zamowienia.AddRange(Sfera.PodajObiektTypu<IZamowieniaDoDostawcow>().Dane.Wszystkie().ToList().Select(d => Tuple.Create((Dokument)d, argTypZd)));

            foreach (var z in zamowienia)
            {
                var dok = z.Item1;
                if ((dataOd != null && dok.DataWprowadzenia < dataOd.Value) || (dataDo != null && dok.DataWprowadzenia > dataDo.Value))
                    continue;
                bool zrealizowane = (dok.Uwagi ?? "").Contains(RealizacjaWValrono);
                if (zrealizowane && !pobierzRealizowaneZamowienia || dok.Podmiot?.NazwaSkrocona == KhRezerw)
                    continue;
                var pozycje = dok.Pozycje
                    .Where(p => listaIdTowarowPozycji == null || listaIdTowarowPozycji.Length == 0 || listaIdTowarowPozycji.Contains(p.AsortymentAktualnyId ?? 0))
                    .ToList();
                if (pozycje.Count == 0)
                    continue;

                var zam = ds.Zamowienia.NewZamowieniaRow();
                zam.ID = dok.Id;
                zam.Numer = dok.NumerWewnetrzny.PelnaSygnatura;
                zam.NrOryg = dok.NumerZewnetrzny ?? "";
                zam.Typ = z.Item2;
                zam.Kontrahent = dok.Podmiot?.Symbol ?? "";
                zam.DataWystawienia = dok.DataWprowadzenia;
                if (dok.TerminRealizacji != null)
                    zam.DataRealizacji = dok.TerminRealizacji.Value;
                zam.Status = dok.StatusDokumentu?.Nazwa ?? "";
                zam.Kategoria = dok.KategoriaDokumentu?.Nazwa ?? "";
                zam.Opis = dok.Uwagi ?? "";
                zam.MagazynId = dok.MagazynId ?? 0;
                ds.Zamowienia.AddZamowieniaRow(zam);

                foreach (var poz in pozycje)
                {
                    var wiersz = ds.ZamowieniaPozycje.NewZamowieniaPozycjeRow();
                    wiersz.ID = poz.Id;
                    wiersz.ZamowienieID = dok.Id;
                    wiersz.IdTowaru = poz.AsortymentAktualnyId ?? 0;
                    wiersz.SymbolTowaru = poz.AsortymentAktualny?.Symbol ?? "";
                    wiersz.NazwaTowaru = poz.AsortymentAktualny?.Nazwa ?? "";
                    wiersz.IloscTowaru = poz.IloscWJednostceBazowej;
                    wiersz.IloscZrealizowana = zrealizowane ? poz.IloscWJednostceBazowej : 0m;
                    wiersz.IloscDoWykonania = wiersz.IloscTowaru - wiersz.IloscZrealizowana;
                    wiersz.Status = zam.Status;
                    wiersz.Typ = zam.Typ;
                    wiersz.Opis = poz.Opis ?? "";
                    ds.ZamowieniaPozycje.AddZamowieniaPozycjeRow(wiersz);
                }
            }
        }

        #endregion
    }
}
