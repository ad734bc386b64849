using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Alrizo.Baza.Serwisy.Zlecenia;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Zlecenia;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Alrizo.Tools.Logowanie;

namespace Alrizo.Baza.Serwisy
{
  /// <summary>
  /// Udostępnia metody służące do obsługi zleceń produkcyjnych
  /// </summary>
  public class ZleceniaSerwis : Serwis
  {
    private static readonly Logger logger = Logger.GetLogger(typeof(ZleceniaSerwis));
    private static INumeryZlecenSerwis numeryZlecenSerwis;

    /// <summary>
    /// Konstruktor Serwisu
    /// </summary>
    /// <param name="sesja">Sesja bazy</param>
    public ZleceniaSerwis(Session sesja)
      : base(sesja) {}

    /// <summary>
    /// Obsługa wyliczania numerów zleceń
    /// </summary>
    public static INumeryZlecenSerwis NumeryZlecenSerwis
    {
      get
      {
        // The instance is created once and cached in a static field, so every session and thread
        // shares the same numbering service. Two threads arriving together may each build one
        // before the field is set.
        if (numeryZlecenSerwis == null)
        {
          // The factory is asked first, so a registered INumeryZlecenSerwis replaces the default
          // numbering; false is passed as the factory's second argument.
          numeryZlecenSerwis = FabrykaObiektow.Fabryka.GetInstance<INumeryZlecenSerwis>(false);
          if (numeryZlecenSerwis == null)
          {
            // If the factory returns nothing, StandardoweNumeryZlecen is the fallback, so this
            // getter never returns null.
            numeryZlecenSerwis = new StandardoweNumeryZlecen();
          }
        }
        return numeryZlecenSerwis;
      }
    }

    /// <summary>
    /// Oblicza ilość pozostałą do wykonania w zleceniu
    /// </summary>
    /// <param name="zlecenie"></param>
    /// <returns></returns>
    public static WynikPozostalaIlosc WyliczIloscPozostalaDoWykonania(XpoZleceniaProdukcyjne zlecenie)
    {
      // Only the inputs are copied here. The remaining quantity is worked out in
      // WynikPozostalaIlosc.IloscPozostala, which also clamps it at zero.
      var ilosapl = zlecenie.Ilosc;
      var iloswykon = zlecenie.IloscWykonana;
      var wynik = new WynikPozostalaIlosc
      {
        IloscPlanowana = ilosapl,
        IloscWykonana = iloswykon,
        IloscWOdlozonychRaportach = zlecenie.IloscWOdlozonychRaportach,
      };

      return wynik;
    }

    /// <summary>
    /// Sprawdza, czy dla zlecenia istnieją otwarte raporty
    /// </summary>
    /// <param name="zlecenie">Zlecenie</param>
    /// <returns>True - jeżeli istnieją raporty, w przeciwnym wypadku false</returns>
    public static bool CzySaOtwarteRaportyDlaZlecenia(XpoZlecenia zlecenie)
    {
      // A report counts as open when its status is anything but Zlozony. Reports are linked to the
      // order through raport.Zlecenie.Zlecenie, so reports of every production sub-order under
      // this order are counted.
      var cnt = zlecenie.Session.Query<XpoRapOper>().Where(raport => raport.Zlecenie.Zlecenie == zlecenie && raport.Status != StatusRaportuOperacji.Zlozony).Count();

      return cnt > 0;
    }

    /// <summary>
    /// Sprawdza, czy zleceniu można dodawać raporty produkcyjne
    /// </summary>
    /// <param name="zlecenie">Zlecenie produkcyjne</param>
    /// <returns>True jeżeli można, false jeżeli nie</returns>
    public static bool CzyMoznaRaportowacZlecenieProdukcyjne(XpoZleceniaProdukcyjne zlecenie)
    {
      // Only state "Z" blocks reporting. Any other state, including null or empty, allows it.
      return zlecenie.StanZlecenia != "Z";
    }
    
