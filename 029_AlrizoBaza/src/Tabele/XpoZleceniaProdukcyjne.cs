/*
 * Keeps one production order item in the XPO table xpoZlecProd and issues its warehouse documents.
 * The item stands either for the order's main product (ZlecenieGlowne) or for one component
 * (Skladnik) of its parent XpoZlecenia. Produkt, GetWydzial and GetCollSklad resolve their data
 * through whichever of the two applies. Quantities are derived, not stored: IloscWykonana and
 * IloscBrakow sum positions of the linked Dokumenty, and an item grouped under an aggregator
 * (Agregujace) gets a share of the aggregator's output by Priorytet. RealizujWydanie, PutRw and
 * PutPw issue RW and PW documents through Db.Mag and keep local XpoDokumenty copies stamped with
 * the shared Sguid; DelLastDocs and SaveLastDocs then drop or confirm the copies not yet
 * confirmed. State, warehouses and Sguid set on an aggregator are pushed down to its aggregated
 * items.
 */
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Alrizo.Baza.Core;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Serwisy.Dokumenty;
using Alrizo.Baza.Tabele.Dokumenty;
using Alrizo.Baza.Tabele.Raporty;
using Alrizo.Baza.Tabele.Zlecenia;
using Alrizo.Baza.Tabele.Zlecenia.Koszty;
using Alrizo.Baza.Tasks;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Alrizo.Baza.Tabele
{
    /// <summary>
    /// Maps the class to the table xpoZlecProd. Besides XPO persistence it implements
    /// IModificationInfo through the creation, modification and flag properties near the end of the
    /// class.
    /// </summary>
    [Persistent("xpoZlecProd")]
    public class XpoZleceniaProdukcyjne : RozszerzonyMyXPObject,
        IModificationInfo
    {
        #region Propertie

        #region DatabasePropertie

        /// <summary>
        /// Numer tworzonej partii produktu
        /// </summary>
        string numerPartii;
        /// <summary>
        /// Batch number of the item. PutPw has its own numerPartii argument, which is written onto
        /// the PW positions; that argument is not this property.
        /// </summary>
        public string NumerPartii
        {
            get { return numerPartii; }
            set { numerPartii = value; }
        }

        /// <summary>
        /// Flaga określająca czy wykonano czynności epilog zlecenia
        /// </summary>
        public bool CzyWykonanyEpilog { get; set; }

        /// <summary>
        /// Maszyna przydzielona do wykonania zlecenia
        /// </summary>
        public XpoZleceniaMaszyny PrzydzielonaMaszyna { get; set; }

        /// <summary>
        /// Passed unchanged to Bilansowanie.CheckStan in Check(bool, ZawDok[], Bilansowanie) as the
        /// flag that controls how reservations are counted during the stock check.
        /// </summary>
        bool czyPomijacSprawdzanieRezerwacji;

        /// <summary>
        /// czy przy raportowaniu ma ominac próbe wystawiania RW. Wykorzystywane przy
        /// zbiorczej realizacji zleceń  
        /// </summary>
        bool czyPomijacWystawianieRW;
        /// <summary>
        /// Read only by the main PutPw. When true, PutPw skips
        /// SprawdzKompletnoscWydanSurowcowDlaZlecenia and the automatic PutRw that follows a failed
        /// check. The value lives only in memory and is not stored with the item.
        /// </summary>
        [NonPersistent]
        public bool CzyPomijacWystawianieRW
        {
            get { return czyPomijacWystawianieRW; }
            set { czyPomijacWystawianieRW = value; }
        }

        /// <summary>
        /// czy przy raportowaniu ma ominac kontrolę stanu magazynowego przy wystawianiu dokumentów. Wykorzystywane przy
        /// zbiorczej realizacji zleceń
        /// </summary>
        [NonPersistent]
        public bool CzyPomijacSprawdzanieStanow { get; set; }



        /// <summary>
        /// Free-text notes on the item; nothing else in this class reads them.
        /// </summary>
        string uwagi;
        /// <summary>
        /// Uwagi do zlecenia
        /// </summary>
        public string Uwagi
        {
            get { return uwagi; }
            set { uwagi = value; }
        }

        /// <summary>
        /// When set, Check returns true at once and SprawdzKompletnoscWydanSurowcowDlaZlecenia
        /// reports the components as complete. PutPw therefore no longer issues RW documents for
        /// components that seem to be missing.
        /// </summary>
        bool wykorzystanoRozchodRecznySurowcow = false;
        /// <summary>
        /// Flaga określająca czy wykorzystano rozchód ręczny surowców 
        /// </summary>
        public bool WykorzystanoRozchodRecznySurowcow
        {
            get
            {
                return wykorzystanoRozchodRecznySurowcow;
            }
            set
            {
                wykorzystanoRozchodRecznySurowcow = value;
            }
        }

        decimal kosztyRWRozchodowRecznychNieWydanych;


        /// <summary>
        /// Parent order, linked through the ZlecProd association. PelnyNumer, Produkt and GetDokRez
        /// return a placeholder, null or nothing while it is null. GetIlFree and CzyGlownyProdukt
        /// read it without a null check, so it must be set before they are called.
        /// </summary>
        [Association("ZlecProd"), Persistent("zlecenie")]
        public XpoZlecenia Zlecenie { get; set; }
        /// <summary>
        /// Component of the parent order that this item produces when it is not the main item.
        /// Produkt, WariantZlecenia, GetCollSklad, GetWydzial and WyliczZawartoscPW all read
        /// through it. The parent-order reservation in PutPw is made only when it is set.
        /// </summary>
        [Persistent("skladnik")]
        public XpoZleceniaSkladniki Skladnik { get; set; }


        /// <summary>
        /// Position of the item within its order. SNumer packs it into two characters for the full
        /// number, and GetIntFromNr turns such a code back into this integer.
        /// </summary>
        int numer;
        public int Numer
        {
            get
            {
                return this.numer;
            }
            set
            {
                this.numer = value;
            }
        }
        /// <summary>
        /// Two-character code stored in column SNumer. Below 100 the number is zero-padded: 7 gives
        /// "07". From 100 to 349 each block of ten gets a letter from A to Y, followed by the
        /// number's third digit after padding to three places: 105 gives "A5" and 123 gives "C3".
        /// Every number from 350 up uses Z followed by the characters from the third on: 355 gives
        /// "Z5".
        /// </summary>
        [Persistent("SNumer"), DbType("char(2)")]
        public string SNumer
        {
            get
            {
                if (this.Numer < 100)
                    return this.Numer.ToString().PadLeft(2, '0');
                else if (this.Numer < 110)
                    return "A" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 120)
                    return "B" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 130)
                    return "C" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 140)
                    return "D" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 150)
                    return "E" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 160)
                    return "F" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 170)
                    return "G" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 180)
                    return "H" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 190)
                    return "I" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 200)
                    return "J" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 210)
                    return "K" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 220)
                    return "L" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 230)
                    return "M" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 240)
                    return "N" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 250)
                    return "O" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 260)
                    return "P" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 270)
                    return "Q" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 280)
                    return "R" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 290)
                    return "S" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 300)
                    return "T" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 310)
                    return "U" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 320)
                    return "V" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 330)
                    return "W" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 340)
                    return "X" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else if (this.Numer < 350)
                    return "Y" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
                else
                    return "Z" + this.Numer.ToString().PadLeft(3, '0').Substring(2);
            }
        }
        /// <summary>
        /// The PersistentAlias lets the server filter and sort on Zlecenie.Numer, a slash and
        /// SNumer. The getter builds the same text in memory. With no Zlecenie it returns thirteen
        /// spaces instead of a number.
        /// </summary>
        [PersistentAlias("Zlecenie.Numer + '/' + SNumer")]
        public string PelnyNumer
        {
            get
            {
                if (this.Zlecenie == null)
                    return "".PadLeft(13);
                string pelnyNumer = this.Zlecenie.Numer + "/" + this.SNumer;
                return pelnyNumer;
            }
        }

        /// <summary>
        /// Starts as an empty string. The W branch of the setter treats a blank value as not yet
        /// issued, and checkAutoWyd acts only on an exactly empty one.
        /// </summary>
        string stanZlecenia = "";

        ///<summary>
        /// W - Wystawione
        /// P - Planowane
        /// N - do pierwszej realizacji
        /// AW - agregacja w toku
        /// R - wstrzymane
        /// Z - zamkniet
        /// ST - Sterowanie - wykorzystywane w sterowaniu produkcją
        /// </summary> 
        [DbType("varchar(2)")]
        public string StanZlecenia
        {
            get { return this.stanZlecenia; }
            set
            {
                // While XPO loads the object, the raw value is stored without side effects. Dates,
                // aggregated items and saves are touched only when the code assigns a state.
                if (IsLoading)
                {
                    this.stanZlecenia = value;
                    return;
                }

                // Entering W stamps the start date when none is set. An unassigned DateTime has
                // year 1, which the test for years before 1901 catches.
                if (value == "W" && (dataRozpoczecia.Date == null || dataRozpoczecia.Year < 1901))
                            dataRozpoczecia = DateTime.Now;
                // Entering Z likewise stamps the end date when it is still unset, using the same
                // year-before-1901 test.
                if (value == "Z" && (dataZakonczenia == null || dataZakonczenia.Year < 1901))
                            dataZakonczenia = DateTime.Now;

                // An item that belongs to an aggregator stores AW instead of W. Every other value,
                // including W on an item without an aggregator, is stored as given.
                if (Agregujace != null && value == "W")
                    this.stanZlecenia = "AW";
                else
                    this.stanZlecenia = value;

                // On an aggregator the new state is pushed to each aggregated item. czyWyst
                // records whether any of them changed, so the saves below run only when something
                // was written.
                if (CzyAgregujace)
                {
                    bool czyWyst = false;
                    foreach (var zlec in Agregowane)
                    {
                        // For W, only items whose state is still blank get a start date (when
                        // unset) and AW. Items that have already started keep their state.
                        if (value == "W")
                        {
                            if (zlec.StanZlecenia.TrimEnd() == "")
                            {
                                if (zlec.dataRozpoczecia == null || zlec.dataRozpoczecia.Year < 1901)
                                    zlec.dataRozpoczecia = DateTime.Now;
                                zlec.StanZlecenia = "AW";
                                czyWyst = true;
                            }
                        }
                        else if (value == "Z")
                        {
                            // For Z, every aggregated item not yet closed gets an end date when
                            // unset and then Z. The value is assigned through the property, so
                            // that item's own setter also runs for its own aggregated items.
                            if (zlec.StanZlecenia != "Z")
                            {
                                if (zlec.dataZakonczenia == null || zlec.dataZakonczenia.Year < 1901)
                                    zlec.dataZakonczenia = DateTime.Now;
                                zlec.StanZlecenia = value;
                                czyWyst = true;
                            }
                        }
                        else
                        {
                            // Any other state is written straight to the field of each open item.
                            // This bypasses that item's setter, so its dates and its own
                            // aggregated items stay untouched.
                            if (zlec.StanZlecenia != "Z")
                            {
                                if (value == "W")
                                    zlec.stanZlecenia = "AW";
                                else
                                    zlec.stanZlecenia = value;
                                czyWyst = true;
                            }
                        }

                        // pilnowanie przypisywania pracowników
                        if (zlec.KodPracownika == null)
                        {
                            // Aggregated items with no worker take the aggregator's KodPracownika.
                            // The assignment also counts as a change for the save below.
                            zlec.KodPracownika = this.KodPracownika;
                            czyWyst = true;
                        }
                    }
                    if (czyWyst)
                    {
                        // Saves the aggregated items in this object's session, then saves the
                        // parent orders of those items.
                        Session.Save(Agregowane);

                        var zlecenia = Agregowane.Select(z => z.Zlecenie).ToList();
                        Session.Save(zlecenia);
                    }
                }


            }
        }
        /// <summary>
        /// Left at the unassigned value until the state becomes W. The setter treats any year
        /// before 1901 as unset, and only then overwrites the date with the current time.
        /// </summary>
        DateTime dataRozpoczecia;
        ///<summary>
        ///Data rozpoczęcia realizacji zlecenia
        ///</summary>
        [DbType("datetime")]
        public DateTime DataRozpoczecia
        {
            get { return this.dataRozpoczecia; }
            set { this.dataRozpoczecia = value; }
        }

        /// <summary>
        /// End date. It is filled with the current time when the state becomes Z while the date is
        /// still unset (year before 1901).
        /// </summary>
        DateTime dataZakonczenia;
        ///<summary>
        /// Data zakończenia zlecenia
        ///</summary>
        [DbType("datetime")]
        public DateTime DataZakonczenia
        {
            get { return this.dataZakonczenia; }
            set { this.dataZakonczenia = value; }
        }

        /// <summary>
        /// Worker assigned to the item. NoForeignKey keeps XPO from creating a database constraint
        /// for it. The StanZlecenia setter copies it to aggregated items that have none, and
        /// checkAutoWyd fills it from the department.
        /// </summary>
        [NoForeignKey, ExplicitLoading]
        public Pracownik KodPracownika;

        /// <summary>
        /// Stored as datetime; nothing else in this class reads it.
        /// </summary>
        [DbType("datetime")]
        public DateTime DataWyliczona { get; set; }

        public DateTime? DataRozpoczeciaWyliczona { get; set; }

        public DateTime? DataZakonczeniaWyliczona { get; set; }

        /// <summary>
        /// Quantity the item is to produce. The component checks divide by it, GetAgregIlWyk and
        /// GetAgregIlBrak use it as the per-item need and cap, and Gotowe compares IloscWykonana
        /// with it.
        /// </summary>
        [DbType("decimal(18,6)")]
        public decimal Ilosc;

        ///<summary>
        /// Ilość produktów wytwarzanych w ramach zlecenia. Jest to wartość ustalona w trakcie planowania.
        ///</summary>
        [DbType("decimal(18,6)")]
        public decimal IloscPlan { get; set; }


        /// <summary>
        /// GetIlFree uses this in place of IloscWykonana when it is positive. PutPw caps the
        /// reservation it makes for the parent item at this amount, and makes that reservation only
        /// while it is above zero.
        /// </summary>
        decimal iloscWymagana;
        ///<summary>Ilość produktów planowanych do bilansowania zamówień do wytworzenia w ramach zlecenia. Jest to wartość ustalona w trakcie planowania.</summary>
        [DbType("decimal(18,6)")]
        public decimal IloscWymagana
        {
            get
            {
                decimal wymagana = iloscWymagana;
                return iloscWymagana;
            }
            set { this.iloscWymagana = value; }
        }


        /// <summary>
        /// Cached sum of pending OdlozonyRaport quantities. Null means not yet computed; the getter
        /// fills the cache on first read, and assigning a value replaces the cache without a query.
        /// </summary>
        decimal? iloscWOdlozonychRaportach;
        /// <summary>
        /// ilość wyprodukowana ale nie zaraportowana w kontekście zlecenia. Wartość ta jest przeglądana w trakcie
        /// planowania i generalnie decydowanie świadczy o sposobie zamknięcia
        /// </summary>
        public decimal IloscWOdlozonychRaportach
        {
            get
            {
                if (iloscWOdlozonychRaportach == null)
                    PrzeliczIloscWOdlozonychRaportach();
                return iloscWOdlozonychRaportach.Value;
            }
            set
            {
                iloscWOdlozonychRaportach = value;
            }
        }

        /// <summary>
        /// przelicza i zwraca ilosc znajdujaca sie w odlozonych raportach
        /// </summary>
        /// <returns></returns>
        public decimal PrzeliczIloscWOdlozonychRaportach()
        {
            // Sums RaportowanaIlosc of the OdlozonyRaport records linked to this item that are not
            // yet Wykonany, using a LINQ query in this object's session. The result overwrites the
            // cache, so calling this method refreshes IloscWOdlozonychRaportach.
            this.iloscWOdlozonychRaportach = (from rp in this.Session.Query<OdlozonyRaport>()
                                              where rp.ZlecenieProdukcyjne == this && !rp.Wykonany
                                              select rp.RaportowanaIlosc).Sum();
            return iloscWOdlozonychRaportach.Value;
        }

        /// <summary>
        /// Cache that the getter reads only while XPO loads the object. Outside loading the getter
        /// recomputes the value from documents on every read.
        /// </summary>
        decimal? iloscWykonana;
        ///<summary>
        /// Ilość produktów wykonanych w ramach realizacji zlecenia.
        ///</summary>
        [Persistent]
        public decimal IloscWykonana
        {
            get
            {
                decimal ilosc = 0;
                // During loading the stored column value is returned as is. Loading therefore
                // opens no extra session and queries no documents.
                if (IsLoading && iloscWykonana != null)
                    return (decimal)iloscWykonana;
                // A separate session from FabrykaSesjiXpo serves the aggregator lookup and the
                // document queries below. It is disposed when the block ends.
                using (var s = FabrykaSesjiXpo.PobierzNowaSesje())
                {

                    // For an aggregated item the result is the share that GetAgregIlWyk gives it
                    // from the aggregator, which is reloaded by Oid in the separate session. The
                    // item's own documents are not summed.
                    if (Agregujace != null)
                    {
                        var agr = s.GetObjectByKey<XpoZleceniaProdukcyjne>(Agregujace.Oid);
                        ilosc = agr.GetAgregIlWyk(this);
                        return ilosc;
                    }

                    // Without a product there is no TowId to match positions against, so the
                    // result is zero.
                    if (Produkt == null) return decimal.Zero;

                    int idTowaru = Produkt.TowId;
                    var docs = new ArrayList();
                    // Outside a save the associated Dokumenty collection is enumerated. If that
                    // throws, the documents are read again by a query on ZlecProd.Oid in the
                    // separate session.
                    if(!Session.IsObjectsSaving && !IsSaving)
                    {
                        try
                        {
                            foreach (XpoDokumenty doc in Dokumenty)
                            {
                                if (doc.TypPrzychodu == TypPrzychodu.Produkcja)
                                    docs.Add(doc);
                            }
                        }
                        catch (Exception)
                        {
                            docs = new ArrayList();
                            var dokumenty = s.Query<XpoDokumenty>().Where(d => d.ZlecProd != null && d.ZlecProd.Oid == Oid).ToArray() ;

                            foreach (var doc in dokumenty)
                            {
                                if (doc.TypPrzychodu == TypPrzychodu.Produkcja)
                                    docs.Add(doc);
                            }
                        }

                    }
                    else
                    {
                        // While the session or this object is saving, documents are always read by
                        // that query and not through the collection.
                        var dokumenty = s.Query<XpoDokumenty>().Where(d => d.ZlecProd != null && d.ZlecProd.Oid == Oid).ToArray();

                        foreach (XpoDokumenty doc in dokumenty)
                        {
                            if (doc.TypPrzychodu == TypPrzychodu.Produkcja)
                                docs.Add(doc);
                        }
                    }

                    // Only PW, RW and Paragon documents with income type Produkcja count.
                    // Positions matching the product's TowId are added for PW and Paragon and
                    // subtracted for RW. For example, PW 10 and PW 5 with RW 2 give 13.
                    foreach (XpoDokumenty doc in docs)
                    {
                        if (doc.Typ == TypDokumentu.PW || doc.Typ == TypDokumentu.RW || doc.Typ == TypDokumentu.Paragon)
                        {
                            foreach (PozycjaDokumentu poz in doc.Pozycje)
                            {
                                if (poz.Towar.TowId == idTowaru)
                                {
                                    if (doc.Typ == TypDokumentu.PW || doc.Typ == TypDokumentu.Paragon)
                                        ilosc += poz.Ilosc;
                                    else if (doc.Typ == TypDokumentu.RW)
                                        ilosc -= poz.Ilosc;
                                }
                            }
                        }
                    }

                    return ilosc;
                } // using (var s = FabrykaSesjiXpo.PobierzNowaSesje())

            }
            // The setter fills only the cache consulted during loading. It does not change what
            // the getter returns outside loading.
            set { iloscWykonana = value; }
        }



        ///<summary>
        ///Ilośc braków w ramach zlecenia. Wartość nieutrwalana do bazy danych.
        ///</summary>
        [NonPersistent]
        public decimal IloscBrakow
        {
            get
            {
                decimal ilosc = 0;
                decimal iloscBrak = 0;
                decimal iloscOprz = 0;
                decimal iloscRW = 0;

                // An aggregated item gets its share through the aggregator's GetAgregIlBrak.
                // Unlike IloscWykonana, this runs on the in-memory aggregator and opens no extra
                // session.
                if (Agregujace != null)
                {
                    iloscBrak = Agregujace.GetAgregIlBrak(this);
                    return iloscBrak;
                }

                if (Produkt == null) return decimal.Zero;

                int idTowaru = Produkt.TowId;
                var docs = new ArrayList();
                // Only documents from source Produkcja1 with income type Braki count. Within them,
                // PW positions of the product add and RW positions subtract. Positions are matched
                // by the article's Oid, not by TowId.
                foreach (XpoDokumenty doc in Dokumenty)
                {
                    if (doc.Zrodlo == ZrodloDokumentu.Produkcja1 && doc.TypPrzychodu == TypPrzychodu.Braki)
                        docs.Add(doc);
                }

                foreach (XpoDokumenty doc in docs)
                {
                    if (doc.Typ == TypDokumentu.PW || doc.Typ == TypDokumentu.RW)
                    {
                        foreach (PozycjaDokumentu poz in doc.Pozycje)
                        {
                            if (poz.Towar.Oid == Produkt.Oid)
                            {
                                if (doc.Typ == TypDokumentu.PW)
                                    iloscBrak += poz.Ilosc;
                                else if (doc.Typ == TypDokumentu.RW)
                                    iloscBrak -= poz.Ilosc;
                            }
                        }
                    }
                }

                return iloscBrak;


            }
        }
        ///<summary>
        ///Ilość produktów wystawionych na wydanie. Wartość nieutrwalana do bazy danych.
        ///</summary>
        [NonPersistent]
        public decimal IloscWydana
        {
            get
            {
                decimal il = 0;
                if (Produkt == null) return decimal.Zero;
                // Sums IloscProduktu over all Wydania. Without a product the result is zero even
                // if issues exist.
                foreach (XpoWydania wyd in Wydania)
                {
                    il += wyd.IloscProduktu;
                }
                return il;
            }
        }


        /// <summary>
        /// Print counter stored as tinyint. UstawDateWydruku increases it by one on each call.
        /// </summary>
        [DbType("tinyint")]
        public int Wydrukowane { get; set; }


        public DateTime? DataPierwszegoWydruku { get; set; }

        public DateTime? DataOstatniegoWydruku { get; set; }

        public void UstawDateWydruku()
        {
            // Each print increases the counter. The first-print date is set only once, while it is
            // still null. The last-print date is overwritten on every call with the same
            // timestamp.
            this.Wydrukowane++;
            var wczoraj = DateTime.Now;
            if (DataPierwszegoWydruku == null) DataPierwszegoWydruku = wczoraj;
                this.DataOstatniegoWydruku = wczoraj;
        }




        /// <summary>
        /// In-memory RW warehouse choice. GetRwMagId uses it only for departments with variable
        /// warehouses or cooperation.
        /// </summary>
        int magazynRw;
        ///<summary>
        /// Magazyn Rw. Jeżeli 0 to przyjmowany jest magazyn wynikający ze stanowiska
        ///</summary>
        [NonPersistent]
        public int MagazynRw
        {
            get { return this.magazynRw; }
            set
            {
                if (IsLoading)
                {
                    this.magazynRw = value;
                    return;
                }
                // Outside loading the value is stored and, on an aggregator, assigned to each
                // aggregated item through its property. Deeper aggregation levels therefore
                // receive it as well.
                this.magazynRw = value;

                if (CzyAgregujace)
                {
                    foreach (var zlec in Agregowane)
                    {
                        zlec.MagazynRw = value;
                    }
                }

            }
        }
        int magazynPw;
        ///<summary>
        /// Magazyn Pw. Jeżeli 0 to przyjmowany jest magazyn wynikający ze stanowiska
        ///</summary>
        [NonPersistent]
        public int MagazynPw
        {
            get
            {
                // A PW warehouse set on the order's article record, found through
                // ZleceniaSerwis.WyszukujTowarZlecenia, takes precedence over the stored value.
                // Otherwise the stored field is returned.
                var t = ZleceniaSerwis.WyszukujTowarZlecenia(Produkt, Zlecenie);
                if (t?.IdMagazynuPw != null)
                    return t?.IdMagazynuPw ?? 0;
                return magazynPw;
            }
            set
            {
                if (IsLoading)
                {
                    this.magazynPw = value;
                    return;
                }
                // Same propagation to aggregated items as MagazynRw. During loading the value is
                // only stored.
                this.magazynPw = value;

                if (CzyAgregujace)
                {
                    foreach (var zlec in Agregowane)
                    {
                        zlec.MagazynPw = value;
                    }
                }
            }
        }

        /// <summary>
        /// ZlecenieGlowne marks the item that stands for the order's main product. ZlecenieKl and
        /// ZlecenieWysylki make Produkt null and let the component, reservation and free-quantity
        /// checks return early.
        /// </summary>
        public bool ZlecenieGlowne;
        public bool ZlecenieWysylki;
        public bool ZlecenieKl;

        /// <summary>
        /// SprawdzKompletnoscWydanSurowcowDlaZlecenia still checks the issued components of a
        /// Zbiorcze item, even when the department's CzyTypuRw would otherwise skip that check.
        /// </summary>
        bool zbiorcze;
        /// <summary>
        /// true oznacza ze zlecenie jest agregowane 
        /// </summary>
        public bool Zbiorcze
        {
            get { return this.zbiorcze; }
            set { this.zbiorcze = value; }
        }

        /// <summary>
        /// Gate for pushing state, warehouses and Sguid down to Agregowane. GetAgregIlWyk and
        /// GetAgregIlBrak return 0 when it is false. OnSaved moves reports to the aggregated items
        /// only when it is true and the item is closed.
        /// </summary>
        bool czyAgregujace;
        /// <summary>
        /// Flaga określająca że to zlecenie jest zlecneie agregacji - to znaczy - grupuje inne zlecenia w celu wymuszenia 
        /// doprodukowania produktu dla kilku produktów. (wspólne podgrupowanie) Podrzędne zlecenia prznejmują jej stan 
        /// </summary>
        public bool CzyAgregujace
        {
            get { return this.czyAgregujace; }
            set { this.czyAgregujace = value; }
        }

        /// <summary>
        /// Non-null when this item is grouped under an aggregator. IloscWykonana and IloscBrakow
        /// then come from the aggregator, and the state W is stored as AW.
        /// </summary>
        XpoZleceniaProdukcyjne agregujace;
        /// <summary>
        /// Zlecenie agregujące (grupujące) 
        /// </summary>
        [Association("Agregowane")]
        public XpoZleceniaProdukcyjne Agregujace
        {
            get { return this.agregujace; }
            set { this.agregujace = value; }
        }

        /// <summary>
        /// Ascending sort key in GetAgregIlWyk and GetAgregIlBrak. Items with lower values are
        /// served first from the aggregator's output.
        /// </summary>
        int priorytet;
        /// <summary>
        /// Priorytet pozycji przy niedoborze ilosci wykonc yw agregacji 
        /// </summary>
        public int Priorytet
        {
            get { return this.priorytet; }
            set { this.priorytet = value; }
        }

        /// <summary>
        /// Product whose technology data SetTechno last copied. SetTechno compares it with Produkt
        /// to decide whether to copy again, and clearTechno resets it to null.
        /// </summary>
        [ExplicitLoading]
        public XpoTowary Towar;

        /// <summary>
        /// The values from here to NarzutRob are copied from the product by SetTechno and reset by
        /// clearTechno. Stawka and the two overheads may afterwards be overwritten from the
        /// component by PrzepiszDaneKosztoweZeSkladnika.
        /// </summary>
        [DbType("decimal(18,2)")]
        public decimal Tpz;
        [DbType("decimal(18,4)")]
        public decimal Tj;
        [DbType("decimal(18,2)")]
        public decimal TransportNarzut;
        [DbType("decimal(18,3)")]
        public decimal WielkoscPartii;
        [DbType("decimal(18,6)")]
        public decimal Tkw;
        public TypStawkiEnum TypStawki;

        /// <summary>
        /// Stawka robocizny
        /// </summary>
        [DbType("decimal(18,6)")]
        public decimal Stawka { get; set; }   //stawka
        [DbType("decimal(10,3)")]
        public decimal NarzutMat { get; set; }
        [DbType("decimal(10,3)")]
        public decimal NarzutRob { get; set; }


        /// <summary>
        /// Taken lazily from the product's KosztyZarzadu on first read. While Produkt is null it
        /// stays null, and the next read tries again. PrzepiszDaneKosztoweZeSkladnika may overwrite
        /// it with the component's value.
        /// </summary>
        decimal? kosztyNarzutZarzadu = null;
        public decimal? KosztyNarzutZarzadu
        {
            get
            {
                if (kosztyNarzutZarzadu == null)
                {
                    kosztyNarzutZarzadu = Produkt?.KosztyZarzadu;
                }
                return kosztyNarzutZarzadu;
            }
            set { kosztyNarzutZarzadu = value; }
        }


        decimal? dodatkowyKosztWariantu;
        /// <summary>
        /// Set by SetTechno from the variant when the item has one; otherwise it keeps its earlier
        /// value.
        /// </summary>
        public decimal? DodatkowyKosztWariantu
        {
            get { return dodatkowyKosztWariantu; }
            set { this.dodatkowyKosztWariantu = value; }
        }

        /// <summary>
        /// Filled by SetTechno from the product's GetPrecyzja and reset to 0 by clearTechno.
        /// </summary>
        public int Precyzja = 0;
        [ExplicitLoading]
        public XpoWydzialy Wydzial;
        public bool ProduktGotowy;

        /// <summary>
        /// Documents issued for this item. The Aggregated attribute makes XPO delete them together
        /// with the item. Most quantity, cost and rollback logic in this class reads this
        /// collection.
        /// </summary>
        [Association("ZlecProdDokum", typeof(XpoDokumenty)), Aggregated]
        public XPCollection Dokumenty
        {
            get { return GetCollection("Dokumenty"); }
        }
        /// <summary>
        /// Component issues created by Wydaj and consumed by RealizujWydanie. IloscWydana sums
        /// their IloscProduktu.
        /// </summary>
        [Association("ZlecProdWydania", typeof(XpoWydania)), Aggregated]
        public XPCollection Wydania
        {
            get { return GetCollection("Wydania"); }
        }

        /// <summary>
        /// Reservations held on this item. GetIlRez sums them, DelDokRez deletes them, and a
        /// production PW draws them down.
        /// </summary>
        [Association("RezZlec", typeof(XpoZlecRez)), Aggregated]
        public XPCollection Rezerwacje
        {
            get { return GetCollection("Rezerwacje"); }
        }
        /// <summary>
        /// Production reports of the item. OnSaved hands them to
        /// RaportySerwis.PrzeniesRaportyNaAgregowaneZlecenia when a closed aggregator is saved.
        /// </summary>
        [Association("Raporty", typeof(XpoRaporty))]
        public XPCollection<XpoRaporty> Raporty
        {
            get { return GetCollection<XpoRaporty>("Raporty"); }
        }

        /// <summary>
        /// Machine rows copied from the product by SetTechno and removed one by one by clearTechno.
        /// </summary>
        [Association("MaszynyZlecenie", typeof(XpoZleceniaMaszyny)), Aggregated]
        public XPCollection Maszyny
        {
            get { return GetCollection("Maszyny"); }
        }

        /// <summary>
        /// Operation rows removed by clearTechno and summed per operation by GetIlOper. For a
        /// variant, OperacjeZleceniaSerwis fills them during SetTechno.
        /// </summary>
        [Association("OperacjeZlecenie", typeof(XpoZleceniaOperacje)), Aggregated]
        public XPCollection Operacje
        {
            get { return GetCollection("Operacje"); }
        }

        #endregion

        #region NonPersistentPropertie
        /// <summary>
        /// Other end of the Agregowane association with Agregujace: the items that this aggregator
        /// groups.
        /// </summary>
        [Association("Agregowane")]
        public XPCollection<XpoZleceniaProdukcyjne> Agregowane
        {
            get { return GetCollection<XpoZleceniaProdukcyjne>("Agregowane"); }
        }


        [Association("Wykonawcy")]
        public XPCollection<PracownikPrzypisanyDoZleceniaProdukcyjnego> Wykonawcy
        {
            get { return GetCollection<PracownikPrzypisanyDoZleceniaProdukcyjnego>("Wykonawcy"); }
        }

        #region odlozone koszty wytworzenia
        /// <summary>
        /// Odłożone koszty wytworzenia dla braków itp.
        /// </summary>
        [Association("ZlecenieOdlozoneKoszty")]
        public XPCollection<ZlecenieOdlozonyKoszt> OdlozoneKoszty
        {
            // When PrzenosKosztBrakowNaProdukty is on, entries not yet Zrealizowany are added to
            // the labour cost of a production PW and then realized through KosztySerwis; a braki
            // PW creates new entries.
            get
            {
                return GetCollection<ZlecenieOdlozonyKoszt>(nameof(OdlozoneKoszty));
            }
        }
        #endregion

        /// <summary>
        /// zwraca ilość produktu  wykonaną w ramach zlecenia pod agregację. Jeżeli zlecenie nie jest 
        /// agregujące (czy nie ma przypiętych zleceń podrzędnych) to metoda zwraca 0 
        /// </summary>
        /// <returns></returns>
        public decimal GetAgregIlWyk(XpoZleceniaProdukcyjne argZlec)
        {
            decimal ilosc = 0;
            // Only an aggregator shares out its output; for any other item the share is zero.
            if (!CzyAgregujace) return ilosc;

            // Total made by the aggregator itself, computed from the aggregator's documents.
            decimal il = this.IloscWykonana;
            using (var s = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // sortowanie zleceń rosnąco po priorytecie
                var query = Agregowane.OrderBy(z => z.Priorytet).ToList();
                // OrderBy keeps collection order for equal priorities. Each earlier item's full
                // Ilosc is taken out of the total until argZlec is reached, matched by Oid. When
                // the rest does not exceed an earlier item's need, nothing is left. For example,
                // with a total of 25 and items A, B and C of 10 each, C gets 5 and B gets min(15,
                // 10) = 10.
                foreach (var w in query)
                {
                    if (w.Oid == argZlec.Oid) break;
                    if (il > w.Ilosc)
                        il -= w.Ilosc;
                    else
                    {
                        il = 0;
                        break;
                    }
                }
            }   
            
            // Whatever remains is capped at argZlec's own Ilosc.
            if (il > argZlec.Ilosc) ilosc = argZlec.Ilosc;
            else ilosc = il;

            return ilosc;
        }


        ///<summary>
        /// Zwraca ilość braków w ramach zlecenia pod agregację. Jeżli zlecenie nie jest agregowane
        /// (czy nie ma przypiętych zleceń podrzędnych) to metoda zwraca 0
        ///</summary>
        public decimal GetAgregIlBrak(XpoZleceniaProdukcyjne argZlec)
        {
            decimal ilosc = 0;

            // Non-aggregators report no braki share.
            if (!CzyAgregujace) return ilosc;

            // Same allocation as GetAgregIlWyk, applied to the aggregator's IloscBrakow. Here the
            // loop stops at argZlec by reference instead of by Oid.
            decimal il = IloscBrakow;

            // sortowanie zleceń rosnąco po priorytecie
            var query = Agregowane.OrderBy(z => z.Priorytet).ToList();

            foreach (XpoZleceniaProdukcyjne w in query)
            {
                if (w == argZlec) break;
                if (il > w.Ilosc)
                    il -= w.Ilosc;
                else
                {
                    il = 0;
                    break;
                }
            }

            // The remaining braki quantity is capped at argZlec's Ilosc, just as in GetAgregIlWyk.
            if (il > argZlec.Ilosc) ilosc = argZlec.Ilosc;
            else ilosc = il;

            return ilosc;
        }

        /// <summary>
        /// Zwraca obiekt klasy Guid (typ zmiennej Sguid) 
        /// z ostatnich wystawionych dokumentów RW
        /// </summary>
        /// <returns></returns>
        public Guid GetLastRwSGuid()
        {
            // Starts with a fresh random Guid, which is what the caller receives when this item
            // has no RW documents from source Produkcja.
            Guid sg = Guid.NewGuid();
            // Filters by this item, type RW and source Produkcja, sorted by descending Oid, so
            // col[0] is the matching RW with the highest Oid.
            XPCollection<XpoDokumenty> col = new XPCollection<XpoDokumenty>(Session,
                new GroupOperator(new BinaryOperator("ZlecProd", this),
                                                    new BinaryOperator("Typ", TypDokumentu.RW),
                                                    new BinaryOperator("Zrodlo", ZrodloDokumentu.Produkcja)),
                                         new SortProperty("Oid", DevExpress.Xpo.DB.SortingDirection.Descending)
                                         );
            if (col.Count > 0)
                sg = col[0].SGuid;
            return sg;
        }


        public XpoDokumenty GetDokRez(string argTyp, bool argCzyZalozyc, int idMagazynu)
        {
            // Shortcut that looks up, or creates, the RP variant instead of PP.
            return GetDokRez(argTyp, argCzyZalozyc, false, idMagazynu);
        }
        public XpoDokumenty GetDokRez(string argTyp, bool argCzyZalozyc, bool argCzyPp, int idMagazynu)
        {
            // Only the types M (source Produkcja3) and P (source Produkcja2) are accepted. Any
            // other type, or a missing Zlecenie, gives null.
            if (argTyp != "M" && argTyp != "P") return null;
            if (Zlecenie == null) return null;

            TypDokumentu typRp;
            if (argCzyPp) typRp = TypDokumentu.PP;
            else typRp = TypDokumentu.RP;

            ZrodloDokumentu zrd;
            if (argTyp == "P") zrd = ZrodloDokumentu.Produkcja2;
            else zrd = ZrodloDokumentu.Produkcja3;
            // Filters this item's documents by type, source and warehouse. Only the first match is
            // used, and a deleted first match counts as no document.
            List<XpoDokumenty> docs = ((IEnumerable)Dokumenty).Cast<XpoDokumenty>().Where(d => d.Typ == typRp && d.Zrodlo == zrd
            && d.IdMagazynu == idMagazynu).ToList();
            XpoDokumenty dokRez = null;
            if (docs.Count > 0)
            {
                if (!docs[0].IsDeleted)
                    dokRez = docs[0];
            }

            // When creation is requested, a new document without number or id is created in this
            // session and added to Dokumenty. SetDokRez later gives it an external number and id.
            if (dokRez == null && argCzyZalozyc)
            {
                dokRez = new XpoDokumenty(Session);
                dokRez.ZlecProd = this;
                dokRez.Typ = typRp;
                dokRez.IdMagazynu = idMagazynu;
                if (argTyp == "P")
                    dokRez.Zrodlo = ZrodloDokumentu.Produkcja2;
                else if (argTyp == "M")
                    dokRez.Zrodlo = ZrodloDokumentu.Produkcja3;

                Dokumenty.Add(dokRez);
            }

            return dokRez;
        }


        public void SetDokRez(string argTyp, string argNumer, int argId, int idMagazynu)
        {
            // Types other than M and P are ignored.
            if (argTyp != "M" && argTyp != "P") return;

            XpoDokumenty dok = null;

            // An empty number removes the document: the local record for that type and warehouse
            // is deleted, saved and detached from Dokumenty.
            if (argNumer == "")
            {
                dok = GetDokRez(argTyp, false, idMagazynu);
                if (dok != null)
                {
                    dok.Delete();
                    dok.Save();
                    Dokumenty.Remove(dok);
                }
            }
            else
            {
                // Otherwise the document is fetched or created, given the external number and id,
                // and then refreshed by DokumentySerwis.AktualizujDokument.
                dok = this.GetDokRez(argTyp, true, idMagazynu);
                dok.Numer = argNumer;
                dok.DokId = argId;
                DokumentySerwis.AktualizujDokument(dok);
            }
        }


        public void DelDokRez(bool modyfikujStanZaopatrzenia = true)
        {
            // Deletes all reservations of this item in one call and saves the deletion at once.
            Session.Delete(Rezerwacje);
            Session.Save(Rezerwacje);

            // RP and PP documents are copied into a list first, because each successful pass
            // removes a document from Dokumenty.
            List<XpoDokumenty> docs = ((IEnumerable)Dokumenty).Cast<XpoDokumenty>().Where(d => d.Typ == TypDokumentu.RP || d.Typ == TypDokumentu.PP).ToList();
            var docsD = new List<XpoDokumenty>();
            foreach (var doc in docs)
                docsD.Add(doc);

            StringBuilder bledy = new StringBuilder();
            // Each document is removed in Db.Mag first and only then locally. A failure is logged
            // and collected, that document stays, and the loop continues with the next one.
            for (int i = 0; i < docsD.Count; i++)
            {
                var doc = docsD[i];
                try
                {
                    Db.Mag.DelDok(doc.DokId, doc.Numer, Param.GetMainTypDokumentu(doc.Typ));
                    doc.Delete();
                    doc.Save();
                    Dokumenty.Remove(doc);
                }
                catch (Exception exc)
                {
                    logger.Error(exc.ToString());
                    bledy.AppendLine(string.Format("Błąd usuwania dokumentu rezerwacji {0} : {1}", doc.Numer, exc.ToString()));
                }
            }
            // Errors collected during the loop are shown together in one warning.
            if (bledy.Length > 0)
                MyMsgBox.Uwaga("Błędy usuwania dokumentów rezerwacji", bledy.ToString());

            // With the flag set and neither the order nor the item closed, the order's supply
            // status is reset to Niesprawdzone and recomputed through SetStatZ(false). OnDeleting
            // passes false, which skips this step.
            if (modyfikujStanZaopatrzenia && Zlecenie != null && Zlecenie.Status != "Z" && StanZlecenia != "Z")
            {
                Zlecenie.StatZ = StatusZaopatrzenia.Niesprawdzone;
                Zlecenie.SetStatZ(false);
            }
        }





        /// <summary>
        /// Czyszczenie wszytkich danych technologicznych zlecenia
        /// </summary>
        void clearTechno()
        {
            // Resets every copied technology value to zero, false, null or the Akordowa rate type.
            // This happens before a new copy, or when the product is gone.
            Tpz = 0;
            Tj = 0;
            TransportNarzut = 0;
            WielkoscPartii = 0;
            Tkw = 0;
            TypStawki = TypStawkiEnum.Akordowa;
            Stawka = decimal.Zero;

            ProcentBraków = 0;
            Precyzja = 0;
            NarzutMat = decimal.Zero;
            NarzutRob = decimal.Zero;
            Wydzial = null;
            ProduktGotowy = false;

            // Each pass takes the first row, detaches it, deletes it and saves the deletion. The
            // loop ends when the collection is empty.
            while (Operacje.Count > 0)
            {
                XpoZleceniaOperacje oper = (XpoZleceniaOperacje)Operacje[0];
                Operacje.Remove(oper);
                oper.Delete();
                oper.Save();
            }
            while (this.Maszyny.Count > 0)
            {
                XpoZleceniaMaszyny maszyna = (XpoZleceniaMaszyny)Maszyny[0];
                this.Maszyny.Remove(maszyna);
                maszyna.Delete();
                maszyna.Save();
            }

            // Clearing Towar makes the next SetTechno copy the product data again.
            Towar = null;
        }

        public void SetTechno()
        {
            // With no product, the copied data is cleared only if Towar shows that something had
            // been copied.
            if (this.Produkt == null)
            {
                if (this.Towar != null) clearTechno();
                return;
            }

            XpoWarianty wariant = this.WariantZlecenia;




            // Copies only when the product differs from the one last copied. Calling again for the
            // same product keeps any values edited since.
            if (this.Towar == null || this.Towar != null && this.Towar != this.Produkt)
            {
                // Products with an Oid of 0 or less are skipped and nothing is cleared.
                if (this.Produkt.Oid > 0)
                {
                    clearTechno();
                    XpoTowary prod = this.Produkt;
                    this.Tpz = prod.Tpz;
                    this.Tj = prod.Tj;
                    this.TransportNarzut = prod.TransportNarzut;
                    this.WielkoscPartii = prod.WielkoscPartii;
                    this.Tkw = prod.Tkw;
                    this.TypStawki = prod.TypStawki;
                    this.ProcentBraków = prod.ProcentBraków;

                    string eo = null;
                    this.Precyzja = prod.GetPrecyzja(eo);
                    this.Wydzial = prod.Wydzial;
                    this.Stawka = prod.Stawka;
                    this.NarzutMat = prod.NarzutMat;
                    this.NarzutRob = prod.NarzutRob;
                    // Department, overhead and rate overrides from the component are applied after
                    // the product values, so the component's values take precedence.
                    PrzepiszDaneKosztoweZeSkladnika();
                    this.ProduktGotowy = prod.ProduktGotowy;
                    // The filter limits the copy to machine rows without an Operacja. It is
                    // removed again once the variant step has run.
                    prod.Maszyny.Filter = new NullOperator("Operacja");
                    foreach (XpoTowarMaszyny tm in prod.Maszyny)
                    {
                        XpoZleceniaMaszyny zm = new XpoZleceniaMaszyny(Session);
                        zm.Tj = tm.Tj;
                        zm.Tpz = tm.Tpz;
                        zm.Ilosc = tm.Ilosc;
                        zm.Stanowisko = tm.Stanowisko;
                        zm.Kolejnosc = tm.Kolejnosc;
                        zm.Maszyna = tm.Maszyna;
                        zm.Zlecenie = this;
                        this.Maszyny.Add(zm);
                    }

                    // A variant supplies its extra cost and lets OperacjeZleceniaSerwis fill in
                    // the operations for it.
                    if (wariant != null)
                    {
                        this.DodatkowyKosztWariantu = wariant.DodatkowyKosztWariantu;
                        OperacjeZleceniaSerwis.UzupelnijOperacjeDlaZleceniaIWariantu(this, wariant, false);
                    }
                    prod.Maszyny.Filter = null;
                    // Records which product was copied, for the comparison at the top of the
                    // method.
                    this.Towar = prod;
                }
            }
        }

        /// <summary>
        /// metoda przepisuje pola kosztowe z wybranego wariantu do właściwości zlecenia
        /// </summary>
        public void PrzepiszDaneKosztoweZeSkladnika()
        {
            // Only overrides that are set replace the current values. Without a Skladnik nothing
            // changes.
            if (Skladnik != null)
            {
                if (Skladnik.NadpisujacyWydzial != null)
                    this.Wydzial = Skladnik.NadpisujacyWydzial;
                if (Skladnik.NadpisujacyKosztyNarzutZarzadu != null)
                    this.KosztyNarzutZarzadu = (decimal)Skladnik.NadpisujacyKosztyNarzutZarzadu;
                if (Skladnik.NadpisujacyKosztyNarzutMaterialow != null)
                    this.NarzutMat = (decimal)Skladnik.NadpisujacyKosztyNarzutMaterialow;
                if (Skladnik.NadpisujacyKosztyNarzutRobocizny != null)
                    this.NarzutRob = (decimal)Skladnik.NadpisujacyKosztyNarzutRobocizny;
                if (Skladnik.NadpisujacyStawka != null)
                    this.Stawka = (decimal)Skladnik.NadpisujacyStawka;
            }
        }

        [NonPersistent]
        public XpoWarianty WariantZlecenia
        {
            get
            {
                // A component item takes its component's variant, and a main item takes the
                // order's variant. Any other item has no variant.
                XpoWarianty wariant = null;
                if (Skladnik != null)
                {
                    wariant = Skladnik.Wariant;
                }
                else if (ZlecenieGlowne && Zlecenie != null)
                {
                    wariant = Zlecenie.WariantZlecenia;
                }
                return wariant;
            }
        }

        public XPCollection GetCollSklad()
        {
            // A main item gets the order's top-level components (no SkladnikNadrzedny), read by a
            // new query in Kolejnosc order. A component item gets its component's own
            // sub-components. Otherwise an empty collection is returned.
            if (ZlecenieGlowne)
                return new XPCollection(Session, typeof(XpoZleceniaSkladniki),
                    new GroupOperator(
                    new BinaryOperator("zlecenie", Zlecenie),
                    new NullOperator("SkladnikNadrzedny")),
                    new SortProperty("Kolejnosc", DevExpress.Xpo.DB.SortingDirection.Ascending));
            else if (Skladnik != null)
            {
                return Skladnik.Skladniki;
            }

            return new XPEmptyCollection(Session, typeof(XpoZleceniaSkladniki));
        }

        public List<XpoZleceniaSkladniki> KolekcjaSkladnikow
        {
            get
            {
                // Builds a new typed list from GetCollSklad on each read.
                var collSklad = GetCollSklad();
                return ((IEnumerable)collSklad).Cast<XpoZleceniaSkladniki>().ToList();
            }
        }



        public bool Check()
        {
            // Checks stock for the whole planned Ilosc, with messages shown.
            return this.Check(Ilosc, true);
        }

        public bool Check(decimal argIle, bool argCzyKom)
        {

            // Whether RP documents are issued is passed to MakeList as its flag argument.
            bool argCzyPp = Param.GetCzyWystawiac(TypDokumentu.RP);
            bool czyWystawiacRW = Param.GetCzyWystawiac(TypDokumentu.RW);
            string typRw = "RW";
            if (czyWystawiacRW)
            {
                // When RW issuing is enabled, an RW type shorter than two characters throws.
                typRw = Param.GetTypDokumentu(GetWydzial(), TypDokumentu.RW);
                if (typRw.Length < 2)
                    throw new InvalidOperationException("Błędny typ dokumentu RW");
            }

            if (argCzyKom) MyMsgBox.Wait("Proszę czekać... Bilansuje zlecenie " + PelnyNumer);
            Bilansowanie bil = new Bilansowanie(Zlecenie);
            var collSklad = GetCollSklad();
            // The list covers IloscWykonana + argIle, the cumulative quantity after this step, for
            // the item's components.
            var zawSkladnik = Bilansowanie.MakeList("", ((IEnumerable)collSklad).Cast<XpoZleceniaSkladniki>(), argCzyPp, IloscWykonana + argIle, true);

            return Check(argCzyKom, zawSkladnik, bil);
        }

        public bool Check(Alrizo.Types.ZawDok[] argSklad, bool argCzyKom)
        {
            // Uses the caller's list with a fresh Bilansowanie for the order.
            Bilansowanie bil = new Bilansowanie(Zlecenie);
            return this.Check(argCzyKom, argSklad, bil);
        }


        /// <summary>
        /// uzupełnia dane zawartości dokumentu na podstawie liczb na zlecniu
        /// </summary>
        /// <param name="argCzyKom"></param>
        /// <param name="zawartoscDokumentu"></param>
        /// <param name="bil"></param>
        /// <returns></returns>
        public bool Check(bool argCzyKom, Alrizo.Types.ZawDok[] zawartoscDokumentu, Bilansowanie bil)
        {
            // Manual component issue, or the global setting CzySprawdzacStanyPrzyRw turned off,
            // makes the check pass without reading stock.
            if (WykorzystanoRozchodRecznySurowcow)
                return true;
            //przygotowanie zawartości dokumentu na podstawie danych skladnikow
            if (!KonfigAplikacjiGlobalny.PobierzKonfig().CzySprawdzacStanyPrzyRw)
                return true;
            List<Alrizo.Types.ZawDokumentu> zawDokumentList = new List<ZawDokumentu>();

            // The caller's entries are converted and adjusted by ZleceniaProdukcyjneSerwis from
            // this item's components. They are then converted back for Bilansowanie.CheckStan,
            // which also receives the stocks already gathered by bil when bil is given.
            zawDokumentList.AddRange(zawartoscDokumentu.Select(zaw => new ZawDokumentu(zaw)).ToList());

            ZleceniaProdukcyjneSerwis.AktualizujDaneZawartosciDokumentuNAPodstawieSkladnikowZlecenia(this, zawDokumentList);
            if (Bilansowanie.CheckStan(zawDokumentList.Select(zaw => new ZawDok(zaw)).ToArray(), bil != null ? bil.WypelnioneStanyTowarow : null, this.czyPomijacSprawdzanieRezerwacji))
            {
                if (argCzyKom) MyMsgBox.Wait();
                return true;
            }
            // On a shortage the wait message is closed. With messages on, MyMsgBox.NieTak decides
            // whether bil.Braki shows the shortage list. The result is false either way.
            if (argCzyKom) MyMsgBox.Wait();
            bool raport = false;
            if (argCzyKom && MyMsgBox.NieTak("Brak wystarczającej ilości składników do wykonania zlecenia "
                + Numer + "\nCzy pokazać listę braków ?"))
            {
                bil.Braki();
            }
            return raport;
        }




        /// <summary>
        /// Wydanie produktu do dyspozycji 
        /// </summary>
        /// <param name="argIle"></param>
        public void RealizujWydanie(decimal argIle, bool argCzyKomunikat)
        {
            // Non-positive amounts do nothing.
            if (argIle <= decimal.Zero) return;

            // The request is compared with the total issued product quantity; a larger one shows a
            // message and stops.
            if (argIle > IloscWydana)
            {
                MyMsgBox.Mess("Ilość realizowana nie może być większa od wydanej");
                return;
            }

            // Issues are processed oldest first by Data.
            Wydania.Sorting.Add(new SortProperty("Data", DevExpress.Xpo.DB.SortingDirection.Ascending));
            foreach (XpoWydania doWyd in Wydania)
            {

                // Reload reads the issue's current realized quantity from the database. Fully
                // realized issues are skipped.
                doWyd.Reload();
                if (doWyd.IloscProduktu <= doWyd.IloscZrealizowana)
                    continue;

                // Takes whichever is smaller: what is left of this issue, or what is left to
                // realize.
                decimal ile = Math.Min(doWyd.IloscProduktu - doWyd.IloscZrealizowana, argIle);

                if (ile <= decimal.Zero) return;

                // Builds the RW content from the issue's positions in proportion: IloscWydana ×
                // ile / IloscProduktu, rounded to 6 places. For example, 20 kg issued for 10
                // pieces with 4 pieces realized gives 8 kg.
                Alrizo.Types.ZawDok[] sklad = new Alrizo.Types.ZawDok[doWyd.Pozycje.Count];
                for (int i = 0; i < doWyd.Pozycje.Count; i++)
                {
                    sklad[i] = new ZawDok();
                    sklad[i].TowId = ((XpoPozycjeWydan)doWyd.Pozycje[i]).Skladnik.TowId;
                    sklad[i].Kod = ((XpoPozycjeWydan)doWyd.Pozycje[i]).Skladnik.Kod;
                    sklad[i].Nazwa = ((XpoPozycjeWydan)doWyd.Pozycje[i]).Skladnik.Nazwa;
                    sklad[i].Jm = ((XpoPozycjeWydan)doWyd.Pozycje[i]).Skladnik.Jednostka;
                    sklad[i].Typ = ((XpoPozycjeWydan)doWyd.Pozycje[i]).Skladnik.TypSkladnika;
                    sklad[i].IdMagazynu = ((XpoPozycjeWydan)doWyd.Pozycje[i]).Skladnik.MagazynId;
                    sklad[i].Ilosc = ObliczeniaMatematyczne.Zaokragl(((XpoPozycjeWydan)doWyd.Pozycje[i]).IloscWydana * ile / doWyd.IloscProduktu, 6);
                }

                // A new Sguid marks the RW and PW documents of this step. Setting it on an
                // aggregator also sets it on its aggregated items.
                this.Sguid = Guid.NewGuid();


                bool rwOk = true;
                decimal wartoscRw = 0m;
                try
                {
                    // PutRw returns the RW value, which becomes the cost passed to the production
                    // PW.
                    wartoscRw = PutRw(sklad, ile, (KonfigAplikacjiGlobalny.PobierzKonfig().CzyEdycjaRw), argCzyKomunikat);
                }
                catch (Exception exc)
                {
                    // On failure the unconfirmed RW and PW documents are removed and processing
                    // stops. Issues handled in earlier passes were already confirmed by
                    // SaveLastDocs.
                    MyMsgBox.Uwaga("Błąd wykonania dokumentu RW", exc.ToString());
                    rwOk = false;
                    DelLastDocs();
                }

                if (rwOk == false)
                {
                    argIle = decimal.Zero;
                    return;
                }


                string argDokNr = "";

                bool pwOk = true;
                try
                {
                    // The waste PW is issued first, then the production PW. For production, the
                    // main PutPw subtracts the unconfirmed waste documents with the same Sguid
                    // from the RW cost.
                    PutPw(ile, TypPrzychodu.Odpady, argCzyKomunikat, out argDokNr, null, null, null);
                    PutPw(ile, TypPrzychodu.Produkcja, argCzyKomunikat, decimal.Zero, wartoscRw, out argDokNr, null, null, null, null, null);
                }
                catch (Exception exc)
                {
                    // A PW failure removes the unconfirmed RW and PW documents, including the RW
                    // issued just above, and stops.
                    MyMsgBox.Uwaga("Błąd wykonania dokumentu PW", exc.ToString());
                    pwOk = false;
                    DelLastDocs();
                }

                if (pwOk == false)
                {
                    argIle = decimal.Zero;
                    return;
                }



                // sztuczne nadpisanie realizacji poniewaz metoda Wydaj ktora wykona to fizycznie 
                // wystawi dokumenty
                foreach (XpoPozycjeWydan poz in doWyd.Pozycje)
                {
                    // Adds each component's RW quantity to the matching issue position, matched by
                    // TowId.
                    for (int i = 0; i < sklad.Length; i++)
                        if (poz.Skladnik.TowId == sklad[i].TowId)
                        {
                            poz.IloscRozchodowana += sklad[i].Ilosc;
                            break;
                        }
                }

                // Marks the issue as realized by ile, confirms the new documents and saves the
                // order. The remainder of argIle goes to the next issue.
                doWyd.IloscZrealizowana += ile;
                SaveLastDocs();
                Zlecenie.Save();
                argIle -= ile;
            }
        }

        public void Wydaj(Alrizo.Types.ZawDok[] argSklad, decimal argIle, bool czyKomunikat)
        {
            // Non-positive amounts create nothing.
            if (argIle <= decimal.Zero) return;
            XpoWydania wyd = new XpoWydania(Session);
            wyd.ZlecProd = this;
            wyd.IloscProduktu = argIle;
            foreach (Alrizo.Types.ZawDok poz in argSklad)
            {
                // Components whose TowId does not lead through XpoTowView to an XpoTowary get no
                // position and are skipped silently.
                XpoTowView tow = (XpoTowView)Session.GetObjectByKey(typeof(XpoTowView), poz.TowId);
                if (tow != null)
                {
                    XpoTowary t = tow.Towar;
                    if (t != null)
                    {
                        XpoPozycjeWydan pozwyd = new XpoPozycjeWydan(Session);
                        // Each position is linked to the issue through pozwyd.Wydanie, with the
                        // component and its issued quantity.
                        pozwyd.Wydanie = wyd;
                        pozwyd.Skladnik = t;
                        pozwyd.IloscWydana = poz.Ilosc;
                    }
                } // if (tow != null)
            }
            // The issue is added to Wydania and saved; RealizujWydanie later turns it into RW and
            // PW documents.
            Wydania.Add(wyd);
            wyd.Save();
            if (czyKomunikat)
                MyMsgBox.Mess("Wydano składniki do produkcji i przyjęto produkt");
        }


        public int GetRwMagId(RodzajMagazynu argMag)
        {
            // Only departments with variable warehouses or cooperation use MagazynRw. Elsewhere
            // the configured warehouse for argMag is returned.
            bool czyZmiennyMag = false;
            var wyd = GetWydzial();
            if (wyd != null)
                czyZmiennyMag = wyd.CzyZmienneMagazyny || wyd.CzyKooperacja;
            if (czyZmiennyMag)
            {
                switch (argMag)
                {
                    // For Technologiczny and Podstawowy a non-zero MagazynRw takes precedence over
                    // the configuration. Other warehouse kinds always use the configuration.
                    case RodzajMagazynu.Technologiczny:
                        if (this.MagazynRw == 0)
                            return Param.GetMagId(RodzajMagazynu.Technologiczny);
                        return MagazynRw;
                    case RodzajMagazynu.Podstawowy:
                        if (this.MagazynRw == 0)
                            return Param.GetMagId(RodzajMagazynu.Podstawowy);
                        return MagazynRw;
                    default:
                        return (Param.GetMagId(argMag));
                }
            }
            return (Param.GetMagId(argMag));
        }

        public int GetPwMagId(RodzajMagazynu argMag)
        {
            bool czyZmiennyMag = false;
            bool czyKooperacja = false;
            var wyd = GetWydzial();
            if (wyd != null)
                czyZmiennyMag = wyd.CzyZmienneMagazyny;
            // A PW warehouse set on the order's article record takes precedence over everything
            // else.
            var zlecTow = ZleceniaSerwis.WyszukujTowarZlecenia(Produkt, Zlecenie);
            if (zlecTow != null)
            {
                if (zlecTow.IdMagazynuPw != null)
                    return (int)zlecTow.IdMagazynuPw;
            } 
            if (wyd != null)
            {
                // Realization and cooperation departments use MagazynPw as well, alongside those
                // with variable warehouses.
                czyKooperacja = wyd.IsRealizacja || wyd.CzyKooperacja;
                if (czyZmiennyMag || czyKooperacja)
                {
                    switch (argMag)
                    {
                        // For Podstawowy and MaterialyProdukcja a non-zero MagazynPw is returned;
                        // other kinds use the configuration.
                        case RodzajMagazynu.Podstawowy:
                            if (this.MagazynPw == 0)
                                return Param.GetMagId(RodzajMagazynu.Podstawowy);
                            return MagazynPw;
                        case RodzajMagazynu.MaterialyProdukcja:
                            if (this.MagazynPw == 0)
                                return Param.GetMagId(RodzajMagazynu.MaterialyProdukcja);
                            return MagazynPw;
                        default:
                            return (Param.GetMagId(argMag));
                    }
                }
            }
            return (Param.GetMagId(argMag));
        }


        public void SetRezerwPP()
        {
            // Runs only when PP documents are enabled, for an item with a product that is neither
            // Kl nor a shipment item.
            if (!Param.GetCzyWystawiac(TypDokumentu.PP)) return;

            if (ZlecenieKl)
                return;
            if (ZlecenieWysylki)
                return;
            if (Produkt == null)
                return;

            // Products whose department has variable warehouses, cooperation or CzyMagazynAlrizo
            // get no reservation here.
            if (Produkt.Wydzial.CzyZmienneMagazyny || Produkt.Wydzial.CzyKooperacja || Produkt.Wydzial.CzyMagazynAlrizo)
                return;

            XPCollection collSklad = this.GetCollSklad();

            Bilansowanie bil = new Bilansowanie(Zlecenie);

            // Builds the M list with quantity 0 from the item's components and passes it to
            // ZleceniaProdukcyjneSerwis.PutRez. The Bilansowanie instance is disposed after the
            // call.
            Alrizo.Baza.Serwisy.ZleceniaProdukcyjneSerwis.PutRez("M", this, true, Bilansowanie.MakeList("M", ((IEnumerable)collSklad).Cast<XpoZleceniaSkladniki>(), true, 0, true));
            bil.Dispose();
        }


        public bool SprawdzKompletnoscWydanSurowcowDlaZlecenia(decimal argIle)
        {
            // Kl items, shipment items and items with manual issue always count as complete.
            if (ZlecenieKl || ZlecenieWysylki) return true;
            if (WykorzystanoRozchodRecznySurowcow) return true;

            var wydzial = GetWydzial();

            // jeżeli zlecenie zbiorcze to nie sprawdzamy bo surowce są wydawane w powiązaniu
            // z pod-zleceniami 
            if (!Zbiorcze && wydzial != null && wydzial.CzyTypuRw()) return true;

            // Each component of the item is checked against what has been issued for it so far.
            var coll = GetCollSklad();
            bool czyOk = true;
            foreach (XpoZleceniaSkladniki sklad in coll)
            {
                // Required = IlPotrzeb × (IloscWykonana + argIle) / Ilosc, rounded up to the
                // article's precision; issued IlRozchod is rounded normally. With IlPotrzeb 12 for
                // Ilosc 10, 5 done and 3 more: 9.6 rounds up to 10 at precision 0, so 9 issued
                // fails. An Ilosc of zero makes the division throw.
                decimal ilosc = ObliczeniaMatematyczne.ZaokraglWGore(sklad.IlPotrzeb * (IloscWykonana + argIle) / Ilosc, sklad.Towar.GetPrecyzja(null));

                decimal wydano = ObliczeniaMatematyczne.Zaokragl(sklad.IlRozchod, sklad.Towar.GetPrecyzja(null));
                // The first component that is short ends the check with false.
                if (wydano < ilosc)
                {
                    czyOk = false;
                    break;
                }
            }

            return czyOk;
        }



        public bool CheckIlSklad()
        {
            // Same test as SprawdzKompletnoscWydanSurowcowDlaZlecenia for the quantity already
            // done. It has no manual-issue or department shortcuts.
            if (ZlecenieKl || ZlecenieWysylki) return true;

            var coll = GetCollSklad();

            bool czyOk = true;
            foreach (XpoZleceniaSkladniki sklad in coll)
            {
                // Requirement scaled to IloscWykonana alone; for example IlPotrzeb 12, Ilosc 10
                // and 5 done require 6.
                decimal ilosc = ObliczeniaMatematyczne.ZaokraglWGore(sklad.IlPotrzeb * IloscWykonana / Ilosc, sklad.Towar.GetPrecyzja(null));

                decimal wydano = ObliczeniaMatematyczne.Zaokragl(sklad.IlRozchod, sklad.Towar.GetPrecyzja(null));
                if (wydano < ilosc)
                {
                    czyOk = false;
                    break;
                }
            }

            return czyOk;
        }

        public decimal GetIlFree()
        {
            // Nothing is free for Kl or shipment items, for closed items, or while the order's
            // StatB is false.
            if (ZlecenieKl || ZlecenieWysylki || StanZlecenia == "Z" || !Zlecenie.StatB)
                return decimal.Zero;

            decimal il;

            // Main item of an order whose TypZlecenia is not P: plan minus done minus reserved.
            // For example, 100 − 30 − 20 gives 50.
            if (this.ZlecenieGlowne && Zlecenie.TypZlecenia != "P")
            {
                il = IloscPlan - IloscWykonana - GetIlRez();
            }
            else
            {
                // Otherwise a positive IloscWymagana replaces the done quantity. For example, plan
                // 100 with 60 required and 15 reserved gives 25.
                if (IloscWymagana > decimal.Zero)  // zlecenie na konto zamówienia
                    il = IloscPlan - IloscWymagana - GetIlRez();
                else                // klasyczne zlecenie wewnatrz drzewa zlecenia
                    il = IloscPlan - IloscWykonana - GetIlRez();
            }

            // Negative results are reported as zero.
            il = il > decimal.Zero ? il : decimal.Zero;

            return il;
        }

        public decimal GetIlRez()
        {
            decimal il = 0;

            // Sum of IloscRez over all reservations; a negative total is reported as zero.
            foreach (XpoZlecRez rez in Rezerwacje)
            {
                il += rez.IloscRez;
            }

            return il >= 0 ? il : 0;
        }

        public bool CzyGlownyProdukt()
        {
            // True for the main item. For any other item, true only when the order is realized by
            // Agregacja and the item's component is at Poziom 0.
            if (ZlecenieGlowne) return true;
            if (Zlecenie.SposobRealizacji != SposobRealizacjiEnum.Agregacja) return false;

            if (Skladnik == null) return false;

            if (Skladnik.Poziom == 0) return true;

            return false;

        }


        public void DelLastDocs()
        {
            MyMsgBox.Wait("Proszę czekać... usuwam błędnie wystawione dokumenty");

            // Works on a list of the unconfirmed documents, so removing one from Dokumenty does
            // not disturb the loop. Only RW and PW are removed, first in Db.Mag and then locally.
            // A failing document is reported and left in place.
            var dokumentyNieZatwierdzone = ((IEnumerable)Dokumenty).Cast<XpoDokumenty>().Where(d => !d.Zatwierdzony).ToList();
            foreach (XpoDokumenty dok in dokumentyNieZatwierdzone)
                if (dok.Typ == TypDokumentu.RW || dok.Typ == TypDokumentu.PW)
                {
                    try
                    {
                        Db.Mag.DelDok(dok.DokId, dok.Numer, Param.GetMainTypDokumentu(dok.Typ));
                        dok.Delete();
                        dok.Save();
                        Dokumenty.Remove(dok);
                    }
                    catch (Exception exc)
                    {
                        MyMsgBox.Uwaga("Błąd usuwania dokumentu " + dok.Numer, exc.ToString());
                    }
                }
            MyMsgBox.Wait();
        }

        public void SaveLastDocs()
        {
            // Confirms each unconfirmed document of this item and saves them. From then on
            // DelLastDocs no longer removes them.
            var dokumentyNieZatwierdzone = ((IEnumerable)Dokumenty).Cast<XpoDokumenty>().Where(d => !d.Zatwierdzony).ToList();
            foreach (XpoDokumenty dok in dokumentyNieZatwierdzone)
                dok.Zatwierdzony = true;
            Session.Save(dokumentyNieZatwierdzone);
        }

        public void PutRw()
        {
            // Issues RW for the whole planned Ilosc, with the edit mode taken from the global
            // CzyEdycjaRw setting.
            PutRw(Ilosc, KonfigAplikacjiGlobalny.PobierzKonfig().CzyEdycjaRw);
        }
        public void PutRw(bool argCzyEdit)
        {
            // The message flag comes from KonfigAplikacji; the edit flag is the caller's.
            PutRw(Ilosc, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument, argCzyEdit);
        }


        public void PutRw(decimal argIle)
        {
            // Message flag from KonfigAplikacji; edit mode is resolved by the next overload.
            PutRw(argIle, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument);
        }

        public decimal PutRw(decimal argIle, bool argCzyKomunikat)
        {
            // Edit mode comes from the global CzyEdycjaRw setting.
            return PutRw(argIle, argCzyKomunikat, KonfigAplikacjiGlobalny.PobierzKonfig().CzyEdycjaRw);
        }


        public decimal PutRw(decimal argIle, bool argCzyKomunikat, bool argCzyEdit)
        {
            decimal kosztRw = decimal.Zero;
            bool czyWystawiacRP = Param.GetCzyWystawiac(TypDokumentu.RP);

            // Returns zero without issuing anything when RW is disabled or its document type is
            // shorter than two characters.
            bool czyWystawiacRW = Param.GetCzyWystawiac(TypDokumentu.RW);
            string typRw = "RW";
            if (czyWystawiacRW)
            {
                typRw = Param.GetTypDokumentu(GetWydzial(), TypDokumentu.RW);
                if (typRw.Length < 2)
                    return decimal.Zero;
            }
            else
                return decimal.Zero;

            // Warehouses for the M and P reservation lookups, resolved through the MagazynRw rules
            // of GetRwMagId.
            int idMagRw = GetRwMagId(RodzajMagazynu.Technologiczny);
            int idMagPw = GetRwMagId(RodzajMagazynu.Podstawowy);

            string opis = "";
            if (Produkt != null)
                opis = Produkt.Kod + " / " + Produkt.Nazwa;

            string dokRpNr = "";
            int dokRpId = 0;
            XpoDokumenty rezRp = null;
            string dokPpNr = "";
            int dokPpId = 0;
            XpoDokumenty rezPp = null;

            // Existing M and P reservation documents for those warehouses are looked up; none are
            // created here.
            rezRp = GetDokRez("M", false, idMagRw);
            if (rezRp != null)
            {
                dokRpId = rezRp.DokId;
                dokRpNr = rezRp.Numer;
            }

            rezPp = GetDokRez("P", false, idMagPw);
            if (rezPp != null)
            {
                dokPpId = rezPp.DokId;
                dokPpNr = rezPp.Numer;
            }

            // A failed stock check throws, unless messages are on and MyMsgBox.NieTak returns true
            // for the question whether to continue.
            if (!Check(argIle, argCzyKomunikat))
            {
                if (czyWystawiacRW)
                {
                    if ((!argCzyKomunikat)
                       || (argCzyKomunikat && !MyMsgBox.NieTak("Czy mimo to spróbować zrealizować to zlecenie ?")))
                    {
                        throw new InvalidOperationException("Brak wystarczającej ilości składników do wykonania zlecenia");
                    }
                }
            }

            if (argCzyKomunikat)
                MyMsgBox.Wait("Proszę czekać... Wystawiam dokument " + typRw);

            string argDokNr = "";
            int argDokId = 0;
            decimal wartoscFakt = 0.00m;
            decimal wartosc = 0.00m;
            string SymKateg = "";
            string dokZNr = "";
            int dokZId = 0;

            var epilogDokumentu = DokumentySerwis.ZwrocEpilogDokumentu();
            epilogDokumentu.Zlecenie = Zlecenie;
            epilogDokumentu.ZlecenieProd = this;
            epilogDokumentu.TypDokumentu = TypDokumentu.RW;

            XPCollection collSklad = GetCollSklad();

            if (czyWystawiacRW) // utworzenie RW
            {
                // The P and M lists are built for the cumulative IloscWykonana + argIle and joined
                // with the P entries first. They are then handed to PutRw(ZawDok[], ...), whose
                // value is returned.
                ZawDok[] zawartoscDokumentu =
                    Bilansowanie.MakeList("P", ((IEnumerable)collSklad).Cast<XpoZleceniaSkladniki>(), false, IloscWykonana + argIle, false);

                ZawDok[] zawSkladnik =
                  Bilansowanie.MakeList("M", ((IEnumerable)collSklad).Cast<XpoZleceniaSkladniki>(), false, IloscWykonana + argIle, false);

                var zartosc = zawartoscDokumentu.Concat(zawSkladnik).ToArray();

                return this.PutRw(zartosc, argIle, argCzyEdit, argCzyKomunikat);
            }
            return kosztRw;
        }
        /// <param name="czyPokazywacKomunikaty">
        /// czy pokazywac komunikaty i komunikacje po utworzeniu dokumentu
        /// </param>
        public decimal PutRw(Alrizo.Types.ZawDok[] argSklad, decimal argIle, bool argCzyEdit, bool czyPokazywacKomunikaty = true)
        {

            // Departments with CzyMagazynAlrizo issue no RW, and the result is 0.
            if (Wydzial != null && Wydzial.CzyMagazynAlrizo)//wykluczenie z wystawiania dokumentów RW dla wydzialu
                return 0;

            decimal kosztRw = 0;

            // RW issuing disabled in the configuration also gives 0 with nothing issued.
            bool czyWystawiacRW = Param.GetCzyWystawiac(TypDokumentu.RW);
            if (!czyWystawiacRW)
                return 0;


            string opis = pobierzOpisProduktu();


            if (czyPokazywacKomunikaty) MyMsgBox.Wait("Proszę czekać... Bilansuje zlecenie " + PelnyNumer);
            // Unlike the quantity-based overload, a failed check here always throws, with no
            // question to the user.
            if (!Check(argSklad, czyPokazywacKomunikaty))
            {
                throw new InvalidOperationException("Brak wystarczającej ilości składników do wykonania zlecenia");
            }



            // Entries are split by Typ into M and P. Entries of any other Typ are issued only in
            // the combined mode below.
            ZawDok[] zawSklad = argSklad.Where(zw => zw.Typ == "M").ToArray();
            ZawDok[] zawPolprodukty = argSklad.Where(zw => zw.Typ == "P").ToArray();



            if (czyPokazywacKomunikaty)
                MyMsgBox.Wait("Proszę czekać... Wystawiam dokument rozchodu");

            List<WystawionyDokument> wystawioneDokumentyRW = new List<WystawionyDokument>();

            if (czyWystawiacRW) // utworzenie RW
            {
                // With OddzielneDokumentyRwDlaMaterialowIPolproduktow set, P and M entries get
                // separate documents, P first; otherwise all entries are issued together. In both
                // cases wystawDokumentRW makes one document per warehouse.
                if (KonfigAplikacjiGlobalny.PobierzKonfig().OddzielneDokumentyRwDlaMaterialowIPolproduktow)
                {
                    if (zawPolprodukty.Any())
                    {
                        wystawioneDokumentyRW.AddRange(wystawDokumentRW(argIle, argCzyEdit, czyPokazywacKomunikaty, zawPolprodukty, RodzajSkladnik.Polprodukty));
                    }

                    if (zawSklad.Any())
                    {
                        wystawioneDokumentyRW.AddRange(wystawDokumentRW(argIle, argCzyEdit, czyPokazywacKomunikaty, zawSklad, RodzajSkladnik.Materialy));
                    }
                }
                else if (argSklad.Any())
                {
                    wystawioneDokumentyRW.AddRange(wystawDokumentRW(argIle, argCzyEdit, czyPokazywacKomunikaty, argSklad, RodzajSkladnik.Wszystkie));
                }

                // After the RW step the PP reservation is rebuilt through SetRezerwPP.
                SetRezerwPP();
            }
            // The returned cost is the summed value of the documents issued.
            if (wystawioneDokumentyRW.Any())
                kosztRw += wystawioneDokumentyRW.Sum(d => d.DokuemntKoszt);

            var konfigApp = KonfigAplikacji.PobierzKonfig();
            // With messages on and wyswietlajKomRaportWystawionoDokument set, the issued numbers
            // are listed, or a note says that nothing was issued.
            if (czyPokazywacKomunikaty && konfigApp.wyswietlajKomRaportWystawionoDokument)
            {
                MyMsgBox.Wait();
                if (wystawioneDokumentyRW.Any())
                {
                    string dokumentyNumery = "";
                    wystawioneDokumentyRW.ForEach(d => { dokumentyNumery += d.Dokument.Numer + " "; });
                    MyMsgBox.Mess("Wystawione dokumenty RW : " + dokumentyNumery);
                }
                else
                {
                    MyMsgBox.Mess("Nie wystawiono żadnych dokumentów");
                }
            }
            return kosztRw;
        }

        private string pobierzOpisProduktu()
        {
            // Product Kod and Nazwa joined by " / ", or empty when there is no product.
            string opis = "";
            if (Produkt != null)
                opis = Produkt.Kod + " / " + Produkt.Nazwa;
            return opis;
        }

        private List<WystawionyDokument> wystawDokumentRW(decimal argIle, bool argCzyEdit, bool czyPokazywacKomunikaty, ZawDok[] listaPozycji, RodzajSkladnik rodzajSkladnika)
        {
            string opis = pobierzOpisProduktu();

            // One epilog serves every warehouse of this call; its content is replaced before each
            // document.
            EpilogDokumentu epilogDokumentu = DokumentySerwis.ZwrocEpilogDokumentu();
            epilogDokumentu.Zlecenie = Zlecenie;
            epilogDokumentu.ZlecenieProd = this;
            epilogDokumentu.TypDokumentu = TypDokumentu.RW;


            string typRw = Param.GetTypDokumentu(GetWydzial(), TypDokumentu.RW);


            List<WystawionyDokument> wystawioneRW = new List<WystawionyDokument>();


            // Entries are grouped by IdMagazynu, and each group becomes one RW document in that
            // warehouse.
            var skladnikiWgMagazynu = listaPozycji.GroupBy(p => p.IdMagazynu).ToDictionary(g => g.Key, g => g.ToList());
            foreach (var sklad in skladnikiWgMagazynu)
            {
                var fbSkladniki = sklad.Value.ToArray();

                string dokSymKateg = string.Empty;
                string dokOpis = string.Empty;
                string dokTypDokumentu = string.Empty;
                XpoDokumenty dokRezult = null;
                var listaDokumentowKtoreBylyUzywane = new List<XpoDokumenty>();

                // Material groups link the warehouse's M reservation document, P groups the P one,
                // and the combined kind links both. The DokId values of the linked documents are
                // passed to Db.Mag.PutDok and refreshed afterwards.
                switch (rodzajSkladnika)
                {
                    case RodzajSkladnik.Materialy:
                        dokTypDokumentu = "M";
                        dokOpis = "RW surowców do zlecenia : " + PelnyNumer.Trim() + ":" + opis;
                        // Material and combined documents use the Technologiczny RW category; P
                        // documents use the Podstawowy one.
                        dokSymKateg = Param.GetKateg(TypDokumentu.RW, RodzajMagazynu.Technologiczny);
                        dokRezult = GetDokRez(dokTypDokumentu, false, sklad.Key);
                        if (dokRezult != null)
                            listaDokumentowKtoreBylyUzywane.Add(dokRezult);
                        break;
                    case RodzajSkladnik.Polprodukty:
                        dokTypDokumentu = "P";
                        dokOpis = "RW półproduktów do zlecenia : " + PelnyNumer.Trim() + ":" + opis;
                        dokSymKateg = Param.GetKateg(TypDokumentu.RW, RodzajMagazynu.Podstawowy);
                        dokRezult = GetDokRez(dokTypDokumentu, false, sklad.Key);
                        if (dokRezult != null)
                            listaDokumentowKtoreBylyUzywane.Add(dokRezult);
                        break;
                    case RodzajSkladnik.Wszystkie:
                        dokOpis = "RW składników do zlecenia : " + PelnyNumer.Trim() + ":" + opis;
                        dokSymKateg = Param.GetKateg(TypDokumentu.RW, RodzajMagazynu.Technologiczny);
                        dokRezult = GetDokRez("M", false, sklad.Key);
                        if (dokRezult != null)
                            listaDokumentowKtoreBylyUzywane.Add(dokRezult);

                        dokRezult = GetDokRez("P", false, sklad.Key);
                        if (dokRezult != null)
                            listaDokumentowKtoreBylyUzywane.Add(dokRezult);
                        break;
                }

                var idMag = sklad.Key;

                string dokNr;
                int dokId;
                decimal wartoscFact;
                decimal wartosc;

                try
                {
                    // The epilog receives the entries before the prolog runs. The prolog may
                    // rewrite fbSkladniki, and the rewritten array is what PutDok receives by ref.
                    epilogDokumentu.ZawartoscDokumentu = fbSkladniki.Select(zw => new ZawDokumentu(zw)).ToList();

                    PrologPozycji prologPozycji = DokumentySerwis.ZwrocPrologPozycji();
                    prologPozycji.InicjalizujProlog(this, argIle, ref fbSkladniki, TypDokumentu.RW, ZrodloDokumentu.Produkcja);
                    fbSkladniki = prologPozycji.WykonajProlog();

                    // The order's KodOdbiorcy, or an empty string, is passed as the counterparty.
                    string kontrahentFirmowy = Zlecenie.KodOdbiorcy ?? string.Empty;

                    Db.Mag.PutDok(typRw, dokSymKateg, listaDokumentowKtoreBylyUzywane.Select(d => d.DokId).ToList(), idMag, ref fbSkladniki, dokOpis,
                        out dokId, out dokNr, out wartoscFact, out wartosc, kontrahentFirmowy, 0, true, epilogDokumentu, KonfigAplikacjiGlobalny.PobierzKonfig().CzyPodwojnyZapisRw, argCzyEdit);

                    //po wystawieniu RW aktualizujemy zerwane dokumenty potencjalne
                    foreach (XpoDokumenty dok in listaDokumentowKtoreBylyUzywane)
                    {
                        DokumentySerwis.AktualizujDokument(dok);
                    }
                    // A local RW record is created only when Db.Mag returned a number. It carries
                    // the RW value, argIle and the current Sguid, is added to Dokumenty, and has
                    // its positions refreshed.
                    if (dokNr != "")
                    {
                        XpoDokumenty rwDok = new XpoDokumenty(Session);
                        rwDok.Typ = (TypDokumentu.RW);
                        rwDok.Zrodlo = ZrodloDokumentu.Produkcja;
                        rwDok.Numer = dokNr;
                        rwDok.DokId = dokId;
                        rwDok.IdMagazynu = idMag;
                        rwDok.Wartosc = wartosc;
                        rwDok.Ilosc = argIle;
                        rwDok.SGuid = Sguid;

                        this.Dokumenty.Add(rwDok);
                        DokumentySerwis.AktualizujPozycjeDokumentu(rwDok);

                        wystawioneRW.Add(new WystawionyDokument { Dokument = rwDok, DokuemntKoszt = wartosc });
                    }
                }
                catch (Exception exc)
                {
                    // Any failure ends the loop and is rethrown as InvalidOperationException
                    // carrying the original text. Documents already issued for earlier warehouses
                    // stay in Dokumenty.
                    if (czyPokazywacKomunikaty)
                    {
                        MyMsgBox.Wait();
                        MyMsgBox.Mess("Błąd zapisu dokumentu RW");
                    }
                    throw new InvalidOperationException(exc.ToString());
                }
            }

            return wystawioneRW;
        }


        // Przejście ze stanu PR w stan X powoduje wystawienie dokumentu PW wartościowego w wybranym magazynie
        // w procesie są wyliczane i zapisywane ceny operacji i zlecenia
        // sposob wystawienia dokumentu jest uzaleznony od typu przychodu i od 
        // wywołującego oprogramowania.

        #region PW - logika

        /// <summary>
        /// Metoda wystawiająca dokument PW. 
        /// </summary>
        /// <param name="argIlosc">Ilość produktu</param>
        /// <param name="argTyp">Typ przychodu</param>
        /// <param name="argDokNr"></param>
        /// <param name="nadpisujacyEpilog">Nadpisywany epilog dokumentów</param>
        /// <param name="nadpisujacyProlog">Nadpisywany prolog dokumentów</param>
        /// <param name="wyliczonaZawartoscDokumentu">Obliczona wcześniej ręcznie zawartość dokumentu, jeżeli null - to zawartość ma zosatć wyliczona</param>
        public void PutPw(decimal argIlosc, TypPrzychodu argTyp, out string argDokNr, EpilogDokumentu nadpisujacyEpilog, PrologPozycji nadpisujacyProlog, ZawDok[] wyliczonaZawartoscDokumentu = null)
        {
            // Message flag from KonfigAplikacji.
            KonfigAplikacji konfigApp = KonfigAplikacji.PobierzKonfig();
            PutPw(argIlosc, argTyp, konfigApp.wyswietlajKomRaportWystawionoDokument, out argDokNr, nadpisujacyEpilog, nadpisujacyProlog, wyliczonaZawartoscDokumentu);
        }

        /// <summary>
        /// Metoda wystawiająca dokument PW. 
        /// </summary>       
        /// <param name="argIlosc">Ilość produktu</param>
        /// <param name="argTyp">Typ przychodu</param>
        /// <param name="argCzyKomunikat">Czy wyświetlać komunikaty</param>
        /// <param name="argDokNr">Numer wystawionego dokumentu</param>
        /// <param name="nadpisujacyEpilog">Nadpisywany epilog dokumentów</param>
        /// <param name="nadpisujacyProlog">Nadpisywany prolog dokumentów</param>
        /// <param name="wyliczonaZawartoscDokumentu">Obliczona wcześniej ręcznie zawartość dokumentu, jeżeli null - to zawartość ma zosatć wyliczona</param>
        public void PutPw(decimal argIlosc, TypPrzychodu argTyp, bool argCzyKomunikat, 
            out string argDokNr, EpilogDokumentu nadpisujacyEpilog = null, PrologPozycji nadpisujacyProlog = null, ZawDok[] wyliczonaZawartoscDokumentu = null)
        {
            // Labour cost 0.
            PutPw(argIlosc, argTyp, argCzyKomunikat, 0, out argDokNr, nadpisujacyEpilog, nadpisujacyProlog, wyliczonaZawartoscDokumentu);
        }

        /// <summary>
        /// Metoda wystawiająca dokument PW. 
        /// </summary>
        /// <param name="argIlosc">Ilość produktu</param>
        /// <param name="argTyp">Typ przychodu</param>
        /// <param name="argCzyKomunikat">Czy wyświetlać komunikaty</param>
        /// <param name="argCenaPracy">koszt pracy 1 szt. produktu</param>
        /// <param name="argDokNr">Numer wystawionego dokumentu</param>
        /// <param name="nadpisujacyEpilog">Nadpisywany epilog dokumentów</param>
        /// <param name="nadpisujacyProlog">Nadpisywany prolog dokumentów</param>
        /// <param name="wyliczonaZawartoscDokumentu">Obliczona wcześniej ręcznie zawartość dokumentu, jeżeli null - to zawartość ma zosatć wyliczona</param>
        public void PutPw(decimal argIlosc, TypPrzychodu argTyp, bool argCzyKomunikat, decimal argCenaPracy, out string argDokNr,
            EpilogDokumentu nadpisujacyEpilog, PrologPozycji nadpisujacyProlog, ZawDok[] wyliczonaZawartoscDokumentu = null, int? idMagazynuPw = null)
        {
            // RW cost 0.
            PutPw(argIlosc, argTyp, argCzyKomunikat, argCenaPracy, 0, out argDokNr, nadpisujacyEpilog, nadpisujacyProlog, wyliczonaZawartoscDokumentu, idMagazynuPw);
        }

        /// <summary>
        /// Metoda wystawiająca dokument PW. 
        /// </summary>
        /// <param name="argIlosc">Ilość produktu</param>
        /// <param name="argTyp">Typ przychodu</param>
        /// <param name="argCzyKomunikat">Czy wyświetlać komunikaty</param>
        /// <param name="argCenaPracy">Koszt pracy 1 szt. produktu</param>
        /// <param name="argKosztRw">Koszt pobranych surowców</param>
        /// <param name="argDokNr">Numer wystawionego dokumentu</param>
        /// <param name="nadpisujacyEpilog">Nadpisywany epilog dokumentów</param>
        /// <param name="nadpisujacyProlog">Nadpisywany prolog dokumentów</param>
        /// <param name="wyliczonaZawartoscDokumentu">Obliczona wcześniej ręcznie zawartość dokumentu, jeżeli null - to zawartość ma zosatć wyliczona</param>
        /// <param name="idMagazynuPw">id magazynu pw</param>
        public DokumentWynik PutPw(decimal argIlosc, TypPrzychodu argTyp, bool argCzyKomunikat, decimal argCenaPracy, decimal argKosztRw, out string argDokNr,
            EpilogDokumentu nadpisujacyEpilog = null, PrologPozycji nadpisujacyProlog = null, ZawDok[] wyliczonaZawartoscDokumentu = null, int? idMagazynuPw = null, string numerPartii = null)
        {
            // dokumentWynik collects the PW positions and number for the caller. The method
            // returns null instead when PW is disabled or misconfigured, or when the content
            // cannot be computed.
            DokumentWynik dokumentWynik = new DokumentWynik();

            logger.Trace(string.Format("PutPw argCenaPracy : {0}, argKosztRw : {1}", argCenaPracy, argKosztRw));

            argDokNr = "";
            KonfigAplikacji konfigApp = KonfigAplikacji.PobierzKonfig();

            logger.Trace("Start");
            // ustalenie czy wystawiac paragony
            if (argIlosc <= decimal.Zero)
                throw new Exception("Błędne parametry PW");

            // A non-positive quantity has already thrown. PW must be enabled and have a document
            // type of at least two characters; otherwise null is returned.
            bool czyWystawiacPW = Param.GetCzyWystawiac(TypDokumentu.PW);
            string symKategPW = "";
            bool czyParagon = false;
            string nrOdbiorcyDlaParagonu = "";
            if (czyWystawiacPW)
            {
                // For a production PW of a product whose Rodzaj is Sprzedażowy, the order's
                // KodOdbiorcy is passed to PutDok as the counterparty.
                if (argTyp == TypPrzychodu.Produkcja && Produkt != null && Produkt.Rodzaj == RodzajTowaru.Sprzedażowy)
                {
                    nrOdbiorcyDlaParagonu = Zlecenie.KodOdbiorcy;
                }
                symKategPW = Param.GetTypDokumentu(GetWydzial(), TypDokumentu.PW);
                if (symKategPW.Trim().Length < 2)
                    return null;
            }
            else
                return null;

            // When RP is enabled its type must be valid, or the method throws. typRw is later used
            // for the reservation documents.
            bool czyWystawiacRP = Param.GetCzyWystawiac(TypDokumentu.RP);
            string typRw = "";
            if (czyWystawiacRP)
            {
                typRw = Param.GetTypDokumentu(GetWydzial(), TypDokumentu.RP);
                if (typRw.Trim().Length < 2)
                    throw new InvalidOperationException("Błędny typ dokumentu RP");
            }
            if (argCzyKomunikat)
                MyMsgBox.Wait("Proszę czekać... Kontroluję ilość wydanych składników");
            logger.Trace("Start - Kontrola czy wydano odpowiednią ilość składników");

            // Unless CzyPomijacWystawianieRW is set, missing component issues are made up by PutRw
            // for argIlosc, and its value is added to argKosztRw. If components are still short
            // afterwards, the method throws.
            if (!CzyPomijacWystawianieRW)
            {
                if (!SprawdzKompletnoscWydanSurowcowDlaZlecenia(argIlosc))
                {
                    if (argCzyKomunikat)
                        MyMsgBox.Wait("Proszę czekać... Wydaję brakujące składniki");
                    argKosztRw += PutRw(argIlosc, argCzyKomunikat);
                    if (!SprawdzKompletnoscWydanSurowcowDlaZlecenia(argIlosc))
                    {
                        if (argCzyKomunikat)
                            MyMsgBox.Wait();
                        throw new Exception("Brak wystarczającej ilości wydanych składników tego produktu");
                    }
                }
            }
            logger.Trace("Koniec - Kontrola czy wydano odpowiednią ilość składników");

            if (argCzyKomunikat)
                MyMsgBox.Wait("Proszę czekać... Wystawiam dokument " + symKategPW);
            // Finished-product status decides the target warehouse and whether the parent-item
            // reservation is made.
            bool czyProduktGotowy = CzyJestNaWyrobGotowy;
            ZawDok[] zawartoscDokumentu;
            string opis = "";
            string dokZNr = "";
            int dokId = 0;



            logger.Trace("Start - WyliczZawartoscPW");
            WyliczonaZawartoscPW wyliczonaZawartoscPW = WyliczZawartoscPW(argIlosc, argTyp, czyProduktGotowy, this, idMagazynuPw);
            logger.Trace("Koniec - WyliczZawartoscPW");

            if (wyliczonaZawartoscPW.BylyBledy)
                return null;

            // Content supplied by the caller replaces the computed content. The warehouse,
            // category and description still come from WyliczZawartoscPW.
            if (wyliczonaZawartoscDokumentu == null)
                zawartoscDokumentu = wyliczonaZawartoscPW.ZawartoscDokumentu;
            else
                zawartoscDokumentu = wyliczonaZawartoscDokumentu;
            
            opis= wyliczonaZawartoscPW.Opis;
            string symKateg = wyliczonaZawartoscPW.Kategoria;
            int idMagazynu = wyliczonaZawartoscPW.IdMagazynu;

            decimal? tempWartosc;
            tempWartosc = null;
            // Every position goes to the chosen warehouse. A non-empty batch number overwrites
            // each position's NumerPartii.
            for (var i = 0; i < zawartoscDokumentu.Length; i++)
            {
                zawartoscDokumentu[i].IdMagazynu = idMagazynu;
                if (!string.IsNullOrEmpty(numerPartii))
                    zawartoscDokumentu[i].NumerPartii = numerPartii;
            }


            logger.Trace(string.Format("Wyliczona zawartosc PW : {0}", string.Join("||", zawartoscDokumentu)));

            if (czyWystawiacPW)
            {
                decimal wartoscFact;
                decimal wartosc;

                // The repricing below is skipped for a waste PW.
                if (argTyp != TypPrzychodu.Odpady)
                {
                    logger.Trace("Start przeliczanie ceny");
                    CenyDokumentowSerwis cenySerwis = new CenyDokumentowSerwis();

                    //przeliczanie kosztu RW na jednostkę jeżeli zlecenie jest agregujące pod agregację
                    argKosztRw = cenySerwis.PrzeliczKosztRWDlaDokumntuPW(argIlosc, argTyp, argKosztRw, zawartoscDokumentu, this);


                    // For production, unconfirmed waste PW documents with the same Sguid are
                    // subtracted from the RW cost, floored at zero. For example, an RW cost of 500
                    // and a waste PW worth 40 leave 460 for the product.
                    if (argTyp == TypPrzychodu.Produkcja)
                    {
                        var dokumentyZSguid = (from doc in Session.Query<XpoDokumenty>()
                                              where doc.SGuid == this.Sguid && !doc.Zatwierdzony
                                              && doc.Typ == TypDokumentu.PW && doc.TypPrzychodu == TypPrzychodu.Odpady
                                              select doc).ToList();

                        var kosztSkalkulowanyWczesniejDlaProduktuLubPolproduktu = dokumentyZSguid.Sum(d => d.Wartosc);

                        argKosztRw -= kosztSkalkulowanyWczesniejDlaProduktuLubPolproduktu;
                        argKosztRw = Math.Max(argKosztRw, decimal.Zero);
                    }

                    // Positions are priced by CenyDokumentowSerwis from the quantity, income type,
                    // labour cost and RW cost.
                    zawartoscDokumentu = PrzeliczCeneDlaPozycjiDokumentuPW(argIlosc, argTyp, argCenaPracy, argKosztRw, zawartoscDokumentu);
                    logger.Trace("Koniec przeliczanie ceny");
                    // With PrzenosKosztBrakowNaProdukty, a braki PW stores its priced value in
                    // tempWartosc and is repriced at zero cost; that value becomes a deferred cost
                    // once issued. A production PW adds the unrealized deferred costs to
                    // argCenaPracy before repricing, and those costs are realized after issue.
                    if (KonfigAplikacjiGlobalny.PobierzKonfig().PrzenosKosztBrakowNaProdukty)
                    {
                        if (argTyp == TypPrzychodu.Braki)
                        {
                            tempWartosc = zawartoscDokumentu.Sum(p => p.Cena * p.Ilosc);
                            argKosztRw = 0;
                            argCenaPracy = 0;
                        }

                        else if (argTyp == TypPrzychodu.Produkcja)
                        {
                            var odlozoneKoszty = OdlozoneKoszty.Where(ok => ok.Zrealizowany == false).Sum(ok => ok.WartoscKosztu);
                            argCenaPracy += odlozoneKoszty;
                        }
                        logger.Trace("Start ponowne przeliczanie ceny");
                        zawartoscDokumentu = PrzeliczCeneDlaPozycjiDokumentuPW(argIlosc, argTyp, argCenaPracy, argKosztRw, zawartoscDokumentu);
                        logger.Trace("Koniec ponowne przeliczanie ceny");
                    }
                    logger.Trace(string.Format("Przeliczona zawartosc PW : {0}", string.Join("||", zawartoscDokumentu)));
                }
                #region wystawienie dokumentu PW

                // These initial values are overwritten by Db.Mag.PutDok when a document is issued.
                wartoscFact = 0.01m;
                wartosc = 0;

                // An empty content issues nothing and returns a result without a number.
                if (zawartoscDokumentu.Length > 0)
                {
                    try
                    {
                        EpilogDokumentu epilogDokumentu = null;
                        // An epilog or prolog supplied by the caller replaces the default from
                        // DokumentySerwis.
                        if (nadpisujacyEpilog != null)
                            epilogDokumentu = nadpisujacyEpilog;
                        else
                            epilogDokumentu = DokumentySerwis.ZwrocEpilogDokumentu();

                        epilogDokumentu.Zlecenie = Zlecenie;
                        epilogDokumentu.ZlecenieProd = this;
                        epilogDokumentu.Przychod = argTyp;
                        epilogDokumentu.ZawartoscDokumentu = zawartoscDokumentu.Select(zw => new ZawDokumentu(zw)).ToList();
                        epilogDokumentu.TypDokumentu = TypDokumentu.PW;

                        PrologPozycji prologPozycji=null;
                        if (nadpisujacyProlog != null)
                            prologPozycji = nadpisujacyProlog;
                        else
                            prologPozycji = DokumentySerwis.ZwrocPrologPozycji();

                        // The prolog receives the quantity, costs and document type, and may
                        // rewrite the positions. Its returned array is used from here on.
                        prologPozycji.InicjalizujProlog(this, argIlosc, ref zawartoscDokumentu, czyParagon ? TypDokumentu.Paragon : TypDokumentu.PW, ZrodloDokumentu.Produkcja1, argTyp, argCenaPracy, argKosztRw);
                        prologPozycji.TypPrzychodu = argTyp;
                        logger.Trace("Start prolog");
                        zawartoscDokumentu = prologPozycji.WykonajProlog();
                        logger.Trace("Koniec prolog");

                        if(Wydzial != null && Wydzial.CzyMagazynAlrizo)//automatyczna aktualizacja stanów dla magazynu Alrizo
                            Alrizo.Baza.Tabele.Raporty.MagazynAlrizoSerwis.ObsluzMagazynAlrizoPrzyPW(argIlosc, this);

                        

                        // The document is issued only if at least one position has a positive
                        // quantity.
                        bool czyPozycjeZawieraja = false;

                        foreach (ZawDok zaw in zawartoscDokumentu)
                        {
                            if (zaw.Ilosc > decimal.Zero)
                            {
                                czyPozycjeZawieraja = true;
                                break;
                            }
                        }

                        if (czyPozycjeZawieraja)
                        {
                            if (dokumentWynik != null)
                            {
                                // The result gets copies of the final positions before PutDok is
                                // called.
                                dokumentWynik.Pozycje = zawartoscDokumentu.Select(p => new ZawDokumentu(p)).ToList();
                            }

                            string opis2 = "";

                            List<int> dokSzablony = new List<int>();
                            int dokSzablonId = 0;
                            dokSzablony.Add(dokSzablonId);
                            // A single template id 0 is passed. The document id, number and values
                            // come back through the out parameters.
                            Db.Mag.PutDok(symKategPW, symKateg, dokSzablony, idMagazynu, ref zawartoscDokumentu, opis, out dokId, out dokZNr,
                                           out wartoscFact, out wartosc, nrOdbiorcyDlaParagonu, 0, false, epilogDokumentu, false, false);
                            
                            // A positive id means Db.Mag created the document. Only then is the
                            // local record added, with the current Sguid, and refreshed.
                            if (dokId > 0)
                            {
                                var xPW = new XpoDokumenty(Session);
                                xPW.Typ = (czyParagon) ? TypDokumentu.Paragon : TypDokumentu.PW;
                                xPW.Zrodlo = ZrodloDokumentu.Produkcja1;
                                xPW.TypPrzychodu = argTyp;
                                xPW.Numer = dokZNr;
                                xPW.DokId = dokId;
                                xPW.Wartosc = wartosc;
                                xPW.Ilosc = argIlosc;
                                xPW.SGuid = Sguid;
                                Dokumenty.Add(xPW);

                                DokumentySerwis.AktualizujDokument(xPW);

                                argDokNr = dokZNr;
                                // A braki PW with a stored value creates the deferred cost tied to
                                // the new document; a production PW marks the pending deferred
                                // costs as realized against it.
                                if (argTyp == TypPrzychodu.Braki && tempWartosc.HasValue)
                                {
                                    KosztySerwis.UtworzOdlozonyKoszt(tempWartosc.Value, this, "Odlozony koszt za braki", xPW);
                                }
                                else if(argTyp == TypPrzychodu.Produkcja)
                                {
                                    KosztySerwis.ZrealizujOdlozoneKoszty(xPW, this);
                                }


                                // With RP enabled, the produced quantity first fills reservations
                                // that other items hold on this one. What remains, capped at
                                // IloscWymagana, is reserved for the parent item when this is not
                                // a finished product and Skladnik is set.
                                if (czyWystawiacRP)
                                {
                                    if (argTyp == TypPrzychodu.Produkcja)
                                    {
                                        decimal argIle = argIlosc;

                                        argIle = UtworzDokumentyRezerwacjiNaPodstawieWewnetrznychRezerwacjiMozartaZInnychZlecen(zawartoscDokumentu, argIle, idMagazynu, typRw, epilogDokumentu);
                                        if (!czyProduktGotowy)
                                        {
                                            if (Math.Min(argIle, IloscWymagana) > decimal.Zero && Skladnik!=null)
                                            {
                                                ZarezerwujWolnaIloscNaPotrzebyZleceniaNadrzednego(zawartoscDokumentu, argIle, idMagazynu, typRw, epilogDokumentu);
                                            }
                                        }
                                    } // if przychod
                                } // czy wystawiac RP
                            } // if dokID>0
                        }
                    }
                    catch (Exception exc)
                    {
                        // Errors are logged, shown with the full exception text, and rethrown as
                        // InvalidOperationException.
                        logger.Error(exc.ToString());
                        MyMsgBox.Wait();
                        MyMsgBox.Mess("Błąd zapisu dokumentu PW :" + exc.ToString());
                        throw new InvalidOperationException(exc.ToString());
                    }

                    if (argCzyKomunikat)
                    {
                        MyMsgBox.Wait();
                        MyMsgBox.Mess("Wystawiełem dokument PW : " + dokZNr); 
                    }

                } // if (zawartoscDokumentu.Length > 0)
                #endregion
            }
            if (argCzyKomunikat)
                MyMsgBox.Wait();

            // The document number is reported only when a document was issued.
            if (dokumentWynik != null && !string.IsNullOrEmpty(dokZNr))
            {
                dokumentWynik.NumerDokumentu = dokZNr;
            }
            return dokumentWynik;

        }

        [NonPersistent]
        public bool CzyJestNaWyrobGotowy
        {
            get
            {
                // True when the product is flagged ProduktGotowy and CzyGlownyProdukt holds.
                // Produkt must be set before this is read.
                return Produkt.ProduktGotowy && CzyGlownyProdukt();
            }
        }

        /// <summary>
        /// Wyliczanie obiektu zawartości dokumentu przyjęcia na magazyn
        /// </summary>
        /// <param name="argIlosc"></param>
        /// <param name="argTyp"></param>
        /// <param name="wyrob"></param>
        /// <returns></returns>
        public static WyliczonaZawartoscPW WyliczZawartoscPW(decimal argIlosc, TypPrzychodu argTyp, bool wyrob, XpoZleceniaProdukcyjne zlecenieProdukcyjne, int? idMagazynuPw=null)
        {
            // Static, so the computation depends only on the item passed in and on configuration.
            WyliczonaZawartoscPW wyliczonaZawartoscPW = new WyliczonaZawartoscPW();
            ZawDok[] zawartoscDokumentu = null;
            string opis = "";
            if (zlecenieProdukcyjne.Produkt != null)
                opis = zlecenieProdukcyjne.Produkt.Kod + " / " + zlecenieProdukcyjne.Produkt.Nazwa;
            switch (argTyp)
            {
                // Production gives one position for the item's product. It goes to the
                // MaterialyProdukcja warehouse and category for a finished product, and to
                // Podstawowy otherwise.
                case TypPrzychodu.Produkcja:
                    zawartoscDokumentu = new ZawDok[1];
                    if (wyrob)
                    {
                        wyliczonaZawartoscPW.IdMagazynu = zlecenieProdukcyjne.GetPwMagId(RodzajMagazynu.MaterialyProdukcja);
                        wyliczonaZawartoscPW.Kategoria = Param.GetKateg(TypDokumentu.PW, RodzajMagazynu.MaterialyProdukcja);
                        wyliczonaZawartoscPW.Opis = "PW produktu do zlecenia : " + zlecenieProdukcyjne.PelnyNumer.Trim() + ":" + opis;
                    }
                    else
                    {
                        wyliczonaZawartoscPW.IdMagazynu = zlecenieProdukcyjne.GetPwMagId(RodzajMagazynu.Podstawowy);
                        wyliczonaZawartoscPW.Kategoria = Param.GetKateg(TypDokumentu.PW, RodzajMagazynu.Podstawowy);

                        wyliczonaZawartoscPW.Opis = "PW półproduktu do zlecenia : " + zlecenieProdukcyjne.PelnyNumer.Trim() + ":" + opis;
                    }
                    //dostęp do pototowego towarZlecenia w celu uzyskania numeru magazynu PW
                    var zlecTow = ZleceniaSerwis.WyszukujTowarZlecenia(zlecenieProdukcyjne.Produkt, zlecenieProdukcyjne.Zlecenie);
                    // A PW warehouse on the order's article record overrides the warehouse chosen
                    // above.
                    if (zlecTow != null)
                    {
                        if (zlecTow.IdMagazynuPw != null)
                            wyliczonaZawartoscPW.IdMagazynu = (int)zlecTow.IdMagazynuPw;
                    } 
                    // The main item uses the order's ProduktGlowny. A component item uses its
                    // Skladnik's Towar, so Skladnik must be set.
                    if (zlecenieProdukcyjne.ZlecenieGlowne)
                    {
                        zawartoscDokumentu[0].TowId = zlecenieProdukcyjne.Zlecenie.ProduktGlowny.TowId;
                        zawartoscDokumentu[0].Jm = zlecenieProdukcyjne.Zlecenie.ProduktGlowny.Jednostka;
                    }
                    else
                    {
                        XpoZleceniaSkladniki sklad = zlecenieProdukcyjne.Skladnik;
                        zawartoscDokumentu[0].TowId = sklad.Towar.TowId;
                        zawartoscDokumentu[0].Jm = sklad.Towar.Jednostka;
                    }


                    zawartoscDokumentu[0].Ilosc = argIlosc;
                    break;
                case TypPrzychodu.Braki:
                    zawartoscDokumentu = new ZawDok[1];
                    // Braki gives one position in the Brakow warehouse, with the product's code
                    // and name copied when there is a product.
                    wyliczonaZawartoscPW.IdMagazynu = Param.GetMagId(RodzajMagazynu.Brakow);
                    wyliczonaZawartoscPW.Kategoria = Param.GetKateg(TypDokumentu.PW, RodzajMagazynu.Brakow);
                    wyliczonaZawartoscPW.Opis = "PW braków do zlecenia : " + zlecenieProdukcyjne.PelnyNumer.Trim() + ":" + opis;

                    if (zlecenieProdukcyjne.ZlecenieGlowne)
                    {
                        zawartoscDokumentu[0].TowId = zlecenieProdukcyjne.Zlecenie.ProduktGlowny.TowId;
                        zawartoscDokumentu[0].Jm = zlecenieProdukcyjne.Zlecenie.ProduktGlowny.Jednostka;
                    }
                    else
                    {
                        XpoZleceniaSkladniki sklad = zlecenieProdukcyjne.Skladnik;
                        zawartoscDokumentu[0].TowId = sklad.Towar.TowId;
                        zawartoscDokumentu[0].Jm = sklad.Towar.Jednostka;
                    }
                    if (zlecenieProdukcyjne.Produkt != null)
                    {
                        zawartoscDokumentu[0].Kod = zlecenieProdukcyjne.Produkt.Kod;
                        zawartoscDokumentu[0].Nazwa = zlecenieProdukcyjne.Produkt.Nazwa;
                    }
                    zawartoscDokumentu[0].Ilosc = argIlosc;
                    break;
                case TypPrzychodu.Odpady:
                    // Odpady gives one position per waste component, in Kolejnosc order.
                    wyliczonaZawartoscPW.IdMagazynu = Param.GetMagId(RodzajMagazynu.Odpadow);
                    wyliczonaZawartoscPW.Kategoria = Param.GetKateg(TypDokumentu.PW, RodzajMagazynu.Odpadow);
                    wyliczonaZawartoscPW.Opis = "PW odpadów ze zlecenia : " + zlecenieProdukcyjne.PelnyNumer.Trim() + ":" + opis;

                    XPCollection odpady;
                    // Main item: the order's top-level components that have an Odpad. Component
                    // item: the direct children of Skladnik that have one.
                    if (zlecenieProdukcyjne.ZlecenieGlowne)
                    {
                        odpady =
                            new XPCollection(zlecenieProdukcyjne.Session, typeof(XpoZleceniaSkladniki),
                            new GroupOperator(
                            new BinaryOperator("zlecenie", zlecenieProdukcyjne.Zlecenie),
                            new NullOperator("SkladnikNadrzedny"),
                            new NotOperator(new NullOperator("Odpad"))
                            ),
                            new SortProperty("Kolejnosc", DevExpress.Xpo.DB.SortingDirection.Ascending));
                    }
                    else
                    {
                        odpady =
                            new XPCollection(zlecenieProdukcyjne.Session, typeof(XpoZleceniaSkladniki),
                            new GroupOperator(
                            new BinaryOperator("SkladnikNadrzedny", zlecenieProdukcyjne.Skladnik),
                            new NotOperator(new NullOperator("Odpad"))
                            ),
                            new SortProperty("Kolejnosc", DevExpress.Xpo.DB.SortingDirection.Ascending));
                    }

                    zawartoscDokumentu = new ZawDok[odpady.Count];
                    for (int i = 0; i != odpady.Count; i++)
                    {
                        XpoZleceniaSkladniki sklad = (XpoZleceniaSkladniki)odpady[i];
                        // ZaladujDaneZMagazynu is called on the waste article before its TowId,
                        // unit, price and names are read.
                        sklad.Odpad.ZaladujDaneZMagazynu();
                        zawartoscDokumentu[i].TowId = sklad.Odpad.TowId;
                        // Waste quantity = OdpadIlosc × argIlosc, rounded up to the waste
                        // article's precision. For example, 0.25 × 10 = 2.5 becomes 3 at precision
                        // 0. The price is the article's last purchase price.
                        zawartoscDokumentu[i].Ilosc =
                            ObliczeniaMatematyczne.ZaokraglWGore(sklad.OdpadIlosc * argIlosc,
                                                                                        sklad.Odpad.GetPrecyzja(null));
                        zawartoscDokumentu[i].Jm = sklad.Odpad.Jednostka;
                        zawartoscDokumentu[i].Cena = sklad.Odpad.OstatniaCenaZakupu;
                        zawartoscDokumentu[i].Nazwa = sklad.Odpad.Nazwa;
                        zawartoscDokumentu[i].Kod = sklad.Odpad.Kod;
                    }
                    break;
                // Any other income type sets BylyBledy and leaves the content null; PutPw then
                // returns null.
                default:
                    wyliczonaZawartoscPW.BylyBledy = true;
                    break;
            } // switch
            // A given idMagazynuPw replaces every warehouse chosen above, including the
            // article-record override.
            wyliczonaZawartoscPW.ZawartoscDokumentu = zawartoscDokumentu;
            //jeżeli jest niepusty to nadpisujemy wartość
            if (idMagazynuPw.HasValue)
                wyliczonaZawartoscPW.IdMagazynu = idMagazynuPw.Value;

            return wyliczonaZawartoscPW;

        }

        public ZawDok[] PrzeliczCeneDlaPozycjiDokumentuPW(decimal argIlosc, TypPrzychodu argTyp, decimal argCenaPracy, decimal argKosztRw, ZawDok[] zawDok)
        {
            // Pricing is delegated to CenyDokumentowSerwis, with this item as context.
            CenyDokumentowSerwis cenyServis = new CenyDokumentowSerwis();
            return cenyServis.PrzeliczCeneDlaPozycjiDokumentuPW(argIlosc, argTyp, argCenaPracy, argKosztRw, zawDok, this);
        }

        private void ZarezerwujWolnaIloscNaPotrzebyZleceniaNadrzednego(ZawDok[] zawDok, decimal ilosc, int magId, string dokRp, EpilogDokumentu epilog)
        {
            decimal koszt;
            // The reservation goes to the item that owns this one's Skladnik, found by
            // GetParentZlecProd. It is skipped when that item's department uses cooperation,
            // variable warehouses or CzyMagazynAlrizo.
            XpoZleceniaProdukcyjne zlec = Skladnik.GetParentZlecProd();
            var wydzZlec = zlec?.GetWydzial();
            if (zlec != null && (wydzZlec == null || (!wydzZlec.CzyKooperacja && !wydzZlec.CzyZmienneMagazyny && !wydzZlec.CzyMagazynAlrizo)))
            {
                // Builds a single position copied from the first PW position, in warehouse magId.
                var halfZaw = new ZawDok[1];
                halfZaw[0].Kod = zawDok[0].Kod;
                halfZaw[0].Nazwa = zawDok[0].Nazwa;
                halfZaw[0].TowId = zawDok[0].TowId;
                halfZaw[0].Typ = zawDok[0].Typ;
                halfZaw[0].Jm = zawDok[0].Jm;
                halfZaw[0].Cena = zawDok[0].Cena;
                halfZaw[0].IdMagazynu = magId;

                // Reserves min(ilosc, IloscWymagana); for example 30 produced with 20 required
                // reserves 20.
                halfZaw[0].Ilosc = Math.Min(ilosc, IloscWymagana);

                XpoDokumenty dokRez = null;
                string dokRezNr = "";
                int dokRezId = 0;
                // The parent's P reservation document for magId is fetched or created. SetZam adds
                // the quantity to existing lines (DodajIloscDlaIstniejacych) and returns the
                // number and id by ref.
                dokRez = zlec.GetDokRez("P", true, magId);
                if (dokRez != null)
                {
                    dokRezNr = dokRez.Numer;
                    dokRezId = dokRez.DokId;
                }

                DokumentySerwis.SetZam(dokRp, ref dokRezId, ref dokRezNr, "REZERWACJA", magId, ref halfZaw, "Rezerwacja póproduktów do zlecenia " + PelnyNumer, out koszt,
                  false, true, epilog, true, SposobAktualizacjiZamowienia.DodajIloscDlaIstniejacych);
                // The parent records the number and id, is saved, and has its unconfirmed
                // documents confirmed.
                zlec.SetDokRez("P", dokRezNr, dokRezId, magId);
                zlec.Save();
                zlec.SaveLastDocs();
            }
        }

        /// <summary>
        /// Jeżeli dla tego zlecenia sa zdefiniowane nierozliczone rezerwacje z innych zleceń to te wyprodukowane ilości 
        /// "przenosimy" na rezerwację dla zlecenia docelowego
        /// </summary>
        /// <param name="zawDok"></param>
        /// <param name="ilosc"></param>
        /// <param name="magId"></param>
        /// <param name="dokRp"></param>
        /// <param name="epilog"></param>
        /// <returns></returns>
        private decimal UtworzDokumentyRezerwacjiNaPodstawieWewnetrznychRezerwacjiMozartaZInnychZlecen(ZawDok[] zawDok, decimal ilosc, int magId, string dokRp, EpilogDokumentu epilog)
        {
            // Runs only when this item has reservations and the PW has positions. The first PW
            // position is the template for each transfer.
            if (this.Rezerwacje != null && this.Rezerwacje.Count > 0 && zawDok != null && zawDok.Length > 0)
            {
                var halfZaw = new ZawDok[1];
                halfZaw[0].Kod = zawDok[0].Kod;
                halfZaw[0].Nazwa = zawDok[0].Nazwa;
                halfZaw[0].TowId = zawDok[0].TowId;
                halfZaw[0].Typ = zawDok[0].Typ;
                halfZaw[0].Jm = zawDok[0].Jm;
                halfZaw[0].Cena = zawDok[0].Cena;

                List<XpoZlecRez> jakieZostanieUsuniete = new List<XpoZlecRez>();
                // Reservations are served in collection order while produced quantity remains.
                // Each takes its whole IloscRez or what is left. For example, 30 produced against
                // reservations of 20 and 15 gives the first 20 and the second 10 (5 stay
                // reserved), and 0 is returned.
                foreach (XpoZlecRez rez in this.Rezerwacje)
                {
                    if (ilosc <= 0m)
                        break;
                    if (halfZaw == null || halfZaw.Length == 0)
                        break;
                    // Reservations with no positive IloscRez are skipped.
                    if (rez.IloscRez <= 0m)
                        continue;
                    if (ilosc >= rez.IloscRez)
                    {
                        halfZaw[0].Ilosc = rez.IloscRez;
                        ilosc -= rez.IloscRez;
                    }
                    else
                    {
                        halfZaw[0].Ilosc = ilosc;
                        ilosc = 0m;
                    }

                    // A reservation made by another item's component adds the amount to that
                    // item's parent P reservation document through SetZam. The parent records,
                    // saves and confirms it when an id came back.
                    if (rez.SkladZlecProd != null)
                    {
                        XpoZleceniaProdukcyjne zlec = rez.SkladZlecProd.GetParentZlecProd();
                        if (zlec != null)
                        {
                            XpoDokumenty dokRez = null;
                            string dokRezNr = string.Empty;
                            int dokRezId = 0;
                            dokRez = zlec.GetDokRez("P", true, magId);
                            if (dokRez != null)
                            {
                                dokRezNr = dokRez.Numer;
                                dokRezId = dokRez.DokId;
                            }

                            decimal koszt;
                            DokumentySerwis.SetZam(dokRp, ref dokRezId, ref dokRezNr, "REZERWACJA", magId, ref halfZaw,
                                "Rezerwacja półproduktów do zlecenia " + zlec.PelnyNumer, out koszt,
                                false, true, epilog, true, SposobAktualizacjiZamowienia.DodajIloscDlaIstniejacych);
                            if (dokRezId > 0)
                            {
                                zlec.SetDokRez("P", dokRezNr, dokRezId, magId);
                                zlec.Save();
                                zlec.SaveLastDocs();
                            }
                        }// if (zlec != null)
                        // The transferred amount moves from IloscRez to IloscProd on the
                        // reservation, which is then saved.
                        if (halfZaw.Length > 0)
                        {
                            rez.IloscRez -= halfZaw[0].Ilosc;
                            rez.IloscProd += halfZaw[0].Ilosc;
                            rez.Save();
                        }
                    }
                    else
                    {
                        // A reservation without SkladZlecProd still takes its share of the
                        // quantity, but it is deleted after the loop instead of being transferred.
                        jakieZostanieUsuniete.Add(rez);
                    }
                }

                // Deletion waits until the loop ends, so Rezerwacje does not change while it is
                // enumerated.
                foreach (XpoZlecRez rez in jakieZostanieUsuniete)
                {
                    rez.Delete();
                }
            }
            // Returns the quantity the reservations did not use, for the parent-item reservation
            // step.
            return ilosc;
        }
        #endregion Wystawienie PW - logika

        /// <summary>
        /// Issues PW documents that take the entries of argSklad into stock, one per warehouse, and
        /// returns their summed value. argDokNr ends holding the number of the last document.
        /// Returns zero when PW is disabled or its type is shorter than two characters.
        /// </summary>
        public decimal PutPw(Alrizo.Types.ZawDok[] argSklad, decimal argIlosc, bool argCzyKomunikat, decimal argCenaPracy, decimal argKosztRw, out string argDokNr)
        {
            argDokNr = "";
            KonfigAplikacji konfigApp = KonfigAplikacji.PobierzKonfig();

            // ustalenie czy wystawiac paragony
            if (argIlosc <= decimal.Zero)
                throw new Exception("Błędne parametry PW");

            bool czyWystawiacPW = Param.GetCzyWystawiac(Alrizo.Types.TypDokumentu.PW);
            string symKateg = "";

            if (czyWystawiacPW)
            {
                symKateg = Param.GetTypDokumentu(GetWydzial(), Alrizo.Types.TypDokumentu.PW);
                if (symKateg.Trim().Length < 2)
                    return decimal.Zero;
            }
            else
                return decimal.Zero;

            string opis = "";
            if (Produkt != null)
                opis = Produkt.Kod + " / " + Produkt.Nazwa;


            // The wait message is shown regardless of argCzyKomunikat.
            MyMsgBox.Wait("Proszę czekać... Wystawiam dokument " + symKateg);


            string opis2 = "PW składników 'ujemnych' do zlecenia : " + PelnyNumer.Trim() + ":" + opis;
            string symKateg2 = Param.GetKateg(Alrizo.Types.TypDokumentu.PW, Alrizo.Types.RodzajMagazynu.Technologiczny);
            string dokOtrzNr = "";
            int dokOtrzId = 0;
            int idMagazynu = GetPwMagId(Alrizo.Types.RodzajMagazynu.Technologiczny);

            decimal wartoscFakt = new decimal(0, 0, 0, false, 2);
            decimal wartoscRazem = decimal.Zero;
            decimal wartoscSuma = decimal.Zero;

            if (czyWystawiacPW)
            {
                for (int i = 0; i < argSklad.Length; i++) // cena jako aktualna w magazynie
                {
                    int towId = argSklad[i].TowId;
                    // A price that Db.Mag cannot return or that does not parse is ignored, and the
                    // entry keeps its previous price. Prices are written into the caller's array.
                    try
                    {
                        argSklad[i].Cena = decimal.Parse(Db.Mag.GetTow(towId, null, PoleTowaruEnum.OstatniaCenaZakupu));
                    }
                    catch { }
                }

                if (argSklad.Length > 0)
                {
                    // Entries are grouped by IdMagazynu, and each group becomes one document.
                    var skladnikiWgMagazynu = new Dictionary<int, List<Alrizo.Types.ZawDok>>();

                    // rozdzielenie składników na różne listy wg magazynów 
                    foreach (var skl in argSklad)
                    {
                        if (skladnikiWgMagazynu.ContainsKey(skl.IdMagazynu))
                            skladnikiWgMagazynu[skl.IdMagazynu].Add(skl);
                        else
                            skladnikiWgMagazynu.Add(skl.IdMagazynu, new List<ZawDok>() { skl });
                    }

                    foreach (var sklad in skladnikiWgMagazynu)
                    {
                        Alrizo.Types.ZawDok[] fbSkladniki = sklad.Value.ToArray();
                        idMagazynu = sklad.Key;

                        try
                        {
                            // Each document gets its own epilog and prolog, with income type
                            // PwSkladnikow.
                            EpilogDokumentu epilogDokumentu = DokumentySerwis.ZwrocEpilogDokumentu();
                            epilogDokumentu.Zlecenie = Zlecenie;
                            epilogDokumentu.ZlecenieProd = this;
                            epilogDokumentu.Przychod = TypPrzychodu.PwSkladnikow;
                            epilogDokumentu.TypDokumentu = TypDokumentu.PW;
                            epilogDokumentu.ZawartoscDokumentu = fbSkladniki.Select(zw => new ZawDokumentu(zw)).ToList();


                            PrologPozycji prologPozycji = DokumentySerwis.ZwrocPrologPozycji();
                            prologPozycji.InicjalizujProlog(this, argIlosc, ref fbSkladniki, TypDokumentu.PW, ZrodloDokumentu.Produkcja1, TypPrzychodu.PwSkladnikow, argCenaPracy, argKosztRw);
                            fbSkladniki = prologPozycji.WykonajProlog();

                            List<int> dokSzablony = new List<int>();
                            int dokSzablonId = 0;
                            dokSzablony.Add(dokSzablonId);
                            // The Technologiczny PW category and a single template id 0 are
                            // passed. The value returned for the document is added to the total.
                            Db.Mag.PutDok(symKateg, symKateg2, dokSzablony, idMagazynu, ref fbSkladniki, opis2,
                                out dokOtrzId, out dokOtrzNr, out wartoscFakt, out wartoscRazem, "", 0, false, epilogDokumentu, false, false);
                            wartoscSuma += wartoscRazem;


                            // A local PW record with the current Sguid is added to Dokumenty and
                            // refreshed.
                            XpoDokumenty pw = new XpoDokumenty(Session);
                            pw.Typ = TypDokumentu.PW;
                            pw.Zrodlo = ZrodloDokumentu.Produkcja1;
                            pw.TypPrzychodu = TypPrzychodu.PwSkladnikow;
                            pw.IdMagazynu = idMagazynu;
                            pw.Numer = dokOtrzNr;
                            pw.DokId = dokOtrzId;
                            pw.Wartosc = wartoscRazem;
                            pw.Ilosc = argIlosc;
                            pw.SGuid = Sguid;
                            this.Dokumenty.Add(pw);
                            DokumentySerwis.AktualizujDokument(pw);

                            argDokNr = dokOtrzNr;
                        }
                        catch (Exception exc)
                        {
                            // Errors are logged, shown and rethrown as InvalidOperationException;
                            // documents from earlier groups remain.
                            logger.Error(exc.ToString());
                            MyMsgBox.Wait();
                            MyMsgBox.Mess("Błąd zapisu dokumentu PW :" + exc.ToString());
                            throw new InvalidOperationException(exc.ToString());
                        }

                        if (argCzyKomunikat)
                        {
                            MyMsgBox.Wait();
                            MyMsgBox.Mess("Wystawiełem dokument PW : " + dokOtrzNr);
                        }
                    }
                }
            } // if czyWystawiacPW

            // Closes the wait message when the method ends without an exception.
            MyMsgBox.Wait();

            return wartoscSuma;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns>
        /// zwraca true jeżeli na zleceniu (i zleceniach podrzędnych z automatu wystawiana jest RW
        /// </returns> 
        public bool CzyWystawiamyRWPrzyRaportowaniu()
        {
            // True only when the resolved department reports CzyTypuRw.
            bool ret = false;

            var wydzial = GetWydzial();

            if (wydzial != null)
                if (wydzial.CzyTypuRw())
                    ret = true;

            return ret;
        }

        public XpoWydzialy GetWydzial()
        {
            // An explicitly set Wydzial takes precedence.
            if (this.Wydzial != null) return this.Wydzial;

            XpoWydzialy wydz = null;
            if (this.Wydzial != null) wydz = this.Wydzial;

            // Main item: the department of the order's main product. An exception on the way, such
            // as a missing order or product, gives null.
            if (ZlecenieGlowne)
            {
                if (wydz == null)
                {
                    try
                    {
                        wydz = Zlecenie.ProduktGlowny.Wydzial;
                    }
                    catch
                    {
                        wydz = null;
                    }
                }
            }
            else
            {
                // Component item: the component's override, replaced by the component article's
                // own department when that one is set.
                if (Skladnik != null)
                {

                    if (Skladnik.NadpisujacyWydzial != null)
                        wydz = Skladnik.NadpisujacyWydzial;

                    if (Skladnik.Towar != null && Skladnik.Towar.Wydzial != null)
                        wydz = Skladnik.Towar.Wydzial;
                }
            }
            return wydz;
        }

        public int GetNrWydz()
        {

            var wydz = GetWydzial();
            // Department number, or 0 when there is no department.
            return wydz?.Numer ?? 0;
        }

        /// <summary>
        /// Produkt w ramach zlecenia roboczego.
        /// Dla głównego produktu zlecenia jest to produkt w ramach Zlecenia.
        /// Dla obiektu wchodzącego w skład Skladników Zlecenia jest to przypisany składnik zlecenia.
        /// </summary>
        public XpoTowary Produkt
        {
            get
            {
                // No product for an item without an order, or for Kl and shipment items. Otherwise
                // the order's main product for the main item, and the component's article for the
                // rest.
                if (Zlecenie == null || ZlecenieKl || ZlecenieWysylki)
                    return null;

                if (ZlecenieGlowne)
                    return Zlecenie?.ProduktGlowny;

                return Skladnik?.Towar;
            }
        }

        public ZawDok[] GetPozDokSklad()
        {
            ZawDok[] ret = new ZawDok[0];

            // Collects positions of all documents from source Produkcja, merged by TowId and unit.
            ArrayList str = new ArrayList();
            var coll = this.Dokumenty;
            // Documents are copied into a list, because unreadable ones are removed from Dokumenty
            // during the loop.
            List<XpoDokumenty> docsL = new List<XpoDokumenty>();
            foreach (XpoDokumenty dk in coll) docsL.Add(dk);
            foreach (XpoDokumenty doc in docsL)
            {
                if (doc.Zrodlo == ZrodloDokumentu.Produkcja)
                {
                    ZawDok[] skl;
                    // A document whose contents Db.Mag cannot return is deleted locally and
                    // skipped.
                    if (!Db.Mag.GetDokZaw(doc.DokId, doc.Numer, out skl))
                    {
                        doc.Delete();
                        doc.Save();
                        Dokumenty.Remove(doc);
                        continue;
                    }
                    for (int i = 0; i < skl.Length; i++)
                    {
                        bool czyByl = false;
                        for (int j = 0; j < str.Count; j++)
                        {
                            ZawDok pm = (ZawDok)str[j];
                            if (pm.TowId == skl[i].TowId &&
                                pm.Jm == skl[i].Jm)
                            {
                                czyByl = true;
                                decimal sumaIlosci = pm.Ilosc + skl[i].Ilosc;
                                // The merged price is the quantity-weighted average rounded to 4
                                // places; for example 2 at 10 and 3 at 15 give 13. When the
                                // quantities cancel to zero, the previous price stays.
                                if (sumaIlosci != decimal.Zero)
                                    pm.Cena = ObliczeniaMatematyczne.Zaokragl((pm.Cena * pm.Ilosc + skl[i].Cena * skl[i].Ilosc) / sumaIlosci, 4);
                                pm.Ilosc = sumaIlosci;
                                // The updated entry is written back into str[j], so the change
                                // holds even for a value type.
                                str[j] = pm;
                                break;
                            }
                        }
                        if (!czyByl)
                        {
                            ZawDok pm;
                            pm = new ZawDok();
                            pm.TowId = skl[i].TowId;
                            pm.Kod = skl[i].Kod;
                            pm.Nazwa = skl[i].Nazwa;
                            pm.Jm = skl[i].Jm;
                            pm.Cena = skl[i].Cena;
                            pm.Ilosc = skl[i].Ilosc;
                            str.Add(pm);
                        }
                    }
                }
            }

            ret = new ZawDok[str.Count];
            for (int i = 0; i < str.Count; i++)
                ret[i] = (ZawDok)str[i];

            return ret;
        }

        public void PrintEtyk(decimal argIlosc)
        {
            // Printing needs a department with a label name and the user's consent.
            XpoWydzialy wyd = GetWydzial();
            if (wyd == null) return;

            if (wyd.Etykieta == null || wyd.Etykieta == "") return;
            if (!MyMsgBox.TakNie("Czy wydrukować etykietę ?")) return;

            // Template path: Etykiety\<Etykieta>.ETK under the application base directory. If the
            // file is missing, a message names the label and printing stops.
            string file = AppDomain.CurrentDomain.BaseDirectory + "Etykiety\\" + wyd.Etykieta.TrimEnd() + ".ETK";

            if (!File.Exists(file))
            {
                MyMsgBox.Mess("Brak zdefiniowanego dla tego punktu monitorowania pliku etykiet :" + wyd.Etykieta);
                return;
            }

            try
            {
                StreamReader sr = new StreamReader(file);
                string strFile = sr.ReadToEnd();
                sr.Close();

                string kod;
                // @KOD is the quantity formatted with up to two decimals and left-padded with
                // zeros to 12 characters, followed by the first 19 characters of the product name.
                // For example, 12.5 gives 0000000012.5 before the name. Produkt must be set.
                kod = argIlosc.ToString("#########.##").PadLeft(12, '0') + Produkt.Nazwa.TrimEnd().PadRight(21).Remove(19);
                // Fills @NR with the full number, @LAM with the product code, @MBB and @MBN with
                // the quantity, @ODB with the order's KodOdbiorcy, and @KOD as built above.
                strFile = strFile.Replace("@NR", PelnyNumer).Replace("@LAM", Produkt.Kod).Replace("@MBB", argIlosc.ToString()).Replace("@MBN", argIlosc.ToString()).Replace("@ODB", Zlecenie.KodOdbiorcy).Replace("@KOD", kod);
                string fileNew = Path.GetDirectoryName(file) + "\\etykieta.txt";

                // The filled label is written to etykieta.txt next to the template in code page
                // 1250, replacing any earlier file.
                StreamWriter sw = new StreamWriter(fileNew, false, Encoding.GetEncoding(1250));
                sw.Write(strFile);
                sw.Close();

                // A file path or port name containing any of these characters is rejected before
                // it is placed on the command line.
                char[] niedozwoloneZnaki = "\"&|<>^%".ToCharArray();
                if (fileNew.IndexOfAny(niedozwoloneZnaki) > -1 || (LocalParam.EtPortName ?? "").IndexOfAny(niedozwoloneZnaki) > -1)
                {
                    MyMsgBox.Mess("Niedozwolone znaki w ścieżce pliku lub nazwie portu etykiet");
                    return;
                }

                try
                {
                    Process proc = new Process();
                    // Uses CMD.EXE on NT platforms and command.com otherwise. COPY sends the file
                    // to LocalParam.EtPortName, and its output goes to etykiety.log in the working
                    // directory.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        proc.StartInfo.FileName = "CMD.EXE";
                    else
                        proc.StartInfo.FileName = "command.com";
                    proc.StartInfo.Arguments = " /C COPY \"" + fileNew + "\" " + LocalParam.EtPortName + " > etykiety.log";
                    proc.StartInfo.CreateNoWindow = true;
                    proc.StartInfo.UseShellExecute = false;
                    proc.Start();

                    // Polls up to 100 times at 100 ms, about 10 seconds in total, then kills a
                    // process still running.
                    int ile = 100;
                    while (!proc.HasExited)
                    {
                        System.Threading.Thread.Sleep(100);
                        ile--;
                        if (ile < 0) break;
                    }

                    if (!proc.HasExited) proc.Kill();
                    proc.Close();
                }
                catch (Exception exc1)
                {
                    MyMsgBox.Uwaga("Błąd wydruku etykiety", exc1.ToString());
                }
            }
            catch (Exception exc)
            {
                // File errors and other errors outside the print step are shown as a warning
                // instead of being thrown.
                MyMsgBox.Uwaga("Błąd wydruku etykiet", exc.ToString());
            }
        }

        public decimal GetIlOper(XpoOperacje argOper)
        {
            decimal ilosc = decimal.Zero;
            // Adds the Ilosc of every operation row that refers to argOper; 0 when there are none.
            foreach (XpoZleceniaOperacje oper in Operacje)
                if (oper.Operacja == argOper)
                    ilosc = ilosc + oper.Ilosc;

            return ilosc;
        }

        protected override void OnDeleting()
        {
            // Reservations and reservation documents are removed before XPO deletes the item.
            // Passing false leaves the order's supply status alone.
            DelDokRez(false);
            base.OnDeleting();
        }

        protected override void OnSaved()
        {
            base.OnSaved();



            // After each save, an IEpilogZleceniaProdukcyjnego registered with FabrykaObiektow
            // runs, or the default epilog when none is registered.
            IEpilogZleceniaProdukcyjnego epilog = FabrykaObiektow.Fabryka.GetInstance<IEpilogZleceniaProdukcyjnego>(false);

            if (epilog == null)
                epilog = new DomyslnyEpilogZleceniaProdukcyjnego();

            epilog.Wykonaj(this);

            if (CzyAgregujace && StanZlecenia == "Z")
            {
                // jeżeli przy zmiane stanu zlecenia nie przeliczane jest ilość raportowanych sztuk 
                // to trzeba przeniesc raporty tego zlecenia na podrzędne.
                RaportySerwis.PrzeniesRaportyNaAgregowaneZlecenia(this);
            }
        }

        protected override void OnSaving()
        {
            // ZleceniaProdukcyjneSerwis.ZapiszZlecenieProdukcyjne runs before the base save.
            ZleceniaProdukcyjneSerwis.ZapiszZlecenieProdukcyjne(this);
            base.OnSaving();
        }

        public void checkAutoWyd()
        {
            // Acts only on an item with a department, a state that is exactly empty, and the
            // department's CzyPrzydzielic set.
            if (Wydzial == null) return;
            if (StanZlecenia != "") return;
            if (!Wydzial.CzyPrzydzielic) return;

            // For the PoPotwZoper and PoPotwZoperPrac completion modes, the department's worker is
            // assigned and the item is issued. An aggregated item gets AW; any other item gets W,
            // which also stamps the start date and pushes state to its aggregated items.
            if (Wydzial.SposobZakon == TypyZakonczenia.PoPotwZoper ||
                Wydzial.SposobZakon == TypyZakonczenia.PoPotwZoperPrac)
            {
                KodPracownika = Wydzial.KodPracownika;
                if (Agregujace != null)
                {
                    StanZlecenia = "AW";
                    return;
                }
                StanZlecenia = "W";
            }
        }

        /// <summary>
        /// Links the documents issued in one step: each local RW and PW record copies it, and PutPw
        /// finds earlier waste documents by it. It is held in memory only.
        /// </summary>
        Guid sguid = Guid.Empty;
        [NonPersistent]
        public Guid Sguid
        {
            get { return sguid; }
            set
            {
                sguid = value;
                // Each aggregated item receives the same value through its property, so all levels
                // below share it.
                if (CzyAgregujace)
                {
                    foreach (XpoZleceniaProdukcyjne zlec in Agregowane)
                    {
                        zlec.Sguid = value;
                    }
                }
            }
        }

        private static Alrizo.Tools.Logowanie.Logger logger = Alrizo.Tools.Logowanie.Logger.GetLogger(typeof(XpoZleceniaProdukcyjne));
        /// <summary>
        /// Copied from the product by SetTechno and reset to 0 by clearTechno. Starts as zero with
        /// scale 2.
        /// </summary>
        [DbType("decimal(18,2)"), Association("BrakiProc")]
        public decimal ProcentBraków = new decimal(0, 0, 0, false, 2);

        public bool Gotowe
        {
            get
            {
                // Compares the derived IloscWykonana with Ilosc, so each read recomputes the
                // quantity from documents.
                return IloscWykonana >= Ilosc;
            }
        }

        public static int GetIntFromNr(string argNr)
        {
            // Reverses SNumer: a leading digit parses the whole text ("07" gives 7), and a letter
            // A to Z adds 100 plus 10 per letter to the rest ("C3" gives 123). Lowercase or other
            // leading characters give -1, as do null, empty or unparsable input, whose exceptions
            // are caught.
            int il = -1;

            try
            {
                if (argNr[0].ToString().IndexOfAny("0123456789".ToCharArray()) > -1)
                    il = int.Parse(argNr.ToString());
                else if (argNr[0].ToString() == "A") il = 100 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "B") il = 110 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "C") il = 120 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "D") il = 130 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "E") il = 140 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "F") il = 150 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "G") il = 160 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "H") il = 170 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "I") il = 180 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "J") il = 190 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "K") il = 200 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "L") il = 210 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "M") il = 220 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "N") il = 230 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "O") il = 240 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "P") il = 250 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "Q") il = 260 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "R") il = 270 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "S") il = 280 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "T") il = 290 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "U") il = 300 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "V") il = 310 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "W") il = 320 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "X") il = 330 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "Y") il = 340 + int.Parse(argNr.Substring(1).ToString());
                else if (argNr[0].ToString() == "Z") il = 350 + int.Parse(argNr.Substring(1).ToString());
            }
            catch { }


            return il;
        }

        #endregion

        #region ModificationInfo
        /// <summary>
        /// Information about creation of record
        /// </summary>       
        [DevExpress.Xpo.Indexed]
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// Information about creation of record
        /// </summary>
        public string CreateOperator { get; set; }

        /// <summary>
        /// Flaga1 value
        /// </summary>
        public bool? Flaga1 { get; set; }

        /// <summary>
        /// Flaga2 value
        /// </summary>
        public bool? Flaga2 { get; set; }

        /// <summary>
        ///  Flaga3 value
        /// </summary>
        public bool? Flaga3 { get; set; }

        /// <summary>
        ///  Flaga4 value
        /// </summary>
        public bool? Flaga4 { get; set; }

        /// <summary>
        ///  Flaga5 value
        /// </summary>
        public bool? Flaga5 { get; set; }

        /// <summary>
        /// Information about last modification date
        /// </summary>
        [DevExpress.Xpo.Indexed]
        public DateTime? LastModificationDate { get; set; }

        /// <summary>
        /// Information about last modification operator
        /// </summary>        
        public string LastModificationOperator { get; set; }
        #endregion

        #endregion

        #region FieldsClass
        /// <summary>
        /// Typed operands for building XPO criteria on this class's properties. Nested instances
        /// prefix each name through GetNestedName, so Zlecenie and Skladnik give paths through the
        /// related objects.
        /// </summary>
        public class FieldsClass : DevExpress.Xpo.XPObject.FieldsClass
        {
            public FieldsClass()
            {
            }
            public FieldsClass(string propertyName) : base(propertyName)
            {
            }

            public DevExpress.Xpo.XPObject.FieldsClass Zlecenie { get { return new DevExpress.Xpo.XPObject.FieldsClass(GetNestedName("Zlecenie")); } }
            public DevExpress.Xpo.XPObject.FieldsClass Skladnik { get { return new DevExpress.Xpo.XPObject.FieldsClass(GetNestedName("Skladnik")); } }
            public OperandProperty SNumer { get { return new OperandProperty(GetNestedName("SNumer")); } }
            public OperandProperty StanZlecenia { get { return new OperandProperty(GetNestedName("StanZlecenia")); } }
            public OperandProperty DataRozpoczecia { get { return new OperandProperty(GetNestedName("DataRozpoczecia")); } }
            public OperandProperty DataZakonczenia { get { return new OperandProperty(GetNestedName("DataZakonczenia")); } }
            public OperandProperty DataWyliczona { get { return new OperandProperty(GetNestedName("DataWyliczona")); } }
            public OperandProperty IloscWymagana { get { return new OperandProperty(GetNestedName("IloscWymagana")); } }
            public OperandProperty IloscWykonana { get { return new OperandProperty(GetNestedName("IloscWykonana")); } }
            public OperandProperty IloscBrakow { get { return new OperandProperty(GetNestedName("IloscBrakow")); } }
            public OperandProperty IloscWydana { get { return new OperandProperty(GetNestedName("IloscWydana")); } }
            public OperandProperty Zbiorcze { get { return new OperandProperty(GetNestedName("Zbiorcze")); } }
            public DevExpress.Xpo.XPObject.FieldsClass Towar { get { return new DevExpress.Xpo.XPObject.FieldsClass(GetNestedName("Towar")); } }
            public OperandProperty Dokumenty { get { return new OperandProperty(GetNestedName("Dokumenty")); } }
            public OperandProperty Wydania { get { return new OperandProperty(GetNestedName("Wydania")); } }
            public OperandProperty Rezerwacje { get { return new OperandProperty(GetNestedName("Rezerwacje")); } }
            public OperandProperty Raporty { get { return new OperandProperty(GetNestedName("Raporty")); } }
            public OperandProperty Maszyny { get { return new OperandProperty(GetNestedName("Maszyny")); } }
            public OperandProperty Operacje { get { return new OperandProperty(GetNestedName("Operacje")); } }
        }
        #endregion

        /// <summary>
        /// Result of WyliczZawartoscPW: the PW positions with their warehouse, category and
        /// description, or BylyBledy for an unsupported income type.
        /// </summary>
        public class WyliczonaZawartoscPW
        {
            private ZawDok[] zawartoscDokumentu;
            private int idMagazynu;
            private string kategoria;
            private string opis;
            private bool bylyBledy;

            public bool BylyBledy
            {
                get { return bylyBledy; }
                set { bylyBledy = value; }
            }
            public int IdMagazynu
            {
                get { return idMagazynu; }
                set { idMagazynu = value; }
            }
            public string Kategoria
            {
                get { return kategoria; }
                set { kategoria = value; }
            }
            public string Opis
            {
                get { return opis; }
                set { opis = value; }
            }
            public ZawDok[] ZawartoscDokumentu
            {
                get { return zawartoscDokumentu; }
                set { zawartoscDokumentu = value; }
            }
        }

        /// <summary>
        /// The instance is created on first access and reused afterwards.
        /// </summary>
        private static FieldsClass _fields;
        public static new FieldsClass Fields
        {
            get
            {
                if (_fields == null)
                    _fields = new FieldsClass();
                return _fields;
            }
        }

        /// <summary>
        /// XPO constructor that binds the object to a session; every collection, query and save
        /// here goes through that session.
        /// </summary>
        public XpoZleceniaProdukcyjne(Session session) : base(session) { }
        public XpoZleceniaProdukcyjne() { }

        /// <summary>
        /// Pairs a local RW record with its value, so PutRw can sum the cost of what was issued.
        /// </summary>
        internal class WystawionyDokument
        {
            internal decimal DokuemntKoszt{ get; set; }
            internal XpoDokumenty Dokument { get; set; }
        }

        /// <summary>
        /// Selects how wystawDokumentRW describes a document, which category it uses, and which
        /// reservation documents it links.
        /// </summary>
        internal enum RodzajSkladnik
        {
            Materialy,
            Polprodukty,
            Wszystkie
        }
    }
}
