using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Alrizo
{
    /// <summary>
    /// Wspólne cegiełki prostych wydruków tabelarycznych 045 (struktura, towar, opisy, karta limitowa):
    /// etykieta stała lub związana z polem źródła danych, tytuł i rząd kolumn. Rozmiary w setnych cala.
    /// </summary>
    internal static class UkladRaportu
    {
        public static XRLabel Pole(string tekst, int x, int y, int szer, string pole = null)
        {
            var l = new XRLabel { Text = tekst, Location = new Point(x, y), Size = new Size(szer, 20) };
            if (pole != null) l.DataBindings.Add("Text", null, pole);
            return l;
        }

        public static XRLabel Tytul(string tekst)
        {
            var l = Pole(tekst, 0, 0, 700);
            l.Font = new Font("Times New Roman", 14f, FontStyle.Bold);
            l.Size = new Size(700, 28);
            return l;
        }

        /// <summary>Rząd kolumn: nagłówki (opisy) albo pola wiersza; (opis/pole, szerokość).</summary>
        public static XRControl[] Kolumny(bool naglowki, params (string tekst, int szer)[] kolumny)
        {
            var wynik = new XRControl[kolumny.Length];
            int x = 0;
            for (int i = 0; i < kolumny.Length; i++)
            {
                wynik[i] = naglowki ? Pole(kolumny[i].tekst, x, 0, kolumny[i].szer) : Pole("", x, 0, kolumny[i].szer, kolumny[i].tekst);
                x += kolumny[i].szer + 5;
            }
            return wynik;
        }
    }
}
