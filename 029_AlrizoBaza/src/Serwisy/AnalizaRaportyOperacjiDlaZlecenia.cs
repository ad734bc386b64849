using System;
using System.Collections.Generic;
using Alrizo.Baza.Tabele;

namespace Alrizo.Baza.Serwisy
{
    #region AnalizaRaportowOperacjiDlaZlecenia
    /// <summary>
    /// Zbiór analiz operacji dla zlecenia
    /// </summary>
    public class AnalizaRaportowOperacjiDlaZlecenia
    {


        /// <summary>
        /// Starts empty; with no analyses, IloscProduktowZPelnymiOperacjami returns -1.
        /// </summary>
        private List<AnalizaRaportOperacjiZlecenia> analizyOperacji = new List<AnalizaRaportOperacjiZlecenia>();


        /// <summary>
        /// Analizy operacji
        /// </summary>
        public List<AnalizaRaportOperacjiZlecenia> AnalizyOperacji
        {
            get { return analizyOperacji; }
            set { analizyOperacji = value; }
        }

        /// <summary>
        /// Ilosc produktów dla których mamy zaraportowane wszystkie operacje
        /// </summary>
        public decimal IloscProduktowZPelnymiOperacjami
        {
            get
            {
                // -1 marks "no value yet"; the first analysis replaces it. If an analysis also
                // yields exactly -1, the next one overwrites it, but IloscProduktow is never
                // negative for non-negative reported quantities.
                decimal iloscProduktow = -1;
                foreach (AnalizaRaportOperacjiZlecenia ilp in this.AnalizyOperacji)
                {
                    
                    if (iloscProduktow == -1)
                    {
                        iloscProduktow = ilp.IloscProduktow;
                        continue;
                    }
                    // The count of complete products is the minimum over all operations, because a
                    // product is complete only when every operation is done. Example: operations
                    // giving 5, 3 and 7 products return 3.
                    if (ilp.IloscProduktow < iloscProduktow)
                    {
                        iloscProduktow = ilp.IloscProduktow;
                    }

                }
                
                return iloscProduktow;
            }

        }


        private XpoZleceniaProdukcyjne zlecenieProdukcyjne;
        /// <summary>
        /// Zlecenie dla ktorego istnieje analiza
        /// </summary>
        public XpoZleceniaProdukcyjne ZlecenieProdukcyjne
        {
            get { return zlecenieProdukcyjne; }
            set { zlecenieProdukcyjne = value; }
        }

    }
    #endregion




    #region AnalizaRaportOperacjiZlecenia
    /// <summary>
    /// Informacja o operacji zlecenia i analizie ile produktów zostało wykonane w ramach tejże operacji.
    /// </summary>
    public class AnalizaRaportOperacjiZlecenia
    {

        private decimal iloscZaraportowana;

        private XpoZleceniaOperacje operacja;

        /// <summary>
        /// Gets the ilosc produktow.
        /// </summary>
        /// <value>The ilosc produktow.</value>
        public decimal IloscProduktow
        {
            get
            {
                // Partial products are dropped by rounding down. Example: 17 reported with 5 per
                // unit gives Floor(3.4) = 3.
                decimal startIloscProduktow = 0;
                if (this.IloscWymaganaPerJednostke > 0)
                    startIloscProduktow = Math.Floor(this.iloscZaraportowana / this.IloscWymaganaPerJednostke);

                return startIloscProduktow;
            }
        }
        

        /// <summary>
        /// Gets the ilosc wymagana per jednostke.
        /// </summary>
        /// <value>The ilosc wymagana per jednostke.</value>
        public decimal IloscWymaganaPerJednostke
        {
            get
            {
                // Any quantity of zero or less falls through to 1; fractional values such as 0.5
                // are kept. The divisor in IloscProduktow is therefore never
                // zero.
                if (operacja.Ilosc > 0)
                    return operacja.Ilosc;

                //gdy ilość jest zero to ustawiamy na bezpieczna jedynkę
                // nie rzucamy błędem ponieważ mimo wszystko za to powinna sie znaleźć odpowiedzialność w innej części systemu.
                return 1.0m;

            }

        }

        /// <summary>
        /// Ilosc zaraportowana
        /// </summary>
        public decimal IloscZaraportowana
        {
            get { return iloscZaraportowana; }
            set { iloscZaraportowana = value; }
        }

        /// <summary>
        /// Operacja dla ktorej nastepuje analiza raportu produkcyjnego
        /// </summary>
        public XpoZleceniaOperacje Operacja
        {
            get { return operacja; }
            set { operacja = value; }
        }
    }
    #endregion



}