    /// <summary>
    /// Tworzy zlecenie operacji i dodaje je do zlecenia
    /// </summary>
    /// <param name="zlecenie">Zlecenie produkcyjne</param>
    /// <param name="operacja">Operacja z zasobu</param>
    /// <param name="iloscOperacji">Ilość operacji do dodania</param>
    /// <returns></returns>
    public static XpoZleceniaOperacje DodajOperacjeDoZlecenia(XpoZleceniaProdukcyjne zlecenie, XpoOperacje operacja, decimal iloscOperacji)
    {
      var manager = new OperacjeZleceniaSerwis(zlecenie.Session);
      var operacjaOut = manager.DodajOperacjeDoZlecenia(zlecenie, operacja);
      // The quantity is set after the operation has been created and attached, so it overrides
      // whatever quantity OperacjeZleceniaSerwis gave it.
      operacjaOut.Ilosc = iloscOperacji;

      return operacjaOut;
    }

    /// <summary>
    /// Dodaje towar do listy towarów dla zlecenia na podstawie składnika zlecenia
    /// </summary>
    /// <param name="skladnik">Składnik zlecenia</param>
    /// <param name="zlecenie">Zlecenie do którego dodawany jest towar</param>
    /// <param name="session">Sesja</param>
    /// <returns></returns>
    public static TowarZlecenia DodajTowarZlecenieDoZlecenia(XpoZleceniaSkladniki skladnik, XpoZlecenia zlecenie, Session session)
    {
      TowarZlecenia towarZlecenia = null;
      var towar = skladnik.Towar;
      // Returns null when there is no order or the component has no goods. Nothing is created in
      // that case.
      if (zlecenie != null && towar != null)
      {
        // An existing entry is reused, so calling this again for the same component creates no
        // duplicate.
        towarZlecenia = WyszukujTowarZlecenia(skladnik);
        if (towarZlecenia == null)
        {
          towarZlecenia = new TowarZlecenia(session, towar, skladnik);
          towarZlecenia.Save();
        }
      }

      return towarZlecenia;
    }

    /// <summary>
    /// Dodaje towar do listy towarów dla zlecenia
    /// </summary>
    /// <param name="argTowar">Towar do dodania</param>
    /// <param name="zlecenie">Zlecenie</param>
    /// <param name="session">Sesja bazy danych</param>
    /// <returns>Utworzony lub pobrany towar</returns>
    public static TowarZlecenia DodajTowarZlecenieDoZlecenia(XpoTowary argTowar, XpoZlecenia zlecenie, Session session)
    {
      TowarZlecenia towarZlecenia = null;
      // A null order gives null. If the goods already appear in the order's list, that entry is
      // returned and nothing new is created.
      if (zlecenie != null)
      {
        towarZlecenia = WyszukujTowarZlecenia(argTowar, zlecenie);
        if (towarZlecenia == null)
        {
          towarZlecenia = new TowarZlecenia(session, argTowar, zlecenie);
          towarZlecenia.Save();
        }
      }
      return towarZlecenia;
    }

    /// <summary>
    /// Udostępnia zleceniu wszystkie jego towary na podstawie jego składników
    /// </summary>
    /// <param name="zlecenie">Zlecenie</param>
    /// <param name="session">Sesja bazy danych</param>
    public static void InicjalizujTowaryZleceniaDlaZlecenia(XpoZlecenia zlecenie, Session session)
    {
      foreach (var skladnik in zlecenie.Skladniki)
      {
        // Components without goods are skipped. The main product is then added separately if it is
        // not already among the goods.
        if (skladnik.Towar != null)
        {
          DodajTowarZlecenieDoZlecenia(skladnik, zlecenie, session);
        }
      }
      SprawdzCzyJestTowarZleceniaDlaProduktuGlownego(zlecenie, session);
    }

    /// <summary>
    /// Sprawdza, czy w zleceniu jest dodany towar zlecenia dla produktu głównego. 
    /// Jeżeli nie to go dodaje.
    /// </summary>
    /// <param name="zlecenie">Zlecenie</param>
    /// <param name="session">Sesja bazy danych</param>
    public static void SprawdzCzyJestTowarZleceniaDlaProduktuGlownego(XpoZlecenia zlecenie, Session session)
    {
      if (zlecenie.ProduktGlowny != null)
      {
        var towarZlecenia = WyszukujTowarZlecenia(zlecenie.ProduktGlowny, zlecenie);
        if (towarZlecenia == null)
        {
          DodajTowarZlecenieDoZlecenia(zlecenie.ProduktGlowny, zlecenie, session);
        }
      }
    }

