/*
 * Reads the positions of one Subiekt warehouse document, found by id or by number, into an array
 * of ZawDok. It first looks up the document's warehouse and switches sgt.MagazynId to it while the
 * document is read. Each return after that switch restores the saved warehouse first. For each
 * position it copies the product data, price and value, then finds the linked delivery. It uses
 * outflow records, or the incoming delivery when there are none.
 */
using Alrizo.Types;
using Alrizo.Tools;
using System;
using System.Windows.Forms;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn
    {
        /// <summary>
        /// Pobranie zawartości dokumentu
        /// </summary>
        /// <param name="argDokId">Id dokumentu magazynowego</param>
        /// <param name="argDokNr">Numer dokumentu magazynowego</param>
        /// <param name="argZaw">Zwracana zawartość dokumentu</param>
        /// <returns>Wynik funkcji</returns>
        public bool GetDokZaw(int argDokId, string argDokNr, out ZawDok[] argZaw)
        {
            ZawDok[] zw = null;
            czekaj();
            argZaw = null;
            // A result below 1 means the warehouse is unknown, so the method returns false with
            // argZaw still null and sgt untouched.
            int dokMid = this.GetDokMagId(argDokId, argDokNr);
            if (dokMid < 1)
            {
                return false;
            }
            // The current warehouse is saved here so that every later return can put it back.
            int mi = (int)sgt.MagazynId;
            sgt.MagazynId = dokMid;

            InsERT.SuDokument dk = null;

            // A positive id takes precedence; the number is used only when argDokId is 0 or
            // negative.
            if (argDokId > 0)
            {
                if (sgt.Dokumenty.Istnieje(argDokId) == false)
                {
                    sgt.MagazynId = mi;
                    return false;
                }
                dk = (InsERT.SuDokument)sgt.Dokumenty.Wczytaj(argDokId);
            }
            else
            {
                if (sgt.Dokumenty.Istnieje(argDokNr) == false)
                {
                    sgt.MagazynId = mi;
                    return false;
                }
                dk = (InsERT.SuDokument)sgt.Dokumenty.Wczytaj(argDokNr.Trim());
            }
            if (dk == null)
            {
                sgt.MagazynId = mi;
                return false;
            }

            // The mapped document type is passed to the price and value helpers.
            var typAlrizo = this.pobierzTypDokumentuWAlrizo(dk.Typ);

            // ZawDok must be a value type, because the elements are assigned field by field
            // without new. Fields whose source is null keep their defaults.
            zw = new ZawDok[dk.Pozycje.Liczba];
            var j = 0;
            // Pozycje is indexed from 1 while j starts at 0, so position i lands in zw[i-1]. For
            // three positions that is zw[0] to zw[2].
            for (int i = 1; i <= dk.Pozycje.Liczba; i++)
            {
                InsERT.SuPozycja poz = (InsERT.SuPozycja)dk.Pozycje[i];
                zw[j].IdPozycji = (int)poz.Id;
                if (SprawdzCzyNieJestNull(poz.TowarId))
                {
                    zw[j].TowId = (int)poz.TowarId;
                }
                if (SprawdzCzyNieJestNull(poz.TowarSymbol))
                {
                    zw[j].Kod = poz.TowarSymbol.ToString();
                }
                if (SprawdzCzyNieJestNull(poz.TowarNazwa))
                {
                    zw[j].Nazwa = poz.TowarNazwa.ToString();
                }
                zw[j].Ilosc = (decimal)poz.IloscJm;
                if (SprawdzCzyNieJestNull(poz.Opis))
                {
                    zw[j].Opis = poz.Opis.ToString();
                }
                if (SprawdzCzyNieJestNull(poz.Jm))
                {
                    zw[j].Jm = poz.Jm.ToString();
                }
                zw[j].Cena = pobierzCeneDlaPozycji(poz, typAlrizo);
                zw[j].WartoscPozycji = pobierzWartoscDlaPozycji(poz, typAlrizo);
                zw[j].Koszt = pobierzWartoscDlaPozycji(poz, typAlrizo);

                if (poz.KodDostawy != null)
                {
                    zw[j].NumerPartii = poz.KodDostawy.ToString();
                }

                // Only the first outflow record is used. Its code fills NumerPartii only when the
                // position itself had no delivery code.
                var dostawy = this.WyliczRozchodyDostawDlaPozycjiDokumentu(zw[j].IdPozycji);

                if (dostawy != null && dostawy.Count > 0)
                {
                    zw[j].IdDostawy = dostawy[0].IdDostawy;
                    var kodDostawy = dostawy[0].KodDostawy;
                    if (string.IsNullOrEmpty(zw[j].NumerPartii) && !string.IsNullOrEmpty(kodDostawy))
                    {
                        zw[j].NumerPartii = kodDostawy;
                    }
                }
                else
                {
                    // With no outflow records, the incoming delivery id is tried; if there is
                    // none, IdDostawy keeps its default.
                    var idDostawyDlaPrzychodu = this.PobierzIdDostawyDlaPozycjiPrzychodu(zw[j].IdPozycji);
                    if (idDostawyDlaPrzychodu.HasValue)
                    {
                        zw[j].IdDostawy = idDostawyDlaPrzychodu.Value;
                    }
                }
                
                j++;
            }
            // The document is closed before the result is handed back.
            dk.Zamknij();
            argZaw = zw;

            sgt.MagazynId = mi;

            return true;
        }
    }
}
