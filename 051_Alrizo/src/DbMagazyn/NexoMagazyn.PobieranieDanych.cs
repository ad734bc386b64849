/*
 * Serves the read side of IMagazyn from the Sfera API. The list-style calls refill the shared
 * DsMagazyn dataset and hand back that same instance, while PobierzZamowienia builds a fresh
 * dataset on each call. PobierzDokumenty loads every document of one TypDokumentu from the
 * matching Sfera collection and keeps those whose DataWprowadzenia falls in the optional range. It
 * maps each one through WypelnijDokument into the Alrizo Dokument model, then narrows the result
 * by contractor, document ids and item ids. Single documents are looked up by id or full number
 * and mapped the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using InsERT.Moria.API;
using InsERT.Moria.DaneDomyslne;
using InsERT.Moria.Dokumenty;
using InsERT.Moria.Dokumenty.Logistyka;
using TypDokumentu = Alrizo.Types.TypDokumentu;
using InsERT.Moria.FormatObiektow;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Podmioty;
using InsERT.Moria.Pracownicy;
using InsERT.Moria.Rapady;
using InsERT.Moria.Sfera;
using InsERT.Moria.Sfera.UI;
using InsERT.Moria.Slowniki;
using InsERT.Moria.Slowniki.BiuroRachunkowe;
using InsERT.Moria.Slowniki.BiuroRachunkowe.Algorytmy;
using InsERT.Moria.Slowniki.Walory;
using InsERT.Mox.EntityFrameworkSupport;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.ObiektyBiznesowe.OperacjeDodatkoweImplementacje;
using InsERT.Mox.ObiektyBiznesowe.OperacjeDodatkoweInterfejsy;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Types.Modele.Dokumenty;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types.Modele.Towary;
using Dokument = Alrizo.Types.Modele.Dokumenty.Dokument;
using PozycjaDokumentu = Alrizo.Types.Modele.Dokumenty.PozycjaDokumentu;

namespace Alrizo.DbMagazyn
{
    public partial class NexoMagazyn : IMagazyn
    {
        #region IMagazyn

        public List<Dostawa> PobierzDostawy(int[] idDostaw)
        {
            return new List<Dostawa>();
        }

        public void Dispose()
        {
        }

        public string GetDatabase()
        {
            return sqlBaza;
        }

        public string[] PobierzListeNazwCechDlaTowarow()
        {
            return GetCechyTwName();
        }

        /// <summary>
        /// Returns the shared DsMagazyn field, not a new dataset, so this result is the same object
        /// that PobierzKategorie, PobierzMagazyny, PobierzOperatorow, PobierzPracownikow and
        /// PobierzTowary return after filling their own parts.
        /// </summary>
        public DatasetMagazyn PobierzKontrahentow()
        {
            FillKontrahenci();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzKategorie()
        {
            FillKategorie();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzMagazyny()
        {
            FillMagazyny();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzOperatorow()
        {
            FillOperators();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzPracownikow()
        {
            FillPracownicy();
            return DsMagazyn;
        }

        public DatasetMagazyn PobierzTowary()
        {
            FillTowary();
            return DsMagazyn;
        }

        /// <summary>
        /// Unlike the other Pobierz* calls, this one fills a new DatasetMagazyn, so its order
        /// tables do not land in the shared DsMagazyn and do not mix with earlier results.
        /// </summary>
        public DatasetMagazyn PobierzZamowienia(string argTypZd, string argTypZk, TypZamowienia argTyp, StatusZamowienia argStatus,
            bool pobierzRealizowaneZamowienia, DateTime? dataOd, DateTime? dataDo, int[] listaIdTowarowPozycji, bool ladujCechyDokumnetow)
        {
            var ds = new DatasetMagazyn();
            fillZamowieniaBezRezerwacji(argTypZd, argTypZk, argTyp, argStatus, pobierzRealizowaneZamowienia, dataOd, dataDo, listaIdTowarowPozycji,
                ladujCechyDokumnetow, ds);
            return ds;
        }

        /// <summary>
        /// Each if compares against a different enum value, so at most one assignment runs. Any
        /// type not listed here, such as PrzyjecieZewnetrzne or PrzyjeciaMiedzymagazynowe, keeps
        /// the starting value 0.
        /// </summary>
        private static int PobierzTypDokumentu(TypDokumentu typDokumentu)
        {
            var dokumentTyp = 0;
            if (typDokumentu == TypDokumentu.FakturaSprzedazy)
                dokumentTyp = (int)DokumentyIndeksy.Sprzedaz; //2
            if (typDokumentu == TypDokumentu.RozchodWewnetrzny)
                dokumentTyp = (int)DokumentyIndeksy.MagazynRozchodWewnetrzny; //13
            if (typDokumentu == TypDokumentu.PrzychodWewnetrzny)
                dokumentTyp = (int)DokumentyIndeksy.MagazynPrzychodWewnetrzny; //12
            if (typDokumentu == TypDokumentu.FakturaZakupu)
                dokumentTyp = (int)DokumentyIndeksy.Zakup; //1
            if (typDokumentu == TypDokumentu.ZamowienieZlozone)
                dokumentTyp = (int)DokumentyIndeksy.ZamowieniaOdbiorcow; //3
            if (typDokumentu == TypDokumentu.PrzesuniecieMiedzymagazynowe)
                dokumentTyp = (int)DokumentyIndeksy.ZamowieniaDostawcom; //15
            if (typDokumentu == TypDokumentu.ZamowieniePrzyjete)
                dokumentTyp = (int)DokumentyIndeksy.Magazyn; //16
            if (typDokumentu == TypDokumentu.WydanieZewnetrzne)
                dokumentTyp = 11;

            return dokumentTyp;
        }

        /// <summary>
        /// Picks one of two column names from the type. RozchodWewnetrzny, PrzychodWewnetrzny,
        /// WydanieZewnetrzne, PrzyjeciaMiedzymagazynowe and PrzyjecieZewnetrzne get ob_DokMagId.
        /// Every other type, for example FakturaSprzedazy or FakturaZakupu, falls through to
        /// ob_DokHanId.
        /// </summary>
        private static string WyliczPoleDlaPozycjiDlaTypuDokumentu(TypDokumentu typDokumentu)
        {
            var pole = "ob_DokHanId";
            if (typDokumentu == TypDokumentu.RozchodWewnetrzny ||
                typDokumentu == TypDokumentu.PrzychodWewnetrzny ||
                typDokumentu == TypDokumentu.WydanieZewnetrzne ||
                typDokumentu == TypDokumentu.PrzyjeciaMiedzymagazynowe ||
                typDokumentu == TypDokumentu.PrzyjecieZewnetrzne)
            {
                pole = "ob_DokMagId";
            }
            return pole;
        }

        /// <summary>
        /// Filters apply in a fixed order and all of them must hold: date range, then contractor,
        /// then document ids, then item ids. A null dodatkoweFiltry skips the last three. A
        /// TypDokumentu with no case in the switch, such as ZamowienieZlozone, leaves the
        /// dictionary empty, so the method returns an empty list.
        /// </summary>
        public IList<Dokument> PobierzDokumenty(TypDokumentu typDokumentu,
            DateTime? dataUtworzeniaOd, DateTime? dataUtworzeniaDo, DodatkoweFiltryDokumentow dodatkoweFiltry)
        {
            Dictionary<int, Dokument> dokumentyDlaTypuZPeriodu = new Dictionary<int, Dokument>();

            #region 
            switch (typDokumentu)
            {
                case TypDokumentu.FakturaSprzedazy:
                    // Both date bounds are inclusive, and a null bound leaves that side of the
                    // range open. ToDictionary throws if two documents share an Id, and
                    // the same holds for the Add calls below.
                    var wszystkieFakturySprzedazy = Sfera.PodajObiektTypu<IDokumentySprzedazy>().Dane.Wszystkie()
                        .Where
                        (
                            d => (dataUtworzeniaOd == null || d.DataWprowadzenia >= dataUtworzeniaOd) && (dataUtworzeniaDo == null || d.DataWprowadzenia <= dataUtworzeniaDo)
                        )
                        .ToDictionary
                        (
                            d => d.Id, d => d
                        );
                    if (wszystkieFakturySprzedazy.Count > 0)
                    {
                        foreach (var doc in wszystkieFakturySprzedazy)
                        {
                            var document = WypelnijDokument(doc.Value);
                            dokumentyDlaTypuZPeriodu.Add(document.Id, document);
                        }
                    }
                    break;
                case TypDokumentu.PrzychodWewnetrzny:
                    var wszystkiePrzychodyWewnetrzne = Sfera.PodajObiektTypu<IPrzychodyWewnetrzne>().Dane.Wszystkie()
                        .Where
                        (
                            d => (dataUtworzeniaOd == null || d.DataWprowadzenia >= dataUtworzeniaOd) && (dataUtworzeniaDo == null || d.DataWprowadzenia <= dataUtworzeniaDo)
                        )
                        .ToDictionary
                        (
                            d => d.Id, d => d
                        );
                    if (wszystkiePrzychodyWewnetrzne.Count > 0)
                    {
                        foreach (var doc in wszystkiePrzychodyWewnetrzne)
                        {
                            var document = WypelnijDokument(doc.Value);
                            dokumentyDlaTypuZPeriodu.Add(document.Id, document);
                        }
                    }
                    break;
                case TypDokumentu.RozchodWewnetrzny:
                    var wszystkieRozchodyWewnetrzne = Sfera.PodajObiektTypu<IRozchodyWewnetrzne>().Dane.Wszystkie()
                        .Where
                        (
                            d => (dataUtworzeniaOd == null || d.DataWprowadzenia >= dataUtworzeniaOd) && (dataUtworzeniaDo == null || d.DataWprowadzenia <= dataUtworzeniaDo)
                        )
                        .ToDictionary
                        (
                            d => d.Id, d => d
                        );
                    if (wszystkieRozchodyWewnetrzne.Count > 0)
                    {
                        foreach (var doc in wszystkieRozchodyWewnetrzne)
                        {
                            var document = WypelnijDokument(doc.Value);
                            dokumentyDlaTypuZPeriodu.Add(document.Id, document);
                        }
                    }
                    break;
                case TypDokumentu.PrzyjeciaMiedzymagazynowe:
                    var wszystkiePrzyjeciaMiedzymagazynowe = Sfera.PodajObiektTypu<IPrzyjeciaMiedzymagazynowe>().Dane.Wszystkie()
                        .Where
                        (
                            d => (dataUtworzeniaOd == null || d.DataWprowadzenia >= dataUtworzeniaOd) && (dataUtworzeniaDo == null || d.DataWprowadzenia <= dataUtworzeniaDo)
                        )
                        .ToDictionary
                        (
                            d => d.Id, d => d
                        );
                    if (wszystkiePrzyjeciaMiedzymagazynowe.Count > 0)
                    {
                        foreach (var doc in wszystkiePrzyjeciaMiedzymagazynowe)
                        {
                            var document = WypelnijDokument(doc.Value);
                            dokumentyDlaTypuZPeriodu.Add(document.Id, document);
                        }
                    }
                    break;
                case TypDokumentu.PrzesuniecieMiedzymagazynowe:
                    var wszystkiePrzesuniecieMiedzymagazynowe = Sfera.PodajObiektTypu<IZamowieniaDoDostawcow>().Dane.Wszystkie()
                        .Where
                        (
                            d => (dataUtworzeniaOd == null || d.DataWprowadzenia >= dataUtworzeniaOd) && (dataUtworzeniaDo == null || d.DataWprowadzenia <= dataUtworzeniaDo)
                        )
                        .ToDictionary
                        (
                            d => d.Id, d => d
                        );
                    if (wszystkiePrzesuniecieMiedzymagazynowe.Count > 0)
                    {
                        foreach (var doc in wszystkiePrzesuniecieMiedzymagazynowe)
                        {
                            var document = WypelnijDokument(doc.Value);
                            dokumentyDlaTypuZPeriodu.Add(document.Id, document);
                        }
                    }
                    break;
                case TypDokumentu.ZamowieniePrzyjete:
                    var wszystkieZamowieniaOdKlientow = Sfera.PodajObiektTypu<IZamowieniaOdKlientow>().Dane.Wszystkie()
                        .Where
                        (
                            d => (dataUtworzeniaOd == null || d.DataWprowadzenia >= dataUtworzeniaOd) && (dataUtworzeniaDo == null || d.DataWprowadzenia <= dataUtworzeniaDo)
                        )
                        .ToDictionary
                        (
                            d => d.Id, d => d
                        );
                    if (wszystkieZamowieniaOdKlientow.Count > 0)
                    {
                        foreach (var doc in wszystkieZamowieniaOdKlientow)
                        {
                            // Orders from customers also carry their completion date and external
                            // number, which the shared WypelnijDokument mapping does not copy, so
                            // they are set here before the document is stored.
                            var d = doc.Value;
                            var document = WypelnijDokument(doc.Value);
                            // A null TerminRealizacji is not written, so the model keeps whatever
                            // value a new Dokument starts with.
                            if (d.TerminRealizacji != null) document.TerminRealizacji = d.TerminRealizacji;
                            document.NumerOryginalny = d.NumerZewnetrzny;
                            dokumentyDlaTypuZPeriodu.Add(document.Id, document);
                        }
                    }
                    break;
                case TypDokumentu.FakturaZakupu:
                    var wszystkieDokumentyZakupow = Sfera.PodajObiektTypu<IDokumentyZakupu>().Dane.Wszystkie()
                        .Where
                        (
                            d => (dataUtworzeniaOd == null || d.DataWprowadzenia >= dataUtworzeniaOd) && (dataUtworzeniaDo == null || d.DataWprowadzenia <= dataUtworzeniaDo)
                        )
                        .ToDictionary
                        (
                            d => d.Id, d => d
                        );
                    if (wszystkieDokumentyZakupow.Count > 0)
                    {
                        foreach (var doc in wszystkieDokumentyZakupow)
                        {
                            var document = WypelnijDokument(doc.Value);
                            dokumentyDlaTypuZPeriodu.Add(document.Id, document);
                        }
                    }
                    break;
                case TypDokumentu.WydanieZewnetrzne:
                    var wszystkieDokumenty = Sfera.PodajObiektTypu<IWydaniaZewnetrzne>().Dane.Wszystkie()
                        .Where
                        (
                            d => (dataUtworzeniaOd == null || d.DataWprowadzenia >= dataUtworzeniaOd) && (dataUtworzeniaDo == null || d.DataWprowadzenia <= dataUtworzeniaDo)
                        )
                        .ToDictionary
                        (
                            d => d.Id, d => d
                        );
                    if (wszystkieDokumenty.Count > 0)
                    {
                        foreach (var doc in wszystkieDokumenty)
                        {
                            var document = WypelnijDokument(doc.Value);
                            dokumentyDlaTypuZPeriodu.Add(document.Id, document);
                        }
                    }
                    break;
            }
            #endregion

            // Exact string equality against SymbolKontrahenta, which WypelnijDokument fills from
            // Podmiot.NazwaSkrocona. An empty or null Kontrahent means no contractor filter.
            if (dodatkoweFiltry != null && !string.IsNullOrEmpty(dodatkoweFiltry.Kontrahent))
            {
                dokumentyDlaTypuZPeriodu = dokumentyDlaTypuZPeriodu.Values.Where(d => d.SymbolKontrahenta == dodatkoweFiltry.Kontrahent)
                    .ToDictionary(x => x.Id);
            }

            // A null or empty IdDokumentow list is treated as no filter rather than as "match
            // nothing". The ids come from the source, so rebuilding the dictionary by Id cannot
            // hit a duplicate key.
            if (dodatkoweFiltry != null && dodatkoweFiltry.IdDokumentow != null && dodatkoweFiltry.IdDokumentow.Count > 0)
            {
                dokumentyDlaTypuZPeriodu = dokumentyDlaTypuZPeriodu.Values.Where(d => dodatkoweFiltry.IdDokumentow.Contains(d.Id))
                    .ToDictionary(x => x.Id);
            }

            // The flag separates "no item filter given" from "item filter matched nothing".
            // Without it, an item filter that matches no document would fall back to the
            // unfiltered set instead of returning an empty list.
            Dictionary<int, Dokument> dokumentyPoFiltrachTowaru = new Dictionary<int, Dokument>();
            bool czyPoFiltrachTowaru = false;
            if (dodatkoweFiltry != null && dodatkoweFiltry.IdTowarow != null && dodatkoweFiltry.IdTowarow.Count > 0)
            {
                czyPoFiltrachTowaru = true;
                foreach (var dokument in dokumentyDlaTypuZPeriodu)
                {
                    // A document is kept if at least one of its positions has an IdTowaru in the
                    // list. For example, with IdTowarow {5, 9}, a document whose positions hold
                    // items 3 and 9 is kept, and one with only item 3 is dropped.
                    if (dokument.Value.PozycjeDokumentow.Where(x => dodatkoweFiltry.IdTowarow.Contains(x.IdTowaru)).Count() > 0)
                    {
                        dokumentyPoFiltrachTowaru.Add(dokument.Key, dokument.Value);
                    }
                }
            }
            
            if (!czyPoFiltrachTowaru)
            {
                return dokumentyDlaTypuZPeriodu.Values.ToList();
            }
            else
            {
                return dokumentyPoFiltrachTowaru.Values.ToList();
            }
        }

        /// <summary>
        /// Builds a new Alrizo Dokument from the Sfera document, field by field, and adds one
        /// PozycjaDokumentu per source position. NumerWewnetrzny and KategoriaDokumentu are read
        /// without null checks, so they must be present on every document passed in.
        /// </summary>
        private Dokument WypelnijDokument(InsERT.Moria.ModelDanych.Dokument magazynDokumentyPW)
        {
            Dokument documents = new Dokument();
            documents.Numer = magazynDokumentyPW.NumerWewnetrzny.PelnaSygnatura;
            documents.Id = magazynDokumentyPW.Id;            
            documents.DataWystawienia = magazynDokumentyPW.DataWprowadzenia;
            // A document with no warehouse gets MagazynId 0.
            documents.MagazynId = magazynDokumentyPW.MagazynId ?? 0;
            // SymbolKontrahenta is set only when the document has a Podmiot. Without one, the
            // contractor filter in PobierzDokumenty never matches that document.
            if(magazynDokumentyPW.Podmiot != null)
                documents.SymbolKontrahenta = magazynDokumentyPW.Podmiot.NazwaSkrocona;
            documents.KategoriaDokumentu = magazynDokumentyPW.KategoriaDokumentu.Nazwa;
            documents.Koszt = WyliczKosztDokumentu(magazynDokumentyPW);

            foreach (var poz in magazynDokumentyPW.Pozycje)
            {
                PozycjaDokumentu pozycjeDokumentu = new PozycjaDokumentu();
                pozycjeDokumentu.IdPozycji = poz.Id;
                pozycjeDokumentu.Opis = poz.Opis;
                // A position with no AsortymentAktualnyId leaves IdTowaru unset, so the item-id
                // filter cannot match it through a real item id.
                if (poz.AsortymentAktualnyId != null)
                    pozycjeDokumentu.IdTowaru = (int)poz.AsortymentAktualnyId;
                pozycjeDokumentu.Ilosc = poz.Ilosc;
                // Both values come from warehouse cost, not from a sale or purchase price. Koszt
                // is the position's total KosztMagazynowy, and Cena is its
                // JednostkowyKosztMagazynowy.
                pozycjeDokumentu.Koszt = WyliczWartoscPozycjiDokumentu(poz);
                pozycjeDokumentu.Cena = WyliczCenePozycjiDokumentu(poz);
                if (poz.Termin != null)
                    pozycjeDokumentu.Termin = poz.Termin;
                documents.PozycjeDokumentow.Add(pozycjeDokumentu);
            }
            return documents;
        }

        private static decimal WyliczWartoscPozycjiDokumentu(InsERT.Moria.ModelDanych.PozycjaDokumentu pozycjaDokumentu)
        {
            return pozycjaDokumentu.KosztMagazynowy;
        }

        private static decimal WyliczCenePozycjiDokumentu(InsERT.Moria.ModelDanych.PozycjaDokumentu pozycjaDokumentu)
        {
            return pozycjaDokumentu.JednostkowyKosztMagazynowy;
        }

        private static decimal WyliczKosztDokumentu(InsERT.Moria.ModelDanych.Dokument dokument)
        {
            // Adds the three warehouse cost totals without regard to direction. For example, 100
            // for goods issued, 0 for goods received and 20 for services gives a Koszt of 120.
            return dokument.KosztMagazynowyTowarowWydanych + dokument.KosztMagazynowyTowarowPrzyjetych + dokument.KosztMagazynowyUslug;
        }

        /// <summary>
        /// Public entry point for callers that already hold an IDokument. It maps the wrapped model
        /// document and does not dispose the IDokument.
        /// </summary>
        public Dokument WypelnijDokument(IDokument idokument)
        {
            return WypelnijDokument(idokument.Dokument);
        }

        /// <summary>
        /// Returns null when WczytajDokument finds nothing. Otherwise the document is mapped into a
        /// standalone Alrizo Dokument, and only then is the IDokument disposed, because the mapping
        /// reads from it.
        /// </summary>
        public Dokument PobierzDokument(int idDokumentu, string numerDokumentu)
        {
            #region
            Dokument doc = null;
            IDokument docNexo = WczytajDokument(idDokumentu, numerDokumentu);
            if (docNexo != null)
            {
                doc = WypelnijDokument(docNexo);
                docNexo.Dispose();
            }
            return doc;
            #endregion
        }

        /// <summary>
        /// The id takes precedence: when idDokumentu is above 0, numerDokumentu is ignored. The
        /// number is matched exactly against PelnaSygnatura. With an id of 0 or less and an empty
        /// number, nothing is searched and the method returns null.
        /// </summary>
        private IDokument pobierzDokumentNexo(int idDokumentu, string numerDokumentu)
        {
            _logger.Trace(string.Format("Wyszukiwanie dokumentu po id : {0} i numerze {1}", idDokumentu, numerDokumentu));
            var klasaDokumenty = Sfera.PodajObiektTypu<IDokumenty>();
            InsERT.Moria.ModelDanych.Dokument dok = null;

            if (idDokumentu > 0)
                dok = klasaDokumenty.Dane.Wszystkie().FirstOrDefault(d => d.Id == idDokumentu);
            else if (!string.IsNullOrEmpty(numerDokumentu))
                dok = klasaDokumenty.Dane.Wszystkie().FirstOrDefault(d => d.NumerWewnetrzny.PelnaSygnatura == numerDokumentu);

            // The entity found in the query is handed to Znajdz to get a business object. The as
            // cast yields null if that object is not an IDokument.
            return dok != null ? klasaDokumenty.Znajdz(dok) as IDokument : null;
        }

        /// <summary>
        /// Reloads the document by its Id so the caller gets a fresh instance. A document with Id 0
        /// or less is returned as given. The reload can return null if the id is no longer found,
        /// and the passed instance is not disposed here.
        /// </summary>
        private IDokument odswiezDokument(IDokument dokument)
        {
            if ( dokument.Dokument.Id > 0 )
            {
                dokument = pobierzDokumentNexo(dokument.Dokument.Id, null);
            }

            return dokument;
        }

        private Dictionary<string, string> PobierzNazwyCechTypuDokumentu(TypDokumentu typDokumentu)
        {
            int objektId = PobierzObiektIdDokumentu(typDokumentu);
            return PobierzNazwyCechTypuDokumentuDlaObiektId(objektId);
        }

        private static int PobierzObiektIdDokumentu(TypDokumentu typDokumentu)
        {
            return 0;
        }

        #endregion
    }
}
