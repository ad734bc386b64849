/*
 * Keeps the local records of warehouse documents in step with the external warehouse system
 * reached through Db.Mag, and issues new warehouse documents there. An issued document first
 * passes through a PrologPozycji, which may rewrite its lines, and is then sent to Db.Mag.PutDok
 * or Db.Mag.SetZam together with an EpilogDokumentu. The result is mirrored as an XpoDokumenty
 * stamped with a shared realization Guid. Documents issued in one run stay unconfirmed until
 * ZatwierdzDokumentyDlaSesji marks that Guid's documents as confirmed, and
 * PosprzatajBledneDokumentyDlaSesji deletes the unconfirmed ones after a failure. Deferred
 * documents (OdlozonyDokument) are processed only once all their preceding documents are done and
 * free of errors; their lines are split per warehouse, checked against stock and deliveries, and
 * given any extra costs before being issued.
 */
using DevExpress.Utils.Extensions;
using DevExpress.Xpo;
using Alrizo.Baza.Core;
using Alrizo.Baza.Modele.Towary;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Dokumenty;
using Alrizo.Baza.Tabele.Zdarzenia;
using Alrizo.Baza.Tabele.Zlecenia;
using Alrizo.Baza.Tabele.Zlecenia.Koszty;
using Alrizo.Baza.Serwisy.Cache;
using Alrizo.Baza.Serwisy.Dokumenty;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Alrizo.Types.Modele.Dokumenty;
using PozycjaDokumentu = Alrizo.Baza.Tabele.Dokumenty.PozycjaDokumentu;
using Alrizo.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using Alrizo.Tools.Logowanie;
using Alrizo.Baza.Tabele.MagazynAlrizo;
using Alrizo.Types.Modele.Stany;

namespace Alrizo.Baza.Serwisy
{
    /// <summary>
    /// Stateless static service. Its only shared state is the two static fields below, so every
    /// method works on the XPO sessions and objects passed to it, or on sessions it opens itself.
    /// </summary>
    public class DokumentySerwis
    {
        /// <summary>
        /// Shared logger used by the deferred-document processing. WystawDokument creates its own
        /// logger for tracing document contents.
        /// </summary>
        private static Logger logger = new Logger("DokumentySerwis");

        /// <summary>
        /// Used only to round incoming-document line prices so that the lines add up to a target
        /// total after extra costs are spread over them.
        /// </summary>
        private static CenyDokumentowSerwis cenyDokumentowSerwis = new CenyDokumentowSerwis();

        /// <summary>
        /// A result of GetDokMagId below 1 means the warehouse system no longer knows the document.
        /// Only the local record is then deleted, with usunZMagazynu false so DelDok is never
        /// called. Otherwise the lines are resynchronised with removal of local lines that are gone
        /// from the warehouse.
        /// </summary>
        public static void AktualizujDokument(XpoDokumenty dokument)
        {
            int magId = Db.Mag.GetDokMagId(dokument.DokId, dokument.Numer);

            if(magId < 1)
            {
                //dokument dawno usunięty z magazynu
                UsunDokument(dokument, false);
            }
            else
            {
                // dokument jest w magazynie
                AktualizujPozycjeDokumentu(dokument, true);
            }

            if(dokument != null)
            {
                dokument.Save();
            }
        }

        /// <summary>
        /// Resynchronises lines without removing local lines that are missing from the warehouse
        /// content; RealizacjaOdlozonegoDokumentu relies on this overload after issuing a document.
        /// </summary>
        public static void AktualizujPozycjeDokumentu(XpoDokumenty dokument)
        {
            AktualizujPozycjeDokumentu(dokument, false);
        }

