/*
 * Reads contractors, goods and employees, and builds warehouse and trade documents through the
 * Sfera object model. PutDok maps a type symbol to a document type and looks up the warehouses and
 * category. It then shrinks or deletes a parent reservation by the ordered lines and creates an
 * empty document through UtworzDokument. Next it adds the positions, splitting them by batch where
 * asked, and runs an optional epilog before saving. After saving it writes each position's price
 * and value back into the caller's ZawDok array and returns the document number, id, value and
 * cost. The employee lookup fills the DsMagazyn.Pracownicy table on first use and reads from it
 * afterwards.
 */
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.Dokumenty.Logistyka;
using TypDokumentu = Alrizo.Types.TypDokumentu;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using Magazyn = InsERT.Moria.ModelDanych.Magazyn;
using InsERT.Moria.ModelOrganizacyjny;
using InsERT.Moria.Sfera;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Alrizo.DbMagazyn
{
    public partial class NexoMagazyn : IMagazyn, IDisposable
    {
        #region SŁOWNIKI
        /// <summary>
        /// Pobiera wszystkie dane o kontrahencie
        /// </summary>
        /// <param name="argKhId">Id kontrahenta</param>
        /// <param name="argSymbol">Skrót nazwy kontrahenta</param>
        /// <param name="argNazwa">Nazwa firmy (peł. nazwa)</param>
        /// <returns>True=Kontrahent istnieje</returns>
        public bool GetKhRow(int argKhId, out string argSymbol, out string argNazwa)
        {
            czekaj();
            long khID = long.Parse(argKhId.ToString());
            // Searches all firms for the given Id. When there is no match, both out values are set
            // to null and the method returns false.
            var kh = Sfera.PodajObiektTypu<IPodmioty>().Dane.WszystkieFirmy().Where(p => p.Id == argKhId).FirstOrDefault();
            if (kh != null)
            {
                argSymbol = kh.NazwaSkrocona.ToString();
                // The full name starts as the short name and is only replaced when a company or
                // person record is attached. A company name wins over a person's "first last"
                // form.
                argNazwa = kh.NazwaSkrocona.ToString();
                if (kh.Firma != null)
                {
                    argNazwa = kh.Firma.Nazwa;
                }
                else if(kh.Osoba != null)
                {
                    argNazwa = string.Format("{0} {1}", kh.Osoba.Imie, kh.Osoba.Nazwisko);
                }
                return true;
            }
            else
            {
                argSymbol = null;
                argNazwa = null;
                return false;
            }
        }

        /// <summary>
        /// Poaje Id kontrahenta o danym kodzie
        /// </summary>
        /// <param name="argKod">Kod</param>
        /// <returns>Id kontrahenta</returns>
        public int GetKhByKod(string argKod)
        {
            czekaj();
            int Id = 0;

            // The first firm whose short name equals the code is taken; comparison is exact. If no
            // firm matches, the method returns 0 rather than throwing.
            var kh = Sfera.PodajObiektTypu<IPodmioty>().Dane.WszystkieFirmy().Where(p => p.NazwaSkrocona == argKod).FirstOrDefault();
            if (kh != null)
            {
                Id = kh.Id;
            }

            return Id;
        }

        public int GetTowByKod(string argKod)
        {
            int Id = 0;

            // Delegates the symbol search to ZnajdzTowarPoSymbolu and maps a missing item to 0.
            var taws = ZnajdzTowarPoSymbolu(argKod);
            if (taws != null)
            {
                Id = taws.Id;
            }

            return Id;
        }

        public string GetPrac(int argPracId, PolePracownikaEnum argPole)
        {
            string res = "";
            // The employee table is filled lazily, only while it is empty, so later calls read the
            // cached rows.
            if (DsMagazyn.Pracownicy.Rows.Count == 0)
                FillPracownicy();
            var r = DsMagazyn.Pracownicy.Cast<DatasetMagazyn.PracownicyRow>().Where(p => p.ID == argPracId).FirstOrDefault();
            if (r != null)
            {
                // Returns an empty string when the employee is not found or when the requested
                // field has no case here.
                switch (argPole)
                {
                    case PolePracownikaEnum.imie:
                        res = r.Imie;
                        break;
                    case PolePracownikaEnum.imieNazwisko:
                        res = r.ImieNazwisko;
                        break;
                    case PolePracownikaEnum.kod:
                        res = r.Kod;
                        break;
                    case PolePracownikaEnum.nazwisko:
                        res = r.Nazwisko;
                        break;
                    case PolePracownikaEnum.nazwiskoImie:
                        res = r.NazwiskoImie;
                        break;
                }
            }
            return res;
        }
        #endregion SŁOWNIKI

        /// <summary>
        /// Metoda wystawia dokument magazynowy.
        /// </summary>
        /// <param name="argTypDok">Symbol typu dokumentu (PW,RW,WZ...)</param>
        /// <param name="argKateg">Kategoria dokumentu, null lub pusta - bez kategorii</param>
        /// <param name="argParentDokId">Identyfikator dokumentu nadrzędnego</param>
        /// <param name="argParentDokNr">Sygnatura dokumentu nadrzędnego</param>
        /// <param name="argMag">Magazyn</param>
        /// <param name="argZawDok">Zawartość dokumentu</param>
        /// <param name="argOpis">Opis - pole uwagi w dokumencie</param>
        /// <param name="argDokId">Id utworzonego dokumentu</param>
        /// <param name="argDokNr">Nr utworzonego dokumentu</param>
        /// <param name="argWart">Wystandaryzowana wartość sprzedaży dokumentu</param>
        /// <param name="argKoszt">Koszt dokumentu - wg średniej ważonej</param>
        /// <param name="argKodOdb">Id odbiorcy, null jesli nieprzypisany</param>
        /// <param name="argMag2">Drugi magazyn (RM, MM)</param>
        /// <param name="argWszystko">Wszystkie pozycje, jeżeli nie, to tylko te co w oryginale</param>
        /// <param name="argEpilog">Klasa implementująca interfejs epilogu dokumentu</param>
        /// <param name="argPodojnyZapRw">Czy zapisywać RW pojedynczo?</param>
        /// <param name="czyWyswietlacDokumenty">Czy po wygenerowaniu wyświetlić Dokument</param>
        /// <param name="dataRealizacji">Data realizacji dokumentu (opcjonalnie)</param>
        /// <param name="idPracownikaOdbiorcy">Pracownik odbierający dokument (opcjonalnie)</param>
        /// <param name="idUzytkownikaWystawiajacego">Wystawiający dokument (opcjonalnie)</param>
        public void PutDok(string argTypDok, string argKateg, ref int argParentDokId, ref string argParentDokNr, int argMag, ref ZawDok[] argZawDok,
            string argOpis, out int argDokId, out string argDokNr, out decimal argWart, out decimal argKoszt, string argKodOdb, int argMag2, bool argWszystko,
            IEpilogDokumentu argEpilog, bool argPodojnyZapRw, bool czyWyswietlacDokumenty, DateTime? dataRealizacji, 
            int? idPracownikaOdbiorcy = null, int? idUzytkownikaWystawiajacego = null, string numerOryginalny = null)
        {
            _logger.Trace(string.Format("Wystawianie dokumentu {0}", argTypDok));

            argDokNr = "";
            argDokId = 0;
            argWart = 0.00M;
            argKoszt = 0.00M;

            TypDokumentu TypDokumentu;
            // The match is exact and case-sensitive, so "mm" is rejected. Any symbol outside these
            // nine throws before anything is read or changed.
            switch (argTypDok)
            {
                case "MM":
                    TypDokumentu = TypDokumentu.MM;
                    break;
                case "RW":
                    TypDokumentu = TypDokumentu.RW;
                    break;
                case "PW":
                    TypDokumentu = TypDokumentu.PW;
                    break;
                case "WZ":
                    TypDokumentu = TypDokumentu.WZ;
                    break;
                case "ZD":
                    TypDokumentu = TypDokumentu.ZD;
                    break;
                case "ZK":
                    TypDokumentu = TypDokumentu.ZK;
                    break;
                case "PZ":
                    TypDokumentu = TypDokumentu.PZ;
                    break;
                case "FS":
                    TypDokumentu = TypDokumentu.FS;
                    break;
                case "FZ":
                    TypDokumentu = TypDokumentu.FZ;
                    break;
                default:
                    throw new ArgumentException("Błędny typ dokumentu");
            }

            // MAGAZYN
            var magazyn = Sfera.PodajObiektTypu<IMagazyny>().Dane.Wszystkie().Where(m => m.Id == argMag).FirstOrDefault();
            // The target warehouse is looked up only for a positive argMag2. A source warehouse id
            // that is not found leaves magazyn null, and that null is passed on to UtworzDokument.
            Magazyn magazynDocelowy = null;
            if (argMag2 > 0)
            {
                magazynDocelowy = Sfera.PodajObiektTypu<IMagazyny>().Dane.Wszystkie().Where(m => m.Id == argMag2).FirstOrDefault();
            }
            var asortymentyTyp = Sfera.PodajObiektTypu<IAsortymenty>();
            var jednostkiMiaryTyp = Sfera.PodajObiektTypu<IJednostkiMiar>();
            var podmiotyTyp = Sfera.PodajObiektTypu<IPodmioty>();
            var statusyTyp = Sfera.PodajObiektTypu<IStatusyDokumentow>();
            var kategorieTyp = Sfera.PodajObiektTypu<IKategorieDokumentow>();


            // GetKategId resolves the category; the document gets a category only when the result
            // is above 0.
            var kategId = GetKategId(argKateg);


            // jeżeli podano parent dok - sprawdź czy to dok Rezerwacja - jeżeli tak to zamień na parent uzasadnienie
            if (argParentDokNr.Trim().Length > 3 || argParentDokId > 0)
            {
                // Calling Trim means argParentDokNr must not be null. The parent is loaded when
                // the signature is longer than three characters or a positive id is given.
                _logger.Trace("Jest rezerwacja");
                IDokument parentDok = null;
                using (parentDok = WczytajDokument(argParentDokId, argParentDokNr))
                {
                    if (parentDok != null)
                    {
                        _logger.Trace(string.Format("Rezerwacja : {0} {1}", argParentDokId, argParentDokNr));
                        // znajdź pozycje z rezerwacji i usuń z niej

                        List<PozycjaDokumentu> RemoveList = new List<PozycjaDokumentu>();
                        // For each reservation position, only the first ordered line with the same
                        // item id is applied. A line that covers the whole reserved quantity marks
                        // the position for removal; a smaller line reduces it. For example, 10
                        // reserved and 4 ordered leaves 6, while 10 ordered removes the position.
                        foreach (PozycjaDokumentu poz in parentDok.Dokument.Pozycje)
                        {
                            for (int i = 0; i < argZawDok.Length; i++)
                            {
                                czekaj();
                                if (argZawDok[i].TowId == poz.AsortymentAktualnyId)
                                {
                                    if (argZawDok[i].Ilosc >= poz.Ilosc)
                                    {
                                        _logger.Trace(string.Format("Usuwam pozycję rezerwacji {0}", poz.Id));
                                        RemoveList.Add(poz);
                                        break;
                                    }
                                    else
                                    {
                                        _logger.Trace(string.Format("Zmniejszam ilość rezerwacji na pozycji {0}", poz.Id));
                                        poz.Ilosc = poz.Ilosc - argZawDok[i].Ilosc;
                                        break;
                                    }
                                }
                            }
                        }

                        // If some positions survive the marking, only the marked ones are removed,
                        // and the reservation is saved or deleted depending on whether anything is
                        // left. For example, with three positions and two fully covered, one
                        // remains and is saved.
                        if (parentDok.Dokument.Pozycje.Count > RemoveList.Count)
                        {
                            foreach (var poz in RemoveList)
                            {
                                parentDok.Dokument.Pozycje.Remove(poz);
                            }
                            // zapisz zmianę w dokumencie rezerwacji
                            if (parentDok.Dokument.Pozycje.Count > 0)
                            {
                                _logger.Trace("Zapisałem zmiany na rezerwacji");
                                parentDok.Zapisz();
                            }
                            else
                            {
                                _logger.Trace("Usuwam rezerwację");
                                parentDok.Usun();
                            }
                            parentDok.Dispose();
                        }
                        else
                        {
                            // Every position was fully consumed, so the whole reservation is
                            // deleted. The caller's parent reference is also cleared through the
                            // ref parameters; in the other branch it is kept.
                            _logger.Trace("Usuwam rezerwację");
                            parentDok.Usun();
                            parentDok.Dispose();
                            argParentDokNr = "";
                            argParentDokId = 0;
                        }
                    }
                }
            }

            // KONTRAHENT
            var KnID = podmiotyTyp.Dane.Wszystkie().Where(p => p.NazwaSkrocona == argKodOdb).FirstOrDefault();

            // UtworzDokument returns the document with its definition, contractor and warehouse
            // already set.
            var dok = UtworzDokument(TypDokumentu, magazyn, magazynDocelowy, KnID);

            if (!string.IsNullOrEmpty(numerOryginalny))
            {
                dok.Dokument.NumerZewnetrzny = numerOryginalny;
            }

            // Ustawiane wartości początkowe dokumentu: 
            if (DataDokumentow != null && DataDokumentow != DateTime.Now)
            {
                // A preset document date is applied as the entry date only when it is set and
                // differs from the current time.
                if (DataDokumentow != null) dok.Dokument.DataWprowadzenia = DataDokumentow.Value;
            }
            if (dataRealizacji.HasValue)
            {
                dok.Dokument.TerminRealizacji = dataRealizacji.Value;
            }

            // UWAGI
            dok.Dokument.Uwagi = argOpis.PadRight(501).Remove(500).Trim();

            if (kategId > 0)
            {
                dok.Dokument.KategoriaDokumentu = kategorieTyp.Dane.Wszystkie().Where(k => k.Id == kategId).FirstOrDefault();
            }

            // POZYCJE
            // Dodawanie pozycji
            var pozycje = PobierzPozycjeDokumentu(dok, TypDokumentu);
            // Lines with quantity 0 or less are logged and skipped. A missing item or unit stops
            // the whole call with an exception before the document is saved.
            for (int i = 0; i < argZawDok.Length; i++)
            {
                czekaj();
                _logger.Trace(string.Format("Dodawanie pozycji {0}", argZawDok[i]));
                decimal ilosc = argZawDok[i].Ilosc;
                if (ilosc > 0)
                {
                    int idTowaru = argZawDok[i].TowId;
                    string jm = argZawDok[i].Jm;
                    var towar = asortymentyTyp.Dane.Wszystkie().Where(a => a.Id == idTowaru).FirstOrDefault();
                    if (towar == null)
                    {
                        _logger.Trace(string.Format("Brak asortymentu o id {0}", idTowaru));
                        throw new Exception(string.Format("PutDok-DodawaniePozycji - brak towaru o id {0}", idTowaru));
                    }
                    var jednostka = towar.JednostkiMiar.Where(j => j.JednostkaMiary.Symbol == jm).FirstOrDefault();
                    if (jednostka == null)
                    {
                        _logger.Trace(string.Format("Brak jednostki miary {0}", jm));
                        throw new Exception(string.Format("PutDok-DodawaniePozycji - brak jednostki miary {0} dla towaru {1}", jm, towar.Symbol));
                    }
                    // A line tied to a specific delivery is added with quantity 0. The batch split
                    // below then puts the real quantity on that source delivery.
                    PozycjaDokumentu poz = pozycje.Dodaj(towar, argZawDok[i].IdDostawy > 0 ? 0 : ilosc, jednostka);

                    poz.Opis = argZawDok[i].Opis ?? string.Empty;

                    // A positive price is always written, and for PW any price is written,
                    // including zero. For other types with a zero or negative price, only services
                    // get that price set explicitly, while goods keep the price the document
                    // assigned.
                    if (argZawDok[i].Cena > 0 || argTypDok == "PW")
                    {
                        poz.Cena.NettoPrzedRabatem = argZawDok[i].Cena;
                        if (poz.AsortymentAktualny.Rodzaj.CzyUsluga() && argTypDok == "PW")
                        {
                            poz.Cena.NettoPrzedRabatem = argZawDok[i].Cena;
                        }
                    }
                    else
                    {
                        if (poz.AsortymentAktualny.Rodzaj.CzyUsluga())
                        {
                            poz.Cena.NettoPrzedRabatem = argZawDok[i].Cena;
                        }
                    }
                    // używane tylko przy wydaniu z konkretnych partii
                    if (argZawDok[i].IdDostawy > 0)
                    {
                        // For an issue tied to a delivery, the split row whose source batch id
                        // matches gets the line's quantity. The split is always closed, whether or
                        // not it is an issue split.
                        IRozbiciePozycji rozbicie = ((IDokumentZRozbiciem)dok).RozpocznijRozbicie(poz);
                        var ip = rozbicie as IRozbiciePozycjiRozchodowe;
                        if (ip != null)
                        {
                            _logger.Trace(string.Format("Wydanie z dostaw {0} - {1}", argZawDok[i].IdDostawy, poz.IloscWJednostceBazowej));

                            int idDostawy = argZawDok[i].IdDostawy;
                            ip.Pozycje.FirstOrDefault(p => p.PartiaZrodlowa.Id == idDostawy).Ilosc = ilosc;
                            rozbicie.ZakonczRozbicie();
                        }
                        else
                        {
                            rozbicie.ZakonczRozbicie();
                        }


                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(argZawDok[i].NumerPartii))
                        {
                            // For a receipt with a batch number, the first split row receives the
                            // whole base-unit quantity and the given batch code.
                            IRozbiciePozycji rozbicie = ((IDokumentZRozbiciem)dok).RozpocznijRozbicie(poz);
                            var ip = rozbicie as IRozbiciePozycjiPrzyjeciowe;
                            if (ip != null)
                            {
                                _logger.Trace(string.Format("Nadanie dostawy {0} - {1}", argZawDok[i].NumerPartii, poz.IloscWJednostceBazowej));
                                var nowaDostawa = ip.Pozycje.FirstOrDefault();
                                nowaDostawa.Ilosc = poz.IloscWJednostceBazowej;
                                nowaDostawa.KodDostawy = argZawDok[i].NumerPartii;
                                rozbicie.ZakonczRozbicie();
                            }
                            else
                            {
                                rozbicie.ZakonczRozbicie();
                            }
                        }
                    }
                }
                else
                {
                    _logger.Trace(string.Format("Pozycja {0}{1} ma ilość 0 - nie jest dodawana do dokumentu", argZawDok[i].TowId, argZawDok[i].Kod));
                }
            }
            // The document is finished and saved only if at least one position was added;
            // otherwise nothing is saved and every output stays empty.
            if (dok.Dokument.Pozycje.Count > 0)
            {
                if (TypDokumentu == TypDokumentu.FS || TypDokumentu == TypDokumentu.FZ)
                {
                    (dok as IDokumentZakupu)?.Platnosci.DodajPlatnosciDomyslne();
                    (dok as IDokumentSprzedazy)?.Platnosci.DodajPlatnosciDomyslne();
                }

                // epilogi
                if (argEpilog != null)
                {
                    argEpilog.WykonajEpilog(typeof(IDokument), dok);
                    // The epilog can change the document, so dok is replaced with the refreshed
                    // instance before saving.
                    dok = odswiezDokument(dok);
                }

                // Zapisz
                dok.Zapisz();

                // WYSWIETLANIE DOKUMENTU RW CELEM POBRANIA NUMERU PARTII
                if (TypDokumentu == TypDokumentu.RW && czyWyswietlacDokumenty)
                {
                    // The id and signature are captured before the document is shown, because dok
                    // is then replaced by a fresh load from the database. If that load returns
                    // null, an exception carries both values.
                    int docId = dok.Dokument.Id;
                    var nrWewnetrzny = dok.Dokument.NumerWewnetrzny.PelnaSygnatura;
                    wyswietlDokument(TypDokumentu, dok);
                    dok = WczytajDokument(docId, null);
                    if (dok == null)
                    {
                        throw new Exception(string.Format("Nie udało się wczytać dokumentu : {0}//{1}", docId, nrWewnetrzny));
                    }
                }

                // POBRANIE CEN ZEROWYCH POZYCJI
                foreach (var poz in dok.Dokument.Pozycje)
                {
                    for (int i = 0; i < argZawDok.Length; i++)
                    {
                        if (argZawDok[i].TowId == poz.AsortymentAktualnyId)
                        {
                            argZawDok[i].Cena = WyliczCenePozycjiDokumentu(poz);
                            argZawDok[i].WartoscPozycji = WyliczWartoscPozycjiDokumentu(poz);
                        }
                    }
                }

                // ZWROT
                argDokNr = dok.Dokument.NumerWewnetrzny.PelnaSygnatura.ToString();
                argDokId = dok.Dokument.Id;
                // The value and the cost are both taken from WyliczKosztDokumentu on the saved
                // document.
                argWart = WyliczKosztDokumentu(dok.Dokument);
                argKoszt = WyliczKosztDokumentu(dok.Dokument);

                // An id of 0 after saving is treated as a failed save. The number, id and value
                // are cleared, and the text of every input line is passed to WypiszBledy together
                // with the document.
                if (argDokId == 0)
                {
                    argDokNr = "";
                    argDokId = 0;
                    argWart = 0;
                    var infoOArgZawDok = new System.Text.StringBuilder();
                    // All is used only to visit every line; its lambda always returns true, so no
                    // line is skipped.
                    argZawDok.All(x =>
                    {
                        infoOArgZawDok.AppendLine(x.ToString());
                        infoOArgZawDok.AppendLine();
                        return true;
                    });

                    Nexo.Magazyn.Helpers.Rozszerzenia.WypiszBledy(dok, true,
                        infoOArgZawDok.ToString()
                        );
                }

            }
            else
            { // nie dodano ZERO pozycji => koniec zabawy
                // No position had a positive quantity, so all four outputs are cleared and the
                // unsaved document is only disposed.
                argDokNr = "";
                argDokId = 0;
                argKoszt = 0;
                argWart = 0;
            }

            if (dok != null)
                dok.Dispose();
        }

        /// <summary>
        /// Creates each type from the configured default definition for that type and attaches the
        /// contractor when one is given. Any type without a case here, such as WZ, reaches the
        /// exception in the default branch.
        /// </summary>
        private IDokument UtworzDokument(TypDokumentu typDokumentu, Magazyn magazyn, Magazyn magazynDocelowy, Podmiot kontrahent)
        {
            IDokument dok = null;
            IKonfiguracje konfiguracjeLogistyczne = Sfera.PodajObiektTypu<IKonfiguracje>();
            switch (typDokumentu)
            {
                case TypDokumentu.PW: //PW
                    dok = Sfera.PodajObiektTypu<IPrzychodyWewnetrzne>().Utworz(konfiguracjeLogistyczne.DaneDomyslne.PrzychodWewnetrzny);
                    if (kontrahent != null)
                    {
                        dok.Dokument.Podmiot = kontrahent;
                    }

                    break;
                case TypDokumentu.PZ:
                    dok = Sfera.PrzyjeciaZewnetrzne().Utworz(konfiguracjeLogistyczne.DaneDomyslne.PrzyjecieZewnetrzne);
                    if (kontrahent != null)
                    {
                        dok.Dokument.Podmiot = kontrahent;
                    }
                    break;
                case TypDokumentu.RW:
                    dok = Sfera.PodajObiektTypu<IRozchodyWewnetrzne>().Utworz(konfiguracjeLogistyczne.DaneDomyslne.RozchodWewnetrzny);
                    if (kontrahent != null)
                    {
                        dok.Dokument.Podmiot = kontrahent;
                    }
                    break;
                case TypDokumentu.FS:
                    dok = Sfera.DokumentySprzedazy().Utworz(konfiguracjeLogistyczne.DaneDomyslne.FakturaVAT);
                    if (kontrahent != null)
                    {
                        dok.Dokument.Podmiot = kontrahent;
                    }
                    break;
                case TypDokumentu.FZ:
                    dok = Sfera.DokumentyZakupu().Utworz(konfiguracjeLogistyczne.DaneDomyslne.FakturaZakupuVAT);
                    if (kontrahent != null)
                    {
                        dok.Dokument.Podmiot = kontrahent;
                    }
                    break;
                case TypDokumentu.MM:
                    dok = Sfera.PodajObiektTypu<IPrzyjeciaMiedzymagazynowe>()
                        .Utworz(konfiguracjeLogistyczne.DaneDomyslne.PrzyjecieMiedzymagazynowe);
                    ((IPrzyjecieMiedzymagazynowe)dok).UtworzJakoPrzesuniecieJednokrokowe();
                    ((IPrzyjecieMiedzymagazynowe)dok).Dane.DokumentMMW.Magazyn = magazyn;
                    ((IPrzyjecieMiedzymagazynowe)dok).Dane.Magazyn = magazynDocelowy;

                    break;
                case TypDokumentu.ZD:
                    dok = Sfera.PodajObiektTypu<IZamowieniaDoDostawcow>().Utworz(konfiguracjeLogistyczne.DaneDomyslne.ZamowienieDoDostawcy);
                    if (kontrahent != null)
                    {
                        dok.Dokument.Podmiot = kontrahent;
                    }
                    break;
                case TypDokumentu.ZK:
                    dok = Sfera.PodajObiektTypu<IZamowieniaOdKlientow>().Utworz(konfiguracjeLogistyczne.DaneDomyslne.ZamowienieOdKlienta);
                    if (kontrahent != null)
                    {
                        dok.Dokument.Podmiot = kontrahent;
                    }
                    break;
                default:
                    throw new Exception(string.Format("Alrizo nexo nie obsluguje dokumentu {0}", typDokumentu));
            }

            // Every type except MM gets the source warehouse here, after its definition and
            // contractor are already set.
            if (dok != null && typDokumentu != TypDokumentu.MM)
                dok.Dokument.Magazyn = magazyn;

            return dok;
        }
    }
}
