using DevExpress.Xpo;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele.Operacje;
using NPOI.SS.UserModel;
using System;

namespace Alrizo.Dodatki.KonwerterPlikowImportuJsonXlsx.Modele
{
  /// <summary>
  /// Klasa opisujaca wiersz z danymi skladnika operacji wariantu(skladnika pelnego pozycji operacji gotowej)
  /// </summary>
  public class WierszSkladnikOperacjiWariantu:WierszPodstawa
  {
    /// <summary>
    /// Pole ilosci
    /// </summary>
    private decimal ilosc;

    /// <summary>
    /// Pole ilosci naa partie
    /// </summary>
    private decimal? iloscNaPartie;

    /// <summary>
    /// Pole ilosci procentowej
    /// </summary>
    private decimal? iloscWProcentach;

    /// <summary>
    /// Pole kodu operacji
    /// </summary>
    private string kodOperacji;

    /// <summary>
    /// Pole kodu skladnika
    /// </summary>
    private string kodSkladnik;

    /// <summary>
    /// Pole kodu towaru
    /// </summary>
    private string kodTowaru;

    /// <summary>
    /// Pole nazwy wariantu skladnika
    /// </summary>
    private string nazwaWariantuSkladnika;

    /// <summary>
    /// Pole nazwy wariantu towaru
    /// </summary>
    private string nazwaWariantuTowaru;

    /// <summary>
    /// Pole numeru operacji
    /// </summary>
    private string numerOperacji;

    /// <summary>
    /// Konstruktor domyslny
    /// </summary>
    public WierszSkladnikOperacjiWariantu()
    { 
      // The column layout is: product code and variant, then operation code and number, then the
      // three quantities, then the component code and variant, at indexes 0 to 8.
      NazwyPolINumerKolumny.Add("kodTowaru",0);
      NazwyPolINumerKolumny.Add("nazwaWariantuTowaru",1);
      NazwyPolINumerKolumny.Add("kodOperacji",2);
      NazwyPolINumerKolumny.Add("numerOperacji",3);
      NazwyPolINumerKolumny.Add("ilosc",4);
      NazwyPolINumerKolumny.Add("iloscNaPartie",5);
      NazwyPolINumerKolumny.Add("iloscWProcentach",6);
      NazwyPolINumerKolumny.Add("kodSkladnik",7);
      NazwyPolINumerKolumny.Add("nazwaWariantuSkladnika",8);
    }

    /// <summary>
    /// Wlasciwosc ilosci
    /// </summary>
    public decimal Ilosc
    {
      get
      {
        return ilosc;
      }
      set
      {
        ilosc = value;
      }
    }

    /// <summary>
    /// Wlasciwosc ilosci na partie
    /// </summary>
    public decimal? IloscNaPartie
    {
      get
      {
        return iloscNaPartie;
      }
      set
      {
        iloscNaPartie = value;
      }
    }

    /// <summary>
    /// Wlasciwosc ilosci procentowej
    /// </summary>
    public decimal? IloscWProcentach
    {
      get
      {
        return iloscWProcentach;
      }
      set
      {
        iloscWProcentach = value;
      }
    }

    /// <summary>
    /// Wlasciwosc kodu operacji
    /// </summary>
    public string KodOperacji
    {
      get
      {
        return kodOperacji;
      }
      set
      {
        kodOperacji = value;
      }
    }

    /// <summary>
    /// Wlasciwosc kodu skladnika
    /// </summary>
    public string KodSkladnik
    {
      get
      {
        return kodSkladnik;
      }
      set
      {
        kodSkladnik = value;
      }
    }

    /// <summary>
    /// Wlasciwosc kodu towaru
    /// </summary>
    public string KodTowaru
    {
      get
      {
        return kodTowaru;
      }
      set
      {
        kodTowaru = value;
      }
    }

    /// <summary>
    /// Wlasciwosc nazwy wariantu skladnika
    /// </summary>
    public string NazwaWariantuSkladnika
    {
      get
      {
        return nazwaWariantuSkladnika;
      }
      set
      {
        nazwaWariantuSkladnika = value;
      }
    }

    /// <summary>
    /// Wlasciwosc nazwy wariantu towaru
    /// </summary>
    public string NazwaWariantuTowaru
    {
      get
      {
        return nazwaWariantuTowaru;
      }
      set
      {
        nazwaWariantuTowaru = value;
      }
    }

    /// <summary>
    /// Wlasciwosc numeru operacji
    /// </summary>
    public string NumerOperacji
    {
      get
      {
        return numerOperacji;
      }
      set
      {
        numerOperacji = value;
      }
    }

