using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Zlecenia;

namespace Alrizo.Baza.Serwisy.Zlecenia
{
  /// <summary>
  /// Sluzy do odczytu i oczyszczania skladow zlecen, aby pozbyc sie pustych wpisow w skladzie
  /// </summary>
  public class SkladoweZleceniaSerwis
  {
    /// <summary>
    /// Metoda wyliczajaca skladowe zlecenia, tak zeby grupy krzewic mozna bylo obsluzyc w widoku drzewa
    /// </summary>
    /// <param name="zlecenie">Zlecenie do odczytu</param>
    /// <param name="funkcjaFiltrujaca">Funkcja filtrujaca, aby ukryc konkretne pozycje skladu zlecenia</param>
    /// <returns>Lista sladnikow zlecenia, gotowa do wyswietlenia w drzewie</returns>
    public List<SkladnikZlecenia> WyliczSkladoweZlecenia(XpoZlecenia zlecenie, Func<XpoZleceniaSkladniki, bool> funkcjaFiltrujaca = null)
    {
      // Returns a flat list in depth-first order: each production node is followed by its
      // operations, then its sub-orders. Parent and child links are kept on the nodes for building
      // the tree.
      List<SkladnikZlecenia> wynik = new List<SkladnikZlecenia>();
      SkladnikZlecenia ostatniaDodanaOperacja = null;
      if (zlecenie.ZlecenieGlowne != null)
      {
        SkladnikZlecenieProdukcyjne skladZlecenia = new SkladnikZlecenieProdukcyjne(zlecenie.ZlecenieGlowne, ostatniaDodanaOperacja);
        wynik.Add(skladZlecenia);
        wynik.AddRange(skladZlecenia.PodrzedneSkladniki);
        ostatniaDodanaOperacja = skladZlecenia;
      }
      
      foreach (var skl in zlecenie.Skladniki)
      {
        // The filter returns true for components to hide. A hidden component also hides everything
        // beneath it.
        if (funkcjaFiltrujaca == null || !funkcjaFiltrujaca(skl))
        {
          // Only top-level components with a department on their production order start a branch.
          // Deeper ones are reached through recursion.
          if (skl.SkladnikNadrzedny == null)
          {
            if (skl.Zlecprod?.Wydzial != null)
            {
              wczytajOperacjeSkladnika(skl, ostatniaDodanaOperacja, wynik, funkcjaFiltrujaca);
            }
          }
        }
      }

      return wynik;
    }

    private static void wczytajOperacjeSkladnika(XpoZleceniaSkladniki skladnik, SkladnikZlecenia nastepnaOperacja, List<SkladnikZlecenia> skladoweZlecenia, Func<XpoZleceniaSkladniki, bool> funkcjaFiltrujaca = null)
    {
      // Each node is linked to the given parent. Its own operations are added right after it in
      // the flat list.
      SkladnikZlecenieProdukcyjne skladZlecenia = new SkladnikZlecenieProdukcyjne(skladnik.Zlecprod, nastepnaOperacja);
      skladoweZlecenia.Add(skladZlecenia);
      skladoweZlecenia.AddRange(skladZlecenia.PodrzedneSkladniki);
      nastepnaOperacja = skladZlecenia;
      foreach (XpoZleceniaSkladniki skl in skladnik.Skladniki)
      {
        if (funkcjaFiltrujaca == null || !funkcjaFiltrujaca(skl))
        {
          // Child components without a production order are skipped along with their own subtree.
          if (skl.Zlecprod != null)
          {
            wczytajOperacjeSkladnika(skl, nastepnaOperacja, skladoweZlecenia, funkcjaFiltrujaca);
          }
        }
      }
    }


    /// <summary>
    /// Abstrakcyjny multifunkcyjny element, moze byc skladnikiem zlecenia produkcyjnego lub operacja
    /// </summary>
    public abstract class SkladnikZlecenia
    {

      /// <summary>
      /// Nadrzedny skladnik zlecenia
      /// </summary>
      public SkladnikZlecenia NadrzednySkladnik { get; set; }
      /// <summary>
      /// Podrzedne skladniki zlecenia
      /// </summary>
      public List<SkladnikZlecenia> PodrzedneSkladniki { get; set; }
      /// <summary>
      /// Ilosc potrzebna do realizacji tego skladnika
      /// </summary>
      public decimal Ilosc { get; set; }
      /// <summary>
      /// Czas jednostkowy realizacji tego skladnika
      /// </summary>
      public TimeSpan CzasJednostkowy { get; set; }
      /// <summary>
      /// Czas sumaryczny realizacji tego skladnika
      /// </summary>
      public TimeSpan CzasSumaryczny { get; set; }
    }