    /// <summary>
    /// Ustala pracownika dla wskazanego zlecenia.
    /// </summary>
    /// <param name="zlecenieProdukcyjne">Zlecenie</param>
    /// <param name="pracownik">Pracownik</param>
    public static void PrzypiszPracownikaDoZlecenia(XpoZleceniaProdukcyjne zlecenieProdukcyjne, Pracownik pracownik)
    {}

    /// <summary>
    /// Sprawdza, czy dany towar znajduje się na liście towarów w zleceniu
    /// </summary>
    /// <param name="zlecenie">Zlecenie dla którego sprawdzany jest towar</param>
    /// <param name="argTowar">Towar do sprawdzenia</param>
    /// <returns></returns>
    public static bool SprawdzCzyTowarJesJuzWZleceniu(XpoZlecenia zlecenie, XpoTowary argTowar)
    {
      var rtn = false;
      // Compares by Oid rather than by reference, so entries loaded through different objects
      // still match. Each entry must have non-null Towar.
      foreach (var towarZlecenia in zlecenie.Towary)
      {
        if (towarZlecenia.Towar.Oid == argTowar.Oid)
        {
          rtn = true;
          break;
        }
      }
      return rtn;
    }

    /// <summary>
    /// Wylicza numer dla wskazanego zlecenia
    /// </summary>
    /// <param name="zlecenie">Zlecenie</param>
    /// <returns>Numer zlecenia</returns>
    public static string WyliczNumerZlecenia(XpoZlecenia zlecenie)
    {
      return ZleceniaSerwis.NumeryZlecenSerwis.ZwrocNumerZlecenia(zlecenie);
    }

    /// <summary>
    /// Sprawdza, czy wskazany numer dla wskazanego zlecenia jest unikalny
    /// </summary>
    /// <param name="zlecenie">Zlecenie</param>
    /// <param name="nr">Numer zlecenia</param>
    /// <returns>True - jeżeli unikalne, w przeciwnym wypadku false</returns>
    public static bool ZwalidujNumerZlecenia(XpoZlecenia zlecenie, int nr)
    {
      object count;
      // A separate ADO.NET connection is opened here, outside the XPO session. Unsaved changes in
      // the session are not visible to this query.
      using (var baza = new SqlConnection(Db.SqlConnStr))
      {
        var command = new SqlCommand();
        command.Connection = baza;
        command.CommandType = System.Data.CommandType.Text;
        // The database name is inserted with string.Format because it cannot be passed as a
        // parameter. All the values are bound as parameters.
        command.CommandText = string.Format(
          @"
                    SELECT nr AS numer
                     FROM [{0}].dbo.xpozlecenia
                    WHERE Nr = @nr
                      AND Poziom = 1
                      AND TypZlecenia = @typ
                      AND Rok = @rok
                      AND Oid <> @oid
                      AND GCRecord IS null
			    ",
          Alrizo.Baza.Db.SqlBaza);
        command.Parameters.AddWithValue("@nr", nr);
        // A null order type is compared as an empty string, because a SQL comparison with NULL
        // would never match.
        command.Parameters.AddWithValue("@typ", (object)zlecenie.TypZlecenia ?? string.Empty);
        command.Parameters.AddWithValue("@rok", zlecenie.Rok);
        command.Parameters.AddWithValue("@oid", zlecenie.Oid);
        command.Connection.Open();

        // ExecuteScalar returns the first column of the first row, or null when there are no rows.
        // Only the presence of a row matters, not its value.
        count = command.ExecuteScalar();
        command.Dispose();
      }

      if (count == null || count == System.DBNull.Value)
      {
        return true; //jeżeli takiego numeru nie ma to mamy unikalny numer
      }
      return false; //jeżeli sa zlecenia z podanym numerem, oznacza to że taki numer już jest w systemie
    }

