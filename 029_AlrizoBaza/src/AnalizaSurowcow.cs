/*
 * Works out raw-material needs for a set of products. For each product with a chosen variant, it
 * walks the bill of materials recursively and weighs each material's need against free stock,
 * production-order quantities, earlier claims and minimum-stock and batch rules, collecting one
 * result row per material in a SkladnikiDataTable. Wykonaj runs analiza, which builds the product
 * structure, loads stock and order caches, resets the working lists and calls analizaSkladnikow
 * for each product. analizaSkladnikow calls addTow for each component, and addTow can recurse back
 * into analizaSkladnikow for semi-finished items. Errors are collected as text in listaBledow
 * instead of being thrown, and the run ends by finding the earliest future ZamOdb order date for
 * each material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Utils.Extensions;
using Alrizo.Baza;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Serwisy;
using Alrizo.Tools.Logowanie;
using Alrizo.Baza.Tabele;
using Alrizo.Core;
using Alrizo.Core.Helpers;
using Alrizo.Baza.NewApi;
using Alrizo.API.Struktura.Modele;
using Alrizo.Baza.Modele.Towary;
using Alrizo.Types.Modele.Stany;
using Alrizo.Types;
using Alrizo.API;

namespace Alrizo.Baza {

  public class AnalizaSurowcow {
    /// <summary>
    /// Gets one entry per analysed product in analiza, and addTow attaches materials to it. The
    /// list is never cleared, so running Wykonaj again appends more entries.
    /// </summary>
    private List<Progs.AnalizowanyProdukt> produkty = new List<Alrizo.Baza.Progs.AnalizowanyProdukt>();
    private Logger logger = new Logger("AnalizaSurowcow");


    public List<Progs.AnalizowanyProdukt> Produkty { get => produkty; set => produkty = value; }

    public StringBuilder ListaBledow { get => listaBledow; set => listaBledow = value; }

    /// <summary>
    /// Returns the quantity of the item expected from production orders. When czyZlecProd is off it
    /// returns zero without querying.
    /// </summary>
    public decimal GetIlSzmr(XpoTowary argTow) {
      decimal ret = 0;
      if (!czyZlecProd) return ret;

      XPCollection<XpoZleceniaProdukcyjne> xpZl;
      // Matches order lines where the item is either the main product of a main line or the item
      // of a line's component. The line must not be in state "Z", its order must have StatB set,
      // and the order must have been accepted on or before dataAnalizy.
      xpZl = new XPCollection<XpoZleceniaProdukcyjne>(argTow.Session, new GroupOperator(
          GroupOperatorType.And
          , new GroupOperator(GroupOperatorType.Or
              , new GroupOperator(GroupOperatorType.And
                  , new BinaryOperator("ZlecenieGlowne", true)
                  , new BinaryOperator("Zlecenie.ProduktGlowny", argTow))
              , new GroupOperator((GroupOperatorType.And)
                  , new NotOperator(new NullOperator("Skladnik.Towar"))
                  , new BinaryOperator("Skladnik.Towar", argTow)))
          , new BinaryOperator("StanZlecenia", "Z", BinaryOperatorType.NotEqual)
          , new BinaryOperator("Zlecenie.StatB", true)
          , new BinaryOperator("Zlecenie.DataPrzyjecia", dataAnalizy, BinaryOperatorType.LessOrEqual))
        , new SortProperty("Oid", DevExpress.Xpo.DB.SortingDirection.Ascending));
      // A failing order is logged with its number and skipped, so the sum covers only the orders
      // that could be read.
      foreach (XpoZleceniaProdukcyjne zlp in xpZl) {
        try {
          ret = ret + zlp.GetIlFree();
        }
        catch (Exception er) { listaBledow.AppendLine("Błąd sumowania zlecenia magazynowego " + zlp.Numer + er.ToString()); };
      }

      // Optionally adds orders with StatB false. It counts top-level (Poziom 0) component lines of
      // Normalny orders that have no Zlecprod and whose component is this item of type "P", plus
      // the Ilosc of orders whose main product is this item.
      if (czyAnalizowacNiezbilansowaneZlecenia) {
        XPCollection<XpoZleceniaSkladniki> xpZlSk = new XPCollection<XpoZleceniaSkladniki>(argTow.Session,
               new GroupOperator(
                new BinaryOperator("zlecenie.StatB", false)
                , new BinaryOperator("zlecenie.SposobRealizacji", SposobRealizacjiEnum.Normalny)
                , new BinaryOperator("Poziom", 0)
                , new NullOperator("Zlecprod")
                , new GroupOperator(new NotOperator(new NullOperator("Towar"))
                   , new BinaryOperator("Towar", argTow)
                   , new BinaryOperator("Towar.TypSkladnika", "P")
                     )

                )
            , new SortProperty("Oid", DevExpress.Xpo.DB.SortingDirection.Ascending));

        foreach (XpoZleceniaSkladniki zlSkl in xpZlSk) {
          ret += zlSkl.Ilosc;
        }

        XPCollection<XpoZlecenia> xpZlec = new XPCollection<XpoZlecenia>(argTow.Session
            , new GroupOperator(
                 new BinaryOperator("StatB", false)
                , new BinaryOperator("ProduktGlowny", argTow))
            );
        foreach (XpoZlecenia zl in xpZlec) {
          ret += zl.Ilosc;

        }

      }

      return ret;
    }

    /// <summary>
    /// Entry point for callers. Any exception escaping analiza is written to ListaBledow, so
    /// callers must check that text rather than catch errors.
    /// </summary>
    public void Wykonaj() {
      try {
        analiza();
      }
      catch (Exception er) {
        listaBledow.AppendLine("Bład analizy : " + er.ToString());
      }
    }

    /// <summary>
    /// Keeps at most one entry per TowId, merging quantities: adding 3 to an existing entry of 5
    /// gives 8. Negative quantities and deleted items are ignored.
    /// </summary>
    private void addToList(ref List<ZawDok> argLista, XpoTowary argTow, decimal argIl) {
      if (argIl < 0) return;
      if (argTow.Usuniety) return;
      bool ju = false;
      ZawDok tmp;
      for (int i = 0; i != argLista.Count; i++) {
        if (argLista[i].TowId == argTow.TowId) {
          // The entry is copied out, changed and stored back, which is needed for the change to
          // stick if ZawDok is a value type.
          tmp = argLista[i];
          tmp.Ilosc += argIl;
          argLista[i] = tmp;
          ju = true;
          break;
        }
      }
      if (!ju) {
        tmp = new ZawDok();
        tmp.TowId = argTow.TowId;
        tmp.Typ = argTow.TypSkladnika;
        tmp.Ilosc = argIl;
        tmp.Jm = argTow.Jednostka;
        tmp.IdMagazynu = argTow.MagazynId;
        argLista.Add(tmp);
      }

    }

    public Dictionary<int, System.DateTime> DatyNajblizszejDostawyDlaTowaru { get => datyNajblizszejDostawyDlaTowaru; set => datyNajblizszejDostawyDlaTowaru = value; }

    /// <summary>
    /// Records the need argIle for one material and returns its result row. For semi-finished items
    /// treated as products, it also decides how much is taken from stock, how much must be
    /// produced, and recurses into that item's components.
    /// </summary>
    private Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow addTow(XpoSkladniki argSklad, XpoTowary argTow, decimal argIle, XpoWarianty wariant, bool argCzyRezerw, PozycjaDoAnalizy pozycja) {

      decimal iloscNetto = argIle;
      decimal ilosc = iloscNetto;
      decimal iloscWymagana = iloscNetto;
      decimal iloscDoProd = 0;
      decimal rezerw = argCzyRezerw && iloscNetto > 0 ? iloscNetto : 0;
      decimal iloscZD = 0;
      decimal iloscZO = 0;
      decimal rezZlecTrwaleDla = 0;

      // Order figures come from the cache filled in analiza. An item missing from the cache leaves
      // Zd, Zo and RezZlec at zero.
      var stanZamowien = _stanyZamowien.FirstOrDefault(s => s.IdTowaruWSystemiMagazynowym == argTow.TowId);
      if (stanZamowien != null) {
        iloscZD = stanZamowien.Zd;
        iloscZO = stanZamowien.Zo;
        rezZlecTrwaleDla = stanZamowien.ZlecRez;
      }
      // Free stock is summed over every cached warehouse row of the item.
      var stany = _stanyCache.Where(s => s.IdTowaruWSystemiMagazynowym == argTow.TowId);
      decimal stan = stany.Sum(s => s.IloscWolna);

      // When the analysis date is not today, cached stock is replaced by stock as of that date.
      // listaMag is used as the warehouse list, or an empty list if it is null.
      if(dataAnalizy.Date != DateTime.Now.Date) {
			  List<int> mge = new List<int>();
			  if(listaMag != null) mge.AddRange(listaMag);
			  stan = Db.Mag.GetStanNaDate(mge, argTow.TowId, dataAnalizy);
		  }

      // The real stock is kept for the Stan and Braki output even when czyStany turns stock off
      // for the calculation below.
      decimal CalkowityStan = stan;

      if (!czyStany) stan = 0;
      decimal ileJuzMam = getIloscInList(this.listaSklad, argTow); // ile w kosyszyku juz zamowiono i bedzie dostępne         
      decimal munMam = getIlRezProd(argTow); //ile jest juz zarezerwowane na poprzednich zleceniach
      // Minimum stock applies only when both the minimum-stock and stock options are on, and batch
      // size only when czyEUWP is on.
      decimal StanMin = czyStMin && czyStany ? argTow.StanMin : 0;
      decimal wartosc_partii = this.czyEUWP ? argTow.WielkoscPartii : 0;
      // Only type "P" items with a department that the verifier accepts are expanded here. Every
      // other item just gets its row below.
      if (argTow.TypSkladnika == "P" && argTow.Wydzial != null && weryfikacjaTowaru.CzyTraktowacJakProdukt(argTow)) {
        // For departments with variable warehouses or Alrizo warehouses, the whole net quantity is
        // expanded into its components with no stock check at this level.
        if (argTow.Wydzial.CzyZmienneMagazyny || argTow.Wydzial.CzyMagazynAlrizo) {
          iloscDoProd = iloscNetto;
          iloscWymagana = iloscNetto;
          // Components are reserved only when the department is not a cooperation department.
          analizaSkladnikow(argTow, wariant, iloscDoProd, !argTow.Wydzial.CzyKooperacja, pozycja);
        }
        else {
          iloscDoProd = iloscNetto;
          iloscWymagana = iloscNetto;
          iloscDoProd = getIlProdProd(argTow); // ile mam polproduktow w polproduktach (ilosc netto)
          decimal mamDoProd = this.czyZlecProd ? this.GetIlSzmr(argTow) : 0; // Ilsoc do produkcji z zlecen                   
          // Estimates what remains available after earlier claims, floored at zero. For example,
          // with stock 15, production orders 0, planned surplus 0, already taken 3 and reserved 0,
          // this gives 12.
          decimal zostanie = stan + mamDoProd + iloscDoProd - ileJuzMam - munMam;
          zostanie = zostanie > 0 ? zostanie : 0;
          bool produce = !argTow.Wydzial.CzyKooperacja;
          
          // First case: stock plus planned surplus, minus what is already taken, covers the need,
          // so all of it is reserved from stock. With need 10, stock 15 and taken 3, 10 ≤ 12
          // holds.
          if (iloscNetto <= stan + iloscDoProd - ileJuzMam) {
            // otwieramy stan i polprodukty w polproduktach
            iloscDoProd = 0;
            iloscWymagana = 0;                     
            rezerw = iloscNetto;
            addToList(ref this.listaSklad, argTow, iloscNetto);             
            // Top-up to minimum stock. With zostanie 12, need 10 and StanMin 5, 12−10=2 is below
            // 5, so ilosc is 3. If GetIloscDoProd gives less than a batch of 20, both values
            // become 20.
            if (StanMin > 0 && zostanie - iloscNetto < StanMin) {
              ilosc = StanMin - (zostanie - iloscNetto); 
              iloscDoProd = argTow.GetIloscDoProd(ilosc);
              if (iloscDoProd < wartosc_partii) {
                ilosc = wartosc_partii;
                iloscDoProd = wartosc_partii;
              }
              this.addToList(ref this.listaStanowPolproduktow, argTow, ilosc);
            }
            analizaSkladnikow(argTow, wariant, iloscDoProd, produce, pozycja);
          }
          else if (iloscNetto <= stan + mamDoProd + iloscDoProd - ileJuzMam - munMam) {
            iloscDoProd = 0;
            ilosc = 0;
            iloscWymagana = 0;
            rezerw = stan - ileJuzMam;
            addToList(ref this.listaSklad, argTow, stan - ileJuzMam); // dodajemy co mam w stanie
            if (czyZlecProd && argSklad != null) this.listaRezProd.Add(new skladRezProd(argSklad, (iloscNetto - (stan - ileJuzMam)))); // dodajemy na co beda polprodukty

            if (StanMin > 0 && (zostanie - iloscNetto) < StanMin) {
              ilosc = (StanMin - (zostanie - iloscNetto)); // do minimalnego
              iloscDoProd = argTow.GetIloscDoProd(ilosc);
              if (iloscDoProd < wartosc_partii) {
                ilosc = wartosc_partii;
                iloscDoProd = wartosc_partii;
              }
              this.addToList(ref this.listaStanowPolproduktow, argTow, ilosc);
            }
            analizaSkladnikow(argTow, wariant, iloscDoProd, produce, pozycja);
          } 
          else {
            // Third case: shortfall. With need 10, zostanie 4 and StanMin 2, wymagaProd is 6 and
            // ilosc is 8. If raised to a batch of 20, the surplus 20−6=14 goes to
            // listaStanowPolproduktow for later occurrences of the item.
            decimal wymagaProd = iloscNetto - zostanie;
            rezerw = stan - ileJuzMam;
            addToList(ref this.listaSklad, argTow, stan - ileJuzMam); // dodajemy co mam w stanie
            if (czyZlecProd && argSklad != null) this.listaRezProd.Add(new skladRezProd(argSklad, zostanie - (stan - ileJuzMam))); // dodajemy na co beda polprodukty                                                             
            ilosc = wymagaProd + StanMin;
            iloscDoProd = argTow.GetIloscDoProd(ilosc);
            iloscWymagana = wymagaProd;
            if (iloscDoProd < wartosc_partii) {
              ilosc = wartosc_partii;
              iloscDoProd = wartosc_partii;
            }
            this.addToList(ref this.listaStanowPolproduktow, argTow, ilosc - wymagaProd);
            analizaSkladnikow(argTow, wariant, iloscDoProd, produce, pozycja);
          }
        }
      }

      // Whatever branch ran, nothing is reserved when the caller did not ask for reservation.
      if (!argCzyRezerw) rezerw = 0;

      // One row per TowId. The first call fills stock and order data, and later calls add to
      // Potrzeby, Rezerw, Ilosc and IloscNetto and append Uwagi.
      Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow ret = (from Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow r in skladnikiProduktu where r.Id == argTow.TowId select r).FirstOrDefault();
      if (ret == null) {
        ret = skladnikiProduktu.NewSkladnikiRow();
        ret.Id = argTow.TowId;
        ret.TowarId = argTow.TowId;
        ret.Kod = argTow.Kod;
        ret.Nazwa = argTow.Nazwa;
        ret.Opis = argTow.Opis;
        ret.Jm = argTow.Jednostka;
        ret.Typ = argTow.TypSkladnika;
        ret.StanMin = StanMin;
        ret.WielkoscPartii = argTow.WielkoscPartii;
        ret.Stan = CalkowityStan;
        ret.StanCalkowity = CalkowityStan;
        ret.Zo = iloscZO;
        ret.Zd = iloscZD;
        ret.RezZlec = rezZlecTrwaleDla;
        if (pozycja != null)
          ret.Uwagi = pozycja.ListaZamowien;

        ret.Potrzeby = iloscNetto;
        ret.Rezerw = rezerw;
        ret.IloscNetto = iloscDoProd;
        ret.Ilosc = iloscWymagana;

        ret.Braki = iloscNetto > CalkowityStan ? iloscNetto - CalkowityStan : 0;
        skladnikiProduktu.AddSkladnikiRow(ret);
      }
      else {
        ret.Potrzeby += iloscNetto;
        if (pozycja != null)
          ret.Uwagi += pozycja.ListaZamowien;

        ret.Rezerw += rezerw;
        ret.Ilosc += iloscWymagana;
        ret.IloscNetto += iloscDoProd;
        // Braki is recomputed from the accumulated need. For example, Potrzeby 8 plus 5 is 13, and
        // against stock 10 that gives Braki 3.
        ret.Braki = ret.Potrzeby > CalkowityStan ? ret.Potrzeby - CalkowityStan : 0;
        // Commits the row's edits so it reads as unchanged in the DataTable.
        ret.AcceptChanges();
        
      }

      // Finds the product entry created in analiza for the same position, which exists before its
      // components are analysed.
      var ap1 = produkty.First(p => p.Produkt == pozycja);
      if (ap1 != null) {
        Progs.AnalizowanyMaterial am = new Alrizo.Baza.Progs.AnalizowanyMaterial();
        am.Towar = argTow;
        if (pozycja.Ilosc > 0) {
          // Per-unit usage: 30 units of material for 10 products gives 3. The division is skipped
          // when the product quantity is zero or less.
          am.IloscPerProdukt = iloscNetto / pozycja.Ilosc;
        }
        ap1.Materialy.Add(am);
      }


      return ret;
    }

    private void analiza() {
     
      // Errors are reset at the start of each run.
      listaBledow = new StringBuilder();
      if (listaProd == null || listaProd.Count == 0) {
        listaBledow.AppendLine("Nie wybrano żadnych produktów do analizy");
        return;
      }

      logger.Trace("$Naliczanie struktury - start");
      // The structure facade expands products that have a variant into sTowCuda. Products whose
      // expansion fails are logged and removed from listaProd after the loop, which also changes
      // the caller's dictionary.
      var struktura = NewApi.FabrykaApi.ZwrocFasadeApi().WyliczanieStrukturyFasada as NewApi.Struktura.WyliczanieStrukturyFasada;
      var sTowCuda = new NewApi.Struktura.Struktura();
      var listaNieMaWariantu = new List<XpoTowary>();
      var listaIdMagazynow = new List<int>();
      foreach (var prd in listaProd) {
        var tow = prd.Key;
        XpoWarianty wrn = listaProd[tow].Wariant;
        decimal ilosc = prd.Value.Ilosc;
        if (wrn != null) {
          try {
            struktura.DodajTowaryDoStruktury(tow.Oid, ilosc, wrn.Oid, sTowCuda, false);
          } catch (Exception er) {
            this.listaBledow.AppendLine(string.Format("Wystąpił błąd : {0}", er));
            listaNieMaWariantu.Add(tow);
          }
        }
        // Collects the distinct positive warehouse ids of the products.
        if (tow.MagazynId > 0 && !listaIdMagazynow.Contains(tow.MagazynId)) {
          listaIdMagazynow.Add(tow.MagazynId);
        }
      }
      // An empty warehouse list from the caller is replaced by the products' warehouses. A null
      // list stays null, because the null-conditional comparison is false.
      if (this.listaMag?.Count == 0) this.listaMag = listaIdMagazynow;

      foreach (var tow in listaNieMaWariantu) {
        if (listaProd.ContainsKey(tow)) listaProd.Remove(tow);
      }


      // Only warehouse-system item ids found in the structure get cached stock and order data.
      // Other items read as zero from the caches.
      var idTowarow = sTowCuda
        .Where(el => el.IdTowaruMagazyn != null)
        .Select(el => el.IdTowaruMagazyn.Value)
        .Distinct().ToList();
      _stanyZamowien = new List<StanZamowien>();
      _stanyCache = new List<StanMagazynowyPlusRezerwacjeTowaru>();

      logger.Trace("$Naliczanie struktury - koniec");
      logger.Trace("$Naliczanie cache - start");
      // Ids are sent to the stock services in batches of 1000, using the same warehouse list and
      // reservation setting for both caches.
      idTowarow.Partition(1000).ForEach(idTowarowPaczka => {
        _stanyCache.AddRange(StanySerwis.PobierzStanyPlusRezerwacjeDlaTowarowIMagazynow(idTowarowPaczka, listaMag, KonfigAplikacjiGlobalny.PobierzKonfig().UwzgledniajRezerwacjePonadStanPrzySprawdzaniuStanu));
        _stanyZamowien.AddRange(StanySerwis.PobierzStanyZamowienDlaSkladnikow(idTowarowPaczka, listaMag, KonfigAplikacjiGlobalny.PobierzKonfig().UwzgledniajRezerwacjePonadStanPrzySprawdzaniuStanu));
      });


      logger.Trace("$Naliczanie cache - koniec");

      // Working lists are reset once per run, not per product. Earlier products therefore claim
      // stock and surplus first, and order in listaProd affects results.
      listaSklad = new List<ZawDok>();
      listaStanowPolproduktow = new List<ZawDok>();
      Db.Mag.FillMagazyny();
      listaRezProd = new List<skladRezProd>();
      skladnikiProduktu = new DsSkladniki.SkladnikiDataTable();
      logger.Trace("Analiza produktow - start");
      foreach (var prdSeq in this.listaProd) {
        logger.Trace($"Naliczanie produktu - {prdSeq.Key.Kod}");
        try {
          XpoTowary tow = prdSeq.Key;
          PozycjaDoAnalizy pozycja = prdSeq.Value;


          // Production time is computed for one unit, and a zero result is replaced by one minute.
          var anali = new Baza.Progs.AnalizowanyProdukt() { Produkt = prdSeq.Value, IloscProduktu = prdSeq.Value.Ilosc
          , IloscMinimalna = 1, DataStartowa = dataAnalizy };
          XpoWarianty wariant = this.listaProd[tow].Wariant;
          if (wariant != null) {
            anali.CzasRealizacjiNaIloscMinimalna = Alrizo.Baza.Serwisy.WariantySerwis.WyliczCzasProdukcji(wariant, anali.IloscMinimalna);
            if (anali.CzasRealizacjiNaIloscMinimalna == TimeSpan.Zero) {
              anali.CzasRealizacjiNaIloscMinimalna = TimeSpan.FromMinutes(1);
            }
          }
          this.produkty.Add(anali);


          // Non-products and products without active variants are logged. With czyTowary set, the
          // item is added as its own material row and processing continues; otherwise the product
          // is skipped.
          if (tow.TypSkladnika != "P" || tow.AktywneWarianty.Count == 0) {
            if (tow.TypSkladnika != "P")
              listaBledow.AppendLine($"{tow.Kod} - to nie produkt");
            else if (tow.AktywneWarianty.Count == 0)
              listaBledow.AppendLine($"{tow.Kod} - nie posiada struktury");
            if (this.czyTowary) {
              addTow(null, tow, this.listaProd[tow].Ilosc, this.listaProd[tow].Wariant, true, pozycja);
            }
            else continue;
          }

          decimal pot = this.listaProd[tow].Ilosc;
          // Optionally nets the need by free stock of the finished product in its own warehouse.
          // An order of 10 with 4 free gives 6.
          if (czyStanyWyrobow) {
            decimal StanPoLicz = 0;
            var stanWyrobu = _stanyCache.FirstOrDefault(s => s.IdTowaruWSystemiMagazynowym == tow.TowId && s.IdMagazynu == tow.MagazynId);
            if (stanWyrobu != null) StanPoLicz = stanWyrobu.IloscWolna;

            pot = pot > StanPoLicz ? pot-StanPoLicz : 0;

          }
          // Components are expanded only for products whose position has a variant.
          if ((object)this.listaProd[tow].Wariant != null)
            analizaSkladnikow(tow, this.listaProd[tow].Wariant, pot, true, pozycja);
        }
        catch (Exception er) {
          this.listaBledow.AppendLine(string.Format("Wystąpił błąd : {0}", er));
        }
      } //foreach

      logger.Trace("Analiza produktow - koniec");

      // After all products, open partner orders are loaded for every material that ended up in the
      // result table.
      var listaSkladnikow = skladnikiProduktu.Cast<DsSkladniki.SkladnikiRow>().ToList();
      var towarIds = listaSkladnikow.Select(s => s.TowarId).ToArray();
      Db.Mag.FillZamowienia(Param.GetMainTypDokumentu(TypDokumentu.ZamOdb), Param.GetMainTypDokumentu(TypDokumentu.Zam), Param.GetMainTypDokumentu(TypDokumentu.POdb), 
          TypZamowienia.Partnera, StatusZamowienia.Otwarte, true, null, null, towarIds, false);
		  foreach (var towId in towarIds) {
			  // Dates already in the dictionary are kept. The dictionary is never cleared, so
			  // entries survive between runs.
			  if (Db.Mag.DsMagazyn.Zamowienia != null && !datyNajblizszejDostawyDlaTowaru.ContainsKey(towId)) {
				  // Takes the earliest order of the ZamOdb type with a realization date after now
				  // that has a line for this item.
				  var znalezionoZamowienie = Db.Mag.DsMagazyn.Zamowienia.Cast<DatasetMagazyn.ZamowieniaRow>()
					  .Where(z => z.Typ.Trim() == Param.GetMainTypDokumentu(TypDokumentu.ZamOdb).Trim() && z.DataRealizacji > DateTime.Now
						  && z.GetZamowieniaPozycjeRows().Cast<DatasetMagazyn.ZamowieniaPozycjeRow>().FirstOrDefault(p => p.IdTowaru == towId) != null)
					  .OrderBy(z => z.DataRealizacji)
					  .FirstOrDefault();
				  if (znalezionoZamowienie != null) datyNajblizszejDostawyDlaTowaru.Add(towId, znalezionoZamowienie.DataRealizacji);
			  }			  
		  }        
	  }

    /// <summary>
    /// Expands one item into its components for quantity argIle. A zero quantity or an item without
    /// variants stops the recursion. Without a given variant, the first active variant is used.
    /// </summary>
    private void analizaSkladnikow(XpoTowary argTow, XpoWarianty wariant, decimal argIle, bool argCzyRezerw, PozycjaDoAnalizy pozycjaAnalizy) {
      if (argIle == 0) return;
      if (argTow.Warianty.Count < 1) return;
      if (wariant == null && argTow.AktywneWarianty.Count < 1) return;
      if (wariant == null) wariant = argTow.AktywneWarianty[0];
      var sklad = wariant.Skladniki;
      foreach (XpoSkladniki sk in sklad) {
        sk.Skladnik.ZaladujDaneZMagazynu();
        // Each component's need is the parent quantity times the component quantity, for example 6
        // × 2.5 = 15. The component's own variant is passed so nested semi-finished items expand
        // with it.
        addTow(sk, sk.Skladnik, argIle * sk.Ilosc, sk.WariantSkladnika, argCzyRezerw, pozycjaAnalizy);
      }
    }

    /// <summary>
    /// Returns the first entry for the item. Because addToList merges by TowId, that entry is the
    /// item's total.
    /// </summary>
    private decimal getIloscInList(List<ZawDok> argLista, XpoTowary argTow) {
      for (int i = 0; i != argLista.Count; i++) {
        if (argLista[i].TowId == argTow.TowId) {
          return argLista[i].Ilosc;
        }
      }
      return 0;
    }

    /// <summary>
    /// Sums the surplus semi-finished quantity planned so far for the item.
    /// </summary>
    private decimal getIlProdProd(XpoTowary argTow) {
      decimal ret = 0;
      foreach (ZawDok el in this.listaStanowPolproduktow) {
        if (el.TowId == argTow.TowId) {
          ret += el.Ilosc;
        }
      }
      return ret;
    }

    /// <summary>
    /// Sums quantities booked in listaRezProd whose component refers to this item object.
    /// </summary>
    private decimal getIlRezProd(XpoTowary argTow) {
      decimal ret = 0;
      foreach (skladRezProd el in this.listaRezProd) {
        if (el.sklad.Skladnik == argTow) {
          ret += el.ilosc;
        }
      }
      return ret;
    }


    /// <summary>
    /// Result table of the last run. It is null until analiza has reached the point where it
    /// creates the table.
    /// </summary>
    public DsSkladniki.SkladnikiDataTable SkladnikiProduktu {
      get { return skladnikiProduktu; }
    }

    /// <summary>
    /// A quantity booked against a bill-of-materials line. Negative quantities are stored as zero.
    /// </summary>
    private struct skladRezProd {
      public decimal ilosc;
      public XpoSkladniki sklad;

      public skladRezProd(XpoSkladniki argSklad, decimal argIlosc) {
        this.sklad = argSklad;
        this.ilosc = argIlosc < 0 ? 0 : argIlosc;
      }
    }

    /// <summary>
    /// The item verifier comes from the object factory when one is registered, otherwise it is a
    /// default instance.
    /// </summary>
    AnalizaSurowcowWeryfikacjaTowaru weryfikacjaTowaru = Alrizo.Types.Fabryka.FabrykaObiektow.Fabryka.GetInstance<AnalizaSurowcowWeryfikacjaTowaru>(false) ?? new AnalizaSurowcowWeryfikacjaTowaru();
    private StringBuilder listaBledow = new StringBuilder();
    private Dictionary<int, System.DateTime> datyNajblizszejDostawyDlaTowaru = new Dictionary<int, System.DateTime>();
    private System.DateTime dataAnalizy = DateTime.Now;

    /// <summary>
    /// Stores the options and references as given. argZlMag sets czyZlecProd and argStan sets
    /// czyStany. analiza may remove entries from argProd and replace an empty warehouse list.
    /// </summary>
    public AnalizaSurowcow(Dictionary<XpoTowary, PozycjaDoAnalizy> argProd
      , bool argCzyEuwp, bool argStMin, bool argZlMag, bool argStan, List<int> listaMagazynow, bool argCzyStanyWyrobow, bool argCzyTowary
      , bool argCzyAnalizowacNiezbilansowaneZlecenia, System.DateTime dataAnalizy) {
      this.listaProd = argProd;
      this.czyEUWP = argCzyEuwp;
      this.czyStMin = argStMin;
      this.czyZlecProd = argZlMag;
      this.czyStany = argStan;
      this.listaMag = listaMagazynow;
      this.czyStanyWyrobow = argCzyStanyWyrobow;
      this.czyTowary = argCzyTowary;
      this.czyAnalizowacNiezbilansowaneZlecenia = argCzyAnalizowacNiezbilansowaneZlecenia;
      this.dataAnalizy = dataAnalizy;
    }


    private bool czyEUWP;
    private bool czyStMin;
    private bool czyZlecProd;
    private bool czyStany;
    private bool czyStanyWyrobow;
    private bool czyTowary;
    private Dictionary<XpoTowary, PozycjaDoAnalizy> listaProd;
    /// <summary>
    /// Surplus semi-finished quantities beyond immediate need, read by getIlProdProd.
    /// </summary>
    private List<ZawDok> listaStanowPolproduktow;
    /// <summary>
    /// Quantities already taken from stock in this run, per item, read by getIloscInList.
    /// </summary>
    private List<ZawDok> listaSklad;
    /// <summary>
    /// Quantities covered by production orders, per bill-of-materials line, read by getIlRezProd.
    /// </summary>
    private List<skladRezProd> listaRezProd;
    private DsSkladniki.SkladnikiDataTable skladnikiProduktu;
    private bool czyAnalizowacNiezbilansowaneZlecenia;
    private List<int> listaMag = null;
    private List<StanMagazynowyPlusRezerwacjeTowaru> _stanyCache;
    private List<StanZamowien> _stanyZamowien;
  }
}
