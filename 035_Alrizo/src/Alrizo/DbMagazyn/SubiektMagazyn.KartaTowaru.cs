/*
 * Reads one product record from the Subiekt object model through sgt.Towary and turns it into
 * plain out values: code, name, group, description, unit, purchase price, book price, kind and
 * eight feature fields. czekaj() runs before any record access. The group name comes from
 * getGrupa, and SprawdzCzyNieJestNull filters the group id first.
 */
using Microsoft.Win32;
using Alrizo.Types;
using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Alrizo.DbMagazyn
{
    public partial class SubiektMagazyn : IMagazyn, IDisposable
    {
        /// <summary>
        /// Returns true when the record loads. If the id doesn't exist or the load throws, it
        /// returns false with empty strings, zero prices, null features and kind Towar. Any later
        /// exception is rethrown to the caller.
        /// </summary>
        public bool GetTowRow(int argTowId, out string argKod, out string argNazwa, out string argGrupa, out string argOpis, out string argJm, out decimal argCenaZ, out CechaStru[] argCechy, out decimal argCenaEwid, out RodzajTowaru argRodzaj)
        {
            long id = long.Parse(argTowId.ToString());
            czekaj();
            InsERT.Towar wiersz = null;
            try
            {
                // Existence is checked before Wczytaj. A load that still throws is swallowed and
                // treated like a missing record.
                if (sgt.Towary.Istnieje(argTowId))
                {
                    try { wiersz = (InsERT.Towar)(sgt.Towary.Wczytaj(id)); } catch { wiersz = null; }
                }

                if (wiersz == null)
                {
                    argKod = "";
                    argNazwa = "";
                    argGrupa = "";
                    argOpis = "";
                    argJm = "";
                    argCenaZ = 0;
                    argCechy = null;
                    argCenaEwid = 0;
                    argRodzaj = RodzajTowaru.Towar;
                    return false;
                }

                argKod = wiersz.Symbol.ToString();
                argNazwa = wiersz.Nazwa.ToString();
                argOpis = wiersz.Opis.ToString();

                // Maps the numeric kind codes 1, 2, 4 and 8 onto RodzajTowaru. Any other code
                // falls back to Towar, so for example 8 gives ObcyWytwor and 3 gives Towar.
                switch ((int)wiersz.Rodzaj)
                {
                    case 1:
                        argRodzaj = RodzajTowaru.Towar;
                        break;
                    case 2:
                        argRodzaj = RodzajTowaru.Usluga;
                        break;
                    case 4:
                        argRodzaj = RodzajTowaru.Opakowanie;
                        break;
                    case 8:
                        argRodzaj = RodzajTowaru.ObcyWytwor;
                        break;
                    default:
                        argRodzaj = RodzajTowaru.Towar;
                        break;
                }

                argGrupa = "";
                // The group is looked up only when GrupaId passes the null check and parses to a
                // positive number. A GrupaId of 0 leaves argGrupa as an empty string.
                if (SprawdzCzyNieJestNull(wiersz.GrupaId))
                {
                    int grupa_towarow_id = int.Parse(wiersz.GrupaId.ToString());
                    if (grupa_towarow_id > 0)
                    {
                        argGrupa = getGrupa(grupa_towarow_id);
                    }
                }

                argJm = wiersz.Miary.Podstawowa.ToString();
                

                argCenaEwid = 0;
                // For kind 2, both prices take the net value of the first Ceny entry. If that read
                // or parse fails, both stay 0.
                if ((int)wiersz.Rodzaj == 2)
                {
                    try {
                        argCenaEwid = decimal.Parse(((InsERT.TwCena)(wiersz.Ceny[1])).Netto.ToString());
                    }
                    catch
                    {

                    }
                    argCenaZ = argCenaEwid;
                }
                else
                {
                    // This read isn't guarded, so a failing purchase entry propagates out of the
                    // method. A failing CenaKartotekowa only leaves the book price at 0.
                    InsERT.TwZakup zak = (InsERT.TwZakup)(wiersz.Zakupy[1]);
                    argCenaZ = decimal.Parse(zak.Wartosc.ToString());
                    try { argCenaEwid = decimal.Parse(wiersz.CenaKartotekowa.ToString()); }

                    catch { }
                }
                // Features are filled in a fixed order: Pole1 through Pole8 go to entries named
                // Cecha1 through Cecha8.
                int cec = 8;
                argCechy = new CechaStru[cec];
                argCechy[0].Nazwa = "Cecha1";
                argCechy[0].Cecha = wiersz.Pole1.ToString();

                argCechy[1].Nazwa = "Cecha2";
                argCechy[1].Cecha = wiersz.Pole2.ToString();

                argCechy[2].Nazwa = "Cecha3";
                argCechy[2].Cecha = wiersz.Pole3.ToString();

                argCechy[3].Nazwa = "Cecha4";
                argCechy[3].Cecha = wiersz.Pole4.ToString();

                argCechy[4].Nazwa = "Cecha5";
                argCechy[4].Cecha = wiersz.Pole5.ToString();

                argCechy[5].Nazwa = "Cecha6";
                argCechy[5].Cecha = wiersz.Pole6.ToString();

                argCechy[6].Nazwa = "Cecha7";
                argCechy[6].Cecha = wiersz.Pole7.ToString();

                argCechy[7].Nazwa = "Cecha8";
                argCechy[7].Cecha = wiersz.Pole8.ToString();
                return true;
            }
            catch (Exception)
            {
                throw;
            }

        }

    }
}