    /// <summary>
    /// Metoda wyliczająca kolejny numer w systemie dla wskazanego typu i roku
    /// </summary>
    /// <param name="argTyp">Typ</param>
    /// <param name="argYear">Rok</param>
    /// <returns></returns>
    public static int WyliczKolejnyNumerZlecenia(string argTyp, int argYear)
    {
      return ZleceniaSerwis.NumeryZlecenSerwis.PobierzKolejnyNumerZlecenia(argTyp, argYear);
    }

    /// <summary>
    /// Udostępnia kolekcję egzemplarzy zleceń pasujących dla podanego wyrażenia
    /// </summary>
    /// <param name="zapytanie">Zapytanie, oczekujące podania poprawnego numeru (Note: nazwa pola musi zgadzać się z nazwą właściwości w klasie)</param>
    /// <seealso cref="DevExpress.Data.Filtering.CriteriaOperator.TryParse(string, DevExpress.Data.Filtering.CriteriaOperator[])">OperatorKryterialny.TryParse</seealso>
    /// <returns>Kolekcja egzemplarzy</returns>
    public XPCollection<XpoZlecenia> ZnajdzZleceniaDlaZapytania(CriteriaOperator zapytanie)
    {
      return new XPCollection<XpoZlecenia>(Sesja, zapytanie);
    }

    /// <summary>
    /// Zwraca podzlecenie o wskazanym numerze z podanego zlecenia nadrzędnego
    /// </summary>
    /// <param name="zlecenie">Zlecenie nadrzędne</param>
    /// <param name="numerZleceniaProdukcyjnego">Numer pododzlecenia</param>
    /// <returns>Referencja do zlecenia, null - jeżeli nie znaleziono</returns>
    public XpoZleceniaProdukcyjne ZwrocPodzlecenieDlaZleceniaINumeru(XpoZlecenia zlecenie, int numerZleceniaProdukcyjnego)
    {
      XpoZleceniaProdukcyjne zleceniaProdukcyjneDlaZleceniaINumeru = null;
      // Only sub-orders that have a product can match. When several share the number, the first
      // one in collection order is returned.
      foreach (XpoZleceniaProdukcyjne zlp in zlecenie.ZlecProd)
      {
        if (zlp.Numer == numerZleceniaProdukcyjnego && zlp.Produkt != null)
        {
          zleceniaProdukcyjneDlaZleceniaINumeru = zlp;
          break;
        }
      }

      return zleceniaProdukcyjneDlaZleceniaINumeru;
    }

    /// <summary>
    /// Zwraca zlecenie główne dla podanego numeru zamówienia
    /// </summary>
    /// <param name="numerZlecenia">Numer zlecenia</param>
    /// <param name="sesja">Sesja roboczej bazy danych</param>
    /// <returns>Pierwsze znalezione zlecenie główne o wskazanym numerze</returns>
    public static XpoZlecenia PobierzZlecenieGlownePoNumerze(string numerZlecenia, Session sesja)
    {
      // Searches main-level orders only (Poziom = 1). When several share the number, which one
      // comes first depends on the query's order.
      var res = sesja.Query<XpoZlecenia>().FirstOrDefault(z => z.Numer == numerZlecenia && z.Poziom == 1);
      return res;
    }

    /// <summary>
    /// Pobiera numer magazynu dla wskazanego z towaru zlecenia. 
    /// W przypadku nienalezionego numeru, zwracany jest numer magazynu z towaru.
    /// </summary>
    /// <param name="towar">Towar</param>
    /// <param name="zlecenieProdukcyjne">Zlecenie dla którego sprawdzany jest magazyn</param>
    /// <returns>Numer magazynu</returns>
    public static int PobierzMagazynDlaTowaru(XpoTowary towar, XpoZleceniaProdukcyjne zlecenieProdukcyjne)
    {
      // The goods' own warehouse is the default. The warehouse stored on the order's goods entry
      // overrides it when such an entry exists.
      int magId = towar.MagazynId;
      var towarZlecenia = WyszukujTowarZlecenia(towar, zlecenieProdukcyjne);
      if (towarZlecenia != null)
      {
        magId = towarZlecenia.IdMagazynu;
      }

      return magId;
    }

