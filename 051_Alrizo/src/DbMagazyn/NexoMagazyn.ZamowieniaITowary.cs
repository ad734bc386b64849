/*
 * Creates or updates customer orders and creates or updates stock items through the Sfera
 * business-object API. SetZam looks up an existing order by id or full signature. If it finds one,
 * it either adds quantities to the order's lines or overwrites them and removes lines left empty.
 * Otherwise it creates a new order, creating a placeholder contractor if needed. It then sets the
 * reservation status, runs an optional epilog and saves. Results go back through the ref and out
 * parameters, and an order with no positive lines is cleared or deleted. AddTowar fills an item
 * from a TowRow, including its unit of measure, group and custom text fields, and SetCechaTw sets
 * one custom field on an item.
 */
using System;
using System.Linq;
using Alrizo.Types;
using InsERT.Mox.ObiektyBiznesowe;
using System.Collections.Generic;
using Alrizo.Nexo.Magazyn.Exceptions;
using Alrizo.Nexo.Magazyn.Helpers;
using InsERT.Moria.ModelDanych;
using Magazyn = InsERT.Moria.ModelDanych.Magazyn;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.Klienci;
using InsERT.Moria.PolaWlasne2;
using Alrizo.Tools.Logowanie;
using InsERT.Moria.Sfera;
using InsERT.Moria.Narzedzia.PolaWlasne2;

namespace Alrizo.DbMagazyn
{

    public partial class NexoMagazyn : IMagazyn, IDisposable
    {

