/*
 * Finds production orders whose component makeup matches that of a pattern variant, and shows them
 * in a document list dialog. The pattern's structure from WyliczanieStruktury is reduced by
 * makeLanc to a key string. Each stocked PW document's order is expanded, through its RW issue
 * documents, into one or more alternative component sets. The expansion recurses through the PW
 * receipts of intermediate products. Wykonaj runs the whole search and fills the three result
 * lists, which are never cleared, so a second call appends to them.
 */
using Alrizo.Baza.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AppTools;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System.Windows.Forms;
using Alrizo.Types;


namespace Alrizo.Baza
{
    public class ZnajdzPodobneCls
    {
        private int magid;
        private UnitOfWork uw;
        private XpoWarianty war;

        /// <summary>
        /// Key string of the pattern structure, compared for plain string equality with each
        /// candidate set's key.
        /// </summary>
        private string wzor = "";
        /// <summary>
        /// The three lists are kept in step: index i of listaDok, listaPodDok and listaSurowco
        /// describe the same matched PW document, the RW and nested PW documents read for it, and
        /// the component set that matched.
        /// </summary>
        private List<XpoDokumenty> listaDok = new List<XpoDokumenty>();
        private List<Hashtable> listaSurowco = new List<Hashtable>();
        private List<List<XpoDokumenty>> listaPodDok = new List<List<XpoDokumenty>>();

        private List<int> listSur;

        public ZnajdzPodobneCls(int argMagId, XpoWarianty argWar, UnitOfWork argUw)
        {
            magid = argMagId;
            war = argWar;
            uw = argUw;
        }

        public void Wykonaj()
        {
            wykonaj();
        }

        private void wykonaj()
        {
            WyliczanieStruktury sWyl = new WyliczanieStruktury();
            Hashtable s = sWyl.wyliczWariant(war);//wyliczenie struktury zlecenia wzorcowego
            wzor = makeLanc(s);
            //szukamy dokumenty pw
            List<XpoDokumenty> docPw = znajdzDokumentyPw();
            foreach (XpoDokumenty dd in docPw)
            {
                // PW documents without an order are skipped, and so are orders for the pattern's
                // own product, so only other products are reported.
                if (dd.ZlecProd != null && dd.ZlecProd.Produkt != war.Produkt)
                {
                    //wyliczamy skłdowe zawarte w zleceniu w formie zbioru par: surowiec/ilosc
                        List<XpoDokumenty> listDoc = new List<XpoDokumenty>();
                        // listDoc gathers every RW and nested PW document read for this order, not
                        // only those behind the set that ends up matching.
                        Hashtable[] strukZlec = znajdzStrukturyPw(dd, ref listDoc);
                        foreach (Hashtable hash in strukZlec)
                        {
                            string lanc = makeLanc(hash);
                            // Only component ids are compared, not quantities. The first matching
                            // alternative is stored and break stops checking the rest, while
                            // Contains keeps a document from being added twice.
                            if (wzor == lanc && !listaDok.Contains(dd))
                            {
                                listaDok.Add(dd);
                                listaPodDok.Add(listDoc);
                                listaSurowco.Add(hash);
                                break;
                            }
                        }
                }
            }
            if (listaDok.Count == 0)
            {
                MyMsgBox.Wait();
                MyMsgBox.Mess("Brak zleceń wpływających na stan");
                return;
            }
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            Forms.ListaDokumentow sf = new ListaDokumentow("Podobne do: " + war.Produkt.Kod + " / " + war.Produkt.Nazwa, false);

            // The index i is passed so the form can pair each row with the entries at the same
            // index in ListaPodDok and ListaSur.
            for (int i = 0; i < listaDok.Count; i++)
                sf.AddDok(listaDok[i], i);

            sf.ListaPodDok = listaPodDok;
            sf.ListaSur = listaSurowco;

            sf.ShowDialog(Baza.Db.CurrentForm);

        }

