using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Alrizo.Types.Modele.Dokumenty;
using Alrizo.Types.Modele.Stany;

namespace Alrizo.Types
{
    /// <summary>
    /// The warehouse the program works with: the settings its loader fills in (IMagazynLoader) and
    /// the connection to the warehouse system itself (KonkretnyMagazyn), to which the calls go.
    /// </summary>
    public class Magazyn : IDisposable
    {
        private readonly DatasetMagazyn pustyDsMagazyn = new DatasetMagazyn();

        public IMagazyn KonkretnyMagazyn { get; set; }

        public string NazwaMagazynu { get; set; }
        public string MagazynDbName { get; set; }
        public string Operator { get; set; }
        public string AlrizoDbName { get; set; }
        public string DbPolaczenieSql { get; set; }
        public string DefDbName { get; set; }
        public SystemMagazynowy MagSysName { get; set; }
        public string MagSysAdmin { get; set; }

        /// <summary>
        /// Which documents the warehouse system takes: receipts (PW), issues (RW), reservations (RP),
        /// external issues (WZ) and transfers (MM).
        /// </summary>
        public bool JestPw { get; set; }
        public bool JestRw { get; set; }
        public bool JestRp { get; set; }
        public bool JestWz { get; set; }
        public bool JestMM { get; set; }
        public string DokRp { get; set; }
        public string DokFS { get; set; }
        public string DokPZ { get; set; }
        public bool UwzgledniajRealizacjeZamowien { get; set; }

        /// <summary>
        /// Decimal places of quantities and of prices.
        /// </summary>
        public int MaksymalnaPrecyzja { get; set; }
        public int MaksymalnaPrecyzjaCeny { get; set; } = 2;
        public int MaxDlugoscNazwaTowaru { get; set; } = int.MaxValue;
        public int MaxDlugoscSymbolTowaru { get; set; } = int.MaxValue;

        /// <summary>
        /// The warehouse system's data set; an empty one until a warehouse system is set.
        /// </summary>
        public DatasetMagazyn DsMagazyn
        {
            get { return KonkretnyMagazyn != null ? KonkretnyMagazyn.DsMagazyn : pustyDsMagazyn; }
        }

        public DateTime? DataDokumentow
        {
            get { return Mag.DataDokumentow; }
            set { Mag.DataDokumentow = value; }
        }

        public string[] CechyTwName
        {
            get { return Mag.CechyTwName; }
        }

        public string PdNazwa
        {
            get { return Mag.GetPdNazwa(); }
        }

        public string PdNIP
        {
            get { return Mag.GetPdNIP(); }
        }

        /// <summary>
        /// The warehouse system; throws when none has been set.
        /// </summary>
        private IMagazyn Mag
        {
            get
            {
                if (KonkretnyMagazyn == null)
                    throw new InvalidOperationException("Nie wybrano systemu magazynowego");
                return KonkretnyMagazyn;
            }
        }

        public void FillMagazyny() { Mag.FillMagazyny(); }
        public void FillKategorie() { Mag.FillKategorie(); }
        public void FillKontrahenci() { Mag.FillKontrahenci(); }
        public void FillPracownicy() { Mag.FillPracownicy(); }

        public void FillDsTowary(DataSet argDsTowary, string argWhere, SqlConnection appConn, bool argCzyWar)
        {
            Mag.FillDsTowary(argDsTowary, argWhere, appConn, argCzyWar);
        }

        public void FillZamowienia(string argTypZd, string argTypDokumentuRezerwacji, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            Mag.FillZamowienia(argTypZd, argTypDokumentuRezerwacji, argTypZk, argTyp, argStatus, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji, ladujCechyDokumnetow);
        }

        /// <summary>
        /// The name of a document category, from the categories of the warehouse system; empty
        /// when there is none with this id.
        /// </summary>
        public string GetKateg(int argKategId)
        {
            Mag.FillKategorie();
            var kategoria = DsMagazyn.Kategorie.FindByID(argKategId);
            return kategoria == null || kategoria.IsNazwaNull() ? string.Empty : kategoria.Nazwa;
        }

        public void ClearConn() { Mag.ClearConn(); }