        /// <summary>
        /// On entry, argDokId and argDokNr are the lookup keys. On exit they hold the saved order's
        /// id and signature, or 0 and "" on failure. Entries of argZawDok get back the quantity
        /// actually used, which is 0 for items that do not exist.
        /// </summary>
        public void SetZam(string argTypDok, ref int argDokId, ref string argDokNr, string argKontrah, int argMag, ref ZawDok[] argZawDok,
            string argOpis, out decimal argWart, bool argCzyTylkoStan, bool argAddRez, IEpilogDokumentu argEpilog, bool argCzyBlokStan)
        {
            DokumentZK dokument;

            argWart = 0;
            var zamowienia = Sfera.PodajObiektTypu<IZamowieniaOdKlientow>();
            var towary = Sfera.PodajObiektTypu<IAsortymenty>();
            var kontrahenci = Sfera.PodajObiektTypu<IPodmioty>();
            var statusyDokumentow = Sfera.PodajObiektTypu<IStatusyDokumentow>();

            // magazyn is null when no warehouse has id argMag, and it is then assigned to a new
            // order as null.
            Magazyn magazyn = ((IObiektyBiznesowe<Magazyn, InsERT.Moria.ModelOrganizacyjny.IMagazynyDane>)
                Sfera.PodajObiektTypu<InsERT.Moria.ModelOrganizacyjny.IMagazyny>()).Dane.Wszystkie().Where(m => m.Id == argMag).FirstOrDefault();
            Konfiguracja konfiguracja = Sfera.PodajObiektTypu<IKonfiguracje>().DaneDomyslne.ZamowienieOdKlienta;
            // "ZK" uses the default customer-order configuration. Any other value must match a
            // configuration symbol, otherwise an ArgumentException is thrown before anything is
            // changed.
            if (argTypDok != "ZK")
            {
                konfiguracja = ((IObiektyBiznesowe<Konfiguracja, IKonfiguracjeDane>)
                Sfera.PodajObiektTypu<IKonfiguracje>()).Dane.Wszystkie().Where(kf => kf.Symbol == argTypDok).FirstOrDefault();
                if (konfiguracja == null)
                {
                    throw new ArgumentException("Błędny typ dokumentu");
                }
            }

            // argDokNr must not be null because Trim is called on it. A lookup happens only for a
            // positive id or a trimmed number longer than three characters; for example "ZK1" with
            // id 0 skips the lookup and creates a new order.
            bool szukajDokumentu = argDokNr.Trim().Length > 3 || argDokId > 0;

            IZamowienieOdKlienta zamowienie = null;

            if (szukajDokumentu)
            {
                // When both keys are given, the id wins and the number is ignored.
                if (argDokId > 0)
                {
                    int dokId = argDokId; //potrzebne do lambdy w dalszej części kodu
                    var doc = (zamowienia).Dane.Wszystkie().Where(d => d.Id == dokId).FirstOrDefault();
                    if (doc != null)
                    {
                        zamowienie = zamowienia.Znajdz(doc);
                    }
                }
                else
                {
                    string dokSignatura = argDokNr; //j.w.
                    var doc = zamowienia.Dane.Wszystkie().Where(d => d.NumerWewnetrzny.PelnaSygnatura == dokSignatura).FirstOrDefault();
                    if (doc != null)
                    {
                        zamowienie = zamowienia.Znajdz(doc);
                    }
                }
            }

            if (zamowienie != null)
            {
                dokument = zamowienie.Dane;

                // Each modification appends the current date to the remarks, so repeated calls
                // keep lengthening them.
                dokument.Uwagi += ", modyfikacja:" + DateTime.Now.ToShortDateString();

                // argAddRez adds the caller's quantities to existing lines; the else branch
                // replaces the line quantities instead.
                if (argAddRez)
                {
                    for (int ir = 0; ir < argZawDok.Length; ir++)
                    {
                        // A zero quantity leaves lines untouched in add mode and never creates a
                        // new line.
                        if (argZawDok[ir].Ilosc == 0)
                            continue;

                        //zmień ilość dla istniejącej pozycji
                        bool znaleziono = false;
                        foreach (var pozCHD in zamowienie.Dane.Pozycje)
                        {
                            // Only the first line for the item is increased, even if the order
                            // holds several.
                            if (argZawDok[ir].TowId == pozCHD.AsortymentAktualnyId)
                            {
                                znaleziono = true;
                                pozCHD.Ilosc = pozCHD.Ilosc + argZawDok[ir].Ilosc;
                                break;
                            }
                        }

                        //dodaj nową pozycję
                        if (!znaleziono)
                        {
                            int idTowaru = argZawDok[ir].TowId;
                            string jm = argZawDok[ir].Jm;

                            Asortyment towar = ((IObiektyBiznesowe<Asortyment, InsERT.Moria.Asortymenty.IAsortymentyDane>)
                                towary).Dane.Wszystkie().Where(a => a.Id == idTowaru).FirstOrDefault();
                            // An unknown item id is dropped silently by zeroing the caller's
                            // quantity.
                            if (towar == null)
                            {
                                argZawDok[ir].Ilosc = 0;
                            }
                            else
                            {
                                // The unit is matched by symbol among the item's own units. A
                                // missing unit throws, and the order is then never saved or
                                // disposed by this call.
                                JednostkaMiaryAsortymentu jednostkaMiary = towar.JednostkiMiar.FirstOrDefault(j => j.JednostkaMiary.Symbol == jm);
                                if (jednostkaMiary == null)
                                {
                                    _logger.Trace($"Brak jednostki miary {jm} dla towaru {towar.Symbol}");
                                    throw new Exception($"PutDok-DodawaniePozycji - brak jednostki miary {jm} dla towaru {towar.Symbol}");
                                }

                                zamowienie.Pozycje.Dodaj(towar, argZawDok[ir].Ilosc, jednostkaMiary);
                            }
                        }
                    }
                }
                else
                {
                    // Replace mode: each existing line gets the caller's quantity for its item, or
                    // 0 when the item is absent from argZawDok. Caller entries with no matching
                    // line are not added here.
                    foreach (var pozZK in zamowienie.Dane.Pozycje)
                    {
                        bool znaleziono = false;
                        for (int ir = 0; ir < argZawDok.Length; ir++)
                        {
                            czekaj();
                            if (argZawDok[ir].TowId == pozZK.AsortymentAktualnyId)
                            {
                                znaleziono = true;
                                decimal temp = argZawDok[ir].Ilosc;
                                pozZK.Ilosc = temp;
                                // Copies the quantity the line now holds back to the caller's
                                // entry.
                                argZawDok[ir].Ilosc = pozZK.Ilosc;
                                break;
                            }
                        }

                        czekaj();
                        if (!znaleziono)
                        {
                            pozZK.Ilosc = 0;
                        }
                    }

                    //usuń wiersze z ilością <= 0
                    List<PozycjaDokumentu> poz2ZK = new List<PozycjaDokumentu>();
                    // Lines with zero or negative quantity are gathered first and removed in a
                    // second loop, so Pozycje is not changed while it is being enumerated.
                    foreach (PozycjaDokumentu p in zamowienie.Dane.Pozycje)
                    {
                        if (p.Ilosc <= 0)
                        {
                            poz2ZK.Add(p);
                        }
                    }
                    foreach (PozycjaDokumentu p in poz2ZK)
                    {
                        zamowienie.Dane.Pozycje.Remove(p);
                    }
                }
            }
            else
            {
                // A new order is built from the configuration chosen above.
                zamowienie = zamowienia.Utworz(konfiguracja);

                Podmiot kontrahent = ((IObiektyBiznesowe<Podmiot, InsERT.Moria.Klienci.IPodmiotyDane>)kontrahenci).Dane.Wszystkie().
                    Where(p => p.NazwaSkrocona == argKontrah).FirstOrDefault();

                zamowienie.Dane.Magazyn = magazyn;
                // When no contractor has that short name, a company is created with a fixed
                // placeholder address, name and tax number and saved under argKontrah. If that
                // save fails, ZapisKontrahentaRezerwacjaException is thrown.
                if (kontrahent == null)
                {
                    InsERT.Moria.Klienci.IPodmiot nowyKontrahent = kontrahenci.UtworzFirme();


                    //Default client adress
                    var defaultClientAdress = nowyKontrahent.DodajAdres(null);
                    defaultClientAdress.Szczegoly.Ulica = "Alrizo";
                    defaultClientAdress.Szczegoly.NrDomu = "00";
                    defaultClientAdress.Szczegoly.KodPocztowy = "00-000";
                    defaultClientAdress.Szczegoly.Miejscowosc = "nowyKontrahent";
                    nowyKontrahent.Dane.Firma.Nazwa = $"Kontrahent służący do rezerwacji surowców w systemie Alrizo";

                    nowyKontrahent.Dane.NIP = $"1111111111";
                    nowyKontrahent.Dane.NazwaSkrocona = argKontrah;

                    if (!nowyKontrahent.Zapisz())
                    {
                        throw new ZapisKontrahentaRezerwacjaException();
                    }

                    kontrahent = nowyKontrahent.Dane;
                }

                if (kontrahent != null)
                {
                    zamowienie.Dane.Podmiot = kontrahent;
                    // Limits the remarks to 500 characters. PadRight(501) makes the text at least
                    // 501 long so Remove(500) cannot throw, and Trim drops the padding; a
                    // 10-character text grows to 501, is cut to 500 and trimmed back to 10. A null
                    // argOpis throws here.
                    zamowienie.Dane.Uwagi = argOpis.PadRight(501).Remove(500).Trim();

                    for (int ir = 0; ir < argZawDok.Length; ir++)
                    {
                        if (argZawDok[ir].Ilosc != 0)
                        {
                            int idTowaru = argZawDok[ir].TowId;
                            string jm = argZawDok[ir].Jm;

                            Asortyment towar = ((IObiektyBiznesowe<Asortyment, InsERT.Moria.Asortymenty.IAsortymentyDane>)
                                towary).Dane.Wszystkie().Where(a => a.Id == idTowaru).FirstOrDefault();
                            if (towar == null)
                            {
                                argZawDok[ir].Ilosc = 0;
                            }
                            else
                            {
                                JednostkaMiaryAsortymentu jednostkaMiary = towar.JednostkiMiar.FirstOrDefault(j => j.JednostkaMiary.Symbol == jm);
                                if (jednostkaMiary == null)
                                {
                                    _logger.Trace($"Brak jednostki miary {jm} dla towaru {towar.Symbol}");
                                    throw new Exception($"PutDok-DodawaniePozycji - brak jednostki miary {jm} dla towaru {towar.Symbol}");
                                }

                                decimal ilosc = argZawDok[ir].Ilosc;
                                PozycjaDokumentu pozycja = zamowienie.Pozycje.Dodaj(towar, ilosc, jednostkaMiary);
                                // Only a positive caller value overrides the line's gross value
                                // after discount; otherwise the value computed by Dodaj is kept.
                                if (argZawDok[ir].WartoscPozycji > 0)
                                {
                                    pozycja.Wartosc.BruttoPoRabacie = argZawDok[ir].WartoscPozycji;
                                }
                                // Reports back the quantity the new line was created with.
                                argZawDok[ir].Ilosc = pozycja.Ilosc;
                            }

                        }
                    }
                }
            }

            // When DataDokumentow is set, it overrides the entry date of both new and modified
            // orders.
            if (DataDokumentow.HasValue)
            {
                zamowienie.Dane.DataWprowadzenia = DataDokumentow.Value;
            }

            bool failed = false;

            // The order counts as failed when no line has a positive quantity, for example when
            // every requested item was unknown or had quantity 0.
            if (zamowienie.Dane.Pozycje.Count == 0 || zamowienie.Dane.Pozycje.Where(p => p.Ilosc > 0).Count() == 0)
            {
                failed = true;
            }

            if (!failed)
            {
                // argCzyBlokStan chooses between the stock-reservation status and the
                // no-reservation status.
                if (argCzyBlokStan)
                {
                    zamowienie.Dane.StatusDokumentu = statusyDokumentow.DaneDomyslne.ZamowienieOdKlienta_RezerwacjaStanu;
                }
                else
                {
                    zamowienie.Dane.StatusDokumentu = statusyDokumentow.DaneDomyslne.ZamowienieOdKlienta_BezRezerwacji;
                }
                //przygotuj epilog
                if (argEpilog != null)
                {
                    // The epilog runs after the status is set and before saving, so anything it
                    // changes is saved as well.
                    argEpilog.WykonajEpilog(zamowienie.GetType(), zamowienie);
                }
                // The result of Zapisz is not checked; success is judged by the id read back
                // below.
                zamowienie.Zapisz();

                argWart = WyliczKosztDokumentu(zamowienie.Dane);
                argDokNr = zamowienie.Dane.NumerWewnetrzny.PelnaSygnatura;
                argDokId = zamowienie.Dane.Id;

                // A zero id after saving means the order was not stored. The outputs are cleared
                // and the object's errors are written out with WypiszBledy.
                if (argDokId == 0)
                {
                    argDokNr = "";
                    argDokId = 0;
                    argWart = 0;
                    zamowienie.WypiszBledy(true);
                }
            }
            else
            {
                argDokNr = "";
                argDokId = 0;
                argWart = 0;

                // An order that already exists in the database is saved, reloaded by its id and
                // deleted. A new, never-saved order has id 0 and is simply discarded.
                if (zamowienie.Dane.Id > 0)
                {
                    int idDok = zamowienie.Dane.Id;

                    zamowienie.Zapisz();

                    var doc = ((IObiektyBiznesowe<DokumentZK, IZamowieniaOdKlientowDane>)
                        zamowienia).Dane.Wszystkie().Where(d => d.Id == idDok).FirstOrDefault();

                    zamowienie = zamowienia.Znajdz(doc);
                    zamowienie.Usun();
                }
            }
            // Disposes whichever order object is current, which in the delete path is the reloaded
            // one.
            if (zamowienie != null)
                zamowienie.Dispose();
        }