    /// <summary>
    /// Pobiera numer magazynu dla wskazanego z towaru zlecenia. 
    /// W przypadku nienalezionego numeru, zwracany jest numer magazynu z towaru.
    /// </summary>
    /// <param name="towar">Towar</param>
    /// <param name="zlecenie">Zlecenie dla którego sprawdzany jest magazyn</param>
    /// <returns>Numer magazynu</returns>
    public static int PobierzMagazynDlaTowaru(XpoTowary towar, XpoZlecenia zlecenie)
    {
      int magId = towar.MagazynId;
      var towarZlecenia = WyszukujTowarZlecenia(towar, zlecenie);
      if (towarZlecenia != null)
      {
        magId = towarZlecenia.IdMagazynu;
      }

      return magId;
    }

    /// <summary>
    /// Pobiera numer magazynu dla wskazanego z towaru składnika. 
    /// W przypadku nienalezionego numeru, zwracany jest numer magazynu z towaru.
    /// </summary>
    /// <param name="skladnik">Składnik zlecenia</param>
    /// <returns>Numer magazynu</returns>
    public static int PobierzMagazynDlaTowaru(XpoZleceniaSkladniki skladnik)
    {
      // The component must have goods; a null Towar throws here.
      int magId = skladnik.Towar.MagazynId;
      var towarZlecenia = WyszukujTowarZlecenia(skladnik);
      if (towarZlecenia != null)
      {
        magId = towarZlecenia.IdMagazynu;
      }

      return magId;
    }

    /// <summary>
    /// Metoda wyszukująca w obiekcie skonkretyzowana pozycje składnika dla wskazanego towaru
    /// w zleceniu produkcyjnym
    /// </summary>
    /// <param name="skladnik">Składnik zlecenia</param>
    /// <returns></returns>
    public static TowarZlecenia WyszukujTowarZlecenia(XpoZleceniaSkladniki skladnik)
    {
      var zlecenie = skladnik?.zlecenie;
      TowarZlecenia towarZlecenia = null;
      if (skladnik == null || zlecenie == null)
      {
        return null;
      }

      // A component with Oid 0 or less is treated as not yet saved, so it is not looked up by
      // reference in the order's goods. The lookup falls back to matching by goods.
      if (skladnik.Oid > 0)
      {
        // A goods entry tied to this exact component takes priority over one matched only by
        // goods, so two components with the same goods can keep separate warehouses, deliveries
        // and descriptions.
        towarZlecenia = zlecenie.Towary.Where(t => t.Skladnik != null && t.Skladnik == skladnik).FirstOrDefault();
      }

      if (towarZlecenia == null)
      {
        towarZlecenia = WyszukujTowarZlecenia(skladnik.Towar, zlecenie);
      }
      // The entry is reloaded from the database only when it has no unsaved changes in the
      // session, so pending edits are kept.
      if (towarZlecenia != null && !towarZlecenia.Session.IsObjectToSave(towarZlecenia))
      {
        towarZlecenia.Reload();
      }

      return towarZlecenia;
    }

    /// <summary>
    /// Metoda wyszukująca w obiekcie skonkretyzowana pozycje składnika dla wskazanego towaru
    /// w zleceniu produkcyjnym
    /// </summary>
    /// <param name="towar">Towar</param>
    /// <param name="zlecenieProdukcyjne">Zlecenie dla którego sprawdzany jest magazyn</param>
    /// <returns></returns>
    public static TowarZlecenia WyszukujTowarZlecenia(XpoTowary towar, XpoZleceniaProdukcyjne zlecenieProdukcyjne)
    {
      // Production orders are resolved through their component, so the component-specific entry is
      // preferred.
      var skladnik = PobierzSkladnikZlecenia(towar, zlecenieProdukcyjne);
      if (skladnik == null)
      {
        return null;
      }

      return WyszukujTowarZlecenia(skladnik);
    }