    /// <summary>
    /// Metoda wczytujaca dane z wiersza
    /// </summary>
    /// <param name="wiersz">wiersz</param>
    public void WczytajDaneZWiersza(IRow wiersz)
    { 
        kodTowaru=GetString(wiersz,NazwyPolINumerKolumny["kodTowaru"]);
        nazwaWariantuTowaru  =GetString(wiersz,NazwyPolINumerKolumny["nazwaWariantuTowaru"]);
        kodOperacji=GetString(wiersz,NazwyPolINumerKolumny["kodOperacji"]);
        numerOperacji=GetString(wiersz,NazwyPolINumerKolumny["numerOperacji"]);
        ilosc=GetDecimal(wiersz,NazwyPolINumerKolumny["ilosc"]);
        // Nullable fields are read so that a missing or blank cell stays null instead of becoming
        // a value.
        iloscNaPartie=GetNullableDecimal(wiersz,NazwyPolINumerKolumny["iloscNaPartie"]);
        iloscWProcentach=GetNullableDecimal(wiersz,NazwyPolINumerKolumny["iloscWProcentach"]);
        kodSkladnik  =GetString(wiersz,NazwyPolINumerKolumny["kodSkladnik"]);
        nazwaWariantuSkladnika=GetString(wiersz,NazwyPolINumerKolumny["nazwaWariantuSkladnika"]);        
    }

    /// <summary>
    /// Metoda ladujaca dane do wiersza
    /// </summary>
    /// <param name="wiersz">wiersz</param>
    public void ZaladujDaneDoWiersza(IRow wiersz)
    { 
      wiersz.GetCell(NazwyPolINumerKolumny["kodTowaru"]).SetCellValue(kodTowaru);
      wiersz.GetCell(NazwyPolINumerKolumny["nazwaWariantuTowaru"]).SetCellValue(nazwaWariantuTowaru );
      wiersz.GetCell(NazwyPolINumerKolumny["kodOperacji"]).SetCellValue(kodOperacji);
      wiersz.GetCell(NazwyPolINumerKolumny["numerOperacji"]).SetCellValue(numerOperacji);
      wiersz.GetCell(NazwyPolINumerKolumny["ilosc"]).SetCellValue(Convert.ToDouble(ilosc));
      // Null quantities leave the cell untouched instead of writing 0. This keeps "not set" apart
      // from zero when the file is read back.
      if (iloscNaPartie != null)
      {
        wiersz.GetCell(NazwyPolINumerKolumny["iloscNaPartie"]).SetCellValue(Convert.ToDouble(iloscNaPartie));
      }
      if (iloscWProcentach != null)
      {
        wiersz.GetCell(NazwyPolINumerKolumny["iloscWProcentach"]).SetCellValue(Convert.ToDouble(iloscWProcentach));
      }
      wiersz.GetCell(NazwyPolINumerKolumny["kodSkladnik"]).SetCellValue(kodSkladnik);
      // An empty variant name is skipped so that the cell keeps whatever the template row already
      // holds.
      if (!String.IsNullOrEmpty(nazwaWariantuSkladnika))
      {
        wiersz.GetCell( NazwyPolINumerKolumny["nazwaWariantuSkladnika"]).SetCellValue( nazwaWariantuSkladnika);
      }
    }

    /// <summary>
    /// Metoda ladujaca dane skladnika
    /// </summary>
    /// <param name="skladnikOperacjiWariantu">skladnik operacji wariantu</param>
    public void ZaladujDaneSkladnika(SkladnikOperacjiWariantu skladnikOperacjiWariantu)
    { 
      // Operacja itself is not checked, only its product, variant and operation, so a component
      // without an operation cannot be loaded.
      if (skladnikOperacjiWariantu.Operacja.Towar != null)
      {
        kodTowaru   = skladnikOperacjiWariantu.Operacja.Towar.Kod;
      }
      if (skladnikOperacjiWariantu.Operacja.Wariant != null)
      {
        nazwaWariantuTowaru = skladnikOperacjiWariantu.Operacja.Wariant.Nazwa;
      }
      if (skladnikOperacjiWariantu.Operacja.Operacja != null)
      {
        kodOperacji = skladnikOperacjiWariantu.Operacja.Operacja.Symbol;
      }
      // The operation number is copied even when the operation reference above is null.
      numerOperacji = skladnikOperacjiWariantu.Operacja.NrOperacji;
      ilosc = skladnikOperacjiWariantu.Ilosc;
      iloscNaPartie =skladnikOperacjiWariantu.IloscNaPartie;
      iloscWProcentach=skladnikOperacjiWariantu.IloscWProcentach;
      // The component item has no null check and must be present.
      kodSkladnik = skladnikOperacjiWariantu.Skladnik.Kod;
      // Both a null variant and an empty name leave the component variant name unset, which
      // matches the write-side rule of skipping empty names.
      if (skladnikOperacjiWariantu.Wariant!= null &&
          !string.IsNullOrEmpty( skladnikOperacjiWariantu.Wariant.Nazwa))
      {
        nazwaWariantuSkladnika = skladnikOperacjiWariantu.Wariant.Nazwa;
      }
    }
  }
}