        public void AddTowar(ref TowRow argRow) { Mag.AddTowar(ref argRow); }
        public void AddTowar(ref TowRow argRow, ArrayList argListaCech) { Mag.AddTowar(ref argRow, argListaCech); }
        public void AddKontrah(KontrahRow argRow) { Mag.AddKontrah(argRow); }
        public void DispTow(int argTowId) { Mag.DispTow(argTowId); }
        public void UpdateTowary(bool argCzyUsuwac) { Mag.UpdateTowary(argCzyUsuwac); }
        public int GetTowByKod(string argKod) { return Mag.GetTowByKod(argKod); }
        public int GetKhByKod(string argKod) { return Mag.GetKhByKod(argKod); }
        public string GetTow(int argTowId, int? magazynId, PoleTowaruEnum argPole) { return Mag.GetTow(argTowId, magazynId, argPole); }
        public int GetCenaPrec(int argTowId) { return Mag.GetCenaPrec(argTowId); }
        public string GetDefaultKontrahentKodForTowar(int argTowarId) { return Mag.GetDefaultKontrahentKodForTowar(argTowarId); }

        public bool GetTowRow(int argTowId, out string argKod, out string argNazwa, out string argGrupa, out string argOpis, out string argJm, out decimal argCenaZ, out CechaStru[] argCechy, out decimal argCenaEwid, out RodzajTowaru argRodzaj)
        {
            return Mag.GetTowRow(argTowId, out argKod, out argNazwa, out argGrupa, out argOpis, out argJm, out argCenaZ, out argCechy, out argCenaEwid, out argRodzaj);
        }

        public void GetStan(int argMagId, int argTowId, out decimal argStan, out decimal argRez)
        {
            Mag.GetStan(argMagId, argTowId, out argStan, out argRez);
        }

        public void GetStan(string argListaMag, int argMagId, int argTowId, out decimal argStan, out decimal argRez)
        {
            Mag.GetStan(argListaMag, argMagId, argTowId, out argStan, out argRez);
        }

        public decimal GetStanNaDate(List<int> idMagazynow, int argTowId, DateTime data)
        {
            return Mag.GetStanNaDate(idMagazynow, argTowId, data);
        }

        public IList<StanMagazynowyTowaru> PobierzStanyMagazynoweDlaTowarow(int[] idMagazynow, int[] idTowarow)
        {
            return Mag.PobierzStanyMagazynoweDlaTowarow(idMagazynow, idTowarow);
        }

        public void PutDok(string argTypDok, string argKateg, List<int> dokumentyRezerwacjiId, int argMag, ref ZawDok[] argZawDok, string argOpis, out int argDokId, out string argDokNr, out decimal argWart, out decimal argKoszt, string argKodOdb, int argMag2, bool argWszystko, IEpilogDokumentu argEpilog, bool argPodwojnyZapRw = false, bool czyWyswietlacDokumenty = false, DateTime? dataRealizacji = null, int? idPracownikaOdbiorcy = null, int? idUzytkownikaWystawiajacego = null, string numerOryginalny = null)
        {
            Mag.PutDok(argTypDok, argKateg, dokumentyRezerwacjiId, argMag, ref argZawDok, argOpis, out argDokId, out argDokNr, out argWart, out argKoszt, argKodOdb, argMag2, argWszystko, argEpilog, argPodwojnyZapRw, czyWyswietlacDokumenty, dataRealizacji, idPracownikaOdbiorcy, idUzytkownikaWystawiajacego, numerOryginalny);
        }

        public void PutDok(string argTypDok, string argKateg, ref int argParentDokId, ref string argParentDokNr, int argMag, ref ZawDok[] argZawDok, string argOpis, out int argDokId, out string argDokNr, out decimal argWart, out decimal argKoszt, string argKodOdb, int argMag2, bool argWszystko, IEpilogDokumentu argEpilog, bool argPodwojnyZapRw = false, bool czyWyswietlacDokumenty = false, DateTime? dataRealizacji = null, int? idPracownikaOdbiorcy = null, int? idUzytkownikaWystawiajacego = null, string numerOryginalny = null)
        {
            Mag.PutDok(argTypDok, argKateg, ref argParentDokId, ref argParentDokNr, argMag, ref argZawDok, argOpis, out argDokId, out argDokNr, out argWart, out argKoszt, argKodOdb, argMag2, argWszystko, argEpilog, argPodwojnyZapRw, czyWyswietlacDokumenty, dataRealizacji, idPracownikaOdbiorcy, idUzytkownikaWystawiajacego, numerOryginalny);
        }

        public void SetZam(string argTypDok, ref int argDokId, ref string argDokNr, string argKontrah, int argMag, ref ZawDok[] argZawDok, string argOpis, out decimal argWart, bool argCzyTylkoStan, bool argAddRez, IEpilogDokumentu argEpilog, bool argCzyBlokStan)
        {
            Mag.SetZam(argTypDok, ref argDokId, ref argDokNr, argKontrah, argMag, ref argZawDok, argOpis, out argWart, argCzyTylkoStan, argAddRez, argEpilog, argCzyBlokStan);
        }

