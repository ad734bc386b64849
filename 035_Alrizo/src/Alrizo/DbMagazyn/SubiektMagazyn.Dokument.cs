/*
 * Reads one stock document through the sgt object and maps it into an Alrizo Dokument with its
 * header fields, custom fields and line items. PobierzDokument first resolves the document's
 * warehouse and switches sgt.MagazynId to it for the load. A finally block restores the previous
 * value. The document is looked up by id when idDokumentu is positive, otherwise by its trimmed
 * number. Line prices and values come from helpers keyed by the document's type mapped to
 * TypDokumentu.
 */
using Alrizo.Tools;
using Alrizo.Types;
using Alrizo.Types.Modele.Dokumenty;
using System;
using System.Runtime.CompilerServices;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn
    {
        public Dokument PobierzDokument(int idDokumentu, string numerDokumentu)
        {
            Dokument result = new Dokument();

            int magazyn = GetDokMagId(idDokumentu, numerDokumentu);
            // A warehouse id below 1 means the document was not resolved. The method returns here
            // before sgt.MagazynId is changed, so nothing needs restoring.
            if (magazyn < 1)
                return null;

            // Saved so the finally block can return sgt to its prior warehouse even if loading or
            // mapping throws.
            int WcześniejszyMagazyn = (int)sgt.MagazynId;
            sgt.MagazynId = magazyn;

            try
            {
                InsERT.SuDokument dokument;

                if (idDokumentu > 0)
                {
                    // When the id is not found in the resolved warehouse, the previous warehouse
                    // is restored first, so Wczytaj runs in that context instead.
                    if (!sgt.Dokumenty.Istnieje(idDokumentu))
                        sgt.MagazynId = WcześniejszyMagazyn;

                    dokument = (InsERT.SuDokument)sgt.Dokumenty.Wczytaj(idDokumentu);
                }
                else
                {
                    if (!sgt.Dokumenty.Istnieje(numerDokumentu))
                        sgt.MagazynId = WcześniejszyMagazyn;

                    dokument = (InsERT.SuDokument)sgt.Dokumenty.Wczytaj(numerDokumentu.Trim());
                }

                if (dokument != null)
                {
                    TypDokumentu? typ = pobierzTypDokumentuWAlrizo(dokument.Typ);

                    result.Numer = dokument.NumerPelny.ToString();
                    result.Id = dokument.Identyfikator;
                    result.DataWystawienia = dokument.DataWystawienia;
                    result.Uwagi = dokument.Uwagi.ToString();
                    result.Podtytul = dokument.Podtytul.ToString();
                    result.MagazynId = dokument.MagazynNadawczyId;
                    result.Waluta = dokument.WalutaSymbol.ToString();

                    object kategoria = dokument.KategoriaId;
                    if (SprawdzCzyNieJestNull(kategoria))
                        result.KategoriaDokumentu = GetKategoria((int)kategoria);

                    GetKhRow(result.Id, out var nazwa, out var symbolContractora);
                    result.SymbolKontrahenta = symbolContractora;

                    result.Koszt = pobierzWartoscDokumentu(dokument);

                    // Each custom field defined for the document's object type becomes a Cecha. A
                    // value that SprawdzCzyNieJestNull rejects is stored as an empty string.
                    foreach (string key in PobierzPolaWlasneDlaTypuObiektu(dokument.ObiektId).Keys)
                    {
                        object value = dokument[key];
                        if (!SprawdzCzyNieJestNull(value))
                            value = null;

                        result.Cechy.Add(new Cecha { Nazwa = key, Wartosc = value != null ? value.ToString() : string.Empty});
                    }

                    // Line items are indexed from 1 to Liczba inclusive.
                    for (int i = 1; i <= dokument.Pozycje.Liczba; i++)
                    {
                        InsERT.SuPozycja InsPozycja = (InsERT.SuPozycja)dokument.Pozycje[i];
                        // Items lacking an id, product id or quantity are skipped, because those
                        // values are cast directly below.
                        if (!SprawdzCzyNieJestNull(InsPozycja.Id) || !SprawdzCzyNieJestNull(InsPozycja.TowarId) || !SprawdzCzyNieJestNull(InsPozycja.IloscJm))
                            continue;

                        PozycjaDokumentu ppp = new PozycjaDokumentu();

                        ppp.IdPozycji = (int)InsPozycja.Id;
                        ppp.IdTowaru = (int)InsPozycja.TowarId;
                        ppp.Ilosc = (decimal)InsPozycja.IloscJm;
                        ppp.KodTowaru = InsPozycja.TowarSymbol.ToString();
                        ppp.Cena = pobierzCeneDlaPozycji(InsPozycja, typ);
                        ppp.WartoscPozycji = pobierzWartoscDlaPozycji(InsPozycja, typ);
                        ppp.Koszt = pobierzWartoscDlaPozycji(InsPozycja, typ);

                        if (InsPozycja.KodDostawy != null)
                        {
                            ppp.NumerPartii = InsPozycja.KodDostawy.ToString();
                        }

                        result.PozycjeDokumentow.Add(ppp);
                    }
                    // Closing happens only when a document was loaded. The warehouse reset still
                    // runs in finally.
                    dokument.Zamknij();
                }
            }
            finally
            {
                sgt.MagazynId = WcześniejszyMagazyn;
            }

            return result;
        }
    }
}