    /// <summary>
    /// Metoda wyszukująca w obiekcie skonkretyzowana pozycje składnika dla wskazanego towaru
    /// w zleceniu produkcyjnym
    /// </summary>
    /// <param name="towar">Towar</param>
    /// <param name="zlecenie">Skanowane zlecenie</param>
    /// <returns></returns>
    public static TowarZlecenia WyszukujTowarZlecenia(XpoTowary towar, XpoZlecenia zlecenie)
    {
      if (towar == null || zlecenie == null)
      {
        return null;
      }

      // Returns the first goods entry whose goods match by Oid. The order's goods entries must all
      // have non-null Towar.
      var zleceniegTowar = zlecenie.Towary.Where(t => t.Towar.Oid == towar.Oid).FirstOrDefault();

      return zleceniegTowar;
    }

    /// <summary>
    /// Metoda pobiera Id dostawy dla wskazanego w zleceniu skłądnika.
    /// </summary>
    /// <param name="skladnik">Składnik zlecenia</param>
    /// <returns>Id dostawy</returns>
    public static int? PobierzIdDostawyDlaTowaru(XpoZleceniaSkladniki skladnik)
    {
      int? idDostawy = null;
      var towarZlecenia = WyszukujTowarZlecenia(skladnik);
      if (towarZlecenia != null)
      {
        idDostawy = towarZlecenia.IdDostawy;
      }
      return idDostawy;
    }

    /// <summary>
    /// Pobiera numer dostawy dla wskazanego z towaru zlecenia. 
    /// W przypadku nienalezionego numeru, zwraca null.
    /// </summary>
    /// <param name="towar">Identyfikator towaru</param>
    /// <param name="zlecenieProdukcyjne">Zlecenie dla którego sprawdzany jest magazyn</param>
    /// <returns>Identyfikator dostawy</returns>
    public static int? PobierzIdDostawyDlaTowaru(XpoTowary towar, XpoZleceniaProdukcyjne zlecenieProdukcyjne)
    {
      int? idDostawy = null;
      var skladnikZleceniaFiltr = PobierzSkladnikZlecenia(towar, zlecenieProdukcyjne);
      if (skladnikZleceniaFiltr != null)
      {
        idDostawy = PobierzIdDostawyDlaTowaru(skladnikZleceniaFiltr);
      }
      return idDostawy;
    }

    /// <summary>
    /// Metoda wyszukująca opis pozycji dla towaru w klozrzystanym zleceniu produkcyjnym
    /// </summary>
    /// <param name="skladnik">Składnik zlecenia</param>
    /// <returns></returns>
    public static string PobierzOpisPozycjiDlaTowaru(XpoZleceniaSkladniki skladnik)
    {
      string opisPozycji = string.Empty;
      var towarZlecenia = WyszukujTowarZlecenia(skladnik);
      if (towarZlecenia != null)
      {
        opisPozycji = towarZlecenia.OpisPozycjiDokumentu;
      }

      return opisPozycji;
    }

    /// <summary>
    /// Pobiera opis pozycji dla wskazanego z towaru zlecenia. 
    /// W przypadku nienalezionego numeru, zwraca pustą wartość.
    /// </summary>
    /// <param name="towar">Towar</param>
    /// <param name="zlecenieProdukcyjne">Zlecenie dla którego sprawdzany jest magazyn</param>
    /// <returns>Opis pozycji</returns>
    public static string PobierzOpisPozycjiDlaTowaru(XpoTowary towar, XpoZleceniaProdukcyjne zlecenieProdukcyjne)
    {
      string opisPozycji = string.Empty;
      var skladnikZleceniaFiltr = PobierzSkladnikZlecenia(towar, zlecenieProdukcyjne);
      if (skladnikZleceniaFiltr != null)
      {
        opisPozycji = PobierzOpisPozycjiDlaTowaru(skladnikZleceniaFiltr);
      }
      return opisPozycji;
    }