        /// <summary>
        /// If GetDokZaw reports failure, nothing is changed or saved, not even Wartosc.
        /// </summary>
        public static void AktualizujPozycjeDokumentu(XpoDokumenty dokument, bool usuwajNieistniejace)
        {
            ZawDok[] zawartoscDokumentu;
            if(Db.Mag.GetDokZaw(dokument.DokId, dokument.Numer, out zawartoscDokumentu))
            {
                aktualizujPozycjeDokumentu(dokument, zawartoscDokumentu, usuwajNieistniejace);
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the warehouse lookup fails. Callers must tell that
        /// apart from a document with no lines.
        /// </summary>
        public static List<ZawDokumentu> PobierzZawartoscDokumentu(int argDokId, string argDokNr)
        {
            List<ZawDokumentu> zawartoscDokumentu = null;
            ZawDok[] zawartoscDokumentu2;
            if(Db.Mag.GetDokZaw(argDokId, argDokNr, out zawartoscDokumentu2))
            {
                zawartoscDokumentu = zawartoscDokumentu2.ToList().Select((ZawDok z) => new ZawDokumentu(z)).ToList();
            }

            return zawartoscDokumentu;
        }

        /// <summary>
        /// Matches local lines to warehouse lines by IdPozycji. Every warehouse line ends up either
        /// updated in place or added as a new local line, and the document value is then refreshed
        /// from the warehouse cost.
        /// </summary>
        private static void aktualizujPozycjeDokumentu(XpoDokumenty dokument, ZawDok[] zawartoscDokumentu, bool usuwajNieistniejace)
        {
            foreach(ZawDok pozycjaZawartosci in zawartoscDokumentu)
            {
                PozycjaDokumentu pozycjaDokumentAlrizo = null;

                // The scan does not stop at the first hit, so if two local lines share an
                // IdPozycji, the last one is the one updated.
                foreach(PozycjaDokumentu pozAlrizo in dokument.Pozycje)
                {
                    if(pozAlrizo.IdPozycji == pozycjaZawartosci.IdPozycji)
                    {
                        pozycjaDokumentAlrizo = pozAlrizo;
                    }
                }

                if(pozycjaDokumentAlrizo == null)
                {
                    try
                    {
                        // If the PozycjaDokumentu constructor or the Add throws, the exception is
                        // swallowed. That warehouse line is then skipped and the rest are still
                        // processed.
                        pozycjaDokumentAlrizo = new PozycjaDokumentu(dokument.Session, dokument, pozycjaZawartosci);                        
                        dokument.Pozycje.Add(pozycjaDokumentAlrizo);
                    }
                    catch(Exception) { }
                }                

                if(pozycjaDokumentAlrizo != null)
                {
                    // Existing and newly created lines alike take their data from the warehouse
                    // line, so a repeated sync overwrites any local edits to mirrored fields.
                    pozycjaDokumentAlrizo.InicjalizujPozycjeNaPodstawieZawartosciDokumentu(pozycjaZawartosci);                    
                }
            }

            if (usuwajNieistniejace)
            {
                // Lines to delete are gathered into a separate list first, so the Pozycje
                // collection is not changed while it is being enumerated.
                List<PozycjaDokumentu> doUsuniecia = new List<PozycjaDokumentu>();
                foreach (PozycjaDokumentu pozAlrizo in dokument.Pozycje)
                {
                    bool znalezono = false;
                    foreach (ZawDok pozycjaZawartosci in zawartoscDokumentu)
                    {
                        if (pozAlrizo.IdPozycji == pozycjaZawartosci.IdPozycji)
                        {
                            znalezono = true;
                        }
                    }
                    if (!znalezono)
                    {
                        doUsuniecia.Add(pozAlrizo);
                    }                    
                }

                foreach(PozycjaDokumentu poz in doUsuniecia)
                {
                    dokument.Pozycje.Remove(poz);
                }
                // Unlinking from the collection alone would leave the objects stored;
                // Session.Delete removes them from the data store as well.
                dokument.Session.Delete(doUsuniecia);
            }

            // The stored value always comes from the warehouse system's cost of the document, not
            // from summing local lines.
            dokument.Wartosc = Db.Mag.GetDokKoszt(dokument.DokId, dokument.Numer);
            dokument.Save();
        }

        /// <summary>
        /// Despite the name, this returns only the input documents whose Id has no matching
        /// XpoDokumenty.DokId in the given session, meaning documents that have no local record
        /// yet. An empty input gives an empty list.
        /// </summary>
        public static List<Dokument> OdfiltrujRealizowaneDokumenty(IEnumerable<Dokument> _dokumenty, Session sesja)
        {
            var wynik = new List<Dokument>();
            var dokumenty = _dokumenty.ToList();
            var idDokumentow = dokumenty.Select(dokument => dokument.Id).ToList();

            if (idDokumentow.Count > 0)
            {
                // Ids are queried in chunks of 1000, one query per chunk, which keeps each
                // Contains list of the generated query bounded. For example, 2500 ids give three
                // queries of 1000, 1000 and 500.
                int ilePaczek = 1000;
                var realizowaneDokumenty = new List<XpoDokumenty>(); 
                idDokumentow.Partition(ilePaczek).ToList().ForEach(zawezoneIdDokumentow =>
                realizowaneDokumenty.AddRange(sesja.Query<XpoDokumenty>().Where(d => zawezoneIdDokumentow.Contains(d.DokId))));
                foreach (var dokument in dokumenty)
                {
                    // Linear search over the loaded records for each input document, so the cost
                    // grows with the product of both counts.
                    var znalezionyDokument = realizowaneDokumenty.Where(d => d.DokId == dokument.Id).FirstOrDefault();
                    if (znalezionyDokument == null)
                    {
                        wynik.Add(dokument);
                    }
                }                
            }
            return wynik;
        }

        /// <summary>
        /// Sets Wykonany together with Bledny, so the document counts as finished but erroneous.
        /// ZrealizujOdlozonyDokument treats such a predecessor as blocking its successors.
        /// </summary>
        public static void OznaczJakoBledny(OdlozonyDokument dokument)
        {
            dokument.BledyRaportowania = "Oznaczony jako błędny przez użytkownika";
            dokument.Bledny = true;
            dokument.Wykonany = true;
            dokument.Save();
        }

        /// <summary>
        /// Same marking as the OdlozonyDokument overload, for the realization record type.
        /// </summary>
        public static void OznaczJakoBledny(OdlozonaRealizacjaDokumentu dokument)
        {
            dokument.BledyRaportowania = "Oznaczony jako błędny przez użytkownika";
            dokument.Bledny = true;
            dokument.Wykonany = true;
            dokument.Save();
        }

        /// <summary>
        /// Clears the error text and both flags so the document can be picked up for processing
        /// again. GotowyDoProcesowania is left as it was.
        /// </summary>
        public static void PonowRealizacjeOdlozonegoRaportu(OdlozonyDokument dokument)
        {
            dokument.BledyRaportowania = string.Empty;
            dokument.Bledny = false;
            dokument.Wykonany = false;
            dokument.Save();
        }

        /// <summary>
        /// Same reset as the OdlozonyDokument overload, for the realization record type.
        /// </summary>
        public static void PonowRealizacjeOdlozonegoRaportu(OdlozonaRealizacjaDokumentu dokument)
        {
            dokument.BledyRaportowania = string.Empty;
            dokument.Bledny = false;
            dokument.Wykonany = false;
            dokument.Save();
        }

        /// <summary>
        /// Creates tracking records for delivery batches received on the order's incoming
        /// documents. It then recomputes each open batch's remaining quantity from what the order's
        /// outgoing documents consumed.
        /// </summary>
        public static void PrzeliczDostawyDlaZlecenia(XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            var sesja = zlecenieProdukcyjne.Session;
            // This reads the delivery ids of every DostawaDlaTowarZlecenia visible in the session,
            // not only those of this order. A delivery id already tracked anywhere is never added
            // again.
            var idDostawDoPrzeliczenia = sesja.Query<DostawaDlaTowarZlecenia>().Select(d => d.IdDostawy).ToList();
            var towarZlecenia = ZleceniaSerwis.WyszukujTowarZlecenia(zlecenieProdukcyjne.Towar, zlecenieProdukcyjne.Zlecenie);
            if (towarZlecenia != null)
            {
                foreach (XpoDokumenty dok in zlecenieProdukcyjne.Dokumenty)
                {
                    if (dok.Typ == TypDokumentu.Przychodowy)
                    {
                        foreach (var poz in dok.Pozycje)
                        {
                            // Only lines that carry both a batch number and a positive delivery id
                            // become tracked deliveries.
                            if(!string.IsNullOrEmpty(poz.NumerPartii) && poz.IdDostawy > 0)
                            {
                                if (!idDostawDoPrzeliczenia.Contains(poz.IdDostawy))
                                {
                                    var nowaDostawa = new DostawaDlaTowarZlecenia(sesja);
                                    nowaDostawa.Towar = towarZlecenia;
                                    towarZlecenia.DostawyDlaTowaru.Add(nowaDostawa);
                                    nowaDostawa.IloscZDostawy = poz.Ilosc;
                                    // A new batch starts with its full received quantity as
                                    // remaining; the second pass below lowers it.
                                    nowaDostawa.IloscPozostala = nowaDostawa.IloscZDostawy;
                                    nowaDostawa.IdDostawy = poz.IdDostawy;
                                    nowaDostawa.KodDostawy = poz.NumerPartii;
                                    nowaDostawa.Save();                                    
                                }
                            }                            
                        }
                    }
                }
            }
            // Open batches are those of the whole order (matched through Towar.Zlecenie) whose
            // remaining quantity is unset or still positive. Batches already at zero are not
            // recalculated.
            var dostawyDlaTowaru = sesja.Query<DostawaDlaTowarZlecenia>().Where(d => d.Towar.Zlecenie == zlecenieProdukcyjne.Zlecenie && (!d.IloscPozostala.HasValue || d.IloscPozostala > 0)).ToList();
            if (dostawyDlaTowaru.Count > 0)
            {
                // Total quantity consumed per delivery id, summed over every line of every
                // outgoing document of the production order.
                var sumaDokumentow = new Dictionary<int, decimal>();
                foreach (XpoDokumenty dok in zlecenieProdukcyjne.Dokumenty)
                {
                    if (dok.Typ == TypDokumentu.Rozchodowy)
                    {
                        foreach (var poz in dok.Pozycje)
                        {
                            if (poz.IdDostawy > 0)
                            {
                                if (!sumaDokumentow.ContainsKey(poz.IdDostawy))
                                {
                                    sumaDokumentow.Add(poz.IdDostawy, 0);
                                }
                                sumaDokumentow[poz.IdDostawy] += poz.Ilosc;
                            }
                        }
                    }
                }
                if (sumaDokumentow.Count > 0)
                {
                    var doZapisu = new List<DostawaDlaTowarZlecenia>();
                    foreach(var dostawaDlaTowaru in dostawyDlaTowaru)
                    {
                        if (sumaDokumentow.ContainsKey(dostawaDlaTowaru.IdDostawy))
                        {
                            // Remaining quantity is the received quantity minus consumption,
                            // floored at zero. For example, received 10 and consumed 4 gives 6,
                            // while consumed 12 gives 0 rather than -2.
                            dostawaDlaTowaru.IloscPozostala = Math.Max(dostawaDlaTowaru.IloscZDostawy - sumaDokumentow[dostawaDlaTowaru.IdDostawy], 0);
                            doZapisu.Add(dostawaDlaTowaru);
                        }
                    }
                    if (doZapisu.Count > 0)
                    {
                        // Only batches whose delivery id was actually consumed are saved, in one
                        // batch save.
                        sesja.Save(doZapisu);
                    }
                }
            }
        }

        public static EpilogDokumentu ZwrocEpilogDokumentu()
        {
            // A factory registration can replace the default epilog: the module configuration registers it as
            // IEpilogDokumentu. Without one, a plain instance is used.
            var epilog = FabrykaObiektow.Fabryka.GetInstance<IEpilogDokumentu>(false) as EpilogDokumentu;
            // The cast to EpilogDokumentu also falls back to the default when the registered
            // IEpilogDokumentu is of some other type.
            if (epilog == null)
            {
                epilog = new EpilogDokumentu();
            }
            return epilog;
        }

        /// <summary>
        /// Looks up a factory registration for the concrete PrologPozycji type and falls back to a
        /// plain instance, so a fresh object is returned whenever nothing is registered.
        /// </summary>
        public static PrologPozycji ZwrocPrologPozycji()
        {
            var prolog = FabrykaObiektow.Fabryka.GetInstance<PrologPozycji>(false);
            if(prolog==null)
            {
                prolog = new PrologPozycji();
            }
            return prolog;
        }

        /// <summary>
        /// Deletes each document in turn through UsunDokument. An exception stops the loop, and the
        /// documents already handled stay deleted.
        /// </summary>
        public static void UsunDokumenty(Session sesja, IEnumerable<XpoDokumenty> dokumenty, bool usunZMagazynu)
        {
            foreach(XpoDokumenty dok in dokumenty)
            {
                DokumentySerwis.UsunDokument(dok, usunZMagazynu);
            }
        }

        /// <summary>
        /// Convenience overload that issues the document with an empty category.
        /// </summary>
        public static DokumentIdentyfikatory WystawDokument(TypDokumentu typDokumentu, ZawDok[] zawartoscDokumentu, string kodKontrahenta, int magazyn, int magazynDocelowy, string opisDokumentu)
        {
            return DokumentySerwis.WystawDokument(typDokumentu, zawartoscDokumentu, kodKontrahenta, magazyn, magazynDocelowy, opisDokumentu, string.Empty);
        }

        /// <summary>Issues the document with the argument names that the add-on API facade passes.</summary>
        public static DokumentIdentyfikatory WystawDokument(TypDokumentu typ, string kontrahent, int idMagazynu, int idMagDoceleowego, ZawDok[] pozycje, string opisDokumentu)
        {
            return DokumentySerwis.WystawDokument(typ, pozycje, kontrahent, idMagazynu, idMagDoceleowego, opisDokumentu);
        }

        /// <summary>
        /// Issues a document that is not tied to any order, reservation or deferred document; every
        /// optional context argument is null.
        /// </summary>
        public static DokumentIdentyfikatory WystawDokument(TypDokumentu typDokumentu, ZawDok[] zawartoscDokumentu, string kodKontrahenta, int magazyn, int magazynDocelowy, string opisDokumentu, string kategoria)
        {
            return DokumentySerwis.WystawDokument(typDokumentu, zawartoscDokumentu, kodKontrahenta, magazyn, magazynDocelowy, opisDokumentu, kategoria, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Issues one document in the warehouse system and returns its id, number and warehouse.
        /// The prolog may rewrite the lines before they are sent, and the epilog carries the order
        /// and deferred-document context into PutDok. No local XpoDokumenty is created here;
        /// callers that need one build it from the returned identifiers.
        /// </summary>
        public static DokumentIdentyfikatory WystawDokument(TypDokumentu typDokumentu, ZawDok[] zawartoscDokumentu, string kodKontrahenta, int magazyn, int magazynDocelowy, string opisDokumentu, string kategoria, XpoZlecenia zlecenie, XpoZleceniaProdukcyjne zlecenieProdukcyjne, int? idOperatoraMagazynowego = null, XpoDokumenty dokumentRezerwacji = null, OdlozonyDokument odlozonyDokument = null, EpilogDokumentu nadpisujacyEpilogDokumentu = null, string numerOryginalny = null, bool czyWyswietlicDokumentPoZapisaniu = false)
        {
            int parentDocId = 0;
            string parentDocNr = "";
            // A reservation document becomes the parent of the new document in the warehouse
            // system. Without one, the parent id stays 0 and the number stays empty.
            if(dokumentRezerwacji != null)
            {
                parentDocId =dokumentRezerwacji.DokId;
                parentDocNr = dokumentRezerwacji.Numer;
            }
            int dokId = 0;
            string dokNr;
            decimal wartosc = 0m;
            decimal po;

            var prolog = ZwrocPrologPozycji();
            // The prolog receives the lines by ref and its WykonajProlog result replaces them.
            // Everything after this point, including the trace log, sees the rewritten lines.
            prolog.InicjalizujProlog(zlecenieProdukcyjne, 0, ref zawartoscDokumentu, typDokumentu, ZrodloDokumentu.AlrizoERP, TypPrzychodu.Zakupu);
            prolog.OdlozonyDokument = odlozonyDokument;
            zawartoscDokumentu = prolog.WykonajProlog();

            // A caller-supplied epilog wins over the factory one. Its Zlecenie, ZlecenieProd,
            // OdlozonyDokument and TypDokumentu are overwritten here in either case.
            var epilog = nadpisujacyEpilogDokumentu == null ? ZwrocEpilogDokumentu() : nadpisujacyEpilogDokumentu;
            epilog.Zlecenie = zlecenie;
            epilog.ZlecenieProd = zlecenieProdukcyjne;
            epilog.OdlozonyDokument = odlozonyDokument;
            epilog.TypDokumentu = typDokumentu;

            // The document type is mapped to the warehouse system's main symbol for that type,
            // with surrounding spaces trimmed.
            var symbolDokumentu = Param.GetMainTypDokumentu(typDokumentu).Trim();

            // Tracing happens only when there is at least one line to log.
            if (zawartoscDokumentu != null && zawartoscDokumentu.Length > 0)
            {
                var logger = new Logger("WystawianieDokumentu");
                logger.Trace($"symbolDokumentu : {symbolDokumentu}");
                logger.Trace($"magazyn : {magazyn}");
                logger.Trace($"magazyn docelowy: {magazynDocelowy}");
                logger.Trace($"parentDokId : {parentDocId}");
                logger.Trace($"parentDokNr : {parentDocNr}");
                logger.Trace("Zawartosc dokumentu :");
                foreach(var poz in zawartoscDokumentu)
                {
                    logger.Trace(poz.ToString());
                }
            }

            var dokumentMagazynowyPowiazanyNadrzedny = new List<int> { parentDocId };
            // PutDok takes the lines by ref and fills dokId, dokNr, value and po. Only the id and
            // number are used; the value and po outputs are discarded.
            Db.Mag.PutDok(symbolDokumentu, kategoria, dokumentMagazynowyPowiazanyNadrzedny, magazyn, ref zawartoscDokumentu, opisDokumentu, out dokId, out dokNr, out wartosc, out po, kodKontrahenta, magazynDocelowy, false, epilog, false, czyWyswietlicDokumentPoZapisaniu, null, null, idOperatoraMagazynowego, numerOryginalny);
            if(odlozonyDokument != null)
            {
                // The deferred document's Podtytul is written to the new document's Podtytul field
                // after issuing, addressed by id and number.
                Db.Mag.UstawWartoscPolaDokumentu(dokId, "Podtytul", dokNr, odlozonyDokument.Podtytul);
            }

            if (dokumentRezerwacji != null)
            {
                // After stock has been moved against a reservation, the reservation's local record
                // is resynchronised. If the warehouse no longer has it, the local record is
                // deleted instead.
                AktualizujDokument(dokumentRezerwacji);
            }

            var dokIdent = new DokumentIdentyfikatory();
            dokIdent.IdDokumentu = dokId;
            dokIdent.NumerDokumentu = dokNr;
            dokIdent.IdMagazynu = magazyn;
            return dokIdent;
        }

        /// <summary>
        /// Issues one reservation document per warehouse found in the lines, each through SetZam
        /// with NadpiszIloscDlaIstniejacych. It returns their identifiers in the order the
        /// warehouses first appear in the input.
        /// </summary>
        public static List<DokumentIdentyfikatory> WystawDokumentyRezerwacji(ZawDok[] zawartosc, EpilogDokumentu epilogDokumentu = null, PrologPozycji prologPozycji = null, bool czyBlokowacStan = true)
        {
            var wynik = new List<DokumentIdentyfikatory>();

            var typRezerwacji = TypDokumentu.Rezerwacja;
            // All reservations go out under the main symbol of the ZamowienieRezerwacji type,
            // while the prolog and epilog are told the type is Rezerwacja.
            var symbolObslugujacyRezerwacje = Param.GetMainTypDokumentu(TypDokumentu.ZamowienieRezerwacji);

            // Groups the lines by IdMagazynu, keeping input order within each warehouse.
            var rezerwowaneKombinacjeDlaKtorychWystawialemListyRezerwacji = new Dictionary<int, List<ZawDok>>();
            foreach(var poz in zawartosc)
            {
                if (rezerwowaneKombinacjeDlaKtorychWystawialemListyRezerwacji.ContainsKey(poz.IdMagazynu))
                {
                    rezerwowaneKombinacjeDlaKtorychWystawialemListyRezerwacji[poz.IdMagazynu].Add(poz);
                }
                else
                {
                    rezerwowaneKombinacjeDlaKtorychWystawialemListyRezerwacji.Add(poz.IdMagazynu, new List<ZawDok>{poz});
                }
            }

            foreach (var dokument in rezerwowaneKombinacjeDlaKtorychWystawialemListyRezerwacji)
            {
                var zawartoscDokumentu = dokument.Value.ToArray();
                var kategoria = "Rezerwacja składników";
                var magazyn = dokument.Key;
                var dokNr = "";
                var dokId = 0;

                XpoDokumenty dokumentRezerwacjiProg = null;
                // A non-positive warehouse id throws before the try block, so this exception is
                // not rewrapped. Reservations issued for earlier warehouses remain in place.
                if (magazyn < 1)
                {
                    throw new InvalidOperationException("Błędny ID magazynu");
                }
                decimal wartosc;
                try
                {
                    // A caller-supplied epilog or prolog replaces the factory one and is reused
                    // for every warehouse. The properties set on it here are reset on each pass.
                    var epilog = ZwrocEpilogDokumentu();
                    if (epilogDokumentu != null)
                    {
                        epilog = epilogDokumentu;
                    }

                    epilog.Zlecenie = null;
                    epilog.ZlecenieProd = null;
                    epilog.TypDokumentu = TypDokumentu.Rezerwacja;

                    var prolog = ZwrocPrologPozycji();
                    if (prologPozycji != null)
                    {
                        prolog = prologPozycji;
                    }
                    prolog.InicjalizujProlog(null, 0M, ref zawartoscDokumentu, typRezerwacji, ZrodloDokumentu.AlrizoERP, TypPrzychodu.Zakupu);
                    zawartoscDokumentu = prolog.WykonajProlog();

                    // dokId starts at 0 and dokNr empty; SetZam fills both by ref with the
                    // reservation it created or updated.
                    SetZam(symbolObslugujacyRezerwacje, ref dokId, ref dokNr, "REZERWACJA", magazyn, ref zawartoscDokumentu, kategoria, out wartosc, true, false, epilog, czyBlokowacStan, SposobAktualizacjiZamowienia.NadpiszIloscDlaIstniejacych);
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown as InvalidOperationException whose message is the
                    // full text of the original exception, stack trace included. The original is
                    // not attached as InnerException.
                    throw new InvalidOperationException(ex.ToString());
                }

                var dokIdent = new DokumentIdentyfikatory();
                dokIdent.IdDokumentu = dokId;
                dokIdent.NumerDokumentu = dokNr;
                dokIdent.IdMagazynu = magazyn;
                wynik.Add(dokIdent);
            }

            return wynik;
        }

        /// <summary>
        /// Creates or updates a reservation (order) document through Db.Mag.SetZam. When
        /// argCzyBlokStan is set, the requested quantities are first capped so that no more is
        /// reserved than is free in stock plus what the existing reservation argDokId already
        /// holds.
        /// </summary>
        public static void SetZam(string argTypDok, ref int argDokId, ref string argDokNr, string argKontrah, int argMag, ref ZawDok[] argZawDok, string argOpis, out decimal argWart, bool argCzyTylkoStan, bool argAddRez, IEpilogDokumentu argEpilog, bool argCzyBlokStan, SposobAktualizacjiZamowienia sposobAktualizacjiPozycji = SposobAktualizacjiZamowienia.DodajIloscDlaIstniejacych)
        {
            if (argCzyBlokStan)
            {
                var idTowarow = argZawDok.Select(t => t.TowId).ToList();
                var idMagazynow = argZawDok.Select(t => t.IdMagazynu).Distinct().ToList();

                // Stock is fetched for every good in the lines and every distinct warehouse on the
                // lines. The global config decides whether reservations above stock are counted.
                var stanyWszystkichTowarow = StanySerwis.PobierzStanyPlusRezerwacjeDlaTowarowIMagazynow(idTowarow, idMagazynow, KonfigAplikacjiGlobalny.PobierzKonfig().UwzgledniajRezerwacjePonadStanPrzySprawdzaniuStanu).ToList();
                var zawartoscDokumentuRezerwacji = new List<ZawDok>();
                var idRezerwacji = argDokId;
                // A separate new session is used only to read the existing reservation document's
                // lines; it is disposed before SetZam runs.
                using (var session = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var dokumentRezerwacji = session.Query<XpoDokumenty>().Where(d => d.DokId == idRezerwacji).FirstOrDefault();
                    if (dokumentRezerwacji != null)
                    {
                        zawartoscDokumentuRezerwacji.AddRange(dokumentRezerwacji.Pozycje.Select(p => p.ZwrocPozycjeDokumentu()).ToList());
                        if (sposobAktualizacjiPozycji == SposobAktualizacjiZamowienia.NadpiszIloscDlaIstniejacych)
                        {
                            // In overwrite mode, each request grows by what the existing
                            // reservation already holds for that good. For example, 5 requested
                            // with 3 already reserved becomes 8, and the trim below then limits
                            // the total.
                            for (int i = 0; i < argZawDok.Length; i++)
                            {
                                var idPozycji = argZawDok[i].TowId;
                                var iloscNaIstniejacychRezerwacjach = zawartoscDokumentuRezerwacji.Where(z => z.TowId == idPozycji).Sum(z => z.Ilosc);
                                argZawDok[i].Ilosc = argZawDok[i].Ilosc + iloscNaIstniejacychRezerwacjach;
                            }
                        }
                    }
                }

                // The trim uses argMag for stock lookup, not each line's own IdMagazynu. It may
                // drop lines entirely, so SetZam can receive fewer lines than were passed in.
                argZawDok = PrzytnijZawartoscDokumentuDoStanow(argZawDok, stanyWszystkichTowarow, argMag, zawartoscDokumentuRezerwacji);
            }

            Db.Mag.SetZam(argTypDok, ref argDokId, ref argDokNr, argKontrah, argMag, ref argZawDok, argOpis, out argWart, argCzyTylkoStan, argAddRez, argEpilog, argCzyBlokStan);
        }

        /// <summary>
        /// Caps each line at the free stock of its good in magId plus the quantity already on the
        /// reservation, then drops lines that end at zero or below. For example, requested 8, free
        /// 2 and reserved 3 gives 5.
        /// </summary>
        public static ZawDok[] PrzytnijZawartoscDokumentuDoStanow(ZawDok[] zawartoscDokumentu, List<StanMagazynowyPlusRezerwacjeTowaru> stany, int magId, List<ZawDok> zawartoscDokumentuRezerwacji)
        {
            List<ZawDokumentu> zawartoscDokumentuAlrizo = zawartoscDokumentu.Select(p => new ZawDokumentu(p)).ToList();
            foreach (var pozycja in zawartoscDokumentuAlrizo)
            {
                // With no stock row for this warehouse and good, free stock counts as zero.
                var posInStan = stany.FirstOrDefault(s => s.IdMagazynu == magId && s.IdTowaruWSystemiMagazynowym == pozycja.TowId)?.IloscWolna ?? 0m;
                // Reads the quantity of the first reservation line for this good. Other lines for
                // the same good are not added.
                decimal iloscRezerwacji = zawartoscDokumentuRezerwacji.FirstOrDefault(p => p.TowId == pozycja.TowId).Ilosc;
                pozycja.Ilosc = Math.Min(pozycja.Ilosc, posInStan + iloscRezerwacji);
            }

            // Lines are converted to ZawDokumentu to be edited and back to ZawDok; any line with a
            // non-positive quantity is left out of the result.
            zawartoscDokumentu = zawartoscDokumentuAlrizo.Select(p => new ZawDok(p)).Where(p => p.Ilosc > 0m).ToArray();

            return zawartoscDokumentu;
        }

        /// <summary>
        /// Issues one document per warehouse in the lines for a production order, and records a
        /// local XpoDokumenty for each. All of them share one realization Guid, so
        /// ZatwierdzDokumentyDlaSesji or PosprzatajBledneDokumentyDlaSesji can handle them
        /// together.
        /// </summary>
        public static List<DokumentIdentyfikatory> WystawDokumentyDlaZlecenia(TypDokumentu typDokumentu, ZawDok[] zawartoscDokumentu, string kodKontrahenta, int magazyn, int magazynDocelowy, string opisDokumentu, string kategoria, XpoZlecenia zlecenie, XpoZleceniaProdukcyjne zlecenieProdukcyjne, decimal? naIlosc, Guid? guidRealizacji)
        {
            if (!guidRealizacji.HasValue)
            {
                // Without a caller Guid, a fresh one groups just this call's documents.
                guidRealizacji = Guid.NewGuid();
            }

            var wynik = new List<DokumentIdentyfikatory>();

            foreach (var pozycjePoMagazynie in from zaw in zawartoscDokumentu group zaw by zaw.IdMagazynu into pozycjePoMagazynie select pozycjePoMagazynie)
            {
                int idMagazynu = pozycjePoMagazynie.Key;
                ZawDok[] tmp = pozycjePoMagazynie.ToArray();
                // Null code, description and category are sent as empty strings. Every group uses
                // the same magazynDocelowy.
                DokumentIdentyfikatory dokument = DokumentySerwis.WystawDokument(typDokumentu, tmp, kodKontrahenta ?? string.Empty, idMagazynu, magazynDocelowy, opisDokumentu ?? string.Empty, kategoria ?? string.Empty, zlecenie, zlecenieProdukcyjne, null, null, null, null, null, false);
                XpoDokumenty dok = new XpoDokumenty(zlecenieProdukcyjne.Session)
                {
                    Typ = typDokumentu,
                    Zrodlo = ZrodloDokumentu.AlrizoERP,
                    Ilosc = naIlosc ?? 0m,
                    Numer = dokument.NumerDokumentu,
                    DokId = dokument.IdDokumentu
                };

                if (zlecenieProdukcyjne != null)
                {
                    dok.ZlecProd = zlecenieProdukcyjne;
                    zlecenieProdukcyjne.Dokumenty.Add(dok);
                }
                dok.SGuid = guidRealizacji.Value;
                // The record is saved unconfirmed (Zatwierdzony is not set here).
                dok.Save();

                wynik.Add(dokument);
            }

            return wynik;
        }


        /// <summary>
        /// Processes one deferred document: predecessors must be done and error-free, outgoing
        /// lines get delivery ids and a stock check, and incoming lines absorb extra costs. Lines
        /// are then issued per warehouse under one realization Guid. On success, the deferred
        /// document is marked done, its cached reservations are released, a waiting dependent
        /// document may be unlocked, and the issued documents are confirmed; on any exception they
        /// are deleted and the exception is rethrown.
        /// </summary>
        public static void ZrealizujOdlozonyDokument(OdlozonyDokument odlozonyDokument)
        {
            // A predecessor that is unfinished or marked erroneous blocks processing. The document
            // is flagged not ready and returns without Wykonany being set, so it can be retried
            // later.
            if (odlozonyDokument.PoprzedzajaceDokumenty.Any(d => d.Wykonany == false || d.Bledny == true))
            {
                odlozonyDokument.PoprzedzajaceDokumenty.ToList().ForEach(d => logger.Trace($"Poprzedzający dokument : {d.Oid}"));
                odlozonyDokument.BledyRaportowania = "Nie mogę przetwarzać dokumentu  -są poprzedzające";
                odlozonyDokument.GotowyDoProcesowania = false;
                odlozonyDokument.Save();
                logger.Info($"Nie mogę przetwarzać dokumentu {odlozonyDokument.Oid} - są poprzedzające");
                return;
            }

            if (odlozonyDokument.Typ == TypDokumentu.Rozchodowy)
            {
                // Delivery ids are filled in from batch codes before the stock check and grouping,
                // so later steps see the saved ids.
                uzupelnijIdDostawSkladnikowNaPodstawieKodowDostaw(odlozonyDokument);
            }
            var zlecenieProdukcyjne = odlozonyDokument.ZlecenieProdukcyjne;
            Guid guidRealizacji = Guid.NewGuid();
            Session sesja = odlozonyDokument.Session;

            var pozycjeDoRealizacji = odlozonyDokument.Pozycje.ToList();

            // Grouping is deferred LINQ over the already-materialised list and is enumerated only
            // in the processing loop below.
            var pozycjePoMagazynach = from pdok in pozycjeDoRealizacji group pdok by pdok.IdMagazynu into pozycjePoMagazynie select pozycjePoMagazynie;

            decimal dodatkoweKoszty = 0M;
            if (odlozonyDokument.Typ == TypDokumentu.Przychodowy)
            {
                // Extra costs are the total value of cost documents generated by the predecessors.
                // Only incoming documents use them.
                dodatkoweKoszty = odlozonyDokument.PoprzedzajaceDokumenty.Where(d => d.WygenerowaneDokumenty.Any()).SelectMany(d => d.WygenerowaneDokumenty).Where(d => d.CzyDokumentKosztowy).Sum(d => d.Wartosc);
            }
            if (odlozonyDokument.Typ == TypDokumentu.Rozchodowy)
            {
                var zawartoscRealizacji = pozycjeDoRealizacji.Select(s => s.ZwrocPozycjeDokumentu()).ToArray();
                Dictionary<int, StanSkladnikaRozszerzony> stanySkladnikow = new Dictionary<int, StanSkladnikaRozszerzony>();

                // wyzerowanie czy ma zwalniac rezerwacje
                bool czyZwalnac = false;
                string zwalnianieRezerwacjiWOdlozonychDokumentach = System.Configuration.ConfigurationManager.AppSettings["czyZwalniacRezerwacje"];
                if (!string.IsNullOrEmpty(zwalnianieRezerwacjiWOdlozonychDokumentach))
                {                    
                    // bool.TryParse accepts only true or false, in any letter case. Any other
                    // value leaves czyZwalnac false.
                    bool.TryParse(zwalnianieRezerwacjiWOdlozonychDokumentach, out czyZwalnac);
                }

                WynikWeryfikacjiStanow wynik = null;
                if (zlecenieProdukcyjne != null)
                {
                    // With a production order, the check is made against the order's state and may
                    // count releasable reservations. Without one, a plain stock check is used.
                    wynik = StanySerwis.SprawdzStan(zlecenieProdukcyjne, zawartoscRealizacji, czyZwalnac, false);
                }
                else
                {
                    wynik = StanySerwis.SprawdzStan(zawartoscRealizacji, false);
                }

                // On a shortage the document is marked done and erroneous, with one error line per
                // good whose Braki is positive, and an error event is recorded. Nothing is issued
                // in the warehouse system.
                if (!wynik.StanPoprawny)
                {
                    var bledny = new StringBuilder();
                    bledny.AppendLine("Brak wystarczającej ilości składników");

                    var wszystkieBraki = wynik.WypelnioneStanyTowarow.Where(s => s.Braki > 0);
                    foreach (var brak in wszystkieBraki)
                    {
                        bledny.AppendLine(brak.ToString());
                    }

                    odlozonyDokument.BledyRaportowania = bledny.ToString();
                    odlozonyDokument.Wykonany = true;
                    odlozonyDokument.Bledny = true;
                    odlozonyDokument.Save();

                    var zdarzenie = new ZdarzenieOdlozonyDokument(sesja);
                    zdarzenie.Dokument = odlozonyDokument;
                    zdarzenie.TypZdarzenia = Zdarzenie.TypZdarzeniaEnum.Blad;
                    zdarzenie.Opis = $"Wystąpił błąd przy przy przetwarzaniu odłożonego dokumentu dla zlecenia : {odlozonyDokument?.ZlecenieProdukcyjne?.PelnyNumer}";
                    zdarzenie.Save();
                    return;
                }
            }

            // Collects the notes from delivery verification for all warehouses; it ends up in
            // UwagiZPrzetwarzania.
            var guidyProcesowania = new StringBuilder();
            try
            {
                foreach (var pozycjePoMagazynie in pozycjePoMagazynach)
                {
                    int idMagazynu = pozycjePoMagazynie.Key;

                    if(odlozonyDokument.Typ == TypDokumentu.Rozchodowy)
                    {
                        var zawartoscRealizacji = pozycjePoMagazynie.ToList().Select(poz => poz.ZwrocPozycjeDokumentu()).ToArray();

                        // Verification may clear delivery ids or split lines that exceed a
                        // delivery's remaining quantity, so the line list can grow here.
                        var poprawneDostawy = ZweryfikujDostepnoscDostawDlaPozycjiDokumentu(zawartoscRealizacji, guidyProcesowania);

                        // Lines tied to "P" deliveries are issued first, then the "M" lines of
                        // the same warehouse on a document of their own.
                        var pozycjePrzyjeciaMagazynowego = poprawneDostawy.Where(poz => poz.Typ == "P").ToList();
                        var pozycjeMagazynowe = poprawneDostawy.Where(poz => poz.Typ == "M").ToList();


                        // Only lines whose Typ is "P" or "M" are issued; lines with any other Typ
                        // value produce no document.
                        if (pozycjePrzyjeciaMagazynowego != null && pozycjePrzyjeciaMagazynowego.Count > 0)
                        {
                            var efektywnyDokument = pozycjePrzyjeciaMagazynowego.ToArray();

                            XpoDokumenty rezerwacjaNaUzycie = null;
                            if (zlecenieProdukcyjne != null)
                            {
                                // The reservation of the matching type and warehouse, if the order
                                // has one, becomes the parent of the issued document, and its
                                // local record is resynchronised afterwards.
                                rezerwacjaNaUzycie = zlecenieProdukcyjne.GetDokRez("P", false, false, idMagazynu);
                            }

                            RealizacjaOdlozonegoDokumentu(odlozonyDokument, efektywnyDokument, idMagazynu, zlecenieProdukcyjne, guidRealizacji, rezerwacjaNaUzycie);
                        }
                        if (pozycjeMagazynowe != null && pozycjeMagazynowe.Count > 0)
                        {
                            var efektywnyDokument = pozycjeMagazynowe.ToArray();

                            XpoDokumenty rezerwacjaNaUzycie = null;
                            if (zlecenieProdukcyjne != null)
                            {
                                rezerwacjaNaUzycie = zlecenieProdukcyjne.GetDokRez("M", false, false, idMagazynu);
                            }

                            RealizacjaOdlozonegoDokumentu(odlozonyDokument, efektywnyDokument, idMagazynu, zlecenieProdukcyjne, guidRealizacji, rezerwacjaNaUzycie);
                        }
                    }
                    else
                    {
                        var zawartoscRealizacji = pozycjePoMagazynie.ToArray().Select(s => s.ZwrocPozycjeDokumentu()).ToArray();

                        if (dodatkoweKoszty > 0)
                        {
                            // Despite its name, this sums quantities, not values; the extra cost
                            // is spread per unit of quantity.
                            var sumaWartosciPW = zawartoscRealizacji.Sum(poz => poz.Ilosc);
                            var sumaWartosci = zawartoscRealizacji.Sum(zD => zD.Ilosc * zD.Cena);

                            if (sumaWartosciPW > 0M)
                            {
                                var nowaWartosc = sumaWartosci + dodatkoweKoszty;
                                logger.Trace($"Dodatkowe koszty : {dodatkoweKoszty}");
                                // Per-unit surcharge, rounded up to the goods price precision. For
                                // example, costs of 10 over 3 units at precision 2 gives 3.333…
                                // rounded up to 3.34.
                                var dodatkowyKosztPozycji = ObliczeniaMatematyczne.ZaokraglWGore(dodatkoweKoszty / sumaWartosciPW, TowarySerwis.PobierzPrecyzjeCenTowarow());
                                var zawartoscRealizacjiAlrizo = zawartoscRealizacji.Select(poz => new ZawDokumentu(poz)).ToList();
                                zawartoscRealizacjiAlrizo.ForEach(zD =>
                                {
                                    zD.Cena = zD.Cena + dodatkowyKosztPozycji;
                                });
                                // Rounding up can overshoot, so the lines are then adjusted to
                                // make their total equal the original value plus the extra costs
                                // exactly.
                                cenyDokumentowSerwis.ZaokraglPozycjeDoWartosci(zawartoscRealizacjiAlrizo, nowaWartosc, sesja);
                                zawartoscRealizacji = zawartoscRealizacjiAlrizo.Select(poz => new ZawDok(poz)).ToArray();
                            }
                        }

                        RealizacjaOdlozonegoDokumentu(odlozonyDokument, zawartoscRealizacji, idMagazynu, zlecenieProdukcyjne, guidRealizacji, null);
                    }
                }

                if (zlecenieProdukcyjne != null)
                {
                    // The order is recalculated from its documents only after every warehouse
                    // group has been issued.
                    ZleceniaProdukcyjneSerwis.PrzeliczZlecenieNaPodstawieDokumentow(zlecenieProdukcyjne);
                }

                odlozonyDokument.Wykonany = true;
                odlozonyDokument.Bledny = false;
                odlozonyDokument.BledyRaportowania = string.Empty;
                odlozonyDokument.UwagiZPrzetwarzania = guidyProcesowania.ToString();

                // Stock and delivery reservations that the cache held for this deferred document
                // are released once it has been executed.
                CacheStanySerwis.UsunRezerwacjePodDokument(odlozonyDokument, sesja);
                CacheDostawSerwis.UsunRezerwacjePodDokument(odlozonyDokument, sesja);

                odlozonyDokument.Save();
                if (odlozonyDokument.DokumentZalezny != null)
                {
                    // The dependent document is unlocked only if it is not yet ready and every one
                    // of its predecessors is now done and error-free.
                    if (!odlozonyDokument.DokumentZalezny.GotowyDoProcesowania)
                    {
                        var noweRodzenstwo = odlozonyDokument.DokumentZalezny;
                        if (!noweRodzenstwo.PoprzedzajaceDokumenty.Any(d => d.Wykonany == false || d.Bledny == true))
                        {
                            noweRodzenstwo.GotowyDoProcesowania = true;
                            noweRodzenstwo.Save();
                        }
                    }
                }

                // Confirmation comes last, so a failure anywhere above still leaves every document
                // of this Guid unconfirmed and removable by the cleanup below.
                DokumentySerwis.ZatwierdzDokumentyDlaSesji(guidRealizacji, sesja);
            }
            catch
            {
                // Deletes the unconfirmed documents of this Guid from the warehouse system and
                // locally, then rethrows the original exception unchanged.
                DokumentySerwis.PosprzatajBledneDokumentyDlaSesji(guidRealizacji, sesja);
                throw;
            }
        }

        /// <summary>
        /// For lines that have a batch code but no delivery id, picks the delivery of that good and
        /// batch with the largest remaining quantity, restricted to the line's warehouse when that
        /// id is positive. Lines with no matching delivery keep id 0.
        /// </summary>
        private static void uzupelnijIdDostawSkladnikowNaPodstawieKodowDostaw(OdlozonyDokument odlozonyDokument)
        {
            var pozycje = odlozonyDokument.Pozycje.ToList();
            foreach (var poz in pozycje)
            {
                if (!string.IsNullOrEmpty(poz.NumerPartii) && poz.IdDostawy == 0)
                {
                    int? idMagazynuDostawy = null;
                    if (poz.IdMagazynu > 0)
                    {
                        idMagazynuDostawy = poz.IdMagazynu;
                    }
                    var dostawyPoIloscSortowane = Db.Mag.KonkretnyMagazyn.PobierzDostawyTowaru(poz.Towar.TowId, poz.NumerPartii, idMagazynuDostawy).OrderByDescending(d => d.IloscPozostala);
                    var wybranaDostawa = dostawyPoIloscSortowane.FirstOrDefault();
                    if (wybranaDostawa != null)
                    {
                        poz.IdDostawy = wybranaDostawa.IdDostawy;
                        poz.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Checks each line's delivery against its remaining quantity. The input array is changed
        /// in place, and the returned list is the input lines followed by any split-off lines.
        /// </summary>
        public static List<ZawDok> ZweryfikujDostepnoscDostawDlaPozycjiDokumentu(ZawDok[] pozycjeDokumentu, StringBuilder uwagiZPrzetwarzania = null)
        {
            if (uwagiZPrzetwarzania == null)
            {
                uwagiZPrzetwarzania = new StringBuilder();
            }
            var dodatkowePozycje = new List<ZawDok>();
            var pozycjeZidDostawy = pozycjeDokumentu.Where(d => d.IdDostawy > 0).ToList();
            var idDostaw = pozycjeZidDostawy.Select(d => d.IdDostawy).ToArray();
            List<Dostawa> wszystkieDostawy = new List<Dostawa>();
            // Deliveries are read first from the local cache table in a new session.
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var dostawyCache = sesja.Query<CacheDostawa>().Where(d => idDostaw.Contains(d.IdDostawy));
                wszystkieDostawy.AddRange(dostawyCache.Select(d => d.ZwrocDostawe()));
            }
            // Falls back to the warehouse system only when the cache found none of the requested
            // deliveries at all; if some were found, missing ones are not looked up there.
            if (wszystkieDostawy.Count == 0)
            {
                if (idDostaw != null && idDostaw.Length > 0)
                {
                    wszystkieDostawy = Db.Mag.KonkretnyMagazyn.PobierzDostawy(idDostaw);
                }
            }

            for (int i = 0; i < pozycjeDokumentu.Length; i++)
            {
                var poz = pozycjeDokumentu[i];
                if (poz.IdDostawy != 0)
                {
                    var wybranaDostawa = wszystkieDostawy.Where(d => d.IdDostawy == poz.IdDostawy).FirstOrDefault();

                    // An unknown or used-up delivery is removed from the line, which then proceeds
                    // without one.
                    if (wybranaDostawa == null || wybranaDostawa.IloscPozostala <= 0)
                    {
                        pozycjeDokumentu[i].IdDostawy = 0;
                        uwagiZPrzetwarzania.AppendLine($"Wyczyscilem dostawe dla twoaru {poz.Kod}");
                    }
                    else
                    {
                        // A line larger than the delivery's remainder is capped to it, and a line
                        // for the difference with no delivery is added. For example, 10 against 6
                        // remaining gives 6 on the delivery plus 4 without.
                        if (poz.Ilosc > wybranaDostawa.IloscPozostala)
                        {
                            var roznica = poz.Ilosc - wybranaDostawa.IloscPozostala;
                            pozycjeDokumentu[i].Ilosc = wybranaDostawa.IloscPozostala;
                            var dodatkowaPoz = poz;
                            dodatkowaPoz.Ilosc = roznica;
                            dodatkowaPoz.IdDostawy = 0;
                            dodatkowePozycje.Add(dodatkowaPoz);
                            uwagiZPrzetwarzania.AppendLine($"Rozbilem pozycje na bez dostawy dla twoaru {poz.Kod}");
                        }
                    }
                }
            }

            var wynik = pozycjeDokumentu.ToList();
            wynik.AddRange(dodatkowePozycje);
            return wynik;
        }

        /// <summary>
        /// Issues one warehouse document for one group of a deferred document's lines. It records
        /// the document locally under the realization Guid, links it to the order and the deferred
        /// document, and then resynchronises its lines from the warehouse.
        /// </summary>
        private static void RealizacjaOdlozonegoDokumentu(OdlozonyDokument odlozonyDokument, ZawDok[] zawartoscDokumentu, int idMagazynu, XpoZleceniaProdukcyjne zlecenieProdukcyjne, Guid? guidRealizacji, XpoDokumenty dokumentRezerwacji)
        {
            if (!guidRealizacji.HasValue)
            {
                guidRealizacji = Guid.NewGuid();
            }

            DokumentIdentyfikatory dokument;

            // zlecenie wyprodukowania i koszty -> modyfikuje prace
            if (KonfigAplikacjiGlobalny.PobierzKonfig().PrzenosKosztBrakowNaProdukty && odlozonyDokument.Typ == TypDokumentu.Przychodowy && zlecenieProdukcyjne != null)
            {
                // Only deferred costs not yet realized are spread. When there are some, the lines'
                // prices are recomputed from their current value, total quantity and the deferred
                // document's income type.
                decimal odlozoneKoszty = zlecenieProdukcyjne.OdlozoneKoszty.Where(ok => ok.Zrealizowany == false).Sum(ok => ok.WartoscKosztu);
                if (odlozoneKoszty > 0)
                {
                    decimal dotychczasoweKoszty = zawartoscDokumentu.Sum(p => p.Cena * p.Ilosc);
                    decimal sumaPozycji = zawartoscDokumentu.Sum(p => p.Ilosc);
                    zawartoscDokumentu = zlecenieProdukcyjne.PrzeliczCeneDlaPozycjiDokumentuPW(sumaPozycji, odlozonyDokument.TypPrzychodu, odlozoneKoszty, dotychczasoweKoszty, zawartoscDokumentu);
                }
            }

            // The deferred document's IdMagazynu, or 0, becomes the target warehouse. A warehouse
            // operator is passed only when the employee has a positive warehouse-system id.
            dokument = DokumentySerwis.WystawDokument(odlozonyDokument.Typ, zawartoscDokumentu, odlozonyDokument.KodOdbiorcy ?? string.Empty, idMagazynu, odlozonyDokument.IdMagazynu ?? 0, odlozonyDokument.OpisDokumentu ?? string.Empty, odlozonyDokument.Kategoria ?? string.Empty, odlozonyDokument.ZlecenieProdukcyjne?.Zlecenie, odlozonyDokument.ZlecenieProdukcyjne, odlozonyDokument.Pracownik?.IdWSystemieMagazynowym > 0 ? (int?)odlozonyDokument.Pracownik.IdWSystemieMagazynowym : null, dokumentRezerwacji, odlozonyDokument);
            if (!string.IsNullOrEmpty(odlozonyDokument.NumerOryginalnyDokumentu))
            {
                // The original number and remarks are written to the issued document's fields
                // afterwards, addressed by id only.
                Db.Mag.UstawWartoscPolaDokumentu(dokument.IdDokumentu, "NumerOryginalny", null, odlozonyDokument.NumerOryginalnyDokumentu);
            }
            if (!string.IsNullOrEmpty(odlozonyDokument.Uwagi))
            {
                Db.Mag.UstawWartoscPolaDokumentu(dokument.IdDokumentu, "Uwagi", null, odlozonyDokument.Uwagi);
            }
            XpoDokumenty dok = new XpoDokumenty(odlozonyDokument.Session)
            {
                Typ = odlozonyDokument.Typ,
                Zrodlo = ZrodloDokumentu.AlrizoERP,
                TypPrzychodu = odlozonyDokument.TypPrzychodu,
                Ilosc = odlozonyDokument.Ilosc,
                Numer = dokument.NumerDokumentu,
                DokId = dokument.IdDokumentu
            };
            if (zlecenieProdukcyjne != null)
            {
                dok.ZlecProd = zlecenieProdukcyjne;
                zlecenieProdukcyjne.Dokumenty.Add(dok);
            }

            dok.SGuid = guidRealizacji.Value;
            dok.ZrodlowyOdlozonyDokument = odlozonyDokument;
            dok.Save();

            // Linking the record to the deferred document lets its successors find it, for example
            // as a cost document counted in their extra costs.
            odlozonyDokument.WygenerowaneDokumenty.Add(dok);

            // zlecenie wyprodukowania i koszty -> modyfikuje prace
            if (odlozonyDokument.TypPrzychodu == TypPrzychodu.Produkcja && KonfigAplikacjiGlobalny.PobierzKonfig().PrzenosKosztBrakowNaProdukty && zlecenieProdukcyjne != null)
            {
                // Deferred costs are marked realized against the new document only for production
                // income and only when the config option is on.
                KosztySerwis.ZrealizujOdlozoneKoszty(dok, zlecenieProdukcyjne);
            }

            // Pulls the issued lines and value from the warehouse system into the new local
            // record; local lines are not removed.
            AktualizujPozycjeDokumentu(dok);
        }

        /// <summary>
        /// Moves stock for lines that have an intermediate warehouse, issuing PW documents from the
        /// intermediate warehouse to each line's warehouse. It returns BrakPrzesuniecia when no
        /// line has one, BrakiTowarow when the order's balance cannot cover the move, and
        /// PoprawnePrzesuniecie otherwise.
        /// </summary>
        public static WynikPrzesuniecia WykonajPrzesuniecieMagazynoweNaSkladniki(XpoZleceniaProdukcyjne zlecProd, ZawDok[] listaRw, bool czyWyswietlacKomunikaty, Guid? guidRealizacji)
        {
            // wykonuje przesuniecie magazynowe - raport rozchodowy z zewnetrznego do wewnetrznego
            if (!guidRealizacji.HasValue)
            {
                guidRealizacji = Guid.NewGuid();
            }
            // Lazy query: it is enumerated again by Count and by each loop below.
            var rozchody = listaRw.Where(s => s.IdMagazynuPosredniego > 0);
            if (rozchody != null)
            {
                if (rozchody.Count() > 0)
                {
                    var przesuniecie = new List<ZawDok>();
                    foreach (ZawDok rw in rozchody)
                    {
                        var pozycjaPrzesuniecia = rw;
                        pozycjaPrzesuniecia.IdMagazynu = rw.IdMagazynuPosredniego;
                        przesuniecie.Add(pozycjaPrzesuniecia);
                    }
                    var stany = new Bilansowanie(zlecProd.Zlecenie);
                    // The check uses the lines re-pointed to the intermediate warehouse against
                    // the order's filled stock states; messages are shown only when requested.
                    if (!Bilansowanie.CheckStan(przesuniecie.ToArray(), stany.WypelnioneStanyTowarow))
                    {
                        if (czyWyswietlacKomunikaty)
                        {
                            stany.Braki();
                        }
                        return WynikPrzesuniecia.BrakiTowarow;
                    }
                    else
                    {
                        // Groups the lines by their IdMagazynu as the target warehouse and then by
                        // IdMagazynuPosredniego as the source, giving one document per target and
                        // source pair.
                        var podzialPrzesuniecNaMagazynyDocelowe = new Dictionary<int, Dictionary<int, List<ZawDok>>>();
                        foreach (var pozycja in rozchody)
                        {
                            var docelowy = pozycja.IdMagazynu;
                            var zrodlowy = pozycja.IdMagazynuPosredniego;

                            if (!podzialPrzesuniecNaMagazynyDocelowe.ContainsKey(docelowy))
                            {
                                podzialPrzesuniecNaMagazynyDocelowe.Add(docelowy, new Dictionary<int, List<ZawDok>>());
                            }

                            if (!podzialPrzesuniecNaMagazynyDocelowe[docelowy].ContainsKey(zrodlowy))
                            {
                                podzialPrzesuniecNaMagazynyDocelowe[docelowy][zrodlowy] = new List<ZawDok>();
                            }

                            var pozycjaZrodlowa = pozycja;
                            pozycjaZrodlowa.IdMagazynu = pozycja.IdMagazynuPosredniego;
                            podzialPrzesuniecNaMagazynyDocelowe[docelowy][zrodlowy].Add(pozycjaZrodlowa);
                        }

                        string przyjecieZewn = Param.GetTypDokumentu(zlecProd.GetWydzial(), TypDokumentu.PW); // PZ
                        string kategoriaPZ1 = "Przesuniecie magazynowe - pobranie ze źródła";
                        string kategoriaPZ2 = "Przesuniecie magazynowe - przesunięcie między magazynami";
                        int dokIdRW = 0;
                        string dokNrRW = "";
                        decimal wartoscRW = 0.00M;
                        decimal poRW;

                        foreach (var listaPozycjiNaMagazynieDocelowym in podzialPrzesuniecNaMagazynyDocelowe)
                        {
                            var idMagazynuDocelowego = listaPozycjiNaMagazynieDocelowym.Key;
                            foreach (var listaPozycjiNaMagazynieZrodlowym in listaPozycjiNaMagazynieDocelowym.Value)
                            {
                                var idMagazynuZrodlowego = listaPozycjiNaMagazynieZrodlowym.Key;
                                var listaPozycji = listaPozycjiNaMagazynieZrodlowym.Value.ToArray();
                                // The first category text is passed as the document description
                                // and the second as its category.
                                var nryDok = DokumentySerwis.WystawDokument(TypDokumentu.PW, listaPozycji, string.Empty, idMagazynuZrodlowego, idMagazynuDocelowego, kategoriaPZ1, kategoriaPZ2);

                                XpoDokumenty dok = new XpoDokumenty(zlecProd.Session)
                                {
                                    Typ = TypDokumentu.PW,
                                    Zrodlo = ZrodloDokumentu.AlrizoERP,
                                    Ilosc = 0,
                                    Numer = nryDok.NumerDokumentu,
                                    DokId = nryDok.IdDokumentu,
                                    ZlecProd = zlecProd,
                                    SGuid = guidRealizacji.Value
                                };

                                zlecProd.Dokumenty.Add(dok);
                                // The records carry the Guid but stay unconfirmed until
                                // ZatwierdzDokumentyDlaSesji is called with it.
                                dok.Save();
                            }
                        }
                        return WynikPrzesuniecia.PoprawnePrzesuniecie;
                    }
                }
            }
            return WynikPrzesuniecia.BrakPrzesuniecia;
        }

        /// <summary>
        /// Guid.Empty is ignored so that documents never stamped with a realization Guid are not
        /// swept up. Matching unconfirmed documents are deleted from the warehouse system too.
        /// </summary>
        public static void PosprzatajBledneDokumentyDlaSesji(Guid guidSesji, Session polaczenie)
        {
            if (guidSesji != Guid.Empty)
            {
                var dokumentyDoPosprzatania = polaczenie.Query<XpoDokumenty>().Where(d => d.SGuid == guidSesji && d.Zatwierdzony == false).ToList();
                UsunDokumenty(polaczenie, dokumentyDoPosprzatania, true);
            }
        }

        /// <summary>
        /// Returns a deferred query of this Guid's unconfirmed documents; unlike cleanup and
        /// confirmation, it does not skip Guid.Empty.
        /// </summary>
        public static IQueryable<XpoDokumenty> PobierzDokumentyDlaSesji(Guid guidSesji, Session polaczenie)
        {
            var dokumentySesji = polaczenie.Query<XpoDokumenty>().Where(d => d.SGuid == guidSesji && d.Zatwierdzony == false);
            return dokumentySesji;
        }


        /// <summary>
        /// Marks every unconfirmed document of the Guid as confirmed and saves them in one call.
        /// Guid.Empty is ignored.
        /// </summary>
        public static void ZatwierdzDokumentyDlaSesji(Guid guidSesji, Session polaczenie)
        {
            if (guidSesji != Guid.Empty)
            {
                var dokumentyDoZatiwerdzenia = polaczenie.Query<XpoDokumenty>().Where(d => d.SGuid == guidSesji && d.Zatwierdzony == false).ToList();
                foreach(var dokument in dokumentyDoZatiwerdzenia)
                {
                    dokument.Zatwierdzony = true;
                }
                polaczenie.Save(dokumentyDoZatiwerdzenia);
            }
        }

        public static void UsunDokument(XpoDokumenty dokument, bool usunZMagazynu)
        {
            if (usunZMagazynu)
            {
                // The warehouse system is addressed by id, number and the main symbol of the
                // document's type.
                Db.Mag.DelDok(dokument.DokId, dokument.Numer, Param.GetMainTypDokumentu(dokument.Typ));                
            }

            // The document is unlinked from its production order before the object is deleted.
            if(dokument.ZlecProd != null)
            { 
                dokument.ZlecProd.Dokumenty.Remove(dokument);
            }
            // Save after Delete persists the deletion through the document's session.
            dokument.Delete();
            dokument.Save();
        }
    }
}