        /// <summary>
        /// Sets one custom field by name. Nothing happens when ZnajdzTowarPoId returns null for the
        /// id.
        /// </summary>
        public void SetCechaTw(int argTowId, string argNazwa, string argValue)
        {
            var asortyment = ZnajdzTowarPoId(argTowId);

            if (asortyment != null)
            {
                asortyment.PolaWlasne.UstawWartoscPola(argNazwa, argValue);
            }
        }

        /// <summary>
        /// A positive argRow.Id means update, but the existing item is located by its code
        /// (argRow.Kod), not by the id. Otherwise a new item is filled from the default goods
        /// template. After saving, the item's id is written back into argRow.Id.
        /// </summary>
        public void AddTowar(ref TowRow argRow, System.Collections.ArrayList argListaCech)
        {
            var szablonTowaru = Sfera.PodajObiektTypu<ISzablonyAsortymentu>();
            var towary = Sfera.PodajObiektTypu<IAsortymenty>();

            InsERT.Moria.Asortymenty.IAsortyment towar = null;
            if (argRow.Id > 0)
            {
                towar = towary.Znajdz(argRow.Kod);
            }
            else
            {
                towar = towary.Utworz(); 
                towar.WypelnijNaPodstawieSzablonu(szablonTowaru.DaneDomyslne.Towar);
            }

            towar.Dane.CenaEwidencyjna = argRow.CenaEw;


            towar.Dane.Symbol = argRow.Kod;

            towar.Dane.Nazwa = argRow.Nazwa;

            towar.Dane.Opis = argRow.Opis ?? String.Empty;

            var jednostkiMiar = Sfera.PodajObiektTypu<InsERT.Moria.Asortymenty.IJednostkiMiar>();

            // A missing unit is created and saved with both its symbol and its name set to
            // argRow.Jm.
            JednostkaMiary jednostkaMiary = jednostkiMiar.Dane.WyszukajPoSymbolu(argRow.Jm);

            if (jednostkaMiary == null)
            {
                var jednostkaMiaryMag = jednostkiMiar.Utworz();
                jednostkaMiaryMag.Dane.Symbol = argRow.Jm;
                jednostkaMiaryMag.Dane.Nazwa = argRow.Jm;

                jednostkaMiaryMag.Zapisz();
                jednostkaMiary = jednostkaMiaryMag.Dane;
            }

            // The basic unit is changed only when the item already has one and its unit id differs
            // from the resolved one.
            if (towar.Dane.PodstawowaJednostkaMiaryAsortymentu != null && towar.Dane.PodstawowaJednostkaMiaryAsortymentu.JednostkaMiary.Id != jednostkaMiary.Id)
            {
                towar.JednostkiMiary.UstawPodstawowaJednostkeMiary(jednostkaMiary);
            }

            towar.Dane.Uwagi = argRow.Uwagi;


            towar.Dane.CenaEwidencyjna = argRow.CenaEw;


            // A group id that matches no group leaves the item's current group unchanged.
            if (argRow.IdGrupy > 0)
            {
                var grupyAsortymentu = Sfera.PodajObiektTypu<InsERT.Moria.Asortymenty.IGrupyAsortymentu>();

                int grid = argRow.IdGrupy;
                GrupaAsortymentu grupa = ((IObiektyBiznesowe<GrupaAsortymentu, InsERT.Moria.Asortymenty.IGrupyAsortymentuDane>)grupyAsortymentu).Dane.Wszystkie().Where(t => t.Id == grid).FirstOrDefault();

                if (grupa != null)
                {
                    towar.Dane.Grupa = grupa;
                }
            }

            // Custom text fields are written only in the extended custom-field version and only
            // when items support advanced fields. Every list entry is cast to CechaStru, so an
            // entry of any other type throws.
            if (zwrocWersjePolWlasnych() == InsERT.Moria.NumerWersjiPolWlasnych.WersjaRozszerzona)
            {
                if(Sfera.PodajObiektTypu<IZaawansowanePolaWlasne>().PosiadaZaawansowanePolaWlasne(typeof(Asortyment)) && argListaCech != null)
                {
                    var polaWlasneAccesor = Sfera.UtworzPolaWlasneAdv2Accessor(towar.Dane, true);

                    foreach (Alrizo.Types.CechaStru item in argListaCech)
                    {
                        polaWlasneAccesor.UstawWartoscTypuTekst(item.Nazwa, item.Cecha);
                    }
                }
            }

            // A failed save does not throw. Its errors are written out, and argRow.Id is still
            // overwritten with the item's current Id.
            if (!towar.Zapisz())
            {
                towar.WypiszBledy(true);
            }

            argRow.Id = towar.Dane.Id; 


            towar.Dispose();
        }

        /// <summary>
        /// Passes an empty list, so the custom-field branch may run but sets no fields.
        /// </summary>
        public void AddTowar(ref TowRow argRow)
        {
            AddTowar(ref argRow, new System.Collections.ArrayList());
        }
    }
}
