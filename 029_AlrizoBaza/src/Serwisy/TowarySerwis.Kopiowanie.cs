using System.Linq;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Tabele;

namespace Alrizo.Baza.Serwisy
{
    /// <summary>
    /// Kopiowanie danych produktu wybranego w karcie towaru ("import struktury i operacji z innego
    /// produktu"): wartości pól dodatkowych i pól zakładki "Dodatkowe".
    /// </summary>
    public partial class TowarySerwis
    {
        /// <summary>
        /// Przepisuje wartości pól dodatkowych (WartoscDodatkowegoPola) towaru źródłowego na towar
        /// docelowy, pole po polu według definicji.
        /// </summary>
        public void KopiujPolaDodatkowe(XpoTowary towarZKtoregoKopiujemy, XpoTowary towarDoKtoregoKopiujemy)
        {
            var serwis = new DodadtkowePolaSerwis();
            var wartosciZrodla = serwis.ZwrocWartosciDlaIdITypu(towarZKtoregoKopiujemy.Session, typeof(XpoTowary), towarZKtoregoKopiujemy.Oid).ToList();
            foreach (var wartosc in serwis.ZwrocWartosciDlaIdITypu(towarDoKtoregoKopiujemy.Session, typeof(XpoTowary), towarDoKtoregoKopiujemy.Oid))
            {
                var zrodlo = wartosciZrodla.FirstOrDefault(w => w.Definicja != null && wartosc.Definicja != null && w.Definicja.Oid == wartosc.Definicja.Oid);
                if (zrodlo == null)
                    continue;
                wartosc.WartoscLogiczna = zrodlo.WartoscLogiczna;
                wartosc.WartoscCalkowita = zrodlo.WartoscCalkowita;
                wartosc.WartoscLiczbowa = zrodlo.WartoscLiczbowa;
                wartosc.WartoscTekstowa = zrodlo.WartoscTekstowa;
                wartosc.Save();
            }
        }

        /// <summary>
        /// Przepisuje pola zakładki "Dodatkowe" karty towaru: nazwę i kod rozszerzony, nr rysunku,
        /// notatki, magazyny, MPK, normę na godzinę, cenę na strukturze i koszty zarządu.
        /// </summary>
        public void KopiujZakladkeDodatkowe(XpoTowary towarZKtoregoKopiujemy, XpoTowary towarDoKtoregoKopiujemy)
        {
            towarDoKtoregoKopiujemy.RozszerzonaNazwa = towarZKtoregoKopiujemy.RozszerzonaNazwa;
            towarDoKtoregoKopiujemy.RozszerzonyKod = towarZKtoregoKopiujemy.RozszerzonyKod;
            towarDoKtoregoKopiujemy.NrRysunku = towarZKtoregoKopiujemy.NrRysunku;
            towarDoKtoregoKopiujemy.Notatki = towarZKtoregoKopiujemy.Notatki;
            towarDoKtoregoKopiujemy.MagazynId = towarZKtoregoKopiujemy.MagazynId;
            towarDoKtoregoKopiujemy.MagazynPosredniId = towarZKtoregoKopiujemy.MagazynPosredniId;
            towarDoKtoregoKopiujemy.MiejscePowstawaniaKosztow = towarZKtoregoKopiujemy.MiejscePowstawaniaKosztow;
            towarDoKtoregoKopiujemy.NormaNaGodzine = towarZKtoregoKopiujemy.NormaNaGodzine;
            towarDoKtoregoKopiujemy.CenaDoWyswietlaniaNaStrukturze = towarZKtoregoKopiujemy.CenaDoWyswietlaniaNaStrukturze;
            towarDoKtoregoKopiujemy.KosztyZarzadu = towarZKtoregoKopiujemy.KosztyZarzadu;
            towarDoKtoregoKopiujemy.DodatkowaNotatka = towarZKtoregoKopiujemy.DodatkowaNotatka;
            towarDoKtoregoKopiujemy.Save();
        }
    }
}
