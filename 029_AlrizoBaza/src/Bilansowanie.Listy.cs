using System.Collections;
using System.Linq;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Types;

namespace Alrizo.Baza
{
    public partial class Bilansowanie
    {
        /// <summary>
        /// Dopisuje ilość towaru składnika do listy pozycji (ZawDok): pozycja tego samego towaru
        /// i magazynu jest powiększana, inaczej dodawana jest nowa. argRezerwacja: rezerwacja towaru przez zlecenie
        /// (pozycja dokumentu rezerwacji, ta sama dla każdego składnika tego towaru), którą niesie pozycja.
        /// </summary>
        private static void addToList(ref ArrayList argLista, XpoZleceniaSkladniki argSkladnik, decimal argIlosc, decimal argRezerwacja = 0)
        {
            XpoTowary towar = argSkladnik.Towar;
            int magId = ZleceniaSerwis.PobierzMagazynDlaTowaru(towar, argSkladnik.zlecenie);
            for (int i = 0; i < argLista.Count; i++)
            {
                var pozycja = (ZawDok)argLista[i];
                if (pozycja.TowId == towar.TowId && pozycja.IdMagazynu == magId)
                {
                    pozycja.Ilosc += argIlosc;
                    pozycja.Rezerwacja = argRezerwacja;
                    argLista[i] = pozycja;
                    return;
                }
            }
            var nowa = new ZawDok();
            nowa.TowId = towar.TowId;
            nowa.Kod = towar.Kod;
            nowa.Nazwa = towar.Nazwa;
            nowa.Typ = towar.TypSkladnika;
            nowa.Rodzaj = towar.Rodzaj;
            nowa.Jm = argSkladnik.Jednostka;
            nowa.Ilosc = argIlosc;
            nowa.Rezerwacja = argRezerwacja;
            nowa.IdMagazynu = magId;
            argLista.Add(nowa);
        }

        /// <summary>
        /// Ilość towaru składnika zebrana już na liście pozycji.
        /// </summary>
        private static decimal getIloscInList(ArrayList argLista, XpoZleceniaSkladniki argSkladnik)
        {
            int towId = argSkladnik.Towar.TowId;
            return argLista.Cast<ZawDok>().Where(z => z.TowId == towId).Sum(z => z.Ilosc);
        }
    }
}
