using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Baza.Tabele;
using Alrizo.Types;

namespace Alrizo.Baza.Serwisy
{
    /// <summary>
    /// Operacje na zleceniach produkcyjnych: numeracja przy zapisie, wyszukiwanie podzleceń,
    /// rezerwacje składników, przypisanie pracownika i uzupełnianie pozycji dokumentów danymi
    /// towarów zlecenia.
    /// </summary>
    public static class ZleceniaProdukcyjneSerwis
    {
        /// <summary>
        /// Przed zapisem: nowe podzlecenie (Numer 0, nie główne) dostaje kolejny numer w zleceniu.
        /// </summary>
        public static void ZapiszZlecenieProdukcyjne(XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            if (zlecenieProdukcyjne.Zlecenie == null || zlecenieProdukcyjne.ZlecenieGlowne || zlecenieProdukcyjne.Numer != 0)
                return;
            int maksymalnyNumer = zlecenieProdukcyjne.Zlecenie.ZlecProd
                .Where(z => z != zlecenieProdukcyjne)
                .Select(z => z.Numer)
                .DefaultIfEmpty(0)
                .Max();
            zlecenieProdukcyjne.Numer = maksymalnyNumer + 1;
        }

        /// <summary>
        /// Wczytuje zlecenie produkcyjne ponownie z bazy i odświeża dane technologiczne produktu.
        /// </summary>
        public static void OdswiezZlecenieProdukcyjne(XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            zlecenieProdukcyjne.Reload();
            zlecenieProdukcyjne.SetTechno();
        }

        /// <summary>
        /// Przelicza zlecenie po przetworzeniu dokumentów: ilość wykonana liczona jest z dokumentów
        /// i zapisywana ze zleceniem.
        /// </summary>
        public static void PrzeliczZlecenieNaPodstawieDokumentow(XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            zlecenieProdukcyjne.Reload();
            zlecenieProdukcyjne.Save();
        }

        /// <summary>
        /// Przypisuje zleceniu produkcyjnemu pracownika.
        /// </summary>
        public static void PrzypiszPracownikaDoZlecenia(XpoZleceniaProdukcyjne zlecenieProdukcyjne, Pracownik pracownik)
        {
            zlecenieProdukcyjne.KodPracownika = pracownik;
            zlecenieProdukcyjne.Save();
        }

        /// <summary>
        /// Zmienia ilość do produkcji zlecenia produkcyjnego (nie mniej niż ilość wykonana).
        /// </summary>
        public static void ZmienIloscDoProdukcji(XpoZleceniaProdukcyjne zlecenieProdukcyjne, decimal ilosc)
        {
            if (ilosc < zlecenieProdukcyjne.IloscWykonana)
                throw new ArgumentException("Ilość do produkcji nie może być mniejsza od ilości wykonanej");
            zlecenieProdukcyjne.Ilosc = ilosc;
            zlecenieProdukcyjne.Save();
        }

        /// <summary>
        /// Wszystkie podzlecenia zlecenia produkcyjnego (zlecenia produkcyjne składników leżących
        /// pod jego składnikiem, na każdym poziomie).
        /// </summary>
        public static List<XpoZleceniaProdukcyjne> ZnajdzPodzlecenia(XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            var wynik = new List<XpoZleceniaProdukcyjne>();
            foreach (XpoZleceniaSkladniki skladnik in zlecenieProdukcyjne.GetCollSklad())
            {
                dodajPodzlecenia(skladnik, wynik);
            }
            return wynik;
        }

        private static void dodajPodzlecenia(XpoZleceniaSkladniki skladnik, List<XpoZleceniaProdukcyjne> wynik)
        {
            if (skladnik.Zlecprod != null && !wynik.Contains(skladnik.Zlecprod))
                wynik.Add(skladnik.Zlecprod);
            foreach (XpoZleceniaSkladniki podrzedny in skladnik.Skladniki)
            {
                dodajPodzlecenia(podrzedny, wynik);
            }
        }

        /// <summary>
        /// Zlecenie produkcyjne zlecenia o podanym numerze, które nie jest zamknięte; null gdy brak.
        /// </summary>
        public static XpoZleceniaProdukcyjne ZnajdzPodzlecenieRealizowalneONumerze(XpoZlecenia zlecenie, int numer)
        {
            if (zlecenie == null)
                return null;
            return zlecenie.ZlecProd.FirstOrDefault(z => z.Numer == numer && z.StanZlecenia != "Z");
        }

        /// <summary>
        /// Rozbiera numer zlecenia produkcyjnego (typ/rok/numer/podzlecenie).
        /// </summary>
        public static NumerZleceniaProdukcyjnegoSparsowany SparsujNumerZleceniaProdukcyjnego(string numer)
        {
            return ZleceniaSerwis.NumeryZlecenSerwis.SparsujNumerZleceniaProdukcyjnego(numer);
        }

