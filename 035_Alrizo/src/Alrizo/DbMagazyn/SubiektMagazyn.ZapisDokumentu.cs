/*
 * Builds a new warehouse or trade document through the InsERT objects. Before that, it lowers or
 * removes the matching lines on linked reservation documents by the quantities being issued.
 * PutDok checks the warehouse, the type code and the contractor, settles the reservations, fills
 * the header, adds one line per input entry with a positive quantity, then saves the document (FS
 * and RW may first be shown for editing, and an epilog may run). It then writes back the number,
 * id, value and per-line prices. The shared sgt object holds the current warehouse id: PutDok sets
 * it, and the field setters switch it and put it back. The category helpers fill
 * DsMagazyn.Kategorie the first time it is found empty.
 */
using InsERT;
using Alrizo.Tools;
using Alrizo.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {
        /// <summary>
        /// Every output starts empty or zero, so a document that ends with no lines leaves them
        /// that way. The entries in argZawDok are changed in place: after saving, their Cena values
        /// are overwritten with the prices of the saved lines. argOpis must not be null, because it
        /// is padded and cut later.
        /// </summary>
        public void PutDok(string argTypDok, string argKateg, List<int> dokumentyRezerwacjiId, int argMag, ref ZawDok[] argZawDok, string argOpis, out int argDokId,
            out string argDokNr, out decimal argWart, out decimal argKoszt, string argKodOdb, int argMag2, bool argWszystko, IEpilogDokumentu argEpilog,
            bool argPodwojnyZapRw, bool czyWyswietlacDokumenty, DateTime? dataRealizacji, int? idPracownikaOdbiorcy = null, int? idUzytkownikaWystawiajacego = null, string numerOryginalny = null)
        {
            // A zero warehouse id is rejected before sgt or any document is touched.
            if (argMag == 0)
                throw new Exception("Błędne id magazynu - nie może być 0");

            argDokNr = "";
            argDokId = 0;
            argWart = 0.00m;
            argKoszt = 0m;
            // An empty or unknown category name gives 0, and then KategoriaId is left unset on the
            // new document.
            int argKat = GetKategId(argKateg);
            logger.Trace(string.Format("Wystawianie dokumentu - magazyn : {0}|| typ : {1}|| data : {2}", argMag, argTypDok, DataDokumentow));
            //ustalenie w którym magazynie będziemy operować 
            sgt.MagazynId = argMag;
            SubiektDokumentEnum glowny;
            bool czyMaTerminPlatnosci = false, czyMaPlatnosciGotowka = false;
            // Maps the type code to the document kind and picks which payment amounts are zeroed
            // later. FZ, FS, WZ, ZD and PZ set czyMaTerminPlatnosci and ZK sets
            // czyMaPlatnosciGotowka. MM, RW and PW need no contractor. Any other code throws
            // before a document is opened.
            switch (argTypDok)
            {
                case "MM":
                    glowny = SubiektDokumentEnum.gtaSubiektDokumentMM;
                    break;
                case "RW":
                    glowny = SubiektDokumentEnum.gtaSubiektDokumentRW;
                    break;
                case "PW":
                    glowny = SubiektDokumentEnum.gtaSubiektDokumentPW;
                    break;
                case "FZ":
                    glowny = SubiektDokumentEnum.gtaSubiektDokumentFZ;
                    czyMaTerminPlatnosci = true;
                    break;
                case "FS":
                    glowny = SubiektDokumentEnum.gtaSubiektDokumentFS;
                    czyMaTerminPlatnosci = true;
                    break;
                case "WZ":
                    glowny = SubiektDokumentEnum.gtaSubiektDokumentWZ;
                    czyMaTerminPlatnosci = true;
                    break;
                case "ZD":
                    glowny = SubiektDokumentEnum.gtaSubiektDokumentZD;
                    czyMaTerminPlatnosci = true;

                    break;
                case "ZK":
                    glowny = SubiektDokumentEnum.gtaSubiektDokumentZK;
                    czyMaPlatnosciGotowka = true;
                    break;
                case "PZ":
                    glowny = SubiektDokumentEnum.gtaSubiektDokumentPZ;
                    czyMaTerminPlatnosci = true;
                    break;
                default:
                    throw new ArgumentException("Błędny typ dokumentu");
            }
            // The contractor is checked before the reservations are changed, so an unknown code
            // leaves them as they were.
            if ((czyMaTerminPlatnosci || czyMaPlatnosciGotowka) && !sgt.Kontrahenci.Istnieje(argKodOdb))
                throw new ArgumentException("Nieznany kod kontrahenta");
            SuDokument sgtDokument;
            #region Dokumenty rezerwacji

            // dokumentyRezerwacjiId must be a non-null list. If it is empty, this whole block is
            // skipped.
            if (dokumentyRezerwacjiId.Any())
            {
                // Totals requested quantity per product across all input lines and spreads it over
                // the reservation lines in order, so each line is reduced only by what is still
                // left, e.g. lines of 3 and 2 against a reservation of 4 remove it, against 7 leave 2.
                Dictionary<int, decimal> tempZawDokDekret = argZawDok.GroupBy(zd => zd.TowId).ToDictionary(g => g.Key, g => g.Sum(zd => zd.Ilosc));
                foreach (int idZam in dokumentyRezerwacjiId)
                {
                    // Ids that do not exist are skipped without an error.
                    if (sgt.Dokumenty.Istnieje(idZam))
                    {
                        SuDokument sgtDok = (SuDokument)sgt.Dokumenty.Wczytaj(idZam);

                        if (sgtDok != null)
                        {
                            // For these object kinds, the cash payment and advance amounts are set
                            // to 0 after the recalculation below.
                            bool czyBezPlatnosciGotowka = sgtDok.ObiektId == (int)SgObiektId.sgoPodmiot ||
                                                        sgtDok.ObiektId == (int)SgObiektId.sgoDokumentZakupu ||
                                                        sgtDok.ObiektId == (int)SgObiektId.sgoDokumentSprzedazy;
                            // Automatic recalculation is off while quantities change. It is done
                            // once with Przelicz after the deletions and then switched back on.
                            sgtDok.AutoPrzeliczanie = false;

                            // Lines to remove are collected and deleted after the loop. Deleting
                            // inside the 1-based indexed loop would shift the positions and skip
                            // lines.
                            var listaPozycjiDoUsuniecia = new List<SuPozycja>();
                            for (int i = 1; i <= sgtDok.Pozycje.Liczba; i++)
                            {
                                SuPozycja sgtPoz = (SuPozycja)sgtDok.Pozycje[i];
                                var towarId = (int)sgtPoz.TowarId;
                                if (tempZawDokDekret.ContainsKey(towarId))
                                {
                                    decimal sumaTowarow = tempZawDokDekret[towarId];
                                    // Worked case: 5 units remain and a line holds 3, so the line
                                    // is zeroed and queued for deletion, leaving 2. A later line
                                    // of 4 drops to 2 and the remainder becomes 0. Once the
                                    // remainder is 0, later lines of that product keep their
                                    // quantity, because 0 is not enough to cover any positive
                                    // amount.
                                    if (sumaTowarow >= (decimal)sgtPoz.IloscJm)
                                    {
                                        tempZawDokDekret[towarId] = sumaTowarow - (decimal)sgtPoz.IloscJm;
                                        sgtPoz.IloscJm = 0;
                                        listaPozycjiDoUsuniecia.Add(sgtPoz);
                                    }
                                    else
                                    {
                                        sgtPoz.IloscJm = (decimal)sgtPoz.IloscJm - sumaTowarow;
                                        tempZawDokDekret[towarId] = 0;
                                    }
                                }

                            }
                            listaPozycjiDoUsuniecia.ForEach(poz => { poz.Usun(); });
                            sgtDok.Przelicz();
                            sgtDok.AutoPrzeliczanie = true;
                            if (czyBezPlatnosciGotowka)
                            {
                                sgtDok.PlatnoscGotowkaKwota = 0;
                                sgtDok.ZaliczkaKwota = 0;
                            }
                            // A reservation that still has lines is saved and closed. One left
                            // with no lines is saved and then deleted.
                            if (sgtDok.Pozycje.Liczba > 0)
                            {
                                sgtDok.Zapisz();
                                sgtDok.Zamknij();
                            }
                            else
                            {
                                sgtDok.Zapisz();
                                sgtDok.Usun(false);
                            }
                        }
                    }
                }
            }
            #endregion
            czekaj();
            // The reservation changes are already saved at this point, separately from the
            // document being created here.
            sgtDokument = (SuDokument)sgt.Dokumenty.Dodaj(glowny);
            sgtDokument.AutoPrzeliczanie = false;

            // When an issuer is given, the same employee is also recorded in Odebral, unless
            // idPracownikaOdbiorcy is given. In that case the next statement overrides it.
            if (idUzytkownikaWystawiajacego != null)
            {
                sgtDokument.Wystawil = GetPrac((int)idUzytkownikaWystawiajacego, PolePracownikaEnum.GT_Integracja_NazwaUzytkownika);
                if (idPracownikaOdbiorcy == null)
                    sgtDokument.Odebral = GetPrac((int)idUzytkownikaWystawiajacego, PolePracownikaEnum.GT_Integracja_NazwaUzytkownika);
            }

            if (idPracownikaOdbiorcy != null)
                sgtDokument.Odebral = GetPrac((int)idPracownikaOdbiorcy, PolePracownikaEnum.GT_Integracja_NazwaUzytkownika);

            // Only MM gets a sending and a receiving warehouse. argMag2 is not used for any other
            // type.
            if (argTypDok == "MM")
            {
                sgtDokument.MagazynNadawczyId = argMag;
                sgtDokument.MagazynOdbiorczyId = argMag2;
            }

            // For these kinds a contractor code must exist; it was checked before any change was
            // made.
            if (glowny == SubiektDokumentEnum.gtaSubiektDokumentWZ || glowny == SubiektDokumentEnum.gtaSubiektDokumentFS ||
                glowny == SubiektDokumentEnum.gtaSubiektDokumentPZ || glowny == SubiektDokumentEnum.gtaSubiektDokumentFZ)
            {
                Kontrahent kontrahent;
                if (sgt.Kontrahenci.Istnieje(argKodOdb))
                    kontrahent = (Kontrahent)sgt.Kontrahenci.Wczytaj(argKodOdb);
                else
                    kontrahent = null;

                // For these kinds the recipient and the contractor are set to the same identifier.
                // ZD and ZK below set only the contractor.
                sgtDokument.OdbiorcaId = kontrahent.Identyfikator;
                sgtDokument.KontrahentId = kontrahent.Identyfikator;
            }
            if (glowny == SubiektDokumentEnum.gtaSubiektDokumentZD || glowny == SubiektDokumentEnum.gtaSubiektDokumentZK)
            {
                Kontrahent odbiorca;
                if (sgt.Kontrahenci.Istnieje(argKodOdb))
                    odbiorca = (Kontrahent)sgt.Kontrahenci.Wczytaj(argKodOdb);
                else
                    odbiorca = null;
                sgtDokument.KontrahentId = odbiorca.Identyfikator;
            }

            if (!string.IsNullOrEmpty(numerOryginalny))
                sgtDokument.NumerOryginalny = numerOryginalny;
            // DataWystawienia is written only when DataDokumentow differs from the current time.
            // Otherwise the date stays as the new document has it.
            if (DataDokumentow != DateTime.Now)
                sgtDokument.DataWystawienia = DataDokumentow;

            if (dataRealizacji != null)
                sgtDokument.TerminRealizacji = dataRealizacji.Value;

            // Keeps at most the first 500 characters, then trims whitespace. A 700-character text
            // is padded to 701, cut to 500 and trimmed. A 10-character text is padded to 501, cut
            // to 500 and trimmed back to its own characters.
            sgtDokument.Uwagi = argOpis.PadRight(501).Remove(500).Trim();
            //kategoria dokumentu
            if (argKat > 0)
                sgtDokument.KategoriaId = argKat;

            //dodawanie pozycji
            for (int i = 0; i < argZawDok.Length; i++)
            {
                // Entries with a quantity of zero or less add no line, so the document can end up
                // with none.
                czekaj();
                decimal sumaIlosc = argZawDok[i].Ilosc;
                if (sumaIlosc > 0)
                {
                    logger.Trace(string.Format("Dodawanie pozycji {0}-{1}", argZawDok[i].TowId, argZawDok[i].Kod));
                    logger.Trace(string.Format("Zawartość pozycji : {0}", argZawDok[i].ToString()));
                    SuPozycja sgtPoz = (SuPozycja)sgtDokument.Pozycje.Dodaj(argZawDok[i].TowId);

                    // A line that Dodaj does not return is skipped, and its entry is left out.
                    if (sgtPoz != null)
                    {
                        sgtPoz.Jm = argZawDok[i].Jm;
                        sgtPoz.Opis = argZawDok[i].Opis;
                        if (argZawDok[i].TerminPrzydatnosci != null)
                            sgtPoz.Termin = argZawDok[i].TerminPrzydatnosci;

                        // Batch numbers are written only for PW, PZ and FZ. For every other type
                        // they are ignored.
                        if (!string.IsNullOrEmpty(argZawDok[i].NumerPartii))
                        {
                            if (argTypDok == "PW" || argTypDok == "PZ" || argTypDok == "FZ")
                                sgtPoz.KodDostawy = argZawDok[i].NumerPartii;
                        }
                        // With IdDostawy 0, the quantity is set directly and a price is chosen
                        // here. Otherwise the line is allocated from that delivery through
                        // Dysponuj and priced at the warehouse price.
                        if (argZawDok[i].IdDostawy == 0)
                        {
                            sgtPoz.IloscJm = sumaIlosc;

                            // A positive price, or any PW, uses the given price. A service on PW
                            // adds the warehouse price to it: Cena 10 and CenaMagazynowa 4 give
                            // 14. Otherwise a service takes the given price and goods take the
                            // warehouse price.
                            if (argZawDok[i].Cena > 0 || argTypDok == "PW")
                            {
                                sgtPoz.CenaNettoPrzedRabatem = argZawDok[i].Cena;
                                if ((TowarRodzajEnum)sgtPoz.TowarRodzaj == TowarRodzajEnum.gtaTowarRodzajUsluga)
                                {
                                    if (argTypDok == "PW")
                                        sgtPoz.CenaNettoPrzedRabatem = argZawDok[i].Cena + (decimal)sgtPoz.CenaMagazynowa;
                                }

                            }
                            else
                            {
                                if ((TowarRodzajEnum)sgtPoz.TowarRodzaj == TowarRodzajEnum.gtaTowarRodzajUsluga)
                                    sgtPoz.CenaNettoPrzedRabatem = argZawDok[i].Cena;
                                else
                                    sgtPoz.CenaNettoPrzedRabatem = sgtPoz.CenaMagazynowa;
                            }
                        }
                        else
                        {
                            sgtPoz.Dysponuj(argZawDok[i].IdDostawy, sumaIlosc);
                            sgtPoz.CenaNettoPrzedRabatem = sgtPoz.CenaMagazynowa;
                        }
                    }
                }
            }
            // Only a document that has lines is recalculated and saved. With none, it is closed
            // unsaved and the outputs stay empty.
            if (sgtDokument.Pozycje.Liczba > 0)
            {
                sgtDokument.Przelicz();

                // Both flags zero the same two amounts. For MM, RW and PW the amounts stay as
                // Przelicz computed them.
                if (czyMaTerminPlatnosci)
                {
                    sgtDokument.ZaliczkaKwota = 0;
                    sgtDokument.PlatnoscGotowkaKwota = 0;
                }
                if (czyMaPlatnosciGotowka)
                {
                    sgtDokument.ZaliczkaKwota = 0;
                    sgtDokument.PlatnoscGotowkaKwota = 0;
                }
                sgtDokument.AutoPrzeliczanie = true;
                // Only FS and RW are shown, and only when czyWyswietlacDokumenty is set. The
                // returned object replaces sgtDokument, because the shown one may have been
                // closed.
                if (glowny == SubiektDokumentEnum.gtaSubiektDokumentFS && czyWyswietlacDokumenty)
                {
                    sgtDokument = wyswietlDokumentDoEdycji(sgtDokument);
                }
                else if (glowny == SubiektDokumentEnum.gtaSubiektDokumentRW && czyWyswietlacDokumenty)
                {
                    sgtDokument = wyswietlDokumentDoEdycji(sgtDokument);
                }

                // The epilog works on the unsaved document. The object is then taken again through
                // odswiezDokument before saving.
                if (argEpilog != null)
                {
                    argEpilog.WykonajEpilog(typeof(SuDokument), sgtDokument);
                    sgtDokument = odswiezDokument(sgtDokument);
                    sgtDokument.Zapisz();
                }
                else if (argEpilog == null)
                {
                    sgtDokument.Zapisz();
                }
                TypDokumentu? alrizoTypDokumentu = pobierzTypDokumentuWAlrizoNaPodstawieEnum(glowny);
                // A DBNull identifier means the document was not stored, so the outputs stay
                // empty.
                if (!(sgtDokument.Identyfikator is DBNull))
                {
                    // Every input entry whose TowId matches a saved line gets that line's price.
                    // When one product has several lines, the last matching line sets the price.
                    for (int i = 1; i <= sgtDokument.Pozycje.Liczba; i++)
                    {
                        var pozycja = (SuPozycja)sgtDokument.Pozycje[i];
                        for (int j = 0; j < argZawDok.Length; j++)
                        {
                            if (argZawDok[j].TowId == (int)pozycja.TowarId)
                            {
                                argZawDok[j].Cena = pobierzCeneDlaPozycji(pozycja, alrizoTypDokumentu);
                            }
                        }

                    }
                    argDokNr = sgtDokument.NumerPelny.ToString();
                    argDokId = (int)sgtDokument.Identyfikator;
                    argWart = pobierzWartoscDokumentu(sgtDokument);
                    // The cost output is filled from the same call as the value.
                    argKoszt = pobierzWartoscDokumentu(sgtDokument);
                }
            }
            else
            {
                // argKoszt is not set here and keeps the 0 it was given at the start.
                argDokNr = "";
                argDokId = 0;
                argWart = 0m;
            }
            // The document is closed in both branches, and the reference is dropped.
            czekaj();
            sgtDokument.Zamknij();
            sgtDokument = null;
            czekaj();
        }
        /// <summary>
        /// Shows the document to the user, then returns it reloaded through odswiezDokument. The
        /// caller must use the returned object.
        /// </summary>
        private SuDokument wyswietlDokumentDoEdycji(SuDokument dok)
        {
            dok.Wyswietl(false);
            return odswiezDokument(dok);
        }
        /// <summary>
        /// A document with an identifier is closed and read again by that id, and the new object is
        /// returned. Without one, the same object comes back unchanged. Callers must switch to the
        /// returned reference.
        /// </summary>
        private SuDokument odswiezDokument(SuDokument dok)
        {

            if (!(dok.Identyfikator is DBNull))
            {
                int identyfikator = (int)dok.Identyfikator;
                dok.Zamknij();
                dok = (SuDokument)sgt.Dokumenty.Wczytaj(identyfikator);
            }
            return dok;
        }

        /// <summary>
        /// An empty name gives 0. The name is trimmed and single quotes are doubled for the
        /// DataTable.Select filter, so A'B becomes 'A''B'. An unknown name gives 0, and with
        /// duplicates the first row's ID is used.
        /// </summary>
        public int GetKategId(string argKateg)
        {
            if (string.IsNullOrEmpty(argKateg))
                return 0;

            {
                if (DsMagazyn.Kategorie.Rows.Count == 0)
                    FillKategorie();

                DataRow[] wKateg = DsMagazyn.Kategorie.Select("Nazwa='" + argKateg.Trim().Replace("'", "''") + "'");
                if (wKateg.Length == 0)
                    return 0;

                return (Int32)wKateg[0]["ID"];
            }
        }
        /// <summary>
        /// An id with no matching row gives an empty string.
        /// </summary>
        public string GetKategoria(int idKategorii)
        {
            string nazwa = string.Empty;

            {
                if (DsMagazyn.Kategorie.Rows.Count == 0)
                    FillKategorie();

                var kategoria = DsMagazyn.Kategorie.FindByID(idKategorii);
                if (kategoria != null)
                {
                    nazwa = kategoria.Nazwa;
                }
            }
            return nazwa;
        }
        /// <summary>
        /// A non-positive id is looked up by document number. The warehouse is switched only when
        /// GetDokMagId returns a positive id, and sgt.MagazynId is put back afterwards. If no
        /// document is found, nothing is changed.
        /// </summary>
        public void UstawKategorieDokumentu(int idDokumentu, int idKategorii, string numerDokumentu)
        {

            {
                if (idDokumentu <= 0)
                    idDokumentu = GetDokId(numerDokumentu);

                int nMag = GetDokMagId(idDokumentu, numerDokumentu);
                if (nMag > 0)
                {
                    int akMag = (int)sgt.MagazynId;
                    sgt.MagazynId = nMag;
                    if (idDokumentu > 0 && sgt.Dokumenty.Istnieje(idDokumentu))
                    {
                        SuDokument dok = (SuDokument)sgt.Dokumenty.Wczytaj(idDokumentu);
                        dok.KategoriaId = idKategorii;
                        dok.Zapisz();
                        dok.Zamknij();
                    }
                    sgt.MagazynId = akMag;
                }
            }
        }


        /// <summary>
        /// Unlike the category setter, this one switches the warehouse whatever GetDokMagId
        /// returns. The value is set by reflection, so nazwaPola must name a settable property of
        /// the loaded document object, and wartoscPola must fit its type.
        /// </summary>
        public void UstawWartoscPolaDokumentu(int idDokumentu, string nazwaPola, string numerDokumentu, object wartoscPola)
        {

            {
                if (idDokumentu <= 0)
                    idDokumentu = GetDokId(numerDokumentu);

                int nMag = GetDokMagId(idDokumentu, numerDokumentu);
                int akMag = (int)sgt.MagazynId;
                sgt.MagazynId = nMag;
                if (idDokumentu > 0 && sgt.Dokumenty.Istnieje(idDokumentu))
                {
                    SuDokument dok = (SuDokument)sgt.Dokumenty.Wczytaj(idDokumentu);
                    dok.GetType().InvokeMember(nazwaPola, System.Reflection.BindingFlags.SetProperty, null, dok, new object[] { wartoscPola });
                    dok.Zapisz();
                    dok.Zamknij();
                }
                sgt.MagazynId = akMag;
            }
        }
    }
}
