/*
 * Writes customer order documents (plain or advance variant) and contractors into the document
 * system reached through sgt. SetZam either loads an existing order by id or number and reconciles
 * its positions with the ZawDok array, or creates a new order with its contractor and positions.
 * It then recalculates, sets reservation status, saves, and returns value, number and id through
 * its ref and out parameters. The ZawDok rows are written back too, with the quantity actually
 * stored, or zero when a position could not be added. AddKontrah builds and saves a contractor
 * from a KontrahRow, cutting each field to a fixed length.
 */
using InsERT;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using System;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {
        /// <summary>
        /// argDokId or argDokNr select a document to edit; without a usable one a new document is
        /// created for the contractor symbol argKontrah. argAddRez picks between updating or adding
        /// positions only and replacing the whole position list; argCzyBlokStan decides whether the
        /// result is reserved.
        /// </summary>
        public void SetZam(string argTypDok, ref int argDokId, ref string argDokNr, string argKontrah,
            int argMag, ref ZawDok[] argZawDok, string argOpis,
            out decimal argWart, bool argCzyTylkoStan, bool argAddRez, IEpilogDokumentu argEpilog, bool argCzyBlokStan)
        {
            // A zero warehouse id is rejected before any call reaches the document system.
            if (argMag == 0)
            {
                throw new Exception("Błędne id magazynu - nie może być 0");
            }
            czekaj();
            argWart = 0.0M;
            logger.Trace("SetZam - start");
            // The warehouse is set before any document is loaded or created, so positions are
            // taken from it.
            sgt.MagazynId = argMag;
            bool czyZaliczka = false;
            object odnoszony = null;

            // Only these two type strings are accepted; czyZaliczka keeps the payment and advance
            // amounts, which are zeroed later for plain orders.
            switch (argTypDok)
            {
                case "ZK":
                    odnoszony = SubiektDokumentEnum.gtaSubiektDokumentZK;
                    break;
                case "ZK-ZAL":
                    odnoszony = SubiektDokumentEnum.gtaSubiektDokumentZKzal;
                    czyZaliczka = true;
                    break;
                default:
                    throw new ArgumentException("Błędny typ dokumentu");
            }
            SuDokument dok = null;

            // A lookup is tried when the trimmed number has more than three characters or the id
            // is positive, and the id wins when both are given; e.g. id 0 and number "ZK 5/2" (6
            // characters) looks up by number.
            bool dokOtwarty = (argDokNr.Trim().Length > 3 || argDokId > 0);
            czekaj();
            if (dokOtwarty)
            {
                if (argDokId > 0)
                {
                    dokOtwarty = sgt.Dokumenty.Istnieje(argDokId);
                }
                else
                {
                    dokOtwarty = sgt.Dokumenty.Istnieje(argDokNr);
                }

                // A missing or unloadable document falls through to creating a new one below.
                if (dokOtwarty)
                {
                    if (argDokId > 0)
                        dok = (SuDokument)sgt.Dokumenty.Wczytaj(argDokId);
                    else
                        dok = (SuDokument)sgt.Dokumenty.Wczytaj(argDokNr);
                }

                if (dok == null)
                {   //Nie udało się wczytać dokumentu o zadanej definicji
                    dokOtwarty = false;
                }
            }
            czekaj();
            if (dokOtwarty)
            {   //Dokument istnieje - dopasuj pozycje
                if (argCzyBlokStan)
                {
                    dok.Rezerwacja = true; //Ważne najpierw ustawiać rezerwację by stan był zablokowany
                }
                else
                {
                    dok.Rezerwacja = false;
                }
                // Padding to 501 gives Remove(500) something to drop, so the note is capped at 500
                // characters without throwing, and Trim strips the padding again; a 30-character
                // note keeps its 30 characters plus the appended date.
                dok.Uwagi = (dok.Uwagi + ", modyfikacja:" + DateTime.Now.ToShortDateString()).PadRight(501).Remove(500).Trim();
                dok.AutoPrzeliczanie = false; //Niezbędne przy edycji
                if (argAddRez)
                {
                    for (int i = 0; i < argZawDok.Length; i++)
                    {
                        bool czyZnaleziono = false;
                        // Positions are 1-based. A row matches a position by position id or,
                        // failing that, by product id; only the first matching position is
                        // updated.
                        for (int j = 1; j <= dok.Pozycje.Liczba; j++)
                        {
                            SuPozycja poz = (SuPozycja)dok.Pozycje[j];
                            czekaj();
                            // A set IdPozycji that differs from this position does not skip it;
                            // the product id comparison below still applies.
                            if (argZawDok[i].IdPozycji > 0 && (int)poz.Id == argZawDok[i].IdPozycji)
                            { //Pozycja jest, można ja edytować

                            }
                            else if (argZawDok[i].TowId != (int)poz.TowarId)
                            { //Nie ta pozycja
                                continue;
                            }

                            czyZnaleziono = true;
                            poz.IloscJm = argZawDok[i].Ilosc;
                            break;
                        }
                        // Unmatched rows are appended unless their quantity is zero; a null from
                        // Dodaj sets the row quantity to 0 so the caller sees nothing was added.
                        if (!czyZnaleziono && argZawDok[i].Ilosc != 0M)
                        {
                            SuPozycja poz = null;
                            logger.Trace(string.Format("Dodawanie pozycji {0}{1}", argZawDok[i].TowId, argZawDok[i].Kod));
                            poz = (SuPozycja)dok.Pozycje.Dodaj(argZawDok[i].TowId);
                            if (null == poz)
                                argZawDok[i].Ilosc = 0M;
                            else
                            {
                                czekaj();
                                poz.Jm = argZawDok[i].Jm;
                                // With a delivery id the quantity is allocated from that delivery
                                // through Dysponuj instead of being set directly.
                                if (argZawDok[i].IdDostawy == 0)
                                {
                                    poz.IloscJm = argZawDok[i].Ilosc;
                                }
                                else
                                {
                                    poz.Dysponuj(argZawDok[i].IdDostawy, argZawDok[i].Ilosc);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Replace mode: each existing position takes the quantity of its first
                    // matching row and the stored quantity is copied back to that row; rows that
                    // match no position are not added here.
                    for (int i = 1; i <= dok.Pozycje.Liczba; i++)
                    {
                        SuPozycja poz = (SuPozycja)dok.Pozycje[i];
                        bool czyZnaleziono = false;
                        for (int j = 0; j < argZawDok.Length; j++)
                        {
                            czekaj();
                            if (argZawDok[j].IdPozycji > 0 && (int)poz.Id == argZawDok[j].IdPozycji)
                            { //Pozycja jest, można ja edytować

                            }
                            else if (argZawDok[j].TowId != (int)poz.TowarId)
                            { //Nie ta pozycja
                                continue;
                            }
                            czyZnaleziono = true;
                            decimal ilosc = argZawDok[j].Ilosc;
                            poz.IloscJm = ilosc;
                            argZawDok[j].Ilosc = poz.IloscJm;
                            break;
                        }
                        if (!czyZnaleziono)
                        { //Pozycja nie została znaleziona - ustaw ilość na 0
                            poz.IloscJm = 0M;
                        }
                    }
                    bool nothingRemoved;
                    // Deleting a position shifts the 1-based indices, so each pass stops at the
                    // first deletion and starts over; the loop ends after a pass that deletes
                    // nothing. Every position at zero or below, including those zeroed above, is
                    // removed.
                    do
                    {
                        nothingRemoved = true;
                        for (int j = 1; j <= dok.Pozycje.Liczba; j++)
                        {
                            SuPozycja poz = (SuPozycja)dok.Pozycje[j];
                            if (poz.IloscJm <= 0)
                            {
                                poz.Usun();
                                nothingRemoved = false;
                                break;
                            }
                        }
                    } while (nothingRemoved == false);
                }
                dok.Przelicz();
                dok.AutoPrzeliczanie = true;
            }
            else
            {   //Dokumentu nie ma w bazie - tworzymy nowy
                // New documents always start reserved, whatever argCzyBlokStan says; the final
                // status is set after recalculation.
                dok = (SuDokument)sgt.Dokumenty.Dodaj(odnoszony);
                dok.Rezerwacja = true; //Ważne najpierw ustawiać rezerwację by stan był zablokowany
                dok.AutoPrzeliczanie = false; //Niezbędne przy edycji
                czekaj();
                logger.Trace("SetZam wyszukiwanie kontrahenta - start");
                Kontrahent kontrah = null;
                // The contractor is looked up by symbol; a missing one is created with type 2 and
                // saved before its id is assigned to the document.
                if (sgt.Kontrahenci.Istnieje(argKontrah))
                {
                    kontrah = (Kontrahent)sgt.Kontrahenci.Wczytaj(argKontrah);
                }
                else
                {
                    kontrah = (Kontrahent)sgt.Kontrahenci.Dodaj(argKontrah);
                    kontrah.Symbol = argKontrah;
                    kontrah.Nazwa = argKontrah;
                    kontrah.NazwaPelna = "Kontrahent służący do rezerwacji surowców w systemie Alrizo";
                    kontrah.Typ = 2;
                    kontrah.Zapisz();
                    czekaj();
                }
                if (kontrah != null)
                {
                    dok.KontrahentId = kontrah.Identyfikator;
                }
                logger.Trace("SetZam wyszukiwanie kontrahenta - koniec");
                // Same 500-character cap as for edited notes.
                dok.Uwagi = argOpis.PadRight(501).Remove(500).Trim();
                SuPozycja poz = null;
                logger.Trace("SetZam dodawanie pozycji - start");
                for (int i = 0; i < argZawDok.Length; i++)
                {
                    if (argZawDok[i].Ilosc != 0M)
                    {
                        poz = null;
                        logger.Trace(string.Format("Dodawanie pozycji {0}{1}", argZawDok[i].TowId, argZawDok[i].Kod));
                        poz = (SuPozycja)dok.Pozycje.Dodaj(argZawDok[i].TowId);
                        if (null == poz)
                            argZawDok[i].Ilosc = 0M;

                        else
                        {
                            // Rounds up at the fourth decimal place: 1.23451 × 10000 = 12345.1,
                            // ceiling 12346, result 1.2346; a value with four or fewer decimals is
                            // unchanged.
                            decimal ilIlosc = Math.Ceiling(argZawDok[i].Ilosc * 10000M) / 10000M;   //Zawsze powiększ ilość 
                            poz.Jm = argZawDok[i].Jm;
                            if (!String.IsNullOrEmpty(argZawDok[i].Opis))
                            {
                                string opis = argZawDok[i].Opis;
                                // Descriptions longer than 255 characters keep their first 255.
                                if (opis.Length > 255) opis = opis.Substring(0, 255);
                                //Opis za długi będzie zmodyfikowany, by nie występował błąd
                                poz.Opis = opis;
                            }
                            if (argZawDok[i].IdDostawy == 0)
                            {
                                poz.IloscJm = ilIlosc;
                            }
                            else
                            {
                                poz.Dysponuj(argZawDok[i].IdDostawy, ilIlosc);
                            }
                            // Only positive values override the value and price the system
                            // computes for the position.
                            if (argZawDok[i].WartoscPozycji > 0.0M)
                            {
                                poz.WartoscBruttoPoRabacie = argZawDok[i].WartoscPozycji;
                            }
                            if (argZawDok[i].Cena > 0.0M)
                            {
                                poz.CenaNettoPrzedRabatem = argZawDok[i].Cena;
                            }
                            // The row receives the quantity the position actually holds after
                            // setting or allocating it.
                            argZawDok[i].Ilosc = poz.IloscJm;
                            if (!String.IsNullOrEmpty(argZawDok[i].NumerPartii))
                            {
                                poz.KodDostawy = argZawDok[i].NumerPartii;
                            }
                        }
                    }
                }
                logger.Trace("SetZam dodawanie pozycji - koniec");
            }
            // Runs for both paths, so edited documents are recalculated a second time here.
            dok.Przelicz();
            dok.AutoPrzeliczanie = true;
            czekaj();
            // Plain orders carry no cash payment or advance amount.
            if (czyZaliczka == false)
            {
                dok.PlatnoscGotowkaKwota = 0;
                dok.ZaliczkaKwota = 0;
            }
            if (dok.Pozycje.Liczba > 0)
            {
                // Errors while setting reservation or status are swallowed so the document is
                // still saved.
                try
                {
                    if (argCzyBlokStan)
                    {
                        dok.Rezerwacja = true;
                        dok.StatusDokumentu = SubiektDokumentStatusEnum.gtaSubiektDokumentStatusZarezerwowany;
                    }
                    else
                    {
                        dok.Rezerwacja = false;
                        dok.StatusDokumentu = SubiektDokumentStatusEnum.gtaSubiektDokumentStatusZamNiezr;
                    }
                }
                catch { }
                // The epilog runs only for newly created documents; the document returned by
                // odswiezDokument is the one saved afterwards.
                if (null != argEpilog)
                {
                    if (dokOtwarty)
                        dok.Zapisz();
                    else
                    {   //Wykona się epilog
                        argEpilog.WykonajEpilog(typeof(SuDokument), dok);
                        dok = odswiezDokument(dok);
                        dok.Zapisz();
                    }
                }
                else
                {
                    dok.Zapisz();
                }
                // Value, full number and id are read after saving so they reflect the stored
                // document.
                argWart = pobierzWartoscDokumentu(dok);
                argDokNr = dok.NumerPelny.ToString();
                argDokId = dok.Identyfikator;
                czekaj();
                dok.Zamknij();
            }
            else
            {   //Anulujemy pusty dokument
                argDokNr = "";
                argDokId = 0;
                argWart = 0.0M;
                // The as string cast yields null for a non-string number, which counts as no
                // number; a numbered document is deleted, an unnumbered one only closed.
                if (!String.IsNullOrEmpty(dok.NumerPelny as string)) //Jest numer, wiec wystawiony ale nic sie nie stalo - lecimy
                {
                    dok.Usun(false);
                }
                else
                {
                    dok.Zamknij();
                }
            }
            czekaj();
            logger.Trace("SetZam - koniec");
        }

        public void AddTowar(ref TowRow argRow)
        {
            // Delegates to the two-argument overload with null as the second argument.
            AddTowar(ref argRow, null);
        }

        public void AddKontrah(KontrahRow argRow)
        {
            czekaj();
            // The contractor is created before validation; on an empty symbol it is closed without
            // saving. Only an exact empty string is rejected, so a blank symbol passes.
            Kontrahent kontrah = (Kontrahent)sgt.Kontrahenci.Dodaj(1);
            if (argRow.Symbol == "")
            {
                AppTools.MyMsgBox.Mess("Symbol kontrahenta nie może być pusty");
                kontrah.Zamknij();
                return;
            }
            try
            {
                // Types above 2 and unparsable text both become 0.
                int typ = int.Parse(argRow.Typ.Trim());
                kontrah.Typ = typ > 2 ? 0 : typ;
            }
            catch
            {
                kontrah.Typ = 0;
            }

            // Same padding technique as the order notes: symbols are capped at 20 characters.
            kontrah.Symbol = argRow.Symbol.PadRight(21).Remove(20).Trim();
            // A blank short name falls back to the symbol, which is then capped at 50 characters.
            if (argRow.NazwaSkr.Trim()=="")
            {
                argRow.NazwaSkr = argRow.Symbol;
            }
            kontrah.Nazwa = argRow.NazwaSkr.PadRight(51).Remove(50).Trim();     //remove bo blad jesli za dluga nazwa
            // The padded Remove(254) caps these fields at 254 characters.
            kontrah.NazwaPelna = argRow.Nazwa.PadRight(255).Remove(254).Trim(); //remove bo blad jesli za dluga nazwa
            kontrah.NIP = argRow.Nip.PadRight(21).Remove(20).Trim();            //remove bo blad jesli za dluga nazwa
            kontrah.Uwagi = argRow.Uwagi.PadRight(255).Remove(254).Trim();      //remove bo blad jesli za dluga nazwa
            kontrah.KodPocztowy = argRow.KodPocz.PadRight(9).Remove(8).Trim();      //remove bo blad jesli za dluga nazwa
            kontrah.Miejscowosc = argRow.Miasto.PadRight(41).Remove(40).Trim();   //remove bo blad jesli za dluga nazwa
            kontrah.Ulica = argRow.Ulica.PadRight(61).Remove(60).Trim();         //remove bo blad jesli za dluga nazwa
            kontrah.NrDomu = argRow.NrDomu.PadRight(11).Remove(10).Trim();        //remove bo blad jesli za dluga nazwa
            kontrah.NrLokalu = argRow.NrLolal.PadRight(11).Remove(10).Trim();       //remove bo blad jesli za dluga nazwa
            if (!string.IsNullOrEmpty(argRow.Email))
            {
                kontrah.Email = argRow.Email;
            }
            if (!string.IsNullOrEmpty(argRow.StronaWWW))
            {
                kontrah.WWW = argRow.StronaWWW;
            }
            // indeks counts entries added so far, so Telefony[indeks] is the one just added: phone
            // only gives 1, phone and fax puts fax at 2, fax only puts it at 1.
            int indeks = 0;
            string numer = argRow.Telefon.Trim();
            if (numer.Length > 0)
            {
                indeks++;
                // Numbers longer than 35 characters keep their first 35.
                numer = numer.Length > 35 ? numer.Remove(35) : numer;
                kontrah.Telefony.Dodaj(numer);
                KhTelefon telefon = (KhTelefon)kontrah.Telefony[indeks];
                telefon.Numer = numer;
                telefon.Rodzaj = 0;
            }
            numer = argRow.Fax.Trim();
            if (numer.Length > 0)
            {
                indeks++;
                numer = numer.Length > 35 ? numer.Remove(35) : numer;
                kontrah.Telefony.Dodaj(numer);
                KhTelefon telefon = (KhTelefon)kontrah.Telefony[indeks];
                telefon.Numer = numer;
                telefon.Rodzaj = 1;
            }
            // The new account is read back at index 1; bank name and number are capped at 254 and
            // 50 characters but not trimmed.
            if (argRow.Konto.Trim().Length > 0)
            {
                kontrah.Rachunki.Dodaj(argRow.Konto.Trim());
                KhRachunek rachunek = (KhRachunek)kontrah.Rachunki[1];
                rachunek.Bank = argRow.Bank.PadRight(255).Remove(254);
                rachunek.Numer = argRow.Konto.PadRight(51).Remove(50);
            }
            // The contractor is saved before it is closed; closing first would drop the changes.
            kontrah.Zapisz();
            kontrah.Zamknij();
            czekaj();
        }
    }
}