    /// <summary>
    /// Metoda pobierająca składnik zlecenia dla wskazanego towaru
    /// </summary>
    /// <param name="towar">Towar</param>
    /// <param name="zlecenieProdukcyjne">Zlecenie dla którego sprawdzany jest magazyn</param>
    /// <returns></returns>
    public static XpoZleceniaSkladniki PobierzSkladnikZlecenia(XpoTowary towar, XpoZleceniaProdukcyjne zlecenieProdukcyjne)
    {
      XpoZleceniaSkladniki skladnikZlecenia = null;

      // Returns the first component whose goods match by Oid, or null. Each component in the
      // collection must have non-null Towar.
      skladnikZlecenia =
        zlecenieProdukcyjne.GetCollSklad().Cast<XpoZleceniaSkladniki>().Where(s => s.Towar.Oid == towar.Oid).FirstOrDefault();

      return skladnikZlecenia;
    }

    /// <summary>
    /// Metoda zwracająca wszystkie zlecenia do realizowanego zamówienia.
    /// </summary>
    /// <param name="zlecenieRealizujace"></param>
    /// <returns></returns>
    public static List<XpoZlecenia> PobierzWszystkieZleceniaDlaRealizowanegoZamowienia(XpoZlecenia zlecenieRealizujace)
    {
      List<XpoZlecenia> zleceniaProdukcyjne = new List<XpoZlecenia>();

      Session sesja = zlecenieRealizujace.Session;
      // The order ID takes priority. The order number is used only when there is no ID. With
      // neither, an empty list is returned.
      if (zlecenieRealizujace.IdZamowienia.HasValue)
      {
        zleceniaProdukcyjne = sesja.Query<XpoZlecenia>().Where(z => z.IdZamowienia == zlecenieRealizujace.IdZamowienia && z.Poziom == 1).ToList();
      }
      else if (!string.IsNullOrEmpty(zlecenieRealizujace.NumerZamowienia))
      {
        zleceniaProdukcyjne = sesja.Query<XpoZlecenia>().Where(z => z.NumerZamowienia == zlecenieRealizujace.NumerZamowienia && z.Poziom == 1).ToList();
      }
      return zleceniaProdukcyjne;
    }

    /// <summary>
    /// Metoda sprawdza czy wszystkie powiązane zlecenia dla realizowanego zamówienia są zrealizowane
    /// </summary>
    /// <param name="zlecenieRealizujace"></param>
    /// <returns></returns>
    public static bool CzyWszystkieZleceniaZamowieniaSaZrealizowane(XpoZlecenia zlecenieRealizujace)
    {
      var zlecenia = PobierzWszystkieZleceniaDlaRealizowanegoZamowienia(zlecenieRealizujace);
      // An empty list gives false, not true. TrueForAll alone would return true for an empty list.
      if (zlecenia.Any())
      {
        return zlecenia.TrueForAll(zl => zl.Status == "Z");
      }
      return false;
    }

    /// <summary>
    /// Metoda wyliczająca datę wysyłki
    /// </summary>
    /// <param name="dataRozpoczecia"></param>
    /// <param name="iloscDni"></param>
    /// <returns></returns>
    public static DateTime WyliczDateWysylki(DateTime dataRozpoczecia, decimal? iloscDni = null)
    {
      var konfigAplikacjiGlobalny = KonfigAplikacjiGlobalny.PobierzKonfig();

      if (iloscDni == null)
      {
        // Without an explicit day count, the global configured number of days is used.
        iloscDni = (decimal)konfigAplikacjiGlobalny.IloscDni;
      }

      var terminRealizacjiZlecenia = dataRozpoczecia.AddDays((double)iloscDni.Value);
      if (konfigAplikacjiGlobalny.PomijajWeekendyPodczasWyliczaniaDatyRealizacjiZlecenia)
      {
        // When weekends are skipped, the business-day result replaces the calendar-day date
        // computed above. Example: 3 days from a Friday gives the next Wednesday instead of
        // Monday.
        terminRealizacjiZlecenia = CzasySerwis.AddBusinessDays(dataRozpoczecia, iloscDni.Value);
      }

      return terminRealizacjiZlecenia;
    }
  }
}
