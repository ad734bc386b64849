using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using Alrizo.Baza.Tabele;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Wydruk struktury materiałowej wariantu: nagłówek z wyrobem i wariantem, w wierszach składniki
    /// (StrukturaTowaru.Elementy) z ilościami brutto/netto i odpadem.
    /// </summary>
    public class XtraReStruktura : XtraReport
    {
        private readonly XRLabel xrWariant = UkladRaportu.Pole("", 0, 30, 700);

        public XtraReStruktura()
        {
            var naglowek = new ReportHeaderBand { Height = 56 };
            naglowek.Controls.AddRange(new XRControl[] { UkladRaportu.Tytul("Struktura wyrobu"), xrWariant });
            var wyrob = new DetailBand { Height = 24 };
            wyrob.Controls.AddRange(UkladRaportu.Kolumny(false, ("SymbolWyrobu", 150), ("NazwaWyrobu", 545)));
            var elementy = new DetailReportBand { DataMember = "Elementy" };
            var kolumny = new GroupHeaderBand { Height = 22 };
            kolumny.Controls.AddRange(UkladRaportu.Kolumny(true, ("Lp.", 35), ("Symbol", 110), ("Nazwa", 215), ("Jm", 40), ("Brutto", 70), ("Netto", 70), ("Odpad", 120)));
            var wiersz = new DetailBand { Height = 20 };
            wiersz.Controls.AddRange(UkladRaportu.Kolumny(false, ("Lp", 35), ("SymbolElementu", 110), ("NazwaElementu", 215), ("Jm", 40), ("IloscBrutto", 70), ("IloscNetto", 70), ("SymbolOdpadu", 120)));
            elementy.Bands.AddRange(new Band[] { kolumny, wiersz });
            Bands.AddRange(new Band[] { naglowek, wyrob, elementy });
            Name = "XtraReStruktura";
        }

        /// <summary>Ustawia nagłówek wydruku dla wariantu.</summary>
        public void InicjalizujRaportDlaWariantu(XpoWarianty wariant)
        {
            xrWariant.Text = wariant == null ? "" : "Wariant: " + wariant.Nazwa;
            DisplayName = wariant?.Produkt == null ? Name : "Struktura " + wariant.Produkt.Kod;
        }

        /// <summary>Struktura materiałowa wariantu: jego składniki w kolejności, z odpadami.</summary>
        public static StrukturaTowaru WyliczStrukture(XpoWarianty wariant)
        {
            var struktura = new StrukturaTowaru
            {
                NazwaWyrobu = wariant?.Produkt?.Nazwa,
                SymbolWyrobu = wariant?.Produkt?.Kod,
                Elementy = new List<ElementStruktury>()
            };
            if (wariant == null) return struktura;
            int lp = 0;
            foreach (XpoSkladniki s in wariant.Skladniki.Cast<XpoSkladniki>().Where(s => s.Skladnik != null))
            {
                struktura.Elementy.Add(new ElementStruktury
                {
                    Lp = ++lp,
                    SymbolElementu = s.Skladnik.Kod,
                    NazwaElementu = s.Skladnik.Nazwa,
                    Jm = s.Jednostka,
                    IloscBrutto = s.Ilosc,
                    IloscNetto = s.IloscNetto,
                    SymbolOdpadu = s.Odpad?.Kod,
                    NazwaOdpadu = s.Odpad?.Nazwa,
                    IloscBruttoOdpadu = s.OdpadIlosc,
                    IloscNettoOdpadu = s.OdpadIlosc
                });
            }
            return struktura;
        }
    }
}
