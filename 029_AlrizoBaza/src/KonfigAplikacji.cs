/*
 * Holds the application's settings in one object, gives them defaults in the constructors, then
 * overlays them from an XML string stored through XpoKonfiguracja under the key "KonfigOgolny" and
 * an operator name, and writes them back the same way. PobierzKonfig hands out one shared instance
 * for the operator in Db.Mag.Operator, while PobierzKonfigDlaOperatora builds a new, uncached
 * instance for a named operator. Each instance opens its own XPO session in its constructor and
 * uses it for both loading and saving. Many property setters raise ZmianaKonfiguracji after
 * storing a value. zserialzujSie and zdesarializujSie must agree on element names and, for fonts,
 * on child order, while an element missing from the stored text leaves the default in place.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using DevExpress.Xpo;
using System.Xml;
using System.Xml.XPath;
using Alrizo.Types;
using Alrizo.Baza.Tabele;

namespace Alrizo.Baza
{
    ///<summary>
    ///Konfiguracja głównej aplikacji. Klasa udostępnia konfiguracje aplikacji i jej elementów oraz zapis do bazy danych
    ///</summary>
   public class KonfigAplikacji
   {
      /// <summary>
      /// Handler type for the change notification; it carries no arguments, so a listener learns
      /// only that something changed and must read the properties it cares about again.
      /// </summary>
      public delegate void DelZmianaKonfiguracji();
      /// <summary>
      /// Raised by the setters that check it for null, after the new value is stored and even when
      /// the value is the same as before. It is null during construction, so values the loader
      /// assigns through properties notify nobody.
      /// </summary>
      public event DelZmianaKonfiguracji ZmianaKonfiguracji;

      /// <summary>
      /// The sixteen expression-bodied properties from here down only read and write their backing
      /// fields; none of them raises ZmianaKonfiguracji, so listeners see their changes only after
      /// reading them again.
      /// </summary>
      public bool CzyEdycjaRw { get => czyEdycjaRw; set => czyEdycjaRw = value; }
      public bool CzyFiltrAgregowanych { get => czyFiltrAgregowanych; set => czyFiltrAgregowanych = value; }
      public bool CzyBilansStan { get => czyBilansStan; set => czyBilansStan = value; }
      /// <summary>
      /// Backed by czyBrakiKooperBezPracy, which is saved and loaded under an element with the
      /// field's own name.
      /// </summary>
      public bool CzyBrakiKooperBezPracy { get => czyBrakiKooperBezPracy; set => czyBrakiKooperBezPracy = value; }
      /// <summary>
      /// Stored as raw text in the element listaMagazynowBilansu and read back unchanged; the field
      /// starts as an empty string, and an empty element also reads back as an empty string.
      /// </summary>
      public string ListaMagazynowBilansu { get => listaMagazynowBilansu; set => listaMagazynowBilansu = value; }
      public bool CzyUjemneSkladniki { get => czyUjemneSkladniki; set => czyUjemneSkladniki = value; }
      public bool CzyUslugi { get => czyUslugi; set => czyUslugi = value; }
      /// <summary>
      /// Saved with int.ToString and read back with Convert.ToInt32; it is 0 unless the stored text
      /// sets it.
      /// </summary>
      public int WzorzecWydrukuKartyZlecenia { get => wzorzecWydrukuKartyZlecenia; set => wzorzecWydrukuKartyZlecenia = value; }
      /// <summary>
      /// Starts at 100 from the field initializer; stored text that is not a valid Int32 makes the
      /// load throw.
      /// </summary>
      public int MaksymalnaIloscZlecenEkspresu { get => maksymalnaIloscZlecenEkspresu; set => maksymalnaIloscZlecenEkspresu = value; }
      public bool CzyRozneDatyOperacji { get => czyRozneDatyOperacji; set => czyRozneDatyOperacji = value; }
      public bool CzyParametryBilansu { get => czyParametryBilansu; set => czyParametryBilansu = value; }
      public bool CzyKopiowacNazweOperacjiDoOpisu { get => czyKopiowacNazweOperacjiDoOpisu; set => czyKopiowacNazweOperacjiDoOpisu = value; }
      public bool CzyPokazacKategorieWRaportowaniu { get => czyPokazacKategorieWRaportowaniu; set => czyPokazacKategorieWRaportowaniu = value; }
      public bool CzyWspolnaKategoriaWRaportowaniu { get => czyWspolnaKategoriaWRaportowaniu; set => czyWspolnaKategoriaWRaportowaniu = value; }
      public bool CzyWczytywacZamowieniaDoDostawcow { get => czyWczytywacZamowieniaDoDostawcow; set => czyWczytywacZamowieniaDoDostawcow = value; }
      public bool PokazujPodpowiedzi { get => pokazujPodpowiedzi; set => pokazujPodpowiedzi = value; }

      /// <summary>
      /// Every notifying property follows the same pattern: assign the field first, then raise
      /// ZmianaKonfiguracji, so a listener that reads the property inside its handler already sees
      /// the new value.
      /// </summary>
      public bool PelnaListaZamowien
      {
         get
         {
            return pelnaListaZamowien;
         }
         set
         {
            pelnaListaZamowien = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Not part of the saved XML: each constructor sets it to DateTime.Now.Year, so a value set
      /// here lasts only as long as this object.
      /// </summary>
      public int AktualnyRok
      {
         get
         {
            return aktualnyRok;
         }
         set
         {
            aktualnyRok = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Persisted under the element name ekranZlecenGrupowanie rather than the field name, and
      /// both the writer and the reader use that name.
      /// </summary>
      public bool Grupowanie
      {
         get
         {
            return grupowanie;
         }
         set
         {
            grupowanie = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      
      /// <summary>
      /// Persisted under the element name ekranZlecenFiltrowanie; the setter notifies listeners,
      /// but the loader writes the field directly.
      /// </summary>
      public bool Filtrowanie
      {
         get
         {
            return filtrowanie;
         }
         set
         {
            filtrowanie = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }

      /// <summary>
      /// The loader assigns this through the property, not the field, so the setter runs during
      /// construction; no listener exists yet, so nothing is raised.
      /// </summary>
      public bool WysylkaDoZamkniecia
      {
         get
         {
            return this.wysylkaDoZamkniecia;
         }
         set
         {
            this.wysylkaDoZamkniecia = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      
      /// <summary>
      /// Persisted under the element name ekranZlecenTrojkacikiFiltrowania, which differs from both
      /// the property and the field name; renaming either side breaks the round trip of stored
      /// configs.
      /// </summary>
      public bool ZawansowaneFiltrowanie
      {
         get
         {
            return zawansowaneFiltrowanie;
         }
         set
         {
            zawansowaneFiltrowanie = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Width value with a default of 40, saved under ekranZlecenSzerokocKolumnWydzialy.
      /// </summary>
      public int SzerokoscKolumnWydzialy
      {
         get
         {
            return szerokoscKolumnWydzialy;
         }
         set
         {
            // Zero is accepted and -1 throws a plain Exception before the field changes, so no
            // event is raised. This check runs only here; the loader writes
            // szerokoscKolumnWydzialy directly from stored text.
            if(value < 0)
               throw new Exception("Błędna wartość szerokości kolumn");
            szerokoscKolumnWydzialy = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Starts as SystemColors.ActiveCaption. Once saved, it is stored as a fixed ARGB number and
      /// reloads as that number, not as the system colour.
      /// </summary>
      public Color WybranyRekordTlo
      {
         get
         {
            return wybranyRekordTlo;
         }
         set
         {
            wybranyRekordTlo = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// The twelve order colours below are grouped by state (nieprzydzielone, przydzielone,
      /// zrealizowane), each with text, selected text, background and selected background. They are
      /// saved as ToArgb integers and rebuilt with Color.FromArgb.
      /// </summary>
      public Color ZleceniaNiePrzydzieloneTekst
      {
         get
         {
            return zleceniaNiePrzydzieloneTekst;
         }
         set
         {
            zleceniaNiePrzydzieloneTekst = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Defaults to Color.White in both constructors; like the other colours, the setter raises
      /// ZmianaKonfiguracji on every assignment.
      /// </summary>
      public Color ZleceniaNiePrzydzieloneTekstZaznaczony
      {
         get
         {
            return zleceniaNiePrzydzieloneTekstZaznaczony;
         }

         set
         {
            zleceniaNiePrzydzieloneTekstZaznaczony = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Defaults to Color.White, so unassigned orders start as black text on white.
      /// </summary>
      public Color ZleceniaNiePrzydzieloneTlo
      {
         get
         {
            return zleceniaNiePrzydzieloneTlo;
         }
         set
         {
            zleceniaNiePrzydzieloneTlo = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Defaults to Color.Violet, the only state whose selected background differs from its normal
      /// one in the constructor defaults.
      /// </summary>
      public Color ZleceniaNiePrzydzieloneTloZaznaczone
      {
         get
         {
            return zleceniaNiePrzydzieloneTloZaznaczone;
         }
         set
         {
            zleceniaNiePrzydzieloneTloZaznaczone = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Defaults to Color.White, paired with a Color.Blue background.
      /// </summary>
      public Color ZleceniaPrzydzieloneTekst
      {
         get
         {
            return zleceniaPrzydzieloneTekst;
         }
         set
         {
            zleceniaPrzydzieloneTekst = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      public Color ZleceniaPrzydzieloneTekstZaznaczony
      {
         get
         {
            return zleceniaPrzydzieloneTekstZaznaczony;
         }
         set
         {
            zleceniaPrzydzieloneTekstZaznaczony = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Both the normal and the selected background default to Color.Blue.
      /// </summary>
      public Color ZleceniaPrzydzieloneTlo
      {
         get
         {
            return zleceniaPrzydzieloneTlo;
         }
         set
         {
            zleceniaPrzydzieloneTlo = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      public Color ZleceniaPrzydzieloneTloZaznaczone
      {
         get
         {
            return zleceniaPrzydzieloneTloZaznaczone;
         }
         set
         {
            zleceniaPrzydzieloneTloZaznaczone = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Defaults to Color.White on a Color.DarkBlue background.
      /// </summary>
      public Color ZleceniaZrealizowaneTekst
      {
         get
         {
            return zleceniaZrealizowaneTekst;
         }
         set
         {
            zleceniaZrealizowaneTekst = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      public Color ZleceniaZrealizowaneTekstZaznaczony
      {
         get
         {
            return zleceniaZrealizowaneTekstZaznaczony;
         }
         set
         {
            zleceniaZrealizowaneTekstZaznaczony = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// Both the normal and the selected background default to Color.DarkBlue.
      /// </summary>
      public Color ZleceniaZrealizowaneTlo
      {
         get
         {
            return zleceniaZrealizowaneTlo;
         }
         set
         {
            zleceniaZrealizowaneTlo = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      public Color ZleceniaZrealizowaneTloZaznaczone
      {
         get
         {
            return zleceniaZrealizowaneTloZaznaczone;
         }
         set
         {
            zleceniaZrealizowaneTloZaznaczone = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// The setter keeps the caller's Font object itself, not a copy, so that object must stay
      /// undisposed while this config or zserialzujSie reads it. Only family name, bold, italic,
      /// underline and size are saved.
      /// </summary>
      public Font CzcionkaAplikacji
      {
         get
         {
            return czcionkaAplikacji;
         }
         set
         {
            czcionkaAplikacji = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }      
      }
      /// <summary>
      /// Defaults to Courier New 9; saved and restored the same way as CzcionkaAplikacji, under the
      /// element czcionkaStruktur.
      /// </summary>
      public Font CzcionkaStruktur
      {
         get
         {
            return czcionkaStruktur;
         }
         set
         {
            czcionkaStruktur = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }      
      }
      /// <summary>
      /// Defaults to Tahoma 9 rather than Courier New; saved under czcionkaGlobalna.
      /// </summary>
      public Font CzcionkaGlobalna
      {
         get
         {
            return czcionkaGlobalna;
         }
         set
         {
            czcionkaGlobalna = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }      
      }
      /// <summary>
      /// The three text colours all default to Color.Black and are saved as ARGB integers, like the
      /// order colours.
      /// </summary>
      public Color KolorTekstuAplikacji
      {
         get
         {
            return kolorTekstuAplikacji;
         }
         set
         {
            kolorTekstuAplikacji = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }      
      }
      public Color KolorTekstuStruktur
      {
         get
         {
            return kolorTekstuStruktur;
         }
         set
         {
            kolorTekstuStruktur = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }      
      }
      public Color KolorTekstuGlobalny
      {
         get
         {
            return kolorTekstuGlobalny;
         }
         set
         {
            kolorTekstuGlobalny = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }      
      }
      /// <summary>
      /// Defaults to "P" from the field initializer; saved and loaded as plain text with no check
      /// on its content.
      /// </summary>
      public string DomyslnyTypZlecenia
      {
         get
         {
            return domyslnyTypZlecenia;
         }
         set
         {
            domyslnyTypZlecenia = value;
            if(ZmianaKonfiguracji != null)
               ZmianaKonfiguracji();
         }
      }
      /// <summary>
      /// The loader assigns this through the property, so the setter runs while constructing;
      /// ZmianaKonfiguracji is still null then.
      /// </summary>
      public bool PokazujOknoEdycjiPrzedWydrukiemKartyZlecenia 
      { 
         get { 
               return _pokazujOknoEdycjiPrzedWydrukiemZlecenia; 
             }
         set {
               _pokazujOknoEdycjiPrzedWydrukiemZlecenia = value;
               if (ZmianaKonfiguracji != null)
                     ZmianaKonfiguracji();
             }
      }
      /// <summary>
      /// Plain auto-properties with no notification; both are written as text nodes and read back
      /// as strings, and an element with no child text reads back as an empty string.
      /// </summary>
      public string WybranySkinName { get; set; }
      public string WybranaPaletaKolorow { get; set; }
      
      /// <summary>
      /// The public fields from here on are read and written directly by callers and the loader; no
      /// event is raised when they change.
      /// </summary>
      public bool wyswietlajKomRaportWystawionoDokument = true;
      /// <summary>
      /// Saved as the enum member's name via Convert.ToString and read back with Enum.Parse, so
      /// renaming a member makes stored configs that hold the old name fail to load.
      /// </summary>
      public EnumPytanieOWydrukZleceniaPrzyBilansowaniu wyswietlajPytanieOWydrukZlecenia = EnumPytanieOWydrukZleceniaPrzyBilansowaniu.TRZEBA_PYTAC_O_WYDRUK;
      /// <summary>
      /// Czy wyświetlać komunikat po potwierdzeniu wykonania zlecenia
      /// </summary>
      public bool wyswietlajKomPotwierdzeniaWykonaniaZlecenia = true;
      /// <summary>
      /// Czy wyswietlać komunikat po utworzeniu dokumentu wysyłki
      /// </summary>
      public bool wyswietlajKomUtworzeniaDokumentuWysylki = true;
      /// <summary>
      /// Czy wyświetlać komunikat o wygenerowaniu raportu po zmianie na WZ 
      /// </summary>
      public bool wyswietlajKomRaportWysylkiZlecenPoZmianieNaWz = true;
      /// <summary>
      /// Defaults to true and is saved and loaded under the same element name as the field.
      /// </summary>
      public bool wyswietlajKomCzyPrzydzielicPracownika = true;
      /// <summary>
      /// Defaults to true; saved and loaded under its own field name like the other message flags.
      /// </summary>
      public bool wyswietlajPytajOKopiowanieStrukturyPrzyZmianieNaProdukt = true;
      /// <summary>
      /// Czy wyświetlać komunikat o wybraniu wszystkich surowców w dokumencie RW lub PW
      /// </summary>
      public bool komunikatSaWszystkieSurowce = true;

      #region Dane
      ///<summary>
      ///Pokaż pełną listę zamówień
      ///</summary>
      private bool pelnaListaZamowien;
      ///<summary>
      ///Przechowuje aktualny rok
      ///</summary>
      private int aktualnyRok;
      ///<summary>
      ///Włącza/wyłącza grupowanie w ekranie zleceń
      ///</summary>
      private bool grupowanie = true;
      ///<summary>
      ///Włącza/wyłącza filtrowanie w ekranie zleceń
      ///</summary>
      private bool filtrowanie = true;
      ///<summary>
      ///Zawansowane filtrowanie w kolumnach wydziałów ekranu zleceń
      ///</summary>
      private bool zawansowaneFiltrowanie = true;
      /// <summary>
      /// Czy wyświetlać także zakończone zlecenia produkcyjne (bez filtra dla działu)
      /// </summary>>
      public bool WyswietlajZakonczoneZlecenia;
      /// <summary>
      /// Czy włączony moduł wysyłki do zamknięcia
      /// </summary>
      private bool wysylkaDoZamkniecia;

      /// <summary>
      /// Szerokość kolumny wydzialów
      /// </summary>
      private int szerokoscKolumnWydzialy = 40;
      /// <summary>
      /// Kolor tekstu w zleceniach nieprzydzielonych
      /// </summary>
      private Color zleceniaNiePrzydzieloneTekst;
      /// <summary>
      /// Kolor tekstu w zleceniach nieprzydzielonych
      /// </summary>
      private Color zleceniaNiePrzydzieloneTekstZaznaczony;
      /// <summary>
      /// Kolor tła w zleceniach nieprzydzielonych
      /// </summary>
      private Color zleceniaNiePrzydzieloneTlo;
      /// <summary>
      /// Kolor zaznaczonego tła w zleceniach nieprzydzielonych
      /// </summary>
      private Color zleceniaNiePrzydzieloneTloZaznaczone;
      /// <summary>
      /// Kolor tekstu w zleceniach przydzielonych
      /// </summary>
      private Color zleceniaPrzydzieloneTekst;
      /// <summary>
      /// Kolor tekstu w zleceniach przydzielonych
      /// </summary>
      private Color zleceniaPrzydzieloneTekstZaznaczony;
      /// <summary>
      /// Kolor tła w zleceniach przydzielonych
      /// </summary>
      private Color zleceniaPrzydzieloneTlo;
      /// <summary>
      /// Kolor zaznaczonego tła w zleceniach przydzielonych
      /// </summary>
      private Color zleceniaPrzydzieloneTloZaznaczone;
      /// <summary>
      /// Kolor tekstu w zleceniach zrealizowanych
      /// </summary>
      private Color zleceniaZrealizowaneTekst;
      /// <summary>
      /// Kolor tekstu w zleceniach zrealizowanych
      /// </summary>
      private Color zleceniaZrealizowaneTekstZaznaczony;
      /// <summary>
      /// Kolor tła w zleceniach zrealizowanych
      /// </summary>
      private Color zleceniaZrealizowaneTlo;
      /// <summary>
      /// Kolor zaznaczonego tła w zleceniach zrealizowanych
      /// </summary>
      private Color zleceniaZrealizowaneTloZaznaczone;
      /// <summary>
      /// Kolor tła dla zaznaczonego rekordu
      /// </summary>
      private Color wybranyRekordTlo = SystemColors.ActiveCaption;
      /// <summary>
      /// Czcionka aplikacji
      /// </summary>
      private Font czcionkaAplikacji;
      /// <summary>
      /// Czcionka struktur
      /// </summary>
      private Font czcionkaStruktur;
      /// <summary>
      /// Czcionka globalna aplikacji
      /// </summary>
      private Font czcionkaGlobalna;
      /// <summary>
      /// Kolor tekstu aplikacji
      /// </summary>
      private Color kolorTekstuAplikacji;
      /// <summary>
      /// Kolor tekstu struktur
      /// </summary>
      private Color kolorTekstuStruktur;
      /// <summary>
      /// Kolor tekstu globalny
      /// </summary>
      private Color kolorTekstuGlobalny;
      /// <summary>
      /// Domyślny typ zlecenia produkcyjnego
      /// </summary>
      private string domyslnyTypZlecenia = "P";
      /// <summary>
      /// Czy włączyć filtrowanie zleceń agregowanych
      /// </summary>
      private bool czyFiltrAgregowanych = true;
      /// <summary>
      /// Pokazać tylko stany w bilansie
      /// </summary>
      private bool czyBilansStan = true;
      /// <summary>
      /// Lista magazynów, która ma zostać przedstawiona w bilansie
      /// </summary>
      private string listaMagazynowBilansu = "";
      /// <summary>
      /// Czy używać edycji w RW/PW
      /// </summary>
      private bool czyEdycjaRw;
      /// <summary>
      /// Has no initializer, so it is false until stored text sets it.
      /// </summary>
      private bool czyBrakiKooperBezPracy;
      /// <summary>
      /// Czy bilansować ujemne składniki surowca w RW i bilansowaniu receptur.
      /// </summary>
      private bool czyUjemneSkladniki;
      /// <summary>
      /// Czy uwzględniać usługi w naliczeniach kosztorysowanych.
      /// </summary>
      private bool czyUslugi;
      /// <summary>
      /// Wzorzec wydruków kart zleceń
      /// </summary>
      private int wzorzecWydrukuKartyZlecenia;
      /// <summary>
      /// Maksymalna ilośc zleceń w jednej serii (gdy istnieje możliwość produkcji ekspresowej)
      /// </summary>
      private int maksymalnaIloscZlecenEkspresu = 100;
      /// <summary>
      /// Czy wyświetlić kontrolkę ze wszystkimi datami operacji w tymczasowym dokumencie wz
      /// </summary>
      private bool czyRozneDatyOperacji;
      /// <summary>
      /// Czy wyświetlić wszystkie parametry bilansowania
      /// </summary>
      private bool czyParametryBilansu;
      /// <summary>
      /// Opis pozycji dokumentu wysyłki ustawiać domyslnie taki jak nazwa towaru
      /// </summary>
      private bool czyKopiowacNazweOperacjiDoOpisu = true;
      /// <summary>
      /// Czy przy wyborze wysyłki pokazywać kategorie zleceń
      /// </summary>
      private bool czyPokazacKategorieWRaportowaniu;
      /// <summary>
      /// CzyWspolnaKategoriaWRaportowaniu
      /// </summary>
      private bool czyWspolnaKategoriaWRaportowaniu;
      /// <summary>
      /// Ustawienie ograniczające wczytywanie PZ do dostawców
      /// </summary>
      private bool czyWczytywacZamowieniaDoDostawcow;
      /// <summary>
      /// wyświetlanie podpowiedzi
      /// </summary>
      private bool pokazujPodpowiedzi = true;
      /// <summary>
      /// Czy pokazywać okno edycji przed wydrukiem karty zlecenia
      /// </summary>
      private bool _pokazujOknoEdycjiPrzedWydrukiemZlecenia;
      /// <summary>
      /// Set to true only after the shared instance has been built without throwing; PobierzKonfig
      /// checks this flag, not instancja, to decide whether to construct.
      /// </summary>
      private static bool jest;
      /// <summary>
      /// The shared object returned by PobierzKonfig; instances made by PobierzKonfigDlaOperatora
      /// are never stored here.
      /// </summary>
      private static KonfigAplikacji instancja;
      #endregion      
      #region ObslugaXPO
      /// <summary>
      /// XPO session obtained once in the constructor and used both to read the stored config and,
      /// in zapiszSie, to write it.
      /// </summary>
      DevExpress.Xpo.Session _sesja = null;
      /// <summary>
      /// Operator the object was built for; null for the shared instance. zapiszSie uses it to
      /// choose the owner of the saved row.
      /// </summary>
      private string nazwaOperatoraKonfigu;
      /// <summary>
      /// Private wrapper around _sesja with no extra logic; both constructors set it before calling
      /// zdesarializujSie, which needs the session to read.
      /// </summary>
      DevExpress.Xpo.Session Sesja
      {
         get
         {
            return _sesja;
         }
         set
         {
            _sesja = value;
         }
      }
      #endregion
      #region Konstruktor
      /// <summary>
      /// Used only by PobierzKonfig. Field initializers run first, then the explicit defaults
      /// below, then zdesarializujSie overwrites whatever the stored XML contains.
      /// </summary>
      private KonfigAplikacji()
      {
         // Must come before zdesarializujSie, which passes Sesja to XpoKonfiguracja.zwrocKonfig.
         Sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje();
         // Taken from the clock on every construction because the year is never saved.
         aktualnyRok = DateTime.Now.Year;
         // Colour defaults assigned here, not in field initializers; both constructors repeat the
         // same list, so a changed default has to be made in both.
         zleceniaNiePrzydzieloneTekst = Color.Black;
         zleceniaNiePrzydzieloneTekstZaznaczony = Color.White;
         zleceniaNiePrzydzieloneTlo = Color.White;
         zleceniaNiePrzydzieloneTloZaznaczone = Color.Violet;
         zleceniaPrzydzieloneTekst = Color.White;
         zleceniaPrzydzieloneTekstZaznaczony = Color.White;
         zleceniaPrzydzieloneTlo = Color.Blue;
         zleceniaPrzydzieloneTloZaznaczone = Color.Blue;
         zleceniaZrealizowaneTekst = Color.White;
         zleceniaZrealizowaneTekstZaznaczony = Color.White;
         zleceniaZrealizowaneTlo = Color.DarkBlue;
         zleceniaZrealizowaneTloZaznaczone = Color.DarkBlue;
         // New Font objects at size 9 in points with regular style; a stored font element replaces
         // them entirely.
         czcionkaAplikacji = new Font("Courier New", 9);
         czcionkaStruktur  = new Font("Courier New", 9);
         czcionkaGlobalna  = new Font("Tahoma", 9);
         kolorTekstuAplikacji = Color.Black;
         kolorTekstuStruktur = Color.Black;
         kolorTekstuGlobalny = Color.Black;
         // Null makes the loader use Db.Mag.Operator as the owner of the stored config. It runs
         // last so stored values win over the defaults above.
         zdesarializujSie(null);         
      }
      /// <summary>
      /// Used only by PobierzKonfigDlaOperatora. It sets the same defaults as the parameterless
      /// constructor and then loads the stored config of the given operator.
      /// </summary>
      private KonfigAplikacji(string nazwaOperatora)
      {
         // Kept so that zapiszSie later saves under the same operator. A null or empty name
         // behaves like the shared instance, both when loading and when saving, since both paths
         // fall back to Db.Mag.Operator.
         nazwaOperatoraKonfigu = nazwaOperatora;
         Sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje();
         aktualnyRok = DateTime.Now.Year;
         zleceniaNiePrzydzieloneTekst = Color.Black;
         zleceniaNiePrzydzieloneTekstZaznaczony = Color.White;
         zleceniaNiePrzydzieloneTlo = Color.White;
         zleceniaNiePrzydzieloneTloZaznaczone = Color.Violet;
         zleceniaPrzydzieloneTekst = Color.White;
         zleceniaPrzydzieloneTekstZaznaczony = Color.White;
         zleceniaPrzydzieloneTlo = Color.Blue;
         zleceniaPrzydzieloneTloZaznaczone = Color.Blue;
         zleceniaZrealizowaneTekst = Color.White;
         zleceniaZrealizowaneTekstZaznaczony = Color.White;
         zleceniaZrealizowaneTlo = Color.DarkBlue;
         zleceniaZrealizowaneTloZaznaczone = Color.DarkBlue;
         czcionkaAplikacji = new Font("Courier New", 9);
         czcionkaStruktur  = new Font("Courier New", 9);
         czcionkaGlobalna  = new Font("Tahoma", 9);
         kolorTekstuAplikacji = Color.Black;
         kolorTekstuStruktur = Color.Black;
         kolorTekstuGlobalny = Color.Black;
         // Reads only this operator's own stored entry; nothing is copied from the shared
         // instance, so any setting absent from that entry keeps the constructor default.
         zdesarializujSie(nazwaOperatora);         
      }
      #endregion
      #region Publiczne
      /// <summary>
      /// Obsługa konfiguracji aplikacji, aplikacja może posiadać tylko jedną
      /// </summary>
      /// <returns>Konfiguracja aplikacji</returns>
      public static KonfigAplikacji PobierzKonfig()
      {
         // Lazy creation on first call. If the constructor throws, for example on malformed stored
         // XML, instancja is not assigned and jest stays false, so the next call tries again.
         if(!jest)
         {
            // The flag is set after the assignment, so it becomes true only when construction has
            // finished without an exception.
            instancja = new KonfigAplikacji();
            jest = true;
         }
         // Every later call returns the same object, so changes made through it are seen by all
         // holders and its ZmianaKonfiguracji listeners.
         return instancja;
      }
      /// <summary>
      /// Zwraz konfiguracje dla właściwego operatora, bazuje na konfiguracji "ogólnej"
      /// </summary>
      /// <param name="nazwaOperatora">nazwa operatora</param>
      /// <returns>Obiekt KonfigAplikacji</returns>       
      public static KonfigAplikacji PobierzKonfigDlaOperatora(string nazwaOperatora)
      {
         // A new object, session and database read on every call; two calls for the same operator
         // give two independent objects whose changes and events do not reach each other.
         KonfigAplikacji ga = new KonfigAplikacji(nazwaOperatora);
         return ga;
      }
            /// <summary>
      /// Zapisuje wybraną konfigurację
      /// </summary>
      public void zapiszSie()
      {
         // Saves under the operator name the object was loaded for. An object built without a
         // name is stored under the current operator from Db.Mag.Operator.
         if(string.IsNullOrEmpty(nazwaOperatoraKonfigu))
            XpoKonfiguracja.zapiszKonfig(Sesja, "KonfigOgolny", zserialzujSie(), Db.Mag.Operator);
         else
            XpoKonfiguracja.zapiszKonfig(Sesja, "KonfigOgolny", zserialzujSie(), nazwaOperatoraKonfigu);
      }
      #endregion
      #region Protected
      #endregion
      #region Prywatne
      /// <summary>
      /// Serializowanie konfigu
      /// </summary>
      /// <returns>Tekst – serializowany konfig</returns>
      private string zserialzujSie()
      {
         // Builds one flat root element with one child per setting. Most children hold a single
         // text node; each font gets a nested group. The result is what zdesarializujSie parses
         // later.
         XmlDocument document = new XmlDocument();
         XmlElement el;
         // The loader addresses every value with the absolute path /root/<name>, so the root
         // element name must stay "root".
         XmlElement root = document.CreateElement("root");
         document.AppendChild(root);
         XmlText txt;
         // Pattern used for every simple value: create the element, append it to root, then give
         // it one text node with the value. Only the element name ties the value to the field on
         // load.
         XmlElement parent = document.CreateElement("pelnaListaZamowien");
         root.AppendChild(parent);
         // Convert.ToString on a bool gives "True" or "False", which Convert.ToBoolean in the
         // loader accepts.
         txt = document.CreateTextNode(Convert.ToString(pelnaListaZamowien));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyFiltrAgregowanych");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyFiltrAgregowanych));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyBilansStan");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyBilansStan));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyBrakiKooperBezPracy");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyBrakiKooperBezPracy));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyEdycjaRw");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyEdycjaRw));
         parent.AppendChild(txt);

         parent = document.CreateElement("listaMagazynowBilansu");
         root.AppendChild(parent);
         // Written as is; an empty list produces an element with no text, and the loader then
         // reads back an empty string.
         txt = document.CreateTextNode(listaMagazynowBilansu);
         parent.AppendChild(txt);

         parent = document.CreateElement("czyUjemneSkladniki");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyUjemneSkladniki));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyUslugi");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyUslugi));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyRozneDatyOperacji");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyRozneDatyOperacji));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyParametryBilansu");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyParametryBilansu));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyKopiowacNazweOperacjiDoOpisu");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyKopiowacNazweOperacjiDoOpisu));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyPokazacKategorieWRaportowaniu");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyPokazacKategorieWRaportowaniu));
         parent.AppendChild(txt);

         parent = document.CreateElement("czyWspolnaKategoriaWRaportowaniu");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(czyWspolnaKategoriaWRaportowaniu));
         parent.AppendChild(txt);

         parent = document.CreateElement("maksymalnaIloscZlecenEkspresu");
         root.AppendChild(parent);
         // Integer written with Convert.ToString, for example the default 100 becomes "100" and
         // reads back through Convert.ToInt32.
         txt = document.CreateTextNode(Convert.ToString(maksymalnaIloscZlecenEkspresu));
         parent.AppendChild(txt);



         parent = document.CreateElement("pokazujPodpowiedzi");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(pokazujPodpowiedzi));
         parent.AppendChild(txt);

         parent = document.CreateElement("wyswietlajKomPotwierdzeniaWykonaniaZlecenia");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(this.wyswietlajKomPotwierdzeniaWykonaniaZlecenia));
         parent.AppendChild(txt);

         parent = document.CreateElement("wyswietlajKomUtworzeniaDokumentuWysylki");

         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(this.wyswietlajKomUtworzeniaDokumentuWysylki));
         parent.AppendChild(txt);

         parent = document.CreateElement("wyswietlajKomRaportWysylkiZlecenPoZmianieNaWz");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(this.wyswietlajKomRaportWysylkiZlecenPoZmianieNaWz));
         parent.AppendChild(txt);

         parent = document.CreateElement("wyswietlajPytanieOWydrukZlecenia");
         root.AppendChild(parent);
         // Produces the member name, such as TRZEBA_PYTAC_O_WYDRUK, which is the form Enum.Parse
         // expects on load.
         txt = document.CreateTextNode(Convert.ToString(this.wyswietlajPytanieOWydrukZlecenia));
         parent.AppendChild(txt);

         parent = document.CreateElement("wyswietlajKomRaportWystawionoDokument");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(this.wyswietlajKomRaportWystawionoDokument));
         parent.AppendChild(txt);

         parent = document.CreateElement("wyswietlajKomCzyPrzydzielicPracownika");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(this.wyswietlajKomCzyPrzydzielicPracownika));
         parent.AppendChild(txt);

         parent = document.CreateElement("wyswietlajPytajOKopiowanieStrukturyPrzyZmianieNaProdukt");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(this.wyswietlajPytajOKopiowanieStrukturyPrzyZmianieNaProdukt));
         parent.AppendChild(txt);


         

         parent = document.CreateElement("EkranZamowien");
         root.AppendChild(parent); 
         // From here the colour and screen settings follow; their order inside root does not
         // matter on load, because each is found by name.
         parent = document.CreateElement("zleceniaNiePrzydzieloneTekst");
         root.AppendChild(parent);
         // ToArgb packs alpha, red, green and blue into one signed int, so Color.Black is written
         // as -16777216 and Color.White as -1.
         txt = document.CreateTextNode(zleceniaNiePrzydzieloneTekst.ToArgb().ToString());
         parent.AppendChild(txt);
         // Stored under a screen-prefixed name instead of "grupowanie"; the loader looks for this
         // exact name.
         parent = document.CreateElement("ekranZlecenGrupowanie");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(grupowanie));
         parent.AppendChild(txt);
         parent = document.CreateElement("WysylkaDoZamkniecia");
         root.AppendChild(parent);
         // Read through the property, which returns the same field, so the output is identical to
         // writing the field.
         txt = document.CreateTextNode(Convert.ToString(WysylkaDoZamkniecia));
         parent.AppendChild(txt);
         parent = document.CreateElement("WyswietlajZakonczoneZlecenia");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(WyswietlajZakonczoneZlecenia));
         parent.AppendChild(txt);
         // Holds zawansowaneFiltrowanie despite the element name; the loader maps it back to the
         // same field.
         parent = document.CreateElement("ekranZlecenTrojkacikiFiltrowania");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(zawansowaneFiltrowanie));
         parent.AppendChild(txt);
         parent = document.CreateElement("ekranZlecenFiltrowanie");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(filtrowanie));
         parent.AppendChild(txt);
         // Integer width, default 40, written with Convert.ToString; the loader sets the field
         // directly from this text.
         parent = document.CreateElement("ekranZlecenSzerokocKolumnWydzialy");
         root.AppendChild(parent);
         txt = document.CreateTextNode(Convert.ToString(szerokoscKolumnWydzialy));
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaNiePrzydzieloneTekstZaznaczony");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaNiePrzydzieloneTekstZaznaczony.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("wybranyRekordTlo");
         root.AppendChild(parent);
         // For the default system colour, ToArgb gives the colour's current resolved value, so
         // what is saved is that number, not the system colour entry.
         txt = document.CreateTextNode(wybranyRekordTlo.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaNiePrzydzieloneTlo");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaNiePrzydzieloneTlo.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaNiePrzydzieloneTloZaznaczone");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaNiePrzydzieloneTloZaznaczone.ToArgb().ToString());
         parent.AppendChild(txt); 
         parent = document.CreateElement("zleceniaPrzydzieloneTekst");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaPrzydzieloneTekst.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaPrzydzieloneTekstZaznaczony");
         root.AppendChild(parent);
         // Reads the property, which returns zleceniaPrzydzieloneTekstZaznaczony, the same value
         // the field would give.
         txt = document.CreateTextNode(ZleceniaPrzydzieloneTekstZaznaczony.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaPrzydzieloneTlo");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaPrzydzieloneTlo.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaPrzydzieloneTloZaznaczone");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaPrzydzieloneTloZaznaczone.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaZrealizowaneTekst");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaZrealizowaneTekst.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaZrealizowaneTekstZaznaczony");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaZrealizowaneTekstZaznaczony.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaZrealizowaneTlo");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaZrealizowaneTlo.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("zleceniaZrealizowaneTloZaznaczone");
         root.AppendChild(parent);
         txt = document.CreateTextNode(zleceniaZrealizowaneTloZaznaczone.ToArgb().ToString());
         parent.AppendChild(txt);
         
         // Each font becomes an element with children Nazwa, Bold, Italic, Underline, Size in that
         // order. The loader walks them by position, so this order must not change.
         parent = document.CreateElement("czcionkaAplikacji");
         root.AppendChild(parent);
         el = document.CreateElement("Nazwa");
         // Only the family name is kept; strikeout, the font unit and the character set are not
         // written, so they are lost on reload.
         txt = document.CreateTextNode(czcionkaAplikacji.FontFamily.Name.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Bold");
         txt = document.CreateTextNode(czcionkaAplikacji.Bold.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Italic");
         txt = document.CreateTextNode(czcionkaAplikacji.Italic.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Underline");
         txt = document.CreateTextNode(czcionkaAplikacji.Underline.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Size");
         // Single.ToString uses the current culture, so 9.75 is written as "9,75" under a Polish
         // culture; Convert.ToSingle on load reads it correctly only under a culture with the same
         // decimal separator.
         txt = document.CreateTextNode(czcionkaAplikacji.Size.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         // Same five-child layout as the application font, written for czcionkaStruktur.
         parent = document.CreateElement("czcionkaStruktur");
         root.AppendChild(parent);
         el = document.CreateElement("Nazwa");
         txt = document.CreateTextNode(czcionkaStruktur.FontFamily.Name.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Bold");
         txt = document.CreateTextNode(czcionkaStruktur.Bold.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Italic");
         txt = document.CreateTextNode(czcionkaStruktur.Italic.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Underline");
         txt = document.CreateTextNode(czcionkaStruktur.Underline.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Size");
         txt = document.CreateTextNode(czcionkaStruktur.Size.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         // Same five-child layout, written for czcionkaGlobalna.
         parent = document.CreateElement("czcionkaGlobalna");
         root.AppendChild(parent);
         el = document.CreateElement("Nazwa");
         txt = document.CreateTextNode(czcionkaGlobalna.FontFamily.Name.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Bold");
         txt = document.CreateTextNode(czcionkaGlobalna.Bold.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Italic");
         txt = document.CreateTextNode(czcionkaGlobalna.Italic.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Underline");
         txt = document.CreateTextNode(czcionkaGlobalna.Underline.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);
         el = document.CreateElement("Size");
         txt = document.CreateTextNode(czcionkaGlobalna.Size.ToString());
         el.AppendChild(txt);
         parent.AppendChild(el);

         // Text colours use the same ARGB integer form as the order colours.
         parent = document.CreateElement("kolorTekstuAplikacji");
         root.AppendChild(parent);
         txt = document.CreateTextNode(kolorTekstuAplikacji.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("kolorTekstuStruktur");
         root.AppendChild(parent);
         txt = document.CreateTextNode(kolorTekstuStruktur.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("kolorTekstuGlobalny");
         root.AppendChild(parent);
         txt = document.CreateTextNode(kolorTekstuGlobalny.ToArgb().ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("domyslnyTypZlecenia");
         root.AppendChild(parent);
         // Written as plain text, for example the default "P".
         txt = document.CreateTextNode(domyslnyTypZlecenia);
         parent.AppendChild(txt);
         parent = document.CreateElement("czyWczytywacZamowieniaDoDostawcow");
         root.AppendChild(parent);
         // Read through the property, which returns the same field.
         txt = document.CreateTextNode(Convert.ToString(CzyWczytywacZamowieniaDoDostawcow));
         parent.AppendChild(txt);
         parent = document.CreateElement("wzorzecWydrukuKartyZlecenia");
         root.AppendChild(parent);
         // The print template number is stored as its decimal text, 0 by default.
         txt = document.CreateTextNode(wzorzecWydrukuKartyZlecenia.ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("komunikatSaWszystkieSurowce");
         root.AppendChild(parent);
         // bool.ToString gives the same "True" or "False" as Convert.ToString.
         txt = document.CreateTextNode(komunikatSaWszystkieSurowce.ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("pokazujOknoEdycjiPrzedWydrukiemKartyZlecenia");
         root.AppendChild(parent);
         // Read through the property, which returns _pokazujOknoEdycjiPrzedWydrukiemZlecenia.
         txt = document.CreateTextNode(this.PokazujOknoEdycjiPrzedWydrukiemKartyZlecenia.ToString());
         parent.AppendChild(txt);
         parent = document.CreateElement("wybranySkinName");
         root.AppendChild(parent);
         // The skin name and palette are written as they are, with no conversion.
         txt = document.CreateTextNode(WybranySkinName);
         parent.AppendChild(txt);
         parent = document.CreateElement("wybranaPaletaKolorow");
         root.AppendChild(parent);
         txt = document.CreateTextNode(WybranaPaletaKolorow);
         parent.AppendChild(txt);



         // The document is saved into a string, not a file; zapiszSie passes that string to
         // XpoKonfiguracja.zapiszKonfig.
         StringWriter sw = new StringWriter();

         document.Save(sw);

         // The whole XML document as text, the same form zwrocKonfig hands back to
         // zdesarializujSie.
         return sw.ToString();
      }
      /// <summary>
      /// Odczytaj zapisaną konfigurację
      /// </summary>
      /// <param name="nazwaOperatora">Nazwa operatora</param>
      private void zdesarializujSie(string nazwaOperatora)
      {
         //interfejs z bazy danych
         string xmlstr = null;
         // Chooses whose stored row to read: the current operator from Db.Mag.Operator for the
         // shared instance, or the name given to the per-operator constructor.
         if(string.IsNullOrEmpty(nazwaOperatora))
         {
            xmlstr = XpoKonfiguracja.zwrocKonfig(Sesja, "KonfigOgolny", Db.Mag.Operator);
         }
         else
         {
            xmlstr = XpoKonfiguracja.zwrocKonfig(Sesja, "KonfigOgolny", nazwaOperatora);
         }
         // With no stored text the method returns early and every field keeps the defaults set
         // before the call.
         if(xmlstr == null)
            return ;
         XmlDocument document = new XmlDocument();
         // With no resolver, LoadXml does not fetch DTDs or external entities referenced by the
         // stored text.
         document.XmlResolver = null;
         // Malformed text throws XmlException here; the exception leaves the constructor, so the
         // object is never handed out.
         document.LoadXml(xmlstr);
         // One navigator over the whole document is reused for every lookup below.
         XPathNavigator navigator = document.CreateNavigator();

         // Every lookup below follows this shape: select by absolute path, use the first match
         // only, move onto the element's text node and convert its value. A duplicated element is
         // therefore read once, from its first occurrence.
         XPathNodeIterator node = navigator.Select("/root/pelnaListaZamowien");
         // MoveNext is false when the element is absent, so stored text without this setting
         // leaves the current value untouched instead of failing.
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            // Moves from the element to its text node. If the element is empty there is no child,
            // the navigator stays on the element, and Value is then the element's empty text.
            node2.MoveToFirstChild();
            // Convert.ToBoolean accepts "True" or "False" in any case; any other text throws
            // FormatException and aborts the whole load.
            pelnaListaZamowien = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyFiltrAgregowanych");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyFiltrAgregowanych = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyBilansStan");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyBilansStan = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyEdycjaRw");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyEdycjaRw = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyBrakiKooperBezPracy");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyBrakiKooperBezPracy = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/listaMagazynowBilansu");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Taken as raw text; an empty element yields an empty string here, never null.
            listaMagazynowBilansu = node2.Value;
         }
         node = navigator.Select("/root/czyUjemneSkladniki");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyUjemneSkladniki = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyUslugi");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyUslugi = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyRozneDatyOperacji");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyRozneDatyOperacji = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyParametryBilansu");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyParametryBilansu = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyKopiowacNazweOperacjiDoOpisu");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyKopiowacNazweOperacjiDoOpisu = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyPokazacKategorieWRaportowaniu");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyPokazacKategorieWRaportowaniu = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/czyWspolnaKategoriaWRaportowaniu");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyWspolnaKategoriaWRaportowaniu = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/maksymalnaIloscZlecenEkspresu");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // for values outside the Int32 range; both abort the load.
            maksymalnaIloscZlecenEkspresu = Convert.ToInt32(node2.Value);
         }
         node = navigator.Select("/root/pokazujPodpowiedzi");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            pokazujPodpowiedzi = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/wyswietlajKomPotwierdzeniaWykonaniaZlecenia");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            this.wyswietlajKomPotwierdzeniaWykonaniaZlecenia = Convert.ToBoolean(node2.Value);
         }

         node = navigator.Select("/root/wyswietlajKomUtworzeniaDokumentuWysylki");
         if (node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            this.wyswietlajKomUtworzeniaDokumentuWysylki = Convert.ToBoolean(node2.Value);
         }

         node = navigator.Select("/root/wyswietlajKomRaportWysylkiZlecenPoZmianieNaWz");
         if (node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            this.wyswietlajKomRaportWysylkiZlecenPoZmianieNaWz = Convert.ToBoolean(node2.Value);
         }

         node = navigator.Select("/root/wyswietlajPytanieOWydrukZlecenia");
         if (node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Enum.Parse matches member names case-sensitively by default and throws
            // ArgumentException for a name the enum does not have.
            this.wyswietlajPytanieOWydrukZlecenia = (EnumPytanieOWydrukZleceniaPrzyBilansowaniu)Enum.Parse(typeof(EnumPytanieOWydrukZleceniaPrzyBilansowaniu), node2.Value);
         }

         node = navigator.Select("/root/wyswietlajKomRaportWystawionoDokument");
         if (node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            this.wyswietlajKomRaportWystawionoDokument = Convert.ToBoolean(node2.Value);
         }

         node = navigator.Select("/root/wyswietlajKomCzyPrzydzielicPracownika");
         if (node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            this.wyswietlajKomCzyPrzydzielicPracownika = Convert.ToBoolean(node2.Value);
         }

         node = navigator.Select("/root/wyswietlajPytajOKopiowanieStrukturyPrzyZmianieNaProdukt");
         if (node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            this.wyswietlajPytajOKopiowanieStrukturyPrzyZmianieNaProdukt = Convert.ToBoolean(node2.Value);
         }

         // Colours are rebuilt with Color.FromArgb, which inverts the ToArgb used on save.
         node = navigator.Select("/root/zleceniaNiePrzydzieloneTekst");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // FromArgb rebuilds a colour from its ARGB value, for example -16777216 gives opaque
            // black. The result is not a named colour, so comparing it with Color.Black using ==
            // gives false; compare ToArgb values instead.
            zleceniaNiePrzydzieloneTekst = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/ekranZlecenGrupowanie");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Read from ekranZlecenGrupowanie into the field directly, so this assignment raises
            // no event.
            grupowanie = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/WysylkaDoZamkniecia");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Goes through the property setter, which checks ZmianaKonfiguracji; during
            // construction it is still null, so nothing is raised.
            WysylkaDoZamkniecia = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/WyswietlajZakonczoneZlecenia");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Public field, assigned directly.
            WyswietlajZakonczoneZlecenia = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/ekranZlecenFiltrowanie");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            filtrowanie = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/ekranZlecenTrojkacikiFiltrowania");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // The element ekranZlecenTrojkacikiFiltrowania feeds zawansowaneFiltrowanie, matching
            // the name the writer used.
            zawansowaneFiltrowanie = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/ekranZlecenSzerokocKolumnWydzialy");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Written straight to the field, so the negative-value check in the
            // SzerokoscKolumnWydzialy setter does not run for stored values.
            szerokoscKolumnWydzialy = Convert.ToInt32(node2.Value);
         }
         node = navigator.Select("/root/zleceniaNiePrzydzieloneTekstZaznaczony");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaNiePrzydzieloneTekstZaznaczony = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaNiePrzydzieloneTlo");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaNiePrzydzieloneTlo = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/wybranyRekordTlo");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Replaces the SystemColors default with the stored fixed ARGB value.
            wybranyRekordTlo = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaNiePrzydzieloneTloZaznaczone");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaNiePrzydzieloneTloZaznaczone = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaPrzydzieloneTekst");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaPrzydzieloneTekst = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaPrzydzieloneTekstZaznaczony");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaPrzydzieloneTekstZaznaczony = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaPrzydzieloneTlo");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaPrzydzieloneTlo = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaPrzydzieloneTloZaznaczone");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaPrzydzieloneTloZaznaczone = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaZrealizowaneTekst");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaZrealizowaneTekst = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaZrealizowaneTekstZaznaczony");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaZrealizowaneTekstZaznaczony = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaZrealizowaneTlo");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaZrealizowaneTlo = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/zleceniaZrealizowaneTloZaznaczone");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            zleceniaZrealizowaneTloZaznaczone = Color.FromArgb(Convert.ToInt32(node2.Value));
         }

         node = navigator.Select("/root/kolorTekstuAplikacji");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            kolorTekstuAplikacji = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/kolorTekstuStruktur");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            kolorTekstuStruktur = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         node = navigator.Select("/root/kolorTekstuGlobalny");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            kolorTekstuGlobalny = Color.FromArgb(Convert.ToInt32(node2.Value));
         }
         // Each font is rebuilt from its five children; if the element is absent, the font created
         // in the constructor stays.
         node = navigator.Select("/root/czcionkaAplikacji");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            // Moves onto the first child element, Nazwa; Value of an element is its text, so this
            // gives the family name.
            node2.MoveToFirstChild();
            string nazwa = node2.Value;
            // Each MoveToNext steps to the next sibling, so the values are taken by position
            // (Bold, Italic, Underline, Size), not by element name.
            node2.MoveToNext();
            bool bold = Convert.ToBoolean(node2.Value);
            node2.MoveToNext();
            bool italic = Convert.ToBoolean(node2.Value);
            node2.MoveToNext();
            bool underline = Convert.ToBoolean(node2.Value);
            node2.MoveToNext();
            // Parsed with the current culture, the same culture dependence as on save.
            float size = Convert.ToSingle(node2.Value);
            // The branches below add each flag whose stored value is true. For example bold=false,
            // italic=true, underline=true goes through the italic branch and gives Italic |
            // Underline, while all three false leaves Regular.
            FontStyle fs = FontStyle.Regular;
            if(bold)
            {
               fs = FontStyle.Bold;
               if(italic)
               {
                  fs |= FontStyle.Italic;
               }
               if(underline)
               {
                  fs |= FontStyle.Underline;
               }
            }
            else if(italic)
            {
               fs = FontStyle.Italic;
               if(underline)
               {
                  fs |= FontStyle.Underline;
               }
            }
            else if(underline)
            {
               fs = FontStyle.Underline;
            }
            // A new Font in points replaces the default; if the family name is not installed, the
            // Font constructor falls back to another family rather than keeping the stored one.
            czcionkaAplikacji = new Font(nazwa, size, fs);
         }
         // Same positional read and style assembly as the application font, for czcionkaStruktur.
         node = navigator.Select("/root/czcionkaStruktur");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            string nazwa = node2.Value;
            node2.MoveToNext();
            bool bold = Convert.ToBoolean(node2.Value);
            node2.MoveToNext();
            bool italic = Convert.ToBoolean(node2.Value);
            node2.MoveToNext();
            bool underline = Convert.ToBoolean(node2.Value);
            node2.MoveToNext();
            float size = Convert.ToSingle(node2.Value);
            FontStyle fs = FontStyle.Regular;
            if(bold)
            {
               fs = FontStyle.Bold;
               if(italic)
               {
                  fs |= FontStyle.Italic;
               }
               if(underline)
               {
                  fs |= FontStyle.Underline;
               }
            }
            else if(italic)
            {
               fs = FontStyle.Italic;
               if(underline)
               {
                  fs |= FontStyle.Underline;
               }
            }
            else if(underline)
            {
               fs = FontStyle.Underline;
            }
            czcionkaStruktur = new Font(nazwa, size, fs);
         }
         // Same positional read and style assembly, for czcionkaGlobalna.
         node = navigator.Select("/root/czcionkaGlobalna");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            string nazwa = node2.Value;
            node2.MoveToNext();
            bool bold = Convert.ToBoolean(node2.Value);
            node2.MoveToNext();
            bool italic = Convert.ToBoolean(node2.Value);
            node2.MoveToNext();
            bool underline = Convert.ToBoolean(node2.Value);
            node2.MoveToNext();
            float size = Convert.ToSingle(node2.Value);
            FontStyle fs = FontStyle.Regular;
            if(bold)
            {
               fs = FontStyle.Bold;
               if(italic)
               {
                  fs |= FontStyle.Italic;
               }
               if(underline)
               {
                  fs |= FontStyle.Underline;
               }
            }
            else if(italic)
            {
               fs = FontStyle.Italic;
               if(underline)
               {
                  fs |= FontStyle.Underline;
               }
            }
            else if(underline)
            {
               fs = FontStyle.Underline;
            }
            czcionkaGlobalna = new Font(nazwa, size, fs);
         }

         node = navigator.Select("/root/domyslnyTypZlecenia");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Value is already a string; the type code is taken as stored.
            domyslnyTypZlecenia = node2.Value.ToString();
         }
         node = navigator.Select("/root/wzorzecWydrukuKartyZlecenia");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // The template number must be valid Int32 text or the load throws.
            wzorzecWydrukuKartyZlecenia = Convert.ToInt32(node2.Value.ToString());
         }
         node = navigator.Select("/root/czyWczytywacZamowieniaDoDostawcow");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            czyWczytywacZamowieniaDoDostawcow = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/komunikatSaWszystkieSurowce");
         if(node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Public field, assigned directly with no notification.
            komunikatSaWszystkieSurowce = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/pokazujOknoEdycjiPrzedWydrukiemKartyZlecenia");
         if (node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Assigned through the property, whose setter runs but finds no listener during
            // construction.
            this.PokazujOknoEdycjiPrzedWydrukiemKartyZlecenia = Convert.ToBoolean(node2.Value);
         }
         node = navigator.Select("/root/wybranySkinName");
         if (node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Set through the auto-property; an empty stored element gives an empty string.
            this.WybranySkinName = node2.Value;
         }
         node = navigator.Select("/root/wybranaPaletaKolorow");
         if (node.MoveNext())
         {
            XPathNavigator node2 = node.Current;
            node2.MoveToFirstChild();
            // Last lookup; values stored under names this method does not look for are ignored.
            this.WybranaPaletaKolorow = node2.Value;
         }


      }      
      #endregion
   }
}
