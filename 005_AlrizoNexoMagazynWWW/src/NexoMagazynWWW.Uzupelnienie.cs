using Alrizo.Types;
using Alrizo.Types.Modele;
using Alrizo.Types.Modele.Dokumenty;
using Alrizo.Types.Modele.Magazyn;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types.ModeleV2;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Alrizo.Nexo.MagazynWWW
{
    /// <summary>
    /// Członkowie IMagazyn, których brakowało w magazynie nexo WWW. Magazyn WWW czyta bazę nexo
    /// wyłącznie przez SQL: odczyty idą zapytaniami z parametrami, zapisy i okna systemu
    /// magazynowego nie są dostępne (NotSupportedException).
    /// </summary>
    public partial class NexoMagazynWWW
    {
        public MagazynKonfiguracja Konfiguracja { get; } = new MagazynKonfiguracja();

        private static NotSupportedException TylkoOdczyt(string operacja)
        {
            return new NotSupportedException($"Magazyn nexo WWW działa tylko do odczytu, bez operacji: {operacja}");
        }

        private object PobierzWartosc(string sql, string nazwaParametru, object wartoscParametru)
        {
            using (SqlConnection conn = new SqlConnection(appConnStr))
            using (SqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue(nazwaParametru, wartoscParametru);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public void AddTowar(ref TowRow argRow)
        {
            AddTowar(ref argRow, null);
        }

        public void AddKontrah(KontrahRow argRow) { throw TylkoOdczyt("dodanie kontrahenta"); }
        public void DispTow(int argTowId) { throw TylkoOdczyt("okno towaru"); }
        public void DispDok(int argDokId, string argDokNr) { throw TylkoOdczyt("okno dokumentu"); }
        public void WyswietlDokumentDoWydruku(int Id) { throw TylkoOdczyt("wydruk dokumentu"); }
        public void DelDok(int argDokId, string argDokNr) { throw TylkoOdczyt("usunięcie dokumentu"); }
        public void UstawWartosciPolWlasnychTowaru(int argTowId, List<PoleWlasne> polaWlasne) { throw TylkoOdczyt("zapis pól własnych"); }

        public void PutDok(string argTypDok, string argKateg, List<int> dokumentyRezerwacjiId, int argMag, ref ZawDok[] argZawDok, string argOpis, out int argDokId, out string argDokNr, out decimal argWart, out decimal argKoszt, string argKodOdb, int argMag2, bool argWszystko, IEpilogDokumentu argEpilog, bool argPodwojnyZapRw, bool czyWyswietlacDokumenty, DateTime? dataRealizacji, int? idPracownikaOdbiorcy = null, int? idUzytkownikaWystawiajacego = null, string numerOryginalny = null)
        {
            throw TylkoOdczyt("zapis dokumentu " + argTypDok);
        }

        public void PutDok(string argTypDok, string argKateg, ref int argParentDokId, ref string argParentDokNr, int argMag, ref ZawDok[] argZawDok, string argOpis, out int argDokId, out string argDokNr, out decimal argWart, out decimal argKoszt, string argKodOdb, int argMag2, bool argWszystko, IEpilogDokumentu argEpilog, bool argPodwojnyZapRw = false, bool czyWyswietlacDokumenty = false, DateTime? dataRealizacji = null, int? idPracownikaOdbiorcy = null, int? idUzytkownikaWystawiajacego = null, string numerOryginalny = null)
        {
            throw TylkoOdczyt("zapis dokumentu " + argTypDok);
        }

        public void SetZam(string argTypDok, ref int argDokId, ref string argDokNr, string argKontrah, int argMag, ref ZawDok[] argZawDok, string argOpis, out decimal argWart, bool argCzyTylkoStan, bool argAddRez, IEpilogDokumentu argEpilog, bool argCzyBlokStan)
        {
            throw TylkoOdczyt("zapis zamówienia " + argTypDok);
        }

        /// <summary>
        /// Zamówienia od klientów (ZK, Typ 10) i do dostawców (ZD, Typ 9) z bazy nexo, wg typu zamówienia, okresu
        /// wprowadzenia i towarów pozycji, bez rezerwacji programu (ZK kontrahenta KhRezerw), jak w pozostałych magazynach,
        /// zrealizowane (z dopiskiem realizacji w programie) tylko na życzenie.
        /// </summary>
        public void FillZamowienia(string argTypZd, string argTypDokumentuRezerwacji, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            DsMagazyn.ZamowieniaPozycje.Clear();
            DsMagazyn.Zamowienia.Clear();
            bool dostawcy = argTyp == TypZamowienia.Dostawca || argTyp == TypZamowienia.Wszystkie || argTyp == TypZamowienia.WSZYSTKIE;
            using (SqlConnection conn = new SqlConnection(appConnStr))
            using (SqlCommand cmd = conn.CreateCommand())
            {
                string towary = "";
                if (listaIdTowarowPozycji != null && listaIdTowarowPozycji.Length > 0)
                    towary = $" AND poz.AsortymentAktualnyId IN ({string.Join(",", listaIdTowarowPozycji.Distinct().Select((id, i) => { cmd.Parameters.AddWithValue("@t" + i, id); return "@t" + i; }))})";
                cmd.CommandText = $@"SELECT d.Id, d.Typ, d.NumerWewnetrzny_PelnaSygnatura, d.DataWprowadzenia, d.TerminRealizacji, d.Uwagi, IsNull(d.MagazynId, 0),
                    IsNull(p.Sygnatura_PelnaSygnatura, ''), IsNull(k.Nazwa, ''), poz.Id, poz.AsortymentAktualnyId, a.Symbol, a.Nazwa, poz.Ilosc, IsNull(poz.Opis, '')
                    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty] d
                    JOIN [{sqlBaza.Trim()}].[ModelDanychContainer].[PozycjeDokumentu] poz ON poz.Dokument_Id = d.Id
                    JOIN [{sqlBaza.Trim()}].[ModelDanychContainer].[Asortymenty] a ON a.Id = poz.AsortymentAktualnyId
                    LEFT JOIN [{sqlBaza.Trim()}].[ModelDanychContainer].[Podmioty] p ON p.Id = d.Podmiot_Id
                    LEFT JOIN [{sqlBaza.Trim()}].[ModelDanychContainer].[KategorieDokumentow] k ON k.Id = d.KategoriaDokumentu_Id
                    WHERE d.Typ IN (@zk, @zd){towary}
                    ORDER BY d.Id, poz.Id";
                cmd.Parameters.AddWithValue("@zk", argTyp != TypZamowienia.Dostawca ? 10 : 0);
                cmd.Parameters.AddWithValue("@zd", dostawcy ? 9 : 0);
                conn.Open();
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    DatasetMagazyn.ZamowieniaRow zam = null;
                    bool zrealizowane = false;
                    while (dr.Read())
                    {
                        DateTime data = Convert.ToDateTime(dr.GetValue(3));
                        if ((dataOd != null && data < dataOd.Value) || (dataDo != null && data > dataDo.Value))
                            continue;
                        int id = Convert.ToInt32(dr.GetValue(0));
                        if (zam == null || zam.ID != id)
                        {
                            zrealizowane = dr.GetValue(5).ToString().Contains(RealizacjaWMozarcie);
                            string kontrahent = dr.GetValue(7).ToString();
                            if (zrealizowane && !pobierzRealizowaneZamowienia || kontrahent == KhRezerw)
                                continue;
                            zam = DsMagazyn.Zamowienia.NewZamowieniaRow();
                            zam.ID = id;
                            zam.Numer = dr.GetValue(2).ToString();
                            zam.NrOryg = "";
                            zam.Typ = Convert.ToInt32(dr.GetValue(1)) == 9 ? argTypZd : argTypZk;
                            zam.Kontrahent = kontrahent;
                            zam.DataWystawienia = data;
                            if (!dr.IsDBNull(4))
                                zam.DataRealizacji = Convert.ToDateTime(dr.GetValue(4));
                            zam.Status = "";
                            zam.Kategoria = dr.GetValue(8).ToString();
                            zam.Opis = dr.GetValue(5).ToString();
                            zam.MagazynId = Convert.ToInt32(dr.GetValue(6));
                            DsMagazyn.Zamowienia.AddZamowieniaRow(zam);
                        }
                        var wiersz = DsMagazyn.ZamowieniaPozycje.NewZamowieniaPozycjeRow();
                        wiersz.ID = Convert.ToInt32(dr.GetValue(9));
                        wiersz.ZamowienieID = id;
                        wiersz.IdTowaru = Convert.ToInt32(dr.GetValue(10));
                        wiersz.SymbolTowaru = dr.GetValue(11).ToString();
                        wiersz.NazwaTowaru = dr.GetValue(12).ToString();
                        wiersz.IloscTowaru = Convert.ToDecimal(dr.GetValue(13));
                        wiersz.IloscZrealizowana = zrealizowane ? wiersz.IloscTowaru : 0m;
                        wiersz.IloscDoWykonania = wiersz.IloscTowaru - wiersz.IloscZrealizowana;
                        wiersz.Status = zam.Status;
                        wiersz.Typ = zam.Typ;
                        wiersz.Opis = dr.GetValue(14).ToString();
                        DsMagazyn.ZamowieniaPozycje.AddZamowieniaPozycjeRow(wiersz);
                    }
                }
            }
        }

        public DatasetMagazyn PobierzZamowienia(string argTypZd, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus, bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            FillZamowienia(argTypZd, null, argTypZk, argTyp, argStatus, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji, ladujCechyDokumnetow);
            return DsMagazyn;
        }

        public List<RuchTowaru> PobierzRuchyTowarowZaOkres(int[] idTowarow, DateTime dataOd, DateTime dataDo)
        {
            throw TylkoOdczyt("odczyt ruchów towarów");
        }

        /// <summary>
        /// Dostawy nie są prowadzone w standardzie WWW (jak PobierzDostawy).
        /// </summary>
        public List<Dostawa> PobierzDostawyTowaru(int idTowaru, string kodDostawy, int? idMagazynu)
        {
            return PobierzDostawy(new[] { idTowaru });
        }

        public List<Dostawa> PobierzDostawyDlaTowarow(int[] idTowarow, string kodDostawy, int? idMagazynu)
        {
            return PobierzDostawy(idTowarow);
        }

        public int GetTowByKod(string argKod)
        {
            object id = PobierzWartosc($"SELECT Id FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Asortymenty] WHERE Symbol = @kod", "@kod", argKod.Trim());
            return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
        }

        public int GetKhByKod(string argKod)
        {
            object id = PobierzWartosc($"SELECT Id FROM [{sqlBaza.Trim()}].[ModelDanychContainer].Podmioty WHERE Sygnatura_PelnaSygnatura = @kod", "@kod", argKod.Trim());
            return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// Standard WWW nie zna dostawcy domyślnego towaru: zwracany jest pusty kod.
        /// </summary>
        public string GetDefaultKontrahentKodForTowar(int argTowarId)
        {
            return string.Empty;
        }

        public decimal GetStanNaDate(List<int> idMagazynow, int argTowId, DateTime data)
        {
            return PobierzStanyMagazynoweDlaTowarowNaDate(idMagazynow.ToArray(), new[] { argTowId }).Sum(s => s.Stan);
        }

        public MagazynTowar PobierzTowarZMagazynu(int idTowaru)
        {
            using (SqlConnection conn = new SqlConnection(appConnStr))
            using (SqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = $"SELECT Symbol, Nazwa, IsNull(Opis, ''), Rodzaj_Id FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Asortymenty] WHERE Id = @id";
                cmd.Parameters.AddWithValue("@id", idTowaru);
                conn.Open();
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    if (!dr.Read())
                        return null;
                    var towar = new MagazynTowar
                    {
                        IdMagazynowe = idTowaru,
                        Symbol = dr.GetString(0),
                        Nazwa = dr.GetString(1),
                        Opis = dr.GetString(2),
                        Rodzaj = Convert.ToInt32(dr.GetValue(3)) == 1 ? RodzajTowaru.Usluga : RodzajTowaru.pt_Towar
                    };
                    towar.PolaWlasne.AddRange(ZwrocPolaWlasneDlaTowarow(new List<int> { idTowaru })[idTowaru]
                        .Select(p => new MagazynPoleWlasne { NazwaPola = p.NazwaPola, WartoscPola = p.WartoscPola }));
                    return towar;
                }
            }
        }

        /// <summary>
        /// Pola własne asortymentów (PoleWlasne1..8) pod nazwami z GetCechyTwName.
        /// </summary>
        public Dictionary<int, List<PoleWlasne>> ZwrocPolaWlasneDlaTowarow(List<int> listaTowarow)
        {
            var wynik = listaTowarow.Distinct().ToDictionary(id => id, id => new List<PoleWlasne>());
            if (wynik.Count == 0)
                return wynik;
            string[] nazwy = CechyTwName;
            using (SqlConnection conn = new SqlConnection(appConnStr))
            using (SqlCommand cmd = conn.CreateCommand())
            {
                var parametry = wynik.Keys.Select((id, i) => { cmd.Parameters.AddWithValue("@t" + i, id); return "@t" + i; }).ToList();
                cmd.CommandText = $@"SELECT Id, PoleWlasne1, PoleWlasne2, PoleWlasne3, PoleWlasne4, PoleWlasne5, PoleWlasne6, PoleWlasne7, PoleWlasne8
                    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Asortymenty_PolaWlasneAsortyment] WHERE Id IN ({string.Join(",", parametry)})";
                conn.Open();
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        var pola = wynik[Convert.ToInt32(dr.GetValue(0))];
                        for (int i = 1; i < dr.FieldCount; i++)
                            pola.Add(new PoleWlasne { NazwaPola = nazwy[i - 1], WartoscPola = dr.IsDBNull(i) ? "" : dr.GetValue(i).ToString() });
                    }
                }
            }
            return wynik;
        }

        /// <summary>
        /// Dokument z bazy nexo z pozycjami; szukany po ID, a gdy ID = 0 po numerze wewnętrznym.
        /// </summary>
        public Dokument PobierzDokument(int idDokumentu, string numerDokumentu)
        {
            if (idDokumentu == 0)
                idDokumentu = GetDokId(numerDokumentu ?? "");
            if (idDokumentu == 0)
                return null;
            var dokument = new Dokument { Id = idDokumentu };
            using (SqlConnection conn = new SqlConnection(appConnStr))
            using (SqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = $@"SELECT NumerWewnetrzny_PelnaSygnatura, DataWprowadzenia FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[Dokumenty] WHERE Id = @id;
                    SELECT Id, AsortymentAktualnyId, Ilosc, IsNull(Wartosc_NettoPoRabacie, 0), IsNull(KosztMagazynowy, 0)
                    FROM [{sqlBaza.Trim()}].[ModelDanychContainer].[PozycjeDokumentu] WHERE Dokument_Id = @id";
                cmd.Parameters.AddWithValue("@id", idDokumentu);
                conn.Open();
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    if (!dr.Read())
                        return null;
                    dokument.Numer = dr.GetValue(0).ToString();
                    dokument.DataWystawienia = Convert.ToDateTime(dr.GetValue(1));
                    dr.NextResult();
                    while (dr.Read())
                    {
                        decimal ilosc = Convert.ToDecimal(dr.GetValue(2));
                        decimal wartosc = Convert.ToDecimal(dr.GetValue(3));
                        dokument.PozycjeDokumentow.Add(new PozycjaDokumentu
                        {
                            IdPozycji = Convert.ToInt32(dr.GetValue(0)),
                            IdTowaru = Convert.ToInt32(dr.GetValue(1)),
                            Ilosc = ilosc,
                            WartoscPozycji = wartosc,
                            Cena = ilosc == 0 ? 0 : wartosc / ilosc,
                            Koszt = Convert.ToDecimal(dr.GetValue(4))
                        });
                    }
                }
            }
            dokument.Koszt = dokument.PozycjeDokumentow.Sum(p => p.Koszt);
            return dokument;
        }

        /// <summary>
        /// Dokumenty wskazane w filtrze (ID lub numery); bez wskazania dokumentów lista dokumentów
        /// wg typu nie jest dostępna w standardzie WWW.
        /// </summary>
        public IList<Dokument> PobierzDokumenty(TypDokumentu typDokumentu, DateTime? dataUtworzeniaOd, DateTime? dataUtworzeniaDo, DodatkoweFiltryDokumentow dodatkoweFiltry)
        {
            if (dodatkoweFiltry == null || (dodatkoweFiltry.IdDokumentow.Count == 0 && dodatkoweFiltry.NumeryDokumentow.Count == 0))
                throw TylkoOdczyt("lista dokumentów wg typu");
            return dodatkoweFiltry.IdDokumentow.Select(id => PobierzDokument(id, null))
                .Concat(dodatkoweFiltry.NumeryDokumentow.Select(nr => PobierzDokument(0, nr)))
                .Where(d => d != null
                    && (dataUtworzeniaOd == null || d.DataWystawienia >= dataUtworzeniaOd)
                    && (dataUtworzeniaDo == null || d.DataWystawienia <= dataUtworzeniaDo))
                .ToList();
        }
    }
}