        /// <summary>
        /// Returns the alternative component sets for the order of argDokPw, starting from each RW
        /// document with the same order and SGuid, widened by intermediate products' alternatives.
        /// Every document visited is appended to argListaPodDok.
        /// </summary>
        private Hashtable[] znajdzStrukturyPw(XpoDokumenty argDokPw, ref List<XpoDokumenty> argListaPodDok)
        {
            Hashtable[] o = new Hashtable[0];
            List<Hashtable> l = new List<Hashtable>();
            XPCollection<XpoDokumenty> cll = new XPCollection<XpoDokumenty>(argDokPw.Session, argDokPw.ZlecProd.Dokumenty,  CriteriaOperator.And(
                                            new BinaryOperator("ZlecProd", argDokPw.ZlecProd),
                                            new BinaryOperator("Typ", TypDokumentu.RW),
                                            new BinaryOperator("SGuid", argDokPw.SGuid)));
            foreach (XpoDokumenty docRw in cll)
            {
                ZawDok[] dr;
                Db.Mag.GetDokZaw(docRw.DokId, docRw.Numer, out dr);

                // Each RW starts with one empty set; analizaPrzychodówProduktu may replace
                // listaSklFut with several sets when a product was received from more than one
                // source.
                Hashtable skladnizFuty = new Hashtable();
                List<Hashtable> listaSklFut = new List<Hashtable>();
                listaSklFut.Add(skladnizFuty);
                argListaPodDok.Add(docRw);

                foreach (ZawDok d in dr)
                {
                    XpoTowView tow = argDokPw.Session.GetObjectByKey<XpoTowView>(d.TowId);
                    // Items whose product is not found in XpoTowView are ignored.
                    if (tow == null) continue;

                    // An "M" item's quantity goes into every current alternative, including those
                    // created by an earlier "P" item; a "P" item is expanded recursively instead.
                    if (tow.TypSkladnika == "M")
                    {
                        foreach (Hashtable ha in listaSklFut)
                            ha.Add(tow.LocalId, d.Ilosc);
                    }
                    else if (tow.TypSkladnika == "P")
                    {
                        analizaPrzychodówProduktu(docRw.DokId, d.TowId, ref listaSklFut, ref argListaPodDok);
                    }
                }

                l.AddRange(listaSklFut);
            }
            o = new Hashtable[l.Count];
            l.CopyTo(o);
            return o;
        }

        /// <summary>
        /// For each PW document that received argTowId for RW argDokRwId, gets that PW's sets
        /// recursively and replaces argStruktury with the cross product. For example, 2 existing
        /// sets and 3 new ones give 6. On a shared key the existing quantity is kept. If the
        /// recursion yields no sets, argStruktury is left as is.
        /// </summary>
        private void analizaPrzychodówProduktu(int argDokRwId, int argTowId, ref List<Hashtable> argStruktury, ref List<XpoDokumenty> argListaDok)
        {
            int[] pw = Db.Mag.GetPwPozDok(argDokRwId, argTowId);
            foreach (int diD in pw)
            {
                XpoDokumenty docPwP = uw.FindObject<XpoDokumenty>(new BinaryOperator("DokId", diD));
                // Ids with no document, or whose document is not a PW, add nothing.
                if (docPwP != null && docPwP.Typ == TypDokumentu.PW)
                {
                    argListaDok.Add(docPwP);
                    Hashtable[] winne = znajdzStrukturyPw(docPwP, ref argListaDok);
                    if (winne.Length > 0)
                    {
                        List<Hashtable> listaS = new List<Hashtable>();
                        foreach (Hashtable h1 in argStruktury)
                        {
                            foreach (Hashtable h2 in winne)
                            {
                                Hashtable hn = new Hashtable(h1);
                                foreach (int k in h2.Keys)
                                {
                                    if (!hn.ContainsKey(k))
                                        hn.Add(k, h2[k]);
                                }
                                listaS.Add(hn);
                            }
                        }
                        argStruktury = listaS;
                    }
                }
            }

        }

        private List<XpoDokumenty> znajdzDokumentyPw()
        {
            List<XpoDokumenty> l = new List<XpoDokumenty>();

            // Ids with no matching XpoDokumenty are dropped and repeated documents collapse to one
            // entry.
            int[] x = Db.Mag.GetDokInStan(0, magid);
            foreach (int y in x)
            {
                XpoDokumenty c = uw.FindObject<XpoDokumenty>(new BinaryOperator("DokId", y));
                if (c != null && !l.Contains(c))
                    l.Add(c);
            }
            return l;
        }

        /// <summary>
        /// Builds a canonical key from the distinct int keys sorted ascending and joined by commas,
        /// ignoring the values: keys {12, 3, 7} give "3,7,12", and an empty table gives an empty
        /// string. A key that is not an int throws InvalidCastException in the foreach cast.
        /// </summary>
        private string makeLanc(Hashtable argLista)
        {
            string o = "";
            List<int> l = new List<int>();
            foreach (int x in argLista.Keys)
            {
                if (!l.Contains(x)) l.Add(x);
            }
            l.Sort();
            foreach (int i in l)
                o = o + i.ToString() + ",";

            // Drops the trailing comma left by the loop.
            if (o.Length > 0) o = o.Remove(o.Length - 1);

            return o;
        }

    }
}