        /// <summary>
        /// Uzupełnia pozycje dokumentu danymi towarów zlecenia: magazyn rozchodu, magazyny
        /// dodatkowe i dostawę wskazaną dla towaru w zleceniu.
        /// </summary>
        public static void AktualizujDaneZawartosciDokumentuNAPodstawieSkladnikowZlecenia(XpoZleceniaProdukcyjne zlecenieProdukcyjne, List<ZawDokumentu> zawartoscDokumentu)
        {
            if (zlecenieProdukcyjne == null || zlecenieProdukcyjne.Zlecenie == null || zawartoscDokumentu == null)
                return;
            foreach (var pozycja in zawartoscDokumentu)
            {
                var towarZlecenia = zlecenieProdukcyjne.Zlecenie.Towary.FirstOrDefault(t => t.Towar != null && t.Towar.TowId == pozycja.TowId);
                if (towarZlecenia == null)
                    continue;
                if (towarZlecenia.IdMagazynu > 0)
                    pozycja.IdMagazynu = towarZlecenia.IdMagazynu;
                pozycja.DodatkoweMagazyny = towarZlecenia.ZwrocDodatkoweMagazyny();
                if (towarZlecenia.IdDostawy.HasValue && pozycja.IdDostawy == 0)
                    pozycja.IdDostawy = towarZlecenia.IdDostawy.Value;
                if (string.IsNullOrEmpty(pozycja.Opis) && !string.IsNullOrEmpty(towarZlecenia.OpisPozycjiDokumentu))
                    pozycja.Opis = towarZlecenia.OpisPozycjiDokumentu;
            }
        }

        /// <summary>
        /// Wystawia (uzupełnia) w systemie magazynowym rezerwację dla zlecenia produkcyjnego:
        /// "M" materiały, "P" półprodukty; argCzyPp - rezerwacja na plus (PP zamiast RP). Dla
        /// każdego magazynu pozycji powstaje lub jest uzupełniany jeden dokument rezerwacji.
        /// </summary>
        public static void PutRez(string argTyp, XpoZleceniaProdukcyjne argZlecProd, bool argCzyPp, ZawDok[] zawartoscDokumentu)
        {
            if (argZlecProd == null || zawartoscDokumentu == null || zawartoscDokumentu.Length == 0)
                return;
            string dokRp = Param.GetTypDokumentu(argZlecProd.Wydzial, argCzyPp ? TypDokumentu.PP : TypDokumentu.RP);
            foreach (var grupa in zawartoscDokumentu.Where(z => z.Ilosc > 0).GroupBy(z => z.IdMagazynu))
            {
                ZawDok[] pozycje = grupa.ToArray();
                int magId = grupa.Key;
                var dokRez = argZlecProd.GetDokRez(argTyp, true, argCzyPp, magId);
                string dokRezNr = dokRez.Numer ?? "";
                int dokRezId = dokRez.DokId;
                decimal wartosc;
                DokumentySerwis.SetZam(dokRp, ref dokRezId, ref dokRezNr, "REZERWACJA", magId, ref pozycje,
                    "Rezerwacja do zlecenia " + argZlecProd.PelnyNumer, out wartosc, false, true, null, true);
                argZlecProd.SetDokRez(argTyp, dokRezNr, dokRezId, magId);
            }
            argZlecProd.Save();
        }

        /// <summary>
        /// Wystawia w systemie magazynowym dokument do zlecenia produkcyjnego (RW z magazynu
        /// magWejsciowyId, MM z niego do magDelId) z pozycji zlozenie, z opisem, uwagami i pracownikiem,
        /// który odebrał towar; dokument z jego pozycjami zapisuje się przy zleceniu produkcyjnym jako
        /// dokument ręczny zlecenia (jego RW liczy się do kosztów rzeczywistych).
        /// </summary>
        public static XpoDokumenty WystawDokumentDlaZlecenia(TypDokumentu typ, XpoZleceniaProdukcyjne zlProd, ZawDok[] zlozenie, string uwagi, int magWejsciowyId, int magDelId, string opis, int? odebral)
        {
            var epilog = DokumentySerwis.ZwrocEpilogDokumentu();
            epilog.Zlecenie = zlProd.Zlecenie;
            epilog.ZlecenieProd = zlProd;
            epilog.TypDokumentu = typ;

            int dokId;
            string dokNr;
            decimal wartosc, koszt;
            Db.Mag.PutDok(Param.GetMainTypDokumentu(typ).Trim(), string.Empty, new List<int>(), magWejsciowyId, ref zlozenie, opis ?? string.Empty,
                out dokId, out dokNr, out wartosc, out koszt, string.Empty, magDelId, false, epilog, idPracownikaOdbiorcy: odebral);
            if (!string.IsNullOrEmpty(uwagi))
                Db.Mag.UstawWartoscPolaDokumentu(dokId, "Uwagi", dokNr, uwagi);

            var dokument = new XpoDokumenty(zlProd.Session) { Typ = typ, Zrodlo = ZrodloDokumentu.Reczny, Numer = dokNr, DokId = dokId, ZlecProd = zlProd };
            zlProd.Dokumenty.Add(dokument);
            DokumentySerwis.AktualizujPozycjeDokumentu(dokument);
            dokument.Save();
            return dokument;
        }
    }
}