        /// <summary>
        /// Deletes a document. argTypDok is the symbol of its type; the warehouse systems find the
        /// document by its id and number.
        /// </summary>
        public void DelDok(int argDokId, string argDokNr, string argTypDok)
        {
            Mag.DelDok(argDokId, argDokNr);
        }

        public void DispDok(int argDokId, string argDokNr) { Mag.DispDok(argDokId, argDokNr); }
        public int GetDokId(string argDokNr) { return Mag.GetDokId(argDokNr); }
        public int GetDokMagId(int argDokId, string argDokNr) { return Mag.GetDokMagId(argDokId, argDokNr); }
        public decimal GetDokKoszt(int argDokId, string argDokNr) { return Mag.GetDokKoszt(argDokId, argDokNr); }
        public bool GetDokZaw(int argDokId, string argDokNr, out ZawDok[] argZaw) { return Mag.GetDokZaw(argDokId, argDokNr, out argZaw); }

        public void GetPozDok(int argDokId, string argDokNr, int argTowId, out decimal argIlosc, out decimal argWart, out decimal argKoszt)
        {
            Mag.GetPozDok(argDokId, argDokNr, argTowId, out argIlosc, out argWart, out argKoszt);
        }

        /// <summary>
        /// Ids of the receipt (PW) documents whose deliveries of the product issued by the given RW
        /// document were taken: the RW lines of the product name their deliveries (NumerPartii),
        /// and each delivery names the document that brought it in.
        /// </summary>
        public int[] GetPwPozDok(int argDokRwId, int argTowId)
        {
            Dokument rw = Mag.PobierzDokument(argDokRwId, null);
            List<int> wynik = new List<int>();
            if (rw == null) return wynik.ToArray();
            IEnumerable<string> kodyDostaw = rw.PozycjeDokumentow
                .Where(p => p.IdTowaru == argTowId && !string.IsNullOrEmpty(p.NumerPartii))
                .Select(p => p.NumerPartii).Distinct();
            foreach (string kod in kodyDostaw)
            {
                foreach (Dostawa dostawa in Mag.PobierzDostawyTowaru(argTowId, kod, null))
                {
                    int idPw = Mag.GetDokId(dostawa.NrDokumentu);
                    if (idPw != 0 && !wynik.Contains(idPw))
                        wynik.Add(idPw);
                }
            }
            return wynik.ToArray();
        }

        /// <summary>
        /// Ids of the receipt (PW) documents whose deliveries still lie in stock, of one product or,
        /// with argTowId 0, of all; argMagId 0 takes every warehouse.
        /// </summary>
        public int[] GetDokInStan(int argTowId, int argMagId)
        {
            DodatkoweFiltryDokumentow filtry = new DodatkoweFiltryDokumentow();
            if (argTowId != 0) filtry.IdTowarow.Add(argTowId);
            if (argMagId != 0) filtry.IdMagazynow.Add(argMagId);
            IList<Dokument> przyjecia = Mag.PobierzDokumenty(TypDokumentu.PW, null, null, filtry) ?? new List<Dokument>();
            int[] towary = przyjecia.SelectMany(d => d.PozycjeDokumentow).Select(p => p.IdTowaru)
                .Where(id => argTowId == 0 || id == argTowId).Distinct().ToArray();
            if (towary.Length == 0) return new int[0];
            HashSet<string> naStanie = new HashSet<string>(
                Mag.PobierzDostawyDlaTowarow(towary, null, argMagId != 0 ? argMagId : (int?)null)
                    .Where(d => d.IloscPozostala > 0).Select(d => d.NrDokumentu));
            return przyjecia.Where(d => naStanie.Contains(d.Numer)).Select(d => d.Id).Distinct().ToArray();
        }

        public void UstawWartoscPolaDokumentu(int idDokumentu, string nazwaPola, string numerDokumentu, object wartoscPola)
        {
            Mag.UstawWartoscPolaDokumentu(idDokumentu, nazwaPola, numerDokumentu, wartoscPola);
        }

        public Dokument PobierzDokument(int idDokumentu, string numerDokumentu) { return Mag.PobierzDokument(idDokumentu, numerDokumentu); }

        public void OznaczDokumentJakoRealizowanyWMozarcie(string numerDokumentu, string uwagi = null)
        {
            Mag.OznaczDokumentJakoRealizowanyWMozarcie(numerDokumentu, uwagi);
        }

        /// <summary>
        /// Closes the warehouse system when it holds resources.
        /// </summary>
        public void Dispose()
        {
            (KonkretnyMagazyn as IDisposable)?.Dispose();
        }
    }
}