    /// <summary>
    /// Skladnik reprezentujacy zlecenie produkcyjne
    /// </summary>
    public class SkladnikZlecenieProdukcyjne : SkladnikZlecenia
    {
      /// <summary>
      /// Zleceniu produkcyjne ktore mozna wykonac w ramach obecnego zlecenia
      /// </summary>
      public XpoZleceniaProdukcyjne ZlecenieProdukcyjne { get; set; }

      /// <summary>
      /// Konstruktor obiektu skladnika zlecenia
      /// </summary>
      /// <param name="zlecenieProdukcyjne">Zlecenie produkcyjne ktore mozna zrealizowac w ramach obecnego zlecenia</param>
      /// <param name="rodzic">Nadrzedny skladnik</param>
      public SkladnikZlecenieProdukcyjne(XpoZleceniaProdukcyjne zlecenieProdukcyjne, SkladnikZlecenia rodzic)
      {
        ZlecenieProdukcyjne = zlecenieProdukcyjne;
        NadrzednySkladnik = rodzic;
        if (rodzic != null)
        {
          // The parent's child list must already exist. The parent's constructor creates it before
          // any child is built.
          rodzic.PodrzedneSkladniki.Add(this);
        }
        Ilosc = zlecenieProdukcyjne.Ilosc;
        PodrzedneSkladniki = new List<SkladnikZlecenia>();
        // The unit time starts from this order's own set-up and unit times. Each operation's unit
        // time is then added to it.
        CzasJednostkowy = CzasySerwis.WyliczCzasJednostkowy(zlecenieProdukcyjne.Tpz, zlecenieProdukcyjne.Tj, Ilosc);
        foreach (XpoZleceniaOperacje xzo in zlecenieProdukcyjne.Operacje.Cast<XpoZleceniaOperacje>())
        {
          SkladnikZlecenieProdukcyjneOperacja skladOperacji = new SkladnikZlecenieProdukcyjneOperacja(xzo, this);
          PodrzedneSkladniki.Add(skladOperacji);
          CzasJednostkowy = CzasJednostkowy.Add(skladOperacji.CzasJednostkowy);
        }
      }
    }

    /// <summary>
    /// Skladnik reprezentujacy operacje, ktora mozna wykonac w ramach konkretnego zlecenia
    /// </summary>
    public class SkladnikZlecenieProdukcyjneOperacja : SkladnikZlecenia
    {
      /// <summary>
      /// Wskaznik do dokladnej konfiguracji operacji
      /// </summary>
      public XpoZleceniaOperacje ZlecenieProdukcyjneOperacja { get; set; }

      /// <summary>
      /// Konstruktor skladnika tworzacego wyplaszczony model danych, aby ułatwic import do drzewa/tabelki
      /// </summary>
      /// <param name="operacja">Wskaznik do konkretnej operacji</param>
      /// <param name="rodzic">Odwolanie do nadrzednego skladnika</param>
      public SkladnikZlecenieProdukcyjneOperacja(XpoZleceniaOperacje operacja, SkladnikZlecenia rodzic)
      {
        PodrzedneSkladniki = new List<SkladnikZlecenia>();
        ZlecenieProdukcyjneOperacja = operacja;
        NadrzednySkladnik = rodzic;
        // The operation quantity is scaled by the parent's quantity. Example: a parent quantity of
        // 10 and 2 operations per unit gives 20.
        Ilosc = rodzic.Ilosc * operacja.Ilosc;
        CzasJednostkowy = CzasySerwis.WyliczCzasJednostkowy(operacja.Tpz, operacja.Tj * operacja.Ilosc, rodzic.Ilosc);
        // The total is the run time for the scaled quantity plus the set-up time counted once.
        // Example: Tj 0.5, quantity 20 and Tpz 15 give the work time of 10 plus that of 15.
        CzasSumaryczny = CzasySerwis.WyliczCzasPracy(Ilosc * operacja.Tj) + CzasySerwis.WyliczCzasPracy(operacja.Tpz);
      }
    }
  }
}
